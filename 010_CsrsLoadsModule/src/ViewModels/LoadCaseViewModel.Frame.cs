using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.LDCSDataAccessWrapper;
using Csrs.Stage2.Common.ViewInterfaces;
using AnalysisType = Csrs.DataModelEntities.Model.ModelEnum.AnalysisType;
using CSRSController = Csrs.LoadsModule.ViewModels.DACWrapperInstance;
using GlobalData = Csrs.LoadsModule.ViewModels.DACWrapperInstance;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// The names LoadCaseViewModel.PatternsAndNavigation (the OT screen's OnNavigatedTo) reads from the loads frame, mapped onto the screen's own
    /// pieces: the frame's main view model is the load case control screen itself, its lists are the control model's.
    /// </summary>
    public partial class LoadCaseViewModel
    {
        private System.Timers.Timer m_refreshTimer;

        public LoadCaseViewModel MainViewModel { get; set; }

        /// <summary>Shows the screen under its title and makes it the frame's main view model.</summary>
        private void GoToActiveView(string title)
        {
            Title = title;
            GlobalData.MainViewModel = this;
        }

        public bool IsModelerMenuEnabled { get; set; }

        /// <summary>The ribbon's open-hull (OT manual selection) and loading manual menus: the screen's two manual selection panels.</summary>
        public Visibility LibMainRibbonMenu_OpenHullMenu
        {
            get { return IsVisibleOTManualSelection; }
            set { IsVisibleOTManualSelection = value; }
        }

        public Visibility LibMainRibbonMenu_OMILMMenu
        {
            get { return IsVisibleDefaultManualSelection; }
            set { IsVisibleDefaultManualSelection = value; }
        }

        public ObservableCollectionExtention<TaskItem> OptionsCollection
        {
            get { return lstOTManualLoadingCondtn; }
        }

        public LoadingManualInputPreModel LMInputPreModel { get; } = new LoadingManualInputPreModel();

        public LoadCaseViewModel LoadingManualViewModel
        {
            get { return this; }
        }

        public LDCSAnalysisType CurrentLDCSAnalysisType
        {
            get { return LoadCaseControlModel.AnalysisType.Value; }
            set { LoadCaseControlModel.AnalysisType.Value = value; }
        }

        public ObservableCollectionExtention<LoadCase> LdcsInput
        {
            get { return LoadCaseControlModel.LoadCases; }
        }

        public LoadingCaseInput PrevLdcsInput
        {
            get { return LoadCaseControlModel.PrevLdcsInput; }
        }

        public System.Collections.Generic.List<string> LstHidePattern
        {
            get { return LoadCaseControlModel.LstHidePattern; }
        }

        public System.Collections.ObjectModel.ObservableCollection<LoadPattern> UserDefinedPatterns
        {
            get { return LstUserDefinedLoadPatterns; }
        }

        public CompartmentInformationModel CompartmentData { get; set; }

        public string StillWaterLDCSAnalysisType { get; set; }

        public string WaveBendingLDCSAnalysisType { get; set; }

        /// <summary>The compartments changed: the load cases over their tanks are to be saved again.</summary>
        public void UpdateCompartmentInformation(CompartmentInformationModel compartments)
        {
            SetIsLoadCaseParametersChangedFlag();
        }

        /// <summary>Switches the current LDCS analysis to the kind given and generates its patterns.</summary>
        private void SwitchLDCSAnalysisType(AnalysisType analysisType)
        {
            CurrentLDCSAnalysisType = (LDCSAnalysisType)System.Enum.Parse(typeof(LDCSAnalysisType), analysisType.ToString());
            GeneratePatterns(analysisType);
        }

        /// <summary>What the screen needs before its first load: the active model's control model, its compartments and analysis ticks.</summary>
        private void InitializePrerequisites()
        {
            LoadCaseControlModel = Csrs.DataModel.DataModelService.CurrentLoadCaseControlModel;
            m_compartmentInformationModel = CompartmentInformationModel.Instance;
            PopulateAnalysisType();
        }

        /// <summary>Puts the load cases and options in the state the screen shows (as on model activation).</summary>
        private void LoadCaseProper()
        {
            ShowGUIList(ModelID);
        }

        /// <summary>The screen's refresh timer: each second the load case list is shown again, while the screen is the frame's main one.</summary>
        private void setTimer()
        {
            if (m_refreshTimer != null)
                return;
            m_refreshTimer = new System.Timers.Timer(1000);
            m_refreshTimer.Elapsed += (s, e) =>
            {
                if (GlobalData.MainViewModel != this)
                {
                    m_refreshTimer.Stop();
                    return;
                }
                RaisePropertyChanged("LstLoadCases");
            };
            m_refreshTimer.Start();
        }

        /// <summary>The LDCS input the engine reads: checked over the process master.</summary>
        private void GenerateDataInputFile()
        {
            CSRSController.Instance.processMaster.CheckLDCSInput();
        }

        /// <summary>Runs LDCS over the screen's patterns.</summary>
        private void RequestLoadCase()
        {
            ExecuteMIDCommand();
        }

        private void saveModelDataToUserFolder()
        {
            SaveData();
        }

        // The program keeps no loading manual Excel pre-data (ViewModelLocator.SetMidshipLocationModel reports none).
        private void SetLoadingManualInputPreDataFromExcel() { }

        private void ResetLMExcelFile() { }

        /// <summary>Keeps the screen's control model marked changed while its patterns change.</summary>
        internal void HookLdcsChanged()
        {
            LoadPatterns.CollectionChanged -= LdcsModelChanged;
            LoadPatterns.CollectionChanged += LdcsModelChanged;
        }

        private void LdcsModelChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetIsLoadCaseParametersChangedFlag();
        }

        /// <summary>The pattern generators of the analysis kinds, over the screen's OT generators.</summary>
        private static class VerMomentModel
        {
            public static void GeneratePatterns(LoadCaseViewModel vm) { vm.GenerateOT_LoadPatterns(LDCSAnalysisType.Strength.ToString()); }
        }

        private static class TorsionModel
        {
            public static void GeneratePatterns(LoadCaseViewModel vm) { vm.GenerateOT_LoadCases(LDCSAnalysisType.Strength.ToString()); }
        }

        private static class StillWaterModel
        {
            public static void GeneratePatterns(DACProcessMasterData processMaster, AnalysisType analysisType, LoadCaseViewModel vm) { vm.PopulateLoadCaseOptions(); }
        }

        private static class OMITrimPattern
        {
            public static void LDCSRulePatterns(LoadCaseViewModel vm, bool refresh) { if (refresh) vm.ComputeAnalysisType(); }
        }

        private static class VerticalLoadModel
        {
            public static void WaveBendingPressure(LoadCaseViewModel vm, bool refresh) { if (refresh) vm.ComputeAnalysisType(); }
        }

        private static class PStillWaterMGearPatternModel
        {
            public static void LDCSRulePatterns(LoadCaseViewModel vm) { vm.RefreshIsEnabled(); }
        }
    }

    /// <summary>The loading manual's pre-input: the rule year it was made under.</summary>
    public class LoadingManualInputPreModel
    {
        public EnumRuleVersions RuleYear { get; set; }
    }

    /// <summary>The project's rule year, ship and hull type, as the process master holds them.</summary>
    public class ProjectData
    {
        public static ProjectData Current { get { return new ProjectData(); } }
        public ProjectData RuleInput { get { return this; } }
        public ProjectData VesselInput { get { return this; } }
        public ProjectData HullInput { get { return this; } }
        public EnumRuleVersions RuleYear { get { return ApplicationUtilities.SelectedSTF4Mod(CSRSController.Instance.processMaster); } }
        public ShipType ShipType { get { return ApplicationUtilities.SelectedShipType(CSRSController.Instance.processMaster); } }
        public HullType HullType { get { return ApplicationUtilities.SelectedHullType(CSRSController.Instance.processMaster); } }
    }

    /// <summary>The project's compartments (the data model's compartment information).</summary>
    public static class CompartmentDataCache
    {
        public static CompartmentInformationModel Current { get { return CompartmentInformationModel.Instance; } }
        public static CompartmentInformationModel Snapshot { get { return Current; } }
        public static CompartmentInformationModel Load() { return Current; }
    }

    public static class CsrsProcessMaster
    {
        public static DACProcessMasterData ReadXML(ref string folder) { return XMLReaderWriter.ReadFromResourceFile(ref folder); }
    }

    public static class ViewModelLocator
    {
        /// <summary>No loading manual midship location model is kept: none is set and no pre-data exists.</summary>
        public static bool SetMidshipLocationModel(DACProcessMasterData processMaster, LoadCaseViewModel mainViewModel, ref bool hasPreData)
        {
            hasPreData = false;
            return false;
        }
    }

    public class ViewModelSource
    {
        public static ViewModelSource Current { get { return new ViewModelSource(); } }
        public LoadCaseViewModel LoadCaseViewModel { get { return CSRSController.MainViewModel; } }
    }

    public static class CommonFunctions
    {
        /// <summary>The modeler's data: the load case selection starts again.</summary>
        public static void UpdateGlobalModelerData(DACProcessMasterData processMaster) { processMaster.ResetLoadCaseSelection(); }

        public static void InitializeLdcsInput(LoadingCaseInput previous, AnalysisType analysisType) { previous.Value = analysisType; }
    }

    public static class LoadCaseFrameForms
    {
        public static void AddChangedEventHandler(this LDCSDataIntegration integration, LoadCaseViewModel vm) { vm.HookLdcsChanged(); }

        /// <summary>Sends the OT modeler input (DACWrapperInstance.ConstructOTPatranCall) for the hull.</summary>
        public static void ConstructPatranCall(this ISocketServices socket, string hullNumber) { socket.SendMessage2Stage1(CSRSController.Instance.ConstructOTPatranCall()); }
    }
}
