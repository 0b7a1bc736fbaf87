namespace Csrs.StrengthAssessmentModule.Views
{
    using System.Windows;
    using Csrs.Common.Interfaces;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// The copy dialog of an opening definition: the places (nodes) the opening is copied to.
    /// </summary>
    public partial class CopyDefinitionDialog : Window
    {
        public CopyDefinitionDialog()
        {
            this.InitializeComponent();
            // However the dialog closes, its view model lets go of the shared socket service.
            this.Closed += (s, e) => (this.DataContext as Csrs.StrengthAssessmentModule.ViewModel.CopyDefinitionDialogViewModel)?.ClosingCommand.Execute();
        }

        [Dependency("CopyDefinitionDialogViewModel")]
        public IViewModel ViewModel
        {
            get => (IViewModel)this.DataContext;
            set => this.DataContext = value;
        }
    }
}
