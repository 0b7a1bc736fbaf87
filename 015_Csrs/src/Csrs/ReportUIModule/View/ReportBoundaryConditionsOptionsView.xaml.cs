/*
 * Report options view whose constructor first loads its XAML and then passes GridRelay.Apply the
 * value returned by ReportTitleCatalog.Resolve() along with a fixed caption. Its view model
 * arrives through Unity property injection and is kept as the DataContext.
 */
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Stage2.Common.CsrsUserControls;
using Infragistics.Controls.Charts;
using Infragistics.Controls.Menus;
using Infragistics.Controls.Primitives;
using Microsoft.Practices.Unity;
using Singletons;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Interaction logic for ReportBoundaryConditionsOptionsView.xaml
    /// </summary>
    public partial class ReportBoundaryConditionsOptionsView : BaseView
    {
        public ReportBoundaryConditionsOptionsView()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so every element the markup declares already
            // exists when GridRelay.Apply is called.
            GridRelay.Apply(ReportTitleCatalog.Resolve(), "Boundary Conditions Report Options");
        }

        [Dependency("ReportBoundaryConditionsOptionsViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                // Reads the view model back from DataContext rather than from a separate field, so
                // the bindings and this property always refer to the same object.
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
