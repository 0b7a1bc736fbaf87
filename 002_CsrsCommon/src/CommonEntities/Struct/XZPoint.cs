/*
 * A serializable BaseItem holding X and Z coordinates. Each is created in the constructor by
 * RegisterNewProperty as a Calculated double attribute checked by ValidateData.
 */
using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Common.CommonEntities.Struct
{
    [Serializable]
    public class XZPoint : BaseItem
    {
        private DataAttribute<double> m_x;
        private DataAttribute<double> m_z;

        public XZPoint()
        {
            // The X and Z setters below only overwrite these fields; they do not call
            // RegisterNewProperty for a new value.
            m_x = RegisterNewProperty<double>("x", ValidateData, string.Empty, false, null, EnumInputType.Calculated);
            m_z = RegisterNewProperty<double>("z", ValidateData, string.Empty, false, null, EnumInputType.Calculated);
        }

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
    }
}
