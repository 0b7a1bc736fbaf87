using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;

namespace Csrs.RuleEngine
{
    // The shear requirement of a strake: the net web thickness of primary supporting members from their
    // shear (CSR Pt 1 Ch 6 Sec 6, primary supporting members) and in way of bottom slamming (Pt 1 Ch 10 Sec 1).
    partial class ShearRequirementCalculator
    {
        private static class Logger
        {
            public static void Log(string message, EnumCategory category) => CsrsFrameworkHelper.Log(message, category, EnumPriority.Low);
            public static void Log(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
            public static void Log(string message, Exception exception) => CsrsFrameworkHelper.Log(message, exception, EnumCategory.Exception, EnumPriority.High);
        }
    }

    /// <summary>The names the calculator resolves its rule objects under.</summary>
    internal enum SectionAttributeTypes { Acceleration, HullGirderLoads }
    internal enum LCFAttributeTypes { LoadCombinationFactor }
    internal enum LocalScantlingAttributeTypes { NetPlateLocalScantlingAtTopPanel }
    internal enum LoadSetApplicabilityAttributeTypes { LoadSetApplicability }
    internal enum StrakeAttributeTypes { Pressure, IntermediatePressure }

    /// <summary>The section data the calculator reads: the principal particulars and the project's ship type.</summary>
    internal static class SectionDataModel
    {
        public static PrincipleParticularsModel GetLoadCaseSection() => PrincipleParticularsModel.Instance;
        public static EnumClassNotation GetClassNotationEnum(EnumClassNotation notation) => notation;
        public static ShipType ShipType => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType();
        /// <summary>The load case data at a longitudinal position: the load point's x and the loading set being evaluated there.</summary>
        public static LoadCaseData GetLoadCaseData(double x) => new LoadCaseData(x, LoadCaseData.Current);
    }

    internal sealed class LoadCaseData
    {
        /// <summary>The load set the shear requirement evaluates now (GetLoadSet marks it).</summary>
        internal static EnumLoadSetId Current;
        public LoadCaseData(double x, EnumLoadSetId loadSet) { X = x; LoadSetIDRef = (int)loadSet; }
        public double X { get; }
        public int LoadSetIDRef { get; }
    }

    internal static class DataQueryAPIHelper
    {
        public static SectionModel GetSectionModel(int sectionId) => ModelManager.GetSection(sectionId);
        public static T GetIndexedEntityAttribute<T>(int id) where T : class => ModelManager.GetCompartmentInformationIdfromBasicdata(id) as T;
    }

    internal static class StrakeModelAttributeDataModel
    {
        /// <summary>The strake of the given name in the longitudinal model.</summary>
        public static StrakeModel GetStrakeData(string strakeName)
            => LongModelinglModel.Instance.SectionList?.SelectMany(s => s.StrakeList ?? Enumerable.Empty<StrakeModel>()).FirstOrDefault(s => s.StrakeName.Value == strakeName);
    }

    public partial class PlateLocalScantling
    {
        /// <summary>The girder calculator of the strake's top panel (the web sized for the current load set).</summary>
        public ADataModelRuleCalculator TopPanelLocalScantlingGrider { get; set; }
        public ADataModelRuleCalculator TopPanelLocalScantligGrider => TopPanelLocalScantlingGrider;
        /// <summary>The slamming shear thickness, filled by the slamming step.</summary>
        public DataAttribute<double> LongPSMembersPerFrameSpacing => NetShearThickness_Slamming;
        /// <summary>The intermediate results of the last slamming and girder evaluations.</summary>
        public IntermediateLocalScantling BinaryResults { get; private set; }
        public IntermediateLocalScantling ShearBinaryResults { get; private set; }
        /// <summary>The rule length and the specified shear yield stress (ReH / sqrt 3) the midship region (0.4 L amidships, CSR Pt 1 Ch 5 Sec 1) is assessed with.</summary>
        public double MidshipRegionLength { get; private set; }
        public double ShearYieldStress { get; private set; }

        public void ComputeAt4RuleLength(double ruleLength, double reh)
        {
            MidshipRegionLength = 0.4 * ruleLength;
            ShearYieldStress = reh / Math.Sqrt(3);
        }

        /// <summary>The net shear thickness due to slamming of the strake for one compartment.</summary>
        public double ComputeLocalScantlingResult(SectionModel section, StrakeModel strake, int compartmentId, DataAttribute<double> slammingThickness)
        {
            double t = NetShearThicknessTshrn50_Slamming(section, strake, compartmentId, slammingThickness);
            BinaryResults = LocalScantlingIntermediate;
            return t;
        }

        /// <summary>Runs the girder calculator: the net web thickness is the larger of the shear thickness and the minimum web thickness.</summary>
        public double ComputeLocalScantlingResult(ADataModelRuleCalculator calculator, string label)
        {
            calculator.Calculate(LocalScantlingIntermediate);
            ShearBinaryResults = LocalScantlingIntermediate;
            return ComputeLocalScantlingResult(Math.Max(NetShearThickness_Tshrn50.Value, MinWebThickness.Value), label);
        }

        public double ComputeLocalScantlingResult(double thickness, string label)
        {
            CsrsFrameworkHelper.Log(string.Format("\r\n {0}: {1}", label, thickness), EnumCategory.Normal, EnumPriority.Low);
            return thickness;
        }
    }

    /// <summary>Members ShearRequirementCalculator reads under the names of another version of the data model.</summary>
    internal static class ShearRequirementModelNames
    {
        extension(IntermediatePressure pressure)
        {
            internal void SetAttributeValue(int sectionId) => pressure.SectionId.Value = sectionId;
            /// <summary>Takes the structure's section, member type and assessment; the structure moves with the pressure's load point.</summary>
            internal void SetAttributeValue(IStructureType type)
            {
                pressure.SectionId.Value = type.SectionID.Value;
                pressure.MemberType.Value = type.MemberType.Value;
                pressure.IsOuterShell.Value = type.IsOuterShell.Value;
                CompartmentEppModelNames.Hold(pressure, "Structure", type);
            }
            internal void SetLcp(Point3D lcp)
            {
                pressure.Lcp = lcp;
                IStructureType type = CompartmentEppModelNames.Held<IStructureType>(pressure, "Structure", () => null);
                if (type != null) type.Lcp = lcp;
            }
            internal DataAttribute<StrakeTypes> StrakeName => pressure.MemberType;
            internal DataAttribute<AssessmentType> AssessmentType => pressure.Assessement;
            internal DataAttribute<bool> IsCalcResultsAssigned => CompartmentEppModelNames.Held(pressure, "IsCalcResultsAssigned", () => new DataAttribute<bool>(false));
        }

        extension(IStructureType type)
        {
            internal void SetAttributeValue(DataAttribute<int> strakeId) => type.ID.Value = strakeId.Value;
            internal DataAttribute<AssessmentType> AssessmentType => type.CurrentAssessment;
        }

        extension(HullGirderLoads loads)
        {
            internal DataAttribute<double> VesselLength => PrincipleParticularsModel.Instance.RuleLength;
            internal void SetSectionData2(DataAttribute<double> vesselLength, SectionModel section) => CompartmentEppModelNames.Hold(loads, "Section", section);
            /// <summary>The structure-dependent hull girder loads at the structure's load point.</summary>
            internal void SetAttributeValue(IStructureType type) => loads.Calculate(type);
        }

        extension(LocalScantling localScantling)
        {
            // The scantling's load set steps (CalculateAttributeValue) take the structure; here it is only recorded
            // (PlateLocalScantling.Calculate(type) is the panel's own step and takes an EPP).
            internal void SetAttributeValue(IStructureType type) => CompartmentEppModelNames.Hold(localScantling, "Structure", type);
        }

        extension(LoadCombinationFactor lcf)
        {
            internal DataAttribute<EnumLoadSetId> LoadSetID => CompartmentEppModelNames.Held(lcf, "LoadSetID", () => new DataAttribute<EnumLoadSetId>());
        }

        extension(LoadSetApplicability applicability)
        {
            internal List<EnumLoadSetId> GetApplicableLoadSetList(ShipType shipType, CompartmentInformation compartment, EnumClassNotation notation, StrakeTypes strakeType, double ruleLength)
                => applicability.GetApplicableLoadSetIdsGirders(shipType, compartment, notation, strakeType, ruleLength);
            internal LoadSet GetLoadSet(ShipType shipType, StrakeTypes strakeType, EnumLoadSetId id, EnumClassNotation notation)
            {
                LoadCaseData.Current = id;
                return applicability.GetLoadSetGirders(shipType, strakeType, id, notation);
            }
            internal void CalculateAttributeValue(IStructureType type, CompartmentInformation compartment, Acceleration acceleration, LoadSet loadSet, HullGirderLoads loads, LocalScantling localScantling)
                => applicability.UpdateLodSetDependent(type, compartment, acceleration, loadSet, loads, localScantling);
            /// <summary>The load combination factor at the structure's load point (f_xL, CSR Pt 1 Ch 4 Sec 2), then the load set's dynamic pressure components.</summary>
            internal void CalculateDynamicAndStaticPressureAttributeValue(IStructureType type, LoadCombinationFactor lcf, Acceleration acceleration, LoadSet loadSet, Pressure pressure)
            {
                lcf.Calculate(type.Lcp.X, PrincipleParticularsModel.Instance.RuleLength);
                applicability.UpdateLodSetDependent(type, lcf, acceleration, loadSet, pressure);
            }
            internal void CalculateTorsionalMomentsAndWarpingStressAttributeValue(IStructureType type, LoadSet loadSet, EnumLoadCase loadCase, HullGirderLoads loads)
                => applicability.UpdateLodCaseDependent(type, loadSet, loadCase, loads);
        }

        extension(Pressure pressure)
        {
            internal void UpdateLoadSetPressure(LoadSet loadSet, CompartmentInformation compartment, IntermediatePressure intermediate)
                => pressure.CalculateIntermediateStaticPressure(loadSet, compartment, intermediate);
            internal void UpdateLoadSetPressure(LoadSet loadSet, CompartmentInformation compartment, IntermediatePressure intermediate, Acceleration acceleration,
                HullGirderLoads loads, LoadCombinationFactor lcf, EnumLoadCase loadCase)
                => pressure.GetPressureCalculation(loads, compartment, lcf, intermediate, acceleration, loadSet, loadCase);
        }

        extension(LoadSet loadSet)
        {
            internal LoadSet ShallowCopy() => loadSet.Clone();
        }

        extension(IDataQueryAPI api)
        {
            internal List<int> GetCompartmentDataModelIds(int sectionId, int strakeId) => api.GetAttached3DCompartmentIdStarkeId(sectionId, strakeId);
            internal List<int> GetStiffenerDataModelIds(int sectionId, int strakeId) => api.GetAttached3DCompartmentIdStarkeId(sectionId, strakeId);
        }

        extension(StrakeModel strake)
        {
            internal Point3D LongitudinalCentroidPinBasedOnAppliedLoadCase(PlateLocalScantling localScantling, SectionModel section, bool isExternalPressure)
                => localScantling.LCPCalculation_Griders(section, strake, isExternalPressure);
            internal DataAttribute<int> ActualStrakeNumber => strake.StrakeID;
            internal DataAttribute<int> FlangeMaterial => strake.MaterialID;
        }

        extension(SectionModel section)
        {
            internal DataAttribute<int> ActualSectionNumber => section.SectionID;
        }

        extension(LSStrake result)
        {
            internal NDataAttribute<double> TShear => result.T_shrn50;
            internal NDataAttribute<double> WS => CompartmentEppModelNames.Held(result, "WS", () => new NDataAttribute<double>(0.0));
            internal NDataAttribute<bool> InvalidCalculation => result.IsAssessmentFailed;
            internal ObservableCollectionExtention<StrakeIntermediate> CalculationResultsCollection => result.StrakeIM;
        }

        extension(StrakeIntermediate intermediate)
        {
            internal NDataAttribute<double> TShear => intermediate.T_Shear;
            // The slamming shear requirement (T_ShrN50 is labelled so).
            internal NDataAttribute<double> WS => intermediate.T_ShrN50;
            internal List<IntermediateLocalScantling> BinaryResults => CompartmentEppModelNames.Held(intermediate, "BinaryResults", () => new List<IntermediateLocalScantling>());
        }
    }
}
