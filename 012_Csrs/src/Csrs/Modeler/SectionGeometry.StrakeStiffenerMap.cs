/*
 * Links longitudinal stiffeners to the strakes they touch, and assigns codes to points along a
 * strake. SetStrakeStiffenerMap first removes a stiffener's id from every list in
 * NodeConnectionsList. It then records the id under the matching strake id.
 * GetStiffenersListForStrake reads NodeConnectionsList, LongStrakeList, strakePointDictionary and
 * m_geomList. From these it returns the strake's intermediate points with code 0 and its end point
 * with an end code. Positions read before stiffeners are mapped see fewer connections in the
 * full-chip test.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Documents;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        #region Methods

        /// <summary>
        /// Determines the stiffener end positions for the specified strake.
        /// </summary>
        /// <param name="strake">The strake to check.</param>
        /// <param name="_isangle">if set to <c>true [_isangle]</c>.</param>
        /// <param name="geomID">The geometry id.</param>
        /// <param name="isLcb">if set to <c>true [is LCB]</c>.</param>
        /// <returns>
        /// The positions keyed by point.
        /// </returns>
        internal Dictionary<Point3D, int> GetStiffenersListForStrake(LongStrake strake, int geomID, bool _isangle, bool isLcb)
        {
            ModelGeometry _geom;
            List<int> _stiffnerId;
            Point3D _node;
            Point3D _end;
            double _st, _ed;
            var posList = new Dictionary<Point3D, int>();
            Point3D start = strake.StartPoint;
            _end = strake.EndPoint;
            bool isFullChip = false;
            // Null when the section model has no strake with this id; the strake is then never
            // vertical and its intermediate points are not added.
            StrakeModel strakemodel = this.m_sectionDataModel.StrakeList.Where(str => str.StrakeID.Value == strake.StrakeId).FirstOrDefault();
            bool _isVerticalStake = false;
            // LCB, stem and both Z-coaming types count as vertical, which turns end codes 1 and 2
            // into 11 and 12 below.
            if (strakemodel != null && (strakemodel.MemberType.Value == StrakeTypes.LCB
            || strakemodel.MemberType.Value == StrakeTypes.Stem
            || strakemodel.MemberType.Value == StrakeTypes.ZCoamingWeld
            || strakemodel.MemberType.Value == StrakeTypes.ZCoamingCenterline))
            {
                _isVerticalStake = true;
            }
            if (this.NodeConnectionsList.ContainsKey(strake.StrakeId))
            {
                _stiffnerId = this.NodeConnectionsList[(int)strake.StrakeId].ToList();
            }
            else
            {
                _stiffnerId = new List<int>();
            }
            posList = new Dictionary<Point3D, int>();
            // The geometry the strake lies on; parameters along it order the collected points
            // below.
            _geom = m_geomList[geomID];
            _geom.ClosestPointTo(start, out _st);
            _geom.ClosestPointTo(_end, out _ed);
            _node = null;
            // Both queries collect every strake held by geometries other than geomID.
            var addingStrake = this.LongStrakeList.Where(strakes => strakes.Key != geomID)
                .SelectMany(strakes => strakes.Value, (strakes, strke) => new { strakes, strke })
                .Where(a => a.strakes.Value != null).Select(a => a.strke).ToList();

            var deleatingStrake = this.LongStrakeList.Where(strakes => strakes.Key != geomID)
                .SelectMany(strakes => strakes.Value, (strakes, strke) => new { strakes, strke })
                .Where(a => a.strakes.Value != null).Select(a => a.strke).ToList();

            // The two queries have the same content, so this test passes whenever any other
            // geometry holds a strake. Otherwise isFullChip is set when a stiffener on this
            // geometry lists geomID among its connections. It is also set when the node whose
            // sides contain geomID has a connection list that holds geomID and has at least two
            // entries.
            if ((addingStrake.Count > 0 && addingStrake.Any(_aStrke => _aStrke.ConnectStrakes.Contains(geomID)))
                || deleatingStrake.Count > 0)
            {
                isFullChip = true;
            }
            else if (m_geomList[geomID].LongStiffList.Values.SelectMany(p => p).Any(_stiffner => _stiffner.ConnectStiffeners.Contains(geomID)))
            {
                isFullChip = true;

            }
            else
            {
                // When several nodes reference geomID, the last one enumerated wins.
                this.strakePointDictionary.Values.ToList().ForEach(_item =>
                {
                    if (_item.DictSides.Where(_sides => _sides.Value.Contains(geomID)).Any())
                    {
                        _node = _item.Node;
                    }
                });
                if ((_node != null))
                {
                    // Finds the strakePointDictionary key of that node, which is then looked up in
                    // NodeConnectionsList.
                    int _node_to_compare = this.strakePointDictionary.Where(_item => ((_item.Value.Node) == _node)).Select(_item => _item.Key).FirstOrDefault();
                    if (this.NodeConnectionsList.ContainsKey(_node_to_compare))
                    {
                        List<int> _nodeConnectionsList = this.NodeConnectionsList[_node_to_compare];
                        if (_nodeConnectionsList.Contains(geomID) && _nodeConnectionsList.Count >= 2)
                        {
                            isFullChip = true;
                        }
                    }
                }
            }
            // True when a point lies within 1 unit of the strake end on each of X, Y and Z; e.g.
            // (100.5, 0, 0.9) matches an end at (100, 0, 0).
            Predicate<Point3D> _compDel = _point => Math.Abs(_point.X - strake.EndPoint.X) <= 1
                       && Math.Abs(_point.Y - strake.EndPoint.Y) <= 1 && Math.Abs(_point.Z - strake.EndPoint.Z) <= 1;

            // All stiffeners on the strake's geometry, flattened across its lists.
            var connectingStiffenerList = _geom.LongStiffList
                                            .SelectMany(items => items.Value, (items, item) => new { items, item })
                                            .Where(t2 => t2.items.Value != null).Select(t2 => t2.item);

            #region Add strake jotting to for checking the fullchip
            // Keyed by the parameter ClosestPointTo returns: points that fail to project are
            // dropped, points with the same parameter keep the first, and sorting the keys orders
            // points along the geometry.
            Dictionary<double, Point3D> _strakepts = new Dictionary<double, Point3D>();
            foreach (StrakeNode point in strake.StrakePoints)
            {
                double st;
                if (_compDel((Point3D)point))
                {
                    if (_geom.ClosestPointTo(point, out st))
                    {
                        if (!_strakepts.ContainsKey(st))
                        {
                            _strakepts.Add(st, (Point3D)point);
                        }
                    }
                }
            }
            foreach (LongStiffener stiff in connectingStiffenerList)
            {
                double st;
                // Stiffener starts near the strake end join the same parameter map.
                if (_compDel(stiff.StartPoint) && _geom.ClosestPointTo(stiff.StartPoint, out st))
                {
                    if (!_strakepts.ContainsKey(st))
                    {
                        _strakepts.Add(st, stiff.StartPoint);
                    }
                }
            }
            List<double> strksz = _strakepts.Keys.ToList();
            strksz.Sort();

            // Longitudinal stringers get no intermediate points; any other known strake type gets
            // each collected point with code 0.
            if (strakemodel != null &&
                (strakemodel.MemberType.Value != StrakeTypes.ILongitudinalStringer))
            {
                strksz.ForEach(_item =>
                {
                    if (!posList.ContainsKey(_strakepts[_item]))
                        posList.Add(_strakepts[_item], 0);
                });
            }

            #endregion

            #region Posion__1 (Full Chip)
            // Only one end branch runs, and none runs when the end was already added with code 0
            // above. Code 1 (11 if vertical) needs the end to differ from the geometry end and all
            // three flags to be false. For example, a vertical strake ending mid-geometry with no
            // connections gets 11.
            if (!posList.ContainsKey(_end) && !_end.Equals(_geom.EndPoint) && !_isangle && !isFullChip && !isLcb)
            {
                if (_isVerticalStake)
                    posList.Add(_end, 11);
                else
                    posList.Add(_end, 1);
            }
            #endregion

            #region Posion__3 (Start Chip)
            else if (!posList.ContainsKey(_end) && isLcb)
            {
                // Reached for every LCB strake whose end is new, whatever the angle or full-chip
                // flags.
                posList.Add(_end, 3);
            }

            #endregion

            #region Posion__0 (None)
            else if (!(posList.ContainsKey(_end)) && (_end.Equals(_geom.EndPoint)))
            {
                // The end coincides with the geometry end and the strake is not LCB.
                posList.Add(_end, 0);
            }
            #endregion

            #region Posion__2 (End Chip)
            else if (!posList.ContainsKey(_end))
            {
                // The remaining case: the end lies inside the geometry and the strake is angled or
                // full chip. It gets 2, or 12 if vertical.
                if (_isVerticalStake)
                    posList.Add(_end, 12);
                else
                    posList.Add(_end, 2);
            }
            #endregion
            return posList;
        }


        /// <summary>
        /// Sets the strake stiffener maps.
        /// </summary>
        /// <param name="stiffener">The stiffener.</param>
        /// <param name="geomID">The geom identifier.</param>
        internal void SetStrakeStiffenerMap(LongStiffener stiffener, int geomID)
        {
            ModelGeometry _geom;
            double _st, _ed;
            Predicate<Point3D> _compDel;
            Predicate<Point3D> _compDel1;
            _st = 0;
            _ed = 0;
            _geom = m_geomList[geomID];
            // Match points within 1 unit per axis of the stiffener start and of its end.
            _compDel = _point => Math.Abs(_point.X - stiffener.StartPoint.X) <= 1
                       && Math.Abs(_point.Y - stiffener.StartPoint.Y) <= 1 && Math.Abs(_point.Z - stiffener.StartPoint.Z) <= 1;
            _compDel1 = _point => Math.Abs(_point.X - stiffener.EndPoint.X) <= 1
                   && Math.Abs(_point.Y - stiffener.EndPoint.Y) <= 1 && Math.Abs(_point.Z - stiffener.EndPoint.Z) <= 1;
            // Removing the id everywhere first leaves the stiffener listed only under its new
            // strake when this is called again. EntityData must hold a boxed int, or the cast
            // throws.
            List<int> linkedStrakePoint = this.NodeConnectionsList.Where(_item => _item.Value.Contains((int)stiffener.EntityData)).Select(_item => _item.Key).ToList();
            if (linkedStrakePoint != null && linkedStrakePoint.Count > 0)
            {
                linkedStrakePoint.ForEach(item => this.NodeConnectionsList[item].Remove((int)stiffener.EntityData));
            }

            List<LongStrake> strakelist = this.LongStrakeList.Where(items => items.Value != null).SelectMany(items => items.Value).ToList();
            if (strakelist != null && strakelist.Count > 0)
            {
                // Only the first strake is linked whose start is near the stiffener start or whose
                // end is near the stiffener end. A strake touching the stiffener the other way
                // round is not matched.
                LongStrake strke = strakelist.FirstOrDefault(p => _compDel(p.StartPoint) || _compDel1(p.EndPoint));
                if (strke != null)
                {
                    if ((!this.NodeConnectionsList.ContainsKey((int)strke.StrakeId)))
                    {
                        this.NodeConnectionsList.Add((int)strke.StrakeId, new List<int>());
                    }
                    this.NodeConnectionsList[(int)strke.StrakeId].Add((int)stiffener.EntityData);
                    StrakeModel strakemodel = this.m_sectionDataModel.StrakeList.FirstOrDefault(strk => strk.StrakeID.Value == strke.StrakeId);
                    // The stiffener is also listed under the first strake that this one starts
                    // from whose end connections include this strake, so that adjoining strake
                    // sees it too.
                    if (strakemodel?.StartStrakeConnectionID?.Count > 0)
                    {
                        StrakeModel _strakemodel = strakemodel.StartStrakeConnectionID.FirstOrDefault(_strk => _strk.EndStrakeConnectionID.Contains(strakemodel.StrakeID.Value));
                        if (_strakemodel != null)
                        {
                            if ((!this.NodeConnectionsList.ContainsKey(_strakemodel.StrakeID.Value)))
                            {
                                this.NodeConnectionsList.Add(_strakemodel.StrakeID.Value, new List<int>());
                            }
                            this.NodeConnectionsList[_strakemodel.StrakeID.Value].Add((int)stiffener.EntityData);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
