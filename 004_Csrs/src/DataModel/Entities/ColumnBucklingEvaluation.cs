/*
 * Holds the outcome of a column buckling check: the load cases offered and the ids chosen, one
 * result per load case, the worst load case and the largest normalized utilization factor.
 * ColumnBucklingEvaluationResult stores one result's load case, utilization and allowable
 * utilization as nullable attributes registered with the base item. Several pass-through
 * properties give the same data under the screen's names; they carry JsonIgnore so the JSON holds
 * each value once. Both types and the LoadCases items are written by Json.NET with reference ids,
 * so an instance reachable twice is serialized once and referred to afterwards.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    [JsonObject(IsReference = true)]
    public class ColumnBucklingEvaluation : BaseItem
    {
        #region Private data
        private List<int> m_selectedLoadCases;
        #endregion
        #region Constructor
        public ColumnBucklingEvaluation()
        {
            LoadCases = new ObservableCollection<LoadCase>();
            // Registered as nullable attributes, so a new evaluation can carry no worst case and
            // no ratio until a run fills them.
            WorstLoadCase = RegisterNewNullProperty<int>("WorstLoadCase", ValidateData, "WorstLoadCase", false);
            MaxNormUtilFactor = RegisterNewNullProperty<double>("MaxNormUtilFactor", ValidateData, "Max. Normalized Utilization Factor", false);
            EvalResults = new ObservableCollection<ColumnBucklingEvaluationResult>();
            m_selectedLoadCases = new List<int>();
        }
        #endregion

        /// <summary>
        /// The ids chosen for evaluation, kept apart from the LoadCase objects offered in
        /// LoadCases; the getter hands out the live list, so callers' changes to it change this
        /// evaluation.
        /// </summary>
        public List<int> SelectedLoadCases
        {
            get { return m_selectedLoadCases; }
            set { m_selectedLoadCases = value; }
        }
        [JsonProperty(IsReference = true)]
        public ObservableCollection<LoadCase> LoadCases { get; set; }

        public NDataAttribute<double> MaxNormUtilFactor { get; set; }

        public NDataAttribute<int> WorstLoadCase { get; set; }

        public ObservableCollection<ColumnBucklingEvaluationResult> EvalResults { get; set; }
        public bool ResultPassed { get; set; }

        // The column buckling screen reads the evaluation under these names: its results, the
        // load cases to evaluate (ids) and offered, and the worst demand/capacity ratio with the
        // file of the run that gave it.
        [JsonIgnore]
        public ObservableCollection<ColumnBucklingEvaluationResult> Result => EvalResults;
        [JsonIgnore]
        public ObservableCollection<ColumnBucklingEvaluationResult> EvaluationResults => EvalResults;
        /// <summary>
        /// A method rather than a property, so the JSON serializer never writes it and it needs no
        /// JsonIgnore.
        /// </summary>
        public ObservableCollection<ColumnBucklingEvaluationResult> GetEvaluationResults() => EvalResults;
        [JsonIgnore]
        public List<int> LoadCasesToEvaluate { get => SelectedLoadCases; set => SelectedLoadCases = value; }
        [JsonIgnore]
        public List<int> SelectedLoadCaseIDs { get => SelectedLoadCases; set => SelectedLoadCases = value; }
        [JsonIgnore]
        public ObservableCollection<LoadCase> LoadCaseIDs => LoadCases;
        public string File { get; set; }
        [JsonIgnore]
        public double? MaxDemandCapacityRatio { get => MaxNormUtilFactor.Nvalue; set => MaxNormUtilFactor.Nvalue = value; }
        public void NotifyRatioChanged() => OnPropertyChanged("MaxDemandCapacityRatio");
        /// <summary>
        /// File is a plain auto-property with no notification of its own; callers raise it here
        /// after setting it.
        /// </summary>
        public void NotifyFileChanged() => OnPropertyChanged("File");
    }
    [Serializable]
    [JsonObject(IsReference = true)]
    public class ColumnBucklingEvaluationResult : BaseItem
    {
        /// <summary>
        /// Each value starts as a nullable attribute, so a result can exist before its load case or
        /// its factors are known.
        /// </summary>
        public ColumnBucklingEvaluationResult()
        {
            LoadCase = RegisterNewNullProperty<int>("LoadCase", ValidateData, "Load Case", false);
            UtilFactor = RegisterNewNullProperty<double>("UtilFactor", ValidateData, "Utilization Factor", false);
            AllowUtilFactor = RegisterNewNullProperty<double>("AllowUtilFactor", ValidateData, "Allowable Utilization Factor", false);
        }
        public NDataAttribute<int> LoadCase { get; set; }
        public NDataAttribute<double> UtilFactor { get; set; }
        public NDataAttribute<double> AllowUtilFactor { get; set; }

        // The result as the column buckling screen reads it: the demand (utilisation) over the
        // capacity (allowable utilisation), the flange it is for and the run's input file.
        [JsonIgnore]
        public NDataAttribute<double> Demand => UtilFactor;
        [JsonIgnore]
        public NDataAttribute<double> Capacity => AllowUtilFactor;
        /// <summary>
        /// Flange and InputFile are plain properties with no change notification and are written to
        /// JSON as they are.
        /// </summary>
        public object Flange { get; set; }
        public string InputFile { get; set; }
    }
}
