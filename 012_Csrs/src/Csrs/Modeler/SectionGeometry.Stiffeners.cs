using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Csrs.Modeler.Enum;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    /// <summary>
    /// Stiffener placement helpers of the section (written from their callers in the stiffener
    /// pieces of SectionGeometry).
    /// </summary>
    internal partial class SectionGeometry
    {
        /// <summary>The stiffener root points of each geometry, in stiffener order.</summary>
        private readonly Dictionary<int, List<Point3D>> m_cornerPointList = new Dictionary<int, List<Point3D>>();

        /// <summary>The point of the section the geometry's stiffener angles are measured from: its start.</summary>
        private Point3D Get2DSectionPoint(int geomId) =>
            m_geomList.ContainsKey(geomId) && m_geomList[geomId].CurveList.Count > 0 ? m_geomList[geomId].StartPoint : Point3D.Origin;

        /// <summary>
        /// Direction of the geometry at the stiffener position, in degrees from +Y (0 to 360);
        /// the direction from the reference point where the geometry has no tangent there.
        /// </summary>
        internal double CalculateStiffenerAngle(int geomId, Point3D sectionPoint, double[] position)
        {
            Point3D at = Utility.DoublesToPointArray3D(position)[0];
            Vector3D direction;
            double t;
            if (m_geomList.ContainsKey(geomId) && m_geomList[geomId].ClosestPointTo(at, out t))
                direction = m_geomList[geomId].TangentAt(t);
            else
                direction = new Vector3D(sectionPoint, at);
            double angle = Math.Atan2(direction.Z, direction.Y) * 180 / Math.PI;
            return angle < 0 ? angle + 360 : angle;
        }

        /// <summary>Angle (degrees, 0 to 360) from the first vector to the second in the plane.</summary>
        private static double GetAngle(Vector3D from, Vector3D to, EPlaneType plane)
        {
            double a1 = plane == EPlaneType.YZ ? Math.Atan2(from.Z, from.Y) : Math.Atan2(from.Y, from.X);
            double a2 = plane == EPlaneType.YZ ? Math.Atan2(to.Z, to.Y) : Math.Atan2(to.Y, to.X);
            double angle = (a2 - a1) * 180 / Math.PI;
            return angle < 0 ? angle + 360 : angle;
        }

        /// <summary>Records the root points of the geometry's stiffeners, in order along it.</summary>
        internal void SetCornerPointList(int geomId)
        {
            if (!m_geomList.ContainsKey(geomId))
                return;
            ModelGeometry geometry = m_geomList[geomId];
            m_cornerPointList[geomId] = geometry.LongStiffList.Values.SelectMany(p => p)
                .Select(p => p.RootPoint).OrderBy(p => geometry.DistanceAlongCurve(p)).ToList();
        }

        /// <summary>Rebuilds the drawing of the geometry and of the stiffeners on it.</summary>
        internal void GenerateMesh(int geomId)
        {
            if (!m_geomList.ContainsKey(geomId))
                return;
            m_geomList[geomId].RefreshCurves();
            foreach (LongStiffener stiffener in m_geomList[geomId].LongStiffList.Values.SelectMany(p => p))
                stiffener.Regen(0.01);
            m_viewPort.Entities.Regen();
        }

        /// <summary>Shows the display id of a stiffener of the group at its position.</summary>
        private void DisplayFrameDimensionText(Csrs.DataModel.Entities.StiffenerModel group, Csrs.DataModel.Entities.StiffenerProperty stiffener)
        {
            var label = new devDept.Eyeshot.Labels.TextOnly(new Point3D(0, stiffener.StiffenerY.Value, stiffener.StiffenerZ.Value),
                stiffener.StiffDisplayID.Value ?? stiffener.StiffenerID.Value.ToString(), m_labelFont, System.Drawing.Color.Black);
            m_viewPort.Labels.Add(label);
        }

        /// <summary>The stiffener's span lies in an engine-room (EMR) compartment: the section's own compartment region is EMR.</summary>
        private bool IsStiffenerSpaneInEmrCompartment(LongStiffener stiffener) =>
            m_sectionDataModel?.CurrentSectionRegionList != null && m_sectionDataModel.CurrentSectionRegionList.Contains(Csrs.Common.CommonEntities.Enumeration.EnumCompartmentRegion.EmrCompartment);

        /// <summary>Whether the two curves meet (within the tolerance).</summary>
        private static bool Intersection(ICurve first, ICurve second, double tolerance) =>
            Curve.Intersection(first, second, tolerance)?.Length > 0;

        /// <summary>Takes an entity (and its label) off the view.</summary>
        internal void RemovePrimitive(Entity entity)
        {
            if (entity is LongStiffener && m_StiffenerLabelManager != null)
                m_StiffenerLabelManager.RemoveStiffenerLabel((LongStiffener)entity);
            m_viewPort.Entities.Remove(entity);
        }
    }
}
