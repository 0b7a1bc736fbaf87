using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Modeler.Enum;
using Csrs.Modeler.Event;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Interfaces.ILongitudinal;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Transverse;
using Csrs.Modeler.Views;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using IEntity = Csrs.Modeler.Interfaces.Transverse.IEntity;

namespace Csrs.Modeler.Sketcher.Transverse
{
    /// <summary>Makes the cursor of a sketch command (the transverse viewport keeps one per command).</summary>
    public delegate System.Windows.Forms.Cursor CursorCreator();

    /// <summary>
    /// The transverse viewport's members that its pieces call and none of them holds (written from
    /// their callers): the adds and removes under the names each piece uses, the plane and point
    /// steps under their other names, the top view, the modes and the toolbar.
    /// </summary>
    public partial class TxTwoDimModelerViewPort
    {
        /// <summary>The entities of the top (shipside) view.</summary>
        private EntityList SecondEntities => TopViewEntities;

        /// <summary>The work area the seam steps read nodes from and refresh: the viewport itself.</summary>
        private TxTwoDimModelerViewPort WorkArea => this;

        #region Adding and removing under the pieces' names

        private bool AddDataModelEntity(IEntity entity, string layerName, EViewports viewport) => AddEntity(entity, layerName, viewport);
        private bool RemoveDataModelEntity(IEntity entity, EViewports viewport) => RemoveEntity(entity, viewport);
        private bool AddComponent(IEntity entity, string layerName, EViewports viewport) => AddEntity(entity, layerName, viewport);
        private bool RemoveComponent(IEntity entity, EViewports viewport) => RemoveEntity(entity, viewport);
        private bool AddEntityToViewport(IEntity entity, string layerName) => AddEntity(entity, layerName);
        private bool RemoveEntityFromViewport(IEntity entity) => RemoveEntity(entity);
        private bool AddTxWireToViewport(IEntity entity, string layerName, EViewports viewport) => AddEntity(entity, layerName, viewport);
        /// <summary>The structure's outline goes on the geometry layer.</summary>
        private bool AddTxWireToViewport(IEntity entity, EViewports viewport) => AddEntity(entity, "Geometry", viewport);
        private bool RemoveTxWireFromViewport(IEntity entity, EViewports viewport) => RemoveEntity(entity, viewport);
        private bool RemoveTxSegment(ITxSegment segment, EViewports viewport) => RemoveEntity(segment, viewport);
        private bool RemoveTxStrakes(ITxStrakes strake) => RemoveEntity(strake);
        private bool RemoveTxSeamLine(ITxSeamLine seamLine) => RemoveEntity(seamLine);
        private bool RemoveTxStiffenerProperty(ITxStiffenerProperty stiffener) => RemoveEntity(stiffener);
        private bool RemoveTxHorizontalStringer(ITxHorizontalStringer stringer) => RemoveEntity(stringer);

        /// <summary>Removes the group's stiffeners and its pieces split at the stringers.</summary>
        private bool RemoveTxStiffenerGroup(ITxStiffenerGroup group) => ((ITxSketcher)this).RemoveStiffenerGroup(group);

        private static bool AddEPPEntity(TxTwoDimModelerViewPort sketcher, ITxEpp epp, string layerName, EViewports viewport) => sketcher.AddEntity(epp, layerName, viewport);
        private static bool RemoveEpp(TxTwoDimModelerViewPort sketcher, ITxEpp epp, EViewports viewport) => sketcher.RemoveEntity(epp, viewport);

        /// <summary>A transverse segment of the longitudinal section, drawn on the segment layer.</summary>
        private static bool RenderTransverse(TxTwoDimModelerViewPort sketcher, ITxSegment segment, EViewports viewport) => sketcher.AddEntity(segment, "Segment", viewport);
        private static bool RenderLongitudinalStrakes(TxTwoDimModelerViewPort sketcher, ILongStrake strake) => sketcher.AddEntity(strake, "LongitudinalStrakes");

        /// <summary>Draws each stiffener of the groups (or the stiffeners given) on the longitudinal stiffener layer.</summary>
        private static bool RenderStiffeners(TxTwoDimModelerViewPort sketcher, params ILongStiffenerGroup[] groups) =>
            RenderStiffeners(sketcher, groups.SelectMany(g => g.Stiffeners.Values).ToArray());
        private static bool RenderStiffeners(TxTwoDimModelerViewPort sketcher, params ILongStiffener[] stiffeners) =>
            ((ITxSketcher)sketcher).AddLongStiffener(stiffeners);
        private static bool RemoveStiffenerFromViewport(TxTwoDimModelerViewPort sketcher, params ILongStiffener[] stiffeners) =>
            ((ITxSketcher)sketcher).RemoveLongStiffeners(stiffeners);

        /// <summary>The view's pick manager forgets its operation and selection (after the view was cleared).</summary>
        internal void ResetPickAnalyzerOf(EViewports viewport) =>
            (viewport == EViewports.TopView ? m_topViewPickAnalyser : m_pickAnalyser)?.ClearCommand();

        /// <summary>Clears the sketch steps of the view (the view's selection and the pick command).</summary>
        private void ClearTemporaryEntities(EViewports viewport)
        {
            var pickManager = viewport == EViewports.TopView ? m_topViewPickAnalyser : m_pickAnalyser;
            pickManager?.ClearCommand();
        }

        #endregion

        #region Points and planes under the pieces' names

        private static TxNode ConvertToTxNode(double[] coord) => Conversions.ConvertToTxNode(coord);
        private List<Point2D> GetPointListByPlane(List<ITxNode> points, EPlaneType plane) => Get2DPoints(points, plane);
        private List<Point2D> ConvertToTxNodePointsList(List<Point3D> points, EPlaneType plane) => Get2DPoints(points, plane);
        private Point2D ConvertPoint3DToPlane(Point3D point, EPlaneType plane) => Get2dPoint(point, plane);
        private Point3D ConvertPointToPlane(Point2D point, EPlaneType plane) => Get3dPoint(point, plane);
        private List<ITxSegment> GetPoints(List<ITxSegment> segments) => GetClosedSegments(segments);
        private List<ITxNode> GetStiffenerCoordinates(double spacing, int count, ICurve curve, Point3D start) => GetStiffCoord(spacing, count, curve, start);
        private Point3D GetCrossingCoordinateForStiffener(double spacing, List<ICurve> curves, Point3D start, bool bHorizontal) => GetStiffCoord(spacing, curves, start, bHorizontal);

        /// <summary>Whether the node lies inside the polygon of the boundary points (in the plane).</summary>
        private bool CheckRange(ITxNode node, List<Point2D> boundary, EPlaneType plane) =>
            node != null && devDept.Geometry.Utility.PointInPolygon(Get2dPoint(node, plane), boundary);

        /// <summary>Whether the point lies inside the polygon of the points or on one of its edges (in the plane).</summary>
        private bool IsTouchingOrInside(ITxNode point, List<ITxNode> polygon, EPlaneType plane)
        {
            var outline = Get2DPoints(polygon, plane);
            return devDept.Geometry.Utility.PointInPolygon(Get2dPoint(point, plane), outline, 0.01) != pointStatusType.Outside;
        }

        /// <summary>Whether the point lies inside the closed wire, off its outline (in the section plane).</summary>
        private bool IsInside(ITxNode point, ITxWire wire)
        {
            var outline = Get2DPoints(((Entity)wire).Vertices ?? new List<Point3D>(), EPlaneType.YZ);
            return devDept.Geometry.Utility.PointInPolygon(Get2dPoint(point, EPlaneType.YZ), outline, 0.01) == pointStatusType.Inside;
        }

        /// <summary>The node at the coordinates: a node of the sketch there, else a new one.</summary>
        private ITxNode FindNodeAtPoint(double[] coord)
        {
            var node = ConvertToTxNode(coord);
            return Entities?.OfType<ITxSegment>().SelectMany(s => new[] { s.StartPt, s.EndPt })
                       .FirstOrDefault(n => n != null && n.GetClosestPoint(node) <= 0.01) ?? node;
        }

        /// <summary>Redraws the sketch after a seam changed (the property grid reads the model when shown).</summary>
        private void ResetPropertyGrid(bool regen) => ((ITxSketcher)this).UpdateSketcher(regen);

        /// <summary>Brings the limit segment into the transverse section plane (X = 0).</summary>
        private static void ConvertIsoToTrans(IEntity limit)
        {
            if (limit is Entity entity)
            {
                entity.Scale(new Point3D(0, 0, 0), 0, 1, 1);
                entity.Regen(0.01);
            }
        }

        /// <summary>
        /// The point on the limit curves the offset away from the point along Y (bHorizontal) or Z:
        /// where the line through the shifted point, across the limits, meets them.
        /// </summary>
        internal Point3D DetermineStartPointByOffset(double offset, List<ICurve> limits, Point3D point, bool bHorizontal) =>
            GetStiffCoord(offset, limits, point, bHorizontal);

        /// <summary>The sketch's wires that run between the two segments (meet both).</summary>
        private List<ITxWire> FindBetweenBoundary(IEntity firstSegment, IEntity secondSegment)
        {
            var wires = Entities?.OfType<ITxWire>().ToList() ?? new List<ITxWire>();
            return wires.Where(w => w != firstSegment && w != secondSegment
                                    && firstSegment.GetIntersectionPoints(w).Count > 0 && secondSegment.GetIntersectionPoints(w).Count > 0).ToList();
        }

        #endregion

        /// <summary>Cuts the surfaces by the splitting surfaces, or by the lines, in turn.</summary>
        private List<PlanarSurface> SplitSurface(List<PlanarSurface> surfaces, List<Surface> splitters) => SplitSurfaces(surfaces, splitters);
        private List<PlanarSurface> SplitSurface(List<PlanarSurface> surfaces, List<ITxLine> lines) => SplitSurfacesUsingLine(surfaces, lines);

        /// <summary>A longitudinal strake over the curve.</summary>
        private static ILongStrake RebuildStrake(CompositeCurve curve) => new LongStrakes(curve);

        /// <summary>
        /// Draws the transverse section: for each structure its outline, openings, face plates,
        /// brackets, webs and stringers, its seam lines and strakes, its stiffeners and EPPs, then
        /// the longitudinal section it is cut from. False when the section holds nothing to draw.
        /// </summary>
        private bool LoadModel(EntityList entities, TxSection section)
        {
            bool loaded = false;
            foreach (ITxStructure structure in section.StructuresList.Values)
            {
                var geometry = structure.Geometry;
                if (geometry != null)
                {
                    loaded |= geometry.Boundary != null && AddEntity(geometry.Boundary, "Geometry");
                    geometry.Openings.Values.ToList().ForEach(w => loaded |= AddEntity(w, "Opening"));
                    geometry.FacePlates.Values.ToList().ForEach(w => loaded |= AddEntity(w, "FacePlate"));
                    geometry.TrippingBrackets.Values.ToList().ForEach(w => loaded |= AddEntity(w, "TrippingBracket"));
                    geometry.Brackets.Values.ToList().ForEach(w => loaded |= AddEntity(w, "Bracket"));
                    geometry.TransWeb.Values.ToList().ForEach(w => loaded |= AddEntity(w, "TransWeb"));
                    geometry.HorizontalStringer.Values.ToList().ForEach(w => loaded |= AddEntity(w, "HorizontalStringer"));
                }
                structure.Strakes?.SeamLines.Values.ToList().ForEach(s => loaded |= AddEntity(s, "Seam"));
                structure.Strakes?.Strakes.Values.ToList().ForEach(s => loaded |= AddEntity(s, "Strake"));
                structure.Stiffeners?.Stiffeners.Values.ToList().ForEach(s => loaded |= AddEntity(s, LayerTypes.StiffenerLocationLayer.ToString()));
                structure.Epps?.Epps.Values.ToList().ForEach(e => loaded |= AddEntity(e, "EPP"));
            }
            if (section.RefLongSection != null)
                LoadSection(section.RefLongSection);
            return loaded;
        }

        /// <summary>Makes the section view, its layers, toolbar and pick manager, and follows its loading and resizing.</summary>
        private void CreateSubscription()
        {
            InitLayers();
            InitializeModelerView();
            InitializeView();
            Loaded += UserControl_Loaded;
            ViewportGrid.SizeChanged += Grid_SizeChanged;
        }

        #region Views

        private ViewportLayout GetModelHost() => m_modeler2dView;
        private ViewportLayout GetSecondModelHost() => m_modeler2dSecondView;

        /// <summary>Shows or hides the top (shipside) view, making it on first use.</summary>
        private void SetTopView(bool isVisible) => InitializeSecondViewport(isVisible);

        /// <summary>Redraws both views.</summary>
        private void RefreshViewport(TxTwoDimModelerViewPort sketcher, bool regen) => ((ITxSketcher)sketcher).UpdateSketcher(regen);

        /// <summary>Makes the layers of the tab visible in both views.</summary>
        private void SetCommon(string mode, EViewports viewport)
        {
            SetVisibility(mode, viewport);
            SetSelectionMode(mode, viewport);
            SetToolBarMode(mode, viewport);
        }

        /// <summary>The deck tabs also show the deck's geometry and girders.</summary>
        private void SetDeck(string mode, EViewports viewport)
        {
            bool deck = mode != null && mode.Contains("Deck");
            Layers?.Where(l => l.Name == "DeckGeometry" || l.Name == "DeckGirder").ToList().ForEach(l => l.Visible = deck);
        }

        /// <summary>The mid-body tabs that place face plates, tripping brackets and stringers show the top view beside the section.</summary>
        private void SetMidBody(string mode, EViewports viewport)
        {
            if (mode == "FacePlateHSTab" || mode == "TrippingBracketTab" || mode == "HorizontalStringerTab")
                SetTopView(true);
        }

        /// <summary>Cancels the operation of the view and resets its cursor and toolbar.</summary>
        private void OnOperationCancelled(EViewports viewport)
        {
            (viewport == EViewports.TopView ? m_topViewPickAnalyser : m_pickAnalyser)?.ClearCommand();
            if (viewport == EViewports.TopView)
                ResetTopViewCursor();
            else
                ResetCursor(viewport);
        }

        private void ResetTopViewCursor(EViewports viewport)
        {
            ResetTopViewCursor();
            m_bCurs = false;
        }

        private void ResetTopViewButtons(ViewportLayout view, ToolBarButton button) => TogglePushStates(view, button);

        /// <summary>Releases the top view's buttons but the one clicked.</summary>
        private void ResetTopViewToolbarButtons(string buttonName) =>
            m_modeler2dSecondView?.ToolBar.Buttons?.Where(b => b.Name != buttonName).ToList().ForEach(b => b.Pushed = false);

        /// <summary>The button pressed starts its sketch command with its cursor.</summary>
        private void EventSketcherOperationButtonPressed(string commandName) => SetPickCommand(commandName);

        /// <summary>Returns the views to plain picking.</summary>
        private void ResetLayout()
        {
            if (m_modeler2dSecondView != null)
                m_modeler2dSecondView.ActionMode = actionType.SelectByPick;
            UpdateLayout();
        }

        /// <summary>The Windows Forms mouse event as the pick manager reads it.</summary>
        private static System.Windows.Forms.MouseEventArgs ParseMouseEvent(System.Windows.Forms.MouseEventArgs e) => CommonUtility.ConvertToMouseEventArgs(e);

        /// <summary>Shows the buttons on the toolbar of the view.</summary>
        private void AssignToolBarButton(EViewports viewport, List<ToolBarButton> buttons) => SetToolBars(viewport, buttons);

        /// <summary>The tab's transverse tags (the labels of the sketch) are hidden.</summary>
        private void HideAllTransverseTags() => m_modeler2dView?.Labels.ForEach(l => l.Visible = false);

        /// <summary>The stiffener tags (the grind marks and their numbers) are removed.</summary>
        private void HideAllStiffenerTags()
        {
            if (Entities == null)
                return;
            var tags = Entities.Where(e => e.LayerName == "DotedLines" || e.LayerName == "Texts").ToList();
            tags.ForEach(t => Entities.Remove(t));
        }

        /// <summary>Sizes the rulers to the view.</summary>
        private void SetRulerScale() => UpdateRulerSize();

        /// <summary>The sketch buttons of the section view.</summary>
        private void SetPlanarWireToolBars() => InitializeToolBarItem();

        /// <summary>The section view's toolbar starts empty, at the bottom.</summary>
        private void BuildToolBar()
        {
            m_modeler2dView.ToolBar.Buttons = new ToolBarButton[0];
            m_modeler2dView.ToolBar.Visible = false;
        }

        /// <summary>A plain 2D look: white background, wireframe, top-down onto the section.</summary>
        private void ApplyViewportStyle()
        {
            m_modeler2dView.DisplayMode = displayType.Wireframe;
            m_modeler2dView.SetView(viewType.Left);
        }

        #endregion
    }

    /// <summary>A text placed on a plane, in one colour (the numbers of the stiffener tags).</summary>
    class TextEntity : devDept.Eyeshot.Entities.Text
    {
        internal TextEntity(string text, Point3D insertionPoint, Plane plane, double height, double width, System.Drawing.Color color)
            : base(plane, insertionPoint, text, height)
        {
            Color = color;
            ColorMethod = colorMethodType.byEntity;
        }
    }

    /// <summary>The program's services the sketcher logs through.</summary>
    static class ApplicationService
    {
        internal static Csrs.Common.Logger Logger => Csrs.Common.Logger.Instance;

        /// <summary>Logs the error message.</summary>
        internal static void Error(this Csrs.Common.Logger logger, string message) => Csrs.Common.Logger.Error(message);

        /// <summary>Logs the nodes (x, y, z each) as a debugging entry.</summary>
        internal static void Debug(this Csrs.Common.Logger logger, List<ITxNode> nodes) =>
            logger.Log(string.Join("; ", nodes.Select(n => $"{n.X}, {n.Y}, {n.Z}")), EnumCategory.Info, EnumPriority.Low);
    }

    /// <summary>The Windows Forms mouse events as the pick managers read them.</summary>
    static class CommonUtility
    {
        internal static System.Windows.Forms.MouseEventArgs ConvertToMouseEventArgs(System.Windows.Forms.MouseEventArgs e) =>
            new System.Windows.Forms.MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
    }

    /// <summary>The probes across a point: a short vertical and a short horizontal line.</summary>
    class CrossingLines
    {
        internal Line _lVert;
        internal Line horizontalLine;

        /// <summary>Whether the curve meets either probe.</summary>
        internal bool Intersects(ICurve curve) => Curve.Intersection(curve, _lVert).Any() || Curve.Intersection(curve, horizontalLine).Any();
    }

    /// <summary>Collects the entities that cross a boundary (or, when asked, lie inside it).</summary>
    class CrossingSearch
    {
        internal TxTwoDimModelerViewPort owner;
        internal ITxWire boundary;
        internal bool bTouchingOrInside;
        internal EPlaneType plane;
        internal List<IEntity> _crossingEntities;

        internal void AddIfCrossing(IEntity entity)
        {
            if (!(entity is ICurve curve))
                return;
            bool crosses = Curve.Intersection(curve, (ICurve)boundary).Any();
            if (!crosses && bTouchingOrInside)
                crosses = owner.IsPointOnCurve(curve.StartPoint.GetInstance<TxNode>(), boundary, true, plane);
            if (crosses)
                _crossingEntities.Add(entity);
        }
    }

    /// <summary>A wire and the plane surface it bounds.</summary>
    class BoundarySurface
    {
        internal CompositeCurve _entity;
        internal Surface surface;
    }

    /// <summary>The two ends of a segment, to order the points where a limit crosses it.</summary>
    class LimitSearch
    {
        internal ITxNode _start;
        internal ITxNode endNode;

        internal double StartDistance(ITxNode point) => point.GetClosestPoint(_start);
        internal double EndDistance(ITxNode point) => point.GetClosestPoint(endNode);
    }

    /// <summary>Tolerances of the transverse sketcher (model units: millimetres).</summary>
    static class Constant
    {
        internal static class Tolerance
        {
            /// <summary>The chordal error surfaces and curves are regenerated with.</summary>
            internal const double WorkTolerance = 0.01;
        }
    }

    /// <summary>Steps on the transverse model the sketcher's pieces call under their own names (written from the callers).</summary>
    static class TxSketcherSteps
    {
        /// <summary>The tolerance in millimetres (the work tolerance is in metres).</summary>
        internal static double ConverToMillimeter(this double value) => value * 1000;

        /// <summary>Whether the points lie within the tolerance of each other.</summary>
        internal static bool Equals(this double tolerance, Point3D first, Point3D second) =>
            first != null && second != null && first.DistanceTo(second) <= tolerance;

        internal static TxNode AsPoint3D(this double[] coord) => new TxNode(coord);
        internal static TxNode AsNode(this Point3D point) => point.GetInstance<TxNode>();
        internal static TxNode ToTxNode(this Point3D point) => point.GetInstance<TxNode>();
        internal static double GetX(this ITxNode node) => node.X;
        internal static double GetZ(this ITxNode node) => node.Z;
        internal static double DistanceTo(this ITxNode node, ITxNode other) => node.GetClosestPoint(other);

        /// <summary>The nodes the segment or wire is drawn through.</summary>
        internal static List<ITxNode> ToList(this ITxSegment segment) => segment.RenderPoints.ToList();
        internal static List<ITxNode> ToList(this ITxWire wire) => wire.RenderPoints.ToList();
        internal static IEnumerable<TResult> Select<TResult>(this ITxWire wire, Func<ITxNode, TResult> selector) => wire.RenderPoints.Select(selector);

        /// <summary>The wire's nodes and whether it closes.</summary>
        extension(ITxWire wire)
        {
            internal IEnumerable<ITxNode> Pts => wire.RenderPoints;
            internal bool IsClosed => wire.IsClosedWire;
        }

        /// <summary>The model's collections under the names of the other version of the transverse model.</summary>
        extension(ITxStructure structure)
        {
            internal ITxGeometryCADModel StructurePlate => structure.Geometry;
            internal Dictionary<int, ITxSeamLine> SeamLines => structure.Strakes.SeamLines;
            internal Dictionary<int, ITxStiffenerGroup> StiffenerGroups => structure.Stiffeners.StiffenerGroups;
            internal Dictionary<int, ITxStiffenerProperty> StiffenerProperties => structure.Stiffeners.Stiffeners;
        }

        extension(ITxGeometryCADModel geometry)
        {
            internal ITxWire PlateHull => geometry.Boundary;
            internal Dictionary<int, ITxHorizontalStringer> HorizontalStringers => geometry.HorizontalStringer;
        }

        internal static List<KeyValuePair<int, ITxStrakes>> ToList(this ITxStrakeCADModel strakes) => strakes.Strakes.ToList();

        extension(ITxHorizontalStringer stringer)
        {
            internal TxHorizontalStringerShape TxTxHorizontalStringerShape => (stringer as TxHorizontalStringer)?.Shape;
        }

        extension(ILongSection section)
        {
            internal Dictionary<int, ITxSegment> Transverses => section.Segments;
            internal Dictionary<int, ILongStiffenerGroup> LongStiffenerGroup => section.StiffenerGroups;
        }

        extension(ILongStiffener stiffener)
        {
            internal double StiffenerHeight => (stiffener as TxLongStiffener)?.StiffenerHeight ?? 0;
            internal double StiffenerThickness => (stiffener as TxLongStiffener)?.StiffenerThickness ?? 0;
            internal List<TxStiffenerSection> Sections => (stiffener as TxLongStiffener)?.Sections ?? new List<TxStiffenerSection>();
            internal Transformation SegmentAlignFactor => (stiffener as TxLongStiffener)?.SegmentAlignFactor ?? new Transformation();
        }

        internal static void GetHeelPlateBoundary(this ILongStiffener stiffener, double height, double thickness, out ITxWire heel)
        {
            heel = null;
            (stiffener as TxLongStiffener)?.GetHeelPlateBoundary(height, thickness, out heel);
        }

        /// <summary>The longitudinal stiffeners a transverse stiffener runs from and to.</summary>
        extension(ITxStiffenerProperty stiffener)
        {
            internal IEntity Stiffener_Side => stiffener.StartSegment;
            internal IEntity Flange_Side => stiffener.EndSegment;
        }

        /// <summary>Moves the stiffener's end to the point.</summary>
        internal static void ModifyPoint(this ITxStiffenerProperty stiffener, double[] coord)
        {
            if (stiffener is Line line)
                line.EndPoint = coord.AsPoint3D();
        }

        extension(ITxEpp epp)
        {
            internal List<ITxEpp> SplitEps => epp.SubEpps;
        }

        internal static TxEpp ToEpp(this PlanarSurface surface) => new TxEpp(surface);
        internal static TxWire ToTxWire(this List<ICurve> curves) => new TxWire(curves);

        extension(IEntity entity)
        {
            internal Point3D LineAbsBoxMin => ((Entity)entity).BoxMin;
            internal Point3D LineAbsBoxMax => ((Entity)entity).BoxMax;
        }

        internal static List<ITxNode> IntersectPoints(this IEntity entity, IEntity other) => entity.GetIntersectionPoints(other);

        /// <summary>The seam's ends moved to the coordinates, its length and its placement angle.</summary>
        internal static void SetStartPoint(this ITxSeamLine seam, double[] coord) => ((Line)seam).StartPoint = coord.AsPoint3D();
        internal static void SetEndPoint(this ITxSeamLine seam, double[] coord) => ((Line)seam).EndPoint = coord.AsPoint3D();
        internal static double GetLength(this ITxSeamLine seam) => ((ICurve)seam).Length();
        internal static double GetPlacementAngle(this ITxSeamLine seam) => seam.Angle;

        extension(ITxFacePlate facePlate)
        {
            internal double Width => (facePlate as TxFacePlate)?.Width ?? 0;
        }

        extension(TxWire wire)
        {
            internal List<ITxSegment> WireSegments => wire.SegmentsList;
        }

        internal static void RecalculateBoundingBox(this TxWire wire, double chordalError) => wire.Regen(chordalError);

        /// <summary>The number of straight segments of the wire.</summary>
        internal static int GetLinesSegmentCount(this ITxWire wire) => ((CompositeCurve)wire).CurveList.OfType<Line>().Count();

        /// <summary>The part of the wire between the two lengths along it; false when the lengths fall outside it.</summary>
        internal static bool GetMidSegment(this ITxWire wire, double startLength, double endLength, out ITxWire portion)
        {
            portion = null;
            var curve = (ICurve)wire;
            if (startLength < 0 || endLength <= startLength || endLength > curve.Length() + 0.01)
                return false;
            if (!curve.GetParamFromLength(startLength, out double t1) || !curve.GetParamFromLength(Math.Min(endLength, curve.Length()), out double t2)
                || !((Curve)curve).SubCurve(t1, t2, out ICurve piece))
                return false;
            portion = new TxWire(piece);
            return true;
        }

        extension(Layer layer)
        {
            internal string LayerName => layer.Name;
        }

        extension(CompositeCurve curve)
        {
            internal List<ICurve> Curves => curve.CurveList;
        }

        extension(Curve)
        {
            /// <summary>0 when the point and the node's Y-Z lie within the tolerance, else the sign of their difference.</summary>
            internal static int ComparePoints(Point2D point, ITxNode node, double tolerance)
            {
                double d = point.DistanceTo(new Point2D(node.Y, node.Z));
                return d <= tolerance ? 0 : point.X + point.Y < node.Y + node.Z ? -1 : 1;
            }
        }

        /// <summary>Steps on a segment: its curve, middle, whether a node lies on it, its pieces and the plane it lies in.</summary>
        extension(ITxSegment segment)
        {
            internal ICurve CurveSegment => (ICurve)segment;
            internal TxNode MidPoint => ((ICurve)segment).PointAtLength(((ICurve)segment).Length() / 2) as TxNode;
        }

        internal static bool ContainsPoint(this ITxSegment segment, ITxNode node) => ((ICurve)segment).PointOnCurve(new Point3D(node.X, node.Y, node.Z), 0.01);
        internal static ITxNode PointAtLength(this ITxSegment segment, double length) => ((ICurve)segment).PointAtLength(length);

        /// <summary>The piece of the segment between the two nodes.</summary>
        internal static void Split(this ITxSegment segment, ITxNode start, ITxNode end, out ITxSegment piece)
        {
            piece = null;
            if (segment is Line)
            {
                SegmentHelper.Trim3DLine(segment, start, end, out piece);
                return;
            }
            if (((Curve)segment).SubCurve(new Point3D(start.X, start.Y, start.Z), new Point3D(end.X, end.Y, end.Z), out ICurve part))
                piece = part is Arc arc ? (ITxSegment)new TxArc(arc) : new TxSpline((Curve)part);
        }

        /// <summary>The X (or Z) of a segment lying in one plane X = const (Z = const); NaN when it does not.</summary>
        internal static double GetX(this ITxSegment segment) => Level(segment, p => p.X);
        internal static double GetZ(this ITxSegment segment) => Level(segment, p => p.Z);

        /// <summary>Moves a segment lying in one plane X = const (Z = const) to the given X (Z).</summary>
        internal static void SetX(this ITxSegment segment, double x)
        {
            double at = segment.GetX();
            if (!double.IsNaN(x) && !double.IsNaN(at))
                ((Entity)segment).Translate(x - at, 0, 0);
        }

        internal static void SetZ(this ITxSegment segment, double z)
        {
            double at = segment.GetZ();
            if (!double.IsNaN(z) && !double.IsNaN(at))
                ((Entity)segment).Translate(0, 0, z - at);
        }

        private static double Level(ITxSegment segment, Func<ITxNode, double> coordinate)
        {
            var values = new[] { segment.StartPt, segment.EndPt }.Where(n => n != null).Select(coordinate).ToList();
            return values.Count > 0 && values.All(v => Math.Abs(v - values[0]) < 1e-9) ? values[0] : double.NaN;
        }

        /// <summary>The segment's end nodes under their other names.</summary>
        extension(ITxSegment segment)
        {
            internal ITxNode StartNode => segment.StartPt;
            internal ITxNode EndNode => segment.EndPt;
            internal ITxNode Start => segment.StartPt;
            internal ITxNode End => segment.EndPt;
            internal ITxNode StartPoint => segment.StartPt;
            internal ITxNode EndPoint => segment.EndPt;
        }

        /// <summary>The stiffeners of a group, in order.</summary>
        internal static IEnumerator<ITxStiffenerProperty> GetEnumerator(this ITxStiffenerGroup group) => group.Stiffeners.GetEnumerator();
        internal static ITxStiffenerProperty First(this ITxStiffenerGroup group) => group.Stiffeners.First();
    }

    /// <summary>The sketcher's steps other pieces call as extensions.</summary>
    static class TransverseSketcherExtensions
    {
        /// <summary>The point on the limits the offset away from the node, along Y (bHorizontal) or Z.</summary>
        internal static Point3D FindNormalPoint(TxTwoDimModelerViewPort sketcher, double offset, List<ICurve> limits, Point3D node, bool bHorizontal) =>
            sketcher.DetermineStartPointByOffset(offset, limits, node, bHorizontal);

        /// <summary>The modes, redraws and pick resets through the sketcher interface.</summary>
        internal static void ChangeMode(this ITxSketcher sketcher, string mode, EViewports viewport) => sketcher.SetMode(mode, viewport);
        internal static void Sketching(this ITxSketcher sketcher, bool regen) => sketcher.UpdateSketcher(regen);
        internal static void ResetPickAnalyzer(this ITxSketcher sketcher, EViewports viewport) => (sketcher as TxTwoDimModelerViewPort)?.ResetPickAnalyzerOf(viewport);
    }

    /// <summary>Makes and sets up the sketcher's second (top, shipside) view.</summary>
    static class TxApplicationHelper
    {
        internal static TxModeler2DView CreateVisualizationViewport() => new TxModeler2DView();

        /// <summary>A flat view of the plan whose rulers follow the sketcher.</summary>
        internal static void Set2DView(TxModeler2DView view, IRulerHost host)
        {
            view.SetView(viewType.Top);
            view.SetRulerHost(host);
        }

        /// <summary>A parallel (or, when not asked, perspective) projection.</summary>
        internal static void AxonometricView(TxModeler2DView view, bool parallel) =>
            view.Camera.ProjectionMode = parallel ? projectionType.Orthographic : projectionType.Perspective;
    }

    /// <summary>Shows or hides the marker lines and their numbers (the stiffener tags) of the sketch.</summary>
    class ShowLinesCommand
    {
        internal static ShowLinesCommand Instance { get; } = new ShowLinesCommand();

        internal void ShowLines(EntityList entities, bool show) =>
            entities?.Where(e => e.LayerName == "DotedLines" || e.LayerName == "Texts").ToList().ForEach(e => e.Visible = show);
    }

    /// <summary>The pick manager's steps under the names the transverse viewport calls them by.</summary>
    static class TxPickManagerSteps
    {
        internal static List<string> GetLayNames(this TxPickManager pickManager, string mode) => pickManager.GetSelectableLayersList(mode);
        internal static int VisiblelayerMode(this TxPickManager pickManager, IEntity entity, bool bSelected) => pickManager.GetLayerIndex(entity, bSelected);
        internal static List<Layer> GetVisibleLayers(this TxPickManager pickManager, string mode) => pickManager.GetVisibleLayersList(mode).Select(name => new Layer(name)).ToList();
        internal static void RemoveSelection(this TxPickManager pickManager) => pickManager.ClearCommand();
        internal static void InitializeOperation(this TxPickManager pickManager) => pickManager.ClearCommand();
        /// <summary>The key and mouse go to no operation until a command is set again.</summary>
        internal static void DistableKeyMouse(this TxPickManager pickManager) => pickManager.ClearCommand();
        internal static void SetPickCommand(this TxPickManager pickManager, string commandName)
        {
            pickManager.ClearCommand();
            pickManager.SetCommand(commandName);
        }
        internal static void HandleCommand(this TxPickManager pickManager, string commandName) => pickManager.SetPickCommand(commandName);
        internal static void AddCommandToQue(this TxPickManager pickManager, OnOperationCompleted completed) => pickManager.OperationCompleted += completed;
        internal static void AddCommandToQue(this TxPickManager pickManager, OnOperationCancelled cancelled) => pickManager.OperationCancelled += cancelled;
        internal static void ProcessSelection(this TxPickManager pickManager, List<Entity> selected, EViewports viewport) => pickManager.ProcessSelectEvent(selected, viewport);
        internal static void SelectedSegmentChanged(this TxPickManager pickManager, List<Entity> selected, EViewports viewport) => pickManager.ProcessSelectEvent(selected, viewport);
        internal static void KeyDown(this TxPickManager pickManager, object sender, System.Windows.Forms.KeyEventArgs e) => pickManager.OnDelete(sender, e);
        internal static void m_m_modeler2dView_KeyDown(this TxPickManager pickManager, object sender, System.Windows.Forms.KeyEventArgs e) => pickManager.OnDelete(sender, e);
        internal static void MouseClick(this TxPickManager pickManager, System.Windows.Forms.MouseEventArgs e) => pickManager.sketcher_MouseClick(new MouseClickEventArgs(e));
        internal static void MouseDown(this TxPickManager pickManager, System.Windows.Forms.MouseEventArgs e) => pickManager.sketcher_MouseDown(new MouseDownEventArgs(e));
        internal static void MouseMove(this TxPickManager pickManager, System.Windows.Forms.MouseEventArgs e) => pickManager.sketcher_MouseMove(new MouseMoveEventArgs(e));
        internal static void MouseUp(this TxPickManager pickManager, System.Windows.Forms.MouseEventArgs e) => pickManager.sketcher_MouseUp(new MouseUpEventArgs(e));
        internal static void m_m_modeler2dView_MouseClick(this TxPickManager pickManager, System.Windows.Forms.MouseEventArgs e) => pickManager.MouseClick(e);
        internal static void m_m_modeler2dView_MouseDown(this TxPickManager pickManager, System.Windows.Forms.MouseEventArgs e) => pickManager.MouseDown(e);
        internal static void m_m_modeler2dView_MouseMove(this TxPickManager pickManager, System.Windows.Forms.MouseEventArgs e) => pickManager.MouseMove(e);
        internal static void m_m_modeler2dView_MouseUp(this TxPickManager pickManager, System.Windows.Forms.MouseEventArgs e) => pickManager.MouseUp(e);
    }
}
