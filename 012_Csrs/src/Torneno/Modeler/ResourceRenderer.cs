/*
 * Keeps one shared Resource2DView canvas for drawing resource shapes, created on the first
 * GetResourceRenderer call and returned on every call after that. Construction sets a right-side
 * millimetre view with a white solid background, a black foreground and no grid, coordinate icon
 * or origin symbol. It then adds four named layers: shape, blue dimension, red dash-dot CG and
 * dash-dot plate. AddLayers puts back any of those layers the canvas has lost, and
 * SetProfileParameters hands plate and profile settings straight to the canvas.
 */
using devDept.Eyeshot;
using devDept.Geometry;
using System.Drawing;

namespace Csrs.Modeler
{
    /// <summary>
    /// Responsible for Rendering Resource Objects Like Grid.
    /// </summary>
    public class ResourceRenderer
    {
        /// <summary>
        /// To Hold reference to cursor canvas
        /// </summary>
        private Resource2DView m_resourceCanvas = null;
        
        /// <summary>
        /// Null until the first GetResourceRenderer call builds it.
        /// </summary>
        private static ResourceRenderer sm_resourceRenderer = null;
        
        private devDept.Eyeshot.Layer m_shapeLayer;
        
        private devDept.Eyeshot.Layer m_dimensionLayer;
        
        private devDept.Eyeshot.Layer m_cgLayer;
        
        private devDept.Eyeshot.Layer m_plateLayer;

        internal Resource2DView ResourceCanvas
        {
            get
            {
                return m_resourceCanvas;
            }
        }

        public float[] Dashdot
        {
            get { return m_dashDot; }
            set { m_dashDot = value; }
        }

        private float[] m_dashDot;
        
        /// <summary>
        /// Private, so the only instance comes from GetResourceRenderer; the canvas must exist
        /// before InitializeCanvas configures it.
        /// </summary>
        private ResourceRenderer()
        {
            m_resourceCanvas = new Resource2DView();
            InitializeCanvas();
        }

        /// <summary>
        /// Later calls return the same renderer, so layers and settings applied to its canvas
        /// persist between callers.
        /// </summary>
        public static ResourceRenderer GetResourceRenderer()
        {
            if (sm_resourceRenderer == null)
            {
                sm_resourceRenderer = new ResourceRenderer();
            }
            return sm_resourceRenderer;
        }
        
        public void SetProfileParameters(bool bDrawPlate, Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType _stiffProfile)
        {
            m_resourceCanvas.DrawPlate = bDrawPlate;
            m_resourceCanvas._stiffProfile = _stiffProfile;
        }

        private void InitializeCanvas()
        {
            m_resourceCanvas.SetView(viewType.Right);

            m_resourceCanvas.CoordinateSystemIcon.Visible = false;
            m_resourceCanvas.OriginSymbol.Visible = false;
            m_resourceCanvas.Grid.Visible = false;
            m_resourceCanvas.Units = devDept.Geometry.unitSystemType.UnitSystemMillimeters;

            m_resourceCanvas.ViewportBorder.Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);

            // Colours are set before the layers are added, and LoadDefaultConfig also refreshes
            // the canvas once.
            LoadDefaultConfig();

            m_shapeLayer = new devDept.Eyeshot.Layer("ShapeLayer");
            m_resourceCanvas.Layers.Add(m_shapeLayer);

            m_dimensionLayer = new devDept.Eyeshot.Layer("DimensionLayer");
            m_dimensionLayer.Color = System.Drawing.Color.Blue;
            m_resourceCanvas.Layers.Add(m_dimensionLayer);

            m_cgLayer = new devDept.Eyeshot.Layer("CGLayer");
            // Dashdot holds this array afterwards, but assigning a new array to Dashdot later does
            // not change the patterns already given to the CG and plate layers.
            float[] dashdot = new float[] { 1, -1, 0.1f, -1 };
            Dashdot = dashdot;
            m_cgLayer.LineWeight = 0.5f;
            m_cgLayer.LineTypePattern = m_dashDot;
            m_cgLayer.Color = System.Drawing.Color.Red;
            m_resourceCanvas.Layers.Add(m_cgLayer);

            m_plateLayer = new devDept.Eyeshot.Layer("PlateLayer");
            m_plateLayer.LineTypePattern = m_dashDot;
            m_resourceCanvas.Layers.Add(m_plateLayer);

            // Fitting and refreshing come last so the view picks up every setting made above.
            m_resourceCanvas.ZoomFit();
            m_resourceCanvas.Refresh();
        }
        
        /// <summary>
        /// Puts back on the canvas any of the four drawing layers it no longer holds.
        /// </summary>
        public void AddLayers()
        {
            foreach (devDept.Eyeshot.Layer layer in new[] { m_shapeLayer, m_dimensionLayer, m_cgLayer, m_plateLayer })
            {
                // Layers are matched by name: IndexOf gives a negative index when no layer of that
                // name exists, so a different layer with the same name counts as present.
                if (m_resourceCanvas.Layers.IndexOf(layer.Name) < 0)
                {
                    m_resourceCanvas.Layers.Add(layer);
                }
            }
        }

        private void LoadDefaultConfig()
        {
            SetSolidBackGroundColorMasterView();
            SetDefaultDrawingColor(Color.Black);
        }

        internal void SetSolidBackGroundColorMasterView()
        {
            // Setting both top and bottom to white gives a flat white background.
            m_resourceCanvas.Background.Style = backgroundStyleType.Solid;
            m_resourceCanvas.Background.BottomColor = Color.White;
            m_resourceCanvas.Background.TopColor = Color.White;
            m_resourceCanvas.Refresh();
        }

        /// <summary>
        /// Sets the default drawing color of the canvas
        /// </summary>
        /// <param name="fgColor"></param>
        private void SetDefaultDrawingColor(Color fgColor)
        {
            m_resourceCanvas.ForeColor = fgColor;
            m_resourceCanvas.CoordinateSystemIcon.LabelColor = fgColor;
            m_resourceCanvas.OriginSymbol.LabelColor = fgColor;
        }
    }
}
