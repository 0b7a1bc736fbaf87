/*
 * Answers lookups on the section's geometry and clears its state. It maps between node ids and
 * geometry ids, finds extreme Y and Z values among the start and end points of deck, wing deck and
 * double bottom strakes, and returns node coordinates. It also checks whether geometries touching
 * a node carry longitudinal stiffeners. The stiffener check uses GetValue over NodeConnectionsList
 * and compares the result with the geometries whose own node lists contain the node. Cleanup
 * empties the shared EPP, node-connection and span-region collections, calls
 * InitStrakeNodeConnection(true) and LoadEpp, and removes viewport entities from the third one
 * onward.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;

namespace Csrs.Modeler
{
    /// <summary>
    /// Section Geometry holds nodes, geometries and EPP'S.
    /// </summary>
    internal partial class SectionGeometry:ISerializable
    {
        #region MEMBER VARIABLES

        /// <summary>
        /// With isKey true, returns the list stored under index itself, not a copy, so changes to
        /// the result change the dictionary; a missing key gives a new empty list. With isKey
        /// false, returns every key whose list contains index, so {1:[5,6], 2:[6]} with index 6
        /// gives [1,2]. An empty dictionary gives an empty list.
        /// </summary>
        internal List<int> GetValue(bool isKey,int index, Dictionary<int, List<int>> dictionary)
        {
            int _index = index;
            List<int> value = new List<int>();
            try
            {
                if (dictionary.Count > 0)
                {
                    if (isKey)
                    {
                        if (dictionary.ContainsKey(_index))
                        {
                            value = dictionary[_index];
                        }
                        else
                        {
                            return value;
                        }
                    }
                    else
                    {
                        
                        // This is a reverse lookup: only the keys of the matching entries are
                        // kept, and the lists themselves are discarded.
                        var result = dictionary
                        .Where(x => x.Value.Contains(_index))
                        .ToDictionary(x => x.Key, x => x.Value);
                        value.AddRange( result.Keys);

                    }
                }
            }
            catch (ArgumentNullException) { }
            return value;
        }

        /// <summary>
        /// Returns the highest StartZ or EndZ among strakes whose MemberType is StrakeTypes.Deck,
        /// or 0 when there are none; deck strakes running from Z 10 to 12 and from 12 to 11 give
        /// 12.
        /// </summary>
        private double GetMaxZofDeck(SectionModel _section)
        {
            double hightofdeck = 0;
            var strakeListZVal = _section.StrakeList.FindAll(p => p.MemberType.Value != null && (StrakeTypes)p.MemberType.Value == StrakeTypes.Deck).Select(strkList => strkList.StartZ.Value);
            var oglandZVal = _section.StrakeList.FindAll(p => p.MemberType.Value != null && (StrakeTypes)p.MemberType.Value == StrakeTypes.Deck).Select(strkList => strkList.EndZ.Value);
            // Both projections use the same filter, so they are empty together; the guard returns
            // 0 instead of calling Max on an empty sequence, which would throw.
            if (strakeListZVal != null && strakeListZVal.Count() > 0 && oglandZVal != null && oglandZVal.Count() > 0)
            {
                hightofdeck = strakeListZVal.Union(oglandZVal).OrderByDescending(strakZval => strakZval).Max();
            }
            return hightofdeck;
        }

        /// <summary>
        /// Returns the smallest StartY or EndY over all deck strakes, whatever their Z values; deck
        /// ends at Y 0, 4 and 8 give 0, and no deck strakes give 0.
        /// </summary>
        private double GetYForMaxZofDeck(SectionModel _section)
        {
            double hightofdeck = 0;
            var strakeListYVal = _section.StrakeList.FindAll(p => p.MemberType.Value !=null &&(StrakeTypes)p.MemberType.Value == StrakeTypes.Deck).Select(strkList => strkList.StartY.Value);
            var oglandYVal = _section.StrakeList.FindAll(p => p.MemberType.Value != null && (StrakeTypes)p.MemberType.Value == StrakeTypes.Deck).Select(strkList => strkList.EndY.Value);
            if (strakeListYVal != null && strakeListYVal.Count() > 0 && oglandYVal!=null && oglandYVal.Count()>0)
            {
                hightofdeck = strakeListYVal.Union(oglandYVal).OrderByDescending(strakYval => strakYval).Min();
            }
            return hightofdeck;
        }

        /// <summary>
        /// Sets the out value to the lowest StartZ or EndZ of the DOUBLE_BOTTOM strakes. Returns
        /// true only when such strakes exist and that lowest value is not zero, so a double bottom
        /// whose lowest point lies at Z 0 reports false with 0, the same as having no double
        /// bottom.
        /// </summary>
        private bool GetMinZIfdblbtmBottm(SectionModel _section, out double _hightofdblbtmtank)
        {
            bool isDoubleBottomTank = false;
            _hightofdblbtmtank = 0;
            var strakeListZVal = _section.StrakeList.FindAll(p => p.MemberType.Value != null && (StrakeTypes)p.MemberType.Value == StrakeTypes.DOUBLE_BOTTOM).Select(strkList => strkList.StartZ.Value);
            var oglandZVal = _section.StrakeList.FindAll(p => p.MemberType.Value != null && (StrakeTypes)p.MemberType.Value == StrakeTypes.DOUBLE_BOTTOM).Select(strkList => strkList.EndZ.Value);
            if (strakeListZVal != null && strakeListZVal.Count() > 0 && oglandZVal != null && oglandZVal.Count() > 0)
            {
                _hightofdblbtmtank = strakeListZVal.Union(oglandZVal).OrderByDescending(strakZval => strakZval).Min();
                if (_hightofdblbtmtank != 0)
                {
                    isDoubleBottomTank = true;
                }
            }
            return isDoubleBottomTank;
        }

        /// <summary>
        /// Lowest StartZ or EndZ over the deck strakes, or 0 when there are none; ends at 10, 12
        /// and 11 give 10.
        /// </summary>
        private double GetMinZOfDeck(SectionModel _section)
        {
            double hightofdeck = 0;
            var strakeListZVal = _section.StrakeList.FindAll(p => p.MemberType.Value != null && (StrakeTypes)p.MemberType.Value == StrakeTypes.Deck).Select(strkList => strkList.StartZ.Value);
            var oglandZVal = _section.StrakeList.FindAll(p => p.MemberType.Value != null && (StrakeTypes)p.MemberType.Value == StrakeTypes.Deck).Select(strkList => strkList.EndZ.Value);
            if (strakeListZVal != null && strakeListZVal.Count() > 0 && oglandZVal != null && oglandZVal.Count() > 0)
            {
                hightofdeck = strakeListZVal.Union(oglandZVal).OrderByDescending(strakZval => strakZval).Min();
            }
            return hightofdeck;
        }

        //find maximum Y value of Deck plating
        private double GetMaxYOfDeck(SectionModel _section)
        {
            // Unlike the other deck queries, this one also counts WING_DECK strakes and returns 0
            // for a null section.
            double hightofdeck = 0;
            if (_section != null)
            {
                var strakeListZVal = _section.StrakeList.FindAll(p => p.MemberType.Value != null && ((StrakeTypes)p.MemberType.Value == StrakeTypes.Deck || (StrakeTypes)p.MemberType.Value == StrakeTypes.WING_DECK)).Select(strkList => strkList.StartY.Value);
                var oglandZVal = _section.StrakeList.FindAll(p => p.MemberType.Value != null && ((StrakeTypes)p.MemberType.Value == StrakeTypes.Deck || (StrakeTypes)p.MemberType.Value == StrakeTypes.WING_DECK)).Select(strkList => strkList.EndY.Value);
                if (strakeListZVal != null && strakeListZVal.Count() > 0 && oglandZVal != null && oglandZVal.Count() > 0)
                {
                    hightofdeck = strakeListZVal.Union(oglandZVal).OrderByDescending(strakYval => strakYval).Max();
                }
            }
            return hightofdeck;
        }
        #endregion


        /// <summary>
        /// Method to return a node coordinates (x & z).
        /// </summary>
        /// <param name="id">used search in node dictionary</param>
        /// <returns></returns>
        internal double[] GetCoordByNodeId(int id)
        {
            // An unknown id gives null rather than an exception, so callers must check the result
            // before indexing it.
            if (m_nodeList.ContainsKey(id))
            {
               
                return m_nodeList[id].Position.ToArray();
            }
            return null;
        }

        /// <summary>
        /// When both sources yield the same number of geometries, every geometry listed in
        /// NodeConnectionsList is checked. Otherwise only the listed ones that were not found
        /// through NodeList are checked; listed [3,4,7] with found [3,4] checks only 7.
        /// </summary>
        internal bool CheckStrakeStiffenerPresent(int nodeId)
        {
            bool isStiffPresent = false;
            var geomIds = GetValue(true, nodeId, NodeConnectionsList);
            // A geometry whose NodeList holds the node under several keys appears once per match,
            // so Distinct keeps each geometry id once.
            var _nodegeomIds = (from item in m_geomList
                               from g1 in item.Value.NodeList.Values
                               where g1.Contains(nodeId)
                               select item).Select(a=>a.Key).ToList().Distinct().ToList();
            if (_nodegeomIds.Count() == geomIds.Count)
            {
                isStiffPresent = CheckForStrakeStiffPresent(geomIds);
               
            }
            else
            {
                isStiffPresent = CheckForStrakeStiffPresent(geomIds.Except(_nodegeomIds).ToList());
            }
            return isStiffPresent;
        }

        /// <summary>
        /// Returns true at the first id that is in m_geomList and either has longitudinal
        /// stiffeners or, cast to FrameType, is a key of m_stiffenerSpanRegion. Ids missing from
        /// m_geomList are skipped, and an empty list gives false.
        /// </summary>
        private bool CheckForStrakeStiffPresent(List<int> geomIds)
        {
            bool isLongStiffPresent = false;
            for (int i = 0; i < geomIds.Count(); i++)
            {
                if (m_geomList.ContainsKey(geomIds[i]))
                {
                    if (m_geomList[geomIds[i]].LongStiffList.Count > 0 || m_stiffenerSpanRegion.ContainsKey((FrameType)geomIds[i]))
                    {
                        isLongStiffPresent = true;
                        break;
                    }
                    else
                    {
                        isLongStiffPresent = false;
                    }
                }
                else
                {
                    isLongStiffPresent = false;
                }
            }
            return isLongStiffPresent;
        }

        /// <summary>
        /// True only when the geometry exists and at least one of its NodeList entries contains the
        /// node; an unknown geometry id gives false.
        /// </summary>
        internal bool CheckForValidSpline(int nodeId,int geomId)
        {
            bool IsValidSplineExist = false;
            if (m_geomList.ContainsKey(geomId))
            {
                if (m_geomList[geomId].NodeList.Where(item => item.Value.Contains(nodeId)).Count() > 0)
                {
                    IsValidSplineExist = true;
                }
                else
                {
                    IsValidSplineExist = false;
                }
            }
            return IsValidSplineExist;
        }


        /// <summary>
        /// Clears the section Model Data and Geometry Data while deleting all the geometry from Interactive Geometry
        /// </summary>
        private void ClearSectionModelDataOnAllGeometryDelete()
        {
            // The collections are cleared in place rather than replaced, so every other reference
            // to the same instances also sees them empty; null collections are skipped.
            if (m_eppList != null)
            {
                m_eppList.Clear();
            }
            if (m_eppPositionList != null)
            {
                m_eppPositionList.Clear();
            }
            if (m_globaleppPositionList != null)
            {
                m_globaleppPositionList.Clear();
            }
            if (m_gloablStrakeNodeList != null)
            {
                m_gloablStrakeNodeList.Clear();
            }
            InitStrakeNodeConnection(true);

            if (m_stiffenerSpanRegion != null)
            {
                m_stiffenerSpanRegion.Clear();
            }
            if (NodeConnectionsList != null)
            {
                NodeConnectionsList.Clear();
            }
            // LoadEpp runs only after every list above has been emptied and the strake node
            // connections have been reinitialised.
            LoadEpp();
        }

        private void RemoveAllEyeShotEntities()
        {

            int indexToStart = 2;//Need to consider Line2d and Line Curve flange coupler in entity 0 and 1
            // Everything from index 2 onward is removed; for example, 10 entities gives a count of
            // 8, and with exactly two entities the count is 0 and nothing is removed.
            int count = m_viewPort.Entities.Count() - indexToStart;
            m_viewPort.Entities.RemoveRange(indexToStart, count);
        }

        private void RemoveNodes()
        {
            // Each node is removed from the viewport's entities before the dictionary is cleared,
            // because clearing first would lose the references needed to remove them.
            foreach (var item in m_nodeList.Values)
            {
                m_viewPort.Entities.Remove(item);
            }
            m_nodeList.Clear();
        }
    }
}
