/*
 * Holds the values for one tripping bracket as BaseItem attributes, all registered in the
 * constructor. There is an integer TrippingBracketID and Req/Off pairs for SMnet, ShearAreanet,
 * TwMinnet, TfMinnet and DisBwTrippingBkt. There is also a lone ArmLengthReq, a CorrosionAddition
 * and one string Materialoff. Registration follows the same pattern as TxPSMModel, with a unit
 * label on each double. Unlike the other entities here, this class is not marked Serializable.
 * Setters replace whole attribute objects.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Class to represent Tripping Bracket Model
    /// </summary>
    public class TxTrippingBracket : BaseItem
    {
        #region Variable Declaration

        private NDataAttribute<int> m_trippingBracketID;

        private NDataAttribute<double> m_sMnetReq;

        private NDataAttribute<double> m_sMnetOff;

        private NDataAttribute<double> m_shearAreanetReq;

        private NDataAttribute<double> m_shearAreanetOff;

        /// <summary>
        /// The TwMinnet and TfMinnet pairs are both labelled "mm".
        /// </summary>
        private NDataAttribute<double> m_twMinnetReq;

        private NDataAttribute<double> m_twMinnetOff;

        private NDataAttribute<double> m_tfMinnetReq;

        private NDataAttribute<double> m_tfMinnetOff;

        /// <summary>
        /// Materialoff is a single string attribute here, where TxPSMModel keeps separate web and
        /// flange values.
        /// </summary>
        private DataAttribute<string> m_materialoff;

        /// <summary>
        /// The DisBwTrippingBkt pair is labelled "mm", while ArmLengthReq uses "m"; mind the
        /// different scales when comparing them.
        /// </summary>
        private NDataAttribute<double> m_disBwTrippingBktReq;

        private NDataAttribute<double> m_disBwTrippingBktOff;

        /// <summary>
        /// ArmLengthReq has no Off partner among the fields.
        /// </summary>
        private NDataAttribute<double> m_armLengthReq;

        /// <summary>
        /// A single CorrosionAddition covers the whole bracket, labelled "mm".
        /// </summary>
        private NDataAttribute<double> m_corrosionAddition;

        #endregion Variable Declaration

        #region Constructor

        public TxTrippingBracket()
        {
            // The ID uses the overload with false and no unit label, the same shape as PsmID in
            // TxPSMModel.
            m_trippingBracketID = base.RegisterNewNullProperty<int>("TrippingBracketID", null, null, false, null, EnumInputType.Input);
            m_sMnetReq = base.RegisterNewNullProperty<double>("SMnetReq", null, null, "cm3", EnumInputType.Input);
            m_sMnetOff = base.RegisterNewNullProperty<double>("SMnetOff", null, null, "cm3", EnumInputType.Input);
            // ShearAreanetOff is registered before ShearAreanetReq; the order differs from the
            // declarations, but each field is assigned exactly once.
            m_shearAreanetOff = base.RegisterNewNullProperty<double>("ShearAreanetOff", null, null, "cm2", EnumInputType.Input);
            m_shearAreanetReq = base.RegisterNewNullProperty<double>("ShearAreanetReq", null, null, "cm2", EnumInputType.Input);
            m_twMinnetReq = base.RegisterNewNullProperty<double>("TwMinnetReq", null, null, "mm", EnumInputType.Input);
            m_twMinnetOff = base.RegisterNewNullProperty<double>("TwMinnetOff", null, null, "mm", EnumInputType.Input);
            m_tfMinnetReq = base.RegisterNewNullProperty<double>("TfMinnetReq", null, null, "mm", EnumInputType.Input);
            m_tfMinnetOff = base.RegisterNewNullProperty<double>("TfMinnetOff", null, null, "mm", EnumInputType.Input);
            // Unlike the string attributes in TxPSMModel, Materialoff is registered with an empty
            // string in the fourth position instead of false followed by null.
            m_materialoff = base.RegisterNewProperty<string>("Materialoff", null, null, "", EnumInputType.Input);
            m_disBwTrippingBktReq = base.RegisterNewNullProperty<double>("DisBwTrippingBktReq", null, null, "mm", EnumInputType.Input);
            m_disBwTrippingBktOff = base.RegisterNewNullProperty<double>("DisBwTrippingBktOff", null, null, "mm", EnumInputType.Input);
            m_armLengthReq = base.RegisterNewNullProperty<double>("ArmLengthReq", null, null, "m", EnumInputType.Input);
            m_corrosionAddition = base.RegisterNewNullProperty<double>("CorrosionAddition", null, null, "mm", EnumInputType.Input);
        }

        #endregion Constructor

        #region Properties
        /// <summary>
        /// As with every property here, the setter swaps the attribute object registered in the
        /// constructor instead of setting its value, so earlier references keep the old object.
        /// </summary>
        public NDataAttribute<int> TrippingBracketID
        {
            get
            {
                return m_trippingBracketID;
            }
            set
            {
                m_trippingBracketID = value;
            }
        }
        /// <summary>
        /// The getter returns the live attribute, so a value can be set on it in place without
        /// using the setter.
        /// </summary>
        public NDataAttribute<double> SMnetReq
        {
            get
            {
                return m_sMnetReq;
            }
            set
            {
                m_sMnetReq = value;
            }
        }
        public NDataAttribute<double> SMnetOff
        {
            get
            {
                return m_sMnetOff;
            }
            set
            {
                m_sMnetOff = value;
            }
        }
        public NDataAttribute<double> ShearAreanetReq
        {
            get
            {
                return m_shearAreanetReq;
            }
            set
            {
                m_shearAreanetReq = value;
            }
        }
        public NDataAttribute<double> ShearAreanetOff
        {
            get
            {
                return m_shearAreanetOff;
            }
            set
            {
                m_shearAreanetOff = value;
            }
        }
        public NDataAttribute<double> TwMinnetReq
        {
            get
            {
                return m_twMinnetReq;
            }
            set
            {
                m_twMinnetReq = value;
            }
        }
        public NDataAttribute<double> TwMinnetOff
        {
            get
            {
                return m_twMinnetOff;
            }
            set
            {
                m_twMinnetOff = value;
            }
        }
        public NDataAttribute<double> TfMinnetReq
        {
            get
            {
                return m_tfMinnetReq;
            }
            set
            {
                m_tfMinnetReq = value;
            }
        }
        public NDataAttribute<double> TfMinnetOff
        {
            get
            {
                return m_tfMinnetOff;
            }
            set
            {
                m_tfMinnetOff = value;
            }
        }
        public DataAttribute<string> Materialoff
        {
            get
            {
                return m_materialoff;
            }
            set
            {
                m_materialoff = value;
            }
        }
        public NDataAttribute<double> DisBwTrippingBktReq
        {
            get
            {
                return m_disBwTrippingBktReq;
            }
            set
            {
                m_disBwTrippingBktReq = value;
            }
        }
        public NDataAttribute<double> DisBwTrippingBktOff
        {
            get
            {
                return m_disBwTrippingBktOff;
            }
            set
            {
                m_disBwTrippingBktOff = value;
            }
        }
        public NDataAttribute<double> ArmLengthReq
        {
            get
            {
                return m_armLengthReq;
            }
            set
            {
                m_armLengthReq = value;
            }
        }
        /// <summary>
        /// This is the last attribute registered, and nothing in this class derives it from the
        /// other values.
        /// </summary>
        public NDataAttribute<double> CorrosionAddition
        {
            get
            {
                return m_corrosionAddition;
            }
            set
            {
                m_corrosionAddition = value;
            }
        }

        #endregion Properties
    }
}
