/*
 * Gives the April 2013 stiffener scantling steps short names, mapping each onto either a value on
 * LScantlingInputs or a shared calculation helper, so every step is a one-line hand-off. The
 * properties at the top read LScantlingInputs again on every access rather than holding values of
 * their own. The static wrappers pass their arguments straight through, in the order given, to the
 * helper they wrap. NetPlasticSectionModulus and OfferedPlasticSectionModulusOutput also involve a
 * scantling instance, so those steps can read or change its state. Report writes lines to the
 * framework log under the Other category at normal priority.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The April 2013 offered plastic section modulus steps under the names this class calls: the same
    /// steps as StiffenerLocalScantling's (its report labels them FW, Hw, Hfctr, Bfctr, FlangeArea), with the
    /// April 2013 effective net plastic modulus and the April 2013 web thickness and section modulus formulas.
    /// </summary>
    public partial class StiffenerLocalScantling_April2013
    {
        /// <summary>
        /// The alias names differ from the input members they read: Hctr reads DesignHeight and
        /// Bctr reads DesignBreadth. Match values by the input member, not the alias.
        /// </summary>
        private ScantlingValue Hctr => LScantlingInputs.DesignHeight;
        private ScantlingValue Bctr => LScantlingInputs.DesignBreadth;
        private ScantlingValue FlangeThicknessReduced => LScantlingInputs.Hfctr;
        /// <summary>
        /// ColumnFactor_Fr reads Bfctr, and FlangeThicknessReduced reads Hfctr.
        /// </summary>
        private ScantlingValue ColumnFactor_Fr => LScantlingInputs.Bfctr;
        private ScantlingValue FlangeArea => LScantlingInputs.FlangeArea;
        private ScantlingValue OfferedPlasticSectionModulus_Zp => LScantlingInputs.Zp;
        /// <summary>
        /// OfferedWebThickness reads Fw and OfferedWebHeight reads Hw, while the lateral web
        /// thickness and section modulus come from tw and Z.
        /// </summary>
        private ScantlingValue OfferedWebThickness => LScantlingInputs.Fw;
        private ScantlingValue OfferedWebHeight => LScantlingInputs.Hw;
        private ScantlingValue LateralWebThickness => LScantlingInputs.tw;
        private ScantlingValue LateralSectionModulus => LScantlingInputs.Z;

        /// <summary>
        /// Hands the section properties array and the five dimensions to the bulb web height
        /// optimisation and returns that helper's array.
        /// </summary>
        private static double[] AreaCalcForSimilarSections(double hw, double tw, double bf, double tf, double angle, double[] sectionProp) =>
            StatisticsLibrary.Calculate_Web_Height_Bulb_Optimization(hw, tw, bf, tf, angle, sectionProp);

        private static double ExtendOrReduceHeightByUflFactor(StiffenerProfileType type, double webHeight, double flangeBreadth) =>
            CsrsFrameworkHelper.GetDesignHeightBulb(type, webHeight, flangeBreadth);

        private static double ExtendFlangeWidth(StiffenerProfileType type, double flangeThickness, double flangeBreadth) =>
            CsrsFrameworkHelper.GetDesignBreadthBulb(type, flangeThickness, flangeBreadth);

        /// <summary>
        /// Runs FwCalculation for the profile type and the count of fixed ends. It returns nothing,
        /// so its effect is whatever FwCalculation stores.
        /// </summary>
        private void ReducedSlendernessRatio(StiffenerProfileType type, int fixedEnds) => FwCalculation(type, fixedEnds);

        /// <summary>
        /// Passes this scantling itself to the required cross section area calculation, which
        /// receives the instance and can therefore change its values. The step returns nothing.
        /// </summary>
        private void NetPlasticSectionModulus(StiffenerProfileType type, double hstf, double tf, double stiffCorr, double plateCorr) =>
            CrossSectionalAreaCalculation.CalculateRequiredCrossSectionArea(this, type, hstf, tf, stiffCorr, plateCorr);

        private static double FlangeFactorCsrHSnew3(StiffenerProfileType type, double hstf, double tf, double af) =>
            CrossSectionalAreaCalculation.CalculateOfferedCrossSectionAreaFlange(type, hstf, tf, af);

        private static double FlangeFactorCSRImpr(StiffenerProfileType type, bool symmetric, double tw, double fb, double l, double hw, double bf, double hfc) =>
            SectionModulusCalculation.CalculatePlasticBeta(type, symmetric, tw, fb, l, hw, bf, hfc);

        /// <summary>
        /// Turns beta into gamma through the framework helper.
        /// </summary>
        private static double ColumnBucklingUFactor(double beta) => CsrsFrameworkHelper.GetCalculatedGamma(beta);

        private static double FlangeFactorCSRHReduced(StiffenerProfileType type, double hw, double af) =>
            CrossSectionalAreaCalculation.CalculateStiffnerFlangeArea(type, hw, af);

        private static double ColumnFactor_Fr_CSRHReduced(StiffenerProfileType type, double flangeBreadth, double tw) =>
            CrossSectionalAreaCalculation.CalculateStiffnerFlangeWidth(type, flangeBreadth, tw);

        /// <summary>
        /// Calls CalcEffectiveNetPlasticModulus_Zpl on the scantling it is given rather than on
        /// this one, so a static caller chooses the instance.
        /// </summary>
        private static double OfferedPlasticSectionModulusOutput(StiffenerLocalScantling_April2013 scantling, LSStiffener stiffenerOutput, double gamma, double phiw) =>
            scantling.CalcEffectiveNetPlasticModulus_Zpl(stiffenerOutput, gamma, phiw);

        /// <summary>The April 2013 effective net plastic modulus (its phi_w of 75 degrees and more taken as 90).</summary>
        private static double NetVerticalPlasticSecModulus(double fw, double hw, double tw, double gamma, double af, double hfctr, double bfctr, double phiw) =>
            PlasticSectionModulusFormula_April2013.EffectiveNetPlasticModulus_Zpl(fw, hw, tw, gamma, af, hfctr, bfctr, phiw);

        /// <summary>
        /// The load set id and the force go to the April 2013 net web thickness formula together
        /// with the shear terms.
        /// </summary>
        private static double EffectiveNetWebThickness(double fshr, double p, double s, double lshr, double dshr, double si, double ct, double taueH, EnumLoadSetId loadsetId, double force) =>
            StiffenersFormula_April2013.NetWebThickness_tw(fshr, p, s, lshr, dshr, si, ct, taueH, loadsetId, force);

        private static double LateralSectionModulus_Zr(double p, double s, double lbdg, double fbdg, double si, double cs, double reh, double k3, EnumLoadSetId loadsetId, double force) =>
            StiffenersFormula_April2013.SectionModulus_Z(p, s, lbdg, fbdg, si, cs, reh, k3, loadsetId, force);

        /// <summary>The scantling's report lines, in the program's log.</summary>
        private static class Report
        {
            public static void LogInfo(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.Other, EnumPriority.Normal);
            /// <summary>
            /// Formats the line as the attribute's string form followed by the reference in
            /// parentheses.
            /// </summary>
            public static void LogCsrInfo(Csrs.Interfaces.IDataAttribute attribute, string reference) =>
                CsrsFrameworkHelper.Log(string.Format("{0} ({1})", attribute, reference), EnumCategory.Other, EnumPriority.Normal);
        }
    }
}
