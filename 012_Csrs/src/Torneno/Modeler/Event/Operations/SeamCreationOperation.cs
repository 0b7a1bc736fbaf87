/*
 * Runs an interactive viewport operation that builds a seam line from two clicks on curves in the
 * YZ plane. It publishes the two endpoints, the picked curves, an angle and an offset method
 * through the completed event. Mouse moves add or remove dashed guide lines while Control is held,
 * and they set the ortho flag that the second click reads. The first click snaps to the clicked
 * curve and is kept only inside the polygon of the wire on the "Boundary" layer. The second click
 * snaps the same way, may be forced orthogonal and clipped at the nearest seam or boundary
 * crossing, and then signals completion. ResetOperation clears the points so the next click starts
 * over.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Modeler.Enum;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Transverse;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Csrs.Modeler.Event.Operations
{
    internal class SeamCreationOperation : BaseOperations
    {
        #region members
        /// <summary>
        /// Snapped start of the seam. Null means no first click has been accepted yet, and this
        /// value decides both whether guides are drawn and which click branch runs.
        /// </summary>
        private Point3D m_firstPoint;
        /// <summary>
        /// Snapped end of the seam. Only the second click sets it, and it is cleared together with
        /// the first point when it falls outside the boundary.
        /// </summary>
        private Point3D m_secondPoint;

        /// <summary>
        /// Guide endpoints sit 2500 units either side of the cursor, along Y for the horizontal
        /// guide and along Z for the vertical one.
        /// </summary>
        private Point3D m_horGuide1;
        private Point3D m_horGuide2;
        private Point3D m_verGuide1;
        private Point3D m_verGuide2;

        /// <summary>
        /// Guide lines currently in the viewport's entity list. They are null while no guides are
        /// shown.
        /// </summary>
        private Line m_verGuide;
        private Line m_horGuide;
        private int m_startSegmentId;
        private string m_startSegmentName;
        private int m_endSegmentId;
        private string m_endSegmentName;
        /// <summary>
        /// Angle between the two snapped points as returned by the sketcher. Exactly 90 or 270
        /// selects the Left offset method; any other value selects HLD.
        /// </summary>
        private double m_Angle;
        /// <summary>
        /// Each mouse move sets this: true while Control is held and guides are drawn, false
        /// otherwise. The second click reads it to decide on orthogonal snapping.
        /// </summary>
        bool m_isOrtho;
        /// <summary>
        /// Ortho-adjusted second point returned by the sketcher during the second click.
        /// </summary>
        Point3D m_pt;
        OffsetMethodsEnum m_offsetFrom;
        IEntity m_startEntity;
        IEntity m_endEntity;

        /// <summary>
        /// World point under the cursor on the YZ plane, refreshed on every mouse move.
        /// </summary>
        private Point3D m_currentPoint;
        /// <summary>
        /// The previous guide pair, kept so it is removed only after the new pair has been added.
        /// </summary>
        private Line m_oldVerGuide;
        private Line m_oldHorGuide;
        #endregion

        #region constructor
        /// <summary>
        /// All seam state starts unset. The viewport passed in is used afterwards through
        /// m_viewPort.
        /// </summary>
        public SeamCreationOperation(ViewportLayout viewport) : base(viewport)
        {
        }
        #endregion
        #region Public Methods
       
        public IEntity StartEntity
        {
            get { return m_startEntity; }
            set { m_startEntity = value; }
        }
        public IEntity EndEntity
        {
            get { return m_endEntity; }
            set { m_endEntity = value; }
        }
        public OffsetMethodsEnum OffsetFrom
        {
            get { return m_offsetFrom; }
            set { m_offsetFrom = value; }
        }
        public Point3D FirstPoint
        {
            get
            {
                return this.m_firstPoint;
            }
            set
            {
                this.m_firstPoint = value;
            }
        }
        public Point3D SecondPoint
        {
            get
            {
                return this.m_secondPoint;
            }
            set
            {
                this.m_secondPoint = value;
            }
        }
        #endregion
        #region NotRequired


        /// <summary>
        /// Reports true unconditionally.
        /// </summary>
        internal override bool IsPersisted
        {
            get { return true; }
        }

        #region protected methods

        /// <summary>
        /// Packs the endpoints as arrays under the command name "SeamLine", along with the angle,
        /// start and end ids and names, offset method and picked entities. Both points must be
        /// non-null here, because ToArray is called on each.
        /// </summary>
        protected override CompletedEventArgs GetCompletedEventArgs()
        {
            SeamLineCreationOperationEventArgs args = new SeamLineCreationOperationEventArgs("SeamLine", m_firstPoint.ToArray(), m_secondPoint.ToArray());
            args.Angle = m_Angle;
            args.StartSegmentId = m_startSegmentId;
            args.EndSegmentId = m_endSegmentId;
            args.StartSegmentName = m_startSegmentName;
            args.EndSegmentName = m_endSegmentName;
            args.OffsetFrom = m_offsetFrom;
            args.StartEntity = m_startEntity;
            args.EndEntity = m_endEntity;

            return args;
        }
        /// <summary>
        /// Cancellation carries an empty command name.
        /// </summary>
        protected override CancelEventArgs GetCancelledEventArgs()
        {
            return new CancelEventArgs("");
        }

        #endregion

        #region BaseOperations Members

        /// <summary>
        /// All picking happens in OnMouseClick; mouse down and up do nothing.
        /// </summary>
        public override void OnMouseDown(MouseDownEventArgs e)
        {

        }

        /// <summary>
        /// While Control is held, a first point exists and the middle button is not pressed, the
        /// guides are rebuilt on every move. Otherwise they are removed and ortho mode is switched
        /// off.
        /// </summary>
        public override void OnMouseMove(MouseMoveEventArgs e)
        {
            int index = m_viewPort.GetEntityUnderMouseCursor(e.Location);
            // Projects the cursor onto the YZ plane; the guides are centred on this point.
            m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_currentPoint);
            if ((System.Windows.Forms.Control.ModifierKeys & Keys.Control) == Keys.Control && e.Button != MouseButtons.Middle
                && m_firstPoint != null)
            {
                #region guides
                // The new guides are added before the old pair is removed. On the first guided
                // move the old references are null.
                m_oldVerGuide = m_verGuide;
                m_oldHorGuide = m_horGuide;

                // For a cursor at (0, 100, 50), the horizontal guide runs from Y=2600 to Y=-2400
                // and the vertical guide from Z=2550 to Z=-2450, both at X=0.
                m_horGuide1 = new Point3D(m_currentPoint.X, m_currentPoint.Y + 2500, m_currentPoint.Z);
                m_horGuide2 = new Point3D(m_currentPoint.X, m_currentPoint.Y - 2500, m_currentPoint.Z);
                m_verGuide1 = new Point3D(m_currentPoint.X, m_currentPoint.Y, m_currentPoint.Z + 2500);
                m_verGuide2 = new Point3D(m_currentPoint.X, m_currentPoint.Y, m_currentPoint.Z - 2500);

                m_verGuide = new Line(m_verGuide1, m_verGuide2);
                m_horGuide = new Line(m_horGuide1, m_horGuide2);
                m_verGuide.LineTypeMethod = colorMethodType.byLayer;
                // Both guides share this dash pattern: 200 drawn, then a 100 gap.
                float[] dashpatern = new float[] { 200f, -100f };
                m_verGuide.LineTypePattern = dashpatern;
                m_horGuide.LineTypeMethod = colorMethodType.byLayer;
                m_horGuide.LineTypePattern = dashpatern;
                m_viewPort.Entities.Add(m_verGuide, "Default");
                m_viewPort.Entities.Add(m_horGuide, "Default");
                m_verGuide.Regen(0.01);
                m_horGuide.Regen(0.01);
                m_viewPort.Entities.Remove(m_oldVerGuide);
                m_viewPort.Entities.Remove(m_oldHorGuide);
                m_isOrtho = true;
                m_viewPort.Refresh();
                #endregion
            }
            else
            {
                #region remove guides
                // Runs on every move made without Control. It clears m_isOrtho, so the next second
                // click does not snap orthogonally.
                m_viewPort.Entities.Remove(m_verGuide); m_viewPort.Entities.Remove(m_horGuide);
                m_verGuide = null;
                m_horGuide = null;
                m_isOrtho = false;
                m_viewPort.Refresh();
                #endregion
            }
        }

        public override void OnMouseUp(MouseUpEventArgs e)
        {
        }

        /// <summary>
        /// OnMouseClick
        /// </summary>
        /// <param name="e"></param>
        public override void OnMouseClick(MouseClickEventArgs e)
        {
          
            #region
            // startPoint will hold the nearest seam crossing and endPoint the nearest boundary
            // crossing. Both are filled only during an ortho second click.
            Point3D startPoint = null;
            Point3D endPoint = null;
            List<ICurve> curves = new List<ICurve>();
            // dist1 and dist2 map a crossing's distance from the first point to the crossing,
            // while dist and dist3 list the same distances for Min. When two crossings lie at
            // equal distance, only the first one seen is kept.
            Dictionary<double, Point3D> dist1 = new Dictionary<double, Point3D>();
            Dictionary<double, Point3D> dist2 = new Dictionary<double, Point3D>();
            List<ITxNode> boundaryNodes = new List<ITxNode>();
            var sketcher = CsrsFrameworkHelper.ResolveContainerObject<ITxSketcher>();
            List<LongStiffener> longStiff = new List<LongStiffener>();
            List<double> dist = new List<double>();
            List<double> dist3 = new List<double>();
            // The boundary is the first TxWire on the "Boundary" layer. Its vertices, converted to
            // nodes, form the polygon that each accepted point is tested against, so such a wire
            // must exist when the user clicks.
            var _index = m_viewPort.Layers.IndexOf("Boundary");

            var entity = m_viewPort.Entities.FirstOrDefault(p => p is TxWire && p.LayerIndex == _index);

            var boundary = (TxWire)entity;
            boundaryNodes.AddRange(boundary.Vertices.Select<Point3D, TxNode>(delegate (Point3D pts)
            {
                return new TxNode(((Point2D)pts).ToArray());
            }));
            var _layerIndex = m_viewPort.Layers.IndexOf("LongitudinalStiffener");
            m_viewPort.Entities.FirstOrDefault(p => p is LongStiffener && p.LayerIndex == _layerIndex);
            // A click that hits no entity changes neither point. A hit entity is marked selected,
            // but it is only used further when its EntityData is null.
            int entityIndex = m_viewPort.GetEntityUnderMouseCursor(e.Location);
            if (entityIndex != -1)
            {
                devDept.Eyeshot.Entities.Entity item = m_viewPort.Entities[entityIndex];
                item.Selected = true;
                if (item.EntityData == null)
                {
                    // First click: both points are empty and the hit entity is a curve. The click
                    // is projected onto YZ and moved to the closest point on that curve before the
                    // boundary test.
                    if (this.m_firstPoint == null && m_secondPoint == null && m_viewPort.Entities[entityIndex] is ICurve)
                    {
                        m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_firstPoint);
                        double t12;
                        ICurve curve1 = m_viewPort.Entities[entityIndex] as ICurve;
                        curve1.ClosestPointTo(m_firstPoint, out t12);
                        m_firstPoint = curve1.PointAt(t12);

                        // The test passes the X and Y of the Point2D conversion together with Z,
                        // using the YZ plane type.
                        if (sketcher.IsPointInPolygon(new double[3] { ((Point2D)m_firstPoint).X, ((Point2D)m_firstPoint).Y, m_firstPoint.Z }, boundaryNodes, EPlaneType.YZ) == true)
                        {
                            if (curve1 != null)
                            {
                                // Records the start curve with its name and id. A curve that is
                                // both a segment and a seam line ends up with the seam-line
                                // values, because that check runs second.
                                m_startEntity = curve1 as IEntity;
                                var seg = curve1 as ITxSegment;
                                var seamln = curve1 as ITxSeamLine;
                                if (seg != null)
                                {
                                    m_startSegmentName = seg.Name;
                                    m_startSegmentId = seg.ID;
                                    Csrs.Framework.Logger.Reporting.VerboseWorkItem_Log("PointOutsideBoundary", "Seam Error -", "Seam Line Cannot Cross Boundary",true,0,0);
                                }

                                if (seamln != null)
                                {
                                    m_startSegmentName = seamln.Name;
                                    m_startSegmentId = seamln.ID;
                                    Csrs.Framework.Logger.Reporting.VerboseWorkItem_Log("PointOutsideBoundary", "Seam Error -", "Seam Line Cannot Cross Boundary", true, 0, 0);
                                }
                            }
                        }
                        else
                        {
                            // Outside the boundary the first point is dropped, so the next click
                            // is treated as a first click again.
                            m_firstPoint = null;
                            Csrs.Framework.Logger.Reporting.VerboseWorkItem_Log("PointOutsideBoundary", "Seam Error -", "Seam Line Cannot Cross Boundary", true, 0, 0);
                        }
                    }

                    else if (m_firstPoint != null && m_secondPoint == null && m_viewPort.Entities[entityIndex] is ICurve)
                    {
                        // Re-tests the already accepted first point against the boundary, then
                        // snaps the second point to the clicked curve the same way as the first.
                        if (sketcher.IsPointInPolygon(new double[3] { ((Point2D)m_firstPoint).X, ((Point2D)m_firstPoint).Y, m_firstPoint.Z }, boundaryNodes, EPlaneType.YZ) == true)
                        {

                            ICurve curve2 = m_viewPort.Entities[entityIndex] as ICurve;
                            m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_secondPoint);
                            curve2 = m_viewPort.Entities[entityIndex] as ICurve;
                            double t1;
                            curve2.ClosestPointTo(m_secondPoint, out t1);
                            m_secondPoint = curve2.PointAt(t1);
                            #region
                            // Ortho mode comes from the last mouse move. The sketcher turns the
                            // second point into an orthogonal direction from the first, and that
                            // ray is then clipped at the nearest crossing.
                            if (m_isOrtho == true)
                            {
                                m_pt = sketcher.OrthoDirectionStream(m_firstPoint, m_secondPoint);
                                m_secondPoint = m_pt;
                                var _seamIndex = m_viewPort.Layers.IndexOf("Seam");
                                var finalList = m_viewPort.Entities.Where(p => p is ITxSeamLine && p.LayerIndex == _seamIndex).ToList();
                                var boundaryCurve = boundary as ICurve;
                                Line line = new Line(m_firstPoint, m_secondPoint);

                                var scaleFactor = boundary.BoxSize.Diagonal / line.Length();
                                line.Scale(m_firstPoint, scaleFactor * 2);
                                List<Point3D> seamHits = new List<Point3D>();
                                List<Point3D> boundaryHits = new List<Point3D>();
                                boundaryHits.AddRange(Curve.Intersection(line, boundaryCurve));
                                foreach (Entity ent in finalList)
                                {
                                    var seamCurve = ent as ICurve;
                                    seamHits.AddRange(Curve.Intersection(line, seamCurve));
                                }
                                // Crossings equal to the first point are dropped, so the seam
                                // cannot end where it starts.
                                seamHits.RemoveAll(point => point == m_firstPoint);
                                boundaryHits.RemoveAll(point => point == m_firstPoint);
                                foreach (var pt in seamHits)
                                {
                                    if (!dist1.ContainsKey((pt.DistanceTo(m_firstPoint))))
                                    {
                                        dist.Add(pt.DistanceTo(m_firstPoint));
                                        dist1.Add(pt.DistanceTo(m_firstPoint), pt);
                                    }
                                }
                                // The nearest seam crossing wins. Boundary crossings are searched
                                // only when no seam crossing was found.
                                if (dist1.Count > 0 && dist1.ContainsKey(dist.Min()))
                                {
                                    dist1.TryGetValue(dist.Min(), out startPoint);
                                }
                                if (startPoint == null)
                                {
                                    foreach (var pt in boundaryHits)
                                    {
                                        if (!dist2.ContainsKey((pt.DistanceTo(m_firstPoint))))
                                        {
                                            dist3.Add(pt.DistanceTo(m_firstPoint));
                                            dist2.Add(pt.DistanceTo(m_firstPoint), pt);
                                        }
                                    }
                                    if (dist2.Count > 0 && dist2.ContainsKey(dist3.Min()))
                                    {
                                        dist2.TryGetValue(dist3.Min(), out endPoint);
                                    }
                                }

                                // The second point becomes the nearest seam crossing, otherwise
                                // the nearest boundary crossing, otherwise it stays at the
                                // sketcher's ortho point.
                                if (startPoint != null)
                                {
                                    m_secondPoint = startPoint;
                                    Csrs.Framework.Logger.Reporting.VerboseWorkItem_Log("PointOutsideBoundary", "Seam Error -", "Seam Line Cannot Cross Boundary", true, 0, 0);
                                }
                                else if (endPoint != null)
                                {
                                    m_secondPoint = endPoint;
                                    Csrs.Framework.Logger.Reporting.VerboseWorkItem_Log("PointOutsideBoundary", "Seam Error -", "Seam Line Cannot Cross Boundary", true, 0, 0);
                                }
                                else
                                {
                                    Csrs.Framework.Logger.Reporting.VerboseWorkItem_Log("PointOutsideBoundary", "Seam Error -", "Seam Line Cannot Cross Boundary", true, 0, 0);
                                }
                                if (entityIndex == -1)
                                {
                                    m_secondPoint = null;
                                }
                            }
                            #endregion

                            //secondPt
                            if (sketcher.IsPointInPolygon(new double[3] { ((Point2D)m_secondPoint).X, ((Point2D)m_secondPoint).Y, m_secondPoint.Z }, boundaryNodes, EPlaneType.YZ) == true)
                            {
                                // Reached only when the final second point lies inside the
                                // boundary. The end curve is recorded the same way as the start
                                // curve, with seam-line values overriding segment values.
                                if (curve2 != null)
                                {
                                    m_endEntity = curve2 as IEntity;
                                    var seg = curve2 as ITxSegment;
                                    var seamln = curve2 as ITxSeamLine;

                                    if (seg != null)
                                    {
                                        m_endSegmentName = seg.Name;
                                        m_endSegmentId = seg.ID;
                                    }

                                    if (seamln != null)
                                    {
                                        m_endSegmentName = seamln.Name;
                                        m_endSegmentId = seamln.ID;

                                    }
                                }
                                // The angle is measured from the first point to the second. Only
                                // exactly 90 or 270 selects Left; every other angle selects HLD.
                                m_Angle = sketcher.GetAngle(new TxNode(m_firstPoint.ToArray()), new TxNode(m_secondPoint.ToArray()));
                                var complimentaryAngle = Math.Round(m_Angle, 3);
                                if (m_Angle == 90 || m_Angle == 270)
                                {
                                    m_offsetFrom = OffsetMethodsEnum.Left;
                                }
                                else
                                {
                                    m_offsetFrom = OffsetMethodsEnum.HLD;
                                }

                                Csrs.Framework.Logger.Reporting.VerboseWorkItem_Log("PointOutsideBoundary", "Seam Error -", "Seam Line Cannot Cross Boundary", true, 0, 0);
                                #region remove guides
                                // Takes the guides out of the viewport before the completion is
                                // signalled.
                                m_viewPort.Entities.Remove(m_verGuide);
                                m_viewPort.Entities.Remove(m_horGuide);
                                m_verGuide = null;
                                m_horGuide = null;


                                #endregion
                                // Completion is signalled only after every field that
                                // GetCompletedEventArgs reads has been set.
                                OnCompleted(this, true);
                                m_viewPort.Refresh();
                            }
                            else
                            {
                                // A second point outside the boundary discards both points, so the
                                // seam has to be started again from a first click.
                                Csrs.Framework.Logger.Reporting.VerboseWorkItem_Log("PointOutsideBoundary", "Seam Error -", "Seam Line Cannot Cross Boundary", true, 0, 0);
                                m_secondPoint = null;
                                m_firstPoint = null;
                            }

                        }
                    }
                }
            }
            // A click on empty space only writes a log entry.
            if (entityIndex == -1)
            {
                Csrs.Framework.Logger.Reporting.VerboseWorkItem_Log("PointOutsideBoundary", "Seam Boundry -", "Seam Line Cannot Cross Boundary", true, 0, 0);
            }

            if (IsCancelled(this))
            {
                Csrs.Framework.Logger.Reporting.VerboseWorkItem_Log("PointOutsideBoundary", "Seam Boundry -", "Seam Line Cannot Cross Boundary", true, 0, 0);
            }
            #endregion
        }

        /// <summary>
        /// Clears the selection, angle, ids, names and both points. The picked entities, offset
        /// method and any guides on screen are left as they are.
        /// </summary>
        public override void ResetOperation()
        {
            DeSelectEntities(this);
            m_Angle = m_startSegmentId = m_endSegmentId = 0;
            m_startSegmentName = m_endSegmentName = string.Empty;
            m_firstPoint = m_secondPoint = null;
        }

        #endregion

        #endregion
    }
    /// <summary>
    /// Event args for a selection. They carry root ids and, when built from entities, the entities
    /// themselves.
    /// </summary>
    public class SelectionOperationEventArgs : BaseOperationEventArgs
    {
        /// <summary>
        /// Takes ids directly. IsGraphicsSelection stays false and SelectedGraphicsEntities stays
        /// null.
        /// </summary>
        public SelectionOperationEventArgs(string commandName, double[] selectedEntities)
            : base(commandName)
        {
            SelectedEntities = selectedEntities;
        }

        private bool m_isGraphicsSelection;
        /// <summary>
        /// Marks the selection as graphical and maps each entity to its root id. With a null or
        /// empty array, both SelectedEntities and SelectedGraphicsEntities stay null, but the flag
        /// is still set.
        /// </summary>
        public SelectionOperationEventArgs(string commandName, params IEntity[] selectedEntities)
            : base(commandName)
        {
            m_isGraphicsSelection = true;
            if (selectedEntities != null && selectedEntities.Count() > 0)
            {
                SelectedEntities = selectedEntities.Select(p => p.GetRootId()).ToArray();
                m_selectedEntities = selectedEntities;
            }
        }

        /// <summary>
        /// Root ids, in the same order as SelectedGraphicsEntities when the args were built from
        /// entities.
        /// </summary>
        public double[] SelectedEntities { get; private set; }

        public bool IsGraphicsSelection
        {
            get { return m_isGraphicsSelection; }
            set { m_isGraphicsSelection = value; }
        }

        private IEntity[] m_selectedEntities;
        public IEntity[] SelectedGraphicsEntities
        {
            get { return m_selectedEntities; }
        }
    }
}
