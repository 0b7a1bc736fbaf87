/*
 * Code-behind for the project setup view: it wires keyboard, focus and logging behaviour for the
 * text boxes and the first date picker, sets initial focus when the view loads, and reacts when
 * the user picks a different rule version. The view model arrives through the ViewModel property,
 * which Unity fills by name and which stores it as the DataContext. On a rule version change, the
 * handler compares the version in effect when the page loaded with the one now on
 * DataModelDelegator.Instance.Model, keeps a rule-version validation entry in step for project
 * models, and looks for earlier verification result folders under the project folder to decide
 * which re-run message, if any, to show.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.IO;
using Microsoft.Practices.Unity;

using Csrs.BasicDataModule.ViewModels;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;

using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.DataModel;
using Csrs.Common;
using System.Windows.Input;
using System.Windows;
using Csrs.Interfaces;
using Csrs.DataModel.Entities;
using System.Collections;
using System.IO;
using Csrs.Common.Validation;
using Csrs.Common.Undo;
using Csrs.DataModelModule;
using ModelType = Csrs.Common.CommonEntities.ModelType;
using AppContext = Csrs.Common.AppContext;

namespace Csrs.BasicDataModule.Views
{
    #region Interaction logic for ProjectView.xaml
    /// <summary>
    /// Interaction logic for ProjectView.xaml
    /// </summary>
    public partial class ProjectView : BaseView
    {
        /// <summary>
        /// Template text boxes of the two date pickers; datePickertxtbox1 is looked up on the first
        /// keyboard focus of datePicker1 and stays null until then.
        /// </summary>
        DatePickerTextBox datePickertxtbox1;
        DatePickerTextBox datePickertxtbox2;
        #region constructor
        public ProjectView()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(ProjectSetupView_Loaded);
            // Only datePicker1 gets a keyboard focus hook here; its inner text box is fetched
            // later because template parts can be found only after the template has been applied.
            datePicker1.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(datePicker1_GotKeyboardFocus);
        }
        /// <summary>
        /// This function is to get DatePickerText from DatePicker control and bind event to it
        ///   
        /// </summary>
        ///  
        private void datePicker1_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The null check makes the lookup and the handler subscriptions happen once, so
            // focusing the picker again does not attach duplicate TextChanged or GotFocus
            // handlers.
            if (datePickertxtbox1 == null)
            {
                // PART_TextBox is the standard name of the text box inside a DatePicker template;
                // the as cast yields null if the template has no such part, and the next line
                // would then throw.
                datePickertxtbox1 = datePicker1.Template.FindName("PART_TextBox", datePicker1) as DatePickerTextBox;
                datePickertxtbox1.TextChanged += new TextChangedEventHandler(datePickertxtbox1_TextChanged);
                //Added to register focus event and log it.
                datePickertxtbox1.GotFocus += new RoutedEventHandler(dateBox1_GotFocus);
            }
        }
        private void datePicker2_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
        }
        /// <summary>
        /// To clear the datePicker control if text in DatePickerText is empty
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void datePickertxtbox1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // When the user deletes all typed text, setting the picker's Text to null clears the
            // picker's value right away.
            if (datePickertxtbox1.Text == "")
            {
                datePicker1.Text = null;
            }
        }
        /// <summary>
        /// To Script Log message when datePicker DatePickerTextBox gets focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dateBox1_GotFocus(object sender, RoutedEventArgs e)
        {
            // The runtime type name is used as the log source, so a derived view would log under
            // its own name.
            ShowLogScriptMessages.WriteFocusGotLogMessage(this.GetType().Name, datePickertxtbox1);
        }
        private void datePickertxtbox2_TextChanged(object sender, TextChangedEventArgs e)
        {
        }
        /// <summary>
        /// To Script Log message when datePicker DatePickerTextBox gets focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dateBox2_GotFocus(object sender, RoutedEventArgs e)
        {
            ShowLogScriptMessages.WriteFocusGotLogMessage(this.GetType().Name, datePickertxtbox2);
        }
        #endregion

        #region Events
        /// <summary>
        /// Loaded Event of ProjectSetupView to set the default focus to hullnumber Textbox.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void ProjectSetupView_Loaded(object sender, RoutedEventArgs e)
        {
            // A Find binding with no handlers is added to the parent's command bindings; the
            // parent must be a UIElement, since the as cast gives null otherwise and the Add call
            // throws.
            CommandBinding cb = new CommandBinding(ApplicationCommands.Find);
            (this.Parent as UIElement).CommandBindings.Add(cb);

            // Initial focus goes to textbox when it is editable; otherwise datePicker1 takes it.
            if (textbox.IsEnabled)
            {
                textbox.Focus();
            }
            else
            {
                // IsUndoProgress is raised only for the duration of the Focus call, so code that
                // reads the flag while focus moves to the date picker sees it set, and it is
                // cleared right after.
                AppContext.Current.IsUndoProgress = true;
                datePicker1.Focus();
                AppContext.Current.IsUndoProgress = false;
            }
        }
        #endregion
        /// <summary>
        /// Provide functionality for module ViewModel.
        /// </summary>
        [Dependency("ProjectViewModel")]
        public override Csrs.Common.Interfaces.IViewModel ViewModel
        {
            // The getter casts DataContext directly, so a DataContext that is not an IViewModel
            // throws InvalidCastException, while null passes through as null.
            get { return (IViewModel)this.DataContext; }
            // Unity injects the registration named ProjectViewModel through this setter, and
            // assigning the DataContext is how that view model reaches the XAML bindings.
            set { this.DataContext = value; }
        }

        private void txtFolderName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A text change while txtFolderName lacks keyboard focus comes from somewhere other
            // than typing into the box, and focus then moves on to the ship type combo box.
            if (!this.txtFolderName.IsKeyboardFocused)
            {
                this._comboShipType.Focus();
            }
        }
        /// <summary>
        /// binding KeyDown event  to open the date picker drop down when enter key is pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void datePicker1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the calendar drop-down; the event is not marked handled, so the key
            // still routes on, and all other keys reach the picker unchanged.
            if (e.Key == Key.Return)
            {

                this.datePicker1.IsDropDownOpen = true;
                return;
            }

        }
        private void datePicker2_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void textbox_KeyDown(object sender, KeyEventArgs e)
        {
            // A space typed into an empty box is swallowed, so the value cannot start with a
            // space; spaces after other text are allowed.
            if (textbox.Text.Length == 0 && e.Key == Key.Space)
                e.Handled = true;

            if (e.Key == Key.Tab || e.Key == Key.Return)
            {
                // Tab or Enter trims both ends before moving on, e.g. "  A12 " becomes "A12";
                // Handled is set false so the key still routes on as usual.
                textbox.Text = textbox.Text.Trim();
                e.Handled = false;
            }

        }

        private void ValidateHarbourShelteredPermissibleValuesForDelete()
        {
            // Selects every validation error whose ClassName is Clsname_Permissible_SWSF and
            // removes each one from ValidationManager; the query is evaluated as the loop runs.
            IEnumerable<Csrs.Common.Validation.CsrsValidationError> query = ValidationManager.ErrorList.Where(Err => Err.ClassName == "Clsname_Permissible_SWSF");

            foreach (Csrs.Common.Validation.CsrsValidationError Err in query)
            {
                ValidationManager.RemoveError(Err);
            }

        }

        private void CsrsTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Same rule as textbox_KeyDown, shared by any CsrsTextBox that attaches this handler,
            // but in the preview phase so it runs before the box handles the key; the sender must
            // be a CsrsTextBox or the next line throws.
            CsrsTextBox textBox = sender as CsrsTextBox;
            if (textBox.Text.Length == 0 && e.Key == Key.Space)
                e.Handled = true;

            if (e.Key == Key.Tab || e.Key == Key.Return)
            {
                textBox.Text = textBox.Text.Trim();
                e.Handled = false;
            }
        }

        private void datePicker1_LostFocus(object sender, RoutedEventArgs e)
        {
            // Logs under the literal name ProjectView, unlike the focus-gained log, which uses the
            // runtime type name.
            ShowLogScriptMessages.WriteFocusLostLogMessage("ProjectView", (sender as CsrsDatePicker));
        }
        private void ContractDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        private string GetRuleYearFromEnum(EnumRuleVersions _Year_)
        {
            // Any version not matched below, July_2015 included, falls through to this default;
            // e.g. July_2019 returns "2019" and July_2015 returns "2015".
            string returnvalue = "2015";
            if (_Year_ == EnumRuleVersions.July_2017)
            {
                returnvalue = "2017";
            }
            else if (_Year_ == EnumRuleVersions.July_2018)
            {
                returnvalue = "2018";
            }
            else if (_Year_ == EnumRuleVersions.July_2019)
            {
                returnvalue = "2019";
            }
            else if (_Year_ == EnumRuleVersions.July_2020)
            {
                returnvalue = "2020";
            }
            else if (_Year_ == EnumRuleVersions.July_2021) //15062 Revised Production rules UR29
            {
                returnvalue = "2021";
            }
            else if (_Year_ == EnumRuleVersions.July_2022) //15690
            {
                returnvalue = "2022";
            }
            else if (_Year_ == EnumRuleVersions.July_2023) //15809 Revised Production rules UR31
            {
                returnvalue = "2023";
            }
            else if (_Year_ == EnumRuleVersions.July_2024) //20001 Revised Production rules UR32
            {
                returnvalue = "2024";
            }
            return returnvalue;
        }
        private void ruleyear_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            // IsLoaded is false while the combo box is still being built and bound, so selection
            // changes from initial binding are ignored and only changes made after loading are
            // acted on.
            if (comboBox.IsLoaded)
            {
                // The int casts compare versions by enum value, treating a larger value as a later
                // rule year; here an undo change set opens only when the newly chosen version is
                // before July_2020.
                if ((int)DataModelDelegator.Instance.Model.RuleVersion < (int)EnumRuleVersions.July_2020)
                {

                    UndoManager.BeginChangeSet();
                }
                // Everything that follows needs a framework root model, both to find the project
                // folder and to read the model type.
                if (null != DataModelDelegator.Instance.FrameWorkRootModel)
                {
                    String projectFolder = DataModelDelegator.Instance.ProjectFolderpath(DataModelDelegator.Instance.FrameWorkRootModel);
                    // Holds the same model reference that DataModelDelegator.Instance.Model
                    // returns at this point, which already has the newly chosen rule version.
                    ProjectModel projectModel = DataModelDelegator.Instance.Model;
                    // The rule version in effect when the page loaded, compared below with the new one.
                    EnumRuleVersions firstRuleVersion = (DataContext as ProjectViewModel).m_FirstRuleVersion;

                    // Only a root of model type Project keeps the rule-version validation entry in
                    // step.
                    if (CSRSModel.GetModelType(ProjectSetupLogic.Instance.GetType(DataModelDelegator.Instance.FrameWorkRootModel)) == ModelType.Project)
                    {
                        int? _harbourShelteredValue = DataModelDelegator.Instance.SelectedHarbourShelteredValue;
                        Csrs.Common.Validation.CsrsValidationError objHS =
                        Csrs.Common.Validation.CsrsValidationError.Create("Rule Version" + firstRuleVersion.ToString() + "ProjectModel", null, "Rule version cannot be different for parent model and its local models!", "ProjectModel", false,
                            EnumErrorType.Info, EnumErrorCategory.General, "", "Project Setup", Convert.ToString(firstRuleVersion), _harbourShelteredValue);
                        ProjectViewModel projectViewModel = DataContext as ProjectViewModel;
                        // The info entry is added while the chosen version differs from the one at
                        // page load and removed once the user picks that original version again.
                        if ((int)DataModelDelegator.Instance.Model.RuleVersion != (int)firstRuleVersion)
                        {
                            ValidationManager.AddError(objHS);
                        }
                        else
                        {
                            ValidationManager.RemoveError(objHS);
                        }
                    }
                    string path = string.Empty;
                    // Results for July_2015 live in a folder with no year suffix, while later
                    // versions use VerificationResults_ plus the year from GetRuleYearFromEnum;
                    // trimming separators before adding one avoids doubling it, e.g. folder Proj\
                    // gives Proj\VerificationResults_2019//LoadCaseControl// for July_2019.
                    if (firstRuleVersion == EnumRuleVersions.July_2015)
                    {
                        path = projectFolder.Trim(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar.ToString() + @"VerificationResults//LoadCaseControl//";
                    }
                    else
                    {
                        string verificationPath_Year = GetRuleYearFromEnum(firstRuleVersion);
                        path = projectFolder.Trim(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar.ToString() + @"VerificationResults_" + verificationPath_Year + @"//LoadCaseControl//";
                    }
                    bool vRes = true;
                    // vRes records whether LoadCaseControl results exist for the original version;
                    // without them nothing below runs and no message is shown.
                    if (!(System.IO.Directory.Exists((path))))
                    {
                        vRes = false;
                    }
                    bool IsHullGirderTargetsExists = false;
                    bool IsAsPerPressureVerificationData = false;
                    // Checks run only when the version really changed; each of the three groups
                    // below tests whether the change crosses a version boundary in either
                    // direction.
                    if ((firstRuleVersion != DataModelDelegator.Instance.Model.RuleVersion) && vRes == true)
                    {
                        // First boundary: a move between July_2015 and any later version, either
                        // way, shows the loading re-run message straight away, and the checks
                        // below still run afterwards.
                        if ((firstRuleVersion == EnumRuleVersions.July_2015 && DataModelDelegator.Instance.Model.RuleVersion == EnumRuleVersions.July_2017) || (firstRuleVersion == EnumRuleVersions.July_2015 && DataModelDelegator.Instance.Model.RuleVersion == EnumRuleVersions.July_2018) || (firstRuleVersion == EnumRuleVersions.July_2015 && (int)DataModelDelegator.Instance.Model.RuleVersion >= (int)EnumRuleVersions.July_2019)
                            || (firstRuleVersion == EnumRuleVersions.July_2017 && DataModelDelegator.Instance.Model.RuleVersion == EnumRuleVersions.July_2015) || (firstRuleVersion == EnumRuleVersions.July_2018 && DataModelDelegator.Instance.Model.RuleVersion == EnumRuleVersions.July_2015) || ((int)firstRuleVersion >= (int)EnumRuleVersions.July_2019 && DataModelDelegator.Instance.Model.RuleVersion == EnumRuleVersions.July_2015))
                        {
                            IDialogService dialogService = CsrsFrameworkHelper.ResolveContainerObject<IDialogService>();
                            var buttonStatus = dialogService.ShowMessage("Rule Year",
                                "Please re-run loading and after steps as rule version is changed!", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        // Second boundary: a move between July_2017 to July_2019 on one side and
                        // July_2020 or later on the other, with July_2015 not part of it; only
                        // global and local model roots then look for HullGirderTarget results
                        // under the original version's folder.
                        if (((int)firstRuleVersion >= (int)EnumRuleVersions.July_2020 && DataModelDelegator.Instance.Model.RuleVersion == EnumRuleVersions.July_2017) || ((int)firstRuleVersion >= (int)EnumRuleVersions.July_2020 && DataModelDelegator.Instance.Model.RuleVersion == EnumRuleVersions.July_2018) || ((int)firstRuleVersion >= (int)EnumRuleVersions.July_2020 && DataModelDelegator.Instance.Model.RuleVersion == EnumRuleVersions.July_2019)
                            || (firstRuleVersion == EnumRuleVersions.July_2017 && (int)DataModelDelegator.Instance.Model.RuleVersion >= (int)EnumRuleVersions.July_2020) || (firstRuleVersion == EnumRuleVersions.July_2018 && (int)DataModelDelegator.Instance.Model.RuleVersion >= (int)EnumRuleVersions.July_2020) || (firstRuleVersion == EnumRuleVersions.July_2019 && (int)DataModelDelegator.Instance.Model.RuleVersion >= (int)EnumRuleVersions.July_2020))
                        {
                            if ((CSRSModel.GetModelType(ProjectSetupLogic.Instance.GetType(DataModelDelegator.Instance.FrameWorkRootModel)) == ModelType.GlobalModel) || (CSRSModel.GetModelType(ProjectSetupLogic.Instance.GetType(DataModelDelegator.Instance.FrameWorkRootModel)) == ModelType.LocalModel))
                            {
                                string HullGirderTargetsLocation = string.Empty;
                                // The folder suffix is the year GetRuleYearFromEnum gives for the
                                // rule version, as for the LoadCaseControl path above.
                                HullGirderTargetsLocation = projectFolder.Trim(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar.ToString() + @"VerificationResults_" + GetRuleYearFromEnum(firstRuleVersion) + @"//HullGirderTarget//";
                                if (System.IO.Directory.Exists((HullGirderTargetsLocation)))
                                {
                                    IsHullGirderTargetsExists = true;
                                }
                            }
                        }
                        // Third boundary, for bulk carriers only: a move between July_2017 to
                        // July_2020 on one side and July_2021 or later on the other, checked
                        // against the PressureVerificationData folder of the original version.
                        if ((projectModel.ShipType == ShipType.BulkCarrier) && (((int)firstRuleVersion >= (int)EnumRuleVersions.July_2021 && DataModelDelegator.Instance.Model.RuleVersion == EnumRuleVersions.July_2017) || ((int)firstRuleVersion >= (int)EnumRuleVersions.July_2021 && DataModelDelegator.Instance.Model.RuleVersion == EnumRuleVersions.July_2018) || ((int)firstRuleVersion >= (int)EnumRuleVersions.July_2021 && DataModelDelegator.Instance.Model.RuleVersion == EnumRuleVersions.July_2019) || ((int)firstRuleVersion >= (int)EnumRuleVersions.July_2021 && DataModelDelegator.Instance.Model.RuleVersion == EnumRuleVersions.July_2020)
                            || (firstRuleVersion == EnumRuleVersions.July_2017 && (int)DataModelDelegator.Instance.Model.RuleVersion >= (int)EnumRuleVersions.July_2021) || (firstRuleVersion == EnumRuleVersions.July_2018 && (int)DataModelDelegator.Instance.Model.RuleVersion >= (int)EnumRuleVersions.July_2021) || (firstRuleVersion == EnumRuleVersions.July_2019 && (int)DataModelDelegator.Instance.Model.RuleVersion >= (int)EnumRuleVersions.July_2021) || (firstRuleVersion == EnumRuleVersions.July_2020 && (int)DataModelDelegator.Instance.Model.RuleVersion >= (int)EnumRuleVersions.July_2021)))
                        {
                            string AsperPressureVerificationDataPath = String.Empty;
                            AsperPressureVerificationDataPath = projectFolder.Trim(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar.ToString() + @"VerificationResults_" + GetRuleYearFromEnum(firstRuleVersion) + @"//PressureVerificationData//";
                            if (System.IO.Directory.Exists((AsperPressureVerificationDataPath)))
                            {
                                IsAsPerPressureVerificationData = true;
                            }
                        }
                        // Trace: original July_2019, new July_2021, a local-model bulk carrier
                        // with both folders present; the first group does not match, the second
                        // and third both find their folders, and this branch shows one loading
                        // re-run message.
                        if (IsHullGirderTargetsExists == true && IsAsPerPressureVerificationData == true)
                        {
                            IDialogService dialogService = CsrsFrameworkHelper.ResolveContainerObject<IDialogService>();
                            var buttonStatus = dialogService.ShowMessage("Rule Year",
                                "Please re-run loading and after steps as rule version is changed!", MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                        else if (IsHullGirderTargetsExists == true)
                        {
                            // Only hull girder target results exist, so the message asks to re-run
                            // from Hull Girder Targets rather than from loading.
                            IDialogService dialogService = CsrsFrameworkHelper.ResolveContainerObject<IDialogService>();
                            var buttonStatus = dialogService.ShowMessage("Rule Year",
                               "Please re-run Hull Girder Targets and after steps as rule version is changed!", MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                        else if (IsAsPerPressureVerificationData == true)
                        {
                            // Pressure verification results alone lead to the same loading message
                            // as when both kinds exist.
                            IDialogService dialogService = CsrsFrameworkHelper.ResolveContainerObject<IDialogService>();
                            var buttonStatus = dialogService.ShowMessage("Rule Year",
                             "Please re-run loading and after steps as rule version is changed!", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }
            }

        }
    }
    #endregion
}
