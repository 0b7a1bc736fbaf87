using System.Linq;
using System.Windows;
using System.Collections.Generic;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities.Model;
using AnalysisType = Csrs.DataModelEntities.Model.ModelEnum.AnalysisType;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// The members the OT local load case screen's view model reads and its file lacks: its name
    /// (the screen's title), the panel and button state, the analysis the patterns were generated
    /// for and the one selected, the activated model and the user pattern options.
    /// </summary>
    public partial class LocalLoadCaseViewModel
    {
        public string Name
        {
            get { return Title; }
            set { Title = value; }
        }

        public bool IsExpanded { get; set; }

        private bool m_IsFatigueButtonVisible;

        /// <summary>The OT manual loading options are shown only for a double hull oil tanker.</summary>
        public bool IsFatigueButtonVisible
        {
            get { return m_IsFatigueButtonVisible; }
            set
            {
                m_IsFatigueButtonVisible = value;
                NotifyPropertyChanged("IsFatigueButtonVisible");
            }
        }

        /// <summary>Set once the screen's data for the activated model is loaded.</summary>
        public bool IsCurrentModelDataLoaded { get; set; }

        /// <summary>The analysis type the patterns were generated for, and the one selected.</summary>
        public string SFBM { get; set; }
        public string ActionType { get; set; }

        /// <summary>The id of the activated model.</summary>
        public int ModelId { get; private set; }

        private void SetModelId(int modelID)
        {
            ModelId = modelID;
        }

        /// <summary>The user-defined patterns (strength, then fatigue) the case grids offer.</summary>
        private void LoadPatternOptions()
        {
            LstUserDefinedLoadPatterns.Clear();
            foreach (LoadPattern pattern in LoadCaseControlModel.LoadPattern.Concat(LoadCaseControlModel.LoadPatternForFatigue).Where(p => p.IsUserDefined))
            {
                LstUserDefinedLoadPatterns.Add(pattern);
            }
        }
    
        // The OT local load case view's names: the control model, the pattern selected in its grids
        // and whether a strength / fatigue pattern is, the trial states of the two analyses, the
        // strength patterns and the design wave options of the case grid.
        public LoadCaseControlModel LoadCaseControl
        {
            get { return LoadCaseControlModel; }
        }

        public LoadPattern SelectedLoadPattern
        {
            get { return SelLoadPattern; }
            set { SelLoadPattern = value; }
        }

        public bool SelectLoadPattern { get; set; }
        public bool SelectFatigueLoadPattern { get; set; }
        public bool IsTrialStatus { get; set; }
        public bool IsFatigueTrialStatus { get; set; }

        public ObservableCollectionExtention<LoadPattern> LstLoadPattern
        {
            get { return LoadCaseControlModel.LoadPatterns; }
        }

        public List<KeyValuePair<string, string>> LstLoadCondn
        {
            get { return LstStrengthEDWS; }
        }

        private AnalysisType m_AnalysisType;

        /// <summary>The analysis the view's check box chose: its patterns are generated (GeneratePatterns).</summary>
        public AnalysisType AnalysisType
        {
            get { return m_AnalysisType; }
            set
            {
                m_AnalysisType = value;
                GeneratePatterns(value);
            }
        }
}
}
