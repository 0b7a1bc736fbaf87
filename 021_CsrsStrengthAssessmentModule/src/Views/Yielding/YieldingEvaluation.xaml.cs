/*
 * Code-behind for the yielding evaluation view: on load it binds the average-sets panel's
 * visibility to ShowAverageSets on the data context, a button clears the set grid's selection, and
 * numeric boxes select their text on focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Csrs.StrengthAssessmentModule.Views.Yielding {
    public partial class YieldingEvaluation : UserControl {
        public YieldingEvaluation() {
            InitializeComponent();
        }

        /// <summary>
        /// Collapsing first hides the panel until the binding is set; the converter maps true to
        /// Visible and false to Collapsed.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            dlgAverageset.Visibility = System.Windows.Visibility.Collapsed;
            Binding binding = new Binding("ShowAverageSets");
            binding.Mode = BindingMode.TwoWay;
            binding.Converter = new System.Windows.Controls.BooleanToVisibilityConverter();
            dlgAverageset.SetBinding(UIElement.VisibilityProperty, binding);
        }

        private void dgrSetDefinition_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {

        }

        private void CsrsButton_Click(object sender, RoutedEventArgs e)
        {
            dgrSetDefinition.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.ClearAllSelected);
        }

        private void CsrsNumericTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as Csrs.CustomControls.CsrsNumericTextBox).SelectAll();
        }
    }
}
