/*
 * Loads the view's XAML and lets Unity inject the view model registered under the name below; that
 * object becomes the DataContext the markup's bindings read from.
 */
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Interaction logic for ReportBasicDataSelectionView.xaml
    /// </summary>
    public partial class ReportBasicDataSelectionView : BaseView
    {
        public ReportBasicDataSelectionView()
        {
            InitializeComponent();
        }

        [Dependency("ReportBasicDataSelectionViewModel")]
        public override IViewModel ViewModel
        {
            // A direct cast, so a null context returns null and a context of any other type throws
            // InvalidCastException.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
