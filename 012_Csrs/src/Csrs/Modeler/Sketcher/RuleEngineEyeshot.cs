/*
 * Wraps one Eyeshot 2D view, shared by all instances, and the SectionGeometry loaded into it, and
 * serves two interfaces. The sketcher side resets or loads a section drawing and its layers. The
 * kernel side answers geometric questions about the strakes and EPPs of the selected SectionModel.
 * Most kernel methods find a strake by matching StrakeId to the model's GeometryID in
 * m_section.LongStrakeList, or an EPP curve by ID in m_section.EPPList, so LoadSection must have
 * filled m_section before they run. Results are converted to ModelPoint3D or plain doubles through
 * CommonUtility.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Csrs.DataModel.Entities;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Eyeshot.Labels;
using Csrs.Common.CommonEntities.Enumeration;
using Point3D = devDept.Geometry.Point3D;
using ModelPoint3D = Csrs.DataModel.Entities.Point3D;
using Arc = devDept.Eyeshot.Entities.Arc;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Sketcher
{
    public class RuleEngineEyeshot : IRuleEngineSketcher, IRuleEngineKernel
    {
        /// <summary>
        /// Static, so one view is shared by every instance and outlives them; the first constructor
        /// call creates it and the static ClearMemory drops it.
        /// </summary>
        private static Modeler2DView m_modeler2dView;
        /// <summary>
        /// Set by LoadSection; every kernel method that reads strakes or EPP curves dereferences
        /// it, so those methods rely on LoadSection having run on this instance.
        /// </summary>
        private SectionGeometry m_section;
        /// <summary>
        /// Source of stiffener, EPP and strake data for the kernel methods, and the target that
        /// ShearFlowSpaceIdentification writes shear spaces into.
        /// </summary>
        private SectionModel m_selectedSection;
        /// <summary>
        /// Holds every shear space this instance has produced and is never cleared, so its count
        /// keeps increasing across runs and supplies the next SpaceID.
        /// </summary>
        private List<ShearSpaceModel> m_shearSpaceID;
        private static System.Windows.Forms.Form m_hostForm;

        #region Constructor
        /// <summary>
        /// Only the first instance, or the first after the static ClearMemory, builds the view;
        /// later instances reuse it with whatever layers and entities it already holds.
        /// </summary>
        public RuleEngineEyeshot(SectionModel section)
        {
            m_selectedSection = section;
            if (m_modeler2dView == null)
            {
                m_modeler2dView = new Modeler2DView(true);
                m_modeler2dView.CausesValidation = false;
            }
            m_shearSpaceID = new List<ShearSpaceModel>();
        }
        #endregion Constructor

        #region IRuleEngineSketcher Methods

        /// <summary>
        /// Entities are cleared and the sketch is loaded before the section model is applied, and
        /// the base layers are created before the section is loaded and its topology layers are
        /// allocated.
        /// </summary>
        void IRuleEngineSketcher.LoadSection()
        {
            m_modeler2dView.Entities.Clear();
            m_section = m_modeler2dView.LoadSketch();
            // A view with at most one layer is treated as having no base layers yet, so on the
            // shared view they are added once and reused by later loads.
            if (m_modeler2dView.Layers.Count() <= 1)
            {
                InitializeBaseTopologyLayers();
            }
            m_section.LoadSection(m_selectedSection, false, false);
            m_section.SectionTopologyLayersAllocation();

            // Labels are cleared only when more than one entity ended up in the view.
            if (m_modeler2dView.Entities.Count() > 1)
            {
                m_modeler2dView.Labels.Clear();
            }
        }

        void IRuleEngineSketcher.ClearMemory()
        {
            if (m_modeler2dView != null && !m_modeler2dView.IsDisposed)
            {
            }
        }

        /// <summary>
        /// Clears the shared static reference; the next constructor call then builds a fresh view
        /// with no layers, so LoadSection adds the base layers again.
        /// </summary>
        public static void ClearMemory()
        {
            if (m_modeler2dView != null)
            {
                m_modeler2dView = null;
            }
        }
        #endregion IRuleEngineSketcher Methods

        #region Methods

        /// <summary>
        /// Adds twenty-two layers. Plain layers are black or orange-red. Their Selected
        /// counterparts are red, and the selected edge, defined edge and strake layers use line
        /// weight 2. The Space, SelectedSpace and Epp layers keep the view's default colour, and
        /// Space and SelectedSpace also keep the default weight.
        /// </summary>
        internal void InitializeBaseTopologyLayers()
        {
            Layer edgeLayer = new Layer("Edge");
            edgeLayer.LineWeight = 1;
            edgeLayer.LineTypePattern = new float[] { 250, -500 }; // dashed lines template
            edgeLayer.Color = System.Drawing.Color.OrangeRed;
            m_modeler2dView.Layers.Add(edgeLayer);

            Layer geomLayer = new Layer("Geometry");
            geomLayer.LineWeight = 1;
            geomLayer.LineTypePattern = new float[] { 370, -153 }; // dash-dot lines template
            geomLayer.Color = System.Drawing.Color.Black;
            m_modeler2dView.Layers.Add(geomLayer);

            Layer strakeLayer = new Layer("Strake");
            strakeLayer.LineWeight = 1;
            strakeLayer.Visible = true;
            strakeLayer.Color = System.Drawing.Color.Black;
            m_modeler2dView.Layers.Add(strakeLayer);

            Layer stiffenerLayer = new Layer("Stiffener");
            stiffenerLayer.LineWeight = 1;
            stiffenerLayer.Color = System.Drawing.Color.Black;
            m_modeler2dView.Layers.Add(stiffenerLayer);

            Layer eppLayer = new Layer("Epp");
            eppLayer.LineWeight = 1;
            m_modeler2dView.Layers.Add(eppLayer);

            Layer spaceLayer = new Layer("Space");
            m_modeler2dView.Layers.Add(spaceLayer);

            Layer geometryNodesLayer = new Layer("GeometryNodes");
            geometryNodesLayer.Color = System.Drawing.Color.Black;
            m_modeler2dView.Layers.Add(geometryNodesLayer);

            Layer geometryLabelsLayer = new Layer("GeometryLabels");
            geometryLabelsLayer.Color = System.Drawing.Color.Black;
            m_modeler2dView.Layers.Add(geometryLabelsLayer);

            Layer strakeLabelsLayer = new Layer("StrakeLabels");
            strakeLabelsLayer.Color = System.Drawing.Color.Black;
            m_modeler2dView.Layers.Add(strakeLabelsLayer);

            Layer eppLabelsLayer = new Layer("EPPLabels");
            eppLabelsLayer.Color = System.Drawing.Color.Black;
            m_modeler2dView.Layers.Add(eppLabelsLayer);

            Layer stiffenerLabelsLayer = new Layer("StiffenerLabels");
            stiffenerLabelsLayer.Color = System.Drawing.Color.Black;
            m_modeler2dView.Layers.Add(stiffenerLabelsLayer);

            Layer selectedGeomLayer = new Layer("SelectedGeometry");
            selectedGeomLayer.LineWeight = 1;
            selectedGeomLayer.LineTypePattern = new float[] { 370, -153 }; // dash-dot lines template
            selectedGeomLayer.Color = System.Drawing.Color.Red;
            m_modeler2dView.Layers.Add(selectedGeomLayer);

            Layer defGeomLayer = new Layer("DefinedGeometry");
            defGeomLayer.LineWeight = 1;
            defGeomLayer.Color = System.Drawing.Color.Black;
            m_modeler2dView.Layers.Add(defGeomLayer);

            Layer selectedDefGeomLayer = new Layer("SelectedDefinedGeometry");
            selectedDefGeomLayer.LineWeight = 1;
            selectedDefGeomLayer.Color = System.Drawing.Color.Red;
            m_modeler2dView.Layers.Add(selectedDefGeomLayer);

            Layer selectedEdgeLayer = new Layer("SelectedEdge");
            selectedEdgeLayer.LineWeight = 2;
            selectedEdgeLayer.LineTypePattern = new float[] { 400, -600 }; // dashed lines template
            selectedEdgeLayer.Color = System.Drawing.Color.Red;
            m_modeler2dView.Layers.Add(selectedEdgeLayer);

            Layer defEdgeLayer = new Layer("DefinedEdge");
            defEdgeLayer.LineWeight = 1;
            defEdgeLayer.Color = System.Drawing.Color.Red;
            m_modeler2dView.Layers.Add(defEdgeLayer);

            Layer selectedDefEdgeLayer = new Layer("SelectedDefinedEdge");
            selectedDefEdgeLayer.LineWeight = 2;
            selectedDefEdgeLayer.Color = System.Drawing.Color.Red;
            m_modeler2dView.Layers.Add(selectedDefEdgeLayer);

            Layer selectedStrakeLayer = new Layer("SelectedStrake");
            selectedStrakeLayer.LineWeight = 2;
            selectedStrakeLayer.Color = System.Drawing.Color.Red;
            m_modeler2dView.Layers.Add(selectedStrakeLayer);

            Layer highlightedStrakeLayer = new Layer("HighlightedStrake");
            highlightedStrakeLayer.LineWeight = 1;
            highlightedStrakeLayer.Color = System.Drawing.Color.OrangeRed;
            m_modeler2dView.Layers.Add(highlightedStrakeLayer);

            Layer selectedStiffenerLayer = new Layer("SelectedStiffener");
            selectedStiffenerLayer.LineWeight = 1;
            selectedStiffenerLayer.Color = System.Drawing.Color.Red;
            m_modeler2dView.Layers.Add(selectedStiffenerLayer);

            Layer selectedEppLayer = new Layer("SelectedEpp");
            selectedEppLayer.LineWeight = 1;
            selectedEppLayer.Color = System.Drawing.Color.Red;
            m_modeler2dView.Layers.Add(selectedEppLayer);

            Layer selectedSpaceLayer = new Layer("SelectedSpace");
            m_modeler2dView.Layers.Add(selectedSpaceLayer);
        }
        /// <summary>
        /// Both dimensions pass the non-negative-or-zero check before the view is touched. The grid
        /// is centred on the origin in the YZ plane with X fixed at 0; for example, breadth 20 and
        /// depth 10 give a grid from (0,-20,-10) to (0,20,10).
        /// </summary>
        void IRuleEngineSketcher.InitSketcher(double mouldedBreadth, double mouldedDepth)
        {
            CsrsSketcherCustomAttributes.CheckNonNegativeOrZeroInput(mouldedBreadth);
            CsrsSketcherCustomAttributes.CheckNonNegativeOrZeroInput(mouldedDepth);

            m_modeler2dView.Entities.Clear();
            m_modeler2dView.InitSketcher();

            m_modeler2dView.Grid.Min = new devDept.Geometry.Point3D(0, -mouldedBreadth, -mouldedDepth);
            m_modeler2dView.Grid.Max = new devDept.Geometry.Point3D(0, mouldedBreadth, mouldedDepth);
        }
        /// <summary>
        /// Projects the arc's end points to screen pixels and picks the entities that cross or lie
        /// inside the rectangle between them. Because the pick box is in pixels, the result depends
        /// on the current zoom and pan of the view. It returns the arc ends plus the start point of
        /// each picked LongStiffener, sorted by Y and then by Z.
        /// </summary>
        private List<Point3D> StiffenersOnArc(Arc arc)
        {
            int h, w;
            System.Drawing.Point startP2D;

            List<Point3D> stiffeners = new List<Point3D>();

            //Convert 3D to 2D
            Get2DSize(arc.StartPoint, arc.EndPoint, out startP2D, out h, out w);

            //Coordinates of the 2D rectangle within the boundaries of your entities
            System.Drawing.Rectangle pickBox = new System.Drawing.Rectangle(startP2D.X, startP2D.Y, w, h);
            m_modeler2dView.GetAllCrossingEntities(pickBox);
            List<int> indices = m_modeler2dView.GetAllCrossingEntities(new System.Drawing.Rectangle(startP2D.X, startP2D.Y, w, h)).ToList();
            indices.AddRange(m_modeler2dView.GetAllEnclosedEntities(new System.Drawing.Rectangle(startP2D.X, startP2D.Y, w, h)).ToList());
            stiffeners.Add(arc.StartPoint);
            stiffeners.Add(arc.EndPoint);

            foreach (int i in indices)
            {
                Entity entity = m_modeler2dView.Entities[i];
                // The exact type comparison skips entities whose type derives from LongStiffener.
                if (entity.GetType().Equals(typeof(LongStiffener)))
                {
                    var x = entity as LongStiffener;
                    stiffeners.Add(x.StartPoint);
                }
            }
            stiffeners = stiffeners.OrderBy(p => p.Y).ThenBy(p => p.Z).ToList();
            return stiffeners;
        }
        /// <summary>
        /// The corner comes from p1, with its screen Y subtracted from the control height to give a
        /// top-left-origin rectangle corner. Width and height are absolute pixel differences. For
        /// example, with p1 at screen (100,50), p2 at (160,20) and a height of 400, the corner is
        /// (100,350), w is 60 and h is 30.
        /// </summary>
        private void Get2DSize(Point3D p1, Point3D p2, out System.Drawing.Point p3, out int h, out int w)
        {
            h = 0; w = 0;
            Point3D point1 = m_modeler2dView.WorldToScreen(p2);
            Point3D point2 = m_modeler2dView.WorldToScreen(p1);
            p3 = new System.Drawing.Point((int)point2.X, m_modeler2dView.Height - (int)point2.Y);
            h = Math.Abs((int)(point2.Y - point1.Y));
            w = Math.Abs((int)(point2.X - point1.X));
        }
        /// <summary>
        /// Combines the stiffener points on the arc with the given intersection points, sorts them
        /// by Y and walks consecutive pairs. A sub-arc wider than 30 degrees gets its midpoint
        /// inserted and is re-examined. Each accepted pair is appended as two points, so interior
        /// points appear twice, and the list is returned under key true. For example, a 70 degree
        /// piece splits into two of 35 and then four of 17.5.
        /// </summary>
        private Dictionary<bool, List<ModelPoint3D>> NodesOnArc(Arc arc, int strakeId, List<Point3D> intersctpoint, out ModelPoint3D arcCenter)
        {
            arcCenter = null;
            List<ModelPoint3D> splitPoints = new List<ModelPoint3D>();
            Dictionary<bool, List<ModelPoint3D>> nodes = new Dictionary<bool, List<ModelPoint3D>>();

            // StiffenersOnArcTemp always puts the arc's start and end first, so the list holds at
            // least two points and the loop runs at least once.
            List<Point3D> stiffenedPoints = StiffenersOnArcTemp(arc, strakeId);
            stiffenedPoints.AddRange(intersctpoint);
            stiffenedPoints = stiffenedPoints.OrderBy(p => p.Y).ToList();
            stiffenedPoints = stiffenedPoints.OrderBy(p => p.Y).ToList();
            if (stiffenedPoints == null)
            {
                return null;
            }

            for (int j = 0; j < stiffenedPoints.Count - 1; j++)
            {
                Arc arcTemp = new Arc(arc.Center, stiffenedPoints[j], stiffenedPoints[j + 1]);

                // Only Y and Z of the centre are copied, and the same centre is written on every
                // pass.
                ModelPoint3D arcCenter3D = new ModelPoint3D();
                arcCenter3D.Y = CommonUtility.ConvertDoubleToDecimal(arc.Center.Y);
                arcCenter3D.Z = CommonUtility.ConvertDoubleToDecimal(arc.Center.Z);
                arcCenter = arcCenter3D;


                if (arcTemp.AngleInDegrees > 30)
                {

                    double half = arcTemp.Length() / 2;
                    var x = arcTemp.GetPointsByLength(half)[1];
                    stiffenedPoints.Insert(j + 1, x);
                    // Stepping j back makes the next pass test the first half again, so halving
                    // repeats until that piece is 30 degrees or less before the loop moves on.
                    j--;

                }
                else
                {
                    // Point values are converted through CommonUtility before being stored in the
                    // model type, and X is left at its default.
                    ModelPoint3D p1 = new ModelPoint3D();
                    p1.Y = CommonUtility.ConvertDoubleToDecimal(stiffenedPoints[j].Y);
                    p1.Z = CommonUtility.ConvertDoubleToDecimal(stiffenedPoints[j].Z);
                    splitPoints.Add(p1);

                    ModelPoint3D p2 = new ModelPoint3D();
                    p2.Y = CommonUtility.ConvertDoubleToDecimal(stiffenedPoints[j + 1].Y);
                    p2.Z = CommonUtility.ConvertDoubleToDecimal(stiffenedPoints[j + 1].Z);
                    splitPoints.Add(p2);
                }
            }
            nodes.Add(true, splitPoints);
            return nodes;
        }

        /// <summary>
        /// Returns the corner point of a strake made of exactly two straight pieces once pieces
        /// with a YZ chord under 1 are dropped. It returns null when the strake is unknown, when
        /// the pieces are of any other count or type, when the lines do not intersect, or when the
        /// lines continue in the same direction.
        /// </summary>
        ModelPoint3D IRuleEngineKernel.KnucklePointOnStrake(StrakeModel strake)
        {
            // Strakes are stored in lists grouped by geometry; all lists are flattened and the
            // first strake whose StrakeId equals the model's GeometryID is taken.
            LongStrake curve = m_section.LongStrakeList.Values.ToList().SelectMany(p => p).ToList().FirstOrDefault(p => p.StrakeId == CommonUtility.ConvertToInt32(strake.GeometryID));
            if (curve == null)
            {
                return null;
            }

            List<ICurve> curves = CurveTolerence(curve.GetIndividualCurves().ToList());
            if (curves.Count == 2 && curves[0] is Line && curves[1] is Line)
            {
                List<Point3D> intersectionPoints = new List<Point3D>();
                // Only the first intersection found is used.
                Point3D intersectionPoint = Curve.Intersection(curves[0], curves[1]).FirstOrDefault();
                if (intersectionPoint == null)
                {
                    return null;
                }

                ICurve line1 = null;
                ICurve line2 = null;

                //line1 should be the line that we find the vector of its somewhere near intersectiopn point
                if (Math.Abs(intersectionPoint.Y - curves[0].EndPoint.Y) <= 0.001 && Math.Abs(intersectionPoint.Z - curves[0].EndPoint.Z) <= 0.001)
                {
                    line1 = curves[0];
                    line2 = curves[1];
                }
                else
                {
                    line1 = curves[1];
                    line2 = curves[0];
                }

                Vector3D vec1 = line1.EndTangent;
                Vector3D vec2 = line2.StartTangent;
                // AngleBetween cannot be negative, so this rejects only a zero angle, where the
                // two tangents point the same way and there is no bend.
                if (Vector3D.AngleBetween(vec1, vec2) <= 0)
                {
                    return null;
                }
                ModelPoint3D KnucklePoint = new ModelPoint3D();
                KnucklePoint.X = CommonUtility.ConvertDoubleToDecimal(intersectionPoint.X);
                KnucklePoint.Y = CommonUtility.ConvertDoubleToDecimal(intersectionPoint.Y);
                KnucklePoint.Z = CommonUtility.ConvertDoubleToDecimal(intersectionPoint.Z);
                return KnucklePoint;
            }
            return null;
        }

        /// <summary>
        /// Keeps curves whose straight YZ distance from start to end is at least 1; X is ignored.
        /// For example, ends at (0,0,0) and (0,0.6,0.8) give exactly 1 and the curve is kept. A
        /// curve whose ends meet measures 0 and is dropped, and null input gives an empty list.
        /// </summary>
        private List<ICurve> CurveTolerence(List<ICurve> curve)
        {
            List<ICurve> CurveList = new List<ICurve>();
            if (curve != null)
            {
                foreach (var item in curve)
                {
                    double tolerance = Math.Sqrt(Math.Pow(item.StartPoint.Y - item.EndPoint.Y, 2) + Math.Pow(item.StartPoint.Z - item.EndPoint.Z, 2));
                    if (tolerance >= 1)
                    {
                        CurveList.Add(item);
                    }
                }
            }
            return CurveList;
        }

        /// <summary>
        /// Starts with the arc's start and end. It then adds each stiffener registered for this
        /// strake in the section model whose Y and Z fall inside the bounding box of the arc's
        /// vertices and at whose position the arc can be split. The list is left unsorted, and
        /// NodesOnArc sorts it.
        /// </summary>
        private List<Point3D> StiffenersOnArcTemp(Arc arc, int strakeId)
        {
            ICurve curve1 = default, curve2 = default;
            List<Point3D> stiffeners = new List<Point3D>();
            List<StiffenerProperty> stiffenerList = new List<StiffenerProperty>();

            List<double> _ypoint = new List<double>();
            List<double> _zpoint = new List<double>();
            for (int i = 0; i < arc.Vertices.Count(); i++)
            {
                _ypoint.Add(arc.Vertices[i].Y);
                _zpoint.Add(arc.Vertices[i].Z);
            }
            // A strake with no entry in StiffenerIDListForStrakeID contributes only the arc ends.
            if (m_selectedSection.StiffenerIDListForStrakeID.ContainsKey(strakeId))
            {
                var stiffenerIdList = m_selectedSection.StiffenerIDListForStrakeID[strakeId];
                stiffenerList = m_selectedSection.StiffenersList.FindAll(p => stiffenerIdList.Contains(CommonUtility.ConvertToInt32(p.ID)));
                stiffenerList = stiffenerList.Where(p => p.StiffenerY >= _ypoint.Min() && p.StiffenerY <= _ypoint.Max()
                 && p.StiffenerZ >= _zpoint.Min() && p.StiffenerZ <= _zpoint.Max()).ToList();
            }

            stiffeners.Add(arc.StartPoint);
            stiffeners.Add(arc.EndPoint);

            foreach (StiffenerProperty stiffener in stiffenerList)
            {
                Point3D splitPoint = new Point3D();
                splitPoint.X = 0;
                splitPoint.Y = CommonUtility.ConvertDoubleToDecimal(stiffener.StiffenerY);
                splitPoint.Z = CommonUtility.ConvertDoubleToDecimal(stiffener.StiffenerZ);
                if (arc.SplitBy(splitPoint, out curve1, out curve2))
                {
                    stiffeners.Add(splitPoint);
                }
            }
            return stiffeners;
        }

        /// <summary>
        /// Gathers the spline's ends, the given intersection points and the strake's stiffener
        /// positions inside the control-point bounding box. For each consecutive pair whose
        /// sub-curve is longer than 1000, it adds points every 600 along that sub-curve. The final
        /// list is sorted by Y then Z and returned under key false, which keeps spline nodes apart
        /// from the arc nodes that NodesOnArc stores under true.
        /// </summary>
        private Dictionary<bool, List<ModelPoint3D>> NodesOnSpline(ICurve curve, int strakeId, List<Point3D> intrsctnPoint)
        {
            List<double> _ypoint = new List<double>();
            List<double> _zpoint = new List<double>();
            List<Point3D> _splinePoints = new List<Point3D>();
            List<Point3D> _splinePoints2 = new List<Point3D>();

            Curve spline = curve as Curve;

            for (int i = 0; i < spline.ControlPoints.Count(); i++)
            {
                _ypoint.Add(spline.ControlPoints[i].Y);
                _zpoint.Add(spline.ControlPoints[i].Z);
            }

            _splinePoints.Add(curve.StartPoint);
            _splinePoints.Add(curve.EndPoint);
            _splinePoints.AddRange(intrsctnPoint);

            if (m_selectedSection.StiffenerIDListForStrakeID.ContainsKey(strakeId))
            {
                var stiffenerIdList = m_selectedSection.StiffenerIDListForStrakeID[strakeId];
                List<StiffenerProperty> stiffenerList =
                                        m_selectedSection.StiffenersList.FindAll(p => stiffenerIdList.Contains(CommonUtility.ConvertToInt32(p.ID)))
                                                          .Where(p => p.StiffenerY >= _ypoint.Min() && p.StiffenerY <= _ypoint.Max()
                                                           && p.StiffenerZ >= _zpoint.Min() && p.StiffenerZ <= _zpoint.Max()).ToList();

                // Stiffener points are built with only Y and Z, so X stays 0.
                stiffenerList.ForEach(p => _splinePoints.Add(new Point3D { Y = CommonUtility.ConvertDoubleToDecimal(p.StiffenerY), Z = CommonUtility.ConvertDoubleToDecimal(p.StiffenerZ) }));
            }
            _splinePoints = _splinePoints.OrderBy(p => p.Y).ToList();
            _splinePoints = _splinePoints.OrderBy(p => p.Z).ToList();

            // Pairs whose sub-curve is 1000 or shorter, or for which SubCurve gives null, add no
            // extra points.
            for (int i = 0; i < _splinePoints.Count - 1; i++)
            {
                ICurve visualCurve;
                curve.SubCurve(_splinePoints[i], _splinePoints[i + 1], out visualCurve);
                if (visualCurve != null && visualCurve.Length() > 1000)
                {
                    var points = GetPointsByLength(visualCurve, 600);
                    _splinePoints2.AddRange(points);
                }
            }
            _splinePoints.AddRange(_splinePoints2);

            _splinePoints = _splinePoints.OrderBy(p => p.Y).ThenBy(p => p.Z).ToList();
            
            Dictionary<bool, List<ModelPoint3D>> nodes = new Dictionary<bool, List<ModelPoint3D>>();
            var _splinePointList = new List<ModelPoint3D>();
            _splinePoints.ForEach(p => _splinePointList.Add(new ModelPoint3D { Y = CommonUtility.ConvertDoubleToDecimal(p.Y), Z = CommonUtility.ConvertDoubleToDecimal(p.Z) }));

            nodes.Add(false, _splinePointList);
            return nodes;
        }

        /// <summary>
        /// Rebuilds the model's shear space list from scratch. It allocates the topology layers,
        /// detects closed spaces from the global strake nodes and all strakes, and applies the
        /// space intersection filter to the strakes that are not overhanging. Each remaining space
        /// becomes a ShearSpaceModel holding its boundary points and the StrakeIds of its attached
        /// geometries.
        /// </summary>
        public void ShearFlowSpaceIdentification()
        {
            List<LongSpace> newLongSpaces = new List<LongSpace>();
            List<int> failSpaces = new List<int>();
            ShearSpaceModel shearSpace;

            // Flattens the per-geometry strake lists into one list for detection.
            List<LongStrake> strakes = m_section.LongStrakeList.Select(x => x.Value).SelectMany(y => y.Select(z => z)).ToList();

            // The model gets a new list on each run, so it holds only this run's spaces, while
            // m_shearSpaceID keeps spaces from every run.
            m_selectedSection.LongShearFlowModel.ShearSpaceList = new List<ShearSpaceModel>();

            m_section.AllocateSectionTopologyLayers(m_selectedSection);


            SpaceDetector spaceDetector = new SpaceDetector();
            spaceDetector.CreateSpace(m_section.m_gloablStrakeNodeList, strakes, m_section);
            // As in SectionGeometry.CreateSpace: a space a strake runs through (the outline round several cells) is no cell.
            SectionGeometry.RemoveSpaceIntersections(spaceDetector.SpaceList, strakes.Except(spaceDetector.OverHangingStrakes).ToList());

            foreach (LongSpace item in spaceDetector.SpaceList)
            {
                List<int> attacheStrakesID = new List<int>();
                item.GetAttachedGeometries().ForEach(p => attacheStrakesID.Add(p.StrakeId));
                List<ModelPoint3D> points = new List<ModelPoint3D>();
                foreach (var node in item.GetPoint3Ds())
                {
                    ModelPoint3D point = new ModelPoint3D();
                    point.X = CommonUtility.ConvertDoubleToDecimal(node.X);
                    point.Y = CommonUtility.ConvertDoubleToDecimal(node.Y);
                    point.Z = CommonUtility.ConvertDoubleToDecimal(node.Z);
                    points.Add(point);
                }
                ShearSpaceModel newShearSpace = new ShearSpaceModel();
                // IDs are 1-based and continue from the total this instance has produced; for
                // example, a second run after three spaces starts at 4.
                newShearSpace.SpaceID.Value = m_shearSpaceID.Count + 1;
                newShearSpace.BoundedPointList = points;
                newShearSpace.AssocaiatedStrakeList = attacheStrakesID;

                shearSpace = newShearSpace;
                m_shearSpaceID.Add(shearSpace);

                m_selectedSection.LongShearFlowModel.ShearSpaceList.Add(shearSpace);
            }
        }

        /// <summary>
        /// Samples the curve at whole multiples of length from its start, excluding the start
        /// itself. For example, length 1300 with step 600 gives points at 600 and 1200. Length 1200
        /// gives 600 and 1200, and the last of these coincides with the curve end.
        /// </summary>
        private List<Point3D> GetPointsByLength(ICurve curve, double length)
        {
            List<Point3D> points = new List<Point3D>();

            for (double i = length; i <= curve.Length(); i += length)
            {
                double param = 0;
                curve.GetParamFromLength(i, out param);
                points.Add(curve.PointAt(param));
            }

            return points;
        }

        /// <summary>
        /// Builds a horizontal line at Z equal to neutralAxis, running from Y = -100 to Y = b. It
        /// returns the first point where that line meets the strake's curve, with only Y and Z set.
        /// It returns null when the strake is unknown or the curves do not meet.
        /// </summary>
        ModelPoint3D IRuleEngineKernel.IntersectionOfTwoCurves(StrakeModel strake, double neutralAxis, double b)
        {
            ModelPoint3D _Intersection = new ModelPoint3D();
            LongStrake curve = m_section.LongStrakeList.Values.ToList().SelectMany(p => p).ToList().FirstOrDefault(p => p.StrakeId == CommonUtility.ConvertToInt32(strake.GeometryID));
            if (curve == null)
            {
                return null;
            }

            ICurve line = new Line(new Point3D(0, -100, neutralAxis), new Point3D(0, b, neutralAxis));
            var intPoint = Curve.Intersection(curve, (ICurve)line);

            if (intPoint.Count() == 0)
            {
                return null;
            }
            _Intersection.Y = CommonUtility.ConvertDoubleToDecimal(intPoint[0].Y);
            _Intersection.Z = CommonUtility.ConvertDoubleToDecimal(intPoint[0].Z);
            return _Intersection;
        }

        /// <summary>
        /// Splits the strake's pieces at the interior points of StrakeCurvePts and turns them into
        /// shear nodes. Spline pieces go through NodesOnSpline and arc pieces through NodesOnArc,
        /// which also supplies arcCenter. Pieces matching neither type test add no nodes.
        /// </summary>
        Dictionary<bool, List<ModelPoint3D>> IRuleEngineKernel.CalcShearNodeOnCompositeStrake(StrakeModel currentStrake, out ModelPoint3D arcCenter)
        {
            ICurve curve1, curve2;
            var nodeOnStrake = new Dictionary<bool, List<ModelPoint3D>>();
            arcCenter = null;

            List<Point3D> xIterStr = new List<Point3D>();
            List<Point3D> arcIterStr = new List<Point3D>();
            List<Point3D> splitPoints = new List<Point3D>();
            // StrakeCurvePts is a flat X,Y,Z array, and the loop skips the first and last
            // triplets. For example, 12 values, which is four points, give points at indices 3 and
            // 6, the two interior points.
            for (int i = 3; i < currentStrake.StrakeCurvePts.Value.Count()-3; i += 3)
            {
                xIterStr.Add(new Point3D() { X = currentStrake.StrakeCurvePts.Value[i], Y = currentStrake.StrakeCurvePts.Value[i + 1], Z = currentStrake.StrakeCurvePts.Value[i + 2] });
            }
            
            LongStrake curve = m_section.LongStrakeList.Values.ToList().SelectMany(p => p).ToList().FirstOrDefault(p => p.StrakeId == CommonUtility.ConvertToInt32(currentStrake.GeometryID));
            if (curve == null)
            {
                return null;
            }

            List<ICurve> curveList = curve.GetIndividualCurves().ToList();
            if (curveList == null)
            {
                return null;
            }

            var lineCurvesList = curveList.FindAll(p => p is Curve);
            var arcCurvesList = curveList.FindAll(p => p is Arc);

            if (lineCurvesList != null && lineCurvesList.Count() > 0)
            {
                foreach (var ic in lineCurvesList)
                {
                    foreach (Point3D x in xIterStr)
                    {
                        if (ic.SplitBy(x, out curve1, out curve2))
                        {
                            splitPoints.Add(x);
                        }
                    }
                    // The result is assigned, not merged, for each spline piece, and splitPoints
                    // is shared across all spline pieces.
                    nodeOnStrake = NodesOnSpline(ic, curve.StrakeId, splitPoints);
                }
            }

            if (arcCurvesList != null && arcCurvesList.Count() > 0)
            {
                foreach (var ic in arcCurvesList)
                {
                    foreach (Point3D x in xIterStr)
                    {
                        if (ic.SplitBy(x, out curve1, out curve2))
                        {
                            arcIterStr.Add(x);
                        }
                    }
                    // The arc entry (key true) is combined with the spline entry (key false), so a
                    // strake with both piece types returns both lists.
                    nodeOnStrake = nodeOnStrake.Concat(NodesOnArc(ic as Arc, curve.StrakeId, arcIterStr, out arcCenter)).ToDictionary(k => k.Key, v => v.Value);
                }
            }

            return nodeOnStrake;
        }

        /// <summary>
        /// Builds an arc in the YZ plane with X forced to 0, using center as its centre and running
        /// from point1 to point2. It returns the arc's radius and passes the swept angle in radians
        /// out through angle.
        /// </summary>
        double IRuleEngineKernel.GetAngleOfArc(ModelPoint3D center, ModelPoint3D point1, ModelPoint3D point2, out double angle)
        {
            Point3D p1 = new Point3D();
            p1.X = 0;
            p1.Y = CommonUtility.ConvertDoubleToDecimal(center.Y);
            p1.Z = CommonUtility.ConvertDoubleToDecimal(center.Z);

            Point3D p2 = new Point3D();
            p2.X = 0;
            p2.Y = CommonUtility.ConvertDoubleToDecimal(point1.Y);
            p2.Z = CommonUtility.ConvertDoubleToDecimal(point1.Z);

            Point3D p3 = new Point3D();
            p3.X = 0;
            p3.Y = CommonUtility.ConvertDoubleToDecimal(point2.Y);
            p3.Z = CommonUtility.ConvertDoubleToDecimal(point2.Z);

            Arc arc = new Arc(p1, p2, p3);
            angle = arc.AngleInRadians;
            double radius = arc.Radius;
            return radius;
        }

        /// <summary>
        /// Finds the strake vertex nearest the EPP start and the one nearest its end. It returns
        /// the Y values of the vertices between them, and the matching Z values through zpointEpp.
        /// Returns null when the strake is unknown.
        /// </summary>
        List<double> IRuleEngineKernel.RangeIdentification(StrakeModel currentStrake, EPPModel epp, out List<double> zpointEpp)
        {
            List<Point3D> curveNodes = new List<Point3D>();
            SortedDictionary<double, int> eDistance = new SortedDictionary<double, int>();
            SortedDictionary<double, int> wDistance = new SortedDictionary<double, int>();

            zpointEpp = new List<double>();

            Point3D start = new Point3D();
            start.Y = CommonUtility.ConvertDoubleToDecimal(epp.StartY);
            start.Z = CommonUtility.ConvertDoubleToDecimal(epp.StartZ);

            Point3D end = new Point3D();
            end.Y = CommonUtility.ConvertDoubleToDecimal(epp.EndY);
            end.Z = CommonUtility.ConvertDoubleToDecimal(epp.EndZ);

            double dist = Math.Sqrt(Math.Pow(start.Y - end.Y, 2) + Math.Pow(start.Z - end.Z, 2));
            // The EPP's own length seeds both maps with index 0. A vertex only replaces it when it
            // is strictly closer, so if no vertex is closer than the EPP length, index 0 is used.
            eDistance.Add(dist, 0);
            wDistance.Add(dist, 0);

            List<double> _ypoint = new List<double>();
            List<double> _zpoint = new List<double>();


            LongStrake curve = m_section.LongStrakeList.Values.ToList().SelectMany(p => p).ToList().FirstOrDefault(p => p.StrakeId == CommonUtility.ConvertToInt32(currentStrake.GeometryID));
            if (curve == null)
            {
                return null;
            }


            for (int i = 0; i < curve.Vertices.Count(); i++)
            {
                dist = Math.Sqrt(Math.Pow(curve.Vertices[i].Y - start.Y, 2) + Math.Pow(curve.Vertices[i].Z - start.Z, 2));
                if (!eDistance.ContainsKey(dist) && dist < eDistance.Keys.Min())
                {
                    eDistance.Add(dist, i);
                }

                dist = Math.Sqrt(Math.Pow(curve.Vertices[i].Y - end.Y, 2) + Math.Pow(curve.Vertices[i].Z - end.Z, 2));
                if (!wDistance.ContainsKey(dist) && dist < wDistance.Keys.Min())
                {
                    wDistance.Add(dist, i);
                }
            }

            int StartIndex = eDistance[eDistance.Keys.Min()];
            int EndIndex = wDistance[wDistance.Keys.Min()];

            // The range starts at the lower index and takes the index difference as its count, so
            // the higher-index vertex is excluded. For example, indices 6 and 2 return vertices 2
            // to 5, and equal indices return nothing.
            var vertices = curve.Vertices.ToList().GetRange(StartIndex < EndIndex ? StartIndex : EndIndex, Math.Abs(StartIndex - EndIndex));
            vertices.ForEach(p => { _ypoint.Add(p.Y); _zpoint.Add(p.Z); });

            eDistance = null;
            wDistance = null;
            zpointEpp = _zpoint;
            return _ypoint;
        }

        /// <summary>
        /// Builds the centreline of a cold-formed profile from three straight legs joined by two
        /// fillets of the given radius. It offsets that centreline by half the net thickness to
        /// each side, caps the ends into a closed outline and takes area properties in the YZ
        /// plane. The result is the absolute Iy divided by the distance from the centroid down to
        /// the outline's lowest Z, then divided by 1000.
        /// </summary>
        double IRuleEngineKernel.CalculateColdFormSM(double a1, double a2, double b, double d, double tw, double radius, double corrosion)
        {
            double SM_UK = 0;
            double spacing = 0;
            double toeWidth = 0;
            // spacing and toeWidth are fixed at 0, so height equals a1, the sloped leg runs from Y
            // = -b at depth d to the origin, and the right leg spans from Y = -b - a2/2 to Y = -b.
            double height = a1 + 2 * spacing;

            // cold form thickness 
            tw -= corrosion;
            double twHold = tw;

            CompositeCurve curve = new CompositeCurve();
            var lline = new LinearPath(new Point3D(0, 0, twHold / 2), new Point3D(0, height / 2, twHold / 2));
            var rline = new LinearPath(new Point3D(0, -(b - spacing) - (a2 / 2), d + twHold / 2), new Point3D(0, -(b - spacing) + toeWidth, d + twHold / 2));
            var line = new LinearPath(new Point3D(0, -(b - spacing), d + twHold / 2), new Point3D(0, spacing, twHold / 2));

            Arc farc;
            bool resultLeft = Curve.Fillet(line, lline, radius, false, false, true, true, out farc);

            Arc farc1;
            bool resultRight = Curve.Fillet(rline, line, radius, false, false, true, true, out farc1);

            CompositeCurve curveOne = new CompositeCurve();
            if (resultLeft && resultRight)
            {
                // Pieces are chained from the right leg through the two fillets to the left leg,
                // so the composite runs continuously from one end to the other.
                curveOne.CurveList.AddRange(rline.GetIndividualCurves());
                curveOne.CurveList.Add(farc1);
                curveOne.CurveList.AddRange(line.GetIndividualCurves());
                curveOne.CurveList.Add(farc);
                curveOne.CurveList.AddRange(lline.GetIndividualCurves());
            }

            CompositeCurve leftCurve = curveOne.Offset((tw) / 2, false) as CompositeCurve;
            CompositeCurve rightCurve = curveOne.Offset(-(tw) / 2, false) as CompositeCurve;
            curve.CurveList.AddRange(leftCurve.GetIndividualCurves());
            // The two offset curves are joined by straight caps at both ends. SortAndOrient then
            // orders the loop, and Regen produces the vertices used for the area properties.
            curve.CurveList.Add(new Line(leftCurve.EndPoint, rightCurve.EndPoint));
            curve.CurveList.AddRange(rightCurve.GetIndividualCurves());
            curve.CurveList.Add(new Line(rightCurve.StartPoint, leftCurve.StartPoint));
            curve.SortAndOrient();
            curve.RegenMode = devDept.Eyeshot.Entities.regenType.OnlyWhenInvalid;
            curve.Regen(0.001);

            if (curve.Vertices != null)
            {
                AreaProperties areaProperties = new AreaProperties(Plane.YZ, curve.Vertices.ToList());
                double area = areaProperties.Area;
                double momemntOfInertiaX = 0;
                double momemntOfInertiaY = 0;
                double momemntOfInertiaZ = 0;
                double inertiaProductsZ = 0;
                double inertiaProductsX = 0;
                double inertiaProductsY = 0;
                double cY = 0;
                double cZ = 0;
                double area1 = 0;

                MomentOfInertia IYZ = new MomentOfInertia();
                MomentOfInertia IYZ1 = new MomentOfInertia();

                areaProperties.GetResults(area, areaProperties.Centroid, out momemntOfInertiaX, out momemntOfInertiaY, out momemntOfInertiaZ,
                    out inertiaProductsZ, out inertiaProductsX, out inertiaProductsY, out cY, out cZ, out area1, out IYZ, out IYZ1);

                double Iy = Math.Abs(IYZ1.Iy);
                SM_UK = Iy / (areaProperties.Centroid.Z - curve.BoxMin.Z);
            }
            // Convert mm^3 to m^3
            SM_UK /= 1000;
            return SM_UK;
        }

        /// <summary>
        /// First scales tw by the ratio of required to current modulus and rounds the result. It
        /// then steps tw by 0.5, up if the modulus is still short or down otherwise, until the
        /// modulus crosses the requirement. A value within 1e-8 is returned as is; otherwise the
        /// last two thicknesses are bisected. For example, required 120 with SM(10) = 100 gives 12,
        /// and if SM(12) = 115 then SM(12.5) = 121 brackets 12 to 12.5.
        /// </summary>
        double IRuleEngineKernel.CalculateColdFormThicknessFromSM(double a1, double a2, double b, double d, double tw, double radius, double corrosion, double sectionModulus)
        {
            double colFormThickness = 0;
            double tolerence = 1e-08;
            double oldSectionMod = 0;
            double oldThickness = 0;
            double requiredSectionMod = sectionModulus;
            double SM_UK_Offset = ((IRuleEngineKernel)this).CalculateColdFormSM(a1, a2, b, d, tw, radius, corrosion);
            // Math.Round uses banker's rounding by default, so a ratio product of 12.5 becomes 12.
            tw = Math.Round(requiredSectionMod / SM_UK_Offset * tw);

            SM_UK_Offset = ((IRuleEngineKernel)this).CalculateColdFormSM(a1, a2, b, d, tw, radius, corrosion);
            if (requiredSectionMod > SM_UK_Offset)
            {
                do
                {
                    oldSectionMod = SM_UK_Offset;
                    oldThickness = tw;
                    tw += 0.5;
                    SM_UK_Offset = ((IRuleEngineKernel)this).CalculateColdFormSM(a1, a2, b, d, tw, radius, corrosion);

                } while (requiredSectionMod > SM_UK_Offset);
                if (Math.Abs(requiredSectionMod - SM_UK_Offset) <= tolerence)
                {
                    colFormThickness = tw;
                }
                else
                {
                    colFormThickness = NearestInterpolation(requiredSectionMod, SM_UK_Offset, oldSectionMod, tw, oldThickness
                                                            , a1, a2, b, d, radius, corrosion);
                }
            }
            else
            {
                // Equality with the requirement also lands in this branch, and the do-while always
                // steps down at least once before testing.
                do
                {
                    oldSectionMod = SM_UK_Offset;
                    oldThickness = tw;
                    tw = tw - 0.5;
                    SM_UK_Offset = ((IRuleEngineKernel)this).CalculateColdFormSM(a1, a2, b, d, tw, radius, corrosion);
                } while (requiredSectionMod < SM_UK_Offset);
                if (Math.Abs(requiredSectionMod - SM_UK_Offset) <= tolerence)
                {
                    colFormThickness = tw;
                }
                else
                {
                    // Arguments are ordered so that the thickness whose modulus exceeds the
                    // requirement comes first, matching the upward branch.
                    colFormThickness = NearestInterpolation(requiredSectionMod, oldSectionMod, SM_UK_Offset, oldThickness, tw,
                                                          a1, a2, b, d, radius, corrosion);
                }
            }

            return colFormThickness;
        }

        /// <summary>
        /// Bisects between tn, whose modulus is above the requirement, and tn_prev, which is below
        /// it. Each pass evaluates the midpoint and replaces the end on the same side, stopping
        /// when the modulus is within 0.1. If the starting modulus is already within 0.1, tn is
        /// returned. For example, bracket 12 to 12.5 with SM(12.25) = 118 moves tn_prev to 12.25.
        /// </summary>
        private double NearestInterpolation(double reqSecMod, double offSecMod, double prevOffSecMod, double tn, double tn_prev, double a1, double a2, double b, double d, double r, double corrosion)
        {
            double tn_diff = tn;
            while (Math.Abs(reqSecMod - offSecMod) > 0.1)
            {
                tn_diff = (tn_prev + tn) / 2;
                prevOffSecMod = offSecMod;
                offSecMod = ((IRuleEngineKernel)this).CalculateColdFormSM(a1, a2, b, d, tn_diff, r, corrosion);
                if (offSecMod > reqSecMod)
                {
                    tn = tn_diff;
                }
                else
                {
                    tn_prev = tn_diff;
                }
            }
            return tn_diff;
        }

        /// <summary>
        /// Gets the attached plate length and the EPP curve it was measured on. It reverses the
        /// curve unless the stiffener root matches the EPP start to 2 decimals, so the length is
        /// measured from the root. It returns the point that far along the curve as an array, or
        /// null when the length is not positive.
        /// </summary>
        double[] IRuleEngineKernel.GetStifffenerAttachedPlatePoints(EPPModel epp, EPPModel attachedEpp, double[] stiffenerRoot, int longEPPAttachedtoCurrentEPPID)
        {
            double allCurvePoint = 0;
            double[] resultJustifiableLocation = null;
            CompositeCurve curve = new CompositeCurve();
            double plateLength = GetAttachedPlateLength(epp, attachedEpp, stiffenerRoot, longEPPAttachedtoCurrentEPPID, out curve);

            if (curve != null && plateLength > 0)
            {
                if (Math.Round(stiffenerRoot[1], 2) != Math.Round(epp.StartY, 2) || Math.Round(stiffenerRoot[2], 2) != Math.Round(epp.StartZ, 2))
                {
                    curve.Reverse();
                }
                curve.GetParamFromLength(plateLength, out allCurvePoint);
                Point3D point = curve.PointAt(allCurvePoint);
                resultJustifiableLocation = point != null ? point.ToArray() : null;
            }

            return resultJustifiableLocation;
        }

        /// <summary>
        /// Starts with half this EPP's curve length. A split bilge or gunwale group, or a bilge or
        /// gunwale EPP with one or two stiffeners of its member type, takes the smaller half of
        /// this curve and the other side's curve when any group member sits on a strake with
        /// non-zero width. A hard plate next to a soft one keeps its own half.
        /// </summary>
        private double GetAttachedPlateLength(EPPModel epp, EPPModel eppOtherSide, double[] stiffenerRoot, int longEPPIDAttachedtoCurrentEPP, out CompositeCurve curve)
        {
            double plateLength = 0;
            double PlateStiffenerLength = 0;
            double lengthOfOtherEpp = 0;
            StiffenerPlatingTypes platingtype1 = StiffenerPlatingTypes.VSoft;
            StiffenerPlatingTypes platingtype2 = StiffenerPlatingTypes.VSoft;
            curve = new CompositeCurve();

            CompositeCurve plateCurve = GetCurveLengthByEppID(CommonUtility.ConvertToInt32(epp.ID), out platingtype1);
            curve = plateCurve;
            PlateStiffenerLength = plateCurve.Length();

            plateLength = PlateStiffenerLength / 2;

            // && binds tighter than ||, so this is (split label and group has a bilge or gunwale)
            // or (bilge or gunwale EPP with one or two stiffeners of that member type).
            if (epp.EPPLabel.Value.Contains('-') && m_selectedSection.EppList.Where(p => p.EPPLabel.Value.Split('-')[0] == epp.EPPLabel.Value.Split('-')[0]).Any(p => p.MemberType.Value == StrakeTypes.Bilge || p.MemberType.Value == StrakeTypes.Gunwale)
                || (epp.MemberType.Value == StrakeTypes.Bilge || epp.MemberType.Value == StrakeTypes.Gunwale)
                && (m_selectedSection.StiffenersList.FindAll(p => p.MemberType.Value == epp.MemberType.Value).Count == 1 || m_selectedSection.StiffenersList.FindAll(p => p.MemberType.Value == epp.MemberType.Value).Count == 2))
            {
                bool isSubCurve = false;
                foreach (var item in m_selectedSection.EppList.FindAll(p => p.EPPLabel.Value.Split('-')[0] == epp.EPPLabel.Value.Split('-')[0]))
                {
                    // A member's strake is the key whose EPP list contains its ID, and 0 is used
                    // when no list does.
                    int strkid = m_selectedSection.EppIDlistForStrakeID.Where(x => x.Value.Contains(item.ID.Value)).Select(p => p.Key).FirstOrDefault();
                    StrakeModel strake = m_selectedSection.StrakeList.FirstOrDefault(p => p.GeometryID.Value == strkid);
                    if (strake != null && Math.Abs(strake.StrakeWidth) > 0)
                    {
                        isSubCurve = true;
                        break;
                    }
                }
                if (isSubCurve)
                {
                    CompositeCurve curve2 = GetCurveLengthByEppID(CommonUtility.ConvertToInt32(eppOtherSide.ID), out platingtype2);
                    lengthOfOtherEpp = curve2.Length();
                    plateLength = Math.Min(PlateStiffenerLength / 2, lengthOfOtherEpp / 2);

                    if (platingtype2 == StiffenerPlatingTypes.Soft && platingtype1 == StiffenerPlatingTypes.Hard)
                    {
                        PlateStiffenerLength = plateCurve.Length();
                        plateLength = PlateStiffenerLength / 2;
                    }

                    return plateLength;
                }
            }

            // A soft plate that is longer than a hard plate on the other side, and at least half
            // its length, is cut to half the other plate's length. An attached long EPP restores
            // the plate's own half when the plate is no longer than half the long EPP plus half
            // the other plate. For example, 3000 beside 2000 gives 1000, and a long EPP of 5000
            // gives 1500 again.
            if (platingtype1 == StiffenerPlatingTypes.Soft && eppOtherSide != null)
            {
                lengthOfOtherEpp = GetCurveLengthByEppID(CommonUtility.ConvertToInt32(eppOtherSide.ID), out platingtype2).Length();
                if (platingtype2 == StiffenerPlatingTypes.Hard && lengthOfOtherEpp / 2 <= PlateStiffenerLength && PlateStiffenerLength > lengthOfOtherEpp)
                {
                    plateLength = lengthOfOtherEpp / 2;
                    if (longEPPIDAttachedtoCurrentEPP != 0)
                    {
                        var longCurve = GetCurveLengthByEppID(longEPPIDAttachedtoCurrentEPP, out platingtype1);
                        if (PlateStiffenerLength <= (0.5 * longCurve.Length()) + (0.5 * lengthOfOtherEpp))
                        {
                            plateLength = PlateStiffenerLength / 2;
                        }
                    }
                }
            }
            return plateLength;
        }

        /// <summary>
        /// Chooses a distance along this EPP's curve, measured from hardCornerRootPoint, and
        /// returns the point at that distance. Hard plating uses half the curve. With another side,
        /// a longer curve uses the smaller of 20 times thickness and half the curve; otherwise it
        /// uses 20 times thickness if that is under half the curve, else this length minus half the
        /// other. For example, lengths 500 and 800 with thickness 15 give 100.
        /// </summary>
        double[] IRuleEngineKernel.GetHardCornerCoordinate(EPPModel epp, EPPModel eppOtherSide, double thickness, double[] hardCornerRootPoint)
        {
            double hardCornerDistance = 0;
            double allCurveLength = 0;
            double currentCurveLength = 0;
            double allCurvePoint = 0;
            CompositeCurve bargeExtendedCurve = new CompositeCurve();
            CompositeCurve gunnelExtendedCurve = new CompositeCurve();
            StiffenerPlatingTypes platingtype1 = StiffenerPlatingTypes.VSoft;
            StiffenerPlatingTypes platingtype2 = StiffenerPlatingTypes.VSoft;
            if (m_section.EPPList.ContainsKey(CommonUtility.ConvertToInt32(epp.ID)))
            {
                bargeExtendedCurve = GetCurveLengthByEppID(CommonUtility.ConvertToInt32(epp.ID), out platingtype1);

                if (eppOtherSide != null && m_section.EPPList.ContainsKey(CommonUtility.ConvertToInt32(eppOtherSide.ID)))
                {
                    gunnelExtendedCurve = GetCurveLengthByEppID(CommonUtility.ConvertToInt32(eppOtherSide.ID), out platingtype2);
                }
                allCurveLength = bargeExtendedCurve.Length();

                if (platingtype1 == StiffenerPlatingTypes.Hard)
                {
                    hardCornerDistance = allCurveLength / 2;
                }

                else if (eppOtherSide != null)
                {
                    currentCurveLength = gunnelExtendedCurve.Length();
                    if (allCurveLength > currentCurveLength)
                    {
                        hardCornerDistance = Math.Min(20 * thickness, allCurveLength / 2);
                    }
                    else
                    {
                        if (20 * thickness < allCurveLength / 2)
                        {
                            hardCornerDistance = 20 * thickness;
                        }
                        else
                        {
                            hardCornerDistance = (allCurveLength) - (currentCurveLength / 2);
                        }
                    }
                }
                else
                {
                    // With no other side, 20 times thickness is used even when it exceeds the
                    // curve length.
                    hardCornerDistance = 20 * thickness;
                }

                // Both ends are compared after rounding to 2 decimals, and the curve is reversed
                // when its start differs from the root in Y or Z.
                if (Math.Abs(Math.Round(hardCornerRootPoint[1], 2) - Math.Round(bargeExtendedCurve.StartPoint[1], 2)) > 0.001 || Math.Abs(Math.Round(hardCornerRootPoint[2], 2) - Math.Round(bargeExtendedCurve.StartPoint[2], 2)) > 0.001)
                {
                    bargeExtendedCurve.Reverse();
                }

                bargeExtendedCurve.GetParamFromLength(hardCornerDistance, out allCurvePoint);
            }

            // When the EPP is not in the section, the point is taken from the default empty curve
            // at parameter 0, and a null point gives null.
            Point3D point = bargeExtendedCurve.PointAt(allCurvePoint);

            if (point == null)
            {
                return null;
            }
            else
            {
                return point.ToArray();
            }
        }

        /// <summary>
        /// Divides part of this EPP's curve into six equal lengths and returns the seven points at
        /// zero to six sixths, with Y and Z only. With isSubCurve, the part runs between the two
        /// given points; otherwise the whole curve is used. Entries stay null where no point is
        /// found, and every entry is null when the EPP is unknown. For example, a part of length
        /// 1200 gives points every 200.
        /// </summary>
        ModelPoint3D[] IRuleEngineKernel.GetHardCornerForBilgeGunwale(EPPModel epp, double[] hardCornerStartPoint, double[] hardCornerEndPoint, bool isSubCurve)
        {
            ModelPoint3D[] hardCornerBilgeGunwale = new ModelPoint3D[7];
            double length = 0; ICurve subCurve = null;
            CompositeCurve bargeExtendedCurve = new CompositeCurve();
            subCurve = new CompositeCurve();

            if (m_section.EPPList.ContainsKey(CommonUtility.ConvertToInt32(epp.ID)))
            {
                bargeExtendedCurve = m_section.EPPList[CommonUtility.ConvertToInt32(epp.ID)];
                if (isSubCurve)
                {
                    // The curve is reversed when its start lies beyond hardCornerStartPoint in Y
                    // or Z at 2 decimals. If SubCurve still fails, the curve is reversed back and
                    // SubCurve is tried once more.
                    if (Math.Round(bargeExtendedCurve.StartPoint.Y, 2) > Math.Round(hardCornerStartPoint[1], 2) || Math.Round(bargeExtendedCurve.StartPoint.Z, 2) > Math.Round(hardCornerStartPoint[2], 2))
                    {
                        bargeExtendedCurve.Reverse();
                    }
                    bargeExtendedCurve.SubCurve(new Point3D(hardCornerStartPoint), new Point3D(hardCornerEndPoint), out subCurve);
                    if (subCurve == null)
                    {
                        bargeExtendedCurve.Reverse();
                        bargeExtendedCurve.SubCurve(new Point3D(hardCornerStartPoint), new Point3D(hardCornerEndPoint), out subCurve);
                    }
                }

                else
                { subCurve = bargeExtendedCurve; }

                if (subCurve != null)
                {
                    length = subCurve.Length() / 6;
                    for (int i = 0; i <= 6; i++)
                    {
                        double param = 0;
                        subCurve.GetParamFromLength(length * i, out param);
                        Point3D point = bargeExtendedCurve.PointAt(param);

                        if (point != null)
                        {
                            hardCornerBilgeGunwale[i] = new ModelPoint3D();
                            hardCornerBilgeGunwale[i].Y = CommonUtility.ConvertDoubleToDecimal(point.Y);
                            hardCornerBilgeGunwale[i].Z = CommonUtility.ConvertDoubleToDecimal(point.Z);
                        }

                        else
                        {
                            hardCornerBilgeGunwale[i] = null;
                        }
                    }
                }
            }
            return hardCornerBilgeGunwale;
        }

        /// <summary>
        /// Returns the EPP's curve and, through subEPPFrameSystem, the plating type of the matching
        /// EPPModel, or VSoft when none matches. For a label containing '-', every EPP sharing the
        /// prefix is chained in suffix order, shorter suffix first and then by text, so A-2
        /// precedes A-10. An unknown ID is logged and raises InvalidCastException.
        /// </summary>
        private CompositeCurve GetCurveLengthByEppID(int EppID, out StiffenerPlatingTypes subEPPFrameSystem)
        {
            CompositeCurve SubPlateLength = new CompositeCurve();
            subEPPFrameSystem = StiffenerPlatingTypes.VSoft;
            EPPModel subEpp = null;
            CompositeCurve curve = new CompositeCurve();
            int subEppID = 0;
            if (m_section.EPPList.ContainsKey(EppID))
            {
                EndPointPosition epp = m_section.EPPList[EppID];             

                CompositeCurve plateLength = new CompositeCurve();
                if (epp.EppLabel.Contains("-"))
                {
                    var eppList = m_section.EPPList.Values.Where(p => p.EppLabel.Split('-')[0] == epp.EppLabel.Split('-')[0]).ToList();
                    // In a split group, the longest member decides which EPPModel supplies the
                    // plating type.
                    subEppID = eppList.OrderByDescending(p => p.Length()).FirstOrDefault().EppID;
                    foreach (EndPointPosition item in eppList.OrderBy(p => p.EppLabel.Split('-')[1].Length).ThenBy(p => p.EppLabel.Split('-')[1]).ToList())
                    {
                        plateLength.CurveList.AddRange(((ICurve)item).GetIndividualCurves());
                    }
                }
                else
                {
                    plateLength = epp;
                }
                // subEppID stays 0 for a label without '-', so the EPP's own ID is used for the
                // lookup.
                subEpp = m_selectedSection.EppList.Find(p => CommonUtility.ConvertToInt32(p.ID) == (subEppID == 0 ? epp.EppID : subEppID));
                if (subEpp != null)
                {
                    subEPPFrameSystem = CommonUtility.ConvertStringToEnum<StiffenerPlatingTypes>(subEpp.EPPFrameSystem.ToString());
                }
                // Only non-empty composites are regenerated and ordered end to end; an empty one
                // is returned as is.
                if (plateLength.CurveList.Count > 0)
                {
                    plateLength.Regen(0.01);
                    plateLength.SortAndOrient();
                }
                curve = plateLength;

            }
            else
            {
                Csrs.Common.Logger.Instance.Log(string.Format("Common - HG Ultimate EPP ID {0} missing in SectionGeometry for Modeling Section ID: {1}  ", EppID, m_selectedSection.SectionID.Value), EnumCategory.Admin, EnumPriority.Medium);
                throw new InvalidCastException("Invalid EPP");
            }
            return curve;
        }

        /// <summary>
        /// Returns the full curve length, chained over the label group when the EPP is split. An
        /// unknown ID raises InvalidCastException through GetCurveLengthByEppID.
        /// </summary>
        double IRuleEngineKernel.GetStiffenedPlateLength(int eppID)
        {
            StiffenerPlatingTypes plateFrameSystem = StiffenerPlatingTypes.VSoft;

            double stiffenedPlateLength = 0.0;
            CompositeCurve curve = GetCurveLengthByEppID(eppID, out plateFrameSystem);
            if (curve != null)
            {
                stiffenedPlateLength = curve.Length();
            }

            return stiffenedPlateLength;
        }

        /// <summary>
        /// Finds each strake inside its geometry list and wraps each strake's first curve in a
        /// CompositeCurve. It returns the absolute difference of the chords' AngleFromXY values
        /// converted to degrees, using 57.29577951308232 degrees per radian. Only the straight
        /// chord from start to end counts, and a missing geometry or strake gives 0.
        /// </summary>
        double IRuleEngineKernel.AngleBetweenStrakes(int geomID1, int geomID2, int strake1, int strake2)
        {
            double angle = 0;

            if (m_section.LongStrakeList.ContainsKey(geomID1) && m_section.LongStrakeList.ContainsKey(geomID2))
            {
                LongStrake s1 = m_section.LongStrakeList[geomID1].Find(p => p.StrakeId == strake1);
                LongStrake s2 = m_section.LongStrakeList[geomID2].Find(p => p.StrakeId == strake2);

                if (s1 != null && s2 != null)
                {
                    ICurve cu1 = new CompositeCurve(s1.CurveList.First());
                    ICurve cu2 = new CompositeCurve(s2.CurveList.First());
                    if (cu1.GetType() == typeof(Arc) || cu2.GetType() == typeof(Arc))
                    {
                        angle = 0;
                    }
                    else
                    {
                        Vector3D stpr1 = Vector3D.Subtract(cu1.EndPoint, cu1.StartPoint);
                        angle = Math.Abs((Vector3D.Subtract(cu2.EndPoint, cu2.StartPoint).AngleFromXY - stpr1.AngleFromXY) * 57.29577951308232);
                    }
                }
            }

            return angle;
        }

        /// <summary>
        /// Applies the same chord comparison to the full EPP curves. Chords whose absolute
        /// AngleFromXY values agree to 2 decimals give 0, and unknown IDs also give 0. For example,
        /// values of 0.5 and 1.2 radians give about 40.1 degrees.
        /// </summary>
        double IRuleEngineKernel.AngleBetweenEPP(int eppID1, int eppID2)
        {
            double angle = 0;

            if (m_section.EPPList.ContainsKey(eppID1) && m_section.EPPList.ContainsKey(eppID2))
            {
                ICurve cu1 = new CompositeCurve(m_section.EPPList[eppID1].GetIndividualCurves());
                ICurve cu2 = new CompositeCurve(m_section.EPPList[eppID2].GetIndividualCurves());
                if (cu1.GetType() == typeof(Arc) || cu2.GetType() == typeof(Arc))
                {
                    angle = 0;
                }
                else
                {
                    Vector3D stpr1 = Vector3D.Subtract(cu1.EndPoint, cu1.StartPoint);
                    Vector3D stpr2 = Vector3D.Subtract(cu2.EndPoint, cu2.StartPoint);
                    if (Math.Round(Math.Abs(stpr2.AngleFromXY), 2) == Math.Round(Math.Abs(stpr1.AngleFromXY), 2))
                    {
                        angle = 0;
                    }
                    else
                    {
                        angle = Math.Abs((stpr2.AngleFromXY - stpr1.AngleFromXY) * 57.29577951308232);
                    }

                }
            }

            return angle;
        }
        #endregion Methods
    }
}
