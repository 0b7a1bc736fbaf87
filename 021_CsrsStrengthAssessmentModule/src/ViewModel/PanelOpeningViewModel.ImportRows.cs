/*
 * Runs an import of panel attribute rows: it builds pipe-separated rows from the selected sources,
 * compares each with the database row that ManagedPanelAutomation reports, checks only the rows
 * that changed column by column, and hands the rows that pass back to the automation for writing.
 * Rows of type "Panel with Opening" are split into create, update and delete groups and turned
 * into OpeningDefinitionDataItem objects. These are checked again and sent through
 * m_socketServices as commands bracketed by openings_construct and openings_destruct. Every
 * failure goes to a per-project log file that is reset at the start and de-duplicated at the end.
 * Afterwards the changed panels are highlighted, the attribute view is refreshed, and the success
 * flags, UpdatePanelIds and blShowMessage are left set for the caller.
 */
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Infragistics.Documents.Excel;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Menus;
using Infragistics.Windows.Menus.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using System;
using Csrs.DataModelModule;
using Csrs.Common;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xaml;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// View model of Panel with Oepening view
    /// </summary>
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        /// <summary>
        /// Sets shared state as a side effect rather than returning a result:
        /// m_IsImportFullySuccess and m_IsProjectStiffImportFullySuccess end false if anything
        /// failed, m_TbLogFileName names the log of this run, UpdatePanelIds lists the changed
        /// database panel IDs, and blShowMessage tells whether anything was imported.
        /// </summary>
        private void ValidateImportRows()
        {
            // One automation instance serves the whole run: ExportAttributes reads the current
            // database rows, ImportAttributes writes the accepted ones, and Dispose at the end of
            // the method releases it.
            ManagedPanelAutomation activeAutomation = new TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedPanelAutomation();
            // Paired with the "Import Completed" entry at the end of the method.
            CsrsFrameworkHelper.Log("Import Started", EnumCategory.Info, EnumPriority.Low);
            // Holds positions in rawData, not panel IDs. It starts as every changed row and loses
            // an entry when a column fails or when an opening row is moved to its own group.
            // Opening-attribute rows that later pass ValidateSingleOpening are added back.
            // Whatever is left is what ImportAttributes writes and what gets highlighted.
            List<int> UpdatedRowIndex = new List<int>();
            // Fixed snapshot of the changed rows, each paired with its rawData position. Unlike
            // UpdatedRowIndex it never shrinks, so later steps can still look up a row's text by
            // its position.
            List<KeyValuePair<int, string>> updatedImportRows = new List<KeyValuePair<int, string>>();
            // Distinct panel IDs (column 1) that failed at least one attribute. It grows across
            // rows and is used to decide whether an end marker is written to the log.
            List<string> failedPanelIds = new List<string>();
            // Filled by ExportAttributes and matched to rawData by position: entry i is compared
            // with rawData[i].
            List<string> updatedPanelIds = new List<string>();
            List<string> rawData = new List<string>();
            // Rows that create a new opening: "Panel with Opening", column 2 "CREATE" and an empty
            // opening ID in column 45.
            List<KeyValuePair<int, string>> UpdatedExcelOpeningRows = new List<KeyValuePair<int, string>>();
            // Rows that change an existing opening: "Panel with Opening", empty column 2 and an
            // opening ID in column 45.
            List<KeyValuePair<int, string>> UpdatedExcelOpeningAttributeRows = new List<KeyValuePair<int, string>>();
            // Rows that remove an opening: "Panel with Opening", column 2 "DELETE" and an opening
            // ID in column 45.
            List<KeyValuePair<int, string>> updatedExcelClosingRows = new List<KeyValuePair<int, string>>();
            // Keyed by rawData position. It holds the opening definition built while an opening
            // row's columns were read, so the create and update steps can find it with the same
            // key as the row.
            List<KeyValuePair<int, OpeningDefinitionDataItem>> lstUpdatedODs = new List<KeyValuePair<int, OpeningDefinitionDataItem>>();
            // Both flags start true and are only ever cleared during the run, so one failure
            // anywhere leaves them false for the caller.
            m_IsImportFullySuccess = true;
            m_IsProjectStiffImportFullySuccess = true;
            rawData.Clear();
            // tb_paneldbids is handed to ExportAttributes after the row builders run. The four tb_
            // flags are read by the highlight step at the end, and clearing them keeps a previous
            // import from choosing the highlight branch of this one.
            tb_paneldbids.Clear();
            tb_bopncreate = false;
            tb_bopndelete = false;
            tb_bcreate = false;
            tb_bdelete = false;
            // The log lives in a TB_LogFiles folder under the application base directory, which is
            // created when it is missing.
            string logFilePath = AppDomain.CurrentDomain.BaseDirectory + "\\TB_LogFiles";
            if (!Directory.Exists(logFilePath))
                Directory.CreateDirectory(logFilePath);
            // One log per project name. Deleting it first means the file only holds messages from
            // this run, which the de-duplication at the end relies on.
            m_TbLogFileName = logFilePath + "\\TB_" + ModelManager.GetProjectModel().ProjectName.Value + "_ImportValidations.log";
            if (File.Exists(m_TbLogFileName))
                File.Delete(m_TbLogFileName);

            // From the July_2021 rule version on, the Corrugated BHD, VSS and SF rows come from
            // the _2021 builders, while EPP and PWO use the same builder in both branches. In both
            // branches VSS and SF rows are built only when TSS import is not checked. Each builder
            // appends to the same rawData list, so a row's position depends on which sources are
            // checked and in what order they run.
            if (ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2021)
            {
                if (m_IsEPPImportChecked)
                    BuildAllRow_FromEPP(ref rawData);
                if (m_IsCBHDImportChecked)
                    BuildAllRow_FromCBHD_2021(ref rawData);
                if (IsTSSImportChecked == false && m_IsVSSImportChecked == true)
                    BuildAllRow_FromVSS_2021(ref rawData);
                if (IsTSSImportChecked == false && m_IsSFImportChecked == true)
                    BuildAllRow_FromSF_2021(ref rawData);
                if (m_IsPWOImportChecked)
                    BuildAllRow_FromPWO(ref rawData);
            }
            else
            {
                //1. EPP rows Validations
                if (m_IsEPPImportChecked)
                    BuildAllRow_FromEPP(ref rawData);
                //2. Corrugated BHD rows Validations
                if (m_IsCBHDImportChecked)
                    BuildAllRow_FromCBHD(ref rawData);
                //3. VSS rows Validations
                if (IsTSSImportChecked == false && m_IsVSSImportChecked == true)
                    BuildAllRow_FromVSS(ref rawData);
                //4.SF rows Validations
                if (IsTSSImportChecked == false && m_IsSFImportChecked == true)
                    BuildAllRow_FromSF(ref rawData);
                //5.PWO rows Validations
                if (m_IsPWOImportChecked)
                    BuildAllRow_FromPWO(ref rawData);
            }
            // Handed to ExportAttributes together with updatedPanelIds. The project stiffener step
            // reads whatever database stiffener rows it leaves here.
            List<string> dbStiffRows = new List<string>();

            // When no source produced a row, the automation is not asked for database data,
            // updatedPanelIds stays empty and the comparison loop below does nothing.
            if (rawData.Count > 0)
                activeAutomation.ExportAttributes(tb_paneldbids, ModelManager.GetProjectModel().ProjectFolder.Value, updatedPanelIds, dbStiffRows);

            // Rebuilt on every run so it only holds IDs from this import.
            UpdatePanelIds = new List<int>();
            // Comma-separated database panel IDs for the highlight step. Each ID is followed by a
            // comma, so the string ends with one.
            string strUpdatedIds = "";
            // Walks the database rows and reads rawData at the same position, so rawData must have
            // at least as many rows as updatedPanelIds.
            for (int i = 0; i < updatedPanelIds.Count; i++)
            {
                string currentImpRowStr = "";
                string currentdbRowStr = "";

                // Both sides go through GetTbCompliantDataForExcelRow before they are compared.
                // The database row gets a trailing "|" first, so the two normalised strings are
                // equal only when the imported values match what is stored.
                GetTbCompliantDataForExcelRow(rawData[i], ref currentdbRowStr);

                string failedPanlDataRowStrWithMark = updatedPanelIds[i] + "|";
                GetTbCompliantDataForExcelRow(failedPanlDataRowStrWithMark, ref currentImpRowStr);
                // Only rows that differ from the database go on. An unchanged row is neither
                // validated, written nor highlighted.
                if (currentImpRowStr != currentdbRowStr)
                {
                    // Split from the database-side string. Column 1 of it is read as the panel ID
                    // and column 2 as the action marker.
                    string[] failedPanelIdstr = updatedPanelIds[i].Split('|');
                    // A row whose first column (the panel type) is empty is never treated as
                    // changed.
                    if (!(rawData[i].Split('|')[0] == ""))
                    {
                        UpdatedRowIndex.Add(i);

                        #region customfix
                        // The database side needs at least three columns here. An empty ID adds
                        // nothing, and a non-numeric one makes Int32.Parse throw. For example,
                        // "Side Frame|1234||..." adds 1234, while a marker containing "Delete"
                        // keeps the ID out. String.Contains compares case-sensitively, so "DELETE"
                        // does not match "Delete".
                        if (failedPanelIdstr[1] != "")
                        {
                            if (failedPanelIdstr[2] == "" || !failedPanelIdstr[2].Contains("Delete"))
                                UpdatePanelIds.Add(Int32.Parse(failedPanelIdstr[1]));
                        }
                        #endregion customfix
                    }
                }
            }

            // excelStiffRows and excelHoleRows are handed to ImportAttributes later. excelHoleRows
            // is also searched by the highlight step to find the database ID of a row that has no
            // panel ID.
            List<string> excelStiffRows = new List<string>();
            List<string> newStiffRows = new List<string>();
            List<string> holeRows = new List<string>();
            List<string> excelHoleRows = new List<string>();
            #region ImportProjectStiffeners
            // Passed by reference to BuildProjectStiffenerRows. The method itself does not read it
            // afterwards.
            int StiffMaxId = 0;
            // The && short-circuits, so BuildProjectStiffenerRows only runs when project stiffener
            // import is checked. A return of -1 skips the whole stiffener step.
            if (m_IsProjStiffenersImportChecked == true && BuildProjectStiffenerRows(dbStiffRows, ref excelStiffRows, ref StiffMaxId, ref newStiffRows, ref holeRows) != -1)
            {
                // EvaluateStiffenerRows compares the database stiffener rows with the Excel ones
                // and may change newStiffRows and holeRows. Only a non-empty newStiffRows leads to
                // validation and a status message.
                EvaluateStiffenerRows(dbStiffRows, excelStiffRows, ref newStiffRows, ref holeRows);
                if (newStiffRows != null && newStiffRows.Any())
                {
                    ValidateProjectStiffeners(newStiffRows);
                    // Dispatcher.Invoke runs the status display on the UI thread and waits for it
                    // to finish before the import goes on. ShowProjectStiffenersStatus receives
                    // m_IsProjectStiffImportFullySuccess, which ValidateProjectStiffeners may have
                    // cleared.
                    Application.Current.Dispatcher.Invoke(
                           new Action(() => ShowProjectStiffenersStatus(m_IsProjectStiffImportFullySuccess)));
                }
            }
            #endregion ImportProjectStiffeners

            var ind = 0;
            #region UpdatedOpeningsODatax
            // Copies every changed row with its original rawData position. For example, if rows 0
            // and 3 changed, updatedImportRows holds (0, rawData[0]) and (3, rawData[3]).
            for (ind = 0; ind <= UpdatedRowIndex.Count - 1; ind++)
            {
                updatedImportRows.Add(new KeyValuePair<int, string>(UpdatedRowIndex[ind], rawData[(UpdatedRowIndex[ind])]));
            }
            // All per-column failures of this pass go through one writer. File.AppendText creates
            // the file when it does not exist, so the log exists after this block even when
            // nothing failed, which lets the FileInfo length read further down find a file.
            using (StreamWriter tw = File.AppendText(m_TbLogFileName))
            {
                for (int i = 0; i <= updatedImportRows.Count() - 1; i++)
                {
                    // ret1 is reset for every column. pntl0 is a fresh opening definition for each
                    // row; it only gets values for "Panel with Opening" rows and is only stored
                    // when such a row is sorted into a create or update group.
                    bool ret1 = true;
                    var pntl0 = new OpeningDefinitionDataItem();

                    if (((string[])updatedImportRows[i].Value.Split('|')).Length > 0)
                    {
                        string[] l_impRowsplit = updatedImportRows[i].Value.Split('|');
                        // Column j is cast to ExcelPA, so the columns of a row must follow the
                        // order of that enumeration. A column whose position has no case below
                        // keeps ret1 true.
                        for (int j = 0; j < l_impRowsplit.Length; j++)
                        {
                            ret1 = true;
                            var exl_row = (ExcelPA)j;
                            switch (exl_row)
                            {
                                // The panel type in column 0 must be present and accepted by
                                // ValidatePanelType. The other cases compare column 0 with type
                                // names such as "EPP" or "Side Frame".
                                case ExcelPA.PanelType:
                                    if (string.IsNullOrEmpty(l_impRowsplit[j]))
                                    {
                                        ret1 = false;
                                    }
                                    else
                                    {
                                        ret1 = ValidatePanelType(l_impRowsplit[j]);
                                    }
                                    break;
                                case ExcelPA.PanelID:
                                    // An empty panel ID fails unless column 2 is "CREATE". In that
                                    // case ValidatePanelId still decides on the empty value. This
                                    // reads column 2 before its own case runs, so every row needs
                                    // at least three columns.
                                    if (string.IsNullOrEmpty(l_impRowsplit[j]) && l_impRowsplit[2] != "CREATE")
                                    {
                                        ret1 = false;
                                    }
                                    else
                                    {
                                        ret1 = ValidatePanelId(l_impRowsplit[j]);
                                    }
                                    // A new opening (CREATE with no opening ID in column 45) gets
                                    // its definition prepared here: NoelAllS is 1, the structure
                                    // ID is the current model ID, and there are four nodes with
                                    // placeholder IDs 1 to 4. The nodes must exist before columns
                                    // 57 to 60 write into indexes 0 to 3. Because the type test
                                    // comes first, column 45 is only read for "Panel with Opening"
                                    // rows.
                                    if (l_impRowsplit[0] == "Panel with Opening" &&
                                        l_impRowsplit[2] == "CREATE" &&
                                        l_impRowsplit[45] == String.Empty)
                                    {
                                        pntl0.NoelAllS = 1;
                                        pntl0.OpeningStuctureId = FEDataModel.Instance.ModelId.Value;
                                        pntl0.NodeCollection = new ObservableCollection<NodeItem>();
                                        for (int k = 0; k < 4; k++)
                                        {
                                            pntl0.NodeCollection.Add(new NodeItem() { ID = k + 1 });
                                        }
                                    }
                                    // The same preparation for an existing opening, which has an
                                    // empty action column and an opening ID in column 45. The two
                                    // conditions cannot both hold for one row.
                                    if (l_impRowsplit[0] == "Panel with Opening" &&
                                        l_impRowsplit[2] == "" &&
                                        l_impRowsplit[45] != String.Empty)
                                    {
                                        pntl0.NoelAllS = 1;
                                        pntl0.OpeningStuctureId = FEDataModel.Instance.ModelId.Value;
                                        pntl0.NodeCollection = new ObservableCollection<NodeItem>();
                                        for (int k = 0; k < 4; k++)
                                        {
                                            pntl0.NodeCollection.Add(new NodeItem() { ID = k + 1 });
                                        }
                                    }
                                    break;
                                // The element list must be present and accepted by
                                // ValidateElemList.
                                case ExcelPA.ElemList:
                                    if (string.IsNullOrEmpty(l_impRowsplit[j]))
                                    {
                                        ret1 = false;
                                    }
                                    else
                                    {
                                        ret1 = ValidateElemList(l_impRowsplit[j]);
                                    }
                                    break;
                                // These geometric and material quantities are required and must
                                // pass ValidatePositiveDecimalValue.
                                case ExcelPA.Dimension1:
                                case ExcelPA.Dimension2:
                                case ExcelPA.EtaAllS:
                                case ExcelPA.EallSD:
                                case ExcelPA.Tnet:
                                case ExcelPA.CorrosionAddition:
                                case ExcelPA.Flong:
                                case ExcelPA.S:
                                    if (string.IsNullOrEmpty(l_impRowsplit[j]))
                                    {
                                        ret1 = false;
                                    }
                                    else
                                    {
                                        ret1 = ValidatePositiveDecimalValue(l_impRowsplit[j]);
                                    }
                                    break;
                                // Before July_2021 this column always passes, even when it is
                                // empty. From that rule version on, it is required and must be a
                                // positive decimal.
                                case ExcelPA.ltor:
                                    ret1 = true;
                                    if (ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2021)
                                    {
                                        if (string.IsNullOrEmpty(l_impRowsplit[j]))
                                        {
                                            ret1 = false;
                                        }
                                        else
                                        {
                                            ret1 = ValidatePositiveDecimalValue(l_impRowsplit[j]);
                                        }
                                    }
                                    break;
                                // Direction and normal components are required, but they go
                                // through ValidateDecimalValue rather than the positive check, so
                                // negative values are not rejected here.
                                case ExcelPA.DirX:
                                case ExcelPA.DirY:
                                case ExcelPA.DirZ:
                                case ExcelPA.NormalX:
                                case ExcelPA.NormalY:
                                case ExcelPA.NormalZ:

                                    if (string.IsNullOrEmpty(l_impRowsplit[j]))
                                    {
                                        ret1 = false;
                                    }
                                    else
                                    {
                                        ret1 = ValidateDecimalValue(l_impRowsplit[j]);
                                    }
                                    break;
                                // The assessment method is checked together with the panel type in
                                // column 0, so the same value can pass for one panel type and fail
                                // for another.
                                case ExcelPA.AssessmentMethod:
                                    if (string.IsNullOrEmpty(l_impRowsplit[j]))
                                    {
                                        ret1 = false;
                                    }
                                    else
                                    {
                                        ret1 = ValidateAssessMethod(l_impRowsplit[j], l_impRowsplit[0]);
                                    }
                                    break;
                                case ExcelPA.MaterialType:
                                    if (string.IsNullOrEmpty(l_impRowsplit[j]))
                                    {
                                        ret1 = false;
                                    }
                                    else
                                    {
                                        ret1 = ValidateMaterialType(l_impRowsplit[j]);
                                    }
                                    break;
                                // There is no empty check here; ValidatePanelGeometry alone
                                // decides, including for an empty action column.
                                case ExcelPA.PanelGeometry:
                                    ret1 = ValidatePanelGeometry(l_impRowsplit[j]);
                                    break;
                                // Only EPP rows are checked. There the radius may be empty, and a
                                // present value must be a positive decimal. For any other panel
                                // type the column is ignored.
                                case ExcelPA.EppRadius:
                                    if (l_impRowsplit[0] == "EPP")
                                    {
                                        if ((string.IsNullOrEmpty(l_impRowsplit[j])))
                                        {
                                            ret1 = true;
                                        }
                                        else
                                        {
                                            ret1 = ValidatePositiveDecimalValue(l_impRowsplit[j]);
                                        }
                                    }
                                    break;

                                // For Corrugated BHD rows, the web/flange value is required and is
                                // checked against the panel type. Other panel types skip it.
                                case ExcelPA.CBHDWeborFlange:
                                    if (l_impRowsplit[0] == "Corrugated BHD")
                                    {
                                        if (string.IsNullOrEmpty(l_impRowsplit[j]))
                                        {
                                            ret1 = false;
                                        }
                                        else
                                        {
                                            ret1 = ValidateWebFlange(l_impRowsplit[j], l_impRowsplit[0]);
                                        }
                                    }
                                    break;
                                // Both end values are required for Corrugated BHD rows and are
                                // checked by Validatefend together with the panel type.
                                case ExcelPA.CBHDfend_top:
                                case ExcelPA.CBHDfend_btm:
                                    if (l_impRowsplit[0] == "Corrugated BHD")
                                    {
                                        if (string.IsNullOrEmpty(l_impRowsplit[j]))
                                        {
                                            ret1 = false;
                                        }
                                        else
                                        {
                                            ret1 = Validatefend(l_impRowsplit[j], l_impRowsplit[0]);
                                        }

                                    }
                                    break;
                                // Required for "Vert. Stiff. Sideshell" rows only.
                                case ExcelPA.VSSftran:
                                    if (l_impRowsplit[0] == "Vert. Stiff. Sideshell")
                                    {
                                        if (string.IsNullOrEmpty(l_impRowsplit[j]))
                                        {
                                            ret1 = false;
                                        }
                                        else
                                        {
                                            ret1 = ValidateFtran(l_impRowsplit[j], l_impRowsplit[0]);
                                        }
                                    }
                                    break;

                                // For Side Frame rows the profile goes straight to
                                // ValidateStiffenerProfile with no empty check. The end boundary
                                // and sniped-end columns below may be empty for such rows.
                                case ExcelPA.SFStiffenerProfile:
                                    if (l_impRowsplit[0] == "Side Frame")
                                    {
                                        ret1 = ValidateStiffenerProfile(l_impRowsplit[j]);
                                    }
                                    break;
                                case ExcelPA.SFEndBoundary:
                                    if (l_impRowsplit[0] == "Side Frame")
                                    {
                                        if ((string.IsNullOrEmpty(l_impRowsplit[j])))
                                        {
                                            ret1 = true;
                                        }
                                        else
                                        {
                                            ret1 = ValidateEndboundary(l_impRowsplit[j]);
                                        }
                                    }
                                    break;
                                case ExcelPA.SFEndSniped:
                                    if (l_impRowsplit[0] == "Side Frame")
                                    {
                                        if ((string.IsNullOrEmpty(l_impRowsplit[j])))
                                        {
                                            ret1 = true;
                                        }
                                        else
                                        {
                                            ret1 = ValidateEndSniped(l_impRowsplit[j]);
                                        }
                                    }
                                    break;
                                // Opening dimensions are only checked for "Panel with Opening"
                                // rows, and they are required there, except for column 56, the
                                // distance between openings.
                                case ExcelPA.WebHeight:
                                case ExcelPA.OpeningHeight:
                                case ExcelPA.OpeningLength:
                                case ExcelPA.D1:
                                case ExcelPA.D2:
                                case ExcelPA.DistanceBetweenOpenings:
                                    if (l_impRowsplit[0] == "Panel with Opening")
                                    {
                                        // Column 56 is only required when column 55 (P1
                                        // reinforced) is exactly "Yes". Column 55 is read here as
                                        // raw text, before its own case has run. For example,
                                        // "Yes" with an empty 56 fails, while "No" with an empty
                                        // 56 passes and sets nothing. A non-empty 56 passes at
                                        // this point without ValidatePositiveDecimalValue.
                                        if (string.IsNullOrEmpty(l_impRowsplit[j]) && (j != 56))
                                        {
                                            ret1 = false;
                                        }
                                        else if (j == 56)
                                        {
                                            if ((string.IsNullOrEmpty(l_impRowsplit[j])) && (l_impRowsplit[55] == "Yes"))
                                            {
                                                ret1 = false;
                                            }
                                            else
                                            {
                                                ret1 = true;
                                            }
                                        }
                                        else
                                        {
                                            ret1 = ValidatePositiveDecimalValue(l_impRowsplit[j]);
                                        }
                                        // For a new opening, each accepted dimension is copied
                                        // into the definition by column position: 47
                                        // OpeningLength, 48 OpeningHeight, 49 WebHeight, 50 D1, 51
                                        // D2 and 56 DistanceBWO. double.Parse reads the text with
                                        // the current culture.
                                        if (ret1 &&
                                            !string.IsNullOrEmpty(l_impRowsplit[j]) &&
                                            l_impRowsplit[2] == "CREATE" && l_impRowsplit[45] == String.Empty)
                                        {
                                            if (j == 56)
                                            {
                                                pntl0.DistanceBWO.Value = double.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 47)
                                            {
                                                pntl0.OpeningLength.Value = double.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 48)
                                            {
                                                pntl0.OpeningHeight.Value = double.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 49)
                                            {
                                                pntl0.WebHeight.Value = double.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 50)
                                            {
                                                pntl0.D1.Value = double.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 51)
                                            {
                                                pntl0.D2.Value = double.Parse(l_impRowsplit[j]);
                                            }

                                        }
                                        else if (ret1 &&
                                            !string.IsNullOrEmpty(l_impRowsplit[j]) &&
                                            l_impRowsplit[2] == "" &&
                                            l_impRowsplit[45] != String.Empty)
                                        {
                                            if (j == 56)
                                            {
                                                pntl0.DistanceBWO.Value = double.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 47)
                                            {
                                                pntl0.OpeningLength.Value = double.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 48)
                                            {
                                                pntl0.OpeningHeight.Value = double.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 49)
                                            {
                                                pntl0.WebHeight.Value = double.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 50)
                                            {
                                                pntl0.D1.Value = double.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 51)
                                            {
                                                pntl0.D2.Value = double.Parse(l_impRowsplit[j]);
                                            }

                                        }
                                    }

                                    break;
                                // Required for opening rows and checked by
                                // ValidateOpeningConfiguration.
                                case ExcelPA.OpeningConfiguration:

                                    if (l_impRowsplit[0] == "Panel with Opening")
                                    {
                                        if (string.IsNullOrEmpty(l_impRowsplit[j]))
                                        {
                                            ret1 = false;
                                        }
                                        else
                                        {
                                            ret1 = ValidateOpeningConfiguration(l_impRowsplit[j]);
                                        }
                                        // The exact text "Type-1" maps to Type1, and every other
                                        // accepted value maps to Type2. This is done for new
                                        // openings here and for existing ones in the block below.
                                        if (ret1 && l_impRowsplit[2] == "CREATE" &&
                                            l_impRowsplit[45] == String.Empty)
                                        {
                                            if (l_impRowsplit[j] == "Type-1")
                                            {
                                                pntl0.OpeningConfiguration.Value = OpeningConfiguration.Type1;
                                            }
                                            else
                                            {
                                                pntl0.OpeningConfiguration.Value = OpeningConfiguration.Type2;
                                            }
                                        }
                                        if (ret1 && l_impRowsplit[2] == "" && l_impRowsplit[45] != String.Empty)
                                        {
                                            if (l_impRowsplit[j] == "Type-1")
                                            {
                                                pntl0.OpeningConfiguration.Value = OpeningConfiguration.Type1;
                                            }
                                            else
                                            {
                                                pntl0.OpeningConfiguration.Value = OpeningConfiguration.Type2;
                                            }
                                        }
                                    }
                                    break;
                                // The opening ID (column 45) and the four node IDs (57 to 60) only
                                // apply to "Panel with Opening" rows.
                                case ExcelPA.OpeningID:
                                case ExcelPA.NodeID1:
                                case ExcelPA.NodeID2:
                                case ExcelPA.NodeID3:
                                case ExcelPA.NodeID4:
                                    if (l_impRowsplit[0] == "Panel with Opening")
                                    {
                                        // Column 45 never fails here: ret1 is already true from
                                        // the start of the column loop, and no validator is called
                                        // for it in either branch.
                                        if (j == 45)
                                        {
                                            if (l_impRowsplit[2] == "CREATE" && l_impRowsplit[45] == String.Empty)
                                            {
                                                ret1 = true;
                                            }
                                        }
                                        else
                                        {
                                            // Each node ID must be present and accepted by
                                            // ValidateNodeId, which is told which node column it
                                            // is checking.
                                            if (string.IsNullOrEmpty(l_impRowsplit[j]))
                                            {
                                                ret1 = false;
                                            }
                                            else
                                            {
                                                ret1 = ValidateNodeId(l_impRowsplit[j], (ExcelPA)j);
                                            }
                                        }
                                        // Accepted node IDs replace the placeholder IDs 1 to 4
                                        // that were set while column 1 was read: column 57 goes to
                                        // node 0, 58 to node 1, 59 to node 2 and 60 to node 3.
                                        // int.Parse throws on text that is not an integer.
                                        if (ret1 && j != 45 && l_impRowsplit[2] == "CREATE" && l_impRowsplit[45] == String.Empty)
                                        {
                                            if (j == 57)
                                            {
                                                pntl0.NodeCollection[0].ID = int.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 58)
                                            {
                                                pntl0.NodeCollection[1].ID = int.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 59)
                                            {
                                                pntl0.NodeCollection[2].ID = int.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 60)
                                            {
                                                pntl0.NodeCollection[3].ID = int.Parse(l_impRowsplit[j]);
                                            }
                                        }
                                        if (ret1 && j != 45 && l_impRowsplit[2] == "" && l_impRowsplit[45] != String.Empty)
                                        {
                                            if (j == 57)
                                            {
                                                pntl0.NodeCollection[0].ID = int.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 58)
                                            {
                                                pntl0.NodeCollection[1].ID = int.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 59)
                                            {
                                                pntl0.NodeCollection[2].ID = int.Parse(l_impRowsplit[j]);
                                            }
                                            else if (j == 60)
                                            {
                                                pntl0.NodeCollection[3].ID = int.Parse(l_impRowsplit[j]);
                                            }
                                        }

                                    }
                                    break;
                                // These yes/no flags must be present and accepted by
                                // ValidateBooleanValue. The value is stored as 1 when it equals
                                // "yes" in any letter case and as 0 otherwise.
                                case ExcelPA.P1Reinforced:
                                case ExcelPA.P2Reinforced:
                                case ExcelPA.OpeningModeled:
                                case ExcelPA.SequentialOpening:
                                    if (l_impRowsplit[0] == "Panel with Opening")
                                    {
                                        if (string.IsNullOrEmpty(l_impRowsplit[j]))
                                        {
                                            ret1 = false;
                                        }
                                        else
                                        {
                                            ret1 = ValidateBooleanValue(l_impRowsplit[j]);
                                        }
                                        // The mapping is by position: 55 goes to P1Ref, 54 to
                                        // P2Ref, 52 to OpeningModeled and 53 to SequentialOpening.
                                        // The block below repeats it for existing openings.
                                        if (ret1 && l_impRowsplit[2] == "CREATE" && l_impRowsplit[45] == String.Empty)
                                        {
                                            if (j == 55)
                                            {
                                                if (l_impRowsplit[j].ToLower() == "yes")
                                                {
                                                    pntl0.P1Ref.Value = 1;
                                                }
                                                else
                                                {
                                                    pntl0.P1Ref.Value = 0;
                                                }
                                            }
                                            else if (j == 54)
                                            {
                                                if (l_impRowsplit[j].ToLower() == "yes")
                                                {
                                                    pntl0.P2Ref.Value = 1;
                                                }
                                                else
                                                {
                                                    pntl0.P2Ref.Value = 0;
                                                }
                                            }
                                            else if (j == 52)
                                            {
                                                if (l_impRowsplit[j].ToLower() == "yes")
                                                {
                                                    pntl0.OpeningModeled.Value = 1;
                                                }
                                                else
                                                {
                                                    pntl0.OpeningModeled.Value = 0;
                                                }
                                            }
                                            else if (j == 53)
                                            {
                                                if (l_impRowsplit[j].ToLower() == "yes")
                                                {
                                                    pntl0.SequentialOpening.Value = 1;
                                                }
                                                else
                                                {
                                                    pntl0.SequentialOpening.Value = 0;
                                                }
                                            }

                                        }
                                        if (ret1 && l_impRowsplit[2] == "" && l_impRowsplit[45] != String.Empty)
                                        {
                                            if (j == 55)
                                            {
                                                if (l_impRowsplit[j].ToLower() == "yes")
                                                {
                                                    pntl0.P1Ref.Value = 1;
                                                }
                                                else
                                                {
                                                    pntl0.P1Ref.Value = 0;
                                                }
                                            }
                                            else if (j == 54)
                                            {
                                                if (l_impRowsplit[j].ToLower() == "yes")
                                                {
                                                    pntl0.P2Ref.Value = 1;
                                                }
                                                else
                                                {
                                                    pntl0.P2Ref.Value = 0;
                                                }
                                            }
                                            else if (j == 52)
                                            {
                                                if (l_impRowsplit[j].ToLower() == "yes")
                                                {
                                                    pntl0.OpeningModeled.Value = 1;
                                                }
                                                else
                                                {
                                                    pntl0.OpeningModeled.Value = 0;
                                                }
                                            }
                                            else if (j == 53)
                                            {
                                                if (l_impRowsplit[j].ToLower() == "yes")
                                                {
                                                    pntl0.SequentialOpening.Value = 1;
                                                }
                                                else
                                                {
                                                    pntl0.SequentialOpening.Value = 0;
                                                }
                                            }

                                        }

                                    }

                                    break;
                                // The stiffener columns below are checked for every row type, with
                                // no empty test of their own, so each validator alone decides
                                // whether an empty value is allowed.
                                case ExcelPA.Stiff1ElemList:
                                case ExcelPA.Stiff2ElemList:
                                    ret1 = ValidateElemList(l_impRowsplit[j]);
                                    break;

                                case ExcelPA.Stiff1MaterialType:
                                case ExcelPA.Stiff2MaterialType:
                                    ret1 = ValidateMaterialType(l_impRowsplit[j]);
                                    break;
                                case ExcelPA.Stiff1CorrosionAddition:
                                case ExcelPA.Stiff1S:
                                case ExcelPA.Stiff2CorrosionAddition:
                                case ExcelPA.Stiff2S:
                                    ret1 = ValidatePositiveDecimalValue(l_impRowsplit[j]);
                                    break;
                                case ExcelPA.Stiff1StiffenerSide:
                                case ExcelPA.Stiff2StiffenerSide:
                                    ret1 = ValidateStiffenerSideValue(l_impRowsplit[j]);
                                    break;
                                case ExcelPA.Stiff1StiffenerProfile:
                                case ExcelPA.Stiff2StiffenerProfile:
                                    ret1 = ValidateStiffenerProfile(l_impRowsplit[j]);
                                    break;
                                case ExcelPA.Stiff1Endboundary:
                                case ExcelPA.Stiff2Endboundary:
                                    ret1 = ValidateEndboundary(l_impRowsplit[j]);
                                    break;
                                case ExcelPA.Stiff1EndSniped:
                                case ExcelPA.Stiff2EndSniped:
                                    ret1 = ValidateEndSniped(l_impRowsplit[j]);
                                    break;
                            }
                            // A failed column does not stop the loop, so every bad attribute of
                            // the row is logged. The "start" line is written again for each failed
                            // column, and the de-duplication at the end reduces it to one.
                            // List.Remove drops the row's position once, and later calls for the
                            // same row change nothing.
                            if (ret1 == false)
                            {
                                tw.WriteLine("Import Panel Attributes for PanelID " + l_impRowsplit[1] + " start.... ");
                                tw.WriteLine("Import Panel Attributes failed for PanelID " + l_impRowsplit[1] + " for attribute - " + (ExcelPA)j);
                                m_logger.Log("Import Panel Attributes - failed for attribute - " + (ExcelPA)j, Category.Exception, Priority.High);
                                m_IsImportFullySuccess = false;
                                // Rows with an empty panel ID are logged but not recorded, so they
                                // never get an end marker.
                                if (!string.IsNullOrEmpty(l_impRowsplit[1]))
                                {
                                    if (!failedPanelIds.Contains(l_impRowsplit[1]))
                                        failedPanelIds.Add(l_impRowsplit[1]);
                                }
                                UpdatedRowIndex.Remove(updatedImportRows[i].Key);
                            }
                            else
                            {
                                // Sorting into opening groups happens as soon as the action column
                                // (2) passes, while the row's later columns are still to be
                                // checked. In each of the three cases the position leaves
                                // UpdatedRowIndex, so the general ImportAttributes call does not
                                // write these rows; they follow their own paths further down.
                                if (j == 2 && ValidatePanelGeometry(l_impRowsplit[2]))
                                {
                                    // A new opening goes to the create group, with its definition
                                    // stored under the row's position for the create step.
                                    if (l_impRowsplit[0] == "Panel with Opening" && l_impRowsplit[2] == "CREATE"
                                        && l_impRowsplit[45] == String.Empty)
                                    {
                                        #region NewlyAddedPanelOpening
                                        UpdatedExcelOpeningRows.Add(updatedImportRows[i]);
                                        pntl0.NoelAllS = 1;
                                        pntl0.OpeningStuctureId = FEDataModel.Instance.ModelId.Value;
                                        lstUpdatedODs.Add(new KeyValuePair<int, OpeningDefinitionDataItem>(updatedImportRows[i].Key, pntl0));
                                        UpdatedRowIndex.Remove(updatedImportRows[i].Key);
                                        #endregion NewlyAddedPanelOpening
                                    }
                                    // An existing opening goes to the update group. Its position
                                    // comes back into UpdatedRowIndex only if
                                    // ValidateSingleOpening reports nothing.
                                    if (l_impRowsplit[0] == "Panel with Opening" && l_impRowsplit[2] == ""
                                        && l_impRowsplit[45] != String.Empty)
                                    {
                                        #region AttributePanelOpening
                                        UpdatedExcelOpeningAttributeRows.Add(updatedImportRows[i]);
                                        pntl0.NoelAllS = 1;
                                        pntl0.OpeningStuctureId = FEDataModel.Instance.ModelId.Value;
                                        lstUpdatedODs.Add(new KeyValuePair<int, OpeningDefinitionDataItem>(updatedImportRows[i].Key, pntl0));
                                        UpdatedRowIndex.Remove(updatedImportRows[i].Key);
                                        #endregion AttributePanelOpening
                                    }
                                    // A DELETE row with an opening ID stores no definition. Only
                                    // the row text is needed, for the unmark command.
                                    if (l_impRowsplit[0] == "Panel with Opening" && l_impRowsplit[2] == "DELETE" && l_impRowsplit[45] != String.Empty)
                                    {
                                        #region ClosingPanelOpening
                                        updatedExcelClosingRows.Add(updatedImportRows[i]);
                                        UpdatedRowIndex.Remove(updatedImportRows[i].Key);
                                        #endregion ClosingPanelOpening
                                    }
                                }
                            }
                        }
                        // The end marker is written only when some position has left
                        // UpdatedRowIndex, something has failed, and this row's panel ID is among
                        // the failed ones. failedPanelIds spans all rows, so a panel ID that
                        // failed on an earlier row also matches here.
                        if (updatedImportRows.Count() != UpdatedRowIndex.Count() && failedPanelIds.Count > 0)
                        {
                            if (failedPanelIds.Contains(l_impRowsplit[1]))
                            {
                                tw.WriteLine("Import Panel Attributes for PanelID " + l_impRowsplit[1] + " end.... ");
                            }
                        }
                    }
                }
            }

            #endregion UpdatedOpenings

            // The LogLevel app setting is passed to both ImportAttributes calls. It is 0 when the
            // setting is missing, and Int32.Parse throws when the setting is not a number.
            int logLevel = 0;
            if (ConfigurationManager.AppSettings["LogLevel"] != null)
                logLevel = Int32.Parse(ConfigurationManager.AppSettings["LogLevel"]);

            #region UpdateOpeningRows
            // Checks each existing-opening row a second time on the whole definition. First finds
            // its definition because every row in this group was stored in lstUpdatedODs under the
            // same position.
            if (UpdatedExcelOpeningAttributeRows.Count > 0)
            {
                for (int i = 0; i <= UpdatedExcelOpeningAttributeRows.Count - 1; i++)
                {
                    string PIDexcel = UpdatedExcelOpeningAttributeRows[i].Value.Split('|')[1];
                    OpeningDefinitionDataItem PD = lstUpdatedODs.Where(x => (x.Key == UpdatedExcelOpeningAttributeRows[i].Key)).First().Value;
                    IEnumerable<string> imp_result = ValidateSingleOpening(PD);

                    // Each message from ValidateSingleOpening is logged between start and end
                    // lines that name the panel ID from column 1. An opening row with no messages
                    // goes back into UpdatedRowIndex, so the following ImportAttributes call
                    // writes it with the other accepted rows.
                    if (imp_result.Count() > 0)
                    {
                        using (StreamWriter openingsLog = File.AppendText(m_TbLogFileName))
                        {
                            openingsLog.WriteLine("Updating Opening attributes failed for Panel ID: " + PIDexcel + " start");

                            foreach (var v in imp_result)
                            {
                                openingsLog.WriteLine(v);
                            }
                            openingsLog.WriteLine("Updating Opening attributes failed for Panel ID: " + PIDexcel + " end");
                        }
                        m_IsImportFullySuccess = false;
                    }
                    else
                    {
                        UpdatedRowIndex.Add(UpdatedExcelOpeningAttributeRows[i].Key);
                    }
                }
            }
            #endregion UpdateOpeningRows
            #region UpdateStiffeners
            // Writes every rawData row whose position is still in UpdatedRowIndex, together with
            // the Excel stiffener rows. A negative return counts as a failed import. The call is
            // made even when no row is left.
            if (activeAutomation.ImportAttributes(rawData, UpdatedRowIndex, ModelManager.GetProjectModel().ProjectFolder.Value, excelStiffRows, logLevel, m_TbLogFileName, excelHoleRows) < 0)
            {
                m_IsImportFullySuccess = false;
            }
            #endregion UpdateStiffeners

            #region CreateExcelOpening
            // Positions into updatedNewExcelOpeningRows rather than into rawData, used for the
            // second ImportAttributes call.
            List<int> UpdatedOpeningRowIndex = new List<int>();
            // Records whether openings_construct has been sent, so it goes out at most once per
            // run and openings_destruct can be sent exactly when it was.
            bool blopncreate_panel = false;
            List<string> updatedNewExcelOpeningRows = new List<string>();
            if (UpdatedExcelOpeningRows.Count() > 0)
            {
                // A definition that fails ValidateOpeningData is removed from the create group.
                // The i-- keeps the loop on the same index, which now holds the next row, so that
                // row is not skipped.
                for (int i = 0; i <= UpdatedExcelOpeningRows.Count - 1; i++)
                {
                    string PIDexcel = UpdatedExcelOpeningRows[i].Value.Split('|')[1];
                    OpeningDefinitionDataItem PD = lstUpdatedODs.Where(x => (x.Key == UpdatedExcelOpeningRows[i].Key)).First().Value;
                    bool import_result = ValidateOpeningData(PD, UpdatedExcelOpeningRows[i].Key, m_TbLogFileName, PIDexcel);

                    if (!import_result)
                    {
                        m_IsImportFullySuccess = false;
                        UpdatedExcelOpeningRows.Remove(UpdatedExcelOpeningRows[i]);
                        i--;
                        continue;
                    }

                    // The first opening that passes opens the openings session with
                    // openings_construct. Later openings, and the delete step, reuse the open
                    // session.
                    if (blopncreate_panel == false)
                    {
                        blopncreate_panel = true;
                        StringBuilder strMsg = new StringBuilder("csrs_panels.openings_construct" + "|");
                        m_socketServices.SendCommand(strMsg.ToString());
                    }
                    SetCBHDAttributesFromExcel(PD);

                    // The create row is rewritten as an update of the opening just made: column 1
                    // gets PD.OpeningDbId, column 45 gets the structure ID, and column 2 is
                    // emptied. For example, "Panel with Opening|12|CREATE|...|" becomes "Panel
                    // with Opening|<OpeningDbId>||...|", with a "|" after every field, so the
                    // result also ends with "|".
                    string[] rowids = UpdatedExcelOpeningRows[i].Value.Split('|');
                    rowids[1] = PD.OpeningDbId.ToString();
                    rowids[45] = (PD.OpeningStuctureId).ToString();
                    rowids[2] = "";
                    StringBuilder str = new StringBuilder();
                    for (int ik = 0; ik < rowids.Count(); ik++)
                    {
                        str.Append(rowids[ik]);
                        str.Append("|");
                    }
                    updatedNewExcelOpeningRows.Add(str.ToString());
                }
                // plot_tbb_od and the second ImportAttributes call run whenever the create group
                // was non-empty before the loop, even if every row in it was removed.
                StringBuilder strMsg_plotexcel = new StringBuilder("csrs_panels.plot_tbb_od" + "|");
                m_socketServices.SendCommand(strMsg_plotexcel.ToString());
                // Every rebuilt row is selected for import: positions 0 to n-1.
                for (var ind1 = 0; ind1 <= updatedNewExcelOpeningRows.Count() - 1; ind1++)
                {
                    UpdatedOpeningRowIndex.Add(ind1);
                }

                activeAutomation.ImportAttributes(updatedNewExcelOpeningRows, UpdatedOpeningRowIndex, ModelManager.GetProjectModel().ProjectFolder.Value, excelStiffRows, logLevel, m_TbLogFileName, excelHoleRows);
            }
            #endregion CreateExcelOpening

            #region ErrorLogHandling
            // Post-processes a non-empty log: File.ReadAllLines plus HashSet.Add keeps only the
            // first copy of each line. This merges repeated start lines and repeated failure
            // messages, and also merges repeated empty lines. The two blank lines and the note are
            // appended after this, so they are not merged away.
            FileInfo fileInfo = new FileInfo(m_TbLogFileName);
            if (fileInfo.Length > 0)
            {
                HashSet<string> previouslines = new HashSet<string>();
                File.WriteAllLines(m_TbLogFileName, File.ReadAllLines(m_TbLogFileName).Where(s => previouslines.Add(s)).ToArray());
                if (File.Exists(m_TbLogFileName))
                {
                    using (StreamWriter errorstream = File.AppendText(m_TbLogFileName))
                    {
                        errorstream.WriteLine();
                        errorstream.WriteLine();
                        errorstream.WriteLine("Note: Please refer User guide for proper inputs. ");
                    }
                }
            }
            #endregion ErrorLogHandling

            #region CloseExcelOpening
            // Every opening marked DELETE is unmarked through the openings session, which is
            // opened here if the create step did not open it. Columns 45 and 1 must both hold
            // integers, or int.Parse throws. The command carries the text of column 1.
            for (int i = 0; i <= updatedExcelClosingRows.Count - 1; i++)
            {
                string[] rowids = updatedExcelClosingRows[i].Value.Split('|');
                int rowidsod = int.Parse(rowids[45]);
                int rowidsmodeleddb = int.Parse(rowids[1]);
                if (blopncreate_panel == false)
                {
                    blopncreate_panel = true;
                    StringBuilder strMsg1 = new StringBuilder("csrs_panels.openings_construct" + "|");
                    m_socketServices.SendCommand(strMsg1.ToString());
                }
                StringBuilder strMsg2 = new StringBuilder("csrs_panels.unmark_openings" + "|");
                strMsg2.AppendFormat("{0}|", rowids[1]);
                m_socketServices.SendCommand(strMsg2.ToString());
            }
            // Closes the openings session exactly once when either the create step or the delete
            // step opened it.
            if (blopncreate_panel)
            {
                blopncreate_panel = false;
                StringBuilder strMsg1 = new StringBuilder("csrs_panels.openings_destruct" + "|");
                m_socketServices.SendCommand(strMsg1.ToString());
            }
            #endregion CloseExcelOpening

            #region GUI_colour_update
            // The highlight runs when anything was accepted, created or closed. Each position
            // still in UpdatedRowIndex is found in updatedImportRows, which holds every position
            // that can appear there, so First always has a match.
            if (UpdatedRowIndex.Count() > 0 || UpdatedOpeningRowIndex.Count() > 0 || updatedExcelClosingRows.Count() > 0)
            {
                for (int i = 0; i <= UpdatedRowIndex.Count() - 1; i++)
                {
                    string[] impRowToBeUpdatedArr = updatedImportRows.Where(value => value.Key == UpdatedRowIndex[i]).First().Value.Split('|');
                    string dbPanelId = impRowToBeUpdatedArr[1];
                    // DELETE rows are not highlighted.
                    if (impRowToBeUpdatedArr[2] != "DELETE")
                    {
                        // A row with no panel ID is matched to a database ID through
                        // excelHoleRows: the first word of column 3 is looked for among the
                        // space-separated names in column 1 of each row there, and the first match
                        // supplies column 0. For example, column 3 "P12 upper" matches "5678|P12
                        // P13" and gives 5678. Without a match an empty entry is added to the
                        // list.
                        if (dbPanelId == "")
                        {
                            string[] panelNames = impRowToBeUpdatedArr[3].Split(' ');
                            for (int j = 0; j < excelHoleRows.Count; j++)
                            {
                                string[] dbPanelData = excelHoleRows[j].Split('|');
                                if (dbPanelData[1].Split(' ').Contains(panelNames[0]))
                                {
                                    dbPanelId = dbPanelData[0];
                                    break;
                                }
                            }
                        }
                        strUpdatedIds += dbPanelId + ",";
                    }
                }
                // Because each ID is followed by a comma, Split gives one more entry than there
                // are IDs: "101,102," gives 3.
                int noOfPanels = 0;
                if (strUpdatedIds != "")
                    noOfPanels = strUpdatedIds.Split(',').Count();
                // Panel create or delete first sends csrs_panels.construct. After that, fewer than
                // 1000 counted entries are sent inline in GUISelectUpdate, while larger sets are
                // written to HighLightPanels.txt in the data model folder and only the path and
                // count are sent.
                if (tb_bcreate || tb_bdelete)
                {
                    m_socketServices.SendCommand("csrs_panels.construct" + "|");
                    if (strUpdatedIds != "")
                    {
                        if (noOfPanels < 1000)
                            m_socketServices.SendCommand("csrs_panels.GUISelectUpdate|" + strUpdatedIds + "|");
                        else
                        {
                            WriteHighlightedPanels(strUpdatedIds);
                            var hilightFilePath = FEDataModel.Instance.GetDataModelFolder() + "\\HighLightPanels.txt";
                            StringBuilder strMsgImport = new StringBuilder("csrs_panels.tb_hilight_panels" + "|");
                            strMsgImport.Append(hilightFilePath + "|");
                            strMsgImport.Append(noOfPanels.ToString() + "|");
                            m_socketServices.SendCommand(strMsgImport.ToString());
                        }
                    }
                }
                else if (tb_bopncreate)
                {
                    for (int i = 0; i <= lstUpdatedODs.Count - 1; i++)
                    {
                        strUpdatedIds += lstUpdatedODs[i].Value.OpeningDbId + ",";
                    }
                    if (noOfPanels < 1000)
                        m_socketServices.SendCommand("csrs_panels.GUISelectUpdate|" + strUpdatedIds + "|");
                    else
                    {
                        WriteHighlightedPanels(strUpdatedIds);
                        var hilightFilePath = FEDataModel.Instance.GetDataModelFolder() + "\\HighLightPanels.txt";
                        StringBuilder strMsgImport = new StringBuilder("csrs_panels.tb_hilight_panels" + "|");
                        strMsgImport.Append(hilightFilePath + "|");
                        strMsgImport.Append(noOfPanels.ToString() + "|");
                        m_socketServices.SendCommand(strMsgImport.ToString());
                    }
                }
                else if (strUpdatedIds != "")
                {
                    if (noOfPanels < 1000)
                        m_socketServices.SendCommand("csrs_panels.GUISelectUpdate|" + strUpdatedIds + "|");
                    else
                    {
                        WriteHighlightedPanels(strUpdatedIds);
                        var hilightFilePath = FEDataModel.Instance.GetDataModelFolder() + "\\HighLightPanels.txt";
                        StringBuilder strMsgImport = new StringBuilder("csrs_panels.tb_hilight_panels" + "|");
                        strMsgImport.Append(hilightFilePath + "|");
                        strMsgImport.Append(noOfPanels.ToString() + "|");
                        m_socketServices.SendCommand(strMsgImport.ToString());
                    }
                }
            }
            #endregion GUI_colour_update

            // After the import, the attribute view is refreshed if an attribute is selected: the
            // mode is switched back to Panel and OnActiveModeChanged(true) is called. The
            // placeholder entry SELECTSTRING clears the stiffener and selection flags instead of
            // reloading the flyout.
            if (m_SelectedAttribute != null)
            {
                CurrentSelection = SelectedItem?.Name;
                ActiveMode = ActiveMode.Panel;
                OnActiveModeChanged(true);
                if (SelectedItem?.Name == SELECTSTRING)
                {
                    IsStiffrSelected = false;
                    SelectedItems = false;
                }
                else
                {
                    UpdateAttributesFlyout();
                }
            }
            // Releases the automation after both ImportAttributes calls.
            activeAutomation.Dispose();

            // A message is due when any row differed from the database or when lstnewStiffeners (a
            // field, not the local newStiffRows) is non-empty. This is decided regardless of
            // whether validation succeeded.
            if (updatedImportRows.Count > 0 || lstnewStiffeners.Count > 0)
            {
                blShowMessage = true;
            }
            else
            {
                blShowMessage = false;
            }
            CsrsFrameworkHelper.Log("Import Completed", EnumCategory.Info, EnumPriority.Low);
        }
    }
}
