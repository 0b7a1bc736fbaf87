using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for FEModelTaskView.xaml
    /// </summary>
    public partial class FEModelTaskView : BaseView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FEModelTaskView"/> class
        /// </summary>
        public FEModelTaskView()
        {
            // Loads the task list shown inside the model navigation item.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets ViewModel property
        /// </summary>
        [Dependency("FEModelModuleTaskNavigation")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
