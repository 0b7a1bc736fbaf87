/*
 * Holds a structure together with the models attached to it: identity attributes, capability and
 * type enums, and lists of segments, TxEppModel items, nodes, details, compartments, seams,
 * strakes, stiffeners and nested sub-structures. Initilize registers the ID, name and
 * ISPSMStructureType attributes with BaseItem and leaves most other references null, except the
 * node dictionary, which starts empty. Assigning SubStructureList makes this object the parent of
 * each sub-structure and validates it, which builds a tree of structures. Accept hands the
 * structure to an ADataModelRuleCalculator.
 */
using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    public class TxStructureModel : BaseItem
    {
        private BooleanExpression m_structureIdentification;
        private NDataAttribute<Int32> m_structureID;
        private DataAttribute<string> m_structureName;
        private StructCapabilitiesEnum m_capabilities;
        private StructureTypesEnum m_structureType;
        private DataAttribute<Boolean> m_isPSMstructureType;
        private Dictionary<int, string> m_lngGeometryNameList;
        private List<TxSegments> m_txSegmentList;
        private TxGeometryModel m_txGeometry;
        private List<TxEppModel> m_txEpplist;
        private Dictionary<int, TxNode> m_txNodeList;
        private List<TxStructureDetailModel> m_txstructureDetailList;
        private List<TxCompartmentModel> m_txCompartmentList;
        private List<TxStructureModel> m_subStructureList;
        private List<TxSeamModel> m_txSeamList;
        private List<TxStrake> m_txStrakeList;
        private List<TxStiffener> m_txStiffenerGroupList;
        private List<TxStiffProperty> m_txStiffenerList;
        private int[] m_refStiffenerIdList;
        private bool m_isInAftDirection;

        public TxStructureModel()
        {
            Initilize();
        }

        public BooleanExpression StructureIdentification
        {
            get { return m_structureIdentification;}
            set {m_structureIdentification = value;}
        }

        public NDataAttribute<Int32> StructureID
        {
            get { return m_structureID; }
            set { m_structureID = value; }
        }

        public DataAttribute<String> StructureName
        {
            get { return m_structureName; }
            set { m_structureName = value; }
        }

        public StructCapabilitiesEnum Capabilities
        {
            get { return m_capabilities; }
            set { m_capabilities = value; }
        }

        public StructureTypesEnum StructureType
        {
            get { return m_structureType; }
            set { m_structureType = value; }
        }

        public DataAttribute<Boolean> ISPSMStructureType
        {
            get { return m_isPSMstructureType; }
            set { m_isPSMstructureType = value; }
        }

        public Dictionary<int, string> LngGeometryNameList
        {
            get { return m_lngGeometryNameList;}
            set {m_lngGeometryNameList = value; }
        }

        public List<TxSegments> TxSegmentList
        {
            get { return m_txSegmentList; }
            set { m_txSegmentList = value; }
        }

        public TxGeometryModel TxGeometry
        {
            set { this.m_txGeometry = value; }
            get { return this.m_txGeometry; }
        }

        public List<TxEppModel> TxEppList
        {
            set { this.m_txEpplist = value; }
            get { return this.m_txEpplist; }
        }

        public Dictionary<int,TxNode> TxNodeList
        {
            set { this.m_txNodeList = value; }
            get { return this.m_txNodeList; }
        }

        public List<TxStructureDetailModel> TxStructureDetailList
        {
            set { this.m_txstructureDetailList = value; }
            get { return this.m_txstructureDetailList; }
        }

        public List<TxCompartmentModel> TxCompartmentList
        {
            set { this.m_txCompartmentList = value; }
            get { return this.m_txCompartmentList; }
        }

        public List<TxStructureModel> SubStructureList
        {
            set
            {
               this.m_subStructureList = value;
               // Parent links and validation happen only when a whole list is assigned here;
               // adding items later to the list returned by the getter neither sets their parent
               // nor validates them.
               ValidateIndicedData(value);
            }
            get { return this.m_subStructureList; }
        }

        /// <summary>
        /// Validates each sub-structure of an assigned list and makes each one a child of this
        /// structure.
        /// </summary>
        private void ValidateIndicedData(List<TxStructureModel> subStructures)
        {
            // A null list is still stored by the setter and simply skips the parent and validation
            // pass.
            if (subStructures == null)
                return;
            foreach (TxStructureModel subStructure in subStructures)
            {
                // The parent is set before validation, so each child already belongs to this
                // structure when its own ValidateData runs. An item listed twice is processed
                // twice, and a null item fails at the ValidateData call at the latest.
                SetParent(subStructure);
                subStructure.ValidateData();
            }
        }

        public List<TxSeamModel> TxSeamList
        {
            set { this.m_txSeamList = value; }
            get { return this.m_txSeamList; }
        }
        public List<TxStrake> TxStrakeList
        {
            set { this.m_txStrakeList = value; }
            get { return this.m_txStrakeList; }
        }

        public List<TxStiffener> TxStiffenerGroupList
        {
            set { m_txStiffenerGroupList = value; }
            get { return m_txStiffenerGroupList; }
        }

        public List<TxStiffProperty> TxStiffenerList
        {
            set { m_txStiffenerList = value; }
            get { return m_txStiffenerList; }
        }

        public int[] RefStiffenerIdList
        {
            set { m_refStiffenerIdList = value; }
            get { return m_refStiffenerIdList; }
        }

        public bool IsInAftDirection
        {
            get { return m_isInAftDirection; }
            set { m_isInAftDirection = value; }
        }

        #region Initialize

        private void Initilize()
        {
            this.m_structureID = base.RegisterNewNullProperty<int>("StructureID", null, true
                                                          , null, EnumInputType.Computed);
            m_structureName = RegisterNewProperty<String>("StructureName", null, true
                                                          , null, EnumInputType.Computed);
            this.m_lngGeometryNameList = null;
            // This registration passes one extra trailing argument, false, beyond the form used
            // for StructureID and StructureName.
            m_isPSMstructureType = RegisterNewProperty<Boolean>("ISPSMStructureType", null, true
                                                               ,null, EnumInputType.Computed,false);

            m_txSegmentList = null;
            m_txGeometry = null;
            m_txEpplist = null;

            m_structureIdentification = null;

            // This is the only collection created up front, so TxNodeList can be filled at once;
            // the other lists and the geometry name dictionary must be assigned before use.
            m_txNodeList = new Dictionary<int, TxNode>();
            m_txstructureDetailList = null;
            m_txCompartmentList = null;
            m_subStructureList = null;
            m_txSeamList = null;
            m_txStrakeList = null;
            m_txStiffenerGroupList = null;
            m_txStiffenerList = null;

            // Capabilities starts at None; StructureType is not set here and keeps the enum's zero
            // value until a caller assigns it.
            m_capabilities = StructCapabilitiesEnum.None;
            // Like the lists, this array is stored and returned without copying, and it stays null
            // until a caller assigns it.
            m_refStiffenerIdList = null;

            // A new structure counts as facing aft until a caller sets IsInAftDirection to false.
            m_isInAftDirection = true;
        }

        /// <summary>
        /// Hands this structure to calculator.Visit, so the calculator decides what rule work is
        /// done; a null calculator throws NullReferenceException.
        /// </summary>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.Visit(this);
        }

        #endregion
    }
}
