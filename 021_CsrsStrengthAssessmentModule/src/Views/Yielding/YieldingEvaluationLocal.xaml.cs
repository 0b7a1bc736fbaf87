namespace Csrs.StrengthAssessmentModule.Views.Yielding
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    using Csrs.StrengthAssessmentModule.ViewModel;

    using Infragistics.Windows.Editors;

    /// <summary>
    /// Interaction logic for YieldingEvaluationLocal.xaml
    /// </summary>
    public partial class YieldingEvaluationLocal : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="YieldingEvaluationLocal" /> class.
        /// </summary>
        public YieldingEvaluationLocal()
        {
            this.InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // ShowAverageSets is bound two-way through BooleanToVisibilityConverter. True maps to
            // Visible, false to Collapsed, and the converter maps back the same way.
            var visBinding = new Binding("ShowAverageSets");
            visBinding.Mode = BindingMode.TwoWay;
            visBinding.Converter = new BooleanToVisibilityConverter();
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the dgrSetDefinition control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void dgrSetDefinition_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Handles the Click event of the CsrsButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void CsrsButton_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the GotFocus event of the CsrsNumericTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void CsrsNumericTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as XamMaskedEditor).SelectAll();
        }
    }
}
