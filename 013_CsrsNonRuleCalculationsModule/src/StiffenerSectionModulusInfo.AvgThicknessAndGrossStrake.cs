/*
 * Computes sectional properties for stiffeners and plating strakes through the shared calculator
 * m_calculateProperties and caches the results by ID in the class's dictionaries. The first method
 * builds a stiffener section with an attached plate of a given width and average thickness, using
 * half of the corrosion additions from the local scantling results, and returns the calculator's
 * property array. The second computes a strake's gross properties and stores them on the matching
 * local scantling strake. It then scales them by the strake's bending percentage, doubles strakes
 * lying off the centreline, and adds the result to a symmetric or asymmetric running total. Both
 * methods overwrite the shared m_sectionProperties field, so a later call replaces the earlier
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelModule;

namespace Csrs.NonRuleCalculationsModule
{
    #region SectionModulus
    public partial class StiffenerSectionModulusInfo
    {
        /// <summary>
        /// Returns a zero-filled 12-element array when the stiffener or strake is null, and
        /// otherwise the array filled by the calculator. avgThickness is passed by value, so the
        /// corrosion adjustment below stays local to this call.
        /// </summary>
        public double[] CalcSectionalPropertyByWidth_AvgThickness(StiffenerProperty currStiffener, double width,
            StrakeModel attachedstrake, double avgThickness, List<double> lpe_lse)
        {
            string message = null;
            m_sectionProperties = new double[12];
            if (currStiffener != null && attachedstrake != null)
            {
                double lseflMTthk = 0.0;
                double lseWebMTthk = 0.0;
                // Clears the previous stiffener's inputs before new ones are set.
                m_calculateProperties.ClearInputs();
                var lseModel = m_localScantRes.LSStiffeners.FirstOrDefault(o => o.StiffenerID.Value == currStiffener.StiffenerID.Value);

                if (lseModel != null)
                {
                    // The flange value is half the stiffener's corrosion addition, and stays 0
                    // when no local scantling stiffener has this ID.
                    lseflMTthk = (0.5 * lseModel.CorrosionAddition.Value);
                }

                var strakeModel = m_localScantRes.LSStrakes.FirstOrDefault(o => o.StrakeID.Value == attachedstrake.StrakeID.Value);

                if (strakeModel != null)
                {
                    lseWebMTthk = (0.5 * strakeModel.CorrosionAddition.Value);
                }
                // Adds the same half strake addition to the plate thickness, so 12 with an
                // addition of 3 becomes 13.5.
                avgThickness = avgThickness + lseWebMTthk;

                m_calculateProperties.SetCorrosionValues(lseflMTthk, lseflMTthk, lseWebMTthk);
                SetProfileInputNet(currStiffener, lseWebMTthk, out message);
                m_calculateProperties.StiffenerOrientation(currStiffener.AttachedPlateAngle.Value, false, false);
                // The plate is only set when the width and the adjusted thickness are both
                // positive.
                if (width > 0 && avgThickness > 0)
                {
                    m_calculateProperties.SetPlateInput(width, avgThickness); 
                }
                m_calculateProperties.SetStiffenerRootPoint(new double[3]);
                m_calculateProperties.CalculateStiffenerProperties();
                m_calculateProperties.GetStiffenerProperties(out m_sectionProperties, lpe_lse);
                var currprofType = m_currentprofileList.FirstOrDefault(o => o.StiffProfID.Value == currStiffener.StiffProfile.Value);
                if (currprofType.ProfileType.Value != Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType.FLAT) //For Non Symmertic Section.
                {
                    double[] AsymPropertiesBottom = m_calculateProperties.GetwebFlangeArea(0.0);
                    // Only the first areas computed for a stiffener ID are kept, so later calls
                    // for that ID leave the cache unchanged.
                    if (!NetFlangeWebAreaByStiffID.ContainsKey(currStiffener.StiffenerID.Value))
                    {
                        NetFlangeWebAreaByStiffID.Add(currStiffener.StiffenerID.Value, AsymPropertiesBottom);
                    }
                }
            }

            return m_sectionProperties;
        }


        /// <summary>
        /// Gross strake properties feed two running totals keyed "StrakeSymGrs" and
        /// "StrakeAsymGrs", which must already exist in _strakeSectionProp. A strake's area is
        /// cached once per ID.
        /// </summary>
        private void CalculateGrsSectProp_Strake(StrakeModel currStrake, double? stiffnrAngle, bool centerlineFlag
           , double[] stiffRootPoint = null)
        {
            // When no bending value is set, this stays 0 and every scaled property below becomes
            // zero.
            double attSurfcoatingVal = 0;
            // The strake's bending efficiency (%) scales its contribution.
            if (currStrake.StrakeBMCapacity.Nvalue.HasValue)
            {
                attSurfcoatingVal = currStrake.StrakeBMCapacity.Nvalue.Value;
            }
            if (m_eyeshot != null)
                m_eyeshot.ClearKernelInputs();

            // A null thickness is passed as 0.
            m_calculateProperties.GetPlateProfilePropertiesByCurveGross(currStrake.StrakePts.Value, currStrake.Thickness.Value ?? 0d, centerlineFlag
            , stiffnrAngle, out m_sectionProperties, stiffRootPoint);
            var lseModel = m_localScantRes.LSStrakes.FirstOrDefault(o => o.StrakeID.Value == currStrake.StrakeID.Value);
            if (lseModel != null)
            {
                // The local scantling strake receives the unscaled gross properties.
                lseModel.StrakeGrossSectionalProperties = new SectionalProperties(m_sectionProperties, true);
            }

            SectionalProperties symSecPropStrake = new SectionalProperties(m_sectionProperties, true);
            // The neutral axis z is recorded once per strake ID, and a repeated ID is logged while
            // the first value is kept.
            if (!(_strakeGrsNazDictionay.ContainsKey(currStrake.StrakeID.Value)))
            {
                _strakeGrsNazDictionay.Add(currStrake.StrakeID.Value, symSecPropStrake.m_NAz);
            }
            else
            {
                CsrsFrameworkHelper.Log(string.Format("Sec Properties: Duplicate Strake ID {0} found", currStrake.StrakeID.Value),
                    EnumCategory.Operational, EnumPriority.Medium);
            }

            // A strake with either end off y = 0 is treated as one half of a pair mirrored about
            // the centreline.
            if (currStrake.StartY.Value != 0 || currStrake.EndY.Value != 0)
            {
                // The parallel-axis term moves Izz to the centreline before doubling. For example,
                // Izz 0.5, area 0.01, NAy 2 and 80% give (0.5 + 0.04) × 2 × 0.8 = 0.864, and the
                // area becomes 0.016.
                symSecPropStrake.m_Izz = (symSecPropStrake.m_Izz + symSecPropStrake.m_Area * Math.Pow(symSecPropStrake.m_NAy, 2)) * 2 * (attSurfcoatingVal / 100);
                symSecPropStrake.m_Area = 2 * symSecPropStrake.m_Area * (attSurfcoatingVal / 100);
                symSecPropStrake.m_NAy = 0;
                symSecPropStrake.m_Iyy = 2 * symSecPropStrake.m_Iyy * (attSurfcoatingVal / 100);
                // The mirrored halves cancel each other's product of inertia.
                symSecPropStrake.m_Iyz = 0;
                _strakeSectionProp["StrakeSymGrs"] = _strakeSectionProp["StrakeSymGrs"] + symSecPropStrake;

                if (!(_strakeGrsAreaDictionay.ContainsKey(currStrake.StrakeID.Value)))
                {
                    _strakeGrsAreaDictionay.Add(currStrake.StrakeID.Value, symSecPropStrake.m_Area);
                }

                // The CSV row scales area by 10^6, lever arms by 10^3 and inertias by 10^12, one
                // factor of 1000 per length dimension.
                var strGrsStrakesec = "GrossStrake"+ "," + currStrake.SectionID.Value.ToString() + "," + currStrake.StrakeName.Value + "," + currStrake.StrakeID.Value.ToString() + "," + (symSecPropStrake.m_Area * 1000000).ToString() + "," + (symSecPropStrake.m_NAy * 1000).ToString() + "," + (symSecPropStrake.m_NAz * 1000).ToString() + "," + (symSecPropStrake.m_Iyy * 1000000000000).ToString() + "," + (symSecPropStrake.m_Izz * 1000000000000).ToString() + "," + (symSecPropStrake.m_Iyz * 1000000000000).ToString() + ", Strake Start Y : " + currStrake.StartY.Value.ToString() + ", Start Z : " + currStrake.StartZ.Value.ToString() + " , End Y : " + currStrake.EndY.Value.ToString() + " , End Z : " + currStrake.EndZ.Value.ToString();
                CsrsFrameworkHelper.Log(strGrsStrakesec, EnumCategory.SectModWrite, EnumPriority.Medium);
            }
            else
            {
                // A centreline strake is scaled once without mirroring, and its NAy and NAz are
                // kept as computed.
                symSecPropStrake.m_Area = symSecPropStrake.m_Area * (attSurfcoatingVal / 100);
                symSecPropStrake.m_Iyy = symSecPropStrake.m_Iyy * (attSurfcoatingVal / 100);
                symSecPropStrake.m_Iyz = symSecPropStrake.m_Iyz * (attSurfcoatingVal / 100);
                symSecPropStrake.m_Izz = symSecPropStrake.m_Izz * (attSurfcoatingVal / 100);
                _strakeSectionProp["StrakeAsymGrs"] = _strakeSectionProp["StrakeAsymGrs"] + symSecPropStrake;

                if (!(_strakeGrsAreaDictionay.ContainsKey(currStrake.StrakeID.Value)))
                {
                    _strakeGrsAreaDictionay.Add(currStrake.StrakeID.Value, symSecPropStrake.m_Area);
                }

                var strGrsStrakesec = "GrossStrake" + "," + currStrake.SectionID.Value.ToString() + "," + currStrake.StrakeName.Value + "," + currStrake.StrakeID.Value.ToString() + "," + (symSecPropStrake.m_Area * 1000000).ToString() + "," + (symSecPropStrake.m_NAy * 1000).ToString() + "," + (symSecPropStrake.m_NAz * 1000).ToString() + "," + (symSecPropStrake.m_Iyy * 1000000000000).ToString() + "," + (symSecPropStrake.m_Izz * 1000000000000).ToString() + "," + (symSecPropStrake.m_Iyz * 1000000000000).ToString() + ", Strake Start Y : " + currStrake.StartY.Value.ToString() + ", Start Z : " + currStrake.StartZ.Value.ToString() + " , End Y : " + currStrake.EndY.Value.ToString() + " , End Z : " + currStrake.EndZ.Value.ToString();
                CsrsFrameworkHelper.Log(strGrsStrakesec, EnumCategory.SectModWrite, EnumPriority.Medium);
            }


        }

    }
    #endregion //SectionModulus
}
