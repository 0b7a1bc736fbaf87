/*
 * Builds and tidies the hard corner elements that feed the hull girder ultimate strength results.
 * StoreHardCornerBilgeGunwale takes the extension points of a bilge, side or gunwale curve and
 * turns them into up to three three-point elements. It adds them to
 * m_ultimateResidual.HardCornerList and passes back the next panel order number.
 * RemoveDuplicateHardCornerElements later rebuilds that shared list with one element per rounded
 * corner point. It splits any four-entry mesh into two elements, renumbers the panel orders
 * consecutively and logs each kept corner.
 */
using Csrs.Common.CommonEntities.Enumeration;


using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        /// <summary>
        /// Returns j advanced by exactly three, whether or not any element was created, so the
        /// caller's numbering stays in step. For example, j = 5 numbers the elements 5, 6 and 7 and
        /// returns 8.
        /// </summary>
        private int StoreHardCornerBilgeGunwale(Csrs.DataModel.Entities.EPPModel epp, double[] eppHCStartCoordinate, double[] eppHCEndCoordinate, bool isSubCurve, int j)
        {
            Dictionary<string, List<double>> ePoints = null;
            Csrs.DataModel.Entities.Point3D[] points = GetBilgeSideGunwaleCurveExtensionPoints(
                m_IEyeshotKernel,
                epp as Csrs.DataModel.Entities.EPPModel,
                eppHCStartCoordinate,
                eppHCEndCoordinate,
                isSubCurve);

            // Consecutive triples share an end point: i = 0 uses points 0, 1 and 2, i = 1 uses 2,
            // 3 and 4, and i = 2 uses 4, 5 and 6. So the array must hold at least seven entries.
            for (int i = 0; i < 3; i++) //loop to create 3 Hard Corner elements; each with 3 points
            {
                // A fresh dictionary for each element, so each mesh holds exactly one entry.
                ePoints = new Dictionary<string, List<double>>();

                // A triple with any null point yields no element, but its panel order number is
                // still consumed below.
                if (points[i * 2] != null && points[i * 2 + 1] != null && points[i * 2 + 2] != null)
                {
                    #region Create UR

                    Csrs.DataModel.Entities.HardCornerElement he = new Csrs.DataModel.Entities.HardCornerElement();

                    he.Name.Value = epp.Name.Value.ToString() + "-" + i.ToString();
                    // The first point's Y and Z go into EPP0StartY and EPP0EndY. The middle point
                    // goes into EPP1Start_Y/Z, which later serves as the duplicate key. The third
                    // point goes into EPP1StartY and EPP1EndY.
                    he.EPP0StartY.Value = points[i * 2].Y.Value; he.EPP0EndY.Value = points[i * 2].Z.Value;
                    he.EPP1Start_Y.Value = points[i * 2 + 1].Y.Value; he.EPP1Start_Z.Value = points[i * 2 + 1].Z.Value;
                    he.EPP1StartY.Value = points[i * 2 + 2].Y.Value; he.EPP1EndY.Value = points[i * 2 + 2].Z.Value;

                    he.PanelOrder.Value = j.ToString();

                    // The key is ID-Name-Index-i joined by '-'. The value lists Y then Z of the
                    // three points in order, six numbers in all.
                    if (!ePoints.ContainsKey((epp as Csrs.DataModel.Entities.EPPModel).ID.Value.ToString() + "-" + (epp as Csrs.DataModel.Entities.EPPModel).Name.Value.ToString() + "-" + (epp as Csrs.DataModel.Entities.EPPModel).Index.Value.ToString() + "-" + i.ToString()))
                    {
                        ePoints.Add((epp as Csrs.DataModel.Entities.EPPModel).ID.Value.ToString() + "-" + (epp as Csrs.DataModel.Entities.EPPModel).Name.Value.ToString() + "-" + (epp as Csrs.DataModel.Entities.EPPModel).Index.Value.ToString() + "-" + i.ToString(), new List<double> {
                        points[i * 2].Y.Value, points[i * 2].Z.Value
                        , points[i * 2 + 1].Y.Value, points[i * 2 + 1].Z.Value
                        , points[i * 2 + 2].Y.Value, points[i * 2 + 2].Z.Value
                    });
                    }

                    he.HardcornerMesh = ePoints;
                    m_ultimateResidual.HardCornerList.Add(he);
                    #endregion
                }
                j = j + 1;
            }
            return j;
        }

        /// <summary>
        /// Rebuilds HardCornerList so that each hard corner point appears only once.
        /// </summary>
        private void RemoveDuplicateHardCornerElements()
        {
            var temp = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.HardCornerElement>();
            Dictionary<string, Csrs.DataModel.Entities.HardCornerElement> tempHC = new Dictionary<string, Csrs.DataModel.Entities.HardCornerElement>();

            int j = 1;
            // The second OrderByDescending re-sorts the whole sequence by EPP2EndY. Because LINQ
            // ordering is stable, the EPP2StartY order only breaks ties. The first element met for
            // a key is the one kept.
            foreach (var hc in m_ultimateResidual.HardCornerList.OrderByDescending(p => p.EPP2StartY.Value).OrderByDescending(k => k.EPP2EndY.Value))
            {
                try
                {
                    string key = string.Empty;
                    // The middle point's Y and Z are rounded to two decimals, so 3.14159 and 7.2
                    // give the key "3.14/7.2". Elements closer than that rounding collapse into
                    // one.
                    key = Math.Round(hc.EPP1Start_Y.Value, 2) + "/" + Math.Round(hc.EPP1Start_Z.Value, 2);
                    if (!tempHC.ContainsKey(key))
                    {
                        tempHC.Add(key, hc); //remove duplicate Hardcorner 
                        // A four-entry mesh is split into two elements. Entries 0 and 2 form the
                        // first element and entries 1 and 3 the second. Both keep the original
                        // middle point.
                        if (hc.HardcornerMesh.Count == 4)
                        {
                            #region Manage Hardcorner overlap
                            Dictionary<string, List<double>> HCmesh1 = new Dictionary<string, List<double>>();
                            Dictionary<string, List<double>> HCmesh2 = new Dictionary<string, List<double>>();
                            Csrs.DataModel.Entities.HardCornerElement oldHC = new Csrs.DataModel.Entities.HardCornerElement();
                            Csrs.DataModel.Entities.HardCornerElement newHC = new Csrs.DataModel.Entities.HardCornerElement();
                            string[] oldxp1, oldxp2, xp1, xp2 = null;

                            #region HClist for Old Bottom Hardcorner
                            HCmesh1.Add(hc.HardcornerMesh.ElementAt(0).Key, hc.HardcornerMesh.ElementAt(0).Value);// P1
                            HCmesh1.Add(hc.HardcornerMesh.ElementAt(2).Key, hc.HardcornerMesh.ElementAt(2).Value);// P3
                            HCmesh2.Add(hc.HardcornerMesh.ElementAt(1).Key, hc.HardcornerMesh.ElementAt(1).Value);// P2
                            HCmesh2.Add(hc.HardcornerMesh.ElementAt(3).Key, hc.HardcornerMesh.ElementAt(3).Value);// P4
                            #endregion
                            // The second '-'-separated field of each mesh key becomes part of the
                            // new element's name.
                            oldxp1 = hc.HardcornerMesh.ElementAt(0).Key.Split('-');
                            oldxp2 = hc.HardcornerMesh.ElementAt(2).Key.Split('-');
                            // Each mesh value starts with Y then Z. Those two values become the
                            // element's EPP0 or EPP1 end coordinates.
                            oldHC.EPP0StartY.Value = hc.HardcornerMesh.ElementAt(0).Value.ElementAt(0);
                            oldHC.EPP0EndY.Value = hc.HardcornerMesh.ElementAt(0).Value.ElementAt(1);
                            oldHC.EPP1StartY.Value = hc.HardcornerMesh.ElementAt(2).Value.ElementAt(0);
                            oldHC.EPP1EndY.Value = hc.HardcornerMesh.ElementAt(2).Value.ElementAt(1);
                            oldHC.EPP1Start_Y.Value = hc.EPP1Start_Y.Value; oldHC.EPP1Start_Z.Value = hc.EPP1Start_Z.Value;
                            oldHC.Name.Value = oldxp1[1] + "/" + oldxp2[1];
                            oldHC.HardcornerMesh = HCmesh1;
                            oldHC.PanelOrder.Value = j.ToString();

                            // A split element consumes two panel order numbers, j and j + 1.
                            j = j + 1;

                            xp1 = hc.HardcornerMesh.ElementAt(1).Key.Split('-');
                            xp2 = hc.HardcornerMesh.ElementAt(3).Key.Split('-');
                            newHC.EPP0StartY.Value = hc.HardcornerMesh.ElementAt(1).Value.ElementAt(0); newHC.EPP0EndY.Value = hc.HardcornerMesh.ElementAt(1).Value.ElementAt(1);
                            newHC.EPP1StartY.Value = hc.HardcornerMesh.ElementAt(3).Value.ElementAt(0); newHC.EPP1EndY.Value = hc.HardcornerMesh.ElementAt(3).Value.ElementAt(1);
                            newHC.EPP1Start_Y.Value = hc.EPP1Start_Y.Value; newHC.EPP1Start_Z.Value = hc.EPP1Start_Z.Value;
                            newHC.Name.Value = xp1[1] + "/" + xp2[1];
                            newHC.HardcornerMesh = HCmesh2;
                            newHC.PanelOrder.Value = j.ToString();

                            temp.Add(oldHC);
                            temp.Add(newHC);
                            #endregion
                        }
                        else
                        {
                            // An element that is not split keeps its object and only gets the next
                            // panel order number.
                            hc.PanelOrder.Value = j.ToString();
                            temp.Add(hc); //update ID                            
                        }

                        // The log entries describe the original kept element through tempHC[key],
                        // not the split halves.
                        Project.LogNotification(String.Format("Plate 1, End Y: {0}, End Z: {1}",
                                                                       tempHC[key].EPP0StartY.Value,
                                                                       tempHC[key].EPP0EndY.Value),
                                                         EnumCategory.Rule,
                                                         EnumPriority.Low);
                        Project.LogNotification(String.Format("Plate 2, End Y: {0}, End Z: {1}",
                                                                       tempHC[key].EPP1StartY.Value,
                                                                       tempHC[key].EPP1EndY.Value),
                                                         EnumCategory.Rule,
                                                         EnumPriority.Low);
                        Project.LogNotification(String.Format("Plate 3, End Y: {0}, End Z: {1}",
                                                                       tempHC[key].EPP2StartY.Value,
                                                                       tempHC[key].EPP2EndY.Value),
                                                         EnumCategory.Rule,
                                                         EnumPriority.Low);
                        // j++ both prints the ID and advances the counter. After a split this
                        // prints the second half's number, so numbering continues without gaps.
                        Project.LogNotification(String.Format("Hardcorner ID: {0}, Y: {1}, Z: {2}",
                                                                       j++,
                                                                       tempHC[key].EPP1Start_Y.Value,
                                                                       tempHC[key].EPP1Start_Z.Value),
                                                         EnumCategory.Rule,
                                                         EnumPriority.Low);
                        Project.LogNotification("----------------------------------------------", EnumCategory.Rule, EnumPriority.Low);
                    }
                }
                catch (Exception exp)
                {
                    // A failing element is logged and left out of the result. Its key may already
                    // be recorded, and in that case later elements with the same key are also
                    // skipped.
                    Project.LogException(exp, EnumCategory.Exception, EnumPriority.High);
                }
            }
            // Clear empties the old collection object before the field is pointed at the rebuilt
            // one. Any other reference to the old list therefore sees it empty.
            m_ultimateResidual.HardCornerList.Clear();
            m_ultimateResidual.HardCornerList = temp;
        }
    }
}
