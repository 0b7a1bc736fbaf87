/*
 * Chooses which joint type control the fatigue form shows, and which joint type it selects, from
 * the ship type reported by the socket service and the current node's structure detail, hot spot
 * location and calculation type. UpdateJointTypeControl reads NodeDetails and the hotSpotChanged
 * field, then either writes NodeDetails.FormDetails.JointTypeIndex directly or sets the view
 * model's own JointTypeIndex. The flags IsContainerBulkCarrierRecSelected and
 * IsContainerBulkRecSelected are set as an opposite pair on every path that changes them. Some
 * paths also raise IsInnerRingSelected and hand off to UpdateInnerRing and SetControlToWelded.
 */
using Csrs.Common.Base;
using Csrs.Common.Helpers;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Documents.Excel;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// View model class for the fatigue assessment module.
    /// </summary>
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region private methods

        /// <summary>
        /// show joint type drop down for container ships
        /// </summary>
        private void UpdateJointTypeControl()
        {
            // The returned enum is compared by its integer value, so this decision depends on the
            // order of members in PatranShipTypes.
            PatranShipTypes selectedDZShip = m_socketService.IsPatranShipType();
            // Ship types with an ordinal of 11 or more go through the detailed structure and hot
            // spot checks; lower ordinals only get the flag pair set in the final branch.
            if (Convert.ToInt32(selectedDZShip) >= 11)
            {
                // If there is no node, or it has no structure detail or hot spot, the method
                // returns without changing any flag or joint type.
                if (NodeDetails != null)
                {
                    var selectedStructureDetail = NodeDetails.StructureDetailsNavProperty.StructureDetail;
                    if (selectedStructureDetail != null)
                    {
                        if (NodeDetails.HotSpotNavProperty.HotSpotDetails != null)
                        {
                            if (selectedStructureDetail == FatigueStructureDetails.REC)
                            {
                                // KeyValuePair equality compares both key and value, so the entry
                                // is removed only when its text is exactly "Non Welded". The Any
                                // check stops this from running when no NonWelded key is present.
                                if (JointTypeCollection.Any(x => x.Key == FatigueJointType.NonWelded))
                                {
                                    JointTypeCollection.Remove(new KeyValuePair<FatigueJointType, string>(FatigueJointType.NonWelded, "Non Welded"));
                                }
                                // Butt weld and liner adjacent hot spots keep the joint type tied
                                // to the calculation type, which is compared by its string form.
                                if (NodeDetails.HotSpotNavProperty.HotSpotDetails == FatigueHotSpotLocation.TransverseButtWeldLinerAdjacent || NodeDetails.HotSpotNavProperty.HotSpotDetails == FatigueHotSpotLocation.TransverseButtWeld || NodeDetails.HotSpotNavProperty.HotSpotDetails == FatigueHotSpotLocation.LongitudinalButtWeldLinerAdjacent || NodeDetails.HotSpotNavProperty.HotSpotDetails == FatigueHotSpotLocation.LongitudinalButtWeld || NodeDetails.HotSpotNavProperty.HotSpotDetails == FatigueHotSpotLocation.LinerAdjacent)
                                {
                                    // A fresh hot spot change always sets a default joint type
                                    // from Bent or Welded. A NonWelded calculation type is not
                                    // mapped here, so the joint type stays as it was.
                                    if (hotSpotChanged)
                                    {
                                        if (NodeDetails.FormDetails.CalculationTypeIndex.ToString() == "Bent")
                                        {
                                            NodeDetails.FormDetails.JointTypeIndex = FatigueJointType.TankBent;
                                        }
                                        else if (NodeDetails.FormDetails.CalculationTypeIndex.ToString() == "Welded")
                                        {
                                            NodeDetails.FormDetails.JointTypeIndex = FatigueJointType.Butt;
                                        }
                                    }
                                    else
                                    {
                                        // With no hot spot change, an existing REC form keeps a
                                        // joint type derived from its calculation type. A new form
                                        // has its joint type cleared instead.
                                        if (NodeDetails.GeneralDetailsNavProperty.IsExistingFormofREC)
                                        {

                                            if (NodeDetails.FormDetails.CalculationTypeIndex.ToString() == "Bent")
                                            {
                                                NodeDetails.FormDetails.JointTypeIndex = FatigueJointType.TankBent;
                                            }
                                            else if (NodeDetails.FormDetails.CalculationTypeIndex.ToString() == "Welded")
                                            {
                                                NodeDetails.FormDetails.JointTypeIndex = FatigueJointType.Butt;
                                            }
                                            else if (NodeDetails.FormDetails.CalculationTypeIndex.ToString() == "NonWelded")
                                            {
                                                NodeDetails.FormDetails.JointTypeIndex = FatigueJointType.NonWelded;
                                            }
                                        }
                                        else
                                        {
                                            NodeDetails.FormDetails.JointTypeIndex = null;
                                        }
                                    }
                                    // The hot spot change flag is consumed only on this branch, so
                                    // it stays set through the other REC branches until a butt
                                    // weld or liner hot spot is handled.
                                    hotSpotChanged = false;
                                    IsContainerBulkCarrierRecSelected = true;
                                    IsContainerBulkRecSelected = false;
                                    return;

                                }
                                else if (NodeDetails.HotSpotNavProperty.HotSpotDetails == FatigueHotSpotLocation.MaterialTransitionArea || NodeDetails.HotSpotNavProperty.HotSpotDetails == FatigueHotSpotLocation.NearAreaLocalStiffness || NodeDetails.HotSpotNavProperty.HotSpotDetails == FatigueHotSpotLocation.EdgePlateTransverseBulkhead || NodeDetails.HotSpotNavProperty.HotSpotDetails == FatigueHotSpotLocation.EdgePlateLongitudinalGirder)
                                {
                                    // For example, a CONTAINER ship with MaterialTransitionArea
                                    // gets JointTypeIndex 3, and one with NearAreaLocalStiffness
                                    // gets 1. Other ship types keep their current index on this
                                    // branch.
                                    IsInnerRingSelected = true;
                                    if (NodeDetails.HotSpotNavProperty.HotSpotDetails == FatigueHotSpotLocation.MaterialTransitionArea)
                                    {
                                        if (selectedDZShip == PatranShipTypes.CONTAINER)
                                        {
                                            JointTypeIndex = 3;
                                        }
                                    }
                                    else if (selectedDZShip == PatranShipTypes.CONTAINER)
                                    {
                                        JointTypeIndex = 1;
                                    }
                                    IsContainerBulkCarrierRecSelected = false;
                                    IsContainerBulkRecSelected = true;

                                    // The inner ring is updated after the flags and the index are
                                    // set, and before the control is switched to welded.
                                    UpdateInnerRing();
                                    SetControlToWelded(4);
                                    return;
                                }
                                else if (NodeDetails.HotSpotNavProperty.HotSpotDetails == FatigueHotSpotLocation.AreaAwayFromLiner || NodeDetails.HotSpotNavProperty.HotSpotDetails == FatigueHotSpotLocation.HardSpot)
                                {
                                    // Away-from-liner and hard spot locations set the view model
                                    // index directly, whatever the ship type, and leave the form's
                                    // joint type untouched.
                                    JointTypeIndex = 1;
                                    IsContainerBulkCarrierRecSelected = false;
                                    IsContainerBulkRecSelected = true;
                                    return;
                                }
                                // Any other REC hot spot location returns without touching the
                                // flag pair. The NonWelded option has still been removed from the
                                // collection.
                                return;
                            }

                            // Structure details other than REC always show the non-REC control.
                            // Their joint type follows the calculation type, and an unmatched
                            // calculation type leaves it unchanged.
                            IsContainerBulkCarrierRecSelected = false;
                            IsContainerBulkRecSelected = true;
                            if (NodeDetails.FormDetails.CalculationTypeIndex.ToString() == "Bent")
                            {
                                NodeDetails.FormDetails.JointTypeIndex = FatigueJointType.TankBent;
                                return;
                            }
                            else if (NodeDetails.FormDetails.CalculationTypeIndex.ToString() == "Welded")
                            {
                                NodeDetails.FormDetails.JointTypeIndex = FatigueJointType.Butt;
                                return;
                            }
                            else if (NodeDetails.FormDetails.CalculationTypeIndex.ToString() == "NonWelded")
                            {
                                NodeDetails.FormDetails.JointTypeIndex = FatigueJointType.NonWelded;
                                return;
                            }
                        }
                    }
                }
            }           
            else if (Convert.ToInt32(selectedDZShip) < 11)
            {
                // Ship types below the threshold always show the non-REC control and never change
                // any joint type.
                IsContainerBulkCarrierRecSelected = false;
                IsContainerBulkRecSelected = true;
            }
        }
        #endregion
    }
}
