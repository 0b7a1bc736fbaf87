/*
 * Validates geometry items using the same two-element input array of property name and item as
 * CompartmentValidation. It unpacks both values but reports nothing: each call that returns gives
 * an empty string.
 */
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using static Csrs.Common.CsrsFrameworkHelper;

namespace Csrs.DataModelEntities.Model.Modeling.Validations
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
            var model = ResolveContainerObject<Root>("Root");
            object[] inputs = value as object[];
            string propertyName = inputs[0] as string;
            BaseItem CompObj = inputs[1] as BaseItem;

            return string.Empty;
        }
    }
}
