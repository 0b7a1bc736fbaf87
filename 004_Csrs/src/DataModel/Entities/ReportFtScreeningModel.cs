using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Report options for the Ft screening. It has groups and per-group flags but no load case
    /// selection.
    /// </summary>
    [Serializable]
    public class ReportFtScreeningModel : ReportBaseModel
    {
        public ReportFtScreeningModel()
            : base()
        {
            this.Groups = new ObservableCollection<int>();
            this.GroupVsOptions = new Dictionary<int, bool>();
        }

        /// <summary>
        /// The group ids that needs to be considered for report
        /// </summary>
        public ObservableCollection<int> Groups { get; set; }

        /// <summary>
        /// Keyed by the group ids in Groups.
        /// </summary>
        public IDictionary<int, bool> GroupVsOptions { get; set; }
    }
}
