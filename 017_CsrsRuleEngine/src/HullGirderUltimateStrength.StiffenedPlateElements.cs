/*
 * Builds stiffened plate elements for hull girder ultimate strength from every end plate panel
 * with plating type PSP. For each panel it finds the strake, gathers the panel's stiffener IDs,
 * and may add the IDs of a same-prefix neighbour panel. Those IDs are matched to ordinary
 * stiffener elements, and the number found (two, one or none) chooses how web and flange values
 * are taken, from those elements or from hard corner elements. The values go into a per-panel
 * dictionary and then to StoreStiffenedPlateElement. The counter it returns carries across all
 * panels, and each spanned label prefix is expanded only once.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        #region Stiffened Plate element identification

        /// <summary>
        /// Method to extract End Plate Panel
        /// </summary>
        private void StiffenedPlateElementIdentification()
        {            
            // Running element number shared by all panels. Each StoreStiffenedPlateElement call
            // returns the value that replaces it, so numbering continues from one panel to the
            // next.
            int HGCounter = 1;
            // Label prefixes (the text before the first hyphen) whose neighbour stiffeners have
            // already been merged. For labels "12-1" and "12-2", only whichever comes first in the
            // list records "12" and gets the merge.
            List<string> processedSpan = new List<string>();
            // Only PSP panels are iterated, and the attachment-position search further down also
            // looks only in this list. The prefix searches use the full EPP collection.
            var eppStiffPlateList = m_sectionModel.EPP.FindAll(p => p.StiffenerPlatingType == (short)StiffenerPlatingTypes.PSP);
            foreach (var epp in eppStiffPlateList)
            {
                // Holds the current panel so the HasSamePrefix predicates can compare other
                // panels' labels against it.
                EppIdMatcher2 eppMatcher = new EppIdMatcher2
                {
                    Epp = epp,
                };
                try
                {
                    // Created fresh for every panel, so its ContainsKey checks only guard against
                    // keys added earlier in the same iteration.
                    Dictionary<string, List<double>> spStiffQty = new Dictionary<string, List<double>>();
                    #region Find Long (Long:1, before Long:17 check the strake type and check virtual web stiffener adjacent)   
                    StrakeIdFilter2 findLong = new StrakeIdFilter2
                    {
                        _strakeID = m_queryAPI.GetStrakeID(m_sectionModel.EPP, epp.LongIDLabel).FirstOrDefault()
                    };                    
                    // Takes the first strake ID the query returns for this label. A panel whose
                    // strake is not in the model is reported and skipped, with no element stored.
                    StrakeModel Long = m_sectionModel.Strakes.Find(findLong.MatchesStrake);
                    if (Long == null)
                    {
                        ProcessingStatusEvent.DispatchMessage("HG ultimate exception - Strake ID not found:" + findLong._strakeID, 
                            EnumCategory.Compute, EnumPriority.Normal);
                        continue;
                    }
                    List<OrdStiffElementModel> LongOrdStiffElement = new List<OrdStiffElementModel>();
                    // This list may still grow below with a neighbour panel's stiffener IDs before
                    // it is resolved to elements.
                    List<int> stiffIdsInEPP = m_queryAPI.GetStiffIDs(m_sectionModel.EPP, epp.LongIDLabel);

                    // Labels without a hyphen are not spanned and never take a neighbour's
                    // stiffeners.
                    if (epp.LongIDLabel.Contains("-") && !processedSpan.Contains(epp.LongIDLabel.Split('-')[0]))
                    {
                        processedSpan.Add(epp.LongIDLabel.Split('-')[0]);
                        if (epp.StrakeType.Value != StrakeTypes.ISMS || epp.StrakeType.Value != StrakeTypes.ISM)
                        {
                            // Neighbour stiffeners are merged only when this panel's strake has
                            // PositionX at or below zero.
                            if (Long.PositionX <= 0.0)
                            {
                                EPPModel nextEPP = null;
                                // The first sub-panel ("-1") takes the same-prefix panel whose
                                // suffix sorts highest; any other takes the one that sorts lowest.
                                // Suffixes are compared by length first, so "2" sorts before "10".
                                if (epp.LongIDLabel.Split('-')[1] == "1")
                                    nextEPP = m_sectionModel.EPP
                                   .Where(eppMatcher.HasSamePrefixA)
                                   .OrderByDescending(p => p.LongIDLabel.Split('-')[1].Length).ThenByDescending(p => p.LongIDLabel.Split('-')[1])
                                   .FirstOrDefault();
                                else
                                    nextEPP = m_sectionModel.EPP
                                     .Where(eppMatcher.HasSamePrefixB)
                                     .OrderBy(p => p.LongIDLabel.Split('-')[1].Length).ThenBy(p => p.LongIDLabel.Split('-')[1])
                                     .FirstOrDefault();
                                if (nextEPP != null)
                                {
                                    // A neighbour on an ISM or ISMS strake contributes its
                                    // stiffeners only if its own strake also has PositionX at or
                                    // below zero. Any other neighbour contributes without that
                                    // check.
                                    if (nextEPP.StrakeType.Value == StrakeTypes.ISM || nextEPP.StrakeType.Value == StrakeTypes.ISMS)
                                    {
                                        SameLabelStrakeFilter findByStripId = new SameLabelStrakeFilter();
                                        findByStripId._sameLblStrakeID = m_queryAPI.GetStrakeID(m_sectionModel.EPP, nextEPP.LongIDLabel).FirstOrDefault();
                                        StrakeModel pstrake = m_sectionModel.Strakes.Find(findByStripId.MatchesSameLabelStrake);

                                        if (pstrake.PositionX <= 0.0)
                                        {
                                            stiffIdsInEPP.AddRange(m_queryAPI.GetStiffIDs(m_sectionModel.EPP, nextEPP.LongIDLabel));
                                        }
                                    }
                                    else
                                        stiffIdsInEPP.AddRange(m_queryAPI.GetStiffIDs(m_sectionModel.EPP, nextEPP.LongIDLabel));
                                }
                            }
                        }
                    }
                    // Resolves each stiffener ID to the first matching ordinary stiffener element
                    // from the residual data. IDs with no element are dropped, so the count below
                    // can be lower than the number of IDs.
                    foreach (var item in stiffIdsInEPP)
                    {                        
                        StiffIdFilter findOrdStiff = new StiffIdFilter
                        {
                            stiffID = item
                        };                        
                        var ordStiff = m_ultimateResidual.OrdStiffElements.Where(findOrdStiff.MatchesStiff).FirstOrDefault();
                        if (ordStiff != null) { LongOrdStiffElement.Add(ordStiff); }
                    }
                    // Get the Stiffener web space of the longitudinal
                    // Stiffener web space Long denoted as web spacing
                    if (LongOrdStiffElement.Count == 2)
                    {
                        // For 2 Virtual longitudinals                                        
                        if (Long.StrakeType != StrakeTypes.ISMS && Long.StrakeType != StrakeTypes.ISM)
                        {
                            // The four branches below test the count exclusively, so at most one
                            // runs. Three or more elements store nothing for this panel.
                            double stiffnerWeb1 = 0, stiffnerFlange1 = 0, stiffnerWeb2 = 0, stiffnerFlange2 = 0;

                            // Web and flange values are taken from the part of each stiffener
                            // element that falls inside this panel.
                            GetYZFallsInsideEPPStiffenerElement(epp, LongOrdStiffElement[0], out stiffnerWeb1, out stiffnerFlange1);
                            GetYZFallsInsideEPPStiffenerElement(epp, LongOrdStiffElement[1], out stiffnerWeb2, out stiffnerFlange2);

                            // Keys join sub-structure and label with a hyphen, so sub-structure 3
                            // with label "12-1" gives "3-12-1". The four values are stored in the
                            // same order as the arguments passed to StoreStiffenedPlateElement.
                            if (!spStiffQty.ContainsKey(epp.SubStructure.ToString() + "-" + epp.LongIDLabel.ToString()))
                            {
                                spStiffQty.Add(epp.SubStructure.ToString() + "-" + epp.LongIDLabel.ToString(), new List<double> { stiffnerWeb1, stiffnerFlange1, stiffnerWeb2, stiffnerFlange2 });
                            }

                            // When the strake is ISM or ISMS, this two-element case stores
                            // nothing.
                            HGCounter  = StoreStiffenedPlateElement(stiffnerWeb1, stiffnerFlange1, stiffnerWeb2, stiffnerFlange2, HGCounter, spStiffQty);
                        }                       
                    }
                    // For 1 Virtual and 1 Real longitudinals
                    if (LongOrdStiffElement.Count == 1)
                    {
                        string stiffType = string.Empty;                        
                        double stiffnerWeb2 = 0, stiffnerFlange2 = 0, stiffnerWeb3 = 0, stiffnerFlange3 = 0;
                        // The single ordinary stiffener supplies the second web and flange pair.
                        // The third pair must come from a hard corner element.
                        GetYZFallsInsideEPPStiffenerElement(epp, LongOrdStiffElement[0], out stiffnerWeb2, out stiffnerFlange2);

                        // The search uses the panel's own label first. The "-1" argument is passed
                        // unchanged to CheckForHardCorner.
                        HardCornerElement findNextStiffener = CheckForHardCorner(epp.LongIDLabel, out stiffType, "-1");
                        EPPModel eppWithLargeSpacingStiffener = null;

                        if (findNextStiffener == null)
                        {
                            AttachedPosition findByStId = new AttachedPosition();
                            findByStId._attachedY = 0.0;
                            findByStId._attachedZ = 0.0;
                            // The 0.001 tolerance decides whether the stiffener lies at the
                            // panel's start coordinate. If it does, the stiffener's own coordinate
                            // is used; otherwise the panel's end coordinate is used. Y and Z are
                            // tested independently.
                            findByStId._attachedY = Math.Abs(epp.PositionY - LongOrdStiffElement[0].PositionY) <= 0.001 ? LongOrdStiffElement[0].PositionY : epp.EndPositionY;
                            findByStId._attachedZ = Math.Abs(epp.PositionZ - LongOrdStiffElement[0].PositionZ) <= 0.001 ? LongOrdStiffElement[0].PositionZ : epp.EndPositionZ;

                            if (epp.LongIDLabel.Contains("-"))
                            {
                                // Spanned labels look for a same-prefix panel, preferring the
                                // highest suffix (compared by length first). Unspanned labels fall
                                // back to a PSP panel at the attachment position.
                                eppWithLargeSpacingStiffener = m_sectionModel.EPP
                                 .Where(eppMatcher.HasSamePrefixC)
                                 .OrderByDescending(p => p.LongIDLabel.Split('-')[1].Length).ThenByDescending(p => p.LongIDLabel.Split('-')[1])
                                 .FirstOrDefault();
                            }
                            else
                            {
                                eppWithLargeSpacingStiffener = eppStiffPlateList.Find(findByStId.MatchesAttachmentPosition);
                            }

                            if (eppWithLargeSpacingStiffener != null)
                            {
                                findNextStiffener = CheckForHardCorner(eppWithLargeSpacingStiffener.LongIDLabel, out stiffType, "-1");
                            }
                        }
                        // Runs whatever the search outcome, but its result is only used when a
                        // hard corner was found.
                        GetYZForStiffenedPlateElement(findNextStiffener, stiffType, out stiffnerWeb3, out stiffnerFlange3);

                        // If no hard corner is found directly or through the neighbour panel,
                        // nothing is stored for this panel.
                        if (findNextStiffener != null) // if stiffener is attached
                        {
                            // When the hard corner came from a neighbour panel, each panel gets
                            // its own two-value entry. Otherwise this panel gets a single
                            // four-value entry.
                            if (eppWithLargeSpacingStiffener != null) // if eppwith large spaceing stiffener get sizes of eppwith large spaceing stiffener
                            {
                                if (!spStiffQty.ContainsKey(epp.SubStructure.ToString() + "-" + epp.LongIDLabel.ToString()))
                                {
                                    spStiffQty.Add(epp.SubStructure.ToString() + "-" + epp.LongIDLabel.ToString(), new List<double> { stiffnerWeb2, stiffnerFlange2 });
                                }

                                if (!spStiffQty.ContainsKey(eppWithLargeSpacingStiffener.SubStructure.ToString() + "-" + eppWithLargeSpacingStiffener.LongIDLabel.ToString()))
                                {
                                    spStiffQty.Add(eppWithLargeSpacingStiffener.SubStructure.ToString() + "-" + eppWithLargeSpacingStiffener.LongIDLabel.ToString(), new List<double> { stiffnerWeb3, stiffnerFlange3 });
                                }
                            }
                            else if (!spStiffQty.ContainsKey(epp.SubStructure.ToString() + "-" + epp.LongIDLabel.ToString()))
                            {
                                spStiffQty.Add(epp.SubStructure.ToString() + "-" + epp.LongIDLabel.ToString(), new List<double> { stiffnerWeb2, stiffnerFlange2, stiffnerWeb3, stiffnerFlange3 });
                            }

                            HGCounter = StoreStiffenedPlateElement(stiffnerWeb2, stiffnerFlange2, stiffnerWeb3, stiffnerFlange3, HGCounter, spStiffQty);
                        }                        
                    }
                    #endregion
                    
                    if (LongOrdStiffElement.Count == 0)
                    {
                        // When no ordinary stiffener matched, both web and flange pairs must come
                        // from hard corner elements.
                        double stiffnerWeb2 = 0, stiffnerFlange2 = 0, stiffnerWeb3 = 0, stiffnerFlange3 = 0;
                        string stiffType = String.Empty;
                        HardCornerElement nextStiff = CheckForHardCorner(epp.LongIDLabel, out stiffType, "-1");
                        // Without a hard corner on this panel's own label, nothing is stored.
                        if (nextStiff != null)
                        {
                            GetYZForStiffenedPlateElement(nextStiff, stiffType, out stiffnerWeb2, out stiffnerFlange2);

                            if (!spStiffQty.ContainsKey(epp.SubStructure.ToString() + "-" + epp.LongIDLabel.ToString()))
                            {
                                // Because the dictionary is new for this panel, this add always
                                // happens. The else branch further down relies on that.
                                spStiffQty.Add(epp.SubStructure.ToString() + "-" + epp.LongIDLabel.ToString(), new List<double> { stiffnerWeb2, stiffnerFlange2 });
                            }

                            EPPModel eppWithLargeSpacingStiffener = null;
                            if (epp.LongIDLabel.Contains("-"))
                            {
                                // OrderByDescending followed by LastOrDefault picks the
                                // same-prefix panel with the lowest suffix, comparing by length first.
                                eppWithLargeSpacingStiffener = m_sectionModel.EPP
                                 .Where(eppMatcher.HasSamePrefixD)
                                 .OrderByDescending(p => p.LongIDLabel.Split('-')[1].Length).ThenByDescending(p => p.LongIDLabel.Split('-')[1])
                                 .LastOrDefault();
                            }

                            // If a same-prefix panel exists, the second pair comes from its hard
                            // corner and is stored under that panel's own key.
                            if (eppWithLargeSpacingStiffener != null)
                            {
                                nextStiff = CheckForHardCorner(eppWithLargeSpacingStiffener.LongIDLabel, out stiffType, "-1");
                                GetYZForStiffenedPlateElement(nextStiff, stiffType, out stiffnerWeb3, out stiffnerFlange3);

                                if (!spStiffQty.ContainsKey(eppWithLargeSpacingStiffener.SubStructure.ToString() + "-" + eppWithLargeSpacingStiffener.LongIDLabel.ToString()))
                                {
                                    spStiffQty.Add(eppWithLargeSpacingStiffener.SubStructure.ToString() + "-" + eppWithLargeSpacingStiffener.LongIDLabel.ToString(), new List<double> { stiffnerWeb3, stiffnerFlange3 });
                                }
                            }
                            else
                            {
                                // This second search passes the first hard corner's SubStructure
                                // in place of "-1", to find a different element on the same label.
                                nextStiff = CheckForHardCorner(epp.LongIDLabel.ToString(), out stiffType, nextStiff.SubStructure.ToString());
                                GetYZForStiffenedPlateElement(nextStiff, stiffType, out stiffnerWeb3, out stiffnerFlange3);
                                if (!spStiffQty.ContainsKey(epp.SubStructure.ToString() + "-" + epp.LongIDLabel.ToString()))
                                {
                                    spStiffQty.Add(epp.SubStructure.ToString() + "-" + epp.LongIDLabel.ToString(), new List<double> { stiffnerWeb3, stiffnerFlange3 });
                                }
                                else
                                {
                                    // Since this panel's two-value entry was added above, this
                                    // branch replaces it with a four-value entry holding both
                                    // pairs.
                                    spStiffQty.Remove(epp.SubStructure.ToString() + "-" + epp.LongIDLabel.ToString());
                                    spStiffQty.Add(epp.SubStructure.ToString() + "-" + epp.LongIDLabel.ToString(), new List<double> { stiffnerWeb2, stiffnerFlange2, stiffnerWeb3, stiffnerFlange3 });
                                }
                            }

                            // The same four values are passed here whichever source supplied the
                            // second pair.
                            HGCounter = StoreStiffenedPlateElement(stiffnerWeb2, stiffnerFlange2, stiffnerWeb3, stiffnerFlange3, HGCounter, spStiffQty);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure in one panel is reported at high priority, and the loop moves on
                    // to the next panel. HGCounter keeps the value it had already reached.
                    ProcessingStatusEvent.DispatchMessage(e, EnumCategory.Compute, EnumPriority.High);
                }
            }            
        }

        #endregion
    }
}
