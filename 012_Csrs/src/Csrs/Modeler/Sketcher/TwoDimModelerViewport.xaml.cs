/*
 * Hosts a two-dimensional section view as a WPF user control and answers geometric checks on the
 * current section: whether an arc can pass through two points with a given radius, whether a new
 * arc overlaps an existing one, and whether a new edge runs along existing edges or longitudinal
 * stiffeners. The checks read m_section, so that section must be assigned before any IKernel
 * method is called. Data sources and tab selection arrive through dependency properties whose
 * change callbacks react when a bound value changes. Per-mode redraw routines are kept in a map
 * filled by the constructor.
 */
namespace Csrs.Modeler.Sketcher
{
    #region Namespace
    using System;
    using Csrs.Modeler.Utilities;
    using System.Linq;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Drawing;
    using System.Windows.Media;
    using System.Windows.Controls.Primitives;
    using System.Windows.Threading;
    using System.Windows.Interop;

    using devDept.Eyeshot;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using devDept.Graphics;
    using Csrs.DataModel.Entities;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel;
    using Csrs.Common;
    using Button = System.Windows.Controls.Button;
    using ColorDialog = System.Windows.Forms.ColorDialog;
    using Csrs.Common.CommonEntities;
    using System.Windows.Forms;
    using Csrs.Modeler.Interfaces;
    using System.ComponentModel.Design;
    using Point3D = devDept.Geometry.Point3D;
    using Line = devDept.Eyeshot.Entities.Line;
    using Arc = devDept.Eyeshot.Entities.Arc;

    #endregion

    /// <summary>
    /// Redraws the view for one display mode (the flag is the retain-UI flag SetDisplayMode passes).
    /// </summary>
    internal delegate void DisplayDelegate(bool isUiRetaining);

    /// <summary>
    /// designer window control for representing Original design as well as LA design
    /// </summary>
    public partial class TwoDimModelerViewport : System.Windows.Controls.UserControl, IKernel, ILongAssessmentGraphics, ISketcher, Csrs.Modeler.Interfaces.IRulerHost
    {
        #region Global variable

        /// <summary>
        /// Reads and writes go through EdgeEditModeProperty, which is registered under the name
        /// EdgeMode with a default of false.
        /// </summary>
        public bool EdgeMode { get { return (bool)GetValue(EdgeEditModeProperty); } set { SetValue(EdgeEditModeProperty, value); } }

        /// <summary>
        /// Backed by CompartmentModeProperty, which also defaults to false.
        /// </summary>
        public bool CompartmentMode { get { return (bool)GetValue(CompartmentModeProperty); } set { SetValue(CompartmentModeProperty, value); } }

        /// <summary>
        /// This is a plain auto-property, so assigning it does not go through
        /// SelectionCompletedProperty or its change callback.
        /// </summary>
        public object SelectionCompleted { get; set; }

        public List<int> m_Epp_id_list = new List<int>();

        private Dictionary<Entity, double> m_SlectedZoomList = new Dictionary<Entity, double>();

        /// <summary>
        /// SetValue stores the value in DataSourceProperty, and WPF runs DataSourceChanged when the
        /// effective value changes.
        /// </summary>
        public IEnumerable DataSource
        {
            get
            {
                return (IEnumerable)GetValue(DataSourceProperty);
            }
            set
            {
                SetValue(DataSourceProperty, value);
            }
        }

        public IEnumerable DataSourceStrake
        {
            get
            {
                return (IEnumerable)GetValue(DataSourcePropertyStrake);
            }
            set
            {
                SetValue(DataSourcePropertyStrake, value);
            }
        }

        /// <summary>
        /// DataSourceStiffener is backed by DataSourceStiffLocProperty, while
        /// DataSourceStiffenerProperty below is backed by DataSourcestiffProperty, so the field
        /// names do not follow the property names.
        /// </summary>
        public IEnumerable DataSourceStiffener
        {
            get
            {
                return (IEnumerable)GetValue(DataSourceStiffLocProperty);
            }
            set
            {
                SetValue(DataSourceStiffLocProperty, value);
            }
        }

        public IEnumerable DataSourceStiffenerProperty
        {
            get
            {
                return (IEnumerable)GetValue(DataSourcestiffProperty);
            }
            set
            {
                SetValue(DataSourcestiffProperty, value);
            }
        }

        public IEnumerable DataSourceCompartment
        {
            get
            {
                return (IEnumerable)GetValue(DataSourcePropertyCompartment);
            }
            set
            {
                SetValue(DataSourcePropertyCompartment, value);
            }
        }

        public IEnumerable DataSourceEPP
        {
            get
            {
                return (IEnumerable)GetValue(DataSourcePropertyEPP);
            }
            set
            {
                SetValue(DataSourcePropertyEPP, value);
            }
        }

        /// <summary>
        /// The stored value is unboxed to int, and a change runs StiffenerTabChanged.
        /// </summary>
        public int SelectedStiffenerTab
        {
            get
            {
                return (int)GetValue(DataSourceStiffenerTab);
            }
            set
            {
                SetValue(DataSourceStiffenerTab, value);
            }
        }

        #endregion

        #region ILongAsessment

        /// <summary>
        /// An arc through two points exists only when the radius is at least half the chord.
        /// Example: (0,0,0) and (0,6,8) are 10 apart, so a radius of 5 (a half circle) returns true
        /// and a radius of 4.9 returns false. A null point returns false.
        /// </summary>
        bool IKernel.IsValidArc(double[] startPoint, double[] endPoint, double radius)
        {
            if (startPoint == null || endPoint == null) return false;

            if (startPoint.Count() != 3 && endPoint.Count() != 3) return false;

            devDept.Geometry.Point3D startPoi = new devDept.Geometry.Point3D(startPoint);
            devDept.Geometry.Point3D endPoi = new devDept.Geometry.Point3D(endPoint);

            return radius >= (startPoi.DistanceTo(endPoi) / 2);
        }

        /// <summary>
        /// Builds the candidate arc and tests it against each existing arc segment of m_section,
        /// returning true at the first overlap. An empty segment list gives false.
        /// </summary>
        bool IKernel.IsArcOverlapping(double[] startPoint, double[] endPoint, double radius)
        {
            bool result = false;

            if (startPoint == null || endPoint == null) return false;

            if (startPoint.Count() != 3 && endPoint.Count() != 3) return false;

            Point3D startPoi = new Point3D(startPoint);
            Point3D endPoi = new Point3D(endPoint);
            // The center is computed with the same false flag used for each existing arc below, so
            // both arcs in every comparison share one center convention.
            Point3D arcCenterPoi = GeometricOperations.CalculateArcCenter(startPoi, endPoi, radius, false);

            // The candidate lies in the YZ plane and is passed, together with its computed center,
            // to the overlap test.
            Arc arc1 = new Arc(Plane.YZ, arcCenterPoi, radius, startPoi, endPoi, false);

            // Only segments whose runtime type is exactly Arc are compared. ToList takes a
            // snapshot of the matches before the loop starts.
            foreach (Arc arc in m_section.SegmentsList.Values.Where(seg => seg.GetType() == typeof(Arc)).ToList())
            {
                Point3D arcCenter = GeometricOperations.CalculateArcCenter((arc as Arc).StartPoint, (arc as Arc).EndPoint, (arc as Arc).Radius, false);
                if (GeometricOperations.IsArcsOverlapping(arc1, arcCenterPoi, arc as Arc, arcCenter))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }
        private bool m_isConfirm = true;

        private int m_NavMinCnt = 1;

        /// <summary>
        /// Returns true when the edge from startPoint to endPoint is collinear with a candidate
        /// curve, or when the stiffener check below flags it at a shared endpoint.
        /// </summary>
        bool IKernel.IsEdgeCollinearWithOtherEdges(double[] startPoint, double[] endPoint, params int[] edgeIds)
        {
            if (startPoint.Length < 2 || endPoint.Length < 2) return false;

            List<ICurve> geometryCurveList;
            // With no ids, every Line curve of every geometry is a candidate. With ids, only
            // curves whose EntityData is an int in edgeIds are candidates, whatever their curve
            // type.
            if (edgeIds == null || edgeIds.Count() < 1)
                geometryCurveList = m_section.m_geomList.Values.SelectMany(p => p.CurveList).Where(q => q.GetType() == typeof(Line)).ToList();
            else
                geometryCurveList = m_section.m_geomList.Values.SelectMany(p => p.CurveList).Where(q => q.EntityData is int id && edgeIds.Contains(id)).ToList();
            #region Get values of Stiffeners
            // LongStiffList holds lists of stiffeners, so SelectMany flattens them into one list
            // across all geometries.
            List<LongStiffener> longlStiffenerList = new List<LongStiffener>();
            foreach (ModelGeometry model in m_section.m_geomList.Values)
            {
                longlStiffenerList.AddRange(model.LongStiffList.SelectMany(p => p.Value));
            }

            List<ICurve> _lstStifffenerCurve = new List<ICurve>();
            // Each stiffener is represented by the first curve in its CurveList only.
            _lstStifffenerCurve.AddRange(longlStiffenerList.Select(i =>
            {
                return i.CurveList.FirstOrDefault();
            }));
            #endregion

            Point3D _p1 = new Point3D(startPoint[0], startPoint[1], startPoint[2]);
            Point3D _p2 = new Point3D(endPoint[0], endPoint[1], endPoint[2]);

            bool _isCollinear = false;
            // The stiffener curves are appended to the edge candidates so that one loop tests
            // both.
            if (_lstStifffenerCurve.Count > 0) geometryCurveList.AddRange(_lstStifffenerCurve);
            foreach (var curve in geometryCurveList)
            {
                // The loop stops at the first collinear curve, so the result depends only on
                // whether any match exists.
                _isCollinear = GeometricOperations.AreCollinear(_p1, _p2, curve.StartPoint, curve.EndPoint);
                if (_isCollinear)
                    break;
            }
            // The per-stiffener angle test runs only when no candidate curve was collinear.
            if (!_isCollinear)
            {
                Line _line = new Line(_p1, _p2);
                if (longlStiffenerList != null && longlStiffenerList.Count > 0)
                    longlStiffenerList.ForEach(_stiff =>
                    {
                     double _lenToAdding = 0;
                     // When ClosestPointTo reports a closest point, _len is the distance from the
                     // stiffener start to its projection on the line. Otherwise _len is 0 and the
                     // stiffener is skipped.
                     double _len = _line.ClosestPointTo(_stiff.StartPoint, out _lenToAdding) ? _line.PointAt(_lenToAdding).DistanceTo(_stiff.StartPoint) : 0;
                        if (_len != 0)
                        {
                            if (_stiff.StartPoint != _line.StartPoint)
                            {
                                // The helper only ever sets the flag to true, so once a stiffener
                                // sets it, later stiffeners cannot clear it.
                                IsEdgeOverlapWithStiffener(edgeIds, ref _isCollinear, _p1, _p2, _line, _stiff);
                            }
                        }

                    });
            }

            return _isCollinear;
        }

        /// <summary>
        /// takes care of corner cases like boundaries and no of curves formed by line and stiffeners
        /// </summary>
        /// <param name="edgeIds"></param>
        /// <param name="_isCollinear"></param>
        /// <param name="_p1"></param>
        /// <param name="_p2"></param>
        /// <param name="_line"></param>
        /// <param name="_stiff"></param>
        private void IsEdgeOverlapWithStiffener(int[] edgeIds, ref bool _isCollinear,
            Point3D _p1, Point3D _p2, Line _line, LongStiffener _stiff)
        {
            // Nothing happens unless the stiffener starts exactly at one end of the edge, so a
            // stiffener touching only the middle of the edge leaves the flag unchanged.
            if (_stiff.StartPoint.Equals(_p1) || _stiff.StartPoint.Equals(_p2))
            {
                double _parStar = 0;
                double _parEnd = 0;
                Vector3D _stiffVector = null;
                Vector3D _edgeVector = null;
                // The parent is the first geometry whose curve list holds a curve carrying the
                // stiffener's CurveData.
                var _parentGeometry = m_section.m_geomList.Values.ToList().Where(p =>
                   p.CurveList.Any(q => q.EntityData == _stiff.CurveData)).FirstOrDefault();
                // The stiffener direction is the parent's tangent at its start or end when the
                // stiffener starts there, and otherwise at the projection of the stiffener start.
                if (_parentGeometry.StartPoint.Equals(_stiff.StartPoint))
                    _parentGeometry.ClosestPointTo(_parentGeometry.StartPoint, out _parStar);
                else if (_parentGeometry.EndPoint.Equals(_stiff.StartPoint))
                    _parentGeometry.ClosestPointTo(_parentGeometry.EndPoint, out _parStar);
                else
                    _parentGeometry.ClosestPointTo(_stiff.StartPoint, out _parStar);
                _stiffVector = _parentGeometry.TangentAt(_parStar);
                // The number of geometries that hold the stiffener's curve decides which branch
                // runs below.
                List<ModelGeometry> _geometrycontainsNode = new List<ModelGeometry>();
                m_section.m_geomList.Values.ToList().ForEach(i =>
                {
                    if (i.CurveList.FirstOrDefault(p=>p.EntityData==_stiff.CurveData)!=null)
                        _geometrycontainsNode.Add(i);
                });
                //check whether line is going over a stiffener that lies at its boundary
                if (_geometrycontainsNode.Count == 1)
                {
                    // With exactly one owning geometry, the edge is measured only when edgeIds
                    // were given and that geometry holds one of them. Otherwise the edge is
                    // flagged at once.
                    if (edgeIds != null && edgeIds.Count() > 0 && _geometrycontainsNode[0].CurveList.Any(i => i.EntityData is int id && edgeIds.Contains(id)))
                    {
                        // The edge tangent is taken at whichever end of the edge coincides with
                        // the stiffener start.
                        if (_stiff.StartPoint.Equals(_p1))
                        {
                            double _parPt = 0;
                            _line.ClosestPointTo(_p1, out _parPt);
                            _edgeVector = _line.TangentAt(_parPt);
                        }
                        else
                        {
                            double _parPt = 0;
                            _line.ClosestPointTo(_p2, out _parPt);
                            _edgeVector = _line.TangentAt(_parPt);
                        }
                    }
                    else
                    {
                        _isCollinear = true;
                        return;
                    }
                }
                //check whether node is at stiffeners starting point
                else if (_geometrycontainsNode.Count == 0)
                {
                    // With no owning geometry, the edge tangent is still taken at the shared end.
                    // With two or more owners, _edgeVector stays null and the angle test is
                    // skipped.
                    if (_stiff.StartPoint.Equals(_p1))
                    {
                        double _parPt = 0;
                        _line.ClosestPointTo(_p1, out _parPt);
                        _edgeVector = _line.TangentAt(_parPt);
                    }
                    else
                    {
                        double _parPt = 0;
                        _line.ClosestPointTo(_p2, out _parPt);
                        _edgeVector = _line.TangentAt(_parPt);
                    }
                }
                if (_stiffVector != null && _edgeVector != null)
                {
                    // The angle is converted from radians to degrees and rounded to two places.
                    // Example: perpendicular tangents give 90, which sets the flag. Opposite
                    // tangents give exactly 180 and a 4.5-degree bend stays within 5, and neither
                    // of these sets it.
                    var _angle = Math.Round(Vector3D.AngleBetween(_stiffVector, _edgeVector) * (180 / Math.PI), 2);
                    if (_angle > 5 && _angle != 180)
                    {
                        _isCollinear = true;
                        return;
                    }
                }
            }
        }
        #endregion

        #region Private variables

        private Dictionary<int, List<double>> m_ordStiffElements;
        private SectionGeometry m_selSection;
        public bool Isselectingfromgraphics;
        private Modeler2DView m_modeler2dView;
        private ModelGeometry m_selectedGeometry;
        private ICurve m_selectedEdge;
        /// <summary>
        /// None of these layers is assigned in the constructor, so each stays null until it is set.
        /// </summary>
        private Layer m_edgeLayer;
        private Layer m_edgeStrakesLayer;
        private Layer m_selectedEdgeLayer;
        private Layer m_selectedEdgeStrakesLayer;
        private Layer m_geometryLayer;
        private Layer m_geometryStrakeLayer;
        private Layer m_strakeLayer;
        private Layer m_selectedStrakeLayer;
        private Layer m_highlightedStrakeLayer;
        private Layer m_stiffenerLayer;
        private Layer m_selectedStiffenerLayer;
        private Layer m_eppLayer;
        private Layer m_selectedEppLayer;
        private Layer m_spaceLayer;
        private Layer m_selectedSpaceLayer;
        private Layer m_selectedGeometryLayer;
        private Layer m_selectedGeometryStrakeLayer;
        private Layer m_geomNodeLayer;
        private Layer m_geomNodeLabelLayer;
        private Layer m_strakeLabelLayer;
        private Layer m_strakeLabelAdditionalLayer;
        private Layer m_EppLabelLayer;
        private Layer m_stiffenerLabelLayer;
        private Layer m_stiffenerIDLabelLayer;
        private Layer m_highlightedStiffenerLayer;
        private Layer m_highlightedDefStrakeLayer;
        private Layer m_scantlingStiffenerLayer;
        private Layer m_ShearLayer;
        private Layer m_ShearGeometryLayer;
        private Layer m_ShearStrakeLayer;
        private Layer m_ShearEPPLayer;
        private Layer m_InvisbleLayer;
        private bool _isshear;
        private bool m_isEppEnabled;

        // reference for ReportView object
        internal Csrs.Modeler.Report.ReportView m_RView;

        private Layer m_bendingLayer;
        private Layer m_bendingStiffScantlingLayer;

        /// <summary>
        /// The IKernel checks read SegmentsList and m_geomList from this section.
        /// </summary>
        private SectionGeometry m_section;
        private NodeDisplay m_node;
        private StiffenerModel m_stiffenerNode;

        /// <summary>
        /// Being static, this flag is shared by every instance of the control.
        /// </summary>
        public static bool isDimensionEnded;
        private Dictionary<int, SectionGeometry> m_sectionList;
        private Dictionary<int, EntityList> m_sectionEntityList;
        /// <summary>
        /// Maps each display mode to its redraw routine and is filled in the constructor.
        /// </summary>
        private Dictionary<DisplayModeType, DisplayDelegate> m_displayDeletgate;

        private SelectionModeType m_selectionModeType;
        private PickManager m_pickAnalyser;
        private double m_zoomFactor;
        /// <summary>
        /// Being static, the selected entity is shared by all viewport instances, as are
        /// m_ControlKeyPressed and m_instance.
        /// </summary>
        private static Entity selectedEntity;
        private float[] m_dashDot;
        private Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator;
        private static bool m_ControlKeyPressed = false;
        public const string HT40 = "HT40";
        public const string HT36 = "HT36";
        public const string HT32 = "HT32";
        private double neturalAxis = 0.0;
        /// <summary>
        /// Each control instance creates its own radius popup once, when the instance is built.
        /// </summary>
        private RadiusPopup m_popup = new RadiusPopup();
        private System.Windows.Point m_location;
        private bool m_bSuspended;
        /// <summary>
        /// Dimension operations keyed by dimension type. The dictionary is empty after
        /// construction, and m_CurrentDimOperation holds the operation in use.
        /// </summary>
        private Dictionary<Csrs.Common.CommonEntities.Enumeration.DimensionType, MxBaseDimension> m_Dimesion;
        private MxBaseDimension m_CurrentDimOperation;
        private DataModel.Entities.SectionModel m_selectedSection = null;
        private int m_selectedGeomID;
        private System.Drawing.Point m_mousePt;
        private static bool m_instance;
        #endregion
        private Csrs.Modeler.Legend.LegendColorDisplay _ColorLengend;
        private int WidthMinus;
        private int HeightMinus;
        private const int DefaultWidth = 20;

        #region Constructor and Dependency Properties

        /// <summary>
        /// Loads the XAML parts first, because the trackbar setup further down uses controls that
        /// InitializeComponent creates.
        /// </summary>
        public TwoDimModelerViewport()
        {
            this.InitializeComponent();
            this.Loaded += Viewport_Loaded;
            this.Unloaded += Viewport_Unloaded;

            m_displayDeletgate = new Dictionary<DisplayModeType, DisplayDelegate>();
            // Every registered routine ignores the retain-UI flag. Seven modes are mapped, and any
            // other DisplayModeType has no entry.
            m_displayDeletgate.Add(DisplayModeType.GeometryMode, (flag) => { DisplayGeomrtryMode(); });
            m_displayDeletgate.Add(DisplayModeType.StrakeMode, (flag) => { DisplayStrakeMode(); });
            m_displayDeletgate.Add(DisplayModeType.StiffenerMode, (flag) => { DisplayStiffenerMode(); });
            m_displayDeletgate.Add(DisplayModeType.EppMode, (flag) => { DisplayEppMode(); });
            m_displayDeletgate.Add(DisplayModeType.SpaceMode, (flag) => { DisplaySpaceMode(); });
            m_displayDeletgate.Add(DisplayModeType.StiffenerSpanMode, (flag) => { DisplayStiffenerSpanMode(); });
            m_displayDeletgate.Add(DisplayModeType.InputValidationMode, (flag) => { DisplayDimensionInputValidationMode(); });

            m_sectionList = new Dictionary<int, SectionGeometry>();
            m_Dimesion = new Dictionary<Csrs.Common.CommonEntities.Enumeration.DimensionType, MxBaseDimension>();
            // section entity with entitylist key --> section data, values--> geometryentity ,strakeentity , stiffener entity
            m_sectionEntityList = new Dictionary<int, EntityList>();
            // The trackbar host starts collapsed. The trackbar's color is a System.Drawing value
            // because BackColor on that control takes one.
            winForm_trackbar.Visibility = Visibility.Collapsed;
            trackbar_ZoomAllEpp.BackColor = System.Drawing.Color.Silver;
            // The stored mouse point starts at (0,0).
            m_mousePt = new System.Drawing.Point();
        }

        /// <summary>
        /// EdgeMode and CompartmentMode read and write their values through these dependency
        /// properties.
        /// </summary>
        public static readonly DependencyProperty EdgeEditModeProperty = DependencyProperty.Register("EdgeMode", typeof(bool), typeof(TwoDimModelerViewport), new UIPropertyMetadata(false));
        public static readonly DependencyProperty CompartmentModeProperty = DependencyProperty.Register("CompartmentMode", typeof(bool), typeof(TwoDimModelerViewport), new UIPropertyMetadata(false));
        /// <summary>
        /// SelectionCompletedProperty shares the DataSourceChanged callback with
        /// DataSourceProperty, so both route changes through the same handler.
        /// </summary>
        private static readonly DependencyProperty SelectionCompletedProperty = DependencyProperty.Register("SelectionCompleted", typeof(object), typeof(TwoDimModelerViewport), new PropertyMetadata(DataSourceChanged));
        private static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(IEnumerable), typeof(TwoDimModelerViewport), new PropertyMetadata(DataSourceChanged));
        /// <summary>
        /// The registered names match the public CLR properties, which lets bindings in markup find
        /// them. The fields themselves are private.
        /// </summary>
        private static readonly DependencyProperty DataSourceStiffLocProperty = DependencyProperty.Register("DataSourceStiffener", typeof(IEnumerable), typeof(TwoDimModelerViewport), new PropertyMetadata(DataSourceStiffLocChanged));
        private static readonly DependencyProperty DataSourcestiffProperty = DependencyProperty.Register("DataSourceStiffenerProperty", typeof(IEnumerable), typeof(TwoDimModelerViewport), new PropertyMetadata(DataSourcestiffpropChanged));
        private static readonly DependencyProperty DataSourcePropertyCompartment = DependencyProperty.Register("DataSourceCompartment", typeof(IEnumerable), typeof(TwoDimModelerViewport), new PropertyMetadata(DataSourceChangedComp));
        private static readonly DependencyProperty DataSourcePropertyStrake = DependencyProperty.Register("DataSourceStrake", typeof(IEnumerable), typeof(TwoDimModelerViewport), new PropertyMetadata(DataSourceChangedStrake));
        private static readonly DependencyProperty DataSourcePropertyEPP = DependencyProperty.Register("DataSourceEPP", typeof(IEnumerable), typeof(TwoDimModelerViewport), new PropertyMetadata(DataSourceChangedEpp));
        /// <summary>
        /// A new tab index is handled by StiffenerTabChanged.
        /// </summary>
        private static readonly DependencyProperty DataSourceStiffenerTab = DependencyProperty.Register("SelectedStiffenerTab", typeof(int), typeof(TwoDimModelerViewport), new PropertyMetadata(StiffenerTabChanged));
        #endregion

        #region Events

        /// <summary>
        /// Both events bubble up the element tree and use the plain RoutedEventHandler signature,
        /// so ancestors can handle them without knowing this control's type.
        /// </summary>
        public static readonly RoutedEvent ModelerMouseMoveEvent = EventManager.RegisterRoutedEvent("ModelerMouseMove", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TwoDimModelerViewport));

        public static readonly RoutedEvent ModelerKeyboardEvent = EventManager.RegisterRoutedEvent("ModelerKeyboard", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TwoDimModelerViewport));

        #endregion
    }
}
