using System;
using System.Xml.Serialization;

namespace Csrs.DataLayer.Model
{
    public partial class RecentProjectItem
    {
        /// <summary>
        /// One-based position in the welcome page's list, set when the list is read.
        /// </summary>
        [XmlIgnore]
        public int SNo { get { return m_sNo; } set { m_sNo = value; } }

        [NonSerialized]
        private int m_sNo;

        /// <summary>
        /// The project file (same as ProjectDBFileName).
        /// </summary>
        [XmlIgnore]
        public string ProjectFile { get { return ProjectDBFileName; } set { ProjectDBFileName = value; } }
    }
}
