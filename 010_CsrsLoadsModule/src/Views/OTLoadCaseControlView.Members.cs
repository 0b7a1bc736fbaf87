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

        /// <summary>The fatigue pattern grid shows the model's fatigue patterns again (as .4's RefreshFatiguePatternGrid).</summary>
        private void RefreshFatigueLoadPatternGrid()
        {
            xdg_OTFatigueLoadPattern.DataSource = null;
            xdg_OTFatigueLoadPattern.DataSource = LoadCaseVM.FatigueLoadPatterns;
        }
    }
}
