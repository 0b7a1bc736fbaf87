using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.Interfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using TORNENO.RuleEngineWrapper.DAC;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Microsoft.Practices.Unity;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// ViewModel of Module FatigueAssessment.
    /// </summary>
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// AcceptElements
        /// </summary>
        private void AcceptElements()
        {
            // Supplies the element-type lookup and the element-list write. It is used only in the
            // FreeEdge branch.
            DataAccess wrapperObj = new DataAccess();

            if (this.SelectedMap.HotType.Value == "FreeEdge")
            {
                List<int> elems = new List<int>();

                // Element ids, map links and the list are set up only when at least one element
                // has an input value. Otherwise elems stays empty, and an empty list is still
                // written under "19".
                if (this.SelectedMap.FatigueElements.Any(p => p.Element.InputValue.HasValue))
                {
                    int i = 0;
                    foreach (FatigueElement elem in this.SelectedMap.FatigueElements)
                    {
                        var eleno = elem.Element.Value;
                        elem.Id = i;
                        // Links each element back to the selected map before the status refresh
                        // below reads it.
                        elem.Map = this.SelectedMap;

                        // Only elements whose type lookup returns 1 go into the written list.
                        if (wrapperObj.elemType(eleno) == 1)
                        {
                            elems.Add(eleno);
                        }
                    }
                    SetFatigueMapDamageItemInputStatus();
                    SetFatigueMapDamageItemSummaryCalcStatus();

                    // Compares by string form. A value whose text differs from the default is
                    // marked Warning, and one equal to it is marked Optional.
                    if (this.SelectedMap.BrittleCrackSizeAssessment.Value.ToString() != this.DefaultBrittleCrackSize)
                    {
                        this.SelectedMap.BrittleCrackSizeAssessment.InputType = EnumInputType.Warning;
                    }
                    else
                    {
                        this.SelectedMap.BrittleCrackSizeAssessment.InputType = EnumInputType.Optional;
                    }

                    if (this.SelectedMap.KmNotchedBar.Value.ToString() != this.DefaultKmNotchedBar)
                    {
                        this.SelectedMap.KmNotchedBar.InputType = EnumInputType.Warning;
                    }
                    else
                    {
                        this.SelectedMap.KmNotchedBar.InputType = EnumInputType.Optional;
                    }
                }

                // List "19" is the same id sent in the message below. If the write fails, the
                // method stops before the graphics model is told about the picks.
                if (!wrapperObj.WriteElist("19", elems))
                {
                    m_dialogService.ShowMessage("Fatigue Assessment", CsrsFrameworkHelper.GetErrorMessage("GFS0005"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                else
                {
                    m_socketService.MessageSend("csrs_fatassess.clear_all_prev_sel|");
                    // The message reads "csrs_fatassess.done_picking_multi_beam_elms|19|<map id>".
                    // For map 7 that is "...multi_beam_elms|19|7".
                    var nodeStr = new StringBuilder("csrs_fatassess.done_picking_multi_beam_elms");
                    nodeStr.AppendFormat("|{0}", 19);
                    nodeStr.AppendFormat("|{0}", this.SelectedMap.Id);
                    m_socketService.MessageSend(nodeStr.ToString());
                }
            }
            else if (this.SelectedMap.StructureDetail.Value == FatigueStructureDetails.TypeB &&
                     this.SelectedMap.HotSpotLocation.Value == FatigueHotSpotLocation.AbovePSWeldTop)
            {
                // The previous selection is cleared even when the checks below reject the picks.
                this.m_socketService.MessageSend("csrs_fatassess.clear_all_prev_sel|");

                if (this.SelectedMap.FatigueElements.Any(p => p.Element.InputValue.HasValue) && this.SelectedMap.FatigueElements.Any())
                {
                    int orCount = this.SelectedMap.FatigueElements.Count(q => q.Element.Value == 0);
                    int nullCount = this.SelectedMap.FatigueElements.Count(q => q.Element.Value == 0);
                    // Accepted only when 0 or 2 element slots hold 0. Any other count shows the
                    // error and stops.
                    if (!(orCount == 2 || orCount == 0 || nullCount == 2 || nullCount == 0))
                    {
                        m_dialogService.ShowMessage("Fatigue Assessment", "Allowed number of Elements are 2 or 4.", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    this.LocationForChart();
                }
                else
                {
                    // Also reached with an empty element list, where All is true, so the
                    // blank-elements message is shown.
                    if (this.SelectedMap.FatigueElements.All(p => !p.Element.InputValue.HasValue))
                    {
                        m_dialogService.ShowMessage("Fatigue Assessment", "Elements cannot be blank and all the elements should be distinct.", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
            }
            else
            {
                this.m_socketService.MessageSend("csrs_fatassess.clear_all_prev_sel|");
                // The message reads "csrs_fatassess.done_picking_elements|<map
                // id>|<e1>|<e2>|...|". For map 7 with elements 101 and 102 it is "...|7|101|102|".
                // It is sent before validation, so the model gets the picks even when later checks
                // reject them.
                var nodeStr = new StringBuilder("csrs_fatassess.done_picking_elements|");
                nodeStr.Append(this.SelectedMap.Id + "|");
                var selectStr = string.Join("|", this.SelectedMap.FatigueElements.Select(x => x.Element.Value));
                nodeStr.Append(selectStr + "|");
                this.m_socketService.MessageSend(nodeStr.ToString());

                if (m_type == nameof(GlobalConstants.FatigueType.CruciformWeb))
                {
                    // A cruciform web needs nonzero reference nodes before the existing data is
                    // removed.
                    if (this.SelectedMap.NhsNode.Value == 0 || this.SelectedMap.NxNode.Value == 0)
                    {
                        m_dialogService.ShowMessage("Fatigue Assessment", "Invalid reference nodes. nhs, nx, ny ids should be unique.", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }

                // Runs before the blank/distinct check, so a rejected accept still leaves the map
                // without its previous data.
                this.RemoveExistingData(this.SelectedMap);

                // Every element must have a value, and the count of distinct values must equal
                // mapEC. With mapEC 4, picks 5,5,6,7 give 3 distinct values and are rejected.
                if (!this.SelectedMap.FatigueElements.Any(p => !p.Element.InputValue.HasValue) &&
                    this.SelectedMap.FatigueElements.Select(p => p.Element.Value).Distinct().Count() == this.mapEC)
                {
                    // Status becomes InProgress even when CanSave refuses the save.
                    this.SelectedMap.Status = GroupTreeNodeStatus.InProgress;
                    if (this.CanSave())
                    {
                        this.save();
                    }
                }
                else
                {
                    this.BlankElements = true;
                    m_dialogService.ShowMessage("Fatigue Assessment", "Elements cannot be blank and all the elements should be distinct.", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                if (m_type == nameof(GlobalConstants.FatigueType.CruciformWeb))
                {
                    // IsItemCalculated is true only for the duration of this call. A null result
                    // lets the stress read-out run.
                    this.SelectedMap.FatigueDamageItem.IsItemCalculated = true;
                    var args = this.SelectedMap.FatigueCalculateTypeCA(false);
                    this.SelectedMap.FatigueDamageItem.IsItemCalculated = false;
                    if (args == null)
                    {
                        var stressReadOut = new ManagedFTGStressReadOut();
                        stressReadOut.FTGData(this.SelectedMap);
                        // GetResult runs only when Execute returns 0. The validation data is
                        // prepared and Validate is called whatever Execute returned.
                        if (((ManagedRuleCommand)stressReadOut).Execute() == 0)
                        {
                            stressReadOut.GetResult(this.SelectedMap);
                        }
                        stressReadOut.FTGDataForValidate(this.SelectedMap);

                        if (stressReadOut.Validate(this.SelectedMap) == 0)
                        {
                            stressReadOut.GetValidationResults(this.SelectedMap);

                            this.LocationForChart();
                            // The draw message reads results 0 to 3, so it is sent only when
                            // exactly four results exist.
                            if (this.SelectedMap.FatigueValueResults.Count == 4)
                            {
                                var nodeStrr = new StringBuilder("csrs_fatassess.draw_stress_polygon");
                                nodeStrr.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Web");
                                nodeStrr.AppendFormat("{0}|", this.SelectedMap.WebElement.Value);
                                nodeStrr.AppendFormat("{0}|", this.SelectedMap.NhsNode.Value);
                                nodeStrr.AppendFormat("{0}|", this.SelectedMap.NxNode.Value);
                                nodeStrr.AppendFormat("{0}|", this.SelectedMap.StressZoneX1.Value);
                                nodeStrr.AppendFormat("{0}|", this.SelectedMap.StressZoneX2.Value);
                                nodeStrr.AppendFormat("{0}|", this.SelectedMap.StressZoneY.Value);
                                nodeStrr.AppendFormat("{0}|", this.SelectedMap.FatigueValueResults[0].Element.Value);
                                nodeStrr.AppendFormat("{0}|", this.SelectedMap.FatigueValueResults[1].Element.Value);
                                nodeStrr.AppendFormat("{0}|", this.SelectedMap.FatigueValueResults[2].Element.Value);
                                nodeStrr.AppendFormat("{0}|", this.SelectedMap.FatigueValueResults[3].Element.Value);
                                m_socketService.MessageSend(nodeStrr.ToString());
                            }
                            // Runs only after a successful validation.
                            this.UpdateFatigueResults();
                        }
                    }
                }
                else
                {
                    // TypeB and FreeEdge types get no stress read-out on this path.
                    if (m_type != nameof(GlobalConstants.FatigueType.TypeB) && m_type != nameof(GlobalConstants.FatigueType.FreeEdge))
                    {
                        var stressReadOut = new ManagedFTGStressReadOut();
                        stressReadOut.FTGData(this.SelectedMap);
                        if (((ManagedRuleCommand)stressReadOut).Execute() == 0)
                        {
                            stressReadOut.GetResult(this.SelectedMap);
                        }
                        stressReadOut.FTGDataForValidate(this.SelectedMap);

                        if (stressReadOut.Validate(this.SelectedMap) == 0)
                        {
                            stressReadOut.GetValidationResults(this.SelectedMap);
                            // The mesh-size pick is sent only for TypeA with exactly eight
                            // elements. The message is the count followed by each of the eight
                            // element values, every field ending in "|".
                            if (this.SelectedMap.FatigueElements.Count == 8 && m_type == nameof(GlobalConstants.FatigueType.TypeA))
                            {
                                var nodeStrr2 = new StringBuilder("csrs_fatassess.meshsiz_editpick|");
                                nodeStrr2.AppendFormat("{0}|", this.SelectedMap.FatigueElements.Count);
                                nodeStrr2.AppendFormat("{0}|", this.SelectedMap.FatigueElements.First().Element.Value);
                                nodeStrr2.AppendFormat("{0}|", this.SelectedMap.FatigueElements.ToArray()[1].Element.Value);
                                nodeStrr2.AppendFormat("{0}|", this.SelectedMap.FatigueElements.ToArray()[2].Element.Value);
                                nodeStrr2.AppendFormat("{0}|", this.SelectedMap.FatigueElements.ToArray()[3].Element.Value);
                                nodeStrr2.AppendFormat("{0}|", this.SelectedMap.FatigueElements.ToArray()[4].Element.Value);
                                nodeStrr2.AppendFormat("{0}|", this.SelectedMap.FatigueElements.ToArray()[5].Element.Value);
                                nodeStrr2.AppendFormat("{0}|", this.SelectedMap.FatigueElements.ToArray()[6].Element.Value);
                                nodeStrr2.AppendFormat("{0}|", this.SelectedMap.FatigueElements.ToArray()[7].Element.Value);
                                m_socketService.MessageSend(nodeStrr2.ToString());
                            }
                        }
                    }
                }
            }
        }
    }
}
