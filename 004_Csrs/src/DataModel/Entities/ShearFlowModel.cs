/*
 * Describes a cross-section for shear-flow work. ShearFlowModel holds lists of nodes, elements,
 * spaces and determinate flow paths, plus five double totals for the section. ShearNodes is a
 * single node with an id, a breadth coordinate Y, a height coordinate Z, and slit and arc flags.
 * Most of its members are aliases over those same few fields, so any name reads or writes one
 * shared value. Newtonsoft.Json writes the lists, while the JsonIgnore attribute keeps the five
 * totals out of the output.
 */
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    ///     For Shear flow of section
    /// </summary>
    public class ShearFlowModel
    {
        /// <summary>
        /// Two fields are exposed under different names: m_shearElementList as
        /// ShearElementNodelList and m_shearSpacelList as ShearSpaceList. Serialized output uses
        /// the property names, not the field names.
        /// </summary>
        private List<ShearNodes> m_shearNodeList;
        private List<ShearElement> m_shearElementList;
        private List<ShearSpaceModel> m_shearSpacelList;
        private List<DeterminateShearFlowPath> m_determinateShearPath;
        private DataAttribute<double> m_shearTotalSMOfSection;
        private DataAttribute<double> m_shearTotalMIOfSection;
        private DataAttribute<double> m_shearTotalAreaOfSection;
        private DataAttribute<double> m_neutralAxisHeight;
        private DataAttribute<double> m_sectionMI;

        public ShearFlowModel()
        {
            // The constructor starts every list empty and every total at 0.0, so a new model can
            // be added to or read without a null check until a setter replaces one of them.
            m_shearNodeList = new List<ShearNodes>();
            m_shearElementList = new List<ShearElement>();
            m_shearSpacelList = new List<ShearSpaceModel>();
            m_determinateShearPath = new List<DeterminateShearFlowPath>();
            m_neutralAxisHeight = new DataAttribute<double>(0.0);
            m_sectionMI = new DataAttribute<double>(0.0);
            m_shearTotalAreaOfSection = new DataAttribute<double>(0.0);
            m_shearTotalMIOfSection = new DataAttribute<double>(0.0);
            m_shearTotalSMOfSection = new DataAttribute<double>(0.0);
        }
        #region Properties
        public List<ShearNodes> ShearNodeList
        {
            get { return m_shearNodeList; }
            set { m_shearNodeList = value; }
        }

        public List<ShearElement> ShearElementNodelList
        {
            get { return m_shearElementList; }
            set { m_shearElementList = value; }
        }

        public List<ShearSpaceModel> ShearSpaceList
        {
            get { return m_shearSpacelList; }
            set { m_shearSpacelList = value; }
        }

        public List<DeterminateShearFlowPath> DeterminateShearPath
        {
            get { return m_determinateShearPath; }
            set { m_determinateShearPath = value; }
        }

        /// <summary>
        /// Because of JsonIgnore, this total and the four others are absent from Newtonsoft.Json
        /// output. A model read back through the parameterless constructor therefore holds 0.0 in
        /// each of them.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<double> ShearTotalSMOfSection
        {
            get { return m_shearTotalSMOfSection; }
            set { m_shearTotalSMOfSection = value; }
        }

        [JsonIgnore]
        public DataAttribute<double> ShearTotalAreaOfSection
        {
            get { return m_shearTotalAreaOfSection; }
            set { m_shearTotalAreaOfSection = value; }
        }

        [JsonIgnore]
        public DataAttribute<double> NeutralAxisHeight
        {
            get { return m_neutralAxisHeight; }
            set { m_neutralAxisHeight = value; }
        }

        [JsonIgnore]
        public DataAttribute<double> SectionMI
        {
            get { return m_sectionMI; }
            set { m_sectionMI = value; }
        }

        [JsonIgnore]
        public DataAttribute<double> ShearTotalMIOfSection
        {
            get { return m_shearTotalMIOfSection; }
            set { m_shearTotalMIOfSection = value; }
        }
        #endregion
    }

    /// <summary>
    ///     For shear flow node of section
    /// </summary>
    public class ShearNodes
    {
        private DataAttribute<int> m_shearNodeId;
        private DataAttribute<double> m_nodeY;
        private DataAttribute<double> m_nodeZ;
        /// <summary>
        /// The slit and arc flags are plain bools, not attributes, so the node's aliases do not
        /// share them as objects. Both start false.
        /// </summary>
        private bool m_isSlitNode;
        private bool m_isArcNodes;

        public ShearNodes()
        {
            m_isArcNodes = false;
            m_isSlitNode = false;
            m_nodeY = new DataAttribute<double>(0.0);
            m_nodeZ = new DataAttribute<double>(0.0);
            m_shearNodeId = new DataAttribute<int>(0);
        }

        #region Properties

        public DataAttribute<int> ShearNodeId
        {
            get { return m_shearNodeId; }
            set { m_shearNodeId = value; }
        }

        public DataAttribute<double> NodeY
        {
            get { return m_nodeY; }
            set { m_nodeY = value; }
        }

        public DataAttribute<double> NodeZ
        {
            get { return m_nodeZ; }
            set { m_nodeZ = value; }
        }

        public bool IsSlitNode
        {
            get { return m_isSlitNode; }
            set { m_isSlitNode = value; }
        }

        public bool IsArcNodes
        {
            get { return m_isArcNodes; }
            set { m_isArcNodes = value; }
        }
        #endregion

        // The names the shear-flow procedure's steps (017 ShearFlowProcedure.*) give these members:
        // Y / X / YCoordinates are the breadth coordinate, Z / XCoordinates the height.
        public ShearNodes(int elementId, int nodeId, double y, double z) : this()
        {
            // The chained parameterless constructor runs first, so the attributes already exist
            // when their Value is set here. The slit and arc flags keep their default of false.
            m_shearNodeId.Value = nodeId;
            m_nodeY.Value = y;
            m_nodeZ.Value = z;
        }

        /// <summary>
        /// The Y and Z setters replace the field itself. Because X, y0 and YCoordinates read
        /// m_nodeY on every call, they return the new object as well. These aliases carry no
        /// JsonIgnore, so Newtonsoft.Json writes each one as its own property holding the same
        /// value.
        /// </summary>
        public DataAttribute<double> Y { get { return m_nodeY; } set { m_nodeY = value; } }
        public DataAttribute<double> Z { get { return m_nodeZ; } set { m_nodeZ = value; } }
        public DataAttribute<double> X { get { return m_nodeY; } }
        public DataAttribute<double> y0 { get { return m_nodeY; } }
        public DataAttribute<double> z0 { get { return m_nodeZ; } }
        public DataAttribute<double> YCoordinates { get { return m_nodeY; } }
        public DataAttribute<double> XCoordinates { get { return m_nodeZ; } }
        // The slit step (ShearFlowProcedure.SlitsAndMainPath) names the height Y and the breadth Z.
        public double GetYPoint() { return m_nodeZ.Value; }
        /// <summary>
        /// GetYPoint returns the Z field and GetZPoint returns the Y field, while SetY and SetZ
        /// write the fields they name. For example, after SetY(4) and SetZ(9), GetYPoint() gives 9
        /// and GetZPoint() gives 4.
        /// </summary>
        public double GetZPoint() { return m_nodeY.Value; }
        public void SetY(double y) { m_nodeY.Value = y; }
        public void SetZ(double z) { m_nodeZ.Value = z; }
        /// <summary>
        /// ID, NodeId, NodeName, NodeNumber, ShearNodeId, GetId and SetId all reach the one
        /// m_shearNodeId attribute, so an id set under one name is seen under every other.
        /// </summary>
        public DataAttribute<int> ID { get { return m_shearNodeId; } }
        public DataAttribute<int> NodeId { get { return m_shearNodeId; } }
        public DataAttribute<int> NodeName { get { return m_shearNodeId; } }
        public DataAttribute<int> NodeNumber { get { return m_shearNodeId; } }
        public int GetId() { return m_shearNodeId.Value; }
        public void SetId(int id) { m_shearNodeId.Value = id; }
        /// <summary>
        /// This method sets the same field that IsSlitNode exposes, so the two are interchangeable.
        /// </summary>
        public void SetSlitCreationStatus(bool value) { m_isSlitNode = value; }
        /// <summary>
        /// StrakeSeam is an independent auto-property that is false until assigned; neither
        /// constructor sets it.
        /// </summary>
        public bool StrakeSeam { get; set; }
    }
}
