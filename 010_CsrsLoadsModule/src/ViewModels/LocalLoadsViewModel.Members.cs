using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelModule;
using Csrs.Stage2.Common.Stage2Constants;
using Csrs.Stage2.Common.ViewInterfaces;

// The internal view models (steel coil) are driven by the tests through their commands.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Csrs.Tests")]

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Members of the local loads (tank pressures) view model that its views and its own commands
    /// call, written from those callers.
    /// </summary>
    public partial class LocalLoadsViewModel
    {
        private bool m_IsRmsButtonOn = true;

        /// <summary>
        /// Takes the activated model's local loads and load case control, the ship type and the
        /// load cases of the current analysis.
        /// </summary>
        private void InitializeData()
        {
            LocalLoadsModel = ModelManager.GetLocalLoadsModel();
            LoadCaseControlModel = ModelManager.GetLDCSModel(ModelManager.GetActivatedFEModel());
            m_IsBulkCarrier = Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier;
            if (LocalLoadsModel != null && LoadCaseControlModel != null)
            {
                IsStrengthEnabled = LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.Strength || LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.Both;
                IsFatigueEnabled = LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.Fatigue || LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.Both;
                AnalysisType = IsStrengthEnabled || !IsFatigueEnabled ? PressureAnalysisType.Strength : PressureAnalysisType.Fatigue;
                PressureSelected = true;
            }
        }

        /// <summary>Shows the ship with its tank loads in Patran again.</summary>
        private void ShowShipInPatran()
        {
            m_SocketService.SendData(PatranCommands.CSRSLocalLoads_Construct);
        }

        /// <summary>
        /// The analysis whose pressures are shown; it lists that analysis' load cases.
        /// </summary>
        public PressureAnalysisType AnalysisType
        {
            get { return LocalLoadsModel.CurrentPressureAnalysisType; }
            set
            {
                LocalLoadsModel.CurrentPressureAnalysisType = value;
                LocalLoadsModel.IsStrengthChecked = IsStrengthChecked = value == PressureAnalysisType.Strength;
                LocalLoadsModel.IsFatigueChecked = IsFatigueChecked = value == PressureAnalysisType.Fatigue;
                GetLoadCasesForComboBox();
                OnPropertyChanged("AnalysisType");
            }
        }

        /// <summary>What is plotted: the pressures, the shear loads or the hatch cover loads.</summary>
        public PressureLoadVector PressureLoadVectorType
        {
            get { return ShearSelected ? PressureLoadVector.ShearLoad : HatchCoverSelected ? PressureLoadVector.HatchCover : PressureLoadVector.Pressure; }
            set
            {
                PressureSelected = value == PressureLoadVector.Pressure;
                ShearSelected = value == PressureLoadVector.ShearLoad;
                HatchCoverSelected = value == PressureLoadVector.HatchCover;
                OnPropertyChanged("IsShowDirectionEnabled");
            }
        }

        /// <summary>The pressure components are offered (else those of the hatch covers).</summary>
        public bool IsRmsButtonOn
        {
            get { return m_IsRmsButtonOn; }
            set { m_IsRmsButtonOn = value; OnPropertyChanged("IsRmsButtonOn"); }
        }

        public bool IsLocalOverride { get; set; }

        /// <summary>The direction choice is shown (hatch cover loads).</summary>
        public bool ShowDirDropDown { get; set; }

        /// <summary>Name of the component selected for plotting.</summary>
        public string RmsCategory
        {
            get { return LstComponents.FirstOrDefault(c => (int)c.Key == LocalLoadsModel.SelectedComponent).Value; }
        }

        /// <summary>The load case whose pressures are shown.</summary>
        public int SelectedLoadCase
        {
            get { return LocalLoadsModel.SelectedLoadCaseID; }
            set
            {
                LocalLoadsModel.SelectedLoadCaseID = value;
                OnPropertyChanged("SelectedLoadCase");
            }
        }

        /// <summary>The pressure load case window is open.</summary>
        public bool IsPressureLoadCaseViewOpen { get; set; }
    }
}
