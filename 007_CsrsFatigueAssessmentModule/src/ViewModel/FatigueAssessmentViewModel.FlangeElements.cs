/*
 * Parses a pipe-delimited selection message of flange element ids and mesh sizes into the fatigue
 * data model. It then runs the flange and pipe definitions, the stress read-out and the result
 * display. Each positive id adds one entry to FlangeElements, FlangeElementDetails and
 * FlangeMeshSize, so the three lists share indexes. A flange structure with a bolt-hole hotspot
 * takes one path. Every other case goes through a path that trims the detail list, rebuilds the
 * model from it and may end with a mesh-size check against the origin X coordinate. Both paths
 * tell the socket peer to clear its earlier selection before sending the picked element ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using System.Text;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.DataModel.Entities.Enums;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.DataModelModule;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// ViewModel for FatigueAssessment. Contains the properties and method that enable to do visual element selection and run fatigue assessment.
    /// </summary>
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region Private Methods
     
        /// <summary>
        /// delegate method to assign flange elements and geometric co-ordinates
        /// comma seperated values of strMessage contains ElementId,CoOrdinateX,CoOrdinateY
        /// </summary>
        /// <param name="strMessage">string containing flange element Id and co ordinates</param>
        private void AssignFlangeElements(string strMessage)
        {
            // Each pipe-separated segment describes one element as "id,x,y", for example
            // "101,12.5,8|102,10,9|".
            string[] individualPipe = strMessage.Split(Char.Parse("|"));
            // The message is processed only when its third segment is non-empty; otherwise all
            // lists keep their previous contents.
            if (!string.IsNullOrEmpty(individualPipe[2]))
            {
                // All four lists are cleared together, so the indexes built below start from zero
                // and stay aligned.
                FatigueDataModel.FlangeFatigueElements.Clear();
                FatigueDataModel.FlangeElements.Clear();
               
                FatigueDataModel.FlangeElementDetails.Clear();
                FatigueDataModel.FlangeMeshSize.Clear();
                int cnt = 0;
                int iNum = 0;
                foreach (string aPipe in individualPipe)
                {
                    string[] aCSVOfPipe = aPipe.Split(Char.Parse(","));
                    // Segments whose first field is not a positive integer are skipped, such as
                    // the empty segment after a trailing '|'; TryParse leaves iNum at 0 when
                    // parsing fails.
                    int.TryParse(aCSVOfPipe[0], out iNum);
                    if (iNum > 0)
                    {
                        // One element, one detail entry and one mesh size are added per id, so cnt
                        // addresses the same selection in all three lists; the detail entry gets
                        // no id here.
                        FatigueElement fatigueflangeElement = new FatigueElement();
                        FatigueDataModel.FlangeElements.Add(fatigueflangeElement);
                        FatigueElement fatigueflangeElement1 = new FatigueElement();
                        FatigueDataModel.FlangeElementDetails.Add(fatigueflangeElement1);
                        FatigueHotSpotDefinition.MeshSize fatigueflangehotspotDefn = new FatigueHotSpotDefinition.MeshSize();
                        FatigueDataModel.FlangeMeshSize.Add(fatigueflangehotspotDefn);
                        FatigueDataModel.FlangeElements[cnt].Element.ElementId = Convert.ToInt32(aCSVOfPipe[0]);
                        FatigueDataModel.FlangeMeshSize[cnt].X = Convert.ToDouble(aCSVOfPipe[1]);
                        FatigueDataModel.FlangeMeshSize[cnt].Y = Convert.ToDouble(aCSVOfPipe[2]);
                        cnt++;
                    }
                }
                // A flange structure with a bolt-hole hotspot keeps every parsed element; all
                // other cases go through the trimming path in the else branch.
                if (FatigueDataModel.StructureDefinition.Structuredetails == FatigueStructureDetails.Flange && FatigueDataModel.HotSpotDefinition.hotspotLoc == FatigueHotSpotLocation.Bolthole)
                {
                    // FlangeFatigueElements was cleared above, so the [0] access below needs this
                    // update to have put at least one element into it.
                    FatigueDataModel.UpdateModelData(FatigueDataModel.FlangeElements);
                    int iElementCount = FatigueDataModel.FlangeElementDetails.Count;
                    // Here FlangeElementDetails holds one entry per parsed id, so this is the
                    // parsed element count.
                    CurrentListElementsCount = iElementCount;
                    if (FatigueDataModel.FlangeFatigueElements[0].Element.ElementId > 0)
                    {
                        // OriginXCoordinate is saved before the definitions run. If they change
                        // it, the saved value is put back, unless it was null to begin with.
                        double? strCurrentOriginX = FatigueDataModel.FlangeDataModelEntity.OriginXCoordinate;
                        FlangeDefinition();
                        PipeDefinition();

                        if (strCurrentOriginX != FatigueDataModel.FlangeDataModelEntity.OriginXCoordinate && strCurrentOriginX.HasValue)
                        {
                            FatigueDataModel.FlangeDataModelEntity.OriginXCoordinate = strCurrentOriginX;                            
                        }
                    }
                    ManagedFTGStressReadOut stressReadOut = new ManagedFTGStressReadOut();
                    stressReadOut.FTGData(FatigueDataModel);
                    // Results are copied into the model only when Execute returns 0; any other
                    // return leaves the model's existing results in place.
                    if (stressReadOut.Execute() == 0)
                    {
                        stressReadOut.GetResult(FatigueDataModel);
                    }
                    // The peer first drops its old selection, then receives the new list, for
                    // example "csrs_fatassess.done_picking_elements|<code>|101|102|" with a
                    // trailing separator.
                    m_socketService.SendMessage("csrs_fatassess.clear_all_prev_sel|");
                    StringBuilder sbPickedElements = new StringBuilder("csrs_fatassess.done_picking_elements|");
                    sbPickedElements.Append(GetHotSpotTypeCode(FatigueDataModel) + "|");
                    string strElementIds = string.Join("|", FatigueDataModel.FlangeFatigueElements.Select(x => x.Element.ElementId));
                    sbPickedElements.Append(strElementIds + "|");
                    m_socketService.SendMessage(sbPickedElements.ToString());
                    DisplayFatigueResult(FatigueDataModel);
                    RefreshCSVElementIds();
                    UpdateRowCount(SelectedElementCount);
                }
                else
                {
                    FatigueDataModel.UpdateModelData(FatigueDataModel.FlangeElements);

                    if (FatigueDataModel.FlangeFatigueElements[0].Element.ElementId > 0)
                    {
                        // Unlike the bolt-hole path, only the pipe definition runs at this stage,
                        // with the same save-and-restore of the origin X coordinate.
                        double? strOriginX = FatigueDataModel.FlangeDataModelEntity.OriginXCoordinate;
                        PipeDefinition();
                        if (strOriginX != FatigueDataModel.FlangeDataModelEntity.OriginXCoordinate && strOriginX.HasValue)
                        {
                            FatigueDataModel.FlangeDataModelEntity.OriginXCoordinate = strOriginX;
                        }
                    }
                    ManagedFTGStressReadOut flangeStressReadOut = new ManagedFTGStressReadOut();
                    flangeStressReadOut.FTGData(FatigueDataModel);
                    if (flangeStressReadOut.Execute() == 0)
                    {
                        flangeStressReadOut.GetResult(FatigueDataModel);
                    }

                    // Counts the detail entries with a non-zero id; the trim below assumes these
                    // entries occupy the first positions of the list.
                    int emptyElementCount = FatigueDataModel.FlangeElementDetails.Where(n => n.Element.ElementId != 0).Count();
                    if (emptyElementCount > 0)
                    {                            
                        List<int> lstElementId = new List<int>();
                        foreach (var aElement in FatigueDataModel.FlangeElementDetails)
                        {
                            if (Convert.ToInt32(aElement.Element.ElementId) > 0)
                            {
                                lstElementId.Add(Convert.ToInt32(aElement.Element.ElementId));
                            }

                        }
                        // Removes entries from the end down to index emptyElementCount, leaving
                        // exactly that many; with 5 entries and a count of 2, indexes 4, 3 and 2
                        // are removed.
                        for (int index = FatigueDataModel.FlangeElementDetails.Count - 1; index >= emptyElementCount; index--)
                        {
                            FatigueDataModel.FlangeElementDetails.RemoveAt(index);
                        }
                        // This time the model is rebuilt from the trimmed details, not from
                        // FlangeElements.
                        FatigueDataModel.UpdateModelData(FatigueDataModel.FlangeElementDetails);
                        int iElementCount = FatigueDataModel.FlangeElementDetails.Count;
                        CurrentListElementsCount = iElementCount;
                        if (FatigueDataModel.FlangeFatigueElements[0].Element.ElementId > 0)
                        {
                            // On the first pass through here, PipeDefinition runs a second time
                            // and the origin is not restored. On later passes, a changed origin is
                            // put back if it was non-null before.
                            double? strCurrentOriginX = FatigueDataModel.FlangeDataModelEntity.OriginXCoordinate;
                            FlangeDefinition();
                            PipeDefinition();
                            if (!bOriginXYChanged) //To make sure this check happens only once for when screen opened first time.
                            {
                                PipeDefinition();
                                bOriginXYChanged = true;
                            }
                            else if (strCurrentOriginX != FatigueDataModel.FlangeDataModelEntity.OriginXCoordinate && strCurrentOriginX.HasValue)
                            {
                                FatigueDataModel.FlangeDataModelEntity.OriginXCoordinate = strCurrentOriginX;                                    
                            }
                        }
                        else
                        {
                            // With no valid first fatigue element, details are taken from the
                            // current selection instead of the definitions.
                            TakeSelectedElementDetails();
                        }
                        m_socketService.SendMessage("csrs_fatassess.clear_all_prev_sel|");
                        // In this path the row count is updated before the picked-elements message
                        // is sent, not after the display refresh.
                        UpdateRowCount(SelectedElementCount);
                        StringBuilder sbPickedElements = new StringBuilder("csrs_fatassess.done_picking_elements|");
                        sbPickedElements.Append(GetHotSpotTypeCode(FatigueDataModel) + "|");
                        string strElementIds = string.Join("|", FatigueDataModel.FlangeFatigueElements.Select(x => x.Element.ElementId));
                        sbPickedElements.Append(strElementIds + "|");
                        m_socketService.SendMessage(sbPickedElements.ToString());
                        DisplayFatigueResult(FatigueDataModel);
                        RefreshCSVElementIds();

                        //Check if the mesh size is valid else warning is shown to user of impact on accuracy of the fatigue result.
                        int i = 0;
                        // Advances i to the position in FlangeElements whose id matches the first
                        // fatigue element; FlangeMeshSize shares that index. If no id matches, i
                        // reaches Count and no mesh size is checked.
                        while (i < FatigueDataModel.FlangeElements.Count && FatigueDataModel.FlangeFatigueElements[0].Element.ElementId != FatigueDataModel.FlangeElements[i].Element.ElementId)
                        {
                            i++;
                        }
                        for (; i < FatigueDataModel.FlangeElements.Count; i++)
                        {
                            #region Find stress points with invalid mesh condition
                            bool blnValidX = false;
                            bool blnValidY = false;
                            // A mesh size is valid when it lies between half the origin X and
                            // origin X plus 2, inclusive. With origin 10, the range is 5 to 12, so
                            // X=6 passes and Y=13 fails. A null origin makes both lifted
                            // comparisons false, which triggers the warning.
                            if (FatigueDataModel.FlangeMeshSize[i].X <= FatigueDataModel.FlangeDataModelEntity.OriginXCoordinate + 2 && FatigueDataModel.FlangeDataModelEntity.OriginXCoordinate / 2 <= FatigueDataModel.FlangeMeshSize[i].X)
                            {
                                blnValidX = true;
                            }
                            if (FatigueDataModel.FlangeMeshSize[i].Y <= FatigueDataModel.FlangeDataModelEntity.OriginXCoordinate + 2 && FatigueDataModel.FlangeDataModelEntity.OriginXCoordinate / 2 <= FatigueDataModel.FlangeMeshSize[i].Y)
                            {
                                blnValidY = true;
                            }
                            #endregion Find stress points with invalid mesh condition
                            if (!(blnValidX && blnValidY))
                            {
                                // Only the first invalid element raises the warning; the method
                                // returns without checking the remaining elements.
                                m_dialogService.Show("Fatigue Assessment", "The result of fatigue assessment could not be reliable due to the mesh size. Please see the modeling guideline for F.E. mesh size of fatigue assessment in User Guide", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                                return;
                            }
                        }
                        // Returning here keeps the trimming path from falling through to
                        // TakeSelectedElementDetails at the end of the else branch.
                        return;
                    }
                    //For non deck specific structure when there the selection is reverted back to 1 element selected.
                    TakeSelectedElementDetails();
                }
            }
        }
        #endregion Private Methods
    }
}
