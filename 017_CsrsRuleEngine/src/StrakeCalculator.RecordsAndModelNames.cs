using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    /// <summary>The program's container, under the name StrakeCalculator resolves it by.</summary>
    internal class UnityContainerProvider
    {
        public IUnityContainer UnityContainer => CsrsFrameworkHelper.UnityContainer;
    }

    /// <summary>The ship whose strakes are assessed: the project's principal particulars.</summary>
    internal static class ShipContext
    {
        public static PrincipleParticularsModel Current => PrincipleParticularsModel.Instance;
    }

    /// <summary>The EPP calculator under the name StrakeCalculator gives it (the class is EPPCalculator).</summary>
    internal class EppCalculator : EPPCalculator
    {
        public EppCalculator(LSStrake lsStrake, SectionModel sectionModel) : base(lsStrake, sectionModel)
        {
        }
    }

    /// <summary>The special requirement calculator of a section's strakes.</summary>
    internal static class RequirementSpecialFactory
    {
        public static ADataModelRuleCalculator GetSpecialRequirementCalculator(int sectionId) => new SpecialRequirementsCalculator(sectionId);
    }

    /// <summary>The shear thickness calculator of a side shell or bilge strake.</summary>
    internal static class RequirementShearFactory
    {
        public static ADataModelRuleCalculator GetShearRequirementCalculator(int sectionId, LSStrake lsStrake) => new ShearRequirementCalculator(sectionId, lsStrake);
    }

    /// <summary>A strake assessment that failed, shown in the program's error list (a validation error of the section's rule task).</summary>
    internal class CalculationFailedErrorItem : Csrs.Common.Validation.CsrsValidationError
    {
        public CalculationFailedErrorItem(string key, string displayName, string errorMessage, string model, string section, bool allowNavigation,
            EnumErrorType errTyp, EnumErrorCategory errCategory, string msgFormat, string taskID, string className)
            : base(key, displayName, errorMessage, model, section, allowNavigation, errTyp, errCategory, msgFormat, taskID, className)
        {
        }
    }

    /// <summary>The records of a strake's plate assessment: what was required, the material and the intermediate minimum thickness records.</summary>
    internal class StrakeRecords
    {
        public bool HasRecords { get; set; }
        public string reguiredStandard { get; set; }
        public double materialFactr { get; set; }
        public string grade { get; set; }
        public List<IntermediateRecord> IntermediateRecords { get; } = new List<IntermediateRecord>();
    }

    /// <summary>One intermediate record of a strake's minimum thickness: the terms it was taken from and its conclusion.</summary>
    internal class IntermediateRecord
    {
        public DataAttribute<double> CorrosionMargin { get; set; } = new DataAttribute<double>(0, "Corrosion margin", "mm");
        public double MinThkPerAvgLoadforStiffenerBeam { get; set; }
        public double MinThkPerAvgPandUBforSpan { get; set; }
        public double MinThkPerAvgPressureforSpan { get; set; }
        public double MinThkPerSectionalArea { get; set; }
        public double minThkPerBdkWidth { get; set; }
        public string ConclusionStatus { get; set; }
        public DataAttribute<double> PlateDefTypeValue { get; set; }
        public ExplainedThickness ExplainMindegThkPerType { get; } = new ExplainedThickness();
        public List<double> MinThkPerNumStiffWeb { get; } = new List<double>();
        public DataAttribute<double> MinThkStiffenerWeb { get; set; }
        public DataAttribute<double> MinThkStiffenerFlange { get; set; }
        public List<double> MinThkPerBdkWidth { get; } = new List<double>();
        public DataAttribute<double> MinThkStiffenerThkPerflangeWidth { get; set; }
    }

    /// <summary>A thickness with the values (and their requirements) it is the largest of.</summary>
    internal class ExplainedThickness
    {
        public double Value { get; set; }
        public List<Composite> Explain { get; } = new List<Composite>();

        public void Add(Composite value, string requirement, string note)
        {
            Explain.Add(value);
            if (value is DataAttribute<double> attribute)
                attribute.AddReference(attribute, requirement, note);
        }
    }

    /// <summary>The plate results of a strake, on the strake's local scantling result (LSStrake).</summary>
    internal class StrakePlateResults
    {
        private readonly LSStrake m_strake;

        public StrakePlateResults(LSStrake strake) => m_strake = strake;

        /// <summary>The minimum net thickness of the plating.</summary>
        public double MinimumThickness { get => m_strake.MinThickness.Value; set => m_strake.MinThickness.Value = value; }
        /// <summary>The governing required net thickness.</summary>
        public double Value1 { get => m_strake.TnetReq.Value; set => m_strake.TnetReq.Value = value; }
        /// <summary>The required gross thickness.</summary>
        public double RequiredThickness { get => m_strake.TgrsReq.Value; set => m_strake.TgrsReq.Value = value; }
        public double CorrosionMargin => m_strake.CorrosionAddition.Value;
        public NDataAttribute<double> MeasuredThickness => CompartmentEppModelNames.Held(m_strake, "MeasuredThickness", () => new NDataAttribute<double>(0));
        public string CalculationConclusion
        {
            get => CompartmentEppModelNames.Held<string>(m_strake, "CalculationConclusion", () => null);
            set => CompartmentEppModelNames.Hold(m_strake, "CalculationConclusion", value);
        }
    }

    /// <summary>Members StrakeCalculator reads under the names of another version of the data model.</summary>
    internal static class StrakeCalculatorModelNames
    {
        extension(CsrsFrameworkHelper)
        {
            /// <summary>The name the rule objects are registered under: the current rule version.</summary>
            internal static string GetCsrsProjectContainerKey(UnityContainerProvider provider) => Csrs.Common.AppContext.Instance.RuleVersion.ToString();
        }

        extension(Composite composite)
        {
            internal static double DefaultMaterialFactor => 1.0;
            internal object Value => composite.GetType().GetProperty("Value")?.GetValue(composite);
        }

        extension(StrakeModel strake)
        {
            internal int? Type => (int?)strake.MemberType.Value;
            /// <summary>The strake's thickness as entered (mm).</summary>
            internal DataAttribute<double?> MeasuredThickness => strake.Thickness;
            internal Csrs.Common.StructuralObjects.ObservableCollectionExtention<StrakeMemberTypeModel> MemberTypes => strake.LongCorrBulkHeadModel;
            /// <summary>The rules the strake is assessed to: the project's rule version.</summary>
            internal string Rules => Csrs.Common.AppContext.Instance.RuleVersion.ToString();
            /// <summary>Calculates the strake with the given calculator (none: nothing to calculate).</summary>
            internal void Calculate(ADataModelRuleCalculator calculator)
            {
                if (calculator != null)
                    strake.Accept(calculator);
            }
        }

        extension(StrakeMemberTypeModel member)
        {
            /// <summary>Attaching a calculator calculates the member at once.</summary>
            internal ADataModelRuleCalculator Calculator
            {
                get => CompartmentEppModelNames.Held<ADataModelRuleCalculator>(member, "Calculator", () => null);
                set { CompartmentEppModelNames.Hold(member, "Calculator", value); member.Accept(value); }
            }
        }

        extension(EPPModel epp)
        {
            internal DataAttribute<double> CorrosionMargin
            {
                get => CompartmentEppModelNames.Held(epp, "CorrosionMargin", () => new DataAttribute<double>(0));
                set => CompartmentEppModelNames.Hold(epp, "CorrosionMargin", value);
            }

            /// <summary>Attaching a calculator calculates the EPP at once.</summary>
            internal ADataModelRuleCalculator Calculator
            {
                get => CompartmentEppModelNames.Held<ADataModelRuleCalculator>(epp, "Calculator", () => null);
                set { CompartmentEppModelNames.Hold(epp, "Calculator", value); epp.Accept(value); }
            }
        }

        extension(LSStrake strake)
        {
            internal StrakeRecords StrakeRecords => CompartmentEppModelNames.Held(strake, "StrakeRecords", () => new StrakeRecords());
            internal StrakePlateResults StrakePlateResults => new StrakePlateResults(strake);
        }

        extension(IDataQueryAPI api)
        {
            internal List<int> GetStiffenerIDs(int sectionId, int strakeId) => api.GetAttachedStiffnerIdsByStrakeId(sectionId, strakeId);
            internal List<int> GetCompartmentIDs(int sectionId, int strakeId) => api.GetAttached3DCompartmentIdStarkeId(sectionId, strakeId);
        }

        extension(SectionModel section)
        {
            internal List<StiffenerProperty> StiffenerProperties => section.StiffenersList ?? new List<StiffenerProperty>();
            internal CompartmentLookup CompartmentInformation => new CompartmentLookup();
            internal SectionModel Location => section;
            /// <summary>The regions of the ship the section lies in (none set: the section's final region).</summary>
            internal List<EnumCompartmentRegion> LodCategory => section.CurrentSectionRegionList is { Count: > 0 } regions ? regions : new List<EnumCompartmentRegion> { section.GetFinalCompartmentRegionForSection() };
        }

        extension(StiffenerProperty stiffener)
        {
            internal StiffenerProperty PDE => stiffener;
            internal int Id => stiffener.StiffenerID.Value;
            internal StiffenerProperty Properties => stiffener;
            internal double Thickness => stiffener.WebThickness.Value;
        }

        extension(PlateLocalScantling plate)
        {
            /// <summary>The minimum net thickness of the strake's plating between its compartments (PlateLocalScantling.MinThickness;
            /// the stiffeners' web thickness has no part in it).</summary>
            internal DataAttribute<double> CalculatePlateMinimumThickness(IUnityContainer container, List<CompartmentInformation> compartments, StrakeModel strake,
                List<EnumCompartmentRegion> regions, double ruleLength, double webThickness)
                => plate.MinThickness(PrincipleParticularsModel.Instance.VesselTypeEnum, compartments, strake, regions, ruleLength, 0);
        }
    }

    /// <summary>The compartments of the project by id (the basic data's compartment information).</summary>
    internal class CompartmentLookup
    {
        public object this[int id] => ModelManager.GetCompartmentInformationIdfromBasicdata(id);
    }
}
