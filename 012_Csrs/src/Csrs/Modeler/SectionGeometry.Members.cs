using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Geometry;

// The tests drive the section geometry (the sketcher's core, which runs without WPF) directly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Csrs.Tests")]

namespace Csrs.Modeler
{
    /// <summary>Members of the section its pieces and entities use that no piece holds (written from those callers).</summary>
    internal partial class SectionGeometry
    {
        /// <summary>The strake region the sketcher works in (generated strakes of it show their direction).</summary>
        internal static StrakeRegions ActiveRegion { get; set; } = StrakeRegions.Master;

        /// <summary>Size of the seam and strake-end marks; 50 draws them one tangent length long.</summary>
        internal static double SymbolScale { get; set; } = 50;
        internal static double GetLength() => SymbolScale;

        /// <summary>
        /// The closure StrakeFilter2.Owner points at (SectionGeometry.ClosureClasses.cs); only its holder-bound predicate reads it
        /// (SectionGeometry.ClosureClasses.Holder.cs, left out), so the built pieces need the type alone.
        /// </summary>
        internal sealed class ConnectedStrakeTagger
        {
        }

        partial class NodeHolder
        {
            /// <summary>The node TrySetNode picks (SectionGeometry.ClosureClasses.Holder.cs) and MatchesNode compares against.</summary>
            public CsrsPoint _node;
        }

        /// <summary>A junction point of the section and, per side, the geometries meeting there.</summary>
        internal class StrakePoint
        {
            internal Point3D Node { get; set; }
            internal Dictionary<int, List<int>> DictSides { get; } = new Dictionary<int, List<int>>();
        }

        /// <summary>The junction points of the section, by node id.</summary>
        internal Dictionary<int, StrakePoint> strakePointDictionary { get; } = new Dictionary<int, StrakePoint>();

        /// <summary>Ids of the geometries built on the node.</summary>
        internal List<int> GetGeometryIdsOfNode(int nodeId) =>
            m_geomList.Where(g => g.Value.NodeList.Values.Any(n => n.Contains(nodeId))).Select(g => g.Key).ToList();

        /// <summary>Takes every drawn strake off the view.</summary>
        internal void ClearAllStrakes()
        {
            foreach (LongStrake strake in LongStrakeList.Values.SelectMany(p => p))
            {
                m_StrakeLabelManager?.RemoveStrakeLabel(strake);
                m_viewPort.Entities.Remove(strake);
            }
            LongStrakeList.Clear();
        }

        /// <summary>The end-point positions along each chain of connected geometries, by chain.</summary>
        private readonly Dictionary<int, Dictionary<Point3D, int>> m_positionList = new Dictionary<int, Dictionary<Point3D, int>>();

        /// <summary>Adds the number of positions along the chain to the count of attached points.</summary>
        private void ColectDownConnection(int pathId, ref int attachedCount)
        {
            if (m_positionList.ContainsKey(pathId))
                attachedCount += m_positionList[pathId].Count;
        }

        /// <summary>The data model of the loaded section.</summary>
        internal Csrs.DataModel.Entities.SectionModel SectionDataModel => m_sectionDataModel;

        private DesignContext m_designContext;

        /// <summary>What the view shows of this section.</summary>
        private DesignContext GetCurrentDesignContext() => m_designContext ?? (m_designContext = new DesignContext(this));

        /// <summary>Hides every label, so a display mode shows only the labels its own conditions allow.</summary>
        private void ResetLabelLayers()
        {
            m_StrakeLabelManager?.ShowLabel(false);
            m_StiffenerLabelManager?.ShowLabel(false);
            m_NodeLabelManager?.ShowLabel(false);
            m_EPPLabelManager?.ShowLabel(false);
            m_CompartmentLabelManager?.ShowLabel(false);
        }

        /// <summary>Shows the labels of the nodes that geometries are built on.</summary>
        private void AttachGeometryNodes(INodeLabelManager nodeLabelManager)
        {
            if (nodeLabelManager == null)
                return;
            foreach (int nodeId in m_geomList.Values.SelectMany(g => g.NodeList.Values.SelectMany(n => n)).Distinct())
                nodeLabelManager.ShowAttachedGeomLabel(nodeId, true);
        }

        /// <summary>Refreshes what is shown at a moved node (its label).</summary>
        private void DimensionUpdate(int nodeId) => m_NodeLabelManager?.UpdateNodeLabels(nodeId);
    }

    /// <summary>Arc construction of the sketcher (written from its caller, SectionGeometry.CreateArc).</summary>
    internal static class EShotUtilities
    {
        /// <summary>
        /// Centre of the arc of the radius from start to end that turns clockwise (or not) in the
        /// section plane; null when the radius is shorter than half the chord.
        /// </summary>
        internal static Point3D BoxBoundaryCriteria(Point3D start, Point3D end, double radius, bool clockWise)
        {
            double dy = end.Y - start.Y, dz = end.Z - start.Z, chord = Math.Sqrt(dy * dy + dz * dz);
            if (chord == 0 || radius < chord / 2)
                return null;
            double h = Math.Sqrt(radius * radius - chord * chord / 4);
            // Normal to the chord, on the left of start->end; a clockwise arc has its centre there.
            double ny = -dz / chord, nz = dy / chord, side = clockWise ? 1 : -1;
            return new Point3D(start.X, (start.Y + end.Y) / 2 + side * h * ny, (start.Z + end.Z) / 2 + side * h * nz);
        }
    }

    /// <summary>
    /// Gives an exception's message for the debug output (written from its caller, GetPathListFromGeometry in SectionGeometry.GeometryPaths.cs),
    /// logging it through the program's logger on the way.
    /// </summary>
    internal static class ExceptionStringLogging
    {
        internal static string LogExceptionData(string message)
        {
            Csrs.Common.Logger.Error(message);
            return message;
        }
    }
}
