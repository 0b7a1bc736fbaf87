/*
 * Turns an element selection sent from the 3D view as a pipe-delimited string into the model's
 * element lists and in-plane positions. It then runs the stress read-out rule engine, trims the
 * result to the number of elements it filled, recalculates mesh size and sends the final ID list
 * back over the socket. Finally it warns once if any element position falls outside the range set
 * by MaxHeight. A separate helper chooses the flange image for a given element count.
 */
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.Stage2.Common.ViewInterfaces;
using System;
using System.Linq;
using System.Text;
using System.Windows;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// Method to assign the selection of all bracket toe elements which is serialized from 3D view.
        /// </summary>
        /// <param name="strMessage"></param>
        private void AssignBracketToeElements(string strMessage)
        {
            // Reading index 3 requires the message to have at least four pipe-separated fields,
            // and nothing is cleared or rebuilt unless that field is non-empty.
            string[] elements = strMessage.Split('|');
            if (!string.IsNullOrEmpty(elements[3]))
            {
                Model.D1IElements.Clear();
                Model.B2IElements.Clear();
                Model.BTIelements.Clear();
                Model.B1IElements.Clear();
                // The counter i advances only for accepted fields, so index i addresses the
                // entries just appended to B1IElements and B2IElements.
                int i = 0;
                foreach (var element in elements)
                {
                    // Each field is read as "ID,X,Y". For example, "12,3.5,4.0" gives ID 12, X 3.5
                    // and Y 4.0. A field whose first part does not parse leaves elementID at 0 and
                    // is skipped.
                    var values = element.Split(',');
                    int.TryParse(values[0], out int elementID);
                    if (elementID > 0)
                    {
                        FatigueElement BTIelement = new FatigueElement();
                        Model.BTIelements.Add(BTIelement);
                        FatigueHotSpotDefinition.MeshSize meshSizeBTIelement = new FatigueHotSpotDefinition.MeshSize();
                        Model.B1IElements.Add(meshSizeBTIelement);
                        FatigueElement DTIelement = new FatigueElement();
                        Model.B2IElements.Add(DTIelement);
                        Model.B2IElements[i].Element.ID = Convert.ToInt32(values[0]);
                        Model.B1IElements[i].X = Convert.ToDouble(values[1]);
                        Model.B1IElements[i].Y = Convert.ToDouble(values[2]);
                        i++;
                    }
                }

                Model.D1IElements = Model.B2IElements;
                if (Model.D1IElements[0].Element.ID > 0)
                {
                    // MaxHeight is saved before CalculateMeshSize runs. If the recalculation
                    // changed it, a previous non-null, non-zero value is put back.
                    double? maxHeightMeshSize = Model.HotSpotDefinition.MaxHeight;
                    CalculateMeshSize();
                    if (maxHeightMeshSize != Model.HotSpotDefinition.MaxHeight && maxHeightMeshSize.HasValue && maxHeightMeshSize != 0)
                    {
                        Model.HotSpotDefinition.MaxHeight = maxHeightMeshSize;
                    }
                }
                var objRuleEngine = new ManagedFTGStressReadOut();
                objRuleEngine.FTGData(Model);
                // Results are copied back into Model only when Execute returns 0.
                if (objRuleEngine.Execute() == 0)
                {
                    objRuleEngine.GetResult(Model);
                }
                // The count is taken after GetResult and includes only elements with a non-zero
                // ID. A bent detail is always fixed at 8.
                var BTICount = Model.BTIelements.Where(n => n.Element.ID != 0).Count();
                // check the structure details is Bent
                if (Model.BendDefinition.BentOrStraight.ToString() == "Bent")
                {
                    BTICount = 8;
                }
                if (BTICount > 0)
                {
                    // Entries are removed from the end down to BTICount, so the first BTICount
                    // stay. With 10 entries and a count of 8, indexes 9 and 8 are removed.
                    for (int i1 = Model.BTIelements.Count - 1; i1 >= BTICount; i1--)
                    {
                        Model.BTIelements.RemoveAt(i1);
                    }
                    Model.D1IElements = Model.BTIelements;

                    var NoOfElements = Model.BTIelements.Count;
                    this.NoOfElements = NoOfElements;
                    if (Model.D1IElements[0].Element.ID > 0)
                    {
                        // This restore runs after ResetMeshSize and CalculateMeshSize and, unlike
                        // the one above, also restores a zero height.
                        double? bestheight = Model.HotSpotDefinition.MaxHeight;
                        ResetMeshSize();
                        CalculateMeshSize();
                        if (bestheight != Model.HotSpotDefinition.MaxHeight && bestheight.HasValue)
                        {
                            Model.HotSpotDefinition.MaxHeight = bestheight;
                        }
                    }

                    // The previous highlight in the 3D view is cleared before the new selection is
                    // sent.
                    m_socketService.Send("csrs_fatassess.clear_all_prev_sel|");
                    RefreshFlangeImage();
                    // The message reads "csrs_fatassess.done_picking_elements|count|id|id|...|".
                    // With ElementCount 2 and IDs 5 and 7 it becomes "...|2|5|7|".
                    StringBuilder elementString = new StringBuilder("csrs_fatassess.done_picking_elements|");

                    elementString.Append(Model.ElementCount + "|");

                    string strIDList = string.Join("|", Model.D1IElements.Select(x => x.Element.ID));

                    elementString.Append(strIDList + "|");

                    m_socketService.Send(elementString.ToString());

                    LoadHotSpotPoints(Model);
                    BTImin();

                    int i2;
                    // This finds the position in B2IElements of the first remaining element's ID.
                    // If no match exists, i2 ends at Count and the range check below does not run.
                    for (i2 = 0; i2 < Model.B2IElements.Count; i2++)
                    {
                        if (Model.D1IElements[0].Element.ID == Model.B2IElements[i2].Element.ID)
                        {
                            break;
                        }
                    }
                    for (; i2 < Model.B2IElements.Count; i2++)
                    {
                        var isXWithinMeshSize = false;
                        var isYWithinMeshSize = false;
                        var absPosDistanceFromWTBoxMiddle = Model.B1IElements[i2].X;
                        // X passes when MaxHeight/2 <= X <= MaxHeight + 2. With MaxHeight 10, X
                        // from 5 to 12 passes. A null MaxHeight makes both comparisons false.
                        if (absPosDistanceFromWTBoxMiddle <= Model.HotSpotDefinition.MaxHeight + 2 && Model.HotSpotDefinition.MaxHeight / 2 <= Model.B1IElements[i2].X)
                        {
                            isXWithinMeshSize = true;
                        }
                        var absPosDistanceFromWTWebMiddle = Model.B1IElements[i2].Y;
                        if (absPosDistanceFromWTWebMiddle <= Model.HotSpotDefinition.MaxHeight + 2 && Model.HotSpotDefinition.MaxHeight / 2 <= Model.B1IElements[i2].Y)
                        {
                            isYWithinMeshSize = true;
                        }
                        // An element fails if either coordinate is out of range. The first failure
                        // shows the warning once and leaves the method, so later elements are not
                        // checked.
                        if (!(isXWithinMeshSize && isYWithinMeshSize))
                        {
                            m_dialogService.ShowMessage("Fatigue Assessment", "The result of fatigue assessment could not be reliable due to the mesh size. Please see the modeling guideline for F.E. mesh size of fatigue assessment in User Guide", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                            return;
                        }
                    }

                }
                else
                {
                    // When no element has a non-zero ID and the detail is not bent, the element
                    // count falls back to 8 and previous element results are reset.
                    this.NoOfElements = 8;
                    ResetElementResults();
                }
            }
        }

        /// <summary>
        /// Method to bind the images based on number of elemnets
        /// </summary>
        /// <param name="NoOfElements"></param>
        private void BindFlangeImages(int NoOfElements)
        {
            // Only counts of 4, 12 and 16 assign an image, and any other count leaves
            // FlangeImageStr as it was.
            switch (NoOfElements)
            {
                case 4:
                    // A straight detail with the hot spot at the back takes the knuckle image
                    // first. A cruciform flange takes CF4 only when that straight-back case does
                    // not apply.
                    if (Model.StructureDefinition.StructureDetails == FatigueStructureDetails.Straight && Model.HotSpot.Location == FatigueHotSpotLocation.Back)
                    {
                        FlangeImageStr = "/Csrs.FatigueAssessmentModule;component/Images/KnuckleF.png";
                    }
                    else if (Model.FlangeDefinition.FlangeType == "CruciformFlange")
                    {
                        FlangeImageStr = "/Csrs.FatigueAssessmentModule;component/Images/CF4.png";
                    }
                    // This check runs after the ones above and can override them. With rule
                    // version 11 or later, a bent detail with a back hot spot also gets the
                    // knuckle image.
                    if ((int)CurrentProject().RuleVersionApplied.Value >= 11 && Model.StructureDefinition.StructureDetails == FatigueStructureDetails.Bent && Model.HotSpot.Location == FatigueHotSpotLocation.Back)
                    {
                        FlangeImageStr = "/Csrs.FatigueAssessmentModule;component/Images/KnuckleF.png";
                    }
                    break;
                case 12:
                    FlangeImageStr = "/Csrs.FatigueAssessmentModule;component/Images/CF12.png";
                    break;
                case 16:
                    FlangeImageStr = "/Csrs.FatigueAssessmentModule;component/Images/CF16.png";
                    break;
            }
        }
    }
}
