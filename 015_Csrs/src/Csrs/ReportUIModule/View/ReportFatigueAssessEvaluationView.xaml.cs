/*
 * Options view for fatigue assessment evaluation. It loads its XAML, then calls GridRelay.Apply
 * with a caption string identical to the one ReportFatigueAssessView passes, and receives its view
 * model from Unity.
 */
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Stage2.Common.CsrsUserControls;
using Infragistics.Controls.Menus;
using Microsoft.Practices.Unity;
using Singletons;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Interaction logic for ReportFatigueAssessEvaluationView.xaml
    /// </summary>
    public partial class ReportFatigueAssessEvaluationView : BaseView
    {
        public ReportFatigueAssessEvaluationView()
        {
            InitializeComponent();
            GridRelay.Apply(ReportTitleCatalog.Resolve(), "Fatigue Assessment Report Options");
        }

        /// <summary>
        /// The view model is resolved by this exact name, so renaming the registration without
        /// updating this string leaves the property unset.
        /// </summary>
        [Dependency("ReportFatigueAssessEvaluationViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
