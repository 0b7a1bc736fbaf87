/*
 * Holds one copy target: a node id, optional X, Y and Z values, a failure flag and an edited flag.
 * Each serialized property raises a change notice by name through the base item's
 * OnPropertyChanged when set, so a bound view refreshes. IsEdited is a plain auto-property and
 * raises none.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System.Runtime.Serialization;
using System.Windows.Controls;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// CopyItem
    /// </summary>
    public class CopyItem : BaseItem
    {
        #region Fields

        /// <summary>
        /// The id and the three coordinates start null, so an unfilled row is told apart from one
        /// set to 0.
        /// </summary>
        private int? m_NodeId;
        private double? m_X;
        private double? m_Y;
        private double? m_Z;
        private bool m_IsFailed;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public CopyItem()
        {
            // A bool already starts false, so this only spells out that a new row is not failed.
            m_IsFailed = false;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// IsFailed
        /// </summary>
        [DataMember]
        public bool IsFailed
        {
            get
            {
                return m_IsFailed;
            }

            set
            {
                // Stores and notifies on every set, even when the value is unchanged; each setter
                // in this class works the same way.
                m_IsFailed = value;
                // The string must equal the property's name, or bindings listening for that name
                // miss the change.
                OnPropertyChanged("IsFailed");
            }
        }

        /// <summary>
        /// NodeId
        /// </summary>
        [DataMember]
        public int? NodeId
        {
            get
            {
                return m_NodeId;
            }

            set
            {
                m_NodeId = value;
                OnPropertyChanged("NodeId");
            }
        }

        /// <summary>
        /// X
        /// </summary>
        [DataMember]
        public double? X
        {
            get
            {
                return m_X;
            }

            set
            {
                m_X = value;
                OnPropertyChanged("X");
            }
        }

        /// <summary>
        /// Y
        /// </summary>
        [DataMember]
        public double? Y
        {
            get
            {
                return m_Y;
            }

            set
            {
                m_Y = value;
                OnPropertyChanged("Y");
            }
        }

        /// <summary>
        /// Z
        /// </summary>
        [DataMember]
        public double? Z
        {
            get
            {
                return m_Z;
            }

            set
            {
                m_Z = value;
                OnPropertyChanged("Z");
            }
        }

        /// <summary>A row the user edited: it stays in the copy list after the copies are applied.</summary>
        public bool IsEdited { get; set; }

        #endregion Properties
    }
}
