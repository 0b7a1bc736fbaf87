using System.Windows;
using System.Windows.Data;

namespace Csrs.Common
{
    public static class FrameworkElementExtensions
    {
        /// <summary>
        /// Pushes the element's pending edits to their sources: every binding set on it updates
        /// its source, so a value typed but not yet committed reaches the model.
        /// </summary>
        public static void RaiseValueChange(this FrameworkElement element)
        {
            LocalValueEnumerator values = element.GetLocalValueEnumerator();
            while (values.MoveNext())
            {
                BindingExpressionBase binding = BindingOperations.GetBindingExpressionBase(element, values.Current.Property);
                binding?.UpdateSource();
            }
        }
    }
}
