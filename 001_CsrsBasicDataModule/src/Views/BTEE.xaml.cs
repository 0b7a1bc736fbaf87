/*
 * Code-behind for a WPF user control; the constructor only calls InitializeComponent to load the
 * markup.
 */
#pragma warning disable 1591

namespace Csrs.BasicDataModule.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
 #pragma warning disable 1591 
    public partial class BTEE : UserControl
    {
        public BTEE() { InitializeComponent(); }
    }
}
#pragma warning restore 1591
