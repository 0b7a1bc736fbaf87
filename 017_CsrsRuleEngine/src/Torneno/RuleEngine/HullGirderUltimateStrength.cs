/*
 * Finds the hard-corner points where neighbouring edge plates meet the current plate's edge, and
 * collects them for the hull girder ultimate strength model. LoopAttachedEPP walks the attached
 * EPPs and matches each to its strake's scantling results. It uses IsEPPAttachedAtStart to decide
 * which end of the current EPP each neighbour touches. The first corner found fixes that end as
 * the root, and later EPPs are used only if they meet at that same end. Corners go into the
 * caller's plateCoordinate list and elementInfo dictionary, and a second pass can add one corner
 * at the other end when four or more EPPs are attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {    
        #region Private methods
        /// <summary>
        /// Returns the root {0, Y, Z} of the current EPP's end where the first hard corner was
        /// found, or null if none was found. plateCoordinate and elementInfo are filled in place.
        /// isConnenctedAtStart is true once any accepted corner lies at the start. hardCornerID
        /// joins the accepted EPP IDs with "/".
        /// </summary>
        private double[] LoopAttachedEPP(StrakeModel strake, EPPModel currentEPP, List<EPPModel> attachedEPPs, List<Point3D> plateCoordinate, out bool isConnenctedAtStart, out string hardCornerID,
            Dictionary<string, List<double>> elementInfo)
        {
            // Stays null until a corner is accepted. After that it acts as a filter, so the loop
            // only gathers corners at one end.
            double[] _identifiedHCRoot = null;
            isConnenctedAtStart = false;
            hardCornerID = string.Empty;
            List<EPPModel> _selectedEPP = new List<EPPModel>();

            // Distinct removes repeated EPP references, so the same neighbour is not processed
            // twice in this pass.
            foreach (var attachedEPP in attachedEPPs.Distinct())
            {
                #region Scantling - A1 Plate - EPP connected at start
                // Only the first returned strake ID is used. An empty or null result is logged as
                // a missing strake and the EPP is skipped.
                var _attachedStrakeID = DMA.AtomicHelper.GetCorrespondingStrake(m_queryAPI, DMA.AtomicHelper.GetSectionModelID(strake), DMA.AtomicHelper.GetEPPModelID(attachedEPP));
                if (_attachedStrakeID != null && _attachedStrakeID.Count > 0)
                {
                    var _attachedStrakeByEPP = m_sectionModel.Strakes.FirstOrDefault(p => p.ID == _attachedStrakeID[0]);
                    if (_attachedStrakeByEPP != null)
                    {
                        //Get current scantling design results of A-Hard corner Plate
                        var _attachedStrakeResults = m_localScantlingResults.LSStrakes.SingleOrDefault(p => p.ID == _attachedStrakeByEPP.ID);
                        if (_attachedStrakeResults == null)
                        {
                            ErrorLogging.Log("HG Ultimate Exception - Output Strake model missing", EnumCategory.USER_INTERACTION, EnumPriority.HIGH);
                        }
                        else
                        {
                            double[] _startEndCoordinate = new double[3];
                            // Any neighbour that does not match the current EPP's start is treated
                            // as sitting at its end. X is fixed at 0.
                            if (IsEPPAttachedAtStart(currentEPP, attachedEPP))
                            {
                                _startEndCoordinate[0] = 0;
                                _startEndCoordinate[1] = DMA.AtomicHelper.GetStart_Y(currentEPP);
                                _startEndCoordinate[2] = DMA.AtomicHelper.GetStart_Z(currentEPP);
                            }
                            else
                            {
                                _startEndCoordinate[0] = 0;
                                _startEndCoordinate[1] = DMA.AtomicHelper.GetEnd_Y(currentEPP);
                                _startEndCoordinate[2] = DMA.AtomicHelper.GetEnd_Z(currentEPP);
                            }
                            // The exact comparison holds because both values come from the same
                            // getters on currentEPP. For example, once the start end is the root,
                            // a neighbour found at the end is ignored here.
                            if ((_identifiedHCRoot == null) || ((_identifiedHCRoot[1] == _startEndCoordinate[1]) && (_identifiedHCRoot[2] == _startEndCoordinate[2])))
                            {
                                // A name with "-" marks a split edge. Its sibling's member IDs are
                                // appended, so the count check below covers both pieces.
                                var _strakeMemberIDs = m_queryAPI.GetMemberIDs(DMA.AtomicHelper.GetSectionModelID(strake), DMA.AtomicHelper.GetEPPModelID(attachedEPP));

                                // in this scenario both start and end have to be considered.
                                if (DMA.AtomicHelper.GetName(attachedEPP).Contains("-"))
                                {
                                    EPPModel _nextAttachedEPP = null;

                                    // Names of the form "base-level" describe a split edge. Level
                                    // 1 pairs with the sibling of highest level, any other level
                                    // with the lowest. The member IDs of both are merged so both
                                    // ends are counted. Levels are compared by length first, so
                                    // "2" sorts before "10".
                                    if (DMA.AtomicHelper.GetName(attachedEPP).Split('-')[1] == "1")
                                    {
                                        // This implies the next is level 2
                                        _nextAttachedEPP = m_sectionModel.EPPs.Where(t => DMA.AtomicHelper.GetName(t) != DMA.AtomicHelper.GetName(attachedEPP) && DMA.AtomicHelper.GetName(t).StartsWith(DMA.AtomicHelper.GetName(attachedEPP).Split('-')[0] + "-")).OrderByDescending(p => DMA.AtomicHelper.GetName(p).Split('-')[1].Length).ThenByDescending(p => DMA.AtomicHelper.GetName(p).Split('-')[1]).FirstOrDefault();
                                    }
                                    else
                                    {
                                        // This implies the next is level 0
                                        _nextAttachedEPP = m_sectionModel.EPPs.Where(t => DMA.AtomicHelper.GetName(t) != DMA.AtomicHelper.GetName(attachedEPP) && DMA.AtomicHelper.GetName(t).StartsWith(DMA.AtomicHelper.GetName(attachedEPP).Split('-')[0] + "-")).OrderBy(p => DMA.AtomicHelper.GetName(p).Split('-')[1].Length).ThenBy(p => DMA.AtomicHelper.GetName(p).Split('-')[1]).FirstOrDefault();
                                    }

                                    if (_nextAttachedEPP != null)
                                        _strakeMemberIDs.AddRange(m_queryAPI.GetMemberIDs(DMA.AtomicHelper.GetSectionModelID(strake), DMA.AtomicHelper.GetEPPModelID(_nextAttachedEPP)));
                                }

                                Point3D _hardCornerCoordinate;
                                // EPPs with exactly two member IDs (merged for split edges)
                                // contribute no hard corner. For example, a split edge whose two
                                // pieces each have one ID sums to two and is skipped.
                                if (_strakeMemberIDs.Count != 2)
                                {
                                    // The offset passed is the plate thickness minus half the core
                                    // thickness. For example, thickness 20 with core 8 gives 20 -
                                    // 4 = 16.
                                    _hardCornerCoordinate = FindHardCorner(attachedEPP, currentEPP,
                                        DMA.AtomicHelper.GetThickness(_attachedStrakeResults) - 0.5 * DMA.AtomicHelper.GetCoreThickness(_attachedStrakeResults), _startEndCoordinate);
                                    if (_hardCornerCoordinate != null)
                                    {
                                        if (_identifiedHCRoot == null)
                                        {
                                            _identifiedHCRoot = _startEndCoordinate;
                                        }
                                        if (IsEPPAttachedAtStart(currentEPP, attachedEPP))
                                        {
                                            isConnenctedAtStart = true;
                                        }
                                        // Contains relies on Point3D equality, so a corner already
                                        // in the list is not recorded again. Such a corner also
                                        // does not extend hardCornerID or the selected list.
                                        if (!plateCoordinate.Contains(_hardCornerCoordinate))
                                        {
                                            plateCoordinate.Add(_hardCornerCoordinate);
                                            // Keys are "sectionID-eppID". The value holds the
                                            // corner's X and Z only.
                                            if (!elementInfo.ContainsKey(DMA.AtomicHelper.GetSectionModelID(attachedEPP).ToString() + "-" + DMA.AtomicHelper.GetEPPModelID(attachedEPP).ToString()))
                                            {
                                                elementInfo.Add(DMA.AtomicHelper.GetSectionModelID(attachedEPP).ToString() + "-" + DMA.AtomicHelper.GetEPPModelID(attachedEPP).ToString(),
                                                    new List<double>() { DMA.AtomicHelper.GetX(_hardCornerCoordinate), DMA.AtomicHelper.GetZ(_hardCornerCoordinate) });
                                            }
                                            // The count includes any entries the caller passed in.
                                            // With only this entry the ID starts fresh, otherwise
                                            // it is appended, so IDs 12 then 15 give "12/15".
                                            if (elementInfo.Count == 1)
                                            {
                                                hardCornerID = DMA.AtomicHelper.GetEPPModelID(attachedEPP).ToString();
                                            }
                                            else
                                                hardCornerID = hardCornerID + "/" + DMA.AtomicHelper.GetEPPModelID(attachedEPP).ToString();

                                            // Remembered so the end pass below does not pick the
                                            // same neighbour again.
                                            _selectedEPP.Add(attachedEPP);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                else
                {
                    ErrorLogging.Log("Exception - Strake not found", EnumCategory.USER_INTERACTION, EnumPriority.HIGH);
                }
                #endregion
            }

            #region A1 Plate - EPP connected at end, only applied when there are equal or more than 4 EPPs attached and only when one condition satisfied at start
            // Only runs when at least four distinct EPPs are attached and no more than two corners
            // are in the list so far, which may include points added before this call.
            if ((attachedEPPs.Distinct().Count() >= 4) && plateCoordinate.Count <= 2)
            {
                Point3D hardCornerEnd = null;

                // Except also drops duplicates. Only the first remaining neighbour that
                // IsEPPAttachedAtEnd accepts is used.
                var __attachedEPP = attachedEPPs.Except(_selectedEPP).Where(p => IsEPPAttachedAtEnd(currentEPP, p)).FirstOrDefault();
                if (__attachedEPP != null)
                {
                    // Here the section ID comes from m_sectionModel rather than from strake, and
                    // the first strake ID is taken. A missing result skips the end corner
                    // silently.
                    var _strakeID = DMA.AtomicHelper.GetCorrespondingStrake(m_queryAPI, DMA.AtomicHelper.GetSectionModelID(m_sectionModel), DMA.AtomicHelper.GetEPPModelID(__attachedEPP)).FirstOrDefault();

                    //Get current scantling design results of A-Hard corner Plate
                    var _attachedStrakeResults = m_localScantlingResults.LSStrakes.SingleOrDefault(p => p.ID == _strakeID);

                    if (_attachedStrakeResults != null)
                    {
                        var _strakeMemberIDs = m_queryAPI.GetMemberIDs(DMA.AtomicHelper.GetSectionModelID(strake), DMA.AtomicHelper.GetEPPModelID(__attachedEPP));
                        // The two-member rule above applies here too. Such an edge ends the method
                        // early with the root unchanged.
                        if (_strakeMemberIDs != null && _strakeMemberIDs.Count == 2)
                        {
                            return _identifiedHCRoot;
                        }

                        // The reassignment rebinds only this method's parameter. The last element
                        // of the returned list is taken as the end corner.
                        plateCoordinate = GetHardCorner(plateCoordinate, __attachedEPP, isConnenctedAtStart, DMA.AtomicHelper.GetThickness(_attachedStrakeResults) - 0.5 * DMA.AtomicHelper.GetCoreThickness(_attachedStrakeResults), out hardCornerEnd);

                        // Uses the same "sectionID-eppID" key and X, Z layout as the start pass.
                        // hardCornerEnd is not read afterwards.
                        if (!elementInfo.ContainsKey(DMA.AtomicHelper.GetSectionModelID(__attachedEPP).ToString() + "-" + DMA.AtomicHelper.GetEPPModelID(__attachedEPP).ToString()))
                        {
                            elementInfo.Add(DMA.AtomicHelper.GetSectionModelID(__attachedEPP).ToString() + "-" + DMA.AtomicHelper.GetEPPModelID(__attachedEPP).ToString(),
                                new List<double>() { DMA.AtomicHelper.GetX(plateCoordinate[plateCoordinate.Count - 1]), DMA.AtomicHelper.GetZ(plateCoordinate[plateCoordinate.Count - 1]) });
                        }
                    }
                }
            }
            #endregion

            return _identifiedHCRoot;
        }

        /// <summary>
        /// True when currentEPP's start meets either the end or the start of attachedEPP. Because
        /// &amp;&amp; binds tighter than ||, each pair of Y and Z tests is grouped.
        /// </summary>
        private bool IsEPPAttachedAtStart(EPPModel currentEPP, EPPModel attachedEPP)
        {
            // While drawing the plate start and end point do not matter because we are using hard corner joints only
            //So we can keep start and end interchanged
            if (((Math.Abs(Math.Round(DMA.AtomicHelper.GetStart_Y(currentEPP), 2) - Math.Round(DMA.AtomicHelper.GetEnd_Y(attachedEPP), 2)) <= 0.001)) &&
                    ((Math.Abs(Math.Round(DMA.AtomicHelper.GetStart_Z(currentEPP), 2) - Math.Round(DMA.AtomicHelper.GetEnd_Z(attachedEPP), 2)) <= 0.001)) ||
                    ((Math.Abs(Math.Round(DMA.AtomicHelper.GetStart_Y(currentEPP), 2) - Math.Round(DMA.AtomicHelper.GetStart_Y(attachedEPP), 2)) <= 0.001)) &&
                    ((Math.Abs(Math.Round(DMA.AtomicHelper.GetStart_Z(currentEPP), 2) - Math.Round(DMA.AtomicHelper.GetStart_Z(attachedEPP), 2)) <= 0.001)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
