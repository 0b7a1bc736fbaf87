/*
 * Builds and queries the Eyeshot entities of a ship section. It counts shared nodes that sit at
 * stiffener positions along a geometry curve, and pushes modify event handlers onto every geometry
 * item. It gathers nodes, curves, strakes, stiffeners, renewal sub-strakes and spaces into one
 * entity list for the model. It also seeds strake nodes from the section model's point data, links
 * each pair of neighbouring nodes both ways, runs the corrosion sub-strake split, and joins strake
 * curves into a composite curve. All of these work on the class's shared m_geomList, m_nodeList,
 * LongStrakeList and NodeConnectionsList.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Csrs.Common.CommonEntities.Enumeration;
using System.Diagnostics;
using Csrs.DataModel.Entities;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        /// <summary>
        /// This method gets the intersection points between 2 override stiffeners
        /// </summary>
        /// 
        internal void GetIntersectionGeometry(int prestiffid, int currentstiffid, out int count)
        {
            count = 0;
            double _prevstiiflength = 0.0, _currentstifflength = 0.0;
            // Both stiffeners are looked up only in the stiffener list of
            // m_geomList[currentstiffid], matching on the first element of the EntityData object
            // array parsed as an int.
            LongStiffener _prevStiff = m_geomList[currentstiffid].LongStiffList.Values.SelectMany(p => p).FirstOrDefault(stiff =>
                stiff.EntityData is Array && Convert.ToInt32(((object[])stiff.EntityData)[0].ToString()) == prestiffid);
            LongStiffener _currentStiff = m_geomList[currentstiffid].LongStiffList.Values.SelectMany(p => p).FirstOrDefault(stiff =>
                stiff.EntityData is Array && Convert.ToInt32(((object[])stiff.EntityData)[0].ToString()) == currentstiffid);

            // The predicate captures the two length variables by closure, so it sees the values
            // filled in at the DistanceAlongCurve calls below, not the zeros held here;
            // comparisons are exact double equality.
            Predicate<Point3D> _compDel = new Predicate<Point3D>((Point3D pnt) => (m_geomList[currentstiffid].DistanceAlongCurve(pnt) == 0 || m_geomList[currentstiffid].DistanceAlongCurve(pnt) == _currentstifflength
            || m_geomList[currentstiffid].DistanceAlongCurve(pnt) == _prevstiiflength));

            // If either stiffener is not found, count stays 0.
            if (_prevStiff != null && _currentStiff != null)
            {
                m_geomList[currentstiffid].DistanceAlongCurve(_prevStiff.StartPoint, out _prevstiiflength);
                m_geomList[currentstiffid].DistanceAlongCurve(_currentStiff.StartPoint, out _currentstifflength);
                // Keeps only nodes that list currentstiffid and at least one other entry, i.e.
                // nodes shared with another item.
                var connectionList = NodeConnectionsList.Where((_item) => { return _item.Value.Contains(currentstiffid) && _item.Value.Count > 1; }).Select(_item => _item.Key).ToList();
                // Example: previous stiffener starts at 500 and current at 1200 along the curve;
                // shared nodes at 0, 500 and 800 give count 2.
                count = connectionList.Count(_nodeId => _compDel(m_nodeList[_nodeId].Position));
            }

        }

        /// <summary>
        ///Retain previous assigned eventhandlers 
        /// </summary>
        internal void AssignModificationEvents(ModelGeometry.ModifiedDelegate modifiedEventHandler, ModelGeometry.ModifyingDelegate modifyingEventHandler)
        {
            // Nothing is assigned unless there is geometry and both handlers are non-null.
            if (m_geomList.Count > 0 && modifiedEventHandler != null && modifyingEventHandler != null)
                m_geomList.Values.ToList().ForEach((p) => { p.AssignModifiedAndModifyingDelegates(modifiedEventHandler, modifyingEventHandler); });
        }

        /// <summary>
        /// This method merges the node, curve, 3D solid list and return it as a list for model
        /// </summary>
        internal List<Entity> GetSectionEntities()
        {
            // On any exception the method returns null, not an empty list, so callers must check
            // for null.
            try
            {
                List<Entity> _list = new List<Entity>();
                _list.AddRange(m_nodeList.Values);
                // Geometry items with no curves are left out.
                _list.AddRange(m_geomList.Values.Where(p => p.CurveList.Count > 0).ToList());
                if (this.LongStrakeList.Count > 0)
                    _list.AddRange(this.LongStrakeList.Values.SelectMany(x => x).ToList());
                foreach (var item in m_geomList.Values)
                {
                    _list.AddRange(item.LongStiffList.Values.SelectMany(x => x).ToList());
                }
                // Renewal sub-strakes are recomputed by the split on every call.
                _list.AddRange(this.SplitStrakesIntoSubStrakeForRenewals().Values);

                _list.AddRange(m_spaceLst);
                return _list;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                return default(List<Entity>);
            }
        }
        /// <summary>
        ///This methos intital the strake nodes 
        /// </summary>
        internal void InitStrakeConnectionNoMembertype(SectionModel model)
        {
            // Only the global node list is cleared; new nodes are appended to each strake's
            // existing StrakePoints.
            m_gloablStrakeNodeList.Clear();
            var allStrakeList = this.LongStrakeList.SelectMany(x => x.Value).ToList();

            //create n nodes for a strake, n refers to Y_Coordinate field
            var _srlist = model.StrakeList;
            foreach (var _strk in allStrakeList)
            {
                // Each long strake needs a matching StrakeID in model.StrakeList, since the
                // FirstOrDefault result is dereferenced directly.
                var yCoord = _srlist.Where(_ => _.StrakeID.Value == _strk.StrakeId).FirstOrDefault().StrakePts.Value;
                foreach (var pnt in Utility.DoublesToPointArray3D(yCoord))
                {
                    StrakeNode node = new StrakeNode(pnt.X, pnt.Y, pnt.Z);
                    _strk.StrakePoints.Add(node);
                    // The strake line is rebuilt after each point is added.
                    _strk.CreateLine(true);
                }
            }

            //Adjacent nodes of each strake are connected
            foreach (var _strk in allStrakeList)
            {
                for (int index = 0; index < _strk.StrakePoints.Count - 1; index++)
                {
                    StrakeNode n2 = _strk.StrakePoints[index];
                    StrakeNode n3 = _strk.StrakePoints[index + 1];
                    // Distance uses only Y and Z, each rounded to a whole number; X is ignored.
                    double distance = Utility.CalculateTwoPointDistance(Math.Round(n2.Y, 0), Math.Round(n2.Z, 0), Math.Round(n3.Y, 0), Math.Round(n3.Z, 0));
                    double distance_rev = Utility.CalculateTwoPointDistance(Math.Round(n3.Y, 0), Math.Round(n3.Z, 0), Math.Round(n2.Y, 0), Math.Round(n2.Z, 0));
                    // Each link is stored on both nodes, and an existing key is kept rather than
                    // overwritten.
                    if (!n2._nodeConnectionList.ContainsKey(n3.NodeId))
                        n2._nodeConnectionList.Add(n3.NodeId, distance);
                    if (!n3._nodeConnectionList.ContainsKey(n2.NodeId))
                        n3._nodeConnectionList.Add(n2.NodeId, distance_rev);

                }
            }

        }

        //Sub strake split for corrosion 
        internal void SplitStrakesIntoSubStrakeForCorrosion()
        {
            try
            {
                var _sectmodel = this.m_sectionDataModel;
                var _shellCorrThickAft = this.GetShellCorrosionThicknessAft(_sectmodel);
                var _shellCorrThickMS = this.GetShellCorrosionThicknessMidship(_sectmodel);
                var _shellCorrThickFwd = this.GetShellCorrosionThicknessFwd(_sectmodel);
                double lengthofship;
                // Tankers use moulded depth and other ship types use scantling draught; both are
                // later scaled by 1000 and rounded to 3 decimals.
                var _shipdepth = m_projectModel.ShipType.Value?.ToShipType() == ShipType.Tanker ? Convert.ToDouble(m_ppModel.MouldedDepth.Value) : Convert.ToDouble(m_ppModel.ScantlingDraught.Value);
                // Arguments are evaluated left to right, so GetLengthofship sets lengthofship
                // before the last argument rounds it.
                this.SplitStrakesIntoSubStrakeForCorrosion(_sectmodel, Math.Round(_shellCorrThickAft, 3),
                    Math.Round(_shellCorrThickMS, 3), Math.Round(_shellCorrThickFwd, 3), Math.Round((Convert.ToDouble(m_ppModel.ScantlingDraught.Value) * 1000), 3),
                    Math.Round((_shipdepth * 1000), 3), this.GetLengthofship(_sectmodel, out lengthofship), Math.Round(lengthofship, 3));

                // Sub-strake ids are reordered only after the split has produced them.
                this.ReorderCorrosionSubStrakeIdBasedOnYaxisAndAssetNumber(m_sectionDataModel);
            }
            catch (Exception ex) { Csrs.Common.Logger.Instance.LogException($"Corrosion Substrake split failed in SplitStrakesIntoSubStrakeForCorrosion", ex, EnumCategory.ErrorMessage, EnumPriority.Medium); }
        }

        private CompositeCurve CreateCompositeCurve(SectionModel section, StrakeTypes strakeType, CompositeCurve curve, bool IsSpaceBoun)
        {


            List<LongStrake> strakeList = this.LongStrakeList.SelectMany(x => x.Value).ToList();

            // Strake ids of the requested member type are sorted by the larger of StartY and EndY,
            // highest first, so curves are appended from the top down.
            var strakeIDList = section.StrakeList.Where(a => a.MemberType.Value == strakeType).ToList().OrderByDescending(a => Math.Max(a.StartY.Value, a.EndY.Value)).Select(b => b.StrakeID.Value).ToList();

            if (strakeIDList != null && strakeIDList.Count > 0)
            {
                foreach (int strakeID in strakeIDList)
                {
                    var _strk = strakeList.FirstOrDefault(x => x.StrakeId == strakeID);
                    if (IsSpaceBoun)
                    {
                        // For a space boundary, strakes whose start and end Y are both 0 are
                        // skipped.
                        if (_strk.StartPoint.Y != 0 || _strk.EndPoint.Y != 0)
                            curve.CurveList.AddRange(_strk.CurveList);
                    }
                    else
                    {
                        curve.CurveList.AddRange(_strk.CurveList);
                    }
                }
            }
            // The passed-in curve is filled in place and returned as the same instance.
            return curve;
        }

    }
}
