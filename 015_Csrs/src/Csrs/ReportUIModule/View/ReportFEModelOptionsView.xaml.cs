/*
 * Options view for the FE model report. The constructor loads the markup, then calls
 * GridRelay.Apply with the resolved catalog value and its caption, and Unity injects the view
 * model.
 */
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Modeler;
using Csrs.Modeler.Interfaces;
using Microsoft.Practices.Unity;
using Infragistics.Controls.Charts;
using Csrs.Stage2.Common.CsrsUserControls;
using Singletons;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Interaction logic for ReportFEModelOptionsView.xaml
    /// </summary>
    public partial class ReportFEModelOptionsView : BaseView
    {
        public ReportFEModelOptionsView()
        {
            InitializeComponent();
            GridRelay.Apply(ReportTitleCatalog.Resolve(), "FE Model Report Options");
        }

        /// <summary>
        /// This registration name has no "Options" part, unlike the class name, so the container
        /// must register the view model under exactly this string.
        /// </summary>
        [Dependency("ReportFEModelViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
