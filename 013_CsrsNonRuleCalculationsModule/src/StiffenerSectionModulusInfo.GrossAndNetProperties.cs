/*
 * Computes gross and net sectional properties for every stiffener attached to each strake of the
 * current section, and for the strake plating itself. Both public loops follow the same path: skip
 * ANGLE_L strakes, flag transom strakes, resolve an offset angle, then for each attached stiffener
 * clear the shared m_calculateProperties inputs, load the profile and location, set a root point
 * and compute. The strake is computed last, and its angle is saved in m_stiffnrAngle for the next
 * strake. Exceptions are logged per stiffener and per strake, so one failure does not stop the
 * rest. The private helpers produce net strake and stiffener results, optionally cached by ID, and
 * a final method wraps ultimate properties.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.StiffenerLibrary;

namespace Csrs.NonRuleCalculationsModule
{
    public partial class StiffenerSectionModulusInfo
    {
        /// <summary>
        /// Calculate the section modulus properties for each stiffener.
        /// </summary>
        public void CalculateGrossSectionalProperties()
        {
            double webHeight = 0;
            // These hold the type and internal ID of the last strake whose angle was recomputed.
            // With these start values, the first strake gets a fresh angle unless it is ANGLE_R
            // with internal ID 0.
            StrakeTypes prevStrakeType = StrakeTypes.STRAKE_TYPE_ANGLE_R; int prevStrakeTypeId = 0;
            foreach (StrakeModel currStrake in m_curstrakeList)
            {
                try
                {
                    // ANGLE_L strakes get no stiffener or strake results, and they leave
                    // m_stiffnrAngle unchanged.
                    if (currStrake.MemberType.Value == StrakeTypes.STRAKE_TYPE_ANGLE_L) continue;

                    bool isTransomStrake = false;
                    // The transom test uses exact double equality, so a strake with zero radius
                    // has to start and end at the same Z value to count.
                    if (currStrake.Radius.Value == 0d && currStrake.EndZ.Value == currStrake.StartZ.Value)
                    {
                        isTransomStrake = true;
                    }

                    List<int> stiffnrIdsForCurrStrake = m_modelManager.GetAttachedStiffnerIdsByStrakeId(m_curSectID, currStrake.StrakeID.Value);
                    // This stays null and is passed unchanged to the strake calculation.
                    double[] strakeProperties = null;

                    // A strake starts from the angle stored after the previous strake. That angle
                    // is replaced only when the member type or internal ID changes.
                    double? stiffAngle = m_stiffnrAngle;

                    if (currStrake.MemberType.Value != prevStrakeType || currStrake.InternalStrakeID.Value != prevStrakeTypeId)
                    {
                        stiffAngle = CalcAngleForOffset(currStrake);
                        prevStrakeTypeId = currStrake.InternalStrakeID.Value;
                        prevStrakeType = currStrake.MemberType.Value.Value;
                    }

                    if (!stiffAngle.HasValue)
                    {
                        int currIndex = m_curstrakeList.IndexOf(currStrake);
                        // The fallback uses the next strake, or the previous one if this strake is
                        // last. With four strakes, index 3 uses index 2 and index 1 uses index 2.
                        // In a one-strake list the index becomes -1, which throws and is logged by
                        // the outer catch.
                        int neighbourIndex = m_curstrakeList.IndexOf(m_curstrakeList.LastOrDefault()) == currIndex ? currIndex - 1 : currIndex + 1;
                        stiffAngle = CalcAngleForOffset(m_curstrakeList[neighbourIndex]);
                    }

                    //PRM changes - more than one stiffener will run in this loop if present on a single shell.
                    if (stiffnrIdsForCurrStrake.Count > 0)
                    {
                        foreach (int _stiffnrid in stiffnrIdsForCurrStrake)
                        {
                            try
                            {
                                string stiffType = null;

                                // The thickness is reloaded for each stiffener because the transom
                                // branch below may have negated it for the previous stiffener.
                                webHeight = currStrake.Thickness.Value.Value;

                                StiffenerProperty stiffProp = m_currSection.StiffenersList.FirstOrDefault(Si => Si.StiffenerID.Value == _stiffnrid);
                                if (stiffProp == null)
                                {
                                    CsrsFrameworkHelper.Log(String.Format("\r\n*** Section Modulus Info - Stiffener ID: {0} not found\r\n", _stiffnrid), EnumCategory.Logical, EnumPriority.Medium);
                                    continue;
                                }
                                // The inputs are shared across stiffeners, so they must be cleared
                                // before each profile is loaded.
                                m_calculateProperties.ClearInputs();
                                SetProfileInputGross(stiffProp, out stiffType);
                                SetStiffenerLocation(stiffProp);
                                if (isTransomStrake)
                                {
                                    // For angles in [0, 90) or (270, 360] the thickness is
                                    // negated, so the root point moves up by half a thickness
                                    // instead of down. With thickness 12 and Y 1000, an angle of
                                    // 45 gives a root Y of 1006 and an angle of 180 gives 994.
                                    // Angles of exactly 90 or 270 are not negated.
                                    if (stiffProp.Angle.Value >= 0d && stiffProp.Angle.Value < 90d || stiffProp.Angle.Value > 270d && stiffProp.Angle.Value <= 360d)
                                    {
                                        webHeight = -currStrake.Thickness.Value.Value;
                                    }
                                }

                                if (isTransomStrake)
                                {
                                    // The transom root point is offset in Y by half the signed
                                    // thickness. Other strakes use the stiffener's Y unchanged.
                                    m_calculateProperties.SetStiffenerRootPoint(new double[] { m_xLoc, stiffProp.StiffenerY.Value - webHeight / 2, stiffProp.StiffenerZ.Value });
                                }
                                else
                                {
                                    m_calculateProperties.SetStiffenerRootPoint(new double[] { m_xLoc, stiffProp.StiffenerY.Value, stiffProp.StiffenerZ.Value });
                                }
                                CalculateGrsSectProp_Stifnr(stiffProp, stiffType);
                            }
                            catch (Exception ex)
                            {
                                CsrsFrameworkHelper.Log("Stiffener Section Modulus Info - Exception", ex, EnumCategory.Logical, EnumPriority.Medium);
                            }
                        }
                    }
                    else
                    {
                        // A strake with no stiffeners gets a fixed angle only if it is a half bulb
                        // type: 135 for HALF_BULB and 315 for HALF_BULB_R. This overrides any
                        // computed angle.
                        if (currStrake.MemberType.Value == StrakeTypes.STRAKE_TYPE_HALF_BULB) stiffAngle = 135;
                        else if (currStrake.MemberType.Value == StrakeTypes.STRAKE_TYPE_HALF_BULB_R) stiffAngle = 315;
                    }
                    // HALF_BULB_REV strakes still have their stiffeners computed, but they get no
                    // strake result and do not update the stored angle.
                    if (currStrake.MemberType.Value != StrakeTypes.STRAKE_TYPE_HALF_BULB_REV)
                    {
                        CalculateGrsSectProp_Strake(currStrake, stiffAngle, isTransomStrake, strakeProperties);
                        // A null angle is stored as 0. A later strake that reuses it then has a
                        // value, so it skips the neighbour fallback.
                        m_stiffnrAngle = stiffAngle ?? 0;
                    }
                }
                catch (Exception ex)
                {
                    CsrsFrameworkHelper.Log("Stiffener Section Modulus Info - Exception", ex, EnumCategory.Logical, EnumPriority.High);
                }
            }
        }

        /// <summary>
        /// This mirrors the gross loop but applies corrosion deductions. generateFlag is forwarded
        /// to both the stiffener and the strake net calculations.
        /// </summary>
        public void CalculateNetSectionalProperties(bool generateFlag = false)
        {
            double webHeight = 0;
            StrakeTypes prevStrakeType = StrakeTypes.STRAKE_TYPE_ANGLE_R; int prevStrakeTypeId = 0;
            foreach (StrakeModel currStrake in m_curstrakeList)
            {
                try
                {
                    if (currStrake.MemberType.Value == StrakeTypes.STRAKE_TYPE_ANGLE_L) continue;

                    bool isTransomStrake = false;
                    if (currStrake.Radius.Value == 0d && currStrake.EndZ.Value == currStrake.StartZ.Value)
                    {
                        isTransomStrake = true;
                    }

                    List<int> stiffnrIdsForCurrStrake = m_modelManager.GetAttachedStiffnerIdsByStrakeId(m_curSectID, currStrake.StrakeID.Value);
                    double[] strakeProperties = null;

                    double? stiffAngle = m_stiffnrAngle;

                    if (currStrake.MemberType.Value != prevStrakeType || currStrake.InternalStrakeID.Value != prevStrakeTypeId)
                    {
                        stiffAngle = CalcAngleForOffset(currStrake);
                        prevStrakeTypeId = currStrake.InternalStrakeID.Value;
                        prevStrakeType = currStrake.MemberType.Value.Value;
                    }

                    if (!stiffAngle.HasValue)
                    {
                        int currIndex = m_curstrakeList.IndexOf(currStrake);
                        int neighbourIndex = m_curstrakeList.IndexOf(m_curstrakeList.LastOrDefault()) == currIndex ? currIndex - 1 : currIndex + 1;
                        stiffAngle = CalcAngleForOffset(m_curstrakeList[neighbourIndex]);
                    }

                    //PRM changes - more than one stiffener will run in this loop if present on a single shell.
                    if (stiffnrIdsForCurrStrake.Count > 0)
                    {
                        foreach (int _stiffnrid in stiffnrIdsForCurrStrake)
                        {
                            try
                            {
                                double yWebHeight = 0d;
                                string stiffType = null;

                                webHeight = currStrake.Thickness.Value.Value;

                                StiffenerProperty stiffProp = m_currSection.StiffenersList.FirstOrDefault(Si => Si.StiffenerID.Value == _stiffnrid);
                                if (stiffProp == null)
                                {
                                    CsrsFrameworkHelper.Log(String.Format("\r\n*** Section Modulus Info - Stiffener ID: {0} not found\r\n", _stiffnrid), EnumCategory.Logical, EnumPriority.Medium);
                                    continue;
                                }
                                m_calculateProperties.ClearInputs();

                                // The value returned by SetCorrosionValues is passed into the net
                                // profile input. It must be computed after ClearInputs and before
                                // the profile is set.
                                yWebHeight = SetCorrosionValues(true, stiffProp, currStrake);
                                SetProfileInputNet(stiffProp, yWebHeight, out stiffType);
                                SetStiffenerLocation(stiffProp);
                                // Transom stiffener
                                if (isTransomStrake)
                                {
                                    if (stiffProp.Angle.Value >= 0d && stiffProp.Angle.Value < 90d || stiffProp.Angle.Value > 270d && stiffProp.Angle.Value <= 360d)
                                    {
                                        webHeight = -webHeight;
                                        yWebHeight = -yWebHeight;
                                    }
                                }

                                if (isTransomStrake)
                                {
                                    m_calculateProperties.SetStiffenerRootPoint(new double[] { m_xLoc, stiffProp.StiffenerY.Value - webHeight / 2, stiffProp.StiffenerZ.Value });
                                }
                                else
                                {
                                    m_calculateProperties.SetStiffenerRootPoint(new double[] { m_xLoc, stiffProp.StiffenerY.Value, stiffProp.StiffenerZ.Value });
                                }
                                // The true argument matches the flag passed to SetCorrosionValues
                                // above.
                                CalculateNetSectProp_Stifnr(stiffProp, true, stiffType, generateFlag);
                            }
                            catch (Exception ex)
                            {
                                CsrsFrameworkHelper.Log("Stiffener Section Modulus Info - Exception", ex, EnumCategory.Logical, EnumPriority.High);
                            }

                        }
                    }
                    else
                    {
                        if (currStrake.MemberType.Value == StrakeTypes.STRAKE_TYPE_HALF_BULB) stiffAngle = 135;
                        else if (currStrake.MemberType.Value == StrakeTypes.STRAKE_TYPE_HALF_BULB_R) stiffAngle = 315;
                    }
                    if (currStrake.MemberType.Value != StrakeTypes.STRAKE_TYPE_HALF_BULB_REV)
                    {
                        // The same stored-angle rules as the gross loop apply, including the 0
                        // stored for a null angle.
                        CalculateNetSectProp_Strake(currStrake, true, stiffAngle, isTransomStrake, generateFlag, strakeProperties);
                        m_stiffnrAngle = stiffAngle ?? 0;
                    }
                }
                catch (Exception ex)
                {
                    CsrsFrameworkHelper.Log("Stiffener Section Modulus Info - Exception", ex, EnumCategory.Logical, EnumPriority.High);
                }
            }
        }

        /// <summary>
        /// The strake thickness is reduced by the corrosion value. If generateFlag is set, a kernel
        /// object is built and cached by strake ID, and _sectionProperties is left as 12 zeros.
        /// Otherwise _sectionProperties is filled directly from the strake curve.
        /// </summary>
        private void GenerateNetSectProp_Strake(StrakeModel currStrake, bool hgFlag, double? stiffnrAngle, bool centerlineFlag, bool generateFlag, out double[] _sectionProperties, double[] stiffRootPoint = null)
        {
            object eyeshotDataOut = null;
            _sectionProperties = new double[12];

            double webHeight = 0d;
            // A null thickness counts as 0, so the net web height is the negative of the corrosion
            // value. With thickness 15 and a value of 1.5, the net height is 13.5.
            if (currStrake.Thickness.Value.HasValue)
            {
                webHeight = currStrake.Thickness.Value.Value;
            }

            double taperValue = SetCorrosionValues(hgFlag, null, currStrake);
            webHeight -= taperValue;

            // Kernel inputs are cleared only when an m_eyeshot instance exists.
            if (m_eyeshot != null) m_eyeshot.ClearKernelInputs();
            if (generateFlag)
            {
                m_calculateProperties.GetNetSectionalPropertiesEyeshotObject(currStrake.StrakePts.Value, webHeight, taperValue, centerlineFlag, stiffnrAngle, out eyeshotDataOut);

                // A null result is logged and not cached.
                if (eyeshotDataOut == null)
                {
                    CsrsFrameworkHelper.Log(String.Format("GenerateNetSectProp Strake {0} exception ", currStrake.StrakeID.Value), EnumCategory.Logical, EnumPriority.Medium);
                }
                // Only the first result for each strake ID is kept, and later results for the same
                // ID are dropped.
                if (!NetSPEyeshotByStrakeID.ContainsKey(currStrake.StrakeID.Value) && eyeshotDataOut != null)
                {
                    NetSPEyeshotByStrakeID.Add(currStrake.StrakeID.Value, eyeshotDataOut);
                }
            }
            else
            {
                // The out parameter replaces the array allocated at the top of the method.
                m_calculateProperties.GetPlateProfilePropertiesByCurveNet(currStrake.StrakePts.Value, webHeight, taperValue, centerlineFlag, stiffnrAngle, out _sectionProperties, stiffRootPoint);
            }
        }

        /// <summary>
        /// The stiffener inputs already loaded into m_calculateProperties are used, so the profile
        /// and root point must be set before this call. The result is also left in the
        /// m_sectionProperties field.
        /// </summary>
        private SectionalProperties GenerateNetSectProp_Stiff(int stiffnrid, bool generateFlag = false)
        {
            List<double> stiffnerData = new List<double>(4);

            m_calculateProperties.CalculateStiffenerProperties();
            m_calculateProperties.GetStiffenerProperties(out m_sectionProperties, null);
            SectionalProperties netSecProp = null;
            // If the kernel returns no properties, the method returns null.
            if (m_sectionProperties != null)
            {
                netSecProp = new SectionalProperties(m_sectionProperties, false);
            }
            // With generateFlag set, the first result for each stiffener ID is cached, even when
            // that result is null.
            if (generateFlag && !NetSectionalPropertiesByStiffID.ContainsKey(stiffnrid))
            {
                NetSectionalPropertiesByStiffID.Add(stiffnrid, netSecProp);
            }
            return netSecProp;

        }

        /// <summary>
        /// The net result from the strake object, vertices and curve vertices is wrapped with the
        /// flag set to true, while the net stiffener wrapper passes false. Null is returned when no
        /// properties come back.
        /// </summary>
        public SectionalProperties CalculateUltimateSectionalProperties(object strakeNetSectionalProperty, double[] vertices, double[] curveVertices)
        {
            double[] sectionProperties = null;
            SectionalProperties ultimateSectionalProperties = null;
            m_calculateProperties.CalcNetSectionalProperties(strakeNetSectionalProperty, out sectionProperties, vertices, curveVertices);
            if (sectionProperties != null)
            {
                ultimateSectionalProperties = new SectionalProperties(sectionProperties, true);
            }
            return ultimateSectionalProperties;
        }
    }
}
