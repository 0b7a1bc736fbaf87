/*
 * Describes one segment through attributes for an ID, start and end Y and Z values, a radius, an
 * offset, and references to a long segment by ID and name and to a CAD segment. The constructor
 * calls Initilize, which registers each of these with the Numeric input type and a trailing
 * default of 0, 0.0 or null. Command is the exception: it is a plain EdgeTypeEnum field, not
 * registered like the rest, and it starts at the enum's zero value. Setters swap whole attribute
 * objects.
 */
using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public class TxSegments : BaseItem
    {
        #region Ctors
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public TxSegments()
            : base()
        {
            Initilize();
        }

        #endregion

        #region Fields
        private NDataAttribute<int> m_segmentID;
        /// <summary>
        /// Until assigned, this holds default(EdgeTypeEnum), the member whose value is zero, so a
        /// reader that never sets it gets that member rather than null.
        /// </summary>
        private EdgeTypeEnum m_command;
        private NDataAttribute<double> m_startY;
        private NDataAttribute<double> m_startZ;
        private NDataAttribute<double> m_endY;
        private NDataAttribute<double> m_endZ;
        /// <summary>
        /// Both long-segment references use the plain DataAttribute form. The ID is registered with
        /// 0 and the name with null as trailing defaults.
        /// </summary>
        private DataAttribute<int> m_refLongSegmentID;
        private DataAttribute<string> m_refLongSegmentName;
        private NDataAttribute<double> m_radius;
        private NDataAttribute<int> m_offset;
        private DataAttribute<Int32> m_refCADSegmentID;
        #endregion
        #region Properties
    
        public NDataAttribute<int> SegmentID
        {
            get
            {
                return m_segmentID;
            }
            set
            {
                m_segmentID = value;
            }
        }

        public EdgeTypeEnum Command
        {
            get
            {
                return m_command;
            }
            set
            {
                m_command = value;
            }
        }
        public NDataAttribute<double> StartY
        {
            get
            {
                return m_startY;
            }
            set
            {
                m_startY = value;
            }
        }
        public NDataAttribute<double> StartZ
        {
            get
            {
                return m_startZ;
            }
            set
            {
                m_startZ = value;
            }
        }
        public NDataAttribute<double> EndY
        {
            get
            {
                return m_endY;
            }
            set
            {
                m_endY = value;
            }
        }
        public NDataAttribute<double> EndZ
        {
            get
            {
                return m_endZ;
            }
            set
            {
                m_endZ = value;
            }
        }
        public DataAttribute<int> RefLongSegmentID
        {
            get
            {
                return m_refLongSegmentID;
            }
            set
            {
                m_refLongSegmentID = value;
            }
        }
        public DataAttribute<string> RefLongSegmentName
        {
            get
            {
                return m_refLongSegmentName;
            }
            set
            {
                m_refLongSegmentName = value;
            }
        }

        public NDataAttribute<int> Offset
        {
            get
            {
                return m_offset;
            }
            set
            {
                m_offset = value;
            }
        }
        public NDataAttribute<double> Radius
        {
            get
            {
                return m_radius;
            }
            set
            {
                m_radius = value;
            }
        }

        public DataAttribute<Int32> RefCADSegmentID
        {
            get
            {
                return m_refCADSegmentID;
            }
            set
            {
                m_refCADSegmentID = value;
            }
        }
        #endregion  
        #region Methods

        /// <summary>
        /// All ten registrations pass null as the validator and true as the flag, so no field here
        /// is given its own validation method.
        /// </summary>
        private void Initilize()
        {
            // Register Properties
            m_segmentID = RegisterNewNullProperty<int>("SegmentID", null, true, null, EnumInputType.Numeric, 0);
            m_refLongSegmentID = RegisterNewProperty<int>("RefLongSegmentID", null, true, null, EnumInputType.Numeric, 0);
            m_refLongSegmentName = RegisterNewProperty<string>("RefLongSegmentName", null, true, null, EnumInputType.Numeric, null);
            // Register Properties
            m_startY = RegisterNewNullProperty<double>("StartY", null, true, null, EnumInputType.Numeric, 0.0);
            m_startZ = RegisterNewNullProperty<double>("StartZ", null, true, null, EnumInputType.Numeric, 0.0);
            m_endY = RegisterNewNullProperty<double>("EndY", null, true, null, EnumInputType.Numeric, 0.0);
            m_endZ = RegisterNewNullProperty<double>("EndZ", null, true, null, EnumInputType.Numeric, 0.0);
            m_radius = RegisterNewNullProperty<double>("Radius", null, true, null, EnumInputType.Numeric, 0.0);
            // Offset is registered here with the Numeric input type, while TxSectionModel
            // registers its own Offset with Dropdown.
            m_offset = RegisterNewNullProperty<int>("Offset", null, true, null, EnumInputType.Numeric, 0);
            // Registered with the same helper and arguments as RefCADSegmentID in TxSeamModel.
            m_refCADSegmentID = RegisterNewProperty<Int32>("RefCADSegmentID", null, true, null, EnumInputType.Numeric, 0);
        }    
        #endregion  

    }
}
