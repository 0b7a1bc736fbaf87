/*
 * Builds the list of plate details for one stiffener element. For each entry of the element's
 * parent/NDim plate map, it parses an id from the key, finds the matching EPP location and uses
 * the distance from the stiffener's own plate to the entry's plate as a budget. If the EPP
 * location carries a dash suffix, it walks the chain of related EPP locations, adding accumulated
 * distance and one `PlateDetails` per step until the budget is passed; otherwise it adds a single
 * direct detail. Any exception ends the whole loop and is logged, keeping details added so far.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.NonRuleCalculationsModule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        private void PlateDetailsforStiffener(OrdStiffElementModel stiffEle)
        {
            // Recomputed on every call from the parent and NDim width/thickness pairs, before and
            // independent of the per-plate loop below.
            stiffEle.CriticalBendingStress = FindDistance(stiffEle.WidthFromParent, stiffEle.ThicknessFromParent, stiffEle.WidthFromNDim, stiffEle.ThicknessFromNDim);
            // Replaced rather than appended to, so repeated calls do not accumulate details from
            // earlier runs.
            stiffEle.PlateDetails = new List<PlateDetails>();
            try
            {
                foreach (var eleplate in stiffEle.EleThickPlateAndWidthFromParentAndNDim)
                {
                    var hullgirdercalculationHelper = new EppContext4();
                    // The key must contain a dash followed by an integer; a key without one throws
                    // here and is caught by the handler below.
                    hullgirdercalculationHelper._eppID = Convert.ToInt32(eleplate.Key.Split('-')[1]);
                    // SingleOrDefault throws when two locations match, and yields null when none
                    // does; null then fails at the dash check below.
                    hullgirdercalculationHelper._epp = m_sectionModel.EPPLocations.SingleOrDefault(hullgirdercalculationHelper.HasEppIdMatch);
                    // The budget for this entry: distance from the stiffener's plate to the
                    // entry's first and second values, passed in the width and thickness
                    // positions.
                    double totalforcurrent = FindDistance(stiffEle.WidthofStiffenedPlate, stiffEle.ThicknessofStiffenedPlating, eleplate.Value[0], eleplate.Value[1]);
                    double totalforothers = 0;
                    if (hullgirdercalculationHelper._epp.EPPLocation.Contains('-'))
                    {
                        List<EPPModel> eppmodel;
                        // A suffix of "1" walks the chain in ascending suffix order, and any other
                        // suffix walks it in descending order. The suffixes are compared by
                        // length first, so "2" sorts before "10".
                        if (hullgirdercalculationHelper._epp.EPPLocation.Split('-')[1] == "1")
                        {
                            eppmodel = m_sectionModel.EPPLocations.Where(hullgirdercalculationHelper.HasSameEppPrefixAsInput).OrderBy(p => p.EPPLocation.Split('-')[1].Length).ThenBy(p => p.EPPLocation.Split('-')[1]).ToList();
                        }
                        else
                        {
                            eppmodel = m_sectionModel.EPPLocations.Where(hullgirdercalculationHelper.HasSameEppPrefixAsEpp).OrderByDescending(p => p.EPPLocation.Split('-')[1].Length).ThenByDescending(p => p.EPPLocation.Split('-')[1]).ToList();
                        }
                        // Tracks the plate reached at the far end of the previous chain step; it
                        // is the starting point if the chain stops midway.
                        Point3D unProPlate = new Point3D();
                        foreach (var epp in eppmodel)
                        {
                            // Only the first location in the sorted chain is measured from the
                            // stiffener's own plate; later ones are measured across their own
                            // break.
                            if (eppmodel.First().EPPID == epp.EPPID)
                            {
                                PlateDetails plateTest1 = null;
                                // Both sides are rounded to two decimals first, so the tolerance
                                // acts as equality: 12.004 and 11.996 both become 12.00 and match.
                                if (Math.Abs(Math.Round(stiffEle.WidthofStiffenedPlate, 2) - Math.Round(epp.SectionBreakWidth, 2)) <= 0.001 &&
                                    Math.Abs(Math.Round(stiffEle.ThicknessofStiffenedPlating, 2) - Math.Round(epp.SectionBreakThickness, 2)) <= 0.001)
                                {
                                    // When the stiffener already sits on the section-break plate,
                                    // the first step goes to the new-plate side instead.
                                    totalforothers = FindDistance(stiffEle.WidthofStiffenedPlate, stiffEle.ThicknessofStiffenedPlating, epp.NewPlateWidth, epp.NewPlateThickness);
                                    unProPlate.X.Value = epp.NewPlateWidth;
                                    unProPlate.Z.Value = epp.NewPlateThickness;
                                    plateTest1 = _condition2ForStiffener(epp, stiffEle.WidthofStiffenedPlate, stiffEle.ThicknessofStiffenedPlating, epp.NewPlateWidth, epp.NewPlateThickness);
                                }
                                else
                                {
                                    totalforothers = FindDistance(stiffEle.WidthofStiffenedPlate, stiffEle.ThicknessofStiffenedPlating, epp.SectionBreakWidth, epp.SectionBreakThickness);
                                    unProPlate.X.Value = epp.SectionBreakWidth;
                                    unProPlate.Z.Value = epp.SectionBreakThickness;
                                    plateTest1 = _condition2ForStiffener(epp, stiffEle.WidthofStiffenedPlate, stiffEle.ThicknessofStiffenedPlating, epp.SectionBreakWidth, epp.SectionBreakThickness);
                                }
                                // If the first step alone reaches the budget, the chain stops with
                                // one detail running straight to the entry's plate.
                                if (Math.Round(totalforothers, 2) < Math.Round(totalforcurrent, 2))
                                {
                                    stiffEle.PlateDetails.Add(plateTest1);
                                }
                                else
                                {
                                    stiffEle.PlateDetails.Add(_condition2ForStiffener(epp, stiffEle.WidthofStiffenedPlate, stiffEle.ThicknessofStiffenedPlating, eleplate.Value[0], eleplate.Value[1]));
                                    break;
                                }
                            }
                            else
                            {
                                // Each later step adds the width of its own break, from
                                // section-break plate to new plate.
                                double value = FindDistance(epp.SectionBreakWidth, epp.SectionBreakThickness, epp.NewPlateWidth, epp.NewPlateThickness);
                                totalforothers += value;
                                // Compared at three decimals here, unlike the two-decimal check
                                // for the first step.
                                if (Math.Round(totalforothers, 3) > Math.Round(totalforcurrent, 3))
                                {
                                    // Once over budget, the last detail runs from the tracked
                                    // plate to the entry's plate rather than across this break.
                                    stiffEle.PlateDetails.Add(_condition2ForStiffener(epp, unProPlate.X.Value, unProPlate.Z.Value, eleplate.Value[0], eleplate.Value[1]));
                                    break;
                                }
                                stiffEle.PlateDetails.Add(_condition2ForStiffener(epp, epp.SectionBreakWidth, epp.SectionBreakThickness, epp.NewPlateWidth, epp.NewPlateThickness));
                                // Flips the tracked plate: if it equals this break's section-break
                                // side it moves to the new-plate side, otherwise back to the
                                // section-break side.
                                if (Math.Round(unProPlate.X.Value, 2) == Math.Round(epp.SectionBreakWidth, 2) && Math.Round(unProPlate.Z.Value, 2) == Math.Round(epp.SectionBreakThickness, 2))
                                {
                                    unProPlate.X.Value = epp.NewPlateWidth;
                                    unProPlate.Z.Value = epp.NewPlateThickness;
                                }
                                else
                                {
                                    unProPlate.X.Value = epp.SectionBreakWidth;
                                    unProPlate.Z.Value = epp.SectionBreakThickness;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a dash suffix there is no chain, so one detail links the
                        // stiffener's plate directly to the entry's plate.
                        stiffEle.PlateDetails.Add(_condition2ForStiffener(hullgirdercalculationHelper._epp, stiffEle.WidthofStiffenedPlate, stiffEle.ThicknessofStiffenedPlating, eleplate.Value[0], eleplate.Value[1]));
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is not rethrown; the method returns normally with whatever details
                // were added before the failure.
                Log.AddUserLog(string.Format("Ultimate - Thikness and RehA - Stiffener element {0} calculation error", stiffEle.ElementIdentifier), exception, EnumCategory.Error, EnumPriority.High);
            }
        }
    }
}
