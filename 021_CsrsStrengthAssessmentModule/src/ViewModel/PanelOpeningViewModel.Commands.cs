/*
 * Wires up the panel opening view model's Prism commands and implements several of their execute
 * and can-execute handlers. Most can-execute checks share one rule: exactly one row in
 * SelectedRows. Handlers act in two ways. Some send pipe-delimited text commands through
 * m_socketServices, such as cancelling an edit or requesting the selected panels. Others open UI:
 * the TextBuckling window resolved from the Unity container, an .xlsx file picker that fills the
 * per-panel-type import paths, and Notepad on the import validation log. The command properties
 * stay null until InitCommands assigns them.
 */
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Infragistics.Documents.Excel;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Menus;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using System;
using Csrs.DataModelModule;
using Csrs.Common.Validation;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Window = System.Windows.Window;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        /// <summary>
        /// Only the null or empty check decides the result.
        /// </summary>
        private bool IsValidPanelId(bool logError = false)
        {
            // Combined with the model id to form the validation error key, so model id 7 gives
            // "PanelIdKey7".
            string prefKey = "PanelIdKey";

            bool isvalidPanelId = true;
            // The id's content is never parsed, so any non-empty text, including malformed lists,
            // counts as valid.
            if (!string.IsNullOrEmpty(PanelId))
            {

                isvalidPanelId = true;
            }
            else
            {
                // The error is recorded in ValidationManager only when logError is true. The
                // default of false lets callers test silently, as IsValidPanelsSelected does.
                if (logError)
                {
                    var errorItem = CsrsFrameworkHelper.CreateValidationError(prefKey + FEDataModel.Instance.ModelId.Value.ToString(), string.Empty,
                    "Invalid Panel ID(s) entered", "PanelOpeningModel", false,
                    EnumErrorType.DataError,
                    EnumErrorCategory.Error,
                    null, CsrsFrameworkHelper.GetLocalizedDisplayNameForModel("PanelOpeningModel"), FEDataModel.Instance.ModelId.Value, 0);

                    ValidationManager.AddError(errorItem);
                }

                isvalidPanelId = false;
            }
            return isvalidPanelId;
        }

        private bool IsValidPanelsSelected()
        {
            bool isValidPanelRangeSelected = false;
            // A null PanelId yields false without calling IsValidPanelId. A non-null id is then
            // accepted when it is non-empty or contains "Greater than 50", so an empty string
            // gives false.
            if (PanelId != null)
            {
                if (IsValidPanelId(false) || PanelId.Contains("Greater than 50"))
                {
                    isValidPanelRangeSelected = true;
                }
            }
            return isValidPanelRangeSelected;
        }
        #region Commands
        public DelegateCommand<string> GotFocusCommand { get; set; }
        public DelegateCommand GeneratePanelsCommand { get; set; }
        public DelegateCommand UpdatePanelSelectionsCommand { get; set; }
        public DelegateCommand ApplyCommand { get; set; }
        public DelegateCommand UndoCommand { get; set; }
        public DelegateCommand QuickEditCommand { get; set; }
        public DelegateCommand ExportAttributesCommand { get; set; }
        public DelegateCommand ImportAttributesCommand { get; set; }
        public DelegateCommand CreateCommand { get; set; }
        public DelegateCommand DefinePanelBreakersCommand { get; set; }
        public DelegateCommand DeleteCommand { get; set; }
        public DelegateCommand ViewCommand { get; set; }
        public DelegateCommand<Object> EditCommand { get; set; }
        public DelegateCommand<Object> ResetCommand { get; set; }
        public DelegateCommand ShowDetailCommand { get; set; }
        public DelegateCommand UpdateAttributesCommand { get; set; }

        public DelegateCommand<System.Windows.Input.KeyEventArgs> PanelKeyedCommand { get; set; }
        
        /// <summary>
        /// Read by CanUpdateAttributes: that command stays disabled while this is null.
        /// </summary>
        private DataModel.Entities.OpeningDefinitionDataItem m_CurrentOpeningDefinitionDataItem { get; set; }

        /// <summary>
        /// To display the TextBuckling file data
        /// </summary>
        public DelegateCommand TextBucklingCommand { get; set; }

        /// <summary>
        /// To browse import file for epp,cbhd panels
        /// </summary>
        public DelegateCommand<object> BrowseFolderCommand { get; set; }
        
        /// <summary>
        /// To view the log file for import validations
        /// </summary>
        public DelegateCommand ViewLogfileCommand { get; set; }

        /// <summary>
        /// Initialize all commands.
        /// </summary>
        private void InitCommands()
        {
            //Panel
            GeneratePanelsCommand = new DelegateCommand(ExecuteGeneratePanels, CanExecuteGeneratePanels);
            // Each command pairs an execute handler with a can-execute predicate. Commands built
            // without a predicate are always enabled.
            ApplyCommand = new DelegateCommand(ExecuteApply, CanApply);
            // UndoCommand takes no command parameter, so Undo is always called with null.
            UndoCommand = new DelegateCommand(() => Undo(null), CanUndo);
            QuickEditCommand = new DelegateCommand(ExecuteQuickEdit, CanQuickEdit);
            ExportAttributesCommand = new DelegateCommand(ExecuteExportAttributes, CanExportAttributes);
            ImportAttributesCommand = new DelegateCommand(ExecuteImportAttributes, CanImportAttributes);
            DeleteCommand = new DelegateCommand(ExecuteDelete, CanDelete);
            DefinePanelBreakersCommand = new DelegateCommand(ExecuteDefinePanelBreakers, CanDefinePanelBreakers);
            CreateCommand = new DelegateCommand(ExecuteCreate, CanCreate);
            ViewCommand = new DelegateCommand(ExecuteView, CanView);
            EditCommand = new DelegateCommand<Object>(ExecuteEdit, CanEdit);
            ResetCommand = new DelegateCommand<Object>(ExecuteReset, CanReset);
            // No predicate is given, so panel selection updates are always allowed. The same holds
            // for GotFocusCommand, PanelKeyedCommand and ViewLogfileCommand.
            UpdatePanelSelectionsCommand = new DelegateCommand(HandlePanelIdUpdates);
            // Getsfocus command
            GotFocusCommand = new DelegateCommand<string>(ExecuteGotFocus);
            ShowDetailCommand = new DelegateCommand(ExecuteShowDetail, CanShowDetail);
            UpdateAttributesCommand = new DelegateCommand(ExecuteUpdateAttributes, CanUpdateAttributes);
            PanelKeyedCommand = new DelegateCommand<System.Windows.Input.KeyEventArgs>(ExecutePanelKeyedCommand);
            BrowseFolderCommand = new DelegateCommand<object>(ExecuteBrowseFolder, CanBrowseFolder);

            //selection radio buttons
            TextBucklingCommand = new DelegateCommand(() =>
            {
                // Every opening of the dialog resets the choices to defaults: all export panel
                // types checked, export mode on and import mode off. These are written to the m_
                // fields directly, bypassing any logic in their matching properties, while the
                // file names and paths below go through properties.
                m_IsAllPanelTypesChecked = true;
                m_IsEPPChecked = true;
                m_IsCBHDChecked = true;
                m_IsVSSChecked = true;
                m_IsSFChecked = true;
                m_IsPWOChecked = true;
                m_IsProjStiffenersChecked = true;
                m_IsExportAttrChecked = true;
                m_IsImportAttrChecked = false;
                // Despite the "Enabled" names, these hold Visibility values: the export button is
                // shown and the import button collapsed.
                m_IsExportButtonEnabled = Visibility.Visible;
                m_IsImportButtonEnabled = Visibility.Collapsed;
                // Clears every previously browsed import file so each dialog session starts with
                // no files chosen.
                EPPFileName = string.Empty;
                EPPFilePath = string.Empty;
                CBHDFileName = string.Empty;
                CBHDFilePath = string.Empty;
                VSSFileName = string.Empty;
                VSSFilePath = string.Empty;
                SFFileName = string.Empty;
                SFFilePath = string.Empty;
                PWOFileName = string.Empty;
                PWOFilePath = string.Empty;
                ProjStiffFileName = string.Empty;
                ProjStiffFilePath = string.Empty;
                IsNoProjStiffenersDataChecked = true;

                // All import panel-type checkboxes start checked, so ExecuteBrowseFolder will
                // store a chosen file for any type until the user unchecks it.
                m_IsAllPanelTypesImportChecked = true;
                m_IsEPPImportChecked = true;
                m_IsCBHDImportChecked = true;
                m_IsVSSImportChecked = true;
                m_IsSFImportChecked = true;
                m_IsPWOImportChecked = true;
                m_IsProjStiffenersImportChecked = true;

             
                // The window is resolved by the registration name "TextBucklingView". ShowDialog
                // blocks this command until the window closes, and Topmost keeps the window above
                // others meanwhile.
                Window window = m_unityContainer.Resolve<Window>("TextBucklingView");
                window.Topmost = true;
                window.ShowDialog();


            }, CanTextBuckling
            );

            ViewLogfileCommand = new DelegateCommand(() =>
            {
                try
                {
                    // The log path is the base directory plus TB_LogFiles\TB_<project
                    // name>_ImportValidations.log, so project "P1" maps to
                    // TB_P1_ImportValidations.log. If the folder or file is missing, nothing
                    // happens and no message is shown.
                    if (Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\TB_LogFiles") && File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\TB_LogFiles\\TB_" + ModelManager.GetProjectModel().ProjectName.Value + "_ImportValidations.log"))
                    {
                        System.Diagnostics.Process.Start("notepad.exe", AppDomain.CurrentDomain.BaseDirectory + "\\TB_LogFiles\\TB_" + ModelManager.GetProjectModel().ProjectName.Value + "_ImportValidations.log");
                    }
                }
                catch (Exception ex)
                {
                    // Any exception raised while building the path or starting Notepad is reported
                    // here instead of propagating.
                    MessageBox.Show(ex.Message, "Panel & Opening Definition", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                }
            });
        }

        /// <summary>
        /// A null selection and multi-row selections both disable the command. CanView below
        /// applies the same rule.
        /// </summary>
        private bool CanDefinePanelBreakers()
        {
            if (SelectedRows != null)
            {
                if(SelectedRows.Count == 1)
                {
                    return true;
                }
            }
            return false;
        }

        private bool CanView()
        {
            if (SelectedRows != null)
            {
                if (SelectedRows.Count == 1)
                {
                    return true;
                }
            }
            return false;
        }

        private void ExecuteReset(Object obj)
        {
            // All three attribute panels are hidden before the cancel is sent, whichever one the
            // parameter names.
            IsElementAttributesPanelVisible = false;
            IsStiffener1AttributesPanelVisible = false;
            IsStiffener2AttributesPanelVisible = false;
            // Defaults to "stf2", so any parameter other than "Element" or "Stiffener1" cancels
            // the second stiffener. "Element" still ends as "plt", because it matches neither test
            // in the following if/else chain.
            string panel = "stf2";
            if (obj.Equals("Element"))
            {
                panel = "plt";
            }
            if (obj.Equals("Stiffener1"))
            {
                panel = "stf1";
            }
            else if (obj.Equals("Stiffener2"))
            {
                panel = "stf2";
            }

            // Sends, for example, "csrs_panels.cancel_edit|plt|" for the element panel. The
            // parameter must be non-null because Equals is called on it.
            StringBuilder sb = new StringBuilder("csrs_panels.cancel_edit|" + panel + "|");

            m_socketServices.SendCommand(sb.ToString());
        }

        private bool CanReset(Object arg)
        {
            if (SelectedRows != null)
            {
                if (SelectedRows.Count == 1)
                {
                    // With one row selected, reset is allowed when that section's edit button is
                    // enabled or its panel is open. Parameters other than "Element" or
                    // "Stiffener1" are checked against the Stiffener2 flags.
                    if (arg.Equals("Element"))
                    {
                        return IsElementAttributesPanelEditButtonEnabled || IsElementAttributesPanelVisible;
                    }
                    else if (arg.Equals("Stiffener1"))
                    {
                        return IsStiffener1AttributesPanelEditButtonEnabled || IsStiffener1AttributesPanelVisible;
                    }
                    else
                    {
                        return IsStiffener2AttributesPanelEditButtonEnabled || IsStiffener2AttributesPanelVisible;
                    }
                }
            }
            return false;
        }


        private void ExecuteBrowseFolder(object parameter)
        {
            // The dialog is kept in the dialog field rather than a local variable. It offers only
            // .xlsx files and starts in the application folder. RestoreDirectory puts the
            // process's current directory back after the dialog closes.
            dialog = new OpenFileDialog
            {
                Filter = "Excel files|*.xlsx",
                DefaultExt = "xlsx"
            };

            dialog.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            dialog.RestoreDirectory = true;
            if (dialog.ShowDialog() == true)
            {
                // The parameter string picks which panel type receives the file. A path is stored
                // only while that type's import checkbox field is set; otherwise the chosen file
                // is dropped. Unknown parameters are ignored.
                switch (parameter.ToString())
                {
                    case "EPPImportParam":
                        if (m_IsEPPImportChecked)
                        {
                            EPPFilePath = dialog.FileName;
                            EPPFileName = Path.GetFileName(EPPFilePath);
                        }
                        break;
                    case "CBHDImportParam":
                        if (m_IsCBHDImportChecked)
                        {
                            CBHDFilePath = dialog.FileName;
                            CBHDFileName = Path.GetFileName(CBHDFilePath);
                        }
                        break;
                    case "VSSImportParam":
                        if (m_IsVSSImportChecked)
                        {
                            VSSFilePath = dialog.FileName;
                            VSSFileName = Path.GetFileName(VSSFilePath);
                        }
                        break;
                    case "SFImportParam":
                        if (m_IsSFImportChecked)
                        {
                            SFFilePath = dialog.FileName;
                            SFFileName = Path.GetFileName(SFFilePath);
                        }
                        break;
                    case "PWOImportParam":
                        if (m_IsPWOImportChecked)
                        {
                            PWOFilePath = dialog.FileName;
                            PWOFileName = Path.GetFileName(PWOFilePath);
                        }
                        break;
                    case "ProjStiffImportParam":
                        if (m_IsProjStiffenersImportChecked)
                        {
                            ProjStiffFilePath = dialog.FileName;
                            ProjStiffFileName = Path.GetFileName(ProjStiffFilePath);
                        }
                        break;
                }
                
                
            }
        }
        private bool CanBrowseFolder(object parameter)
        {
            // Browsing is never disabled; whether a choice is kept is decided inside
            // ExecuteBrowseFolder.
            return true;
        }
        private void ExecuteUpdateAttributes()
        {
            // IsConfirmed returns a nullable result. Only an explicit Yes proceeds; No or a
            // dismissed dialog (null) does nothing.
            bool? result = m_dialogService.IsConfirmed("Panels", "Do you wish to update the attributes for the selected panel(s) to default values?", MessageBoxButton.YesNo);
            
            if (result.HasValue)
            {
                if (result.Value)
                {
                    // Attributes are not changed here. This only requests the currently selected
                    // panels over the socket and shows progress text on the busy indicator.
                    m_socketServices.SendCommand("csrs_panels.get_sel_panels|");
                    bsyIndicator.SetProgressMessage("Fetching Selected Panels...");
                }
            }
        }

        private void UpdatePanelAttributes()
        {
            ManagedPanelAutomation panelAutomation = new ManagedPanelAutomation();

            // A non-zero return is treated as failure and reported through DisplayMessage. Zero is
            // silent.
            int result = panelAutomation.CalAttribs_selPanels();

            if (result != 0)
            {
                panelAutomation.DisplayMessage();
            }

            // Dispose runs after either outcome when CalAttribs_selPanels returns normally.
            panelAutomation.Dispose();
        }

        private bool CanUpdateAttributes()
        {
            if (SelectedRows != null)
            {
                if (SelectedRows.Count == 1)
                {
                    // Besides a single selected row, a current opening definition item must be
                    // loaded.
                    return (m_CurrentOpeningDefinitionDataItem != null);
                }
                
            }
            return false;
        }

        private bool CanShowDetail()
        {
            if (SelectedRows != null)
            {
                if (SelectedRows.Count == 1)
                {
                    // Details open only when the element and first stiffener attribute panels are
                    // closed and m_IdsToValuesPair holds at least one entry.
                    return !IsElementAttributesPanelVisible && !IsStiffener1AttributesPanelVisible
                            && m_IdsToValuesPair != null && m_IdsToValuesPair.Count > 0;                    
                }
            }
            return false;
        }

#endregion
    }
}
