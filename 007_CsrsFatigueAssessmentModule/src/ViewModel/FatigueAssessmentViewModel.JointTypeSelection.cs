/*
 * Reacts to edits of the joint type, beam, hot-spot IDs and plate angle on the fatigue assessment
 * being edited. HandleJointTypeSelection first runs HandleStructDropdownChange and then branches
 * on the joint type. For welded or bent joints on a cruciform web, it picks the structure image,
 * sets the bending stress location when the socket service reports a ship model, and opens the
 * node dialog when NodeToFill lacks the needed count. The property-changed handlers keep validity
 * flags and dependent values in step with the edited fields, and EraseArrowTopBottom sends an
 * erase command and hides the top/bottom arrow.
 */
using System;
using System.Windows;
using System.Linq;
using System.Collections.Generic;

using System.Windows.Input;
using System.Text;

using Microsoft.Practices.Unity;

using Csrs.Interfaces;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.Common;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        public void HandleJointTypeSelection(object param)
        {
            // Returns without doing anything unless FatigueHotSpotLocation declares at least 11
            // names.
            if (Enum.GetNames(typeof(FatigueHotSpotLocation)).Length < 11) return;
            // The cast to FatigueJointType below needs a value, so nothing happens until a joint
            // type is chosen.
            if (FatigueAssessment.JointType == null) return;

            // Runs for every selection that passes the guards, before the joint type is read and
            // branched on.
            HandleStructDropdownChange(param);
            FatigueJointType sType = (FatigueJointType)FatigueAssessment.JointType;            
            // Branches compare the enum member's name text; the welded branch writes the same
            // value back to JointType.
            if(sType.ToString() == "Welded")
            {
                FatigueAssessment.JointType = FatigueJointType.Welded;
                FatigueStructureDetails? structDetails = FatigueAssessment.StructureDetail;
                if (structDetails == FatigueStructureDetails.CruciformWeb)
                {
                    FatigueHotSpotLocation? hotSpotLocation = FatigueAssessment.HotSpotLocation;
                    // Only points 1, 3, 4, 6 and 8 on a cruciform web get the CruciformWeb image
                    // and the node check; any other point leaves the image as it was.
                    if (hotSpotLocation == FatigueHotSpotLocation.Point1 || 
                        hotSpotLocation == FatigueHotSpotLocation.Point3 ||
                        hotSpotLocation == FatigueHotSpotLocation.Point4 ||
                        hotSpotLocation == FatigueHotSpotLocation.Point6 ||
                        hotSpotLocation == FatigueHotSpotLocation.Point8)
                    {
                        StructureImage = "CruciformWeb";
                        // m_type mirrors the image name chosen here.
                        m_type = StructureImage;
                        AdjustHotspotVisibility(true);
                        PatranShipTypes m_patranType = socketService.IsPatranShipType();
                        // On a ship model, Point4 gives bending stress location 3 and the other
                        // listed points give 1 (Point6 gives 1); on any other model the previous
                        // value is kept.
                        if (hotSpotLocation == FatigueHotSpotLocation.Point4)
                        {
                            if (m_patranType == PatranShipTypes.Ship)
                                FatigueAssessment.BendingStressLocation = 3;
                        }
                        else
                        {
                            if (m_patranType == PatranShipTypes.Ship)
                                FatigueAssessment.BendingStressLocation = 1;
                        }
                        // Load groups are filled before the node check; if NodeToFill holds
                        // anything but exactly 4 nodes (0, say), the dialog opens asking for 4.
                        FillLoadGroups();
                        if (NodeToFill.Count != 4)
                        {
                            this.SelectedNodeCount = 4;
                            ShowNodeSelectDialog();
                        }
                    }
                }               
            }
            else if (sType.ToString() == "Bent")
            {
                // The bent path always hides the web and shows the TypeA image, whatever the
                // structure detail is.
                bool visible = false;
                AdjustWebVisibilityFlag(visible);
                StructureImage = "TypeA";
                m_type = StructureImage;
                PatranShipTypes m_patranType = socketService.IsPatranShipType();
                // Point2 and Point4 give location 3; every other location, null included, gives 1,
                // and only on a ship model.
                if (FatigueAssessment.HotSpotLocation != FatigueHotSpotLocation.Point4 &&
                    FatigueAssessment.HotSpotLocation != FatigueHotSpotLocation.Point2)
                {
                    if (m_patranType == PatranShipTypes.Ship)
                        FatigueAssessment.BendingStressLocation = 1;
                }
                else
                {
                    if (m_patranType == PatranShipTypes.Ship)
                        FatigueAssessment.BendingStressLocation = 3;
                }

                FatigueStructureDetails? structDetails = FatigueAssessment.StructureDetail;
                if (structDetails == FatigueStructureDetails.CruciformWeb)
                {
                    FatigueHotSpotLocation? hotSpotLocation = FatigueAssessment.HotSpotLocation;
                    if (hotSpotLocation == FatigueHotSpotLocation.Point1 ||
                        hotSpotLocation == FatigueHotSpotLocation.Point3 ||
                        hotSpotLocation == FatigueHotSpotLocation.Point4 ||
                        hotSpotLocation == FatigueHotSpotLocation.Point6 ||
                        hotSpotLocation == FatigueHotSpotLocation.Point8)
                    {
                        // A cruciform web at the listed points also runs the bent hot-spot
                        // handling and needs 8 nodes instead of the welded case's 4.
                        HandleBentJointTypeHotSpot();
                        if (NodeToFill.Count != 8)
                        {
                            this.SelectedNodeCount = 8;
                            ShowNodeSelectDialog();
                        }
                    }
                }               
            }
            else if (sType.ToString() == "NonWelded")
            {
                // The entry is added only when no NonWelded key exists yet, so selecting it again
                // adds no duplicate.
                if (!FatigueHighStress.Any(x => x.Key == FatigueJointType.NonWelded))
                {
                    this.FatigueHighStress.Add(new KeyValuePair<FatigueJointType, String>(FatigueJointType.NonWelded, "Non Welded"));
                }
                FatigueAssessment.JointType = FatigueJointType.NonWelded;
            }
        }

        /// <summary>
        /// Ignores InputType changes and the initial load. A beam ID that FEValidator accepts as a
        /// stiffener marks the beam valid, and beam data is reloaded only when the ID differs from
        /// OrigBeamID. A missing or rejected ID marks it invalid and clears the dependent values.
        /// </summary>
        private void BeamID_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "InputType")
            {
                if (!isInitLoad)
                {
                    if (FatigueAssessment != null)
                    {
                        if (FatigueAssessment.BeamID.HasValue)
                        {
                            if (Container.Resolve<IFEValidator>("FEValidator").IsValidStiffener(FatigueAssessment.BeamID.Value))
                            {
                                IsValidBeam = true;
                                if (OrigBeamID != FatigueAssessment.BeamID.Value)
                                {
                                    VerifyBeamData();
                                    ShowHotSpotNodeBlinking();
                                }
                                return;
                            }
                        }
                        IsValidBeam = false;
                        // The BeamDepth and ReH handlers are detached while each value is nulled
                        // and its change is raised, then attached again, so they are subscribed
                        // afterwards even if they were not before.
                        this.FatigueAssessment.BeamDepth.PropertyChanged -= BeamDepth_PropertyChanged;
                        FatigueAssessment.BeamDepth.Value = null;
                        FatigueAssessment.BeamDepth.RaisePropertyChanged();
                        this.FatigueAssessment.ReH.PropertyChanged -= ReH_PropertyChanged;
                        FatigueAssessment.ReH.Value = null;
                        FatigueAssessment.ReH.RaisePropertyChanged();
                        this.FatigueAssessment.BeamDepth.PropertyChanged += BeamDepth_PropertyChanged;
                        this.FatigueAssessment.ReH.PropertyChanged += ReH_PropertyChanged;
                    }
                }
            } 
        }

        /// <summary>
        /// Clears bOriginXYChanged when the node, element or corner point ID differs from its
        /// original; each comparison counts only when that original is above 0, so with OrigNodeID
        /// 0 node edits are ignored. It never sets the flag to true.
        /// </summary>
        void HotSpotNodeID_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (FatigueAssessment != null)
            {
                if ((FatigueAssessment.HotSpotNodeID != OrigNodeID && OrigNodeID > 0) ||
                    (FatigueAssessment.ElementID != OrigElementID && OrigElementID > 0) ||
                    (FatigueAssessment.CornerPointID != OrigCornerPointID && OrigCornerPointID > 0)
                    )
                    bOriginXYChanged = false;
            }
        }

        /// <summary>
        /// 90, 0 and null all leave the angle at 90 with the error hidden. Any other value is kept,
        /// and the error shows only above 135: 140 shows it, while 120 hides it.
        /// </summary>
        private void PlateAngle_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (FatigueAssessment != null)
            {
                if (FatigueAssessment.PlateAngle == 90)
                {
                    this.FatigueAssessment.PlateAngle = 90;
                    ErrorPlateAngle.Hidevisibility();
                }
                else if (FatigueAssessment.PlateAngle == 0)
                {
                    this.FatigueAssessment.PlateAngle = 90;
                    ErrorPlateAngle.Hidevisibility();
                }
                else if (FatigueAssessment.PlateAngle == null)
                {
                    this.FatigueAssessment.PlateAngle = 90;
                    ErrorPlateAngle.Hidevisibility();
                }
                else
                {
                    if (this.FatigueAssessment.PlateAngle > 135)
                    {
                        ErrorPlateAngle.Setvisibility();
                    }
                    else
                    {
                        ErrorPlateAngle.Hidevisibility();
                    }
                }
            }
        }

        private void EraseArrowTopBottom()
        {
            // With the format below, the sent text is four spaces, then
            // "csrs_fatassess.plot_erase_arrow|false||".
            StringBuilder sbText = new StringBuilder("    " + "csrs_fatassess.plot_erase_arrow" + "|");
            sbText.AppendFormat("{0}|", "false|");
            // The command goes through m_socketService, the field used here, rather than
            // socketService, which the joint type handler uses.
            m_socketService.SendData(sbText.ToString());
            // The erase command is sent even when no assessment is loaded; only the model's arrow
            // flag depends on one.
            if (FatigueAssessment != null)
            {
                FatigueAssessment.TopBottomArrow.IsVisible = false;
            }
        }
    }
}
