/*
 * Runs the tank detection grid for the active model, drawing its rows from the shared
 * RuleDataModel.Instance tank list and talking to a socket peer through pipe-separated command
 * strings. On navigation in, socket handlers are attached and PopulateData maps already detected
 * tanks through the TankElementsMapping wrapper, rebuilds FinalGridData and pushes it to the grid.
 * TankSearch runs TankDetection behind the progress bar; the later "TankSearch|ModelExtents|"
 * reply is marshalled onto the UI dispatcher and handled by HandleMessageFromPatron. Selection is
 * kept in step with the Compartments group tree through an IGroupsTreeSync registered in
 * RemoveDirtiness or CallFromView. Navigating away detaches the handlers that OnNavigatedTo
 * attached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.FEModelModule.Views;
using Csrs.Interfaces;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class TankDetectionLocalViewModel : BaseViewModel, IGridSync

    {
        private TankDefinition _ActiveRowData;
        private ObservableCollection<object> _TDSelectedItemsList;
        /// <summary>
        /// Grid rows: tanks from CreatedTanks whose CreatedBy converts to ActiveModelID.
        /// PopulateData clears and refills it in place, and OnModelActivated clears it.
        /// </summary>
        private ObservableCollectionExtention<TankDefinition> _FinalGridData;
        private int m_SelIndex;
        /// <summary>
        /// Every command to the peer goes through this service as a pipe-separated string. Its
        /// MessageReceived and ErrorDetected events are attached in OnNavigatedTo and detached in
        /// OnNavigatedFrom.
        /// </summary>
        private ISocketServices m_SocketService;
        private bool m_IsBusy;
        private Visibility m_TankDetectionVisibility;
        private bool _IsYZActive;
        private int m_activeModelID;
        private IUnityContainer m_csrsContainer;
        private double m_Xmin;
        private double m_Xmax;
        private ICsrsApplicationBusyService _appService;
        private DefineTransSectionView m_DTSDialog;
        private object m_TDSelectedDataItems;
        private IGroupTreeService m_GroupTreeService;
        private bool m_IsXYZVisible;
        private bool m_IsPressDEnabled;
        private bool m_IsPressDChecked;
        private bool isSelectionComplete;
        private ObservableCollection<SearchGroup> m_SearchGroups;
        private IProgressbar m_bsyIndicator;
        private bool m_IsFromGroupTree;
        /// <summary>
        /// Tree-sync object registered with this view model under GroupTreeContext.TankView. It is
        /// resolved in RemoveDirtiness's queued action or on a "SelectRowBasedonGroupTree" view
        /// request.
        /// </summary>
        private IGroupsTreeSync m_groupTreeSync;
        /// <summary>
        /// Shared RuleDataModel.Instance model. It holds CreatedTanks for all models, search groups
        /// keyed by model ID, and the IsDirty flag that RemoveDirtiness checks and clears.
        /// </summary>
        private TankDetectionModel m_tankDetection;
        /// <summary>
        /// Receives compartment IDs from tankMapping in PopulateData, which then reads it to find
        /// tanks the active model does not yet own.
        /// </summary>
        private List<int> TDOutput;
        /// <summary>
        /// Tanks newly registered by PopulateData. When it is non-empty, PushDataToGrid sends a
        /// creategroups command for the compartment groups.
        /// </summary>
        private List<TankDefinition> TankGroupCreateLst;
        private int eventCounter;
        private object m_SelectedDataObjects;
        private object m_RGSelectedDataItems;
        private IDialogService m_dialogService;
        /// <summary>
        /// Set true after a single undetected tank has been plotted with its x range, so selecting
        /// it again does not resend the plot. It is cleared when the selection list is set from the
        /// group tree, or when a detected tank's cell is selected.
        /// </summary>
        private bool fullmodel;

        private List<string> m_SearchTankGroupValues = new List<string>();
        private TankDefinition m_ActiveTankNow = new TankDefinition();
        private TDReferenceGridEntity m_ActiveRefData = new TDReferenceGridEntity();
        private bool m_IsTDEnabled = true;
        private string m_sErrorMsg = string.Empty;
        /// <summary>
        /// -1 means no tank row is selected. OnTDSelectionChanged does nothing while it stays at
        /// -1.
        /// </summary>
        private int m_tankDectectionSelIndex = -1;
        private int m_refPointSelIndex = -1;
        /// <summary>
        /// Holds the reference row index that was current before the last change of
        /// RPSelectedIndex.
        /// </summary>
        private int m_prevRefPointSelIndex = -1;
        private bool m_processPatranPlot = true;
        private bool m_IsFirstRun = true;

        /// <summary>
        /// TankDetectionLocalViewModel Constructor
        /// </summary>
        /// <param name="regionManager"></param>
        /// <param name="eventAggregator"></param>
        /// <param name="socketServices"></param>
        /// <param name="container"></param>
        /// <param name="applicationService"></param>
        /// <param name="dialogService"></param>
        public TankDetectionLocalViewModel(IRegionManager regionManager, IEventAggregator eventAggregator,
            ISocketServices socketServices, IUnityContainer container,
            ICsrsApplicationBusyService applicationService, IDialogService dialogService)
            : base(regionManager, eventAggregator)
        {
            this.HasViewFEPermission("Tank Detection");
            m_tankDetection = RuleDataModel.Instance;
            TDOutput = new List<int>();
            TankGroupCreateLst = new List<TankDefinition>();
            m_bsyIndicator = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            // PopulateData and GetOrderedTanks-style queries enumerate CreatedTanks directly, so
            // it must exist before any of them run.
            if (m_tankDetection.CreatedTanks == null)
            {
                m_tankDetection.CreatedTanks = new ObservableCollectionExtention<TankDefinition>();
            }

            // Each new instance starts with detection enabled and the pressure display unchecked
            // in the shared model.
            m_tankDetection.IsTDEnabled = true;
            m_tankDetection.IsPDChecked = false;
            _appService = applicationService;
            m_SocketService = socketServices;
            CsrsContainer = container;
            m_dialogService = dialogService;
            // The named registration "ModelTreeViewModel" is resolved from the container just
            // assigned to CsrsContainer.
            m_GroupTreeService = CsrsContainer.Resolve<IGroupTreeService>("ModelTreeViewModel");
            InitiateAllCommands();
            // Initialize runs while ActiveModelID still holds its default of 0, so the search
            // group list set up here is keyed under model 0.
            Initialize();
        }

        /// <summary>
        /// SearchGroups
        /// </summary>
        public ObservableCollection<SearchGroup> SearchGroups
        {
            get
            {
                return this.m_SearchGroups;
            }
            set
            {
                this.m_SearchGroups = value;
                this.OnPropertyChanged("SearchGroups");
            }
        }

        /// <summary>
        /// IsSelectionComplete
        /// </summary>
        public bool IsSelectionComplete
        {
            get { return this.isSelectionComplete; }
            set
            {
                this.isSelectionComplete = value;

                // Clearing the flag pushes the compartment IDs of every selected row to the group
                // tree, so the tree shows the same tanks as the grid. Each item is cast to
                // TankDefinition.
                if (!this.isSelectionComplete)
                {
                    if (this.TDSelectedItemsList != null)
                    {
                        List<int> groups = new List<int>();
                        foreach (object item in this.TDSelectedItemsList)
                        {
                            TankDefinition tank = item as TankDefinition;
                            groups.Add(System.Convert.ToInt32(tank.CompartmentInformation.ID));
                        }

                        CsrsFrameworkHelper.ResolveContainerObject<IGroupsTreeSync>("GroupsTanksSync").SetNavigationSelectedItems(groups);
                    }
                }
                this.OnPropertyChanged("IsSelectionComplete");

                // This block makes the last selected tank active and its first reference row
                // ActiveRefData. Last on an empty selection, or First on an empty Gridreference,
                // throws; the exception is caught and only printed.
                try
                {
                    if (this.TDSelectedItemsList != null)
                    {
                        this.ActiveTankNow = (TankDefinition)this.TDSelectedItemsList.Last<object>();

                        ObservableCollectionExtention<TDReferenceGridEntity> lstGridRef = ActiveTankNow.Gridreference;

                        List<object> lst = new List<object>();
                        lst.Add(lstGridRef.IndexOf(lstGridRef.FirstOrDefault()));
                        ActiveRefData = lstGridRef.First();
                    }
                }
                catch (System.Exception ex)
                {
                    Debug.Print(ex.Message);
                }
            }
        }
        /// <summary>
        /// Is Group tree initiated
        /// </summary>
        public bool IsFromGroupTree
        {
            get
            {
                return this.m_IsFromGroupTree;
            }
            set
            {
                this.m_IsFromGroupTree = value;
                this.OnPropertyChanged("IsFromGroupTree");
            }
        }

        public IUnityContainer CsrsContainer
        {
            get { return m_csrsContainer; }
            set { m_csrsContainer = value; }
        }
        /// <summary>
        /// Wraps any sequence of notifying items in a new ObservableCollectionExtention.
        /// PopulateData uses it before AddRange into FinalGridData.
        /// </summary>
        public ObservableCollectionExtention<T> Convert<T>(IEnumerable<T> original) where T : class, INotifyPropertyChanged
        {
            return new ObservableCollectionExtention<T>(original);
        }

        /// <summary>
        /// TDSelectedIndex
        /// </summary>
        public int TDSelectedIndex
        {
            get { return m_tankDectectionSelIndex; }
            set
            {
                // Any change of tank row resets the reference row to -1, so a reference selection
                // never carries over to another tank.
                m_tankDectectionSelIndex = value;
                this.RPSelectedIndex = -1;
                OnPropertyChanged("TDSelectedIndex");
            }
        }

        /// <summary>
        /// RPSelectedIndex
        /// </summary>
        public int RPSelectedIndex
        {
            get { return m_refPointSelIndex; }
            set
            {
                // Only a real change records the previous index and raises the notification, so
                // setting the same value twice leaves m_prevRefPointSelIndex unchanged.
                if (m_refPointSelIndex != value)
                {
                    // Record the prev index.
                    //
                    m_prevRefPointSelIndex = m_refPointSelIndex;
                    m_refPointSelIndex = value;

                    OnPropertyChanged("RPSelectedIndex");
                }
            }
        }

        /// <summary>
        /// cmgTankSearchCommand
        /// </summary>
        public DelegateCommand TankSearchCommand { get; private set; }
        public DelegateCommand<Object> MultiSelectKeyDownCommand { get; set; }

        public DelegateCommand<Object> MultiSelectKeyUpCommand { get; set; }

        private void SetTankDetectionDirty()
        {
            // The shared model is marked dirty only when at least one created tank belongs to the
            // active model. RemoveDirtiness later validates the screen and clears the flag.
            TankDetectionModel rule = RuleDataModel.Instance;
            if (rule != null)
            {
                if (rule.CreatedTanks != null)
                {
                    if (rule.CreatedTanks.Where(p => System.Convert.ToInt32(p.CreatedBy) == this.ActiveModelID).Count() > 0)
                    {
                        rule.IsDirty = true;
                    }
                }
            }
        }

        private void CheckPressure()
        {
            if (FinalGridData != null)
            {
                // The pressure toggle is enabled when any grid tank is in detected mode. For
                // example, with 0 of 5 detected it is disabled, and with 1 of 5 it is enabled.
                this.IsPressDEnabled = FinalGridData.Where(tank => (tank.IsTankDetectModeChecked)).Count() > 0;
            }
        }

        private void ActivateErrorCollection()
        {
            // errorList is replaced by the stored error list for the current compartment ID. When
            // that ID has no entry, errorList keeps its previous contents.
            int curRefId = TDCommon.GetCompartmentId();
            Dictionary<int, List<TankDefinition>> errorDictionary = TDCommon.GetValidationErrors();
            if (errorDictionary.Keys.Contains(curRefId))
                errorList = errorDictionary[curRefId];
        }

        #region NEW CODE TO CALL CONSTRUCT FROM PATRAN
        private void CallPatranConstruct()
        {
            // The command sent here is "csrs_tank_detection.construct|2".
            StringBuilder socketCommand = new StringBuilder("csrs_tank_detection.construct|");
            socketCommand.AppendFormat("{0}", 2);
            m_SocketService.SendRequest(socketCommand.ToString());
            TBGroupLocalViewModel.Logger("Initiating Patran for Tank Detection");
        }
        #endregion NEW CODE TO CALL CONSTRUCT FROM PATRAN

        #region Added for Tank Detection / Navigation Improvements
        /// <summary>
        /// Tanks whose reference rows lack a pressure value, for the current compartment.
        /// ActivateErrorCollection loads it from TDCommon, RemoveErrors refills it, and
        /// InitiateTankDetection writes it back to TDCommon.
        /// </summary>
        List<TankDefinition> errorList = new List<TankDefinition>();


        /// <summary>
        /// PushDataToGrid
        /// </summary>
        private void PushDataToGrid()
        {
            // The error list is loaded before the rows are touched, so it matches the compartment
            // being shown.
            ActivateErrorCollection();

            if (FinalGridData != null && FinalGridData.Count > 0)
            {
                this.ActiveTankNow = FinalGridData.First();
            }

            // This loop needs FinalGridData to be non-null; PopulateData always assigns or refills
            // it before calling here.
            foreach (var tank in FinalGridData)
            {
                // A tank with no actual density takes its material's density, converted to an int.
                // Tanks that already have a value, or have no material, are left as they are.
                if (!tank.ActualDensity.HasValue && tank.MaterialObject != null)
                    tank.ActualDensity = System.Convert.ToInt32(tank.MaterialObject.Density);
            }

            CalcTankDetection();

            //TankDetection
            if (TankGroupCreateLst.Count > 0)
            {
                FolderModel comapartmentNode = Globals.TreeData.Where(item => item.Text == "Compartments").FirstOrDefault() as FolderModel;

                if (comapartmentNode.Children.Any())
                {
                    StringBuilder socketCommand = new StringBuilder("csrs_group.creategroups|");
                    foreach (GroupNodeModel item in comapartmentNode.Children)
                    {
                        string grpName = item.ItemIDName;
                        string[] arrGroupName = grpName.Split('-');
                        socketCommand.Append(grpName + "|");
                    }
                    m_SocketService.SendRequest(socketCommand.ToString());
                }
            }
            //Ends TankDetection
        }

        private void PopulateData()
        {
            // tankList is a deferred query. It is re-evaluated against CreatedTanks each time the
            // loop below tests an ID.
            var tankList = m_tankDetection.CreatedTanks.Where(x => System.Convert.ToInt32(x.CreatedBy) == this.ActiveModelID);

            FEDataModel feData = TableData.Instance as FEDataModel;

            // Only tanks in detected mode are passed. The model path is built as ModelLoadPath +
            // FieName + "\" + ModelName, and the IDs of mapped tanks come back in TDOutput.
            new TORNENO.RuleEngineWrapper.RuleEngineCommand.TankElementsMapping()
                            .tankMapping(tankDefinition_Patran.Where(x => x.IsTankDetectModeChecked).ToList(),
                                   Globals.CurrentModel.ModelLoadPath.ToString() + feData.FieName + @"\" + Globals.CurrentModel.ModelName,
                                   TDOutput);

            if (TDOutput.Count > 0)
            {
                TankGroupCreateLst = new List<TankDefinition>();
                foreach (var id in TDOutput.ToArray())
                {
                    // An ID the active model does not yet own is registered. The first created
                    // tank with that compartment ID, from any model, is added through ModelManager
                    // with its boundary elements and -1, recorded in DetectedTankIds, and queued
                    // for group creation.
                    if (tankList.Where(p => System.Convert.ToInt32(p.CompartmentInformation.ID) == id).Count() == 0)
                    {
                        TankDefinition item = m_tankDetection.CreatedTanks.FirstOrDefault(p => System.Convert.ToInt32(p.CompartmentInformation.ID) == id);
                        var boundaryElements = item.TankDefinitionpatran;
                        ModelManager.AddLocalTankDetection(this.ActiveModelID, id, item, boundaryElements, -1);
                        Globals.CurrentModel.DetectedTankIds.Add(id);
                        TankGroupCreateLst.Add(item);

                    }
                }
            }

            // The collection is cleared in place rather than replaced, so views bound to
            // FinalGridData keep the same instance.
            if (FinalGridData != null)
                FinalGridData.Clear();
            else
                FinalGridData = new ObservableCollectionExtention<TankDefinition>();

            // The rows are read again after the additions above, so newly registered tanks appear
            // in the grid.
            var TempData = m_tankDetection.CreatedTanks.Where(x => System.Convert.ToInt32(x.CreatedBy) == this.ActiveModelID).ToList();
            var result1 = Convert(TempData);
            FinalGridData.AddRange(result1);

            PushDataToGrid();
        }

        /// <summary>
        /// Gets the ordered tanks.
        /// </summary>
        /// <param name="tditems">IEnumerable of "TankDefinition></param>
        /// <returns>ObservableCollectionExtention of "TankDefinition"></returns>
        public ObservableCollectionExtention<TankDefinition> GetOrderedTanks(List<TankDefinition> tditems)
        {
            // The result is all OilCargo tanks in input order, then the other cargo tanks in the
            // order of the Root compartment list, then the remaining non-fuel tanks in that same
            // list order. Example: [A cargo OilCargo, B cargo, C pipe, D fuel] gives [A, B, C].
            // Fuel tanks are dropped, and so is any non-OilCargo tank whose ID is not in Root's
            // compartments.
            ObservableCollectionExtention<TankDefinition> orderitems = new ObservableCollectionExtention<TankDefinition>();
            var _order = new Dictionary<CompartmentTankType, int> { { CompartmentTankType.Cargo_Tank, 1 }, { CompartmentTankType.Pipe_Tank, 2 }, { CompartmentTankType.Double_Bottom_Tank, 3 } };

            orderitems.AddRange(tditems.Where(item => item.CompartmentType == Compartmenttype.OilCargo));

            // Tank types other than cargo, pipe or double bottom, including fuel tanks, sort
            // last; the ThenBy key is a constant and does not change the order.
            var nrmltanks = tditems.OrderBy(item => _order.ContainsKey(item.CompartmentInformation.TankType) ? _order[item.CompartmentInformation.TankType] : int.MaxValue).ThenBy(item => Compartmenttype.OilCargo).Where(item => item.CompartmentInformation.TankType != CompartmentTankType.Fuel_Tank && (item.CompartmentInformation.TankType == CompartmentTankType.Cargo_Tank ? item.CompartmentType != Compartmenttype.OilCargo : true));

            if (nrmltanks == null)
            {
                return orderitems;
            }

            // Root's compartment list sets the final order of cargo tanks, so the tank-type sort
            // above does not decide their positions.
            var lst_cargo_comp = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ShipStructureInformation.Compartments.Where(p => p.TankType == CompartmentTankType.Cargo_Tank);
            var cargotanks = nrmltanks.Where(p => p.CompartmentInformation.TankType == CompartmentTankType.Cargo_Tank);

            if (cargotanks != null && cargotanks.Count() > 0 && lst_cargo_comp != null && lst_cargo_comp.Count() > 0)
            {
                foreach (var itemComp in lst_cargo_comp)
                {
                    var tank = cargotanks.FirstOrDefault(p => p.CompartmentInformation.ID == itemComp.ID);
                    if (tank != null)
                    {
                        orderitems.Add(tank);
                    }
                }
            }

            // Only non-cargo compartments are walked here, so a cargo tank added in the loop above
            // is not added a second time.
            var lst_pipe_comp = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ShipStructureInformation.Compartments.Where(p => p.TankType != CompartmentTankType.Cargo_Tank);

            if (lst_pipe_comp != null && lst_pipe_comp.Count() > 0)
            {
                foreach (var itemComp in lst_pipe_comp)
                {
                    var tank = nrmltanks.FirstOrDefault(p => p.CompartmentInformation.ID == itemComp.ID);
                    if (tank != null)
                    {
                        orderitems.Add(tank);
                    }
                }
            }

            return orderitems;
        }

        /// <summary>
        /// Init
        /// </summary>
        private void Initialize()
        {
            // NumberOfAft and NumberOfForward are nullable and read with .Value, so both must be
            // set on the current model before this view model is built.
            this.NumberOfRolesCreated = System.Convert.ToInt32(Globals.CurrentModel.NumberOfRoles);

            this.NumberOfRolesSelected = Globals.CurrentModel.NumberOfAft.Value;

            this.NumberOfRolesSelectedElements = Globals.CurrentModel.NumberOfForward.Value;

            InitializeSearchTankValues();
        }

        private void InitializeSearchTankValues()
        {
            // A model with no search groups gets a list holding a single placeholder entry: index
            // -1 and a blank result. Models that already have a list keep it.
            if (m_tankDetection.SearchGroups.Where(x => x.Key == this.ActiveModelID).ToList().Count == 0)
            {
                ObservableCollection<SearchGroup> groups = new ObservableCollection<SearchGroup>();

                SearchGroup newItem = new SearchGroup();
                newItem.SelectedIndex = -1;
                newItem.SearchResult = "        ";
                groups.Add(newItem);

                m_tankDetection.SearchGroups.Add(this.ActiveModelID, groups);
            }
            // The screen shows (and asks Patran to check) the model's search groups.
            this.SearchGroups = m_tankDetection.SearchGroups[this.ActiveModelID];
        }

        public override void OnModelActivated(int modelID)
        {
            // Clearing the grid on model activation leaves no rows from the previous model. The
            // new ID is stored only after the grid is cleared.
            this.IsFromGroupTree = true;

            if (FinalGridData != null)
            {
                FinalGridData.Clear();
            }

            this.ActiveModelID = modelID;
        }

        private void processPatranConstruct(string patranConstructResult)
        {
            // The reply is split on '|', and its third field is split on ','. A reply with fewer
            // than three fields throws here.
            string[] constructParts = patranConstructResult.Split('|');
            string[] tankIDstr = constructParts[2].Split(',');

            RemoveDirtiness();

            FolderModel comapartmentNode = Globals.TreeData.Where(item => item.Text == "Compartments").FirstOrDefault() as FolderModel;

            foreach (TankDefinition tank in FinalGridData)
            {
                // A grid tank whose compartment ID has no tree node gets that ID written onto the
                // child whose Text equals the tank's description. First throws when no child has
                // that text.
                if (!comapartmentNode.Children.Any(item => item.ID.Equals(System.Convert.ToInt32(tank.CompartmentInformation.ID))))
                {
                    comapartmentNode.Children.First(c => c.Text.Equals(tank.CompartmentInformation.Description)).ID = System.Convert.ToInt32(tank.CompartmentInformation.ID);
                }
            }
        }

        /// <summary>
        /// Initialize all the Commands
        /// </summary>
        private void InitiateAllCommands()
        {
            this.TankSearchCommand = new DelegateCommand(() => TankSearch());
            // FinalGridData has not been built when this runs from the constructor.
            this.AssignChecker(@"Compartments", this.FinalGridData, true);
        }


        private void TankSearch()
        {
            // An empty grid ends the search silently; a grid with no ticked tank shows a warning
            // and stops.
            if (FinalGridData == null || FinalGridData.Count == 0)
                return;

            if (FinalGridData.Where(tank => (tank.IsTDChecked)).Count() <= 0)
            {
                m_dialogService.ShowDialog("Tank Scan Control", "Please select atleast one Tank to activate Tank Search", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return;
            }
            IProgressbar m_bsyIndicator = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            m_bsyIndicator.SetText("Detecting selected tanks...");
            // TankDetection runs through the progress bar's Execute. It marshals its AssignChecker
            // call onto the UI dispatcher itself.
            m_bsyIndicator.Execute(TankDetection);

        }

        /// <summary>
        /// TankDetection
        /// </summary>
        private void TankDetection()
        {
            try
            {
                FEDataModel feData = TableData.Instance as FEDataModel;

                List<TankDefinition> selectedtanks = FinalGridData.Where(tank => (tank.IsTDChecked)).Select(tank => tank).ToList();

                List<TankDefinition> alreadyDetectedTanks = new List<TankDefinition>();
                FolderModel comapartmentNode = Globals.TreeData.Where(item => item.Text == "Compartments").FirstOrDefault() as FolderModel;

                // Ticked tanks that are already in detected mode are collected for a confirmation
                // prompt. Looking up the tree node with First throws when a tank has no node, and
                // the catch below then closes the progress bar.
                foreach (TankDefinition definition in selectedtanks)
                {
                    GroupNodeModel treeData = comapartmentNode.Children.First(c => c.ID.Equals(System.Convert.ToInt32(definition.CompartmentInformation.ID)));
                    if (definition.IsTDChecked && definition.IsTankDetectModeChecked)
                    {
                        alreadyDetectedTanks.Add(definition);
                    }
                }

                if (alreadyDetectedTanks.Count > 0)
                {
                    StringBuilder sb = new StringBuilder("The following tanks are already detected, do you want to continue? \n");
                    foreach (TankDefinition tankdef in alreadyDetectedTanks)
                    {
                        sb.Append(("-" + tankdef.CompartmentInformation.Description + "\n"));
                    }
                    System.Windows.Forms.DialogResult messageBoxResult = System.Windows.Forms.MessageBox.Show(sb.ToString(), "Contoso CSR FEA - Tank Detection", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    // Answering No re-registers tree sync and clears dirtiness, then stops before
                    // any detection work is done.
                    if (messageBoxResult == System.Windows.Forms.DialogResult.No)
                    {
                        RemoveDirtiness();
                        return;
                    }
                }

                Dictionary<int, List<BoundaryElements>> boundaryElements = new Dictionary<int, List<BoundaryElements>>();

                // Boundary elements are keyed by compartment ID and taken from the shared
                // CreatedTanks entry. Dictionary.Add throws if two selected tanks share an ID.
                foreach (TankDefinition td in selectedtanks)
                {
                    boundaryElements.Add(System.Convert.ToInt32(td.CompartmentInformation.ID),
                        RuleDataModel.Instance.CreatedTanks.First(item => System.Convert.ToInt32(item.CompartmentInformation.ID) == System.Convert.ToInt32(td.CompartmentInformation.ID)).TankDefinitionpatran);
                }

                Dictionary<int, Dictionary<int, int>> dict_result = new Dictionary<int, Dictionary<int, int>>();

                //  <outputTanks, tankElements>
                new TORNENO.RuleEngineWrapper.RuleEngineCommand.TankElementsMapping()
                .searchTank(Globals.CurrentModel.ModelLoadPath.ToString() + feData.FieName + @"\" + Globals.CurrentModel.ModelName, dict_result, boundaryElements);

                // searchTank fills dict_result with one entry per tank found, keyed by tank ID and
                // holding that tank's element map. Each entry updates the matching grid row
                // through ModelManager.
                if (selectedtanks.Count > 0 && dict_result.Count > 0)
                {
                    List<int> tankidlist = new List<int>();
                    foreach (KeyValuePair<int, Dictionary<int, int>> tankmap in dict_result)
                    {
                        int tankID = tankmap.Key;
                        tankidlist.Add(tankID);

                        // First throws when the returned ID is not a grid row of the active model.
                        TankDefinition tank = FinalGridData.First(x => System.Convert.ToInt32(x.CreatedBy) == this.ActiveModelID && System.Convert.ToInt32(x.CompartmentInformation.ID) == tankID);
                        ModelManager.UpdateLocalTankDetection(this.ActiveModelID, tankID, tank, tankmap.Value);
                    }

                    // Added to mark selected center tanktop plates as "Double Panel"
                    SelectCentreTank(tankidlist);
                    ValidateScreen();
                }

                // The tanks-ready command lists the count and then each tank as a 4-digit
                // zero-padded ID and its description. For 2 tanks:
                // "csrs_tank_detection.LMA_tanks_ready|2|0012-No.1 Cargo|0103-Pipe|". IDs over
                // 9999 keep all their digits.
                StringBuilder construct_command = new StringBuilder("csrs_tank_detection.LMA_tanks_ready|");
                construct_command.AppendFormat("{0}|", selectedtanks.Count);
                foreach (var tank in selectedtanks)
                {
                    string strID = string.Empty;
                    strID = System.Convert.ToInt32(tank.CompartmentInformation.ID).ToString().PadLeft(4, '0');
                    construct_command.Append(strID + "-" + tank.CompartmentInformation.Description.ToString() + "|");
                }
                m_SocketService.SendRequest(construct_command.ToString());

                // Detection may have changed detected-mode flags, so the pressure toggle is
                // recomputed before the tree checker is refreshed.
                CheckPressure();

                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.AssignChecker(@"Compartments", this.FinalGridData, true);

                }));

                RemoveDirtiness();

            }
            catch (Exception _err)
            {
                // Any failure is only printed, and the progress bar is closed so the screen does
                // not stay busy.
                Debug.Print(_err.ToString());
                CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").Close();
            }
        }

        private void CheckGroupsValidity()
        {
            List<TankDefinition> gotgroups = new List<TankDefinition>();
            StringBuilder construct_command = new StringBuilder("csrs_tank_detection.check_groups|");

            foreach (TankDefinition definition in FinalGridData)
            {
                if (definition.IsTDChecked && definition.IsTankDetectModeChecked)
                {
                    gotgroups.Add(definition);
                }

                // Each ticked tank adds "ID,group|", where group is the string form of the search
                // group whose Id matches the tank's SearchGroupId. When no group matches,
                // Convert.ToString(null) gives an empty string, for example "12,|".
                if (definition.IsTDChecked)
                {
                    construct_command.AppendFormat("{0},{1}|", System.Convert.ToInt32(definition.CompartmentInformation.ID),
                        System.Convert.ToString(SearchGroups.FirstOrDefault(p => System.Convert.ToInt32(p.Id) == System.Convert.ToInt32(definition.SearchGroupId))));
                }
            }

            m_SocketService.SendRequest(construct_command.ToString());
        }

        public ObservableCollection<object> ToSelectedTanks { get { return this.toSelectedTanks; } set { toSelectedTanks = value; } }

        private ObservableCollection<object> toSelectedTanks = new ObservableCollection<object>();

        /// <summary>
        /// TDSelectedItemsList
        /// </summary>
        public ObservableCollection<object> TDSelectedItemsList
        {
            get
            {
                return _TDSelectedItemsList;
            }
            set
            {
                _TDSelectedItemsList = value;
                // A selection coming from the group tree clears fullmodel, so the next single-tank
                // plot is sent again.
                if (this.IsFromGroupTree == true)
                {
                    fullmodel = false;
                }
                OnPropertyChanged("TDSelectedItemsList");
            }
        }

        /// <summary>
        /// ActiveRowData
        /// </summary>
        public TankDefinition ActiveRowData
        {
            get
            {
                return _ActiveRowData;
            }
            set
            {
                _ActiveRowData = value;
                OnPropertyChanged("ActiveRowData");
            }
        }

        /// <summary>
        /// Runs only while selection is incomplete; the error dictionary entry for the current
        /// compartment is replaced with errorList, which RemoveErrors has just refilled.
        /// </summary>
        void InitiateTankDetection(IEnumerable<int> validTanks)
        {
            IEnumerable<int> validatedTanks = validTanks;

            if (!IsSelectionComplete)
            {
                // This fills errorList for the given tanks before it is stored under the current
                // compartment below.
                RemoveErrors(validatedTanks);

                List<TankDefinition> alreadyDetectedTanks = new List<TankDefinition>();

                //Check with the Selected compartment polygons...!
                StringBuilder construct_command = new StringBuilder("csrs_tank_detection.search|");
                construct_command.AppendFormat("{0}|", 2);

                var gettanks = FinalGridData.Where(tank => validatedTanks.Contains(System.Convert.ToInt32(tank.CompartmentInformation.ID)));
                FolderModel comapartmentNode = Globals.TreeData.Where(item => item.Text == "Compartments").FirstOrDefault() as FolderModel;

                foreach (TankDefinition definition in gettanks)
                {
                    // First throws when a listed tank has no node under Compartments.
                    GroupNodeModel treeData = comapartmentNode.Children.First(c => c.ID.Equals(System.Convert.ToInt32(definition.CompartmentInformation.ID)));

                    if (definition.IsTDChecked && definition.IsTankDetectModeChecked)
                    {
                        alreadyDetectedTanks.Add(definition);
                    }
                }

                Dictionary<int, List<TankDefinition>> errorDictionary = TDCommon.GetValidationErrors();

                errorDictionary[TDCommon.GetCompartmentId()] = errorList;
            }
        }

        void RemoveErrors(IEnumerable<int> validTanks)
        {
            IEnumerable<int> validatedTanks = validTanks;

            List<TankDefinition> errorListNew = new List<TankDefinition>();

            // Only ticked tanks among the given IDs are checked. A tank is an error when any
            // reference row lacks either Pressurelow1 or Pressurelow2. For example, rows (5,6) and
            // (7,null) flag the tank.
            foreach (TankDefinition tank in FinalGridData.Where(tank => validatedTanks.Contains(System.Convert.ToInt32(tank.CompartmentInformation.ID))))
            {
                if (tank.IsTDChecked)
                {
                    bool isCompleted = false;
                    foreach (TDReferenceGridEntity refGrid in tank.Gridreference)
                    {
                        if (!(refGrid.Pressurelow1.HasValue && refGrid.Pressurelow2.HasValue))
                        {
                            isCompleted = true;
                        }
                    }
                    if (isCompleted)
                    {
                        errorListNew.Add(tank);

                    }
                }
            }

            errorList.Where(tankOld => errorListNew.All(tank => tankOld.CompartmentInformation.ID != tank.CompartmentInformation.ID))
                           .ToList()
                           .ForEach(tank => { return; });
            // errorList always ends holding exactly the errors in errorListNew.
            errorList.Clear();
            errorList.AddRange(errorListNew);
        }
        #endregion

        /// <summary>
        /// Navigated to the view
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Each handler attached here is detached in OnNavigatedFrom. Removal by a new delegate
            // instance works because delegates compare by target and method.
            m_SocketService.MessageReceived += new EventHandler<MessageEventArgs>(socketServices_MessageReceived);
            m_SocketService.ErrorDetected += new EventHandler<MessageEventArgs>(m_SocketService_ErrorDetected);
            this.PropertyChanged += new PropertyChangedEventHandler(TankDetectionShellViewViewModel_PropertyChanged);

            // The grid is rebuilt on each navigation to the view, after the handlers are attached,
            // so replies to commands sent during PopulateData are handled.
            PopulateData();
        }

        /// <summary>
        /// Can Navigate Away
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="continuationCallback"></param>
        public override void ConfirmNavigationRequest(NavigationContext navigationContext,
                                                      Action<bool> continuationCallback)
        {
            // CalloutScreenLeave runs only when the journal can go forward, and before the base
            // decides on the navigation.
            if (navigationContext.NavigationService.Journal.CanGoForward)
            {
                CalloutScreenLeave();
            }
            base.ConfirmNavigationRequest(navigationContext, continuationCallback);
        }

        /// <summary>
        /// Something went error handler
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// </summary>
        private void m_SocketService_ErrorDetected(object sender, MessageEventArgs e)
        {
            // Socket errors may arrive on another thread, so they are marshalled synchronously
            // onto the UI dispatcher before a PCLMessage is sent with the trimmed text.
            Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleErrorFromPatron), e);
        }

        private void HandleErrorFromPatron(MessageEventArgs args)
        {
            //Send to messenger for shell to display messaegs.
            new PCLMessage(args.Message.Trim(), null).Send();
        }

        /// <summary>
        /// Call Back from Socket Comm
        /// <param name="args"></param>
        /// </summary>
        private void HandleMessageFromPatron(MessageEventArgs args)
        {
            // Only replies beginning "TankSearch|ModelExtents|" are handled. The order is:
            // destruct, refresh the tree checker, validate, mark the model dirty, send
            // check_groups, repair missing tree IDs, then queue RemoveDirtiness. Marking dirty
            // first makes that queued step validate again and clear the flag.
            if (args.Message.StartsWith("TankSearch|ModelExtents|"))
            {
                CallPatranDestruct();

                this.AssignChecker(@"Compartments", this.FinalGridData, true);

                ValidateScreen();

                SetTankDetectionDirty();

                CheckGroupsValidity();

                FolderModel comapartmentNode = Globals.TreeData.Where(item => item.Text == "Compartments").FirstOrDefault() as FolderModel;

                foreach (TankDefinition tank in FinalGridData)
                {
                    if (!comapartmentNode.Children.Any(item => item.ID.Equals(System.Convert.ToInt32(tank.CompartmentInformation.ID))))
                    {
                        comapartmentNode.Children.First(c => c.Text.Equals(tank.CompartmentInformation.Description)).ID = System.Convert.ToInt32(tank.CompartmentInformation.ID);
                    }
                }

                RemoveDirtiness();

            }
        }

        private void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            // Application.Current is null when no WPF application is running, and the message is
            // then dropped.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleMessageFromPatron), e);
            }
        }

        /// <summary>
        /// View Model Notification Property
        /// </summary>
        public object SelectedDataObjects
        {
            get
            {
                return m_SelectedDataObjects;
            }
            set
            {
                m_SelectedDataObjects = value;
                this.OnPropertyChanged("SelectedDataObjects");
            }
        }
        public bool IsTDEnabled
        {
            get { return m_IsTDEnabled; }
            set
            {
                {
                    m_IsTDEnabled = value;
                    OnPropertyChanged("IsTDEnabled");
                }
            }
        }

        public DefineTransSectionView DTSDialog
        {
            get { return m_DTSDialog; }
            set { m_DTSDialog = value; }
        }

        public bool IsPressDEnabled
        {
            get { return m_IsPressDEnabled; }
            set { m_IsPressDEnabled = value; OnPropertyChanged("IsPressDEnabled"); }
        }

        public bool IsPressDChecked
        {
            get { return m_IsPressDChecked; }
            set
            {
                // Each set sends "csrs_tank_detection.vplot|1|" or "csrs_tank_detection.vplot|0|",
                // even when the value does not change.
                m_IsPressDChecked = value;
                OnPropertyChanged("IsPressDChecked");

                StringBuilder sb = new StringBuilder("csrs_tank_detection.vplot|");

                if (value)
                    sb.AppendFormat("{0}|", 1);
                else
                    sb.AppendFormat("{0}|", 0);

                m_SocketService.SendRequest(sb.ToString());
            }
        }

        public TDReferenceGridEntity ActiveRefData
        {
            get { return m_ActiveRefData; }
            set { m_ActiveRefData = value; OnPropertyChanged("ActiveRefData"); }
        }

        private static void SetPatranBusy(string message)
        {
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").SetText(message);
        }

        private static int CalcTankDetection()
        {
            return 0;
        }

        private void SetPatranFree()
        {
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").Close();
        }

        public double Xmin
        {
            get { return m_Xmin; }
            set { m_Xmin = value; }
        }

        public double Xmax
        {
            get { return m_Xmax; }
            set { m_Xmax = value; }
        }

        public List<string> SearchTankGroupValues
        {
            get { return m_SearchTankGroupValues; }
            set { m_SearchTankGroupValues = value; OnPropertyChanged("SearchTankGroupValues"); }
        }

        public int ActiveModelID
        {
            get { return m_activeModelID; }
            set { m_activeModelID = value; }
        }

        public bool IsYZActive
        {
            get { return this._IsYZActive; }
            set { this._IsYZActive = value; }
        }

        public ObservableCollectionExtention<TankDefinition> FinalGridData
        {
            get { return _FinalGridData; }
            set { _FinalGridData = value; OnPropertyChanged("FinalGridData"); }
        }

        public bool IsBusy
        {
            get
            {
                return m_IsBusy;
            }
            set
            {
                {
                    m_IsBusy = value;
                    OnPropertyChanged("IsBusy");
                }
            }
        }

        public ISocketServices SocketService
        {
            get { return m_SocketService; }
            set { m_SocketService = value; }
        }

        public object SelectedDataItems
        {
            get
            {
                return m_TDSelectedDataItems;
            }
            set
            {
                m_TDSelectedDataItems = value;
                // An empty List<object> selection resets TDSelectedIndex to -1, which also resets
                // RPSelectedIndex. Other collection types do not reset it.
                if (m_TDSelectedDataItems != null && m_TDSelectedDataItems is List<object> && (m_TDSelectedDataItems as List<object>).Count == 0)
                {
                    this.TDSelectedIndex = -1;
                }
                OnPropertyChanged("SelectedDataItems");
            }
        }
        public TankDefinition ActiveTankNow
        {
            get { return m_ActiveTankNow; }
            set
            {
                m_ActiveTankNow = value;
                OnPropertyChanged("ActiveTankNow");
            }
        }
        /// <summary>
        /// OnNavigatedFrom
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // The section dialog is closed only when Root has table data and a dialog exists. The
            // progress bar is then closed and the handlers detached before base navigation.
            if (UnityContainerExtensions.Resolve<Root>(CsrsFrameworkHelper.Container, "Root").TableData != null && DTSDialog != null)
            {
                DTSDialog.Close();
            }

            SetPatranFree();

            m_SocketService.MessageReceived -= new EventHandler<MessageEventArgs>(socketServices_MessageReceived);
            m_SocketService.ErrorDetected -= new EventHandler<MessageEventArgs>(m_SocketService_ErrorDetected);
            this.PropertyChanged -= new PropertyChangedEventHandler(TankDetectionShellViewViewModel_PropertyChanged);
            TDCommon.CalloutScreenLeave();

            base.OnNavigatedFrom(navigationContext);
        }

        #region  Construct Patran Command
        void CallPatranDestruct()
        {
            // The command sent here is "csrs_tank_detection.destruct|", with no arguments.
            StringBuilder construct_command = new StringBuilder("csrs_tank_detection.destruct|");

            SendPatranCommand(construct_command.ToString());
        }
        #endregion Construct Patran Command

        private void TankDetectionShellViewViewModel_PropertyChanged(
                                object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("TDSelectedIndex"))
            {
            }
            else if (e.PropertyName.Equals("RPSelectedIndex"))
            {
            }
        }

        private void OnTDSelectionChanged()
        {
            // This needs a selection list and a row index above -1. The last selected tank becomes
            // active, and the indexed grid row is used when the last item is not a TankDefinition.
            if (this.TDSelectedItemsList != null && this.TDSelectedIndex > -1)
            {
                this.ActiveTankNow = this.TDSelectedItemsList.LastOrDefault() as TankDefinition;

                if (this.ActiveTankNow == null)
                {
                    this.ActiveTankNow = FinalGridData[this.TDSelectedIndex];
                }

                // Plot commands and tree sync go out only for selections made in the grid, not
                // ones coming from the tree.
                if (!IsFromGroupTree)
                {
                    FolderModel comapartmentNode = Globals.TreeData.Where(item => item.Text == "Compartments").FirstOrDefault() as FolderModel;
                    StringBuilder sb = null;
                    List<int> grp_tnk = new List<int>();
                    List<string> lst_str = new List<string>();
                    List<string> lst_string = new List<string>();

                    foreach (object item in this.TDSelectedItemsList)
                    {
                        TankDefinition td = item as TankDefinition;
                        GroupNodeModel treeData = comapartmentNode.Children.First(c => c.ID.Equals(System.Convert.ToInt32(td.CompartmentInformation.ID)));

                        if (td.IsTankDetectModeChecked)
                        {
                            lst_str.Add(System.Convert.ToString(treeData));
                        }
                        grp_tnk.Add(System.Convert.ToInt32(td.CompartmentInformation.ID));
                        lst_string.Add(System.Convert.ToString(treeData));
                    }

                    // With nothing selected, the active tank's ID is used, so the tree always
                    // receives at least one ID.
                    if (grp_tnk.Count == 0)
                    {
                        grp_tnk.Add(System.Convert.ToInt32(this.ActiveTankNow.CompartmentInformation.ID));
                    }

                    sb = new StringBuilder("csrs_tank_detection.plot| ");

                    // A single undetected tank, with no detected tank in the selection, is plotted
                    // once with its longitudinal range. Example: "csrs_tank_detection.plot| node|"
                    // then "csrs_tank_detection.show_x_range|10|25". Any other selection plots
                    // every selected node in one command.
                    if (!this.ActiveTankNow.IsTankDetectModeChecked && grp_tnk.Count == 1 && lst_str.Count == 0)
                    {
                        if (!fullmodel)
                        {
                            fullmodel = true;
                            GroupNodeModel gpNodeModel = comapartmentNode.Children.First(c => c.ID.Equals(System.Convert.ToInt32(this.ActiveTankNow.CompartmentInformation.ID)));
                            sb.AppendFormat("{0}|", System.Convert.ToString(gpNodeModel));
                            SendPatranCommand(sb.ToString());
                            SendPatranCommand(string.Format("csrs_tank_detection.show_x_range|{0}|{1}", this.ActiveTankNow.CompartmentInformation.LongitudinalStart,
                                                                this.ActiveTankNow.CompartmentInformation.LongitudinalEnd));
                        }
                    }
                    else if (!this.IsFromGroupTree && lst_string != null && lst_string.Count > 0)
                    {
                        foreach (string str in lst_string)
                        {
                            sb.AppendFormat("{0}|", str);
                        }

                        SendPatranCommand(sb.ToString());
                    }

                    // m_groupTreeSync is set in RemoveDirtiness's dispatched action or on a view
                    // row request; before either runs this call throws.
                    m_groupTreeSync.SetNavigationSelectedItems(grp_tnk);
                }
                // Index 0 selects the first reference row of the newly active tank.
                this.RPSelectedIndex = 0;
            }
        }

        private void SendPatranCommand(string strCommand)
        {
            // Null or empty commands are not sent.
            if (!string.IsNullOrEmpty(strCommand))
                m_SocketService.SendRequest(strCommand);
        }

        public void OnCellSelection()
        {
            // Selecting a detected tank's cell clears fullmodel, so a later single-tank plot is
            // resent. The pressure toggle is then recomputed.
            if (this.ActiveTankNow.IsTankDetectModeChecked)
            {
                fullmodel = false;
            }
            CheckPressure();
        }

        public bool HighlightCell()
        {
            // Cells are highlighted only when the current selection came from the group tree.
            return this.IsFromGroupTree;
        }

        public override void CallFromView(object args)
        {
            if (args != null)
            {
                // "SelectRowBasedonGroupTree" resolves and registers the tree sync on first use,
                // then lets it select grid rows.
                if (args.Equals("SelectRowBasedonGroupTree"))
                {
                    if (m_groupTreeSync == null)
                    {
                        m_groupTreeSync = CsrsFrameworkHelper.ResolveContainerObject<IGroupsTreeSync>("GroupsTanksSync");
                        m_groupTreeSync.SetSyncDataContext(this, GroupTreeContext.TankView);
                    }
                    m_groupTreeSync.SelectRowBasedonGroupTree();
                }
                else if (args.Equals("SelectAll"))
                {
                    // "SelectAll" toggles: if every row is ticked, all are unticked; otherwise all
                    // are ticked. For example, 2 of 3 ticked gives 3 of 3. On an empty grid, All
                    // is true and nothing changes.
                    bool chkState = FinalGridData.All(p => p.IsTDChecked);

                    foreach (TankDefinition item in FinalGridData)
                    {
                        item.IsTDChecked = !chkState;
                    }
                }
            }

            // The base handler receives every argument, including the two handled above.
            base.CallFromView(args);
        }

        private void SetGroupTreeEnableDisable(string strParentNode, IEnumerable<TankDefinition> lstTanks, bool isNodeEnable = true)
        {
            if (FinalGridData == null || FinalGridData.Count == 0)
                return;

            FolderModel comapartmentNode = Globals.TreeData.Where(item => item.Text == strParentNode).FirstOrDefault() as FolderModel;
            foreach (TankDefinition item in lstTanks)
            {
                // Only detected tanks with a positive compartment ID are touched. The first tree
                // node with that ID is checked and, when isNodeEnable is true, set to
                // POTENTIALLY_INCLUDED_NODE.
                if (item.IsTankDetectModeChecked)
                {
                    if ((System.Convert.ToInt32(item.CompartmentInformation.ID) > 0))
                    {
                        List<GroupNodeModel> treeData = comapartmentNode.Children.Where(treeData1 => treeData1.ID == System.Convert.ToInt32(item.CompartmentInformation.ID)).ToList();
                        if (treeData != null)
                        {
                            Globals.AddRemoveCheckedItem(treeData.First(), true);

                            //if nodes are properly available enable them exclusively.
                            if (isNodeEnable)
                                MeshCommands.ToggleExcludingSetEnableOrDisable(treeData.First(), GroupTreeNodeStatus.POTENTIALLY_INCLUDED_NODE);
                        }
                    }
                }
            }
        }

        private void RemoveDirtiness()
        {
            // The work is queued on the calling thread's dispatcher, so it runs only when that
            // thread next processes its queue; on the UI thread that is after the current handler
            // returns. It re-registers tree sync, and validates and clears IsDirty only when the
            // model is dirty.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                m_groupTreeSync = CsrsFrameworkHelper.ResolveContainerObject<IGroupsTreeSync>("GroupsTanksSync");
                m_groupTreeSync.SetSyncDataContext(this, GroupTreeContext.TankView);
                if (m_tankDetection.IsDirty)
                {
                    ValidateScreen();
                    m_tankDetection.IsDirty = false;
                }
            }));
        }

        private void ValidateScreen()
        {
            // Validation runs against the shared tank detection model, and is skipped when that
            // model is null.
            if (m_tankDetection != null)
            {
                StatusIndicatorUtilities.Validate(m_tankDetection);
            }
        }
    }
}
