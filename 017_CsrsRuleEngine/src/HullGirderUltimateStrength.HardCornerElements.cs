/*
 * Builds the hard-corner elements for the hull girder ultimate strength calculation from the
 * section's strakes and their hard-corner edge points, and appends them to
 * m_ultimateResidual.HardCornerElements. HardCornerElementIdentification walks each strake that is
 * not IC and hands Deck and InnerBottom strakes to HardCornerForBilgeGunwale. For the other
 * strakes it collects plate points through LoopAttachedEPP, then adds either a large-opening point
 * or an offset point from GetHardCorner. StoreHardCornerElement turns the collected points into an
 * element and advances a running element number that is passed through every call. Duplicates are
 * removed once all strakes are done.
 */
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        /// <summary>
        /// Failures are handled per EPP and per strake. An exception is logged and the loop moves
        /// on, so one failing edge point does not stop the rest of the section.
        /// </summary>
        private void HardCornerElementIdentification()
        {
            string isConnectedEPPID = string.Empty;
            string hardCornerID = string.Empty;

            // Strakes of type IC never produce hard-corner elements.
            List<StrakeModel> sectionStrakes = m_sectionModel.GetStrakes().FindAll(p => p.GetStrakeType() != Csrs.Common.CommonEntities.Enumeration.StrakeTypes.IC);

            // Running element number, starting at 1. Each stored element takes the current value
            // and the counter moves on by one, so three stored elements get IDs "1", "2" and "3"
            // and the counter ends at 4.
            int elementID = 1;
            foreach (StrakeModel strake in sectionStrakes)
            {
                try
                {
                    List<Point3D> plateCoordinates = new List<Point3D>();
                    {
                        Point3D HCPoint = new Point3D();
                        bool isConnectedAtStart = false;
                        if (strake.GetHardCornerEPPs() != null && strake.GetHardCornerEPPs().Count > 0)
                        {
                            // Deck and inner bottom strakes use the bilge/gunwale routine instead
                            // of the per-EPP logic below, and that routine returns the updated
                            // element counter.
                            if (strake.GetStrakeType() == Common.CommonEntities.Enumeration.StrakeTypes.Deck || strake.GetStrakeType() == Common.CommonEntities.Enumeration.StrakeTypes.InnerBottom)
                            {
                                elementID = HardCornerForBilgeGunwale(strake, elementID);
                                continue;
                            }
                            foreach (EPPModel epp in strake.GetHardCornerEPPs())
                            {
                                try
                                {
                                    List<int> nodeIDs = m_queryAPI.GetTransverseEPPNodeIDs(strake.EID, epp.EID);
                                    // An ID containing "-" marks one part of a split EPP. Its
                                    // partner is picked from the EPPs connected to it by the text
                                    // after the dash, and the partner's transverse nodes are added
                                    // to nodeIDs.
                                    if (epp.GetID().Contains("-"))
                                    {
                                        EPPModel eppModel = null;
                                        // Suffix "1" takes the partner with the highest suffix,
                                        // and any other suffix takes the lowest. The sort is by
                                        // string, so "10" comes before "2". For "P-1" with
                                        // connected "P-2" and "P-3", "P-3" is chosen.
                                        if (epp.GetID().Split('-')[1] == "1")
                                        {
                                            eppModel = m_sectionModel.GetEPPs().Where(epp.IsStrakeConnectedAtEPP).OrderByDescending(p => p.GetID().Split('-')[1]).FirstOrDefault();
                                        }
                                        else
                                        {
                                            eppModel = m_sectionModel.GetEPPs().Where(epp.IsStrakeConnectedAtEPP).OrderBy(p => p.GetID().Split('-')[1]).FirstOrDefault();
                                        }
                                        nodeIDs.AddRange(m_queryAPI.GetTransverseEPPNodeIDs(strake.EID, eppModel.EID));
                                    }
                                    // Exactly two transverse nodes means this EPP is skipped and
                                    // produces no element.
                                    if (nodeIDs.Count == 2)
                                    {
                                        continue;
                                    }
                                    Dictionary<string, List<double>> elementInfo = new Dictionary<string, List<double>>();
                                    plateCoordinates = new List<Point3D>();
                                    // These are the EPPs connected at this EPP; their count also
                                    // gates the large-opening check below.
                                    List<EPPModel> eppAtAdjacentStrake = m_sectionModel.GetEPPs().FindAll(p => p.IsStrakeConnectedAtEPP(epp));
                                    // LoopAttachedEPP fills plateCoordinates and elementInfo in
                                    // place. Through its out parameters it reports which end is
                                    // connected and the ID of the connected EPP. Its return value
                                    // is used only for the large-opening hard-corner point.
                                    double[] hardCornerCoordinate = LoopAttachedEPP(strake, epp, eppAtAdjacentStrake, plateCoordinates, out isConnectedAtStart, out isConnectedEPPID, elementInfo);
                                    if (plateCoordinates != null && plateCoordinates.Count > 0)
                                    {
                                        // SingleOrDefault throws when more than one result strake
                                        // shares the EID, and the per-EPP catch then logs it.
                                        LSStrake lsStrake = m_localScantlingResults.LSStrakes.SingleOrDefault(p => p.__id == strake.EID);
                                        if (lsStrake == null)
                                        {
                                            DataModel.DataLogger.Instance.LogEvent("HG Ultimate Exception - Output Strake model missing", Csrs.Common.CommonEntities.Enumeration.EnumCategory.Log, Common.CommonEntities.Enumeration.EnumPriority.Critical);
                                            continue;
                                        }
                                        // The identifier has the form "<connected EPP ID>/<this
                                        // EPP EID>".
                                        hardCornerID = isConnectedEPPID + "/" + epp.EID.ToString();
                                        bool isLargeOpeningExist = false;
                                        List<int> nodeIDsForLO = null;
                                        // The large-opening path applies only to unsplit EPPs with
                                        // at most two adjacent EPPs that also have no transverse
                                        // nodes on the beam strake.
                                        if (!epp.GetID().Contains("-") && eppAtAdjacentStrake.Count <= 2)
                                        {
                                            nodeIDsForLO = m_queryAPI.GetTransverseEPPNodeIDs(m_sectionModel.BeamStrakeID, epp.EID);
                                            if (nodeIDsForLO == null || nodeIDsForLO.Count == 0)
                                            {
                                                List<EPPModel> topStrakeEPP = m_sectionModel.GetEPPs().FindAll(p =>
                                                        (p.GetEPPType() == EdgeProcessingType.LargeOpeningEPP)
                                                        && p.IsStrakeConnectedAtEPP(epp)
                                                        && p.IsStrakePosition(this.m_sectionModel.TopStrake));
                                                List<EPPModel> bottomStrakeEPP = m_sectionModel.GetEPPs().FindAll(p =>
                                                        (p.GetEPPType() == EdgeProcessingType.LargeOpeningEPP)
                                                        && p.IsStrakeConnectedAtEPP(epp)
                                                        && p.IsStrakePosition(this.m_sectionModel.BottomStrake));
                                                // A large opening is assumed when no LargeOpeningEPP
                                                // connected to this EPP lies on the top strake, or
                                                // none lies on the bottom strake.
                                                if (bottomStrakeEPP.Count == 0 || topStrakeEPP.Count == 0)
                                                {
                                                    isLargeOpeningExist = true;
                                                    Point3D loPoint = new Point3D();
                                                    // The added point takes EPPCoordinates when not
                                                    // connected at start and HKCCoordinatesAfter when
                                                    // connected at start, with x fixed at 0.
                                                    if (!isConnectedAtStart)
                                                    {
                                                        loPoint.SetX(0);
                                                        loPoint.SetY(epp.EPPCoordinates[1]);
                                                        loPoint.SetZ(epp.EPPCoordinates[2]);
                                                    }
                                                    else
                                                    {
                                                        loPoint.SetX(0);
                                                        loPoint.SetY(epp.HKCCoordinatesAfter[1]);
                                                        loPoint.SetZ(epp.HKCCoordinatesAfter[2]);
                                                    }
                                                    plateCoordinates.Add(loPoint);
                                                    // Only Y and Z are set here, taken from the
                                                    // coordinate LoopAttachedEPP returned. X keeps
                                                    // whatever HCPoint already held.
                                                    HCPoint.SetY(hardCornerCoordinate[1]);
                                                    HCPoint.SetZ(hardCornerCoordinate[2]);
                                                }
                                            }
                                        }
                                        if (!isLargeOpeningExist)
                                        {
                                            // The hard corner is offset using the actual thickness
                                            // reduced by half of __gamma_UC_EPP. For a thickness
                                            // of 15 and a gamma of 2, the value passed is 15 - 0.5
                                            // * 2 = 14.
                                            if (plateCoordinates != null)
                                                plateCoordinates = GetHardCorner(plateCoordinates, epp, isConnectedAtStart, (lsStrake.ActualThickness() - 0.5 * lsStrake.__gamma_UC_EPP), out HCPoint);
                                        }
                                        if (plateCoordinates != null && elementInfo != null)
                                        {
                                            // Records the last plate point's y and z under the key
                                            // "<panel id>-<EPP EID>", once per key.
                                            if (!elementInfo.ContainsKey(epp.__panelid.ToString() + "-" + epp.EID.ToString()))
                                                elementInfo.Add(epp.__panelid.ToString() + "-" + epp.EID.ToString(), new List<double>() { plateCoordinates[plateCoordinates.Count - 1].y, plateCoordinates[plateCoordinates.Count - 1].z });
                                        }
                                    }
                                    // This runs even when no plate points were found. In that case
                                    // StoreHardCornerElement adds nothing and returns the counter
                                    // unchanged.
                                    if (plateCoordinates != null && elementInfo != null)
                                    {
                                        elementID = StoreHardCornerElement(plateCoordinates, HCPoint, hardCornerID, elementInfo, elementID);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    DataModel.DataLogger.Instance.LogError(ex, Common.CommonEntities.Enumeration.EnumCategory.Log, Common.CommonEntities.Enumeration.EnumPriority.Exception);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    DataModel.DataLogger.Instance.LogError(ex, Common.CommonEntities.Enumeration.EnumCategory.Log, Common.CommonEntities.Enumeration.EnumPriority.Exception);
                }
            }
            // The duplicate pass runs once, after every strake has added its elements.
            RemoveDuplicateHardCornerElements();
        }

        /// <summary>
        /// Appends one offset hard-corner point to plateCoordinate and returns the same list. The
        /// base point uses EPPCoordinates when connected at start and HKCCoordinatesAfter
        /// otherwise, with x set to 0. GetHardCornerCoordinate derives the new point from that base
        /// point and the thickness.
        /// </summary>
        private List<Point3D> GetHardCorner(List<Point3D> plateCoordinate, EPPModel epp, bool isConenctedAtStart, double thickness, out Point3D HCPoint)
        {
            HCPoint = new Point3D();
            double[] hardCornerCoordinate = new double[3];
            if (isConenctedAtStart)
            {
                hardCornerCoordinate[0] = 0;
                hardCornerCoordinate[1] = epp.EPPCoordinates[1]; //y
                hardCornerCoordinate[2] = epp.EPPCoordinates[2]; //z
            }
            else
            {
                hardCornerCoordinate[0] = 0;
                hardCornerCoordinate[1] = epp.HKCCoordinatesAfter[1];
                hardCornerCoordinate[2] = epp.HKCCoordinatesAfter[2];
            }
            Point3D nodes = GetHardCornerCoordinate(epp, isConenctedAtStart, thickness, hardCornerCoordinate);
            // If no point comes back, or the point is already in the list, the list is returned
            // unchanged. HCPoint then stays the freshly created point with no coordinates set.
            if (nodes != null && !plateCoordinate.Contains(nodes))
            {
                plateCoordinate.Add(nodes);
                // HCPoint takes the base y and z, not the offset point just added.
                if (isConenctedAtStart)
                {
                    HCPoint.SetY(epp.EPPCoordinates[1]);
                    HCPoint.SetZ(epp.EPPCoordinates[2]);
                }
                else
                {
                    HCPoint.SetY(epp.HKCCoordinatesAfter[1]);
                    HCPoint.SetZ(epp.HKCCoordinatesAfter[2]);
                }
            }
            return plateCoordinate;
        }

        /// <summary>
        /// Writes one HardCornerElement into m_ultimateResidual.HardCornerElements and returns the
        /// next element number. When there are too few points, i is returned unchanged.
        /// </summary>
        private int StoreHardCornerElement(List<Point3D> plateCoordinate, Point3D HCPoint, string hardCornerID, Dictionary<string, List<double>> elementInfo, int i)
        {
            // With fewer than StandardNumberTwo points, no element is created.
            if (plateCoordinate.Count >= Constants.StandardNumberTwo)
            {
                HardCornerElement element = new HardCornerElement();
                // Section y and z become the element's x and y. Only the first three plate points
                // are used, and any extra ones are dropped.
                element.node1x = plateCoordinate[0].y;
                element.node1y = plateCoordinate[0].z;
                element.node2x = plateCoordinate[1].y;
                element.node2y = plateCoordinate[1].z;
                // With only two points, node3 is left unset.
                if (plateCoordinate.Count >= Constants.StandardNumberThree)
                {
                    element.node3x = plateCoordinate[2].y;
                    element.node3y = plateCoordinate[2].z;
                }
                // Node 4 is always the hard-corner point, kept separate from the plate points.
                element.node4x = HCPoint.y;
                element.node4y = HCPoint.z;
                element.connectedEPP = hardCornerID;
                element.boundaryValues = elementInfo;
                element.elementID = i.ToString();
                m_ultimateResidual.HardCornerElements.Add(element);
                i++;
            }
            return i;
        }
    }
}
