namespace Csrs.StrengthAssessmentModule.Views
{
    using System.Windows;

    /// <summary>
    /// The attributes of the selected panel (panel definition's Show Detail); its data context is the attribute list.
    /// </summary>
    public partial class ShowDetail : Window
    {
        public ShowDetail()
        {
            this.InitializeComponent();
        }
    }
}
