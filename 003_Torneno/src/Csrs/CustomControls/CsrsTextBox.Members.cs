using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Interfaces;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.CustomControls
{
    /// <summary>
    /// The helpers of CsrsTextBox that its main piece calls.
    /// </summary>
    public partial class CsrsTextBox
    {
        /// <summary>
        /// After the bound text is refreshed, takes over the requirements and the error state of the
        /// bound data attribute; a binding validation error also counts.
        /// </summary>
        private static void CheckForAndSetIsError(CsrsTextBox tb)
        {
            tb.SetBindingAttribute();
            tb.HasError = Validation.GetHasError(tb) || (tb.m_bindingAttribute != null && tb.m_bindingAttribute.HasError);
        }

        /// <summary>
        /// The data attribute behind the binding of a property of the element.
        /// </summary>
        private static IDataAttribute GetBindingAttribute(FrameworkElement element, DependencyProperty property)
        {
            return element.GetBindingAttribute(property);
        }

        /// <summary>
        /// A field the user may not override is read-only.
        /// </summary>
        private static void SetBehaviourBasedOnRequirements(IDataAttribute attribute, CsrsTextBox tb)
        {
            tb.IsReadOnly = attribute.InputType == EnumInputType.CalculatedNonOverridable;
        }

        /// <summary>
        /// Logs the value change the user made in this box.
        /// </summary>
        private void ApplyEditorValueChangeToWindow(string action)
        {
            CsrsFrameworkHelper.Log(action, EnumCategory.Info, EnumPriority.Low);
        }
    }
}
