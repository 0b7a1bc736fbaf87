/*
 * Edits deck loads per section of the open project and draws them as arrows on a 2D section
 * viewport. The combo lists the sections of the longitudinal model. Each section ID maps to its
 * own DeckLoad collection in the shared DeckLoadingModel.DeckLoads, and the grid shows the
 * selected section's collection. Choosing a section swaps that collection in, hooks its
 * ItemChanged event and redraws the viewport. Each edited property goes through a name-keyed table
 * of handlers, and edits that move a load rebuild its arrow points. Leaving the screen prunes
 * blank rows and re-raises property changes; closing it unhooks every section's collection.
 */
#region "Imports"
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using System.Collections.ObjectModel;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Command;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Csrs.Common.Validation;
using System.ComponentModel;
using Csrs.Modeler;
using Csrs.Modeler.Sketcher;
using System.Windows;
using Csrs.NonRuleCalculationsModule;
#endregion

namespace Csrs.LoadsModule.ViewModels
{
    public class DeckLoadingViewModel : BaseViewModel 
    {
        /// <summary>
        /// Backs SelectionChangedCommand; the grid's selection change runs TrigerSelectionChanged
        /// through it.
        /// </summary>
        private BaseCommand m_selectionChanged;
        /// <summary>
        /// The longitudinal model's section list. It supplies the combo entries and is searched
        /// again for the selected section's MLINE strake.
        /// </summary>
        private ObservableCollectionExtention<SectionModel> m_sectionList;
        /// <summary>
        /// Holds the same collection instance stored in DeckLoads[SectionID], so grid edits land
        /// directly in the shared model without copying.
        /// </summary>
        private ObservableCollectionExtention<DeckLoad> m_deckLoadColl;
        private int m_sectionID;
        /// <summary>
        /// Only used as the receiver of GetValuesForComboBox&lt;DeckLoadType&gt; in
        /// DeckLoadTypeList.
        /// </summary>
        private DeckLoadType m_deckLoadType;
        /// <summary>
        /// These names are matched against NotifyCollectionChangeEventArgs.PropertyName and key
        /// m_loadTypeChangedDecisions, so each must equal the DeckLoad property name that is
        /// raised.
        /// </summary>
        private const string _loadValue = "LoadValue";
        private const string _loadType = "LoadType";
        private const string _yLoc1 = "YLoc1";
        private const string _yLoc2 = "YLoc2";
        private const string _cogX = "XCOG";
        private const string _cogY = "YCOG";
        private const string _cogZ = "ZCOG";
        private object m_sectionItem;
        private BaseCommand m_deletingCommand;
        private BaseCommand m_InsertedCommand;
        private BaseCommand m_deletedCommand;
        private BaseCommand m_candeleteCommand;
        /// <summary>
        /// Section model of the selected section. It is looked up again on every section switch and
        /// load move, so it never outlives the selection.
        /// </summary>
        private SectionModel m_secModel;
        /// <summary>
        /// The viewport object viewed as a kernel, queried for GetSKUPDValueFromMLdataSOC heights.
        /// It is set only on the first LoadViewport call, so CreateLoadPoints needs that call to
        /// have happened.
        /// </summary>
        private IKernel m_kernel;
        /// <summary>
        /// Geom of the selected section's MLINE strake. At its starting value 0, CreateLoadPoints
        /// builds no points. It is only overwritten when a strake with a Geom is found.
        /// </summary>
        private int m_iGeomID;
        /// <summary>
        /// Row indexes into DeckLoadLocalCollection whose arrows the viewport draws highlighted. It
        /// is filled by TrigerSelectionChanged.
        /// </summary>
        private List<int> m_highlightedLoadPoints;
        private ObservableCollection<object> m_deckLoadingSelectedRows;
        /// <summary>
        /// Replaced by a freshly filled table in Initialize; property names missing from it are
        /// ignored by the item-changed handler.
        /// </summary>
        private Dictionary<string, PropChngDelagte> m_loadTypeChangedDecisions = new Dictionary<string, PropChngDelagte>();
        private bool m_first = true;
        /// <summary>
        /// Model type name; AddNewRow filters validation errors by it (ModelType == m_name).
        /// </summary>
        private string m_name = string.Empty;
        /// <summary>
        /// Constructor which assigns the region and event aggregator to the base class memebrs.
        /// </summary>
        /// <param name="regionManager">Region manager</param>
        /// <param name="eventAggregator">Event aggregator</param>
        public DeckLoadingViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
            // Must exist before Initialize, which clears and refills it from the section list.
            SectionNames = new ObservableCollection<ComboValues>();
            // The screen edits the open project's deck loads for the sections of its longitudinal model.
            DeckLoadingModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").DeckLoadingModel;
            LModelingModel = LongModelinglModel.Instance;
            // Runs after DeckLoadingModel is resolved, because Initialize reads and may create
            // DeckLoadingModel.DeckLoads.
            Initialize();
            // Passing false leaves Sketcher null, so the screen starts without sketching.
            HandleSketcher(false);

        }
        #region Properties
        public DeckLoadingModel DeckLoadingModel { get; set;}
        public LongModelinglModel LModelingModel { get; set; }

        /// <summary>
        /// Dispatch targets stored in m_loadTypeChangedDecisions. Both are built once in
        /// Initialize.
        /// </summary>
        private PropChngDelagte m_loadTypeChangeDelegate = null;
        private PropChngDelagte m_addNewRowDelegate = null;

           
        

        /// <summary>
        /// List of Section names
        /// </summary>
        public ObservableCollection<ComboValues> SectionNames { get; set; }

        /// <summary>
        /// Property which represents section item
        /// </summary>
        public Object SectionItem
        {
            get { return m_sectionItem; }
            set
            {
                // The assignment is kept even for null, but only a non-null item switches the
                // section.
                this.m_sectionItem = value;

                if (m_sectionItem != null)
                {
                    // The combo item's string Value is the section ID, e.g. "12" gives SectionID
                    // 12. That assignment triggers the whole section switch.
                    this.SectionID = Convert.ToInt32((m_sectionItem as ComboValues).Value);
                }

                OnPropertyChanged("SectionItem");
            }
        }

        /// <summary>
        /// Property which represents Section ID
        /// </summary>
        public int SectionID
        {
            get { return m_sectionID; }
            set
            {
                // Model and screen are pointed at the same section before the switch. Assigning
                // the same ID again still rebinds the collection and redraws the viewport.
                this.m_sectionID = value;
                DeckLoadingModel.SectionId = value;

                SectionComboSelectionChanged();

                OnPropertyChanged("SectionID");
            }
        }


        public ObservableCollectionExtention<DeckLoad> DeckLoadLocalCollection
        {
            get {return m_deckLoadColl; }
            set 
            {
                m_deckLoadColl = value;
                OnPropertyChanged("DeckLoadLocalCollection");
            }
        }

        public List<KeyValuePair<DeckLoadType, string>> DeckLoadTypeList
        {
            // Builds the type combo's key/display pairs from the DeckLoadType enum on each read.
            get { return m_deckLoadType.GetValuesForComboBox<DeckLoadType>(); ; }
        }

        public BaseCommand DeletingDL
        {
            get { return m_deletingCommand; }
        }

        public BaseCommand DeletedDL
        {
            get { return m_deletedCommand; }
        }

        public BaseCommand InsertedDL
        {
            get { return m_InsertedCommand; }
        }

        public BaseCommand CanDeleteCommand
        {
            get { return m_candeleteCommand; }
        }
        /// <summary>
        /// Filled on the first LoadViewport call from the viewer passed to Initialize(viewer). A
        /// null Viewport makes AddArrowToViewport do nothing.
        /// </summary>
        public TwoDimModelerViewport Viewport { get; set; }
        public ISketcher Sketcher { get; set; }
        /// <summary>
        /// Rebuilt by GetSelectedSectioLoadPoints as one single-entry dictionary per row, in row
        /// order. Entry i therefore matches row i, which the highlight indexes rely on.
        /// </summary>
        private List<Dictionary<DeckLoadType,List<Point3D>>> LoadPoints
        { get; set; }
        public BaseCommand SelectionChangedCommand
        {
            get { return m_selectionChanged; }
        }

        public ObservableCollection<object> DeckLoadingSelectedRows
        {
            get { return m_deckLoadingSelectedRows; }
            set
            {
                m_deckLoadingSelectedRows = value;
                OnPropertyChanged("DeckLoadingSelected");
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// This method is called when UI comes to the focus
        /// </summary>
        /// <param name="navigationContext">Navigation context</param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Lets the model re-select its current section when the screen comes into focus.
            DeckLoadingModel.SelectSectionByID();
        }

        /// <summary>
        /// This method is called when UI moves out of the focus
        /// </summary>
        /// <param name="navigationContext">Navigation context</param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Placeholder rows are pruned first so that the validation pass below does not see
            // them.
            CheckAndRemoveEmptyRows();

            // The flag is true only for the duration of ValidateFields, so property-change
            // handling triggered by that pass sees it set. It is cleared again before the base
            // call.
            DeckLoadingModel.IsSaveHappenedFromCurrentModel = true;

            this.ValidateFields();

            DeckLoadingModel.IsSaveHappenedFromCurrentModel = false;

            base.OnNavigatedFrom(navigationContext);
            
        }

        /// <summary>
        /// This method is called when UI is closed
        /// </summary>
        /// <param name="navigationContext">Navigation context</param>
        /// <param name="continuationCallback">Callback object</param>
        public override void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            LogHelper.LogMethodEntry(LogHelper.GetLogger(GetType()));

            // The base call settles navigation first. The cleanup below then runs only when
            // NavigationStatus, the UI validation error count, is 0.
            base.ConfirmNavigationRequest(navigationContext, continuationCallback);

            if (NavigationStatus == 0)
            {
                CsrsFrameworkHelper.RemoveViewFromRegion("DeckLoadingView", null);

                //Unsubscribe from Load Change Event!
                foreach (int c in DeckLoadingModel.DeckLoads.Keys)
                {
                    DeckLoadingModel.DeckLoads[c].ItemChanged -= DeckLoadLocalCollection_ItemChanged;
                }
            }
        }

        /// <summary>
        /// A row counts as empty when it is HOMOGENEOUS with LoadValue 0 and no YLocation1.
        /// Sections holding one row or fewer are skipped, which leaves a lone placeholder alone.
        /// </summary>
        private void CheckAndRemoveEmptyRows()
        {
            if ((DeckLoadingModel.DeckLoads != null) && (DeckLoadingModel.DeckLoads.Count > 0))
            {
                if (SectionNames != null && SectionNames.Count > 0)
                {
                    foreach (ComboValues items in SectionNames)
                    {
                        int secid = Convert.ToInt32(items.Value);

                        // A section whose entry comes back null is skipped along with single-row
                        // sections.
                        if (DeckLoadingModel.DeckLoads[secid] != null && DeckLoadingModel.DeckLoads[secid].Count > 1)
                        {
                            List<DeckLoad> emptyRows = new List<DeckLoad>();
                            foreach (DeckLoad load in DeckLoadingModel.DeckLoads[secid])
                            {
                                if (load.LoadType == DeckLoadType.HOMOGENEOUS && load.LoadValue == 0.0)
                                {
                                    if (!load.YLocation1.HasValue)
                                    {
                                        // Only this section's empty rows are collected, for
                                        // the count comparison below.
                                        emptyRows.Add(load);
                                    }
                                }
                            }

                            // When every row is empty, all rows leave the model but one stays in
                            // the grid. For example, 3 empty rows: all 3 get RemoveFromModel, the
                            // first 2 are removed, and the third stays because the count is then
                            // 1.
                            if(emptyRows.Count == DeckLoadingModel.DeckLoads[secid].Count)
                            {
                                foreach(DeckLoad l in emptyRows)
                                {
                                    l.RemoveFromModel();
                                    if (DeckLoadingModel.DeckLoads[secid].Count > 1)
                                    {
                                        DeckLoadingModel.DeckLoads[secid].Remove(l);
                                    }
                                }
                            }
                            else
                            {
                                // Otherwise some real rows remain, so every empty row is removed
                                // both from the model and from the collection.
                                foreach (DeckLoad l in emptyRows)
                                {
                                    l.RemoveFromModel();
                                    DeckLoadingModel.DeckLoads[secid].Remove(l);
                                }
                            }

                        }

                    }
                }

            }
        }

        protected override string Model
        {
            get
            {
                // Evaluates to "DeckLoadingModel", the name the base class uses for this screen's
                // model.
                return typeof(DeckLoadingModel).Name;
            }
        }

        /// <summary>
        /// This method is will create the section name list
        /// </summary>
        private void LoadSectionFromModeling()
        {
            // Rebuilt from scratch. Duplicate SecIDs give one entry, e.g. two section models with
            // SecID 5 yield a single item showing the first one's StructuralSectionNumber.
            SectionNames.Clear();
            foreach (var _section in m_sectionList)
            {
                if (SectionNames.Count(p => p.Value == _section.SecID.ToString()) == 0)
                {
                    SectionNames.Add(new ComboValues
                    {
                        DisplayName = _section.StructuralSectionNumber.ToString(),
                        Value = _section.SecID.ToString()
                    });
                }
            }
        }


        /// <summary>
        /// This method removes the loads of sections which are no longer in the section list
        /// </summary>
        private void RefreshDeckLoadingModel()
        {
            // Drops loads of sections that are no longer listed, e.g. keys {3,5,7} with sections
            // {3,5} removes 7. With no sections listed, nothing is removed.
            if (SectionNames != null && SectionNames.Count > 0 && (DeckLoadingModel.DeckLoads) != null && (DeckLoadingModel.DeckLoads).Count > 0)
            {
                // ToList snapshots the keys to drop, because removing from DeckLoads while
                // enumerating a query over its Keys would change the collection mid-enumeration.
                foreach (int item in DeckLoadingModel.DeckLoads.Keys.Except(SectionNames.Select(p => Convert.ToInt32(p.Value))).ToList())
                {
                    DeckLoadingModel.DeckLoads.Remove(item);
                }
            }

        }

        
        /// <summary>
        /// Makes the selected section's collection the grid's source. A section with rows reuses
        /// its stored collection; otherwise a one-row default collection is created and stored
        /// under the ID.
        /// </summary>
        private void SectionComboSelectionChanged()
        {
            if (DeckLoadingModel.DeckLoads.Contains(SectionID) && DeckLoadingModel.DeckLoads[SectionID].Count > 0)
            {
                DeckLoadLocalCollection = DeckLoadingModel.DeckLoads[SectionID];
            }
            else
            {
                // AddDefaultRow only builds a new collection when the key is absent, so an empty
                // stored entry is removed first.
                if ((DeckLoadingModel.DeckLoads[SectionID] != null) && (DeckLoadingModel.DeckLoads[SectionID].Count == 0))
                {
                     DeckLoadingModel.DeckLoads.Remove(SectionID);
                }
                AddDefaultRow();
                DeckLoadingModel.DeckLoads.Add(SectionID, DeckLoadLocalCollection);
            }
           
            //Subscribe to the Load Change Event of the section selected.
            DeckLoadLocalCollection.ItemChanged -= DeckLoadLocalCollection_ItemChanged;

            DeckLoadLocalCollection.ItemChanged += DeckLoadLocalCollection_ItemChanged;
            //Get the Moulded Line                
            m_secModel = m_sectionList.SingleOrDefault(p => p.SecID == this.SectionID);

            if (m_secModel != null)
            {
                // The section's MLINE strake supplies the geometry ID used for arrow heights.
                // Sections without one keep the previous m_iGeomID.
                StrakeModel str = m_secModel.StrakeList.FirstOrDefault(p => p.StrakeType == StrakeTypes.MLINE);
                if (str != null && str.Geom != null)
                {
                    m_iGeomID = (int)str.Geom;   
                }
            }
            //End Get the Moulded Line

            LoadViewport();
            
        }      

        /// <summary>
        /// Method for Intializing all Delegates for custom eventhandlers
        /// </summary>        
        public void Initialize()
        {
            // Order matters here. The section list and combo are built first, loads of vanished
            // sections are pruned, and only then is DeckLoads ensured non-null.
            // RefreshDeckLoadingModel therefore guards against a null DeckLoads itself.
            RuleEngineFacade = new RuleEngineFacade();
            NonRuleEngineFacade = new NonRuleEngineFacade();
            m_name = DeckLoadingModel.GetType().Name;
            m_sectionList = LModelingModel.List;
            
            LoadSectionFromModeling();
            RefreshDeckLoadingModel();
            DeckLoadingModel.DeckLoads = DeckLoadingModel.DeckLoads ?? new DeckLoadListCollection();
            DeckLoadLocalCollection = DeckLoadLocalCollection ?? new ObservableCollectionExtention<DeckLoad>();
                      

            // Hooks the initial collection. Later section switches detach and re-attach on
            // whichever collection they bind.
            DeckLoadLocalCollection.ItemChanged += DeckLoadLocalCollection_ItemChanged;
            
            // LoadType edits go to the type-change reset. The other six property names go to
            // AddNewRow, which may append a blank row.
            m_loadTypeChangeDelegate = new PropChngDelagte(LoadTypeComboSelectionChanged);
            m_addNewRowDelegate = new PropChngDelagte(AddNewRow);
                        
            m_loadTypeChangedDecisions = new Dictionary<string, PropChngDelagte>();
            m_loadTypeChangedDecisions.Add(_loadType, m_loadTypeChangeDelegate);
            m_loadTypeChangedDecisions.Add(_loadValue, m_addNewRowDelegate);
            m_loadTypeChangedDecisions.Add(_yLoc1, m_addNewRowDelegate);
            m_loadTypeChangedDecisions.Add(_yLoc2, m_addNewRowDelegate);
            m_loadTypeChangedDecisions.Add(_cogX, m_addNewRowDelegate);
            m_loadTypeChangedDecisions.Add(_cogY, m_addNewRowDelegate);
            m_loadTypeChangedDecisions.Add(_cogZ, m_addNewRowDelegate);

            // Grid row events. Deleting runs before a row leaves the grid, Deleted after, and
            // Inserted after an insert.
            m_deletingCommand = new BaseCommand(new Action<object>(ExecuteDeleting));
            m_deletedCommand = new BaseCommand(new Action<object>(ExecuteDeleted));
            m_InsertedCommand = new BaseCommand(new Action<object>(ExecuteInserted));
            m_selectionChanged = new BaseCommand(new Action<object>(TrigerSelectionChanged));
            
            m_deckLoadingSelectedRows = new ObservableCollection<object>();
            this.m_highlightedLoadPoints = new List<int>();
            CsrsFrameworkHelper.ApplicationContext.LastUsedModel = "Deck Loading";
        }


        /// <summary>
        /// Reacts to one property edit on one row (e.Index) of the visible collection. It first
        /// tweaks or re-raises related fields, then runs the table's handler, and redraws only when
        /// the edit moves the load for the row's current type.
        /// </summary>
        private void DeckLoadLocalCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            double halflength = 0;
            
                // Half the length between perpendiculars, multiplied by 1000 below. For example,
                // 200 gives 100, which becomes 100000, and Y positions are compared against that
                // value.
                halflength = root.VesselParticulars.LengthBetweenPerpendiculars.Value / 2;
            halflength *= 1000;
            
                // Properties absent from the table, such as LoadUOM, cause no work at all.
                if (m_loadTypeChangedDecisions.ContainsKey(e.PropertyName))
                {
                    DeckLoad m_model = DeckLoadLocalCollection.ElementAt(e.Index);
                    bool LoadPositionChanged = false;

                    if (e.PropertyName == _loadValue)
                    {
                        if (!m_model.LoadValue.HasValue)
                        {
                            // An unset load value is turned into 0.
                            m_model.LoadValue.Value = 0;
                        }
                        else
                        {
                            // With a positive value, the position fields that are already filled
                            // are re-raised so their listeners run again against the new value. Y
                            // positions count only when they are non-zero and below half length.
                            if (m_model.LoadValue > 0)
                            {
                                if (m_model.LoadType == DeckLoadType.HOMOGENEOUS)
                                {
                                    if (m_model.YLocation1 != 0 && m_model.YLocation1 < halflength)
                                    {
                                        m_model.RaisePropertyChanged(_yLoc1);
                                    }
                                }
                                if (m_model.LoadType == DeckLoadType.FOUR_WEIGHTS)
                                {
                                    if (m_model.YLocation1 != 0 && m_model.YLocation1 < halflength)
                                    {
                                        m_model.RaisePropertyChanged(_yLoc1);
                                    }
                                    if (m_model.YLocation2 != 0 && m_model.YLocation2 < halflength)
                                    {
                                        m_model.RaisePropertyChanged(_yLoc2);
                                    }
                                    if (m_model.XCOG.HasValue)
                                    {
                                        m_model.RaisePropertyChanged(_cogX);
                                    }
                                    if (m_model.YCOG.HasValue)
                                    {
                                        m_model.RaisePropertyChanged(_cogY);
                                    }
                                    if (m_model.ZCOG.HasValue)
                                    {
                                        m_model.RaisePropertyChanged(_cogZ);
                                    }

                                }
                            }
                        }
                    }

                    // For a HOMOGENEOUS row still at load 0, a Y edit that is non-negative or
                    // cleared writes 0 to LoadValue again.
                    if (e.PropertyName == _yLoc1)
                    {
                        if (m_model.LoadType == DeckLoadType.HOMOGENEOUS && m_model.LoadValue == 0.0)
                        {
                            if (m_model.YLocation1 >= 0 || !m_model.YLocation1.HasValue)
                            { m_model.LoadValue.Value = 0; }
                        }
                    }

                    if (e.PropertyName == _cogZ)
                    {
                        if (m_model.LoadType == DeckLoadType.FOUR_WEIGHTS && m_model.LoadValue == 0.0)
                        {
                            m_model.LoadValue.Value = 0;
                        }
                    }

                    // Edits that move the arrows are YLocation1, LoadValue and LoadType;
                    // FOUR_WEIGHTS adds YLocation2. A LoadType edit is judged by the newly chosen
                    // type.
                    if (m_model.LoadType == DeckLoadType.HOMOGENEOUS)
                    {
                        if (e.PropertyName == _yLoc1 ||
                            e.PropertyName == _loadValue ||
                            e.PropertyName == _loadType)
                        {
                            LoadPositionChanged = true;
                        }
                    }
                    else if (m_model.LoadType == DeckLoadType.FOUR_WEIGHTS)
                    {
                        if (e.PropertyName == _yLoc1 ||
                            e.PropertyName == _yLoc2 ||
                            e.PropertyName == _loadValue ||
                            e.PropertyName == _loadType)
                        {
                            LoadPositionChanged = true;
                        }
                    }

                    // The table entry runs after the tweaks above, so AddNewRow or the type reset
                    // sees the adjusted row.
                    m_loadTypeChangedDecisions[e.PropertyName](e);

                    if (LoadPositionChanged)
                    {
                        // Points are rebuilt only for the edited row; the arrow drawing then reads
                        // every row's stored points. LoadViewport at the end draws the arrows
                        // again after resetting the section.
                        CreateLoadPoints(e.Index);
                        AddArrowToViewport();

                        m_secModel = m_sectionList.SingleOrDefault(p => p.SecID == this.SectionID);
                        if (m_secModel != null)
                        {
                            StrakeModel str = m_secModel.StrakeList.FirstOrDefault(p => p.StrakeType == StrakeTypes.MLINE);
                            if (str != null && str.Geom != null)
                            {
                                m_iGeomID = (int)str.Geom;
                            }
                        }

                        LoadViewport();
                    }
                }
            
        }

        /// <summary>
        /// Switching a row's type sets its unit ("kN" for HOMOGENEOUS, "kN/m2" otherwise) and
        /// empties YLocation2 and the three COG fields, which are FOUR_WEIGHTS-only in AddNewRow's
        /// completeness check.
        /// </summary>
        private void LoadTypeComboSelectionChanged(NotifyCollectionChangeEventArgs e)
        {
            if (DeckLoadLocalCollection != null)
            {
                DeckLoad m_model = DeckLoadLocalCollection.ElementAt(e.Index);

                if (m_model.LoadType == DeckLoadType.HOMOGENEOUS)
                {
                    m_model.LoadUOM = "kN";
                    // In this branch a field that is already null still gets an explicit change
                    // notice, while one holding a value is only set to null.
                    if (m_model.YLocation2 != null)
                    {
                        m_model.YLocation2 = null;
                    }
                    else
                    {
                        DeckLoadLocalCollection.ElementAt(e.Index).RaisePropertyChanged(_yLoc2);
                    }
                    if (m_model.XCOG != null)
                    {
                        m_model.XCOG = null;
                    }
                    else
                    {
                        DeckLoadLocalCollection.ElementAt(e.Index).RaisePropertyChanged("XCOG");
                    }
                    if (m_model.YCOG != null)
                    {
                        m_model.YCOG = null;
                    }
                    else
                    {
                        DeckLoadLocalCollection.ElementAt(e.Index).RaisePropertyChanged("YCOG");
                    }
                    if (m_model.ZCOG != null)
                    {
                        m_model.ZCOG = null;
                    }
                    else
                    {
                        DeckLoadLocalCollection.ElementAt(e.Index).RaisePropertyChanged("ZCOG");
                    }
                }
                else
                {
                    // Here only fields holding a value are touched: each is set to null and then
                    // explicitly raised.
                    m_model.LoadUOM = "kN/m2";

                    if (m_model.YLocation2 != null)
                    {

                        m_model.YLocation2 = null;
                        DeckLoadLocalCollection.ElementAt(e.Index).RaisePropertyChanged(_yLoc2);
                    }

                    if (m_model.XCOG != null)
                    {

                        m_model.XCOG = null;
                        DeckLoadLocalCollection.ElementAt(e.Index).RaisePropertyChanged("XCOG");
                    }
                    if (m_model.YCOG != null)
                    {
                        m_model.YCOG = null;
                        DeckLoadLocalCollection.ElementAt(e.Index).RaisePropertyChanged("YCOG");
                    }
                    if (m_model.ZCOG != null)
                    {
                        m_model.ZCOG = null;
                        DeckLoadLocalCollection.ElementAt(e.Index).RaisePropertyChanged("ZCOG");
                    }
                }

            }
        }

        /// <summary>
        /// Builds a new one-row collection with LoadValue 0 and an empty point list. When the
        /// section already has an entry it does nothing and leaves DeckLoadLocalCollection
        /// unchanged.
        /// </summary>
        private void AddDefaultRow()
        {
            if (!(DeckLoadingModel.DeckLoads.Contains(SectionID)))
            {
                DeckLoadLocalCollection = new ObservableCollectionExtention<DeckLoad>();
                DeckLoad loadnew = new DeckLoad();
                loadnew.ParentModel = DeckLoadingModel;                
                loadnew.LoadValueKutt = new List<Point3D>();
                loadnew.LoadValue.Value = 0;
                DeckLoadLocalCollection.Add(loadnew);

            }
        }


        private void AddNewRow(NotifyCollectionChangeEventArgs e)
        {
            // Rebinds the visible collection to the one stored for the section, so e.Index refers
            // to that collection.
            DeckLoadLocalCollection = DeckLoadingModel.DeckLoads[SectionID];
            DeckLoad load = DeckLoadLocalCollection[e.Index];
          
            // blnAddrow ends up false only when the edited row is complete. FOUR_WEIGHTS needs all
            // six values set; HOMOGENEOUS needs LoadValue and YLocation1. Any other type leaves it
            // true.
            bool blnAddrow=true;

            if (load.LoadType == DeckLoadType.FOUR_WEIGHTS)
            {
                if (load.LoadValue.HasValue && load.YLocation1.HasValue && load.YLocation2.HasValue && load.XCOG.HasValue && load.YCOG.HasValue)
                {
                    blnAddrow = !load.ZCOG.HasValue;
                }
                else
                    blnAddrow = true;

            }
            else if (load.LoadType == DeckLoadType.HOMOGENEOUS)
            {
                blnAddrow = ((!load.LoadValue.HasValue) || (!load.YLocation1.HasValue));
            }

            // True when the collection has rows and no validation error has this screen's model
            // type name.
            bool hasErrors = DeckLoadLocalCollection.Count>0 && ValidationErrorList.Where(p => p.ModelType == m_name).Count()==0;

            // A blank row is appended only when the last row has a Y position, there are no such
            // errors, the edited row is complete and it is the last row. For example, with 2 rows,
            // completing row 1 adds a third row, but editing row 0 adds none.
            if (DeckLoadLocalCollection.ElementAt(DeckLoadLocalCollection.Count - 1).YLocation1 != null)
            {
                if (hasErrors && !blnAddrow && e.Index==DeckLoadLocalCollection.Count-1)
                {
                    DeckLoad yd = new DeckLoad();
                    yd.ParentModel = DeckLoadingModel;
                    yd.LoadValueKutt = new List<Point3D>();
                    yd.LoadValue.Value = 0;
                    DeckLoadLocalCollection.Add(yd);
                }
            }
        }

        /// <summary>
        /// Event Handler for the deleting event of the grid
        /// </summary>
        /// <param name="p_objParam">Parameters</param>
        private void ExecuteDeleting(object p_objParam)
        {
            // The model entry is removed before the grid drops the row. Data items that are not
            // DeckLoad are ignored.
            CsrsRowDeletingEventArgs rowEvent = p_objParam as CsrsRowDeletingEventArgs;
            DeckLoad m_model = rowEvent.DataItem as DeckLoad;

            if (m_model != null)
            {
                m_model.RemoveFromModel();
            }
        }

        /// <summary>
        /// Event handler for the deleted event of the grid
        /// </summary>
        /// <param name="p_objParam">Parameters</param>
        private void ExecuteDeleted(object p_objParam)
        {
            // Keeps the grid from going empty: deleting the last row puts one blank row back.
            if (DeckLoadLocalCollection.Count == 0)
            {
                    DeckLoad yarrivedw = new DeckLoad();
                    yarrivedw.ParentModel = DeckLoadingModel;               
                DeckLoadLocalCollection.Add(yarrivedw);               
            }

            // The save flag is raised only while existing "cannot be blank" or "cannot be zero"
            // errors are re-checked, and it is always cleared after ValidateFields.
            if (ValidationErrorList.Where(p => p.Message.Contains("cannot be blank")).Count() > 0 ||
                ValidationErrorList.Where(p => p.Message.Contains("cannot be zero")).Count() > 0)
            {
                DeckLoadingModel.IsSaveHappenedFromCurrentModel = true;
            }
            ValidateFields();
            DeckLoadingModel.IsSaveHappenedFromCurrentModel = false;
            // Both redraws run so that the deleted row's arrows disappear.
            AddArrowToViewport();
            LoadViewport();
        }

        /// <summary>
        /// Event handler for the inserted event of the grig
        /// </summary>
        private void ExecuteInserted(object p_objParam)
        {
            if (ValidationErrorList.Where(p => p.Message.Contains("cannot be blank")).Count() > 0 ||
                ValidationErrorList.Where(p => p.Message.Contains("cannot be zero")).Count() > 0)
            {
                DeckLoadingModel.IsSaveHappenedFromCurrentModel = true;
            }
            DeckLoadingModel.IsSaveHappenedFromCurrentModel = false;
        }

        /// <summary>
        /// Used to validate the fields
        /// </summary>
        private void ValidateFields()
        {
            // Re-raises each position and value property on every row of the selected section so
            // that their checks run again. LoadType is not re-raised.
            if (DeckLoadingModel.DeckLoads != null && DeckLoadingModel.DeckLoads.Count > 0)
            {
                // SectionID 0 means no section is chosen, so there is nothing to validate.
                if (SectionID == 0)
                {
                    return;
                }

                // A section holding only the default blank row (HOMOGENEOUS, load 0, no
                // YLocation1) is not validated, so an untouched section raises no errors.
                if ((DeckLoadingModel.DeckLoads[SectionID]).Count == 1 && DeckLoadingModel.DeckLoads[SectionID][0].LoadType == DeckLoadType.HOMOGENEOUS && DeckLoadingModel.DeckLoads[SectionID][0].LoadValue == 0)
                {
                    if (!DeckLoadingModel.DeckLoads[SectionID][0].YLocation1.HasValue)
                    {
                        return;
                    }
                }
                foreach (DeckLoad rows in DeckLoadingModel.DeckLoads[SectionID])
                {
                    rows.RaisePropertyChanged(_loadValue);
                    rows.RaisePropertyChanged(_yLoc1);
                    rows.RaisePropertyChanged(_yLoc2);
                    rows.RaisePropertyChanged(_cogX);
                    rows.RaisePropertyChanged(_cogY);
                    rows.RaisePropertyChanged(_cogZ);
                }
            }
        }

        /// <summary>
        /// Initialize the viewport and texts
        /// </summary>
        private void LoadViewport()
        {
            // The first call takes the viewer and sets its model size from length between
            // perpendiculars by depth in mm. Later calls only switch the section and redraw.
            double width = 0;
            double height = 0;

            //Intialize Sketcher
            if (Viewport == null)
            {
                Viewport = GetTwoDimModelerViewport();
                PrincipleParticularsModel particulars = PrincipleParticulars;
                if (!particulars.LengthBetweenPerpendiculars.TryGetValueAs("mm", out width))
                {
                    // The fallbacks cover failed unit conversion, and the next lines cover
                    // non-positive values. For example, a length of 0 gives a width of 30000.
                    width = 30000;
                }
                if (!particulars.Depth.TryGetValueAs("mm", out height))
                {
                    height = 33000;
                }

                width = width > 0 ? width : 30000;
                height = height > 0 ? height : 33000;

                Viewport.SetModelNativeSize(width, height);
                // Auto update stays off through setup and is re-enabled at the end of every call.
                Viewport.EnableAutoUpdate(false);
                m_kernel = GetTwoDimModelerViewport();

                // When the control already has a height, MinHeight is set one above it, then one
                // below it, then 0, with a layout pass after each change. This makes it go through
                // layout at changed sizes before returning to its natural size.
                if (GetTwoDimModelerViewport().ActualHeight > 1)
                {
                    GetTwoDimModelerViewport().MinHeight = GetTwoDimModelerViewport().ActualHeight + 1;
                    GetTwoDimModelerViewport().UpdateLayout();

                    GetTwoDimModelerViewport().MinHeight = GetTwoDimModelerViewport().ActualHeight - 1;
                    GetTwoDimModelerViewport().UpdateLayout();

                    GetTwoDimModelerViewport().MinHeight = 0;
                    GetTwoDimModelerViewport().UpdateLayout();
                }
                GetTwoDimModelerViewport().UpdateLayout();
            }
            //End Intialize Sketcher
            Viewport.SetSectionJConvert(CsrsFrameworkHelper.GetSectionObjectIds(SectionID), true);
            Viewport.SelectionModeMulti = SelectionModeType.Display;
            Viewport.UseCustomLimits = true;
            AddArrowToViewport();
            Viewport.EnableAutoUpdate();
        }

        //Get the Section Load Points
        private void GetSelectedSectioLoadPoints()
        {
            Dictionary<DeckLoadType, List<Point3D>> dict = new Dictionary<DeckLoadType, List<Point3D>>();
            // A new list on each call, so removed rows leave no stale entries. A row's
            // LoadValueKutt may be null, in which case that row has no arrows.
            LoadPoints = new List<Dictionary<DeckLoadType,List<Point3D>>>();
            if (DeckLoadLocalCollection != null && DeckLoadLocalCollection.Count > 0)
            {
                foreach (DeckLoad item in DeckLoadLocalCollection)
                {
                    dict = new Dictionary<DeckLoadType, List<Point3D>>();
                    dict.Add(item.LoadType, item.LoadValueKutt);
                    LoadPoints.Add(dict);
                }
            }
        }

        //Create the points of the pressure arrows
        private void CreateLoadPoints(int index)
        {
            // Uses the same half-length bound in thousands as the item-changed handler.
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            double halflength = 0;
            
                halflength = root.VesselParticulars.LengthBetweenPerpendiculars.Value / 2;
            halflength *= 1000;
            
            DeckLoad dl = DeckLoadLocalCollection.ElementAt(index);
            List<Point3D> lstPoints = new List<Point3D>();
            #region Create SKUPD
            // Without an MLINE geometry ID no point is built, and the row's points end up null.
            if (m_iGeomID > 0)
            {                
                if (dl.LoadType == DeckLoadType.HOMOGENEOUS)
                {
                    // HOMOGENEOUS produces one point at YLocation1, for a positive load within 0
                    // to half length. Its Z is the kernel value at that Y, and the point is kept
                    // only when that value is positive.
                    if (dl.YLocation1 >= 0 && dl.YLocation1 <= halflength ) 
                        {
                        if (dl.LoadValue > 0)
                        {
                            Point3D objp1 = new Point3D();
                            objp1.XCoord = 0;
                            objp1.YCoord = dl.YLocation1.Value;
                            objp1.ZCoord = Convert.ToDouble(m_kernel.GetSKUPDValueFromMLdataSOC(m_iGeomID, dl.YLocation1.Value, true));
                            if (objp1.ZCoord > 0)
                            { lstPoints.Add(objp1); }
                        }
                    }
                }
                if (dl.LoadType == DeckLoadType.FOUR_WEIGHTS)
                {
                    if (dl.YLocation1 >= 0 && dl.YLocation1 <= halflength)
                    {
                        if (dl.YLocation2 >= 0 && dl.YLocation2 <= halflength)
                        {
                            if (dl.LoadValue > 0)
                            {
                                // FOUR_WEIGHTS spans YLocation1 to YLocation2 in either order.
                                // Intervals above 1000 are split into steps of interval / (1 +
                                // ceil(interval/1000)); shorter intervals keep only the two end
                                // points.
                                double start, end, incr, interval;
                                int divider = 1;
                                Point3D ojp = new Point3D();
                                if (dl.YLocation1 < dl.YLocation2)
                                {
                                    start = dl.YLocation1.Value;
                                    end = dl.YLocation2.Value;
                                }
                                else
                                {
                                    start = dl.YLocation2.Value;
                                    end = dl.YLocation1.Value;
                                }

                               interval = end - start;
                               // Example: an interval of 2500 counts k = 0, 1000, 2000, so divider
                               // = 4 and the step is 625. Points are placed at start, +625, +1250,
                               // +1875 and at the end, which is five in all.
                               if (interval > 1000)
                                {
                                    for (int k = 0; k < interval; k += 1000)
                                        {
                                        divider++;
                                        
                                        }
                                    incr = interval / divider;
                                }
                                else
                                {
                                    incr = 0.0;
                                }

                                ojp = new Point3D();
                                ojp.XCoord = 0;
                                ojp.YCoord = start;
                                ojp.ZCoord = Convert.ToDouble(m_kernel.GetSKUPDValueFromMLdataSOC(m_iGeomID, start, true));
                                if (ojp.ZCoord > 0)
                                {
                                    lstPoints.Add(ojp);
                                }

                                //Iterating Point Increments

                                if ((interval > incr) && (incr != 0.0))
                                {
                                    // The loop stops before reaching the interval, so the end
                                    // point is added separately below and is not duplicated.
                                    for (double n = incr; n < interval; n += incr)
                                    {
                                        start += incr;
                                        ojp = new Point3D();
                                        ojp.XCoord = 0;
                                        ojp.YCoord = start;
                                        ojp.ZCoord = Convert.ToDouble(m_kernel.GetSKUPDValueFromMLdataSOC(m_iGeomID, start, true));
                                        if (ojp.ZCoord > 0)
                                        {
                                            lstPoints.Add(ojp);
                                        }
                                        
                                    }
                                }
                                    ojp = new Point3D();
                                ojp.XCoord = 0;
                                ojp.YCoord = end;
                                ojp.ZCoord = Convert.ToDouble(m_kernel.GetSKUPDValueFromMLdataSOC(m_iGeomID, end, true));
                                if (ojp.ZCoord > 0)
                                {
                                    lstPoints.Add(ojp);
                                }
                                
                            }
                        }
                    }
                }
            }
            // An empty result is stored as null rather than an empty list, and
            // TrigerSelectionChanged checks for null first.
            if (lstPoints.Count > 0)
                { DeckLoadLocalCollection.ElementAt(index).LoadValueKutt = lstPoints; }
            else   { DeckLoadLocalCollection.ElementAt(index).LoadValueKutt = null; }
            #endregion
        }

        /// <summary>
        /// Does nothing until the viewport exists. Otherwise it rebuilds every row's points and
        /// redraws them with the current highlight indexes and geometry ID.
        /// </summary>
        private void AddArrowToViewport()
        {
            if (Viewport != null)
            {                
                this.GetSelectedSectioLoadPoints();
                Viewport.CreateArrowsForSelectedSection(LoadPoints, m_highlightedLoadPoints, m_iGeomID);
                Viewport.RefreshView(true);
            }
        }

        /// <summary>
        /// Rebuilds the highlight set from the grid selection. Only selected rows that have points
        /// are highlighted, by their index in the visible collection.
        /// </summary>
        private void TrigerSelectionChanged(object p_objParam)
        {
           int rowIndex = -1;
           DeckLoad deckLoad = null;            
            if (m_deckLoadingSelectedRows != null)
            {
                if (m_highlightedLoadPoints != null)
                {
                    m_highlightedLoadPoints.Clear();
                }
                foreach (var item in m_deckLoadingSelectedRows)
                {
                    deckLoad = item as DeckLoad;
                    if (deckLoad.LoadValueKutt != null)
                    {
                        if (deckLoad.LoadValueKutt.Count > 0)
                        {
                            rowIndex = DeckLoadLocalCollection.IndexOf(deckLoad);
                            m_highlightedLoadPoints.Add(rowIndex);
                        }
                    }
                }               
            }
            AddArrowToViewport();
        }
        #endregion

        /// <summary>
        /// Signature shared by the handlers in m_loadTypeChangedDecisions; each receives the row
        /// index and property name of the edit.
        /// </summary>
        private delegate void PropChngDelagte(NotifyCollectionChangeEventArgs e);

        // The members the view and the steps above use: the viewport the view hands in, the
        // sections as the view's list names them, the project's particulars and the screen's errors.
        private TwoDimModelerViewport m_viewer;
        /// <summary>
        /// The view hands its viewport in here. This must happen before a section is selected,
        /// because LoadViewport takes the viewport from GetTwoDimModelerViewport on its first call.
        /// </summary>
        public void Initialize(TwoDimModelerViewport viewer) => m_viewer = viewer;
        private TwoDimModelerViewport GetTwoDimModelerViewport() => m_viewer;
        /// <summary>Sketching on the viewport is on or off (off: the screen only shows the section and its loads).</summary>
        private void HandleSketcher(bool enable) => Sketcher = enable ? Viewport : null;
        /// <summary>
        /// Resolved from the container on every read, so it reflects the current project's
        /// particulars.
        /// </summary>
        private PrincipleParticularsModel PrincipleParticulars => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
        /// <summary>
        /// The screen's UI validation messages, which ExecuteDeleted, ExecuteInserted and AddNewRow
        /// filter by message text or model type.
        /// </summary>
        private IEnumerable<CsrsValidationError> ValidationErrorList => UIValidationErrorMessages;
        /// <summary>0 once the screen may be left (no errors hold it).</summary>
        private int NavigationStatus => UIValidationErrorCount;
        private RuleEngineFacade RuleEngineFacade { get; set; }
        private NonRuleEngineFacade NonRuleEngineFacade { get; set; }
        /// <summary>
        /// Both names are aliases: the first is the same collection as SectionNames, and setting
        /// the second switches the section exactly as SectionItem does.
        /// </summary>
        public ObservableCollection<ComboValues> DeckHouseLoadsDetails => SectionNames;
        public object SelectedModeledName { get => SectionItem; set => SectionItem = value; }
    }

    /// <summary>The rule engine and non-rule engine as the deck loading screen holds them (it calls neither).</summary>
    public class RuleEngineFacade { }
    public class NonRuleEngineFacade { }
}
