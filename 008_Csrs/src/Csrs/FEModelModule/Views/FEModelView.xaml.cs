using Csrs.Common.Base;
using Csrs.Common.Interfaces;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for FEModelView.xaml
    /// </summary>
    public partial class FEModelView : BaseView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FEModelView"/> class
        /// </summary>
        public FEModelView()
        {
            // Docked model workspace; it declares no ViewModel override here, so its data context
            // comes from BaseView or the XAML.
            this.InitializeComponent();
        }
    }
}
