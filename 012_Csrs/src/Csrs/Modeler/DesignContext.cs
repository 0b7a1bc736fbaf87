using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;

namespace Csrs.Modeler
{
    /// <summary>
    /// What the section view currently shows beyond its geometries (written from its callers in
    /// SectionGeometry): the displayed nodes, stiffeners, end points, frames and labels, and the
    /// section they belong to.
    /// </summary>
    internal class DesignContext
    {
        internal DesignContext(SectionGeometry section) { Section = section; }

        internal SectionGeometry Section { get; }
        internal List<Entity> ViewPortDisplayNodes { get; } = new List<Entity>();
        internal List<Entity> ViewPortDisplayStiffeners { get; } = new List<Entity>();
        internal List<Entity> ViewPortDisplayEpps { get; } = new List<Entity>();
        internal List<Entity> ViewPortDisplayFrames { get; } = new List<Entity>();
        internal List<Entity> ViewPortDisplayTransverses { get; } = new List<Entity>();
        internal List<Entity> ViewPortDisplayTransomFrames { get; } = new List<Entity>();
        internal List<Label> ViewPortCompartmentLabels { get; } = new List<Label>();
        internal List<Label> ViewPortStiffenerLabels { get; } = new List<Label>();
    }

    /// <summary>Rebuilds the stiffener labels of the view after stiffeners were removed.</summary>
    internal static class UpdateViewPortLabelStiffenersOperations
    {
        internal static void Instance(DesignContext context, bool show)
        {
            context.ViewPortStiffenerLabels.Clear();
            context.Section.m_StiffenerLabelManager?.ShowLabels(show);
        }
    }

    /// <summary>Refreshes the node labels of a geometry after its stiffeners changed.</summary>
    internal static class UpdateViewPortNodesLayoutOperations
    {
        internal static void Instance(DesignContext context, int geomId)
        {
            ModelGeometry geometry = context.Section.GetGeometry(geomId);
            if (geometry != null)
                context.Section.m_NodeLabelManager?.ChangeSelectedGeometry(geometry);
        }
    }

    /// <summary>Rebuilds the drawing of a geometry and its stiffeners.</summary>
    internal static class UpdateMCTOperations
    {
        internal static void Instance(DesignContext context, int geomId) => context.Section.GenerateMesh(geomId);
    }

    /// <summary>Curve queries of the section pieces.</summary>
    internal static class CurveExtensions
    {
        /// <summary>Whether the point is one of the curve's ends.</summary>
        internal static bool HasNode(this ICurve curve, devDept.Geometry.Point3D point) =>
            curve.StartPoint.DistanceTo(point) < 1e-3 || curve.EndPoint.DistanceTo(point) < 1e-3;
    }
}
