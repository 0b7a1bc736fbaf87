/*
 * Drives the panel and opening definition page. Its command handlers send pipe-terminated text
 * commands through m_socketServices and reset button visibility and edit state.
 * m_socketServices_MessageReceived matches incoming text against a fixed token list and queues the
 * matching handler onto the UI dispatcher. OnNavigatedTo subscribes to socket messages and errors
 * before sending the construct request, and OnNavigatedFrom removes both handlers. Panel
 * generation and attribute import run as progress-bar work methods, and generation then rebuilds
 * the panel view on the UI thread. m_IsValueChangedByUser is held false during the resets in the
 * create, delete, save and discard paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.StrengthAssessmentModule.ViewModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common.Interfaces;
using System.IO;
using System.Windows.Threading;
using Csrs.DataModelEntities;
using System.Windows.Controls;
using Csrs.DataModelModule;
using Microsoft.Practices.Prism.Logging;
using Csrs.Common.CommonEntities.Enumeration;
using static MoreLinq.Extensions.DistinctByExtension;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        #region Export Button To Excel

        /// <summary>
        /// Sends the request and returns at once; nothing here waits for a reply or writes a file.
        /// </summary>
        private void ExecuteExportAttributes()
        {
            // Commands are a dotted name followed by '|', with any arguments each ending in '|' as
            // well, as the rule-version command in OnNavigatedTo shows.
            m_socketServices.Send("torneno_panels.get_tb_sel_panels|");
        }

        /// <summary>
        /// Export-to-buckling is enabled only when PanelAutomation.h5 exists in the data model
        /// folder; with no FEDataModel instance it stays disabled. The file check runs on every
        /// CanExecute query.
        /// </summary>
        private bool CanTextBuckling()
        {
            FEDataModel dataModel = FEDataModel.Instance;
            if (dataModel != null)
            {
                string filename = dataModel.GetDataModelFolder() + "\\PanelAutomation.h5";

                if (File.Exists(filename))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        #endregion
               

        /// <summary>
        /// Import is enabled exactly when PanelsExists is true.
        /// </summary>
        bool CanImportAttributes()
        {
            if (this.PanelsExists) return true;

            return false;
        }

        /// <summary>
        /// ImportFromExcel runs as the progress bar's only work method, with no preceding or
        /// concluding step. The result message afterwards reads the two success flags right after
        /// SetIndeterminateProgress returns, so it relies on the import having set them by then.
        /// </summary>
        void ExecuteImportAttributes()
        {
            IProgressbar progressBar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            progressBar.SetProgressMessage(
            "Import Attributes in progress...");

            progressBar.SetIndeterminateProgress(
                            new Action(ImportFromExcel), /*Work Method*/
                            null,                        /*Preceding Work Method*/
                            null,       /*Concluding Work Method*/
                            "");

            #region Message box With warning to User on failure of Import attribute
            // Any failure in either the general import or the project stiffener import gives the
            // warning. For example, general import true and stiffener import false shows the
            // log-file message. Only both true gives the success message.
            if (blShowMessage)
            {
                if (m_IsImportFullySuccess == false || m_IsProjectStiffImportFullySuccess == false)
                {
                    MessageBox.Show("Import attributes for some panel(s) have failed. " +
                        "Please check the log file available in TB_LogFiles folder for more information.",
                        "Panel & Opening Definition", MessageBoxButton.OK, MessageBoxImage.Asterisk,
                        MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                }
                else
                {
                    MessageBox.Show("Import Attributes successful.", "Panel & Opening Definition", MessageBoxButton.OK, MessageBoxImage.Asterisk,
                        MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            #endregion

            // Raised after the import so bindings on NewAttributeValue reread the imported value.
            OnPropertyChanged("NewAttributeValue");
        }

        /// <summary>
        /// Create needs a dialog service and panels that have already been generated.
        /// </summary>
        bool CanCreate()
        {
            if (m_dialogService != null)
                return ActivePanelDefinition.ArePanelsGenerated.Value == true;

            return false;
        }

        /// <summary>
        /// Unsaved attribute edits trigger a Yes/No/Cancel prompt first. Yes applies them, No drops
        /// them and goes on, and Cancel leaves the page untouched and sends nothing.
        /// </summary>
        void ExecuteCreate()
        {
            if (IsAnyAttributeValueChanged == true)
            {
                MessageBoxResult dr = Prompt2EditApplicationDialogResult();

                if (dr == MessageBoxResult.Yes)
                {
                    // HandlePanelAttributesSaved skips CreateAllpanels1 while this flag is true.
                    applyFromYesNoCancel = true;
                    ExecuteApply();
                    applyFromYesNoCancel = false;
                }
                else if (dr == MessageBoxResult.Cancel)
                    return;
            }

            // The flag stays false while the fields below are reset, and it is set back to true
            // before the create command goes out.
            m_IsValueChangedByUser = false;
            IsAnyAttributeValueChanged = false;
            // Falls back to the attribute named EPP; this is null when the list has no such entry.
            SelectedAttribute = AttributesList.FirstOrDefault(x => x.Name == "EPP");

            SetActionButtonsVisibility();
            ClearProperties();
            EditButtonIsChecked = false;
            SetOtherButtonsVisibility();

            ElementPressureStatus = NewAttributeValue = string.Empty;

            m_IsValueChangedByUser = true;
            // Sent only after the local edit state is cleared, so the page is already reset when
            // create mode begins.
            m_socketServices.Send("torneno_panels.create|");
            m_logger.Log("Creating Edit Panel Mode...", Category.Info, Priority.None);
        }

        /// <summary>
        /// Enter applies pending edits through the same UpdateAttributes call as Apply; other keys
        /// are ignored.
        /// </summary>
        private void ExecutePanelKeyedCommand(KeyEventArgs args)
        {
            if (args.Key == Key.Return)
            {
                UpdateAttributes();
            }
        }

        #region Behaviours for PanelOpening Page

        /// <summary>
        /// Delete needs a dialog service, generated panels, and SelectAll true; any missing
        /// condition falls through to false.
        /// </summary>
        bool CanDelete()
        {
            if (m_dialogService != null)
                if (ActivePanelDefinition.ArePanelsGenerated.Value == true)
                    return this.SelectAll == true;

            return false;
        }

        void ExecuteDelete()
        {
            // Answering No leaves the panels and the page state as they are.
            MessageBoxResult dr = m_dialogService.ShowMessage("Delete Panels", "Are you sure you want to delete Selected Panel(s)?", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (dr == MessageBoxResult.Yes)
            {
                m_socketServices.Send("torneno_panels.delete_panels|");
                m_logger.Log("Deleting Selected Panels ...", Category.Info, Priority.None);
                // Same reset sequence as ExecuteCreate, with user-change tracking off while
                // buttons and properties are cleared.
                m_IsValueChangedByUser = false;
                SetActionButtonsVisibility();
                EditButtonIsChecked = false;
                ClearProperties();
                m_IsValueChangedByUser = true;
                SetOtherButtonsVisibility();
            }
        }

        /// <summary>
        /// Apply is enabled when any of the four change flags (combo box, attribute, text box,
        /// breaker attribute) is set.
        /// </summary>
        bool CanApply()
        {
            return (this.IsAnyCboxValueChanged || this.IsAnyAttributeValueChanged || this.IsAnyTxtboxValueChanged || this.IsAnyBreakerAttributeValueChanged) ? true : false;
        }

        void ExecuteApply()
        {
            UpdateAttributes();
        }

        /// <summary>
        /// Accepts tolerances from 0 to 90 inclusive. For example, 90 passes, while 90.5 or -1
        /// disable generation.
        /// </summary>
        bool CanExecuteGeneratePanels()
        {
            if (Convert.ToDouble(ActivePanelDefinition.Tolerance.Value) <= 90 && Convert.ToDouble(ActivePanelDefinition.Tolerance.Value) >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// On Yes, GeneratePanels runs as the work method and CreateAllPanelsOnUIThread as the
        /// concluding method.
        /// </summary>
        void ExecuteGeneratePanels()
        {
            MessageBoxResult result = m_dialogService.ShowMessage("Generate Panels", "Panels will be generated for entire FE model. Existing data if any, will be overwritten. Do you wish to continue?", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                IProgressbar progressBar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
                progressBar.SetProgressMessage("Generating Panels..");

                progressBar.SetIndeterminateProgress(
                            new Action(GeneratePanels), /*Work Method*/
                            null,                       /*Preceding Work Method*/
                            new Action(CreateAllPanelsOnUIThread),      /*Concluding Work Method*/
                            "");
            }
        }

        /// <summary>
        /// The concluding method may run off the UI thread, so the refresh is marshalled with a
        /// synchronous Dispatcher.Invoke. A failed generation does not clear ArePanelsGenerated, so
        /// after an earlier success the refresh still runs.
        /// </summary>
        void CreateAllPanelsOnUIThread()
        {

            if (m_dialogService != null)
            {
                if (ActivePanelDefinition.ArePanelsGenerated.Value == true)
                {
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                          (Action)(() =>
                          {
                              // The buckling export state is reset before the panel list is
                              // rebuilt.
                              ResetPanelBucklingState();
                              CreateAllpanels1();
                          }));
                }
            }
        }

        /// <summary>
        /// Only the first repository entry for the current model id is changed and then persisted.
        /// When no entry matches, nothing is written.
        /// </summary>
        private void ResetPanelBucklingState()
        {
            PanelBucklingDataItem item = PanelBucklingDataRepository.PanelBucklingDataRepo.Where(dataItem => dataItem.ModelId == FEDataModel.Instance.ModelId.Value).FirstOrDefault();

            if (item != null)
            {
                item.IsExportTextBucklingActive = false;
                PanelBucklingDataRepository.SerializePanelBucklingData();
            }
        }

        /// <summary>
        /// The automation object is disposed by the using block. A return value of 0 means success,
        /// and any other value shows the automation's message and leaves the definition unchanged.
        /// </summary>
        void GeneratePanels()
        {
            using (ManagedPanelAutomation cmd = new ManagedPanelAutomation())
            {


                int returnValue = cmd.GeneratePanels(Convert.ToDouble(ActivePanelDefinition.Tolerance.Value));

                if (returnValue != 0)
                {
                    cmd.DisplayMessage();
                }
                else
                {
                    ActivePanelDefinition.ArePanelsGenerated.Value = true;

                    // Records the tolerance actually used, which stays as it is if Tolerance is
                    // edited later.
                    ActivePanelDefinition.ToleranceUsedForGeneration.Value = ActivePanelDefinition.Tolerance.Value;

                    m_logger.Log("Panels Generated with Tol=" + ActivePanelDefinition.ToleranceUsedForGeneration.Value.ToString(), Category.Info, Priority.None);

                    #region Enabling export button after Generate Panels
                    ((DelegateCommand)ExportButtonCommand).RaiseCanExecuteChanged();
                    #endregion End of Enabling export button after Generate Panels 

                    // Buckling data is persisted only on the success path.
                    PanelBucklingDataRepository.SerializePanelBucklingData();
                }
            }
        }

        /// <summary>
        /// The rule-version flag is sent first, then the message and error handlers are attached
        /// before construct is sent, so its reply has a handler. ClearProperties and
        /// CreateAllpanels1 run immediately without waiting for that reply.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {

            G_MainBrowser = 0;

            // Enum values are compared by order. July_2018 or any later version sends TRUE, and
            // earlier versions send FALSE.
            if (ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2018)
            {
                m_socketServices.Send("torneno_panels.set_2018_rule_ver|TRUE|");
            }
            else
            {
                m_socketServices.Send("torneno_panels.set_2018_rule_ver|FALSE|");
            }

            m_socketServices.MessageReceived += new EventHandler<MessageEventArgs>(m_socketServices_MessageReceived);
            m_socketServices.ErrorDetected += new EventHandler<MessageEventArgs>(m_socketServices_ErrorDetected);
            // The reply to construct arrives as torneno_panels|Constructed| and is handled by
            // HandlePanelsConstructed.
            m_socketServices.Send("torneno_panels.construct|");
            m_logger.Log("Constructing Panels ...", Category.Info, Priority.None);
            ClearProperties();
            CreateAllpanels1();
            SetNavigationContextAndRegisterEvents(navigationContext);
        }

        /// <summary>
        /// With a ViewRefreshCount of 0 the data is cleared. With 1 the data is kept and the count
        /// drops to 0, so the next navigation away clears it. Counts above 1 neither clear nor
        /// decrement.
        /// </summary>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            if (ViewRefreshCount == 0)
            {
                ClearData();
            }
            if (ViewRefreshCount == 1)
                ViewRefreshCount--;

            UnregisterEvent();
            RemoveNavigationContextIfFromWizard(navigationContext);
            // Removing with a freshly created delegate works because delegate equality compares
            // target and method.
            m_socketServices.MessageReceived -= new EventHandler<MessageEventArgs>(m_socketServices_MessageReceived);
            m_socketServices.ErrorDetected -= new EventHandler<MessageEventArgs>(m_socketServices_ErrorDetected);
            m_LastPatranMessage = string.Empty;
        }

        void m_socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            // Only messages mentioning torneno_panels reach the switch, so every case token needs
            // that text somewhere in the same message.
            if (e.ToString().Contains("torneno_panels"))
            {
                // FirstOrDefault returns the first token in array order that the message contains,
                // so array order sets priority. For example, a message holding
                // "torneno_panels|NewPanelID|" matches NewPanelID. A match on StopWaiting or
                // TB_PanelsSelection comes before TB_SelectionSent in the list. No match gives
                // null, which no case handles, so the message is ignored.
                switch (new string[] { "torneno_panels|Constructed|", "PanelsSelected",
                                            "NewPanelID", "ElemsSelected", "PanelSaved",
                                            "AttribsSaved", "SelSent", "plot_completed", "done_creating_panels",
                                            "StopWaiting", "TB_PanelsSelection", "TB_SelectionSent" }
                                            .FirstOrDefault(message => e.ToString().Contains(message)))
                {
                    case "torneno_panels|Constructed|":
                        Application.Current.Dispatcher.BeginInvoke((Action)HandlePanelsConstructed);
                        break;
                    case "PanelsSelected":
                        Application.Current.Dispatcher.BeginInvoke((Action)
                    (() =>
                    {


                        // With poor meshes and BMR or project stiffener checked, the saved
                        // selection is restored. ActivePanelDefinition change tracking is attached
                        // only when all selected rows share one MeshDivOptions value. For example,
                        // three rows with equal options give a count of 1, while two differing
                        // rows give 2.
                        if (bolPoorMeshes == true)
                        {
                            if (IsBmrChecked || IsProjectStiffChecked)
                            {
                                // ToList copies the saved rows, so later changes to SelectedRows
                                // leave SavedSelectedRows intact.
                                SelectedRows = SavedSelectedRows.ToList();

                                // to get Unique List
                                var uniqueMeshDivOptions = SelectedRows.DistinctBy(o => o.MeshDivOptions);
                                int countUnique = uniqueMeshDivOptions.Count();
                                SelectAll = false;

                                if (countUnique <= 1)
                                {
                                    ActivePanelDefinition.PropertyChanged += ActivePanelDefinition_PropertyChanged;
                                }
                            }
                            else if (IsBmrChecked == false && IsProjectStiffChecked == false)
                            {
                                // With neither option checked, the selection is replaced by a
                                // single row for the current panel id.
                                PanelOpeningSelectRowsData panelOpeningSelectRowsData = new PanelOpeningSelectRowsData(); ;
                                panelOpeningSelectRowsData.PanelID = m_CurrentPanelId;
                                SelectedRows.Clear();
                                SelectedRows.Add(panelOpeningSelectRowsData);
                                if (SelectedRows.Count() == 1)
                                {
                                    SelectAll = true;
                                }
                            }
                        }
                        else
                        {
                            SelectedRows = SavedSelectedRows.ToList();
                            SelectAll = false;
                        }
                    }));
                        break;
                    case "NewPanelID":
                        // When m_CurrentPanelId is -1 the panel creation step is skipped, but the
                        // model-state update and both follow-up queries are still sent.
                        Application.Current.Dispatcher.BeginInvoke((Action)
                          (() =>
                          {
                              HandledNewPanelID();
                              if (m_CurrentPanelId != -1)
                                  CreateNewPanelCommand_Executed();
                              IncludePanelInModelState();
                              m_socketServices.Send("TB_PanelsSelection");
                              Patran_DontResetBtn = true;
                              m_socketServices.Send("torneno_panels.qry_sel_panel|");
                          }));
                        break;
                    case "ElemsSelected":
                        Application.Current.Dispatcher.BeginInvoke((Action)
                    (() =>
                    {
                        HandledPanelElemsSelected();
                    }));
                        break;
                    case "PanelSaved":
                        Application.Current.Dispatcher.BeginInvoke((Action)
                    (() =>
                    {
                        HandledPanelSaved();
                    }));
                        break;
                    case "AttribsSaved":
                        Application.Current.Dispatcher.BeginInvoke((Action)
                    (() =>
                    {
                        HandlePanelAttributesSaved();
                    }));
                        break;
                    case "SelSent":
                        Application.Current.Dispatcher.BeginInvoke((Action)
                    (() =>
                    {
                        HandledSelSent();
                    }));
                        break;
                    case "plot_completed":
                        // Send is the dispatcher's highest priority, so these handlers run ahead
                        // of already-queued Normal items.
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, (Action)
                   (() =>
                   {
                       HandledPlotCompleted();
                   }));
                        break;
                    case "done_creating_panels":
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Send, (Action)
                   (() =>
                   {
                       PanelsCreatedNotification();
                   }));
                        break;
                    case "StopWaiting":
                        Application.Current.Dispatcher.BeginInvoke((Action)
                   (() =>
                   {
                       OnPatranStopWaiting();
                   }));
                        break;
                    case "PatranCommands.TORNENO_OD_NewOpening":
                        Application.Current.Dispatcher.BeginInvoke((Action)
                   (() =>
                   {
                       LaunchOpeningDialog();
                   }));
                        break;
                    case "TB_SelectionSent":
                        Application.Current.Dispatcher.BeginInvoke((Action)
                   (() =>
                   {
                       UpdateExportPanelsSelection();
                   }));
                        break;

                }
            }
        }

        private void UpdateExportPanelsSelection()
        {
            try
            {
                /* Write selected panels as highlighted */

                string patranSelectionfile = FEDataModel.Instance.GetDataModelFolder() + @"\SelPanels.txt";

                if (File.Exists(patranSelectionfile))
                {
                    using (StreamReader reader = new StreamReader(patranSelectionfile))
                    {
                        string textboxselectsString, ExportPanelSelection;

                        int Panelcnt = 0;

                        this.HighlightCuaSelections = "";

                        while ((textboxselectsString = reader.ReadLine()) != null)
                        {
                            this.HighlightCuaSelections += textboxselectsString + ",";
                            Panelcnt++;
                        }
                        reader.Close();
                        ExportPanelSelection = HighlightCuaSelections;
                        WriteHighlightedPanels(ExportPanelSelection);
                    }
                }

                // File.Delete does not throw for a missing file, so this runs whether or not the
                // file was read. Any I/O exception is caught and discarded.
                File.Delete(patranSelectionfile);
                
                /* End Write selected panels as highlighted */
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// An existing HighLightPanels.txt is left as it is and the new list is dropped. An empty
        /// list writes nothing.
        /// </summary>
        void WriteHighlightedPanels(string HighLightPanels)
        {
            try
            {
                string patranSelectionfile = FEDataModel.Instance.GetDataModelFolder() + @"\HighLightPanels.txt";

                if (File.Exists(patranSelectionfile))
                {
                    return;
                }

                String[] HighLightPanelsSplit;

                if (HighLightPanels != "")
                {
                    // The trailing comma from UpdateExportPanelsSelection makes the last element
                    // empty. "12,15," therefore writes three lines, the last one blank.
                    HighLightPanelsSplit = HighLightPanels.Split(',');
                }
                else
                {
                    return;
                }

                using (StreamWriter outputFile = new StreamWriter(patranSelectionfile))
                {
                    for (int Cnt = 0; Cnt < HighLightPanelsSplit.Count(); Cnt++)
                        outputFile.WriteLine(HighLightPanelsSplit[Cnt]);
                    outputFile.Close();
                }

            }
            catch (Exception)
            {

            }


        }

        private void ProcessOpeningInputs(string valueString)
        {
            string[] parameters = valueString.Split(new char[] { '|' });

            UpdateOpeningPanelNumber();           
        }

        void m_socketServices_ErrorDetected(object sender, MessageEventArgs e)
        {
            // Unlike message handling, errors use a synchronous Invoke, so the raising thread
            // waits until the error handler returns.
            Application.Current.Dispatcher.Invoke((Action<MessageEventArgs>)HandleErrorFromPatron, e);
        }

        void HandleErrorFromPatron(MessageEventArgs args)
        {
            m_dialogService.ShowMessage("Panel Definition", args.ToString().Trim(), MessageBoxButton.OK, MessageBoxImage.Error);
        }       

        
        /// <summary>
        /// Refreshes the opening number and the edit form before hiding Apply and rebuilding the
        /// panel list.
        /// </summary>
        void HandledUpdateAttributes()
        {
            UpdateOpeningPanelNumber();

            SelectandUpdatePanelEditForm();

            BtnApplyVisibility = Visibility.Hidden;

            CreateAllpanels1();
        }

        void HandlePanelsConstructed()
        {
            m_PanelsConstructed = true;

            UpdateOpeningPanelNumber();

            //hide button
            BtnApplyVisibility = Visibility.Hidden;


            // When panels have not been generated yet, the user is told to generate them before
            // attributes can be shown.
            if (m_dialogService == null || ActivePanelDefinition.ArePanelsGenerated.Value != true)
            {
                m_dialogService.ShowMessage("Panel Definition", "No Panels Attributes Data is available. Please Generate Panels to calculate Attributes.",
                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }


        /// <summary>
        /// Resets the page after the attributes are saved. The change flag is cleared through its
        /// backing field while user-change tracking is off.
        /// </summary>
        void HandlePanelAttributesSaved()
        {
            UpdateOpeningPanelNumber();

            BtnApplyVisibility = Visibility.Hidden;

            m_IsValueChangedByUser = false;

            SetActionButtonsVisibility();
            SetOtherButtonsVisibility();
            ClearProperties();

            m_IsAnyAttributeValueChanged = false;
            m_IsValueChangedByUser = true;

            // Rebuilding is skipped when the save came from the Yes answer in ExecuteCreate.
            if (applyFromYesNoCancel == false)
                CreateAllpanels1();
        }

        /// <summary>
        /// Yes applies the edits and re-enters create mode. No resets the page and sends
        /// discard_edits before create. Cancel sends nothing.
        /// </summary>
        void PanelCreateElementListChanged()
        {
            MessageBoxResult dr = Prompt2EditApplicationDialogResult();

            if (dr == MessageBoxResult.Yes)
            {
                ExecuteApply();
                m_socketServices.Send("torneno_panels.create|");
            }
            if (dr == MessageBoxResult.No)
            {
                m_IsValueChangedByUser = false;
                SetActionButtonsVisibility();
                SetOtherButtonsVisibility();
                ClearProperties();
                m_IsValueChangedByUser = true;

                m_socketServices.Send("torneno_panels.discard_edits|");
                m_socketServices.Send("torneno_panels.create|");
            }
        }

        #endregion
    }
}
