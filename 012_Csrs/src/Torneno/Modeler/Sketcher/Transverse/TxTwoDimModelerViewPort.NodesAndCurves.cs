/*
 * Implements the sketcher interface's node and curve operations on a 2D viewport control. It
 * builds nodes, lines, arcs, fillets and splines from coordinate arrays, puts them into or takes
 * them out of the view's entities or a chosen viewport, and finds intersections between them. Most
 * creation methods catch exceptions, log the message and return null, so callers must check the
 * result. Each created line, arc and spline is regenerated at a 0.01 tolerance before it is
 * returned. GetLengthBasedOnYDistance uses CreateLine and GetIntersectionPoints to split a wire
 * into consecutive pieces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Views;
using Csrs.Modeler.Transverse;

namespace Csrs.Modeler.Sketcher.Transverse
{
    public partial class TxTwoDimModelerViewPort : UserControl, ITxSketcher, IRulerHost
    {
        #region [ ITxSketcher Implementation ]

        /// <summary>
        /// Returns the first wire in the list on which the node lies, as judged by
        /// TxLine.IsPointOnEntity over all of that wire's line segments. The matched segment in the
        /// out value is discarded. Returns null for an empty list or when no wire matches.
        /// </summary>
        ITxWire ITxSketcher.GetAttachedWire(ITxNode pt, List<ITxWire> wireList)
        {
            foreach (ITxWire _segments in wireList)
            {
                ITxWire line = null;
                if (TxLine.IsPointOnEntity(_segments, _segments.GetLinesSegmentCount(), pt, out line))
                {
                    return _segments;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the plate hull to the left view only when both the structure and its hull are
        /// non-null, but the method returns false in every case.
        /// </summary>
        bool ITxSketcher.LoadStructure(ITxStructure structure)
        {
            if (structure != null && structure.StructurePlate.PlateHull != null)
            {
                this.AddTxWireToViewport(
                    structure.StructurePlate.PlateHull,
                    EViewports.LeftView);
            }
            return false;
        }

        /// <summary>
        /// Removes the hull from the left view, then strakes, seam lines, stiffener groups and
        /// stiffener properties, skipping null values. Horizontal stringers come last, and each
        /// segment of a stringer's shape is removed from the top view. Each ToList takes a snapshot
        /// that gives access to List.ForEach. Like LoadStructure, it returns false in every case.
        /// </summary>
        bool ITxSketcher.ClearStrucutre(ITxStructure structure)
        {
            if (structure != null)
            {
                RemoveTxWireFromViewport(structure.StructurePlate.PlateHull, EViewports.LeftView);

                structure.Strakes.ToList().ForEach(p =>
                {
                    if (p.Value != null)
                    {
                        RemoveTxStrakes(p.Value);
                    }
                });

                structure.SeamLines.ToList().ForEach(p =>
                {
                    if (p.Value != null)
                    {
                        RemoveTxSeamLine(p.Value);
                    }
                });

                structure.StiffenerGroups.ToList().ForEach(p =>
                {
                    if (p.Value != null)
                    {
                        RemoveTxStiffenerGroup(p.Value);
                    }
                });

                structure.StiffenerProperties.ToList().ForEach(p =>
                {
                    if (p.Value != null)
                    {
                        RemoveTxStiffenerProperty(p.Value);
                    }
                });

                structure.StructurePlate.HorizontalStringers.ToList().ForEach(p =>
                {
                    RemoveTxHorizontalStringer(p.Value);
                    if (p.Value.TxTxHorizontalStringerShape != null)
                    {
                        p.Value.TxTxHorizontalStringerShape.Segments.Values.ToList().ForEach(segment =>
                        {
                            RemoveTxSegment(segment, EViewports.TopView);
                        });
                    }
                });
            }
            return false;
        }

        /// <summary>
        /// The cut positions come from point X values, while each cut is placed at a Y value. When
        /// all points share one X, the span is widened by 10 on each side so the cutting line has a
        /// length; for X = 4 the line runs from -6 to 14.
        /// </summary>
        List<double> ITxSketcher.GetLengthBasedOnYDistance(ITxWire _segments, List<double> Length)
        {
            List<double> lengthList = new List<double>();
            double minY = _segments.Select(x => x.X).Min();
            double maxY = _segments.Select(x => x.X).Max();

            if (minY == maxY)
            {
                minY = minY - 10;
                maxY = maxY + 10;
            }

            // Cuts are placed at running totals measured from Y = 0, not from the wire's start.
            // For Length {2, 3}, the cuts fall at Y = 2 and Y = 5. The first result is the curve
            // length from the wire start to the Y = 2 crossing, and the second runs from there to
            // the Y = 5 crossing.
            double initialLength = 0;

            Point3D startPoint = (_segments as ICurve).StartPoint;
            Point3D endPoint;

            foreach (double length in Length)
            {
                initialLength = initialLength + length;
                ITxLine lineSegment = ((ITxSketcher)this).CreateLine(
                    new double[] { minY, initialLength, 0 },
                    new double[] { maxY, initialLength, 0 });

                // Only the first intersection is used. When a cut misses the wire, its piece runs
                // to the wire's end point.
                ITxNode txNode = ((ITxSketcher)this).GetIntersectionPoints(lineSegment, _segments).FirstOrDefault();

                if (txNode != null)
                {
                    endPoint = new Point3D(txNode.X, txNode.Y, txNode.Z);
                }
                else
                {
                    endPoint = (_segments as ICurve).EndPoint;
                }

                ICurve curveSegment;
                (_segments as ICurve).SubCurve(
                    startPoint,
                    endPoint,
                    out curveSegment);

                lengthList.Add(curveSegment.Length());

                // Each piece starts where the previous one ended, so the pieces are contiguous
                // along the wire.
                startPoint = endPoint;
            }
            return lengthList;
        }

        /// <summary>
        /// Returns the largest Y among the wire's points, not a span. A wire from Y = 3 to Y = 10
        /// gives 10.
        /// </summary>
        double ITxSketcher.GetYLength(ITxWire _segments)
        {
            double maxY = _segments.Select(x => x.Y).Max();
            return maxY;
        }

        // TxNode
        bool ITxSketcher.AddNode(ITxNode node)
        {
            bool ret = false;

            // Null or non-Entity nodes are not added and give false. Otherwise the result reports
            // whether the entity was already in the collection before Add, not whether Add
            // succeeded.
            if (node != null && node is Entity)
            {
                ret = m_modeler2dView.Entities.Contains(node as Entity);
                m_modeler2dView.Entities.Add(node as Entity);
            }

            return ret;
        }

        ITxNode ITxSketcher.CreateNode(double[] coord)
        {
            try
            {
                // Only the first point converted from the coordinate array is used.
                return TxNode.Create(Utility.DoublesToPointArray3D(coord)[0]);
            }
            catch (Exception ex)
            {
                Csrs.Common.Logger.Error(ex.Message);
                return null;
            }
        }

        bool ITxSketcher.RemoveNode(ITxNode node)
        {
            bool ret = false;

            // Returns true only if the entity was present just before removal. Null or non-Entity
            // nodes give false.
            if (node != null && node is Entity)
            {
                ret = m_modeler2dView.Entities.Contains(node as Entity);
                m_modeler2dView.Entities.Remove(node as Entity);
            }

            return ret;
        }

        List<ITxNode> ITxSketcher.GetIntersectionPoints(IEntity line1, IEntity line2)
        {
            try
            {
                List<ITxNode> points = new List<ITxNode>();
                // On an exception this returns null rather than an empty list.
                points.AddRange(line1.GetIntersectionPoints(line2));
                return points;
            }
            catch (Exception ex)
            {
                Csrs.Common.Logger.Error(ex.Message);
                return null;
            }
        }

        // TxLine
        bool ITxSketcher.AddLine(ITxLine line, EViewports ViewportLayout)
        {
            // All Add methods share AddTxWireToViewport and pass the same "Segment" argument.
            return AddTxWireToViewport(line, "Segment", ViewportLayout);
        }

        ITxLine ITxSketcher.CreateLine(double[] startCoord, double[] endCoord)
        {
            try
            {
                TxNode line1 = TxNode.Create(startCoord);
                // The end node is held as a Point3D, which TxLine.Create accepts together with the
                // TxNode start.
                Point3D line2 = TxNode.Create(endCoord);

                TxLine line = TxLine.Create(line1, line2);

                line.Regen(0.01);

                return line;
            }
            catch (Exception ex)
            {
                Csrs.Common.Logger.Error(ex.Message);
            }
            return null;
        }

        ITxSegment ITxSketcher.OffsetLine(ITxSegment originalLine, double offset, bool direction)
        {
            ITxSegment offsetLine = null;

            try
            {
                ITxSegment originalline = originalLine;

                // The first of the three trailing arguments is -1 when direction is true and 1
                // otherwise; the other two stay 0. Returns null when creation throws.
                if (direction == true)
                {
                    offsetLine = TxLine.CreateOffsetLine(originalline, offset, -1, 0, 0);
                }
                else
                {
                    offsetLine = TxLine.CreateOffsetLine(originalline, offset, 1, 0, 0);
                }
            }
            catch (Exception ex)
            {
                Csrs.Common.Logger.Error(ex.Message);
            }

            return offsetLine;
        }

        bool ITxSketcher.UpdateLine(ref ITxLine line, double[] startCoord, double[] endCoord)
        {
            try
            {
                if (line != null)
                {
                    // The non-short-circuit | makes sure both endpoints are updated even when the
                    // first call returns true. The result is true if either call reports true. The
                    // ref line itself is never reassigned.
                    return TxNode.Update(line.StartPoint, startCoord) | TxNode.Update(line.EndPoint, endCoord);
                }
            }
            catch (Exception ex)
            {
                Csrs.Common.Logger.Error(ex.Message);
            }

            return false;
        }

        bool ITxSketcher.RemoveLine(ITxLine line, EViewports ViewportLayout)
        {
            return RemoveTxWireFromViewport(line, ViewportLayout);
        }

        // TxArc
        bool ITxSketcher.AddArc(ITxArc arc, EViewports ViewportLayout)
        {
            return AddTxWireToViewport(arc, "Segment", ViewportLayout);
        }

        ITxArc ITxSketcher.CreateArc(double[] startCoord, double[] endCoord, double radius, double[] prevSegmentCoordinate)
        {
            try
            {
                Point3D start = TxNode.Create(startCoord);
                Point3D end = TxNode.Create(endCoord);

                // Clockwise is the default when no previous coordinate with exactly three values
                // is given.
                bool isClockwise = true;
                if (prevSegmentCoordinate != null && prevSegmentCoordinate.Count() == 3)
                {
                    TxNode prvePoint = TxNode.Create(prevSegmentCoordinate);

                    // The closed triangle previous→start→end→previous gives the turn direction.
                    // Its orientation in the YZ plane decides which side of the chord
                    // getCirclePoint3D places the arc centre on.
                    CompositeCurve arcTempline = new CompositeCurve(new ICurve[] {
                        new Line(prvePoint,start),
                        new Line(start,end),
                        new Line(end,prvePoint)});

                    arcTempline.Regen(0.01);
                    isClockwise = arcTempline.IsOrientedClockwise(Plane.YZ);
                }

                TxArc arc = TxArc.Create(
                    TxArc.getCirclePoint3D(start, end, radius, isClockwise),
                    start,
                    end);

                arc.Regen(0.01);

                return arc;
            }
            catch (Exception ex)
            {
                Csrs.Common.Logger.Error(ex.Message);
            }
            return null;
        }

        ITxArc ITxSketcher.CreateArc(double[] centre, double[] startCoord, double[] endCoord)
        {
            try
            {
                // Unlike the radius overload, this one takes the centre directly, so no
                // orientation test is needed.
                Point3D _start = new Point3D(startCoord);
                Point3D _end = new Point3D(endCoord);

                TxArc _arc = TxArc.Create(
                    new Arc(
                        new Point3D(centre),
                        _start,
                        _end));

                _arc.Regen(0.01);

                return _arc;
            }
            catch (Exception ex)
            {
                Csrs.Common.Logger.Error(ex.Message);
            }
            return null;
        }

        bool ITxSketcher.RemoveArc(ITxArc arc, EViewports ViewportLayout)
        {
            // Removal for every curve type goes through RemoveTxWireFromViewport for the given
            // viewport.
            return RemoveTxWireFromViewport(arc, ViewportLayout);
        }

        // Fillet
        bool ITxSketcher.CreateFillet(ITxSegment segment1, ITxSegment segment2, double radius, out ITxArc filletArc)
        {
            // Both segments are cast with as, so a segment that is not an ICurve reaches
            // TxArc.CreateFillet as null.
            return TxArc.CreateFillet(segment1 as ICurve, segment2 as ICurve, radius, out filletArc);
        }

        // TxSpline
        bool ITxSketcher.AddSpline(ISpline spline, EViewports ViewportLayout)
        {
            return AddTxWireToViewport(spline, "Segment", ViewportLayout);
        }

        ISpline ITxSketcher.CreateSpline(List<double[]> splinePoints)
        {
            try
            {
                // The anonymous object keeps the raw coordinates, but only the node is projected.
                // The lazy query runs once, at the ToList below.
                var spline_point_group = splinePoints.Select(pts => new
                {
                    doubles = pts,
                    node = TxNode.Create(pts)
                }).Select(a => a.node);

                // Points and ConnectivityInfo come from the same materialized node list, so the
                // spline's connectivity refers to the same node objects that defined the
                // interpolated curve.
                var Nodes = spline_point_group.Cast<TxNode>().ToList();
                var Points = Nodes.Cast<Point3D>().ToList();
                // Curve.LocalInterpolation builds the curve through the given points; the second
                // argument is passed as true.
                Curve _curve = Curve.LocalInterpolation(Points, true);

                TxSpline txSpline = TxSpline.Create(_curve);
                txSpline.ConnectivityInfo = Nodes.Cast<ITxNode>().ToList();

                txSpline.Regen(0.01);

                return txSpline;
            }
            catch (Exception ex)
            {
                Csrs.Common.Logger.Error(ex.Message);
            }
            return null;
        }

        bool ITxSketcher.RemoveSpline(ISpline spline, EViewports ViewportLayout)
        {
            return RemoveTxWireFromViewport(spline, ViewportLayout);
        }

        /// <summary>
        /// Generic segments are added through the same helper as lines, arcs and splines.
        /// </summary>
        bool ITxSketcher.AddSegment(ITxSegment segment, EViewports ViewportLayout)
        {
            return AddTxWireToViewport(segment, "Segment", ViewportLayout);
        }
        #endregion
    }
}
