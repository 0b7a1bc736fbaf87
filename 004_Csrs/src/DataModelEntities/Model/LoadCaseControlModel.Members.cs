using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// Members of the load case control model as the load case control screens name them: the
    /// hydrostatic (strength) and hydrodynamic (fatigue) patterns and load cases, the analysis
    /// type items, the loading case input and the pressure load case data.
    /// </summary>
    public partial class LoadCaseControlModel
    {
        /// <summary>
        /// The strength patterns, the OT manual loading options, the fatigue patterns and cases,
        /// and the redundancy analysis, as the OT load case control's analysis check boxes name them.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadPattern> LoadPattern
        {
            get { return LoadPatterns; }
            set { LoadPatterns = value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<TaskItem> TaskItem
        {
            get { return lstOTManualLoadingCondtn; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadPattern> FatigueLoadPattern
        {
            get { return FatigueLoadPatterns; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> LoadCase1
        {
            get { return FatigueLoadCases; }
        }

        /// <summary>The number the last user pattern took (at first the user patterns held).</summary>
        public int LoadPatternCount
        {
            get { return m_loadPatternCount ?? LoadPatterns.Count(p => p.IsUserDefined); }
            set { m_loadPatternCount = value; }
        }

        private int? m_loadPatternCount;

        /// <summary>The strength patterns the OT view adds a user pattern to.</summary>
        public ObservableCollectionExtention<LoadPattern> GetLoadCaseStandard()
        {
            return LoadPatterns;
        }

        /// <summary>The edit of the patterns ends with their check: true when a pattern holds an error (the save stops).</summary>
        public bool EditLastLoadPattern(bool allowNavigate)
        {
            return ValidateLoadPatterns(allowNavigate);
        }

        [Newtonsoft.Json.JsonIgnore]
        public List<LoadCaseData> LoadCaseStandardData
        {
            get { return LstLoadCaseData; }
            set { LstLoadCaseData = value; }
        }

        /// <summary>The tanks the user set per pattern.</summary>
        public Dictionary<string, List<string>> LoadPatternToTankDicGetter()
        {
            return TanksOverrideByUser;
        }

        /// <summary>The patterns and cases of an extended analysis, kept beside the computed ones.</summary>
        public ObservableCollectionExtention<LoadPattern> AdditionalLoadPatterns { get; set; } = new ObservableCollectionExtention<LoadPattern>();

        public ObservableCollectionExtention<LoadCase> AdditionalLoadCases { get; set; } = new ObservableCollectionExtention<LoadCase>();

        /// <summary>The rule patterns and cases (not user defined), the count of cases numbered so far and the messages of the checks, as the OT view's reset and case add name them.</summary>
        public IEnumerable<LoadPattern> RuleLoadPattern
        {
            get { return LoadPatterns.Where(p => !p.IsUserDefined); }
        }

        public IEnumerable<LoadCase> RuleLoadCase
        {
            get { return LoadCases.Where(c => !c.IsUserDefined); }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> LoadCase
        {
            get { return LoadCases; }
        }

        public int NoOfLoadCases
        {
            get { return m_noOfLoadCases ?? (LoadCases.Count == 0 ? 1 : LoadCases.Max(c => c.LoadCaseID.Value) + 1); }
            set { m_noOfLoadCases = value; }
        }

        private int? m_noOfLoadCases;

        /// <summary>The checks' messages on the patterns and cases (cleared before they are checked again).</summary>
        public CheckMessages MessagesList
        {
            get { return new CheckMessages(this); }
        }

        public sealed class CheckMessages
        {
            private readonly LoadCaseControlModel m_model;

            public CheckMessages(LoadCaseControlModel model)
            {
                m_model = model;
            }

            public void Clear()
            {
                foreach (LoadPattern pattern in m_model.LoadPatterns)
                    pattern.RemoveAllErrors();
                foreach (LoadCase loadCase in m_model.LoadCases)
                    loadCase.RemoveAllErrors();
            }
        }

        /// <summary>No redundancy (post failure) analysis is set up on this model: its type stays None.</summary>
        public RedundancyAnalysisSetting RedundancyAnalysis { get; } = new RedundancyAnalysisSetting();

        /// <summary>The strength load cases hang on the strength patterns: they go first when strength is unticked.</summary>
        public void RemoveDependency()
        {
            LoadCases.Clear();
        }

        /// <summary>Then the strength patterns themselves are unloaded.</summary>
        public void UnloadDependency()
        {
            LoadPatterns.Clear();
        }

        /// <summary>The analysis type check box items.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<TaskItem> TaskItems
        {
            get { return LstAnalysisType; }
        }

        /// <summary>The loading case input the screen edits (PrevLdcsInput holds the last one sent).</summary>
        public LoadingCaseInput LdcsInputs { get; set; } = new LoadingCaseInput();

        /// <summary>The load case data of the pressure analysis.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<LoadCaseData> LstLoadCaseData
        {
            get { return LstPressureLoadCase; }
            set { LstPressureLoadCase = value; }
        }

        /// <summary>The load case data the screen shows for the analysis type ticked.</summary>
        public List<LoadCaseData> SelectedLstCase { get; set; } = new List<LoadCaseData>();

        /// <summary>The strength (hydrostatic) patterns.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadPattern> LstHydroStaticPattern
        {
            get { return LoadPatterns; }
        }

        /// <summary>The fatigue (hydrodynamic) patterns.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadPattern> LstHydroDynamicPattern
        {
            get { return FatigueLoadPatterns; }
        }

        /// <summary>The strength (hydrostatic) load cases.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> LstHydrostaticLoadCase
        {
            get { return LoadCases; }
        }

        /// <summary>The fatigue (hydrodynamic) load cases.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> LstHydroDynamicLoadCase
        {
            get { return FatigueLoadCases; }
        }

        /// <summary>The patterns and load cases a local model takes over from its global model.</summary>
        public ObservableCollectionExtention<LoadPattern> UserDefinedLstHSPat { get; set; } = new ObservableCollectionExtention<LoadPattern>();
        public ObservableCollectionExtention<LoadPattern> UserDefinedLstHDPat { get; set; } = new ObservableCollectionExtention<LoadPattern>();
        public ObservableCollectionExtention<LoadCase> UserDefinedLstHSCase { get; set; } = new ObservableCollectionExtention<LoadCase>();
        public ObservableCollectionExtention<LoadCase> UserDefinedLstHDCase { get; set; } = new ObservableCollectionExtention<LoadCase>();

        /// <summary>The id of the FE model the load case control belongs to.</summary>
        public int ModelID
        {
            get { return ModelId.Value; }
        }

        /// <summary>The strength load patterns and load cases.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadPattern> LoadPatternsCollection
        {
            get { return LoadPatterns; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> LoadCasesCollection
        {
            get { return LoadCases; }
        }

        /// <summary>The patterns whose name another pattern has too.</summary>
        public IEnumerable<LoadPattern> DuplicateLoadPatterns
        {
            get { return LoadPatterns.GroupBy(p => p.LoadPatternID.Value).Where(g => g.Count() > 1).SelectMany(g => g); }
        }

        /// <summary>The load cases whose pattern is not among the patterns.</summary>
        public IEnumerable<LoadCase> OrphanLoadCases
        {
            get { return LoadCases.Where(c => !LoadPatterns.Any(p => p.LoadPatternID.Value == c.LoadPatternID.Value)); }
        }

        /// <summary>The tanks the user set by hand, per pattern name.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public Dictionary<string, List<string>> UserDefinedTanks
        {
            get { return TanksOverrideByUser; }
        }

        /// <summary>The model itself, as the screens read its loading case data.</summary>
        public LoadCaseControlModel LoadCaseData
        {
            get { return this; }
        }

        /// <summary>Non-zero once the bulk carrier is built for block loading (MBLK+0.1*MH offered).</summary>
        public int IsBCConstructed { get; set; }

        /// <summary>The compartments the loading manual is set up for before the LDCS check (InitiatePreLoadingManual).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<Csrs.DataModel.Entities.CompartmentInformation> PreLoadingManual { get; private set; } = new List<Csrs.DataModel.Entities.CompartmentInformation>();

        public void InitiatePreLoadingManual(IEnumerable<Csrs.DataModel.Entities.CompartmentInformation> compartments)
        {
            PreLoadingManual = compartments.ToList();
        }

        /// <summary>The BC loading manual the manual loading check boxes give.</summary>
        public BCLoadingManual TempBCLoadingManual
        {
            get { return BCManualLoading.Value; }
            set { BCManualLoading.Value = value; }
        }

        /// <summary>The BC manual loading tasks as the BC local load case screen names them ([1] the block loading task).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<TaskItem> LstLoadTask
        {
            get { return LstBCManualLoadingCondtn; }
        }

        /// <summary>The OT manual loading options under the OT load case control's other names.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<TaskItem> OTOptions
        {
            get { return lstOTManualLoadingCondtn; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<TaskItem> MinimumOTLoadOriginalUserOptions
        {
            get { return lstOTManualLoadingCondtn; }
        }

        /// <summary>The OT loading manual the ticked options give.</summary>
        public DataAttribute<OTLoadingManual> LCMinOTLoadSelection
        {
            get { return OTManualLoading; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadPattern> LoadPatternsForStrength
        {
            get { return LoadPatterns; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadPattern> LoadPatternsForFatigue
        {
            get { return FatigueLoadPatterns; }
        }
    }

    /// <summary>The redundancy analysis of a load case control model (None when there is none).</summary>
    public class RedundancyAnalysisSetting
    {
        public LDCSAnalysisType AnalysisType { get; set; } = LDCSAnalysisType.None;
    }
}
