/*
 * Handles a change of the load pattern combo box in the active row of the
 * xdg_OilTankerStrengthLoadCases grid by copying the chosen pattern's settings onto that row's
 * LoadCase. The pattern is found by matching the combo's display text against the view model's
 * LstAvailableLoadPatterns. Its short name, load condition, tide flag, draft, trim and GM are then
 * written to the load case.
 */
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.ViewModels;
using Csrs.Stage2.Common;
using Infragistics.Windows.Editors;
using System;
using System.Linq;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for OTLoadCaseControlView.xaml
    /// </summary>
    public partial class OTLoadCaseControlView : BaseView
    {
        private void xdg_OilTankerStrengthLoadCases_LoadPattern_Changed(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            var v_Row = xdg_OilTankerStrengthLoadCases.ActiveRecord;
            // A change from or to null, or a grid with no active record, leaves the load case
            // untouched.
            if (v_Row != null && v_Row.DataPresenter != null
                && e.OldValue != null && e.NewValue != null)
            {
                LoadCase v_LC = xdg_OilTankerStrengthLoadCases.ActiveRecord.DataPresenter.ActiveDataItem as LoadCase;

                var v_SelectedLP = sender as XamComboEditor;
                var v_SelectedLPDisplayValue = v_SelectedLP.DisplayValue as string;

                //check the corresponding Loadpattern for the Short Name in the drop down list
                var v_SelectedLoadPattern = (DataContext as LoadCaseViewModel).LstAvailableLoadPatterns.FirstOrDefault(x => x.LPShortName.Equals(v_SelectedLPDisplayValue));

                // Display text that matches no short name (compared case-sensitively) ends the
                // handler before any field is written.
                if(v_SelectedLoadPattern == null)
                {
                    return;
                }

                v_LC.LoadPattern = v_SelectedLoadPattern.LPShortName;
                v_LC.LoadCondition.Value = v_SelectedLoadPattern.LoadCondition;
                v_LC.LoadPattern = v_SelectedLoadPattern.LPShortName;

                // A Harbour condition clears the tide flag; any other condition takes the value of
                // the lstEDWS provider's current item.
                if (v_SelectedLoadPattern.LoadCondition.Value == "Harbour")
                {
                    v_LC.TideFlag = string.Empty;
                }
                else
                {
                    v_LC.TideFlag = ((System.Collections.Generic.KeyValuePair<string, string>)(Resources["lstEDWS"] as ComboBoxItemsProvider).Items.CurrentItem).Value;
                }

                // Rounding to zero digits with banker's rounding gives whole numbers, so 12.5
                // becomes 12 and 13.5 becomes 14.
                v_LC.DraftMidships = Math.Round(v_SelectedLoadPattern.DefaultIntactLWD, MidpointRounding.ToEven);
                v_LC.Trim = Math.Round(v_SelectedLoadPattern.Trim.Value, MidpointRounding.ToEven);
                v_LC.GM.Value = (float)Math.Round(v_SelectedLoadPattern.GM.Default.Value, MidpointRounding.ToEven);

                // Only a default load condition is flagged as modified here.
                if (v_LC.IsDefaultLoadCondition)
                {
                    v_LC.IsModified = true;
                }
            }
        }
    }
}
