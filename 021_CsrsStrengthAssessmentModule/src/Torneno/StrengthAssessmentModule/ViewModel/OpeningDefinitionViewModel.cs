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
            // Any single field that differs from the baseline counts as a change.
            // IsValidationSuccessful is not part of the comparison.
            if (BackUpDataItem.OpeningConfiguration.Value != OpeningDefinitionDataItem.OpeningConfiguration.Value
                             || BackUpDataItem.ClosedUpperChord.Value != OpeningDefinitionDataItem.ClosedUpperChord.Value
                             || BackUpDataItem.ClosedLowerChord.Value != OpeningDefinitionDataItem.ClosedLowerChord.Value
                             || BackUpDataItem.PanelPointsPanel.Value != OpeningDefinitionDataItem.PanelPointsPanel.Value
                             || BackUpDataItem.Height.Value != OpeningDefinitionDataItem.Height.Value
                             || BackUpDataItem.Width.Value != OpeningDefinitionDataItem.Width.Value
                             || BackUpDataItem.OffsetFromLeft.Value != OpeningDefinitionDataItem.OffsetFromLeft.Value
                             || BackUpDataItem.NumberOfWebMembers.Value != OpeningDefinitionDataItem.NumberOfWebMembers.Value
                             || BackUpDataItem.BearingWidth.Value != OpeningDefinitionDataItem.BearingWidth.Value
                             || BackUpDataItem.BearingHeight.Value != OpeningDefinitionDataItem.BearingHeight.Value
                             || BackUpDataItem.AdditionalBearingLoadNear.Value != OpeningDefinitionDataItem.AdditionalBearingLoadNear.Value
                             || BackUpDataItem.AdditionalBearingLoadFar.Value != OpeningDefinitionDataItem.AdditionalBearingLoadFar.Value
                             || BackUpDataItem.ExtraSupportMemberOffset.Value != OpeningDefinitionDataItem.ExtraSupportMemberOffset.Value
                             || BackUpDataItem.VerticalLoadOnPartialSubpanelWidth.Value != OpeningDefinitionDataItem.VerticalLoadOnPartialSubpanelWidth.Value
                             )
            {
                return true;
            }
            else
            {
                // Only the first four nodes are compared, by NodeNumber alone. Fewer than four
                // items in either list throws, and ToArray builds a new array on every pass.
                for (int i = 0; i < 4; i++)
                {
                    if (OpeningDefinitionDataItem.ListOfNodeItems.ToArray()[i].NodeNumber != BackUpDataItem.ListOfNodeItems.ToArray()[i].NodeNumber)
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
            MessageBoxButton buttonType = _OnlyYesNo ? MessageBoxButton.YesNo : MessageBoxButton.YesNoCancel;
            // With _OnlyYesNo the dialog offers no Cancel, so this method then always returns
            // true.
            var eDialogResult = m_dialogService.ShowMessageBox("Save Changes", "Do you want to save the changes?",
                                                               buttonType, MessageBoxImage.Exclamation);

            if (eDialogResult == MessageBoxResult.Yes)
            {
                SaveButonCommand(true);    // Save command with parameter true
            }
            else if (eDialogResult == MessageBoxResult.Cancel)
            {
                // On Cancel the baseline is left as it is, so AreAnyChangesMade still compares
                // against the state from before the prompt.
                CancelCommand(true);    //  Cancel command with parameter true
                RestoreCommand(true);   //  Restore command with parameter true
                return false;
            }
            // Both Yes, after saving, and No reach this point. After No the unsaved edits remain
            // on the screen while the baseline goes back to defaults.
            RefreshBackUpItem();
            return true;
        }

        /// <summary>
        /// Refresh the OpeningDefinitionDataItem
        /// </summary>
        private void RefreshCurrentOpeningDefDataItem()
        {
            OpeningDefinitionDataItem defaultItem = new OpeningDefinitionDataItem();
            // This is set to None directly rather than taken from defaultItem, so it matches the
            // None stored in the baseline.
            OpeningDefinitionDataItem.OpeningConfiguration.Value = OpeningConfiguration.None;
            OpeningDefinitionDataItem.ClosedUpperChord.Value = defaultItem.ClosedUpperChord.Value;
            OpeningDefinitionDataItem.ClosedLowerChord.Value = defaultItem.ClosedLowerChord.Value;
            OpeningDefinitionDataItem.PanelPointsPanel.Value = defaultItem.PanelPointsPanel.Value;
            OpeningDefinitionDataItem.Height.Value = defaultItem.Height.Value;
            OpeningDefinitionDataItem.Width.Value = defaultItem.Width.Value;
            OpeningDefinitionDataItem.OffsetFromLeft.Value = defaultItem.OffsetFromLeft.Value;
            OpeningDefinitionDataItem.NumberOfWebMembers.Value = defaultItem.NumberOfWebMembers.Value;
            OpeningDefinitionDataItem.BearingWidth.Value = defaultItem.BearingWidth.Value;
            OpeningDefinitionDataItem.BearingHeight.Value = defaultItem.BearingHeight.Value;
            OpeningDefinitionDataItem.AdditionalBearingLoadNear.Value = defaultItem.AdditionalBearingLoadNear.Value;
            OpeningDefinitionDataItem.AdditionalBearingLoadFar.Value = defaultItem.AdditionalBearingLoadFar.Value;
            OpeningDefinitionDataItem.ExtraSupportMemberOffset.Value = defaultItem.ExtraSupportMemberOffset.Value;
            OpeningDefinitionDataItem.VerticalLoadOnPartialSubpanelWidth.Value = defaultItem.VerticalLoadOnPartialSubpanelWidth.Value;
            // This assumes at least four node items. The numbers are cleared, but the items stay
            // in the list.
            for (int i = 0; i < 4; i++)
            {
                OpeningDefinitionDataItem.ListOfNodeItems.ToArray()[i].NodeNumber = null;
            }
            try
            {
                // The flag is raised while the selections are cleared so that setters checking
                // m_restrictCalls can skip their follow-up work. The finally block lowers it again
                // even if a setter throws.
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
            // The baseline becomes a fresh default item, not a copy of the current values. It
            // matches the screen only after RefreshCurrentOpeningDefDataItem has reset the screen
            // to the same defaults.
            BackUpDataItem = new OpeningDefinitionDataItem();
            BackUpDataItem.IsValidationSuccessful.Value = IsValidationSuccessful;
            BackUpDataItem.ListOfNodeItems = new ObservableCollection<NodeItem>();
            // This sets None explicitly, the same value RefreshCurrentOpeningDefDataItem writes to
            // the screen, so a reset screen compares as unchanged.
            BackUpDataItem.OpeningConfiguration.Value = OpeningConfiguration.None;
            // Four empty nodes with NodeIndex 1 to 4 are added because AreAnyChangesMade and
            // CopyDataItem index items 0 to 3 without checking the count.
            for (int i = 0; i < 4; i++)
            {
                ObservableCollection<NodeItem> nodeItems = BackUpDataItem.ListOfNodeItems;
                NodeItem nodeItem = new NodeItem();
                nodeItem.NodeIndex = i + 1;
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
            // Values flow from the second argument into the first, so the item passed as dest is
            // the one read.
            source.OpeningConfiguration.Value = dest.OpeningConfiguration.Value;
            source.ClosedUpperChord.Value = dest.ClosedUpperChord.Value;
            source.ClosedLowerChord.Value = dest.ClosedLowerChord.Value;
            source.PanelPointsPanel.Value = dest.PanelPointsPanel.Value;
            source.Height.Value = dest.Height.Value;
            source.Width.Value = dest.Width.Value;
            source.OffsetFromLeft.Value = dest.OffsetFromLeft.Value;
            source.NumberOfWebMembers.Value = dest.NumberOfWebMembers.Value;
            source.BearingWidth.Value = dest.BearingWidth.Value;
            source.BearingHeight.Value = dest.BearingHeight.Value;
            source.AdditionalBearingLoadNear.Value = dest.AdditionalBearingLoadNear.Value;
            source.AdditionalBearingLoadFar.Value = dest.AdditionalBearingLoadFar.Value;
            source.ExtraSupportMemberOffset.Value = dest.ExtraSupportMemberOffset.Value;
            source.VerticalLoadOnPartialSubpanelWidth.Value = dest.VerticalLoadOnPartialSubpanelWidth.Value;
            source.IsValidationSuccessful.Value = dest.IsValidationSuccessful.Value;
            // Both lists must hold at least four node items, or the indexing throws. Only
            // NodeNumber is copied and the NodeItem objects themselves are kept.
            for (int i = 0; i < 4; i++)
            {
                source.ListOfNodeItems.ToArray()[i].NodeNumber = dest.ListOfNodeItems.ToArray()[i].NodeNumber;
            }
        }
        #endregion methods
        #endregion
    }
}
