using System;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The rule steps of the girder calculator: the minimum web depth and net web thickness of the
    /// primary supporting members of the section, stored on the local scantling the caller passes
    /// (Hw, MinWebThickness).
    /// </summary>
    public partial class LocalScantlingGridersCalculator
    {
        /// <summary>
        /// Minimum web of a transverse web frame (CSR Pt 1 Ch 6 Sec 6, primary supporting members):
        /// web depth not less than 0.2 of its span (keel to draught), net web thickness not less than
        /// 5.0 + 0.015 L2 (Pt 1 Ch 6 Sec 2), L2 = L but not more than 300 m.
        /// </summary>
        private static void CalculatedMinimumFrameDimensions(LocalScantling localScantling, SectionModel section, int sectionId, double lengthOfTransverseFrameSpan,
            double shipLength_m, double locationOnLongitudinalBhd_m, double span_Transverse_m, StrakeTypes? strakeType, double distance_m,
            bool isMaterialK, double span_Longitudinal_m, double keelToLocalPhysicalDatum_m)
        {
            SetMinimumWeb(localScantling, span_Transverse_m, shipLength_m);
        }

        /// <summary>The minimum web of a vertical web on a longitudinal bulkhead, spanning keel to draught (as the frame's).</summary>
        private static void CalculatedMinimumLongitudinalBhdDimensions(LocalScantling localScantling, int sectionId, SectionModel section, StrakeTypes? strakeType,
            double locationOnLongitudinalBhd_m, double span_Transverse_m, double lengthOfTransverseFrameSpan, double shipLength_m)
        {
            SetMinimumWeb(localScantling, span_Transverse_m, shipLength_m);
        }

        private static void SetMinimumWeb(LocalScantling localScantling, double span_m, double shipLength_m)
        {
            localScantling.Hw.Value = 0.2 * span_m * 1000;
            localScantling.MinWebThickness.Value = 5.0 + 0.015 * MinimumThicknessFormula_July2012.L2(shipLength_m);
        }
    }

    /// <summary>The non-rule manager the calculators take from the program's container.</summary>
    internal static class NonRuleCalculationFactory
    {
        internal static INonRuleManager GetNonRuleManager() => ContainerConfiguration.Container.Resolve<INonRuleManager>();
    }

    /// <summary>The model members and queries the girder calculator reads under other names.</summary>
    internal static class LocalScantlingGridersModelNames
    {
        extension(SectionModel section)
        {
            internal int Id => section.SectionID.Value;
            /// <summary>Breadth (y, mm) of the section's longitudinal bulkhead from the centreline; 0 without one.</summary>
            internal double LongBhdLocation_mm => section.StrakeList?.Where(s => s.MemberType.Value == StrakeTypes.LongitudinalBulkhead)
                .Select(s => Math.Abs(s.StartY.Value)).DefaultIfEmpty(0).Max() ?? 0;
            /// <summary>The section's distance (mm) from the aft perpendicular.</summary>
            internal double PbDistance_mm => section.X.Value * 1000;
            /// <summary>The section's distance (mm) from amidships (L / 2).</summary>
            internal double LocationAmidshipSpacing_mm => Math.Abs(section.X.Value - PrincipleParticularsModel.Instance.RuleLength.Value / 2) * 1000;
        }

        extension(IDataQueryAPI dataQuery)
        {
            internal double GetShipLengthInMetres(int sectionId, double pbDistance_mm) => PrincipleParticularsModel.Instance.RuleLength.Value;
            /// <summary>The breadth of the longitudinal bulkhead (left or right of the centreline) of the section, mm.</summary>
            internal DataAttribute<double> GetLdvOrRdv(int sectionId) => new DataAttribute<double>(ModelManager.GetSection(sectionId)?.LongBhdLocation_mm ?? 0, "Longitudinal bulkhead from centreline", "mm");
            /// <summary>The scantling draught (mm) at the section.</summary>
            internal double GetAmidsShipMeanDraftDataAtParticularSection(int sectionId, double location_mm) => PrincipleParticularsModel.Instance.ScantlingDraught.Value * 1000;
        }

        extension(INonRuleManager nonRuleManager)
        {
            internal double CalculateLengthOfLongitudinalFrameSpan_m(int sectionId, FrameType frameType) => nonRuleManager.FrameSpaceInfo.GetXDistanceBetweenTwoWebFrameStructure(sectionId, frameType);
            internal ShipType GetShipType() => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType();
        }

        private static double MetresPer(string unit) => unit == "mm" ? 0.001 : unit == "cm" ? 0.01 : 1;

        /// <summary>Converts a length's value into the unit given (m, cm, mm) and keeps that unit.</summary>
        internal static void ChangeValueUnit(this DataAttribute<double> value, string unit)
        {
            value.Value = value.Value * MetresPer(value.Unit) / MetresPer(unit);
            value.Unit = unit;
        }

        /// <summary>The length's value in the unit given (m, cm, mm).</summary>
        internal static bool TryGetValue(this DataAttribute<double> value, string unit, out double result)
        {
            result = value.Value * MetresPer(value.Unit) / MetresPer(unit);
            return true;
        }
    }
}
