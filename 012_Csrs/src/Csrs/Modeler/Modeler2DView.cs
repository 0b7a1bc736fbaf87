using System.Drawing;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler
{
    /// <summary>
    /// The cross-section view: keeps the display and selection modes the sketcher works in and
    /// builds the section geometry drawn in it. A background view (the rule engine's) is never
    /// shown, so it skips entity regeneration (shadow mode).
    /// </summary>
    public class Modeler2DView : TwoDimView
    {
        private SelectionModeType m_selectionMode = SelectionModeType.None;
        private SectionGeometry m_sectionGeometry;

        /// <summary>Starboard-side mirror of the section is shown.</summary>
        internal static bool StBDVisibility { get; set; }

        /// <summary>Set while the transverse view must be redrawn before it is used.</summary>
        internal static bool IsViewExpired { get; set; }

        /// <summary>Mouse coordinates are not shown in the view.</summary>
        internal static bool HideCoordinates { get; set; }

        /// <summary>Geometry highlighted in every open section view.</summary>
        internal static int SelectedGeometryId { get; set; } = -1;

        internal Modeler2DView(bool isBackground)
        {
            ShadowMode = isBackground;
        }

        /// <summary>
        /// The shared foreground view, or a new background view for headless use.
        /// </summary>
        internal static Modeler2DView GetInstance(bool isBackground)
        {
            return isBackground ? new Modeler2DView(true) : SingletonModeler2DView.Instance;
        }

        internal bool ShadowMode { get; }

        /// <summary>True while entities are being drawn; the headless view draws nothing.</summary>
        internal bool IsDrawn { get; private set; }

        internal DisplayModeType DisplayModeType { get; set; }

        internal DisplayModeType CurrentDisplayMode => DisplayModeType;

        internal DisplayModeType GetDisplayMode() => DisplayModeType;

        internal SelectionModeType SelectionMode
        {
            get => m_selectionMode;
            set => m_selectionMode = value;
        }

        internal SelectionModeType SelectMode => m_selectionMode;

        internal SelectionModeType GetSelectionMode() => m_selectionMode;

        internal SelectionModeType getSelectedModeType() => m_selectionMode;

        internal void SetSelectionMode(SelectionModeType selectionMode) => m_selectionMode = selectionMode;

        /// <summary>
        /// Starts a new section drawing in this view and returns its geometry.
        /// </summary>
        internal SectionGeometry LoadSketch()
        {
            m_sectionGeometry = new SectionGeometry(this);
            return m_sectionGeometry;
        }

        /// <summary>Empties the view for a new sketch.</summary>
        internal void InitSketcher()
        {
            Entities.Clear();
            Labels.Clear();
        }

        /// <summary>True when no section is being loaded or unloaded into the view.</summary>
        internal bool CheckModelerNotInLoadUnloadState() => m_sectionGeometry != null;

        internal void BeginUpdate()
        {
        }

        internal void ZoomIn(int amount)
        {
            ZoomCamera(amount);
        }

        /// <summary>Screen pixel (Y from the top) of a model point.</summary>
        internal System.Drawing.Point ToScreenCoordinates(Point3D point)
        {
            Point3D screen = WorldToScreen(point);
            return new System.Drawing.Point((int)screen.X, Height - (int)screen.Y);
        }

        /// <summary>The topmost entity whose box holds the screen point, or null.</summary>
        internal Entity GetEntityUnderMouseCursor(System.Drawing.Point location)
        {
            int[] indices = GetAllCrossingEntities(new Rectangle(location.X - 2, location.Y - 2, 5, 5));
            return indices.Length == 0 ? null : Entities[indices.Last()];
        }
    }
}
