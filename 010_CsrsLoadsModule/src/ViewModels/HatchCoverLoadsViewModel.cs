/*
 * Drives the hatch cover loads screen by exchanging pipe-delimited "csrs_LM_HatchC" messages over
 * the socket service and running the local hatch cover load calculation through mngdHCL.
 * OnNavigatedTo subscribes to socket events, sends a construct message that pairs parent and child
 * tank component IDs, and shows a progress indicator that the first received message closes.
 * Replies are marshalled to the UI thread and parsed by HandleMessageFromPatran, whose
 * TanksWithHCL branch hands the tank IDs to mngdHCL and sets the busy and details-open flags.
 * ViewPressure runs the calculation under the busy indicator. OnNavigatedFrom sends a destruct
 * message and detaches the handlers.
 */
using TORNENO.RuleEngineWrapper;
using TORNENO.RuleEngineWrapper.DAC;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Stage2.Common.Stage2Constants;
using Csrs.DataModelModule;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Remoting.Lifetime;
using System.Text;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Csrs.LoadsModule.Views;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class HatchCoverLoadsViewModel : BaseViewModel
    {
        #region Private Properties

        private bool isPressureViewEnabled;
        Action<object> m_loadCaseDetailsCallBack;
        private bool m_isStrengthChecked;
        private bool m_isStrengthEnabled;
        private bool m_isHatchcoamingDetected;
        private LoadCaseControlModel m_LoadCaseControlModel;
        LocalLoadsModel m_localLoadsModel;
        HatchCoverLoadsDataModel m_HCLModel;
        private bool m_bIsLoadCaseEnabled = true;
        private bool m_IsBulkCarrier;
        /// <summary>
        /// Pairs each LoadCase with its Number; GetLoadCasesForComboBox clears and refills this
        /// same instance instead of replacing it, so bound controls receive item-level change
        /// notifications.
        /// </summary>
        private ObservableCollection<KeyValuePair<LoadCase, int>> m_LstLoadCases = new ObservableCollection<KeyValuePair<LoadCase, int>>();
        public ISocketServices m_SocketService;
        private IDialogService m_dialogService;
        ICsrsApplicationBusyService _appService = null;
        /// <summary>
        /// Resolved with the "Progressbar" key when the field initializes, before the constructor
        /// body runs; the same key is used by SetPatranBusy and SetPatranFree.
        /// </summary>
        private IProgressbar bsyIndicator = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
        private string m_BusyContent;
        private bool m_IsBusy;
        private bool? m_MyDialogResult;
        private bool m_IsHCDetected;
        private ILoadCaseView loadCaseDetailsWindow;
        /// <summary>
        /// Receives the tank list from TanksWithHCL replies and performs the calculation in
        /// SetDataForPressureCalculation, so both paths act on this one instance.
        /// </summary>
        ManagedLocalModelHCL mngdHCL = new ManagedLocalModelHCL();
        private IGroupsTreeSync m_groupTreeSync;
        /// <summary>
        /// Set by CalculatePressure and not cleared anywhere in this class, so once that command
        /// has run, an empty TanksWithHCL reply no longer produces the "No Hatch Coaming detected"
        /// message.
        /// </summary>
        private bool isFromView = false;
        private bool m_IsLoadCaseDetailsOpen;
        private static volatile LocalLoadsView m_LocalLoadsView;

        #endregion

        #region Construction

        public HatchCoverLoadsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IDialogService dialogService, ISocketServices socketServices, ICsrsApplicationBusyService applicationService)
            : base(regionManager, eventAggregator)
        {
            _appService = applicationService;
            IsStrengthEnabled = true;
            InitializeData();
            LogTimeAndHeapUsage();

            // The command lambdas below read these services only when they execute, so the
            // services being assigned after InitializeData does not affect them.
            m_SocketService = socketServices;
            m_dialogService = dialogService;
            // Requires at least one selected compartment; it forwards their IDs to the group sync
            // and sends the current load case number, e.g. LoadCase 3 gives
            // "csrs_LM_HatchC.set_loadcase|3|". The answer arrives later through
            // socketServices_MessageReceived.
            CalculatePressure = new DelegateCommand(() =>
            {
                IGroupTreeService groupTreeService = CsrsFrameworkHelper.ResolveContainerObject<IGroupTreeService>("ModelTreeViewModel");
                if (groupTreeService.GetSelectedCompartments().Count > 0)
                {
                    m_groupTreeSync = CsrsFrameworkHelper.ResolveContainerObject<IGroupsTreeSync>(SelectionConstants.GroupsTanksSync);
                    List<int> GroupId = new List<int>();
                    foreach (GroupNodeModel item in groupTreeService.GetSelectedCompartments())
                        GroupId.Add(item.Id);
                    m_groupTreeSync.SelectGroups(GroupId);
                    // Set before sending so the TanksWithHCL reply to this request is treated as
                    // coming from the command rather than from initial construction.
                    isFromView = true;
                    StringBuilder socketMessage = new StringBuilder("csrs_LM_HatchC.set_loadcase|");
                    socketMessage.Append(HatchCoverLoadsModel.LoadCase.ToString() + "|");
                    m_SocketService.SendDataToPatran(socketMessage.ToString());

                    return;
                }
                else
                {
                    // With no selected compartments nothing is sent and only the GLL0001 warning
                    // is shown.
                    string MessageContent = CsrsFrameworkHelper.GetExceptionErrorMessage("GLL0001");
                    m_dialogService.ShowMessageBox(DialogTitle, MessageContent, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

            });

            ViewPressure = new DelegateCommand(() =>
            {
                bool strengthResult = true;
                // Runs only if at least one load case has the Pressure analysis type.
                if (LoadCaseControlModel.LoadCases.Where(x => x.AnalysisType.Value == LDCSAnalysisType.Pressure).Count() > 0)
                {
                    // The calculation runs under the busy indicator, and IsHCDetected is read only
                    // when it has completed, because SetDataForPressureCalculation is what sets it.
                    bsyIndicator.SetIndeterminateProgress(() => { SetDataForPressureCalculation(); }, null, () =>
                    {
                        strengthResult = HatchCoverLoadsModel.IsHCDetected;
                        if (strengthResult)
                        {
                            m_dialogService.ShowMessageBox(DialogTitle, "Hatch Cover loads calculated successfully!", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    });
                }
                else
                {
                    // Dispatcher.Invoke runs the warning synchronously on the UI thread whichever
                    // thread executes the command.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        m_dialogService.ShowMessageBox(DialogTitle, CsrsFrameworkHelper.GetExceptionErrorMessage("GLL0001"), MessageBoxButton.OK, MessageBoxImage.Warning);
                        // For analysis type Both, the flag is forced true, although IsEnabledHCL
                        // returns false for Both regardless of it.
                        if (LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.Both)
                        {
                            HatchCoverLoadsModel.IsHCDetected = true;
                        }
                    }));
                }

            });

            // IsLoadCaseDetailsOpen's setter calls RaiseCanExecuteChanged on this command, so the
            // command must exist before that setter first runs in OnNavigatedTo.
            LoadCaseDetailsCmd = new DelegateCommand(OpenLoadCaseDetails);

        }

        #endregion

        #region Public Properties

        public bool IsPressureViewEnabled
        {
            get { return isPressureViewEnabled; }
            set
            {
                isPressureViewEnabled = value;
                OnPropertyChanged("IsPressureViewEnabled");
            }
        }

        public bool IsStrengthChecked
        {
            get
            {
                return m_isStrengthChecked;
            }
            set
            {
                m_isStrengthChecked = value;
                OnPropertyChanged("IsStrengthChecked");
            }
        }

        public bool IsStrengthEnabled
        {
            get
            {
                return m_isStrengthEnabled;
            }
            set
            {
                m_isStrengthEnabled = value;
                OnPropertyChanged("IsStrengthEnabled");
            }
        }
        public bool IsHatchcoamingDetected
        {
            get
            {
                return m_isHatchcoamingDetected;
            }
            set
            {
                m_isHatchcoamingDetected = value;
                OnPropertyChanged("IsHatchcoamingDetected");
                // IsEnabledHCL is computed, so bindings to it are told to re-read here as well.
                OnPropertyChanged("IsEnabledHCL");
            }
        }

        public bool IsBulkCarrier
        {
            get { return m_IsBulkCarrier; }
        }

        public string DialogTitle { get; set; }

        public LoadCaseControlModel LoadCaseControlModel
        {
            get { return m_LoadCaseControlModel; }
            set
            {
                m_LoadCaseControlModel = value;
                OnPropertyChanged("LoadCaseControlModel");
            }
        }


        public ObservableCollection<KeyValuePair<LoadCase, int>> LstLoadCases
        {
            get
            {
                return m_LstLoadCases;
            }
            set
            {
                m_LstLoadCases = value;
                OnPropertyChanged("LstLoadCases");
            }
        }


        /// <summary>
        /// Fills the list only when load cases exist and pressureCalcType is Strength or Full, then
        /// selects the first entry's number. Example: load cases numbered 5 and 7 give
        /// [(LC5,5),(LC7,7)] and HatchCoverLoadsModel.LoadCase becomes 5. With no entries LoadCase
        /// keeps its previous value.
        /// </summary>
        public ObservableCollection<KeyValuePair<LoadCase, int>> GetLoadCasesForComboBox()
        {
            m_LstLoadCases.Clear();
            if (LoadCaseControlModel.LoadCases.Count > 0)
            {
                if ((LocalLoadsModel.pressureCalcType == PressureAnalysisType.Strength) || (LocalLoadsModel.pressureCalcType == PressureAnalysisType.Full))
                {

                    foreach (LoadCase LC in LoadCaseControlModel.LoadCases)
                    {
                        m_LstLoadCases.Add(new KeyValuePair<LoadCase, int>(LC, LC.Number.Value));
                    }

                }
            }

            if (m_LstLoadCases.Count > 0)
            {
                // FirstOrDefault cannot return the default pair here because the count was checked
                // just above.
                HatchCoverLoadsModel.LoadCase = m_LstLoadCases.FirstOrDefault().Value;
            }

            return m_LstLoadCases;

        }

        public LocalLoadsModel LocalLoadsModel
        {
            get { return m_localLoadsModel; }
            set { m_localLoadsModel = value; OnPropertyChanged("LocalLoadsModel"); }
        }

        public HatchCoverLoadsDataModel HatchCoverLoadsModel
        {
            get { return m_HCLModel; }
            set { m_HCLModel = value; OnPropertyChanged("HatchCoverLoadsModel"); }
        }

        public bool IsHatchCoveredEnabled
        {
            get
            {
                return m_IsBulkCarrier;
            }
        }

        public DelegateCommand ViewPressure { get; private set; }
        public DelegateCommand CalculatePressure { get; private set; }

        public DelegateCommand LoadCaseDetailsCmd { get; private set; }

        public string BusyContent
        {
            get { return m_BusyContent; }
            set { m_BusyContent = value; OnPropertyChanged("BusyContent"); }
        }

        public bool IsBusy
        {
            get { return m_IsBusy; }
            set
            {
                m_IsBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public bool? MyDialogResult
        {
            get { return m_MyDialogResult; }
            set
            {
                // Equal values return early, so no redundant MyDialogResult notification is
                // raised.
                if (m_MyDialogResult == value)
                {
                    return;
                }
                m_MyDialogResult = value;
                OnPropertyChanged("MyDialogResult");
            }
        }

        /// <summary>
        /// Returns false unless the model is a bulk carrier and the analysis type is not Both;
        /// otherwise it mirrors HatchCoverLoadsModel.IsHCDetected, not this class's own
        /// IsHCDetected property.
        /// </summary>
        public bool IsEnabledHCL
        {
            get
            {
                if (!IsBulkCarrier || LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.Both)
                {
                    return false;
                }
                else
                {
                    return HatchCoverLoadsModel.IsHCDetected;
                }
            }
        }
        /// <summary>
        /// Separate from HatchCoverLoadsModel.IsHCDetected, which is the flag the calculation and
        /// message handlers actually write.
        /// </summary>
        public bool IsHCDetected
        {
            get
            {
                return m_IsHCDetected;
            }
            set
            {
                m_IsHCDetected = value;
                OnPropertyChanged("IsHCDetected");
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


        #endregion

        #region Methods

        /// <summary>
        /// Load Local Loads PropertyChanged implementation
        /// </summary>
        private void LocalLoadsModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("SelectedLoadCase"))
            {
            }
        }

        private string GetActiveFEModelNameWithPath()
        {
            FEDataModel ActiveModel = ModelManager.GetActivatedFEModel();
            return ActiveModel.ModelFileName.Value;
        }

        /// <summary>
        /// Runs the hatch cover load calculation for the active load model.
        /// </summary>
        private void SetDataForPressureCalculation()
        {
            try
            {
                // Only a LOAD_MODEL is calculated; for any other model type returnValue stays -1
                // and is then compared with PASSED and WARNING like a real result.
                FEDataModel fem = ModelManager.GetActivatedFEModel();
                int returnValue = -1;
                if (fem.FEModelType.Value == ModelType.LOAD_MODEL)
                {

                    FEDataModel PfeDataModel = fem.ParentModel as FEDataModel;
                    DataAccess Dataaccess = new DataAccess();
                    // Paths are built by plain concatenation with no separator added after
                    // DataFilePath, so DataFilePath must already end with one. The LMA folder is
                    // DataFilePath, then the parent file name, "\\", and the load model name.
                    Dataaccess.SetPressureDbFilename(CaseData.GetCaseData.DataFilePath.Value + fem.ModelFileName.Value);
                    Dataaccess.SetParentPressureDbFilename(CaseData.GetCaseData.DataFilePath.Value + PfeDataModel.ModelFileName.Value);
                    mngdHCL.setLMAFolderPath(CaseData.GetCaseData.DataFilePath.Value + PfeDataModel.ModelFileName.Value + "\\" + fem.ModelName.Value);
                    returnValue = mngdHCL.Execute();
                }
                // Only PASSED and WARNING count as success; any other code shows the calculator's
                // own message and clears the detected flag.
                if (returnValue != ManagedLocalModelHCL.PASSED && returnValue != ManagedLocalModelHCL.WARNING)
                {
                    mngdHCL.DisplayMessage();
                    HatchCoverLoadsModel.IsHCDetected = false;
                }
                else
                {
                    HatchCoverLoadsModel.IsHCDetected = true;
                }
                // IsEnabledHCL depends on the flag just written, so its binding is refreshed
                // explicitly.
                OnPropertyChanged("IsEnabledHCL");
                mngdHCL.Dispose();
                LogTimeAndHeapUsage();
            }
            catch (Exception)
            {
                // Any exception during setup or execution is reported to the user only as
                // IsHCDetected being false.
                HatchCoverLoadsModel.IsHCDetected = false;
                OnPropertyChanged("IsEnabledHCL");
            }

        }


        /// <summary>
        /// Marks the details window as not open and picks the strength flags from the calculation
        /// type: Full passes true then false, any other type false then true.
        /// </summary>
        private void OpenLoadCaseDetails()
        {
            IsBusy = true;
            IsLoadCaseDetailsOpen = false;
            loadCaseDetailsWindow = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView");
            bool bIsStrengthEnabled = false;
            if (LocalLoadsModel.pressureCalcType == PressureAnalysisType.Full)
            {
                bIsStrengthEnabled = true;
            }
            loadCaseDetailsWindow.ShowLoadCaseDetailsWithoutSelection(bIsStrengthEnabled, !bIsStrengthEnabled, m_loadCaseDetailsCallBack, true, false);
        }

        /// <summary>
        /// param must be a boxed int index into LstLoadCases; negative values are ignored, and the
        /// index must be below the list count. Example: index 1 on [(LC5,5),(LC7,7)] sets LoadCase
        /// 7 and runs CalculatePressure.
        /// </summary>
        private void GetSelectedInformation(object param)
        {
            if (param != null)
            {
                if (param is int)
                {
                    int iIndex = Convert.ToInt32(param);
                    if (LstLoadCases.Count() > 0 && iIndex >= 0)
                    {
                        HatchCoverLoadsModel.LoadCase = LstLoadCases[iIndex].Value;
                        try
                        {
                            CalculatePressure.Execute();
                        }
                        catch (Exception) { loadCaseDetailsWindow.CloseLoadCaseDetails(); }
                    }
                }
                // Runs for any non-null param, including non-int ones, and requires
                // loadCaseDetailsWindow to have been resolved by OpenLoadCaseDetails.
                IsLoadCaseDetailsOpen = loadCaseDetailsWindow.IsWindowClosing;
            }
        }

        private bool CanOpenLoadCaseDetails()
        {
            return !m_IsLoadCaseDetailsOpen;
        }

        public bool IsLoadCaseDetailsOpen
        {
            get
            {
                return m_IsLoadCaseDetailsOpen;
            }
            // Raises RaiseCanExecuteChanged on every assignment, even when the value does not
            // change.
            set
            {
                m_IsLoadCaseDetailsOpen = value;
                LoadCaseDetailsCmd.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Undoes OnNavigatedTo: hides the details window if one was opened, sends the destruct
        /// message, and detaches the MessageReceived and PropertyChanged handlers, so any reply
        /// arriving afterwards is not handled here.
        /// </summary>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            if (loadCaseDetailsWindow!=null)
            {
                loadCaseDetailsWindow.Hide();
            }
            IsLoadCaseDetailsOpen = true;
            StringBuilder MessageToPatran = new StringBuilder("csrs_LM_HatchC.destruct|");
            m_SocketService.SendDataToPatran(MessageToPatran.ToString());
            m_SocketService.MessageReceived -= socketServices_MessageReceived;
            LocalLoadsModel.PropertyChanged -= LocalLoadsModel_PropertyChanged;
        }

        private static void SetPatranBusy(string message)
        {
            // Resolved again on each call with the same "Progressbar" key as bsyIndicator, which
            // socketServices_MessageReceived uses to close this progress.
            IProgressbar progressbar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            progressbar.SetProgressForPatran(message);
        }

        private void SetPatranFree()
        {
            IProgressbar progressbar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            progressbar.CloseProgressForPatran();
        }

        /// <summary>
        /// Subscribes before sending, so the reply to the construct message is handled.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            Header = "Hatch Cover Loads";
            DialogTitle = "Hatch Cover Loads";
            IsLoadCaseDetailsOpen = false;
            m_SocketService.MessageReceived += socketServices_MessageReceived;
            m_SocketService.ErrorDetected += m_SocketService_ErrorDetected;
            LocalLoadsModel.PropertyChanged += LocalLoadsModel_PropertyChanged;
            FEDataModel activeFEModel = ModelManager.GetActivatedFEModel();
            // Both queries are deferred and are re-run by Count() and by the loop; tanks belong to
            // the active model, parenttanks to its parent model.
            var tanks = TankDetectionModel.GetTankDefinitions().Where(x => x.ModelId == activeFEModel.ModelId.Value);
            var parenttanks = TankDetectionModel.GetTankDefinitions().Where(x => x.ModelId == activeFEModel.ParentId.Value);
            // Sends the tank count, then one "parentCompId,childCompId|" pair per tank. Example:
            // tanks with CompIds 11 and 12 whose parent tanks have CompIds 101 and 102 give
            // "csrs_LM_HatchC.construct|2|101,11|102,12|".
            StringBuilder socketOutput = new StringBuilder("csrs_LM_HatchC.construct|");
            socketOutput.Append(tanks.Count().ToString() + "|");
            int taggedID = 0;
            foreach (TankDefinition td in tanks)
            {
                // Each tank needs a parent tank with the same TankID; otherwise First() throws
                // InvalidOperationException.
                if (parenttanks != null) { taggedID = Convert.ToInt32(parenttanks.Where(x => x.TankID == td.TankID).First().CompId); }
                socketOutput.Append(taggedID.ToString() + "," + Convert.ToInt32(td.CompId) + "|");
            }
            m_SocketService.SendDataToPatran(socketOutput.ToString());
            // Shown after sending; the first received message closes it.
            SetPatranBusy("Initiating Hatch cover data");
        }
        public override void OnModelActivated(int modelID)
        {
            ProcessModelActivated();
            base.OnModelActivated(modelID);
        }


        private void ProcessModelActivated()
        {
            LogTimeAndHeapUsage();
        }

        private void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            // Any received message closes the progress, whichever reply it is.
            bsyIndicator.CloseProgressForPatran();
            // Dispatcher.Invoke blocks until HandleMessageFromPatran finishes on the UI thread;
            // without a running WPF Application the message is dropped.
            if (Application.Current != null)
                Application.Current.Dispatcher.Invoke(new Action<string>(HandleMessageFromPatran), e.Message.ToString());
        }

        private void m_SocketService_ErrorDetected(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
                Application.Current.Dispatcher.Invoke(new Action<string>(HandleErrorFromPatran), e.Message.ToString());
        }

        private void HandleErrorFromPatran(string message)
        {
        }

        private void HandleMessageFromPatran(string args)
        {
            // Messages are matched by substring, and only the first matching branch runs.
            if (args.Contains("csrs_LM_HatchC|OM_data_ready|"))
            {
                StringBuilder socketOutput = new StringBuilder("csrs_LM_HatchC.LM_data_ready|");
                m_SocketService.SendDataToPatran(socketOutput.ToString());
            }
            else if (args.Contains("csrs_LM_HatchC|Constructed|"))
            {
            }
            else if (args.Contains("csrs_LM_HatchC|TanksWithHCL|"))
            {
                // Example: "csrs_LM_HatchC|TanksWithHCL|x|101,102," splits so that field 3 is
                // "101,102,", giving IDs [101,102]; the empty entry after the trailing comma is
                // skipped. A non-numeric entry makes Convert.ToInt32 throw FormatException.
                string[] splits = args.Split('|');
                if (splits.Length >= 4)
                {
                    List<int> taggedIDs = new List<int>();
                    string[] splitTaggedIDs = splits[3].Split(',');
                    for (int i = 0; i <= splitTaggedIDs.Length - 1; i++)
                    {
                        if (!String.IsNullOrEmpty(splitTaggedIDs[i]))
                        {
                            taggedIDs.Add(Convert.ToInt32(splitTaggedIDs[i]));
                        }
                    }
                    mngdHCL.setLMHCLTankList(taggedIDs);
                    // An empty list outside a CalculatePressure request ends the busy state, marks
                    // hatch cover loads as detected, and informs the user; any other case keeps
                    // the view busy and the details marked open.
                    if (!isFromView && taggedIDs.Count == 0)
                    {
                        IsLoadCaseDetailsOpen = false;
                        HatchCoverLoadsModel.IsHCDetected = true;
                        IsBusy = false;
                        m_dialogService.ShowMessageBox(DialogTitle, "No Hatch Coaming detected!", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        IsLoadCaseDetailsOpen = true;
                        IsBusy = true;
                    }
                }
                // Raised even when the reply had fewer than four fields and nothing else changed.
                LoadCaseDetailsCmd.RaiseCanExecuteChanged();
            }
        }
        #endregion

    }
}
