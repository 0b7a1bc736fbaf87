// Test-only stand-in for the WPF validation types (System.Windows.Controls) that Csrs.Common's
// Rule derives from; loaded under Mono in place of PresentationFramework.
using System.Globalization;

namespace System.Windows.Controls
{
    public abstract class ValidationRule
    {
        public abstract ValidationResult Validate(object value, CultureInfo cultureInfo);
    }

    public class ValidationResult
    {
        public ValidationResult(bool isValid, object errorContent)
        {
            IsValid = isValid;
            ErrorContent = errorContent;
        }

        public bool IsValid { get; }

        public object ErrorContent { get; }

        public static ValidationResult ValidResult
        {
            get { return new ValidationResult(true, null); }
        }
    }
}

namespace System.Windows
{
    /// <summary>Named by ValidationManager's handlers; no element exists in the tests.</summary>
    public class FrameworkElement
    {
    }
}
