/*
 * Backs the FE model tree and the group tree. The constructor takes its services from dependency
 * injection and subscribes to Prism events for home, project saved, tree focus, group selection,
 * group import, model import and project mode. It then builds the command objects, pairing each
 * execute handler with its can-execute handler where one is given, and hooks the socket message
 * and error events. Next it prepares regions, the default section map, the tree nodes and the
 * selection, and registers this instance with the group tree sync object taken from the container.
 * The properties raise change notifications so bound views refresh.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.Common.Services;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class ModelTreeViewModel : BaseViewModel, IGroupTreeService, IGroupTreeSync
    {
        #region Private Members

        private INavigationMediator m_navMediator;
        private IAddModelSharedService m_AddModelSharedService;

        private object _view;
        private IEventAggregator m_eventAggregator;
        private FolderModel m_fafolder;

        /// <summary>
        /// Starts as null. The ProjectEvent handler sets it to an empty string only when the
        /// project mode is None, and does so before InvalidModelChecker runs.
        /// </summary>
        private String m_strInvalidModel = null;
        private List<FEDataModel> m_invalidModel;
        private bool m_callForImport = false;
        /// <summary>
        /// Each entry pairs a string with five boolean flags. The list is created at declaration,
        /// so it is never null when the instance is first used.
        /// </summary>
        private List<Tuple<string, bool, bool, bool, bool, bool>> allSectionsTuples = new List<Tuple<string, bool, bool, bool, bool, bool>>();
        private bool m_selectGroupTree = false;
        private GroupNodeModel currentGroup = null;

        List<GroupNodeModel> m_QueryGroupsElement = new List<GroupNodeModel>();

        private IDialogService m_dialogService;
        private string m_popupLabel;
        private string m_popupHeader;


        private bool m_importGroupInProcess = false;
        private StringBuilder m_importGroupNames;

        /// <summary>
        /// Keyed by a ship type and hull type pair, with a list of strings for each key. Field
        /// initializers run before the constructor body, so this dictionary already exists when
        /// PopulateGroupTreeDefaultSectionsMap is called.
        /// </summary>
        private Dictionary<Tuple<ShipType, HullType>, List<string>> GroupTree_DefaultSectionsMap = new Dictionary<Tuple<ShipType, HullType>, List<string>>();
        private bool m_AddOpenDefs;
        /// <summary>
        /// Created at declaration, so bindings to it see an empty collection rather than null.
        /// </summary>
        private ObservableCollection<StrengthFMSubStructure> m_OpeningDefs = new ObservableCollection<StrengthFMSubStructure>();

        private bool isMultiSelection = false; //For Multi selection
        private List<Stiffener_MappingModel> lstForDbUpdate = new List<Stiffener_MappingModel>();

        private ISocketServices m_SocketComm;
        private IUnityContainer m_UnityContainer;
        private ObservableCollection<FEModel> m_FeModels;
        private string nameBeforeEdit;
        private bool m_isAddGroup;
        private ObservableCollection<FatigueFMSubStructure> m_Structures;
        private ObservableCollection<FatigueHotSpotDefinition> m_hotSpots;
        private string fmStructureName;
        private bool m_IsAddNewOpen;
        private int m_selectedTab;
        private StrengthFMSubStructure m_SelectedOpening;
        private ObservableCollection<GroupNodeModel> m_SelectedGroups;
        private object toTreeSelectedNodes;
        private ObservableCollection<ModelGroupData> m_GroupTreeNode;
        private string m_ActiveModelRename;
        private string m_ActiveGroupRename;
        private string fmStructureNameError;
        private FEDataModel ModelToBeDeleted;
        private string m_calcmsg;
        private string m_filename;
        /// <summary>
        /// Created at declaration, like the group tree data below, so both start as empty, non-null
        /// collections.
        /// </summary>
        private ObservableCollection<object> fromTreeSelectedNodes = new ObservableCollection<object>();
        private ObservableCollection<GroupNodeModel> m_GroupTreeData = new ObservableCollection<GroupNodeModel>();

        #endregion

        #region Constructor

        /// <summary>
        /// Step order matters here: commands are built before InitializeRegions, and SelectedGroups
        /// is created before its CollectionChanged handler is attached and before
        /// InitializeTreeNodes and InitializeSelection run.
        /// </summary>
        public ModelTreeViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer, ISocketServices socketComm, INavigationMediator navigationMediator, IAddModelSharedService addModelSharedService, IDialogService dialogService) :
            base(regionManager, eventAggregator)
        {
            m_AddModelSharedService = addModelSharedService;

            m_UnityContainer = unityContainer;


            m_navMediator = navigationMediator;
            m_eventAggregator = eventAggregator;

            m_dialogService = dialogService;

            // The payload is ignored, so every HomeEvent empties FeModels whatever it carries.
            eventAggregator.GetEvent<HomeEvent>().Subscribe((args) => { FeModels.Clear(); });
            // ThreadOption.UIThread runs OnProjectSaved on the UI thread. The other subscriptions
            // here pass no thread option, so Prism calls them on the publisher's thread.
            m_eventAggregator.GetEvent<ProjectSavedEvent>().Subscribe(OnProjectSaved, ThreadOption.UIThread);
            m_eventAggregator.GetEvent<FocusTreeEvent>().Subscribe(SetActiveTab);
            m_eventAggregator.GetEvent<GroupTreeSelectionEvent>().Subscribe(ClearGroupTreeSelection);
            m_eventAggregator.GetEvent<GroupsImportedEvent>().Subscribe(GroupsImported);
            m_eventAggregator.GetEvent<ModelImportedEvent>().Subscribe(ModelImported);

            #region Register Command events
            // With Prism's DelegateCommand, the can-execute delegate decides whether bound
            // controls are enabled. It is asked again only when the command raises
            // CanExecuteChanged.
            AddModelCommand = new DelegateCommand<object>(AddModelCommand_Execute, AddModelCommand_CanExecute);
            DeleteModelCommand = new DelegateCommand<FEDataModel>(DeleteModelCommand_Execute, DeleteModelCommand_CanExecute);
            ImportModelCommand = new DelegateCommand<FEDataModel>(ImportModelCommand_Execute, ImportModelCommand_CanExecute);
            // No can-execute delegate is given, so Prism treats this command as always executable.
            OpenFolderCommand = new DelegateCommand<FEDataModel>(OpenFolderCommand_Execute);
            NewFolderCommand = new DelegateCommand<object>(NewFolderCommand_Execute, NewFolderCommand_CanExecute);
            // Tree-node commands take a GroupNodeModel parameter, and the current-group commands
            // below take a GroupModel. A binding that passes another type does not match the
            // command's parameter type.
            DeleteCommand = new CSRSDelegateCommand<GroupNodeModel>(DeleteCommand_Execute, DeleteCommand_CanExecute);
            NewGroupCommand = new DelegateCommand<object>(NewGroupCommand_Execute, NewGroupCommand_CanExecute);

            AddGroupTankSearchCommand = new CSRSDelegateCommand<GroupNodeModel>(AddGroupTankSearchCommand_Execute, AddGroupTankSearchCommand_CanExecute);

            AddToCurrentGroupCommand = new CSRSDelegateCommand<GroupModel>(AddToCurrentGroupCommand_Execute, AddToCurrentGroupCommand_CanExecute);
            RemoveFromCurrentCommand = new CSRSDelegateCommand<GroupModel>(RemoveFromCurrentCommand_Execute, RemoveFromCurrentCommand_CanExecute);
            ReplaceCurrentCommand = new CSRSDelegateCommand<GroupModel>(ReplaceCurrentCommand_Execute, ReplaceCurrentCommand_CanExecute);

            // Unlike the others, this command and OKOpenDefCommand take no parameter.
            ShowFullModelCommand = new CSRSDelegateCommand(ShowFullModelCommand_Execute, ShowFullModelCommand_CanExecute);
            ShowElementsCommand = new DelegateCommand<GroupModel>(ShowElementsCommand_Execute, ShowElementsCommand_CanExecute);

            EnteringEditModeCommand = new DelegateCommand<object>(EnteringEditModeCommand_Execute, EnteringEditModeCommand_CanExecute);
            ExitingEditModeCommand = new DelegateCommand<object>(ExitingEditModeCommand_Execute, ExitingEditModeCommand_CanExecute);

            ModelEnteringEditModeCommand = new DelegateCommand<object>(ModelEnteringEditModeCommand_Execute, ModelEnteringEditModeCommand_CanExecute);
            ModelExitingEditModeCommand = new DelegateCommand<object>(ModelExitingEditModeCommand_Execute, ModelExitingEditModeCommand_CanExecute);

            MultiSelectKeyDownCommand = new DelegateCommand<object>(MultiSelectKeyDownCommand_Execute, MultiSelectKeyDownCommand_CanExecute);
            MultiSelectKeyUpCommand = new DelegateCommand<object>(MultiSelectKeyUpCommand_Execute, MultiSelectKeyUpCommand_CanExecute);

            ImportGroupsCommand = new CSRSDelegateCommand<GroupNodeModel>(ImportGroupsCommand_Execute, ImportGroupsCommand_CanExecute);

            RenameCommand = new CSRSDelegateCommand<GroupNodeModel>(RenameCommand_Execute, RenameCommand_CanExecute);
            RenameModelCommand = new DelegateCommand<FEDataModel>(RenameModelCommand_Execute, RenameModelCommand_CanExecute);

            CreateSectionCommand = new CSRSDelegateCommand<FolderModel>(CreateSectionCommand_Execute, CreateSectionCommand_CanExecute);
            CreateDefaultSectionsCommand = new DelegateCommand<FolderModel>(CreateDefaultSectionsCommand_Execute, CreateDefaultSectionsCommand_CanExecute);
            ImportSectionsCommand = new DelegateCommand<FolderModel>(ImportSectionsCommand_Execute, ImportSectionsCommand_CanExecute);

            ImportElementsCommand = new CSRSDelegateCommand<GroupModel>(ImportElementsCommand_Execute, ImportElementsCommand_CanExecute);
            CreateCommand = new DelegateCommand<ScreeningFolderModel>(CreateCommand_Execute, CreateCommand_CanExecute);
            // The handler names differ from the command names: EvaluateCommand runs
            // OnEvaluateScreening, gated by CanEvaluateScreening. EvaluateAllCommand works on a
            // whole ScreeningFolderModel.
            EvaluateCommand = new CSRSDelegateCommand<GroupNodeModel>(OnEvaluateScreening, CanEvaluateScreening);
            EvaluateAllCommand = new CSRSDelegateCommand<ScreeningFolderModel>(OnEvaluateAll, CanEvaluateAll);
            CreateColumnCommand = new CSRSDelegateCommand<ColumnBucklingFolderModel>(CreateColumnCommand_Execute, CreateColumnCommand_CanExecute);
            EvaluateColumnCommand = new CSRSDelegateCommand<ColumnBucklingNodeModel>(EvaluateColumnCommand_Execute, EvaluateColumnCommand_CanExecute);
            EvaluateAllColumnsCommand = new CSRSDelegateCommand<ColumnBucklingFolderModel>(EvaluateAllColumnsCommand_Execute, EvaluateAllColumnsCommand_CanExecute);

            ImportOpeningCommand = new CSRSDelegateCommand<ScreeningFolderModel>(ImportOpeningCommand_Execute, ImportOpeningCommand_CanExecute);
            OKOpenDefCommand = new CSRSDelegateCommand(OnOkOpenDef, CanOkOpenDef);
            // Has no can-execute delegate, so cancel is always available, while OK is gated by
            // CanOkOpenDef.
            CancelOpenDefCommand = new DelegateCommand<ScreeningFolderModel>(OnCancelOpenDef);


            // Routes every selection change made by the user to SelectionChangedByUser, with no
            // can-execute check.
            SelectionChanged = new DelegateCommand<object>(SelectionChangedByUser);

            // These two add commands and the remove command that follows form a set acting on a
            // GroupModel parameter.
            AddToInnerBottomCommand = new CSRSDelegateCommand<GroupModel>(AddToInnerBottomCommand_Execute, AddToInnerBottomCommand_CanExecute);
            AddToHopperSlantLowerStoolPlateCommand = new CSRSDelegateCommand<GroupModel>(AddToHopperSlantLowerStoolPlateCommand_Execute, AddToHopperSlantLowerStoolPlateCommand_CanExecute);
            RemoveFromINBorHSPLowerSTPCommand = new CSRSDelegateCommand<GroupModel>(RemoveFromINBorHSPLowerSTPCommand_Execute, RemoveFromINBorHSPLowerSTPCommand_CanExecute);

            #endregion

            // Runs after every command is created, so the commands already exist when the region
            // setup runs.
            InitializeRegions();
            PopulateGroupTreeDefaultSectionsMap();                                    //Loads Group-Section Default Configuration
            // A fresh collection is assigned on each construction, so any earlier tree data held
            // by this property is replaced.
            GroupTreeNode = new ObservableCollection<ModelGroupData>();

            #region Register Socket Communication
            m_SocketComm = socketComm;
            // Both handlers are attached to the injected socket service. They are attached once
            // per instance, so each constructed view model gets its own message and error
            // callbacks.
            m_SocketComm.MessageReceived += new EventHandler<MessageEventArgs>(m_SocketComm_MessageReceived);
            m_SocketComm.ErrorDetected += new EventHandler<MessageEventArgs>(m_SocketComm_ErrorDetected);
            #endregion

            #region Register Events

            // The collection must exist before the next line attaches CollectionChanged. If
            // SelectedGroups is later replaced, the handler stays on this first instance only.
            SelectedGroups = new ObservableCollection<GroupNodeModel>();
            this.SelectedGroups.CollectionChanged += this.SelectedGroups_CollectionChanged;
            // Runs after SelectedGroups is set up, so tree initialization and selection
            // initialization can rely on a non-null selection collection.
            InitializeTreeNodes();
            InitializeSelection();

            #endregion
            (CsrsFrameworkHelper.ResolveContainerObject<IGroupsTreeSync>("GroupsTanksSync")).InitializeGroupTree(this);      //Registers Current object to ensure Group Tree Class contains and refer to this class object

            // A static call on the rule engine wrapper utilities, made on every construction of
            // this view model.
            TORNENO.RuleEngineWrapper.Utils.Utilities.SetLogCallBack();

            // A static delegate slot, so the most recently constructed instance's
            // DisableInvalidModel is the one other code reaches through ApplicationStateService.
            ApplicationStateService.DisableInValidModelFolder = new Action<object>(DisableInvalidModel);
            // Invalid-model state is rechecked on every ProjectEvent. Only a mode of None clears
            // the stored invalid model string first.
            eventAggregator.GetEvent<ProjectEvent>().Subscribe((args) =>
            {
                //code to reset invalid models to empty
                if (args == ShipModeTypes.None)
                    m_strInvalidModel = String.Empty;
                // Runs for every project mode, including None right after the reset above.
                InvalidModelChecker();
            });

        }

        #endregion

        #region Properties

        /// <summary>
        /// Every setter here raises PropertyChanged unconditionally, even when the new value equals
        /// the old one. Each setter passes its property name as a literal string, which must match
        /// the property name exactly for bindings to update.
        /// </summary>
        public GroupNodeModel CurrentGroup
        {
            get { return currentGroup; }
            set { currentGroup = value; RaisePropertyChanged("CurrentGroup"); }
        }

        /// <summary>
        /// Text for the popup body, paired with PopupHeader for the popup title, both exposed for
        /// binding.
        /// </summary>
        public String PopupLabel
        {
            get { return m_popupLabel; }
            set { m_popupLabel = value; RaisePropertyChanged("PopupLabel"); }
        }

        public String PopupHeader
        {
            get { return m_popupHeader; }
            set { m_popupHeader = value; RaisePropertyChanged("PopupHeader"); }
        }
        /// <summary>
        /// Backing field m_AddOpenDefs defaults to false until a caller sets it.
        /// </summary>
        public bool AddOpenDefs
        {
            get { return m_AddOpenDefs; }
            set { m_AddOpenDefs = value; RaisePropertyChanged("AddOpenDefs"); }
        }

        #endregion
    }
}
