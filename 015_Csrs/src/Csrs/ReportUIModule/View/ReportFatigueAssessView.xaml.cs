/*
 * Fatigue assessment report view. It loads its markup, hands GridRelay.Apply the resolved catalog
 * value with a fixed caption, and stores the Unity-injected view model as its DataContext.
 */
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;
using Singletons;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Interaction logic for ReportFatigueAssessView.xaml
    /// </summary>
    public partial class ReportFatigueAssessView : BaseView
    {
        public ReportFatigueAssessView()
        {
            InitializeComponent();
            // This is the same caption string that ReportFatigueAssessEvaluationView uses.
            GridRelay.Apply(ReportTitleCatalog.Resolve(), "Fatigue Assessment Report Options");
        }

        [Dependency("ReportFatigueAssessViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
