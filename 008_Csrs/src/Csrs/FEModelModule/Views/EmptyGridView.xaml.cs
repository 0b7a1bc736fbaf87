/*
 * Code-behind for a plain UserControl that only loads its XAML content and has no view model.
 */
using Csrs.Common.Base;
using System.Windows.Controls;
using Csrs.Common.Interfaces;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for EmptyGridView.xaml
    /// </summary>
    public partial class EmptyGridView : UserControl
    {
        public EmptyGridView()
        {
            InitializeComponent();
        }
    }
}
