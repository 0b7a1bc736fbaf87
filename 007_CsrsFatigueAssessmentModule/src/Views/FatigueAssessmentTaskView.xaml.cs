/*
 * The module's task view, whose DataContext is injected through the ViewModel property under
 * "FatigueAssessmentModuleTaskNavigation". On each Loaded it shows the screening radio button only
 * when a workflow is found for "FatigueFMScreeningView".
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;
using System.Windows;

namespace Csrs.FatigueAssessmentModule.Views
{
    public partial class FatigueAssessmentTaskView : BaseView
    {
        public FatigueAssessmentTaskView()
        {
            InitializeComponent();
            this.Loaded += FatigueAssessmentTaskView_Loaded;
        }

        private void FatigueAssessmentTaskView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire every time the view re-enters the visual tree, so visibility is
            // recomputed on each load rather than set once in the constructor.
            if (CsrsManageDependency.GetWorkflowByView("FatigueFMScreeningView") == null)
            {
                rdoFatigueFMScreening.Visibility = Visibility.Collapsed;
            }
            else
            {
                rdoFatigueFMScreening.Visibility = Visibility.Visible;
            }
        }

        [Dependency("FatigueAssessmentModuleTaskNavigation")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
