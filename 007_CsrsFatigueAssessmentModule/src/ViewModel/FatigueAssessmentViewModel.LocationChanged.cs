#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Csrs.FatigueAssessmentModule.ViewModel
{
    using Csrs.Common.Base;
    using Csrs.Stage2.Common.ViewInterfaces;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Resources;
    using System.Windows.Input;
    using Csrs.Common.Constants;
    using Csrs.DataModelModule;
    using Csrs.DataModel.Entities.Enums;

    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// Everything except the last two calls is skipped unless TargetHotSpotGroup exists and has
        /// both a structure detail and a hot-spot location.
        /// </summary>
        private void OnLocationChanged(object obj)
        {
            // The null-conditional access leaves structureDetails null when TargetHotSpotGroup is
            // null, so the HasValue test below also guards against a missing group.
            var structureDetails = this.TargetHotSpotGroup?.FatigueStructureDetails;
            if (structureDetails.HasValue)
            {
                var hotSpotLocation = this.TargetHotSpotGroup?.FatigueHotSpotLocation;
                if (hotSpotLocation.HasValue)
                {
                    Tuple<FatigueJointType, FatigueEnvironment, string> tupleHotSpot;
                    // The key is the (structure detail, location) pair. Item1 is the joint type,
                    // Item2 the environment and Item3 the type string. If the pair is absent,
                    // tupleHotSpot stays null and only the handler subscriptions below run.
                    m_dctCurrentLocationCombos.TryGetValue(Tuple.Create(this.TargetHotSpotGroup.FatigueStructureDetails.Value, this.TargetHotSpotGroup.FatigueHotSpotLocation.Value), out tupleHotSpot);
                    if (tupleHotSpot != null)
                    {
                        // This casts to FatigueStructureDetailsOrder so details can be compared by
                        // position. Details at or after Cruciform get special joint-type rules;
                        // details before it simply take Item1.
                        if ((Stage2.Common.Enums.FatigueStructureDetailsOrder)(this.TargetHotSpotGroup.FatigueStructureDetails) >= Stage2.Common.Enums.FatigueStructureDetailsOrder.Cruciform)
                        {
                            structureDetails = this.TargetHotSpotGroup?.FatigueStructureDetails;
                            if (structureDetails == FatigueStructureDetails.TypeL)
                            {
                                // For TypeL the Transverse "Non Welded" option is taken out of the
                                // joint-type choices. Remove needs both the key and the text to
                                // match.
                                if (m_dctFatigueHotSpotJointType.Any(x => x.Key == FatigueJointType.Transverse))
                                {
                                    m_dctFatigueHotSpotJointType.Remove(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Transverse, "Non Welded"));
                                }
                                hotSpotLocation = this.TargetHotSpotGroup?.FatigueHotSpotLocation;
                                // For these flange-plate and fillet-weld locations, the looked-up
                                // joint type always replaces the current one.
                                if (hotSpotLocation == FatigueHotSpotLocation.FlangePlateToflangePlateWeldsFlangeFlange || hotSpotLocation == FatigueHotSpotLocation.FlangePlateToflangePlateWeldsWebFlange || hotSpotLocation == FatigueHotSpotLocation.FlangePlatetoFlangeFilletFlange
                                    || hotSpotLocation == FatigueHotSpotLocation.FlangePlatetoFlangeFilletWeb || hotSpotLocation == FatigueHotSpotLocation.FilletWeldAtEnd || hotSpotLocation == FatigueHotSpotLocation.FilletWeldAtToe)
                                {
                                    this.TargetHotSpotGroup.JointType = (tupleHotSpot.Item1);
                                }
                                else
                                {
                                    // At other TypeL locations, a joint type already set to Bent
                                    // is kept, and the lookup applies only otherwise. This
                                    // compares the enum's name text.
                                    if (this.TargetHotSpotGroup.JointType.ToString() == "Bent")
                                    {
                                        this.TargetHotSpotGroup.JointType = FatigueJointType.Bent;
                                    }
                                    else
                                    {
                                        this.TargetHotSpotGroup.JointType = (tupleHotSpot.Item1);
                                    }
                                }
                            }
                            else
                            {
                                // Any other detail at or after Cruciform gets the Transverse
                                // option back if a TypeL selection had removed it. The Any check
                                // stops a duplicate entry.
                                if (!m_dctFatigueHotSpotJointType.Any(x => x.Key == FatigueJointType.Transverse))
                                {
                                    m_dctFatigueHotSpotJointType.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Transverse, "Non Welded"));
                                }
                                this.TargetHotSpotGroup.JointType = (tupleHotSpot.Item1);
                            }
                        }
                        // This is the complement of the Cruciform check above, so exactly one of
                        // the two assigns JointType for a given detail.
                        if ((Stage2.Common.Enums.FatigueStructureDetailsOrder)(this.TargetHotSpotGroup.FatigueStructureDetails) < Stage2.Common.Enums.FatigueStructureDetailsOrder.Cruciform)
                        {
                            this.TargetHotSpotGroup.JointType = (tupleHotSpot.Item1);
                        }
                        //Determine if this hotspot requires an environment combo
                        ShowCurEnv = true;
                        // Ncn marks a hot spot with no environment to choose. Any other value is
                        // preselected and makes the environment combo required, although the combo
                        // is shown in both cases.
                        if (tupleHotSpot.Item2 != FatigueEnvironment.Ncn)
                        {
                            this.TargetHotSpotGroup.CurEnv = tupleHotSpot.Item2;
                            // TempCurEnv holds the position of the matching entry in
                            // m_dctHotSpotCurEnv, presumably for the combo's selected index.
                            this.TempCurEnv = m_dctHotSpotCurEnv.IndexOf(m_dctHotSpotCurEnv.FirstOrDefault(p => p.Key == this.TargetHotSpotGroup.CurEnv));
                            IsCurEnvRequired = true;
                        }
                        else
                        {
                            IsCurEnvRequired = false;
                        }
                        // The Type string decides which input fields the hot spot uses. Two
                        // cruciform cases override the looked-up Item3, and all other paths copy
                        // Item3 into both m_type and Type.
                        if ((Stage2.Common.Enums.FatigueStructureDetailsOrder)(this.TargetHotSpotGroup.FatigueStructureDetails) >= Stage2.Common.Enums.FatigueStructureDetailsOrder.Cruciform)
                        {
                            structureDetails = this.TargetHotSpotGroup?.FatigueStructureDetails;
                            hotSpotLocation = this.TargetHotSpotGroup?.FatigueHotSpotLocation;

                            if (structureDetails.HasValue || hotSpotLocation.HasValue)
                            {
                                // For the cruciform standard detail, a web-to-flange fillet weld
                                // becomes "CruciformFlange" and also sets the KnuckleF image in
                                // m_currentProp. A stiffener-to-web weld becomes "CruciformWeb".
                                if (structureDetails == FatigueStructureDetails.CruciformStandardDetail)
                                {
                                    if (hotSpotLocation == FatigueHotSpotLocation.WebToFlangeFilletWeld)
                                    {
                                        m_type = "CruciformFlange";
                                        this.TargetHotSpotGroup.Type = "CruciformFlange";
                                        m_currentProp = "/Csrs.FatigueAssessmentModule;component/Images/KnuckleF.png";
                                    }
                                    else if (hotSpotLocation == FatigueHotSpotLocation.StiffenerToWebWeld)
                                    {
                                        m_type = "CruciformWeb";
                                        this.TargetHotSpotGroup.Type = "CruciformWeb";
                                    }
                                    else
                                    {
                                        m_type = tupleHotSpot.Item3;
                                        this.TargetHotSpotGroup.Type = tupleHotSpot.Item3;
                                    }
                                }
                                else if (structureDetails == FatigueStructureDetails.TypeL)
                                {
                                    // For TypeL, fillet welds at end or toe keep Item3. Otherwise
                                    // a Longitudinal joint type, set earlier in this method, turns
                                    // the hot spot into "CruciformWeb".
                                    if (hotSpotLocation == FatigueHotSpotLocation.FilletWeldAtEnd || hotSpotLocation == FatigueHotSpotLocation.FilletWeldAtToe)
                                    {
                                        m_type = tupleHotSpot.Item3;
                                        this.TargetHotSpotGroup.Type = tupleHotSpot.Item3;
                                    }
                                    else if (this.TargetHotSpotGroup.JointType == FatigueJointType.Longitudinal)
                                    {
                                        m_type = "CruciformWeb";
                                        this.TargetHotSpotGroup.Type = "CruciformWeb";
                                    }
                                    else
                                    {
                                        m_type = tupleHotSpot.Item3;
                                        this.TargetHotSpotGroup.Type = tupleHotSpot.Item3;
                                    }
                                }
                                else
                                {
                                    m_type = tupleHotSpot.Item3;
                                    this.TargetHotSpotGroup.Type = tupleHotSpot.Item3;
                                }
                            }
                        }
                        else if ((Stage2.Common.Enums.FatigueStructureDetailsOrder)(this.TargetHotSpotGroup.FatigueStructureDetails) < Stage2.Common.Enums.FatigueStructureDetailsOrder.Cruciform)
                        {
                            m_type = tupleHotSpot.Item3;
                            this.TargetHotSpotGroup.Type = tupleHotSpot.Item3;
                        }

                        // Null weld-treatment settings default to NonApplicable so later code sees
                        // a defined value.
                        if (this.TargetHotSpotGroup.PostWeldTreated == null)
                        {
                            this.TargetHotSpotGroup.PostWeldTreated = PostWeldTreated.NonApplicable;
                        }

                        if (this.TargetHotSpotGroup.BurrGrinding == null)
                        {
                            this.TargetHotSpotGroup.BurrGrinding = BurrGrinding.NonApplicable;
                        }

                        // The tooltip and view refresh run only after joint type, environment and
                        // type have all been set.
                        TooltipImagePopup();
                        RefreshHotSpotView();
                    }

                    #region dynamicProperyEvents

                    // The subscriptions run whenever a location exists, even if the lookup failed.
                    // In that case m_type keeps the value from an earlier call.
                    if (this.TargetHotSpotGroup != null)
                    {
                        // BeamID is watched only for TypeB, and this test reads the group's Type
                        // rather than m_type. ReH, BeamDepth and the three node-ID properties are
                        // watched for every type. All three node properties share
                        // HotSpotNodeID_PropertyChanged.
                        if (this.TargetHotSpotGroup.Type == "TypeB")
                        {
                            this.TargetHotSpotGroup.BeamID.PropertyChanged += new PropertyChangedEventHandler(this.BeamID_PropertyChanged);
                        }
                        this.TargetHotSpotGroup.ReH.PropertyChanged += new PropertyChangedEventHandler(this.ReH_PropertyChanged);
                        this.TargetHotSpotGroup.BeamDepth.PropertyChanged += new PropertyChangedEventHandler(this.BeamDepth_PropertyChanged);
                        // Each type watches the thickness field it depends on: TypeA watches
                        // Thickness2, CruciformWeb watches Thickness1 and CruciformFlange watches
                        // PltThcknessOnCrack.
                        if (m_type == "TypeA")
                        {
                            this.TargetHotSpotGroup.Thickness2.PropertyChanged += new PropertyChangedEventHandler(this.Thickness2_PropertyChanged);
                        }
                        if (m_type == "CruciformWeb")
                        {
                            this.TargetHotSpotGroup.Thickness1.PropertyChanged += new PropertyChangedEventHandler(this.Thickness1_PropertyChanged);
                        }
                        if (m_type == "CruciformFlange")
                        {
                            this.TargetHotSpotGroup.PltThcknessOnCrack.PropertyChanged += new PropertyChangedEventHandler(this.PltThcknessOnCrack_PropertyChanged);
                        }
                        this.TargetHotSpotGroup.HotSpotNodeID.PropertyChanged += new PropertyChangedEventHandler(this.HotSpotNodeID_PropertyChanged);
                        this.TargetHotSpotGroup.TempHtSpotNodeID.PropertyChanged += new PropertyChangedEventHandler(this.HotSpotNodeID_PropertyChanged);
                        this.TargetHotSpotGroup.StndHotSpotNode.PropertyChanged += new PropertyChangedEventHandler(this.HotSpotNodeID_PropertyChanged);
                    }
                    #endregion
                }
            }
            // These two calls run on every location change, including when there is no group, no
            // structure detail or no location.
            AssignBurrGrdVal();
            AssessmentRegisterType();

        }
    }
}
