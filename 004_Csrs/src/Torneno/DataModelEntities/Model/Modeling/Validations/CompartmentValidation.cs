/*
 * Reports a compartment that holds no products when its RefTank property is validated, naming the
 * compartment by its 1-based position in its parent section. Validate takes a two-element array of
 * property name and item, and returns an empty string when there is nothing to report.
 */
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using static Csrs.Common.CsrsFrameworkHelper;

namespace Csrs.DataModelEntities.Model.Modeling.Validations
{
    public class CompartmentValidation : IValidator
    {
        private CompartmentModel m_model;
        private string m_refTank = "RefTank";

        public CompartmentValidation(CompartmentModel Model)
        {
            m_model = Model;
        }

        public string Validate(object value)
        {
            object[] inputs = value as object[];
            string propertyName = inputs[0] as string;
            BaseItem CompObj = inputs[1] as BaseItem;
            int index = 1;
            string returnValue=string.Empty;

            if (CompObj != null && CompObj is CompartmentModel)
            {
                var _secModel = CompObj.GetParent() as SectionModel;
                var compModel =CompObj as CompartmentModel;
                var rootObject = ResolveContainerObject<Root>("Root");
                // The position is 1-based, so a compartment at list index 2 is reported as 3.
                index = _secModel.CompartmentList.IndexOf(compModel) + 1;
                if (propertyName == m_refTank && CompObj.GetParent() is SectionModel)
                {
                    if (compModel.ProductCount == 0)
                    {
                        returnValue = GetErrorMessage("MISSING_COMPARTMENT_INVENTORY") + index.ToString();
                        // The product count prefixes the message, so the compartment at index 2
                        // yields "0 ", then the message text, then "3".
                        return compModel.ProductCount + " " + returnValue;
                    }
                    else
                        return string.Empty;
                }
            }
            return string.Empty;
        }
    }
}
