using System.Linq;
using System.Windows;
using Csrs.DataModelEntities.Model;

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
    }
}
