/*
 * Computes gross and net sectional properties of the current section at position xloc, then stores
 * its section moduli and moments of inertia on that section's hull girder results. After the two
 * helper calculations run, the method combines the keyed group properties into one neutral axis
 * and adds a parallel-axis term to Iyy. It then divides Iyy by vertical distances to get bottom
 * and top moduli. Local strake and stiffener properties from the local scantling results are
 * summed alongside and attached to the minimum-location results. All work uses instance state
 * shared with the other parts of this partial class, and any exception is logged and swallowed.
 */
using System;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelModule;

namespace Csrs.NonRuleCalculationsModule
{
    // Summary : Class to handle the Stiffener Section Modulus Information
    
    public partial class StiffenerSectionModulusInfo
    {
        /// <summary>
        /// Method to Calculate Sectional Properties of Stiffener Section Modulus Calculation based on xloc
        /// </summary>
        public void CalculateSectionalProperties(double xloc)
        {
            // Every exception in the body is caught and logged below, including
            // KeyNotFoundException from a missing entry in the keyed property dictionaries. A
            // failed run leaves SectProp_Grs, SectProp_Net and HGmodel on m_currSection unassigned
            // by this call, though an existing results object may already have been changed in
            // place.
            try
            {
                // The section's hull girder results (SectionModel.HGmodel) receive the section
                // moduli; a section without results gets a new results object.
                HullGirderResultsModel hgResult = m_currSection.HGmodel;
                if (hgResult == null)
                {
                    hgResult = new HullGirderResultsModel();
                }
                // Both location results are created together, but only when the minimum one is
                // missing; an existing HGMaxLocation is left untouched and is never read here.
                if (hgResult.HGMinLocation == null)
                {
                    hgResult.HGMinLocation = new HGMinLocationResult();
                    hgResult.HGMaxLocation = new HGMaxLocationResult();
                }
                // The modulus dictionary is replaced before the early return, so an existing
                // results object loses its old Deck and Bottom entries even when nothing is
                // recomputed. The fresh dictionary also keeps the two Add calls below from meeting
                // duplicate keys.
                hgResult.HGMinLocation.SectionModulus = new Dictionary<StructureType, HGSectionModulus>();

                m_xLoc = xloc;
                // With no stiffeners, no EPP entries or no profiles the method stops here, with
                // only m_xLoc updated. A newly created results object is then dropped, because it
                // is attached to the section only at the end.
                if (m_curstiffList.Count == 0 || m_curEPPList.Count == 0 || m_currentprofileList.Count == 0)
                    return;
                m_GrsSectionalProperties = new SectionalProperties();
                m_NetSectionalProperties_HG = new SectionalProperties();
                // Both helper calls run before any of the keyed lookups below, which read entries
                // such as StrakeAsymGrs and StiffSymNet and the per-member area and centroid
                // dictionaries.
                CalculateGrossSectionalProperties();
                CalculateNetSectionalProperties(false);
                // m_vd is allocated before CalculateVD runs; its slots 0 and 2 later serve as the
                // top distances for the gross and net moduli.
                m_vd = new double[3];
                double asymStrakeArea = _strakeSectionProp["StrakeAsymGrs"].m_Area + _strakeSectionProp["StrakeSymGrs"].m_Area;
                double asymStiffArea = _stiffSectionProp["StiffAsymGrs"].m_Area + _stiffSectionProp["StiffSymGrs"].m_Area;
                // Gross area is the sum of the asymmetric and symmetric strake and stiffener
                // groups. These are double divisions, so a zero total makes the centroid below NaN
                // or infinity rather than throwing.
                m_GrsSectionalProperties.m_Area = asymStrakeArea + asymStiffArea;
                double sumStrake_AiYi = _strakeSectionProp["StrakeAsymGrs"].m_NAy + _strakeSectionProp["StrakeSymGrs"].m_NAy;
                double sumStrake_AiZi = _strakeSectionProp["StrakeAsymGrs"].m_NAz + _strakeSectionProp["StrakeSymGrs"].m_NAz;
                double sumStiff_AiYi = _stiffSectionProp["StiffAsymGrs"].m_NAy + _stiffSectionProp["StiffSymGrs"].m_NAy;
                double sumStiff_AiZi = _stiffSectionProp["StiffAsymGrs"].m_NAz + _stiffSectionProp["StiffSymGrs"].m_NAz;
                // The group m_NAy and m_NAz values are used here as first moments of area, so
                // dividing their sum by the total area gives the centroid. For example, strake
                // groups with area 2 and moment 4 plus stiffener groups with area 1 and moment 5
                // give NAz = 9 / 3 = 3.
                m_GrsSectionalProperties.m_NAy = (sumStrake_AiYi + sumStiff_AiYi) / m_GrsSectionalProperties.m_Area;
                m_GrsSectionalProperties.m_NAz = (sumStrake_AiZi + sumStiff_AiZi) / m_GrsSectionalProperties.m_Area;

                double sumStrake_IYYi = _strakeSectionProp["StrakeAsymGrs"].m_Iyy + _strakeSectionProp["StrakeSymGrs"].m_Iyy;
                double sumStiff_IYYi = _stiffSectionProp["StiffAsymGrs"].m_Iyy + _stiffSectionProp["StiffSymGrs"].m_Iyy;
                double sumStrake_IZZi = _strakeSectionProp["StrakeAsymGrs"].m_Izz + _strakeSectionProp["StrakeSymGrs"].m_Izz;
                double sumStiff_IZZi = _stiffSectionProp["StiffAsymGrs"].m_Izz + _stiffSectionProp["StiffSymGrs"].m_Izz;
                double sumStrake_IYZi = _strakeSectionProp["StrakeAsymGrs"].m_Iyz + _strakeSectionProp["StrakeSymGrs"].m_Iyz;
                double sumStiff_IYZi = _stiffSectionProp["StiffAsymGrs"].m_Iyz + _stiffSectionProp["StiffSymGrs"].m_Iyz;
                // Collects the parallel-axis term: each stiffener and strake area times the square
                // of its centroid's vertical distance from the gross neutral axis.
                double sumStiff_AiDi_Square = 0d;
                double Di = 0d;

                foreach (int key in _stiffGrsNazDictionay.Keys)
                {
                    // Both branches yield the member centroid minus NAz, and the sign vanishes on
                    // squaring. With NAz 3, a member at height 1 with area 2 adds (-2)² × 2 = 8.
                    if (_stiffGrsNazDictionay[key] < m_GrsSectionalProperties.m_NAz)
                    {

                        Di = -(m_GrsSectionalProperties.m_NAz - _stiffGrsNazDictionay[key]);
                    }
                    else
                    {
                        Di = (_stiffGrsNazDictionay[key]) - (m_GrsSectionalProperties.m_NAz);
                    }
                    // Each key of the centroid dictionary must also be present in the matching
                    // area dictionary, or the lookup throws.
                    sumStiff_AiDi_Square = sumStiff_AiDi_Square + ((Di * Di) * _stiffsGrsAreaDictionay[key]);
                }
                foreach (int key in _strakeGrsNazDictionay.Keys)
                {
                    if (_strakeGrsNazDictionay[key] < m_GrsSectionalProperties.m_NAz)
                    {

                        Di = -(m_GrsSectionalProperties.m_NAz - _strakeGrsNazDictionay[key]);
                    }
                    else
                    {
                        Di = (_strakeGrsNazDictionay[key]) - (m_GrsSectionalProperties.m_NAz);
                    }
                    sumStiff_AiDi_Square = sumStiff_AiDi_Square + ((Di * Di) * _strakeGrsAreaDictionay[key]);
                }
                // Only Iyy receives the transfer term; Izz and Iyz are plain sums of the group
                // values.
                m_GrsSectionalProperties.m_Iyy = sumStrake_IYYi + sumStiff_IYYi + sumStiff_AiDi_Square;
                m_GrsSectionalProperties.m_Izz = sumStrake_IZZi + sumStiff_IZZi;
                m_GrsSectionalProperties.m_Iyz = sumStrake_IYZi + sumStiff_IYZi;


                // Sums every local strake's gross values into stfLocalPlateprop and its net values
                // into stfLocalFlangeprop, skipping strakes whose property object is null. The
                // m_NAy and m_NAz fields are added up, not averaged by area.
                SectionalProperties stfLocalPlateprop = new SectionalProperties();
                SectionalProperties stfLocalFlangeprop = new SectionalProperties();
                foreach (LSStrake local in m_localScantRes.LSStrakes)
                {
                    if (local.StrakeGrossSectionalProperties != null)
                    {
                        stfLocalPlateprop.m_Area += local.StrakeGrossSectionalProperties.m_Area;
                        stfLocalPlateprop.m_AreaCentroidProdcutIyy += local.StrakeGrossSectionalProperties.m_AreaCentroidProdcutIyy;
                        stfLocalPlateprop.m_AreaCentroidProdcutIzz += local.StrakeGrossSectionalProperties.m_AreaCentroidProdcutIzz;
                        stfLocalPlateprop.m_NAy += ((local.StrakeGrossSectionalProperties.m_NAy));
                        stfLocalPlateprop.m_NAz += ((local.StrakeGrossSectionalProperties.m_NAz));
                        stfLocalPlateprop.m_Iyy += local.StrakeGrossSectionalProperties.m_Iyy;
                        stfLocalPlateprop.m_Izz += local.StrakeGrossSectionalProperties.m_Izz;
                    }
                    if (local.StrakeNetSectionalProperties != null)
                    {
                        stfLocalFlangeprop.m_Area += local.StrakeNetSectionalProperties.m_Area;
                        stfLocalFlangeprop.m_AreaCentroidProdcutIyy += local.StrakeNetSectionalProperties.m_AreaCentroidProdcutIyy;
                        stfLocalFlangeprop.m_AreaCentroidProdcutIzz += local.StrakeNetSectionalProperties.m_AreaCentroidProdcutIzz;
                        stfLocalFlangeprop.m_NAy += (local.StrakeNetSectionalProperties.m_NAy);
                        stfLocalFlangeprop.m_NAz += (local.StrakeNetSectionalProperties.m_NAz);
                        stfLocalFlangeprop.m_Iyy += local.StrakeNetSectionalProperties.m_Iyy;
                        stfLocalFlangeprop.m_Izz += local.StrakeNetSectionalProperties.m_Izz;
                    }

                }
                // The same accumulation for local stiffeners puts gross values into lclPlateProp
                // and net values into lclFlangeProp.
                SectionalProperties lclPlateProp = new SectionalProperties();
                SectionalProperties lclFlangeProp = new SectionalProperties();
                foreach (LSStiffener local in m_localScantRes.LSStiffeners)
                {
                    if (local.StiffnrGrossSectionalProperties != null)
                    {
                        lclPlateProp.m_Area += local.StiffnrGrossSectionalProperties.m_Area;
                        lclPlateProp.m_AreaCentroidProdcutIyy += local.StiffnrGrossSectionalProperties.m_AreaCentroidProdcutIyy;
                        lclPlateProp.m_AreaCentroidProdcutIzz += local.StiffnrGrossSectionalProperties.m_AreaCentroidProdcutIzz;
                        lclPlateProp.m_NAy += ((local.StiffnrGrossSectionalProperties.m_NAy));
                        lclPlateProp.m_NAz += ((local.StiffnrGrossSectionalProperties.m_NAz));
                        lclPlateProp.m_Iyy += local.StiffnrGrossSectionalProperties.m_Iyy;
                        lclPlateProp.m_Izz += local.StiffnrGrossSectionalProperties.m_Izz;
                    }
                    if (local.StiffnrNetSectionalProperties != null)
                    {
                        lclFlangeProp.m_Area += local.StiffnrNetSectionalProperties.m_Area;
                        lclFlangeProp.m_AreaCentroidProdcutIyy += local.StiffnrNetSectionalProperties.m_AreaCentroidProdcutIyy;
                        lclFlangeProp.m_AreaCentroidProdcutIzz += local.StiffnrNetSectionalProperties.m_AreaCentroidProdcutIzz;
                        lclFlangeProp.m_NAy += (local.StiffnrNetSectionalProperties.m_NAy);
                        lclFlangeProp.m_NAz += (local.StiffnrNetSectionalProperties.m_NAz);
                        lclFlangeProp.m_Iyy += local.StiffnrNetSectionalProperties.m_Iyy;
                        lclFlangeProp.m_Izz += local.StiffnrNetSectionalProperties.m_Izz;
                    }
                }


                // Only the gross local sums are attached here; the net ones are attached after the
                // net properties are computed.
                hgResult.HGMinLocation.LocalGrsStiffenerSectionProp = lclPlateProp;
                hgResult.HGMinLocation.LocalGrsStrakeSectionProp = stfLocalPlateprop;
                // sumStiff_AiDi_Square must start from zero again, or the gross transfer term
                // would carry into the net Iyy. The other variables are overwritten outright
                // below.
                sumStiff_AiDi_Square = 0d;
                Di = 0;
                asymStrakeArea = 0;
                asymStiffArea = 0;
                sumStrake_IYYi = 0;
                sumStiff_IYYi = 0;
                sumStrake_IZZi = 0;
                sumStiff_IZZi = 0;
                // The net pass repeats the gross steps with the Net-keyed groups and the net
                // per-member dictionaries.
                asymStrakeArea = _strakeSectionProp["StrakeAsymNet"].m_Area + _strakeSectionProp["StrakeSymNet"].m_Area;
                asymStiffArea = _stiffSectionProp["StiffAsymNet"].m_Area + _stiffSectionProp["StiffSymNet"].m_Area;
                m_NetSectionalProperties_HG.m_Area = asymStrakeArea + asymStiffArea;
                m_NetSectionalProperties_HG.m_NAy = (_strakeSectionProp["StrakeAsymNet"].m_NAy + _strakeSectionProp["StrakeSymNet"].m_NAy + _stiffSectionProp["StiffAsymNet"].m_NAy + _stiffSectionProp["StiffSymNet"].m_NAy) / m_NetSectionalProperties_HG.m_Area;
                m_NetSectionalProperties_HG.m_NAz = (_strakeSectionProp["StrakeAsymNet"].m_NAz + _strakeSectionProp["StrakeSymNet"].m_NAz + _stiffSectionProp["StiffAsymNet"].m_NAz + _stiffSectionProp["StiffSymNet"].m_NAz) / m_NetSectionalProperties_HG.m_Area;
                sumStrake_IYYi = _strakeSectionProp["StrakeAsymNet"].m_Iyy + _strakeSectionProp["StrakeSymNet"].m_Iyy;
                sumStiff_IYYi = _stiffSectionProp["StiffAsymNet"].m_Iyy + _stiffSectionProp["StiffSymNet"].m_Iyy;
                sumStrake_IZZi = _strakeSectionProp["StrakeAsymNet"].m_Izz + _strakeSectionProp["StrakeSymNet"].m_Izz;
                sumStiff_IZZi = _stiffSectionProp["StiffAsymNet"].m_Izz + _stiffSectionProp["StiffSymNet"].m_Izz;
                sumStrake_IYZi = _strakeSectionProp["StrakeAsymNet"].m_Iyz + _strakeSectionProp["StrakeSymNet"].m_Iyz;
                sumStiff_IYZi = _stiffSectionProp["StiffAsymNet"].m_Iyz + _stiffSectionProp["StiffSymNet"].m_Iyz;


                // Distances here are measured from the net neutral axis, not the gross one, so the
                // net transfer term differs even for members at the same height.
                foreach (int key in _stiffNetNazDictionay.Keys)
                {
                    if (_stiffNetNazDictionay[key] < m_NetSectionalProperties_HG.m_NAz)
                    {

                        Di = -(m_NetSectionalProperties_HG.m_NAz - _stiffNetNazDictionay[key]);
                    }
                    else
                    {

                        Di = (_stiffNetNazDictionay[key]) - m_NetSectionalProperties_HG.m_NAz;
                    }
                    sumStiff_AiDi_Square = sumStiff_AiDi_Square + ((Di * Di) * _stiffsNetAreaDictionay[key]);
                }
                foreach (int key in _strakeNetNazDictionay.Keys)
                {
                    if (_strakeNetNazDictionay[key] < m_NetSectionalProperties_HG.m_NAz)
                    {

                        Di = -(m_NetSectionalProperties_HG.m_NAz - _strakeNetNazDictionay[key]);
                    }
                    else
                    {
                        Di = (_strakeNetNazDictionay[key]) - (m_NetSectionalProperties_HG.m_NAz);
                    }
                    sumStiff_AiDi_Square = sumStiff_AiDi_Square + ((Di * Di) * _strakeNetAreaDictionay[key]);
                }
                // As in the gross pass, only Iyy includes the transfer term.
                m_NetSectionalProperties_HG.m_Iyy = sumStrake_IYYi + sumStiff_IYYi + sumStiff_AiDi_Square;
                m_NetSectionalProperties_HG.m_Izz = sumStrake_IZZi + sumStiff_IZZi;
                m_NetSectionalProperties_HG.m_Iyz = sumStrake_IYZi + sumStiff_IYZi;


                hgResult.HGMinLocation.LocalNetStiffenerSectionProp = lclFlangeProp;
                hgResult.HGMinLocation.LocalNetStrakeSectionProp = stfLocalFlangeprop;
                // CalculateVD runs only after both neutral axes are set and m_vd exists; the top
                // moduli below read its slots 0 and 2.
                CalculateVD();
                // The bottom modulus divides Iyy by NAz, the neutral axis height above z = 0; with
                // Iyy 6 and NAz 3 it is 2. A zero NAz, or a zero distance in m_vd, gives infinity
                // instead of an exception.
                m_GrsSectionalProperties.m_SMbot = m_GrsSectionalProperties.m_Iyy / m_GrsSectionalProperties.m_NAz;
                m_GrsSectionalProperties.m_SMtop = m_GrsSectionalProperties.m_Iyy / m_vd[0];
                // Gross results are logged at low priority before they are validated and stored.
                CsrsFrameworkHelper.Log("\r\n\r\nGross Sectional properties Results ", EnumCategory.Calculation, EnumPriority.Low);
                CsrsFrameworkHelper.Log(string.Format("\r\n\r\nNeutralAxisY(m):{0},NeutralAxisZ(m):{1},SectionModulusBottom(m^3):{2},SectionModulusTop(m^3):{3},MomentOfInertiaY(m^4):{4},MomentOfInertiaYZ(m^4):{5},MomentOfInertiaZ(m^4):{6} ", m_GrsSectionalProperties.m_NAy, m_GrsSectionalProperties.m_NAz, m_GrsSectionalProperties.m_SMbot, m_GrsSectionalProperties.m_SMtop, m_GrsSectionalProperties.m_Iyy, m_GrsSectionalProperties.m_Iyz, m_GrsSectionalProperties.m_Izz), EnumCategory.Calculation, EnumPriority.Low);
                // The net moduli use the net Iyy and net NAz, and the top modulus uses m_vd[2]
                // rather than m_vd[0].
                m_NetSectionalProperties_HG.m_SMbot = m_NetSectionalProperties_HG.m_Iyy / m_NetSectionalProperties_HG.m_NAz;
                m_NetSectionalProperties_HG.m_SMtop = m_NetSectionalProperties_HG.m_Iyy / m_vd[2];
                CsrsFrameworkHelper.Log("\r\n\r\nNet Sectional properties Results ", EnumCategory.Calculation, EnumPriority.Low);

                CsrsFrameworkHelper.Log(string.Format("\r\n\r\nNeutralAxisY(m):{0},NeutralAxisZ(m):{1},SectionModulusBottom(m^3):{2},SectionModulusTop(m^3):{3},MomentOfInertiaY(m^4):{4},MomentOfInertiaYZ(m^4):{5},MomentOfInertiaZ(m^4):{6} ", m_NetSectionalProperties_HG.m_NAy, m_NetSectionalProperties_HG.m_NAz, m_NetSectionalProperties_HG.m_SMbot, m_NetSectionalProperties_HG.m_SMtop, m_NetSectionalProperties_HG.m_Iyy, m_NetSectionalProperties_HG.m_Iyz, m_NetSectionalProperties_HG.m_Izz), EnumCategory.Calculation, EnumPriority.Low);

                // The Deck entry takes the top moduli and the Bottom entry the bottom moduli. Each
                // value passes through RuleDataValidator.ValidateResult with its label before
                // storage.
                HGSectionModulus deck_hGSectionModulus = new HGSectionModulus();
                deck_hGSectionModulus.Zn50Off.Value = RuleDataValidator.ValidateResult(m_NetSectionalProperties_HG.m_SMtop, "Net Section Modulus");
                deck_hGSectionModulus.ZgrsOff.Value = RuleDataValidator.ValidateResult(m_GrsSectionalProperties.m_SMtop, "Gross Section Modulus");
                hgResult.HGMinLocation.SectionModulus.Add(StructureType.Deck, deck_hGSectionModulus);

                HGSectionModulus bottom_hGSectionModulus = new HGSectionModulus();
                bottom_hGSectionModulus.Zn50Off.Value = RuleDataValidator.ValidateResult(m_NetSectionalProperties_HG.m_SMbot, "Net Section Modulus");
                bottom_hGSectionModulus.ZgrsOff.Value = RuleDataValidator.ValidateResult(m_GrsSectionalProperties.m_SMbot, "Gross Section Modulus");
                hgResult.HGMinLocation.SectionModulus.Add(StructureType.Bottom, bottom_hGSectionModulus);
                // Moments of inertia are stored directly, without the validation applied to the
                // moduli.
                hgResult.HGMinLocation.MomentOfInertia.GrossIyy.Value = m_GrsSectionalProperties.m_Iyy;
                hgResult.HGMinLocation.MomentOfInertia.NetIyy.Value = m_NetSectionalProperties_HG.m_Iyy;
                // The section receives the gross and net property objects and the results object
                // only here, after every earlier step has completed.
                m_currSection.SectProp_Grs = m_GrsSectionalProperties;
                m_currSection.SectProp_Net = m_NetSectionalProperties_HG;
                m_currSection.HGmodel = hgResult;
            }
            catch (Exception e)
            {
                // The exception is logged at high priority and not rethrown. Callers therefore get
                // no signal of failure apart from the log and the section values this call did not
                // assign.
                CsrsFrameworkHelper.Log("Stiffener Section Modulus Info - Exception", e, EnumCategory.Exception, EnumPriority.High);
            }

        }
    }
}
