/*
 * Builds stiffener entities for a section's geometry from a SectionModel and maintains related
 * per-geometry state. CreateStiffeners has two modes. In longitudinal mode it walks the active
 * stiffener groups, gets point lists from GetStiffPoints and passes them to AddStiffeners.
 * Otherwise it passes one size entry per stiffener straight to AddStiffeners. Afterwards it marks
 * a first stiffener through SetFirstStiffenerForGeometry. Other helpers compute the first
 * stiffener's angle in the YZ plane, set dirty flags from a flag value, and rebuild
 * NodeConnectionsList by picking viewport entities at each node; all share m_geomList, m_nodeList,
 * m_sectionDataModel and m_viewPort.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Enum;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        /// <summary>
        /// Returns without change when section is null, geometryID is not a key of m_geomList, or
        /// the section has no active stiffener.
        /// </summary>
        internal void CreateStiffeners(int geometryID, SectionModel section, bool longitudinalModeling = true)
        {
            if (section == null)
            {
                return;
            }
            if (!m_geomList.ContainsKey(geometryID))
            {
                return;
            }
            var sectionDataModelStiffeners = section.StiffenersList.Where(m => m.IsActive).ToList();
            if (sectionDataModelStiffeners.Count() < 1)
            {
                return;
            }
            
            sectionDataModelStiffeners = sectionDataModelStiffeners.ToList();
            var oGeom = m_geomList[geometryID];
            var stiffGrpList = section.StiffenerGroupList.Where(t => t.IsActive).ToList();
            // Starts at the origin and is carried from group to group: a Node-offset group resets
            // it to its node's position, and any other group starts where the previous group's
            // output left it.
            devDept.Geometry.Point3D ptFirstStiff = new devDept.Geometry.Point3D();            
            if (longitudinalModeling)
            {
                foreach (var stiffenerGrp in stiffGrpList)
                {
                    var geometryKeyValue = stiffenerGrp.StiffenerOffsetNodeID.Value;
                    // A Node-offset group whose node ID is missing from m_nodeList is skipped;
                    // groups with any other offset type go ahead without a node lookup.
                    if (m_nodeList.ContainsKey(geometryKeyValue) || stiffenerGrp.StiffenerOffset.Value != EnumOffset.Node)
                    {
                        if (stiffenerGrp.StiffenerOffset.Value == EnumOffset.Node)
                        {
                            ptFirstStiff = m_nodeList[geometryKeyValue].Position;
                        }
                        // Collects the IDs of the active stiffeners that belong to this group, for
                        // AddStiffeners to pair with the computed points.
                        var stiffenerList = sectionDataModelStiffeners.Where(stiff => stiff.StiffGroupID.Value == stiffenerGrp.StiffenerGroupID.Value).Select(stiff => stiff.ID.Value).ToList();
                        List<double[]> geomList = new List<double[]>();
                        GetStiffPoints(geometryID, ptFirstStiff.ToArray(), stiffenerGrp.StiffenerOffsetValue.Value, stiffenerGrp.StiffenerCount.Value, stiffenerGrp.StiffenerSpacing.Value, 
                            out geomList, stiffenerGrp.InputMethod.Value, longitudinalModeling);
                        if (geomList != null && geomList.Count > 0)
                        {
                            AddStiffeners(geometryID, stiffenerGrp.StiffenerGroupID.Value, stiffenerGrp.StiffenerOrientation.Value, stiffenerGrp.StiffenerFlangeDir.Value,
                                stiffenerGrp.StiffenerWebDir.Value, geomList, stiffenerList,section, longitudinalModeling);
                            // The first point of the group's last entry becomes the starting point
                            // for the next group.
                            ptFirstStiff = devDept.Geometry.Utility.DoublesToPointArray3D(geomList.Last()).First();
                        }
                    }
                }
            }
            else
            {
                // Unlike the longitudinal branch, this takes every stiffener with a nonzero ID,
                // active or not.
                List<StiffenerProperty> tempStiffGrps = section.StiffenersList.Where(m => m.ID != 0).ToList();
                foreach(var item in tempStiffGrps)
                {                    
                    List<double[]> geomList = new List<double[]>();                    
                    // SingleOrDefault throws if two groups share the ID; a stiffener with no
                    // matching group is skipped.
                    var stiffModel = section.StiffenerGroupList.SingleOrDefault(t => t.StiffenerGroupID.Value == item.StiffGroupID.Value);
                    // The single entry holds 0, the web height and the flange length.
                    double[] geomNPoint = new double[] { 0, item.Web_Height, item.Flange_Length };
                    geomList.Add(geomNPoint);
                    if (stiffModel != null)
                    {
                        AddStiffeners(geometryID, stiffModel.StiffenerGroupID.Value, stiffModel.StiffenerOrientation.Value, stiffModel.StiffenerFlangeDir.Value,
                                stiffModel.StiffenerWebDir.Value, geomList, new List<int> { item.ID.Value }, section, longitudinalModeling);
                    }
                }                
            }
            // Runs in both modes once all groups have been added.
            SetFirstStiffenerForGeometry(geometryID);
        }      

        /// <summary>
        /// Flags one stiffener of the geometry as the first, unless any of its stiffeners has a
        /// custom web, in which case nothing is flagged.
        /// </summary>
        private void SetFirstStiffenerForGeometry(int iGeomID)
        {
            LongStiffener oFirstStiffener = null;
            var _geom = m_geomList.ContainsKey(iGeomID) ? m_geomList[iGeomID] : null;
            if (_geom != null)
            {
                if (_geom.LongStiffList.Count > 0)
                {
                    if (_geom.LongStiffList.Values.Any(p => p.Any(p1 => p1.IsCustomWeb)))
                    {
                        return;
                    }
                    var stiffGrpList = m_sectionDataModel.StiffenerGroupList.Where(m => m.IsActive).OrderBy(p => p.StiffenerGroupID.Value).ToList().FirstOrDefault();
                    // Reads m_sectionDataModel, not the section passed to CreateStiffeners, and
                    // stops when it has no active stiffener.
                    var oFirstStiffenerDM = m_sectionDataModel.StiffenersList.Where(m => m.IsActive).Select(tmpStiffener => tmpStiffener).FirstOrDefault();
                    if (oFirstStiffenerDM == null)
                    {
                        return;
                    }

                    // After the custom-web check above, this picks the first stiffener in
                    // LongStiffList enumeration order.
                    oFirstStiffener = (from tmp in _geom.LongStiffList
                                       from tmpValue in tmp.Value
                                       where !tmpValue.IsCustomWeb
                                       select tmpValue).ToList().FirstOrDefault();
                    if (oFirstStiffener != null)
                    {
                        oFirstStiffener.SetFirstStiffenerType(true);
                    }
                }
            }
        }
        /// <summary>
        /// To set angle for Strake Seam Geometry
        /// </summary>
        private void SetAngleForStrakeSeam(int iGeomID)
        {
            // Stores the angle in GeomFirstStiffenerAngle; it becomes null when no non-custom-web
            // stiffener exists or that stiffener has no curves.
            var _geom = m_geomList.ContainsKey(iGeomID) ? m_geomList[iGeomID] : null;
            if (_geom != null)
            {
                if (_geom.LongStiffList.Count > 0)
                {
                    LongStiffener oFirstStiffener = (from tmp in _geom.LongStiffList
                                                     from tmpValue in tmp.Value
                                                     where !tmpValue.IsCustomWeb
                                                     select tmpValue).FirstOrDefault();
                    _geom.GeomFirstStiffenerAngle = GetFirstStiffenerAngle(oFirstStiffener, _geom);                    
                }
            }
        }

        /// <summary>
        /// Projects the first curve's end points onto the YZ plane by zeroing X, then measures the
        /// angle between the curve direction and the vector from the geometry start to the curve
        /// start.
        /// </summary>
        private double? GetFirstStiffenerAngle(LongStiffener oFirstStiffener, ModelGeometry _geom)
        {
            double? dAngle = null;
            devDept.Geometry.Point3D pointA = new devDept.Geometry.Point3D();
            devDept.Geometry.Point3D pointB = new devDept.Geometry.Point3D();
            int refCenterAngle = 10;

            if (oFirstStiffener == null || oFirstStiffener.CurveList.Count == 0)
            {
                return null;
            }

            pointA = new devDept.Geometry.Point3D(0, oFirstStiffener.CurveList[0].StartPoint.Y, oFirstStiffener.CurveList[0].StartPoint.Z);
            pointB = new devDept.Geometry.Point3D(0, oFirstStiffener.CurveList[0].EndPoint.Y, oFirstStiffener.CurveList[0].EndPoint.Z);
            // When both points and the geometry start lie at Y = 0, shifting both points by 10
            // leaves yLine unchanged but gives vStiffener a Y component of 10.
            if (pointA.Y == 0 && pointB.Y == 0 && _geom.StartPoint.Y == 0)
            {
                pointA.Y += refCenterAngle;
                pointB.Y += refCenterAngle;
            }
            var yLine = new Vector3D(pointA, pointB);
            var vStiffener = new Vector3D(_geom.StartPoint, pointA);
            dAngle = GetAngle(vStiffener, yLine, EPlaneType.YZ);
            // Returns the distance from 360, e.g. an angle of 90 gives 270.
            dAngle = Convert.ToDouble(Math.Abs(360 - Convert.ToDouble(dAngle)));
            return dAngle;
        }

        /// <summary>
        /// Returns null for a null point.
        /// </summary>
        private double[] Point3DToDoubles(Csrs.DataModel.Entities.Point3D value)
        {
            return value == null ? null : new[] { value.X.Value, value.Y.Value, value.Z.Value };
        }      

        /// <summary>
        /// IsDirty becomes true only when the General bit is set, and the Grid bit is read only
        /// when it is not. With General and Grid, IsDirty is true and IsGridGeometryChanged keeps
        /// its old value; with None, both are false.
        /// </summary>
        internal void SetSectionModified(SectionModification modificationFlag = SectionModification.None)
        {
            if (m_sectionDataModel == null)
            {
                return;
            }
            m_sectionDataModel.IsDirty = (((int)modificationFlag & (int)SectionModification.General) == (int)SectionModification.General);
            if (!m_sectionDataModel.IsDirty )
            {
                m_sectionDataModel.IsGridGeometryChanged = ((int)modificationFlag & (int)SectionModification.Grid) == (int)SectionModification.Grid;
            }
        }

        /// <summary>
        /// Rebuilds the map from node ID to the IDs of geometries drawn through that node. It
        /// snapshots each geometry's Selectable flag and sets all of them selectable so the
        /// crossing query is not limited by that flag, then restores the snapshot at the end.
        /// </summary>
        private void SetNodeConnectionList()
        {                                    
            if (NodeConnectionsList.Count != 0)
                NodeConnectionsList.Clear();

            Dictionary<int, CsrsPoint> gridlist = m_nodeList;
            var _selectionState =
                                m_geomList.Select(item => new { Key = item.Key, Visibility = item.Value.Selectable })
                                .ToDictionary(x => x.Key, y => y.Visibility);
            
            m_geomList.Values.ToList().ForEach(p => p.Selectable = true);

            foreach (var nodeId in gridlist.Keys)
            {
                // Expects a geometry with ID 1 in m_geomList.
                m_geomList[1].Visible = true;
                System.Drawing.Point cursorScreenPosition = m_viewPort.ToScreenCoordinates(gridlist[nodeId].Position);
                // A 4 by 4 pixel box centred on the node, e.g. a node at screen (100, 50) gives X
                // 98 to 102 and Y 48 to 52.
                Rectangle aperture = new Rectangle(cursorScreenPosition.X - 2,
                    cursorScreenPosition.Y - 2, 4, 4);

                var entitiesToProcess = m_viewPort.GetAllCrossingEntities(aperture);
                if (NodeConnectionsList.ContainsKey(nodeId))
                    NodeConnectionsList[nodeId].Clear();
                foreach (int i in entitiesToProcess)
                {
                    Entity e = m_viewPort.Entities[i];
                    // Exact type match, so subclasses of ModelGeometry are not counted.
                    if (e.GetType().Equals(typeof(ModelGeometry)))
                    {
                        ModelGeometry g = (ModelGeometry)e;
                        // A node gets an entry only when at least one geometry crosses it.
                        if (!NodeConnectionsList.ContainsKey(nodeId))
                            NodeConnectionsList.Add(nodeId, new List<int>());
                        NodeConnectionsList[nodeId].Add(g.GeometryID);
                    }
                }
            }
            // Relies on each geometry's GeometryID being equal to its key in m_geomList, since the
            // snapshot was keyed by dictionary key.
            m_geomList.Values.ToList().ForEach(p => p.Selectable = _selectionState[p.GeometryID]);
        }
    }
}
