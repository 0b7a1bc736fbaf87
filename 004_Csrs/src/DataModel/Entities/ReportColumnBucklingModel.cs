/*
 * Holds the column buckling report's choices: column ids as strings, an on/off flag per id, load
 * case numbers and a worst-load-case switch. The constructor starts each collection empty, so none
 * is null until a setter replaces it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportColumnBucklingModel : ReportBaseModel
    {
        public ReportColumnBucklingModel()
            : base()
        {
            this.Groups = new ObservableCollection<string>();
            this.GroupVsOptions = new Dictionary<string, bool>();
            this.LoadCases = new List<int>();
        }

        /// <summary>
        /// The column ids that needs to be considered for report
        /// </summary>
        public ObservableCollection<string> Groups { get; set; }

        public IDictionary<string, bool> GroupVsOptions { get; set; }

        public List<int> LoadCases { get; set; }

        public Boolean WorstLoadCase { get; set; }
    }
}
