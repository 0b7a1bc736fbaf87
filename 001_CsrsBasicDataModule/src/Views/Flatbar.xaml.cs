/*
 * Code-behind for a WPF user control, here the class FlatBar, whose constructor only loads the
 * XAML markup.
 */
#pragma warning disable 1591

namespace Csrs.BasicDataModule.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
 #pragma warning disable 1591 
    public partial class FlatBar : UserControl
    {
        public FlatBar() { InitializeComponent(); }
    }
}
#pragma warning restore 1591
