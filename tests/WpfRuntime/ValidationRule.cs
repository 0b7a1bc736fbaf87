// Test-only stand-in for the few non-visual WPF types (ValidationRule, ValidationResult,
// FrameworkElement, IValueConverter, Window, MessageBox) that the tested classes derive from or name; loaded under
// Mono in place of PresentationFramework.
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

    /// <summary>Named as the owner parameter of IDialogService.ShowMessageBox; no window exists in the tests.</summary>
    public class Window : FrameworkElement
    {
    }

    /// <summary>Named by ModelManager.AddModel for a model path that is too long; no dialog is shown in the tests.</summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            throw new NotSupportedException("No message box in the tests: " + messageBoxText);
        }
    }

    public enum MessageBoxButton { OK = 0, OKCancel = 1, YesNoCancel = 3, YesNo = 4 }

    public enum MessageBoxImage { None = 0, Error = 16, Question = 32, Warning = 48, Information = 64, Asterisk = 64 }

    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
