/*
 * Builds the pipe-delimited argument strings that the yielding evaluation view sends to the
 * connected socket peer, and handles closing, export, element picking and rotated start-node
 * validation. Each Construct method returns fields that each end in "|", so their outputs can be
 * joined after a command prefix, as ExcelExport does for the FEMAP CSV and Patran scripts. The
 * methods read shared state from m_YieldingEvalutation, the view model's own properties and
 * AppData.Instance. Excel export opens the chosen file first, then hands the actual writing to the
 * busy indicator as a callback.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Common.Interfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using System.Collections.Generic;
using Csrs.DataModelEntities.Model;
using Csrs.Common.CommonEntities.Enumeration;
using System.Text;
using System.Linq;
using Microsoft.Win32;
using System.Windows;
using System;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class YieldingEvaluationViewModel : BaseViewModel
    {
        #region Private Methods

        /// <summary>
        /// Returns the load case count followed by each load case id, for example ids 3 and 7 give
        /// "2|3|7|". An empty list yields an empty string, not "0|", so the receiver sees no count
        /// field at all.
        /// </summary>
        private string ConstructAllLoadCases()
        {
            StringBuilder results = new StringBuilder();
            LoadCaseControlModel vm = AppData.Instance.LoadCaseControl;
            // Both AcceptedAndProposed and AcceptedAndBothProposed request proposed results. Only
            // AcceptedAndBothProposed also requests stage 2 proposed results.
            bool showProposedResult = vm != null && vm.AnalysisType == LDCSAnalysisType.AcceptedAndProposed;
            // A null load case control model or any other analysis type leaves both flags false,
            // so only accepted results are requested.
            bool showStage2ProposedResult = false;
            if (vm != null && vm.AnalysisType == LDCSAnalysisType.AcceptedAndBothProposed)
            {
                showProposedResult = true;
                showStage2ProposedResult = true;
            }

            // The two flags choose which load cases AppData returns. The list is read as non-null
            // here, because Count is used without a check.
            List<LoadCase> loadCaseList = AppData.Instance.GetAllLoadCasesForYieldingEvaluation(showProposedResult, showStage2ProposedResult);

            if (loadCaseList.Count > 0)
            {
                results.AppendFormat(loadCaseList.Count.ToString() + "|");
                foreach (LoadCase item in loadCaseList)
                {
                    results.AppendFormat(item.Id.ToString() + "|");
                }
            }
            return results.ToString();
        }

        /// <summary>
        /// Same count-then-ids layout as ConstructAllLoadCases, but built from the user's
        /// selection. A null evaluation, a null id list or an empty id list all give an empty
        /// string.
        /// </summary>
        private string ConstructSelectedLoadCases()
        {
            StringBuilder results = new StringBuilder();

            if (this.m_YieldingEvalutation != null && this.m_YieldingEvalutation.SelectedLoadCasesIDs != null && this.m_YieldingEvalutation.SelectedLoadCasesIDs.Count > 0)
            {
                results.AppendFormat(this.m_YieldingEvalutation.SelectedLoadCasesIDs.Count.ToString() + "|");

                foreach (int loadCaseId in this.m_YieldingEvalutation.SelectedLoadCasesIDs)
                {
                    results.AppendFormat(loadCaseId.ToString() + "|");
                }
            }

            return results.ToString();
        }

        /// <summary>
        /// Writes the component as its integer enum value. Unlike ConstructSelectedLoadCases, there
        /// is no null check on m_YieldingEvalutation here.
        /// </summary>
        private string ConstructComponent()
        {
            StringBuilder results = new StringBuilder();
            results.AppendFormat(((int)this.m_YieldingEvalutation.Component).ToString() + "|");

            return results.ToString();
        }

        private string ConstructShearCorrection()
        {
            StringBuilder results = new StringBuilder();
            results.AppendFormat((this.m_YieldingEvalutation.ShearCorrection).ToString() + "|");

            return results.ToString();
        }

        /// <summary>
        /// Writes the axis code followed by two axis-specific fields, so the receiver can read a
        /// fixed three-field block. For example, Deformed with BuckledGlobalAxis true and
        /// BifGlobalAxis false gives the Deformed code then "1|0|".
        /// </summary>
        private string ConstructRefCood()
        {
            StringBuilder results = new StringBuilder();

            // GlobalAxis is nullable, since the switch reads .Value, and the explicit int cast
            // throws if it has no value.
            results.AppendFormat(((int)m_YieldingEvalutation.GlobalAxis).ToString() + "|");

            switch ((GlobalAxis)this.m_YieldingEvalutation.GlobalAxis.Value)
            {
                case GlobalAxis.Undeformed:
                    results.Append(ZERO + "|" + ZERO + "|");
                    break;
                case GlobalAxis.Deformed:
                    int firstOption = this.m_YieldingEvalutation.BuckledGlobalAxis ? 1 : 0;
                    int secondOption = this.m_YieldingEvalutation.BifGlobalAxis ? 1 : 0;
                    results.Append(firstOption.ToString() + "|" + secondOption.ToString() + "|");
                    break;
                // The trailing "||" adds an empty second field, keeping the Average block the same
                // width as the other cases.
                case GlobalAxis.Average:
                    results.AppendFormat(((int)m_SelectedGlobalAxisOption).ToString() + "||");
                    break;
                // The start and end nodes are nullable, and a missing one writes an empty field,
                // because Nullable ToString returns an empty string.
                case GlobalAxis.Rotated:
                    results.AppendFormat(this.m_YieldingEvalutation.GlobalAxisStartNode.ToString() + "|");
                    results.AppendFormat(this.m_YieldingEvalutation.GlobalAxisEndNode.ToString() + "|");
                    break;
            }
            return results.ToString();
        }

        /// <summary>
        /// Writes the display range code followed by two range fields. The content of those fields
        /// depends on the range kind.
        /// </summary>
        private string ConstructDisplayRange()
        {
            StringBuilder results = new StringBuilder();
            results.Append(((int)this.DisplayRange).ToString() + "|");
            switch (this.DisplayRange)
            {
                case DisplayRange.FrameRange:
                    // Frame ranges are sent as frame names, not ids. First throws if no frame in
                    // the main assembly has the stored FromFrame or ToFrame id.
                    string startMem = AppData.Instance.MainAssembly.MainAssemblyEntity.Frames.First(x => ((int?)x.Id == this.m_YieldingEvalutation.FromFrame)).Name.ToString();
                    string endMem = AppData.Instance.MainAssembly.MainAssemblyEntity.Frames.First(x => ((int?)x.Id == this.m_YieldingEvalutation.ToFrame)).Name.ToString();
                    results.Append(startMem + "|");
                    results.Append(endMem + "|");
                    break;
                case DisplayRange.UserInput:
                    results.Append(this.m_YieldingEvalutation.FromXCoordinate.ToString() + "|");
                    results.Append(this.m_YieldingEvalutation.ToXCoordinate.ToString() + "|");
                    break;
                case DisplayRange.SelectedMembers:
                    // Selected members carry no bounds, so two ZERO fields keep the field count
                    // the same as the other cases.
                    results.Append(ZERO + "|" + ZERO + "|");
                    break;
            }
            return results.ToString();
        }

        /// <summary>
        /// Writes three 0/1 flags in a fixed order: X view option, worst of panels, worst of load
        /// cases. The first flag is 1 only when ViewOptions is X, so any other view option writes
        /// 0.
        /// </summary>
        private string ConstructViewOptions()
        {
            StringBuilder results = new StringBuilder();
            int firstOption = this.m_YieldingEvalutation.ViewOptions == YieldingViewOptions.X ? 1 : 0;
            int secondOption = this.m_YieldingEvalutation.ShowWorstOfPanels ? 1 : 0;
            int thirdOption = this.m_YieldingEvalutation.ShowWorstOfLoadCases ? 1 : 0;
            results.Append(firstOption.ToString() + "|");
            results.Append(secondOption.ToString() + "|");
            results.Append(thirdOption.ToString() + "|");

            return results.ToString();
        }

        #endregion

        #region Events

        /// <summary>
        /// Hiding the window is paired with asking the peer to clear its selection and leaving
        /// node-selection mode, so no selection state outlives the window.
        /// </summary>
        private void OnClose(object parameter)
        {
            this.ShowYieldingEvaluationWindow = false;
            this.m_SocketServices.Send("csrs_yield_assess.clear_selection|");
            this.IsSelectNode = false;
        }

        private void OnExportToExcel(object parameter)
        {
            this.ExcelExport();
        }

        private void ContinueWithExcelExport()
        {
        }

        private void CancelExcelExport()
        {

        }

        /// <summary>
        /// Branches on ExportOption. Excel runs a file dialog and a background export. FEMAP CSV
        /// and Patran DB only build a script string into FemapCSVScript and update the busy
        /// message, without sending anything here. Any exception is swallowed after hiding the busy
        /// indicator.
        /// </summary>
        private void ExcelExport()
        {
            try
            {
                if (this.YieldingEvaluation.ExportOption == ExportOption.Excel)
                {
                    this.m_bsyIndicator.SetMessage("Export Data in Excel..");
                    var objSaveFile = new SaveFileDialog();
                    objSaveFile.Filter = "Excel files|*.xlsx";
                    objSaveFile.DefaultExt = "xlsx";

                    objSaveFile.InitialDirectory = AppDataModel.ReportDirectory;

                    if (objSaveFile.ShowDialog() == true)
                    {
                        // The stream is opened before the load case range is checked, so
                        // ExportToExcel or ExportToExcelWorstLC can write to excelFileStream.
                        this.excelFileStream = objSaveFile.OpenFile();

                        // A range equal to WORSTLC takes the worst-load-case export. Any other
                        // non-empty range takes the normal export, and a null or empty range shows
                        // message GYE0019 instead.
                        if (!string.IsNullOrEmpty(this.m_YieldingEvalutation.IncludedLoadCaseRange) && !(this.m_YieldingEvalutation.IncludedLoadCaseRange.Equals(WORSTLC)))
                        {
                            this.m_bsyIndicator.ShowBusyIndicator(this.ExportToExcel, this.CancelExcelExport, this.ContinueWithExcelExport, "Export Data in Excel..");
                        }
                        else if (!string.IsNullOrEmpty(this.m_YieldingEvalutation.IncludedLoadCaseRange) && this.m_YieldingEvalutation.IncludedLoadCaseRange.Equals(WORSTLC))
                        {
                            this.m_bsyIndicator.ShowBusyIndicator(this.ExportToExcelWorstLC, this.CancelExcelExport, this.ContinueWithExcelExport, "Export Data in Excel..");
                        }
                        else
                        {
                            m_dialogService.DialogShow(CsrsMessage.GetMessage("GYE0019"), "Yielding Evaluation", MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                        }
                    }
                    else
                    {
                        // A cancelled or dismissed save dialog only hides the busy indicator, and
                        // no file is opened.
                        this.m_bsyIndicator.HideBusyIndicator();
                    }
                }
                else if (this.YieldingEvaluation.ExportOption == ExportOption.FemapCsv)
                {
                    // Field order is all load cases, then selected load cases, then component,
                    // then shear correction. Because an empty load case list adds nothing, the
                    // receiver must cope with missing count fields.
                    StringBuilder resultScript = new StringBuilder("csrs_yield_assess.FEMAP_csv|");
                    resultScript.Append(this.ConstructAllLoadCases());
                    resultScript.Append(this.ConstructSelectedLoadCases());
                    resultScript.Append(this.ConstructComponent());
                    resultScript.Append(this.ConstructShearCorrection());

                    this.FemapCSVScript = resultScript.ToString();
                    this.m_bsyIndicator.SetMessage("Export Data in FEMAP CSV..");
                }
                else if (this.YieldingEvaluation.ExportOption == ExportOption.PatranDb)
                {
                    // The Patran command carries only the shear correction field. It is stored in
                    // the same FemapCSVScript property as the FEMAP script.
                    StringBuilder resultScript = new StringBuilder("csrs_res_patran.patran_db|");
                    resultScript.Append(this.ConstructShearCorrection());
                    this.FemapCSVScript = resultScript.ToString();
                    this.m_bsyIndicator.SetMessage("Export Data in Patran DB..");
                }
            }
            catch (Exception)
            {
                this.m_bsyIndicator.HideBusyIndicator();
            }
        }

        /// <summary>
        /// In node-selection mode this only asks the peer to start element picking. Otherwise it
        /// finishes picking for the first selected average set by sending its slave node and name.
        /// It then marks that set active and reloads the average visual nodes.
        /// </summary>
        private void OnPickElements(object parameter)
        {
            if (this.IsSelectNode)
            {
                m_SocketServices.Send("csrs_yield_assess.select_elements|");
            }
            else
            {
                // Requires at least one selected average set, because First throws on an empty
                // selection.
                AverageSet item = this.SelectedAverageSets.Cast<AverageSet>().First();
                StringBuilder resultScript = new StringBuilder("csrs_yield_assess.done_select_elements|");
                resultScript.Append(((int)item.SlaveNode).ToString() + "|");
                resultScript.Append(item.Name.ToString() + "|");
                this.m_SocketServices.Send(resultScript.ToString());
                item.IsActiveAverageSet = true;
                ReLoadAvarageVisualNode();
            }
        }

        /// <summary>
        /// Validation applies only to the Rotated axis; other axes always return true. The result
        /// is false only when the start node is not on the same segment, which is error CE0001. A
        /// missing start node (G0006) or a start equal to the end (CE0005) records an error but
        /// still returns true.
        /// </summary>
        private bool ValidateStartNode()
        {
            bool isValid = true;
            if ((GlobalAxis)this.m_YieldingEvalutation.GlobalAxis.Value == GlobalAxis.Rotated)
            {
                if (!this.m_YieldingEvalutation.GlobalAxisStartNode.HasValue)
                {
                    this.m_YieldingEvalutation.Error[ParameterName.GlobalAxisStartNode] = CsrsMessage.GetErrorMessage("G0006");
                }
                else
                {
                    // Because start has a value on this branch, equality means both nodes hold the
                    // same value. The average sets tied to that node are removed before the error
                    // is recorded.
                    if (this.m_YieldingEvalutation.GlobalAxisStartNode == this.m_YieldingEvalutation.GlobalAxisEndNode)
                    {
                        if (this.m_YieldingEvalutation.GlobalAxisEndNode.HasValue)
                        {
                            RemoveSelectedAverageSetsForOrientation(this.m_YieldingEvalutation.GlobalAxisEndNode.Value);
                        }

                        this.m_YieldingEvalutation.Error[ParameterName.GlobalAxisStartNode] = string.Format(CsrsMessage.GetErrorMessage("CE0005"), this.m_YieldingEvalutation.GlobalAxisEndNode.ToString());
                    }
                    else
                    {
                        if (this.m_YieldingEvalutation.GlobalAxisStartNode.HasValue
                            && !this.CheckAvgTrainingNodeAreOnSameSegent(this.m_YieldingEvalutation.GlobalAxisStartNode.Value))
                        {
                            this.m_YieldingEvalutation.Error[ParameterName.GlobalAxisStartNode] = CsrsMessage.GetErrorMessage("CE0001");
                            isValid = false;
                        }
                        else if (this.m_YieldingEvalutation.GlobalAxisStartNode.HasValue
                            && this.CheckAvgTrainingNodeAreOnSameSegent(this.m_YieldingEvalutation.GlobalAxisStartNode.Value))
                        {
                            // On the same segment, a valid end-node average set updates the
                            // rotated orientation. Otherwise the start-node error is cleared
                            // without updating.
                            if (ValidateRotatedOrientationsAverageSet(this.m_YieldingEvalutation.GlobalAxisEndNode))
                            {
                                this.UpdateRotatedOrientation();
                            }
                            else
                            {
                                this.m_YieldingEvalutation.Error[ParameterName.GlobalAxisStartNode] = string.Empty;
                            }
                        }
                        else if (this.m_YieldingEvalutation.GlobalAxisEndNode.HasValue)
                        {
                            RemoveSelectedAverageSetsForOrientation(this.m_YieldingEvalutation.GlobalAxisEndNode.Value);
                        }
                    }
                }
            }

            return isValid;
        }

        #endregion

    }
}
