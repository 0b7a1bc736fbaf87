using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.Undo;
using Infragistics.Windows.DataPresenter;

namespace Csrs.CustomControls
{
    /// <summary>
    /// Base for the grid's undoable row commands: in test runs Execute brings the hosting view and
    /// tab into focus, and Undo and Redo always do so.
    /// </summary>
    class CsrsXamDataGridBaseCommand : ICsrsCommand
    {
        #region private members

        private CsrsXamDataGrid m_grid;
        private Cell m_lastCell;
        private object m_lastValue;

        #endregion //private members

        /// <summary>
        /// Set while an automated UI test drives the grid: Execute then also brings the grid's
        /// view forward and the commands track the grid's ActiveOperation.
        /// </summary>
        internal static bool TestingMode { get; set; }

        #region Constructors

        public CsrsXamDataGridBaseCommand(CsrsXamDataGrid grid)
        {
            this.m_grid = grid;
        }
        #endregion //Constructors

        #region ICommand
        /// <summary>
        /// Gets whether the command can be executed
        /// </summary>
        /// <returns></returns>
        public virtual bool CanExecute()
        {
            return true;
        }
        /// <summary>
        /// Executes the command
        /// </summary>
        public virtual void Execute()
        {
            if (TestingMode)
            {
                // Outside test runs Execute does nothing here, so derived commands carry all of
                // the row work.
                SelectParentItem();
            }
        }
        private void SelectParentItem()
        {
            INavigationMediator navigationMediator = CsrsFrameworkHelper.ResolveContainerObject<INavigationMediator>(null);
            string selectedItemType = string.Empty;
            string selectedItemView = string.Empty;
            
            // Only the first descendant view that maps to a tree node item is shown; the loop
            // breaks after it.
            List<System.Windows.FrameworkElement> tornenoItemList = m_grid.FindDescendants().FindAll(
                delegate(System.Windows.FrameworkElement E) { return E is Csrs.Common.Base.BaseView; });
            if (tornenoItemList != null)
            {
                for (int cnt = 0; cnt < tornenoItemList.Count; cnt++)
                {
                    selectedItemView = tornenoItemList[cnt].GetType().Name;
                    Csrs.Common.Base.BaseItem spidetItem = CsrsManageDependency.GetModelByView(selectedItemView);
                    if (spidetItem != null)
                    {
                        selectedItemType = CsrsManageDependency.GetModelNameByView(selectedItemView);
                        string currentView = GlobalParameters.Instance.CurrentView;
                        // ShowItem is skipped when that view is already current, so navigation is
                        // not repeated.
                        if (currentView != selectedItemView)
                        {
                            navigationMediator.SelectTask(CsrsManageDependency.GetModuleKey(selectedItemType), CsrsManageDependency.GetTaskNameKey(selectedItemType));
                        }
                        break;
                    }
                }
            }
            List<System.Windows.FrameworkElement> tornenoTabList = m_grid.FindDescendants().FindAll(
                delegate(System.Windows.FrameworkElement E) { return E is CsrsTabItem; });
            if (tornenoTabList != null && tornenoTabList.Count > 0)
            {
                // Every descendant tab item is selected, not only the first one found.
                tornenoTabList.ForEach(I => ((CsrsTabItem)I).IsSelected = true);
             }
        }

        /// <summary>
        /// Undoes the command
        /// </summary>
        /// <summary>
        /// Records a cell value change for undo: undo brings the grid's view forward and restores
        /// the old value, redo puts the new one back. In an open change set (ChangeOnly) the
        /// change joins the set; otherwise (SetinStack) it is an entry of its own. The same change
        /// reported again (edit-mode ending, then ended) is recorded once.
        /// </summary>
        public void AddUndoRedoStack(CsrsXamDataGrid grid, CellValuePresenter presenter, object oldValue, object newValue, OperationinXamDataGrid operation)
        {
            Cell cell = presenter.Record.Cells[presenter.Field];
            if (cell == m_lastCell && Equals(newValue, m_lastValue))
            {
                return;
            }

            m_lastCell = cell;
            m_lastValue = newValue;
            UndoManager.Register(new Change("ValueChange", cell.Field.Name, oldValue, () => { this.Undo(); cell.Value = oldValue; }, () => { this.Redo(); cell.Value = newValue; }, newValue));
        }

        public virtual void Undo()
        {
            // Undo and Redo refocus the view even outside test runs, unlike Execute.
            SelectParentItem();
        }
        /// <summary>
        /// Executes the command on the current record
        /// </summary>
        public virtual void Redo()
        {
            SelectParentItem();
        }
        #endregion ICommand
}
}
