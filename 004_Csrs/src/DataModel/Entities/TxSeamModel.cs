/*
 * Describes one seam through registered attributes covering its identity, an offset method from
 * OffsetMethodsEnum with a start offset, the segments and limits at each end, an angle and a
 * referenced CAD segment. The constructor calls Initilize, which creates every attribute through
 * the base class helpers, so each property returns an attribute object from construction on.
 * StartSegID and EndSegID carry JsonIgnore, so Newtonsoft.Json leaves them out when writing and
 * does not fill them when reading. After a JSON round trip, those two hold whatever Initilize gave
 * them when the parameterless constructor ran.
 */
using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    public class TxSeamModel : BaseItem
    {
        #region Ctors
        /// <summary>
        /// Default Constructor.
        /// </summary>
        public TxSeamModel()
            : base()
        {
            Initilize();
        }

        #endregion

        #region Fields
        private NDataAttribute<int> m_seamID;
        private DataAttribute<string> m_seamName;
        /// <summary>
        /// The offset method uses the plain DataAttribute form and is created by
        /// RegisterNewProperty, not by the nullable helper used for the numeric IDs.
        /// </summary>
        private DataAttribute<OffsetMethodsEnum>  m_Offset;
        private NDataAttribute<int> m_StartOffset;
        private NDataAttribute <int> m_startSegID; 
        private NDataAttribute<int> m_endSegID ;
        private DataAttribute<string> m_startLimit;
        private DataAttribute<string> m_endLimit;
        private NDataAttribute<double> m_angle;
        private DataAttribute<Int32> m_refCADSegmentID;

        #endregion  
        #region Properties

     
        public NDataAttribute<int> SeamID
        {
            get
            {
                return m_seamID;
            }
            set
            {
                m_seamID = value;
            }
        }

        public DataAttribute<string> SeamName
        {
            get
            {
                return m_seamName;
            }
            set
            {
                m_seamName = value;
            }
        }

        public DataAttribute<OffsetMethodsEnum> Offset
        {
            get
            {
                return m_Offset;
            }
            set
            {
                m_Offset = value;
            }
        }

        public NDataAttribute<int> StartOffset
        {
            get
            {
                return m_StartOffset;
            }
            set
            {
                m_StartOffset = value;
            }
        }

        /// <summary>
        /// Skipped in both directions by Newtonsoft.Json, so the start segment ID is not preserved
        /// across a JSON round trip.
        /// </summary>
        [JsonIgnore]
        public NDataAttribute<int> StartSegID
        {
            get
            {
                return m_startSegID;
            }
            set
            {
                m_startSegID = value;
            }
        }

        /// <summary>
        /// Like StartSegID, this end segment ID is left out of JSON and comes back holding the
        /// attribute that Initilize registered.
        /// </summary>
        [JsonIgnore]
        public NDataAttribute<int> EndSegID
        {
            get
            {
                return m_endSegID;
            }
            set
            {
                m_endSegID = value;
            }
        }

        public DataAttribute<string> StartLimit
        {
            get
            {
                return m_startLimit;
            }
            set
            {
                m_startLimit = value;
            }
        }

        public DataAttribute<string> EndLimit
        {
            get
            {
                return m_endLimit;
            }
            set
            {
                m_endLimit = value;
            }
        }

        public NDataAttribute<Double> Angle
        {
            get
            {
                return m_angle;
            }
            set
            {
                m_angle = value;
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
        /// Two call shapes are in use here. Most calls pass a validator, an extra string, a flag
        /// and a string before the input type. StartSegID, EndSegID and RefCADSegmentID pass the
        /// flag right after the validator and end with a default of 0. Every call passes null as
        /// the validator and true as the flag.
        /// </summary>
        private void Initilize()
        {

            // Register Properties
            m_seamID = RegisterNewNullProperty<int>("SeamID", null, "", true, "", EnumInputType.Alphanumeric);
            m_seamName = RegisterNewProperty<string>("SeamName", null, "", true, null, EnumInputType.Numeric);
            m_StartOffset = RegisterNewNullProperty<int>("StartOffset", null, "", true, "", EnumInputType.Dropdown);
            m_startSegID = RegisterNewNullProperty<int>("StartSegID", null, true, null, EnumInputType.Numeric, 0);
            m_endSegID = RegisterNewNullProperty<int>("EndSegID", null, true, null, EnumInputType.Numeric, 0);
            m_startLimit = RegisterNewProperty<string>("StartLimit", null, "", true, "", EnumInputType.Alphanumeric);
            m_endLimit = RegisterNewProperty<string>("EndLimit", null, "", true, "", EnumInputType.Alphanumeric);
            m_angle = RegisterNewNullProperty<double>("Angle", null, "", true, "", EnumInputType.Numeric);
            // Registered with the same helper and arguments as the field of the same name in
            // TxSegments.
            m_refCADSegmentID = RegisterNewProperty<int>("RefCADSegmentID", null, true, null, EnumInputType.Numeric, 0);
            // Offset is registered last, although it is declared before the start offset; its
            // input type is Dropdown, like StartOffset's.
            m_Offset = RegisterNewProperty<OffsetMethodsEnum>("Offset", null, "", true, "", EnumInputType.Dropdown);
        }    
        #endregion  


    }
}
