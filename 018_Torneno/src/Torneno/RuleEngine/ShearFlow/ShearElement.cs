/*
 * Models one structural element of a cross-section for the shear-flow rule engine as an Eyeshot
 * CompositeCurve. It carries the element's ids, its start and end ShearNode objects, plate length
 * and thickness, and the per-node flow values that callers store in it. Its raw coordinates live
 * in NodePts and in StartY, StartZ, EndY and EndZ. ShearFlowModel.InitElementConnection reads them
 * to add a line to the element's CurveList and to fill ShearNodePoints with nodes shared across
 * elements. SortPointsInYAscAndZAsc can then put a two-node element's nodes in Y-then-Z order. The
 * properties are plain get/set and do no checks.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;

namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearElement : CompositeCurve
    {
        int m_elementId, m_associatedElementID;
        List<int> m_attachedElementIds;
        List<int> m_associatedSpaceId;
        int m_determinatePathID;
        ShearNode m_startNode;
        ShearNode m_endNode;
        List<int> m_attachedStiffenerIdList;
        double m_length, m_thickness;
        /// <summary>
        /// InitElementConnection sets this to true for every element it processes.
        /// </summary>
        bool m_visited;
        bool m_slitElement;
        double m_startNodeDSF;
        double m_endNodeDSF;
        double m_phi, m_indeterminateShearFlow;
        double m_startNodeTSF, m_endNodeTSF;
        double m_sectionModulus, m_momentOfInertia;
        bool m_sharedElementForMainFlow;
        Double m_attachedStiffenersPhi;
        /// <summary>
        /// This starts at -1 in the constructor, while the other id fields start at 0.
        /// </summary>
        public int CellIdDSF;
        /// <summary>
        /// InitElementConnection appends one shared ShearNode for each point in NodePts, in NodePts
        /// order. A node is the same instance for every element whose point rounds to the same key,
        /// so a change to it is seen by all of those elements.
        /// </summary>
        public List<ShearNode> ShearNodePoints { get => m_shearNodePoints; set => m_shearNodePoints = value; }

        List<ShearNode> m_shearNodePoints;
        /// <summary>
        /// This is a flat coordinate array, allocated as six zeros. InitElementConnection turns it
        /// into points with Utility.DoublesToPointArray3D, and the points that match StartY/StartZ
        /// or EndY/EndZ within 1e-7 become the ends of the element's line.
        /// </summary>
        public double[] NodePts;
        public bool FLipped = false;
        /// <summary>
        /// Every list starts empty and non-null, so callers can add to it at once. NodePts starts
        /// as six zeros and CellIdDSF starts at -1; fields not set here keep the C# defaults of
        /// false and 0.
        /// </summary>
        public ShearElement() : base()
        {
            m_associatedElementID = 0;
            m_elementId = 0;
            m_associatedSpaceId = new List<int>();
            m_determinatePathID = 0;
            m_attachedStiffenerIdList = new List<int>();
            m_endNode = new ShearNode();
            m_startNode = new ShearNode();
            m_startNodeDSF = 0.0;
            m_thickness = 0.0;
            m_visited = false;
            m_slitElement = false;
            m_sectionModulus = 0.0;
            m_startNodeTSF = 0.0;
            m_phi = 0.0;
            m_momentOfInertia = 0.0;
            m_length = 0.0;
            m_indeterminateShearFlow = 0;
            m_endNodeTSF = 0;
            m_endNodeDSF = 0;
            m_endNode = new ShearNode();
            m_attachedStiffenersPhi = 0;
            CellIdDSF = -1;
            m_shearNodePoints = new List<ShearNode>();
            m_attachedElementIds = new List<int>();
            NodePts = new double[6];
        }
        public int ElementId
        {
            get { return m_elementId; }
            set { m_elementId = value; }
        }

        public List<int> AssociatedSpaceId
        {
            get { return m_associatedSpaceId; }
            set { m_associatedSpaceId = value; }
        }

        public int DeterminatePathID
        {
            get { return m_determinatePathID; }
            set { m_determinatePathID = value; }
        }

        public ShearNode StartNode
        {
            get { return m_startNode; }
            set { m_startNode = value; }
        }

        public ShearNode EndNode
        {
            get { return m_endNode; }
            set { m_endNode = value; }
        }

        public List<int> AttachedStiffenerIdList
        {
            get { return m_attachedStiffenerIdList; }
            set { m_attachedStiffenerIdList = value; }
        }

        public double PlateLength
        {
            get { return m_length; }
            set { m_length = value; }
        }

        public double Thickness
        {
            get { return m_thickness; }
            set { m_thickness = value; }
        }

        public bool Visited
        {
            get { return m_visited; }
            set { m_visited = value; }
        }

        public bool SlitElement
        {
            get { return m_slitElement; }
            set { m_slitElement = value; }
        }

        public double StartNodeDSF
        {
            get { return m_startNodeDSF; }
            set { m_startNodeDSF = value; }
        }

        public double EndNodeDSF
        {
            get { return m_endNodeDSF; }
            set { m_endNodeDSF = value; }
        }

        public double Phi
        {
            get { return m_phi; }
            set { m_phi = value; }
        }

        public double IndeterminateShearFlow
        {
            get { return m_indeterminateShearFlow; }
            set { m_indeterminateShearFlow = value; }
        }

        public double StartNodeTSF
        {
            get { return m_startNodeTSF; }
            set { m_startNodeTSF = value; }
        }

        public double EndNodeTSF
        {
            get { return m_endNodeTSF; }
            set { m_endNodeTSF = value; }
        }

        public double SectionModulus
        {
            get { return m_sectionModulus; }
            set { m_sectionModulus = value; }
        }

        public double MomentOfInertia
        {
            get { return m_momentOfInertia; }
            set { m_momentOfInertia = value; }
        }

        public int AssociatedElementID
        {
            get { return m_associatedElementID; }
            set { m_associatedElementID = value; }
        }

        public bool SharedElementForMainFlow
        {
            get
            {
                return m_sharedElementForMainFlow;
            }

            set
            {
                m_sharedElementForMainFlow = value;
            }
        }

        public double AttachedStiffenersPhi
        {
            get
            {
                return m_attachedStiffenersPhi;
            }

            set
            {
                m_attachedStiffenersPhi = value;
            }
        }

        /// <summary>
        /// The new modifier hides an inherited member of the same name; both get and set go through
        /// the inherited EndPoint.
        /// </summary>
        public new Point3D EndPt { get => EndPoint; set => EndPoint = value; }

        public int EyeShotRefernceId { get; set; }
        public List<int> AttachedElementIds { get => m_attachedElementIds; set => m_attachedElementIds = value; }

        double m_elementWidth;
        /// <summary>
        /// InitElementConnection compares these against points built from NodePts with a 1e-7
        /// tolerance. They must therefore hold the same coordinates as NodePts, not rounded ones,
        /// or no point will match.
        /// </summary>
        double m_endZ, m_endY, m_startZ, m_startY;
        public double ElementWidth { get => m_elementWidth; set => m_elementWidth = value; }

        public double EndY { get => m_endY; set => m_endY = value; }

        public double EndZ { get => m_endZ; set => m_endZ = value; }

        public double StartY { get => m_startY; set => m_startY = value; }
        public double StartZ { get => m_startZ; set => m_startZ = value; }

        bool m_isElementSelected;
        public bool IsSelected
        {
            get
            {
                return m_isElementSelected;
            }

            set
            {
                m_isElementSelected = value;
            }
        }
 
        int m_sectionID;
        public int SectionID { get => m_sectionID; set => m_sectionID = value; }

        public bool IsStartStiff;
        public bool IsEndStiff;
        public double startYoffset;
        public double startZoffset;
        public double endYoffset;
        public double endZoffset;
        public double startNodalArea;
        public double endNodalArea;
        public int startNodeId;
        public int endNodeId;
        /// <summary>
        /// Puts a two-node element's ShearNodePoints in ascending Y order, breaking a tie on Y by
        /// ascending Z. It returns false only when both nodes have the same Y and the same Z. The
        /// isSpaceModeling argument is not read by the body.
        /// </summary>
        public bool SortPointsInYAscAndZAsc(bool isSpaceModeling=true)
        {
            // Any count other than two leaves the list as it is and returns true.
            if (ShearNodePoints.Count == 2)
            {
                ShearNode shearNode_1 = ShearNodePoints[0];
                ShearNode shearNode_2 = ShearNodePoints[1];

                // Y is compared exactly, with no tolerance: Y = 5.0000001 counts as greater than Y
                // = 5.0, and Z is then not looked at.
                if (shearNode_1.Y > shearNode_2.Y)
                {
                    // Clearing and re-adding keeps the same list instance, so every holder of
                    // ShearNodePoints sees the new order.
                    ShearNodePoints.Clear();
                    ShearNodePoints.Add(shearNode_2);
                    ShearNodePoints.Add(shearNode_1);
                }
                else if (shearNode_1.Y == shearNode_2.Y)
                {
                    // For example, (Y 2, Z 9) then (Y 2, Z 1) has equal Y, so Z decides and the
                    // list becomes (2, 1), (2, 9).
                    if (shearNode_1.Z > shearNode_2.Z)
                    {
                        ShearNodePoints.Clear();
                        ShearNodePoints.Add(shearNode_2);
                        ShearNodePoints.Add(shearNode_1);
                    }
                    else if (shearNode_1.Z < shearNode_2.Z)
                    {
                        // This order is already correct; rebuilding the list leaves it the same.
                        ShearNodePoints.Clear();
                        ShearNodePoints.Add(shearNode_1);
                        ShearNodePoints.Add(shearNode_2);
                    }
                    else if (shearNode_1.Z == shearNode_2.Z)
                    {
                        // The two nodes coincide in Y and Z, so no order exists. The list is left
                        // unchanged and false is returned.
                        return false;
                    }
                }
                else if (shearNode_1.Y < shearNode_2.Y)
                {
                    // For example, (Y 1, Z 7) then (Y 4, Z 0) already has ascending Y, so it stays
                    // as it is and Z is ignored.
                    ShearNodePoints.Clear();
                    ShearNodePoints.Add(shearNode_1);
                    ShearNodePoints.Add(shearNode_2);
                }
            }
            return true;
        }
    }
}
