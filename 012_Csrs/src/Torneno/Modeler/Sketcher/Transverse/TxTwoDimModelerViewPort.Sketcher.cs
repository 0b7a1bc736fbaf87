using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Modeler.Enum;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Transverse;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler.Sketcher.Transverse
{
    /// <summary>
    /// The sketcher members the transverse viewport's pieces leave unwritten (written from the
    /// interface, its callers and the steps the pieces hold): sections, segments, seams,
    /// stiffeners, strakes and boundaries.
    /// </summary>
    public partial class TxTwoDimModelerViewPort
    {
        /// <summary>Removes every structure of the section from the views.</summary>
        bool ITxSketcher.ClearSection(ITxSection section)
        {
            if (section == null)
                return false;
            section.StructuresList.Values.ToList().ForEach(structure => ((ITxSketcher)this).ClearStrucutre(structure));
            return true;
        }

        /// <summary>A line through the first two points, an arc (of the radius through the first two, or about the first from the second to the third) or a spline through them all.</summary>
        ITxSegment ITxSketcher.CreateSegment(SegmentType type, List<double[]> segmentPoints, double? radius)
        {
            var sketcher = (ITxSketcher)this;
            switch (type)
            {
                case SegmentType.Line:
                    return sketcher.CreateLine(segmentPoints[0], segmentPoints[1]);
                case SegmentType.Arc:
                    return radius.HasValue
                        ? sketcher.CreateArc(segmentPoints[0], segmentPoints[1], radius.Value, segmentPoints.Count > 2 ? segmentPoints[2] : null)
                        : sketcher.CreateArc(segmentPoints[0], segmentPoints[1], segmentPoints[2]);
                default:
                    return sketcher.CreateSpline(segmentPoints);
            }
        }

        bool ITxSketcher.UpdateNode(ITxNode node, double[] coord) => node != null && TxNode.Update(node, coord);

        /// <summary>
        /// Cuts the line back to the bounding segments: to the two outermost crossings when it
        /// crosses them twice or more, else it drops the shorter part beyond the one crossing.
        /// </summary>
        bool ITxSketcher.TrimLine(ITxLine line, List<ITxSegment> boundingSegments)
        {
            if (!(line is Line entity) || boundingSegments == null)
                return false;
            var crossings = boundingSegments.Where(s => s != line).SelectMany(s => Curve.Intersection(entity, (ICurve)s))
                .Select(p => { entity.ClosestPointTo(p, out double t); return new { Point = p, At = t }; }).OrderBy(c => c.At).ToList();
            if (crossings.Count == 0)
                return false;
            if (crossings.Count >= 2)
            {
                entity.StartPoint = crossings.First().Point;
                entity.EndPoint = crossings.Last().Point;
            }
            else if (crossings[0].At < entity.Length() / 2)
                entity.StartPoint = crossings[0].Point;
            else
                entity.EndPoint = crossings[0].Point;
            entity.Regen(0.01);
            return true;
        }

        /// <summary>The arc replaced by the one of the radius through the two points.</summary>
        bool ITxSketcher.UpdateArc(ref ITxArc arc, double[] startCoord, double[] endCoord, double radius)
        {
            var updated = ((ITxSketcher)this).CreateArc(startCoord, endCoord, radius, null);
            if (updated == null)
                return false;
            KeepIdentity(arc, updated);
            arc = updated;
            return true;
        }

        /// <summary>The spline replaced by the one through the points.</summary>
        bool ITxSketcher.UpdateSpline(ref ISpline line, List<double[]> splinePoints)
        {
            var updated = ((ITxSketcher)this).CreateSpline(splinePoints);
            if (updated == null)
                return false;
            KeepIdentity(line, updated);
            line = updated;
            return true;
        }

        /// <summary>
        /// A seam from the start limit, where it lies the offset along Y (from the limit's middle
        /// for a centre-line offset), at the angle (measured as the seam steps measure it) to where
        /// it meets the end limit; null when it does not reach it.
        /// </summary>
        ITxSeamLine ITxSketcher.CreateSeamLine(ITxSegment startLimit, ITxSegment endLimit, double startOffset, OffsetMethodsEnum offsetType, double angle)
        {
            var start = PointAtOffset((ICurve)startLimit, startOffset, offsetType);
            var end = start == null ? null : Reach(start, angle, (ICurve)endLimit);
            if (end == null)
                return null;
            var seam = new TxSeamLine(start, end)
            {
                Angle = angle,
                StartSegment = startLimit,
                EndSegment = endLimit,
                StartSegmentID = startLimit.SegmentID,
                EndSegmentID = endLimit.SegmentID
            };
            ((ITxSeamLine)seam).Offset = offsetType;
            seam.Regen(0.01);
            return seam;
        }

        /// <summary>A stiffener from the middle of the start limit at the angle to where it meets the end limit; null when it does not reach it.</summary>
        ITxStiffenerProperty ITxSketcher.CreateStiffenerProperty(ITxSegment startLimit, ITxSegment endLimit, double angle)
        {
            var limit = (ICurve)startLimit;
            var start = limit.PointAt((limit.Domain.Low + limit.Domain.High) / 2);
            var end = Reach(start, angle, (ICurve)endLimit);
            if (end == null)
                return null;
            var stiffener = new TxStiffener(start, end)
            {
                Angle = angle,
                StartSegment = startLimit,
                EndSegment = endLimit,
                StartSegmentID = startLimit.SegmentID,
                EndSegmentID = endLimit.SegmentID
            };
            stiffener.Regen(0.01);
            return stiffener;
        }

        /// <summary>The seam line of the sketch that passes through the coordinate.</summary>
        ITxSeamLine ITxSketcher.GetSeamFromCoordinate(double[] coord)
        {
            var point = new Point3D(coord[0], coord[1], coord.Length > 2 ? coord[2] : 0);
            return Entities?.OfType<ITxSeamLine>().FirstOrDefault(seam => ((ICurve)seam).PointOnCurve(point, 0.01));
        }

        /// <summary>Whether both ends of the seam lie inside (or on) the boundary.</summary>
        bool ITxSketcher.CheckMoveSeamLine(ITxSeamLine seamLine, List<ITxNode> boundary, EPlaneType plane) =>
            seamLine != null && boundary != null && boundary.Count > 2
            && IsTouchingOrInside(seamLine.StartPt, boundary, plane) && IsTouchingOrInside(seamLine.EndPt, boundary, plane);

        /// <summary>Whether the first seam starts or ends on the second.</summary>
        bool ITxSketcher.CheckSeamLine1InSeamLine2(ITxSeamLine seamLine1, ITxSeamLine seamLine2)
        {
            if (seamLine1 == null || seamLine2 == null || seamLine1 == seamLine2)
                return false;
            var other = (ICurve)seamLine2;
            return other.PointOnCurve(new Point3D(seamLine1.StartPt.X, seamLine1.StartPt.Y, seamLine1.StartPt.Z), 0.01)
                || other.PointOnCurve(new Point3D(seamLine1.EndPt.X, seamLine1.EndPt.Y, seamLine1.EndPt.Z), 0.01);
        }

        /// <summary>The second point moved onto the horizontal or vertical through the first.</summary>
        Point3D ITxSketcher.OrthoDirectionStream(Point3D firstPoint, Point3D secondPoint) => ((ITxSketcher)this).GetArthoPoint(firstPoint, secondPoint);

        /// <summary>The segments picked, less those a boundary already drawn is made of.</summary>
        List<ITxSegment> ITxSketcher.RemoveSelectedOutlines(List<ITxSegment> segments)
        {
            var outlined = Entities?.OfType<TxWire>().SelectMany(w => w.SegmentsList).ToList() ?? new List<ITxSegment>();
            return segments.Where(s => !outlined.Contains(s)).ToList();
        }

        /// <summary>A strake over the new contours that keeps the original's identity.</summary>
        ITxStrakes ITxSketcher.UpdateStrakes(ITxStrakes originalStrake, ITxWire outerContour, List<ITxWire> innerContour)
        {
            var strake = ((ITxSketcher)this).CreateStrakes(outerContour, innerContour);
            if (originalStrake != null)
            {
                strake.ID = originalStrake.ID;
                strake.Name = originalStrake.Name;
                strake.StrakeID = originalStrake.StrakeID;
                strake.StrakeName = originalStrake.StrakeName;
                strake.GeometryID = originalStrake.GeometryID;
                strake.IsDefined = originalStrake.IsDefined;
            }
            return strake;
        }

        /// <summary>The closed boundary the segments make once split where they cross, named after the structure type.</summary>
        bool ITxSketcher.IdentifyBoundary(StructureTypesEnum structureType, List<ITxSegment> segments, out ITxWire boundedSegment)
        {
            boundedSegment = null;
            var sketcher = (ITxSketcher)this;
            if (segments == null || segments.Count == 0 || !sketcher.SplitSegments(segments, out List<ITxSegment> pieces))
                return false;
            var closed = sketcher.GetBoundedSegments(pieces);
            if (closed.Count == 0)
                return false;
            bool isClosed = sketcher.CreateBoundary(closed, out boundedSegment);
            boundedSegment.Name = structureType.ToString();
            return isClosed;
        }

        /// <summary>The closed boundary of the section's segments (its structure type is not known yet: none).</summary>
        bool ITxSketcher.IdentifyClosedBoundaries(List<ITxSegment> sectionSegments, out Dictionary<StructureTypesEnum, ITxWire> closedBoundaries)
        {
            closedBoundaries = new Dictionary<StructureTypesEnum, ITxWire>();
            if (!((ITxSketcher)this).IdentifyBoundary(StructureTypesEnum.NONE, sectionSegments, out ITxWire boundary))
                return false;
            closedBoundaries.Add(StructureTypesEnum.NONE, boundary);
            return true;
        }

        /// <summary>The closed boundary of the segments that cross the screen rectangle.</summary>
        bool ITxSketcher.IdentifyStrucutreBoundary(Rectangle region, out ITxWire boundedSegment)
        {
            boundedSegment = null;
            if (m_modeler2dView == null)
                return false;
            var segments = m_modeler2dView.GetAllCrossingEntities(region).Select(i => m_modeler2dView.Entities[i]).OfType<ITxSegment>().ToList();
            return ((ITxSketcher)this).IdentifyBoundary(StructureTypesEnum.NONE, segments, out boundedSegment);
        }

        /// <summary>The replacing segment keeps the ids and names of the one it replaces.</summary>
        private static void KeepIdentity(ITxSegment replaced, ITxSegment replacing)
        {
            if (replaced == null)
                return;
            replacing.ID = replaced.ID;
            replacing.Name = replaced.Name;
            replacing.SegmentID = replaced.SegmentID;
            replacing.SegmentName = replaced.SegmentName;
        }

        /// <summary>Where the vertical through the offset (along Y) meets the limit.</summary>
        private static Point3D PointAtOffset(ICurve limit, double offset, OffsetMethodsEnum offsetType)
        {
            var box = ((Entity)limit);
            if (box.BoxMin == null)
                box.Regen(0.01);
            double y = offsetType == OffsetMethodsEnum.CenterLine ? (box.BoxMin.Y + box.BoxMax.Y) / 2 + offset : offset;
            if (Math.Abs(box.BoxMax.Y - box.BoxMin.Y) < 1e-9)
                return Math.Abs(box.BoxMin.Y - y) < 0.01 ? limit.PointAt((limit.Domain.Low + limit.Domain.High) / 2) : null;
            var probe = new Line(new Point3D(limit.StartPoint.X, y, box.BoxMin.Z - 1), new Point3D(limit.StartPoint.X, y, box.BoxMax.Z + 1));
            return Curve.Intersection(limit, probe).FirstOrDefault();
        }

        /// <summary>Where the ray from the point at the angle (180 less the angle from +Y, in the Y-Z plane) first meets the limit.</summary>
        private static Point3D Reach(Point3D start, double angle, ICurve limit)
        {
            double theta = (180 - angle) * Math.PI / 180;
            var far = new Point3D(start.X, start.Y + 1e6 * Math.Cos(theta), start.Z + 1e6 * Math.Sin(theta));
            return Curve.Intersection(new Line(start, far), limit).Where(p => p.DistanceTo(start) > 1e-6).OrderBy(p => p.DistanceTo(start)).FirstOrDefault();
        }
    }
}
