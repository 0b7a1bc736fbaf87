/*
 * Waits for a click on a longitudinal stiffener and then completes with a
 * TBUpdateOperationEventArgs that carries the tripping-bracket command and that stiffener's
 * identifier. Clicks on empty space or on any other kind of entity are ignored, and ResetOperation
 * drops the stored stiffener. UndoCloneOperation, also here, is a single shared instance created
 * on first request, whose public delegates one caller can set and another can invoke.
 */
using Csrs.Common;
using Csrs.Common.Constants;
using Csrs.Modeler.Constants;
using Csrs.Modeler.Interfaces.ILongitudinal;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Utilities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;

namespace Csrs.Modeler.Event.Operations
{
    internal class TrippingBracketOperation : BaseOperations
    {
        /// <summary>
        /// Set by the click that completes the operation and read when the completed arguments are
        /// built.
        /// </summary>
        private ILongStiffener m_stiffener;
        
        public TrippingBracketOperation(ViewportLayout viewport) : base(viewport)
        {
        }

        internal override bool IsPersisted => true;

        protected override CompletedEventArgs GetCompletedEventArgs()
        {
            // The filter id is the stiffener's ManualIDGenerator value, and the property is left
            // null.
            return new TBUpdateOperationEventArgs(TxCommands.TrippingBracketCommand, ManualIDGenerator.GetID(m_stiffener), null); 
        }

        protected override CancelEventArgs GetCancelledEventArgs()
        {
            return new CancelEventArgs("TrippingBracket"); 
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
            var entitityId = m_viewPort.GetEntityUnderMouseCursor(e.Location);
            // An index of -1 means there is no entity under the cursor, so the click is ignored.
            if(entitityId > -1)
            {
                var entity = m_viewPort.Entities[entitityId];
                // One click is enough: the first longitudinal stiffener hit completes the
                // operation at once.
                if(entity is ILongStiffener)
                {
                    m_stiffener = entity as ILongStiffener;
                    CompleteOperation(true);
                }
            }
        }

        public override void ResetOperation()
        {
            ClearOperation();
            m_stiffener = null;
        }
    }

    public class UndoCloneOperation
    {
        private static UndoCloneOperation m_undo;
        private UndoCloneOperation()
        {
        }
        
        public Microsoft.Practices.Prism.Commands.DelegateCommand<object> CreateCloneDelegate { get; set; }
        public System.Action CreateClone;
        public System.Action AddGeometryRegister;

        /// <summary>
        /// Creates the instance on the first call and returns that same instance afterwards; the
        /// constructor is private, so this method is the only way to obtain one.
        /// </summary>
        public static UndoCloneOperation GetInstance()
        {
            if (m_undo is null)
            {
                m_undo = new UndoCloneOperation();
            }
            return m_undo;
        }
    }
       

}
