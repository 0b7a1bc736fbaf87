/*
 * Code-behind for the boundary-conditions editor that forwards numeric editor events to
 * BoundaryConditionsViewModel, taken from DataContext. LostFocus handlers on the frame number and
 * moment of inertia boxes set ProcessingLostFocus, push a frame number editor's Value into its
 * binding source, then call RefreshFixFile. EditModeEnded handlers on the neutral axis, moment of
 * inertia and shear area boxes push the sender's value and call UpdateModelNeutralAxis, while the
 * plain numeric box handler only marks the field as modified. Each binding is updated before the
 * view model call, so that call sees the edited value rather than the previous one.
 */
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using System.Windows.Controls;
using System.Windows;
using Microsoft.Practices.Unity;
using Csrs.Common.Constants;
using Csrs.FEModelModule.ViewModel;
using Csrs.Common;
using Csrs.CustomControls;
using Infragistics.Windows.Editors.Events;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Interaction logic for BoundaryConditionsView.xaml
    /// </summary>
    public partial class BoundaryConditionsView : BaseView
    {
        public BoundaryConditionsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Injected under the name "BoundaryConditionsViewModel" through the Dependency attribute;
        /// get returns DataContext cast to IViewModel.
        /// </summary>
        [Dependency("BoundaryConditionsViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        /// <summary>
        /// Only flags the data as changed; it neither pushes the value nor refreshes anything.
        /// </summary>
        private void CsrsNumericTextBox_EditModeEnded(object sender, EditModeEndedEventArgs e)
        {
            BoundaryConditionsViewModel vm = this.DataContext as BoundaryConditionsViewModel;
            vm.SetFieldModified();
        }

        private void FwdFrameNumber_CsrsNumericTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // The flag is set before the source update, so it is already true while that update
            // reaches the view model.
            BoundaryConditionsViewModel vm = this.DataContext as BoundaryConditionsViewModel;
            vm.ProcessingLostFocus = true;
            // UpdateSource writes the editor's current Value now instead of waiting for the
            // binding's usual trigger, so RefreshFixFile works with the new frame number.
            FwdFrameNumber_CsrsNumericTextBox.GetBindingExpression(Infragistics.Windows.Editors.ValueEditor.ValueProperty).UpdateSource();
            vm.RefreshFixFile();
        }

        private void AftMomentOfinersia_CsrsNumericTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same order as the forward handler: flag, then source update, then refresh.
            BoundaryConditionsViewModel vm = this.DataContext as BoundaryConditionsViewModel;
            vm.ProcessingLostFocus = true;
            AftFrameNumber_CsrsNumericTextBox.GetBindingExpression(Infragistics.Windows.Editors.ValueEditor.ValueProperty).UpdateSource();
            vm.RefreshFixFile();
        }

        private void FwdMomentOfinersia_CsrsNumericTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same flag, update and refresh sequence, pushing the forward frame number editor.
            BoundaryConditionsViewModel vm = this.DataContext as BoundaryConditionsViewModel;
            vm.ProcessingLostFocus = true;
            FwdFrameNumber_CsrsNumericTextBox.GetBindingExpression(Infragistics.Windows.Editors.ValueEditor.ValueProperty).UpdateSource();
            vm.RefreshFixFile();
        }


        /// <summary>
        /// Like the other LostFocus handlers, this one sets ProcessingLostFocus to true before
        /// pushing the aft frame number.
        /// </summary>
        private void AftFrameNumber_CsrsNumericTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            BoundaryConditionsViewModel vm = this.DataContext as BoundaryConditionsViewModel;
            vm.ProcessingLostFocus = true;
            AftFrameNumber_CsrsNumericTextBox.GetBindingExpression(Infragistics.Windows.Editors.ValueEditor.ValueProperty).UpdateSource();
            vm.RefreshFixFile();
        }

        private void NeutralAxis_EditModeEnded(object sender, Infragistics.Windows.Editors.Events.EditModeEndedEventArgs e)
        {
            // Uses the editor that raised the event, through sender, so the same body works for
            // any bound numeric box it is attached to.
            BoundaryConditionsViewModel vm = this.DataContext as BoundaryConditionsViewModel;
            (sender as CsrsNumericTextBox).GetBindingExpression(Infragistics.Windows.Editors.ValueEditor.ValueProperty).UpdateSource();
            vm.UpdateModelNeutralAxis();
        }

        private void AftMomentOfinersia_EditModeEnded(object sender, Infragistics.Windows.Editors.Events.EditModeEndedEventArgs e)
        {
            // Same push-then-update order as the neutral axis handler; UpdateModelNeutralAxis runs
            // after each of these edits.
            BoundaryConditionsViewModel vm = this.DataContext as BoundaryConditionsViewModel;
            (sender as CsrsNumericTextBox).GetBindingExpression(Infragistics.Windows.Editors.ValueEditor.ValueProperty).UpdateSource();
            vm.UpdateModelNeutralAxis();
        }
        private void AftShearArea_EditModeEnded(object sender, Infragistics.Windows.Editors.Events.EditModeEndedEventArgs e)
        {
            // Shear area edits also trigger the neutral axis update once the value is in the
            // source.
            BoundaryConditionsViewModel vm = this.DataContext as BoundaryConditionsViewModel;
            (sender as CsrsNumericTextBox).GetBindingExpression(Infragistics.Windows.Editors.ValueEditor.ValueProperty).UpdateSource();
            vm.UpdateModelNeutralAxis();
        }

        private void FWDMomentOfinersia_EditModeEnded(object sender, Infragistics.Windows.Editors.Events.EditModeEndedEventArgs e)
        {
            // Forward moment of inertia follows the same push-then-update order.
            BoundaryConditionsViewModel vm = this.DataContext as BoundaryConditionsViewModel;
            (sender as CsrsNumericTextBox).GetBindingExpression(Infragistics.Windows.Editors.ValueEditor.ValueProperty).UpdateSource();
            vm.UpdateModelNeutralAxis();
        }
        private void FWDShearArea_EditModeEnded(object sender, Infragistics.Windows.Editors.Events.EditModeEndedEventArgs e)
        {
            // Forward shear area follows the same push-then-update order.
            BoundaryConditionsViewModel vm = this.DataContext as BoundaryConditionsViewModel;
            (sender as CsrsNumericTextBox).GetBindingExpression(Infragistics.Windows.Editors.ValueEditor.ValueProperty).UpdateSource();
            vm.UpdateModelNeutralAxis();
        }
    }
}
