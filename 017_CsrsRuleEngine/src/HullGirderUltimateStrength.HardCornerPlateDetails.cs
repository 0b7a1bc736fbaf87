/*
 * Splits the plating around a hard corner into PlateDetails segments. Each segment carries its EPP
 * ID, material group factor, end coordinates, length and material thickness.
 * PlateDetailsForHardCorner is the entry point. When the location contains "-", it builds two
 * segments from the six stored coordinates of the first plate. Otherwise it passes up to three
 * plates to PlateDetailsForHCPlate, which walks the EPPs sharing a tag and cuts a span into
 * per-EPP pieces. Every segment is built by CreatePlateDetails, and failures are logged instead of
 * thrown, so a hard corner can be left with only some of its lists filled.
 */
using Csrs.DataModel;
using System;
using System.Linq;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Interfaces;
using Microsoft.Practices.Unity;
using Csrs.Modeler;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        private void PlateDetailsForHardCorner(HardCornerElement hc)
        {
            // A key's position in this list decides which list its plate fills: first goes to
            // YZAXIS, second to ZCOORDINATE and third to AdditionalPlatesDetails.
            List<string> keys = hc.Plates.Keys.ToList();
            try
            {
                if (hc.Axis1Axis2Location.Contains("-"))
                {
                    if (keys.Count > 0)
                    {
                        // The first plate's array holds three points at indexes 0–5. The middle
                        // point (Y2, Z2) ends the YZAXIS leg and starts the ZCOORDINATE leg, so
                        // the two legs meet there.
                        double Y1 = hc.Plates[keys[0]][0], Z1 = hc.Plates[keys[0]][1], Y2 = hc.Plates[keys[0]][2], Z2 = hc.Plates[keys[0]][3];

                        hc.PlatesDetails[Constants.YZAXIS] = new List<PlateDetails>();

                        // The EPP ID is the text after the first '-' in the key, so a key "a-12"
                        // gives 12. A key without '-' throws here and is caught below. Both legs
                        // use this same EPP.
                        int EPPID = Convert.ToInt32(keys[0].Split(new Char[] { '-' }).ToList()[1]);
                        var epp = m_sectionModel.EPPModels.SingleOrDefault(p => p.ID == EPPID);
                        hc.PlatesDetails[Constants.YZAXIS].Add(CreatePlateDetails(epp, Y1, Z1, Y2, Z2));

                        hc.PlatesDetails[Constants.ZCOORDINATE] = new List<PlateDetails>();
                        hc.PlatesDetails[Constants.ZCOORDINATE].Add(CreatePlateDetails(epp, Y2, Z2, hc.Plates[keys[0]][4], hc.Plates[keys[0]][5]));
                    }
                }
                else
                {
                    if (keys.Count > 0)
                    {
                        hc.PlatesDetails[Constants.YZAXIS] = new List<PlateDetails>();
                        // Every plate in this branch starts at the end point of the Axis1Axis2
                        // YZAXIS detail. Only the far end differs: the Axis2Axis1 YZAXIS start for
                        // the first key, the Axis2Axis1 ZCOORDINATE start for the second, and the
                        // Axis1Axis2 ZCOORDINATE end for the third.
                        hc.PlatesDetails[Constants.YZAXIS].AddRange(PlateDetailsForHCPlate(keys[0], hc.Axis1Axis2PlatesDetails[Constants.YZAXIS].EndPoint.Y,
                                                                                            hc.Axis1Axis2PlatesDetails[Constants.YZAXIS].EndPoint.Z, hc.Axis2Axis1PlatesDetails[Constants.YZAXIS].StartPoint.Y, hc.Axis2Axis1PlatesDetails[Constants.YZAXIS].StartPoint.Z));
                    }
                    if (keys.Count > 1)
                    {
                        hc.PlatesDetails[Constants.ZCOORDINATE] = new List<PlateDetails>();
                        hc.PlatesDetails[Constants.ZCOORDINATE].AddRange(PlateDetailsForHCPlate(keys[1], hc.Axis1Axis2PlatesDetails[Constants.YZAXIS].EndPoint.Y,
                                                                                            hc.Axis1Axis2PlatesDetails[Constants.YZAXIS].EndPoint.Z, hc.Axis2Axis1PlatesDetails[Constants.ZCOORDINATE].StartPoint.Y, hc.Axis2Axis1PlatesDetails[Constants.ZCOORDINATE].StartPoint.Z));
                    }
                    if (keys.Count > 2)
                    {
                        hc.AdditionalPlatesDetails = new List<PlateDetails>();
                        hc.AdditionalPlatesDetails.AddRange(PlateDetailsForHCPlate(keys[2], hc.Axis1Axis2PlatesDetails[Constants.YZAXIS].EndPoint.Y,
                                                                                            hc.Axis1Axis2PlatesDetails[Constants.YZAXIS].EndPoint.Z, hc.Axis1Axis2PlatesDetails[Constants.ZCOORDINATE].EndPoint.Y, hc.Axis1Axis2PlatesDetails[Constants.ZCOORDINATE].EndPoint.Z));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing dictionary entry or an unparsable key, stops the
                // remaining lists from being built. Lists already assigned stay on hc.
                LogManager.Instance.LogError(String.Format("Ultimate - Thikness and RehA - Hard corner {0} calculation error", hc.Axis1Axis2Location), ex,
                                                EnumCategory.Business, EnumPriority.Medium);
            }
        }

        private List<PlateDetails> PlateDetailsForHCPlate(string key, double starty, double startz, double endy, double endz)
        {
            List<PlateDetails> plateDetails = new List<PlateDetails>();
            // This is the span to cover; segments are emitted until their running offset passes
            // it.
            double length = FindDistance(starty, startz, endy, endz);
            double offset = 0.0;
            double eppLength = 0.0;
            // This parse and lookup run before the try, so their exceptions reach the caller's
            // handler. SingleOrDefault also throws if two EPPs share this ID.
            int eppID = Convert.ToInt32(key.Split(new Char[] { '-' }).ToList()[1]);
            EPPModel currentEpp = m_sectionModel.EPPModels.SingleOrDefault(p => p.ID == eppID);

            // Tracks the point where the last emitted segment ended, so that a clipped closing
            // segment can start there.
            Point3D structLocation = new Point3D();

            try
            {
                // A '-' in the abbreviation marks an EPP split into pieces sharing one EppTag.
                // Without it, the whole span goes to this EPP alone. If currentEpp was not found,
                // the null access here is caught and an empty list is returned.
                if (UIBinders.GetAbbreviation(currentEpp.EPPStructuralDetails.LocationCode).Contains('-'))
                {

                    List<EPPModel> lstEpps = new List<EPPModel>();
                    // With suffix "1" the pieces are walked in ascending suffix order, otherwise
                    // descending. The ordering compares strings, so "10" sorts before "2".
                    if (UIBinders.GetAbbreviation(currentEpp.EPPStructuralDetails.LocationCode).Split(new Char[] { '-' })[1] == "1")
                    {
                        lstEpps = m_sectionModel.EPPModels.Where(p => p.EppTag == currentEpp.EppTag).OrderBy(p => UIBinders.GetAbbreviation(p.EPPStructuralDetails.LocationCode).Split(new Char[] { '-' })[1]).ToList();
                    }
                    else
                    {
                        lstEpps = m_sectionModel.EPPModels.Where(p => p.EppTag == currentEpp.EppTag).OrderByDescending(p => UIBinders.GetAbbreviation(p.EPPStructuralDetails.LocationCode).Split(new Char[] { '-' })[1]).ToList();
                    }

                    foreach (var epp in lstEpps)
                    {
                        // The first EPP in the order is the piece nearest the start. Its share
                        // runs from start to its end point for suffix "1", or to its begin point
                        // otherwise.
                        if (lstEpps.First().ID == epp.ID)
                        {
                            PlateDetails plateDetail = null;

                            if (UIBinders.GetAbbreviation(currentEpp.EPPStructuralDetails.LocationCode).Split(new Char[] { '-' })[1] == "1")
                            {
                                offset = FindDistance(starty, startz, epp.EppLocation.epp._eppPos._ye, epp.EppLocation.epp._eppPos._ze);
                                structLocation.Y.Value = epp.EppLocation.epp._eppPos._ye;
                                structLocation.Z.Value = epp.EppLocation.epp._eppPos._ze;
                                plateDetail = CreatePlateDetails(epp, starty, startz, epp.EppLocation.epp._eppPos._ye, epp.EppLocation.epp._eppPos._ze);

                            }
                            else
                            {
                                offset = FindDistance(starty, startz, epp.EppLocation.epp._eppPos._yb, epp.EppLocation.epp._eppPos._zb);
                                structLocation.Y.Value = epp.EppLocation.epp._eppPos._yb;
                                structLocation.Z.Value = epp.EppLocation.epp._eppPos._zb;
                                plateDetail = CreatePlateDetails(epp, starty, startz, epp.EppLocation.epp._eppPos._yb, epp.EppLocation.epp._eppPos._zb);
                            }

                            // The comparison uses 2 decimals. If the first piece already reaches
                            // the span length, the whole span from start to end is assigned to
                            // this EPP and the walk stops. For example, length 10.00 with offset
                            // 10.004 rounds equal, so one segment covers start to end.
                            if (Math.Round(offset, 2) < Math.Round(length, 2))
                            {
                                plateDetails.Add(plateDetail); continue;
                            }
                            else
                            {
                                plateDetails.Add(CreatePlateDetails(epp, starty, startz, endy, endz)); break;
                            }
                        }

                        // Each later EPP adds its full begin-to-end length to the running offset.
                        // Example: for length 10, a first offset of 4 emits start to that point. A
                        // second EPP of 3 gives 7, so the full EPP is added. A third EPP of 5
                        // gives 12 > 10, so a clipped segment closes the list.
                        eppLength = FindDistance(epp.EppLocation.epp._eppPos._yb, epp.EppLocation.epp._eppPos._zb, epp.EppLocation.epp._eppPos._ye, epp.EppLocation.epp._eppPos._ze);
                        offset += eppLength;

                        // This comparison uses 3 decimals. If the EPPs run out before the offset
                        // passes length, no closing segment to the end point is added, and the
                        // list stops at the last full EPP.
                        if (Math.Round(offset, 3) > Math.Round(length, 3))
                        {
                            plateDetails.Add(CreatePlateDetails(epp, structLocation.Y.Value, structLocation.Z.Value, endy, endz));
                            break;
                        }
                        plateDetails.Add(CreatePlateDetails(epp, epp.EppLocation.epp._eppPos._yb, epp.EppLocation.epp._eppPos._zb, epp.EppLocation.epp._eppPos._ye, epp.EppLocation.epp._eppPos._ze));
                        // Moves structLocation to the EPP end it does not already sit on: if it
                        // matches the begin point to 2 decimals it moves to the end point,
                        // otherwise to the begin point. This keeps the walk continuous when
                        // consecutive EPPs share an end point.
                        if (Math.Round(structLocation.Y.Value, 2) == Math.Round(epp.EppLocation.epp._eppPos._yb, 2) && Math.Round(structLocation.Z.Value, 2) == Math.Round(epp.EppLocation.epp._eppPos._zb, 2))
                        {
                            structLocation.Y.Value = epp.EppLocation.epp._eppPos._ye;
                            structLocation.Z.Value = epp.EppLocation.epp._eppPos._ze;
                        }
                        else
                        {
                            structLocation.Y.Value = epp.EppLocation.epp._eppPos._yb;
                            structLocation.Z.Value = epp.EppLocation.epp._eppPos._zb;
                        }
                    }
                }
                else
                {
                    plateDetails.Add(CreatePlateDetails(currentEpp, starty, startz, endy, endz));
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.LogError(String.Format("Ultimate - Individual plate Thikness and RehA - Hard corner EPP ID {0} calculation error", eppID), ex,
                                            EnumCategory.Business, EnumPriority.Medium);
            }
            // Returns the segments built before any error, which is an empty list if the failure
            // came before the first add.
            return plateDetails;
        }

        private PlateDetails CreatePlateDetails(EPPModel epp, double startY, double startZ, double endY, double endZ)
        {
            // When no material is found for the EPP's MaterialId, thickness falls back to 0.0.
            var material = MaterialUnitOfWork.GetEntityBy(Convert.ToInt32(epp.EPPStructuralDetails.MaterialId));

            PlateDetails plateDetail = new PlateDetails();

            plateDetail.EPPID = Convert.ToInt32(epp.ID);
            plateDetail.Plate = MaterialGroupFactor(Convert.ToInt32(epp.ID));
            // Length is recomputed from the given end points, so a clipped segment reports its
            // clipped length rather than the EPP's full length.
            plateDetail.Length = FindDistance(startY, startZ, endY, endZ);
            plateDetail.StartY.Value = startY; plateDetail.StartZ.Value = startZ; plateDetail.EndY.Value = endY; plateDetail.EndZ.Value = endZ;
            plateDetail.Thickness.Value = material == null ? 0.0 : Math.Round(material.Thickness, 2);
            return plateDetail;
        }
    }
}
