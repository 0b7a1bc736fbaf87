/*
 * Holds one EPP entry as a BaseItem: an ID, a group ID, a label and two sizes, each kept as an
 * attribute object from the base class registration helpers, plus a Point3D and a
 * BooleanExpression held as plain references. The constructor calls Initilize, which creates all
 * five attribute objects, so those properties return an attribute from construction on. The point
 * and the expression stay null until a caller assigns them. Every setter swaps the whole object
 * rather than copying a value into the existing one.
 */
using Csrs.Common.Base;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    public class TxEppModel : BaseItem
    {
        #region Ctor
        public TxEppModel()
            : base()
        {
            Initilize();
        }
        #endregion

        #region Fields
        private NDataAttribute<int> m_eppID;
        private NDataAttribute<int> m_eppGroupID;
        private DataAttribute<string> m_eppLabel;
        private NDataAttribute<double> m_eppLength;
        private NDataAttribute<double> m_eppBreadth;

        /// <summary>
        /// Neither this point nor the expression below goes through the registration helpers, and
        /// both start null, so readers must check them before use.
        /// </summary>
        private Point3D m_eppLcp; 
        private BooleanExpression m_eppIdentification;
        #endregion

        #region Properties

        public NDataAttribute<int> EPPId
        {
            get
            {
                return m_eppID;
            }
            set
            {
                m_eppID = value;
            }
        }

        public NDataAttribute<int> EPPGroupId
        {
            get
            {
                return m_eppGroupID;
            }
            set
            {
                m_eppGroupID = value;
            }
        }

        public DataAttribute<string> EPPLabel
        {
            get
            {
                return m_eppLabel;
            }
            set
            {
                m_eppLabel = value;
            }
        }

        public NDataAttribute<double> EPPLength
        {
            get
            {
                return m_eppLength;
            }
            set
            {
                m_eppLength = value;
            }
        }

        public NDataAttribute<double> EPPBreadth
        {
            get
            {
                return m_eppBreadth;
            }
            set
            {
                m_eppBreadth = value;
            }
        }
        public Point3D EPPLCP
        {
            get
            {
                return m_eppLcp;
            }
            set
            {
                m_eppLcp = value;
            }
        }
        public BooleanExpression EppIdentification
        {
            get
            {
                return m_eppIdentification;
            }
            set
            {
                m_eppIdentification = value;
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Label, length and breadth pass ValidateData as their validator, while the two IDs pass
        /// null. Length and breadth pass "m" and "mm" in the slot where the label passes an empty
        /// string.
        /// </summary>
        private void Initilize()
        {
            m_eppIdentification = null;

            // Register Properties
            m_eppID = RegisterNewNullProperty<int>("EPPId", null, false, "", Csrs.Common.CommonEntities.Enumeration.EnumInputType.Numeric);
            m_eppGroupID = RegisterNewNullProperty<int>("EPPGroupId", null, false, "", Csrs.Common.CommonEntities.Enumeration.EnumInputType.Numeric);
            m_eppLabel = RegisterNewProperty<string>("EPPLabel", ValidateData, "", false, "", Csrs.Common.CommonEntities.Enumeration.EnumInputType.Numeric);
            m_eppLength = RegisterNewNullProperty<double>("EPPLength", ValidateData, "", false, "m", Csrs.Common.CommonEntities.Enumeration.EnumInputType.Alphanumeric);
            m_eppBreadth = RegisterNewNullProperty<double>("EPPBreadth", ValidateData, "", false, "mm", Csrs.Common.CommonEntities.Enumeration.EnumInputType.Alphanumeric);
            m_eppLcp = null;
        }

        #endregion

     

    }
}
