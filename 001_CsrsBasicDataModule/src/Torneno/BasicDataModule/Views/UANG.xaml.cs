using System.Windows;
using System.Windows.Controls;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for UANG.xaml
    /// </summary>
    public partial class UANG : UserControl
    {
        public UANG()
        {
            InitializeComponent();
        }
    }
}
