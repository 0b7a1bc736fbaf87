using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The bending and shear of a unit corrugation of a vertically corrugated longitudinal bulkhead
    /// for a design load set (CSR Pt 2 Ch 2 Sec 3 [2.2.2] and [2.2.4]): scg in mm, lcg in m,
    /// pressures in kN/m2, moments in kNm, forces in kN, section moduli in cm3, thicknesses in mm.
    /// </summary>
    public partial class LCBLocalScantling
    {
        /// <summary>The corrugation being assessed: its spacing scg and depth dcg.</summary>
        private StrakeMemberTypeModel CorrugationData => m_currentLCB;

        /// <summary>The bulkhead: its corrugation span lcg.</summary>
        private LCBModel BulkheadData => m_lcbMdl;

        /// <summary>The bending moment coefficients of the corrugation over its span lcg.</summary>
        private CorrugationCoefficients CoefficientTable => new CorrugationCoefficients(m_lcbMdl.Lcg.Value);

        /// <summary>Vertical bending moment Mcg = Cm Pavg scg lcg² 10^-3, cg being lcg².</summary>
        private static double csCoup_VM(double cm, double pavg, double scg, double cg) => cm * pavg * scg * cg * 1.0e-3;

        /// <summary>The upper part of the corrugation takes 75 % of the mid-length moment.</summary>
        private static double csCoup_VMupper(double mcgMiddle) => 0.75 * mcgMiddle;

        /// <summary>Net section modulus Zcg = 1000 Mcg / (Cs-cg ReH).</summary>
        private static double csCoup_Zcg_i(double mcg, double csCg, double reh) => LSConversion.ConvertElementsLLCToNondim(mcg, csCg, reh);

        /// <summary>
        /// Design shear force at the lower end: the load on the lower half of the span under a
        /// pressure running from Pl to Pu, Qcg = scg lcg (3 Pl + Pu) / 8 10^-3.
        /// </summary>
        private static double csCoup_Qcg_S(double scg, double lcg, double pressure3PlPlusPu) => scg * lcg * pressure3PlPlusPu / 8.0 * 1.0e-3;

        /// <summary>Net web thickness within 15 % of the span from the lower end, tw-shr = 1000 Qcg / (dcg Ct-cg Tau_eH).</summary>
        private static double csCoup_Tw_shr(double qcg, double dcg, double ctCg, double taueH) => 1000.0 * qcg / (dcg * ctCg * taueH);

        /// <summary>Records source as an input of target under the rule reference.</summary>
        private static void ReferToRule(DataAttribute<double> target, IDataAttribute source, string reference, string note) => target.AddInput(source, reference, note);

        private static DataAttribute<double> CreateReference(double value, string description, string unit) => new DataAttribute<double>(value, description, unit);

        // The load set calculator's names of the scantling steps: a load set's coefficients, a load
        // case's pressures at its load points, the load set's bending and shear.
        public void LcbFillScantlingParameter(LoadSet loadSet, LCBIntermLoadSet lcbIntermLoadSet) => PreLoadSetCalculation(loadSet, lcbIntermLoadSet);
        public void LcbFillScantlingParameter(LCBIntermLoadCase loadCase, System.Collections.Generic.List<Point3D> lcpPoints) => UpdateLoadCaseSpecific(loadCase, lcpPoints);
        public void FillComputedValue(LCBIntermLoadSet lcbIntermLoadSet) => LoadSetSpecificCalc(lcbIntermLoadSet);

        /// <summary>The bulkhead's results: its design load sets.</summary>
        private LongCorrBHDIntermediate _hydrostaticResult => m_lngCorrBhdInterm;

        /// <summary>The material constants of the flange: ReH (CPrimeNs) and Young's modulus E (Le1).</summary>
        private FlangeMaterial FullLoadedBottomFloors => new FlangeMaterial(m_material);
    }

    public class FlangeMaterial
    {
        public FlangeMaterial(MaterialModel material)
        {
            CPrimeNs = material.YieldStrength;
            Le1 = material.YoungsModulus;
        }

        public NDataAttribute<double> CPrimeNs { get; }
        public NDataAttribute<double> Le1 { get; }
    }

    /// <summary>The effective breadth of a corrugation's compression flange (CSR corrugated bulkheads, IACS UR S18).</summary>
    public static class HelperClass
    {
        /// <summary>beta = bf / tf sqrt(ReH / E), bf and tf in mm (the rule's 10^3 bf / tf with bf in m).</summary>
        public static double CalculateBeta(double bf, double tf, double reh, double e) => bf / tf * System.Math.Sqrt(reh / e);

        /// <summary>Ce = 2.25 / beta - 1.25 / beta² for beta above 1.25, else 1.</summary>
        public static double CalculateCe(double beta) => beta > 1.25 ? 2.25 / beta - 1.25 / (beta * beta) : 1.0;

        /// <summary>
        /// Permissible bending stress coefficient at mid-length, where the compression flange
        /// supported by the webs on both sides counts with its effective breadth: Ce Cs-cg.
        /// </summary>
        public static double CalculateTwoSideFixedCornerSupport(Csrs.Common.CommonEntities.Enumeration.LoadType loadType, double ce)
        {
            return ce * LCBLocalScantling.CalculateCs_cg_u(loadType);
        }
    }

    public static class LSConversion
    {
        /// <summary>Net section modulus Zcg = 1000 Mcg / (Cs-cg ReH), cm3.</summary>
        public static double ConvertElementsLLCToNondim(double mcg, double csCg, double reh) => 1000.0 * mcg / (csCg * reh);
    }

    /// <summary>
    /// The bending moment coefficients of a unit corrugation built in at both ends under its mean
    /// pressure: Cm1 = 1/12 at the lower end, Cm2 = 1/24 at mid-length; Cg = lcg².
    /// </summary>
    public class CorrugationCoefficients
    {
        public CorrugationCoefficients(double lcg)
        {
            BendingMoment = new CorrugationBendingMoment(lcg);
        }

        public CorrugationBendingMoment BendingMoment { get; }
    }

    public class CorrugationBendingMoment
    {
        public CorrugationBendingMoment(double lcg)
        {
            Cg_ver = new DataAttribute<double>(lcg * lcg, "Square of the span of corrugation, lcg^2", "m2");
        }

        public DataAttribute<double> Cm1_ver { get; } = new DataAttribute<double>(1.0 / 12.0, "Bending moment coefficient at lower end, Cm1", "-");
        public DataAttribute<double> Cm2_ver { get; } = new DataAttribute<double>(1.0 / 24.0, "Bending moment coefficient at mid-length, Cm2", "-");
        public DataAttribute<double> Cg_ver { get; }
    }
}
