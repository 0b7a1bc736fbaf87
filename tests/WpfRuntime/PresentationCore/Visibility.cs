// Test-only stand-in for PresentationCore's Visibility and UIElement (the 022 converters return the one,
// the viewports hide their panels through the other); loaded under Mono in place of PresentationCore.
namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }

    /// <summary>The base of the elements (the viewports show and hide their docked panels and read their bound tables).</summary>
    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }

        /// <summary>Nothing is laid out in the tests.</summary>
        public void UpdateLayout() { }

        /// <summary>No element takes the keyboard focus in the tests.</summary>
        public bool Focus() { return false; }
    }
}

namespace System.Windows
{
    /// <summary>Named by the fields of the views' base class; no event is raised in the tests.</summary>
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
        public RoutedEventArgs() { }

        /// <summary>The grids' row deleting arguments name their event.</summary>
        public RoutedEventArgs(RoutedEvent routedEvent) { }
    }
}

namespace System.Windows.Input
{
    /// <summary>The key event a view model's command takes; no keys are pressed in the tests.</summary>
    public class KeyEventArgs : EventArgs
    {
    }
}
