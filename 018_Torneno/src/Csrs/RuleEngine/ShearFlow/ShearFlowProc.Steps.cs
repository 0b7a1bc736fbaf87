using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine.ShearFlow
{
    /// <summary>
    /// Written from the calls the solver's pieces make: the steps CalculateShearFlow runs, each
    /// made of the pieces that do the work, the small finders and filters its walks use, and the
    /// precision node coordinates are compared at.
    /// </summary>
    public partial class ShearFlowProc
    {
        /// <summary>
        /// Node coordinates (mm) are compared rounded to this many decimals.
        /// </summary>
        private static class rp
        {
            public const int digitValue = 3;
        }

        /// <summary>
        /// How far (mm) a node may lie from the centreline and from the lowest point and still
        /// count as the keel node.
        /// </summary>
        private const double CenterlineYTolerance = 1.0;
        private const double KeelZTolerance = 1.0;

        /// <summary>
        /// Nodes and elements, junctions and free ends, and the section's neutral axis and moment
        /// of inertia.
        /// </summary>
        private void InitializeShearData()
        {
            IdentifyShearNode();
            CalcSectionalProperties();
        }

        /// <summary>
        /// The open branches from the free ends to their junctions.
        /// </summary>
        private void InitializeJunctionData()
        {
            DetermineFreeEndPath();
        }

        /// <summary>
        /// The cells and open paths between junctions, as the section graph finds them.
        /// </summary>
        private void FindJunctionPaths()
        {
            LoadClsShr();
        }

        /// <summary>
        /// The closed cells, their orientation and the determinate paths cut from them.
        /// </summary>
        private void FindMainFlowPath()
        {
            ShearFlowSpaceIdentification();
            ClosedCellIdentification();
            DeterminatePathIdentification();
        }

        private void CalculatePathShearFlow()
        {
            DeterminateShearFlow();
        }

        private void ProcessIndeterminateShearFlow()
        {
            IndeterminateShearFlow();
        }

        /// <summary>
        /// The total flow at both ends of every element: its determinate flow plus the
        /// indeterminate flow of its cell, in the report's units (as IndeterminateShearFlow
        /// reports them for the cells' paths).
        /// </summary>
        private void SumShearFlow()
        {
            foreach (ShearElement element in m_sectionModel.ShearElementList)
            {
                element.SetTotalShearFlow_q_1(element.Flow_q_1 * 1000 + element.IndeterminateShFlow * 1000000);
                element.SetTotalShearFlow_q_2(element.Flow_q_2 * 1000 + element.IndeterminateShFlow * 1000000);
            }
        }

        private void CleanUp()
        {
            ClearMemory();
        }

        /// <summary>
        /// Marks the element as traced from the node it ends at.
        /// </summary>
        private void AddNodeElementMapping(ShearElement element)
        {
            if (!element.NodeMapping.Contains(element.EndNode.Key))
            {
                element.NodeMapping.Add(element.EndNode.Key);
            }
        }

        private ShearNode GetNodeByKey(int key)
        {
            return m_ShearNodeMap[key];
        }

        /// <summary>
        /// Tags the elements of a path with the cell and path they belong to.
        /// </summary>
        private void FindPath(List<ShearElement> path, int cellId, int pathId)
        {
            foreach (ShearElement element in path)
            {
                element.CellIdDSF = cellId;
                element.parentlsCell = pathId;
            }
        }

        /// <summary>
        /// Elements of a cell that no walk reached form a determinate path of their own.
        /// </summary>
        private void SaveLongitudinalStiffeneractionsPropertiesOnDSF(List<ShearElement> elements, int spaceId, int preEndNode, int lastElementId)
        {
            SaveDeterminatePath(elements, spaceId);
        }

        /// <summary>
        /// The determinate flow along an open path from its free end (where the flow is
        /// startFlow): each element, turned to run along the path, carries the flow its start
        /// receives to its end as the flow formula gives it; a path ending where determinate
        /// paths start hands its flow on to them.
        /// </summary>
        private void CalcUnClosedDeterminateShearFlow(List<ShearElement> path, double startFlow)
        {
            double flow = startFlow;
            // The path runs from its free end: a first element that ends there is turned too.
            ShearNode node = path.Count > 0 && FreeEndElementMap.ContainsKey(path[0].EndNode.Id) ? path[0].EndNode : null;
            foreach (ShearElement element in path)
            {
                if (node != null && element.EndNode.Id == node.Id)
                {
                    flipNodes_force(element);
                }
                element.qD = flow;
                element.Shear = m_shearFlowFormula.CalcTorsionalShear(element.qD, element.thickness / 1000.0, element.length / 1000.0,
                    element.endNode.z / 1000.0, element.startNode.z / 1000.0, m_sectionModel.E, m_sectionModel.v, CalcDeterminateForStiffener(element));
                element.endNode.EndDSF = element.Shear;
                flow = element.Shear;
                node = element.EndNode;
            }
            if (node != null && node.IsStartPath)
            {
                node.StartDSF += flow;
            }
        }
    }

    /// <summary>
    /// Finds the element of a cell that ends at the cell's new slit node.
    /// </summary>
    public class SlitNodeFinder
    {
        public int newSlitNodeId;

        public bool IsEndAtSlitNode(ShearElement element)
        {
            return element.EndNode.Id == newSlitNodeId;
        }
    }

    /// <summary>
    /// Collects the ids of a cell's elements.
    /// </summary>
    public class AttachedElementCollector
    {
        public List<int> _attacheElemIDLst;

        public void AddAttachedElementId(ShearElement element)
        {
            _attacheElemIDLst.Add(element.Id);
        }
    }

    /// <summary>
    /// The elements that are walls of a cell.
    /// </summary>
    public class SpaceElementFilter
    {
        public ShearSpaceModel space;

        public bool IsInSpace(ShearElement element)
        {
            return element.ConnectedCells.Contains(space.SpaceId);
        }
    }

    /// <summary>
    /// The elements a cell was built from.
    /// </summary>
    public class OrientationItem
    {
        public ShearSpaceModel SpaceModel;

        public bool IsItemInSpace(ShearElement element)
        {
            return SpaceModel.AttachedElementIDLst.Contains(element.Id);
        }
    }

    /// <summary>
    /// The next element of a walk round a cell: another element at the node just reached.
    /// </summary>
    public class ElementAtOtherNodeFilter
    {
        public ShearNode _othernode;
        public ShearElement _startElement;

        public bool IsConnectedToOtherNode(ShearElement element)
        {
            return !ReferenceEquals(element, _startElement) && (element.StartNode.Id == _othernode.Id || element.EndNode.Id == _othernode.Id);
        }
    }
}
