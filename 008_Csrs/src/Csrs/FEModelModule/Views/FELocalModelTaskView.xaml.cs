using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for FELocalModelTaskView.xaml
    /// </summary>
    public partial class FELocalModelTaskView : BaseView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FELocalModelTaskView"/> class
        /// </summary>
        public FELocalModelTaskView()
        {
            // Loads the task list shown inside the local model navigation item.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets ViewModel property
        /// </summary>
        [Dependency("FELocalModelModuleTaskNavigation")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            set { this.DataContext = value; }
        }
    }
}
