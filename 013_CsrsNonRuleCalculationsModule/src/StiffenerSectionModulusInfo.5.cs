using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// This Class will generate section properties based on passed local scantling results data.
    /// </summary>
    public partial class StiffenerSectionModulusInfo
    {
        #region User Defined Method

        /// <summary>
        /// Calculates Gross Section properties of Stiffeners
        /// </summary>
        /// <param name="currStiffener"></param>
        /// <param name="profileDesc"></param>
        private void CalculateGrsSectProp_Stifnr(StiffenerProperty currStiffener, String profileDesc)
        {
            // Without local scantling results nothing is computed, no totals change and nothing is
            // logged; the strake method below has no such guard and reads m_localScantRes
            // directly.
            if (m_localScantRes != null)
            {
                CalcInstanceProvider.GetAppInstanceForSectionProperties(m_calculateProperties);

                CalcInstanceProvider.GetAppInstanceForStiffenerCalculationResults(
                    m_calculateProperties, ref m_sectionProperties, null);

                // This copy is the one scaled, mirrored and summed below, while the per-item
                // LSStiffener entry gets its own fresh copy, so later edits to one do not touch
                // the other.
                SectionalProperties copyOfSectionProperties = SectionPropertyProvider.Get_RawSectionalProperty_Gross(
                    m_sectionProperties);

                // Stiffeners are matched to local scantling entries by comparing LSSectionCode
                // with the profile code as a string; when nothing matches, only the per-item
                // record is skipped and the totals are still updated.
                LSStiffener currLSStiffner = System.Linq.Enumerable.FirstOrDefault(m_localScantRes.LSStiffenerList, bpData => bpData.LSSectionCode == currStiffener.ProfilePropertyCode.ToString());

                if (currLSStiffner != null)
                {
                    currLSStiffner.SectionalProperties = SectionPropertyProvider.Get_RawSectionalProperty_Gross(m_sectionProperties);

                    // Only the recorded area is scaled by thickness (per cent); the other
                    // properties of the recorded entry stay raw. With an area of 0.5 and
                    // GrossThickness 12 the recorded area is 0.5 * 0.12 = 0.06.
                    currLSStiffner.SectionalProperties.m_Area = copyOfSectionProperties.m_Area * (Convert.ToDouble(currStiffener.GrossThickness) / 100);
                }

                // The neutral axis height is taken before any scaling or mirroring. A repeated ID
                // keeps its first value, is logged as an error, and is still added to the totals
                // below.
                if (!_stiffGrsNazDictionay.ContainsKey(Convert.ToInt32(currStiffener.ProfilePropertyID)))
                {
                    _stiffGrsNazDictionay.Add(Convert.ToInt32(currStiffener.ProfilePropertyID),
                    copyOfSectionProperties.m_NAz);
                }
                else
                {
                    CsrsFrameworkHelper.Log("Sec Properties: Duplicate Stiffener ID " + Convert.ToInt32(currStiffener.ProfilePropertyID) + " found", EnumCategory.Normal, EnumPriority.ErrorOccured);
                }

                // A nonzero symmetric thickness means the section is mirrored about the z axis, so
                // it is counted twice and its centroid moves onto y = 0.
                if (Convert.ToDouble(currStiffener.SymmetricThickness) != 0)
                {
                    // Sym section
                    copyOfSectionProperties.m_Izz = (copyOfSectionProperties.m_Izz + copyOfSectionProperties.m_Area * Math.Pow(copyOfSectionProperties.m_NAy, 2)) * 2 * (Convert.ToDouble(currStiffener.GrossThickness) / 100);
                    copyOfSectionProperties.m_Area = 2 * copyOfSectionProperties.m_Area * (Convert.ToDouble(currStiffener.GrossThickness) / 100);
                    copyOfSectionProperties.m_NAy = 0;
                    copyOfSectionProperties.m_Iyy = 2 * copyOfSectionProperties.m_Iyy * (Convert.ToDouble(currStiffener.GrossThickness) / 100);
                    // The product of inertia of the two mirrored halves cancels, so it is set to
                    // zero rather than scaled.
                    copyOfSectionProperties.m_Iyz = 0;

                    // The totals are keyed by name, so "StiffSymGrs" and "StiffAsymGrs" must
                    // already exist in _stiffSectionProp; otherwise the indexer throws.
                    _stiffSectionProp["StiffSymGrs"] = _stiffSectionProp["StiffSymGrs"] + copyOfSectionProperties;

                    // On a duplicate ID the first area is kept silently, even though the duplicate
                    // was still summed into the total.
                    if (!_stiffsGrsAreaDictionay.ContainsKey(Convert.ToInt32(currStiffener.ProfilePropertyID)))
                    {
                        _stiffsGrsAreaDictionay.Add(Convert.ToInt32(currStiffener.ProfilePropertyID), copyOfSectionProperties.m_Area);
                    }

                    // The log line converts base units for output: area times 1e6, lengths times
                    // 1e3 and inertias times 1e12, which matches metres to millimetres.
                    String str = "StiffenerGrs ," + Convert.ToInt32(currStiffener.ProfilePropertyID).ToString() + "," + profileDesc + ",Gross," + currStiffener.StiffLength.ToString() + "," + currStiffener.StiffSpacing.ToString() + "," + Convert.ToDouble(currStiffener.SymmetricThickness).ToString() + "," + Convert.ToDouble(currStiffener.CorrosionThickness).ToString() + "," + (copyOfSectionProperties.m_Area * 1000000).ToString() + "," + (copyOfSectionProperties.m_NAy * 1000).ToString() + "," + (copyOfSectionProperties.m_NAz * 1000).ToString() + "," + (copyOfSectionProperties.m_Iyy * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Izz * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Iyz * 1000000000000).ToString() + ", Stiffener Angle : " + Convert.ToDouble(currStiffener.StiffenerAngle).ToString() + ", Attached Plate Angle : " + Convert.ToDouble(currStiffener.AttachedPlateAngle).ToString();

                    CsrsFrameworkHelper.Log(str, EnumCategory.Timestamp, EnumPriority.ErrorOccured);
                }
                else
                {
                    // Without mirroring, every property except NAy and NAz scales linearly with
                    // thickness, so both neutral axis coordinates stay as they are.
                    copyOfSectionProperties.m_Area = copyOfSectionProperties.m_Area * (Convert.ToDouble(currStiffener.GrossThickness) / 100);
                    copyOfSectionProperties.m_Iyy = copyOfSectionProperties.m_Iyy * (Convert.ToDouble(currStiffener.GrossThickness) / 100);
                    copyOfSectionProperties.m_Iyz = copyOfSectionProperties.m_Iyz * (Convert.ToDouble(currStiffener.GrossThickness) / 100);
                    copyOfSectionProperties.m_Izz = copyOfSectionProperties.m_Izz * (Convert.ToDouble(currStiffener.GrossThickness) / 100);

                    _stiffSectionProp["StiffAsymGrs"] = _stiffSectionProp["StiffAsymGrs"] + copyOfSectionProperties;

                    if (!_stiffsGrsAreaDictionay.ContainsKey(Convert.ToInt32(currStiffener.ProfilePropertyID)))
                    {
                        _stiffsGrsAreaDictionay.Add(Convert.ToInt32(currStiffener.ProfilePropertyID), copyOfSectionProperties.m_Area);
                    }

                    String str = "StiffenerGrs ," + Convert.ToInt32(currStiffener.ProfilePropertyID).ToString() + "," + profileDesc + ",Gross," + currStiffener.StiffLength.ToString() + "," + currStiffener.StiffSpacing.ToString() + "," + Convert.ToDouble(currStiffener.SymmetricThickness).ToString() + "," + Convert.ToDouble(currStiffener.CorrosionThickness).ToString() + "," + (copyOfSectionProperties.m_Area * 1000000).ToString() + "," + (copyOfSectionProperties.m_NAy * 1000).ToString() + "," + (copyOfSectionProperties.m_NAz * 1000).ToString() + "," + (copyOfSectionProperties.m_Iyy * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Izz * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Iyz * 1000000000000).ToString() + ", Stiffener Angle : " + Convert.ToDouble(currStiffener.StiffenerAngle).ToString() + ", Attached Plate Angle : " + Convert.ToDouble(currStiffener.AttachedPlateAngle).ToString();

                    CsrsFrameworkHelper.Log(str, EnumCategory.Timestamp, EnumPriority.ErrorOccured);
                }
            }
        }

        /// <summary>
        /// Calculates Net Section properties of Strakes.
        /// </summary>
        /// <param name="hgFlag"></param>
        private void CalculateNetSectProp_Strake(StrakeModel currStrake, Boolean hgFlag, double? stiffnrAngle, bool centerlineFlag, bool generateFlag, double[] stiffRootPoint = null)
        {
            // This fills m_sectionProperties for the strake. When generateFlag is true, that
            // output is the only effect and nothing is recorded or summed.
            GenerateNetSectProp_Strake(currStrake, hgFlag, stiffnrAngle, centerlineFlag, generateFlag, out m_sectionProperties, stiffRootPoint);

            if (!generateFlag)
            {
                LSStrake net_currLSStrake = System.Linq.Enumerable.FirstOrDefault(m_localScantRes.LSStrakeList, bpData => bpData.LSSectionCode == currStrake.strakePlate.PlatePropertyCode.ToString());

                if (net_currLSStrake != null)
                {
                    net_currLSStrake.SectionalProperties = SectionPropertyProvider.Get_RawSectionalProperty_Net(m_sectionProperties);

                    // The net values are scaled by CorrosionThickness, not by the strake
                    // thickness. Every scaling in this method uses that field.
                    net_currLSStrake.SectionalProperties.m_Area = net_currLSStrake.SectionalProperties.m_Area * (Convert.ToDouble(currStrake.strakePlate.CorrosionThickness) / 100);
                }

                SectionalProperties copyOfSectionProperties = SectionPropertyProvider.Get_RawSectionalProperty_Net(m_sectionProperties);

                if (!_strakeNetNazDictionay.ContainsKey(Convert.ToInt32(currStrake.strakePlate.PlatePropertyID)))
                {
                    _strakeNetNazDictionay.Add(Convert.ToInt32(currStrake.strakePlate.PlatePropertyID),
                        copyOfSectionProperties.m_NAz);
                }
                else
                {
                    CsrsFrameworkHelper.Log("Sec Properties: Duplicate Strake ID " + Convert.ToInt32(currStrake.strakePlate.PlatePropertyID) + " found", EnumCategory.Normal, EnumPriority.ErrorOccured);
                }

                // A strake is treated as mirrored if either its symmetric thickness or its
                // symmetric corrosion thickness is nonzero.
                if (Convert.ToDouble(currStrake.strakePlate.SymmetricThickness) != 0 || Convert.ToDouble(currStrake.strakePlate.SymmetricCorrosionThickness) != 0)
                {
                    // The parallel-axis shift has to come before Area and NAy are overwritten, as
                    // in the stiffener case.
                    copyOfSectionProperties.m_Izz = (copyOfSectionProperties.m_Izz + copyOfSectionProperties.m_Area * Math.Pow(copyOfSectionProperties.m_NAy, 2)) * 2 * (Convert.ToDouble(currStrake.strakePlate.CorrosionThickness) / 100);
                    copyOfSectionProperties.m_Area = 2 * copyOfSectionProperties.m_Area * (Convert.ToDouble(currStrake.strakePlate.CorrosionThickness) / 100);
                    copyOfSectionProperties.m_NAy = 0;
                    copyOfSectionProperties.m_Iyy = 2 * copyOfSectionProperties.m_Iyy * (Convert.ToDouble(currStrake.strakePlate.CorrosionThickness) / 100);
                    copyOfSectionProperties.m_Iyz = 0;
                    // "StrakeSymNet" and "StrakeAsymNet" must be present in _strakeSectionProp
                    // before the first call.
                    _strakeSectionProp["StrakeSymNet"] = _strakeSectionProp["StrakeSymNet"] + copyOfSectionProperties;

                    if (!_strakeNetAreaDictionay.ContainsKey(Convert.ToInt32(currStrake.strakePlate.PlatePropertyID)))
                    {
                        _strakeNetAreaDictionay.Add(Convert.ToInt32(currStrake.strakePlate.PlatePropertyID),
                            copyOfSectionProperties.m_Area);
                    }

                    // The strake thickness is truncated to an integer for the log only; it plays
                    // no part in the calculation.
                    String str = "NetStrake," + currStrake.strakePlate.StrakeNumber.ToString() + "," + currStrake.strakePlate.StrakeName + "," + Convert.ToInt32(currStrake.strakePlate.StrakeThickness).ToString() + "," + (copyOfSectionProperties.m_Area * 1000000).ToString() + "," + (copyOfSectionProperties.m_NAy * 1000).ToString() + "," + (copyOfSectionProperties.m_NAz * 1000).ToString() + "," + (copyOfSectionProperties.m_Iyy * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Izz * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Iyz * 1000000000000).ToString();
                    CsrsFrameworkHelper.Log(str, EnumCategory.Timestamp, EnumPriority.ErrorOccured);
                }
                else
                {
                    copyOfSectionProperties.m_Area = copyOfSectionProperties.m_Area * (Convert.ToDouble(currStrake.strakePlate.CorrosionThickness) / 100);
                    copyOfSectionProperties.m_Iyy = copyOfSectionProperties.m_Iyy * (Convert.ToDouble(currStrake.strakePlate.CorrosionThickness) / 100);
                    copyOfSectionProperties.m_Iyz = copyOfSectionProperties.m_Iyz * (Convert.ToDouble(currStrake.strakePlate.CorrosionThickness) / 100);
                    copyOfSectionProperties.m_Izz = copyOfSectionProperties.m_Izz * (Convert.ToDouble(currStrake.strakePlate.CorrosionThickness) / 100);

                    _strakeSectionProp["StrakeAsymNet"] = _strakeSectionProp["StrakeAsymNet"] + copyOfSectionProperties;

                    if (!_strakeNetAreaDictionay.ContainsKey(Convert.ToInt32(currStrake.strakePlate.PlatePropertyID)))
                    {
                        _strakeNetAreaDictionay.Add(Convert.ToInt32(currStrake.strakePlate.PlatePropertyID), copyOfSectionProperties.m_Area);
                    }

                    String str = "NetStrake," + currStrake.strakePlate.StrakeNumber.ToString() + "," + currStrake.strakePlate.StrakeName + "," + Convert.ToInt32(currStrake.strakePlate.StrakeThickness).ToString() + "," + (copyOfSectionProperties.m_Area * 1000000).ToString() + "," + (copyOfSectionProperties.m_NAy * 1000).ToString() + "," + (copyOfSectionProperties.m_NAz * 1000).ToString() + "," + (copyOfSectionProperties.m_Iyy * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Izz * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Iyz * 1000000000000).ToString();
                    CsrsFrameworkHelper.Log(str, EnumCategory.Timestamp, EnumPriority.ErrorOccured);
                }
            }
        }

        #endregion
    }
}
