/*
 * Holds geometry helpers for a transverse sketching control. The helpers probe curves with
 * straight lines to find points spaced along an axis from a start node. They match segment ends at
 * three decimals to find segments joined at both ends. They project points between 3D and a chosen
 * 2D plane, join points into a closed polyline, and split planar surfaces by other surfaces. The
 * methods share no fields; the control's other members call them and pass in every input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Csrs.Modeler.Enum;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Transverse;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler.Sketcher.Transverse
{
    /// <summary>
    /// Interaction logic for TxTwoDimModelerViewPort.xaml
    /// </summary>
    public partial class TxTwoDimModelerViewPort : UserControl, ITxSketcher, IRulerHost
    {
        /// <summary>
        /// Builds a probe line through the node's position that spans all curves' bounding boxes
        /// along Z (bHorizontal) or Y, and checks that its crossing nearest the node is the node
        /// itself. Only then does it shift the probe by spacing along Y (or Z) and return the
        /// crossing nearest that first point. It returns null on null input, when there is no
        /// crossing or no match, or on an exception.
        /// </summary>
        private Point3D GetStiffCoord(double spacing, List<ICurve> _curve, Point3D _node, bool bHorizontal = true)
        {
            var _maxCoordForLine = _node;
            var _tol = 10.0;
            var point = new Point3D();
            if (_curve == null || _maxCoordForLine == null)
            {
                return null;
            }
            try
            {
                // _minPoint stays an unmodified copy of the node and is the reference for distance
                // sorting; pt1 and _maxPoint are separate copies, so moving them leaves the
                // caller's node untouched.
                var _minPoint = new Point3D(_maxCoordForLine.ToArray());
                var pt1 = new Point3D(_minPoint.ToArray());
                if (bHorizontal)
                {
                    pt1.Z = _curve.Min(p => (p as Entity).BoxMin.Z);
                }
                else
                {
                    pt1.Y = _curve.Min(p => (p as Entity).BoxMin.Y);
                }
                var _maxPoint = new Point3D(_minPoint.ToArray());
                if (bHorizontal)
                {
                    _maxPoint.Z = _curve.Max(p => (p as Entity).BoxMax.Z);
                }
                else
                {
                    _maxPoint.Y = _curve.Max(p => (p as Entity).BoxMax.Y);
                }
                if (bHorizontal)
                {
                    // When the rounded minimum minus maximum is at most 0.001, which includes a
                    // flat box such as Z 0..0, each end is pushed out one unit, giving -1..1, so
                    // the probe is never a single point.
                    if (Math.Round(pt1.Z - _maxPoint.Z, 3) <= 0.001)
                    {
                        pt1.Z--;
                        _maxPoint.Z++;
                    }
                }
                else if (Math.Round(pt1.Y - _maxPoint.Y, 3) <= 0.001)
                {
                    pt1.Y--;
                    _maxPoint.Y++;
                }
                Line line1 = new Line(pt1, _maxPoint);
                if (bHorizontal)
                {
                    // Both endpoints copied the node's Y, so this test always holds here and the
                    // first probe is rebuilt with Y running from Y-1 to Y+1, tilted across the
                    // node.
                    if (Math.Round(pt1.Y - _maxPoint.Y, 3) <= 0.001)
                    {
                        line1 = new Line(pt1.X, pt1.Y - 1, pt1.Z, _maxPoint.X, _maxPoint.Y + 1, _maxPoint.Z);
                    }
                }
                else if (Math.Round(pt1.Z - _maxPoint.Z, 3) <= 0.001)
                {
                    line1 = new Line(pt1.X, pt1.Y, pt1.Z - 1, _maxPoint.X, _maxPoint.Y, _maxPoint.Z + 1);
                }
                // Crossings from every curve are flattened into one array and ordered by distance
                // to the node, so the first entry is the crossing closest to it.
                var intPts = _curve.Select(c => Curve.Intersection(c, line1)).SelectMany(x => x).ToArray();
                if (intPts.Count() <= 0)
                {
                    return null;
                }
                else
                {
                    intPts = intPts.OrderBy(p => p.DistanceTo(_minPoint)).ToArray();
                }
                point = intPts.First();
                // The shifted probe is tried only when the tolerance check on _tol reports the
                // closest crossing equal to the node. pt1 and _maxPoint never got the ±1 tilt, so
                // the shifted probe is straight; for a node at Y=100 and spacing 600 it sits at
                // Y=700.
                if (_tol.Equals(point, _maxCoordForLine))
                {
                    if (bHorizontal)
                    {
                        pt1.Y += spacing;
                        _maxPoint.Y += spacing;
                    }
                    else
                    {
                        pt1.Z += spacing;
                        _maxPoint.Z += spacing;
                    }
                    line1 = new Line(pt1, _maxPoint);
                    var ptList = _curve.Select(c => Curve.Intersection(c, line1)).SelectMany(x => x).ToList();
                    if (ptList.Count > 0)
                    {
                        ptList = ptList.OrderBy(p => p.DistanceTo(point)).ToList();
                    }
                    // FirstOrDefault yields null when the shifted probe misses every curve.
                    return ptList.FirstOrDefault();
                }
                return null;
            }
            catch (Exception exp)
            {
                // Exceptions from the geometry calls are logged by message only and the method
                // falls through to null.
                Csrs.Common.Logger.Error(exp.Message);
            }
            return null;
        }

        /// <summary>
        /// Walks along one curve from the node in steps of spacing along Y and returns up to count
        /// nodes. It uses the same probe construction as the list overload, but only the Z span and
        /// only the Y offset.
        /// </summary>
        private List<ITxNode> GetStiffCoord(double spacing, int count, ICurve _curve, Point3D _node)
        {
            var _maxCoordForLine = _node;
            if (_curve == null || _maxCoordForLine == null)
            {
                return null;
            }
            try
            {
                var _minPoint = new Point3D(_maxCoordForLine.ToArray());
                Point3D point;

                var pt1 = new Point3D(_minPoint.ToArray())
                {
                    Z = (_curve as Entity).BoxMin.Z
                };
                var _maxPoint = new Point3D(_minPoint.ToArray())
                {
                    Z = (_curve as Entity).BoxMax.Z
                };
                // Exact comparison: a box that is flat in Z is widened by one unit each way so the
                // probe has length.
                if (pt1.Z == _maxPoint.Z)
                {
                    pt1.Z--;
                    _maxPoint.Z++;
                }
                var line = new Line(pt1, _maxPoint);
                // pt1.Y and _maxPoint.Y both copy the node's Y, so this always holds and the first
                // probe is tilted from Y-1 to Y+1.
                if (pt1.Y == _maxPoint.Y)
                {
                    line = new Line(pt1.X, pt1.Y - 1, pt1.Z, _maxPoint.X, _maxPoint.Y + 1, _maxPoint.Z);
                }
                var intPts = Curve.Intersection(_curve, line);
                if (intPts.Count() <= 0)
                {
                    return null;
                }
                else
                {
                    intPts = intPts.ToList().OrderBy(p => p.DistanceTo(_minPoint)).ToArray();
                }
                // The nearest crossing is projected onto the curve through its parameter, so point
                // lies on _curve before it is compared with the node.
                _curve.ClosestPointTo(intPts.First(), out var _u);
                point = _curve.PointAt(_u);
                if (10.0.Equals(point, _maxCoordForLine))
                {
                    var lNodeList = new List<ITxNode>();
                    // The first pass uses the untilted probe at the node's own Y, and each pass
                    // then moves it by spacing. With spacing 500, count 3 and node Y=0, the probes
                    // sit at 0, 500 and 1000. Probes with no crossing add nothing, so the list can
                    // be shorter than count.
                    for (int i = 0; i < count; i++)
                    {
                        line = new Line(pt1, _maxPoint);
                        var ptList = Curve.Intersection(_curve, line).ToList();
                        if (ptList.Count > 0)
                        {
                            // Each crossing is ranked by distance to the matched start point, not
                            // to the node found on the previous pass.
                            ptList = ptList.OrderBy(p => p.DistanceTo(point)).ToList();
                        }
                        var node = ptList.FirstOrDefault();
                        if (node != null)
                        {
                            lNodeList.Add(new TxNode(node));
                        }
                        pt1.Y += spacing;
                        _maxPoint.Y += spacing;
                    }
                    return lNodeList;
                }
                return null;

            }
            catch (Exception exp)
            {
                Csrs.Common.Logger.Error(exp.Message);
            }
            return null;
        }

        /// <summary>
        /// Keeps each segment whose start touches an end of another segment and whose end also
        /// touches an end of another, possibly a different one, since the flags build up across j.
        /// For A-B, B-C, C-A plus a spur C-D, the triangle is kept and C-D is dropped because D
        /// touches nothing.
        /// </summary>
        private List<ITxSegment> GetClosedSegments(List<ITxSegment> Segments)
        {
            var lClosedSegments = new List<ITxSegment>();
            for (int i = 0; i < Segments.Count; i++)
            {
                var origSegmt = Segments[i];
                bool IsStart = false;
                bool IsEnd = false;
                for (int j = 0; j < Segments.Count; j++)
                {
                    var targetSegmt = Segments[j];
                    // The != here compares node references, so only a segment sharing both node
                    // objects, including the segment itself, is skipped; a separate segment with
                    // equal coordinates still counts as a neighbour.
                    if (targetSegmt.Start != origSegmt.Start || targetSegmt.End != origSegmt.End)
                    {
                        if (IsStartPt(origSegmt, targetSegmt))
                        {
                            IsStart = true;
                        }
                        if (IsEndPt(origSegmt, targetSegmt))
                        {
                            IsEnd = true;
                        }
                        if (IsStart)
                        {
                            if (IsEnd)
                            {
                                lClosedSegments.Add(origSegmt);
                                break;
                            }
                        }
                    }
                }
            }
            return lClosedSegments;
        }

        /**
        * Determine whether given point lies inside the polygon or not
        *  
        **/

        private bool IsPointInPolygon(ITxNode testPoint, List<Point2D> _2dPtsList, EPlaneType plane = EPlaneType.YZ)
        {
            bool pointIsInPolygon = false;

            try
            {
                // Despite the method name, the result only tells whether testPoint, projected onto
                // plane, coincides with one of the listed 2D points after both coordinates are
                // rounded to 10 decimals; nothing tests containment. An exception gives false.
                Predicate<ITxNode> nodeForTolerance = (ptCheck) => // no need to decleare the type for parameters.
                {
                    var pt2dCheck = Get2dPoint(ptCheck, plane);
                    ITxNode commonPt = _2dPtsList.Where(p => (Math.Round(p.X, 10).Equals(Math.Round(pt2dCheck.X, 10)) &&
                                                            Math.Round(p.Y, 10).Equals(Math.Round(pt2dCheck.Y, 10))))?.Select(p => new TxNode(Get3dPoint(p, plane))).ToList().FirstOrDefault();
                    return commonPt != null;
                };
                return nodeForTolerance(testPoint);
            }
            catch (Exception exp)
            {
                Csrs.Common.Logger.Error(exp.Message);
            }
            return pointIsInPolygon;
        }


        /// <summary>
        /// Both overloads project each element through Get2dPoint and keep the input order.
        /// </summary>
        private List<Point2D> Get2DPoints(List<ITxNode> ptsList, EPlaneType plane = EPlaneType.YZ)
        {
            return ptsList.Select(p => Get2dPoint(p, plane)).ToList();
        }

        private List<Point2D> Get2DPoints(List<Point3D> ptsList, EPlaneType plane = EPlaneType.YZ)
        {
            return ptsList.Select(p => Get2dPoint(p, plane)).ToList();
        }

        private Point2D Get2dPoint(ITxNode node, EPlaneType plane)
        {
            Point2D pt2d = null;

            // XY keeps (X,Y), ZX gives (X,Z), and any other plane, YZ included, gives (Y,Z);
            // (5,2,7) projected on YZ becomes (2,7).
            switch (plane)
            {
                case EPlaneType.XY:
                    pt2d = new Point2D(node.X, node.Y);
                    break;
                case EPlaneType.ZX:
                    pt2d = new Point2D(node.X, node.Z);
                    break;
                default:
                    pt2d = new Point2D(node.Y, node.Z);//TransverseYZ_Plane
                    break;
            }

            return pt2d;
        }

        private Point2D Get2dPoint(Point3D node, EPlaneType plane)
        {
            Point2D pt2d = null;

            switch (plane)
            {
                case EPlaneType.XY:
                    pt2d = new Point2D(node.X, node.Y);
                    break;
                case EPlaneType.ZX:
                    pt2d = new Point2D(node.X, node.Z);
                    break;
                default:
                    pt2d = new Point2D(node.Y, node.Z);//TransverseYZ_Plane
                    break;
            }

            return pt2d;
        }

        /// <summary>
        /// The reverse of Get2dPoint, with the dropped axis set to 0: (2,7) on YZ becomes (0,2,7),
        /// so a round trip loses the original X.
        /// </summary>
        private Point3D Get3dPoint(Point2D node, EPlaneType plane)
        {
            Point3D pt2d = null;

            switch (plane)
            {
                case EPlaneType.XY:
                    pt2d = new Point3D(node.X, node.Y, 0);
                    break;
                case EPlaneType.ZX:
                    pt2d = new Point3D(node.X, 0, node.Y);
                    break;
                default:
                    pt2d = new Point3D(0, node.X, node.Y);//TransverseYZ_Plane
                    break;
            }

            return pt2d;
        }




        /// <summary>
        /// Applies the GetClosedSegments test to a single segment and returns true as soon as both
        /// ends have found a match.
        /// </summary>
        private bool IsClosedSegment(ITxSegment original, List<ITxSegment> Segments)
        {
            bool IsStart = false;
            bool IsEnd = false;
            for (int i = 0; i < Segments.Count; i++)
            {
                var targetSegmt = Segments.ElementAt(i);
                if (targetSegmt.Start != original.Start || targetSegmt.End != original.End)
                {
                    if (IsStartPt(original, targetSegmt))
                    {
                        IsStart = true;
                    }
                    if (IsEndPt(original, targetSegmt))
                    {
                        IsEnd = true;
                    }
                    if (IsStart)
                    {
                        if (IsEnd)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private bool ComparePoints(ITxNode pt1, ITxNode pt2)
        {
            // Each coordinate is rounded to three decimals on its own, so 1.0004 and 1.0006 become
            // 1.000 and 1.001 and differ, while 1.0006 and 1.0014 both become 1.001 and match.
            return Math.Round(pt1.X, 3) == Math.Round(pt2.X, 3)
                    && Math.Round(pt1.Y, 3) == Math.Round(pt2.Y, 3)
                    && Math.Round(pt1.Z, 3) == Math.Round(pt2.Z, 3)
            ;
        }

        private bool IsStartPt(ITxSegment original, ITxSegment target)
        {
            // Direction is ignored: the start matches if it touches either end of the target;
            // IsEndPt does the same for the end.
            return ComparePoints(original.Start, target.Start)
                    || ComparePoints(original.Start, target.End);
        }

        private bool IsEndPt(ITxSegment original, ITxSegment target)
        {
            return ComparePoints(original.End, target.Start)
                    || ComparePoints(original.End, target.End);
        }

        private CompositeCurve GetClosedCurve(params Point3D[] points)
        {
            // Joins each point to the next and the last point back to the first, so n points give
            // n lines; P0, P1, P2 give P0-P1, P1-P2 and P2-P0.
            var cc = new CompositeCurve();

            //*****FOR THE GIVEN POINT COUNT
            for (int ix = 1; ix <= points.Count(); ix++)
            {
                var prev = ix - 1;
                var next = ix;
                //*****AS NEEDED IF THE POINT COUNT IS EQUAL TO CURRENT INDEX
                if (points.Count() == ix)
                {
                    prev = ix - 1;
                    next = 0;
                }
                var line = new Line(points[prev], points[next]);
                cc.CurveList.Add(line);
            }
            // The regen mode is set before Regen(0.01) so that the regeneration also calculates
            // the curve's box and area.
            cc.RegenMode = regenType.RegenAndCalculateBoxAndArea;
            cc.Regen(0.01);
            return cc;
        }

        /// <summary>
        /// For each splitting surface, every surface in the current set is tried, and a successful
        /// split replaces it with the first piece from each side. The caller's list is cleared and
        /// refilled after each splitter, so later splitters act on pieces made by earlier ones, and
        /// the same list instance is returned.
        /// </summary>
        private List<PlanarSurface> SplitSurfaces(List<PlanarSurface> _surfaceToBeSplit, List<Surface> curveUsedToSplit)
        {
            Surface[] newSurfaces = null;
            Surface[] newSurfacesOnSide2 = null;
            var iterationList = new List<PlanarSurface>();
            foreach (Surface splitSrufc in curveUsedToSplit)
            {
                iterationList.Clear();
                // iterationList is a working copy: removals and additions happen there while the
                // foreach walks _surfaceToBeSplit, which must not change during enumeration.
                iterationList.AddRange(_surfaceToBeSplit);
                foreach (PlanarSurface halfBlockInYz in _surfaceToBeSplit)
                {
                    // Each surface is regenerated at the work tolerance before splitting, and the
                    // split tolerance is that value passed through ConverToMillimeter.
                    halfBlockInYz.Regen(Constant.Tolerance.WorkTolerance);
                    if (halfBlockInYz.SplitBy(splitSrufc, Constant.Tolerance.WorkTolerance.ConverToMillimeter(), ref newSurfaces, ref newSurfacesOnSide2) == ssiFailureType.Success)
                    {
                        // The original surface stays in the set unless both side arrays are
                        // non-null after a successful split.
                        if (newSurfaces != null && newSurfacesOnSide2 != null)
                        {
                            iterationList.Remove(halfBlockInYz);
                            iterationList.Add(newSurfaces[0] as PlanarSurface);
                            iterationList.Add(newSurfacesOnSide2[0] as PlanarSurface);
                        }
                    }
                }
                _surfaceToBeSplit.Clear();
                _surfaceToBeSplit.AddRange(iterationList);
            }
            return _surfaceToBeSplit;
        }
    }
}
