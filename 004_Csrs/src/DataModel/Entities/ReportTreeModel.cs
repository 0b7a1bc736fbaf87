/*
 * The root of the report task tree: a project name and its top-level ReportTaskNodeModel nodes,
 * starting with an empty node collection and expanded.
 */
using Csrs.Common.Base;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    [System.Serializable]
    public class ReportTreeModel : BaseItem
    {
        #region Private Memebers
        private string m_ProjectName;
        private ObservableCollection<ReportTaskNodeModel> m_NodeModels;
        private bool m_IsExpanded = true;
        #endregion Private Members

        #region Constructor
        public ReportTreeModel()
        {
            m_NodeModels = new ObservableCollection<ReportTaskNodeModel>();
        }
        #endregion
        #region Public Members

        public ObservableCollection<ReportTaskNodeModel> ReportNodeModel
        {
            get { return m_NodeModels; }
            set
            {
                m_NodeModels = value;
                // Unlike GroupTreeItems on the nodes, this setter does not compare with the old
                // value or set ParentList; it raises ReportNodeModel on every assignment.
                OnPropertyChanged("ReportNodeModel");
            }
        }

        /// <summary>The nodes under the name the batch re-run reads them by.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<ReportTaskNodeModel> ReportTasks
        {
            // The same instance as ReportNodeModel, kept out of the JSON so the nodes are written
            // once; no ReportTasks notification is raised when ReportNodeModel is replaced.
            get { return ReportNodeModel; }
        }

        public string ProjectName
        {
            get { return m_ProjectName; }
            set
            {
                m_ProjectName = value;
                OnPropertyChanged("ProjectName");
            }
        }

        public bool IsExpanded
        {
            get { return m_IsExpanded; }
            // IsExpanded raises no change notification.
            set { m_IsExpanded = value; }
        }
        #endregion
    }
}
