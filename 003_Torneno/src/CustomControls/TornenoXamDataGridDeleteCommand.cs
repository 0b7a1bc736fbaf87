using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;


namespace Csrs.CustomControls
{
    /// <summary>
    /// Deletes the given rows from the source and restores them at their recorded positions on
    /// undo.
    /// </summary>
    class CsrsXamDataGridDeleteCommand : CsrsXamDataGridBaseCommand
    {
        #region private members

        private CsrsXamDataGrid m_grid;
        private IList m_removableList;
        private IList m_redoList;
        private IList m_source;
        private Dictionary<int, object> m_oldItemsMap;
        private Dictionary<int, object> m_sourceItemsMap;

        #endregion //private members

        #region Constructors
        /// <summary>
        /// This class will handle delete comands and also store delete comands
        /// </summary>
        /// <param name="grid">grid where comands are being raised</param>
        /// <param name="source">source collection</param>
        /// <param name="removableList">objects which are to be deleted</param>
        /// <param name="_oldItemsMap">older state of collection</param>
        public CsrsXamDataGridDeleteCommand(
          CsrsXamDataGrid grid,
          IList source,
          IList removableList,
          Dictionary<int, object> _oldItemsMap
          )
            : base(grid)
        {
            this.m_grid = grid;
            this.m_removableList = removableList;
            this.m_source = source;
            // Maps each original index to its removed item; Undo reads only this map, not the
            // removable list.
            m_oldItemsMap = _oldItemsMap;

        }
        #endregion //Constructors

        #region ICommand
        /// <summary>
        /// Executes the command on the current record
        /// </summary>
        public override void Execute()
        {
            base.Execute();
            foreach (object removableRow in m_removableList)
            {
                int index = m_source.IndexOf(removableRow);
                // The event args are built before Remove, while the index still points at the row
                // being deleted.
                CsrsRowDeletingEventArgs deletingEventargs = new CsrsRowDeletingEventArgs(CsrsXamDataGrid.DeletingEvent,
                                                                                m_source[index],
                                                                                index, m_source, m_grid.GetVisibleDataItems());

                m_source.Remove(removableRow);
                if (m_grid.DeletingCommand != null)
                    m_grid.DeletingCommand.Execute(deletingEventargs);
                m_grid.RaiseEvent(deletingEventargs);
                // Gets the index from before removal, so later rows have already shifted down by
                // one.
                m_grid.AddToViewAck(index);
            }

        }
        /// <summary>
        /// Undoes the command
        /// </summary>
        public override void Undo()
        {
            base.Undo();
            // Source positions are restored in ascending order, whatever order the rows were
            // selected in a sorted grid, so each item lands back at its own position.
            foreach (var item in m_oldItemsMap.Keys.OrderBy(k => k))
            {
                if (m_source != null)
                {
                    // Clamped to the count so a key past the end appends; with keys 5 and 9 and a
                    // count of 3, both items go to the end.
                    int newIndex = Math.Min(m_source.Count, item);
                    var removedItem = m_oldItemsMap[item];
                    m_source.Insert(newIndex, removedItem);
                    // Restored items come back dirty so that they can be saved again.
                    if (removedItem is BaseItem)
                    {
                        (removedItem as BaseItem).IsDirty = true;
                    }
                }
            }

            this.m_grid.UpdateLayout();
        }
        #endregion ICommand
    }
}
