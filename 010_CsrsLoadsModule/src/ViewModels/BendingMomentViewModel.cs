/*
 * Drives the bending moment input screen: tab 0 edits permissible bending moment rows, tab 1 shows
 * the total bending moment per frame, and tab 2 edits maximum still-water bending moment rows, all
 * held in the shared project model that ProjectModel resolves. Cell edits reach
 * Item_PropertyChanged or SWBMForUS_ItemChanged, which validate the row, ask the rule engine
 * through m_ruleManager.LoadsInfo to recalculate, then rebuild the chart point collections and the
 * TBMItems wrappers from the model's totals. The constructor only prepares empty collections;
 * Initialize supplies the rule manager, model references, grid commands and the column-to-chart
 * delegate map, so it has to run before any handler or command fires. Grid insert and delete
 * commands record whether blank-field errors exist, and the follow-up revalidation uses that to
 * decide whether CheckValidation is on. Leaving the screen detaches the row handlers and drops
 * empty rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.RuleEngine;
using Csrs.Common;
using Csrs.Common.Constants;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class BendingMomentViewModel : BaseViewModel
    {
        #region "Declaration"
        /// <summary>
        /// Signature of the six permissible chart builders, so they can be stored in m_ChartLoading
        /// and called by column name.
        /// </summary>
        private delegate void LoadscenarioDelegate(PropertyChangedEventArgs e);
        /// <summary>
        /// Maps a PermissibleBM column name such as "MswHog" to the builder that redraws that
        /// column's chart series; Initialize replaces this empty map with the filled one.
        /// </summary>
        private Dictionary<string, LoadscenarioDelegate> m_ChartLoading = new Dictionary<string, LoadscenarioDelegate>();
        private LoadscenarioDelegate m_MswHogDelegate;
        private LoadscenarioDelegate m_MswSagDelegate;
        private LoadscenarioDelegate m_MswPHogDelegate;
        private LoadscenarioDelegate m_MswPSagDelegate;
        private LoadscenarioDelegate m_MswFHogDelegate;
        private LoadscenarioDelegate m_MswFSagDelegate;
        /// <summary>
        /// Which set of rows is being edited; it selects the PSWBM and TBM_CO entries everywhere
        /// and chooses between the envelope-curve and midship calculations.
        /// </summary>
        private BMInputType m_inputType;
        private EnumDesignLoadScenario m_loadscenerio;
        private IRuleManager m_ruleManager;
        private IUnityContainer m_unityContainer;
        private ILoggerFacade m_logger;
        private ObservableCollectionExtention<PermissibleBM> m_permissible;

        private BaseCommand m_insertingCommand;
        private BaseCommand m_deletingCommand;
        private BaseCommand m_deletedCommand;
        private BaseCommand m_canDeleteCommand;
        private BaseCommand m_canInsertCommand;
        private BaseCommand m_InsertedCommand;
        /// <summary>
        /// Name of the grid command under way; while it is "Paste" the item handlers skip their
        /// per-cell work, and the ExecutingCommand setter catches up once when it is cleared.
        /// </summary>
        private string m_executingCommandName;
        private ObservableCollection<TotalBMWrapper> m_TBMItems;
        /// <summary>
        /// Scratch lists that CheckAndRemoveEmptyRows fills with rows whose every field is empty
        /// before it removes them from the model.
        /// </summary>
        private ObservableCollectionExtention<PermissibleBM> m_envColl;
        private ObservableCollectionExtention<MaxSWBMForUS> m_sWBM;
        private int m_selectedTabIndex;
        private ShipType m_shipType;

        /// <summary>
        /// m_checknullerrEc records, at insert or delete on tab 0, whether envelope-curve
        /// blank-field errors exist; SetInputType reads it for SlackTank and m_checknullerrMs for
        /// the other types to choose whether CheckValidation is on during revalidation.
        /// </summary>
        private bool m_checknullerrEc;
        private bool m_checknullerrMs;

        /// <summary>
        /// Same kind of flag for tab 2, taken from the Max SWBM blank-field messages and read by
        /// ExecuteDeleted and ExecutedInserted.
        /// </summary>
        private bool m_checknullerr;
        private bool m_isPermissibleTabSelected;

        private ObservableCollectionExtention<CsrsChartModel> m_MswHPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MswSPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MswPHPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MswPSPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MswFHPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MswFSPoints;

        private ObservableCollectionExtention<CsrsChartModel> m_MswHTBMPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MwvHTBMPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MTotalHPoints;

        private ObservableCollectionExtention<CsrsChartModel> m_MswSTBMPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MwvSTBMPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MTotalSPoints;

        private ObservableCollectionExtention<CsrsChartModel> m_MswSSWBM;

        /// <summary>
        /// Last frame number of the frame table: the last spacing's EndFrame, or its StartFrame
        /// when EndFrame has no value. Used as the upper bound when a row's FrameNo is checked
        /// before a recalculation.
        /// </summary>
        private NDataAttribute<int> m_checkFrameNumber;
        private IResourceProvider m_ResourceProvider;
        #endregion

        #region "Constructor"
       
        /// <summary>
        /// Only resources, collections and the error-list subscription are set up here.
        /// ProjectModel is already read, because InitializeCollections creates the model's missing
        /// dictionaries; everything else waits for Initialize.
        /// </summary>
        public BendingMomentViewModel(
            IRegionManager regionManager,
            IEventAggregator eventAggregator,
            IUnityContainer unityContainer,
            ILoggerFacade _logger) : base(regionManager, eventAggregator)
        {
            m_unityContainer = unityContainer;
            m_logger = _logger;

            SetLocalizeAttributeResource("Csrs.Resources.BendingMoment");
            InitializeCollections();
            // false subscribes to error-list changes without raising the count notice yet.
            SetRegisterInfoEvent(false);
            
            ModelManager.IsAssessmentRunBtnEnabled = true;
        }
        #endregion

        #region "Properties declaration"

        /// <summary>
        /// Set by Initialize to the shared singletons and the project model; they stay null until
        /// then.
        /// </summary>
        public PrincipleParticularsModel PPModel
        {
            get; set;
        }
        public FrameTableModel FMModel
        {
            get; set;
        }
        public BendingMomentModel BMModel
        {
            get; set;
        }
        public TotalBMOutput TotalBMModel
        {
            get; set;
        }

        public ShipType ShipType
        {
            get { return m_shipType; }
            set { m_shipType = value; }
        }

        /// <summary>
        /// Same dictionary as ProjectModel.PSWBM after Initialize. ConfirmNavigationRequest walks
        /// the model's keys but looks the lists up here, so both must stay the same object.
        /// </summary>
        public ObservableDictionary<BMInputType, ObservableCollectionExtention<PermissibleBM>> PSWBM
        {
            get;set;
        }
        public ObservableCollectionExtention<PermissibleBM> Permissible
        {
            // The row list the permissible grid binds to. It is the model's own list for
            // m_inputType, not a copy, so a row added here is added to the project.
            get { return m_permissible; }
            set
            {
                m_permissible = value;
                RaisePropertyChanged("Permissible");
            }
        }
        public BMInputType InputType
        {
            get { return m_inputType; }
            set
            {
                // SetInputType runs before the notice, so the rows for the new type are already
                // bound when the view reacts.
                m_inputType = value;
                SetInputType();
                RaisePropertyChanged("InputType");
                
            }
        }

        public ObservableCollection<TotalBMWrapper> TBMItems
        {
            get { return m_TBMItems; }
            set
            {
                m_TBMItems = value;
                RaisePropertyChanged("TBMItems");
            }
        }

        public EnumDesignLoadScenario LoadScenario
        {
            get { return m_loadscenerio; }
            set
            {
                // Only a real change rebuilds totals through CheckInputTypeOnLoad; the notice is
                // raised either way.
                if (value != m_loadscenerio)
                {
                    m_loadscenerio = value;
                    CheckInputTypeOnLoad();
                }
                RaisePropertyChanged("LoadScenario");
            }
        }

        public int SelectedTabIndex
        {
            get { return m_selectedTabIndex; }
            set 
            {
                m_selectedTabIndex = value;
                // Tab 1 recalculates as on load. Tab 2 runs the XL ratio calculation, then makes
                // sure a row exists and its handler is attached. Tab 0 only stores the index.
                if (m_selectedTabIndex == 1)
                    CheckInputTypeOnLoad();
                if (m_selectedTabIndex == 2)
                {
                    LoadSWBM();
                    AddSWBMEmptyRow();
                }
                RaisePropertyChanged("SelectedTabIndex"); 
            }
        }

        #region "CRUD command"
        public BaseCommand InsertingCommand
        {
            get { return m_insertingCommand; }
        }
        public BaseCommand DeletingCommand
        {
            get { return m_deletingCommand; }
        }
        public BaseCommand DeletedCommand
        {
            get { return m_deletedCommand; }
        }
        public BaseCommand CanInsertCommand
        {
            get { return m_canInsertCommand; }
        }
        public BaseCommand InsertedCommand
        {
            get { return m_InsertedCommand; }
        }
        public BaseCommand CanDeleteCommand
        {
            get { return m_canDeleteCommand; }
        }
        

        public string ExecutingCommand
        {
            get { return m_executingCommandName; }
            set
            {
                // The old name is checked before it is overwritten. When a "Paste" ends (value
                // null), the totals skipped during the paste are recalculated once, and on tab 2
                // the Max SWBM chart is redrawn. Clearing the name after any other command does
                // nothing extra.
                if (value == null && String.CompareOrdinal(m_executingCommandName, "Paste") == 0)
                {
                    LoadTotalBendingMoment();
                    CreateTBMItems();
                }
                if (value == null && String.CompareOrdinal(m_executingCommandName, "Paste") == 0 && m_selectedTabIndex == 2)
                    MswSagSWBMPoints(null);
                m_executingCommandName = value;

            }
        }

        #endregion

        /* TMB Msw Chart Points */
        public ObservableCollectionExtention<CsrsChartModel> MswHPoints
        {
            // Permissible chart series, one per Msw column; each is cleared and refilled by its
            // builder in m_ChartLoading.
            get { return m_MswHPoints; }
            set
            {
                m_MswHPoints = value;
                RaisePropertyChanged("MswHPoints");
            }
        }

        public ObservableCollectionExtention<CsrsChartModel> MswSPoints
        {
            get { return m_MswSPoints; }
            set
            {
                m_MswSPoints = value;
                RaisePropertyChanged("MswSPoints");
            }
        }

        public ObservableCollectionExtention<CsrsChartModel> MswPHPoints
        {
            get { return m_MswPHPoints; }
            set
            {
                m_MswPHPoints = value;
                RaisePropertyChanged("MswPHPoints");
            }
        }

        public ObservableCollectionExtention<CsrsChartModel> MswPSPoints
        {
            get { return m_MswPSPoints; }
            set
            {
                m_MswPSPoints = value;
                RaisePropertyChanged("MswPSPoints");
            }
        }

        public ObservableCollectionExtention<CsrsChartModel> MswFHPoints
        {
            get { return m_MswFHPoints; }
            set
            {
                m_MswFHPoints = value;
                RaisePropertyChanged("MswFHPoints");
            }
        }

        public ObservableCollectionExtention<CsrsChartModel> MswFSPoints
        {
            get { return m_MswFSPoints; }
            set
            {
                m_MswFSPoints = value;
                RaisePropertyChanged("MswFSPoints");
            }
        }

        public ObservableCollectionExtention<CsrsChartModel> MswHTBMPoints
        {
            // Msw, Mwv and MTotal hog series, filled by CreateTBMItems for the chosen
            // LoadScenario; the three sag series below follow the same rule.
            get { return m_MswHTBMPoints; }
            set
            {
                m_MswHTBMPoints = value;
                RaisePropertyChanged("MswHTBMPoints");
            }
        }

        public ObservableCollectionExtention<CsrsChartModel> MwvHTBMPoints
        {
            get { return m_MwvHTBMPoints; }
            set
            {
                m_MwvHTBMPoints = value;
                RaisePropertyChanged("MwvHTBMPoints");
            }
        }

        public ObservableCollectionExtention<CsrsChartModel> MTotalHPoints
        {
            get { return m_MTotalHPoints; }
            set
            {
                m_MTotalHPoints = value;
                RaisePropertyChanged("MTotalHPoints");
            }
        }

        public ObservableCollectionExtention<CsrsChartModel> MswSTBMPoints
        {
            get { return m_MswSTBMPoints; }
            set
            {
                m_MswSTBMPoints = value;
                RaisePropertyChanged("MswSTBMPoints");
            }
        }

        public ObservableCollectionExtention<CsrsChartModel> MwvSTBMPoints
        {
            get { return m_MwvSTBMPoints; }
            set
            {
                m_MwvSTBMPoints = value;
                RaisePropertyChanged("MwvSTBMPoints");
            }
        }

        public ObservableCollectionExtention<CsrsChartModel> MTotalSPoints
        {
            get { return m_MTotalSPoints; }
            set
            {
                m_MTotalSPoints = value;
                RaisePropertyChanged("MTotalSPoints");
            }
        }

        public ObservableCollectionExtention<CsrsChartModel> MswSSWBMPoints
        {
            // Chart series of tab 2, refilled only by MswSagSWBMPoints.
            get { return m_MswSSWBM; }
            set
            {
                m_MswSSWBM = value;
                RaisePropertyChanged("MswSSWBMPoints");
            }
        }

        public bool IsPermissibleTabSelected
        {
            get { return m_isPermissibleTabSelected; }
            set { m_isPermissibleTabSelected = value; RaisePropertyChanged("IsPermissibleTabSelected"); }
        }
        #endregion

        #region "Methods"
        protected override string Model
        {
            // Tags this screen's validation errors (ClearDefaultPermissibleValues filters on it)
            // and is passed to TriggerViews.
            get { return typeof(BendingMomentModel).Name; }
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Stops following the error list, then drops the empty rows left in both grids before
            // the base class handles the navigation.
            this.UnRegisterInfoEvent();

            CheckAndRemoveEmptyRows();

            base.OnNavigatedFrom(navigationContext);
        }
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Runs one model-wide validation with CheckValidation on, so errors show on arrival,
            // then turns it off for later edits.
            ProjectModel.CheckValidation = true;
            ProjectModel.ValidateModel();
            ProjectModel.CheckValidation = false;
        }

        public override void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            CsrsManageDependency.TriggerViews(new[] { Model });
            // Workflow positions: isEntry is the target view's and arg is the project model's. A
            // target without a position lets navigation go on at once, after the row handlers are
            // detached.
            int? isEntry = CsrsManageDependency.GetWorkflowByView(navigationContext.Uri.OriginalString);
            int? arg = CsrsManageDependency.GetWorkflowByModel(ProjectModel.GetType().Name);
            if (isEntry == null)
            {
                foreach (BMInputType bMInputType in ProjectModel.PSWBM.Keys)
                {
                    // -= with a new delegate still removes the handler, because delegates compare
                    // equal when their method and target match.
                    PSWBM[bMInputType].ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(Item_PropertyChanged);
                }
                ProjectModel.MaxSWBMForUS_CO.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(SWBMForUS_ItemChanged);
                continuationCallback(true);
                return;
            }
            // A target at or past this model's workflow position must pass validation. With no
            // errors, the base confirmation runs and BendingMomentView is requested; otherwise the
            // callback refuses the navigation. Navigation to this view itself skips the check.
            if (!(isEntry < arg))
            {
                if (ProjectModel != null)
                {
                    if (!navigationContext.Uri.OriginalString.Equals("BendingMomentView"))
                    {
                        ProjectModel.EnableValidationAndRaiseErrors(false);
                        if (ValidationManager.ErrorCount == 0)
                        {
                            base.ConfirmNavigationRequest(navigationContext, continuationCallback);
                            NavigateToRegion<string>("BendingMomentView", null);
                            foreach (BMInputType bMInputType in ProjectModel.PSWBM.Keys)
                            {
                                PSWBM[bMInputType].ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(Item_PropertyChanged);
                            }
                            ProjectModel.MaxSWBMForUS_CO.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(SWBMForUS_ItemChanged);
                            return;
                        }
                        continuationCallback(false);
                    }

                }
            }
        }

        public void CheckAndRemoveEmptyRows()
        {
            if (m_envColl == null || m_sWBM == null)
                return;
            // A grid with a single row is left alone. A row counts as empty when FrameNo,
            // ToFrameNo and all six Msw fields have no value.
            if (ProjectModel.PSWBM[InputType].Count > 1)
            {
                foreach (PermissibleBM item in ProjectModel.PSWBM[InputType])
                {
                    if (!item.FrameNo.Nvalue.HasValue && !item.ToFrameNo.Nvalue.HasValue && !item.MswFHog.Nvalue.HasValue && !item.MswHog.Nvalue.HasValue && !item.MswSag.Nvalue.HasValue && !item.MswPHog.Nvalue.HasValue && !item.MswPSag.Nvalue.HasValue && !item.MswFSag.Nvalue.HasValue)
                        m_envColl.Add(item);
                }

                // If every row is empty, the Count > 1 test inside the loop keeps the last one:
                // with three empty rows, the first two are removed and one remains. Otherwise
                // every empty row goes.
                if (m_envColl.Count == ProjectModel.PSWBM[InputType].Count)
                {
                    foreach (PermissibleBM item in m_envColl)
                    {
                        item.ClearValidationErrors();
                        if (ProjectModel.PSWBM[InputType].Count > 1)
                            ProjectModel.PSWBM[InputType].Remove(item);
                    }
                }
                else
                {
                    foreach (PermissibleBM item in m_envColl)
                    {
                        item.ClearValidationErrors();
                        // Each removal can also fire BendingMomentViewModel_CollectionChanged when
                        // AddPermissibleEmptyRow attached it, which recalculates totals.
                        ProjectModel.PSWBM[InputType].Remove(item);
                    }
                }
                // Totals and their items are rebuilt once pruning is done.
                LoadTotalBendingMoment();
                CreateTBMItems();
            }

            // Same pruning for the Max SWBM rows, where empty means no FrameNo, ToFrameNo or Msw;
            // no recalculation follows.
            if (ProjectModel.MaxSWBMForUS_CO.Count > 1)
            {
                foreach (MaxSWBMForUS item in ProjectModel.MaxSWBMForUS_CO)
                {
                    if (!item.FrameNo.Nvalue.HasValue && !item.ToFrameNo.Nvalue.HasValue && !item.Msw.Nvalue.HasValue)
                        m_sWBM.Add(item);
                }

                if (m_sWBM.Count == ProjectModel.MaxSWBMForUS_CO.Count)
                {
                    foreach (MaxSWBMForUS item in m_sWBM)
                    {
                        item.ClearValidationErrors();
                        if (ProjectModel.MaxSWBMForUS_CO.Count > 1)
                            ProjectModel.MaxSWBMForUS_CO.Remove(item);
                    }
                }
                else
                {
                    foreach (MaxSWBMForUS item in m_sWBM)
                    {
                        item.ClearValidationErrors();
                        ProjectModel.MaxSWBMForUS_CO.Remove(item);
                    }
                }
            }

        }

        /// <summary>
        /// Wires everything the handlers and commands use, once the project model is in place.
        /// LoadScenario is set last because its setter can already recalculate and rebuild items,
        /// which needs the rule manager and frame table set above.
        /// </summary>
        public void Initialize()
        {
            m_ruleManager = m_unityContainer.Resolve<IRuleManager>();
            BMModel = ProjectModel;
            FMModel = FrameTableModel.Instance;
            PPModel = PrincipleParticularsModel.Instance;
            // The null-conditional steps leave TotalBMModel null when TBM_CO or the list is null,
            // or when the list is empty.
            TotalBMModel = ProjectModel.TBM_CO?[ProjectModel.InputType]?.FirstOrDefault();
            PSWBM = ProjectModel.PSWBM;

            m_MswHogDelegate = new LoadscenarioDelegate(MswSeagoingHogPoints);
            m_MswSagDelegate = new LoadscenarioDelegate(MswSeagoingSagPoints);
            m_MswPHogDelegate = new LoadscenarioDelegate(MswPHogPoints);
            m_MswPSagDelegate = new LoadscenarioDelegate(MswPSagPoints);
            m_MswFHogDelegate = new LoadscenarioDelegate(MswFHogPoints);
            m_MswFSagDelegate = new LoadscenarioDelegate(MswFSagPoints);

            // Keys must match the PermissibleBM property names raised in item-change events,
            // because Item_PropertyChanged looks the builders up by e.PropertyName.
            m_ChartLoading = new Dictionary<string, LoadscenarioDelegate>();
            m_ChartLoading.Add("MswHog", m_MswHogDelegate);
            m_ChartLoading.Add("MswSag", m_MswSagDelegate);
            m_ChartLoading.Add("MswPHog", m_MswPHogDelegate);
            m_ChartLoading.Add("MswPSag", m_MswPSagDelegate);
            m_ChartLoading.Add("MswFHog", m_MswFHogDelegate);
            m_ChartLoading.Add("MswFSag", m_MswFSagDelegate);

            // Each grid command wraps one of the CRUD handlers below.
            m_insertingCommand = new BaseCommand(ExecuteInsert);
            m_deletingCommand = new BaseCommand(ExecuteDelete);
            m_deletedCommand = new BaseCommand(ExecuteDeleted);
            m_canDeleteCommand = new BaseCommand(ExecuteCanDelete);
            m_canInsertCommand = new BaseCommand(ExecuteCanInsert);
            m_InsertedCommand = new BaseCommand(ExecutedInserted);

            LoadScenario = EnumDesignLoadScenario.LpsLoaded;
            IsPermissibleTabSelected = true;
            Header = GetLocalizeAttributeDescription("Bending_Moment");
        }
        /// <summary>
        /// ?? keeps any collection already present, so a second call does not drop bound data. The
        /// model's PSWBM, TBM_CO and MaxSWBMForUS_CO are created here when missing, so later
        /// indexing does not meet a null dictionary. The two scratch lists are always replaced.
        /// </summary>
        private void InitializeCollections()
        {
            MswHPoints = MswHPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MswSPoints = MswSPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MswPHPoints = MswPHPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MswPSPoints = MswPSPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MswFHPoints = MswFHPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MswFSPoints = MswFSPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            Permissible = Permissible ?? new ObservableCollectionExtention<PermissibleBM>();
            ProjectModel.PSWBM = ProjectModel.PSWBM ?? new ObservableDictionary<BMInputType, ObservableCollectionExtention<PermissibleBM>>();
            MswHTBMPoints = MswHTBMPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MwvHTBMPoints = MwvHTBMPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MTotalHPoints = MTotalHPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MswSTBMPoints = MswSTBMPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MwvSTBMPoints = MwvSTBMPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MTotalSPoints = MTotalSPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            TBMItems = TBMItems ?? new ObservableCollection<TotalBMWrapper>();
            MswSSWBMPoints = MswSSWBMPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            ProjectModel.TBM_CO = ProjectModel.TBM_CO ?? new ObservableDictionary<BMInputType, ObservableCollectionExtention<TotalBMOutput>>();
            ProjectModel.MaxSWBMForUS_CO = ProjectModel.MaxSWBMForUS_CO ?? new ObservableCollectionExtention<MaxSWBMForUS>();
            Permissible = Permissible ?? new ObservableCollectionExtention<PermissibleBM>();

            m_envColl = new ObservableCollectionExtention<PermissibleBM>();
            m_sWBM = new ObservableCollectionExtention<MaxSWBMForUS>();
        }

        /// <summary>
        /// When the input type has no list yet, a one-row list is created, given the item handler,
        /// stored in the model and bound to Permissible. Otherwise the existing list is bound, and
        /// both the collection handler and the item handler are attached to it.
        /// </summary>
        private void AddPermissibleEmptyRow()
        {
            if (!ProjectModel.PSWBM.ContainsKey(m_inputType))
            {
                PermissibleBM permissible = new PermissibleBM();
                ObservableCollectionExtention<PermissibleBM> temp;
                temp = new ObservableCollectionExtention<PermissibleBM>();
                Permissible = new ObservableCollectionExtention<PermissibleBM>();
                temp.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(Item_PropertyChanged);
                temp.Add(permissible);
                ProjectModel.PSWBM.Add(m_inputType, temp);
                Permissible = temp;
                return;
            }
            Permissible = ProjectModel.PSWBM[m_inputType];
            // From here on, Add and Remove on this list recalculate totals through
            // BendingMomentViewModel_CollectionChanged.
            ProjectModel.PSWBM[m_inputType].CollectionChanged += new NotifyCollectionChangedEventHandler(BendingMomentViewModel_CollectionChanged);
            Permissible.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(Item_PropertyChanged);
        }
        void BendingMomentViewModel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only adds and removes recalculate; Replace, Move and Reset pass without effect.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Remove)
            {
                LoadTotalBendingMoment();
                CreateTBMItems();
            }
        }
        private void Item_PropertyChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            // During a paste every cell change arrives here. Only Offset changes are validated;
            // the rest waits for the ExecutingCommand setter to recalculate once the paste ends.
            if (String.CompareOrdinal(ExecutingCommand, "Paste") == 0)
            {
                if (e.PropertyName == "Offset")
                    ValidateProperty();
                return;
            }
            // e.Index is taken as the position of the changed row in the sending list.
            PermissibleBM _permissible = (sender as ObservableCollectionExtention<PermissibleBM>)[e.Index];
            if (e.PropertyName != "FrameNo" && e.PropertyName != "Offset")
            {
                // Error keys join the property name, the row's hash code and the model name:
                // "MswHog" + 12345 + "BendingMomentModel" gives "MswHog12345BendingMomentModel". A
                // value in error is not sent to the engine; only the items are rebuilt and a new
                // row is offered.
                if (ValidationManager.ErrorList.Where(p => p.PropertyName.Equals(e.PropertyName + _permissible.GetHashCode() + "BendingMomentModel")).Count() > 0)
                {
                    AddNewRowPermissible(e.Index);
                    CreateTBMItems();
                    return;
                }
                // SlackTank rows are recalculated only when the row's FrameNo lies within the
                // frame table.
                if (m_inputType == BMInputType.SlackTank)
                {
                    // Items are rebuilt early when any attribute of any row is not valid.
                    if (!CheckForAllRowsHasValue())
                        CreateTBMItems();

                    int position = FMModel.FrameSpacing.Count - 1;
                    if (FMModel.FrameSpacing[position].EndFrame.Nvalue != null)
                    {
                        m_checkFrameNumber = FMModel.FrameSpacing[position].EndFrame;
                    }
                    else
                    {
                        m_checkFrameNumber = FMModel.FrameSpacing[position].StartFrame;
                    }
                    // Example: a first StartFrame of 0 and a last EndFrame of 250 accept FrameNo 0
                    // to 250. FrameNo 251 skips the engine and the chart, though the items are
                    // still rebuilt below.
                    if (_permissible.FrameNo.Value >= (int)FMModel.FrameSpacing[0].StartFrame && _permissible.FrameNo.Value <= (int)m_checkFrameNumber)
                    {
                        LoadTotalBendingMoment();
                        // m_ChartLoading is keyed by property name, so only the six Msw columns
                        // redraw a chart; another column (ToFrameNo) has none.
                        if (m_ChartLoading.ContainsKey(e.PropertyName))
                            m_ChartLoading[e.PropertyName](e);

                    }
                }
                else
                {
                    // Other input types recalculate on every valid change, without a frame check.
                    LoadTotalBendingMoment();
                    if (m_ChartLoading.ContainsKey(e.PropertyName))
                        m_ChartLoading[e.PropertyName](e);
                }

                CreateTBMItems();
            }
            else if (e.PropertyName == "FrameNo" || e.PropertyName == "Offset")
            {
                // A frame change can clash with other rows, so FrameNo is revalidated on every row
                // that has one. When this row's FrameNo then has no error, its ToFrameNo is
                // checked again too.
                ValidateProperty();
                if (ValidationManager.ErrorList.Where(p => p.PropertyName.Equals(_permissible.FrameNo.PropertyName + _permissible.GetHashCode() + "BendingMomentModel")).Count() == 0 && _permissible != null && e.PropertyName == _permissible.FrameNo.PropertyName)
                {
                    if (_permissible.ToFrameNo.Nvalue.HasValue)
                        _permissible.ValidateProperty(_permissible.ToFrameNo.PropertyName);
                }

                // While the changed property is still in error, only the items are rebuilt and no
                // new row is offered.
                if (ValidationManager.ErrorList.Where(p => p.PropertyName.Equals(e.PropertyName + _permissible.GetHashCode() + "BendingMomentModel")).Count() > 0)
                {
                    CreateTBMItems();
                    return;
                }

                // A cleared FrameNo skips recalculation; an in-range one recalculates, using the
                // same bounds as above.
                if (_permissible.FrameNo.Nvalue != null)
                {
                    int i = FMModel.FrameSpacing.Count - 1;
                    if (FMModel.FrameSpacing[i].EndFrame.Nvalue != null)
                    {
                        m_checkFrameNumber = FMModel.FrameSpacing[i].EndFrame;
                    }
                    else
                    {
                        m_checkFrameNumber = FMModel.FrameSpacing[i].StartFrame;
                    }
                    if (_permissible.FrameNo.Value >= (int)FMModel.FrameSpacing[0].StartFrame && _permissible.FrameNo.Value <= (int)m_checkFrameNumber)
                    {
                        LoadTotalBendingMoment();
                        CreateTBMItems();
                    }
                }                    
            }
            // Every path that did not return ends by offering a new blank row.
            this.AddNewRowPermissible(e.Index);
        }

        private bool CheckForAllRowsHasValue()
        {
            // True only when every attribute of every row of the current type reports IsValid; an
            // empty list gives true, as All does on no items.
            return ProjectModel.PSWBM[m_inputType].All(p => p.Attributes.Values.All(o => o.IsValid));
        }
        private void SWBMForUS_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (String.CompareOrdinal(ExecutingCommand, "Paste") == 0)
            {
                if (e.PropertyName == "Offset")
                    ValidateProperty();
                return;
            }
            // Changes to X and XLRatio end here, with no redraw or new row.
            if (e.PropertyName == "X" || e.PropertyName == "XLRatio")
                return;
            var _maxSWBM = (sender as ObservableCollectionExtention<MaxSWBMForUS>)[e.Index];
            // Changes to other columns always redraw the Max SWBM chart, even while the value is
            // in error.
            if (e.PropertyName != "FrameNo" && e.PropertyName != "Offset")
            {
                // Same error-key form as the permissible rows; a value in error only redraws the
                // chart.
                if (ValidationManager.ErrorList.Where(p => p.PropertyName.Equals(e.PropertyName + _maxSWBM.GetHashCode() + "BendingMomentModel")).Count() > 0)
                {
                    MswSagSWBMPoints(null);
                    return;
                }
               
                int position = FMModel.FrameSpacing.Count - 1;
                if (FMModel.FrameSpacing[position].EndFrame.Nvalue != null)
                {
                    m_checkFrameNumber = FMModel.FrameSpacing[position].EndFrame;
                }
                else
                {
                    m_checkFrameNumber = FMModel.FrameSpacing[position].StartFrame;
                }
                if (_maxSWBM.FrameNo.Value >= (int)FMModel.FrameSpacing[0].StartFrame && _maxSWBM.FrameNo.Value <= (int)m_checkFrameNumber)
                {
                    MswSagSWBMPoints(null);
                }

                MswSagSWBMPoints(null);
            }
            else if (e.PropertyName == "FrameNo" || e.PropertyName == "Offset")
            {
                // Frame changes revalidate FrameNo on the tab 2 rows, then this row's ToFrameNo.
                // An error on this row's FrameNo stops before the redraw and before the new row.
                ValidateProperty();
                if (ValidationManager.ErrorList.Where(p => p.PropertyName.Equals(_maxSWBM.FrameNo.PropertyName + _maxSWBM.GetHashCode() + "BendingMomentModel")).Count() == 0 && _maxSWBM != null && e.PropertyName == _maxSWBM.FrameNo.PropertyName)
                {
                    if (_maxSWBM.ToFrameNo.Nvalue.HasValue)
                        _maxSWBM.ValidateProperty(_maxSWBM.ToFrameNo.PropertyName);
                }
                if (ValidationManager.ErrorList.Where(p => p.PropertyName == "FrameNo" + _maxSWBM.GetHashCode() + "BendingMomentModel").Count() > 0)
                {
                    return;
                }
                int position = FMModel.FrameSpacing.Count - 1;
                if (FMModel.FrameSpacing[position].EndFrame.Nvalue != null)
                {
                    m_checkFrameNumber = FMModel.FrameSpacing[position].EndFrame;
                }
                else
                {
                    m_checkFrameNumber = FMModel.FrameSpacing[position].StartFrame;
                }
                // In-range frames redraw the chart, using the same bounds as the permissible rows.
                if (_maxSWBM.FrameNo.Value >= (int)FMModel.FrameSpacing[0].StartFrame && _maxSWBM.FrameNo.Value <= (int)m_checkFrameNumber)
                {
                    MswSagSWBMPoints(null);
                }

            }
            // Paths that did not return offer a new row.
            AddNewRowSWBM(e.Index);
        }        

        /// <summary>
        /// Only SlackTank grows by itself. When the changed row is the last one (matched through
        /// RowIndex) and IsEmptyRow reports it filled, a blank row is appended. Example: with three
        /// rows, an edit at index 2 that fills the last of its eight fields adds a fourth, blank
        /// row. UnderWater rows come from the insert commands and ExecuteDeleted.
        /// </summary>
        private void AddNewRowPermissible(int index)
        {
            int ItemCount = Permissible.Count;

            if (m_inputType == BMInputType.SlackTank && Permissible != null && ItemCount > 0)
            {
                if (index == Permissible[ItemCount - 1].RowIndex)
                {
                    PermissibleBM _permissible = Permissible[index];
                    if (IsEmptyRow(_permissible))
                    {
                        PermissibleBM permissible = new PermissibleBM();
                        Permissible = Permissible ?? new ObservableCollectionExtention<PermissibleBM>();

                        Permissible.Add(permissible);
                    }
                }
            }
        }
        private bool IsEmptyRow(PermissibleBM _permissible)
        {
            // Returns true only when FrameNo, ToFrameNo and all six Msw fields hold values; one
            // missing value gives false. AddNewRowPermissible relies on this to append a row once
            // the last one is complete.
            bool result = true;
            if (_permissible.FrameNo.Nvalue == null || _permissible.ToFrameNo.Nvalue == null || _permissible.MswHog.Nvalue == null || _permissible.MswSag.Nvalue == null || _permissible.MswPHog.Nvalue == null || _permissible.MswPSag.Nvalue == null || _permissible.MswFHog.Nvalue == null || _permissible.MswFSag.Nvalue == null)
            {
                result = false;
            }
            return result;
        }
        private void AddSWBMEmptyRow()
        {

            // An empty list gets its handler and a blank row. Otherwise -= before += leaves the
            // handler's subscription count as it was, or makes it one when there was none, and the
            // chart is redrawn.
            if (ProjectModel.MaxSWBMForUS_CO.Count == 0)
            {
                MaxSWBMForUS _maxSWBM = new MaxSWBMForUS();
                ProjectModel.MaxSWBMForUS_CO.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(SWBMForUS_ItemChanged);
                ProjectModel.MaxSWBMForUS_CO.Add(_maxSWBM);
            }
            else
            {
                ProjectModel.MaxSWBMForUS_CO.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(SWBMForUS_ItemChanged);
                ProjectModel.MaxSWBMForUS_CO.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(SWBMForUS_ItemChanged);
                MswSagSWBMPoints(null);
            }
        }
        private void AddNewRowSWBM(int index)
        {
            // Appends a blank Max SWBM row when every attribute of every row is valid and the
            // changed row is the last one; any invalid cell in any row blocks it.
            MaxSWBMForUS _maxSWBM = ProjectModel.MaxSWBMForUS_CO[index];
            if (ProjectModel.MaxSWBMForUS_CO.All(p => p.Attributes.Values.All(o => o.IsValid)))
            {
                if (index == ProjectModel.MaxSWBMForUS_CO[ProjectModel.MaxSWBMForUS_CO.Count - 1].RowIndex)
                {
                    MaxSWBMForUS newRow = new MaxSWBMForUS();
                    ProjectModel.MaxSWBMForUS_CO.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(SWBMForUS_ItemChanged);
                    ProjectModel.MaxSWBMForUS_CO.Add(newRow);
                }
            }
        }

        private void CheckInputTypeOnLoad()
        {
            // With rows present, totals are recalculated when none exist for the current type or
            // the model is marked modified, but only if the SlackTank list's first row has a
            // FrameNo; the items are rebuilt either way. With no rows at all, SetInputType creates
            // the first ones.
            if (ProjectModel.PSWBM != null && ProjectModel.PSWBM.Count > 0)
            {
                if (ProjectModel.TBM_CO[m_inputType] == null || ProjectModel.TBM_CO[m_inputType].Count == 0 || ProjectModel.IsModified)
                {
                    if (ProjectModel.PSWBM[BMInputType.SlackTank] != null && ProjectModel.PSWBM[BMInputType.SlackTank].Count > 0)
                    {
                        if (ProjectModel.PSWBM[BMInputType.SlackTank][0].FrameNo.Nvalue != null)
                        {
                            LoadTotalBendingMoment();
                        }
                    }

                }
                CreateTBMItems();
                return;
            }
            SetInputType();
        }
        private void CreateGraphForExisting()
        {
            // Sets the six permissible series to null, each with a change notice, when rows exist
            // for the current type.
            if (ProjectModel.PSWBM != null && ProjectModel.PSWBM.ContainsKey(m_inputType))
            {
                MswHPoints = null;
                MswPHPoints = null;
                MswFHPoints = null;
                MswSPoints = null;
                MswPSPoints = null;
                MswFSPoints = null;
            }
        }

        private void ClearDefaultPermissibleValues()
        {

            // An empty list returns before any chart or error is touched.
            if (Permissible.Count == 0)
                return;
            // When the first row's six Msw values all convert to 0, the six permissible charts are
            // cleared.
            if ((double)Permissible[0].MswHog == 0d
                && (double)Permissible[0].MswSag == 0d
                && (double)Permissible[0].MswFHog == 0d
                && (double)Permissible[0].MswFSag == 0d
                && (double)Permissible[0].MswPHog == 0d
                && (double)Permissible[0].MswPSag == 0d)
            {
                MswHPoints.Clear();
                MswSPoints.Clear();
                MswFHPoints.Clear();
                MswFSPoints.Clear();
                MswPHPoints.Clear();
                MswPSPoints.Clear();
            }
            // Every error of this model is then cleared except those whose key contains "MaxSWBM",
            // so tab 2 errors survive a change of input type.
            foreach (CsrsValidationError Err in ValidationManager.ErrorList.Where(Err => Err.Model == Model).Where(p => !p.PropertyName.Contains("MaxSWBM")))
            {
                ClearError(Err.Key);
            }
        }
        private void ClearDefaultTBMValues()
        {
            // Clears all six totals series and the item rows; CreateTBMItems always starts here.
            MswHTBMPoints.Clear();
            MwvHTBMPoints.Clear();
            MTotalHPoints.Clear();
            MswSTBMPoints.Clear();
            MwvSTBMPoints.Clear();
            MTotalSPoints.Clear();
            TBMItems.Clear();
        }
        private void ClearDefaultSWBMValues()
        {
            MswSSWBMPoints.Clear();
        }

        private void SetInputType()
        {
            // Rebinds the grid to the rows of m_inputType in a fixed order. The old rows and
            // totals are let go, the new type's list is bound and filled from previous entries,
            // and a first row and handlers are ensured. Zero defaults and stale errors are
            // cleared, then the rows are validated with CheckValidation on only when the matching
            // blank-field flag is set. Any exception is logged and leaves the later steps undone.
            try
            {
                ProjectModel.PSWBM = ProjectModel.PSWBM ?? new ObservableDictionary<BMInputType, ObservableCollectionExtention<PermissibleBM>>();

                ResetSectionRows();
                ResetCalculationStatus();
                
                Permissible = ProjectModel.PSWBM[m_inputType];

                ProjectModel.SetSectionRowsFromPreviousEntries(m_inputType);

                AddPermissibleEmptyRow();
                ClearDefaultPermissibleValues();

                if (InputType == BMInputType.SlackTank)
                {
                    if (m_checknullerrEc)
                    {
                        ProjectModel.CheckValidation = true;
                    }
                    else
                    {
                        ProjectModel.CheckValidation = false;
                    }

                }
                else
                {
                    if (m_checknullerrMs)
                    {
                        ProjectModel.CheckValidation = true;
                    }
                    else
                    {
                        ProjectModel.CheckValidation = false;
                    }

                }
                ValidatePermissibleFields();
                ProjectModel.CheckValidation = false;
                // UnderWater totals are recalculated at once; SlackTank waits for a row edit or
                // tab 1.
                if (m_inputType == BMInputType.UnderWater)
                {
                    LoadTotalBendingMoment();
                }
            }
            catch (Exception ex)
            {
                m_logger.Log(ex.Message, Category.Exception, Priority.High);
            }
        }
        private void SetLocalizeAttributeResource(string _EnumFile)
        {
            // Resolves the resource provider and points it at the given resource set; this must
            // run before any localized text is read.
            this.m_ResourceProvider = m_unityContainer.Resolve<IResourceProvider>();
            m_ResourceProvider.Initialize(_EnumFile);
        }
        private String GetLocalizeAttributeDescription(string _Key)
        {
            // Empty string when no provider is set; Convert.ToString also turns a null lookup
            // result into an empty string.
            if (null != m_ResourceProvider)
            {
                return Convert.ToString(m_ResourceProvider.Get(_Key));
            }
            return String.Empty;
        }

        private void ValidateFields()
        {
            //Set Field level Validation to All the fields
            ProjectModel.CheckValidation = true;
            // Validates both row sets with CheckValidation on, then switches it off again.
            ValidatePermissibleFields();
            ValidateMaxSWBMFields();
            ProjectModel.CheckValidation = false;
        }

        private void ValidatePermissibleFields()
        {

            // Returns quietly when there is no list for the current type; callers set
            // CheckValidation around this call.
            if (ProjectModel == null || ProjectModel.PSWBM == null || !ProjectModel.PSWBM.ContainsKey(m_inputType))
                return;
            foreach (PermissibleBM _permissible in ProjectModel.PSWBM[m_inputType])
            {
                _permissible.EnableValidationAndRaiseErrors(false);
            }
        }

        private void ValidateMaxSWBMFields()
        {
            // Same as the permissible pass, for every Max SWBM row.
            if (ProjectModel == null || ProjectModel.MaxSWBMForUS_CO == null)
                return;
            foreach (MaxSWBMForUS _max_swbm in ProjectModel.MaxSWBMForUS_CO)
            {
                _max_swbm.EnableValidationAndRaiseErrors(false);
            }
        }

        private void ValidateProperty()
        {
            // Revalidates FrameNo on every row that has one, for the current tab's grid only: tab
            // 0 checks the permissible rows, tab 2 the Max SWBM rows, tab 1 nothing. A missing
            // list for the current input type skips tab 2 as well.
            if (ProjectModel == null || ProjectModel.PSWBM == null || !ProjectModel.PSWBM.ContainsKey(m_inputType))
                return;
            ObservableCollection<PermissibleBM> permissible = ProjectModel.PSWBM[m_inputType];
            if (m_selectedTabIndex == 0)
            {
                foreach (PermissibleBM item in permissible)
                {
                    if (item.FrameNo.Nvalue != null)
                    {
                        item.ValidateProperty(item.FrameNo.PropertyName);
                    }
                }
            }
            if (m_selectedTabIndex == 2)
            {
                if (ProjectModel == null || ProjectModel.MaxSWBMForUS_CO == null)
                    return;
                foreach (MaxSWBMForUS _max_swbm in ProjectModel.MaxSWBMForUS_CO)
                {
                    if (_max_swbm.FrameNo.Nvalue != null)
                    {
                        _max_swbm.ValidateProperty(_max_swbm.FrameNo.PropertyName);
                    }
                }
            }
        }

        private void CreateTBMItems()
        {
            // Rebuilds tab 1 from the model's totals for the current type and LoadScenario. Each
            // output with a FrameNumber gives one TotalBMWrapper, plus a point (X, value) in each
            // of the six series where that value is set; outputs without a FrameNumber are skipped
            // entirely.
            ClearDefaultTBMValues();
            if (ProjectModel.TBM_CO[m_inputType] == null)
                return;
            string mdl = null;
            // Localized scenario name, put into each legend through string.Format.
            mdl = GetLocalizeAttributeDescription(this.LoadScenario.ToString());
            foreach (TotalBMOutput _tbmItem in ProjectModel.TBM_CO[m_inputType].Where(o => o.FrameNumber.Nvalue.HasValue))
            {
                TotalBMWrapper total = new TotalBMWrapper(_tbmItem, LoadScenario);
                TBMItems.Add(total);
                if (_tbmItem.BMItem[LoadScenario].MswHog.Nvalue.HasValue)
                {
                    CsrsChartModel _point = new CsrsChartModel((double)_tbmItem.X, _tbmItem.BMItem[LoadScenario].MswHog.Value, string.Format(GetLocalizeAttributeDescription("Legend_Msw"), mdl));
                    MswHTBMPoints.Add(_point);
                }
                if (_tbmItem.BMItem[LoadScenario].MwvHog.Nvalue.HasValue)
                {
                    CsrsChartModel _point = new CsrsChartModel((double)_tbmItem.X, _tbmItem.BMItem[LoadScenario].MwvHog.Value, string.Format(GetLocalizeAttributeDescription("Legend_Mwv"), mdl));
                    MwvHTBMPoints.Add(_point);
                }
                if (_tbmItem.BMItem[LoadScenario].MTotalHog.Nvalue.HasValue)
                {
                    CsrsChartModel _point = new CsrsChartModel((double)_tbmItem.X, _tbmItem.BMItem[LoadScenario].MTotalHog.Value, string.Format(GetLocalizeAttributeDescription("Legend_MTotal"), mdl));
                    MTotalHPoints.Add(_point);
                }
                if (_tbmItem.BMItem[LoadScenario].MswSag.Nvalue.HasValue)
                {
                    CsrsChartModel _point = new CsrsChartModel((double)_tbmItem.X, _tbmItem.BMItem[LoadScenario].MswSag.Value, string.Format(GetLocalizeAttributeDescription("Legend_Msw"), mdl));
                    MswSTBMPoints.Add(_point);
                }
                if (_tbmItem.BMItem[LoadScenario].MwvSag.Nvalue.HasValue)
                {
                    CsrsChartModel _point = new CsrsChartModel((double)_tbmItem.X, _tbmItem.BMItem[LoadScenario].MwvSag.Value, string.Format(GetLocalizeAttributeDescription("Legend_Mwv"), mdl));
                    MwvSTBMPoints.Add(_point);
                }
                if (_tbmItem.BMItem[LoadScenario].MTotalSag.Nvalue.HasValue)
                {
                    CsrsChartModel _point = new CsrsChartModel((double)_tbmItem.X, _tbmItem.BMItem[LoadScenario].MTotalSag.Value, string.Format(GetLocalizeAttributeDescription("Legend_MTotal"), mdl));
                    MTotalSPoints.Add(_point);
                }
            }
        }
        /// <summary>
        /// The envelope curve (SlackTank) and midship inputs run different rule contexts; nothing runs until the
        /// frame table has locations, and engine failures are logged, not raised.
        /// </summary>
        private void LoadTotalBendingMoment()
        {
            // Callers redraw afterwards with CreateTBMItems or a chart builder; nothing here
            // touches a chart or item collection.
            if (m_inputType == BMInputType.SlackTank)
            {
                if (FMModel.FrameLocation != null && FMModel.FrameLocation.Count > 0)
                {
                    try
                    {
                        m_ruleManager.LoadsInfo.CalculateBendingMomentForEnvelopCurve();
                    }
                    catch (Exception e)
                    {
                        m_logger.Log(e.Message, Category.Exception, Priority.High);
                    }
                }
            }
            else
            {
                if (FMModel.FrameLocation != null && FMModel.FrameLocation.Count > 0)
                {
                    try
                    {
                        m_ruleManager.LoadsInfo.CalculateBendingMomentAtMidShip();
                    }
                    catch (Exception e)
                    {
                        m_logger.Log(e.Message, Category.Exception, Priority.High);
                    }
                }
            }

        }
        private void LoadSWBM()
        {
            // Runs the XL ratio calculation for the Max SWBM rows when the frame table has
            // locations; failures are logged, not raised.
            if (FMModel.FrameLocation != null && FMModel.FrameLocation.Count > 0)
            {
                try
                {
                    m_ruleManager.LoadsInfo.CalculateXLRatioForMaxStillWaterBendingMoment();
                }
                catch (Exception e)
                {
                    m_logger.Log(e.Message, Category.Exception, Priority.High);
                }
            }
        }
        private void MswSeagoingHogPoints(PropertyChangedEventArgs e)
        {
            // Redraws the MswHog series. Nothing is plotted when no row has an MswHog value or
            // every row's MswHog is in error. Points come from the totals at LpsLoaded whatever
            // LoadScenario is, and only values at or above zero stay: y = 120 is kept, y = -5 is
            // dropped.
            MswHPoints.Clear();
            CsrsChartModel _hogPoint = null;

            if (ProjectModel.TBM_CO[m_inputType] == null)
                return;
            if (ProjectModel.PSWBM[m_inputType].Where(p => p.MswHog.Nvalue.HasValue).Count() == 0
                || ProjectModel.PSWBM[m_inputType].Where(p => p.MswHog.HasError).Count() == ProjectModel.PSWBM[m_inputType].Count)
                return;

            foreach (TotalBMOutput tbmOutput in ProjectModel.TBM_CO[m_inputType].Where(p => p.FrameNumber.Nvalue.HasValue))
            {
                _hogPoint = new CsrsChartModel((double)tbmOutput.X, tbmOutput.BMItem[EnumDesignLoadScenario.LpsLoaded].MswHog.Value, GetLocalizeAttributeDescription("Legend_Msw_Seagoing"));
                if (!(_hogPoint.YValue < 0))
                    MswHPoints.Add(_hogPoint);
            }
        }
        private void MswSeagoingSagPoints(PropertyChangedEventArgs e)
        {
            // Mirror of the hog builder for MswSag: only values at or below zero are kept, so 0
            // and -80 plot but 15 does not.
            MswSPoints.Clear();
            CsrsChartModel _sagPoint = null;

            if (ProjectModel.TBM_CO[m_inputType] == null)
                return;
            if (ProjectModel.PSWBM[m_inputType].Where(p => p.MswSag.Nvalue.HasValue).Count() == 0
                || ProjectModel.PSWBM[m_inputType].Where(p => p.MswSag.HasError).Count() == ProjectModel.PSWBM[m_inputType].Count)
                return;

            foreach (TotalBMOutput tbmOutput in ProjectModel.TBM_CO[m_inputType].Where(p => p.FrameNumber.Nvalue.HasValue))
            {
                _sagPoint = new CsrsChartModel((double)tbmOutput.X, tbmOutput.BMItem[EnumDesignLoadScenario.LpsLoaded].MswSag.Value, GetLocalizeAttributeDescription("Legend_Msw_Seagoing"));
                if (!(_sagPoint.YValue > 0))
                    MswSPoints.Add(_sagPoint);
            }
        }
        private void MswPHogPoints(PropertyChangedEventArgs e)
        {
            // Same scheme for MswPHog, read from the Uls313Loaded scenario and keeping values at
            // or above zero.
            MswPHPoints.Clear();
            CsrsChartModel _pHogPoint = null;
            if (ProjectModel.TBM_CO[m_inputType] == null)
                return;
            if (ProjectModel.PSWBM[m_inputType].Where(p => p.MswPHog.Nvalue.HasValue).Count() == 0
                || ProjectModel.PSWBM[m_inputType].Where(p => p.MswPHog.HasError).Count() == ProjectModel.PSWBM[m_inputType].Count)
                return;

            foreach (TotalBMOutput tbmOutput in ProjectModel.TBM_CO[m_inputType].Where(p => p.FrameNumber.Nvalue.HasValue))
            {
                _pHogPoint = new CsrsChartModel((double)tbmOutput.X, tbmOutput.BMItem[EnumDesignLoadScenario.Uls313Loaded].MswHog.Value, GetLocalizeAttributeDescription("Legend_Msw-p_Harbour_Testing"));
                if (!(_pHogPoint.YValue < 0))
                    MswPHPoints.Add(_pHogPoint);
            }
        }
        private void MswPSagPoints(PropertyChangedEventArgs e)
        {
            // MswPSag from Uls313Loaded, keeping values at or below zero.
            MswPSPoints.Clear();
            CsrsChartModel _pSagPoint = null;

            if (ProjectModel.TBM_CO[m_inputType] == null)
                return;
            if (ProjectModel.PSWBM[m_inputType].Where(p => p.MswPSag.Nvalue.HasValue).Count() == 0
                || ProjectModel.PSWBM[m_inputType].Where(p => p.MswPSag.HasError).Count() == ProjectModel.PSWBM[m_inputType].Count)
                return;

            foreach (TotalBMOutput tbmOutput in ProjectModel.TBM_CO[m_inputType].Where(p => p.FrameNumber.Nvalue.HasValue))
            {
                _pSagPoint = new CsrsChartModel((double)tbmOutput.X, tbmOutput.BMItem[EnumDesignLoadScenario.Uls313Loaded].MswSag.Value, GetLocalizeAttributeDescription("Legend_Msw-p_Harbour_Testing"));
                if (!(_pSagPoint.YValue > 0))
                    MswPSPoints.Add(_pSagPoint);
            }
        }
        private void MswFHogPoints(PropertyChangedEventArgs e)
        {
            // MswFHog from Uls313Flooding, keeping values at or above zero.
            MswFHPoints.Clear();
            CsrsChartModel _fHogPoint = null;
            if (ProjectModel.TBM_CO[m_inputType] == null)
                return;
            if (ProjectModel.PSWBM[m_inputType].Where(p => p.MswFHog.Nvalue.HasValue).Count() == 0
                || ProjectModel.PSWBM[m_inputType].Where(p => p.MswFHog.HasError).Count() == ProjectModel.PSWBM[m_inputType].Count)
                return;

            foreach (TotalBMOutput tbmOutput in ProjectModel.TBM_CO[m_inputType].Where(p => p.FrameNumber.Nvalue.HasValue))
            {
                _fHogPoint = new CsrsChartModel((double)tbmOutput.X, tbmOutput.BMItem[EnumDesignLoadScenario.Uls313Flooding].MswHog.Value, GetLocalizeAttributeDescription("Legend_Msw-f_Flooded_at_Sea"));
                if (!(_fHogPoint.YValue < 0))
                    MswFHPoints.Add(_fHogPoint);
            }
        }
        private void MswFSagPoints(PropertyChangedEventArgs e)
        {
            // MswFSag from Uls313Flooding, keeping values at or below zero.
            MswFSPoints.Clear();
            CsrsChartModel _fSagPoint = null;

            if (ProjectModel.TBM_CO[m_inputType] == null)
                return;
            if (ProjectModel.PSWBM[m_inputType].Where(p => p.MswFSag.Nvalue.HasValue).Count() == 0
                || ProjectModel.PSWBM[m_inputType].Where(p => p.MswFSag.HasError).Count() == ProjectModel.PSWBM[m_inputType].Count)
                return;

            foreach (TotalBMOutput tbmOutput in ProjectModel.TBM_CO[m_inputType].Where(p => p.FrameNumber.Nvalue.HasValue))
            {
                _fSagPoint = new CsrsChartModel((double)tbmOutput.X, tbmOutput.BMItem[EnumDesignLoadScenario.Uls313Flooding].MswSag.Value, GetLocalizeAttributeDescription("Legend_Msw-f_Flooded_at_Sea"));
                if (!(_fSagPoint.YValue > 0))
                    MswFSPoints.Add(_fSagPoint);
            }
        }
        private void MswSagSWBMPoints(PropertyChangedEventArgs e)
        {
            ClearDefaultSWBMValues();
            MswSSWBMPoints.Clear();
            CsrsChartModel _sagPoint = null;

            // With a single row, nothing is plotted unless all its attributes are valid and its
            // Msw has no error.
            if (ProjectModel.MaxSWBMForUS_CO.Count == 1)
            {
                if (!ProjectModel.MaxSWBMForUS_CO.All(p => p.Attributes.Values.All(o => o.IsValid)) ||
                        ProjectModel.MaxSWBMForUS_CO.Where(p => p.Msw.HasError).Count() == ProjectModel.MaxSWBMForUS_CO.Count)
                    return;
            }

            // Every row with a FrameNo and an Msw free of error gives a point at (X, Msw), kept
            // only at or below zero: Msw -300 plots, +50 does not.
            foreach (MaxSWBMForUS tbmOutput in ProjectModel.MaxSWBMForUS_CO.Where(s => s.FrameNo.Nvalue.HasValue && !s.Msw.HasError))
            {
                _sagPoint = new CsrsChartModel((double)tbmOutput.X, tbmOutput.Msw.Value, GetLocalizeAttributeDescription("Legend_Msw_Seagoing"));
                if (!(_sagPoint.YValue > 0))
                    MswSSWBMPoints.Add(_sagPoint);
            }
        }
        #endregion


        #region CRUD Methods
        private void ExecuteInsert(object p_objParam)
        {
            // Before a row is inserted, records for the current tab whether blank-field errors
            // exist, so the follow-up command knows whether to revalidate with CheckValidation on.
            // UnderWater grids outside tab 2 are allowed to insert.
            CsrsRowInsertingEventArgs _insertEventArgs = p_objParam as CsrsRowInsertingEventArgs;
            String _DataAttribute = _insertEventArgs.AddedObject.GetType().UnderlyingSystemType.Name;

            if (m_selectedTabIndex == 2)
            {
                // The check matches error message text, so rewording those messages changes the
                // flag.
                if (ValidationManager.ErrorList.Count(p => p.ErrorMessage.Contains("cannot be blank in Max SWBM for Ultimate Strength")) > 0)
                    m_checknullerr = true;
                else m_checknullerr = false;
            }

            if (m_selectedTabIndex == 0)
            {
                if (ValidationManager.ErrorList.Count(p => p.ErrorMessage.Contains("cannot be blank in Envelope Curve")) > 0)
                    m_checknullerrEc = true;
                else m_checknullerrEc = false;
            }
            if (m_inputType == BMInputType.UnderWater && m_selectedTabIndex != 2)
                _insertEventArgs.CanInsert = true;
        }


        private void ExecuteDelete(object p_objParam)
        {
            CsrsRowDeletingEventArgs _deletingEventArgs = p_objParam as CsrsRowDeletingEventArgs;
            // Tab 2 only records the Max SWBM flag and returns.
            if (m_selectedTabIndex == 2)
            {
                if (ValidationManager.ErrorList.Count(p => p.ErrorMessage.Contains("cannot be blank in Max SWBM for Ultimate Strength")) > 0)
                    m_checknullerr = true;
                else m_checknullerr = false;
                return;
            }

            if (m_selectedTabIndex == 0)
            {
                // Tab 0 clears the removed row's errors before the check, so the flag reflects
                // only the rows that stay.
                if (_deletingEventArgs.RemovingObjects is PermissibleBM)
                    (_deletingEventArgs.RemovingObjects as PermissibleBM).ClearValidationErrors();
                if (ValidationManager.ErrorList.Count(p => p.ErrorMessage.Contains("cannot be blank in Envelope Curve")) > 0)
                    m_checknullerrEc = true;
                else m_checknullerrEc = false;
            }
        }
        private void ExecuteDeleted(object p_objParam)
        {
            // After a delete, the remaining rows of the tab are revalidated with CheckValidation
            // on only if blank-field errors existed; totals are then recalculated and rebuilt.
            if (m_selectedTabIndex == 2)
            {
                if (m_checknullerr == true)
                    ProjectModel.CheckValidation = true;
                ValidateMaxSWBMFields();
                ProjectModel.CheckValidation = false;
                MswSagSWBMPoints(null);
            }
            else
            {
                if (m_checknullerrEc == true)
                    ProjectModel.CheckValidation = true;
                ValidatePermissibleFields();
                ProjectModel.CheckValidation = false;
            }
            LoadTotalBendingMoment();
            CreateTBMItems();
            // A SlackTank list emptied by the delete gets a blank row back, and so does an empty
            // tab 2 list.
            if (m_inputType == BMInputType.SlackTank && ProjectModel.PSWBM[m_inputType].Count == 0 && Permissible != null)
            {
                PermissibleBM permissible = new PermissibleBM();
                Permissible = Permissible ?? new ObservableCollectionExtention<PermissibleBM>();
                Permissible.Add(permissible);
            }
            if (m_selectedTabIndex == 2 && ProjectModel.MaxSWBMForUS_CO.Count == 0)
                AddSWBMEmptyRow();
            // On tab 0, UnderWater always gets a blank row appended after a delete.
            if (m_selectedTabIndex == 0 && m_inputType == BMInputType.UnderWater)
            {
                PermissibleBM permissible = new PermissibleBM();
                Permissible = Permissible ?? new ObservableCollectionExtention<PermissibleBM>();
                Permissible.Add(permissible);
            }
        }
        private void ExecuteCanDelete(object p_objParam)
        {
        }
        private void ExecuteCanInsert(object p_objParam)
        {
            CsrsRowInsertingEventArgs _insertEventArgs = p_objParam as CsrsRowInsertingEventArgs;
            // Same rule as ExecuteInsert: inserting is allowed for UnderWater outside tab 2;
            // otherwise CanInsert is left as the grid set it.
            if (m_inputType == BMInputType.UnderWater && m_selectedTabIndex != 2)
                _insertEventArgs.CanInsert = true;
        }
        private void ExecutedInserted(object p_objParam)
        {
            // Whatever the flags, CheckValidation ends off.
            if (m_selectedTabIndex == 2)
            {
                if (m_checknullerr == true)
                    ProjectModel.CheckValidation = true;
            }
            else
            {
                if (m_checknullerrEc == true)
                    ProjectModel.CheckValidation = true;
            }
            ProjectModel.CheckValidation = false;
        }
        #endregion

        /// <summary>The project's bending moment model that the screen edits.</summary>
        private BendingMomentModel ProjectModel
        {
            // The container is asked on each access, so this view model keeps no reference of its
            // own to the model.
            get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BendingMomentModel; }
        }

        /// <summary>The screen follows the error list while shown: each change refreshes its error count.</summary>
        private void SetRegisterInfoEvent(bool notifyNow)
        {
            // -= before += keeps a single subscription when this is called again.
            ValidationManager.ErrorListChangedEvent -= OnErrorListChanged;
            ValidationManager.ErrorListChangedEvent += OnErrorListChanged;
            if (notifyNow)
                RaisePropertyChanged("UIValidationErrorCount");
        }

        private void UnRegisterInfoEvent()
        {
            ValidationManager.ErrorListChangedEvent -= OnErrorListChanged;
        }

        private void OnErrorListChanged(object sender, ObservableCollection<CsrsValidationError> errors)
        {
            // Only the count notice is raised; the list passed in isn't read.
            RaisePropertyChanged("UIValidationErrorCount");
        }

        /// <summary>Shows the view in the main region, its argument handed on as the navigation's query.</summary>
        private void NavigateToRegion<T>(string viewName, T argument)
        {
            // Example: ("BendingMomentView", null) gives "BendingMomentView", and an argument
            // "a=1" gives "BendingMomentView?a=1". The null test is never true for value-type
            // arguments.
            RequestNavigate("MainRegion", new Uri(argument == null ? viewName : viewName + "?" + argument, UriKind.Relative));
        }

        /// <summary>The rows of the input type left are let go before the new type's rows are bound.</summary>
        private void ResetSectionRows()
        {
            // Goes through the setter, so bound grids receive the change notice with no rows.
            Permissible = null;
        }

        /// <summary>The totals drawn for the input type left are cleared: they are computed again for the new type.</summary>
        private void ResetCalculationStatus()
        {
            ClearDefaultTBMValues();
        }
    }
}
