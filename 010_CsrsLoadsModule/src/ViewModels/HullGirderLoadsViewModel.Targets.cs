/*
 * Builds balancing target data points for hull girder load cases from rule engine results.
 * AddTargets walks m_ReHGTs and matches each entry to a load case in TargetsDataCollection,
 * searching static cases first and then dynamic ones. It then takes the matching entry from
 * m_BlancingDTOs and appends five Balance targets per qualifying area to that case's Targets.
 * Those three sources must be filled before the call. Any exception stops all remaining work,
 * shows an error dialog and is logged.
 */
using System;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Constants;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Unity;
using Csrs.LoadsModule.Views;
using Microsoft.Practices.Prism.Events;
using System.ComponentModel;
using System.Windows;
using System.Runtime.CompilerServices;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Prism.Commands;
using Infragistics.Windows.DataPresenter.Events;
using Csrs.Modeler;
using Infragistics.Windows.Editors;
using System.Windows.Input;
using Microsoft.Practices.Prism.Regions;
using Infragistics.Calculations;
using Point = System.Windows.Point;
using System.Windows.Controls;
using Csrs.Interfaces;
using System.Linq.Expressions;
using Csrs.CustomControls;
using System.Windows.Media.Effects;
using Csrs.LDCSDataAccessWrapper;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// View model for Hull Girder Bending and Shear View
    /// </summary>
    public partial class HullGirderLoadsViewModel : BaseViewModel
    {
        /// <summary>
        /// Targets are appended to each load case's existing Targets and never replaced, so a
        /// second call adds a second set of identical points.
        /// </summary>
        private void AddTargets()
        {
            // Set only in the catch block, so the success message is logged only when every entry
            // was processed without an exception.
            bool bIsExceptionError = false;
            m_logger.Log("Adding Targets in HullGirderLoadsViewModel started", Category.Debug, Priority.Medium);
            
            try
            {

                // A null or empty m_ReHGTs adds nothing; only the start and success log lines are
                // written.
                if (m_ReHGTs != null && m_ReHGTs.Any()) {
                    foreach (RuleEngineHGT reHGT in m_ReHGTs) {
                        SelectableLoadCase lDirtyCase = null;

                        if (TargetsDataCollection.StaticLoadCases != null && TargetsDataCollection.StaticLoadCases.Count > 0)
                        {
                            // SingleOrDefault throws if two static cases share a LoadCaseId. The
                            // catch below then abandons every remaining entry, while targets
                            // already added for earlier entries stay in place.
                            lDirtyCase = TargetsDataCollection.StaticLoadCases.SingleOrDefault(x => x.LoadCaseId == reHGT.LoadCaseId);
                        }
                        // Dynamic cases are searched only when no static case matched, so a static
                        // case wins if both lists hold the same LoadCaseId.
                        if (lDirtyCase == null && TargetsDataCollection.DynamicLoadCases != null && TargetsDataCollection.DynamicLoadCases.Count > 0)
                        {
                            lDirtyCase = TargetsDataCollection.DynamicLoadCases.SingleOrDefault(x => x.LoadCaseId == reHGT.LoadCaseId);

                        }
                        // An HGT entry with no matching load case in either list is skipped
                        // without any message.
                        if (lDirtyCase != null)
                        {
                            // Single throws when there is no balancing DTO for the load case or
                            // there is more than one. Either way the whole method goes to the
                            // catch block.
                            BalancingDTO balancingDTO = m_BlancingDTOs.Single(x => x.LoadCaseId == reHGT.LoadCaseId);
                            // DirtyCases and DirtyCaseValues are read with the same index, so
                            // DirtyCaseValues needs at least as many entries as DirtyCases.
                            for (int i = 0; i < balancingDTO.DirtyCases.Count; i++)
                            {
                                // Targets are created only for areas whose value is zero or
                                // negative. An area with value 0.5 is skipped, and one with 0.0 or
                                // -1.2 gets all five points.
                                if (balancingDTO.DirtyCaseValues[i] > 0.0)
                                {
                                    continue;
                                }
                                DataPoint bmShear = new DataPoint();
                                bmShear.LoadCaseId = balancingDTO.LoadCaseId;
                                // AreaIndex holds the area stored in DirtyCases, while the loop
                                // position i is what keys the position lookups further down.
                                bmShear.AreaIndex = balancingDTO.DirtyCases[i];
                                bmShear.TargetValue = reHGT.BMShear.Value;
                                bmShear.ValueType = ComponentValueType.Balance;
                                bmShear.Component = ComponentNames.BMTotalMidship;
                                bmShear.Unit = UnitTypes.Dimensionless;
                                // Only this first point sets IsBalancing; the other four keep the
                                // DataPoint default.
                                bmShear.IsBalancing = true;
                                // lDirtyCase was checked for null above, so these conditionals
                                // always copy its FileName and IHCode.
                                bmShear.FileName = lDirtyCase == null ? string.Empty : lDirtyCase.FileName;
                                bmShear.IHCode = lDirtyCase == null ? string.Empty : lDirtyCase.IHCode;
                                lDirtyCase.Targets.Add(bmShear);

                                bmShear = new DataPoint();
                                bmShear.LoadCaseId = balancingDTO.LoadCaseId;
                                bmShear.AreaIndex = balancingDTO.DirtyCases[i];
                                bmShear.TargetValue = reHGT.BMShearMaxPositive.Value;
                                bmShear.ValueType = ComponentValueType.Balance;
                                bmShear.Component = ComponentNames.BMMaxMomentMidship;
                                bmShear.Unit = UnitTypes.Moment;
                                bmShear.FileName = lDirtyCase == null ? string.Empty : lDirtyCase.FileName;
                                bmShear.IHCode = lDirtyCase == null ? string.Empty : lDirtyCase.IHCode;
                                lDirtyCase.Targets.Add(bmShear);

                                bmShear = new DataPoint();
                                bmShear.LoadCaseId = balancingDTO.LoadCaseId;
                                bmShear.AreaIndex = balancingDTO.DirtyCases[i];
                                bmShear.TargetValue = reHGT.BMShearMaxNegative.Value;
                                bmShear.ValueType = ComponentValueType.Balance;
                                bmShear.Component = ComponentNames.BMMaxSaggingMidship;
                                bmShear.Unit = UnitTypes.Moment;
                                bmShear.FileName = lDirtyCase == null ? string.Empty : lDirtyCase.FileName;
                                bmShear.IHCode = lDirtyCase == null ? string.Empty : lDirtyCase.IHCode;
                                lDirtyCase.Targets.Add(bmShear);

                                bmShear = new DataPoint();
                                bmShear.LoadCaseId = balancingDTO.LoadCaseId;
                                bmShear.AreaIndex = balancingDTO.DirtyCases[i];
                                bmShear.FileName = lDirtyCase == null ? string.Empty : lDirtyCase.FileName;
                                bmShear.IHCode = lDirtyCase == null ? string.Empty : lDirtyCase.IHCode;
                                // With IsPandSTheSame a single mid value is used for every area.
                                // Otherwise the target is the average of the BMShearPosition
                                // entries keyed i and i+1, so 2.0 and 3.0 give 2.5. The last area
                                // has no right neighbour and uses its own entry alone. First
                                // throws if a needed key is absent.
                                if (reHGT.IsPandSTheSame) {
                                     bmShear.TargetValue = reHGT.BMShearPositionMid.Value;
                                } else if(i < balancingDTO.DirtyCases.Count-1) {
                                    double lwc = reHGT.BMShearPosition.First(x => x.Key == i).Value;
                                    double rwc = reHGT.BMShearPosition.First(x => x.Key == i + 1).Value;
                                    bmShear.TargetValue = (lwc + rwc) / 2.0;
                                } else {
                                    bmShear.TargetValue = reHGT.BMShearPosition.First(x => x.Key == i).Value;
                                }
                                bmShear.ValueType = ComponentValueType.Balance;
                                bmShear.Unit = UnitTypes.Dimensionless;
                                bmShear.Component = ComponentNames.BMShearPositionMidship;
                                lDirtyCase.Targets.Add(bmShear);

                                // HSMaxVerticalPosition
                                bmShear = new DataPoint();
                                bmShear.LoadCaseId = balancingDTO.LoadCaseId;
                                bmShear.AreaIndex = balancingDTO.DirtyCases[i];
                                bmShear.FileName = lDirtyCase == null ? string.Empty : lDirtyCase.FileName;
                                bmShear.IHCode = lDirtyCase == null ? string.Empty : lDirtyCase.IHCode;
                                if (reHGT.IsPandSTheSame) {
                                    bmShear.TargetValue = reHGT.HSMaxVerticalPositionMid.Value;
                                } else if(i < balancingDTO.DirtyCases.Count-1) {
                                    double lwc = reHGT.HSMaxVerticalPosition.First(x => x.Key == i).Value;
                                    double rwc = reHGT.HSMaxVerticalPosition.First(x => x.Key == i + 1).Value;
                                    bmShear.TargetValue = (lwc + rwc) / 2.0;
                                } else {
                                    bmShear.TargetValue = reHGT.HSMaxVerticalPosition.First(x => x.Key == i).Value;
                                }
                                bmShear.ValueType = ComponentValueType.Balance;
                                bmShear.Unit = UnitTypes.Dimensionless;
                                bmShear.Component = ComponentNames.HSMaxVerticalPositionMidship;
                                lDirtyCase.Targets.Add(bmShear);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The dialog text comes from the configured message for key GHL0007. The exception
                // message is logged but not shown to the user.
                m_dialogService.CSRSMessageBox("Error", MessagesConfig.GetInfoMessageContent("GHL0007"), System.Windows.MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                m_logger.Log("Adding Targets in HullGirderLoadsViewModel error:" + ex.Message, Category.Debug, Priority.Medium);
                bIsExceptionError = true;
            }

            // After a failure only the error line is logged, so a missing success line marks a run
            // that stopped early.
            if (!bIsExceptionError)
            {
                m_logger.Log("Adding Targets in HullGirderLoadsViewModel finished successfully", Category.Debug, Priority.Medium);
            }
        }
    }
}
