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

        /// <summary>Saves the changed load cases; true when a case holds an error (the changed flag is then left alone).</summary>
        private static bool FSaveLoadCase(Csrs.DataModelEntities.Model.LoadCaseControlModel model, bool allowNavigate)
        {
            if (model.ValidateLoadCases(allowNavigate))
                return true;
            var screen = (LoadCaseViewModel)Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IViewModel>("LoadCaseViewModel");
            screen.SaveLoadCases();
            return false;
        }

        /// <summary>The fatigue pattern grid's tank columns: one per cargo tank of the first fatigue pattern, named for the tank.</summary>
        private void GenerateFatigueFields()
        {
            var fields = xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields;
            for (int k = fields.Count - 1; k > 0; k--)
                fields.RemoveAt(k);
            var tanks = LoadCaseVM.FatigueLoadPatterns[0].LstCargoTanks;
            for (int x = 0; x < tanks.Count; x++)
                fields.Add(new Infragistics.Windows.DataPresenter.UnboundField { Name = tanks[x].TankName.Value, Label = tanks[x].TankName.Value, BindingPath = new System.Windows.PropertyPath($"LstCargoTanks[{x}].IsFilled.Value") });
        }

        /// <summary>The fatigue pattern grid shows the model's fatigue patterns again (as .4's RefreshFatiguePatternGrid).</summary>
        private void RefreshFatigueLoadPatternGrid()
        {
            xdg_OTFatigueLoadPattern.DataSource = null;
            xdg_OTFatigueLoadPattern.DataSource = LoadCaseVM.FatigueLoadPatterns;
        }
    }
}
