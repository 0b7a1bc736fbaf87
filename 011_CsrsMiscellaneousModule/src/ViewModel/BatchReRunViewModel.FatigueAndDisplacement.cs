/*
 * Re-runs the relative displacement, fatigue assessment, fatigue life and fatigue screening steps
 * of a batch over the named root groups that GetRootContainer returns. External work is driven by
 * pipe-delimited command strings sent through m_SocketServices, and the thread blocks on
 * _HoldTillPatranCallExecute after commands whose reply arrives through a callback. Results come
 * from the ManagedRelDisp and ManagedFTG wrappers. Fields carry state between calls: OnRelDispCalc
 * sets m_filename before CalRelativeDisplacement reads it. CalculateFatigueAssessment fills
 * m_hotSpots, which CalculateFatigueLife filters in place before FatigueLifeCalculation uses it.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.LDCSDataAccessWrapper;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.DAC;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {
        #region protected methods

        #region Progress Bar related methods

        /// <summary>
        /// Method to display busy indicator with Patran message.
        /// </summary>
        private void ProgressBar(string PatranMessage)
        {
            // InvokeAsync queues the call on the UI dispatcher, so any thread can call this. It
            // returns before the bar is actually opened.
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                m_BsyIndicator.OpenProgressBar("Processing", PatranMessage);
            });
        }
        /// <summary>
        /// Method to Stop progress bar.
        /// </summary>
        private void StopProgressBarMessage()
        {
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // Passes an empty message, unlike CloseProgressBar, which uses the parameterless
                // overload.
                m_BsyIndicator.CloseProgressBar("");
            });
        }

        /// <summary>
        /// Method to close the progress bar
        /// </summary>
        private void CloseProgressBar()
        {
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                m_BsyIndicator.CloseProgressBar();
            });
        }

        #endregion Progress Bar related methods
        private string getFrameID(string framename)
        {
            // Takes the second space-separated token. "Frame 12" gives "12" and "Frame" gives "".
            // "Frame  12" (two spaces) also gives "", because the second token is empty.
            string[] NameID = framename.Split(' ');
            if (NameID.Length > 1 && NameID[1] != null)
                return NameID[1].Trim().ToString();
            return "";
        }
        #region Relative Displacement related methods

        /// <summary>
        /// Method to calculate Relative Displacement.
        /// </summary>
        private void CalculateRelativeDisplacement(IProgress<string> _progres)
        {
            try
            {
                _progres.Report("Relative Displacement calculating");
                // The cast applies to whatever group is named "Relative Displacement". If there is
                // none, the null result fails on the next line, and the catch below logs the
                // exception.
                RelDispRootFolderDefinition rootRelDispDataTest = (RelDispRootFolderDefinition)(GetRootContainer().FirstOrDefault(x => x.GroupName.Equals("Relative Displacement")));
                
                if (rootRelDispDataTest.ChildGroups.Count > 0)
                {
                    // Only RelDispFolderDefinition children are processed, and only RelDispGroup
                    // entries inside them, so other node types are ignored.
                    if (rootRelDispDataTest.ChildGroups.Any((p) => (p is RelDispFolderDefinition)))
                    {
                        List<RelDispFolderDefinition> RelDispFolderDefinitionList = rootRelDispDataTest.ChildGroups.OfType<RelDispFolderDefinition>().ToList();
                        // construct is sent once before all folders and destruct once after them,
                        // bracketing every per-group command.
                        m_SocketServices.ExecuteCommand("csrs_rel_disp.construct|");
                        foreach (RelDispFolderDefinition relDispFolder in RelDispFolderDefinitionList)
                        {
                            // Each folder's name is set as the output file context before its
                            // groups are processed.
                            SetRelDispfilename(relDispFolder.GroupName.ToString());
                            foreach (RelDispGroup relDispGrp in relDispFolder.ChildGroups.OfType<RelDispGroup>().ToList())
                            {
                                StringBuilder stringBuilder = new StringBuilder("csrs_group.post|");

                                // Commands are built as name followed by pipe-terminated
                                // arguments. For folder "F1" and group "G1", the next command
                                // reads "csrs_rel_disp.set_current_group|F1|G1|".
                                stringBuilder.AppendFormat("{0}|", relDispGrp.ToString());
                                m_SocketServices.ExecuteCommand(stringBuilder.ToString());
                                m_SocketServices.ExecuteCommand("csrs_rel_disp.set_current_group|" + relDispFolder.GroupName.ToString() + "|" + relDispGrp.ToString() + "|");
                                m_SocketServices.ExecuteCommand("csrs_rel_disp.get_calc_bheads|");
                                // Blocks this thread until another party signals the handle. Each
                                // group's calculation therefore finishes before the next group is
                                // posted.
                                _HoldTillPatranCallExecute.WaitOne();
                            }
                        }
                        m_SocketServices.ExecuteCommand("csrs_rel_disp.destruct|");
                    }

                }
                _progres.Report("Relative Displacement calculating");
            }
            catch (Exception ex)
            {
                // Errors are logged rather than shown, so one failed step does not stop the rest
                // of the batch.
                Logger.LogError("Error : Batch Re-run Relative Displacement calculating " + ex.Message, EnumCategory.Application, EnumPriority.High);
            }
        }


        /// <summary>
        /// Call back to set the output file name and send the Relative Displacement calculate command.
        /// </summary>
        private void OnRelDispCalc(string value)
        {
            string fileName = GetDirectoryPath();
            // For example, if GetFileNameFromPath returns "Model1" and value is "5", m_filename
            // becomes "Model1_RelDisp_BH 5.csv". CalRelativeDisplacement later reads this name.
            m_filename = Common.CommonMethods.GetFileNameFromPath(GetFileName()) + "_RelDisp_BH " + value +".csv";
            StringBuilder Parameters = new StringBuilder("csrs_rel_disp.Calculate|");
            // The same literal 23 is passed to OpenDispShMem in CalRelativeDisplacement, so the
            // two must stay in step.
            Parameters.Append(23.ToString() + "|");
            Parameters.Append(value + "|");
            m_SocketServices.ExecuteCommand(Parameters.ToString());            
        }

        /// <summary>
        /// Method to execute Rule Engine for RelDisp
        /// </summary>
        private void CalRelativeDisplacement()
        {
            try
            {
                DataAccess dAC = new DataAccess();
                // Shared memory is opened before the rule engine call and closed after it.
                dAC.OpenDispShMem(23.ToString());

                ManagedRelDisp RelDispCall = new ManagedRelDisp();
                // A name containing a backslash is taken as a full path. A bare name is placed
                // under GetDirectoryPath().
                if (m_filename.Contains("\\"))
                    RelDispCall.SetOutputFilename(m_filename);
                else
                    RelDispCall.SetOutputFilename(GetDirectoryPath() + "\\" + m_filename);

                // A non-zero return is treated as a failure, and the wrapper shows its own
                // message.
                if (RelDispCall.Execute() != 0)
                {
                    RelDispCall.DisplayMessage();
                }
                dAC.CloseDispShMem();
            }
            catch (Exception ex)
            {
                // Unlike the other steps, failures here are shown to the user together with the
                // stack trace.
                m_AppDialogService.NotifyMessage(DataModelEntities.EnumMessages.BTR0011, ex.Message + "\n" + ex.StackTrace);
            }
        }
        #endregion

        #region Fatigue Assesment Related methods
        private void CalculateFatigueAssessment()
        {

            try
            {
                FatigueAssessmentRootFolderDefinition rootFatigueAssessmentDataTest = (FatigueAssessmentRootFolderDefinition)(GetRootContainer().FirstOrDefault(x => x.GroupName.Equals("Fatigue Assessment")));
                // A null child list is replaced with an empty one, so the count check below does
                // not throw.
                if (rootFatigueAssessmentDataTest.ChildGroups == null)
                {
                    rootFatigueAssessmentDataTest.ChildGroups = new ObservableCollection<GroupNodeModel>();
                }


                if (rootFatigueAssessmentDataTest.ChildGroups.Count > 0)
                {

                    if (rootFatigueAssessmentDataTest.ChildGroups.Any((p) => (p is FatigueAssessmentFolderDefinition || p is FatigueHotSpotDefinition)))
                    {
                        // m_hotSpots is rebuilt from scratch. It starts with hot spots placed
                        // directly under the root.
                        m_hotSpots = rootFatigueAssessmentDataTest.ChildGroups.OfType<FatigueHotSpotDefinition>().ToObservableCollection();
                        foreach (FatigueAssessmentFolderDefinition hostspots in rootFatigueAssessmentDataTest.ChildGroups.OfType<FatigueAssessmentFolderDefinition>().ToList<FatigueAssessmentFolderDefinition>())
                        {
                            FatigueHotSpotDefinition fatHotSpot = new FatigueHotSpotDefinition();
                            // Only direct children of each assessment folder are added. Hot spots
                            // nested deeper are not collected.
                            foreach (var item in hostspots.ChildGroups)
                            {
                                fatHotSpot = item as FatigueHotSpotDefinition;
                                if (fatHotSpot != null)
                                {
                                    m_hotSpots.Add(fatHotSpot);
                                }
                            }
                        }
                        FatigueAssessmentViewModel();
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Error : Batch Re-run Fatigue Assessment  Calculation " + ex.Message, EnumCategory.Application, EnumPriority.High);
            }
        }

        /// <summary>
        /// Method to filter the hot spots and calculate Fatigue Life when loads are available.
        /// </summary>
        private void CalculateFatigueLife()
        {
            // Becomes false when any non-TypeB hot spot lacks usable locations. In that case
            // fatigue life is not calculated at all.
            bool isElementNumberAdded = true;
            ObservableCollectionExtention<LoadCase> LoadCaseList = GetLoads();
            int ElementCount = 0;
            ObservableCollection<FatigueHotSpotDefinition> lstHotSpotLocation = new ObservableCollection<FatigueHotSpotDefinition>();
            // With no load cases, m_hotSpots is left untouched and nothing is calculated.
            if (LoadCaseList != null && LoadCaseList.Count > 0)
            {
                foreach (FatigueHotSpotDefinition hotSpotItem in m_hotSpots)
                {
                    if (GetHotSpotType(hotSpotItem) != "TypeB")
                    {
                        // A non-TypeB hot spot needs at least one additional location with a D
                        // value. Otherwise the loop stops, and only the hot spots collected so far
                        // survive the reset below.
                        if ((hotSpotItem.AdditionalHotSpotLocation.Count == 0) || (!hotSpotItem.AdditionalHotSpotLocation.Any(p => p.D.HasValue)))
                        {
                            isElementNumberAdded = false;
                            break;
                        }
                    }

                    // The named registration must resolve to the fatigue assessment view model,
                    // which prepares the frame for this hot spot.
                    m_Container.Resolve<IFatigueAsmentGTinteractions>("FatigueAssessmentViewModel").GetFrame(hotSpotItem);

                    m_SocketServices.ExecuteCommand("csrs_fatassess.construct|");
                    // Waits for the external side to acknowledge construct before this hot spot is
                    // evaluated.
                    _HoldTillPatranCallExecute.WaitOne();

                    // Hot spots that already have an ElementNumber are never added to the filtered
                    // list.
                    if (hotSpotItem.ElementNumber == null)
                    {
                        if (GetHotSpotType(hotSpotItem) == "TypeB")
                        {
                            // Because ElementCount is 0 for TypeB, the check below passes only
                            // when the hot spot has no additional locations at all. For other
                            // types, the comparison always matches.
                            ElementCount = 0;
                        }
                        else
                            ElementCount = hotSpotItem.AdditionalHotSpotLocation.Select((p) => (p.ElementNumber)).Distinct().Count();
                        // Every additional location must carry a D value. An empty list passes
                        // this check.
                        if (!(hotSpotItem.AdditionalHotSpotLocation.Any(p => (!p.D.HasValue))))
                        {
                            if (hotSpotItem.AdditionalHotSpotLocation.Select((p) => (p.ElementNumber)).Distinct().Count() == ElementCount)
                            {
                                lstHotSpotLocation.Add(hotSpotItem);
                            }
                        }

                    }
                }
                // m_hotSpots is replaced in place by the filtered hot spots, so
                // FatigueLifeCalculation sees only those.
                m_hotSpots.Clear();
                m_hotSpots.AddRange(lstHotSpotLocation);
                if (isElementNumberAdded && lstHotSpotLocation.Count > 0)
                {
                    this.FatigueLifeCalculation();
                }
            }
        }

        /// <summary>
        /// Method to calculate Fatigue Life.
        /// </summary>
        private void FatigueLifeCalculation()
        {
            ManagedFTG managedFTG = new ManagedFTG();
            // The calculation takes the current m_hotSpots together with the compartment data.
            managedFTG.FTGData(m_hotSpots,GetCompartmentData().ToList());
            // Zero means success. On any other value, previous results are left as they were.
            if (managedFTG.Execute() == 0)
            {
                // Each hot spot's result collections are created or emptied before GetResults
                // writes into them, so results from an earlier run do not pile up.
                foreach (FatigueHotSpotDefinition hostSpot in m_hotSpots)
                {
                    hostSpot.HotSpotResultList = hostSpot.HotSpotResultList ?? new ObservableCollection<FatigueResultSummary>();
                    if (hostSpot.HotSpotResultList.Count > 0)
                        hostSpot.HotSpotResultList.Clear();
                    hostSpot.HotSpotResultDetails = hostSpot.HotSpotResultDetails ?? new ObservableCollection<FatigueHotSpotDefinition>();
                    if (hostSpot.HotSpotResultDetails.Count > 0)
                        hostSpot.HotSpotResultDetails.Clear();
                }
                managedFTG.GetResults(m_hotSpots);
                // Tree status is updated from the new results, and then the assessment view model
                // is cleared.
                ChangeFatigueNodeStatus(m_hotSpots);
                (m_Container.Resolve<IFatigueAsmentGTinteractions>("FatigueAssessmentViewModel")).ClearFatigueAssessment();
            }
        }

        /// <summary>
        /// Set the node Icon to Green if the value is Safe,else set as Red
        /// </summary>
        private void ChangeFatigueNodeStatus(ObservableCollection<FatigueHotSpotDefinition> lstHotSpotLocation)
        {
            foreach (FatigueHotSpotDefinition item in lstHotSpotLocation)
            {
                // Hot spots without results keep their current status.
                if (item.HotSpotResultList != null && item.HotSpotResultList.Count > 0)
                {
                    if (item.HotSpotResultList.Count == 1)
                    {
                        FatigueResultSummary resultSummary = item.HotSpotResultList[0];
                        if (resultSummary != null)
                        {
                            CommonMethods.SetControlTag((control)item, CommonMethods.GetConvertedValue(resultSummary.DetailedResult));
                            // The node turns Red when the converted detailed result reaches or
                            // exceeds the critical one. For example, 1.2 against 1.0 gives Red,
                            // and 0.9 against 1.0 gives Green.
                            if (CommonMethods.GetConvertedValue(resultSummary.DetailedResult) >= CommonMethods.GetConvertedValue(resultSummary.CriticalDetailedResult))
                                item.Status = GroupTreeNodeStatus.Red;
                            else
                                item.Status = GroupTreeNodeStatus.Green;
                        }
                        
                    }
                    else
                    {
                        // With several results, the one with the highest converted critical value
                        // decides the status. On ties, the earlier entry in the list wins.
                        FatigueResultSummary resultSummary = item.HotSpotResultList.OrderByDescending((p) => (CommonMethods.GetConvertedValue(p.CriticalDetailedResult))).FirstOrDefault();
                        if (resultSummary != null)
                        {
                            CommonMethods.SetControlTag((control)item, CommonMethods.GetConvertedValue(resultSummary.DetailedResult));
                            if (CommonMethods.GetConvertedValue(resultSummary.DetailedResult) >= CommonMethods.GetConvertedValue(resultSummary.CriticalDetailedResult))
                                item.Status = GroupTreeNodeStatus.Red;
                            else
                                item.Status = GroupTreeNodeStatus.Green;
                        }

                    }
                }

            }
        }
        #endregion

        #region Fatigue Screening Related methods
        private void CalculateFatigueScreening()
        {
            try
            {
                // If there is no "Fatigue Screening" group, the null fails inside
                // EvaluateAllFatigueScreening, where its own catch handles it.
                ScreeningFolderModel fatScrnObj = (ScreeningFolderModel)(GetRootContainer().FirstOrDefault(x => x.GroupName.Equals("Fatigue Screening")));
                EvaluateAllFatigueScreening(fatScrnObj);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error : Batch Re-run Fatigue Screening  Calculation " + ex.Message, EnumCategory.Application, EnumPriority.High);
            }
        }
        /// <summary>
        /// Method to Evalauet All Fatigue Screening structures.
        /// </summary>
        private void EvaluateAllFatigueScreening(ScreeningFolderModel fatScrnObj)
        {
            try
            {
                if (fatScrnObj.ChildGroups.Count > 0)
                {
                    ValidateFatigueScreeningStructures(fatScrnObj);
                }
                else
                {
                    // An empty screening folder produces a warning instead of a calculation.
                    m_dialogService.AlertShow("Group Tree", StaticResource.GetResource(EnumMessages.GFS0013.ToString()),
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception)
            {
                // This catch takes exceptions from the validation, so they reach the user as
                // BRL0011 and are not logged by CalculateFatigueScreening.
                m_AppDialogService.NotifyMessage(EnumMessages.BRL0011);
            }
        }

        private void ValidateFatigueScreeningStructures(ScreeningFolderModel fatScrnObj)
        {

            // Walks two levels: folders under the root, then the items inside each folder.
            foreach (GroupNodeModel FolderNode in fatScrnObj.ChildGroups)
            {
                foreach (GroupNodeModel item in FolderNode.ChildGroups)
                {
                    // The list is reset for every item, so each task bar message covers only what
                    // GetSelectedStructure left for that item. A child that is not a
                    // FatigueFMSubStructure is passed in as null.
                    m_Structures = new ObservableCollection<FatigueFMSubStructure>();
                    GetSelectedStructure(item as FatigueFMSubStructure);
                    if (m_Structures != null && m_Structures.Count > 0)
                    {
                        SetTaskBarMessageForFatigueScreening();
                    }
                }
            }
        }
        #endregion

        #endregion
    }
}
