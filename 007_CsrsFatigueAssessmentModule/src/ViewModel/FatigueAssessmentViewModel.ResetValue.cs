/*
 * Restores one field of the fatigue assessment to its original value, picking the field by a
 * property name string. For fields shown through a dictionary-backed selector, the matching
 * selected index is then recomputed from the restored value, so the view's selection follows the
 * data. Plain fields copy OriginalValue into Value, while a few go through SetValue instead. Names
 * with no case, and the WeldJointCategoryLeg2 case, change nothing.
 */
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.Interfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Unity;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Win32;
using System.Windows;
using Csrs.Common;
using System.Windows.Threading;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// The name is trimmed and then matched exactly and case-sensitively against the case
        /// labels, so "BeamID " resets BeamID but "beamid" does nothing; a null name throws when
        /// Trim is called.
        /// </summary>
        private void ResetValue(string property)
        {
            switch (property.Trim())
            {
                case "WeldJointCategory":
                    // The value must be restored before the index lookups below, because they
                    // search the dictionaries by the current Value.
                    _fatigueAssessment.WeldJointCategory.Value = _fatigueAssessment.WeldJointCategory.OriginalValue;
                    // Each index is found by taking the first dictionary entry whose Key equals
                    // the value and asking for its position. If no key matches, FirstOrDefault
                    // yields the default element and the position depends on whether that element
                    // is in the list.
                    SelectedWeldJointCategoryIndex = WeldJointCategoryDict.IndexOf(WeldJointCategoryDict.FirstOrDefault(p => p.Key == _fatigueAssessment.WeldJointCategory.Value));
                    // The leg selectors are not reset here. Their indexes are recomputed from the
                    // legs' current values, so a reset of the main category refreshes all three
                    // selectors together.
                    SelectedWeldJointCategoryLeg1Index = WeldJointCategoryDict.IndexOf(WeldJointCategoryDict.FirstOrDefault(p => p.Key == _fatigueAssessment.WeldJointCategoryLeg1.Value));
                    SelectedWeldJointLeg2Index = WeldJointCategoryDict.IndexOf(WeldJointCategoryDict.FirstOrDefault(p => p.Key == _fatigueAssessment.WeldJointCategoryLeg2.Value));
                    break;

                // Matching this name leaves both the value and its selector untouched.
                case "WeldJointCategoryLeg2":
                    break;

                case "PostWeldTreated":
                    _fatigueAssessment.PostWeldTreated.Value = _fatigueAssessment.PostWeldTreated.OriginalValue;
                    // As with the weld category, the index is looked up after the value is
                    // restored so it reflects the original choice.
                    SelectedPostWeldTreatedIndex = PostWeldTreatedDict.IndexOf(PostWeldTreatedDict.FirstOrDefault(p => p.Key == _fatigueAssessment.PostWeldTreated.Value));
                    break;

                case "BurrGrindingProp":
                    _fatigueAssessment.BurrGrindingProp.Value = _fatigueAssessment.BurrGrindingProp.OriginalValue;
                    SelectedBurrGrindingPropIndex = BurrGrindingPropDict.IndexOf(BurrGrindingPropDict.FirstOrDefault(p => p.Key == _fatigueAssessment.BurrGrindingProp.Value));
                    break;

                case "Environment":
                    _fatigueAssessment.Environment.Value = _fatigueAssessment.Environment.OriginalValue;
                    // The environment value is looked up in EnvironmentParticipationDict, a
                    // dictionary whose name differs from the property's.
                    SelectedEnvironmentIndex = EnvironmentParticipationDict.IndexOf(EnvironmentParticipationDict.FirstOrDefault(p => p.Key == _fatigueAssessment.Environment.Value));
                    break;

                case "WeldLength1":
                    // Fields without a selector only need their Value restored, with no index to
                    // keep in step.
                    _fatigueAssessment.WeldLength1.Value = _fatigueAssessment.WeldLength1.OriginalValue;
                    break;

                case "WeldLength2":
                    _fatigueAssessment.WeldLength2.Value = _fatigueAssessment.WeldLength2.OriginalValue;
                    break;

                case "PlateID":
                    _fatigueAssessment.PlateID.Value = _fatigueAssessment.PlateID.OriginalValue;
                    break;

                case "BeamID":
                    _fatigueAssessment.BeamID.Value = _fatigueAssessment.BeamID.OriginalValue;
                    break;

                case "ToeDistance":
                    // The toe distance keeps its original value only when the main category or
                    // Leg2 is a fillet weld toe category, treated or not. Leg1 is not checked. For
                    // example, a main category of FilletWeldToeNotTreated restores the original,
                    // while non-fillet categories on both fields clear it.
                    if (_fatigueAssessment.WeldJointCategory.Value == WeldJointCategory.FilletWeldToeTreated
                        || _fatigueAssessment.WeldJointCategory.Value == WeldJointCategory.FilletWeldToeNotTreated
                        || _fatigueAssessment.WeldJointCategoryLeg2.Value == WeldJointCategory.FilletWeldToeTreated
                        || _fatigueAssessment.WeldJointCategoryLeg2.Value == WeldJointCategory.FilletWeldToeNotTreated)
                    {
                        _fatigueAssessment.ToeDistance.Value = _fatigueAssessment.ToeDistance.OriginalValue;
                    }
                    else
                    {
                        // Outside the fillet weld toe categories the toe distance is cleared
                        // through SetValue(null) rather than by restoring the original.
                        _fatigueAssessment.ToeDistance.SetValue(null);
                    }
                    break;

                case "ReH":
                    _fatigueAssessment.ReH.Value = _fatigueAssessment.ReH.OriginalValue;
                    break;

                case "BeamDepth":
                    _fatigueAssessment.BeamDepth.Value = _fatigueAssessment.BeamDepth.OriginalValue;
                    break;

                case "StructureDetail":
                    _fatigueAssessment.StructureDetail.Value = _fatigueAssessment.StructureDetail.OriginalValue;
                    // The structure detail selector is re-synced the same way, from
                    // StructureDetailDict keyed by the restored value.
                    SelectedStructureDetailIndex = StructureDetailDict.IndexOf(StructureDetailDict.FirstOrDefault(p => p.Key == _fatigueAssessment.StructureDetail.Value));
                    break;

                case "HotSpotLocation":
                    _fatigueAssessment.HotSpotLocation.Value = _fatigueAssessment.HotSpotLocation.OriginalValue;
                    // The hot spot location selector is re-synced from HotSpotLocationDict after
                    // the value is restored.
                    SelectedHotSpotLocationIndex = HotSpotLocationDict.IndexOf(HotSpotLocationDict.FirstOrDefault(p => p.Key == _fatigueAssessment.HotSpotLocation.Value));
                    break;

                case "Thickness1":
                    _fatigueAssessment.Thickness1.Value = _fatigueAssessment.Thickness1.OriginalValue;
                    break;

                case "Thickness2":
                    _fatigueAssessment.Thickness2.Value = _fatigueAssessment.Thickness2.OriginalValue;
                    break;

                case "PlateAngle":
                    // PlateAngle is restored through SetValue instead of a Value assignment, like
                    // StressReadoutXwt and PltThcknessOnCrack below.
                    _fatigueAssessment.PlateAngle.SetValue(_fatigueAssessment.PlateAngle.OriginalValue);
                    break;

                case "HotSpotNodeID":
                    // The node IDs and axis vectors are each restored on their own, so resetting
                    // one leaves the others as they are.
                    _fatigueAssessment.HotSpotNodeID.Value = _fatigueAssessment.HotSpotNodeID.OriginalValue;
                    break;

                case "XAxisNodeID":
                    _fatigueAssessment.XAxisNodeID.Value = _fatigueAssessment.XAxisNodeID.OriginalValue;
                    break;

                case "YAxisNodeID":
                    _fatigueAssessment.YAxisNodeID.Value = _fatigueAssessment.YAxisNodeID.OriginalValue;
                    break;

                case "XAxisVector":
                    _fatigueAssessment.XAxisVector.Value = _fatigueAssessment.XAxisVector.OriginalValue;
                    break;

                case "YAxisVector":
                    _fatigueAssessment.YAxisVector.Value = _fatigueAssessment.YAxisVector.OriginalValue;
                    break;

                case "SimpleCFormOrTJoint":
                    _fatigueAssessment.SimpleCFormOrTJoint.Value = _fatigueAssessment.SimpleCFormOrTJoint.OriginalValue;
                    break;

                case "StressReadoutXwt":
                    // Like PlateAngle, this field is restored through SetValue.
                    _fatigueAssessment.StressReadoutXwt.SetValue(_fatigueAssessment.StressReadoutXwt.OriginalValue);
                    break;

                case "PltThcknessOnCrack":
                    // This is the last case. Any other name falls out of the switch with no
                    // change.
                    _fatigueAssessment.PltThcknessOnCrack.SetValue(_fatigueAssessment.PltThcknessOnCrack.OriginalValue);
                    break;
            }
        }
    }
}
