/*
 * Runs fine mesh screening for strength substructures and publishes the outcome to this view
 * model. EnableDiableEvaluateCalcCriteria decides whether the selected substructure
 * (FineMeshScreeningData) has the inputs its shape type needs. TriggerScreening clears old results
 * and runs PerformScreeningCheck for every substructure in parallel behind an indeterminate
 * progress bar. Its callback then calls PostScreeningEvalResults, which reads utilisation and
 * worst load case through GetResults, and ShowEvalResultMessage, and finally refreshes the display
 * fields. GetResults refills the shared SelectedLoadCasesSrOut collection on every call, so after
 * a batch it holds the rows of the last substructure read.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.DAC;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.DataModelEntities.Model;
using System.Text;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using System.Threading.Tasks;

using ResourceUtil = Csrs.Common.StringResourceHelper;
using ShellPlateAppModel = Csrs.StrengthAssessmentModule.ViewModel.StrengthAssessmentProject;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class FineMeshScreeningViewModel : BaseViewModel, IFineMeshGroupTreeInteractions
    {
        /// <summary>
        /// Returns true only when the selected substructure has every input its LocalDirType
        /// requires; any type not matched below leaves the result false.
        /// </summary>
        private bool EnableDiableEvaluateCalcCriteria()
        {
            bool enableAndDisable = false;

            // With nothing selected the evaluate action stays disabled.
            if (this.FineMeshScreeningData == null) return enableAndDisable;

            StrengthFMSubStructure subStr = this.FineMeshScreeningData;

            if (subStr.Geometry.LocalDirType == ScreeningStructureType.Quad)
            {
                // Width is required only when the opening is defined by width and height, while
                // HeightOfOpening is checked for every opening definition type.
                if (subStr.AssumedPlateProperties.OpeningDefType != OpeningDefType.WidthHeight || subStr.AssumedPlateProperties.WidthOfOpening.HasValue)
                {
                    if (subStr.AssumedPlateProperties.ThicknessOfPlate.HasValue)
                    {
                        if (subStr.AssumedPlateProperties.Material.HasValue)
                        {
                            if (subStr.AssumedPlateProperties.StiffenerDepth.HasValue)
                            {
                                if (subStr.AssumedPlateProperties.InsertPlate.HasValue)
                                {
                                    if (subStr.AssumedPlateProperties.HeightOfOpening.HasValue)
                                    {
                                        if (subStr.AssumedPlateProperties.MtrlYieldStress.HasValue)
                                        {
                                            // A fully filled Quad still needs at least one fine
                                            // mesh element before evaluation is allowed.
                                            enableAndDisable = subStr.FineMeshElements.Count() > 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (subStr.Geometry.LocalDirType == ScreeningStructureType.Triangle)
            {
                // Triangle and circular plate types are checked against their own sub-objects and
                // need no fine mesh elements here.
                if (subStr.FmSubStrTriangle.PlateOfFirstTriangle != null && subStr.FmSubStrTriangle.PlateOfSecondTriangle != null &&
                    subStr.FmSubStrTriangle.Material != null && subStr.FmSubStrTriangle.StiffenerDepth != null && subStr.FmSubStrTriangle.OpeningDepth != null)
                {
                    enableAndDisable = subStr.AssumedPlateProperties.MtrlYieldStress != null;
                }
            }
            else if (subStr.Geometry.LocalDirType == ScreeningStructureType.CircPlate)
            {
                if (subStr.FmSubStrCircPlate.Thickness != null && subStr.FmSubStrCircPlate.Diameter != null)
                {
                    enableAndDisable = subStr.AssumedPlateProperties.MtrlYieldStress != null;
                }
            }
            else if (subStr.Geometry.LocalDirType == ScreeningStructureType.RndCut)
            {
                // Round cut-outs and irregular shapes need elements and a yield stress, and round
                // cut-outs also need an eccentricity.
                enableAndDisable = subStr.FmSubStrRndCutOut.Eccentricity != null && subStr.FineMeshElements.Count() > 0 && subStr.AssumedPlateProperties.MtrlYieldStress != null;
            }
            else if (subStr.Geometry.LocalDirType == ScreeningStructureType.Irreg)
            {
                enableAndDisable = subStr.FineMeshElements.Count() > 0 && subStr.AssumedPlateProperties.MtrlYieldStress != null;
            }
            return enableAndDisable;
        }

        /// <summary>
        /// Batch path: results are cleared on the calling thread before the whole set is handed to
        /// RunScreening_Batchrerun. A null or empty set does nothing and shows no message.
        /// </summary>
        private void TriggerScreening_Batchrerun(IEnumerable<StrengthFMSubStructure> subStrs, GroupNodeModel node = null)
        {
            if (subStrs != null && subStrs.Count() > 0)
            {
                foreach (var subStr in subStrs)
                {
                    //Clear existing output
                    ClearResults(subStr);
                }

                RunScreening_Batchrerun(subStrs);
            }
        }
        /// <summary>
        /// Interactive path: a null or empty set produces a warning and runs nothing. Otherwise the
        /// work and the follow-up are passed to the progress bar.
        /// </summary>
        private void TriggerScreening(IEnumerable<StrengthFMSubStructure> subStrs, GroupNodeModel node = null)
        {
            if (subStrs != null && subStrs.Count() > 0)
            {
                // Screen is the work handed to the progress bar: it clears each substructure, then
                // runs the engine on all of them.
                Action Screen = () =>
                {
                    //Clear existing output
                    foreach (var subStr in subStrs)
                    {
                        ClearResults(subStr);
                    }

                    // PerformScreeningCheck runs concurrently across substructures, so each call
                    // must write only to its own subStr.
                    Parallel.ForEach(subStrs, subStr =>
                    {
                        subStr.SrResult =  PerformScreeningCheck(subStr);
                    });
                };

                // Post-processing must come before ShowEvalResultMessage, because the message
                // reads the SrUL values that PostScreeningEvalResults assigns.
                Action Screening_Callback = () =>
                {
                    bool hasErrors = false;
                    try
                    {
                        PostScreeningEvalResults(subStrs);
                        ShowEvalResultMessage(subStrs);
                    }
                    catch (Exception e)
                    {
                        hasErrors = true;
                        this.m_dialogService.ShowMessage(e.Message, "FM Screening", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    finally
                    {
                        //Added hasErrors so it won't re-enter this block of code for the same error.
                        if (!hasErrors)
                        {
                        // Skipped after an error, so a failure while posting results shows only
                        // the error dialog.
                        RefreshResults(this.FineMeshScreeningData);
                        }
                    }
                };


                // The progress text names only the first substructure, even when several are
                // screened.
                CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").SetIndeterminateProgress(Screen, null, Screening_Callback, GetProgressMessage(subStrs.First()));
            }
            else if( node!=null && !string.IsNullOrEmpty(node.Name))
            {
                // When the call came from a tree node, the warning names that node; otherwise a
                // generic warning is shown.
                ShowMessage(this.m_dialogService, ResourceUtil.GetString("ST2FM0008"), string.Format(ResourceUtil.GetString("ST2FM0009"), node.Name));
            }
            else
            {
                ShowMessage(this.m_dialogService, ResourceUtil.GetString("ST2FM0008"), ResourceUtil.GetString("ST2FM0007"));
            }
        }
        /// <summary>
        /// Get progress bar message
        /// </summary>
        /// <param name="subStr"></param>
        /// <returns></returns>
        private string GetProgressMessage(StrengthFMSubStructure subStr)
        {
            // Builds the progress text from the substructure's Geometry.SubStructure value.
            return "Running Fine Mesh Screening for " + subStr.Geometry.SubStructure;
        }
        /// <summary>
        /// Set progrss message
        /// </summary>
        /// <param name="subStr"></param>
        private void SetScreeningProgressMessage(StrengthFMSubStructure subStr)
        {
            string progressMessage = GetProgressMessage(subStr);
            // Updates the text of the progress bar that is already showing.
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").SetProgressMessage(progressMessage);
        }
        /// <summary>
        /// Stop Progress
        /// </summary>
        private void StopProgress()
        {
            // Closes the progress bar through CloseProgressForPatran.
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").CloseProgressForPatran();
        }

        /// <summary>
        /// Returns 0 on success, -50000 when input validation fails, the engine's nonzero code on
        /// engine failure, or -100 if an exception escapes. SrErrMsg and SrValidated record the
        /// outcome for ShowEvalResultMessage.
        /// </summary>
        private int PerformScreeningCheck(StrengthFMSubStructure subStr)
        {
            int result = 0;
            try
            {
                // Reset first, so any early return leaves the substructure marked as not
                // validated.
                subStr.SrValidated = false;

                //Fine Mesh Screening - Validate User Input
                if (subStr.ValidateInput(false) != null || subStr.FineMeshElements.Any(e => e.FmSegments.Count <= 0))
                {
                    subStr.SrErrMsg = "Insufficient or invalid user input.";
                    result = -50000;
                    return result;
                }
                //Fine Mesh Screening - Further validate user input
                if (!ValidateElements(subStr))
                {
                    subStr.SrErrMsg = "No elements are defined ";
                    result = -50000;
                    return result;
                }
                if (!ValidateCoPlaner(subStr))
                {
                    subStr.SrErrMsg = "Elements are not coplaner or not in the plane of Local X Direction";
                    result = -50000;
                    return result;
                }

                // The engine takes a collection, so a one-item collection is built for this
                // substructure. It is screened against the main load cases of the current model.
                var fmsc = new ManagedFineMeshScreen();
                ObservableCollection<StrengthFMSubStructure> strFMList = new ObservableCollection<StrengthFMSubStructure>();
                strFMList.Add(subStr);
                fmsc.FineMeshScreenData(strFMList);
                ObservableCollectionExtention<LoadCase> LoadCases = ShellPlateAppModel.Instance.CurrentModel.MainLoadCases;
                fmsc.SetLoadCases(LoadCases);
                result = fmsc.Execute();

                if (result != 0)
                {
                    // Falls back to a generic message when the engine reports a failure code but
                    // gives no text.
                    subStr.SrErrMsg = !string.IsNullOrEmpty(fmsc.errMsg()) ? fmsc.errMsg() : "internal program exception.";
                }
                else
                {
                    subStr.SrErrMsg = string.Empty;
                }
                fmsc.Dispose();

                try
                {
                    // A substructure counts as validated only when the engine returned exactly 0.
                    subStr.SrValidated = result == 0;
                }
                catch { }
            }
            catch (Exception)
            {
                // An exception here leaves SrErrMsg unchanged, and ShowEvalResultMessage then
                // reports a generic message if it is empty.
                result = -100;
            }
            return result;
        }
        /// <summary>
        /// Post Processing the screening eval results for batch rerun
        /// This method will be execute in async mode.
        /// </summary>
        /// <param name="subStrs"></param>
        private void PostScreeningEvalResults_Batchrerun(IEnumerable<StrengthFMSubStructure> subStrs)
        {
            // Unlike PostScreeningEvalResults, this skips substructures whose screening left an
            // error message. It also does not clear the resource cache or raise the completion
            // event.
            foreach (var subStr in subStrs)
            {
                if (string.IsNullOrEmpty(subStr.SrErrMsg))
                {
                    Tuple<double, int> results = GetResults(subStr);
                    // Utilisation is stored rounded to three decimals, for example 0.98765 becomes
                    // 0.988.
                    subStr.SrUL = Math.Round(results.Item1,3);
                    subStr.SrWorstLDCS= results.Item2;
                    UpdateStructureStatus(subStr);
                    // The display is refreshed only when the processed substructure is the one
                    // currently selected.
                    if (this.FineMeshScreeningData == subStr)
                    {
                        RefreshResults(this.FineMeshScreeningData);
                    }
                }
            }
        }
        /// <summary>
        /// Post Processing the screening eval results
        /// This method will be execute in async mode.
        /// </summary>
        /// <param name="subStrs"></param>
        private void PostScreeningEvalResults(IEnumerable<StrengthFMSubStructure> subStrs)
        {
            // The cache is cleared before reading results, and the completion event fires only
            // after every substructure has been updated.
            this.ClearManagedResourceCacheEvent();
            foreach (var subStr in subStrs)
            {
                Tuple<double, int> results = GetResults(subStr);
                subStr.SrUL = Math.Round(results.Item1, 3);
                subStr.SrWorstLDCS = results.Item2;
                UpdateStructureStatus(subStr);
                if (this.FineMeshScreeningData == subStr)
                {
                    RefreshResults(this.FineMeshScreeningData);
                }
            }
            this.FmScreeningCompleteEvent(subStrs);
        }
        private void ShowEvalResultMessage(IEnumerable<StrengthFMSubStructure> subStrs)
        {
            // Both queries are deferred, so they are evaluated against SrValidated when the
            // message is built.
            var successfulOperations = subStrs.Where(s => s.SrValidated);
            var unSuccessfulOperations = subStrs.Where(s => !s.SrValidated);
            Func<StrengthFMSubStructure, string> resultFinder = (StrengthFMSubStructure s) =>
            {
                // Compares the stored utilisation with 1. For example, 0.95 gives Passed, and 1.0
                // or more gives Failed. SrUL must already be set, which PostScreeningEvalResults
                // does for each substructure.
                return s.SrUL.Value < 1 ? "Passed" : "Failed";
            };
            Func<StrengthFMSubStructure, string> errFinder = (StrengthFMSubStructure s) =>
            {
                // Substructures that failed without any message text are reported as an internal
                // program exception.
                return string.IsNullOrEmpty(s.SrErrMsg) ? "internal program exception" : s.SrErrMsg;
            };
            StringBuilder messageToDisplay = new StringBuilder();

            if (successfulOperations.Any())
            {
                messageToDisplay.Append("Fine Mesh Screening executed for below structure(s) - ");
                messageToDisplay.Append(Environment.NewLine);
                // Each line has the form "name - Passed" or "name - Failed".
                messageToDisplay.Append(string.Join(Environment.NewLine, successfulOperations.Select((s) => { return s.SubstructureName + " - " + resultFinder(s); })));
                messageToDisplay.Append(Environment.NewLine);
            }

            if (unSuccessfulOperations.Any())
            {
                messageToDisplay.Append("Fine Mesh Screening could not execute for below structures - ");
                messageToDisplay.Append(Environment.NewLine);
                messageToDisplay.Append(string.Join(Environment.NewLine, unSuccessfulOperations.Select((s) => { return s.SubstructureName + " - " + errFinder(s); })));
            }

            // One information dialog lists both the successful and the unsuccessful groups.
            m_dialogService.ShowMessage("FM Screening", messageToDisplay.ToString(), MessageBoxButton.OK, MessageBoxImage.Information);
        }
        /// <summary>
        /// Only Quad, round cut-out and irregular types must have fine mesh elements. Every other
        /// type passes this check.
        /// </summary>
        private bool ValidateElements(StrengthFMSubStructure subStr)
        {
            bool valid = true;
            switch (subStr.Geometry.LocalDirType)
            {
                case ScreeningStructureType.Quad:
                case ScreeningStructureType.RndCut:
                case ScreeningStructureType.Irreg:
 
                    if (!(subStr.FineMeshElements.Any()))
                    {
                        valid = false;
                    }
                    break;
                default:
                    break;
            }
            return valid;
        }
        /// <summary>
        /// Runs only for Quad structures, where the element nodes must share one plane and that
        /// plane must match the local X direction. Every other type passes.
        /// </summary>
        private bool ValidateCoPlaner(StrengthFMSubStructure subStr)
        {
            if (subStr.Geometry.LocalDirType.Equals(ScreeningStructureType.Quad))
            {
                //given that it is not a triangle
                List<int> NodeIds = subStr.FineMeshElements.Select(elm => elm.NodeId).ToList();

               DataAccessHelper dataHelper = new TORNENO.RuleEngineWrapper.DAC.DataAccessHelper();

                if (!dataHelper.isSamePlane(NodeIds)) return false;

                int direction = 0;

                // Maps the local X direction to the code isInPlane expects: X=1, Y=2, Z=3. Any
                // other value passes 0.
                switch (subStr.Geometry.LocalXdirType)
                {
                    case LocalDirType.Xdir: direction = 1; break;
                    case LocalDirType.Ydir: direction = 2; break;
                    case LocalDirType.Zdir: direction = 3; break;
                    default: break;
                }
                if (!dataHelper.isInPlane(direction, NodeIds)) return false;
            } 

            return true;
        }
        /// <summary>
        /// Status is recomputed after clearing so it matches the emptied results.
        /// </summary>
        private void ClearResults(StrengthFMSubStructure subStr)
        {
            subStr.ClearResults();
            UpdateStructureStatus(subStr);
        }
        /// <summary>
        /// Resets every result field shown in the view to empty, with SrAcceptable set to false.
        /// </summary>
        private void ClearResultsDisplay()
        {
            this.SrAcceptable = false;
            this.SrUL = null;
            this.SrQL = null;
            this.SrZmin = null;
            this.SrZmax = null;
            this.SrSelectedLDCS = null;
        }
        private void RefreshResults(StrengthFMSubStructure subStr)
        {
            // The display is always blanked first, so a null or unvalidated substructure ends with
            // empty result fields.
            ClearResultsDisplay();

            //Refresh selected structures results
            if (subStr != null && subStr.SrValidated)
            {
                //Refresh the FM screening results
                Tuple<double, int> results = GetResults(subStr);
                // The value is taken unrounded here, whereas PostScreeningEvalResults rounds the
                // stored SrUL to three decimals.
                this.SrUL = results.Item1;
                this.SrZmax = results.Item2;

                // Load Cases
                if (string.IsNullOrEmpty(this.SrSelectedLDCS))
                {
                    // Defaults the selected load case to the first list entry, so m_LoadCaseList
                    // must not be empty when this runs.
                    this.SrSelectedLDCS=m_LoadCaseList[0];
                }
                // Raised only when a validated result was loaded, not after the plain clear.
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// Returns the maximum value and the id of the worst load case for the substructure. It
        /// also replaces the contents of SelectedLoadCasesSrOut with that substructure's
        /// per-load-case rows.
        /// </summary>
        private Tuple<double, int> GetResults(StrengthFMSubStructure subStr)
        {
            int worstLdcsId = 0;
            double maxNU = 0;

            TORNENO.RuleEngineWrapper.DAC.DataAccess dataAccess = new TORNENO.RuleEngineWrapper.DAC.DataAccess();

            SelectedLoadCasesSrOut.Clear();
            List<StrFMStructureOutput> strFMOutputList = new List<StrFMStructureOutput>();
            //Convert Load Case names to ints
            List<int> loadCaseIdList = new List<int>();
            // Every entry except WORSTLC must be numeric, because Convert.ToInt32 throws
            // otherwise. For example, "1", "2" and WORSTLC become [1, 2].
            foreach (string lc in SrLoadCases)
            {
                if (!lc.Equals(WORSTLC))
                {
                    loadCaseIdList.Add(Convert.ToInt32(lc));
                }
            }

            dataAccess.GetFMSResults(subStr.Geometry.StructureId, loadCaseIdList, strFMOutputList);
            foreach (var strFMOut in strFMOutputList)
            {
                SelectedLoadCasesSrOut.Add(strFMOut);
            }
            // Both values start at 0, so they stay 0 unless GetFMSWorstLDCSResults writes to them
            // through the ref parameters.
            dataAccess.GetFMSWorstLDCSResults(subStr.Geometry.StructureId, loadCaseIdList, ref worstLdcsId, ref maxNU);

            return Tuple.Create(maxNU, worstLdcsId);
        }
    }
}
