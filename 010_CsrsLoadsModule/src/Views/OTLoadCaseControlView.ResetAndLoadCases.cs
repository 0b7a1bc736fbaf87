/*
 * Handles the button and grid events of the oil tanker strength load case screen, working through
 * the LoadCaseViewModel held in DataContext. A reset stores the current user patterns and cases on
 * the view model, refills the LDCS input from the load case control model, runs the strength
 * calculation through the shared process master, regenerates the rule patterns and cases, swaps
 * them into the grid collections and then rebinds both grids. Other handlers register the combo
 * box sources the load case grid needs, add a load case tied to the first user defined pattern,
 * save load cases and rebind the fatigue pattern grid. Every handler casts DataContext without a
 * null check.
 */
namespace Csrs.LoadsModule.Views
{
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.StructuralObjects;
    using Csrs.CustomControls;
    using Csrs.DataModelEntities.Model;
    using Csrs.Interfaces;
    using Csrs.LoadsModule.ViewModels;
    using Infragistics.Windows.DataPresenter;
    using Infragistics.Windows.DataPresenter.Events;
    using Infragistics.Windows.Editors;
    using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
    using Microsoft.Practices.Unity;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    // This piece names the process master's holder ProcessMasterProps.
    using ProcessMasterProps = Csrs.LoadsModule.ViewModels.DACWrapperInstance;

    /// <summary>
    /// This class implements all the view code for the Oil Tanker Load Case Control Screen
    /// </summary>
    public partial class OTLoadCaseControlView : BaseView
    {
        /// <summary>
        /// Resets captive Pattern and Load Case data to system defaults.
        /// The captive information for user defined patterns will not be changed.
        /// The captive information for user defined load cases will not be changed.
        /// </summary>
        /// <param name="sender">Sender object(Button)</param>
        /// <param name="e">Event arguments</param>
        private void btn_MasterResetLoadPattern_Click(object sender, RoutedEventArgs e)
        {
            string message = "This will reset all rule defined patterns" +
                " to system defaults. User defined load patterns and load cases will not be affected. Do you want to continue?";
            bool? dialogResult = this.m_dialogService.ShowMessageBox("Load Pattern Reset", message, MessageBoxButton.YesNo);

            // Only an explicit No stops the reset; a null dialog result carries on as if Yes had
            // been chosen.
            if (dialogResult != null && (bool)dialogResult == false)
            {
                // dialogResult is false.
                return;
            }

            LoadCaseViewModel vm = this.DataContext as LoadCaseViewModel;
            // Only active rule patterns are captured; this list is used to exclude rule
            // patterns from the user set.
            List<LoadPattern> oldRuleLP = vm.LoadCaseControlModel.RuleLoadPattern.Where(lp => lp.IsActive).ToList();
            // User patterns are the active, non-master patterns left after removing the active
            // rule patterns. Except uses the type's equality, so a rule pattern is dropped only
            // when it compares equal to an entry in oldRuleLP.
            List<LoadPattern> oldUserLP = vm.LoadCaseControlModel.LoadPattern.Where(lp => lp.IsActive && !(lp.IsMaster)).ToList().Except(oldRuleLP).ToList();
            vm.UserLoadPatterns = oldUserLP;
            List<LoadCase> oldRuleLC = vm.LoadCaseControlModel.RuleLoadCase.Where(lc => lc.IsActive).ToList();
            // A case counts as a user case when it is active and is either not built in or flagged
            // user defined, minus the active rule cases. Both lists are stored on the view model
            // before the regeneration below replaces the rule data.
            List<LoadCase> oldUserLC = vm.LoadCaseControlModel.LoadCase.Where(lc => lc.IsActive && (!lc.IsBuiltInCase || lc.IsUserDefined)).ToList().Except(oldRuleLC).ToList();
            vm.UserLoadCases = oldUserLC;

            // Order matters here: the LDCS input is filled from the current model first, then the
            // engine runs on that input, and only afterwards are the rule patterns and cases
            // regenerated. The ref argument lets the engine replace the model's stored previous
            // input.
            LdcsUtil.PopulateLdcsInput(ProcessMasterProps.GetInstance().processMaster.ldcsDataIntegration, vm.LoadCaseControlModel);

            ProcessMasterProps.GetInstance().processMaster.ExecuteLDCSCalculationEngine(
                                                ModelEnum.AnalysisType.STRENGTH,
                                                ProcessMasterProps.GetInstance().processMaster.ldcsDataIntegration.LdcsInput,
                                                ref vm.LoadCaseControlModel.PrevLdcsInput);
            OilTankerLoadPatternUtil.GenerateRuleLoadPatternLoadCases(vm.LoadCaseControlModel);
            OilTankerLoadPatternUtil.ClearLoadingCaseInformation(vm.LoadCaseControlModel);
            // The message list is emptied before the Strength messages are reloaded, so messages
            // from before the reset do not remain alongside the new ones.
            vm.LoadCaseControlModel.MessagesList.Clear();
            vm.ReloadLoadPatternMessages("Strength");
            vm.ReloadLoadCaseMessages("Strength");

            // Used to update the view.
            foreach (LoadPattern newLP in vm.LoadCaseControlModel.RuleLoadPattern.Where(lp => lp.IsActive).ToList())
            {
                // Any pattern whose LoadPatternID matches a regenerated rule pattern is removed
                // before the new one is added, so each rule pattern appears once. Patterns with no
                // matching ID, such as user patterns, stay in the list.
                vm.LoadCaseControlModel.LoadPattern.Remove(lp => lp.LoadPatternID.Value == newLP.LoadPatternID.Value);
                vm.LoadCaseControlModel.LoadPattern.Add(newLP);
            }

            // Used to update the view.
            foreach (LoadCase newLC in vm.LoadCaseControlModel.RuleLoadCase.Where(lc => lc.IsActive).ToList())
            {
                // Matching by LoadCase_ID keeps the case list free of duplicates when the
                // regenerated rule cases are put in.
                vm.LoadCaseControlModel.LoadCase.Remove(lc => lc.LoadCase_ID == newLC.LoadCase_ID);
                vm.LoadCaseControlModel.LoadCase.Add(newLC);
            }

            // Clearing DataSource first makes the assignment below a real change even though the
            // collection reference is the same, so the grid rebuilds its records from the updated
            // list.
            this.xdg_OilTankerStrengthLoadPattern.DataSource = null;
            this.xdg_OilTankerStrengthLoadPattern.DataSource = vm.LoadCaseControlModel.LoadPattern;

            if (vm.LoadCaseControlModel.LoadPattern.Any())
            {
                // The Any check skips selection on an empty list. Otherwise the first record is
                // selected and the detail grid is refreshed for the first pattern.
                this.xdg_OilTankerStrengthLoadPattern.Records[0].IsSelected = true;
                vm.RefreshLoadPatternStrengthGrid(vm.LoadCaseControlModel.LoadPattern[0]);
            }

            this.xdg_OilTankerStrengthLoadCases.DataSource = null;
            this.xdg_OilTankerStrengthLoadCases.DataSource = vm.LoadCaseControlModel.LoadCase;
        }

        /// <summary>
        /// Call back function executed when load case grid is loaded
        /// </summary>
        /// <param name="sender">Sender object of the callback</param>
        /// <param name="e">Event Arguments</param>
        private void xdg_OilTankerStrengthLoadCasesGrid_Loaded(object sender, RoutedEventArgs e)
        {
            LoadCaseViewModel vm = this.DataContext as LoadCaseViewModel;
            // The combo sources are created only when at least one pattern exists. The Contains
            // checks stop a later Loaded event from adding a key that is already present, which
            // ResourceDictionary.Add would reject.
            if (vm.LoadCaseControlModel.LoadPattern.Count > 0)
            {
                if (!this.Resources.Contains("lstEDWS"))
                {
                    ComboBoxItemsProvider comboBoxItemsProvider = new ComboBoxItemsProvider();
                    comboBoxItemsProvider.ItemsSource = vm.EDWSCalculation;
                    // Each item's Key is the stored cell value and its Value is the displayed
                    // text, so the source items must expose properties with those names.
                    comboBoxItemsProvider.ValuePath = "Key";
                    comboBoxItemsProvider.DisplayMemberPath = "Value";
                    this.Resources.Add("lstEDWS", comboBoxItemsProvider);
                }

                if (!this.Resources.Contains("LstSWBMSign"))
                {
                    ComboBoxItemsProvider comboBoxItemsProvider = new ComboBoxItemsProvider();
                    comboBoxItemsProvider.ItemsSource = vm.SWBMSignOptions;
                    comboBoxItemsProvider.ValuePath = "Key";
                    comboBoxItemsProvider.DisplayMemberPath = "Value";
                    this.Resources.Add("LstSWBMSign", comboBoxItemsProvider);
                }

                if (!this.Resources.Contains("LstSWSFADJ"))
                {
                    ComboBoxItemsProvider comboBoxItemsProvider = new ComboBoxItemsProvider();
                    comboBoxItemsProvider.ItemsSource = vm.SWSFADJCalculation;
                    comboBoxItemsProvider.ValuePath = "Key";
                    comboBoxItemsProvider.DisplayMemberPath = "Value";
                    this.Resources.Add("LstSWSFADJ", comboBoxItemsProvider);
                }

                if (!this.Resources.Contains("LstSWBMADJ"))
                {
                    ComboBoxItemsProvider comboBoxItemsProvider = new ComboBoxItemsProvider();
                    comboBoxItemsProvider.ItemsSource = vm.SWBMADJCalculation;
                    comboBoxItemsProvider.ValuePath = "Key";
                    comboBoxItemsProvider.DisplayMemberPath = "Value";
                    this.Resources.Add("LstSWBMADJ", comboBoxItemsProvider);
                }
            }

            // The FilterEvaluationMode values are registered on the grid's own resources whatever
            // the pattern count, and only once.
            if (!this.xdg_OilTankerStrengthLoadCases.Resources.Contains("FilterEvaluationMode"))
            {
                this.xdg_OilTankerStrengthLoadCases.Resources.Add(
            "FilterEvaluationMode",
                        Enum.GetValues(typeof(FilterEvaluationMode)));
            }
        }

        /// <summary>
        /// Used to add a New Load Case
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Arguments</param>
        private void btn_AddLoadCase_Click(object sender, RoutedEventArgs e)
        {
            LoadCaseViewModel vm = this.DataContext as LoadCaseViewModel;

            // A new case always attaches to the first user defined pattern. When there is none, a
            // message is shown and nothing is added.
            if (vm.UserDefinedLoadPatterns.Count > 0)
            {
#pragma warning disable SA1008 // Opening parenthesis must be spaced correctly
                this.AddLoadCase(vm.UserDefinedLoadPatterns[0].LoadPatternID.Value);
#pragma warning restore SA1008 // Opening parenthesis must be spaced correctly
                return;
            }

            MessageBox.Show("Define a User Defined Load Pattern to add a new LoadCase");
            return;
        }

        /// <summary>
        /// A wrapper logic to create a new LoadCase. This is an helper method to ADDLoadCase
        /// </summary>
        /// <param name="loadPatternID">Load Pattern ID</param>
        private void AddLoadCase(string loadPatternID)
        {
            // The record count is read before the add, so it becomes the index of the new record;
            // for example, with 4 records the new case lands at index 4.
            int currentCount = this.xdg_OilTankerStrengthLoadCases.Records.Count;
            LoadCaseViewModel vm = this.DataContext as LoadCaseViewModel;
            LoadCase toBeAddedLoadCase = new LoadCase();
            // NoOfLoadCases serves as the new case's ID and is then incremented further down; for
            // example, a counter of 7 gives the case ID 7 and leaves the counter at 8.
            toBeAddedLoadCase.LoadCaseID.Value = vm.LoadCaseControlModel.NoOfLoadCases;
            toBeAddedLoadCase.IsActive = true;
            toBeAddedLoadCase.LoadPatternID.Value = loadPatternID;
            // First throws when no user pattern has this ID; the click handler avoids that by
            // passing an ID taken from the same list.
            LoadPattern LP = vm.UserDefinedLoadPatterns.Where(lp => lp.LoadPatternID.Value == toBeAddedLoadCase.LoadPatternID.Value).First();
            toBeAddedLoadCase.PatternNumber.Value = LP.PatternNumber.Value;
            toBeAddedLoadCase.LoadCaseName.Value = string.Empty;
            toBeAddedLoadCase.LoadCondition.Value = LP.SelLoadCondition.Value;
            // Draught, displacement and GM are copied from the pattern's SwContentInput, so the
            // new case starts with its pattern's loading condition.
            toBeAddedLoadCase.Draught.Value = LP.SwContentInput.Draught.Value;
            toBeAddedLoadCase.Displacement.Value = LP.SwContentInput.Displacement.Value;
            toBeAddedLoadCase.GM.Value = LP.SwContentInput.GM.Value;
            toBeAddedLoadCase.WBSFadj = CargoProfileCalculationEngine.GetDefaultValueOfWBSFadj();
            toBeAddedLoadCase.WBSFadjOption = false;
            toBeAddedLoadCase.DataObject = OilTankerLoadPatternUtil.GetNewExtLoadingCaseObject();
            vm.LoadCaseControlModel.LoadCase.Add(toBeAddedLoadCase);
            LoadCaseControlModel LCControlModel = vm.LoadCaseControlModel;
            int count = LCControlModel.NoOfLoadCases;
            LCControlModel.NoOfLoadCases = count + 1;
            this.xdg_OilTankerStrengthLoadCases.SelectedItems.Records.Clear();
            // The new record is expected at index currentCount straight after the add.
            // UpdateLayout runs before the LineDown calls, one per existing record, that scroll
            // the grid toward the new row.
            this.xdg_OilTankerStrengthLoadCases.Records[currentCount].IsSelected = true;
            this.xdg_OilTankerStrengthLoadCases.UpdateLayout();
            for (int i = 0; i < currentCount; i++)
            {
                this.xdg_OilTankerStrengthLoadCases.ScrollInfo.LineDown();
            }
        }

        /// <summary>
        /// Call back method executed when the save button is clicked in load case
        /// grid. This performs the logic required to save Load Case
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Arguments</param>
        private void btn_StrSaveLoadCase_Click(object sender, RoutedEventArgs e)
        {
            LoadCaseViewModel vm = this.DataContext as LoadCaseViewModel;
            // When FSaveLoadCase returns true the handler stops at this point; only a false result
            // marks the load case parameters as changed.
            if (FSaveLoadCase(vm.LoadCaseControlModel, false))
            {
                return;
            }

            vm.SetIsLoadCaseParametersChangedFlag();
        }

        /// <summary>
        /// Performs the logic required to refresh the fatigue pattern grid
        /// </summary>
        private void RefreshFatiguePatternGrid()
        {
            LoadCaseViewModel vm = this.DataContext as LoadCaseViewModel;
            // First throws on an empty fatigue list. The first cargo tank's long name of the first
            // fatigue pattern serves as a probe for whether the tank columns exist.
            LoadPattern fatigueLP = vm.LoadCaseControlModel.FatigueLoadPattern.First();
            string tankName = fatigueLP.LDCSCargoTanks[0].TankLongName.Value;

            // The fatigue fields are generated only when no field carries that tank name, so the
            // columns are not rebuilt while they still match the current tanks.
            if (!this.xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Any(i => (i.Name == tankName)))
            {
                this.GenerateFatigueFields();
            }

            this.xdg_OTFatigueLoadPattern.DataSource = null;
            this.xdg_OTFatigueLoadPattern.DataSource = vm.LoadCaseControlModel.FatigueLoadPattern;
        }
    }
}
