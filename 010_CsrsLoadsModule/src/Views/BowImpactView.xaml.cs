using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// The bow geometry and factors workspace (the module registers it as "BowImpactView"; its
    /// XAML and code-behind are written from that registration and its view model).
    /// </summary>
    public partial class BowImpactView : BaseView
    {
        public BowImpactView()
        {
            InitializeComponent();
        }

        [Dependency("BowImpactViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
