using System;
using System.Collections.Generic;
using Csrs.DataModelEntities.Model;

namespace Csrs.LDCSDataAccessWrapper
{
    /// <summary>
    /// Members DACProcessMasterData.cs calls and no first-commit file holds, written from their
    /// calls: the initialisation before a reset, the master patterns of the current filter, the
    /// flags and the pattern order of the rule engine's lists.
    /// </summary>
    public partial class DACProcessMasterData
    {
        /// <summary>
        /// Starts the analysis type's rule data again: the filter takes the type, and with a load
        /// case control model the engine takes its saved helper (DACInitialize).
        /// </summary>
        private void dacInitilaize(ModelEnum.AnalysisType aType, LoadCaseControlModel ldcsControlModel)
        {
            PFilter.rFilter.analysisType = aType;
            if (ldcsControlModel != null)
            {
                DACInitialize(ref ldcsControlModel.LdcsHelper);
            }
        }

        /// <summary>Runs the engine's patterns for the input given (CallRuleEngine), as the OT view's pattern reset names it.</summary>
        public void ExecuteLDCSCalculationEngine(ModelEnum.AnalysisType aType, LoadingCaseInput curLdcsInput, ref LoadingCaseInput prevLdcsInput)
        {
            CallRuleEngine(aType, curLdcsInput, ref prevLdcsInput);
        }

        /// <summary>The analysis (LDCSAnalysisType) and model kind (ModelType) codes of the process.</summary>
        public int analysisType;
        public int modelType;

        /// <summary>The models (their ids) whose data of an analysis type changed since it was saved.</summary>
        public Dictionary<ModelEnum.AnalysisType, HashSet<string>> UpdatedModels = new Dictionary<ModelEnum.AnalysisType, HashSet<string>>();

        /// <summary>Marks the model's data of the analysis type changed (the load case control, when a user pattern goes).</summary>
        public void UpdateModelUpdationFlag(ModelEnum.AnalysisType aType, ref string modelId)
        {
            HashSet<string> models;
            if (!UpdatedModels.TryGetValue(aType, out models))
                UpdatedModels[aType] = models = new HashSet<string>();
            models.Add(modelId);
        }

        /// <summary>The master patterns of the current filter, read from LdcsInit.db into MasterFilteredPatterns.</summary>
        private void DACProcessMasterDataFromLDCS()
        {
            MasterFilteredPatterns.Clear();
            GetFilteredPatterns(ref PFilter, ref MasterFilteredPatterns);
        }

        /// <summary>
        /// Checks that LDCS can be given the project's input: the ship project's inputs are
        /// determined again, and an input they find invalid (a data error) is an LDCSInputException.
        /// </summary>
        public void CheckLDCSInput()
        {
            try
            {
                ldcsDataIntegration.PrepareLDCSInputs();
            }
            catch (Csrs.DataModelEntities.ExceptionHandling.DataException ex)
            {
                throw new LDCSInputException(ex.Message);
            }
        }

        /// <summary>Empties the load cases taken from the engine for the screen (as the BC screen's reset does).</summary>
        public void ResetLoadCaseSelection()
        {
            LstGuiLoadCases.Clear();
        }

        /// <summary>Writes the patterns and load cases LDCS holds now to the program's log.</summary>
        public void WriteLog()
        {
            Csrs.Common.CsrsFrameworkHelper.Log(string.Format("LDCS: {0} load patterns, {1} load cases", LstGuiLoadPatterns.Count, LstGuiLoadCases.Count),
                Csrs.Common.CommonEntities.Enumeration.EnumCategory.Info, Csrs.Common.CommonEntities.Enumeration.EnumPriority.Low);
        }
    }

    /// <summary>The load case data of a model collected for LDCS (LDCSDataIntegration.RegisterDataSet).</summary>
    public class LoadCaseDataset
    {
        public LoadCaseDataset(int modelId)
        {
            ModelId = modelId;
        }

        public int ModelId { get; private set; }
    }

    /// <summary>The project's input can't be given to LDCS (CheckLDCSInput); the message says why.</summary>
    public class LDCSInputException : Exception
    {
        public LDCSInputException(string message) : base(message)
        {
        }
    }

    /// <summary>The flag values of the rule engine's pattern and load case rows (1 is yes).</summary>
    public enum EditableValue { NO, YES }

    public enum UserDefinedValue { NO, YES }

    /// <summary>
    /// Orders pattern names as a reader does: runs of digits by their number, so P2 comes before
    /// P10; the rest by ordinal text.
    /// </summary>
    public class NaturalOrderComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (x == null || y == null)
                return string.CompareOrdinal(x, y);
            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int si = i, sj = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    string a = x.Substring(si, i - si).TrimStart('0'), b = y.Substring(sj, j - sj).TrimStart('0');
                    int c = a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
                    if (c != 0)
                        return c;
                }
                else
                {
                    if (x[i] != y[j])
                        return x[i].CompareTo(y[j]);
                    i++;
                    j++;
                }
            }
            return (x.Length - i).CompareTo(y.Length - j);
        }
    }
}
