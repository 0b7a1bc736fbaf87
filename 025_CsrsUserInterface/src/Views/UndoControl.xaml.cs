using System.Windows.Controls;
using Csrs.Common;
using Csrs.UserInterface.ViewModels;

namespace Csrs.UserInterface.Views
{
    /// <summary>
    /// The Undo drop-down of the ribbon's Edit group; each item of the list undos up to that step.
    /// </summary>
    public partial class UndoControl : UserControl
    {
        public UndoControl()
        {
            InitializeComponent();
            this.DataContext = UnityInitializer.GetContainer().Resolve<UndoControlViewModel>();
        }
    }
}
