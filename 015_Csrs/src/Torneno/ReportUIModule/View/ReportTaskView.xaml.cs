/*
 * Code-behind for the report task navigation view: it makes checking a node in the report tree
 * also select and activate that node, and provides select-all and unselect-all handlers. Unity
 * injects the navigation view model, which is held as DataContext.
 */
using System.Windows;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Interaction logic for ReportTaskView.xaml
    /// </summary>
    public partial class ReportTaskView : BaseView
    {
        public ReportTaskView()
        {
            InitializeComponent();
            // Subscribed once in the constructor; the handler lasts as long as the view.
            ReportTree.NodeCheckedChanged += ReportTree_NodeCheckedChanged;
        }
        private void ReportTree_NodeCheckedChanged(object sender, Infragistics.Controls.Menus.NodeEventArgs e)
        {
            // Selecting and activating the node whose check state changed makes it the tree's
            // current node, not just a checked one.
            e.Node.IsSelected = true;
            e.Node.IsActive = true;
        }

        [Unity.Dependency("ReportUIModuleTaskNavigation")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        /// <summary>
        /// Button handler that checks every top-level report node through SetChecked.
        /// </summary>
        private void SelectAllClicked(object sender, RoutedEventArgs e)
        {
            SetChecked(true);
        }

        /// <summary>
        /// Counterpart of SetChecked(true): clears the check on each top-level node.
        /// </summary>
        private void UnselectAllClicked(object sender, RoutedEventArgs e)
        {
            SetChecked(false);
        }

        private void SetChecked(bool setValue)
        {
            // This loop visits only the top-level Nodes collection; child nodes are not visited.
            foreach (Infragistics.Controls.Menus.XamDataTreeNode item in ReportTree.Nodes)
            {
                item.IsChecked = setValue;
            }
        }
    }
}
