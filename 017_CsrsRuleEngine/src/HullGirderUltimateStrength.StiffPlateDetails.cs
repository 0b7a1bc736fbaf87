/*
 * Splits the plate attached to a stiffened plate element into PlateDetails pieces, taken from EPP
 * models, for the hull girder ultimate strength calculation. PlateDetailsforStiffPlate measures
 * the stiffener span between (Y1,Z1) and (Y2,Z2) and finds the EPP model through the load case
 * key. When that model's label has a '-' suffix, it walks the EPP models sharing that suffix and
 * adds pieces until their summed length reaches the span. Each piece is built by
 * HullGirderSectionLongitudinalUltimateStrength.GettingPlateDetails. Between loop passes,
 * lastPoint carries the end of the last piece and dResHAValue carries the running length.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Csrs.DataModelModule;
using Csrs.Modeler;
using Csrs.NonRuleCalculationsModule;
using Csrs.StiffenerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        //---------------------------------- Plate Details for Stiff Plate--------------------------
        private void PlateDetailsforStiffPlate(StiffPlateElementModel stiffPl)
        {
            // lastPoint holds the far end of the most recently added piece, so the next element's
            // piece can start where the previous one stopped.
            Point3D lastPoint = new Point3D();
            try
            {
                //Ultimate - Thikness and RehA - Stiffenr plates calculation
                stiffPl.PlateDetails = new List<PlateDetails>();
                // dMaxRHA is the straight-line span of the stiffened plate, which the pieces must
                // cover; for example, (0,0) to (0,0.8) gives 0.8.
                var dMaxRHA = FindDistance(stiffPl.Y1.Value, stiffPl.Z1.Value, stiffPl.Y2.Value, stiffPl.Z2.Value);
                // Running length covered by the pieces added so far.
                double dResHAValue = 0;

                //Getting the EPP value for Stiff Plate
                int intEPPVale = Convert.ToInt32(stiffPl.AssociatedLoadCaseId.First().Key.ToString().Split('-').ToList()[1]);
                // SingleOrDefault returns null when no EPP model matches, so the Label access
                // below throws and is logged; more than one match also throws.
                var objEPPModel = m_sectionModel.EPPModel.SingleOrDefault(c => c.EppID == intEPPVale);

                //If Attached plate found then calculate
                if (objEPPModel.Label.Name.Contains('-'))
                {
                    List<EPPModel> listEPPModel = new List<EPPModel>();
                    // Suffix "1" selects every model labelled with suffix "1", and any other
                    // suffix selects only those with suffix "2". Both orderings use a key that is
                    // equal for every selected element, so the list keeps the source order.
                    if (objEPPModel.Label.Name.Split('-')[1] == "1")
                    {
                        listEPPModel = m_sectionModel.EPPModel.Where(a => a.Label.Name.Contains('-') && a.Label.Name.Split('-')[1] == "1").OrderBy(p => p.Label.Name.Split('-')[1])
                                                                              .ToList();
                    }
                    else
                    {
                        listEPPModel = m_sectionModel.EPPModel.Where(a => a.Label.Name.Contains('-') && a.Label.Name.Split('-')[1] == "2").OrderByDescending(p => p.Label.Name.Split('-')[1])
                                                                             .ToList();
                    }
                    // listEPPModel is never null here, so appSeq is the first element's sequence
                    // number; an empty list makes First throw, which the catch logs.
                    int appSeq = listEPPModel != null ? listEPPModel.First().Sequence.Number : 0; //applicable Sequence Number

                    for (int i = 0; i < listEPPModel.Count; i++)
                    {
                        // Elements carrying the current sequence number are tested as the starting
                        // piece, the one that holds a stiffener end; all other elements are
                        // treated as continuation pieces.
                        if (appSeq == listEPPModel[i].Sequence.Number)
                        {
                            // Tests whether the stiffener start lies inside the element's box,
                            // rounded to 2 decimals; the test only works when the element has Y1
                            // <= Y2 and Z1 <= Z2.
                            if (Math.Round(listEPPModel[i].Y1.Value, 2) <= Math.Round(stiffPl.Y1.Value, 2) &&
                                        Math.Round(listEPPModel[i].Z1.Value, 2) <= Math.Round(stiffPl.Z1.Value, 2) &&
                                        Math.Round(listEPPModel[i].Y2.Value, 2) >= Math.Round(stiffPl.Y1.Value, 2) &&
                                        Math.Round(listEPPModel[i].Z2.Value, 2) >= Math.Round(stiffPl.Z1.Value, 2))
                            {
                                PlateDetails plateDetails = null;
                                //calculate RHeA for Attached Plate (i)
                                if (objEPPModel.Label.Name.Split('-')[1] == "1" && listEPPModel[i].Label.Name.Split('-')[1] == "1")
                                {
                                    // For suffix "1", the piece runs from the stiffener start to
                                    // the element's (Y2,Z2); otherwise it runs to the element's
                                    // (Y1,Z1).
                                    dResHAValue = FindDistance(stiffPl.Y1.Value, stiffPl.Z1.Value, listEPPModel[i].Y2.Value, listEPPModel[i].Z2.Value);
                                    lastPoint.Y.Value = listEPPModel[i].Y2.Value;
                                    lastPoint.Z.Value = listEPPModel[i].Z2.Value;
                                    plateDetails = HullGirderSectionLongitudinalUltimateStrength.GettingPlateDetails(this, listEPPModel[i], stiffPl.Y1.Value, stiffPl.Z1.Value, listEPPModel[i].Y2.Value, listEPPModel[i].Z2.Value);
                                }
                                else
                                {
                                    dResHAValue = FindDistance(stiffPl.Y1.Value, stiffPl.Z1.Value, listEPPModel[i].Y1.Value, listEPPModel[i].Z1.Value);
                                    lastPoint.Y.Value = listEPPModel[i].Y1.Value;
                                    lastPoint.Z.Value = listEPPModel[i].Z1.Value;
                                    plateDetails = HullGirderSectionLongitudinalUltimateStrength.GettingPlateDetails(this, listEPPModel[i], stiffPl.Y1.Value, stiffPl.Z1.Value, listEPPModel[i].Y1.Value, listEPPModel[i].Z1.Value);
                                }
                                // A piece shorter than the span is kept and the walk continues.
                                // Otherwise the element covers the whole span, so a single piece
                                // from stiffener start to stiffener end is added instead and the
                                // loop ends.
                                if (dResHAValue < dMaxRHA)
                                {
                                    stiffPl.PlateDetails.Add(plateDetails);
                                    continue;
                                }
                                stiffPl.PlateDetails.Add(HullGirderSectionLongitudinalUltimateStrength.GettingPlateDetails(this, listEPPModel[i], stiffPl.Y1.Value, stiffPl.Z1.Value, stiffPl.Y2.Value, stiffPl.Z2.Value));
                                break;
                            }
                            // Same containment test for the stiffener end point; it is reached
                            // only when the start point is not inside this element.
                            if (Math.Round(listEPPModel[i].Y1.Value, 2) <= Math.Round(stiffPl.Y2.Value, 2) &&
                                        Math.Round(listEPPModel[i].Z1.Value, 2) <= Math.Round(stiffPl.Z2.Value, 2) &&
                                        Math.Round(listEPPModel[i].Y2.Value, 2) >= Math.Round(stiffPl.Y2.Value, 2) &&
                                        Math.Round(listEPPModel[i].Z2.Value, 2) >= Math.Round(stiffPl.Z2.Value, 2))
                            {
                                PlateDetails plateDetails = null;
                                //calculate RHeA for Attached Plate (i)
                                if (objEPPModel.Label.Name.Split('-')[1] == "1" && listEPPModel[i].Label.Name.Split('-')[1] == "1")
                                {
                                    dResHAValue = FindDistance(stiffPl.Y2.Value, stiffPl.Z2.Value, listEPPModel[i].Y2.Value, listEPPModel[i].Z2.Value);
                                    lastPoint.Y.Value = listEPPModel[i].Y2.Value;
                                    lastPoint.Z.Value = listEPPModel[i].Z2.Value;
                                    plateDetails = HullGirderSectionLongitudinalUltimateStrength.GettingPlateDetails(this, listEPPModel[i], stiffPl.Y2.Value, stiffPl.Z2.Value, listEPPModel[i].Y2.Value, listEPPModel[i].Z2.Value);
                                }
                                else
                                {
                                    dResHAValue = FindDistance(stiffPl.Y2.Value, stiffPl.Z2.Value, listEPPModel[i].Y1.Value, listEPPModel[i].Z1.Value);
                                    lastPoint.Y.Value = listEPPModel[i].Y1.Value;
                                    lastPoint.Z.Value = listEPPModel[i].Z1.Value;
                                    plateDetails = HullGirderSectionLongitudinalUltimateStrength.GettingPlateDetails(this, listEPPModel[i], stiffPl.Y2.Value, stiffPl.Z2.Value, listEPPModel[i].Y1.Value, listEPPModel[i].Z1.Value);
                                }
                                //----------If the RHAmaxDifference is less than the least value of RHAmaxDifference, then it is assigned to this plate
                                if (Math.Round(dResHAValue, 2) < Math.Round(dMaxRHA, 2))
                                {
                                    stiffPl.PlateDetails.Add(plateDetails);
                                    continue;
                                }
                                stiffPl.PlateDetails.Add(HullGirderSectionLongitudinalUltimateStrength.GettingPlateDetails(this, listEPPModel[i], stiffPl.Y1.Value, stiffPl.Z1.Value, stiffPl.Y2.Value, stiffPl.Z2.Value));
                                break;
                            }
                            // Neither stiffener end lies in this element. appSeq therefore becomes
                            // the second list element's sequence number, or 0 with fewer than two,
                            // so the next element is tried as the starting piece if it carries
                            // that number.
                            appSeq = (listEPPModel.Count >= 2) ? listEPPModel.ElementAt(1).Sequence.Number : 0;
                        }
                        else
                        {
                            // A continuation element contributes its full length to the running
                            // total.
                            double dRehaValue = FindDistance(listEPPModel[i].Y1.Value, listEPPModel[i].Z1.Value, listEPPModel[i].Y2.Value, listEPPModel[i].Z2.Value);
                            dResHAValue += dRehaValue;
                            // Once the total passes the span, the last piece is trimmed. It runs
                            // from lastPoint to the start if this element's box contains the
                            // start, otherwise to the end. Example: with a span of 0.8, a first
                            // piece from (0,0) to (0,0.5), and a next element from (0,0.5) to
                            // (0,1.1), the total becomes 1.1 > 0.8. The start (0,0) is outside, so
                            // the piece runs (0,0.5) to (0,0.8).
                            if (Math.Round(dResHAValue, 3) > Math.Round(dMaxRHA, 3))
                            {
                                if (Math.Round(listEPPModel[i].Y1.Value, 2) <= Math.Round(stiffPl.Y1.Value, 2) &&
                                        Math.Round(listEPPModel[i].Z1.Value, 2) <= Math.Round(stiffPl.Z1.Value, 2) &&
                                        Math.Round(listEPPModel[i].Y2.Value, 2) >= Math.Round(stiffPl.Y1.Value, 2) &&
                                        Math.Round(listEPPModel[i].Z2.Value, 2) >= Math.Round(stiffPl.Z1.Value, 2))
                                {
                                    stiffPl.PlateDetails.Add(HullGirderSectionLongitudinalUltimateStrength.GettingPlateDetails(this, listEPPModel[i], lastPoint.Y.Value, lastPoint.Z.Value, stiffPl.Y1.Value, stiffPl.Z1.Value));
                                    break;
                                }
                                stiffPl.PlateDetails.Add(HullGirderSectionLongitudinalUltimateStrength.GettingPlateDetails(this, listEPPModel[i], lastPoint.Y.Value, lastPoint.Z.Value, stiffPl.Y2.Value, stiffPl.Z2.Value));
                                break;
                            }
                            // The total is still within the span, so the whole element becomes a
                            // piece.
                            stiffPl.PlateDetails.Add(HullGirderSectionLongitudinalUltimateStrength.GettingPlateDetails(this, listEPPModel[i], listEPPModel[i].Y1.Value, listEPPModel[i].Z1.Value, listEPPModel[i].Y2.Value, listEPPModel[i].Z2.Value));
                            // lastPoint moves to the element end away from the previous piece: to
                            // (Y2,Z2) when it matched (Y1,Z1), otherwise to (Y1,Z1).
                            if (Math.Round(lastPoint.Y.Value, 2) == Math.Round(listEPPModel[i].Y1.Value, 2) &&
                                        Math.Round(lastPoint.Z.Value, 2) == Math.Round(listEPPModel[i].Z1.Value, 2))
                            {
                                lastPoint.Y.Value = listEPPModel[i].Y2.Value;
                                lastPoint.Z.Value = listEPPModel[i].Z2.Value;
                            }
                            else
                            {
                                lastPoint.Y.Value = listEPPModel[i].Y1.Value;
                                lastPoint.Z.Value = listEPPModel[i].Z1.Value;
                            }
                        }
                    }
                }
                else
                {
                    // With no '-' in the label there is no attached plate walk, and one piece
                    // spans the stiffener on the EPP model itself.
                    stiffPl.PlateDetails.Add(HullGirderSectionLongitudinalUltimateStrength.GettingPlateDetails(this, objEPPModel, stiffPl.Y1.Value, stiffPl.Z1.Value, stiffPl.Y2.Value, stiffPl.Z2.Value));
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the plate label and swallowed, so PlateDetails keeps
                // whatever pieces were added before the failure, possibly none.
                ExceptionData.WriteErrorLog(String.Format("Ultimate - Thikness and RehA - Stiffened plate {0} calculation error", stiffPl.Label.Name), ex, EnumCategory.Module, EnumPriority.Medium);
            }
        }
    }
}
