/*
 * Extends the Infragistics XamDataTree with two-way, cascading multi-selection bound to a view
 * model. Assigning ToSelectedItems rebuilds the tree's selection by matching node Data with
 * Equals, while a static flag keeps the user-selection handler from reacting meanwhile. When the
 * user changes the selection, the handler cascades it: selecting a parent adds its descendants,
 * deselecting one removes them, and a parent is added or dropped as its children become fully or
 * partly selected. Any rewrite is queued on the dispatcher between unsubscribing and resubscribing
 * the handler. The resulting Data items are then copied into ToSelectedItems and passed to
 * SelectionChangedCommand.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using Infragistics.Controls.Menus;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Infragistics.Windows;
using Infragistics.Windows.DataPresenter;
using Infragistics.Collections;
using System.Collections;
using System.Collections.Specialized;
using Csrs.Common.HelperUtil;

namespace Csrs.CustomControls
{
    public class CsrsXamDataTree : XamDataTree
    {
        /// <summary>
        /// Changing this property replaces the tree's selection, but the change handler only
        /// understands an ObservableCollection&lt;object&gt;. The user-selection handler later
        /// writes back into the same object when it is an IList.
        /// </summary>
        public static readonly DependencyProperty ToSelectedItemsProperty = DependencyProperty.Register("ToSelectedItems", typeof(object), typeof(CsrsXamDataTree),
                              new PropertyMetadata(new PropertyChangedCallback(ToSelectedItemsProperty_Changed)));

        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(INotifyCollectionChanged), typeof(CsrsXamDataTree),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnPropertyChangedCallback));

        /// <summary>
        /// Executed after every user selection change with the Data of the final selected nodes,
        /// passed as a lazily evaluated sequence.
        /// </summary>
        public static readonly DependencyProperty SelectionChangedCommandProperty =
            DependencyProperty.Register("SelectionChangedCommand", typeof(ICommand), typeof(CsrsXamDataTree),
                new             UIPropertyMetadata(null));

        /// <summary>
        /// Depth-first search that compares each node's Data to value with Equals, then selects a
        /// match and scrolls it into view. The return ends only the current level, so the sibling
        /// loops above it keep searching and equal Data elsewhere can also be selected.
        /// </summary>
        private static void FindCorrespondingNode(XamDataTreeNodesCollection nodes, object value, XamDataTree tr)
        {
            foreach (XamDataTreeNode xamDataTreeNode in nodes)
            {
                if (xamDataTreeNode.Data.Equals(value))
                {
                    tr.SelectionSettings.SelectedNodes.Add(xamDataTreeNode);
                    tr.ScrollNodeIntoView(xamDataTreeNode);
                    return;
                }

                if (xamDataTreeNode.HasChildren)
                    FindCorrespondingNode(xamDataTreeNode.Nodes, value, tr);
            }
        }

        static bool m_SelectByVM = false;

        public object ToSelectedItems
        {
            get { return (object)GetValue(ToSelectedItemsProperty); }
            set { SetValue(ToSelectedItemsProperty, value); }
        }

        private static void ToSelectedItemsProperty_Changed(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            XamDataTree xdt = dependencyObject as XamDataTree;
            // The flag is static, so it suppresses the selection handler on every
            // CsrsXamDataTree instance while it is set.
            m_SelectByVM = true;
            // Selection is cleared and only top-level nodes lose IsActive before the new items are
            // matched. A value that is not an ObservableCollection<object> leaves the tree with
            // nothing selected.
            xdt.SelectionSettings.SelectedNodes.Clear();
            foreach (XamDataTreeNode node in xdt.Nodes)
            {
                node.IsActive = false;
            }
            var news = e.NewValue as ObservableCollection<object>;
            if (news != null)
                foreach (object ob in news)
                    FindCorrespondingNode(xdt.Nodes, ob, xdt);
            m_SelectByVM = false;
        }

        public INotifyCollectionChanged SelectedItems
        {
            get { return (INotifyCollectionChanged)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        public ICommand SelectionChangedCommand
        {
            get { return (ICommand)GetValue(SelectionChangedCommandProperty); }
            set { SetValue(SelectionChangedCommandProperty, value); }
        }

        public CsrsXamDataTree()
        {
            Loaded += Tree_Loaded;
            // The same handler is detached and reattached around programmatic rewrites by
            // UnsubscribeFromEvents and SubscribeToEvents.
            this.SelectedNodesCollectionChanged += Tree_SelectedNodesCollectionChanged;
        }

        private void Tree_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Tree_SelectedNodesCollectionChanged(object sender, NodeSelectionEventArgs e)
        {
            if (m_SelectByVM) return;
            var root = this.Nodes.First();
            // Despite the names, toBeUnselected holds nodes in the current selection but not the
            // original, which are newly selected. toBeSelected holds nodes that were selected
            // before and are not now, which are newly deselected.
            var toBeUnselected = e.CurrentSelectedNodes.Except(e.OriginalSelectedNodes).ToList();
            var toBeSelected = e.OriginalSelectedNodes.Except(e.CurrentSelectedNodes).ToList();
            var finallyToBeSelected = this.SelectionSettings.SelectedNodes.ToList();
            bool selectionChanged = false;
            bool parentExpanded = false;
            if (!toBeUnselected.Any())
            {
                if (toBeSelected.Count > 0)
                {
                    // Handles a deselection that leaves exactly one selected node, when that node
                    // is active, not the root and an ancestor of the first deselected node.
                    // Example: with parent P and children A and B all selected, clicking P alone
                    // leaves {P}, and the selection is rebuilt from Flatten over the current
                    // selection so A and B come back.
                    if (e.CurrentSelectedNodes.Count.Equals(1) && e.CurrentSelectedNodes.First().HasChildren &&
                           e.CurrentSelectedNodes.First().Nodes.Flatten(node => node.Nodes).Contains(toBeSelected.First()) && e.CurrentSelectedNodes.First() == this.ActiveNode
                        && e.CurrentSelectedNodes.First() != root)
                    {
                        selectionChanged = true;
                        finallyToBeSelected = e.CurrentSelectedNodes.Flatten(n => n.Nodes).ToList();
                        parentExpanded = true;
                    }
                }
            }
            if (!parentExpanded)
            {
                // newChildNodes holds the descendants of newly selected non-root parents.
                // removedChildNodes holds those of newly deselected non-root parents that are not
                // themselves being added. The final set is the current selection plus the first
                // and minus the second, so selecting P adds its subtree and deselecting P removes
                // it.
                var newChildNodes = toBeUnselected.Where(n => n.HasChildren && n != root).Flatten(n => n.Nodes).ToList();
                var removedChildNodes = toBeSelected.Where(n => !newChildNodes.Contains(n)).Where(n => n.HasChildren && n != root).Flatten(n => n.Nodes).ToList();
                finallyToBeSelected = this.SelectionSettings.SelectedNodes.Union(newChildNodes).Except(removedChildNodes).ToList();

                // On a pure addition, only the first added node's parent is checked: if it is not
                // the root and all its descendants are now in the final set, it is added too.
                // Example: with A selected, selecting B, the last unselected child of P, adds P.
                if (!toBeSelected.Any() && toBeUnselected.Any())
                {
                    var parent = FindParent(toBeUnselected.First());
                    if (parent != null && parent != root)
                    {
                        bool hasAllChildren = HasAllChildren(parent, finallyToBeSelected);
                        if (hasAllChildren)
                        {
                            finallyToBeSelected.Add(parent);
                            selectionChanged = true;
                        }
                    }
                }
                else if (toBeSelected.Any() && !toBeUnselected.Any())
                {
                    // On a pure removal, only the first removed node's parent is checked: if it is
                    // selected and not the root, it is dropped because it is no longer fully
                    // covered.
                    var parent = FindParent(toBeSelected.First());
                    if (parent != null && parent != root && finallyToBeSelected.Contains(parent))
                    {
                        finallyToBeSelected.Remove(parent);
                        selectionChanged = true;
                    }
                }
                selectionChanged = selectionChanged || newChildNodes.Any() || removedChildNodes.Any();
            }
            if (selectionChanged)
            {
                // The rewrite is not applied inline. It is queued at ApplicationIdle between
                // detaching and reattaching this handler, and the three items share one priority
                // so they run in order, which keeps clearing and re-adding nodes from re-entering
                // the handler.
                var action = new Action(() =>
                {
                    this.SelectionSettings.SelectedNodes.Clear();
                    finallyToBeSelected.ForEach(n => this.SelectionSettings.SelectedNodes.Add(n));
                });
                Dispatch(UnsubscribeFromEvents);
                Dispatch(action);
                Dispatch(SubscribeToEvents);
            }
            // Runs synchronously with finallyToBeSelected even while the on-screen rewrite is
            // still queued. ToSelectedItems is cleared and refilled with node Data, but only when
            // it is an IList.
            SetSelectedNodesByUser(finallyToBeSelected, this.ToSelectedItems as IList);
            SelectionChangedCommand?.Execute(finallyToBeSelected.Select(n => n.Data));
        }

        private XamDataTreeNode FindParent(XamDataTreeNode node)
        {
            // Returns the first node anywhere in the flattened tree whose direct children contain
            // node, or null when none does, as for a top-level node.
            return this.Nodes.Flatten(n => n.Nodes).Where(n => n.Nodes.Contains(node)).FirstOrDefault();
        }

        private bool HasAllChildren(XamDataTreeNode parent, IEnumerable<XamDataTreeNode> nodes)
        {
            // True when every node produced by flattening parent's children is in nodes, so a
            // parent without children yields true.
            var children = parent.Nodes.Flatten(n => n.Nodes);
            var childrenNotInlist = children.Except(nodes);
            return !childrenNotInlist.Any();
        }

        private void Dispatch(Action action)
        {
            // Uses the application's dispatcher rather than the tree's. ApplicationIdle defers the
            // action until higher-priority work such as input and rendering has finished.
            Application.Current.Dispatcher.BeginInvoke(action, DispatcherPriority.ApplicationIdle);
        }

        private void SubscribeToEvents()
        {
            this.SelectedNodesCollectionChanged += Tree_SelectedNodesCollectionChanged;
        }

        private void UnsubscribeFromEvents()
        {
            this.SelectedNodesCollectionChanged -= Tree_SelectedNodesCollectionChanged;
        }

        private void SetSelectedNodesByUser(IEnumerable<XamDataTreeNode> source, IList target)
        {
            // A null source, or a target that is null or not an IList, leaves the target
            // untouched.
            if (source == null || target == null) return;
            target.Clear();
            foreach (XamDataTreeNode value in source)
                target.Add(value.Data);
        }

        private static IEnumerable<XamDataTreeNode> FindChildren(XamDataTreeNode node)
        {
            if (node.HasChildren) return node.Nodes.AsEnumerable();
            return Enumerable.Empty<XamDataTreeNode>();
        }

        public static void OnPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }

        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
            MouseButtonEventArgs ea = e;
            XamDataTreeNodeControl node = Utilities.GetAncestorFromType(ea.OriginalSource as DependencyObject, typeof(XamDataTreeNodeControl), true) as XamDataTreeNodeControl;
            base.OnPreviewMouseRightButtonDown(e);
        }

        private void AddSelectedNode(XamDataTreeNode n)
        {
            this.SelectionSettings.SelectedNodes.Add(n);
        }
    }
}
