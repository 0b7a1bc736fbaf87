using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The names LCBLocalScantling.ThicknessBySM's section modulus steps give the bulkhead's results (its
    /// "flow parameters"), the flange, the corrugation member and the kernel's thickness solver.
    /// </summary>
    public partial class LCBLocalScantling
    {
        /// <summary>The bulkhead's intermediate results the thickness steps read and write.</summary>
        private LongCorrBHDIntermediate flowParams => m_lngCorrBhdInterm;

        private static class Logger
        {
            public static void Log(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.Debug, EnumPriority.Low);
            public static void Log(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }
    }

    /// <summary>The section modulus at one end of the flange (the governing load set's required modulus, cm3).</summary>
    public class LCBEndSection
    {
        public LCBEndSection(DataAttribute<double> sectionModulus) { SectionModulus = sectionModulus ?? new DataAttribute<double>(0.0, "cm3"); }

        public DataAttribute<double> SectionModulus { get; }
    }

    /// <summary>The thickness of the bulkhead's section (tn-z).</summary>
    public class LCBFlowSection
    {
        public LCBFlowSection(NDataAttribute<double> netThickness) { NetThickness = netThickness; }

        public NDataAttribute<double> NetThickness { get; }
    }

    internal static class LCBFlowNames
    {
        /// <summary>
        /// The thickness at which the unit corrugation (a1, a2, b, d) reaches the required section
        /// modulus: the kernel's cold formed thickness-from-modulus solver, whose eight inputs it takes in order.
        /// </summary>
        internal static double CalculateThicknessByAnalyticalMethod(this IRuleEngineKernel kernel, double a1, double a2, double b, double d, double tw, double radius, double corrosion, double sectionModulus)
            => kernel.CalculateColdFormThicknessFromSM(a1, a2, b, d, tw, radius, corrosion, sectionModulus);

        extension(StrakeMemberTypeModel lcb)
        {
            // The corrugation section's dimensions in the order the kernel takes them: a1, a2, b (web projection c), d.
            internal DataAttribute<double?> BYCorrugationSectionMaximumNSMZ => lcb.DimensionA1;
            internal DataAttribute<double?> TZCorrugationSectionMaximumNSMZ => lcb.DimensionA2;
            internal DataAttribute<double?> TYCorrugationSectionMaximumNSMZ => lcb.DimensionC;
            internal DataAttribute<double?> SZCorrugationSectionMaximumNSMZ => lcb.DimensionD;
            internal DataAttribute<double?> CorrugationDepth => lcb.DimensionD;
        }

        extension(LCBFlangeParameters flange)
        {
            internal NDataAttribute<double> NetThickness => flange.Tf_off;
            internal NDataAttribute<double> FlangeBreadth => flange.Bf;
            internal LCBEndSection LowerEndSection => new LCBEndSection(flange.GoverningLoadSet_l?.Zcg_l);
            internal LCBEndSection MiddleEndSection => new LCBEndSection(flange.GoverningLoadSet_m?.Zcg_m);
        }

        extension(LongCorrBHDIntermediate result)
        {
            /// <summary>The required thickness based on pressure, tn.</summary>
            internal NDataAttribute<double> NetThickness => result.Tn;
            internal LCBFlowSection Section => new LCBFlowSection(result.Tn_z);
            internal NDataAttribute<double> Zcg_u => result.Max_Zcg_u;
            internal NDataAttribute<double> CorrugationDepth => result.Dreq;
            /// <summary>The load calculation points of the bulkhead's segments.</summary>
            internal List<Point3D> LCBFSSegments => result.LCPPoints;
            internal List<LCBIntermLoadSet> BottomIntermediateLoadSet => result.IntermLoadSets;
            internal BaseItem BHDEntity => result.GetBhdEntity();
        }

        extension(Point3D point)
        {
            internal NDataAttribute<double> zMinimum => point.Z;
        }

        extension(LCBIntermLoadSet loadSet)
        {
            internal DataAttribute<double> MinimumNetSectionModulus => loadSet.Zcg_u;
        }

        extension(LSLongCorrBHD bulkhead)
        {
            internal NDataAttribute<double> EffectiveResistingSectionModulus => bulkhead.SMnetOff;
        }
    }
}
