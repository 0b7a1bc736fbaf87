/*
 * Static geometry helpers, mostly for the YZ plane. For a fillet, GetFilletStartEndCoord orders
 * two segments by GetThetaIn360 and trims each by a distance with GetTrimPoints, which fills a
 * shared four-point outline. CalculateCenterPoint then keeps whichever arc center from
 * GetCenterPointOfAnArcYZPlane lies inside that outline. CheckColinearity combines a triangle-area
 * test with split tests. The remaining members compare points and doubles within a tolerance,
 * deep-copy objects through serialization and gzip, and set anti-aliasing on a Graphics.
 */
using devDept.Eyeshot.Entities;
using Csrs.Modeler.Geometry;
using devDept.Geometry;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Csrs.Modeler.Geometry.GeometryUtil
{
    public class GeometryManager
    {
        public GeometryManager() { }

        /// <summary>
        /// Finds the center of a circle of radius r through s and e by stepping from the chord
        /// midpoint along the chord's perpendicular by sqrt(r² − halfChord²); flip picks the side.
        /// Example: s=(0,0), e=(2,0), r=√2 gives half chord 1 and offset (0,−1), so flip=false
        /// returns (1,1) and flip=true returns (1,−1). Returns null if the chord is longer than
        /// 2|r| or if s equals e.
        /// </summary>
        public static Point2D GetCenterPointOfAnArcin2DPlane(Point2D s, Point2D e, double r, bool flip)
        {
            Point2D c = new Point2D();

            double _mx = (s.X + e.X) / 2;
            double _my = (s.Y + e.Y) / 2;

            double leg1x = _mx - s.X;
            double leg1y = _my - s.Y;
            double _leg1 = Math.Sqrt(leg1x * leg1x + leg1y * leg1y);

            // Can't have a right triangle with hypotenuse smaller than a leg.
            if (_leg1 > Math.Abs(r))
                return null;

            double _leg2 = Math.Sqrt(r * r - _leg1 * _leg1);

            // Coincident points give a zero half chord, which the scaling below would divide by.
            if (_leg1 == 0)
                return null;

            double leg2x = (leg1y * _leg2) / _leg1;
            double leg2y = (-leg1x * _leg2) / _leg1;

            double _c1x = 0;
            double _c1y = 0;

            if (!flip)
            {
                _c1x = _mx - leg2x;
                _c1y = _my - leg2y;
            }
            else
            {
                _c1x = _mx + leg2x;
                _c1y = _my + leg2y;
            }

            c.X = _c1x;
            c.Y = _c1y;

            return c;
        }
        /// <summary>
        /// Uses the same construction as the 2D method on the Y and Z coordinates, with X copied
        /// from s. Example: s=(0,0,0), e=(0,2,0), r=√2 gives offset (Y 0, Z −1), so flip=false
        /// returns (0,1,−1) and flip=true returns (0,1,1).
        /// </summary>
        public static Point3D GetCenterPointOfAnArcYZPlane(Point3D s, Point3D e, double r, bool flip)
        {
            Point3D c = new Point3D();

            double _my = (s.Y + e.Y) / 2;
            double _mz = (s.Z + e.Z) / 2;

            double leg1x = _my - s.Y;
            double leg1y = _mz - s.Z;
            double _leg1 = Math.Sqrt(leg1x * leg1x + leg1y * leg1y);

            // Can't have a right triangle with hypotenuse smaller than a leg.
            if (_leg1 > Math.Abs(r))
                return null;

            double _leg2 = Math.Sqrt(r * r - _leg1 * _leg1);

            if (_leg1 == 0)
                return null;

            double leg2y = (leg1y * _leg2) / _leg1;
            double leg2z = (-leg1x * _leg2) / _leg1;

            double _c1y = 0;
            double _c1z = 0;

            // By Default Origin is Bottom, So Center Point Clockwise Flip False
            if (!flip)
            {
                // The !flip branch adds the offset through CalCentrePointForArcWithFlip and the
                // flip branch subtracts it. This is the reverse of the sign the 2D method uses for
                // the same flip value.
                CalCentrePointForArcWithFlip(_my, _mz, leg2y, leg2z, ref _c1y, ref _c1z);
            }
            else    //Anti-Clockwise Flip True
            {
                CalCentrePointForArcWithoutFlip(_my, _mz, leg2y, leg2z, ref _c1y, ref _c1z);
            }

            c.X = s.X;
            c.Y = _c1y;
            c.Z = _c1z;

            return c;
        }

        private static void CalCentrePointForArcWithFlip(double _my, double _mz, double _leg2y, double _leg2z, ref double _c1y, ref double _c1z)
        {
            _c1y = _my + _leg2y;
            _c1z = _mz + _leg2z;
        }

        private static void CalCentrePointForArcWithoutFlip(double _my, double _mz, double _leg2y, double _leg2z, ref double _c1y, ref double _c1z)
        {
            _c1y = _my - _leg2y;
            _c1z = _mz - _leg2z;
        }

        /// <summary>
        /// This method used to calculate theta in 360
        /// </summary>
        public static double GetThetaIn360(double x1, double y1, double x2, double y2)
        {
            double _dx = x2 - x1;
            double _dy = y2 - y1;
            double _theta = 0.0;

            if (_dx == 0 && _dy == 0)
                _theta = 0;
            else if (_dx < 0 && _dy == 0)
                _theta = Math.PI;
            else if (_dx > 0 && _dy == 0)
                _theta = 0;
            else if (_dx == 0 && _dy > 0)
                _theta = Math.PI / 2;
            else if (_dx == 0 && _dy < 0)
                _theta = (Math.PI * 3) / 2;
            else if (_dx > 0 && _dy > 0)
                _theta = Math.Atan(_dy / _dx);
            else if (_dx < 0 && _dy > 0)
                _theta = Math.Atan(_dy / _dx) + Math.PI;
            else if (_dx < 0 && _dy < 0)
                _theta = Math.Atan(_dy / _dx) + Math.PI;
            else if (_dx > 0 && _dy < 0)
                _theta = Math.Atan(_dy / _dx) + 2 * Math.PI;
            else
                _theta = 0;

            return _theta;
        }
        /// <summary>
        /// This method used to calculate the radial distance for fillet
        /// </summary>
        public static double GetRadialDistForFillet(double theta1, double theta2, double radius)
        {
            double gamma = (theta1 - theta2) / 2;
            double temp = Math.Sin(gamma) / Math.Cos(gamma);
            return radius / Math.Abs(temp);
        }

        /// <summary>
        /// This method used to get 2 points to create fillet
        /// </summary>
        public static void GetFilletStartEndCoord(ICurve seg1, double theta1, ICurve seg2, double theta2, double distance, double radius, Point3D intersectionPt, out Point3D startPoint, out Point3D endPoint, out Point3D centerPoint)
        {
            startPoint = Point3D.Origin;
            endPoint = Point3D.Origin;
            List<Point2D> ptsLst = new List<Point2D>();
            theta1 = GetThetaIn360(seg1.StartPoint.Y, seg1.StartPoint.Z, seg1.EndPoint.Y, seg1.EndPoint.Z);
            theta2 = GetThetaIn360(seg2.StartPoint.Y, seg2.StartPoint.Z, seg2.EndPoint.Y, seg2.EndPoint.Z);
            if (theta2 > theta1)
            {
                startPoint = GetTrimPoints(intersectionPt, distance, seg1, ptsLst);
                endPoint = GetTrimPoints(intersectionPt, distance, seg2, ptsLst);

            }
            else
            {
                startPoint = GetTrimPoints(intersectionPt, distance, seg2, ptsLst);
                endPoint = GetTrimPoints(intersectionPt, distance, seg1, ptsLst);
            }
            centerPoint = CalculateCenterPoint(startPoint, endPoint, radius, ptsLst);
        }

        /// <summary>
        /// This is to enable Anti-Alias for Bitmap in SpaceMode
        /// </summary>
        public static void SetBitmapDisplayWithAntiAlias(Graphics _g)
        {
            _g.SmoothingMode = SmoothingMode.AntiAlias;
            _g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            _g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
        }

        /// <summary>
        /// Returns true only when both ends of the second segment lie within the area tolerance of
        /// the first segment's line in YZ and the segments touch. They touch when an endpoint
        /// splits the other segment, or when both are the same segment either way round. Collinear
        /// segments that do not overlap return false.
        /// </summary>
        public static bool CheckColinearity(Point3D p1, Point3D p2, Point3D p3, Point3D p4)
        {
            Point3D rounded1 = new Point3D(Math.Round(p1.X, 3), Math.Round(p1.Y, 3), Math.Round(p1.Z, 3));
            Point3D rounded2 = new Point3D(Math.Round(p2.X, 3), Math.Round(p2.Y, 3), Math.Round(p2.Z, 3));

            Point3D rounded3 = new Point3D(Math.Round(p3.X, 3), Math.Round(p3.Y, 3), Math.Round(p3.Z, 3));
            Point3D rounded4 = new Point3D(Math.Round(p4.X, 3), Math.Round(p4.Y, 3), Math.Round(p4.Z, 3));

            Line l1 = new Line(rounded1, rounded2);
            Line l2 = new Line(rounded3, rounded4);
            l2.Regen(0.01);
            l1.Regen(0.01);
            //Area Of Traingle
            List<Point3D> linePoints = new List<Point3D>();

            linePoints.Add(l1.StartPoint);
            linePoints.Add(l1.EndPoint);
            linePoints.Add(l2.StartPoint);
            bool firstresult = CheckColinearityUsingAreaOfTriangle(linePoints);

            List<Point3D> linePoints2 = new List<Point3D>();
            linePoints2.Add(l1.StartPoint);
            linePoints2.Add(l1.EndPoint);
            linePoints2.Add(l2.EndPoint);
            bool secondresult = CheckColinearityUsingAreaOfTriangle(linePoints2);

            ICurve ic; ICurve ic2;

            List<bool> booelSpaceSStrake = new List<bool>(4);

            // Each SplitBy call asks whether one segment's endpoint splits the other. The pieces
            // in ic and ic2 are discarded; only the bool is kept.
            booelSpaceSStrake.Add(l1.SplitBy(l2.StartPoint, out ic, out ic2));
            booelSpaceSStrake.Add(l1.SplitBy(l2.EndPoint, out ic, out ic2));
            booelSpaceSStrake.Add(l2.SplitBy(l1.StartPoint, out ic, out ic2));
            booelSpaceSStrake.Add(l2.SplitBy(l1.EndPoint, out ic, out ic2));

            if (firstresult && secondresult)
            {
                var result = booelSpaceSStrake.FindAll((p) => p == true);
                if (result.Count() > 0
                || (rounded1.Equals(rounded3) && rounded2.Equals(rounded4) || rounded1.Equals(rounded4) && rounded2.Equals(rounded3)))
                // for auto layout to prevent the creation of space area when the lines are the same, just split them in 2 parts.
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// This method used to calculate the area of traingle to find the colinearity
        /// </summary>
        private static bool CheckColinearityUsingAreaOfTriangle(List<Point3D> _linePts)
        {
            bool retVal = false;
            double s = 2.0;
            if (_linePts.Count() > 2)
            {
                double area = Math.Abs((_linePts[0].Y * (_linePts[1].Z - _linePts[2].Z)) +
                                (_linePts[1].Y * (_linePts[2].Z - _linePts[0].Z)) + (_linePts[2].Y * (_linePts[0].Z - _linePts[1].Z))) / 2;
                if (area < s)
                {
                    return true;
                }
                return retVal;
            }
            return retVal;
        }

        /// <summary>
        /// This method is used when we want to clone the entity/object that inherits the Entity, Curve, line, composite entities.
        /// These objecct type include 3D, 2D, 1D point, all line type, ModelGeo, TORNENOPoint,Stiffner,Strake,Space
        /// </summary>
        public static object ObjectDeepCopy(object _SingleObject, Type objectType)
        {
            byte[] _serializedData = (byte[])RuleCacheManager.SerializeObject(_SingleObject);
            try
            {
                //To compress memory stream
                byte[] compressedBytes;

                using (var memoryStream = new System.IO.MemoryStream())
                {
                    using (var gZipStream = new System.IO.Compression.GZipStream(memoryStream, System.IO.Compression.CompressionMode.Compress, true))
                    {
                        gZipStream.Write(_serializedData, 0, _serializedData.Length);
                        // Closing writes the gzip trailer, which must be in memoryStream before
                        // ToArray; leaveOpen true keeps memoryStream usable afterwards.
                        gZipStream.Close();
                    }

                    compressedBytes = memoryStream.ToArray();
                }

                //To deserialze object from memory stream
                byte[] temp;
                using (var memStream = new System.IO.MemoryStream(compressedBytes))
                {
                    using (var decompressionStream = new System.IO.Compression.GZipStream(memStream, System.IO.Compression.CompressionMode.Decompress, false))
                    {
                        //To get the length of byte array while decompressing the memory stream
                        byte[] sizeBytes = new byte[4];
                        // A gzip stream ends with the uncompressed size modulo 2^32 as four
                        // little-endian bytes, read here straight from the compressed data.
                        memStream.Position = memStream.Length - 4;
                        memStream.Read(sizeBytes, 0, 4);

                        memStream.Position = 0;
                        // The buffer is 100 bytes longer than the decompressed data, so its last
                        // 100 bytes stay zero when passed to deserialization.
                        temp = new byte[BitConverter.ToInt32(sizeBytes, 0) + (1 * 100)];

                        // Read is repeated until the stream ends or the buffer is full.
                        int offset = 0, read;
                        while (offset < temp.Length && (read = decompressionStream.Read(temp, offset, temp.Length - offset)) > 0)
                            offset += read;
                    }
                }
                return (object)RuleCacheManager.DeSerializeObject(temp, objectType);
            }
            catch (Exception excp)
            {
                Csrs.Common.Logger.Instance.Log(excp.Message, EnumCategory.Strake, EnumPriority.Critical);
                return null;
            }
        }
        /// <summary>
        /// Check is the given points are clockwise oriented
        /// </summary>
        internal static bool IsClockWiseInYZPlane(Point3D start, Point3D mid, Point3D end)
        {
            bool isClockWise = false;
            using (CompositeCurve compositeCurve = new CompositeCurve())
            {
                using (Line one = new Line(start, mid))
                {
                    using (Line two = new Line(mid, end))
                    {
                        using (Line three = new Line(end, start))
                        {
                            Line[] list = { one, two, three };
                            compositeCurve.CurveList.AddRange(list);
                            compositeCurve.Regen(0.01);
                            isClockWise = compositeCurve.IsOrientedClockwise(Plane.YZ);
                        }
                    }
                }
            }
            return isClockWise;
        }

        /// <summary>
        /// Tries the default-side center first and keeps it only if its Y and Z pass
        /// Utility.PointInPolygon against ptsLst; otherwise it returns the other side's center. The
        /// sign of radius is ignored.
        /// </summary>
        private static Point3D CalculateCenterPoint(Point3D s, Point3D e, double radius, List<Point2D> ptsLst)
        {
            Point3D pt = Point3D.Origin;

            //By Default Origin is Bottom, So Center Point Clockwise Flip False
            pt = GeometryManager.GetCenterPointOfAnArcYZPlane(s, e, Math.Abs(radius), false);

            if (!Utility.PointInPolygon(new Point2D(pt.Y, pt.Z), ptsLst))
            {
                // Anti-Clockwise Flip True
                pt = GeometryManager.GetCenterPointOfAnArcYZPlane(s, e, Math.Abs(radius), true);
            }

            return pt;
        }

        /// <summary>
        /// When pt equals seg's start, returns the point at parameter distance/length and records
        /// it, then the segment end. Otherwise it returns the point at parameter 1 −
        /// distance/length and records the segment start, then that point. Example: distance 2 on a
        /// length-10 segment uses parameter 0.2 or 0.8.
        /// </summary>
        private static Point3D GetTrimPoints(Point3D pt, double distance, ICurve seg, List<Point2D> ptsLst)
        {
            Point3D newPoint = Point3D.Origin;
            if (pt.Equals(seg.StartPoint))
            {
                newPoint = seg.PointAt(distance / seg.Length());
                ptsLst.Add(new Point2D(newPoint.Y, newPoint.Z));
                ptsLst.Add(new Point2D(seg.EndPoint.Y, seg.EndPoint.Z));
            }
            else
            {
                newPoint = seg.PointAt(1 - (distance / seg.Length()));
                ptsLst.Add(new Point2D(seg.StartPoint.Y, seg.StartPoint.Z));
                ptsLst.Add(new Point2D(newPoint.Y, newPoint.Z));
            }

            return newPoint;
        }

        /// <summary>
        /// Non-null points match when they are closer than 0.001; if either is null, the result
        /// comes from pt1 == pt2.
        /// </summary>
        internal static bool Compare(Point3D pt1, Point3D pt2)
        { 
            if (pt1 != null && pt2 != null)
            {
                return Point3D.Distance(pt1, pt2) < 0.001;
            }
            else
            { 
                return pt1 == pt2;
            }
        }

        /// <summary>
        /// Returns true only when the difference is strictly below dFraction. With the default
        /// 0.001, 1.0 and 1.0005 match, but 1.0 and 1.002 do not.
        /// </summary>
        internal static bool CompareDoubleValueWithFraction(double dFirstValue, double dSecondValue, double dFraction = 0.001)
        {
            bool isValuefound = false;


            if (Math.Abs(dFirstValue - dSecondValue) < dFraction)
                isValuefound = true;

            return isValuefound;

        }
    }
}
