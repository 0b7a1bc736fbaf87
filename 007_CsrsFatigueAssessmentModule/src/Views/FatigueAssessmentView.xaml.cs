/*
 * Code-behind for a WPF fatigue assessment screen. Once loaded, it takes its view model from
 * DataContext and hands it the Update method as a callback, so the view model can have the view
 * move cell editing through the rows of one of two data grids, ElemMulti or Elem. Other handlers
 * filter typed characters and switch which stress fields are visible by joint type. The checkbox
 * handlers keep the edge-treatment pair from both being checked and set ClearOrRollback on the
 * view model. Every handler that uses m_VM relies on the Loaded handler having run first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.DataModel.Entities.Enums;
using Csrs.FatigueAssessmentModule.ViewModel;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Unity;

namespace Csrs.FatigueAssessmentModule.Views
{
    /// <summary>
    /// Interaction logic for FatigueAssessmentView.xaml
    /// </summary>
    public partial class FatigueAssessmentView : BaseView
    {
        /// <summary>
        /// Assigned only in the Loaded handler; the Update, checkbox and focus handlers all
        /// dereference it.
        /// </summary>
        private FatigueAssessmentViewModel m_VM = null;

        public FatigueAssessmentView()
        {
            InitializeComponent();
            // Wired to Loaded rather than done here because the injected ViewModel property sets
            // DataContext after the constructor has run.
            Loaded += new RoutedEventHandler(FatigueAssessmentView_Loaded);
        }

        private void FatigueAssessmentView_Loaded(object sender, RoutedEventArgs e)
        {
            // The as-cast gives null if DataContext holds any other view model type.
            m_VM = DataContext as FatigueAssessmentViewModel;
            // From here on the view model can call Update: with null to advance to the next row,
            // or with any other value to jump to the first row.
            m_VM.ViewCall = Update;
        }


        /// <summary>
        /// Unity injects the named registration through this setter, which stores it as the
        /// DataContext that the Loaded handler later reads.
        /// </summary>
        [Dependency("FatigueAssessmentViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)base.DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        private void text_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(textStructureName); // Focus to the text box
            textStructureName.SelectAll(); //Select all text in text box
        }

        private void text_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            // Anything other than ASCII letters, digits, hyphen or underscore matches, and setting
            // Handled swallows that keystroke; typing "a" passes, while "#" is dropped.
            string regexPattern = @"[^a-zA-Z0-9-_]";

            if (Regex.IsMatch(e.Text, regexPattern))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Validation for editable text box.
        /// </summary>
        private void CsrsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            // Only single characters are checked, so digits, hyphen, dot and comma pass in any
            // order; "e" is blocked, but "1..-" could still be typed.
            string regexPattern = @"[^0-9-.,]";

            if (Regex.IsMatch(e.Text, regexPattern))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Called back by the view model. With three records and RecordIndex 1, a null param
        /// commits the edit and starts editing the first cell of record 2. With RecordIndex 2 (the
        /// last), it resets RecordIndex to 0 and wraps to record 0. Advancing never changes
        /// RecordIndex; only the wrap does.
        /// </summary>
        private void Update(object param)
        {
            if (param == null)
            {
                if (m_VM.IsMultiBoreCrack)
                {
                    // Committing first keeps the pending cell value from being lost when
                    // activation moves to another record.
                    this.ElemMulti.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.EndEditModeAndAcceptChanges);
                    if (m_VM.RecordIndex < this.ElemMulti.Records.Count - 1)
                    {
                        (this.ElemMulti.Records.ToArray()[m_VM.RecordIndex + 1] as DataRecord).Cells[0].IsSelected = true;
                        (this.ElemMulti.Records.ToArray()[m_VM.RecordIndex + 1] as DataRecord).Cells[0].IsActive = true;
                        this.ElemMulti.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.StartEditMode);
                    }
                    else if (m_VM.RecordIndex == this.ElemMulti.Records.Count - 1)
                    {
                        // Reset before reactivating so the view model and grid agree that editing
                        // is back on the first row.
                        m_VM.RecordIndex = 0;
                        (this.ElemMulti.Records.ToArray()[0] as DataRecord).Cells[0].IsSelected = true;
                        (this.ElemMulti.Records.ToArray()[0] as DataRecord).Cells[0].IsActive = true;
                        this.ElemMulti.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.StartEditMode);
                    }
                }
                else if (m_VM.IsSingleBoreCrack)
                {
                    this.Elem.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.EndEditModeAndAcceptChanges);
                    if (m_VM.RecordIndex < this.Elem.Records.Count - 1)
                    {
                        (this.Elem.Records.ToArray()[m_VM.RecordIndex + 1] as DataRecord).Cells[0].IsSelected = true;
                        (this.Elem.Records.ToArray()[m_VM.RecordIndex + 1] as DataRecord).Cells[0].IsActive = true;
                        this.Elem.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.StartEditMode);
                    }
                    else if (m_VM.RecordIndex == this.Elem.Records.Count - 1)
                    {
                        m_VM.RecordIndex = 0;
                        (this.Elem.Records.ToArray()[0] as DataRecord).Cells[0].IsSelected = true;
                        (this.Elem.Records.ToArray()[0] as DataRecord).Cells[0].IsActive = true;
                        this.Elem.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.StartEditMode);
                    }
                }
                else if (!m_VM.IsSingleBoreCrack)
                {
                    // Reached when neither bore-crack flag is set. Unlike the branches above, the
                    // forward move here only activates the next cell and does not select it.
                    this.Elem.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.EndEditModeAndAcceptChanges);
                    if (m_VM.RecordIndex < this.Elem.Records.Count - 1)
                    {
                        (this.Elem.Records.ToArray()[m_VM.RecordIndex + 1] as DataRecord).Cells[0].IsActive = true;
                        this.Elem.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.StartEditMode);
                    }
                    else if (m_VM.RecordIndex == this.Elem.Records.Count - 1)
                    {
                        m_VM.RecordIndex = 0;
                        (this.Elem.Records.ToArray()[0] as DataRecord).Cells[0].IsSelected = true;
                        (this.Elem.Records.ToArray()[0] as DataRecord).Cells[0].IsActive = true;
                        this.Elem.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.StartEditMode);
                    }
                }
            }
            else
            {
                // A non-null param jumps straight to the first record of the grid in use; only the
                // last branch commits a pending edit first.
                if (m_VM.IsMultiBoreCrack)
                {
                    (this.ElemMulti.Records.ToArray()[0] as DataRecord).Cells[0].IsSelected = true;
                    (this.ElemMulti.Records.ToArray()[0] as DataRecord).Cells[0].IsActive = true;
                    this.ElemMulti.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.StartEditMode);
                }
                else if (m_VM.IsSingleBoreCrack)
                {
                    (this.Elem.Records.ToArray()[0] as DataRecord).Cells[0].IsSelected = true;
                    (this.Elem.Records.ToArray()[0] as DataRecord).Cells[0].IsActive = true;
                    this.Elem.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.StartEditMode);
                }
                else if (!m_VM.IsSingleBoreCrack)
                {
                    this.Elem.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.EndEditModeAndAcceptChanges);
                    (this.Elem.Records.ToArray()[0] as DataRecord).Cells[0].IsSelected = true;
                    (this.Elem.Records.ToArray()[0] as DataRecord).Cells[0].IsActive = true;
                    this.Elem.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.StartEditMode);
                }
            }
        }

        private void text_Loaded_HotSpot(object sender, RoutedEventArgs e)
        {
            // Same focus-and-select behaviour as text_Loaded, applied to the hot spot name box.
            Keyboard.Focus(textHotSpotName); // Focus to the text box
            textHotSpotName.SelectAll(); //Select all text in text box
        }

        private void CsrsComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            object label = null;
            // SelectionChanged can fire with nothing added, and in that case the field layout is
            // left unchanged.
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                // The combo items must be KeyValuePair<FatigueJointType, string>, or this cast
                // throws. Type1 shows the two principal hot spot stress range fields, and every
                // other type shows the stress range and number fields instead.
                if (((KeyValuePair<FatigueJointType, string>)(e.AddedItems[0])).Key == FatigueJointType.Type1)
                {
                    // Only this branch replaces a label, so PrincipalStressRange1Field keeps the
                    // label built here after later switches.
                    CommonFields.SetFieldLabelString("<S>Principal Hot spot stress range 1 ∆σ</S><U>HS1</U><S>, N/mm</S><P>2</P>", out label);
                    (label as TextBlock).TextAlignment = TextAlignment.Center;
                    PrincipalStressRange1Field.Label = label;
                    StressRangeField.Visibility = Visibility.Collapsed;
                    StressNumberField.Visibility = Visibility.Collapsed;
                    PrincipalStressRange1Field.Visibility = Visibility.Visible;
                    PrincipalStressRange2Field.Visibility = Visibility.Visible;
                }
                else
                {
                    StressRangeField.Visibility = Visibility.Visible;
                    StressNumberField.Visibility = Visibility.Visible;
                    PrincipalStressRange1Field.Visibility = Visibility.Collapsed;
                    PrincipalStressRange2Field.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void edgeTreatment_Click_1(object sender, RoutedEventArgs e)
        {
            // Shared by both edge-treatment checkboxes, which are told apart by Name.
            CsrsCheckBox cb = sender as CsrsCheckBox;
            bool? isChecked;


            if (cb.Name == edgeTreatment.Name)
            {
                isChecked = edgeTreatment.IsChecked;
                // Only checking acts; unchecking leaves the other box and the view model
                // untouched, so both boxes can end up unchecked.
                if (isChecked == true)
                {
                    noedgeTreatment.IsChecked = false;
                    // Passes the isMultiBore flag of the currently selected form entry, with true
                    // meaning edge treatment is chosen.
                    m_VM.multiBoreCrackFocus(((ElementList)m_VM.formDataList[m_VM.SelectedStressIndex]).isMultiBore, true);
                    m_VM.ClearOrRollback = false;
                }
            }

            else if (cb.Name == noedgeTreatment.Name)
            {
                isChecked = noedgeTreatment.IsChecked;
                if (isChecked == true)
                {
                    edgeTreatment.IsChecked = false;
                    m_VM.multiBoreCrackFocus(((ElementList)m_VM.formDataList[m_VM.SelectedStressIndex]).isMultiBore, false);
                    m_VM.ClearOrRollback = true;
                }
            }
        }

        private void manualcut_Click_1(object sender, RoutedEventArgs e)
        {
            if (manualcut.IsChecked == true)
            {
                // Setting IsChecked in code raises no Click, so the noedgeTreatment handler does
                // not run and edgeTreatment is not cleared. ClearOrRollback is set directly
                // instead.
                noedgeTreatment.IsChecked = true;
                m_VM.ClearOrRollback = true;
            }
            else
            {
                m_VM.ClearOrRollback = false;
            }
        }

        private void TextBoxBeamDepth_LostFocus_1(object sender, RoutedEventArgs e)
        {
            // Leaving the beam depth box clears the view model's edited flag.
            m_VM.IsEdited = false;
        }
    }
}
