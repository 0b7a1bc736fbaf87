using System.Reflection;
using System.Windows;
using System.Windows.Data;
using Csrs.Common.Base;
using Csrs.Common.DataModel;
using Csrs.Common.Interfaces;
using Csrs.Interfaces;

namespace Csrs.Common
{
    /// <summary>
    /// Pieces of Extensions written for another version: IsPreviousModuleValid reads
    /// CsrsNavigationContext.NewModuleName and INavigationMediator.GetModuleValidationState, and
    /// GetBindingAttribute reads App.Instance.CaseViewModel; no part defines these.
    /// </summary>
    public static partial class Extensions
    {
        #region IsLastModuleValid

        /// <summary>
        /// Determines whether the last module validation state is valid.
        /// </summary>
        /// <param name="mediator">The mediator.</param>
        /// <returns>True if is valid.</returns>
        public static bool IsPreviousModuleValid(this INavigationMediator mediator)
        {
            // Any previous context that is not a CsrsNavigationContext, including null, counts as
            // valid.
            CsrsNavigationContext context = mediator.GetPreviousContext() as CsrsNavigationContext; 
            var isValid = true;
            if (context != null)
            {
                isValid = mediator.GetModuleValidationState(context.NewModuleName);
            }

            return isValid;
        }

        #endregion

        #region GetBindingAttribute

        /// <summary>
        /// Gets the attribute associated with the specified binding element,
        /// or null if no attribute is present.
        /// </summary>
        /// <param name="_element">The element.</param>
        /// <param name="_bindingproperty">The binding dependency property.</param>
        /// <returns></returns>
        public static IDataAttribute GetBindingAttribute(this FrameworkElement _element, DependencyProperty _bindingproperty)
        {
            if (_element.GetBindingExpression(_bindingproperty) is BindingExpression _expression &&
                _expression.DataItem is BaseViewModel)
            {
                // Reads the non-public "Model" property by reflection; the null-forgiving operator
                // only silences the compiler, so a view model without that property throws at
                // GetValue.
                var _model_prop = _expression.DataItem.GetType()
                    .GetProperty("Model", BindingFlags.NonPublic | BindingFlags.Instance)!;

                var _model_key = _model_prop!.GetValue(_expression.DataItem) as string;

                // Requires App.Instance and its CaseViewModel to be set; the model key selects
                // which data item the binding belongs to.
                if (App.Instance!.CaseViewModel!.FindModelForType<BaseItem>(_model_key) is not null and var _item)
                {
                    var _databound_attributes = _item.GetDataAttributes();
 
                    // Builds the attribute key by stripping the model prefix and the
                    // .Value/.Nvalue wrappers, then appending the item type name and the ID type
                    // name; for example path "Case.Weight.Value" with key "Case", item type Foo
                    // and an Int32 ID gives "WeightFooInt32".
                    var _key =
                        _expression.ParentBinding.Path.Path.Replace(_model_key + ".", null).Replace(".Value", null).Replace(".Nvalue", null)
                        + _item.GetType().Name
                        + _item.GetID().GetType().Name;

                    // Ordinal comparison, so the match is case-sensitive; Find returns null when
                    // no attribute has that key.
                    return _databound_attributes.Find(_x => string.CompareOrdinal(_key, _x.IDKeyPropertyComple) == 0);
                }
            }

            return null;
        }
        #endregion GetBindingAttributeName
    }
}
