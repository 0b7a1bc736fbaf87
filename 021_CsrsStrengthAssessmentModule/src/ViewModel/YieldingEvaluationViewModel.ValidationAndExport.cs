/*
 * Validation and Excel export for the yielding evaluation screen, working on the shared
 * m_YieldingEvalutation entity and the view's model control. ValidateEndX checks the section-range
 * end X against start X, the model rectangle bounds and the frame list held by the view's model
 * control. ValidateAll runs the field validators in a fixed order after setting the validation
 * type, and ClearErrors removes keyed errors chosen by the current display range and worst loading
 * condition. ExportToExcel writes a header row and one row per entry of YieldingDisplayOutput to a
 * workbook, then saves it into excelFileStream and closes that stream.
 */
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;
using Csrs.Common.Validation;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Infragistics.Documents.Excel;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DrawingColor = System.Drawing.Color;
using Csrs.StrengthAssessmentModule.Views;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class YieldingEvaluationViewModel : BaseViewModel         
    {
        #region Validation
        /// <summary>
        /// Only applies when DisplayRange is SectionRange; other ranges return true untouched. The
        /// branches are exclusive and checked in order, and the result is false only when EndX
        /// falls outside the model bounds.
        /// </summary>
        private bool ValidateEndX()
        {
            bool ret = true;
            if (m_YieldingEvalutation.DisplayRange == DisplayRange.SectionRange)
            {
                //if value is empty, show error
                if (m_YieldingEvalutation.EndX == null)
                {
                    // A missing EndX records the required-field error but still leaves the result
                    // true.
                    m_YieldingEvalutation.AddErrors(m_YieldingEvalutation.GetPropertyName(m_YieldingEvalutation.Unwrap().EndX), GetLocalizedResourceValue("G0006"));
                }
                else if (m_YieldingEvalutation.EndX != null && m_YieldingEvalutation.StartX != null
                    && m_YieldingEvalutation.StartX >= m_YieldingEvalutation.EndX)
                {
                    // Every existing error on the entity is cleared first, so this start/end
                    // message is the only one shown; with StartX 5 and EndX 5 the message gets "5"
                    // appended.
                    m_YieldingEvalutation.ClearErrors();
                    m_YieldingEvalutation.AddErrors(m_YieldingEvalutation.GetPropertyName(m_YieldingEvalutation.Unwrap().EndX), GetLocalizedResourceValue("ST2EA0001") + m_YieldingEvalutation.StartX);
                }
                else if (m_YieldingEvalutation.EndX != null && IsValidXLocation((double)m_YieldingEvalutation.EndX) == false)
                {
                    // Bounds are inclusive of the model rectangle edges, per IsValidXLocation.
                    m_YieldingEvalutation.AddErrors(m_YieldingEvalutation.GetPropertyName(m_YieldingEvalutation.Unwrap().EndX), GetLocalizedResourceValue("CE0001"));
                    ret = false;
                }
                else if (m_YieldingEvalutation.EndX != null && IsValidFrameNumber((int)m_YieldingEvalutation.EndX))
                {
                    // The cast to int truncates, so an EndX of 12.7 is looked up as frame 12.
                    if (m_YieldingEvalutation.StartX != null)
                    {
                        // Frame rules need both ends, so they run only once StartX is present.
                        ValidateFrames();
                    }
                    else
                    {
                        // An empty message flags EndX as in error without showing text while
                        // StartX is still missing.
                        m_YieldingEvalutation.AddErrors(m_YieldingEvalutation.GetPropertyName(m_YieldingEvalutation.Unwrap().EndX), string.Empty);
                    }
                }
                else if (m_YieldingEvalutation.StartX != null && m_YieldingEvalutation.StartX < m_YieldingEvalutation.EndX)
                {
                    // Reached only when EndX is inside the bounds but matches no frame number and
                    // is above StartX; all errors are then cleared.
                    m_YieldingEvalutation.ClearErrors();
                }
            }
            return ret;
        }
        /// <summary>
        /// The validators below each record their own errors on the entity; isValid is never
        /// changed, so the method returns true.
        /// </summary>
        private bool ValidateAll()
        {
            bool isValid = true;

            // The validation type is set before any validator runs so their errors are recorded
            // under it.
            this.m_YieldingEvalutation.SetValidationType(false);
            ValidateWorstLoadCaseChosenId();
            ValidateWorstLoadingCondition();
            ValidateFrames();
            //EA0002=>EndFrame(n) must be greater than or equal to StartFrame(n-1) + 1.
            ValidateEndFrame();
            ValidateStartNode();
            ValidateEndNode();

            return isValid;
        }
        /// <summary>
        /// This function will clear the error set for  Start/End Node, Frame and X fields
        /// </summary>
        private void ClearErrors()
        {
            #region Variables for commonly used error keys
            // Each key is matched against MessageKey of the current errors, and the removal key is
            // that same string followed by the string form of the matching PropertyInfo.
            string startEndFrKey = "startEndFrKey";
            string startEndXKey = "startEndXKey";
            string StartFrameNumberKey = "StartFrameNumberYielding";
            string EndFrameNumberKey = "EndFrameNumberYielding";
            string StartXKey = "StartXYielding";
            string EndXKey = "EndXYielding";
            string StartNodeKey = "StartNodeYielding";
            string EndNodeKey = "EndNodeYielding";

            #endregion Variables
            // Only the keys belonging to the active display range are removed; FrameRange covers
            // both the frame and X keys.
            if (m_YieldingEvalutation.DisplayRange == DisplayRange.SectionRange)
            {
                // Removal is attempted only when an error with this key exists for the current
                // validation type.
                if (GetErrorsForValidationType().Any(x => x.MessageKey == StartXKey))
                    RemoveError(StartXKey + m_YieldingEvalutation.GetType().GetProperty(this.GetStartXPropertyName()).ToString());
                if (GetErrorsForValidationType().Any(x => x.MessageKey == EndXKey))
                    RemoveError(EndXKey + m_YieldingEvalutation.GetType().GetProperty(this.GetEndXPropertyName()).ToString());
            }
            if (m_YieldingEvalutation.DisplayRange == DisplayRange.MemberRange)
            {
                if (GetErrorsForValidationType().Any(x => x.MessageKey == StartFrameNumberKey))
                    RemoveError(StartFrameNumberKey + m_YieldingEvalutation.GetType().GetProperty(this.GetStartFrameNumberPropertyName()).ToString());
                if (GetErrorsForValidationType().Any(x => x.MessageKey == EndFrameNumberKey))
                    RemoveError(EndFrameNumberKey + m_YieldingEvalutation.GetType().GetProperty(this.GetEndFrameNumberPropertyName()).ToString());
            }
            if (m_YieldingEvalutation.DisplayRange == DisplayRange.FrameRange)
            {
                if (GetErrorsForValidationType().Any(x => x.MessageKey == startEndFrKey))
                    RemoveError(startEndFrKey + m_YieldingEvalutation.GetType().GetProperty(this.GetStartFrameNumberPropertyName()).ToString());
                if (GetErrorsForValidationType().Any(x => x.MessageKey == startEndXKey))
                    RemoveError(startEndXKey + m_YieldingEvalutation.GetType().GetProperty(this.GetStartXPropertyName()).ToString());
                if (GetErrorsForValidationType().Any(x => x.MessageKey == StartFrameNumberKey))
                    RemoveError(StartFrameNumberKey + m_YieldingEvalutation.GetType().GetProperty(this.GetStartFrameNumberPropertyName()).ToString());
                if (GetErrorsForValidationType().Any(x => x.MessageKey == EndFrameNumberKey))
                    RemoveError(EndFrameNumberKey + m_YieldingEvalutation.GetType().GetProperty(this.GetEndFrameNumberPropertyName()).ToString());
                if (GetErrorsForValidationType().Any(x => x.MessageKey == StartXKey))
                    RemoveError(StartXKey + m_YieldingEvalutation.GetType().GetProperty(this.GetStartXPropertyName()).ToString());
                if (GetErrorsForValidationType().Any(x => x.MessageKey == EndXKey))
                    RemoveError(EndXKey + m_YieldingEvalutation.GetType().GetProperty(this.GetEndXPropertyName()).ToString());

            }
            // When the worst loading condition is not All, node errors are removed without first
            // checking whether they exist.
            if (m_YieldingEvalutation.WorstLoadingCondition != WorstLoadingConditionType.All)
            {
                RemoveError(StartNodeKey + m_YieldingEvalutation.GetType().GetProperty(this.GetStartNodePropertyName()).ToString());
                RemoveError(EndNodeKey + m_YieldingEvalutation.GetType().GetProperty(this.GetEndNodePropertyName()).ToString());
            }
        }
        /// <summary>
        /// True when xLocation lies within the model rectangle's Left and Right, edges included;
        /// the view must be a YieldingEvaluationView or the cast throws.
        /// </summary>
        private bool IsValidXLocation(double xLocation)
        {
            if (xLocation <= ((YieldingEvaluationView)this.View).ucModelView.m_ModelSRect.Right && xLocation >= ((YieldingEvaluationView)this.View).ucModelView.m_ModelSRect.Left)
                return true;
            else
                return false;
        }
        /// <summary>
        /// A frame number is valid when any entry in sysFrNodes has the same frameNumber.
        /// </summary>
        private bool IsValidFrameNumber(int frameNumber)
        {
            if (((YieldingEvaluationView)this.View).ucModelView.sysFrNodes.Any(fr => fr.frameNumber == frameNumber))
                return true;
            else
                return false;
        }
        /// <summary>
        /// nodeID must have a value, since Value throws on null; a ValidateNode result of 0 means
        /// the node is valid, and the evaluator is disposed on both paths.
        /// </summary>
        private bool IsValidNode(int? nodeID)
        {
            ManagedYieldEval yieldEval = new ManagedYieldEval();
            int ret = yieldEval.ValidateNode(nodeID.Value);
            if (ret == 0)
            {
                yieldEval.Dispose();
                return true;
            }
            yieldEval.Dispose();
            return false;
        }
        #endregion

        /// <summary>
        /// Enabled only when an entity exists and its chosen load case ID equals WORSTLC exactly;
        /// null or empty IDs give false.
        /// </summary>
        private bool IsShowWorstLoadCaseIDEnable()
        {
            bool isEnable = false;
            if (YieldingEvalutation != null)
            {
                if (!string.IsNullOrEmpty(YieldingEvalutation.WorstLoadCaseChosenId) && YieldingEvalutation.WorstLoadCaseChosenId.Equals(WORSTLC))
                {
                    isEnable = true;
                }
            }
            return isEnable;
        }
        #region Export to Excel
        /// <summary>
        /// The stream is taken from excelFileStream and closed after saving, so it cannot be reused
        /// afterwards.
        /// </summary>
        private void ExportToExcel()
        {
            Stream myStream = null;
            Workbook workbook = new Workbook();
            myStream = excelFileStream;
            // The loop runs once, giving a single sheet named "Yielding Output1".
            for (int i = 0; i < 1; i++)
            {
                // create an empty worksheet
                Worksheet worksheet = workbook.Worksheets.Add("Yielding Output" + (i + 1));
                //Use ‘SetCurrentFormat’ to specify the format of Excel file from the workbook class.


                workbook.SetCurrentFormat(WorkbookFormat.Excel2007);
                // Headers fill columns 0 to 10 in the same order the data rows are written below.
                this.PopulateExcelCell(worksheet.Rows[0].Cells[0], "Elem. ID");
                this.PopulateExcelCell(worksheet.Rows[0].Cells[1], "LC ID");
                this.PopulateExcelCell(worksheet.Rows[0].Cells[2], "Mat. Type");
               this.PopulateExcelCell(worksheet.Rows[0].Cells[3], "Shear Stress Correction Factor");
               this.PopulateExcelCell(worksheet.Rows[0].Cells[4], "σx(Element local)\nN/mm2");
                this.PopulateExcelCell(worksheet.Rows[0].Cells[5], "σy(Element local)\nN/mm2");
                this.PopulateExcelCell(worksheet.Rows[0].Cells[6], "τxy(Element local)\nN/mm2");
                this.PopulateExcelCell(worksheet.Rows[0].Cells[7], "σvm N/mm2");
                this.PopulateExcelCell(worksheet.Rows[0].Cells[8], "λperm");
                this.PopulateExcelCell(worksheet.Rows[0].Cells[9], "Yield Utilisation Factor λy");
                this.PopulateExcelCell(worksheet.Rows[0].Cells[10], "Normalised Yield Utilisation factor λy-nor");
                // Column 11 holds the fatigue factor only for the FatigueBS7608 model type,
                // matching the extra data cell in each row.
                if (YieldingEvalutation.ModelType == Common.CommonEntities.ModelType.FatigueBS7608)
                {
                    this.PopulateExcelCell(worksheet.Rows[0].Cells[11], "Fatigue factor Ff");
                }
                //Export Data
                int rowIndex = 1;
                // Rows start at index 1 because row 0 holds the headers.
                foreach (YieldingEvaluationOutput eachList in this.YieldingDisplayOutput)
                {
                    // cellCount is pre-incremented on each following write, so values land in
                    // columns 0 to 10 in header order.
                    int cellCount = 0;
                    WorksheetRow currentRow = worksheet.Rows[rowIndex];
                    base.PopulateExcelCell(currentRow.Cells[cellCount], eachList.ElementId);
                    base.PopulateExcelCell(currentRow.Cells[++cellCount], eachList.LoadCaseId);
                    // The material value is turned into its MaterialType name through Enum.Parse
                    // on its string form.
                    base.PopulateExcelCell(currentRow.Cells[++cellCount],
                    Enum.Parse(typeof(MaterialType), eachList.Material.ToString()).ToString());
                    base.PopulateExcelCell(currentRow.Cells[++cellCount], eachList.ShearStressCorrectionFactor);
                    base.PopulateExcelCell(currentRow.Cells[++cellCount], eachList.LocalSigmaX);
                    base.PopulateExcelCell(currentRow.Cells[++cellCount], eachList.LocalSigmaY);
                    base.PopulateExcelCell(currentRow.Cells[++cellCount], eachList.LocalTauXY);
                    base.PopulateExcelCell(currentRow.Cells[++cellCount], eachList.MisesStress);
                    base.PopulateExcelCell(currentRow.Cells[++cellCount], eachList.Lperm);
                    base.PopulateExcelCell(currentRow.Cells[++cellCount], eachList.LambdaY);
                    base.PopulateExcelCell(currentRow.Cells[++cellCount], eachList.NormalisedLambdaY);
                    // added field for fatigue factor
                    if (YieldingEvalutation.ModelType == Common.CommonEntities.ModelType.FatigueBS7608)
                    {
                        float FF = 0;
                        // A new DataAccess is created for each exported row to fetch that
                        // element's fatigue factor.
                        TORNENO.RuleEngineWrapper.DAC.DataAccess dac = new TORNENO.RuleEngineWrapper.DAC.DataAccess();
                        FF = dac.GetYeildFFValue(eachList.ElementId);
                        base.PopulateExcelCell(currentRow.Cells[++cellCount], FF);
                    }
                    rowIndex++;
                }
                // Columns are auto-fitted after all rows are written so widths reflect the data.
                base.AutoFitColumns(worksheet);
            }
            // The workbook is written in the Excel 2007 format set above.
            workbook.Save(myStream);
            myStream.Close();
        }
        #endregion
        
    }
}
