// Stand-in for Infragistics.Windows.Controls(.Events) and Infragistics.Windows.Themes: command events and the theme manager.
using System.Windows;
using System.Windows.Input;

namespace Infragistics.Windows.Controls.Events
{
    /// <summary>Raised before a control runs one of its commands; Cancel stops it.</summary>
    public class ExecutingCommandEventArgs : RoutedEventArgs
    {
        public ExecutingCommandEventArgs(RoutedCommand command) { Command = command; }
        public RoutedCommand Command { get; private set; }
        public bool Cancel { get; set; }
    }

    /// <summary>Raised after a control ran one of its commands.</summary>
    public class ExecutedCommandEventArgs : RoutedEventArgs
    {
        public ExecutedCommandEventArgs(RoutedCommand command) { Command = command; }
        public RoutedCommand Command { get; private set; }
    }
}
