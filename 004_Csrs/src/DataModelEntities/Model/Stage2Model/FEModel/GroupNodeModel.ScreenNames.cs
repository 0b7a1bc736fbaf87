using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common.HelperUtil;
using Csrs.DataModel.Entities;
using Newtonsoft.Json;

namespace Csrs.DataModelEntities.Model.Stage2Model.FEModel
{
    /// <summary>
    /// The names under which the selection synchronizer, the Patran group names and the report
    /// screens (015) read a node.
    /// </summary>
    public partial class GroupNodeModel : Csrs.Common.control
    {
        /// <summary>
        /// The node's text in the tree (folder names such as "Compartments", "2D Frame Sections").
        /// </summary>
        [JsonIgnore]
        public string Description
        {
            get { return this.DisplayText; }
        }

        /// <summary>
        /// The name of the group the node stands for.
        /// </summary>
        [JsonIgnore]
        public string GroupName
        {
            get { return this.DisplayText; }
            set { this.DisplayText = value; }
        }

        [JsonIgnore]
        public bool HasChildren
        {
            get { return this.GroupTreeItems != null && this.GroupTreeItems.Count > 0; }
        }

        /// <summary>
        /// A group inside another group; its Patran name is its plain name.
        /// </summary>
        [JsonIgnore]
        public bool IsChild
        {
            get { return this.Parent is GroupModel; }
        }

        /// <summary>
        /// The Patran group of the node: its ID and its name.
        /// </summary>
        [JsonIgnore]
        public SearchGroup Group
        {
            get { return new SearchGroup { Id = this.ID, Name = this.DisplayText }; }
        }

        /// <summary>
        /// The node's children (its GroupTreeItems).
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<GroupNodeModel> ChildGroups
        {
            get { return this.GroupTreeItems; }
            set { this.GroupTreeItems = value; }
        }

        /// <summary>
        /// Whether the user has edited the node: the tree shows it with the edited icon.
        /// </summary>
        [JsonIgnore]
        public bool IsEdit { get; set; }

        /// <summary>
        /// The group's name in Patran: the ID as four digits, a dash and the name ("0001-Name").
        /// </summary>
        [JsonIgnore]
        public string ItemIDName
        {
            get { return this.ID.ToString("0000") + "-" + this.DisplayText; }
        }

        /// <summary>
        /// The node's text (DisplayText) under the names the report screens give it.
        /// </summary>
        [JsonIgnore]
        public string Name
        {
            get { return this.DisplayText; }
            set { this.DisplayText = value; }
        }

        [JsonIgnore]
        public string strGroupName
        {
            get { return this.DisplayText; }
        }

        [JsonIgnore]
        public string GroupLabel
        {
            get { return this.DisplayText; }
        }

        /// <summary>
        /// The node's ID under the names the report screens give it.
        /// </summary>
        [JsonIgnore]
        public int GroupID
        {
            get { return this.ID; }
        }

        [JsonIgnore]
        public int GroupNodeID
        {
            get { return this.ID; }
        }

        [JsonIgnore]
        public int NodeCSRSId
        {
            get { return this.ID; }
        }

        [JsonIgnore]
        public int Id
        {
            get { return this.ID; }
        }

        /// <summary>
        /// The node's children (its GroupTreeItems).
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<GroupNodeModel> SubGroups
        {
            get { return this.GroupTreeItems; }
            set { this.GroupTreeItems = value; }
        }

        /// <summary>
        /// The node's children under the names the fatigue assessment screen reads them by: a
        /// folder's own Children (FolderModel keeps them apart from GroupTreeItems), else its
        /// GroupTreeItems.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<GroupNodeModel> Children
        {
            get { return NodeChildren; }
            set { NodeChildren = value; }
        }

        [JsonIgnore]
        public ObservableCollection<GroupNodeModel> ChildrenCollection
        {
            get { return NodeChildren; }
            set { NodeChildren = value; }
        }

        [JsonIgnore]
        public ObservableCollection<GroupNodeModel> ChildNodesList
        {
            get { return NodeChildren; }
            set { NodeChildren = value; }
        }

        [JsonIgnore]
        public ObservableCollection<GroupNodeModel> GroupNode
        {
            get { return NodeChildren; }
            set { NodeChildren = value; }
        }

        private ObservableCollection<GroupNodeModel> NodeChildren
        {
            get
            {
                FolderModel folder = this as FolderModel;
                return folder != null ? folder.Children : this.GroupTreeItems;
            }
            set
            {
                FolderModel folder = this as FolderModel;
                if (folder != null)
                    folder.Children = value;
                else
                    this.GroupTreeItems = value;
            }
        }

        /// <summary>
        /// The node's text and ID under the names the fatigue assessment screen reads them by.
        /// </summary>
        [JsonIgnore]
        public string Text
        {
            get { return this.DisplayText; }
            set { this.DisplayText = value; }
        }

        [JsonIgnore]
        public int Uid
        {
            get { return this.ID; }
        }

        /// <summary>
        /// The node's group name in Patran (its text).
        /// </summary>
        [JsonIgnore]
        public string EdiTreeId
        {
            get { return this.DisplayText; }
        }

        private bool m_IsVisible = true;

        /// <summary>Whether the node is shown in the screen's tree.</summary>
        [JsonIgnore]
        public bool IsVisible
        {
            get { return m_IsVisible; }
            set
            {
                m_IsVisible = value;
                this.NotifyPropertyChange("IsVisible");
            }
        }

        private bool m_IsSelected;

        /// <summary>
        /// Whether the node is chosen in a report screen's group tree.
        /// </summary>
        [JsonIgnore]
        public bool IsSelected
        {
            get { return m_IsSelected; }
            set
            {
                m_IsSelected = value;
                this.NotifyPropertyChange("IsSelected");
            }
        }

        /// <summary>
        /// What the user may do with the node (rename ...).
        /// </summary>
        [JsonIgnore]
        public NodePermissions Permissions { get; set; } = new NodePermissions(true);

        /// <summary>
        /// The group selected when the tree's selection is cleared (the Default structure section).
        /// </summary>
        public bool DefaultActiveGroup { get; set; }

        /// <summary>
        /// Every node below this one, depth first (a folder's nodes are its Children).
        /// </summary>
        public IEnumerable<GroupNodeModel> RecurseCollection()
        {
            return (this.NodeChildren ?? Enumerable.Empty<GroupNodeModel>()).Flatten(n => n.NodeChildren);
        }

        /// <summary>
        /// The nodes below this one that have no children.
        /// </summary>
        public IEnumerable<GroupNodeModel> AllLeafNodes()
        {
            return this.RecurseCollection().Where(n => !n.HasChildren);
        }

        /// <summary>
        /// The name a report lists the node under (its text); the frame report keys its options
        /// by it.
        /// </summary>
        public string GetSubNodeNameForReport()
        {
            return this.DisplayText;
        }

        /// <summary>
        /// The node's text and status, and the business object it stands for (a fine-mesh
        /// screening structure), under the names the strength fine-mesh screening reads them by.
        /// </summary>
        [JsonIgnore]
        public string Title
        {
            get { return this.DisplayText; }
        }

        [JsonIgnore]
        public GroupTreeNodeStatus LeafGroupTreeNodeStatus
        {
            get { return this.NodeStatus; }
            set { this.NodeStatus = value; }
        }

        [JsonIgnore]
        public object Tag { get; set; }

        /// <summary>The tank detection's names: the node's id, the compartment a folder stands for, its child nodes.</summary>
        public int GroupId => ID;
        public int FolderId { get => BusinessObjectID; set => BusinessObjectID = value; }
        public bool IsTankDominated { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<GroupNodeModel> Items => GroupTreeItems ?? (GroupTreeItems = new ObservableCollection<GroupNodeModel>());

        /// <summary>
        /// The groups below this node (not the folders that hold them), depth first.
        /// </summary>
        public IEnumerable<GroupNodeModel> GetAllChildGroups()
        {
            return this.RecurseCollection().Where(n => n is GroupModel);
        }

        /// <summary>The node's id as the column buckling screen finds its group, and the group Patran selects (its name).</summary>
        [JsonIgnore]
        public int GroupOID => ID;
        [JsonIgnore]
        public int DisplayOrder => ID;
        public string GetIDsToSelect() => Name;
    }

    /// <summary>
    /// What the user may do with a group tree node.
    /// </summary>
    public class NodePermissions
    {
        public NodePermissions(bool allowed)
        {
            CanRename = allowed;
        }

        public bool CanRename { get; set; }
    }
}
