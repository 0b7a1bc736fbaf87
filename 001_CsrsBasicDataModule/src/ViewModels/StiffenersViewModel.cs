/*
 * Holds the bindable state of a stiffener editing screen: tooltips, visibility and enable flags,
 * the project, master, web, user-defined and multi-stiffener collections with their selections,
 * and the country and profile-type filters. Most properties pair a private or public backing field
 * with a setter that stores the value and then raises OnPropertyChanged with the property's name
 * as a string, so a bound view re-reads it. The constructor keeps the injected services, resolves
 * and initializes three resource providers, registers commands and subscribes OnSaveHandler to the
 * OnSave event. Some setters start follow-up work: project or master selection sets m_sender and
 * calls FetchMaterialType, a profile type change calls ImagePath, a country change calls
 * IsComboVisibile, and a type change calls m_filterCountry when m_selectedRow is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;
using Csrs.DataModelModule;
using Csrs.Modeler.Sketcher;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for TooltipForDW. Like the other tooltip setters below, the setter does
        /// not compare old and new values, so every assignment raises a change notification, even
        /// an unchanged one.
        /// </summary>
        string m_tooltipFordw;
        public string TooltipForDW
        {
            get { return m_tooltipFordw; }
            set
            {
                m_tooltipFordw = value;
                OnPropertyChanged("TooltipForDW");
            }
        }
        string m_tooltipFortw;
        public string TooltipForTW
        {
            get { return m_tooltipFortw; }
            set
            {
                m_tooltipFortw = value;
                OnPropertyChanged("TooltipForTW");
            }
        }
        string m_tooltipForbf;
        public string TooltipForBF
        {
            get { return m_tooltipForbf; }
            set
            {
                m_tooltipForbf = value;
                OnPropertyChanged("TooltipForBF");
            }
        }
        string m_tooltipFortf;
        public string TooltipForTF
        {
            get { return m_tooltipFortf; }
            set
            {
                m_tooltipFortf = value;
                OnPropertyChanged("TooltipForTF");
            }
        }
        /// <summary>
        /// Tooltip text bound to the attachment point field. It follows the same store-then-notify
        /// pattern as the other tooltips.
        /// </summary>
        string m_tooltipForAttachmentPoint;
        public string TooltipForAttachmentPoint
        {
            get { return m_tooltipForAttachmentPoint; }
            set
            {
                m_tooltipForAttachmentPoint = value;
                OnPropertyChanged("TooltipForAttachmentPoint");
            }
        }
        /// <summary>
        /// This is a public field, not a property, so code that writes it raises no change
        /// notification. It starts as false.
        /// </summary>
        public bool m_importCancel=false;
        /// <summary>
        /// Private flag that starts as true, unlike most flags in this class, which start as false.
        /// </summary>
        bool m_pmaCheckForDistance = true;
        /// <summary>
        /// This is the public backing field of GridHeight. Writing it directly skips
        /// OnPropertyChanged, so the view keeps the old height until the property setter runs.
        /// </summary>
        public string m_GridHeight;
        public string GridHeight
        {
            get { return m_GridHeight; }
            set
            {
                m_GridHeight = value;
                OnPropertyChanged("GridHeight");
            }
        }
        /// <summary>
        /// Public counters and flags that start at zero and false. They are plain fields, so
        /// changes to them are not announced to the view.
        /// </summary>
        public int m_sortCount=0;
        public bool m_insertAtLast = false;

        /// <summary>
        /// This field and m_DialogService are both set from the same injected dialogService
        /// parameter in the constructor.
        /// </summary>
        private IDialogService m_dialogService;
        /// <summary>
        /// The base constructor receives the region manager and event aggregator. The body then
        /// keeps the container, region manager, logger and dialog service. Setting ISActualChecked
        /// here goes through its setter, so it raises a notification during construction.
        /// </summary>
        public StiffenersViewModel(IRegionManager regionManager, IEventAggregator eventAggregator,
            IUnityContainer unityContainer, INavigationMediator navMediator, IDialogService dialogService, ILoggerFacade logger)
            : base(regionManager, eventAggregator)
        {
            m_unityContainer = unityContainer;
            m_regionMgr = regionManager;
            m_logger = logger;
            ISActualChecked = false;
            m_DialogService = dialogService;
            // Each provider is resolved from the container and initialized with a resource set
            // name. ResourceProvider and ResourceProviderLabel are initialized with the same name,
            // while ResourceProviderError gets the errors set.
            ResourceProvider = m_unityContainer.Resolve<IResourceProvider>(); ResourceProvider.Initialize("Csrs.Resources.Stiffeners");
            ResourceProviderError = m_unityContainer.Resolve<IResourceProvider>(); ResourceProviderError.Initialize("Csrs.Resources.Errors");
            ResourceProviderLabel = m_unityContainer.Resolve<IResourceProvider>(); ResourceProviderLabel.Initialize("Csrs.Resources.Stiffeners");
            m_navMediator = navMediator;
            // RegisterCommands runs before m_eventAggregator and m_dialogService are assigned
            // below.
            RegisterCommands();
            m_eventAggregator = eventAggregator;
            // Removing OnSaveHandler before subscribing means at most one registration of this
            // delegate remains after this pair of calls. On a new instance the Unsubscribe has
            // nothing to remove.
            m_eventAggregator.GetEvent<OnSave>().Unsubscribe(OnSaveHandler);
            m_eventAggregator.GetEvent<OnSave>().Subscribe(OnSaveHandler);
            m_dialogService = dialogService;
            
        }
        /// <summary>
        /// Public selection flag that starts as false. It is a field, so it raises no notification.
        /// </summary>
        public bool m_isStiffenerSelected = false;
        double m_bfout = 0;
        public string m_errmsg;
        string m_propertiesHeader;
        public string PropertiesHeader
        {
            get { return m_propertiesHeader; }
            set
            {
                m_propertiesHeader = value;
                OnPropertyChanged("PropertiesHeader");
            }
        }
        /// <summary>
        /// Backing field for BoThickness. The names differ, so a search for the property name will
        /// not find this field.
        /// </summary>
        double m_Thickness;
        public double BoThickness
        {
            get { return m_Thickness; }
            set
            {
                m_Thickness = value;
                OnPropertyChanged("BoThickness");
            }
        }
        IEventAggregator m_eventAggregator;
        /// <summary>
        /// The property name is lowercase, and the notification string "descriptionTable" must
        /// match it exactly for bindings to update.
        /// </summary>
        public ObservableCollectionExtention<StiffenersModel> descriptionTable
        {
            get { return m_descriptionTable; }
            set
            {
                m_descriptionTable = value;
                OnPropertyChanged("descriptionTable");
            }
        }

        private ObservableCollectionExtention<StiffenersModel> m_descriptionTable;

        /// <summary>
        /// Same pattern as descriptionTable. Replacing the whole collection raises the
        /// notification, while adding or removing items relies on the collection's own change
        /// events.
        /// </summary>
        public ObservableCollectionExtention<StiffenersModel> dummyTablePropertiesDescription
        {
            get { return m_dummyTablePropertiesDescription; }
            set
            {
                m_dummyTablePropertiesDescription = value;
                OnPropertyChanged("dummyTablePropertiesDescription");
            }
        }
        private ObservableCollectionExtention<StiffenersModel> m_dummyTablePropertiesDescription;

        public bool IsScrollBarTrue
        {
            get { return m_IsScrollBarTrue; }
            set
            {
                m_IsScrollBarTrue = value;
                OnPropertyChanged("IsScrollBarTrue");
            }
        }

        bool m_IsScrollBarTrue;

        public bool EnableEditDescription
        {
            get { return m_EnableEditDescription; }
            set
            {
                m_EnableEditDescription = value;
                OnPropertyChanged("EnableEditDescription");
            }
        }
        bool m_EnableEditDescription;

        /// <summary>
        /// This auto-property raises no notification, so assigning a new collection instance does
        /// not refresh bindings that already read the old one. ProjectDescription, PMAStiffColl and
        /// TypeList work the same way.
        /// </summary>
        public ObservableCollectionExtention<StiffenerModelPMA> PMAStiffCollection { get; set; }

        /// <summary>
        /// Maps an int key to an int value. It is not initialized here, so it is null until
        /// something assigns it.
        /// </summary>
        Dictionary<int, int> m_WebStiffenrsUsageInfo;

        /// <summary>
        /// Command fields paired by name: an action and a can-execute command each for inserting
        /// stiffeners, deleting stiffeners and deleting stiffener plates.
        /// </summary>
        BaseCommand m_insertingStiff;
        BaseCommand m_canInsertStiff;
        BaseCommand m_deletingStiff;
        BaseCommand m_deletingStiffPlate;
        BaseCommand m_canDeletingStiff;

        BaseCommand m_canDeletingStiffPlate;

        private bool m_MultistiffenerFieldsVisibility;

        public bool MultistiffenerFieldsVisibility
        {
            get { return m_MultistiffenerFieldsVisibility; }
            set
            {
                m_MultistiffenerFieldsVisibility = value;
                OnPropertyChanged("MultistiffenerFieldsVisibility");
            }
        }
        public ObservableCollection<ComboValues> ProjectDescription { get; set; }

        /// <summary>
        /// Public backing fields for the multi-stiffener selections. Writing them directly skips
        /// OnPropertyChanged.
        /// </summary>
        public ObservableCollection<object> m_SelectedmultiStiffenersFlat;
        public ObservableCollection<object> m_SelectedmultiStiffenersWeb;

        private MultiStiffenerModel m_MultiStiffenerModel;

        /// <summary>
        /// Holds a single MultiStiffenerModel despite the plural property name. The notification
        /// string is "MultiStiffenerCollection", not the field's name.
        /// </summary>
        public MultiStiffenerModel MultiStiffenerCollection
        {
            get { return m_MultiStiffenerModel; }
            set
            {
                m_MultiStiffenerModel = value;
                OnPropertyChanged("MultiStiffenerCollection");
            }
        }
        public ObservableCollection<object> SelectedmultiStiffenersWeb
        {
            get { return m_SelectedmultiStiffenersWeb; }
            set
            {
                m_SelectedmultiStiffenersWeb = value;
                OnPropertyChanged("SelectedmultiStiffenersWeb");
            }
        }
        public ObservableCollection<object> SelectedmultiStiffenersFlat
        {
            get { return m_SelectedmultiStiffenersFlat; }
            set
            {
                m_SelectedmultiStiffenersFlat = value;
                OnPropertyChanged("SelectedmultiStiffenersFlat");
            }
        }
        public bool m_MultistifButtonVisibility;
        public bool MultistifButtonVisibility
        {
            get { return m_MultistifButtonVisibility; }
            set
            {
                m_MultistifButtonVisibility = value;
                OnPropertyChanged("MultistifButtonVisibility");
            }
        }
        /// <summary>
        /// EnablemultiVisibility below reads and writes m_EnablemultiVisibility, not this field.
        /// Setting m_EnableAisibility has no effect on that property.
        /// </summary>
        public bool m_EnableAisibility;
        public bool EnablemultiVisibility
        {
            get { return m_EnablemultiVisibility; }
            set
            {
                m_EnablemultiVisibility = value;
                OnPropertyChanged("EnablemultiVisibility");
            }
        }
        bool m_EnablemultiVisibility;

        private ObservableCollectionExtention<StiffenersModel> m_MultiStiffenersFlatbar;

        /// <summary>
        /// The notification string is "MultistiffenersCollectionFlatBar", which matches the
        /// property name, not the backing field m_MultiStiffenersFlatbar.
        /// </summary>
        public ObservableCollectionExtention<StiffenersModel> MultistiffenersCollectionFlatBar
        {
            get { return m_MultiStiffenersFlatbar; }
            set
            {
                m_MultiStiffenersFlatbar = value;
                OnPropertyChanged("MultistiffenersCollectionFlatBar");
            }
        }
        private ObservableCollectionExtention<StiffenerModelMS> m_MultiStiffenersWebStiffener;

        /// <summary>
        /// Element type is StiffenerModelMS, unlike the flat-bar collection above, which holds
        /// StiffenersModel.
        /// </summary>
        public ObservableCollectionExtention<StiffenerModelMS> MultiStiffenersWeb
        {
            get { return m_MultiStiffenersWebStiffener; }
            set
            {
                m_MultiStiffenersWebStiffener = value;
                OnPropertyChanged("MultiStiffenersWeb");
            }
        }

        public bool CalcVisibility
        {
            get { return m_calcVisibility; }
            set
            {
                m_calcVisibility = value;
                OnPropertyChanged("CalcVisibility");
            }
        }
        public bool DescriptionVisibility
        {
            get { return m_descriptionVisibility; }
            set
            {
                m_descriptionVisibility = value;
                OnPropertyChanged("DescriptionVisibility");
            }
        }
        /// <summary>
        /// The properties panel starts visible, while the other visibility flags declared below
        /// start as false.
        /// </summary>
        bool m_PropertiesVisibility = true;
        public bool PropertiesVisibility
        {
            get { return m_PropertiesVisibility; }
            set
            {
                m_PropertiesVisibility = value;
                OnPropertyChanged("PropertiesVisibility");
            }
        }

        public bool TabVisibility
        {
            get { return m_tabVisibility; }
            set
            {
                m_tabVisibility = value;
                OnPropertyChanged("TabVisibility");
            }
        }
       
        /// <summary>
        /// Starts at the enum's default value. It is passed to the PMAOrientation combo helper as
        /// the current value.
        /// </summary>
        EnumOrientation m_pMAOrientation;
        bool m_pMAGridVisibility;
        bool m_descriptionVisibility;
        bool m_tabVisibility;
        bool m_calcVisibility;
        public bool PMAGridVisibility
        {
            get { return m_pMAGridVisibility; }
            set
            {
                m_pMAGridVisibility = value;
                OnPropertyChanged("PMAGridVisibility");
            }
        }
        /// <summary>
        /// Builds a new list on every read from GetValuesForComboBoxBasedonCondition, passing
        /// m_pMAOrientation and the integer value of EnumOrientation.BOTH. There is no setter and
        /// no stored list, so a view sees new content only when it reads the property again.
        /// </summary>
        public List<KeyValuePair<EnumOrientation, string>> PMAOrientation
        {
            get { return ExtensionMethods.GetValuesForComboBoxBasedonCondition<EnumOrientation>(m_pMAOrientation, (int)EnumOrientation.BOTH); }
        }
        public ObservableCollection<ComboValues> PMAStiffColl { get; set; }
        /// <summary>
        /// Public flag that starts as false. It is a plain field, so setting it raises no
        /// notification.
        /// </summary>
        public bool m_IsPMASaved = false;
        PMA m_pMA;
        private int m_prevStiffIndex;
        /// <summary>
        /// Stores an index as an int. The default is 0, so reading it before any assignment gives
        /// 0, not a "no selection" marker.
        /// </summary>
        public int PreviousStiffenerIndex
        {
            get { return m_prevStiffIndex; }
            set
            {
                m_prevStiffIndex = value;
                OnPropertyChanged("PreviousStiffenerIndex");
            }
        }
        ObservableCollection<object> m_tempStiffCollection;
        public ObservableCollection<object> TempStiffCollection
        {
            get { return m_tempStiffCollection; }
            set
            {
                m_tempStiffCollection = value;
                OnPropertyChanged("TempStiffCollection");
            }
        }

        bool m_actual;
        /// <summary>
        /// The constructor sets this to false through the setter, so a notification is raised even
        /// though false is already the default.
        /// </summary>
        public bool ISActualChecked
        {
            get { return m_actual; }
            set
            {
                m_actual = value;
                OnPropertyChanged("ISActualChecked");
            }
        }
        string m_keypressed;
        /// <summary>
        /// Public list created empty at construction, so readers never see null unless something
        /// assigns null to it later.
        /// </summary>
        public List<DataAttribute<int>> _tempPMAList = new List<DataAttribute<int>>();

        public List<object> SelectedUserDefinedDataitems
        {
            get { return m_selectedUserDefinedDataitems; }
            set
            {
                m_selectedUserDefinedDataitems = value;
                OnPropertyChanged("SelectedUserDefinedDataitems");
            }
        }
        List<object> m_selectedUserDefinedDataitems;
        /// <summary>
        /// Auto-property with no notification and no initializer. It is null until assigned.
        /// </summary>
        public List<object> SetIndexofStiffeners
        {
            get;
            set;
        }
        string m_PrevButton;
        bool m_BitmapEditImage;
        /// <summary>
        /// Typed as object, so any item from the bound grid can be assigned. No cast or check
        /// happens here.
        /// </summary>
        public object StiffenersSelectWhileRemove
        {
            get { return m_stiffenersSelectWhileRemove; }
            set
            {
                m_stiffenersSelectWhileRemove = value;
                OnPropertyChanged("StiffenersSelectWhileRemove");
            }
        }
        object m_stiffenersSelectWhileRemove;
        /// <summary>
        /// Also typed as object and set without validation. The view receives whatever is assigned
        /// through the "HighlightMasterStiffener" notification.
        /// </summary>
        public object HighlightMasterStiffener
        {
            get { return m_highlightMasterStiffener; }
            set
            {
                m_highlightMasterStiffener = value;
                OnPropertyChanged("HighlightMasterStiffener");
            }
        }
        object m_highlightMasterStiffener;
        public bool IsMasterChecked
        {
            get { return m_IsMasterChecked; }
            set
            {
                m_IsMasterChecked = value;
                OnPropertyChanged("IsMasterChecked");
            }
        }

        bool m_IsMasterChecked;
        public bool IsUsrDefChecked
        {
            get { return m_IsUsrDefChecked; }
            set
            {
                m_IsUsrDefChecked = value;
                OnPropertyChanged("IsUsrDefChecked");
            }
        }
        bool m_IsUsrDefChecked;
        public bool IsImportChecked
        {
            get { return m_IsImportChecked; }
            set
            {
                m_IsImportChecked = value;
                OnPropertyChanged("IsImportChecked");
            }
        }
        bool m_IsImportChecked;
        public bool BitmapEditImage
        {
            get { return m_BitmapEditImage; }
            set
            {
                m_BitmapEditImage = value;
                OnPropertyChanged("BitmapEditImage");
            }
        }
        IDialogService m_DialogService;
        IRegionManager m_regionMgr;
        bool m_IsComboVisible;
        ObservableCollection<object> m_SelectedProjectStiffeners;
        /// <summary>
        /// m_Country is the value passed to GetValuesForComboBox in CountryList, while
        /// m_selectedCountry below backs SelectedCountry.
        /// </summary>
        EnumCountry m_Country;
        EnumCountry m_selectedCountry;
        StiffenerProfileType m_StiffenerType;
        /// <summary>
        /// Backing fields for the combo box selections. They hold key/value pairs whose keys are
        /// forwarded to SelectedCountry and SelectedStiffType.
        /// </summary>
        KeyValuePair<EnumCountry, string> m_SelectedObject;
        KeyValuePair<StiffenerProfileType, string> m_SelectedStiffObject;
        string m_selectedType;
        bool m_isResetCollection = false;
        bool m_PropertiesRegionVisibility;
        bool m_MultistiffGrid;
        StiffenersModel m_SelectedStiffener;
        bool m_isSaveClicked = false;
        bool m_isValueChanged;
        bool m_IsProjectGraphicsVisible;
        bool m_UserDefinedGridVisibility;
        ObservableCollectionExtention<StiffenerOutput> m_selectedCollection1;
        ObservableCollectionExtention<StiffenerOutput> m_selectedCollection2;
        ObservableCollectionExtention<StiffenersModel> m_selectedStiffenerCollection;
        ObservableCollectionExtention<StiffenerOutput> m_plateAndCorrosionCollection;
        public IInternalApplicationInterface InternalApplication;

        object m_userconContainerProject;
        object m_userconContainerMaster;
        double m_propertiesRegionWidth = 530;
        StiffenersModel m_bitmapValues;

        IUnityContainer m_unityContainer;
        string m_btnSelected;
        bool m_StiffMode;
        string m_SelectedRadioButton;
        ResourceViewport m_viewport;
        bool m_StiffGraphicsVisibility;
        ObservableCollection<object> m_SelectedMasterStiffeners;
        ObservableCollectionExtention<StiffenersModel> m_projectStiffenerCollection;
        ObservableCollectionExtention<StiffenersModel> m_masterStiffenerCollection;
        string m_sender;
        bool m_IsSaveVisible;
        SqliteDBManager m_SqlDbManager;

        public bool IsComboVisible
        {
            get { return m_IsComboVisible; }
            set
            {
                m_IsComboVisible = value;
                OnPropertyChanged("IsComboVisible");
            }
        }

        /// <summary>
        /// After notifying, the setter records "Project" in m_sender before calling
        /// FetchMaterialType. The call therefore sees the project grid as the latest selection
        /// source.
        /// </summary>
        public ObservableCollection<object> SelectedProjectStiffeners
        {
            get { return m_SelectedProjectStiffeners; }
            set
            {
                m_SelectedProjectStiffeners = value;
                OnPropertyChanged("SelectedProjectStiffeners");
                m_sender = "Project";
                FetchMaterialType();
            }
        }
        /// <summary>
        /// Same sequence as SelectedProjectStiffeners, but m_sender becomes "Master" before
        /// FetchMaterialType runs.
        /// </summary>
        public ObservableCollection<object> SelectedMasterStiffeners
        {
            get { return m_SelectedMasterStiffeners; }
            set
            {
                m_SelectedMasterStiffeners = value;
                OnPropertyChanged("SelectedMasterStiffeners");
                m_sender = "Master";
                FetchMaterialType();
            }
        }
        /// <summary>
        /// Plain store-and-notify. Unlike the project and master selections, it does not set
        /// m_sender or call FetchMaterialType.
        /// </summary>
        public ObservableCollection<object> SelectedWebStiffeners
        {
            get { return m_SelectedWebStiffeners; }
            set
            {
                m_SelectedWebStiffeners = value;
                OnPropertyChanged("SelectedWebStiffeners");
            }
        }
        public ObservableCollection<object> SelectedUserDefinedStiffeners
        {
            get { return m_SelectedUserDefinedStiffeners; }
            set
            {
                m_SelectedUserDefinedStiffeners = value;
                OnPropertyChanged("SelectedUserDefinedStiffeners");
            }
        }
        public ObservableCollection<object> m_SelectedUserDefinedStiffeners;
        public ObservableCollection<object> m_SelectedWebStiffeners;

        public bool m_ReturnVisibility;
        /// <summary>
        /// Rebuilt on every read from GetValuesForComboBox using m_Country, with the NoneCountry
        /// entry removed. That value can still be held in SelectedCountry if it is assigned
        /// directly.
        /// </summary>
        public List<KeyValuePair<EnumCountry, string>> CountryList
        {
            get { return ExtensionMethods.GetValuesForComboBox<EnumCountry>(m_Country).Where(p => p.Key != EnumCountry.NoneCountry).ToList(); }
        }

        public ObservableCollection<string> TypeList
        {
            get; set;
        }
        /// <summary>
        /// Rebuilt on every read. Entries whose display string is null or empty are dropped, so
        /// enum values without a label never appear in the combo.
        /// </summary>
        public List<KeyValuePair<StiffenerProfileType, string>> StiffenerType
        {
            get { return ExtensionMethods.GetValuesForComboBox<StiffenerProfileType>(m_StiffenerType).Where(p => !string.IsNullOrEmpty(p.Value)).ToList(); }
        }

        /// <summary>
        /// The setter raises no notification of its own. It forwards the pair's Key to
        /// SelectedStiffType, which runs ImagePath and announces "SelectedStiffType". A default
        /// pair forwards the enum's default value.
        /// </summary>
        public KeyValuePair<StiffenerProfileType, string> SelectedStiffObject
        {
            get
            {
                return m_SelectedStiffObject;
            }
            set
            {
                m_SelectedStiffObject = value;
                SelectedStiffType = SelectedStiffObject.Key;
            }
        }

        INavigationMediator m_navMediator;
        bool m_BteeVisibility;
        /// <summary>
        /// ImagePath runs before the notification, so anything reacting to "SelectedStiffType" sees
        /// the work ImagePath has already done.
        /// </summary>
        public StiffenerProfileType SelectedStiffType
        {
            get
            {
                return m_StiffenerType;
            }
            set
            {
                m_StiffenerType = value;
                ImagePath();
                OnPropertyChanged("SelectedStiffType");
            }
        }
        /// <summary>
        /// IsComboVisibile runs on every assignment, including an unchanged value, and before the
        /// "SelectedCountry" notification.
        /// </summary>
        public EnumCountry SelectedCountry
        {
            get
            {
                return m_selectedCountry;
            }
            set
            {
                m_selectedCountry = value;
                IsComboVisibile();
                OnPropertyChanged("SelectedCountry");
            }
        }
        /// <summary>
        /// Like SelectedStiffObject, this setter does not notify for itself. It forwards the pair's
        /// Key to SelectedCountry, which triggers IsComboVisibile.
        /// </summary>
        public KeyValuePair<EnumCountry, string> SelectedObject
        {
            get
            {
                return m_SelectedObject;
            }
            set
            {
                m_SelectedObject = value;
                SelectedCountry = SelectedObject.Key;
            }
        }
        /// <summary>
        /// The new type is stored and announced first. m_filterCountry is called only when
        /// m_selectedRow is not null; otherwise the type is kept without any filtering.
        /// </summary>
        public string SelectedType
        {
            get
            {
                return m_selectedType;
            }
            set
            {
                m_selectedType = value;

                OnPropertyChanged("SelectedType");
                if (m_selectedRow != null)
                {
                    m_filterCountry();
                }
            }
        }
        public bool PropertiesRegionVisibility
        {
            get
            {
                return m_PropertiesRegionVisibility;
            }
            set
            {
                m_PropertiesRegionVisibility = value;
                OnPropertyChanged("PropertiesRegionVisibility");
            }
        }
        /// <summary>
        /// Prism DelegateCommand properties with public setters, except ReturnCommand, which can
        /// only be set from inside this class.
        /// </summary>
        public DelegateCommand<object> ItemsMoveCommand { get; set; }

        public DelegateCommand<object> OnLostFocus { get; set; }
        public DelegateCommand<object> ButtonSelectedCommand { get; set; }
        public DelegateCommand<object> ImportCommand { get; set; }
        public DelegateCommand<object> RadioButtonSelection { get; set; }
        public DelegateCommand<object> ReturnCommand { get; private set; }

        ILoggerFacade m_logger;

        public bool IsProjectGraphicsVisible
        {
            get { return m_IsProjectGraphicsVisible; }
            set
            {
                m_IsProjectGraphicsVisible = value;
                OnPropertyChanged("IsProjectGraphicsVisible");
            }
        }
        /// <summary>
        /// Replacing the collection raises "ProjectStiffenerCollection". Item changes rely on the
        /// collection's own events.
        /// </summary>
        public ObservableCollectionExtention<StiffenersModel> ProjectStiffenerCollection
        {
            get { return m_projectStiffenerCollection; }
            set
            {
                m_projectStiffenerCollection = value;
                OnPropertyChanged("ProjectStiffenerCollection");
            }
        }
        public ObservableCollectionExtention<StiffenersModel> MasterStiffenerCollection
        {
            get { return m_masterStiffenerCollection; }
            set
            {
                m_masterStiffenerCollection = value;
                OnPropertyChanged("MasterStiffenerCollection");
            }
        }
        /// <summary>
        /// Message strings kept as fields. Nothing in this part of the class assigns them.
        /// </summary>
        string m_warning;
        string m_duplicateStiffener;
        string m_mandatoryFields;

        public bool ReturnVisibility
        {
            get { return m_ReturnVisibility; }
            set
            {
                m_ReturnVisibility = value;
                OnPropertyChanged("ReturnVisibility");
            }
        }

        CsrsNavigationContext m_currentNavContext;
        IResourceProvider m_ResourceProvider;
        IResourceProvider m_ResourceProviderLabel;
        IResourceProvider m_ResourceProviderError;
    }
}
