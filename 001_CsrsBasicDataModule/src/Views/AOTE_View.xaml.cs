/*
 * Code-behind for a WPF user control whose constructor just loads its XAML markup, with no other
 * logic.
 */
#pragma warning disable 1591

namespace Csrs.BasicDataModule.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
 #pragma warning disable 1591 
    public partial class AOTE_View : UserControl
    {
        public AOTE_View() { InitializeComponent(); }
    }
}
#pragma warning restore 1591
