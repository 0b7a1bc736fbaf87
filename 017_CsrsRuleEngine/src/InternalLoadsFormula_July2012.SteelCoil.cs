using System;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The steel coil and concentrated load formulas Force calls. They stand in
    /// InternalLoadsFormula_July2012.6.cs, a piece that rests on obfuscated holders and is out of
    /// the build; the formulas here are those of that piece (angles in degrees).
    /// </summary>
    public partial class InternalLoadsFormula_July2012
    {
        private static double Rad(double degrees) => degrees * Math.PI / 180.0;

        public static double CalcCOGinTransverPos_ygsc(double epsilon, double bh) => epsilon * (bh / 4.0);

        public static double CalcCOGinVerticalPos_zgsc(double hdb, double n1, double dsc) => hdb + (1 + (n1 - 1) * (Math.Sqrt(3) / 2.0)) * (dsc / 2.0);

        public static double CalcEquivalentMassOfSteelCoils_msc_ib(double ks, double w, double n1, double n2, double n3) => ks * w * (n1 * n2 / n3);

        public static double CalcEquivalentMassOfSteelCoilsForn2gt10_msc_ib(double ks, double w, double n1, double l, double lst) => ks * w * n1 * (l / lst);

        public static double CalcEquivalentMassOfSteelCoils_msc_hs(double ck, double w, double n2, double n3) => ck * w * (n2 / n3);

        public static double CalcEquivalentMassOfSteelCoilsForn2gt10_msc_hs(double ck, double w, double l, double lst) => ck * w * (l / lst);

        public static double CalcStaticLoadOnInnerBottomDueToSteelCoils_fsc_ib_s(double msc_ib) => msc_ib * CGD.sm_g;

        public static double CalcStaticLoadOnHopperSideDueToSteelCoils_fsc_hs_s(double msc_hs) => msc_hs * CGD.sm_g;

        public static double CalcDynamicLoadOnInnerBottomDueToSteelCoils_fsc_ib_d(double msc_ib, double az) => msc_ib * az;

        public static double CalcDynamicLoadOnHopperSideDueToSteelCoils_fsc_hs_d(double epsilon, double msc_hs, double cyr, double ar, double ygsc,
            double r, double zgsc, double thetah, double cys, double asway)
        {
            return epsilon * msc_hs * (cyr * ar * Math.Sin(Math.Atan(Math.Abs(ygsc / (r - zgsc))) - Rad(thetah)) - cys * asway * Math.Sin(Rad(thetah)));
        }

        public static double CalcTotalLoadDueToSteelCoilCargoesOnInnerBottom_fsc_ib(double cxg, double phi, double cyg, double theta, double fsc_ib_s, double fsc_ib_d)
        {
            return Math.Cos(cxg * Rad(phi)) * Math.Cos(cyg * Rad(theta)) * fsc_ib_s + fsc_ib_d;
        }

        public static double CalcTangentialRollAcceleration_ar(double theta, double ttheta, double ygsc, double r, double zgsc)
        {
            return Rad(theta) * Math.Pow(2.0 * Math.PI / ttheta, 2) * Math.Sqrt(ygsc * ygsc + (r - zgsc) * (r - zgsc));
        }

        public static double CalcTotalLoadDueToSteelCoilCargoesOnHopperSide_fsc_hs(double thetah, double epsilon, double cyg, double theta, double cxg, double phi,
            double fsc_hs_s, double fsc_hs_d)
        {
            return Math.Cos(Rad(thetah) + epsilon * cyg * Rad(theta)) * Math.Cos(cxg * Rad(phi)) * fsc_hs_s + fsc_hs_d;
        }

        public static double CalcAngleBetweenInnerBottomPlateAndHopperSlopingPlate_thetah(double hhpl, double bh, double blb) => Math.Atan(2.0 * hhpl / (bh - blb)) * 180.0 / Math.PI;

        /// <summary>
        /// Dynamic concentrated load: the static force taken back to a mass times fbeta az, for the
        /// three cargo hold structure scenarios only.
        /// </summary>
        public static double ConcentratedLoads_Fud(EnumDesignLoadScenario loadScenario, double az, double fus, double fBeta)
        {
            bool dynamic = loadScenario == EnumDesignLoadScenario.CargoHoldStructure1_Homogeneous || loadScenario == EnumDesignLoadScenario.CargoHoldStructure2_Condition1
                || loadScenario == EnumDesignLoadScenario.CargoHoldStructure3_Condition2;
            return dynamic ? fus / CGD.sm_g * fBeta * az : 0;
        }
    }
}
