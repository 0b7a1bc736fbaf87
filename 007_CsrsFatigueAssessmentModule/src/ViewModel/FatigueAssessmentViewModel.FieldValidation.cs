/*
 * Handles field-level behaviour for the selected hot spot: it confirms with the user before
 * deleting analysis output, decides which input fields apply to the hot spot's location type, and
 * clears results while recomputing the hot spot's completion status. DisplayMessageandClear
 * detaches SelectedHotSpot_PropertyChanged around either ClearResult or ResetHotSpotProperty, so
 * the changes those calls make are not handled as new edits. IsFieldValidForType matches on the
 * location's string name. The methods share SelectedHotSpot, the result and report flags, and
 * ElementCount.
 */
#region Namespace
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Constants;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Linq;
using System.Windows;
#endregion

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// After Displaying the message the Data in the fatigue assessment will be cleared.
        /// </summary>
        private void DisplayMessageandClear(string property)
        {
            // A Yes answer deletes the output; any other answer rolls back the property the user
            // changed, so an edit and stale results never coexist.
            if (m_dialogService.ShowMessage("Fatigue Assessment", "The output data for this Hot Spot will be deleted. Do you want to continue?", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Exclamation, null) == MessageBoxResult.Yes)
            {
              if (this.SelectedHotSpot != null)
                {

                    // The handler is detached before and reattached after, so clearing results
                    // does not raise SelectedHotSpot_PropertyChanged.
                    this.SelectedHotSpot.PropertyChanged -= SelectedHotSpot_PropertyChanged;
                    ClearResult();
                    this.SelectedHotSpot.PropertyChanged += SelectedHotSpot_PropertyChanged;
                }
            }
            else
            {
                if (this.SelectedHotSpot != null)
                {
                    this.SelectedHotSpot.PropertyChanged -= SelectedHotSpot_PropertyChanged;
                    // The same detach and reattach applies, so restoring the old value is not
                    // handled as another edit.
                    this.ResetHotSpotProperty(property);
                    this.SelectedHotSpot.PropertyChanged += SelectedHotSpot_PropertyChanged;
                }
            }
        }
       

        /// <summary>
        /// Visibility the Field based on the Hotspot type
        /// </summary>
        /// <returns>If readable true otherwise false</returns>
        private bool IsFieldValidForType(string propertyname)
        {
            // These two fields apply to every location type and return before SelectedHotSpot is
            // read.
            if (propertyname == "StructureDetail" || propertyname == "HotSpotLocation")
                return true;
            var isReadable = false;
            // The match is on the location's ToString name. A location with no case leaves
            // isReadable false, so only the two fields above are readable. For example,
            // "Thickness1" on a TypeB hot spot returns false because TypeB does not list it.
            switch (this.SelectedHotSpot.HotSpotLocation.ToString())
            {
                case "CruciformFlange":
                    // CruciformFlange uses the axis nodes and vectors, two thicknesses and a
                    // single weld length.
                    if (propertyname == "HotSpotNodeID" || propertyname == "XAxisNodeID" || propertyname == "XAxisVector" ||
                      propertyname == "YAxisNodeID" || propertyname == "YAxisVector" || propertyname == "WeldJointCategory" ||
                      propertyname == "Thickness1" || propertyname == "Thickness2" || propertyname == "StressReadoutXwt" || propertyname == "ToeDistance"
                       || propertyname == "ReH" || propertyname == "WeldLength1" || propertyname == "PlateAngle"
                       || propertyname == "PostWeldTreated" || propertyname == "BurrGrindingProp" || propertyname == "PlateAngle" || (propertyname == "PlateAngle" && (this.SelectedHotSpot.GetStructureDetail() == FatigueStructureDetails.NonLoadCarryingFilletWeldedWithPlateAngle || this.SelectedHotSpot.GetStructureDetail() == FatigueStructureDetails.NonLoadCarryingFilletWeldedIndividually)))
                    {
                        isReadable = true;
                    }
                    break;
                case "CruciformWeb":
                    // CruciformWeb uses two weld lengths, two toe distances and a second-leg weld
                    // category instead of axis data.
                    if (propertyname == "HotSpotNodeID" || propertyname == "WeldJointCategory" || propertyname == "WeldLength1" || propertyname == "WeldLength2" ||
                        propertyname == "Thickness1" || propertyname == "Thickness2" || propertyname == "ReH" || propertyname == "StressReadoutXwt" ||
                        propertyname == "LegLengthFirstToeDistance" || propertyname == "LegLengthSecondToeDistance"
                     || propertyname == "PostWeldTreated" || propertyname == "BurrGrindingProp" || propertyname == "WeldJointCategoryLeg2")
                    {
                        isReadable = true;
                    }
                    break;
                case "TypeA":
                    // For TypeA, ToeDistance is readable only when WeldJointCategoryBKTToe is
                    // TubeGusset or TubeWeldedIndividualPlate. Any other category makes it false.
                    if (propertyname == "Environment" || propertyname == "PostWeldTreated" ||
                        propertyname == "HotSpotNodeID" || propertyname == "XAxisNodeID" || propertyname == "XAxisVector" ||
                       propertyname == "YAxisNodeID" || propertyname == "YAxisVector" || propertyname == "WeldJointCategoryBKTToe" ||
                       propertyname == "Thickness1" || propertyname == "Thickness2"
                       || ((propertyname == "ToeDistance" && (this.SelectedHotSpot.WeldJointCategoryBKTToe == WeldJointCategory.TubeGusset || this.SelectedHotSpot.WeldJointCategoryBKTToe == WeldJointCategory.TubeWeldedIndividualPlate)) || ((propertyname == "PostWeldTreated" || propertyname == "BurrGrindingProp" || propertyname == "ReH"))))
                    {
                        isReadable = true;
                    }
                    break;
                case "TypeB":
                    // TypeB covers beam fields such as BeamID and BeamDepth, and the
                    // SimpleCFormOrTJoint choice.
                    if (propertyname.Trim() == "Environment" || propertyname == "BeamID" || propertyname == "HotSpotNodeID" || propertyname == "PostWeldTreated" || propertyname == "SimpleCFormOrTJoint"
                        || propertyname == "WeldJointCategory" || propertyname == "BeamDepth" || propertyname == "ReH" || propertyname == "ToeDistance")
                    {
                        isReadable = true;
                    }
                    break;

                case "FreeEdge":
                    // FreeEdge has no node, axis or thickness fields, only beam depth, ReH and the
                    // edge cutting and treatment fields.
                    if (propertyname == "BeamDepth" || propertyname == "ReH" || propertyname == "EdgeTreatmentMethod" || propertyname == "CuttingProcess" || propertyname == "EdgeTreatment")
                        isReadable = true;
                    break;

            }
            return isReadable;

        }


        /// <summary>
        /// Clear the result.
        /// </summary>
        private void ClearResult()
        {
            // The method reads SelectedHotSpot without a null check, so callers must guard it.
            this.SelectedHotSpot.AnalysisResults.Clear();
            this.SelectedHotSpot.AnalysisResultMessages.Clear();
            this.ResetResultDisplay();
            this.IsResultAvailable = false;
            this.IsReportEnabled = false;
            // Status becomes Complete if no welding property has a null StressRatio, or if the
            // number of distinct discretization factors equals ElementCount. With ElementCount 3,
            // factors 1, 2, 3 and one null StressRatio give Complete. Factors 1, 1, 2 with a null
            // give Incomplete.
            if (!this.SelectedHotSpot.ListWeldingProperties.Any(p => p.WeldingProperty.StressRatio == null) || this.SelectedHotSpot.ListWeldingProperties.Select(p => p.WeldingProperty.StressRatioDiscretizationFactor).Distinct().Count() == this.ElementCount)
                this.SelectedHotSpot.Status = GroupTreeNodeStatus.Complete;
            else
                this.SelectedHotSpot.Status = GroupTreeNodeStatus.Incomplete;
        }
    }
}
