/*
 * View model for a hull girder loads screen. Construction ensures the shared root collection of
 * per-model load items exists, builds the commands and sets section visibility from the active
 * model's analysis type. It also fills the load case list and attaches the load item kept for the
 * active model. Entering the view sends the local model frame numbers over a socket, and the reply
 * sets whether frames are present. The calculate command runs a nodal-force mapping rule in the
 * background and records the outcome as two flags on that item, which drive IsEnabledHGL. Leaving
 * the view sends a teardown command and removes the socket handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.Views;
using Csrs.UserinterfaceUtil;
using TORNENO.RuleEngineWrapper;
using TORNENO.RuleEngineWrapper.DAC;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Stage2.Common;
using System.Collections.ObjectModel;
using Csrs.DataModelModule;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class HullGirderLocalLoadsViewModel : BaseViewModel
    {
        #region Variables
        private readonly ILoggerFacade m_logger;
        private IUnityContainer m_Container;
        private List<string> m_Titles = new List<string>();
        public CsrsXamDataChart Chart;
        private ISocketServices m_socketService;
        private IDialogService m_dialogService;
        private bool m_isStrengthEnabled = false;
        private bool m_isFatigueEnabled = false;
        private bool m_isStrengthChecked = false;
        private bool m_isFatigueChecked = false;
        private bool m_IsShearForceChecked = false;
        private bool m_IsAxialForceChecked = false;
        private LoadCaseControlModel m_LoadCaseControlModel;
        private LocalLoadsModel m_localLoadsModel;
        /// <summary>
        /// Holds the two enum member names joined, "Hydrostatic" + "Kpc" giving "HydrostaticKpc".
        /// </summary>
        private string modelBasedRemKey = PressureAnalysisType.Hydrostatic.ToString() + PressureAnalysisType.Kpc.ToString();
        private List<BalancingDTO> m_BlancingDTOs = new List<BalancingDTO>();
        private List<BalancingDTO> m_BalancingDTOsAdj = new List<BalancingDTO>();
        private List<RuleEngineHGT> m_ReHGTs = new List<RuleEngineHGT>();
        private List<RuleEngineHGT> m_ReHGTsSim = new List<RuleEngineHGT>();
        private ObservableCollection<KeyValuePair<LoadCase, int>> m_LstLoadCases = new ObservableCollection<KeyValuePair<LoadCase, int>>();
        /// <summary>
        /// Nullable result, so null, true and false are three distinct states.
        /// </summary>
        Boolean? m_MyDialogResult;
        private bool m_IsHCLDetected;
        private bool m_AreFramespresent;
        /// <summary>
        /// Resolved from the container each time the details window is opened;
        /// GetSelectedInformation reads its closing flag.
        /// </summary>
        private ILoadCaseView loadCaseDetailsWindow;
        private bool m_IsLoadCaseDetailsOpen;
        /// <summary>
        /// Set in Initialize to GetSelectedInformation and handed to the details window, so
        /// selections made there come back through that method.
        /// </summary>
        private Action<object> m_loadCaseDetailsCallBack;
        /// <summary>
        /// Starts true, so the load case control is enabled until something clears it.
        /// </summary>
        private bool m_bIsLoadCaseEnabled = true;
        #endregion

        #region Constructor
        public HullGirderLocalLoadsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketServices, IUnityContainer container, ILoggerFacade logger)
            : base(regionManager, eventAggregator)
        {
            m_Container = container;
            m_logger = logger;
            // The dialog service is resolved before Initialize runs, and Initialize and the socket
            // replies use it for message boxes.
            m_dialogService = container.Resolve<IDialogService>();
            // The collection must exist before Initialize, because
            // InitializeActiveHullGirderLoadItem queries it and may add to it.
            if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").HullGirderLoadsModel.HullGirderLoads == null)
            {
                CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").HullGirderLoadsModel.HullGirderLoads = new ObservableCollection<HullGirderLoadItem>();
            }
            // Commands are built first, since the IsLoadCaseDetailsOpen setter raises
            // CanExecuteChanged on LoadCaseDetailsCmd.
            InitializeCommands();
            Initialize();
            LoadCaseDetails(true);

            // The socket service is stored only after Initialize and LoadCaseDetails have run, so
            // neither of those can send socket commands; it is first used in OnNavigatedTo.
            m_socketService = socketServices;
        }
        #endregion

        #region Command
        public DelegateCommand LoadCaseDetailsCmd { get; private set; }

        public DelegateCommand ViewResultsCmd { get; private set; }
        public bool IsStrengthEnabled
        {
            get { return this.m_isStrengthEnabled; }
            set { this.m_isStrengthEnabled = value; this.Firepropertychanged("IsStrengthEnabled"); }
        }
        public bool IsFatigueEnabled
        {
            get { return this.m_isFatigueEnabled; }
            set { this.m_isFatigueEnabled = value; this.Firepropertychanged("IsFatigueEnabled"); }
        }

        public bool IsStrengthChecked
        {
            get { return this.m_isStrengthChecked; }
            set { this.m_isStrengthChecked = value; this.Firepropertychanged("IsStrengthChecked"); }
        }
        public bool IsFatigueChecked
        {
            get { return this.m_isFatigueChecked; }
            set { this.m_isFatigueChecked = value; this.Firepropertychanged("IsFatigueChecked"); }
        }

        public bool IsShearForceChecked
        {
            get { return this.m_IsShearForceChecked; }
            set { this.m_IsShearForceChecked = value; this.Firepropertychanged("IsShearForceChecked"); }
        }

        public bool IsAxialForceChecked
        {
            get { return this.m_IsAxialForceChecked; }
            set { this.m_IsAxialForceChecked = value; this.Firepropertychanged("IsAxialForceChecked"); }
        }

        public ObservableCollection<KeyValuePair<LoadCase, int>> LstLoadCases
        {
            get { return m_LstLoadCases; }
            set { m_LstLoadCases = value; this.Firepropertychanged("LstLoadCases"); }
        }

        public LoadCaseControlModel LoadCaseControlModel
        {
            get { return this.m_LoadCaseControlModel; }
            set { this.m_LoadCaseControlModel = value; this.Firepropertychanged("LoadCaseControlModel"); }
        }
        public LocalLoadsModel LocalLoadsModel
        {
            get { return this.m_localLoadsModel; }
            set { this.m_localLoadsModel = value; this.Firepropertychanged("LocalLoadsModel"); }
        }

        public Boolean? MyDialogResult
        {
            get { return m_MyDialogResult; }
            set
            {
                // Nullable equality treats two nulls as equal, so setting null over null, or true
                // over true, raises no change notification.
                if (m_MyDialogResult == value)//no property set
                {
                    return;
                }

                m_MyDialogResult = value;
                this.Firepropertychanged("MyDialogResult");
            }
        }

        /// <summary>
        /// Computed and unstored: true only when the active item has its loads mapped and its own
        /// frames flag set. It reads the item's AreFramespresent, not this view model's property of
        /// the same name, so a change must be signalled by raising "IsEnabledHGL" by hand, as
        /// Adjust and the IsHGLDetected setter do.
        /// </summary>
        public bool IsEnabledHGL
        {
            get
            {
                if (!ActiveHullGirderLoadItem.IsLMLoadsMapped)
                {
                    return false;
                }
                return ActiveHullGirderLoadItem.AreFramespresent;
            }
        }

        public bool IsHGLDetected
        {
            get { return this.m_IsHCLDetected; }
            set
            {
                this.m_IsHCLDetected = value;
                this.Firepropertychanged("IsHGLDetected");
                // Bindings on IsEnabledHGL are refreshed here too, because that value has no
                // setter of its own to notify.
                this.Firepropertychanged("IsEnabledHGL");
            }
        }

        public bool AreFramespresent
        {
            get { return this.m_AreFramespresent; }
            set { this.m_AreFramespresent = value; this.Firepropertychanged("AreFramespresent"); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Callback from the load case details window. An int parameter is taken as an index into
        /// LstLoadCases, and the LoadCaseID stored at that position becomes the selected load case.
        /// For example, index 1 over entries with IDs 3 and 5 selects 5. An index of -1 or an empty
        /// list leaves the selection unchanged. A null parameter does nothing at all, while any
        /// non-null value reaches the LoadCaseDetails call with the window's closing state.
        /// </summary>
        private void GetSelectedInformation(object param)
        {
            if (param != null)
            {
                if (param is int)
                {
                    int selindex = Convert.ToInt32(param);
                    if (LstLoadCases.Count() > 0 && selindex >= 0)
                    {
                        LoadCaseControlModel.SelectedLoadCase = LstLoadCases[selindex].Value;
                    }
                }
                LoadCaseDetails(loadCaseDetailsWindow.IsWindowClosing);
            }
        }

        /// <summary>
        /// Returns true only while the details window is not marked open.
        /// </summary>
        private bool CanOpenLoadCaseDetails()
        {
            return !this.m_IsLoadCaseDetailsOpen;
        }

        public bool IsLoadCaseDetailsOpen
        {
            get { return m_IsLoadCaseDetailsOpen; }
            set
            {
                m_IsLoadCaseDetailsOpen = value;
                // Makes bound controls query the command's executability again after the open
                // state changes.
                this.LoadCaseDetailsCmd.RaiseCanExecuteChanged();
            }
        }

        public bool IsLoadCaseEnabled
        {
            get { return m_bIsLoadCaseEnabled; }
            set
            {

                m_bIsLoadCaseEnabled = value;
                this.Firepropertychanged("IsLoadCaseEnabled");
            }
        }

        public HullGirderLoadItem ActiveHullGirderLoadItem { get; set; }
        private List<int> LMFrames { get; set; }

        public DelegateCommand CalculatePressure { get; private set; }

        private void InitializeCommands()
        {
            this.CalculatePressure = new DelegateCommand(AdjustLoads);

            this.LoadCaseDetailsCmd = new DelegateCommand(OpenLoadCaseDetails);

            this.ViewResultsCmd = new DelegateCommand(ViewResults);
        }
        /// <summary>
        /// Backs the CalculatePressure command. Only CsrsException thrown while the progress bar is
        /// resolved or started is caught here; Adjust handles its own failures.
        /// </summary>
        private void AdjustLoads()
        {
            try
            {
                IProgressbar progressbar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
                progressbar.SetProgressMessage("Calculating Loads...");
                // The worker runs Adjust in the background. The success message reads flags that
                // Adjust sets, so it is shown when the worker has completed.
                progressbar.SetIndeterminateProgress(Adjust, null, () =>
                {
                    // The success message needs both outcomes from Adjust. A rule failure leaves
                    // the item's frames flag unchanged, or clears the mapped flag, and then no
                    // message appears.
                    if (ActiveHullGirderLoadItem.IsLMLoadsMapped == true && ActiveHullGirderLoadItem.AreFramespresent == true)
                    {
                        this.m_dialogService.ShowMessage("Hull Girder Loads", "Hull Girder Loads calculated successfully!", MessageBoxButton.OK, MessageBoxImage.Information, null);
                    }
                }, "");
            }
            catch (CsrsException ex)
            {
                ex.Display();
            }
        }

        /// <summary>
        /// Get LoadCases For Combobox
        /// </summary>
        /// <returns>Load cases for the current best practice</returns>
        public ObservableCollection<KeyValuePair<LoadCase, int>> GetLoadCasesForComboBox()
        {
            m_LstLoadCases.Clear();
            if (LocalLoadsModel.LmLoadCases.Count > 0)
            {
                // Local model cases are listed only for the DeckLine and BallastExchange pressure
                // types and only when at least one exists.
                if (LoadCaseControlModel.SelectedPressureAnalysisType == PressureAnalysisType.DeckLine || LoadCaseControlModel.SelectedPressureAnalysisType == PressureAnalysisType.BallastExchange)
                {
                    foreach (LoadCase item in LocalLoadsModel.LmLoadCases)
                    {
                        m_LstLoadCases.Add(new KeyValuePair<LoadCase, int>(item, item.LoadCaseID.Value));
                    }
                }
            }

            // Inboard profile cases are added for the InboardProfile type. The two branches need
            // different types, so one call never fills the list from both sources.
            if (LocalLoadsModel.LdLoadCases != null && LoadCaseControlModel.SelectedPressureAnalysisType == PressureAnalysisType.InboardProfile)
            {
                foreach (LoadCase item in LocalLoadsModel.LdLoadCases)
                {
                    m_LstLoadCases.Add(new KeyValuePair<LoadCase, int>(item, item.LoadCaseID.Value));
                }
            }

            if (m_LstLoadCases.Count > 0)
            {
                // Defaults the selection to the first entry's ID. With cases carrying IDs 3 and 5,
                // the selection becomes 3, and an empty list leaves the previous selection in
                // place.
                LoadCaseControlModel.SelectedLoadCase = m_LstLoadCases.FirstOrDefault().Value;
            }
            return m_LstLoadCases;
        }

        /// <summary>
        /// Runs on the progress bar worker. A zero return from the mapping rule marks the item as
        /// both mapped and having frames. Any other return inspects the rule's error text: an empty
        /// text means not mapped, and the not-applicable text also means not mapped. Any other text
        /// still counts as mapped and is shown to the user.
        /// </summary>
        private void Adjust()
        {
            try
            {
                FEDataModel currentFeDataModel = ModelManager.GetActivatedFEModel();

                DataAccess rdac = new DataAccess();
                // The rule's data access is pointed at the folder of the activated model's parent
                // model before the rule executes.
                rdac.SetParentPressureDbFilename(ModelManager.GetAbsolutePathFor_ModelFolder(currentFeDataModel.ParentModel as FEDataModel));

                ManagedNodalForcesMapping aplrule = new ManagedNodalForcesMapping();
                if (aplrule.Execute() != 0)
                {
                    string exceptions = aplrule.AddErrMsg;

                    if (string.IsNullOrEmpty(exceptions))
                        ActiveHullGirderLoadItem.IsLMLoadsMapped = false;
                    else
                    {
                        if (exceptions.Contains("Hull Girder Loads are not applicable to Current model"))
                        {
                            ActiveHullGirderLoadItem.IsLMLoadsMapped = false;
                        }
                        else
                        {
                            ActiveHullGirderLoadItem.IsLMLoadsMapped = true;
                        }
                        // Shown for both the not-applicable text and any other text, but not when
                        // the error text is empty.
                        MessageBox.Show(exceptions, "CSR FEA - Hull Girder Loads", MessageBoxButton.OK, MessageBoxImage.Information);
                    }

                }
                else
                {
                    ActiveHullGirderLoadItem.AreFramespresent = true;
                    ActiveHullGirderLoadItem.IsLMLoadsMapped = true;
                }

                // Raised after every path so the enable state of the view is bound again from the
                // updated item flags.
                this.Firepropertychanged("IsEnabledHGL");
            }
            catch (CsrsException ex)
            {
                ex.Display();

                // A rule exception clears both flags, which disables the hull girder load controls
                // through IsEnabledHGL.
                ActiveHullGirderLoadItem.AreFramespresent = false;
                ActiveHullGirderLoadItem.IsLMLoadsMapped = false;
                this.Firepropertychanged("IsEnabledHGL");
            }
        }

        /// <summary>
        /// Marks the window open before showing it. The two flags passed are exact opposites: the
        /// first is true only for the BallastExchange pressure type, and the second is true for
        /// every other type.
        /// </summary>
        private void OpenLoadCaseDetails()
        {
            var isHullGLoadsEnabled = false;
            this.IsLoadCaseDetailsOpen = true;
            LoadCaseDetails(false);
            loadCaseDetailsWindow = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView");
            if (LoadCaseControlModel.SelectedPressureAnalysisType == PressureAnalysisType.BallastExchange)
            {
                isHullGLoadsEnabled = true;
            }
            loadCaseDetailsWindow.ShowLoadCaseDetailsWithoutSelection(isHullGLoadsEnabled, !isHullGLoadsEnabled, m_loadCaseDetailsCallBack, true, false);
        }

        /// <summary>
        /// Builds a pipe-delimited view request from the pressure type and load case.
        /// BallastExchange with load case 3 gives "csrs_LM_HGL.view_HGL|BallastExchange|3|".
        /// </summary>
        private void ViewResults()
        {
            StringBuilder socketArgsStrBld = new StringBuilder("csrs_LM_HGL.view_HGL|");
            socketArgsStrBld.Append(LoadCaseControlModel.SelectedPressureAnalysisType.ToString() + "|");
            socketArgsStrBld.Append(LoadCaseControlModel.SelectedLoadCase.ToString() + "|");

            m_socketService.SendCommand(socketArgsStrBld.ToString());
        }
        /// <summary>
        /// Create a new instance of HullGirderLoadItem, store it in the 
        /// BalancingDTOs collection and set it as the ActiveHullGirderLoadItem.
        /// If one already exists for this view then just get it from 
        /// the collection and set it as the ActiveHullGirderLoadItem.
        /// </summary>
        private void InitializeActiveHullGirderLoadItem()
        {
            //See if there is already one for "Hull Girder Loads"
            ActiveHullGirderLoadItem = (from item in CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").HullGirderLoadsModel.HullGirderLoads
                                        where item.ModelId.Value == ModelManager.GetActivatedFEModel().ModelId.Value
                                        select item).FirstOrDefault();

            // One item is kept per model ID in the root collection. A new item is added there, so
            // later navigations to the same model find and reuse it instead of creating another.
            if (ActiveHullGirderLoadItem == null)
            {
                ActiveHullGirderLoadItem = new HullGirderLoadItem();
                ActiveHullGirderLoadItem.ModelId.Value = ModelManager.GetActivatedFEModel().ModelId.Value;
                CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").HullGirderLoadsModel.HullGirderLoads.Add(ActiveHullGirderLoadItem);
            }
        }
        private void Initialize()
        {
            this.m_logger.Log("Initializing in HullGirderLoadsViewModel started", Category.Debug, Priority.Medium);

            LocalLoadsModel = ModelManager.GetLocalLoadsModel();
            LoadCaseControlModel = ModelManager.GetLDCSModel(ModelManager.GetActivatedFEModel());
            LstLoadCases.Clear();
            Header = "Hull Girder Loads";

            // Maps the analysis type to section visibility and a pressure type. DeckLine and the
            // default case both use the BallastExchange pressure type. DeckLine also disables the
            // load case control, and the default case hides the ballast exchange section. Only
            // InboardProfile hides the header section and shows the load case list.
            switch (LoadCaseControlModel.AnalysisType.Value)
            {
                case (LDCSAnalysisType.BallastExchange):
                    {
                        IsBallastExchangeVisible = true;
                        IsLoadCaseVisible = false;
                        IsHeaderSectionVisisble = true;
                        IsLoadCaseEnable = true;
                        LoadCaseControlModel.SelectedPressureAnalysisType = PressureAnalysisType.BallastExchange;
                        break;
                    }
                case (LDCSAnalysisType.InboardProfile):
                    {
                        IsBallastExchangeVisible = false;
                        IsLoadCaseVisible = true;
                        IsHeaderSectionVisisble = false;
                        IsLoadCaseEnable = true;
                        LoadCaseControlModel.SelectedPressureAnalysisType = PressureAnalysisType.InboardProfile;
                        break;
                    }
                case (LDCSAnalysisType.DeckLine):
                    {
                        IsBallastExchangeVisible = true;
                        IsLoadCaseVisible = false;
                        IsHeaderSectionVisisble = true;
                        IsLoadCaseEnable = false;
                        LoadCaseControlModel.SelectedPressureAnalysisType = PressureAnalysisType.BallastExchange;
                        break;
                    }
                default:
                    {
                        IsBallastExchangeVisible = false;
                        IsLoadCaseVisible = false;
                        IsHeaderSectionVisisble = true;
                        IsLoadCaseEnable = true;
                        LoadCaseControlModel.SelectedPressureAnalysisType = PressureAnalysisType.BallastExchange;
                        break;
                    }
            }
            // Must follow the switch, because the list contents depend on the pressure type chosen
            // there.
            LstLoadCases = GetLoadCasesForComboBox();

            // The callback is set here so it exists before OpenLoadCaseDetails passes it to the
            // window.
            m_loadCaseDetailsCallBack = GetSelectedInformation;
            InitializeActiveHullGirderLoadItem();
            this.m_logger.Log("Initializing in HullGirderLoadsViewModel ended", Category.Debug, Priority.Medium);
        }

        #endregion

        #region Event Methods

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            // Handlers are attached on every entry and detached in OnNavigatedFrom. Without that
            // pairing, repeated navigations would stack handlers and each reply would be processed
            // several times.
            LMFrames = new List<int>();            
            m_socketService.MessageReceived += new EventHandler<MessageEventArgs>(socketServices_MessageReceived);
            m_socketService.ErrorDetected += new EventHandler<MessageEventArgs>(m_SocketService_ErrorDetected);
            // Cleared before the construct command goes out, so the view stays disabled until the
            // socket reply arrives.
            AreFramespresent = false;
            IsHullGirderLoadsView = false;
            LMFrames = ModelManager.GetLocalModelFrames();
            //Determine if LM FRames are valid - use command to look in PatranDb
            StringBuilder socketArgsStrBld = new StringBuilder("csrs_LM_HGL.construct|");
            // The message carries the frame count and then each frame. Frames 12 and 15 give
            // "csrs_LM_HGL.construct|2|12|15|", and no frames gives "csrs_LM_HGL.construct|0|".
            socketArgsStrBld.Append(LMFrames.Count.ToString() + "|");
            foreach (int frame in LMFrames)
            {
                socketArgsStrBld.Append(frame.ToString()  + "|");
            }

            m_socketService.SendCommand(socketArgsStrBld.ToString());
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // The active item is dropped on leaving, and the next construction looks it up again
            // by model ID.
            ActiveHullGirderLoadItem.PropertyChanged -= ActiveHullGirderLoadItem_PropertyChanged;
            ActiveHullGirderLoadItem = null;
            StringBuilder socketArgsStrBld = new StringBuilder("csrs_LM_HGL.destruct|");
            m_socketService.SendCommand(socketArgsStrBld.ToString());

            // A new delegate over the same target and method compares equal, so this removes the
            // handler that was added in OnNavigatedTo.
            m_socketService.ErrorDetected -= new EventHandler<MessageEventArgs>(m_SocketService_ErrorDetected);
            m_socketService.MessageReceived -= new EventHandler<MessageEventArgs>(socketServices_MessageReceived);
            // The base class runs last, after the teardown command has been sent.
            base.OnNavigatedFrom(navigationContext);
        }

      /// <summary>
      /// Socket events are marshalled onto the UI thread with a synchronous Invoke before handling,
      /// because the handler sets bound properties and shows dialogs. Events are ignored when no
      /// WPF application object exists.
      /// </summary>
      private void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(HandleMessageFromPatron), e.Message.ToString());
            }
        }

        private void m_SocketService_ErrorDetected(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
            {
              Application.Current.Dispatcher.Invoke(new Action<string>(HandleErrorFromPatran), e.Message.ToString());
            }
        }

        /// <summary>
        /// Matches the reply by substring. A "0" status with no local model frames marks the item
        /// as mapped while keeping frames absent and the view hidden, so IsEnabledHGL will not pass
        /// until Adjust sets the item's frames flag. A "0" status with frames present enables the
        /// view. Replies matching neither pattern change nothing.
        /// </summary>
        private void HandleMessageFromPatron(string args)
        {
            //Determine if native Patran bar elements are attached to identified LM Frames
            if (args.Contains("csrs_LM_HGL|Constructed|0|"))
            {
                if (LMFrames.Count == 0)
                {
                    ActiveHullGirderLoadItem.IsLMLoadsMapped = true;
                    this.AreFramespresent = false;
                    this.IsHullGirderLoadsView = false;
                    m_dialogService.ShowMessage("Hull Girder Loads", "Model doesn’t contain any nodes loaded by hull girder loads. Hull Girder Loads are not applicable to Current model.", MessageBoxButton.OK, MessageBoxImage.Information, null);
                }
                else
                {
                    this.AreFramespresent = true;
                    this.IsHullGirderLoadsView = true;
                }
                // The early return keeps the "0" handling from also reaching the "-99" check
                // below.
                return;
            }
            //Detected an LM Frame number associated to a nonstandard element in the ElementProperties.def table
            if (args.Contains("csrs_LM_HGL|Constructed|-99|"))
            {
                // Even on a mapping error, frames are treated as present and the view is shown,
                // with a warning message.
                this.IsHullGirderLoadsView = true;
                this.AreFramespresent = true;
                m_dialogService.ShowMessage("Hull Girder Loads", "Error Mapping Frame Sections. Please investigate Element Mapping.", MessageBoxButton.OK, MessageBoxImage.Information, null);
            }
        }
        /// <summary>
        /// Receives socket error text on the UI thread; the body takes no action, so errors change
        /// no state here.
        /// </summary>
        private void HandleErrorFromPatran(string message)
        {
        }

        /// <summary>
        /// Detached in OnNavigatedFrom; its body takes no action.
        /// </summary>
        private void ActiveHullGirderLoadItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }
        #endregion
    }
}
