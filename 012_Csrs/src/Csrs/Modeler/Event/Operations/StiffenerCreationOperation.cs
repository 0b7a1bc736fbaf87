/*
 * Lets the user lay out a stiffener in the YZ plane by clicking two existing entities in the
 * viewport, and hands the result on as a StiffenerCreationEventArgs. OnMouseClick finds the entity
 * under the cursor and sorts it by interface into one of six reference kinds. It fills the start
 * fields on the first pick and the end fields on the second, projecting each point onto the picked
 * curve. While Ctrl is held, OnMouseMove draws a dashed cross of guide lines at the cursor, and
 * once a start point exists it stores a snapped point in m_currentPoint, which the second pick
 * uses in place of the click location. The second pick calls CompleteOperation, and
 * GetCompletedEventArgs copies the picked state and clears both points so that the next click
 * starts a new stiffener.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Modeler.Constants;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Interfaces.ILongitudinal;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Transverse;
using Csrs.Modeler.Utilities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Windows.Forms;
using EReferenceLocation = Csrs.Common.CommonEntities.Enumeration.TxLimitEnum;

namespace Csrs.Modeler.Event.Operations
{
    internal class StiffenerCreationOperation : BaseOperations
    {
        /// <summary>
        /// Start and end of the stiffener in world coordinates, null until picked. The click
        /// branches test only these two: when both are null the click is a first pick, and when
        /// only the second is null it is an end pick.
        /// </summary>
        private Point3D m_firstPoint;
        private Point3D m_secondPoint;
        /// <summary>
        /// Identifiers of the picked start and end entities: StiffenerID for a longitudinal
        /// stiffener, and the ManualIDGenerator value for the other kinds.
        /// </summary>
        private int m_startSegmentId;
        private int m_endSegmentid;
        /// <summary>
        /// Reference kind of each end, set from the picked entity's interface: Vertical for
        /// ILongStiffener, Frame for ITxStiffenerProperty, Deck for ILongStrake, BottomShell for
        /// ITxHorizontalStringer, XBulkHead for ITxWire and TrippingBracket for ITxTrippingBracket.
        /// Each click branch looks only at its own entity, so the two ends can be of different
        /// kinds.
        /// </summary>
        private EReferenceLocation m_startType;
        private EReferenceLocation m_endType;
        private IEntity m_startEntity;
        private IEntity m_endEntity;
        /// <summary>
        /// Cursor position on the YZ plane from the last mouse move. It becomes the snapped point
        /// when Ctrl is held after a first pick, and null when Ctrl is not held, which makes the
        /// second click fall back to its own screen location.
        /// </summary>
        private Point3D m_currentPoint;

        /// <summary>
        /// Hold the guide lines drawn by the last mouse move so that the next move can remove
        /// them.
        /// </summary>
        private Line m_oldVerGuide;
        private Line m_oldHorGuide;

        public StiffenerCreationOperation(ViewportLayout viewport) : base(viewport)
        {
        }

        internal override bool IsPersisted => true;

        /// <summary>
        /// Copies each picked value into new event arguments; the points go in as new Point3D
        /// objects, so the arguments keep their coordinates after the fields are cleared below.
        /// </summary>
        protected override CompletedEventArgs GetCompletedEventArgs()
        {
            var args = new StiffenerCreationEventArgs("StiffenerLine")
            {
                FirstPoint = new Point3D(m_firstPoint),
                SecondPoint = new Point3D(m_secondPoint),
                StartSegmentId = m_startSegmentId,
                EndSegmentId = m_endSegmentid,
                StartType = m_startType,
                EndType = m_endType,
                StartEntity = m_startEntity,
                EndEntity = m_endEntity,
            };
            // Clearing only the points is enough to restart, because the click branches test
            // nothing else; the identifiers, types and entities are overwritten by the next picks.
            m_firstPoint = null;
            m_secondPoint = null;

            return args;
        }

        protected override CancelEventArgs GetCancelledEventArgs()
        {
            return new CancelEventArgs("");
        }

        public override void OnMouseDown(MouseDownEventArgs e)
        {

        }

        public override void OnMouseMove(MouseMoveEventArgs e)
        {
            Point3D verPoint;
            Point3D horPoint;
            Line verLine = null;
            Line horLine = null;
            bool isCrossvisible = true;

            // Used only for the snap at the end of this method.
            var sketcher = CsrsFrameworkHelper.ResolveContainerObject<ITxSketcher>();

            var entityUnderMouse = m_viewPort.GetEntityUnderMouseCursor(e.Location);
            // Projects the cursor onto the YZ plane, so only Y and Z vary between cursor
            // positions.
            m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_currentPoint);

            // With Ctrl held, the previous guide cross is replaced by a new one centred on the
            // cursor.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                // The old guides are removed first, so only one cross is in the viewport at any
                // time.
                m_viewPort.Entities.Remove(m_oldVerGuide);
                m_viewPort.Entities.Remove(m_oldHorGuide);
                // verPoint and horPoint are the two Y ends of horLine, and plusPoint and
                // minusPoint are the two Z ends of verLine; each guide runs 2000 units to either
                // side of the cursor. For a cursor at (0, 100, 50), horLine goes from (0, 2100,
                // 50) to (0, -1900, 50) and verLine from (0, 100, 2050) to (0, 100, -1950).
                verPoint = new Point3D(m_currentPoint.X, m_currentPoint.Y + 2000, m_currentPoint.Z);
                horPoint = new Point3D(m_currentPoint.X, m_currentPoint.Y - 2000, m_currentPoint.Z);
                var plusPoint = new Point3D(m_currentPoint.X, m_currentPoint.Y, m_currentPoint.Z + 2000);
                var minusPoint = new Point3D(m_currentPoint.X, m_currentPoint.Y, m_currentPoint.Z - 2000);
                verLine = new Line(plusPoint, minusPoint);
                horLine = new Line(verPoint, horPoint);
                verLine.LineTypeMethod = colorMethodType.byLayer;
                // A dash pattern of a 100-unit dash followed by a 100-unit gap, shared by both
                // guides.
                float[] dshstyle = new float[2];
                dshstyle[0] = (float)100.0;
                dshstyle[1] = (float)-100.0;
                verLine.LineTypePattern = dshstyle;
                horLine.LineTypeMethod = colorMethodType.byLayer;
                horLine.LineTypePattern = dshstyle;
                m_viewPort.Entities.Add(verLine, LayerNames.DefaultLayer);
                m_viewPort.Entities.Add(horLine, LayerNames.DefaultLayer);
                // The lines are regenerated and kept for the refresh. The next mouse move removes
                // them, so they do not remain as model entities.
                verLine.Regen(0.01);
                horLine.Regen(0.01);

                // Kept so that the next move, a click or ResetOperation removes exactly these two
                // entities.
                m_oldVerGuide = verLine;
                m_oldHorGuide = horLine;
                isCrossvisible = true;

                m_viewPort.Refresh();
            }
            else
            {
                // Without Ctrl, the cross is removed and m_currentPoint is cleared, so no snap
                // applies and the next click uses its own location.
                m_viewPort.Entities.Remove(m_oldVerGuide);
                m_viewPort.Entities.Remove(m_oldHorGuide);
                m_oldVerGuide = null;
                m_oldHorGuide = null;

                verLine = null;
                horLine = null;
                isCrossvisible = false;
                m_currentPoint = null;
                m_viewPort.Refresh();
            }

            // The snap applies only while Ctrl is held and the first point is set without the
            // second. GetArthoPoint then aligns the cursor perpendicular to the first point.
            if (isCrossvisible && m_firstPoint != null && m_secondPoint == null)
            {
                m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_currentPoint);
                // The snapped point replaces the raw cursor, and the frame, strake, stringer, wire
                // and bracket branches take it as their end point on the next click before
                // projecting it onto the curve.
                m_currentPoint = sketcher.GetArthoPoint(m_firstPoint, m_currentPoint);
            }

        }

        public override void OnMouseUp(MouseUpEventArgs e)
        {

        }

        public override void OnMouseClick(MouseClickEventArgs e)
        {
            // The guide lines cross at the cursor, so they are taken out before the pick; the
            // next mouse move draws them again.
            m_viewPort.Entities.Remove(m_oldVerGuide);
            m_viewPort.Entities.Remove(m_oldHorGuide);
            Entity entity = null;
            // Index of the entity under the cursor, or -1 when there is none, in which case the
            // click changes nothing.
            var entitityId = m_viewPort.GetEntityUnderMouseCursor(e.Location);
            if (entitityId != -1)
            {
                entity = m_viewPort.Entities[entitityId];
                // The picked entity stays selected; nothing in this class clears the flag.
                entity.Selected = true;

                // Only entities with no EntityData take part in picking; any other entity is
                // selected but adds no point.
                if (null == entity.EntityData)
                {
                    //Longitudinal Geometries

                    if (entity is ILongStiffener)
                    {
                        // The branches are tested in order, so an entity that implements more than
                        // one of these interfaces is handled by the first that matches. A
                        // longitudinal stiffener gives its StartPt instead of the click location,
                        // on both picks, so the Ctrl snap plays no part here.
                        var longEntity = m_viewPort.Entities[entitityId] as ILongStiffener;

                        if (m_firstPoint == null && m_secondPoint == null)
                        {
                            m_firstPoint = new Point3D(longEntity.StartPt.X, longEntity.StartPt.Y, longEntity.StartPt.Z);
                            m_startSegmentId = longEntity.StiffenerID;
                            m_startType = EReferenceLocation.Vertical;
                            m_startEntity = longEntity;
                            // ClosestPointTo gives the curve parameter t of the nearest point, and
                            // PointAt(t) turns it back into a point that lies on the curve.
                            var curve = entity as ICurve;
                            if (curve != null)
                            {
                                curve.ClosestPointTo(m_firstPoint, out var t);
                                m_firstPoint = curve.PointAt(t);
                            }
                        }
                        else if (m_secondPoint == null)
                        {
                            // End pick on a longitudinal stiffener: the end fields are filled as
                            // for the start, and the operation completes whether or not the entity
                            // is an ICurve.
                            m_endSegmentid = longEntity.StiffenerID;
                            m_endType = EReferenceLocation.Vertical;
                            m_secondPoint = new Point3D(longEntity.StartPt.X, longEntity.StartPt.Y, longEntity.StartPt.Z);
                            m_endEntity = longEntity;
                            var curve = entity as ICurve;
                            if (curve != null)
                            {
                                curve.ClosestPointTo(m_secondPoint, out var t);
                                m_secondPoint = curve.PointAt(t);
                            }
                            CompleteOperation(true);
                        }
                    }
                    else if (entity is ITxStiffenerProperty)
                    {
                        // Frame branch: the start point is the click position on the YZ plane, and
                        // the identifier, type and entity are recorded before the curve check and
                        // whatever its outcome.
                        var stiffener = m_viewPort.Entities[entitityId] as ITxStiffenerProperty;
                        if (m_firstPoint == null && m_secondPoint == null)
                        {
                            m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_firstPoint);
                            m_startSegmentId = ManualIDGenerator.GetID(stiffener);
                            m_startType = EReferenceLocation.Frame;
                            m_startEntity = stiffener;
                            var curve = entity as ICurve;
                            if (curve != null)
                            {
                                // Snaps the click onto the frame. For a straight frame along Z =
                                // 50, a click at (0, 105, 48) becomes (0, 105, 50).
                                curve.ClosestPointTo(m_firstPoint, out var t);
                                m_firstPoint = curve.PointAt(t);
                            }
                        }

                        else if (m_secondPoint == null)
                        {
                            // A stored m_currentPoint exists only while Ctrl was held on the last
                            // move, so the end is either the snapped point or the click location;
                            // either way it is then projected onto the curve.
                            if (m_currentPoint == null)
                            {
                                m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_secondPoint);
                            }
                            else
                            {
                                m_secondPoint = m_currentPoint;
                            }
                            var curve = entity as ICurve;
                            if (curve != null)
                            {
                                // Here and in the branches below, the end is recorded and the
                                // operation completed only when the entity is an ICurve.
                                m_endSegmentid = ManualIDGenerator.GetID(stiffener);
                                m_endType = EReferenceLocation.Frame;
                                m_endEntity = stiffener;
                                curve.ClosestPointTo(m_secondPoint, out var t);
                                m_secondPoint = curve.PointAt(t);
                                CompleteOperation(true);
                            }
                        }

                    }
                    else if (entity is ILongStrake)
                    {
                        // The strake, stringer, wire and bracket branches follow the frame
                        // pattern, except that their start identifier, type and entity are
                        // recorded only inside the curve check.
                        var strake = m_viewPort.Entities[entitityId] as ILongStrake;

                        if (m_firstPoint == null && m_secondPoint == null)
                        {
                            m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_firstPoint);
                            var curve = entity as ICurve;
                            if (curve != null)
                            {
                                m_startSegmentId = ManualIDGenerator.GetID(strake);
                                m_startType = EReferenceLocation.Deck;
                                m_startEntity = strake;
                                curve.ClosestPointTo(m_firstPoint, out var t);
                                m_firstPoint = curve.PointAt(t);
                            }
                        }
                        else if (m_secondPoint == null)
                        {
                            if (m_currentPoint == null)
                            {
                                m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_secondPoint);
                            }
                            else
                            {
                                m_secondPoint = m_currentPoint;
                            }
                            var curve = entity as ICurve;
                            if (curve != null)
                            {
                                m_endSegmentid = ManualIDGenerator.GetID(strake);
                                m_endType = EReferenceLocation.Deck;
                                m_endEntity = strake;
                                curve.ClosestPointTo(m_secondPoint, out var t);
                                m_secondPoint = curve.PointAt(t);
                                CompleteOperation(true);
                            }
                        }
                    }
                    //Transverse Geometries
                    else if (entity is ITxHorizontalStringer)
                    {
                        // Transverse stringer: ends picked on it are tagged BottomShell.
                        var txStringer = m_viewPort.Entities[entitityId] as ITxHorizontalStringer;

                        if (m_firstPoint == null && m_secondPoint == null)
                        {
                            m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_firstPoint);
                            var curve = entity as ICurve;
                            if (curve != null)
                            {
                                m_startSegmentId = ManualIDGenerator.GetID(txStringer);
                                m_startType = EReferenceLocation.BottomShell;
                                m_startEntity = txStringer;
                                curve.ClosestPointTo(m_firstPoint, out var t);
                                m_firstPoint = curve.PointAt(t);
                            }
                        }
                        else if (m_secondPoint == null)
                        {
                            if (m_currentPoint == null)
                            {
                                m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_secondPoint);
                            }
                            else
                            {
                                m_secondPoint = m_currentPoint;
                            }
                            var curve = entity as ICurve;
                            if (curve != null)
                            {
                                m_endSegmentid = ManualIDGenerator.GetID(txStringer);
                                m_endType = EReferenceLocation.BottomShell;
                                m_endEntity = txStringer;
                                curve.ClosestPointTo(m_secondPoint, out var t);
                                m_secondPoint = curve.PointAt(t);
                                CompleteOperation(true);
                            }
                        }
                    }
                    else if (entity is ITxWire)
                    {
                        // Wire: ends picked on it are tagged XBulkHead.
                        var wire = m_viewPort.Entities[entitityId] as ITxWire;

                        if (m_firstPoint == null && m_secondPoint == null)
                        {
                            m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_firstPoint);
                            var curve = entity as ICurve;
                            if (curve != null)
                            {
                                m_startSegmentId = ManualIDGenerator.GetID(wire);
                                m_startEntity = wire;
                                curve.ClosestPointTo(m_firstPoint, out var t);
                                m_firstPoint = curve.PointAt(t);
                                m_startType = EReferenceLocation.XBulkHead;
                            }
                        }
                        else if (m_secondPoint == null)
                        {
                            if (m_currentPoint == null)
                            {
                                m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_secondPoint);
                            }
                            else
                            {
                                m_secondPoint = m_currentPoint;
                            }
                            var curve = entity as ICurve;
                            if (curve != null)
                            {
                                m_endSegmentid = ManualIDGenerator.GetID(wire);
                                m_endType = EReferenceLocation.XBulkHead;
                                m_endEntity = wire;
                                curve.ClosestPointTo(m_secondPoint, out var t);
                                m_secondPoint = curve.PointAt(t);
                                CompleteOperation(true);
                            }
                        }
                    }
                    else if (entity is ITxTrippingBracket)
                    {
                        // Tripping bracket is the last branch; an entity that matches none of the
                        // six interfaces is selected but adds no pick.
                        var trip = m_viewPort.Entities[entitityId] as ITxTrippingBracket;

                        if (m_firstPoint == null && m_secondPoint == null)
                        {
                            m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_firstPoint);
                            var curve = entity as ICurve;
                            if (curve != null)
                            {
                                m_startSegmentId = ManualIDGenerator.GetID(trip);
                                m_startType = EReferenceLocation.TrippingBracket;
                                m_startEntity = trip;
                                curve.ClosestPointTo(m_firstPoint, out var t);
                                m_firstPoint = curve.PointAt(t);
                            }
                        }
                        else if (m_secondPoint == null)
                        {
                            if (m_currentPoint == null)
                            {
                                m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out m_secondPoint);
                            }
                            else
                            {
                                m_secondPoint = m_currentPoint;
                            }
                            var curve = entity as ICurve;
                            if (curve != null)
                            {
                                m_endSegmentid = ManualIDGenerator.GetID(trip);
                                m_endType = EReferenceLocation.TrippingBracket;
                                m_endEntity = trip;
                                curve.ClosestPointTo(m_secondPoint, out var t);
                                m_secondPoint = curve.PointAt(t);
                                CompleteOperation(true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears base state, both points and the guide lines so that the next click starts a new
        /// first pick.
        /// </summary>
        public override void ResetOperation()
        {
            ClearOperation();
            // Identifiers, types, entities and m_currentPoint are left as they are. The next picks
            // overwrite the first three, and every mouse move either sets or clears
            // m_currentPoint.
            m_firstPoint = m_secondPoint = null;
            m_viewPort.Entities.Remove(m_oldVerGuide);
            m_viewPort.Entities.Remove(m_oldHorGuide);
            m_oldVerGuide = m_oldHorGuide = null;
        }
    }
}
