/*
 * Base for the mouse-driven operations in the modeler view. Subclasses receive the view's mouse
 * down, move, up and click events and report their progress through two flags. Setting
 * IsOperationCompleted or IsOperationCancelled stores the flag and raises the matching event, with
 * args built by the subclass. That is how an operation hands its result to whoever subscribed. The
 * drawing plane is read from the view's grid once, at construction.
 */
using devDept.Eyeshot;
using devDept.Geometry;
using Csrs.Modeler.Event.Operations;

namespace Csrs.Modeler.Event.Operations
{
    internal abstract class BaseOperations
    {
        /// <summary>
        /// The view must be stored before the plane is read. GetPlane falls back to Plane.YZ when
        /// m_viewPort is null, so swapping these two lines would give every operation YZ instead of
        /// the grid's plane.
        /// </summary>
        public BaseOperations(ViewportLayout viewport)
        {
            m_viewPort = viewport;
            m_drawingPlane = GetPlane();
        }

        protected bool m_operationCompleted;
        protected bool m_operationCancelled;
        protected ViewportLayout m_viewPort;

        protected Plane m_drawingPlane;

        /// <summary>
        /// This is called on every set of IsOperationCompleted that has a subscriber. It must
        /// therefore build args both for a finished operation and for a single finished pick.
        /// </summary>
        protected abstract CompletedEventArgs GetCompletedEventArgs();
        protected abstract CancelEventArgs GetCancelledEventArgs();

        public event OnOperationCancelled OperationCancelled;
        public event OnOperationCompleted OperationCompleted;

        public abstract void OnMouseDown(MouseDownEventArgs e);
        public abstract void OnMouseMove(MouseMoveEventArgs e);
        public abstract void OnMouseUp(MouseUpEventArgs e);
        public abstract void OnMouseClick(MouseClickEventArgs e);

        internal virtual bool IsPersisted
        {
            get
            {
                return false;
            }
        }

        public virtual string OperationName
        {
            get
            {
                return string.Empty;
            }
        }

        #region Public Methods
        /// <summary>
        /// The setter raises OperationCompleted whatever value it is given, true or false. With no
        /// subscriber, setting it only stores the flag.
        /// </summary>
        public bool IsOperationCompleted
        {
            get
            {
                return m_operationCompleted;
            }
            set
            {
                m_operationCompleted = value;
                if (OperationCompleted != null)
                {
                    OperationCompleted(GetCompletedEventArgs());
                }
            }
        }

        public bool IsOperationCancelled
        {
            get
            {
                return m_operationCancelled;
            }
            set
            {
                m_operationCancelled = value;
                if (OperationCancelled != null)
                {
                    OperationCancelled(GetCancelledEventArgs());
                }
            }
        }

        /// <summary>
        /// Both flags are cleared directly rather than through the properties, so a reset raises
        /// neither event.
        /// </summary>
        public virtual void ResetOperation()
        {
            m_operationCompleted = false;
            m_operationCancelled = false;
        }

        /// <summary>The operations' short forms: ends the operation (raising OperationCompleted), and clears
        /// the completed and cancelled flags (not virtual: the operations' ResetOperation calls it).</summary>
        protected void CompleteOperation(bool completed) => IsOperationCompleted = completed;
        protected void ClearOperation()
        {
            m_operationCompleted = false;
            m_operationCancelled = false;
        }

        /// <summary>The operation ended (true) or one of its picks is done (false): OperationCompleted is raised either way.</summary>
        protected void OnCompleted(BaseOperations operation, bool end = false) => operation.CompleteOperation(end);

        /// <summary>The operation is given up (true), or a pick of it (false): OperationCancelled is raised either way.</summary>
        protected void OnCancelled(BaseOperations operation, bool end = false) => operation.IsOperationCancelled = end;

        protected void CancelEnd(bool end) => OnCancelled(this, end);

        /// <summary>
        /// This reads the property, so no event is raised.
        /// </summary>
        protected static bool IsCancelled(BaseOperations operation) => operation.IsOperationCancelled;

        /// <summary>Lets go of every entity selected in the view.</summary>
        protected static void DeSelectEntities(BaseOperations operation)
        {
            foreach (var entity in operation.m_viewPort.Entities)
                entity.Selected = false;
        }

        protected Plane GetPlane()
        {
            if (m_viewPort != null)
            {
                return m_viewPort.Grid.Plane;
            }
            return Plane.YZ;
        }
        #endregion
    }
}
