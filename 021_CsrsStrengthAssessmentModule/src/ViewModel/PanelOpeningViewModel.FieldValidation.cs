/*
 * Checks imported panel and opening data field by field before it is accepted. Stiffener rows
 * arrive as pipe-separated strings. Each column is checked by its ExcelSA position and the row's
 * stiffener type, failures go to the TB log file and the logger, and failing rows are dropped from
 * both newProjStiffeners and the caller's list. An opening goes through ValidateSingleOpening,
 * which yields one message per bad property, and only with no messages is it handed to
 * ManagedPanelAutomation, whose element and node numbers are written back onto the item. Most
 * field checkers treat null or empty as valid and test other values against fixed lists,
 * view-model lookup lists or regular expressions.
 */
using Csrs.Common;
using Csrs.Common.Interfaces;
using Csrs.Common.Services;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using Csrs.Stage2.Common.ViewInterfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Media3D;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// ViewModel class for Panel Opening.
    /// </summary>
    public partial class PanelOpeningViewModel : Csrs.Common.Base.BaseViewModel
    {
        /// <summary>
        /// Validates the project stiffeners.
        /// </summary>
        /// <param name="newStiffRows">The new stiffener rows.</param>
        private void ValidateProjectStiffeners(List<string> newStiffRows)
        {
            // Row numbers that have already logged at least one failure; used after the column
            // loop to decide whether to write the row's end line.
            List<int> lstRowNo = new List<int>();
            // A StreamWriter built from a path alone creates the file or overwrites an existing
            // one, so each call starts a fresh log holding only this run's failures.
            using (StreamWriter sw = new StreamWriter(m_TbLogFileName))
            {
                // Declared outside the row loop, so it keeps the previous row's number whenever
                // newProjStiffeners is null or empty and the lookup below is skipped.
                int rowno = 0;
                for (int i = 0; i < newStiffRows.Count; i++)
                {
                    bool isUpdateSuccess = true;
                    // Receives the parsed ID column; only whether the parse succeeds matters here.
                    int id = 0;

                    if (newProjStiffeners != null && newProjStiffeners.Any())
                    {
                        // Finds the source row number by matching the whole row text. If no entry
                        // matches, FirstOrDefault yields a default pair and the number becomes 0,
                        // and two identical row strings both resolve to the first matching number.
                        rowno = newProjStiffeners.FirstOrDefault(x => x.Value == newStiffRows[i]).Key;
                    }
                    // Columns are mapped by position: index j is cast to ExcelSA, so the order of
                    // the enum members must follow the column order of the imported row.
                    string[] eachRow = newStiffRows[i].Split('|');
                    for (int j = 0; j < eachRow.Length; j++)
                    {
                        // Reset for each column, so columns not named in the switch always count
                        // as passed.
                        isUpdateSuccess = true;
                        switch ((ExcelSA)j)
                        {
                            case ExcelSA.ID:
                                // An empty ID never passes: with a filled next column it fails
                                // here, and with an empty next column TryParse on the empty string
                                // fails too. This branch reads index j + 1, so the row needs a
                                // column after the ID.
                                if (string.IsNullOrEmpty(eachRow[j]) && !string.IsNullOrEmpty(eachRow[j + 1]))
                                {
                                    isUpdateSuccess = false;
                                }
                                else { isUpdateSuccess = int.TryParse(eachRow[j], out id); }
                                break;
                            case ExcelSA.Action:
                                // Only the exact, case-sensitive text "Add New" is accepted; an
                                // empty cell or any other action fails.
                                if (string.IsNullOrEmpty(eachRow[j])) { isUpdateSuccess = false; }
                                else if (eachRow[j] != "Add New") { isUpdateSuccess = false; }
                                else { isUpdateSuccess = true; }
                                break;
                            case ExcelSA.TYPE:
                                // The type is mandatory and must be one of the codes listed in
                                // ValidateStiffenerType.
                                if (string.IsNullOrEmpty(eachRow[j])) { isUpdateSuccess = false; }
                                else { isUpdateSuccess = ValidateStiffenerType(eachRow[j]); }
                                break;
                            case ExcelSA.ResourceType:
                                // Empty is allowed; otherwise the value must equal user-defined
                                // ignoring case, so "User-Defined" passes and "custom" fails.
                                if (string.IsNullOrEmpty(eachRow[j])) { isUpdateSuccess = true; }
                                else if (eachRow[j].ToLower() != "user-defined") { isUpdateSuccess = false; }
                                else { isUpdateSuccess = true; }
                                break;
                            case ExcelSA.WebHeight3:
                            case ExcelSA.WebThickness:
                                // Both are required for every stiffener type. Emptiness is checked
                                // here because ValidateDecimalValue itself accepts empty strings.
                                if (string.IsNullOrEmpty(eachRow[j])) { isUpdateSuccess = false; }
                                else { isUpdateSuccess = ValidateDecimalValue(eachRow[j]); }
                                break;
                            case ExcelSA.FlangeWidth:
                                // Column 2 is read as the stiffener type. Flange width is required
                                // only for these seven types; for any other type, such as FLAT or
                                // EANG, the cell is not checked at all, so a blank or text value
                                // passes.
                                if (eachRow[2] == "UTEE" || eachRow[2] == "BTEE" || eachRow[2] == "AOTE"
                                    || eachRow[2] == "NTEE" || eachRow[2] == "HOLB" || eachRow[2] == "UANG"
                                    || eachRow[2] == "AOFB")
                                {
                                    if (string.IsNullOrEmpty(eachRow[j])) { isUpdateSuccess = false; }
                                    else
                                    {
                                        isUpdateSuccess = ValidateDecimalValue(eachRow[j]);
                                    }
                                }
                                break;
                            case ExcelSA.FlangeThickness:
                                // Same pattern as flange width but for five types; HOLB and UANG
                                // need a flange width yet no flange thickness.
                                if (eachRow[2] == "UTEE" || eachRow[2] == "BTEE" || eachRow[2] == "AOTE"
                                    || eachRow[2] == "NTEE" || eachRow[2] == "AOFB")
                                {
                                    if (string.IsNullOrEmpty(eachRow[j])) { isUpdateSuccess = false; }
                                    else
                                    {
                                        isUpdateSuccess = ValidateDecimalValue(eachRow[j]);
                                    }
                                }
                                break;
                            case ExcelSA.Breadth1:
                                // Breadth1 is required and must be a decimal only for AOTE rows;
                                // an NTEE row with a blank Breadth1 passes.
                                if (eachRow[2] == "AOTE")
                                {
                                    if (string.IsNullOrEmpty(eachRow[j])) { isUpdateSuccess = false; }
                                    else
                                    {
                                        isUpdateSuccess = ValidateDecimalValue(eachRow[j]);
                                    }
                                }
                                break;
                            case ExcelSA.Depth1:
                                // Depth1 is checked only for NTEE rows, mirroring the Breadth1
                                // rule above.
                                if (eachRow[2] == "NTEE")
                                {
                                    if (string.IsNullOrEmpty(eachRow[j])) { isUpdateSuccess = false; }
                                    else
                                    {
                                        isUpdateSuccess = ValidateDecimalValue(eachRow[j]);
                                    }
                                }
                                break;
                            case ExcelSA.theta:
                                // Theta is required for AOTE and AOFB only, the two types that
                                // also need a flange width and thickness.
                                if (eachRow[2] == "AOTE" || eachRow[2] == "AOFB")
                                {
                                    if (string.IsNullOrEmpty(eachRow[j])) { isUpdateSuccess = false; }
                                    else
                                    {
                                        isUpdateSuccess = ValidateDecimalValue(eachRow[j]);
                                    }
                                }
                                break;
                            case ExcelSA.Radius1:
                            case ExcelSA.Radius2:
                                // Radius1 and Radius2 share one rule and are required for EANG,
                                // HOLB and UANG; HOLB alone also needs Radius3 below.
                                if (eachRow[2] == "EANG" || eachRow[2] == "HOLB" || eachRow[2] == "UANG")
                                {
                                    if (string.IsNullOrEmpty(eachRow[j])) { isUpdateSuccess = false; }
                                    else
                                    {
                                        isUpdateSuccess = ValidateDecimalValue(eachRow[j]);
                                    }
                                }
                                break;
                            case ExcelSA.Radius3:
                                if (eachRow[2] == "HOLB")
                                {
                                    if (string.IsNullOrEmpty(eachRow[j])) { isUpdateSuccess = false; }
                                    else
                                    {
                                        isUpdateSuccess = ValidateDecimalValue(eachRow[j]);
                                    }
                                }
                                break;
                        }
                        // Each failing column writes its own start and failure lines, so a row
                        // with two bad columns produces two start lines but at most one end line.
                        if (!isUpdateSuccess)
                        {
                            sw.WriteLine("Import Project Stiffeners for row no.:" + rowno.ToString() + " start.... ");

                            sw.WriteLine("Import Project Stiffeners failed for " + ((ExcelSA)j).ToString() + " in row no. :" + rowno.ToString());
                            // The same failure also goes to the Prism logger under the exception
                            // category with high priority, separately from the file.
                            m_logger.Log("Import Project Stiffeners failed for " + ((ExcelSA)j).ToString() + " in row no. :" + rowno.ToString(),
                                            Category.Exception, Priority.High);
                            // Cleared as soon as any column of any row fails; nothing in this
                            // method sets it back to true.
                            m_IsProjectStiffImportFullySuccess = false;

                            // The row is removed on its first failure only; later failing columns
                            // of the same row find no match and only log.
                            if (newProjStiffeners.Any(x => x.Value == newStiffRows[i]))
                            {
                                if (!lstRowNo.Contains(rowno)) { lstRowNo.Add(rowno); }
                                newProjStiffeners.Remove(newProjStiffeners.FirstOrDefault(x => x.Value == newStiffRows[i]));
                            }
                        }

                    }
                    // The counts differ once any row has been removed, and the lstRowNo check
                    // limits the end line to a row that failed. Example: rows 4 and 5, row 4 fails
                    // on TYPE, so after row 4 the counts are 2 and 1 and the end line for 4 is
                    // written; if row 5 passes, 5 is not in lstRowNo and no end line follows it.
                    if (newStiffRows.Count != newProjStiffeners.Count)
                    {
                        if (lstRowNo.Count > 0 && lstRowNo.Contains(rowno))
                        {
                            sw.WriteLine("Import Project Stiffeners for row no.:" + rowno.ToString() + " end.... ");
                        }
                    }
                }
                // The caller's list is rewritten in place from newProjStiffeners, so it ends up
                // holding only the rows that passed, in newProjStiffeners order.
                newStiffRows.Clear();
                foreach (var item in newProjStiffeners)
                {
                    newStiffRows.Add(item.Value);
                }
            }
        }

        /// <summary>
        /// Shows the project stiffeners status.
        /// </summary>
        /// <param name="blstatus">The blstatus.</param>
        private void ShowProjectStiffenersStatus(bool blstatus)
        {
            // Only a failed import shows a message; a fully successful one shows nothing.
            if (!blstatus)
            {
                m_dialogService.ShowMessage("Panel & Opening Definition", "Import attributes for some Stiffener(s) are failed. Please check the log file available in TB_LogFiles folder for more information.", MessageBoxButton.OK, MessageBoxImage.Asterisk, null);
            }

        }

        /// <summary>
        /// Validates the type of the stiffener.
        /// </summary>
        /// <param name="strColumnData">The column data string.</param>
        /// <returns>Validation result</returns>
        private bool ValidateStiffenerType(string strColumnData)
        {
            // Exact, case-sensitive match against ten type codes; "flat" or "FLAT " with a
            // trailing space fails.
            var lstStiffenerType = new List<string>() { "FLAT", "BTEE", "UTEE", "NTEE", "AOTE",
                "AOFB", "EANG", "UANG", "HOLB", "JBLB" };
            return lstStiffenerType.Contains(strColumnData);
        }

        /// <summary>
        /// Passes the openings to Patran via socket connection.
        /// </summary>
        /// <param name="CurrentOpeningDefinitionDataItem">The current opening definition data item.</param>
        private void CallPatranSaveOpening(OpeningDefinitionDataItem CurrentOpeningDefinitionDataItem)
        {
            // The command name is followed by one pipe, then the spacing values.
            StringBuilder builder = new StringBuilder("csrs_panels.save_tbb_opening|");
            // Entries are appended back to back in list order, with nothing inserted between them.
            CurrentOpeningDefinitionDataItem.OrthogonalGirthFrameSpacingList.ForEach(girthRs => builder.Append(girthRs));

            // Sends the finished string through m_socketServices; no reply or result is checked
            // here.
            m_socketServices.SendCommand(builder.ToString());
        }

        /// <summary>
        /// Validates the opening data.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="RowIndex">Index of the row.</param>
        /// <param name="fileLog">The file log.</param>
        /// <param name="strPanelID">The string panel identifier.</param>
        /// <returns>Validation result</returns>
        private bool ValidateOpeningData(OpeningDefinitionDataItem item, int RowIndex, string fileLog, string strPanelID)
        {
            // ValidateSingleOpening is a lazy iterator: Count() runs every check once, and the
            // foreach below runs them all again to write the messages.
            IEnumerable<string> validationerrors = ValidateSingleOpening(item);
            if (validationerrors.Count() > 0)
            {
                // The log is written only when the file already exists; with no file the messages
                // are dropped and only the false result reports the failure.
                if (System.IO.File.Exists(fileLog))
                {
                    // AppendText keeps the file's existing content and adds the block to its end.
                    using (System.IO.StreamWriter errorLogWriter = System.IO.File.AppendText(fileLog))
                    {
                        errorLogWriter.WriteLine("Opening creation failed for Panel ID: " + strPanelID + " start");
                        foreach (string valresult in validationerrors)
                        {
                            errorLogWriter.WriteLine(valresult);
                        }
                        errorLogWriter.WriteLine("Opening creation failed for Panel ID: " + strPanelID + " end");
                    }
                }
                // Failed validation skips opening creation entirely.
                return false;
            }
            else
            {
                int elemNum = 0;
                int nodeNum = 0;
                // A new automation object is made for each opening; SetOpnData must load the item
                // before the create call uses it.
                ManagedPanelAutomation panelautomation = new ManagedPanelAutomation();
                panelautomation.SetOpnData(item);
                // Element and node numbers come back through the ref arguments. A non-zero return
                // code means creation failed, and errMsg supplies the text logged below.
                var CreateOpeningResult = panelautomation.TextBuckling_CreateOpnPnl(false, ref elemNum, ref nodeNum);
                if (CreateOpeningResult != 0)
                {
                    if (System.IO.File.Exists(fileLog))
                    {
                        using (System.IO.StreamWriter errorLogWriter = System.IO.File.AppendText(fileLog))
                        {
                            errorLogWriter.WriteLine("Opening creation failed for Panel ID: " + strPanelID + " start");
                            errorLogWriter.WriteLine(panelautomation.errMsg());
                            errorLogWriter.WriteLine("Opening creation failed for Panel ID: " + strPanelID + " end");
                        }
                    }
                    return false;
                }
                else
                {
                    // On success the generated numbers are stored as strings on the item,
                    // replacing earlier values. ValidateSingleOpening requires NodeIdInComplex to
                    // be a non-empty positive integer, so the item must already carry a node
                    // number before it reaches this method.
                    item.ElemIdInComplex = elemNum.ToString();
                    item.NodeIdInComplex = nodeNum.ToString();
                    return true;
                }
            }
        }

        /// <summary>
        /// Validates the single opening.
        /// </summary>
        /// <param name="CurrentOpeningDefinitionDataItem">The current opening definition data item.</param>
        /// <returns>IEnumeration validated error stirng</returns>
        IEnumerable<string> ValidateSingleOpening(OpeningDefinitionDataItem CurrentOpeningDefinitionDataItem)
        {
            // Every check runs whatever the earlier results, so one opening can yield many
            // messages, each naming the failing property by its display label.
            if (!ValidateBooleanValue(CurrentOpeningDefinitionDataItem.End1Plate))
            {
                yield return "Failed in translation for the property: " + "End 1 Plate";
            }

            if (!ValidateBooleanValue(CurrentOpeningDefinitionDataItem.End2Plate))
            {
                yield return "Failed in translation for the property: " + "End 2 Plate";
            }

            // Unlike most fields, the node number may not be empty: ValidateNodeId rejects null or
            // empty and, for the OpeningID header, more than seven digits.
            if (!ValidateNodeId(CurrentOpeningDefinitionDataItem.NodeIdInComplex, ExcelPA.OpeningID))
            {
                yield return "Failed in translation for the property: " + "Opening ID";
            }

            if (!ValidatePanelGeometry(CurrentOpeningDefinitionDataItem.DeletePanelGeometry))
            {
                yield return "Failed in translation for the property: " + "Deletion of Panel Geometry";
            }

            if (!ValidateFtran(CurrentOpeningDefinitionDataItem.PanelBoundaryStiffenerSide, CurrentOpeningDefinitionDataItem.PanelType))
            {
                yield return "Failed in translation for the property: " + "Panel Boundary Stiffener Side";
            }

            if (!Validatefend(CurrentOpeningDefinitionDataItem.PanelBoundaryStiffenerProfile, CurrentOpeningDefinitionDataItem.PanelType))
            {
                yield return "Failed in translation for the property: " + "Panel Boundary Stiffener Profile";
            }

            // The check sees the text form of OpeningConfiguration.Value, which must read exactly
            // Type-1 or Type-2.
            if (!ValidateOpeningConfiguration(CurrentOpeningDefinitionDataItem.OpeningConfiguration.Value.ToString()))
            {
                yield return "Failed in translation for the property: " + "Opening Configuration";
            }

            if (!ValidateOpeningBooleanFields(CurrentOpeningDefinitionDataItem.Radiussed))
            {
                yield return "Failed in translation for the property: " + "Is Opening Radiussed";
            }

            if (!ValidateOpeningBooleanFields(CurrentOpeningDefinitionDataItem.Filleted))
            {
                yield return "Failed in translation for the property: " + "Is Opening Filleted";
            }

            // Besides checking, this call adds or removes key 2 in ButtJointList according to the
            // project's rule version.
            if (!ValidateEndSniped(CurrentOpeningDefinitionDataItem.EndSniped))
            {
                yield return "Failed in translation for the property: " + "End Sniped";
            }

            // End boundaries and both orthogonal edges share the same StiffenerBoundaryConditionList
            // lookup.
            if (!ValidateEndboundary(CurrentOpeningDefinitionDataItem.End1Boundary))
            {
                yield return "Failed in translation for the property: " + "End1 Boundary Option1";
            }

            if (!ValidateEndboundary(CurrentOpeningDefinitionDataItem.End2Boundary))
            {
                yield return "Failed in translation for the property: " + "End2 Boundary Option1";
            }

            if (!ValidateWebFlange(CurrentOpeningDefinitionDataItem.WebFlangeConfiguration, CurrentOpeningDefinitionDataItem.PanelType))
            {
                yield return "Failed in translation for the property: " + "Web Flange Configuration";
            }

            if (!ValidateStiffenerProfile(CurrentOpeningDefinitionDataItem.ProfileBoundaryStiffenerProfile))
            {
                yield return "Failed in translation for the property: " + "Profile Boundary Stiffener Profile";
            }

            if (!ValidateStiffenerSideValue(CurrentOpeningDefinitionDataItem.ProfileBoundaryStiffenerSide))
            {
                yield return "Failed in translation for the property: " + "Profile Boundary Stiffener Side";
            }

            if (!ValidatePanelGeometry(CurrentOpeningDefinitionDataItem.DeletePanelGeometry))
            {
                yield return "Failed in translation for the property: " + "Deletion of Panel Geometry";
            }
            // Which lookup list applies depends on the panel type passed alongside.
            if (!ValidateAssessMethod(CurrentOpeningDefinitionDataItem.AssessMethod, CurrentOpeningDefinitionDataItem.PanelType))
            {
                yield return "Failed in translation for the property: " + "Assessment Method";
            }

            if (!ValidatePanelId(CurrentOpeningDefinitionDataItem.PanelIdInComplex))
            {
                yield return "Failed in translation for the property: " + "Panel Id";
            }

            if (!ValidatePanelType(CurrentOpeningDefinitionDataItem.PanelType))
            {
                yield return "Failed in translation for the property: " + "Panel Type";
            }

            if (!ValidateEndboundary(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird1Edge))
            {
                yield return "Failed in translation for the property: " + "Profile Orthogonal Grd1 Edge";
            }

            if (!ValidateEndboundary(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird2Edge))
            {
                yield return "Failed in translation for the property: " + "Profile Orthogonal Grd2 Edge";
            }

            if (!ValidateMaterialType(CurrentOpeningDefinitionDataItem.MaterialType))
            {
                yield return "Failed in translation for the property: " + "Material Type";
            }

            // The definition version is checked as a signed decimal, so "2" and "2.1" pass but
            // "2.1.0" fails.
            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.DefinitionVersion))
            {
                yield return "Failed in translation for the property: " + "Definition Version";
            }

            // The null-conditional gives null when Value is null, and ValidateDecimalValue treats
            // null as valid, so a missing height raises no message.
            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.OpeningHeight.Value?.ToString()))
            {
                yield return "Failed in translation for the property: " + "H";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.OpeningWidth))
            {
                yield return "Failed in translation for the property: " + "W";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.PanelBoundaryWebPlateHeight))
            {
                yield return "Failed in translation for the property: " + "Panel Boundary Web Plate Height";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.PanelBoundaryWebPlateThickness))
            {
                yield return "Failed in translation for the property: " + "Panel Boundary Web Plate Thickness";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.PanelBoundaryStiffenerSpacing))
            {
                yield return "Failed in translation for the property: " + "Panel Boundary Stiffener Spacing";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.PanelBoundaryFlangeHeight))
            {
                yield return "Failed in translation for the property: " + "Panel Boundary Flange Height";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.PanelBoundaryFlangeThickness))
            {
                yield return "Failed in translation for the property: " + "Panel Boundary Flange Thickness";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.ProfileBoundaryWebPlateHeight))
            {
                yield return "Failed in translation for the property: " + "Profile Boundary Web Plate Height";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.ProfileBoundaryWebPlateThickness))
            {
                yield return "Failed in translation for the property: " + "Profile Boundary Web Plate Thickness";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.ProfileBoundaryStiffenerSpacing))
            {
                yield return "Failed in translation for the property: " + "Profile Boundary Stiffener Spacing";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.ProfileBoundaryFlangeHeight))
            {
                yield return "Failed in translation for the property: " + "Profile Boundary Flange Height";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.ProfileBoundaryFlangeThickness))
            {
                yield return "Failed in translation for the property: " + "Profile Boundary Flange Thickness";
            }

            // The labels A, B, L1, L2 and r are used again for the second edge below, so only the
            // order of messages tells the two edges apart.
            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird1Edge_A))
            {
                yield return "Failed in translation for the property: " + "A";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird1Edge_B))
            {
                yield return "Failed in translation for the property: " + "B";
            }

            // Cutout sizes use the unsigned check: a minus sign fails, while zero passes.
            if (!ValidatePositiveDecimalValue(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird1Edge_CutoutHeight))
            {
                yield return "Failed in translation for the property: " + "L1";
            }

            if (!ValidatePositiveDecimalValue(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird1Edge_CutoutWidth))
            {
                yield return "Failed in translation for the property: " + "L2";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird1Edge_Radius))
            {
                yield return "Failed in translation for the property: " + "r";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird1Edge_ElementLength))
            {
                yield return "Failed in translation for the property: " + "lz1";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird2Edge_A))
            {
                yield return "Failed in translation for the property: " + "A";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird2Edge_B))
            {
                yield return "Failed in translation for the property: " + "B";
            }

            if (!ValidatePositiveDecimalValue(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird2Edge_CutoutHeight))
            {
                yield return "Failed in translation for the property: " + "L1";
            }

            if (!ValidatePositiveDecimalValue(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird2Edge_CutoutWidth))
            {
                yield return "Failed in translation for the property: " + "L2";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird2Edge_Radius))
            {
                yield return "Failed in translation for the property: " + "r";
            }

            if (!ValidateDecimalValue(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGird2Edge_ElementLength))
            {
                yield return "Failed in translation for the property: " + "lz2";
            }

            // The total element length between girths must also be zero or greater.
            if (!ValidatePositiveDecimalValue(CurrentOpeningDefinitionDataItem.ProfileOrthogonalGirdTotElemLenInFrame))
            {
                yield return "Failed in translation for the property: " + "Element length in between girth";
            }
        }

        /// <summary>
        /// Validates the boolean value.
        /// </summary>
        /// <param name="strColumnValue">The string column value.</param>
        /// <returns>Validation result</returns>
        private bool ValidateBooleanValue(string strColumnValue)
        {
            // Empty counts as valid; otherwise the whole text must be true or false in any mix of
            // case, so "TRUE" passes and "yes" or " true" fails.
            if (string.IsNullOrEmpty(strColumnValue))
            {
                return true;
            }
            string strRegex = "^([Tt][Rr][Uu][Ee]|[Ff][Aa][Ll][Ss][Ee])$";
            return Regex.IsMatch(strColumnValue, strRegex);
        }

        /// <summary>
        /// Validates the node identifier.
        /// </summary>
        /// <param name="strNodeID">The string node identifier.</param>
        /// <param name="columnHeader">The column header.</param>
        /// <returns>Validation result</returns>
        private bool ValidateNodeId(string strNodeID, ExcelPA columnHeader)
        {
            // Null or empty node IDs fail, unlike most checks here, which accept empty.
            if (!string.IsNullOrEmpty(strNodeID))
            {
                // A positive integer without sign or leading zeros: "42" passes, while "0", "042"
                // and "-3" fail.
                string strRegex = "^[1-9]\\d*$";
                if (Regex.IsMatch(strNodeID, strRegex))
                {
                    if (columnHeader == ExcelPA.OpeningID)
                    {
                        // For the OpeningID column the ID may have at most seven digits: 1234567
                        // passes, 12345678 fails. Other columns have no length limit.
                        if (strNodeID.Length > 7)
                        {
                            return false;
                        }
                        return true;
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }


        /// <summary>
        /// Validates the panel geometry.
        /// </summary>
        /// <param name="strcolumndata">The strcolumndata.</param>
        /// <returns>Validation result</returns>
        private bool ValidatePanelGeometry(string strcolumndata)
        {
            if (!string.IsNullOrEmpty(strcolumndata))
            {
                // CREATE is mapped to empty, so the accepted non-empty values are exactly CREATE
                // and DELETE, both case-sensitive; "delete" fails. The reassignment changes only
                // the local copy.
                if (strcolumndata == "CREATE")
                {
                    strcolumndata = string.Empty;
                }
                var lstStiffenerShape = new List<string>() { string.Empty, "DELETE" };
                return lstStiffenerShape.Contains(strcolumndata);
            }
            return true;
        }


        /// <summary>
        /// Validates the ftran.
        /// </summary>
        /// <param name="columndata">The columndata.</param>
        /// <param name="strPanelType">Type of the string panel.</param>
        /// <returns>Validation result</returns>
        private bool ValidateFtran(string columndata, string strPanelType)
        {
            if (string.IsNullOrEmpty(columndata))
            {
                return true;
            }
            // Any whole number int.TryParse accepts will pass, including negatives such as -1;
            // "2.5" fails, and so does a value beyond the int range.
            return int.TryParse(columndata, out int buffer);
        }

        /// <summary>
        /// Validate fend
        /// </summary>
        /// <param name="columndata">column data</param>
        /// <param name="strPanelType">string panel type</param>
        /// <returns>True or False</returns>
        private bool Validatefend(string columndata, string strPanelType)
        {
            if (string.IsNullOrEmpty(columndata))
            {
                return true;
            }
            // Valid only if the value equals a key of the Stiffeners collection on the view model.
            return Stiffeners.Any(x => x.Key == columndata);
        }

        /// <summary>
        /// Validates the opening configuration.
        /// </summary>
        /// <param name="strcolumndata">The strcolumndata.</param>
        /// <returns>Validation result</returns>
        private bool ValidateOpeningConfiguration(string strcolumndata)
        {
            if (string.IsNullOrEmpty(strcolumndata))
            {
                return true;
            }
            // Case-sensitive: "Type-1" passes, "type-1" or "Type 1" fails.
            var lstOpeningDefinitionOptions = new List<string>() { "Type-1", "Type-2" };
            return lstOpeningDefinitionOptions.Contains(strcolumndata);
        }

        /// <summary>
        /// Validates the opening boolean fields.
        /// </summary>
        /// <param name="strcolumndata">The strcolumndata.</param>
        /// <returns>Validation result</returns>
        private bool ValidateOpeningBooleanFields(string strcolumndata)
        {
            if (string.IsNullOrEmpty(strcolumndata))
            {
                return true;
            }
            // Only Yes or No in that exact case; "yes" or "Y" fails.
            var lstOpeningBoolean = new List<string>() { "Yes", "No" };
            return lstOpeningBoolean.Contains(strcolumndata);
        }


        /// <summary>
        /// Validates the end sniped.
        /// </summary>
        /// <param name="strColumnData">The string column data.</param>
        /// <returns>Validation result</returns>
        private bool ValidateEndSniped(string strColumnData)
        {
            if (string.IsNullOrEmpty(strColumnData))
            {
                return true;
            }
            // Key "2" is offered only when OpeningsElements has at least 5 members. This mutates
            // the shared ButtJointList on every call, so any other user of that list sees
            // the change.
            if (ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2018)
            {
                // Key 2 is offered only when the project's applied rule version is July_2018 or
                // later, and it is added once, not again on later calls.
                if (ButtJointList.Any(x => x.Key == "2") == false)
                {
                    ButtJointList.Add(new KeyValuePair<string, string>("2", "Sniped at one end"));
                }
            }
            if (ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2018)
            {
                // For earlier rule versions the entry is taken out again, so a value of 2 then
                // fails.
                if (ButtJointList.Any(x => x.Key == "2"))
                {
                    ButtJointList.Remove(new KeyValuePair<string, string>("2", "Sniped at one end"));
                }
            }
            // The result depends on the list as just adjusted: under a rule version before
            // July_2018, "2" returns false even if an earlier call under a newer version accepted
            // it.
            return ButtJointList.Any(x => x.Key == strColumnData);
        }

        /// <summary>
        /// Validates the endboundary.
        /// </summary>
        /// <param name="strColumnData">The string column data.</param>
        /// <returns>Validation result</returns>
        private bool ValidateEndboundary(string strColumnData)
        {
            if (string.IsNullOrEmpty(strColumnData))
            {
                return true;
            }
            // Matched against the keys of StiffenerBoundaryConditionList.
            return StiffenerBoundaryConditionList.Any(x => x.Key == strColumnData);
        }

        /// <summary>
        /// Validates the web flange.
        /// </summary>
        /// <param name="strColumnValue">The string column value.</param>
        /// <param name="strPanelType">Type of the string panel.</param>
        /// <returns>Validation result</returns>
        private bool ValidateWebFlange(string strColumnValue, string strPanelType)
        {
            if (string.IsNullOrEmpty(strColumnValue))
            {
                return true;
            }
            // The web flange configuration is matched against the keys of StiffenerSideList.
            return StiffenerSideList.Any(x => x.Key == strColumnValue);
        }

        /// <summary>
        /// Validates the stiffener profile.
        /// </summary>
        /// <param name="strStiffenerProfile">The string stiffener profile.</param>
        /// <returns>Validation result</returns>
        private bool ValidateStiffenerProfile(string strStiffenerProfile)
        {
            if (string.IsNullOrEmpty(strStiffenerProfile))
            {
                return true;
            }
            // Matched against the keys of StiffenersList, a separate collection from the
            // Stiffeners lookup used in Validatefend.
            return StiffenersList.Any(x => x.Key == strStiffenerProfile);
        }

        /// <summary>
        /// Validates the stiffener side value.
        /// </summary>
        /// <param name="strStiffenerSideValues">The string stiffener side values.</param>
        /// <returns>Validation result</returns>
        private bool ValidateStiffenerSideValue(string strStiffenerSideValues)
        {
            if (string.IsNullOrEmpty(strStiffenerSideValues))
            {
                return true;
            }
            // Only the exact strings 1 and -1 are accepted; "+1" or "1.0" fails.
            var lstStiffenerOptions = new List<string>() { "1", "-1" };
            return lstStiffenerOptions.Contains(strStiffenerSideValues);
        }

        /// <summary>
        /// Validates the assess method.
        /// </summary>
        /// <param name="strAssessMethod">The string assess method.</param>
        /// <param name="strPanelType">Type of the string panel.</param>
        /// <returns>Validation result</returns>
        private bool ValidateAssessMethod(string strAssessMethod, string strPanelType)
        {
            if (string.IsNullOrEmpty(strAssessMethod))
            {
                return true;
            }
            // EPP panels are checked against StiffenerSupportingStructureList keys; every other
            // panel type, including an empty one, against StiffenerProfileList keys.
            if (strPanelType == "EPP")
            {
                return StiffenerSupportingStructureList.Any(x => x.Key == strAssessMethod);
            }
            return StiffenerProfileList.Any(x => x.Key == strAssessMethod);
        }

        /// <summary>
        /// Validates the elem list.
        /// </summary>
        /// <param name="strElemList">The string elem list.</param>
        /// <returns>Validation result</returns>
        private bool ValidateElemList(string strElemList)
        {
            if (string.IsNullOrEmpty(strElemList))
            {
                return true;
            }
            bool result = true;
            // Only trailing whitespace is trimmed and the split is on single spaces, so "12 15 "
            // gives two entries, but "12  15" gives an empty middle entry that fails.
            string[] arrayelemlist = strElemList.TrimEnd().Split(' ');
            if (arrayelemlist.Count() > 0)
            {
                for (int i = 0; i <= arrayelemlist.Count() - 1; i++)
                {
                    // A failed parse leaves 0, which takes the false branch below, so any
                    // non-numeric, zero or negative entry rejects the whole list.
                    int.TryParse(arrayelemlist[i], out int ElemindexNum);
                    if (ElemindexNum > 0)
                    {
                        // The FEValidator registration is resolved from the container for each
                        // element and decides whether that element number is valid.
                        result = Container.Resolve<IFEValidator>("FEValidator").IsValidElement(ElemindexNum);
                    }
                    else
                    {
                        result = false;
                    }
                    if (!result)
                    {
                        // Stops at the first invalid element; later entries are not checked.
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Validates the panel identifier.
        /// </summary>
        /// <param name="PanelId">The panel identifier.</param>
        /// <returns>Validation result</returns>
        private bool ValidatePanelId(string PanelId)
        {
            // Accepts every input, including null and empty.
            return true;
        }

        /// <summary>
        /// Validates the type of the panel.
        /// </summary>
        /// <param name="columnData">The column data.</param>
        /// <returns>Validation result</returns>
        private bool ValidatePanelType(string columnData)
        {
            if (string.IsNullOrEmpty(columnData))
            {
                return true;
            }
            // Unlike the other lookups, panel types are matched against the Value of each
            // PanelTypeList entry, not its Key.
            return PanelTypeList.Any(x => x.Value == columnData);
        }

        /// <summary>
        /// Validates the type of the material.
        /// </summary>
        /// <param name="columnData">The column data.</param>
        /// <returns>Validation result</returns>
        private bool ValidateMaterialType(string columnData)
        {
            if (string.IsNullOrEmpty(columnData))
            {
                return true;
            }
            // Matched against the keys of MaterailGradeList.
            return MaterailGradeList.Any(x => x.Key == columnData);
        }

        /// <summary>
        /// Validates the decimal value.
        /// </summary>
        /// <param name="columnData">The column data.</param>
        /// <returns>Validation result</returns>
        private bool ValidateDecimalValue(string columnData)
        {
            // Empty counts as valid, so callers that need a value must test for emptiness first,
            // as the stiffener import does.
            if (string.IsNullOrEmpty(columnData))
            {
                return true;
            }
            // Optional leading minus, at least one digit, and an optional fraction with at least
            // one digit: "-12.5" and "7" pass; "12.", ".5", "+3" and "1e3" fail.
            string strRegex = "^-?[0-9]\\d*(\\.\\d+)?$";
            if (Regex.IsMatch(columnData, strRegex))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Validates the positive decimal value.
        /// </summary>
        /// <param name="columnData">The column data.</param>
        /// <returns>Validation result</returns>
        private bool ValidatePositiveDecimalValue(string columnData)
        {
            // As with the signed check, null or empty is treated as valid.
            if (string.IsNullOrEmpty(columnData))
            {
                return true;
            }
            // Optional plus sign and no minus: "+3", "12.", ".5" and "0" pass; "-1" and a lone "."
            // fail. Because zero passes, this check allows any value of zero or more.
            string strRegex = @"^[+]?([0-9]+(?:[\.][0-9]*)?|\.[0-9]+)$";
            if (Regex.IsMatch(columnData, strRegex))
            {
                return true;
            }
            return false;
        }
    }
}
