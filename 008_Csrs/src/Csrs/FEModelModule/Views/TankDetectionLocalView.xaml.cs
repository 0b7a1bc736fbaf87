using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// The local model's tank detection screen: its tanks, the reference points of the active
    /// one, the pressure display and the tank search.
    /// </summary>
    public partial class TankDetectionLocalView : BaseView
    {
        public TankDetectionLocalView()
        {
            InitializeComponent();
        }

        [Dependency("TankDetectionLocalViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)base.DataContext; }
            set { base.DataContext = value; }
        }
    }
}
