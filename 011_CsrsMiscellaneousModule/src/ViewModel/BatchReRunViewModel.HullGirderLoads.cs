/*
 * Resets and recalculates the hull girder targets and load items of the active assessment during a
 * batch re-run. Records are matched to the assessment by the AsmtItemKey of its AssessmentItem.
 * ClearActiveHullGirderTargets empties the bound targets on the UI thread, drops the matching
 * cached targets, reloads the targets and deactivates the matching load item. Adjust makes sure a
 * load item exists, builds rule-engine targets for models that are not FE models, then runs
 * balancing followed by distribution, treating a result of 0 as success and logging failures on
 * the dispatcher. MasterResetHullTarget puts every target back to its original values, and
 * ValidateTank and NegativeCheck test tank reference dimensions.
 */
using System;
using System.Data;
using System.Runtime;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Timers;

using Infragistics.Windows.DockManager;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Infragistics.Windows.OutlookBar;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Menus;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Documents.Excel;

using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Win32;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.StructuralObjects;
using Csrs.CustomControls;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using ModelType = Csrs.Common.CommonEntities.ModelType;
using Csrs.LoadsModule;
using Csrs.MiscellaneousModule.Views;
using Csrs.Interfaces;
using Csrs.StrengthAssessmentModule;
using Csrs.StrengthAssessmentModule.ViewModel;
using TORNENO.RuleEngineWrapper;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.MiscellaneousModule.ViewModel;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.StrengthAssessmentModule.ViewModel;
using System.Windows.Threading;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {
        #region - Private Methods -

        /// <summary>
        /// Method to clear active hull girder targets
        /// </summary>
        private void ClearActiveHullGirderTargets()
        {
            // The dispatcher is only invoked when there is something to clear; Invoke is
            // synchronous, so the collection is empty before the cache removal below runs.
            if (ActiveHullGirderTargets != null && ActiveHullGirderTargets.Any())
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ActiveHullGirderTargets.Clear();
                });
            }

            // Only cached targets whose assessment item key matches the active assessment are
            // removed; targets of other assessments stay in the cache.
            GlobalCacheManager.GetHullGirderCache().ActiveHullGirderTargets
                .Remove(x => x.AssessmentItem.AsmtItemKey == AssessGlobal.GetActiveAssessment().AssessmentItem.AsmtItemKey);

            // The property is re-read from the cache so it reflects the state after the removal
            // above.
            this.ActiveHullGirderTargets = GlobalCacheManager.GetActiveHullGirderTargets();

            // Remove active load item for HG
            var activeHullGirderLoadItem = GlobalCacheManager.GetLoadsCache().HullGirderLoadItems
                .Where(item => item.AssessmentItem.AsmtItemKey == AssessGlobal.GetActiveAssessment().AssessmentItem.AsmtItemKey).FirstOrDefault();
            // FirstOrDefault gives null when no load item matches, and then nothing is changed; a
            // match stays in the cache and is only flagged inactive.
            if (activeHullGirderLoadItem != null)
            {
                activeHullGirderLoadItem.IsActive = false;
            }
        }

        /// <summary>
        /// Master reset Hullgirder Target
        /// </summary>
        private void MasterResetHullTarget()
        {
            // The targets are walked in three passes: target source and target values here, limits
            // and adjustment choices in the second, shear and location settings in the third.
            foreach (var hullTarget in ActiveHullGirderTargets)
            {
                hullTarget.ResetTargetSource();
                // This call sits inside the loop, so it runs once per target and not at all when
                // there are no targets.
                this.SetValuesForReset("AdjustmentBM");

                // A CSRS-model target holds one BM and one shear value; other targets restore the
                // BM of each entry in BendingMoments, and their shear is not reset in this pass.
                if (hullTarget.IsCSRSModel)
                {
                    hullTarget.TargetBM.Value = hullTarget.OriginalTargetBM.Value;
                    hullTarget.IsTargetBMModified = false;
                    hullTarget.TargetShear.Value = hullTarget.OriginalTargetShear.Value;
                    hullTarget.IsTargetShearModified = false;
                }
                else
                {
                    foreach (var bendingMoment in hullTarget.BendingMoments)
                    {
                        bendingMoment.IsTargetBMModified = false;
                        bendingMoment.TargetBM.Value = bendingMoment.OriginalTargetBM.Value;
                    }
                }
            }

            foreach (var hullTarget in ActiveHullGirderTargets)
            {
                // IsResetting is true while the originals are copied back and RefreshLimits runs,
                // and is set back to false before the next target.
                hullTarget.IsResetting = true;
                hullTarget.MinLimitBM.Value = hullTarget.OriginalMinLimitBM.Value;
                hullTarget.MaxLimitBM.Value = hullTarget.OriginalMaxLimitBM.Value;
                hullTarget.AdjSensitivity.SelectedItem = hullTarget.OriginalAdjSensitivity.SelectedItem;
                hullTarget.AdjustmentMethod.SelectedItem = hullTarget.OriginalAdjustmentMethod.SelectedItem;
                hullTarget.AdjPoint.SelectedItem = hullTarget.OriginalAdjPoint.SelectedItem;
                hullTarget.IsMinLimitBMModified = false;
                hullTarget.IsMaxLimitBMModified = false;
                hullTarget.IsAdjSensitivityModified = false;
                hullTarget.IsAdjustmentMethodModified = false;
                hullTarget.IsAdjPointModified = false;
                hullTarget.IsDefaultSettings = true;
                hullTarget.RefreshLimits();
                hullTarget.IsResetting = false;
            }

            foreach (var hullTarget in ActiveHullGirderTargets)
            {
                hullTarget.TargetLocation.Location = hullTarget.OriginalTargetLocation.Location;
                hullTarget.ShearAdjSensitivity.SelectedItem = hullTarget.OriginalShearAdjSensitivity.SelectedItem;
                hullTarget.MinLimitShear.Value = hullTarget.OriginalMinLimitShear.Value;
                hullTarget.IsTargetLocationModified = false;
                hullTarget.IsShearAdjSensitivityModified = false;
                hullTarget.IsMinLimitShearModified = false;
            }
        }

        /// <summary>
        /// Validate tank dimension to make sure it is inside the hull length
        /// </summary>
        /// <param name="item"></param>
        /// <returns> true - if valid else false </returns>
        private bool ValidateTank(TDReferenceGridEntity item)
        {
            // Fore station, reference and aft station must all have values; a missing one fails
            // validation even when the range and sign checks pass.
            var isDimRef = (item.ForeStation.Value != null) && (item.DERef.Value != null) && (item.AftStation.Value != null);
            var isValid = true;
            var isValidFs = true;

            // Check if ref dim is between min and max limit, fail if not
            if (item.AftStation.Value < AssessGlobal.GetActiveAssessment().CSRSModelMinLength.Value ||
                item.ForeStation.Value > AssessGlobal.GetActiveAssessment().CSRSModelMaxLength.Value)
            {
                // The tank fails when its aft station lies below the model's minimum length or its
                // fore station beyond the maximum; for example, with limits 0 and 250, an aft
                // station of -5 fails.
                isValid = false;
            }

            // A negative reference value fails; a null one passes here but has already failed the
            // presence check.
            isValidFs = this.NegativeCheck(item.DERef.Value);

            // The tank is valid only when presence, range and sign checks all hold.
            return isDimRef && isValid && isValidFs;
        }
        #endregion
        #region - Action Methods -

        #region - View Delegate Commands -



        /// <summary>
        /// Negative check for given argument
        /// </summary>
        /// <param name="arg">Accepts object</param>
        /// <returns></returns>
        private bool NegativeCheck(object arg)
        {
            if (arg != null && !string.IsNullOrEmpty(arg.ToString()) && (Convert.ToDouble(arg) < 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Call Hull girder Load Calculation
        /// </summary>
        private void HulgriderLoadCalculation()
        {
            // Any exception from the calculation is written to the log as a high-priority error
            // and is not rethrown.
            try
            {
                CalculateHullGirderLoads();
            }
            catch (Exception ex)
            {
                GlobalCacheManager.AddToLog("Error : " + "Batch Re-run Hulgrider Load Calculation " + ex.Message, EnumCategory.Error, EnumPriority.High);
            }
        }

        /// <summary>
        /// Adjust - CSRS based rules
        /// </summary>
        private void Adjust()
        {
            // A load item for the active assessment must exist before the adjustment runs.
            this.InitializeActiveHullGirderLoadItem();

            // Set the HGTs for RE
            if (AssessGlobal.GetActiveAssessment().FacilityInformation.ModelType != ModelType.FEModel)
            {
                // For FE models m_ReHGTs is not rebuilt here and keeps whatever it last held.
                this.SetReHGTs();
            }

            int result;

            // Instantiate the managed balancing DLL
            var mb = new ManagedBalancing();
            // Balancing receives the rule-engine target list; its result is read as an int, where
            // 0 means the loads were adjusted.
            mb.setAdjInfo(m_ReHGTs);

            result = (int)mb.Execute();

            // If we successfully adjusted the loads
            if (result == 0)
            {
                // Instantiate the managed distribution DLL
                var md = new ManagedDistrib();
                // Distribution only runs after balancing returned 0.
                result = (int)md.Execute();

                // Since we are batch re-running all HG assessments at this particular STG/PLC levels, we need to recalculate any SFBM that has been over or understrength
                if (result == 0)
                {
                    // On success the SFBM summary is refreshed on the UI thread.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // Refresh the SFBM summary here
                        this.UpdateHullAdjustmentResult();
                    });
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        FEAError error = new FEAError(result, FEAError.FEATypes.AdjustmentFEA);
                        error.WriteLog();
                    });
                }

                // The distribution object is disposed whether or not distribution succeeded.
                md.Dispose();

                // IsDirtyNoSave is cleared on every flagged cached target after either
                // distribution outcome, but only on the path where balancing succeeded.
                foreach (var hg in GlobalCacheManager.GetActiveHullGirderTargets().HullGirderTargets.Where(hg => hg.IsDirtyNoSave))
                {
                    hg.IsDirtyNoSave = false;
                }
            }
            else
            {
                // Balancing failed, so distribution is skipped and the error is handled on the UI
                // thread.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    FEAError error = new FEAError(result, FEAError.FEATypes.AdjustmentFEA);
                    bool isLogged = error.WriteLog();
                    if (isLogged)
                    {
                        // When the error was logged and weight verification is on, AutoCalc runs
                        // and the return leaves the lambda, so no generic message is written.
                        if (AssessGlobal.IsWeightCDSLVerification == true)
                        {
                            this.AutoCalc();
                            return;

                        }
                        else
                        {
                            // Forcing the flag to false sends a logged error without weight
                            // verification to the generic message below, so it is written in every
                            // case except the AutoCalc one.
                            isLogged = false;
                        }
                    }

                    if (!isLogged)
                    {
                        ErrorMessage errorMessage = new ErrorMessage(ErrorMessage.Error.GenericErrorProcessingRequest);
                        errorMessage.WriteLog();
                    }
                });
            }

            // The balancing object is disposed at the end of both the success and failure paths.
            mb.Dispose();
        }

        /// <summary>
        /// Update Hullgrider Target for new ActiveHullGirderLoaedItem 
        /// </summary>
        private void InitializeActiveHullGirderLoadItem()
        {
            // An existing load item for the assessment is reused; otherwise a new one is created,
            // keyed to the assessment and added to the cache, so later lookups find it.
            this.ActiveHullGirderLoadItem = GlobalCacheManager.GetLoadsCache().HullGirderLoadItems
                .Where(item => item.AssessmentItem.AsmtItemKey == AssessGlobal.GetActiveAssessment().AssessmentItem.AsmtItemKey).FirstOrDefault();
            if (this.ActiveHullGirderLoadItem == null)
            {
                this.ActiveHullGirderLoadItem = LoadingConditionFactory.CreateLoadingConditionItem();
                this.ActiveHullGirderLoadItem.AssessmentItem.AsmtItemKey = AssessGlobal.GetActiveAssessment().AssessmentItem.AsmtItemKey;
                GlobalCacheManager.GetLoadsCache().HullGirderLoadItems.Add(this.ActiveHullGirderLoadItem);
            }
        }


        /// <summary>
        /// Set ReHGTs
        /// </summary>
        private void SetReHGTs()
        {
            // With no targets, m_ReHGTs is left unchanged rather than set to an empty list.
            List<RuleEngineHGT> hgts = new List<RuleEngineHGT>();
            ActiveHullGirderTargets targets = GlobalCacheManager.GetActiveHullGirderTargets();
            if (targets != null && targets.HullGirderTargets.Count > 0)
            {
                foreach (HullGirderTarget t in targets.HullGirderTargets)
                {
                    // Each target adds one rule-engine entry, in the order of the cached targets.
                    hgts.Add(t.CreateRuleEngineHGT());
                }

                m_ReHGTs = hgts;
            }
        }

        /// <summary>
        /// Acquire adjusted loads data
        /// </summary>
        private void AcquireAdjustedLoadsData()
        {
            // Adjusted load data is obtained only through FetchAndLoadLoadouts.
            this.FetchAndLoadLoadouts();
        }

        #endregion

        #endregion
    }
}
