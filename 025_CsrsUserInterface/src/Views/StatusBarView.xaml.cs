using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;

namespace Csrs.UserInterface.Views
{
    /// <summary>
    /// The status bar; shows the progress of the single StatusBarViewModel registered as "Progressbar".
    /// </summary>
    public partial class StatusBarView : BaseView
    {
        public StatusBarView()
        {
            InitializeComponent();
            this.DataContext = UnityInitializer.GetContainer().Resolve<IProgressbar>("Progressbar");
        }
    }
}
