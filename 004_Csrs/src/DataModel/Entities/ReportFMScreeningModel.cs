/*
 * Holds the FM screening report's choices keyed by integer group id: the groups, an on/off flag
 * per group, load case numbers and a worst-load-case switch. The constructor starts each
 * collection empty, and nothing here ties the flag keys to Groups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportFMScreeningModel : ReportBaseModel
    {
        public ReportFMScreeningModel()
            : base()
        {
            this.Groups = new ObservableCollection<int>();
            this.GroupVsOptions = new Dictionary<int, bool>();
            this.LoadCases = new List<int>();
        }

        /// <summary>
        /// The group ids that needs to be considered for report
        /// </summary>
        public ObservableCollection<int> Groups { get; set; }

        public IDictionary<int, bool> GroupVsOptions { get; set; }

        public List<int> LoadCases { get; set; }

        public Boolean WorstLoadCase { get; set; }
    }
}
