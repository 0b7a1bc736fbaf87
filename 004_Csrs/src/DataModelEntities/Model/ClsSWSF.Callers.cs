using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// ClsSWSF of a load case as the built entities use it: the adjustment entered for the case.
    /// (ClsSWSF.cs belongs to another version of the program: it rests on members and types known
    /// nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class ClsSWSF : BaseItem
    {
        private DataAttribute<string> m_ADJ;

        public ClsSWSF()
        {
            m_ADJ = RegisterNewProperty<string>(nameof(ADJ), ValidateData, nameof(ADJ), false, null, EnumInputType.DataBox);
            ADJ.Value = string.Empty;
        }

        public DataAttribute<string> ADJ
        {
            get { return m_ADJ; }
            set { m_ADJ = value; }
        }
    }
}
