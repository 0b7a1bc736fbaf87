namespace Csrs.StrengthAssessmentModule.Views
{
    using System.Windows.Controls;
    using Csrs.Common.Interfaces;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// The opening definition of panel definition: the opening's id, its corner nodes and the
    /// define, edit, apply and copy actions.
    /// </summary>
    public partial class OpeningDefinition : UserControl
    {
        public OpeningDefinition()
        {
            this.InitializeComponent();
        }

        [Dependency("OpeningDefinitionViewModel")]
        public IViewModel ViewModel
        {
            get => (IViewModel)this.DataContext;
            set => this.DataContext = value;
        }
    }
}
