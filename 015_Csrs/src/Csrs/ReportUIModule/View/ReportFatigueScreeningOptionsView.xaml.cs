/*
 * Options view for the fatigue screening report. After the XAML loads, the constructor calls
 * GridRelay.Apply with the resolved catalog value and its caption, and Unity injects the view
 * model into the property below.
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

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Interaction logic for ReportFatigueScreeningOptionsView.xaml
    /// </summary>
    public partial class ReportFatigueScreeningOptionsView : BaseView
    {
        public ReportFatigueScreeningOptionsView()
        {
            InitializeComponent();
            GridRelay.Apply(ReportTitleCatalog.Resolve(), "Fatigue Screening Report Options");
        }

        /// <summary>
        /// The registration name is abbreviated to "FatScreening" while the class name says
        /// "FatigueScreening", so the container must use exactly this string.
        /// </summary>
        [Dependency("ReportFatScreeningViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
