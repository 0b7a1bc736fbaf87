/*
 * Runs the local loads screen, which is titled tank loads for LCF models. It builds the load case
 * and pressure component lists, runs a pressure calculation through a rule-engine command, and
 * drives an external plotting peer by sending pipe-delimited text commands over the socket
 * service. OnNavigatedTo sends "csrs_tankloads.construct|" and the bulk-carrier flag and
 * subscribes to socket events. OnNavigatedFrom hides the details window, sends "destruct" when
 * leaving for another view, and unsubscribes. The load case details window is resolved in
 * OpenLoadCaseDetails and then shared with the ViewPressure command and GetSelectedInformation.
 * CalculatePressure runs SetDataForPressureCalculation under the progress indicator, and its
 * completion step reads the IsPressureResultAvailable flag that the calculation sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using TORNENO.RuleEngineWrapper.DAC;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.DataModelModule;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.LoadsModule.Views;
using Csrs.Modeler;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Represents the ViewModel for Local Loads
    /// </summary>
    public partial class LocalLoadsViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// First field of every plot message. The constructor sets it to 1 for a bulk carrier and 3
        /// for a DHOT rule-engine ship type; for any other ship it keeps its default of 0.
        /// </summary>
        private int ShipNotation;

        /// <summary>
        /// Starts true, so load case selection is enabled until OpenLoadCaseDetails disables it.
        /// </summary>
        private bool m_bIsLoadCaseEnabled = true;
        private bool isPressureViewEnabled;
        /// <summary>
        /// Callback handed to the details window by OpenLoadCaseDetails.
        /// </summary>
        private Action<object> m_loadCaseDetailsCallBack;
        /// <summary>
        /// Pairs each load case with its number. GetLoadCasesForComboBox clears and refills this
        /// same instance, so bindings to it see the new content without the property being
        /// reassigned.
        /// </summary>
        private ObservableCollection<KeyValuePair<LoadCase, int>> m_LstLoadCases = new ObservableCollection<KeyValuePair<LoadCase, int>>();
        private bool m_PressureSelected;
        private bool m_ShearSelected;
        private bool m_isStrengthEnabled;
        private bool m_isFatigueEnabled;
        private bool m_isStrengthChecked;
        private bool m_isFatigueChecked;
        private LoadCaseControlModel m_LoadCaseControlModel;
        /// <summary>
        /// Shared backing list for GetComponentsCombo, cleared and rebuilt on every read of
        /// LstComponents.
        /// </summary>
        private List<KeyValuePair<PressureComponent, string>> m_LstComponents = new List<KeyValuePair<PressureComponent, string>>();
        /// <summary>
        /// Shared backing list for GetHatchComponents. It is refilled from LstComponents without
        /// that list's first entry.
        /// </summary>
        private List<KeyValuePair<PressureComponent, string>> m_LstHatchComponents = new List<KeyValuePair<PressureComponent, string>>();
        private LocalLoadsModel m_localLoadsModel;
        private bool m_HatchCoverSelected;
        /// <summary>
        /// Channel for all text commands sent to the plotting peer, and the source of
        /// MessageReceived and ErrorDetected events.
        /// </summary>
        public ISocketServices m_SocketService;
        /// <summary>
        /// Backs IsBulkCarrier and gates both IsHatchCoveredEnabled and IsShearLoadEnabled.
        /// </summary>
        private bool m_IsBulkCarrier;
        private IDialogService m_dialogService;
        private ICsrsApplicationBusyService _appService;
        private string m_BusyContent;
        private bool m_IsBusy;
        /// <summary>
        /// Starts with no value (null), which means no dialog result yet.
        /// </summary>
        private bool? m_MyDialogResult = new bool?();
        /// <summary>
        /// Null until OpenLoadCaseDetails resolves it from the container. ViewPressure and
        /// OnNavigatedFrom check it for null before use.
        /// </summary>
        ILoadCaseView loadCaseDetailsWindow;
        /// <summary>
        /// Resolved from the container under the name "Progressbar" when the object is built. It
        /// runs the pressure calculation and is closed whenever a socket message arrives.
        /// </summary>
        IProgressbar bsyIndicator = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");

        /// <summary>
        /// Backs IsLoadCaseDetailsOpen and is read by CanOpenLoadCaseDetails.
        /// </summary>
        private bool m_IsLoadCaseDetailsOpen;
        #endregion

        /// <summary>
        /// Static, so all instances share it. ProcessModelActivated reassigns it on each model
        /// activation, and its type name is published as the current view.
        /// </summary>
        private static volatile LocalLoadsView m_LocalLoadsView;

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the LocalLoadsViewModel class
        /// </summary>
        /// <param name="regionManager">Region manager</param>
        /// <param name="eventAggregator">Event aggregator</param>
        /// <param name="dialogService">Dialog service</param>
        /// <param name="socketServices">Socket services</param>
        /// <param name="applicationService">Application busy service</param>
        public LocalLoadsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IDialogService dialogService, ISocketServices socketServices, ICsrsApplicationBusyService applicationService)
            : base(regionManager, eventAggregator)
        {
            _appService = applicationService;
            // The bulk-carrier test reads ShipType, but the DHOT test reads RuleEngineShipType.
            // Bulk carrier takes precedence when both would match.
            if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
            {
                ShipNotation = 1;
            }
            else if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
            {
                ShipNotation = 3;
            }

            // Strength is the default check state, set before InitializeData runs.
            IsStrengthChecked = true;
            InitializeData();
            // These two services are stored only after InitializeData has run, so they are still
            // null during that call.
            m_SocketService = socketServices;
            m_dialogService = dialogService;

            // Highlights the selected load case in the details window if it is open. It then
            // checks that stored pressure exists for that load case and requires at least one
            // selected group before sending the plot command. The details window is closed on
            // every path through the command.
            ViewPressure = new DelegateCommand(() =>
            {
                if (loadCaseDetailsWindow != null)
                {
                    loadCaseDetailsWindow.SelectRow(LocalLoadsModel.SelectedLoadCaseID);
                }

                IGroupTreeService groupTreeService = CsrsFrameworkHelper.ResolveContainerObject<IGroupTreeService>("ModelTreeViewModel");
                // If no local load is stored for the selected load case, the command warns, closes
                // the details window and returns before any socket message is sent.
                if (!new DataAccessHelper().existLocalLoad(LocalLoadsModel.SelectedLoadCaseID))
                {
                    string message = "The presussue for the selected load case doesn't exist!";
                    m_dialogService.ShowDialog(DialogTitle, message, MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                    if (loadCaseDetailsWindow != null)
                    {
                        loadCaseDetailsWindow.CloseLoadCaseDetails();
                    }

                    return;
                }

                // Plotting needs at least one group selected in the model tree. Otherwise the
                // GLL0001 message is shown and nothing is sent.
                if (groupTreeService.GetSelectedGroups().Count > 0)
                {
                    var messageBuilder = new StringBuilder("csrs_tankloads.plot|");
                    int pressureType = 0;
                    // Maps the component name to a pressure type code: Total gives 3, Static gives
                    // 1 and Dynamic gives 2. Any other component leaves 0. The component's own
                    // numeric enum value is sent separately as the third field.
                    switch (((PressureComponent)LocalLoadsModel.SelectedComponent).ToString())
                    {
                        case "Total":
                            pressureType = 3;
                            break;
                        case "Static":
                            pressureType = 1;
                            break;
                        case "Dynamic":
                            pressureType = 2;
                            break;
                    }

                    // Eight pipe-separated fields follow "csrs_tankloads.plot|". For a bulk
                    // carrier, load case 5, the Total component, strength contour, direction on,
                    // values off and legend on, the fields are 1, 5, the component's numeric
                    // value, 3, 1, TRUE, FALSE and TRUE. The bool ToString gives "True", which
                    // ToUpper turns into "TRUE".
                    messageBuilder.AppendFormat(
                        "{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}",
                        ShipNotation,
                        LocalLoadsModel.SelectedLoadCaseID,
                        Convert.ToUInt32(LocalLoadsModel.SelectedComponent).ToString(),
                        pressureType,
                        GetContourFlag().ToString(),
                        LocalLoadsModel.ShowDirection.ToString().ToUpper(),
                        LocalLoadsModel.ShowValues.ToString().ToUpper(),
                        LocalLoadsModel.ShowLegend.ToString().ToUpper());
                    m_SocketService.SendData(messageBuilder.ToString());
                    // After the plot request is sent, the group tree focus event is published with
                    // the value 1.
                    EventAggregator.GetEvent<GroupTreeFocusEvent>().Publish(1);
                }
                else
                {
                    string message = CsrsFrameworkHelper.GetExceptionErrorMessage("GLL0001");
                    m_dialogService.ShowDialog(DialogTitle, message, MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                }

                if (loadCaseDetailsWindow != null)
                {
                    loadCaseDetailsWindow.CloseLoadCaseDetails();
                }
            });

            CalculatePressure = new DelegateCommand(() =>
            {
                // The calculation runs through the progress bar. The success dialog depends on
                // IsPressureResultAvailable, which the calculation sets, so it is decided once the
                // calculation has completed, and appears only for LCF models.
                bsyIndicator.SetIndeterminateProgress(new Action(SetDataForPressureCalculation), null, () =>
                {
                    // The model type is read again when the calculation completes, not when the
                    // command started.
                    if (LocalLoadsModel.IsPressureResultAvailable && Csrs.Common.CommonEntities.ModelComponentEntity.GetInstance().SelectedModel.ModelType == Csrs.Common.CommonEntities.ModelType.LCF)
                    {
                        m_dialogService.ShowDialog("Tank Loads", "Tank loads calculated successfully!", MessageBoxButton.OK, MessageBoxImage.Asterisk, null);
                    }
                });
            });

            // Opening the details window is wired directly to OpenLoadCaseDetails.
            LoadCaseDetailsCmd = new DelegateCommand(OpenLoadCaseDetails);

            // For bulk carriers on non-LCF models, this makes sure the active FE model has a group
            // named "INB & HSP/Lower STP". It looks the group up by name, so the creation message
            // and the local add happen only the first time.
            if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier && !(Csrs.Common.CommonEntities.ModelComponentEntity.GetInstance().SelectedModel.ModelType == Csrs.Common.CommonEntities.ModelType.LCF))
            {
                FEDataModel activeFEModel = ModelManager.GetActivatedFEModel();
                var messageBuilder = new StringBuilder("csrs_group.creategroups");
                if (!activeFEModel.GroupDataInfo.GroupTreeItems.Any(checkLong => checkLong.Name == "INB & HSP/Lower STP"))
                {
                    GroupModel group = new GroupModel();
                    group.Name = "INB & HSP/Lower STP";
                    group.IsVisible = true;
                    group.NodeStatus = GroupTreeNodeStatus.EmptyGroup;
                    group.IsSelected = false;
                    // The creategroups message carries the group's GroupName property, appended
                    // after a pipe.
                    messageBuilder.AppendFormat("|{0}", group.GroupName);
                    m_SocketService.SendData(messageBuilder.ToString());
                    // The group is added locally after the message is sent, so the name check
                    // above finds it on later constructions and skips re-creating it.
                    activeFEModel.GroupDataInfo.GroupTreeItems.Add(group);
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets IsPressureViewEnabled
        /// </summary>
        public bool IsPressureViewEnabled
        {
            get
            {
                return this.isPressureViewEnabled;
            }

            set
            {
                this.isPressureViewEnabled = value;
                this.OnPropertyChanged("IsPressureViewEnabled");
            }
        }

        /// <summary>
        /// Property PressureSelected
        /// </summary>
        public bool PressureSelected
        {
            get
            {
                return m_PressureSelected;
            }
            set
            {
                // A true value sets IsPressureSelected on the model and clears the other four
                // selection flags. A false value only changes the backing field and leaves the
                // model flags alone.
                m_PressureSelected = value;
                if (value)
                {
                    LocalLoadsModel.IsPressureSelected = true;
                    LocalLoadsModel.IsHatchCoverSelected = false;
                    LocalLoadsModel.IsShearLoadSelected = false;
                    LocalLoadsModel.ShipBulkHeadSelected = false;
                    LocalLoadsModel.HullGirderSelected = false;
                }
                OnPropertyChanged("PressureSelected");
            }
        }

        /// <summary>
        /// Property ShearSelected
        /// </summary>
        public bool ShearSelected
        {
            get
            {
                return m_ShearSelected;
            }
            set
            {
                // Only the backing field changes when the value is false. A true value applies the
                // model flag settings below.
                m_ShearSelected = value;
                if (value)
                {
                    LocalLoadsModel.IsPressureSelected = true;
                    LocalLoadsModel.IsHatchCoverSelected = false;
                    LocalLoadsModel.IsShearLoadSelected = false;
                    LocalLoadsModel.ShipBulkHeadSelected = false;
                    LocalLoadsModel.HullGirderSelected = false;
                }
                OnPropertyChanged("ShearSelected");
            }
        }

        /// <summary>
        /// Property IsStrengthEnabled
        /// </summary>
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

        /// <summary>
        /// Property IsFatigueEnabled
        /// </summary>
        public bool IsFatigueEnabled
        {
            get
            {
                return m_isFatigueEnabled;
            }
            set
            {
                m_isFatigueEnabled = value;
                OnPropertyChanged("IsFatigueEnabled");
            }
        }

        /// <summary>
        /// Property IsStrengthChecked
        /// </summary>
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

        /// <summary>
        /// Property IsFatigueChecked
        /// </summary>
        public bool IsFatigueChecked
        {
            get
            {
                return m_isFatigueChecked;
            }
            set
            {
                // IsHatchCoveredEnabled and IsShearLoadEnabled are computed from IsFatigueChecked,
                // so the code raises their change notifications here.
                m_isFatigueChecked = value;
                OnPropertyChanged("IsFatigueChecked");
                OnPropertyChanged("IsHatchCoveredEnabled");
                OnPropertyChanged("IsShearLoadEnabled");
                // Ticking fatigue moves a hatch cover or shear selection back to pressure. For
                // example, with hatch cover selected, setting this to true makes
                // HatchCoverSelected false and PressureSelected true, and PressureSelected then
                // resets the model flags.
                if (value && HatchCoverSelected)
                {
                    HatchCoverSelected = false;
                    PressureSelected = true;
                    OnPropertyChanged("PressureSelected");
                }
                if (value && ShearSelected)
                {
                    ShearSelected = false;
                    PressureSelected = true;
                    OnPropertyChanged("PressureSelected");
                }
            }
        }

        /// <summary>
        /// Gets IsBulkCarrier
        /// </summary>
        public bool IsBulkCarrier
        {
            // Read-only; nothing in this class assigns m_IsBulkCarrier.
            get { return m_IsBulkCarrier; }
        }

        /// <summary>
        /// Gets DialogTitle
        /// </summary>
        public string DialogTitle
        {
            // OnNavigatedTo sets this to "Tank Loads" for LCF models and "Local Loads" otherwise.
            // Every warning dialog here uses it as its title.
            get;
            set;
        }

        /// <summary>
        /// Property LoadCaseControlModel
        /// </summary>
        public LoadCaseControlModel LoadCaseControlModel
        {
            get
            {
                return m_LoadCaseControlModel;
            }
            set
            {
                m_LoadCaseControlModel = value;
                this.OnPropertyChanged("LoadCaseControlModel");
            }
        }

        /// <summary>
        /// Property LstLoadCases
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
        /// Gets Load cases for combo box
        /// </summary>
        /// <returns>Load cases for combobox</returns>
        public ObservableCollection<KeyValuePair<LoadCase, int>> GetLoadCasesForComboBox()
        {
            // Clears the shared collection and refills it by analysis type. Strength takes
            // LoadCases and Fatigue takes FatigueLoadCases, but only when one of the two lists is
            // non-empty. Hydrostatic takes only the LoadCases whose analysis type is Pressure. Any
            // other analysis type leaves the list empty.
            m_LstLoadCases.Clear();
            if (LoadCaseControlModel.LoadCases.Count > 0 || LoadCaseControlModel.FatigueLoadCases.Count > 0)
            {
                if (LocalLoadsModel.CurrentPressureAnalysisType == PressureAnalysisType.Strength || LocalLoadsModel.CurrentPressureAnalysisType == PressureAnalysisType.Fatigue)
                {
                    foreach (LoadCase item in LocalLoadsModel.CurrentPressureAnalysisType == PressureAnalysisType.Fatigue ? LoadCaseControlModel.FatigueLoadCases : LoadCaseControlModel.LoadCases)
                    {
                        m_LstLoadCases.Add(new KeyValuePair<LoadCase, int>(item, (item.Number.Value)));
                    }
                }
            }

            if (LoadCaseControlModel.LoadCases != null && LocalLoadsModel.CurrentPressureAnalysisType == PressureAnalysisType.Hydrostatic)
            {
                foreach (LoadCase item in LoadCaseControlModel.LoadCases.Where(l => l.AnalysisType.Value == LDCSAnalysisType.Pressure))
                {
                    m_LstLoadCases.Add(new KeyValuePair<LoadCase, int>(item, (item.Number.Value)));
                }
            }

            if (m_LstLoadCases.Count > 0)
            {
                // The first entry's number becomes the selected load case. When the list is empty,
                // the previous SelectedLoadCaseID is left unchanged.
                LocalLoadsModel.SelectedLoadCaseID = m_LstLoadCases.FirstOrDefault().Value;
            }
            return m_LstLoadCases;
        }
        #region Visibility Properties
        /// <summary>
        /// Gets LstComponents
        /// </summary>
        public List<KeyValuePair<PressureComponent, string>> LstComponents { get { return GetComponentsCombo<PressureComponent>(); } }

        /// <summary>
        /// Gets Component Name for Combo
        /// </summary>
        /// <typeparam name="T">Type of the </typeparam>
        /// <returns>Component Name</returns>
        public List<KeyValuePair<PressureComponent, string>> GetComponentsCombo<T>()
        {
            m_LstComponents.Clear();
            // Enum.GetValues yields the members in ascending order of their underlying values,
            // which fixes both the list order and which entry GetHatchComponents drops.
            foreach (PressureComponent item in Enum.GetValues(typeof(PressureComponent)))
            {
                string name = string.Empty;
                // The display name comes from the LocalizeAttribute on the enum field. A member
                // without the attribute gets an empty name but is still listed.
                LocalizeAttribute[] attributes = (LocalizeAttribute[])item.GetType().GetField(item.ToString()).GetCustomAttributes(typeof(LocalizeAttribute), false);
                if (attributes != null && attributes.Length > 0)
                {
                    name = attributes.FirstOrDefault().Description;
                }

                KeyValuePair<PressureComponent, string> temp = new KeyValuePair<PressureComponent, string>(item, name);
                m_LstComponents.Add(temp);
            }

            return m_LstComponents;
        }

        /// <summary>
        /// Gets LstHatchComponents
        /// </summary>
        public List<KeyValuePair<PressureComponent, string>> LstHatchComponents { get { return GetHatchComponents(); } }

        /// <summary>
        /// Gets HatchComponents Name for Combo
        /// </summary>
        /// <returns>HatchComponents Name </returns>
        private List<KeyValuePair<PressureComponent, string>> GetHatchComponents()
        {
            m_LstHatchComponents.Clear();
            // Starts at index 1, so the hatch list holds every component except the one with the
            // lowest underlying value. With four components, entries 1 to 3 are copied.
            for (int i = 1; i < LstComponents.Count; i++)
            {
                m_LstHatchComponents.Add(LstComponents[i]);
            }
            return m_LstHatchComponents;
        }

        /// <summary>
        /// Gets or sets LocalLoadsModel
        /// </summary>
        public LocalLoadsModel LocalLoadsModel
        {
            get
            {
                return m_localLoadsModel;
            }

            set
            {
                m_localLoadsModel = value;
                this.OnPropertyChanged("LocalLoadsModel");
            }
        }

        /// <summary>
        /// Property IsHatchCoveredEnabled
        /// </summary>
        public bool IsHatchCoveredEnabled
        {
            get
            {
                // Hatch cover is offered only for bulk carriers, and only while fatigue is
                // unticked.
                return m_IsBulkCarrier && !IsFatigueChecked;
            }
        }

        /// <summary>
        /// Property HatchCoverSelected
        /// </summary>
        public bool HatchCoverSelected
        {
            get
            {
                return m_HatchCoverSelected;
            }
            set
            {
                // A true value clears all five model selection flags, including
                // IsPressureSelected. A false value only changes the backing field.
                m_HatchCoverSelected = value;
                if (value)
                {
                    LocalLoadsModel.IsPressureSelected = false;
                    LocalLoadsModel.IsHatchCoverSelected = false;
                    LocalLoadsModel.IsShearLoadSelected = false;
                    LocalLoadsModel.ShipBulkHeadSelected = false;
                    LocalLoadsModel.HullGirderSelected = false;
                }
                OnPropertyChanged("HatchCoverSelected");
            }
        }

        /// <summary>
        /// Property IsShearLoadEnabled
        /// </summary>
        public bool IsShearLoadEnabled
        {
            get
            {
                // The application header version is converted to an integer. From version 8, shear
                // load stays available under fatigue; before 8 it requires fatigue to be unticked.
                // For example, version 8 on a bulk carrier returns true even with fatigue ticked.
                if (Convert.ToInt32(ModelManager.GetAppHeaderInfo().AppVer) >= 8)
                {
                    return m_IsBulkCarrier;
                }
                else
                {
                    return m_IsBulkCarrier && !IsFatigueChecked;
                }
            }
        }

        /// <summary>
        /// Property IsShowDirectionEnabled
        /// </summary>
        public bool IsShowDirectionEnabled
        {
            // Direction display is disabled while hatch cover is selected.
            get { return !m_HatchCoverSelected; }
        }
        /// <summary>
        /// Property ViewPressure
        /// </summary>
        public DelegateCommand ViewPressure { get; private set; }

        /// <summary>
        /// Property CalculatePressure
        /// </summary>
        public DelegateCommand CalculatePressure { get; private set; }

        /// <summary>
        /// Property LoadCaseDetailsCmd
        /// </summary>
        public DelegateCommand LoadCaseDetailsCmd { get; private set; }

        /// <summary>
        /// Property BusyContent
        /// </summary>
        public string BusyContent
        {
            get
            {
                return this.m_BusyContent;
            }
            set
            {
                this.m_BusyContent = value;
                this.OnPropertyChanged("BusyContent");
            }
        }

        /// <summary>
        /// Property IsBusy
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return m_IsBusy;
            }
            set
            {
                m_IsBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }


        /// <summary>
        /// Property MyDialogResult
        /// </summary>
        public bool? MyDialogResult
        {
            get
            {
                return m_MyDialogResult;
            }
            set
            {
                // Assigning the current value returns early and raises no notification.
                if (m_MyDialogResult == value)
                    return;

                m_MyDialogResult = value;
                OnPropertyChanged("MyDialogResult");
            }
        }

        /// <summary>
        /// Property IsLoadCaseEnabled
        /// </summary>
        public bool IsLoadCaseEnabled
        {
            // Disabled by OpenLoadCaseDetails and re-enabled by OnNavigatedFrom, or by
            // GetSelectedInformation when the details window reports it is closing.
            get { return m_bIsLoadCaseEnabled; }
            set
            {
                m_bIsLoadCaseEnabled = value;
                OnPropertyChanged("IsLoadCaseEnabled");
            }
        }
        #endregion
        #endregion



        #region Methods

        /// <summary>
        /// Gets Contour Flags
        /// </summary>
        /// <returns>Contour Flags</returns>
        private int GetContourFlag()
        {
            // Reads the model's check flags, not this view model's. Fatigue overrides strength, so
            // both ticked gives 2, strength alone gives 1 and neither gives 0.
            int contourflag = 0;
            if (LocalLoadsModel.IsStrengthChecked)
            {
                contourflag = 1;
            }

            if (LocalLoadsModel.IsFatigueChecked)
            {
                contourflag = 2;
            }

            return contourflag;
        }

        /// <summary>
        /// Handles the PropertyChanged event of the LocalLoadsModel class
        /// </summary>
        /// <param name="sender">sender objet</param>
        /// <param name="e">PropertyChangedEventArgs instance</param>
        void LocalLoadsModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            e.PropertyName.Equals("SelectedLoadCase");
        }

        /// <summary>
        /// finds the Active Fe model Name
        /// </summary>
        /// <returns>Returns the Active FeModel path and name</returns>
        private string GetActiveFEModelNameWithPath()
        {
            // The folder path of the activated FE model, passed to the rule-engine command as its
            // model path.
            return ModelManager.GetAbsolutePathFor_ModelFolder(ModelManager.GetActivatedFEModel());
        }

        /// <summary>
        /// Runs as the progress indicator's action. It feeds the rule-engine command in a fixed
        /// order: ship data, compartments, load cases, X range, frames and model path. It then
        /// executes the command and records success in IsPressureResultAvailable.
        /// </summary>
        private void SetDataForPressureCalculation()
        {
          
            ManagedPressure cmd = new TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedPressure();
            ProjectModel projModel = ModelManager.GetProjectModel();
            LoadCaseControlModel loadCaseControlModel = ModelManager.GetLDCSModel(ModelManager.GetActivatedFEModel());
            PrincipleParticularsModel loadedPP = ModelManager.GetPrincipleParticularsModel();

            cmd.setShipData(loadedPP, projModel);
            FEDataModel activeFEModel = ModelManager.GetActivatedFEModel();
            if (Csrs.Common.CommonEntities.ModelComponentEntity.GetInstance().SelectedModel.ModelType == Csrs.Common.CommonEntities.ModelType.LCF)
            {
                // Compartments are the active model's tanks, in the order PopulateOrderedTanks
                // returns them, together with the project's ship type code.
                cmd.setCompartment(Convert.ToInt32(projModel.GetShipType()), ModelManager.PopulateOrderedTanks(activeFEModel.ModelId.Value).ToList());

            }
            else
            {
                cmd.setCompartment(Convert.ToInt32(projModel.GetShipType()), ModelManager.PopulateOrderedTanks(activeFEModel.ModelId.Value).ToList());

            }

            if (loadCaseControlModel.LoadCases.Count > 0)
            {
                // The load case X extent runs from LBP plus the FP-to-FE distance down to the
                // negative AE-to-AP distance. For example, an LBP of 200, FP-to-FE of 5 and
                // AE-to-AP of 3 give 205 and -3.
                cmd.setloadcase(Convert.ToInt32(projModel.GetShipType()), (float)(loadedPP.LengthBetweenPerpendiculars.Value + loadedPP.FPToFEDist.Value), (float)-loadedPP.AEToAPDist.Value, loadCaseControlModel.LoadCases);
            }
            else
            {
                // With no load cases, the GLL0001 warning is marshalled to the UI thread through
                // the dispatcher. The method then goes on to configure and run the command anyway.
                Application.Current.Dispatcher.Invoke((System.Action)(() =>
               {
                   m_dialogService.ShowDialog(DialogTitle, CsrsFrameworkHelper.GetExceptionErrorMessage("GLL0001"), MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
               }));
            }

            if (!(Csrs.Common.CommonEntities.ModelComponentEntity.GetInstance().SelectedModel.ModelType == Csrs.Common.CommonEntities.ModelType.LCF))
            {
                // Non-LCF models use their own X limits. LCF models take the limits from their
                // parent model, which is cast to FEDataModel.
                cmd.setModelXMinXMax(activeFEModel.XMin.Value, activeFEModel.XMax.Value);

            }
            else
            {
                cmd.setModelXMinXMax(((FEDataModel)activeFEModel.ParentModel).XMin.Value, ((FEDataModel)activeFEModel.ParentModel).XMax.Value);
            }

            cmd.setFrames(activeFEModel.FrameIds);

            cmd.SetModelPath(GetActiveFEModelNameWithPath());

            // The result starts at -1. On the LCF path, the parent model's folder is set as the
            // parent pressure database before CalLocalPressure runs; on other models, Execute runs
            // instead.
            int result = -1;
            if (Csrs.Common.CommonEntities.ModelComponentEntity.GetInstance().SelectedModel.ModelType == Csrs.Common.CommonEntities.ModelType.LCF)
            {
                FEDataModel pModel = activeFEModel.ParentModel as FEDataModel;

                DataAccess dac = new DataAccess();
                dac.SetParentPressureDbFilename(ModelManager.GetAbsolutePathFor_ModelFolder(pModel));
               
                result = cmd.CalLocalPressure();
            }
            else
            {
                result = cmd.Execute();
            }
            // Any nonzero result lets the command display its own message and marks no result.
            // Only 0 counts as success, and that flag decides whether the constructor's completion
            // dialog appears.
            if (result != 0)
            {
                cmd.DisplayMessage();
                LocalLoadsModel.IsPressureResultAvailable = false;
            }
            else
            {
                LocalLoadsModel.IsPressureResultAvailable = true;
            }
            cmd.Dispose();
            cmd.Dispose();
            ShowShipInPatran();

            // This is sent after every calculation on a bulk carrier, whether or not it succeeded.
            if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
            {
                // this requires to set the nesessary settings in tank loads 
                m_SocketService.SendData("csrs_tankloads.create_inb_hpr_slnt_lsp|");
            }

        }

        /// <summary>
        /// Opens Load Case Details View
        /// </summary>
        private void OpenLoadCaseDetails()
        {
            // Fatigue analysis opens the window with the first flag true and the second false.
            // Every other analysis type swaps the two flags. The remaining arguments are always
            // true and false.
            bool isallcasesshow = false;

            // Marks the window open and locks load case selection before the window is shown.
            IsLoadCaseDetailsOpen = true;
            IsLoadCaseEnabled = false;

            // Resolved from the container on each open. The reference is kept for ViewPressure,
            // GetSelectedInformation and OnNavigatedFrom.
            loadCaseDetailsWindow = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView");
            if (LocalLoadsModel.CurrentPressureAnalysisType == PressureAnalysisType.Fatigue)
            {
                isallcasesshow = true;
            }

            loadCaseDetailsWindow.ShowLoadCaseDetailsWithoutSelection(isallcasesshow, !isallcasesshow, m_loadCaseDetailsCallBack, true, false);
        }

        /// <summary>
        /// To display load case details
        /// </summary>
        /// <param name="param">Parameter passed</param>
        private void GetSelectedInformation(object param)
        {
            // A null parameter does nothing. A non-int parameter skips the calculation but still
            // syncs IsLoadCaseEnabled with the window.
            if (param != null)
            {
                if (param is int)
                {
                    int index = Convert.ToInt32(param);
                    // The int is used as an index into LstLoadCases and must be non-negative. The
                    // selected load case number is taken from that entry before the calculation
                    // starts.
                    if (LstLoadCases.Count() > 0 && index >= 0)
                    {
                        LocalLoadsModel.SelectedLoadCaseID = LstLoadCases[index].Value;
                        try
                        {
                            this.CalculatePressure.Execute();
                        }
                        catch (Exception)
                        {
                            // If starting the calculation throws, the exception is swallowed and
                            // the details window is closed.
                            loadCaseDetailsWindow.CloseLoadCaseDetails();
                        }
                       
                    }
                }
                // Load case selection is re-enabled only when the details window reports it is
                // closing.
                IsLoadCaseEnabled = loadCaseDetailsWindow.IsWindowClosing;
            }
        }

        /// <summary>
        /// Decides whether LoadCase Details View can be loaded or not
        /// </summary>
        private bool CanOpenLoadCaseDetails()
        {
            // True while the details window is not marked open.
            return !m_IsLoadCaseDetailsOpen;
        }

        /// <summary>
        /// Property for notifying Load Case Details Window is open or not
        /// </summary>
        public bool IsLoadCaseDetailsOpen
        {
            get
            {
                return m_IsLoadCaseDetailsOpen;
            }
            set
            {
                // Changing the flag makes the command re-query whether it can run. It raises no
                // PropertyChanged notification.
                m_IsLoadCaseDetailsOpen = value;
                //Update the command state when property is changed.
                LoadCaseDetailsCmd.RaiseCanExecuteChanged();
            }
        }

        #region Navigation
        /// <summary>
        /// Navigation from this view is taking place
        /// </summary>
        /// <param name="navigationContext">Navigation context</param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // The window is hidden, not closed, so the reference stays valid if the user navigates
            // back.
            if (loadCaseDetailsWindow != null)
            { loadCaseDetailsWindow.Hide(); }

            IsLoadCaseEnabled = true;

            // The peer is torn down only when the navigation target is not this same view, so its
            // state survives a re-navigation to LocalLoadsView.
            if (navigationContext.Uri.ToString() != "LocalLoadsView")
            {
                var messageBuilder = new StringBuilder("csrs_tankloads.destruct|");
                m_SocketService.SendData(messageBuilder.ToString());
            }

            // Removes the handlers that OnNavigatedTo adds, so repeated navigation does not stack
            // handlers.
            m_SocketService.MessageReceived -= socketServices_MessageReceived;
            this.LocalLoadsModel.PropertyChanged -= LocalLoadsModel_PropertyChanged;
        }

        /// <summary>
        /// Navigation to this view is taking place
        /// </summary>
        /// <param name="navigationContext">Navigation context</param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The header and dialog title follow the model type of the currently selected model.
            if (Csrs.Common.CommonEntities.ModelComponentEntity.GetInstance().SelectedModel.ModelType == Csrs.Common.CommonEntities.ModelType.LCF)
            {
                this.Header = "Tank Loads";
                this.DialogTitle = "Tank Loads";
            }
            else
            {
                this.Header = "Local Loads";
                this.DialogTitle = "Local Loads";
            }
            CsrsFrameworkHelper.ResolveContainerObject<IGroupTreeService>("ModelTreeViewModel");
            // The construct command is sent before the message handler is subscribed.
            var messageBuilder = new StringBuilder("csrs_tankloads.construct|");
            m_SocketService.SendData(messageBuilder.ToString());

            m_SocketService.MessageReceived += socketServices_MessageReceived;
            m_SocketService.ErrorDetected += m_SocketService_ErrorDetected;
            this.LocalLoadsModel.PropertyChanged += LocalLoadsModel_PropertyChanged;
            // Tells the peer whether the ship is a bulk carrier, sending TRUE or FALSE as an
            // upper-case field.
            if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
            {
                m_SocketService.SendData("csrs_tankloads.set_bc_flag|TRUE|");
            }
            else
            {
                m_SocketService.SendData("csrs_tankloads.set_bc_flag|FALSE|");
            }
        }

        /// <summary>
        /// Called when a model is activated
        /// </summary>
        /// <param name="modelID">Id of the activated model</param>
        public override void OnModelActivated(int modelID)
        {
            // Local data is re-initialized before the base class handles the activation.
            ProcessModelActivated();
            base.OnModelActivated(modelID);
        }


        void ProcessModelActivated()
        {
            // Re-initializes the data, then resolves the view from the container under the name
            // "LocalLoadsView" and records its type name as the current view.
            InitializeData();

            m_LocalLoadsView = Container.Resolve<LocalLoadsView>("LocalLoadsView");
            GlobalParameters.Instance.CurrentView = m_LocalLoadsView.GetType().Name;

        }

        /// <summary>
        /// Socket Services message receive events
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">socket Service events</param> 
        private void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            // Any incoming message closes the progress indicator first. The text is then handed to
            // HandleMessageFromPatron on the UI thread, and the dispatcher call blocks until that
            // handler returns.
            bsyIndicator.CloseProgressForPatran();
            // Without a running WPF application, the message is dropped after the progress
            // indicator is closed.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(this.HandleMessageFromPatron), e.Message.ToString());
            }
        }

        /// <summary>
        ///  Socket Services message Error events
        /// </summary>
        /// <param name="sender">sender objet</param>
        /// <param name="e">socket Service events</param> 
        private void m_SocketService_ErrorDetected(object sender, MessageEventArgs e)
        {
            // Errors are marshalled to HandleErrorFromPatran on the UI thread the same way.
            // Nothing happens when no application is running.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(this.HandleErrorFromPatran), e.Message.ToString());
            }
        }

        /// <summary>
        /// handles Error Raised by Patran
        /// </summary>
        /// <param name="message">Error message</param>
        private void HandleErrorFromPatran(string message)
        {
        }
        #endregion

        /// <summary>
        /// handles message receive by Patran
        /// </summary>
        /// <param name="args">message from patran</param>
        private void HandleMessageFromPatron(string args)
        {
        }
        #endregion
    }
}
