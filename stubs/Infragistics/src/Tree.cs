// Stand-in for Infragistics.Controls.Menus (XamDataTree): a tree of nodes built from an items source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Menus
{
    /// <summary>
    /// The tree: one node per item of ItemsSource; a node's children come from the property of
    /// its data named by the Key of the NodeLayout whose TargetTypeName matches the data's type
    /// (or by the first layout's Key).
    /// </summary>
    public class XamDataTree : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(XamDataTree), new FrameworkPropertyMetadata(null, (d, e) => ((XamDataTree)d).OnItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue)));

        private XamDataTreeNode activeNode;

        public XamDataTree()
        {
            Nodes = new XamDataTreeNodesCollection();
            GlobalNodeLayouts = new ObservableCollection<NodeLayout>();
            SelectionSettings = new TreeSelectionSettings();
        }

        public event EventHandler<InitializeNodeEventArgs> InitializeNode;
        public event EventHandler<NodeSelectionEventArgs> SelectedNodesCollectionChanged;
        public event EventHandler<ActiveNodeChangedEventArgs> ActiveNodeChanged;
        public event EventHandler<NodeEventArgs> NodeCheckedChanged;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public XamDataTreeNodesCollection Nodes { get; private set; }

        public ObservableCollection<NodeLayout> GlobalNodeLayouts { get; set; }

        public TreeSelectionSettings SelectionSettings { get; set; }

        public XamDataTreeNode ActiveNode
        {
            get { return activeNode; }
            set
            {
                if (activeNode == value) return;
                var old = activeNode;
                activeNode = value;
                var h = ActiveNodeChanged;
                if (h != null) h(this, new ActiveNodeChangedEventArgs(old, value));
            }
        }

        /// <summary>The selected nodes, in selection order.</summary>
        public IList<XamDataTreeNode> SelectedNodes
        {
            get { return SelectionSettings.SelectedNodes; }
        }

        /// <summary>Makes node the active node, whose text the user edits next.</summary>
        public void EnterEditMode(XamDataTreeNode node)
        {
            // Only the active node changes in this stub: no editor appears and no editing events
            // are raised. XamDataTree, by contrast, puts the node into edit mode.
            ActiveNode = node;
        }

        /// <summary>Expands the node's ancestors so the node is shown.</summary>
        public void ScrollNodeIntoView(XamDataTreeNode node)
        {
            // Nothing scrolls in this stub, unlike XamDataTree, because the stub has no template
            // or panel that shows nodes.
            for (var parent = node == null ? null : node.ParentNode; parent != null; parent = parent.ParentNode)
                parent.IsExpanded = true;
        }

        internal void SetSelected(XamDataTreeNode node, bool selected)
        {
            var original = SelectedNodes.ToList();
            if (selected == SelectedNodes.Contains(node)) return;
            // Any number of nodes can be selected in this stub, since it has no selection mode
            // like XamDataTree's NodeSelection setting.
            if (selected) SelectedNodes.Add(node);
            else SelectedNodes.Remove(node);
            var h = SelectedNodesCollectionChanged;
            if (h != null) h(this, new NodeSelectionEventArgs(original, SelectedNodes.ToList()));
        }

        internal void RaiseNodeCheckedChanged(XamDataTreeNode node)
        {
            var h = NodeCheckedChanged;
            if (h != null) h(this, new NodeEventArgs(node));
        }

        internal XamDataTreeNode CreateNode(object data, XamDataTreeNode parent)
        {
            var node = new XamDataTreeNode(this, data, parent);
            var h = InitializeNode;
            if (h != null) h(this, new InitializeNodeEventArgs(node));
            return node;
        }

        internal IEnumerable ChildrenOf(object data)
        {
            if (data == null) return null;
            var layout = GlobalNodeLayouts.FirstOrDefault(l => l.TargetTypeName == data.GetType().Name) ?? GlobalNodeLayouts.FirstOrDefault();
            if (layout == null || string.IsNullOrEmpty(layout.Key)) return null;
            var property = TypeDescriptor.GetProperties(data)[layout.Key];
            return property == null ? null : property.GetValue(data) as IEnumerable;
        }

        private void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            var oldNotify = oldValue as INotifyCollectionChanged;
            if (oldNotify != null) oldNotify.CollectionChanged -= OnSourceCollectionChanged;
            var newNotify = newValue as INotifyCollectionChanged;
            if (newNotify != null) newNotify.CollectionChanged += OnSourceCollectionChanged;
            Nodes.Fill(this, newValue, null);
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Nodes.Fill(this, ItemsSource, null);
        }
    }

    public class XamDataTreeNodesCollection : ObservableCollection<XamDataTreeNode>
    {
        internal void Fill(XamDataTree tree, IEnumerable source, XamDataTreeNode parent)
        {
            var previous = this.ToList();
            Clear();
            if (source == null) return;
            foreach (var data in source)
                Add(previous.FirstOrDefault(n => ReferenceEquals(n.Data, data)) ?? tree.CreateNode(data, parent));
        }
    }

    /// <summary>A node of the tree and its data.</summary>
    public class XamDataTreeNode : INotifyPropertyChanged
    {
        private XamDataTreeNodesCollection nodes;
        private bool isExpanded;
        private bool? isChecked = false;

        internal XamDataTreeNode(XamDataTree tree, object data, XamDataTreeNode parent)
        {
            Tree = tree;
            Data = data;
            ParentNode = parent;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public object Data { get; private set; }

        public XamDataTreeNode ParentNode { get; private set; }

        internal XamDataTree Tree { get; private set; }

        /// <summary>
        /// This stub never assigns it, so it stays null. In XamDataTree, it is the element that
        /// shows the node while the node is in view.
        /// </summary>
        public XamDataTreeNodeControl Control { get; internal set; }

        /// <summary>Whether the node may be dragged, and whether nodes may be dropped onto it.</summary>
        public bool IsDraggable { get; set; }

        public bool IsDropTarget { get; set; }

        /// <summary>The child nodes, built from the data's child collection the first time they are asked for.</summary>
        public XamDataTreeNodesCollection Nodes
        {
            get
            {
                if (nodes == null)
                {
                    nodes = new XamDataTreeNodesCollection();
                    nodes.Fill(Tree, Tree.ChildrenOf(Data), this);
                }
                return nodes;
            }
        }

        public bool HasChildren
        {
            get { return Nodes.Count > 0; }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { isExpanded = value; Changed("IsExpanded"); }
        }

        public bool IsSelected
        {
            get { return Tree.SelectedNodes.Contains(this); }
            set { Tree.SetSelected(this, value); Changed("IsSelected"); }
        }

        public bool IsActive
        {
            get { return Tree.ActiveNode == this; }
            set
            {
                if (value) Tree.ActiveNode = this;
                else if (IsActive) Tree.ActiveNode = null;
            }
        }

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                Changed("IsChecked");
                Tree.RaiseNodeCheckedChanged(this);
            }
        }

        public int Index
        {
            get { return ParentNode != null ? ParentNode.Nodes.IndexOf(this) : Tree.Nodes.IndexOf(this); }
        }

        private void Changed(string name)
        {
            var h = PropertyChanged;
            if (h != null) h(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>The element showing one node.</summary>
    public class XamDataTreeNodeControl : ContentControl
    {
        public XamDataTreeNode Node { get; set; }
    }

    /// <summary>Which child collection (Key) a node of a data type (TargetTypeName) shows.</summary>
    public class NodeLayout : DependencyObject
    {
        public string Key { get; set; }

        public string TargetTypeName { get; set; }

        /// <summary>
        /// This stub stores it but never reads it, whereas XamDataTree uses it to pick the property
        /// shown as a node's text.
        /// </summary>
        public string DisplayMemberPath { get; set; }
    }

    public class TreeSelectionSettings
    {
        public TreeSelectionSettings()
        {
            SelectedNodes = new List<XamDataTreeNode>();
        }

        public IList<XamDataTreeNode> SelectedNodes { get; private set; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(XamDataTreeNode node) { Node = node; }
        public XamDataTreeNode Node { get; private set; }
    }

    public class InitializeNodeEventArgs : NodeEventArgs
    {
        public InitializeNodeEventArgs(XamDataTreeNode node) : base(node) { }
    }

    public class ActiveNodeChangedEventArgs : EventArgs
    {
        public ActiveNodeChangedEventArgs(XamDataTreeNode oldActiveTreeNode, XamDataTreeNode newActiveTreeNode)
        {
            OldActiveTreeNode = oldActiveTreeNode;
            NewActiveTreeNode = newActiveTreeNode;
        }

        public XamDataTreeNode OldActiveTreeNode { get; private set; }

        public XamDataTreeNode NewActiveTreeNode { get; private set; }
    }

    public class NodeSelectionEventArgs : EventArgs
    {
        public NodeSelectionEventArgs(IList<XamDataTreeNode> originalSelectedNodes, IList<XamDataTreeNode> currentSelectedNodes)
        {
            OriginalSelectedNodes = new ReadOnlyCollection<XamDataTreeNode>(originalSelectedNodes);
            CurrentSelectedNodes = new ReadOnlyCollection<XamDataTreeNode>(currentSelectedNodes);
        }

        public ReadOnlyCollection<XamDataTreeNode> OriginalSelectedNodes { get; private set; }

        public ReadOnlyCollection<XamDataTreeNode> CurrentSelectedNodes { get; private set; }
    }

    /// <summary>What a node's template is bound to: the node and its data.</summary>
    public class XamDataTreeNodeDataContext
    {
        public XamDataTreeNode Node { get; set; }

        public object Data
        {
            get { return Node == null ? null : Node.Data; }
        }
    }
}

namespace Infragistics
{
    /// <summary>Event arguments whose handler may cancel the action.</summary>
    public class CancellableEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }
}

namespace Infragistics.Controls.Menus
{
    public class CancellableNodeEventArgs : Infragistics.CancellableEventArgs
    {
        public XamDataTreeNode Node { get; set; }
    }

    /// <summary>A node's editing starts.</summary>
    public class BeginEditingNodeEventArgs : CancellableNodeEventArgs
    {
    }

    /// <summary>A node's editing ends: the edited value, whether the user cancelled, and the editor.</summary>
    public class TreeExitEditingEventArgs : CancellableNodeEventArgs
    {
        public object NewValue { get; set; }

        public bool EditingCanceled { get; set; }

        public FrameworkElement Editor { get; set; }
    }
}
