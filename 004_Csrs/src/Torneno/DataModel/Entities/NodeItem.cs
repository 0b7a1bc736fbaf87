/*
 * Holds one node of an opening: its node number, an optional ID, and the number and location of
 * the opening it belongs to. Node and ID notify bindings through the base item's OnPropertyChanged
 * when set, while OpeningNumber and OpeningLocation are plain properties that raise nothing.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System.Runtime.Serialization;
using System.Windows.Controls;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// NodeItem
    /// </summary>
    public class NodeItem : BaseItem
    {
        #region Fields

        private int m_Node;
        /// <summary>
        /// Nullable, unlike m_Node, so ID stays null until assigned while Node reads 0 on a new
        /// item.
        /// </summary>
        private int? m_ID;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public NodeItem()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Node
        /// </summary>
        [DataMember]
        public int Node
        {
            get
            {
                return m_Node;
            }

            set
            {
                m_Node = value;
                OnPropertyChanged("Node");
            }
        }

        [DataMember]
        public int? ID
        {
            get
            {
                return m_ID;
            }

            set
            {
                m_ID = value;
                OnPropertyChanged("ID");
            }
        }

        /// <summary>The sequential number and the modelled location of the opening the node belongs to.</summary>
        public int? OpeningNumber { get; set; }
        /// <summary>
        /// Starts as a wrapper holding 0, so reading OpeningLocation.Value on a new node meets no
        /// null wrapper.
        /// </summary>
        public DataAttribute<int> OpeningLocation { get; set; } = new DataAttribute<int>(0);

        #endregion Properties
    }
}
