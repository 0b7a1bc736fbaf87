/*
 * Event handlers for the bulk-carrier load case control view that add and save user-defined
 * strength load patterns and prepare the strength load case grid. Adding a pattern builds a new
 * LoadPattern shaped after the first existing pattern and appends it to the view model's
 * LoadPatterns. It then selects and scrolls to the grid row at the old record count, which assumes
 * the grid shows one row per pattern, in the same order. Saving runs validation first, then the
 * view model's StrengthSave, then SaveLDCS on the shared data access singleton. Results are copied
 * back to the model only when that call leaves its error code at zero.
 */
using Csrs.DataModelEntities.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Infragistics.Windows.Editors;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.LoadsModule.ViewModels;
using Infragistics.Windows.DataPresenter;
using System;
using Infragistics.Windows.Controls;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for BCLoadCaseControlView.xaml
    /// </summary>
    public partial class BCLoadCaseControlView : BaseView
    {
        /// <summary>
        /// Creates a blank user-defined pattern whose holds and tanks follow the first pattern,
        /// then selects and scrolls to its new grid row.
        /// </summary>
        private void BC_AddUserDefinedPattern(object sender, RoutedEventArgs e)
        {
            // Taken before the add, so it equals the zero-based index of the row the new pattern
            // will get; with 3 existing rows the new one is Records[3].
            int recordcount = xdg_BulkCStrengthLoadPatterns.Records.Count;
            BCLoadCaseViewModel BCLoadCaseviewmodel = DataContext as BCLoadCaseViewModel;
            LoadCaseControlModel model = BCLoadCaseviewmodel.LoadCaseControlModel;
            LoadPattern loadpattern;
            // The name, holds and tanks are all taken from pattern 0, so nothing can be built when
            // the list is empty.
            if (model.LoadPatterns.Count == 0)
            {
                return;
            }
            // The incremented counter feeds both the display name and OriginalLoadPatternName, so
            // each added pattern gets the next number.
            var index = model.LoadPatternCount;
            model.LoadPatternCount = index + 1;

            loadpattern = new LoadPattern();
            // Takes the third character of the first pattern's name and throws if that name is
            // shorter than three characters; with third character "X" and a counter now at 5 the
            // name becomes "UBCX5".
            var strName = BCLoadCaseviewmodel.LoadCaseControlModel.LoadPatterns.FirstOrDefault().LoadPatternName.Value.Substring(2, 1);
            strName = "UBC" + strName + BCLoadCaseviewmodel.LoadCaseControlModel.LoadPatternCount;
            loadpattern.LoadPatternName.Value = strName;
            loadpattern.OriginalLoadPatternName.Value = model.LoadPatternCount;
            loadpattern.IsUserDefined = true;
            loadpattern.STLoadingCondtn.Value = BCLoadingCondtn.USER_DEFINED.ToString();
            loadpattern.IsSFLoadCaseSelected.Value = false;
            loadpattern.IsBMLoadCaseSelected = false;
            loadpattern.NumberYears = false;
            // Each settings object is replaced with a new instance and flagged as selected, edited
            // or valid, so nothing is shared with other patterns.
            loadpattern.STBMLoadCase = new STBMLoadCaseSetting();
            loadpattern.STBMLoadCase.IsSTBMLoadCaseSelected.Value = true;
            loadpattern.STBMLoadCase.BMCurrentMinPeak.Value = "NoRule";
            loadpattern.IsSaveLoadCase.Value = true;
            loadpattern.STBMLoadCase.IsSTBMLoadCaseEdited.Value = true;
            loadpattern.STBMLoadCase.RowAttributeVisibility.Value = -1;
            loadpattern.STSFLoadCase = new STSFLoadCaseSetting();
            loadpattern.STSFLoadCase.IsSTSFLoadCaseEdited.Value = true;
            loadpattern.STSFLoadCase.IsSTSFLoadCaseRulechanged.Value = true;
            loadpattern.STSFLoadCase.IsValidLoadPattern.Value = true;
            loadpattern.STSFLoadCase.STSFRulesVisibility.Value = -1;
            loadpattern.HarbourLoadCase = new HarbourLoadCaseSetting();
            loadpattern.HarbourLoadCase.IsLoadCaseSelected.Value = true;
            loadpattern.HarbourLoadCase.IsLoadCaseValid.Value = true;
            loadpattern.HarbourLoadCase.IsOrginalLoadCaseValid.Value = true;
            loadpattern.HarbourLoadCase.RulesVisibility.Value = -1;
            loadpattern.FatigueLoadCase = new FatigueLoadCaseSetting();

            // Only hold names and identifiers are copied from the template; cargo mass is reset to
            // None and density to LIGHT, so no loading carries over.
            LoadPattern templatePattern = BCLoadCaseviewmodel.LoadCaseControlModel.LoadPatterns[0];
            for (int ch = 0; ch < templatePattern.STCargoHolds.Count; ch++)
            {
                LDCSCargoHolds objstCargoHolds = new LDCSCargoHolds();
                objstCargoHolds.HoldName = templatePattern.STCargoHolds[ch].HoldName;
                objstCargoHolds.HoldIdentifier.Value = templatePattern.STCargoHolds[ch].HoldIdentifier.Value;
                objstCargoHolds.CargoMassHoldsDD.Value = CargoMassHoldDD.None;
                objstCargoHolds.DensityCode = Convert.ToInt32(ModelEnum.LOADSTATUS.LIGHT);


                loadpattern.STCargoHolds.Add(objstCargoHolds);

            }

            // Shear-force holds start as an empty collection and are not copied from the template.
            loadpattern.SFCargoHolds = new ObservableCollection<LDCSCargoHolds>();


            // Ballast tanks are copied by name, marked not empty, with volume "0" and LIGHT
            // density.
            for (int ch = 0; ch < templatePattern.STBallastTanks.Count; ch++)
            {
                LDCSBallastTanks objstBallastTank = new LDCSBallastTanks();
                objstBallastTank.TankName = templatePattern.STBallastTanks[ch].TankName;
                objstBallastTank.CognosName.Value = templatePattern.STBallastTanks[ch].CognosName.Value;
                objstBallastTank.STBallastTankEmpty.Value = false;
                objstBallastTank.BallastVolumeDD = "0";
                objstBallastTank.DensityCode = Convert.ToInt32(ModelEnum.LOADSTATUS.LIGHT);

                loadpattern.STBallastTanks.Add(objstBallastTank);
            }
            // Appending to the bound collection is what adds the grid row indexed at recordcount
            // below.
            BCLoadCaseviewmodel.LoadCaseControlModel.LoadPatterns.Add(loadpattern);

            // Clearing first leaves the new row as the only selected record.
            xdg_BulkCStrengthLoadPatterns.SelectedItems.Records.Clear();
            xdg_BulkCStrengthLoadPatterns.Records[recordcount].IsSelected = true;

            // Forces a layout pass so the grid has its new row in place before the scroll steps
            // run.
            xdg_BulkCStrengthLoadPatterns.UpdateLayout();

            // Scrolls down one line per existing record, so the view moves past the old rows
            // toward the new last row.
            for (int i = 0; i < recordcount; i++)
            {
                xdg_BulkCStrengthLoadPatterns.ScrollInfo.LineDown();
            }

        }

        /// <summary>
        /// Saves strength load patterns, stopping before any save when the model reports validation
        /// errors.
        /// </summary>
        private void btn_StrengthSaveLoadPattern_Click(object sender, RoutedEventArgs e)
        {
            BCLoadCaseViewModel BCLoadCaseviewmodel = DataContext as BCLoadCaseViewModel;
            if (BCLoadCaseviewmodel.LoadCaseControlModel.HasValidationErrors(false))
            {
                return;
            }

            // Runs before SaveLDCS, which then receives the model's helper and load case list.
            BCLoadCaseviewmodel.StrengthSave(null);

            LDCSHelper ldcsHelper = BCLoadCaseviewmodel.LoadCaseControlModel.LdcsHelper;
            List<LoadCaseData> loadCaseDataList = BCLoadCaseviewmodel.LoadCaseControlModel.LoadCaseDataList;
            // Properties cannot be passed by ref, so locals are used and written back only when
            // the call succeeds.
            LDCSDataAccessWrapper.GetInstance().processMaster.SaveLDCS(ref ldcsHelper, ref loadCaseDataList);
            if (LDCSDataAccessWrapper.GetInstance().processMaster.LDCSErrorCode == 0)
            {
                BCLoadCaseviewmodel.LoadCaseControlModel.LdcsHelper = ldcsHelper;
                BCLoadCaseviewmodel.LoadCaseControlModel.LoadCaseDataList = loadCaseDataList;
                return;
            }

            // Error code 100 ends the save without a message; any other non-zero code shows the
            // warning.
            if (LDCSDataAccessWrapper.GetInstance().processMaster.LDCSErrorCode != 100)
            {
                MessageBox.Show("SaveLDCS error.", "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            // The error code lives on a shared singleton, so it is reset to keep this failure from
            // affecting the next save.
            LDCSDataAccessWrapper.GetInstance().processMaster.LDCSErrorCode = 0;
        }

        private void BulkCStrengthLoadCaseGrid_Loaded(object sender, RoutedEventArgs e)
        {
            AddResourcesIfNotAddedAlreadForStrengthLoadCaseGrid();
        }
        /// <summary>
        /// Each resource is added only if its key is absent, so repeated Loaded events do not add a
        /// duplicate key, which would throw.
        /// </summary>
        private void AddResourcesIfNotAddedAlreadForStrengthLoadCaseGrid()
        {

            // The combo-box sources are registered only once patterns exist; with none, only the
            // filter setup and selection below run.
            if (ViewModel.LoadCaseControlModel.LoadPatterns.Count > 0)
            {
                if (!Resources.Contains("lstEDWS"))
                {
                    // The provider stores each item's Key as the cell value and shows its Value as
                    // the text.
                    ComboBoxItemsProvider ItemsProvider = new ComboBoxItemsProvider();
                    ItemsProvider.ItemsSource = ViewModel.DropDownValues;
                    ItemsProvider.ValuePath = "Key";
                    ItemsProvider.DisplayMemberPath = "Value";
                    this.Resources.Add("lstEDWS", ItemsProvider);
                }

                if (!Resources.Contains("LstSWBMADJ"))
                {
                    ComboBoxItemsProvider ItemsProvider = new ComboBoxItemsProvider();
                    ItemsProvider.ItemsSource = ViewModel.nsSWBmAdj;
                    ItemsProvider.ValuePath = "Key";
                    ItemsProvider.DisplayMemberPath = "Value";
                    this.Resources.Add("LstSWBMADJ", ItemsProvider);
                }

                if (!Resources.Contains("LstSWBMSign"))
                {
                    ComboBoxItemsProvider ItemsProvider = new ComboBoxItemsProvider();
                    ItemsProvider.ItemsSource = ViewModel.nsNetSign;
                    ItemsProvider.ValuePath = "Key";
                    ItemsProvider.DisplayMemberPath = "Value";
                    this.Resources.Add("LstSWBMSign", ItemsProvider);
                }

                if (!Resources.Contains("LstSWSFADJ"))
                {
                    ComboBoxItemsProvider ItemsProvider = new ComboBoxItemsProvider();
                    ItemsProvider.ItemsSource = ViewModel.nsSWSfAdj;
                    ItemsProvider.ValuePath = "Key";
                    ItemsProvider.DisplayMemberPath = "Value";
                    this.Resources.Add("LstSWSFADJ", ItemsProvider);
                }
            }

            // Exposes the FilterEvaluationMode enum values as a grid resource, added once like the
            // providers above.
            if (!xdg_BulkCStrengthLoadCase.Resources.Contains("FilterEvaluationMode"))
            {
                xdg_BulkCStrengthLoadCase.Resources.Add("FilterEvaluationMode", Enum.GetValues(typeof(FilterEvaluationMode)));
            }

            // Called on every load, unlike the one-time resources above.
            ViewModel.AddFilterSetting(true);
                      
            // Selects the first load case row if the grid has any records.
            if (this.xdg_BulkCStrengthLoadCase.Records.Count > 0)
            {
                this.xdg_BulkCStrengthLoadCase.Records[0].IsSelected = true;
            }
        }

        /// <summary>
        /// Adds a load case named after the first pattern, or asks the user to define a pattern
        /// when the list is empty.
        /// </summary>
        private void btn_BC_AddLoadCaseClick(object sender, RoutedEventArgs e)
        {
            if ((DataContext as BCLoadCaseViewModel).LoadPatterns.Count > 0)
            {
                CommonUtil.AddProLoadCase(this, (DataContext as BCLoadCaseViewModel).LoadPatterns[0].LoadPatternName.Value);
            }
            else
            {
                MessageBox.Show("Define a User Defined Load Pattern to add a new LoadCase");
            }
        }

    }
}
