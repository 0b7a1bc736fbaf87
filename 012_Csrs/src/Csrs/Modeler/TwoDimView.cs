/*
 * Base 2D view. The constructor builds one Eyeshot viewport with its camera, grid, legend and
 * mouse bindings, then adds it to Viewports. It applies the zoom and rotation hooks from
 * Abstract2DViews, hides the origin symbol and view cube, ends initialisation and loads a pan
 * cursor from the application folder. At run time ActionMode steers cursor changes, and Escape
 * returns to pick selection and runs the dimension control's Zoom callback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Csrs.Common.CommonEntities;
using devDept.Eyeshot;
using devDept.Geometry;
using ToolBar = devDept.Eyeshot.ToolBar;
using ToolBarButton = devDept.Eyeshot.ToolBarButton;

namespace Csrs.Modeler
{
    public class TwoDimView : Abstract2DViews
    {
        #region Variables
        /// <summary>
        /// The one viewport built in the constructor and added to Viewports; it is protected so
        /// subclasses can reach it.
        /// </summary>
        protected Viewport m_viewport = null;
        #endregion

        #region Custom Cursor
        /// <summary>
        /// Loaded once in the constructor from Cursors\PanCursor.cur beside the executable, and
        /// shown in Pan mode.
        /// </summary>
        private Cursor m_customCursor;
        private Cursor m_originalCursor;

        #endregion
        #region Constructors
        internal TwoDimView()
        {
            ToolBar topToolBar = new ToolBar( toolBarPositionType.Top, true, new ToolBarButton[]
                {
                    new ToolBarButton(null, "Zoom Window", "Zoom Window", ToolBarButtonStyle.ToggleButton, true),
                    new ToolBarButton(null, "Zoom", "Zoom", ToolBarButtonStyle.ToggleButton, true),
                    new ToolBarButton(null, "Pan", "Pan", ToolBarButtonStyle.ToggleButton, true),
                    new ToolBarButton(null, "Rotate", "Rotate", ToolBarButtonStyle.ToggleButton, true),
                    new ToolBarButton(null, "Zoom Fit", "Zoom Fit", ToolBarButtonStyle.PushButton, true)
                }
            );
                // Legend scale from 0 to 100 with a 17-colour ramp running from blue through cyan,
                // green and yellow to red.
                devDept.Eyeshot.Legend legend = new devDept.Eyeshot.Legend(0, 100, "Title", "Subtitle", new Point(24, 24), new Size(10, 30), true, false,
                    false, "{0:0.##}",
                    Color.Transparent, Color.Black, Color.Black,
                new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold), new System.Drawing.Font("Tahoma", 8.25F),
                new Color[]{System.Drawing.Color.FromArgb(0,0,255),System.Drawing.Color.FromArgb(0,63,255),System.Drawing.Color.FromArgb(0,127,255),System.Drawing.Color.FromArgb(0,191,255),
                         System.Drawing.Color.FromArgb(0,255,255),System.Drawing.Color.FromArgb(0,255,191),System.Drawing.Color.FromArgb(0,255,127),System.Drawing.Color.FromArgb(0,255,63),
                         System.Drawing.Color.FromArgb(0,255,0),System.Drawing.Color.FromArgb(63,255,0),System.Drawing.Color.FromArgb(127,255,0),System.Drawing.Color.FromArgb(191,255,0),
                         System.Drawing.Color.FromArgb(255,255,0),System.Drawing.Color.FromArgb(255,191,0),System.Drawing.Color.FromArgb(255,127,0),System.Drawing.Color.FromArgb(255,63,0),
                         System.Drawing.Color.FromArgb(255,0,0)});

                // The middle mouse button pans on its own, zooms with Shift and rotates with
                // Control. The grid lies on the XY plane from (-50,-50) to (100,100).
                m_viewport = new Viewport(new Point(0, 0), new System.Drawing.Size(351, 287), new BackgroundSettings(backgroundStyleType.Solid, Color.WhiteSmoke, Color.White, Color.FromArgb(102, 163, 210), 0.75, null),
                    new Camera(new Point3D(0, 0, 0), 100, new Quaternion(0.12940952255126034, 0.2241438680420134, 0.4829629131445341, 0.8365163037378079), projectionType.Perspective, 50, 8),
                    topToolBar,
                    new devDept.Eyeshot.Legend[] { legend },
                    displayType.Shaded,
                    true,
                    false,
                    false,
                    new devDept.Eyeshot.Grid(new Point3D(-50, -50, 0), new Point3D(100, 100, 0), 10, new Plane(new Point3D(0, 0, 0), new Vector3D(0, 0, 1)), System.Drawing.Color.FromArgb(100, 128, 128, 128), System.Drawing.Color.FromArgb(100, 0, 0, 0), false, true, false),

                    new devDept.Eyeshot.OriginSymbol(10,
                    originSymbolStyleType.CharAtModelOrigin,
                    new System.Drawing.Font("Tahoma", 8.25F), Color.Black, Color.Red, Color.Green, Color.Blue, "Origin", "X", "Y", "Z", false, true),
                    false,
                    new RotateSettings(new MouseButton(MouseButtons.Middle, devDept.Eyeshot.ModifierKeys.Control), 10, true, 1, rotationStyleType.WorldUpXY,
                    rotationCenterType.Target),
                    new ZoomSettings(new MouseButton(MouseButtons.Middle, devDept.Eyeshot.ModifierKeys.Shift), 25, true, zoomStyleType.WorldCenter, false, 1, Color.DeepSkyBlue),
                    new PanSettings(new MouseButton(MouseButtons.Middle, devDept.Eyeshot.ModifierKeys.None), 25, true));

            Shaded.ShowInternalWires = false;
            
            // Replaces the five-button toolbar given to the Viewport constructor with an empty,
            // hidden one.
            m_viewport.ToolBar = new ToolBar();
            m_viewport.ToolBar.Visible=false;
            Viewports.Add(m_viewport);

           
            CoordinateSystemIcon.ArrowColorX = Color.Black;
            CoordinateSystemIcon.ArrowColorY = Color.Black;
            CoordinateSystemIcon.ArrowColorZ = Color.Black;
            // Both hooks called after this are virtual, so a subclass override runs here, before
            // that subclass's constructor body.
            ModelerUtil.UnlockEyeshot(this);
            SetZoomMode();
            SetRotationDisabled();
            OriginSymbol.Visible = false;
            ViewCubeIcon.Visible = false;
            CoordinateSystemIcon.Position = coordinateSystemPositionType.BottomRight;
            this.EndInit();
            // Cursor(string) throws if the file is missing or unreadable, so a missing Cursors
            // folder beside the executable stops construction.
            String path = Path.GetDirectoryName(Application.ExecutablePath);
            String cursorFaPath = path + "\\Cursors\\PanCursor.cur";
            m_customCursor = new Cursor(cursorFaPath);
            
        }
        #endregion

        #region Methods
            /// <summary>
            /// Ignores pt and returns the stored m_currentPoint; subclasses may override this to
            /// compute a location from the screen point.
            /// </summary>
            internal virtual Point3D GetMouseLocation(System.Drawing.Point pt)
            {
                return m_currentPoint;
            }

        #endregion

        #region Event Handlers

        
        
            
        /// <summary>
        /// Records the current cursor, then forces the pan cursor in Pan mode and the default arrow
        /// in SelectByPick. In both of these modes the base handler is skipped, so CursorChanged
        /// subscribers are not notified.
        /// </summary>
        protected override void OnCursorChanged(System.EventArgs e)
        {
            m_originalCursor = this.Cursor;
            if (ActionMode  == actionType.Pan)
            {
                this.Cursor = m_customCursor;
                return;
            }
            if (ActionMode == actionType.SelectByPick)
            {
                this.Cursor = Cursors.Default;
                return;
            }
            base.OnCursorChanged(e);
        }

            
        /// <summary>
        /// Base handling runs first, so the layout still sees Escape before the view switches back
        /// to pick selection. Frame2DViews reaches this after filtering out its blocked shortcuts.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode ==Keys.Escape)    
            {
                  ActionMode=actionType.SelectByPick;
              ClearZoomOptionsSection ( ) ;
            }
            
        }

        #endregion
        #region Privates
        
        /// <summary>
        /// Looks up the callback keyed by the Zoom option name and invokes it. With no dimension
        /// control, or an entry with no Value, nothing happens.
        /// </summary>
        private void ClearZoomOptionsSection ()
        {
            var dimensionControl = DimensionCommunicator.GetInstance ( ) ;
            if ( dimensionControl != null )
            {
                var optionPanel = dimensionControl.Callback.Find ( x => x.Key == nameof(ZoomOptions.Zoom) ) ;
                if ( optionPanel.Value != null ) optionPanel.Value ( ) ;
            }
        }

        #endregion
    }
}
