/*
 * Builds, for the section's skeleton geometries, a map from each geometry id to the ids of
 * geometries whose ends touch it, then turns that map into paths. GetConnectedGeometryList fills
 * the map from m_geomList in separate passes: first all geometries outside the strake-type groups,
 * then the LCB group, then three of the removable groups. GetPathList walks the finished map:
 * first from the geometry of a CL or CLA strake, then from the geometry picked by the keel filter,
 * then from every remaining start key. Later paths lose any id an earlier path already holds.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using AreaNames = Csrs.Modeler.SkeletonMetaDataSerlization.AreaNames;

namespace Csrs.Modeler
{
    partial class SectionGeometry
    {
        private void GetConnectedGeometryList(out Dictionary<int, List<int>> _connectedGeometryies)
        {
            // GeometryGroupSet holds the id lists below; its predicates, used later, read them, so
            // the lists must be filled before any RemoveAll or Where call.
            var _groupSet = new GeometryGroupSet();
            var _skelGeomPatialList = m_geomList.Values.ToList();
            _connectedGeometryies = new Dictionary<int, List<int>>();

            // Each group is the distinct geometry ids of the strakes of that kind; a geometry
            // carrying several such strakes appears once.
            _groupSet._LCBGeometry = SectionModel.Strakes.Where(_item => _item.StrakeInfoModel.StrakeType == StrakeTypes.LCB)
                     .Select(_item => _item.GeometryInfo.GeometryId).Distinct().ToList();
            _groupSet._removableGeomtriesgrp1 = SectionModel.Strakes.Where(_groupSet.IsAddableStrake)
                     .Select(_item => _item.GeometryInfo.GeometryId).Distinct().ToList();
            _groupSet._removableGeomtriesgrp2 = SectionModel.Strakes.Where(_groupSet.IsRemovableGroupOneStrake)
                     .Select(_item => _item.GeometryInfo.GeometryId).Distinct().ToList();
            _groupSet._removableGeomtriesgrp3 = SectionModel.Strakes.Where(_groupSet.IsRemovableGroupTwoStrake)
                     .Select(_item => _item.GeometryInfo.GeometryId).Distinct().ToList();
            _groupSet._removableGeomtriesgrp4 = SectionModel.Strakes.Where(_groupSet.IsRemovableGroupThreeStrake)
                     .Select(_item => _item.GeometryInfo.GeometryId).Distinct().ToList();

            // Works on a copy of m_geomList's values, so removing the grouped geometries here
            // leaves them in m_geomList for the passes that follow.
            _skelGeomPatialList.RemoveAll(_groupSet.IsRemovableGeometry);
            SetConnectedGeomList(_connectedGeometryies, _skelGeomPatialList);

            // Each group gets its own pass, so a geometry links only to geometries of the same
            // pass list.
            var _lcbGeomList = m_geomList.Values.Where(_groupSet.IsInLcbGeometry).ToList();
            SetConnectedGeomList(_connectedGeometryies, _lcbGeomList);

            var _removableGeomList1 = m_geomList.Values.Where(_groupSet.IsInRemovableGroup1).ToList();
            SetConnectedGeomList(_connectedGeometryies, _removableGeomList1);

            var _removableGeomList2 = m_geomList.Values.Where(_groupSet.IsInRemovableGroup2).ToList();
            SetConnectedGeomList(_connectedGeometryies, _removableGeomList2);

            var _removableGeomList4 = m_geomList.Values.Where(_groupSet.IsInRemovableGroup4).ToList();
            SetConnectedGeomList(_connectedGeometryies, _removableGeomList4);
        }

        /// <summary>
        /// Connectivity is computed only within Geomlist, and the result is appended to
        /// _connectedGeometryies.
        /// </summary>
        private void SetConnectedGeomList(Dictionary<int, List<int>> _connectedGeometryies, List<ModelGeometry> Geomlist)
        {

            if (Geomlist != null && Geomlist.Count() > 0)
            {
                // Drops geometries that have no curves or no length from the caller's list, so
                // they get no entry and never appear as a neighbour.
                Geomlist.RemoveAll(p => p.CurveList.Count == 0 || p.Length() <= 0);
                foreach (var _geom in Geomlist)
                {
                    var _geometryContext = new GeometryContext();
                    _geometryContext.Section = this;
                    _geometryContext._geom = _geom;

                    var _adjuster = new ConnectedGeometryAdjuster();
                    _adjuster.Section = _geometryContext;
                    _adjuster._geomID = (int)(_geom.EntityData ?? 0);
                    _adjuster._bangle = false;
                    // Two geometries connect when any end of one lies within SKEL_GEOM_DISTANCE of
                    // any end of the other. The geometry itself always matches, at distance 0. For
                    // example, if geometry 5 ends where geometry 7 starts, 5's list holds both 5
                    // and 7.
                    _adjuster._connectedgeo = Geomlist.FindAll(_item => _item.StartPoint.DistanceTo(_geom.StartPoint) <= Constants.SKEL_GEOM_DISTANCE
                                              || _item.StartPoint.DistanceTo(_geom.EndPoint) <= Constants.SKEL_GEOM_DISTANCE ||
                                              _item.EndPoint.DistanceTo(_geom.StartPoint) <= Constants.SKEL_GEOM_DISTANCE ||
                                              _item.EndPoint.DistanceTo(_geom.EndPoint) <= Constants.SKEL_GEOM_DISTANCE).Select(_item => (int)_item.EntityData).ToList();
                    _adjuster.startPoint = _geom.StartPoint;
                    _adjuster.endPoint = _geom.EndPoint;
                    // Loops over a copy of _connectedgeo, so UpdateConnectedGeometry may change
                    // the list without breaking the loop.
                    _adjuster._connectedgeo.ToList().ForEach(_adjuster.UpdateConnectedGeometry);
                    // Dictionary.Add throws on a repeated key, so a geometry id must not appear in
                    // more than one pass list.
                    _connectedGeometryies.Add((int)_geom.EntityData, _adjuster._connectedgeo);

                }

            }
        }

        private void GetPathList(Dictionary<int, List<int>> _connectedGeomlist, out Dictionary<int, List<int>> _pathList)
        {
            var _keelFilter = new KeelGeometryFilter();
            _pathList = new Dictionary<int, List<int>>();
            // FirstOrDefault gives 0 when no CL or CLA strake exists, and the 0 check below then
            // skips this path.
            _keelFilter._geomidcontainskeel = SectionModel.Strakes.Where(_item => _item.StrakeInfoModel.StrakeType == StrakeTypes.CL || _item.StrakeInfoModel.StrakeType == StrakeTypes.CLA)
                     .Select(_item => _item.GeometryInfo.GeometryId).FirstOrDefault();
            List<int> connectedGeomList = null;
            //Geometry id contains skeel
            if (_keelFilter._geomidcontainskeel != 0)
            {

                connectedGeomList = GetPathListFromGeometry(_connectedGeomlist, _keelFilter._geomidcontainskeel);

                if (connectedGeomList != null && connectedGeomList.Count > 0)
                {
                    _pathList.Add(_keelFilter._geomidcontainskeel, connectedGeomList);
                }
            }
            _keelFilter._geomidcontainsinnerbottom = SectionModel.Strakes.Where(_keelFilter.IsKeelStrake)
                     .Select(_item => _item.GeometryInfo.GeometryId).FirstOrDefault();
            if (_keelFilter._geomidcontainsinnerbottom != 0)
            {

                connectedGeomList = GetPathListFromGeometry(_connectedGeomlist, _keelFilter._geomidcontainsinnerbottom);

                if (connectedGeomList != null && connectedGeomList.Count > 0)
                {
                    var _preveiousePath = _pathList.Values.SelectMany(x => x).ToList();
                    // Ids already on an earlier path are dropped. For example, with a keel path of
                    // [10, 11, 12] and a new path of [20, 12, 21], this stores [20, 21].
                    connectedGeomList.RemoveAll(_prevpath => (_preveiousePath.Contains(_prevpath)));

                    _pathList.Add(_keelFilter._geomidcontainsinnerbottom, connectedGeomList);
                }
            }

            // These start keys are taken in the map's own key order, so an earlier key claims
            // shared geometries first.
            List<int> _shellplatupperkeys = _connectedGeomlist.Keys.Where(_keelFilter.IsNotKeelOrInnerBottom).ToList();

            foreach (var t in _shellplatupperkeys)
            {
                // A key that already starts a path or lies on one is skipped, so no geometry
                // starts a second path.
                if (_pathList.ContainsKey(t) || _pathList.SelectMany(p => p.Value).Contains(t))
                {
                    continue;
                }

                connectedGeomList = GetPathListFromGeometry(_connectedGeomlist, t);

                if (connectedGeomList.Count > 0)
                {
                    var _preveiousePath = _pathList.Values.SelectMany(x => x).ToList();
                    connectedGeomList.RemoveAll(_prevpath => (_preveiousePath.Contains(_prevpath)));
                    _pathList.Add(t, connectedGeomList);
                }
            }
        }
    }
}
