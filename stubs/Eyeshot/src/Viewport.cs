// Stand-in for devDept Eyeshot's viewport layout (devDept.Eyeshot): a headless viewport that keeps
// the entities, layers and labels the program adds, and projects the section plane (Y right, Z up)
// to screen pixels so picking by rectangle works. It draws nothing; the settings objects only hold
// what the program reads back. It is no WinForms control (so it runs without a display); it turns
// into its host control where a WindowsFormsHost takes it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using Point = System.Drawing.Point;

namespace devDept.Eyeshot
{
    public enum actionType { None, SelectByPick, SelectVisibleByPick, SelectByBox, Zoom, ZoomWindow, Pan, Rotate, SelectVisibleByPickDynamic }
    public enum toolBarPositionType { Top, Bottom, HorizontalTopCenter, VerticalMiddleRight }
    public enum backgroundStyleType { Solid, LinearGradient, CubicGradient }
    public enum projectionType { Perspective, Orthographic }
    public enum displayType { Wireframe, Shaded, Rendered, Flat, HiddenLines }
    public enum hiddenLinesColorMethodType { EntityColor, SingleColor }
    public enum edgeColorMethodType { EntityColor, SingleColor }
    public enum silhouettesDrawingType { Never, LastFrame, Always }

    /// <summary>How the hidden-lines display draws (kept; nothing is drawn).</summary>
    public class HiddenLinesSettings
    {
        public hiddenLinesColorMethodType ColorMethod { get; set; }
        public edgeColorMethodType EdgeColorMethod { get; set; }
        public silhouettesDrawingType SilhouettesDrawingMode { get; set; }
    }
    public enum originSymbolStyleType { Ball, CharAtModelOrigin }
    public enum rotationStyleType { Trackball, WorldUpXY, WorldUpZ }
    public enum rotationCenterType { Target, CursorLocation, Point }
    public enum zoomStyleType { AtCursorLocation, WorldCenter }
    public enum coordinateSystemPositionType { BottomLeft, BottomRight, TopLeft, TopRight }
    public enum ModifierKeys { None, Shift, Control, Alt }
    public enum viewType { Top, Bottom, Front, Back, Left, Right, Isometric }

    /// <summary>The headless viewport; see the file comment.</summary>
    public partial class ViewportLayout : IDisposable
    {
        public delegate void ToolBarButtonClickEventHandler(object sender, ToolBarButtonClickEventArgs e);
        private Control m_host;
        private Cursor m_cursor;

        public ViewportLayout()
        {
            Layers = new LayerList();
            Entities = new EntityList { Layers = Layers };
            Labels = new LabelList();
            Viewports = new List<Viewport>();
            ToolBar = new ToolBar();
            Grid = new Grid();
            Camera = new Camera();
            CoordinateSystemIcon = new CoordinateSystemIcon();
            OriginSymbol = new OriginSymbol();
            ViewCubeIcon = new ViewCubeIcon();
            Zoom = new ZoomSettings();
            Rotate = new RotateSettings();
            Pan = new PanSettings();
            Shaded = new ShadedSettings();
            Rendered = new RenderedSettings();
            Size = new Size(800, 600);
        }

        public EntityList Entities { get; }
        public LayerList Layers { get; }
        public LabelList Labels { get; }
        public List<Viewport> Viewports { get; }
        public ToolBar ToolBar { get; set; }
        public Grid Grid { get; set; }
        public Camera Camera { get; set; }
        public CoordinateSystemIcon CoordinateSystemIcon { get; set; }
        public OriginSymbol OriginSymbol { get; set; }
        public ViewCubeIcon ViewCubeIcon { get; set; }
        public ZoomSettings Zoom { get; set; }
        public RotateSettings Rotate { get; set; }
        public PanSettings Pan { get; set; }
        public ShadedSettings Shaded { get; set; }
        public RenderedSettings Rendered { get; set; }
        public LightSettings Light1 { get; set; }
        public LightSettings Light2 { get; set; }
        public LightSettings Light3 { get; set; }
        public LightSettings Light4 { get; set; }
        public actionType ActionMode { get; set; }
        public displayType DisplayMode { get; set; }
        public BackgroundSettings Background { get; set; } = new BackgroundSettings();
        public unitSystemType Units { get; set; }
        public BorderSettings ViewportBorder { get; set; } = new BorderSettings();

        // Control-like state.
        public Size Size { get; set; }
        public int Width { get => Size.Width; set => Size = new Size(value, Size.Height); }
        public int Height { get => Size.Height; set => Size = new Size(Size.Width, value); }
        public Point Location { get; set; }
        public bool Visible { get; set; } = true;
        public bool CausesValidation { get; set; }
        public bool IsDisposed { get; private set; }
        public bool UseWaitCursor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; } = Control.DefaultFont;
        /// <summary>A drawing surface for measuring text (a one-pixel bitmap: nothing is shown).</summary>
        public System.Drawing.Graphics CreateGraphics() => System.Drawing.Graphics.FromImage(new Bitmap(1, 1));
        public ContextMenuStrip ContextMenuStrip { get; set; }
        public Cursor Cursor
        {
            get => m_cursor;
            set { m_cursor = value; OnCursorChanged(EventArgs.Empty); }
        }

        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseClick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event EventHandler SizeChanged;

        /// <summary>The control a WindowsFormsHost shows for this viewport (made when first asked).</summary>
        public static implicit operator Control(ViewportLayout layout) => layout.m_host ?? (layout.m_host = new Control());

        public void Unlock(string licenseKey) { }
        /// <summary>The standard view the camera looks from; the section projection is not changed by it.</summary>
        public viewType View { get; private set; } = viewType.Front;
        public void SetView(viewType view) => View = view;
        public void BeginInit() { }
        public void EndInit() { }
        public void Invalidate() { }
        public void Invalidate(bool invalidateChildren) { }

        /// <summary>Raised when the entities picked change (the stand-in has no picking of its own, so it is not raised here).</summary>
        public event EventHandler SelectionChanged;

        /// <summary>The colour picked entities are drawn in.</summary>
        public Color SelectionColor { get; set; } = Color.Red;

        /// <summary>The view as a raster image file: nothing is rendered, so the file is a blank image of the view's size times the scale.</summary>
        public void WriteToFileRaster(int scale, string fileName, System.Drawing.Imaging.ImageFormat format, bool transparentBackground = false, bool drawBorder = false)
        {
            using (var image = new Bitmap(Math.Max(1, Width * scale), Math.Max(1, Height * scale)))
                image.Save(fileName, format);
        }
        public bool ShowVertices { get; set; }
        public void Refresh() { }
        public void Update() { }
        public bool Focus() => true;
        public HiddenLinesSettings HiddenLines { get; } = new HiddenLinesSettings();

        public virtual void ZoomFit() { }
        /// <summary>Fits the view to the given entities (nothing is drawn, so nothing moves).</summary>
        public void ZoomFit(IList<Entity> entities, bool selectedOnly) { }
        /// <summary>The view as a bitmap: nothing is rendered, so a blank image of the view's size times the scale.</summary>
        public Bitmap RenderToBitmap(double scale, bool transparentBackground, bool drawBorder) =>
            new Bitmap(Math.Max(1, (int)(Width * scale)), Math.Max(1, (int)(Height * scale)));

        /// <summary>Zooms in or out by a number of pixels' worth (the camera's zoom factor keeps it; nothing is drawn).</summary>
        /// <summary>Fits the view to the given entities (nothing is drawn, so nothing moves).</summary>
        public void ZoomFit(IList<Entity> entities) { }
        /// <summary>Deselects every entity.</summary>
        public void ClearSelection() => Entities.ClearSelection();
        public void ZoomIn(int pixels) => Camera.ZoomFactor *= 1 + pixels / 1000.0;
        public void ZoomOut(int pixels) => Camera.ZoomFactor /= 1 + pixels / 1000.0;
        public virtual void ZoomCamera(Point mousePos, int dy) => Camera.ZoomFactor *= dy >= 0 ? 1.25 : 0.8;
        public virtual void ZoomCamera(int dy) => ZoomCamera(Point.Empty, dy);
        public virtual void ZoomCamera(int dy, double zoomSpeed) => ZoomCamera(Point.Empty, dy);
        public virtual void ZoomWindow(Point p1, Point p2) { }

        public void Dispose()
        {
            IsDisposed = true;
            m_host?.Dispose();
        }

        /// <summary>Screen point (pixels, Y from the bottom) of a point of the section plane.</summary>
        public Point3D WorldToScreen(Point3D p) =>
            new Point3D((p.Y - Camera.Target.Y) * Camera.ZoomFactor + Width / 2.0, (p.Z - Camera.Target.Z) * Camera.ZoomFactor + Height / 2.0, 0);

        public Point3D WorldToScreen(double x, double y, double z) => WorldToScreen(new Point3D(x, y, z));

        /// <summary>Section-plane point under a screen point (pixels, Y from the top).</summary>
        public Point3D ScreenToWorld(Point p) =>
            new Point3D(0, (p.X - Width / 2.0) / Camera.ZoomFactor + Camera.Target.Y, (Height - p.Y - Height / 2.0) / Camera.ZoomFactor + Camera.Target.Z);

        /// <summary>The point of the plane under a screen point (pixels, Y from the top); false when the plane is seen edge-on.</summary>
        public bool ScreenToWorld(Point p, Plane plane, out Point3D world)
        {
            var s = ScreenToWorld(p);
            world = plane == null || Math.Abs(plane.AxisZ.X) > 1e-9 ? new Point3D(plane?.Origin.X ?? 0, s.Y, s.Z) : null;
            return world != null;
        }

        /// <summary>The vertex of the entities nearest to the screen point within the tolerance (pixels); false when none.</summary>
        public bool FindClosestVertex(Point screen, int tolerance, out Point3D vertex)
        {
            vertex = null;
            double best = tolerance;
            foreach (var e in Entities)
            {
                if (e.Vertices == null) e.Regen(0.01);
                foreach (var v in e.Vertices ?? new List<Point3D>())
                {
                    var s = WorldToScreen(v);
                    double d = Math.Sqrt((s.X - screen.X) * (s.X - screen.X) + (Height - s.Y - screen.Y) * (Height - s.Y - screen.Y));
                    if (d <= best) { best = d; vertex = v; }
                }
            }
            return vertex != null;
        }

        /// <summary>The last entity whose box holds the screen point (within 2 pixels), or null.</summary>
        /// <summary>Index of the topmost entity under the screen point; -1 for none.</summary>
        public int GetEntityUnderMouseCursor(Point screen)
        {
            var hits = GetAllCrossingEntities(new Rectangle(screen.X - 2, screen.Y - 2, 4, 4));
            return hits.Length == 0 ? -1 : hits[hits.Length - 1];
        }

        /// <summary>Indices of the entities whose box meets the screen rectangle (Y from the top).</summary>
        public int[] GetAllCrossingEntities(Rectangle selectionBox) => Pick(selectionBox, false);

        /// <summary>Indices of the entities whose box lies inside the screen rectangle (Y from the top).</summary>
        public int[] GetAllEnclosedEntities(Rectangle selectionBox) => Pick(selectionBox, true);

        private int[] Pick(Rectangle box, bool enclosed)
        {
            var min = ScreenToWorld(new Point(box.Left, box.Bottom));
            var max = ScreenToWorld(new Point(box.Right, box.Top));
            var found = new List<int>();
            for (int i = 0; i < Entities.Count; i++)
            {
                var e = Entities[i];
                if (e.BoxMin == null || e.BoxMax == null)
                    e.Regen(0.01);
                if (e.BoxMin == null || e.BoxMax == null)
                    continue;
                bool hit = enclosed
                    ? e.BoxMin.Y >= min.Y && e.BoxMax.Y <= max.Y && e.BoxMin.Z >= min.Z && e.BoxMax.Z <= max.Z
                    : e.BoxMax.Y >= min.Y && e.BoxMin.Y <= max.Y && e.BoxMax.Z >= min.Z && e.BoxMin.Z <= max.Z;
                if (hit)
                    found.Add(i);
            }
            return found.ToArray();
        }

        protected virtual void OnCursorChanged(EventArgs e) { }
        protected virtual void OnKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        protected virtual void OnKeyUp(KeyEventArgs e) => KeyUp?.Invoke(this, e);
        protected virtual void OnMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
        protected virtual void OnMouseUp(MouseEventArgs e) => MouseUp?.Invoke(this, e);
        protected virtual void OnMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);
        protected virtual void OnMouseClick(MouseEventArgs e) => MouseClick?.Invoke(this, e);
        protected virtual void OnMouseEnter(EventArgs e) { }
        protected virtual void OnMouseLeave(EventArgs e) { }
        protected virtual void OnSizeChanged(EventArgs e) => SizeChanged?.Invoke(this, e);
        protected virtual void DrawOverlay(float drawScale, RectangleF zoomRect) { }
    }

    /// <summary>The layout with one viewport.</summary>
    public class SingleViewportLayout : ViewportLayout
    {
    }

    public class EntityList : List<Entity>
    {
        /// <summary>The extents are worked out when asked for, so there is nothing to keep up to date.</summary>
        public void UpdateBoundingBox() { }

        /// <summary>Adds the entity on the layer at the index, in its own colour.</summary>
        public void Add(Entity entity, int layerIndex, Color color)
        {
            entity.Color = color;
            entity.ColorMethod = colorMethodType.byEntity;
            Add(entity, layerIndex);
        }

        /// <summary>Adds the entities on the layer at the index, in one colour.</summary>
        public void AddRange(IEnumerable<Entity> entities, int layerIndex, Color color)
        {
            foreach (Entity entity in entities.ToList())
                Add(entity, layerIndex, color);
        }

        /// <summary>Adds the entities on the named layer.</summary>
        public void AddRange(IEnumerable<Entity> entities, string layerName)
        {
            foreach (Entity entity in entities.ToList())
                Add(entity, layerName);
        }

        /// <summary>Removes the selected entities.</summary>
        public void DeleteSelected() => RemoveAll(e => e.Selected);
        public void ClearSelection() => ForEach(e => e.Selected = false);

        /// <summary>Adds the entity on the layer at the index.</summary>
        public void Add(Entity entity, int layerIndex)
        {
            Add(entity, layerIndex >= 0 && Layers != null && layerIndex < Layers.Count ? Layers[layerIndex].Name : null);
            entity.LayerIndex = layerIndex;
        }

        /// <summary>Adds the entity on the named layer.</summary>
        public void Add(Entity entity, string layerName)
        {
            entity.LayerName = layerName;
            entity.LayerIndex = Layers?.IndexOf(layerName) ?? -1;
            Add(entity);
        }

        /// <summary>Corners of the box around all entities (regenerated first when they have none).</summary>
        public Point3D BoxMin => Corner(true);
        public Point3D BoxMax => Corner(false);

        private Point3D Corner(bool min)
        {
            var boxes = this.Select(e => { if (e.BoxMin == null) e.Regen(0.01); return min ? e.BoxMin : e.BoxMax; }).Where(p => p != null).ToList();
            if (boxes.Count == 0)
                return new Point3D();
            return min ? new Point3D(boxes.Min(p => p.X), boxes.Min(p => p.Y), boxes.Min(p => p.Z))
                       : new Point3D(boxes.Max(p => p.X), boxes.Max(p => p.Y), boxes.Max(p => p.Z));
        }

        /// <summary>Regenerates the curved entities (all but straight lines).</summary>
        public void RegenAllCurved(double chordalError) => this.Where(e => !(e is Line)).ToList().ForEach(e => e.Regen(chordalError));

        internal LayerList Layers { get; set; }

        public void Regen() => ForEach(e => e.Regen(0.01));
    }

    public class Layer
    {
        public Layer(string name) { Name = name; }
        public Layer(string name, Color color) : this(name) { Color = color; }
        public string Name { get; set; }
        public Color Color { get; set; }
        public float LineWeight { get; set; } = 1;
        public float[] LineTypePattern { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class LayerList : List<Layer>
    {
        public int IndexOf(string name) => FindIndex(l => l.Name == name);

        public Layer this[string name] => Find(l => l.Name == name);
    }

    public class Viewport
    {
        public Viewport() { }
        public bool ShowVertices { get; set; }
        public bool AutoHideLabels { get; set; }
        public displayType DisplayMode { get; set; }
        public Grid[] Grids { get; set; }
        public viewType View { get; private set; } = viewType.Front;
        public void SetView(viewType view) => View = view;
        public Point Location { get; set; }
        public Size Size { get; set; } = new Size(800, 600);
        public bool ShowLabels { get; set; } = true;

        /// <summary>Screen point (pixels, Y from the bottom) of a section-plane point.</summary>
        public Point2D WorldToScreen(double x, double y, double z) =>
            new Point2D((y - (Camera?.Target.Y ?? 0)) * (Camera?.ZoomFactor ?? 1) + Size.Width / 2.0, (z - (Camera?.Target.Z ?? 0)) * (Camera?.ZoomFactor ?? 1) + Size.Height / 2.0);

        /// <summary>The point of the plane under a screen point (pixels, Y from the top).</summary>
        public bool ScreenToWorld(Point p, Plane plane, out Point3D world)
        {
            double zoom = Camera?.ZoomFactor ?? 1;
            world = new Point3D(plane?.Origin.X ?? 0, (p.X - Size.Width / 2.0) / zoom + (Camera?.Target.Y ?? 0), (Size.Height / 2.0 - p.Y) / zoom + (Camera?.Target.Z ?? 0));
            return true;
        }
        public Viewport(Point location, Size size, BackgroundSettings background, Camera camera, ToolBar toolBar,
            Legend[] legends, displayType displayMode, bool showNormals, bool showEdges, bool showSilhouettes, Grid grid,
            OriginSymbol originSymbol, bool showCurveDirection, RotateSettings rotate, ZoomSettings zoom, PanSettings pan)
        {
            Background = background; Camera = camera; ToolBar = toolBar; Grid = grid; OriginSymbol = originSymbol;
        }
        public BackgroundSettings Background { get; set; }
        public Camera Camera { get; set; }
        public ToolBar ToolBar { get; set; }
        public Grid Grid { get; set; }
        public OriginSymbol OriginSymbol { get; set; }
    }

    public class BorderSettings
    {
        public Color Color { get; set; }
    }

    public class BackgroundSettings
    {
        public BackgroundSettings() { }
        public BackgroundSettings(backgroundStyleType style, Color topColor, Color bottomColor, Color intermediateColor, double intermediateColorPosition, Image image)
        {
            Style = style; TopColor = topColor; BottomColor = bottomColor; Image = image;
        }
        public Image Image { get; set; }
        public backgroundStyleType Style { get; set; }
        public Color TopColor { get; set; }
        public Color BottomColor { get; set; }
    }

    public class Camera
    {
        public Camera() { }
        public Camera(Point3D target, double distance, Quaternion rotation, projectionType projectionMode, double fieldOfView, double zoomFactor)
        {
            Target = target; ProjectionMode = projectionMode; ZoomFactor = zoomFactor; Rotation = rotation ?? Rotation;
        }
        public Point3D Target { get; set; } = new Point3D(0, 0, 0);
        /// <summary>The camera's orientation.</summary>
        public Quaternion Rotation { get; set; } = new Quaternion(0, 0, 0, 1);
        public projectionType ProjectionMode { get; set; }
        public double ZoomFactor { get; set; } = 1;
    }

    public class ToolBarButton
    {
        public ToolBarButton(Bitmap image, string name, string toolTipText, ToolBarButtonStyle style, bool visible)
        {
            Name = name; ToolTipText = toolTipText; Style = style; Visible = visible;
        }
        public string Name { get; set; }
        public string ToolTipText { get; set; }
        public ToolBarButtonStyle Style { get; set; }
        public bool Visible { get; set; }
        public bool Pushed { get; set; }
    }

    public class ToolBar
    {
        public ToolBar() { Buttons = new ToolBarButton[0]; }
        public ToolBar(toolBarPositionType position, bool visible, ToolBarButton[] buttons)
        {
            Position = position; Visible = visible; Buttons = buttons;
        }
        public toolBarPositionType Position { get; set; }
        public bool Visible { get; set; }
        public ToolBarButton[] Buttons { get; set; }
        public event ViewportLayout.ToolBarButtonClickEventHandler ButtonClick;

        /// <summary>Whether the point (in the view) lies on the toolbar: nothing is laid out, so never.</summary>
        public bool Contains(Point location) => false;

        /// <summary>A click on the button: a toggle button changes its pushed state, then the click is raised.</summary>
        public void PerformClick(ToolBarButton button)
        {
            if (button.Style == ToolBarButtonStyle.ToggleButton)
                button.Pushed = !button.Pushed;
            ButtonClick?.Invoke(this, new ToolBarButtonClickEventArgs(button));
        }
    }

    public class ToolBarButtonClickEventArgs : EventArgs
    {
        public ToolBarButtonClickEventArgs(ToolBarButton button) { Button = button; }
        public ToolBarButton Button { get; }
    }

    public class Legend
    {
        public Legend(double min, double max, string title, string subtitle, Point position, Size itemSize, bool visible,
            bool isSlave, bool isInteger, string formatString, Color backgroundColor, Color titleColor, Color textColor,
            Font titleFont, Font textFont, Color[] colorTable)
        {
            Min = min; Max = max; Title = title; Subtitle = subtitle; Visible = visible; ColorTable = colorTable;
        }
        public double Min { get; set; }
        public double Max { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public bool Visible { get; set; }
        public Color[] ColorTable { get; set; }
    }

    public class Grid
    {
        public Grid() { }
        public Grid(Point3D min, Point3D max, double step, Plane plane, Color lineColor, Color majorLinesColor,
            bool autoSize, bool visible, bool autoStep)
        {
            Min = min; Max = max; Step = step; Plane = plane; Visible = visible;
        }
        public Point3D Min { get; set; }
        public Point3D Max { get; set; }
        public double Step { get; set; }
        public Plane Plane { get; set; }
        public bool Visible { get; set; }
        /// <summary>Draws the grid lines (nothing is drawn headless).</summary>
        protected virtual void Draw(bool useVertexArrays) { }
    }

    public class OriginSymbol
    {
        public OriginSymbol() { }
        public OriginSymbol(int size, originSymbolStyleType style, Font labelFont, Color labelColor, Color arrowColorX,
            Color arrowColorY, Color arrowColorZ, string originLabel, string labelX, string labelY, string labelZ,
            bool lighting, bool visible)
        {
            Visible = visible;
        }
        public bool Visible { get; set; }
        public Color LabelColor { get; set; }
    }

    public class CoordinateSystemIcon
    {
        public CoordinateSystemIcon() { }
        public CoordinateSystemIcon(ViewportLayout viewport) { }
        /// <summary>An axis label of the icon and where it was last drawn on the screen.</summary>
        public class AxisLabel
        {
            public Point OnScreenPosition { get; set; }
        }
        protected AxisLabel labelAxisX = new AxisLabel(), labelAxisY = new AxisLabel(), labelAxisZ = new AxisLabel();
        public string LabelAxisX { get; set; } = "X";
        public string LabelAxisY { get; set; } = "Y";
        public string LabelAxisZ { get; set; } = "Z";
        public Color LabelColor { get; set; }
        /// <summary>Draws the icon (nothing is drawn headless).</summary>
        public virtual void Draw() => DrawPlain();
        protected virtual void DrawPlain() { }
        public Color ArrowColorX { get; set; }
        public Color ArrowColorY { get; set; }
        public Color ArrowColorZ { get; set; }
        public coordinateSystemPositionType Position { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class ViewCubeIcon
    {
        public bool Visible { get; set; } = true;
    }

    public class MouseButton
    {
        public MouseButton(MouseButtons button, ModifierKeys modifier) { Button = button; Modifier = modifier; }
        public MouseButtons Button { get; set; }
        public ModifierKeys Modifier { get; set; }
    }

    public class RotateSettings
    {
        public RotateSettings() { }
        public RotateSettings(MouseButton mouseButton, double stepAngle, bool enabled, double speed, rotationStyleType style, rotationCenterType center)
        {
            Enabled = enabled;
        }
        public bool Enabled { get; set; } = true;
    }

    public class ZoomSettings
    {
        public ZoomSettings() { }
        public ZoomSettings(MouseButton mouseButton, int stepFactor, bool enabled, zoomStyleType style, bool perspectiveFitMode,
            double speed, Color windowColor)
        {
            Enabled = enabled; ZoomStyle = style;
        }
        public bool Enabled { get; set; } = true;
        public zoomStyleType ZoomStyle { get; set; }
    }

    public class PanSettings
    {
        public PanSettings() { }
        public PanSettings(MouseButton mouseButton, int stepFactor, bool enabled) { Enabled = enabled; }
        public bool Enabled { get; set; } = true;
    }

    public class ShadedSettings
    {
        public bool ShowInternalWires { get; set; }
        public bool ShowEdges { get; set; } = true;
        public Color EdgeColor { get; set; }
    }

    public class RenderedSettings
    {
        public bool PlanarReflections { get; set; }
    }

    public class LightSettings
    {
        public LightSettings(Vector3D direction, Color diffuse, Color specular, bool active, bool stationary, bool yieldShadow)
        {
            Direction = direction; Active = active;
        }
        public Vector3D Direction { get; set; }
        public bool Active { get; set; }
    }
}

namespace devDept.Geometry
{
    public class Quaternion
    {
        public Quaternion(double x, double y, double z, double w) { X = x; Y = y; Z = z; W = w; }
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }
        public double W { get; private set; }

        /// <summary>Makes this the rotation by the angle (in degrees) about the axis.</summary>
        public void FromAxisAngle(Vector3D axis, double angleInDegrees)
        {
            var unit = new Vector3D(axis.X, axis.Y, axis.Z);
            unit.Normalize();
            double half = angleInDegrees * Math.PI / 360.0;
            X = unit.X * Math.Sin(half); Y = unit.Y * Math.Sin(half); Z = unit.Z * Math.Sin(half); W = Math.Cos(half);
        }
    }
}

namespace devDept.Eyeshot.Labels
{
    /// <summary>A text label anchored at a model point.</summary>
    public abstract class Label
    {
        public Point3D AnchorPoint { get; set; }
        public bool Visible { get; set; } = true;
        public bool Selectable { get; set; } = true;
        public bool Selected { get; set; }
        public Color Color { get; set; }
        public object EntityData { get; set; }
    }

    public class LabelList : List<Label>
    {
        public LabelList() { }
        /// <summary>A list of labels shown in the given viewport.</summary>
        public LabelList(Viewport viewport) { Viewport = viewport; }
        public Viewport Viewport { get; }
    }

    /// <summary>Screen-aligned text at a model point.</summary>
    public class TextOnly : Label
    {
        public TextOnly(Point3D position, string text, Font font, Color color, ContentAlignment alignment = ContentAlignment.BottomLeft)
        {
            AnchorPoint = position; Text = text; Font = font; Color = color; Alignment = alignment;
        }
        public TextOnly(double x, double y, double z, string text, Font font, Color color, ContentAlignment alignment = ContentAlignment.BottomLeft)
            : this(new Point3D(x, y, z), text, font, color, alignment) { }
        public string Text { get; set; }
        public Font Font { get; set; }
        public ContentAlignment Alignment { get; set; }
        /// <summary>Whether the text runs upward instead of across.</summary>
        public bool Vertical { get; set; }
        public bool Fill { get; set; }
    }

    /// <summary>Text at a model point, drawn at a screen offset with a leader back to the point.</summary>
    public class LeaderAndText : TextOnly
    {
        public LeaderAndText(Point3D position, string text, Font font, Color color, Vector2D offset)
            : base(position, text, font, color)
        {
            Offset = offset;
        }
        public Vector2D Offset { get; set; }
        public Color FillColor { get; set; }
        public ContentAlignment TextAlign { get => Alignment; set => Alignment = value; }
    }
}
