/*
 * View model for the "Panel Buckling" screen. It holds the state the view binds to: the load case
 * and component choices, the threshold, the selected panel ids and the attribute and choice lists
 * for the show-detail panels. The constructor builds the commands and the screen data, subscribes
 * to ApplyExecutedEvent, then either loads stored results into the grid or selects default panels,
 * and sets up the menu last. Most setters raise PropertyChanged, and several also re-query the
 * CanExecute state of the evaluation commands, so changing a selection updates which commands are
 * enabled.
 */
using System;
using System.Linq;
using System.Xaml;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Timers;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;

using Infragistics.Documents.Excel;

using Csrs;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.StrengthAssessmentModule.Views;

using Csrs.Common.StructuralObjects;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelBucklingViewModel : BaseViewModel
    {
        #region Storage

        private ISocketServices m_SocketService = null;


        private EvaluationRangeDialog m_rangeDialog;
        private IUnityContainer CsrsContainer;

        /// <summary>
        /// The panel buckling item the screen works on. The constructor reads
        /// PrimeDataItem.HasResults right after Initialize(), so this must be set by then or
        /// construction throws a NullReferenceException.
        /// </summary>
        private PanelBucklingDataItem m_PrimeDataItem = null;
        

        private ObservableCollection<ComponentItem> m_ComponentSource = new ObservableCollection<ComponentItem>();
        private ComponentItem m_SelectedComponent = null;

        private ObservableCollection<LoadCaseItem> m_LoadCaseIds = new ObservableCollection<LoadCaseItem>();
        private LoadCaseItem m_SelectedLoadCaseId = null;

        private bool m_DisplayPanelId = false;
        private bool m_DisplayLabels = false;
        private double? m_ThresholdValue = null;
        private IEventAggregator m_EventAggregator;
        private IDialogService m_dialogService;
        private BucklingReadPanelMode m_ReadMode;
        /// <summary>
        /// Index bindings start at 0, the first entry. They are stored apart from the selected
        /// items and are not kept in step with them here.
        /// </summary>
        private int m_SelectedLoadCaseIdIndex = 0;
        private int m_SelectedComponentIndex = 0;

        List<string> m_Groups = new List<string>();
        List<List<int>> m_Panels = new List<List<int>>();
        List<List<int>> m_Stiffeners = new List<List<int>>();

        /// <summary>
        /// Label matched against the selected load case's LoadCaseIdString to decide
        /// EnableShowWCLID. The match uses string.Equals, so it is exact and case-sensitive.
        /// </summary>
        private string m_strWorstLC = "Worst LC";

        /// <summary>
        /// This is a public field, not a property, so changing it raises no PropertyChanged and
        /// bound controls are not told.
        /// </summary>
        public string PanelsSelected = string.Empty;

        List<KeyValuePair<string, string>> m_IdsToValuesPair = null;
        Dictionary<string, ControlType> m_ControlTypeToIdDictionary = null;
        List<KeyValuePair<string, List<KeyValuePair<string, string>>>> m_IdToItemsSourceList = null;

        // for panel property for show detail
        private ObservableCollection<Attribute> m_AttributesForShowDetail = null;
        private string m_ElementIds;
        private string m_Stf1List;
        private string m_Stf2List;

        private Attribute m_SelectedPanelType = null;
        private ObservableCollection<Attribute> m_AttributesListCommon = null;
        private ObservableCollection<Attribute> m_AttributesListEPP = null;
        private ObservableCollection<Attribute> m_AttributesListCBHD = null;
        private ObservableCollection<Attribute> m_AttributesListVSHL = null;

        private ObservableCollection<Attribute> m_AttributesListPWOpening = null;

        private ObservableCollection<Attribute> m_AttributesListSideFrame = null;

        private List<KeyValuePair<string, string>> m_AssessmentMethods = null;
        private List<KeyValuePair<string, string>> m_SPStiffeners = null;

        private List<KeyValuePair<string, string>> m_AssessmentMethodsForEPP = null;

        private List<KeyValuePair<string, string>> m_CurvedPBList = null;
        private List<KeyValuePair<string, string>> m_MaterialTypes = null;
        
        private List<KeyValuePair<string, string>> m_WebFlange = null;
        private List<KeyValuePair<string, string>> m_Fend = null;
        private List<KeyValuePair<string, string>> m_EndBoundaries = null;
        private List<KeyValuePair<string, string>> m_EndSniped = null;

        // for stiffener property for show detail
        private List<KeyValuePair<string, string>> m_StfItemsList = null;

        private ObservableCollection<Attribute> m_StiffenerAttributes = null;

        private ObservableCollection<Attribute> m_AttributesListforPanelType = null;

        private ObservableCollection<Attribute> m_PltAttributesForShowDetail = null;
        private ObservableCollection<Attribute> m_StfAttributesForShowDetail = null;

        /// <summary>
        /// Callback and settings for the load case details view. m_viewArgs is passed to
        /// SetupMenuItemControl at the end of the constructor with whatever value it holds then.
        /// </summary>
        Action<object> m_loadCaseDetailsCallBack = null;
        LoadCaseDetailsViewSettings m_viewArgs = null;

        private bool m_enableShowWCLID;

        private string m_PanelIds;

        bool blIsQuickBuckling = false;

        private string m_CCLogFileName;

        #endregion

        #region Constructor

        /// <summary>
        /// The order of steps matters. Commands must exist before any setter that calls
        /// RaiseCanExecuteChanged runs. PrimeDataItem must be set by Initialize() before its
        /// HasResults is read. The menu is set up only after results or default panels are in
        /// place.
        /// </summary>
        public PanelBucklingViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketServices, IUnityContainer container, IDialogService dialogService)
            : base(regionManager, eventAggregator)
        {
            HeaderTitle = "Panel Buckling";

            // The repository is created only when it is absent, so an existing one and the items
            // in it are kept when another view model is built.
            if (Root.PanelBucklingModel.PanelBucklingDataRepo == null)
            {
                Root.PanelBucklingModel.PanelBucklingDataRepo = new ObservableCollectionExtention<PanelBucklingDataItem>();
            }

            m_SocketService = socketServices;
            m_EventAggregator = eventAggregator;
            m_dialogService = dialogService;
            CsrsContainer = container;

            // The commands and the screen's data (the activated model's panel buckling item, the
            // load cases, the result components) are made before anything below reads them.
            InitializeAllCommands();
            Initialize();


            // Event Aggregator - Calc Order
            m_EventAggregator.GetEvent<ApplyExecutedEvent>().Subscribe(RangeApplyHappened);

            // There are two start-up paths. With stored results, the results are loaded and shown
            // in the grid. Without them, a default panel selection is made so the user has panels
            // to analyse.
            if (PrimeDataItem.HasResults)
            {
                LoadPanelBucklingResultsFromDB();
                // The grid is pointed at LatestResults only after the load call, so it shows
                // whatever that load leaves in LatestResults.
                PrimeDataItem.DataGridResults = PrimeDataItem.LatestResults;
            }
            else
            {
                OnSelectDefaultPanels();
            }

            SetupMenuItemControl(m_viewArgs);

            m_CCLogFileName = "";
        }

        #endregion




        #region members

        /// <summary>
        /// Handler for ApplyExecutedEvent. The grid is rebuilt only when the payload is true; a
        /// false payload is ignored.
        /// </summary>
        private void RangeApplyHappened(bool obj)
        {
            if (obj == true)
                UpdateBucklingDataGrid();
        }

        #endregion


        #region Properties

        // A. Begining of property
        // 
        // A.1 Properties for UI binding        
       

        public double? ThresholdValue 
        {
            get { return m_ThresholdValue; }
            // The setter has no equality check, so assigning the same value still raises
            // PropertyChanged and re-queries both commands. A null threshold is stored like any
            // other value, and CanExecute decides what it allows.
            set
            {
                m_ThresholdValue = value;
                OnPropertyChanged("ThresholdValue");
                EvaluationRangeCommand.RaiseCanExecuteChanged();
                BucklingEvaluationCommand.RaiseCanExecuteChanged();
            }
        }
        

        /// <summary>
        /// Replacing the whole collection raises PropertyChanged here. Adding or removing items in
        /// place is reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<LoadCaseItem> LoadCaseIds
        {
            get
            {
                return m_LoadCaseIds;
            }
            set
            {
                m_LoadCaseIds = value;
                OnPropertyChanged("LoadCaseIds");
            }
        }
        

        public bool DisplayLabels
        {
            get
            {
                return m_DisplayLabels;
            }
            set
            {
                m_DisplayLabels = value;
                OnPropertyChanged("DisplayLabels");
            }
        }
        

        public LoadCaseItem SelectedLoadCaseId
        {
            get
            {
                return m_SelectedLoadCaseId;
            }
            // The setter stores the value, notifies, re-queries both evaluation commands, and then
            // derives EnableShowWCLID. It calls RefreshResultView only once grid results exist, so
            // a selection made before any results are loaded does not refresh.
            set
            {
                m_SelectedLoadCaseId = value;
                OnPropertyChanged("SelectedLoadCaseId");

                // This is used to enable context menu to select "Write protect button
                EvaluationRangeCommand.RaiseCanExecuteChanged();
                BucklingEvaluationCommand.RaiseCanExecuteChanged();
                // The null check runs first, so a cleared selection gives false without
                // dereferencing. For example, "Worst LC" gives true, while "worst lc" or "LC1"
                // give false.
                EnableShowWCLID = m_SelectedLoadCaseId != null && m_strWorstLC.Equals(m_SelectedLoadCaseId.LoadCaseIdString);
                if (PrimeDataItem != null && PrimeDataItem.DataGridResults != null)
                {
                    RefreshResultView();
                }
            }
        }
        

        public bool DisplayPanelId
        {
            get
            {
                return m_DisplayPanelId;
            }
            set
            {
                m_DisplayPanelId = value;
                OnPropertyChanged("DisplayPanelId");
            }
        }
        

        public ComponentItem SelectedComponent
        {
            get
            {
                return m_SelectedComponent;
            }
            // Unlike SelectedLoadCaseId, changing the component only re-queries the commands and
            // does not refresh the result view.
            set
            {
                m_SelectedComponent = value;
                OnPropertyChanged("SelectedComponent");

                // This is used to enable context menu to select "Write protect button
                EvaluationRangeCommand.RaiseCanExecuteChanged();
                BucklingEvaluationCommand.RaiseCanExecuteChanged();
            }
        }
        

        // A.2 RelayCommand
        public DelegateCommand EvaluationRangeCommand { get; private set; }
        public DelegateCommand BucklingEvaluationCommand { get; private set; }
        public DelegateCommand LoadCaseDetailsCommand { get; private set; }
        public DelegateCommand ExcelExportCommand { get; private set; }
        public DelegateCommand ViewCommand { get; private set; }
        public DelegateCommand<KeyEventArgs> PanelKeyedCommand { get; set; }               
        public DelegateCommand UpdatePanelSelectionsCommand { get; set; }
        public DelegateCommand QuickBucklingCommand { get; private set; }


        // A.3 Model
        public PanelBucklingDataItem PrimeDataItem
        {
            get
            {
                return m_PrimeDataItem;
            }
            // No PropertyChanged is raised here, so bindings to PrimeDataItem itself do not update
            // when the item is replaced, only when its own properties notify.
            set
            {
                m_PrimeDataItem = value;
            }
        }

        // A.4 UI Binding for SelectionSource 
        public ObservableCollection<ComponentItem> ComponentSource
        {
            get
            {
                return m_ComponentSource;
            }
            set
            {
                m_ComponentSource = value;
                OnPropertyChanged("ComponentSource");
            }
        }

        public int SelectedLoadCaseIdIndex
        {
            get
            {
                return m_SelectedLoadCaseIdIndex;
            }
            set
            {
                m_SelectedLoadCaseIdIndex = value;
                OnPropertyChanged("SelectedLoadCaseIdIndex");
            }
        }

        public int SelectedComponentIndex
        {
            get
            {
                return m_SelectedComponentIndex;
            }
            set
            {
                m_SelectedComponentIndex = value;
                OnPropertyChanged("SelectedComponentIndex");
            }
        }

        /// <summary>
        /// Normally derived in the SelectedLoadCaseId setter. It is publicly settable, so another
        /// assignment can override it until the load case changes again.
        /// </summary>
        public bool EnableShowWCLID
        {
            get
            {
                return m_enableShowWCLID;
            }
            set
            {
                m_enableShowWCLID = value;
                OnPropertyChanged("EnableShowWCLID");
            }
        }

        public string PanelIds
        {
            get
            {
                return m_PanelIds;
            }

            // Setting the ids also decides whether buckling analysis is enabled and re-queries
            // UpdatePanelSelectionsCommand before notifying. The command is created in the
            // constructor through InitializeAllCommands(), so this setter must not run before
            // that.
            set
            {
                m_PanelIds = value;

                bool enableBuckling = true;
                // IsNullOrEmpty is tested first, so Contains never runs on null. For example,
                // "12,15,20" enables analysis, while "" or a text containing "Greater than 50"
                // disables it. The Contains test is ordinal and case-sensitive.
                if (string.IsNullOrEmpty(m_PanelIds) || PanelIds.Contains("Greater than 50"))
                {
                    enableBuckling = false;
                }
                EnableBucklingAnalysis(enableBuckling);
                UpdatePanelSelectionsCommand.RaiseCanExecuteChanged();
                OnPropertyChanged("PanelIds");
            }
        }

        /// <summary>
        /// Element and stiffener id lists for the show-detail view. They are only stored and
        /// announced, and setting them does not change command state.
        /// </summary>
        public string ElementIds
        {
            get
            {
                return m_ElementIds;
            }

            set
            {
                m_ElementIds = value;

                OnPropertyChanged("ElementIds");
            }
        }

        public string Stf1List
        {
            get
            {
                return m_Stf1List;
            }

            set
            {
                m_Stf1List = value;

                OnPropertyChanged("Stf1List");
            }
        }

        public string Stf2List
        {
            get
            {
                return m_Stf2List;
            }

            set
            {
                m_Stf2List = value;

                OnPropertyChanged("Stf2List");
            }
        }

        /// <summary>
        /// The panel-type attribute lists (EPP, CBHD, SideFrame, VSHL, PWOpening, Common) all work
        /// the same way. Assigning a new collection notifies the view, and item changes inside it
        /// are reported by ObservableCollection.
        /// </summary>
        public ObservableCollection<Attribute> AttributesListEPP
        {
            get
            {
                return m_AttributesListEPP;
            }

            set
            {
                m_AttributesListEPP = value;

                OnPropertyChanged("AttributesListEPP");
            }
        }

        public Attribute SelectedPanelType
        {
            get
            {
                return m_SelectedPanelType;
            }

            set
            {
                m_SelectedPanelType = value;

                OnPropertyChanged("SelectedPanelType");
            }
        }

        public ObservableCollection<Attribute> AttributesListCBHD
        {
            get
            {
                return m_AttributesListCBHD;
            }

            set
            {
                m_AttributesListCBHD = value;

                OnPropertyChanged("AttributesListCBHD");
            }
        }

        public ObservableCollection<Attribute> AttributesListSideFrame
        {
            get
            {
                return m_AttributesListSideFrame;
            }

            set
            {
                m_AttributesListSideFrame = value;

                OnPropertyChanged("AttributesListSideFrame");
            }
        }

        public ObservableCollection<Attribute> AttributesListVSHL
        {
            get
            {
                return m_AttributesListVSHL;
            }

            set
            {
                m_AttributesListVSHL = value;

                OnPropertyChanged("AttributesListVSHL");
            }
        }

        public ObservableCollection<Attribute> AttributesListPWOpening
        {
            get
            {
                return m_AttributesListPWOpening;
            }
            set
            {
                m_AttributesListPWOpening = value;

                OnPropertyChanged("AttributesListPWOpening");
            }
        }
        
        /// <summary>
        /// Plate and stiffener attribute collections shown in the detail panels. Each one starts as
        /// null until a value is assigned, so bindings see no items until then.
        /// </summary>
        public ObservableCollection<Attribute> PlateAttributesForShowDetail
        {
            get
            {
                return m_PltAttributesForShowDetail;
            }

            set
            {
                m_PltAttributesForShowDetail = value;

                OnPropertyChanged("PlateAttributesForShowDetail");
            }
        }

        public ObservableCollection<Attribute> StiffenerAttributesForShowDetail
        {
            get
            {
                return m_StfAttributesForShowDetail;
            }

            set
            {
                m_StfAttributesForShowDetail = value;

                OnPropertyChanged("StiffenerAttributesForShowDetail");
            }
        }


        /// <summary>
        /// These choice lists are plain List&lt;T&gt; values. The view only learns of changes when
        /// a whole new list is assigned, not when items are added to or removed from the existing
        /// one.
        /// </summary>
        public List<KeyValuePair<string, string>> AssessmentMethods
        {
            get
            {
                return m_AssessmentMethods;
            }

            set
            {
                m_AssessmentMethods = value;

                OnPropertyChanged("AssessmentMethods");
            }
        }

        public List<KeyValuePair<string, string>> AssessmentMethodsForEPP
        {
            get
            {
                return m_AssessmentMethodsForEPP;
            }
            set
            {
                m_AssessmentMethodsForEPP = value;
                OnPropertyChanged("AssessmentMethodsForEPP");
            }
        }

        public List<KeyValuePair<string, string>> MaterialTypes
        {
            get
            {
                return m_MaterialTypes;
            }

            set
            {
                m_MaterialTypes = value;

                OnPropertyChanged("MaterialTypes");
            }
        }

        public ObservableCollection<Attribute> AttributesListCommon
        {
            get
            {
                return m_AttributesListCommon;
            }

            set
            {
                m_AttributesListCommon = value;

                OnPropertyChanged("AttributesListCommon");
            }
        }

        /// <summary>
        /// Stiffener attributes use the same replace-and-notify pattern as the panel attribute
        /// lists above.
        /// </summary>
        public ObservableCollection<Attribute> StiffenerAttributes
        {
            get
            {
                return m_StiffenerAttributes;
            }

            set
            {
                m_StiffenerAttributes = value;

                OnPropertyChanged("StiffenerAttributes");
            }

        }

        public List<KeyValuePair<string, string>> CurvedPBList
        {
            get
            {
                return m_CurvedPBList;
            }

            set
            {
                m_CurvedPBList = value;

                OnPropertyChanged("CurvedPBList");
            }
        }

        public List<KeyValuePair<string, string>> StfItemsList
        {
            get
            {
                return m_StfItemsList;
            }
            set
            {
                m_StfItemsList = value;

                OnPropertyChanged("StfItemsList");
            }
        }

        /// <summary>
        /// Stiffener end and connection choice lists (Fend, WebFlange, EndBoundaries, SPStiffeners,
        /// EndSniped). Like the other List&lt;T&gt; properties, only a reassignment notifies the
        /// view.
        /// </summary>
        public List<KeyValuePair<string, string>> Fend
        {
            get
            {
                return m_Fend;
            }
            set
            {
                m_Fend = value;
                OnPropertyChanged("Fend");
            }
        }

        public List<KeyValuePair<string, string>> WebFlange
        {
            get
            {
                return m_WebFlange;
            }
            set
            {
                m_WebFlange = value;
                OnPropertyChanged("WebFlange");
            }
        }

        public List<KeyValuePair<string, string>> EndBoundaries
        {
            get
            {
                return m_EndBoundaries;
            }
            set
            {
                m_EndBoundaries = value;
                OnPropertyChanged("EndBoundaries");
            }
        }

        public List<KeyValuePair<string, string>> SPStiffeners
        {
            get
            {
                return m_SPStiffeners;
            }
            set
            {
                m_SPStiffeners = value;

                OnPropertyChanged("SPStiffeners");
            }
        }

        public List<KeyValuePair<string, string>> EndSniped
        {
            get
            {
                return m_EndSniped;
            }
            set
            {
                m_EndSniped = value;
                OnPropertyChanged("EndSniped");
            }
        }

        /// <summary>
        /// Attributes for the currently chosen panel type. This is a separate property from
        /// SelectedPanelType, and setting one does not change the other here.
        /// </summary>
        public ObservableCollection<Attribute> AttributesListforPanelType
        {
            get
            {
                return m_AttributesListforPanelType;
            }

            set
            {
                m_AttributesListforPanelType = value;

                OnPropertyChanged("AttributesListforPanelType");
            }
        }

        /// <summary>
        /// The general show-detail attribute collection. Replacing it raises PropertyChanged, and
        /// it stays null until something assigns it.
        /// </summary>
        public ObservableCollection<Attribute> AttributesForShowDetail
        {
            get
            {
                return m_AttributesForShowDetail;
            }
            set
            {
                m_AttributesForShowDetail = value;

                OnPropertyChanged("AttributesForShowDetail");
            }
        }

        #endregion

    };
}
