/*
 * Handles the manual-loading checkbox click and trims the filter drop-downs of two load case
 * grids. When the nearest map has load patterns and is not an IMC fatigue map, the click is undone
 * and the checkbox state is copied onto one task item. Otherwise the view model rebuilds the
 * available strength tasks.
 */
using Csrs.Common.Base;
using static Csrs.DataModelEntities.Model.ModelEnum;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.ViewModels;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for OTLoadCaseControlView.xaml
    /// </summary>
    public partial class OTLoadCaseControlView : BaseView
    {
        #region Event Handler
        private void LoadingManual_Click(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext as LoadCaseViewModel;

            CheckBox cb = (sender as CheckBox);

            if (vm.NearestMap.LoadPatterns.Any() && !vm.IsIMCFatigueMap)
            {
                // A WPF Click fires after the checkbox has toggled, so this flips it back to its
                // prior state.
                cb.IsChecked = !cb.IsChecked;
                if (vm.NearestMap.TaskItems.Count > 2)
                {
                    // DHOT double-hull ships with seven or more tanks use task index 3 instead of
                    // 2. With four or fewer tasks, no item is set.
                    if (vm.NearestMap.Ship.VesselType == Common.CommonEntities.Enumeration.ShipType.DHOT && vm.NearestMap.Ship.HullType == Common.CommonEntities.Enumeration.HullType.DoubleHull && vm.NearestMap.Ship.STRNumberOfTanks >= 7)
                    {

                        if (vm.NearestMap.TaskItems.Count > 3)
                            vm.NearestMap.TaskItems[3].IsChecked = cb.IsChecked.Value;
                        return;

                    }

                    vm.NearestMap.TaskItems[2].IsChecked = cb.IsChecked.Value;
                }

                return;
            }
            else
            {
                // The checkbox keeps the user's toggle here, and the strength task list is
                // recomputed.
                vm.CmdSetAvailableTasks(AnalysisType.STRENGTH);
            }
        }
        #endregion

        private void xdg_OilTankerStrengthLoadCases_RecordFilterDropDownPopulating(object sender, Infragistics.Windows.DataPresenter.Events.RecordFilterDropDownPopulatingEventArgs e)
        {
            // Keeps the first entry and drops the next three. RemoveRange throws unless at least
            // four entries exist.
            e.DropDownItems.RemoveRange(1, 3);
        }
        private void xdg_OTFatigueLoadCases_RecordFilterDropDownPopulating(object sender, Infragistics.Windows.DataPresenter.Events.RecordFilterDropDownPopulatingEventArgs e)
        {
            // The fatigue grid gets the same trimming as the strength grid.
            e.DropDownItems.RemoveRange(1, 3);
        }

    }
}
