using Csrs.Modeler.Interfaces.Transverse;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System.Windows.Forms;

namespace Csrs.Modeler.Event.Operations
{
    /// <summary>
    /// The transverse sketcher's offset line (the "OffsetLine" tool; written from the selection
    /// manager's table, the sketcher's OffsetLine step and the operations beside it): the first
    /// left click picks a line, the second gives the side and the distance of its offset copy.
    /// A right click cancels.
    /// </summary>
    internal class OffsetLineOperation : BaseOperations
    {
        private ITxSegment m_originalLine;
        private double m_offset;
        private bool m_direction;

        public OffsetLineOperation(ViewportLayout viewport) : base(viewport)
        {
        }

        internal ITxSegment OriginalLine => m_originalLine;
        internal double Offset => m_offset;
        /// <summary>True when the offset goes toward negative X of the drawing plane (the sketcher's OffsetLine reads it so).</summary>
        internal bool Direction => m_direction;

        protected override CompletedEventArgs GetCompletedEventArgs() =>
            new CompletedEventArgs(new OffsetLineOperationEventArgs("OffsetLine", m_originalLine, m_offset, m_direction));

        protected override CancelEventArgs GetCancelledEventArgs() => new CancelEventArgs("OffsetLine");

        public override void ResetOperation()
        {
            base.ResetOperation();
            m_originalLine = null;
            m_offset = 0;
        }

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
            if (e.Button == MouseButtons.Right)
            {
                OnCancelled(this, true);
                return;
            }
            if (e.Button != MouseButtons.Left)
                return;

            if (m_originalLine == null)
            {
                // Only a line of the sketch can be offset; a click beside it picks nothing.
                int index = m_viewPort.GetEntityUnderMouseCursor(e.Location);
                if (index != -1 && m_viewPort.Entities[index] is ITxLine line && line is ITxSegment segment)
                {
                    m_originalLine = segment;
                    m_viewPort.Entities[index].Selected = true;
                }
                return;
            }

            // The distance of the click from the line is the offset; the side it lies on (along the
            // X axis of the drawing plane, as the operations draw in YZ) the direction.
            m_viewPort.ScreenToWorld(e.Location, Plane.YZ, out Point3D point);
            var curve = (ICurve)m_originalLine;
            curve.ClosestPointTo(point, out double t);
            Point3D foot = curve.PointAt(t);
            m_offset = foot.DistanceTo(point);
            m_direction = Vector3D.Dot(point - foot, Plane.YZ.AxisX) < 0;
            DeSelectEntities(this);
            OnCompleted(this, true);
        }
    }

    /// <summary>The line to offset, the distance and the side (true: toward negative X).</summary>
    public class OffsetLineOperationEventArgs : BaseOperationEventArgs
    {
        public OffsetLineOperationEventArgs(string commandName, ITxSegment originalLine, double offset, bool direction) : base(commandName)
        {
            OriginalLine = originalLine;
            Offset = offset;
            Direction = direction;
        }

        public ITxSegment OriginalLine { get; }
        public double Offset { get; }
        public bool Direction { get; }
    }
}
