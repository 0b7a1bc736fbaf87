using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// MaterialModel as the built entities and the rule calculator use it. (MaterialModel.cs is not built: it needs ResourcesValidator, which needs StiffenersModel,
    /// whose default-value passes and ModelValidationManager are known nowhere in this program.)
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
