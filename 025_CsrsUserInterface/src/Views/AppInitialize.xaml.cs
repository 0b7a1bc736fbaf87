/*
 * View that Shell shows first in ApplicationRegion when it loads; it binds to the
 * ApplicationViewModel instance that Shell registered in the container.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.UserInterface.ViewModels;
using Microsoft.Practices.Unity;

namespace Csrs.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for AppInitialize.xaml
    /// </summary>
    public partial class AppInitialize :BaseView
    {
        public AppInitialize()
        {
            InitializeComponent();
            var viewModel = UnityInitializer.GetContainer().Resolve<ApplicationViewModel>();
            this.DataContext = viewModel;
        }
    }
}
