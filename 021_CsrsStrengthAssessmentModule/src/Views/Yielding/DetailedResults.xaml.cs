namespace Csrs.StrengthAssessmentModule.Views.Yielding
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DetailedResults.xaml
    /// </summary>
    public partial class DetailedResults : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DetailedResults" /> class.
        /// </summary>
        public DetailedResults()
        {
            this.InitializeComponent();
        }
    }
}
