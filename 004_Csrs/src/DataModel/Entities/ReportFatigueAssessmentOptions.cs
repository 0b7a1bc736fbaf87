using System;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Report options for fatigue assessment, holding only the selected group ids.
    /// </summary>
    [Serializable]
    public class ReportFatigueAssessmentOptions : ReportBaseModel
    {
        public ReportFatigueAssessmentOptions()
            : base()
        {
            this.Groups = new ObservableCollection<int>();
        }

        /// <summary>
        /// The group ids that needs to be considered for report
        /// </summary>
        public ObservableCollection<int> Groups { get; set; }
    }
}
