/*
 * Event handlers and grid helpers for the bulk-carrier load case view, translating editor and
 * checkbox changes into updates on the BCLoadCaseViewModel and its load patterns and load cases.
 * Cargo hold mass edits are written back to the matching hold and converted into a numeric fill
 * code. Load pattern selection copies the pattern's load settings into the active load case.
 * Strength and Fatigue checkboxes add, remove or clear analyses through the shared ProcessMaster
 * instance. The refresh helpers rebind the grids to the view model's collections after adding a
 * "Loading Pattern" filter.
 */
using Csrs.Common;
using static Csrs.DataModelEntities.Model.ModelEnum;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.LoadsModule.ViewModels;
using Csrs.DataModelEntities.Model;
using Infragistics.Documents.Excel;
using Infragistics.Windows;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Editors.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ProcessMaster = Csrs.LoadsModule.ViewModels.DACWrapperInstance;
// Additional code for the partial class
namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for BCLoadCaseControlView.xaml
    /// </summary>
    public partial class BCLoadCaseControlView : BaseView
    {
        void BC_CargoHoldMassCondition_Changed(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Walks up the visual tree from the editor that raised the event to its enclosing
            // cell, so the handler knows which record and field were edited.
            CellValuePresenter cvp = Utilities.GetAncestorFromType((e.OriginalSource as DependencyObject), typeof(CellValuePresenter), false) as CellValuePresenter; // Get Selected cell
            var cellMatcher = new CargoHoldCellMatcher { cvp = cvp };
            // Without a data record behind the cell there is no load pattern to update, so the
            // change is ignored.
            if (cvp != null && cvp.DataContext != null && cvp.DataContext is DataRecord)
            {
                var line = (cvp.DataContext as DataRecord).DataItem as LoadPattern;
                // Only patterns belonging to an LDCS-integrated job case have their hold data
                // written back.
                if (line.LDCSIntegratedJobCase.CheckLDCSIntegrated())
                {
                    // First throws if no hold in the pattern satisfies the matcher, so the matcher
                    // must resolve the edited cell to an existing hold.
                    LDCSCargoHolds hold = line.LDCSCargoHolds.First(cellMatcher.MatchesCargoHoldCell);
                    // The mass condition is stored as the cell's text, and the numeric fill code
                    // below is derived from that same text.
                    hold.HoldMassCondition.Value = cvp.Value.ToString();
                    hold.HoldMassContent = GetIsFilledStatus(line, hold.HoldMassCondition.Value);
                }
            }
        }

        /// <summary>
        /// Maps a hold mass condition string to a fill code: 1 for null, empty or unrecognised
        /// text, 2 for MFULL, "Ballast" or BC_FORMULA2f, and 3 for MH, HALF_MH, MHD, BC_FORMULA1 or
        /// BC_FORMULA2p. For example "Ballast" gives 2 and an empty string gives 1.
        /// </summary>
        private int GetIsFilledStatus(LoadPattern pattern, string massContent)
        {
            int isFilled = 1;
            if (!string.IsNullOrEmpty(massContent))
            {
                if (massContent == CargoMassHoldDD.MFULL || massContent == "Ballast")
                {
                    isFilled = 2;
                }
                else if (massContent == CargoMassHoldDD.MH || massContent == CargoMassHoldDD.HALF_MH || massContent == CargoMassHoldDD.MHD ||
                    massContent == CargoMassHoldDD.BC_FORMULA1)
                {
                    isFilled = 3;
                }
                else if (massContent == CargoMassHoldDD.BC_FORMULA2p)
                {
                    isFilled = 3;
                }
                else if (massContent == CargoMassHoldDD.BC_FORMULA2f)
                {
                    isFilled = 2;
                }
            }
            return isFilled;
        }



        /// <summary>
        /// Runs only when both the old and new combo values are non-null, so the first assignment
        /// of a value and the clearing of a value do not overwrite the active load case.
        /// </summary>
        private void LoadPattern_Changed(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var activeRec = xdg_BulkCStrengthLoadCase.ActiveRecord;
            if (activeRec != null && activeRec.DataPresenter != null && e.OldValue != null && e.NewValue != null)
            {
                var selection = new LoadPatternSelectionState();
                var line = xdg_BulkCStrengthLoadCase.ActiveRecord.DataPresenter.ActiveDataItem as LoadCase;
                // Only LDCS-integrated patterns are candidates, so choosing a pattern from any
                // other job case leaves the load case unchanged through the early return below.
                List<LoadPattern> listLP = (DataContext as BCLoadCaseViewModel).BCLoadCases.LoadPattern.Where(x => x.LDCSIntegratedJobCase.CheckLDCSIntegrated()).ToList();
                var comboEditor = sender as XamComboEditor;
                selection.selectedLP = (string)comboEditor.DisplayValue;
                var objLP = listLP.Where(selection.MatchesSelectedPattern).FirstOrDefault();
                if (objLP == null)
                    return;
                // Copies the selected pattern's identifier and stress, hull, secondary member and
                // time-history loads into the active load case row.
                line.RefLoadPattern.Value = objLP.LoadPatternID.Value;
                line.PrimStressLoad.Value = objLP.PrimMembersStress.Value;
                // Harbour patterns get an empty strength buckling load; any other pattern takes
                // the Value of the item currently selected in the lstEDWS resource.
                if (objLP.PrimMembersStress.Value == "Harbour")
                {
                    line.StrengthSnBucklStrLoad.Value = "";
                }
                else
                    line.StrengthSnBucklStrLoad.Value = ((KeyValuePair<string, string>)((ComboBoxItemsProvider)Resources["lstEDWS"]).Items.CurrentItem).Value;
                line.HullExtAssessLoad.Value = objLP.HullExtAssess.Load.Value;
                line.SecdMemberLoad.Value = objLP.SecdMembersStress.Load.Value;
                line.StrengthTHExStLoad.Value = objLP.StrengthTHExSt.Load.Value;
                // The buckling time-history flag is only ever set to true here and is never reset
                // when templates are disabled.
                if (line.S_EnableBucklingTemplates)
                {
                    line.BucklingTHExStLoad = true;
                }
            }
        }


        private void BC_BlockLoadingChckClick(object sender, RoutedEventArgs e)
        {
            var bcViewModel = DataContext as BCLoadCaseViewModel;
            var templChkBox = sender as CheckBox;
            // While load patterns exist and calculations are incomplete, the click is undone by
            // flipping the checkbox back, and no load cases change.
            if (bcViewModel.BCLoadCases.LoadPattern.Any() && bcViewModel.CheckCalculationsComplete() == false)
            {
                templChkBox.IsChecked = !templChkBox.IsChecked;
                return;
            }
            else
            {
                bool switchedStrength = false;
                // An unchecked box always regenerates the strength block loading cases. A checked
                // box first re-evaluates LDCS integration and clears all patterns and cases when
                // the result is not integrated.
                if (!templChkBox.IsChecked.Value)
                {
                    bcViewModel.AddBlockLoadingLoadCases(AnalysisType.AnalysisTypeStrength);
                    switchedStrength = true;
                }
                else
                {
                    bcViewModel.CheckLDCSIntegratedLoadPatterns();
                    if (ProcessMaster.Instance.processMaster.ldcsDataIntegration.IsLDCSIntegrated((DataContext as BCLoadCaseViewModel).BCLoadCases))
                    {
                        bcViewModel.AddBlockLoadingLoadCases(AnalysisType.AnalysisTypeStrength);
                        switchedStrength = true;
                    }
                    else
                    {
                        bcViewModel.BCLoadCases.ClearLoadPatterns();
                        bcViewModel.BCLoadCases.ClearLoadCases();
                    }
                }
                ((CommonVesselViewModel)bcViewModel).IsAnalysisTypeStrength = switchedStrength;
            }
        }

        /// <summary>
        /// The checkbox caption ("Strength" or "Fatigue") selects the analysis, and its IsChecked
        /// state decides whether that analysis is added or removed.
        /// </summary>
        private void AnalysisType_Changed(object sender, RoutedEventArgs e)
        {
            var chkBox = sender as CheckBox;
            var bcViewModel = DataContext as BCLoadCaseViewModel;
            if (chkBox.Content.ToString() == "Strength")
            {
                if (chkBox.IsChecked.Value == false)
                {
                    // Unchecking Strength disables the block loading template and TaskItem[1]. The
                    // strength analysis is removed only when load patterns exist.
                    ccBCBlockLoadingTempl.IsEnabled = false;
                    bcViewModel.BCLoadCases.TaskItem[1].IsChecked = false;
                    if (bcViewModel.BCLoadCases.LoadPattern.Count > 0)
                    {
                        ProcessMaster.Instance.processMaster.RemoveAnalysis(AnalysisType.AnalysisTypeStrength, bcViewModel.BCLoadCases);
                        bcViewModel.BCLoadCases.ClearLoadPatterns();
                        bcViewModel.BCLoadCases.ClearLoadCases();
                    }
                    bcViewModel.BCLoadCases.TaskItem[1].IsEnabled = false;
                    ((CommonVesselViewModel)bcViewModel).IsAnalysisTypeStrength = false;
                }
            }

            if (chkBox.Content.ToString() == "Strength")
            {
                if (chkBox.IsChecked.Value == true)
                {
                    EnumClassNotation sNotation = BulkCarrierViewModel.Instance.GeneralParticulars.ClassNotationEnum;
                    // In-service notation enables the block loading template. YT and yacht-type
                    // notations disable it, and any other notation leaves its enabled state as it
                    // was. Strength cases are added in every case.
                    if (sNotation == EnumClassNotation.ClassNotationInService)
                    {
                        ccBCBlockLoadingTempl.IsEnabled = true;
                        bcViewModel.BCLoadCases.TaskItem[1].IsEnabled = true;
                    }
                    else if (sNotation == EnumClassNotation.ClassNotationYT || sNotation == EnumClassNotation.ClassNotationYachtType)
                        ccBCBlockLoadingTempl.IsEnabled = false;
                    bcViewModel.AddBlockLoadingLoadCases(AnalysisType.AnalysisTypeStrength);
                }
            }

            if (chkBox.Content.ToString() == "Fatigue")
            {
                if (chkBox.IsChecked.Value == false)
                {
                    // The fatigue analysis is removed and its collections are cleared only when
                    // fatigue patterns exist.
                    if (bcViewModel.BCLoadCases.FatigueLoadPattern.Any())
                    {
                        ProcessMaster.Instance.processMaster.RemoveAnalysis(AnalysisType.AnalysisTypeFatigue, bcViewModel.BCLoadCases);
                        bcViewModel.BCLoadCases.FatigueLoadPattern.Clear();
                        bcViewModel.BCLoadCases.FatigueLoadCase.Clear();
                    }
                    ((CommonVesselViewModel)bcViewModel).IsAnalysisTypeFatigue = false;
                }
            }

            if (chkBox.Content.ToString() == "Fatigue")
            {
                if (chkBox.IsChecked.Value == true)
                {
                    // Checking Fatigue clears any existing fatigue analysis and collections before
                    // adding, so the block loading cases are built from empty collections.
                    ProcessMaster.Instance.processMaster.RemoveAnalysis(AnalysisType.AnalysisTypeFatigue, bcViewModel.BCLoadCases);
                    bcViewModel.BCLoadCases.FatigueLoadPattern.Clear();
                    bcViewModel.BCLoadCases.FatigueLoadCase.Clear();
                    bcViewModel.AddBlockLoadingLoadCases(AnalysisType.AnalysisTypeFatigue);
                }
            }
            // With no LDCS analysis type left, the block loading template is disabled and
            // unchecked whichever box was changed.
            if (bcViewModel.BCLoadCases.AnalysisType.LDCSAnalysisType == LDCSAnalysisType.None)
            {
                ccBCBlockLoadingTempl.IsEnabled = false;
                bcViewModel.BCLoadCases.TaskItem[1].IsChecked = false;
            }
            (this.DataContext as BCLoadCaseViewModel).ValidationControl.RefreshValidation();
        }
        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
        private void xdg_BulkCStrengthLoadCase_RecordFilterDropDownPopulating(object sender, RecordFilterDropDownPopulatingEventArgs e)
        {
            // Removes the three filter drop-down entries at positions 1 to 3 and keeps the first
            // entry and any entries after them.
            e.DropDownItems.RemoveRange(1, 3);
        }

        private void xdg_BulkCFatigueLoadCases_RecordFilterDropDownPopulating(object sender, RecordFilterDropDownPopulatingEventArgs e)
        {
            // Same trimming as the strength grid's filter drop-down.
            e.DropDownItems.RemoveRange(1, 3);
        }

        private void RefreshFatigueLoadPattern()
        {
            var gridState = new FatigueGridState();
            var viewModel = this.DataContext as BCLoadCaseViewModel;
            // First and ElementAt(0) throw when there are no fatigue patterns or the first pattern
            // has no holds, so at least one of each must exist before calling this.
            LoadPattern firstBulkCarrierLoadPattern = (this.DataContext as BCLoadCaseViewModel).BCLoadCases.FatigueLoadPattern.First();
            gridState.holdName = firstBulkCarrierLoadPattern.LDCSCargoHolds.ElementAt(0).HoldName.Value;
            // Hold columns are added only when no field matches the first hold's name, so repeated
            // refreshes do not add the columns again.
            if (!xdg_BulkCFatigueLoadPattern.FieldLayouts[0].Fields.Any(gridState.MatchesHoldFieldName))
            {
                GridHelper.AddFieldToGrid(this);
            }
            // Setting DataSource to null before reassigning forces the grid to rebind to the
            // fatigue pattern collection.
            xdg_BulkCFatigueLoadPattern.DataSource = null;
            xdg_BulkCFatigueLoadPattern.DataSource = viewModel.BCLoadCases.FatigueLoadPattern;
            RecordFilter recordFilter = new RecordFilter();
            recordFilter.FieldName = "Loading Pattern";
            ComparisonCondition condition = new ComparisonCondition(ComparisonOperator.Contains, "Sales");
            recordFilter.Conditions.Add(condition);
            // Each call adds another RecordFilter to the field layout.
            xdg_BulkCFatigueLoadPattern.FieldLayouts[0].RecordFilters.Add(recordFilter);
        }

        private void RefreshLoadCaseGrid()
        {
            // The filter is added while the grid is unbound, and the load case collection is bound
            // afterwards.
            xdg_BulkCStrengthLoadCase.DataSource = null;
            RecordFilter recordFilter = new RecordFilter();
            recordFilter.FieldName = "Loading Pattern";
            ComparisonCondition condition = new ComparisonCondition(ComparisonOperator.Contains, "Sales");
            recordFilter.Conditions.Add(condition);
            xdg_BulkCStrengthLoadCase.FieldLayouts[0].RecordFilters.Add(recordFilter);
            xdg_BulkCStrengthLoadCase.DataSource = (this.DataContext as BCLoadCaseViewModel).BCLoadCases.LoadCase;
        }

        private void StrLoadPatternGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Grid setup is left to GridHelper, which receives the whole view.
            GridHelper.InitializeLoadPatternGrid(this);
        }
    }
}
