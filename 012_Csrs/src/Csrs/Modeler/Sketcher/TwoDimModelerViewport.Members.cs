using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Ruler;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Members of the cross-section viewport its pieces use that none of them declares (written
    /// from those callers): the elements InitializeComponent (TwoDimModelerViewport.ReportGraphics) builds, the model collections
    /// the hosting views hand in, and a few short steps.
    /// </summary>
    public partial class TwoDimModelerViewport
    {
        // The layout InitializeComponent builds (the view has no markup).
        private bool _contentLoaded;
        private TornenoRuler hruler;
        private TornenoRuler vruler;
        private System.Windows.Controls.Grid grd;
        private System.Windows.Forms.Integration.WindowsFormsHost winFormHost;
        private System.Windows.Forms.Integration.WindowsFormsHost winForm_trackbar;
        private System.Windows.Forms.TrackBar trackbar_ZoomAllEpp;

        // The model the hosting view shows: the section's nodes, strakes, stiffener groups and
        // properties, end-point positions and compartments, and the open project.
        public ObservableCollectionExtention<NodeDisplay> Node { get; set; }
        public ObservableCollectionExtention<StrakeModel> Strake { get; set; }
        public ObservableCollectionExtention<StiffenerModel> Stiffener { get; set; }
        public ObservableCollectionExtention<StiffenerProperty> StiffenerProperty { get; set; }
        public ObservableCollectionExtention<EPPModel> EPP { get; set; }
        public ObservableCollectionExtention<CompartmentModel> Compartment { get; set; }
        public ProjectModel Project { get; set; }
        public object CompartmentView { get; set; }
        public SectionModel SelectedSection { get => m_selectedSection; set => m_selectedSection = value; }

        /// <summary>Selection by pick is on (the assessment view starts in it).</summary>
        public bool IsSelectModeEnabled { get; set; }

        /// <summary>The collections whose item changes the view follows.</summary>
        private readonly List<object> m_notifiedCollections = new List<object>();

        /// <summary>Follows the collection's item changes (the handlers are attached by the caller); a null collection is left out.</summary>
        private void RegisterCollectionForNotification(object collection)
        {
            if (collection != null && !m_notifiedCollections.Contains(collection))
                m_notifiedCollections.Add(collection);
        }

        /// <summary>Puts the mouse into the given mode (the string modes of SetMode).</summary>
        private void SetViewMode(EMode mode) => SetMode(mode.ToString());

        /// <summary>Redraws the viewport so the action mode just set takes effect.</summary>
        private void ExecuteCommand() => m_modeler2dView.Invalidate();

        /// <summary>Redraws the viewport with the colours of the new selection.</summary>
        private void UpdateSelectionColours() => m_modeler2dView.Invalidate();

        /// <summary>The pick mode (node, geometry, strake ...): setting it goes through the sketcher's SetSelectionMode.</summary>
        private SelectionModeType SelectionModeType
        {
            get => m_modeler2dView.GetSelectionMode();
            set => ((ISketcher)this).SetSelectionMode(value);
        }

        /// <summary>A geometry of the section is being changed or was changed (the sketcher's notice to the hosting views).</summary>
        public event EventHandler<GeometryModificationEventArgs> GeometryUpdated;

        private bool SelectedGeometry_RaiseGeometryModifyingEvent(int geomID)
        {
            RaiseGeometryUpdated(geomID);
            return true;
        }

        private void SelectedGeometry_RaiseGeometryModifiedEvent(int geomID) => RaiseGeometryUpdated(geomID);

        private void RaiseGeometryUpdated(int geomID) =>
            GeometryUpdated?.Invoke(this, new GeometryModificationEventArgs { SectionID = SelectedSection?.SectionID.Value ?? 0, GeometryID = geomID });

        // The viewport's notices to the hosting views: zooming, the pointer's display mode, the
        // selection mode and geometry, and a panel stiffener's arrows being updated or removed.
        public event EventHandler<bool> IsZoomingIn;
        public event EventHandler<DisplayModeType> CoordinateChanged;
        public event EventHandler<SelectionModeType> SelectionModeChanged;
        public event EventHandler<int> SelectedGeometryChanged;
        public event EventHandler<int> PanelStiffenerUpdated;
        public event EventHandler<int[]> PanelStiffenerArrowPointsRemoved;

        private void RaiseIsZoomingInEvent(bool zooming) => IsZoomingIn?.Invoke(this, zooming);
        private void RaiseCoordinateChangedEvent(DisplayModeType mode) => CoordinateChanged?.Invoke(this, mode);
        private void RaiseSelectionModeChangeEvent(SelectionModeType mode) => SelectionModeChanged?.Invoke(this, mode);
        private void RaiseSelectedGeometryChangeEvent(int geomId) => SelectedGeometryChanged?.Invoke(this, geomId);
        private void RaisePanelStiffenerUpdateEvent(int geomId) => PanelStiffenerUpdated?.Invoke(this, geomId);
        private void RaisePanelStiffenerArrowPointsRemoveEvent(int edgeId, int geomId) => PanelStiffenerArrowPointsRemoved?.Invoke(this, new[] { edgeId, geomId });

        /// <summary>The view's background as one solid colour.</summary>
        private void Set3DViewportBackgroundSolidColor(System.Drawing.Color color) =>
            m_modeler2dView.Background = new devDept.Eyeshot.BackgroundSettings(devDept.Eyeshot.backgroundStyleType.Solid, color, color, color, 0.75, null);

        /// <summary>The colour of what is drawn on the view's default layer.</summary>
        private void Set3DViewportDefaultDrawingColor(System.Drawing.Color color)
        {
            if (m_modeler2dView.Layers.Count > 0)
                m_modeler2dView.Layers[0].Color = color;
        }

        // The bound data sources: each change hands the new collection to the model the view
        // shows (its item handlers are attached when the view loads).
        private static void DataSourceChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is ObservableCollectionExtention<NodeDisplay> nodes)
                ((TwoDimModelerViewport)d).Node = nodes;
        }

        private static void DataSourceChangedStrake(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) =>
            ((TwoDimModelerViewport)d).Strake = e.NewValue as ObservableCollectionExtention<StrakeModel>;

        private static void DataSourceStiffLocChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) =>
            ((TwoDimModelerViewport)d).Stiffener = e.NewValue as ObservableCollectionExtention<StiffenerModel>;

        private static void DataSourcestiffpropChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) =>
            ((TwoDimModelerViewport)d).StiffenerProperty = e.NewValue as ObservableCollectionExtention<StiffenerProperty>;

        private static void DataSourceChangedComp(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) =>
            ((TwoDimModelerViewport)d).Compartment = e.NewValue as ObservableCollectionExtention<CompartmentModel>;

        private static void DataSourceChangedEpp(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) =>
            ((TwoDimModelerViewport)d).EPP = e.NewValue as ObservableCollectionExtention<EPPModel>;

        /// <summary>The stiffener tab picked in the hosting view sets what a stiffener pick selects.</summary>
        private static void StiffenerTabChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) =>
            ((ISketcher)d).SetSelectedStiffenerTab((Csrs.Common.CommonEntities.Enumeration.StiffenerSelection)(int)e.NewValue);

        /// <summary>The layers that hold what a display mode shows (its entities and their labels).</summary>
        private IEnumerable<devDept.Eyeshot.Layer> LayersOf(DisplayModeType mode)
        {
            switch (mode)
            {
                case DisplayModeType.GeometryMode: return new[] { m_geometryLayer, m_geomNodeLayer };
                case DisplayModeType.EdgeMode: return new[] { m_edgeLayer };
                case DisplayModeType.StrakeMode: return new[] { m_strakeLayer, m_strakeLabelLayer };
                case DisplayModeType.StiffenerMode:
                case DisplayModeType.StiffenerSpanMode: return new[] { m_stiffenerLayer, m_stiffenerLabelLayer };
                case DisplayModeType.EppMode:
                case DisplayModeType.InputValidationMode: return new[] { m_eppLayer, m_EppLabelLayer };
                case DisplayModeType.SpaceMode: return new[] { m_spaceLayer };
                default: return new devDept.Eyeshot.Layer[0];
            }
        }

        /// <summary>Shows or hides what a display mode draws.</summary>
        private void SetVisibility(DisplayModeType mode, bool visible)
        {
            foreach (var layer in LayersOf(mode))
                if (layer != null)
                    layer.Visible = visible;
        }

        /// <summary>Puts the view in a display mode: the mode is recorded, what it draws is shown and the view redrawn.</summary>
        private void DisplayMode(DisplayModeType mode)
        {
            m_modeler2dView.DisplayModeType = mode;
            SetVisibility(mode, true);
            ((ISketcher)this).UpdateSketcher(true);
        }

        private void DisplayGeomrtryMode() => DisplayMode(DisplayModeType.GeometryMode);
        private void DisplayStrakeMode() => DisplayMode(DisplayModeType.StrakeMode);
        private void DisplayStiffenerMode() => DisplayMode(DisplayModeType.StiffenerMode);
        private void DisplayEppMode() => DisplayMode(DisplayModeType.EppMode);
        private void DisplaySpaceMode() => DisplayMode(DisplayModeType.SpaceMode);
        private void DisplayStiffenerSpanMode() => DisplayMode(DisplayModeType.StiffenerSpanMode);
        private void DisplayDimensionInputValidationMode() => DisplayMode(DisplayModeType.InputValidationMode);

        /// <summary>The points of the geometry's nodes, or of all the section's nodes when the geometry is not in the section.</summary>
        private List<devDept.Geometry.Point3D> NodePointsOf(int geomId) =>
            (m_section.m_geomList.TryGetValue(geomId, out ModelGeometry geometry)
                ? geometry.NodeList.Values.SelectMany(p => p).Distinct().Where(m_section.NodeList.ContainsKey).Select(id => m_section.NodeList[id])
                : m_section.NodeList.Values).Select(p => p.ToPoint3D()).ToList();

        /// <summary>The largest coordinates of the geometry's nodes (when its box is not known).</summary>
        private double[] GetMaxCoordValues(int geomId)
        {
            var points = NodePointsOf(geomId);
            return points.Count == 0 ? new double[3] : new[] { points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z) };
        }

        /// <summary>The smallest coordinates of the geometry's nodes (when its box is not known).</summary>
        private double[] GetMinCoordValues(int geomId)
        {
            var points = NodePointsOf(geomId);
            return points.Count == 0 ? new double[3] : new[] { points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z) };
        }

        private static bool AreCollinear(devDept.Geometry.Point3D start1, devDept.Geometry.Point3D end1, devDept.Geometry.Point3D start2, devDept.Geometry.Point3D end2) =>
            Csrs.Modeler.Utilities.GeometricOperations.AreCollinear(start1, end1, start2, end2);
        /// <summary>A geometry drawn as an open profile: it bounds no space (plating geometries do).</summary>
        private static bool IsOpenProfile(ModelGeometry geometry) => !geometry.bIsSpaceBoundary;

        /// <summary>The pick mode is set again on the view (after the model changed); with clear the selection is dropped first.</summary>
        private void UpdateSelectionMode(bool clear)
        {
            if (clear)
                m_modeler2dView.Entities.ForEach(entity => entity.Selected = false);
            SelectionModeType = m_selectionModeType;
        }
        /// <summary>Hides (true) or shows the panels docked beside the view, in order: the EPP zoom track bar, the horizontal and the vertical ruler; further flags name panels this view has not.</summary>
        private void HideDockPanels(params bool[] hide)
        {
            var panels = new System.Windows.UIElement[] { winForm_trackbar, hruler, vruler };
            for (int i = 0; i < panels.Length && i < hide.Length; i++)
                if (panels[i] != null)
                    panels[i].Visibility = hide[i] ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }
        /// <summary>The plates (the strake layer) show only where strakes are defined on the geometry being edited.</summary>
        private void ShowHidePlate()
        {
            if (m_strakeLayer != null)
                m_strakeLayer.Visible = m_selectedGeometry != null && m_selectedGeometry.StrakeDefined;
            m_modeler2dView.Invalidate();
        }
        /// <summary>Where the geometry's strakes start: the start of its first curve.</summary>
        private static double[] This_StrakeStart(SectionGeometry section, int geomId)
        {
            ModelGeometry geometry = section.GetGeometry(geomId);
            return geometry == null || geometry.CurveList.Count == 0 ? new double[3] : geometry.CurveList[0].StartPoint.ToArray();
        }

        /// <summary>Where a strake of the given width that starts at start ends along the geometry.</summary>
        private static double[] This_StrakeEnd(SectionGeometry section, int geomId, double[] start, double width)
        {
            ModelGeometry geometry = section.GetGeometry(geomId);
            return geometry == null ? new double[3] : geometry.GetEndPointByCurveLengthFromGivenPoint(devDept.Geometry.Utility.DoublesToPointArray3D(start)[0], width);
        }

        /// <summary>The dimension marks of the strakes, by geometry.</summary>
        private readonly Dictionary<int, devDept.Eyeshot.Entities.LinearDim> m_strakeDimensions = new Dictionary<int, devDept.Eyeshot.Entities.LinearDim>();

        /// <summary>Marks the strake's extent on its geometry with a dimension from its start to its end, named after the strake (the last mark of the geometry is replaced).</summary>
        private void Draw_DimPoint(int geomId, string name, double[] start, double[] end, Csrs.Common.CommonEntities.Enumeration.StrakeTypes memberType)
        {
            if (m_strakeDimensions.TryGetValue(geomId, out var old))
                m_modeler2dView.Entities.Remove(old);
            var p1 = devDept.Geometry.Utility.DoublesToPointArray3D(start)[0];
            var p2 = devDept.Geometry.Utility.DoublesToPointArray3D(end)[0];
            var mark = new devDept.Eyeshot.Entities.LinearDim(devDept.Geometry.Plane.YZ, p1, p2, (p1 + p2) / 2, 10) { TextOverride = name + " (" + memberType + ")" };
            m_strakeDimensions[geomId] = mark;
            m_modeler2dView.Entities.Add(mark, m_strakeLabelLayer?.Name ?? string.Empty);
            m_modeler2dView.Invalidate();
        }
        /// <summary>Makes the end-point positions of the geometry with stiffeners; the result records each geometry done.</summary>
        private void CalculateEPPForStiffener(int geomId, Dictionary<int, bool> generated) => generated[geomId] = m_section.GenerateEPPOf(geomId);
        /// <summary>The dimension marks the viewport drew (cleared with the input validation display).</summary>
        private List<devDept.Eyeshot.Entities.LinearDim> m_dimension => m_strakeDimensions.Values.ToList();

        /// <summary>The zoom-all-EPP track bar shows while the EPP validation is on; the view is drawn again when asked.</summary>
        private void RefreshControls(bool redraw)
        {
            winForm_trackbar.Visibility = m_isEppEnabled ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            if (redraw)
                m_modeler2dView.Invalidate();
        }

        /// <summary>The view is drawn again; with regen its entities are regenerated first.</summary>
        public void RefreshView(bool regen)
        {
            if (regen)
                m_modeler2dView.Entities.Regen();
            m_modeler2dView.Invalidate();
        }

        /// <summary>The entities take the legend's colours: they are regenerated and drawn again.</summary>
        private void ChangeLegendColor() => RefreshView(true);
        /// <summary>The selection is dropped (with clear; a highlight just made stays otherwise) and the view drawn again.</summary>
        private void ResetSelection(bool clear)
        {
            if (clear)
                m_modeler2dView.Entities.ForEach(entity => entity.Selected = false);
            m_modeler2dView.Invalidate();
        }

        // The steps the deck loading screen takes, on the view's own: the model's size, the
        // section shown, display only, its load arrows, and the moulded line's Z at a Y.
        public void SetModelNativeSize(double width, double height) => ((ISketcher)this).InitSketcher(width, height);
        /// <summary>With updates on (again), the view is drawn with what was loaded meanwhile.</summary>
        public void EnableAutoUpdate(bool enable = true)
        {
            if (enable)
                RefreshView(true);
        }
        public void SetSectionJConvert(List<int> sectionIds, bool isLoads) =>
            sectionIds.ForEach(id => ((ISketcher)this).LoadSection(LongModelinglModel.Instance.GetSection(id), isLoads));
        public SelectionModeType SelectionModeMulti { get => SelectionModeType; set => SelectionModeType = value; }
        public bool UseCustomLimits { get; set; }
        public void CreateArrowsForSelectedSection(List<Dictionary<Csrs.Common.CommonEntities.Enumeration.DeckLoadType, List<Point3D>>> points, List<int> highlighted, int geomId) =>
            ((ISketcher)this).AddVerticalArrow(points, highlighted, geomId);
        double IKernel.GetSKUPDValueFromMLdataSOC(int geomId, double yCoord, bool fromModel) => ((IKernel)this).GetZInterSectionCoord(geomId, yCoord) ?? 0;

        // The steps the report graphics (015 Graphics) take: the view its factory makes, the
        // report's view settings, and the contact diagram's unit drawing of the ship.
        public void LoadModelerFactory(AbsractModelerFactory factory, EViews type) => Init2DView(factory, type);

        /// <summary>The report's view of the section: display only, without the sketcher's grid and origin symbol.</summary>
        public void SetDefaultViews()
        {
            SelectionModeMulti = SelectionModeType.Display;
            ((ISketcher)this).ShowGrid(false);
            ((ISketcher)this).ShowOrigin(false);
        }

        /// <summary>The unit drawing made and not yet (or already) on the view.</summary>
        private List<devDept.Eyeshot.Entities.Entity> m_unitDrawing;

        /// <summary>
        /// Makes the contact diagram's unit drawing (sizes in mm): the ship's moulded breadth x depth
        /// outline about the centreline, with the breadth dimensioned under the base line and the
        /// depth beside the side; a drawing made before is taken off the view.
        /// </summary>
        void ISketcher.CreateContactUnitDrawing(double depth, double breadth)
        {
            m_unitDrawing?.ForEach(entity => m_modeler2dView.Entities.Remove(entity));
            m_unitDrawing = new List<devDept.Eyeshot.Entities.Entity>();
            double half = breadth / 2, offset = 0.05 * Math.Max(depth, breadth);
            var corners = new[] { new devDept.Geometry.Point3D(0, -half, 0), new devDept.Geometry.Point3D(0, half, 0), new devDept.Geometry.Point3D(0, half, depth), new devDept.Geometry.Point3D(0, -half, depth) };
            for (int i = 0; i < corners.Length; i++)
                m_unitDrawing.Add(new devDept.Eyeshot.Entities.Line(corners[i], corners[(i + 1) % corners.Length]));
            m_unitDrawing.Add(new devDept.Eyeshot.Entities.LinearDim(devDept.Geometry.Plane.YZ, corners[0], corners[1], new devDept.Geometry.Point3D(0, 0, -offset), offset / 2));
            m_unitDrawing.Add(new devDept.Eyeshot.Entities.LinearDim(devDept.Geometry.Plane.YZ, corners[1], corners[2], new devDept.Geometry.Point3D(0, half + offset, depth / 2), offset / 2));
        }

        /// <summary>Puts the unit drawing made on the view, on its own layer; with regen the entities are regenerated before it is drawn.</summary>
        void ISketcher.BuildUnitDrawing(bool regen)
        {
            if (m_modeler2dView.Layers.IndexOf("UnitDrawing") < 0)
                m_modeler2dView.Layers.Add(new devDept.Eyeshot.Layer("UnitDrawing", System.Drawing.Color.Black));
            foreach (var entity in (m_unitDrawing ?? new List<devDept.Eyeshot.Entities.Entity>()).Where(e => !m_modeler2dView.Entities.Contains(e)))
                m_modeler2dView.Entities.Add(entity, "UnitDrawing");
            RefreshView(regen);
        }
    }
}
