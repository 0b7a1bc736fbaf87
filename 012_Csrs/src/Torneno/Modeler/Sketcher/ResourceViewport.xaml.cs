/*
 * Hosts the shared 2D drawing canvas and renders three kinds of resource sketches into it: a
 * stiffener cross-section, an end connection and a bracket. The constructor takes the canvas from
 * the ResourceRenderer singleton, hosts it in the XAML control and subscribes to mouse-action
 * strings from the event aggregator, which switch the canvas's zoom, pan or select mode. Each
 * drawing method first empties the canvas through ClearEntities, which also restores the layers.
 * It then adds shape entities to the "ShapeLayer" layer and dimensions to the "DimensionLayer"
 * layer, sets the front view and zooms to fit.
 */
namespace Csrs.Modeler.Sketcher
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Shapes;
    using System.Windows.Forms;
    using devDept.Eyeshot;
    using devDept.Graphics;
    using devDept.Geometry;
    using devDept.Eyeshot.Entities;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.EventAggregator;
    using System.Reflection;
    using Microsoft.Practices.ServiceLocation;
    using Microsoft.Practices.Prism.Events;
    using Csrs.Modeler.ResourcesModule;

    #endregion
    /// <summary>
    /// Interaction logic for ResourceViewport.xaml
    /// </summary>
    public partial class ResourceViewport : System.Windows.Controls.UserControl, IResourceModeler
    {
		/// <summary>
		/// Cross-section curve drawn by SetProfileShape; after that call it holds the rotated curve
		/// that was added to the canvas.
		/// </summary>
		private CompositeCurve  m_stiffener;
        /// <summary>
        /// Canvas layer index used for the stiffener shape; SetProfileShape reassigns it from the
        /// "ShapeLayer" lookup on every call.
        /// </summary>
        private int m_layerIndex;
        /// <summary>
        /// Dash-dot pattern handed to the centroid drawing, scaled to the profile size in
        /// SetProfileShape.
        /// </summary>
        private float[] m_dashdot;
        private IEventAggregator m_eventAggregator;

        /// <summary>
        /// Builds dimensions and centroid marks for the stiffener; a new instance is created on
        /// each SetProfileShape call.
        /// </summary>
        private ResourcesModule.StiffenerProfileDimension m_StiffenerProfile;
        /// <summary>
        /// Geometry builder for the end-connection sketch, recreated and refilled on each
        /// SetEndConnectionData call.
        /// </summary>
        private EndConnections.EndConnection m_Endconnection;
        /// <summary>
        /// Geometry builder for the bracket sketch, recreated and refilled on each SetBracketData
        /// call.
        /// </summary>
        private ResourcesModule.Brackets m_Bracket;

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ResourceViewport()
        {
            // The canvas comes from the ResourceRenderer singleton, so this viewport draws into
            // the renderer's own canvas instance.
            this.ResourceCanvas = ResourceRenderer.GetResourceRenderer().ResourceCanvas;
			// InitializeComponent creates resourceHost from the XAML, so the canvas can only be
			// attached to it after this call.
			InitializeComponent();
            // The canvas is placed as the host's Child, which embeds it inside this WPF control.
            this.resourceHost.Child = ResourceCanvas;
            // Mouse-action strings published on MouseActionEvent by other parts of the program
            // reach mouseActionHandler through this subscription.
            m_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            ((CompositePresentationEvent<string>)m_eventAggregator.GetEvent<MouseActionEvent>()).Subscribe(mouseActionHandler);

            //--
            //   Eyeshot config.
            OpenGL.gl.Enable(OpenGL.gl.POINT_SMOOTH);
            {
                // Point smoothing is enabled and its hint set to NICEST on the OpenGL state, so
                // points are drawn with antialiasing.
                OpenGL.gl.Hint(OpenGL.gl.POINT_SMOOTH_HINT, OpenGL.gl.NICEST);
            }
            //--

            this.Loaded += new RoutedEventHandler(ResourceViewport_Loaded);
            // Every key press in this control runs the "Zoom" callback, if the data model has
            // registered one.
            this.KeyDown += ResourceViewport_KeyDown;
        }

        /// <summary>
        /// ViewPort
        /// </summary>
        private SingleViewportLayout ResourceCanvas { get; set; }

        /// <summary>
        /// ResourceViewport_KeyDown
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ResourceViewport_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // DimensionCommunicator.DataModel may be null when no dimension model is active; in
            // that case key presses do nothing.
            DimensionCommunicator objCommunicator = DimensionCommunicator.DataModel;
            if (objCommunicator != null)
            {
                // Find on a list of key/value pairs returns the default pair when no key is
                // "Zoom", and that pair's Value is null, which the next check catches.
                KeyValuePair<string, Action> funcs = objCommunicator.Callback.Find(x => x.Key == "Zoom");
                if (funcs.Value != null)
                {
                    funcs.Value();
                }
            }
        }

        /// <summary>
        /// ResourceViewport_Loaded
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ResourceViewport_Loaded(object sender, RoutedEventArgs e)
        {
            // The control takes keyboard focus once it is loaded, so that KeyDown events reach
            // ResourceViewport_KeyDown.
            this.Focus();
        }

        /// <summary>
        /// RefreshViewPort
        /// </summary>
        public void RefreshViewPort()
        {
            // Zooms to fit before refreshing, so the current entities fill the view.
            this.ResourceCanvas.ZoomFit();
            ResourceCanvas.Refresh();
        }

        /// <summary>
        /// ClearViewPort
        /// </summary>
        public void ClearViewPort()
        { 
            // Returns early once the canvas has been disposed, so a second call neither clears nor
            // disposes it again.
            if(ResourceCanvas.IsDisposed)
            {
                return;
            }
            // Clears the entities and then disposes the canvas. Because it is the renderer's
            // shared instance, later calls here stop at the IsDisposed check.
            this.ResourceCanvas.Clear();
            ResourceCanvas.Dispose();
        }

        /// <summary>
        /// mouseActionHandler
        /// </summary>
        /// <param name="args">command</param>
        private void mouseActionHandler(string args)
        {
            // Unknown command strings leave ActionMode as it is, but still fall through to the
            // Refresh below.
            switch (args)
            {
                case "Zoom":
                    this.ResourceCanvas.ActionMode = actionType.Zoom;
                    break;
                case "ZoomByArea":
                    this.ResourceCanvas.ActionMode = actionType.ZoomWindow;
                    break;
                // "FitAll" is a single action rather than a mode: it zooms to fit and then sets
                // ActionMode back to None.
                case "FitAll":
                    this.ResourceCanvas.ZoomFit();
                    this.ResourceCanvas.ActionMode = actionType.None;
                    break;
                case "Select":
                    this.ResourceCanvas.ActionMode = actionType.SelectByPick;
                    break;
                case "Pan":
                    this.ResourceCanvas.ActionMode = actionType.Pan;
                    break;
            }
            // Refreshes after every command so the new mode or zoom shows at once.
            ResourceCanvas.Refresh();
        }
             
        /// <summary>
        /// DrawCrossSection
        /// </summary>
        /// <param name="bDrawPlate">bDrawPlate</param>
        /// <param name="_stiffProfile">_stiffProfile</param>
        public void SetProfileParameters(bool bDrawPlate, Common.CommonEntities.Enumeration.StiffenerProfileType _stiffProfile)
        {
            // Hands the plate flag and profile type to the shared renderer; this viewport keeps
            // neither value.
            ResourceRenderer.GetResourceRenderer().SetProfileParameters(bDrawPlate, _stiffProfile);
        }

        /// <summary>
        /// DrawShapes
        /// </summary>
        /// <param name="resource2DModel">resource2DModel</param>
        /// <param name="stiffenerProType">stiffenerProType</param>
        /// <param name="_rootpoint">_rootpoint</param>
        /// <param name="_rotationangle">_rotationangle</param>
        /// 
        public void SetProfileShape(object resource2DModel, Common.CommonEntities.Enumeration.StiffenerProfileType stiffenerProType, double zCoord, double yCoord, bool CGFlag, double[] _rootpoint, double _rotationangle, Dictionary<string,object> DimensionPoints)
        {
            // A fresh dimension helper for every call, so nothing left over from an earlier
            // profile is reused.
            m_StiffenerProfile = new ResourcesModule.StiffenerProfileDimension();
            // The exact type is compared, so only a LinearPath is split into segments. Any other
            // input is cast to CompositeCurve and throws if it is not one.
            if (resource2DModel.GetType() == typeof(LinearPath))
            {
                // Aggregate individual line segments into a composite curve for drawing

                ICurve[] _curnarr = ((LinearPath)resource2DModel).GetIndividualCurves();
                // The segments of the linear path become the members of a single composite curve,
                // so both input kinds are handled the same way below.
                this.m_stiffener = new CompositeCurve(_curnarr);
            }
            else
            {
                this.m_stiffener = (CompositeCurve)resource2DModel;
            }

            // The curve is regenerated at 0.001 tolerance so BoxMax, which is read below, reflects
            // its geometry.
            this.m_stiffener.Regen(.001);
            // Empties the canvas and restores its layers before the new profile is added.
            ClearEntities();

            Point3D rootPoint = new Point3D();

            // Only the first point converted from _rootpoint is used. It serves as the pivot of
            // the rotation and the origin handed to SetDimension.
            rootPoint = Utility.DoublesToPointArray3D(_rootpoint)[0];
            double _angle = _rotationangle;

            double toptextGap = 0.00;
                       
             // Text gap and dash unit scale with the profile's height along Z. For example,
             // BoxMax.Z = 200 gives a text gap of 8 and a dash unit _x of 2.5.
             toptextGap = 0.04 * m_stiffener.BoxMax.Z;
            float _x = Convert.ToSingle(m_stiffener.BoxMax.Z * 0.0125);

           // Flat-bar (FB) profiles take their scale from BoxMax.Y instead of Z. For example,
           // BoxMax.Y = 100 gives a text gap of 4 and an _x of 1.25.
           if (stiffenerProType == Common.CommonEntities.Enumeration.StiffenerProfileType.FB)
            {
               
                _x = Convert.ToSingle(m_stiffener.BoxMax.Y * 0.0125);
                toptextGap = 0.04 * m_stiffener.BoxMax.Y;
            }
            // Pattern of long dash, gap, short dash, gap, in which positive lengths are drawn and
            // negative lengths are gaps. With _x = 2.5 it is {2.5, -2.5, 0.25, -2.5}.
            this.m_dashdot = new float[] { 1.0f * _x, -1.0f * _x, 0.1f * _x, -1.0f * _x };
            // Dimensions are taken from an unrotated clone, because m_stiffener itself is rotated
            // further down; SetDimension gets rootPoint and the angle to place them.
            CompositeCurve _stiffener = (CompositeCurve)m_stiffener.Clone();
            _stiffener.Regen(0.001);
            List<Dimension> dimList = this.m_StiffenerProfile.ExtractDimension(_stiffener, stiffenerProType, toptextGap, DimensionPoints); 
            this.m_StiffenerProfile.SetDimension(dimList, this.ResourceCanvas, m_layerIndex, rootPoint, _angle);
            // m_layerIndex is read from the "ShapeLayer" lookup only after SetDimension has been
            // called with the value it held before.
            m_layerIndex = this.ResourceCanvas.Layers.IndexOf("ShapeLayer");
            
            //Rotate and translate stiffener

            this.m_stiffener.Rotate(((_angle - 90.0) * Math.PI) / 180.0, Vector3D.AxisX, rootPoint);
            // The curve is regenerated after the rotation so it is drawn at its new position.
            m_stiffener.Regen(.001);
            this.ResourceCanvas.Entities.Add(m_stiffener, m_layerIndex);
            this.ResourceCanvas.Entities.Regen();

            //Draw Plate line
            devDept.Eyeshot.Entities.Line _plateline = new devDept.Eyeshot.Entities.Line(m_stiffener.CurveList[0].StartPoint, m_stiffener.CurveList[m_stiffener.CurveList.Count() - 1].EndPoint);
            this.ResourceCanvas.Entities.Add(_plateline, m_layerIndex);

           // Restores the renderer's layers after the shape and the closing line have been added.
           ResourceRenderer.GetResourceRenderer().AddLayers();

            //Draw CG
            if (CGFlag)
            {
                // The centroid is drawn only when CGFlag is set, using the rotated curve, the dash
                // pattern built above and the same text gap.
                this.m_StiffenerProfile.ExtractProfileCG(this.m_stiffener, stiffenerProType, zCoord, yCoord, this.ResourceCanvas, m_layerIndex, m_dashdot, toptextGap, _angle);

                //Find centroid, area of stiffener
                this.m_StiffenerProfile.ExtractCGDimension(stiffenerProType, zCoord, yCoord, toptextGap, m_stiffener, this.ResourceCanvas, m_layerIndex);
            }

            // Sets the front view and zooms to fit, so the profile fills the canvas after it has
            // been rotated.
            this.ResourceCanvas.SetView(viewType.Front);
            this.ResourceCanvas.ZoomFit();
            ResourceCanvas.Refresh();
        }



        /// <summary>The viewport's navigation toolbar (zoom, pan, rotate) shows or hides while the profile is drawn.</summary>
        public void ShowNavigationPane(bool show, Common.CommonEntities.Enumeration.StiffenerProfileType profileType)
        {
            // Only the canvas toolbar's visibility changes; the profileType argument is not read
            // here.
            ResourceCanvas.ToolBar.Visible = show;
        }

        /// <summary>
        /// ClearEntities
        /// </summary>
        public void ClearEntities()
        {
            // Entities, labels and blocks are all cleared, so the flipped end-connection block is
            // removed along with everything else.
            this.ResourceCanvas.Entities.Clear();
            this.ResourceCanvas.Labels.Clear();
            this.ResourceCanvas.Blocks.Clear();
            // Layers are re-added after clearing, so that the "ShapeLayer" and "DimensionLayer"
            // lookups done by the drawing methods can find them.
            ResourceRenderer.GetResourceRenderer().AddLayers();
        }

        /// <summary>
        /// Set End Connection data
        /// </summary>
        /// <param name="Endconnection">End Connection</param>
        /// <param name="flag">flag</param>
        public void SetEndConnectionData(DataModel.Entities.EndConnectionModel Endconnection, bool flag, bool flip)
        { 
            // Lets clear viewport
            ClearEntities();

            // Get end-connection
            m_Endconnection = new EndConnections.EndConnection();

            // For the tee-end rules and for Pillar11, Pillar12 and PillarTee, the top plate
            // thickness comes from the web thickness field. All other rules use the top thickness
            // field.
            if (Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd1 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd2
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd3 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd4
                 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd5 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd6
                 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd7 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd8
                 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd9 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd10
                 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd11 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd12
                 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.Pillar11 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.Pillar12
                 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.PillarTee)
            {
                m_Endconnection.TopPlateThickness = ResourcesModule.Items.ConvertToDouble(Endconnection.TWebThickness);
            }
            else
            {
                m_Endconnection.TopPlateThickness = ResourcesModule.Items.ConvertToDouble(Endconnection.TTopThickness);
            }
            // Every numeric field goes through Items.ConvertToDouble before it is stored on the
            // end-connection builder.
            m_Endconnection.BottomPlateThickness = ResourcesModule.Items.ConvertToDouble(Endconnection.TBotThickness);
            m_Endconnection.BredValue = ResourcesModule.Items.ConvertToDouble(Endconnection.B_RedValue);
            m_Endconnection.BredCalc = ResourcesModule.Items.ConvertToDouble(Endconnection.B_RedCalc);
            m_Endconnection.BredPreferred = ResourcesModule.Items.ConvertToDouble(Endconnection.B_RedPreferred);
            m_Endconnection.BredPrefMax = ResourcesModule.Items.ConvertToDouble(Endconnection.B_RedPrefMax);
            m_Endconnection.C1Value = ResourcesModule.Items.ConvertToDouble(Endconnection.C1Value);
            m_Endconnection.C2Value = ResourcesModule.Items.ConvertToDouble(Endconnection.C2Value);
            m_Endconnection.C3Value = ResourcesModule.Items.ConvertToDouble(Endconnection.C3Value);
            m_Endconnection.C4Value = ResourcesModule.Items.ConvertToDouble(Endconnection.C4Value);
            m_Endconnection.C5Value = ResourcesModule.Items.ConvertToDouble(Endconnection.C5Value);
            m_Endconnection.C6Value = ResourcesModule.Items.ConvertToDouble(Endconnection.C6Value);
            m_Endconnection.C7Value = ResourcesModule.Items.ConvertToDouble(Endconnection.C7Value);
            m_Endconnection.C8Value = ResourcesModule.Items.ConvertToDouble(Endconnection.C8Value);
            m_Endconnection.C9CValue = ResourcesModule.Items.ConvertToDouble(Endconnection.C9CValue);
            m_Endconnection.CMValue = ResourcesModule.Items.ConvertToDouble(Endconnection.CMValue);
            m_Endconnection.WebPlateThickness = ResourcesModule.Items.ConvertToDouble(Endconnection.TWebThickness);
            m_Endconnection.BSValue = ResourcesModule.Items.ConvertToDouble(Endconnection.BSValue);
            m_Endconnection.C5SValue = ResourcesModule.Items.ConvertToDouble(Endconnection.C5SValue);
            m_Endconnection.C8CValue = ResourcesModule.Items.ConvertToDouble(Endconnection.C8CValue);
            // Flip is stored on the builder and is also read below to mirror the whole drawing.
            m_Endconnection.Flip = flip;
            m_Endconnection.Centroid = new Point3D(0.0, 0.0, 0.0);
           
            List<Entity> lstEntities = new List<Entity>();
            List<Dimension> lstDimensions = new List<Dimension>();

            // The dimension list is fetched here, after the values above have been set and before
            // the layout sizes below are worked out.
            lstDimensions= m_Endconnection.GetDimensions();

            // Lets add dimensioning for top and bottom plates 
            if (Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.SingleShear
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.SingleBolt
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.SinglePerLand
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.LShape
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.EdgeWelded
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.DoubleShear
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.DoubleBolt
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.DoublePerLand
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.DoubleLShape
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.DoubleEdgeWelded
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.LugShear
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.LugWelded
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.Pillar00
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.Pillar01
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.Pillar10)
            {
                // Plate-type rules size their layout from PROF. For example, PROF = 100 gives a B
                // dimension of 125 and a C dimension of 350.
                m_Endconnection.Bdimension = 1.25 * m_Endconnection.PROF;
                m_Endconnection.Cdimension = 3.5 * m_Endconnection.PROF;

                // The top dimension is chosen by the first non-zero value in the order BredValue,
                // B_SmallBredVal, CValue. For example, with PROF = 100, SHER = 20 and a non-zero
                // BredValue it is 50 + 40 = 90.
                if (m_Endconnection.BredValue != 0)
                {
                    m_Endconnection.TopDimension = m_Endconnection.PROF / 2 + m_Endconnection.SHER * 2;
                }
                else if (m_Endconnection.B_SmallBredVal != 0)
                {
                    m_Endconnection.TopDimension = m_Endconnection.PROF / 2 + m_Endconnection.SHER + m_Endconnection.SHER / 4;
                }
                else if (m_Endconnection.CValue != 0)
                {
                    m_Endconnection.TopDimension = m_Endconnection.PROF;
                }
                else
                {
                    m_Endconnection.TopDimension = m_Endconnection.PROF / 2 + m_Endconnection.PROF;
                }
                // With PROF = 100 and CValue = 8, the bottom dimension is 50 + 8 + 2 = 60. When
                // CValue is 0 and SHER is non-zero it is PROF; when both are 0 it is 150.
                if (m_Endconnection.CValue != 0)
                {
                    m_Endconnection.BottomDimension = m_Endconnection.PROF / 2 + m_Endconnection.CValue + m_Endconnection.CValue / 4;
                }
                else if (m_Endconnection.SHER != 0)
                {
                    m_Endconnection.BottomDimension = m_Endconnection.PROF;
                }
                else
                {
                    m_Endconnection.BottomDimension = m_Endconnection.PROF + m_Endconnection.PROF / 2;
                }
            }
            else
            {
                // Other rules size their layout from ProfileDepth. For example, ProfileDepth = 200
                // with BW > 0 gives C = 450, and with SmallBredValue = 0 it gives B = 200 and a
                // top dimension of 100 + 50 = 150.
                m_Endconnection.Cdimension = (m_Endconnection.BW > 0.0) ? (m_Endconnection.ProfileDepth * 2.25) : (m_Endconnection.ProfileDepth * 2.0);
                m_Endconnection.Bdimension = (m_Endconnection.SmallBredValue > 0.0) ? (m_Endconnection.SmallBredValue) : (m_Endconnection.ProfileDepth);
                m_Endconnection.TopDimension = (m_Endconnection.SmallBredValue > 0.0) ? (m_Endconnection.ProfileDepth / 2 + m_Endconnection.SmallBredValue / 5) : (m_Endconnection.ProfileDepth / 2 + m_Endconnection.ProfileDepth / 4);
                // When CValue and SmallBredValue are both 0, the bottom dimension falls back to
                // ProfileDepth · 3/4, which is 150 for a depth of 200.
                if (m_Endconnection.CValue != 0)
                {
                    m_Endconnection.BottomDimension = m_Endconnection.ProfileDepth / 2 + m_Endconnection.CValue + m_Endconnection.CValue / 4;
                }
                else if (m_Endconnection.SmallBredValue != 0)
                {
                    m_Endconnection.BottomDimension = m_Endconnection.ProfileDepth / 2 + m_Endconnection.SmallBredValue / 5;
                }
                else
                {
                    m_Endconnection.BottomDimension = m_Endconnection.ProfileDepth / 2 + m_Endconnection.ProfileDepth / 4;
                }
            }
            // The text gap is 3.35 % of the connection height; a height of 400 gives 13.4.
            m_Endconnection.TextGap = 0.0335 * m_Endconnection.Height;

            lstEntities.AddRange(m_Endconnection.Profiles());

            // The same plate-type rule set used for sizing decides whether the top plate is drawn
            // in top view or in front view.
            if (Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.SingleShear || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.SingleBolt
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.SinglePerLand || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.LShape
                || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.EdgeWelded || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.DoubleShear
                 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.DoubleBolt || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.DoublePerLand
                 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.DoubleLShape || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.DoubleEdgeWelded
                 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.LugShear || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.LugWelded
                 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.Pillar00 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.Pillar01
                 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.Pillar10)
            {
                lstEntities.AddRange(m_Endconnection.TopPlateTopView());
            }
            else
            {
                lstEntities.AddRange(m_Endconnection.TopPlateFrontView());
            }

            lstEntities.AddRange(m_Endconnection.WebPlateView());

            // Edge-welded, double, lug and some tee-end rules get the front view of the top part;
            // all other rules get its top view.
            if (Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.EdgeWelded || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.DoublePerLand
                    || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.DoubleLShape || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.DoubleEdgeWelded
                    || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.LugShear || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.LugWelded
                    || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd3 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd4
                    || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd7 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd8
                    || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd11 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.TeeEnd12)
            {
                lstEntities.AddRange(m_Endconnection.FrontViewTop());
            }
            else
            {
                lstEntities.AddRange(m_Endconnection.TopViewTop());
            }

            // Pillar rules Pillar00 to Pillar12 use the pillar cut-out outline, while every other
            // rule gets the ordinary cut-out.
            if (Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.Pillar00 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.Pillar01
                    || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.Pillar10 || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.Pillar11
                    || Items.ConvertToEnum(Endconnection.RuleID) == EnumRuleID.Pillar12)
            {
                lstEntities.AddRange(m_Endconnection.PillarCutOutProfile());
            }
            else
            {
                lstEntities.AddRange(m_Endconnection.CutOutProfile());
            }

            this.ResourceCanvas.SetView(viewType.Front);
            // Layers are restored before their indices are looked up below.
            ResourceRenderer.GetResourceRenderer().AddLayers();

            int layerIndex = 0;
            layerIndex = this.ResourceCanvas.Layers.IndexOf("ShapeLayer");
            foreach (Entity ent in lstEntities)
            {
               this.ResourceCanvas.Entities.Add(ent, layerIndex);
            }

            layerIndex = this.ResourceCanvas.Layers.IndexOf("DimensionLayer");
            if (lstDimensions != null)
            {
                foreach (Dimension dim in lstDimensions)
                {
                    // Arrowheads are 3.5 % of the connection height; a height of 400 gives a size
                    // of 14.
                    dim.ArrowheadSize = (0.035) * m_Endconnection.Height;
                    if (flip)
                    {
                        // When flipping, a prefix with leading or trailing spaces (for example "
                        // R", whose trimmed length differs) marks the dimension UpsideDown. Other
                        // prefixes, including none, mark it Backward.
                        if ((dim.TextPrefix != null) && (dim.TextPrefix.Trim().Length != dim.TextPrefix.Length))
                        {
                            dim.UpsideDown = true;
                        }
                        else
                        {
                            dim.Backward = true;
                        }
                    }
                    this.ResourceCanvas.Entities.Add(dim, layerIndex);
                }
            }

            this.ResourceCanvas.SetView(viewType.Front);

            // When flipping, all entities and dimensions are gathered into the block "g", mirrored
            // about Plane.ZX, and shown as a single reference that replaces the entities added
            // above. ClearEntities at the start has already emptied Blocks, so "g" is added to an
            // empty collection.
            if (flip)
            {
                devDept.Eyeshot.Block b = new devDept.Eyeshot.Block();

                foreach (Entity ent in lstEntities)
                {
                    b.Entities.Add(ent);
                }

                foreach (Dimension dim in lstDimensions)
                {
                    b.Entities.Add(dim);
                }

               this.ResourceCanvas.Blocks.Add("g", b);

                Transformation tr = new Transformation();

                tr.Mirror(Plane.ZX);

                BlockReference BlkRef = new BlockReference(tr, "g");

                // The entities added to their layers above are removed, so only the mirrored block
                // reference stays on the canvas.
                this.ResourceCanvas.Entities.Clear();

                this.ResourceCanvas.Entities.Add(BlkRef);
            }

            // Zooms to fit and regenerates the entities for whichever set is now on the canvas,
            // flipped or not.
            this.ResourceCanvas.ZoomFit();
            this.ResourceCanvas.Entities.Regen();
            ResourceCanvas.Refresh();            
        }

        /// <summary>
        /// Draw Bracket data
        /// </summary>
        /// <param name="Bracket">Bracket</param>
        public void SetBracketData(DataModel.Entities.BracketModel Bracket)
        {
            // Lets clear viewport
            ClearEntities();

            // Get bracket
            m_Bracket = new ResourcesModule.Brackets();

            // Every bracket field goes through Items.ConvertToDouble before it is stored on the
            // bracket builder.
            m_Bracket.WebHeight = ResourcesModule.Items.ConvertToDouble(Bracket.WebHeight);
            m_Bracket.TopFlangeLength = ResourcesModule.Items.ConvertToDouble(Bracket.TopFlangeLength);
            m_Bracket.BottomFlangeLength = ResourcesModule.Items.ConvertToDouble(Bracket.BottomFlangeLength);

            m_Bracket.TopPlateType = ResourcesModule.Items.ConvertToDouble(Bracket.TopPlateGrade);

            m_Bracket.TopPlateLength = ResourcesModule.Items.ConvertToDouble(Bracket.TopPlateLength);
            m_Bracket.BottomPlateLength = ResourcesModule.Items.ConvertToDouble(Bracket.BottomPlateLength);
            m_Bracket.TopPlateThickness = ResourcesModule.Items.ConvertToDouble(Bracket.TopPlateThickness);
            m_Bracket.BottomPlateThickness = ResourcesModule.Items.ConvertToDouble(Bracket.BottomPlateThickness);
            m_Bracket.TopFlangeTaper = ResourcesModule.Items.ConvertToDouble(Bracket.TopFlangeTaper);
            m_Bracket.BottomFlangeTaper = ResourcesModule.Items.ConvertToDouble(Bracket.BottomFlangeTaper);

            m_Bracket.TopFlangeHeight = ResourcesModule.Items.ConvertToDouble(Bracket.BracketThickness);

            m_Bracket.Centroid = new Point3D(0.0, 0.0, 0.0);
            // The text gap is 3.35 % of the web height; a web height of 500 gives 16.75.
            m_Bracket.TextGap = 0.0335 * ResourcesModule.Items.ConvertToDouble(Bracket.WebHeight);
            List<Entity> lstEntities = new List<Entity>();
            List<Dimension> lstDimensions = new List<Dimension>();
            // The base bracket is always drawn. At most one profile view is added after it, chosen
            // by the T, L, B_Straight or B_Cranked profile type; any other type leaves only the
            // base shape.
            m_Bracket.DrawBracket();
            if (Items.ConvertToEnum(Bracket.BracketProfile) == Common.CommonEntities.Enumeration.BracketProfileType.T)
            {
                m_Bracket.DrawTProfileView();
            }

            if (Items.ConvertToEnum(Bracket.BracketProfile) == Common.CommonEntities.Enumeration.BracketProfileType.L)
            {
                m_Bracket.DrawLProfileView();
            }

            if (Items.ConvertToEnum(Bracket.BracketProfile) == Common.CommonEntities.Enumeration.BracketProfileType.B_Straight)
            {
                m_Bracket.DrawBSProfileView();
            }

            if (Items.ConvertToEnum(Bracket.BracketProfile) == Common.CommonEntities.Enumeration.BracketProfileType.B_Cranked)
            {
                m_Bracket.DrawBCProfileView();
            }

            // Profiles and dimensions are read only after DrawBracket and the profile view have
            // been called, so they include the chosen view.
            lstEntities.AddRange(m_Bracket.Profiles());

            lstDimensions.AddRange(m_Bracket.GetDimensions());

            int layerIndex = 0;
            if (lstEntities != null)
            {
                // Shapes go on the "ShapeLayer" layer and dimensions on the "DimensionLayer"
                // layer, both looked up after ClearEntities has restored the layers.
                layerIndex = this.ResourceCanvas.Layers.IndexOf("ShapeLayer");
                foreach (Entity ent in lstEntities)
                {
                    this.ResourceCanvas.Entities.Add(ent, layerIndex);
                }
            }

            if (lstDimensions != null)
            {
                layerIndex = this.ResourceCanvas.Layers.IndexOf("DimensionLayer");
                foreach (Dimension dim in lstDimensions)
                {
                    this.ResourceCanvas.Entities.Add(dim, layerIndex);
                }
            }

            // Front view and zoom-to-fit frame the bracket before the final refresh.
            this.ResourceCanvas.SetView(viewType.Front);

            this.ResourceCanvas.ZoomFit();
            ResourceCanvas.Refresh();
        }

    }
        #endregion
}
