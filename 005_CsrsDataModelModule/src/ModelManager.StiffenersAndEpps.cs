/*
 * Reworks stiffener and EPP entries held in the in-memory lists of a section model, which is
 * fetched by section id. UpdateStiffeners matches a list of positions one-to-one against a group's
 * stiffeners, in order. It moves existing stiffeners, appends new ones and drops any surplus. The
 * remaining methods read start points, delete groups or their stiffeners, derive each stiffener's
 * LCP, and rebuild the section's EPP list from a map of codes. All of them change the section
 * model's StiffenersList, StiffenerGroupList and EppList in place.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// A helper class that contain all create,save,update,delete and select model data operation methods to access variouts SQLite tables.
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// The i-th position updates the i-th stiffener of the group, and positions past the
        /// group's size create new stiffeners. Each pos is read with Z at pos[1] and Y at pos[2].
        /// The resulting stiffener IDs are appended to stiffID in position order, and stiffID is
        /// not cleared first. The group is assumed to exist, because stiffGrp is dereferenced
        /// without a null check.
        /// </summary>
        public static void UpdateStiffeners(int secId, int geomID, int stiffGroupId, List<Double[]> posList, ref List<int> stiffID)

        {
            SectionModel secModel = GetSectionModel(secId);

            GeometryModel geomModel = ModelManager.GetGeometryModel(secId, geomID);



            StiffenerModel stiffGrp = GetStiffenerModel(secId, geomID, stiffGroupId);
            List<StiffenerProperty> stiffenerProps = ModelManager.GetStiffenersListInStiffGroup(secId, geomID, stiffGroupId);

            StiffenerProperty stiffener = null;
            String strid = string.Empty;

            List<Double[]> listExistingPos = new List<Double[]>();


            int i = 0;
            foreach (Double[] pos in posList)
            {
                stiffener = IsExistingNodeInGlobalList(secId, pos[0], pos[1], pos[2]);
                if (stiffener != null)
                {
                    listExistingPos.Add(pos);
                }                

                // The display ID is the group's order value as text followed by the 1-based
                // position, so the third position gets the order text plus "3".
                if (stiffGrp.StiffenerOrder != null && stiffGrp.StiffenerOrder == EnumIDOrder.alphaNumeric)
                {
                    strid = stiffGrp.StiffenerOrder + (i + 1).ToString();
                }
                else
                {
                    strid = (stiffGrp.StiffenerOrder).ToString() + (i + 1).ToString();
                }


                // Existing stiffeners keep their StiffenerID, so callers holding those IDs stay
                // valid. Only position, angle and display ID are rewritten.
                if (i < (stiffenerProps.Count))
                {
                    stiffenerProps[i].StiffenerZ.Value = Convert.ToDouble(pos[1]);
                    stiffenerProps[i].StiffenerY.Value = Convert.ToDouble(pos[2]);
                    // An angle only follows the group's web direction when its input type is PLC:
                    // Forward gives 90, Backward gives 0 and Reverse gives 180. Any other
                    // direction leaves the angle unchanged.
                    if (stiffenerProps[i].Angle.InputType == EnumInputType.PLC)
                    {
                        if (stiffGrp.StiffenerWebDir.Value == EnumWebDirection.Forward)
                        {
                            stiffenerProps[i].Angle.Value = 90;
                        }
                        else if (stiffGrp.StiffenerWebDir.Value == EnumWebDirection.Backward)
                        {
                            stiffenerProps[i].Angle.Value = 0;
                        }
                        else if (stiffGrp.StiffenerWebDir.Value == EnumWebDirection.Reverse)
                        {
                            stiffenerProps[i].Angle.Value = 180;
                        }
                        stiffenerProps[i].Angle.InputType = EnumInputType.PLC;
                    }
                    stiffenerProps[i].StiffDisplayID.Value = strid;
                    stiffID.Add(stiffenerProps[i].StiffenerID.Value);
                }
                else
                {
                    StiffenerProperty newStiff = new StiffenerProperty();
                    newStiff.Parent = secModel;
                    newStiff.SetDefaultValues(strid, pos[1], pos[2]);

                    // A new ID is one more than the largest ID in the whole section, not just in
                    // this group. With section IDs {2, 7} the new stiffener gets 8, and with an
                    // empty list it gets 1.
                    newStiff.StiffenerID.Value = secModel.StiffenersList.Count > 0 ?
                        secModel.StiffenersList.Max(p => p.StiffenerID.Value) + 1 : secModel.StiffenersList.Count + 1;
                    // The new stiffener is also added to the local group list, so the surplus
                    // check after the loop counts it. With more positions than stiffeners, nothing
                    // is removed.
                    stiffenerProps.Add(newStiff);

                    newStiff.StiffGroupID.Value = stiffGroupId;
                    newStiff.GeometryID.Value = geomID;

                    if (newStiff.Angle.InputType == EnumInputType.PLC)
                    {
                        if (stiffGrp.StiffenerWebDir.Value == EnumWebDirection.Forward)
                        {
                            newStiff.Angle.Value = 90;
                        }
                        else if (stiffGrp.StiffenerWebDir.Value == EnumWebDirection.Backward)
                        {
                            newStiff.Angle.Value = 0;
                        }
                        else if (stiffGrp.StiffenerWebDir.Value == EnumWebDirection.Reverse)
                        {
                            newStiff.Angle.Value = 180;
                        }
                        newStiff.Angle.InputType = EnumInputType.PLC;
                    }
                                        
                    secModel.StiffenersList.AddUniqueItem(newStiff);
                    stiffID.Add(newStiff.StiffenerID.Value);
                }
                i++;
            }


            //removing remaining stiff
            if (posList.Count < stiffenerProps.Count)
            {
                // j is never incremented. Each pass removes the element at index posList.Count,
                // which shrinks stiffenerProps until its count equals posList.Count. With 5
                // stiffeners and 3 positions, index 3 is removed twice.
                for (int j = posList.Count; j < stiffenerProps.Count; )
                {
                    secModel.StiffenersList.Remove(stiffenerProps[j]);
                    stiffenerProps.Remove(stiffenerProps[j]);
                }
            }

        }

        public static void DeleteAllStiffeners(int secId, int geomID)
        {
        }

        /// <summary>
        /// Boundary and Node give the same result, because Boundary re-enters with Node. Any other
        /// offset returns null unless the group is non-null and marked as created.
        /// </summary>
        public static Double[] GetStiffenerStartPoint(int secID, int geomId, StiffenerModel _stiffGrp, EnumOffset enumL = EnumOffset.Boundary)
        {
            StiffenerPropertyGroupGeometryFilter condE = new StiffenerPropertyGroupGeometryFilter();
            condE.geomId = geomId;

            // If the created group has no stiffeners in the section, the zero-filled array is
            // returned as (0, 0, 0).
            double[] min_Pt = new Double[3];
            GeometryModel gemModel = ModelManager.GetGeometryModel(secID, condE.geomId);
            SectionModel SecModel = ModelManager.GetSectionModel(secID);

            if (enumL == EnumOffset.Boundary)
            {
                min_Pt = ModelManager.GetStiffenerStartPoint(secID, geomId, _stiffGrp, EnumOffset.Node);
            }
            else if (_stiffGrp != null && _stiffGrp.IsStiffenerCreated.Value)
            {
                condE.stiffGroupId = _stiffGrp.StiffenerGroupID;

                // The start point comes from the last matching stiffener in section-list order,
                // with X fixed at 0, Z from StiffenerZ and Y from StiffenerY.
                bool exists = SecModel.StiffenersList.FindAll(condE.MatchesPropertyGroup).Count > 0;
                if (exists)
                {
                    min_Pt[0] = 0;
                    min_Pt[1] = SecModel.StiffenersList.FindAll(condE.MatchesPropertyGroupGeometry)
                      .Last<StiffenerProperty>()
                      .StiffenerZ.Value;
                    min_Pt[2] = (double)SecModel.StiffenersList.FindAll(condE.MatchesPropertyGeometryGroup)
                     .Last<StiffenerProperty>()
                     .StiffenerY.Value;
                }
            }
            else
            {
                min_Pt = null;
            }
            return min_Pt;
        }

        /// <summary>
        /// Returns false when no group matches stiffGroupID within the geometry, or when any
        /// exception is thrown. Stiffeners are removed from the section before the group itself.
        /// </summary>
        public static bool DeleteStiffenerGroup(int secId, int geomID, int stiffGroupID)
        {
            StiffenerGroupDeleteContext condDSG = new StiffenerGroupDeleteContext();
            condDSG.stiffGroupID = stiffGroupID;

            try
            {
                SectionModel secModel = GetSectionModel(secId);

                List<StiffenerModel> stiffGroups = ModelManager.GetStiffenerGroupList(secId, geomID);
                StiffenerModel stiffGroup = stiffGroups.FirstOrDefault(condDSG.MatchesModelGroup);



                if (stiffGroup == null)
                    return false;

                //load stiffeners in the group
                List<StiffenerProperty> StifferList = secModel.StiffenersList.Where(condDSG.MatchesPropertyGroupOnly).ToList();

                // Clear current stiffener group and stiffeners belongs to group in Section object.
                secModel.StiffenersList.RemoveAll(condDSG.MatchesPropertyGroupCheck);
                // Removing the group entry after its stiffeners means a matched group is never
                // left in the list without having had its stiffeners cleared.
                secModel.StiffenerGroupList.Remove(stiffGroup);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }      

        /// <summary>
        /// Indexing list[0] needs the group to hold at least one stiffener. Each matching stiffener
        /// is then removed from the section's list one by one.
        /// </summary>
        public static void RemoveStifferePropertyfromSectionModel(int secId, int geomId, int stiffGrpID)
        {

            SectionModel secModel = GetSectionModel(secId);

            List<StiffenerProperty> list = ModelManager.GetStiffenersListInStiffGroup(secId, geomId, stiffGrpID);

            int masterGeomIdIndex = secModel.StiffenersList.IndexOf(list[0]);

            foreach (var item in list)
            {
                secModel.StiffenersList.Remove(item);
            }
        }

        /// <summary>
        /// Recomputes every stiffener's LCP from its current StiffenerZ and StiffenerY, so it
        /// reflects positions as they are at call time. A null section does nothing.
        /// </summary>
        public static void SetLCPForStiffener(int sectionId)
        {
            SectionModel secModel = GetSectionModel(sectionId);
            if (secModel != null)
            {
                foreach (StiffenerProperty stiff in secModel.StiffenersList)
                {
                    Point3D point1 = new Point3D();
                    double x1a = 0;
                    double yb1 = 0;
                    double stiffWeb = 0;
                    double thickness = 0;
                    x1a = GetZfromLocation(secModel.SectionID.Value, stiff.StiffenerID.Value);
                    GetEdgeProperties(secModel.SectionID.Value, out thickness, stiff.StiffenerID.Value);
                    // The LCP Z sits half the plate thickness above the location Z. For example, a
                    // location of 0.5 and a thickness of 0.02 give 0.51.
                    stiffWeb = thickness / 2;
                    yb1 = x1a + stiffWeb;
                    point1.Z.Value = yb1;
                    // The stored Z and Y are divided by 1000 into the LCP's X and Y, so a
                    // StiffenerZ of 1500 becomes an X of 1.5.
                    point1.X.Value = stiff.StiffenerZ.Value / 1000;
                    point1.Y.Value = stiff.StiffenerY.Value / 1000;
                    stiff.Lcp = point1;
                    if (stiff.Lcp == null)
                    {
                        stiff.Lcp = new Point3D();
                    }
                }
            }

        }


        /// <summary>
        /// True when the geometry has at least one EPP.
        /// </summary>
        public static bool IsEPPDefinedForGeometry(int secID, int geomID)
        {
            return ModelManager.GetEPPList(secID, geomID).Count() > 0;
        }

        /// <summary>
        /// The section's whole EPP list is rebuilt for each call. A null map leaves that list
        /// empty. Each key becomes a top-level EPP whose RefGeomID is the key, and a true value
        /// adds two sub-EPPs under it.
        /// </summary>
        public static void CreateEPPs(int secID, int geomID, Dictionary<int, bool> listEpp)
        {
            SectionModel secModel = GetSectionModel(secID);
            secModel.EppList.Clear();


            if (listEpp == null)
                return;

            // Seeding eppIDs with every key keeps sub-EPP IDs from reusing a key that appears
            // later in the loop.
            List<int> eppIDs = new List<int>(listEpp.Keys);

            foreach (int eppCode in listEpp.Keys)
            {
                EPPModel newEPPModel = new EPPModel();
                newEPPModel.RefGeomID.Value = eppCode;
                newEPPModel.TransverseCode = EnumInputType.MinMax;
                newEPPModel.Lcp = new Point3D();
                newEPPModel.Dim = string.Empty;

                secModel.EppList.AddUniqueItem(newEPPModel);

                if (listEpp[eppCode]) //Define individual
                {
                    // Each sub-EPP takes the current maximum ID plus one and adds it to eppIDs.
                    // With keys {1, 2} and key 1 set to true, the subs get IDs 3 and 4, and a true
                    // key 2 would then give 5 and 6.
                    for (int i = 1; i < 3; i++)
                    {
                        EPPModel newEPPModelSub = new EPPModel();
                        newEPPModelSub.RefGeomID.Value = (eppIDs.Max() + 1);
                        newEPPModelSub.TransverseCode = EnumInputType.MinMax;
                        eppIDs.Add(newEPPModelSub.RefGeomID.Value);
                        newEPPModelSub.Applicable = true;
                        newEPPModelSub.Lcp = new Point3D();
                        // A sub-EPP's Dim holds its parent's RefGeomID as text, which links it to
                        // the top-level EPP. Top-level EPPs keep an empty Dim.
                        newEPPModelSub.Dim = newEPPModel.RefGeomID.Value.ToString();
                        newEPPModelSub.CalcInputCode = EnumInputType.MinMax;
                        newEPPModelSub.PlatingType = StiffenerPlatingTypes.Plating;
                        secModel.EppList.AddUniqueItem(newEPPModelSub);
                    }
                    newEPPModel.Applicable = true;
                    newEPPModel.PlatingType = StiffenerPlatingTypes.Plating;
                }
            }
        }
    }
}
