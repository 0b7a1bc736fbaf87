/*
 * Code-behind for a WPF user control that only loads its XAML markup in the constructor; no state
 * is kept.
 */
#pragma warning disable 1591

namespace Csrs.BasicDataModule.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
 #pragma warning disable 1591 
    public partial class BulbProfile : UserControl
    {
        public BulbProfile() { InitializeComponent(); }
    }
}
#pragma warning restore 1591
