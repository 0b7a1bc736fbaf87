/*
 * Holds one model's group tree as a list of top-level nodes, with IDs and a display name kept
 * alongside. Nodes and Items return that list and create an empty one on first read. RootNode
 * places the list under a single parent node, so code that walks down from one node sees the whole
 * tree.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Unity;
using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Common.StructuralObjects;
using Csrs.Common;
using Newtonsoft.Json;

namespace Csrs.DataModelEntities.Model.Stage2Model.FEModel
{
    public class ModelGroupData : BaseItem
    {
        #region Auto properties
        public int ModelId
        {
            get;
            set;
        }

        public int GroupDataId
        {
            get;
            set;
        }
        #endregion

        private string m_ModelName;
        [JsonIgnore]
        public string ModelName
        {
            get { return m_ModelName; }
            set
            {
                m_ModelName = value;
                NotifyPropertyChange("ModelName");
            }
        }

        #region Details
        private ObservableCollection<GroupNodeModel> m_GroupTreeItems;
        public ModelGroupData()
            : base()
        {
            m_GroupTreeItems = null;
        }

        /// <summary>
        /// Gets or sets the tree items.
        /// </summary>
        /// <value>
        /// The tree items.
        /// </value>
        public ObservableCollection<GroupNodeModel> GroupTreeItems
        {
            get
            {
                return m_GroupTreeItems;
            }
            set
            {
                // Unlike the GroupNodeModel setter, this one raises notices on every assignment,
                // even when the same collection is assigned again.
                m_GroupTreeItems = value;
                this.NotifyPropertyChange("GroupTreeItems");
                NotifyPropertyChange("GroupTreeItems", value);
            }
        }
        #endregion

        /// <summary>
        /// The top-level nodes of the tree (its GroupTreeItems), as the fatigue assessment screen
        /// reads them; an empty tree starts with an empty list.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<GroupNodeModel> Nodes
        {
            // On an empty tree, reading Nodes assigns a new list through the setter, so the first
            // read raises change notices.
            get { return GroupTreeItems ?? (GroupTreeItems = new ObservableCollection<GroupNodeModel>()); }
        }

        [JsonIgnore]
        public ObservableCollection<GroupNodeModel> Items => Nodes;

        private GroupNodeModel m_rootNode;

        /// <summary>
        /// A node above the top-level nodes, whose children they are.
        /// </summary>
        [JsonIgnore]
        public GroupNodeModel RootNode
        {
            get
            {
                if (m_rootNode == null)
                {
                    // Creating the root draws an ID from the shared node counter, so the first
                    // RootNode read advances the counter.
                    m_rootNode = new GroupNodeModel();
                }
                // Re-linked on every read so the root follows a replaced GroupTreeItems. The
                // node's setter stays silent when the list is the same instance.
                m_rootNode.GroupTreeItems = Nodes;
                return m_rootNode;
            }
        }
    }
}
