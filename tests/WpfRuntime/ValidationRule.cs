// Test-only stand-in for the few non-visual WPF types (ValidationRule, ValidationResult,
// FrameworkElement, Window, IValueConverter, IMultiValueConverter, Binding.DoNothing, the message
// box enums, MessageBox) that the tested classes derive from or name; loaded under Mono in place of
// PresentationFramework.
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
    /// <summary>Named by ValidationManager's handlers; no element exists in the tests (nothing is laid out: no height).</summary>
    public class FrameworkElement : UIElement
    {
        public double ActualHeight { get; }
        public double MinHeight { get; set; }
    }

    /// <summary>Named by the dialog service's signatures (the owner); no window is opened in the tests.</summary>
    public class Window : FrameworkElement
    {
    }

    public enum MessageBoxButton { OK = 0, OKCancel = 1, YesNoCancel = 3, YesNo = 4 }

    public enum MessageBoxImage { None = 0, Hand = 16, Error = 16, Stop = 16, Question = 32, Exclamation = 48, Warning = 48, Asterisk = 64, Information = 64 }

    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

    /// <summary>Named by ModelManager.AddModel for a model path that is too long; no dialog is shown in the tests.</summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            throw new NotSupportedException("No message box in the tests: " + messageBoxText);
        }

        public static MessageBoxResult Show(string messageBoxText)
        {
            throw new NotSupportedException("No message box in the tests: " + messageBoxText);
        }
    }
}

namespace System.Windows.Data
{
    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public interface IMultiValueConverter
    {
        object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

        object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture);
    }

    public class Binding
    {
        /// <summary>The converters' "leave the target as it is" answer.</summary>
        public static readonly object DoNothing = new object();
    }
}

namespace System.Windows.Controls
{
    /// <summary>Base types of the views a view model keeps a reference to; no view is made in the tests.</summary>
    public class Control : FrameworkElement
    {
    }

    public class ContentControl : Control
    {
    }

    public class UserControl : ContentControl
    {
    }

    /// <summary>The selection event a view model's command takes; no selection is made in the tests.</summary>
    public class SelectionChangedEventArgs : EventArgs
    {
    }

    /// <summary>Bases of the navigation pane items and ribbon tabs the modules register; none is made in the tests.</summary>
    public class TabItem : ContentControl
    {
    }

    public class ItemsControl : Control
    {
    }

    public class HeaderedItemsControl : ItemsControl
    {
    }

    /// <summary>Types of the named parts of the views a module registers (the fields of their generated code).</summary>
    public class Panel : FrameworkElement
    {
    }

    public class Grid : Panel
    {
    }

    public class Canvas : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class DockPanel : Panel
    {
    }

    public class ScrollViewer : ContentControl
    {
    }

    public class TextBlock : FrameworkElement
    {
    }

    public class TextBox : Primitives.TextBoxBase
    {
    }

    public class Button : Primitives.ButtonBase
    {
    }

    public class RadioButton : Primitives.ToggleButton
    {
    }

    public class CheckBox : Primitives.ToggleButton
    {
    }

    public class ListBox : Primitives.Selector
    {
    }

    public class ComboBox : Primitives.Selector
    {
    }

    public class RowDefinition : DefinitionBase
    {
    }

    public class ColumnDefinition : DefinitionBase
    {
    }

    public class DefinitionBase : FrameworkContentElement
    {
    }

    public class DataTemplateSelector
    {
    }
}

namespace System.Windows.Controls.Primitives
{
    public class TextBoxBase : Control
    {
        /// <summary>Nothing is shown in the tests.</summary>
        public void SelectAll() { }
    }

    public class ButtonBase : ContentControl
    {
    }

    public class ToggleButton : ButtonBase
    {
    }

    public class Selector : ItemsControl
    {
    }
}

namespace System.Windows
{
    public class FrameworkContentElement
    {
    }
}

namespace System.Windows.Markup
{
    /// <summary>Implemented by the generated code of views whose styles set event handlers.</summary>
    public interface IStyleConnector
    {
        void Connect(int connectionId, object target);
    }
}
