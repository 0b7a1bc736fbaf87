/*
 * Lets the user pick closed regions in a sketch by clicking inside them, and reports the boundary
 * segments of the picked regions when the operation completes. Each click is projected onto the YZ
 * plane and 360 long rays are cast from it; for each ray the nearest crossed sketch segment is
 * kept, and the sketcher turns these into a bounded set of segments. That set is stored as one
 * group and highlighted, or removed again if a stored group is entirely contained in it. Holding
 * Ctrl adds further regions. A right-click menu either completes the operation with the collected
 * groups or cancels it.
 */
using Csrs.Common;
using Csrs.Modeler.Interfaces.Transverse;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.Practices.Prism.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using ModifierKeys = System.Windows.Input.ModifierKeys;

namespace Csrs.Modeler.Event.Operations
{
    class RadialPickOperation : BaseOperations
    {
        /// <summary>
        /// World position of the last click, projected onto the YZ plane; it is the origin of every
        /// ray cast in CreateCircle.
        /// </summary>
        private Point3D m_clickedPoint;
        /// <summary>
        /// One inner list per picked region, as returned by the sketcher; a segment shared by two
        /// adjacent regions appears in both lists.
        /// </summary>
        private List<List<ITxSegment>> m_selectedSegments = new List<List<ITxSegment>>();
        /// <summary>
        /// Flat set of curves currently highlighted, used to toggle each curve on or off
        /// independently of the region groups.
        /// </summary>
        private List<ICurve> m_selectedCurves = new List<ICurve>();
        private List<ITxSegment> m_SelectedSegmentsList = new List<ITxSegment>();
        /// <summary>
        /// Last completion result, rebuilt on every call to GetCompletedEventArgs.
        /// </summary>
        private CompletedEventArgs _CompletedEventArgs;

        /// <summary>
        /// Resolve sketcher object
        /// </summary>
        private ITxSketcher m_sketcher = CsrsFrameworkHelper.ResolveContainerObject<ITxSketcher>();

        private ILoggerFacade m_logger = CsrsFrameworkHelper.ResolveContainerObject<ILoggerFacade>();

        /// <summary>
        /// Replaces the viewport's context menu so that a right-click offers Create Boundary and
        /// Cancel; both handlers remove the menu again once they have run.
        /// </summary>
        public RadialPickOperation(ViewportLayout layout) : base(layout)
        {
            //Creating  Context Menu strip with custom button
            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
            ToolStripMenuItem createBoundaryMenuItem = new ToolStripMenuItem("Create Boundary");
            ToolStripMenuItem cancelMenuItem = new ToolStripMenuItem("Cancel");


            createBoundaryMenuItem.Click += CreateBoundaryMenuItem_Click;
            cancelMenuItem.Click += CancelMenuItem_Click;
            contextMenuStrip.Items.Add(createBoundaryMenuItem);
            contextMenuStrip.Items.Add(cancelMenuItem);
            m_viewPort.ContextMenuStrip = contextMenuStrip;
        }

        /// <summary>
        /// Unselects every grouped segment in the sketcher, then empties both the groups and the
        /// flat curve set, so the next click starts a new pick.
        /// </summary>
        private void ClearSelection()
        {
            if (m_selectedSegments.Count > 0)
            {
                var GetSelectedSegmentsList = m_selectedSegments.SelectMany(x => x).ToList();
                //reset sketcher
                m_sketcher.SetSelected(false, GetSelectedSegmentsList.ToArray());
            }
            m_selectedSegments.Clear();
            m_selectedCurves.Clear();
        }

        /// <summary>
        /// Collects every selectable entity that is both a sketch segment and a curve, casts rays
        /// from the clicked point and returns the distinct segments that some ray reaches first.
        /// The elapsed time since the stopwatch started is logged at debug level.
        /// </summary>
        private List<ITxSegment> GetClosedBoundary()
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            List<ICurve> lineSegments = new List<ICurve>();

            lineSegments.AddRange(m_viewPort.Entities.Where(segment => segment is ITxSegment && segment is ICurve && segment.Selectable).Select(segment => segment as ICurve));
            List<ICurve> _radialLines = CreateCircle(m_clickedPoint);
            List<ICurve> _boundedList = GetBoundedCurves(_radialLines, lineSegments);

            m_logger.Log("Time elapsed: " + stopwatch.ElapsedMilliseconds.ToString(), Category.Debug, Priority.High);
            List<ITxSegment> txSegments = new List<ITxSegment>();
            if (_boundedList != null && _boundedList.Count > 0)
            {
                foreach (var curve in _boundedList)
                {
                    var txSeg = curve as ITxSegment;
                    txSegments.Add(txSeg);
                }
            }
            return txSegments;
        }

        /// <summary>
        /// Creating lines that are draw anywhere you click
        /// </summary>
        /// <param name="clickedPt"></param>
        /// <returns></returns>
        private List<ICurve> CreateCircle(Point3D clickedPt)
        {
            // With r = 40000 and i running from 1 to 360 degrees, 360 rays are built. For example,
            // i = 90 gives cos ≈ 0 and sin = 1, so the end point's offsets are (clickedPt.X,
            // clickedPt.Y + 40000). The computed values go into the Y and Z coordinates of an end
            // point whose X is zero.
            List<ICurve> _lineSegments = new List<ICurve>();
            if (_lineSegments.Count > 0)
            {
                _lineSegments.Clear();
            }

            double pointX, pointY;
            int r = 40000;
            for (int i = 1; i < 361; i++)
            {
                pointX = clickedPt.X + r * Math.Cos(Math.PI * i / 180);
                pointY = clickedPt.Y + r * Math.Sin(Math.PI * i / 180);
                _lineSegments.Add(new Line(clickedPt, new Point3D(0, pointX, pointY)));
            }
            return _lineSegments;
        }

        /// <summary>
        /// Returns a list of lines intersected to the newly created lines when you click any area
        /// </summary>
        /// <param name="_radialLines"></param>
        /// <param name="_alllineSegments"></param>
        /// <returns></returns>
        private List<ICurve> GetBoundedCurves(List<ICurve> _radialLines, List<ICurve> _alllineSegments)
        {
            // Keyed by the curve's hash code, so a segment hit by many rays is kept once. A
            // segment that no ray hits is absent from the result.
            Dictionary<int, ICurve> _dict = new Dictionary<int, ICurve>();

            for (int i = 0; i < _radialLines.Count; i++)
            {
                ICurve _selectedLine = GetSelectedLine(_radialLines.ElementAt(i), _alllineSegments);
                if (_selectedLine != null && !_dict.ContainsKey(_selectedLine.GetHashCode()))
                {
                    _dict.Add(_selectedLine.GetHashCode(), _selectedLine);
                }
            }
            return _dict.Values.ToList();
        }

        /// <summary>
        /// For one ray, records, for each segment it crosses within a 1e-8 tolerance, the crossing
        /// nearest the ray's start (the clicked point), then lets GetSelectedSegments pick the
        /// segment with the nearest such crossing, i.e. the first wall the ray meets.
        /// </summary>
        private ICurve GetSelectedLine(ICurve _rayLine, List<ICurve> allLine)
        {
            Dictionary<ICurve, Point3D> _dict = new Dictionary<ICurve, Point3D>();
            for (int j = 0; j < allLine.Count; j++)
            {
                Point3D[] pts = Curve.Intersection(_rayLine, allLine.ElementAt(j), 1e-8);
                if (pts != null && pts.Length > 0)
                {
                    Point3D _clossedPoint = ClosedPoint(_rayLine.StartPoint, pts);
                    if (!_dict.ContainsKey(allLine.ElementAt(j)))
                    {
                        _dict.Add(allLine.ElementAt(j), _clossedPoint);
                    }
                }
            }
            return GetSelectedSegments(_dict, _rayLine.StartPoint);
        }
        /// <summary>
        /// Returns null when the ray crossed nothing. Otherwise it scans every candidate for the
        /// smallest distance from the click; the strict &lt; keeps the earlier candidate on ties.
        /// </summary>
        private ICurve GetSelectedSegments(Dictionary<ICurve, Point3D> _dict, Point3D _clikedPt)
        {
            if (_dict.Count > 0)
            {
                ICurve pickedSegment = _dict.Keys.First();
                Point3D _targetLine = _dict[pickedSegment];
                double minDist = Point3D.Distance(_clikedPt, _targetLine);

                for (int i = 1; i < _dict.Keys.Count; i++)
                {
                    if (Point3D.Distance(_clikedPt, _dict[_dict.Keys.ElementAt(i)]) < minDist)
                    {
                        minDist = Point3D.Distance(_clikedPt, _dict[_dict.Keys.ElementAt(i)]);
                        pickedSegment = _dict.Keys.ElementAt(i);
                    }
                }
                return pickedSegment;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Requires a non-empty array, which GetSelectedLine guarantees by checking Length &gt; 0.
        /// Of several crossings of one segment it returns the closest to the given point, keeping
        /// the first on ties.
        /// </summary>
        private Point3D ClosedPoint(Point3D _targetLine, Point3D[] _pts)
        {
            double minDist = Point3D.Distance(_targetLine, _pts[0]);
            Point3D _lastMinPoint = _pts[0];

            for (int i = 1; i < _pts.Length; i++)
            {
                if (Point3D.Distance(_targetLine, _pts[i]) < minDist)
                {
                    minDist = Point3D.Distance(_targetLine, _pts[i]);
                    _lastMinPoint = _pts[i];
                }
            }
            return _lastMinPoint;
        }

        protected override CompletedEventArgs GetCompletedEventArgs()
        {
            m_SelectedSegmentsList = m_selectedSegments.SelectMany(x => x).ToList();
            // Keeps only segments that occur exactly once across all groups, so edges shared by
            // two picked regions drop out. For example, regions {a, b, c, s} and {s, d, e, f}
            // yield {a, b, c, d, e, f}: the outline of their union.
            m_SelectedSegmentsList = m_SelectedSegmentsList.Where(item => m_SelectedSegmentsList.Count(p => p == item) == 1).ToList();
            RadialSelectOperationEventArgs radialSelectOperationEventArgs = new RadialSelectOperationEventArgs("RadialSelect", m_SelectedSegmentsList);
            _CompletedEventArgs = new CompletedEventArgs(radialSelectOperationEventArgs);
            return _CompletedEventArgs;
        }

        /// <summary>
        /// Cancelling produces no event data.
        /// </summary>
        protected override CancelEventArgs GetCancelledEventArgs()
        {
            return null;
        }

        /// <summary>
        /// Press, move and release are ignored; picking is driven only by completed clicks.
        /// </summary>
        public override void OnMouseDown(MouseDownEventArgs e)
        {
        }

        public override void OnMouseMove(MouseMoveEventArgs e)
        {
        }

        public override void OnMouseUp(MouseUpEventArgs e)
        {
        }

        public override void OnMouseClick(MouseClickEventArgs e)
        {
            RadialSelect(e);
        }

        /////////////////////// w/ right click as End button
        /// <summary>
        /// Occur when cancel on Context menu clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelMenuItem_Click(object sender, EventArgs e)
        {
            // ResetOperation also clears the selection and completes with false, so cancelling
            // leaves nothing selected.
            CancelEnd(true);
            ResetOperation();
            m_viewPort.ContextMenuStrip = null;
        }

        /// <summary>
        /// Occurs when create boundary on Context menu clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CreateBoundaryMenuItem_Click(object sender, EventArgs e)
        {
            // Completion runs before ResetOperation, which clears m_selectedSegments, so anything
            // built from the selection during completion still sees the picked groups.
            CompleteOperation(true);
            ResetOperation();
            m_viewPort.ContextMenuStrip = null;
        }

        private void RadialSelect(System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // The click is mapped onto the YZ plane, the same plane the rays in CreateCircle
                // are built around.
                m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_clickedPoint);
                List<ITxSegment> closedSegments = new List<ITxSegment>();
                m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_clickedPoint);
                //Check if user is deselecting
                if (m_selectedSegments.Count > 0 && Keyboard.Modifiers != ModifierKeys.Control)
                {
                    //check if clicked site is found in selected segments
                    ITxNode clickNode = m_sketcher.CreateNode(m_clickedPoint.ToArray());
                    var selectedSegments = m_selectedSegments.SelectMany(x => x).ToList();
                    if (!m_sketcher.IsPointInPolygon(clickNode, selectedSegments))
                    {
                        CompleteOperation(false);
                    }
                    else
                    {
                        return;
                    }
                }
                // A new region is picked only when nothing is selected yet or Ctrl is held; any
                // other click calls CompleteOperation(false).
                if (m_selectedSegments.Count == 0 || (m_selectedSegments.Count >= 0 && Keyboard.Modifiers == ModifierKeys.Control))
                {
                    closedSegments = GetClosedBoundary();
                    // The sketcher turns the raw nearest-hit segments into the bounded segment set
                    // of the region; null entries are filtered out before use.
                    var segments = m_sketcher.GetBoundedSegments(closedSegments);
                    if (segments != null && segments.Count > 0)
                    {
                        var _lstSeg = segments.Where(curve => curve != null).Select(curve => curve).ToList();
                        // A stored group whose segments all appear in the new set is treated as
                        // the same region clicked again. That group is removed and its entities
                        // are unselected, rather than a duplicate being added.
                        var existingSegment = m_selectedSegments.FirstOrDefault(p => p.All(_lstSeg.Contains));


                        if (existingSegment == null)
                        {
                            m_selectedSegments.Add(_lstSeg);
                        }
                        else
                        {
                            m_selectedSegments.Remove(existingSegment);

                            existingSegment.ForEach(p =>
                            {
                                (p as Entity).Selected = false;
                            });
                        }
                        // Each curve toggles on its own against m_selectedCurves.
                        // Already-highlighted curves are unselected both on the entity and in the
                        // sketcher; others are selected in both places and recorded.
                        foreach (ICurve curve in _lstSeg)
                        {
                            if (m_selectedCurves.Contains(curve))
                            {
                                (curve as Entity).Selected = false;
                                IEntity txSegment = curve as Entity as IEntity;
                                m_sketcher.SetSelected(false, txSegment);
                                m_selectedCurves.Remove(curve);
                            }
                            else
                            {
                                Entity entity = curve as Entity;
                                entity.Selected = true;
                                IEntity txSegment = entity as IEntity;
                                m_sketcher.SetSelected(true, txSegment);
                                m_selectedCurves.Add(entity as ICurve);
                            }
                        }
                    }
                    else
                    {
                        // The click found no bounded region, so the operation completes with
                        // false.
                        CompleteOperation(false);
                    }
                }
                else
                {
                    CompleteOperation(false);
                }
                // Regenerates the viewport entities so selection changes are redrawn.
                m_viewPort.Entities.Regen();
            }
            catch (Exception ex)
            {
                // Any exception during picking is logged with its message only and not rethrown,
                // so the click simply ends.
                m_logger.Log(ex.Message, Common.CommonEntities.Enumeration.EnumCategory.Error, Common.CommonEntities.Enumeration.EnumPriority.Error);
            }
        }

        /// <summary>
        /// Clears all selection state and then completes with false.
        /// </summary>
        public override void ResetOperation()
        {
            //Clear selection when complete of win the process
            ClearSelection();
            CompleteOperation(false);
        }
    }
}
