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
    }
}
