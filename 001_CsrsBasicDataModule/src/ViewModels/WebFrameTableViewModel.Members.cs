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
        private ObservableCollectionExtention<WebFrameSpacing> WebFrameSpacings =>
            m_webFrameTableModel?.WebFSCollection != null && m_webFrameTableModel.WebFSCollection.ContainsKey(FrameType.AftForeSide) ? m_webFrameTableModel.WebFSCollection[FrameType.AftForeSide] : null;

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
    }
}
