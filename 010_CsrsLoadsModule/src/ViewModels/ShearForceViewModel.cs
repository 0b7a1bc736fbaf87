using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Command;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.RuleEngine;
using Csrs.UserinterfaceUtil;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    ///     This class uses to handle the user interactions in the permissible and total shear force.
    /// </summary>
    public class ShearForceViewModel : BaseViewModel
    {
        /// <summary>
        ///     Maps the name of a permissible shear force property to the method that plots it.
        /// </summary>
        private Dictionary<string, PermissibleSFDelegate> m_DGPermissible =
            new Dictionary<string, PermissibleSFDelegate>();

        private NDataAttribute<int> m_checkFrameNumber;
        private IResourceProvider m_ResourceProvider;

        /// <summary>
        /// Permissible Delegate for update of the plotting of the permissible shear force.
        /// </summary>
        private PermissibleSFDelegate m_QswPos;
        private PermissibleSFDelegate m_QswNeg;
        private PermissibleSFDelegate m_QswPPos;
        private PermissibleSFDelegate m_QswPNeg;
        private PermissibleSFDelegate m_QswfPos;
        private PermissibleSFDelegate m_QswfNeg;

        /// <summary>
        /// Load scenario
        /// </summary>
        private EnumDesignLoadScenario m_loadscenario;

        /// <summary>
        /// This boolean field holds whether the permissible tab is selected.
        /// </summary>
        private bool m_isPermissibleTabSelected;

        /// <summary>
        /// This member uses to hold a reference about IRuleManager interface.
        /// </summary>
        private IRuleManager m_ruleManager;

        /// <summary>
        /// The unity container.
        /// </summary>
        private IUnityContainer m_unityContainer;

        /// <summary>
        /// The Logger instance variable.
        /// </summary>
        private ILoggerFacade m_logger;

        /// <summary>
        /// The Permissible member uses to binding to the Permissible grid.
        /// </summary>
        public ObservableCollectionExtention<PermissibleSF> m_permissible;

        /// <summary>
        /// The collection of empty permissible shear force rows found while removing empty rows.
        /// </summary>
        private ObservableCollectionExtention<PermissibleSF> m_permSWSF;

        /// <summary>
        /// This member uses to holds a selected tab in the summary details.
        /// </summary>
        private int m_selectedTabIndex;

        private BaseCommand m_insertingCommand;
        private BaseCommand m_executedelete;
        private BaseCommand m_deletedCommand;
        private string m_executingCommandName;

        /// <summary>
        ///     Delegate is keeping track of permissible shear force method
        /// </summary>
        /// <param name="e">PropertyChanged event</param>
        private delegate void PermissibleSFDelegate(PropertyChangedEventArgs e);

        /// <summary>
        ///     The total shear force collection for constructing the grid.
        /// </summary>
        private ObservableCollection<TotalSFWrapper> m_TSFItems;

        #region SWSF Chart

        /// <summary>
        ///     This observable collection uses to hold values of Shear Force(Qsw maximum positive) graph co-ordinates values.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_QswP;

        /// <summary>
        ///     This observable collection uses to hold values of Shear Force(Qsw maximum negative) graph co-ordinates values.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_QswN;

        /// <summary>
        ///     This observable collection uses to hold values of Shear Force(Qsw maximum positive in Partial Condition) graph
        ///     co-ordinates values.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_QswPP;

        /// <summary>
        ///     This observable collection uses to hold values of Shear Force(Qsw maximum negative in Partial Condition) graph
        ///     co-ordinates values.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_QswPN;

        /// <summary>
        ///     This observable collection uses to hold values of Shear Force(Qsw maximum positive in Flood Condition) graph
        ///     co-ordinates values.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_QswFP;

        /// <summary>
        ///     This observable collection uses to hold values of Shear Force(Qsw maximum negative in Flood Condition) graph
        ///     co-ordinates values.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_QswFN;

        /// <summary>
        ///     This observable collection uses to hold values of Shear Force (Total) Qsw positive graph co-ordinates values.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_QswPTSF;

        /// <summary>
        ///     This observable collection uses to hold values of Shear Force (Total) Qwv positive graph co-ordinates values.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_QwvPTSF;

        /// <summary>
        ///     This observable collection uses to hold values of Shear Force (Total) Q Total positive graph co-ordinates values.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_QTotalP;

        /// <summary>
        ///     This observable collection uses to hold values of Shear Force (Total) Qsw Negative graph co-ordinates values.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_QswNTSF;

        /// <summary>
        ///     This observable collection uses to hold values of Shear Force (Total) Qwv Negative graph co-ordinates values.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_QwvNTSF;

        /// <summary>
        ///     This observable collection uses to hold values of Shear Force (Total) Q Total Negative graph co-ordinates values.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_QTotalN;

        #endregion

        /// <summary>
        ///     Initializes a new instance of the ShearForceViewModel class.
        /// </summary>
        /// <param name="regionManager">The Region Manager instance variable.</param>
        /// <param name="eventAggregator">The Event Aggregator instance variable.</param>
        /// <param name="unityContainer">The Unity Container instance variable.</param>
        /// <param name="_logger">Logger instance variable.</param>
        public ShearForceViewModel(IRegionManager regionManager, IEventAggregator eventAggregator,
            IUnityContainer unityContainer, ILoggerFacade _logger)
            : base(regionManager, eventAggregator)
        {
            m_unityContainer = unityContainer;
            m_logger = _logger;
            SetLocalizeAttributeResource("Csrs.Resources.ShearForce");
            Initialize();
            IsBusy = false;
        }

        /// <summary>
        ///     Gets or sets the PPModel property which is UI(presentation) model which holds values to be displayed in the UI about
        ///     Principal Particulars.
        /// </summary>
        public PrincipleParticularsModel PPModel { get; set; }

        /// <summary>
        ///     Gets or sets the SFModel property which is UI(presentation) model which holds values to be displayed in the UI about
        ///     SFModel.
        /// </summary>
        public ShearForceModel SFModel { get; set; }

        /// <summary>
        ///     Gets or sets the FMModel property which is UI(presentation) model which holds values to be displayed in the UI
        ///     about Frame Table Model.
        /// </summary>
        public FrameTableModel FMModel { get; set; }

        /// <summary>
        ///     Gets or sets the Permissible Shear force details.
        /// </summary>
        public ObservableCollectionExtention<PermissibleSF> Permissible
        {
            get { return m_permissible; }

            set
            {
                m_permissible = value;
                RaisePropertyChanged("Permissible");
            }
        }

        /// <summary>
        /// This property holds a value of the load scenario in enum.
        /// </summary>
        public EnumDesignLoadScenario LoadScenario
        {
            get { return m_loadscenario; }

            set
            {
                // Checks to ensure that, the value passed as parameter is not the same as the existing m_loadscenario variable.
                if (value != m_loadscenario)
                {
                    m_loadscenario = value;

                    // When the scenario changes, the totals grid is cleared and built again.
                    // Setting the same value only raises the notification.
                    m_TSFItems.Clear();

                    CreateTSFItems();
                }
                RaisePropertyChanged("LoadScenario");
            }
        }

        /// <summary>
        ///     This property uses to bind the selected tab index.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return m_selectedTabIndex; }

            set
            {
                m_selectedTabIndex = value;
                // Every tab change rebuilds the total shear force items. The tab index is also
                // used as the load scenario enum value in CreateTSFItems.
                CreateTSFItems();
                RaisePropertyChanged("SelectedTabIndex");
            }
        }

        /// <summary>
        ///     Gets or sets the Total Shear Forces text of the all load density.
        /// </summary>
        public ObservableCollection<TotalSFWrapper> TSFItems
        {
            get { return m_TSFItems; }

            set
            {
                m_TSFItems = value;
                RaisePropertyChanged("TSFItems");
            }
        }

        #region SWSF Chart Plot props

        /// <summary>
        ///     Gets or sets the Shear Force(Qsw maximum positive) plot points of x, y axes
        /// </summary>
        public ObservableCollectionExtention<CsrsChartModel> QswP
        {
            get { return m_QswP; }

            set
            {
                m_QswP = value;
                RaisePropertyChanged("QswP");
            }
        }

        /// <summary>
        ///     Gets or sets the Shear Force(Qsw maximum Negative) plot points of x, y axes
        /// </summary>
        public ObservableCollectionExtention<CsrsChartModel> QswN
        {
            get { return m_QswN; }

            set
            {
                m_QswN = value;
                RaisePropertyChanged("QswN");
            }
        }

        /// <summary>
        ///     Gets or sets the Shear Force(Qsw maximum positive in Partial Condition) plot points of x, y axes
        /// </summary>
        public ObservableCollectionExtention<CsrsChartModel> QswPP
        {
            get { return m_QswPP; }

            set
            {
                m_QswPP = value;
                RaisePropertyChanged("QswPP");
            }
        }

        /// <summary>
        ///     Gets or sets the Shear Force(Qsw maximum Negative in Partial Condition) plot points of x, y axes
        /// </summary>
        public ObservableCollectionExtention<CsrsChartModel> QswPN
        {
            get { return m_QswPN; }

            set
            {
                m_QswPN = value;
                RaisePropertyChanged("QswPN");
            }
        }

        /// <summary>
        ///     Gets or sets the Shear Force(Qsw maximum positive in Flood Condition) plot points of x, y axes
        /// </summary>
        public ObservableCollectionExtention<CsrsChartModel> QswFP
        {
            get { return m_QswFP; }

            set
            {
                m_QswFP = value;
                RaisePropertyChanged("QswFP");
            }
        }

        /// <summary>
        ///     Gets or sets the Shear Force(Qsw maximum Negative in Flood Condition) plot points of x, y axes
        /// </summary>
        public ObservableCollectionExtention<CsrsChartModel> QswFN
        {
            get { return m_QswFN; }

            set
            {
                m_QswFN = value;
                RaisePropertyChanged("QswFN");
            }
        }

        /// <summary>
        ///     Gets or sets the Shear Force (Total) Qsw positive plot points of x, y axes
        /// </summary>
        public ObservableCollectionExtention<CsrsChartModel> QswPTSF
        {
            get { return m_QswPTSF; }

            set
            {
                m_QswPTSF = value;
                RaisePropertyChanged("QswPTSF");
            }
        }

        /// <summary>
        ///     Gets or sets the Shear Force (Total) Qwv positive plot points of x, y axes
        /// </summary>
        public ObservableCollectionExtention<CsrsChartModel> QwvPTSF
        {
            get { return m_QwvPTSF; }

            set
            {
                m_QwvPTSF = value;
                RaisePropertyChanged("QwvPTSF");
            }
        }

        /// <summary>
        ///     Gets or sets the Shear Force (Total) Q Total positive plot points of x, y axes
        /// </summary>
        public ObservableCollectionExtention<CsrsChartModel> QTotalP
        {
            get { return m_QTotalP; }

            set
            {
                m_QTotalP = value;
                RaisePropertyChanged("QTotalP");
            }
        }

        /// <summary>
        ///     Gets or sets the Shear Force (Total) Qsw Negative plot points of x, y axes
        /// </summary>
        public ObservableCollectionExtention<CsrsChartModel> QswNTSF
        {
            get { return m_QswNTSF; }

            set
            {
                m_QswNTSF = value;
                RaisePropertyChanged("QswNTSF");
            }
        }

        /// <summary>
        ///     Gets or sets the Shear Force (Total) Qwv Negative plot points of x, y axes
        /// </summary>
        public ObservableCollectionExtention<CsrsChartModel> QwvNTSF
        {
            get { return m_QwvNTSF; }

            set
            {
                m_QwvNTSF = value;
                RaisePropertyChanged("QwvNTSF");
            }
        }

        /// <summary>
        ///     Gets or sets the Shear Force (Total) Q Total Negative plot points of x, y axes
        /// </summary>
        public ObservableCollectionExtention<CsrsChartModel> QTotalN
        {
            get { return m_QTotalN; }

            set
            {
                m_QTotalN = value;
                RaisePropertyChanged("QTotalN");
            }
        }

        #endregion

        /// <summary>
        ///     Gets the Add command.
        /// </summary>
        public BaseCommand InsertingCommand
        {
            get { return m_insertingCommand; }
        }

        /// <summary>
        ///     Gets the command executed after a row has been deleted.
        /// </summary>
        public BaseCommand DeletedCommand
        {
            get { return m_deletedCommand; }
        }

        /// <summary>
        ///     The Executing command is holds the command which into buffer before inserting the row into grid.
        ///     This will help when we doing paste shear force values into shear force grid by using Tab key.
        ///     When we press Tab key after pasting the last column then a newly row will be added in between the pasting process
        ///     so ,due to this
        ///     will not paste all the row values.
        /// </summary>
        public string ExecutingCommand
        {
            get { return m_executingCommandName; }

            set
            {
                // When a paste ends, that is when the value goes from "Paste" to null, the
                // redrawing skipped in Item_PropertyChanged during the paste is done once.
                if (value == null && string.CompareOrdinal(m_executingCommandName, "Paste") == 0)
                {
                    ClearDefaultTotalSFValues();

                    CreateGraphForExisting();
                }

                m_executingCommandName = value;
            }
        }

        /// <summary>
        ///     This property uses to bind the permissible tab is selected or not.
        /// </summary>
        public bool IsPermissibleTabSelected
        {
            get { return m_isPermissibleTabSelected; }
            set
            {
                m_isPermissibleTabSelected = value;
                RaisePropertyChanged("IsPermissibleTabSelected");
            }
        }

        /// <summary>
        ///     This property gets the model name.
        /// </summary>
        protected override string Model
        {
            get { return typeof(ShearForceModel).Name; }
        }

        /// <summary>
        ///     Refreshes the grid and the charts after a shear force row is deleted.
        /// </summary>
        /// <param name="p_objParam">The parameter object.</param>
        private void ExecuteDeleted(object p_objParam)
        {
            // Collection change notifications are suppressed while rows are pruned. Otherwise each
            // removal would raise PSWSF_CollectionChanged, which prunes and redraws again inside
            // this loop.
            SFModel.SuppressCollectionChanged = true;
            CheckAndRemoveEmptyRows();
            SFModel.SuppressCollectionChanged = false;

            // The total series are cleared before the permissible series are redrawn, so the
            // charts match the rows left after pruning.
            ClearDefaultTotalSFValues();
            CreateGraphForExisting();
            // If the deleted row was the last one, an empty row is added back so the grid still
            // has a row for input.
            if (SFModel.Permissible.Count == 0)
            {
                AddPermissibleEmptyRow();
            }
        }

        /// <summary>
        ///     Deletes a shear force row.
        /// </summary>
        /// <param name="p_objParam">The parameter object.</param>
        private void ExecuteDelete(object p_objParam)
        {
        }

        /// <summary>
        ///     Adds a new shear force row.
        /// </summary>
        /// <param name="p_objParam">The parameter object.</param>
        private void ExecuteInsert(object p_objParam)
        {
        }

        /// <summary>
        ///     This callback method will be invoked whenever the navigation is into/away from the region.
        /// </summary>
        /// <param name="navigationContext">Navigation Context.</param>
        /// <param name="continuationCallback">Callback hits the view.</param>
        public override void ConfirmNavigationRequest(NavigationContext navigationContext,
            Action<bool> continuationCallback)
        {
            Deactivate(SelectedModuleDetail.ModuleName);
            base.ConfirmNavigationRequest(navigationContext, continuationCallback);

            // The listener for row changes is removed only when Count is 0, so the permissible
            // rows stay hooked up while the view is still in use.
            if (Count == 0)
            {
                EventManager.NotifyMessage("ShearForceView", null);
                // Stop listening to the property changes of the permissible rows.
                SFModel.Permissible.ItemChanged -= Item_PropertyChanged;
            }
        }

        /// <summary>
        ///     Initializes the view while loading any assembly or coming back from the other menu.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // To disable the CollectionChanged event.
            SFModel.SuppressCollectionChanged = true;

            SFModel.Refresh();

            // To Enable the CollectionChanged event.
            SFModel.SuppressCollectionChanged = false;
        }

        /// <summary>
        ///     Deactivates the view when moving away from it.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Empty rows are pruned on leaving the view with notifications suppressed, so they are
            // not kept in the model and no redraw is set off.
            UnSubscribeEvents();

            // To disable the CollectionChanged event.
            SFModel.SuppressCollectionChanged = true;

            CheckAndRemoveEmptyRows();

            // To Enable the CollectionChanged event.
            SFModel.SuppressCollectionChanged = false;

            base.OnNavigatedFrom(navigationContext);
        }

        /// <summary>
        ///     Removes the permissible shear force rows which have no values, keeping at least one row.
        /// </summary>
        public void CheckAndRemoveEmptyRows()
        {
            // Pruning only runs when there is more than one row, so a single row, even an empty
            // one, is always left in place for the grid to edit.
            if (SFModel.Permissible.Count > 1)
            {
                // m_permSWSF is reused between calls, so it must be cleared first or rows found on
                // an earlier call would be removed again.
                m_permSWSF.Clear();

                foreach (PermissibleSF itemPerm in SFModel.Permissible)
                {
                    // A row counts as empty only when all eight inputs, frame number, offset and
                    // the six Qsw values, have no value. One filled field keeps the row.
                    if (!itemPerm.FrameNo.Nvalue.HasValue &&
                        !itemPerm.Offset.Nvalue.HasValue &&
                        !itemPerm.QswPos.Nvalue.HasValue &&
                        !itemPerm.QswNeg.Nvalue.HasValue &&
                        !itemPerm.QswPPos.Nvalue.HasValue &&
                        !itemPerm.QswPNeg.Nvalue.HasValue &&
                        !itemPerm.QswFPos.Nvalue.HasValue &&
                        !itemPerm.QswFNeg.Nvalue.HasValue)
                    {
                        m_permSWSF.Add(itemPerm);
                    }
                }

                // If every row is empty, rows are removed until one is left. For example, with
                // three empty rows the first two go and the third stays, because the count check
                // then fails.
                if (m_permSWSF.Count == SFModel.Permissible.Count)
                {
                    foreach (PermissibleSF emptyRow in m_permSWSF)
                    {
                        // Errors are cleared before the row is removed, so validation errors of a
                        // row that no longer exists are not left behind.
                        emptyRow.ClearAllBrokenRules();
                        if (SFModel.Permissible.Count > 1)
                        {
                            SFModel.Permissible.Remove(emptyRow);
                        }
                    }
                }
                else
                {
                    // At least one row here has a value, so every empty row can be removed without
                    // leaving the collection empty.
                    foreach (PermissibleSF emptyRow in m_permSWSF)
                    {
                        emptyRow.ClearAllBrokenRules();
                        SFModel.Permissible.Remove(emptyRow);
                    }
                }
            }
        }

        /// <summary>
        ///     Loads the models, the plotting delegates and the commands of the view.
        /// </summary>
        public void Initialize()
        {
            // The order matters. The models must be loaded before the collections are set up and
            // validated, and the delegate map must be filled before any row edit calls into it.
            m_ruleManager = m_unityContainer.Resolve<IRuleManager>();
            PPModel = PrincipleParticularsModel.Instance;
            SFModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ShearForceModel;
            FMModel = FrameTableModel.Instance;

            m_QswPos = new PermissibleSFDelegate(QswPosPoints);
            m_QswNeg = new PermissibleSFDelegate(QswNegPoints);
            m_QswPPos = new PermissibleSFDelegate(QswPPosPoints);
            m_QswPNeg = new PermissibleSFDelegate(QswPNegPoints);
            m_QswfPos = new PermissibleSFDelegate(QswFPosPoints);
            m_QswfNeg = new PermissibleSFDelegate(QswFNegPoints);

            // The keys must match the PermissibleSF property names raised in Item_PropertyChanged
            // exactly.
            m_DGPermissible = new Dictionary<string, PermissibleSFDelegate>();
            m_DGPermissible.Add("QswPos", m_QswPos);
            m_DGPermissible.Add("QswNeg", m_QswNeg);
            m_DGPermissible.Add("QswPPos", m_QswPPos);
            m_DGPermissible.Add("QswPNeg", m_QswPNeg);
            m_DGPermissible.Add("QswFPos", m_QswfPos);
            m_DGPermissible.Add("QswFNeg", m_QswfNeg);

            InitializeCollections();
            ValidateFields();
            CreateGraphForExisting();
            // This also attaches Item_PropertyChanged. Calling it again adds the handler a second
            // time, so every edit would then be handled twice.
            AddPermissibleEmptyRow();

            m_insertingCommand = new BaseCommand(ExecuteInsert);
            m_deletedCommand = new BaseCommand(ExecuteDeleted);
            m_executedelete = new BaseCommand(ExecuteDelete);

            // Setting the scenario builds the totals grid. This needs TSFItems to exist already,
            // which InitializeCollections makes sure of.
            LoadScenario = EnumDesignLoadScenario.HogCdm;
            IsPermissibleTabSelected = true;
            Header = GetLocalizeAttributeDescription("Shear_Force");
        }

        /// <summary>
        ///     Initializes the collection
        /// </summary>
        private void InitializeCollections()
        {
            QswP = QswP ?? new ObservableCollectionExtention<CsrsChartModel>();
            QswN = QswN ?? new ObservableCollectionExtention<CsrsChartModel>();
            QswPP = QswPP ?? new ObservableCollectionExtention<CsrsChartModel>();
            QswPN = QswPN ?? new ObservableCollectionExtention<CsrsChartModel>();
            QswFP = QswFP ?? new ObservableCollectionExtention<CsrsChartModel>();
            QswFN = QswFN ?? new ObservableCollectionExtention<CsrsChartModel>();
            QswPTSF = QswPTSF ?? new ObservableCollectionExtention<CsrsChartModel>();
            QwvPTSF = QwvPTSF ?? new ObservableCollectionExtention<CsrsChartModel>();
            QTotalP = QTotalP ?? new ObservableCollectionExtention<CsrsChartModel>();
            QswNTSF = QswNTSF ?? new ObservableCollectionExtention<CsrsChartModel>();
            QwvNTSF = QwvNTSF ?? new ObservableCollectionExtention<CsrsChartModel>();
            QTotalN = QTotalN ?? new ObservableCollectionExtention<CsrsChartModel>();

            // Existing collections are kept and only nulls are replaced, so data already loaded in
            // the shared model survives.
            SFModel.TotalSFOutputs = SFModel.TotalSFOutputs ?? new ObservableCollectionExtention<TotalSFOutput>();
            SFModel.Permissible = SFModel.Permissible ?? new ObservableCollectionExtention<PermissibleSF>();

            Permissible = Permissible ?? new ObservableCollectionExtention<PermissibleSF>();

            // TSFItems is always replaced, unlike the other collections, so the totals grid starts
            // empty.
            TSFItems = new ObservableCollection<TotalSFWrapper>();

            m_permSWSF = m_permSWSF ?? new ObservableCollectionExtention<PermissibleSF>();
            // This subscribes on each call. Calling it twice on the same model would run the
            // collection handler twice.
            SFModel.Permissible.CollectionChanged += PSWSF_CollectionChanged;
        }

        private void AddPermissibleEmptyRow()
        {
            if (SFModel.Permissible.Count == 0)
            {
                PermissibleSF perSWSF = new PermissibleSF();
                SFModel.Permissible.Add(perSWSF);
            }

            // The handler is attached even when no row is added, so edits to rows already present
            // are still tracked.
            SFModel.Permissible.ItemChanged += Item_PropertyChanged;
        }

        /// <summary>
        ///     The Property changed event from the Model.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">The NotifyCollectionChangeEventArgs.</param>
        private void Item_PropertyChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            string propertyName = e.PropertyName;

            // During a paste, values arrive field by field, so redrawing and adding rows are put
            // off until ExecutingCommand goes back to null. Only frame-number validation is run
            // when an Offset arrives.
            if (string.CompareOrdinal(ExecutingCommand, "Paste") == 0)
            {
                if (e.PropertyName == "Offset")
                {
                    ValidateProperty();
                }

                return;
            }

            // This assumes the sender is the permissible collection and that e.Index points at the
            // changed row.
            PermissibleSF _permissible = (sender as ObservableCollectionExtention<PermissibleSF>)[e.Index];

            // Any property other than FrameNo or Offset is expected to be one of the six keys in
            // m_DGPermissible. Another name would throw at the dictionary lookup below.
            if (propertyName != "FrameNo" && propertyName != "Offset")
            {
                // The charts are redrawn here only while some row still has an empty field. When
                // every field is filled, the plot delegate below redraws only the series that
                // changed.
                if (!CheckForAllRowsHasValue())
                {
                    ClearDefaultTotalSFValues();
                    CreateGraphForExisting();
                }

                // Validation error codes are built from property name, row sequence number and
                // "ShearForceModel". If this cell has an error, all permissible series are redrawn
                // and the single-series update is skipped.
                if (SFModel.GetValidationErrors()
                                   .Count(p => p.ErrorCode.Equals(propertyName + _permissible.RowId + "ShearForceModel")) > 0)
                {
                    CreateGraphForExisting();
                    return;
                }

                // This reads the last frame spacing row. If FrameSpacings is empty, the index is
                // -1 and the lookup fails.
                int numOfFS = FMModel.FrameSpacing.Count - 1;  // For last frame space row
                // The last spacing row may have no end frame. In that case its start frame is the
                // upper bound of the valid frame range.
                if (!FMModel.FrameSpacing[numOfFS].EndFrame.Nvalue.HasValue)
                {
                    m_checkFrameNumber = FMModel.FrameSpacing[numOfFS].StartFrame;
                }
                else
                {
                    m_checkFrameNumber = FMModel.FrameSpacing[numOfFS].EndFrame;
                }

                // A value change is plotted only when the row's frame number lies within the frame
                // table, from the first spacing's start frame to the bound found above. A null
                // frame number fails both comparisons.
                if (_permissible.FrameNo.Value >= (int)FMModel.FrameSpacing[0].StartFrame &&
                    _permissible.FrameNo.Value <= (int)m_checkFrameNumber)
                {
                    ClearDefaultTotalSFValues();

                    // Only the series for the edited property is redrawn, through the delegate
                    // registered in Initialize.
                    m_DGPermissible[propertyName](e);
                }
            }
            else
            {
                if (propertyName == "FrameNo" || propertyName == "Offset")
                {
                    // All frame numbers are checked again because a change to one row's frame can
                    // affect how other rows validate.
                    ValidateProperty();

                    // When the frame number changes, the offset is checked again against the new
                    // frame, but only if an offset has been entered.
                    if (_permissible != null && propertyName == _permissible.FrameNo.Name)
                    {
                        if (_permissible.Offset.Nvalue.HasValue)
                        {
                            _permissible.ValidateProperty(_permissible.Offset.Name);
                        }
                    }

                    if (SFModel.GetValidationErrors()
                                       .Count(p => p.ErrorCode.Equals("FrameNo" + _permissible.RowId + "ShearForceModel")) > 0)
                    {
                        CreateGraphForExisting();
                        return;
                    }
                }

                if (_permissible.FrameNo.Nvalue.HasValue)
                {
                    int _numOfFS = FMModel.FrameSpacing.Count - 1;  // For last frame space row
                    if (!FMModel.FrameSpacing[_numOfFS].EndFrame.Nvalue.HasValue)
                    {
                        m_checkFrameNumber = FMModel.FrameSpacing[_numOfFS].StartFrame;
                    }
                    else
                    {
                        m_checkFrameNumber = FMModel.FrameSpacing[_numOfFS].EndFrame;
                    }

                    if (_permissible.FrameNo.Value >= (int)FMModel.FrameSpacing[0].StartFrame &&
                        _permissible.FrameNo.Value <= (int)m_checkFrameNumber)
                    {
                        ClearDefaultTotalSFValues();
                        CreateGraphForExisting();
                    }
                }
            }

            // This runs after every edit except paste and the early returns for errors, so a new
            // row is added once the last row is complete.
            AddNewPermissibleRow(e.Index);
        }

        /// <summary>
        ///     Checks whether all rows has value or not and return boolean value as True or False.
        /// </summary>
        /// <returns>True or False for all rows has value or not.</returns>
        private bool CheckForAllRowsHasValue()
        {
            // A row counts as complete only when every attribute has a value, including the frame
            // number and the offset.
            return SFModel.Permissible.All(p => p.Attributes.Values.All(o => o.HasValue));
        }

        /// <summary>
        ///     Adds a new empty row when the last row has been edited and all rows have values.
        /// </summary>
        /// <param name="index">row index</param>
        private void AddNewPermissibleRow(int index)
        {
            // FrameNo of the edited row is checked again before deciding whether to add a row.
            SFModel.Permissible[index].ValidateProperty(SFModel.Permissible[index].FrameNo.Name);

            if (SFModel.Permissible.All(p => p.Attributes.Values.All(o => o.HasValue)))
            {
                var _itemCount = index;
                // A new empty row is added only when the edited row is the last one, its place in
                // the project's rows equal to the index. This stops an edit in a middle row from adding rows.
                if (_itemCount == SFModel.Permissible[SFModel.Permissible.Count - 1].RowNo)
                {
                    PermissibleSF newRows = new PermissibleSF();
                    SFModel.Permissible.Add(newRows);
                }
            }
        }

        private void LoadTotalShearForce()
        {
            if (FMModel.FrameLocation != null)
            {
                try
                {
                    // A failure in the rule engine is only logged. The totals grid is then built
                    // from whatever outputs the model already holds.
                    m_ruleManager.LoadsInfo.CalculateShearForce();
                }
                catch (Exception _ex)
                {
                    m_logger.Log(_ex.Message, Category.Exception, Priority.High);
                }
            }
        }

        private void ClearDefaultValues()
        {
            QswP.Clear();
            QswN.Clear();
            QswPP.Clear();
            QswPN.Clear();
            QswFP.Clear();
            QswFN.Clear();
        }

        private void ClearDefaultTotalSFValues()
        {
            QswPTSF.Clear();
            QwvPTSF.Clear();
            QTotalP.Clear();
            QswNTSF.Clear();
            QwvNTSF.Clear();
            QTotalN.Clear();

            m_TSFItems.Clear();
        }

        private void CreateGraphForExisting()
        {
            if (SFModel.Permissible != null)
            {
                QswPosPoints(null);
                QswNegPoints(null);
                QswPPosPoints(null);
                QswPNegPoints(null);
                QswFPosPoints(null);
                QswFNegPoints(null);
            }
        }

        private void ValidateFields()
        {
            foreach (PermissibleSF itemPerm in SFModel.Permissible)
            {
                itemPerm.Validate(false);
            }
        }

        private void ValidateProperty()
        {
            foreach (PermissibleSF itemPerm in SFModel.Permissible)
            {
                if (itemPerm.FrameNo.Nvalue.HasValue)
                {
                    itemPerm.ValidateProperty(itemPerm.FrameNo.Name);
                }
            }
        }

        /// <summary>
        /// This method is used to create an Total shear force table.
        /// </summary>
        private void CreateTSFItems()
        {
            LoadTotalShearForce();

            // Old total series are cleared only when the model is modified. Otherwise new points
            // are appended to the ones already in the series.
            if (SFModel.IsModified)
            {
                ClearDefaultTotalSFValues();
            }

            string _frame = null;

            // The tab index is turned into a resource key to get the scenario label that goes into
            // each legend.
            _frame = GetLocalizeAttributeDescription(SelectedTabIndex.ToString());
            // Outputs with no frame table sequence number are skipped in both the grid and the
            // charts.
            foreach (TotalSFOutput item in
                SFModel.TotalSFOutputs.Where(p => p.FrameNumber.Nvalue.HasValue))
            {
                TotalSFWrapper perdata = new TotalSFWrapper(item, sm_tabScenarios[SelectedTabIndex]);
                TSFItems.Add(perdata);

                // Each total series is added to only when its value exists, so the series can
                // differ in length.
                if (item.SFItem[sm_tabScenarios[SelectedTabIndex]].QswFPos.Nvalue.HasValue)
                {
                    CsrsChartModel modelQswP = new CsrsChartModel(
                        (double)item.X,
                        item.SFItem[sm_tabScenarios[SelectedTabIndex]].QswFPos.Nvalue,
                        string.Format(GetLocalizeAttributeDescription("Legend_Qsw"), _frame));
                    QswPTSF.Add(modelQswP);
                }

                if (item.SFItem[sm_tabScenarios[SelectedTabIndex]].QwvFPos.Nvalue.HasValue)
                {
                    CsrsChartModel modelQwvP = new CsrsChartModel(
                        (double)item.X,
                        item.SFItem[sm_tabScenarios[SelectedTabIndex]].QwvFPos.Nvalue,
                        string.Format(GetLocalizeAttributeDescription("Legend_Qwv"), _frame));
                    QwvPTSF.Add(modelQwvP);
                }

                if (item.SFItem[sm_tabScenarios[SelectedTabIndex]].QTotalPos.Nvalue.HasValue)
                {
                    CsrsChartModel modelQTotalP = new CsrsChartModel(
                        (double)item.X,
                        item.SFItem[sm_tabScenarios[SelectedTabIndex]].QTotalPos.Nvalue,
                        string.Format(GetLocalizeAttributeDescription("Legend_QTotal"), _frame));
                    QTotalP.Add(modelQTotalP);
                }

                if (item.SFItem[sm_tabScenarios[SelectedTabIndex]].QswFNeg.Nvalue.HasValue)
                {
                    CsrsChartModel modelQswN = new CsrsChartModel(
                        (double)item.X,
                        item.SFItem[sm_tabScenarios[SelectedTabIndex]].QswFNeg.Nvalue,
                        string.Format(GetLocalizeAttributeDescription("Legend_Qsw"), _frame));
                    QswNTSF.Add(modelQswN);
                }

                if (item.SFItem[sm_tabScenarios[SelectedTabIndex]].QwvFNeg.Nvalue.HasValue)
                {
                    CsrsChartModel modelQwvN = new CsrsChartModel(
                        (double)item.X,
                        item.SFItem[sm_tabScenarios[SelectedTabIndex]].QwvFNeg.Nvalue,
                        string.Format(GetLocalizeAttributeDescription("Legend_Qwv"), _frame));
                    QwvNTSF.Add(modelQwvN);
                }

                if (item.SFItem[sm_tabScenarios[SelectedTabIndex]].QTotalNeg.Nvalue.HasValue)
                {
                    CsrsChartModel modelQTotalN = new CsrsChartModel(
                        (double)item.X,
                        item.SFItem[sm_tabScenarios[SelectedTabIndex]].QTotalNeg.Nvalue,
                        string.Format(GetLocalizeAttributeDescription("Legend_QTotal"), _frame));
                    QTotalN.Add(modelQTotalN);
                }
            }
        }

        #region SWSF Chart plot methods

        private void QswPosPoints(PropertyChangedEventArgs e)
        {
            // The series is left empty when no row has a QswPos value, or when every row's QswPos
            // has an error.
            if (SFModel.Permissible.Where(p => p.QswPos.Nvalue.HasValue).Count() == 0 ||
                (SFModel.Permissible.Where(p => p.QswPos.HasError).Count() ==
                 SFModel.Permissible.Count))
            {
                QswP.Clear();
                return;
            }

            QswP.Clear();

            CsrsChartModel model = null;
            foreach (TotalSFOutput item in
                SFModel.TotalSFOutputs.Where(p => p.FrameNumber.Nvalue.HasValue))
            {
                model = new CsrsChartModel(
                    (double)item.X,
                    item.SFItem[EnumDesignLoadScenario.HogCdm].QswFPos.Nvalue,
                    GetLocalizeAttributeDescription("Legend_Qsw_Seagoing"));

                // Positive series keep only points whose X is not negative, and negative series
                // only points whose X is not positive.
                if (!(model.XValue < 0))
                {
                    QswP.Add(model);
                }
            }
        }

        private void QswNegPoints(PropertyChangedEventArgs e)
        {
            if (SFModel.Permissible.Where(p => p.QswNeg.Nvalue.HasValue).Count() == 0 ||
                (SFModel.Permissible.Where(p => p.QswNeg.HasError).Count() ==
                 SFModel.Permissible.Count))
            {
                QswN.Clear();
                return;
            }

            QswN.Clear();

            CsrsChartModel model = null;
            foreach (TotalSFOutput item in
                SFModel.TotalSFOutputs.Where(p => p.FrameNumber.Nvalue.HasValue))
            {
                model = new CsrsChartModel(
                    (double)item.X,
                    item.SFItem[EnumDesignLoadScenario.HogCdm].QswFNeg.Nvalue,
                    GetLocalizeAttributeDescription("Legend_Qsw_Seagoing"));
                // This is the mirror of the positive series. Points with X greater than zero are
                // left out.
                if (!(model.XValue > 0))
                {
                    QswN.Add(model);
                }
            }
        }

        private void QswPPosPoints(PropertyChangedEventArgs e)
        {
            if (SFModel.Permissible.Where(p => p.QswPPos.Nvalue.HasValue).Count() == 0 ||
                (SFModel.Permissible.Where(p => p.QswPPos.HasError).Count() ==
                 SFModel.Permissible.Count))
            {
                QswPP.Clear();
                return;
            }

            QswPP.Clear();

            CsrsChartModel model = null;
            foreach (TotalSFOutput item in
                SFModel.TotalSFOutputs.Where(p => p.FrameNumber.Nvalue.HasValue))
            {
                model = new CsrsChartModel(
                    (double)item.X,
                    item.SFItem[EnumDesignLoadScenario.HarbourCdm].QswFPos.Nvalue,
                    GetLocalizeAttributeDescription("Legend_Qsw_HarbourTesting"));
                if (!(model.XValue < 0))
                {
                    QswPP.Add(model);
                }
            }
        }

        private void QswPNegPoints(PropertyChangedEventArgs e)
        {
            if (SFModel.Permissible.Where(p => p.QswPNeg.Nvalue.HasValue).Count() == 0 ||
                (SFModel.Permissible.Where(p => p.QswPNeg.HasError).Count() ==
                 SFModel.Permissible.Count))
            {
                QswPN.Clear();
                return;
            }

            QswPN.Clear();

            CsrsChartModel model = null;
            foreach (TotalSFOutput item in
                SFModel.TotalSFOutputs.Where(p => p.FrameNumber.Nvalue.HasValue))
            {
                model = new CsrsChartModel(
                    (double)item.X,
                    item.SFItem[EnumDesignLoadScenario.HarbourCdm].QswFNeg.Nvalue,
                    GetLocalizeAttributeDescription("Legend_Qsw_HarbourTesting"));
                if (!(model.XValue > 0))
                {
                    QswPN.Add(model);
                }
            }
        }

        private void QswFPosPoints(PropertyChangedEventArgs e)
        {
            if (SFModel.Permissible.Where(p => p.QswFPos.Nvalue.HasValue).Count() == 0 ||
                (SFModel.Permissible.Where(p => p.QswFPos.HasError).Count() ==
                 SFModel.Permissible.Count))
            {
                QswFP.Clear();
                return;
            }

            QswFP.Clear();

            CsrsChartModel model = null;
            foreach (TotalSFOutput item in
                SFModel.TotalSFOutputs.Where(p => p.FrameNumber.Nvalue.HasValue))
            {
                model = new CsrsChartModel(
                    (double)item.X,
                    item.SFItem[EnumDesignLoadScenario.MinMaxCdm].QswFPos.Nvalue,
                    GetLocalizeAttributeDescription("Legend_Qswf_FloodedatSea"));
                if (!(model.XValue < 0))
                {
                    QswFP.Add(model);
                }
            }
        }

        private void QswFNegPoints(PropertyChangedEventArgs e)
        {
            if (SFModel.Permissible.Where(p => p.QswFNeg.Nvalue.HasValue).Count() == 0 ||
                (SFModel.Permissible.Where(p => p.QswFNeg.HasError).Count() ==
                 SFModel.Permissible.Count))
            {
                QswFN.Clear();
                return;
            }

            QswFN.Clear();

            CsrsChartModel model = null;
            foreach (TotalSFOutput item in
                SFModel.TotalSFOutputs.Where(p => p.FrameNumber.Nvalue.HasValue))
            {
                model = new CsrsChartModel(
                    (double)item.X,
                    item.SFItem[EnumDesignLoadScenario.MinMaxCdm].QswFNeg.Nvalue,
                    GetLocalizeAttributeDescription("Legend_Qswf_FloodedatSea"));
                if (!(model.XValue > 0))
                {
                    QswFN.Add(model);
                }
            }
        }

        #endregion

        /// <summary>
        /// Used to set the text in the UI with the resource based on BaseName which is enum 
        /// </summary>        
        private void SetLocalizeAttributeResource(string _EnumFile)
        {
            m_ResourceProvider = m_unityContainer.Resolve<IResourceProvider>();
            m_ResourceProvider.Initialize(_EnumFile);
        }

        /// <summary>
        /// Used to Get the description for the respective key
        /// </summary>
        /// <param name="_Key"></param>
        /// <returns></returns>
        private string GetLocalizeAttributeDescription(string _Key)
        {
            // With no resource provider, an empty label is returned instead of throwing.
            return this.m_ResourceProvider != null ? this.m_ResourceProvider.Get(_Key).ToString() : string.Empty;
        }

        /// <summary>
        /// Removes the empty rows and redraws the charts when items are pasted or inserted into the collection.
        /// </summary>
        /// <param name="sender">Event sender obeject.</param>
        /// <param name="e">Notify Collection Change event.</param>
        private void PSWSF_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Pruning and redrawing happen only for paste-on-add-new or the latest insert. Other
            // collection changes are left to the row-level handler.
            if (IsPastingOnAddNew || IsLatestInsert)
            {
                //To disable the CollectionChanged event.
                SFModel.SuppressCollectionChanged = true;

                CheckAndRemoveEmptyRows();

                //To Enable the CollectionChanged event.
                SFModel.SuppressCollectionChanged = false;

                ClearDefaultTotalSFValues();
                CreateGraphForExisting();
            }
        }

        /// <summary>The scenario each tab shows: seagoing, harbour and testing, flooded at sea.</summary>
        private static readonly EnumDesignLoadScenario[] sm_tabScenarios = { EnumDesignLoadScenario.HogCdm, EnumDesignLoadScenario.HarbourCdm, EnumDesignLoadScenario.MinMaxCdm };

        /// <summary>Set by the grid while rows are pasted onto its add-new row, or a row was just inserted.</summary>
        public bool IsPastingOnAddNew { get; set; }
        public bool IsLatestInsert { get; set; }

        /// <summary>The screen's entry: its module and view.</summary>
        public Selection SelectedModuleDetail { get; } = new Selection { ModuleName = "BasicDataModule", ViewName = "ShearForceView" };

        /// <summary>The modules the screen stays open in; when none is left the rows' listener goes.</summary>
        private readonly HashSet<string> m_openModules = new HashSet<string>();
        private int Count => m_openModules.Count;
        private void Deactivate(string moduleName) => m_openModules.Remove(moduleName);
    }
}
