/*
 * Code-behind for a user control defined by its XAML; the constructor only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for MultiStiffernerImage.xaml
    /// </summary>
    public partial class MultiStiffernerImage : UserControl
    {
        public MultiStiffernerImage()
        {
            InitializeComponent();
        }
    }
}
