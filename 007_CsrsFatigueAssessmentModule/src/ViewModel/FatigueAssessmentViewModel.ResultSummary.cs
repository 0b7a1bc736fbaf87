/*
 * Runs a fatigue calculation through a rule-engine command for the selected hot-spot definition,
 * then copies one result row into the view-model's bound properties. CalculateFatigueLife builds a
 * list that starts with the selected definition. When the "CrossCheck" app setting is a positive
 * integer, it passes that list through GetMatchingSpotLocation before handing it to ManagedFTG.
 * Only when Execute returns 0 does it fill the summary, on the WPF dispatcher if an Application
 * exists. FillResultSummary and FillStressReadoutSummary pick either the row for
 * SelectedTensileSurface or the row with the highest FatigueLife, and AssignResult copies it.
 * ChangeNodeStatus and PopulateFoldersandGroups update the group tree status and the folder and
 * group collections.
 */
using System;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// View Model for Fatigue Assessment
    /// </summary>
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region PRIVATE METHODS

        /// <summary>
        /// This method will call the Data Model to return the data for 
        /// the selected information in the Group Tree.
        /// </summary>
        private void CalculateFatigueLife()
        {
            ManagedFTG fatigueAssessmentCommand = new ManagedFTG();
            ObservableCollection<FatigueHotSpotDefinition> lstHotSpotLocation = new ObservableCollection<FatigueHotSpotDefinition>();
            // Stays 0 when the setting is absent, which turns off both cross-check steps below.
            int iChkSum = 0;
            if (ConfigurationManager.AppSettings["CrossCheck"] != null)
            {
                // int.Parse throws if the setting is not an integer; a value of "2" turns
                // cross-checking on, while "0" or "-1" leaves it off.
                iChkSum = int.Parse(ConfigurationManager.AppSettings["CrossCheck"]);
            }
            // The selected definition is always the first entry, even before cross-checking; if it
            // is null, a null entry is added.
            lstHotSpotLocation.Add(SelectedFatigueAssessmentDefinition);
            if (iChkSum > 0)
            {
                // Passed by ref so the method may replace or extend the list; whatever list
                // results is what goes to the command and later to GetMatchingSpotLocationResult.
                GetMatchingSpotLocation(ref lstHotSpotLocation);
            }
            // Compartments come from the view-model's own SpotLocation, not from the selected
            // definition's, and are materialised with ToList before the command is configured.
            fatigueAssessmentCommand.FTGData(
                lstHotSpotLocation,
                GetRequiredFatigueLocalCompartment(SpotLocation).ToList());


            // Any non-zero return skips the result steps entirely, so the summary and plots keep
            // their previous values.
            if (fatigueAssessmentCommand.Execute() == 0)
            {
                if (iChkSum > 0)
                {
                    // Runs only after a successful Execute so it works on the results produced for
                    // the cross-checked locations.
                    this.GetMatchingSpotLocationResult(ref lstHotSpotLocation);
                }
                // This runs on the UI thread and blocks until it finishes, because
                // FillResultSummary sets bound properties. The caller may therefore run this
                // method off the UI thread. Without an application there is no UI thread.
                if (System.Windows.Application.Current == null)
                {
                    FillResultSummary();
                    return;
                }
                FillResultSummaryOnUIThread();
            }
        }

        private void FillResultSummaryOnUIThread()
        {
            // Invoke is synchronous, so this returns only after FillResultSummary finishes, and an
            // exception thrown inside it reaches the caller.
            System.Windows.Application.Current.Dispatcher.Invoke(
                (Action)(() =>
                {
                    FillResultSummary();
                }));
        }

        /// <summary>
        /// To change the status of a node - check for remaining life of a selected node.
        /// If all results are fail, show the GTE node as Failed. else show as Success.
        /// </summary>
        private void ChangeNodeStatus()
        {
            // With no selection or no result rows, StatusNode is left as it was.
            if (SelectedFatigueAssessmentDefinition != null
                && SelectedFatigueAssessmentDefinition.FatigueResultSummaryList != null
                && SelectedFatigueAssessmentDefinition.FatigueResultSummaryList.Count > 0)
            {

                if (SelectedFatigueAssessmentDefinition.FatigueResultSummaryList.Count == 1)
                {
                    FatigueResultSummary result = SelectedFatigueAssessmentDefinition.FatigueResultSummaryList[0];
                    // Equal values count as success: remaining 25 against required 25 gives
                    // GroupSuccess.
                    if (Convert.ToDouble(result.RemainingLife) >= Convert.ToDouble(result.RequiredLife))
                    {
                        SelectedFatigueAssessmentDefinition.StatusNode = GroupTreeNodeStatus.GroupSuccess;
                    }
                    else
                    {
                        SelectedFatigueAssessmentDefinition.StatusNode = GroupTreeNodeStatus.GroupFailed;
                    }
                }
                else
                {
                    // With several rows, the row with the highest FatigueLife decides the status:
                    // for rows with fatigue lives 20, 35 and 28, the 35 row's RemainingLife and
                    // RequiredLife are compared.
                    FatigueResultSummary result = SelectedFatigueAssessmentDefinition.FatigueResultSummaryList
                                                .OrderByDescending(p => Convert.ToDouble(p.FatigueLife))
                                                .FirstOrDefault();
                    if (result != null)
                    {
                        if (Convert.ToDouble(result.RemainingLife) >= Convert.ToDouble(result.RequiredLife))
                        {
                            SelectedFatigueAssessmentDefinition.StatusNode = GroupTreeNodeStatus.GroupSuccess;
                        }
                        else
                        {
                            SelectedFatigueAssessmentDefinition.StatusNode = GroupTreeNodeStatus.GroupFailed;
                        }
                    }
                }
            }
        }

        private void FillResultSummary()
        {
            // Nothing is changed, not even the plot flags, unless there is a selection with at
            // least one result row.
            if (SelectedFatigueAssessmentDefinition != null
                 && SelectedFatigueAssessmentDefinition.FatigueResultSummaryList != null
                 && SelectedFatigueAssessmentDefinition.FatigueResultSummaryList.Count > 0)
            {
                ViolinPlotEnable = true;

                // The spline plot is disabled only for the CruciformFlange and TypeA locations,
                // matched by the enum's name text.
                if (SelectedFatigueAssessmentDefinition.SpotLocation.ToString() != "CruciformFlange" &&
                    SelectedFatigueAssessmentDefinition.SpotLocation.ToString() != "TypeA")
                {
                    ViolinSplinePlotEnable = true;
                }
                else
                {
                    ViolinSplinePlotEnable = false;
                }

                //Calculate remaining life
                if (SelectedTensileSurface != SurfaceType.ReadoutAtHotSpot)
                {
                    // Takes the first row whose surface matches the selected one; if none matches,
                    // the plot flags are already set but the life values keep their old contents.
                    FatigueResultSummary fatigueResultSummary = SelectedFatigueAssessmentDefinition.FatigueResultSummaryList
                                                                .FirstOrDefault(p => p.SurfaceLocationDesignation == SelectedTensileSurface);
                    if (fatigueResultSummary != null)
                    {
                        AssignResult(fatigueResultSummary);
                        SelectedFatigueAssessmentDefinition.RemainingLife.Value = Convert.ToDouble(fatigueResultSummary.RemainingLife);
                    }
                }
                else
                {
                    // With ReadoutAtHotSpot selected, no row is matched by surface; instead the
                    // row with the highest FatigueLife is shown, the same rule ChangeNodeStatus
                    // uses for several rows.
                    FatigueResultSummary fatigueResultSummary = SelectedFatigueAssessmentDefinition.FatigueResultSummaryList
                                                                .OrderByDescending(p => Convert.ToDouble(p.FatigueLife))
                                                                .FirstOrDefault();
                    if (fatigueResultSummary != null)
                    {
                        SelectedFatigueAssessmentDefinition.RemainingLife.Value = Convert.ToDouble(fatigueResultSummary.RemainingLife);
                        AssignResult(fatigueResultSummary);
                    }
                }
            }
        }

        /// <summary>
        /// Selects and shows a result row by the same plot-flag and surface rules as
        /// FillResultSummary.
        /// </summary>
        private void FillStressReadoutSummary()
        {
            if (SelectedFatigueAssessmentDefinition != null
                 && SelectedFatigueAssessmentDefinition.FatigueResultSummaryList != null
                 && SelectedFatigueAssessmentDefinition.FatigueResultSummaryList.Count > 0)
            {
                ViolinPlotEnable = true;

                if (SelectedFatigueAssessmentDefinition.SpotLocation.ToString() != "CruciformFlange" &&
                    SelectedFatigueAssessmentDefinition.SpotLocation.ToString() != "TypeA")
                {
                    ViolinSplinePlotEnable = true;
                }
                else
                {
                    ViolinSplinePlotEnable = false;
                }

                //Calculate remaining life
                if (SelectedTensileSurface != SurfaceType.ReadoutAtHotSpot)
                {
                    // Same surface match as in FillResultSummary: the first row for
                    // SelectedTensileSurface, with nothing assigned when none matches.
                    FatigueResultSummary fatigueResultSummary = SelectedFatigueAssessmentDefinition.FatigueResultSummaryList
                                                                .FirstOrDefault(p => p.SurfaceLocationDesignation == SelectedTensileSurface);
                    if (fatigueResultSummary != null)
                    {
                        AssignResult(fatigueResultSummary);
                        SelectedFatigueAssessmentDefinition.RemainingLife.Value = Convert.ToDouble(fatigueResultSummary.RemainingLife);
                    }
                }
                else
                {
                    // With ReadoutAtHotSpot selected, the row with the highest FatigueLife is
                    // used.
                    FatigueResultSummary fatigueResultSummary = SelectedFatigueAssessmentDefinition.FatigueResultSummaryList
                                                                .OrderByDescending(p => Convert.ToDouble(p.FatigueLife))
                                                                .FirstOrDefault();
                    if (fatigueResultSummary != null)
                    {
                        SelectedFatigueAssessmentDefinition.RemainingLife.Value = Convert.ToDouble(fatigueResultSummary.RemainingLife);
                        AssignResult(fatigueResultSummary);
                    }
                }
            }

        }

      
        /// <summary>
        /// Copies one result row into the selected definition's value holders and the view-model's
        /// own properties; RemainingLife is written to both.
        /// </summary>
        private void AssignResult(FatigueResultSummary result)
        {
            SelectedFatigueAssessmentDefinition.RemainingLife.Value = Convert.ToDouble(result.RemainingLife);
            SelectedFatigueAssessmentDefinition.InspectedFatigueLifeUnSelected.Value = Convert.ToDouble(result.InspectedFatigueLifeUnSelected);
            SelectedFatigueAssessmentDefinition.InspectedFatigueLife.Value = Convert.ToDouble(result.InspectedFatigueLife);
            FatigueLife = Convert.ToDouble(result.FatigueLife);
            RemainingLife = Convert.ToDouble(result.RemainingLife);
            RequiredLife = Convert.ToDouble(result.RequiredLife);
            SelectedFatigueAssessmentDefinition.EBPFlag.Value = Convert.ToInt32(result.EBPFlag);
            InservicePenaltyFactor = Convert.ToDouble(result.InservicePenaltyFactor);
            AdjustedDifferentialDisp = Convert.ToDouble(result.AdjustedDifferentialDisp);
            InservicePenaltyFactorUnSelected = Convert.ToDouble(result.InservicePenaltyFactorUnSelected);
            NominalStress = Convert.ToDouble(result.NominalStress);

            // The AJay_Temp pair is updated only for these three m_type values; for other types it
            // keeps whatever it held before.
            if (m_type == "CruciformWeb" || m_type == "CruciformFlange" || m_type == "TypeA")
            {
                // A zero inspected life is shown as no value: 0 becomes null, while 12.5 is kept
                // as 12.5.
                if (Convert.ToDouble(result.InspectedFatigueLife) != 0)
                {
                    AJay_Temp = Convert.ToDouble(result.InspectedFatigueLife);
                }
                else
                {
                    AJay_Temp = null;
                }

                // The same rule applies to the unselected value: zero becomes null, and any other
                // value is kept.
                if (Convert.ToDouble(result.InspectedFatigueLifeUnSelected) != 0)
                {
                    AJay_Temp_UnSelected = Convert.ToDouble(result.InspectedFatigueLifeUnSelected);
                }
                else
                {
                    AJay_Temp_UnSelected = null;
                }
            }
        }

        /// <summary>
        /// Populating Folder names and Group name into their respective Observable Collections
        /// </summary>
        private void PopulateFoldersandGroups()
        {
            // With no group chosen, both collections are reset and "Fatigue Assessment" is seeded
            // as the first group entry.
            if (GroupName == null)
            {
                Folders.Clear();
                Groups.Clear();
                Groups.Add("Fatigue Assessment");
            }

            // A direct cast, so the first root child named "Fatigue Assessment" must be a
            // FatigueAssessmentRootFolderDefinition.
            var GroupNameList = ((FatigueAssessmentRootFolderDefinition)
                                                        (GroupTree.RootNode
                                                                    .ChildrenCollection.FirstOrDefault(
                                                                        x => x.Name.Equals("Fatigue Assessment"))));
            //Populating Folder names and Group name into their respective Observable Collections
            if (GroupName == null)
            {
                // Only folder-type children are appended, in tree order, after the seeded entry;
                // Folders stays empty here.
                foreach (var item in GroupNameList.ChildrenCollection)
                {
                    if (item is FatigueAssessmentFolderDefinition)
                    {
                        Groups.Add(item.Name);
                    }
                }
            }
            // An empty-string GroupName matches neither this check nor the null checks above, so
            // collections and the selected folder are left unchanged.
            if (!string.IsNullOrEmpty(GroupName))
            {
                SelectedFolderName = null;
            }
        }
        #endregion PRIVATE METHODS
    }
}
