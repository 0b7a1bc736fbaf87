/*
 * Drives the tank volume and centre-of-gravity grid by keeping two parallel collections: filtered
 * tank definitions in FinalGridData, and the matching volume rows from the shared TankVolumeModel
 * instance in FinalTVGridData, looked up by tank ID and model ID. The calculate command runs the
 * volume rule engine behind a progress bar and then copies each tank definition's results into its
 * row. Edits made in the volume grid flow back to the tank definitions through the ItemChanged
 * handler, which marks each value as default or user input by comparing it with the stored Set*
 * baseline. The m_isValueEditing flag keeps programmatic copies out of that handler. Row selection
 * is mirrored to the group tree and sent as text commands over the socket service.
 */
using TORNENO.RuleEngineWrapper;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using GroupNodeModel = Csrs.DataModelEntities.Model.Stage2Model.FEModel.GroupNodeModel;
using FolderModel = Csrs.DataModelEntities.Model.Stage2Model.FEModel.FolderModel;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// This class acts as view model for the Tank Volume and COG view
    /// </summary>
    public partial class TankVolumeViewViewModel : BaseViewModel, IGridSync
    {
        #region Private Members

        /// <summary>
        /// Row data for the active row; nothing in this class reads or writes it.
        /// </summary>
        private TankDefinition _ActiveRowData;
        /// <summary>
        /// Shared TankVolumeModel instance holding the volume rows of every model. Initialize
        /// assigns it before PushDataToGrid, because PushDataToGrid reads IsProjectChanged from it.
        /// </summary>
        private TankVolumeModel m_tankVolumeModel;
        private ObservableCollectionExtention<TankDefinition> _FinalGridData;
        /// <summary>
        /// Starts at 0. SelectedInd treats -1 as "no row selected".
        /// </summary>
        private int m_SelIndex = 0;
        private ISocketServices m_SocketService;
        private Visibility _VHCVisibility;
        private ShipType m_ProjectShipType;
        private int m_ActiveModelID;
        private IGroupsTreeSync m_groupTreeSync;
        private ShapeDefinitionModel m_ShapeDefinitionModel;
        /// <summary>
        /// Raised while SetTankVolumeDataFromTankDetection writes into a row.
        /// FinalGridData_ItemChanged then ignores the resulting change notifications, so those
        /// copies are not marked as user input or written back to the tank definition.
        /// </summary>
        private bool m_isValueEditing;   
        /// <summary>
        /// Model ID captured once in the constructor. InitializeTankVolumeGrid and
        /// CreateTankVolumeFromTankDetection filter TankVolumeCollection with it, not with
        /// ActiveModelID.
        /// </summary>
        private int m_iModelID = -1;
        private object m_SelectedDataItems;
        private bool m_IsFromGroupTree = false;        
        bool isSelectionComplete = false;
        private ObservableCollection<object> _tvSelectedItemsList;
        private object m_SelectedDataObjects;
        private IDialogService m_dialogService;
        /// <summary>
        /// Parallel list filled with the same rows as FinalTVGridData and cleared at the same time.
        /// </summary>
        public List<TankVolumeData> TempTVGridData;
        #endregion

        #region Constructors
        /// <summary>
        /// constructor for tank volume grids view 
        /// </summary>
        /// <param name="regionManager"></param>
        /// <param name="eventAggregator"></param>
        [ImportingConstructor]
        public TankVolumeViewViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketServices, IDialogService dialogService) : base(regionManager, eventAggregator)
        {
            // Header text shown for this view.
            Header = "Tank Volume & COG";

            //Initialize view only properties
            InitializeViewOnlyProperties(false);


            // The view-only context is switched on before any data is loaded.
            ToggleViewOnlyContext(true);

            // The model ID is taken from ActiveModel at construction. Later model activations do
            // not update it.
            m_iModelID = ActiveModel.ModelId.Value;
            m_SocketService = socketServices;
            m_dialogService = dialogService;

            // Commands are created before Initialize loads the grid, so the calculate command
            // exists as soon as the view binds.
            InitializeAllCommands();
            // Loads tank definitions and volume rows, then sets ship type, position and status.
            // See Initialize for the order.
            Initialize();

            // Data Synch - Group Tree and Compartment from FEModule
            m_groupTreeSync = CsrsFrameworkHelper.ResolveContainerObject<IGroupsTreeSync>("GroupsTanksSync");
            // Registers this view model with the group-tree sync under the tank volume context.
            // CallFromView and the SelectedInd setter later call back into that sync object.
            m_groupTreeSync.InitializeGrid(this, GroupTreeContext.TankVolume);


            // Shared shape definition list; SetShapeForTank resolves associated shapes from it.
            m_ShapeDefinitionModel = ShapeDefinitionModel.GetInstance();
        }


        #endregion



        #region Public properties
        /// <summary>
        /// Gets and sets ActiveModelID
        /// </summary>
        public int ActiveModelID
        {
            get { return m_ActiveModelID; }
            set { m_ActiveModelID = value; }
        }



        /// <summary>
        /// Gets and sets the selected data items
        /// </summary>
        public object SelectedDataItems
        {
            get { return m_SelectedDataItems; }
            set
            {
                m_SelectedDataItems = value;
                RaisePropertyChanged("SelectedDataItems");
            }
        }

        /// <summary>
        /// Data Synch - Group Tree and Compartment from FEModule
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
                RaisePropertyChanged("IsFromGroupTree");
            }
        }

        /// <summary>
        /// check if selection from group tree to compartments is complete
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
                RaisePropertyChanged("IsSelectionComplete");
            }
        }

        /// <summary>
        /// Gets and sets the rows selected in the tank volume grid
        /// </summary>
        public ObservableCollection<object> TVSelectedItemsList
        {
            get { return _tvSelectedItemsList; }
            set
            {
                _tvSelectedItemsList = value;
                RaisePropertyChanged("TVSelectedItemsList");
            }
        }

        #endregion

        #region Public Commands

        /// <summary>
        /// Gets TankVolumeCalculateCommand
        /// </summary>
        public DelegateCommand TankVolumeCalculateCommand { get; private set; }
        #endregion

        #region Private methods

        /// <summary>
        /// This method pushes data to tank data grid
        /// </summary>
        private void PushDataToGrid()
        {
            // The existing collection is cleared and refilled rather than replaced, so controls
            // bound to it keep their reference.
            if (this.FinalGridData != null)
            {
                this.FinalGridData.Clear();
                 
                // Face area and volume are updated for the active model before GetTanks reads the
                // tanks.
                this.UpdateTankFaceAreaVolume(ActiveModel.ModelId.Value);                
                // A tank is kept when it is ShowReadOnly or not HideReadOnly, and its compartment
                // type is InternalTank or Default. Every other compartment type is left out of the
                // grid.
                var itemsToAdd = GetTanks(this.ActiveModelID).Where(item => item.ShowReadOnly || (!item.HideReadOnly)).Where(a => a.CompartmentTankType == CompartmentTankType.InternalTank || a.CompartmentTankType == CompartmentTankType.Default);

                this.FinalGridData.AddRange(itemsToAdd);
            }
            else
            {
                // First load: the same update and filter as the branch above, but into a newly
                // created collection.
                this.UpdateTankFaceAreaVolume(ActiveModel.ModelId.Value);
                var itemsToAdd = GetTanks(this.ActiveModelID).Where(item => item.ShowReadOnly || (!item.HideReadOnly)).Where(a => a.CompartmentTankType == CompartmentTankType.InternalTank || a.CompartmentTankType == CompartmentTankType.Default);

                FinalGridData = new ObservableCollectionExtention<TankDefinition>();
                this.FinalGridData.AddRange(itemsToAdd);
            }


            // When the project has changed, the volume grid is not rebuilt here; RemoveDirtyness
            // handles that case by clearing results and resetting the flag.
            if (!this.m_tankVolumeModel.IsProjectChanged)
            {
                this.InitializeTankVolumeGrid();
            }
        }

        /// <summary>
        /// This method initialize all commands on the view
        /// </summary>
        private void InitializeAllCommands()
        {
            // Calculate command: confirms with the user when needed, runs the rule engine behind a
            // progress bar, then copies each tank definition's results into its matching volume
            // row.
            TankVolumeCalculateCommand = new DelegateCommand(() =>
            {
                String titleKey = "TVTitle";
                String messageKey = "TVReCalc";

                /* Ask for confirmation only if the model has changed since the last Rule Engine run */
                if (this.m_tankVolumeModel.HasProjectOrModelChangedAfterLastRuleEngineRun(this.ActiveModelID) && m_dialogService.IsConfirmed(CsrsFrameworkHelper.GetResourceText(titleKey, "Csrs.Resources.Confirmations"), CsrsFrameworkHelper.GetResourceText(messageKey, "Csrs.Resources.Confirmations")) != true)
                    return;

                // Stays true unless resolving or starting the progress bar throws. The finally
                // block uses it to choose between an error box and copying results.
                bool validTanks = true;
                try
                {
                    IProgressbar progress= CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
                    // Rule engine runs asynchronously
                    progress.SetProgressMessage("Calculating Volume...");
                    // RuleEngine_TankVolume is handed to the progress bar as the work to run, with
                    // no completion callbacks.
                    progress.SetIndeterminateProgress(new System.Action(RuleEngine_TankVolume), null, null, "");
                }
                catch (Exception)
                {
                    validTanks = false;
                }
                finally
                {
                    if (!validTanks)
                    {
                        // Error path: no rows are updated.
                        m_dialogService.ShowMessageBox("Tank Volume", "An error has occured during Tank Volume caluclation.", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // Copies results row by row, matching on TankID only. Tank definitions
                        // with no matching volume row are skipped.
                        foreach (var tank in this.FinalGridData)
                        {
                            var finalTank = FinalTVGridData.FirstOrDefault(tankVolume => tankVolume.TankID == tank.TankID);
                            if (finalTank != null)
                            {
                                // Runs under m_isValueEditing, so these copies are not flagged as
                                // user input.
                                this.SetTankVolumeDataFromTankDetection(finalTank, tank);
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// To Handle selection changes in the tank volume grid
        /// </summary>
        private void OnRowSelectionChanged()
        {
            // Looks up the group-tree folder whose display text is "Compartments"; its children
            // are the compartment group nodes.
            FolderModel fm = ActiveModel.GroupDataInfo.GroupTreeItems.Where(item => item.DisplayText == "Compartments").FirstOrDefault() as FolderModel;
            if (SelectedInd != -1)
            {
                // SelectedInd indexes FinalTVGridData, which is built in the same order as the
                // non-Frame tanks in FinalGridData.
                TankVolumeData _selectedRow = this.FinalTVGridData[SelectedInd];
                if (_selectedRow != null)
                {
                    // Finds the compartment whose BusinessObjectID equals the row's TankID.
                    CompartmentInformation _compInfo = Root.ProjectPrimaryKey.CompartmentInformations.FirstOrDefault(p => p.BusinessObjectID == _selectedRow.TankID);
                    // First throws InvalidOperationException when no child node has that
                    // BusinessObjectID.
                    GroupNodeModel item = fm.Children.First(c => c.BusinessObjectID.Equals(_compInfo.BusinessObjectID));

                    // Builds a pipe-separated command. For a node whose ItemIDName is "C1", the
                    // command is "csrs_group.post|C1".
                    StringBuilder commandtoPatran = new StringBuilder("csrs_group.post");
                    commandtoPatran.AppendFormat("|{0}", item.ItemIDName);
                    m_SocketService.SendCommand(commandtoPatran.ToString());
                }
            }
        }

        /// <summary>
        /// This method runs tank volume rule engine
        /// </summary>
        private void RuleEngine_TankVolume()
        {
            // Prepares data for the rule engine, then passes the filtered tank definitions and the
            // project ship type to the volume command.
            this.PrepareDataForRuleEngine();
            ManagedVolCmd objManagedCommand = new ManagedVolCmd();
            objManagedCommand.setCompartments(this.FinalGridData, this.ProjectShipType);
            // A non-zero result from Execute is treated as failure: the command shows its own
            // message, and no status, input types or baselines change.
            if (objManagedCommand.Execute() != 0)
            {
                objManagedCommand.DisplayMessage();
            }
            else
            {
                // Invoke runs the status change and file save on the application dispatcher thread
                // and blocks until they finish. This matters when the method runs away from the UI
                // thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    ActiveModel.TankVolumeStatus = RuleEngineStatus.IsEvaluated;
                    // The output name is the model ID followed by the data model folder text. For
                    // model 12 it begins "TankVolumeModel12".
                    string strLastModel = ActiveModel.ModelId.Value.ToString() + ActiveModel.GetDataModelFolder();                    
                    m_tankVolumeModel.SaveOutputFiles("TankVolumeModel" + strLastModel);
                }));

                //Set default input types while RuleEngine population is not complete
                foreach (var tvdata in this.FinalTVGridData)
                {
                    tvdata.VFull.InputType = EnumInputType.Default;
                    tvdata.VHC.InputType = EnumInputType.Default;
                    tvdata.COGX.InputType = EnumInputType.Default;
                    tvdata.COGY.InputType = EnumInputType.Default;
                    tvdata.COGZ.InputType = EnumInputType.Default;
                }

                /* Keep the calculated values as defaults of the tank definitions */
                foreach (var tanksdef in this.FinalGridData)
                {
                    if (!tanksdef.SetVFull.Value.HasValue)
                        tanksdef.SetVFull.Value = tanksdef.VFull.Value;

                    if (!tanksdef.SetVHC.Value.HasValue)
                        tanksdef.SetVHC.Value = tanksdef.VHC.Value;

                    if (!tanksdef.SetCOGX.Value.HasValue)
                        tanksdef.SetCOGX.Value = tanksdef.COGX.Value;

                    if (!tanksdef.SetCOGY.Value.HasValue)
                        tanksdef.SetCOGY.Value = tanksdef.COGY.Value;

                    if (!tanksdef.SetCOGZ.Value.HasValue)
                        tanksdef.SetCOGZ.Value = tanksdef.COGZ.Value;
                }                
            }

            // Reached on both the success and the failure branch.
            objManagedCommand.Dispose();
        }

        /// <summary>
        /// Set Shape Operation for Tank 
        /// </summary>
        private void SetShapeForTank()
        {
            // Without shape definitions, the tanks' associated shapes are left as they are.
            if (m_ShapeDefinitionModel == null || m_ShapeDefinitionModel.ShapeDefinitions == null)
                return;

            foreach (var tankVolume in this.FinalGridData)
            {
                if(tankVolume.TankAssociatedShapes != null && tankVolume.TankAssociatedShapes.Count > 0)
                {
                    foreach (var itemTank in tankVolume.TankAssociatedShapes)
                    {
                        // An operator index of 0 leaves FirstAssociatedShape unchanged. Otherwise
                        // it is set to the first definition with the same index, or null when
                        // there is none.
                        if (itemTank.AssociatedShapeOperation != null && itemTank.AssociatedShapeOperation.OperatorTypeIndex != 0)
                        {
                            itemTank.FirstAssociatedShape = m_ShapeDefinitionModel.ShapeDefinitions.FirstOrDefault(p => p.OperatorTypeIndex == itemTank.AssociatedShapeOperation.OperatorTypeIndex);
                        }

                        // The second shape operation is resolved the same way into
                        // SecondAssociatedShape.
                        if (itemTank.AssociatedShapeOperation2 != null && itemTank.AssociatedShapeOperation2.OperatorTypeIndex != 0)
                        {
                            itemTank.SecondAssociatedShape = m_ShapeDefinitionModel.ShapeDefinitions.FirstOrDefault(p => p.OperatorTypeIndex == itemTank.AssociatedShapeOperation2.OperatorTypeIndex);
                        }
                    }
                }
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Convert to ObservableCollectionExtention.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="original"></param>
        /// <returns></returns>
        public ObservableCollectionExtention<T> Convert<T>(IEnumerable<T> original) where T : class, INotifyPropertyChanged
        {
            // Wraps any sequence of notifying items in a new ObservableCollectionExtention.
            return new ObservableCollectionExtention<T>(original);
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// This method is used to delegate variable initialization
        /// </summary>
        private void Initialize()
        {
            // Must come before PushDataToGrid, which reads IsProjectChanged from this instance.
            m_tankVolumeModel = TankVolumeModel.GetInstance();

            // When the project has not changed, PushDataToGrid already builds the volume grid. The
            // InitializeTankVolumeGrid call at the end of this method clears and rebuilds it again
            // after the status update.
            PushDataToGrid();

            UpdateShipType();

            UpdatePostion(0);

            // ProjectShipType keeps its prior value when the project has no ship type.
            InitializeShipType();

            // VHC is shown for bulk carriers and collapsed for the three DHOT types. Any other
            // ship type leaves VHCVisibility unchanged.
            if (this.ProjectShipType == ShipType.BulkCarrier)
                VHCVisibility = Visibility.Visible;
            else if (this.ProjectShipType == ShipType.DHOTWithCorr || this.ProjectShipType == ShipType.DHOTWithoutCorr || this.ProjectShipType == ShipType.DHOT)
                VHCVisibility = Visibility.Collapsed;

            UpdateDataStatus();
            InitializeTankVolumeGrid();
        }

        // Resets the tank volume results whenever the project has changed
        private void RemoveDirtyness()
        {
            // Runs only when the shared model reports a project change. Results are cleared for
            // every row in TankVolumeCollection, across all models, not only the active one.
            if (this.m_tankVolumeModel != null && this.m_tankVolumeModel.IsProjectChanged)
            {
                if (this.m_tankVolumeModel.TankVolumeCollection != null && this.m_tankVolumeModel.TankVolumeCollection.Count > 0)
                {
                    foreach (var tankVolume in this.m_tankVolumeModel.TankVolumeCollection)
                    {
                        // IsReadOnly is raised while the results are nulled and dropped again
                        // afterwards, so each row ends editable.
                        tankVolume.IsReadOnly = true;

                        tankVolume.COGX.Value = null;
                        tankVolume.COGY.Value = null;
                        tankVolume.COGZ.Value = null;
                        tankVolume.VFull.Value = null;
                        tankVolume.ElementsCount.Value = null;
                        tankVolume.VHC.Value = null;
                        tankVolume.Area.Value = null;
                        tankVolume.Area_X.Value = null;
                        tankVolume.Area_Y.Value = null;
                        tankVolume.Area_Z.Value = null;
                        tankVolume.IsReadOnly = false;
                    }
                }

                // Resetting the flag means the clearing runs once per project change; the data
                // status is then recomputed from the emptied results.
                this.m_tankVolumeModel.IsProjectChanged = false;
                this.UpdateDataStatus();
            }
        }

        /// <summary>
        /// This method is used to Populate the results from Tank Vol rule engine 
        /// </summary>
        private void InitializeTankVolumeGrid()
        {
            //Initialize tank volume objects
            if (this.FinalTVGridData == null)
            {
                // On first use both collections are created, and the ItemChanged handler is
                // attached to the volume collection.
                FinalTVGridData = new ObservableCollectionExtention<TankVolumeData>();
                TempTVGridData = new List<TankVolumeData>();
                FinalTVGridData.ItemChanged += FinalGridData_ItemChanged;

            }
            else
            {
                if (this.FinalTVGridData.Count > 0)
                {
                    // A collection containing a null entry is replaced with a new, empty one
                    // instead of being cleared.
                    if(this.FinalTVGridData.Any(x=>x==null))
                    {
                        FinalTVGridData = new ObservableCollectionExtention<TankVolumeData>();
                    }
                }
                // Later calls clear both collections, and the loop below refills them in
                // FinalGridData order.
                this.FinalTVGridData.Clear();
                TempTVGridData.Clear();     
            }

            // The grid is filled only when there are tank definitions and the shared model holds
            // at least one row for the model ID captured at construction. Otherwise both
            // collections stay empty.
            if (this.FinalGridData != null && this.FinalGridData.Count > 0 && this.m_tankVolumeModel != null && this.m_tankVolumeModel.TankVolumeCollection.Where(p => p.ModelID == this.m_iModelID).Count() > 0)
            {
                foreach (var tank in this.FinalGridData)
                {
                    // Frame compartments have no volume row, which keeps FinalTVGridData aligned
                    // with the non-Frame tanks only.
                    if (tank.CompartmentType != Compartmenttype.Frame)
                    {
                        // FirstOrDefault adds null when no row exists for this tank and model.
                        this.FinalTVGridData.Add(this.m_tankVolumeModel.TankVolumeCollection.Where(p => p.TankID == tank.TankID && p.ModelID == tank.ModelId).FirstOrDefault());

                        TempTVGridData.Add(this.m_tankVolumeModel.TankVolumeCollection.Where(p => p.TankID == tank.TankID && p.ModelID == tank.ModelId).FirstOrDefault());

                        TankVolumeData tempTvData = this.m_tankVolumeModel.TankVolumeCollection.Where(p => p.TankID == tank.TankID && p.ModelID == tank.ModelId).FirstOrDefault();

                        /* Keep the default values of the tank definition */
                        if (!tank.SetVFull.Value.HasValue && tempTvData.VFull.InputType == EnumInputType.Default)
                            tank.SetVFull.Value = tank.VFull.Value;                        

                        if (!tank.SetVHC.Value.HasValue && tempTvData.VHC.InputType == EnumInputType.Default)
                            tank.SetVHC.Value = tank.VHC.Value;

                        if (!tank.SetCOGX.Value.HasValue && tempTvData.COGX.InputType == EnumInputType.Default)
                            tank.SetCOGX.Value = tank.COGX.Value;

                        if (!tank.SetCOGY.Value.HasValue && tempTvData.COGY.InputType == EnumInputType.Default)
                            tank.SetCOGY.Value = tank.COGY.Value;

                        if (!tank.SetCOGZ.Value.HasValue && tempTvData.COGZ.InputType == EnumInputType.Default)
                            tank.SetCOGZ.Value = tank.COGZ.Value;
                    }
                }

            }
        }

        /// <summary>
        /// To Create Tank volume object from Tank detection
        /// </summary>
        private void CreateTankVolumeFromTankDetection()
        {
            // Lists tank IDs that already have a volume row and are still present, and tank IDs
            // whose row no longer matches any tank.
            List<int> lstExtTanksToBeAdded = new List<int>();
            List<int> lstTVRemoveFromGrid = new List<int>();

            if(m_tankVolumeModel == null)
            {
                m_tankVolumeModel = TankVolumeModel.GetInstance();
            }
            // Initial load means the shared model has no row for this model ID yet.
            bool bInitialLoad = m_tankVolumeModel.TankVolumeCollection.Where(p => p.ModelID == this.m_iModelID).Count() == 0; 

            IEnumerable<TankVolumeData> tankVolumesListExtended = m_tankVolumeModel.TankVolumeCollection.Where(p => p.ModelID == this.m_iModelID);
            // Frame compartments are excluded, matching InitializeTankVolumeGrid.
            IEnumerable<TankDefinition> tanksInNavigationTab = this.FinalGridData.Where(p => p.CompartmentType != Compartmenttype.Frame);

            if (tanksInNavigationTab != null && tanksInNavigationTab.Count() > 0 && tankVolumesListExtended != null)
            {
                if (bInitialLoad)
                {
                    foreach (var tank in tanksInNavigationTab)
                    {
                        if (bInitialLoad && tank.CompartmentType != Compartmenttype.Frame)
                        {
                            // Creates a row for each tank using the tank's own model ID.
                            TankVolumeData tempTvData = TankVolumeModel.CreateTankVolume(tank.ModelId, tank.TankID);
                            if(tempTvData != null)
                            {
                                // CallInRangeFromAllowableCalc is set only while detection values
                                // are copied into the new row, then cleared.
                                CallInRangeFromAllowableCalc = true;
                                SetTankVolumeDataFromTankDetection(tempTvData, tank);
                                CallInRangeFromAllowableCalc = false;
                            }
                        }
                    }
                }
                else
                {
                    // Reconciles existing rows with current tanks. Example: tanks {1,2,3} and rows
                    // {2,4} keep 2, create 1 and 3, and remove 4.
                    foreach (var tankVolume in tankVolumesListExtended)
                    {
                        if (tanksInNavigationTab.Any(p => p.TankID == tankVolume.TankID))
                        {
                            // The Contains check keeps duplicate rows for the same tank from
                            // listing its ID twice.
                            if(!lstExtTanksToBeAdded.Contains(tankVolume.TankID))
                            {
                                lstExtTanksToBeAdded.Add(tankVolume.TankID);
                            }
                            
                        }
                        else
                        {
                            lstTVRemoveFromGrid.Add(tankVolume.TankID);
                        }
                    }

                    // Tanks with no existing row are those not in the kept list. Their rows are
                    // created for ActiveModelID, unlike the initial load, which uses each tank's
                    // model ID.
                    IEnumerable<int> LstTankToBeAdd = tanksInNavigationTab.Select(p => p.TankID).ToList().Except(lstExtTanksToBeAdded);
                    foreach (int tobeadd in LstTankToBeAdd)
                    {
                        TankVolumeModel.CreateTankVolume(this.ActiveModelID, tobeadd);
                    }
                    foreach (int iarr in lstTVRemoveFromGrid)
                    {
                        TankVolumeModel.RemoveTankVolume(this.ActiveModelID, iarr);
                    }
                }

                // Rebuilds the grid from the updated shared collection. Nothing is rebuilt when
                // there are no non-Frame tanks.
                this.InitializeTankVolumeGrid();
            }
        }

        /// <summary>
        /// This method is used to Populate the tank detection data in grid
        /// </summary>
        /// <param name="tvData"></param>
        /// <param name="tank"></param>
        private void SetTankVolumeDataFromTankDetection(TankVolumeData tvData,TankDefinition tank)
        {
            // Copies all detection values from the tank definition into the volume row.
            try
            {
                // While set, FinalGridData_ItemChanged ignores the change events these assignments
                // raise.
                m_isValueEditing = true; 
                tvData.ComputedShapeVolume.Value = tank.ComputedShapeVolume.Value;
                tvData.COGX.Value = tank.COGX.Value;
                tvData.COGY.Value = tank.COGY.Value;
                tvData.COGZ.Value = tank.COGZ.Value;
                tvData.VFull.Value = tank.VFull.Value;
                tvData.VHC.Value = tank.VHC.Value;
                tvData.ElementsCount.Value = tank.ElementsCount.Value;
                tvData.Area_Z.Value = tank.Area_Z.Value;
                tvData.Area_Y.Value = tank.Area_Y.Value;
                tvData.Area_X.Value = tank.Area_X.Value;
                tvData.ComputedShapeCentroidCOGX.Value = tank.ComputedShapeCentroidCOGX.Value;
                tvData.ComputedShapeCentroidCOGY.Value = tank.ComputedShapeCentroidCOGY.Value;
                tvData.ComputedShapeCentroidCOGZ.Value = tank.ComputedShapeCentroidCOGZ.Value;
                tvData.ComputedShapeArea.Value = tank.ComputedShapeArea.Value;
                tvData.Area.Value = tank.Area.Value;
            }
            finally
            {
                // Cleared in finally so an exception during the copy cannot leave grid edits
                // ignored.
                m_isValueEditing = false;
            }
        }

        /// <summary>
        /// Reacts to a property change on a volume row. It writes the new value back to the
        /// matching tank definition and classifies the value against its Set* baseline.
        /// </summary>
        private void FinalGridData_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if(!m_isValueEditing)
            {
                // e.Index is the row position in FinalTVGridData.
                TankVolumeData _tank = FinalTVGridData[e.Index];

                // Matches the tank definition on both TankID and model ID.
                TankDefinition tank = FinalGridData.FirstOrDefault(p => p.TankID == _tank.TankID && p.ModelId == _tank.ModelID);

                if (e.PropertyName.Equals("VFull"))
                {
                    tank.VFull.Value = _tank.VFull.Value;                    
                    // Compares text forms: the edited value against the baseline rounded to 3
                    // decimals. With baseline 120.4567, an entry of 120.457 is Default and 120.46
                    // is UserInput. The baseline must hold a number, because .Value on an empty
                    // nullable throws InvalidOperationException.
                    _tank.VFull.InputType = _tank.VFull.Value.ToString() == Math.Round(tank.SetVFull.Value.Value, 3).ToString() ? EnumInputType.Default : EnumInputType.UserInput;
                }
                if (e.PropertyName.Equals("VHC"))
                {
                    tank.VHC.Value = _tank.VHC.Value;
                    _tank.VHC.InputType = _tank.VHC.Value.ToString() == Math.Round(tank.SetVHC.Value.Value, 3).ToString() ? EnumInputType.Default : EnumInputType.UserInput;
                }

                // These names are compared exactly as the event reports them ("CogX", "CogY",
                // "CogZ"); any other spelling does not match.
                if (e.PropertyName.Equals("CogX") || e.PropertyName.Equals("CogY") || e.PropertyName.Equals("CogZ"))
                {
                    if (e.PropertyName.Equals("CogX"))
                    {
                        tank.COGX.Value = _tank.COGX.Value;
                        _tank.COGX.InputType = _tank.COGX.Value.ToString() == Math.Round(tank.SetCOGX.Value.Value, 3).ToString() ? EnumInputType.Default : EnumInputType.UserInput;

                    }
                    if (e.PropertyName.Equals("CogY"))
                    {
                        tank.COGY.Value = _tank.COGY.Value;
                        _tank.COGY.InputType = _tank.COGY.Value.ToString() == Math.Round(tank.SetCOGY.Value.Value, 3).ToString() ? EnumInputType.Default : EnumInputType.UserInput;

                    }
                    if (e.PropertyName.Equals("CogZ"))
                    {
                        tank.COGZ.Value = _tank.COGZ.Value;
                        _tank.COGZ.InputType = _tank.COGZ.Value.ToString() == Math.Round(tank.SetCOGZ.Value.Value, 3).ToString() ? EnumInputType.Default : EnumInputType.UserInput;

                    }

                    // Any COG change redraws the row's point, using all three current coordinates.
                    DrawSpatialPoint(_tank.COGX.Value, _tank.COGY.Value, _tank.COGZ.Value);
                }
            }                      
        }
               
        /// <summary>
        /// Rebuilds the tank grid when another model is activated. Load models are left untouched,
        /// and for them the base handler is not called either.
        /// </summary>
        public override void OnModelActivated(int modelID)
        {
            /* Tanks are not repopulated for post models */
            if (ActiveModel.FEModelType.Value != Csrs.Common.CommonEntities.Enumeration.ModelType.LOAD_MODEL)
            {
                // Cleared here before PushDataToGrid, which also clears when the collection
                // exists.
                this.FinalGridData.Clear();
                this.PushDataToGrid();
                base.OnModelActivated(modelID);
            }
               
        }

        private void InitializeShipType()
        {
            // The project's ship type is nullable. Without a value, the current ProjectShipType is
            // kept.
            DataAttribute<ShipType?> shipType = Root.ProjectModel.ShipType;
            if (shipType.Value.HasValue)
                this.ProjectShipType = shipType.Value.Value;
         
        }


        /// <summary>
        /// Gets or sets the selected data objects
        /// </summary>
        public object SelectedDataObjects
        {
            get { return m_SelectedDataObjects; }
            set
            {
                m_SelectedDataObjects = value;
                RaisePropertyChanged("SelectedDataObjects");
            }
        }

        /// <summary>
        /// Gets and sets ProjectShipType
        /// </summary>
        public ShipType ProjectShipType
        {
            get { return m_ProjectShipType; }
            set
            {
                m_ProjectShipType = value;
                RaisePropertyChanged("ProjectShipType");
            }
        }

        
        /// <summary>
        /// This property is used to show/hide VHC column in grid based on ship type
        /// </summary>
        public Visibility VHCVisibility
        {
            get
            {
                return _VHCVisibility;
            }
            set
            {
                _VHCVisibility = value;
                RaisePropertyChanged("VHCVisibility");
            }
        }

        /// <summary>
        /// Gets and Sets FinalGridData
        /// </summary>
        public ObservableCollectionExtention<TankDefinition> FinalGridData { get; set; }
        /// <summary>
        /// Volume rows shown in the grid. Each non-Frame tank in FinalGridData has one entry, in
        /// the same order.
        /// </summary>
        public ObservableCollectionExtention<TankVolumeData> FinalTVGridData { get; set; }

        /// <summary>
        /// Gets and sets SelectedInd variable
        /// </summary>
        public int SelectedInd
        {
            get
            {
                return m_SelIndex;
            }
            set
            {
                // Selection work runs only when the index really changes; assigning the same value
                // does nothing.
                if (m_SelIndex != value)
                {
                    m_SelIndex = value;
                    RaisePropertyChanged("SelectedInd");
                    // With a multi-row selection, the TankIDs of all selected rows are sent to the
                    // group-tree sync so the tree selects the same groups.
                    if(TVSelectedItemsList != null && TVSelectedItemsList.Count != 0)
                    {
                        List<int> lstToSelect = new List<int>();
                        foreach (var item in this.TVSelectedItemsList)
                        {
                            var row = item as TankVolumeData;
                            lstToSelect.Add(row.TankID);
                        }
                        if (lstToSelect.Count > 0)
                            (CsrsFrameworkHelper.ResolveContainerObject<IGroupsTreeSync>("GroupsTanksSync")).SelectGroups(lstToSelect);
                    }
                    else if(TVSelectedItemsList != null && TVSelectedItemsList.Count == 0 && SelectedInd != -1)
                    {
                        OnRowSelectionChanged();
                        if (this.FinalTVGridData != null && this.FinalTVGridData.Count>0)
                        {
                            (CsrsFrameworkHelper.ResolveContainerObject<IGroupsTreeSync>("GroupsTanksSync")).SelectGroups(new List<int>(){this.FinalTVGridData[m_SelIndex].TankID});
                        }
                    }
                    // BeginInvoke queues the COG redraw on the current thread's dispatcher after
                    // this setter returns. It reads SelectedInd when it runs, so it draws the
                    // latest selection.
                    Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                    {
                        // -1 means no row is selected, so no point is drawn.
                        if (SelectedInd != -1)
                        {
                            var _tank = FinalTVGridData[SelectedInd];
                            if (_tank != null)
                            {
                                DrawSpatialPoint(_tank.COGX.Value, _tank.COGY.Value, _tank.COGZ.Value);
                            }
                        }
                    }));
                }
            }
        }
        /// <summary>
        /// Gets and sets SocketService
        /// </summary>
        public ISocketServices SocketService
        {
            get { return m_SocketService; }
            set { m_SocketService = value; }
        }

        /// <summary>
        /// Overrides OnNavigatedFrom method
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Switches the view-only properties for leaving the view, mirroring the false passed
            // in the constructor.
            InitializeViewOnlyProperties(true);

            if (this.FinalTVGridData != null)
            {
                // Detaching the handler stops grid edits from being written back after the view is
                // left. A collection created later by InitializeTankVolumeGrid gets the handler
                // again.
                this.FinalTVGridData.ItemChanged -= FinalGridData_ItemChanged;
            }

            base.OnNavigatedFrom(navigationContext);
        }

        /// <summary>
        /// Overrides ConfirmNavigationRequest method
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="continuationCallback"></param>
        public override void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            // The forward entry of the navigation journal is checked, not the requested target.
            if (navigationContext.NavigationService.Journal.CanGoForward)
            {
                /* Update the output data status only when Forward Navigation is requested by the User */
                this.m_tankVolumeModel.UpdateDataStatus(this.ActiveModelID);
            }

            // The base class decides whether navigation continues, through continuationCallback.
            base.ConfirmNavigationRequest(navigationContext, continuationCallback);
        }
        /// <summary>
        /// This Function is used to Plot the Points
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        private void DrawSpatialPoint(double? x, double? y, double? z)
        {
            // A point is drawn only when y and z have values. A null x is formatted as empty text,
            // so x null, y 1.5, z 2 gives "csrs_tank_detection.draw_spatial_point||1.5|2".
            if (y != null && z != null)
            {
                SendPatranCommand(string.Format("csrs_tank_detection.draw_spatial_point|{0}|{1}|{2}", x, y, z));
            }

            else
            {
                // When y or z is missing, the literal NULL is sent in place of the coordinates.
                StringBuilder strBuilder = new StringBuilder("csrs_tank_detection.draw_spatial_point|NULL");
                SendPatranCommand(strBuilder.ToString());
            }
        }

        /// <summary>
        /// Sends a command to Patran
        /// </summary>
        /// <param name="strCommand"></param>
        private void SendPatranCommand(string strCommand)
        {
            // Null or empty commands are not sent.
            if (!string.IsNullOrEmpty(strCommand))
                m_SocketService.SendCommand(strCommand);
        }

        /// <summary>
        /// Handles calls from the view
        /// </summary>
        /// <param name="args"></param>
        public override void CallFromView(object args)
        {
            // Only the string "SelectRowBasedonGroupTree" is handled here; other arguments only
            // reach the base class.
            if(args!=null)
            {
                //check for selection from group tree, if whole selection is complete select the corresponding rows in the grid
                if(args.Equals("SelectRowBasedonGroupTree"))
                {
                    // Asks the group-tree sync to select the grid rows that match the current tree
                    // selection.
                    m_groupTreeSync.SelectGridBasedonGroupTree();                    
                }
            }
            // The base handler runs for every call, including null arguments.
            base.CallFromView(args);
        }

        #endregion
    }
}
