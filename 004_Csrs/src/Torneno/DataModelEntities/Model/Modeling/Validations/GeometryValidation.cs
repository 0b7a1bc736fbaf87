using Torneno.Common.Base;
using Torneno.Common.Validation;
using Torneno.DataModel.Entities;
using static Torneno.Common.TornenoFrameworkHelper;

namespace Torneno.DataModelEntities.Model.Modeling.Validations
{
    public class GeometryValidation : IValidator
    {
        private GeometryModel m_model;

        public GeometryValidation(GeometryModel Model)
        {
            m_model = Model;
        }

        public string Validate(object value)
        {
            // The resolved root and both inputs are never used; every call returns an empty
            // string, so geometry always passes.
            var model = ResolveContainerObject<Root>("Root");
            object[] inputs = value as object[];
            string propertyName = inputs[0] as string;
            BaseItem CompObj = inputs[1] as BaseItem;

            return string.Empty;
        }
    }
}
