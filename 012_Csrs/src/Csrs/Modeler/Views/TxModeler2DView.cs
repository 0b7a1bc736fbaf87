using System.Collections.Generic;
using System.Drawing;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Modeler.Grid;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Point = System.Drawing.Point;

namespace Csrs.Modeler.Views
{
    /// <summary>
    /// A quad that draws neither edges nor silhouettes, so only its filled face shows.
    /// </summary>
    class QuadPlane : Quad
    {
        internal QuadPlane(Point3D p1, Point3D p2, Point3D p3, Point3D p4):base(p1, p2, p3, p4)
        {
        }

        protected override void DrawSilhouettes(projectionType projectionMode, double[] modelViewProj, int[] viewFrame,
            float screenToWorld, Dictionary<char, CharData> charDefs, Transformation transformation,
            Dictionary<string, Block> blocks)
        {
        }
        protected override void DrawEdges()
        {
        }
    }
    /// <summary>
    /// Modeler view with its toolbar shown at the bottom; the overlay draws a heights-plane
    /// indicator.
    /// </summary>
    internal class TxModeler2DView : Modeler2DView
    {
        private Viewport m_topView;

        private bool m_isActive;
        public TxModeler2DView():base(false)
        {
            ToolBar.Visible = true;
            ToolBar.Position = toolBarPositionType.Bottom;
        }

        public bool Active
        {
            get => m_isActive;
            set => m_isActive = value;
        }

        /// <summary>Whether the view has the focus: it is the active one of the sketcher's views.</summary>
        public bool IsFocused => m_isActive;

        /// <summary>Whether the view is up (made and not disposed).</summary>
        public bool IsLoaded => !IsDisposed;

        /// <summary>The view's size, as the rulers beside it read it.</summary>
        public System.Windows.Size RenderSize => GetRenderSize();

        /// <summary>The plane sketches and labels are placed on: the transverse section's plane.</summary>
        public Plane ActiveWorkingPlane => Plane.YZ;

        /// <summary>The control whose rulers follow the view.</summary>
        internal Csrs.Modeler.Interfaces.IRulerHost RulerHost { get; private set; }

        internal void SetRulerHost(Csrs.Modeler.Interfaces.IRulerHost host) => RulerHost = host;

        /// <summary>The mouse mode (select, zoom, pan ...) of the view.</summary>
        internal void SetActionMode(EMode mode) => InteractionMode = mode;

        /// <summary>Looks straight onto the plane (the shipside view looks onto XY from the top).</summary>
        internal void TopView(Plane plane) => SetView(plane.AxisZ.Z != 0 ? viewType.Top : viewType.Left);

        /// <summary>Scales the entity by the factor about the point, regenerating it when asked.</summary>
        internal void ScaleItem(Entity entity, double factor, Point3D center, bool regen)
        {
            entity.Scale(center, factor);
            if (regen)
                entity.Regen(0.01);
        }
        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
        }
        protected override void DrawOverlay(float drawScale, RectangleF zoomRect)
        {    
            // The indicator is drawn between the two mode switches, so the true/false calls must
            // stay paired around it.
            DrawTxMode(true);
            DrawHeightsPlaneIndicator(drawScale, zoomRect);
            DrawTxMode(false);
        }
        /// <summary>
        /// Sets up a second viewport for the right half of the control, looking down from the top
        /// onto an XY grid.
        /// </summary>
        private void InitTopView()
        {
           m_topView = new Viewport();
           // Placement and size come from the control's current width and height, so this must run
           // after the control has been laid out.
           m_topView.Location = new Point(Width/2, 0);
           m_topView.Size = new Size(Width/2, Height);
           m_topView.ShowLabels = true;
           m_topView.ShowVertices = false;
           m_topView.ToolBar = new ToolBar();
           m_topView.ToolBar.Visible = false;
           m_topView.Background = new BackgroundSettings(backgroundStyleType.Solid, Color.WhiteSmoke, Color.White,
               Color.FromArgb(102, 163, 210), 0.75, null);
           m_topView.Camera = new Camera(new Point3D(0, 0, 0), 100,
               new Quaternion(0.12940952255126034, 0.2241438680420134, 0.4829629131445341, 0.8365163037378079),
               projectionType.Perspective, 50, 8);
           m_topView.DisplayMode = displayType.Shaded;
           m_topView.AutoHideLabels = false;
           var grid = new CsrsGrid(Plane.XY, m_topView);
           m_topView.Grids = new[] { grid };
           // SetView runs after the grid is assigned, and the grid plane is set to XY again
           // afterwards.
           m_topView.SetView(viewType.Top);
           
           grid.Plane = Plane.XY;
           

        }
    }
}
