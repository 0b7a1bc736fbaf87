using System.Windows.Controls;

namespace Csrs.StrengthAssessmentModule.Views.CrossSections
{
    /// <summary>
    /// Interaction logic for OtherSection.xaml
    /// </summary>
    public partial class OtherSection : UserControl
    {
        /// <summary>
        /// Loads OtherSection.xaml, whose only content is an empty grid.
        /// </summary>
        public OtherSection()
        {
            InitializeComponent();
        }
    }
}
