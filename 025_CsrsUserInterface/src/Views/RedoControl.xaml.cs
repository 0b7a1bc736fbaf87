using System.Windows.Controls;
using Csrs.Common;
using Csrs.UserInterface.ViewModels;

namespace Csrs.UserInterface.Views
{
    /// <summary>
    /// The Redo drop-down of the ribbon's Edit group; each item of the list redos up to that step.
    /// </summary>
    public partial class RedoControl : UserControl
    {
        public RedoControl()
        {
            InitializeComponent();
            this.DataContext = UnityInitializer.GetContainer().Resolve<RedoControlViewModel>();
        }
    }
}
