/*
 * Runs the panel, yielding and module-validation steps of a batch re-run. Each panel request to
 * Patran goes out over the socket, and the thread then blocks on a wait handle until a reply
 * signals it. Panel generation and yielding use rule-engine wrappers configured from the current
 * model type. The panel definition for that type is created if missing, and a parallel-fillet-ends
 * yielding evaluation is ensured on the resolved root. Incoming socket messages are marshalled to
 * the UI thread before they are handled.
 */
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Interfaces;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
// This piece names the model kinds ModelType.
using ModelType = Csrs.Common.CommonEntities.Enumeration.EnumModelType;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {
        /// <summary>
        /// Call first module of patran to get the panel information
        /// </summary>
        private void CallPatranGetPlotPanels()
        {

            // Both minimums stay 0 when no panel definition matches the current model type, so
            // Patran then receives 0 for width and height.
            double minValueWidth = 0, minValueHeight = 0;

            PanelDefinitionItem panelDefinitionItem = PanelDefinitions.FirstOrDefault(a => a.ModelType == LoadCaseControlModel.ModelType);
            if (panelDefinitionItem != null)
            {
                minValueWidth = Convert.ToDouble(panelDefinitionItem.MinimumPanelWidth);
                minValueHeight = Convert.ToDouble(panelDefinitionItem.MinimumPanelHeight);
            }

            // The message is pipe-delimited, with the command name followed by width and height,
            // each ending in '|'; for example, width 600 and height 400 give
            // "csrs_pbuck.construct|600|400|".
            StringBuilder sb = new StringBuilder("csrs_pbuck.construct|");
            // AppendFormat uses the invariant culture, so the decimal separator in the message
            // does not depend on the machine's regional settings.
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}|", minValueWidth);
            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}|", minValueHeight);
            m_SocketServices.SendMessage(sb.ToString());
            // Waiting for response from Patran
            _HoldTillPatranCallExecute.WaitOne();

            // This second request is built and sent only after the first has been answered, so the
            // two Patran calls run strictly in order.
            StringBuilder sb1 = new StringBuilder("csrs_panels.get_plot_panels|");
            sb1.AppendFormat("{0}|", 16);

            m_SocketServices.SendMessage(sb1.ToString());
            // Blocks again until the reply to the plot-panels request signals the wait handle.
            _HoldTillPatranCallExecute.WaitOne();
        }


        /// <summary>
        /// This method will return Frame X location based on frame number
        /// </summary>
        private double GetXLocForFrameNumber(int frameNumber)
        {
            // First throws InvalidOperationException when no frame location has this number, so
            // callers must pass a frame present in FrameLocations.
            return FrameLocations.First(hl => hl.FrameNumber == frameNumber).XLocation;
        }


        /// <summary>
        /// Command method for Panel and Opeing batch re-run 
        /// </summary>
        private void PanelBucklingCommand()
        {
            // Delegates to CalculatePanelOppeningDefination, which logs its own failures.
            CalculatePanelOppeningDefination();
        }



        /// <summary>
        /// Initializes the yielding evaluation used by the batch re-run
        /// </summary>
        private void IniYieldingValues()
        {
            // The root object is resolved from the container by the ROOT key and holds the
            // yielding evaluations shared with other code.
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT);

            // Null-coalescing keeps an existing collection and creates an empty one only when none
            // is set.
            if (root != null)
                root.YieldingEvaluationCollection = root.YieldingEvaluationCollection ?? new ObservableCollection<YieldingEvaluation>();

            if (root.YieldingEvaluationCollection.Count > 0)
            {
                // Reuses the first evaluation whose Fillet equals the parallel-fillet-ends
                // description. Otherwise a default one is built and appended to the root, so later
                // runs find and reuse it.
                if (root.YieldingEvaluationCollection.Any(x => x.Fillet == EnumFillet.Parallel_fillet_ends.GetDescription()))
                    m_YieldingEvalutation = root.YieldingEvaluationCollection.First(x => x.Fillet == EnumFillet.Parallel_fillet_ends.GetDescription());
                else
                {
                    // The default evaluation shows yield utilization factors and starts with one
                    // average set of AverageType 1.
                    m_YieldingEvalutation = new YieldingEvaluation();
                    m_YieldingEvalutation.Fillet = EnumFillet.Parallel_fillet_ends.GetDescription();
                    m_YieldingEvalutation.AverageSets = new ObservableCollection<AverageSet>();
                    m_YieldingEvalutation.YieldSelected = DisplayRange.Yield_Utilization_Factor;

                    AverageSet firstAveragesALL = new AverageSet();
                    firstAveragesALL.AverageType = 1;
                    m_YieldingEvalutation.AverageSets.Add(firstAveragesALL);

                    root.YieldingEvaluationCollection.Add(m_YieldingEvalutation);
                }
            }
            else
            {
                // Same default construction as the branch above, used when the root has no
                // evaluations yet.
                m_YieldingEvalutation = new YieldingEvaluation();
                m_YieldingEvalutation.Fillet = EnumFillet.Parallel_fillet_ends.GetDescription();
                m_YieldingEvalutation.AverageSets = new ObservableCollection<AverageSet>();
                m_YieldingEvalutation.YieldSelected = DisplayRange.Yield_Utilization_Factor;

                AverageSet firstAverages = new AverageSet();
                firstAverages.AverageType = 1;
                m_YieldingEvalutation.AverageSets.Add(firstAverages);

                root.YieldingEvaluationCollection.Add(m_YieldingEvalutation);
            }
        }
        // initialize PanelDefintion
        private void InitializeActivePanelDefinition()
        {
            // Each model type has one panel definition. The first match becomes active; if there
            // is none, a new definition carrying the model type is added to PanelDefinitions, so
            // the next lookup finds it.
            ActivePanelDefinition = PanelDefinitions.FirstOrDefault(item => item.ModelType == LoadCaseControlModel.ModelType);
            if (ActivePanelDefinition == null)
            {
                ActivePanelDefinition = new PanelDefinitionItem();
                ActivePanelDefinition.ModelType = LoadCaseControlModel.ModelType;

                PanelDefinitions.Add(ActivePanelDefinition);
            }
        }

        /// <summary>
        /// This method will execute the Opening and panel Rules from Rule Engine
        /// </summary>
        private void CalculatePanelOppeningDefination()
        {
            try
            {
                // Must run first, because ActivePanelDefinition.PanelTolerance is read on the next
                // call.
                InitializeActivePanelDefinition();

                ManagedPanelAutomation panelAutomation = new ManagedPanelAutomation();
                // A nonzero result from GeneratePanels means generation did not succeed. The
                // automation then shows its own message and the definition is left unchanged. On
                // zero, the definition records that panels exist and which tolerance produced
                // them, and then it is saved.
                if (panelAutomation.GeneratePanels(ActivePanelDefinition.PanelTolerance) != 0)
                {
                    panelAutomation.DisplayMessage();
                }
                else
                {
                    ActivePanelDefinition.IsPanelGenerated = true;
                    ActivePanelDefinition.GeneratedPanelTolerance = ActivePanelDefinition.PanelTolerance;
                    PanelDataHelper.SavePanelDefinitions();
                }
                panelAutomation.Dispose();
            }
            catch (Exception ex)
            {
                // Exceptions are logged with their message and not rethrown, so the caller sees no
                // failure from this step.
                LoggingHelper.WriteLog("Error : Batch Re-run Panel and Openening  Calculation " + ex.Message, EnumCategory.Error, EnumPriority.High);
            }
        }


        /// <summary>
        /// This method will execute the yielding evaluation from Rule Engine
        /// </summary>
        private void CalculateYielding()
        {
            try
            {
                // Ensures m_YieldingEvalutation is set before its average sets are read below.
                IniYieldingValues();

                ManagedYieldEval yieldEvaluation = new ManagedYieldEval();
                // Model and load case data are written before the evaluator is configured. The
                // local loadCaseControlModel from the helper supplies the load cases, while the
                // LoadCaseControlModel property supplies the model type and X range.
                RuleEngineDataHelper.WriteModelData();
                LoadCaseControlModel loadCaseControlModel = RuleEngineDataHelper.GetLoadCaseControlModel();
                RuleEngineDataHelper.WriteLoadCaseData();

                // Local fine-mesh models use the local X bounds and pass no average sets. Other
                // model types use the global bounds and pass the AverageType of each selected set;
                // for example, sets of type 1 and 2 with only type 2 selected pass [2].
                if (LoadCaseControlModel.ModelType == ModelType.LocalFineMesh)
                {
                    yieldEvaluation.setModelXMinXMax(LoadCaseControlModel.LocalModelXMin, LoadCaseControlModel.LocalModelXMax);
                }
                else
                {
                    yieldEvaluation.setModelXMinXMax(LoadCaseControlModel.ModelXMin, LoadCaseControlModel.ModelXMax);
                    yieldEvaluation.setAverageSet(m_YieldingEvalutation.AverageSets.Where(y => y.IsSelected).Select(x => x.AverageType).ToList());
                }

                // Load case IDs are passed only when the helper's model has at least one load
                // case.
                if (loadCaseControlModel.LoadCases.Count > 0)
                {
                    yieldEvaluation.setloadcase(loadCaseControlModel.LoadCases.Select(c => c.LoadCaseID.Value).ToList());
                }

                // Local fine-mesh models compute local yield utilization factors; all other model
                // types run the full evaluation.
                if (LoadCaseControlModel.ModelType == ModelType.LocalFineMesh)
                {
                    yieldEvaluation.CalcLocalYieldUF();
                }
                else
                {
                    yieldEvaluation.Execute();
                }
                yieldEvaluation.Dispose();
            }
            catch (Exception ex)
            {
                LoggingHelper.WriteLog("Error : Batch Re-run Yielding  Calculation " + ex.Message, EnumCategory.Error, EnumPriority.High);
            }
        }


        /// <summary>
        /// This method will validate the tanks and its reference data
        /// </summary>
        /// <returns></returns>
        private bool ValidateTankDetectionData()
        {
            // Tank detection needs groups named exactly "External Shell" and "Water Tight
            // Elements"; if either is missing, the method returns false without showing a message.
            var nodeModels = LoadCaseControlModel.GroupNodeModelCollection;

            //if any of the group is missing
            if (!nodeModels.Any(g => g.GroupName == "External Shell") || !nodeModels.Any(g => g.GroupName == "Water Tight Elements"))
            {
                return false;
            }

            ObservableCollectionExtention<TankDefinition> displayedTanks = GetDisplayedTanks();

            var allTanks = new ObservableCollectionExtention<TankDefinition>();

            allTanks.AddRange(displayedTanks);

            List<TankDefinition> invalidReferencePointTanks = new List<TankDefinition>();

            // A tank counts as invalid as soon as any of its reference grids fails
            // IsValidRefPoints, and the inner loop stops at that first failure.
            foreach (var tank in allTanks)
            {
                bool hasForward = false;
                foreach (var reference in tank.ReferenceGridCollection)
                {
                    if (!IsValidRefPoints(reference))
                    {
                        hasForward = true;
                        break;
                    }
                }
                if (hasForward)
                {
                    invalidReferencePointTanks.Add(tank);
                }
            }

            if (invalidReferencePointTanks.Count > 0)
            {
                int count = 1;

                // The message lists each invalid tank on its own line, prefixed by '-', and
                // STD0001 is logged once per invalid tank.
                StringBuilder errorStringBuilder = new StringBuilder("The following tanks have invalid Reference points:\n\n");

                foreach (var t in invalidReferencePointTanks)
                {
                    ExceptionLoggingHelper.LogMessage("STD0001");

                    errorStringBuilder.AppendFormat("-{0} \n", t.TankName);

                    count += 1;
                }

                errorStringBuilder.AppendFormat("\n Please assign valid Reference points for tanks before proceeding.");

                // The box is shown before returning false, so the user sees every invalid tank in
                // one message.
                m_dialogService.DisplayMessageBox("Reference Point Error", errorStringBuilder.ToString(), MessageBoxButton.OK, MessageBoxImage.Hand, null);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Validate all dependency modules data to execute task
        /// </summary>
        /// <returns></returns>
        private bool ValidateSelectedModules(List<string> list)
        {
            // Starts true, so an empty list validates successfully.
            bool isValidate = true;

            try
            {
                foreach (var item in list)
                {
                    // Only TankDetection runs a check; the other listed names, and any name not
                    // listed, leave isValidate unchanged. The loop stops at the first failed
                    // check.
                    switch (item)
                    {
                        case "TankDetection":
                            isValidate = ValidateTankDetectionData();
                            break;

                        case "PanelBuckling":
                        case "TankVolume":
                        case "LocalLoads":
                        case "ElementAttributes":
                        case "HullGirderTargets":
                        case "FineMeshScreening":
                        case "FrameProperties":
                        case "HullGirderLoads":
                        case "BoundaryConditions":
                        case "YieldingEvaluation":
                        case "LoadCases":
                        case SolutionFolderName:
                        case "ColumnBuckling":
                        case "ReportFatigueScreening":
                        case "ReportFatigueAssessment":
                        case "RelativeDisplacement":
                        case "Reports":
                            break;
                    }

                    if (!isValidate)
                        break;
                }
                return isValidate;
            }
            catch (Exception)
            {
                // Any exception thrown during validation is treated as a failed validation.
                return false;
            }
        }
        #region CASComet
        private void m_socketService_MessageReceived(object sender, Stage2.Common.MessageEventArgs e)
        {
            // Messages are handled only when a WPF Application exists. Dispatcher.Invoke runs
            // HandleMessageFromPatran synchronously on the UI thread, so the socket thread waits
            // until handling finishes.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(HandleMessageFromPatran), e.Message);
            }
        }
        #endregion
    }
}
