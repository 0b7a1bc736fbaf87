using System.Linq;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.ViewModels;

namespace Csrs.LoadsModule.Views
{
    /// <summary>What the OT load case control view's pieces read and no piece defines.</summary>
    public partial class OTLoadCaseControlView
    {
        /// <summary>The view model behind the screen.</summary>
        private LoadCaseViewModel LoadCaseVM
        {
            get { return DataContext as LoadCaseViewModel; }
        }

        /// <summary>
        /// First build of the strength pattern grid: its tank columns are built (InitializeField, as
        /// the OT local screen does at the same point); no height is given anywhere.
        /// </summary>
        private void LimitLoadPatternGridHeight()
        {
            InitializeField();
        }

        /// <summary>Patran highlights the pattern's filled tanks (as a clicked tank column's highlight).</summary>
        private void UpdateFieldsHilighting(LoadPattern loadPattern)
        {
            if (loadPattern == null || m_SocketService == null)
                return;
            var message = new System.Text.StringBuilder("csrs_lc_control.hilight|");
            foreach (LDCSCargoTanks tank in loadPattern.LstCargoTanks ?? new Csrs.Common.StructuralObjects.ObservableCollectionExtention<LDCSCargoTanks>())
                if (tank.IsFilled.Value)
                    message.Append(tank.TankName.Value + "|");
            foreach (LDCSBallastTanks tank in loadPattern.LstBallastTanks ?? new Csrs.Common.StructuralObjects.ObservableCollectionExtention<LDCSBallastTanks>())
                if (tank.IsFilled.Value)
                    message.Append(tank.TankName.Value + "|");
            PatranInterface.SendMessageToPatran(m_SocketService, message.ToString());
        }

        /// <summary>A tank's fill changed: the pattern is to be sent again.</summary>
        private void TankSelectionChange(LoadPattern loadPattern)
        {
            loadPattern.IsPatternChanged = true;
        }

        /// <summary>The cargo tank's fill goes to its maximum (full).</summary>
        private void FillBallastTankUnitWeightToMaximum(LoadPattern loadPattern, TankInfo tankInfo)
        {
            LDCSCargoTanks tank = loadPattern.LstCargoTanks?.FirstOrDefault(t => t.TankId == tankInfo.tankId);
            if (tank != null)
                tank.FillPercentage.Value = 100;
        }

        /// <summary>Saves the changed load cases; true when a case holds an error (the changed flag is then left alone).</summary>
        private static bool FSaveLoadCase(Csrs.DataModelEntities.Model.LoadCaseControlModel model, bool allowNavigate)
        {
            if (model.ValidateLoadCases(allowNavigate))
                return true;
            var screen = (LoadCaseViewModel)Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IViewModel>("LoadCaseViewModel");
            screen.SaveLoadCases();
            return false;
        }

        /// <summary>The fatigue pattern grid's tank columns (the FatigueAndCellEdits piece builds them).</summary>
        private void GenerateFatigueFields()
        {
            InitializeFatigueField();
        }

        /// <summary>The fatigue pattern grid shows the model's fatigue patterns again (as the ResetAndLoadCases piece's RefreshFatiguePatternGrid).</summary>
        private void RefreshFatigueLoadPatternGrid()
        {
            xdg_OTFatigueLoadPattern.DataSource = null;
            xdg_OTFatigueLoadPattern.DataSource = LoadCaseVM.FatigueLoadPatterns;
        }
    }
}
