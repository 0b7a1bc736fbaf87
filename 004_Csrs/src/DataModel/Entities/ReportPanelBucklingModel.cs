/*
 * Holds the panel buckling section of a model's report options: the chosen groups, per-group
 * output flags, the load cases and a group id to name map. Every collection starts empty, so none
 * is null on a new instance. GroupVsPanels and the bool and float UI flags carry JsonIgnore, so
 * after a load they come back at their constructor or default values.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    [System.Serializable]
    public class ReportPanelBucklingModel : ReportBaseModel
    {
        public ReportPanelBucklingModel()
        {
            Groups = new ObservableCollection<int>();
            GroupVsOptions = new Dictionary<int, ReportPanelBucklingOptionsPerGroup>();
            GroupVsPanels = new List<List<int>>();
            LoadCases = new List<int>();
            GroupMap = new Dictionary<int, string>();
        }

        public ObservableCollection<int> Groups { get; set; }
        public IDictionary<int, ReportPanelBucklingOptionsPerGroup> GroupVsOptions { get; set; }
        /// <summary>
        /// A list of lists has no group key, unlike GroupVsOptions, so the link between a row and
        /// its group rests on position alone.
        /// </summary>
        [JsonIgnore]
        public List<List<int>> GroupVsPanels { get; set; }
        public List<int> LoadCases { get; set; }
        /// <summary>
        /// Builds a new list on each read, so adding to the result does not change LoadCases. With
        /// WorstLoadCase set, 0 is appended, e.g. {3,5} becomes {3,5,0}.
        /// </summary>
        public List<int> LoadCases_Spoofed
        {
            get
            {
                List<int> lcSpoofed = new List<int>();
                lcSpoofed.AddRange(LoadCases);
                // WorstLoadCase is not written to JSON, so after loading it is false and the 0
                // entry is missing until the flag is set again.
                if (WorstLoadCase)
                {
                    lcSpoofed.Add(0);
                }
                return lcSpoofed;
            }
        }
        public IDictionary<int, string> GroupMap { get; set; }

        #region UI Bindings
        [JsonIgnore]
        public bool WorstLoadCase { get; set; }

        [JsonIgnore]
        public bool ResultValue { get; set; }

        [JsonIgnore]
        public bool PanelID { get; set; }

        [JsonIgnore]
        public bool BucklingUtilizationFac { get; set; }

        [JsonIgnore]
        public float BucklingUTFValue { get; set; }
        #endregion
    }
}
