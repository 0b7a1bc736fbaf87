/*
 * Handles the grid events of the load case control view for the strength and fatigue grids.
 * Selections, cell edits, clicks and loading-condition edits update the BCLoadCaseViewModel
 * selection or the model entities. Selections also send pipe-separated text commands through
 * m_SocketService. The selection handlers store the chosen pattern or case, call
 * HighlightLoadPointInPatran and then send a set_title command. The click handlers send a hilight
 * command only for the row whose name matches SelectedLP, so a row must be selected before its
 * cells can be highlighted.
 */
using Csrs.Common.Base;
using Csrs.CustomControls;
using Csrs.DataModelEntities.Model;
using Csrs.Interfaces;
using Csrs.LoadsModule.ViewModels;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.UserinterfaceUtil;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.Windows.Interop;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataPresenter;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows.Documents;
using Infragistics.Windows.Controls;
using Infragistics.Controls.Charts;
using Infragistics.Controls.Charts.Util;
using Infragistics.Collections;
using Microsoft.Win32;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for BCLoadCaseControlView.xaml
    /// </summary>
    public partial class BCLoadCaseControlView : BaseView
    {

        private void xdg_BulkCStrengthLoadPattern_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the clicked visual to the enclosing cell presenter; a click on a
            // header or on empty grid space has no such ancestor and ends the handler here.
            var cvp = Infragistics.Windows.Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), false) as CellValuePresenter;
            if (cvp == null)
                return;

            // The cell's DataContext is the grid's DataRecord, and its DataItem is the bound
            // LoadPattern.
            LoadPattern loadPattern = (((FrameworkElement)cvp).DataContext as DataRecord).DataItem as LoadPattern;
            if (loadPattern.IsCustomHydrostatic.Value)
            {
                // Only the tank whose TankID equals the NO1_S name is toggled; if the list has no
                // such tank, the double-click does nothing.
                LDCSBallastTanks tank = loadPattern.ldcsBallastTanksList.Where(t => t.TankID.Equals(TankName.NO1_S.ToString())).FirstOrDefault();
                if (tank != null)
                {
                    // Each double-click inverts the flag, so two double-clicks restore the
                    // original value.
                    tank.Hydrostatic.Value = !tank.Hydrostatic.Value;
                    if (loadPattern.IsStrength)
                    {
                        // Strength patterns push the new flag to the load case by pattern name and
                        // tank ID; for other patterns only the in-memory flag changes.
                        _processMaster.createOrUpdateOilTankerCustomHydroLoadCase(ModelEnum.AnalysisType.Strength, loadPattern.Name.ToString(), tank.TankID, tank.IsHydrostatic);
                    }
                }
            }
        }

        /// <summary>
        /// Any cell edit on a strength load case with EBCFromDB set marks UEOutOfDate; this handler
        /// never clears the flag again.
        /// </summary>
        private void xdg_BCStrengthLoadCase_CellUpdated(object sender, CellUpdatedEventArgs e)
        {
            LoadCase lc = e.Record.DataItem as LoadCase;
            if (lc.IsStrength && lc.EBCFromDB.Value)
            {
                lc.UEOutOfDate = true;
            }
        }

        /// <summary>
        /// Only the first selected item is used, even when several rows are selected; an empty
        /// selection changes nothing, so SelectedLP keeps its earlier value.
        /// </summary>
        private void _xdg_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            BCLoadCaseViewModel bcLoadCaseViewModel = this.DataContext as BCLoadCaseViewModel;
            ObservableCollection<object> selectedItems = ((CsrsXamDataGrid)sender).SelectedItems;
            if (selectedItems.Count > 0)
            {
                LoadPattern loadPattern = selectedItems.FirstOrDefault() as LoadPattern;
                bcLoadCaseViewModel.SelectedLP = loadPattern;

                // The highlight command is sent before the title command.
                this.HighlightLoadPointInPatran(loadPattern);

                // Commands are a command name, a '|' and the argument text; for a pattern named P1
                // this sends "csrs_lc_control.set_title|Loading Pattern: P1".
                StringBuilder sb = new StringBuilder("csrs_lc_control.set_title|");
                sb.Append("Loading Pattern: " + loadPattern.Name.ToString());
                m_SocketService.sendDataToPatran(sb.ToString());
            }
        }

        private void xdg_BulkCStrengthLoadCase_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            BCLoadCaseViewModel bcLoadCaseViewModel = this.DataContext as BCLoadCaseViewModel;
            ObservableCollection<object> selectedItems = ((CsrsXamDataGrid)sender).SelectedItems;
            if (selectedItems.Count > 0)
            {
                LoadCase loadCase = selectedItems.FirstOrDefault() as LoadCase;
                // A case is linked to a pattern through loading-condition text: the first pattern
                // in LoadPatternList whose SelLoadCondition string equals the case's
                // LoadingCondition string.
                LoadPattern loadPattern = bcLoadCaseViewModel.BCLoadCase.LoadPatternList.Where(lp => lp.SelLoadCondition.ToString().Equals(loadCase.LoadingCondition.ToString())).ToList().FirstOrDefault();
                bcLoadCaseViewModel.SelectedLC = loadCase;

                //Hilight
                if (loadPattern != null)
                {
                    // Highlighting and the title are skipped when no pattern matches; the
                    // selected case is still stored.
                    this.HighlightLoadPointInPatran(loadPattern);

                    //Update patran title
                    string edw = string.IsNullOrEmpty(loadCase.EDW.ToString()) ? "NA" : loadCase.EDW.ToString();
                    // An empty EDW is shown as "NA"; for case ID 3, an empty EDW and pattern P1,
                    // the title becomes "Load Case ID: 3 EDW: NA Loading Pattern: P1".
                    StringBuilder sb = new StringBuilder("csrs_lc_control.set_title|");
                    sb.Append("Load Case ID: " + loadCase.LoadCaseID.Value.ToString() + " EDW: " + edw + " Loading Pattern: " + loadPattern.Name.ToString());
                    m_SocketService.sendDataToPatran(sb.ToString());
                }
            }
        }

        /// <summary>
        /// Both this handler and _xdg_SelectedItemsChanged write the same SelectedLP, so whichever
        /// pattern grid was selected last decides which row the click handlers accept.
        /// </summary>
        private void xdg_BulkCFatigueLoadPattern_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            BCLoadCaseViewModel bcLoadCaseViewModel = this.DataContext as BCLoadCaseViewModel;
            ObservableCollection<object> selectedItems = ((CsrsXamDataGrid)sender).SelectedItems;
            if (selectedItems.Count > 0)
            {
                LoadPattern loadPattern = selectedItems.FirstOrDefault() as LoadPattern;
                bcLoadCaseViewModel.SelectedLP = loadPattern;

                this.HighlightLoadPointInPatran(loadPattern);

                StringBuilder sb = new StringBuilder("csrs_lc_control.set_title|");
                sb.Append("Loading Pattern: " + loadPattern.Name.ToString());
                m_SocketService.sendDataToPatran(sb.ToString());
            }
        }

        /// <summary>
        /// Unlike the strength case handler, this one searches FatigueLoadPatternList and does not
        /// store SelectedLC.
        /// </summary>
        private void xdg_BulkCFatigueLoadCases_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            BCLoadCaseViewModel bcLoadCaseViewModel = this.DataContext as BCLoadCaseViewModel;
            ObservableCollection<object> selectedItems = ((CsrsXamDataGrid)sender).SelectedItems;
            if (selectedItems.Count > 0)
            {
                LoadCase loadCase = selectedItems.FirstOrDefault() as LoadCase;
                LoadPattern loadPattern = bcLoadCaseViewModel.BCLoadCase.FatigueLoadPatternList.Where(lp => lp.SelLoadCondition.ToString().Equals(loadCase.LoadingCondition.ToString())).ToList().FirstOrDefault();
                if (loadPattern != null)
                {
                    this.HighlightLoadPointInPatran(loadPattern);

                    //Update patran title
                    string edw = string.IsNullOrEmpty(loadCase.EDW.ToString()) ? "NA" : loadCase.EDW.ToString();
                    StringBuilder sb = new StringBuilder("csrs_lc_control.set_title|");
                    sb.Append("Load Case ID: " + loadCase.LoadCaseID.Value.ToString() + " EDW: " + edw + " Loading Pattern: " + loadPattern.Name.ToString());
                    m_SocketService.sendDataToPatran(sb.ToString());
                }
            }
        }

        private void UpdatePatranForLoadCase()
        {
        }

        /// <summary>
        /// Patterns are compared by their Name text. A preview event runs before the grid processes
        /// the click, so on a click into a different row SelectedLP still names the earlier row,
        /// and the click is ignored.
        /// </summary>
        private void xdg_OilTankerStrengthLoadPattern_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BCLoadCaseViewModel bcLoadCaseViewModel = this.DataContext as BCLoadCaseViewModel;
            var cvp = Infragistics.Windows.Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), false) as CellValuePresenter;
            if (cvp != null)
            {
                if (bcLoadCaseViewModel.SelectedLP.Name.ToString() != ((((FrameworkElement)cvp).DataContext as DataRecord).DataItem as LoadPattern).Name.ToString())
                    return;

                // Highlights are sent only while m_PatranMsg is null.
                if (m_PatranMsg == null)
                {
                    if (cvp.Field != null)
                    {
                        // Only fields whose Column index is above 10 are sent. The field name is
                        // the argument and is followed by a trailing '|', giving
                        // "csrs_lc_control.hilight|<field name>|".
                        if (cvp.Field.Column > 10)
                        {
                            StringBuilder sb = new StringBuilder("csrs_lc_control.hilight|");
                            sb.Append(cvp.Field.Name + "|");
                            m_SocketService.sendDataToPatran(sb.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fatigue counterpart of the strength click handler; it checks against the same shared
        /// SelectedLP.
        /// </summary>
        private void xdg_BulkCFatigueLoadPattern_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BCLoadCaseViewModel bcLoadCaseViewModel = this.DataContext as BCLoadCaseViewModel;
            var cvp = Infragistics.Windows.Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), false) as CellValuePresenter;
            if (cvp != null)
            {
                if (bcLoadCaseViewModel.SelectedLP.Name.ToString() != ((((FrameworkElement)cvp).DataContext as DataRecord).DataItem as LoadPattern).Name.ToString())
                    return;

                if (m_PatranMsg == null)
                {
                    if (cvp.Field != null)
                    {
                        if (cvp.Field.Column > 10)
                        {
                            StringBuilder sb = new StringBuilder("csrs_lc_control.hilight|");
                            sb.Append(cvp.Field.Name + "|");
                            m_SocketService.sendDataToPatran(sb.ToString());
                        }
                    }
                }
            }
        }

        private void BC_LoadCondition_Changed(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The rollback below assigns the old value, which raises this event again. The flag
            // makes that second call only clear the flag and return, so the user is not asked
            // twice.
            if (m_IsResettingLoadingCondn)
            {
                m_IsResettingLoadingCondn = false;
                return;
            }
            // The active cell is always read from the strength pattern grid, whichever control
            // raised the event.
            DataPresenterBase dataPresenter = xdg_BulkCStrengthLoadPatterns;
            if (dataPresenter.ActiveCell != null)
            {
                // Both values are required, so an assignment with no previous value (OldValue
                // null) changes nothing.
                if (e.NewValue != null && e.OldValue != null)
                {
                    LoadPattern loadPattern = dataPresenter.ActiveCell.Record.DataItem as LoadPattern;
                    // These are the cases linked to the pattern by Equals between their
                    // LoadingCondition and the pattern's SelLoadCondition.
                    List<LoadCase> loadCases = ((this.DataContext as BCLoadCaseViewModel).BCLoadCase.LoadCaseList.Where(lc => lc.LoadingCondition.Equals(loadPattern.SelLoadCondition)).ToList());
                    if (loadPattern.IsStrength && loadCases.Any())
                    {
                        // Confirmation is asked only for a strength pattern that has linked cases;
                        // other patterns are changed without asking.
                        MessageBoxResult result = MessageBox.Show("Changing loading condition would also update associated load cases accordingly. " +
                            "Do you want to continue?", "Load Case Warnings", MessageBoxButton.YesNo);
                        if (result.Equals(MessageBoxResult.No))
                        {
                            // OldValue holds the previously chosen key/value item, and its Key is
                            // the condition value the pattern stores.
                            KeyValuePair<string, string> oldValue = (KeyValuePair<string, string>)e.OldValue;
                            loadPattern.SelLoadCondition.Value = oldValue.Key;
                            m_IsResettingLoadingCondn = true;
                            return;
                        }
                    }
                    //Update pes value
                    if (loadPattern.SelLoadCondition.ToString() == "Harbour")
                    {
                        // Harbour turns off the plastic envelope and the corrosion results, sets
                        // their factors and margins to -1 and marks both windows inactive.
                        loadPattern.ldcsPlasticEnvelope.PlasticEnvelope.Value = false;
                        loadPattern.ldcsPlasticEnvelope.Axial_CF.Value = -1;
                        loadPattern.ldcsPlasticEnvelope.Shear_CF.Value = -1;
                        loadPattern.ldcsPlasticEnvelope.VonMises_CF.Value = -1;
                        loadPattern.ldcsPlasticEnvelope.SetWindInactive();
                        loadPattern.ldcsCorrosion.UseTNetResults.Value = false;
                        loadPattern.ldcsCorrosion.TCorrosionMargin.Value = -1;
                        loadPattern.ldcsCorrosion.RequiredYoungModulusTMarginPercent.Value = -1;
                        loadPattern.ldcsCorrosion.TSectionModulusCorrosionMargin.Value = -1;
                        loadPattern.ldcsCorrosion.SetWindInactive();
                        // GM and Kr criteria are reset in both branches, so each condition change
                        // starts them from their reset state.
                        loadPattern.ResetCriteria("GM");
                        loadPattern.ResetCriteria("Kr");
                    }
                    else
                    {
                        // Any other condition only switches the two flags back on; the -1 values
                        // written by an earlier switch to Harbour are left as they are.
                        loadPattern.ldcsPlasticEnvelope.PlasticEnvelope.Value = true;
                        loadPattern.ldcsCorrosion.UseTNetResults.Value = true;
                        loadPattern.ResetCriteria("GM");
                        loadPattern.ResetCriteria("Kr");
                    }
                    if (loadPattern.IsStrength)
                    {
                        string lc = loadPattern.Name.ToString();
                        // The strength load case is created or updated with the new condition
                        // name. This runs before the early return below, so it also happens when
                        // no case is linked.
                        _processMaster.createOrUpdateOilTankerCustomHydroLoadCase(ModelEnum.AnalysisType.Strength, lc,
                            loadPattern.SelLoadCondition.ToString());
                    }

                    //Update load cases
                    if (!loadCases.Any())
                        return;

                    // Every linked case takes the pattern's new condition text. For Harbour, each
                    // case also gets -1 in TCorrosionMargin and VonMises_CF and a reset EDW.
                    for (int i = 0; i < loadCases.Count; i++)
                    {
                        loadCases[i].LoadingCondition.Value = loadPattern.SelLoadCondition.ToString();
                        if (loadPattern.SelLoadCondition.ToString() == "Harbour")
                        {
                            loadCases[i].TCorrosionMargin.Value = -1;
                            loadCases[i].VonMises_CF.Value = -1;
                            // EDW is blanked first and then SetDefaults runs on it.
                            loadCases[i].EDW.Value = "";
                            loadCases[i].EDW.SetDefaults();
                        }
                    }
                }
            }
        }
    }
}
