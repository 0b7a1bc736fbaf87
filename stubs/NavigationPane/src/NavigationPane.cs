// Stand-in for Stema.Controls NavigationPane: an Outlook-style pane whose items are selectable tabs.
using System.Windows;
using System.Windows.Controls;

namespace Stema.Controls
{
    /// <summary>The pane: a tab control whose tabs are NavigationPaneItems; it can be minimized.</summary>
    public class NavigationPane : TabControl
    {
        public static readonly DependencyProperty IsMinimizedProperty =
            DependencyProperty.Register("IsMinimized", typeof(bool), typeof(NavigationPane), new FrameworkPropertyMetadata(false));

        /// <summary>True while the pane is collapsed to its minimal width.</summary>
        public bool IsMinimized
        {
            get { return (bool)GetValue(IsMinimizedProperty); }
            set { SetValue(IsMinimizedProperty, value); }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new NavigationPaneItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is NavigationPaneItem;
        }
    }

    /// <summary>One entry of the pane: a header and the content shown when it is selected (OnSelected).</summary>
    public class NavigationPaneItem : TabItem
    {
    }

    /// <summary>The splitter between the pane's items and its buttons; callers only test focus against it.</summary>
    public class NavigationPaneSplitter : Control
    {
    }
}
