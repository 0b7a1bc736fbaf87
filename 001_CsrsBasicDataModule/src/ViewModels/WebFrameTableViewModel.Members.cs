using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Members of the web frame table view model that its pieces call and none declares: the web
    /// frame spacing rows of each zone (the project's WebFrameTableModel), the handlers their
    /// edits go to, and the web frame locations worked out (FrameSpaceCalculationInfo) once a
    /// zone's rows are complete.
    /// </summary>
    public partial class WebFrameTableViewModel
    {
        /// <summary>
        /// Header of the tab the view shows.
        /// </summary>
        public string m_strCurrntTab;

        /// <summary>
        /// True while a row edit is handled: the handlers check the rows, and a check that shows
        /// an error notifies the row's value again, which is no new edit.
        /// </summary>
        private bool m_handlingRowEdit;

        /// <summary>
        /// The zones of the web frame table, one tab and one spacing table each.
        /// </summary>
        private static readonly FrameType[] Zones =
        {
            FrameType.Floor, FrameType.Hopper, FrameType.SideShell, FrameType.TopSide, FrameType.SideTransverse,
            FrameType.DeckTransverse, FrameType.DuctKeel, FrameType.LowerStool, FrameType.UpperStool,
            FrameType.AftForeDeck, FrameType.AftForeSide
        };

        /// <summary>The grid command running on the aft/fore side spacing tab ("Paste", "Insert" ...), as the view sets it.</summary>
        public string Webframespacingtabselectedindex { get; set; }

        /// <summary>The spacing rows of the aft and fore side zone.</summary>
        private ObservableCollectionExtention<WebFrameSpacing> WebFrameSpacings => ZoneRows(FrameType.AftForeSide);

        /// <summary>The spacing rows of a zone (null before the table has them).</summary>
        private ObservableCollectionExtention<WebFrameSpacing> ZoneRows(FrameType zone) =>
            m_webFrameTableModel?.WebFSCollection != null && m_webFrameTableModel.WebFSCollection.ContainsKey(zone) ? m_webFrameTableModel.WebFSCollection[zone] : null;

        /// <summary>The zones' rows as the default-row piece names them: aft and fore of the cargo region at the side and
        /// at the deck, the floors, and the hoppers.</summary>
        private ObservableCollectionExtention<WebFrameSpacing> AftForeFrameSpacingColln => ZoneRows(FrameType.AftForeSide);
        private ObservableCollectionExtention<WebFrameSpacing> bulkHeadFrameSpacingColln => ZoneRows(FrameType.AftForeDeck);
        private ObservableCollectionExtention<WebFrameSpacing> FloorFrameSpacingColln => ZoneRows(FrameType.Floor);
        private ObservableCollectionExtention<WebFrameSpacing> FrameSpacingColln => ZoneRows(FrameType.Hopper);

        private ObservableCollectionExtention<WebFrameSpacing> SideShell => ZoneRows(FrameType.SideShell);
        private ObservableCollectionExtention<WebFrameSpacing> TopSide => ZoneRows(FrameType.TopSide);
        private ObservableCollectionExtention<WebFrameSpacing> SideKeel => ZoneRows(FrameType.DuctKeel);
        private ObservableCollectionExtention<WebFrameSpacing> SideTransverse => ZoneRows(FrameType.SideTransverse);

        /// <summary>The grid command running on a zone's spacing table ("Paste", "Insert" ...), as the view sets it.</summary>
        public string OptionType { get; set; }
        public string CellEditValidationMode { get; set; }

        private ObservableCollectionExtention<WebFrameSpacing> DeckTransverse => ZoneRows(FrameType.DeckTransverse);
        private ObservableCollectionExtention<WebFrameSpacing> UpperStool => ZoneRows(FrameType.UpperStool);
        private ObservableCollectionExtention<WebFrameSpacing> LowerStool => ZoneRows(FrameType.LowerStool);
        private ObservableCollectionExtention<WebFrameSpacing> AftForeDeck => ZoneRows(FrameType.AftForeDeck);

        /// <summary>The zones' rows as the floor, hopper, side shell and aft/fore side handlers name them.</summary>
        private ObservableCollectionExtention<WebFrameSpacing> FrameSpacingFloorCollection => ZoneRows(FrameType.Floor);
        private ObservableCollectionExtention<WebFrameSpacing> FrameSpacingHopperCollection => ZoneRows(FrameType.Hopper);
        private ObservableCollectionExtention<WebFrameSpacing> FrameSpacingSideShellCollection => ZoneRows(FrameType.SideShell);
        private ObservableCollectionExtention<WebFrameSpacing> FrameSpacingAftForeSideCollection => ZoneRows(FrameType.AftForeSide);

        /// <summary>After a row of a zone was deleted, the rows after it take their places again (as UpdateWebFrame).</summary>
        private void DefaultItem(ObservableCollectionExtention<WebFrameSpacing> rows, int index, FrameType webFrameType)
        {
            UpdateWebFrame(rows, index, webFrameType);
        }

        /// <summary>Each row of a zone starts by default where the row before it ends (the aft/fore side zone's first rowCount rows).</summary>
        private void SetDefualtRow(ObservableCollectionExtention<WebFrameSpacing> rows) => SetDefaultPositions(rows, 0, rows?.Count ?? 0);
        private void SetDefualtRow(int rowCount) => SetDefaultPositions(FrameSpacingAftForeSideCollection, 0, rowCount);

        /// <summary>A row joins the web frame table (FrameSpace.SetWebFrameSpace), and a whole-number cell takes a value (Space.SetInteger).</summary>
        private static class FrameSpace
        {
            public static void SetWebFrameSpace(WebFrameSpacing row, WebFrameTableModel table) => row.SetParentEntity(table);
        }

        private static class Space
        {
            public static void SetInteger(Csrs.Common.Base.NDataAttribute<int> cell, int value) => cell.Nvalue = value;
        }

        /// <summary>The web frame locations of a zone worked out again from its rows (as FrameSpaceCalculationInfo does).</summary>
        private sealed class FrameSpaceCalculation : FrameSpaceCalculationInfo
        {
            public void SetWebFrameSpace(FrameType webFrameType) => CalculateWebFrameLocations(webFrameType);

            public void Calculate(FrameType webFrameType) => CalculateWebFrameLocations(webFrameType);
        }

        /// <summary>The table the grid's selection belongs to, and the place (in the zones' order) of the table whose edits
        /// work out the frame locations.</summary>
        public string SelectedFrameTable { get; set; }
        public int SelectedTableIndex { get; set; }

        /// <summary>
        /// The project's settings as the selection and defaults steps read them: the ship (its type as the rule engine takes
        /// it, a bulk carrier or a double hull oil tanker; no project of this program is a very large ore carrier), the
        /// container, and the program's log.
        /// </summary>
        private static class GlobConstants
        {
            public static ShipInformation ShipData { get; } = new ShipInformation();
            public static int SelectedTableIndex { get; set; }
            public static Unity.IUnityContainer Container => Csrs.Common.CsrsFrameworkHelper.UnityContainer;

            public static void OutputWindowMessage(string message, EnumCategory category, EnumPriority priority) =>
                Csrs.Common.Logger.GetInstance().Log(message, category, priority);

            public sealed class ShipInformation
            {
                public bool IsVLOC => false;
                public ShipType ShipType => Csrs.Common.AppContext.Current.RuleEngineShipType;
            }
        }

        /// <summary>The selected rows of a table go to the drawing: the zone's web frames are drawn again.</summary>
        private static class GraphicsModelLoader
        {
            public static void LoadModel(int tableIndex, System.Collections.ObjectModel.ObservableCollection<object> rows, string tableName, FrameType webFrameType)
            {
                WebFrameTableModel table = WebFrameTableModel.Instance;
                if (GraphicsRegionViewModel.FrameSketcher != null && table?.WebFSCollection != null && table.WebFSCollection.ContainsKey(webFrameType))
                {
                    GraphicsRegionViewModel.FrameSketcher.DrawWebFrames(table.WebFSCollection[webFrameType], webFrameType);
                }
            }
        }

        /// <summary>A row's cells tell their input type again; their colour follows it.</summary>
        private void WebFrameSetInputColor(int index, ObservableCollectionExtention<WebFrameSpacing> rows)
        {
            rows[index].StartFrame.OnPropertyChanged("InputType");
            rows[index].EndFrame.OnPropertyChanged("InputType");
            rows[index].NoOfFSBtwnWF.OnPropertyChanged("InputType");
        }

        /// <summary>The rows of every zone show the colour of their input type.</summary>
        private void SetInputColour()
        {
            foreach (FrameType zone in Zones)
            {
                if (ZoneRows(zone) != null)
                    ReArrangeInputType(ZoneRows(zone));
            }
        }

        /// <summary>The aft row of the aft/fore part's upper (deck) and lower (side) tables: its spacing (frame spaces between web
        /// frames) and the number of frames it spans; null while the table has no such row.</summary>
        public void GetParameter(out int? spacing, out int? frameCount) => GetAftRowParameters(ZoneRows(FrameType.AftForeDeck), out spacing, out frameCount);
        public void GetParameterLw(out int? spacing, out int? frameCount) => GetAftRowParameters(ZoneRows(FrameType.AftForeSide), out spacing, out frameCount);

        private static void GetAftRowParameters(ObservableCollectionExtention<WebFrameSpacing> rows, out int? spacing, out int? frameCount)
        {
            WebFrameSpacing aftRow = rows?.FirstOrDefault();
            spacing = aftRow?.NoOfFSBtwnWF.IntegerValue;
            frameCount = aftRow?.EndFrame.Nvalue - aftRow?.StartFrame.Nvalue;
        }

        /// <summary>
        /// The places of the web frame tables (in the zones' order, as the view's tabs) under the names the defaults step
        /// gives them: the deck (deck/topside), the side (upper, fore of the hoppers), the hopper above the floors, the floors
        /// under the inner bottom, the stools from upper to lower, the aft/fore part's upper (deck) and lower (side) tables,
        /// and the transverse tables of the cargo (container) spaces.
        /// </summary>
        private static int ZoneIndex(FrameType zone) => System.Array.IndexOf(Zones, zone);
        private int GetDeckIndex() => ZoneIndex(FrameType.TopSide);
        private int GetForeUpperIndex() => ZoneIndex(FrameType.SideShell);
        private int GetFloorUpperIndex() => ZoneIndex(FrameType.Hopper);
        private int GetInnerBottomIndex() => ZoneIndex(FrameType.Floor);
        private int GetUpperToLowerIndex() => ZoneIndex(FrameType.UpperStool);
        private int GetLowerIndex() => ZoneIndex(FrameType.LowerStool);
        private int GetAftForeUpperIndex() => ZoneIndex(FrameType.AftForeDeck);
        private int GetAftLowerIndex() => ZoneIndex(FrameType.AftForeSide);
        private int GetContainerUpperIndex() => ZoneIndex(FrameType.DeckTransverse);
        private int GetContainerLowerIndex() => ZoneIndex(FrameType.SideTransverse);

        /// <summary>The table at that place gets its default first row (when it has none).</summary>
        private void AddFrameTable(int index)
        {
            switch (Zones[index])
            {
                case FrameType.Floor: AddDefualtFloor(); break;
                case FrameType.Hopper: AddDefualtHopper(); break;
                case FrameType.SideShell: AddDefualtSideShell(); break;
                case FrameType.TopSide: AddDefualtTopSide(); break;
                case FrameType.SideTransverse: AddDefualtSideTransverse(); break;
                case FrameType.DeckTransverse: AddDefualtDeckTransverse(); break;
                case FrameType.DuctKeel: AddDefualtDuctKeel(); break;
                case FrameType.LowerStool: AddDefualtLowerStool(); break;
                case FrameType.UpperStool: AddDefualtUpperStool(); break;
                case FrameType.AftForeDeck: AddDefualtAftForeDeck(); break;
                case FrameType.AftForeSide: AddDefualtAftForeSide(); break;
            }
        }

        private void AddContainerFrameTable(int index) => AddFrameTable(index);

        private SpacingCalculateCommand m_frameSpaceCalculateCommand;

        /// <summary>The command that works out the web frame locations of the zone whose rows changed last.</summary>
        public SpacingCalculateCommand FrameSpaceCalculateCommand =>
            m_frameSpaceCalculateCommand ?? (m_frameSpaceCalculateCommand = new SpacingCalculateCommand(OnSpacingChange));

        /// <summary>
        /// Works out a zone's web frame locations: the zone and its rows are handed to it, and it can run once every row
        /// has its start frame, end frame and spacing.
        /// </summary>
        public sealed class SpacingCalculateCommand : Microsoft.Practices.Prism.Commands.DelegateCommandBase
        {
            private readonly Zone m_zone;

            public SpacingCalculateCommand(System.Action<int, ObservableCollectionExtention<WebFrameSpacing>, FrameType> calculate)
                : this(new Zone(), calculate)
            {
            }

            private SpacingCalculateCommand(Zone zone, System.Action<int, ObservableCollectionExtention<WebFrameSpacing>, FrameType> calculate)
                : base(parameter => calculate(0, zone.Rows, zone.Type), parameter => zone.Complete)
            {
                m_zone = zone;
            }

            public void SetFrameTypeForCalculation(ObservableCollectionExtention<WebFrameSpacing> rows, FrameType webFrameType)
            {
                m_zone.Rows = rows;
                m_zone.Type = webFrameType;
            }

            /// <summary>Whether the zone's rows are complete is asked again.</summary>
            public void SetAttributesForCalculation()
            {
                m_zone.Complete = m_zone.Rows != null && m_zone.Rows.Count > 0 &&
                    m_zone.Rows.All(row => row.StartFrame.Nvalue != null && row.EndFrame.Nvalue != null && row.NoOfFSBtwnWF.Nvalue != null);
                RaiseCanExecuteChanged();
            }

            private sealed class Zone
            {
                public ObservableCollectionExtention<WebFrameSpacing> Rows;
                public FrameType Type;
                public bool Complete;
            }
        }
        private void CopyAndEditDataOnDelete(ObservableCollectionExtention<WebFrameSpacing> rows, int index, FrameType webFrameType)
        {
            UpdateWebFrame(rows, index, webFrameType);
        }

        /// <summary>Where a row after the given one starts by default: the given row's end frame (0 while it has none).</summary>
        private static double GetDefaultPosition(WebFrameSpacing row) => row.EndFrame.Nvalue ?? 0;

        /// <summary>
        /// After a row of a zone was deleted: from its place on, each row starts by default where the row before it ends
        /// (and starts there when its start was not given), and the zone's web frame locations are worked out again.
        /// </summary>
        private void UpdateWebFrame(ObservableCollectionExtention<WebFrameSpacing> rows, int index, FrameType webFrameType)
        {
            if (rows == null)
                return;
            SetDefaultPositions(rows, index, rows.Count);
            FrameType zone = m_webFrameTableModel.WebFSCollection.FirstOrDefault(z => z.Value == rows).Key;
            OnSpacingChange(index, rows, zone);
        }

        /// <summary>From the given row on (up to rowCount), each row starts by default where the row before it ends, and starts
        /// there when its start was not given.</summary>
        private static void SetDefaultPositions(ObservableCollectionExtention<WebFrameSpacing> rows, int index, int rowCount)
        {
            if (rows == null)
                return;
            for (int i = System.Math.Max(index, 0); i < System.Math.Min(rowCount, rows.Count); i++)
            {
                rows[i].DefaultPosition = i == 0 ? 0 : GetDefaultPosition(rows[i - 1]);
                if (rows[i].Input == EnumInputType.Default)
                    rows[i].ActualPosition = rows[i].DefaultPosition;
            }
        }

        /// <summary>The project.</summary>
        private static Root Project => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

        /// <summary>Which of the view's tables and groups show ("Visible") or not ("Collapsed") for the ship type.</summary>
        public string DoubleBottom { get; set; }
        public string IsDoubleBottom { get; set; }
        public string ContainerVisible { get; set; }
        public string IsBulkHead { get; set; }
        public string IsDataGridVisible { get; set; }
        public string IsTankerVisibdle { get; set; }
        public string IsGirderLWTUpToFrVisible { get; set; }
        public string IsBulkHeadDataGridVisible { get; set; }
        public string IsGirderLWTFwdOfAPVisible { get; set; }

        private WebFrameTableWorker webFrameTableWorker => new WebFrameTableWorker(m_webFrameTableModel);

        /// <summary>Values of the web frame table changed (a row's frames or cells, or the web frame locations): its update
        /// time moves on, and a frame given an input type is marked so.</summary>
        private void ValuesChange(object changed, EnumInputType? inputType = null)
        {
            if (inputType.HasValue && changed is Csrs.Interfaces.IDataAttribute attribute)
                attribute.InputType = inputType.Value;
            m_webFrameTableModel.LastUpdateTS = System.DateTime.Now;
        }

        /// <summary>The steps on the aft and fore side zone's rows: a new row, its values, and the zone's constraining locations.</summary>
        private sealed class WebFrameTableWorker
        {
            private readonly WebFrameTableModel m_model;

            public WebFrameTableWorker(WebFrameTableModel model)
            {
                m_model = model;
            }

            public WebFrameSpacing AddWebFrame() => new WebFrameSpacing();

            /// <summary>A new row belongs to the aft and fore side zone.</summary>
            public void InsertValues(WebFrameSpacing row, WebFrameTableModel model)
            {
                row.FrameType.Value = FrameType.AftForeSide;
            }

            public void SetAttributesValues(IEnumerable<Csrs.Common.Base.NDataAttribute<int>> attributes, int value)
            {
                foreach (var attribute in attributes)
                    attribute.Nvalue = value;
            }

            public ObservableCollectionExtention<WebFrameLocation> GetConstraintType() => m_model.GetConstraintType(FrameType.AftForeSide);
        }

        /// <summary>
        /// Start frame, end frame and spacing edits of a row go to their handlers.
        /// </summary>
        private void ApplyPropertyChnaged()
        {
            m_startFrameChngDelegate = OnStartFrameChanged;
            m_endFrameChngDelegate = OnEndFrameChanged;
            m_NoOfspacingChngDelegate = OnSpacingChanged;
            m_PropertyChangedDecisions["StartFrame"] = m_startFrameChngDelegate;
            m_PropertyChangedDecisions["EndFrame"] = m_endFrameChngDelegate;
            m_PropertyChangedDecisions["NoOfFSBtwnWF"] = m_NoOfspacingChngDelegate;
        }

        /// <summary>
        /// Takes the web frame, frame and bulkhead frame tables of the project, gives each zone its
        /// spacing rows and, with subscribe, sends the edits of the rows to their handlers.
        /// </summary>
        private void InitializeWebFrameTable(bool subscribe)
        {
            m_webFrameTableModel = WebFrameTableModel.Instance;
            m_FrameTableModel = FrameTableModel.Instance;
            m_bulkHeadTableModel = BulkheadFrameTableModel.Instance;
            if (m_webFrameTableModel.WebFSCollection == null)
            {
                m_webFrameTableModel.WebFSCollection = new ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>>();
            }
            foreach (FrameType zone in Zones)
            {
                if (!m_webFrameTableModel.WebFSCollection.ContainsKey(zone))
                {
                    m_webFrameTableModel.WebFSCollection.Add(zone, new ObservableCollectionExtention<WebFrameSpacing>());
                }
                if (subscribe)
                {
                    ObservableCollectionExtention<WebFrameSpacing> rows = m_webFrameTableModel.WebFSCollection[zone];
                    FrameType type = zone;
                    // A row added on the grid belongs to the web frame table, whose checks it runs.
                    rows.CollectionChanged += (sender, e) =>
                    {
                        if (e.NewItems != null)
                        {
                            m_webFrameTableModel.SetParent(e.NewItems);
                        }
                    };
                    rows.ItemChanged += (sender, e) =>
                    {
                        PropChngDelagte handler;
                        if (!isLoading && !m_handlingRowEdit && m_PropertyChangedDecisions.TryGetValue(e.PropertyName, out handler))
                        {
                            m_handlingRowEdit = true;
                            try
                            {
                                handler(rows, type, e);
                            }
                            finally
                            {
                                m_handlingRowEdit = false;
                            }
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Floor and hopper rows are checked one by one.
        /// </summary>
        private void CommonOperation(int index, ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection)
        {
            FrameSpacingCollection[index].ValidateData();
        }

        /// <summary>
        /// Once every row of the zone is complete and valid, its web frame locations are worked out
        /// again and the zone is drawn. The empty row added after the last one is left for the
        /// user to fill and does not count.
        /// </summary>
        public void OnSpacingChange(int index, ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection, FrameType frameType)
        {
            List<WebFrameSpacing> rows = FrameSpacingCollection.ToList();
            if (rows.Count > 1 && (rows[rows.Count - 1].EndFrame.Nvalue == null || rows[rows.Count - 1].NoOfFSBtwnWF.Nvalue == null))
            {
                rows.RemoveAt(rows.Count - 1);
            }
            bool complete = rows.All(row => row.StartFrame.Nvalue != null && row.EndFrame.Nvalue != null && row.NoOfFSBtwnWF.Nvalue != null);
            if (!complete || rows.Any(row => !row.IsValid()))
            {
                return;
            }
            new FrameSpaceCalculationInfo().CalculateWebFrameLocations(frameType);
            if (GraphicsRegionViewModel.FrameSketcher != null)
            {
                GraphicsRegionViewModel.FrameSketcher.DrawWebFrames(FrameSpacingCollection, frameType);
            }
        }

        /// <summary>
        /// A row appended after the edited last row starts at the frame where that row ends.
        /// </summary>
        private void OnColumnDataerrorDialog(WebFrameSpacing previousRow, WebFrameSpacing newRow)
        {
            newRow.StartFrame.Nvalue = previousRow.EndFrame.Nvalue;
        }

        /// <summary>
        /// The rows of a zone are checked again against each other (a row inside or around another).
        /// </summary>
        private void OnChangedSuperSetSubsetRelationFrameSpacing(ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection)
        {
            foreach (WebFrameSpacing row in FrameSpacingCollection)
            {
                row.ValidateData();
            }
        }

        /// <summary>
        /// Numbers the rows of a zone 1, 2, ... in their order.
        /// </summary>
        private void ReArrangeRowIndex(ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection)
        {
            for (int i = 0; i < FrameSpacingCollection.Count; i++)
            {
                FrameSpacingCollection[i].RowID.Value = i + 1;
            }
        }

        /// <summary>The task opens the screen: the weight and buoyancy check of its table (false: no load screen).</summary>
        public void CheckIfWeightBuoyancySaveIsRequired(bool isLoadScreen)
        {
            CheckIfWeightBuoyancySaveIsRequired(isLoadScreen, "WebFrameTableModel");
        }
    }
}

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>The web frame table's rule checks, run again after a row is deleted.</summary>
    internal class RuleHandler
    {
        public bool CheckWebFrames() => WebFrameTableModel.Instance?.IsValid() ?? true;
    }
}
