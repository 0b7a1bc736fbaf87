/*
 * Base node of the group tree. It holds display text, expansion and enabled flags, and an optional
 * list of child tree items, and raises property-change notices for the UI. IDs come from a counter
 * shared by all nodes in Modeler.Entities.GroupNode: a new node draws from it, and assigning a
 * higher ID raises it. Clone copies a node with the same ID and recursively clones its tree items.
 * CheckNameExistsInTreeNode walks the whole subtree, including the Children of folders.
 */
using System;
using System.Collections.ObjectModel;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using System.Linq;
using Csrs.Common;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model.Stage2Model.FEModel
{
    public partial class GroupNodeModel : BaseItem
    {
        #region Private Members
        private Csrs.Common.Base.DataAttribute<bool> m_ShowContextMenu;
        /// <summary>
        /// Nodes start expanded. IsExpanded is left out of JSON, so a node keeps this default
        /// unless code sets the value or cloning copies it.
        /// </summary>
        private bool m_IsExpanded = true;
        private string m_DisplayText;
        private ObservableCollection<GroupNodeModel> m_GroupTreeItems;
        /// <summary>
        /// Holds the DisplayText value from before the last assignment.
        /// </summary>
        private string m_prevDisplayText;
        private Csrs.Common.Base.DataAttribute<bool> m_IsSystemDefined;
        private bool m_IsRootNode;
        private Csrs.Common.Base.DataAttribute<bool> m_IsNodeEnabled = new Csrs.Common.Base.DataAttribute<bool>();
        private int m_BusinessObjectID;
        private GroupTreeNodeStatus m_NodeStatus;
        private int m_id;
        private bool m_IsDraggable;
        private bool m_IsDropTarget;

        #endregion

        #region Public Constructor
        public GroupNodeModel()
            : base()
        {
            this.m_IsSystemDefined = base.RegisterNewProperty<bool>("IsSystemDefined", base.ValidateData, "IsSystemDefined", true, null, EnumInputType.NON_EDITABLE);
            this.m_ShowContextMenu = base.RegisterNewProperty<bool>("ShowContextMenu", base.ValidateData, "ShowContextMenu", true, null, EnumInputType.NON_EDITABLE);
            this.m_IsNodeEnabled = base.RegisterNewProperty<bool>("IsNodeEnabled", base.ValidateData, "IsNodeEnabled", true, null, EnumInputType.NON_EDITABLE);
            // ShowContextMenu and IsNodeEnabled start true; IsSystemDefined keeps whatever value
            // its registration leaves it with.
            this.m_ShowContextMenu.Value = true;
            this.m_IsNodeEnabled.Value = true;
            // The ID is read after the counter advances, so the ID setter's raise-the-counter
            // check finds the two equal and changes nothing.
            Modeler.Entities.GroupNode.IncrementUniqueID();
            this.ID = Modeler.Entities.GroupNode.UniqueID;
        }
        #endregion

        #region Protected Constructor
        /// <summary>
        /// Copy constructor: IsSystemDefined attribute is shared by reference, not copied,
        /// ShowContextMenu and IsNodeEnabled values are copied, and NodeStatus and drag flags are left at defaults.
        /// </summary>
        protected GroupNodeModel(GroupNodeModel node)
            : base()
        {
            // The clone takes the original's ID without drawing a new one, so original and copy
            // share an ID and a FrameNumber.
            this.ID = node.ID;
            this.m_IsExpanded = node.IsExpanded;
            this.m_DisplayText = node.DisplayText;
            this.m_IsSystemDefined = node.m_IsSystemDefined;
            // These are new attribute objects, so changing either flag on a clone leaves the
            // original unaffected. A change to IsSystemDefined's value shows on both.
            this.m_ShowContextMenu = base.RegisterNewProperty<bool>("ShowContextMenu", base.ValidateData, "ShowContextMenu", true, null, EnumInputType.NON_EDITABLE);
            this.m_IsNodeEnabled = base.RegisterNewProperty<bool>("IsNodeEnabled", base.ValidateData, "IsNodeEnabled", true, null, EnumInputType.NON_EDITABLE);
            this.m_ShowContextMenu.Value = node.m_ShowContextMenu.Value;
            this.m_IsNodeEnabled.Value = node.m_IsNodeEnabled.Value;
            this.m_BusinessObjectID = node.BusinessObjectID;
            // Tree items are cloned recursively into a new collection. IsRootNode, PrevDisplayText
            // and the mediator are not copied.
            if( node.GroupTreeItems != null)
            this.GroupTreeItems = new ObservableCollection<GroupNodeModel>(node.GroupTreeItems.ToList().Select(n => n.Clone()));
        }
        #endregion        
        #region Serialize Property
        public DataAttribute<bool> ShowContextMenu
        {
            get
            {
                return m_ShowContextMenu;
            }
            set
            {
                m_ShowContextMenu = value;
            }
        }
        public ObservableCollection<GroupNodeModel> GroupTreeItems
        {
            get
            {
                return m_GroupTreeItems;
            }
            set
            {
                // Notices are raised only when a different collection instance is assigned;
                // reassigning the same instance is silent.
                if (m_GroupTreeItems != value)
                {
                    m_GroupTreeItems = value;
                    this.NotifyPropertyChange("GroupTreeItems");
                    NotifyPropertyChange("GroupTreeItems", value);
                }
            }
        }

        [JsonIgnore]
        public bool IsExpanded
        {
            get
            {
                return this.m_IsExpanded;
            }
            set
            {
                this.m_IsExpanded = value;
                this.NotifyPropertyChange("IsExpanded");
            }
        }

        public string DisplayText
        {
            get
            {
                return this.m_DisplayText;
            }
            set
            {
                // Every assignment, even of the same text, moves the old text into
                // PrevDisplayText. For example, setting "A" then "B" leaves PrevDisplayText as
                // "A", and setting "B" again makes both "B".
                m_prevDisplayText = m_DisplayText;

                this.m_DisplayText = value;
                this.NotifyPropertyChange("DisplayText");
            }
        }
        public string PrevDisplayText
        {
            get
            {
                return this.m_prevDisplayText;
            }
            set
            {
                this.m_prevDisplayText = value;
            }
        }
        public Csrs.Common.Base.DataAttribute<bool> IsSystemDefined
        {
            get
            {
                return m_IsSystemDefined;
            }
            set
            {
                m_IsSystemDefined = value;
                this.NotifyPropertyChange("IsSystemDefined");
            }
        }

        public bool IsRootNode
        {
            get
            {
                return m_IsRootNode;
            }
            set
            {
                this.m_IsRootNode = value;
                this.NotifyPropertyChange("IsRootNode");
            }
        }

        public Csrs.Common.Base.DataAttribute<bool> IsNodeEnabled
        {
            get
            {
                return m_IsNodeEnabled;
            }
            set
            {
                m_IsNodeEnabled = value;
                this.NotifyPropertyChange("IsNodeEnabled");
            }
        }
        
        /// <summary>
        /// Another name for ID. Writing it goes through the ID setter and can raise the shared
        /// counter.
        /// </summary>
        public int FrameNumber
        {
            get
            {
                return this.ID;
            }
            set
            {
                this.ID = value;
            }
        }
        public int BusinessObjectID
        {
            get
            {
                return m_BusinessObjectID;
            }
            set
            {
                m_BusinessObjectID = value;
            }
        }

        public GroupTreeNodeStatus NodeStatus
        {
            get
            {
                return m_NodeStatus;
            }
            set
            {
                m_NodeStatus = value;
                this.NotifyPropertyChange("NodeStatus");
            }
        }

        #endregion
        #region JSON Property
        public int ID
        {
            get
            {
                return m_id;
            }

            set
            {
                m_id = value;
                // Keeps the shared counter at least as high as any ID assigned. With the counter
                // at 10, setting ID to 42 moves it to 42, while setting 7 leaves it at 10.
                if (value > Modeler.Entities.GroupNode.UniqueID)
                {
                    Modeler.Entities.GroupNode.UniqueID = m_id;
                }
            }
        }
        public bool IsDraggable
        {
            get
            {
                return m_IsDraggable;
            }
            set
            {
                m_IsDraggable = value;
                this.NotifyPropertyChange("IsDraggable");
            }
        }
        public bool IsDropTarget
        {
            get
            {
                return m_IsDropTarget;
            }
            set
            {
                m_IsDropTarget = value;
                this.NotifyPropertyChange("IsDropTarget");
            }
        }
        /// <summary>
        /// Excluded from both binary and JSON serialization. Only this class and its subclasses can
        /// assign it, and the screening node types override it.
        /// </summary>
        [field: NonSerializedAttribute()]
        [JsonIgnore]
        public virtual IGroupTreeOperationsMediator BusinessObjectMediator { get; protected set; }

        /// <summary>
        /// Static, so one value is shared by every node of every type.
        /// </summary>
        public static int MaxId { get; set; }
        #endregion
        #region Cloning 
        /// <summary>
        /// Each subclass overrides this to call its own copy constructor, so a cloned tree keeps
        /// every node's runtime type.
        /// </summary>
        public virtual GroupNodeModel Clone()
        {
            return new GroupNodeModel(this);
        }
        #endregion

        #region Overridden Method
        public override string ToString()
        {
            // Gives, for example, "7- GroupModel " for a GroupModel with ID 7, trailing space
            // included.
            return string.Format("{0}- {1} ", this.FrameNumber, this.GetType().Name);
        }
        #endregion

                /// <summary>
                /// Whether this node or any node below it (its tree items and, for a folder, its
                /// children) is named <paramref name="name"/>.
                /// </summary>
                public bool CheckNameExistsInTreeNode(string name)
                {
                    // Null for any node that is not a FolderModel, so the null-conditional skips
                    // the Children check for those nodes.
                    var folder = this as FolderModel;
                    // The comparison is ordinal and case-sensitive. Any stops at the first match,
                    // so the search ends as soon as one node in the subtree has the name.
                    return DisplayText == name
                        || (GroupTreeItems != null && GroupTreeItems.Any(node => node.CheckNameExistsInTreeNode(name)))
                        || (folder?.Children != null && folder.Children.Any(node => node.CheckNameExistsInTreeNode(name)));
                }
    }
}
