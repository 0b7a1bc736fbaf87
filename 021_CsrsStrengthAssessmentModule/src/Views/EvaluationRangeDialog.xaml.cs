namespace Csrs.StrengthAssessmentModule.Views
{
    using System.Windows;
    using Csrs.Common.Interfaces;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// The evaluation range dialog of panel buckling: start and end frame of the range.
    /// </summary>
    public partial class EvaluationRangeDialog : Window
    {
        public EvaluationRangeDialog()
        {
            this.InitializeComponent();
        }

        [Dependency("EvaluationRangeDialogViewModel")]
        public IViewModel ViewModel
        {
            get => (IViewModel)this.DataContext;
            set => this.DataContext = value;
        }

        private void Apply_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
