using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Interfaces;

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

        #endregion //private members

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
            if ((CsrsFrameworkHelper.TestingMode || CsrsFrameworkHelper.AutomationTestRun)
                 )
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
                    Csrs.Common.Base.BaseItem spidetItem = Csrs.Common.CsrsFrameworkHelper.GetTreeNodeItem(selectedItemView);
                    if (spidetItem != null)
                    {
                        selectedItemType = spidetItem.GetType().Name;
                        string currentView = navigationMediator.CurrentViewInfo().CurrentView;
                        // ShowItem is skipped when that view is already current, so navigation is
                        // not repeated.
                        if (currentView != selectedItemView)
                        {
                            navigationMediator.ShowItem(selectedItemType,selectedItemView,null);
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
