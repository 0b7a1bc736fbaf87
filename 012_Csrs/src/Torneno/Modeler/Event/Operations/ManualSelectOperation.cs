/*
 * Lets the user turn selected viewport segments into a boundary through a context menu. The
 * constructor installs a menu with Create Boundary and Cancel on the viewport. Create Boundary
 * gathers the selected ITxSegment entities, passes them to the sketcher resolved from the
 * container, keeps the list it returns, and raises completion. GetCompletedEventArgs wraps that
 * list in ManualSelectOperationEventArgs, and Cancel raises cancellation. Both handlers then
 * remove the menu, and the mouse overrides do nothing, so the operation reacts only to the menu.
 */
using Csrs.Modeler.Interfaces.Transverse;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Csrs.Modeler.Event.Operations
{
    /// <summary>
    /// ManualSelectOperation
    /// </summary>
    class ManualSelectOperation : BaseOperations
    {
        /// <summary>
        /// GetCompletedEventArgs wraps whatever this list holds when it is called; the list stays
        /// empty until Create Boundary runs.
        /// </summary>
        private List<ITxSegment> m_SelectedSegmentsList = new List<ITxSegment>();
        private CompletedEventArgs _CompletedEventArgs;

        /// <summary>
        /// ManualSelectOperation constructor
        /// </summary>
        /// <param name="viewport">Viewport</param>
        public ManualSelectOperation(ViewportLayout viewport) : base(viewport)
        {
            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();

            ToolStripMenuItem menuItem_1 = new ToolStripMenuItem("Create Boundary");
            ToolStripMenuItem menuItem_2 = new ToolStripMenuItem("Cancel");

            menuItem_1.Click += CreateBoundaryMenuItem_Click;
            menuItem_2.Click += CancelMenuItem_Click;

            contextMenuStrip.Items.Add(menuItem_1);
            contextMenuStrip.Items.Add(menuItem_2);

            // This replaces any existing viewport menu as soon as the operation is constructed.
            m_viewPort.ContextMenuStrip = contextMenuStrip;
        }

        private void CancelMenuItem_Click(object sender, EventArgs e)
        {
            OnCancelled(this, true);
            // The menu is cleared only after cancellation has been raised.
            m_viewPort.ContextMenuStrip = null;
        }

        private void CreateBoundaryMenuItem_Click(object sender, EventArgs e)
        {
            m_SelectedSegmentsList.Clear();
            // Both the type check and the Selected flag must pass; for example, three selected
            // entities of which two are segments yield two.
            m_SelectedSegmentsList.AddRange(m_viewPort.Entities.Where(segment => segment is ITxSegment && segment.Selected).Select(segment => segment as ITxSegment));

            List<ITxSegment> Selectedgraphics = new List<ITxSegment>();
            Selectedgraphics = m_SelectedSegmentsList.ToList();

            // The sketcher's returned list replaces the field, so completion carries the
            // sketcher's result rather than the raw selection.
            var sketcher = Common.CsrsFrameworkHelper.ResolveContainerObject<ITxSketcher>(null);
            m_SelectedSegmentsList = sketcher.RemoveSelectedOutlines(Selectedgraphics);

            OnCompleted(this, true);
            m_viewPort.ContextMenuStrip = null;
        }

        /// <summary>
        /// Gets the compeleted arguments
        /// </summary>
        /// <returns>CompletedEventArgs</returns>
        protected override CompletedEventArgs GetCompletedEventArgs()
        {
            // The "ManualSelect" name matches the one used in the cancelled args.
            var completedEvent = new ManualSelectOperationEventArgs("ManualSelect", m_SelectedSegmentsList);
            _CompletedEventArgs = new CompletedEventArgs(completedEvent);
            return _CompletedEventArgs;
        }

        /// <summary>
        /// Gets the cancelled event arguments
        /// </summary>
        /// <returns>CancelEventArgs</returns>
        protected override CancelEventArgs GetCancelledEventArgs()
        {
            return new CancelEventArgs("ManualSelect");
        }

        /// <summary>
        /// OnMouseDown
        /// </summary>
        /// <param name="e">MouseDownEventArgs</param>
        public override void OnMouseDown(MouseDownEventArgs e)
        {
        }

        /// <summary>
        /// OnMouseMove
        /// </summary>
        /// <param name="e">MouseMoveEventArgs</param>
        public override void OnMouseMove(MouseMoveEventArgs e)
        {
        }

        /// <summary>
        /// OnMouseUp
        /// </summary>
        /// <param name="e">MouseUpEventArgs</param>
        public override void OnMouseUp(MouseUpEventArgs e)
        {
        }

         /// <summary>
        /// OnMouseClick
        /// </summary>
        /// <param name="e">MouseClickEventArgs</param>
        public override void OnMouseClick(MouseClickEventArgs e)
        {
        }
    }
}
