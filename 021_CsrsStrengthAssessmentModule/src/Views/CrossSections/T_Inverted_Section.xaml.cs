/*
 * Code-behind for the T_Inverted_Section user control; the constructor only loads the content
 * defined in its XAML.
 */
using System.Windows.Controls;

namespace Csrs.StrengthAssessmentModule.Views.CrossSections
{
    /// <summary>
    /// Interaction logic for T_Inverted_Section.xaml
    /// </summary>
    public partial class T_Inverted_Section : UserControl
    {
        public T_Inverted_Section()
        {
            InitializeComponent();
        }
    }
}
