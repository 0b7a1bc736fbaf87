/*
 * Handles the boundary-condition commands for the fore and aft constraints: applying them, showing
 * them, resetting them to defaults, and sending them to the rule engine. Apply is enabled by one
 * end's node ID and frame number, chosen by CheckIsNonTankerNonBarge. Before it starts, it checks
 * ValidationManager for errors that mention either end's values. Reset restores the default webs,
 * clears the modified flags and the fix-file state, then re-evaluates both column sets.
 * CallRuleEngineBoundatryCondition sends the data to ManagedGlobalConstrain in a fixed order:
 * shared memory name, frame numbers, maximum IDs, constraint data, then Execute. It stops at the
 * first non-zero status.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.Interfaces;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.FEModelModule.ViewModel;
using Csrs.Interfaces;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static Csrs.Common.Constants.CommonConstants;
using System.Collections.ObjectModel;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.BasicDataModule;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class BoundaryConditionsViewModel : BaseViewModel
    {
        private bool ApplyConstraintsCommand_CanExecute(object arg)
        {
            // Only one end is checked: the fore constraint when CheckIsNonTankerNonBarge is true,
            // otherwise the aft one. Both NodeId and FrameNumber must be above zero, so a fore
            // node ID of 0 disables the command even when the frame number is valid.
            return (CheckIsNonTankerNonBarge()
                    && BoundaryConditionsDataModel.ForeConstraints.NodeId.Value != null
                    && BoundaryConditionsDataModel.ForeConstraints.NodeId.Value > 0
                    && BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Value > 0)
                || (!CheckIsNonTankerNonBarge()
                    && BoundaryConditionsDataModel.AftConstraints.NodeId.Value != null
                    && BoundaryConditionsDataModel.AftConstraints.NodeId.Value > 0
                    && BoundaryConditionsDataModel.AftConstraints.FrameNumber.Value > 0);
        }

        private void ApplyConstraintsCommand_Execute(object obj)
        {
            List<BoundaryConstraints> objConstraints = new List<BoundaryConstraints>();
            objConstraints.Add(BoundaryConditionsDataModel.AftConstraints);
            objConstraints.Add(BoundaryConditionsDataModel.ForeConstraints);

            var hasErrors = false;

            // Aft is scanned before fore. hasErrors is overwritten on each pass, but the break
            // keeps the first true result.
            foreach (var boundaryConstraint in objConstraints)
            {
                var frmNumber = boundaryConstraint.FrameNumber.ToString();
                var nodeId = boundaryConstraint.NodeId.ToString();
                var neutralAxis = boundaryConstraint.NeutralAxisHeight.ToString();
                // A match is plain substring containment of each value's ToString text in any
                // error message in the list.
                hasErrors = ValidationManager.ErrorList.Any(x => x.ErrorMessage.Contains(frmNumber) || x.ErrorMessage.Contains(nodeId) || x.ErrorMessage.Contains(neutralAxis));

                if (hasErrors)
                {
                    break;
                }
            }

            if (!hasErrors)
            {
                // The in-progress flag is raised before BeginApplyConstraints is called, and the
                // busy message is shown after that call returns.
                m_IsApplyInProgress = true;
                
                BeginApplyConstraints();
                
                SetProgress(ApplyConstraintBusyMessage);
            }
            else
            {
                // This warning is reached when any error message contains one of the frame, node
                // or neutral-axis texts of either end.
                m_dialogService.ShowMessage("Boundary Conditions", "Please fix the validation errors before applying boundary constraints.",
                            MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private bool ShowConstraints_CanExecute(object arg)
        {
            bool vwnHasDefaultID = CheckDefaultValueForWeb(BoundaryConditionsDataModel.ForeConstraints);
            bool afhHasDefaultID = CheckDefaultValueForWeb(BoundaryConditionsDataModel.AftConstraints);

            // Show is enabled only when CheckDefaultValueForWeb reports a default value for
            // neither the fore nor the aft constraint.
            return !vwnHasDefaultID && !afhHasDefaultID;
        }

        private bool IsDirtyState(BoundaryConstraints constraints)
        {
            // A constraint counts as dirty if it has never been calculated (CalculatedState is
            // null) or if its calculated state no longer matches its current state.
            return constraints.CalculatedState == null || !constraints.CalculatedState.Same(constraints.CurrentState);
        }

        private void ShowConstraintsCommand_Execute(object obj)
        {
            // Showing the constraints does nothing beyond updating the status the same way as when
            // leaving this view.
            UpdateStatusOnLeavingUUT();
        }
        private void ResetCommand_Execute(object args)
        {
            var result = m_dialogService.ShowMessage("Boundary Conditions", "All the Values will be Reset to Default and previously generared .FIX file will become invalid. So please apply constraints again. Do you wish to continue?",
                                                         MessageBoxButton.YesNo,
                                                         MessageBoxImage.Warning);

            // Any answer other than Yes leaves every value untouched.
            if (result == MessageBoxResult.Yes)
            {
                UpdateSelectedWebNFrame();
                UpdateWebNFrameCollection();
                ResetWebId(BoundaryConditionsModel);
                // WebFrameChange runs here and again at the end, once the fix file has been reset
                // and both columns re-evaluated.
                WebFrameChange();
                // The modified flags on both ends are cleared before the fix-file reset and the
                // column re-evaluation.
                BoundaryConditionsDataModel.ForeConstraints.IsBCTabModified = false;
                BoundaryConditionsDataModel.AftConstraints.IsBCTabModified = false;
                ResetBoundaryConstrainstsModelFixFile();
                ReEvaluateVWNColumnContent(BoundaryConditionsDataModel.ForeConstraints);
                ReEvaluateAFHColumnContent(BoundaryConditionsDataModel.AftConstraints);
                WebFrameChange();
            }
        }

        private bool ResetCommand_CanExecute(object args)
        {
            // Reset stays disabled until both default web constraint sets exist.
            if (DefaultFrontWebConstraints == null || DefaultAftWebConstraints == null)
            {
                return false;
            }
            var vwnResetStatus = BoundaryConditionsDataModel.ForeConstraints.CurrentState.Same(DefaultFrontWebConstraints);
            var afhResetStatus = BoundaryConditionsDataModel.AftConstraints.CurrentState.Same(DefaultAftWebConstraints);

            // Reset is enabled unless both ends equal their defaults. For example, if fore matches
            // its default but aft does not, Reset is enabled.
            return !(vwnResetStatus && afhResetStatus);
        }

        private void ResetAllControlsFocus()
        {
            // Passing false clears focus from the warning icons and frame grids of both the VWN
            // and AFH columns.
            ResetVWNWarningIconFocus(false);
            ResetAFHWarningIconFocus(false);
            SetFocusOnVWNFramegrid(false);
            SetFocusOnAFHFramegrid(false);
        }

        /// <summary>
        /// This method evalutes if current ship model is the forebody and marks it as forward most
        /// </summary>
        private void DetermineIsForeMost()
        {
            var model = CaseData.GetCaseData.FEDataModel;

            // Only a FOREMOST model sets the flag; for any other model type this method leaves the
            // flag as it was.
            if (model.FEModelType.Value == Csrs.Common.CommonEntities.Enumeration.ModelType.FOREMOST)
            {
                SetIsFwdmost(true);
            }
        }

        /// <summary>
        /// Gets the double bottom height from the application calculations
        /// </summary>
        private void GetDoubleBottomHeight()
        {
            // The height comes from the principal particulars model and is pushed straight to the
            // UI.
            SetDoubleBottomHeightInUI(Root.PrincipleParticularsModel.DoubleBottomHeight);
        }

        private void SetProgress(string progressMessage)
        {
           
            // The progress bar is looked up by the name "Progressbar" on every call; StopProgress
            // does its own separate lookup.
            IProgressbar progressbar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            progressbar.SetProgressForPatran(progressMessage);
        }

        private void StopProgress()
        {
            IProgressbar progressbar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            progressbar.CloseProgressForPatran();
        }

        /// <summary>
        /// This method calls the rule engine for applying boundary constraints
        /// </summary>
        /// <param name="LstBoundaryConstrains">Selected Boundary Constrains</param>
        private void CallRuleEngineBoundatryCondition(ObservableCollection<BoundaryConstraints> LstBoundaryConstrains)
        {
            ManagedGlobalConstrain globalConstrainCommand;

            try
            {
                // With a deck item count of zero, an informational message is shown and no
                // rule-engine command is created.
                if (DeckItemList == 0)
                {
                    var messageToDisplay = CsrsFrameworkHelper.GetErrorMessage("GCL2315");
                    m_dialogService.ShowMessage("Boundary Conditions", messageToDisplay, MessageBoxButton.OK, MessageBoxImage.Information);

                    return;
                }
                globalConstrainCommand = new ManagedGlobalConstrain();

                globalConstrainCommand.SharedMemoryName(UserId, SharedMemoryName);

                // The argument order is fore frame, aft frame, aft neutral-axis height, then fore
                // neutral-axis height.
                globalConstrainCommand.FrameNumbers(BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Value, BoundaryConditionsDataModel.AftConstraints.FrameNumber.Value, BoundaryConditionsDataModel.AftConstraints.NeutralAxisHeight.Value, BoundaryConditionsDataModel.ForeConstraints.NeutralAxisHeight.Value);

                // A non-zero return means failure: the engine's own message is shown, the command
                // is disposed, and no later step runs.
                if (globalConstrainCommand.MaxIDs(RuleEngineDataPath, DeckItemList, DeckWeb) != 0)
                {
                    globalConstrainCommand.DisplayMessage();
                    globalConstrainCommand.Dispose();
                    return;
                }

                if (globalConstrainCommand.GlobalConstrainData(LstBoundaryConstrains) != 0)
                {
                    globalConstrainCommand.DisplayMessage();
                    globalConstrainCommand.Dispose();
                    return;
                }

                else
                {
                    // After a zero return, the proxy constraints are updated, the invalid-fix-file
                    // error is removed and a confirmation message is shown.
                    if (globalConstrainCommand.Execute() == 0)
                    {
                        UpdateProxyBoundaryConstraints();

                        ValidationManager.RemoveError("BoundaryConditionsModel_InvalidFixFile");
                        string mesageToDisplay = CsrsFrameworkHelper.GetErrorMessage("GBC0007");


                        m_dialogService.ShowMessage("Boundary Conditions", mesageToDisplay, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        globalConstrainCommand.DisplayMessage();
                    }

                    // Dispose runs here whether Execute succeeded or failed.
                    globalConstrainCommand.Dispose();
                }
            }
            catch (Exception)
            {
                // Any exception during the sequence is only logged, as a high-priority error; the
                // user sees no dialog.
                CsrsFrameworkHelper.Log(CsrsFrameworkHelper.GetErrorMessage("GBC0100"), EnumCategory.Error, EnumPriority.High);
            }
        }
    }
}
