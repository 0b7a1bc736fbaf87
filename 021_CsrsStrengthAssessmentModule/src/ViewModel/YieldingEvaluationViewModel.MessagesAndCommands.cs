/*
 * Handles text messages arriving over a socket connection to an external modelling application,
 * and the grid and text-box commands of the yielding evaluation view. The received-message handler
 * queues each message onto the UI dispatcher, where ProcessMessageFromPatran splits the
 * pipe-separated text to set the adjacent-to-weld and fatigue-factor fields, toggle
 * IndicationStatus, or close the busy window. AssignValueTo writes a picked value into the start
 * or end node, frame or x field chosen by m_FocusMode. Frame and x values are snapped to the
 * nearest stored frame location. The average-set grid handlers assign set ids, check for duplicate
 * names, delete sets in the database and ask the peer for a set's elements.
 */
using TORNENO.RuleEngineWrapper.DAC;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Common.Services;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Projection = System.Windows.Media.Media3D;
using Csrs.Common.CommonEntities.Enumeration;
using Infragistics.Windows.DataPresenter.Events;
using System.Windows.Controls;
using System.Reflection;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Controls;
using Infragistics.Documents.Excel;
using System.Text;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// ViewModel to yielding section analysis
    /// </summary>
    public partial class YieldingEvaluationViewModel : BaseViewModel
    {
        /// <summary>
        /// Message received from Patran Plugin
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_SocketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            // When there is no running WPF application, the message is dropped without being
            // processed.
            if (Application.Current != null)
            {
                // The message is queued asynchronously on the application dispatcher, so the
                // properties it changes are set on the UI thread and this handler returns at once.
                Application.Current.Dispatcher.BeginInvoke(new Action<string>(ProcessMessageFromPatran), e.Message.ToString());
            }
        }
        /// <summary>
        /// Process message from pat
        /// </summary>
        /// <param name="message"></param>
        private void ProcessMessageFromPatran(string message)
        {
            // Matching uses Contains, so the tag may appear anywhere in the message, not only at
            // its start.
            if (message.Contains("Yield_Assess"))
            {
                string[] strAdjacentToWeldAndFatigueFactor = message.Split('|');
                // Every Yield_Assess message must have at least three fields, because the third
                // one is passed to the model check whatever the message kind.
                ApplyYieldCheckOnTheModel(strAdjacentToWeldAndFatigueFactor[2]);
                if (message.Contains("Yield_Assess|Adjacent_to_Weld|Fatigue_Factor|"))
                {
                    // For example, "Yield_Assess|Adjacent_to_Weld|Fatigue_Factor|1|0" splits into
                    // five fields, giving "1" as the weld flag and "0" as the fatigue factor.
                    // Shorter messages are ignored here.
                    if (strAdjacentToWeldAndFatigueFactor.Length >= 5)
                    {
                        string _adjacentToWeld = strAdjacentToWeldAndFatigueFactor[3];
                        string _FatigueFactor = strAdjacentToWeldAndFatigueFactor[4];
                        // Convert.ToInt32 throws if the field is not numeric. A flag of 1 sets
                        // SelectIndex to No and AdjacentToWeld to Yes; any other number does the
                        // reverse.
                        if (Convert.ToInt32(_adjacentToWeld) == 1)
                        {
                            SelectIndex = YieldCheckStatus.No;
                            m_YieldingEvalutation.AdjacentToWeld.Value = EnumYesNo.Yes;
                        }
                        else
                        {
                            SelectIndex = YieldCheckStatus.Yes;
                            m_YieldingEvalutation.AdjacentToWeld.Value = EnumYesNo.No;
                        }
                        YieldingCheckFatigueFactor = Convert.ToInt32(_FatigueFactor);
                        // Only a factor of exactly 0 marks the fatigue factor as applicable; every
                        // other number marks it not applicable.
                        if (YieldingCheckFatigueFactor == 0)
                        {
                            m_YieldingEvalutation.FatigeFactorApplicable.Value = EnumApplicability.Yes;
                        }
                        else
                        {
                            m_YieldingEvalutation.FatigeFactorApplicable.Value = EnumApplicability.No;
                        }
                    }
                }
                else
                {
                    if (message.Contains("Yield_Assess|adj2wld_fatfact_apply_start|"))
                    {
                        // The start and end messages of both apply and reset turn IndicationStatus
                        // on and off around the operation.
                        IndicationStatus = true;
                    }
                    else if (message.Contains("Yield_Assess|adj2wld_fatfact_apply_end|"))
                    {
                        IndicationStatus = false;
                    }
                    else if (message.Contains("Yield_Assess|adj2wld_fatfact_reset_start|"))
                    {
                        IndicationStatus = true;
                    }
                    else if (message.Contains("Yield_Assess|adj2wld_fatfact_reset_end|"))
                    {
                        IndicationStatus = false;
                    }
                }

            }
            else if (message.Contains("csrs_yield_assess|ResultsExport|CSVDone|"))
            {
                // Both export completions (CSV and database) end the same way, by closing the busy
                // window.
                m_bsyIndicator.closewindow();
            }
            else if (message.Contains("csrs_yield_assess|ResultsExport|PatDBDone|"))
            {
                m_bsyIndicator.closewindow();
            }
        }
        /// <summary>
        /// Set value to yielding evaluation object. This method is invoked when user select a line or face from Patran.
        /// </summary>
        /// <param name="value"></param>
        private void AssignValueTo(string value)
        {
            // A null or empty selection leaves all fields unchanged.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            // A focus mode that has no case here, including null, writes nothing. A failed
            // TryParse leaves the parsed value at 0, which is then stored or snapped like any
            // other value.
            switch (m_FocusMode)
            {
                case FocusMode.StartNode:
                    int startNode;
                    int.TryParse(value, out startNode);
                    m_YieldingEvalutation.StartNodeNumber.Value = startNode;
                    break;
                case FocusMode.EndNode:
                    int endNode;
                    int.TryParse(value, out endNode);
                    m_YieldingEvalutation.EndNodeNumber.Value = endNode;
                    break;
                case FocusMode.StartFr:
                    double startFr;
                    double.TryParse(value, out startFr);
                    int startFrameNumber;
                    // The picked value is an x coordinate, so the frame fields get the frame
                    // number of the nearest stored frame location rather than the raw value.
                    FindFrameNumberByXLocation(startFr, out startFrameNumber);
                    m_YieldingEvalutation.StartFrameNumber.Value = startFrameNumber;
                    break;
                case FocusMode.EndFr:
                    double endFr;
                    double.TryParse(value, out endFr);
                    int endFrameNumber;
                    FindFrameNumberByXLocation(endFr, out endFrameNumber);
                    m_YieldingEvalutation.EndFrameNumber.Value = endFrameNumber;
                    break;
                case FocusMode.StartX:
                    double startX;
                    double.TryParse(value, out startX);
                    double startCloseXLocation;
                    // The x fields are snapped to the nearest stored frame x location. For
                    // example, 18.0 with locations 10, 20 and 30 becomes 20.
                    FindNearXLocation(startX, out startCloseXLocation);
                    m_YieldingEvalutation.StartXLocation.Value = startCloseXLocation;
                    break;
                case FocusMode.EndX:
                    double endX;
                    double.TryParse(value, out endX);
                    double endCloseXLocation;
                    FindNearXLocation(endX, out endCloseXLocation);
                    m_YieldingEvalutation.EndXLocation.Value = endCloseXLocation;
                    break;
                default:
                    break;
            }

            if (m_FocusMode != null)
            {
                // Restoring the highlight is queued on the current thread's dispatcher, so it runs
                // after the field update has been handled.
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                {
                    RestoreHightLightBaseOnFocus((FocusMode)m_FocusMode);
                }));
            }
        }
        /// <summary>
        /// find the nearest xlocation in the database which to the selected face or line
        /// </summary>
        /// <param name="xlocation"></param>
        /// <param name="closeXLocation"></param>
        private void FindNearXLocation(double xlocation, out double closeXLocation)
        {
            var frameLocationList = StrengthAssessmentContext.Instance.FrameLocations;
            var list = new List<double>();
            list.AddRange(frameLocationList.Select(x => x.XLocation.Value));
            // Aggregate keeps the closer of each pair. Ties go to the later value because of the
            // strict "<": 15 between 10 and 20 yields 20. An empty frame location list makes
            // Aggregate throw.
            closeXLocation = list.Aggregate((lastNumber, nextNumber) => Math.Abs(lastNumber - xlocation) < Math.Abs(nextNumber - xlocation) ? lastNumber : nextNumber);
        }
        /// <summary>
        /// find out the frame number by the x location
        /// </summary>
        /// <param name="XLocaiton"></param>
        /// <param name="frameNumber"></param>
        private void FindFrameNumberByXLocation(double XLocaiton, out int frameNumber)
        {
            double closestXLocation;
            var frameLocationList = StrengthAssessmentContext.Instance.FrameLocations;
            var list = new List<double>();
            list.AddRange(frameLocationList.Select(x => x.XLocation.Value));
            closestXLocation = list.Aggregate((lastNumber, nextNumber) => Math.Abs(lastNumber - XLocaiton) < Math.Abs(nextNumber - XLocaiton) ? lastNumber : nextNumber);
            // Exact equality works because the closest value was taken from these same locations.
            // If two frames share that x, the first one in the list wins.
            frameNumber = frameLocationList.First(x => x.XLocation.Value == closestXLocation).Frame.Value;
        }
        /// <summary>
        /// Init commands for the view model
        /// </summary>
        private void InitCommands()
        {
            YieldingCheckCommand = new DelegateCommand<object>(OnYieldingCheck);
            DefineSetCommand = new DelegateCommand<object>(OnDefineSet);

            OpenLoadCaseDetailsCommand = new DelegateCommand<object>(OnOpenLoadCaseDetails);

            ViewCommand = new DelegateCommand<object>(OnView);
            CloseCommand = new DelegateCommand<object>(OnClose);
            ExportToExcelCommand = new DelegateCommand<object>(OnExportToExcel);

            // Picking is allowed only when CanPickElements returns true.
            PickElementsCommand = new DelegateCommand<object>(OnPickElements, CanPickElements);

            SelectionChangedCommand = new DelegateCommand<SelectedItemsChangedEventArgs>(SelectionChanged);
            EditModeEndExecutedCommand = new DelegateCommand<EditModeEndedEventArgs>(EditModeEndExecuted);
            CellDeleterExecutedCommand = new RelayCommand(ExecuteDelete);

            LostFocusInTextBoxCommand = new RelayCommand(OnFocusedInTextBox);

            ResetCommand = new DelegateCommand<object>(OnReset);
            ApplyCommand = new DelegateCommand<object>(OnApply);

            // Stores the method that supplies the selected load case ids for later use by the load
            // case details handling.
            m_loadCaseDetailsCallBack = GetSelectedLoadCaseIDs;
        }
        /// <summary>
        /// Builds a map from each value of enum T to its LocalizeAttribute key, or to the field
        /// name if it has none. T must be an enum, or the casts of field values fail.
        /// </summary>
        private IDictionary<T, string> GetEnumValues<T>()
        {
            Dictionary<T, string> result = new Dictionary<T, string>();
            // The enum's fields in their order: a value under a second name keeps the text of its
            // first, and a field without a LocalizeAttribute shows its name.
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var val = field.GetValue(null);
                string value = string.Empty;
                value = ((LocalizeAttribute[])field.GetCustomAttributes(typeof(LocalizeAttribute), false)).FirstOrDefault()?.Key ?? field.Name;
                if (!result.ContainsKey((T)val))
                    result.Add((T)val, value);
            }
            return result;
        }


        private bool CanPickElements(object p_objParameter)
        {
            bool canExecute = true;
            // Picking needs exactly one average set, and that set must have a name; zero or
            // several sets disable it.
            if (AverageSets.Count > 1 || AverageSets.Count == 0)
            {
                canExecute = false;
            }
            if (AverageSets.Count == 1 && string.IsNullOrEmpty((AverageSets[0] as AverageSet).SetType.SetTypeName))
            {
                canExecute = false;
            }
            return canExecute;
        }

        private void ExecuteDelete(object p_objParameter)
        {
            // The row is deleted in the database at once by its AverageSetId. Rows that are not
            // AverageSet objects are skipped, and the in-memory collection is not changed here.
            var record = (p_objParameter as CsrsRowDeletingEventArgs).Row as AverageSet;
            if (record != null)
            {
                List<int> avgSetIDs = new List<int>();
                avgSetIDs.Add(record.AverageSetId.Value);
                DataAccess deleteAvgSet = new DataAccess();
                deleteAvgSet.DeleteAvgSet(avgSetIDs);
            }
        }
        /// <summary>
        /// Transport Mode for Patran element selection.
        /// </summary>
        /// <param name="param"></param>
        private void OnFocusedInTextBox(object param)
        {
            if (param == null) return;

            // Only the exact name of the Node mode selects node picking; any other non-null
            // parameter selects beam picking.
            if (param.ToString().Equals(PatranSelectionMode.Node.ToString()))
            {
                PatranSelectionMode = PatranSelectionMode.Node;
            }
            else
            {
                PatranSelectionMode = PatranSelectionMode.Beam;
            }
        }
        private void EditModeEndExecuted(EditModeEndedEventArgs e)
        {
            // The edited grid record is mapped to the set by its DataItemIndex, so grid order must
            // match the collection order.
            var averageSet = m_YieldingEvalutation.AverageSet.ElementAt(e.Cell.Record.DataItemIndex);
            if (!string.IsNullOrEmpty(averageSet.SetType.SetTypeName) && IsValidSetName(averageSet.SetType.SetTypeName))
            {
                // The new id is one more than the largest id among all sets, including this one,
                // so ids 1, 2 and 5 give 6. Each valid edit gives the set a fresh id.
                averageSet.AverageSetId.Value = m_YieldingEvalutation.AverageSet.Max(p => p.AverageSetId.Value) + 1;
                // The same id is then written to the first set that has the same Order as the
                // edited set.
                m_YieldingEvalutation.AverageSet.Where(x => (x).Order == averageSet.Order).First().AverageSetId.Value = averageSet.AverageSetId.Value;
            }
        }
        private bool IsValidSetName(string setName)
        {
            string locKey = "SetNameYieldingKey";
            bool result = true;
            // The check groups every set by name, not only setName, so any repeated name fails,
            // including two empty names.
            if (m_YieldingEvalutation.AverageSet.GroupBy(x => x.SetType.SetTypeName).Any(x => x.Count() > 1))
            {
                MessageHelper.ShowErrorMessage(new ResultItem(locKey, "Set Name", MessageHelper.GetMessage("GYE0018"), "YieldingEvaluationModel",
                           LocalizeHelper.GetLocalizedString("YieldingEvaluationModel"), false, EnumErrorType.Error, EnumErrorCategory.Validation, null,
                           LocalizeHelper.GetLocalizedString("YieldingEvaluationModel"), null, StrengthAssessmentContext.Instance.ProjectId.Value, 0));
                result = false;
            }
            else
            {
                // Clearing by the same key removes an earlier duplicate-name error once the names
                // are unique again.
                MessageHelper.ClearErrorMessage(locKey);
                result = true;
            }
            return result;
        }
        private void SelectionChanged(SelectedItemsChangedEventArgs e)
        {
            HighlightAverageSet();
        }

        private void HighlightAverageSet()
        {
            StringBuilder arguments = null;
            // The request has the form "csrs_yield_assess.get_set_elems|7|", where 7 is the set
            // id.
            arguments = new StringBuilder("csrs_yield_assess.get_set_elems|");
            if (AverageSets.Count > 0)
            {
                IsSelectAll = false;
                // Only the first set in the collection is highlighted. An unnamed first set sends
                // no request, though select-all is still turned off.
                AverageSet avarageSet = ((AverageSet)AverageSets.First());
                if (!string.IsNullOrEmpty(avarageSet.SetType.SetTypeName))
                {
                    arguments.Append(avarageSet.AverageSetId.Value.ToString() + "|");
                    m_SocketServices.SendMessage(arguments.ToString());
                }
            }
        }
    }
}
