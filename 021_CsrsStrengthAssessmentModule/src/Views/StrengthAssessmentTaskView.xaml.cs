namespace Csrs.StrengthAssessmentModule.Views
{
    using System.Windows;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities;
    using Csrs.Common.Interfaces;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// Interaction logic for StrengthAssessmentTaskView.xaml
    /// </summary>
    public partial class StrengthAssessmentTaskView : BaseView 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StrengthAssessmentTaskView" /> class.
        /// </summary>
        public StrengthAssessmentTaskView()
        {
            this.InitializeComponent();
            // Visibility is set on Loaded, so it reflects the model selected when the view is
            // shown and is evaluated again on each load.
            this.Loaded += this.StrengthAssessmentTaskView_Loaded;
        }

        /// <summary>
        /// Gets or sets name of the view model.
        /// </summary>
        /// <value>The name of the view model.</value>
        [Dependency("StrengthAssessmentModuleTaskNavigation")]
        public override IViewModel ViewModel
        {
            get => (IViewModel)this.DataContext;
            set => this.DataContext = value;
        }

        /// <summary>
        /// Handles loading of strength assessment task view.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Routed Event</param>
        private void StrengthAssessmentTaskView_Loaded(object sender, RoutedEventArgs e)
        {
            // Needs a selected model on the shared ModelComponentEntity instance.
            var selectedModelType = ModelComponentEntity.GetInstance().SelectedModel.ModelType;
            // The two sets are exclusive. DK models show only buckling evaluation, while all other
            // types show fine mesh screening, column buckling, panel buckling and panel opening.
            if (selectedModelType == ModelType.DK)
            {
                this.rdoFineMeshScreening.Visibility = Visibility.Collapsed;
                this.rdoColumnBuckling.Visibility = Visibility.Collapsed;
                this.rdoBucklingEvaluation.Visibility = Visibility.Visible;

                this.rdoPanelBuckling.Visibility = Visibility.Collapsed;
                this.rdoPanelOpening.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.rdoFineMeshScreening.Visibility = Visibility.Visible;
                this.rdoColumnBuckling.Visibility = Visibility.Visible;
                this.rdoBucklingEvaluation.Visibility = Visibility.Collapsed;

                this.rdoPanelBuckling.Visibility = Visibility.Visible;
                this.rdoPanelOpening.Visibility = Visibility.Visible;
            }
        }
    }
}
