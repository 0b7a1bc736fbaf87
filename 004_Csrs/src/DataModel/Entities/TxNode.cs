/*
 * Represents one point as three coordinate attributes, X, Y and Z, created by Initilize when the
 * constructor runs. All three are registered through the same helper with the same arguments and
 * default(double), which is 0.0, so they differ only in name.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public class TxNode : BaseItem
    {
        #region Ctors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public TxNode()
            : base()
        {
            Initilize();
        }
        #endregion
        #region Fields
        private NDataAttribute<double> m_x;
        private NDataAttribute<double> m_y;
        private NDataAttribute<double> m_z;
        #endregion  
        #region Properties

        public NDataAttribute<double> X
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
        public NDataAttribute<double> Y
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
        public NDataAttribute<double> Z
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

        #endregion  
        #region Methods

        /// <summary>
        /// Setting X, Y or Z through a property swaps in another attribute object, which bypasses
        /// the registration calls made here.
        /// </summary>
        private void Initilize()
        {
            // Register Properties
            m_x = RegisterNewNullProperty<double>("X", null, true, null, EnumInputType.Numeric, default(double));
            m_y = RegisterNewNullProperty<double>("Y", null, true, null, EnumInputType.Numeric, default(double));
            m_z = RegisterNewNullProperty<double>("Z", null, true, null, EnumInputType.Numeric, default(double));
        }
        #endregion  

    }
}
