using System.Windows;
using System.Windows.Controls;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for NTEEView.xaml
    /// </summary>
    public partial class NTEEView : UserControl
    {
        /// <summary>
        /// Only loads the XAML with its section dimension inputs.
        /// </summary>
        public NTEEView()
        {
            InitializeComponent();
        }
    }
}
