using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Represent structural element
    /// </summary>
    public class ShearElement
    {
        /// <summary>
        /// ID of element. 
        /// </summary>
        private Csrs.Common.Base.DataAttribute<int> m_elementId;
        /// <summary>
        /// Structural Member ID that assigned to this element.
        /// </summary>
        private List<int> m_associatedSpaceId;

        /// <summary>
        /// ID of Structural Member of algorithm known determinate shear flow.
        /// </summary>
        private Csrs.Common.Base.DataAttribute<int> m_determinatePathID;

        /// <summary>
        /// ID of an associated strake.
        /// </summary>      
        private Csrs.Common.Base.DataAttribute<int> m_associatedStrakeID;

        /// <summary>
        /// Node of start point
        /// </summary>
        private ShearNodes m_startNode;
        /// <summary>
        /// Node of end point 
        /// </summary>
        private ShearNodes m_endNode;
        /// <summary>
        /// List of stiffeners that is attached on this shear element.
        /// </summary>
        private List<int> m_attachedStiffenerIdList;

        /// <summary>
        /// Length of space element
        /// </summary>
        private Csrs.Common.Base.DataAttribute<double> m_length;
        /// <summary>
        ///Thickness of the plate being represented by the element
        /// </summary>
        private Csrs.Common.Base.DataAttribute<double> m_thickness;
        /// <summary>
        /// Indicate whether an element is visited or not
        /// </summary>
        private bool m_visited;
        /// <summary>
        /// indicate whether an element is represent a slit element in the space or not.
        /// </summary>
        private bool m_slitElement;
        /// <summary>
        /// Shear flow of start node
        /// </summary>
        private Csrs.Common.Base.DataAttribute<double> m_startNodeDSF;
        /// <summary>
        /// Shear flow of end node
        /// </summary>
        private Csrs.Common.Base.DataAttribute<double> m_endNodeDSF;
        /// <summary>
        /// Phi of the plate element used to calculate the shear flow
        /// </summary>
        private Csrs.Common.Base.DataAttribute<double> m_phi;
        /// <summary>
        /// Indeterminate shear flow 
        /// </summary>
        private Csrs.Common.Base.DataAttribute<double> m_indeterminateShearFlow;
        /// <summary>
        /// Shear stress of strake node1
        /// </summary>
        private Csrs.Common.Base.DataAttribute<double> m_satarNodeTSF;
        /// <summary>
        /// Shear stress of strake node2
        /// </summary>
        private Csrs.Common.Base.DataAttribute<double> m_endNodeTSF;
        /// <summary>
        /// the section modulus
        /// </summary>
        private Csrs.Common.Base.DataAttribute<double> m_sectionModulus;
        /// <summary>
        /// Moment of inertia used for shear flow calculation
        /// </summary>
        private Csrs.Common.Base.DataAttribute<double> m_momentOfInertia;
       /// <summary>
        /// Shear Efficiency
       /// </summary>
        private Csrs.Common.Base.DataAttribute<double> m_shearEfficiency;

        /// <summary>
        /// It idicate whether this element is used for determinate shear flow calculation.
        /// </summary>
        private bool m_sharedElementForMainFlow;

        /// <summary>
        /// Phi contributed by the stiffeners attached to this element, kept apart from the plate's
        /// own Phi; starts at zero so an element with no stiffeners adds nothing.
        /// </summary>
        private Csrs.Common.Base.DataAttribute<double>  m_attachedStiffenersPhi;

        /// <summary>
        /// Used to determine whether this element is on centerline or not
        /// </summary>
        private bool m_isCLElement;

        /// <summary>
        /// Child constructor
        /// </summary>
        public ShearElement()
        {
            // Overwritten further down with an explicit zero; both give a new attribute per
            // instance, so no two elements share one.
            m_associatedStrakeID = new Csrs.Common.Base.DataAttribute<int>();
            m_elementId = new Csrs.Common.Base.DataAttribute<int>(0);
            // The 0 is a starting capacity, not an entry: a new element belongs to no space until
            // IDs are added.
            m_associatedSpaceId = new List<int>(0);
            m_determinatePathID = new Csrs.Common.Base.DataAttribute<int>(0);
            m_attachedStiffenerIdList = new List<int>();
            // The end node is created again further down, so the instance built here is replaced
            // before the constructor returns.
            m_endNode = new ShearNodes();
            m_startNode = new ShearNodes();
            m_startNodeDSF = new Common.Base.DataAttribute<double>(0);
            m_thickness = new Csrs.Common.Base.DataAttribute<double>(0);
            // Visited and SlitElement start false so a traversal treats every fresh element as
            // unseen and as a normal plate.
            m_visited = false;
            m_slitElement = false;
            m_shearEfficiency= new Csrs.Common.Base.DataAttribute<double>(0);
            // Starts false; only elements later marked as shared take part in the determinate
            // (main) flow.
            m_sharedElementForMainFlow = false;
            m_sectionModulus = new Csrs.Common.Base.DataAttribute<double>(0);
            m_satarNodeTSF = new Csrs.Common.Base.DataAttribute<double>(0);
            m_phi = new Csrs.Common.Base.DataAttribute<double>(0);
            m_momentOfInertia = new Csrs.Common.Base.DataAttribute<double>(0);
            m_length= new Csrs.Common.Base.DataAttribute<double>(0);
            m_indeterminateShearFlow = new Csrs.Common.Base.DataAttribute<double>(0);
            m_endNodeTSF = new Csrs.Common.Base.DataAttribute<double>(0);
            m_endNodeDSF= new Common.Base.DataAttribute<double>(0);
            // Replaces the end node created above; StartNode and EndNode are always distinct
            // objects after construction.
            m_endNode = new ShearNodes();
            m_associatedStrakeID = new Common.Base.DataAttribute<int>(0);
            // Elements are off the centerline unless a caller sets this flag.
            m_isCLElement = false;
            m_attachedStiffenersPhi = new Common.Base.DataAttribute<double>(0);


        }
        /// <summary>
        /// ShearEfficiency of element
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double> ShearEfficiency
        {
            get { return m_shearEfficiency; }
            set { m_shearEfficiency = value; }
        }
        /// <summary>
        /// ID of element.
        /// </summary>
        public Csrs.Common.Base.DataAttribute<int> ElementId
        {
            get { return m_elementId; }
            set { m_elementId = value; }
        }
        /// <summary>
        /// Structural Member ID that assigned to this element.
        /// </summary>
        public List<int> AssociatedSpaceId
        {
            // The setter swaps the whole list; callers holding the old list no longer see this
            // element's changes.
            get { return m_associatedSpaceId; }
            set { m_associatedSpaceId = value; }
        }

        /// <summary>
        /// ID of Structural Member of algorithm known determinate shear flow.
        /// </summary>
        public Csrs.Common.Base.DataAttribute<int> DeterminatePathID
        {
            get { return m_determinatePathID; }
            set { m_determinatePathID = value; }
        }

        /// <summary>
        /// Node of start point
        /// </summary>
        public ShearNodes StartNode
        {
            get { return m_startNode; }
            set { m_startNode = value; }
        }
        /// <summary>
        /// Node of end point 
        /// </summary>
        public ShearNodes EndNode
        {
            get { return m_endNode; }
            set { m_endNode = value; }
        }
        /// <summary>
        /// List of stiffeners that is attached on this shear element.
        /// </summary>
        public List<int> AttachedStiffenerIdList
        {
            // Stiffener IDs only; the stiffener objects live elsewhere and are looked up by ID.
            get { return m_attachedStiffenerIdList; }
            set { m_attachedStiffenerIdList = value; }
        }
       /// <summary>
       /// Length of space element
       /// </summary>
        public Csrs.Common.Base.DataAttribute<double> Length
        {
            get { return m_length; }
            set { m_length = value; }
        }
        /// <summary>
        ///Thickness of the plate being represented by the element
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double> Thickness
        {
            get { return m_thickness; }
            set { m_thickness = value; }
        }
        /// <summary>
        /// Indicate whether an element is visited or not
        /// </summary>
        public bool Visited
        {
            // Traversal marker; it is never reset here, so a caller running a second pass must
            // clear it first.
            get { return m_visited; }
            set { m_visited = value; }
        }
        /// <summary>
        /// indicate whether an element is represent a slit element in the space or not.
        /// </summary>
        public bool SlitElement
        {
            get { return m_slitElement; }
            set { m_slitElement = value; }
        }
        /// <summary>
        /// Shear flow of start node
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double> StartNodeDSF
        {
            get { return m_startNodeDSF; }
            set { m_startNodeDSF = value; }
        }
        /// <summary>
        /// Shear flow of end node
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double> EndNodeDSF
        {
            get { return m_endNodeDSF; }
            set { m_endNodeDSF = value; }
        }
        /// <summary>
        /// Phi of the plate element used to calculate the shear flow
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double> Phi
        {
            get { return m_phi; }
            set { m_phi = value; }
        }
        /// <summary>
        /// Indeterminate shear flow 
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double> IndeterminateShearFlow
        {
            get { return m_indeterminateShearFlow; }
            set { m_indeterminateShearFlow = value; }
        }
        /// <summary>
        /// Shear stress of strake node1
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double> SatarNodeTSF
        {
            // Start-node counterpart of EndNodeTSF; the name is used as it stands and renaming it
            // breaks any code bound to it.
            get { return m_satarNodeTSF; }
            set { m_satarNodeTSF = value; }
        }
        /// <summary>
        /// Shear stress of strake node2
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double> EndNodeTSF
        {
            get { return  m_endNodeTSF; }
            set { m_endNodeTSF = value; }
        }
        /// <summary>
        /// the section modulus
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double> SectionModulus
        {
            get { return m_sectionModulus; }
            set { m_sectionModulus = value; }
        }
        /// <summary>
        /// Moment of inertia used for shear flow calculation
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double> MomentOfInertia
        {
            get { return m_momentOfInertia; }
            set { m_momentOfInertia = value; }
        }
        /// <summary>
        /// ID of an associated strake.
        /// </summary>
        public Csrs.Common.Base.DataAttribute<int> AssociatedStrakeID
        {
            get { return m_associatedStrakeID; }
            set { m_associatedStrakeID = value; }
        }
        /// <summary>
        /// It idicate whether this element is used for determinate shear flow calculation.
        /// </summary>
        public bool SharedElementForMainFlow
        {
            get { return m_sharedElementForMainFlow; }
            set { m_sharedElementForMainFlow = value; }
        }


        /// <summary>
        /// Stiffener share of Phi for this element, kept separate from Phi of the plate itself.
        /// </summary>
        public Csrs.Common.Base.DataAttribute<double> AttachedStiffenersPhi
        {
            get { return m_attachedStiffenersPhi; }
            set { m_attachedStiffenersPhi = value; }
        }

        /// <summary>
        /// True when this element lies on the centerline; false by default.
        /// </summary>
        public bool IsCLElement
        {
            get { return m_isCLElement; }
            set { m_isCLElement = value; }
        }
            // The names the shear-flow procedure's steps (017 ShearFlowProcedure.*) give these members.
        public ShearNodes ShearNodeA { get { return StartNode; } set { StartNode = value; } }
        public ShearNodes ShearNodeB { get { return EndNode; } set { EndNode = value; } }
        public ShearNodes FirstNode { get { return StartNode; } }
        public ShearNodes SecondNode { get { return EndNode; } }
        public ShearNodes Node1 { get { return StartNode; } }
        public ShearNodes Node2 { get { return EndNode; } }
        public ShearNodes Point1 { get { return StartNode; } }
        public ShearNodes Point2 { get { return EndNode; } }
        public ShearNodes FirstCoutourPoint { get { return StartNode; } }
        public ShearNodes SecondCoutourPoint { get { return EndNode; } }
        // The slit step (ShearFlowProcedure.SlitsAndMainPath) names the element's ends the other way round.
        public ShearNodes GetStartNode() { return EndNode; }
        public ShearNodes GetEndNode() { return StartNode; }
        public void SetFirstNode(ShearNodes node) { StartNode = node; }
        public void SetSecondNode(ShearNodes node) { EndNode = node; }
        public int StartNodeId { get { return StartNode.ShearNodeId.Value; } }
        public int EndNodeId { get { return EndNode.ShearNodeId.Value; } }
        public double StartX { get { return StartNode.NodeY.Value; } }
        public double StartZ { get { return StartNode.NodeZ.Value; } }
        public double Y { get { return StartNode.NodeY.Value; } }
        public double Z { get { return StartNode.NodeZ.Value; } }
        public Csrs.Common.Base.DataAttribute<double> YPointInner { get { return StartNode.NodeY; } }
        public Csrs.Common.Base.DataAttribute<double> YPointOuter { get { return EndNode.NodeY; } }
        public Csrs.Common.Base.DataAttribute<double> ZPointInner { get { return StartNode.NodeZ; } }
        public Csrs.Common.Base.DataAttribute<double> ZPointOuter { get { return EndNode.NodeZ; } }
        public bool IsAttachedOrCommonNode(ShearNodes node) { return StartNode == node || EndNode == node; }

        public int Id { get { return ElementId.Value; } }
        public int GetId() { return ElementId.Value; }
        public int ElementNo { get { return ElementId.Value; } set { ElementId.Value = value; } }
        public void SetElementId(int id) { ElementId.Value = id; }
        public Csrs.Common.Base.DataAttribute<int> ElementID { get { return ElementId; } }
        public Csrs.Common.Base.DataAttribute<int> ShearElementId { get { return ElementId; } }

        public List<int> AssociatedSpaceList { get { return AssociatedSpaceId; } }
        public List<int> AttachedShearSpaceIds { get { return AssociatedSpaceId; } }
        public List<int> ShearSpaceModelIdList { get { return AssociatedSpaceId; } }
        public List<int> GetSpaceUsageIds() { return AssociatedSpaceId; }
        /// <summary>An element bounding only one space (or none) lies on the section's boundary.</summary>
        public bool IsBoundaryElement() { return AssociatedSpaceId.Count <= 1; }

        public List<int> StiffenerList { get { return AttachedStiffenerIdList; } }
        public List<int> StiffenerNumList { get { return AttachedStiffenerIdList; } }
        public List<int> GetAttachedStiffenersIds() { return AttachedStiffenerIdList; }
        public void SetStiffenerNumList(IEnumerable<int> ids) { AttachedStiffenerIdList = new List<int>(ids); }

        private StrakeModel m_strake;
        /// <summary>The strake the element lies on; setting it sets AssociatedStrakeID.</summary>
        public StrakeModel Strake { get { return m_strake; } set { m_strake = value; if (value != null) AssociatedStrakeID.Value = value.StrakeID.Value; } }

        public double Distance { get { return Length.Value; } set { Length.Value = value; } }
        public Csrs.Common.Base.DataAttribute<double> Height { get { return Length; } }
        public void SetThickness(double thickness) { Thickness.Value = thickness; }
        /// <summary>The thickness the element carries in the shear flow (equivalent thickness of a curved element).</summary>
        public double Angle { get { return Thickness.Value; } set { Thickness.Value = value; } }

        public Csrs.Common.Base.DataAttribute<double> MOIY { get { return MomentOfInertia; } }
        public Csrs.Common.Base.DataAttribute<double> SMY { get { return SectionModulus; } }
        public bool IsOnCenterLine { get { return IsCLElement; } set { IsCLElement = value; } }
        public bool IsSlitted { get { return SlitElement; } }
        public void SetSlitCreationStatus(bool value) { SlitElement = value; }
        public bool GetSlitCreationStatus() { return SlitElement; }
        private List<double> SlitNodesDisposition { get; } = new List<double>();
        public List<double> GetSlitNodesDisposition() { return SlitNodesDisposition; }
        private bool CompartmentUsage { get; set; }
        public void SetCompartmentUsage(bool value) { CompartmentUsage = value; }
        public bool GetCompartmentUsage() { return CompartmentUsage; }
        public bool GetCompartmentStatus() { return CompartmentUsage; }
        public bool PathDone { get { return Visited; } set { Visited = value; } }
        public bool IsPathPending { get { return !Visited; } }
        public bool ClosedCell { get; set; }
        public bool ThreeDim { get; set; }
        public bool Active { get; set; } = true;
        public bool IsStraight { get; set; } = true;

        public Csrs.Common.Base.DataAttribute<double> Pointa { get { return StartNodeDSF; } }
        public Csrs.Common.Base.DataAttribute<double> Pointc { get { return EndNodeDSF; } }
        public Csrs.Common.Base.DataAttribute<double> Pointb { get { return IndeterminateShearFlow; } }
    }
}
