/*
 * Builds, for each stiffener of the section model, a flat list of coordinate triples and a
 * dictionary of Y,Z points keyed by EPP connection, then passes both with a running counter to
 * StoreStiffenerElement. For each EPP attached to the stiffener, one of three paths picks the
 * points. The first handles split EPPs that share coordinates with a zero-thickness twin. The
 * second, used when the geometry kernel is present for shared or GTM020 EPPs, takes the plate
 * point from GetEPPRelations; the third takes the EPP end away from the stiffener root (Cn, Cl).
 * The list and dictionary are fresh for each stiffener but collect points over all of its EPPs,
 * and a failure on one EPP is caught so the rest still run.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        #region StiffenerELementIDentifcation

        /// <summary>
        /// Runs over every stiffener once; each stiffener's points are stored through
        /// StoreStiffenerElement before the next stiffener starts.
        /// </summary>
        private void StiffenerElementIdentification()
        {
            // Running counter handed to StoreStiffenerElement and replaced by its return value, so
            // numbering carries on across stiffeners.
            int i = 1;
            foreach (StiffenerProperty stiffener in m_sectionModel.GetStiffenerObjectCollection())
            {
                // Key is BeginEPPConnectionID and EPP ObjectID joined by a hyphen, for example
                // "12-40"; the value holds Y,Z pairs.
                Dictionary<string, List<double>> dictionary = new Dictionary<string, List<double>>();
                // Grows in triples of (marker or plate value, Y, Z) across all EPPs of this
                // stiffener, so Count >= 6 means two or more triples are already stored.
                List<double> list = new List<double>();
                // This lookup sits outside the try block, so a failure here is not caught by the
                // per-EPP handler below.
                List<int> attachedEPPs = m_sectionModel.InverseIndex[Convert.ToInt32(stiffener.ObjectID)];
                foreach (int eppID in attachedEPPs)
                {
                    try
                    {
                        // Only the first strake ID returned for the EPP is used; FirstOrDefault
                        // yields 0 when none is returned, and then no strake matches.
                        int strakeID = m_queryAPI.GetStrakeIDsOfEPP(Convert.ToInt32(m_sectionModel.SectionID), eppID).FirstOrDefault();
                        StrakeModel strake = m_sectionModel.GetStrakeModels().Find((StrakeModel s) => Convert.ToInt32(s.StrakeID) == strakeID);
                        // EPPs on a strake whose StartY is exactly 0 contribute no points.
                        if (strake != null && Convert.ToDouble(strake.StartY) == 0.0)
                        {
                            continue;
                        }
                        EPPModel epp = m_sectionModel.GetEPPModelCollection().FirstOrDefault((EPPModel p) => Convert.ToInt32(p.ObjectID) == eppID);
                        EPPModel eppOtherside = null;
                        // A partner EPP is looked up only when the stiffener sits on more than one
                        // EPP; Find returns the first other attached EPP in collection order.
                        if (attachedEPPs.Count > 1)
                        {
                            eppOtherside = m_sectionModel.GetEPPModelCollection().Find((EPPModel p) => Convert.ToInt32(p.ObjectID) != eppID && attachedEPPs.Contains(Convert.ToInt32(p.ObjectID)));
                        }
                        // Exact coordinate match, so the current EPP itself is always counted; a
                        // Count of 2 means exactly one other EPP shares its line.
                        List<EPPModel> sameEPPs = m_sectionModel.GetEPPModelCollection().FindAll((EPPModel p) => p.StartY == epp.StartY && p.StartZ == epp.StartZ && p.EndY == epp.EndY && p.EndZ == epp.EndZ);
                        // Stiffeners lying on exactly the same line as this EPP; a Count of 2 is
                        // one of the triggers for the kernel path.
                        List<StiffenerProperty> sameStiffeners = m_sectionModel.GetStiffenerObjectCollection().FindAll((StiffenerProperty s) => s.StartY == epp.StartY && s.StartZ == epp.StartZ && s.EndY == epp.EndY && s.EndZ == epp.EndZ);

                        double cn = Convert.ToDouble(stiffener.Cn);
                        double cl = Convert.ToDouble(stiffener.Cl);
                        double startY = Convert.ToDouble(epp.StartY);
                        double startZ = Convert.ToDouble(epp.StartZ);
                        double endY = Convert.ToDouble(epp.EndY);
                        double endZ = Convert.ToDouble(epp.EndZ);
                        // Both sides are rounded to two decimals before the 0.001 test, so the
                        // rounded values must agree: cn 2.004 and startY 1.996 both give 2.00 and
                        // match, while 2.006 gives 2.01 and does not.
                        bool atStart = Math.Abs(Math.Round(cn, 2) - Math.Round(startY, 2)) <= 0.001 && Math.Abs(Math.Round(cl, 2) - Math.Round(startZ, 2)) <= 0.001;
                        string key;

                        // Split-EPP path: two EPPs share this line, this one has a hyphenated
                        // SubType, and one of the pair has zero thickness.
                        if (sameEPPs.Count == 2 && Convert.ToString(epp.SubType).Contains("-")
                            && sameEPPs.Any((EPPModel p) => Convert.ToString(p.SubType).Contains("-"))
                            && sameEPPs.Any((EPPModel p) => Convert.ToDouble(p.Thickness) == 0.0))
                        {
                            // The stored point is the EPP end opposite the stiffener root; if the
                            // root matches neither end, nothing is added to the list here.
                            if (atStart)
                            {
                                list.Add(0.0);
                                list.Add(endY);
                                list.Add(endZ);
                            }
                            else if (Math.Abs(Math.Round(cn, 2) - Math.Round(endY, 2)) <= 0.001 && Math.Abs(Math.Round(cl, 2) - Math.Round(endZ, 2)) <= 0.001)
                            {
                                list.Add(0.0);
                                list.Add(startY);
                                list.Add(startZ);
                            }
                            // Built in the same format as the keys on the other two paths.
                            key = Convert.ToInt32(epp.BeginEPPConnectionID).ToString() + "-" + Convert.ToInt32(epp.ObjectID).ToString();
                            // A repeated key is replaced: with six or more values it takes list
                            // positions 1 to 4, otherwise the Y,Z of the first triple.
                            if (dictionary.ContainsKey(key))
                            {
                                dictionary.Remove(key);
                                if (list.Count >= 6)
                                {
                                    dictionary.Add(key, new List<double> { list[1], list[2], list[3], list[4] });
                                }
                                else
                                {
                                    dictionary.Add(key, new List<double> { list[1], list[2] });
                                }
                            }
                            else if (list.Count >= 6)
                            {
                                // A new key with two or more triples stored takes Y,Z of the
                                // newest triple.
                                dictionary.Add(key, new List<double> { list[list.Count - 2], list[list.Count - 1] });
                            }
                            else
                            {
                                dictionary.Add(key, new List<double> { list[1], list[2] });
                            }
                            continue;
                        }

                        // Kernel path, taken only when m_IEyeshotKernel is set and the line is
                        // shared by two stiffeners, by two or more EPPs, or belongs to a GTM020
                        // strake.
                        if (m_IEyeshotKernel != null && (sameStiffeners.Count == 2 || sameEPPs.Count >= 2 || epp.StrakeType.Value == StrakeTypes.GTM020))
                        {
                            EPPModel attachedEPP = null;
                            // A matching EPP of the other stiffener is searched for only when this
                            // EPP is stiffener type and its partner is plating.
                            if (epp.StiffPlateType == StiffenerPlatingTypes.Stiffener && eppOtherside != null && eppOtherside.StiffPlateType == StiffenerPlatingTypes.Plating)
                            {
                                double eppStartY = 0.0;
                                double eppStartZ = 0.0;
                                double eppEndY = 0.0;
                                double eppEndZ = 0.0;
                                // A hyphenated SubType marks one segment of a plating split into
                                // parts; the whole run is spanned from its first to its last
                                // segment.
                                if (Convert.ToString(eppOtherside.SubType).Contains("-"))
                                {
                                    string prefix = Convert.ToString(eppOtherside.SubType).Split('-')[0];
                                    // Segments belong together when the text before the first
                                    // hyphen is the same.
                                    List<EPPModel> segments = m_sectionModel.GetEPPModelCollection().Where((EPPModel p) => Convert.ToString(p.SubType).Contains("-") && Convert.ToString(p.SubType).Split('-')[0] == prefix).ToList();
                                    // Ordering is by the suffix as a string, so "10" sorts before
                                    // "2"; the lowest suffix gives the start point and the highest
                                    // gives the end.
                                    eppStartY = Convert.ToDouble(segments.OrderBy((EPPModel p) => Convert.ToString(p.SubType).Split('-')[1]).First().StartY);
                                    eppStartZ = Convert.ToDouble(segments.OrderBy((EPPModel p) => Convert.ToString(p.SubType).Split('-')[1]).First().StartZ);
                                    eppEndY = Convert.ToDouble(segments.OrderByDescending((EPPModel p) => Convert.ToString(p.SubType).Split('-')[1]).First().EndY);
                                    eppEndZ = Convert.ToDouble(segments.OrderByDescending((EPPModel p) => Convert.ToString(p.SubType).Split('-')[1]).First().EndZ);
                                }
                                else
                                {
                                    eppStartY = Convert.ToDouble(eppOtherside.StartY);
                                    eppStartZ = Convert.ToDouble(eppOtherside.StartZ);
                                    eppEndY = Convert.ToDouble(eppOtherside.EndY);
                                    eppEndZ = Convert.ToDouble(eppOtherside.EndZ);
                                }
                                // Stiffeners lying exactly along the partner plating's full
                                // extent.
                                List<StiffenerProperty> endpointStiffeners = m_sectionModel.GetStiffenerObjectCollection().FindAll((StiffenerProperty s) => Convert.ToDouble(s.StartY) == eppStartY && Convert.ToDouble(s.StartZ) == eppStartZ && Convert.ToDouble(s.EndY) == eppEndY && Convert.ToDouble(s.EndZ) == eppEndZ);
                                // Only the case of exactly two such stiffeners is used: the
                                // current one and one other.
                                if (endpointStiffeners != null && endpointStiffeners.Count == 2)
                                {
                                    // Picks the stiffener on that plating that is not the current
                                    // one.
                                    int stiffID = Convert.ToInt32(endpointStiffeners.FirstOrDefault((StiffenerProperty s) => Convert.ToInt32(s.ObjectID) != Convert.ToInt32(stiffener.ObjectID)).ObjectID);
                                    List<int> attachedEPPStiff = Utility.GetAttachedEPPIDs(Convert.ToInt32(m_sectionModel.SectionID), stiffID);
                                    if (attachedEPPStiff != null)
                                    {
                                        // Among that stiffener's EPPs, takes the one whose
                                        // coordinates equal the plating extent; it stays null if
                                        // none matches.
                                        attachedEPP = m_sectionModel.GetEPPModelCollection().FirstOrDefault((EPPModel p) => attachedEPPStiff.Contains(Convert.ToInt32(p.ObjectID)) && Convert.ToDouble(p.StartY) == eppStartY && Convert.ToDouble(p.StartZ) == eppStartZ && Convert.ToDouble(p.EndY) == eppEndY && Convert.ToDouble(p.EndZ) == eppEndZ);
                                    }
                                }
                            }
                            // Root point of the stiffener in (marker, Y, Z) form, passed to the
                            // geometry call.
                            double[] stiffenerRoot = new double[3]
                            {
                                0.0,
                                cn,
                                cl
                            };
                            double[] attachedPlatePoint = new double[3];
                            // The matched EPP's ID is passed when one was found, otherwise 0; the
                            // result is read as a (value, Y, Z) triple.
                            attachedPlatePoint = ((attachedEPP != null) ? NonRuleCalculationsModule.GeometryModule.Plate.Geometry.GetEPPRelations(m_IEyeshotKernel, epp, eppOtherside, stiffenerRoot, Convert.ToInt32(attachedEPP.ObjectID)) : NonRuleCalculationsModule.GeometryModule.Plate.Geometry.GetEPPRelations(m_IEyeshotKernel, epp, eppOtherside, stiffenerRoot, 0));
                            // No point from the geometry call means this EPP adds nothing.
                            if (attachedPlatePoint == null)
                            {
                                continue;
                            }
                            key = Convert.ToInt32(epp.BeginEPPConnectionID).ToString() + "-" + Convert.ToInt32(epp.ObjectID).ToString();
                            // Single GTM020 EPP carrying one stiffener whose Cl is not the EPP's
                            // higher Z: the opposite end is stored instead of the kernel point.
                            if (sameEPPs.Count == 1 && epp.StrakeType.Value == StrakeTypes.GTM020 && sameStiffeners.Count == 1 && Math.Max(startZ, endZ) != cl)
                            {
                                if (atStart)
                                {
                                    list.Add(0.0);
                                    list.Add(endY);
                                    list.Add(endZ);
                                    // An existing key is kept here, unlike the split and default
                                    // paths, which replace it.
                                    if (!dictionary.ContainsKey(key))
                                    {
                                        dictionary.Add(key, new List<double> { endY, endZ });
                                    }
                                }
                                else
                                {
                                    list.Add(0.0);
                                    list.Add(startY);
                                    list.Add(startZ);
                                    if (!dictionary.ContainsKey(key))
                                    {
                                        dictionary.Add(key, new List<double> { startY, startZ });
                                    }
                                }
                            }
                            else
                            {
                                // Otherwise the kernel point goes into the dictionary, only when
                                // the key is new, and its full triple is appended to the list.
                                if (!dictionary.ContainsKey(key))
                                {
                                    dictionary.Add(key, new List<double> { attachedPlatePoint[1], attachedPlatePoint[2] });
                                }
                                list.Add(attachedPlatePoint[0]);
                                list.Add(attachedPlatePoint[1]);
                                list.Add(attachedPlatePoint[2]);
                            }
                            // A second triple is added only when the stiffener sits on exactly one
                            // EPP.
                            if (attachedEPPs.Count != 1)
                            {
                                continue;
                            }
                            // For cn off zero, an EPP end at Y = 0 wins; otherwise the start is
                            // taken only when the root sits on it and lies above the end in both Y
                            // and Z, else the end.
                            if (cn != 0.0)
                            {
                                if (startY == 0.0)
                                {
                                    list.Add(0.0);
                                    list.Add(startY);
                                    list.Add(startZ);
                                }
                                else if (endY == 0.0)
                                {
                                    list.Add(0.0);
                                    list.Add(endY);
                                    list.Add(endZ);
                                }
                                else if (Math.Abs(Math.Round(cn, 2) - Math.Round(startY, 2)) <= 0.001 && cn > endY && Math.Abs(Math.Round(cl, 2) - Math.Round(startZ, 2)) <= 0.001 && cl > endZ)
                                {
                                    list.Add(0.0);
                                    list.Add(startY);
                                    list.Add(startZ);
                                }
                                else
                                {
                                    list.Add(0.0);
                                    list.Add(endY);
                                    list.Add(endZ);
                                }
                            }
                            else if (endY == 0.0 && startY == 0.0)
                            {
                                // Both ends on Y = 0: the higher end in Z is taken, the end point
                                // on a tie.
                                if (startZ > endZ)
                                {
                                    list.Add(0.0);
                                    list.Add(startY);
                                    list.Add(startZ);
                                }
                                else
                                {
                                    list.Add(0.0);
                                    list.Add(endY);
                                    list.Add(endZ);
                                }
                            }
                            else if (startY == 0.0)
                            {
                                // Y is shifted by the plate point: with startY 0 and plate Y 1.2
                                // the stored Y is -1.2.
                                list.Add(0.0);
                                list.Add(startY - attachedPlatePoint[1]);
                                list.Add(startZ);
                            }
                            else
                            {
                                // Same shift against the end: endY 3.0 and plate Y 1.2 store 1.8.
                                list.Add(0.0);
                                list.Add(endY - attachedPlatePoint[1]);
                                list.Add(endZ);
                            }
                            continue;
                        }

                        // Default path: stores the EPP end away from the stiffener root, treating
                        // any root not on the start as being on the end.
                        if (atStart)
                        {
                            list.Add(0.0);
                            list.Add(endY);
                            list.Add(endZ);
                        }
                        else
                        {
                            list.Add(0.0);
                            list.Add(startY);
                            list.Add(startZ);
                        }
                        // Key handling matches the split-EPP path above: a repeated key is
                        // replaced, a new key gets one or two points.
                        key = Convert.ToInt32(epp.BeginEPPConnectionID).ToString() + "-" + Convert.ToInt32(epp.ObjectID).ToString();
                        if (dictionary.ContainsKey(key))
                        {
                            dictionary.Remove(key);
                            if (list.Count >= 6)
                            {
                                dictionary.Add(key, new List<double> { list[1], list[2], list[3], list[4] });
                            }
                            else
                            {
                                dictionary.Add(key, new List<double> { list[1], list[2] });
                            }
                        }
                        else if (list.Count >= 6)
                        {
                            // With two triples stored, for example (0, 3.0, 1.5) and (0, 4.0,
                            // 2.0), a new key gets 4.0 and 2.0.
                            dictionary.Add(key, new List<double> { list[list.Count - 2], list[list.Count - 1] });
                        }
                        else
                        {
                            dictionary.Add(key, new List<double> { list[1], list[2] });
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception whose message is "Invalid EPP" is dropped without logging;
                        // any other is logged at Error, High, and the next EPP is still processed.
                        if (ex.Message != "Invalid EPP")
                        {
                            CSRS.LogService.WriteLog(ex, EnumCategory.Error, EnumPriority.High);
                        }
                    }
                }
                // Called once per stiffener, even when no EPP added points and the list is empty.
                i = StoreStiffenerElement(list, stiffener, dictionary, i);
            }
        }

        #endregion
    }
}
