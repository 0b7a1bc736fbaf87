/*
 * Code-behind for a BaseView subclass that overrides ViewModel so that Unity's named injection is
 * stored in the DataContext used by its XAML bindings.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Csrs.Common.Base;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Unity;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for FineMeshFEModelView.xaml
    /// </summary>
    /// 
    public partial class FineMeshFEModelView : BaseView
    {
        [Dependency("FineMeshFEModelViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)base.DataContext; }
            set { base.DataContext = value; }
        }

        public FineMeshFEModelView()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the cutting-edge check box starts cleared
            // whatever value the markup gives it.
            chkMarkCuttingEdge.IsChecked = false;
        }
    }
}
