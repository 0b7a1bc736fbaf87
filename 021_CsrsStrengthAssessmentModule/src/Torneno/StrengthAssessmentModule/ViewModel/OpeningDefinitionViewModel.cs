/*
 * Tracks unsaved edits on the opening definition screen by keeping a backup
 * OpeningDefinitionDataItem beside the current one. AreAnyChangesMade compares the two items field
 * by field and across their first four nodes. AskForSave then applies the edits, or restores the
 * current item from the backup, or leaves it as it is, and in the first and last cases resets the
 * backup afterwards. RefreshBackUpItem builds a fresh backup with four numbered nodes, and
 * RefreshCurrentOpeningDefDataItem clears the current item back to defaults. Every node loop here
 * reads indexes 0 to 3, so both items need at least four nodes.
 */
namespace Csrs.StrengthAssessmentModule.ViewModel
{
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.DataModel.Entities;
    using System.Windows;
    using System.ComponentModel;
    using Csrs.Stage2.Common;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// View model for the 'OpeningDefinitionView' User Control
    /// </summary>
    public partial class OpeningDefinitionViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Methods

        #region Private Methods

        /// <summary>
        /// Determines whether any changes are being made in the Opening Definition Screen
        /// </summary>
        /// <returns>true if any changes are being made; otherwise, false.</returns>
        private bool AreAnyChangesMade()
        {
            // Compares the Value of fourteen wrapped properties, and the first difference
            // short-circuits to true. IsValidationSuccessful is not part of this check.
            if (BackUpDataItem.OpeningConfiguration.Value != CurrentOpeningDefinitionDataItem.OpeningConfiguration.Value
                             || BackUpDataItem.OpeningIdString.Value != CurrentOpeningDefinitionDataItem.OpeningIdString.Value
                             || BackUpDataItem.PanelIdString.Value != CurrentOpeningDefinitionDataItem.PanelIdString.Value
                             || BackUpDataItem.WebHeight.Value != CurrentOpeningDefinitionDataItem.WebHeight.Value
                             || BackUpDataItem.EffectiveWebHeight.Value != CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value
                             || BackUpDataItem.OpeningHeight.Value != CurrentOpeningDefinitionDataItem.OpeningHeight.Value
                             || BackUpDataItem.OpeningLength.Value != CurrentOpeningDefinitionDataItem.OpeningLength.Value
                             || BackUpDataItem.D1.Value != CurrentOpeningDefinitionDataItem.D1.Value
                             || BackUpDataItem.D2.Value != CurrentOpeningDefinitionDataItem.D2.Value
                             || BackUpDataItem.P1Ref.Value != CurrentOpeningDefinitionDataItem.P1Ref.Value
                             || BackUpDataItem.P2Ref.Value != CurrentOpeningDefinitionDataItem.P2Ref.Value
                             || BackUpDataItem.OpeningModeled.Value != CurrentOpeningDefinitionDataItem.OpeningModeled.Value
                             || BackUpDataItem.SequentialOpening.Value != CurrentOpeningDefinitionDataItem.SequentialOpening.Value
                             || BackUpDataItem.DistanceBWO.Value != CurrentOpeningDefinitionDataItem.DistanceBWO.Value
                             )
            {
                return true;
            }
            else
            {
                // Nodes are matched by position, not by Node number: index i of the current
                // collection is checked against index i of the backup, for the first four only.
                // ToArray is called on each pass, so each check takes a fresh snapshot, and fewer
                // than four nodes in either collection makes the indexing throw.
                for (int i = 0; i < 4; i++)
                {
                    if (CurrentOpeningDefinitionDataItem.NodeCollection.ToArray()[i].ID != BackUpDataItem.NodeCollection.ToArray()[i].ID)
                    {
                        return true;
                    }
                }

                return false;
            }


        }

        /// <summary>
        /// Asks for saving the changes if any changes are made
        /// </summary>
        /// <returns>false if the user cancelled; otherwise, true.</returns>
        private bool AskForSave(bool _OnlyYesNo = false)
        {
            // With _OnlyYesNo set, the dialog offers no Cancel, so the method then always returns
            // true.
            MessageBoxButton buttonType = _OnlyYesNo ? MessageBoxButton.YesNo : MessageBoxButton.YesNoCancel;
            var eDialogResult = m_dialogService.ShowMessageBox("Save Changes", "Do you want to save the changes?",
                                                               buttonType, MessageBoxImage.Exclamation);

            if (eDialogResult == MessageBoxResult.Yes)
            {
                ExecuteApplyCommand(true);    // Save command with parameter true
            }
            else if (eDialogResult == MessageBoxResult.Cancel)
            {
                // Cancel runs the cancel path and then puts the backup values back into the
                // current item. The backup itself is left as it is, and false tells the caller to
                // stop.
                CancelFunctionality(true);    //  Cancel command with parameter true
                CopyDataItem(CurrentOpeningDefinitionDataItem, BackUpDataItem);   //  Restore command with parameter true
                return false;
            }
            // Reached on Yes after applying and on No without applying. Either way the backup is
            // replaced by a new default item, so the next comparison is against defaults rather
            // than against the edits just seen.
            RefreshBackUpItem();
            return true;
        }

        /// <summary>
        /// Refresh the OpeningDefinitionDataItem
        /// </summary>
        private void RefreshCurrentOpeningDefDataItem()
        {
            // A fresh item supplies the default for each field, so the defaults come from the
            // item's own construction. Only OpeningConfiguration is set explicitly, to None.
            OpeningDefinitionDataItem defaultItem = new OpeningDefinitionDataItem();
            CurrentOpeningDefinitionDataItem.OpeningConfiguration.Value = OpeningConfiguration.None;
            CurrentOpeningDefinitionDataItem.OpeningIdString.Value = defaultItem.OpeningIdString.Value;
            CurrentOpeningDefinitionDataItem.PanelIdString.Value = defaultItem.PanelIdString.Value;
            CurrentOpeningDefinitionDataItem.WebHeight.Value = defaultItem.WebHeight.Value;
            CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value = defaultItem.EffectiveWebHeight.Value;
            CurrentOpeningDefinitionDataItem.OpeningHeight.Value = defaultItem.OpeningHeight.Value;
            CurrentOpeningDefinitionDataItem.OpeningLength.Value = defaultItem.OpeningLength.Value;
            CurrentOpeningDefinitionDataItem.D1.Value = defaultItem.D1.Value;
            CurrentOpeningDefinitionDataItem.D2.Value = defaultItem.D2.Value;
            CurrentOpeningDefinitionDataItem.P1Ref.Value = defaultItem.P1Ref.Value;
            CurrentOpeningDefinitionDataItem.P2Ref.Value = defaultItem.P2Ref.Value;
            CurrentOpeningDefinitionDataItem.OpeningModeled.Value = defaultItem.OpeningModeled.Value;
            CurrentOpeningDefinitionDataItem.SequentialOpening.Value = defaultItem.SequentialOpening.Value;
            CurrentOpeningDefinitionDataItem.DistanceBWO.Value = defaultItem.DistanceBWO.Value;
            for (int i = 0; i < 4; i++)
            {
                // Node IDs are cleared in place, while the nodes themselves and their Node numbers
                // stay.
                CurrentOpeningDefinitionDataItem.NodeCollection.ToArray()[i].ID = null;
            }
            try
            {
                // m_restrictCalls stays true while the panel point and closing size properties are
                // set to null. The finally block returns it to false even if one of those setters
                // throws.
                m_restrictCalls = true;
                PanelPointsIndex = null;
                ClosingVSize = null;
                ClosingWSize = null;
                m_restrictCalls = false;
            }
            finally
            {
                m_restrictCalls = false;
            }
        }

        /// <summary>
        /// Refreshes the backup Opening Definition Data Item by resetting it.
        /// </summary>
        private void RefreshBackUpItem()
        {
            // The backup is replaced, not cleared, so any other reference to the old backup object
            // keeps its old values.
            BackUpDataItem = new OpeningDefinitionDataItem();
            // IsValidationSuccessful is carried over from the view model's current state, so
            // CopyDataItem restores it along with the fields.
            BackUpDataItem.IsValidationSuccessful.Value = IsValidationSuccessful;
            BackUpDataItem.NodeCollection = new ObservableCollection<NodeItem>();
            BackUpDataItem.OpeningConfiguration.Value = OpeningConfiguration.None;
            for (int i = 0; i < 4; i++)
            {
                ObservableCollection<NodeItem> nodeItems = BackUpDataItem.NodeCollection;
                NodeItem nodeItem = new NodeItem();
                // Nodes get numbers 1 to 4, giving the four entries that the index loops in this
                // class expect.
                nodeItem.Node = i + 1;
                nodeItems.Add(nodeItem);
            }
        }

        /// <summary>
        /// Copies the Entire Data item
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="dest">The dest.</param>
        private void CopyDataItem(OpeningDefinitionDataItem source, OpeningDefinitionDataItem dest)
        {
            // Values flow from the second argument into the first. The call in AskForSave passes
            // the current item first and the backup second, so the current item takes the backup's
            // values. Only Value contents and node IDs are copied, and both items keep their own
            // wrapper objects and nodes.
            source.OpeningConfiguration.Value = dest.OpeningConfiguration.Value;
            source.OpeningIdString.Value = dest.OpeningIdString.Value;
            source.PanelIdString.Value = dest.PanelIdString.Value;
            source.WebHeight.Value = dest.WebHeight.Value;
            source.EffectiveWebHeight.Value = dest.EffectiveWebHeight.Value;
            source.OpeningHeight.Value = dest.OpeningHeight.Value;
            source.OpeningLength.Value = dest.OpeningLength.Value;
            source.D1.Value = dest.D1.Value;
            source.D2.Value = dest.D2.Value;
            source.P1Ref.Value = dest.P1Ref.Value;
            source.P2Ref.Value = dest.P2Ref.Value;
            source.OpeningModeled.Value = dest.OpeningModeled.Value;
            source.SequentialOpening.Value = dest.SequentialOpening.Value;
            source.DistanceBWO.Value = dest.DistanceBWO.Value;
            source.IsValidationSuccessful.Value = dest.IsValidationSuccessful.Value;
            for (int i = 0; i < 4; i++)
            {
                // Node IDs are copied by position for indexes 0 to 3, so both collections need at
                // least four entries.
                source.NodeCollection.ToArray()[i].ID = dest.NodeCollection.ToArray()[i].ID;
            }
        }
        #endregion methods
        #endregion
    }
}
