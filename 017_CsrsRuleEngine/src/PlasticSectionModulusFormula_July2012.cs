using System;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The July 2012 plastic section modulus formulas, which PlasticSectionModulusFormula_April2013
    /// extends; the April 2013 edition gives the effective net plastic modulus itself.
    /// </summary>
    public class PlasticSectionModulusFormula_July2012
    {
        /// <summary>
        /// Effective net plastic section modulus (CSR Pt 1 Ch 3 Sec 7 [1.4.6]):
        /// Zpl = fw hw^2 tw sin(phiw) / 2000 + (2 gamma - 1) Af (hfc sin(phiw) - bfc cos(phiw)) / 1000.
        /// </summary>
        public static double EffectiveNetPlasticModulus_Zpl(double fw, double hw, double tw, double gamma, double af, double hfctr, double bfctr, double phiw)
        {
            double phi = phiw * Math.PI / 180;
            return fw * hw * hw * tw * Math.Sin(phi) / 2000 + (2 * gamma - 1) * af * (hfctr * Math.Sin(phi) - bfctr * Math.Cos(phi)) / 1000;
        }

        /// <summary>
        /// Flange coefficient beta of the effective plastic modulus (CSR Pt 1 Ch 3 Sec 7 [1.4.6]): 0.5 (the whole
        /// flange, gamma 1) for symmetric flanges, else 10^6 fb l^2 tw / (80 bf^2 hfc hw) with the flange and web the
        /// caller gives, not above 0.5 (gamma = (1 + sqrt(3 + 12 beta)) / 4 stays at most 1).
        /// </summary>
        public static double Beta(StiffenerProfileType profile, bool symmetric, double tw, double fb, double l, double hw, double bf, double hfc)
        {
            bool symmetricFlange = symmetric || profile == StiffenerProfileType.FLAT || profile == StiffenerProfileType.FlatBar || profile == StiffenerProfileType.FB
                || profile == StiffenerProfileType.BTEE || profile == StiffenerProfileType.T || profile == StiffenerProfileType.T_SYMMETRIC;
            if (symmetricFlange || bf <= 0 || hfc <= 0 || hw <= 0)
                return 0.5;
            return Math.Min(0.5, 1e6 * fb * l * l * tw / (80 * bf * bf * hfc * hw));
        }
    }
}
