/*
 * Fills the FatigueHotSpots collection with hot spot components taken from the "Fatigue
 * Assessment" root folder in FatigueAssessmentsDefinitionP. The choice follows the user's folder,
 * hot spot name, joint type, loading condition and result type selections. The root holds hot spot
 * definitions directly, plus folder definitions whose children are hot spots, and only these two
 * levels are searched. A hot spot is used only when the first of its components has a joint equal
 * to the selected joint type key. For the Both result type the spot's components are filtered by
 * loading condition; for Calculated each spot adds at most one "Top" and one "Bottom" component.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// Retrieves the results
        /// </summary>
        private void GetFatigueAssessmentResults(object param)
        {
            // The collection is emptied first, so every exit below, including the early returns
            // and the message boxes, leaves it holding only what this call adds. A result type
            // other than Both or Calculated matches neither block and leaves it empty.
            FatigueHotSpots.Clear();

            // Shared by every branch. Each assignment goes through an "as" cast, so a node that is
            // not a hot spot definition yields null and the null check that follows skips it.
            FatigueHotSpotDefinition spot = null;

            // Both is tested before Calculated, and every path in this block returns, so the
            // Calculated block below is reached only for other result types.
            if (FASelectedResultType == ResultType.Both)
            {
                // All four selections are needed here because components are filtered by loading
                // condition. The joint type is checked through its Value, but its Key is what
                // component joints are compared with.
                if (FASelectedFolder != null && SelectedHotSpotName != null && SelectedJointType.Value != null && SelectedLoadingCondition != null)
                {
                    // The root is found by its display name. The same literal is what
                    // FASelectedFolder holds when the user picks the root itself rather than a
                    // sub-folder.
                    FatigueAssessmentRootFolderDefinition rootFolder = FatigueAssessmentsDefinitionP.FirstOrDefault(x => x.Name.Equals("Fatigue Assessment")) as FatigueAssessmentRootFolderDefinition;
                    // Peak stress results are matched against components stored under
                    // AllPossibleFatigueStressBlocks, and any other selection is used unchanged.
                    // For example, selecting PeakStress picks components whose Condition.Value is
                    // AllPossibleFatigueStressBlocks.
                    LoadingCondition condition = SelectedLoadingCondition == LoadingCondition.PeakStress ? LoadingCondition.AllPossibleFatigueStressBlocks : (LoadingCondition)SelectedLoadingCondition;

                    // "All" takes every hot spot in the chosen folder; any other value is treated
                    // as the exact name of one hot spot.
                    if (SelectedHotSpotName == "All")
                    {
                        // With the root selected, hot spots directly under the root and hot spots
                        // one folder level down are both collected.
                        if (FASelectedFolder == "Fatigue Assessment")
                        {
                            foreach (GroupNodeModel item in rootFolder.Children)
                            {
                                // A root child may be a hot spot itself; the test further down
                                // handles children that are sub-folders.
                                if (item is FatigueHotSpotDefinition)
                                {
                                    spot = item as FatigueHotSpotDefinition;
                                    if (spot is not null && spot.Components?.Count > 0)
                                    {
                                        // The first component's joint decides for the whole spot;
                                        // the remaining components are not compared with the joint
                                        // type.
                                        if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                        {
                                            // Only components whose loading condition equals the
                                            // mapped condition are added, so a matching spot with
                                            // no component in that condition adds nothing.
                                            FatigueHotSpots.AddRange(spot.Components.Where(
                                                                    x => x.Component.Condition.Value == condition));
                                        }
                                    }
                                }
                                // Sub-folder children are scanned one level deep only. The null
                                // check on Children lets a folder without a child list be passed
                                // over.
                                if (item is FatigueAssessmentFolderDefinition && (item as FatigueAssessmentFolderDefinition).Children != null)
                                {
                                    foreach (GroupNodeModel child in (item as FatigueAssessmentFolderDefinition).Children)
                                    {
                                        // Children that are not hot spot definitions become null
                                        // here and are skipped.
                                        spot = child as FatigueHotSpotDefinition;
                                        if (spot is not null && spot.Components?.Count > 0)
                                        {
                                            if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                            {
                                                // Same condition filter as for hot spots directly
                                                // under the root.
                                                FatigueHotSpots.AddRange(spot.Components.Where(
                                                                    x => x.Component.Condition.Value == condition));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The named sub-folder is looked up only among the root's direct
                            // children, by exact name.
                            GroupNodeModel node = rootFolder.Children.FirstOrDefault(p => p.Name.Equals(FASelectedFolder));

                            // If no folder has that name, nothing is added and the collection
                            // stays empty.
                            if (node is not null)
                            {
                                // The found node is cast to a folder definition to reach the hot
                                // spots it holds.
                                foreach (GroupNodeModel item in (node as FatigueAssessmentFolderDefinition).Children)
                                {
                                    spot = item as FatigueHotSpotDefinition;
                                    if (spot is not null && spot.Components?.Count > 0)
                                    {
                                        if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                        {
                                            // Each hot spot in the named folder that passes the
                                            // joint test adds its components in the selected
                                            // condition.
                                            FatigueHotSpots.AddRange(spot.Components.Where(
                                                                    x => x.Component.Condition.Value == condition));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (FASelectedFolder == "Fatigue Assessment")
                        {
                            // A single named hot spot is looked up only among the root's direct
                            // children. A hot spot inside a sub-folder is therefore not found
                            // while the root is the selected folder.
                            GroupNodeModel model = rootFolder.Children.FirstOrDefault(p => p.Name.Equals(SelectedHotSpotName));
                            if (model is not null)
                            {
                                spot = model as FatigueHotSpotDefinition;
                                if (spot is not null && spot.Components?.Count > 0)
                                {
                                    // The joint test and the condition filter match the "All"
                                    // branches; here they are applied to one spot only.
                                    if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                    {
                                        FatigueHotSpots.AddRange(spot.Components.Where(
                                                                    x => x.Component.Condition.Value == condition));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The folder is resolved first and the hot spot is then looked up
                            // inside it. If either lookup fails, the method returns with the
                            // collection left empty.
                            GroupNodeModel node = rootFolder.Children.FirstOrDefault(p => p.Name.Equals(FASelectedFolder));
                            if (node is null)
                            {
                                return;
                            }

                            // The hot spot name is searched only among this folder's direct
                            // children.
                            GroupNodeModel model = (node as FatigueAssessmentFolderDefinition).Children.FirstOrDefault(p => p.Name.Equals(SelectedHotSpotName));

                            if (model is null)
                            {
                                return;
                            }

                            spot = model as FatigueHotSpotDefinition;
                            if (spot is not null && spot.Components?.Count > 0)
                            {
                                if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                {
                                    // Adds the named spot's components in the selected condition
                                    // when its first component's joint matches.
                                    FatigueHotSpots.AddRange(spot.Components.Where(
                                                                    x => x.Component.Condition.Value == condition));
                                }
                            }
                        }
                    }

                    // Returning here keeps the Calculated block from also running for Both.
                    return;
                }
                else
                {
                    // Shown when any of the four selections is missing; the collection has already
                    // been cleared by then.
                    m_dialogService.ShowMessageBox("Fatigue Assessment", "Please select Hot Spot Folder, Hot Spot Name, Joint Type, and Loading Condition", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }

            // Calculated does not read the loading condition, so that selection is neither
            // required nor used in this block.
            if (FASelectedResultType == ResultType.Calculated)
            {
                if (FASelectedFolder != null && SelectedHotSpotName != null && SelectedJointType.Value != null)
                {
                    // Rebuilt for each spot and each location. It holds the candidate components
                    // until they are trimmed down to one.
                    ObservableCollection<FatigueHotSpotDefinition> list = null;

                    FatigueAssessmentRootFolderDefinition rootFolder = FatigueAssessmentsDefinitionP.FirstOrDefault(x => x.Name.Equals("Fatigue Assessment")) as FatigueAssessmentRootFolderDefinition;

                    if (SelectedHotSpotName == "All")
                    {
                        if (FASelectedFolder == "Fatigue Assessment")
                        {
                            foreach (GroupNodeModel item in rootFolder.Children)
                            {
                                if (item is FatigueHotSpotDefinition)
                                {
                                    // A fresh list per hot spot keeps one spot's components out of
                                    // the next spot's results.
                                    list = [];
                                    spot = item as FatigueHotSpotDefinition;
                                    if (spot is not null && spot.Components?.Count > 0)
                                    {
                                        if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                        {
                                            // Components are chosen by the text of their Location,
                                            // "Top" here. Distinct drops repeats under the items'
                                            // default equality before the list is trimmed.
                                            list.AddRange(spot.Components.Where(p => p.Component.Location.ToString() == "Top").Distinct());

                                            // The same query is counted again to get how many
                                            // items were just added to the list.
                                            int i = spot.Components.Where(p => p.Component.Location.ToString() == "Top").Distinct().Count();

                                            // Removing from the last index down to index 1 leaves
                                            // only the first matching component. With 3 Top
                                            // components, i goes 3 to 2 (index 2 removed) and then
                                            // 2 to 1 (index 1 removed), leaving index 0. With 0 or
                                            // 1 items the loop does not run.
                                            while (i > 1)
                                            {
                                                i--;
                                                list.RemoveAt(i);
                                            }

                                            // At most one Top component of this spot is added.
                                            FatigueHotSpots.AddRange(list);

                                            // A new list is started so the Bottom selection cannot
                                            // include the Top component already added.
                                            list = [];
                                            if (spot.Components is not null && spot.Components.Count > 0)
                                            {
                                                if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                                {
                                                    // Bottom components are gathered the same way as Top
                                                    // ones, by location text and Distinct.
                                                    list.AddRange(spot.Components.Where(p => p.Component.Location.ToString() == "Bottom").Distinct());
                                                }
                                            }

                                            // The count of distinct Bottom components equals the
                                            // number just placed in the list, so the trimming
                                            // below stays within its bounds.
                                            i = spot.Components.Where(p => p.Component.Location.ToString() == "Bottom").Distinct().Count();

                                            // Trims the list to its first Bottom component, as was
                                            // done for Top.
                                            while (i > 1)
                                            {
                                                i--;
                                                list.RemoveAt(i);
                                            }

                                            // Each spot therefore adds up to two entries, Top
                                            // first and then Bottom.
                                            FatigueHotSpots.AddRange(list);
                                        }
                                    }
                                }
                                // Hot spots inside a sub-folder of the root get the same joint
                                // test and Top/Bottom selection.
                                if (item is FatigueAssessmentFolderDefinition)
                                {
                                    foreach (GroupNodeModel child in (item as FatigueAssessmentFolderDefinition).Children)
                                    {
                                        // A fresh list per child hot spot, as for spots directly
                                        // under the root.
                                        list = [];
                                        spot = child as FatigueHotSpotDefinition;
                                        if (spot is not null && spot.Components?.Count > 0)
                                        {
                                            if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                            {
                                                // Same Top selection and trim-to-first as above,
                                                // applied to this child hot spot.
                                                list.AddRange(spot.Components.Where(p => p.Component.Location.ToString() == "Top").Distinct());

                                                int i = spot.Components.Where(p => p.Component.Location.ToString() == "Top").Distinct().Count();

                                                while (i > 1)
                                                {
                                                    i--;
                                                    list.RemoveAt(i);
                                                }

                                                FatigueHotSpots.AddRange(list);

                                                list = [];
                                                if (spot.Components is not null && spot.Components.Count > 0)
                                                {
                                                    if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                                    {
                                                        // Bottom selection for the child hot spot, trimmed
                                                        // to its first entry below.
                                                        list.AddRange(spot.Components.Where(p => p.Component.Location.ToString() == "Bottom").Distinct());
                                                    }
                                                }

                                                i = spot.Components.Where(p => p.Component.Location.ToString() == "Bottom").Distinct().Count();

                                                while (i > 1)
                                                {
                                                    i--;
                                                    list.RemoveAt(i);
                                                }

                                                FatigueHotSpots.AddRange(list);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // As in the Both branch, only a direct child of the root with this
                            // exact name is used.
                            GroupNodeModel node = rootFolder.Children.FirstOrDefault(p => p.Name.Equals(FASelectedFolder));

                            if (node is not null)
                            {
                                // Every hot spot in the named folder that passes the joint test
                                // contributes one Top and one Bottom component at most.
                                foreach (GroupNodeModel item in (node as FatigueAssessmentFolderDefinition).Children)
                                {
                                    list = [];
                                    spot = item as FatigueHotSpotDefinition;
                                    if (spot is not null && spot.Components?.Count > 0)
                                    {
                                        if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                        {
                                            // Same Top selection and trimming as above.
                                            list.AddRange(spot.Components.Where(p => p.Component.Location.ToString() == "Top").Distinct());

                                            int i = spot.Components.Where(p => p.Component.Location.ToString() == "Top").Distinct().Count();

                                            while (i > 1)
                                            {
                                                i--;
                                                list.RemoveAt(i);
                                            }

                                            FatigueHotSpots.AddRange(list);

                                            list = [];
                                            if (spot.Components is not null && spot.Components.Count > 0)
                                            {
                                                if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                                {
                                                    // Bottom selection for this spot, trimmed to one
                                                    // entry below.
                                                    list.AddRange(spot.Components.Where(p => p.Component.Location.ToString() == "Bottom").Distinct());
                                                }
                                            }

                                            i = spot.Components.Where(p => p.Component.Location.ToString() == "Bottom").Distinct().Count();

                                            while (i > 1)
                                            {
                                                i--;
                                                list.RemoveAt(i);
                                            }

                                            FatigueHotSpots.AddRange(list);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A single named hot spot is taken from the root level.
                        if (FASelectedFolder == "Fatigue Assessment")
                        {
                            // Looked up only among the root's direct children, so spots inside
                            // sub-folders are not found here.
                            GroupNodeModel model = rootFolder.Children.FirstOrDefault(p => p.Name.Equals(SelectedHotSpotName));
                            if (model is not null)
                            {
                                list = [];
                                spot = model as FatigueHotSpotDefinition;
                                if (spot is not null && spot.Components?.Count > 0)
                                {
                                    if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                    {
                                        // One Top component and then one Bottom component of this
                                        // hot spot are added, using the same trimming as above.
                                        list.AddRange(spot.Components.Where(p => p.Component.Location.ToString() == "Top").Distinct());

                                        int i = spot.Components.Where(p => p.Component.Location.ToString() == "Top").Distinct().Count();

                                        while (i > 1)
                                        {
                                            i--;
                                            list.RemoveAt(i);
                                        }

                                        FatigueHotSpots.AddRange(list);

                                        list = [];
                                        if (spot.Components is not null && spot.Components.Count > 0)
                                        {
                                            if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                            {
                                                list.AddRange(spot.Components.Where(p => p.Component.Location.ToString() == "Bottom").Distinct());
                                            }
                                        }

                                        i = spot.Components.Where(p => p.Component.Location.ToString() == "Bottom").Distinct().Count();

                                        while (i > 1)
                                        {
                                            i--;
                                            list.RemoveAt(i);
                                        }

                                        FatigueHotSpots.AddRange(list);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The folder is found first and then the hot spot inside it. A failed
                            // lookup here falls through to the return below instead of returning
                            // at once, which leaves the same empty result.
                            GroupNodeModel node = rootFolder.Children.FirstOrDefault(p => p.Name.Equals(FASelectedFolder));
                            if (node is not null)
                            {
                                // The hot spot name is searched only among the folder's direct
                                // children.
                                GroupNodeModel model = (node as FatigueAssessmentFolderDefinition).Children.FirstOrDefault(p => p.Name.Equals(SelectedHotSpotName));

                                if (model is not null)
                                {
                                    list = [];
                                    spot = model as FatigueHotSpotDefinition;
                                    if (spot is not null && spot.Components?.Count > 0)
                                    {
                                        if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                        {
                                            // Same Top and Bottom selection as the other
                                            // Calculated paths, applied to the one named spot.
                                            list.AddRange(spot.Components.Where(p => p.Component.Location.ToString() == "Top").Distinct());

                                            int i = spot.Components.Where(p => p.Component.Location.ToString() == "Top").Distinct().Count();

                                            while (i > 1)
                                            {
                                                i--;
                                                list.RemoveAt(i);
                                            }

                                            FatigueHotSpots.AddRange(list);

                                            list = [];
                                            if (spot.Components is not null && spot.Components.Count > 0)
                                            {
                                                if (spot.Components.First().Component.Joint.Value == SelectedJointType.Key)
                                                {
                                                    list.AddRange(spot.Components.Where(p => p.Component.Location.ToString() == "Bottom").Distinct());
                                                }
                                            }

                                            i = spot.Components.Where(p => p.Component.Location.ToString() == "Bottom").Distinct().Count();

                                            while (i > 1)
                                            {
                                                i--;
                                                list.RemoveAt(i);
                                            }

                                            FatigueHotSpots.AddRange(list);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Returns after any Calculated path, whether or not anything was added.
                    return;
                }
                else
                {
                    // Shown when folder, hot spot name or joint type is missing; the loading
                    // condition is not part of this check.
                    m_dialogService.ShowMessageBox("Fatigue Assessment", "Please select Hot Spot Folder, Hot Spot Name, Joint Type", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }
        }
    }
}
