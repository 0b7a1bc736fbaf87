/*
 * Inserts one new row into a grid's source list and lets the grid's InsertingCommand refuse it.
 * Execute places an accepted row relative to the given index, then tells the view, InsertedCommand
 * and the routed event where it went. When the undo conditions hold, this object's own Undo and
 * Execute are registered as the undo and redo steps, and Undo removes the rows placed by the last
 * Execute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Undo;

namespace Csrs.CustomControls
{
    class CsrsXamDataGridInsertCommand : CsrsXamDataGridBaseCommand
    {
        #region private members

        private CsrsXamDataGrid m_grid;
        IList m_source;
        public IList m_insertedList;
        private int m_index;
        private string m_operation = "Insert";
        private IList m_newRows = new List<object>();
        private EnumInsert m_insertType = EnumInsert.Sibling;

        #endregion //private members
        #region Constructors

        public CsrsXamDataGridInsertCommand(CsrsXamDataGrid grid, IList source, object newRow, EnumInsert insertType, int index)
            : base(grid)
        {
            this.m_grid = grid;
            this.m_source = source;
            // The constructor takes a single row, so the Execute loop runs once.
            this.m_newRows.Add(newRow);
            this.m_insertType = insertType;
            this.m_index = index;
        }
        #endregion //Constructors

        #region ICommand
        /// <summary>
        /// Executes the command on the current record
        /// </summary>
        public override void Execute()
        {
            base.Execute();
            this.m_insertedList = new List<object>();
            int newIndex = this.m_index;
            foreach (object changedRow in m_newRows)
            {
                if (TestingMode)
                {
                    if (m_grid.ActiveOperation != this.m_operation)
                        m_grid.ActiveOperation = this.m_operation;
                }
                CsrsRowInsertingEventArgs insertEventargs = new CsrsRowInsertingEventArgs(CsrsXamDataGrid.InsertingEvent,
                                                                                    changedRow, m_index, m_source, m_insertType);
                if (m_grid.InsertingCommand != null)
                    m_grid.InsertingCommand.Execute(insertEventargs);
                // InsertingCommand may clear CanInsert; a refused row is neither placed nor
                // registered for undo.
                if (insertEventargs.CanInsert)
                {
                    this.m_insertedList.Add(changedRow);
                    // An empty source takes the row with Add, and the notification steps below run
                    // only for a non-empty source.
                    if (m_source.Count == 0)
                        m_source.Add(changedRow);
                    else
                    {
                        // A sibling goes after the reference row, any other type before it: with
                        // m_index 2 a sibling lands at 3, otherwise at 2.
                        if (this.m_insertType == EnumInsert.Sibling)
                            m_source.Insert(m_index + 1, changedRow);
                        else
                            m_source.Insert(m_index, changedRow);
                        // The args were built with m_index, so Index is reset to the row's actual
                        // position before the view and listeners see it.
                        insertEventargs.Index = m_source.IndexOf(changedRow);
                        m_grid.AddToViewAck(insertEventargs.Index);
                        if (m_grid.InsertedCommand != null)
                            m_grid.InsertedCommand.Execute(insertEventargs);
                        m_grid.RaiseEvent(insertEventargs);
                    }
                }
                else
                {
                    // A cancelled insert is logged, and the row stays out of the inserted list.
                    CsrsFrameworkHelper.Log("Insert cancelled", EnumCategory.Info, EnumPriority.Low);
                }
                // Redo runs Execute again while UndoManager.InRedo is set, so this check stops a
                // redo from registering a second entry; testing mode, a grid without the Insert
                // undo flag, an override and loading also skip registration.
                if (insertEventargs.CanInsert &&
                    !TestingMode &&
                        m_grid.ContainsUndoFlag(XamDataGridUndoSettings.Insert) && !m_grid.IsUndoOverride && !UndoManager.isLoading() && !UndoManager.InRedo)
                {
                    UndoManager.Register(new Change("Insert", "Insert", null, this.Undo, this.Execute));
                }
            }
        }
        /// <summary>
        /// Undoes the command
        /// </summary>
        public override void Undo()
        {
            base.Undo();
            if (this.m_insertedList != null)
            {
                // Rows are removed by value, so their current positions do not matter.
                for (int undoCounter = 0; undoCounter < this.m_insertedList.Count; undoCounter++)
                {
                    if (this.m_source != null)
                    {
                        this.m_source.Remove(this.m_insertedList[undoCounter]);
                    }
                }
            }
        }
        #endregion ICommand
    }
}
