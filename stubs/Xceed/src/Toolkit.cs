// Stand-in for Xceed's Extended WPF Toolkit (not served): only what the program names. A
// view model aliases its MessageBoxResult (WPF's values); a view wraps its content in the busy
// indicator, which here shows the content.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7
    }

    public class BusyIndicator : ContentControl
    {
    }
}
