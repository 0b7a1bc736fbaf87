/*
 * Backs a quick panel buckling view by holding the option lists and attribute collections the view
 * binds to, five exclusive panel-type flags, and an Excel workbook with its file name. The Save
 * command writes that workbook to disk, reads the saved file's first sheet back into one
 * pipe-delimited string per data row, and hands those rows to
 * ManagedPanelAutomation.ImportAttributes. It warns the user when the import reports a negative
 * result. The Evaluate command asks for confirmation and then sends a pipe-delimited command
 * through the socket service. The constructor stores the injected services first, then fills the
 * lists, then Initialize, and binds the commands last.
 */
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Logging;
using Csrs.Common.Base;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Documents.Excel;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;

using ControlType = Csrs.StrengthAssessmentModule.ViewModel.PanelOpeningViewModel.ControlType;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class QuickBucklingViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Created empty by Initialize only when still null, so calling Initialize again keeps
        /// pairs already added.
        /// </summary>
        private List<KeyValuePair<string, string>> m_IdsToValuesPair;
        private IEventAggregator m_eventAggregator;
        private IUnityContainer m_unityContainer;
        private ILoggerFacade m_logger;
        private IDialogService m_dialogService;
        /// <summary>
        /// Carries the evaluation command built by CallPatranGetPlotPanels.
        /// </summary>
        ISocketServices m_socketServices;
        private Dictionary<string, ControlType> m_ControlTypeToIdDictionary;
        private List<KeyValuePair<string, List<KeyValuePair<string, string>>>> m_IdToItemsSourceList;
        private ObservableCollection<Attribute> m_AttributesForShowDetail;
        ObservableCollection<StiffenersModel> lstStiffeners = new ObservableCollection<StiffenersModel>();
        private string m_ElementIds, m_Stf1List, m_Stf2List, m_PanelIds;
        Attribute m_SelectedPanelType;
        ObservableCollection<Attribute> m_AttributesListCommon;
        ObservableCollection<Attribute> m_AttributesListEPP;
        ObservableCollection<Attribute> m_AttributesListCBHD;
        ObservableCollection<Attribute> m_AttributesListVSHL;
        ObservableCollection<Attribute> m_AttributesListPWOpening;
        ObservableCollection<Attribute> m_AttributesListSideFrame;
        private List<KeyValuePair<string, string>> m_AssessmentMethods;
        private List<KeyValuePair<string, string>> m_Stiffeners;
        private List<KeyValuePair<string, string>> m_AssessmentMethodsForEPP;
        private List<KeyValuePair<string, string>> m_SPBAssessmentMethods;
        private List<KeyValuePair<string, string>> m_CurvedPBList;
        private List<KeyValuePair<string, string>> m_MaterialTypes;
        private List<KeyValuePair<string, string>> m_WebFlange;
        private List<KeyValuePair<string, string>> m_Fend;
        private List<KeyValuePair<string, string>> m_EndBoundaries;
        private List<KeyValuePair<string, string>> m_EndSniped;
        private List<KeyValuePair<string, string>> m_StfItemsList;
        ObservableCollection<Attribute> m_StiffenerAttributes;
        ObservableCollection<Attribute> m_AttributesListforPanelType;
        private ObservableCollection<Attribute> m_PltAttributesForShowDetail;
        private ObservableCollection<Attribute> m_StfAttributesForShowDetail;
        /// <summary>
        /// All five panel-type flags start true, so until one setter receives true the view sees
        /// every type as selected.
        /// </summary>
        private bool m_IsPWOPanel = true;
        private bool m_IsSFPanel = true;
        private bool m_IsVSSPanel = true;
        private bool m_IsCBHDPanel = true;
        private bool m_IsEPPPanel = true;
        /// <summary>
        /// Integer ids parsed from column 1 of each imported row, in row order; ExecuteSave clears
        /// it before each read, so it reflects only the last saved sheet.
        /// </summary>
        private List<int> tb_paneldbids = new List<int>();
        private string m_fileName;
        /// <summary>
        /// Row positions marked for import; ExecuteSave adds 0 to panelrow.Count - 1 on every save
        /// without clearing, so two saves of 3 rows leave 0,1,2,0,1,2, which Distinct reduces to
        /// 0,1,2 before the import.
        /// </summary>
        private List<int> UpdatedRowIndex = new List<int>();
        private List<string> EppRows = new List<string>();
        /// <summary>
        /// Passed unchanged to ImportAttributes on each save; ExecuteSave adds nothing to it.
        /// </summary>
        private List<string> StiffenerRows = new List<string>();
        /// <summary>
        /// The workbook ExecuteSave writes to disk; it must be set before saving, and the sheet
        /// BuildAllRow_FromEPP_2021 loads back does not replace it.
        /// </summary>
        private Workbook m_workbook;
        private string m_fileNameWithoutExtension;
        private List<List<int>> m_Panels = new List<List<int>>();
        private List<int> m_SelPanelIds = new List<int>();
        private FileStream lockFileStream;
        private ObservableCollection<LoadCaseItem> m_LoadCaseIds;

        #endregion Variables

        /// <summary>
        /// The dialog service shows both the evaluation confirmation and the import warning, and
        /// the socket service receives the evaluation command.
        /// </summary>
        public QuickBucklingViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer _unityContainer, ILoggerFacade _logger, IDialogService _dialogSevice, ISocketServices socketService)
            : base(regionManager, eventAggregator)
        {
            m_eventAggregator = eventAggregator;
            m_unityContainer = _unityContainer;
            m_logger = _logger;
            m_dialogService = _dialogSevice;
            m_socketServices = socketService;
            // The attribute lists and option lists are made before the control map is read.
            FillDropDownLists();
            // InitCommands runs after the lists and the pair list exist, so both commands are
            // bound to a ready object.
            Initialize();
            InitCommands();
        }

        #region PublicProperty

        /// <summary>
        /// ExecuteSave writes whatever workbook this holds to the FileName path or to a log copy,
        /// so the two are used together.
        /// </summary>
        public Workbook Workbook
        {
            get { return m_workbook; }
            set
            {

                m_workbook = value;
                NotifyPropertyChanged("Workbook");

            }
        }

        public string FileNameWithoutExtension
        {
            get
            {
                return m_fileNameWithoutExtension;
            }
            set
            {
                m_fileNameWithoutExtension = value;
                NotifyPropertyChanged("FileNameWithoutExtension");
            }
        }

        /// <summary>
        /// ExecuteSave does nothing unless this names an existing file; when the log folder is
        /// absent the workbook is saved over it.
        /// </summary>
        public string FileName
        {
            get
            {
                return m_fileName;
            }
            set
            {
                m_fileName = value;
                NotifyPropertyChanged("FileName");
            }
        }

        public List<KeyValuePair<string, string>> SPBAssessmentMethods
        {
            get { return m_SPBAssessmentMethods; }
            set { m_SPBAssessmentMethods = value; NotifyPropertyChanged("SPBAssessmentMethods"); }
        }

        public List<KeyValuePair<string, string>> AssessmentMethods
        {
            get { return m_AssessmentMethods; }
            set { m_AssessmentMethods = value; NotifyPropertyChanged("AssessmentMethods"); }
        }
        public List<KeyValuePair<string, string>> AssessmentMethodsForEPP
        {
            get { return m_AssessmentMethodsForEPP; }
            set { m_AssessmentMethodsForEPP = value; NotifyPropertyChanged("AssessmentMethodsForEPP"); }

        }
        public List<KeyValuePair<string, string>> MaterialTypes
        {
            get { return m_MaterialTypes; }
            set { m_MaterialTypes = value; NotifyPropertyChanged("MaterialTypes"); }

        }

        public ObservableCollection<Attribute> AttributesListCommon
        {
            get { return m_AttributesListCommon; }
            set { m_AttributesListCommon = value; NotifyPropertyChanged("AttributesListCommon"); }
        }

        public ObservableCollection<Attribute> StiffenerAttributes
        {
            get { return m_StiffenerAttributes; }
            set { m_StiffenerAttributes = value; NotifyPropertyChanged("StiffenerAttributes"); }
        }
        public List<KeyValuePair<string, string>> CurvedPBList
        {
            get { return m_CurvedPBList; }
            set { m_CurvedPBList = value; NotifyPropertyChanged("CurvedPBList"); }
        }
        public List<KeyValuePair<string, string>> StfItemsList
        {
            get { return m_StfItemsList; }
            set
            {
                m_StfItemsList = value;
                NotifyPropertyChanged("StfItemsList");
            }
        }
        public List<KeyValuePair<string, string>> Fend
        {
            get { return m_Fend; }
            set { m_Fend = value; NotifyPropertyChanged("Fend"); }

        }
        public List<KeyValuePair<string, string>> WebFlange
        {
            get { return m_WebFlange; }
            set { m_WebFlange = value; NotifyPropertyChanged("WebFlange"); }

        }

        public List<KeyValuePair<string, string>> EndBoundaries
        {
            get { return m_EndBoundaries; }
            set { m_EndBoundaries = value; NotifyPropertyChanged("EndBoundaries"); }

        }

        public List<KeyValuePair<string, string>> Stiffeners
        {
            get { return m_Stiffeners; }
            set { m_Stiffeners = value; NotifyPropertyChanged("Stiffeners"); }

        }

        public List<KeyValuePair<string, string>> EndSniped
        {
            get { return m_EndSniped; }
            set { m_EndSniped = value; NotifyPropertyChanged("EndSniped"); }
        }
        public ObservableCollection<Attribute> AttributesListforPanelType
        {
            get { return m_AttributesListforPanelType; }
            set { m_AttributesListforPanelType = value; NotifyPropertyChanged("AttributesListforPanelType"); }
        }

        public QuickBucklingModel SinglePanelBucklingModel { get; set; }

        /// <summary>
        /// Setting true clears the other four flags on their fields directly, so their setters do
        /// not run. Setting false clears only this flag and can leave all five false. All five
        /// notifications are raised so every bound flag refreshes.
        /// </summary>
        public bool IsEPPPanel
        {
            get { return m_IsEPPPanel; }
            set
            {
                // An unchanged value returns early and raises no notifications.
                if (value == m_IsEPPPanel)
                    return;

                m_IsEPPPanel = value;

                if (m_IsEPPPanel)
                    m_IsCBHDPanel = m_IsVSSPanel = m_IsPWOPanel = m_IsSFPanel = false;

                NotifyPropertyChanged("IsCBHDPanel");
                NotifyPropertyChanged("IsEPPPanel");
                NotifyPropertyChanged("IsVSSPanel");
                NotifyPropertyChanged("IsPWOPanel");
                NotifyPropertyChanged("IsSFPanel");
            }
        }

        /// <summary>
        /// Same exclusive pattern as IsEPPPanel: true here clears the EPP, VSS, PWO and SF flags.
        /// </summary>
        public bool IsCBHDPanel
        {
            get { return m_IsCBHDPanel; }
            set
            {
                if (value == m_IsCBHDPanel)
                    return;

                m_IsCBHDPanel = value;

                if (m_IsCBHDPanel)
                    m_IsEPPPanel = m_IsVSSPanel = m_IsPWOPanel = m_IsSFPanel = false;

                NotifyPropertyChanged("IsCBHDPanel");
                NotifyPropertyChanged("IsEPPPanel");
                NotifyPropertyChanged("IsVSSPanel");
                NotifyPropertyChanged("IsPWOPanel");
                NotifyPropertyChanged("IsSFPanel");
            }
        }

        /// <summary>
        /// Same exclusive pattern: true here clears the EPP, CBHD, PWO and SF flags.
        /// </summary>
        public bool IsVSSPanel
        {
            get { return m_IsVSSPanel; }
            set
            {
                if (value == m_IsVSSPanel)
                    return;

                m_IsVSSPanel = value;

                if (m_IsVSSPanel)
                    m_IsEPPPanel = m_IsCBHDPanel = m_IsPWOPanel = m_IsSFPanel = false;

                NotifyPropertyChanged("IsCBHDPanel");
                NotifyPropertyChanged("IsEPPPanel");
                NotifyPropertyChanged("IsVSSPanel");
                NotifyPropertyChanged("IsPWOPanel");
                NotifyPropertyChanged("IsSFPanel");
            }
        }

        /// <summary>
        /// Same exclusive pattern: true here clears the EPP, CBHD, PWO and VSS flags.
        /// </summary>
        public bool IsSFPanel
        {
            get { return m_IsSFPanel; }
            set
            {
                if (value == m_IsSFPanel)
                    return;

                m_IsSFPanel = value;

                if (m_IsSFPanel)
                    m_IsEPPPanel = m_IsCBHDPanel = m_IsPWOPanel = m_IsVSSPanel = false;

                NotifyPropertyChanged("IsCBHDPanel");
                NotifyPropertyChanged("IsEPPPanel");
                NotifyPropertyChanged("IsVSSPanel");
                NotifyPropertyChanged("IsPWOPanel");
                NotifyPropertyChanged("IsSFPanel");
            }
        }

        /// <summary>
        /// Same exclusive pattern: true here clears the EPP, CBHD, SF and VSS flags.
        /// </summary>
        public bool IsPWOPanel
        {
            get { return m_IsPWOPanel; }
            set
            {
                if (value == m_IsPWOPanel)
                    return;

                m_IsPWOPanel = value;

                if (m_IsPWOPanel)
                    m_IsEPPPanel = m_IsCBHDPanel = m_IsSFPanel = m_IsVSSPanel = false;

                NotifyPropertyChanged("IsCBHDPanel");
                NotifyPropertyChanged("IsEPPPanel");
                NotifyPropertyChanged("IsVSSPanel");
                NotifyPropertyChanged("IsPWOPanel");
                NotifyPropertyChanged("IsSFPanel");
            }
        }
        public ObservableCollection<Attribute> AttributesForShowDetail
        {
            get { return m_AttributesForShowDetail; }
            set { m_AttributesForShowDetail = value; NotifyPropertyChanged("AttributesForShowDetail"); }
        }

        public string PanelIds
        {
            get { return m_PanelIds; }
            set { m_PanelIds = value; NotifyPropertyChanged("PanelIds"); }
        }

        public string ElementIds
        {
            get { return m_ElementIds; }
            set { m_ElementIds = value; NotifyPropertyChanged("ElementIds"); }
        }

        public string Stf1List
        {
            get { return m_Stf1List; }
            set
            {
                m_Stf1List = value;
                NotifyPropertyChanged("Stf1List");
            }
        }

        public string Stf2List
        {
            get { return m_Stf2List; }
            set
            {
                m_Stf2List = value;
                NotifyPropertyChanged("Stf2List");
            }
        }

        public ObservableCollection<Attribute> AttributesListEPP
        {
            get { return m_AttributesListEPP; }
            set { m_AttributesListEPP = value; NotifyPropertyChanged("AttributesListEPP"); }
        }

        public Attribute SelectedPanelType
        {
            get { return m_SelectedPanelType; }
            set { m_SelectedPanelType = value; NotifyPropertyChanged("SelectedPanelType"); }
        }

        public ObservableCollection<Attribute> AttributesListCBHD
        {
            get { return m_AttributesListCBHD; }
            set { m_AttributesListCBHD = value; NotifyPropertyChanged("AttributesListCBHD"); }
        }

        public ObservableCollection<Attribute> AttributesListSideFrame
        {
            get { return m_AttributesListSideFrame; }
            set { m_AttributesListSideFrame = value; NotifyPropertyChanged("AttributesListSideFrame"); }
        }

        public ObservableCollection<Attribute> AttributesListVSHL
        {
            get { return m_AttributesListVSHL; }
            set { m_AttributesListVSHL = value; NotifyPropertyChanged("AttributesListVSHL"); }
        }

        public ObservableCollection<Attribute> AttributesListPWOpening
        {
            get { return m_AttributesListPWOpening; }
            set { m_AttributesListPWOpening = value; NotifyPropertyChanged("AttributesListPWOpening"); }
        }
        public ObservableCollection<Attribute> PlateAttributesForShowDetail
        {
            get { return m_PltAttributesForShowDetail; }
            set { m_PltAttributesForShowDetail = value; NotifyPropertyChanged("PlateAttributesForShowDetail"); }
        }

        public ObservableCollection<Attribute> StiffenerAttributesForShowDetail
        {
            get { return m_StfAttributesForShowDetail; }
            set { m_StfAttributesForShowDetail = value; NotifyPropertyChanged("StiffenerAttributesForShowDetail"); }
        }

        #endregion PublicProperty

        #region Commands

        public DelegateCommand<object> SaveCommand { get; set; }

        public DelegateCommand EvaluateCommand { get; set; }

        #endregion Commands

        /// <summary>
        /// Public and repeatable: it creates the pair list only when absent.
        /// </summary>
        public void Initialize()
        {
            if (m_IdsToValuesPair == null)
            {
                m_IdsToValuesPair = new List<KeyValuePair<string, string>>();
            }
        }

        private void InitCommands()
        {
            // CanSave decides when Save is enabled, while Evaluate is always enabled because
            // CanExecuteEvaluation returns true.
            SaveCommand = new DelegateCommand<object>(ExecuteSave, CanSave);
            EvaluateCommand = new DelegateCommand(ExecuteBucklingEvaluation, CanExecuteEvaluation);
        }

        private bool CanExecuteEvaluation()
        {
            return true;
        }

        private void ExecuteBucklingEvaluation()
        {
            // Nothing is sent unless the user answers Yes.
            if (m_dialogService.ShowMessageBox("Panel Buckling", "Are you sure you want to execute evaluation procedure?",
                      MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                CallPatranGetPlotPanels();
            }
        }

        private void CallPatranGetPlotPanels()
        {
            // The command is a name followed by pipe-terminated arguments, here the single value
            // 16, giving csrs_panels.get_plot_panels|16|.
            var buff = new StringBuilder("csrs_panels.get_plot_panels|");
            buff.AppendFormat("{0}|", 16);

            // The command is only sent here; no reply is read.
            m_socketServices.SendCommand(buff.ToString());
        }

        /// <summary>
        /// The command parameter is not used.
        /// </summary>
        private void ExecuteSave(object parameter)
        {
            // The edited workbook is saved over the bound file, or, where the project's TB log
            // folder exists, as a new log copy of it (a GUID name), whose rows are read back.
            String tbpath = TBLogFolder;
            // With no existing file at FileName, nothing is saved or imported and no message is
            // shown.
            if (File.Exists(FileName))
            {
                string sourcefile = FileName;
                if (Directory.Exists(tbpath))
                {
                    // The N format gives 32 hex digits without hyphens, so each save writes a
                    // fresh TB_<digits>_EPP.xlsx and earlier log copies remain.
                    sourcefile = Path.Combine(tbpath, "TB_" + Guid.NewGuid().ToString("N") + "_EPP.xlsx");
                }
                // The format is set before saving so the written file is an Excel 2007 workbook
                // matching the .xlsx name.
                Workbook.SetCurrentFormat(WorkbookFormat.Excel2007);
                Workbook.Save(sourcefile);
                List<string> panelrow = new List<string>();
                panelrow = new List<string>();
                panelrow.Clear();
                // Cleared because BuildAllRow_FromEPP_2021 only appends ids.
                tb_paneldbids.Clear();
                // Rows are read from the file just written rather than from the in-memory
                // workbook. If that file fails the column check, panelrow stays empty and an empty
                // import follows.
                BuildAllRow_FromEPP_2021(ref panelrow, sourcefile);
                ManagedPanelAutomation panelautomation = new ManagedPanelAutomation();
                List<KeyValuePair<int, string>> panel_list = new List<KeyValuePair<int, string>>();
                // Every row read back is marked for import.
                for (int lp = 0; lp < panelrow.Count; lp++)
                {
                    UpdatedRowIndex.Add(lp);
                }
                // Each index is paired with its row text, but only the distinct indices reach
                // ImportAttributes; the full row list goes in separately as panelrow.
                for (int ict = 0; ict <= UpdatedRowIndex.Count - 1; ict++)
                {
                    panel_list.Add(new KeyValuePair<int, string>(UpdatedRowIndex[ict], panelrow[UpdatedRowIndex[ict]]));
                }
                // The rows go back into the panels the rule engine holds.
                if (panelautomation.ImportAttributes(panelrow, panel_list.Select(p => p.Key).Distinct().ToList(), Csrs.DataModelModule.ModelManager.GetProjectModel().ProjectFolder.Value,
                        StiffenerRows, 0, Path.Combine(tbpath, "TB_Import.log"), new List<string>()) < 0)
                {
                    // A negative return from ImportAttributes counts as a partial failure, and the
                    // message points to the log written under the log folder.
                    m_dialogService.ShowMessageBox("Quick Buckling", "Some rows could not be imported, see " + Path.Combine(tbpath, "TB_Import.log"), MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                // Released once the import and any warning are done.
                panelautomation.Dispose();
            }
        }

        /// <summary>
        /// Reads the first sheet of the file and turns each data row into a pipe-delimited string
        /// appended to panelrow. Column 37's value is moved forward to become the first of eight
        /// fields inserted after column 20. Column 1 ids are collected in tb_paneldbids.
        /// </summary>
        private void BuildAllRow_FromEPP_2021(ref List<string> panelrow, string FilePath)
        {
            string filepath = FilePath;
            // A missing file leaves panelrow and tb_paneldbids unchanged.
            if (!File.Exists(filepath)) return;
            WorkbookLoadOptions loadOptions = new WorkbookLoadOptions();
            // Workbook here resolves to the Infragistics type's static Load, so a separate
            // workbook is loaded and the Workbook property is untouched.
            Worksheet work_sheet = Workbook.Load(filepath, loadOptions).Worksheets[0];
            int rowloop = work_sheet.Rows.Count();
            // 61 passes per row: 21 fields for columns 0 to 20, 8 placeholder fields, 16 for
            // columns 21 to 36, one for column 37, and 15 trailing empty fields.
            int cellloop = 61;
            // Data starts at row index 3, and rows 0 to 2 are not read as panels.
            int i = 3;
            const int ColumnCountForPanel = 37;
            // Row index 1 is the format check: its cell count minus one must be 37, so 38 cells,
            // or the user is warned and no rows are read. A sheet with at most one row skips the
            // check and yields nothing, since the loop starts at 3.
            if (work_sheet.Rows.Count() > 1 && work_sheet.Rows[1].Cells.Count() - 1 != ColumnCountForPanel)
            {
                m_dialogService.ShowMessageBox("Panel & Opening Definition", "Invalid EPP file selected!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            for (int a = i; a < rowloop; a++)
            {
                string row = "";
                // Filled from column 1 and added to tb_paneldbids; -1 only until that column is
                // parsed.
                int from_ref_table_position = -1;
                // String position where column 37's value is later inserted, recorded on pass 21.
                int weldStart = 0;
                // The sheet column being read; once the eight placeholders are written it lags ij
                // by 8, because those passes do not advance it.
                int TmpColumnCounter = 0;
                // Set only by a missing cell at column 1, and read only at column 2.
                bool isPreceedingCellEmpty = false;

                // Rows whose first cell or its value is null add no entry, so panelrow positions
                // count only the rows kept.
                if (work_sheet.Rows[a] != null && work_sheet.Rows[a].Cells[0] != null && work_sheet.Rows[a].Cells[0].Value != null)
                {
                    for (int ij = 0; ij < cellloop; ij++)
                    {
                        // CellVal holds the row, which was already checked as non-null, so the
                        // empty path below is reached through the cell check.
                        Object CellVal = work_sheet.Rows[a];

                        // After column 37 is consumed on pass 45, the counter stays at 38, and
                        // each of the remaining 15 passes adds an empty field.
                        if (TmpColumnCounter > ColumnCountForPanel)
                        {
                            row = row ?? "";
                            row += "|";
                        }
                        else
                        {
                            if (CellVal == null || work_sheet.Rows[a].Cells[TmpColumnCounter] == null)
                            {                             
                                // A missing cell at column 1 adds an empty field and sets the
                                // flag. A missing cell at column 2 right after it then adds
                                // nothing, so that pair yields one field instead of two.
                                if (TmpColumnCounter == 1)
                                {
                                    isPreceedingCellEmpty = true;
                                    row = row ?? "";
                                    row += "|";
                                }
                                else if (TmpColumnCounter == 2 && isPreceedingCellEmpty) { }
                                else
                                {
                                    row = row ?? "";
                                    row += "|";
                                }
                                TmpColumnCounter++;
                                continue;
                            }

                            // Passes 21 to 28 add eight empty fields without reading a cell or
                            // advancing the counter, so column 21 is read on pass 29. After
                            // columns 0 to 20 the row is "c0|...|c20|", and weldStart is its
                            // length.
                            if (ij > 20 && ij < 29)
                            {
                                if (ij == 21) weldStart = row.Length;
                                row = row ?? "";
                                row += "|";
                                continue;
                            }
                            else
                            {
                                // Column 37 is read on pass 45. Its value is inserted at
                                // weldStart, so the row becomes "c0|...|c20|v37||||||||c21|...",
                                // and v37 lands in field 21 followed by seven empty fields. Its
                                // own pipe is still appended, keeping the count at 61.
                                if (TmpColumnCounter == ColumnCountForPanel)
                                {
                                    // Handle null or empty values from Excel Cells
                                    if (work_sheet.Rows[a].Cells[TmpColumnCounter].Value == null)
                                    {
                                        row = row ?? "";
                                        row += "|";                             
                                    }
                                    else
                                    {
                                        string mystring = work_sheet.Rows[a].Cells[TmpColumnCounter].Value.ToString();
                                        row = row.Insert(weldStart, mystring);
                                        row += "|";
                                    }
                                    TmpColumnCounter++;
                                    continue;
                                }
                               // Handle null or empty values from Excel Cells
                                else if (work_sheet.Rows[a].Cells[TmpColumnCounter].Value == null)
                                {
                                    // A null value in any other column becomes an empty field.
                                    string cellValue = "";
                                    row += cellValue; 
                                    row += "|";
                                    TmpColumnCounter++;
                                    continue;
                                }
                                string column = work_sheet.Rows[a].Cells[TmpColumnCounter].Value.ToString();
                                if(TmpColumnCounter == 1)
                                {
                                    // Column 1 must hold integer text; Int32.Parse throws a
                                    // FormatException on anything else, which leaves this method
                                    // and ExecuteSave.
                                    from_ref_table_position = Int32.Parse(column);
                                    tb_paneldbids.Add(from_ref_table_position);

                                }
                                TmpColumnCounter++;
                                row += column;
                                row += "|";
                            }
                        }
                    }
                    // Every kept row adds exactly one entry, even when all of its cells after
                    // column 0 are empty.
                    panelrow.Add(row);
                }
            }
        }
    }
}
