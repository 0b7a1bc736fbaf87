namespace Csrs.Modeler.Event.Operations
{
    /// <summary>
    /// The base steps the fillet operation leaves out (written from its file): the completed
    /// arguments carry the two lines picked and the radius; the lines are picked by clicks only.
    /// </summary>
    internal partial class FilleteOperation
    {
        protected override CompletedEventArgs GetCompletedEventArgs()
        {
            CompeltedEvent();
            return m_completedEvent;
        }

        protected override CancelEventArgs GetCancelledEventArgs() => new CancelEventArgs("Fillet");

        public override void OnMouseDown(MouseDownEventArgs e)
        {
        }

        public override void OnMouseMove(MouseMoveEventArgs e)
        {
        }

        public override void OnMouseUp(MouseUpEventArgs e)
        {
        }
    }
}
