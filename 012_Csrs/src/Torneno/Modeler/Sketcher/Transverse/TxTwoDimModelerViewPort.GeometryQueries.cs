namespace Csrs.Modeler.Sketcher.Transverse
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Csrs.Modeler.Interfaces;
    using Csrs.Modeler.Transverse;
    using devDept.Eyeshot;
    using devDept.Geometry;
    using devDept.Graphics;
    using devDept.Eyeshot.Entities;
    using System.Windows.Controls;
    using Interfaces.Transverse;
    using Enum;
    using Csrs.Common.Services;
    using System.Windows.Documents;
    using System.Windows;
    using System.Windows.Media;
    using System.Media;

    #endregion

    /// <summary>
    /// Interaction logic for TxTwoDimModelerViewPort.xaml
    /// </summary>
    public partial class TxTwoDimModelerViewPort : UserControl, ITxSketcher, IRulerHost
    {
        /// <summary>
        /// Determines whether the specified closed curve is point on curve.
        /// </summary>
        /// <param name="closedCurve">The closed curve.</param>
        /// <returns><c>true</c> if the specified closed curve is point on curve; otherwise, <c>false</c>.</returns>
        public bool IsPointOnCurve(ITxNode testPoint, ITxSegment closedCurve, bool bTouchingOrInside = false, EPlaneType plane = EPlaneType.YZ)
        {
            // The point must be a Point3D. Any other node type, or a null curve, returns false
            // without testing.
            if (closedCurve == null || testPoint as Point3D == null)
            {
                return false;
            }
            try
            {
                List<ITxNode> points = closedCurve.ToList();
                // With bTouchingOrInside, the test is whether the point lies inside the polygon of
                // the curve's points in the given plane. Without it, the test is only whether the
                // point touches the curve, and the plane is not used.
                if (bTouchingOrInside)
                {
                    return IsPointInPolygon(testPoint, points, plane);
                }
                return IsPointTouchingCurve(testPoint, closedCurve);
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as false, so a failed test cannot be told apart
                // from a point that is not on the curve.
                ApplicationService.Logger.Error(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Determines whether the specified closed curve is point on curve.
        /// </summary>
        /// <param name="closedCurve">The closed curve.</param>
        /// <returns><c>true</c> if the specified closed curve is point on curve; otherwise, <c>false</c>.</returns>
        public bool IsPointOnCurve(double[] testPoint, ITxWire closedCurve, bool bTouchingOrInside = false, EPlaneType plane = EPlaneType.YZ)
        {
            try
            {
                // The array is turned into a point first, so the inner null check covers a null
                // wire but not a null array. A null array fails here, is logged, and gives false.
                return IsPointOnCurve(testPoint.AsPoint3D(), closedCurve, bTouchingOrInside, plane);
            }
            catch (Exception ex)
            {
                ApplicationService.Logger.Error(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Determines whether the specified closed curve is point on curve.
        /// </summary>
        /// <param name="closedCurve">The closed curve.</param>
        /// <returns><c>true</c> if the specified closed curve is point on curve; otherwise, <c>false</c>.</returns>
        public bool IsPointOnCurve(double[] testPoint, ITxSegment closedCurve, bool bTouchingOrInside = false, EPlaneType plane = EPlaneType.YZ)
        {
            try
            {
                return IsPointOnCurve(testPoint.AsPoint3D(), closedCurve, bTouchingOrInside, plane);
            }
            catch (Exception ex)
            {
                ApplicationService.Logger.Error(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Determines whether the specified point is in polygon.
        /// </summary>
        /// <param name="testPoint">The point.</param>
        /// <param name="pointsList">The points list.</param>
        /// <returns><c>true</c> if the specified point is in polygon; otherwise, <c>false</c>.</returns>
        public bool IsPointInPolygon(ITxNode testPoint, List<ITxNode> pointsList, EPlaneType plane)
        {
            Point2DComparer comparer = Point2DComparer.Create(0.01);
            // Points within 0.01 of one another are merged before the polygon test, so a repeated
            // closing vertex or coincident joint between segments does not add a zero-length edge.
            List<Point2D> checkPointList = GetPointListByPlane(pointsList, plane).Distinct(comparer).ToList();

            return IsPointInPolygon(testPoint, checkPointList, plane);
        }
        /// <summary>
        /// Determines whether the specified point is in polygon.
        /// </summary>
        /// <param name="testPoint">The point.</param>
        /// <param name="pointsList">The points list.</param>
        /// <returns><c>true</c> if the specified point is in polygon; otherwise, <c>false</c>.</returns>
        public bool IsPointInPolygon(double[] testPoint, List<ITxNode> pointsList, EPlaneType plane)
        {
            try
            {
                return IsPointInPolygon(testPoint.AsPoint3D(), pointsList, plane);
            }
            catch (Exception ex)
            {
                ApplicationService.Logger.Error(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Determines whether the specified point is in polygon.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="segmentsList">The segments list.</param>
        /// <returns><c>true</c> if the specified point is in polygon; otherwise, <c>false</c>.</returns>
        public bool IsPointInPolygon(ITxNode point, List<ITxSegment> segmentsList)
        {
            // A null point, or a null or empty segment list, is treated as not inside.
            if (point == null)
            {
                return false;
            }
            if (segmentsList != null && segmentsList.Count > 0)
            {
                // Only the Y and Z coordinates are kept, so this overload always tests in the YZ
                // plane whatever plane the segments were drawn in.
                List<Point2D> points = segmentsList.SelectMany(seg => seg.ToList(), (seg, pts) => new Point2D(pts.Y, pts.Z)).ToList();

                return IsPointInPolygon(point, points, EPlaneType.YZ);
            }
            return false;
        }
        /// <summary>
        /// Gets the split portions.
        /// </summary>
        /// <param name="geometry">The geometry.</param>
        /// <param name="splitLengths">The split lengths.</param>
        /// <returns>The list of portions left after partitioning</returns>
        public List<ITxWire> GetSplitPortions(ITxWire geometry, List<double> splitLengths)
        {
            List<ITxWire> toRet = new List<ITxWire>();

            ApplicationService.Logger.Debug(geometry.ToList());

            double startLen = 0, endLen = 0;
            // Lengths are cumulative: portion i runs from the sum of the first i lengths to the
            // sum of the first i+1. For example, lengths 2, 3, 5 give ranges 0-2, 2-5 and 5-10. A
            // range GetMidSegment rejects is skipped, so the result may hold fewer portions than
            // lengths.
            for (int i = 0; i < splitLengths.Count; i++)
            {
                endLen += splitLengths[i];
                ITxWire portion;
                if (geometry.GetMidSegment(startLen, endLen, out portion))
                {
                    toRet.Add(portion);
                }
                startLen += splitLengths[i];
            }
            return toRet;
        }
        /// <summary>
        /// Get repeating coordinates on line
        /// </summary>
        public List<ITxNode> GetStiffenerCoordinates(IEntity segment, double[] startCoord, double spacing, int count)
        {
            List<ITxNode> list = new List<ITxNode>();
            try
            {
                ICurve curve = segment as ICurve;
                // The start coordinate is read even when the entity is not a curve. A non-curve
                // entity gives an empty list.
                devDept.Geometry.Point3D sCoord = new devDept.Geometry.Point3D(startCoord);

                if (curve != null)
                {
                    return GetStiffenerCoordinates(spacing, count, curve, sCoord);
                }
            }
            catch (Exception ex)
            {
                ApplicationService.Logger.Error(ex.Message);
            }
            return list;
        }
        /// <summary>
        /// Get repeating coordinates on line
        /// </summary>
        public List<ITxNode> GetStiffenerCoordinates(List<IEntity> segment, double[] startCoord, double spacing, int count, bool bHorizontal)
        {
            List<ITxNode> list = new List<ITxNode>();
            try
            {
                // Entities that are not curves are skipped, and each crossing is searched for
                // across all remaining curves together.
                List<ICurve> curve = segment.Where(seg => seg is ICurve).Select(seg => seg as ICurve).ToList();
                devDept.Geometry.Point3D sCoord = new devDept.Geometry.Point3D(startCoord);

                if (curve != null)
                {
                    // The first point uses zero spacing, so it is the crossing at the start
                    // coordinate itself.
                    Point3D coord = GetCrossingCoordinateForStiffener(0, curve, sCoord, bHorizontal);
                    // A default point means no crossing was found, and it is left out, so the list
                    // may be shorter than count.
                    if (coord != default(devDept.Geometry.Point3D)) list.Add((ITxNode)coord.AsNode());
                    devDept.Geometry.Point3D basePoint = coord != default(devDept.Geometry.Point3D) ? coord : sCoord;
                    int steps = 1;
                    // Each later point is found from the previous one, not from the start, so the
                    // spacing is measured step by step along the curves. For example, count 4 with
                    // spacing 600 asks for crossings at 0, 600, 1200 and 1800.
                    for (int i = 0; i < count - 1; i++)
                    {
                        // After a step finds no crossing, the next step searches from the last
                        // point found, one spacing further.
                        coord = GetCrossingCoordinateForStiffener(spacing * steps, curve, basePoint, bHorizontal);
                        if (coord != default(devDept.Geometry.Point3D))
                        {
                            list.Add((ITxNode)coord.AsNode());
                            basePoint = coord;
                            steps = 1;
                        }
                        else
                        {
                            steps++;
                        }
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                ApplicationService.Logger.Error(ex.Message);
            }
            return list;
        }
        /// <summary>
        /// Get list of entities crossing the point
        /// </summary>
        public List<IEntity> GetCrossingEntities(List<IEntity> entities, ITxNode point)
        {
            List<IEntity> crossingEntities = null;
            try
            {
                CrossingLines pointData = new CrossingLines();
                List<ICurve> curveList = entities.Where(entity => entity is ICurve).Select(entity => entity as ICurve).ToList();
                Point3D startPoint = new Point3D(point.ToArray());
                Point3D endPoint = new Point3D(point.ToArray());

                Point3D hStartPoint = new Point3D(point.ToArray());
                Point3D hEndPoint = new Point3D(point.ToArray());
                // Each probe is 1 unit long and centred on the point, 0.5 each way along Z and
                // along Y. A curve counts as crossing when it meets either probe.
                startPoint.Z += 0.5;    //Define the start point of a vertical line to be drawn downwards
                endPoint.Z -= 0.5;      //Define the end point of a vertical line to be drawn downwards
                hStartPoint.Y -= 0.5;   //Define the start point of a horizontal line to be drawn upwards
                hEndPoint.Y += 0.5;     //Define the end point of a horizontal line to be drawn upwards

                pointData._lVert = new Line(startPoint, endPoint);
                pointData.horizontalLine = new Line(hStartPoint, hEndPoint);

                // Curves that meet neither probe are left out. On any failure null is returned
                // rather than an empty list.
                crossingEntities = curveList.Where(pointData.Intersects).Select(curve => curve as IEntity).ToList();
            }
            catch (Exception ex)
            {
                ApplicationService.Logger.Error(ex.Message);
                crossingEntities = null;
            }
            return crossingEntities;
        }
        /// <summary>
        /// Get a list of entities crossing a wire
        /// </summary>
        /// <param name="bTouchingOrInside"> True == touching or inside | False == touching only</param>
        public List<IEntity> GetCrossingEntities(ITxWire boundary, List<IEntity> entities, bool bTouchingOrInside = false, EPlaneType plane = EPlaneType.YZ)
        {
            // Null or empty input returns null, not an empty list. Callers must check for null.
            if (boundary == null || entities == null) return null;
            if (entities.Count == 0) return null;

            CrossingSearch data = new CrossingSearch();
            data.owner = this;
            data.boundary = boundary;
            data.bTouchingOrInside = bTouchingOrInside;
            data.plane = plane;

            try
            {
                List<ICurve> curveList = entities.Where(entity => entity is ICurve).Select(entity => entity as ICurve).ToList();
                // The test runs only when at least one entity is a curve, but every entity, curve
                // or not, is passed to AddIfCrossing.
                if (curveList.Count > 0)
                {
                    data._crossingEntities = new List<IEntity>();
                    // CrossingSearch collects its matches in _crossingEntities, so that list must
                    // be created before the entities are visited.
                    entities.ForEach(data.AddIfCrossing);
                    return data._crossingEntities;
                }
            }
            catch (Exception ex)
            {
                ApplicationService.Logger.Error(ex.Message);
            }
            return null;
        }
        public List<ITxWire> GetCrossingBoundaries(ITxWire wire, List<ITxWire> boundaryList)
        {
            List<ITxWire> crossingWires = null;
            // Null or empty input gives null, and a wire that is not a composite curve also gives
            // null.
            if (boundaryList != null && boundaryList.Count > 0 && wire != null)
            {
                BoundarySurface data = new BoundarySurface();
                crossingWires = new List<ITxWire>();

                data._entity = wire as CompositeCurve;
                if (data._entity == null)
                {
                    return null;
                }

                // Only closed composite curves take part as boundaries.
                List<CompositeCurve> curveList = boundaryList.Where(entity => entity is CompositeCurve && (entity as CompositeCurve).IsClosed).Select(entity => entity as CompositeCurve).ToList();

                if (curveList != null && curveList.Count > 0)
                {
                    data.surface = Surface.CreatePlanar(data._entity);
                }
            }
            return crossingWires;
        }
        public double[] GetCentrePointOfArc(double[] startCoord, double[] endCoord, double radius, EPlaneType plane = EPlaneType.YZ, bool flip = true)
        {
            try
            {
                // flip is passed straight through as the clockwise flag, so the default picks the
                // clockwise centre of the two centres possible for a given radius.
                bool clockwise = flip;
                Point3D start = new Point3D(startCoord);
                Point3D end = new Point3D(endCoord);
                // The centre is found in 2D within the chosen plane and then lifted back to 3D, so
                // the coordinate off the plane is not taken from the inputs.
                Point2D pt1 = ConvertPoint3DToPlane(start, plane);
                Point2D pt2 = ConvertPoint3DToPlane(end, plane);
                Point2D cent = TxModelAlgorithm.GetCenterOfArc(pt1, pt2, radius, clockwise);
                return ConvertPointToPlane(cent, plane).ToArray();
            }
            catch (Exception ex)
            {

                ApplicationService.Logger.Error(ex.Message);
            }
            // Null signals a failure, such as a radius GetCenterOfArc cannot use. Callers must
            // check for it.
            return null;
        }
        /// <summary>
        /// Gets the limit points.
        /// </summary>
        /// <param name="limit">The limit.</param>
        /// <param name="segment">The segment.</param>
        /// <param name="endLimit"></param>
        /// <param name="bStartLimit">if set to <c>true</c> [b start limit].</param>
        /// <returns>Boolean value</returns>
        public bool GetLimitPoints(IEntity limit, IEntity segment, out ITxNode endLimit, out bool bStartLimit)
        {
            // The outputs are cleared first so that every false return leaves them null and false.
            endLimit = null;
            bStartLimit = false;

            // Real intersections between the limit and the segment are used first when there are
            // any.
            List<ITxNode> limitPoints = limit.IntersectPoints(segment);
            if (limitPoints.Count > 0 && segment is ICurve)
            {
                LimitSearch data = new LimitSearch();
                ICurve iCurve = segment as ICurve;
                data._start = iCurve.StartPoint.AsNode();
                data.endNode = iCurve.EndPoint.AsNode();

                // Crossings are sorted once by distance from the segment start and once by
                // distance from its end, so the first of each is the crossing nearest that end.
                var order1 = limitPoints.OrderBy(data.StartDistance);
                var order2 = limitPoints.OrderBy(data.EndDistance);
                // Whichever end of the segment has the nearer crossing wins. On a tie the end side
                // is taken, so bStartLimit stays false.
                if (order1.First().DistanceTo(data._start) < order2.First().DistanceTo(data.endNode))
                {
                    endLimit = order1.First();
                    bStartLimit = true;
                }
                else
                {
                    endLimit = order2.First();
                }
                return true;
            }

            // Reached when the limit does not meet the segment, or the segment is not a curve. The
            // limit curve is then projected onto both ends of a straight segment instead.
            bool bRet = false;
            Line ld = segment as Line;
            ICurve ls = limit as ICurve;

            if (ls != null && ld != null)
            {
                double startParam, endParam;
                ls.ClosestPointTo(ld.StartPoint, out startParam);
                ls.ClosestPointTo(ld.EndPoint, out endParam);

                // The parameters on the limit curve of the two projected end points decide which
                // end is the start side. Equal parameters count as the start side.
                if (startParam <= endParam)
                {
                    Point3D inter1 = ls.PointAt(startParam);
                    Vector3D fvec = Vector3D.Subtract(inter1, ld.StartPoint);
                    endLimit = inter1.AsNode();
                    bStartLimit = true;
                    bRet = true;
                }
                else
                {
                    Point3D inter2 = ls.PointAt(endParam);
                    Vector3D.Subtract(inter2, ld.EndPoint);
                    endLimit = inter2.AsNode();
                    bRet = true;
                }
            }
            return bRet;
        }
        /// <summary>
        /// Determines whether [is point touching curve] [the specified closed curve].
        /// </summary>
        /// <param name="closedCurve">The closed curve.</param>
        /// <returns>
        ///   <c>true</c> if [is point touching curve] [the specified closed curve]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsPointTouchingCurve(ITxNode testPoint, IEntity closedCurve)
        {
            try
            {
                Point3D vstart = new Point3D(testPoint.ToArray());
                Point3D vend = new Point3D(testPoint.ToArray());
                Point3D hstart = new Point3D(testPoint.ToArray());
                Point3D hend = new Point3D(testPoint.ToArray());
                vstart.Z += 0.5;    //Define the start point of a vertical line to be drawn downwards
                vend.Z -= 0.5;      //Define the end point of a vertical line to be drawn downwards
                hstart.Y -= 0.5;    //Define the start point of a horizontal line to be drawn upwards
                hend.Y += 0.5;      //Define the end point of a horizontal line to be drawn upwards
                // Two 1-unit probe lines cross at the test point, one along Z and one along Y; the
                // point counts as touching when either probe meets the curve. A curve passing
                // farther than 0.5 units from the point along both axes is not detected.
                TxLine vl = new TxLine(vstart, vend);
                TxLine hl = new TxLine(hstart, hend);
                List<ITxNode> firstPoints = vl.IntersectPoints(closedCurve);
                firstPoints.AddRange(hl.IntersectPoints(closedCurve));
                return firstPoints.Count > 0;
            }
            catch (Exception ex)
            {
                ApplicationService.Logger.Error(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Gets the plane.
        /// </summary>
        /// <param name="plane">The plane.</param>
        /// <returns></returns>
        private Plane GetPlane(EPlaneType plane)
        {
            // Any plane value not listed falls back to YZ, the same default the public methods
            // use.
            switch (plane)
            {
                case EPlaneType.XY:
                    return Plane.XY;
                case EPlaneType.YZ:
                    return Plane.YZ;
                case EPlaneType.ZX:
                    return Plane.ZX;
                default:
                    return Plane.YZ;
            }
        }
    }
}
