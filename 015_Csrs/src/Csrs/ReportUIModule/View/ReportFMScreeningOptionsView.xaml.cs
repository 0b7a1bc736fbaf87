/*
 * Options view for the fine mesh screening report. Its XAML is loaded before GridRelay.Apply
 * receives the resolved catalog value and the caption, and Unity fills in the view model property.
 */
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Stage2.Common.CsrsUserControls;
using Infragistics.Controls.Menus;
using Microsoft.Practices.Unity;
using Singletons;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Interaction logic for ReportFMScreeningOptionsView.xaml
    /// </summary>
    public partial class ReportFMScreeningOptionsView : BaseView
    {
        public ReportFMScreeningOptionsView()
        {
            InitializeComponent();
            GridRelay.Apply(ReportTitleCatalog.Resolve(), "Fine Mesh Screening Report Options");
        }

        [Dependency("ReportFMScreeningViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            // Assigning replaces DataContext, so every binding in the markup re-evaluates against
            // the new object.
            set { DataContext = value; }
        }
    }
}
