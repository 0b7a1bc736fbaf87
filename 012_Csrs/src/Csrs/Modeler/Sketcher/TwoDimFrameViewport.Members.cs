using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using Microsoft.Practices.ServiceLocation;
using Csrs.Common.Base;
using Line = devDept.Eyeshot.Entities.Line;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>Members of the frame viewport its pieces use and none of them holds (written from those callers).</summary>
    public partial class TwoDimFrameViewport
    {
        /// <summary>The ship type of the open project.</summary>
        private static ShipType CurrentShipType() =>
            ServiceLocator.Current.GetInstance<Root>("Root").ProjectModel?.ShipType.Value ?? ShipType.None;

        /// <summary>Joins the named elements that InitializeComponent builds to their fields (the view has no markup, so nothing else connects them).</summary>
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1: winFormHost = (System.Windows.Forms.Integration.WindowsFormsHost)target; break;
                case 2: winFormHostcheckbox = (System.Windows.Forms.Integration.WindowsFormsHost)target; break;
            }
        }

        #region Screen and tab state
        /// <summary>The screen of the frame table the viewport shows ("FrameTableView", "BulkheadInformation", "CargoHoldView" ...).</summary>
        private string Navigate2fLevel2DFTScreenSelected = string.Empty;
        private string CurrentViewName => Navigate2fLevel2DFTScreenSelected ?? string.Empty;
        private string CurrentView => CurrentViewName;
        private string View => CurrentViewName;
        private string CargoPanesName => CurrentViewName;
        private string LoadSection() => CurrentViewName;
        private string GetTypeName() => CurrentViewName;
        private string Mode => CurrentViewName;
        private string UserMode => CurrentViewName;

        /// <summary>The tab of the frame table and of the web frame table that is selected.</summary>
        private string _setTab;
        private string SelectedFrameTable = string.Empty;
        private string m_webFrameTab = string.Empty;
        private void SetFrameSpacingTabSelected(string tab) => SelectedFrameTable = tab;
        private void SetWebFrameTabSelected(string tab) => m_webFrameTab = tab;

        /// <summary>The tab of each data page the profile view was last drawn for (each kept as the page hands it back).</summary>
        private readonly Dictionary<string, string> m_pageTabs = new Dictionary<string, string>();
        private string PageTab(string page) => m_pageTabs.TryGetValue(page, out string tab) ? tab : string.Empty;
        private void SetSelectedTab(string tab) => m_pageTabs["Selected"] = tab;
        private string GetSelectedTabName() => PageTab("Selected");
        private void SetDeckTab(string tab) => m_pageTabs["Deck"] = tab;
        private string GetDeckName() => PageTab("Deck");
        private void SetFrameWpWfTab(string tab) => m_pageTabs["FrameWpWf"] = tab;
        private string GetFrameWpWfName() => PageTab("FrameWpWf");
        private void SetSideShellTab(string tab) => m_pageTabs["SideShell"] = tab;
        private string GetSideShellName() => PageTab("SideShell");
        private void SetPlatformAndHopperTanksTab(string tab) => m_pageTabs["PlatformAndHopperTanks"] = tab;
        private string GetPlatformAndhopperTanksName() => PageTab("PlatformAndHopperTanks");
        private void SetSteelCoilSideShellPlatformsTab(string tab) => m_pageTabs["SteelCoilSideShellPlatforms"] = tab;
        private string GetSteelCoilSideShellPlatforms() => PageTab("SteelCoilSideShellPlatforms");
        private void SetLongitudinalBulkheadTab(string tab) => m_pageTabs["LongitudinalBulkhead"] = tab;
        private string GetLongitudinalBulkhead() => PageTab("LongitudinalBulkhead");
        private void SetLongitudinalMultiTankTab(string tab) => m_pageTabs["LongitudinalMultiTank"] = tab;
        private string GetLongitudinalMultiTank() => PageTab("LongitudinalMultiTank");
        private void SetTankNersTopTankTab(string tab) => m_pageTabs["TankNersTopTank"] = tab;
        private string GetTankNersTopTank() => PageTab("TankNersTopTank");
        private void SetHopperTankViewTab(string tab) => m_pageTabs["HopperTankView"] = tab;
        private string GetHopperTankView() => PageTab("HopperTankView");
        private void SetProfileViewRulerTab(string tab) => m_pageTabs["ProfileViewRuler"] = tab;
        private string GetProfileViewRulerEditSaved() => PageTab("ProfileViewRuler");
        #endregion

        #region Data sources
        public ObservableCollectionExtention<WebFrameSpacing> DataSourceWFS { get => WebFrames(DataSourceWFSProperty); set => SetValue(DataSourceWFSProperty, value); }
        public ObservableCollectionExtention<WebFrameSpacing> DataSourceWFSHopper { get => WebFrames(DataSourceWFSHopperProperty); set => SetValue(DataSourceWFSHopperProperty, value); }
        public ObservableCollectionExtention<WebFrameSpacing> DataSourceWFSSideShell { get => WebFrames(DataSourceWFSSideShellProperty); set => SetValue(DataSourceWFSSideShellProperty, value); }
        public ObservableCollectionExtention<WebFrameSpacing> DataSourceWFSTopSide { get => WebFrames(DataSourceWFSTopSideProperty); set => SetValue(DataSourceWFSTopSideProperty, value); }
        public ObservableCollectionExtention<WebFrameSpacing> DataSourceWFSDuctKeel { get => WebFrames(DataSourceWFSDuctKeelProperty); set => SetValue(DataSourceWFSDuctKeelProperty, value); }
        public ObservableCollectionExtention<WebFrameSpacing> DataSourceWFSAftForeDeck { get => WebFrames(DataSourceWFSAftForeDeckProperty); set => SetValue(DataSourceWFSAftForeDeckProperty, value); }
        public ObservableCollectionExtention<WebFrameSpacing> DataSourceWFSAftForeSide { get => WebFrames(DataSourceWFSAftForeSideProperty); set => SetValue(DataSourceWFSAftForeSideProperty, value); }
        public ObservableCollectionExtention<WebFrameSpacing> DataSourceWFSLowerStool { get => WebFrames(DataSourceWFSLowerStoolProperty); set => SetValue(DataSourceWFSLowerStoolProperty, value); }
        public ObservableCollectionExtention<WebFrameSpacing> DataSourceWFSUpperStool { get => WebFrames(DataSourceWFSUpperStoolProperty); set => SetValue(DataSourceWFSUpperStoolProperty, value); }
        private ObservableCollectionExtention<WebFrameSpacing> WebFrames(System.Windows.DependencyProperty property) => (ObservableCollectionExtention<WebFrameSpacing>)GetValue(property);

        /// <summary>The frame spacing table (the input tab) and the frame locations it gives, of the open project.</summary>
        private ObservableCollectionExtention<FrameSpacing> FrameSpacingCollection => FrameTableModel.Instance?.FSCollection;
        private ObservableCollectionExtention<FrameSpacing> FrameSpacingInput => FrameSpacingCollection;
        private ObservableCollectionExtention<FrameLocation> FrameLocations => FrameTableModel.Instance?.FLCollection;

        /// <summary>The distance from the AP to frame 0 (mm): where the ruler puts frame 0.</summary>
        private double m_apToFr0;
        private void SetAPtoFR0(double apToFr0) => m_apToFr0 = apToFr0;
        #endregion

        #region Loads data
        private ObservableCollectionExtention<TankInformation> TankInformations;
        private ObservableCollectionExtention<CargoTank> CargoTanks;
        private ObservableCollectionExtention<CHRuleDefine> CHRuleDefine_1;
        private ObservableCollectionExtention<AdditionalHold> AdditionalHold_1;
        private ObservableCollectionExtention<Hold> Holds;
        /// <summary>Which cargo hold loads are shown: "RuleDefined" or "Additional".</summary>
        /// <summary>The loads table whose holds a pick selects ("RuleDefined" or "Additional"): the cargo hold view's tabs set it.</summary>
        public string ShipLoad { get; set; } = string.Empty;

        private void SetCargoTankInformation(ObservableCollectionExtention<TankInformation> tankInfo) => TankInformations = tankInfo;
        private void SetCargoTankTypeInformation(ObservableCollectionExtention<CargoTank> cargoTank) => CargoTanks = cargoTank;
        private void SetParametersForCargoHoldView(ObservableCollectionExtention<CHRuleDefine> ruleDefineInfo)
        {
            CHRuleDefine_1 = ruleDefineInfo;
            ShipLoad = "RuleDefined";
        }
        private void SetAdditionalHoldInfomation(ObservableCollectionExtention<AdditionalHold> additionalHoldInfo)
        {
            AdditionalHold_1 = additionalHoldInfo;
            if (CHRuleDefine_1 == null || CHRuleDefine_1.Count == 0)
                ShipLoad = "Additional";
        }
        private void Set2DViewParametersForSteelCoil(ObservableCollectionExtention<Hold> holdInfo) => Holds = holdInfo;
        #endregion

        #region Entities and labels
        /// <summary>Removes the entities on the layer at the index.</summary>
        private void DeleteLayerEntities(int layerIndex) => DeleteLayer(layerIndex);
        private void CheckAndRemoveLayerEntites(int layerIndex) => DeleteLayer(layerIndex);
        private void RemoveEntities(int layerIndex) => DeleteLayer(layerIndex);
        private void ClearFrameHighlights(int layerIndex) => DeleteLayer(layerIndex);

        /// <summary>Takes the labels of the list off the view and empties the list.</summary>
        private void ClearLabels(LabelList labels)
        {
            RemoveLabelsFromViewport(labels);
            labels.Clear();
        }
        private void ClearLabelList(LabelList labels) => ClearLabels(labels);
        private void ResetFrameRuler(LabelList labels) => ClearLabels(labels);
        private void RemoveCustomLabels(LabelList labels) => ClearLabels(labels);

        /// <summary>Takes the labels of the list off the view (the list keeps them).</summary>
        private void RemoveLabelsFromViewport(LabelList labels) => m_frame2dView.Labels.RemoveAll(labels.Contains);
        private void RemoveLabels(LabelList labels) => RemoveLabelsFromViewport(labels);
        /// <summary>Takes the kept labels off the view so that the caller puts them back once (they keep their places).</summary>
        private void UpdateLabelPositions(LabelList labels) => RemoveLabelsFromViewport(labels);

        /// <summary>Puts the labels of the list back on the view, once each.</summary>
        private void RefreshRender(LabelList labels)
        {
            RemoveLabelsFromViewport(labels);
            m_frame2dView.Labels.AddRange(labels);
            UpdateViewport();
        }
        private void UpdateRulerLabels(LabelList labels) => RefreshRender(labels);
        private void NoteLableinProjectedView(LabelList labels) => RefreshRender(labels);

        /// <summary>Redraws the view.</summary>
        private void UpdateViewport()
        {
            m_frame2dView.Entities.UpdateBoundingBox();
            m_frame2dView.Invalidate();
        }
        private void RefreshViewport() => UpdateViewport();
        private void RefreshView() => UpdateViewport();
        private void Refresh() => UpdateViewport();
        private void RefreshAll() => UpdateViewport();
        private void ForceRefresh() => UpdateViewport();
        private void RefreshFrameTableUI() => UpdateViewport();
        private void RegenFrameTableUI() => UpdateViewport();
        private void RefreshFrameTableView() => UpdateViewport();
        private void UpdateProfileView() => UpdateViewport();
        private void FrameTableCopyUI() => UpdateViewport();

        /// <summary>Shows the layer (adds it to the view when missing).</summary>
        private void ShowLayerLabel(Layer layer, string textInfo)
        {
            if (!m_frame2dView.Layers.Contains(layer))
                m_frame2dView.Layers.Add(layer);
            layer.Visible = true;
        }

        /// <summary>A new tag for an entity of the view, and its label text.</summary>
        private static EntityData CreateEntityData() => new EntityData();
        private static void SetEntityLabel(EntityData data, string textInfo) => data.TextInfo = textInfo;
        #endregion

        #region Frame ruler
        /// <summary>The tags the ruler gives its entities.</summary>
        private static class FRAME_SYMBOL_LEGEND
        {
            public const string FRM_SEPARATOR = "FrameRuler";
            public const string FRM_SEGMENT = "FrameSegment";
        }

        /// <summary>Where frame 0 sits on the ruler, in metres from the reference (the AP to frame 0 distance, in mm).</summary>
        private double GetScaleFactorFromSlider() => m_apToFr0;

        /// <summary>Frame numbers of each spacing row, by row: its first and last frame.</summary>
        private readonly Dictionary<int, Tuple<int, int>> m_frameRows = new Dictionary<int, Tuple<int, int>>();

        /// <summary>Notes the frame range of the spacing row at the index.</summary>
        private void SetXYCooridnatesOfFrame(int rowNo, int index)
        {
            var row = FrameSpacingCollection?.ElementAtOrDefault(index);
            if (row != null)
                m_frameRows[index] = Tuple.Create(row.StartFrame.Nvalue ?? 0, row.EndFrame.Nvalue ?? 0);
        }

        /// <summary>Adds the ruler layer to the view, once.</summary>
        private void DrawFrameRuler(ObservableCollectionExtention<FrameSpacing> frameSpacings)
        {
            if (!m_frame2dView.Layers.Contains(rulerLayer))
                m_frame2dView.Layers.Add(rulerLayer);
        }

        /// <summary>Draws the AP, FP and midship lines (InitializeViewPort) and the frame ruler over the profile or plane view from the frame spacing table.</summary>
        private void DrawFrameRuler(double LPP, double DLL, double mouldedDepth, double RL, double APtoAE, string view)
        {
            InitializeViewPort(LPP, DLL, mouldedDepth, RL, APtoAE, view);
            if (FrameSpacingCollection != null && FrameSpacingCollection.Count > 0)
                CreateRuler(FrameSpacingCollection);
        }

        /// <summary>Zooms the view to the ruler and the drawing.</summary>
        private void CreateCustomZoomArea() => m_frame2dView.ZoomFit();

        /// <summary>Selects the ruler ticks of the frame locations picked in the frame location tabs.</summary>
        private void HighLightFrameTypes(ObservableCollection<object> frameLocations)
        {
            var frames = new HashSet<int>(frameLocations.OfType<FrameLocation>().Select(l => l.FrameNumber.Value));
            foreach (var entity in m_frame2dView.Entities.Where(e => e.EntityData is EntityData data && Equals(data.Tag, FRAME_SYMBOL_LEGEND.FRM_SEPARATOR)))
                entity.Selected = frames.Contains(((EntityData)entity.EntityData).ActualPixelDoorSpacing ?? int.MinValue);
            UpdateViewport();
        }
        #endregion
    }
}

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimFrameViewport
    {
        /// <summary>What an entity of the view stands for: the ruler tick, web frame, bulkhead line or label it draws.</summary>
        public partial class EntityData
        {
            /// <summary>The tag of the entity kind ("FrameRuler", "FrameSegment" ...) or the row it draws.</summary>
            public object Tag { get; set; }
            /// <summary>Ruler tick: the spacing row (1-based) and the frame number it marks.</summary>
            public int? ActualFrmDoorSpacing { get; set; }
            public int? ActualPixelDoorSpacing { get; set; }
            public double FrameNumber => ActualPixelDoorSpacing ?? 0;
            public int? FrameSpacingNo => ActualFrmDoorSpacing;
            /// <summary>Bulkhead information line: the row index and the property it draws.</summary>
            public int _EntityNo { get; set; }
            public string _PropertyType { get; set; }
            public int GetHoldingEntityIndex() => _EntityNo;
            public string GetEntityPropertyName() => _PropertyType ?? string.Empty;
            public EntityData SetHoldingEntityIndex(int index) { _EntityNo = index; return this; }
            public EntityData SetEntityPropertyName(string propertyName) { _PropertyType = propertyName; return this; }
            /// <summary>Web frame line: the row id, frame type and frame number.</summary>
            public int Id { get; set; }
            public FrameType FrameType { get => WebFrameType; set => WebFrameType = value; }
            public int? FrameNo { get; set; }
            /// <summary>Picked entity: the table row (zone), the frame type and the kind of number it shows.</summary>
            public int? ZoneNo { get => RowID; set => RowID = value ?? 0; }
            public FrameType DimensionType { get => WebFrameType; set => WebFrameType = value; }
            public string NumType { get; set; } = "none";
            /// <summary>Bulkhead and cargo lines: the kind of line, its frame number and the frames it spans.</summary>
            public string CommonType { get => TextInfo; set => TextInfo = value; }
            public string GetName() => TextInfo;
            public EntityData SetEntityLabel(string label) { TextInfo = label; return this; }
            public object NumField1 { get => FrameNo; set => FrameNo = Convert.ToInt32(value); }
            public string StructureType { get; set; }
            public int? FrameNoStart { get; set; }
            public int? FrameNoEnd { get; set; }
            public int? StartFrameNo { get => FrameNoStart; set => FrameNoStart = value; }
            public string FrameLineType { get; set; }
        }

        /// <summary>The kinds of structure the profile view entities stand for.</summary>
        public static class FrameStructureType
        {
            public const string ObjectTank = "ObjectTank";
            public const string MarkingOfFrameMeasureLongRule = "LongRulerLine";
        }

        /// <summary>How a frame line is placed: by its frame number or by its distance.</summary>
        public enum FrameLineType
        {
            ByFrameNumber,
            ByDistance,
        }
    }

    public partial class WebFrameRange
    {
        public Layer Layer { get => layer; set => layer = value; }
        public Layer WFRLayer => layer;
        public double WFRFrameLvlDimIncrement => Start;
        public double WFRFrameLvlDimEnd => End;
        /// <summary>Sets the lower end of the range (a fraction of the depth).</summary>
        public WebFrameRange SetTIP(double start) { Start = start; return this; }
        /// <summary>Sets the upper end of the range (a fraction of the depth).</summary>
        public WebFrameRange SetBIP(double end) { End = end; return this; }
        public WebFrameRange AddLayer(Layer rangeLayer) { layer = rangeLayer; return this; }
    }
}

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimFrameViewport
    {
        /// <summary>The frame number a ruler tick marks (null for an entity that is no tick).</summary>
        private static double? RulerFrame(Entity entity) =>
            entity.EntityData is EntityData data && Equals(data.Tag, FRAME_SYMBOL_LEGEND.FRM_SEPARATOR) ? data.FrameNumber : (double?)null;

        /// <summary>The frame number a ruler label shows (null for another label).</summary>
        private static double? LabelFrame(Label label) =>
            label is TextOnly text && double.TryParse(text.Text, out double frame) ? frame : (double?)null;

        /// <summary>Finds the ruler tick at a bulkhead's frame.</summary>
        private class BulkheadFrameFilter
        {
            public Bulkhead _frameno;
            public bool MatchesBulkheadFrame(Entity entity) => RulerFrame(entity) == _frameno?.FrameNumber.Nvalue;
        }

        /// <summary>Finds the ruler ticks at two neighbouring bulkheads' frames.</summary>
        private class FramePairContext
        {
            public int? _prevValue, _curValue;
            public bool MatchesPrevValue(Entity entity) => RulerFrame(entity) == _prevValue;
            public bool MatchesCurValue(Entity entity) => RulerFrame(entity) == _curValue;
        }

        /// <summary>Finds the ruler ticks and labels at the first and last frame of a web frame row.</summary>
        private class EndFrameFilter
        {
            public double _startFrame, _endFrame, _correctEndFrame;
            public bool MatchesStartFrame(Entity entity) => RulerFrame(entity) == _startFrame;
            public bool MatchesEndFrame(Entity entity) => RulerFrame(entity) == _endFrame;
            public bool MatchesCorrectEndFrame(Entity entity) => RulerFrame(entity) == _correctEndFrame;
            public bool LabelMatchesStartFrame(Label label) => LabelFrame(label) == _startFrame;
            public bool LabelMatchesEndFrame(Label label) => LabelFrame(label) == _endFrame;
        }

        /// <summary>Finds the label of a bulkhead by its name.</summary>
        internal class BulkheadHolder
        {
            public Bulkhead _bulkhead;
            public bool LabelMatchesBulkheadName(Label label) =>
                label is TextOnly text && _bulkhead != null && text.Text == _bulkhead.BulkheadName.Value;
        }

        /// <summary>Finds the ruler tick and label at a bulkhead's frame number.</summary>
        internal class FrameNoBulkheadFilter
        {
            public int? _framenoBHD;
            public bool MatchesFrameNoBulkhead(Entity entity) => RulerFrame(entity) == _framenoBHD;
            public bool LabelMatchesFrameNoBulkhead(Label label) => LabelFrame(label) == _framenoBHD;
        }

        /// <summary>The frame location a frame line stands for.</summary>
        private class FrameEntityData
        {
            public int FrameLocationID { get; set; }
        }

        /// <summary>Lengths closer than this count as equal.</summary>
        private const double ZeroTolerance = 1e-6;

        /// <summary>The ruler position of a frame number (null when the frame is not on the ruler).</summary>
        private double? GetFN(NDataAttribute<int> frameNumber)
        {
            if (!frameNumber.Nvalue.HasValue)
                return null;
            var tick = m_frame2dView.Entities.OfType<Line>().FirstOrDefault(e => RulerFrame(e) == frameNumber.Nvalue);
            return tick?.StartPoint.X;
        }

        /// <summary>Whether bulkhead structure lines are being picked from the view (the tables then skip their own redraw).</summary>
        private bool m_shipStructureSelected;
        /// <summary>Whether highlighting of all web frames is on.</summary>
        private bool m_isActiveHighlight;
    }
}

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimFrameViewport
    {
        #region Tables the viewport follows
        private ObservableCollectionExtention<FrameSpacing> Ship2DLinesCollection => FrameSpacingCollection;
        private ObservableCollectionExtention<FrameLocation> Ship2DPointsCollection => FrameLocations;
        private ObservableCollectionExtention<WebFrameSpacing> FrameFloorSpacing => DataSourceWFS;
        private ObservableCollectionExtention<WebFrameSpacing> HopperSpacing => DataSourceWFSHopper;
        private ObservableCollectionExtention<WebFrameSpacing> SideShellSpacing => DataSourceWFSSideShell;
        private ObservableCollectionExtention<WebFrameSpacing> TopSideSpacing => DataSourceWFSTopSide;
        private ObservableCollectionExtention<WebFrameSpacing> DuctKeelSpacing => DataSourceWFSDuctKeel;
        private ObservableCollectionExtention<WebFrameSpacing> AftForeDeckSpacing => DataSourceWFSAftForeDeck;
        private ObservableCollectionExtention<WebFrameSpacing> AftForeSideSpacing => DataSourceWFSAftForeSide;
        private ObservableCollectionExtention<WebFrameSpacing> LowerStoolSpacing => DataSourceWFSLowerStool;
        private ObservableCollectionExtention<WebFrameSpacing> UpperStoolSpacing => DataSourceWFSUpperStool;
        private ObservableCollectionExtention<WebFrameSpacing> WebFrameSpacingCollection => DataSourceWFS;
        private ObservableCollectionExtention<FrameLocation> WebFrameLocationCollection => FrameLocations;

        /// <summary>The bulkheads and cargo holds last drawn (centre line, centre tank, side tank), as handed to the drawing steps.</summary>
        private ObservableCollectionExtention<Bulkhead> _oBulkheads, _oBulkheadsTDB, _oColBH, oColBulkheadOnModel;
        private ObservableCollectionExtention<CargoHold> _oCargoHoldsCT, _oCargoHoldsST, _oColCH, oColCargoHoldsOnModel;
        private ObservableCollectionExtention<CargoHold> CargoHoldCollectionCL => oColCargoHoldsOnModel;
        private ObservableCollectionExtention<CargoHold> CargoHoldCollectionCT => _oCargoHoldsCT;
        private ObservableCollectionExtention<CargoHold> CargoHoldCollectionST => _oCargoHoldsST;
        private ObservableCollectionExtention<CargoHold> CargoHolds => oColCargoHoldsOnModel ?? _oColCH;
        private ObservableCollectionExtention<CargoHold> CenterCargoHolds => _oCargoHoldsCT;
        private ObservableCollectionExtention<CargoHold> SideCargoHolds => _oCargoHoldsST;
        private ObservableCollectionExtention<Bulkhead> CHBulkhead => oColBulkheadOnModel ?? _oColBH ?? new ObservableCollectionExtention<Bulkhead>();
        private ObservableCollectionExtention<Bulkhead> CenterBulkheads => _oBulkheads ?? new ObservableCollectionExtention<Bulkhead>();
        #endregion

        #region Selection and highlighting
        /// <summary>Deselects the entities on the layers of one view.</summary>
        private void DeselectLayers(params Layer[] layers)
        {
            var indices = new HashSet<int>(layers.Select(l => m_frame2dView.Layers.IndexOf(l)));
            foreach (var entity in m_frame2dView.Entities.Where(e => indices.Contains(e.LayerIndex)))
                entity.Selected = false;
        }
        private void DeselectProfileEntities() => DeselectLayers(bhdLayerProfile, cargoLayerProfile);
        private void DeselectPlaneEntities() => DeselectLayers(bhdLayerPlane, cargoLayerPlane, bhdLayerDotted);
        private void DeselectDHOTEntities() => DeselectLayers(bhdLayerPlane, cargoLayerPlane);

        private void DeselectBulkheadTextLabels() => ResetLabelColor();

        /// <summary>Hides the labels of the list.</summary>
        private void HideAllBulkheadLabels(LabelList labels) => labels.ForEach(l => l.Visible = false);

        /// <summary>Offers the picked rows to the frame table (the table selects them from IsSelected, set by the caller).</summary>
        private void RaiseFrameSpacingTableSelection(ObservableCollection<object> rows) =>
            eventAggregator.GetEvent<Csrs.Common.EventAggregator.BasicDataFrameTableGUIEvents>().Publish(rows.Count == 0);
        private void RaiseWebFrameTableSelection(ObservableCollection<object> rows, string tab, FrameType frameType) =>
            eventAggregator.GetEvent<Csrs.Common.EventAggregator.BasicDataWebFrameTableGUIEvents>().Publish(rows.Count == 0);
        #endregion

        #region Layers
        /// <summary>Shows the layers that hold the drawing (profile, plane, ruler and the bulkhead layers).</summary>
        private void DisplayInitialLayers()
        {
            foreach (var layer in new[] { profileviewLayer, planeViewLayer, rulerLayer, bhdLayerProfile, bhdLayerPlane, cargoLayerProfile, cargoLayerPlane })
                if (m_frame2dView.Layers.Contains(layer))
                    layer.Visible = true;
        }

        /// <summary>Shows or hides every web frame layer as the "show all" box says.</summary>
        private void SetLayerVisibleBasedOnShowAll()
        {
            foreach (var range in _WFrameRangeDict.Values.Where(r => r.layer != null))
                range.layer.Visible = _showAllCheckbox.Checked;
        }
        private void DisplayVisibleWebFrameEntity(bool visible)
        {
            foreach (var range in _WFrameRangeDict.Values.Where(r => r.layer != null))
                range.layer.Visible = visible;
        }

        /// <summary>Makes the bulkhead lines pickable or not.</summary>
        private void SetBHDVisible(bool visible)
        {
            foreach (var layer in new[] { bhdLayerProfile, bhdLayerPlane, bhdLayerDotted })
                foreach (var entity in m_frame2dView.Entities.Where(e => e.LayerIndex == m_frame2dView.Layers.IndexOf(layer)))
                    entity.Selectable = visible;
        }
        private void UpdateBHDSelectable() => SetBHDVisible(CurrentViewName == "BulkHeadFrameTableView" || CurrentViewName == "BulkheadInformation");

        /// <summary>Regenerates the entities on the layer at the index.</summary>
        private void RegenerateLayer(int layerIndex)
        {
            foreach (var entity in m_frame2dView.Entities.Where(e => e.LayerIndex == layerIndex))
                entity.Regen(0.01);
            UpdateViewport();
        }

        /// <summary>Removes the bulkheads and cargo holds of the profile view (and the highlights), which a full redraw draws again.</summary>
        private void ClearEntitiesInView()
        {
            foreach (var layer in new[] { bhdLayerProfile, cargoLayerProfile, highlightLineLayer })
                DeleteLayer(m_frame2dView.Layers.IndexOf(layer));
            _dictBHlinesProfile.Clear();
            _dictPlanarsProfile.Clear();
        }

        /// <summary>Lets go of the ruler marks a pick left (the entities they point at are drawn again).</summary>
        private void ClearPageReferenceInDrawingMemory()
        {
            _selectedRuler1 = null;
            _selectedRuler2 = null;
        }
        /// <summary>Takes the pick off every zone's web frame lines; each zone keeps its lines on its own layer, so "show all" shows them together.</summary>
        private void ClearWebFrameLines()
        {
            foreach (var range in _WFrameRangeDict.Values.Where(r => r.layer != null))
                foreach (Entity line in m_frame2dView.Entities.Where(e => e.LayerIndex == m_frame2dView.Layers.IndexOf(range.layer)))
                    line.Selected = false;
        }
        private void ClearBulkHeadEntities() => DeleteLayer(m_frame2dView.Layers.IndexOf(bhdInfoLayer));
        private void ClearBulkHeadText() => ClearLabels(_bhdRulerLabels);
        private void DrawBHDStoolLayer(int layerIndex)
        {
            if (!m_frame2dView.Layers.Contains(bhdInfoLayer))
                m_frame2dView.Layers.Add(bhdInfoLayer);
            DeleteLayer(layerIndex);
        }
        private void ResetBulkheadDrawing()
        {
            foreach (var layer in new[] { bhdLayerPlane, bhdLayerDotted, cargoLayerPlane })
                DeleteLayer(m_frame2dView.Layers.IndexOf(layer));
            _dictBHlinesDHOT.Clear();
            _dictBHlinesDHOTSidePTank.Clear();
            _dictBHlinesDHOTSideSTank.Clear();
            _dictPlanarsDHOTCenterTank.Clear();
            _dictPlanarsDHOTSidePTank.Clear();
            _dictPlanarsDHOTSideSTank.Clear();
            ClearLabels(_dhotBulkHeadLabels);
        }
        #endregion

        #region Views
        /// <summary>The entities of the ruler (null when there is none).</summary>
        private List<Entity> GetRulerEntities()
        {
            var ruler = m_frame2dView.Entities.Where(e => e.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer)).ToList();
            return ruler.Count > 0 ? ruler : null;
        }

        /// <summary>Zoom state last fitted: the view changed when the camera zoom moved since.</summary>
        private double m_lastZoom = double.NaN;
        private bool IsViewChanged() => !double.IsNaN(m_lastZoom) && m_lastZoom != m_frame2dView.Camera.ZoomFactor;
        private void ZoomChanged()
        {
            m_frame2dView.ZoomFit();
            m_lastZoom = m_frame2dView.Camera.ZoomFactor;
        }

        /// <summary>Resets the sketcher after a zoom fit: no pick, no highlight.</summary>
        private void Frame_SketcherReset()
        {
            m_frame2dView.Entities.ForEach(e => e.Selected = false);
            DeleteLayer(m_frame2dView.Layers.IndexOf(highlightLineLayer));
            ResetLabelColor();
            m_lastZoom = m_frame2dView.Camera.ZoomFactor;
        }

        private void Grid_SizeChanged_1(object sender, System.Windows.SizeChangedEventArgs e) => NearestFrameForRulers();
        #endregion
    }
}

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimFrameViewport
    {
        #region Bulkheads and cargo spaces
        /// <summary>Puts a bulkhead line on the layer under its number (replacing the one there); it can be picked only on the bulkhead information screen.</summary>
        private void AddBulkheadLine(int bhdID, Line bhdLine, Layer bhdLayer, Dictionary<int, Line> dictBHlines, int? frameNo)
        {
            if (dictBHlines.ContainsKey(bhdID))
            {
                m_frame2dView.Entities.Remove(dictBHlines[bhdID]);
                dictBHlines.Remove(bhdID);
            }
            dictBHlines.Add(bhdID, bhdLine);
            bhdLine.EntityData = new EntityData { Id = bhdID, FrameNo = frameNo };
            m_frame2dView.Entities.Add(bhdLine, m_frame2dView.Layers.IndexOf(bhdLayer), System.Drawing.Color.Black);
            bhdLine.Selectable = CurrentViewName == "BulkheadInformation";
        }
        private void AddCargoHoldToProfile(int bhdID, Line bhdLine, Layer bhdLayer, Dictionary<int, Line> dictBHlines, int frameNo) =>
            AddBulkheadLine(bhdID, bhdLine, bhdLayer, dictBHlines, frameNo);
        private void AddLineToFrameTable(int bhdID, Line bhdLine, Layer bhdLayer, Dictionary<int, Line> dictBHlines, int frameNo) =>
            AddBulkheadLine(bhdID, bhdLine, bhdLayer, dictBHlines, frameNo);

        /// <summary>Fills the space between two bulkhead lines (current and previous, start and end points) with a planar surface on the cargo layer.</summary>
        private void DrawTankPlanar(Point3D currentStart, Point3D currentEnd, Point3D prevStart, Point3D prevEnd,
            int bhdID, Layer cargoLayer, Dictionary<int, PlanarSurface> dictPlanars, string tankName)
        {
            if (bhdID - 1 == 0)
                return;
            var composite = new CompositeCurve();
            composite.CurveList.Add(new Line(currentStart, prevStart));
            composite.CurveList.Add(new Line(currentEnd, prevEnd));
            composite.CurveList.Add(new Line(currentEnd, currentStart));
            composite.CurveList.Add(new Line(prevEnd, prevStart));
            composite.Regen(0.1);
            var planar = Surface.CreatePlanar(composite);
            planar.Regen(0.01);
            SetCargoSpaceData(bhdID, dictPlanars, planar, tankName, cargoLayer);
        }
        private void DrawPlanarInPlaneViewBetweenInsideLine(Point3D currentStart, Point3D currentEnd, Point3D prevStart, Point3D prevEnd,
            int bhdID, Layer cargoLayer, Dictionary<int, PlanarSurface> dictPlanars) =>
            DrawTankPlanar(currentStart, currentEnd, prevStart, prevEnd, bhdID, cargoLayer, dictPlanars, "none");
        private void AddCargoHoldsToProfile(Point3D currentStart, Point3D currentEnd, Point3D prevStart, Point3D prevEnd,
            int bhdID, Layer cargoLayer, Dictionary<int, PlanarSurface> dictPlanars, string tankName) =>
            DrawTankPlanar(currentStart, currentEnd, prevStart, prevEnd, bhdID, cargoLayer, dictPlanars, tankName);

        /// <summary>Puts a cargo space surface on the layer under the space number (the one before the bulkhead), replacing the one there.</summary>
        private void SetCargoSpaceData(int bhdID, Dictionary<int, PlanarSurface> dictionary, PlanarSurface bhdPlane, string textInfo, Layer layer)
        {
            if (dictionary.ContainsKey(bhdID - 1))
            {
                m_frame2dView.Entities.Remove(dictionary[bhdID - 1]);
                dictionary.Remove(bhdID - 1);
            }
            bhdPlane.ColorMethod = colorMethodType.byLayer;
            bhdPlane.Color = _bhdBackColor;
            bhdPlane.EntityData = new EntityData { Id = bhdID - 1, TextInfo = textInfo };
            dictionary.Add(bhdID - 1, bhdPlane);
            m_frame2dView.Entities.Add(bhdPlane, m_frame2dView.Layers.IndexOf(layer));
            bhdPlane.Selectable = CurrentViewName != string.Empty;
        }

        /// <summary>Draws the two lines joining a bulkhead to the previous one; on the bulkhead information screen the dotted ones are the side tank bulkheads, kept by number.</summary>
        private void DrawBulkheadOutline(Point3D currentStart, Point3D currentEnd, Point3D prevStart, Point3D prevEnd, int bhdID, Layer bhdLayer, int? frameNo)
        {
            var lineA = new Line(currentStart, prevStart);
            var lineB = new Line(currentEnd, prevEnd);
            lineA.Regen(0.01);
            lineB.Regen(0.01);
            m_frame2dView.Entities.Add(lineA, m_frame2dView.Layers.IndexOf(bhdLayer));
            m_frame2dView.Entities.Add(lineB, m_frame2dView.Layers.IndexOf(bhdLayer));
            if (CurrentViewName == "BulkheadInformation" && bhdLayer == bhdLayerDotted)
            {
                AddBulkheadLine(bhdID, lineB, bhdLayer, _dictBHlinesDHOTSidePTank, frameNo);
                AddBulkheadLine(bhdID, lineA, bhdLayer, _dictBHlinesDHOTSideSTank, frameNo);
                lineA.Selectable = lineB.Selectable = true;
            }
            else
            {
                lineA.Selectable = lineB.Selectable = false;
            }
        }
        private void AddBhdInPlaneForFrameTable(Point3D currentStart, Point3D currentEnd, Point3D prevStart, Point3D prevEnd, int bhdID, Layer bhdLayer) =>
            DrawBulkheadOutline(currentStart, currentEnd, prevStart, prevEnd, bhdID, bhdLayer, null);
        private void AddBulkHeadsToProfile(Point3D currentStart, Point3D currentEnd, Point3D prevStart, Point3D prevEnd, int bhdID, Layer bhdLayer) =>
            DrawBulkheadOutline(currentStart, currentEnd, prevStart, prevEnd, bhdID, bhdLayer, null);

        /// <summary>Highlights a bulkhead: a raised mark on its ruler tick, the tick's frame label in red and a red bulkhead label (Aft Peak BHD for the first).</summary>
        private void CreateBcHighlight(Line frameLine, int bhIndex, int counter, int? frameNo, Layer bhdLayer, LabelList labelList)
        {
            MarkRulerTick(frameLine, frameNo, bhdLayer);
            var alignment = CurrentShipType() == ShipType.Tanker ? System.Drawing.ContentAlignment.MiddleLeft : System.Drawing.ContentAlignment.MiddleCenter;
            if (bhIndex == 0)
            {
                labelList.Add(new TextOnly(frameLine.StartPoint.X, frameLine.StartPoint.Y - 10, 0, "Aft Peak", _textonlyFont, System.Drawing.Color.Red, alignment));
                labelList.Add(new TextOnly(frameLine.StartPoint.X, frameLine.StartPoint.Y - 13 - _offset, 0, "BHD", _textonlyFont, System.Drawing.Color.Red, alignment));
            }
            else
            {
                labelList.Add(new TextOnly(frameLine.StartPoint.X, frameLine.StartPoint.Y - 10, 0, "BHD" + counter, _textonlyFont, System.Drawing.Color.Red, System.Drawing.ContentAlignment.MiddleCenter));
            }
        }
        private void HighlightCenterBulkhead(Line frameLine, int bhIndex, int counter, int? frameNo, Layer bhdLayer, LabelList labelList) =>
            CreateBcHighlight(frameLine, bhIndex, counter, frameNo, bhdLayer, labelList);
        private void DrawRulerForCargoHold(Line frameLine, int bhIndex, int counter, int frameNo, Layer bhdLayer, LabelList labelList) =>
            CreateBcHighlight(frameLine, bhIndex, counter, frameNo, bhdLayer, labelList);

        /// <summary>Highlights a side tank bulkhead of a double hull tanker (label "BHD A n").</summary>
        private void HighlightSideBulkhead(Line frameLine, int bhIndex, int counter, int? frameNo, Layer bhdLayer)
        {
            MarkRulerTick(frameLine, frameNo, bhdLayer);
            _dhotBulkHeadLabels.Add(new TextOnly(frameLine.StartPoint.X, frameLine.StartPoint.Y - 14, 0, "BHD A" + counter, _textonlyFont, System.Drawing.Color.Red, System.Drawing.ContentAlignment.MiddleCenter));
        }

        /// <summary>Clears the earlier pick, marks the ruler tick with a raised line and turns its frame label red.</summary>
        private void MarkRulerTick(Line frameLine, int? frameNo, Layer bhdLayer)
        {
            var picked = m_frame2dView.Entities.Where(p => p.Color == System.Drawing.Color.Red || p.Selected).ToList();
            picked.ForEach(p => { p.Color = System.Drawing.Color.Black; p.Selected = false; });
            _selectedRuler1 = new Line(frameLine.StartPoint.X, frameLine.StartPoint.Y, frameLine.StartPoint.X, frameLine.StartPoint.Y + 10);
            _selectedRuler1.EntityData = new EntityData { StructureType = FrameStructureType.MarkingOfFrameMeasureLongRule };
            m_frame2dView.Entities.Add(_selectedRuler1, m_frame2dView.Layers.IndexOf(bhdLayer));
            _selectedRuler1.Selected = true;
            frameLine.Selected = true;
            if (m_frame2dView.Labels.FirstOrDefault(p => (p as TextOnly)?.Text == frameNo.ToString()) is TextOnly label)
                label.Color = System.Drawing.Color.Red;
        }

        /// <summary>Selects the bulkhead lines of the layer that stand at the frame.</summary>
        private void BHDlinesHighlighting(int? frameNumber, string identifier, int? id, Layer layer)
        {
            int layerIndex = m_frame2dView.Layers.IndexOf(layer);
            foreach (var line in m_frame2dView.Entities.Where(e => e.LayerIndex == layerIndex && e.EntityData is EntityData data && data.FrameNo == frameNumber))
                line.Selected = true;
        }

        /// <summary>Selects the cargo space between two bulkhead frames.</summary>
        private void HighLightCargoTank(int? frameNoStart, int? frameNoEnd, int cargoID, ObservableCollection<object> cargoHolds) =>
            SelectCargoHold(frameNoStart, frameNoEnd, cargoLayerProfile, cargoID, "none");

        /// <summary>Selects the cargo spaces whose bounding bulkheads stand between the two frames.</summary>
        private void Highlight(int? minFrameNo, int? maxFrameNo, int cargoID) =>
            SelectCargoHold(minFrameNo, maxFrameNo, bhdLayerPlane, cargoID, "none");
        #endregion
    }
}

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimFrameViewport
    {
        #region Rulers, bulkhead information and stools
        /// <summary>Works the frame numbers at the AP, FP and AE out again from the ruler (they follow the view).</summary>
        private void NearestFrameForRulers() => DisplayFrameNumbers();

        /// <summary>Takes the bulkhead ruler and its frame numbers off the view.</summary>
        private void ClearExistBulHeadFrameNumbers()
        {
            ClearLabels(_bhdRulerLabels);
            DeleteLayer(m_frame2dView.Layers.IndexOf(bhdLayerRuler));
        }
        private void UpDateBulkheadText(int layerIndex) => RegenerateLayer(layerIndex);

        /// <summary>Redraws the stool lines a bulkhead row's property stands for (corrugation direction, forward or after frame).</summary>
        private void UpdateBulkheadLongitudinalTextLabel(int index, string propertyName)
        {
            DeleteStool(index, propertyName);
            if (propertyName == m_strForwardFN)
                DrawFwdFN(index, propertyName);
            else if (propertyName == m_strAfterFN)
                DrawAftFN(index, propertyName);
            else if (propertyName == m_strCorrDirection)
                DrawCorrDirection(index);
        }

        /// <summary>Draws the upper stool of a bulkhead row: two lines half a unit either side of its profile line up to a quarter of the depth, closed on top.</summary>
        private void DrawUpperStool(int index, string propertyName)
        {
            if (!_dictBHlinesProfile.ContainsKey(index + 1))
                return;
            Line line = _dictBHlinesProfile[index + 1];
            double top = line.StartPoint.Y + (2.5 * (_mouldedD / 10));
            DrawUpperStool(new Line(line.EndPoint.X + .5, line.EndPoint.Y, line.StartPoint.X + .5, top), index, propertyName);
            DrawUpperStool(new Line(line.EndPoint.X - .5, line.EndPoint.Y, line.StartPoint.X - .5, top), index, propertyName);
            DrawUpperStool(new Line(line.StartPoint.X + .5, top, line.StartPoint.X - .5, top), index, propertyName);
        }
        private void DrawUpperStool(Line line, int index, string propertyName) => AddLowerStoolEntity(line, index, propertyName);

        /// <summary>Sets the X position of the first bulkhead line of the profile from its frame on the ruler.</summary>
        private void FirstbulkheadXPos(int index, string propertyName)
        {
            if (_dictBHlinesProfile.ContainsKey(index + 1))
                return;
            var frame = GetFN(BulkheadInfoCollection[index].FrameNumber.Value.ToNData());
            if (frame.HasValue)
                AddBulkheadLine(index + 1, new Line(frame.Value, ReferenceY, frame.Value, ReferenceY + _mouldedD), bhdLayerProfile, _dictBHlinesProfile, BulkheadInfoCollection[index].FrameNumber.Value);
        }

        /// <summary>Draws a bulkhead line at its frame across the profile (or the plane view) and keeps it under its number.</summary>
        private void DrawBulkheadLine(int? frameNo, object direction, int number, Layer layer)
        {
            double? x = frameNo.HasValue ? GetFN(frameNo.Value.ToNData()) : null;
            if (!x.HasValue)
                return;
            var dictionary = layer == bhdLayerProfile ? _dictBHlinesProfile : _dictBHlinesPlane;
            double height = layer == bhdLayerProfile ? _mouldedD : _breadth;
            AddBulkheadLine(number, new Line(x.Value, ReferenceY, x.Value, ReferenceY + height), layer, dictionary, frameNo);
        }

        /// <summary>Shows the bulkhead labels again (after a bulkhead row was redrawn).</summary>
        private void DrawBulkheadLablePreview()
        {
            RefreshRender(_bcBulkHeadLabels);
            RefreshRender(_dhotBulkHeadLabels);
        }
        #endregion

        #region Web frames and loads
        /// <summary>Selects the entities that draw the picked web frame rows.</summary>
        private void DisplayAllEntityData(ObservableCollection<object> rows)
        {
            foreach (var entity in m_frame2dView.Entities.Where(e => e.EntityData is EntityData data && data.Tag != null && rows.Contains(data.Tag)))
                entity.Selected = true;
            UpdateViewport();
        }

        /// <summary>The value of the named property of an object (the attribute's value for a data attribute).</summary>
        private object GetPropertyValue(object item, string propertyName)
        {
            object value = item?.GetType().GetProperty(propertyName)?.GetValue(item);
            return value?.GetType().GetProperty("Value")?.GetValue(value) ?? value;
        }

        /// <summary>Selects the frames of a cargo hold (between its aft and fore bulkhead) on the ruler, one section per layer of the hold.</summary>
        private void LoadSectionTable(int aftFrame, int foreFrame, int layerCount)
        {
            foreach (var tick in m_frame2dView.Entities.Where(e => RulerFrame(e) >= aftFrame && RulerFrame(e) <= foreFrame))
                tick.Selected = true;
            UpdateViewport();
        }
        private void CreateSectionTypeTable(int aftFrame, int foreFrame, int layerCount) => LoadSectionTable(aftFrame, foreFrame, layerCount);
        private void LoadCenterSectionTable(int aftFrame, int foreFrame, int layerCount) => LoadSectionTable(aftFrame, foreFrame, layerCount);
        private void LoadSideSectionTable(int aftFrame, int foreFrame, int layerCount) => LoadSectionTable(aftFrame, foreFrame, layerCount);

        /// <summary>The ship type whose web frame ranges are to be set up again (None: keep them).</summary>
        private ShipType _command = ShipType.None;

        /// <summary>Sets the web frame ranges up again for the ship type.</summary>
        private void ApplyShipTypeSettings()
        {
            _WFrameRangeDict.Clear();
            _WFrameRegionDict.Clear();
            PopulateWebDic();
        }

        /// <summary>Hands collection changes of a table on to a handler of its item changes.</summary>
        private static System.Collections.Specialized.NotifyCollectionChangedEventHandler AsCollectionChangedHandler(EventHandler<NotifyCollectionChangeEventArgs> handler) =>
            (sender, e) => handler(sender, new NotifyCollectionChangeEventArgs(Math.Max(e.NewStartingIndex, e.OldStartingIndex), string.Empty));
        #endregion

        #region Geometry
        /// <summary>The centre of the circle of the radius through two points, on the left of the way from the first to the second (on the right when flipped).</summary>
        private static Point3D GetArcCenter(Point3D start, Point3D end, double radius, bool flip)
        {
            var mid = new Point3D((start.X + end.X) / 2, (start.Y + end.Y) / 2, (start.Z + end.Z) / 2);
            var chord = end - start;
            double half = chord.Length / 2;
            double offset = Math.Sqrt(Math.Max(0, radius * radius - half * half));
            // The profile is drawn in the YZ plane: the normal to the chord turns it a quarter about X.
            var normal = new Vector3D(0, -chord.Z, chord.Y);
            normal.Normalize();
            return mid + normal * (flip ? -offset : offset);
        }
        #endregion
    }

    internal static class FrameViewportExtensions
    {
        /// <summary>A frame number as a data attribute.</summary>
        public static Csrs.Common.Base.NDataAttribute<int> ToNData(this int frameNo) => new Csrs.Common.Base.NDataAttribute<int>(frameNo);
    }
}

namespace Csrs.Modeler.Sketcher
{
    /// <summary>The frame sketcher the open screens draw on: the frame viewport registers itself here when it is built.</summary>
    public static class RoughDesignSketcher
    {
        public static IFrameSketcher Current { get; private set; }
        public static void InitializeSketcher(IFrameSketcher sketcher) => Current = sketcher;
    }

    public partial class TwoDimFrameViewport
    {
        #region Screens
        public bool DataSourceShowAllChecked
        {
            get { return (bool)GetValue(DataSourceShowAllCheckedProperty); }
            set { SetValue(DataSourceShowAllCheckedProperty, value); }
        }

        /// <summary>The loads screens' forms (LoadsEyeshotView): the initial layers, a loads screen's layers and picks, a fit of the whole drawing.</summary>
        public void InitializeView() => UpdateWebFrameScreenSelected(string.Empty);
        public void ApplyViewSettings(string viewName) => UpdateWebFrameScreenSelected(viewName);
        public void ZoomFitAll() => m_frame2dView.ZoomFit();
        /// <summary>The report graphics' view of the frames: the whole drawing fitted.</summary>
        public void SetDefaultViews() => ZoomFitAll();

        /// <summary>The camera's zoom factor (the graphics region view applies the layout's image scale).</summary>
        public double ZoomValue { get => m_frame2dView.Camera.ZoomFactor; set => m_frame2dView.Camera.ZoomFactor = value; }

        /// <summary>Picks entities on click (the graphics region's select mode).</summary>
        public void SetSelectMode() => m_frame2dView.ActionMode = actionType.SelectByPick;

        /// <summary>Takes every drawing off the view, so the next screen draws its ship, ruler and bulkheads afresh.</summary>
        public void Clear()
        {
            m_frame2dView.Clear();
            _isProfileViewDrawn = _isBulkheadBCDrawn = _isBulkheadPlaneDrawn = _isBulkheadCTDrawn = _isPlaneViewDrawn = _rulerLoaded = false;
        }

        private string GetCurrentForm() => CurrentViewName;
        private string ControlName() => CurrentViewName;

        /// <summary>Restores the label colours after a screen change.</summary>
        private void ddDimSettings() => ResetLabelColor();

        /// <summary>The viewport's colours: white background, red picks.</summary>
        private void ApplyTheme()
        {
            m_frame2dView.Background.TopColor = System.Drawing.Color.White;
            m_frame2dView.SelectionColor = System.Drawing.Color.Red;
        }

        /// <summary>Shows the frame numbers of the ruler on the screens below the frame table.</summary>
        private void Create2fLevel2DFTLabel() => RefreshRender(_rulerLabels);

        /// <summary>On the cargo screens the cargo spaces are picked, not the bulkheads.</summary>
        private void Set2DViewForCargoHoldViews()
        {
            string view = CurrentViewName.Trim();
            if (view != "CargoHoldView" && view != "CargoTankView" && view != "SteelCoilView" && view != "DraughtView")
                return;
            SetBHDVisible(false);
            foreach (var layer in new[] { cargoLayerProfile, cargoLayerPlane })
                foreach (var entity in m_frame2dView.Entities.Where(e => e.LayerIndex == m_frame2dView.Layers.IndexOf(layer)))
                    entity.Selectable = true;
        }

        /// <summary>On the bulkhead frame table the cargo spaces cannot be picked.</summary>
        private void DisableActionsOnTankAndHold()
        {
            foreach (var layer in new[] { cargoLayerProfile, cargoLayerPlane })
                foreach (var entity in m_frame2dView.Entities.Where(e => e.LayerIndex == m_frame2dView.Layers.IndexOf(layer)))
                    entity.Selectable = false;
        }

        /// <summary>With all web frames shown, a picked bulkhead line selects the other lines of the same bulkhead.</summary>
        private void SelectWebFrameBulkheads()
        {
            var frames = new HashSet<int?>(m_frame2dView.Entities.Where(e => e.Selected && e.EntityData is EntityData).Select(e => ((EntityData)e.EntityData).FrameNo));
            foreach (var entity in m_frame2dView.Entities.Where(e => e.EntityData is EntityData data && data.FrameNo != null && frames.Contains(data.FrameNo)))
                entity.Selected = true;
        }
        #endregion

        #region Plane view
        /// <summary>The outline of the layer stays in the background: it cannot be picked.</summary>
        private void SetBackGoundLabel(int layerIndex)
        {
            foreach (var entity in m_frame2dView.Entities.Where(e => e.LayerIndex == layerIndex))
                entity.Selectable = false;
        }

        /// <summary>Empties the layer and the label list that a full redraw of the plane view fills again.</summary>
        private void SetLayerId(int layerIndex) => DeleteLayer(layerIndex);
        private void SetPlaneViewLabel(LabelList labels) => ClearLabels(labels);
        private void UpdateTextOnlyLabelText(LabelList labels) => RemoveLabelsFromViewport(labels);

        /// <summary>Draws a line of the outline on the layer.</summary>
        private void DrawOutLines(Point3D start, Point3D end, Layer layer)
        {
            var line = new Line(start, end);
            line.Selectable = false;
            m_frame2dView.Entities.Add(line, m_frame2dView.Layers.IndexOf(layer));
        }

        /// <summary>Prepares the plane view for its bulkheads: their lines, spaces and labels are drawn again.</summary>
        private void BreathView()
        {
            foreach (var layer in new[] { bhdLayerPlane, cargoLayerPlane })
                DeleteLayer(m_frame2dView.Layers.IndexOf(layer));
            _dictBHlinesPlane.Clear();
            _dictPlanarsPlane.Clear();
            ClearLabels(_dhotBulkHeadLabels);
        }

        /// <summary>Puts the ruler back on the plane view.</summary>
        private void LoadRulerBCLine()
        {
            if (!m_frame2dView.Layers.Contains(rulerLayer))
                m_frame2dView.Layers.Add(rulerLayer);
            rulerLayer.Visible = true;
            RefreshRender(_rulerLabels);
        }

        /// <summary>Puts the bow (and the aft bulge) outline curves on the plane view when they are missing.</summary>
        private void LoadBowsandBoxOnPlaneViewFrameTable() => AddOutlineCurves(_bowSideTopSpline, _bowSideBtmSpline);
        private void LoadBowAftBulgeOnPlaneViewInFrameTable() => AddOutlineCurves(_sternSideTopSpline, _sternSideBtmSpline);
        private void AddOutlineCurves(params Curve[] curves)
        {
            foreach (var curve in curves.Where(c => c != null && !m_frame2dView.Entities.Contains(c)))
            {
                curve.Selectable = false;
                m_frame2dView.Entities.Add(curve, m_frame2dView.Layers.IndexOf(planeViewLayer));
            }
        }

        /// <summary>How far from a bulkhead's frame position a ruler line may lie to count as its line.</summary>
        private const double BulkheadDistanceTol = 0.01;
        #endregion

        #region Profile view
        /// <summary>Fills the spaces between neighbouring bulkhead lines of the profile as cargo holds.</summary>
        private void DrawCargoHoldsOnDemand()
        {
            foreach (int index in _dictBHlinesProfile.Keys.Where(k => k > 1 && _dictBHlinesProfile.ContainsKey(k - 1)).ToList())
            {
                Line current = _dictBHlinesProfile[index], previous = _dictBHlinesProfile[index - 1];
                DrawTankPlanar(current.StartPoint, current.EndPoint, previous.StartPoint, previous.EndPoint, index, cargoLayerProfile, _dictPlanarsProfile, "none");
            }
        }

        /// <summary>Shows the frame numbers of the ruler drawn above the profile.</summary>
        private void DrawFF() => RefreshRender(_rulerLabels);
        #endregion

        /// <summary>A frame line that bounds the superstructure over the cargo area: the frame it stands at.</summary>
        private class CargoAreaFrameLine
        {
            public Csrs.Common.Base.DataAttribute<int?> StartPoint { get; } = new Csrs.Common.Base.DataAttribute<int?>();
        }

        /// <summary>The frame lines bounding the superstructure over the cargo area (aft and fore).</summary>
        private List<CargoAreaFrameLine> CfgFrameLinesInCargoArea = new List<CargoAreaFrameLine>();
    }
}

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimFrameViewport
    {
        /// <summary>Draws a curve of the outline on the layer.</summary>
        private void DrawOutLines(Entity curve, Layer layer)
        {
            curve.Selectable = false;
            m_frame2dView.Entities.Add(curve, m_frame2dView.Layers.IndexOf(layer));
        }
    }
}
