/*
 * Drives the tank detection screen. It loads the current FE model's tank definitions from the
 * shared TankDetectionModel singleton into a grid, keeps search groups and reference points for
 * each tank, and exchanges pipe-delimited text commands with an external process through
 * ISocketServices. A search is a chain of messages. TankSearchCommand sends a group check,
 * ProcessAreGroupsValid vets the "GroupCheck|IsValid" reply, InitiateTankDetection sends the
 * search, and processTDResult applies the "TankExtents" reply to extents and detection flags.
 * Replies arrive as socket events that are marshalled onto the UI dispatcher and routed by message
 * prefix; they are handled only between OnNavigatedTo, which attaches the handlers, and
 * OnNavigatedFrom, which detaches them after sending the destruct command. Grid selection,
 * reference point edits and points picked in the external process are turned into plot commands
 * and mirrored into the groups tree.
 */
#region Using System

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

using TORNENO.RuleEngineWrapper.DAC;

using Infragistics.Windows.DataPresenter;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using CsrsFramework = Csrs.Common.CsrsFrameworkHelper;

using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.FEModelModule.Views;

#endregion

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// A public class TankDetectionShellViewViewModel that derived from BaseViewModel.
    /// </summary>
    public partial class TankDetectionShellViewViewModel : BaseViewModel, IGridSync
    {
        /// <summary>
        /// A private TankDefinition variable to hold the value for ActiveRowData
        /// </summary>
        private TankDefinition _ActiveRowData;

        /// <summary>
        /// A private ObservableCollection variable to hold the value for TDSelectedItemsList
        /// </summary>
        private ObservableCollection<object> _TDSelectedItemsList;

        /// <summary>
        /// A private ObservableCollection variable to hold the final tank detection grid data
        /// </summary>
        private ObservableCollectionExtention<TankDefinition> _FinalGridData;

        private int m_SelIndex;
        /// <summary>
        /// Channel to the external process. Outgoing commands and, once OnNavigatedTo has
        /// subscribed, incoming replies and errors all pass through it.
        /// </summary>
        private ISocketServices m_SocketService;
        private bool m_IsBusy;
        private Visibility m_TankDetectionVisibility;
        private bool _IsYZActive;
        private int m_activeModelID;
        private IUnityContainer m_csrsContainer;
        /// <summary>
        /// Bounds of the X axis grid, set by Initialize. ValidateTank rejects any reference point
        /// whose RefX lies outside them.
        /// </summary>
        private double m_Xmin;
        private double m_Xmax;
        private ICsrsApplicationBusyService _appService;
        /// <summary>
        /// Define Shell Object
        /// </summary>
        private DefineTransSectionView m_DTSDialog;

        /// <summary>
        /// Objet to hold the selected Tank based on the Selection Changed in Tank Detection Grid
        /// </summary>
        private Object m_TDSelectedDataItems;

        private Visibility m_ErrorVisibility;
        /// <summary>
        /// Resolved in the constructor. RemoveDirtiness uses it to refresh the current model's tree
        /// node after a button-triggered model change.
        /// </summary>
        private IGroupTreeService m_GroupTreeService;
        
        private bool m_IsXYZVisible;
        private bool m_IsPressDEnabled;
        private bool m_IsPressDChecked;
        private bool isSelectionComplete;
        /// <summary>
        /// SearchTankGroupValues per Model
        /// </summary>
        private ObservableCollection<SearchGroup> m_SearchGroups;
        private IProgressbar m_bsyIndicator;
        private bool m_IsFromGroupTree;
        /// <summary>
        /// Assigned only inside the deferred action queued by RemoveDirtiness. OnTDSelectionChanged
        /// and CallFromView call through it, so they depend on that action having run.
        /// </summary>
        private IGroupsTreeSync m_groupTreeSync;
        /// <summary>
        /// Singleton shared by every instance of this view model. It holds tanks, search groups and
        /// error lists for all models, so lookups here either filter by ModelID or key by the model
        /// id.
        /// </summary>
        private TankDetectionModel m_tankDetection;
        private int eventCounter;
        private IDialogService m_dialogService;
        /// <summary>
        /// Set after a single-tank plot or an x-range command has been sent, so repeating the same
        /// kind of selection does not resend it. It is cleared by TDSelectedItemsList in highlight
        /// mode and by OnCellSelection on a detected tank.
        /// </summary>
        private bool fullmodel;
        /// <summary>
        /// List of Search Tank Group values
        /// </summary>
        private List<string> m_SearchTankGroupValues = new List<string>();
        private bool m_IsTDEnabled = true;
        /// <summary>
        /// Comma-separated names of tanks that the last search reported as not detected.
        /// RefreshTankDetectionData fills it; processTDResult shows it and then empties it.
        /// </summary>
        private string m_sErrorMsg = string.Empty;
        /// <summary>
        /// A value of -1 means no tank row or reference point is selected. OnTDSelectionChanged
        /// acts only when the tank index is above -1.
        /// </summary>
        private int m_tankDectectionSelIndex = -1;
        private int m_refPointSelIndex = -1;
        private int m_prevRefPointSelIndex = -1;
        private bool m_processPatranPlot = true;
        private bool m_IsFirstRun = true;
        private ObservableCollection<object> toSelectedTanks = new ObservableCollection<object>();
        /// <summary>
        /// Tanks whose reference points failed ValidateTank. ActivateErrorCollection may swap in
        /// the list stored for the selected model, and InitiateTankDetection stores this same
        /// instance back under that model id, so both places share one list object.
        /// </summary>
        private List<TankDefinition> errorList = new List<TankDefinition>();

        /// <summary>
        /// TankDetectionShellViewViewModel Constructor
        /// </summary>
        /// <param name="regionManager">region manager</param>
        /// <param name="eventAggregator">event aggregator</param>
        /// <param name="socketServices">The object for inter-process communication</param>
        /// <param name="container">The CSRS container to store temporary dat for inter-process communication</param>
        /// <param name="applicationService">The application busy service</param>
        /// <param name="dialogService">The dialog service</param>
        public TankDetectionShellViewViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketServices, IUnityContainer container, ICsrsApplicationBusyService applicationService, IDialogService dialogService)
            : base(regionManager, eventAggregator)
        {
            SetScreenName("Tank Detection");
            m_tankDetection = TankDetectionModel.Instance;
            m_bsyIndicator = CsrsFramework.ResolveContainerObject<IProgressbar>("Progressbar" );
            // The shared TankDetectionData collection is created on first use, so the queries run
            // by the calls below never see null.
            if (m_tankDetection.TankDetectionData == null)
            {
                m_tankDetection.TankDetectionData = new ObservableCollectionExtention<TankDefinition>();
            }
            // Every construction resets tank visibility and the pressure-D check state in the
            // shared model, whatever another instance left there.
            m_tankDetection.IsTankVisible = true;
            m_tankDetection.IsPressDChecked = false;
            _appService = applicationService;
            m_SocketService = socketServices;
            CsrsContainer = container;
            this.m_dialogService = dialogService;
            m_GroupTreeService = this.CsrsContainer.Resolve<IGroupTreeService>("ModelTreeViewModel" );

            this.InitiateAllCommands();
            // When IsButtonChangeCommand is set, search values are not built here; the deferred
            // action in RemoveDirtiness builds them and then clears the flag.
            if (!m_tankDetection.IsButtonChangeCommand)
            {
                this.InitializeSearchTankValues();
            }
            // LoadStatePreTankSearch runs after Initialize, which sets SelectedModelIndex from the
            // current FE model, so its tank filtering uses that model's id.
            this.PopulateData();
            this.Initialize();
            this.LoadStatePreTankSearch();
            this.InitializeSearchGroupValues();
        }

        /// <summary>
        /// A public Observable collection of SearchGroups
        /// </summary>
        public ObservableCollection<SearchGroup> SearchGroups
        {
            get
            {
                return m_SearchGroups;
            }

            set
            {
                m_SearchGroups = value;
                this.OnPropertyChanged("SearchGroups");
            }
        }

        /// <summary>
        /// A public boolean for IsSelectionComplete
        /// </summary>
        public bool IsSelectionComplete
        {
            get
            {
                return isSelectionComplete;
            }

            set
            {
                isSelectionComplete = value;
                // Clearing the flag pushes the compartment ids of all selected rows to the groups
                // tree so the tree selection matches the grid. Every selected item is cast to
                // TankDefinition for this.
                if (!isSelectionComplete && TDSelectedItemsList != null)
                {
                    List<int> selectedCompartmentIds = new List<int>();
                    foreach (var item in TDSelectedItemsList)
                    {
                        TankDefinition tank = item as TankDefinition;
                        selectedCompartmentIds.Add(tank.Compartment.CompartmentID.Value);
                    }
                    IGroupsTreeSync sync = CsrsFramework.ResolveContainerObject<IGroupsTreeSync>("GroupsTanksSync");
                    sync.UpdateTreeSelection(selectedCompartmentIds);
                }
                this.OnPropertyChanged("IsSelectionComplete");
                try
                {
                    // The last selected tank becomes the active row, and its first reference point
                    // is selected and drawn. RGSelectedDataItems takes a list of row indices, here
                    // index 0 of the point grid.
                    if (TDSelectedItemsList != null)
                    {
                        ActiveRowData = (TankDefinition)TDSelectedItemsList.Last();
                        ObservableCollectionExtention<TDReferenceGridEntity> refPointData = ActiveRowData.RefPoints;
                        List<object> list = new List<object>();
                        list.Add(refPointData.IndexOf(refPointData.FirstOrDefault()));
                        this.RGSelectedDataItems = list;
                        this.ActiveRefData = ActiveRowData.RefPoints.First();
                        this.DrawSpatialPoint(ActiveRefData.RefX.Value, ActiveRefData.RefY.Value, ActiveRefData.RefZ.Value);
                    }
                }
                catch (Exception)
                {
                }

            }
        }

        /// <summary>
        /// A public boolean for IsSelectedFromGroupTree
        /// </summary>
        public bool IsFromGroupTree
        {
            get
            {
                return m_IsFromGroupTree;
            }

            set
            {
                m_IsFromGroupTree = value;
                this.OnPropertyChanged("IsFromGroupTree");
            }
        }

        public IUnityContainer CsrsContainer
        {
            get { return m_csrsContainer; }
            set { m_csrsContainer = value; }
        }

        /// <summary>
        /// This method returns the grid source from IEnumerable collection. 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="original">IEnumerable collection</param>
        /// <returns>ObservableCollectionExtension</returns>
        public ObservableCollectionExtention<T> Convert<T>(IEnumerable<T> original) where T : class, INotifyPropertyChanged
        {
            return new ObservableCollectionExtention<T>(original);
        }


        public int TDSelectedIndex
        {
            get
            {
                return m_tankDectectionSelIndex;
            }
            set
            {
                m_tankDectectionSelIndex = value;
                // Resetting RPSelectedIndex to -1 makes a later assignment of 0 count as a change.
                // Its PropertyChanged event then fires and reaches OnTDSelectionChanged through
                // the handler attached in OnNavigatedTo.
                this.RPSelectedIndex = -1;
                this.OnPropertyChanged("TDSelectedIndex");
            }
        }

        

        public int RPSelectedIndex
        {
            get
            {
                return m_refPointSelIndex;
            }
            set
            {
                // Assigning the current value raises no event. This is what stops
                // OnTDSelectionChanged from re-entering without end when it sets the index to 0
                // again.
                if ( m_refPointSelIndex != value )
                {
                    m_prevRefPointSelIndex = m_refPointSelIndex;
                    m_refPointSelIndex = value;
                    this.OnPropertyChanged("RPSelectedIndex");
                }
            }
        }

        public DelegateCommand TankSearchCommand { get; private set; }

        public DelegateCommand DefineTransCommand { get; private set; }

        public DelegateCommand SelectCommand { get; private set; }

        public DelegateCommand<object> RowValueChangeCommand { get; set; }

        public BaseCommand CellValuePasting { get; set; }

        /// <summary>
        /// Pressure D can be switched on only while at least one grid tank is detected. With no
        /// collection the flag keeps its previous value.
        /// </summary>
        private void CheckPressure()
        {
            if (this.TankDetectionDataCollection != null)
            {
                this.IsPressDEnabled = this.TankDetectionDataCollection.Where((tank => tank.IsTankDetected)).Count() > 0;
            }
        }

        /// <summary>
        /// Replaces errorList with the list stored for the selected model, if one exists; otherwise
        /// errorList keeps its current contents.
        /// </summary>
        private void ActivateErrorCollection()
        {
            int iTankModelID = OperationViewModelHelper.SelectedFEModel.ModelID.Value;
            Dictionary<int, List<TankDefinition>> errListColl = TankDetectionModel.Instance.ErrorListCollection;
            if (errListColl.Keys.Contains(iTankModelID))
            {
                errorList = errListColl[iTankModelID];
            }
        }

        /// <summary>
        /// Constructs the TankSearch request for patran
        /// </summary>
        private void CallPatranConstruct()
        {
            // Opens a session in the external process. The reply starts with "TankSearch" and is
            // handled by processPatranConstruct. The trailing 2 is a fixed argument that the
            // search and free_shared_memory commands also send.
            StringBuilder sb = new StringBuilder("csrs_tank_detection.construct|");
            sb.AppendFormat("{0}", 2);
            m_SocketService.SendMessageToPatran(sb.ToString());
            LogService.LogMessage("Initiating Patran for Tank Detection");
        }

        /// <summary>
        /// Pushes data to the grid
        /// </summary>
        private void PushDataToGrid()
        {
            // Restores the stored error list first, makes the first grid row active, then fills
            // any missing SearchGroupID from the tank's SearchGroup. For example, a tank whose
            // SearchGroup has value 12 and whose id is empty gets id 12.
            this.ActivateErrorCollection();
            if (this.TankDetectionDataCollection != null)
            {
                this.ActiveRowData = this.TankDetectionDataCollection.First();
            }

            foreach (var item in TankDetectionDataCollection)
            {
                if (!item.SearchGroupID.Value.HasValue && item.SearchGroup != null)
                {
                    item.SearchGroupID.Value = new Nullable<int>(item.SearchGroup.GroupValue.Value);
                }
            }
        }

        /// <summary>
        /// Populates data of the Tank Detection Grid
        /// </summary>
        private void PopulateData()
        {
            // Tanks are fetched for SelectedModelIndex. An existing collection is emptied and
            // refilled rather than replaced, so anything bound to it stays on the same instance.
            ObservableCollectionExtention<TankDefinition> tankCollection = OperationViewModelHelper.GetModelSetData(this.SelectedModelIndex);
            if (this.TankDetectionDataCollection != null)
            {
                this.TankDetectionDataCollection.Clear();
            }
            else
            {
                this.TankDetectionDataCollection = OperationViewModelHelper.GetModelSetData();
            }
            this.TankDetectionDataCollection.AddRange(tankCollection);
            foreach (var item in TankDetectionDataCollection)
            {
                // A tank without detection settings gets a read-only NSpaces cell, but any NSpaces
                // above 1 makes the cell editable anyway. NSpaces 3 on an unset tank ends as Edit;
                // NSpaces 1 on an unset tank stays View.
                if (!item.IsTankDetectionSet)
                {
                    item.NSpaces.InputType = EnumInputType.View;
                }
                if (item.NSpaces.Value.HasValue)
                {
                    if (item.NSpaces.Value > 1)
                    {
                        item.NSpaces.InputType = EnumInputType.Edit;
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the viewmodel
        /// </summary>
        private void Initialize()
        {
            this.SelectedModelIndex = OperationViewModelHelper.CurrentFEModel.ModelID.Value;
            this.ModelSetID = OperationViewModelHelper.CurrentFEModel.ModelSetID.Value;
            this.ProjectID = OperationViewModelHelper.CurrentFEModel.ProjectID.Value;
            List<double> xGrid = m_tankDetection.BuildXaxisGrid(m_tankDetection.TDSetting, false);
            // DefaultIfEmpty makes an empty grid yield 0 for both bounds, so Xmin = Xmax = 0 and
            // ValidateTank then accepts only RefX 0. For a grid of 0, 5 and 10 the bounds are 0
            // and 10.
            this.Xmin = xGrid.DefaultIfEmpty().Min();
            this.Xmax = xGrid.DefaultIfEmpty().Max();
            // The construct request is sent on every call, including the re-initialisation queued
            // by RemoveDirtiness. The grid is filled only while the view is active.
            this.CallPatranConstruct();
            if (this.IsActive)
                this.PushDataToGrid();
        }

        /// <summary>
        /// Initializes the search tank group values
        /// </summary>
        private void InitializeSearchTankValues()
        {
            this.SearchTankGroupValues.Add("Water Tight Elements");
            this.SearchTankGroupValues.Add("External Shell");

            ObservableCollection<GroupNodeModel> groupTree = OperationViewModelHelper.CurrentFEModel.GroupsTree.Items;
            // The search group list is built once per model and cached in the shared model under
            // the model id. It holds a blank placeholder with value -1, then External Shell and
            // Water Tight Elements, whose ids come from the top-level tree nodes of those names.
            if (!m_tankDetection.SearchGroups.ToList().Any(a => a.Key == this.SelectedModelIndex))
            {
                ObservableCollection<SearchGroup> grp = new ObservableCollection<SearchGroup>();
                SearchGroup grpTemp = new SearchGroup();
                grpTemp.GroupValue.Value = -1;
                grpTemp.GroupName.Value = "        ";
                grp.Add(grpTemp);

                SearchGroup grpExternalShell = new SearchGroup();
                grpExternalShell.GroupValue.Value = groupTree.First(g => g.Name.Equals("External Shell")).GroupId;
                grpExternalShell.GroupName.Value = "External Shell";
                grp.Add(grpExternalShell);
                List<TankDefinition> listExsitingTDDef = m_tankDetection.TankDetectionData.Where(a => a.ModelID.Value == this.SelectedModelIndex).ToList();
                // Single requires the model to have exactly one ExternalShell tank. That tank gets
                // the External Shell group, and every other tank of the model gets Water Tight
                // Elements.
                listExsitingTDDef.Single(a => a.Compartment.CompartmentType.Value == Compartmenttype.ExternalShell).SearchGroup = grpExternalShell;
                SearchGroup waterTight = new SearchGroup();
                waterTight.GroupValue.Value = groupTree.First(g => g.Name.Equals("Water Tight Elements")).GroupId;
                waterTight.GroupName.Value = "Water Tight Elements";
                grp.Add(waterTight);

                listExsitingTDDef.Where(
                    a =>
                    a.Compartment.CompartmentType.Value != Compartmenttype.ExternalShell).ToList().ForEach(delegate(TankDefinition a) { a.SearchGroup = waterTight; });

                m_tankDetection.SearchGroups.Add(this.SelectedModelIndex, grp);
            }
            this.SearchGroups = m_tankDetection.SearchGroups[this.SelectedModelIndex];

            // Nodes at every tree level are collected to re-align the cached groups. A group whose
            // id now belongs to a node with a different name takes the id of the node that carries
            // its own name. If External Shell was cached as 7, node 7 now has another name and
            // External Shell is node 12, the value becomes 12.
            var allGroups = groupTree.SelectMany(n => GroupTreeNodeHelper.EnumerateInclusive(n)).Concat(groupTree).ToList();
            foreach (var searchG in this.SearchGroups.Where(s => allGroups.Exists(current => current.GroupId.Equals(s.GroupValue.Value) && !current.Name.Equals(s.GroupName.Value))).ToList())
            {
                GroupNodeModel node = allGroups.First(g => g.Name.Equals(searchG.GroupName.Value));
                searchG.GroupValue.Value = node.GroupId;
            }
        }

        /// <summary>
        /// Loads the Tank Search State
        /// </summary>
        private void LoadStatePreTankSearch()
        {
            FEDataModel currentModel = OperationViewModelHelper.CurrentFEModel;
            InstructionBarViewModel.Instance.ClearInstruction();
            List<int> groupIds = GroupTreeHelper.GetGroupIds(currentModel);
            DataAttribute<int> attInt = currentModel.ModelID;
            this.SelectedModelIndex = attInt.Value;
            IEnumerable<TankDefinition> selTanks = m_tankDetection.TankDetectionData.Where(p => p.ModelID.Value == this.SelectedModelIndex);
            int iTankCount = m_tankDetection.TankDetectionData.Where(item => item.ModelID.Value == this.SelectedModelIndex).Count();
            // With no tanks stored for the model, every group of the model has its tank-dominant
            // id reset to -1 and the shared model takes this view's active state.
            if (iTankCount <= 0)
            {
                foreach (int gId in groupIds)
                {
                    if (m_tankDetection.TankDetectionData.Any(a => a.ModelID.Value == this.SelectedModelIndex && a.Compartment.CompartmentID.Value == gId) == false)
                    {
                        EnumGroupsTreeHelper.SetGroupsTreeTankDominantGroupId(this.SelectedModelIndex, gId, -1);
                    }
                }
                m_tankDetection.IsActive = this.IsActive;
            }
            else if (iTankCount > 0)
            {
                // Each tank's compartment id is sorted. An id that is one of the model's groups is
                // marked tank-dominant once; any other id except 1, which processPatranConstruct
                // gives the external shell tank, is collected as a non-detection group.
                Dictionary<int, int> dicGroupIdIndex = new Dictionary<int, int>();
                List<int> tdGroupIds = new List<int>();
                List<int> nonTDGroupIds = new List<int>();
                foreach (TankDefinition item in selTanks)
                {
                    int id = item.Compartment.CompartmentID.Value;
                    if (groupIds.Contains(id))
                    {
                        if (!(tdGroupIds).Contains(id))
                        {
                            dicGroupIdIndex.Add(id, groupIds.IndexOf(id));
                            tdGroupIds.Add(id);
                            EnumGroupsTreeHelper.SetGroupsTreeTankDominantGroupId(this.SelectedModelIndex, id);
                        }
                    }
                    else if (id != 1)
                    {
                        if (!(nonTDGroupIds.Contains(id)))
                        {
                            nonTDGroupIds.Add(id);
                        }
                    }
                }
                // Groups of the model that no tank refers to are reset to -1; then the collected
                // non-detection groups are updated in the tree.
                foreach (int i in groupIds.Except(tdGroupIds))
                {
                    EnumGroupsTreeHelper.SetGroupsTreeTankDominantGroupId(this.SelectedModelIndex, i, -1);
                }
                foreach (int gID in nonTDGroupIds)
                {
                    EnumGroupsTreeHelper.UpdateNonTankDetectionGroups(this.SelectedModelIndex, gID);
                }
            }
            if (m_tankDetection.IsButtonChangeCommand)
            {
                EnumGroupsTreeHelper.UpdateTankDominatedNodes(new List<int>() { this.SelectedModelIndex }, true);
            }
            // Once a detection has run, the grid is filled again from the restored data.
            if (m_tankDetection.IsTankDetected)
            {
                this.PushDataToGrid();
            }
        }

        /// <summary>
        /// Checks whether the external shell tank exists for the selected model
        /// </summary>
        /// <returns>a boolean value indicating if shell plating is available or not</returns>
        private bool ShellExsists()
        {
            if (m_tankDetection.TankDetectionData.Where(a => a.Compartment.CompartmentType.Value == Compartmenttype.ExternalShell && a.ModelID.Value == this.SelectedModelIndex).ToList().Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the tank grid when another model is activated
        /// </summary>
        public override void OnModelActivated(int modelID)
        {
            // Marks the view model as deactivated, which makes InitiateTankDetection do nothing
            // until processTDResult clears the flag. The grid is emptied before the base class
            // handles the newly activated model.
            this.IsDeactivated = true;
            if (TankDetectionDataCollection != null)
            {
                this.TankDetectionDataCollection.Clear();
            }
            base.OnModelActivated(modelID);
        }

        /// <summary>
        /// Process the responses from Patran Messages
        /// </summary>
        /// <param name="patranConstructResult">Message from Patran</param>
        private void processPatranConstruct(string patranConstructResult)
        {
            // The third '|' field carries comma-separated numbers. Fields 0 and 1 are the X start
            // and end; fields 4 and 5 are Z bounds whose midpoint becomes the centre. Tokens 10,
            // 90, any, any, 0 and 40 give CentreX 50 and CentreZ 20.
            string[] tokens = patranConstructResult.Split(new char[] { '|' })[2].Split(new char[] { ',' });
            // The external shell tank, compartment id 1, is created only when no detection has run
            // and the model has no such tank yet. It gets one reference point at its centre, the
            // External Shell search group and a read-only NSpaces of 1.
            if (!m_tankDetection.IsTankDetected && !m_tankDetection.TankDetectionData.Any(p => p.ModelID.Value == this.SelectedModelIndex && p.Compartment.CompartmentID.Value == 1))
            {
                TankDefinition tank = new TankDefinition();       
            
                tank.Compartment.CompartmentID.Value = 1;
                tank.Compartment.TankName.Value = "ExternalShell";
                tank.Compartment.CompartmentType.Value = Compartmenttype.ExternalShell;
                
                tank.CentreX.Value = (double.Parse(tokens[0]) + double.Parse(tokens[1])) / 2;
                tank.CentreY.Value = 0;
                tank.CentreZ.Value = (double.Parse(tokens[4]) + double.Parse(tokens[5])) / 2;
                tank.SearchGroup = this.SearchGroups.Where(a => a.GroupName.Value == "External Shell").First();
                tank.SearchGroupID.Value = new Nullable<int>(tank.SearchGroup.GroupValue.Value);

                TDReferenceGridEntity refGrid = new TDReferenceGridEntity();
                refGrid.RefPointName = "ExternalShell";
                refGrid.Index = 1;
                TDReferenceGridEntity entity = refGrid;

                entity.RefX.Value = (double.Parse(tokens[0]) + double.Parse(tokens[1])) / 2;
                entity.RefY.Value = 0.0;
                entity.RefZ.Value = (double.Parse(tokens[4]) + double.Parse(tokens[5])) / 2;

                tank.RefPoints.Add(entity); 

                tank.SearchGroupName.Value = "External Shell";

                tank.Compartment.XStart.Value = double.Parse(tokens[0]);
                tank.Compartment.XEnd.Value = double.Parse(tokens[1]);

                tank.RefXStart.Value = double.Parse(tokens[0]);
                tank.RefXEnd.Value = double.Parse(tokens[1]);
                // The upper Z bound is kept in the shared model for use elsewhere.
                m_tankDetection.ExternalWallBeamEndZValue = double.Parse(tokens[5]);

                tank.ModelID.Value = OperationViewModelHelper.CurrentFEModel.ModelID.Value;
                tank.NSpaces.Value = 1;
                tank.IsPlating = false;
                tank.NSpaces.InputType = EnumInputType.View;
                tank.Is2DDimensionSet = false;
                tank.IsTankDetected = false;
                tank.IsSelect = true;
                tank.IsAddRefPointVisible = true;

                m_tankDetection.TankDetectionData.Add(tank);
                this.PushDataToGrid();
            }
            // The busy state is cleared whether or not a shell tank was created.
            this.SetPatranFree();
            // Tree folder ids are aligned with the grid: when no compartment folder has a tank's
            // id, the folder named like the tank receives that id. InitiateTankDetection and
            // OnTDSelectionChanged later look folders up by this id.
            FolderModel compartMentModel = OperationViewModelHelper.CurrentFEModel.GroupsTree.Items.Where(item => item.Name == "Compartments").FirstOrDefault() as FolderModel;
            foreach (TankDefinition tank in this.TankDetectionDataCollection)
            {
                if (!compartMentModel.Items.Any(c => c.FolderId.Equals(tank.Compartment.CompartmentID.Value)))
                {
                    compartMentModel.Items.First(c => c.Name.Equals(tank.Compartment.TankName.Value)).FolderId = tank.Compartment.CompartmentID.Value;
                }
            }
            
        }
        #region Commands

        /// <summary>
        /// Initiates all the commands of the view model
        /// </summary>
        private void InitiateAllCommands()
        {
            // A search starts here and continues through the "GroupCheck|IsValid" reply,
            // ProcessAreGroupsValid, InitiateTankDetection and the "TankExtents" reply.
            this.TankSearchCommand = new DelegateCommand (
                   ()=>
                    {
                        // This command shall be activated only when more than Zero Tanks are selected.
                        if(this.TankDetectionDataCollection.Where((TankDefinition tank)=>tank.IsSelect).Count () <= 0)
                        {
                            m_dialogService.Information("Tank Scan Control","Please select atleast one Tank to activate Tank Search", MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                            return;
                        }
                        this.CheckGroupsValidity();
                        LogService.LogMessage("Detecting selected tanks...");
                    }
            );
            //Define Trans command 
            this.DefineTransCommand = new DelegateCommand(
                 ()=>
                    {
                        // Root.SelectionData.SelectedTank acts as a lock shared across screens.
                        // The dialog opens only while it is empty, and it is set to the active
                        // tank before the dialog is shown, so a second request gets the
                        // notification below instead.
                        if (CsrsFramework.Container.Resolve<Root>("Root").SelectionData.SelectedTank == null)
                        {
                            try
                            {
                                if (this.TankDetectionDataCollection != null && this.ActiveRowData != null)
                                {
                                    // Setting null first forces a change notification even when
                                    // the same index is selected again.
                                    this.SelectedDataObjects = null;
                                    this.SelectedDataObjects = new List<object>() { this.TankDetectionDataCollection.IndexOf(this.ActiveRowData) };
                                }
                                TankDefinition tank = this.ActiveRowData;
                                CsrsFramework.Container.Resolve<Root>("Root").SelectionData.SelectedTank = tank;

                                DTSDialog = this.CsrsContainer.Resolve<DefineTransSectionView>("DefineTransSectionView");
                                DTSDialog.ShowInTaskbar = false;
                                DTSDialog.Topmost = true;
                                DTSDialog.Owner = Application.Current.MainWindow;
                                DTSDialog.WindowStartupLocation = WindowStartupLocation.Manual;
                                // The dialog's bottom edge is aligned with the main window's
                                // bottom edge. An owner at Top 0 with Height 900 and a dialog of
                                // Height 300 gives Top 600.
                                DTSDialog.Top = DTSDialog.Owner.Top + DTSDialog.Owner.Height - DTSDialog.Height;
                                DTSDialog.Left = (DTSDialog.Owner.Left + DTSDialog.Owner.Width) / 2 - DTSDialog.Width / 2;
                                DTSDialog.Show();
                                DTSDialog.ShapeList.Records[0].IsSelected = true;

                                // The screen stays disabled while the dialog is open. The Closed
                                // handler re-enables it, refreshes the tree nodes of detected
                                // tanks and re-selects the active row in the grid.
                                this.IsTDEnabled = false;
                                this.SetGroupTreeEnableDisable("Compartments", this.TankDetectionDataCollection.Where((TankDefinition p) => p.IsTankDetected), this.IsTDEnabled);

                                DTSDialog.Closed += new EventHandler(delegate(object sender, EventArgs args)
                                {
                                    this.IsTDEnabled = true;
                                    this.SetGroupTreeEnableDisable("Compartments", this.TankDetectionDataCollection.Where((TankDefinition p) => p.IsTankDetected), this.IsTDEnabled);
                                    if (this.ActiveRowData != null)
                                    {
                                        this.TDSelectedIndex = this.TankDetectionDataCollection.IndexOf(this.ActiveRowData);
                                    }
                                });
                            }
                            catch (Exception)
                            {
                                this.SetGroupTreeEnableDisable("Compartments", this.TankDetectionDataCollection.Where((TankDefinition p) => p.IsTankDetected), true);
                            }
                        }
                        else
                        {
                            TankDefinition tank = CsrsFramework.Container.Resolve<Root>("Root").SelectionData.SelectedTank;
                            LogService.OpenCloseNotificationWindow(NotificationWindowHelper.CreateNotificationParameters("DTSErrorOne", string.Empty,
                                string.Format("The 2D Shape Definition of Tank: \"{0}\" is going on. Only one Tank can be edited at a time.",
                                tank.Compartment.TankName.Value),
                                "TankDetectionModel", false, EnumErrorType.Info, EnumErrorCategory.Information, string.Empty, string.Empty,
                                OperationViewModelHelper.SelectedFEModel.ModelID.Value, 0));
                        }
                    }
                );


            // Select Command 
            this.SelectCommand = new DelegateCommand(
                        ()=>
                        {
                        }
                    );

            //The Cell Value Pasting Command
            this.CellValuePasting = new BaseCommand(new Action<object>(OnCellValuePasting));

            //Row Changed Command
            this.RowValueChangeCommand = new DelegateCommand<object>(TDGrid_OnRowValueChanged);
        }
        #endregion

        /// <summary>
        /// Sends the groups of the selected tanks to Patran for validation.
        /// The response is handled by ProcessAreGroupsValid.
        /// </summary>
        private void CheckGroupsValidity()
        {
            List<TankDefinition> selectedTanks = new List<TankDefinition>();
            StringBuilder stringBuilder = new StringBuilder("csrs_tank_detection.check_groups|");
            foreach (TankDefinition definition in this.TankDetectionDataCollection)
            {
                if (definition.IsSelect && definition.IsTankDetected)
                {
                    selectedTanks.Add(definition);
                }
                // Each selected tank adds a field
                // "compartmentId,searchGroupSystemName,XStart,XEnd|", so two selected tanks give
                // two such fields after the command name. Tanks are included whether or not they
                // are already detected; the reply is handled by ProcessAreGroupsValid.
                if (definition.IsSelect)
                {
                    //The below formatting has to match msg processing on patran
                    stringBuilder.AppendFormat("{0},{1},{2},{3}|",
                    definition.Compartment.CompartmentID.Value,
                    SearchGroupHelper.GetSystemName(this.SearchGroups.FirstOrDefault(p => p.GroupValue.Value == definition.SearchGroupID.Value)),
                    definition.Compartment.XStart.Value,
                    definition.Compartment.XEnd.Value);
                }
            }
            // Send Message to patran and wait for result.
            m_SocketService.SendMessageToPatran(stringBuilder.ToString());
        }

        /// <summary>
        /// A public collection for ToSelectedTanks
        /// </summary>
        public ObservableCollection<object> ToSelectedTanks
        {
            get
            {
                return toSelectedTanks;
            }

            set
            {
                toSelectedTanks = value;
            }
        }

        /// <summary>
        /// A public ObservableCollection variable to hold the value for all data selected in the TDSelectedDataItems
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
                if (this.HighlightCell())
                {
                    fullmodel = false;
                }
                this.OnPropertyChanged("TDSelectedItemsList");
            }
        }

        /// <summary>
        /// A public property to hold the active tank row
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
                this.OnPropertyChanged("ActiveRowData");
            }
        }

        /// <summary>
        /// Process the Tank Validation message from Patran
        /// </summary>
        /// <param name="args">Tank Validation messgae string from Patran</param>
        private void ProcessAreGroupsValid(string args)
        {
            // The reply's fields from index 2 up to the next-to-last are "compartmentId,flag"
            // pairs; a trailing '|' leaves an empty last field that the loop stops before. For
            // "GroupCheck|IsValid|5,1|7,0|" the pairs are 5→1 and 7→0. Malformed pairs and
            // repeated ids are skipped.
            string[] tokens = args.Split(new char[] { '|' });

            Dictionary<int, int> dictValidityResults = new Dictionary<int, int>();
            // Get the patran tank id indexed values which have invalid group for tank search into
            // a dictionary.
            for (int i = 2; i < tokens.Length - 1; i++)
            {
                try
                {
                    string[] disTokens = tokens[i].Split(new char[] { ',' });
                    dictValidityResults.Add(int.Parse(disTokens[0]), int.Parse(disTokens[1]));
                }
                catch (Exception)
                {
                }
            }
            // Get the tanks with invalid group.
            IEnumerable<KeyValuePair<int, int>> tanksInvalidGroup = dictValidityResults.Where(item => item.Value == 0);
            // Starts as the ids of all selected tanks; ids flagged invalid are removed further
            // down.
            List<int> validTanksTSearch = this.TankDetectionDataCollection.Where((TankDefinition tank) => tank.IsSelect).Select(
                (TankDefinition tank) =>
                    tank.Compartment.CompartmentID.Value).ToList<int>();
            // If any of the selected tank has invalid group, show the user the confirmation on
            // which tanks have invalid group and ask him/her if he wishes to still carry out 
            // tank search for valid tanks.
            if (tanksInvalidGroup.Count() > 0)
            {
                // Get the corresponding tanks for the indexed values which are stored in the
                // Dictionary.
                List<TankDefinition> tanksOtherInvalidGroup = new List<TankDefinition>();
                foreach (var item in tanksInvalidGroup)
                {
                    tanksOtherInvalidGroup.Add(this.TankDetectionDataCollection.Where(tank => tank.Compartment.CompartmentID.Value == item.Key).First());
                }
                // Prepare the message string.
                StringBuilder message = new StringBuilder();
                message.AppendFormat("The following tanks do not have valid group associated with them: \n");
                foreach (TankDefinition tank in tanksOtherInvalidGroup)
                {
                    message.AppendFormat("\n -{0}", tank.Compartment.TankName.Value);
                }
                // This list can be empty here only when no row is selected, because invalid ids
                // are removed after this check.
                if (validTanksTSearch.Count <= 0)
                {
                    this.ShowInformation(m_dialogService, MessageHelper.GetCaption("GNA", null), MessageHelper.GetMessage("NGF"), null);
                    this.SetPatranFree();
                    return;
                }
                // With selected ids 5, 7 and 9 and id 7 flagged 0, the list becomes 5 and 9 and
                // the user is asked whether to continue for 2 tanks. Yes starts detection for
                // those two; No releases the busy state.
                foreach (var item in tanksInvalidGroup)
                {
                    validTanksTSearch.Remove(item.Key);
                }
                if (tanksOtherInvalidGroup.Count > 0)
                {
                    if (validTanksTSearch.Count > 0)
                    {
                        message.AppendFormat("\n \nDo you still want to continue with the Tank Detection for valid {0} tanks?", validTanksTSearch.Count);
                        if (m_dialogService.Question("Invalid Groups Found", message.ToString(), MessageBoxButton.YesNo).Value)
                        {
                            this.InitiateTankDetection(validTanksTSearch);
                            return;
                        }
                        else
                        {
                            this.SetPatranFree();
                            return;
                        }
                    }
                    else
                    {
                        m_dialogService.Information("Invalid Groups Found", "All the selected tanks have invalid groups, please select proper groups for tank search.", MessageBoxButton.OK, MessageBoxImage.Hand, null);
                        this.SetPatranFree();
                        return;
                    }
                }
            }
            // When no group is invalid, every selected tank goes straight to detection.
            if(validTanksTSearch.Count > 0)
            {
                this.InitiateTankDetection(validTanksTSearch);
            }
        }

        private void InitiateTankDetection(IEnumerable<int> validTanks)
        {
            // Nothing happens while the view model is marked deactivated by OnModelActivated.
            if (!this.IsDeactivated)
            {
                this.ValidTanksForSearch = validTanks;
            
                int iTanksChecked = 0;
                List<TankDefinition> tankAlreadyDetected = new List<TankDefinition>();
                // Builds "csrs_tank_detection.search|2|" followed by one '|'-terminated field per
                // selected valid tank. The field holds the group system name, compartment id,
                // search group system name and NSpaces, then x,y,z for each reference point, each
                // value followed by a comma. The reply starts with "TankExtents".
                StringBuilder sb = new StringBuilder("csrs_tank_detection.search|");


                sb.AppendFormat("{0}|", 2);

                IEnumerable<TankDefinition> lstSelectedItems = this.TankDetectionDataCollection.Where((tank) => validTanks.Contains(tank.Compartment.CompartmentID.Value));
                FolderModel compartMentModel = OperationViewModelHelper.CurrentFEModel.GroupsTree.Items.Where(item => item.Name == "Compartments").FirstOrDefault() as FolderModel;
                

                foreach (TankDefinition definition in lstSelectedItems)
                {
                    // Each searched tank needs a folder under Compartments whose FolderId equals
                    // its compartment id; processPatranConstruct aligns these ids beforehand.
                    GroupNodeModel search = compartMentModel.Items.First(c => c.FolderId.Equals(definition.Compartment.CompartmentID.Value));
                    if (definition.IsSelect && definition.IsTankDetected)
                    {
                        tankAlreadyDetected.Add(definition);
                    }
                    if (definition.IsSelect)
                    {
                        bool hasInvalidRefPoint = false;
                        iTanksChecked++;
                        sb.AppendFormat("{0},{1},{2},{3},",
                       GroupTreeHelper.GetSystemName(search),
                       definition.Compartment.CompartmentID.Value,
                       SearchGroupHelper.GetSystemName(this.SearchGroups.FirstOrDefault(p => p.GroupValue.Value == definition.SearchGroupID.Value)),
                       definition.NSpaces.Value);

                        // The first reference point that fails ValidateTank stops that tank's
                        // point list and puts the tank in errorList.
                        foreach (TDReferenceGridEntity rge in definition.RefPoints)
                        {
                            if (ValidateTank(rge))
                            {
                                sb.AppendFormat("{0},{1},{2},", rge.RefX.Value, rge.RefY.Value, rge.RefZ.Value);
                            }
                            else
                            {
                                hasInvalidRefPoint = true;
                                break;
                            }
                        }
                        sb.AppendFormat("|");
                        if (hasInvalidRefPoint)
                        {
                            errorList.Add(definition);
                        }
                    }
                }
               
                // The list is stored under the selected model so PushDataToGrid can restore it.
                // Any entry stops the search before anything is sent, shows the affected tank
                // names and releases the busy state.
                TankDetectionModel.Instance.ErrorListCollection[OperationViewModelHelper.SelectedFEModel.ModelID.Value] = errorList;
                if (errorList.Count > 0)
                {
                    int i = 1;
                    StringBuilder sbErrors = new StringBuilder("The following tanks have invalid Reference points:\n\n");
                    foreach (var item in errorList)
                    {
                        MessageHelper.GetMessage("STD0001");
                        sbErrors.AppendFormat("-{0} \n", item.Compartment.TankName.Value);
                        i++;
                    }
                    sbErrors.AppendFormat("\n Please assign valid Reference points for tanks before proceeding.");
                    m_dialogService.Information("Reference Point Error", sbErrors.ToString(), MessageBoxButton.OK, MessageBoxImage.Hand, null);
                    this.SetPatranFree();
                    return;

                }


                // Detecting a tank again needs confirmation. No releases the busy state and sends
                // nothing.
                if (tankAlreadyDetected.Count > 0)
                {
                    StringBuilder message = new StringBuilder("The following tanks are already detected, do you want to continue? \n");
                    foreach (TankDefinition tankDetect in tankAlreadyDetected)
                    {
                        message.Append("-" + tankDetect.Compartment.TankName.Value + "\n");
                    }
                    bool? Result = m_dialogService.Question("Tank Scan Control", message.ToString(), MessageBoxButton.YesNo);
                    if (Result.Value == false)
                    {
                        this.SetPatranFree();
                        return;
                    }
                }
                if (errorList.Count <= 0)
                {
                    m_SocketService.SendMessageToPatran(sb.ToString());
                }
            }
        }

        /// <summary>
        /// A point passes only when all three coordinates are set, RefX lies within Xmin..Xmax and
        /// RefZ is not negative. With bounds 0 and 100, (50, 3, 2) passes, (120, 3, 2) fails on
        /// range and (50, 3, -1) fails on RefZ.
        /// </summary>
        private bool ValidateTank(TDReferenceGridEntity item)
        {
            bool valXYZ = item.RefY.Value.HasValue && item.RefZ.Value.HasValue && item.RefX.Value.HasValue;

            bool inRange = true;
            // A null value makes both comparisons false, so missing coordinates pass this test
            // and are rejected only by valXYZ.
            if (item.RefX.Value < Xmin || item.RefX.Value > Xmax)
            {
                inRange = false;
            }
            bool notNegative = NegativeCheck(item.RefZ.Value);

            return (valXYZ && inRange && notNegative);
        }

        /// <summary>
        /// Null or empty input counts as not negative, so only a value below zero fails. RefZ -0.5
        /// returns false; 0 returns true.
        /// </summary>
        private bool NegativeCheck(object arg)
        {
            if (arg != null && !string.IsNullOrEmpty(arg.ToString()) && System.Convert.ToDouble(arg) < 0)
            {
                return false;
            }
            return true;
        }

        private void RemoveErrors(IEnumerable<int> validTanks)
        {
            List<TankDefinition> errorListNew = new List<TankDefinition>();
            foreach (TankDefinition tank in this.TankDetectionDataCollection.Where(tank => validTanks.Contains(tank.Compartment.CompartmentID.Value)))
            {
                if (tank.IsSelect)
                {
                    bool containsNULLs = false;
                    foreach (var item in tank.RefPoints)
                    {
                        if (item.RefY.Value.HasValue && item.RefZ.Value.HasValue)
                        {
                            continue;
                        }
                        containsNULLs = true;
                    }
                    if (containsNULLs)
                    {
                        errorListNew.Add(tank);
                    }
                }
            }
            errorList.Where(tankOld => !errorListNew.Any(tank => tank.Compartment.CompartmentID.Value == tankOld.Compartment.CompartmentID.Value)).ToList().ForEach(tank =>
            {
            });
            errorList.Clear();
        }

        /// <summary>
        /// When Y and Z are both set, the three values are sent as '|' fields; otherwise NULL is
        /// sent instead of coordinates. For (5, 2, null) the command ends in "|NULL".
        /// </summary>
        private void DrawSpatialPoint(double? x, double? y, double? z)
        {
            if (y.HasValue && z.HasValue)
            {
                this.SendPatranCommand(string.Format("csrs_tank_detection.draw_spatial_point|{0}|{1}|{2}", x, y, z));
            }
            else
            {
                StringBuilder sb = new StringBuilder("csrs_tank_detection.draw_spatial_point|NULL");
                this.SendPatranCommand(sb.ToString());
            }
        }

        /// <summary>
        /// Holds the last "TankExtents" reply. processTDResult stores it and
        /// RefreshTankDetectionData reads it; that method takes no arguments so it can run as a
        /// Func&lt;string&gt; under the progress indicator.
        /// </summary>
        string m_tdResultString = string.Empty;
        private void processTDResult(String tdResultString)
        {
            // Releases the busy state and clears the deactivated flag set by OnModelActivated
            // before the refresh.
            this.SetPatranFree();
            this.IsDeactivated = false;
            m_tdResultString = tdResultString;
            Func<string> startTimeConsumingOperationMethod = new Func<string>(RefreshTankDetectionData);
            m_bsyIndicator.SetProgressMessage("Refresh Tank Detection data...");
            m_bsyIndicator.SetIndeterminateProgress<string>(startTimeConsumingOperationMethod, null, null);

            // CheckPressure then enables Pressure D if the refresh left any tank detected.
            this.m_bsyIndicator.SetIsBusy(new Action(CheckPressure), null, null, string.Empty);
            LogService.CloseBusyIndicator();
            // Tree nodes of detected tanks with elements are marked tank-dominated and enabled
            // again.
            this.SetGroupTreeEnableDisable("Compartments", this.TankDetectionDataCollection, true);
            if (!string.IsNullOrEmpty(m_sErrorMsg))
            {
                //Inform to User only when unabel to check Tank Containment.
                this.ShowInformation(m_dialogService, MessageHelper.GetMessage("TDT0001"), string.Format(MessageHelper.GetMessage("TD0006"), m_sErrorMsg), null);
                m_sErrorMsg = string.Empty;
            }

        }

        private string RefreshTankDetectionData()
        {
            // A fixed 12-character header is dropped and the rest is split on '|'. Each non-empty
            // field is "identifier,status,xmin,xmax,ymin,ymax,elementCount", and the identifier is
            // matched to a tank name through FormTankIdentfierTuple. Status 0 with "1.5,9,,,120"
            // marks the tank detected with X 1.5 to 9, no Y bounds and 120 elements; any other or
            // empty status marks it not detected.
            string[] tokens = m_tdResultString.Substring(12).Split(new char[] { '|' });
            foreach (string line in tokens)
            {
                if (line != string.Empty)
                {
                    string[] dataResult = line.Split(new char[] { ',' });
                    TankDefinition itemGrid = this.TankDetectionDataCollection
                       .Where(i => i.Compartment.TankName.Value == CSRSUtilites.FormTankIdentfierTuple(dataResult[0]).Item2).FirstOrDefault();

                    itemGrid.XMin.Value = string.IsNullOrEmpty(dataResult[2]) ? (double?)null : Double.Parse(dataResult[2]);
                    itemGrid.XMax.Value = string.IsNullOrEmpty(dataResult[3]) ? (double?)null : Double.Parse(dataResult[3]);

                    itemGrid.YMin.Value = string.IsNullOrEmpty(dataResult[4]) ? (double?)null : Double.Parse(dataResult[4]);
                    itemGrid.YMax.Value = string.IsNullOrEmpty(dataResult[5]) ? (double?)null : Double.Parse(dataResult[5]);

                    itemGrid.ElementCount.Value = string.IsNullOrEmpty(dataResult[6]) ? (int?)null : Int32.Parse(dataResult[6]);

                    itemGrid.IsTankDetected = !string.IsNullOrEmpty(dataResult[1]) && Int32.Parse(dataResult[1]) == 0;
                    // Every reported tank is deselected. Each undetected tank is appended to
                    // m_sErrorMsg, giving for example "A, B" for two such tanks.
                    itemGrid.IsSelect = false;
                    if (!itemGrid.IsTankDetected)
                    {
                        m_sErrorMsg += string.IsNullOrEmpty(m_sErrorMsg) ? itemGrid.Compartment.TankName.Value : ", " + itemGrid.Compartment.TankName.Value;
                    }
                }
            }
            // Boundary data is then read for the whole collection, the FinalGridData binding is
            // refreshed and the external process is told to free its shared memory.
            DataAccess dataAccess = new DataAccess();
            if (!dataAccess.ReadTankBoundaryData(2.ToString(), this.TankDetectionDataCollection))
            {
                dataAccess.DisplayMessage();
            }
            this.OnPropertyChanged("FinalGridData");
            StringBuilder sb = new StringBuilder("csrs_tank_detection.free_shared_memory|");
            sb.AppendFormat("{0}|", 2);
            m_SocketService.SendMessageToPatran(sb.ToString());
            return string.Empty;
        }

        private void processYZResult(MessageEventArgs args)
        {
            // A picked point arrives as "RefPoint" plus a separator and then "y|z", so the first 9
            // characters are dropped before splitting.
            string[] tokens = args.Message.ToString().Substring(9).Split(new char[] { '|' });
            double yPos = double.Parse(tokens[0]);
            double zPos = double.Parse(tokens[1]);

            // Picks are ignored for the external shell tank. For other tanks Y and Z go into the
            // active reference point; if no other point of the tank has the same coordinates,
            // selection moves to the next point so successive picks fill points in order. With 3
            // points, index 0 moves to 1, and index 2 stays.
            if (ActiveRowData.Compartment.CompartmentType.Value != Compartmenttype.ExternalShell)
            {
                ActiveRefData.RefY.Value = yPos;
                ActiveRefData.RefZ.Value = zPos;
                if (this.CheckSameRefPoint(ActiveRefData.RefZ.Name) && (ActiveRowData.RefPoints.Count - 1) > RPSelectedIndex)
                {
                    RPSelectedIndex = RPSelectedIndex + 1;
                }
            }
        }

        #region

        /// <summary>
        /// Overrides the methods that need to be executed on navigation on to the view
        /// </summary>
        /// <param name="navigationContext">the navigation information</param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // These handlers are detached in OnNavigatedFrom using newly created delegates. That
            // works because delegates compare equal by target and method.
            m_SocketService.MessageReceived += new EventHandler<MessageEventArgs>(socketServices_MessageReceived);
            m_SocketService.ErrorDetected += new EventHandler<MessageEventArgs>(m_SocketService_ErrorDetected);
            PropertyChanged += this.TankDetectionShellViewViewModel_PropertyChanged;
            // Queues the group tree sync setup and any button-triggered re-initialisation on the
            // dispatcher.
            this.RemoveDirtiness();
        }

        /// <summary>
        /// Overrides the methods that need to be executed before navigating from the view
        /// </summary>
        /// <param name="navigationContext">the navigation information</param>
        /// <param name="continuationCallback">a delegate to continue the navigation</param>
        public override void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            // ValidateScreen runs only when the navigation journal can go forward; the base class
            // helper then receives the continuation callback in every case.
            if(navigationContext.NavigationService.Journal.CanGoForward)
                this.ValidateScreen();
            SetNotificationDetailsGlobal(navigationContext, continuationCallback);
        }

        /// <summary>
        /// Socket error handler
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">agruments sent by the event</param>
        private void m_SocketService_ErrorDetected(object sender, MessageEventArgs e)
        {
            // The error is marshalled onto the UI thread with a blocking Dispatcher.Invoke before
            // the notification is shown.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleErrorFromPatron), e);
        }
        #endregion

        /// <summary>
        /// HandleErrorFromPatron
        /// </summary>
        /// <param name="args">The message from patran</param>
        private void HandleErrorFromPatron(MessageEventArgs args)
        {
            LogService.ShowPatranErrorNotification(NotificationWindowHelper.CreatePatranDataErrorNotificationParametersTankDetection(args.Message.Trim(), null));
        }

        /// <summary>
        /// HandleMessageFromPatron
        /// </summary>
        /// <param name="args">The message from patran</param>
        private void HandleMessageFromPatron(MessageEventArgs args)
        {
            // Replies are routed by prefix, trying the branches in order; a message matching none
            // of them is ignored. Each handler is invoked through the dispatcher again, which runs
            // it directly because this method already runs on the dispatcher thread.
            if (args.Message.ToString().StartsWith("RefPoint"))
            {
                // Handle messages for Y and Z
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(processYZResult), args);
            }
            else if (args.Message.ToString().StartsWith("TankExtents"))
            {
                // Handle messages for Tank Extents
                Application.Current.Dispatcher.Invoke(new Action<String>(processTDResult), args.Message.ToString());
            }
            // Handle messages for Tank Search
            else if (args.Message.ToString().StartsWith("TankSearch"))
            {
                Application.Current.Dispatcher.Invoke(new Action<String>(processPatranConstruct), args.Message.ToString());
            }
            else if (args.Message.ToString().StartsWith("GroupCheck|IsValid"))
            {
                // Handle the group validation response.
                Application.Current.Dispatcher.Invoke(new Action<String>(ProcessAreGroupsValid), args.Message.ToString());
            }
        }

        /// <summary>
        /// Receives the Socket Message
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">agruments sent by the event</param>
        private void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            // Without a current Application there is no dispatcher to marshal to, so the message
            // is dropped.
            if (System.Windows.Application.Current != null)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleMessageFromPatron), e);
            }
        }

        /// <summary>
        /// A private variable for holding the value for the SelectedDataObjects
        /// </summary>
        private object m_SelectedDataObjects;

        /// <summary>
        /// A private variable for holding the value for the RGSelectedDataItems
        /// </summary>
        private object m_RGSelectedDataItems;

        /// <summary>
        /// A public variable for using in the xaml as SelectedItem Property
        /// </summary>
        public Object SelectedDataObjects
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

        /// <summary>
        /// A public property to handle if the tank detection screen is enabled.
        /// </summary>
        public bool IsTDEnabled
        {
            get
            {
                return m_IsTDEnabled;
            }
            set
            {
                m_IsTDEnabled = value;
                this.OnPropertyChanged("IsTDEnabled");
            }
        }

        /// <summary>
        /// A public property to expose the define transverse section view.
        /// </summary>
        public DefineTransSectionView DTSDialog
        {
            get
            {
                return m_DTSDialog;
            }
            set
            {
                m_DTSDialog = value;
            }
        }

        /// <summary>
        /// A public property to handle if the pressure D is enabled.
        /// </summary>
        public bool IsPressDEnabled
        {
            get
            {
                return m_IsPressDEnabled;
            }
            set
            {
                m_IsPressDEnabled = value;
                this.OnPropertyChanged("IsPressDEnabled");
            }
        }

        public bool IsPressDChecked
        {
            get
            {
                return m_IsPressDChecked;
            }
            set
            {
                m_IsPressDChecked = value;
                this.OnPropertyChanged("IsPressDChecked");
                // Every assignment, including one that repeats the current value, sends vplot with
                // 1 for checked and 0 for unchecked.
                StringBuilder sb = new StringBuilder("csrs_tank_detection.vplot|");
                if (value == true)
                {
                    sb.AppendFormat("{0}|", 1);
                }
                else
                {
                    sb.AppendFormat("{0}|", 0);
                }
                m_SocketService.SendMessageToPatran(sb.ToString());
            }
        }

        /// <summary>
        /// A properety that holds the active Reference Data
        /// </summary>
        public TDReferenceGridEntity ActiveRefData
        {
            get
            {
                return m_ActiveRefData;
            }
            set
            {
                m_ActiveRefData = value;
                this.OnPropertyChanged("ActiveRefData");
            }
        }


        /// <summary>
        /// A private variable to hold the value for ActiveRefData
        /// </summary>
        private TDReferenceGridEntity m_ActiveRefData = new TDReferenceGridEntity();

        

        /// <summary>
        /// A method to Set the control as busy, while patran is working.
        /// </summary>
        /// <param name="message">the busy message</param>
        private static void SetPatranBusy(string message)
        {
            CsrsFramework.ResolveContainerObject<IProgressbar>("Progressbar" ).SetProgressMessage(message);
        }

        private static int CalcTankDetection()
        {
            return 0;
        }

        /// <summary>
        /// Releases the busy state of the control once patran has finished.
        /// </summary>
        private void SetPatranFree()
        {
            // Reply handlers and cancelled steps call this to clear the shared progress bar.
            CsrsFramework.ResolveContainerObject<IProgressbar>("Progressbar").ClearBusy();
        }

        public bool IsXYZVisible
        {
            get
            {
                return m_IsXYZVisible;
            }
            set
            {
                m_IsXYZVisible = value;
                this.OnPropertyChanged("IsXYZVisible");
            }
        }

        

        /// <summary>
        /// Lower bound used by ValidateTank. Initialize sets it from the X axis grid, and no change
        /// notification is raised.
        /// </summary>
        public double Xmin
        {
            get
            {
                return m_Xmin;
            }

            set
            {
                m_Xmin = value;
            }
        }

        public double Xmax
        {
            get
            {
                return m_Xmax;
            }

            set
            {
                m_Xmax = value;
            }
        }

        /// <summary>
        /// A public List Property for Default Load Values
        /// </summary>
        public List<string> SearchTankGroupValues
        {
            get
            {
                return m_SearchTankGroupValues;
            }

            set
            {
                m_SearchTankGroupValues = value;
                this.OnPropertyChanged("SearchTankGroupValues");
            }
        }

        /// <summary>
        /// A public property for the active model id
        /// </summary>
        public int ActiveModelID
        {
            get { return m_activeModelID; }
            set { m_activeModelID = value; }
        }


        public bool IsYZActive
        {
            get { return _IsYZActive; }
            set { _IsYZActive = value; }
        }

        /// <summary>
        /// RefreshTankDetectionData raises this property again without assigning a new value, so
        /// bindings re-read it after a search.
        /// </summary>
        public ObservableCollectionExtention<TankDefinition> FinalGridData
        {
            get
            {
                return _FinalGridData;
            }
            set
            {
                _FinalGridData = value;
                this.OnPropertyChanged("FinalGridData");
            }
        }

        /// <summary>
        /// A public property for IsBusy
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
                this.OnPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// A public object for SocketService
        /// </summary>
        public ISocketServices SocketService
        {
            get
            {
                return m_SocketService;
            }

            set
            {
                m_SocketService = value;
            }
        }

        /// <summary>
        /// A public property to handle the visibility in the tank detection screen
        /// </summary>
        public Visibility TankDetectionVisibility
        {
            get
            {
                return m_TankDetectionVisibility;
            }
            set
            {
                m_TankDetectionVisibility = value;
                this.OnPropertyChanged("TankDetectionVisibility");
            }
        }

        

        /// <summary>
        /// The selected items of the tank detection grid
        /// </summary>
        public Object SelectedDataItems
        {
            get
            {
                return m_TDSelectedDataItems;
            }
            set
            {
                m_TDSelectedDataItems = value;
                // An empty selection list means the grid selection was cleared, so the tank index
                // falls back to -1, which in turn resets the reference point index.
                if(m_TDSelectedDataItems !=null && m_TDSelectedDataItems is List<object> && (m_TDSelectedDataItems as List<object>).Count == 0)
                {
                    TDSelectedIndex=-1;
                }
                this.OnPropertyChanged("SelectedDataItems");
            }
            
        }

        /// <summary>
        /// The selected items of the reference point grid
        /// </summary>
        public object RGSelectedDataItems
        {
            get
            {
                return m_RGSelectedDataItems;
            }
            set
            {
                m_RGSelectedDataItems = value;
                this.OnPropertyChanged("RGSelectedDataItems");
            }

        }

        /// <summary>
        /// A public property to handle the errors in the tank detection screen
        /// </summary>
        public Visibility ErrorVisibility
        {
            get
            {
                return m_ErrorVisibility;
            }
            set
            {
                m_ErrorVisibility = value;
                this.OnPropertyChanged("ErrorVisibility");
            }
        }

        /// <summary>
        /// Member variable for ActiveTankNow
        /// </summary>
        private TankDefinition m_ActiveTankNow = new TankDefinition();

        /// <summary>
        /// Property to identify the active tank
        /// </summary>
        public TankDefinition ActiveTankNow
        {
            get
            {
                return m_ActiveTankNow;
            }
            set
            {
                m_ActiveTankNow = value;
                this.OnPropertyChanged("ActiveTankNow");
            }
        }

        /// <summary>
        /// Overrides the methods that need to be executed on navigation from the view
        /// </summary>
        /// <param name="navigationContext">the navigation information</param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            if (CsrsFramework.Container.Resolve<Root>("Root").SelectionData.SelectedTank != null || m_DTSDialog != null)
            {
                m_DTSDialog.Close();
            }
            // The destruct command closes the session opened by CallPatranConstruct. The socket
            // and PropertyChanged handlers attached in OnNavigatedTo are then removed so replies
            // stop reaching this instance.
            this.CallPatranDestruct();
            m_SocketService.MessageReceived -= new EventHandler<MessageEventArgs>(socketServices_MessageReceived);
            m_SocketService.ErrorDetected -= new EventHandler<MessageEventArgs>(m_SocketService_ErrorDetected);
            PropertyChanged -= this.TankDetectionShellViewViewModel_PropertyChanged;
            base.OnNavigatedFrom(navigationContext);
        }

        /// <summary>
        /// Calls Patran Destruct
        /// </summary>
        private void CallPatranDestruct()
        {
            StringBuilder sb = new StringBuilder("csrs_tank_detection.destruct|");
            this.SendPatranCommand(sb.ToString());
        }

        /// <summary>
        /// Call Back method to the PropertyChanged Dependency
        /// </summary>
        /// <param name="sender">Object which invokes the event</param>
        /// <param name="e">argument required by the triggered event</param>
        private void TankDetectionShellViewViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to RPSelectedIndex changes, so each effective change of the reference
            // point index re-runs the tank selection logic.
            if (!e.PropertyName.Equals("TDSelectedIndex") && e.PropertyName.Equals("RPSelectedIndex"))
            {
                this.OnTDSelectionChanged();
            }
        }

        /// <summary>
        /// The Command Method on CellSelection
        /// </summary>
        public void OnCellSelection()
        {
            // On a detected tank, fullmodel is cleared so the plot and x-range commands can be
            // sent again for the next selection.
            if (ActiveRowData.IsTankDetected)
            {
                fullmodel = false;
            }
            OnRowSelection();
            OnTDSelectionChanged();
        }

        /// <summary>
        /// The Command Method on Row Change Selection
        /// </summary>
        public void OnRowSelection()
        {
            if (!this.HighlightCell())
            {
                if (!fullmodel)
                {
                    fullmodel = true;
                    this.SendPatranCommand(string.Format("csrs_tank_detection.show_x_range|{0}|{1}",
                        ActiveRowData.Compartment.XStart.Value,
                        ActiveRowData.Compartment.XEnd.Value));
                }
                // Set to Same Value again to refresh the Selection
                this.RPSelectedIndex = RPSelectedIndex >= 0 ? RPSelectedIndex : RPSelectedIndex++;
                this.OnTDSelectionChanged();
                this.RPSelectedIndex = RPSelectedIndex - 1;
            }
        }

        /// <summary>
        /// Checks Highlight State Property for DataGrids.
        /// </summary>
        /// <returns>boolean indicationg a highlight</returns>
        public bool HighlightCell()
        {
            // HighlightCellDelegate is supplied outside this class. OnTDSelectionChanged plots and
            // syncs the tree only when it returns false.
            return this.HighlightCellDelegate();
        }

        /// <summary>
        /// The selection changed method from patran...
        /// </summary>
        private void SelectionFromPatran()
        {
            if (RPSelectedIndex >= 0)
            {
                this.SendPatranCommand("csrs_tank_detection.select_ref_point| ");
                ActiveRefData.PropertyChanged += new PropertyChangedEventHandler(ActiveRefData_PropertyChanged);
                ActiveRefData = ActiveRowData.RefPoints[RPSelectedIndex];
                ActiveRefData.PropertyChanged -= new PropertyChangedEventHandler(ActiveRefData_PropertyChanged);
                
                this.RGSelectedDataItems = null;
                this.RGSelectedDataItems = new List<object>() { RPSelectedIndex };
                this.DrawSpatialPoint(ActiveRefData.RefX.Value, ActiveRefData.RefY.Value, ActiveRefData.RefZ.Value);
            }
        }

        /// <summary>
        /// Plots the selected tanks in Patran and syncs the group tree selection
        /// </summary>
        private void OnTDSelectionChanged()
        {
            if (TDSelectedItemsList != null && TDSelectedIndex > -1)
            {
                // The last selected item becomes the active row; if that item is not a
                // TankDefinition, the row at TDSelectedIndex is used instead.
                ActiveRowData = TDSelectedItemsList.LastOrDefault() as TankDefinition;
                if (ActiveRowData == null)
                {
                    ActiveRowData = TankDetectionDataCollection[TDSelectedIndex];
                }
                if (!this.HighlightCellDelegate())
                {
                    // Outside highlight mode, the system names of the compartment folders of all
                    // selected tanks are gathered, along with the names of the detected ones.
                    FolderModel compartMentModel = OperationViewModelHelper.CurrentFEModel.GroupsTree.Items.Where(item => item.Name == "Compartments").FirstOrDefault() as FolderModel;
                    List<int> compartmentIds = new List<int>();
                    List<string> detectedGroupNames = new List<string>();
                    List<string> groupNames = new List<string>();
                    foreach (object selectedItem in TDSelectedItemsList)
                    {
                        TankDefinition td = selectedItem as TankDefinition;
                        GroupNodeModel node = compartMentModel.Items.First(c => c.FolderId.Equals(td.Compartment.CompartmentID.Value));
                        if (td.IsTankDetected)
                        {
                            detectedGroupNames.Add(GroupTreeHelper.GetSystemName(node));
                        }
                        compartmentIds.Add(td.Compartment.CompartmentID.Value);
                        groupNames.Add(GroupTreeHelper.GetSystemName(node));
                    }
                    // An empty selection list still plots and syncs the active row on its own.
                    if (compartmentIds.Count == 0)
                    {
                        compartmentIds.Add(ActiveRowData.Compartment.CompartmentID.Value);
                    }
                    StringBuilder sb = new StringBuilder("csrs_tank_detection.plot| ");
                    // A single undetected tank with no detected tank in the selection is plotted
                    // alone together with its X range, but only once until fullmodel is cleared.
                    // Any other selection plots every selected group; three tanks give
                    // "csrs_tank_detection.plot| A|B|C|", with A, B and C their system names.
                    if (!ActiveRowData.IsTankDetected && compartmentIds.Count == 1 && detectedGroupNames.Count == 0)
                    {
                        if (!fullmodel)
                        {
                            fullmodel = true;
                            GroupNodeModel activeNode = compartMentModel.Items.First(c => c.FolderId.Equals(ActiveRowData.Compartment.CompartmentID.Value));
                            sb.AppendFormat("{0}|", GroupTreeHelper.GetSystemName(activeNode));
                            this.SendPatranCommand(sb.ToString());
                            this.SendPatranCommand(string.Format("csrs_tank_detection.show_x_range|{0}|{1}",
                                ActiveRowData.Compartment.XStart.Value,
                                ActiveRowData.Compartment.XEnd.Value));
                        }
                    }
                    else if (!this.HighlightCellDelegate() && groupNames != null && groupNames.Count > 0)
                    {
                        foreach (string groupName in groupNames)
                        {
                            sb.AppendFormat("{0}|", groupName);
                        }
                        this.SendPatranCommand(sb.ToString());
                    }
                    // The groups tree selection is made to follow the grid selection.
                    m_groupTreeSync.UpdateTreeSelection(compartmentIds);
                }
                // If the index was not already 0, setting it to 0 re-enters this method through
                // the PropertyChanged handler. The second pass sets 0 again, which raises nothing,
                // so the recursion stops there.
                this.RPSelectedIndex = 0;
            }
        }

        /// <summary>
        /// Handles the changes of the active reference point coordinates
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">the changed property</param>
        private void ActiveRefData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "RefX" || e.PropertyName == "RefY" || e.PropertyName == "RefZ")
            {
                // Clearing RefX restores the midpoint of the tank's RefXStart and RefXEnd and
                // marks it Normal. A typed value equal to that midpoint, compared as text, is also
                // Normal; any other value is Edit. With start 10 and end 30 the midpoint is 20, so
                // 20 is Normal and 25 is Edit.
                if (e.PropertyName == "RefX")
                {
                    if (!ActiveRefData.RefX.Value.HasValue)
                    {
                        ActiveRefData.RefX.Value = (ActiveRowData.RefXEnd.Value + ActiveRowData.RefXStart.Value) / 2;
                        ActiveRefData.RefX.InputType = EnumInputType.Normal;
                    }
                    else
                    {
                        string currentValue = ActiveRefData.RefX.Value.ToString();
                        double? midValue = (ActiveRowData.RefXEnd.Value + ActiveRowData.RefXStart.Value) / 2;
                        if (currentValue == midValue.ToString())
                        {
                            ActiveRefData.RefX.InputType = EnumInputType.Normal;
                        }
                        else
                        {
                            ActiveRefData.RefX.InputType = EnumInputType.Edit;
                        }
                    }
                }
                // The point is redrawn only if no other point of the tank shares its coordinates.
                if (this.CheckSameRefPoint(e.PropertyName))
                {
                    this.SendPatranCommand(string.Format("csrs_tank_detection.draw_spatial_point|{0}|{1}|{2}", ActiveRefData.RefX.Value, ActiveRefData.RefY.Value, ActiveRefData.RefZ.Value).ToString());
                }
            }
        }

        /// <summary>
        /// Checks that the active reference point is not defined twice for the active tank
        /// </summary>
        /// <param name="sPropName">the changed property</param>
        /// <returns>false if the reference point already exists</returns>
        private bool CheckSameRefPoint(string sPropName)
        {
            bool isUnique = true;
            // Returns false when the active row, its points or the active point is missing.
            if (ActiveRowData == null || ActiveRowData.RefPoints == null || ActiveRefData == null)
            {
                return !isUnique;
            }
            // The active point normally sits in the tank's own list and matches itself, so more
            // than one match means a duplicate. A duplicate RefY or RefZ is set back to its
            // OldValue; a duplicate RefX only raises the warning.
            if (ActiveRowData.RefPoints.Where(p => p.RefX.Value == ActiveRefData.RefX.Value && p.RefY.Value == ActiveRefData.RefY.Value && p.RefZ.Value == ActiveRefData.RefZ.Value).Count() > 1)
            {
                this.ShowWarning(m_dialogService, MessageHelper.GetCaption("SRefPoint", null), MessageHelper.GetMessage("TD0002"), null);
                if (sPropName == "RefY")
                {
                    ActiveRefData.RefY.Value = ActiveRefData.RefY.OldValue;
                }
                if (sPropName == "RefZ")
                {
                    ActiveRefData.RefZ.Value = ActiveRefData.RefZ.OldValue;
                }
                isUnique = false;
            }
            return isUnique;
        }

        /// <summary>
        /// The CellValuePasting Method
        /// </summary>
        /// <param name="p_objParam"> The Object param</param>
        private void OnCellValuePasting(object p_objParam)
        {
            CsrsCellValuePastingArgs eValue = p_objParam as CsrsCellValuePastingArgs;
            // A pasted SearchGroupID is accepted only if it equals the value of one of this
            // model's search groups. With groups -1, 7 and 12, pasting 12 is accepted and 5 is
            // rejected. Other cells and null values keep their default paste action.
            if (eValue != null && eValue.CellName.Equals("SearchGroupID") && eValue.Value != null)
            {
                int iValue = System.Convert.ToInt32(eValue.Value);
                eValue.PastingAction = this.SearchGroups.Any(p => p.GroupValue.Value == iValue) ? CellValuePastingEnum.Accept : CellValuePastingEnum.Reject;
            }
        }

        /// <summary>
        /// The Row Value Change Method
        /// </summary>
        /// <param name="p_objParam">The Object param</param>
        private void TDGrid_OnRowValueChanged(object p_objParam)
        {
            CsrsCellValueChangedArgs eValue = p_objParam as CsrsCellValueChangedArgs;
            if (eValue == null)
            {
                return;
            }
            if (eValue.CellName.Equals("NSpaces"))
            {
                // An emptied NSpaces on a row marked Normal reverts to the old value, or 0 when
                // there was none. An emptied NSpaces otherwise becomes 1. A value of 1 is Normal
                // and any other value Edit.
                int iOldValue = ActiveRowData.NSpaces.OldValue.HasValue ? ActiveRowData.NSpaces.OldValue.Value : 0;
                if (!ActiveRowData.NSpaces.Value.HasValue && ActiveRowData.NSpaces.InputType == EnumInputType.Normal)
                {
                    ActiveRowData.NSpaces.Value = iOldValue;
                    return;
                }
                if (!ActiveRowData.NSpaces.Value.HasValue)
                {
                    ActiveRowData.NSpaces.Value = 1;
                    ActiveRowData.NSpaces.InputType = EnumInputType.Normal;
                }
                else if (ActiveRowData.NSpaces.Value == 1)
                {
                    ActiveRowData.NSpaces.InputType = EnumInputType.Normal;
                }
                else
                {
                    ActiveRowData.NSpaces.InputType = EnumInputType.Edit;
                }
                // Changing NSpaces on a detected tank needs confirmation. Declining reverts the
                // value; accepting clears the detection flag and extents, so the tank must be
                // searched again.
                if (ActiveRowData.IsTankDetected)
                {
                    if (!this.ShowQuestion(m_dialogService, MessageHelper.GetCaption("TD", null), MessageHelper.GetMessage("TD0001"), null))
                    {
                        ActiveRowData.NSpaces.Value = iOldValue;
                        ActiveRowData.NSpaces.InputType = EnumInputType.Normal;
                        return;
                    }
                    //Clear the detection results of the tank
                    this.SetGroupTreeEnableDisable("Compartments", new List<TankDefinition>() { ActiveRowData }, false);
                    ActiveRowData.IsTankDetected = false;
                    ActiveRowData.YMin.Value = null;
                    ActiveRowData.YMax.Value = null;
                    ActiveRowData.XMin.Value = null;
                    ActiveRowData.XMax.Value = null;
                    ActiveRowData.NSpaces.InputType = EnumInputType.Edit;
                }
                // The reference point list is resized to match NSpaces. With 1 point and NSpaces
                // 3, 2 new records are added; with 4 points and NSpaces 2, the last 2 are removed.
                int iRefCount = ActiveRowData.RefPoints.Count;
                int? iSpaceVal = ActiveRowData.NSpaces.Value;

                if (iSpaceVal.HasValue)
                {
                    int iVal = ActiveRowData.NSpaces.Value.Value;
                    if (iRefCount != iVal)
                    {
                        if (iRefCount < iVal)
                        {
                            int itemp = iVal - iRefCount;
                            for (int iCounter = 0; iCounter < itemp; iCounter++)
                                ReferenceGridHelper.CreateSingleReferenceGridRecord(ActiveRowData);

                        }
                        else if (iRefCount > iVal)
                        {
                            int itemp = iRefCount - iVal;
                            for (int iCounter = 0; iCounter < itemp; iCounter++)
                                ActiveRowData.RefPoints.Remove(ActiveRowData.RefPoints.Last());
                        }

                    }
                    // NSpaces 0 hides the reference grid and the add button and deselects the
                    // tank, which leaves it out of the next search.
                    if (iVal == 0)
                    {
                        ActiveRowData.HasReference = false;
                        ActiveRowData.IsReferenceVisible = false;
                        ActiveRowData.IsAddRefPointVisible = false;
                        ActiveRowData.IsSelect = false;
                        return;
                    }
                    ActiveRowData.HasReference = true;
                    ActiveRowData.IsReferenceVisible = true;
                    ActiveRowData.IsAddRefPointVisible = true;
                }

            }
        }

        /// <summary>
        /// Sends command to patran.
        /// </summary>
        /// <param name="strCommand">string to pass to the patran</param>
        private void SendPatranCommand(string strCommand)
        {
            // Empty commands are never sent.
            if (!string.IsNullOrEmpty(strCommand))
            {
                m_SocketService.SendMessageToPatran(strCommand);
            }
        }
        
        /// <summary>
        /// call back from own view.
        /// </summary>
        /// <param name="args">arguments associated to the call</param>
        public override void CallFromView(object args)
        {
            if (args != null)
            {
                // SelectRowBasedonGroupTree asks the tree sync to select grid rows from the tree.
                // SelectAll toggles: if every row is selected all are cleared, otherwise all are
                // selected, so 3 of 5 selected ends with 5 selected.
                if (args.Equals("SelectRowBasedonGroupTree"))
                {
                    m_groupTreeSync.SyncGroupTreeWithGrid();
                }
                else if (args.Equals("SelectAll"))
                {
                   bool IsAllTankSelected  =  TankDetectionDataCollection.All(p => p.IsSelect);
                    foreach(TankDefinition tank in this.TankDetectionDataCollection)
                    {
                        tank.IsSelect = !IsAllTankSelected;
                    }
                }
            }
            base.CallFromView(args);
        }

        /// <summary>
        /// Only detected tanks with a positive element count are touched. The first Compartments
        /// node whose FolderId equals the compartment id is marked tank-dominated, and it is
        /// enabled when isNodeEnable is true; with false its status is left unchanged. A null
        /// element count fails the comparison and the tank is skipped.
        /// </summary>
        private void SetGroupTreeEnableDisable(string strParentNode, IEnumerable<TankDefinition> tanks, bool isNodeEnable = true)
        {
            // To ensure that all the assigned elements in the tank numbers are only enabled for the selection.
            FolderModel compartMentModel = OperationViewModelHelper.CurrentFEModel.GroupsTree.Items.Where(item => item.Name == strParentNode).FirstOrDefault() as FolderModel;
            foreach (TankDefinition item in tanks)
            {
                if (item.IsTankDetected)
                {
                    if (item.ElementCount.Value > 0)
                    {
                        List<GroupNodeModel> groupTreeNodes = compartMentModel.Items.Where(treeData => treeData.FolderId == item.Compartment.CompartmentID.Value).ToList();
                        if (groupTreeNodes != null)
                        {
                            GroupTreeNodeHelper.Convert(groupTreeNodes.First()).IsTankDominated = true;
                            if (isNodeEnable)
                            {
                                groupTreeNodes.First().NodeStatus = GroupTreeNodeStatus.Enabled;
                            }
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Sets up the group tree sync and refreshes the data after a model change
        /// </summary>
        private void RemoveDirtiness()
        {
            // Queued with BeginInvoke so it runs after the current dispatcher work. It registers
            // this instance as the tank grid sync. After a button-triggered model change it also
            // refreshes the model's tree node, rebuilds search values, reruns Initialize, clears
            // the flag and passes the flag on to the tank volume model when that model holds data
            // for this model id.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(
                delegate()
                {
                    m_groupTreeSync = CsrsFramework.ResolveContainerObject<IGroupsTreeSync>("GroupsTanksSync");
                    m_groupTreeSync.SetGridSync(this, GroupTreeContext.Tank);
                    if (m_tankDetection.IsButtonChangeCommand)
                    {
                        m_GroupTreeService.UpdateNode(
                            OperationViewModelHelper.CurrentFEModel.ProjectID.Value,
                            OperationViewModelHelper.CurrentFEModel.ModelSetID.Value,
                            OperationViewModelHelper.CurrentFEModel.ModelID.Value,
                            true);
                        this.InitializeSearchTankValues();
                        this.Initialize();
                        m_tankDetection.IsButtonChangeCommand = false; 
                        TankVolumeModel volumeModel = TankVolumeModel.Instance;
                        if (volumeModel != null && volumeModel.TankVolumeDatas != null && volumeModel.TankVolumeDatas.Count > 0
                            && volumeModel.TankVolumeDatas.Where(p => p.ModelID == this.SelectedModelIndex).Count() > 0)
                        {
                            volumeModel.IsButtonChangeCommand = true;
                        }
                    }
                }), null);
        }


        
        /// <summary>
        /// ValidateScreen
        /// </summary>
        private void ValidateScreen()
        {
            if (m_tankDetection != null)
            {
                // Screen validation is delegated to the shared model.
                m_tankDetection.ValidateTankDetectionScreen();
            }
        }
    }
}
