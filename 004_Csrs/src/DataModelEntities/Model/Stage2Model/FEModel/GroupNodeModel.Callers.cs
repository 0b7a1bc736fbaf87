using System.Collections.ObjectModel;
using Csrs.DataModel.Entities;
using Newtonsoft.Json;

namespace Csrs.DataModelEntities.Model.Stage2Model.FEModel
{
    /// <summary>
    /// The names under which the selection synchronizer and the Patran group names read a node.
    /// </summary>
    public partial class GroupNodeModel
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

        /// <summary>Whether the node is selected in the tree.</summary>
        [JsonIgnore]
        public bool IsSelected { get; set; }

        /// <summary>
        /// The group's name in Patran: the ID as four digits, a dash and the name ("0001-Name").
        /// </summary>
        [JsonIgnore]
        public string ItemIDName
        {
            get { return this.ID.ToString("0000") + "-" + this.DisplayText; }
        }
    }
}
