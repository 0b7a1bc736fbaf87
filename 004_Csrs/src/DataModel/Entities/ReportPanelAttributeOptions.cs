using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportPanelAttributeOptions : ReportBaseModel
    {
        public ReportPanelAttributeOptions()
            : base()
        {
            this.Groups = new ObservableCollection<int>();
            this.GroupVsOptions = new Dictionary<int, ReportPanelAttrOptionsPerGroup>();
            // Maps each group id to a string for that group.
            this.GroupMap = new Dictionary<int, string>();

        }

        /// <summary>
        /// The group ids for which the report needs to be generated
        /// </summary>
        public ObservableCollection<int> Groups { get; set; }

        /// <summary>
        /// The options to be considered for the group ids in Groups
        /// </summary>
        public IDictionary<int, ReportPanelAttrOptionsPerGroup> GroupVsOptions { get; set; }

        /// <summary>
        /// Not filled by the constructor beyond an empty dictionary; callers add an entry per group
        /// id.
        /// </summary>
        public IDictionary<int, String> GroupMap { get; set; }
    }

    /// <summary>
    /// Column toggles for one group in the panel attribute report; each true field adds that
    /// column.
    /// </summary>
    [Serializable]
    public class ReportPanelAttrOptionsPerGroup
    {
        public Boolean PnlA;

        public Boolean PnlB;

        public Boolean AssessmentMethod;

        public Boolean PnlNetThickness;

        public Boolean AlwBlkUtilFacs;

        public Boolean AlwBlkUtilFacsd;

        public Boolean Flong;

        public Boolean StfEndType;
    }
}
