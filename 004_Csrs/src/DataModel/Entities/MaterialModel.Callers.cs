using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// MaterialModel as the built entities and the rule calculator use it. (MaterialModel.cs belongs to another version of
    /// the program: it rests on members and types known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class MaterialModel : BaseItem
    {
        private DataAttribute<int> m_materialID;

        public MaterialModel()
        {
            m_materialID = RegisterNewProperty<int>("MaterialID", ValidateData, "MaterialID", false, null, EnumInputType.SuggestedOutput);
        }

        public DataAttribute<int> MaterialID
        {
            get { return m_materialID; }
            set { m_materialID = value; }
        }
    }
}
