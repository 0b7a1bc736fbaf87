/*
 * Implements the sketcher's segment, boundary and stringer operations for the transverse 2D
 * viewport: reapplying the current mode, snapping a point to horizontal or vertical, loading a
 * section, splitting segments where they cross, filtering segments by a polygon, building boundary
 * wires and zooming to segments. Splitting is a two-step pipeline. GetEntityAndIntersectingPoints
 * maps each distinct segment to its endpoints plus every crossing point, merged within a 0.01
 * tolerance, and SplitIntoSegments then cuts each segment between consecutive mapped points
 * ordered by distance from its start. Boundaries and stringers go through AddComponent and
 * RemoveComponent with a label and a viewport.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Csrs.DataModelEntities;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Sketcher.Transverse;
using Csrs.Modeler.Transverse;
using Csrs.Modeler.Views;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using ViewportLayout = devDept.Eyeshot.ViewportLayout;
using Microsoft.Practices.Unity;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Modeler.Sketcher.Transverse
{
    /// <summary>
    /// Interaction logic for TxTwoDimModelerViewPort.xaml
    /// </summary>
    public partial class TxTwoDimModelerViewPort  : UserControl,ITxSketcher, IRulerHost
    {
        #region Public Operations Implementations
        /// <summary>
        /// Does nothing when no tab mode is set; otherwise the mode is applied to the left view,
        /// then the requested viewport, then the left view again, so the left view is always
        /// handled last before lines are shown and the layout refreshed.
        /// </summary>
        void ITxSketcher.RefreshMode(EViewports viewport)
        {
            if (string.IsNullOrEmpty(m_currentTabMode))
                return;

            ((ITxSketcher)this).ChangeMode(m_currentTabMode, EViewports.LeftView);

            ((ITxSketcher)this).ChangeMode(m_currentTabMode, viewport);

           ((ITxSketcher)this).ChangeMode(m_currentTabMode, EViewports.LeftView);

           ShowLinesCommand.Instance.ShowLines(Entities, true);
            UpdateLayout();
        }

        void ITxSketcher.ClearCurrentOperation()
        {
            ClearTemporaryEntities(EViewports.LeftView);
        }

        Point3D ITxSketcher.GetArthoPoint(Point3D firstPoint, Point3D secondPoint)
        {
            // X is never assigned, so the result keeps its default X; only Y and Z are chosen
            // below.
            Point3D resultPoint = new Point3D();

            double angle = 0;

            angle = new Line(firstPoint, secondPoint).Direction.AngleFromXY * 180.0 / 3.141592653589793;
            // The radian angle is turned into degrees and then mirrored, so the bands below test
            // 180 minus the line's angle.
            angle = 180 - angle;

            // The bands alternate: up to 45, 135 to 225 and above 315 take Y from the second point
            // and Z from the first; 45 to 135 and 225 to 315 do the reverse. For example, a
            // mirrored angle of 30 gives the second point's Y and the first point's Z.
            if (angle <= 45)
            {
                resultPoint.Y = secondPoint.Y;
                resultPoint.Z = firstPoint.Z;
            }
            else if (angle <= 90)
            {
                resultPoint.Y = firstPoint.Y;
                resultPoint.Z = secondPoint.Z;
            }
            else if (angle <= 135)
            {
                resultPoint.Y = firstPoint.Y;
                resultPoint.Z = secondPoint.Z;
            }
            else if (angle <= 180)
            {
                resultPoint.Y = secondPoint.Y;
                resultPoint.Z = firstPoint.Z;
            }
            else if (angle <= 225)
            {
                resultPoint.Y = secondPoint.Y;
                resultPoint.Z = firstPoint.Z;
            }
            else if (angle <= 270)
            {
                resultPoint.Y = firstPoint.Y;
                resultPoint.Z = secondPoint.Z;
            }
            else if (angle <= 315)
            {
                resultPoint.Y = firstPoint.Y;
                resultPoint.Z = secondPoint.Z;
            }
            else
            {
                resultPoint.Y = secondPoint.Y;
                resultPoint.Z = firstPoint.Z;
            }

            return resultPoint;
        }

        ITxSection ITxSketcher.CreateTxSection()
        {
            return new TxSection();
        }

        bool ITxSketcher.LoadSection(ITxSection section)
        {
            // A null section fails quietly, with nothing logged.
            if (section == null)
                return false;

            // A section that is not a TxSection makes the cast throw, which is logged and reported
            // as false.
            try
            {
                // Load Model to viewport.
                return LoadModel(Entities, (TxSection)section);
            }
            catch (Exception ex)
            {
                Csrs.Common.Logger.Error(ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Always reports true; the split pieces come back through splitSegments.
        /// </summary>
        bool ITxSketcher.SplitSegments(List<ITxSegment> segments, out List<ITxSegment> splitSegments)
        {
            var SegToPoints = GetEntityAndIntersectingPoints(segments);
            SplitIntoSegments(out splitSegments, SegToPoints);
            return true;
        }

        public List<ITxSegment> GetBoundedSegments(List<ITxNode> BoundedPoints, List<ITxSegment> Segments)
        {
            // Nodes are projected onto the X/Z plane, dropping Y, before the point-in-polygon
            // test.
            List<Point2D> _2dPtsList = BoundedPoints.Select(pt => new Point2D(pt.GetX(), pt.GetZ())).ToList();
            Predicate<ITxNode> _isInBoundingPoints = delegate (ITxNode pt)
            {
                var _2dPt = new Point2D(pt.GetX(), pt.GetZ());
                var result = MiscellaneousOperationsMaths.IsPointInsidePolygon(_2dPtsList, _2dPt);
                return result;
            };
          // A segment is kept only when its midpoint is inside the polygon, so a segment that
          // crosses the outline stays in as long as its midpoint lies inside.
          return   Segments.Where(ptpr => {
                if (_isInBoundingPoints((ITxNode)ptpr.MidPoint))
                {
                    return true;
                }
                
                return false;
            }).ToList();
           
        }

        private Dictionary<ITxSegment, List<ITxNode>> GetEntityAndIntersectingPoints(List<ITxSegment> _lsSegments)
        {
            Dictionary<ITxSegment, List<ITxNode>> _SegToPoints = new Dictionary<ITxSegment, List<ITxNode>>();

            // Distinct uses the segments' default equality, so a segment listed twice is only
            // processed once.
            _lsSegments = _lsSegments.Distinct().ToList();
            List<ITxNode> _lsInterPts = new List<ITxNode>();
            for (int i = 0; i < _lsSegments.Count; i++)
            {
                // Every segment gets an entry, even one with no crossings, so it is still emitted
                // whole later.
                AddNewSegment(_lsSegments[i], _SegToPoints);

                //For Each line segment also 
                for (int j = (i + 1); j < _lsSegments.Count; j++)
                {
                    _lsInterPts = new List<ITxNode>();
                    _lsInterPts.AddRange(_lsSegments[i].GetIntersectionPoints(_lsSegments[j]));

                    if (_lsInterPts.Count != 0)
                    {
                        AddSegmentAndIntersectionPoints(_lsSegments[i], _lsInterPts, _SegToPoints);
                        AddSegmentAndIntersectionPoints(_lsSegments[j], _lsInterPts, _SegToPoints);
                    }
                }
            }

            return _SegToPoints;
        }

        /// <summary>
        /// Adds intersection point with segment.
        /// </summary>
        private void AddSegmentAndIntersectionPoints(ITxSegment _CurrentSegment, List<ITxNode> _lsInterPts, Dictionary<ITxSegment, List<ITxNode>> _SegToPoints)
        {
            // Points within 0.01 of each other count as one point.
            var pointEqualityComparer = Helper.GetPointEqualityComparer(0.01);
            AddNewSegment(_CurrentSegment, _SegToPoints);
            _SegToPoints[_CurrentSegment].AddRange(_lsInterPts.Distinct().ToList());

            // Distinct keeps the first occurrence, so a near-duplicate crossing collapses onto the
            // point already stored; the cast requires every node to be a TxNode.
            _SegToPoints[_CurrentSegment] = _SegToPoints[_CurrentSegment].Cast<TxNode>().Distinct(pointEqualityComparer).Cast<ITxNode>().ToList();
        }

        private void AddNewSegment(ITxSegment _SegToBeAdded, Dictionary<ITxSegment, List<ITxNode>> _SegToPoints)
        {
            var pointEqualityComparer = Helper.GetPointEqualityComparer(0.01);
            // An existing entry is left alone so that crossing points gathered earlier are not
            // lost.
            if (_SegToPoints.ContainsKey(_SegToBeAdded))
                return;

            _SegToPoints.Add(_SegToBeAdded, new List<ITxNode>());
            _SegToPoints[_SegToBeAdded].Add(_SegToBeAdded.StartPoint);
            _SegToPoints[_SegToBeAdded].Add(_SegToBeAdded.EndPoint);

            // A zero-length segment collapses to a single point here.
            _SegToPoints[_SegToBeAdded] = _SegToPoints[_SegToBeAdded].Cast<TxNode>().Distinct(pointEqualityComparer).Cast<ITxNode>().ToList();
        }



        private void SplitIntoSegments(out List<ITxSegment> splitSegments, Dictionary<ITxSegment, List<ITxNode>> _SegToPoints)
        {
            ITxNode _PreviousPoint = null;
            ITxNode _CurrentPoint = null;
            List<double> _DistInterPoints = new List<double>();
            splitSegments = new List<ITxSegment>();

            foreach (ITxSegment _CompleteEntity in _SegToPoints.Keys)
            {
                double _distance = 0.0;
                _PreviousPoint = _CompleteEntity.StartPoint;
                _DistInterPoints.Clear();
                // Distances are taken for every stored point except the start that lies on the
                // segment; the end point is among them, so the last piece always ends at the
                // segment's end.
                _DistInterPoints = _SegToPoints[_CompleteEntity].Where(iPoints => !iPoints.Equals(_CompleteEntity.StartPoint) && _CompleteEntity.ContainsPoint(iPoints))
                                                              .Select(pts => pts.DistanceTo(_CompleteEntity.StartPoint)).ToList();
                // Sorting walks the cuts from start to end. For a segment of length 10 crossed at
                // 4, the distances are 4 and 10, giving pieces 0–4 and 4–10.
                _DistInterPoints.Sort();

                // Create Split Entity till all intersection points are exhausted
                foreach (double _Dist in _DistInterPoints)
                {
                    // A point that is not equal to the start but lies at distance 0 is treated as
                    // the end point.
                    if (_Dist > 0)
                    {
                        _CurrentPoint = _CompleteEntity.PointAtLength(_Dist);
                    }
                    else
                    {
                        _CurrentPoint = _CompleteEntity.EndPoint;
                    }
                    _CompleteEntity.Split(_PreviousPoint, _CurrentPoint, out ITxSegment _PartSegment);
                    if (_PartSegment != null)
                    {
                        // Each piece copies the parent's X and Z values.
                        _PartSegment.SetZ(_CompleteEntity.GetZ());
                        _PartSegment.SetX(_CompleteEntity.GetX());
                        splitSegments.Add(_PartSegment);
                    }
                    else
                    {
                        // If no piece could be cut, the original segment itself is emitted for
                        // that step.
                        splitSegments.Add(_CompleteEntity);
                    }

                    _PreviousPoint = _CurrentPoint;
                }
            }
        }

        ITxStructure ITxSketcher.CreateStructure()
        {
            return new TxStructure();
        }

        bool ITxSketcher.CreateBoundary(List<ITxSegment> segments, out ITxWire boundedSegment)
        {
            // Each segment is added as an ICurve; an item that is not one is added as null.
            var compSegment = new CompositeCurve();

            foreach (var segment in segments)
                compSegment.CurveList.Add(segment as ICurve);


            // SortAndOrient reorders and flips the curves head to tail before the closed check.
            compSegment.SortAndOrient();

            // The wire wraps the oriented composite but also keeps the segments in the order
            // given.
            boundedSegment = new TxWire(compSegment);

            ((TxWire)boundedSegment).WireSegments.AddRange(segments);
            ((TxWire)boundedSegment).RecalculateBoundingBox(0.01);

            // A wire is returned even when open; only the return value tells whether the outline
            // closes.
            return compSegment.IsClosed;
        }

        bool ITxSketcher.AddBoundary(ITxWire boundary, EViewports ViewportLayout)
        {
            return AddComponent(boundary, "Boundary", ViewportLayout);
        }

        bool ITxSketcher.RemoveBoundary(ITxWire boundary, EViewports ViewportLayout)
        {
            return RemoveComponent(boundary, ViewportLayout );
        }


        bool ITxSketcher.AutoZoom(List<ITxSegment> BoundedSegments)
        {
            // The cast throws if any segment is not an Entity.
            List<Entity> entities = BoundedSegments.Cast<Entity>().ToList();

            // Each of the two views is handled only if it exists: its selection is cleared and it
            // zooms to fit the segments.
            if (m_modeler2dView != null)
            {
                GetModelHost().ClearSelection();
                m_modeler2dView.ZoomFit(entities);
            }

            if (m_modeler2dSecondView != null)
            {
                GetSecondModelHost().ClearSelection();
                m_modeler2dSecondView.ZoomFit(entities);
            }

            // Lines are hidden here, whereas RefreshMode shows them again.
            ShowLinesCommand.Instance.ShowLines(Entities, false);
            return true;
        }

        public List<ITxNode> GetGeometryEntities(ITxSegment _line)
        {
            List<ITxNode> _lsInterPts = new List<ITxNode>();
            List<ITxNode> _calPts = new List<ITxNode>();
            // Only ITxSegment entities of the first view are intersected with the line.
            List<ITxSegment> _lsSegments = this.m_modeler2dView.Entities.Where(p => p is ITxSegment).Cast<ITxSegment>().ToList();


            double _distance = 0.0;
            for (int i = 0; i < _lsSegments.Count; i++)
            {
                _lsInterPts.AddRange(_line.GetIntersectionPoints(_lsSegments[i]));

            }
            List<double> _DistInterPoints = new List<double>();

            _distance = 0.0;
            // Only points on the line count, and distances are deduplicated by exact value, so
            // points a tiny distance apart are all kept.
            _DistInterPoints = _lsInterPts.Where(iPoints => _line.ContainsPoint(iPoints))
                                                              .Select(pts => pts.DistanceTo(_line.StartPoint)).Distinct().ToList();
            _DistInterPoints.Sort();

            for (int i = 0; i < _DistInterPoints.Count; i++)
            {
                // Points are rebuilt along the line in order of distance from its start; the
                // result is empty if nothing crosses.
                _calPts.Add(_line.PointAtLength(_DistInterPoints.ElementAt(i)));
            }

            return _calPts;
        }

        ITxHorizontalStringer ITxSketcher.CreateHorizontalStringer(ITxNode startpt, ITxNode endpt)
        {
            // Any exception while copying the nodes or building the stringer is logged and turned
            // into null.
            try
            {
                TxNode startNode = new TxNode(startpt as TxNode);
                Point3D endNode = new TxNode(endpt as TxNode);

                return new TxHorizontalStringer(startNode, endNode);
            }
            catch (Exception ex)
            {
                Csrs.Common.Logger.Error(ex.Message);
            }

            return null;
        }

        ITxHorizontalStringer ITxSketcher.CreateHorizontalStringer(double[] startpt, double[] endpt)
        {
            // Unlike the node overload, this one passes the entity collection and does not catch
            // exceptions.
            return new TxHorizontalStringer(Entities, new TxNode(startpt),new TxNode(endpt));
        }

        bool ITxSketcher.AddHorizontalStringer(ITxHorizontalStringer line)
        {
            // Horizontal stringers are always added to and removed from the left view.
            return AddComponent(line, "HorizontalStringer", EViewports.LeftView);
        }

        bool ITxSketcher.RemoveHorizontalStringer(ITxHorizontalStringer line)
        {
            return RemoveComponent(line, EViewports.LeftView);
        }
        ITxNode ITxSketcher.GetFirstIntersecionPoint(ITxNode _startNode, ITxNode _endNode, List<ITxWire> _FacePlateList)
        {
            var _sLine = new Line(_startNode as Point3D, _endNode as Point3D);

            // When no face plate is crossed, the end node's X and Z are returned as a new node.
            ITxNode def = new TxNode(_endNode.GetX(), _endNode.GetZ());

            // Plates are tried in list order, and the first plate that intersects supplies the
            // first point the intersection call returns, which is not necessarily the one nearest
            // the start.
            foreach (var _item in _FacePlateList)
            {
                var _intPts = Curve.Intersection(_item as ICurve, _sLine);
                if (_intPts.Count() > 0)
                {
                    def = new TxNode(_intPts.First().ToArray());
                    return def;
                }
            }
            return def;
        }
        #endregion
    }
}
