using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// The hull girder targets screen (written from its view model and the module's
    /// registration: no view came with it).
    /// </summary>
    public partial class HullGirderTargetsView : BaseView
    {
        public HullGirderTargetsView()
        {
            InitializeComponent();
        }

        [Dependency("HullGirderTargetsViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
