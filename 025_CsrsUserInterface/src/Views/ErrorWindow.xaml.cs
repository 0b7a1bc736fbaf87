using Csrs.Common;
using Csrs.Common.Base;
using Csrs.UserInterface.ViewModels;

namespace Csrs.UserInterface.Views
{
    /// <summary>
    /// The error panel listing the active model's validation errors.
    /// </summary>
    public partial class ErrorWindow : BaseView
    {
        public ErrorWindow()
        {
            InitializeComponent();
            this.DataContext = UnityInitializer.GetContainer().Resolve<ErrorWindowViewModel>();
        }
    }
}
