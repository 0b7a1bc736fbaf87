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
            // Looks up the stored result for the selected panel. If none exists, a default item is
            // added and looked up again, and if it is still missing an exception is thrown.
            PanelBucklingResult = PanelBucklingModelCollection.Where(item => item.PanelID == AppInsatnce[ConstantKeys.SELECTED_PANEL_ID_KEY].ToString()).FirstOrDefault();
            if (PanelBucklingResult == null)
            {
                // The default item is tagged with the current panel id before it is added, so the
                // lookup below can find it.
                PanelBucklingDataItem newItem = PatranConstants.PanelBucklingDefaultDataItem;
                newItem.PanelID = AppInsatnce[ConstantKeys.SELECTED_PANEL_ID_KEY].ToString();
                PanelBucklingModelCollection.Add(newItem);
                PanelBucklingResult = PanelBucklingModelCollection.Where(item => item.PanelID == AppInsatnce[ConstantKeys.SELECTED_PANEL_ID_KEY].ToString()).FirstOrDefault();
                if (PanelBucklingResult == null)
                {
                    throw new Exception("Failed to create new item.");
                }
            }
            // A blank ComputedLoadCases means every load case is used.
            if (PanelBucklingResult != null && string.IsNullOrEmpty(PanelBucklingResult.ComputedLoadCases))
            {
                PanelBucklingResult.ComputedLoadCases = "ALL";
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


            UDM.LoadCases.ToList().ForEach(a =>
            {
                LoadCaseList.Add(new LoadCaseItem
                {
                    Id = a.LocalId,
                    Name = a.LocalId.ToString()
                });
            });
            // Id -100 is a marker entry for the worst load case. It sits after the real LocalIds.
            LoadCaseList.Add(new LoadCaseItem
            {
                Id = -100,
                Name = m_strWorstLC
            });

            m_viewArgs = new LoadCaseDetailsViewSettings();
        }

        /// <summary>
        /// Handle Panel ID updates.
        /// </summary>
        public void HandlePanelIdUpdates()
        {
            if (IsValidPanelId())
            {
                // The panel id is embedded between '|' separators, so the selection update goes
                // out only for a non-empty id.
                m_SocketService.SendCommandToSocketServer("csrs_panels.GUISelectUpdate|" + AppInsatnce[ConstantKeys.SELECTED_PANEL_ID_KEY] + "|");
            }
        }

        private void ExecutePanelKeyedCommand(KeyEventArgs args)
        {
            if (args.Key == Key.Return)
            {
                HandlePanelIdUpdates();
            }
        }

        private bool IsValidPanelId(bool logError = false)
        {
            const string key = "PanelIdKey";
            bool valid = true;

            // Only emptiness is checked here. Whether the id refers to an existing panel is not
            // checked.
            if (!string.IsNullOrEmpty(AppInsatnce[ConstantKeys.SELECTED_PANEL_ID_KEY]))
            {
                // A non-empty panel id clears any earlier validation message for this key.
                ValidationResults[key + AppInsatnce[ConstantKeys.SELECTED_PANEL_ID_KEY].ToString()] = MessageConstants.VALIDATION_EMPTY_MSG_KEY;
                valid = true;
            }
            else
            {
                #region Report Error
                if (logError)
                {
                    Logger.Error(key + AppInsatnce[ConstantKeys.SELECTED_PANEL_ID_KEY].ToString(), string.Empty, "Invalid Panel ID(s) entered", "PanelOpeningModel", WpfObjectFinder.GetActiveMaindowContainingElement(((IPatranPanelBucklingView)CurrentView).FindName(ConstantKeys.PANEL_BUCKLING_INSTANCE)), false, EnumErrorType.Error, EnumErrorCategory.Warning, null, WpfObjectFinder.GetActiveMaindowContainingElement(((IPatranPanelBucklingView)CurrentView).FindName(ConstantKeys.PANEL_BUCKLING_INSTANCE)), null, key + AppInsatnce[ConstantKeys.SELECTED_PANEL_ID_KEY].ToString());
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
                ComponentToComboDictionary.Add(item);
            }
        }

        private void PersistOldValues()
        {
            // Ends a pending edit so the current values are kept as the new baseline.
            if (PanelBucklingResult.IsInEditMode)
            {
                (PanelBucklingResult as IEditableObject).EndEdit();
            }
        }

        private void InitializeAllCommands()
        {
            RangeHandlingCommand = new DelegateCommand(ExecuteEvaluationRange);
            ProceedToProcessingCommand = new DelegateCommand(ExecuteBucklingEvaluation, CanExecuteEvaluation);
            LoadCaseCommand = new DelegateCommand(ExecuteLoadCaseDetails);
            ViewCommand = new DelegateCommand(ExecuteViewCommand, CanExecuteViewCommand);
            ExcelExportCommand = new DelegateCommand(ExecuteExcelExport, CanExecuteEECommand);
            PanelKeyedCommand = new DelegateCommand<KeyEventArgs>(ExecutePanelKeyedCommand);
            OnPanelIdChangeCommand = new DelegateCommand(HandlePanelIdUpdates);
            QuickBucklingCommand = new DelegateCommand(ExecuteQuickBuckling, CanExecuteQuickBucklingCommand);
            m_loadCaseDetailsCallBack = new Action<object>(GetSelectedLoadCaseIDs);
        }

        private void ExecuteQuickBuckling()
        {
            // Marks the reply to the following socket request as belonging to quick buckling.
            blIsQuickBuckling = true;
            m_SocketService.SendCommandToSocketServer("csrs_pbuck.refine_epps_for_qb|");
        }

        private bool CanExecuteQuickBucklingCommand()
        {
            if (string.IsNullOrEmpty(AppInsatnce[ConstantKeys.SELECTED_PANEL_ID_KEY]))
            {
                return false;
            }
            return true;
        }

        private void ExecuteExcelExport()
        {
            // The read mode is set before the request is sent, so the reply to get_plot_panels is
            // handled as an export. Evaluation uses the same request with its own mode.
            m_ReadMode = BucklingReadPanelMode.ExcelExportMode;
            CallPatranGetPlotPanels();
        }

        private bool CanExecuteEvaluation()
        {
            if (LoadCaseList.Count < 1)
            {
                return false;
            }
            return true;
        }

        private bool CanExecuteEECommand()
        {
            // Export and view require a computed panel area, which means the panel has been read
            // at least once.
            if (PanelBucklingResult == null || !PanelBucklingResult.PanelArea.HasValue)
            {
                return false;
            }
            return true;
        }

        private bool CanExecuteViewCommand()
        {
            if (SelectedComponent == null || PanelBucklingResult == null || !PanelBucklingResult.PanelArea.HasValue)
            {
                return false;
            }
            return true;
        }

        private void ExecuteViewCommand()
        {
            ((IView)CurrentView).DisplayView();
        }

        private void ExecuteLoadCaseDetails()
        {
            ILoadCaseView lcView = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView");
            // Selected ids are brought up to date before the dialog reads them. The callback set
            // below writes the user's choice back.
            SetLoadCaseIDs(m_viewArgs);
            m_viewArgs.LoadCaseNumbers = this.TotalLoadCases;
            m_viewArgs.EnableApply = true;
            m_viewArgs.IsReadOnly = false;
            m_viewArgs.ApplyAction = m_loadCaseDetailsCallBack;
            lcView.LoadData(m_viewArgs);
            ((IView)CurrentView).DisplayDialog();
        }

        private void SetLoadCaseIDs(LoadCaseDetailsViewSettings args = null)
        {
            // On first use, all load case ids from the model are copied in once. The Contains
            // check keeps each LocalId from being listed twice.
            if (TotalLoadCases.Count == 0 && UDM.LoadCases.Count > 0)
            {
                foreach (var lc in UDM.LoadCases)
                {
                    if (lc != null && !TotalLoadCases.Contains(lc.LocalId))
                    {
                        TotalLoadCases.Add(lc.LocalId);
                    }
                }
            }
            else
            {
                // TotalLoadCases is rebuilt from the saved ComputedLoadCases text only when it is
                // empty and the model has no load cases. The text holds either "ALL" or
                // comma-separated integer ids, for example "3, 7, " gives 3 and 7, and the blank
                // piece after the trailing comma is skipped.
                if (TotalLoadCases.Count == 0 && !string.IsNullOrEmpty(PanelBucklingResult.ComputedLoadCases))
                {
                    //Parse the computed load cases.
                    string[] lcs = PanelBucklingResult.ComputedLoadCases.Split(',');
                    int eppCaseId = 0;
                    foreach (string s in lcs)
                    {
                        string val = s.Trim();
                        if (val.Length == 0)
                        {
                            continue;
                        }
                        if (val.ToLower().Equals("all"))
                        {
                            // "ALL" only sets the dialog selection when settings are passed. With
                            // no settings the loop keeps reading the remaining pieces.
                            if (args != null)
                            {
                                args.LCDSelection = LCDSelection.ALL;
                                break;
                            }
                        }
                        else
                        {
                            // Any piece that is not blank and not "all" must parse as an integer.
                            // Convert.ToInt32 throws FormatException on other text and
                            // OverflowException on values outside the int range.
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
                    // After that, UDM.LoadCases.Count is zero in ProcessLoadsInGUI, so its "ALL"
                    // test compares against zero.
                    UDM.LoadCases.Clear();
                }
            }
        }

        private void GetSelectedLoadCaseIDs(object param)
        {
            if (param != null)
            {
                // The dialog hands back a List<int>. Any other type turns TotalLoadCases into
                // null, and its later Count checks would then throw.
                TotalLoadCases = param as List<int>;
                // An explicit pick in the dialog replaces the ALL selection, so the next opening
                // shows the chosen ids.
                m_viewArgs.LCDSelection = LCDSelection.None;
            }
        }

        private void ProcessLoadsInGUI()
        {
            // Equal counts are treated as every case being selected and are stored as "ALL". Only
            // the counts are compared, not the ids themselves.
            if (TotalLoadCases.Count == UDM.LoadCases.Count)
            {
                PanelBucklingResult.ComputedLoadCases = "ALL";
            }
            else
            {
                // Each id is followed by ", ", so ids 2 and 5 give "2, 5, ". SetLoadCaseIDs
                // accepts this form because it skips the blank piece after the last comma.
                StringBuilder strBld = new StringBuilder("");
                foreach (int val in TotalLoadCases)
                {
                    strBld.AppendFormat("{0}, ", val);
                }
                // The text is assigned only when it differs, so an unchanged selection does not
                // raise a change on the result item.
                if (strBld.ToString() != PanelBucklingResult.ComputedLoadCases)
                {
                    PanelBucklingResult.ComputedLoadCases = strBld.ToString();
                }
            }
        }

        private void ExecuteBucklingEvaluation()
        {
            // A panel id that is present but fails validation stops the evaluation without sending
            // anything.
            if (PanelId != null && !PanelId.CheckForValidPanelID())
            {
                return;
            }
            // An empty selection stops the evaluation before the confirmation is asked.
            if (TotalLoadCases.Count < 1)
            {
                MessageBox.Show("Please select load cases for buckling evaluation.", "Panel Buckling- No Load Cases Selected", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (MessageBox.Show("Are you sure you want to execute evaluation procedure?", "Panel Buckling", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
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
            // The number 16 is sent as the single argument of the request. Commands are
            // '|'-separated and end with '|'.
            cmdBuilder.AppendFormat("{0}|", 16);
            m_SocketService.SendCommandToSocketServer(cmdBuilder.ToString());
        }
        #endregion
    }
}
