/*
 * Lets the user drag one end of the selected transverse seam line in the YZ plane and then snaps
 * the moved end onto the boundary or onto another seam. Initialize records the seam's original
 * ends and the boundary nodes, and places two marker points on the ends. OnMouseDown picks which
 * end moves, OnMouseMove drags it, and OnMouseUp validates the result. It then either restores the
 * old ends or snaps, measures the angle and finds the entity touching the moved end. Each path
 * ends with CompleteOperation, and GetCompletedEventArgs packs the fields set along the way into
 * an update-strake request.
 */
using Csrs.Common;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Transverse;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Csrs.Modeler.Event.Operations
{
    /// <summary>
    /// The constructor needs a selected TxSeamLine and a TxWire on the "Boundary" layer in the
    /// viewport; Initialize dereferences both without a null check.
    /// </summary>
    class ModifySeamOperation : BaseOperations
    {
        /// <summary>
        /// The seam being edited, taken as the first selected TxSeamLine at construction; all mouse
        /// handlers move its end points in place.
        /// </summary>
        TxSeamLine m_seamLine;
        Point3D m_clickPoint;
        Point3D m_Point;
        Point3D m_oldSeamStartPoint;
        Point3D m_oldSeamEndPoint;
        /// <summary>
        /// True when the start point is the dragged end and false when the end point is; it stays
        /// false until OnMouseDown matches the start, so by default the end point moves.
        /// </summary>
        bool m_checkPoint;
        devDept.Eyeshot.Entities.Point m_startPt;
        devDept.Eyeshot.Entities.Point m_endPt;
        /// <summary>
        /// Boundary vertices converted to TxNode, passed to CheckMoveSeamLine to test whether the
        /// seam may move.
        /// </summary>
        List<ITxNode> m_boundaryWire;
        /// <summary>
        /// Set only while a mouse move arrives with the left button held; OnMouseUp validates and
        /// snaps only when it is true, so a click without a drag just removes the markers.
        /// </summary>
        bool m_mouseDownMove;
        devDept.Eyeshot.Entities.Line m_oldSeamLine;
        /// <summary>
        /// Segment fields describe what the moved end lands on; only the pair for the dragged end
        /// is filled, so the other keeps 0 and null in the completed args.
        /// </summary>
        int m_startSegmentId = 0;
        string m_startSegmentName = null;
        int m_endSegmentId = 0;
        string m_endSegmentName = null;
        double m_angle;
        Common.CommonEntities.Enumeration.OffsetMethodsEnum m_offsetFrom;

        public ModifySeamOperation(ViewportLayout viewport) : base(viewport)
        {
            SetDefaultValue();
            Initialize();
        }
        private void SetDefaultValue()
        {
            m_offsetFrom = Csrs.Common.CommonEntities.Enumeration.OffsetMethodsEnum.RubberBand;
        }
        private void Initialize()
        {
            // Layer position is looked up by name; the boundary wire is then found as the first
            // TxWire on that layer.
            int index = m_viewPort.Layers.IndexOf("Boundary");
            // FirstOrDefault yields null when nothing is selected, and the StartPoint access below
            // would then throw.
            m_seamLine = m_viewPort.Entities.FirstOrDefault(p => p is TxSeamLine && p.Selected) as TxSeamLine;
            if (m_startPt == null)
            {
                // Marker points of size 6 sit on the seam's current ends; OnMouseDown turns the
                // grabbed one red, and every exit path removes both.
                m_startPt = new devDept.Eyeshot.Entities.Point(m_seamLine.StartPoint, 6);
                m_startPt.Color = System.Drawing.Color.Black;
                m_startPt.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byLayer;
            }
            if (m_endPt == null)
            {
                m_endPt = new devDept.Eyeshot.Entities.Point(m_seamLine.EndPoint, 6);
                m_endPt.Color = System.Drawing.Color.Black;
                m_endPt.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byLayer;
            }

            m_viewPort.Entities.Add(m_startPt);
            m_viewPort.Entities.Add(m_endPt);
            var transverseBoundary = m_viewPort.Entities.FirstOrDefault(p => p is TxWire && p.LayerIndex == index) as TxWire;

            // Each wire vertex's coordinates are copied into a new TxNode, giving the geometry
            // service a node list instead of Eyeshot points.
            m_boundaryWire = new List<ITxNode>();
            m_boundaryWire.AddRange(transverseBoundary.Vertices.Select(pts => new TxNode(pts.ToArray())));
            // The original ends are kept so a rejected move can put the seam back exactly where it
            // was.
            m_oldSeamStartPoint = m_seamLine.StartPoint;
            m_oldSeamEndPoint = m_seamLine.EndPoint;
            m_oldSeamLine = new devDept.Eyeshot.Entities.Line(m_oldSeamStartPoint, m_oldSeamEndPoint);
            m_viewPort.KeyUp += viewPort_KeyUp;
        }

        /// <summary>
        /// Escape only removes the two markers; it neither restores the seam nor completes the
        /// operation.
        /// </summary>
        private void viewPort_KeyUp(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    m_viewPort.Entities.Remove(m_startPt);
                    m_viewPort.Entities.Remove(m_endPt);
                    break;
            }
        }
        /// <summary>
        /// Packs the final seam coordinates, angle, landing segment and offset method into an
        /// update-strake request marked for publishing to siblings; it reads fields that OnMouseUp
        /// fills before calling CompleteOperation.
        /// </summary>
        protected override CompletedEventArgs GetCompletedEventArgs()
        {
            StrakeUpdateOperationEventArgs args = new StrakeUpdateOperationEventArgs("UpdateStrakeCommand",
                 Common.StrakeHelper.GetCoordinateInformation(m_seamLine), "RubberBanding");
            args.IsPublishToSibling = true;
            args.Angle = m_angle;
            args.StartSegmentId = m_startSegmentId;
            args.EndSegmentId = m_endSegmentId;
            args.StartSegmentName = m_startSegmentName;
            args.EndSegmentName = m_endSegmentName;
            args.Offset = m_offsetFrom;
            return args;
        }

        /// <summary>
        /// Cancelling carries an empty message and no seam data.
        /// </summary>
        protected override CancelEventArgs GetCancelledEventArgs()
        {
            return new CancelEventArgs("");
        }

        /// <summary>
        /// Decides which seam end the drag will move, or ends the operation when the press hits
        /// nothing usable.
        /// </summary>
        public override void OnMouseDown(MouseDownEventArgs e)
        {
            double t;
            // Returns the index of the entity under the cursor in Entities, or -1 when there is
            // none; -1 ends the operation right away.
            int layerIndex = m_viewPort.GetEntityUnderMouseCursor(e.Location);
            if (layerIndex == -1)
            {
                m_viewPort.Entities.Remove(m_startPt);
                m_viewPort.Entities.Remove(m_endPt);
                CompleteOperation(true);
                return;
            }
            var entity = m_viewPort.Entities[layerIndex];

            // The screen point is projected onto the YZ plane, the plane the whole transverse
            // section is edited in.
            m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_clickPoint);
            // When the press lands on a curve, the point is pulled onto that curve, so grabbing
            // the seam itself gives an exact point on it.
            if (entity is ICurve)
            {
                var curve = entity as ICurve;
                curve.ClosestPointTo(m_clickPoint, out t);
                m_clickPoint = curve.PointAt(t);
            }

            // Ends are grabbed within 20 world units, and the start is tested first. For example,
            // with the start at (0,0,0) and the end at (0,15,0), a press at (0,8,0) is 8 from the
            // start and picks the start, not the end.
            if (m_clickPoint.DistanceTo(m_seamLine.StartPoint) < 20)
            {
                m_seamLine.StartPoint = m_clickPoint;
                m_checkPoint = true;
                m_startPt.Color = Color.Red;
            }
            else if (m_clickPoint.DistanceTo(m_seamLine.EndPoint) < 20)
            {
                m_seamLine.EndPoint = m_clickPoint;
                m_checkPoint = false;
                m_endPt.Color = Color.Red;
            }
            else
            {
                // A press far from both ends ends the operation and deselects the seam without
                // moving it.
                m_viewPort.Entities.Remove(m_startPt);
                m_viewPort.Entities.Remove(m_endPt);
                CompleteOperation(true);
                m_seamLine.Selected = false;
            }
        }

        /// <summary>
        /// Rubber-bands the chosen end to the cursor while the left button is held, redrawing each
        /// step.
        /// </summary>
        public override void OnMouseMove(MouseMoveEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
            {
                int layerIndex = m_viewPort.GetEntityUnderMouseCursor(e.Location);
                m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_clickPoint);
                // No curve snapping happens here, unlike OnMouseDown; the end follows the raw YZ
                // projection and is snapped only on release.
                if(m_checkPoint == true)
                {
                    m_seamLine.StartPoint = m_clickPoint ;
                    m_seamLine.Regen(0.01);
                }
                else
                {
                    m_seamLine.EndPoint = m_clickPoint;
                    m_seamLine.Regen(0.01);
                }
                m_viewPort.Refresh();
                m_mouseDownMove = true;
            }
            else
            {
                m_mouseDownMove = false;
            }
        }

        /// <summary>
        /// Validates the dragged seam and either restores it with a message or snaps the moved end
        /// to the nearest seam or boundary crossing. It then records the angle and landing entity
        /// and completes.
        /// </summary>
        public override void OnMouseUp(MouseUpEventArgs e)
        {
            Entity seamPanelLineEnt = null;
            Entity longStrakeEnt = null;
            Entity prevNextSeamPanelLineEnt = null;
            List<Point3D> intersectionWithSeamLine = new List<Point3D>();
            ICurve seamLinePanelCurve;

            ITxSketcher geometry = CsrsFrameworkHelper.ResolveContainerObject<ITxSketcher>(null);
            m_viewPort.Entities.Remove(m_startPt);
            m_viewPort.Entities.Remove(m_endPt);

            // Without a drag nothing else happens; the markers are already gone, and the operation
            // stays open.
            if (m_mouseDownMove == true)
            {
                m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_Point);

                int indexBoundry = m_viewPort.Layers.IndexOf("Boundary");
                var transverseBoundary = m_viewPort.Entities.FirstOrDefault(p => p is TxWire && p.LayerIndex == indexBoundry) as TxWire;

                // The boundary vertices are appended again to the list built in Initialize before
                // it is passed to CheckMoveSeamLine.
                m_boundaryWire.AddRange(transverseBoundary.Vertices.Select(pts => new TxNode(pts.ToArray())));

                // The geometry service decides whether the seam at the release coordinate may move
                // within the boundary; a false result restores the old ends in the else branch at
                // the end of this method.
                if (geometry.CheckMoveSeamLine(geometry.GetSeamFromCoordinate(new double[] { m_Point.X, m_Point.Y, m_Point.Z }), m_boundaryWire, Csrs.Modeler.Enum.EPlaneType.YZ))
                {
                    int indexSeam = m_viewPort.Layers.IndexOf("Seam");
                    // Collects every seam on the "Seam" layer; these are the lines the moved end
                    // may snap to.
                    var stableSeamPanelLineEnts = m_viewPort.Entities.Where(p => p is ITxSeamLine && p.LayerIndex == indexSeam).ToList();
                    stableSeamPanelLineEnts.Remove(m_seamLine); //remove the selected seam line, only left the stable seam line that belong to strakemodel(not suppressed)
                    m_viewPort.Entities.Add(transverseBoundary);
                    m_viewPort.Entities.AddRange(stableSeamPanelLineEnts); //re-add back stable seam line

                    //change shape of seampanellines
                    ICurve curve = transverseBoundary as ICurve;
                    double scaleFactor = (transverseBoundary.BoxSize.Diagonal) / m_seamLine.Length();
                    if (m_checkPoint)
                    {
                        m_seamLine.Scale(m_seamLine.EndPoint, scaleFactor * 2);
                    }
                    else
                    {
                        m_seamLine.Scale(m_seamLine.StartPoint, scaleFactor * 2);
                    }
                    List<Point3D> intersectionWithBoundary = new List<Point3D>();
                    // Because the line now spans the boundary, every crossing with the boundary
                    // wire on the dragged side is found here.
                    intersectionWithBoundary.AddRange(devDept.Eyeshot.Entities.Curve.Intersection(curve, m_seamLine)); // get intersection point with new seam line shape

                    List<double> distanceBetweenIntersectionPointAndStablePoint = new List<double>();
                    Point3D nearestPoint = new Point3D();
                    Dictionary<double, Point3D> intersectionPointsPt = new Dictionary<double, Point3D>();
                    // Crossings with all other seams are gathered into one list, and the nearest
                    // is chosen later.
                    foreach (var stableSeamPanelLineEnt in stableSeamPanelLineEnts)//get intersection point and points set with its distance between is stable point
                    {
                        seamLinePanelCurve = stableSeamPanelLineEnt as ICurve;
                        intersectionWithSeamLine.AddRange(devDept.Eyeshot.Entities.Curve.Intersection(m_seamLine, seamLinePanelCurve));
                    }
                    // Dependency is tested against a copy built from the original ends, not
                    // against the stretched line.
                    Csrs.Modeler.Transverse.TxSeamLine oldSeamLineSelected = new TxSeamLine(m_oldSeamStartPoint, m_oldSeamEndPoint);
                    if (CheckSeamDependency(stableSeamPanelLineEnts, oldSeamLineSelected))
                    {
                        // The seam is restored before the completed event fires, so listeners see
                        // it where it was.
                        m_seamLine.StartPoint = m_oldSeamStartPoint;
                        m_seamLine.EndPoint = m_oldSeamEndPoint;
                        m_seamLine.Regen(0.01);
                        CompleteOperation(true);
                        m_viewPort.Refresh();
                        IDialogService dialogService = CsrsFrameworkHelper.ResolveContainerObject<IDialogService>(null);
                        RaiseMessage("Modifying seam line is not allowed due dependent seam lines", "SE0011", dialogService, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        return;
                    }
                    else
                    {
                        // The stable point is the end that was not dragged; it stayed fixed during
                        // scaling.
                        Point3D stablePoint;
                        //for snapping
                        if (m_checkPoint == true)
                        {
                            stablePoint = m_seamLine.EndPoint;
                        }
                        else
                        {
                            stablePoint = m_seamLine.StartPoint;
                        }

                        // The fixed end usually lies on a seam or the boundary, so crossings equal
                        // to it are dropped to avoid snapping onto itself.
                        intersectionWithSeamLine.RemoveAll(item => item == stablePoint); //remove the point = stable point

                        intersectionWithBoundary.RemoveAll(item => item == stablePoint);
                        // Crossings are keyed by their distance to the fixed end; a second
                        // crossing at the same distance is skipped, so the first one found is
                        // kept.
                        foreach (Point3D point in intersectionWithSeamLine)
                        {
                            if (!intersectionPointsPt.ContainsKey(point.DistanceTo(stablePoint)))
                            {
                                distanceBetweenIntersectionPointAndStablePoint.Add(point.DistanceTo(stablePoint));
                                intersectionPointsPt.Add(point.DistanceTo(stablePoint), point);
                            }
                        }

                        // nearestPoint becomes the crossing with the smallest distance. For
                        // example, crossings 30 and 75 away from the fixed end give the one at 30.
                        if (intersectionPointsPt.Count > 0)
                        {
                            if (intersectionPointsPt.ContainsKey(distanceBetweenIntersectionPointAndStablePoint.Min()))
                            {
                                intersectionPointsPt.TryGetValue(distanceBetweenIntersectionPointAndStablePoint.Min(), out nearestPoint);
                            }
                        }

                        if (intersectionWithSeamLine.Count() > 0) //after remove the stable point, if seam intersections still exist, snap to the one closest to the stable point
                        {
                            if (m_checkPoint)
                            {
                                m_seamLine.StartPoint = nearestPoint;
                            }
                            else
                            {
                                m_seamLine.EndPoint = nearestPoint;
                            }
                        }
                        else if (intersectionWithBoundary.Count() > 0) //otherwise snap to the boundary intersection
                        {
                            if (m_checkPoint)
                            {
                                m_seamLine.StartPoint = intersectionWithBoundary[0];
                            }
                            else
                            {
                                m_seamLine.EndPoint = intersectionWithBoundary[0];
                            }
                        }

                        //update seam line length
                        m_seamLine.Regen(0.01);
                        //update angle
                        m_angle = GetAngle(m_seamLine.StartPoint, m_seamLine.EndPoint);

                        #region get and set offset to
                        // A 4×4 pixel rectangle at the moved end's screen position is used to find
                        // what that end now touches; the Rectangle grows right and down from the
                        // point rather than being centred on it.
                        Size size = new Size(4, 4);
                        if (m_checkPoint)
                        {
                            System.Drawing.Point hitStartPt = GetMousePt(m_seamLine.StartPoint);
                            System.Drawing.Rectangle rectAroundStartPt = new System.Drawing.Rectangle(hitStartPt, size);

                            // The loop keeps overwriting, so the last LongStrakes or TxSeamLine
                            // reported by the hit test is used.
                            foreach (int longStIndex in m_viewPort.GetAllCrossingEntities(rectAroundStartPt))
                            {
                                longStrakeEnt = m_viewPort.Entities[longStIndex];
                                if (longStrakeEnt is LongStrakes || longStrakeEnt is TxSeamLine)
                                {
                                    seamPanelLineEnt = longStrakeEnt;
                                }
                            }
                            if (seamPanelLineEnt != null)
                            {
                                if (seamPanelLineEnt is LongStrakes)
                                {
                                    var longStr = seamPanelLineEnt as LongStrakes;
                                    if (longStr != null)
                                    {
                                        // A long strake supplies only its name; the segment ID
                                        // keeps its previous value.
                                        m_startSegmentName = longStr.Name;

                                    }
                                }
                                else
                                {
                                    var seamLineModel = seamPanelLineEnt as ITxSeamLine;
                                    if (seamLineModel != null)
                                    {
                                        m_startSegmentName = seamLineModel.Name;
                                        m_startSegmentId = seamLineModel.ID;
                                    }
                                }
                            }

                        }
                        else
                        {
                            // Mirrors the start-point branch for a dragged end point and fills the
                            // end segment fields instead.
                            System.Drawing.Point hitEndPt = GetMousePt(m_seamLine.EndPoint);
                            System.Drawing.Rectangle rectAroundEndPt = new System.Drawing.Rectangle(hitEndPt, size);
                            foreach (int longStIndex in m_viewPort.GetAllCrossingEntities(rectAroundEndPt))
                            {
                                longStrakeEnt = m_viewPort.Entities[longStIndex];
                                if (longStrakeEnt is LongStrakes || longStrakeEnt is TxSeamLine)
                                {
                                    prevNextSeamPanelLineEnt = longStrakeEnt;
                                }
                            }
                            if (prevNextSeamPanelLineEnt != null)
                            {
                                if (prevNextSeamPanelLineEnt is LongStrakes)
                                {
                                    var longStr = prevNextSeamPanelLineEnt as LongStrakes;
                                    if (longStr != null)
                                    {
                                        m_endSegmentName = longStr.Name;

                                    }
                                }
                                else
                                {
                                    var seamLineModel = prevNextSeamPanelLineEnt as ITxSeamLine;
                                    if (seamLineModel != null)
                                    {
                                        m_endSegmentName = seamLineModel.Name;
                                        m_endSegmentId = seamLineModel.ID;
                                    }
                                }
                            }
                        }
                        #endregion

                        // Completing here makes GetCompletedEventArgs publish the snapped
                        // coordinates and the segment data just gathered.
                        CompleteOperation(true);
                        m_viewPort.Refresh();
                    }
                }
                else
                {
                    // A move rejected by CheckMoveSeamLine restores the recorded ends, completes,
                    // and then shows the SE0012 information message.
                    m_seamLine.StartPoint = m_oldSeamStartPoint;
                    m_seamLine.EndPoint = m_oldSeamEndPoint;
                    m_seamLine.Regen(0.01);
                    CompleteOperation(true);
                    m_viewPort.Refresh();
                    RaiseMessage("Information", "SE0012", CsrsFrameworkHelper.ResolveContainerObject<IDialogService>(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                }
            }
        }

        /// <summary>
        /// Looks up the message text by ID and shows it through the given dialog service with the
        /// supplied title, buttons and icon.
        /// </summary>
        private void RaiseMessage(string msgTitle, string msgID,IDialogService dialogService, System.Windows.MessageBoxButton msgButton, System.Windows.MessageBoxImage msgImage)
        {
            string resourceValue = CsrsFrameworkHelper.GetErrorMessage(msgID);
            dialogService.ShowMessageBox(msgTitle, resourceValue, msgButton, msgImage);
        }

        /// <summary>
        /// Returns true when CheckSeamLine1InSeamLine2 holds for any entity in the list against the
        /// selected seam. Null entities are skipped, a null selected seam gives false, and an empty
        /// list gives false.
        /// </summary>
        public bool CheckSeamDependency(List<Entity> seamList, Csrs.Modeler.Interfaces.Transverse.ITxSeamLine seamLineSelected)
        {
            ITxSketcher geometry = CsrsFrameworkHelper.ResolveContainerObject<ITxSketcher>(null);
            bool checkSeamLine1InSeamLine2 = false;
            // Every entry is checked even after a match; entries that are not ITxSeamLine reach
            // the service as null through the as cast.
            foreach (var item in seamList)
            {
                if (item != null)
                {
                    if (seamLineSelected != null)
                    {
                        if (geometry.CheckSeamLine1InSeamLine2(item as ITxSeamLine, seamLineSelected))
                        {
                            checkSeamLine1InSeamLine2 = true;
                        }
                    }
                }
            }
            return checkSeamLine1InSeamLine2;
        }

        /// <summary>
        /// Returns the seam's angle in degrees as 180 minus the direction angle of the line in the
        /// (Y, Z) plane.
        /// </summary>
        public double GetAngle(Point3D startPoint, Point3D endPoint)
        {
            double difAngle = 0;
            // Y and Z are placed in the X and Y slots so that AngleInXY measures the YZ direction.
            // For example, a start at (0,0,0) and an end at (0,1,1) give a direction (1,1) of 45
            // degrees, so the method returns 135.
            var horizon = new Line(new Point3D(startPoint.Y, startPoint.Z), (new Point3D(endPoint.Y, endPoint.Z)));

            difAngle = horizon.Direction.AngleInXY * 180 / Math.PI;
            return 180 - difAngle;
        }
        /// <summary>
        /// Converts a world point to a window pixel for the rectangle hit test in OnMouseUp.
        /// </summary>
        private System.Drawing.Point GetMousePt(Point3D pt)
        {
            System.Drawing.Point hitPt;
            hitPt = new System.Drawing.Point();
            var Ptsreen = m_viewPort.WorldToScreen(pt.X, pt.Y, pt.Z);
            hitPt.X = (int)Ptsreen.X;
            // Y is mirrored against the viewport height, so the value from WorldToScreen is
            // measured from the top edge, as GetAllCrossingEntities expects.
            hitPt.Y = m_viewPort.Height - ((int)Ptsreen.Y);
            return hitPt;
        }

        /// <summary>
        /// Clicks need no handling of their own; pressing, dragging and releasing are handled in
        /// the other three mouse handlers.
        /// </summary>
        public override void OnMouseClick(MouseClickEventArgs e)
        {

        }
    }
}
