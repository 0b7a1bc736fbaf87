/*
 * Drives the bulkhead information grids of the basic data screen. On construction it reads the
 * shared bulkhead frame table and either builds rows, typed by their position in the list, or
 * refreshes existing rows in place when the counts match. Non-DHOT ships get BulkheadInformation
 * rows and the DHOT rule engine gets BHDInformationDHOT rows, and both collections live on the
 * BulkheadInformationModel singleton. Item-change handlers subscribed in Initialize react to cell
 * edits: they toggle dependent flags, column visibility and grid width, check frame numbers
 * against the frame table, and ask the graphics sketcher to redraw stools. Selection commands
 * forward grid selections to the sketcher for highlighting, and both grids share the static
 * _previousValue so that reselecting the same single frame is skipped.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Helpers;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Csrs.DataModelModule;
using Csrs.Interfaces;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Raises its own PropertyChanged for the bound flags, so a view sees a change only from
    /// setters that call NotifyPropertyChanged.
    /// </summary>
    public class BulkheadInformationViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Private and Public Members
        /// <summary>
        /// Set in Initialize to the BulkheadInformationModel singleton, whose two collections hold
        /// the rows of both grids.
        /// </summary>
        private BulkheadInformationModel m_bulkheadinformation;
        /// <summary>
        /// Frame number of the row last handled by either selection command. It is static, so every
        /// instance shares it. Initialize resets it to -1, so the next single selection highlights
        /// unless its frame number is -1.
        /// </summary>
        public static int _previousValue;
        /// <summary>
        /// Frame table singleton; its FLCollection supplies the frame numbers that the aft and
        /// forward frame checks accept.
        /// </summary>
        FrameTableModel m_frameTable;

        /// <summary>
        /// Bulkhead frame table singleton; it is the source of the bulkhead names, frame numbers
        /// and frame type that the generation methods copy into rows.
        /// </summary>
        public BulkheadFrameTableModel m_bulkheadFrametable = null;
        public string m_corrVisiblity;

        public bool m_enableCorrColumns;
        private BaseCommand m_SelectionChangedBHDInfo;
        private BaseCommand m_SelectionChangedBHDDHOTInfo;
        public bool m_enableUTColumns;
        public double m_dgwidth;
        private CorrDirectionTypes m_DirecType;
        private EnumNoOfStringers m_stringerType;
        /// <summary>
        /// Frame number of the first row in the latest BHD grid selection; null until a selection
        /// is made.
        /// </summary>
        int? m_framenoBHD = null;
        /// <summary>
        /// Static flag read by UpdateBHFramesBC and BHDInfoColl_ItemChanged. While it is false,
        /// UpdateBHFramesBC replays the stool flags and row edits skip stool redraws. This class
        /// only ever sets it to false.
        /// </summary>
        public static bool m_pageLoadFlag = false;
        public bool m_autoGen;      
        public bool m_enableOffsetVisiblity;
        public bool m_enableStiffnerVisiblity;
        /// <summary>
        /// Maps an item property name to the handler that BHDInfoColl_ItemChanged calls with the
        /// changed row's index.
        /// </summary>
        private Dictionary<string, SelectionChanged> m_DecisionTable;
        /// <summary>
        /// Signature of the decision table handlers: they receive the index of the changed row in
        /// the BHD collection.
        /// </summary>
        public delegate void SelectionChanged(int index);
        /// <summary>
        /// Rows selected last in each grid, and the last DHOT row changed.
        /// </summary>
        private List<object> m_m_BHDInformation_PreviousSelectedItems;
        private List<object> m_m_BHDInformationDHOT_PreviousSelectedItems;
        private int m_IsDhotLowerStool;
        /// <summary>
        /// Holds at most one row index, because the item handler clears it before adding the newly
        /// selected index.
        /// </summary>
        public List<Object> SelectedBHD { get; set; }
        public List<Object> SelectedBHDDHOT { get; set; }
        /// <summary>
        /// Sender of the latest BHD item change, cast to the row collection. CorrugatedBulkhead,
        /// EnableLowerStool and both frame checks index into it, so a handler must set it before
        /// they run.
        /// </summary>
        ObservableCollection<BulkheadInformation> oColBHD;
        /// <summary>
        /// Sender of the latest DHOT item change that concerned bulkhead type or stringer count.
        /// </summary>
        ObservableCollection<BHDInformationDHOT> oColBHDDHOT;
        public string screenSelected = null;
        public SelectionChanged m_corrugatedbulkhead;
        public SelectionChanged m_IsLowerStool;
        public bool m_ischecked;
        /// <summary>
        /// Exposes the model singleton; Initialize assigns it before the row collections are
        /// created or subscribed.
        /// </summary>
        public Csrs.DataModel.Entities.BulkheadInformationModel BulkheadinformationModel
        {
            get
            {
                return m_bulkheadinformation;
            }
            set
            {
                m_bulkheadinformation = value;
            }
        }

        public object m_BHDsDHOTSelected;
        public object m_BHDsSelected;

        public object BHDsSelected { get => m_BHDsSelected;
            set 
            {
                m_BHDsSelected = value;
                NotifyPropertyChanged("BHDsSelected");
            }
        }

        public object BHDsDHOTSelected { get => m_BHDsDHOTSelected;
            set
            { 
            m_BHDsDHOTSelected = value;
            NotifyPropertyChanged("BHDsDHOTSelected");
            }
        }

        /// <summary>
        /// Bound to the BHD grid's selection change; Initialize creates it around
        /// TrigerSelectionChangedBHDInfo.
        /// </summary>
        public BaseCommand SelectionChangedCommandBHDInfo
        {
            get { return m_SelectionChangedBHDInfo; }
        }

        /// <summary>
        /// Bound to the DHOT grid's selection change; Initialize creates it around
        /// TrigerSelectionChangedBHDDHOTInfo.
        /// </summary>
        public BaseCommand SelectionChangedCommandBHDDHOTInfo
        {
            get { return m_SelectionChangedBHDDHOTInfo; }
        }
        /// <summary>
        /// Resolved and initialized in SetLocalizeAttributeResourceStringer. While it is null,
        /// localized lookups return an empty string.
        /// </summary>
        IResourceProvider m_BHDResourceProvider = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Initialize runs before CellValueBHDCommand exists and before AutoGen is set, so whatever
        /// Initialize leaves in m_autoGen is overwritten here with true.
        /// </summary>
        public BulkheadInformationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator) : base(regionManager, eventAggregator)
        {
            Initialize();
            CellValueBHDCommand = new BaseCommand(OnCellValueBHD);
            AutoGen = true;
            // SelectedRuleVersion reads ProjectModel; until this line runs, that property returns
            // NONE.
            ProjectModel = ModelManager.GetProjectModel();
        }
        #endregion

        #region Corr fields & properties
        /// <summary>
        /// Property names of BulkheadInformation that are compared with the PropertyName of
        /// item-change events; a comparison matches only if a name is spelled exactly as the
        /// entity's property.
        /// </summary>
        private const string m_strAfterFN = "AfterFN";
        private const string m_strForwardFN = "ForwardFN";
        private const string m_strCorrDirection = "CorrDirection";
        private const string m_strCorrBHD = "IsCorrugatedBHD";

        /// <summary>
        /// Shows the corrugation columns. It is set true when a row is corrugated, which also
        /// widens the grid unless the lower stool columns are already on.
        /// </summary>
        public bool EnableCorrBHColumns
        {
            get
            {
                return m_enableCorrColumns;
            }
            set
            {
                m_enableCorrColumns = value;
                NotifyPropertyChanged("EnableCorrBHColumns");
            }
        }

        /// <summary>
        /// Its setter raises no change notification, so a bound view does not see later updates.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return m_ischecked;
            }
            set
            {
                m_ischecked = value;
            }
        }
        #endregion

        #region Lower stools fields & properties
        /// <summary>
        /// CorrDepth, AfterHeight and ForwardHeight, together with AfterFN, ForwardFN, IsLowerStool
        /// and CorrDirection, are the edits that mark a complete corrugated stool for a redraw by
        /// direction.
        /// </summary>
        private const string m_strCorrDepth = "CorrDepth";
        private const string m_strAftH = "AfterHeight";
        private const string m_strFwdH = "ForwardHeight";
        private const string m_strLowerStool = "IsLowerStool";
        private const string m_strUpperStool = "IsUpperStool";
        /// <summary>
        /// Direction choices for the DHOT grid. PrepareDirectionListDHOT fills it once in
        /// Initialize, and OnCellValueBHD uses it to accept or reject pasted Direction values.
        /// </summary>
        private ObservableCollection<KeyValuePair<CorrDirectionTypes, string>> m_DHOTDirectionType;

        /// <summary>
        /// Shows the lower stool columns. EnableLowerStool sets it true when any row has a lower
        /// stool, and it is cleared when none has one or when no row is corrugated.
        /// </summary>
        public bool EnableLTColumns
        {
            get
            {
                return m_enableUTColumns;
            }
            set
            {
                m_enableUTColumns = value;
                NotifyPropertyChanged("EnableLTColumns");
            }
        }

        /// <summary>
        /// Width bound by the grid. The handlers set it to 98 when no row is corrugated, 171.5 when
        /// rows are corrugated but have no lower stool, and 270 when a row has a lower stool.
        /// </summary>
        public double DGWidth
        {
            get
            {
                return m_dgwidth;
            }
            set
            {
                m_dgwidth = value;
                NotifyPropertyChanged("DGWidth");
            }
        }

        /// <summary>
        /// Gets its values from GetValuesForComboBox on the enum type each time it is read;
        /// PrepareDirectionListDHOT and OnCellValueBHD both read it.
        /// </summary>
        public List<KeyValuePair<CorrDirectionTypes, string>> DirectionTypeList
        {
            get
            {
                return m_DirecType.GetValuesForComboBox<CorrDirectionTypes>();
            }
        }
        /// <summary>
        /// The choices depend on the current ship type. Bulk carriers get Cargo and Engine Room
        /// Fwd, and any other ship type also gets Pump Room Fwd and Slop Tank Fwd. A new list is
        /// built on each read.
        /// </summary>
        public List<KeyValuePair<BulkHeadType, string>> BulkHeadTypes
        {
            get
            {
                List<KeyValuePair<BulkHeadType, string>> BulkHeadTypes = new List<KeyValuePair<BulkHeadType, string>>();
                if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
                {
                    BulkHeadTypes.Add(new KeyValuePair<BulkHeadType, string>(BulkHeadType.Cargo_Tank, "Cargo"));
                    BulkHeadTypes.Add(new KeyValuePair<BulkHeadType, string>(BulkHeadType.EngineRoom, "Engine Room Fwd"));
                }
                else
                {
                    BulkHeadTypes.Add(new KeyValuePair<BulkHeadType, string>(BulkHeadType.Cargo_Tank, "Cargo"));
                    BulkHeadTypes.Add(new KeyValuePair<BulkHeadType, string>(BulkHeadType.EngineRoom, "Engine Room Fwd"));
                    BulkHeadTypes.Add(new KeyValuePair<BulkHeadType, string>(BulkHeadType.PumpRoom, "Pump Room Fwd"));
                    BulkHeadTypes.Add(new KeyValuePair<BulkHeadType, string>(BulkHeadType.SlopTank, "Slop Tank Fwd"));
                }
                return BulkHeadTypes;
            }
        }
        public List<KeyValuePair<EnumNoOfStringers, string>> StringerTypeList
        {
            get
            {
                return m_stringerType.GetValuesForComboBox<EnumNoOfStringers>();
            }
        }

        /// <summary>
        /// EnableLowerStool turns this off when any row has a lower stool and back on when none
        /// does.
        /// </summary>
        public bool EnableOffsetVisiblity
        {
            get
            {
                return m_enableOffsetVisiblity;
            }
            set
            {
                m_enableOffsetVisiblity = value;
                NotifyPropertyChanged("EnableOffsetVisible");
            }
        }
        public bool EnableStiffnerVisiblity
        {
            get
            {
                return m_enableStiffnerVisiblity;
            }
            set
            {
                m_enableStiffnerVisiblity = value;
                NotifyPropertyChanged("EnableStiffnerVisiblity");
            }
        }

        /// <summary>
        /// These are set only in Initialize, according to the ship type, and raise no change
        /// notification.
        /// </summary>
        public bool EnableGridVisiblity { get; set; }
        public bool EnableBCGridVisiblity { get; set; }
        public bool EnableGrid { get; set; }

        /// <summary>
        /// Initialize sets the backing field false, GenerateBulkHeadInfos sets it true when there
        /// are no bulkheads, and the constructor then sets it true in every case.
        /// </summary>
        public bool AutoGen
        {
            get
            {
                return m_autoGen;
            }
            set
            {
                m_autoGen = value;
            }
        }

        public string ScreenSelected
        {
            get
            {
                return screenSelected;
            }
            set { screenSelected = value; }
        }

        public ObservableCollection<KeyValuePair<CorrDirectionTypes, string>> DHOTDirectionType
        {
            get { return m_DHOTDirectionType; }
            set { m_DHOTDirectionType = value; }
        }

        public BaseCommand CellValueBHDCommand { get; set; }
        public ProjectModel ProjectModel { get; set; }
        /// <summary>
        /// Returns NONE when ProjectModel is null; otherwise it reads RuleVersionApplied.Value
        /// directly.
        /// </summary>
        public EnumRuleVersions SelectedRuleVersion
        {
            get
            {
                if (ProjectModel != null)
                {
                    return ProjectModel.RuleVersionApplied.Value;
                }
                return EnumRuleVersions.NONE;
            }
        }
        public ObservableCollectionExtention<Bulkhead> m_bulkhead;

        #endregion
        #region Initialization & Load
        /// <summary>
        /// Must run before any row edit reaches the handlers. It binds to the singletons, makes
        /// sure both row collections exist, subscribes the item handlers, builds the decision table
        /// and selection lists, and sets visibility flags by ship type. It then generates or
        /// refreshes the rows and finally sets the corrugation columns and grid width from the
        /// rows. The handlers are attached before the rows are generated, so edits that generation
        /// makes to existing rows already reach them.
        /// </summary>
        public void Initialize()
        {
            BulkheadinformationModel = BulkheadInformationModel.Instance;
            m_bulkheadFrametable = BulkheadFrameTableModel.Instance;
            m_frameTable = FrameTableModel.Instance;
            m_autoGen = false;
            // Resetting this shared static means a new view model forgets the frame that was last
            // highlighted.
            _previousValue = -1;
            m_pageLoadFlag = false;


            // GetLocalizeAttributeDescriptionStringer depends on the provider resolved and
            // initialized here.
            SetLocalizeAttributeResourceStringer("Csrs.Resources.BulkheadInformation");
            // The collections are created only if missing, so rows kept on the singleton from an
            // earlier visit survive and are refreshed rather than rebuilt when the counts match.
            BulkheadinformationModel.BHDInfoColl = BulkheadinformationModel.BHDInfoColl ?? new ObservableCollectionExtention<BulkheadInformation>();
            BulkheadinformationModel.BhdDHOTInfoColl = BulkheadinformationModel.BhdDHOTInfoColl ?? new ObservableCollectionExtention<BHDInformationDHOT>();

            m_SelectionChangedBHDInfo = new BaseCommand(TrigerSelectionChangedBHDInfo);
            m_SelectionChangedBHDDHOTInfo = new BaseCommand(TrigerSelectionChangedBHDDHOTInfo);
            // Removing the handlers before adding them leaves one subscription per handler when
            // Initialize runs again on the same view model; without this, each rerun would add one
            // more call per item change.
            BulkheadinformationModel.BHDInfoColl.ItemChanged -= BHDInfoColl_ItemChanged;
            BulkheadinformationModel.BhdDHOTInfoColl.ItemChanged -= BhdDHOTInfoColl_ItemChanged;
            BulkheadinformationModel.BHDInfoColl.ItemChanged += BHDInfoColl_ItemChanged;
            BulkheadinformationModel.BhdDHOTInfoColl.ItemChanged += BhdDHOTInfoColl_ItemChanged;
            // Recreated here and then filled with every direction in DirectionTypeList except the
            // last one.
            m_DHOTDirectionType = new ObservableCollection<KeyValuePair<CorrDirectionTypes, string>>();
            PrepareDirectionListDHOT();

            // With this table, an IsCorrugatedBHD edit runs CorrugatedBulkhead and an IsLowerStool
            // edit runs EnableLowerStool, each with the edited row's index.
            m_corrugatedbulkhead = new SelectionChanged(CorrugatedBulkhead);
            m_IsLowerStool = new SelectionChanged(EnableLowerStool);
            m_DecisionTable = new Dictionary<string, SelectionChanged>();
            m_DecisionTable.Add(m_strCorrBHD, m_corrugatedbulkhead);
            m_DecisionTable.Add(m_strLowerStool, m_IsLowerStool);
            SelectedBHD = new List<object>();
            m_m_BHDInformation_PreviousSelectedItems = new List<object>();
            SelectedBHDDHOT = new List<object>();
            m_m_BHDInformationDHOT_PreviousSelectedItems = new List<object>();
            // With no bulkheads in the frame table, the corrugation columns start visible at width
            // 170; the block at the end of Initialize may then reset both from the rows.
            if (m_bulkheadFrametable.BHDInfo.BHCollection.Count == 0)
            {
                DGWidth = 170;
                EnableCorrBHColumns = true;
            }
            // Visibility flags follow the ship type. Bulk carrier is tested first, the DHOT test
            // uses RuleEngineShipType, and the other tests use ShipType.
            if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
            {
                EnableGrid = false;
                EnableBCGridVisiblity = false;
                EnableStiffnerVisiblity = true;
            }
            else if(Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
            {
                    if (m_bulkheadFrametable.BHDFrameType.Value == BHDFrameType.DesignFrame || m_bulkheadFrametable.BHDFrameType.Value == BHDFrameType.Frames)
                    {
                        this.EnableGridVisiblity = true;
                        this.EnableBCGridVisiblity = true;
                        this.EnableStiffnerVisiblity = false;
                    }
                    else
                    {
                        this.EnableGridVisiblity = true;
                        this.EnableBCGridVisiblity = true;
                        this.EnableStiffnerVisiblity = false;
                    }
            }
            else if(Csrs.Common.AppContext.Current.ShipType == ShipType.Tanker)
            {
                    EnableStiffnerVisiblity = true;
                    EnableGrid = true;
            }
            // Non-DHOT ships build BHD rows only for the Stiffener, DesignFrame and Frames frame
            // types. DHOT builds rows from the plain bulkhead list for DesignFrame or Frames, and
            // from the side and centre tank lists for any other frame type.
            if (Csrs.Common.AppContext.Current.RuleEngineShipType != ShipType.DHOT)
            {
                if (m_bulkheadFrametable.BHDFrameType.Value == BHDFrameType.Stiffener
                    || m_bulkheadFrametable.BHDFrameType.Value == BHDFrameType.DesignFrame
                    || m_bulkheadFrametable.BHDFrameType.Value == BHDFrameType.Frames)
                {
                    GenerateBulkHeadInfos();
                }
            }
            else if (m_bulkheadFrametable.BHDFrameType.Value == BHDFrameType.DesignFrame
                  || m_bulkheadFrametable.BHDFrameType.Value == BHDFrameType.Frames)
            {
                GenerateDHOTBulkHeadInfos();
            }
            else
            {
                GenerateDHOTWitLongBulkHeadInfos();
            }
            // A row typed Corrugated shows the corrugation columns and sets the width to 171.5
            // unless the lower stool columns are on. Otherwise both column groups are hidden and
            // the width drops to 98.
            if (BulkheadinformationModel.BHDInfoColl.FirstOrDefault(p => p.TypeOfBulkHead.Value == BulkHeadType.Corrugated) != null)
            {
                EnableCorrBHColumns = true;
                if (!EnableLTColumns)
                {
                    DGWidth = 171.5;
                }
            }
            else
            {
                EnableCorrBHColumns = false;
                EnableLTColumns = false;
                DGWidth = 98;
            }
        }
        #endregion

        #region LostoolInfo Triger Methods
        /// <summary>
        /// The parameter is a list whose first element is the grid's selected items, and the first
        /// selected row supplies the frame number. A multi-row selection, or a single row whose
        /// frame differs from _previousValue, is sent to the sketcher for highlighting; selecting
        /// frame 40 twice in a row highlights once. An empty or non-matching selection clears the
        /// highlights. The elapsed time is logged at low priority in the performance category.
        /// </summary>
        private void TrigerSelectionChangedBHDInfo(object p_objParam)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // Expects a List<object> with at least one element; highlighting happens only when
            // that first element is an ObservableCollection<object>.
            List<object> selectedItems = ((List<Object>)p_objParam);
            var selectedBHDsCollection = selectedItems[0] as ObservableCollection<object>;
            
            if (selectedBHDsCollection != null && selectedBHDsCollection.Count != 0)
            {
                // The first selected item must be a BulkheadInformation, because its frame number
                // is read without a type check.
                BulkheadInformation MenuItem = selectedBHDsCollection[0] as BulkheadInformation;
                m_framenoBHD = MenuItem.FrameNumber.Value;
                // Highlighting applies only to bulk carriers, tankers or the DHOT rule engine, and
                // only when the first selected row has a frame number.
                if (m_framenoBHD != null && (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier || Csrs.Common.AppContext.Current.ShipType == ShipType.Tanker || Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT))
                {
                    // A single row with frame 30 after 30 sends nothing. Frame 31 after 30 sends
                    // one highlight. Three rows send a highlight even if the first row's frame is
                    // unchanged.
                    if (( (selectedBHDsCollection.Count == 1 && MenuItem.FrameNumber.Value != _previousValue)  || selectedBHDsCollection.Count > 1))
                    {
                        GraphicsRegionViewModel.FrameSketcher?.BHDHighlighting(selectedBHDsCollection, null);
                    }

                        // Updated even when no highlight is sent, so selecting the same single
                        // frame again is still skipped.
                        _previousValue = MenuItem.FrameNumber.Value;
                }

            }
            else
            {
                // Reached when the selection is empty or is not an ObservableCollection<object>.
                GraphicsRegionViewModel.FrameSketcher?.ClearBhdHighlition();
            }
            stopwatch.Stop();
            CsrsFrameworkHelper.Log(string.Format("{0} time - {1}", "Basic Data BHD Information Grid to Graphics Loading", stopwatch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
        }
        #endregion

        #region BHDDHOTInfo  Triger Methods
        /// <summary>
        /// Works like the BHD handler but for DHOT rows, which go to the sketcher as its second
        /// argument. It acts only under the DHOT rule engine, and it does not clear highlights on
        /// an empty selection. Because it shares _previousValue with the BHD handler, a single
        /// selection of the frame last selected in either grid is skipped.
        /// </summary>
        private void TrigerSelectionChangedBHDDHOTInfo(object p_objParam)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            List<object> selectedItems = ((List<Object>)p_objParam);
            var selectedBHDsDHOTCollection = selectedItems[0] as ObservableCollection<object>;
            if (selectedBHDsDHOTCollection!=null && selectedBHDsDHOTCollection.Count != 0)
            {
                BHDInformationDHOT MenuItem = selectedBHDsDHOTCollection[0] as BHDInformationDHOT;
                int? DHOTbhdframNo = MenuItem.FrameNumber.Value;
              
                if (DHOTbhdframNo!=null && Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
                {

                    if (((selectedBHDsDHOTCollection.Count == 1 && MenuItem.FrameNumber.Value != _previousValue) || selectedBHDsDHOTCollection.Count > 1))
                    {
                        GraphicsRegionViewModel.FrameSketcher?.BHDHighlighting(null, selectedBHDsDHOTCollection);
                    }
                    _previousValue = MenuItem.FrameNumber.Value;                   
                }
            }

            stopwatch.Stop();
            CsrsFrameworkHelper.Log(string.Format("{0} time - {1}", "Basic Data BHDInfo  Grid to Graphics Loading", stopwatch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
        }
        #endregion

        #region Bulkhead Information and DHOT Generation logic
        /// <summary>
        /// Keeps the BHD rows in step with the bulkhead list. With no rows yet, it builds them all.
        /// With the same count, it refreshes names and frames in place and keeps user inputs. With
        /// a different count, it discards every row and rebuilds, losing the edits. An empty
        /// bulkhead list empties the rows and replaces the collection with a new empty one.
        /// </summary>
        private void GenerateBulkHeadInfos()
        {
            if(m_bulkheadFrametable.BHDInfo.BHCollection.Count != 0)
            {
                if (BulkheadinformationModel.BHDInfoColl.Count == 0)
                {
                    GenerateBHD();
                    return;
                }
                else
                {
                    // Equal counts are taken to mean the same bulkheads in the same order; rows
                    // are matched by index, not by name or frame.
                    if (m_bulkheadFrametable.BHDInfo.BHCollection.Count == BulkheadinformationModel.BHDInfoColl.Count)
                    {
                        UpdateBHFramesBC();
                        return;
                    }
                    else
                    {
                        BulkheadinformationModel.BHDInfoColl.Clear();                        
                        GenerateBHD();
                        return;
                    }
                }
            }
            else
            {
                BulkheadinformationModel.BHDInfoColl.Clear();              
                m_autoGen = true;
                BulkheadinformationModel.BHDInfoColl = new ObservableCollectionExtention<BulkheadInformation>();
                return;                
            }            
           
        }
        /// <summary>
        /// Refreshes each existing row by index from the frame table. It copies the name and frame
        /// number, reapplies the type-based flags on aft peak and collision rows, and gives tanker
        /// rows with zero spacing the configured spacing. It relies on BHDInfoColl having as many
        /// rows as the bulkhead list, which GenerateBulkHeadInfos checks before calling it.
        /// </summary>
        private void UpdateBHFramesBC()
        {
            for (int bulkhdIndx = 0; bulkhdIndx <= m_bulkheadFrametable.BHDInfo.BHCollection.Count()- 1; bulkhdIndx++)
            {
                BulkheadinformationModel.BHDInfoColl[bulkhdIndx].BulkHeadInfo.Value = m_bulkheadFrametable.BHDInfo.BHCollection[bulkhdIndx].BulkheadName.Value;
                BulkheadinformationModel.BHDInfoColl[bulkhdIndx].FrameNumber.Value = Convert.ToInt32(m_bulkheadFrametable.BHDInfo.BHCollection[bulkhdIndx].FrameNumber.Nvalue);
                BulkheadinformationModel.BHDInfoColl[bulkhdIndx].IsCorrugatedBHD.InputType = EnumInputType.Default;

                if (BulkheadinformationModel.BHDInfoColl[bulkhdIndx].TypeOfBulkHead.Value == BulkHeadType.AfterPeak_Tank)
                {
                    BulkheadinformationModel.BHDInfoColl[bulkhdIndx].IsStiffener = false;
                    BulkheadinformationModel.BHDInfoColl[bulkhdIndx].IsDesignFrame = true;
                }
                if (BulkheadinformationModel.BHDInfoColl[bulkhdIndx].TypeOfBulkHead.Value == BulkHeadType.Collision)
                {
                    BulkheadinformationModel.BHDInfoColl[bulkhdIndx].IsDesignFrame = true;
                }
                if (BulkheadinformationModel.BHDInfoColl[bulkhdIndx].Spacing.DoubleValue == 0 && Csrs.Common.AppContext.Current.ShipType == ShipType.Tanker)
                {
                    BulkheadinformationModel.BHDInfoColl[bulkhdIndx].Spacing.Nvalue = Convert.ToDouble(System.Configuration.ConfigurationManager.AppSettings["Spacing"]) * 1000;
                }

                BulkheadinformationModel.BHDInfoColl[bulkhdIndx].FrameNumber.InputType = EnumInputType.Calculated;
                // The values end as they began. Any change handler on these properties sees an off
                // and an on transition for each flag that was set, and this is how the corrugation
                // and lower stool handlers can re-run for rows that were loaded with those flags
                // on.
                if (m_pageLoadFlag == false)
                {
                    bool isBhdCorrMarkedOn = BulkheadinformationModel.BHDInfoColl[bulkhdIndx].IsCorrugatedBHD.Value;
                    bool isBhdLowerStoolMarkedOn = BulkheadinformationModel.BHDInfoColl[bulkhdIndx].IsLowerStool.Value;
                    bool isBhdUpperStoolMarkedOn = BulkheadinformationModel.BHDInfoColl[bulkhdIndx].IsUpperStool.Value;
                    BulkheadinformationModel.BHDInfoColl[bulkhdIndx].IsCorrugatedBHD.Value = false;
                    BulkheadinformationModel.BHDInfoColl[bulkhdIndx].IsLowerStool.Value = false;
                    BulkheadinformationModel.BHDInfoColl[bulkhdIndx].IsUpperStool.Value = false;
                    BulkheadinformationModel.BHDInfoColl[bulkhdIndx].IsCorrugatedBHD.Value = isBhdCorrMarkedOn;
                    BulkheadinformationModel.BHDInfoColl[bulkhdIndx].IsLowerStool.Value = isBhdLowerStoolMarkedOn;
                    BulkheadinformationModel.BHDInfoColl[bulkhdIndx].IsUpperStool.Value = isBhdUpperStoolMarkedOn;
                }

            }
        }
        /// <summary>
        /// Builds one row per bulkhead in list order and types it by position. The first row is aft
        /// peak, the last is collision, the second is engine room, the third is slop tank on
        /// tankers, and all others are cargo and corrugated. Five bulkheads on a tanker give aft
        /// peak, engine room, slop tank, cargo, collision; on a bulk carrier the third becomes
        /// cargo. The last-index test comes before the others, so with two bulkheads the second row
        /// is collision.
        /// </summary>
        private void GenerateBHD()
        {
            BulkheadInformation bhdInfo;
            int allBulkheadsCount = m_bulkheadFrametable.BHDInfo.BHCollection.Count();
            for (int i = 0; i <= m_bulkheadFrametable.BHDInfo.BHCollection.Count() - 1; i++)
            {
                bhdInfo = new BulkheadInformation();
                bhdInfo.BulkHeadInfo.Value = m_bulkheadFrametable.BHDInfo.BHCollection[i].BulkheadName.Value;
                bhdInfo.FrameNumber.Value = Convert.ToInt32(m_bulkheadFrametable.BHDInfo.BHCollection[i].FrameNumber.Nvalue);

                if (i == 0)
                {
                    bhdInfo.TypeOfBulkHead.Value = BulkHeadType.AfterPeak_Tank;
                    bhdInfo.IsStiffener = false;
                    bhdInfo.IsDesignFrame = true;
                }
                else if (i == allBulkheadsCount - 1)
                {
                    bhdInfo.TypeOfBulkHead.Value = BulkHeadType.Collision;
                    bhdInfo.IsDesignFrame = true;
                }
                else if (i == 1)
                {
                    bhdInfo.TypeOfBulkHead.Value = BulkHeadType.EngineRoom;
                }

                else if (i == 2 && Csrs.Common.AppContext.Current.ShipType == ShipType.Tanker)
                {
                    bhdInfo.TypeOfBulkHead.Value = BulkHeadType.SlopTank;
                }
                else
                {
                    bhdInfo.TypeOfBulkHead.Value = BulkHeadType.Cargo_Tank;
                    // Cargo rows start with the corrugated flag set. The final check in Initialize
                    // looks for the Corrugated type, not for this flag.
                    bhdInfo.IsCorrugatedBHD.Value = true;
                    if (Csrs.Common.AppContext.Current.ShipType == ShipType.Tanker)
                    {
                        bhdInfo.Spacing.Nvalue = Convert.ToDouble(System.Configuration.ConfigurationManager.AppSettings["Spacing"]) * 1000;
                    }
                }
                
                // New rows mark the frame number as calculated and the corrugation flag as default
                // input; CorrugatedBulkhead switches the flag to Input when a row is unticked.
                bhdInfo.FrameNumber.InputType = EnumInputType.Calculated;
                bhdInfo.IsCorrugatedBHD.InputType = EnumInputType.Default;
            BulkheadinformationModel.BHDInfoColl.Add(bhdInfo);
            }
        }
           
        /// <summary>
        /// Makes the same three-way choice as the BHD generator, on the DHOT rows. It repeats the
        /// DHOT and frame-type checks that Initialize already made. Unlike the BHD version, it
        /// leaves existing rows untouched when the bulkhead list is empty.
        /// </summary>
        private void GenerateDHOTBulkHeadInfos()
        {
            if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
            {
                if (m_bulkheadFrametable.BHDFrameType.Value == BHDFrameType.DesignFrame ||
                m_bulkheadFrametable.BHDFrameType.Value == BHDFrameType.Frames)
                {

                    if (m_bulkheadFrametable.BHDInfo.BHCollection.Count != 0)
                    {
                        if (BulkheadinformationModel.BhdDHOTInfoColl.Count == 0)
                        {
                            GenerateBHDDHOT();
                            return;
                        }
                        else
                        {
                            if (m_bulkheadFrametable.BHDInfo.BHCollection.Count == BulkheadinformationModel.BhdDHOTInfoColl.Count)
                            {
                                UpdateBHFrameCLBHD();
                                return;
                            }
                            else
                            {
                                BulkheadinformationModel.BhdDHOTInfoColl.Clear();                                
                                GenerateBHDDHOT();
                                return;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Types rows by position like GenerateBHD, with three differences: the third row is slop
        /// tank for any ship type, no row is marked corrugated or given a spacing, and each row
        /// starts with an empty stringer collection. Four bulkheads give aft peak, engine room,
        /// slop tank, collision.
        /// </summary>
        private void GenerateBHDDHOT()
        {
            BHDInformationDHOT DHOTbhdInfo;
            
            int allBulkheadsCount = m_bulkheadFrametable.BHDInfo.BHCollection.Count();
            for (int i = 0; i <= m_bulkheadFrametable.BHDInfo.BHCollection.Count() - 1; i++)
            {
                DHOTbhdInfo = new BHDInformationDHOT();
                DHOTbhdInfo.Stringer = new ObservableCollectionExtention<Stringer>();
                DHOTbhdInfo.BulkHeadName.Value = m_bulkheadFrametable.BHDInfo.BHCollection[i].BulkheadName.Value;
                DHOTbhdInfo.FrameNumber.Value = Convert.ToInt32(m_bulkheadFrametable.BHDInfo.BHCollection[i].FrameNumber.Nvalue);
                if (i == 0)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.AfterPeak_Tank;
                    DHOTbhdInfo.IsDesignFrame = true;
                }
                else if (i == allBulkheadsCount - 1)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.Collision;
                    DHOTbhdInfo.IsDesignFrame = true;
                }
                else if (i == 1)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.EngineRoom;
                }
                else if (i == 2)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.SlopTank;
                }
                else
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.Cargo_Tank;
                }                
                
                DHOTbhdInfo.FrameNumber.InputType = EnumInputType.Calculated;

                BulkheadinformationModel.BhdDHOTInfoColl.Add(DHOTbhdInfo);
                
            }
        }
        /// <summary>
        /// Refreshes the DHOT rows by index. It reasserts the design frame flag on aft peak and
        /// collision rows and then copies the name and frame number; the type, stringer count and
        /// direction entered by the user stay as they are.
        /// </summary>
        private void UpdateBHFrameCLBHD()
        {
            for (int indx = 0; indx <= m_bulkheadFrametable.BHDInfo.BHCollection.Count() - 1; indx++)
            {
                if (BulkheadinformationModel.BhdDHOTInfoColl[indx].TypeOfBulkHead.Value == BulkHeadType.AfterPeak_Tank || BulkheadinformationModel.BhdDHOTInfoColl[indx].TypeOfBulkHead.Value == BulkHeadType.Collision)
                {
                    BulkheadinformationModel.BhdDHOTInfoColl[indx].IsDesignFrame = true;
                }
                BulkheadinformationModel.BhdDHOTInfoColl[indx].BulkHeadName.Value = m_bulkheadFrametable.BHDInfo.BHCollection[indx].BulkheadName.Value;
                BulkheadinformationModel.BhdDHOTInfoColl[indx].FrameNumber.Value = Convert.ToInt32(m_bulkheadFrametable.BHDInfo.BHCollection[indx].FrameNumber.Nvalue);
                BulkheadinformationModel.BhdDHOTInfoColl[indx].FrameNumber.InputType = EnumInputType.Calculated;

            }
        }
        /// <summary>
        /// Makes the same choice for DHOT ships whose frame type is neither DesignFrame nor Frames,
        /// comparing side tank plus centre tank bulkheads with the row count. Three side and four
        /// centre bulkheads with seven rows refresh in place, and with six rows they are rebuilt.
        /// The count here includes bulkheads with no frame number, which the refresh and the
        /// rebuild both leave out. When both lists are empty, the rows stay as they are.
        /// </summary>
        private void GenerateDHOTWitLongBulkHeadInfos()
        {
            if (m_bulkheadFrametable.BHDDHOTInfo.SideTank.BHCollection.Count != 0 || m_bulkheadFrametable.BHDDHOTInfo.CentreTank.BHCollection.Count != 0)
            {
                if (BulkheadinformationModel.BhdDHOTInfoColl.Count == 0)
                {
                    GenerateBHDTNI();
                    return;
                }
                else
                {
                    if (m_bulkheadFrametable.BHDDHOTInfo.SideTank.BHCollection.Count + m_bulkheadFrametable.BHDDHOTInfo.CentreTank.BHCollection.Count == BulkheadinformationModel.BhdDHOTInfoColl.Count)
                    {
                        UpdateBHFrameTNI();
                        return;
                    }
                    else
                    {
                        BulkheadinformationModel.BhdDHOTInfoColl.Clear();                        
                        GenerateBHDTNI();
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Merges the side tank and centre tank bulkheads, drops those with no frame number and
        /// sorts the rest by frame number. It then types rows by their position in that order, as
        /// GenerateBHDDHOT does. Side frames 20 and 60 with centre frames 40 and 80 give the order
        /// 20, 40, 60, 80, typed aft peak, engine room, slop tank, collision.
        /// </summary>
        private void GenerateBHDTNI()
        {
            BHDInformationDHOT DHOTbhdInfo;
            
            List<Bulkhead> lstLong = new List<Bulkhead>();
            List<Bulkhead> lstTransverse = new List<Bulkhead>();
            List<Bulkhead> lstTNI = new List<Bulkhead>();
            lstLong.AddRange(m_bulkheadFrametable.BHDDHOTInfo.SideTank.BHCollection);
            lstTransverse.AddRange(m_bulkheadFrametable.BHDDHOTInfo.CentreTank.BHCollection);
            lstTNI.AddRange(lstLong);
            lstTNI.AddRange(lstTransverse);
            // OrderBy is stable, so bulkheads with equal frame numbers keep the side tank entries
            // ahead of the centre tank entries.
            lstTNI= lstTNI.Where(p => p.FrameNumber.Nvalue.HasValue).OrderBy(p => p.FrameNumber.Nvalue).ToList();

            int allBulkheadsCount = lstTNI.Count();
            for (int i = 0; i <= lstTNI.Count() - 1; i++)
            {
                DHOTbhdInfo = new BHDInformationDHOT();
                DHOTbhdInfo.Stringer = new ObservableCollectionExtention<Stringer>();
                DHOTbhdInfo.BulkHeadName.Value = lstTNI[i].BulkheadName.Value;
                // Copies Value directly, whereas the other generators convert Nvalue with
                // Convert.ToInt32.
                DHOTbhdInfo.FrameNumber.Value = lstTNI[i].FrameNumber.Value;

                if (i == 0)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.AfterPeak_Tank;
                    DHOTbhdInfo.IsDesignFrame = true;
                }
                else if (i == allBulkheadsCount - 1)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.Collision;
                    DHOTbhdInfo.IsDesignFrame = true;
                }
                else if (i == 1)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.EngineRoom;
                }
                else if (i == 2)
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.SlopTank;
                }
                else
                {
                    DHOTbhdInfo.TypeOfBulkHead.Value = BulkHeadType.Cargo_Tank;
                }                
                DHOTbhdInfo.FrameNumber.InputType = EnumInputType.Calculated;

                if(BulkheadinformationModel.BhdDHOTInfoColl.Count > i)
                {
                    if (BulkheadinformationModel.BhdDHOTInfoColl[i].TypeOfBulkHead.Value == BulkHeadType.AfterPeak_Tank || 
                         BulkheadinformationModel.BhdDHOTInfoColl[i].TypeOfBulkHead.Value == BulkHeadType.Collision)
                    {
                        BulkheadinformationModel.BhdDHOTInfoColl[i].StringerCount.Value = null;
                        BulkheadinformationModel.BhdDHOTInfoColl[i].Direction.Value = null;
                    }

                    if (Convert.ToInt32(DHOTbhdInfo.StringerCount.Value) == 0 || BulkheadinformationModel.BhdDHOTInfoColl[i].StringerCount.Value == null)
                    {
                        DHOTbhdInfo.Direction.Value = null;
                    }
                }
                BulkheadinformationModel.BhdDHOTInfoColl.Add(DHOTbhdInfo);
            }
        }
        /// <summary>
        /// Refreshes the DHOT rows by index against the merged, sorted list. It shows every
        /// existing stringer and copies the name and frame number. It clears the stringer count and
        /// direction on aft peak and collision rows, and it clears the direction on any row whose
        /// stringer count is null or converts to zero. A cargo row with two stringers keeps its
        /// direction; one with zero loses it.
        /// </summary>
        private void UpdateBHFrameTNI()
        {
            List<Bulkhead> lstLong = new List<Bulkhead>();
            List<Bulkhead> lstTransverse = new List<Bulkhead>();
            List<Bulkhead> lstTNI = new List<Bulkhead>();
            lstLong.AddRange(m_bulkheadFrametable.BHDDHOTInfo.SideTank.BHCollection);
            lstTransverse.AddRange(m_bulkheadFrametable.BHDDHOTInfo.CentreTank.BHCollection);
            lstTNI.AddRange(lstLong);
            lstTNI.AddRange(lstTransverse);
            lstTNI = lstTNI.Where(p => p.FrameNumber.Nvalue.HasValue).OrderBy(p => p.FrameNumber.Nvalue).ToList();

            for (int indx = 0; indx <= lstTNI.Count() - 1; indx++)
            {
                if (BulkheadinformationModel.BhdDHOTInfoColl[indx].Stringer != null && BulkheadinformationModel.BhdDHOTInfoColl[indx].Stringer.Count > 0)
                {
                    // ToList makes a new list so that ForEach is available; the stringer objects
                    // it holds are the ones that get changed.
                    BulkheadinformationModel.BhdDHOTInfoColl[indx].Stringer.ToList().ForEach(p => { p.IsStringerVisible = "Visible"; });
                }
                    BulkheadinformationModel.BhdDHOTInfoColl[indx].BulkHeadName.Value = lstTNI[indx].BulkheadName.Value;
                BulkheadinformationModel.BhdDHOTInfoColl[indx].FrameNumber.Value = lstTNI[indx].FrameNumber.Value;
                BulkheadinformationModel.BhdDHOTInfoColl[indx].FrameNumber.InputType = EnumInputType.Calculated;

                if (BulkheadinformationModel.BhdDHOTInfoColl[indx].TypeOfBulkHead.Value == BulkHeadType.AfterPeak_Tank ||
                         BulkheadinformationModel.BhdDHOTInfoColl[indx].TypeOfBulkHead.Value == BulkHeadType.Collision)
                {
                    BulkheadinformationModel.BhdDHOTInfoColl[indx].IsDesignFrame = true;
                    BulkheadinformationModel.BhdDHOTInfoColl[indx].StringerCount.Value = null;
                    BulkheadinformationModel.BhdDHOTInfoColl[indx].Direction.Value = null;
                }

                // The continue keeps the direction only when the count is non-null and non-zero;
                // every other case falls through to clear it.
                if (Convert.ToInt32(BulkheadinformationModel.BhdDHOTInfoColl[indx].StringerCount.Value) != 0)
                {
                    if (BulkheadinformationModel.BhdDHOTInfoColl[indx].StringerCount.Value != null)
                    { continue; }
                }
                BulkheadinformationModel.BhdDHOTInfoColl[indx].Direction.Value = null;
            }
        }
        private void SetLocalizeAttributeResourceStringer(string enumFile)
        {
            m_BHDResourceProvider = Container.Resolve<IResourceProvider>();
            m_BHDResourceProvider.Initialize(enumFile);
        }
        /// <summary>
        /// The loop stops one short of Count, so the last entry of DirectionTypeList is left out;
        /// with three directions, only the first two are offered. Each pass reads the property
        /// again.
        /// </summary>
        private void PrepareDirectionListDHOT()
        {
            for (int i = 0; i < this.DirectionTypeList.Count() - 1; i++)
            {
                DHOTDirectionType.Add(this.DirectionTypeList[i]);
            }
        }
        #endregion

        #region LowerStool Validation methods
        /// <summary>
        /// Checks a lower stool row's aft frame number. If no frame in the frame table has that
        /// number, or the number lies forward of the bulkhead's own frame, it shows an error and
        /// clears the field. A bulkhead at frame 50 with aft frame 55 is rejected, and aft frame 45
        /// passes if frame 45 exists. The value is read from the model collection but cleared
        /// through oColBHD, so both must hold the same rows. Frame numbers in the table must be
        /// unique, because SingleOrDefault throws when more than one matches.
        /// </summary>
        private void AftFrameValidation(string displayname, int index)
        {
            string attributeName = BulkheadinformationModel.BHDInfoColl[index].AfterFN.Name;
            string message = displayname + BulkheadinformationModel.BHDInfoColl[index].AfterFN.DisplayValue;
            string sourceFeature = "BulkheadInformationModel";
            if (m_frameTable.FLCollection.SingleOrDefault(p => p.FrameNumber.Value == BulkheadinformationModel.BHDInfoColl[index].AfterFN.Nvalue) == null)
            {
                Container.Resolve<IDialogService>().ShowMessage(sourceFeature, message + " " + CsrsFrameworkHelper.GetErrorMessage("G00018"), MessageBoxButton.OK, MessageBoxImage.Error);
                oColBHD[index].AfterFN.Clear();
                return;
            }

            else if (oColBHD[index].AfterFN.Value > oColBHD[index].FrameNumber.Value)
            {
                Container.Resolve<IDialogService>().ShowMessage(sourceFeature, message + " " + CsrsFrameworkHelper.GetErrorMessage("G0023") + oColBHD[index].FrameNumber.Value, MessageBoxButton.OK, MessageBoxImage.Error);
                oColBHD[index].AfterFN.Clear();
            }
            return;
        }
        /// <summary>
        /// Mirror check for the forward frame: it must exist in the frame table and must not lie
        /// aft of the bulkhead frame. With the bulkhead at 50, forward frame 45 is rejected and the
        /// field is cleared.
        /// </summary>
        private void FwdFrameValidation(string displayname, int index)
        {
            string attributeName = BulkheadinformationModel.BHDInfoColl[index].ForwardFN.Name;
            string message = displayname + BulkheadinformationModel.BHDInfoColl[index].ForwardFN.DisplayValue;
            string sourceFeature = "BulkheadInformationModel";
            if (m_frameTable.FLCollection.SingleOrDefault(p => p.FrameNumber.Value == BulkheadinformationModel.BHDInfoColl[index].ForwardFN.Nvalue) == null)
            {
                Container.Resolve<IDialogService>().ShowMessage(sourceFeature, message + " " + CsrsFrameworkHelper.GetErrorMessage("G00018"), MessageBoxButton.OK, MessageBoxImage.Error);
                oColBHD[index].ForwardFN.Clear();
                return;
            }
            
            else if (oColBHD[index].ForwardFN.Value < oColBHD[index].FrameNumber.Value)
            {
                Container.Resolve<IDialogService>().ShowMessage(sourceFeature, message + " " + CsrsFrameworkHelper.GetErrorMessage("G0024") + oColBHD[index].FrameNumber.Value, MessageBoxButton.OK, MessageBoxImage.Error);
                oColBHD[index].ForwardFN.Clear();
            }
            return;
        }
        #endregion

        #region BHDDHOTInfo_ItemChanged Methods
        /// <summary>
        /// Reacts to edits on DHOT rows. A row that becomes selected becomes the only entry of
        /// SelectedBHDDHOT, which is also stored as the previous selection. A BulkHeadType change
        /// on an aft peak or collision row clears its stringer count and direction. A stringer
        /// count that converts to zero clears the direction.
        /// </summary>
        private void BhdDHOTInfoColl_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            m_IsDhotLowerStool = e.Index;

            // Reads IsSelected from the model's DHOT collection at the event index, so the event
            // index must refer to that collection.
            if (e.PropertyName == "IsSelected" && BulkheadinformationModel.BhdDHOTInfoColl[e.Index].IsSelected)
            {
                SelectedBHDDHOT.Clear();
                if (!SelectedBHDDHOT.Contains(e.Index))
                {

                    SelectedBHDDHOT.Add(e.Index);
                    m_m_BHDInformationDHOT_PreviousSelectedItems = null;
                    // The previous-selection field now refers to the same list object as
                    // SelectedBHDDHOT, so a later change to one shows in the other.
                    m_m_BHDInformationDHOT_PreviousSelectedItems = SelectedBHDDHOT;

                }
            }
            if (e.PropertyName.Equals("TypeOfBulkHead"))
            {
                oColBHD = sender as ObservableCollection<BulkheadInformation>;
                if (oColBHD != null && oColBHD[e.Index] != null)
                {
                    if (oColBHD[e.Index].TypeOfBulkHead.Value == BulkHeadType.Corrugated)
                    {
                        oColBHD[e.Index].IsCorrugatedBHD.Value = true;
                    }
                    else
                    {
                        oColBHD[e.Index].IsCorrugatedBHD.Value = false;
                    }
                }
            }
            if (e.PropertyName.Equals("BulkHeadType"))
            {
                oColBHDDHOT = sender as ObservableCollection<BHDInformationDHOT>;
                if (oColBHDDHOT[e.Index].TypeOfBulkHead.Value == BulkHeadType.AfterPeak_Tank || oColBHDDHOT[e.Index].TypeOfBulkHead.Value == BulkHeadType.Collision)
                {
                    oColBHDDHOT[e.Index].StringerCount.Value = null;
                    oColBHDDHOT[e.Index].Direction.Value = null;
                }
            }
            // Convert.ToInt32 turns a null count into 0, so clearing the stringer count also
            // clears the direction.
            if (e.PropertyName.Equals("StringerCount"))
            {
                oColBHDDHOT = sender as ObservableCollection<BHDInformationDHOT>;
                if (oColBHDDHOT != null && oColBHDDHOT[e.Index] != null)
                {
                    if (Convert.ToInt32(oColBHDDHOT[e.Index].StringerCount.Value) == 0)
                    {
                        oColBHDDHOT[e.Index].Direction.Value = null;
                    }
                }
            }

        }
        #endregion

        #region m_BHDInformations_ItemChanged Methods
        /// <summary>
        /// Central handler for BHD row edits, run in this order. First it dispatches
        /// IsCorrugatedBHD and IsLowerStool edits through the decision table. Next it ties the
        /// corrugated flag to the type and defaults the tanker cargo spacing. Then, for bulk
        /// carriers or tankers after page load, it redraws stools. Last it tracks the selected row.
        /// Setting IsCorrugatedBHD here can, if that property raises change events, re-enter this
        /// handler through CorrugatedBulkhead.
        /// </summary>
        private void BHDInfoColl_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (m_DecisionTable.ContainsKey(e.PropertyName))
            {
                // oColBHD must be set before dispatching, because both table handlers index into
                // it.
                oColBHD = sender as ObservableCollection<BulkheadInformation>;
                m_DecisionTable[e.PropertyName](e.Index);
            }

            if (e.PropertyName.Equals("TypeOfBulkHead"))
            {
                oColBHD = sender as ObservableCollection<BulkheadInformation>;
                if (oColBHD != null && oColBHD[e.Index] != null)
                {
                    // Cargo rows are forced corrugated and every other type is forced
                    // uncorrugated, which overrides the user's tick each time the type changes.
                    if (oColBHD[e.Index].TypeOfBulkHead.Value == BulkHeadType.Cargo_Tank)
                    {
                        oColBHD[e.Index].IsCorrugatedBHD.Value = true;
                        if (Csrs.Common.AppContext.Current.ShipType == ShipType.Tanker &&  oColBHD[e.Index].Spacing.DoubleValue == 0)
                        {
                            oColBHD[e.Index].Spacing.Nvalue = Convert.ToDouble(System.Configuration.ConfigurationManager.AppSettings["Spacing"]) * 1000;
                        }
                    }
                    else
                    {
                        oColBHD[e.Index].IsCorrugatedBHD.Value = false;
                    }
                }
            }

            if (e.PropertyName != "IsSelected")
            {
                if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier || Csrs.Common.AppContext.Current.ShipType == ShipType.Tanker)
                {
                    // Stool redraws are skipped until the page-load flag is set.
                    if (m_pageLoadFlag)
                    {
                        bool isCorrBHD = false;
                        bool isrecalDirection = false;
                        // An edit to any of these geometry fields marks the stool for a redraw by
                        // direction.
                        if (e.PropertyName == m_strCorrDepth || e.PropertyName == m_strLowerStool || e.PropertyName == m_strAfterFN || e.PropertyName == m_strForwardFN || e.PropertyName == m_strAftH || e.PropertyName == m_strFwdH || e.PropertyName == m_strCorrDirection)
                        {
                            isrecalDirection = true;
                        }

                        // A row counts as a complete corrugated stool only when its spacing is
                        // set, it is corrugated with a lower stool, and the aft frame, forward
                        // frame, aft height and forward height all have values.
                        if (BulkheadinformationModel.BHDInfoColl[e.Index].Spacing.Nvalue.HasValue && BulkheadinformationModel.BHDInfoColl[e.Index].IsCorrugatedBHD.Value && BulkheadinformationModel.BHDInfoColl[e.Index].IsLowerStool.Value)
                        {
                            if(BulkheadinformationModel.BHDInfoColl[e.Index].AfterFN.Nvalue.HasValue)
                            {
                                if(BulkheadinformationModel.BHDInfoColl[e.Index].ForwardFN.Nvalue.HasValue)
                                {
                                    if(BulkheadinformationModel.BHDInfoColl[e.Index].AfterHeight.Nvalue.HasValue)
                                    {
                                        if(BulkheadinformationModel.BHDInfoColl[e.Index].ForwardHeight.Nvalue.HasValue)
                                        {
                                            isCorrBHD = true;
                                        }
                                    }
                                }
                            }
                        }

                        // A complete stool with a geometry edit is drawn with the CorrDirection
                        // name. An incomplete stool is drawn with the AfterFN name after any edit
                        // that is not a selection. A complete stool with any other edit, such as a
                        // spacing change, draws nothing.
                        if (isCorrBHD && isrecalDirection)
                        {
                            GraphicsRegionViewModel.FrameSketcher?.DrawStool(e.Index, m_strCorrDirection);
                            GraphicsRegionViewModel.FrameSketcher?.RefreshBHDProfile();
                        }
                        else if (!isCorrBHD)
                        {
                            GraphicsRegionViewModel.FrameSketcher?.DrawStool(e.Index, m_strAfterFN);
                            GraphicsRegionViewModel.FrameSketcher?.RefreshBHDProfile();
                        }
                    }
                }              
            }
            // Tracks the selected BHD row as a single entry, the same way the DHOT handler does.
            if (e.PropertyName == "IsSelected" && BulkheadinformationModel.BHDInfoColl[e.Index].IsSelected)
            {
                SelectedBHD.Clear();
                if (!SelectedBHD.Contains(e.Index))
                {
                    SelectedBHD.Add(e.Index);
                    m_m_BHDInformation_PreviousSelectedItems = null;
                    m_m_BHDInformation_PreviousSelectedItems = SelectedBHD;
                }

            }
        }
        #endregion

        #region Corrugation Logic
        /// <summary>
        /// Runs through the decision table after an IsCorrugatedBHD edit and needs oColBHD set. If
        /// any row is corrugated, it shows the corrugation columns and widens the grid to 171.5
        /// unless the lower stool columns are on; if none is, it hides both column groups at width
        /// 98. For the edited row, ticking sets the flag's input type to Default, and unticking
        /// clears both stool flags and sets the input type to Input.
        /// </summary>
        public void CorrugatedBulkhead(int index)
        {
            if (oColBHD.FirstOrDefault(p => p.IsCorrugatedBHD.Value) != null)
            {
                EnableCorrBHColumns = true;
                if (!EnableLTColumns)
                {
                    DGWidth = 171.5;
                }
            }
            else
            {
                EnableCorrBHColumns = false;
                EnableLTColumns = false;
                DGWidth = 98;
            }
            if (oColBHD[index].IsCorrugatedBHD.Value)
            {
                oColBHD[index].IsCorrugatedBHD.InputType = EnumInputType.Default;
                return;
            }
            // Clearing the lower stool flag can raise an IsLowerStool change, which then
            // dispatches EnableLowerStool for the same row.
            oColBHD[index].IsLowerStool.Value = false;
            oColBHD[index].IsUpperStool.Value = false;
            oColBHD[index].IsCorrugatedBHD.InputType = EnumInputType.Input;
            return;
        }
        #endregion
        #region Lowerstool Logic
        /// <summary>
        /// Runs after an IsLowerStool edit. If any row has a lower stool, it shows the stool
        /// columns, hides the offsets and sets width 270; otherwise it restores the offsets at
        /// width 171.5. When the edited row is ticked and has an aft or forward frame, both frame
        /// checks run with a message prefix that names the bulkhead.
        /// </summary>
        public void EnableLowerStool(int index)
        {
            if (oColBHD.FirstOrDefault(p => p.IsLowerStool.Value) != null)
            {
                EnableOffsetVisiblity = false;
                EnableLTColumns = true;
                DGWidth = 270;
            }
            else
            {
                EnableOffsetVisiblity = true;
                EnableLTColumns = false;
                DGWidth = 171.5;
            }
            if (oColBHD[index].IsLowerStool.Value)
            {
                if (oColBHD[index].ForwardFN.HasValue || oColBHD[index].AfterFN.HasValue)
                {
                    string message = "Bulkhead Information :" + BulkheadinformationModel.BHDInfoColl[index].BulkHeadInfo.Value + "-";
                    this.AftFrameValidation(message, index);
                    this.FwdFrameValidation(message, index);
                }
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// Paste guard for the grid cells. A pasted Direction value must match a display string in
        /// DHOTDirectionType, and a pasted CorrDirection value must match one in DirectionTypeList;
        /// otherwise the paste action becomes CancelAndContinue. The comparison is exact and
        /// case-sensitive, so pasting the text of the last direction into Direction is cancelled.
        /// Pastes into other properties pass unchanged. The parameter must be a
        /// CsrsCellValuePastingArgs, and the new value must not be null for these two properties.
        /// </summary>
        private void OnCellValueBHD(object param)
        {
            var _canValuePasteBHD = param as CsrsCellValuePastingArgs;

            if (_canValuePasteBHD.PropertyName == "Direction" && DHOTDirectionType != null && DHOTDirectionType.Where(p => p.Value == _canValuePasteBHD.NewValue.ToString()).Count() == 0)
            {
                _canValuePasteBHD.PastingAction = CellValuePastingEnum.CancelAndContinue;
            }
            if (_canValuePasteBHD.PropertyName == m_strCorrDirection && DirectionTypeList != null && DirectionTypeList.Where(p => p.Value == _canValuePasteBHD.NewValue.ToString()).Count() == 0)
            {
                _canValuePasteBHD.PastingAction = CellValuePastingEnum.CancelAndContinue;
            }
        }
        #endregion
        #region Logging Methods
        /// <summary>
        /// Gives the base view model the model type's name, which here is BulkheadInformationModel.
        /// </summary>
        protected override string Model
        {
            get { return typeof(BulkheadInformationModel).Name; }
        }
        #endregion
        #region Overrides to save and restore changes for FIO/NFIO Ability
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }

        /// <summary>
        /// Navigation to a view with no workflow position, or to one earlier in the workflow than
        /// this model, is allowed at once without the base checks. Otherwise the base confirmation
        /// runs, and if the screen is not dirty afterwards the BulkheadInformation dirty mark is
        /// removed. With this model at position 5, a target at 3 passes at once and a target at 7
        /// goes through the base. If this model has no position, the comparison is false, so the
        /// base path runs.
        /// </summary>
        public override void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            int? index = CsrsManageDependency.GetWorkflowByView(navigationContext.Uri.OriginalString);
            int? currentIndex = CsrsManageDependency.GetWorkflowByModel(this.BulkheadinformationModel.GetType().Name);
            if (!index.HasValue || index < currentIndex)
            {
                continuationCallback(true);
                return;
            }
            base.ConfirmNavigationRequest(navigationContext, continuationCallback);
            if (!IsDirty)
            {
                CsrsManageDependency.RemoveDirty("BulkheadInformation");
        }
        }
        #endregion

        #region Localization
        /// <summary>
        /// Looks up a localized string by key. Without the provider set up in Initialize, it
        /// returns an empty string. Get must return non-null for a known key, because ToString is
        /// called on its result.
        /// </summary>
        public string GetLocalizeAttributeDescriptionStringer(string key)
        {
            if (m_BHDResourceProvider != null)
            {
                return m_BHDResourceProvider.Get(key).ToString();
            }
            return string.Empty;
        }
        #endregion

        #region Property Changed
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this class's own PropertyChanged event; a binding refreshes only if the name
        /// given matches the bound property name.
        /// </summary>
        public virtual void NotifyPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion

        /// <summary>The task opens the screen: the weight and buoyancy check of its table (false: no load screen).</summary>
        public void CheckIfWeightBuoyancySaveIsRequired(bool isLoadScreen)
        {
            // Passes the model type's name to the two-argument overload.
            CheckIfWeightBuoyancySaveIsRequired(isLoadScreen, "BulkheadInformationModel");
        }
    }
}
