// Test-only stand-ins for PresentationCore's routed events, UI property metadata and cursors, which the
// modeler viewports register in their static fields; loaded under Mono in place of PresentationCore.
namespace System.Windows
{
    public enum RoutingStrategy
    {
        Tunnel,
        Bubble,
        Direct
    }

    public sealed class RoutedEvent
    {
        internal RoutedEvent(string name) { Name = name; }

        public string Name { get; }
    }

    public static class EventManager
    {
        public static RoutedEvent RegisterRoutedEvent(string name, RoutingStrategy routingStrategy, Type handlerType, Type ownerType) => new RoutedEvent(name);
    }

    public class UIPropertyMetadata : PropertyMetadata
    {
        public UIPropertyMetadata(object defaultValue) : base(defaultValue) { }
    }
}

namespace System.Windows.Input
{
    /// <summary>A mouse cursor (the sketcher interface returns one for node picking).</summary>
    public sealed class Cursor
    {
    }

    public static class Mouse
    {
        public static Cursor OverrideCursor { get; set; }
    }

    /// <summary>The input events the transverse viewport's overrides take; no input is raised in the tests.</summary>
    public class MouseEventArgs : System.Windows.RoutedEventArgs
    {
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
    }

    /// <summary>Asks the commands to re-check whether they can run; the tests bind no command source.</summary>
    public static class CommandManager
    {
        public static void InvalidateRequerySuggested()
        {
        }
    }
}

namespace System.Windows
{
    /// <summary>Named by the transverse viewport's resize override; nothing is laid out in the tests.</summary>
    public class SizeChangedInfo
    {
    }
}
