#region Namespace Declarations

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Command;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Infragistics.Windows;
#endregion

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// CompartmentViewModel Class
    /// </summary>
    public partial class CompartmentViewModel : BaseViewModel
    {
        #region Members
        private const string CargoTab = "Cargo";
        private const string BallastTab = "Ballast";
        private const string SpacesTab = "Spaces";
        /// <summary>
        /// Field initializers run before the constructor body, so "Root" must already be registered
        /// in the container when this view model is created.
        /// </summary>
        private Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
        private BaseCommand m_InsertingCargo;
        /// <summary>
        /// Member variable for m_InsertingCargo
        /// </summary>
        public BaseCommand InsertingCargo
        {
            get
            {
                return m_InsertingCargo;
            }
        }
        /// <summary>
        /// Integer counterparts of the three tab names above, numbered 0 to 2.
        /// </summary>
        private const int CARGO = 0;
        private const int BALLAST = 1;
        private const int SPACES = 2;
        private Stage2.Common.ViewInterfaces.ISocketServices m_socketServices;         
        /// <summary>
        /// Constructor Method: CompartmentViewModel
        /// </summary>       
        public CompartmentViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer _unityContainer, ILoggerFacade _logger, INavigationMediator navMediator, IDialogService _dialogservice, Stage2.Common.ViewInterfaces.ISocketServices socketService)
            : base(regionManager, eventAggregator)
        {
            // This is assigned before Initialize so the setup steps can already use the socket
            // services.
            m_socketServices = socketService;
            // All commands, choice lists and the collection handler are set up here, so the view
            // model is fully wired once construction returns.
            Initialize();
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Member variable for EditModeEndCommand
        /// </summary>
        public ICommand EditModeEndCommand{get;private set;}
        /// <summary>
        /// Member variable for EditModeStartingCommand
        /// </summary>
        public ICommand EditModeStartingCommand{get;private set;}
        /// <summary>
        /// Member variable for EditModeEndingCommand
        /// </summary>
        public ICommand EditModeEndingCommand{get;private set;}
        public ICommand SelectionChangedCommand{get;private set;}
        private BaseCommand m_InsertingBallast;
        /// <summary>
        /// Member variable for m_InsertingBallast
        /// </summary>
        public BaseCommand InsertingBallast
        {
            get
            {
                return m_InsertingBallast;
            }
        }
        private BaseCommand m_InsertingSpaces;
        /// <summary>
        /// Member variable for m_InsertingSpaces
        /// </summary>
        public BaseCommand InsertingSpaces
        {
            get
            {
                return m_InsertingSpaces;
            }
        }
        private Csrs.DataModel.Entities.CompartmentInformationModel m_compartmentInformationModel;
        /// <summary>
        /// Member Variable or the property for the property  CompartmentInformationModel
        /// </summary>
        public Csrs.DataModel.Entities.CompartmentInformationModel CompartmentInformationModel
        {
            get { return m_compartmentInformationModel; }
            // This setter raises no change notification, so bindings only pick up a new model when
            // something else refreshes them.
            set { m_compartmentInformationModel = value; }
        }      
        private ObservableCollectionExtention<Cargos> iDList;
        /// <summary>
        /// ID(Cargo) list
        /// </summary>
        public ObservableCollectionExtention<Cargos> IDList
        {        
            get
            {
                return iDList;
            }
            set
            {
                iDList = value;
                // Raising the change here lets a replaced ID list reach bound combo boxes.
                OnPropertyChanged("IDList");
            }
        }      
        private ObservableCollectionExtention<CompartmentInformation> m_compartmentCollection;
        /// <summary>
        /// Member Variable or the property for the property  CompartmentCollection
        /// </summary>
        public ObservableCollectionExtention<CompartmentInformation> CompartmentCollection
        {
            get { return m_compartmentCollection; }
            // This setter raises no change notification and does not move the CollectionChanged
            // handler added in Initialize. A replacement collection therefore goes unseen by the
            // view and by CompInfoColl_CollectionChanged.
            set { m_compartmentCollection = value; }
        }      
        private PrincipleParticularsModel m_PrincipleParticularsModel;
        private string m_executeCommName;
        /// <summary>
        /// Member Variable or the property for the property  ExecuteCommandName
        /// </summary>
        public string ExecuteCommandName
        {
            get { return m_executeCommName; }
            set
            {
                m_executeCommName = value;
                // Raised so the view can react to the command name chosen by the last grid action.
                OnPropertyChanged("ExecuteCommandName");
            }
        }       
        private BaseCommand m_insertingCommand;
        private BaseCommand m_insertedCommand;
        private BaseCommand m_deletedCommand;
        private BaseCommand m_deletingCommand;
        private BaseCommand m_canDeletingCommand;
        /// <summary>
        /// Member variable for m_insertingCommand
        /// </summary>
        public BaseCommand InsertingFS
        {
            get
            {
                return m_insertingCommand;
            }
        }
        /// <summary>
        /// Member variable for m_insertedCommand
        /// </summary>
        public BaseCommand InsertedFS
        {
            get
            {
                return m_insertedCommand;
            }
        }
        /// <summary>
        /// Member variable for m_deletedCommand
        /// </summary>
        public BaseCommand DeletedFS
        {
            get
            {
                return m_deletedCommand;
            }
        }
        /// <summary>
        /// Member variable for m_deletingCommand
        /// </summary>
        public BaseCommand DeletingFS
        {
            get
            {
                return m_deletingCommand;
            }
        }
        /// <summary>
        /// Member variable for m_canDeletingCommand
        /// </summary>
        public BaseCommand CanDeleteFS
        {
            get
            {
                return m_canDeletingCommand;
            }
        }
        /// <summary>
        /// Member variable for CellValueCmpCommand
        /// </summary>
        public BaseCommand CellValueCmpCommand { get; set; }
        /// <summary>
        /// Member variable for CompartTypeList
        /// </summary>
        public ObservableCollection<KeyValuePair<Compartmenttype, string>> CompartTypeList { get; set; }
        private int m_selectedHeader;
        /// <summary>
        /// Member Variable or the property for the property  SelectedHeader
        /// </summary>
        public int SelectedHeader
        {
            get { return m_selectedHeader; }
            // Every assignment, even of the same value, clears and refills BallastTypeList and
            // then reapplies the ballast type. BallastTypeList must already exist before the first
            // assignment.
            set
            {
                m_selectedHeader = value;
                BallastTypeList.Clear();
                BallastTypes();
                // The list is rebuilt before SetBallastType runs and before the change is raised,
                // so bindings see the refreshed choices.
                SetBallastType();
                OnPropertyChanged("SelectedHeader");
            }
        }
        /// <summary>
        /// Member variable for CompartmentPostion
        /// </summary>
        public List<KeyValuePair<CompartmentPosition, string>> CompartmentPostion { get; set; }
        /// <summary>
        /// Member variable for CompartmentTankTypeList
        /// </summary>
        public List<KeyValuePair<CompartmentTankType, string>> CompartmentTankTypeList { get; set; }
        /// <summary>
        /// Member variable for ConnectedCompartmentList
        /// </summary>
        public ObservableCollection<CompartmentInformation> ConnectedCompartmentList { get; set; }
        /// <summary>
        /// Member variable for ContentTypeList
        /// </summary>
        public ObservableCollection<KeyValuePair<Contenttype, string>> ContentTypeList { get; set; }
        private BulkheadFrameTableModel m_bulkheadFrameTableModel;
        /// <summary>
        /// Member Variable or the property for the property  BulkheadFrameTableModel
        /// </summary>
        public BulkheadFrameTableModel BulkheadFrameTableModel
        {
            get { return m_bulkheadFrameTableModel; }
            set { m_bulkheadFrameTableModel = value; }
        }
        private CompartmentInformation m_SelectedComp;
        public List<KeyValuePair<BWEMethodType, string>> BMInputTypeList
        {
            get
            {
                // This value only supplies the receiver for the extension call. Each get builds a
                // new list covering the BWEMethodType values.
                BWEMethodType wayOfCost = BWEMethodType.PLATING_NEWMIST;
                return wayOfCost.GetValuesForComboBox<BWEMethodType>();
            }
        }        
        private bool m_bStartFrame;
        private bool m_bEndFrame;
        private ObservableCollection<object> m_selectedGridRows;
        #endregion
        #region MVVM Methods

        /// <summary>
        /// Initialize Method
        /// </summary> 
        private void Initialize()
        {            
            LoadCompartments();
            ButtonCommandInProperty();
            // The order is needed: the calls above must leave CompartmentCollection set, or the
            // subscription below throws.
            m_strHeaderName = "Compartment Information";
            CompartmentCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(CompInfoColl_CollectionChanged);
        }        
        #endregion
    }
}
