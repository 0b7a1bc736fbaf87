/*
 * Four MouseEventArgs subclasses that add no data of their own, so handlers can tell up, down,
 * move and click events apart by type. Each class has a constructor that takes the fields one by
 * one and a copy constructor.
 */
using System.Windows.Forms;


namespace Csrs.Modeler.Event
{
    public class MouseUpEventArgs : MouseEventArgs
    {
        public MouseUpEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
        }
        /// <summary>
        /// Copies button, clicks, X, Y and delta from an existing MouseEventArgs. e must not be
        /// null, since its properties are read in the base call.
        /// </summary>
        public MouseUpEventArgs (MouseEventArgs e) : base(e.Button,e.Clicks,e.X,e.Y,e.Delta)
        {
        }
    }
    public class MouseDownEventArgs : MouseEventArgs
    {
        public MouseDownEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
        }
        public MouseDownEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
        }
    }
    public class MouseMoveEventArgs : MouseEventArgs
    {
        public MouseMoveEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
        }
        public MouseMoveEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
        }
    }
    public class MouseClickEventArgs : MouseEventArgs
    {
        public MouseClickEventArgs(MouseButtons button, int clicks, int x, int y, int delta)
            : base(button, clicks, x, y, delta)
        {
        }
        public MouseClickEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
        }
    }
}
