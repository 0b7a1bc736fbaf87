namespace Csrs.StrengthAssessmentModule.Views
{
    using Csrs.Common.Base;
    using Csrs.Common.Interfaces;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// The panel buckling screen the module registers (its XAML was missing): the evaluation
    /// commands, the load case and component shown, and the result rows.
    /// </summary>
    public partial class PanelBucklingView : BaseView
    {
        public PanelBucklingView()
        {
            this.InitializeComponent();
        }

        [Dependency("PanelBucklingViewModel")]
        public override IViewModel ViewModel
        {
            get => (IViewModel)this.DataContext;
            set => this.DataContext = value;
        }
    }
}
