using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Geometry;

namespace Csrs.Modeler
{
    /// <summary>
    /// Steps of the section geometry the cross-section viewport calls (written from its callers).
    /// </summary>
    internal partial class SectionGeometry
    {
        /// <summary>The section is marked changed as the flag tells and its entities are regenerated and drawn again.</summary>
        internal void RegenSection(SectionModification modification)
        {
            SetSectionModified(modification);
            m_viewPort?.Entities.Regen();
            m_viewPort?.Invalidate();
        }
        /// <summary>The stiffeners of the selected geometry are made again from the section's stiffener groups and drawn.</summary>
        internal void DrawStiffeners()
        {
            CreateStiffeners(SelectedGeometryID, m_sectionDataModel);
            m_viewPort?.Entities.Regen();
            m_viewPort?.Invalidate();
        }

        /// <summary>The same, for a group placed at an offset from another stiffener (CreateStiffeners reads the offset off the group).</summary>
        internal void DrawStiffenersFromStiffener() => DrawStiffeners();
        /// <summary>A fillet arc between the two nodes with the radius; a semicircle takes half the chord as its radius.</summary>
        internal devDept.Eyeshot.Entities.Arc AddFillet(int startNode, int endNode, double radius, bool? isSemiCircleArc) =>
            CreateArc(startNode, endNode, isSemiCircleArc == true ? m_nodeList[startNode].Position.DistanceTo(m_nodeList[endNode].Position) / 2 : radius);

        /// <summary>The nodes that only space boundaries hold lose their labels again (after the labels were made anew).</summary>
        internal void RefreshSpaceBoundaryLeaderNodes()
        {
            if (m_NodeLabelManager != null)
                RemoveSpaceBoundaryNodesLabel(m_NodeLabelManager);
        }
        /// <summary>The geometries are drawn in their layer's colour again (a selection or highlight colour dropped).</summary>
        internal void ApplyColor()
        {
            foreach (ModelGeometry geometry in m_geomList.Values)
                geometry.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byLayer;
            m_viewPort?.Invalidate();
        }
        /// <summary>The junctions of the strakes are worked out again (after a strake or the display changed).</summary>
        internal void CalculateCurveIntersections()
        {
            if (m_gloablStrakeNodeList != null)
                InitStrakeNodeConnection(true);
        }

        /// <summary>Marks the stiffener's position measured from the start of its geometry (the measured value as its text).</summary>
        internal void AddDimension(int geomId, int stiffGrpId, double from, int stiffId)
        {
            ModelGeometry geometry = GetGeometry(geomId);
            LongStiffener stiffener = geometry?.LongStiffList.TryGetValue(stiffGrpId, out var group) == true ? group.FirstOrDefault(s => s.StiffenerId == stiffId) : null;
            if (stiffener == null || m_viewPort == null)
                return;
            var start = geometry.StartPoint;
            var root = stiffener.RootPoint;
            m_viewPort.Entities.Add(new devDept.Eyeshot.Entities.LinearDim(devDept.Geometry.Plane.YZ, start, root, (start + root) / 2, 10) { TextOverride = from.ToString() });
        }

        /// <summary>The geometries that carry stiffeners (the longitudinal modeling reads the long stiffeners).</summary>
        internal List<int> GetStiffenersAvailabilityInGeom(EnumModules module) =>
            m_geomList.Where(g => g.Value.LongStiffList != null && g.Value.LongStiffList.Values.Any(s => s.Count > 0)).Select(g => g.Key).ToList();

        /// <summary>The display number the next end-point position takes (numbering runs on over the geometries).</summary>
        private int m_eppDisplayId;

        /// <summary>Makes the end-point positions of the geometry from the stored positions; false when it has none stored.</summary>
        internal bool GenerateEPPOf(int geomId)
        {
            if (m_globaleppPositionList == null || !m_globaleppPositionList.ContainsKey(geomId))
                return false;
            GenerateEPPForGeometry(geomId, ref m_eppDisplayId);
            return true;
        }
        /// <summary>The end-point position carries buckling (failure-mode) results in the section's data model.</summary>
        internal bool HasFailureModeParameters(int eppId) =>
            m_sectionDataModel?.EppList?.Any(e => e.EPPId.Value == eppId && e.BucklingRatio != null && e.BucklingRatio.Value > 0) == true;
        /// <summary>The section's spaces are closed: space detection found at least one closed space.</summary>
        internal bool CheckForEnclosenessOfSpaces() => m_spaceLst != null && m_spaceLst.Count > 0;
        /// <summary>Where the ray from the origin along the direction meets the curves: the farthest crossing (the section's outer side); false when it meets none.</summary>
        internal static bool CurveIntersectPoint(Point3D origin, Vector3D direction, List<ICurve> curves, bool nearest, out ICurve curve, out Point3D point)
        {
            curve = null;
            point = null;
            var ray = devDept.Eyeshot.Entities.Line.CreateUnbounded(origin, direction, false);
            ray.Scale(origin, 1e7);
            double best = nearest ? double.MaxValue : double.MinValue;
            foreach (ICurve candidate in curves)
                foreach (Point3D crossing in devDept.Eyeshot.Entities.Curve.Intersection(ray, candidate) ?? new Point3D[0])
                {
                    double along = Vector3D.Dot(crossing - origin, direction);
                    if (nearest ? along < best : along > best)
                    {
                        best = along;
                        curve = candidate;
                        point = crossing;
                    }
                }
            return point != null;
        }

        /// <summary>The part of the section's boundary between the two points (a straight closing line where no single curve holds both).</summary>
        internal static IEnumerable<ICurve> BoundaryIntersect(devDept.Eyeshot.Entities.Line closingLine, Point3D from, Point3D to, List<ICurve> curves)
        {
            foreach (ICurve candidate in curves)
                if (candidate.ClosestPointTo(from, out double t1) && candidate.PointAt(t1).DistanceTo(from) < 1e-3 &&
                    candidate.ClosestPointTo(to, out double t2) && candidate.PointAt(t2).DistanceTo(to) < 1e-3 &&
                    candidate.SubCurve(from, to, out ICurve part))
                    return new[] { part };
            return new ICurve[] { new devDept.Eyeshot.Entities.Line(from, to) };
        }

        /// <summary>The point lies inside the region the curves bound (in the plane).</summary>
        internal static bool PointInPlanarRegion(Point3D point, List<ICurve> boundary, Csrs.Modeler.Enum.EPlaneType plane)
        {
            Point2D Project(Point3D p) => plane == Csrs.Modeler.Enum.EPlaneType.YZ ? new Point2D(p.Y, p.Z) : plane == Csrs.Modeler.Enum.EPlaneType.XY ? new Point2D(p.X, p.Y) : new Point2D(p.Z, p.X);
            var polygon = boundary.SelectMany(c => c.GetPointsByLengthTolerance(0.01)).Select(Project).ToList();
            return Utility.PointInPolygon(Project(point), polygon);
        }
    }
}
