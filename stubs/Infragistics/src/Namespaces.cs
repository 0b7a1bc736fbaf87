// Stand-in for Infragistics namespaces the program imports without naming a type from them: each keeps one internal marker so the using compiles.

namespace Infragistics
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.Behaviors
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.DataPresenter.Behaviors
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Calculations
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Collections
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.Editors.EditorPanes
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Controls.Editors
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.DataPresenter.Excel
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Controls.Grids
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Controls.Grids.Primitives
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.Helpers
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Controls.Interactions
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.DataPresenter.Internal
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.Licensing
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.Menus
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.Menus.Events
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.OutlookBar
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Controls.Primitives
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.Ribbon
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.Selection
{
    /// <summary>A record or cell a grid's selection holds.</summary>
    public interface ISelectableItem { }
}

namespace Infragistics.Shared
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.Tools
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Controls.Charts.Util
{
    internal static class NamespaceMarker { }
}


namespace Infragistics.Windows.Editors.ValueConstraints
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.DataPresenter.ValueRecordFilterDropDown
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.WindowsControls
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Controls
{
    internal static class NamespaceMarker { }
}

namespace Infragistics.Windows.Controls
{
    internal static class NamespaceMarker { }

    /// <summary>How the elements of items are generated.</summary>
    public enum ItemContainerGenerationMode { Recycle, PreLoad, LazyLoad, Virtualize }
}
