/*
 * Pastes rows into a grid's source list as one consecutive run after a given index, letting the
 * grid's InsertingCommand refuse any of them. Each accepted row is inserted, remembered for Undo,
 * selected in the grid and announced with the routed event; Undo removes the remembered rows
 * again. Execute registers no undo entry itself.
 */
using System.Collections;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;

namespace Csrs.CustomControls
{
    class CsrsXamDataGridPasteCommand : CsrsXamDataGridBaseCommand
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

        public CsrsXamDataGridPasteCommand(CsrsXamDataGrid grid, IList source, object newRow, EnumInsert insertType, int index)
            : base(grid)
        {
            this.m_grid = grid;
            this.m_source = source;
            this.m_newRows.Add(newRow);
            this.m_insertType = insertType;
            this.m_index = index;
        }
        /// <summary>
        /// Keeps the caller's list itself, not a copy; operation defaults to "Paste", while the
        /// single-row constructor leaves it at "Insert".
        /// </summary>
        public CsrsXamDataGridPasteCommand(CsrsXamDataGrid grid, IList source, IList newRows, EnumInsert insertType, int index,string operation = "Paste")
            : base(grid)
        {
            this.m_grid = grid;
            this.m_source = source;
            this.m_newRows = newRows;
            this.m_insertType = insertType;
            this.m_index = index;
            this.m_operation = operation;
        }
        #endregion //Constructors

        #region ICommand
        /// <summary>
        /// Executes the command on the current record
        /// </summary>
        public override void Execute()
        {
            base.Execute();
            // Each Execute starts a new list, so Undo only removes the rows placed by the latest
            // run.
            this.m_insertedList = new List<object>();
            int newIndex = this.m_index;
            foreach (object changedRow in m_newRows)
            {
                if (TestingMode)
                {
                    // In testing mode ActiveOperation is set to "Paste" whatever m_operation
                    // holds.
                    if (m_grid.ActiveOperation != "Paste")
                        m_grid.ActiveOperation = "Paste";
                }
                // The args carry newIndex + 1, the position the row will take if accepted.
                CsrsRowInsertingEventArgs insertEventargs = new CsrsRowInsertingEventArgs(CsrsXamDataGrid.InsertingEvent,
                                                                                    changedRow, newIndex + 1, m_source, m_insertType);
                if (m_grid.InsertingCommand != null)
                    m_grid.InsertingCommand.Execute(insertEventargs);
                if (insertEventargs.CanInsert)
                {
                    // Only an accepted row advances newIndex, so rows stay contiguous: with
                    // m_index 4 and three accepted rows they land at 5, 6 and 7, and a refused
                    // middle row leaves its slot to the next one.
                    newIndex = newIndex + 1;

                    m_source.Insert(newIndex, changedRow);
                    // Only in testing mode are pasted rows made dirty.
                    if (TestingMode && changedRow is BaseItem)
                    {
                        (changedRow as BaseItem).IsDirty = true;
                    }
                    this.m_insertedList.Add(changedRow);
                    // The record is looked up by its data item, so the new row gets selected
                    // even when the grid is sorted, grouped or filtered.
                    var insertedRecord = m_grid.GetRecordFromDataItem(changedRow, true);
                    if (insertedRecord != null)
                        insertedRecord.IsSelected = true;
                    m_grid.RaiseEvent(insertEventargs);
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
                // Rows are removed by value, so their current positions in the source do not
                // matter.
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
