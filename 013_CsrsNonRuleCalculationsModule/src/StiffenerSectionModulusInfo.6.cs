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
            var sectionProperties = GenerateNetSectProp_Stiff(currStiffener.IdentificationNo.Value, generateFlag);

            if (!generateFlag)
            {
                var resultStiffener = m_localScantRes.LSStiffener.FirstOrDefault(e => e.IdentificationNumber == currStiffener.IdentificationNo);
                if (resultStiffener != null)
                {
                    // The weld factor is taken from m_sectionProperties, the shared array, not
                    // from the local sectionProperties.
                    resultStiffener.EffectiveWeldAreaResult = GetStiffenerFactorToApply(m_sectionProperties, false);
                    // This uses the unscaled area times the thickness percentage, because it runs
                    // before the angle branches rewrite m_Area.
                    resultStiffener.WebThickness.Value = (sectionProperties.m_Area * (currStiffener.Thickness.Value / 100));
                }
                // The first neutral-axis height per stiffener wins and later values are ignored.
                // It is stored before the scaling below, although m_NAz is not changed by either
                // branch.
                if (!_stiffNetNazDictionay.ContainsKey(currStiffener.IdentificationNo.Value))
                {
                    _stiffNetNazDictionay.Add(currStiffener.IdentificationNo.Value, sectionProperties.m_NAz);
                }
                #region LS-34267
                // Angle non-zero is treated as a symmetric section: the one-sided properties are
                // mirrored about the web, so Izz is first shifted to the web by the parallel-axis
                // term (Area * NAy^2) and then doubled, and NAy and Iyz become 0. Izz must use the
                // original Area and NAy, so it is computed before either is overwritten.
                if (currStiffener.Angle.Value != 0)
                {
                    //get sectional properties of stiffner attached to one of the side of attached plate
                    //hence Iyy and Area has to be multiplied by factor of 2 and NAy will be 0
                    sectionProperties.m_Izz = (sectionProperties.m_Izz + sectionProperties.m_Area * Math.Pow(sectionProperties.m_NAy, 2)) * 2 * (currStiffener.Thickness.Value / 100d);
                    // Thickness holds a percentage, so dividing by 100 gives the net factor; e.g.
                    // 2 * 0.004 * (95 / 100) = 0.0076. The division uses 100d, so an integer
                    // Thickness cannot truncate to 0.
                    sectionProperties.m_Area = 2 * sectionProperties.m_Area * (currStiffener.Thickness.Value / 100d);
                    sectionProperties.m_NAy = 0;
                    sectionProperties.m_Iyy = 2 * sectionProperties.m_Iyy * (currStiffener.Thickness.Value / 100d);
                    sectionProperties.m_Iyz = 0;

                    // Each net section goes through SelectSectionProp against the current
                    // "StiffSymNet" entry, so that key must already exist in _stiffSectionProp or
                    // the indexer throws.
                    _stiffSectionProp["StiffSymNet"] = _stiffSectionProp["StiffSymNet"] + sectionProperties;

                    // Only the first net area for an identification number is kept; later calls
                    // for the same stiffener leave the stored value unchanged.
                    if (!_stiffsNetAreaDictionay.ContainsKey(currStiffener.IdentificationNo.Value))
                    {
                        _stiffsNetAreaDictionay.Add(currStiffener.IdentificationNo.Value, sectionProperties.m_Area);
                    }
                    #region LS-46562
                    // The log scales metres to millimetres: Area by 1e6 (mm2), NAy and NAz by 1e3
                    // (mm), and the second moments by 1e12 (mm4).
                    var displayMessage = "StiffenerNet ," + currStiffener.IdentificationNo.Value + "," + profileDesc
                            + ",Net," + currStiffener.StiffenerType.Value + "," + currStiffener.Orientation.Value + "," + currStiffener.Angle.Value
                            + "," + currStiffener.AttachedPlateThickness.Value + "," + (sectionProperties.m_Area * 1000000)
                            + "," + (sectionProperties.m_NAy * 1000) + "," + (sectionProperties.m_NAz * 1000) + "," + (sectionProperties.m_Iyy * 1000000000000)
                            + "," + (sectionProperties.m_Izz * 1000000000000) + "," + (sectionProperties.m_Iyz * 1000000000000)
                            + ", Stiffener Angle : " + currStiffener.StiffenerAngle.Value + ", Attached Plate Angle : " + currStiffener.AttachedPlateAngle.Value;
                    #endregion LS-46562
                    CsrsFrameworkHelper.Log(displayMessage, EnumCategory.Debugger, EnumPriority.High);
                }
                else
                {
                    // The asymmetric section keeps its own neutral axis, so only the area and the
                    // second moments are scaled; NAy and NAz stay as calculated.
                    sectionProperties.m_Area = sectionProperties.m_Area * (currStiffener.Thickness.Value / 100d);
                    sectionProperties.m_Iyy = sectionProperties.m_Iyy * (currStiffener.Thickness.Value / 100d);
                    sectionProperties.m_Iyz = sectionProperties.m_Iyz * (currStiffener.Thickness.Value / 100d);
                    sectionProperties.m_Izz = sectionProperties.m_Izz * (currStiffener.Thickness.Value / 100d);

                    // "StiffAsymNet" must already exist in _stiffSectionProp, as with the
                    // symmetric key.
                    _stiffSectionProp["StiffAsymNet"] = _stiffSectionProp["StiffAsymNet"] + sectionProperties;

                    if (!_stiffsNetAreaDictionay.ContainsKey(currStiffener.IdentificationNo.Value))
                    {
                        _stiffsNetAreaDictionay.Add(currStiffener.IdentificationNo.Value, sectionProperties.m_Area);
                    }
                    #region LS-46562
                    var displayMessage = "StiffenerNet ," + currStiffener.IdentificationNo.Value + "," + profileDesc
                            + ",Net," + currStiffener.StiffenerType.Value + "," + currStiffener.Orientation.Value + "," + currStiffener.Angle.Value
                            + "," + currStiffener.AttachedPlateThickness.Value + "," + (sectionProperties.m_Area * 1000000)
                            + "," + (sectionProperties.m_NAy * 1000) + "," + (sectionProperties.m_NAz * 1000) + "," + (sectionProperties.m_Iyy * 1000000000000)
                            + "," + (sectionProperties.m_Izz * 1000000000000) + "," + (sectionProperties.m_Iyz * 1000000000000)
                            + ", Stiffener Angle : " + currStiffener.StiffenerAngle.Value + ", Attached Plate Angle : " + currStiffener.AttachedPlateAngle.Value;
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
                // GetAttachedPlateThickness also fills reh and corrosionAddition, so it must run
                // before CalculatePlateCorrosion uses that corrosion value.
                plateThickness = ConvertToDouble(GetAttachedPlateThickness(currStiffener.AttachedStrakeId.Value, currStiffener, plateReh, ref reh, ref corrosionAddition), "");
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
                if (attachedstrake.Angle.Value == 0 && attachedstrake.Inclination.Value == 0)
                {
                    if (currStiffener.Orientation.Value == OrientationType.Down)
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
            var stiffenerProfile = m_currentprofileList.FirstOrDefault(p => p.IdentificationNumber == currentStifnr.IdentificationNo);
            profileDesc = null;
            if (stiffenerProfile != null)
            {
                // Slotted profiles are built as flat bars with no corrosion and leave profileDesc
                // null.
                if (stiffenerProfile.StiffenerType.Value == StiffenerProfileType.Slotted)
                {
                    var corrosion = 0.0d;
                    PmaPropertiesInActualShape(stiffenerProfile, corrosion);
                }
                else
                {
                    profileDesc = stiffenerProfile.ProfileDescription.Value;
                    m_calculateProperties.CreatePXstrake((stiffenerProfile.StiffenerType.Value)
                        , (float)stiffenerProfile.ThicknessOne.Value, (float)stiffenerProfile.HeightOne.Value, (float)stiffenerProfile.WidthOne.Value, (float)stiffenerProfile.ThicknessTwo.Value, (float)stiffenerProfile.HeightTwo.Value, (float)stiffenerProfile.WidthTwo.Value
                        , (float)stiffenerProfile.ThicknessThree.Value, (float)stiffenerProfile.HeightThree.Value, (float)stiffenerProfile.AttachedPlateThickness.Value, (float)currentStifnr.StiffenerAngle.Value, (float)stiffenerProfile.Corrosion.Value);
                }
            }
        }

        /// <summary>
        /// Method to set profile geometry
        /// </summary>
        /// <param name="currentStifnr"></param>
        /// <param name="profileDesc"></param>
        public void SetProfileInputNet(StiffenerProperty currentStifnr, double _plateCorrosion, out string profileDesc)
        {
            var stiffenerProfile = m_currentprofileList.FirstOrDefault(p => p.IdentificationNumber == currentStifnr.IdentificationNo);
            profileDesc = null;
            if (stiffenerProfile != null)
            {
                // Slotted and sandglass profiles are built as flat bars using the plate corrosion,
                // and leave profileDesc null, so the log shows an empty description for them.
                if (stiffenerProfile.StiffenerType.Value == StiffenerProfileType.Slotted)
                {
                    PmaPropertiesInActualShape(stiffenerProfile, _plateCorrosion);
                }
                else if (stiffenerProfile.StiffenerType.Value == StiffenerProfileType.Sandglass)
                {
                    PmaPropertiesInActualShape(stiffenerProfile, _plateCorrosion);
                }
                else
                {
                    profileDesc = stiffenerProfile.ProfileDescription.Value;
                    // The geometry is narrowed to float for the calculator, so any value beyond
                    // float precision is rounded.
                    m_calculateProperties.CreatePXstrake((stiffenerProfile.StiffenerType.Value)
                        , (float)stiffenerProfile.ThicknessOne.Value, (float)stiffenerProfile.HeightOne.Value, (float)stiffenerProfile.WidthOne.Value, (float)stiffenerProfile.ThicknessTwo.Value, (float)stiffenerProfile.HeightTwo.Value, (float)stiffenerProfile.WidthTwo.Value
                        , (float)stiffenerProfile.ThicknessThree.Value, (float)stiffenerProfile.HeightThree.Value, (float)stiffenerProfile.AttachedPlateThickness.Value, (float)currentStifnr.StiffenerAngle.Value, (float)stiffenerProfile.Corrosion.Value);
                }
            }
        }
    }
}
