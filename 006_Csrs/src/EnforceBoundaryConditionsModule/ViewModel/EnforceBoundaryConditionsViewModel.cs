/*
 * A Prism view model for a screen that pairs original-model and local-model node IDs in a fixed
 * five-row grid, picks a load case, and drives an external process through pipe-delimited
 * "csrs_lm_ebc." socket commands. Navigating to the screen builds the commands, loads the load
 * cases, subscribes to the socket events and sends construct. Replies are marshalled to the UI
 * dispatcher and routed by substring in HandleMessageFromPatron. Editing a cell records its row
 * and asks the peer to pick a node, and the picked ID is written back into that row. Ending the
 * edit sends manual_map, and the validity reply to it sets areValidNodes and the validation
 * errors. Apply checks the rows and runs ManagedEBC behind the progress bar, Reset restores
 * defaults and deletes generated files, and navigating away sends destruct and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.Validation;

using Csrs.DataModel.Entities;

using TORNENO.RuleEngineWrapper;
using TORNENO.RuleEngineWrapper.DAC;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;

using Csrs.DataModelEntities.Model;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;

using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

using Csrs.CustomControls;

namespace Csrs.EnforceBoundaryConditionsModule.ViewModel
{
    public partial class EnforceBoundaryConditionsViewModel : BaseViewModel
    {
        #region Private Variables

        /// <summary>
        /// The single channel for every command sent to the peer; its MessageReceived and
        /// ErrorDetected handlers are attached in OnNavigatedTo and detached in OnNavigatedFrom.
        /// </summary>
        private ISocketServices m_socketService;
        private IDialogService m_dialogService;
        private BoundaryConditions m_BoundaryNodeIS;
        private bool m_isStrengthChecked;
        private bool m_isFatigueChecked;
        private bool m_isStrengthEnabled;
        private bool m_isFatigueEnabled;
        bool m_IsShowBoundaryChecked;
        /// <summary>
        /// Load cases shown in the combo box, each paired with its LoadCaseID;
        /// GetLoadCasesForComboBox clears and refills this same instance rather than replacing it.
        /// </summary>
        private ObservableCollection<KeyValuePair<LoadCase, int>> m_LstLoadCases = new ObservableCollection<KeyValuePair<LoadCase, int>>();
        LoadCaseControlModel m_LoadCaseControlModel;
        LocalLoadsModel m_localLoadsModel;
        private bool? m_MyDialogResult;
        
        private bool m_IsResetEnabledforEBC;

        /// <summary>
        /// Set false on every navigation to the screen and true when the peer replies that the
        /// screen is constructed.
        /// </summary>
        bool m_IsScreenLoaded;

        /// <summary>
        /// Starts true and goes false while the load-case details window is open; the window
        /// callback and navigation away turn it back on.
        /// </summary>
        bool m_bIsLoadCaseEnabled = true;

        /// <summary>
        /// Resolved from the container each time OpenLoadCaseDetails runs and null until then,
        /// which is why OnNavigatedFrom checks it before closing.
        /// </summary>
        ILoadCaseView loadCaseDetailsWindow;

        private bool m_IsLoadCaseDetailsOpen = false;
        /// <summary>
        /// Handed to the details window as its callback; Initialize points it at
        /// GetSelectedInformation, so Initialize has to run before OpenLoadCaseDetails.
        /// </summary>
        private Action<object> m_loadCaseDetailsCallBack;

        /// <summary>
        /// Looked up once in the constructor from the view name.
        /// </summary>
        private int? iWorkFlowID;

        /// <summary>
        /// The key joins the label, ValidationManager.ErrorCount at construction time and the model
        /// name, so with a count of 3 it reads "Original NodeID3EnforcedBoundaryConditionsModel";
        /// the same instance is added on an invalid reply and removed by that key.
        /// </summary>
        private CsrsValidationError OriginalNodeIDError = new CsrsValidationError("Original NodeID" + ValidationManager.ErrorCount.ToString() + "EnforcedBoundaryConditionsModel", "",
            "Please enter a valid Original NodeID.", "EnforcedBoundaryConditionsModel", "Enforced Boundary Conditions", true,
            EnumErrorType.Error, EnumErrorCategory.Input, "", "Enforced Boundary Conditions", "", 0, 0);

        /// <summary>
        /// Built the same way as OriginalNodeIDError, so the two keys differ only in their label
        /// part.
        /// </summary>
        private CsrsValidationError LocalNodeIDError = new CsrsValidationError("Local NodeID" + ValidationManager.ErrorCount.ToString() + "EnforcedBoundaryConditionsModel", "",
            "Please enter a valid Local NodeID.", "EnforcedBoundaryConditionsModel", "Enforced Boundary Conditions", true,
            EnumErrorType.Error, EnumErrorCategory.Input, "", "Enforced Boundary Conditions", "", 0, 0);

        /// <summary>
        /// These commands are created in Initialize rather than in the constructor, so they stay
        /// null until the first navigation to the screen.
        /// </summary>
        public ICommand ApplyCommand { get; set; }

        public ICommand ResetCommand { get; set; }

        public ICommand ContextMenuCommand { get; set; }

        public DelegateCommand LoadCaseDetailsCmd { get; private set; }
        public DelegateCommand ViewConstraintsCmd { get; private set; }
        public ICommand ShowBoundaryEdge { get; set; }

        public DelegateCommand MaxAndMinChangedCmd { get; private set; }
        /// <summary>
        /// Bound to the grid's edit-starting event; the handler expects an
        /// EditModeStartingEventArgs and serves both node columns.
        /// </summary>
        public ICommand OrigNodeEditStartCommand {  get; set; }
        public ICommand OrigNodeEditEndCommand { get; set; }
        /// <summary>
        /// Row index of the grid cell last put into edit mode; the picked-node replies and
        /// manual_map all act on this row.
        /// </summary>
        int m_elemselected;
        /// <summary>
        /// Initialize assigns the base LoadCommand to both local-node commands, so local-column
        /// edits go through OnOrigNodeEditStart and OnOrigNodeEditEnd only if the view binds those.
        /// </summary>
        public ICommand LocalNodeEditStartCommand { get; set; }
        public ICommand LocalNodeEditEndCommand { get; set; }
        private BoundaryConditions BoundaryNodeIS
        {
            get { return m_BoundaryNodeIS; }
            set
            {
                m_BoundaryNodeIS = value;
                OnPropertyChanged("BoundaryNodeIS");
            }
        }
        /// <summary>
        /// Is Strength Checked
        /// </summary>
        public bool IsStrengthChecked
        {
            get { return m_isStrengthChecked; }
            set
            {
                m_isStrengthChecked = value;
                OnPropertyChanged("IsStrengthChecked");
            }
        }

        /// <summary>
        /// IsFatigueChecked
        /// </summary>
        public bool IsFatigueChecked
        {
            get { return m_isFatigueChecked; }
            set
            {
                m_isFatigueChecked = value;
                OnPropertyChanged("IsFatigueChecked");
            }
        }

        /// <summary>
        /// IsStrength Enable
        /// </summary>
        public bool IsStrengthEnabled
        {
            get { return m_isStrengthEnabled; }
            set
            {
                m_isStrengthEnabled = value;
                OnPropertyChanged("IsStrengthEnabled");
            }
        }

        /// <summary>
        /// IsFatigue Enable
        /// </summary>
        public bool IsFatigueEnabled
        {
            get { return m_isFatigueEnabled; }
            set
            {
                m_isFatigueEnabled = value;
                OnPropertyChanged("IsFatigueEnabled");
            }
        }

        /// <summary>
        /// Is Show Boundary Checked
        /// </summary>
        public bool IsShowBoundaryChecked
        {
            get { return m_IsShowBoundaryChecked; }
            set
            {
                m_IsShowBoundaryChecked = value;
                OnPropertyChanged("IsShowBoundaryChecked");
            }
        }
        /// <summary>
        /// LstLoadCases
        /// </summary>
        public ObservableCollection<KeyValuePair<LoadCase, int>> LstLoadCases
        {
            get { return m_LstLoadCases; }
            set
            {
                m_LstLoadCases = value;
                OnPropertyChanged("LstLoadCases");
            }
        }

        /// <summary>
        /// Shared from the case data in the constructor; its SelectedPressureAnalysisType, set by
        /// BindAnalysisType, decides which list feeds the combo box.
        /// </summary>
        public LoadCaseControlModel LoadCaseControlModel
        {
            get { return m_LoadCaseControlModel; }
            set
            {
                m_LoadCaseControlModel = value;
                OnPropertyChanged("LoadCaseControlModel");
            }
        }

        /// <summary>
        /// Resolved from the container's Root object; GetLoadCasesForComboBox checks it for null
        /// before reading it.
        /// </summary>
        public LocalLoadsModel LocalLoadsModel
        {
            get { return m_localLoadsModel; }
            set
            {
                m_localLoadsModel = value;
                OnPropertyChanged("LocalLoadsModel");
            }
        }

        /// <summary>
        /// The setter returns early when the value is unchanged, so no notification is raised for a
        /// repeated value.
        /// </summary>
        public bool? MyDialogResult
        {
            get
            {
                return m_MyDialogResult;
            }
            set
            {
                if (m_MyDialogResult == value)
                    return;
                m_MyDialogResult = value;
                OnPropertyChanged("MyDialogResult");
            }
        }

        /*
         * Variables to ENABLE and DISABLE cotrols
         */
        public bool IsResetEnabledforEBC
        {
            // Turned on by node assignment, by Apply and by an extent edit, and turned off by
            // Initialize and by a confirmed Reset.
            get { return m_IsResetEnabledforEBC; }
            set
            {
                m_IsResetEnabledforEBC = value;
                OnPropertyChanged("IsResetEnabledforEBC");
            }
        }

        /// <summary>
        /// Is Screen Loaded
        /// </summary>
        public bool IsScreenLoaded
        {
            get { return m_IsScreenLoaded; }
            set
            {
                m_IsScreenLoaded = value;
                OnPropertyChanged("IsScreenLoaded");
            }
        }


        /// <summary>
        /// GetSelectedInformation
        /// </summary>
        /// <param name="param"></param>
        private void GetSelectedInformation(object param)
        {
            // Callback from the load-case details window. An int parameter is an index into
            // LstLoadCases, and the LoadCaseID at that index becomes the selection, so index 2 in
            // a three-item list selects the third entry. Negative indexes and an empty list leave
            // the selection as it was.
            if (param != null)
            {
                if (param is int)
                {
                    int index = Convert.ToInt32(param);

                    if (LstLoadCases.Count() > 0 && index >= 0)
                    {
                        LoadCaseControlModel.SelectedLoadCase = LstLoadCases[index].Value;
                    }
                }
                
                // Whenever the callback carries a non-null parameter, the load-case control
                // follows the window's IsWindowClosing flag, which re-enables it as the window
                // closes.
                IsLoadCaseEnabled = loadCaseDetailsWindow.IsWindowClosing;
            }
        }

        private bool CanOpenLoadCaseDetails()
        {
            // Returns true only while the details window is not marked open.
            return !m_IsLoadCaseDetailsOpen;
        }

        public bool IsLoadCaseDetailsOpen
        {
            get { return m_IsLoadCaseDetailsOpen; }
            set
            {
                // The setter raises no property change; it only asks LoadCaseDetailsCmd to
                // re-query whether it can execute.
                m_IsLoadCaseDetailsOpen = value;
                ((DelegateCommand)LoadCaseDetailsCmd).RaiseCanExecuteChanged();
            }
        }

        public bool IsLoadCaseEnabled
        {
            get
            {
                return m_bIsLoadCaseEnabled;
            }
            set
            {
                m_bIsLoadCaseEnabled = value;
                OnPropertyChanged("IsLoadCaseEnabled");
            }
        }

        /// <summary>
        /// The number of blank rows BindNodeList puts in the grid.
        /// </summary>
        int NoOfElements = 5;
        public EnforcedBoundaryConditionsDataModel EnforcedBoundaryConditionsModelobj { get; set; }
        public FEDataModel FEDataModel { get; set; }
        public int ElemSelectedIndex
        {
            get
            {
                return m_elemselected;
            }
            set
            {
                m_elemselected = value;
                OnPropertyChanged("ElemSelectedIndex");
            }
        }

        /// <summary>
        /// bind model grid
        /// </summary>
        void BindNodeList()
        {
            // Empties the grid, stamps the current FE data model ID on the boundary model, then
            // adds five empty BoundaryConditions rows. It is called from Initialize only when the
            // grid is empty, so entries survive re-navigation, and again after a confirmed Reset.
            EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions.Clear();
            EnforcedBoundaryConditionsModelobj.FEDataModelID = CaseData.GetCaseData.FEDataModel.DataModelID.Value;
            for (int i = 0; i < NoOfElements; i++)
            {
                Csrs.DataModel.Entities.BoundaryConditions objBC = new Csrs.DataModel.Entities.BoundaryConditions();
                EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions.Add(objBC);
            }
        }


        /// <summary>
        /// Get All available Load Cases
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<KeyValuePair<LoadCase, int>> GetLoadCasesForComboBox()
        {
            // Refills the list in place from one of two sources chosen by the pressure analysis
            // type: Hydrostatic and Kpc read the control model's load cases, and MaxPressure reads
            // the local loads model. Any other type leaves the list empty and the selection
            // unchanged. For Kpc with load-case IDs 11 and 12 the list holds two pairs and
            // SelectedLoadCase becomes 11.
            m_LstLoadCases.Clear();

            if (LoadCaseControlModel.LstLoadCases.Count > 0)
            {
                if (LoadCaseControlModel.SelectedPressureAnalysisType == PressureAnalysisType.Hydrostatic ||
                    LoadCaseControlModel.SelectedPressureAnalysisType == PressureAnalysisType.Kpc)
                {
                    foreach (LoadCase loadCase in LoadCaseControlModel.LstLoadCases)
                    {
                         m_LstLoadCases.Add(new KeyValuePair<LoadCase, int>(loadCase, loadCase.LoadCaseID.Value));
                    }
                }
                   
            }
                

            // Local load cases are only read when the container supplied a local loads model.
            if (LocalLoadsModel != null)
            {
                if(LoadCaseControlModel.SelectedPressureAnalysisType == PressureAnalysisType.MaxPressure)
                {
                    foreach (LoadCase loadCase in LocalLoadsModel.LstLoadCases)
                    {
                         m_LstLoadCases.Add(new KeyValuePair<LoadCase, int>(loadCase, loadCase.LoadCaseID.Value));
                    }
                }
            }

            if (m_LstLoadCases.Count > 0)
            {
                // The first entry becomes the default selection whenever the refill produced
                // anything.
                LoadCaseControlModel.SelectedLoadCase = m_LstLoadCases.FirstOrDefault().Value;
            }

            
            return m_LstLoadCases;

        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for EnforceBoundaryConditionsViewModel
        /// </summary>
        /// <param name="regionManager"></param>
        /// <param name="eventAggregator"></param>
        /// <param name="socketService"></param>
        /// <param name="dialog"></param>
        /// <param name="mediator"></param>
        public EnforceBoundaryConditionsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketService
            , IDialogService dialog,  NavigationMediator mediator)
            : base(regionManager, eventAggregator)
        {
            // Takes the shared FE model and load-case model from the case data singleton and
            // resolves the local loads model, before any command exists.
            m_socketService = socketService;
            m_dialogService = dialog;
            FEDataModel = CaseData.GetCaseData.FEDataModel;
            LoadCaseControlModel = CaseData.GetCaseData.LoadCaseControlModel;
            LocalLoadsModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").LocalLoadsLMModel;
            // All six coordinate extent fields of the FE model are flagged as Calculated input
            // before the view binds to them.
            FEDataModel.XMin.InputType = EnumInputType.Calculated;
            FEDataModel.XMax.InputType = EnumInputType.Calculated;
            FEDataModel.YMin.InputType = EnumInputType.Calculated;
            FEDataModel.YMax.InputType = EnumInputType.Calculated;
            FEDataModel.ZMin.InputType = EnumInputType.Calculated;
            FEDataModel.ZMax.InputType = EnumInputType.Calculated;
            // Strength starts checked, but BindAnalysisType overrides both check flags once the
            // peer reports the screen is constructed.
            IsStrengthChecked = true;
            IsShowBoundaryChecked = false;
            iWorkFlowID = CsrsManageDependency.GetWorkflowByView("EnforceBoundaryConditionsView");
        }

        #region Properties

   
        /// <summary>
        /// Set true by a confirmed Reset and false on navigation and on the Constructed reply; the
        /// setter ignores repeated values.
        /// </summary>
        private bool m_IsBusy = false;
        public bool IsBusy
        {
            get
            {
                return m_IsBusy;
            }
            set
            {
                if (m_IsBusy == value)
                {
                    return;
                }
                m_IsBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }
        #endregion
        #region Commands

        /// <summary>
        /// An edit to the model extents makes Reset available.
        /// </summary>
        private void MaxAndMinChangedCmdExecute()
        {
            IsResetEnabledforEBC = true;
        }

        /// <summary>
        /// Holds the outcome of the last manual_map validity reply; Apply refuses to run while it
        /// is false, and Reset sets it back to true.
        /// </summary>
        bool areValidNodes = true;
        /// <summary>
        /// Runs four checks in order and stops at the first failure with a message box: local node
        /// IDs must be distinct, at least one bound must be checked, the last validity reply must
        /// be good, and each row must have both IDs or neither. Only after all four pass is the
        /// displacement work handed to the progress bar.
        /// </summary>
        private void OnApplyCommand(object obj)
        {
            
                // Empty rows are filtered out before grouping, so local IDs 7, 7 and blank form
                // one group of two and trigger the message, while several blank rows do not.
                if (EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions.Where(p => p.LocalModelNodeID.Nvalue.HasValue).GroupBy(x => x.LocalModelNodeID.Value)
                    .Where(g => g.Count() > 1).Any())
                {
                    m_dialogService.ShowMessageBox("Enforced Boundary Conditions", "Local Model NodeIds should be distinct.",
                                MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

            // At least one of the six bound flags of the constrain-cutting-plane table has to be
            // set.
            if (!EnforcedBoundaryConditionsModelobj.CheckForBottomRow &&
                 !EnforcedBoundaryConditionsModelobj.CheckForTopRow &&
                 !EnforcedBoundaryConditionsModelobj.CheckForLeftRow &&
                 !EnforcedBoundaryConditionsModelobj.CheckForRightRow &&
                 !EnforcedBoundaryConditionsModelobj.CheckForPlusRow &&
                 !EnforcedBoundaryConditionsModelobj.CheckForMinusRow)
            {
                m_dialogService.ShowMessageBox("Enforced Boundary Conditions - Apply", "Please check atleast one model bound in the Constrain Cutting Plane table to proceed further.",
                                MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            if(!areValidNodes)
            {
                m_dialogService.ShowMessageBox("Enforced Boundary Conditions - Apply", "Please select proper nodes to proceed further.",
                                MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // A row is rejected when exactly one of its two IDs is filled: original 100 with a
            // blank local ID blocks Apply, while a fully blank row passes.
            if (EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions.Any(p => !p.OriginalModelNodeID.Nvalue.HasValue && p.LocalModelNodeID.Nvalue.HasValue) ||
                EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions.Any(p => p.OriginalModelNodeID.Nvalue.HasValue && !p.LocalModelNodeID.Nvalue.HasValue))
            {
                m_dialogService.ShowMessageBox("Enforced Boundary Conditions - Apply", "Corresponding Original Model NodeIds or Local Model NodeIds cannot be blank.",
                                MessageBoxButton.OK, MessageBoxImage.Hand);

                return;
            }

            // The progress bar is resolved by its registered name from the container.
            IProgressbar progressbar;
            progressbar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            progressbar.SetProgressForPatran("Applying Nodal Displacements");

            // The nodal displacement work runs through the progress bar on a background call.
            // IsEBCAppliedSuccessfully is only set inside ApplyingNodalDisplacements, so the
            // message is decided once that work has completed.
            progressbar.SetIndeterminateProgress(ApplyingNodalDisplacements, null, () =>
            {
                if (EnforcedBoundaryConditionsModelobj.IsEBCAppliedSuccessfully == true)
                {
                    m_dialogService.ShowMessageBox("Enforced Boundary Conditions", "Nodal displacements applied successfully!",
                                MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }, string.Empty);
            // Reset is enabled as soon as the work is handed to the progress bar, regardless of
            // whether the application succeeds.
            IsResetEnabledforEBC = true;
        }

        /// <summary>
        /// Both database paths and the ManagedEBC folder join the data file path, the parent model
        /// name and the local model name by plain concatenation, with a backslash only before the
        /// model name. A data path "D:\Data\", parent "P" and model "L" give "D:\Data\P\L" for the
        /// local folder and "D:\Data\P" for the parent.
        /// </summary>
        private void ApplyingNodalDisplacements()
        {
            DataAccess objDataAccess = new DataAccess();
            objDataAccess.SetPressureDbFilename(CaseData.GetCaseData.DataFilePath.Value + (this.FEDataModel.ParentModel as FEDataModel).DataModelName.Value + "\\" + this.FEDataModel.ModelName.Value);
            objDataAccess.SetParentPressureDbFilename(CaseData.GetCaseData.DataFilePath.Value + (this.FEDataModel.ParentModel as FEDataModel).DataModelName.Value);
            // ManagedEBC gets the same local folder as the pressure database and the bare model
            // name.
            ManagedEBC objManagedEBC = new ManagedEBC();
            objManagedEBC.setLMAFolderPath(CaseData.GetCaseData.DataFilePath.Value + (this.FEDataModel.ParentModel as FEDataModel).DataModelName.Value + "\\" + this.FEDataModel.ModelName.Value);
            objManagedEBC.setModelName(this.FEDataModel.ModelName.Value);
            // The apply_constraints message is sent, and the success flag set, only when Execute
            // returns 0.
            if (objManagedEBC.Execute() == 0)
            {
                StringBuilder str = new StringBuilder();
                str.Append("csrs_lm_ebc.apply_constraints|");
                m_socketService.sendMessage(str.ToString());
                EnforcedBoundaryConditionsModelobj.IsEBCAppliedSuccessfully = true;
            }
            // The progress display is closed on both outcomes; a nonzero result sends nothing and
            // leaves IsEBCAppliedSuccessfully as it was.
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").CloseProgressForPatran();
        }

        /// <summary>
        /// Acts only on a Yes answer. It checks all six bounds again, rebuilds the five empty rows,
        /// clears the validity flag and both node errors, hides the boundary edge, clears the
        /// success flag and reloads the load cases. It then deletes the generated files, tells the
        /// peer to reset, and shows the busy state.
        /// </summary>
        private void OnResetCommand(object obj)
        {
            MessageBoxResult result = this.m_dialogService.ShowMessageBox("Enforced Boundary Conditions - Reset",
                "The previous data for the mapping will be deleted. Do you wish to Reset the data?", MessageBoxButton.YesNo, 
                MessageBoxImage.Question);

            if (result == MessageBoxResult.Yes)
            {
                EnforcedBoundaryConditionsModelobj.CheckForBottomRow = true;
                EnforcedBoundaryConditionsModelobj.CheckForTopRow = true;
                EnforcedBoundaryConditionsModelobj.CheckForLeftRow = true;
                EnforcedBoundaryConditionsModelobj.CheckForRightRow = true;
                EnforcedBoundaryConditionsModelobj.CheckForPlusRow = true;
                EnforcedBoundaryConditionsModelobj.CheckForMinusRow = true;
                EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions.Clear();

                BindNodeList();
                areValidNodes = true;
                RemoveErrorSource(OriginalNodeIDError.Key);
                RemoveErrorSource(LocalNodeIDError.Key);
                IsShowBoundaryChecked = false;
                EnforcedBoundaryConditionsModelobj.IsEBCAppliedSuccessfully = false;
                LstLoadCases.Clear();
                GetLoadCasesForComboBox();

                // Assigning the list to itself raises the LstLoadCases change notification so
                // bindings refresh after the in-place refill.
                LstLoadCases = LstLoadCases;

                FEDataModel objfemodel = CaseData.GetCaseData.FEDataModel;
                // Both files sit in the data model folder; for a model named "L" the second one is
                // "L_FIX.dat".
                String assessmentFileName = objfemodel.GetDataModelFolder() + "\\" + "Assessment.h5";
                String ebcfilename = objfemodel.GetDataModelFolder() + "\\" + objfemodel.ModelName.Value + "_FIX" + ".dat";
                if (File.Exists(assessmentFileName))
                {
                    File.Delete(assessmentFileName);
                }
                if (File.Exists(ebcfilename))
                {
                    File.Delete(ebcfilename);
                }
                StringBuilder str = new StringBuilder();
                str.Append("csrs_lm_ebc.reset|");
                m_socketService.sendMessage(str.ToString());

                // The busy flag and progress message are set after the reset command has been
                // sent.
                IsBusy = true;

                SetPatranBusy("Reset data in progress");

                IsResetEnabledforEBC = false;

                
            }
        }

        /// <summary>
        /// Shows a progress message through the container's progress bar; SetPatranFree below
        /// closes that display.
        /// </summary>
        private static void SetPatranBusy(string message)
        {
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").SetProgressForPatran(message);
        }
        private void SetPatranFree()
        {
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").CloseProgressForPatran();
        }

        /// <summary>
        /// Marks the window open and disables the load-case control before resolving and showing
        /// the details window. A Kpc analysis type passes true then false as the first two flags,
        /// and any other type passes false then true, together with the GetSelectedInformation
        /// callback.
        /// </summary>
        private void OpenLoadCaseDetails()
        {
            bool isKPC = false;
            IsLoadCaseDetailsOpen = true;
            IsLoadCaseEnabled = false;

            loadCaseDetailsWindow = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView");
            if (LoadCaseControlModel.SelectedPressureAnalysisType == PressureAnalysisType.Kpc)
                isKPC = true;
            
            loadCaseDetailsWindow.ShowLoadCaseDetailsWithoutSelection(isKPC, !isKPC, m_loadCaseDetailsCallBack, true,false);
        }

        /// <summary>
        /// Sends the selected load-case ID to the peer, so ID 12 gives
        /// "csrs_lm_ebc.set_loadcase|12|".
        /// </summary>
        private void OnViewConstraints()
        {
            StringBuilder str = new StringBuilder();
            str.Append("csrs_lm_ebc.set_loadcase|");
            str.AppendFormat("{0}|", LoadCaseControlModel.SelectedLoadCase);
            m_socketService.sendMessage(str.ToString());
        }
        /// <summary>
        /// Runs on every navigation to the screen. It builds fresh command objects, reloads the
        /// load cases, wires the details-window callback and takes the boundary model from the case
        /// data. Rows are created only when the model has none, so earlier entries are kept.
        /// </summary>
        private void Initialize()
        {
            Header = "Enforced Boundary Conditions";
            ApplyCommand = new RelayCommand(OnApplyCommand);
            ResetCommand = new RelayCommand(OnResetCommand);
            IsResetEnabledforEBC = false;

            MaxAndMinChangedCmd = new DelegateCommand(MaxAndMinChangedCmdExecute);
            
            LoadCaseDetailsCmd = new DelegateCommand(OpenLoadCaseDetails);
            ContextMenuCommand = new CommandHandler(DisplayContextMenu);
            OrigNodeEditStartCommand = new CommandHandler(OnOrigNodeEditStart);
            OrigNodeEditEndCommand = new CommandHandler(OnOrigNodeEditEnd);
            ShowBoundaryEdge = new CommandHandler(OnShowBoundaryEdge);
            ViewConstraintsCmd = new DelegateCommand(OnViewConstraints);

            LocalNodeEditStartCommand = LoadCommand;
            LocalNodeEditEndCommand = LoadCommand;

            LstLoadCases.Clear();
            GetLoadCasesForComboBox();

            LstLoadCases = LstLoadCases;

            m_loadCaseDetailsCallBack = GetSelectedInformation;

            EnforcedBoundaryConditionsModelobj = CaseData.GetCaseData.EnforcedBoundaryConditionsModel;
            if (EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions.Count == 0)
                BindNodeList();
        }

        /// <summary>
        /// Maps the case type to the analysis check boxes and the pressure analysis type.
        /// WARPSFracture, for example, checks only fatigue, disables strength and selects
        /// MaxPressure. WARPSLeak checks only strength and disables fatigue, and CSRS and every
        /// other type use Kpc.
        /// </summary>
        private void BindAnalysisType()
        {
            switch(CaseData.GetCaseData.CaseType)
            {
                case LDCSAnalysisType.CSRS:
                    IsStrengthChecked = true;
                    IsFatigueChecked = false;
                    IsStrengthEnabled = true;
                    IsFatigueEnabled = true;
                    LoadCaseControlModel.SelectedPressureAnalysisType = PressureAnalysisType.Kpc;
                    break;
                case LDCSAnalysisType.WARPSFracture:
                    IsStrengthChecked = false;
                    IsFatigueChecked = true;
                    IsStrengthEnabled = false;
                    IsFatigueEnabled = true;
                    LoadCaseControlModel.SelectedPressureAnalysisType = PressureAnalysisType.MaxPressure;
                    break;
                case LDCSAnalysisType.WARPSLeak:
                    IsStrengthChecked = true;
                    IsFatigueChecked = false;
                    IsStrengthEnabled = true;
                    IsFatigueEnabled = false;
                    LoadCaseControlModel.SelectedPressureAnalysisType = PressureAnalysisType.Kpc;
                    break;
                default:
                    IsStrengthChecked = false;
                    IsFatigueChecked = false;
                    IsStrengthEnabled = true;
                    IsFatigueEnabled = true;
                    LoadCaseControlModel.SelectedPressureAnalysisType = PressureAnalysisType.Kpc;
                    break;
            }
        }
        /// <summary>
        /// Forwards the command parameter as text, so a parameter of True sends
        /// "csrs_lm_ebc.show_bound_edge|True|".
        /// </summary>
        private void OnShowBoundaryEdge(object obj)
        {
            StringBuilder str = new StringBuilder();
            str.Append("csrs_lm_ebc.show_bound_edge|");
            str.AppendFormat("{0}|", obj);
            m_socketService.sendMessage(str.ToString());
        }

        /// <summary>
        /// Sends the edited row as a 1-based number followed by its original and local IDs, with an
        /// empty field for a blank ID. Row index 0 with original 100 and no local ID gives
        /// "csrs_lm_ebc.manual_map|1|100||", and the peer answers with manual_map_row_valid.
        /// </summary>
        private void OnOrigNodeEditEnd(object obj)
        {
            StringBuilder str = new StringBuilder();
            str.Append("csrs_lm_ebc.manual_map|");
            str.AppendFormat("{0}|", ElemSelectedIndex + 1);
            if ((EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions[ElemSelectedIndex]).OriginalModelNodeID.Nvalue.HasValue)
            {
                str.AppendFormat((EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions[ElemSelectedIndex]).OriginalModelNodeID.Value + "|");
            }
            else
            {
                str.AppendFormat("{0}|", "");
            }
            if ((EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions[ElemSelectedIndex]).LocalModelNodeID.Nvalue.HasValue)
            {
                str.AppendFormat((EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions[ElemSelectedIndex]).LocalModelNodeID.Value + "|");
            }
            else
            {
                str.AppendFormat("{0}|", "");
            }
            m_socketService.sendMessage(str.ToString());
        }

        /// <summary>
        /// Records the row being edited so later picked-node replies land there. A column whose
        /// label contains "Original Model" sends om_picking, and any other column sends lm_picking,
        /// each with the cell's current value or an empty field. A local cell holding 42 sends
        /// "csrs_lm_ebc.lm_picking|42|".
        /// </summary>
        private void OnOrigNodeEditStart(object obj)
        {
            EditModeStartingEventArgs e = obj as EditModeStartingEventArgs;
            ElemSelectedIndex = e.Cell.Record.Index;
            if (e.Cell.Field.Label.ToString().Contains("Original Model"))
            {
                StringBuilder str = new StringBuilder();
                str.Append("csrs_lm_ebc.om_picking|");
                str.Append(e.Cell.Value?.ToString() + "|");
                m_socketService.sendMessage(str.ToString());
            }
            else
            {
                ElemSelectedIndex = e.Cell.Record.Index;
                StringBuilder str = new StringBuilder();
                str.Append("csrs_lm_ebc.lm_picking|");
                str.Append(e.Cell.Value?.ToString() + "|");
                m_socketService.sendMessage(str.ToString());
            }
        }
        /// <summary>
        /// The socket handlers are attached before construct is sent, so the Constructed reply that
        /// loads the analysis type reaches HandleMessageFromPatron.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            IsScreenLoaded = false;
            IsBusy = false;
            Initialize();

            m_socketService.MessageReceived += new EventHandler
                <MessageEventArgs>(socketServices_MessageReceived);
            m_socketService.ErrorDetected += new EventHandler
                <MessageEventArgs>(m_SocketService_ErrorDetected);
            StringBuilder str = new StringBuilder();
            str.Append("csrs_lm_ebc.construct|");
            m_socketService.sendMessage(str.ToString());
        }

        /// <summary>
        /// Closes the details window if one was opened and re-enables the load-case control. It
        /// then sends destruct, detaches both handlers and clears the load-case cache. Removal with
        /// new delegate instances works because delegates compare equal by target and method.
        /// </summary>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            if(loadCaseDetailsWindow!=null)
                loadCaseDetailsWindow.CloseLoadCaseDetails();
            IsLoadCaseEnabled = true; //If user navigates away from this screen, we should enable the control.
            StringBuilder str = new StringBuilder();
            str.Append("csrs_lm_ebc.destruct|");
            m_socketService.sendMessage(str.ToString());
            m_socketService.ErrorDetected -= new EventHandler
                <MessageEventArgs>(m_SocketService_ErrorDetected);

            m_socketService.MessageReceived -= new EventHandler
                <MessageEventArgs>(socketServices_MessageReceived);
            LoadCaseCache.ClearCacheData();
            
        }

        private void DisplayContextMenu(object obj)
        {
            ((obj as RoutedEventArgs).Source as CsrsXamDataGrid).ShowContextMenu = GridContextMenu.EditGrid;
        }

        /// <summary>
        /// Socket events arrive off the UI thread, so the text is passed synchronously to the UI
        /// dispatcher; with no running Application the message is dropped.
        /// </summary>
        private void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(
                HandleMessageFromPatron), e.Message.ToString());
            }
        }

        /// <summary>
        /// Marshals peer error messages to the UI thread the same way as normal messages.
        /// </summary>
        private void m_SocketService_ErrorDetected(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(
                HandleErrorFromPatran), e.Message.ToString());
            }
        }

        private void HandleErrorFromPatran(string message)
        {
        }

        /// <summary>
        /// Routes each reply by the first marker it contains, in this order: Constructed,
        /// manual_map_row_valid, om_nodes_selected, lm_node_selected, Constraints_Applied, Reset
        /// and OM_data_ready. Text matching none of them is ignored.
        /// </summary>
        private void HandleMessageFromPatron(string args)
        {
            if (args.Contains("csrs_lm_ebc|Constructed|"))
            {
                IsScreenLoaded = true;
                if (IsScreenLoaded)
                {
                    BindAnalysisType();
                    IsBusy = false;
                }
            }
            else if (args.Contains("csrs_lm_ebc|manual_map_row_valid|"))
            {
                // Needs at least five fields; field 3 reports the original ID and field 4 the
                // local ID, each "BLANK" or a Boolean.
                // "csrs_lm_ebc|manual_map_row_valid|1|False|True|" splits into six fields, so a
                // False in field 3 while any row has an original ID clears areValidNodes and adds
                // the original-node error. Text other than "BLANK" or a Boolean makes
                // Boolean.Parse throw.
                string[] split_args = args.Split(new[] { '|' });
                if (split_args.Length >= 5)
                {
                    if (split_args[3] != "BLANK" && !Boolean.Parse(split_args[3]) &&
                        EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions.Any(x => x.OriginalModelNodeID.Nvalue.HasValue))
                    {
                        areValidNodes = false;
                        AddErrorSource(OriginalNodeIDError);
                    }
                    else
                    {
                        RemoveErrorSource(OriginalNodeIDError.Key);
                        areValidNodes = true;
                    }
                    if (split_args[4] != "BLANK" && !Boolean.Parse(split_args[4]) &&
                        EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions.Any(x => x.LocalModelNodeID.Nvalue.HasValue))
                    {
                        areValidNodes = false;
                        AddErrorSource(LocalNodeIDError);
                    }
                    else
                    {
                        // A valid local result keeps the flag the original check set.
                        RemoveErrorSource(LocalNodeIDError.Key);
                    }
                }
            }
            else if (args.Contains("csrs_lm_ebc|om_nodes_selected|"))
            {
                AssignOriginalNodes(args);
            }
            else if (args.Contains("csrs_lm_ebc|lm_node_selected|"))
            {
                AssignLocalNode(args);
            }
            else if (args.Contains("csrs_lm_ebc|Constraints_Applied|"))
            {
            }
            else if (args.Contains("csrs_lm_ebc|Reset|"))
            {
            }
            else if (args.Contains("csrs_lm_ebc|OM_data_ready|"))
            {
                // Builds the local boundary data from the same local folder as Apply and answers
                // LM_data_ready only when CreateLMBoundaryData returns 0.
                ManagedEBC objManagedEBC = new ManagedEBC();
                objManagedEBC.setLMAFolderPath(CaseData.GetCaseData.DataFilePath.Value + (this.FEDataModel.ParentModel as FEDataModel).DataModelName.Value + "\\" + this.FEDataModel.ModelName.Value);
                objManagedEBC.setModelName(this.FEDataModel.ModelName.Value);
                if (objManagedEBC.CreateLMBoundaryData() == 0)
                {
                    StringBuilder str = new StringBuilder();
                    str.Append("csrs_lm_ebc.LM_data_ready|");
                    m_socketService.sendMessage(str.ToString());
                }
            }
        }

        private void AssignLocalNode(string args)
        {
            // Expects exactly four fields with the node ID in field 2, so
            // "csrs_lm_ebc|lm_node_selected|57|" sets 57 on the row recorded at edit start. A
            // blank ID clears that row's local ID without enabling Reset, and non-numeric text
            // makes int.Parse throw.
            string[] split_args = args.Split(new[] { '|' });
            if (split_args.Length == 4)
            {
                if (String.IsNullOrEmpty(split_args[2].Trim()))
                {
                    EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions[ElemSelectedIndex].LocalModelNodeID.Nvalue = null;
                    return;
                }
                int LM_Nodeid = int.Parse(split_args[2]);
                IsResetEnabledforEBC = true;
                EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions[ElemSelectedIndex].LocalModelNodeID.Value = LM_Nodeid;
            }
        }

        private void AssignOriginalNodes(string args)
        {
            // Field 2 may hold a comma-separated list, but only its first entry is used, so
            // "csrs_lm_ebc|om_nodes_selected|100,101|" stores 100 on the recorded row. A blank
            // first entry clears the original ID without enabling Reset.
            string[] split_args = args.Split(new[] { '|' });
            if (split_args.Length == 4)
            {
                string[] Nodes = split_args[2].Split(new[] { ',' });
                if (Nodes.Length != 0)
                {
                    if (String.IsNullOrEmpty(Nodes[0].Trim()))
                    {
                        EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions[ElemSelectedIndex].OriginalModelNodeID.Nvalue = null;
                        return;
                    }
                    IsResetEnabledforEBC = true;
                    EnforcedBoundaryConditionsModelobj.ObservableBoundaryConditions[ElemSelectedIndex].OriginalModelNodeID.Value = int.Parse(Nodes[0]);
                }
            }
        }
        #endregion
        #endregion
    }
}
