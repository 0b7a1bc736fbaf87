/*
 * Event handlers for a bulk-carrier strength load view: one rebuilds the rule-defined load
 * patterns and load cases, and one forwards grid cell edits on a load pattern to the rule
 * calculation layer. The reset handler reads the view model's LoadCase, runs the calculation chain
 * on the shared processMaster instance, puts the system-defined items back into the load case
 * lists and rebinds both grids. The edit handler works out which field changed and calls the
 * matching calculation, then copies the results onto the load pattern and onto every
 * system-defined load case. ConstructTankInfo turns a cargo hold row into the TankInfo that the
 * tank update call takes.
 */
using System;
using static Csrs.DataModelEntities.Model.ModelEnum;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.ViewModels;
using Infragistics.Documents.Excel;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Prism.Commands;
using Csrs.CustomControls;
using Csrs.Common.StructuralObjects;
using Infragistics.Windows.DataPresenter;
using static Csrs.LDCSDataAccessWrapper.DACProcessMasterData;
using MainViewModel = Csrs.LoadsModule.ViewModels.DACWrapperInstance;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for BCLoadCaseControlView.xaml
    /// </summary>
    public partial class BCLoadCaseControlView : BaseView
    {
        private void btn_ResetBCloadpatterns(object sender, RoutedEventArgs e)
        {
            string message = "This will reset all rule defined patterns to system defaults. User defined load patterns and load cases will not be affected. Do you want to continue?";
            string caption = "Load Pattern Reset";
            bool? userClickedResetYes;

            // An explicit No ends the handler before any list or calculation state is touched.
            userClickedResetYes = m_dialogService.ShowConfirmMessageBox(caption, message, MessageBoxButton.YesNo);
            if (userClickedResetYes.HasValue && !userClickedResetYes == true)
            {
                return;
            }

            #region Retrieve System Defined Load Pattern
            BCLoadCaseViewModel bcLoadCaseViewModel = this.DataContext as BCLoadCaseViewModel;
            // Captured before any recalculation; these instances are put back into the load case
            // lists further down.
            List<LoadPattern> systemDefinedPattern = bcLoadCaseViewModel.LoadCase.LstLoadPatterns.Where(lp => lp.LpSystemDefine).ToList();

            // Except compares against the system-defined list taken above, using the default
            // equality comparer of LoadPattern.
            List<LoadPattern> userDefinedPattern = bcLoadCaseViewModel.LoadCase.LstLoadPatterns.Where(lp => lp.LpSystemDefine && !lp.IsCopiedFromSystemDefine).ToList().Except(systemDefinedPattern).ToList();
            // This sets the view model's own LstLoadPatterns property, not
            // LoadCase.LstLoadPatterns, which is the list the grid binds to below.
            bcLoadCaseViewModel.LstLoadPatterns = userDefinedPattern;

            List<LoadCase> systemDefindLoadCases = bcLoadCaseViewModel.LoadCase.LstLoadCases.Where(lc => lc.LcSystemDefine).ToList();

            List<LoadCase> userDefindLoadCases = bcLoadCaseViewModel.LoadCase.LstLoadCases.Where(lc => lc.LcSystemDefine && (!lc.NfPrototype || lc.NfActive)).ToList().Except(systemDefindLoadCases).ToList();
            bcLoadCaseViewModel.LstLoadCases = userDefindLoadCases;
            #endregion

            #region Reclculate Load Patterns with new definitions
            // The integration step gets the same ldcsDataIntegration object whose LdcsInput is
            // passed to BCRunCalculations next, so these two calls stay in this order.
            Csrs.Bll.RuleCalculations.LdcsDataIntegration(MainViewModel.GetInstance().processMaster.ldcsDataIntegration, bcLoadCaseViewModel.LoadCase);

            // PrevLdcsInput is passed by ref, so this call can replace the load case's stored
            // previous input.
            Csrs.Bll.RuleCalculations.BCRunCalculations(MainViewModel.GetInstance().processMaster, ModelEnum.AnalysisType.Strength, MainViewModel.GetInstance().processMaster.ldcsDataIntegration.LdcsInput, ref bcLoadCaseViewModel.LoadCase.PrevLdcsInput);
            bcLoadCaseViewModel.BCNonRuleCalculations(bcLoadCaseViewModel.LoadCase);
            bcLoadCaseViewModel.BCRuleCalculations(bcLoadCaseViewModel.LoadCase);

            // The analysis and sub-analysis for "Strength" run after the rule and non-rule
            // calculations so that they work on the recalculated load case.
            bcLoadCaseViewModel.ProcessAnalysis("Strength");
            bcLoadCaseViewModel.ProcessSubAnalysis("Strength");

            #endregion

            // For each captured pattern, entries with the same LpId are removed and the captured
            // instance is appended, so these patterns end up at the end of the list.
            foreach (LoadPattern lp in systemDefinedPattern)
            {
                bcLoadCaseViewModel.LoadCase.LstLoadPatterns.Remove(lpattern => lpattern.LpId == lp.LpId);
                bcLoadCaseViewModel.LoadCase.LstLoadPatterns.Add(lp);
            }

            foreach (LoadCase lc in systemDefindLoadCases)
            {
                bcLoadCaseViewModel.LoadCase.LstLoadCases.Remove(lcase => lcase.LcId == lc.LcId);
                bcLoadCaseViewModel.LoadCase.LstLoadCases.Add(lc);
            }

            // Refresh Data Grid as original instance of LstLoadPatterns and LstLoadCases was changed.
            this.xdg_BulkCStrengthLoadPatterns.DataSource = null;
            // Setting DataSource to null first makes the grid drop its old binding and rebind to
            // the list.
            this.xdg_BulkCStrengthLoadPatterns.DataSource = bcLoadCaseViewModel.LoadCase.LstLoadPatterns;
            // Index 0 is read from both the grid records and the list, so this step needs at least
            // one load pattern; an empty list fails here.
            this.xdg_BulkCStrengthLoadPatterns.Records[0].IsSelected = true;
            bcLoadCaseViewModel.SelectedLoadPatternForBC = bcLoadCaseViewModel.LoadCase.LstLoadPatterns[0];

            this.xdg_BulkCStrengthLoadCase.DataSource = null;
            this.xdg_BulkCStrengthLoadCase.DataSource = bcLoadCaseViewModel.LoadCase.LstLoadCases;
            this.xdg_BulkCStrengthLoadCase.Records[0].IsSelected = true;
            bcLoadCaseViewModel.SelectedLoadcaseForBC = bcLoadCaseViewModel.LoadCase.LstLoadCases[0];
        }

        private void xdg_BulkStrengthLoadPattern_CellUpdated(object sender, CellUpdatedEventArgs e)
        {
            // lpId and updatedValue are single-element lists passed by ref to the BLL, and the
            // result is read back from updatedValue[0].
            LoadPattern lpDataCntxt = e.Record.DataItem as LoadPattern;
            List<string> lpId = new List<string>();
            List<float> updatedValue = new List<float>();
            ModelEnum.AnalysisType analysisType = ModelEnum.AnalysisType.Strength;

            lpId.Add(lpDataCntxt.LpId);

            // Only system-defined load cases receive the GM, KR and draught values propagated
            // below.
            var selectedlds = (this.DataContext as BCLoadCaseViewModel).LoadCase.LstLoadCases.Where(lc => lc.LcSystemDefine).ToList();

            // True for user-defined patterns and for system-defined patterns that were copied;
            // untouched system-defined patterns skip every update in this block.
            if (!lpDataCntxt.LpSystemDefine || (lpDataCntxt.LpSystemDefine && lpDataCntxt.IsCopiedFromSystemDefine))
            {
                // Calculate GM value when g-factors are changes.
                if (((FieldItem)(e.Field)).Name == "Gm_LM")
                {
                    // A condition ID of -1 means the free InputValue is sent. Otherwise the ID
                    // itself goes as the value: for example, ID -1 with input 1.2 sends 1.2, while
                    // ID 3 sends 3.
                    if (((float)lpDataCntxt.Gm_LM.LDCSLoadConditionID).Equals(-1f))
                    {
                        updatedValue.Add((float)lpDataCntxt.Gm_LM.InputValue);
                    }
                    else
                    {
                        updatedValue.Add((float)lpDataCntxt.Gm_LM.LDCSLoadConditionID);
                    }

                    Csrs.Bll.RuleCalculations.BCLMUpdateMaterialProperties(MainViewModel.GetInstance().processMaster, analysisType, ref lpId, ref updatedValue, CommandType.UpdateGMParameter);

                    // The recalculated GM goes onto the pattern and onto each system-defined load
                    // case.
                    lpDataCntxt.Gm_LM.CalculatedValue.Value = updatedValue[0];

                    // Need to update GM for all LDs
                    for (int i = 0; i < selectedlds.Count; i++)
                    {
                        selectedlds[i].GM.Value = updatedValue[0];
                    }
                }


                // Calculate RF value when Kr-factors are changes.
                if (((FieldItem)(e.Field)).Name == "Kr_LM")
                {
                    // Same -1 rule as for Gm_LM: -1 sends InputValue, any other ID is sent as the
                    // value.
                    if (((float)lpDataCntxt.Kr_LM.LDCSLoadConditionID).Equals(-1f))
                    {
                        updatedValue.Add((float)lpDataCntxt.Kr_LM.InputValue);
                    }
                    else
                    {
                        updatedValue.Add((float)lpDataCntxt.Kr_LM.LDCSLoadConditionID);
                    }

                    Csrs.Bll.RuleCalculations.BCLMUpdateMaterialProperties(MainViewModel.GetInstance().processMaster, analysisType, ref lpId, ref updatedValue, CommandType.UpdateKrParameter);

                    lpDataCntxt.Kr_LM.CalculatedValue.Value = updatedValue[0];

                    // Need to update RF for all LDs                    
                    for (int i = 0; i < selectedlds.Count; i++)
                    {
                        selectedlds[i].KR.Value = updatedValue[0];
                    }
                }


                // Fix draught issue of load pattern                    
                if (((FieldItem)(e.Field)).Name == "draught_LM")
                {
                    // Inside this block, only copied system-defined patterns reach the draught
                    // update; user-defined ones skip it.
                    if (lpDataCntxt.LpSystemDefine)
                    {
                        List<float> outDraftFwd = new List<float>();
                        List<float> outDraftMidShip = new List<float>();
                        List<float> outDraftAft = new List<float>();

                        updatedValue.Add((float)lpDataCntxt.Draught_LM.InputValue);

                        // The forward, midship and aft draught outputs are filled by the call but
                        // are not used in this handler.
                        Csrs.Bll.RuleCalculations.BCLMUpdateMaterialProperties(MainViewModel.GetInstance().processMaster, analysisType, ref lpId, ref updatedValue, ref outDraftFwd, ref outDraftMidShip, ref outDraftAft);

                        // Checking to see if an error has occurred, if it has then return.                        
                        if (MainViewModel.GetInstance().processMaster.LDCSErrorCode != 0)
                        {
                            // The error code is cleared so that a later check does not see this
                            // failure. The early return also skips the cargo hold and ballast tank
                            // updates.
                            MainViewModel.GetInstance().processMaster.LDCSErrorCode = 0;
                            return;
                        }

                        // Need to update mean draft for all LDs
                        for (int i = 0; i < selectedlds.Count; i++)
                        {
                            // Load cases receive the user's input draught itself, not a value
                            // returned by the calculation.
                            selectedlds[i].Draught_LM.Value = (float)lpDataCntxt.Draught_LM.InputValue;
                        }
                    }
                }

                // Every field edited in this grid is expected to be an UnboundField; any other
                // field type throws here.
                UnboundField column = (UnboundField)e.Field;

                if (column.BindingPath != null && column.BindingPath.Path.Contains("LstCargoHolds"))
                {
                    // The placeholder is filled with a single-digit capture group, so only cargo
                    // hold indexes 0 through 9 can match.
                    string pattern = string.Format(MASSCONTENT_BINDING_PATH_FORMAT, @"(\d)");
                    // To correct the regex pattern format
                    pattern = pattern.Replace("[", @"\[").Replace("]", @"\]");

                    // Regex.Match is not anchored, so the index pattern may appear anywhere in the
                    // binding path.
                    Match m = Regex.Match(column.BindingPath.Path, pattern);

                    if (m.Success)
                    {
                        int cargoIndex = Int32.Parse(m.Groups[1].Value);

                        // ElementAt throws if the captured index is past the end of LstCargoHolds.
                        LDCSCargoHolds cargoHold = lpDataCntxt.LstCargoHolds.ElementAt(cargoIndex);
                        var updatedTankInfo = this.ConstructTankInfo(cargoHold);
                        var lpId1 = lpDataCntxt.LpId;
                        Csrs.Bll.RuleCalculations.BCLMUpdateMaterialPropertiesForTank(MainViewModel.GetInstance().processMaster, analysisType, lpId1, updatedTankInfo);
                    }

                }

            }

            // Copied system-defined patterns can pass through both this block and the one above
            // for the same edit.
            if (lpDataCntxt.LpSystemDefine && lpDataCntxt.IsCopiedFromSystemDefine)
            {
                UnboundField column = (UnboundField)e.Field;
                if (column.BindingPath != null && column.BindingPath.Path.Contains("LstBallastTanks"))
                {
                    // Only the first ballast tank flagged dirty is sent; if none is flagged,
                    // nothing is recalculated. The flag is not cleared here.
                    Csrs.DataModelEntities.Model.LDCSBallastTanks selectedBallastTank = lpDataCntxt.LstBallastTanks.Where(x => x.TankContentIsDirtyForBC == true).FirstOrDefault();

                    if (selectedBallastTank != null)
                    {
                        Csrs.Bll.RuleCalculations.BCLMUpdateMaterialPropertiesForTank(MainViewModel.GetInstance().processMaster, analysisType, lpDataCntxt.LpId, selectedBallastTank.tankInfo, selectedBallastTank.SelectedStatus);
                    }
                }
            }
        }

        private TankInfo ConstructTankInfo(LDCSCargoHolds cargoHold)
        {
            var tankInfo = new TankInfo();
            tankInfo.tankId = cargoHold.TankID;
            tankInfo.tankName = cargoHold.TankName;


            // The two special density strings are compared exactly and case-sensitively. For
            // example, "(MHD+0.1*MH)f" gives content "MHD+0.1*MH" with FULL status.
            if (cargoHold.TankDensity == "(MHD+0.1*MH)p")
            {
                tankInfo.tankContent = "MHD+0.1*MH";
                tankInfo.loadStatus = LOADSTATUS.EMPTY;
            }
            else if (cargoHold.TankDensity == "(MHD+0.1*MH)f")
            {
                tankInfo.tankContent = "MHD+0.1*MH";
                tankInfo.loadStatus = LOADSTATUS.FULL;
            }
            else
            {
                // For any other density, the string is passed through unchanged and loadStatus
                // keeps the default of a new TankInfo.
                tankInfo.tankContent = cargoHold.TankDensity;
            }

            tankInfo.tankDesign = "Cargo";

            return tankInfo;
        }

    }
}
