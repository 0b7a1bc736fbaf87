#region Imports

using Csrs.Common.Base;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.StiffenerLibrary;
using System;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Microsoft.Practices.Unity;

#endregion Imports

namespace Csrs.NonRuleCalculationsModule
{
    public partial class StiffenerSectionModulusInfo
    {
        /// <summary>
        /// Properties are only stored and logged when generateFlag is false; with it true, the
        /// calculation runs but nothing is recorded here.
        /// </summary>
        private void CalculateNetSectProp_Stifnr(StiffenerProperty currStiffener, bool hgFlag, string profileDesc, bool generateFlag)
        {
            var sectionProperties = GenerateNetSectProp_Stiff(currStiffener.StiffenerID.Value, generateFlag);

            if (!generateFlag)
            {
                var resultStiffener = m_localScantRes.LSStiffeners.FirstOrDefault(e => e.StiffenerID.Value == currStiffener.StiffenerID.Value);
                if (resultStiffener != null)
                {
                    // The effective net area: the unscaled area times the bending efficiency
                    // (per cent), taken before the branches below rewrite m_Area.
                    resultStiffener.EffecNetArea.Value = (sectionProperties.m_Area * (currStiffener.BendingCapacity.Value / 100));
                }
                // The first neutral-axis height per stiffener wins and later values are ignored.
                // It is stored before the scaling below, although m_NAz is not changed by either
                // branch.
                if (!_stiffNetNazDictionay.ContainsKey(currStiffener.StiffenerID.Value))
                {
                    _stiffNetNazDictionay.Add(currStiffener.StiffenerID.Value, sectionProperties.m_NAz);
                }
                #region LS-34267
                // A stiffener off the centreline (Y not 0) stands on both sides, as in the gross
                // pass: the one-sided properties are mirrored, so Izz is first shifted by the
                // parallel-axis term (Area * NAy^2) and then doubled, and NAy and Iyz become 0. Izz
                // must use the original Area and NAy, so it is computed before either is overwritten.
                if (currStiffener.StiffenerY.Value != 0)
                {
                    //get sectional properties of stiffner attached to one of the side of attached plate
                    //hence Iyy and Area has to be multiplied by factor of 2 and NAy will be 0
                    sectionProperties.m_Izz = (sectionProperties.m_Izz + sectionProperties.m_Area * Math.Pow(sectionProperties.m_NAy, 2)) * 2 * (currStiffener.BendingCapacity.Value / 100d);
                    // The bending efficiency is a percentage, so dividing by 100 gives the factor;
                    // e.g. 2 * 0.004 * (95 / 100) = 0.0076.
                    sectionProperties.m_Area = 2 * sectionProperties.m_Area * (currStiffener.BendingCapacity.Value / 100d);
                    sectionProperties.m_NAy = 0;
                    sectionProperties.m_Iyy = 2 * sectionProperties.m_Iyy * (currStiffener.BendingCapacity.Value / 100d);
                    sectionProperties.m_Iyz = 0;

                    // Each net section goes through SelectSectionProp against the current
                    // "StiffSymNet" entry, so that key must already exist in _stiffSectionProp or
                    // the indexer throws.
                    _stiffSectionProp["StiffSymNet"] = _stiffSectionProp["StiffSymNet"] + sectionProperties;

                    // Only the first net area for an identification number is kept; later calls
                    // for the same stiffener leave the stored value unchanged.
                    if (!_stiffsNetAreaDictionay.ContainsKey(currStiffener.StiffenerID.Value))
                    {
                        _stiffsNetAreaDictionay.Add(currStiffener.StiffenerID.Value, sectionProperties.m_Area);
                    }
                    #region LS-46562
                    // The log scales metres to millimetres: Area by 1e6 (mm2), NAy and NAz by 1e3
                    // (mm), and the second moments by 1e12 (mm4).
                    var displayMessage = "StiffenerNet ," + currStiffener.StiffenerID.Value + "," + profileDesc
                            + ",Net," + currStiffener.StiffProfile.Value + "," + currStiffener.StiffenerOrientation.Value + "," + currStiffener.Angle.Value
                            + "," + (sectionProperties.m_Area * 1000000)
                            + "," + (sectionProperties.m_NAy * 1000) + "," + (sectionProperties.m_NAz * 1000) + "," + (sectionProperties.m_Iyy * 1000000000000)
                            + "," + (sectionProperties.m_Izz * 1000000000000) + "," + (sectionProperties.m_Iyz * 1000000000000)
                            + ", Stiffener Angle : " + currStiffener.Angle.Value + ", Attached Plate Angle : " + currStiffener.AttachedPlateAngle.Value;
                    #endregion LS-46562
                    CsrsFrameworkHelper.Log(displayMessage, EnumCategory.Debugger, EnumPriority.High);
                }
                else
                {
                    // The asymmetric section keeps its own neutral axis, so only the area and the
                    // second moments are scaled; NAy and NAz stay as calculated.
                    sectionProperties.m_Area = sectionProperties.m_Area * (currStiffener.BendingCapacity.Value / 100d);
                    sectionProperties.m_Iyy = sectionProperties.m_Iyy * (currStiffener.BendingCapacity.Value / 100d);
                    sectionProperties.m_Iyz = sectionProperties.m_Iyz * (currStiffener.BendingCapacity.Value / 100d);
                    sectionProperties.m_Izz = sectionProperties.m_Izz * (currStiffener.BendingCapacity.Value / 100d);

                    // "StiffAsymNet" must already exist in _stiffSectionProp, as with the
                    // symmetric key.
                    _stiffSectionProp["StiffAsymNet"] = _stiffSectionProp["StiffAsymNet"] + sectionProperties;

                    if (!_stiffsNetAreaDictionay.ContainsKey(currStiffener.StiffenerID.Value))
                    {
                        _stiffsNetAreaDictionay.Add(currStiffener.StiffenerID.Value, sectionProperties.m_Area);
                    }
                    #region LS-46562
                    var displayMessage = "StiffenerNet ," + currStiffener.StiffenerID.Value + "," + profileDesc
                            + ",Net," + currStiffener.StiffProfile.Value + "," + currStiffener.StiffenerOrientation.Value + "," + currStiffener.Angle.Value
                            + "," + (sectionProperties.m_Area * 1000000)
                            + "," + (sectionProperties.m_NAy * 1000) + "," + (sectionProperties.m_NAz * 1000) + "," + (sectionProperties.m_Iyy * 1000000000000)
                            + "," + (sectionProperties.m_Izz * 1000000000000) + "," + (sectionProperties.m_Iyz * 1000000000000)
                            + ", Stiffener Angle : " + currStiffener.Angle.Value + ", Attached Plate Angle : " + currStiffener.AttachedPlateAngle.Value;
                    #endregion LS-46562

                    CsrsFrameworkHelper.Log(displayMessage, EnumCategory.Debugger, EnumPriority.High);
                }
                #endregion LS-34267
            }
        }

        /// <summary>
        /// Calculates the section properties of a stiffener together with its attached plate
        /// </summary>
        public double[] CalcStifnrLocScantling(StiffenerProperty currStiffener, double width, StrakeModel attachedstrake, double plateReh, out DataAttribute<double> reh)
        {
            // reh stays null when there is no attached strake, and the previous
            // m_sectionProperties is then returned unchanged.
            reh = null;
            double corrosionAddition = default(double);
            string profileDesc = null;
            double plateThickness = 0;
            m_xLoc = 0;
            if (attachedstrake != null)
            {
                m_calculateProperties.ClearInputs();
                // The attached plate's thickness and corrosion addition; reh is the plate's yield
                // stress as given.
                plateThickness = attachedstrake.Thickness.Value ?? 0d;
                corrosionAddition = attachedstrake.CorrosionAddition.Value;
                reh = new DataAttribute<double>(plateReh);
                var plateCorrosion = SetCorrosionValuesLS(corrosionAddition, currStiffener);
                SetProfileInputNet(currStiffener, plateCorrosion, out profileDesc);
                m_calculateProperties.StiffenerOrientation(currStiffener.AttachedPlateAngle.Value, false, false);
                // No plate is created unless both width and thickness are positive, so the result
                // is the bare profile.
                if (width > 0 && plateThickness > 0)
                {
                    m_calculateProperties.SetPlateInput(width, plateThickness);
                }
                // For a level strake the origin is moved half a plate thickness. The sign is
                // flipped for downward stiffeners so the profile sits on the correct face of the
                // plate; e.g. t = 0.012 gives an origin of -0.006 for Up and +0.006 for Down.
                if (attachedstrake.Radius.Value == 0d && attachedstrake.EndZ.Value == attachedstrake.StartZ.Value)
                {
                    if (currStiffener.StiffenerOrientation.Value == OrientationType.Down)
                    {
                        plateThickness = -plateThickness;
                    }
                    m_calculateProperties.SetStiffenerRootPoint(new double[] { m_xLoc, 0 - plateThickness / 2, 0 });
                }
                else
                {
                    m_calculateProperties.SetStiffenerRootPoint(new double[] { m_xLoc, 0, 0 });
                }
                m_calculateProperties.CalculateStiffenerProperties();
                m_calculateProperties.GetStiffenerProperties(out m_sectionProperties, null);
            }
            return m_sectionProperties;
        }

        /// <summary>
        /// Calculates the section properties of a stiffener without attached plate
        /// </summary>
        public double[] CalcStifnrLocScantling(StiffenerProperty currStiffener)
        {
            string profileDesc = null;
            m_xLoc = 0;
            m_calculateProperties.ClearInputs();
            // Plate corrosion of 0 is passed because there is no attached plate.
            SetProfileInputNet(currStiffener, 0, out profileDesc);
            m_calculateProperties.StiffenerOrientation(currStiffener.AttachedPlateAngle.Value, false, false);
            m_calculateProperties.SetStiffenerRootPoint(new double[] { m_xLoc, 0, 0 });
            m_calculateProperties.CalculateStiffenerProperties();
            m_calculateProperties.GetStiffenerProperties(out m_sectionProperties, null);
            return m_sectionProperties;
        }

        private void SetProfileInputGross(StiffenerProperty currentStifnr, out string profileDesc)
        {
            var stiffenerProfile = m_currentprofileList.FirstOrDefault(p => p.StiffProfID.Value == currentStifnr.StiffProfile.Value);
            profileDesc = null;
            if (stiffenerProfile != null)
            {
                // PMA profiles are built from their stiffeners with no corrosion and leave
                // profileDesc null.
                if (stiffenerProfile.ProfileType.Value == StiffenerProfileType.PMA)
                {
                    var corrosion = 0.0d;
                    PmaPropertiesInActualShape(stiffenerProfile, corrosion);
                }
                else
                {
                    profileDesc = stiffenerProfile.Description.Value;
                    SetProfileInput(stiffenerProfile, currentStifnr);
                }
            }
        }

        /// <summary>
        /// Hands the library profile's dimensions and the stiffener's angle to the calculator.
        /// </summary>
        private void SetProfileInput(StiffenersModel profile, StiffenerProperty stiffener)
        {
            m_calculateProperties.SetProfileInput((Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType)(int)profile.ProfileType.Value,
                profile.TW.Value, profile.DW.Value, profile.BF.Value, profile.TF.Value, profile.R1.Value, profile.R2.Value, profile.R3.Value,
                stiffener.Angle.Value, profile.B1F.Value, profile.Alpha.Value);
        }

        /// <summary>
        /// Method to set profile geometry
        /// </summary>
        /// <param name="currentStifnr"></param>
        /// <param name="profileDesc"></param>
        public void SetProfileInputNet(StiffenerProperty currentStifnr, double _plateCorrosion, out string profileDesc)
        {
            var stiffenerProfile = m_currentprofileList.FirstOrDefault(p => p.StiffProfID.Value == currentStifnr.StiffProfile.Value);
            profileDesc = null;
            if (stiffenerProfile != null)
            {
                // PMA and sandglass profiles are built from their stiffeners using the plate
                // corrosion, and leave profileDesc null, so the log shows an empty description.
                if (stiffenerProfile.ProfileType.Value == StiffenerProfileType.PMA)
                {
                    PmaPropertiesInActualShape(stiffenerProfile, _plateCorrosion);
                }
                else if (stiffenerProfile.ProfileType.Value == StiffenerProfileType.Sandglass)
                {
                    PmaPropertiesInActualShape(stiffenerProfile, _plateCorrosion);
                }
                else
                {
                    profileDesc = stiffenerProfile.Description.Value;
                    SetProfileInput(stiffenerProfile, currentStifnr);
                }
            }
        }
    }
}
