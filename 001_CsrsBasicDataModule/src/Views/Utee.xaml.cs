using System.Windows.Controls;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for Utee.xaml
    /// </summary>
    public partial class UTEE : UserControl
    {
        /// <summary>
        /// This only loads the XAML canvas and has no other logic.
        /// </summary>
        public UTEE()
        {
            this.InitializeComponent();
        }
    }
}
