/*
 * Undo and redo for an edit the grid tracks itself: each step first brings the grid's view forward
 * through the base command, then runs the Infragistics grid's own Undo or Redo command.
 */
namespace Csrs.CustomControls
{
    class CsrsXamDataGridDefaultCommand : CsrsXamDataGridBaseCommand
    {
        #region private members

        /// <summary>
        /// The base class keeps its grid in a private field, so this class holds its own reference
        /// to the same grid.
        /// </summary>
        private CsrsXamDataGrid m_grid;

        #endregion //private members


        #region Constructors

        public CsrsXamDataGridDefaultCommand(CsrsXamDataGrid grid)
            : base(grid)
        {
            this.m_grid = grid;
        }
        #endregion //Constructors

        #region ICommand
        /// <summary>
        /// Undoes the command
        /// </summary>
        public override void Undo()
        {
            base.Undo();
            this.m_grid.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.Undo);
        }
        /// <summary>
        /// Executes the command on the current record
        /// </summary>
        public override void Redo()
        {
            base.Redo();
            this.m_grid.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.Redo);
        }
        #endregion ICommand
    }
}
