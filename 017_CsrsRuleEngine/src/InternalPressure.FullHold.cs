using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The steps of InternalPressure.FullyFilledHeight's fully filled hold under the names it gives them: the
    /// height of the cargo surface of a fully filled hold (CSR Pt 1 Ch 4 Sec 6 [2.3.1]:
    /// hc = h_HPU + h0, h0 = S_A / B_H, S_A = S0 + V_HC / l_H), its hold length l_H and the
    /// hold's additional loading conditions.
    /// </summary>
    public partial class InternalPressure
    {
        /// <summary>The sections of the ship model; the midship one carries the midship cargo hold.</summary>
        private static IEnumerable<SectionModel> SectionModels => LongModelinglModel.Instance?.SectionList ?? Enumerable.Empty<SectionModel>();

        private static SectionModel GetSectionModelBySectionID(int sectionId) => LongModelinglModel.Instance.GetSection(sectionId);

        private static BulkheadInformationModel GetBulkheadInformationModel() => BulkheadInformationModel.Instance;

        private static BulkheadFrameTableModel GetBulkHeadFrameModel() => BulkheadFrameTableModel.Instance;

        /// <summary>The cargo holds' rule definitions and additional loading conditions of the project.</summary>
        private static CargoHoldBC GetShipPrincipleByDescription(ShipPrincipal principal) => CargoTankModel.Instance?.CTBCColl;

        /// <summary>l_H: the distance between the hold's transverse bulkheads (corrugated ones at mid-depth).</summary>
        private double TransverseCHBulkheadRuleFormula(int sectionId) => GetXdistanceBetweenTransBHDorCorrBHD(sectionId);

        /// <summary>S0 of the midship hold and the five points it is taken from (InternalPressure.HatchwayArea).</summary>
        private void HatchwayDimensionsCalc(SectionModel section, LoadSet loadSet) => CalculateArea(section, loadSet);

        /// <summary>S_A = S0 + V_HC / l_H.</summary>
        private static double GetHeightOfCargoHoldCorr(DataAttribute<double> s0, DataAttribute<double> vHC, DataAttribute<double> lH) => InternalLoadsFormula_July2012.CalcArea_sa(s0.Value, vHC.Value, lH.Value);

        /// <summary>h0 = S_A / B_H.</summary>
        private static double HeightOfTopStoolCorrection(DataAttribute<double> sA, double bH) => InternalLoadsFormula_July2012.CalcHeight_h0(sA.Value, bH);

        /// <summary>hc = h_HPU + h0.</summary>
        private static double InitialSpaceBetweenHatchwayCorrection(DataAttribute<double> hHPU, DataAttribute<double> h0) => InternalLoadsFormula_July2012.CalcHeightOfCargoSurfaceForFullCargoHolds_hc(hHPU.Value, h0.Value);

        private static class Section
        {
            /// <summary>Records input as an input of result under the rule reference.</summary>
            public static void AddIntermediateResult(DataAttribute<double> result, IDataAttribute input, string reference) => result.AddVariable(input, reference);
        }

        private static class ShipStrength
        {
            public static void WriteErrorLog(string message, Exception exception) => CsrsFrameworkHelper.Log(message, exception, EnumCategory.Error, EnumPriority.High);
        }
    }

    /// <summary>The project data InternalPressure.FullyFilledHeight asks for by description.</summary>
    public enum ShipPrincipal { CargoHoldMidFrame }

    internal static class FullHoldModelNames
    {
        extension(INonRuleManager manager)
        {
            internal object FindCHRuleDefine(int sectionId, bool isCargoHold) => manager.FrameSpaceInfo.GetHoldorCHBCRuleDefModel(sectionId, isCargoHold);
            /// <summary>Frame number of the nearest transverse bulkhead aft of (at) the section, or forward of it.</summary>
            internal int FindClosestAftTransverseBudFrm(int sectionId, bool fromAft) => manager.FrameSpaceInfo.GetNearestBulkheadFrameNumber(sectionId, fromAft, false).Value;
            /// <summary>x of the frame plus offset (mm) from the aft end, m.</summary>
            internal double GetLongitudinalBulkHdValueByFrameNumber(int frameNumber, double offset) => manager.FrameSpaceInfo.GetXDistanceFromAE(new DataAttribute<int>(frameNumber), new DataAttribute<double>(offset)).Value;
        }

        extension(CHRuleDefine rule)
        {
            internal double B_H => rule.BH.Value;
            internal NDataAttribute<double> V_HC => rule.VHC;
            /// <summary>A mid-hold definition's breadths are taken as they are (as Force's steel coil loads do).</summary>
            internal bool UseRuleBreadth => rule.IsMidHold.Value;
        }

        extension(SectionModel section)
        {
            internal bool IsHeadDeckSection => section.IsMidShipSection.Value;
            /// <summary>The hold breadths B_H of the section by loading condition.</summary>
            internal Dictionary<EnumLoadingCondition, double> Thickness => section.BH;
            internal SectionModel LongitudinalDim => section;
            /// <summary>The id of the cargo hold the section lies in (the one whose bulkhead frames enclose it).</summary>
            internal string HoldNo => InternalPressure.InternalPressureHelper.HoldOf(section)?.TankID.Value;
        }

        extension(BulkheadInformationModel model)
        {
            internal IEnumerable<BulkheadInformation> BulkheadFrame => model.BHDInfoColl;
        }

        extension(BulkheadInformation bulkhead)
        {
            internal int Location => bulkhead.FrameNumber.Value;
            internal bool IsCorrugated => bulkhead.IsCorrugatedBHD.Value;
            internal CorrDirectionTypes CorrosionTransBHD => bulkhead.CorrDirection.Value;
            /// <summary>The corrugation depth, mm.</summary>
            internal double AftCorrosion => bulkhead.CorrDepth.Value;
        }

        extension(BulkheadFrameTableModel model)
        {
            internal BHDFrameTable CargoHoldTable => model.BHDInfo;
        }

        extension(CargoHold hold)
        {
            internal string DimensionNo => hold.TankID.Value;
        }

        extension(CargoHoldBC holds)
        {
            internal CHAdditional SupplementaryFrameTables => holds.CHAdditional;
        }

        extension(CHAdditional additional)
        {
            internal int Count => additional.CHColl?.Count ?? 0;
            internal IList<AdditionalHold> AditionalHolds => additional.CHColl;
        }

        extension(AdditionalHold hold)
        {
            internal string LocationNo => hold.HoldID.Value;
        }
    }
}
