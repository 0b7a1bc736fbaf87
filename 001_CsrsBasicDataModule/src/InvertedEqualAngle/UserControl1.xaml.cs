/*
 * Code-behind for a WPF user control. Its constructor only loads the control's XAML markup through
 * InitializeComponent.
 */
using System.Windows.Controls;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;
using Csrs.BasicDataModule.ViewModels;

namespace InvertedEqualAngle
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public partial class UserControl1 : UserControl
    {
        public UserControl1()
        {
            InitializeComponent();
        }
    }
}
