using System.Windows.Controls;

namespace Csrs.StrengthAssessmentModule.Views.CrossSections
{
    /// <summary>
    /// Interaction logic for I_Section.xaml
    /// </summary>
    public partial class I_Section : UserControl
    {
        /// <summary>
        /// Loads I_Section.xaml, whose only content is an empty canvas named inkCanvas.
        /// </summary>
        public I_Section()
        {
            InitializeComponent();
        }
    }
}
