using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// The members of the tank detection screen that its file uses and does not write, written
    /// from their calls: the model it works on, its tank grid, its state and its messages.
    /// </summary>
    public partial class TankDetectionShellViewViewModel
    {
        /// <summary>The screen's title.</summary>
        public string ScreenName { get; private set; }

        private void SetScreenName(string name)
        {
            ScreenName = name;
        }

        /// <summary>The model's tanks in the grid (FinalGridData is what the grid shows).</summary>
        public ObservableCollectionExtention<TankDefinition> TankDetectionDataCollection
        {
            get { return FinalGridData; }
            set { FinalGridData = value; }
        }

        /// <summary>The id of the model the screen works on (the activated one), of its set and project.</summary>
        public int SelectedModelIndex { get; set; } = OperationViewModelHelper.CurrentFEModel?.ModelId.Value ?? 0;

        public int ModelSetID { get; set; }

        public int ProjectID { get; set; }

        /// <summary>Whether the screen is in use, and whether another model was activated since its last search.</summary>
        public bool IsActive { get; set; } = true;

        public bool IsDeactivated { get; set; }

        /// <summary>The compartments of the last search whose groups were valid.</summary>
        public IEnumerable<int> ValidTanksForSearch { get; set; }

        /// <summary>Whether a cell of the grids is highlighted (a view may set it; none is, by default).</summary>
        public Func<bool> HighlightCellDelegate { get; set; } = () => false;

        public bool IsSelectionFromGroupTree => IsFromGroupTree;

        /// <summary>The model's search groups (made by InitializeSearchTankValues when the screen first opens).</summary>
        private void InitializeSearchGroupValues()
        {
            if (SearchGroups == null && m_tankDetection.SearchGroups.ContainsKey(SelectedModelIndex))
            {
                SearchGroups = m_tankDetection.SearchGroups[SelectedModelIndex];
            }
        }

        /// <summary>A record of the grid selected: the selection is shown.</summary>
        public void OnRecordSelected()
        {
            OnRowSelection();
        }

        /// <summary>The tanks of the grid's selection are selected for the search.</summary>
        public void UpdateSelectedTanks()
        {
            foreach (TankDefinition tank in (TDSelectedItemsList ?? new System.Collections.ObjectModel.ObservableCollection<object>()).OfType<TankDefinition>())
            {
                tank.IsSelect = true;
            }
        }

        private void ShowInformation(IDialogService dialogService, string caption, string message, Window owner)
        {
            dialogService.ShowMessageBox(caption, message, MessageBoxButton.OK, MessageBoxImage.Information, owner);
        }

        private void ShowWarning(IDialogService dialogService, string caption, string message, Window owner)
        {
            dialogService.ShowMessageBox(caption, message, MessageBoxButton.OK, MessageBoxImage.Warning, owner);
        }

        private bool ShowQuestion(IDialogService dialogService, string caption, string message, Window owner)
        {
            return dialogService.IsConfirmed(caption, message, MessageBoxButton.YesNo) == true;
        }

        /// <summary>The screen may be left: its errors stay in the error list.</summary>
        private void SetNotificationDetailsGlobal(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            continuationCallback(true);
        }
    }
}
