/*
 * Code-behind for the L_Double_Section user control; the constructor only loads its XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace Csrs.StrengthAssessmentModule.Views.CrossSections
{
    /// <summary>
    /// Interaction logic for L_Double_Section.xaml
    /// </summary>
    public partial class L_Double_Section : UserControl
    {
        public L_Double_Section()
        {
            InitializeComponent();
        }
    }
}
