/*
 * Holds the state behind the fine-mesh screening screen for strength sub-structures, and drives an
 * external process by sending pipe-delimited command strings through the socket service. Socket
 * messages and errors come back through handlers attached in the constructor. On navigation the
 * screen is initialised, the structure collection's item changes are subscribed, and a construct
 * command is sent. From then on, edits to the selected sub-structure pass through
 * StrFMScreeningStructures_ItemChanged. That handler decides whether to refresh the panel opening,
 * update the opening image, or hand the change to UpdateStructureBuilder. Selection enters through
 * TempStructure, which resets state and re-highlights elements.
 */
using TORNENO.RuleEngineWrapper.DAC;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Interfaces;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Documents.Excel;
using Infragistics.Windows.Themes;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Win32;
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml.XPath;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class FineMeshScreeningViewModel : BaseViewModel, IFineMeshGroupTreeInteractions
    {

        #region Fields
        private ISocketServices m_SocketServices = null;
        private string WORSTLC = "Worst LC";
        private Root m_Root;
        private bool m_IsNavigatedTo;
        private IDialogService m_dialogService = null;
        private StrengthFineMeshScreening m_StrFMModel = null;
        private ObservableCollectionExtention<StrengthFMSubStructure> m_FMScreeningStructures = new ObservableCollectionExtention<StrengthFMSubStructure>();
        private ObservableCollection<string> m_LoadCaseList = new ObservableCollection<string>();
        /// <summary>
        /// While true, StrFMScreeningStructures_ItemChanged still marks the model changed,
        /// re-highlights and renames, but stops before any opening or structure-builder update.
        /// </summary>
        private bool m_IsResetInProgress;
        private Dictionary<DetailType, string> m_otherDetailTypes;
        private Dictionary<OpeningDefType, string> m_opnDefTypes;
        private Dictionary<LocalDirType, string> m_localDirType;
        private Dictionary<ScreeningStructureType, string> m_structureTypes;
        private int m_localXDirIndex;
        private int m_openDefIndex;
        private StrengthFMSubStructure m_subStructure;
        private string m_imageSource;
        private bool m_isSubStructureSelected;
        /// <summary>
        /// While true, TempStructure ignores ContentControl values, so the current sub-structure
        /// selection is not cleared during an add.
        /// </summary>
        private bool m_IsAddNewInProgress;
        private IEventAggregator m_eventAggregator;
        ObservableCollection<StrFMStructureOutput> m_fmOuput = new ObservableCollection<StrFMStructureOutput>();
        private bool m_isPickElements;
        private string m_AddNewName;
        private ScreeningStructureType m_strType;
        private string preName = string.Empty;
        private string m_PickText = "Edit / Pick Elements";
        private List<int> m_heelLocations;
        /// <summary>
        /// Updated only when a StrengthFMSubStructure is assigned through TempStructure; null or
        /// ContentControl selections leave it untouched.
        /// </summary>
        private StrengthFMSubStructure m_PrevFMStruct;
        ObservableCollection<int> m_OpeningDefs = new ObservableCollection<int>();
        private GroupNodeModel m_FineMeshFolder;
        private bool m_IsRenaming;
        private StrengthFMSubStructure m_SelectedSubStructure;
        DataAccess m_Dacwrite = new DataAccess();
        private Action<object> m_loadCaseDetailsCallBack;
        private bool m_isEnableCalcCriteria;
        private string m_LoadCaseId;
        private object m_SelectedOpeningType;
        private double? screeningFactor;
        private double? permScreeningFactor;
        private double? maxpermScreeningFactor;
        private string m_ImageSourceOtherDetails;
        private bool m_IsDetailedResults;
        private int? m_WorstLCID;
        private bool m_IsFocusedBrckPlate;
        private object m_SelectedOthersType;
        private bool m_IsFocusedHeelPlate;
        private ICommand m_InsertingElementsCommand;
        private ICommand m_DeletingElementsCommand;
        private bool m_BktToePlateEditing;
        Stream excelFileStream = null;
        private bool m_IsInPickMode;

        #endregion

        #region Constructor
        public FineMeshScreeningViewModel(IRegionManager regionManager, IEventAggregator eventAggregator,ISocketServices socketService, IDialogService dialogService) :
             base(regionManager, eventAggregator)
        {
            m_eventAggregator = eventAggregator;          
            m_SocketServices = socketService;
            m_dialogService = dialogService;
            m_Root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

            // Handlers are attached here, so socket messages and errors reach this view model from
            // construction onward, even before OnNavigatedTo runs.
            m_SocketServices.MessageReceived += m_SocketServices_MessageReceived;
            m_SocketServices.ErrorDetected += m_SocketServices_ErrorDetected;
            // Must run before anything sets LoadCaseId, because that setter calls
            // CalculateCommand.RaiseCanExecuteChanged and would fail on a null command.
            InitCommands();
            this.PropertyChanged += new PropertyChangedEventHandler(FineMeshScreeningViewModel_PropertyChanged);
        }

        internal event PropertyChangedEventHandler NotifyReset;
        #endregion

        #region Properties
        public ObservableCollectionExtention<StrengthFMSubStructure> StrFMScreeningStructures { get { return m_FMScreeningStructures; } set { m_FMScreeningStructures = value; } }
        /// <summary>
        /// Each assignment raises CanExecuteChanged, so the calculate command re-checks whether it
        /// can run for the new load case.
        /// </summary>
        public string LoadCaseId { get { return m_LoadCaseId; }
            set
            {
                m_LoadCaseId = value;
                NotifyPropertyChange("LoadCaseId");
                CalculateCommand.RaiseCanExecuteChanged();
            }
        }

        public ObservableCollection<string> LoadCaseList { get { return m_LoadCaseList; } set{ m_LoadCaseList = value; } }
        public Dictionary<DetailType, string> DetailTypes { get { return m_otherDetailTypes; } set { m_otherDetailTypes = value; } }
        public Dictionary<OpeningDefType, string> OpnDefTypes { get { return m_opnDefTypes; } set { m_opnDefTypes = value; } }
        public Dictionary<LocalDirType, string> DirectionTypes { get { return m_localDirType; } set { m_localDirType = value; } }
        public Dictionary<ScreeningStructureType, string> StructureTypes { get { return m_structureTypes; } set { m_structureTypes = value; } }
        public int LocalXDirIndex { get { return m_localXDirIndex; } set { m_localXDirIndex = value; NotifyPropertyChange("LocalXDirIndex"); } }
        public double? ScreeningFactor { get { return screeningFactor; } set { screeningFactor = value; NotifyPropertyChange("ScreeningFactor"); } }
        public double? PermScreeningFactor { get { return permScreeningFactor; } set { permScreeningFactor = value; NotifyPropertyChange("PermScreeningFactor"); } }
        public double? MaxPermScreeningFactor { get { return maxpermScreeningFactor; } set { maxpermScreeningFactor = value; NotifyPropertyChange("MaxPermScreeningFactor"); } }
        public string ImageSourceOtherDetails { get { return m_ImageSourceOtherDetails; } set { m_ImageSourceOtherDetails = value; NotifyPropertyChange("ImageSourceOtherDetails"); } }
        public int OpnDefIndex { get { return m_openDefIndex; } set { m_openDefIndex = value; NotifyPropertyChange("OpnDefIndex"); } }
        public StrengthFMSubStructure SubStructure { get { return m_subStructure; } set { m_subStructure = value; NotifyPropertyChange("SubStructure"); } }
        public string ImageSource { get { return m_imageSource; } set { m_imageSource = value; NotifyPropertyChange("ImageSource"); } }
        public List<KeyValuePair<FEMMaterial, string>> MaterialList { get; set; }

        /// <summary>
        /// The output of the selected sub-structure is reloaded before the change notification, so
        /// bindings see output that matches the new flag value.
        /// </summary>
        public bool IsDetailedResults
        {
            get { return m_IsDetailedResults; }
            set
            {
                m_IsDetailedResults = value;
                if (IsSubStructureSelected)
                {
                    LoadStructureOutput(SelectedSubStructure);
                }
                NotifyPropertyChange("IsDetailedResults");
            }
        }
        public ObservableCollection<StrFMStructureOutput> StrFMOuput { get { return m_fmOuput; } set { m_fmOuput = value; } }

        /// <summary>
        /// Toggling pick mode also switches the button caption: true shows the accept text, false
        /// restores the edit/pick text.
        /// </summary>
        public bool IsPickElements
        {
            get { return m_isPickElements; }
            set { m_isPickElements = value;
                if (m_isPickElements)
                {
                    PickText = "Accept Elements";
                }
                else
                    PickText = "Edit / Pick Elements";
                NotifyPropertyChange("IsPickElements");
            }
        }
        public string PickText
        {
            get { return m_PickText; }
            set
            {
                m_PickText = value;
                NotifyPropertyChange("PickText");
            }
        }
        /// <summary>
        /// Setter order matters: the value is stored first, then a unique name is generated and
        /// default criteria are notified against the new type, and only then is StrType change
        /// raised.
        /// </summary>
        public ScreeningStructureType StrType { get { return m_strType; } set { m_strType = value; AddUniqueStructureName(); NotifyDefaultCriteria(); NotifyPropertyChange("StrType"); } }
        /// <summary>
        /// Typed wrapper over TempStructure; assigning it runs the full TempStructure selection
        /// logic, including resets and highlighting.
        /// </summary>
        public StrengthFMSubStructure SelectedSubStructure { get { return TempStructure as StrengthFMSubStructure; } set { TempStructure = value; } }
        /// <summary>
        /// Typed as object because the bound selection may be either a StrengthFMSubStructure or a
        /// ContentControl, and each takes a different reset path.
        /// </summary>
        public object TempStructure { 
            get { return m_SelectedSubStructure; }
            set { 
                if(m_IsAddNewInProgress && value is ContentControl)
                {
                    return;
                }
                // Any value that is neither a sub-structure nor a ContentControl, such as null,
                // clears the selection without calling either reset method. Highlighting then runs
                // with null.
                StrengthFMSubStructure fmSelectedStructure = value as StrengthFMSubStructure;
                if (fmSelectedStructure != null)
                {
                    m_PrevFMStruct = fmSelectedStructure;
                    ResetSelectedSubStructure(fmSelectedStructure);
                }
                else if (value is ContentControl)
                {
                    ResetSelection();
                }
                // The field is assigned only after the reset calls, so ResetSelectedSubStructure
                // and ResetSelection still see the previous selection through
                // SelectedSubStructure.
                m_SelectedSubStructure = fmSelectedStructure;
                UpdateSelectionState();
                HighlightSelectedStructureElements(m_SelectedSubStructure);
                HighlightSubStructureElements();
                NotifyPropertyChange("TempStructure");
            }
        }
        public int? WorstLCID { get { return m_WorstLCID; } set { m_WorstLCID = value; NotifyPropertyChange("WorstLCID"); } }

        /// <summary>
        /// Gaining focus sends a selection-limit command with arguments 1, 1, TRUE and switches
        /// picking to plates. Losing focus switches picking to stiffeners.
        /// </summary>
        public bool IsFocusedBrckPlate
        {
            get { return m_IsFocusedBrckPlate; }
            set
            {
                m_IsFocusedBrckPlate = value;
                NotifyPropertyChange("IsFocusedBrckPlate");
                if (m_IsFocusedBrckPlate)
                {
                    m_SocketServices.SendMessage("csrs_fmscreen.set_selection_limit|1|1|TRUE|");
                    m_SocketServices.SendMessage("csrs_select.picking|TRUE|PLATE|");
                }
                else
                {
                    m_SocketServices.SendMessage("csrs_select.picking|TRUE|STIFF|");
                }
            }
        }

        public object SelectedOthersType
        {
            get
            {
                return m_SelectedOthersType;
            }
            set
            {
                m_SelectedOthersType = value;
                NotifyPropertyChange("SelectedOthersType");
            }
        }

        /// <summary>
        /// Unlike the bracket-plate property, both commands are sent on every assignment, whether
        /// the value is true or false. The limit flag is sent as FALSE here.
        /// </summary>
        public bool IsFocusedHeelPlate
        {
            get { return m_IsFocusedHeelPlate; }
            set 
            { 
                m_IsFocusedHeelPlate = value;
                NotifyPropertyChange("IsFocusedHeelPlate");
                m_SocketServices.SendMessage("csrs_fmscreen.set_selection_limit|1|1|FALSE|");
                m_SocketServices.SendMessage("csrs_select.picking|TRUE|PLATE|");
            }
        }

        public List<int> HeelLocations
        {
            get
            {
                return m_heelLocations;
            }
            set
            {
                m_heelLocations = value;
            }
        }
        public ObservableCollection<int> OpeningDefs { get { return m_OpeningDefs; } set { m_OpeningDefs = value; } }
        #endregion

        #region Delegates
        public DelegateCommand<object> DeleteSubStructureCommand { get; set; }
        public BaseCommand CalculateCommand { get; set; }
        public ICommand LoadCaseDetailsCommand { get; set; }
        public ICommand PickElementsCommand { get; set; }
        public ICommand ExportToExcelCommand { get; set; }
        public ICommand RenameCommand { get; set; }
        public ICommand SelectedItemChangedCommand { get; set; }
        public ICommand InsertingElementsCommand { get { return m_InsertingElementsCommand; } set { m_InsertingElementsCommand = value; } }
        public ICommand DeletingElementsCommand { get { return m_DeletingElementsCommand; } set { m_DeletingElementsCommand = value; } }
        public ICommand ContextMenuCommand { get; set; }
        public bool EnableCalcCriteria
        {
            get
            {
                return m_isEnableCalcCriteria;
            }
            set
            {
                m_isEnableCalcCriteria = value;
                NotifyPropertyChange("EnableCalcCriteria");
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Only the delete and calculate commands are returned for disposal; the other commands are
        /// not listed.
        /// </summary>
        protected override System.Collections.Generic.List<object> Disposables
        {
            get
            {
                return new System.Collections.Generic.List<object> { DeleteSubStructureCommand, CalculateCommand };
            }
        }
        #endregion

        #region Methods

        #region NavigateTo

        /// <summary>
        /// InitializeScreening runs before the ItemChanged subscription, so changes made while the
        /// collection is filled do not reach StrFMScreeningStructures_ItemChanged. m_IsNavigatedTo
        /// becomes true only after the construct command has been sent.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            InitializeScreening();
            StrFMScreeningStructures.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(StrFMScreeningStructures_ItemChanged);
            m_SocketServices.SendMessage("csrs_fmscreen.construct|");
            m_IsNavigatedTo = true;
            base.OnNavigatedTo(navigationContext);
        }

        /// <summary>
        /// The args are cast to PropertyChangedEventArgs, so a different
        /// NotifyCollectionChangeEventArgs type would throw here. The property name picks the
        /// branch, compared with the names TypeUtilities.GetMemberName yields for the selected
        /// structure's properties.
        /// </summary>
        private void StrFMScreeningStructures_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            string pptName = ((PropertyChangedEventArgs)e).PropertyName;
            // The model is marked changed for every item change, even when nothing is selected or
            // a reset is in progress.
            PropertyHasChanged(StrFMModel);
            if (SelectedSubStructure == null)
            {
                return;
            }
            // Highlighting and the Others-type renaming run before the reset check, so they still
            // happen while m_IsResetInProgress is true.
            if (((PropertyChangedEventArgs)e).PropertyName.Equals(TypeUtilities.GetMemberName(SelectedSubStructure.StructureType)))
            {
                HighlightSubStructureElements();
            }
            if (pptName.Equals(TypeUtilities.GetMemberName(SelectedSubStructure.DetailType)))
            {
                if (this.StrType.Equals(ScreeningStructureType.Others))
                {
                    AddUniqueStructureName(SelectedSubStructure.DetailType, 0, SelectedSubStructure);
                }
            }
            if (m_IsResetInProgress)
            {
                return;
            }
            // An opening-definition change with no value stops here. An invalid structure with a
            // definition only refreshes the panel opening and never reaches
            // UpdateStructureBuilder.
            if (pptName.Equals(TypeUtilities.GetMemberName(SelectedSubStructure.OpeningDefId)))
            {
                if (!SelectedSubStructure.OpeningDefId.Value.HasValue)
                {
                    return;
                }
                if (!SelectedSubStructure.IsValid)
                {
                    RefreshPanelOpening();
                    return;
                }
            }
            // On an invalid structure, an opening-type change updates the image. If Defaults is
            // chosen while OpeningDefs is empty, the ST2FM0004 message box is also shown.
            if (pptName.Equals(TypeUtilities.GetMemberName(SelectedSubStructure.OpeningType)) && !SelectedSubStructure.IsValid)
            {
                OpenDefTypeChanged();
                if (SelectedSubStructure.OpeningType.Value == OpeningDefType.Defaults && OpeningDefs.Count == 0)
                {
                    ShowMessageBox(m_dialogService, "FM Screening", ResourceManager.Instance.GetString("ST2FM0004"), null);
                }
                return;
            }
            if (!SelectedSubStructure.IsValid)
            {
                return;
            }
            // On a valid structure, only properties listed in FriendlyNames are pushed to the
            // builder; any other property name ends the handler here.
            if (!SelectedSubStructure.FriendlyNames.Select(p => TypeUtilities.GetMemberName(p)).Contains(pptName))
            {
                return;
            }
            // The image and panel follow-ups run only when UpdateStructureBuilder reports success,
            // so a rejected update leaves them as they were.
            bool isUpdated = UpdateStructureBuilder(SelectedSubStructure, pptName);
            if (isUpdated && pptName.Equals(TypeUtilities.GetMemberName(SelectedSubStructure.OpeningType)))
            {
                OpenDefTypeChanged();
            }
            if (isUpdated && pptName.Equals(TypeUtilities.GetMemberName(SelectedSubStructure.OpeningDefId)))
            {
                RefreshPanelOpening();
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Reloads every opening definition through a new DataAccess and takes the one whose
        /// StructureId equals the selected OpeningDefId. For example, an id of 7 selects the
        /// definition with StructureId 7. First throws InvalidOperationException if none matches.
        /// </summary>
        private void RefreshPanelOpening()
        {
            if (!SelectedSubStructure.OpeningDefId.Value.HasValue)
            {
                return;
            }
            int openingId = SelectedSubStructure.OpeningDefId.Value.Value;
            DataAccess dataAccess = new DataAccess();
            var list = new List<StrengthFMSubStructure>();
            dataAccess.GetOpeningDefsForFM(list);
            StrengthFMSubStructure subStructure = list.First(p => { return p.StructureId == openingId; });
            ApplyPanelOpening(subStructure);
            // Reassigning SubStructure raises its change notification, so views bound to it pick
            // up the applied panel opening.
            SubStructure = SelectedSubStructure;
        }

        /// <summary>
        /// Choosing StifferAndPlates clears any opening definition id. That clearing can raise an
        /// OpeningDefId item change, which the item-change handler ends at once because the value
        /// is empty.
        /// </summary>
        private void OpenDefTypeChanged()
        {
            if (SelectedSubStructure.OpeningType.Value == OpeningDefType.StifferAndPlates)
            {
                if (SelectedSubStructure.OpeningDefId.Value.HasValue)
                {
                    SelectedSubStructure.OpeningDefId.Value = null;
                }
            }
            UpdateOpeningImage();
        }
    }
}
