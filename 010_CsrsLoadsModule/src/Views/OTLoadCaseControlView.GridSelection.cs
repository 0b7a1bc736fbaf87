/*
 * Handles the oil tanker load case control grids. Selecting a pattern or case row updates the view
 * model and sends pipe-delimited title or highlight messages through PatranInterface on
 * m_SocketService. Editing a load case marks its master copy as modified, and changing a pattern's
 * loading condition resets its rated tank values and pushes the new condition to its linked load
 * cases. The fields m_SocketService, m_PatranMsg and m_IsLoadCondnReseting are shared across these
 * handlers; m_IsLoadCondnReseting makes the loading-condition handler skip the one event caused by
 * its own revert.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.ViewModels;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.UserinterfaceUtil;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Utilities = Infragistics.Windows.Utilities;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for handling events in LoadCaseControl view
    /// </summary>
    public partial class OTLoadCaseControlView : BaseView
    {
        /// <summary>
        /// Sets Ballast tank at initial load of grid
        /// </summary>
        /// <param name="loadPattern"></param>
        /// <param name="ballastTank"></param>
        /// <param name="isFilled"></param>
        void UpdateBallastTank(LoadPattern loadPattern, LDCSBallastTanks ballastTank, bool isFilled)
        {
            TankInfo tankInfo = null;

            // The flag drives three views of the same state: FilledText becomes "1" or "0", and
            // TankContentProperty is the bool converted to an int, so true gives 1 and false gives
            // 0.
            ballastTank.IsFilled.Value = isFilled;
            ballastTank.FilledText = isFilled ? "1" : "0";
            ballastTank.TankContentProperty = Convert.ToInt32(ballastTank.IsFilled.Value);
            // On a pattern that cannot be edited, the IsFilled input is marked NA, but the value
            // set above is still kept.
            if (!loadPattern.IsEditable.Value)
            {
                ballastTank.IsFilled.statustype = Common.CommonEntities.Enumeration.EnumInputType.NA;
            }

            // The TankInfo snapshot copies the tank's id, name, content and load status with the
            // design fixed to "Ballast"; it is built for every call but only used below.
            tankInfo = new TankInfo();
            tankInfo.tankId = ballastTank.tankId;
            tankInfo.tankName = ballastTank.tankName.Value;
            tankInfo.tankDesign = "Ballast";
            tankInfo.tankContent = ballastTank.TankContent;
            tankInfo.loadStatus = (ModelEnum.LOADSTATUS)ballastTank.loadStatus;

            // Only BLC patterns pass the tank on to StrengthValidationHelper; for other patterns
            // the tank object itself is the only thing updated.
            if (loadPattern.IsBLCPattern)
            {
                StrengthValidationHelper.UpdateBallastTank(this, loadPattern, tankInfo);
            }
        }

        /// <summary>
        /// Raises when load case is updated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xdg_OilTankerStrengthLoadCase_CellUpdated(object sender, CellUpdatedEventArgs e)
        {
            // The edited grid row's LoadCase is placed in the filter, and MatchesCaseName finds
            // the matching entry in the view model's LoadCases; the first match is taken as the
            // master copy.
            LoadCaseFilterContext caseFilter = new LoadCaseFilterContext();
            caseFilter.lc = e.Record.DataItem as LoadCase;
            LoadCase masterLoadcase = (this.DataContext as LoadCaseViewModel).Model.LoadCases.Where(caseFilter.MatchesCaseName).FirstOrDefault();
            // Only active load cases flagged IsCertifyingStripPlate are marked modified; edits to
            // other cases leave IsModified as it is.
            if (masterLoadcase.IsCertifyingStripPlate.Value && masterLoadcase.IsActive)
            {
                masterLoadcase.IsModified = true;
            }

        }

        /// <summary>
        /// Raises when the left mouse button is pressed on a load pattern cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xdg_OilTankerStrengthLoadPattern_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            LoadCaseViewModel VM = this.DataContext as LoadCaseViewModel;
            // Walks up the visual tree from the clicked element to its CellValuePresenter; a click
            // outside any cell yields null and the handler does nothing.
            CellValuePresenter cellSelected = Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), false) as CellValuePresenter;

            if (cellSelected != null)
            {
                // Clicks on a row other than the view model's selected pattern are ignored; rows
                // are compared by the Name value of the pattern, not by object identity.
                if (VM.SelectedLoadPattern.Name.Value != ((cellSelected.DataContext as DataRecord).DataItem as LoadPattern).Name.Value)
                {
                    return;
                }

                // A highlight is sent only while m_PatranMsg is null and the cell's field sits
                // past column 10; for a field named "Tank1" the message is
                // "csrs_lc_control.hilight|Tank1|".
                if (m_PatranMsg == null && cellSelected.Field != null && cellSelected.Field.Column > 10)
                {
                    StringBuilder msgstr = new StringBuilder("csrs_lc_control.hilight|");
                    msgstr.Append(cellSelected.Field.Name + "|");

                    PatranInterface.SendMessageToPatran(m_SocketService, msgstr.ToString());
                }
            }
        }

        /// <summary>
        /// Raises when load pattern row selection is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xdg_OilTankerStrengthLoadPattern_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            var VM = this.DataContext as LoadCaseViewModel;
            // Only the first selected item is used, even when several rows are selected; an empty
            // selection sends nothing.
            ObservableCollection<object> selectedItems = ((CsrsXamDataGrid)sender).SelectedItems;
            if (selectedItems.Count > 0)
            {
                var loadPattern = selectedItems.FirstOrDefault() as LoadPattern;
                // The view model's selected pattern and last saved load case are updated first,
                // then field highlighting is refreshed for the same pattern, then the title is
                // sent.
                VM.UpdateSelectedLoadPatternAndLastSavedLoadCase(loadPattern);
                UpdateFieldsHilighting(loadPattern);

                // For a pattern named "LP1" the message is "csrs_lc_control.set_title|Loading
                // Pattern: LP1".
                StringBuilder msgstr = new StringBuilder("csrs_lc_control.set_title|");
                msgstr.Append("Loading Pattern: " + loadPattern.Name.Value);
                PatranInterface.SendMessageToPatran(m_SocketService, msgstr.ToString());
            }
        }

        /// <summary>
        /// Raises when load case row selection is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xdg_OilTankerStrengthLoadCases_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            var VM = this.DataContext as LoadCaseViewModel;
            ObservableCollection<object> selectedItems = ((CsrsXamDataGrid)sender).SelectedItems;
            if (selectedItems.Count > 0)
            {
                // The pattern for the selected case is found with MatchesPatternOfCase in the
                // strength LoadPatterns collection; unlike the pattern grid handler, the view
                // model's selected pattern is not changed here.
                LoadPatternFilterContext patternFilter = new LoadPatternFilterContext();
                patternFilter.lc = selectedItems.FirstOrDefault() as LoadCase;
                LoadPattern loadPattern = VM.Model.LoadPatterns.Where(patternFilter.MatchesPatternOfCase).ToList().FirstOrDefault();

                // When no pattern matches the case, neither highlighting nor the title message
                // happens.
                if (loadPattern != null)
                {
                    UpdateFieldsHilighting(loadPattern);

                    // A null or empty EDW id is shown as "NA"; for case ID 5, empty EDW and
                    // pattern "LP1" the message is "csrs_lc_control.set_title|Load Case ID: 5 EDW:
                    // NA Loading Pattern: LP1".
                    string edw = string.IsNullOrEmpty(patternFilter.lc.EdwLoadCaseId.Value) ? "NA" : patternFilter.lc.EdwLoadCaseId.Value;
                    StringBuilder msgstr = new StringBuilder("csrs_lc_control.set_title|");
                    msgstr.Append("Load Case ID: " + patternFilter.lc.LoadCaseID.Value.ToString() + " EDW: " + edw
                        + " Loading Pattern: " + loadPattern.Name.Value);
                    PatranInterface.SendMessageToPatran(m_SocketService, msgstr.ToString());
                }
            }
        }

        /// <summary>
        /// Raises when fatigue load pattern row selection is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xdg_OTFatigueLoadPattern_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            // Same steps as the strength pattern selection handler, applied to the fatigue pattern
            // grid.
            var VM = this.DataContext as LoadCaseViewModel;
            ObservableCollection<object> selectedItems = ((CsrsXamDataGrid)sender).SelectedItems;
            if (selectedItems.Count > 0)
            {
                var loadPattern = selectedItems.FirstOrDefault() as LoadPattern;
                VM.UpdateSelectedLoadPatternAndLastSavedLoadCase(loadPattern);
                UpdateFieldsHilighting(loadPattern);
                StringBuilder msgstr = new StringBuilder("csrs_lc_control.set_title|");
                msgstr.Append("Loading Pattern: " + loadPattern.Name.Value);
                PatranInterface.SendMessageToPatran(m_SocketService, msgstr.ToString());
            }
        }

        /// <summary>
        /// Raises when fatigue load case is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xdg_OTFatigueLoadCases_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            var VM = this.DataContext as LoadCaseViewModel;
            ObservableCollection<object> selectedItems = ((CsrsXamDataGrid)sender).SelectedItems;
            if (selectedItems.Count > 0)
            {
                // Fatigue cases look up their pattern in the FatigueLoadPattern collection through
                // FatigueLoadCaseFilterContext, not in the strength LoadPatterns.
                FatigueLoadCaseFilterContext patternFilter = new FatigueLoadCaseFilterContext();
                patternFilter.lc = selectedItems.FirstOrDefault() as LoadCase;
                LoadPattern loadPattern = VM.Model.FatigueLoadPattern.Where(patternFilter.MatchesPatternOfCase).ToList().FirstOrDefault();

                if (loadPattern != null)
                {
                    UpdateFieldsHilighting(loadPattern);

                    // The title format and the "NA" substitution match the strength case handler.
                    string edw = string.IsNullOrEmpty(patternFilter.lc.EdwLoadCaseId.Value) ? "NA" : patternFilter.lc.EdwLoadCaseId.Value;
                    StringBuilder msgstr = new StringBuilder("csrs_lc_control.set_title|");
                    msgstr.Append("Load Case ID: " + patternFilter.lc.LoadCaseID.Value.ToString() + " EDW: " + edw
                        + " Loading Pattern: " + loadPattern.Name.Value);
                    PatranInterface.SendMessageToPatran(m_SocketService, msgstr.ToString());
                }
            }
        }

        /// <summary>
        /// Raises when the left mouse button is pressed on a fatigue load pattern cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xdg_OTFatigueLoadPattern_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            LoadCaseViewModel VM = this.DataContext as LoadCaseViewModel;

            // Same cell lookup, selected-pattern check and column rule as the strength pattern
            // click handler, applied to the fatigue grid.
            CellValuePresenter cellSelected = Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), false) as CellValuePresenter;

            if (cellSelected != null)
            {
                if (VM.SelectedLoadPattern.Name.Value != ((cellSelected.DataContext as DataRecord).DataItem as LoadPattern).Name.Value)
                {
                    return;
                }

                if (m_PatranMsg == null && cellSelected.Field != null && cellSelected.Field.Column > 10)
                {
                    StringBuilder msgstr = new StringBuilder("csrs_lc_control.hilight|");
                    msgstr.Append(cellSelected.Field.Name + "|");

                    PatranInterface.SendMessageToPatran(m_SocketService, msgstr.ToString());
                }
            }
        }

        /// <summary>
        /// Event for Loading Condition to change LBP, Kr and GM 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xdg_OilTankerStrengthLoadPattern_LoadCondition_Changed(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            // When the user declines the change below, the old value is written back, which raises
            // this event again; the flag swallows exactly that one call and clears itself.
            if (m_IsLoadCondnReseting)
            {
                m_IsLoadCondnReseting = false;
                return;
            }
            // Requires an active cell and both an old and a new value, so a change where either
            // value is null is not processed.
            if (xdg_OilTankerStrengthLoadPattern.ActiveCell != null
                && e.NewValue != null && e.OldValue != null)
            {
                LoadCaseMatchesPattern caseMatch = new LoadCaseMatchesPattern();
                // The pattern being edited is taken from the grid's active data item, and its
                // linked load cases are collected with MatchesCaseOfPattern.
                caseMatch.lp = xdg_OilTankerStrengthLoadPattern.ActiveRecord.DataPresenter.ActiveDataItem as LoadPattern;
                var loadCases = (this.DataContext as LoadCaseViewModel).Model.LoadCases.Where(caseMatch.MatchesCaseOfPattern).ToList();

                // Confirmation is asked only for BLC patterns that have linked load cases;
                // answering No restores the key of the old KeyValuePair<OTLoadingCondtn, string>
                // as a string and stops.
                if (caseMatch.lp.IsBLCPattern && loadCases.Any())
                {
                    MessageBoxResult messageBoxResult = MessageBox.Show("Changing loading condition would also update associated load cases accordingly. Do you want to continue?", "Load Case Warnings", MessageBoxButton.YesNo);
                    if (messageBoxResult.Equals(MessageBoxResult.No))
                    {
                        var oldItemInSelect = (KeyValuePair<OTLoadingCondtn, string>)(e.OldValue);
                        m_IsLoadCondnReseting = true;
                        caseMatch.lp.LoadCondition.Value = oldItemInSelect.Key.ToString();
                        return;
                    }
                }

                // For "Harbour" the rated tank and first ballast tank are disabled, their FR, FQ
                // and AQ set to -1, and UpdatePS_XLBP recalculated; GM and Kr change notifications
                // make bound cells refresh.
                if (caseMatch.lp.LoadCondition.Value == "Harbour")
                {
                    caseMatch.lp.RatedTank.IsEnabled.Value = false;
                    caseMatch.lp.RatedTank.FR.Value = -1f;
                    caseMatch.lp.RatedTank.FQ.Value = -1f;
                    caseMatch.lp.RatedTank.AQ.Value = -1f;
                    caseMatch.lp.RatedTank.UpdatePS_XLBP();

                    caseMatch.lp.RatedTankBallastTank1.IsBallastEnabled.Value = false;
                    caseMatch.lp.RatedTankBallastTank1.BallastFR.Value = -1f;
                    caseMatch.lp.RatedTankBallastTank1.BallastFQ.Value = -1f;
                    caseMatch.lp.RatedTankBallastTank1.BallastAQ.Value = -1f;
                    caseMatch.lp.RatedTankBallastTank1.UpdatePS_XLBP();

                    caseMatch.lp.RaisePropertyChanged("GM");
                    caseMatch.lp.RaisePropertyChanged("Kr");
                }
                else
                {
                    // Any other condition re-enables both tanks, but the -1 values written by an
                    // earlier Harbour switch are not restored here.
                    caseMatch.lp.RatedTank.IsEnabled.Value = true;
                    caseMatch.lp.RatedTankBallastTank1.IsBallastEnabled.Value = true;
                    caseMatch.lp.RaisePropertyChanged("GM");
                    caseMatch.lp.RaisePropertyChanged("Kr");
                }

                // BLC patterns pass their name and new condition to the data source for a STRENGTH
                // analysis, after the tank values above have been set.
                if (caseMatch.lp.IsBLCPattern)
                {
                    string caseName = caseMatch.lp.Name.Value;
                    IoCContainerHelper.PerformDataSourceMethod(AppUtil.AppModel().processMaster, ModelEnum.AnalysisType.STRENGTH, caseName, caseMatch.lp.LoadCondition.Value);
                }

                // Each linked case takes the new condition string as its LoadingPatternIdProperty.
                if (loadCases.Any())
                {
                    for (int i = 0; i < loadCases.Count; i++)
                    {
                        loadCases[i].LoadingPatternIdProperty.Value = caseMatch.lp.LoadCondition.Value;
                        // Under Harbour both ballast configs become -1 and the EDW id is cleared,
                        // so that case's title message later shows "EDW: NA".
                        if (caseMatch.lp.LoadCondition.Value == "Harbour")
                        {
                            loadCases[i].LoadSpecConfigBallast.Value = -1f;
                            loadCases[i].LoadSpecConfigBallast1.Value = -1f;
                            loadCases[i].EdwLoadCaseId.Value = "";
                            loadCases[i].EdwLoadCaseId.Refresh();
                        }
                    }
                }
            }
        }

    }

}
