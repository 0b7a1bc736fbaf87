/*
 * Builds hard-corner stress pairs for each attached plate of a strake and passes them to
 * StoreHardCornerBilgeGunwale, threading a running serial number through every store. For each
 * plate it gathers distinct (lateral, biaxial) points from the ultimate residual results of the
 * plate's ordinary stiffeners. It then picks an X pair and a Y pair from those points according to
 * how many there are. When the plate has fewer than two stiffeners, it may replace those pairs
 * with values from stiffeners chosen across the whole section. Index 0 of each pair array is never
 * written; only indices 1 and 2 carry values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        /// <summary>
        /// Returns the serial number after all stores for this strake. A strake whose LowerSigma is
        /// zero or negative stores nothing and gets Sno back unchanged. Each store starts from the
        /// Sno returned by the previous one.
        /// </summary>
        private int HardCornerForBilgeGunwale(StrakeModel strake, int Sno)
        {
            if (strake.LowerSigma <= 0.0)
            {
                return Sno;
            }

            // The list is looked up by the strake ID cast to int, so the lookup presumes this
            // strake has an entry.
            List<int> eppIDs = m_sectionModel.StrakeEPPs[(int)strake.ID];
            foreach (var eppID in eppIDs)
            {
                // The try sits inside the loop, so a failure on one plate is logged and the next
                // plate still runs. Sno then keeps the value from the last completed store.
                try
                {
                    // determine hard corner forms of this attached plate
                    bool bSquareRatio = false;
                    // Find returns null when no plate has this LocalID, and later uses of epp
                    // would then throw into the catch.
                    var epp = m_sectionModel.EPPs.Find(x => x.LocalID == eppID);

                    // get all the stiffeners in this attached plate
                    List<int> stiffIDs = m_queryAPI.GetOrdinaryStiffenersInPlate((int)strake.PlateNumber, eppID);

                    // Only indices 1 and 2 are filled. Both stay 0.0 when no branch below assigns
                    // them, which the final check reads as no stresses found.
                    double[] dblStressX = new double[3];
                    double[] dblStressY = new double[3];

                    // Each stiffener adds at most two points, its critical pair and its total
                    // pair, with lateral stored as X and biaxial as Z. A point is skipped when
                    // Contains finds an equal one already in the list.
                    List<Point3D> pointList = new List<Point3D>();
                    foreach (var stiffId in stiffIDs)
                    {
                        // get ultimate residual stress of this stiffener
                        var result = m_ultimateResidual.OrdStiffElements.FirstOrDefault(x => x.StiffenerID == stiffId);
                        if (result != null)
                        {
                            Point3D p1 = new Point3D();
                            p1.X.Value = result.UltCriticalLateral;
                            p1.Z.Value = result.UltCriticalBiaxial;
                            if (!pointList.Contains(p1))
                            {
                                pointList.Add(p1);
                            }

                            Point3D p2 = new Point3D();
                            p2.X.Value = result.UltTotalLateral;
                            p2.Z.Value = result.UltTotalBiaxial;
                            if (!pointList.Contains(p2))
                            {
                                pointList.Add(p2);
                            }

                            // determine square ratio forms
                            if (stiffIDs.Count == 1)
                            {
                                // Square ratio applies only to a plate with exactly one stiffener
                                // whose start and end heights match the plate's end heights after
                                // rounding to two decimals. For example, 3.201 and 3.204 both
                                // round to 3.2 and match.
                                if (Math.Abs(Math.Round(epp.HeightOfEnd1, 2) - Math.Round(result.StartY, 2)) <= 0.001)
                                    if (Math.Abs(Math.Round(epp.HeightOfEnd2, 2) - Math.Round(result.EndY, 2)) <= 0.001)
                                    {
                                        bSquareRatio = true;
                                    }
                            }
                        }
                    }//foreach stiffener

                    // ************************************
                    //   Finding max stresses
                    // ************************************
                    if (pointList.Count >= 4)
                    {
                        // Four or more points need at least two stiffeners. Plating sorts them by
                        // X and other strakes by Z, then takes the second point for the X pair and
                        // the third for the Y pair. For example, plating with X values 7, 1, 5, 3
                        // sorts to 1, 3, 5, 7, so X gets the point at 3 and Y the point at 5. A
                        // count of three matches neither this block nor the next.
                        if (strake.StrakeType == StrakeTypes.Plating)
                        {
                            dblStressX[1] = pointList.OrderBy(p => p.X).ElementAt(1).X;
                            dblStressX[2] = pointList.OrderBy(p => p.X).ElementAt(1).Z;

                            dblStressY[1] = pointList.OrderBy(p => p.X).ElementAt(2).X;
                            dblStressY[2] = pointList.OrderBy(p => p.X).ElementAt(2).Z;
                        }
                        else
                        {
                            dblStressX[1] = pointList.OrderBy(p => p.Z).ElementAt(1).X;
                            dblStressX[2] = pointList.OrderBy(p => p.Z).ElementAt(1).Z;

                            dblStressY[1] = pointList.OrderBy(p => p.Z).ElementAt(2).X;
                            dblStressY[2] = pointList.OrderBy(p => p.Z).ElementAt(2).Z;
                        }
                    }

                    // Two points usually come from a single stiffener's critical and total pairs.
                    if (pointList.Count == 2)
                    {
                        // A square plate takes X from the higher-X point and Y from the plate's
                        // own high and low sigma. Otherwise X takes the plate's end heights and Y
                        // takes the lower-X point.
                        if (bSquareRatio)
                        {
                            dblStressX[1] = pointList.OrderBy(p => p.X).ElementAt(1).X;
                            dblStressX[2] = pointList.OrderBy(p => p.X).ElementAt(1).Z;
                            dblStressY[1] = epp.GetHighSigma();
                            dblStressY[2] = epp.GetLowSigma();
                        }
                        else
                        {
                            dblStressX[1] = epp.HeightOfEnd1;
                            dblStressX[2] = epp.HeightOfEnd2;
                            dblStressY[1] = pointList.OrderBy(p => p.X).ElementAt(0).X;
                            dblStressY[2] = pointList.OrderBy(p => p.X).ElementAt(0).Z;
                        }
                    }

                    // With zero or one stiffener, section-wide stiffeners may override the pairs.
                    // With no stiffeners at all, this step is the only source of values.
                    if (stiffIDs.Count < 2)
                    {
                        StiffenerProperty _stiff = null;

                        if (strake.StrakeType == StrakeTypes.Plating)
                        {
                            // Picks the largest-area stiffener of the wanted type across the whole
                            // section, not just this plate. FirstOrDefault gives null when none of
                            // that type exists.
                            _stiff = m_sectionModel.Stiffeners.FindAll(p => p.StrakeType == StrakeTypes.Longitudinal).OrderByDescending(k => k.StiffenerArea).FirstOrDefault();
                        }
                        else
                        {
                            _stiff = m_sectionModel.Stiffeners.FindAll(p => p.StrakeType == StrakeTypes.Girder || p.StrakeType == StrakeTypes.Stringer).OrderByDescending(k => k.StiffenerArea).FirstOrDefault();
                        }

                        if (_stiff != null)
                        {
                            var result = m_ultimateResidual.OrdStiffElements.FirstOrDefault(x => x.StiffenerID == _stiff.IdGlobal);
                            if (result != null)
                            {
                                // The total pair is used when both its lateral and biaxial values
                                // exceed the plate's matching end height or sigma, and the
                                // critical pair is tried only if the total pair fails. The plate
                                // values here are rounded to whole numbers, while the stiffener
                                // values keep two decimals. If neither pair passes, the X pair
                                // keeps its earlier value.
                                if ((Math.Round(result.UltTotalLateral, 2) > Math.Round(epp.HeightOfEnd1) || Math.Round(result.UltTotalLateral, 2) > Math.Round(epp.GetHighSigma()))
                                    && (Math.Round(result.UltTotalBiaxial, 2) > Math.Round(epp.HeightOfEnd2) || Math.Round(result.UltTotalBiaxial, 2) > Math.Round(epp.GetLowSigma())))
                                {
                                    dblStressX[1] = result.UltTotalLateral;
                                    dblStressX[2] = result.UltTotalBiaxial;
                                }
                                else if ((Math.Round(result.UltCriticalLateral, 2) > Math.Round(epp.HeightOfEnd1) || Math.Round(result.UltCriticalLateral, 2) > Math.Round(epp.GetHighSigma()))
                                    && (Math.Round(result.UltCriticalBiaxial, 2) > Math.Round(epp.HeightOfEnd2) || Math.Round(result.UltCriticalBiaxial, 2) > Math.Round(epp.GetLowSigma())))
                                {
                                    dblStressX[1] = result.UltCriticalLateral;
                                    dblStressX[2] = result.UltCriticalBiaxial;
                                }
                            }
                        }

                        // is it side shell?
                        StiffenerProperty _stiffSideshell = null;
                        // For plating, the Y-side candidate is the other stiffener with the lowest
                        // GlobalGeomStiffeners. For other strakes it is the side-shell stiffener
                        // with the highest value if any exist, falling back to the other stiffener
                        // with the highest value.
                        if (strake.StrakeType == StrakeTypes.Plating)
                        {
                            _stiffSideshell = m_sectionModel.Stiffeners.FindAll(p => p.StrakeType == StrakeTypes.OtherStiffeners).OrderBy(k => k.GlobalGeomStiffeners).FirstOrDefault();
                        }
                        else if (m_sectionModel.Stiffeners.Any(p => p.StrakeType == StrakeTypes.SideShell))
                        {
                            _stiffSideshell = m_sectionModel.Stiffeners.FindAll(p => p.StrakeType == StrakeTypes.SideShell).OrderByDescending(k => k.GlobalGeomStiffeners).FirstOrDefault();
                        }
                        else
                        {
                            _stiffSideshell = m_sectionModel.Stiffeners.FindAll(p => p.StrakeType == StrakeTypes.OtherStiffeners).OrderByDescending(k => k.GlobalGeomStiffeners).FirstOrDefault();
                        }

                        if (_stiffSideshell != null)
                        {
                            var result = m_ultimateResidual.OrdStiffElements.FirstOrDefault(x => x.StiffenerID == _stiffSideshell.IdGlobal);
                            if (result != null)
                            {
                                // This mirrors the X test with the comparisons reversed: a pair is
                                // used only when both values fall below the plate's matching end
                                // height or sigma, trying total before critical.
                                if ((Math.Round(result.UltTotalBiaxial, 2) < Math.Round(epp.HeightOfEnd2) || Math.Round(result.UltTotalBiaxial, 2) < Math.Round(epp.GetLowSigma()))
                                    && (Math.Round(result.UltTotalLateral, 2) < Math.Round(epp.HeightOfEnd1) || Math.Round(result.UltTotalLateral, 2) < Math.Round(epp.GetHighSigma())))
                                {
                                    dblStressY[1] = result.UltTotalLateral;
                                    dblStressY[2] = result.UltTotalBiaxial;
                                }
                                else if ((Math.Round(result.UltCriticalBiaxial, 2) < Math.Round(epp.HeightOfEnd2) || Math.Round(result.UltCriticalBiaxial, 2) < Math.Round(epp.GetLowSigma()))
                                    && (Math.Round(result.UltCriticalLateral, 2) < Math.Round(epp.HeightOfEnd1) || Math.Round(result.UltCriticalLateral, 2) < Math.Round(epp.GetHighSigma())))
                                {
                                    dblStressY[1] = result.UltCriticalLateral;
                                    dblStressY[2] = result.UltCriticalBiaxial;
                                }
                            }
                        }
                    }

                    // ****************************************************
                    // generate
                    // ****************************************************
                    if (dblStressY[1] == 0.0 && dblStressY[2] == 0.0 && dblStressX[1] == 0.0 && dblStressX[2] == 0.0)
                    {
                        // no stresses were found for this plate
                        Sno = StoreHardCornerBilgeGunwale(epp, null, null, false, Sno);
                    }
                    else
                    {
                        // Any nonzero value among the four slots counts as found stresses. With
                        // all four zero, the plate is still stored, but with null arrays and the
                        // false flag, so every plate that reaches this point is stored once.
                        Sno = StoreHardCornerBilgeGunwale(epp, dblStressX, dblStressY, true, Sno);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged as a high-priority error and not rethrown.
                    Logger.Log(ex, EnumCategory.Error, EnumPriority.High);
                }
            }//plates

            // return final serial number
            return Sno;
        }
    }
}
