/*
 * Hosts the model tree and the group tree and turns mouse, keyboard and context-menu input on them
 * into edits or view model calls. Right-button preview handlers record the node under the pointer
 * for each tree, and later menu clicks and the view model's rename trigger act on that recorded
 * node. Event aggregator subscriptions focus the group tree or put a newly created group into edit
 * mode. Node initialization copies drag and drop flags from group data, and context-menu items are
 * enabled by asking each item's command about the node's data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Csrs.Common;
using Csrs.Common.EventAggregator;
using Csrs.Common.HelperUtil;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.FEModelModule.Events;
using Csrs.FEModelModule.ViewModel;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Controls.Menus;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Shows the model tree and the group tree
    /// </summary>
    public partial class ModelTreeView : UserControl, IModelTreeView
    {
        /// <summary>
        /// Node control under the pointer at the last right-button press in the model tree, or null
        /// if the press was outside any node; read by the activate and rename menu handlers.
        /// </summary>
        private XamDataTreeNodeControl rightClickNode_ModelTree;
        /// <summary>
        /// Same record for the group tree; read by the group rename menu handler and by
        /// VM_TriggerGroupRename.
        /// </summary>
        private XamDataTreeNodeControl rightClickNode_GroupTree;

        public ModelTreeView()
        {
            InitializeComponent();
            // Preview events fire before the trees handle the press, so the node is recorded
            // before any context-menu item can be clicked.
            modelTree.PreviewMouseRightButtonDown += modelTree_MouseRightButtonDown;
            groupTree.PreviewMouseRightButtonDown += groupTree_MouseRightButtonDown;
            // The integer payload of the focus event is ignored; any publish just focuses the
            // group tree.
            CsrsFrameworkHelper.ResolveContainerObject<IEventAggregator>().GetEvent<GroupTreeFocusEvent>().Subscribe(SetFocus);
            CsrsFrameworkHelper.ResolveContainerObject<IEventAggregator>().GetEvent<NewGroupEvent>().Subscribe(ScrollToNewGroup);
        }

        /// <summary>
        /// Searches only the children of the first root node for a group with the same Id; no match
        /// leaves the tree as it is, and a match becomes the active node with in-place editing
        /// started.
        /// </summary>
        private void ScrollToNewGroup(GroupNodeModel group)
        {
            XamDataTreeNode node = groupTree.Nodes.First().Nodes
                .SingleOrDefault(item => (item.Data as GroupNodeModel).Id == group.Id);
            if (node != null)
            {
                groupTree.ActiveNode = node;
                groupTree.EnterEditMode(node);
            }
        }

        private void SetFocus(int i)
        {
            groupTree.Focus();
        }

        private void groupTree_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the clicked element to its enclosing node control; a press on empty
            // space yields null, which also clears the earlier record.
            rightClickNode_GroupTree = Infragistics.Windows.Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(XamDataTreeNodeControl), true) as XamDataTreeNodeControl;
        }

        private void modelTree_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            rightClickNode_ModelTree = Infragistics.Windows.Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(XamDataTreeNodeControl), true) as XamDataTreeNodeControl;
        }

        /// <summary>
        /// Unity injects the named view model; the setter also subscribes to TriggerGroupRename, so
        /// the injected value must be a ModelTreeViewModel.
        /// </summary>
        [Dependency("ModelTreeViewModel")]
        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
                (this.DataContext as ModelTreeViewModel).TriggerGroupRename += VM_TriggerGroupRename;
            }
        }

        /// <summary>
        /// Renames the last right-clicked group, and does nothing if no group node was recorded.
        /// </summary>
        private void VM_TriggerGroupRename(object sender, EventArgs e)
        {
            if (rightClickNode_GroupTree != null)
            {
                groupTree.EnterEditMode(rightClickNode_GroupTree.Node);
            }
        }

        /// <summary>
        /// Only an FEDataModel that is not yet active is passed to ActivateModel; other node data
        /// or an already active model leaves everything unchanged.
        /// </summary>
        private void XamActivateMenu_Click(object sender, EventArgs e)
        {
            if (rightClickNode_ModelTree != null && rightClickNode_ModelTree.Node.Data is FEDataModel)
            {
                FEDataModel model = rightClickNode_ModelTree.Node.Data as FEDataModel;
                if (!Convert.ToBoolean(model.IsActive))
                {
                    ModelTreeViewModel viewModel = (ModelTreeViewModel)this.DataContext;
                    if (viewModel != null)
                    {
                        viewModel.ActivateModel(model);
                    }
                }
            }
        }

        /// <summary>
        /// Model rename is allowed only for inactive models, the same rule modelTree_PreviewKeyDown
        /// applies to keyboard input.
        /// </summary>
        private void XamMenuItem_Click(object sender, EventArgs e)
        {
            if (rightClickNode_ModelTree != null
                && rightClickNode_ModelTree.Node.Data is FEDataModel
                && !Convert.ToBoolean((rightClickNode_ModelTree.Node.Data as FEDataModel).IsActive))
            {
                modelTree.EnterEditMode(rightClickNode_ModelTree.Node);
            }
        }

        /// <summary>
        /// Group rename from the menu; unlike the model tree there is no check on the node's data
        /// type.
        /// </summary>
        private void XamMenuItem_Click_1(object sender, EventArgs e)
        {
            if (rightClickNode_GroupTree != null)
            {
                groupTree.EnterEditMode(rightClickNode_GroupTree.Node);
            }
        }

        private void TornenoTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void TreeEditingSettingsOverride_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// If any character of the composed text falls outside letters, digits and the listed
        /// symbols, the whole input is cancelled; typing a space, for example, matches the pattern
        /// and is dropped.
        /// </summary>
        private void text_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string pattern = "[^a-zA-Z0-9-_]";
            if (Regex.IsMatch(e.Text, pattern))
            {
                e.Handled = true;
            }
        }

        private void text_Loaded(object sender, RoutedEventArgs e)
        {
            // Moves keyboard focus into the editor as soon as it loads, so typing goes straight
            // into the node label.
            Keyboard.Focus(e.Source as UIElement);
        }

        /// <summary>
        /// Swallows every key while the active node holds an active model, so keyboard editing
        /// cannot change it.
        /// </summary>
        private void modelTree_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (modelTree.ActiveNode != null
                && modelTree.ActiveNode.Data is FEDataModel
                && Convert.ToBoolean((modelTree.ActiveNode.Data as FEDataModel).IsActive))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Nodes whose data is not a GroupNodeModel get neither dragging nor dropping.
        /// </summary>
        private void groupTree_InitializeNode(object sender, InitializeNodeEventArgs e)
        {
            GroupNodeModel group = e.Node.Data as GroupNodeModel;
            if (group != null)
            {
                if (group.IsDraggable)
                {
                    e.Node.IsDraggable = true;
                }
                else
                {
                    e.Node.IsDraggable = false;
                }

                if (group.IsDropTarget)
                {
                    e.Node.IsDropTarget = true;
                    return;
                }
                e.Node.IsDropTarget = false;
                return;
            }
            e.Node.IsDropTarget = false;
            e.Node.IsDraggable = false;
        }

        /// <summary>
        /// The menu's data context is the node's context, whose Data is passed to each command's
        /// CanExecute.
        /// </summary>
        private void ContextMenu_Opened_1(object sender, RoutedEventArgs e)
        {
            ContextMenu contextMenu = sender as ContextMenu;
            XamDataTreeNodeDataContext nodeContext = contextMenu.DataContext as XamDataTreeNodeDataContext;
            StackPanel menuStack = VisualHelper.FindChild<StackPanel>(contextMenu, "ctxMenuStack");
            // OfType is deferred, so the children are read when the queued action runs rather than
            // here.
            IEnumerable<MenuItem> items = menuStack.Children.OfType<MenuItem>();
            // The check is queued on the dispatcher so it runs after the menu has opened; an item
            // with no command stays enabled.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (MenuItem item in items)
                {
                    MenuItemViewModel menuItemViewModel = item.Header as MenuItemViewModel;
                    item.IsEnabled = menuItemViewModel.Command == null || menuItemViewModel.Command.CanExecute(nodeContext.Data);
                }
            }));
        }
    }
}
