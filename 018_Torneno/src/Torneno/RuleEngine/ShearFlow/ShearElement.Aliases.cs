/*
 * Gives an element's members many extra names, so code written against any of them shares one
 * value: a write through one name is read back through every other name for the same member. Most
 * names forward to a backing member both ways. A few, such as the cell list, the closed flag and
 * the sign flag, keep their own storage here, and their extra names forward to that storage
 * instead. No name computes anything, so the last write through any name wins.
 */
using System.Collections.Generic;

// The other names the solver's pieces give an element's members; each reads and writes the one
// member ShearElement.cs declares.
namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearElement
    {
        /// <summary>
        /// These four integer names and ElementId are one value, so assigning lineNo also renumbers
        /// Id and ID.
        /// </summary>
        public int Id { get => ElementId; set => ElementId = value; }
        public int ID { get => ElementId; set => ElementId = value; }
        public int elemId { get => ElementId; set => ElementId = value; }
        public int lineNo { get => ElementId; set => ElementId = value; }
        public int csrs43ElemId { get => AssociatedElementID; set => AssociatedElementID = value; }

        // Start node (i) and end node (k).
        public ShearNode startNode { get => StartNode; set => StartNode = value; }
        /// <summary>
        /// iNode, Nd1, FNode and BackwardNode all return StartNode, so reassigning any of them
        /// moves the element's start for every caller; the end names below work the same way with
        /// EndNode.
        /// </summary>
        public ShearNode iNode { get => StartNode; set => StartNode = value; }
        public ShearNode Nd1 { get => StartNode; set => StartNode = value; }
        public ShearNode FNode { get => StartNode; set => StartNode = value; }
        public ShearNode BackwardNode { get => StartNode; set => StartNode = value; }
        public ShearNode endNode { get => EndNode; set => EndNode = value; }
        public ShearNode kNode { get => EndNode; set => EndNode = value; }
        public ShearNode Nd2 { get => EndNode; set => EndNode = value; }
        public ShearNode TNode { get => EndNode; set => EndNode = value; }
        public ShearNode ForwardNode { get => EndNode; set => EndNode = value; }

        public double thickness { get => Thickness; set => Thickness = value; }
        /// <summary>
        /// These four length names set PlateLength directly and do not recompute it from the
        /// coordinates below, and the coordinate setters leave PlateLength unchanged.
        /// </summary>
        public double length { get => PlateLength; set => PlateLength = value; }
        public double lread { get => PlateLength; set => PlateLength = value; }
        public double Length { get => PlateLength; set => PlateLength = value; }
        public double Distance { get => PlateLength; set => PlateLength = value; }
        public double startYCord { get => StartY; set => StartY = value; }
        public double startZCord { get => StartZ; set => StartZ = value; }
        public double endYCord { get => EndY; set => EndY = value; }
        public double endZCord { get => EndZ; set => EndZ = value; }

        // Determinate flow at the start (i) and at the end (k) of the element, total flow at each
        // end, the indeterminate (closed cell) flow and the element's phi term.
        public double qD { get => StartNodeDSF; set => StartNodeDSF = value; }
        /// <summary>
        /// SetShearFlow and ShearFlow further down write this same start flow, so any of them
        /// replaces what the others stored.
        /// </summary>
        public double PorefactHor { get => StartNodeDSF; set => StartNodeDSF = value; }
        public double Flow_q_1 { get => StartNodeDSF; set => StartNodeDSF = value; }
        public double LoadedShearFlow { get => StartNodeDSF; set => StartNodeDSF = value; }
        /// <summary>
        /// DeterminateShFlow holds the end flow, not the start flow, even though qD and the other
        /// start names sit just above it.
        /// </summary>
        public double Shear { get => EndNodeDSF; set => EndNodeDSF = value; }
        public double Flow_q_2 { get => EndNodeDSF; set => EndNodeDSF = value; }
        public double DeterminateShFlow { get => EndNodeDSF; set => EndNodeDSF = value; }
        public double IndeterminateShFlow { get => IndeterminateShearFlow; set => IndeterminateShearFlow = value; }
        // The cell's indeterminate flow times the element's l/t.
        public double indeterminateVale { get; set; }
        public double nodeIndetermineShFn { get => Phi; set => Phi = value; }
        public double StiffenerDSF { get => AttachedStiffenersPhi; set => AttachedStiffenersPhi = value; }

        public void SetIndeterminateShFlow(double indetermineShFlow) => IndeterminateShearFlow = indetermineShFlow;
        /// <summary>
        /// This file gives the total flows at each end no property names, so these two methods are
        /// the only way it offers to write them.
        /// </summary>
        public void SetTotalShearFlow_q_1(double flow) => StartNodeTSF = flow;
        public void SetTotalShearFlow_q_2(double flow) => EndNodeTSF = flow;
        public void SetShearFlow(double flow) => StartNodeDSF = flow;
        public double ShearFlow { get => StartNodeDSF; set => StartNodeDSF = value; }

        // The cell the element's flow belongs to and the cells it bounds.
        public int SpaceID { get => CellIdDSF; set => CellIdDSF = value; }
        public int Spaceid { get => CellIdDSF; set => CellIdDSF = value; }
        public List<int> ChangePointLst { get => AssociatedSpaceId; set => AssociatedSpaceId = value; }
        public List<int> ConnectedElements { get => AttachedElementIds; set => AttachedElementIds = value; }
        // The cells whose wall the element is (one, or two for a wall between cells).
        public List<int> ConnectedCells { get; } = new List<int>();
        /// <summary>
        /// These three names return the same list object, so an Add through iStiffenerApplied also
        /// shows up in cellNoOfWall and ConnectedCells.
        /// </summary>
        public List<int> cellNoOfWall => ConnectedCells;
        public List<int> LinkNeighborCellspaces => ConnectedCells;
        public List<int> iStiffenerApplied => ConnectedCells;
        // The 1-based number of the determinate path the element lies on (0: none).
        public int parentlsCell { get => DeterminatePathID; set => DeterminatePathID = value; }
        // First and second moments of the element's area about the baseline.
        public double Sigmax { get => SectionModulus; set => SectionModulus = value; }
        public double slopeElement { get => SectionModulus; set => SectionModulus = value; }
        public double Sigmay { get => MomentOfInertia; set => MomentOfInertia = value; }
        public double bendingMomentS { get => MomentOfInertia; set => MomentOfInertia = value; }
        public ShearSpaceModel CellSpaceModel { get; set; }
        public DeterminateShearFlowPath DeterminatePath { get; set; }
        /// <summary>
        /// StartPathId shares DeterminatePathID with parentlsCell, while EndPathId has separate
        /// storage, so setting one end's path id leaves the other unchanged.
        /// </summary>
        public int StartPathId { get => DeterminatePathID; set => DeterminatePathID = value; }
        public int EndPathId { get; set; }

        // Walk state.
        public bool pathflag { get => Visited; set => Visited = value; }
        public bool UserData1 { get => Visited; set => Visited = value; }
        public bool IsVisitedDSF { get => Visited; set => Visited = value; }
        public bool participatedInAPath { get => Visited; set => Visited = value; }
        public bool IsSlitElement { get => SlitElement; set => SlitElement = value; }
        public bool commonWall { get => SharedElementForMainFlow; set => SharedElementForMainFlow = value; }
        public bool isSkippedPath { get; set; }
        /// <summary>
        /// IsCheck and isStart below are further names for this stored flag, so marking an element
        /// as a start also marks it closed.
        /// </summary>
        public bool IsClosed { get; set; }
        public bool IsCheck { get => IsClosed; set => IsClosed = value; }
        public bool isStart { get => IsClosed; set => IsClosed = value; }
        public bool IsPositiveSF { get; set; }
        public void SetIsPositiveSF(bool positive) => IsPositiveSF = positive;
        public int ElementNo { get; set; }
        public int SortOrder { get; set; }
        public double vectorSum { get; set; }
        /// <summary>
        /// These lists are created with the element and have no setters, so they start empty and
        /// are filled in place.
        /// </summary>
        public List<int> NodeMapping { get; } = new List<int>();
        public List<ShearNode> UnconnectedNodes { get; } = new List<ShearNode>();
        public List<int> TrvAlongBranch { get; } = new List<int>();
        public List<int> vecListStartPanel { get; } = new List<int>();
        public int StartJunctionid { get; set; }
    }
}
