using System.Collections.Generic;
using devDept.Geometry;

// The node, cell and path classes of the shear-flow solver, written from the solver's calls. Its
// pieces name the same member in several ways (Id, ID, NodeId, Number, Key, entityID ...); each
// other name reads and writes the one member.
namespace Csrs.RuleEngine.ShearFlow
{
    /// <summary>
    /// A node of the section: its id and position (y across, z up, x along the ship, mm), the
    /// stiffener lumped on it and what the flow paths record on it.
    /// </summary>
    public partial class ShearNode : Point3D
    {
        public ShearNode()
        {
        }

        public ShearNode(double x, double y, double z) : base(x, y, z)
        {
        }

        public int NodeId { get; set; }
        public int Id { get => NodeId; set => NodeId = value; }
        public int ID { get => NodeId; set => NodeId = value; }
        public int nodeId { get => NodeId; set => NodeId = value; }
        public int Number { get => NodeId; set => NodeId = value; }
        public int Key { get => NodeId; set => NodeId = value; }
        public int entityID { get => NodeId; set => NodeId = value; }
        public int lineNo { get => NodeId; set => NodeId = value; }

        /// <summary>
        /// Key of the node in the section's node map (its rounded coordinates).
        /// </summary>
        public string KeyId { get; set; }

        public double x { get => X; set => X = value; }
        public double YCord { get => Y; set => Y = value; }
        public double ZCord { get => Z; set => Z = value; }
        public double y { get => Y; set => Y = value; }
        public double z { get => Z; set => Z = value; }
        public double ShearCoorYpoint1 => Y;
        public double ShearCoorZpoint1 => Z;
        public Point3D Center => this;
        public Point3D Position => this;

        /// <summary>
        /// Distances to the nodes joined to this one, by their keys.
        /// </summary>
        public Dictionary<string, double> EdgeLengths { get; } = new Dictionary<string, double>();

        /// <summary>
        /// The stiffener lumped on the node: its area (mm2) and its centroid's offset from the node.
        /// </summary>
        public bool IsStiff { get; set; }
        public double nodalArea { get; set; }
        public double yoffset { get; set; }
        public double zoffset { get; set; }

        /// <summary>
        /// What the determinate flow records on the node: the path it starts or ends, the flow
        /// seeded at a path start and the flow an incoming element delivers.
        /// </summary>
        public bool IsStartPath { get; set; }
        public bool IsEndPath { get; set; }
        public int StartPathId { get; set; }
        public double StartDSF { get; set; }
        public double EndDSF { get; set; }
        // A node where a determinate path starts or ends.
        public bool isBoundaryNode => IsStartPath || IsEndPath;
        // The slit node of a cell (where its walk starts and its determinate flow is zero).
        public bool Isslit { get => IsVisited; set => IsVisited = value; }
        public bool IsVisited { get; set; }
        public bool IsLocked { get; set; }
        public bool IsCheck { get => IsVisited; set => IsVisited = value; }
        public bool IsCenter { get; set; }
    }

    /// <summary>
    /// A closed cell of the section: its walls in order round the cell and the slit that opens it.
    /// </summary>
    public partial class ClosedCell
    {
        public ClosedCell()
        {
        }

        public ClosedCell(int id, int startNodeId)
        {
            ID = id;
            StartNodeId = startNodeId;
        }

        public int ID { get; set; }
        public int CellspaceId { get => StartNodeId; set => StartNodeId = value; }
        public int CellSpaceID { get => ID; set => ID = value; }
        public int SpaceID { get => ID; set => ID = value; }
        public int cellNoOfWall { get => ID; set => ID = value; }
        public int StartNodeId { get; set; }
        public int CurrentJunctionNodeID { get; set; }

        public List<ShearElement> ShearElements { get; set; } = new List<ShearElement>();
        public List<ShearElement> ShearElemLst { get => ShearElements; set => ShearElements = value; }
        public List<ShearElement> Elements { get => ShearElements; set => ShearElements = value; }
        public List<ShearElement> closedCellElementList { get => ShearElements; set => ShearElements = value; }

        public ShearNode SlitNode { get; set; }
        public ShearElement SlitElement { get; set; }
        public int SlitNodeId { get; set; }

        public int TouchPoints { get => ID; set => ID = value; }
    }

    /// <summary>
    /// A cell or open path found by the section graph: its node ids and status.
    /// </summary>
    public partial class HamiltonCell
    {
        public int SpaceId { get; set; }
        public int Status { get; set; }
        public int StartNodeId { get; set; }
        public List<int> ShearNodes { get; } = new List<int>();
    }

    /// <summary>
    /// A run of elements along which the determinate flow is carried from its start to its end.
    /// </summary>
    public partial class DeterminateShearFlowPath
    {
        public int PathId { get; set; }
        public int ID { get => PathId; set => PathId = value; }
        public int pathId { get => PathId; set => PathId = value; }
        public int pathIdx { get => PathId; set => PathId = value; }

        public int CellspaceId { get; set; }
        public int CellId { get => CellspaceId; set => CellspaceId = value; }
        public int cellNo { get => CellspaceId; set => CellspaceId = value; }
        public int ParentCellspaceId { get; set; }
        public int NextspaceId { get; set; }
        public List<int> CellspaceIdList { get; } = new List<int>();

        public List<ShearElement> ShearElements { get; set; } = new List<ShearElement>();
        public List<ShearElement> ShearElemLst { get => ShearElements; set => ShearElements = value; }
        public List<ShearElement> ShearElementLst { get => ShearElements; set => ShearElements = value; }
        public List<ShearElement> shearElementList { get => ShearElements; set => ShearElements = value; }
        public List<ShearElement> OpenElementList { get => ShearElements; set => ShearElements = value; }
        public List<ShearElement> elements { get => ShearElements; set => ShearElements = value; }
        public List<ShearElement> pathLink { get => ShearElements; set => ShearElements = value; }

        public int Flag { get; set; }
        public int Direction { get => Flag; set => Flag = value; }
        public bool IsBody { get; set; }
        public bool IsClosed { get; set; }

        /// <summary>
        /// A path whose flow needs no other path's flow first.
        /// </summary>
        public bool isIndependent { get; set; }

        public void AddCellspaceIdList(int cellId)
        {
            if (!CellspaceIdList.Contains(cellId))
            {
                CellspaceIdList.Add(cellId);
            }
        }
    }

    /// <summary>
    /// A space (cell) of the section as the solver records it: its id, slit node, touching junctions
    /// and attached elements.
    /// </summary>
    public partial class ShearSpaceModel
    {
        public int SpaceId { get; set; }
        public ShearNode SlitNode { get; set; }
        public int TouchPoints { get => SpaceId; set => SpaceId = value; }
        public ShearNode Endnode { get => SlitNode; set => SlitNode = value; }
        public bool CW { get; set; }
        public List<int> shearElementlistDSF { get => AttachedElementIDLst; set => AttachedElementIDLst = value; }
        public List<int> AttachedElementIDLst { get; set; } = new List<int>();
        public List<int> AttachElemIDLst { get => AttachedElementIDLst; set => AttachedElementIDLst = value; }

        /// <summary>
        /// Takes the given elements as the space's attached elements.
        /// </summary>
        public void ReCalculateSpace(List<int> attachedElementIds)
        {
            AttachedElementIDLst = new List<int>(attachedElementIds);
        }
    }

    /// <summary>
    /// A stiffener lumped on a node of the section: its area (mm2), its position and offset (mm)
    /// and the determinate flow it adds.
    /// </summary>
    public partial class StiffenerProperty
    {
        public int ElementId { get; set; }
        public int propid { get => ElementId; set => ElementId = value; }
        public bool IsStiffener { get; set; }
        public double Thickness { get; set; }
        public double area { get; set; }
        public double StartY { get; set; }
        public double StartZ { get; set; }
        public double y { get => StartY; set => StartY = value; }
        public double z { get => StartZ; set => StartZ = value; }
        public double width { get => StartZ; set => StartZ = value; }
        public double yoffset { get; set; }
        public double zoffset { get; set; }
        public int startNodeId { get; set; }
        public int endNodeId { get; set; }
        public double DeterminateShearFlow { get; set; }
    }
}
