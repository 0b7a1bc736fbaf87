using Csrs.Common;
using Csrs.Common.Base;
using Csrs.UserInterface.ViewModels;

namespace Csrs.UserInterface.Views
{
    /// <summary>
    /// The welcome page: new project, open, recent and recovered projects of the application view model.
    /// </summary>
    public partial class WelcomeView : BaseView
    {
        public WelcomeView()
        {
            InitializeComponent();
            this.DataContext = UnityInitializer.GetContainer().Resolve<ApplicationViewModel>();
        }
    }
}
