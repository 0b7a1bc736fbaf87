using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// The element mapping screen of the local FE model: element length, edit and map.
    /// </summary>
    public partial class ElementsMappingView : BaseView
    {
        public ElementsMappingView()
        {
            InitializeComponent();
        }

        [Dependency("ElementsMappingViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
