/*
 * Builds the yielding stage's Excel export of worst-load-case results and drives the stage's link
 * to Patran as the user enters and leaves it. The export fetches rows through DataAccess using the
 * filters held in m_YieldingEvalutation, writes two header rows and then one row per element, and
 * saves the workbook into the stream held in excelFileStream. On entry, FE projects first build
 * their yield data, and the Patran panel is constructed only if that succeeds. The stage view is
 * then created lazily and invoked. On exit, the evaluation's status is reset for FE projects and
 * the event handlers are detached before Patran is told to destruct its panel. The smaller helpers
 * work out enable flags from m_YieldingEvalutation and send Patran commands over m_SocketServices.
 */
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common.Enumerations;
using System;
using Microsoft.Practices.Prism.Regions;
using Csrs.Common.CommonEntities;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using System.IO;
using Csrs.Common;
using TORNENO.RuleEngineWrapper.DAC;
using Infragistics.Documents.Excel;
using Infragistics;
using Infragistics.Controls.Grids;
using Microsoft.Practices.ServiceLocation;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using System.Drawing;
using ModelType = Csrs.Common.CommonEntities.ModelType;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// To contain the yielding UI screen property
    /// </summary>
    public partial class YieldingEvaluationViewModel : BaseViewModel
    {
        #region Private members
 
         /// <summary>
         /// Writes the worst-load-case table to the stream already held in excelFileStream, then
         /// closes that stream, so the caller must set the field before each call and cannot reuse
         /// the stream afterwards.
         /// </summary>
         private void ExportToExcelWorstLC()
         {
             Stream excelStream = null;
             excelStream = excelFileStream;
             Workbook book = new Workbook();
             int count;
             // The loop runs exactly once, with count 0, so the workbook always holds a single
             // sheet named "Yielding Output with WC1".
             for (count = 0; count < 1; count++)
             {
                 Worksheet worksheet = book.Worksheets.Add("Yielding Output with WC" + (count + 1).ToString());
                 // Save writes in whatever format is current, so setting it anywhere before the
                 // Save call at the end is enough.
                 book.SetCurrentFormat(WorkbookFormat.Excel2007);
 
                 // Row 0 holds the group headings at every even column from 2, each sitting over a
                 // value column and its LC ID column in row 1. Data therefore starts at row 2.
                 this.SetCellValueHeader(worksheet.Rows[0].Cells[2], "Worst Load case for σvm");
                 this.SetCellValueHeader(worksheet.Rows[0].Cells[4], "Worst Load case for λy-nor");
                 this.SetCellValueHeader(worksheet.Rows[0].Cells[6], "Worst Load case for λy");
                 this.SetCellValueHeader(worksheet.Rows[0].Cells[8], "Worst Load case for σx(Element local)");
                 this.SetCellValueHeader(worksheet.Rows[0].Cells[10], "Worst Load case for σy(Element local)");
                 this.SetCellValueHeader(worksheet.Rows[0].Cells[12], "Worst Load case for τxy(Element local)");
                 this.SetCellValueHeader(worksheet.Rows[0].Cells[14], "Worst Load case for σaxial(Element local)");
 
                 // ElementID and Material Type have no second-row heading because their row 0
                 // cells are merged down through row 1.
                 this.SetCellValueHeader(worksheet.Rows[0].Cells[0], "ElementID");
                 this.SetCellValueHeader(worksheet.Rows[0].Cells[1], "Material Type");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[2], "σvm N/mm2");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[3], "LC ID");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[4], "Normalised Yield Utilisation factor λy-nor");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[5], "LC ID");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[6], "Yield Utilisation factor λy");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[7], "LC ID");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[8], "σx(Element local)\nN/mm2");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[9], "LC ID");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[10], "σy(Element local)\nN/mm2");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[11], "LC ID");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[12], "τxy(Element local)\nN/mm2");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[13], "LC ID");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[14], "σaxial(Element local)\nN/mm2");
                 this.SetCellValueHeader(worksheet.Rows[1].Cells[15], "LC ID");
                 // Only FE projects get a seventeenth column, index 16, and the data loop adds the
                 // matching value under the same condition so headings and values stay aligned.
                 if (CurrentProjectDataProvider.GetCurrentProject().GetModelType() == ModelType.FE)
                 {
                     this.SetCellValueHeader(worksheet.Rows[0].Cells[16], "Fatigue factor Ff");
                 }
                 
                 
                 // merged cells
                 worksheet.MergedCellsRegions.Add(0, 0, 1, 0);//Elm ID
                 // Regions are given as first row, first column, last row, last column. This merge
                 // and the ElementID merge above span rows 0–1 in one column, while the merges
                 // below span two columns in row 0 to cover a value/LC ID pair.
                 worksheet.MergedCellsRegions.Add(0, 1, 1, 1);//Material Type  
                 worksheet.MergedCellsRegions.Add(0, 2, 0, 3);//σvm N/mm2  LC Id
                 worksheet.MergedCellsRegions.Add(0, 4, 0, 5);//Normalized Yield Utilization factor LCID
                 worksheet.MergedCellsRegions.Add(0, 6, 0, 7);//Yield Utilization factor LC ID
                 worksheet.MergedCellsRegions.Add(0, 8, 0, 9);//Worst Load case for σx (Element local)     LC Id
                 worksheet.MergedCellsRegions.Add(0, 10, 0, 11);//Worst Load case for σy (Element local)  LC Id
                 worksheet.MergedCellsRegions.Add(0, 12, 0, 13);//Worst Load case for τxy (Element local)   LC Id
                 worksheet.MergedCellsRegions.Add(0, 14, 0, 15);//Worst Load case for σaxial (Element local)    LC Id
                 if (CurrentProjectDataProvider.GetCurrentProject().GetModelType() == ModelType.FE)
                 {
                     // The FE-only column is merged across both header rows, like ElementID and
                     // Material Type.
                     worksheet.MergedCellsRegions.Add(0, 16, 1, 16);
                 }


                 // set cell values in worksheet
                 int listWorkingCount = 2;
                 WorksheetRow row;
                 // Rows are filled in the order the list is returned, starting at row 2 just under
                 // the headers.
                 foreach (YieldingEvaluationOutputByWorstLC yieldingOutputByWorstLC in GetYieldingOutputByWorstLC())
                 {
                     // The index starts at 0 and every later write pre-increments it, so the
                     // sixteen writes land in cells 0–15 and the FE value lands in cell 16.
                     int CellCount = 0;
                     row = worksheet.Rows[listWorkingCount];
                     SetCellValue(row.Cells[CellCount], yieldingOutputByWorstLC.ElementModelRefNo);//0
                     // Enum.Parse accepts either a member name or a numeric string, and ToString
                     // then gives the member name when one is defined, so the cell shows text
                     // rather than a number.
                     SetCellValue(row.Cells[++CellCount], Enum.Parse(typeof(MaterialType), yieldingOutputByWorstLC.MaterialType.ToString()).ToString());
                     SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.VonMissesStress);
                     SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.LoadCaseForVonMisses);
                     SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.NYSU);
                     SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.LoadCaseForNYSU);

                     SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.YSU);
                     SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.LoadCaseForYSU);
                     // A positive σvm sends the element-local stresses to columns 8–13 and
                     // zero-fills the σaxial pair. A zero or negative σvm zero-fills columns 2–7's
                     // neighbours at 8–13 and puts ElemStressX with its load case in the σaxial
                     // columns 14–15 instead.
                     if (yieldingOutputByWorstLC.VonMissesStress > 0)
                     {
                         SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.ElemStressX);
                         SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.LoadCaseForElemStressX);
                         SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.ElemStressY);
                         SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.LoadCaseForElemStressY);
                         SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.ElemStressXY);
                         SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.LoadCaseForElemStressXY);

                         // With the "#" format applied by SetCellValue, the integer 0 written into
                         // an LC ID cell displays as an empty cell, while 0.0 displays as 0.000.
                         SetCellValue(row.Cells[++CellCount], 0.0);
                         SetCellValue(row.Cells[++CellCount], 0);
                         if (CurrentProjectDataProvider.GetCurrentProject().GetModelType() == ModelType.FE)
                         {
                             float LocFF = 0.0f;
                             // GetYeildFFValue is queried once per element row through a fresh
                             // DataAccess instance, so a large result set means one lookup per
                             // element.
                             LocFF = new DataAccess().GetYeildFFValue(yieldingOutputByWorstLC.ElementModelRefNo);
                             SetCellValue(row.Cells[++CellCount], LocFF);
                         }
                     }
                     else
                     {
                         SetCellValue(row.Cells[++CellCount], 0.0);
                         SetCellValue(row.Cells[++CellCount], 0);
                         SetCellValue(row.Cells[++CellCount], 0.0);
                         SetCellValue(row.Cells[++CellCount], 0);
                         SetCellValue(row.Cells[++CellCount], 0.0);
                         SetCellValue(row.Cells[++CellCount], 0);

                         // For this branch, column 14 takes ElemStressX and column 15 its load
                         // case, e.g. σvm = 0 and ElemStressX = 12.5 give 0.000 in columns 2 and
                         // 8–12 and 12.500 under σaxial.
                         SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.ElemStressX);
                         SetCellValue(row.Cells[++CellCount], yieldingOutputByWorstLC.LoadCaseForElemStressX);
                         if (CurrentProjectDataProvider.GetCurrentProject().GetModelType() == ModelType.FE)
                         {
                             float LocFF = 0.0f;
                             LocFF = new DataAccess().GetYeildFFValue(yieldingOutputByWorstLC.ElementModelRefNo);
                             SetCellValue(row.Cells[++CellCount], LocFF);
                         }
                     }
                     // Moves to the next worksheet row so each element gets exactly one row.
                     listWorkingCount++;
                 }
 
 
                 // Freezes both header rows so the headings stay visible while scrolling.
                 SetColumnFormattingWC(worksheet);
             }
             // Closing here disposes of the caller's stream as well, so nothing else may write to
             // excelFileStream after the export.
             book.Save(excelStream);
             excelStream.Close();
         }
 
         /// <summary>
         /// Gets Yielding Output By Worst Load Case
         /// </summary>
         /// <returns></returns>
         private List<YieldingEvaluationOutputByWorstLC> GetYieldingOutputByWorstLC()
         {
             // The empty list is passed to DataAccess as the last argument and returned
             // afterwards, so whatever the call adds to it is the method's result.
             List<YieldingEvaluationOutputByWorstLC> lstYieldingOutputByWorstLC = new List<YieldingEvaluationOutputByWorstLC>();
             DataAccess objDataAccess = new DataAccess();
             // The Select/ToList pair hands DataAccess a new list of the group ids rather than the
             // evaluation's own collection.
             objDataAccess.GetYieldingResultsByWorstLC(m_YieldingEvalutation.GroupIds.Select(x => x).ToList(), m_YieldingEvalutation.SelectedValue, m_YieldingEvalutation.PercentageFactor, lstYieldingOutputByWorstLC);
             return lstYieldingOutputByWorstLC;
         }

         /// <summary>
         /// Sets the cell header.
         /// </summary>
         /// <param name="cell">Excel sheet cell.</param>
         /// <param name="value">Cell value.</param>
         private void SetCellValueHeader(WorksheetCell cell, object value)
         {
             cell.Value = value;
             cell.CellFormat.WrapText = ExcelDefaultableBoolean.True;
             cell.CellFormat.VerticalAlignment = VerticalCellAlignment.Center;
             cell.CellFormat.Alignment = HorizontalCellAlignment.Center;
             // The fill colour is dark navy; white font and borders keep header text readable on it.
             Color headerFill = System.Drawing.ColorTranslator.FromHtml("#002060");
             cell.CellFormat.Fill = CellFill.CreateSolidFill(headerFill);
             cell.CellFormat.Font.ColorInfo = new WorkbookColorInfo(System.Drawing.Color.White);
             cell.CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
             cell.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.White);
             cell.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.White);
             cell.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.White);
             cell.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.White);

         }

         /// <summary>
         /// Gets the yielding output based on load case
         /// </summary>
         /// <returns>List of Yielding output.</returns>
         private List<YieldingEvaluationOutput> GetYieldingOutputBasedOnLoadCase()
         {
             // Same pattern as the worst-load-case query, but restricted to the one load case the
             // user selected.
             List<YieldingEvaluationOutput> lstYieldingOutput = new List<YieldingEvaluationOutput>();
 
             List<int> loadCaseIds = new List<int>();
             // int.Parse throws on null or non-numeric text, so this must only run while a
             // specific numeric load case is selected and not the worst-load-case choice.
             loadCaseIds.Add(int.Parse(m_YieldingEvalutation.SelectedLoadCaseId));
             DataAccess objDataAccess = new DataAccess();
             objDataAccess.GetYieldingResults(loadCaseIds, m_YieldingEvalutation.SelectedValue, m_YieldingEvalutation.PercentageFactor, lstYieldingOutput);
             return lstYieldingOutput;
         }

         /// <summary>
         /// Sets the cell value.
         /// </summary>
         /// <param name="cell">Excel sheet cell.</param>
         /// <param name="value">Cell value.</param>
         private void SetCellValue(WorksheetCell cell, object value)
         {
             // The value is stored first. Number format and horizontal alignment change only for a
             // non-null value, while wrapping and vertical centring apply to every cell, including
             // null ones.
             cell.Value = value;
             if(value != null)
             {
                // Both float and double go to three decimals, e.g. 235.4 shows as 235.400.
                if(value is double || value is float)
                {
                    cell.CellFormat.FormatString = "0.000";
                    cell.CellFormat.Alignment = HorizontalCellAlignment.Right;
                }
                else if(value is int || value is long)
                {
                    // The "#" format prints whole numbers with no decimals and shows nothing for
                    // zero.
                    cell.CellFormat.FormatString = "#";
                    cell.CellFormat.Alignment = HorizontalCellAlignment.Right;
                }
                else
                {
                   // Strings such as element references and material names, along with any other
                   // non-numeric type, are left-aligned.
                   cell.CellFormat.Alignment = HorizontalCellAlignment.Left; 
                }
             }
             
             cell.CellFormat.WrapText = ExcelDefaultableBoolean.True;
             cell.CellFormat.VerticalAlignment = VerticalCellAlignment.Center;
         }

         /// <summary>
         /// Set column formatting.
         /// </summary>
         /// <param name="worksheet">Excel worksheet.</param>
         private void SetColumnFormatting(Worksheet worksheet)
         {
             // Freezes one row, which suits a sheet with a single header row; the worst-load-case
             // sheet uses the two-row variant below.
             worksheet.DisplayOptions.PanesAreFrozen = true;
             worksheet.DisplayOptions.FrozenPaneSettings.FrozenRows = 1;
             worksheet.DefaultColumnWidth = 5000;
         }

         /// <summary>
         /// Set column formatting.
         /// </summary>
         /// <param name="worksheet">Excel worksheet.</param>
         private void SetColumnFormattingWC(Worksheet worksheet)
         {
             worksheet.DisplayOptions.PanesAreFrozen = true;
             // Two frozen rows match the group-heading row and the sub-heading row written by
             // ExportToExcelWorstLC.
             worksheet.DisplayOptions.FrozenPaneSettings.FrozenRows = 2;
             worksheet.DefaultColumnWidth = 5000;
         }

         #region inherited methods
 
         /// <summary>
         /// Methods to initialize on navigated to stage
         /// </summary>
         /// <param name="navigationContext">The navigation context</param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // FillData runs before anything is sent to Patran, so the evaluation data is loaded
            // first.
            FillData();
 
            bool isYieldingDataResultCreationSuccess = true;
            // Non-FE projects skip yield-data creation and keep the flag true, so they always get
            // the construct command.
            if (CurrentProjectDataProvider.GetCurrentProject().GetModelType() == ModelType.FE)
            {
                FEDataModel currentFEDataModel = CurrentProjectDataProvider.GetCurrentProject();
                // The data path is the user path, then the project's folder path, then a backslash
                // and the project name. A false return suppresses the Patran panel construction
                // below.
                isYieldingDataResultCreationSuccess = new DataAccess().CreateYeildData(GetUserPath() + GetFullyQualifiedFolderPath(currentFEDataModel as FEDataModel) + "\\" + GetProjectName(currentFEDataModel), false);
            }

            // The view action still runs even when yield-data creation failed; only the Patran
            // panel is skipped.
            if (isYieldingDataResultCreationSuccess)
            {
                /*Creating the view structure in patran side*/
                SendPatranCommand("csrs_yield_assess.construct|");
            }
 
            // Passing null lets CallViewAction create the view on first entry before invoking it.
            CallViewAction(null);
 
            base.OnNavigatedTo(navigationContext);
        }
 
 
        /// <summary>
        /// Called when exiting the stage
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Status is cleared before anything is torn down.
            this.IsStatusClear();
 
            // For FE projects, leaving the stage marks the evaluation NotApplicable with result
            // No. Other model types keep their statuses.
            if (CurrentProjectDataProvider.GetCurrentProject().GetModelType() == ModelType.FE)
            {
                if (null != m_YieldingEvalutation)
                {
                    m_YieldingEvalutation.SetApplicabilityStatus(EnumApplicability.NotApplicable);
                    m_YieldingEvalutation.SetResultStatus(EnumYesNo.No);
                }
            }
 
            // Handlers are detached before the destruct command is sent, so no reply or property
            // change after leaving reaches this view model.
            m_YieldingEvalutation.PropertyChanged -= m_YieldingEvalutation_PropertyChanged;
            m_SocketServices.MessageReceived -= m_SocketServices_MessageReceived;
            m_SocketServices.ErrorDetected -= m_SocketServices_ErrorDetected;
 
            /* invoking the patran command to destruct the panel */
            SendPatranCommand("csrs_yield_assess.destruct|");
 
            base.OnNavigatedFrom(navigationContext);
        }
 
        /// <summary>
        /// set the enabled status of reference coordinates group
        /// </summary>
        /// <returns></returns>
        private bool IsRefCoordEnable()
        {
            // Enabled only when an evaluation exists, a load case other than WORSTLC is selected,
            // and the grade is 3, 5, 6 or 7.
            bool isEnable = true;
            if (null != m_YieldingEvalutation)
            {
                if (!string.IsNullOrEmpty(m_YieldingEvalutation.SelectedLoadCaseId) && !m_YieldingEvalutation.SelectedLoadCaseId.Equals(WORSTLC))
                {
                    // For example, load case "12" with grade 5 gives true, grade 4 gives false,
                    // and WORSTLC gives false whatever the grade.
                    isEnable = m_YieldingEvalutation.SelectedGrade == 5 || m_YieldingEvalutation.SelectedGrade == 6 || m_YieldingEvalutation.SelectedGrade == 3 || m_YieldingEvalutation.SelectedGrade == 7;
                    isEnable = isEnable && !string.IsNullOrEmpty(m_YieldingEvalutation.SelectedLoadCaseId);
                }
                else
                {
                    isEnable = false;
                }
 
            }
            else
            {
                isEnable = false;
            }
            return isEnable;
        }
 
        /// <summary>
        /// set the reference coordinates status
        /// </summary>
        private void SetStautsRefCoOrds()
        {
            // The state is recomputed first. Only when it reports no change is the result marked
            // Incomplete and the displayed status refreshed from that result.
            IsStateChanged = IsStateChangedFunc();
 
            if (!(IsStateChanged))
            {
                m_YieldingEvalutation.SetResultStatus(EnumYesNo.Incomplete);
                SetStatus(GetStatus(m_YieldingEvalutation.ResultStatus));
            }
        }
 
        /// <summary>
        /// set the enable status for material property parameters
        /// </summary>
        private void IsShearStressEnable()
        {
            // A null evaluation counts as no shear stress applied, so the flag is then false.
            if (null != m_YieldingEvalutation && m_YieldingEvalutation.IsShearStressApplied)
            {
                IsShearStresEnable = true;
                return;
            }
            IsShearStresEnable = false;
        }
 
        /// <summary>
        /// Method to invoke Patran command
        /// </summary>
        /// <param name="strCommand">The Command</param>
        private void SendPatranCommand(string strCommand)
        {
            // A null or empty command is dropped without reaching the socket. Every command in
            // this class has the form "csrs_yield_assess.<action>|".
            if (!string.IsNullOrEmpty(strCommand))
            {
                m_SocketServices.SendMessage(strCommand);
            }
        }
 
        /// <summary>
        /// Set the selction mode in patran
        /// </summary>
        /// <param name="enumSelectionMode">The selection mode</param>
        private void SetSelectionModeInPatran(PatranSelectionMode enumSelectionMode)
        {

            // Element, XYZLocation and Node each map to one Patran picking command. Any other mode
            // sends nothing and leaves Patran's picking unchanged.
            switch (enumSelectionMode)
            {
                case PatranSelectionMode.Element:
                    SendPatranCommand("csrs_yield_assess.elem_picking|");
                    break;
                case PatranSelectionMode.XYZLocation:
                    SendPatranCommand("csrs_yield_assess.select_xloc|");
                    break;
                case PatranSelectionMode.Node:
                    SendPatranCommand("csrs_yield_assess.select_node|");
                    break;
                default:
                    break;
            }
        }
 
 
 
        /// <summary>
        /// To call the relevant view
        /// </summary>
        /// <param name="args">The arguments</param>
        private void CallViewAction(object args)
        {
            // The view is resolved lazily and cached in m_curentView, so it is looked up once and
            // reused on later calls.
            if (null == m_curentView)
            {
                CreateViewInstance();
            }
 
            m_curentView.Action(args);
        }
 
        /// <summary>
        /// Creates the instance of the views used in MODEL and register the same in viewFacade
        /// </summary>
        private void CreateViewInstance()
        {
            // The view type comes from the mapping registered for "ModelGridRegion", and the
            // facade returns it typed as IYieldingPage for the Action calls.
            m_curentView = ViewFacade.Facade.GetView<Csrs.Stage2.Common.ViewInterfaces.IYieldingPage>(RegionMapping.GetViewType("ModelGridRegion"));
 
        }
        #endregion inherited methods

        #endregion Private methods
    }
}
