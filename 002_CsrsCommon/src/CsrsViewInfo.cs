using System;

namespace Csrs.Common
{
    /// <summary>
    /// Represents Class for CsrsViewInfo.
    /// </summary>
    class CsrsViewInfo
    {
        private int m_id;
        private String m_name;
        private String m_url;
        /// <summary>
        /// Public callback with no null check here; whoever invokes it must check it is assigned,
        /// since nothing in this class sets it.
        /// </summary>
        public Action<string, bool> OnNotify;
        private String m_moduleName;
        private String m_modelName;
        /// <summary>
        /// Null means the view is not bound to a workflow step; the nullable type keeps that
        /// distinct from step zero.
        /// </summary>
        private int? m_workflow;

        private string m_taskName;
        /// <summary>
        /// ShipType holds pipe-separated ship type names; by default a view applies to all three
        /// listed types, and callers pass a narrower list to restrict it.
        /// </summary>
        private string m_shiptype = "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr";

        /// <summary>
        /// CsrsViewInfo constructor
        /// </summary>
        /// <param name="_id"></param>
        /// <param name="_workflow"></param>
        /// <param name="_name"></param>
        /// <param name="_taskName"></param>
        /// <param name="_url"></param>
        /// <param name="_modelName"></param>
        /// <param name="_moduleName"></param>
        public CsrsViewInfo(int _id, Int32? _workflow, String _name, String _taskName, String _url, String _modelName, String _moduleName, string _shiptyp = "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr")
        {
            m_id = _id;
            m_name = _name;
            m_url = _url;
            m_modelName = _modelName;
            m_moduleName = _moduleName;
            m_workflow = _workflow;
            m_taskName = _taskName;
            // Goes through the property rather than the field, so a null argument replaces the
            // default list with null instead of falling back to it.
            this.ShipType = _shiptyp;
        }

        /// <summary>
        /// gets and sets View ID
        /// </summary>
        public Int32 ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// gets and sets View Name
        /// </summary>
        public String Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// gets and sets URL
        /// </summary>
        public String URL
        {
            get { return m_url; }
            set { m_url = value; }
        }

        /// <summary>
        /// gets and sets module Name
        /// </summary>
        public String ModuleName
        {
            get { return m_moduleName; }
            set { m_moduleName = value; }
        }

        /// <summary>
        /// gets and sets model Name
        /// </summary>
        public String ModelName
        {
            get { return m_modelName; }
            set { m_modelName = value; }
        }

        /// <summary>
        /// Gets or sets the workflow.
        /// </summary>
        /// <value>
        /// The workflow.
        /// </value>
        public int? Workflow
        {
            get
            {
                return this.m_workflow;
            }
            set
            {
                m_workflow = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the task.
        /// </summary>
        /// <value>
        /// The name of the task.
        /// </value>
        public string TaskName
        {
            get
            {
                return m_taskName;
            }
            set
            {
                m_taskName = value;
            }
        }

        /// <summary>
        /// Gets or sets the ship type.
        /// </summary>
        /// <value>
        /// The ship type.
        /// </value>
        public string ShipType
        {
            get
            {
                return m_shiptype;
            }
            set
            {
                m_shiptype = value;
            }
        }
    }
}
