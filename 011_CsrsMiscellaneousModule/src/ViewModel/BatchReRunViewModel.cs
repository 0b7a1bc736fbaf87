/*
 * Runs a batch re-run of the calculation modules the user ticked in the first report's task tree,
 * one module at a time, on whatever thread calls it. Checked nodes are collected from the
 * flattened tree and reduced to distinct master task names, and each name selects one branch that
 * posts a progress message, runs that module's calculations and shows any manual messages. A fresh
 * cancellation source is checked before each module starts. The method ends in one of three ways:
 * a warning when nothing is checked, completion handling after the loop, or an error dialog. Only
 * the warning and error paths clear the re-run command.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Helpers;
using Csrs.Common.HelperUtil;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {
        public void BatchRerunSelectedModules()
        {
            // The stopwatch is never reset, so every Elapsed value logged below is the total time
            // since the batch started, not the time a single module took.
            var watch = System.Diagnostics.Stopwatch.StartNew();
            watch.Start();
            // Flatten walks ChildReportTaskNodes recursively, so a checked node at any depth
            // counts, and only nodes whose nullable IsChecked is exactly true are kept.
            List<ReportTaskNodeModel> checkedModulerGrp = Reports.First().ReportTasks.ToList().Flatten(n => n.ChildReportTaskNodes).Where(n => n.IsChecked == true).ToList();
            List<ReportTaskNodeModel> checkedModulerGrpAgain = Reports.First().ReportTasks.ToList().Flatten(n => n.ChildReportTaskNodes).Where(n => n.IsChecked == true).ToList();
            checkedModulerGrp.AddRange(checkedModulerGrpAgain);
            // Distinct keeps the first occurrence of each name, so modules run in the order their
            // first checked node appears in the flattened tree, not in the order of the if-chain
            // below. For example, checked nodes under LoadCases, TankVolume and LoadCases again
            // give two runs: LoadCases, then TankVolume.
            List<string> lstParentNode = checkedModulerGrp.Select(x => x.MasterTaskName).Distinct().ToList();
            // Swaps the re-run command for one whose action does nothing, then raises
            // CanExecuteChanged so bound controls query it again while the batch is running.
            BatchReRunRptClicked = new DelegateCommand(() => { });
            BatchReRunRptClicked.RaiseCanExecuteChanged();
            // A new source is made on every call, so a cancel request only reaches this run if it
            // targets the instance assigned here.
            _cancelTokenSource = new CancellationTokenSource();
            try
            {
                foreach (string TaskName in lstParentNode)
                {
                    // Cancellation is checked only between modules. A module that has already
                    // started runs to the end, and then the loop stops before the next one.
                    if (_cancelTokenSource.IsCancellationRequested)
                    {
                        break;
                    }
                    else if (TaskName == "TankDetection")
                    {
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Tank Detection Calculate Started", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        // Coated-tank calculation runs before the progress message is posted and
                        // before the external call is raised.
                        CoatedTanksTaskCalc();
                        DelegateMethod("Re-Run Inprogress : Tank Detection");
                        RaisePatranCatiaCall();
                        // Blocks this thread until _HoldTillPatranCallExecute is signalled
                        // elsewhere. If the raised call never signals it, the batch stops here and
                        // no cancellation check runs.
                        _HoldTillPatranCallExecute.WaitOne();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Tank Detection Calculate Completed", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        DisplayManualMessages();
                    }
                    else if (TaskName == "TankVolume")
                    {
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Tank Volume COD Calculate Started", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        DelegateMethod("Re-Run Inprogress : Tank Volume");
                        CalculateTankVolume();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Tank Volume COD Calculate Completed", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        DisplayManualMessages();
                    }
                    else if (TaskName == "ElementAttributes")
                    {
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Element Attribute Started ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        DelegateMethod("Re-Run Inprogress : Element Attributes");
                        PrepareAttributes();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Element Attribute Completed ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        DisplayManualMessages();
                    }
                    else if (TaskName == "FrameProperties")
                    {
                        DelegateMethod("Re-Run Inprogress : Frame Properties");
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Frame Properties Calculation started ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        CalculateFrameProperties();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Frame Properties Calculation Completed ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        DisplayManualMessages();
                    }
                    else if (TaskName == "BoundaryConditions")
                    {
                        DelegateMethod("Re-Run Inprogress : Boundary Conditions");
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Boundary Conditions Started", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        // Load-line usage is marked before the axial boundary conditions are read,
                        // and this branch keeps that order.
                        MarkLoadLineUsage();
                        GetAxialBoundaryConditions();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run BoundaryConditions completed", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        DisplayManualMessages();
                    }
                    else if (TaskName == "LocalLoads")
                    {
                        DelegateMethod("Re-Run Inprogress : Local Loads");
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run CalCulate Local Loads Started", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        CalculateLocalLoads();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run CalCulate Local Loads completed  ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        DisplayManualMessages();
                    }
                    else if (TaskName == "LoadCases")
                    {
                        DelegateMethod("Re-Run Inprogress : Load Case");
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run CalCulate LoadCase Started ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        // The load-case input is built first and passed straight into the
                        // calculation. Local load details are then refilled from the result.
                        CalculateLoadCase(PrepareInputForCLCEvaluation());
                        FillLocalLoaddetails();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run CalCulate LoadCase Completed ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        DisplayManualMessages();
                    }
                    else if (TaskName == "HullGirderTargets")
                    {
                        DelegateMethod("Re-Run Inprogress : HullGirder Targets");
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run CalCulate HullGirder Targets Started ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        // Quasar-based hull girder loads are calculated before the hull girder
                        // load-line input is prepared.
                        CalCulateHLC(PrepareInputForHLForaQuasar());
                        PrepareHullGirderLLCalcInput(PrepareHLCInputForHLCFactor());
                        // If the input is still null after the first prepare, prepare runs again
                        // and the input's id is taken from the current hull girder stage. That
                        // assignment assumes the second prepare produced an object.
                        if (HullGirderLLCalcInput == null)
                        {
                            PrepareHullGirderLLCalcInput(PrepareHLCInputForHLCFactor());
                            HullGirderLLCalcInput.HullGirderLLCalulationInputId = GetHullGirderStageId().Id;
                        }

                        // PrepareHLCInputForHLCFactor is called again here rather than reused, so
                        // its result is rebuilt each time.
                        if (PrepareHLCInputForHLCFactor() != null)
                        {
                            ModifiedHLCInput = PrepareHLCInputForHLCFactor().ToList();
                            // For every target whose reduction factor was changed, the Koa value
                            // is put back to its original, and OnFieldValueChanged is called with
                            // false for that item.
                            foreach (var item in HullGirderTargetsCalc)
                            {
                                if (item.HasRedutionFactorChanged)
                                {
                                    item.ReductionFactor.Koa = item.OriginalReductionFactor.Koa;
                                    OnFieldValueChanged(item, false);
                                }
                            }
                        }

                        // Screen dimensions for the targets are refreshed after the factor
                        // restore, so they reflect the restored Koa values.
                        UpdateTargetScreenDimensions();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run CalCulate HullGirder Targets Completed ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        DisplayManualMessages();
                    }
                    else if (TaskName == "HullGirderLoads")
                    {
                        DelegateMethod("Re-Run Inprogress : HullGirder Loads");
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run CalCulate HullGirder Loads Started ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        CalculateHullGirderLoads();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run CalCulate HullGirder Loads Completed ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        DisplayManualMessages();
                    }
                    else if (TaskName == SolutionFolderName)
                    {
                        DelegateMethod("Re-Run Inprogress : Solution");
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Solution started ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        CalculateSolution();
                        // Unlike most branches, manual messages are shown before the completion
                        // log entry here, so that entry's elapsed time includes displaying them.
                        DisplayManualMessages();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Solution Completed", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                    }
                    else if (TaskName == "PanelOpening")
                    {
                        DelegateMethod("Re-Run Inprogress : Panel and Opening");
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Panel Generation started ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        GeneratePanel();
                        DisplayManualMessages();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Panel Generation Completed ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                    }
                    else if (TaskName == "YieldingEvaluation")
                    {
                        DelegateMethod("Re-Run Inprogress : Yielding Evaluation");
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Yielding Evaluation started ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        // The returned value is not awaited, so the completed entry logs the time
                        // when the call returned.
                        CalculateYieldingEvaluationAsync();
                        DisplayManualMessages();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Yielding Evaluation completed ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                    }
                    else if (TaskName == "PanelBuckling")
                    {
                        DelegateMethod("Re-Run Inprogress : Panel Buckling");
                        // These screening and buckling branches log plain start and end messages
                        // without elapsed time.
                        LogAndTrace("Batch Re-run Panel Buckling started ", EnumCategory.Performance, EnumPriority.Low);
                        CalculatePanelBucklingAsync();
                        DisplayManualMessages();
                        LogAndTrace("Batch Re-run Panel Buckling Completed ", EnumCategory.Performance, EnumPriority.Low);
                    }
                    else if (TaskName == "ColumnBuckling")
                    {
                        DelegateMethod("Re-Run Inprogress : Column Buckling");
                        LogAndTrace("Batch Re-run Column Buckling started ", EnumCategory.Performance, EnumPriority.Low);
                        CalculateColumnBucklingAsync();
                        LogAndTrace("Batch Re-run Column Buckling completed ", EnumCategory.Performance, EnumPriority.Low);
                        DisplayManualMessages();
                    }
                    else if (TaskName == "FineMeshScreening")
                    {
                        DelegateMethod("Re-Run Inprogress : FineMesh Screening");
                        LogAndTrace("Batch Re-run Fine Mesh Screening started ", EnumCategory.Performance, EnumPriority.Low);
                        CalculateFineMeshScreeningAsync();
                        DisplayManualMessages();
                        LogAndTrace("Batch Re-run Fine Mesh Screening completed ", EnumCategory.Performance, EnumPriority.Low);
                    }
                    else if (TaskName == "FatigueScreening")
                    {
                        DelegateMethod("Re-Run Inprogress : Fatigue Screening");
                        LogAndTrace("Batch Re-run Fatigue Screening started ", EnumCategory.Performance, EnumPriority.Low);
                        CalculateFatigueScreeningAsync();
                        DisplayManualMessages();
                        LogAndTrace("Batch Re-run Fatigue Screening completed ", EnumCategory.Performance, EnumPriority.Low);
                    }
                    else if (TaskName == "FatigueAssessment")
                    {
                        DelegateMethod("Re-Run Inprogress : Fatigue Assessment");
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Fatigue Assessment started ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        CalculateFatigueAssessmentAsync();
                        DisplayManualMessages();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Fatigue Assessment completed ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                    }
                    else if (TaskName == "RelativeDisplacement")
                    {
                        DelegateMethod("Re-Run Inprogress : Relative Displacement");
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Relative Displacement started ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                        // Progress reports from this calculation go to DelegateMethod. Progress<T>
                        // posts each report to the synchronization context captured when it is
                        // created, or to the thread pool when there is none.
                        CalculateRelativeDisplacement(new Progress<string>(DelegateMethod));
                        DisplayManualMessages();
                        LogAndTrace(string.Format("{0} loading time - {1}", "Batch Re-run Relative Displacement completed ", watch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
                    }
                }
                // An empty selection means the loop never ran. This warning path is the only one
                // that skips completion handling.
                if (lstParentNode.Count == 0)
                {
                    if (ParentWindow != null)
                    {
                        // Dispatcher.Invoke at Send priority runs the dialog synchronously on the
                        // UI thread, so this method waits until the user closes it. No dialog
                        // appears when ParentWindow is null.
                        Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, (Action)(() =>
                        {
                            MessageBox.Show(Application.Current.MainWindow, "Selecte atleast one module to perform Batch Re-Run", "DALDELIO CSR FEA - Re-Run System",
                       MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        }));
                    }
                    // After the warning, the command reference is cleared.
                    BatchReRunRptClicked = null;
                    BatchReRunRptClicked?.RaiseCanExecuteChanged();
                }
                else
                {
                    // This also runs when the loop stopped early on cancellation, so a cancelled
                    // batch is finished the same way as a full one.
                    BusyIndicatorNotification(m_BsyIndicator);
                    ReRunCompleted();
                    // Re-run details are fetched only here, after ReRunCompleted has finished.
                    GetReRunDetails();
                }
            }
            catch (Exception ex)
            {
                // Any exception from any module stops the rest of the batch. The whole exception
                // text, including the stack trace, is logged under the Performance category.
                LogAndTrace(string.Format("{0} - {1}", "Batch Re-run failed", ex), EnumCategory.Performance, EnumPriority.Low);
                if (ParentWindow != null)
                {
                    Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, (Action)(() =>
                    {
                        // The dialog shows only ex.Message, while the full exception text is in
                        // the log.
                        MessageBox.Show(Application.Current.MainWindow, "Batch Re-Run stopped: " + ex.Message, "DALDELIO CSR FEA - Re-Run System",
                   MessageBoxButton.OK, MessageBoxImage.Error);
                    }));
                }
                // ReRunCompleted still runs on failure, but GetReRunDetails does not, and the
                // command reference is then cleared.
                ReRunCompleted();
                BatchReRunRptClicked = null;
                BatchReRunRptClicked?.RaiseCanExecuteChanged();
            }
        }
    }
}
