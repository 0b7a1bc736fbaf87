/*
 * Computes section properties for single members of a local scantling result: the gross properties
 * of a stiffener and the net properties of a strake. Each pass first has another routine write
 * into the shared m_sectionProperties field and then reads it back. The member's entry in
 * m_localScantRes gets its own instance with the area scaled by the member's capacity percentage,
 * and its NAz is stored by ID. A separately scaled instance is added to a symmetric or asymmetric
 * running total, depending on whether the member lies off y = 0. Its area is kept by ID, and a
 * comma-separated record is logged.
 */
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
            if (m_localScantRes != null)
            {
                // The calculation must run before the read on the next line, because the read
                // fills m_sectionProperties with its results.
                m_calculateProperties.CalculateStiffenerProperties();
                m_calculateProperties.GetStiffenerProperties(out m_sectionProperties, null);

                // A separate instance takes all the scaling and mirroring below, so those field
                // writes do not change m_sectionProperties, which the lookup entry is built from.
                SectionalProperties copyOfSectionProperties = new SectionalProperties(m_sectionProperties, false);

                // Only the first entry with a matching StiffenerID is used; if none matches,
                // nothing is recorded on the results, but the dictionaries and totals below are
                // still updated.
                LSStiffener currLSStiffner = System.Linq.Enumerable.FirstOrDefault(m_localScantRes.LSStiffeners, bpData => bpData.StiffenerID.Value == currStiffener.StiffenerID.Value);

                if (currLSStiffner != null)
                {
                    // The recorded entry is built from m_sectionProperties, so it holds the
                    // unmirrored single-side values; for example, with capacity 80 an area of
                    // 0.004 is stored as 0.0032.
                    currLSStiffner.StiffnrGrossSectionalProperties = new SectionalProperties(m_sectionProperties, false);

                    // Only the recorded area is scaled by the bending efficiency (per cent); the
                    // other properties of the recorded entry stay raw.
                    currLSStiffner.StiffnrGrossSectionalProperties.m_Area = copyOfSectionProperties.m_Area * (currStiffener.BendingCapacity.Value / 100);
                }

                // NAz is stored unscaled and unmirrored, and the first ID wins. A repeated ID is
                // only logged, and that stiffener is still added into the totals below.
                if (!_stiffGrsNazDictionay.ContainsKey(currStiffener.StiffenerID.Value))
                {
                    _stiffGrsNazDictionay.Add(currStiffener.StiffenerID.Value,
                    copyOfSectionProperties.m_NAz);
                }
                else
                {
                    CsrsFrameworkHelper.Log("Sec Properties: Duplicate Stiffener ID " + currStiffener.StiffenerID.Value + " found", EnumCategory.Normal, EnumPriority.ErrorOccured);
                }

                // A stiffener off the centreline (Y not 0) stands on both sides of the section: it
                // is counted twice and its centroid moves onto y = 0.
                if (currStiffener.StiffenerY.Value != 0)
                {
                    // Sym section
                    copyOfSectionProperties.m_Izz = (copyOfSectionProperties.m_Izz + copyOfSectionProperties.m_Area * Math.Pow(copyOfSectionProperties.m_NAy, 2)) * 2 * (currStiffener.BendingCapacity.Value / 100);
                    // Izz above must read the original area and NAy, so this overwrite and the
                    // zeroing of NAy come after it. Example with capacity 100, area 0.002, NAy 1.5
                    // and Izz 0.0001: Izz becomes (0.0001 + 0.002 × 2.25) × 2 = 0.0092, and the
                    // area becomes 0.004.
                    copyOfSectionProperties.m_Area = 2 * copyOfSectionProperties.m_Area * (currStiffener.BendingCapacity.Value / 100);
                    copyOfSectionProperties.m_NAy = 0;
                    // Iyy is only doubled, with no transfer term, because mirroring about y = 0
                    // leaves each side's z position unchanged.
                    copyOfSectionProperties.m_Iyy = 2 * copyOfSectionProperties.m_Iyy * (currStiffener.BendingCapacity.Value / 100);
                    // For a pair mirrored about y = 0, the product terms of the two sides cancel,
                    // so Iyz is set to zero.
                    copyOfSectionProperties.m_Iyz = 0;

                    // The symmetric gross total is replaced by the sum of its current value and
                    // this stiffener's doubled, scaled properties.
                    _stiffSectionProp["StiffSymGrs"] = _stiffSectionProp["StiffSymGrs"] + copyOfSectionProperties;

                    // The stored area is the doubled, scaled one. Unlike the NAz store, a repeated
                    // ID is skipped here without any log.
                    if (!_stiffsGrsAreaDictionay.ContainsKey(currStiffener.StiffenerID.Value))
                    {
                        _stiffsGrsAreaDictionay.Add(currStiffener.StiffenerID.Value, copyOfSectionProperties.m_Area);
                    }

                    // The record writes areas × 10^6, centroid offsets × 10^3 and second moments ×
                    // 10^12, which is each length dimension scaled by 1000; NAy is always 0 here.
                    String str = "StiffenerGrs ," + currStiffener.StiffenerID.Value.ToString() + "," + profileDesc + ",Gross," + currStiffener.TotalSpan.Value.ToString() + "," + currStiffener.SecondaryStiffSpacing.Value.ToString() + "," + currStiffener.StiffenerY.Value.ToString() + "," + currStiffener.CorrosionAddition.Value.ToString() + "," + (copyOfSectionProperties.m_Area * 1000000).ToString() + "," + (copyOfSectionProperties.m_NAy * 1000).ToString() + "," + (copyOfSectionProperties.m_NAz * 1000).ToString() + "," + (copyOfSectionProperties.m_Iyy * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Izz * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Iyz * 1000000000000).ToString() + ", Stiffener Angle : " + currStiffener.Angle.Value.ToString() + ", Attached Plate Angle : " + currStiffener.AttachedPlateAngle.Value.ToString();

                    CsrsFrameworkHelper.Log(str, EnumCategory.Timestamp, EnumPriority.ErrorOccured);
                }
                else
                {
                    // For a stiffener on y = 0 there is no mirroring: area and the three second
                    // moments are scaled by the capacity percentage, and NAy and NAz are kept.
                    // With capacity 50, an Iyy of 0.0002 becomes 0.0001.
                    copyOfSectionProperties.m_Area = copyOfSectionProperties.m_Area * (currStiffener.BendingCapacity.Value / 100);
                    copyOfSectionProperties.m_Iyy = copyOfSectionProperties.m_Iyy * (currStiffener.BendingCapacity.Value / 100);
                    copyOfSectionProperties.m_Iyz = copyOfSectionProperties.m_Iyz * (currStiffener.BendingCapacity.Value / 100);
                    copyOfSectionProperties.m_Izz = copyOfSectionProperties.m_Izz * (currStiffener.BendingCapacity.Value / 100);

                    // The total for the asymmetric (centreline) group is kept apart from the
                    // symmetric one.
                    _stiffSectionProp["StiffAsymGrs"] = _stiffSectionProp["StiffAsymGrs"] + copyOfSectionProperties;

                    if (!_stiffsGrsAreaDictionay.ContainsKey(currStiffener.StiffenerID.Value))
                    {
                        _stiffsGrsAreaDictionay.Add(currStiffener.StiffenerID.Value, copyOfSectionProperties.m_Area);
                    }

                    // This is the same record layout as in the mirrored branch, but it carries the
                    // unmirrored values with the original NAy.
                    String str = "StiffenerGrs ," + currStiffener.StiffenerID.Value.ToString() + "," + profileDesc + ",Gross," + currStiffener.TotalSpan.Value.ToString() + "," + currStiffener.SecondaryStiffSpacing.Value.ToString() + "," + currStiffener.StiffenerY.Value.ToString() + "," + currStiffener.CorrosionAddition.Value.ToString() + "," + (copyOfSectionProperties.m_Area * 1000000).ToString() + "," + (copyOfSectionProperties.m_NAy * 1000).ToString() + "," + (copyOfSectionProperties.m_NAz * 1000).ToString() + "," + (copyOfSectionProperties.m_Iyy * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Izz * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Iyz * 1000000000000).ToString() + ", Stiffener Angle : " + currStiffener.Angle.Value.ToString() + ", Attached Plate Angle : " + currStiffener.AttachedPlateAngle.Value.ToString();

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
            // The routine fills m_sectionProperties. When generateFlag is true, the method stops
            // here and leaves the result only in that field, with no lookup entry, dictionary or
            // total touched.
            GenerateNetSectProp_Strake(currStrake, hgFlag, stiffnrAngle, centerlineFlag, generateFlag, out m_sectionProperties, stiffRootPoint);

            if (!generateFlag)
            {
                // This takes the first entry whose StrakeID matches. When there is none, only the
                // lookup record is skipped.
                LSStrake net_currLSStrake = System.Linq.Enumerable.FirstOrDefault(m_localScantRes.LSStrakes, bpData => bpData.StrakeID.Value == currStrake.StrakeID.Value);

                if (net_currLSStrake != null)
                {
                    net_currLSStrake.StrakeNetSectionalProperties = new SectionalProperties(m_sectionProperties, true);

                    // The net values are scaled by the strake's bending efficiency (%), as every
                    // scaling in this method is.
                    net_currLSStrake.StrakeNetSectionalProperties.m_Area = net_currLSStrake.StrakeNetSectionalProperties.m_Area * (currStrake.StrakeBMCapacity.Value / 100);
                }

                // A separate instance is built again, so the mirroring and scaling below stay out
                // of m_sectionProperties.
                SectionalProperties copyOfSectionProperties = new SectionalProperties(m_sectionProperties, true);

                // The net NAz is stored before any scaling or mirroring, and the first ID wins. A
                // repeated ID is logged but still added into the totals.
                if (!_strakeNetNazDictionay.ContainsKey(currStrake.StrakeID.Value))
                {
                    _strakeNetNazDictionay.Add(currStrake.StrakeID.Value,
                        copyOfSectionProperties.m_NAz);
                }
                else
                {
                    CsrsFrameworkHelper.Log("Sec Properties: Duplicate Strake ID " + currStrake.StrakeID.Value + " found", EnumCategory.Normal, EnumPriority.ErrorOccured);
                }

                // A strake off the centreline (either end's Y not 0) is mirrored, as in the gross
                // pass.
                if (currStrake.StartY.Value != 0 || currStrake.EndY.Value != 0)
                {
                    // This is the same parallel-axis transfer and doubling as in the stiffener
                    // pass; it must run before the area is overwritten and NAy is zeroed.
                    copyOfSectionProperties.m_Izz = (copyOfSectionProperties.m_Izz + copyOfSectionProperties.m_Area * Math.Pow(copyOfSectionProperties.m_NAy, 2)) * 2 * (currStrake.StrakeBMCapacity.Value / 100);
                    copyOfSectionProperties.m_Area = 2 * copyOfSectionProperties.m_Area * (currStrake.StrakeBMCapacity.Value / 100);
                    copyOfSectionProperties.m_NAy = 0;
                    copyOfSectionProperties.m_Iyy = 2 * copyOfSectionProperties.m_Iyy * (currStrake.StrakeBMCapacity.Value / 100);
                    copyOfSectionProperties.m_Iyz = 0;
                    // The net symmetric strake total is replaced by its current value plus this
                    // strake's mirrored, scaled properties.
                    _strakeSectionProp["StrakeSymNet"] = _strakeSectionProp["StrakeSymNet"] + copyOfSectionProperties;

                    // The net area kept per strake is the doubled, scaled one; a repeated ID is
                    // skipped silently.
                    if (!_strakeNetAreaDictionay.ContainsKey(currStrake.StrakeID.Value))
                    {
                        _strakeNetAreaDictionay.Add(currStrake.StrakeID.Value,
                            copyOfSectionProperties.m_Area);
                    }

                    // A null thickness is logged as 0. Convert.ToInt32 rounds a double to the
                    // nearest integer, with ties going to even, so 12.5 is written as 12 and 13.5
                    // as 14.
                    String str = "NetStrake," + currStrake.StrakeID.Value.ToString() + "," + currStrake.StrakeName.Value + "," + Convert.ToInt32(currStrake.Thickness.Value ?? 0d).ToString() + "," + (copyOfSectionProperties.m_Area * 1000000).ToString() + "," + (copyOfSectionProperties.m_NAy * 1000).ToString() + "," + (copyOfSectionProperties.m_NAz * 1000).ToString() + "," + (copyOfSectionProperties.m_Iyy * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Izz * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Iyz * 1000000000000).ToString();
                    CsrsFrameworkHelper.Log(str, EnumCategory.Timestamp, EnumPriority.ErrorOccured);
                }
                else
                {
                    // For a strake with both ends on y = 0, the values are scaled only by the
                    // capacity percentage and keep their own NAy and NAz.
                    copyOfSectionProperties.m_Area = copyOfSectionProperties.m_Area * (currStrake.StrakeBMCapacity.Value / 100);
                    copyOfSectionProperties.m_Iyy = copyOfSectionProperties.m_Iyy * (currStrake.StrakeBMCapacity.Value / 100);
                    copyOfSectionProperties.m_Iyz = copyOfSectionProperties.m_Iyz * (currStrake.StrakeBMCapacity.Value / 100);
                    copyOfSectionProperties.m_Izz = copyOfSectionProperties.m_Izz * (currStrake.StrakeBMCapacity.Value / 100);

                    // The asymmetric net strake total is updated in the same way as the symmetric
                    // one.
                    _strakeSectionProp["StrakeAsymNet"] = _strakeSectionProp["StrakeAsymNet"] + copyOfSectionProperties;

                    if (!_strakeNetAreaDictionay.ContainsKey(currStrake.StrakeID.Value))
                    {
                        // The first ID wins here too, and this stores the scaled, unmirrored area.
                        _strakeNetAreaDictionay.Add(currStrake.StrakeID.Value, copyOfSectionProperties.m_Area);
                    }

                    // This uses the same record layout and unit scaling as the mirrored strake
                    // branch.
                    String str = "NetStrake," + currStrake.StrakeID.Value.ToString() + "," + currStrake.StrakeName.Value + "," + Convert.ToInt32(currStrake.Thickness.Value ?? 0d).ToString() + "," + (copyOfSectionProperties.m_Area * 1000000).ToString() + "," + (copyOfSectionProperties.m_NAy * 1000).ToString() + "," + (copyOfSectionProperties.m_NAz * 1000).ToString() + "," + (copyOfSectionProperties.m_Iyy * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Izz * 1000000000000).ToString() + "," + (copyOfSectionProperties.m_Iyz * 1000000000000).ToString();
                    CsrsFrameworkHelper.Log(str, EnumCategory.Timestamp, EnumPriority.ErrorOccured);
                }
            }
        }

        #endregion
    }
}
