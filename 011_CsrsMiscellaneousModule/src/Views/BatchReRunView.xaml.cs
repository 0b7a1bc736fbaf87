using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.MiscellaneousModule.ViewModel;
using Microsoft.Practices.Unity;
using System.Windows;

namespace Csrs.MiscellaneousModule.Views
{
    /// <summary>
    /// Interaction logic for BatchReRunView.xaml
    /// </summary>
    public partial class BatchReRunView : BaseView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BatchReRunView"/> class.
        /// </summary>
        public BatchReRunView()
        {
            InitializeComponent();
            // The handler is attached in code instead of XAML, so it is tied to this tree only.
            PreProcessingTree.NodeCheckedChanged += PreProcessingTree_NodeCheckedChanged;
        }

        private void PreProcessingTree_NodeCheckedChanged(object sender, Infragistics.Controls.Menus.NodeEventArgs e)
        {
            // A node whose check state changes also becomes the selected and active node, so the
            // tree's current node follows the last check change.
            e.Node.IsSelected = true;
            e.Node.IsActive = true;
        }

        /// <summary>
        ///     Gets or sets the view model.
        /// </summary>
        /// <value>
        ///     The view model.
        /// </value>
        [Dependency("BatchReRunViewModel")]
        public override IViewModel ViewModel
        {
            set => DataContext = value;
            get => (IViewModel)DataContext;
        }

        /// <summary>
        /// Handles the Click event of the SelectAllClicked control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void SelectAllClicked(object sender, RoutedEventArgs e)
        {
            // Everything is checked in the pre-processing tree, and the post-processing tree is
            // left alone.
            SetChecked(true);
        }

        /// <summary>
        /// Handles the Click event of the UnselectAllClicked control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void UnselectAllClicked(object sender, RoutedEventArgs e)
        {
            SetChecked(false);
        }

        /// <summary>
        /// Set whether the item is checked or not.
        /// </summary>
        /// <param name="setValue">The <see cref="bool"/> value to check or uncheck items.</param>
        private void SetChecked(bool setValue)
        {
            // Only root-level nodes are set here, and child nodes are not visited.
            foreach (Infragistics.Controls.Menus.XamDataTreeNode item in PreProcessingTree.Nodes)
            {
                item.IsChecked = setValue;
            }
        }
    }
}
