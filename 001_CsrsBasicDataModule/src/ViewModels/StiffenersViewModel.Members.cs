using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Csrs.BasicDataModule.Views;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;
using Microsoft.Practices.Prism.Commands;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Members of the stiffener library screen that its pieces use and none of them holds: the
    /// resource sets, the commands, the moves between the master and the project library, and the
    /// state of the multi-stiffener and PMA rows.
    /// </summary>
    public partial class StiffenersViewModel
    {
        public IResourceProvider ResourceProvider { get => m_ResourceProvider; set => m_ResourceProvider = value; }
        public IResourceProvider ResourceProviderError { get => m_ResourceProviderError; set => m_ResourceProviderError = value; }
        public IResourceProvider ResourceProviderLabel { get => m_ResourceProviderLabel; set => m_ResourceProviderLabel = value; }

        /// <summary>The profile type of the stiffener being entered or edited.</summary>
        private StiffenerProfileType m_StiffenerProfileType;
        public StiffenerProfileType StiffenerProfileType { get => m_StiffenerProfileType; set => m_StiffenerProfileType = value; }
        /// <summary>The stiffeners selected in the library grids.</summary>
        public ObservableCollectionExtention<StiffenersModel> SelectedStiffenerCollection
        {
            get { return m_selectedStiffenerCollection ?? (m_selectedStiffenerCollection = new ObservableCollectionExtention<StiffenersModel>()); }
            set { m_selectedStiffenerCollection = value; OnPropertyChanged("SelectedStiffenerCollection"); }
        }
        /// <summary>The library number of the PMA or multi-stiffener whose web stiffeners are edited.</summary>
        public int WebStiffId { get; set; }

        /// <summary>The selected profile type (under the name the user-defined pieces use).</summary>
        public StiffenerProfileType SelectedStiffenerType { get => SelectedStiffType; set => SelectedStiffType = value; }
        /// <summary>The web depth shown for the user-defined profile (none for a C5 plate).</summary>
        public double WebDepth { get; set; } = 530;
        /// <summary>The library the screen lists: the master stiffeners.</summary>
        public ObservableCollectionExtention<StiffenersModel> LibraryList
        {
            get { return MasterStiffenerCollection ?? (MasterStiffenerCollection = new ObservableCollectionExtention<StiffenersModel>()); }
        }
        public bool IsMasterLibrary { get; set; }
        /// <summary>A double click in the master grid fell outside any row.</summary>
        public bool IsDoubleClicked { get; set; }
        /// <summary>The libraries imported into the screen's explorer bar.</summary>
        public ObservableCollection<object> explorerBar { get; } = new ObservableCollection<object>();
        /// <summary>The panels' height (the grid height).</summary>
        public string Height { get => GridHeight; set => GridHeight = value; }

        /// <summary>The dimensions and description of the stiffener drawn in the bitmap.</summary>
        public StiffenersModel BitmapValues => m_bitmapValues ?? (m_bitmapValues = new StiffenersModel());
        public ObservableCollectionExtention<StiffenersModel> DummyTableProperties => DescriptionTable;
        /// <summary>The stiffeners selected in the library grid.</summary>
        public ObservableCollection<StiffenersModel> SelectedStiffeners { get; set; } = new ObservableCollection<StiffenersModel>();
        public StiffenerProfileType SelectedProfileType => SelectedStiffType;

        /// <summary>
        /// The description the screen generates for a PMA from the drawing: angle x web height +
        /// web thickness x flange width, " PMA" and the suffix (30, 200, 10, 100, "#2" give
        /// "30x200+10x100 PMA#2").
        /// </summary>
        private string BuildPMADescription(StiffenerProfileType profileType, string suffix)
        {
            return BitmapValues.Angle.Value + "x" + BitmapValues.WebHeight.Value + "+" + BitmapValues.WebThickness.Value + "x" + BitmapValues.FlangeWidth.Value + " PMA" + suffix;
        }

        private void SetPMADescription(StiffenersModel stiffener, string suffix)
        {
            stiffener.Description.Value = BuildPMADescription(stiffener.ProfileType.Value, suffix);
        }

        /// <summary>Keeps the Alt shortcut the screen received.</summary>
        public void CaptureKeyPress(string key)
        {
            m_keypressed = key;
        }

        /// <summary>The screen's mode ("Initialize" when it starts again from the master list).</summary>
        public string SelectedMode { get; set; }
        public bool IsStiffenersLoaded { get; set; }
        public bool IsResetCollection { get => m_isResetCollection; set => m_isResetCollection = value; }
        public bool IsInitialDataSet { get; set; }
        public bool IsStfBtnEnabled { get; set; }
        public bool IsProgress { get; set; }
        /// <summary>The resource drawing of the selected stiffener (the graphics view hands it over).</summary>
        public Csrs.Modeler.Sketcher.ResourceViewport resourceViewport { get => m_viewport; set => m_viewport = value; }
        /// <summary>The stiffener library screen, the view in the main region.</summary>
        public BaseView view => GetCurrentViewInMainRegion() as BaseView;
        /// <summary>The graphics view of the selected stiffener.</summary>
        public StiffenerGraphicsView GraphicsView { get; set; }

        /// <summary>The column values of the multi-stiffener and PMA row being entered.</summary>
        private readonly MultiStiffenerColumns mSColumns = new MultiStiffenerColumns();
        /// <summary>The PMAs and stiffeners built from the entered rows, newest last.</summary>
        private readonly List<object> mSColKuskaFeatures = new List<object>();
        private readonly List<object> StiffenersColKuskaFeatures = new List<object>();
        private readonly List<object> mSColFeatures = new List<object>();
        private readonly List<StiffenersModel> m_addedStiffeners = new List<StiffenersModel>();

        /// <summary>The PMA rows (the web stiffeners of the PMA being entered).</summary>
        public ObservableCollectionExtention<StiffenerModelPMA> PMAStiffenerCollection
        {
            get { return m_pMA.PMACollection ?? (m_pMA.PMACollection = new ObservableCollectionExtention<StiffenerModelPMA>()); }
        }

        private void RegisterCommands()
        {
            ItemsMoveCommand = new DelegateCommand<object>(ExecuteItemsMoveCommand);
            OnLostFocus = new DelegateCommand<object>(ExecuteItemsLostFocus);
            ButtonSelectedCommand = new DelegateCommand<object>(ExecuteButtonSelection);
            ReturnCommand = new DelegateCommand<object>(ExecuteReturnCommand);
            StiffenersModelEntites.ItemChanged += UserDefinedCollection_ItemChanged;
            Initialize();
        }

        /// <summary>The project library is the open file's own stiffener collection: it is saved with the file.</summary>
        private void OnSaveHandler(SaveEventArgs args)
        {
        }

        /// <summary>
        /// The first stiffener selected in the grid the selection came from (m_sender) becomes the
        /// selected stiffener, and its profile type the selected type.
        /// </summary>
        private void FetchMaterialType()
        {
            var selection = m_sender == "Master" ? SelectedMasterStiffeners : SelectedProjectStiffeners;
            var stiffener = selection?.OfType<StiffenersModel>().FirstOrDefault();
            if (stiffener != null)
            {
                m_SelectedStiffener = stiffener;
                SelectedStiffType = stiffener.ProfileType.Value;
            }
        }

        /// <summary>The picture of the selected profile type, from the stiffener images.</summary>
        public string StiffenerImagePath { get; private set; }

        private void ImagePath()
        {
            StiffenerImagePath = "/Csrs.Resources;component/Images/Stiffeners/" + m_StiffenerType + ".png";
            OnPropertyChanged("StiffenerImagePath");
        }

        /// <summary>The type combo shows for the countries with a catalogue, not for user-defined profiles.</summary>
        private void IsComboVisibile()
        {
            IsComboVisible = m_selectedCountry != EnumCountry.UserDefined && m_selectedCountry != EnumCountry.NoneCountry;
        }

        /// <summary>The master row selected in the grid.</summary>
        private object m_selectedRow
        {
            get { return SelectedMasterStiffeners?.FirstOrDefault(); }
        }

        /// <summary>Lists the master stiffeners of the selected country and type.</summary>
        private void m_filterCountry()
        {
            MasterStiffenerCollection = MasterStiffenerCollection;
        }

        private List<StiffenersModel> GetAddedStiffeners()
        {
            return m_addedStiffeners;
        }

        /// <summary>The designation a PMA gets from its profile type and its dimensions.</summary>
        private string GetFeatures(StiffenerProfileType profileType, string designation)
        {
            return profileType + designation;
        }

        private bool IsButtonSelected(string buttonName)
        {
            return m_btnSelected == buttonName;
        }

        private string GetMessage(string key)
        {
            return ResourceProviderError.GetString(key) ?? key;
        }

        /// <summary>Nothing can be moved while the library is being emptied.</summary>
        private void DisableStiffenersUIControls()
        {
            IsStfBtnEnabled = false;
        }

        /// <summary>The stiffeners the project library lost are no longer selected.</summary>
        private void RemoveAllStiffenerEvent()
        {
            SelectedProjectStiffeners?.Clear();
        }

        /// <summary>The stiffeners left in the project library make up the graphics again.</summary>
        private void AddStiffenersInModel()
        {
            IsStiffenersLoaded = ProjectStiffenerCollection.Count > 0;
        }

        private void RemoveStiffener(int id)
        {
            ProjectStiffenerCollection.Remove(ProjectStiffenerCollection.FirstOrDefault(p => p.Id == id));
        }

        /// <summary>The selected master stiffeners move into the project library (FilterDuplicateAndAppend).</summary>
        private void MoveItemsRight()
        {
            FilterDuplicateAndAppend();
        }

        /// <summary>Every master stiffener moves into the project library (RemoveDuplicateStiff).</summary>
        private void MoveItemsRightAll()
        {
            RemoveDuplicateStiff();
        }

        private void MoveItemsLeft()
        {
            foreach (StiffenersModel stiffener in SelectedProjectStiffeners?.OfType<StiffenersModel>().ToList() ?? new List<StiffenersModel>())
            {
                ProjectStiffenerCollection.Remove(stiffener);
            }
        }

        private void MoveItemsLeftAll()
        {
            ProjectStiffenerCollection.Clear();
        }

        // The two library grids under the names the duplicate filter uses: the project stiffeners
        // and the master list they are taken from, its selected rows and its active record.
        public ObservableCollectionExtention<StiffenersModel> Stiffeners => ProjectStiffenerCollection;
        public ObservableCollectionExtention<StiffenersModel> Original => LibraryList;
        public ObservableCollection<object> SelectedItems
        {
            get { return SelectedMasterStiffeners ?? (SelectedMasterStiffeners = new ObservableCollection<object>()); }
            set { SelectedMasterStiffeners = value; }
        }
        public List<object> ActiveRecords { get; set; }
        /// <summary>The chosen stiffeners a move left behind as duplicates.</summary>
        public List<object> PendingItems { get; } = new List<object>();
        /// <summary>The library numbers of the web stiffeners of the PMAs moved.</summary>
        private readonly Queue<int> m_webStiffenerQueue = new Queue<int>();
        /// <summary>The master grid's rows: a new row is a new blank stiffener of the master list.</summary>
        private MasterGridRows gridRoot => new MasterGridRows(Original);

        private void Queue(DataAttribute<int> pid)
        {
            m_webStiffenerQueue.Enqueue(pid.Value);
        }

        /// <summary>The project stiffeners made for the PMA (its web stiffeners, of its name) leave the project list.</summary>
        private void RemovedFromStiffenerList(PMA pma)
        {
            foreach (StiffenersModel stiffener in Stiffeners.Where(p => p != pma && p.Name == pma.Name).ToList())
            {
                Stiffeners.Remove(stiffener);
            }
        }

        private class MasterGridRows
        {
            private readonly ObservableCollectionExtention<StiffenersModel> m_rows;

            public MasterGridRows(ObservableCollectionExtention<StiffenersModel> rows)
            {
                m_rows = rows;
            }

            public void AddNew()
            {
                m_rows.Add(new StiffenersModel());
            }
        }

        internal sealed partial class PmaNameFilter
        {
            /// <summary>The PMA whose web stiffener rows the names are taken from.</summary>
            public PMA PmaResource;
        }

        /// <summary>The depth and the web and flange sizes of the multi-stiffener or PMA row being entered.</summary>
        // The library buttons' state (ExecuteButtonSelection): which library is open, whether the
        // import frame shows, and whether the steel or the user-defined units, catalogues and areas are on.
        public bool IsMasterSelected { get => IsMasterChecked; set => IsMasterChecked = value; }
        public bool IsMasterStiffenerClicked { get => IsMasterChecked; set => IsMasterChecked = value; }
        public bool IsUserDefinedStiffenerClicked { get => IsUsrDefChecked; set => IsUsrDefChecked = value; }
        public bool IsStiffenerImportFrameOpen { get; set; }
        public bool IsSteelUSelected { get; set; }
        public bool IsUserDefinedUSelected { get; set; }
        public bool IsSteelUCSelected { get; set; }
        public bool IsUserDefinedUCSelected { get; set; }
        public bool IsSteelAreasSelected { get; set; }
        public bool IsUserDefinedAreasSelected { get; set; }
        /// <summary>The view the screen shows ("Bitmaps" sends it back to the drawing of the stiffener being entered).</summary>
        public string SelectedButton { get => m_btnSelected; set => m_btnSelected = value; }
        /// <summary>The libraries imported into the explorer bar (emptied when the import starts again).</summary>
        public ObservableCollection<object> ImportedStiffeners => explorerBar;
        /// <summary>The project's multi-stiffeners, newest last.</summary>
        public IEnumerable<StiffenersModel> MultiStiffenerItems => ProjectStiffenerCollection.OfType<MultiStiffenerModel>();

        /// <summary>The master library lists the stiffeners of the selected country and type again.</summary>
        private void OneProfilewiseSelection()
        {
            m_filterCountry();
        }

        /// <summary>An import reads steel stiffeners: the steel units are on.</summary>
        private void SteelStiffenerSelection()
        {
            IsSteelUSelected = true;
            IsUserDefinedUSelected = false;
        }

        /// <summary>The copy being saved is the stiffener the project grid shows selected.</summary>
        private void ModelStiffenerSelection()
        {
            m_sender = "Project";
        }

        /// <summary>A save goes with the file: the screen keeps that a save was asked for.</summary>
        private void SaveCode()
        {
            m_isSaveClicked = true;
        }

        /// <summary>
        /// Calc: the stiffener calculator works out the section properties of the profile drawn in
        /// the bitmap from its dimensions (area, moment of inertia and the height of its neutral axis).
        /// </summary>
        private void SteelMasterOptionsCmd()
        {
            CalculateSection(BitmapValues, SelectedStiffType);
        }

        /// <summary>The calculator works out the section of the stiffener, as a profile of the type, from its dimensions.</summary>
        private void CalculateSection(StiffenersModel stiffener, StiffenerProfileType profileType)
        {
            var calculator = InternalApplication ?? (InternalApplication = m_unityContainer.Resolve<Csrs.StiffenerLibrary.IInternalApplicationInterface>("StiffenerCalculatorAPI"));
            calculator.ClearInputs();
            calculator.SetProfileInput((Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType)(int)profileType,
                stiffener.TW.Value, stiffener.DW.Value, stiffener.BF.Value, stiffener.TF.Value,
                stiffener.R1.Value, stiffener.R2.Value, stiffener.R3.Value, stiffener.Theta.Value);
            calculator.CalculateStiffenerProperties();
            SetSectionProperties(stiffener);
        }

        /// <summary>Save: the stiffener edited is saved into the project library (SaveStiffners); the library goes with the file.</summary>
        private void SaveMasterOptionsCmd()
        {
            SaveStiffners();
            SaveCode();
        }

        /// <summary>Save as: a multi-stiffener selected in the project library is copied under a new name.</summary>
        private void SaveAsMasterOptionsCmd()
        {
            var multiStiffener = SelectedStiffeners.LastOrDefault() as MultiStiffenerModel;
            if (multiStiffener != null)
            {
                SaveAsMultiStiffeners(multiStiffener);
            }
        }

        // The removal and adding of library stiffeners (RemoveStiffenersFromProjlib, AddAllStiffenersToProjlib):
        // the view the screen shows, whether a message is up, the copy of the project's first stiffener,
        // and the drawing of the project's stiffeners.
        private string m_ViewName;
        private bool m_DiaplayMessageDialog;
        private StiffenersModel s2StiffenersModel;
        private readonly StiffenerDrawingModel FEsmModel = new StiffenerDrawingModel();
        /// <summary>Whether the grid's buttons and the "treat flanges and web" check are enabled, and the section's input status.</summary>
        public bool IsGridBtnEnabled { get; set; }
        public bool IsTreatFlangesAndWebEnabled { get; set; }
        public string EffectiveSectionStatus { get; private set; }

        /// <summary>The project library changed: the drawing follows it.</summary>
        private void ProjectStiffenerCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            AddStiffenersInModel();
        }

        /// <summary>The removal asked about: the screen is removing stiffeners while the question is up.</summary>
        private void ConfirmSelectedStiffnerDialog()
        {
            m_DiaplayMessageDialog = true;
        }

        private void DisableLocalModel()
        {
            DisableStiffenersUIControls();
        }

        /// <summary>The picture follows the type again.</summary>
        private void HandleStiffenerTypeChanged()
        {
            ImagePath();
        }

        private void BtnEnableDisableDissable(bool enable)
        {
            IsStfBtnEnabled = enable;
        }

        private void dgBtnEnableDisableDissable(bool enable)
        {
            IsGridBtnEnabled = enable;
        }

        private void chkTreatFlangesandWeb(bool enable)
        {
            IsTreatFlangesAndWebEnabled = enable;
        }

        private void UpdateEffectiveSectionStatus(StiffenerProfileType profileType, string status)
        {
            EffectiveSectionStatus = profileType + " " + status;
        }

        /// <summary>The multi-stiffener, hat section or PMA entered goes into the project library with the next number.</summary>
        private void AddMSStiffenersToProjLib()
        {
            AddUserDefinedToProjLib(m_MultiStiffenerModel);
        }

        private void AddCORToProjLib()
        {
            AddUserDefinedToProjLib(BitmapValues);
        }

        private void AddPMATOProjLib()
        {
            AddUserDefinedToProjLib(m_pMA);
        }

        private void AddUserDefinedToProjLib(StiffenersModel stiffener)
        {
            stiffener.PID.Value = ProjectStiffenerCollection.Count > 0 ? ProjectStiffenerCollection.Max(p => p.PID.Value) + 1 : 1;
            ProjectStiffenerCollection.Add(stiffener);
        }

        /// <summary>The project's stiffeners as drawn.</summary>
        private class StiffenerDrawingModel
        {
            public List<StiffenersModel> ProjectStiffenerCollection { get; } = new List<StiffenersModel>();
            public bool IsShown { get; private set; }

            public void InitializeElements(bool show)
            {
                IsShown = show;
            }

            public void RemoveAll()
            {
                ProjectStiffenerCollection.Clear();
            }
        }

        // The multi-stiffener entry (AddMultistiffener): the entry being named, the rows chosen, the
        // stiffeners its rows can pick, whether a message is up, the two input options and the editor's mode.
        public ObservableCollection<StiffenersModel> SelectedStiffenerList { get; } = new ObservableCollection<StiffenersModel>();
        public ObservableCollection<object> SelectedMultiStiffenerList { get; } = new ObservableCollection<object>();
        public ObservableCollection<Csrs.Common.ComboValues> SlectedSteiffenerColl { get; } = new ObservableCollection<Csrs.Common.ComboValues>();
        private bool m_ShowMessage;
        public bool? IsInputOptionChecked { get; set; } = false;
        public bool? IsUserInput { get; set; } = false;
        public string SelectKey { get => m_btnSelected; set => m_btnSelected = value; }
        public string SelectedStiffenerId { get; set; }

        /// <summary>The library's stiffeners make up the graphics again.</summary>
        private void InitializeCollection()
        {
            AddStiffenersInModel();
        }

        // The user-defined flat and tee bars (RemoveStiffeners, RemoveDuplicateFLATorBTEE): the rows
        // selected and being added, the project list they go to (and its copy), the row to select
        // after a removal, the panel bracket chosen, and the key of the message or view to show.
        public ObservableCollectionExtention<StiffenersModel> SelectedStiffenerItems => SelectedStiffenerCollection;
        public ObservableCollectionExtention<StiffenersModel> StiffenerList => ProjectStiffenerCollection;
        private readonly List<StiffenersModel> stiffenersList = new List<StiffenersModel>();
        public bool IsDataSyncReq { get; set; } = true;
        public SelectedStiffenerRows SelectedStiffener => m_selectedStiffenerRows ?? (m_selectedStiffenerRows = new SelectedStiffenerRows(this));
        private SelectedStiffenerRows m_selectedStiffenerRows;

        /// <summary>
        /// The rows selected in the panel grid, and the section of the stiffener they belong to (the PMA drawn takes its
        /// depth, width, height, wall thickness and corner radius from the stiffener entered).
        /// </summary>
        public class SelectedStiffenerRows : ObservableCollection<int>
        {
            private readonly StiffenersViewModel m_screen;

            public SelectedStiffenerRows(StiffenersViewModel screen)
            {
                m_screen = screen;
            }

            public DataAttribute<double> Depth => m_screen.m_CurrentStiffener.Depth;
            public NDataAttribute<double> Width => m_screen.m_CurrentStiffener.Width;
            public NDataAttribute<double> Height => m_screen.m_CurrentStiffener.DW;
            public NDataAttribute<double> Thickness => m_screen.m_CurrentStiffener.TW;
            public NDataAttribute<double> CornerRadius => m_screen.m_CurrentStiffener.CornerRadius;
        }
        public object SelectedStiffenerPanel { get; set; }
        public ObservableCollection<object> StiffenerBeingAdded { get; } = new ObservableCollection<object>();
        public ObservableCollection<object> AddedStiffenerRows { get; } = new ObservableCollection<object>();
        public ObservableCollection<object> ManagedFrames { get; } = new ObservableCollection<object>();
        public DataAttribute<string> SelectedPanelBracket { get; } = new DataAttribute<string>();
        public StiffenersModel CurrentStiffener { get => m_SelectedStiffener; set => m_SelectedStiffener = value; }
        public string ErrorMessage { get => m_errmsg; set => m_errmsg = value; }

        private void RefreshStiffenerList()
        {
            stiffenersList.AddRange(StiffenerList);
        }

        private void OnFrameCreateOption(StiffenerProfileType profileType, string status)
        {
            UpdateEffectiveSectionStatus(profileType, status);
        }

        // The user-defined entry grid (UserDefinedCollection_ItemChanged, AddUserDefinedEmptyRow): its
        // rows, the library's web stiffeners whose use it counts, the profile drawing shown for the
        // selected type, and the messages under the dimensions left at zero.
        public ObservableCollectionExtention<StiffenersModel> StiffenersModelEntites { get; } = new ObservableCollectionExtention<StiffenersModel>();
        public ObservableCollectionExtention<StiffenersModel> WebStiffenersModelEntites => ProjectStiffenerCollection;
        public StiffenersModel CurrentStiffenersModel => BitmapValues;
        public StiffenerProfileType SelectedStiffenerProfileType { get => SelectedStiffType; set => SelectedStiffType = value; }
        public object UserControl { get; set; }
        public double DMVal { get; set; }
        public bool IsActive { get; set; } = true;
        private string m_dwErrorMsg, m_twErrorMsg, m_b1aErrorMsg, m_t1ErrorMsg;
        public string DWErrorMsg { get => m_dwErrorMsg; set { m_dwErrorMsg = value; OnPropertyChanged("DWErrorMsg"); } }
        public string TWErrorMsg { get => m_twErrorMsg; set { m_twErrorMsg = value; OnPropertyChanged("TWErrorMsg"); } }
        public string B1aErrorMsg { get => m_b1aErrorMsg; set { m_b1aErrorMsg = value; OnPropertyChanged("B1aErrorMsg"); } }
        public string T1ErrorMsg { get => m_t1ErrorMsg; set { m_t1ErrorMsg = value; OnPropertyChanged("T1ErrorMsg"); } }

        /// <summary>The PMA rows and the multi-stiffener's flat bars, as the row checks name them.</summary>
        private ObservableCollectionExtention<StiffenerModelPMA> StiffenerModelColl => PMAStiffenerCollection;
        private ObservableCollectionExtention<StiffenersModel> FlatBarCollection => m_MultiStiffenerModel.FlatBarCollection;
        private MultiStiffenerModel MultiStiffenerModel => m_MultiStiffenerModel;

        /// <summary>The messages that make the screen's data set invalid now (none: rows may be added).</summary>
        public List<string> ErrorCollection { get; } = new List<string>();

        /// <summary>Whether the screen's data set has finished loading; edits before then mark the task's input.</summary>
        public bool DataSetLoadComplete { get; set; }

        /// <summary>The structure the screen's task works on, whether its task shows invalid input, and the notes the task bar shows.</summary>
        public int StructureID { get; set; }
        public bool IsModuleTaskBarInvalid { get; private set; }
        public Dictionary<int, string> TaskBarInfo { get; } = new Dictionary<int, string>();

        private void SetModuleTaskBarInvalid() => IsModuleTaskBarInvalid = true;

        private void AddTaskBarInfo(int structureId, string info) => TaskBarInfo[structureId] = info;

        /// <summary>The screen's data set is invalid with the message (a null message makes it valid again).</summary>
        private void SetDataSetModuleInvalid(StiffenersViewModel screen, string message)
        {
            screen.ErrorCollection.Clear();
            if (message != null)
                screen.ErrorCollection.Add(message);
        }

        private string GetApplicationResource(string key) => GetMessage(key);

        /// <summary>A PMA row breaks the orientation rule (more than one row without an orientation).</summary>
        private bool NoRulesPMAFrameNumber(StiffenerModelPMA row) => CheckOrientation(row);

        /// <summary>The rows whose description was not typed by the user take the generated one again.</summary>
        private void UpdateFileDescription()
        {
            foreach (StiffenersModel stiffener in StiffenersModelEntites.Where(p => p.Description.InputType != EnumInputType.UserInput))
            {
                GenerateDescription(stiffener);
            }
        }

        /// <summary>
        /// The description a row's dimensions give: web height x thickness " FB" for a flat bar
        /// (200, 10: "200x10 FB"), and + flange width x thickness " T" for a tee ("300x12+100x15 T").
        /// </summary>
        private void GenerateDescription(StiffenersModel stiffener)
        {
            string description = Convert.ToString(stiffener.DW.Value) + "x" + Convert.ToString(stiffener.TW.Value);
            if (stiffener.ProfileType.Value == StiffenerProfileType.BTEE)
            {
                description += "+" + Convert.ToString(stiffener.BF.Value) + "x" + Convert.ToString(stiffener.TF.Value) + " T";
            }
            else
            {
                description += " FB";
            }
            stiffener.Description.Value = description;
            stiffener.Description.InputType = EnumInputType.Default;
        }

        private class MultiStiffenerColumns
        {
            public object ColumnDepth { get; set; }
            public object FFW { get; set; }
            public object FFT { get; set; }
            public object TFW { get; set; }
            public StiffenersModel Profile { get; set; } = new StiffenersModel();
        }
    }
}

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>The numbers the stiffener row checks compare with.</summary>
    internal static class RuleEngineConstants
    {
        public const double ZeroDot0 = 0.0;
        public const int ZeroInt = 0;
    }

    internal static class StiffenerConstants
    {
        /// <summary>A full turn, in degrees: a row's angle stays below it.</summary>
        public const double ThreeHundredAndSixty = 360.0;
    }

    /// <summary>The flat bar profiles a multi-stiffener treats apart.</summary>
    internal enum MultiStiffenerSpecials
    {
        [Description("Angular IB")]
        AngularIB
    }

    internal static class EnumDescriptionConverter
    {
        public static string GetEnumDescription(Enum value) => Csrs.Common.Extensions.GetDescription(value);
    }
}

namespace Csrs.BasicDataModule.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Csrs.BasicDataModule.Views;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModelEntities.Model.Resources;
    using Csrs.DataModel.Entities;
    using Csrs.Modeler.Sketcher;
    using Csrs.StiffenerLibrary;
    using StiffenerProfileType = Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType;

    /// <summary>
    /// The plate and corrosion input (PlateAndCorrosionInputs, ExecuteCalc, RenderStiffenerGraphics):
    /// its row, the period and views the drawing follows, and the parts of the selected stiffener
    /// each corrosion must stay under.
    /// </summary>
    public partial class StiffenersViewModel
    {
        public ObservableCollectionExtention<StiffenerOutput> StiffenerOutput => m_plateAndCorrosionCollection ?? (m_plateAndCorrosionCollection = new ObservableCollectionExtention<StiffenerOutput>());
        private ObservableCollectionExtention<StiffenerOutput> StiffenerDataGridOutput => StiffenerOutput;
        public bool PlateAndCorrosionVisible { get; set; }
        /// <summary>The key of the message a rejected corrosion or angle shows.</summary>
        public string WarningMessage { get => m_errmsg; set { m_errmsg = value; OnPropertyChanged("WarningMessage"); } }
        /// <summary>The period the screen shows ("Actual": the project's stiffeners as built, drawn with their plate).</summary>
        public string SelectedRMPeriod { get; set; } = "Actual";
        private ResourceViewport ProjectOuterGridView => m_viewport;
        public bool ActualOuterGridView { get; set; }
        public bool MasterOuterGridView { get; set; }
        private StiffenerPortions SelectedStiffenersTab => new StiffenerPortions(m_SelectedStiffener ?? BitmapValues);

        /// <summary>Angle bars and bulbs are drawn from the row's three corrosions.</summary>
        private void SAngleBarlot()
        {
            InternalApplication.SheerBrdtThk(StiffenerOutput[0].WebCorrosion.Value, StiffenerOutput[0].FlangeCorrosion.Value, StiffenerOutput[0].PlateCorrosion.Value);
        }

        private void SBulbPlate()
        {
            SAngleBarlot();
        }

        /// <summary>The drawing of the stiffener (its Z-axis view) shows the accepted values.</summary>
        private void ExecuteUpdateValuesOnZAxisView()
        {
            ProjectOuterGridView?.RefreshViewPort();
        }

        // The multi-stiffener drawn in its actual shape (MultistiffenerPropertiesInActualShape): the editor's
        // plate row, the master multi-stiffeners, the one being entered, the project library and its view.
        public ObservableCollection<StiffenerEditorStructure> StiffenerEditorStructureOutput { get; } = new ObservableCollection<StiffenerEditorStructure>();
        private ObservableCollectionExtention<StiffenersModel> Stage2ResourceMSModels => LibraryList;
        private MultiStiffenerModel MsModel => m_MultiStiffenerModel;
        private StiffenersViewModel Model => this;
        private StiffenersViewModel FullModel => this;
        public StiffenerGraphicsView MultistiffenerGraphicsView { get => GraphicsView; set => GraphicsView = value; }

        /// <summary>A busy dialog is up while the shape is worked out.</summary>
        private void IsDialogOpen(bool open) => IsProgress = open;

        /// <summary>The screen's other views take no input while the shape is worked out.</summary>
        private void DisableDockableView(bool disable) => BtnEnableDisableDissable(!disable);

        /// <summary>The shape is worked out: the dialog closes and the views take input again.</summary>
        private void SetCommonProperties()
        {
            IsDialogOpen(false);
            DisableDockableView(false);
        }

        /// <summary>The message a failed shape shows.</summary>
        private void SetPropertyValue(string key) => WarningMessage = key;

        /// <summary>The calculator's section properties of the multi-stiffener go to its stiffener of the project library.</summary>
        private void StiffPlateResultProperties(StiffenersModel stiffener, double[] plateBearingOnXYZ, double plateBearingOn, Dictionary<string, object> savedModel)
        {
            if (stiffener != null)
                SetSectionProperties(stiffener);
        }

        /// <summary>The calculator's results: [0] area, [4] the neutral axis height (YBar), [6] Iy.</summary>
        private void SetSectionProperties(StiffenersModel stiffener)
        {
            double[] properties;
            InternalApplication.GetStiffenerProperties(out properties);
            stiffener.Area.Value = properties[0];
            stiffener.NeutralAxis.Value = properties[4];
            stiffener.MomentOfInertia.Value = properties[6];
        }

        /// <summary>The multi-stiffener editor's model row: its identity and its plate.</summary>
        public class StiffenerEditorStructure
        {
            public double? ModelId { get; set; }
            public double? RevisionNumber { get; set; }
            public double? HistoryId { get; set; }
            public double? PlateLength { get; set; }
            public double? PlateWidth { get; set; }
            public double? PlateThickness { get; set; }
        }

        private static class ExceptionHandler
        {
            public static void LogException(Exception exception, EnumCategory category, EnumPriority priority) => Csrs.Common.Logger.LogManager.LogException(exception, category, priority);
        }

        // The Edit/Input and Actual radio buttons (ExecuteRadioButtonSelection): the mode shown, which panels
        // show, the user-defined rows, the project stiffener and its property row, the location and distance.
        public int CurrentStiffenerLocation { get; set; }
        public double CurrentDistance { get; set; } = 530;
        public bool IsSubdividedPanel { get; set; }
        public bool IsMultipleStiffeners { get; set; }
        public bool IsMain { get; set; }
        public bool IsConventional { get; set; }
        public bool IsDividePanelVisibility { get; set; }
        public bool IsPMAVisibility { get; set; }
        public bool IsGroup1Visibility { get; set; } = true;
        public bool IsViewFromDataGrid { get; set; }
        public bool IsTeStiffenerHeightEnabled { get; set; }
        public bool IsTeStiffenerLengthEnabled { get; set; }
        /// <summary>The user-defined rows differ from the stiffener compared with: they are entered again.</summary>
        public bool ComparisionFlag { get; set; }
        public string StackString { get => SelectedMode; set => SelectedMode = value; }
        public string ComboString { get; set; }
        public object CurrentPropertyItem { get => SelectedStiffenerPanel; set => SelectedStiffenerPanel = value; }
        private StiffenersViewModel DC => this;
        private ObservableCollectionExtention<StiffenersModel> StiffenerDataset => ProjectStiffenerCollection;
        private ObservableCollectionExtention<StiffenersModel> StiffenerLibraryDataset => StiffenersModelEntites;
        private ObservableCollectionExtention<StiffenersModel> UserDefinedDataSet => SelectedStiffenerCollection;
        private ObservableCollectionExtention<StiffenerOutput> StiffenersResult => StiffenerOutput;
        /// <summary>The choices of the profile's dropdown (the stiffeners of the project library, or the tapered/torus forms).</summary>
        public ObservableCollection<string> DropdownItems { get; } = new ObservableCollection<string>();

        /// <summary>The property grid takes input for the item.</summary>
        private void EnablePropertyGrid(object item)
        {
            CurrentPropertyItem = item;
            IsGridBtnEnabled = true;
        }

        /// <summary>A tee takes a height, a tapered stiffener a height and a length; in Edit mode nothing is worked out.</summary>
        private void CalculateFieldState(StiffenerProfileType profileType, string mode)
        {
            IsTeStiffenerHeightEnabled = mode != "Edit" && (profileType == StiffenerProfileType.Tee || profileType == StiffenerProfileType.Tapered);
            IsTeStiffenerLengthEnabled = mode != "Edit" && profileType == StiffenerProfileType.Tapered;
        }

        private void ClearStiffenerErrors()
        {
            DWErrorMsg = TWErrorMsg = B1aErrorMsg = T1ErrorMsg = null;
        }

        private void ClearErrorsForStiffenerTapered()
        {
            ClearStiffenerErrors();
            WarningMessage = null;
        }

        /// <summary>The user-defined grid starts again with one empty row.</summary>
        private void ResetUserDefinedGridFields()
        {
            StiffenersModelEntites.Clear();
            AddUserDefinedEmptyRow();
        }

        /// <summary>The user-defined rows take their generated descriptions again.</summary>
        private void ValidateUserDefiendGridOtherThanTaperedProfiles() => UpdateFileDescription();

        private void RefreshDropdownItems()
        {
            DropdownItems.Clear();
            foreach (StiffenersModel stiffener in ProjectStiffenerCollection)
                DropdownItems.Add(stiffener.Designation);
        }

        private void ChangeTaperedDropdownItems() => SetDropdownItems(StiffenerProfileType.Tapered);

        private void ChangeTorusEllipsoidalDropdownItems() => SetDropdownItems(StiffenerProfileType.TorusEllipsoidal);

        /// <summary>The dropdown lists the project's stiffeners of the profile type.</summary>
        private void SetDropdownItems(StiffenerProfileType profileType)
        {
            DropdownItems.Clear();
            foreach (StiffenersModel stiffener in ProjectStiffenerCollection.Where(p => p.ProfileType.Value == profileType))
                DropdownItems.Add(stiffener.Designation);
        }

        /// <summary>The section of the project stiffener is worked out by the calculator from its dimensions.</summary>
        private void CalculateUserStiffener(StiffenersModel stiffener, double[] rootPoint, double angle, Dictionary<string, object> dimensionPoints)
        {
            CalculateSection(stiffener, stiffener.ProfileType.Value);
        }

        /// <summary>The profile type a stiffener's description names (GenerateDescription: " FB" a flat bar, " T" a tee, "PMA" a PMA).</summary>
        private static class StiffenerDataCommonMethods
        {
            public static StiffenerProfileType ProfileType(string name)
            {
                if (name.EndsWith(" FB")) return StiffenerProfileType.FLAT;
                if (name.EndsWith(" T")) return StiffenerProfileType.BTEE;
                return name.Contains("PMA") ? StiffenerProfileType.PMA : StiffenerProfileType.None;
            }

            /// <summary>The smallest stiffener: an empty new one.</summary>
            public static StiffenersModel MinCurrentModel() => StiffenersModel.GetNewStiffenerFlat();
        }

        // The type choice (LoadBitmapForType): the row the tooltip points at, the new resource, the profile
        // tables it empties, which panels and tables take input, the picture, and the component choices.
        public int ToolTipElementId { get; set; }
        public object DataObject { get; set; }
        public bool Stiff { get; set; }
        public bool PMADummyStiffeners { get; set; }
        public ObservableCollectionExtention<StiffenersModel> StiffenerProfileCollection => StiffenersModelEntites;
        public ObservableCollectionExtention<StiffenersModel> AngleBarCollection { get; } = new ObservableCollectionExtention<StiffenersModel>();
        public ObservableCollectionExtention<StiffenersModel> ChannelBarCollection { get; } = new ObservableCollectionExtention<StiffenersModel>();
        public ObservableCollectionExtention<StiffenersModel> SingleBarCollection { get; } = new ObservableCollectionExtention<StiffenersModel>();
        public ObservableCollectionExtention<StiffenersModel> WebStiffenerCollection => m_MultiStiffenerModel.FlatBarCollection;
        private ObservableCollectionExtention<StiffenersModel> dummyTableProperties => DescriptionTable;
        private ObservableCollectionExtention<StiffenersModel> StiffenersCollection => ProjectStiffenerCollection;
        private StiffenersModel EditedStiffenersData => BitmapValues;
        public bool FlatBarAccess { get; set; }
        public bool AngleBarAccess { get; set; }
        public bool ChannelBarAccess { get; set; }
        public string ImageName { get; set; }
        public bool IsStiffenerVisible { get; set; }
        public bool IsHullStiffenerVisible { get; set; }
        public bool IsCustomMultiSectionDynamicGridPanelVisible { get; set; }
        public bool HideSectionButton { get; set; }
        public ObservableCollection<Csrs.Common.ComboValues> MSStiffenerComboCollection { get; } = new ObservableCollection<Csrs.Common.ComboValues>();
        public ObservableCollection<Csrs.Common.ComboValues> PMAStiffenerComboCollection { get; } = new ObservableCollection<Csrs.Common.ComboValues>();

        // The end profile calculation (CalculateStiffenerProperties): the web stiffener entered, the chosen project
        // and master stiffeners, the flange and bearing stiffeners of a continuous beam, the profiles shown and copied.
        private StiffenersModel WebStiffener => BitmapValues;
        private ObservableCollection<object> ProjectDefaultStiffeners => SelectedProjectStiffeners ?? (SelectedProjectStiffeners = new ObservableCollection<object>());
        private ObservableCollectionExtention<StiffenersModel> MasterStiffeners => LibraryList;
        private ObservableCollectionExtention<StiffenersModel> ProjectFlangeStiffeners => FlatBarCollection;
        private ObservableCollectionExtention<StiffenersModel> BearingStiffeners => StiffenersModelEntites;
        public ObservableCollection<StiffenersModel> DisplayedStiffeners { get; set; }
        public ObservableCollection<StiffenersModel> LibraryOutput { get; } = new ObservableCollection<StiffenersModel>();
        public Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType SelectedWebStiffener { get; set; } = Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType.Location_6_TO_Web_Stiffener;
        private ResourceViewport DetailViewBoxElement => m_viewport;
        public ObservableCollectionExtention<StiffenerOutput> StiffenerOutputs => m_selectedCollection1 ?? (m_selectedCollection1 = new ObservableCollectionExtention<StiffenerOutput>());

        /// <summary>The profile worked out is drawn.</summary>
        private void PreviewViewport() => ExecuteUpdateValuesOnZAxisView();

        /// <summary>The section of the profile shown (of the web stiffener where none is) is worked out.</summary>
        private void CalculateStiffenerProperties(StiffenersModel stiffener, double[] rootPoint, double lineLength, Dictionary<string, object> dimensionPoints)
        {
            CalculateUserStiffener(stiffener ?? WebStiffener, rootPoint, lineLength, dimensionPoints);
        }

        private static class ExceptionHandlingManager
        {
            public static void TraceException(Exception exception, EnumCategory category, EnumPriority priority) => ExceptionHandler.LogException(exception, category, priority);
        }

        // The PMA save-as (SaveAsPMAStiffener): the PMA chosen and its rows, the screen's command back, whether no leg
        // configuration is chosen, the PMAs and stiffeners of the project library, and the PMA description row entered.
        private PMA SelectedPMA => m_pMA;
        private ObservableCollectionExtention<StiffenerModelPMA> UnitPma => PMAStiffenerCollection;
        public string CurrentCommand { get; set; }
        public bool NoLegConfigSelected { get; set; }
        private IEnumerable<PMA> PmaResources => ProjectStiffenerCollection.OfType<PMA>();
        private ObservableCollectionExtention<StiffenersModel> StiffenersModels => ProjectStiffenerCollection;
        private ObservableCollectionExtention<StiffenersModel> Input => DescriptionTable;

        /// <summary>The rows are saved: no error is shown for them.</summary>
        private void SelectedErrorItem() => ErrorMessage = null;

        /// <summary>The generated description: the design text and the saved "#" suffixes.</summary>
        private string GetStiffenerMethod(string designText, string suffixes) => designText + suffixes;

        private void RefreshStiffenerInfo(StiffenersModel stiffener)
        {
            CurrentStiffener = stiffener;
            OnPropertyChanged("CurrentStiffener");
        }

        // The stiffener or PMA drawn in the bitmap added to the list (AddStiffenerFromBitmap): the stiffener drawn, the PMA's
        // place rows and web stiffener rows, the list added to, whether another may be added or removed, the web stiffener type.
        public StiffenersModel BitmapStiffener { get => BitmapValues; set => m_bitmapValues = value; }
        private ObservableCollectionExtention<StiffenersModel> PMAStiffenersCollection => DescriptionTable;
        private ObservableCollectionExtention<StiffenerModelPMA> StiffenersModelPmaCollection => PMAStiffenerCollection;
        public ObservableCollection<IStiffenerRow> StiffenersModelCollection { get; } = new ObservableCollection<IStiffenerRow>();
        public bool CanAddStiffener { get; set; }
        public bool IsRemoveVisible { get; set; }
        private DataAttribute<StiffenerProfileType> SelectedWebStiffenerType => BitmapValues.ProfileType;

        private void NotifyModelValidationError(string key) => WarningMessage = key;

        private void SaveStatus(StiffenerProfileType profileType, string status) => UpdateEffectiveSectionStatus(profileType, status);

        private string Get_Type_Stiffener(StiffenerProfileType profileType, string designation) => GetFeatures(profileType, designation);

        /// <summary>The PMA's web stiffener rows are numbered 1, 2, ... in their order.</summary>
        private void SrnoSequenceGenerator()
        {
            int number = 1;
            foreach (StiffenerModelPMA row in StiffenersModelPmaCollection)
                row.StiffID.Value = number++;
        }

        // A project library stiffener or PMA selected (ProjectLibraryItemSelected, PMASelected, MultistiffenerSelected): which
        // buttons and PMA inputs show or take input, the selection, its description table, web rows and choices.
        public bool IsPMAIntermitentEnabled { get; set; }
        public bool SaveButtonIsEnabled { get; set; }
        public bool RemoveButtonIsEnabled { get; set; }
        public double PMA_Intermittent { get; set; }
        public bool btn_Stiffener { get; set; }
        public string radBtnContent { get; set; }
        public bool isBtnCKChecked { get; set; }
        public bool isBtnLChecked { get; set; }
        public bool isBtnRChecked { get; set; }
        public bool PMArbInchVisibility { get; set; }
        public bool PMArbInchIsEnabled { get; set; }
        public bool PMA_IntermittentVisibility { get; set; }
        public bool PMA_btn_Stiffener_PMAVisibility { get; set; }
        public PMA PMA_btn_Stiffener_MS { get; set; }
        public bool IsStiffnerSelectionChanged { get; set; }
        public bool PropertiesViewContent { get; set; }
        public StiffenerGraphicsView StiffenersGraphicsContent { get => GraphicsView; set => GraphicsView = value; }
        public TableState PropertiesTemplateTable { get; } = new TableState();
        public StiffenersModel PropertiesTemplateTablePropertiesDescription { get => CurrentStiffener; set => CurrentStiffener = value; }
        private ObservableCollection<object> StiffenersLibrary => ProjectDefaultStiffeners;
        private string action => SelectedMode;
        private ObservableCollectionExtention<StiffenersModel> StiffenerTablePropertiesDescription => DescriptionTable;
        private ObservableCollectionExtention<StiffenerModelPMA> PMA_btn_Stiffener_MS_Table => PMAStiffenerCollection;
        private ObservableCollection<Csrs.Common.ComboValues> IDXProperties_itemsSource => PMAStiffenerComboCollection;
        private ObservableCollection<Csrs.Common.ComboValues> Height1Description => MSStiffenerComboCollection;
        private ObservableCollectionExtention<StiffenersModel> DropDownDataCollection => ProjectStiffenerCollection;
        private ObservableCollectionExtention<StiffenersModel> Height1DescriptionsCollection => SingleBarCollection;
        private MultiStiffenerModel CurrentMultiStiffener => m_MultiStiffenerModel;
        /// <summary>A multi-stiffener is being read back from its stored form.</summary>
        private static bool m_loadingMultiStiffnerData;

        private void ClearStiffenerBrowserDescription() => StiffenerTablePropertiesDescription.Clear();

        /// <summary>The screen's type and mode follow the stiffener selected.</summary>
        private void SetGlobalNavigation(StiffenerProfileType profileType, string mode)
        {
            SelectedStiffType = profileType;
            StackString = mode;
        }

        /// <summary>The drawing shows the selected stiffener.</summary>
        private void ApplicationOne_StiffnerSelectionChanged() => ExecuteUpdateValuesOnZAxisView();

        /// <summary>The section properties of the selected (single profile) stiffener are worked out.</summary>
        private void ApplicationTwo_StiffnerSelectionChanged() => CalculateStiffenerProperties(CurrentStiffener, null, 0, null);

        /// <summary>A multi-stiffener without flat bars starts with one empty flat bar row.</summary>
        private void DefaultMultiStiffenerTable() => CurrentMultiStiffener.FlatBarCollection.Add(new StiffenersModel());

        /// <summary>A multi-stiffener without web rows starts with one "No Stiffener" row.</summary>
        private void DefaultViewTable()
        {
            var row = new StiffenerModelMS();
            row.Type.Value = "No Stiffener";
            CurrentMultiStiffener.StiffenerCollectionMS.Add(row);
        }

        /// <summary>Whether a table takes input.</summary>
        public class TableState
        {
            public bool IsEnabled { get; set; } = true;
        }

        // The import of another project's stiffeners and the master library choice (ImportStiffeners, SelectPreviousButton,
        // MasterLibraryItemSelected): what the property views show, the stiffeners imported and modified, the inputs shown.
        public string PropertyVisualisation { get; set; }
        public bool IsSaveEnabled { get; set; }
        public bool IsInitialList { get; set; }
        public double ProgressValueImport { get; set; }
        public string NameApp { get; set; }
        public ObservableCollection<StiffenersModel> ModifiedStiffeners { get; } = new ObservableCollection<StiffenersModel>();
        private ObservableCollection<object> ImportedSstiffener => ImportedStiffeners;
        public RefreshToken RefreshViewToken { get; } = new RefreshToken();
        public int SelectedStiffenerIndex { get; set; } = -1;
        public ObservableCollection<object> SelectedIndices { get; } = new ObservableCollection<object>();
        public bool SaveVisibility { get; set; }
        public bool IsUserDefined { get; set; }
        public bool IsMaster { get; set; }
        public object SelectedItem => SelectedItems.LastOrDefault();
        private ObservableCollectionExtention<StiffenersModel> StiffenerItems => LibraryList;
        public bool IsFlangeWidth { get; set; }
        public bool IsBulbHeight { get; set; }
        public bool IsFlangeHeight { get; set; }
        public bool NextBtnEnable { get; set; }
        public bool BackBtnEnable { get; set; }

        /// <summary>The screen's stiffener is the copy read back.</summary>
        private void ResetSitffenerModel(StiffenersModel stiffener) => CurrentStiffener = stiffener;

        /// <summary>The import is over: its frame closes.</summary>
        private void DeActivateImportedMember() => IsStiffenerImportFrameOpen = false;

        private void UpdatePropertyViews() => OnPropertyChanged("PropertyVisualisation");

        private void UpdateTabVisualisation(object item, string mode)
        {
            PropertyVisualisation = mode;
            UpdatePropertyViews();
        }

        private void NavigateToRegion(string regionName, Uri uri) => RequestNavigate(regionName, uri);

        /// <summary>The modified master stiffener leaves the master library, to come back as a user-defined one.</summary>
        private void RemoveSelectedStiffener() => LibraryList.Remove(ModifiedStiffeners.Last());

        private void AddMasterLibUserDef() => AddToMasterLibrary(ModifiedStiffeners.Last());

        private void AddMasterLibUserDefUserDefZ() => AddToMasterLibrary(ModifiedStiffeners.Last());

        private void AddMasterLibUserDefMultiStiff() => AddToMasterLibrary(ModifiedStiffeners.Last());

        /// <summary>The stiffener goes into the master library as a user-defined one.</summary>
        private void AddToMasterLibrary(StiffenersModel stiffener)
        {
            stiffener.Country.Value = EnumCountry.UserDefined;
            LibraryList.Add(stiffener);
        }

        /// <summary>Whether the view refreshes when the library changes; an import stops it.</summary>
        public class RefreshToken
        {
            public bool IsRegistered { get; private set; } = true;

            public void Deregister() => IsRegistered = false;
        }

        // The save of the stiffener edited (SaveStiffners): the stiffener chosen, the project library, the description rows,
        // the stiffener entered, the multi-stiffener and PMA rows, and whether a PMA is being read back or was saved.
        private ObservableCollection<StiffenersModel> m_StiffenerModelCollection => SelectedStiffeners;
        private ObservableCollectionExtention<StiffenersModel> m_StiffenersModelCollection => ProjectStiffenerCollection;
        private ObservableCollectionExtention<StiffenersModel> m_StiffenersCollection => DescriptionTable;
        private StiffenersModel m_CurrentStiffener => CurrentStiffener ?? BitmapValues;
        private ObservableCollectionExtention<StiffenersModel> m_MultiStiffenersCollection => SingleBarCollection;
        private ObservableCollectionExtention<StiffenerModelPMA> m_PMAModelCollection => PMAStiffenerCollection;
        private bool _IsPMAModel;
        private bool m_PMASaved;
        public bool IsEditWindowOpen { get; set; }

        /// <summary>The stiffener is edited again (a catalogue stiffener is not saved over).</summary>
        private void EditStiff(StiffenersModel stiffener)
        {
            CurrentStiffener = stiffener;
            StackString = "Edit";
        }

        /// <summary>The sizes drawn in the bitmap go to the stiffener entered.</summary>
        private void SaveBitmaps()
        {
            if (m_CurrentStiffener != BitmapValues)
            {
                m_CurrentStiffener.DW.Value = BitmapValues.DW.Value;
                m_CurrentStiffener.TW.Value = BitmapValues.TW.Value;
                m_CurrentStiffener.BF.Value = BitmapValues.BF.Value;
                m_CurrentStiffener.TF.Value = BitmapValues.TF.Value;
            }
        }

        /// <summary>The save stops on the message of the key, and the stiffener stays in edit.</summary>
        private void EditMultipleStiffener(string key)
        {
            WarningMessage = key;
            StackString = "Edit";
        }

        private void RemoveStiffenerResource(int resourceKey) => RemoveStiffener(resourceKey);

        private void RefreshMultipleStiffener() => InitializeCollection();

        /// <summary>A multi-stiffener without flat bars is not saved: its message shows.</summary>
        private bool WarningForMultiStiffener()
        {
            if (m_StiffenerModelCollection.LastOrDefault() is MultiStiffenerModel && m_MultiStiffenerModel.FlatBarCollection.Count == 0)
            {
                WarningMessage = "MultiStiffener";
                return true;
            }
            return false;
        }

        private string GetStiffenerDescriptionObj(StiffenerProfileType profileType, string suffix) => AddDescription(profileType, suffix);

        private void EditPMAValues(PMA pma) => m_pMA = pma;

        private void RefreshStiffenerView() => ExecuteUpdateValuesOnZAxisView();

        private void CloseWindow() => IsEditWindowOpen = false;

        /// <summary>The rows entered are done with.</summary>
        private void DisposeData()
        {
            StiffenersModelEntites.Clear();
            PMAStiffenerCollection.Clear();
        }

        /// <summary>The project's stiffeners are saved to the project's resource file.</summary>
        private void SaveHullData(string fileName, string resourceType) => Csrs.DataModelModule.ModelManager.SaveProjectResourcesToFile(fileName, resourceType);

        private static class ResourceManager
        {
            public static string GetStingResourceValue(string key) => Csrs.Common.CommonMethods.ResourceString(key);
        }

        // The screen's start (Initialize) and its grids' insert and delete (ExecuteDelete, CanExecuteDelete ...): the design
        // data, type and material choices, the commands, the working copies of the library, the rows selected, the remarks.
        public ObservableCollection<Csrs.Common.ComboValues> StiffenerDesignDataModeList { get; set; }
        public ObservableCollection<Csrs.Common.ComboValues> StiffenerTypeDataList { get; set; }
        public ObservableCollection<Csrs.Common.ComboValues> StiffenerMaterialList { get; set; }
        public ObservableCollection<Csrs.Common.ComboValues> StiffenerMaterialCatalog { get; set; }
        public ObservableCollection<object> StiffenerDesignDataModeList1 { get; set; }
        public ObservableCollection<object> StiffenerDesignDataModeList2 { get; set; }
        public ObservableCollection<object> StiffenerTypeDataList1 { get; set; }
        public ObservableCollection<object> StiffenerTypeDataList2 { get; set; }
        public bool IsFlag { get; set; }
        public DelegateCommand<object> ItemsMove { get; set; }
        public DelegateCommand<object> ItemsLostFocus { get; set; }
        public DelegateCommand<object> ButtonSelection { get; set; }
        public ObservableCollection<object> CurrentSelectedFlat { get; set; } = new ObservableCollection<object>();
        public ObservableCollection<string> SelectedList { get; set; }
        private ObservableCollectionExtention<StiffenersModel> projectStiffenerCollection;
        private ObservableCollectionExtention<StiffenersModel> projectStiffenerCollectionTemp;
        private ObservableCollectionExtention<StiffenersModel> projectStiffenerCollectionBackup;
        private ObservableCollectionExtention<StiffenersModel> projectStiffenerCollectionLocalFlat;
        private ObservableCollectionExtention<StiffenersModel> projectStiffenerCollectionLocalWeb;
        private ObservableCollectionExtention<StiffenerModelMS> projectStiffenerMSCollection;
        public ObservableCollection<object> SelectedMultiStiffenersWeb => m_SelectedmultiStiffenersWeb ?? (m_SelectedmultiStiffenersWeb = new ObservableCollection<object>());
        public ObservableCollection<object> SelectedMultiStiffenersFlat => m_SelectedmultiStiffenersFlat ?? (m_SelectedmultiStiffenersFlat = new ObservableCollection<object>());
        public ObservableCollection<object> SelectedStiffenersPMA { get; } = new ObservableCollection<object>();
        private ObservableCollectionExtention<StiffenerModelPMA> StiffenerModelPMACollection => PMAStiffenerCollection;
        private ObservableCollectionExtention<StiffenersModel> StiffenerDesignDataCollection => StiffenersModelEntites;
        public List<object> SelectedValuesList { get; set; } = new List<object>();
        public List<object> SelectedValuesListTemp { get; set; }
        private bool mIsInsertJustPerformed;
        public bool RemarksTextBoxVisibility { get; set; }
        public string RemarksTitle { get; set; }
        /// <summary>The library the screen's stiffeners are checked against.</summary>
        public string CheckSource { get; set; }

        private ObservableCollectionExtention<StiffenersModel> CreateStiffener() => new ObservableCollectionExtention<StiffenersModel>();

        private ObservableCollectionExtention<StiffenerModelMS> CreateStiffenerMS() => new ObservableCollectionExtention<StiffenerModelMS>();

        /// <summary>The profile types the combo lists, as key and text.</summary>
        private ObservableCollection<Csrs.Common.ComboValues> CopyStiffenerTypeDataList()
        {
            return new ObservableCollection<Csrs.Common.ComboValues>(StiffenerType.Select(p => new Csrs.Common.ComboValues(p.Key.ToString(), p.Value)));
        }

        /// <summary>The project's materials a stiffener may be made of.</summary>
        private ObservableCollection<Csrs.Common.ComboValues> CreateStiffenerMaterialCatalog()
        {
            var root = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            var materials = root?.ProjectLibrary?.MaterialList ?? Enumerable.Empty<MaterialModel>();
            return new ObservableCollection<Csrs.Common.ComboValues>(materials.Select(p => new Csrs.Common.ComboValues(p.MaterialName.Value, p.MaterialName.Value)));
        }

        /// <summary>The screen starts on the master library.</summary>
        private string GetDefaultCheckSource() => "Master";

        private string GetResourceString(string key) => GetMessage(key);

        // The screen takes no command while it works out a shape.
        private bool CanExecuteItemsMoveCommand(object parameter) => !IsProgress;

        private bool CanExecuteItemsLostFocus(object parameter) => !IsProgress;

        private bool CanExecuteButtonSelection(object parameter) => !IsProgress;

        private bool CanExecuteRadioButtonSelection(object parameter) => !IsProgress;

        /// <summary>Another profile type chosen builds the tables for it (LoadBitmapForType).</summary>
        private void StiffenersViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedStiffType")
                LoadBitmapForType();
        }

        // A grid emptied by a delete starts again with its placeholder row: a "No Stiffener" web row (NotifyInsertSuccess),
        // PMA row (NotifyInsertSuccess1), or an empty flat bar row (NotifyInsertSuccess2).
        private void NotifyInsertSuccess() => DefaultViewTable();

        private void NotifyInsertSuccess1()
        {
            var row = new StiffenerModelPMA();
            row.Type.Value = "No Stiffener";
            StiffenerModelPMACollection.Add(row);
        }

        private void NotifyInsertSuccess2() => DefaultMultiStiffenerTable();

        /// <summary>All design rows are deleted: no sample module or multi-stiffener information shows.</summary>
        private void ClearAllFlagsForSampleModuleAndMultiStiffenersInfo()
        {
            IsSubdividedPanel = false;
            IsMultipleStiffeners = false;
            PropertiesViewContent = false;
        }

        /// <summary>The description table of the stiffener entered (a new screen starts with an empty one).</summary>
        private ObservableCollectionExtention<StiffenersModel> DescriptionTable => dummyTablePropertiesDescription ?? (dummyTablePropertiesDescription = new ObservableCollectionExtention<StiffenersModel>());

        // The PMA drawn in its actual shape (PmaPropertiesInActualShape, GetStiffenerOutput): the master PMAs, the PMA rows,
        // the project's stiffeners, the graphics view, and the output rows of the stiffener and of the PMA.
        private List<PMA> PMAList => LibraryList.OfType<PMA>().ToList();
        private ObservableCollectionExtention<StiffenerModelPMA> m_pmaList => PMAStiffenerCollection;
        private ObservableCollectionExtention<StiffenersModel> ProjectStiffeners => ProjectStiffenerCollection;
        private ObservableCollectionExtention<StiffenersModel> StiffenersList => ProjectStiffenerCollection;
        public StiffenerGraphicsView stiffenersControl { get => GraphicsView; set => GraphicsView = value; }
        private bool isStiffenerModelled;
        public ObservableCollection<StiffenerOutput> ActualStiffenerShapeOutput { get; set; }
        public ObservableCollection<StiffenerOutput> PMAStiffenerShapeOutput { get; set; }
        public ObservableCollectionExtention<StiffenerOutput> PMAStiffenerOutputs => m_selectedCollection2 ?? (m_selectedCollection2 = new ObservableCollectionExtention<StiffenerOutput>());

        /// <summary>The drawing and the calculator start again from nothing.</summary>
        private void ClearAllStiffeners(bool clearCalculator)
        {
            m_viewport?.ClearEntities();
            if (clearCalculator)
                InternalApplication?.ClearInputs();
        }

        /// <summary>The master PMA's outputs (those of the section worked out).</summary>
        private void GetStiffenerOutput(PMA pma) => GetStiffenerOutput();

        private void InsertStiffenersGraphicsView() => ExecuteUpdateValuesOnZAxisView();

        /// <summary>The section properties of the PMA worked out go to its stiffener of the library.</summary>
        private void InsertStiffenerGeometricParameters(StiffenersModel stiffener, double[] location, double size, Dictionary<string, object> parameters)
        {
            if (stiffener != null)
                SetSectionProperties(stiffener);
        }

        private void ReportStatus(string key) => WarningMessage = key;

        /// <summary>The flange (PortionOne), the flange on each side of an F section's web (PortionTwo) and the web (PortionThree).</summary>
        private class StiffenerPortions
        {
            public StiffenerPortions(StiffenersModel stiffener)
            {
                PortionOne = stiffener.TF.Value;
                PortionTwo = stiffener.TF.Value / 2;
                PortionThree = stiffener.TW.Value;
            }

            public double? PortionOne { get; }
            public double? PortionTwo { get; }
            public double? PortionThree { get; }
        }
    }

    /// <summary>The drawing steps the stiffener screen asks of the calculator and of its viewport.</summary>
    internal static class StiffenerDrawingSteps
    {
        /// <summary>A fresh drawing: the calculator forgets the profile drawn before.</summary>
        public static void ClearCanvas(this IInternalApplicationInterface calculator) => calculator.ClearInputs();

        /// <summary>The plate under the stiffener: its width and thickness.</summary>
        public static void DrawGridViewBorderLine(this IInternalApplicationInterface calculator, double width, double thickness) => calculator.SetBeff(width, thickness);

        /// <summary>The web, flange and plate corrosions taken off the section.</summary>
        public static void SheerBrdtThk(this IInternalApplicationInterface calculator, double webCorrosion, double flangeCorrosion, double plateCorrosion) => calculator.SetCorrosion(webCorrosion, flangeCorrosion, plateCorrosion);

        /// <summary>The profile drawn in the viewport, with its plate where drawPlate is on.</summary>
        public static void CreateNewModel(this IInternalApplicationInterface calculator) => calculator.InitializeMultiStiffener();

        /// <summary>A longitudinal of the multi-stiffener: its profile, flange and web, flange up where hasTop, rooted at the offset.</summary>
        public static void AddCustomLongitudinal(this IInternalApplicationInterface calculator, Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType profileType, double width, double totalHeight, double webHeight, double webThickness,
            double topFlangeWidth, double topFlangeThickness, double bottomFlangeWidth, double bottomFlangeThickness, double tFlangeWidth, double tFlangeThickness, bool hasTop, bool isCustomShape, double[] offset)
        {
            calculator.AddProfileInputPMAMultiStiffener(profileType, webThickness, webHeight, topFlangeWidth, topFlangeThickness, 0, 0, 0, bottomFlangeWidth, flangeDirection: hasTop, stiffenerRoot: offset);
        }

        /// <summary>The point the plate bears on: the top of the stiffeners' web.</summary>
        public static void GetPlateBearingOnPoint(this IInternalApplicationInterface calculator, double[] point)
        {
            double[] webTop;
            calculator.StiffenerWebTopPoint(out webTop);
            Array.Copy(webTop, point, Math.Min(webTop.Length, point.Length));
        }

        /// <summary>The section properties of the multi-stiffener on its plate.</summary>
        public static void Bsor(this IInternalApplicationInterface calculator) => calculator.CalculateStiffenerProperties();

        /// <summary>The generated model as saved: its dimension points.</summary>
        public static Dictionary<string, object> GetSaveGeneratedModel(this IInternalApplicationInterface calculator) => calculator.DimensionPoints();

        /// <summary>An end profile (isEndProfile) is drawn with its plate; a middle profile without.</summary>
        public static void EndProfile(this ResourceViewport viewport, bool isEndProfile, StiffenerProfileType profileType) => viewport.SetProfileParameters(isEndProfile, profileType);

        public static void Refresh(this ResourceViewport viewport) => viewport.RefreshViewPort();

        /// <summary>
        /// An end profile of the type: the web (thickness, depth = the line length) with its flange, the end, cutout and
        /// top corner radii as the profile's fillet radii; the notches and bottom corner radius are not the calculator's.
        /// </summary>
        public static void CalculateProperties(this IInternalApplicationInterface calculator, Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType profileType, double endRadius, double cutoutRadius, double topCornerRadius,
            double topCornerNotch, double hwThreeNotch, double bottomCornerRadius, double bottomCornerNotch, double lineLength, double flangeWidth, double thickness)
        {
            calculator.ClearInputs();
            calculator.SetProfileInput(profileType, thickness, lineLength, flangeWidth, thickness, endRadius, cutoutRadius, topCornerRadius, 90);
        }

        /// <summary>The profile's root goes back to the point given.</summary>
        public static void UnSelectionPointsReset(this IInternalApplicationInterface calculator, double[] rootPoint) => calculator.SetStiffenerRootPoint(rootPoint);

        public static void DefineProperties(this IInternalApplicationInterface calculator) => calculator.CalculateStiffenerProperties();

        // A PMA's steps: its plate (width, depth), its web and top flange, its own section, each row's section, the
        // orientation, the ribs' root, the section worked out, its dimension points and its results.
        public static void UpdateStiffenerSize(this IInternalApplicationInterface calculator, double width, double depth) => calculator.SetPlateInput(width, depth);

        public static void UpdateStiffenerPMA(this IInternalApplicationInterface calculator, double topFlangeThickness, double centerWeb, double longWeb) => calculator.InitializePMAStiffener(centerWeb, longWeb, 0, topFlangeThickness, 0);

        public static void AddStiffener(this IInternalApplicationInterface calculator, double depth, double width, double height, double thickness, double cornerRadius, double angle)
        {
            calculator.AddProfileInputPMAMultiStiffener(Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType.FLAT, thickness, height, width, thickness, cornerRadius, 0, 0, FlangeAngle: angle);
        }

        public static void AddStiffenerSection(this IInternalApplicationInterface calculator, Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType profileType, double depth, double width, double height, double thickness,
            double leftThickness, double rightThickness, double topThickness, double cornerRadius, double bottomThickness, double rotation, bool rotated, bool flangeDirection, double[] position)
        {
            calculator.AddProfileInputPMAMultiStiffener(profileType, thickness, height, width, topThickness, cornerRadius, 0, 0, angle: rotation, flangeDirection: flangeDirection, stiffenerDirection: rotated, stiffenerRoot: position);
        }

        /// <summary>The rows' orientation (the spacing is the ribs' plane, NewRibPlaneSpacedUniformList).</summary>
        public static void SetStiffenerProperties(this IInternalApplicationInterface calculator, double spacing, bool flangeDirection, bool stiffenerDirection) => calculator.StiffenerOrientation(90, flangeDirection, stiffenerDirection);

        public static void NewRibPlaneSpacedUniformList(this IInternalApplicationInterface calculator, double[] location) => calculator.SetStiffenerRootPoint(location);

        public static void SizeStiffenerSketchPlane(this IInternalApplicationInterface calculator) => calculator.CalculateStiffenerProperties();

        public static Dictionary<string, object> GetStiffenerGeometricParameters(this IInternalApplicationInterface calculator) => calculator.DimensionPoints();

        public static void GetStiffenerOutput(this IInternalApplicationInterface calculator, ref double[] results, List<double> lpeSe) => calculator.GetStiffenerResults(ref results, lpeSe);

        /// <summary>The profiles drawn before are taken off where hidden.</summary>
        public static void HideSpecificProfiles(this ResourceViewport viewport, bool hide, StiffenerProfileType profileType)
        {
            if (hide)
                viewport.ClearEntities();
        }

        /// <summary>An attribute's enum value as another enum of the same numbering.</summary>
        public static T ToEnum<T>(this Csrs.Interfaces.IDataAttribute attribute) where T : struct => (T)Enum.ToObject(typeof(T), Convert.ToInt32(attribute.GetType().GetProperty("Value").GetValue(attribute)));

        public static Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType ToStiffenerProfileType(this DataAttribute<StiffenerProfileType> profileType) => (Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType)(int)profileType.Value;

        public static void DrawStiffenerOnProjectGridView(this ResourceViewport viewport, object profile, StiffenerProfileType profileType, double plateCorrosion, double webCorrosion, bool drawPlate, double[] rootPoint, double rotationAngle, Dictionary<string, object> dimensionPoints)
        {
            viewport.SetProfileParameters(drawPlate, profileType);
            viewport.SetProfileShape(profile, profileType, 0, 0, false, rootPoint, rotationAngle, dimensionPoints);
        }
    }
}

namespace Csrs.BasicDataModule.ViewModels
{
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;

    /// <summary>The model's profile type as the stiffener calculator names it.</summary>
    internal static class ViewModelConstants
    {
        public static Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType ToStiffenerProfileType(DataAttribute<StiffenerProfileType> profileType) => profileType.ToStiffenerProfileType();

        /// <summary>Whether a profile is being copied (read back from its bytes).</summary>
        public static bool IsInFlag { get; private set; }

        public static void IsInFlagActivator(bool on) => IsInFlag = on;
    }
}

namespace Csrs.BasicDataModule.ViewModels
{
    using System;
    using System.Globalization;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;

    /// <summary>
    /// Written from its caller (the stiffener save): a value, or the value of a data attribute, as text or number. A text
    /// attribute's number is its number where it holds one, else the kind of its input.
    /// </summary>
    internal static class StringConverter
    {
        private static object ValueOf(object value) => value is Csrs.Interfaces.IDataAttribute ? value.GetType().GetProperty("Value").GetValue(value) : value;

        public static string ToString(object value) => ValueOf(value)?.ToString();

        public static string ToUpper(object value) => ToString(value)?.ToUpperInvariant();

        public static double ToDouble(object value)
        {
            double number;
            object plain = ValueOf(value);
            return plain is string text ? (double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out number) ? number : 0) : Convert.ToDouble(plain ?? 0, CultureInfo.InvariantCulture);
        }

        public static int ToInt32(object value)
        {
            int number;
            if (value is DataAttribute<string> text && !int.TryParse(text.Value, out number))
                return (int)text.InputType;
            return Convert.ToInt32(ToDouble(value));
        }
    }

    /// <summary>Written from its caller (the stiffener save): sets a data attribute's value, or the kind of its input.</summary>
    internal static class ObjectHelper
    {
        public static void SetSingleLevelProperty(object attribute, object value)
        {
            if (value is EnumInputType inputType)
            {
                attribute.GetType().GetProperty("InputType").SetValue(attribute, inputType);
                return;
            }
            var property = attribute.GetType().GetProperty("Value");
            Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            property.SetValue(attribute, value == null ? null : type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
        }
    }
}
