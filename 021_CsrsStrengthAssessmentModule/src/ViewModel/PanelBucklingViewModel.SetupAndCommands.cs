/*
 * Sets up the panel buckling view model and builds its commands, which talk to Patran by sending
 * pipe-separated text commands through the socket service. Initialize binds the shared panel
 * buckling item, fills the component and load case lists, and creates the load case dialog
 * settings. InitializeAllCommands must run before the load case dialog opens, because it creates
 * the callback that dialog uses. The selected load cases go from the item's ComputedLoadCases text
 * into TotalLoadCases in SetLoadCaseIDs, and back to text in ProcessLoadsInGUI. Evaluation and
 * Excel export both set m_ReadMode and then send the same get_plot_panels request.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using static Csrs.Stage2.Common.CsrsReport;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// Provides all available commands used in Patran Panel Buckling.
    /// </summary>
    public partial class PanelBucklingViewModel : BaseViewModel
    {
        #region Private Methods

        private void Initialize()
        {
            // The panel buckling item of the strength assessment (the one the evaluation range
            // dialog edits) belongs to the activated model; it is kept in the project's panel
            // buckling data, added there the first time.
            PrimeDataItem = Csrs.DataModelEntities.Model.Stage2Model.StrengthAssessmentModel.StrengthAssessmentModel.Instance.PanelBucklingItem;
            if (!Root.PanelBucklingModel.PanelBucklingDataRepo.Contains(PrimeDataItem))
            {
                PrimeDataItem.ModelId = FEDataModel.Instance.ModelId;
                Root.PanelBucklingModel.PanelBucklingDataRepo.Add(PrimeDataItem);
            }
            Root.PanelBucklingModel.ActivePanelBucklingItem = PrimeDataItem;
            // An item with no stored load case text defaults to "ALL", which SetLoadCaseIDs later
            // reads as the select-all option.
            if (PrimeDataItem != null && string.IsNullOrEmpty(PrimeDataItem.ComputedLoadCases))
            {
                PrimeDataItem.ComputedLoadCases = "ALL";
            }

            //If Results list is empty add item for particular panel.
            IfTotalResultEmptyAddItem();

            //Add the result components to the dictionary.
            AddCompnents(
                    new ComponentItem("<S>Normalised Max Utilization Factor, (η)</S>", Components.Max_Utilization_Factor),
                    new ComponentItem("<S>Normalised Overall Utilization Factor, (η</S><U>ovr</U><S>)</S>", Components.Overall_Utilization_Factor),
                    new ComponentItem("<S>Normalised Plate Utilization Factor, (η</S><U>plate</U><S>)</S>", Components.Plate_Utilization_Factor),
                    new ComponentItem("<S>Normalised Stiffener Utilization Factor - 1, (η</S><U>stf-1</U><S>)</S>", Components.Stiffener_Utilization_Factor_1),
                    new ComponentItem("<S>Normalised Stiffener Utilization Factor - 2, (η</S><U>stf-2</U><S>)</S>", Components.Stiffener_Utilization_Factor_2),
                    new ComponentItem("<S>Sigma-X, (σ</S><U>x</U><S>)</S>", Components.Sigma_X),
                    new ComponentItem("<S>Sigma-Y, (σ</S><U>y</U><S>)</S>", Components.Sigma_Y),
                    new ComponentItem("<S>Tau, (τ)</S>", Components.Tau)
                );


            // Every model load case becomes a dialog item whose id and display text both come from
            // LoadCaseID.Value.
            ModelLoadCases.ToList().ForEach(a =>
            {
                LoadCaseIds.Add(new LoadCaseItem
                {
                    LoadCaseId = a.LoadCaseID.Value,
                    LoadCaseIdString = a.LoadCaseID.Value.ToString()
                });
            });
            // The extra item, with id -100 and the m_strWorstLC label, is added after the model's
            // cases. As a result, LoadCaseIds always holds at least one entry once Initialize has
            // run.
            LoadCaseIds.Add(new LoadCaseItem
            {
                LoadCaseId = -100,
                LoadCaseIdString = m_strWorstLC
            });

            m_viewArgs = new LoadCaseDetailsViewSettings();

            FillAttributeLists();
        }

        /// <summary>
        /// Handle Panel ID updates.
        /// </summary>
        public void HandlePanelIdUpdates()
        {
            if (IsValidPanelId())
            {
                // The Patran command is the literal prefix followed by the raw PanelIds text and a
                // closing pipe. For example, PanelIds "12,15" sends
                // "csrs_panels.GUISelectUpdate|12,15|".
                m_SocketService.SendCommandToSocketServer("csrs_panels.GUISelectUpdate|" + PanelIds + "|");
            }
        }

        private void ExecutePanelKeyedCommand(KeyEventArgs args)
        {
            // Only the Return key sends the update; every other key is ignored.
            if (args.Key == Key.Return)
            {
                HandlePanelIdUpdates();
            }
        }

        /// <summary>
        /// The only validity test is that PanelIds is not null or empty; the content of the text is
        /// not checked.
        /// </summary>
        private bool IsValidPanelId(bool logError = false)
        {
            const string key = "PanelIdKey";
            bool valid = true;

            if (!string.IsNullOrEmpty(PanelIds))
            {
                // Writes an empty string to the indexer entry whose key is "PanelIdKey" plus the
                // ids. For example, PanelIds "12,15" uses the key "PanelIdKey12,15".
                this[key + PanelIds] = string.Empty;
                valid = true;
            }
            else
            {
                #region Report Error
                // An error is logged only when the caller asks for it; by default an empty id text
                // just returns false.
                if (logError)
                {
                    Logger.Error("Invalid Panel ID(s) entered");
                }
                #endregion

                valid = false;
            }
            return valid;
        }

        private void AddCompnents(params ComponentItem[] args)
        {
            foreach (ComponentItem item in args)
            {
                ComponentSource.Add(item);
            }
        }

        private void PersistOldValues()
        {
            // Writes the root model's panel buckling data, including the item that Initialize
            // added to the repository.
            Root.PanelBucklingModel.SerializePanelBucklingData();
        }

        private void InitializeAllCommands()
        {
            EvaluationRangeCommand = new DelegateCommand(ExecuteEvaluationRange);
            BucklingEvaluationCommand = new DelegateCommand(ExecuteBucklingEvaluation, CanExecuteEvaluation);
            LoadCaseDetailsCommand = new DelegateCommand(ExecuteLoadCaseDetails);
            ViewCommand = new DelegateCommand(ExecuteViewCommand, CanExecuteViewCommand);
            ExcelExportCommand = new DelegateCommand(ExecuteExcelExport, CanExecuteEECommand);
            PanelKeyedCommand = new DelegateCommand<KeyEventArgs>(ExecutePanelKeyedCommand);
            UpdatePanelSelectionsCommand = new DelegateCommand(HandlePanelIdUpdates);
            QuickBucklingCommand = new DelegateCommand(ExecuteQuickBuckling, CanExecuteQuickBucklingCommand);
            // ExecuteLoadCaseDetails hands this callback to the dialog, so the dialog's selection
            // comes back through GetSelectedLoadCaseIDs.
            m_loadCaseDetailsCallBack = new Action<object>(GetSelectedLoadCaseIDs);
        }

        private void ExecuteQuickBuckling()
        {
            // The flag is set before the refine request is sent to Patran.
            blIsQuickBuckling = true;
            m_SocketService.SendCommandToSocketServer("csrs_pbuck.refine_epps_for_qb|");
        }

        private bool CanExecuteQuickBucklingCommand()
        {
            if (string.IsNullOrEmpty(PanelIds))
            {
                return false;
            }
            return true;
        }

        private void ExecuteExcelExport()
        {
            m_ReadMode = BucklingReadPanelMode.ExcelExportMode;
            CallPatranGetPlotPanels();
        }

        private bool CanExecuteEvaluation()
        {
            // Because Initialize adds the worst-case entry, this returns false only before
            // Initialize has filled the list.
            if (LoadCaseIds.Count < 1)
            {
                return false;
            }
            return true;
        }

        private bool CanExecuteEECommand()
        {
            // Export needs stored results on the item; a null item also disables it.
            if (PrimeDataItem == null || !PrimeDataItem.HasResults)
            {
                return false;
            }
            return true;
        }

        private bool CanExecuteViewCommand()
        {
            // Viewing also needs a selected result component, on top of the results that export
            // requires.
            if (SelectedComponent == null || PrimeDataItem == null || !PrimeDataItem.HasResults)
            {
                return false;
            }
            return true;
        }

        private void ExecuteViewCommand()
        {
            UpdateBucklingDataGrid();
        }

        private void ExecuteLoadCaseDetails()
        {
            ILoadCaseView lcView = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView");
            // This fills TotalLoadCases first and may switch the settings to select-all. The same
            // list is then passed as the pre-selection.
            SetLoadCaseIDs(m_viewArgs);
            m_viewArgs.SelectedLoadCaseIds = this.TotalLoadCases;
            m_viewArgs.IsSelectionEnabled = true;
            m_viewArgs.CallBack = m_loadCaseDetailsCallBack;
            lcView.ShowLoadCaseDetails(m_viewArgs);
        }

        private void SetLoadCaseIDs(LoadCaseDetailsViewSettings args = null)
        {
            // When nothing is selected yet, all model load cases are taken once each; null entries
            // and duplicate ids are skipped. Because of this, the text-parsing branch below runs
            // only when the model has no load cases.
            if (TotalLoadCases.Count == 0 && ModelLoadCases.Count > 0)
            {
                foreach (var lc in ModelLoadCases)
                {
                    if (lc != null && !TotalLoadCases.Contains(lc.LoadCaseID.Value))
                    {
                        TotalLoadCases.Add(lc.LoadCaseID.Value);
                    }
                }
            }
            else
            {
                if (TotalLoadCases.Count == 0 && !string.IsNullOrEmpty(PrimeDataItem.ComputedLoadCases))
                {
                    //Parse the computed load cases.
                    string[] lcs = PrimeDataItem.ComputedLoadCases.Split(',');
                    int eppCaseId = 0;
                    foreach (string s in lcs)
                    {
                        string val = s.Trim();
                        if (val.Length == 0)
                        {
                            continue;
                        }
                        // "all" is matched in any letter case. With settings given, it selects
                        // everything and stops parsing. Without settings, the token is just
                        // skipped and parsing goes on.
                        if (val.ToLower().Equals("all"))
                        {
                            if (args != null)
                            {
                                args.SelectOptions = LCDSelection.SelectAll;
                                break;
                            }
                        }
                        else
                        {
                            // Any token that is neither empty nor "all" must be an integer, or
                            // Convert.ToInt32 throws.
                            eppCaseId = Convert.ToInt32(val);
                            if (!TotalLoadCases.Contains(eppCaseId))
                            {
                                TotalLoadCases.Add(eppCaseId);
                            }
                        }
                    }
                }
                else if (TotalLoadCases.Count > 0)
                {
                    // When ids are already selected, the model's load case collection is emptied.
                    // After that, ModelLoadCases.Count is zero in ProcessLoadsInGUI, so its "ALL"
                    // test compares against zero.
                    ModelLoadCases.Clear();
                }
            }
        }

        private void GetSelectedLoadCaseIDs(object param)
        {
            if (param != null)
            {
                // Any parameter that is not a List<int> sets TotalLoadCases to null.
                TotalLoadCases = param as List<int>;
                // Clearing the option keeps a select-all set earlier by SetLoadCaseIDs from
                // overriding the user's explicit choice the next time the dialog opens.
                m_viewArgs.SelectOptions = LCDSelection.None;
            }
        }

        private void ProcessLoadsInGUI()
        {
            // Equal counts are stored as "ALL"; the ids themselves are not compared.
            if (TotalLoadCases.Count == ModelLoadCases.Count)
            {
                PrimeDataItem.ComputedLoadCases = "ALL";
            }
            else
            {
                StringBuilder strBld = new StringBuilder("");
                foreach (int val in TotalLoadCases)
                {
                    // Each id is followed by ", ". For example, ids 3 and 5 give "3, 5, ",
                    // trailing separator included.
                    strBld.AppendFormat("{0}, ", val);
                }
                // The item is assigned only when the text changes, so an unchanged selection
                // leaves ComputedLoadCases as it was.
                if (strBld.ToString() != PrimeDataItem.ComputedLoadCases)
                {
                    PrimeDataItem.ComputedLoadCases = strBld.ToString();
                }
            }
        }

        private void ExecuteBucklingEvaluation()
        {
            // With a non-empty PanelIds, IsValidPanelId returns true, so this check does not stop
            // a run. An empty PanelIds also goes on to the load case check.
            if (!string.IsNullOrEmpty(PanelIds) && !IsValidPanelId())
            {
                return;
            }
            if (TotalLoadCases.Count < 1)
            {
                // At least one selected load case is required; without one the user is told and
                // nothing is sent.
                m_dialogService.ShowMessageBox("Panel Buckling- No Load Cases Selected", "Please select load cases for buckling evaluation.", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (m_dialogService.ShowMessageBox("Panel Buckling", "Are you sure you want to execute evaluation procedure?", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // The mode is set only after the user confirms, so cancelling leaves the previous
                // read mode in place.
                m_ReadMode = BucklingReadPanelMode.EvaluationMode;
                CallPatranGetPlotPanels();
            }
        }
        /// <summary>
        ///  Call Patran to get the information about the selected panels. This is passed via sockets.
        /// </summary>
        private void CallPatranGetPlotPanels()
        {
            StringBuilder cmdBuilder = new StringBuilder("csrs_panels.get_plot_panels|");
            // The request carries the fixed argument 16 between pipes, so the full command reads
            // "csrs_panels.get_plot_panels|16|".
            cmdBuilder.AppendFormat("{0}|", 16);
            m_SocketService.SendCommandToSocketServer(cmdBuilder.ToString());
        }
        #endregion
    }
}
