namespace Csrs.StrengthAssessmentModule.Views
{
    using Csrs.Common.Base;
    using Csrs.Common.Interfaces;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// The quick buckling screen the module registers (its XAML was missing; QuickBucklingView.xaml.cs
    /// holds a piece of SinglePanelBucklingView): the selected panels, evaluate and save of the
    /// EPP workbook.
    /// </summary>
    public partial class QuickBucklingView : BaseView
    {
        public QuickBucklingView()
        {
            this.InitializeComponent();
        }

        [Dependency("QuickBucklingViewModel")]
        public override IViewModel ViewModel
        {
            get => (IViewModel)this.DataContext;
            set => this.DataContext = value;
        }
    }
}
