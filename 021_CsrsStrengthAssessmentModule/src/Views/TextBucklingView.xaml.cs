namespace Csrs.StrengthAssessmentModule.Views
{
    using System.Windows;
    using Csrs.Common.Interfaces;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// The panel attribute export / import window the panel definition's TextBucklingCommand opens
    /// (the module registers it, its XAML was missing): over the panel opening view model.
    /// </summary>
    public partial class TextBucklingView : Window
    {
        public TextBucklingView()
        {
            this.InitializeComponent();
        }

        [Dependency("PanelOpeningViewModel")]
        public IViewModel ViewModel
        {
            get => (IViewModel)this.DataContext;
            set => this.DataContext = value;
        }
    }
}
