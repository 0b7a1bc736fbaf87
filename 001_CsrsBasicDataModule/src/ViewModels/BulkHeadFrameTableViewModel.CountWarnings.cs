/*
 * Handles a change to the compartment count of the centre tank frame or the cargo hold frame by
 * prompting the user, resetting the grids, or asking for a rubber-band click in the status bar.
 * Each warning method checks the frame's bulkheads for edited rows with the dirty-check helpers.
 * If there are edits, it asks through a Yes/No message box: No restores the previous count and
 * refreshes the tables, and Yes clears stored table state through the BulkHeadTableState
 * singleton. Paths that don't return early end by sending focus back, updating the frame's saved
 * and unsaved state and raising a property change so bindings reread the count.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Infragistics.Controls.Charts;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Unity;
using Csrs.BasicDataModule.Views;
using System.ComponentModel;

namespace Csrs.BasicDataModule.ViewModels
{
    using Enumeration = Csrs.Common.CommonEntities.Enumeration;
    public partial class BulkHeadFrameTableViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region [Private Methods]
        private void CentretankWarning() // For Warning message with Add or Delete Centretank and Not with RB
        {
            var frame = BulkHeadContext.TankFrames.CentreTankFrame;
            // True only for BulkCarrier with at most 11 compartments or either DHOT type with at
            // most 15; any other ship type gives false, so the non-dirty branch below then does
            // nothing.
            bool isWithinLimit = (CurrentVessel.ShipTypeSeleted == Enumeration.ShipType.BulkCarrier && frame.Dimensions.CompartmentCount <= 11)
                || (CurrentVessel.ShipTypeSeleted == Enumeration.ShipType.DHOTWithoutCorr && frame.Dimensions.CompartmentCount <= 15)
                || (frame.Dimensions.CompartmentCount <= 15 && CurrentVessel.ShipTypeSeleted == Enumeration.ShipType.DHOTWithCorr);

            // With no bulkheads or no cargo holds the whole prompt logic is skipped and only the
            // final focus and state updates run.
            if (frame.BulkHeads.Count != 0 && frame.CargoHolds.Count != 0)
            {
                if (IsFrameDirtyCT())
                {
                    // This limit is 15 for every ship type, so a bulk carrier with 12 to 15
                    // compartments still reaches the prompt here, unlike the cargo hold path.
                    if (frame.Dimensions.CompartmentCount <= 15)
                    {
                        // A frame whose bulkheads number two more than its compartments, e.g. 5
                        // compartments and 7 bulkheads, needs no prompt: the user is only asked to
                        // click RB, and the return skips the final state updates.
                        if (frame.BulkHeads.Count - 2 == frame.Dimensions.CompartmentCount)
                        {
                            SendClickRBInStatusBar();
                            return;
                        }
                        // Declining undoes the edit by restoring PreviousCompartmentCount, then
                        // returns so none of the state updates at the end run.
                        if (!DialogBoxforGrid())
                        {
                            frame.Dimensions.CompartmentCount = frame.Dimensions.PreviousCompartmentCount;
                            UIDataEntry.RefreshBulkHeadTables();
                            return;
                        }
                        // Accepting discards stored centre tank, side tank and bulkhead grid state
                        // before the tables are refreshed.
                        BulkHeadTableState.Instance.ResetCentreTank();
                        BulkHeadTableState.Instance.ResetSideTank();
                        BulkHeadTableState.Instance.ResetBulkHeadGrid();
                        SendClickRBInStatusBar();
                        UIDataEntry.RefreshBulkHeadTables();
                        SwitchToCalculatedMode();
                    }
                }
                else if (!IsFrameDirtyCT() & isWithinLimit)
                {
                    // Reached only when no centre tank bulkhead has edits and the count is within
                    // the ship type's limit.
                    SendClickRBInStatusBar();
                }
            }
            // Runs after every path above that does not return early, including the case where
            // nothing was edited.
            UIDataEntry.SendFocusToViewModel();
            SwitchToCalculatedMode();
            UpdateCentreTankState();
            UpdateCentreTankUnsavedState();
            OnPropertyChanged(nameof(this.CentreTank));
        }

        private void CargoHoldCountWarning()    // For Warning message with Add or Delete Cargo Hold and Not with RB
        {
            var frame = BulkHeadContext.CargoHoldFrame;
            bool isWithinLimit = (CurrentVessel.ShipTypeSeleted == Enumeration.ShipType.BulkCarrier && frame.Dimensions.CompartmentCount <= 11)
                || (CurrentVessel.ShipTypeSeleted == Enumeration.ShipType.DHOTWithoutCorr && frame.Dimensions.CompartmentCount <= 15)
                || (frame.Dimensions.CompartmentCount <= 15 && CurrentVessel.ShipTypeSeleted == Enumeration.ShipType.DHOTWithCorr);

            // Only bulkheads are required here; the cargo hold list is checked only in the
            // DHOTWithoutCorr block.
            if (frame.BulkHeads.Count != 0)
            {
                if (IsFrameDirty())
                {
                    // The three blocks below are separate ifs, each testing a different ship type
                    // with its own compartment limit.
                    if (CurrentVessel.ShipTypeSeleted == Enumeration.ShipType.BulkCarrier && frame.Dimensions.CompartmentCount <= 11)
                    {
                        if (frame.BulkHeads.Count - 2 == frame.Dimensions.CompartmentCount)
                        {
                            SendClickRBInStatusBar();
                            return;
                        }
                        if (!DialogBoxforGrid())
                        {
                            frame.Dimensions.CompartmentCount = frame.Dimensions.PreviousCompartmentCount;
                            UIDataEntry.RefreshBulkHeadTables();
                            return;
                        }
                        // The bulk carrier path resets only when the count really changed; e.g.
                        // previous 8 and current 8 leave the tables untouched even after Yes.
                        if (frame.Dimensions.CompartmentCount != frame.Dimensions.PreviousCompartmentCount)
                        {
                            BulkHeadTableState.Instance.ResetCargoHold();
                            BulkHeadTableState.Instance.ResetBulkHeadGrid();
                            SendClickRBInStatusBar();
                            UIDataEntry.RefreshBulkHeadTables();
                            SwitchToCalculatedMode();
                        }
                    }
                    // For DHOTWithCorr the reset clears centre and side tank state, not cargo hold
                    // state.
                    if (CurrentVessel.ShipTypeSeleted == Enumeration.ShipType.DHOTWithCorr && frame.Dimensions.CompartmentCount <= 15)
                    {
                        if (frame.BulkHeads.Count - 2 == frame.Dimensions.CompartmentCount)
                        {
                            SendClickRBInStatusBar();
                            return;
                        }
                        if (!DialogBoxforGrid())
                        {
                            frame.Dimensions.CompartmentCount = frame.Dimensions.PreviousCompartmentCount;
                            UIDataEntry.RefreshBulkHeadTables();
                            return;
                        }
                        BulkHeadTableState.Instance.ResetCentreTank();
                        BulkHeadTableState.Instance.ResetSideTank();
                        BulkHeadTableState.Instance.ResetBulkHeadGrid();
                        SendClickRBInStatusBar();
                        UIDataEntry.RefreshBulkHeadTables();
                        SwitchToCalculatedMode();
                    }
                    // Same flow as the DHOTWithCorr block, but it also requires at least one cargo
                    // hold.
                    if (CurrentVessel.ShipTypeSeleted == Enumeration.ShipType.DHOTWithoutCorr && frame.Dimensions.CompartmentCount <= 15
                        && frame.BulkHeads.Count != 0 && frame.CargoHolds.Count != 0)
                    {
                        if (frame.BulkHeads.Count - 2 == frame.Dimensions.CompartmentCount)
                        {
                            SendClickRBInStatusBar();
                            return;
                        }
                        if (!DialogBoxforGrid())
                        {
                            frame.Dimensions.CompartmentCount = frame.Dimensions.PreviousCompartmentCount;
                            UIDataEntry.RefreshBulkHeadTables();
                            return;
                        }
                        BulkHeadTableState.Instance.ResetCentreTank();
                        BulkHeadTableState.Instance.ResetSideTank();
                        BulkHeadTableState.Instance.ResetBulkHeadGrid();
                        SendClickRBInStatusBar();
                        UIDataEntry.RefreshBulkHeadTables();
                        SwitchToCalculatedMode();
                    }
                }
                else if (!IsFrameDirty() & isWithinLimit)
                {
                    // Reached only when no cargo hold bulkhead has edits and the count is within
                    // the ship type's limit.
                    SendClickRBInStatusBar();
                }
            }
            UIDataEntry.SendFocusToViewModel();
            // Unlike the centre tank method, this ending does not switch to calculated mode.
            UpdateCargoHoldState();
            UpdateCargoHoldUnsavedState();
            OnPropertyChanged(nameof(this.CargoHoldCount));
        }

        /// <summary>
        /// Returns true at the first bulkhead whose EntityStatus reports dirty and stops scanning;
        /// an empty bulkhead list gives false.
        /// </summary>
        private bool IsFrameDirty()  // Check for edited rows in the CargoHold Bulkhead Table
        {
            bool IsDirty = false;
            foreach (Bulkhead bulkHead in BulkHeadContext.CargoHoldFrame.BulkHeads)
            {
                if (bulkHead.EntityStatus.IsDirty())
                {
                    IsDirty = true;
                    break;
                }
            }
            return IsDirty;
        }

        /// <summary>
        /// Same scan as IsFrameDirty, over the centre tank frame's bulkheads.
        /// </summary>
        private bool IsFrameDirtyCT()  //For CentreTank Table
        {
            bool IsDirty = false;
            foreach (Bulkhead bulkHead in BulkHeadContext.TankFrames.CentreTankFrame.BulkHeads)
            {
                if (bulkHead.EntityStatus.IsDirty())
                {
                    IsDirty = true;
                    break;
                }
            }
            return IsDirty;
        }

        /// <summary>
        /// Same scan as IsFrameDirty, over the side tank frame's bulkheads.
        /// </summary>
        private bool IsFrameDirtyST()   //For SideTank Table
        {
            bool IsDirty = false;
            foreach (Bulkhead bulkHead in BulkHeadContext.TankFrames.SideTankFrame.BulkHeads)
            {
                if (bulkHead.EntityStatus.IsDirty())
                {
                    IsDirty = true;
                    break;
                }
            }
            return IsDirty;
        }

        /// <summary>
        /// ShowMessageBox returns a nullable bool; only an explicit true counts as Yes, so No or a
        /// null result both give false and the callers restore the previous count.
        /// </summary>
        private bool DialogBoxforGrid()  //For Dialog Box of the grid
        {
            string M_warning = m_warning;
            string M_dialogforgrid = m_dialogforgrid;
            bool? result = m_dialogService.ShowMessageBox(M_warning, M_dialogforgrid, System.Windows.MessageBoxButton.YesNo);
            if (result == true)
                return true;
            return false;
        }

        /// <summary>
        /// Same Yes/No handling as DialogBoxforGrid, but shows the rubber-band message text.
        /// </summary>
        private bool DialogBox()  //For Dialog Box while Rubberband not set
        {
            string M_warning = m_warning;
            string M_dialogforRB = m_dialogforRB;
            bool? result = m_dialogService.ShowMessageBox(M_warning, M_dialogforRB, System.Windows.MessageBoxButton.YesNo);
            if (result == true)
                return true;
            return false;
        }
        #endregion
    }
}
