// Stand-in for Infragistics.Windows.DockManager (XamDockManager): dockable panes laid out as plain WPF panels.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Infragistics.Windows.Controls.Events;

[assembly: XmlnsDefinition("http://infragistics.com/DockManager", "Infragistics.Windows.DockManager")]
[assembly: XmlnsDefinition("http://www.infragistics.com/DockablePane", "Infragistics.Windows.DockManager")]

namespace Infragistics.Windows.DockManager
{
    /// <summary>Hosts its Content and its Panes (docked side by side).</summary>
    public class XamDockManager : ContentControl
    {
        public XamDockManager()
        {
            Panes = new ObservableCollection<SplitPane>();
        }

        public event EventHandler<ExecutingCommandEventArgs> ExecutingCommand;

        public ObservableCollection<SplitPane> Panes { get; set; }

        /// <summary>Runs a DockManagerCommands command unless an ExecutingCommand handler cancels it.</summary>
        public bool ExecuteCommand(RoutedCommand command)
        {
            var executing = new ExecutingCommandEventArgs(command);
            OnExecutingCommand(executing);
            return !executing.Cancel;
        }

        protected virtual void OnExecutingCommand(ExecutingCommandEventArgs args) { var h = ExecutingCommand; if (h != null) h(this, args); }
    }

    /// <summary>Panes side by side.</summary>
    [ContentProperty("Panes")]
    public class SplitPane : ItemsControl
    {
        public ItemCollection Panes
        {
            get { return Items; }
        }
    }

    /// <summary>A pane with a header and content.</summary>
    public class ContentPane : HeaderedContentControl
    {
    }

    public static class DockManagerCommands
    {
        public static readonly RoutedCommand ShowPaneNavigator = new RoutedCommand("ShowPaneNavigator", typeof(DockManagerCommands));
    }
}
