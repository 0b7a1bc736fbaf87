using Csrs.CustomControls;


namespace Csrs.UserInterface
{
    /// <summary>
    /// Interaction logic for ApplicationView.xaml
    /// </summary>
    public partial class ApplicationView
    {
        public ApplicationView()
        {
            InitializeComponent();
            // Hooked in code rather than XAML; every tab change re-runs PositionNavPane.
            this.navPan.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(navPan_SelectionChanged);
        }

        /// <summary>
        /// repositation the navpane if the selected tab is changed.
        /// The cutom control has already made it visible and repositioned it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void navPan_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            PositionNavPane();
        }

        /// <summary>
        /// Keeps the model tree as wide as the navigation pane after a tab change, or at zero
        /// width while the pane is minimized.
        /// </summary>
        private void PositionNavPane()
        {
            this.modelTree.Width = this.navPan.IsMinimized ? 0 : this.navPan.ActualWidth;
        }

        /// <summary>
        /// when the size of the split pane is changed, resize the 
        /// navPane
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void navPan_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Keeps the model tree the same width as the navigation pane, or collapses it to zero
            // while the pane is minimized.
            if (this.navPan.IsMinimized)
            {
                // the method with following sets the width to zero (hide), if the act of minimizing is not averted.
                this.modelTree.Width = 0;
            }
            else
            {
                this.modelTree.Width = this.navPan.ActualWidth;
            }
        }

        private void dock_ExecutingCommand(object sender, Infragistics.Windows.Controls.Events.ExecutingCommandEventArgs e)
        {
            // Suppressing the pane navigator stops the dock manager from showing its own
            // pane-switching window.
            if (e.Command == Infragistics.Windows.DockManager.DockManagerCommands.ShowPaneNavigator)
            {
                e.Cancel = true;
            }
        }

        private void navPan_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (sender is Stema.Controls.NavigationPane)
            {
                Stema.Controls.NavigationPane nav = sender as Stema.Controls.NavigationPane;
                // we need to handle this event since the navpane.minimized method sets the focus
                // to the model tree, which causes an empty current node which disables view menu command
                if (e.Key == System.Windows.Input.Key.Tab && nav.IsMinimized)
                {
                    e.Handled = true;
                }
            }
        }

    }
}
