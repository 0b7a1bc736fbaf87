using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Members of the bulkhead frame table view model that its pieces, its views and the task view
    /// model call and no piece declares: the construction, the project's bulkhead frame table
    /// (004's BulkheadFrameTableModel: the holds and the bulkheads bounding them, and the centre
    /// tank table of a double hull oil tanker), the hold count that generates the rows, the hold
    /// rows filled to that count, and the hold frames taken from the bulkhead frames entered.
    /// </summary>
    public partial class BulkHeadFrameTableViewModel
    {
        /// <summary>
        /// The hold count before the last change; the bulkheads are generated again when it
        /// differs.
        /// </summary>
        private int m_previousCargoHoldCount;

        public BulkHeadFrameTableViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer container)
            : base(regionManager, eventAggregator, container)
        {
        }

        private static BulkheadFrameTableModel FrameTable
        {
            get { return BulkheadFrameTableModel.Instance; }
        }

        /// <summary>The project's bulkhead frame table and compartments, as the navigation piece names them.</summary>
        private BulkheadFrameTableModel BulkHeadFrameTableModel => FrameTable;
        private CompartmentInformationModel m_compartmentInformationModelSet;
        private CompartmentInformationModel m_compartmentInformaationModel
        {
            get { return m_compartmentInformationModelSet ?? CompartmentInformationModel.Instance; }
            set { m_compartmentInformationModelSet = value; }
        }

        /// <summary>The confirmation the view shows when the screen asks one.</summary>
        public object InteractionObject { get; set; } = new Microsoft.Practices.Prism.Interactivity.InteractionRequest.InteractionRequest<Microsoft.Practices.Prism.Interactivity.InteractionRequest.Confirmation>();

        /// <summary>0 while no cell of the tables is being edited.</summary>
        private int EditModeFlag = 0;

        /// <summary>Set when the holds (of the main table, or of the double hull tables) changed since their frames were last copied to the compartments.</summary>
        private bool m_collModification, m_collModificationDHOT;

        /// <summary>The view the screen left collapsed when it was left.</summary>
        public string CollapsedView { get; private set; }

        private void ShowCollapsed(string viewName, object parameter) => CollapsedView = viewName;

        private void BulkHeadFrameTableViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => m_collModification = true;

        private void BulkHeadCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e) => m_collModification = true;

        private void BulkHeadDHOTCTCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e) => m_collModificationDHOT = true;

        private void BulkHeadDHOTCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e) => m_collModificationDHOT = true;

        /// <summary>
        /// Number of cargo holds (tanks). Changing it generates the hold rows and the bulkheads
        /// bounding them for the ship type.
        /// </summary>
        public int CargoHoldCount
        {
            get { return FrameTable.BHDInfo.CargoHoldCount.Value; }
            set
            {
                m_previousCargoHoldCount = CargoHoldCount;
                FrameTable.BHDInfo.CargoHoldCount.Value = value;
                LoadBulkHeadShipTypes();
                RaisePropertyChanged("CargoHoldCount");
            }
        }

        public ObservableCollectionExtention<Bulkhead> BulkheadCollection
        {
            get { return FrameTable.BHDInfo.BHCollection; }
        }

        public ObservableCollectionExtention<CargoHold> CargoHoldCollection
        {
            get { return FrameTable.BHDInfo.CHCollection; }
        }

        public ObservableCollectionExtention<Bulkhead> CentreTankBulkheadCollection
        {
            get { return FrameTable.BHDDHOTInfo.CentreTank.BHCollection; }
        }

        public ObservableCollectionExtention<CargoHold> CentreTankCargoHoldCollection
        {
            get { return FrameTable.BHDDHOTInfo.CentreTank.CHCollection; }
        }

        /// <summary>
        /// Gives the project's bulkhead frame table its tables, and copies the bulkhead frames to
        /// the holds they bound whenever a bulkhead frame is entered.
        /// </summary>
        public override void LoadView()
        {
            BulkheadFrameTableModel table = FrameTable;
            table.BHDInfo = table.BHDInfo ?? new BHDFrameTable();
            table.BHDDHOTInfo = table.BHDDHOTInfo ?? new BHDFrameTableDHOT();
            table.BHDDHOTInfo.CentreTank = table.BHDDHOTInfo.CentreTank ?? new BHDFrameTable();
            table.BHDDHOTInfo.SideTank = table.BHDDHOTInfo.SideTank ?? new BHDFrameTable();
            foreach (BHDFrameTable holds in new[] { table.BHDInfo, table.BHDDHOTInfo.CentreTank, table.BHDDHOTInfo.SideTank })
            {
                holds.CHCollection = holds.CHCollection ?? new ObservableCollectionExtention<CargoHold>();
                holds.BHCollection = holds.BHCollection ?? new ObservableCollectionExtention<Bulkhead>();
            }
            m_previousCargoHoldCount = CargoHoldCount;
            m_warning = GetLocalizedText("warning");
            m_dialogforgrid = GetLocalizedText("dialogbox");
            m_dialogforRB = GetLocalizedText("radiodialog");
            BulkheadCollection.ItemChanged += (sender, e) =>
            {
                if (e.PropertyName != "FrameNumber")
                {
                    return;
                }
                if (AppContext.Current.RuleEngineShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.DHOT)
                {
                    LoadCargoFrameNumbersDHOT();
                }
                else
                {
                    LoadCargoFrameNumbersDHOTCT();
                }
            };
            base.LoadView();
        }

        private string GetLocalizedText(string key)
        {
            return CsrsFrameworkHelper.GetLocalizedDescription(key, "Csrs.Resources.BulkHeadFrameTable");
        }

        private string GetLocalizedString(string key) => GetLocalizedText(key);

        /// <summary>The names the hold-list piece gives the rows: "Cargo Tank " or "Cargo Hold " and the number, with the
        /// sides the row stands for (port and starboard, or port, starboard and centre).</summary>
        private string m_nameForCargoTypeSet;
        private string m_NameforCargoType
        {
            get { return m_nameForCargoTypeSet ?? (CommonModuleData.GetInstance().ShipType == ShipType.Tanker ? "Cargo Tank " : "Cargo Hold "); }
            set { m_nameForCargoTypeSet = value; }
        }
        private string m_PandS = " (P&S)";
        private string m_PSC = " (P/S/C)";

        /// <summary>A hold row of the given name and number.</summary>
        private static CargoHold CreateChildBHT(string name, int number)
        {
            var hold = new CargoHold();
            hold.HoldId.Value = number.ToString();
            hold.CargoID.Value = number;
            hold.CargoName.Value = name;
            return hold;
        }

        /// <summary>The rows the fore and aft double hull tables (B: the side tanks', C: the centre tanks') hold.</summary>
        private int GetForeAftDoubleHullofBLength() => GetDataModel().DoubleHull._cargoHoldsCollectionB._cargoHolds.Count;

        private int GetForeAftDoubleHullofCLength() => GetDataModel().DoubleHull._cargoHoldsCollectionC._cargoHolds.Count;

        /// <summary>
        /// The bulkhead frame table as the hold-list piece reads it: the main table's holds with the hold count (now and
        /// before its last change), the double hull tables and the table's frame type.
        /// </summary>
        private BulkheadTableData GetDataModel()
        {
            BulkheadFrameTableModel table = FrameTable;
            return new BulkheadTableData
            {
                _cargoHoldsCollection = new HoldTable(table.BHDInfo?.CHCollection, CargoHoldCount, m_previousCargoHoldCount),
                DoubleHull = new DoubleHullTables
                {
                    _cargoHoldsCollectionB = HoldTable.Of(table.BHDDHOTInfo?.SideTank?.CHCollection),
                    _cargoHoldsCollectionC = HoldTable.Of(table.BHDDHOTInfo?.CentreTank?.CHCollection)
                },
                UiData = new BulkheadTableUi { DHFrameType = table.BHDFrameType.Value }
            };
        }

        private sealed class BulkheadTableData
        {
            public HoldTable _cargoHoldsCollection;
            public DoubleHullTables DoubleHull;
            public BulkheadTableUi UiData;
        }

        private sealed class DoubleHullTables
        {
            public HoldTable _cargoHoldsCollectionB;
            public HoldTable _cargoHoldsCollectionC;
        }

        private sealed class BulkheadTableUi
        {
            public BHDFrameType DHFrameType;
        }

        private sealed class HoldTable
        {
            public HoldTable(System.Collections.Generic.IList<CargoHold> holds, int count, int previousCount)
            {
                _cargoHolds = holds ?? new System.Collections.Generic.List<CargoHold>();
                Settings = new HoldCount { NoOfItems = count, PreviousNoOfItems = previousCount };
            }

            /// <summary>A table whose count is the rows it holds.</summary>
            public static HoldTable Of(System.Collections.Generic.IList<CargoHold> holds) => new HoldTable(holds, holds?.Count ?? 0, holds?.Count ?? 0);

            public System.Collections.Generic.IList<CargoHold> _cargoHolds;
            public HoldCount Settings;
        }

        private sealed class HoldCount
        {
            public int NoOfItems;
            public int PreviousNoOfItems;
        }

        /// <summary>
        /// Gives the ship one hold row for each hold of the count, numbered from 1.
        /// </summary>
        private void FillCargoHolds()
        {
            while (CargoHoldCollection.Count > CargoHoldCount)
            {
                CargoHoldCollection.RemoveAt(CargoHoldCollection.Count - 1);
            }
            while (CargoHoldCollection.Count < CargoHoldCount)
            {
                var hold = new CargoHold();
                hold.HoldId.Value = (CargoHoldCollection.Count + 1).ToString();
                CargoHoldCollection.Add(hold);
            }
        }

        /// <summary>
        /// Builds the hold rows afresh.
        /// </summary>
        private void ReloadCargoHolds()
        {
            CargoHoldCollection.Clear();
            FillCargoHolds();
        }

        /// <summary>The texts of the question asked before the rows of a changed count are generated again.</summary>
        private string m_warning, m_dialogforgrid, m_dialogforRB;

        private IDialogService m_dialogService => CommonServiceLocator.ServiceLocator.Current.GetInstance<IDialogService>();

        /// <summary>The count warnings' names: the project's bulkhead frame table, the ship, and the number of centre tanks.</summary>
        private static BulkheadFrameTableModel BulkHeadContext => FrameTable;
        private static AppContext CurrentVessel => AppContext.Current;
        public int CentreTank => FrameTable.BHDDHOTInfo?.CentreTank?.CargoHoldCount.Value ?? 0;

        /// <summary>The status bar's generate button: the rows of the tables are generated for their counts.</summary>
        private void SendClickRBInStatusBar() => LoadBulkHeadShipTypes();

        /// <summary>The generated bulkheads' frames count as calculated again (not as entered).</summary>
        private void SwitchToCalculatedMode()
        {
            BulkheadFrameTableModel table = FrameTable;
            foreach (BHDFrameTable rows in new[] { table.BHDInfo, table.BHDDHOTInfo?.CentreTank, table.BHDDHOTInfo?.SideTank })
            {
                foreach (Bulkhead bulkhead in rows?.BHCollection ?? Enumerable.Empty<Bulkhead>())
                {
                    bulkhead.FrameNumber.InputType = EnumInputType.Calculated;
                }
            }
        }

        /// <summary>The counts now are the ones the next change compares with; and the tables have changes not yet copied on.</summary>
        private void UpdateCargoHoldState()
        {
            m_previousCargoHoldCount = CargoHoldCount;
            FrameTable.BHDInfo.CargoHoldCount.CommitChanges();
        }

        private void UpdateCentreTankState() => FrameTable.BHDDHOTInfo?.CentreTank?.CargoHoldCount.CommitChanges();
        private void UpdateCargoHoldUnsavedState() => m_collModification = true;
        private void UpdateCentreTankUnsavedState() => m_collModificationDHOT = true;

        /// <summary>The grids' side of the tables: they show the tables again, and an edit in progress ends.</summary>
        private UIDataEntryForms UIDataEntry => new UIDataEntryForms(this);

        private sealed class UIDataEntryForms
        {
            private readonly BulkHeadFrameTableViewModel m_owner;

            public UIDataEntryForms(BulkHeadFrameTableViewModel owner)
            {
                m_owner = owner;
            }

            public void RefreshBulkHeadTables()
            {
                foreach (string name in new[] { "CargoHoldCount", "BulkheadCollection", "CargoHoldCollection", "CentreTankBulkheadCollection", "CentreTankCargoHoldCollection", "CentreTank" })
                {
                    m_owner.NotifyPropertyChanged(name);
                }
            }

            public void SendFocusToViewModel() => m_owner.EditModeFlag = 0;
        }

        /// <summary>Rows of a table cleared, so that they are generated afresh for its count.</summary>
        private sealed class BulkHeadTableState
        {
            public static BulkHeadTableState Instance { get; } = new BulkHeadTableState();

            public void ResetCentreTank() => Reset(FrameTable.BHDDHOTInfo?.CentreTank);
            public void ResetSideTank() => Reset(FrameTable.BHDDHOTInfo?.SideTank);
            public void ResetCargoHold() => FrameTable.BHDInfo?.CHCollection?.Clear();
            public void ResetBulkHeadGrid() => FrameTable.BHDInfo?.BHCollection?.Clear();

            private static void Reset(BHDFrameTable table)
            {
                table?.BHCollection?.Clear();
                table?.CHCollection?.Clear();
            }
        }

        /// <summary>The name the centre tank rows of a double hull oil tanker carry after their number.</summary>
        private string m_CentreTank = " (C)";

        /// <summary>The hold-list piece's names: the centre tank table's holds and bulkheads, and the table's frame type.</summary>
        private static class BasicDataHelper
        {
            public static ObservableCollectionExtention<CargoHold> ObservableCargoCollection => FrameTable.BHDDHOTInfo.CentreTank.CHCollection;
            public static ObservableCollectionExtention<Bulkhead> BHDCollection => FrameTable.BHDDHOTInfo.CentreTank.BHCollection;
            public static BHDFrameType SelectedBHDFrameType => FrameTable.BHDFrameType.Value;
        }

        /// <summary>The one service of a kind (IoCSingletonList&lt;BasicDataModuleService&gt;.Instance).</summary>
        private static class IoCSingletonList<T> where T : new()
        {
            public static T Instance { get; } = new T();
        }

        /// <summary>The basic data steps on the bulkhead tables: a new hold row, and the rows of a grid checked again.</summary>
        private sealed class BasicDataModuleService
        {
            public BasicDataModuleService BasicDataService => this;

            public CargoHold CreateCargoHold() => new CargoHold();

            public void UpdateValidationForTankerGrid(ObservableCollectionExtention<Bulkhead> bulkheads)
            {
                foreach (Bulkhead bulkhead in bulkheads)
                {
                    bulkhead.ValidateData();
                }
            }
        }

        /// <summary>The hold list's grid: it sizes its columns to the rows again, and the centre tank holds take their frames.</summary>
        private ElementSteps ElementHelper => new ElementSteps(this);

        private sealed class ElementSteps
        {
            private readonly BulkHeadFrameTableViewModel m_owner;

            public ElementSteps(BulkHeadFrameTableViewModel owner)
            {
                m_owner = owner;
            }

            public void CalculateWidthForCargoCollection() => m_owner.NotifyPropertyChanged("CentreTankCargoHoldCollection");

            public void GetCenterTank() => m_owner.LoadCargoFrameNumbersDHOT();
        }

        /// <summary>The screen's validation messages (ValidationHelper.Instance.ValidationList).</summary>
        private ValidationLists ValidationHelper => new ValidationLists(this);

        private sealed class ValidationLists
        {
            private readonly BulkHeadFrameTableViewModel m_owner;

            public ValidationLists(BulkHeadFrameTableViewModel owner)
            {
                m_owner = owner;
            }

            public ValidationLists Instance => this;

            public System.Collections.ObjectModel.ObservableCollection<Csrs.Common.Validation.CsrsValidationError> ValidationList => m_owner.UIValidationErrorMessages;
        }

        /// <summary>A hold's frames: its aft (start) and forward (end) frames, and the frame at its middle.</summary>
        private static class CargoHoldExtension
        {
            public static int? GetAFT(CargoHold hold) => hold.StartFrame.Value;
            public static int? GetFWD(CargoHold hold) => hold.EndFrame.Value;
            public static int? GetLCG(CargoHold hold) => (hold.StartFrame.Value + hold.EndFrame.Value) / 2;
        }

        /// <summary>
        /// The grids' selection loaded into the drawing: the bulkheads standing from a selected hold's aft frame to its
        /// forward one (or the selected bulkheads) fill the list, and the hold (or the bulkheads) is highlighted.
        /// </summary>
        private static class LoadBulkHeadFrameTable
        {
            public static void LoadTankerGrids(ObservableCollectionExtention<Bulkhead> bulkheads, int? lcg, int? fwd, int start, ObservableCollection<object> selection) =>
                LoadHold(bulkheads, fwd, start, selection, (sketcher, hold) => sketcher.BHDCargoHighlightingCenter(start, fwd, hold, selection));

            public static void LoadBulkCarrierGrids(ObservableCollectionExtention<Bulkhead> bulkheads, int? lcg, int? fwd, int start, ObservableCollection<object> selection) =>
                LoadHold(bulkheads, fwd, start, selection, (sketcher, hold) => sketcher.BHDCargoHighlighting(start, fwd, hold, selection));

            public static void LoadBulkCarrierCenterFrameGrids(ObservableCollectionExtention<Bulkhead> bulkheads, int? lcg, int? fwd, int start, ObservableCollection<object> selection) =>
                LoadHold(bulkheads, fwd, start, selection, (sketcher, hold) => sketcher.BHDCargoHighlightingCenter(start, fwd, hold, selection));

            public static void LoadBulkCarrierSideFrameGrids(ObservableCollectionExtention<Bulkhead> bulkheads, int? lcg, int? fwd, int start, ObservableCollection<object> selection) =>
                LoadHold(bulkheads, fwd, start, selection, (sketcher, hold) => sketcher.BHDCargoHighlightingSide(start, fwd, hold, selection));

            public static void LoadBulkHeadGrids(ObservableCollectionExtention<Bulkhead> bulkheads, ObservableCollection<object> selection)
            {
                bulkheads.Clear();
                foreach (Bulkhead bulkhead in selection.OfType<Bulkhead>())
                {
                    bulkheads.Add(bulkhead);
                }
                GraphicsRegionViewModel.FrameSketcher?.BHDlineHighlighting(selection);
            }

            public static void ClearBulkHeadGraphics(ObservableCollectionExtention<Bulkhead> bulkheads)
            {
                GraphicsRegionViewModel.FrameSketcher?.ClearBhdHighlition();
                GraphicsRegionViewModel.FrameSketcher?.ClearCargoSpaceHighlition();
            }

            private static void LoadHold(ObservableCollectionExtention<Bulkhead> bulkheads, int? fwd, int start, ObservableCollection<object> selection,
                System.Action<Csrs.Modeler.IFrameSketcher, int> highlight)
            {
                bulkheads.Clear();
                foreach (Bulkhead bulkhead in FrameTable.BHDInfo?.BHCollection ?? new ObservableCollectionExtention<Bulkhead>())
                {
                    if (bulkhead.FrameNumber.Nvalue >= start - 1 && bulkhead.FrameNumber.Nvalue <= fwd)
                    {
                        bulkheads.Add(bulkhead);
                    }
                }
                if (GraphicsRegionViewModel.FrameSketcher != null)
                {
                    highlight(GraphicsRegionViewModel.FrameSketcher, (selection[0] as CargoHold)?.CargoID.Value ?? 0);
                }
            }

        }

        /// <summary>The program's log, under the name the grid-to-drawing timings are written by.</summary>
        private sealed class StagingLogService
        {
            public void LogPerformance(string message, EnumCategory category, EnumPriority priority) => Logger.GetInstance().Log(message, category, priority);
        }

        /// <summary>The task opens the screen: the weight and buoyancy check of its table (false: no load screen).</summary>
        public void CheckIfWeightBuoyancySaveIsRequired(bool isLoadScreen)
        {
            CheckIfWeightBuoyancySaveIsRequired(isLoadScreen, "BulkheadFrameTableModel");
        }
    }
}
