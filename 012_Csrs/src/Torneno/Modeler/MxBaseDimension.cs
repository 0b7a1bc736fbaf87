/*
 * Abstract base for a two-click linear dimension tool on the YZ plane of a Modeler2DView. The
 * constructor finds or creates "HighLightLayer" and a marker point tagged "-100000", which later
 * instances reuse. DimensionMouseDown moves through ClicksCount: the first left click picks the
 * start point, the second picks the end point and calls DrawDimension, and the next click clears.
 * DrawDimension builds a LinearDim in the subclass's DimensionPlane, adds it to the viewport and
 * to the static Dimensions list. DimensionMouseMove makes the marker follow the cursor before the
 * second click, then drags the dimension line. MainWindow._isdimensionTextFocused blocks both
 * handlers while it is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Color = System.Drawing.Color;

namespace Csrs.Modeler
{
    abstract partial class MxBaseDimension
    {
        private Modeler2DView m_viewPort;
        private Point3D m_startPoint;
        private Point3D m_endPoint;
        private Point3D m_textPosition;
        /// <summary>
        /// Marker point that follows the cursor before the end point is picked; it is tagged
        /// "-100000" so later instances can find it.
        /// </summary>
        Point m_highlightedFirstPt; // dummy highlighted point for realtime preview
        /// <summary>
        /// Tolerance passed to FindClosestVertex together with the mouse location when snapping to
        /// a vertex.
        /// </summary>
        private const int SELECTIONTOLERANCE = 10;
        private const float HIGHLIGHTEDPOINTSIZE = 3.0f;
        private Color HIGHLIGHTEDPOINTCOLOR = Color.Blue;
        private LinearDim dim;
        protected const int DIMENSIONGAP = 20;
        /// <summary>
        /// Text height is CurrentDimensionScale / 1000 * FontRatio, e.g. a scale of 500 gives 500 /
        /// 1000 * 16 = 8.
        /// </summary>
        private const int FontRatio = 16;

        /// <summary>
        /// Each first and second click appends its point here; ClearALL leaves this list untouched,
        /// so it keeps every point this instance has picked.
        /// </summary>
        public List<Point3D> points = new List<Point3D>();
        /// <summary>
        /// Set only by DrawDimension, so it stays null until the second click; the drag in
        /// DimensionMouseMove and the aligned subclass read it.
        /// </summary>
        protected Line m_dimLine;
        private Layer m_highLightLayer;

        /// <summary>
        /// Static, so it is shared by all instances; DrawDimension appends each new LinearDim, and
        /// Count &gt; 0 is one gate for the drag in DimensionMouseMove.
        /// </summary>
        private static List<LinearDim> m_Dimensions = new List<LinearDim>();

        public MxBaseDimension(Modeler2DView viewPort)
        {
            m_viewPort = viewPort;
            // IndexOf gives -1 when no layer has this name, which means no marker exists yet.
            int indexhightLight = m_viewPort.Layers.IndexOf("HighLightLayer");
            if (indexhightLight == -1)
            {
                m_highLightLayer = new Layer("HighLightLayer", System.Drawing.Color.Red);
                m_viewPort.Layers.Add(m_highLightLayer);
                indexhightLight = m_viewPort.Layers.IndexOf("HighLightLayer");
                // The marker is created once, at the origin with size 6; the EntityData tag is
                // what the else branch searches for.
                m_highlightedFirstPt = new Point(0, 0, 0, 6f);
                m_highlightedFirstPt.ColorMethod = colorMethodType.byEntity;
                m_highlightedFirstPt.EntityData = "-100000";// To differentiate between a visible dim or a highlighted dim
                m_viewPort.Entities.Add(m_highlightedFirstPt, indexhightLight);
                m_viewPort.Refresh();
            }
            else
            {
                // A later instance reuses the tagged marker that the first one added and keeps it
                // hidden until the mouse moves.
                m_highlightedFirstPt = m_viewPort.Entities.FirstOrDefault(p => p.EntityData.ToString() == "-100000") as Point;
                m_highlightedFirstPt.Visible = false;
            }
        }
        internal Point3D StartPoint
        {
            get { return m_startPoint; }
            set { m_startPoint = value; }

        }

        internal Point3D EndPoint
        {
            get { return m_endPoint; }
            set { m_endPoint = value; }
        }

        internal Point3D TextPosition
        {
            get { return m_textPosition; }
            set { m_textPosition = value; }
        }

        public static List<LinearDim> Dimensions
        {
            get { return MxBaseDimension.m_Dimensions; }
            set { MxBaseDimension.m_Dimensions = value; }
        }

        /// <summary>
        /// Values used are 0 (nothing picked), 1 (start point picked) and 2 (end point picked and
        /// dimension drawn).
        /// </summary>
        public int ClicksCount { get; set; }

        public void DimensionMouseMove(MouseEventArgs e)
        {
            // Runs only while the viewport reports actionType.None.
            if (m_viewPort.ActionMode == actionType.None)
            {
                Point3D closestCursorPoint, closestPointOnDimensionLine;
                Vector3D handleRunningOffsetVector = null;
                Plane plane;
                plane = Plane.YZ;
                // Projects the cursor onto the YZ plane; this is the fallback when no vertex is
                // close enough.
                m_viewPort.ScreenToWorld(e.Location, plane, out closestPointOnDimensionLine);
                // Gives null when no vertex lies within SELECTIONTOLERANCE of the cursor.
                m_viewPort.FindClosestVertex(e.Location, SELECTIONTOLERANCE, out closestCursorPoint);

                int selectedIndex = m_viewPort.GetEntityUnderMouseCursor(e.Location);
                Entity selectedentity = selectedIndex < 0 ? null : m_viewPort.Entities[selectedIndex];
                // The marker follows the cursor only before the second click.
                if (this.ClicksCount != 2)
                    if (!MainWindow._isdimensionTextFocused)
                    {
                        // The marker is hidden while the viewport's ismidpoint flag is set.
                        if (!m_viewPort.ismidpoint)
                            m_highlightedFirstPt.Visible = true;
                        else
                        {
                            m_highlightedFirstPt.Visible = false;
                        }


                        // Translating the marker by target minus its current start point moves it
                        // exactly onto the target, e.g. from (0,1,1) to (0,3,2) the offset is
                        // (0,2,1).
                        if (closestCursorPoint != null)
                            handleRunningOffsetVector = Vector3D.Subtract(closestCursorPoint, m_highlightedFirstPt.StartPoint);
                        else
                            handleRunningOffsetVector = Vector3D.Subtract(closestPointOnDimensionLine, m_highlightedFirstPt.StartPoint);

                        m_highlightedFirstPt.TransformBy(new Translation(handleRunningOffsetVector));
                        m_highlightedFirstPt.Regen(0.1);
                        m_viewPort.Invalidate();
                    }
                #region-HandleRunningOffset
                Point3D snapPoint;
                m_viewPort.ScreenToWorld(e.Location, plane, out snapPoint);
                // Drag phase: after the second click, with no mouse button held, the dimension
                // line follows the cursor.
                if (MxBaseDimension.Dimensions.Count > 0 && this.ClicksCount == 2 && e.Button == MouseButtons.None)
                    if (!MainWindow._isdimensionTextFocused)
                    {
                        m_highlightedFirstPt.Visible = false;
                        handleRunningOffsetVector = Vector3D.Subtract(snapPoint, this.m_textPosition);
                        double parameter;
                        m_dimLine.ClosestPointTo(this.m_textPosition, out parameter);
                        Point3D derivative = m_dimLine.TangentAt(parameter);
                        if (this.GetType() != typeof(MxAlignedDimension))
                            derivative.TransformBy(new Rotation(-Math.PI / 2, Vector3D.AxisX));
                        // DimLinePosition ends up at snapPoint, the cursor projected onto the YZ
                        // plane.
                        derivative = snapPoint;
                        // dim is the last LinearDim drawn by this instance.
                        dim.DimLinePosition = derivative;
                        m_viewPort.Entities.Regen();
                        m_viewPort.Invalidate();
                    }
                #endregion
            }
        }

        /// <summary>
        /// Left clicks move through the start, end and reset steps; any other button cancels and
        /// removes this instance's dimension.
        /// </summary>
        public void DimensionMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point3D selectedPt;
                m_viewPort.FindClosestVertex(e.Location, SELECTIONTOLERANCE, out selectedPt);
                Plane plane;
                plane = Plane.YZ;
                // With no vertex near the click, the click is projected onto the YZ plane instead.
                if (selectedPt == null)
                    m_viewPort.ScreenToWorld(e.Location, plane, out selectedPt);
                int selectedIndex = m_viewPort.GetEntityUnderMouseCursor(e.Location);
                Entity selectedentity = selectedIndex < 0 ? null : m_viewPort.Entities[selectedIndex];

                if (!MainWindow._isdimensionTextFocused)
                {
                    // First click: neither end point has been picked yet.
                    if (m_startPoint == null && m_endPoint == null)
                    {
                        if (!m_viewPort.ismidpoint)
                        {
                            m_startPoint = selectedPt;
                        }
                        else
                        {
                            // While ismidpoint is set, the viewport's actualMidPt is used instead
                            // of the clicked location.
                            m_startPoint = m_viewPort.actualMidPt;
                        }
                        points.Add(m_startPoint);
                        ClicksCount = 1;
                        // Starts a fresh rubber-band list anchored at the start point.
                        m_viewPort.RubberBandPoints = new List<Point3D>();
                        m_viewPort.RubberBandPoints.Add(m_startPoint);
                    }
                    else if (m_endPoint == null & m_textPosition == null && ClicksCount < 2)
                    {
                        if (!m_viewPort.ismidpoint)
                        {
                            m_endPoint = selectedPt;
                        }
                        else
                        {
                            m_endPoint = m_viewPort.actualMidPt;
                        }
                        points.Add(m_endPoint);
                        ClicksCount = 2;
                        // Stops the rubber band before the dimension is created.
                        m_viewPort.RubberBandPoints = null;
                        DrawDimension();
                    }
                    else
                    {
                        // Any further click resets the picking state, but the drawn dimension
                        // stays in the viewport.
                        ClearALL();
                    }
                }
            }
            else
            {
                // Setting this flag makes later mouse moves and left clicks skip their main
                // branches for as long as it stays true.
                MainWindow._isdimensionTextFocused = true;
                    ClearALL();
                // Removes this instance's last dimension from the viewport; it stays in the static
                // Dimensions list.
                this.m_viewPort.Entities.Remove(dim);
            }
        }
        public int CheckClicksCount()
        {
            return ClicksCount;
        }
        /// <summary>
        /// Returns the tool to zero clicks, hides the marker and stops the rubber band, without
        /// removing any drawn dimension.
        /// </summary>
        public void ClearALL()
        {
            m_startPoint = null;
            m_endPoint = null;
            m_textPosition = null;
            m_highlightedFirstPt.Visible = false;
            m_viewPort.Invalidate();
            ClicksCount = 0;
            m_viewPort.RubberBandPoints = null;
        }
        public void ClearHighLightPt()
        {
        }
        /// <summary>
        /// Replaces the referenced point with a new red point of size HIGHLIGHTEDPOINTSIZE at
        /// clickedPt and adds it to the viewport.
        /// </summary>
        public void HightLightClickedPt(Point3D clickedPt, ref Point highlightedFirstPt)
        {
            highlightedFirstPt = new Point(clickedPt, HIGHLIGHTEDPOINTSIZE);
            highlightedFirstPt.ColorMethod = colorMethodType.byLayer;
            highlightedFirstPt.Color = Color.Red;
            m_viewPort.Entities.Add(highlightedFirstPt);
            m_viewPort.Entities.Regen();
        }

        protected virtual void DrawDimension()
        {
            // The text starts at the midpoint, e.g. start (0,0,0) and end (0,10,20) give (0,5,10).
            m_textPosition = (this.m_endPoint + this.m_startPoint) / 2;
            #region relocating
            m_dimLine = new Line(m_startPoint, m_endPoint);
            // Z acts as the horizontal axis and Y as the vertical one, e.g. from (0,0,10) to
            // (0,0,0) gives Atan2(0,-10) = π.
            double angle = Math.Atan2(m_endPoint.Y - m_startPoint.Y, m_endPoint.Z - m_startPoint.Z);
            // When the angle is past ±π/2, the endpoints are swapped so the dimension reads the
            // same way as the mirrored plane.
            if (angle > Math.PI / 2 || angle < -Math.PI / 2)
            {
                // The text position is cloned so the LinearDim does not share the m_textPosition
                // object.
                dim = new LinearDim(DimensionPlane(), this.m_endPoint, this.m_startPoint, m_textPosition.Clone() as Point3D, MainWindow.CurrentDimensionScale / 1000.0 * FontRatio);
            }
            else
            {
                dim = new LinearDim(DimensionPlane(), this.m_startPoint, this.m_endPoint, m_textPosition.Clone() as Point3D, MainWindow.CurrentDimensionScale / 1000.0 * FontRatio)
                {

                };
            }
            #endregion
            // Measured values are shown as whole numbers.
            dim.NumberOfDecimals = 0;
            // Backward is set only for the aligned subclass.
            if (this.GetType() == typeof(MxAlignedDimension))
                dim.Backward = true;
            MxBaseDimension.Dimensions.Add(dim);
            dim.ColorMethod = colorMethodType.byLayer;
            dim.Color = Color.Blue;
            m_viewPort.Entities.Add(dim);
            // The dimension cannot be selected, so picking in the viewport passes over it.
            dim.Selectable = false;
            m_viewPort.Entities.Regen();
            m_viewPort.Invalidate();
        }

        /// <summary>
        /// Each subclass supplies the plane the LinearDim is built in; the aligned subclass needs
        /// m_dimLine to be set first.
        /// </summary>
        protected abstract Plane DimensionPlane();
        /// <summary>
        /// Not called within this class; each subclass returns TextPosition.
        /// </summary>
        protected abstract Point3D DimesionTextPosition();

    }
}
