using System.Collections.Generic;
using System.Linq;

namespace Csrs.Modeler
{
    /// <summary>
    /// Steps of the section geometry that the selection manager and the viewport call under names
    /// of their own (written from those callers, each on the section's own lists).
    /// </summary>
    internal partial class SectionGeometry
    {
        /// <summary>The nodes that only the geometry uses (they go with it when it is removed).</summary>
        internal List<int> RemoveSectionGeometryFromCollectionSets(SectionGeometry section, int geomId) =>
            section.GetIndependentNodesofGeometry(geomId);

        /// <summary>The geometry no longer meets the others at its nodes (taken out of the node connections).</summary>
        internal void RemoveGeomFromListCollSet(SectionGeometry section, int geomId)
        {
            foreach (var geometries in section.NodeConnectionsList.Values)
                geometries.Remove(geomId);
        }

        /// <summary>The node connections worked out anew from the geometries that remain.</summary>
        internal void MergeGeometrySets(SectionGeometry section, int geomId) => section.SetNodeConnectionList();

        /// <summary>The geometry's nodes are already shown for picking (one of them is selected).</summary>
        internal bool IsNodeVisited(int geomId) =>
            m_geomList.TryGetValue(geomId, out var geometry) &&
            geometry.NodeList.Values.SelectMany(p => p).Any(id => m_nodeList.TryGetValue(id, out var node) && node.Selected);

        /// <summary>The section's geometries.</summary>
        internal List<ModelGeometry> GetModelGeometryList() => m_geomList.Values.ToList();

        /// <summary>The geometry with the id becomes the section's selected geometry.</summary>
        internal void ResetSectionList(int geomId) => SelectedGeometryID = geomId;

        /// <summary>The section is drawn again with the picked entities' coordinates.</summary>
        internal void Set2DCoordinates() => m_viewPort?.Invalidate();

        /// <summary>The entities are regenerated and the named labels (the geometry's node labels) made anew.</summary>
        internal void RegenerateAndCreateLabelManager(string labels)
        {
            m_viewPort?.Entities.Regen();
            ShowLabelsAllNodes();
        }
    }
}
