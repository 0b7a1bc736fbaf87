namespace Csrs.StrengthAssessmentModule.Views
{
    using Csrs.Common.Base;
    using Csrs.Common.Interfaces;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// The fine-mesh screening screen the module registers (its XAML was missing): the screening
    /// commands, the structures, the selected structure's result and its result rows.
    /// </summary>
    public partial class FineMeshScreeningView : BaseView
    {
        public FineMeshScreeningView()
        {
            this.InitializeComponent();
        }

        [Dependency("FineMeshScreeningViewModel")]
        public override IViewModel ViewModel
        {
            get => (IViewModel)this.DataContext;
            set => this.DataContext = value;
        }
    }
}
