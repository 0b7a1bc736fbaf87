using System;
using System.Collections.Generic;
using Csrs.Modeler.Enum;
using Csrs.DataModelEntities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Linq;

namespace Csrs.Modeler.Utilities
{
    class UtilityModeling
    {
        /// <summary>
        /// Linear tolerance used for every point and length comparison here. Two points closer than
        /// 0.001 count as the same point.
        /// </summary>
        static double m_LinearTolerance = 0.001;
        /// <summary>
        /// Length of the long rays used to find intersections. Hits farther away than 1e6 from the
        /// ray origin are never found.
        /// </summary>
        static double m_RayLengthMax = 1e6;
        /// <summary>
        /// Half-length of the short probe segments in IsPointOnCurve, and the length of a short ray
        /// in CreateRay.
        /// </summary>
        static double m_RayLengthMin = 0.5;

        // Angular tolerance is in degrees.
        static double m_angularToleranceDegrees = 0.04;

        // Angular tolerance Radians
        static double m_angularToleranceRadians = m_angularToleranceDegrees * Math.PI / 180;
        #region Public Methods

        public UtilityModeling()
        {

        }

        /// <summary>
        /// Initializes the UtilityModeling.
        /// Angular tolerance in Degree is assumed to be set already.
        /// </summary>
        public static void InitUtilityAPI()
        {
            // Recomputes the radian tolerance from the degree tolerance, e.g. 0.04° gives about
            // 0.000698 rad.
            m_angularToleranceRadians = m_angularToleranceDegrees * Math.PI / 180;

        }

        /// <summary>
        /// Get the Angular tolerance of the internal method
        /// </summary>
        /// <returns></returns>
        public static double GetAngularToleranceInRadians()
        {
            return m_angularToleranceRadians;
        }

        /// <summary>
        /// Get the Linear tolerance of the internal method.
        /// </summary>
        /// <returns></returns>
        public static double GetLinearTolerance()
        {
            return m_LinearTolerance;
        }

        /// <summary>
        /// Compares the angles in Radians whether they are equal considerng the internal angular tolerance.
        /// </summary>
        /// <param name="angle1">First angle in Radians</param>
        /// <param name="angle2">Second angle in Radians</param>
        /// <returns>Returns true when angle diff is less than angular tolerance, else false</returns>
        public static bool AreAnglesInRadiansEqual(double angle1, double angle2)
        {
            // The boundary is inclusive, so a difference exactly equal to the tolerance still
            // counts as equal.
            if (Math.Abs(angle1 - angle2) <= m_angularToleranceRadians)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the angles in degrees whether they are equal considerng the internal angular tolerance.
        /// </summary>
        /// <param name="angle1">First angle in degree</param>
        /// <param name="angle2">Second angle in degree</param>
        /// <returns>Returns true when the angles are equal within taolerance, otherwise false.</returns>
        public static bool AreAnglesInDegreesEqual(double angle1, double angle2)
        {
            // Same inclusive comparison as the radian version, but against the degree tolerance.
            if (Math.Abs(angle1 - angle2) <= m_angularToleranceDegrees)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Computes the Anticlockwise angle between the given vectors.
        /// The angle is in radians. 
        /// </summary>
        /// <param name="vec1">First vector start at origin</param>
        /// <param name="vec2">Second vector start at origin</param>
        /// <param name="plane">View plane</param>
        /// <returns>Angle in Radians</returns>
        public static double FindAnticlockwiseAngleBetweenVectorsInRadians(Vector3D vec1, Vector3D vec2, EPlaneType plane)
        {
            // -1 is returned as a "no angle" marker. Callers that compare angles must not take it
            // for a real value.
            if (vec1 == null || vec2 == null)
            {
                return -1;
            }
            // Both vectors are normalized here. Callers that pass their own vectors get them back
            // at unit length.
            vec1.Normalize();
            vec2.Normalize();
            double angle = 0;
            double val = vec1.X * vec2.X + vec1.Y * vec2.Y + vec1.Z * vec2.Z;
            // Rounding can push the dot product of unit vectors just past ±1, which would make
            // Acos return NaN. A value such as 1.0000003 is truncated to 1, and -1.0000003 to -1.
            // Values beyond 1 by more than 1e-6 are left as they are.
            if (Math.Abs(val) > 1 && Math.Abs(val) - 1 < 1e-6)
            {
                val = (int)val;
            }

            // A zero-length vector leaves the angle at 0 instead of dividing by zero.
            if ((vec1.Length * vec2.Length) != 0)
                angle = Math.Acos(val / (vec1.Length * vec2.Length));

            Vector3D cross = Vector3D.Cross(vec1, vec2);
            // Acos alone gives 0..π. The sign of the cross product decides whether the angle is
            // reflected to 2π - angle, which gives a 0..2π anticlockwise angle. Example: vec1 =
            // (1,0,0) and vec2 = (0,-1,0) in XY gives cross.Z = -1, so π/2 becomes 3π/2.
            switch (plane)
            {
                case EPlaneType.XY:
                    if (cross.Z < 0)
                        angle = (Math.PI * 2) - angle;
                    break;
                case EPlaneType.YZ:
                    // In YZ the reflection happens when cross.X is positive, the opposite sign
                    // test to XY.
                    if (cross.X > 0)
                        angle = (Math.PI * 2) - angle;
                    break;
                // ZX and any other plane get no reflection, so the result stays in 0..π.
                case EPlaneType.ZX:
                    break;
                default:
                    break;
            }
            return angle;
        }

        /// <summary>
        /// Computes the Anticlockwise angle between the given vectors.
        /// The angle is in degrees. 
        /// </summary>
        /// <param name="vec1">First vector start at origin</param>
        /// <param name="vec2">Second vector start at origin</param>
        /// <param name="plane">View plane</param>
        /// <returns>Angle in Degrees</returns>
        public static double FindAnticlockwiseAngleBetweenVectorsInDegree(Vector3D vec1, Vector3D vec2, EPlaneType plane)
        {
            // A null vector gives -1 rad, which converts to about -57.3 degrees.
            double radians = FindAnticlockwiseAngleBetweenVectorsInRadians(vec1, vec2, plane);
            return radians * 180 / Math.PI;
        }

        /// <summary>
        /// Computes the included angle between the given vectors.
        /// The angle is in radians.
        /// </summary>
        /// <param name="vec1">First vector start at origin</param>
        /// <param name="vec2">Second vector start at origin</param>
        /// <param name="plane">View plane</param>
        /// <returns>Angle in Radians</returns>
        public static double FindIncludedAngleBetweenVectorsInRadians(Vector3D vec1, Vector3D vec2, EPlaneType plane)
        {
            // Same -1 marker for null input as the anticlockwise version.
            if (vec1 == null || vec2 == null)
            {
                return -1;
            }
            vec1.Normalize();
            vec2.Normalize();
            double angle = 0;
            double val = vec1.X * vec2.X + vec1.Y * vec2.Y + vec1.Z * vec2.Z;
            // Truncation keeps the dot product inside Acos's domain when rounding pushes it just
            // past ±1.
            if (Math.Abs(val) > 1 && Math.Abs(val) - 1 < 1e-6)
            {
                val = (int)val;
            }

            if ((vec1.Length * vec2.Length) != 0)
            {
                angle = Math.Acos(val / (vec1.Length * vec2.Length));
            }

            // The plane argument is not used. The result is always the unsigned angle in 0..π.
            return angle;
        }

        /// <summary>
        /// Computes the included angle between the given vectors.<br/>
        /// The angle is in degrees.
        /// </summary>
        /// <param name="vec1">First vector start at origin</param>
        /// <param name="vec2">Second vector start at origin</param>
        /// <param name="plane">View plane</param>
        /// <returns>Angle in Degrees</returns>
        public static double FindIncludedAngleBetweenVectorsInDegree(Vector3D vec1, Vector3D vec2, EPlaneType plane)
        {
            double radians = FindIncludedAngleBetweenVectorsInRadians(vec1, vec2, plane);
            return radians * 180 / Math.PI;
        }

        /// <summary>
        /// Test whether the two Point3D are equal.
        /// </summary>
        /// <param name="p1">Point 1</param>
        /// <param name="p2">Point 2</param>
        /// <returns>Boolean</returns>
        public static bool IsPoint3DEqual(Point3D p1, Point3D p2)
        {
            bool retVal = false;

            // A null point never equals anything, not even another null.
            if (p1 == null || p2 == null)
            {
                return retVal;
            }

            // Strict less-than, so points exactly 0.001 apart are different points.
            if (p1.DistanceTo(p2) < m_LinearTolerance)
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Compares the given two numbers whether they are equal considering internal linear tolerance 
        /// </summary>
        /// <param name="d1">First number</param>
        /// <param name="d2">Second number</param>
        /// <returns>Boolean</returns>
        public static bool AreEqual(double d1, double d2)
        {
            // Strict comparison against 0.001. It is also used for areas and coordinates, not only
            // lengths.
            if (Math.Abs(d1 - d2) < m_LinearTolerance)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Comapres the two numbers considering the internal linear tolerance.
        /// </summary>
        /// <param name="d1">First number</param>
        /// <param name="d2">Second number</param>
        /// <returns>Integer value</returns>
        public static int Compare(double d1, double d2)
        {
            // Callers here read -1 as d1 less than d2 and 1 as greater. Values within tolerance
            // are not treated as either.
            return Utility.Compare(m_LinearTolerance, d1, d2);
        }

        /// <summary>
        /// Tests whether a point lies on a curve, using short probe segments through the point
        /// instead of a distance query.
        /// </summary>
        public static bool IsPointOnCurve(ICurve curve, Point3D testPoint)
        {
            bool isOnCurve = false;

            // Endpoints are checked first, so a point at either end counts as on the curve without
            // any intersection work.
            if (IsPoint3DEqual(curve.StartPoint, testPoint) || IsPoint3DEqual(curve.EndPoint, testPoint))
            {
                return true;
            }

            // The first probe is a segment of length 1 (±0.5) along Y through the point. The point
            // is on the curve if the curve crosses the probe at the point itself, within
            // tolerance.
            Point3D point1 = testPoint.Clone() as Point3D;
            Point3D point2 = testPoint.Clone() as Point3D;
            point1.Y -= m_RayLengthMin;
            point2.Y += m_RayLengthMin;
            Line line = new Line(point1, point2);
            // Each part of a composite curve is tried on its own first. If none matches, the whole
            // composite is still intersected with the probe below.
            if (curve is CompositeCurve)
            {
                var curveList = (curve as CompositeCurve).CurveList;
                foreach (var c in curveList)
                {
                    if (IsPointOnCurve(c, testPoint))
                    {
                        return true;
                    }
                }
            }

            var intersectionPoints = Curve.Intersection(curve, line);
            foreach (var point in intersectionPoints)
            {
                if (IsPoint3DEqual(testPoint, point))
                {
                    isOnCurve = true;
                    break;
                }
            }

            // A curve running along Y may not cross the Y probe at a single point, so a second
            // probe along Z is tried. Only Y and Z probes are used, which suits curves lying in
            // the YZ plane.
            if (!isOnCurve)
            {
                point1 = testPoint.Clone() as Point3D;
                point2 = testPoint.Clone() as Point3D;
                point1.Z -= m_RayLengthMin;
                point2.Z += m_RayLengthMin;
                line = new Line(point1, point2);
                var intPoints = Curve.Intersection(curve, line);
                foreach (var point in intPoints)
                {
                    if (IsPoint3DEqual(testPoint, point))
                    {
                        isOnCurve = true;
                        break;
                    }
                }
            }

            return isOnCurve;
        }

        /// <summary>
        /// Returns true as soon as any curve holds the point. An empty list gives false.
        /// </summary>
        public static bool IsPointOnCurve(List<ICurve> curveList, Point3D testPoint)
        {
            bool isOnCurve = false;
            foreach (var curve in curveList)
            {
                if (IsPointOnCurve(curve, testPoint))
                {
                    isOnCurve = true;
                    break;
                }
            }
            return isOnCurve;
        }

        /// <summary>
        /// Collects the curves from the given list which start or end at the given point.
        /// </summary>
        public static void GetCurvesEndingAtPoint(Point3D point, List<ICurve> curvesList, out List<ICurve> curvesEndingAtPoint)
        {
            // Invalid input leaves the result null. Otherwise the result is a list, which may be
            // empty.
            curvesEndingAtPoint = null;

            if (point == null || curvesList == null || curvesList.Count == 0)
            {
                return;
            }

            curvesEndingAtPoint = new List<ICurve>();

            foreach (var curve in curvesList)
            {
                // A curve matches only through its endpoints. A point in the middle of a curve
                // does not count.
                if (IsPoint3DEqual(curve.StartPoint, point) || IsPoint3DEqual(curve.EndPoint, point))
                {
                    curvesEndingAtPoint.Add(curve);
                }
            }

            return;
        }

        /// <summary>
        /// Any intersection point at all counts, including a touch at an endpoint.
        /// </summary>
        public static bool IsCurveIntersecting(ICurve testCurve, List<ICurve> curveList)
        {
            bool isIntersecting = false;

            foreach (var curve in curveList)
            {
                var intPoints = Curve.Intersection(curve, testCurve);
                if (intPoints.Length != 0)
                {
                    isIntersecting = true;
                    break;
                }
            }

            return isIntersecting;
        }

        /// <summary>
        /// Tests whether a line shares a stretch of length with any line in the list. Non-line
        /// curves are skipped.
        /// </summary>
        public static bool IsLineOverLapping(Line testLine, List<ICurve> curveList, EPlaneType plane)
        {
            bool retVal = false;

            // XY input is rotated into YZ (X becomes Y, Y becomes Z), so the Y/Z comparisons below
            // work for both planes.
            if (plane == EPlaneType.XY)
            {
                testLine = GetYZLine(testLine);
            }

            foreach (var curve in curveList)
            {
                if (IsLine(curve))
                {
                    Line line = curve as Line;

                    if (plane == EPlaneType.XY)
                    {
                        line = GetYZLine(line);
                    }

                    // Overlap is only possible between collinear lines, so other lines are skipped
                    // before any ordering work.
                    if (AreLineCollinear(testLine, line))
                    {
                        Point3D p2, p4;

                        // Find p2
                        if (AreEqual(testLine.StartPoint.Y, testLine.EndPoint.Y))
                        {
                            // p2 and p1 are the lower ends of the listed line and the test line.
                            // p4 and p3 are their upper ends.
                            p2 = Compare(line.StartPoint.Z, line.EndPoint.Z) == -1 ? line.StartPoint : line.EndPoint;
                        }
                        else
                        {
                            p2 = Compare(line.StartPoint.Y, line.EndPoint.Y) == -1 ? line.StartPoint : line.EndPoint;
                        }

                        // Find p4
                        if (AreEqual(testLine.StartPoint.Y, testLine.EndPoint.Y))
                        {
                            p4 = Compare(line.StartPoint.Z, line.EndPoint.Z) == -1 ? line.EndPoint : line.StartPoint;
                        }
                        else
                        {
                            p4 = Compare(line.StartPoint.Y, line.EndPoint.Y) == -1 ? line.EndPoint : line.StartPoint;
                        }

                        Point3D p1, p3;

                        // Find p1
                        if (AreEqual(testLine.StartPoint.Y, testLine.EndPoint.Y))
                        {
                            p1 = Compare(testLine.StartPoint.Z, testLine.EndPoint.Z) == -1 ? testLine.StartPoint : testLine.EndPoint;
                        }
                        else
                        {
                            p1 = Compare(testLine.StartPoint.Y, testLine.EndPoint.Y) == -1 ? testLine.StartPoint : testLine.EndPoint;
                        }

                        // Find p3
                        if (AreEqual(testLine.StartPoint.Y, testLine.EndPoint.Y))
                        {
                            p3 = Compare(testLine.StartPoint.Z, testLine.EndPoint.Z) == -1 ? testLine.EndPoint : testLine.StartPoint;
                        }
                        else
                        {
                            p3 = Compare(testLine.StartPoint.Y, testLine.EndPoint.Y) == -1 ? testLine.EndPoint : testLine.StartPoint;
                        }

                        // Identical spans count as overlapping, whichever way each line runs.
                        if (IsPoint3DEqual(p1, p2) && IsPoint3DEqual(p3, p4))
                        {
                            retVal = true;
                            break;
                        }

                        // The spans overlap when each starts strictly before the other ends. Lines
                        // that only touch end to end give Compare 0 and are not overlapping.
                        if (AreEqual(p1.Y, p3.Y))
                        {
                            if ((Compare(p3.Z, p2.Z) == 1) && (Compare(p1.Z, p4.Z) == -1))
                            {
                                retVal = true;
                                break;
                            }
                        }
                        else if ((Compare(p3.Y, p2.Y) == 1) && (Compare(p1.Y, p4.Y) == -1))
                        {
                            retVal = true;
                            break;
                        }
                    }
                }

            }
            return retVal;
        }

        /// <summary>
        /// Both end points of line2 must lie on line1's infinite line. The triangle area is
        /// compared against the linear tolerance, so a very long line allows only a tiny sideways
        /// offset.
        /// </summary>
        public static bool AreLineCollinear(Line line1, Line line2)
        {
            bool retVal = false;
            Point3D p1, p2, p3;
            p1 = line1.StartPoint;
            p2 = line1.EndPoint;
            p3 = line2.StartPoint;
            double area1 = Triangle.Area(p1, p2, p3);
            p3 = line2.EndPoint;
            double area2 = Triangle.Area(p1, p2, p3);
            // A zero-length line1 gives zero areas for any line2, so it counts as collinear with
            // everything.
            if (AreEqual(area1, 0) && AreEqual(area2, 0))
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Start matches start and end matches end, so the same arc with reversed direction does
        /// not match. The centres are passed in separately rather than taken from the arcs.
        /// </summary>
        public static bool AreArcsOverlapping(Arc arc1, Point3D center1, Arc arc2, Point3D center2)
        {
            return IsPoint3DEqual(arc1.StartPoint, arc2.StartPoint) && IsPoint3DEqual(arc1.EndPoint, arc2.EndPoint) && IsPoint3DEqual(center1, center2) && AreEqual(arc1.Radius, arc2.Radius);
        }

        public static bool IsLine(ICurve curve)
        {
            return curve is Line;
        }

        /// <summary>
        /// Collects distinct endpoints in order of first appearance. Points within tolerance of one
        /// already listed are merged. The cost is quadratic in the number of curves.
        /// </summary>
        public static List<Point3D> ExtractVertices(List<ICurve> curveList)
        {
            List<Point3D> vertexList = new List<Point3D>();
            if (curveList == null)
            {
                return vertexList;
            }
            foreach (var curve in curveList)
            {
                bool isFoundStartPoint = false;
                bool isFoundEndPoint = false;
                foreach (var point in vertexList)
                {
                    if (IsPoint3DEqual(curve.StartPoint, point))
                    {
                        isFoundStartPoint = true;
                    }
                    if (IsPoint3DEqual(curve.EndPoint, point))
                    {
                        isFoundEndPoint = true;
                    }
                }
                if (!isFoundStartPoint)
                {
                    vertexList.Add(curve.StartPoint);
                }
                if (!isFoundEndPoint)
                {
                    vertexList.Add(curve.EndPoint);
                }
            }

            return vertexList;
        }

        /// <summary>
        /// Finds the intersecting curves of given curve out of the provided list. 
        /// Also points of intersection are obtained in intersectingPoints parameter. 
        /// </summary>
        /// <param name="inputCurve">Curve</param>
        /// <param name="curvesList">List of curves to test</param>
        /// <param name="intersectingPoints">Points of intersection</param>
        /// <returns>List of intersecting curves</returns>
        public static List<ICurve> GetAllIntersectingCurves(ICurve inputCurve, List<ICurve> curvesList, out List<Point3D> intersectingPoints)
        {
            // Returns null and null points both for invalid input and when nothing intersects,
            // never an empty list.
            intersectingPoints = null;
            if (inputCurve == null || curvesList == null || curvesList.Count == 0)
            {
                return null;
            }

            List<ICurve> intersectingCurves = new List<ICurve>();
            intersectingPoints = new List<Point3D>();
            foreach (var curve in curvesList)
            {
                var intPoints = Curve.Intersection(inputCurve, curve);
                if (intPoints.Length > 0)
                {
                    intersectingCurves.Add(curve);
                    // Points from all curves go into one flat list, so a point cannot be traced
                    // back to its curve, and a shared point may appear twice.
                    intersectingPoints.AddRange(intPoints.ToList());
                }
            }

            if (intersectingCurves.Count == 0)
            {
                intersectingPoints = null;
                return null;
            }
            return intersectingCurves;
        }

        /// <summary>
        /// Makes a ray of infinity length from a given point and finds it's intersecting curve from the given 
        /// curves list. 
        /// Also the point of intersection is obtained in the parameter.
        /// </summary>
        /// <param name="inputPoint">Start point of ray</param>
        /// <param name="direction">Direction of the ray</param>
        /// <param name="curves">List of curves to be tested for intersections</param>
        /// <param name="IsNearest">The nearest or the furthest intersection to be found</param>
        /// <param name="intersectingCurve">Output curve of intersections</param>
        /// <param name="intersectingPoint">Output point of intersection</param>
        /// <returns>Returns true if any curve intersection is found successfully, otherwise false.</returns>
        public static bool GetIntersectingCurve(Point3D inputPoint, Vector3D direction, List<ICurve> curves,
            bool IsNearest, out ICurve intersectingCurve, out Point3D intersectingPoint)
        {
            intersectingCurve = null;
            intersectingPoint = null;

            // An empty curve list is allowed and simply finds nothing.
            if (inputPoint == null || direction == null || curves == null)
            {
                return false;
            }
            // The names are reversed: startPt is moved to the far end, and endPt stays at the
            // input point. The ray therefore runs from the input point for 1e6 along the
            // direction, and distances are measured from the input point.
            Point3D startPt = new Point3D(inputPoint.X, inputPoint.Y, inputPoint.Z);

            // The caller's direction vector is normalized in place before it is scaled.
            direction.Normalize();

            direction *= m_RayLengthMax;

            Point3D endPt = new Point3D(startPt.X, startPt.Y, startPt.Z);
            startPt.TransformBy(new Translation(direction));

            Line ray = new Line(endPt, startPt);

            // The nearest search starts at the ray length, and the furthest search starts at 0. A
            // hit exactly at the input point can win the nearest search but never the furthest
            // one.
            double maxDistance = m_RayLengthMax;
            double minDistance = 0.0;

            foreach (var cur in curves)
            {
                // Intersection uses the linear tolerance. One curve may give several hits, and
                // each hit is tested on its own.
                Point3D[] intPts = Curve.Intersection(ray, cur, m_LinearTolerance);

                if (intPts != null && intPts.Length > 0)
                {
                    for (int i = 0; i < intPts.Length; i++)
                    {
                        double distance = Point3D.Distance(endPt, intPts[i]);

                        if (IsNearest)
                        {
                            if (distance < maxDistance)
                            {
                                intersectingCurve = cur;
                                maxDistance = distance;
                                // A copy is stored, so later changes to the intersection array do
                                // not affect the result.
                                intersectingPoint = new Point3D(intPts[i].X, intPts[i].Y, intPts[i].Z);
                            }
                        }
                        else
                        {
                            if (distance > minDistance)
                            {
                                intersectingCurve = cur;
                                minDistance = distance;
                                intersectingPoint = new Point3D(intPts[i].X, intPts[i].Y, intPts[i].Z);
                            }
                        }
                    }
                }
            }

            if (intersectingCurve != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Find all the curves in the given curves from the provided list which is having the input point on 
        /// their respective curves either on their start or end or anywhere on the curve.
        /// </summary>
        /// <param name="inputPoint">Point to test</param>
        /// <param name="curvesList">List of curves</param>
        /// <returns>List of curves containing the point.</returns>
        public static List<ICurve> GetCurvesContainigPoint(Point3D inputPoint, List<ICurve> curvesList)
        {
            // A null list throws here. Points anywhere on a curve match, not only endpoints.
            List<ICurve> curvesList1 = new List<ICurve>();

            foreach (var curve in curvesList)
            {
                if (IsPointOnCurve(curve, inputPoint))
                {
                    curvesList1.Add(curve);
                }
            }

            return curvesList1;
        }

        /// <summary>
        /// Get the closest curve to the input point.
        /// </summary>
        /// <param name="curveList">List of curves</param>
        /// <param name="inputPoint">Point to test</param>
        /// <param name="closestCurve">Out closest curve</param>
        /// <param name="projectedPoint">Out projected point of input point on to the closest curve</param>
        /// <returns>Returns true if the closest curve is found successfully, otherwise false.</returns>
        public static bool GetClosestCurveToPoint(List<ICurve> curveList, Point3D inputPoint, out ICurve closestCurve, out Point3D projectedPoint)
        {
            closestCurve = null;
            projectedPoint = null;

            if (curveList == null || inputPoint == null)
            {
                return false;
            }

            // Curves farther than 1e9 from the point are never chosen.
            double minDist = 1000000000;

            foreach (var curve in curveList)
            {
                double param = 0;
                // Curves whose closest-point query fails are skipped, not treated as far away.
                if (curve.ClosestPointTo(inputPoint, out param))
                {
                    Point3D point = curve.PointAt(param);
                    double dist = Point3D.Distance(point, inputPoint);
                    if (dist < minDist)
                    {
                        minDist = dist;
                        closestCurve = curve;
                        projectedPoint = point;
                    }
                }
            }

            if (closestCurve != null && projectedPoint != null)
            {
                return true;
            }

            return false;
        }

        #endregion Public Methods

        #region Private

        /// <summary>
        /// This function gets the next curve in the anticlockwise direction starting from the given point. 
        /// This also projects the end point of the current curve with respect to the given point into the global Y-Z plane and 
        /// gets the anti clockwise angle of alll the projectd curves lines with respect to global Y. 
        /// Then A curve of the maximum angle found.
        /// </summary>
        /// <param name="inputPoint">Point to get the next curve</param>
        /// <param name="currentCurve">Current curve</param>
        /// <param name="allCurves">List to test</param>
        /// <param name="isInnerBoundaryIdentification">Whether inner boundary of the curve is required</param>
        /// <param name="nextCurve">Output next curve</param>
        /// <param name="headPoint">Output head point of the next curve ( end point of the next curve which is not the same as input point</param>
        /// <param name="lessThanAngleInRadians">Curves having an angle less than this will be considered for next curve</param>
        private static void GetNextCurveInACWDirection(Point3D inputPoint, ICurve currentCurve,
            List<ICurve> allCurves, bool isInnerBoundaryIdentification, out ICurve nextCurve, out Point3D headPoint, double lessThanAngleInRadians = Math.PI * 2)
        {
            // Picks, among the curves meeting at inputPoint, the one to follow after currentCurve.
            // It measures the YZ anticlockwise angle from each candidate to the current curve.
            // Inner walks take the smallest angle; outer walks take the largest angle not above
            // the limit.
            nextCurve = null;
            headPoint = null;
            if (inputPoint == null || currentCurve == null || allCurves == null || allCurves.Count == 0)
            {
                return;
            }

            List<ICurve> intersectingCurves;
            GetCurvesEndingAtPoint(inputPoint, allCurves, out intersectingCurves);

            if (intersectingCurves == null || intersectingCurves.Count == 0)
            {
                return;
            }

            // The curve the walk arrived on is excluded, so the walk never turns straight back
            // along it.
            intersectingCurves.Remove(currentCurve);

            // With a single candidate no angle is needed, and the limit is not applied either.
            if (intersectingCurves.Count == 1)
            {
                nextCurve = intersectingCurves[0];
                headPoint = IsPoint3DEqual(inputPoint, intersectingCurves[0].StartPoint) ? intersectingCurves[0].EndPoint : intersectingCurves[0].StartPoint;
                return;
            }

            // The current curve's direction is taken as the chord from inputPoint to its far end.
            // Arcs are compared by their chord, not their tangent.
            Point3D currentHeadPoint = IsPoint3DEqual(inputPoint, currentCurve.StartPoint) ? currentCurve.EndPoint : currentCurve.StartPoint;
            Vector3D currentVector = new Vector3D(inputPoint, currentHeadPoint);

            double minAngle = Math.PI * 2;
            double maxAngle = 0;
            foreach (var curve in intersectingCurves)
            {
                Point3D endPoint = IsPoint3DEqual(inputPoint, curve.StartPoint) ? curve.EndPoint : curve.StartPoint;
                double diff = FindAnticlockwiseAngleBetweenVectorsInRadians(new Vector3D(inputPoint, endPoint),
                        currentVector, EPlaneType.YZ);

                // A candidate exactly at 0 rad never wins the outer walk, because maxAngle starts
                // at 0 and the test is strict.
                if (isInnerBoundaryIdentification)
                {
                    if (diff < minAngle)
                    {
                        minAngle = diff;
                        nextCurve = curve;
                        headPoint = endPoint;
                    }
                }
                else
                {
                    if (diff > maxAngle && diff <= lessThanAngleInRadians)
                    {
                        maxAngle = diff;
                        nextCurve = curve;
                        headPoint = endPoint;
                    }
                }
            }
        }

        /// <summary>
        /// Maps an XY line into YZ: (x, y, z) becomes (0, x, y). For example, (3,4,7) becomes
        /// (0,3,4). The input line is cloned, so it is not changed.
        /// </summary>
        private static Line GetYZLine(Line xyLine)
        {
            Line retVal = xyLine.Clone() as Line;
            retVal.StartPoint.Z = retVal.StartPoint.Y;
            retVal.StartPoint.Y = retVal.StartPoint.X;
            retVal.StartPoint.X = 0;
            retVal.EndPoint.Z = retVal.EndPoint.Y;
            retVal.EndPoint.Y = retVal.EndPoint.X;
            retVal.EndPoint.X = 0;
            return retVal;
        }

        /// <summary>
        /// This function identifies the inner most boundary which contains the input point.
        /// This function first identifies a downward and upward ray (Maximum length) from input point and finds the nearest intersecting curve from input 
        /// point on that respective ray. From the downward ray intersecting curve, the head point (End point except the input point) is obtained from which 
        /// the next curve in anticlockwise direction is found untill the input point is not met.
        /// </summary>
        /// <param name="inputPoint">Point for which boundary to be found</param>
        /// <param name="boundaryList">Out boundary containing the input points</param>
        /// <returns>Returns true if the boundary is found successfully, otherwise false.</returns>
        public static bool GetEnclosingBoundary(Point3D inputPoint, List<ICurve> allCurves, out List<ICurve> boundaryList)
        {
            boundaryList = null;
            if (inputPoint == null || allCurves == null || allCurves.Count == 0)
            {
                return false;
            }

            ICurve intCurveDown, intCurveUp;
            Point3D intPointDown, intPointUp;

            // Both rays must hit something. If the point has nothing both below and above it in Y,
            // it cannot be enclosed.
            bool isIntersectingCurveFound = GetIntersectingCurve(inputPoint, new Vector3D(0, -1, 0), allCurves, true, out intCurveDown, out intPointDown);

            bool isIntersectingCurveUpFound = GetIntersectingCurve(inputPoint, new Vector3D(0, 1, 0), allCurves, true, out intCurveUp, out intPointUp);

            if (!isIntersectingCurveFound || !isIntersectingCurveUpFound)
            {
                return false;
            }

            Point3D fixedPoint = null, headPoint = null;

            // If the first curve's ends are at the same Z, they are ordered by Y. Otherwise they
            // are ordered by Z. The walk starts from the higher end and ends when it comes back to
            // the lower end.
            if (Math.Abs(intCurveDown.StartPoint.Z - intCurveDown.EndPoint.Z) < m_LinearTolerance)
            {
                fixedPoint = intCurveDown.StartPoint.Y > intCurveDown.EndPoint.Y ? intCurveDown.StartPoint : intCurveDown.EndPoint;
                headPoint = intCurveDown.StartPoint.Y < intCurveDown.EndPoint.Y ? intCurveDown.StartPoint : intCurveDown.EndPoint;
            }
            else
            {
                fixedPoint = intCurveDown.StartPoint.Z > intCurveDown.EndPoint.Z ? intCurveDown.StartPoint : intCurveDown.EndPoint;

                headPoint = intCurveDown.StartPoint.Z < intCurveDown.EndPoint.Z ? intCurveDown.StartPoint : intCurveDown.EndPoint;
            }

            boundaryList = new List<ICurve>();
            boundaryList.Add(intCurveDown);

            ICurve nextCurve = null;
            ICurve currentCurve = intCurveDown;
            Point3D nextHeadPoint = fixedPoint;

            currentCurve = intCurveDown;
            Point3D boundaryInputPt = nextHeadPoint;

            // The walk stops with true when a step arrives at headPoint. It stops with false when
            // no next curve exists. The list then holds a partial boundary.
            while (currentCurve != null)
            {
                GetNextCurveInACWDirection(boundaryInputPt, currentCurve,
                    allCurves, true, out nextCurve, out nextHeadPoint);

                if (nextCurve != null)
                {
                    boundaryList.Add(nextCurve);
                    boundaryInputPt = nextHeadPoint;
                }

                currentCurve = nextCurve;

                if (IsPoint3DEqual(nextHeadPoint, headPoint))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This function identifies the outer most boundary of the given curves.
        /// Free edges are removed first; then a downward ray (or an upward one when nothing is hit) is cast from the centre of the 
        /// bounding box and the furthest intersecting curve is taken. From its head point the next curve in anticlockwise direction 
        /// is found untill the starting curve is met again.
        /// </summary>
        /// <param name="selectedCurves">Curves from which the boundary is to be found</param>
        /// <param name="boundaryList">Out outer most boundary</param>
        /// <returns>Returns true if the boundary is found successfully, otherwise false.</returns>
        public static bool GetOuterMostBoundary(List<ICurve> selectedCurves, out List<ICurve> boundaryList)
        {
            boundaryList = null;

            if (selectedCurves == null || selectedCurves.Count == 0)
            {
                return false;
            }

            // Free edges are removed from the caller's own list, so selectedCurves comes back
            // without its dangling curves.
            foreach (var item in GetFreeEdges(selectedCurves))
            {
                selectedCurves.Remove(item);
            }

            if (selectedCurves != null && selectedCurves.Count == 0)
            {
                return false;
            }

            List<Point3D> pointsList = GetPointsFromAllCurves(selectedCurves);
            Point3D boxMin = null;
            Point3D boxMax = null;

            Point3D insertPt = null;

            // If the library bounding box gives nothing, the box is computed by hand from the same
            // sample points.
            Utility.BoundingBox(pointsList, out boxMin, out boxMax);

            if (boxMax == null || boxMin == null)
            {
                ComputeBoundingBox(pointsList, out boxMin, out boxMax);
            }

            // The ray origin is the centre of the box around the sample points.
            insertPt = new Point3D((boxMin.X + boxMax.X) / 2.0, (boxMin.Y + boxMax.Y) / 2.0, (boxMin.Z + boxMax.Z) / 2.0);

            ICurve intCurveDown;
            Point3D intPointDown;

            // The furthest hit below the centre is taken, so the first curve lies on the outside
            // of the set.
            bool isIntersectingCurveFound = GetIntersectingCurve(insertPt, new Vector3D(0, -1, 0), selectedCurves, false, out intCurveDown, out intPointDown);

            Point3D fixedPoint = null, headPoint = null;

            // If nothing lies below the centre, an upward ray is tried. In that case, for ends at
            // different Z, the lower end becomes the start, the reverse of the downward case.
            if (intCurveDown == null || isIntersectingCurveFound == false)
            {
                isIntersectingCurveFound = GetIntersectingCurve(insertPt, new Vector3D(0, 1, 0), selectedCurves, false, out intCurveDown, out intPointDown);

                if (!isIntersectingCurveFound)
                {
                    return false;
                }

                if (Math.Abs(intCurveDown.StartPoint.Z - intCurveDown.EndPoint.Z) < m_LinearTolerance)
                {
                    fixedPoint = intCurveDown.StartPoint.Y > intCurveDown.EndPoint.Y ? intCurveDown.StartPoint : intCurveDown.EndPoint;
                    headPoint = intCurveDown.StartPoint.Y < intCurveDown.EndPoint.Y ? intCurveDown.StartPoint : intCurveDown.EndPoint;
                }
                else
                {
                    fixedPoint = intCurveDown.StartPoint.Z < intCurveDown.EndPoint.Z ? intCurveDown.StartPoint : intCurveDown.EndPoint;

                    headPoint = intCurveDown.StartPoint.Z > intCurveDown.EndPoint.Z ? intCurveDown.StartPoint : intCurveDown.EndPoint;
                }
            }
            else
            {
                if (Math.Abs(intCurveDown.StartPoint.Z - intCurveDown.EndPoint.Z) < m_LinearTolerance)
                {
                    // For the downward ray with both ends at the same Z, the walk starts from the
                    // lower Y end. This is the opposite choice from GetEnclosingBoundary.
                    fixedPoint = intCurveDown.StartPoint.Y < intCurveDown.EndPoint.Y ? intCurveDown.StartPoint : intCurveDown.EndPoint;

                    headPoint = intCurveDown.StartPoint.Y > intCurveDown.EndPoint.Y ? intCurveDown.StartPoint : intCurveDown.EndPoint;
                }
                else
                {
                    fixedPoint = intCurveDown.StartPoint.Z > intCurveDown.EndPoint.Z ? intCurveDown.StartPoint : intCurveDown.EndPoint;

                    headPoint = intCurveDown.StartPoint.Z < intCurveDown.EndPoint.Z ? intCurveDown.StartPoint : intCurveDown.EndPoint;
                }
            }

            boundaryList = new List<ICurve>();
            boundaryList.Add(intCurveDown);

            ICurve nextCurve = null;
            ICurve currentCurve = intCurveDown;
            Point3D nextHeadPoint = fixedPoint;

            currentCurve = intCurveDown;
            Point3D boundaryInputPt = nextHeadPoint;

            while (currentCurve != null)
            {
                GetNextCurveInACWDirection(boundaryInputPt, currentCurve,
                    selectedCurves, false, out nextCurve, out nextHeadPoint);

                if (nextCurve != null)
                {
                    // A curve can be reached twice during the outer walk. Contains keeps it in the
                    // boundary only once.
                    if (!boundaryList.Contains(nextCurve))
                        boundaryList.Add(nextCurve);
                    boundaryInputPt = nextHeadPoint;
                }

                currentCurve = nextCurve;

                // Unlike the enclosing walk, this one returns true even if it stops without
                // reaching headPoint.
                if (IsPoint3DEqual(nextHeadPoint, headPoint))
                {
                    break;
                }
            }

            // Curves the walk took that still dangle from the collected boundary are dropped at
            // the end.
            foreach (var item in GetFreeEdges(boundaryList))
            {
                boundaryList.Remove(item);
            }

            return true;
        }

        /// <summary>
        /// Separates free edges from the given set of curves
        /// </summary>
        /// <param name="curveList"></param>
        public static List<ICurve> GetFreeEdges(List<ICurve> curveList)
        {
            // Removes, repeatedly, every curve with an endpoint that no other curve shares, until
            // a full pass removes none. For example, a two-segment spur hanging off a loop goes in
            // two passes. The removed curves are taken out of the caller's list and returned.
            List<ICurve> edgeList = new List<ICurve>();

            if (curveList == null)
            {
                return edgeList;
            }

            bool isFree;
            do
            {
                isFree = false;
                foreach (var pt in ExtractVertices(curveList))
                {
                    var curveList1 = new List<ICurve>();

                    GetCurvesEndingAtPoint(pt, curveList, out curveList1);

                    // Only vertices shared through endpoints count. A curve whose end touches the
                    // middle of another curve is still treated as free.
                    if (curveList1.Count == 1)
                    {
                        edgeList.AddRange(curveList1);
                        isFree = true;
                    }
                }
                // Removing a curve already removed in an earlier pass has no effect, because
                // edgeList keeps every removal from all passes.
                foreach (var item in edgeList)
                {
                    curveList.Remove(item);
                }
            } while (isFree);

            return edgeList;
        }

        /// <summary>
        /// Tests whether the given point lies inside the provided boundary.
        /// A point on the boundary is not internal. In the XY plane, rays of maximum length are cast from the point 
        /// in four directions and each of them has to intersect the boundary.
        /// </summary>
        /// <param name="testPoint">Point to get internal or not</param>
        /// <param name="boundaryList">Curve list which is used to get the point either inside or outside</param>
        /// <param name="plane">View plane</param>
        /// <returns>Returns true if the point is internal, otherwise false.</returns>
        public static bool IsPointInsidePolygon(Point3D testPoint, List<ICurve> boundaryList, EPlaneType plane)
        {
            // A point on the boundary is never inside.
            if (IsPointOnPolygon(testPoint, boundaryList))
            {
                return false;
            }

            // The XY case is tested with rays along Z and Y, the YZ axes. For any other plane only
            // the on-boundary test applies, so the result is true.
            if (plane == EPlaneType.XY)
            {
                // Each of the four rays must hit the boundary at least once. The number of
                // crossings is not counted.
                if (!IsCurveIntersecting(CreateRay(testPoint, new Vector3D(0, 0, 1), true), boundaryList))
                {
                    return false;
                }

                if (!IsCurveIntersecting(CreateRay(testPoint, new Vector3D(0, 0, -1), true), boundaryList))
                {
                    return false;
                }

                if (!IsCurveIntersecting(CreateRay(testPoint, new Vector3D(0, 1, 0), true), boundaryList))
                {
                    return false;
                }

                if (!IsCurveIntersecting(CreateRay(testPoint, new Vector3D(0, -1, 0), true), boundaryList))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The caller's direction is normalized in place. The ray runs from the given point for 1e6
        /// or 0.5 units.
        /// </summary>
        public static Line CreateRay(Point3D givenPoint, Vector3D direction, bool IsMaximum)
        {
            Point3D tempPoint = givenPoint.Clone() as Point3D;

            direction.Normalize();

            direction = IsMaximum ? direction * m_RayLengthMax : direction * m_RayLengthMin;

            tempPoint.TransformBy(new Translation(direction));

            return new Line(givenPoint, tempPoint);
        }

        public static bool IsPointOnPolygon(Point3D testPoint, List<ICurve> boundaryList)
        {
           return IsPointOnCurve(boundaryList, testPoint);
        }

        /// <summary>
        /// Divides a given curves list into individual curve which represents a line after each division.
        /// </summary>
        /// <param name="curveList">List of curves to be subdivided</param>
        public static List<ICurve> GetIndividualCurvesList(List<ICurve> curveList)
        {
            if (curveList == null)
            {
                return null;
            }

            List<ICurve> retList = new List<ICurve>();
            foreach (var curve in curveList)
            {
                // A curve that cannot be split into parts is kept whole.
                var individualCurves = curve.GetIndividualCurves();
                if (individualCurves != null)
                {
                    retList.AddRange(individualCurves.ToList());
                }
                else
                {
                    retList.Add(curve);
                }
            }
            return retList;
        }

        /// <summary>
        /// This function splits all the curves those are containing the provided point on the supplied curves list.
        /// </summary>
        /// <param name="inputPoint">Input point</param>
        /// <param name="curveList">List of curves to split into pieces</param>
        private static void SplitCurvesAtIntersectionPoint(Point3D inputPoint, List<ICurve> curveList)
        {
            if (inputPoint == null || curveList == null)
            {
                return;
            }

            // The matching curves are gathered into a separate list first, so curveList can be
            // changed while they are looped over.
            List<ICurve> curvesList = GetCurvesContainigPoint(inputPoint, curveList);

            if (curvesList != null)
            {
                foreach (var curve in curvesList)
                {
                    // Curves that already end at the point need no split.
                    if (!IsPoint3DEqual(inputPoint, curve.StartPoint) && !IsPoint3DEqual(inputPoint, curve.EndPoint))
                    {
                        // Each endpoint's own parameter is found through a closest-point query,
                        // giving the start and end of the curve's parameter range.
                        double startPara, endPara, para;
                        curve.ClosestPointTo(inputPoint, out para);
                        curve.ClosestPointTo(curve.StartPoint, out startPara);
                        curve.ClosestPointTo(curve.EndPoint, out endPara);

                        ICurve tempCurve;

                        if (curve.SubCurve(startPara, para, out tempCurve))
                        {
                            curveList.Add(tempCurve);
                        }
                        if (curve.SubCurve(para, endPara, out tempCurve))
                        {
                            curveList.Add(tempCurve);
                        }
                        // The original curve is removed even if one of its sub-curves could not be
                        // made. The new pieces are added at the end of the list.
                        curveList.Remove(curve);
                    }
                }
            }
        }

        /// <summary>
        /// This is the main enclosing boundary to edit even if the curves intersect in between 
        /// This function will first split the curves those intersect with others and then it will walk through to form a loop boundary. 
        /// This will get the connecting loop which will connect the given start and end points through the boundary.
        /// </summary>
        /// <param name="topLine">Curve the walk starts from; it is not part of the result</param>
        /// <param name="startPt">Starting point of the loop</param>
        /// <param name="endPt">Ending point of the loop</param>
        /// <param name="curveList">List of curves to be used to form the loop</param>
        /// <returns>Returns a loop connecting the given start and end points.</returns>
        public static List<ICurve> FindConnectingLoopBetweenPoints(ICurve topLine, Point3D startPt, Point3D endPt, List<ICurve> curveList)
        {
            if (startPt == null || endPt == null || curveList == null)
            {
                return null;
            }
            // Works on a new flattened list, so the splits below leave the caller's list
            // unchanged.
            List<ICurve> curvesList = GetIndividualCurvesList(curveList); 

            // Splitting at both points ensures that endpoints exist there, because the walk moves
            // only between curve endpoints.
            SplitCurvesAtIntersectionPoint(startPt, curvesList);
            SplitCurvesAtIntersectionPoint(endPt, curvesList);

            List<ICurve> loopCurvesList = new List<ICurve>();

            ICurve intCurve;
            ICurve curCurve = topLine;
            // Nothing is checked for topLine, which is taken as a curve meeting startPt.
            Point3D curHeadPt = startPt, nextHeadPoint = startPt;

            loopCurvesList.Add(topLine);

            // The loop ends only on reaching endPt. Dead ends are handled by removing curves and
            // backing up.
            while (!IsPoint3DEqual(nextHeadPoint, endPt))
            {
                // The limit of π rad allows only candidates within a half turn.
                GetNextCurveInACWDirection(curHeadPt, curCurve, curvesList, false, out intCurve, out nextHeadPoint, Math.PI);

                if (intCurve != null)
                {
                    // A dangling candidate is dropped from the working list and the same step is
                    // tried again.
                    if (IsCurveFreeEnd(intCurve, curvesList))
                    {
                        curvesList.Remove(intCurve);
                        continue;
                    }
                    else
                    {
                        loopCurvesList.Add(intCurve);
                        curHeadPt = nextHeadPoint;
                    }
                }
                else
                {
                    // At a dead end the current curve is dropped and the walk backs up one curve.
                    // Its head becomes the end of the dropped curve that is not the current head.
                    curHeadPt = IsPoint3DEqual(curHeadPt, curCurve.EndPoint) ? curCurve.StartPoint : curCurve.EndPoint;
                    curvesList.Remove(curCurve);
                    loopCurvesList.Remove(curCurve);
                    curCurve = loopCurvesList[loopCurvesList.Count - 1];
                    continue;
                }
                curCurve = intCurve;
            }

            // topLine only seeded the walk and is not part of the returned loop.
            if (loopCurvesList.Contains(topLine))
            {
                loopCurvesList.Remove(topLine);
            }
            return loopCurvesList;
        }

        /// <summary>
        /// This function finds whether the given curve is freely hanging edge or not. 
        /// A freely hanging edge is an edge which is not connected with any other curve in the list at EIther end
        /// </summary>
        /// <param name="inputCurve">Input curve to be tested</param>
        /// <param name="curveList">List of curves to test against</param>
        /// <returns>Returns true if curve is a freely hanging edge, otherwise false.</returns>
        public static bool IsCurveFreeEnd(ICurve inputCurve, List<ICurve> curveList)
        {
            // A curve counts as free if either of its endpoints lies on no other curve in the list. The
            // point may lie anywhere along a curve, not only at its ends.
            if (curveList == null)
            {
                return false;
            }
            bool isFreeEnd = true;
            foreach (var curve in curveList)
            {
                if (curve != inputCurve && IsPointOnCurve(curve, inputCurve.StartPoint))
                {
                    isFreeEnd = false;
                    break;
                }
            }

            if (isFreeEnd)
            {
                return true;
            }
            isFreeEnd = true;

            foreach (var curve in curveList)
            {
                if (curve != inputCurve && IsPointOnCurve(curve, inputCurve.EndPoint))
                {
                    isFreeEnd = false;
                    break;
                }
            }
            return isFreeEnd;
        }

        public static List<PlanarSurface> GetIntersectingSurfaces(List<PlanarSurface> surList, ICurve inputCurve)
        {
            List<PlanarSurface> intersectingSurfaces = new List<PlanarSurface>();

            foreach (var surface in surList)
            {
                // At least two crossings with the surface's edges are needed. A curve that touches
                // the edges once does not select the surface.
                if (Curve.Intersection(new CompositeCurve(surface.ExtractEdges()), inputCurve).Length > 1)
                {
                    intersectingSurfaces.Add(surface);
                }
            }
            return intersectingSurfaces;
        }

        public static List<PlanarSurface> TrimSurfaces(List<PlanarSurface> surfaceToBeSplit, CompositeCurve cuttingCurve)
        {
            List<PlanarSurface> retList = new List<PlanarSurface>();
            if (surfaceToBeSplit == null || cuttingCurve == null)
            {
                return retList;
            }
            
            // Surfaces start in the result unchanged. Only those where both trims succeed are
            // replaced by their two halves, which are appended at the end.
            retList.AddRange(surfaceToBeSplit);

            foreach (var surface in surfaceToBeSplit)
            {
                // Two clones receive the opposite trims, one keeping each side of the cut. The
                // input surfaces themselves are never trimmed.
                PlanarSurface cloneSurfaceBounded = (surface.Clone() as PlanarSurface);

                PlanarSurface cloneSurfaceComplementry = (surface.Clone() as PlanarSurface);

                if (cloneSurfaceBounded.TrimBy(cuttingCurve, true) == ssiFailureType.Success &&
                    cloneSurfaceComplementry.TrimBy(cuttingCurve, false) == ssiFailureType.Success)
                {
                    retList.Remove(surface);
                    retList.Add(cloneSurfaceBounded);
                    retList.Add(cloneSurfaceComplementry);
                }
            }
            return retList;
        }

        private static Plane GetWorkingPlane(Point3D point1, Point3D point2, Point3D point3)
        {
            if (point1 == null || point2 == null || point3 == null)
            {
                return Plane.YZ;
            }

            Vector3D vec1 = new Vector3D(point2, point1);
            Vector3D vec2 = new Vector3D(point2, point3);

            Vector3D cross = Vector3D.Cross(vec1, vec2);

            // The first non-zero component of the normal picks the plane, compared exactly, not
            // within tolerance. Collinear or null points fall back to YZ.
            if (cross.X != 0)
            {
                return Plane.YZ;
            }

            if (cross.Y != 0)
            {
                return Plane.ZX;
            }
            if (cross.Z != 0)
            {
                return Plane.XY;
            }
            return Plane.YZ;
        }

        #region Bounding Box

        /// <summary>
        /// Get all the points by sectioning all the curves into equal segments.
        /// </summary>
        /// <param name="curvesList">List of curves to break into paarts.</param>
        /// <returns></returns>
        public static List<Point3D> GetPointsFromAllCurves(List<ICurve> curvesList)
        {
            // Returns null, not an empty list, for missing or empty input.
            if (curvesList == null || curvesList.Count == 0)
            {
                return null;
            }

            List<Point3D> pointList = new List<Point3D>();

            foreach (var curve in curvesList)
            {
                if (curve is Line)
                {
                    pointList.Add(curve.StartPoint);
                    pointList.Add(curve.EndPoint);
                }
                else
                {
                    double length = curve.Length();
                    // Non-line curves give five points, at 1/5 to 5/5 of their length. The start
                    // point is not sampled, so for example a 10-unit arc gives points at lengths
                    // 2, 4, 6, 8 and 10.
                    for (int i = 1; i < 6; i++)
                    {
                        double result;
                        if (curve.GetParamFromLength((i * length / 5), out result))
                        {
                            pointList.Add(curve.PointAt(result));
                        }
                    }
                }
            }
            return pointList;
        }

        /// <summary>
        /// Compute bounding box manually
        /// </summary>
        /// <param name="pointsList"></param>
        /// <param name="boxMin"></param>
        /// <param name="boxMax"></param>
        public static void ComputeBoundingBox(List<Point3D> pointsList, out Point3D boxMin, out Point3D boxMax)
        {
            boxMin = null;
            boxMax = null;
            if (pointsList == null || pointsList.Count == 0)
            {
                return;
            }
            // tempBoxMin starts at -1e7 and rises to the largest coordinate. tempBoxMax starts at
            // 1e7 and falls to the smallest. The two are swapped into the outputs at the end.
            // Coordinates beyond ±1e7 do not move the box past that bound.
            Point3D tempBoxMin = new Point3D(-(1e7), -(1e7), -(1e7));
            Point3D tempBoxMax = new Point3D(1e7, 1e7, 1e7);

            foreach (var point in pointsList)
            {
                if (point.X > tempBoxMin.X)
                {
                    tempBoxMin.X = point.X;
                }
                if (point.X < tempBoxMax.X)
                {
                    tempBoxMax.X = point.X;
                }
                if (point.Y > tempBoxMin.Y)
                {
                    tempBoxMin.Y = point.Y;
                }
                if (point.Y < tempBoxMax.Y)
                {
                    tempBoxMax.Y = point.Y;
                }
                if (point.Z > tempBoxMin.Z)
                {
                    tempBoxMin.Z = point.Z;
                }
                if (point.Z < tempBoxMax.Z)
                {
                    tempBoxMax.Z = point.Z;
                }
            }
            // boxMax receives the largest coordinates and boxMin the smallest.
            boxMax = tempBoxMin;
            boxMin = tempBoxMax;
        }

        #endregion Bounding Box

        #endregion Private
        public static void GetUserClickedEntity(ViewportLayout viewPort, System.Drawing.Point location, Plane drawingPlane,
            out Point3D pointOnEntity, out Entity entity)
        {
            pointOnEntity = null;
            entity = null;
            if (viewPort == null)
            {
                return;
            }

            // -1 means no entity is under the cursor, and both outputs then stay null.
            int entityIndex = viewPort.GetEntityUnderMouseCursor(location);

            if (entityIndex != -1)
            {
                entity = viewPort.Entities[entityIndex];

                // The click is projected onto the drawing plane. For curves, the point is then
                // moved to the closest point on the curve, so it lies on the entity itself.
                viewPort.ScreenToWorld(location, drawingPlane, out pointOnEntity);

                if (entity is ICurve)
                {
                    ICurve curve = entity as ICurve;
                    double param = 0;
                    curve.ClosestPointTo(pointOnEntity, out param);
                    pointOnEntity = curve.PointAt(param);
                }
            }
        }
    }
}
