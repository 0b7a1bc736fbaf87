/*
 * Answers geometric questions about one hull section by loading its SectionModel through
 * GetSection, filtering the section's StrakeList by MemberType and reducing the matches to a
 * single Y coordinate, a flag or a list of ids. Each method stands alone, and none keeps state
 * between calls. When the section is missing or no strake matches, a method falls back to 0.0,
 * false or an empty list. Coordinate units differ between methods: some compare or return Y values
 * divided by 1000, while others return the raw StartY/EndY values.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using System.Data.Entity;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;



namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Get the extememe Y Coordinate value(MAX) of the main deck level by SectionId
        /// </summary>
        /// <param name="sectionId">int</param>
        /// <returns>double</returns>
        double IDataQueryAPI.GetExtremePositiveYCoordinateBySectionId(int sectionId)
        {
            // This starting array is always replaced by the GetConnectedCorrd result before it is
            // read, so only the value that call returns matters.
            double[] y_coords = new double[2];
            double result = 0.0;

            // The three lists stay null until the filters below run; the branch conditions check
            // for null as well as for emptiness.
            List<StrakeModel> columnDeckList = null;
            List<StrakeModel> columnInnerCondList = null;
            List<StrakeModel> columnInnerBhdList = null;
            SectionModel sectionModel = GetSection(sectionId);

            if (sectionModel != null)
            {
                if (sectionModel.StrakeList != null && sectionModel.StrakeList.Count > 0)
                {
                    try
                    {
                        columnDeckList = sectionModel.StrakeList.FindAll(p =>
                                         p.MemberType == StrakeTypes.OPEN_DECK);
                        columnInnerCondList = sectionModel.StrakeList.FindAll(p =>
                                               p.MemberType == StrakeTypes.INNER_CON_TANK);
                        columnInnerBhdList = sectionModel.StrakeList.FindAll(p =>
                                              p.MemberType == StrakeTypes.INNER_BHD);
                    }
                    catch (ArgumentNullException)
                    {
                    }
                    
                    // The inner bulkhead pairing takes priority. When any INNER_BHD strake exists,
                    // the open deck strakes are ignored and the second branch pairs the inner tank
                    // strakes with the bulkheads instead.
                    if ((columnInnerBhdList == null || columnInnerBhdList.Count == 0) && columnInnerCondList != null &&
                       columnInnerCondList.Count > 0 && columnDeckList != null &&
                       columnDeckList.Count > 0)
                    {
                        y_coords = GetConnectedCorrd(
                                    columnInnerCondList, columnDeckList);
                        if (y_coords != null && y_coords.Count() > 0)
                        {
                            // Only the first element of the connected coordinates is used as the
                            // extreme Y. An empty or null result leaves the method returning 0.0.
                            result = y_coords[0];
                        }
                    }
                    else if (columnInnerCondList != null && columnInnerCondList.Count > 0 &&
                        columnInnerBhdList != null && columnInnerBhdList.Count > 0)
                    {
                        y_coords = GetConnectedCorrd(columnInnerCondList
                            , columnInnerBhdList);
                        if (y_coords != null && y_coords.Count() > 0)
                        {
                            result = y_coords[0];
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// To check if the spaceID and strakeId falls on the stiffenerside or non-stiffenerside
        /// </summary>
        /// <param name="sectionId">int</param>
        /// <param name="spaceID">int</param>
        /// <param name="strakeId">int</param>
        /// <returns>bool</returns>
        bool IDataQueryAPI.IsStiffenerSide(int sectionId, int spaceID, int strakeId)
        {
            bool isStiffenerSide = false;
            SectionModel sectionModel = GetSection(sectionId);
            // The && chain is ordered so that the indexer lookup by spaceID runs only after
            // ContainsKey has confirmed the key. StiffenerSideTanks is evaluated again for each
            // test and again inside the loop.
            if (sectionModel != null &&
                StiffenerSideTanks(sectionModel) != null &&
                StiffenerSideTanks(sectionModel).Keys.Count() > 0 &&
                StiffenerSideTanks(sectionModel).ContainsKey(spaceID) &&
                StiffenerSideTanks(sectionModel)[spaceID].Count() > 0)
            {
                // The strake lies on the stiffener side if any compartment that contains it is
                // listed for this space. The loop stops at the first match.
                List<int> getTanksofStrakes = GetCompartmentsByStrakeId(sectionId, strakeId);
                foreach (int item in getTanksofStrakes)
                {
                    if (StiffenerSideTanks(sectionModel)[spaceID].Contains(item))
                    {
                        isStiffenerSide = true;
                        break;
                    }
                }
            }
            return isStiffenerSide;
        }

        /// <summary>
        ///  Get Strake Id's By sectionId
        /// </summary>
        /// <param name="sectionId">int</param>
        /// <returns>List<int></returns>
        List<int> IDataQueryAPI.GetStrakeIdBySectionId(int sectionId)
        {
            List<int> strakeIds = new List<int>();
            SectionModel sectionModel = GetSection(sectionId);
            if (sectionModel != null && sectionModel.StrakeList != null && sectionModel.StrakeList.Count > 0)
            {
                try
                {
                    // Ids come back in the same order as StrakeList, one per strake, including any
                    // duplicates.
                    strakeIds = sectionModel.StrakeList.Select(item => item.StrakeID.Value).ToList();
                }
                catch (ArgumentNullException)
                {
                    strakeIds = new List<int>();
                }
                
            }
            return strakeIds;
        }

        /// <summary>
        /// Get the YOfFirstOutboardGirder value (min) of the main deck level by SectionId
        /// </summary>
        /// <param name="sectionId">int</param>
        ///<param name="lbhDistance">double</param>
        /// <returns>double</returns>
        double IDataQueryAPI.GetYOfFirstOutboardGirder(int sectionId, double lbhDistance)
        {
            double result = 0.0;
            List<StrakeModel> outBdGirdList = new List<StrakeModel>();
            SectionModel sectionModel = GetSection(sectionId);
            if (sectionModel != null && sectionModel.StrakeList.Count > 0)
            {
                // Normal and heavy deck girders are both candidates. The Select keeps them as a
                // lazily enumerated view over the FindAll result.
                IEnumerable<StrakeModel> deckGirdersList = sectionModel.StrakeList.FindAll
                    (p => p.MemberType == StrakeTypes.DECK_GIRDER || p.MemberType == StrakeTypes.DECK_GIRDER_HEAVY).
                    Select(strakelist => strakelist);

                List<StrakeModel> getDeck = sectionModel.StrakeList.FindAll(p =>
                    p.MemberType.Value == StrakeTypes.OPEN_DECK);
                
                List<double> points = new List<double>();
                // Both end points of every open deck strake are collected, so points.Min() below
                // is the smallest deck Y from either the start or the end of any deck strake.
                foreach (var item in getDeck)
                {
                    points.Add(item.StartY.Value);
                    points.Add(item.EndY.Value);
                }

                if (deckGirdersList != null && deckGirdersList.Count() > 0 && points.Count > 0)
                {
                    // A girder is kept when its StartY lies at least lbhDistance away from the
                    // smallest deck Y, after dividing by 1000. For example, with deck Ys {2000,
                    // 30000} and a girder StartY of 5500, the distance is 3.5, so the girder
                    // passes for an lbhDistance of 3.0.
                    outBdGirdList = deckGirdersList.Where(strakeModel =>
                    {
                        bool chkResult = false;
                        double distance = Math.Abs(strakeModel.StartY.Value - points.Min()) / 1000;

                        chkResult = distance >= lbhDistance;
                        return chkResult;
                    }).ToList();
                }
                
                // ToList has already materialised the filtered girders, so clearing and reusing
                // points here cannot change which girders were selected.
                if (outBdGirdList.Count > 0)
                {
                    points.Clear();
                    foreach (var item in outBdGirdList)
                    {
                        points.Add(item.StartY.Value);
                        points.Add(item.EndY.Value);
                    }
                    // The smallest start or end Y among the kept girders is returned in raw units,
                    // not divided by 1000.
                    return points.Min();
                }
            }
            return result;
        }

        /// <summary>
        /// Get the Y Of First Inward Girder value (min) of the main deck level by SectionId
        /// </summary>
        /// <param name="sectionId">int</param>
        ///<param name="lbhDistance">double</param> 
        /// <returns>double</returns>
        double IDataQueryAPI.GetYOfFirstInwardGirder(int sectionId, double lbhDistance)
        {
            double result = 0.0;
            List<StrakeModel> inWarGirdList = new List<StrakeModel>();
            SectionModel sectionModel = GetSection(sectionId);
            if (sectionModel != null && sectionModel.StrakeList.Count > 0)
            {
                IEnumerable<StrakeModel> deckGirdersList = sectionModel.StrakeList.FindAll
                    (p => p.MemberType == StrakeTypes.DECK_GIRDER || p.MemberType == StrakeTypes.DECK_GIRDER_HEAVY).
                    Select(strakelist => strakelist);

                List<StrakeModel> getDeck = sectionModel.StrakeList.FindAll(p =>
                    p.MemberType.Value == StrakeTypes.OPEN_DECK);

                List<double> points = new List<double>();
                foreach (var item in getDeck)
                {
                    points.Add(item.StartY.Value);
                    points.Add(item.EndY.Value);
                }

                if (deckGirdersList != null && deckGirdersList.Count() > 0 && points.Count > 0)
                {
                    // The filter is the same as the one used for the outboard girder: girders
                    // whose StartY is at least lbhDistance (after dividing by 1000) from the
                    // minimum open deck Y.
                    inWarGirdList = deckGirdersList.Where(strakeModel =>
                    {
                        bool chkResult = false;
                        double distance = Math.Abs(strakeModel.StartY.Value - points.Min()) / 1000;

                        chkResult = distance >= lbhDistance;
                        return chkResult;
                    }).ToList();
                }
                
                if (inWarGirdList.Count > 0)
                {
                    points.Clear();
                    foreach (var item in inWarGirdList)
                    {
                        points.Add(item.StartY.Value);
                        points.Add(item.EndY.Value);
                    }
                    // Returns the largest start or end Y among the kept girders, where the
                    // outboard variant returns the smallest.
                    return points.Max();
                }
            }
            return result;
        }

        /// <summary>
        /// To get the nearest bulkhead Y of a particular section based on bulkhead
        /// Top Face and bulkhead Bottom Face
        /// </summary>
        /// <param name="_sectionid">int</param>
        /// <returns>double</returns>
        double IDataQueryAPI.GetNearestBulkheadY(int _sectionid)
        {
            double calValue = 0.0;
            SectionModel sectionModel = GetSection(_sectionid);
            List<StrakeModel> columnLongiBhdList = new List<StrakeModel>();
            if (sectionModel != null && sectionModel.StrakeList != null && sectionModel.StrakeList.Count > 0)
            {
                // Transverse and longitudinal bulkheads are treated alike here.
                columnLongiBhdList = sectionModel.StrakeList.FindAll(p =>
                                                            p.MemberType == StrakeTypes.TransverseBulkhead ||
                                                            p.MemberType == StrakeTypes.LongitudinalBulkhead);
                if (columnLongiBhdList.Count > 0)
                {
                    IEnumerable<double> tpFaceYvalues = columnLongiBhdList.Select(strkList => strkList.StartY.Value);
                    IEnumerable<double> btFaceyValues = columnLongiBhdList.Select(strkList => strkList.EndY.Value);

                    if (tpFaceYvalues != null && btFaceyValues != null &&
                        tpFaceYvalues.Count() > 0 && btFaceyValues.Count() > 0)
                    {
                        // The result is the largest start or end Y of any bulkhead. Union only
                        // removes duplicates, and the descending order does not change what Max
                        // returns. For example, starts {1000, 4000} and ends {3000, 4000} give
                        // 4000.
                        calValue = tpFaceYvalues.Union(btFaceyValues).OrderByDescending(strakYval =>
                        { return strakYval; }).Max();
                    }
                }
            }
            return calValue;
        }

        /// <summary>
        /// To get the Nearest bulkhead Y related to the extreme position points
        /// from the Sloshing Protective Panel
        /// </summary>
        /// <param name="_sectionid">int</param>
        /// <param name="eppY">double</param>
        /// <returns>double</returns>
        double IDataQueryAPI.GetNearestBulkheadYForSloshing(int _sectionid, double eppY)
        {
            double result = 0.0;
            SectionModel sectionModel = GetSection(_sectionid);
            List<StrakeModel> deckGdrList = new List<StrakeModel>();
            List<StrakeModel> stiffGroupList = new List<StrakeModel>();
            List<StrakeModel> stiffenerPanelList = new List<StrakeModel>();

            if (sectionModel != null && sectionModel.StrakeList != null && sectionModel.StrakeList.Count > 0)
            {
                List<StrakeModel> columnDeckList = sectionModel.StrakeList.FindAll(p =>
                                                                       p.MemberType == StrakeTypes.OPEN_DECK);
                // Horizontal stringers are included along with both kinds of bulkhead as reference
                // members.
                deckGdrList = sectionModel.StrakeList.FindAll(p =>
                                                     p.MemberType == StrakeTypes.TransverseBulkhead ||
                                                     p.MemberType == StrakeTypes.LongitudinalBulkhead ||
                                                     p.MemberType == StrakeTypes.HORIZONTAL_STRINGER);

                stiffenerPanelList = sectionModel.StrakeList.FindAll(p =>
                                     p.MemberType == StrakeTypes.STIFFENER_PANEL);

                if (stiffenerPanelList.Count > 0 && deckGdrList.Count > 0)
                {
                    Dictionary<double, List<StrakeModel>> stiffGroups = new Dictionary<double, List<StrakeModel>>();
                    // Reference members are grouped by their exact StartY value. Strakes sharing a
                    // StartY fall into one group, in their StrakeList order.
                    deckGdrList.ForEach(item =>
                    {
                        double key = item.StartY.Value;
                        if (!stiffGroups.ContainsKey(key))
                        {
                            stiffGroups.Add(key, new List<StrakeModel>());
                        }
                        stiffGroups[key].Add(item);
                    });

                    foreach (KeyValuePair<double, List<StrakeModel>> group in stiffGroups)
                    {
                        // Only the last strake in each StartY group represents that group.
                        stiffGroupList.Add(group.Value.LastOrDefault());
                    }
                    // The last stiffener panel in StrakeList is added as one more candidate, so
                    // the panel's own ends can be the nearest value.
                    stiffGroupList.Add(stiffenerPanelList.LastOrDefault());

                    if (stiffGroupList.Count > 0)
                    {
                        List<double> tpbtPoints = new List<double>();
                        double stiffeBDH = 0.0;
                        foreach (StrakeModel longiBdh in stiffGroupList)
                        {
                            // Y values are divided by 1000 here, so eppY must be in the same
                            // scaled units. The returned value stays scaled as well, unlike
                            // GetNearestBulkheadY.
                            tpbtPoints.Add(longiBdh.StartY.Value / 1000);
                            tpbtPoints.Add(longiBdh.EndY.Value / 1000);
                        }
                        // Picks the end point closest to eppY. For eppY 12.0 and points {10.5,
                        // 14.0, 12.4}, the distances are 1.5, 2.0 and 0.4, so 12.4 is returned.
                        // OrderBy is stable, so on a tie the point added first wins.
                        stiffeBDH = tpbtPoints.OrderBy(yCoord =>
                        { return Math.Abs(yCoord - eppY); }).FirstOrDefault();
                        return stiffeBDH;
                    }
                }
            }
            return result;
        }
    }
}
