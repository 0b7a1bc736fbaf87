/*
 * Handles row insertion and deletion for four grids of web-frame spacings: side shell, top side,
 * side keel and side transverse. Each grid has three handlers that follow the same pattern. The
 * insert handler fills in a new row from its neighbour. The add-default method seeds an empty grid
 * with a single zero-position row. The delete handler detaches the row, drops it from the shared
 * m_webFrameTableModel.WebFrameSpacings list and then calls UpdateWebFrame with a grid-specific
 * FrameType. All grids share the one table model, so every spacing created here points back to it.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class WebFrameTableViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Public methods

        #region EXECUTE INSERT SIDE SHELL

        /// <summary>
        /// Runs when the grid reports a new row being inserted. It fills that row in place; it does
        /// not add the row to SideShell itself.
        /// </summary>
        private void ExecuteInsertSideShell(object p_objParameter)
        {
            // While OptionType is "Paste", the new row is left as supplied, so pasted values are
            // not overwritten with defaults.
            if (OptionType != "Paste")
            {
                // An empty or null grid is skipped. AddDefualtSideShell is the path that gives the
                // grid its first row, so inserts have a neighbour to read.
                if (SideShell != null)
                    if (SideShell.Count != 0)
                    {
                        // The parameter must be a CsrsRowInsertingEventArgs. Any other type makes
                        // the as-cast yield null, and reading RowIndex on the next line would then
                        // throw.
                        CsrsRowInsertingEventArgs l_csrsRowInsertingEventArgs =
                             p_objParameter as CsrsRowInsertingEventArgs;
                        int l_focusedRowIndex = l_csrsRowInsertingEventArgs.RowIndex;

                        // For Below, the neighbour is the focused row itself. For example, with
                        // focus on row 3, the position is derived from SideShell[3].
                        if (l_csrsRowInsertingEventArgs.InsertType == EnumInsert.Below)
                        {
                            WebFrameSpacing l_webFrameSpacing = l_csrsRowInsertingEventArgs.NewRow as WebFrameSpacing;
                            l_webFrameSpacing.WebFrameTable = m_webFrameTableModel;

                            // The default position is computed from the neighbouring existing row.
                            // ActualPosition starts equal to it, and Input is marked Default so
                            // the row counts as generated rather than typed.
                            l_webFrameSpacing.DefaultPosition = GetDefaultPosition(SideShell[l_focusedRowIndex]);

                            l_webFrameSpacing.ActualPosition = l_webFrameSpacing.DefaultPosition;
                            l_webFrameSpacing.Input = EnumInputType.Default;
                        }

                        // For Above, the neighbour is the row before the focused one. With focus
                        // on row 3, SideShell[2] is used. At row 0 there is no earlier row, so the
                        // new row gets no table link or positions here.
                        if (l_focusedRowIndex > 0 && l_csrsRowInsertingEventArgs.InsertType == EnumInsert.Above)
                        {
                            WebFrameSpacing l_webFrameSpacing = l_csrsRowInsertingEventArgs.NewRow as WebFrameSpacing;

                            l_webFrameSpacing.WebFrameTable = m_webFrameTableModel;

                            // Index minus one is valid only because the condition above guarantees
                            // the focused index is at least 1.
                            l_webFrameSpacing.DefaultPosition = GetDefaultPosition(SideShell[l_focusedRowIndex - 1]);

                            l_webFrameSpacing.ActualPosition = l_webFrameSpacing.DefaultPosition;
                            l_webFrameSpacing.Input = EnumInputType.Default;
                        }
                    }
            }
        }

        /// <summary>
        /// Seeds an empty SideShell with exactly one spacing at position 0. A grid that already has
        /// rows, or is null, is left unchanged, so repeated calls add nothing.
        /// </summary>
        public void AddDefualtSideShell()
        {
            // The Count check makes the seed a one-time action per empty grid.
            if (SideShell != null && (SideShell.Count == 0))
            {
                WebFrameSpacing l_webFrameSpacing = new WebFrameSpacing();
                l_webFrameSpacing.WebFrameTable = m_webFrameTableModel;

                // Both positions start at 0. Later rows inserted Below this one derive their
                // defaults from it through GetDefaultPosition.
                l_webFrameSpacing.ActualPosition = 0;
                l_webFrameSpacing.DefaultPosition = 0;

                l_webFrameSpacing.Input = EnumInputType.Default;

                // Unlike the insert handler, this adds the row to the grid collection directly.
                SideShell.Add(l_webFrameSpacing);
            }
        }

        #endregion

        #region EXECUTE DELETE SIDE SHELL

        /// <summary>
        /// Runs when a side-shell row is deleted. The row is unlinked and removed from the model
        /// and data context, then UpdateWebFrame is called for the TransverseTankTopSide frame
        /// type.
        /// </summary>
        private void ExecuteDeleteSideShell(object p_objParameter)
        {
            // The parameter must be a CsrsRowDeletingEventArgs. The deleted row is read from its
            // NewRow property.
            CsrsRowDeletingEventArgs l_csrsRowDeletingEventArgs =
                p_objParameter as CsrsRowDeletingEventArgs;
            int l_focusedRowIndex = l_csrsRowDeletingEventArgs.RowIndex;

            WebFrameSpacing l_webFrameSpacing = l_csrsRowDeletingEventArgs.NewRow as WebFrameSpacing;

            // Both back references are cleared before the row leaves the model, so the spacing no
            // longer points at a web frame or the table.
            l_webFrameSpacing.WebFrame = null;
            l_webFrameSpacing.WebFrameTable = null;

            // Removes the spacing from the table model's own list. The grid collection is not
            // touched here.
            m_webFrameTableModel.WebFrameSpacings.Remove(l_webFrameSpacing);
            // Passes the table name that the data context reports for this spacing to the
            // context's Remove call.
            CSRSModel.Instance.DataContext.Remove(CSRSModel.Instance.DataContext.GetTableName(l_webFrameSpacing));

            // The deleted row's former index and the grid are handed to UpdateWebFrame along with
            // the frame type for this grid.
            UpdateWebFrame(SideShell, l_focusedRowIndex, FrameType.TransverseTankTopSide);
        }

        #endregion

        #region TOP SIDE SHELL

        #region EXECUTE INSERT TOP SIDE

        /// <summary>
        /// Same insert logic as the side shell, applied to the TopSide collection.
        /// </summary>
        private void ExecuteInsertTopSide(object p_objParameter)
        {
            if (OptionType != "Paste")
            {
                if (TopSide != null)
                    if (TopSide.Count != 0)
                    {
                        CsrsRowInsertingEventArgs l_csrsRowInsertingEventArgs =
                             p_objParameter as CsrsRowInsertingEventArgs;
                        int l_focusedRowIndex = l_csrsRowInsertingEventArgs.RowIndex;

                        if (l_csrsRowInsertingEventArgs.InsertType == EnumInsert.Below)
                        {
                            WebFrameSpacing l_webFrameSpacing = l_csrsRowInsertingEventArgs.NewRow as WebFrameSpacing;
                            l_webFrameSpacing.WebFrameTable = m_webFrameTableModel;

                            l_webFrameSpacing.DefaultPosition = GetDefaultPosition(TopSide[l_focusedRowIndex]);

                            l_webFrameSpacing.ActualPosition = l_webFrameSpacing.DefaultPosition;
                            l_webFrameSpacing.Input = EnumInputType.Default;
                        }

                        // Above at index 0 again leaves the new row untouched; above any later
                        // row, TopSide[index - 1] is the neighbour.
                        if (l_focusedRowIndex > 0 && l_csrsRowInsertingEventArgs.InsertType == EnumInsert.Above)
                        {
                            WebFrameSpacing l_webFrameSpacing = l_csrsRowInsertingEventArgs.NewRow as WebFrameSpacing;

                            l_webFrameSpacing.WebFrameTable = m_webFrameTableModel;

                            l_webFrameSpacing.DefaultPosition = GetDefaultPosition(TopSide[l_focusedRowIndex - 1]);

                            l_webFrameSpacing.ActualPosition = l_webFrameSpacing.DefaultPosition;
                            l_webFrameSpacing.Input = EnumInputType.Default;
                        }
                    }
            }
        }

        /// <summary>
        /// Seeds an empty TopSide with a single position-0 spacing; a null or non-empty grid is
        /// left alone.
        /// </summary>
        public void AddDefualtTopSide()
        {
            if (TopSide != null && (TopSide.Count == 0))
            {
                WebFrameSpacing l_webFrameSpacing = new WebFrameSpacing();
                l_webFrameSpacing.WebFrameTable = m_webFrameTableModel;

                l_webFrameSpacing.ActualPosition = 0;
                l_webFrameSpacing.DefaultPosition = 0;

                l_webFrameSpacing.Input = EnumInputType.Default;

                TopSide.Add(l_webFrameSpacing);
            }
        }

        #endregion

        #region EXECUTE DELETE TOP SIDE

        /// <summary>
        /// Deletes a top-side row with the same unlink and remove steps as the side shell.
        /// </summary>
        private void ExecuteDeleteTopSide(object p_objParameter)
        {
            CsrsRowDeletingEventArgs l_csrsRowDeletingEventArgs =
                p_objParameter as CsrsRowDeletingEventArgs;
            int l_focusedRowIndex = l_csrsRowDeletingEventArgs.RowIndex;

            WebFrameSpacing l_webFrameSpacing = l_csrsRowDeletingEventArgs.NewRow as WebFrameSpacing;

            l_webFrameSpacing.WebFrame = null;
            l_webFrameSpacing.WebFrameTable = null;

            m_webFrameTableModel.WebFrameSpacings.Remove(l_webFrameSpacing);
            CSRSModel.Instance.DataContext.Remove(CSRSModel.Instance.DataContext.GetTableName(l_webFrameSpacing));

            // The top-side grid uses FrameType.SideTransverseTopSide when its web frames are
            // updated.
            UpdateWebFrame(TopSide, l_focusedRowIndex, FrameType.SideTransverseTopSide);
        }

        #endregion

        #endregion

        #region SIDE KEEL

        #region EXECUTE INSERT SIDE KEEL

        /// <summary>
        /// Insert handler for the SideKeel collection. Paste mode, a null grid and an empty grid
        /// all leave the new row as supplied.
        /// </summary>
        private void ExecuteInsertDuctKeel(object p_objParameter)
        {
            if (OptionType != "Paste")
            {
                if (SideKeel != null)
                    if (SideKeel.Count != 0)
                    {
                        CsrsRowInsertingEventArgs l_csrsRowInsertingEventArgs =
                             p_objParameter as CsrsRowInsertingEventArgs;
                        int l_focusedRowIndex = l_csrsRowInsertingEventArgs.RowIndex;

                        if (l_csrsRowInsertingEventArgs.InsertType == EnumInsert.Below)
                        {
                            WebFrameSpacing l_webFrameSpacing = l_csrsRowInsertingEventArgs.NewRow as WebFrameSpacing;
                            l_webFrameSpacing.WebFrameTable = m_webFrameTableModel;

                            // Below derives the default from SideKeel at the focused index.
                            l_webFrameSpacing.DefaultPosition = GetDefaultPosition(SideKeel[l_focusedRowIndex]);

                            l_webFrameSpacing.ActualPosition = l_webFrameSpacing.DefaultPosition;
                            l_webFrameSpacing.Input = EnumInputType.Default;
                        }

                        if (l_focusedRowIndex > 0 && l_csrsRowInsertingEventArgs.InsertType == EnumInsert.Above)
                        {
                            WebFrameSpacing l_webFrameSpacing = l_csrsRowInsertingEventArgs.NewRow as WebFrameSpacing;

                            l_webFrameSpacing.WebFrameTable = m_webFrameTableModel;

                            // Above derives it from the row just before the focus, which is only
                            // reached when the index is at least 1.
                            l_webFrameSpacing.DefaultPosition = GetDefaultPosition(SideKeel[l_focusedRowIndex - 1]);

                            l_webFrameSpacing.ActualPosition = l_webFrameSpacing.DefaultPosition;
                            l_webFrameSpacing.Input = EnumInputType.Default;
                        }
                    }
            }
        }

        /// <summary>
        /// Gives an empty SideKeel its first spacing, with both positions at 0 and Input set to
        /// Default.
        /// </summary>
        public void AddDefualtDuctKeel()
        {
            if (SideKeel != null && (SideKeel.Count == 0))
            {
                WebFrameSpacing l_webFrameSpacing = new WebFrameSpacing();
                l_webFrameSpacing.WebFrameTable = m_webFrameTableModel;

                l_webFrameSpacing.ActualPosition = 0;
                l_webFrameSpacing.DefaultPosition = 0;

                l_webFrameSpacing.Input = EnumInputType.Default;

                SideKeel.Add(l_webFrameSpacing);
            }
        }

        #endregion

        #region EXECUTE DELETE SIDE KEEL

        /// <summary>
        /// Deletes a side-keel row: it clears the links, removes the row from the model list and
        /// data context, then updates the web frames.
        /// </summary>
        private void ExecuteDeleteDuctKeel(object p_objParameter)
        {
            CsrsRowDeletingEventArgs l_csrsRowDeletingEventArgs =
                p_objParameter as CsrsRowDeletingEventArgs;
            int l_focusedRowIndex = l_csrsRowDeletingEventArgs.RowIndex;

            WebFrameSpacing l_webFrameSpacing = l_csrsRowDeletingEventArgs.NewRow as WebFrameSpacing;

            l_webFrameSpacing.WebFrame = null;
            l_webFrameSpacing.WebFrameTable = null;

            m_webFrameTableModel.WebFrameSpacings.Remove(l_webFrameSpacing);
            CSRSModel.Instance.DataContext.Remove(CSRSModel.Instance.DataContext.GetTableName(l_webFrameSpacing));

            // SideKeel rows use FrameType.SideTransverseLongitudinalBulkhead for the update.
            UpdateWebFrame(SideKeel, l_focusedRowIndex, FrameType.SideTransverseLongitudinalBulkhead);
        }

        #endregion

        #endregion

        #region SIDE TRANSVERSE

        #region EXECUTE INSERT SIDE TRANSVERSE

        /// <summary>
        /// Insert handler for SideTransverse. Defaults come from the focused row for Below, or from
        /// the previous row for Above when the index is greater than 0.
        /// </summary>
        private void ExecuteInsertSideTransverse(object p_objParameter)
        {
            if (OptionType != "Paste")
            {
                if (SideTransverse != null)
                    if (SideTransverse.Count != 0)
                    {
                        CsrsRowInsertingEventArgs l_csrsRowInsertingEventArgs =
                             p_objParameter as CsrsRowInsertingEventArgs;
                        int l_focusedRowIndex = l_csrsRowInsertingEventArgs.RowIndex;

                        if (l_csrsRowInsertingEventArgs.InsertType == EnumInsert.Below)
                        {
                            WebFrameSpacing l_webFrameSpacing = l_csrsRowInsertingEventArgs.NewRow as WebFrameSpacing;
                            l_webFrameSpacing.WebFrameTable = m_webFrameTableModel;

                            l_webFrameSpacing.DefaultPosition = GetDefaultPosition(SideTransverse[l_focusedRowIndex]);

                            l_webFrameSpacing.ActualPosition = l_webFrameSpacing.DefaultPosition;
                            l_webFrameSpacing.Input = EnumInputType.Default;
                        }

                        // As in the other grids, an Above insert at the first row gets no defaults
                        // from this handler.
                        if (l_focusedRowIndex > 0 && l_csrsRowInsertingEventArgs.InsertType == EnumInsert.Above)
                        {
                            WebFrameSpacing l_webFrameSpacing = l_csrsRowInsertingEventArgs.NewRow as WebFrameSpacing;

                            l_webFrameSpacing.WebFrameTable = m_webFrameTableModel;

                            l_webFrameSpacing.DefaultPosition = GetDefaultPosition(SideTransverse[l_focusedRowIndex - 1]);

                            l_webFrameSpacing.ActualPosition = l_webFrameSpacing.DefaultPosition;
                            l_webFrameSpacing.Input = EnumInputType.Default;
                        }
                    }
            }
        }

        /// <summary>
        /// Seeds an empty SideTransverse grid with one spacing at position 0; otherwise nothing is
        /// added.
        /// </summary>
        public void AddDefualtSideTransverse()
        {
            if (SideTransverse != null && (SideTransverse.Count == 0))
            {
                WebFrameSpacing l_webFrameSpacing = new WebFrameSpacing();
                l_webFrameSpacing.WebFrameTable = m_webFrameTableModel;

                l_webFrameSpacing.ActualPosition = 0;
                l_webFrameSpacing.DefaultPosition = 0;

                l_webFrameSpacing.Input = EnumInputType.Default;

                SideTransverse.Add(l_webFrameSpacing);
            }
        }

        #endregion

        #region EXECUTE DELETE SIDE TANSVERSE

        /// <summary>
        /// Deletes a side-transverse row: it clears the WebFrame and WebFrameTable links, then
        /// removes the row from the table model's list.
        /// </summary>
        private void ExecuteDeleteSideTransverse(object p_objParameter)
        {
            CsrsRowDeletingEventArgs l_csrsRowDeletingEventArgs =
                p_objParameter as CsrsRowDeletingEventArgs;
            int l_focusedRowIndex = l_csrsRowDeletingEventArgs.RowIndex;

            WebFrameSpacing l_webFrameSpacing = l_csrsRowDeletingEventArgs.NewRow as WebFrameSpacing;

            l_webFrameSpacing.WebFrame = null;
            l_webFrameSpacing.WebFrameTable = null;

            // This handler's only removal step is from m_webFrameTableModel.WebFrameSpacings; it
            // makes no data-context call.
            m_webFrameTableModel.WebFrameSpacings.Remove(l_webFrameSpacing);

            // SideTransverse passes FrameType.TransverseTankTopSide, the same frame type the
            // side-shell delete uses.
            UpdateWebFrame(SideTransverse, l_focusedRowIndex, FrameType.TransverseTankTopSide);
        }

        #endregion

        #endregion

        #endregion
    }
}
