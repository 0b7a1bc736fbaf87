using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Members of the BC load case control view model that its methods call, written from those
    /// callers.
    /// </summary>
    public partial class BCLoadCaseViewModel : CommonVesselViewModel
    {
        /// <summary>The holder of the process master (the base's Model is a name).</summary>
        private new DACWrapperInstance Model => DACWrapperInstance.Instance;

        /// <summary>The screen's title.</summary>
        public string DisplayName { get { return Header; } set { Header = value; } }

        /// <summary>Set when the screen's steps are traced.</summary>
        public bool IsTraceable { get; set; }

        /// <summary>The id of the model selected last (OnModelActivated).</summary>
        public int ModelId { get; set; }

        /// <summary>The activated FE model (its kind).</summary>
        private static FEDataModel DesignCriteria => DataModelService.FEDataModel;

        /// <summary>The load case control of the activated model.</summary>
        private static LoadCaseControlModel ActiveLoadCaseControlModel => DataModelService.CurrentLoadCaseControlModel;

        /// <summary>The compartments of the project's compartment information.</summary>
        private ObservableCollection<CompartmentInformation> ActiveCompartmentData => m_compartmentInformationModel.Compartments;

        /// <summary>The helper of the base calculation the screen keeps, and the one shared by the screens.</summary>
        private BaseCalcHelper CalcHelper { get; set; }
        private static BaseCalcHelper SharedCalcHelper { get; set; }

        private void InvokePropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        /// <summary>Clears the load cases and patterns the process master holds for the screen.</summary>
        private void ClearLoadCaseCache()
        {
            Model.processMaster.LstGuiLoadPatterns.Clear();
            Model.processMaster.LstGuiLoadCases.Clear();
        }

        /// <summary>Raises the properties the regenerated patterns and cases change.</summary>
        private void RefreshView()
        {
            RaisePropertyChanged("LoadCaseControlModel");
            RaisePropertyChanged("BCCargoHoldMassCondtnMap");
        }

        /// <summary>Keeps the id of the model selected.</summary>
        private void OnProcessSetSelectedModel(int modelID)
        {
            ModelId = modelID;
        }

        /// <summary>Stops listening to the analysis type check boxes (PopulateAnalysisType listens).</summary>
        private void RemoveAnalysisChange()
        {
            foreach (TaskItem analysisType in LstAnalysisType)
                analysisType.PropertyChanged -= AnalysisType_Changed;
        }

        /// <summary>After a save the screen counts as unchanged.</summary>
        private void ResetDirtyState()
        {
            IsDirty = false;
        }

        /// <summary>The tab the control view shows (its tab control binds the index).</summary>
        public int LDCS_TabPosition { get; set; }

        /// <summary>The user patterns and cases the pattern reset keeps aside.</summary>
        public List<LoadPattern> LstLoadPatterns { get; set; } = new List<LoadPattern>();
        public List<LoadCase> LstLoadCases { get; set; } = new List<LoadCase>();

        /// <summary>The strength (or fatigue) case grid shows the cases again.</summary>
        public void AddFilterSetting(bool isStrength)
        {
            RaisePropertyChanged("LoadCaseControlModel");
        }

        /// <summary>The hold mass condition chosen last in the pattern grid's combo.</summary>
        public string CargoMassCondition_Cond { get; set; }

        /// <summary>The strength pattern grid's filter is cleared: the grids bound to the model show all its rows again.</summary>
        public void StrengthClearFilters(string clickedItem)
        {
            RaisePropertyChanged("LoadCaseControlModel");
        }

        /// <summary>The strength case grid's filter is cleared: the grids bound to the model show all its rows again.</summary>
        public void StrengthLoadCaseClearFilters(string clickedItem)
        {
            RaisePropertyChanged("LoadCaseControlModel");
        }

        /// <summary>The user patterns the engine's run left are shown again.</summary>
        public void BCNonRuleCalculations(LoadCaseControlModel model)
        {
            RefreshUserDefinedPatterns();
        }

        /// <summary>The hold mass choices of the rule patterns follow the engine's run.</summary>
        public void BCRuleCalculations(LoadCaseControlModel model)
        {
            UpdateBCMassContentMap();
        }

        /// <summary>The engine's patterns of the analysis ("Strength", "Fatigue") become the screen's rows.</summary>
        public void ProcessAnalysis(string analysis)
        {
            GenerateOT_LoadPatterns(analysis);
        }

        /// <summary>The engine's load cases of the analysis become the screen's rows.</summary>
        public void ProcessSubAnalysis(string analysis)
        {
            GenerateOT_LoadCases(analysis);
        }

        /// <summary>The calculations are complete when no pattern holds an error.</summary>
        public bool CheckCalculationsComplete()
        {
            return !LoadCaseControlModel.GetErrorPatterns().Any();
        }

        /// <summary>The LDCS inputs of the project are checked again.</summary>
        public void CheckLDCSIntegratedLoadPatterns()
        {
            Model.processMaster.CheckLDCSInput();
        }

        /// <summary>The analysis check boxes' state.</summary>
        public bool IsAnalysisTypeStrength { get { return IsStrengthEnabled; } set { IsStrengthEnabled = value; } }
        public bool IsAnalysisTypeFatigue { get { return IsFatigueEnabled; } set { IsFatigueEnabled = value; } }
    }

    /// <summary>The analysis state a vessel's load case screen keeps.</summary>
    public interface CommonVesselViewModel
    {
        bool IsAnalysisTypeStrength { get; set; }
        bool IsAnalysisTypeFatigue { get; set; }
    }

    /// <summary>The helper of the base calculation the BC load case control keeps (nothing asks it anything).</summary>
    public class BaseCalcHelper
    {
    }
}
