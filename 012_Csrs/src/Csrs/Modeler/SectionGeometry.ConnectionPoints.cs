/*
 * Finds where strake curves meet, which model geometry continues another at a shared point, and
 * which framing region each longitudinal stiffener of a group falls in. The strake methods match
 * StrakeModel entries to curves in LongStrakeList by strake ID, intersect those curves with
 * Curve.Intersection at a 0.01 tolerance and return the first point found. FindConnectedGoemetry
 * searches m_geomList in passes that grow looser and yields a geometry only when exactly one
 * candidate remains. CalculateStiffenerWebFramingRegion tests stiffener end and start points
 * against the polygons in m_stiffenerSpanRegion and writes the result into the matching
 * StiffenerProperty of m_sectionDataModel; it does nothing while m_stiffenerSpanRegion is null.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    partial class SectionGeometry:ISerializable
    {
        #region Methods
        /// <summary>
        /// Returns the first intersection point between any curve matched from the first list and
        /// any curve matched from the second, or null when either list is null or empty or no pair
        /// of curves meets within 0.01.
        /// </summary>
        public Point3D GetConnectedCorrd(List<StrakeModel> _strakelist1, List<StrakeModel> _strakelist2)
        {
            var strakeList1 = _strakelist1;
            var strakeList2 = _strakelist2;
            Point3D conpt = null;
            try
            {
                if (strakeList1 != null && strakeList1.Count > 0 && strakeList2 != null && strakeList2.Count > 0)
                {
                    // Cross-joins every curve in LongStrakeList with the input list and keeps the
                    // curves whose StrakeId equals an entry's StrakeID; a curve matched by two
                    // entries appears twice, which only repeats intersection work.
                    var strakedetails1 = LongStrakeList.Values.SelectMany(p => p).ToList().SelectMany(item1 => strakeList1, (item1, item2) => new { item1, item2 }).Where(a => a.item1.StrakeId == a.item2.StrakeID.Value).Select(a => a.item1).ToList();
                    var strakedetails2 = LongStrakeList.Values.SelectMany(p => p).ToList().SelectMany(item1 => strakeList2, (item1, item2) => new { item1, item2 }).Where(a => a.item1.StrakeId == a.item2.StrakeID.Value).Select(a => a.item1).ToList();
                    // Every pair from the two matched sets is intersected, pairs with no hits are
                    // dropped and all hit points are flattened in pair order, so for curves A1 and
                    // A2 against B1 the point taken comes from A1 and B1 if they meet, otherwise
                    // from A2 and B1.
                    var connectedlines = strakedetails1.SelectMany(p1 => strakedetails2, (p1, p2) => new { p1, p2 }).Where(a => Curve.Intersection(a.p1, a.p2, 0.01)!=null && Curve.Intersection(a.p1, a.p2, 0.01).Count()>0).Select(s=>Curve.Intersection(s.p1, s.p2, 0.01)).SelectMany(s=>s).ToList();
                    if (connectedlines.Count > 0)
                        conpt = connectedlines.FirstOrDefault();
                    else
                        conpt = null;
                }
            }
            catch (ArgumentNullException ex)
            {
                throw ex;
            }
            return conpt;
        }
        List<Point3D> GetCoordinatesBetweenBoundaryPoints(Point3D _lowerboundary, Point3D _upperboundary)
        {
            return new List<Point3D>();
        }
        /// <summary>
        /// Finds the first curve among strakeList2's matches that crosses the curve of _strake and
        /// returns their first intersection point, with adjacentstrake set to the StrakeModel whose
        /// GeometryID names that crossing curve; both outputs are null when inputs are missing or
        /// nothing crosses.
        /// </summary>
        public Point3D GetConnectedCorrd(StrakeModel _strake, List<StrakeModel> _strakelist2, out StrakeModel adjacentstrake)
        {
            var strake = _strake;
            var strakeList2 = _strakelist2;
            Point3D conpt = null;
            List<StrakeModel> adjacentstrakelist=new List<StrakeModel>();
            adjacentstrake = null;
            if (strake==null||strakeList2 == null || strakeList2.Count==0)
                return conpt;
            try
            {
                var allstrakes = LongStrakeList.Values.SelectMany(p => p).ToList();
                // The single strake is matched through its GeometryID, while the list entries
                // below are matched through StrakeID.
                var strake1 = allstrakes.FirstOrDefault(p => p.StrakeId == strake.GeometryID.Value);

                // Keys are the matched curves and values their intersection points with strake1;
                // ToDictionary throws ArgumentException if the same curve is matched twice, for
                // example when strakeList2 holds two entries with one StrakeID, and the
                // CsrsException handler does not catch that.
                var strakedetails1 = allstrakes.SelectMany(item1 => strakeList2, (item1, item2) => new { item1, item2 }).Where(a => a.item1.StrakeId == a.item2.StrakeID.Value).Select(a => a.item1).ToList().Where(p => Curve.Intersection(p, strake1, 0.01) != null && Curve.Intersection(p, strake1, 0.01).Count() > 0).Select(p => new { p, intersection = Curve.Intersection(p, strake1, 0.01) }).ToDictionary(p => p.p, p => p.intersection);
               
                if (strakedetails1.Count > 0)
                {
                    var colection = strakedetails1.FirstOrDefault();
                    // Links the crossing curve back to the data model by looking up the
                    // StrakeModel whose GeometryID equals the curve's StrakeId.
                    adjacentstrake=m_sectionDataModel.StrakeList.FirstOrDefault(p => p.GeometryID.Value == colection.Key.StrakeId);
                    if(colection.Value!=null && colection.Value.Count()>0)
                        conpt = colection.Value[0];
                    else
                        conpt = null;
                }
            }
           catch (CsrsException ex)
            {
                throw ex;
            }
            return conpt;
        }
        /// <summary>
        /// Appends each strake's flat coordinate array to _points as rounded (x, y, z) triples; a
        /// null list, a null _points or a null array adds nothing.
        /// </summary>
        static void GetStrakepts(List<StrakeModel> _strakelist, List<double[]> _points)
        {
            if (_strakelist != null && _points != null)
            {
                foreach (StrakeModel  item in _strakelist)
                {
                    double[] pts = item.StrakePts.Value;
                    if (pts != null)
                    {
                        int len = pts.Count();
                        // Starts at index 2 and steps by 3, so only whole triples are read: an
                        // array of 7 values yields two points and its last value is ignored.
                        for (int i1 = 2; i1 < len; i1 = i1 + 3)
                        {
                            // Math.Round without a mode rounds halves to even, so 2.5 becomes 2
                            // and 3.5 becomes 4.
                            _points.Add(new double[] { Math.Round(pts[i1 - 2]), Math.Round(pts[i1 - 1]), Math.Round(pts[i1]) });
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns geomid once for each entry of NodeConnectionsList keyed by it, so the list is
        /// empty when no entry has that key.
        /// </summary>
        List<int> GetsharedNodeforGeometry( int geomid)
        {
            return NodeConnectionsList.Where(_item => _item.Key == geomid).Select(_item => _item.Key).ToList();
        }
        /// <summary>
        /// Finds the single geometry in the same Group that continues _selectedGeometries at
        /// _connectionPt; connectedGoemetry is null when no candidate or more than one remains.
        /// </summary>
        void FindConnectedGoemetry(ModelGeometry _selectedGeometries, Point3D _connectionPt,out ModelGeometry connectedGoemetry)
        {
            var _connectionpt = _connectionPt;
            var _selectedGeometry = _selectedGeometries;
            var connectedgeoms = new List<ModelGeometry>();

            Vector3D _tangent = null;
            // The tangent is taken at the end touching the connection point; any point that does
            // not equal the start falls to the end tangent.
            if (_selectedGeometry.StartPoint == _connectionpt)
            {
                _tangent= _selectedGeometry.StartTangent;
            }
            else
            {
                _tangent = _selectedGeometry.EndTangent;
            }

            //Check with shared node and same lie
            var _connected = m_geomList.Values.ToList().FindAll(p => (p.GeometryID != _selectedGeometry.GeometryID && p.Group == _selectedGeometry.Group) && ((p.StartPoint == _connectionpt && p.StartTangent == _tangent) || (p.EndPoint == _connectionpt && p.EndTangent == _tangent)));
            if (_connected != null && _connected.Count > 0)
            {
                connectedgeoms.AddRange(_connected);
            }
            if (connectedgeoms.Count == 0)
            {
                //Check with shared  node
                var _singleconnecttion = m_geomList.Values.ToList().FindAll(p => (p.GeometryID != _selectedGeometry.GeometryID && p.Group == _selectedGeometry.Group) && ((p.StartPoint == _connectionpt) || (p.EndPoint == _connectionpt)));
                if (_singleconnecttion != null && _singleconnecttion.Count > 0)
                {
                    connectedgeoms.AddRange(_singleconnecttion);
                }
                if (connectedgeoms.Count == 0)
                {
                    var _shrednods = GetsharedNodeforGeometry(_selectedGeometries.GeometryID);
                    // Takes the positions of m_nodeList entries whose keys appear in the shared
                    // list.
                    var _nodes = m_nodeList.Where(_item => _shrednods.Contains(_item.Key)).Select(_item => _item.Value.Position).ToList();
                    // Picks the node with the highest Z; with no such nodes Where never evaluates
                    // Max and the result is null.
                    var _lastconnectednode = _nodes.Where(p => p.Z == _nodes.Max(q => q.Z)).FirstOrDefault();
                    if (_lastconnectednode != null)
                    {
                        // Matches geometries touching that top node with the same tangent, without
                        // excluding any by ID.
                        var _connenctedlist = m_geomList.Values.ToList().FindAll(p => p.Group == _selectedGeometry.Group && ((p.StartPoint == _lastconnectednode && p.StartTangent == _tangent) || (p.EndPoint == _lastconnectednode && p.EndTangent == _tangent)));
                        connectedgeoms.AddRange(_connenctedlist);
                    }
                }
                if (connectedgeoms.Count > 0)
                {
                    // The last search can return the selected geometry itself, so it is removed
                    // before the count is checked.
                    connectedgeoms.RemoveAll(p => p.GeometryID == _selectedGeometry.GeometryID);
                }
            }
            // Exactly one candidate is required; two matching geometries in the first pass, for
            // example, give null rather than one of them.
            if (connectedgeoms.Count == 1)
                connectedGoemetry = connectedgeoms[0];
            else connectedGoemetry = null;
        }
        // \! Creates a clock-wise ordered vector of 2D points of the compartment using the mininimum and maximum
        // values of y1 and z1 coordinates on the bmiddle section geometry.
        // \param y1 a double which specifies the minimum in the y-axis.
        // \param z1 a double which specifies the minimum in the z-axis.
        // \param y2 a double which specifies the maximum in the y-axis.
        // \param z2 a double which specifies the maximum in the z-axis.
        // \return A vector of 2D points i.e. the coordinates of the compartment.
        List<Point2D> CreateBoundaryPoints(double y1, double z1, double y2, double z2)
        {
            // For y1=0, z1=0, y2=10, z2=5 the list is (10,5), (0,5), (0,0), (10,0); the bounds are
            // not checked, so swapped arguments give the same corners in mirrored order.
            return new List<Point2D>()
            {
                new Point2D{X=y2,Y=z2 },
                new Point2D{X=y1,Y=z2 },
                new Point2D{X=y1,Y=z1 },
                new Point2D{X=y2,Y=z1 }
            };
        }
        /// <summary>
        /// Sets StiffenerFrameType for each stiffener in group _grpid of geometry goemID from the
        /// region polygon holding its first curve's end point, falling back to its start point,
        /// then Longitudinal or None; nothing happens when the group is absent or
        /// m_stiffenerSpanRegion is null.
        /// </summary>
        internal void CalculateStiffenerWebFramingRegion(int goemID, int _grpid)
        {
            var _stiffpoint = new Point2D();
            var _startstiffpoint = new Point2D();
            StiffenerProperty webFrameModel = null;
            if (m_geomList[goemID].LongStiffList != null && m_geomList[goemID].LongStiffList.ContainsKey(_grpid))
            {
                var webGrp = m_geomList[goemID].LongStiffList[_grpid];
                if (m_stiffenerSpanRegion != null && webGrp != null)
                {
                    foreach (var _stiff in webGrp)
                    {
                        List<FrameType> _type = new List<FrameType>();
                        // Points are projected onto the section plane, with model Y as 2D X and
                        // model Z as 2D Y.
                        _stiffpoint.X = _stiff.CurveList[0].EndPoint.Y;
                        _stiffpoint.Y = _stiff.CurveList[0].EndPoint.Z;
                        webFrameModel = m_sectionDataModel.StiffenersList.Where(p => p.ID.Value == _stiff.ID).FirstOrDefault();
                        double _tolerance = 0.0;
                        bool isLocated = false;
                        // Regions are tried in key order and the first holding the end point wins,
                        // whether it lies inside or on the boundary.
                        foreach (var _type1 in m_stiffenerSpanRegion.Keys)
                        {
                            if (isLocated) break;
                            switch (Utility.PointInPolygon(_stiffpoint, m_stiffenerSpanRegion[_type1], _tolerance))
                            {
                                case pointStatusType.Inside:
                                    _type.Clear();
                                    _type.Add(_type1);
                                    isLocated = true;
                                    break;
                                case pointStatusType.Boundary:
                                    _type.Clear();
                                    _type.Add(_type1);
                                    isLocated = true;
                                    break;
                                default:
                                    break;
                            }

                        }
                        if (_type.Count == 0 && m_sectionDataModel != null && m_sectionDataModel.CurrentSectionRegionList != null)
                        {
                            // The start-point fallback runs only when the current section lacks
                            // AimCompartment or contains EtrCompartment, and also lacks
                            // EmrCompartment.
                            if (!m_sectionDataModel.CurrentSectionRegionList.Contains(EnumCompartmentRegion.AimCompartment) || m_sectionDataModel.CurrentSectionRegionList.Contains(EnumCompartmentRegion.EtrCompartment))
                            {
                                if (!m_sectionDataModel.CurrentSectionRegionList.Contains(EnumCompartmentRegion.EmrCompartment))
                                {
                                    // A stiffener for which IsStiffenerSpaneInEmrCompartment holds
                                    // is skipped and keeps whatever frame type it already had.
                                    if (IsStiffenerSpaneInEmrCompartment(_stiff)) continue;
                                    {
                                        _startstiffpoint.X = _stiff.CurveList[0].StartPoint.Y;
                                        _startstiffpoint.Y = _stiff.CurveList[0].StartPoint.Z;
                                        // There is no break here, so when the start point lies in
                                        // several regions the last one in key order wins.
                                        foreach (var _type1 in m_stiffenerSpanRegion.Keys)
                                        {
                                            switch (Utility.PointInPolygon(_startstiffpoint, m_stiffenerSpanRegion[_type1], _tolerance))
                                            {
                                                case pointStatusType.Inside:
                                                    _type.Clear();
                                                    _type.Add(_type1);
                                                    isLocated = true;
                                                    break;
                                                case pointStatusType.Boundary:
                                                    _type.Clear();
                                                    _type.Add(_type1);
                                                    isLocated = true;
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        if (_type.Count == 0)
                                        {
                                            // A stiffener matching no region at either end is
                                            // marked Longitudinal, and the continue stops any
                                            // later rule from overriding it.
                                            webFrameModel.StiffenerFrameType.Value = FrameType.Longitudinal;
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                        // An empty type reaches here only when the fallback did not run, for
                        // example in a section with AimCompartment but no EtrCompartment, and the
                        // stiffener is marked None; with no region list its frame type is left
                        // unchanged.
                        if (_type.Count == 0 && m_sectionDataModel != null && m_sectionDataModel.CurrentSectionRegionList != null)
                        {

                            webFrameModel.StiffenerFrameType.Value = FrameType.None;
                        }

                        if (_type.Count() > 0 && webFrameModel != null)
                        {
                            // Only the first entry is used; the list never holds more than one
                            // because every match clears it first.
                            webFrameModel.StiffenerFrameType.Value = _type[0];
                        }
                    }
                }
            }
        }
        #endregion
    }
}
