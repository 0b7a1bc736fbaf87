using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// The LDCS load case control of a model as the built parts use it: its load patterns and load cases (strength and
    /// fatigue) and the LDCS state the rule engine commands pass by reference (members as LoadCaseControlModel.cs declares
    /// them). (LoadCaseControlModel.cs belongs to another version of the program: its registration and validation rest on
    /// Csrs.Resources.LoadCaseControl, AddNullCheckValidationRule, GetErrorString, LDCSOptions, Root.PrimaryStructure and
    /// LoadPattern/LoadCase members known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class LoadCaseControlModel : BaseItem
    {
        public LDCSHelper LdcsHelper = new LDCSHelper();
        public LoadingCaseInput PrevLdcsInput = new LoadingCaseInput();
        public PatternFilter PFilter = new PatternFilter();
        public Dictionary<string, double> SymbolMap = new Dictionary<string, double>();
        public List<string> LstHidePattern = new List<string>();

        public DataAttribute<int> ModelId { get; set; } = new DataAttribute<int>();

        public DataAttribute<LDCSAnalysisType> AnalysisType { get; set; } = new DataAttribute<LDCSAnalysisType>();

        public ObservableCollectionExtention<TaskItem> LstAnalysisType { get; set; } = new ObservableCollectionExtention<TaskItem>();

        public List<LoadCaseData> LstPressureLoadCase { get; set; } = new List<LoadCaseData>();

        public ObservableCollectionExtention<LoadPattern> LoadPatterns { get; set; } = new ObservableCollectionExtention<LoadPattern>();

        public ObservableCollectionExtention<LoadCase> LoadCases { get; set; } = new ObservableCollectionExtention<LoadCase>();

        public ObservableCollectionExtention<LoadPattern> FatigueLoadPatterns { get; set; } = new ObservableCollectionExtention<LoadPattern>();

        public ObservableCollectionExtention<LoadCase> FatigueLoadCases { get; set; } = new ObservableCollectionExtention<LoadCase>();
    }
}
