/*
 * A node of the report task tree: a task id and display text, child nodes in an observable
 * collection, and selection, check, expand and enable flags for binding. Nodes nest through
 * GroupTreeItems, so a tree is built by adding nodes to a parent's collection.
 * ChildReportTaskNodes and IsChecked pass through to the same state under the batch re-run's
 * names, while MasterTaskName keeps its own value with TaskId as the fallback.
 */
using Csrs.Common.Base;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    [System.Serializable]
    public class ReportTaskNodeModel : BaseItem
    {
        #region Private Members
        private string m_DisplayText;
        private string m_TaskId;
        private ObservableCollection<ReportTaskNodeModel> m_GroupTreeItems;
        private bool m_Selected;
        private bool m_Checked;
        /// <summary>
        /// New nodes start expanded and enabled; Selected and Checked start false.
        /// </summary>
        private bool m_IsExpanded = true;
        private bool m_IsEnabled = true;
        #endregion Private Members

        #region Constructor
        public ReportTaskNodeModel(string taskId,string displayText)
        {
            m_TaskId = taskId;
            m_DisplayText = displayText;
            // The child collection exists from construction, so GroupTreeItems is not null unless
            // null is assigned to it.
            m_GroupTreeItems = new ObservableCollection<ReportTaskNodeModel>();
        }
        #endregion
        #region Public Members

        public ObservableCollection<ReportTaskNodeModel> GroupTreeItems
        {
            get 
            {
                return m_GroupTreeItems;
            }
            set
            {
                // Assigning the same collection again is ignored: no notification fires and
                // ParentList stays as it was.
                if (m_GroupTreeItems != value)
                {
                    m_GroupTreeItems = value;
                    OnPropertyChanged("GroupTreeItems");
                    // ParentList is pointed at the new child collection too, as ColumnBucklingData
                    // does with its columns.
                    ParentList = value;
                }
            }
        }
        public bool IsExpanded
        {
            get { return m_IsExpanded; }
            // No change notification, unlike IsEnabled, so this item does not tell a bound view
            // when code changes it.
            set { m_IsExpanded = value; }
        }
        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set 
            { 
                m_IsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }
        public string DisplayText
        {
            get { return m_DisplayText; }
            set
            {
                m_DisplayText = value;
                OnPropertyChanged("DisplayText");
            }
        }
        public string TaskId
        {
            get { return m_TaskId; }
            set
            {
                m_TaskId = value;
                OnPropertyChanged("TaskId");
            }
        }
        public bool Selected
        {
            get
            {
                return m_Selected;
            }
            set
            {
                m_Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        public bool Checked
        {
            get
            {
                return m_Checked;
            }
            set
            {
                m_Checked = value;
                OnPropertyChanged("Checked");
            }
        }

        // The forms the batch re-run reads: a node's children, whether it is checked, and the
        // master task it runs under (its own task unless it is set).
        public ObservableCollection<ReportTaskNodeModel> ChildReportTaskNodes
        {
            // The same collection instance as GroupTreeItems, read-only under this name; replacing
            // the children goes through GroupTreeItems.
            get { return GroupTreeItems; }
        }

        public bool IsChecked
        {
            get { return Checked; }
            // Routes through Checked, so the event raised names Checked, not IsChecked.
            set { Checked = value; }
        }

        private string m_MasterTaskName;

        public string MasterTaskName
        {
            // Falls back to TaskId while no master name is set; a node created with task id "A"
            // reports "A" until a name is assigned, and assigning null brings the fallback back.
            // The setter raises no notification.
            get { return m_MasterTaskName ?? m_TaskId; }
            set { m_MasterTaskName = value; }
        }
        #endregion
    }
}
