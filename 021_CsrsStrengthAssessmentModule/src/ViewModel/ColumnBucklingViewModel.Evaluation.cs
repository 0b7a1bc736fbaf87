/*
 * Partial ColumnBucklingViewModel logic that checks, runs and summarises column buckling
 * evaluations and mirrors the selection in a connected viewer. EvalTrigger and
 * EvalTrigger_BatchRerun both run PreEvalCheck on every column and collect each rejection message
 * in one dictionary keyed by column. They then add a message for each remaining column as it is
 * evaluated, and pass the whole dictionary to PostEvalSummary. The summary treats an empty message
 * as a finished run: it recomputes the pass flag from the demand/capacity results, writes the
 * result out and shows one dialog listing both groups.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.HelperUtil;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common;
using Infragistics.Windows.Editors;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ColumnDefinition = Csrs.DataModel.Entities.ColumnDefinition;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// Column Buckling ViewModel
    /// </summary>
    public partial class ColumnBucklingViewModel : BaseViewModel
    {
        /// <summary>
        /// Highlight the column group via socket
        /// </summary>
        /// <param name="column"></param>
        private void HighlightElements(ColumnDefinition column)
        {
            // Outside navigation mode nothing is sent. The lookup below uses First twice, so it
            // throws when the "Beam Column Group" node or a child with the column's DisplayOrder
            // is missing.
            if (!m_IsNavigated) return;
            var bcNode = ProjectStructureService.PlateDataModel.PlateGroupServices
                .GroupModels.First(node => node.DisplayName == "Beam Column Group")
                .Childvalues.First(node => node.DisplayOrder == column.DisplayOrder) as ColumnBucklingNodeModel;

            StringBuilder sbGroup;

            #region Highlight Plate Group
            // The command is the verb followed by "|" and the node's CollectorID, for example
            // "csrs_group.hilight|42" for collector 42.
            sbGroup = new StringBuilder("csrs_group.hilight");
            sbGroup.AppendFormat("|{0}", bcNode.CollectorID);
            m_SocketServices.SendCommand(sbGroup.ToString());
            #endregion
        }

        /// <summary>
        /// Un-highlight the column group via socket
        /// </summary>
        private void ResetHighlight()
        {
            if (!m_IsNavigated) return;
            StringBuilder sbGroup;
            #region UnHighlight Plate Group
            sbGroup = new StringBuilder("csrs_group.hilight");
            // The same verb with "||" and no collector ID is sent to clear the highlight.
            sbGroup.Append("||"); //reset highlight
            m_SocketServices.SendCommand(sbGroup.ToString());
            #endregion
        }

        /// <summary>
        /// Shared by SetEvalProgressMessage and by the initial busy text that EvalTrigger passes to
        /// the progress bar.
        /// </summary>
        private string GetProgressMessage(ColumnDefinition column)
        {
            return "Running buckling evaluation for column " + column.DefinitionName;
        }

        /// <summary>
        /// Set the progress message to progressbar control
        /// </summary>
        private void SetEvalProgressMessage(ColumnDefinition column)
        {
            string busyText = GetProgressMessage(column);
            // The progress bar is looked up by the container key "Progressbar" on each call rather
            // than held in a field.
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").SetBusyText(busyText);
        }

        /// <summary>
        /// Stops the progress bar
        /// </summary>
        private void StopProgress()
        {
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").Stop();
        }

        /// <summary>
        /// Run evaluation for original structure
        /// </summary>
        private void EvalTrigger(IEnumerable<ColumnDefinition> columns)
        {
            // One dictionary per run holds rejection messages from the pre-check and later the
            // result message of each evaluated column. PostEvalSummary reads an empty value as
            // "evaluated".
            var columnVsErr = new Dictionary<ColumnDefinition, string>();
            foreach (var c in columns)
            {
                string err = "";
                if (!PreEvalCheck(c, out err))
                {
                    columnVsErr.Add(c, err);
                }
            }

            // Except returns distinct elements, so a column listed twice is evaluated at most
            // once. A column that fails the check twice hits Add twice with the same key, which
            // throws.
            var canBeEvaluated = columns.ToList().Except(columnVsErr.Keys).ToList();
            if (!canBeEvaluated.Any())
            {
                // When every column was rejected, the summary is shown straight away and no
                // progress task starts.
                PostEvalSummary(columnVsErr);
                return;
            }
            Action action = () =>
             {
                 // The evaluation service is resolved inside the action, so it is obtained when
                 // the progress bar runs the work rather than when the trigger is called.
                 IColumnBucklingEvaluation iColumnBuckEval = ServiceLocator.Current.GetInstance<IColumnBucklingEvaluation>();
                 foreach (var c in canBeEvaluated)
                 {
                     string resultString = "";
                     //if previous evaluations were performed on the same column, we need to remove cache from OptiStruct first
                     iColumnBuckEval.RemoveRDataFromOS(c);

                     //now run the evaluation
                     try
                     {
                         iColumnBuckEval.Start(c, out resultString);
                     }
                     catch (Exception ex)
                     {
                         // Only the stack trace is logged. The column still gets the GCB0009
                         // message with its name, so the loop continues and the column appears
                         // under "could not run".
                         Logger.Error(ex.StackTrace);
                         resultString = string.Format(ResourceString.GetString("GCB0009"), c.DefinitionName);
                     }

                     columnVsErr.Add(c, resultString);
                 }
             };
            Action updateUI = () =>
             {
                 // The summary is passed as the separate UI callback to Run, while the evaluation
                 // loop is passed as the work action.
                 PostEvalSummary(columnVsErr);
             };

            //start eval background task & update progress
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar")
                        .Run(action, null, updateUI, GetProgressMessage(columns.First()));
        }

        /// <summary>
        /// Evaluate the column(s) again
        /// </summary>
        /// <param name="columns"></param>
        private void EvalTrigger_BatchRerun(IEnumerable<ColumnDefinition> columns)
        {
            // Same check-then-evaluate flow as EvalTrigger, but the loop runs directly on the
            // calling thread with no progress bar. It uses RemoveLastErrorCache and RunEvaluation
            // instead of the service's RemoveRDataFromOS and Start.
            var columnVsErr = new Dictionary<ColumnDefinition, string>();
            foreach (var c in columns)
            {
                string err = "";
                if (!PreEvalCheck(c, out err))
                {
                    columnVsErr.Add(c, err);
                }
            }
            var canBeEvaluated = columns.ToList().Except(columnVsErr.Keys).ToList();
            if (!canBeEvaluated.Any())
            {
                PostEvalSummary(columnVsErr);
                return;
            }

            //Run eval the batch
            foreach (var c in canBeEvaluated)
            {
                string resultString = "";
                //remove last eval result from the column object
                RemoveLastErrorCache(c);

                //run evaluation again
                try
                {
                    RunEvaluation(c, out resultString);
                }
                catch (Exception ex)
                {
                    // A failure in one column is logged and turned into the GCB0009 message, so
                    // the remaining columns in the batch are still evaluated.
                    Logger.Error(ex.StackTrace);
                    resultString = string.Format(ResourceString.GetString("GCB0009"), c.DefinitionName);
                }

                columnVsErr.Add(c, resultString);
            }

            // Called once after the whole batch, so all results appear in a single dialog.
            PostEvalSummary(columnVsErr);
        }

        /// <summary>
        /// preEval Check
        /// </summary>
        /// <returns></returns>
        private bool PreEvalCheck(ColumnDefinition column, out string error)
        {
            // The checks run in order and the first failure returns; an empty error means the
            // column may be evaluated.
            error = "";

            //1. Check the column object for web, top flange & bottom flange plate validations
            if (!IsTopPlateValid(column) || !IsBottomPlateValid(column))
            {
                // This message is a fixed literal, unlike the resource-based messages further
                // down.
                error = "Some of the plate elements are not valid";
                return false;
            }

            //2. Check for child plates in web, top flange & bottom flange
            if (!column.PlateIds.Any())
            {
                error = string.Format(ResourceString.GetString("GCB0006"), column.DefinitionName);
                return false;
            }
            if (column.Flange == null)
            {
                error = string.Format(ResourceString.GetString("GCB0007"), column.DefinitionName);
                return false;
            }

            //3. reset eval result property
            column.Result = false;
            // The Result flags of the column, its flange and the opposite flange are cleared
            // before the pending-edit check. A column rejected for unsaved edits therefore still
            // has these flags reset.
            column.Flange.Result = false;
            column.Flange.OppositeFlange.Result = false;

            // Any entry in an UpdatedFieldList blocks evaluation with GCB0008.
            if (column.UpdatedFieldList.Any() || column.Flange.UpdatedFieldList.Any() || column.Flange.OppositeFlange.UpdatedFieldList.Any())
            {
                error = string.Format(ResourceString.GetString("GCB0008"), column.DefinitionName);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Refresh result label
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool RefreshEvalResult(ColumnDefinition column)
        {
            //reset the default result message
            column.EvaluationResult.File = null;
            // The file and ratio are cleared first, so without results they stay null after the
            // notifications below.
            column.EvaluationResult.MaxDemandCapacityRatio = null;
            //take the max D/C ratio
            if (column.ElementIds.Any() && column.ColumnBucklingEvaluationResults.Any())
            {
                // The displayed ratio uses only results that have a flange and non-zero capacity;
                // zero capacity is excluded so the ratio never divides by zero.
                var capacityResults = column.ColumnBucklingEvaluationResults.Where(r=>r.Flange != null).Where(r => !r.Capacity.Value.Equals(0));
                if (capacityResults.Any())
                {
                    var maxCR = capacityResults.MaxBy(result => result.Demand.Value / result.Capacity.Value);
                    // For example, demand 80 over capacity 100 gives 0.8 and demand 120 over
                    // capacity 100 gives 1.2. The maximum, 1.2, is stored with that result's input
                    // file.
                    column.EvaluationResult.MaxDemandCapacityRatio = maxCR.Demand.Value / maxCR.Capacity.Value;
                    column.EvaluationResult.File = maxCR.InputFile;
                }
                else
                {
                    // Results exist but none has a flange and non-zero capacity, so GCB0011 is
                    // shown in a stop dialog and the ratio stays null.
                    m_dialogService.ShowDialog("Column Buckling", string.Format(ResourceString.GetString("GCB0011"), column.DefinitionName), MessageBoxButton.OK, MessageBoxImage.Stop, null);
                }
            }
            column.EvaluationResult.NotifyRatioChanged();
            column.EvaluationResult.NotifyFileChanged();

            // The grid is refreshed for the column's first element id only; FirstOrDefault passes
            // the default value when there are none.
            SetResultsInResultGrid(column.ElementIds.FirstOrDefault());

            //the column passes when the max D/C ratio does not exceed 1
            var validResults = column.ColumnBucklingEvaluationResults.Where(r => !r.Capacity.Value.Equals(0));
            bool isPassed = false;
            if (validResults.Any())
            {
                var maxCR = validResults.MaxBy(result => result.Demand.Value / result.Capacity.Value);
                var maxDCRatio = maxCR.Demand.Value / maxCR.Capacity.Value;
                // A maximum of exactly 1.0 passes; 1.2 from the earlier example fails.
                isPassed = (maxDCRatio <= 1.0);
            }

            column.ColumnBucklingResult = isPassed;
            RaisePropertyChanged("HasEvalResult");
            return isPassed;
        }

        /// <summary>
        /// Summarises evaluation result after triggering Eval
        /// </summary>
        private void PostEvalSummary(Dictionary<ColumnDefinition, string> columnsVsErr)
        {
            // Called for both the early-exit and the completed paths, so editor wrappers are
            // refreshed even when nothing was evaluated.
            RefreshEditorWrappers();

            // successfulColumns holds columns with a non-empty message and is listed under "could
            // not run". failedColumns holds columns with an empty message and is listed as
            // evaluated.
            var successfulColumns = columnsVsErr.Where(kvp => !string.IsNullOrEmpty(kvp.Value)).Select(kvp => kvp.Key).ToList();
            var failedColumns = columnsVsErr.Where(kvp => string.IsNullOrEmpty(kvp.Value)).Select(kvp => kvp.Key).ToList();
            //write reuslt to OS & update UI with proper msg
            foreach (var c in failedColumns)
            {
                // RefreshEvalResult must run before resultFinder below, because it sets the
                // ColumnBucklingResult that the summary text reads.
                RefreshEvalResult(c);
                WriteResultToFile(c);
                if (CurrentNode != null && c == CurrentNode)
                {
                    // Only the column shown as CurrentNode gets its on-screen status refreshed.
                    UpdateEvalStatus();
                }
            }

            Func<ColumnDefinition, string> resultFinder = s => s.ColumnBucklingResult ? "Passed" : "Failed";

            StringBuilder sb = new StringBuilder();
            if (failedColumns.Any())
            {
                sb.Append("Buckling evaluation is done for column(s) as below - ");
                sb.Append(Environment.NewLine);
                // Each line reads "name : Passed" or "name : Failed".
                sb.Append(string.Join(Environment.NewLine, failedColumns.Select(s => $"{s.DefinitionName} : {resultFinder(s)}")));
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);
            }
            if (successfulColumns.Any())
            {
                sb.Append("Buckling evaluation could not run for column(s) as below - ");
                sb.Append(Environment.NewLine);
                sb.Append(string.Join(Environment.NewLine, successfulColumns.Select(s => $"{s.DefinitionName} : {columnsVsErr[s]}")));
            }

            // With an empty dictionary, for instance an empty input list, the dialog is still
            // shown with empty text.
            m_dialogService.ShowDialog("LR CSR FEA", sb.ToString(), MessageBoxButton.OK, MessageBoxImage.Information, null);
        }
    }
}
