/*
 * Holds one node of a section as registered data attributes: an internal id, the node id, its
 * type, X/Y/Z coordinates and its origin. Both constructors first register the attributes through
 * Initilize, then fill them while IgnoreLastModified is set, and clear the flag at the end. A
 * static counter gives each new node the next InternalID. The parameterless constructor reuses
 * that number as the NodeID and marks the node USER. The other constructor takes the NodeID and
 * the Y and Z values from its caller and marks the node CSRS.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.DataModel.Entities
{
    public class Node : BaseItem
    {
        /// <summary>
        /// Shared by all nodes and starting at 0 each time the program runs: the first node built
        /// gets InternalID 0, the next gets 1, and so on, whichever constructor is used.
        /// </summary>
        static int ID = 0;

        DataAttribute<int> m_internalID = null;
        DataAttribute<int> m_nodeID = null;
        DataAttribute<NodeType> m_nodeType = null;
        DataAttribute<double> m_x = null;
        DataAttribute<double> m_y = null;
        DataAttribute<double> m_z = null;
        DataAttribute<EnumNodeOrigin> m_nodeOrigin = null;

        public Node()
           : base()
        {
            // This must run before the assignments below, since the attribute fields stay null
            // until they are registered.
            this.Initilize();
            IgnoreLastModified = true;
            m_internalID.Value = ID++;
            m_nodeID.Value = m_internalID.Value;
            m_nodeOrigin.Value = EnumNodeOrigin.USER;
            m_x.Value = 0;
            IgnoreLastModified = false;
        }

        public Node(int id, string nodeType, double y, double z)
            : base()
        {
            this.Initilize();
            IgnoreLastModified = true;
            m_internalID.Value = ID++;
            m_nodeID.Value = id;
            m_nodeOrigin.Value = EnumNodeOrigin.CSRS;
            // Both constructors set X to 0; only Y and Z come from the caller.
            m_x.Value = 0;
            m_y.Value = y;
            m_z.Value = z;
            IgnoreLastModified = false;
        }

        /// <summary>
        /// Node Internal ID
        /// </summary>
        [Csrs.Common.CompareIgnore]
        public DataAttribute<int> InternalID
        {
            get
            {
                return m_internalID;
            }
            set
            {
                m_internalID = value;
            }
        }

        /// <summary>
        /// Nodes IDs are L01, L02, etc. The Second portion of the text is the integer NODE ID. 
        /// </summary>
        public DataAttribute<int> NodeID
        {
            get
            {
                return m_nodeID;
            }
            set
            {
                m_nodeID = value;
            }
        }

        /// <summary>
        /// 5 Nodal Types: DRY INTER, DRY END, WET INTER, WET END, GENERAL
        /// </summary>
        public DataAttribute<NodeType> NodeType
        {
            get
            {
                return m_nodeType;
            }
            set
            {
                m_nodeType = value;
            }
        }

        /// <summary>
        /// X Location
        /// </summary>
        public DataAttribute<double> X
        {
            get
            {
                return m_x;
            }
            set
            {
                m_x = value;
            }
        }

        /// <summary>
        /// Y Location
        /// </summary>
        public DataAttribute<double> Y
        {
            get
            {
                return m_y;
            }
            set
            {
                m_y = value;
            }
        }

        /// <summary>
        /// Z Location
        /// </summary>
        public DataAttribute<double> Z
        {
            get
            {
                return m_z;
            }
            set
            {
                m_z = value;
            }
        }

        public DataAttribute<EnumNodeOrigin> NodeOrigin
        {
            get
            {
                return m_nodeOrigin;
            }
            set
            {
                m_nodeOrigin = value;
            }
        }

        /// <summary>
        /// Registers all seven attributes with ValidateData and stores the results in the fields,
        /// replacing whatever those fields held.
        /// </summary>
        public void Initilize()
        {
            m_internalID = RegisterNewProperty<int>("InternalID", ValidateData, "", false);
            m_nodeID = RegisterNewProperty<int>("NodeID", ValidateData, "", false);
            m_nodeType = RegisterNewProperty<NodeType>("NodeType", ValidateData, "", false);
            m_x = RegisterNewProperty<double>("X", ValidateData, "", false);
            m_y = RegisterNewProperty<double>("Y", ValidateData, "", false);
            m_z = RegisterNewProperty<double>("Z", ValidateData, "", false);
            m_nodeOrigin = RegisterNewProperty<EnumNodeOrigin>("NodeOrigin", ValidateData, "", false);
        }

        /// <summary>The coordinates as the geometry node shows them, which identify the node.</summary>
        public string DisplayCoordinate { get; set; }
        /// <summary>
        /// Returns the same attribute object as Z.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> ZCoord => Z;
    }
}
