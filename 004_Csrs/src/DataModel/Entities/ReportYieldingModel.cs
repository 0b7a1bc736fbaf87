/*
 * Holds the yielding section of a model's report options: the chosen groups, per-group flags, load
 * cases, a group id to name map and the worst load case switch, with every collection created
 * empty. GroupVsElements and GroupVsResult carry JsonIgnore, so after a load they hold the empty
 * lists made by the constructor.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    [System.Serializable]
    public class ReportYieldingModel : ReportBaseModel
    {
        public ReportYieldingModel()
        {
            Groups = new ObservableCollection<int>();
            GroupVsOptions = new Dictionary<int, ReportYieldOptionsPerGroup>();
            GroupVsResult = new List<List<ReportYieldEvalResults>>();
            GroupVsElements = new List<List<int>>();
            LoadCases = new List<int>();
            GroupMap = new Dictionary<int, string>();
        }

        public ObservableCollection<int> Groups { get; set; }
        public IDictionary<int, ReportYieldOptionsPerGroup> GroupVsOptions { get; set; }
        [JsonIgnore]
        public List<List<int>> GroupVsElements { get; set; }
        [JsonIgnore]
        public List<List<ReportYieldEvalResults>> GroupVsResult { get; set; }
        public IDictionary<int, string> GroupMap { get; set; }
        public List<int> LoadCases { get; set; }
        /// <summary>
        /// Unlike the panel buckling model, WorstLoadCase here has no JsonIgnore, so it is saved
        /// and LoadCases_Spoofed keeps its extra entries after a load.
        /// </summary>
        public bool WorstLoadCase { get; set; }

        /// <summary>
        /// Builds a fresh list on each read. With WorstLoadCase set, 0 and -1 are appended, e.g.
        /// {4} becomes {4,0,-1}.
        /// </summary>
        public List<int> LoadCases_Spoofed
        {
            get
            {
                List<int> lcSpoofed = new List<int>();
                lcSpoofed.AddRange(LoadCases);
                // The extra ids go after the real ones, so the LoadCases order stays at the front;
                // if LoadCases already holds 0, the result lists it twice.
                if (WorstLoadCase)
                {
                    lcSpoofed.Add(0);
                    lcSpoofed.Add(-1);
                }
                return lcSpoofed;
            }
        }
    }
}
