/*
 * Backs the yielding evaluation screen. Properties bound by the view keep UI state in private
 * fields and raise change notifications, and most selection setters also copy the chosen value
 * into the YieldingEvaluation entity in m_YieldingEvalutation, so that entity must be assigned
 * before those setters or Initialize run. Initialize sets defaults, subscribes to the socket
 * service and attaches the class's own PropertyChanged handler. That handler moves focus to a
 * start field when a range option is switched on, and reloads the worst load case when LCIndex or
 * SelectedComponent changes. Socket errors are marshalled to the UI dispatcher, where a duplicate
 * error code re-enables export before the message is shown.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Component = Csrs.Common.CommonEntities.Enumeration.Component;
using ModelType = Csrs.Common.CommonEntities.ModelType;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// Yielding Evaluation
    /// </summary>
    public partial class YieldingEvaluationViewModel : BaseViewModel
    {
        #region - Private -

        /// <summary>
        /// Socket service passed in by the constructor; Initialize attaches the MessageReceived and
        /// ErrorDetected handlers to it.
        /// </summary>
        private ISocketServices m_SocketServices;
        /// <summary>
        /// Which entry field takes the next pick. Only the six focus setters below write it: each
        /// stores its own mode when set true and null when set false, so the last flag written
        /// wins.
        /// </summary>
        private FocusMode? m_FocusMode = null;
        private Stream excelFileStream;
        private IDialogService m_dialogService;
        /// <summary>
        /// Fixed texts: YIELDINGHEADER becomes the header in Initialize, and PICKELEMENTS and
        /// ACCEPTELEMENTS are the two toolbar captions that IsPickElements switches between.
        /// </summary>
        private String YIELDINGHEADER = "Yielding Evaluation";
        private String WORSTLC = "Worst LC";
        private String ROOT = "Root";
        private String ZERO = "0";
        private String XLOC = "XLoc";
        private String PICKELEMENTS = "Pick Elements";
        private String ACCEPTELEMENTS = "Accept Elements";
        IProgressbar m_bsyIndicator;
        Action<object> m_loadCaseDetailsCallBack;
        IView m_curentView = null;

        private Boolean m_EnableShowWLCID = false;
        private Boolean m_EnableShowLabels = true;

        private YieldingViewOptions m_enmViewOptions;

        private Boolean m_isEnableRefCoords = true;
        private Boolean m_IsEnableExport;
        private String pickText;
        private Boolean m_IsBusy;
        private ObservableCollection<Object> m_selectedGridRows;
        private Boolean m_isPickElements;
        private Boolean m_isShearCorrectionEnabled;
        private Boolean m_ShowNodes;
        private Boolean m_showPanelDirection;
        private Boolean m_ShowGlobalAxisOptions;
        private Boolean m_ShowFrameNumber;
        private Boolean m_ShowXLocation;
        private Boolean m_ShowAverageSets;
        private Boolean m_StartNodeFocused;
        private Boolean m_EndtNodeFocused;
        private Boolean m_StartXFocused;
        private Boolean m_EndXFocused;
        private Boolean m_StartFrFocused;
        private Boolean m_EndFrFocused;
        private object m_SelectedRefCood;
        private object m_SelectedComponent;
        private GlobalAxis m_SelectedGlobalAxisOption;
        private DisplayRange m_SelectedDisplayRange;
        private ExportOption m_selectedExportOption;
        private YieldingEvaluation m_YieldingEvalutation;
        private ObservableCollection<LoadCase> m_selectedLoadCases = new ObservableCollection<LoadCase>();
        private String m_SelectedLoadCase;
        /// <summary>
        /// Error code compared with the trimmed socket error message in HandleErrorFromPatron; on a
        /// match, export is enabled again before the message is shown.
        /// </summary>
        private String ERRCODEDUPLICATE = "PYA0002";
        private Int32 m_LCIndex;
        private Boolean m_IsResetEnabledforYE;
        private Boolean isApplied;
        /// <summary>
        /// Load case names offered by the combo; Initialize takes entry 0 as the default load case
        /// when the entity has none.
        /// </summary>
        private ObservableCollection<String> m_LoadCaseList = new ObservableCollection<string>();
        private Int32 m_WeldAdjElements;
        private Int32 m_FatigueFactor;

        #endregion

        #region ICommands

        /// <summary>
        /// Gets or sets the YieldingCheck command.
        /// </summary>
        /// <value>The YieldingCheckCommand command.</value>
        public ICommand YieldingCheckCommand { get; set; }

        /// <summary>
        /// Gets or sets the define set command.
        /// </summary>
        /// <value>The DefineSet command.</value>
        public ICommand DefineSetCommand { get; set; }

        /// <summary>
        /// Gets or sets the LoadCaseDetails command.
        /// </summary>
        /// <value>The LoadCaseDetails command.</value>
        public ICommand LoadCaseDetailsCommand { get; set; }

        /// <summary>
        /// Gets or sets the View command.
        /// </summary>
        /// <value>The View command.</value>
        public ICommand ViewCommand { get; set; }

        /// <summary>
        /// Gets or sets the Close command.
        /// </summary>
        /// <value>The Close command.</value>
        public ICommand CloseCommand { get; set; }

        /// <summary>
        /// Gets the Export to excel Command.
        /// </summary>
        /// <value>The Export to excel command.</value>
        public ICommand ExportToExcelCommand { get; set; }

        /// <summary>
        /// Gets the pick elements command.
        /// </summary>
        /// <value>The pick elements command.</value>
        public ICommand PickElementsCommand { get; set; }

        /// <summary>
        /// Gets the EditModeEnd command.
        /// </summary>
        /// <value>The EditModeEnd command.</value>
        public ICommand EditModeEndCommand { get; private set; }

        /// <summary>
        /// Gets the SelectionChanged command.
        /// </summary>
        /// <value>The SelectionChanged command.</value>
        public ICommand SelectionChangedCommand { get; private set; }

        /// <summary>
        /// Gets the DeletingCommand command.
        /// </summary>
        /// <value>The DeletingCommand command.</value>
        public ICommand DeletingCommand { get; private set; }

        /// <summary>
        /// Gets the FocusToTextBox command.
        /// </summary>
        /// <value>The FocusToTextBox command.</value>
        public ICommand FocusToTextBox { get; private set; }

        /// <summary>
        /// Gets the ResetCommand
        /// </summary>
        /// <value>The ResetCommand .</value>
        public ICommand ResetCommand { get; private set; }

        /// <summary>
        /// Gets the ApplyCommand.
        /// </summary>
        /// <value>The ApplyCommand.</value>
        public ICommand ApplyCommand { get; private set; }
        #endregion

        #region Constructor
        /// <param name="regionManager"></param>
        /// <param name="eventAggregator"></param>
        /// <param name="socketService"></param>
        /// <param name="dialogService"></param>
        public YieldingEvaluationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketService, IDialogService dialogService)
            : base(regionManager, eventAggregator)
        {
            // Only stores the services; socket events are not handled until Initialize subscribes
            // to them.
            m_SocketServices = socketService;
            m_dialogService = dialogService;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Disposeables to add to auto dispose collection
        /// </summary>
        protected override List<Object> Disposables
        {
            get
            {
                // A fresh list is built on every read from the current values of the seven command
                // properties listed, so a command not yet assigned at read time appears as a null
                // entry.
                return new List<Object>()
                {
                    YieldingCheckCommand,
                    DefineSetCommand,
                    LoadCaseDetailsCommand,
                    ViewCommand,
                    CloseCommand,
                    ExportToExcelCommand,
                    PickElementsCommand
                };
            }
        }

        /// <summary>
        /// Gets or sets the Pick text. The Pick text displayed in the UI.
        /// </summary>
        public string PickText
        {
            get { return pickText; }
            set
            {
                pickText = value; NotifyPropertyChanged("PickText");
            }
        }

        /// <summary>
        /// Gets or sets the IsBusy.
        /// </summary>
        public Boolean IsBusy
        {
            get { return m_IsBusy; }
            set
            {
                m_IsBusy = value; NotifyPropertyChanged("IsBusy");
            }
        }

        public ObservableCollection<Object> SelectedGridRows
        {
            get { return m_selectedGridRows; }
            set { m_selectedGridRows = value; NotifyPropertyChanged("SelectedGridRows"); }
        }

        public Boolean IsPickElements
        {
            get
            {
                return m_isPickElements;
            }
            set
            {
                m_isPickElements = value;
                // Each write also resets the toolbar caption: true sets the accept caption, false
                // the pick caption. This runs on every write, even when the value is unchanged.
                if (m_isPickElements)
                {
                    SetToolbarPuckText(ACCEPTELEMENTS);
                }
                else
                {
                    SetToolbarPuckText(PICKELEMENTS);
                }
                NotifyPropertyChanged("IsPickElements");
            }
        }

        public Boolean IsShearCorrectionEnabled
        {
            get { return m_isShearCorrectionEnabled; }
            set
            {
                m_isShearCorrectionEnabled = value;
                NotifyPropertyChanged("IsShearCorrectionEnabled");
            }
        }

        public Boolean ShowNodes
        {
            get { return m_ShowNodes; }
            set
            {
                m_ShowNodes = value;
                NotifyPropertyChanged("ShowNodes");
            }
        }

        public Boolean ShowPanelDirection
        {
            get { return m_showPanelDirection; }
            set
            {
                m_showPanelDirection = value;
                NotifyPropertyChanged("ShowPanelDirection");
            }
        }

        public Boolean ShowGlobalAxisOptions
        {
            get { return m_ShowGlobalAxisOptions; }
            set
            {
                m_ShowGlobalAxisOptions = value;
                NotifyPropertyChanged("ShowGlobalAxisOptions");
            }
        }

        public Boolean ShowFrameNumber
        {
            get { return m_ShowFrameNumber; }
            set
            {
                m_ShowFrameNumber = value;
                NotifyPropertyChanged("ShowFrameNumber");
            }
        }

        public Boolean ShowXLocation
        {
            get { return m_ShowXLocation; }
            set
            {
                m_ShowXLocation = value;
                NotifyPropertyChanged("ShowXLocation");
            }
        }

        public Boolean ShowAverageSets
        {
            get { return m_ShowAverageSets; }
            set
            {
                m_ShowAverageSets = value;
                NotifyPropertyChanged("ShowAverageSets");
            }
        }

        public Boolean StartNodeFocused
        {
            get
            {
                return m_StartNodeFocused;
            }
            set
            {
                m_StartNodeFocused = value;
                // True makes the start node the current FocusMode and turns on node selection in
                // Patran. False clears FocusMode and turns selection off, even when another focus
                // flag is still true.
                m_FocusMode = m_StartNodeFocused == false ? null : (FocusMode?)FocusMode.StartNode;
                SetPatranSelectionMode(m_StartNodeFocused ? PatranSelectionMode.SetNode : PatranSelectionMode.Off);
                NotifyPropertyChanged("StartNodeFocused");
            }
        }

        public Boolean EndNodeFocused
        {
            get
            {
                return m_EndtNodeFocused;
            }
            set
            {
                m_EndtNodeFocused = value;
                // Same pattern for the end node field; both node fields request the SetNode
                // selection mode.
                m_FocusMode = m_EndtNodeFocused == false ? null : (FocusMode?)FocusMode.EndNode;
                SetPatranSelectionMode(m_EndtNodeFocused ? PatranSelectionMode.SetNode : PatranSelectionMode.Off);
                NotifyPropertyChanged("EndNodeFocused");
            }
        }

        public Boolean StartXFocused
        {
            get
            {
                return m_StartXFocused;
            }
            set
            {
                m_StartXFocused = value;
                // The X location fields request the SetXLocation selection mode; false clears
                // FocusMode and selection, as for the node fields.
                m_FocusMode = m_StartXFocused == false ? null : (FocusMode?)FocusMode.StartX;
                SetPatranSelectionMode(m_StartXFocused ? PatranSelectionMode.SetXLocation : PatranSelectionMode.Off);
                NotifyPropertyChanged("StartXFocused");
            }
        }

        public Boolean EndXFocused
        {
            get
            {
                return m_EndXFocused;
            }
            set
            {
                m_EndXFocused = value;
                m_FocusMode = m_EndXFocused == false ? null : (FocusMode?)FocusMode.EndX;
                SetPatranSelectionMode(m_EndXFocused ? PatranSelectionMode.SetXLocation : PatranSelectionMode.Off);
                NotifyPropertyChanged("EndXFocused");
            }
        }

        public Boolean StartFrFocused
        {
            get
            {
                return m_StartFrFocused;
            }
            set
            {
                m_StartFrFocused = value;
                m_FocusMode = m_StartFrFocused == false ? null : (FocusMode?)FocusMode.StartFr;
                // The frame fields request the same SetXLocation selection mode as the X location
                // fields; only the FocusMode value stored differs.
                SetPatranSelectionMode(m_StartFrFocused ? PatranSelectionMode.SetXLocation : PatranSelectionMode.Off);
                NotifyPropertyChanged("StartFrFocused");
            }
        }

        public Boolean EndFrFocused
        {
            get
            {
                return m_EndFrFocused;
            }
            set
            {
                m_EndFrFocused = value;
                m_FocusMode = m_EndFrFocused == false ? null : (FocusMode?)FocusMode.EndFr;
                SetPatranSelectionMode(m_EndFrFocused ? PatranSelectionMode.SetXLocation : PatranSelectionMode.Off);
                NotifyPropertyChanged("EndFrFocused");
            }
        }

        public object SelectedRefCood
        {
            get
            {
                return m_SelectedRefCood;
            }
            set
            {
                m_SelectedRefCood = value;

                NotifyPropertyChanged("SelectedRefCood");

                // A null selection is only stored and announced. Otherwise the item must be a
                // KeyValuePair<RefCood, String>, as in RefCoodList, or the cast throws
                // InvalidCastException. Its key is written to the entity as an Int32, then
                // EnableDiableAllElementfor2DAnd3D is called with it and ValidateElementID runs.
                // Here the notification goes out before the entity is updated.
                if (m_SelectedRefCood != null)
                {
                    KeyValuePair<RefCood, String> selecedKeyValue = (KeyValuePair<RefCood, String>)m_SelectedRefCood;
                    m_YieldingEvalutation.YERefCood.Value = (Int32)selecedKeyValue.Key;
                    EnableDiableAllElementfor2DAnd3D(selecedKeyValue.Key);
                    ValidateElementID();
                }
            }
        }

        public object SelectedComponent
        {
            get
            {
                return m_SelectedComponent;
            }
            set
            {
                m_SelectedComponent = value;
                // Unlike SelectedRefCood, the entity is updated before the notification.
                // YEComponent therefore already holds the new key when this class's
                // PropertyChanged handler answers with LoadWorstLC. A null value leaves
                // YEComponent unchanged but still notifies.
                if (m_SelectedComponent != null)
                {
                    KeyValuePair<Component, String> selecedKeyValue = (KeyValuePair<Component, String>)m_SelectedComponent;
                    m_YieldingEvalutation.YEComponent.Value = (Int32)selecedKeyValue.Key;
                }

                NotifyPropertyChanged("SelectedComponent");
            }
        }

        public GlobalAxis SelectedGlobalAxisOption
        {
            get
            {
                return m_SelectedGlobalAxisOption;
            }
            set
            {
                m_SelectedGlobalAxisOption = value;
                NotifyPropertyChanged("SelectedGlobalAxisOption");
                // The enum is stored as its Int32 value. m_YieldingEvalutation must not be null
                // here, or this throws NullReferenceException after the notification has already
                // gone out.
                m_YieldingEvalutation.YEGlobalAxis.Value = (Int32)m_SelectedGlobalAxisOption;
            }
        }

        public DisplayRange SelectedDisplayRange
        {
            get
            {
                return m_SelectedDisplayRange;
            }
            set
            {
                m_SelectedDisplayRange = value;
                NotifyPropertyChanged("SelectedDisplayRange");
                // Stored as the enum itself rather than an Int32. The active panel and element ID
                // checks follow, so they work on the new range.
                m_YieldingEvalutation.YEDisplayRange.Value = m_SelectedDisplayRange;
                EnableDisableActivePanel(m_SelectedDisplayRange);
                ValidateElementID();
            }
        }

        public ExportOption SelectedExportOption
        {
            get
            {
                return m_selectedExportOption;
            }
            set
            {
                m_selectedExportOption = value;
                NotifyPropertyChanged("SelectedExportOption");
                m_YieldingEvalutation.YEExportOption.Value = m_selectedExportOption;
            }
        }

        public YieldingViewOptions SelectedViewOption
        {
            get
            {
                return m_enmViewOptions;
            }
            set
            {
                m_enmViewOptions = value;
                NotifyPropertyChanged("SelectedViewOption");
                m_YieldingEvalutation.YEResultsDisplayedOn.Value = m_enmViewOptions;
            }
        }

        public YieldingEvaluation YieldingEvalutation
        {
            get { return m_YieldingEvalutation; }
            // Replacing the entity does not read its values back into the private selection
            // fields, so those keep the previous selections until set again.
            set { m_YieldingEvalutation = value; NotifyPropertyChanged("YieldingEvalutation"); }
        }

        /// <summary>
        /// binding to reference coordinate combo box.
        /// </summary>
        public List<KeyValuePair<RefCood, string>> RefCoodList
        {
            get; set;
        }

        /// <summary>
        /// binding to Coponent combo box.
        /// </summary>
        public List<KeyValuePair<Component, string>> ComponentList
        {
            get; set;
        }

        public ObservableCollection<string> LoadCaseList
        {
            // Item changes reach the UI through the ObservableCollection's own notifications.
            get { return m_LoadCaseList; }
            set { m_LoadCaseList = value; }
        }

        /// <summary>
        /// binding to LoadCase combo box.
        /// </summary>
        public String SelectedLoadCase
        {
            get
            {
                return m_SelectedLoadCase;
            }
            set
            {
                // Only the field changes here; this setter does not write the entity's YELoadCase.
                m_SelectedLoadCase = value;
                NotifyPropertyChanged("SelectedLoadCase");
            }
        }

        public Int32 LCIndex
        {
            get { return m_LCIndex; }
            // This class's PropertyChanged handler answers a change by reloading the worst load
            // case and re-evaluating the dependent options.
            set { m_LCIndex = value; NotifyPropertyChanged("LCIndex"); }
        }

        public Boolean EnableShowWLCID
        {
            get { return m_EnableShowWLCID; }
            set { m_EnableShowWLCID = value; NotifyPropertyChanged("EnableShowWLCID"); }
        }

        public Boolean EnableShowLabels
        {
            get { return m_EnableShowLabels; }
            set { m_EnableShowLabels = value; NotifyPropertyChanged("EnableShowLabels"); }
        }

        public Boolean EnableRefCoords
        {
            get { return m_isEnableRefCoords; }
            set { m_isEnableRefCoords = value; NotifyPropertyChanged("EnableRefCoords"); }
        }

        public Boolean IsEnableExport
        {
            get
            {
                return m_IsEnableExport;
            }
            set
            {
                m_IsEnableExport = value;
                NotifyPropertyChanged("IsEnableExport");
            }
        }

        public Boolean IsResetEnabledforYE
        {
            get { return m_IsResetEnabledforYE; }
            set { m_IsResetEnabledforYE = value; NotifyPropertyChanged("IsResetEnabledforYE"); }
        }
        #endregion

        #region - Private methods -
        /// <summary>
        /// Order matters here. The combos and the default load case are set up before the
        /// PropertyChanged handler is attached, so property changes raised during that setup do not
        /// trigger LoadWorstLC. m_YieldingEvalutation must already be assigned, since its
        /// YELoadCase is read below.
        /// </summary>
        private void Initialize()
        {
            SetHeaderText(YIELDINGHEADER);
            SetToolbarPuckText(PICKELEMENTS);

            //Set default values.
            m_SelectedGlobalAxisOption = GlobalAxis.Patran;
            m_SelectedDisplayRange = DisplayRange.Active;

            //Subscribe for EventReceived
            m_SocketServices.MessageReceived += m_SocketServices_MessageReceived;
            m_SocketServices.ErrorDetected += m_SocketServices_ErrorDetected;

            //Update UI controls with data / attach events.
            InitializeYieldingCommands();
            InitializeRefCoordList();
            InitializeYieldingComponentCombos();
            InitializeLoadCaseComboData();
            InitializeCheckBoxes();

            //Default to the first load case when none is set yet.
            if (m_LoadCaseList.Count > 0 && String.IsNullOrEmpty(m_YieldingEvalutation.YELoadCase.Value))
            {
                m_YieldingEvalutation.YELoadCase.Value = m_LoadCaseList[0];
                EnableDisableOptionsOnLCIDChange();
            }

            // For a partial model, the evaluation mode index is set to 1 and the region index to
            // 0.
            if (ProjectContext.GetCurrent().Model.ModelType == ModelType.PartialModel)
            {
                SelectedEvaluationModeIndex = 1;
                SelectedRegionIndex = 0;
            }

            //Enable show NA & Yes / No options
            ApplicabilityParamList = GetEnumValues<EnumApplicability>();
            YesNoOptions = GetEnumValues<EnumYesNo>();
            ShowApplicabilityParamAndYesNoOptions = false;

            // Attached last, so none of the setup above reaches this handler.
            PropertyChanged += YieldingEvaluationViewModel_PropertyChanged;

            // The progress bar is looked up from the container by the key "Progressbar".
            m_bsyIndicator = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
        }

        /// <summary>
        /// Reacts by name to this class's own property notifications; other names are ignored.
        /// </summary>
        void YieldingEvaluationViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("ShowFrameNumber"))
            {
                // BeginInvoke queues the work on the current thread's dispatcher, so it runs after
                // this notification returns. ShowFrameNumber is read again at that time, and if it
                // was switched back off meanwhile, nothing happens. When it is on, the start frame
                // becomes the focused field, which also switches the Patran selection mode, and
                // the view is asked to focus its start frame box.
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(
                    () =>
                    {
                        if (ShowFrameNumber)
                        {
                            StartFrFocused = true;
                            SetFocusToView("FocusStartFrame");
                        }
                    }
                    ));

            }
            else if (e.PropertyName.Equals("ShowXLocation"))
            {
                // Same deferred pattern for the X location range, starting at the start X field.
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(
                    () =>
                    {
                        if (ShowXLocation)
                        {
                            StartXFocused = true;
                            SetFocusToView("FocusStartXLoc");
                        }
                    }
                    ));
            }
            else if (e.PropertyName.Equals("ShowNodes"))
            {
                // Same deferred pattern for the node range, starting at the start node field.
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(
                    () =>
                    {
                        if (ShowNodes)
                        {
                            StartNodeFocused = true;
                            SetFocusToView("FocusStartNode");
                        }
                    }
                    ));
            }
            else if (e.PropertyName.Equals("LCIndex"))
            {
                // Runs synchronously, unlike the focus cases. It reloads the worst load case for
                // the data context source, then re-evaluates the options that depend on it.
                LoadWorstLC(GetDataContextSource(this));
                EnableDisableOptionsOnLCIDChange();
            }
            else if (e.PropertyName.Equals("SelectedComponent"))
            {
                // A component change takes the same path as a load case index change.
                LoadWorstLC(GetDataContextSource(this));

                EnableDisableOptionsOnLCIDChange();
            }
        }

        /// <summary>
        /// Moves focus from a start field to its matching end field: StartFr goes to
        /// "FocusEndFrame", StartX to "FocusEndXLoc" and StartNode to "FocusEndNode". End modes do
        /// nothing. Example: with StartX, the view is asked to focus the end X location box.
        /// </summary>
        private void SetFocusToView(FocusMode eumMode)
        {
            if (eumMode == FocusMode.StartFr)
            {
                SetFocusToView("FocusEndFrame");
            }
            else if (eumMode == FocusMode.StartX)
            {
                SetFocusToView("FocusEndXLoc");
            }
            else if (eumMode == FocusMode.StartNode)
            {
                SetFocusToView("FocusEndNode");
            }

        }

        void m_SocketServices_ErrorDetected(object sender, MessageEventArgs e)
        {
            // Invoke runs HandleErrorFromPatron on the application's dispatcher and blocks the
            // raising thread until it returns. IsEnableExport and the message are thus handled on
            // the UI thread, whatever thread raised the error.
            Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleErrorFromPatron), e);
        }

        private void HandleErrorFromPatron(MessageEventArgs args)
        {
            // Surrounding whitespace is removed before the comparison; a null Message throws
            // NullReferenceException here.
            String stErrorCode = args.Message.Trim();
            if (stErrorCode.Equals(ERRCODEDUPLICATE))
            {
                IsEnableExport = true;
            }

            // Every code, the duplicate one included, is shown as the text CsrsMessage.GetMessage
            // returns for it.
            ShowMessage(CsrsMessage.GetMessage(stErrorCode));
        }
        #endregion
    }
}
