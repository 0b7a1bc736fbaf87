using System;
using System.Collections.Generic;
using devDept.Eyeshot;
using devDept.Geometry;

namespace Csrs.Modeler
{
    /// <summary>
    /// The cross-section modeler's Eyeshot view (written from its callers: the sketcher viewport,
    /// SectionGeometry, the pick manager and RuleEngineEyeshot). It holds the section being
    /// sketched and the sketcher's modes. A background view (RuleEngineEyeshot's) holds a section
    /// for the rule engine without being shown.
    /// </summary>
    public partial class Modeler2DView : TwoDimView
    {
        private readonly bool m_isBackground;
        private SectionGeometry m_section;
        private bool m_updating;

        internal Modeler2DView(bool isBackground)
        {
            m_isBackground = isBackground;
        }

        /// <summary>The shared sketcher view, or a new background view.</summary>
        internal static Modeler2DView GetInstance(bool isBackground) =>
            isBackground ? new Modeler2DView(true) : SingletonModeler2DView.Instance;

        /// <summary>Whether the starboard (mirrored) half of the section is shown.</summary>
        internal static bool StBDVisibility { get; set; }

        /// <summary>The geometry selected in the sketcher, drawn highlighted.</summary>
        internal static int SelectedGeometryId { get; set; }

        /// <summary>Set when the transverse sketch changed and the views must be drawn again.</summary>
        internal static bool IsViewExpired { get; set; }

        internal SelectionModeType SelectionMode { get; set; }
        internal SelectionModeType SelectMode { get => SelectionMode; set => SelectionMode = value; }
        internal void SetSelectionMode(SelectionModeType mode) => SelectionMode = mode;
        internal SelectionModeType GetSelectionMode() => SelectionMode;
        internal SelectionModeType getSelectedModeType() => SelectionMode;

        internal DisplayModeType DisplayModeType { get; set; }
        internal DisplayModeType CurrentDisplayMode { get => DisplayModeType; set => DisplayModeType = value; }
        internal DisplayModeType GetDisplayMode() => DisplayModeType;

        /// <summary>The sketcher view hosting this view.</summary>
        internal object HostForm { get; set; }

        /// <summary>The view's size in pixels.</summary>
        internal System.Windows.Size GetRenderSize() => new System.Windows.Size(Width, Height);

        /// <summary>What the mouse draws (geometry, strake, stiffener ...) while the view is in draw mode.</summary>
        internal EDrawMode DrawMode { get; set; }
        internal void SetDrawMode(EDrawMode mode) => DrawMode = mode;
        internal EDrawMode GetDrawMode() => DrawMode;

        /// <summary>Puts the mouse into the given mode (the selection manager's form of SetMode).</summary>
        internal void SetViewMode(EMode mode) => SetMode(mode);

        /// <summary>Where the mouse was last over the viewport (pixels, Y from the top).</summary>
        internal System.Drawing.Point MousePosition { get; private set; }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            MousePosition = e.Location;
            base.OnMouseMove(e);
        }

        /// <summary>The points of the rubber band drawn while a dimension is being placed.</summary>
        internal List<Point3D> RubberBandPoints { get; set; }
        /// <summary>Whether the point being picked is a segment's middle (actualMidPt).</summary>
        internal bool ismidpoint { get; set; }
        internal Point3D actualMidPt { get; set; }

        /// <summary>The section sketched in this view, made new.</summary>
        internal SectionGeometry LoadSketch()
        {
            m_section = new SectionGeometry(this);
            SectionGeometry.CurrentLayout = m_section;
            return m_section;
        }

        /// <summary>Empties the view for a new sketch.</summary>
        internal void InitSketcher()
        {
            Entities.Clear();
            Labels.Clear();
            RubberBandPoints = null;
            SelectionMode = SelectionModeType.None;
        }

        /// <summary>Switches the overlay drawing to the flat screen mode (on) and back.</summary>
        protected void DrawTxMode(bool on)
        {
            if (on) OpenGL.gl.Disable(OpenGL.gl.DEPTH_TEST);
            else OpenGL.gl.Enable(OpenGL.gl.DEPTH_TEST);
        }

        /// <summary>Draws the line that marks the heights plane across the zoomed area.</summary>
        protected void DrawHeightsPlaneIndicator(float drawScale, System.Drawing.RectangleF zoomRect)
        {
            OpenGL.gl.Begin(OpenGL.gl.LINES);
            OpenGL.gl.Vertex2d(zoomRect.Left * drawScale, zoomRect.Top * drawScale);
            OpenGL.gl.Vertex2d(zoomRect.Right * drawScale, zoomRect.Top * drawScale);
            OpenGL.gl.End();
        }

        /// <summary>A section is being loaded into the view (until EndUpdate).</summary>
        internal void BeginUpdate() => m_updating = true;
        internal void EndUpdate() => m_updating = false;
        internal bool CheckModelerNotInLoadUnloadState() => !m_updating;

        /// <summary>The view is being drawn (labels are not rebuilt while it is).</summary>
        internal bool IsDrawn { get; set; }

        /// <summary>The view draws without regenerating (a background copy of the section).</summary>
        internal bool ShadowMode { get; set; }

        /// <summary>Clears the end-point positions of the loaded section and marks them again from its data model.</summary>
        internal void ClearEPPAndMarkEPP_CompartmentInto2Dmodel()
        {
            SectionGeometry section = SectionGeometry.CurrentLayout;
            if (section == null)
                return;
            foreach (EndPointPosition epp in section.EPPList.Values)
                Entities.Remove(epp);
            section.EPPList.Clear();
            section.LoadEpp();
        }

        /// <summary>Screen position (pixels) of a model point.</summary>
        internal System.Drawing.Point ToScreenCoordinates(devDept.Geometry.Point3D point)
        {
            var screen = WorldToScreen(point);
            return new System.Drawing.Point((int)Math.Round(screen.X), (int)Math.Round(screen.Y));
        }
        /// <summary>The text of an error notice (the title before the message when there is one).</summary>
        internal static string CreateErrorMessage(string message, string title) => string.IsNullOrEmpty(title) ? message : title + ": " + message;

        /// <summary>Reports the notice to the program's log.</summary>
        internal static void ShowMessage(string message) =>
            Csrs.Common.CsrsFrameworkHelper.Log(message, Csrs.Common.CommonEntities.Enumeration.EnumCategory.Error, Csrs.Common.CommonEntities.Enumeration.EnumPriority.High);
        /// <summary>The view shows the picture (the bending view's grade legend is drawn into it).</summary>
        internal void DisplayMessage(System.Drawing.Bitmap picture) => Background.Image = picture;

        /// <summary>The model length a thousand pixels of the view span at its zoom.</summary>
        internal double DisplayScaleFactor()
        {
            double pixelsPerUnit = WorldToScreen(new Point3D(0, 1, 0)).DistanceTo(WorldToScreen(Point3D.Origin));
            return pixelsPerUnit > 0 ? 1000 / pixelsPerUnit : 1000;
        }
        /// <summary>The mouse coordinates are not shown (the report pictures are taken without them).</summary>
        internal static bool HideCoordinates { get; set; }

        /// <summary>Moves the picture right by the pixels.</summary>
        internal void PanRight(int pixels) => Camera.Target = new Point3D(Camera.Target.X, Camera.Target.Y - pixels / Camera.ZoomFactor, Camera.Target.Z);
    }
}
