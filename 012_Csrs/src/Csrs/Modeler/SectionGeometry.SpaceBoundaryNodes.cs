/*
 * Removes labels from nodes that belong only to space-boundary geometries. Node ids are first
 * gathered from boundary geometries, then kept only when every geometry containing them is a
 * boundary too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Csrs.DataModel.Entities;
using System.Runtime.CompilerServices;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        private List<int> GetSpaceBoundaryGeometryNodes()
        {
            // Distinct matters: a repeated id would make the dictionary Add below throw.
            List<int> nodes = m_sectionDataModel
                .GeometryList
                .Where(geomModel => geomModel.bIsSpaceBoundary)
                .Select(geomModel => geomModel.GeomNodeList)
                .SelectMany(p => p)
                .Distinct()
                .ToList();

            // A node in one boundary and one non-boundary geometry gets flags [true, false] and is
            // dropped.
            Dictionary<int, List<bool>> nodeBoundaryFlags = new Dictionary<int, List<bool>>();
            foreach (int nodeId in nodes)
            {
                IEnumerable<bool> flags = m_sectionDataModel
                    .GeometryList
                    .Where(geom => geom.GeomNodeList.Contains(nodeId))
                    .Select(geom => geom.bIsSpaceBoundary);
                nodeBoundaryFlags.Add(nodeId, flags.ToList());
            }

            return nodeBoundaryFlags
                .Where(entry => entry.Value.All(p => p))
                .Select(entry => entry.Key)
                .ToList();
        }

        private void RemoveSpaceBoundaryNodesLabel(INodeLabelManager m_NodeLabelManager)
        {
            // Nodes shared with any non-boundary geometry keep their labels.
            foreach (int nodeId in GetSpaceBoundaryGeometryNodes())
            {
                m_NodeLabelManager.RemoveLabel(nodeId);
            }
        }
    }
}
