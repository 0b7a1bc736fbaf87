/*
 * Runs the fatigue screening screen. The user picks a structure detail type, and the screen lists
 * the hot-spot sub-structures stored under the matching folder of the "Fatigue Screening" tree
 * group, lets the user add, rename and delete them, and lets the user edit their inputs.
 * OnNavigatedTo calls Initialize, which subscribes to the socket service, builds the detail types,
 * adjusts tree visibility and creates the commands; OnNavigatedFrom undoes this. Element and node
 * picking are round trips: pipe-delimited commands go out through m_SocketServices, and the
 * replies come back in ProcessMessageFromPatran on the UI dispatcher. After screening has run, an
 * edit to the selected sub-structure asks the user whether to discard the results or revert that
 * edit.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.CommonEntities.Enumeration.ColumnBuckling;
using MaterialType = Csrs.Common.CommonEntities.Enumeration.MaterialType;
using Csrs.Common.StructuralObjects;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.DataModelEntities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.DataModelEntities.Model.Stage2Model.SolutionModel;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.DAC;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;


namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueFMScreeningViewModel : BaseViewModel, IFatigueScrnGTInteractions
    {
        #region Data Members

        /// <summary>
        /// Sends pipe-delimited commands and raises MessageReceived for the replies. Initialize
        /// attaches the handlers on each navigation to this view, and OnNavigatedFrom detaches
        /// them.
        /// </summary>
        private ISocketServices m_SocketServices;

        private IDialogService m_dialogService;

        /// <summary>
        /// Bound list of structures. PopulateStructures always puts the "Add New" placeholder at
        /// index 0 and the real structures after it, so the first real entry is at index 1.
        /// </summary>
        private ObservableCollectionExtention<FatigueFMSubStructure> m_FatScreeningStructures = new ObservableCollectionExtention<FatigueFMSubStructure>();
       
        /// <summary>
        /// Selected index into FatScreeningStructures: -1 means nothing is selected and 1 is the
        /// first real structure, because index 0 holds the placeholder.
        /// </summary>
        private int strIndex = -1;

        /// <summary>
        /// Name of the last real structure passed to the SubStructure setter.
        /// </summary>
        private string m_preName = string.Empty;

        private FatigueFMSubStructure m_subStructure;

        private string m_imageSource;

        private IEventAggregator m_eventAggregator;

        private bool m_isSelected;

        /// <summary>
        /// Maps each detail type to its display text. OnOk and AddNew also use that text as the
        /// folder name to find under the Fatigue Screening node.
        /// </summary>
        private Dictionary<StructureDetailType, string> m_strDetailTypes;

        /// <summary>
        /// Choices for the post-weld treatment selector: true shows "Yes" and false shows "No".
        /// </summary>
        private Dictionary<bool, string> m_pstWelds;

        /// <summary>
        /// Choices for the plate angle selector: true shows "90" and false shows "&gt;90".
        /// </summary>
        private Dictionary<bool, string> m_plateAngles;

        private AxisDefinition m_SelectedXAxisOption;
             
        private AxisDefinition m_SelectedYAxisOption;

        private bool m_isPlateAngleReadOnly;

        private StructureDetailType m_strDetailType;

        private string m_strName;

        private bool m_IsAddNewOpen;

        private CSRSDelegateCommand m_OkCommand;

        private BaseCommand m_CancelCommand;

        private bool m_binputEnabled;

        /// <summary>
        /// Caption of the pick button; the IsPickElements setter switches it between its two texts.
        /// </summary>
        private string pickText;

        /// <summary>
        /// OnPick reads true as "start element picking" and false as "accept the picked elements".
        /// </summary>
        private bool m_isPickElements;

        private bool m_canEdit;

        /// <summary>
        /// Kept for the element list calls: elemType, WriteElist and CloseElist.
        /// </summary>
        private DataAccess m_dacWrite = new DataAccess();

        /// <summary>
        /// Gate for AssignNodeInput. NodeEditStart sets it to true and NodeEditEnd sets it to
        /// false, so a node-selection message that arrives outside a node edit is ignored.
        /// </summary>
        private bool m_isNodePick = true;

        private string m_xaxisDef;

        private string m_yaxisDef;
             
        /// <summary>
        /// CopyElementsFromSHM replaces this with a new instance on each read.
        /// </summary>
        private DataAccess m_Dac;
             
        /// <summary>
        /// Group nodes of the current structure, captured in InitModel so that OnNavigatedFrom can
        /// restore their visibility.
        /// </summary>
        private ObservableCollection<GroupNodeModel> m_grptree;

        /// <summary>
        /// The "Fatigue Screening" group node. Its children are the per-detail-type folders, looked
        /// up by display name.
        /// </summary>
        private ScreeningFolderModel m_fatscrnModel;

        /// <summary>
        /// Index into WeldJointCategoryList; -1 means no category is selected.
        /// </summary>
        private int m_wldjntIndex = -1;

        private FatigueFMSubStructure m_PrevFatScrnStruct;

        private bool m_isScreeningExecuted;

        private ICommand m_InsertingElementsCommand;

        private ICommand m_DeletingElementsCommand;

        private bool m_isBulkCarrier;

        private bool m_isBcA;

        /// <summary>
        /// Set when OnPick sends a picking request and cleared when the element IDs have been
        /// copied back. The two group messages in ProcessMessageFromPatran are handled only while
        /// it is true.
        /// </summary>
        private bool m_IsInPickMode;

        /// <summary>
        /// True from TriggerAddNew until the end of AddNew. While it is set, selecting the
        /// placeholder again or renaming again does not queue a second popup.
        /// </summary>
        private bool m_isPopupOpen;

        /// <summary>
        /// Chooses which field the next selected node fills: "Node", "XNode" or "YNode", taken from
        /// the NodeEditStart parameter.
        /// </summary>
        private string m_nodeSource = string.Empty;

        private string m_newName;

        private bool m_IsCrucOrTJoint;

        private Visibility m_IsWeldJointCatVisible;

        private List<KeyValuePair<WeldJointCategory,String>> m_wldJntCatList;

        /// <summary>
        /// Message returned by the validation indexer; an empty string means the name is valid.
        /// </summary>
        private string fsStructureNameError;
        #endregion

        #region Properties

        public FatigueFMSubStructure SubStructure
        {
            get => m_subStructure; 
            set
            {
                // A null value or a value with a null name skips all bookkeeping and is stored as
                // it is.
                if (value != null && value.Name != null)
                {
                    // Selecting the placeholder stamps the current detail type on it and opens the
                    // add popup. It then returns before anything is stored, so the previous
                    // selection stays current and nothing is highlighted.
                    if(value.Name.Equals("Add New"))
                    {
                        value.Type.Value = m_strDetailType;

                        if (!m_isPopupOpen)
                        {
                            TriggerAddNew();
                        }

                        return;
                    }
                    else
                    {
                        // Remembers the last real structure selected.
                        m_PrevFatScrnStruct = value;

                        if (!string.IsNullOrEmpty(value.Name))
                        {
                            if (!m_preName.Equals(value.Name))
                            {
                                m_preName = value.Name;
                            }
                        }
                    }
                }

                m_subStructure = value;
                OnPropertyChanged("SubStructure");
                
                if(SubStructure != null)
                {
                    // Removing the handler before adding it keeps repeated selection of the same
                    // object from registering the handler twice; removing a handler that was never
                    // added has no effect.
                    SubStructure.PropertyChanged -= FatigueFMSubStructure_PropertyChanged;
                    SubStructure.PropertyChanged += FatigueFMSubStructure_PropertyChanged;
                    // Highlights the group first, then plots the hot-spot coordinate system for
                    // the newly selected structure.
                    HighLightStructure(SubStructure);

                    HighLightNode();

                    // Mirrors the structure's own screening flag so the view matches the
                    // selection.
                    IsScreeningExecuted = SubStructure.IsScreeningExecuted.Value;

                    // IsCrucOrTJoint is true only for T-joint and cruciform welds;
                    // OnWeldCategoryChanged applies the same test.
                    if(SubStructure.WeldJoint.WeldJoint == WeldJointCategory.TJoint || SubStructure.WeldJoint.WeldJoint == WeldJointCategory.Cruciform)
                    {
                        IsCrucOrTJoint = true;
                    }
                    else
                    {
                        IsCrucOrTJoint = false;
                    }
                    
                    // For bulk carriers the category selector is hidden and the category is forced
                    // to Cruciform, so IsCrucOrTJoint is always true for them.
                    if(IsBulkCarrier)
                    {
                        IsWeldJointCatVisible = Visibility.Collapsed;
                        IsCrucOrTJoint = true;
                        SubStructure.WeldJoint.WeldJoint = WeldJointCategory.Cruciform;
                    }
                    else
                    {
                        IsWeldJointCatVisible = Visibility.Visible;
                    }

                    // Seeds the calculated thickness from a stored value.
                    // PltThcknessOnCrack_PropertyChanged compares later edits against it.
                    if (SubStructure.PlateThcknessOnCrack.Nvalue.HasValue)
                    {
                        CalcPalteThickOnCrack = SubStructure.PlateThcknessOnCrack.Value;
                    }
                    // Subscribes so that each thickness edit reclassifies its InputType as
                    // calculated or user-modified.
                    SubStructure.PlateThcknessOnCrack.PropertyChanged += PltThcknessOnCrack_PropertyChanged;
                }
            }
        }

        public string ImageSource
        {
            get => m_imageSource;
            set
            {
                m_imageSource = value;
                OnPropertyChanged("ImageSource");
            }
        }

        public bool IsSelected
        {
            get => m_isSelected;
            set
            {
                m_isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public Dictionary<StructureDetailType, string> StrDetailTypes 
        {
            get
            {
                return m_strDetailTypes;
            }
            set
            {
                m_strDetailTypes = value;
            }
        }

        public Dictionary<bool, string> PstWelds
        {
            get
            {
                return m_pstWelds;
            }
            set
            {
                m_pstWelds = value;
            }
        }

        public Dictionary<bool, string> PlateAngles
        {
            get
            {
                return m_plateAngles;
            }

            set
            {
                m_plateAngles = value;
            }
        }

        public AxisDefinition SelectedXAxisOption
        {
            get
            {
                return m_SelectedXAxisOption;
            }
            set
            {
                m_SelectedXAxisOption = value;
                OnPropertyChanged("SelectedXAxisOption");
            }
        }

        public AxisDefinition SelectedYAxisOption
        {
            get
            {
                return m_SelectedYAxisOption;
            }
            set
            {
                m_SelectedYAxisOption = value;
                OnPropertyChanged("SelectedYAxisOption");
            }
        }

        public bool IsAngleReadOnly
        {
            get
            {
                return m_isPlateAngleReadOnly;
            }
            set
            {
                m_isPlateAngleReadOnly = value;
                OnPropertyChanged("IsAngleReadOnly");
            }
        }

        /// <summary>
        /// Changing the detail type rebuilds the structure list with PopulateStructures before
        /// notifying, then switches the illustration image.
        /// </summary>
        public StructureDetailType StrDetailType
        {
            get
            {
                return m_strDetailType;
            }
            set
            {
                m_strDetailType = value;
                PopulateStructures();
                OnPropertyChanged("StrDetailType");
                GetImageSourceForDetailType(m_strDetailType);
            }
        }

        public string StructureName
        {
            get
            {
                return m_strName;
            }

            set
            {
                m_strName = value;
                OnPropertyChanged("StructureName");
            }
        }

        public bool IsAddNewOpen
        {
            get => m_IsAddNewOpen;
            set
            {
                m_IsAddNewOpen = value;
                OnPropertyChanged("IsAddNewOpen");
            }
        }

        public string PickText
        {
            get => pickText;
            set
            {
                pickText = value;
                OnPropertyChanged("PickText");
            }
        }

        /// <summary>
        /// Keeps the button caption in step with the picking state.
        /// </summary>
        public bool IsPickElements
        {
            get => m_isPickElements;
            set
            {
                m_isPickElements = value;

                if (m_isPickElements)
                {
                    PickText = "Accept Elements";
                }
                else
                {
                    PickText = "Edit / Pick Elements";
                }

                OnPropertyChanged("IsPickElements");
            }
        }

        public CSRSDelegateCommand OkCommand
        {
            get => m_OkCommand;
            set
            {
                m_OkCommand = value;
                OnPropertyChanged("OkCommand");
            }
        }

        public BaseCommand CancelCommand
        {
            get => m_CancelCommand;
            set
            {
                m_CancelCommand = value;
                OnPropertyChanged("CancelCommand");
            }
        }

        public bool IsInputEnabled
        {
            get => m_binputEnabled;
            set
            {
                m_binputEnabled = value;
                OnPropertyChanged("IsInputEnabled");
            }
        }

        public bool CanEdit
        {
            get => m_canEdit;
            set
            {
                m_canEdit = value;
                OnPropertyChanged("CanEdit");
            }
        }

        /// <summary>
        /// Expects three comma-separated numbers. For example, "1,0,0" sets the X axis vector of
        /// SubStructure to (1, 0, 0). Any other number of parts shows error GFS0001, and the
        /// property change is not raised, although the text has already been stored.
        /// </summary>
        public string XAxisDefinition
        {
            get
            {
                return m_xaxisDef;
            }
            set
            {
                m_xaxisDef = value;

                string[] defAxisx = m_xaxisDef.Split(',');

                if(defAxisx.Count() == 3)
                {
                    SubStructure.XAxisVector.X.Value = double.Parse(defAxisx[0]);
                    SubStructure.XAxisVector.Y.Value = double.Parse(defAxisx[1]);
                    SubStructure.XAxisVector.Z.Value = double.Parse(defAxisx[2]);
                   
                    OnPropertyChanged("XAxisDefinition");
                }
                else
                {
                    m_dialogService.DisplayMessage("Fatigue Screening", CsrsFrameworkHelper.GetErrorMessage("GFS0001"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        public string YAxisDefinition
        {
            get
            {
                return m_yaxisDef;
            }
            set
            {
                // Parsed the same way as XAxisDefinition, but written to the Y axis vector.
                m_yaxisDef = value;
                string[] defAxisy = m_yaxisDef.Split(',');

                if(defAxisy.Count() == 3)
                {
                    SubStructure.YAxisVector.X.Value = double.Parse(defAxisy[0]);
                    SubStructure.YAxisVector.Y.Value = double.Parse(defAxisy[1]);
                    SubStructure.YAxisVector.Z.Value = double.Parse(defAxisy[2]);
                    
                    OnPropertyChanged("YAxisDefinition");
                }
                else
                {
                    m_dialogService.DisplayMessage("Fatigue Screening", CsrsFrameworkHelper.GetErrorMessage("GFS0001"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// The setter replaces the list without raising a change notification; PopulateStructures
        /// works on the existing instance.
        /// </summary>
        public ObservableCollectionExtention<FatigueFMSubStructure> FatScreeningStructures 
        { 
            get
            {
                return m_FatScreeningStructures;
            }
            set
            {
                m_FatScreeningStructures = value;
            }
        }

        public int StrIndex
        {
            get
            {
                return strIndex;
            }

            set
            {
                strIndex = value;
                OnPropertyChanged("StrIndex");    
            }
        }

        public bool IsScreeningExecuted
        {
            get
            {
                return m_isScreeningExecuted;
            }
            set
            {
                m_isScreeningExecuted = value;
                OnPropertyChanged("IsScreeningExecuted");
            }
        }

        public bool IsBulkCarrier 
        {
            get { return m_isBulkCarrier; }
            set
            {
                m_isBulkCarrier = value;
                OnPropertyChanged("IsBulkCarrier");
            }
        }

        public bool IsBCA 
        { 
            get { return m_isBcA; }
            set
            {
                m_isBcA = value;
                OnPropertyChanged("IsBCA");
            }
        }

        public string NewName
        {
            get
            {
                return m_newName;
            }
            set
            {
                m_newName = value;
                OnPropertyChanged("NewName");
            }
        }

        /// <summary>
        /// One entry for every MaterialType value, keyed by the value and showing its enum name.
        /// </summary>
        public IDictionary<MaterialType, string> MaterialTypes { get; private set; }

        /// <summary>
        /// Thickness derived from the first element; null when there is no such value. It is
        /// compared with the user's value to set InputType.
        /// </summary>
        public double? CalcPalteThickOnCrack { get; set; }

        public bool IsCrucOrTJoint
        {
            get
            {
                return m_IsCrucOrTJoint;
            }
            set
            {
                m_IsCrucOrTJoint = value;
                OnPropertyChanged("IsCrucOrTJoint");
            }
        }

        public Visibility IsWeldJointCatVisible 
        {
            get
            {
                return m_IsWeldJointCatVisible;
            }
            set
            {
                m_IsWeldJointCatVisible = value;
                OnPropertyChanged("IsWeldJointCatVisible");
            }
        }
       
        #endregion

        #region Command Properties

        public BaseCommand CalculateCommand { get; set; }

        public BaseCommand RenameCommand { get; set; }

        public BaseCommand DeleteCommand { get; set; }

        public BaseCommand PickElementsCommand { get; set; }

        public CSRSDelegateCommand RenameOkCommand { get; set; }

        public ICommand RenameCancelCommand { get; set; }

        public ICommand NodeEditStartingCommand { get; set; }

        public ICommand NodeEditEndedCommand { get; set; }

        public ICommand ContextMenuCommand { get; set; }

        public ICommand SelectedWldCatChangedCommand { get; set; }
       
        #endregion

        /// <summary>
        /// Writes the category at this index to the current structure. The index follows the list
        /// order from PrepareWeldJointCategory, so index 1 selects TJoint; -1 leaves the category
        /// unchanged.
        /// </summary>
        public int WldJntIndex 
        { 
            get => m_wldjntIndex;
            set
            {
                m_wldjntIndex = value;
                OnPropertyChanged("WldJntIndex");
                
                if(SubStructure != null && WldJntIndex != -1)
                {
                    SubStructure.WeldJoint.WeldJoint = WeldJointCategoryList[WldJntIndex].Key;
                }
            }
        }

        public List<KeyValuePair<WeldJointCategory, string>> WeldJointCategoryList 
        { 
            get => m_wldJntCatList;
            set
            {
                m_wldJntCatList = value;
                OnPropertyChanged("WeldJointCategoryList");
            }
        }

        #region Constructors

        /// <summary>
        /// Only stores the dependencies. All setup happens in Initialize, which runs on each
        /// OnNavigatedTo.
        /// </summary>
        public FatigueFMScreeningViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketService, IDialogService dialogService)
            : base(regionManager, eventAggregator)
        {
            m_SocketServices = socketService;
            m_eventAggregator = eventAggregator;
            m_dialogService = dialogService;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on every navigation to the view. InitStructureDetailType sets StrDetailType, which
        /// already populates the list from the tree. InitModel must run before OnOk or AddNew,
        /// because they read m_fatscrnModel.
        /// </summary>
        private void Initialize()
        {
            HeaderText = "Fatigue Screening";
            PickText = "Edit / Pick Elements";

            // Attached on every navigation; OnNavigatedFrom removes both handlers so they do not
            // pile up.
            m_SocketServices.MessageReceived += m_SocketServices_MessageReceived;
            m_SocketServices.ErrorDetected += m_SocketServices_ErrorDetected;

            InitStructureDetailType();

            IsSelected = false;
            IsInputEnabled = false;
            IsRename = false;
            SelectedXAxisOption = AxisDefinition.Node;
            SelectedYAxisOption = AxisDefinition.Node;
            // IsBCA is set only for bulk carriers; otherwise it keeps its earlier value.
            IsBulkCarrier = ShipTypeGeometry.Type == ShipType.BulkCarrier;
            if (IsBulkCarrier)
            {
                IsBCA = ShipClassNotations == EnumClassNotation.A;
                IsWeldJointCatVisible = Visibility.Collapsed;
            }
            else
            {
                IsWeldJointCatVisible = Visibility.Visible;
            }

            InitModel();
            PrepareWeldJointCategory();

            InitCommands();
            IsCrucOrTJoint = false;
        }

        /// <summary>
        /// Starts from the non-joint state and then decides. With no structure it stops there. For
        /// bulk carriers the selector is hidden and the flag is set. A T-joint or cruciform weld
        /// sets the flag. Any other category, for example Attachment, leaves the flag false and
        /// clears ToeDistance.
        /// </summary>
        private void OnWeldCategoryChanged(object obj)
        {
            IsCrucOrTJoint = false;
            IsWeldJointCatVisible = Visibility.Visible;
            if(SubStructure == null)
            {
                return;
            }

            if (IsBulkCarrier)
            {
                IsCrucOrTJoint = true;
                IsWeldJointCatVisible = Visibility.Collapsed;
                return;
            }

            if (SubStructure.WeldJoint.WeldJoint == WeldJointCategory.TJoint || SubStructure.WeldJoint.WeldJoint == WeldJointCategory.Cruciform)
            {
                IsCrucOrTJoint = true;
                return;
            }

            IsCrucOrTJoint = false;
            SubStructure.ToeDistance.Nvalue = null;
        }

        /// <summary>
        /// Hides every group node except "Fatigue Screening" and captures that node. The cast
        /// assumes the node is a ScreeningFolderModel.
        /// </summary>
        private void InitModel()
        {
            m_grptree = TreeModelUtils.CurrentStructure.SHMStructure.GroupNodes;
            foreach (GroupNodeModel node in m_grptree)
            {
                if (node.Name != "Fatigue Screening")
                {
                    node.IsVisible = false;
                }
                else
                {
                    node.IsVisible = true;
                    m_fatscrnModel = (ScreeningFolderModel)node;
                }
            }
        }

        /// <summary>
        /// The order here defines WldJntIndex: 0 Cruciform, 1 TJoint, 2 Attachment, 3 Connection.
        /// </summary>
        private void PrepareWeldJointCategory()
        {
            WeldJointCategoryList = new List<KeyValuePair<WeldJointCategory, string>>();
            WeldJointCategoryList.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.Cruciform, "Cruciform"));
            WeldJointCategoryList.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.TJoint, "T-Joint"));
            WeldJointCategoryList.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.Attachment, "Longitudinal attachments and doubling plates"));
            WeldJointCategoryList.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.Connection, "Longitudinal attachments and doubling plates supported longitudinally"));
        }


        /// <summary>
        /// Binds each view command to its handler. OK and rename-OK get a CanExecute check that
        /// validates the entered name.
        /// </summary>
        private void InitCommands()
        {
            CalculateCommand = new BaseCommand(OnCalculateFatigueScreening);
            OkCommand = new CSRSDelegateCommand(OnOk, CanOk);
            CancelCommand = new BaseCommand(OnCancel);
            RenameCommand = new BaseCommand(OnRename);
            DeleteCommand = new BaseCommand(OnDelete);
            PickElementsCommand = new BaseCommand(OnPick);
            RenameOkCommand = new CSRSDelegateCommand(EditModeEnd, CanRenameOk);
            RenameCancelCommand = new BaseCommand(CancelRename);
            NodeEditStartingCommand = new BaseCommand(NodeEditStart);
            NodeEditEndedCommand = new BaseCommand(NodeEditEnd);
            ContextMenuCommand = new BaseCommand(DisplayContextMenu);
            SelectedWldCatChangedCommand = new BaseCommand(OnWeldCategoryChanged);
        }
        #endregion

        /// <summary>
        /// Leaves rename mode without sending anything and clears the entered name.
        /// </summary>
        private void CancelRename(object obj)
        {
            IsRename = false;
            NewName = string.Empty;
        }

        /// <summary>
        /// This method is called by the Framework to get notifications
        /// </summary>
        /// <param name="columnName">Name of the property</param>
        /// <returns>Validation message of the property</returns>
        public override string this[string columnName]
        {
            // Names are checked only for the StructureName and NewName properties; every other
            // property returns an empty message. NewName is checked in rename mode, so keeping the
            // structure's current name passes. StructureName is checked as a brand-new name.
            get
            {
                fsStructureNameError = string.Empty;
                if (columnName.Contains("StructureName") || columnName.Contains("NewName"))
                {
                    bool unique = false;
                    if (columnName.Contains("NewName"))
                    {
                        unique = CheckUniqueName(NewName, true);
                    }
                    else
                    {
                        unique = CheckUniqueName(StructureName, false);
                    }
                    
                    if (!unique)
                    {
                        fsStructureNameError = "Please enter a Unique Fatigue Screening Structure Name.";
                    }
                }

                return fsStructureNameError;
            }
            set
            {
              base[columnName] = value;
            }
        }

        /// <summary>
        /// The name must not be blank, must not be the reserved "Add New" text and must not already
        /// be used in the tree.
        /// </summary>
        private bool CanOk(object param)
        {
            return !string.IsNullOrEmpty(StructureName) && !string.IsNullOrWhiteSpace(StructureName) && StructureName != "Add New" && CheckUniqueName(StructureName);
        }

        /// <summary>
        /// Same check as CanOk, but for the rename field; the rename shortcut in CheckUniqueName is
        /// not used here.
        /// </summary>
        private bool CanRenameOk(object param)
        {
            return !string.IsNullOrEmpty(NewName) && !string.IsNullOrWhiteSpace(NewName) && NewName != "Add New" && CheckUniqueName(NewName);
        }

        /// <summary>
        /// In rename mode, an unchanged name (exact, case-sensitive match with the current
        /// structure) is accepted at once. Otherwise the name is compared, ignoring case, with the
        /// name of each group node and of each of its direct children. Any match returns false; for
        /// example, "hs1" is rejected if a child is named "HS1". With no current structure every
        /// name passes.
        /// </summary>
        private bool CheckUniqueName(string name, bool brename = false)
        {
            if (brename && SubStructure != null && SubStructure.Name.Equals(name))
            {
                return true;
            }

            if (TreeModelUtils.CurrentStructure != null)
            {
                foreach (GroupNodeModel node in TreeModelUtils.CurrentStructure.SHMStructure.GroupNodes)
                {
                    if (!node.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && !node.Children.Any(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                    {
                        continue;
                    }

                    return false;
                }
            }

            return true;
        }

        private void DisplayContextMenu(object obj)
        {
            // Casts the event arguments and their source to the grid. While elements are being
            // picked, the menu also offers Delete and Undo; otherwise it offers only Select All
            // and Copy.
            RoutedEventArgs args = obj as RoutedEventArgs;
            CsrsXamDataGrid dg = args.Source as CsrsXamDataGrid;

            if (IsPickElements)
            {
                dg.EnableGridContextMenu(GridContextMenu.SelectAll | GridContextMenu.Copy | GridContextMenu.Delete | GridContextMenu.Undo);
            }
            else
            {
                dg.EnableGridContextMenu(GridContextMenu.SelectAll | GridContextMenu.Copy);
            }
        }

        /// <summary>
        /// The ship type picks two detail types, and the first becomes the current one. Setting
        /// StrDetailType fills the list and the image. The display texts must match the folder
        /// names under Fatigue Screening and the texts in GetStringFromType.
        /// </summary>
        private void InitStructureDetailType()
        {
            StrDetailTypes = new Dictionary<StructureDetailType, string>();

            if (ShipTypeGeometry.Type != ShipType.BulkCarrier)
            {
                StrDetailTypes.Add(StructureDetailType.ToeOfStringer, "Toe of Stringer");
                StrDetailTypes.Add(StructureDetailType.BracketToeOfTransverseWebFrame, "Bracket Toe of Trans. Web Frame");

                StrDetailType = StructureDetailType.ToeOfStringer;
            }
            else
            {
                StrDetailTypes.Add(StructureDetailType.LowerHopperWeldedKnuckle, "Lower Hopper Welded Knuckle");
                StrDetailTypes.Add(StructureDetailType.LowerStoolInnerBottom, "Lower Stool-Inner Bottom");
                StrDetailType = StructureDetailType.LowerHopperWeldedKnuckle;
            }

            PstWelds = new Dictionary<bool, string>();
            PstWelds.Add(true, "Yes");
            PstWelds.Add(false, "No");

            PlateAngles = new Dictionary<bool, string>();
            PlateAngles.Add(true, "90");
            PlateAngles.Add(false, ">90");

            MaterialTypes = Enum.GetValues(typeof(MaterialType)).Cast<MaterialType>().ToDictionary(x => x, y => y.ToString());
        }

        /// <summary>
        /// Sends "csrs_group.hilight|&lt;group name&gt;" to highlight the structure's group.
        /// </summary>
        private void HighLightStructure(GroupNodeModel structure)
        {
            StringBuilder sb = new StringBuilder("csrs_group.hilight");
            sb.AppendFormat("|{0}", TreeModelUtils.GetGroupName(structure));
            m_SocketServices.Send(sb.ToString());
        }

        /// <summary>
        /// Builds "csrs_fatscreen.plot_csys|&lt;hot spot node&gt;|", then one segment per axis:
        /// option 1 appends the axis node ID and option 2 appends the vector text. Any other option
        /// appends nothing. For example, hot spot 101 with X option 1 and ID 205 gives
        /// "csrs_fatscreen.plot_csys|101|205|" followed by the Y segment.
        /// </summary>
        private void HighLightNode()
        {
            StringBuilder stingBuilder = new StringBuilder("csrs_fatscreen.plot_csys|");
            stingBuilder.AppendFormat("{0}|", SubStructure.HotSpodeNodeID.Value);

            //X_Axis Node
            if (SubStructure.XAxisNode.Value == 1)
            {
                stingBuilder.AppendFormat("{0}|", SubStructure.XAxisID.Value);
            }
            else if (SubStructure.XAxisNode.Value == 2)
            {
                stingBuilder.AppendFormat("{0}|", SubStructure.XVector.ToString());
            }

            //Y_Axis Node
            if (SubStructure.YAxisNode.Value == 1)
            {
                stingBuilder.AppendFormat("{0}|", SubStructure.YAxisID.Value);
            }
            else if (SubStructure.YAxisNode.Value == 2)
            {
                stingBuilder.AppendFormat("{0}|", SubStructure.YVector.ToString());
            }
            m_SocketServices.Send(stingBuilder.ToString());
        }

        /// <summary>
        /// Resets the selection and flags, then finds the folder for the current detail type under
        /// the Fatigue Screening node. It adds the placeholder and then each child. If there are
        /// any children it selects index 1, the first real one, and enables input except on bulk
        /// carriers.
        /// </summary>
        private void PopulateStructures()
        {
            StrIndex = -1;
            IsSelected = false;
            IsScreeningExecuted = false;
            m_FatScreeningStructures.Clear();

            string folderName = GetStringFromType(StrDetailType);
            ScreeningFolderModel subGroupNode = (ScreeningFolderModel)((ScreeningFolderModel)TreeModelUtils.CurrentStructure.SHMStructure.GroupNodes.First(x => x.Name.Equals("Fatigue Screening"))).Children.First(x => x.Name.Equals(folderName));
            AddAddNew();
            
            if (subGroupNode.Children != null)
            {
                foreach (GroupNodeModel structure in subGroupNode.Children)
                {
                    // A child that is not a FatigueFMSubStructure is added as null by the "as"
                    // cast.
                    m_FatScreeningStructures.Add(structure as FatigueFMSubStructure);
                }

                if (subGroupNode.Children.Count > 0)
                {
                    StrIndex = 1;
                    IsSelected = true;
                    if(ShipTypeGeometry.Type != ShipType.BulkCarrier)
                    {
                        IsInputEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// The reserved name "Add New" marks this entry in the SubStructure setter, and CanOk and
        /// CanRenameOk reject it as a user name.
        /// </summary>
        private void AddAddNew()
        {
            //Add new entry
            FatigueFMSubStructure subStructure = new FatigueFMSubStructure();
            subStructure.Name = "Add New";
            
            m_FatScreeningStructures.Add(subStructure);
        }

        /// <summary>
        /// Both toe details share one image and both bulk carrier details share another; any other
        /// type leaves the image unchanged.
        /// </summary>
        private void GetImageSourceForDetailType(StructureDetailType type)
        {
            switch (type)
            {
                case StructureDetailType.ToeOfStringer:
                case StructureDetailType.BracketToeOfTransverseWebFrame:
                    ImageSource = "/Csrs.FatigueAssessmentModule;component/Images/Toe.png";
                    break;
                case StructureDetailType.LowerHopperWeldedKnuckle:
                case StructureDetailType.LowerStoolInnerBottom:
                    ImageSource = "/Csrs.FatigueAssessmentModule;component/Images/Knuckle.png";
                    break;
            }
        }

        #region Fatigue Screening Methods.
        private void OnCalculateFatigueScreening(object args)
        {
            if(SubStructure != null)
            {
                PerformScreeningCheck();
            }
        }

        /// <summary>
        /// Screening is refused while elements are still being picked. Otherwise the group tree
        /// runs Calculate for the structure and the view copies the resulting flag. Any exception
        /// is logged and not rethrown, so the view's flag keeps its earlier value.
        /// </summary>
        private void PerformScreeningCheck()
        {
            try
            {
                if (IsPickElements)
                {
                    m_dialogService.DisplayMessage("Fatigue Screening", "Cannot Evaluate Screening Criteria as user has not accepted the elements !", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                SubStructure.GroupTree.ExecuteCommand(GroupTreeCommand.Calculate);
                IsScreeningExecuted = SubStructure.IsScreeningExecuted.Value;
            }
            catch (Exception)
            {
                Logger.Error("Fatigue screening could not be evaluated.");
            }
        }

        #endregion
        private bool IsXDBFileExist(SolutionDataModel solutionModel)
        {
            return System.IO.File.Exists(solutionModel.FilePath + "\\l" + TreeModelUtils.CurrentStructure.LID.ToString() + ".xdb");
        }
        /// <summary>
        /// Socket messages are marshalled synchronously onto the UI dispatcher before processing.
        /// With no application the message is dropped.
        /// </summary>
        private void m_SocketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(ProcessMessageFromPatran), e.Message);
            }
        }

        private void m_SocketServices_ErrorDetected(object sender, MessageEventArgs e)
        {

        }

        /// <summary>
        /// Closes the popup. In add mode it returns the selection to the first real structure, or
        /// to -1 when only the placeholder exists (a count of 1). In rename mode it only leaves
        /// rename mode.
        /// </summary>
        private void OnCancel(object args)
        {
            IsAddNewOpen = false;
            StructureName = string.Empty;
            if (!IsRename)
            {
                if (FatScreeningStructures.Count > 1)
                {
                    StrIndex = 1;
                    IsSelected = true;
                }
                else
                {
                    StrIndex = -1;
                }
            }
            else
            {
                IsRename = false;
            }
        }

        /// <summary>
        /// Add mode finds this detail type's folder by its display text and asks the resolved
        /// service to create the named structure there, then resets the axis options and the input.
        /// Rename mode assigns the new name and sends
        /// "csrs_group.rename|&lt;ParentName+OldName&gt;|&lt;ParentName+new name&gt;".
        /// </summary>
        private void OnOk(object args)
        {
            if (!IsRename)
            {
                IGTFatigueScrnServices fatService = CsrsFrameworkHelper.ResolveContainerObject<IGTFatigueScrnServices>("GroupTreeFatigueScrnServices");
                string folderName = null;
                m_strDetailTypes.TryGetValue(m_strDetailType, out folderName);
                ScreeningFolderModel screenNode = (ScreeningFolderModel)m_fatscrnModel.Children.First(x => x.Name.Equals(folderName));
                fatService.CreateFatigueScrnStructure(screenNode, StructureName);
                
                IsSelected = true;
                SelectedXAxisOption = AxisDefinition.Node;
                SelectedYAxisOption = AxisDefinition.Node;
                IsAddNewOpen = false;
                StructureName = string.Empty;
            }
            else
            {
                SubStructure.Name = StructureName;
                StringBuilder sb = new StringBuilder("csrs_group.rename");
                string nameString = string.Concat(SubStructure.ParentName, SubStructure.OldName);
                string nameStr = string.Concat(SubStructure.ParentName, StructureName);
                sb.AppendFormat("|{0}|{1}", nameString, nameStr);
                m_SocketServices.Send(sb.ToString());
                IsRename = false;
                StructureName = string.Empty;
                GC.Collect();
            }
        }

        /// <summary>
        /// Enters rename mode, pre-fills the current name, and opens the same popup as Add New
        /// unless one is already pending.
        /// </summary>
        private void OnRename(object args)
        {
            if (SubStructure != null)
            {
                IsRename = true;
                NewName = SubStructure.Name;
                if (!m_isPopupOpen)
                {
                    TriggerAddNew();
                }
            }
        }

        /// <summary>
        /// Acts only after the user confirms with Yes. The tree is told the model was deleted. Each
        /// element's group key is built from the element ID name, the structure name, the current
        /// sub-structure's ID and LID, and the element type, and any existing group with that key
        /// is deleted. The list is then rebuilt.
        /// </summary>
        private void OnDelete(object args)
        {
            if (SubStructure != null &&  m_dialogService.DisplayMessage("Fatigue Screening", CsrsFrameworkHelper.GetErrorMessage("GFS0002"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                SubStructure.GroupTree.ExecuteCommand(GroupTreeCommand.ModelDeleted);

                foreach (FatigueScrnElement element in SubStructure.Elements)
                {
                    string groupName = element.ElementID.Name + SubStructure.Name + SolutionUtils.CurrentSubStructure.StructureID.Value.ToString() + SolutionUtils.CurrentSubStructure.LID.ToString() + element.ElementType.ToString();

                    if (GroupUtils.GetGroup(element.ElementID.Name + groupName) != null)
                    {
                        GroupUtils.DeleteGroup(element.ElementID.Name + groupName);
                    }
                }
                RefreshAfterDelete();
            }
        }

        private void OnPick(object args)
        {
            // Picking again after screening would make the results stale, so the user must confirm
            // first. Answering No puts the toggle back to not-picking.
            if (SubStructure.IsScreeningExecuted.Value)
            {
                if (m_dialogService.DisplayMessage("Fatigue Screening", "Screening Results will be deleted. Do you want to continue?", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    ClearResult();
                    if (IsPickElements)
                    {
                        // Starts plate picking with "csrs_select.picking|true|PLATE" and marks the
                        // view as waiting for the picked group.
                        StringBuilder sb = new StringBuilder("csrs_select.picking");
                        sb.AppendFormat("|{0}", "true");
                        sb.AppendFormat("|{0}", "PLATE");
                        m_SocketServices.Send(sb.ToString());
                        m_IsInPickMode = true;
                    }
                    else
                    {
                        AcceptElements();
                    }
                }
                else
                {
                    IsPickElements = false;
                }
                
            }
            else
            {
                if (IsPickElements)
                {
                    StringBuilder sb = new StringBuilder("csrs_select.picking");
                    sb.AppendFormat("|{0}", "true");
                    sb.AppendFormat("|{0}", "PLATE");
                    m_SocketServices.Send(sb.ToString());
                    m_IsInPickMode = true;
                }
                else
                {
                    AcceptElements();
                }
            }  
        }

        /// <summary>
        /// Collects the IDs of elements for which elemType returns 2, writes them as list "17", and
        /// then sends done_picking with the structure's group name. If no element has an ID, an
        /// empty list is written. If the write fails, error GFS0005 is shown and nothing is sent.
        /// </summary>
        private void AcceptElements()
        {
            List<int> entities = new List<int>();

            if(SubStructure.Elements.Any(p => p.ElementID.NullableValue.HasValue))
            {
                foreach (FatigueScrnElement element in SubStructure.Elements)
                {
                    int elemID = element.ElementID.Value;
                    if (m_dacWrite.elemType(elemID) == 2)
                    {
                        entities.Add(elemID);
                    }
                }
            }

            if (!m_dacWrite.WriteElist(17.ToString(), entities))
            {
                m_dialogService.DisplayMessage("Fatigue Screening", CsrsFrameworkHelper.GetErrorMessage("GFS0005"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            StringBuilder sb = new StringBuilder("csrs_fatscreen.done_picking_elements");
            sb.AppendFormat("|{0}", 17);   // group type 
            sb.AppendFormat("|{0}", TreeModelUtils.GetGroupName(SubStructure));
            m_SocketServices.Send(sb.ToString());
        }

        private void ProcessMessageFromPatran(string message)
        {
            //Will be raised when user select elements in Patran.
            if (message.Contains("FatScreen|GroupUpdated|") && m_IsInPickMode)
            {
                //Closing the Group
                m_dacWrite.CloseElist();

                StringBuilder sb = new StringBuilder("csrs_group.write_elist");
                sb.AppendFormat("|{0}", 11);   // group type 
                sb.AppendFormat("|{0}", TreeModelUtils.GetGroupName(SubStructure));
                sb.AppendFormat("|{0}|", TreeModelUtils.GetGroupName(SubStructure));
                m_SocketServices.Send(sb.ToString());
            }
            else if (message.Contains("Group|Elem_ids_written|" + TreeModelUtils.GetGroupName(SubStructure)) && m_IsInPickMode)
            {
                CopyElementsFromSHM();
                SendCommandForSHMClose();
                // Queued behind the current work, so the collection runs after this handler has
                // returned.
                Application.Current.Dispatcher.BeginInvoke(new Action(() => { GC.Collect(); }));
                m_IsInPickMode = false;
                HighLightStructure(SubStructure);
                HighLightNode();
            }
            else if (message.Contains("FatScreen|Selected_NodeID|"))
            {
                // Node selections are passed on in any mode; AssignNodeInput applies its own
                // m_isNodePick gate.
                AssignNodeInput(message);
            }
        }

        private void AssignNodeInput(string value)
        {
            if (m_isNodePick)
            {
                // The message splits on '|' and the node ID is the third field. For example,
                // "FatScreen|Selected_NodeID|345" gives "345", which goes to the field chosen by
                // m_nodeSource. An empty ID or an unknown source changes nothing.
                string[] values = value.Split('|');
                if (!string.IsNullOrEmpty(values[2]))
                {
                    switch (m_nodeSource)
                    {
                        case "Node":
                            HighLightStructure(SubStructure);
                            SubStructure.HotSpodeNodeID.Value = Convert.ToInt32(values[2]);
                            HighLightNode();
                            break;
                        case "XNode":
                            HighLightStructure(SubStructure);
                            SubStructure.XAxisID.Value = Convert.ToInt32(values[2]);
                            HighLightNode();
                            break;
                        case "YNode":
                            HighLightStructure(SubStructure);
                            SubStructure.YAxisID.Value = Convert.ToInt32(values[2]);
                            HighLightNode();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Sends "csrs_group.close_shm|11" after the element IDs have been read.
        /// </summary>
        private void SendCommandForSHMClose()
        {
            StringBuilder sb = new StringBuilder("csrs_group.close_shm");
            sb.AppendFormat("|{0}", 11); 
            m_SocketServices.Send(sb.ToString());
        }

        /// <summary>
        /// Deletes the existing per-element groups and empties the element list before reading
        /// group "11". Only the first returned ID list is used. More than 1500 IDs shows warning
        /// GFS0006 with the count and the limit and returns, leaving the list empty. Duplicates are
        /// dropped in first-seen order: IDs 5, 7, 5 give elements 5 and 7. If nothing is read,
        /// NodeStatus is left unchanged.
        /// </summary>
        private void CopyElementsFromSHM()
        {
            if(SubStructure.Elements.Any(p => p.ElementID.NullableValue.HasValue))
            {
                foreach (FatigueScrnElement element in SubStructure.Elements)
                {
                    string groupName = element.ElementID.Name + SubStructure.Name + SolutionUtils.CurrentSubStructure.StructureID.Value.ToString() + SolutionUtils.CurrentSubStructure.LID.ToString() + element.ElementType.ToString();

                    if (GroupUtils.GetGroup(element.ElementID.Name + groupName) != null)
                    {
                        GroupUtils.DeleteGroup(element.ElementID.Name + groupName);
                    }
                }
            }

            SubStructure.Elements.Clear();

            List<String> GroupNames = new List<String>();

            List<List<int>> LstEntityIDs = new List<List<int>>();
            List<List<int>> LstEntityTypes = new List<List<int>>();

            m_Dac = new DataAccess();
            m_Dac.ReadGroup(11.ToString(), GroupNames, LstEntityIDs, LstEntityTypes);
            m_Dac.CloseGroup();

            if (LstEntityIDs.Any() && LstEntityIDs.First().Any())
            {
                if (LstEntityIDs.First().Count > 1500)
                {
                    m_dialogService.DisplayMessage("Fatigue Screening", string.Format(CsrsFrameworkHelper.GetErrorMessage("GFS0006"), LstEntityIDs.First().Count, 1500), MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                //Add Elements to Screening Result 
                List<int> tmpProperties = new List<int>();
                tmpProperties.AddRange(LstEntityIDs.First().Distinct());

                foreach (int id in tmpProperties)
                {
                    FatigueScrnElement element = new FatigueScrnElement();
                    element.ElementID.Value = id;
                    SubStructure.Elements.Add(element);
                }

                if (SubStructure.Elements.Count > 0)
                {
                    // A non-empty list marks the structure as resumable and fills in the default
                    // crack-plate thickness from the first element.
                    SubStructure.NodeStatus = GroupTreeNodeStatus.Resume;
                    PopulateDefaultThickness();
                }
                else
                {
                    SubStructure.NodeStatus = GroupTreeNodeStatus.New;
                }
            } 
        }
    
        /// <summary>
        /// These texts must match the folder names under Fatigue Screening. Any other type returns
        /// an empty string.
        /// </summary>
        private string GetStringFromType(StructureDetailType type)
        {
            switch (type)
            {
                case StructureDetailType.ToeOfStringer:
                    return "Toe of Stringer";
                case StructureDetailType.BracketToeOfTransverseWebFrame:
                    return "Bracket Toe of Trans. Web Frame";
                case StructureDetailType.LowerHopperWeldedKnuckle:
                    return "Lower Hopper Welded Knuckle";
                case StructureDetailType.LowerStoolInnerBottom:
                    return "Lower Stool-Inner Bottom";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Records which field the next picked node fills and asks for node picking with
        /// "csrs_select.picking|true|NODE|".
        /// </summary>
        private void NodeEditStart(object param)
        {
            m_isNodePick = true;
            m_nodeSource = param.ToString();

            StringBuilder sb = new StringBuilder("csrs_select.picking");
            sb.AppendFormat("|{0}", "true");
            sb.AppendFormat("|{0}|", "NODE");
            m_SocketServices.Send(sb.ToString()); 
        }

        /// <summary>
        /// Stops applying node messages and sends the command that switches picking back to FEM
        /// mode.
        /// </summary>
        private void NodeEditEnd(object param)
        {
            m_isNodePick = false;
            m_SocketServices.Send("csrs_select.picking|TRUE|FEM|"); //Active FEM mode
        }

        /// <summary>
        /// Handles RenameOkCommand and does the same as the rename branch of OnOk, but takes the
        /// name from NewName. Outside rename mode it does nothing.
        /// </summary>
        private void EditModeEnd(object param)
        {
            if (IsRename)
            {
                SubStructure.Name = NewName;
                StringBuilder sb = new StringBuilder("csrs_group.rename");
                string nameString = string.Concat(SubStructure.ParentName, SubStructure.OldName);
                string nameStr = string.Concat(SubStructure.ParentName, NewName);
                sb.AppendFormat("|{0}|{1}", nameString, nameStr);
                m_SocketServices.Send(sb.ToString());
                IsRename = false;
                NewName = string.Empty;
                GC.Collect();
            }
        }

        /// <summary>
        /// Prompts only once screening has run. Property names in the skip list, including
        /// IsScreeningExecuted, NodeStatus and DisplayText, never prompt. The prompt is queued on
        /// the dispatcher so it appears after the change notification has finished.
        /// </summary>
        private void FatigueFMSubStructure_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (SubStructure != null && SubStructure.IsScreeningExecuted.Value)
            {
                if (e.PropertyName == "TFD" || e.PropertyName == "TF" || e.PropertyName == "DTF" || e.PropertyName == "CFDLC1" ||
                    e.PropertyName == "CFDLC2" || e.PropertyName == "CFDLC3" || e.PropertyName == "CFDLC4" || e.PropertyName == "IsScreeningExecuted"
                    || e.PropertyName == "NodeStatus" || e.PropertyName == "XAxisDef" || e.PropertyName == "YAxisDef" || e.PropertyName == "DisplayText")
                {
                    return;
                }

                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                {
                    DisplayMessageandClear(e.PropertyName);
                }));
            }
        }

        /// <summary>
        /// Yes discards the screening results. No restores the edited value while the handler is
        /// detached, so restoring it does not prompt again.
        /// </summary>
        private void DisplayMessageandClear(string property)
        {
            MessageBoxResult result = m_dialogService.DisplayMessage("Fatigue Screening", "Screening Results will be deleted. Do you want to continue?", MessageBoxButton.YesNo, MessageBoxImage.Warning);
            if (result == MessageBoxResult.Yes)
            {
                ClearResult();
            }
            else
            {
                SubStructure.PropertyChanged -= FatigueFMSubStructure_PropertyChanged;
                ResetValue(property);
                SubStructure.PropertyChanged += FatigueFMSubStructure_PropertyChanged;
            }
        }

        /// <summary>
        /// Clears the computed factors and stresses and both screening flags. NodeStatus becomes
        /// Resume if at least one element has an ID, otherwise New.
        /// </summary>
        private void ClearResult()
        {
            SubStructure.MisAlignment.Value = null;
            SubStructure.STFac.Value = null;
            SubStructure.PlssFac.Value = null;
            SubStructure.PlhsFac.Value = null;
            SubStructure.SigmaT.Value = null;
            SubStructure.SigmaL.Value = null;
            SubStructure.SigmaNCal.Value = null;
            SubStructure.IsScreeningExecuted.Value = false;
            IsScreeningExecuted = false;

            if (SubStructure.Elements.Count > 0)
            {
                if (SubStructure.Elements.Any(p => p.ElementID.NullableValue.HasValue))
                {
                    SubStructure.NodeStatus = GroupTreeNodeStatus.Resume;
                    return;
                }
            }

            SubStructure.NodeStatus = GroupTreeNodeStatus.New;
        }


        /// <summary>
        /// Restores the old value for each property name it knows; other names are left unchanged.
        /// Some names map to differently named fields: "HotSpotNodeID" maps to HotSpodeNodeID, and
        /// "XAxisNode" and "YAxisNode" map to XAxisID and YAxisID. ToeDistance is restored only for
        /// T-joint or cruciform welds and is cleared for any other category.
        /// </summary>
        private void ResetValue(string property)
        {
            switch (property)
            {
                case "IsPostWeldTreatment":
                    SubStructure.IsPostWeldTreatment.Value = SubStructure.IsPostWeldTreatment.OldValue;
                    break;
                case "IsPlateAngle90":
                    SubStructure.IsPlateAngle90.Value = SubStructure.IsPlateAngle90.OldValue;
                    break;
                case "t1n50":
                    SubStructure.t1n50.Value = SubStructure.t1n50.OldValue;
                    break;
                case "t2n50":
                    SubStructure.t2n50.Value = SubStructure.t2n50.OldValue;
                    break;
                case "WeldLegLength":
                    SubStructure.WeldLegLength.Value = SubStructure.WeldLegLength.OldValue;
                    break;
                case "MatType":
                    SubStructure.MatType.Value = SubStructure.MatType.OldValue;
                    break;
                case "HotSpotNodeID":
                    SubStructure.HotSpodeNodeID.Value = SubStructure.HotSpodeNodeID.OldValue;
                    break;
                case "XAxisNode":
                    SubStructure.XAxisID.Value = SubStructure.XAxisID.OldValue;
                    break;
                case "YAxisNode":
                    SubStructure.YAxisID.Value = SubStructure.YAxisID.OldValue;
                    break;
                case "XVector":
                    SubStructure.XVector.Value = SubStructure.XVector.OldValue;
                    break;
                case "YVector":
                    SubStructure.YVector.Value = SubStructure.YVector.OldValue;
                    break;
                case "WeldJointCategory":
                    SubStructure.WeldJoint.WeldJoint = SubStructure.WeldJoint.OldValue;
                    break;
                case "ToeDistance":
                    if (SubStructure.WeldJoint.WeldJoint == WeldJointCategory.TJoint || SubStructure.WeldJoint.WeldJoint == WeldJointCategory.Cruciform)
                    {
                        SubStructure.ToeDistance.Value = SubStructure.ToeDistance.OldValue;
                    }
                    else
                    {
                        SubStructure.ToeDistance.Nvalue = null;
                    }
                    break;
                case "PltThcknessOnCrack":
                    SubStructure.PlateThcknessOnCrack.Value = SubStructure.PlateThcknessOnCrack.OldValue;
                    break;
            }
        }

        private void AddNew()
        {
            // Names may contain only letters, digits, hyphen, underscore and whitespace.
            string allowedCharRegex = @"[a-zA-Z0-9-_\s]";
            string tipTitle = "Hot Spot Name";

            string popUpTitle = IsRename ? "Rename Hot Spot" : "Add New Hot Spot";
            string folderName;
            m_strDetailTypes.TryGetValue(m_strDetailType, out folderName);
            ScreeningFolderModel screenNode = (ScreeningFolderModel)m_fatscrnModel.Children.First(x => x.Name.Equals(folderName));
            // The validator is built from the current detail type's folder.
            ValidationRule vr = new FatigueGroupNameValidator(screenNode);
            var window = CsrsFrameworkHelper.ResolveContainerObject<IAddGroupView>("AddGroupTreeNodeView");
            string modelName = IsRename ? SubStructure.Name : string.Empty;
            // In rename mode the popup opens with the current name; in add mode it opens empty.
            window.Show(modelName, popUpTitle, tipTitle, allowedCharRegex, vr);
            StructureName = window.AddNewName;
            // Any non-empty name counts as an add. A rename counts only if the name differs
            // ignoring case: renaming "HS1" to "hs1" is treated as a cancel.
            bool addNew = (!string.IsNullOrEmpty(StructureName) && !IsRename);
            bool rename = IsRename && !(SubStructure.Name.ToLower() == StructureName.ToLower());
            if (addNew || rename)
            {
                OnOk(null);
            }
            else
            {
                OnCancel(null);
            }

            // Cleared last so that the placeholder or the rename command can open the popup again.
            m_isPopupOpen = false;
        }

        private void PltThcknessOnCrack_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When either thickness is missing, the default is first recomputed from the element.
            if(!SubStructure.PlateThcknessOnCrack.Nvalue.HasValue || !CalcPalteThickOnCrack.HasValue)
            {
                PopulateDefaultThickness();
            }

            // Changes to InputType are skipped because this handler writes InputType itself. For
            // example, with a calculated value of 12, entering 14 marks the input as user-modified
            // and entering 12 again marks it as calculated.
            if(e.PropertyName != "InputType")
            {
                if(SubStructure.PlateThcknessOnCrack.Value == CalcPalteThickOnCrack)
                {
                    SubStructure.PlateThcknessOnCrack.InputType = Common.CommonEntities.Enumeration.EnumInputType.CalculatedOrDefaultValue;
                }
                else
                {
                    SubStructure.PlateThcknessOnCrack.InputType = Common.CommonEntities.Enumeration.EnumInputType.UserModifiedValue;
                }
                
            }
        }

        /// <summary>
        /// Only the first element is queried, and only if its ID is positive. The calculated
        /// thickness is cleared first and set again only when the query returns exactly one
        /// distinct thickness, which is then also written as the structure's value.
        /// </summary>
        private void PopulateDefaultThickness()
        {
            using (DataAccess dac = new DataAccess())
            {
                if(SubStructure.Elements.Count == 0)
                {
                    return;
                }              

                List<int> entityIds = SubStructure.Elements.Select(p => p.ElementID.Value).ToList();

                List<float> thickness = new List<float>();
                List<int> entity = new List<int>();
                CalcPalteThickOnCrack = null;

                if (entityIds[0] > 0)
                {
                    entity.Add(entityIds[0]);
                    dac.GetPlateThickness(entity, thickness);

                    if (thickness.Distinct().Count() == 1)
                    {
                        SubStructure.PlateThcknessOnCrack.Value = thickness[0]; 
                        CalcPalteThickOnCrack = SubStructure.PlateThcknessOnCrack.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Sets up the view model before sending "csrs_fatscreen.construct|".
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            Initialize();
            m_SocketServices.Send("csrs_fatscreen.construct|");

            base.OnNavigatedTo(navigationContext);
        }

        /// <summary>
        /// Sends "csrs_fatscreen.destruct|". It then reverses InitModel's visibility by hiding
        /// Fatigue Screening and showing the other group nodes, and detaches the socket handlers.
        /// </summary>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            m_SocketServices.Send("csrs_fatscreen.destruct|");
            
            foreach (GroupNodeModel node in m_grptree)
            {
                if (node.Name == "Fatigue Screening")
                {
                    node.IsVisible = false;
                }
                else
                {
                    node.IsVisible = true;
                }
            }
         
            m_SocketServices.MessageReceived -= m_SocketServices_MessageReceived;
            m_SocketServices.ErrorDetected -= m_SocketServices_ErrorDetected;
        }

        /// <summary>
        /// Setting StrDetailType rebuilds the list for that type before the given structure is
        /// selected. A null structure keeps the default selection made by PopulateStructures.
        /// </summary>
        public void Refresh(StructureDetailType Type, FatigueFMSubStructure structure)
        {
            StrDetailType = Type;
            if(structure != null)
            {
                SubStructure = structure;
            }

            if (ShipTypeGeometry.Type != ShipType.BulkCarrier)
            {
                IsInputEnabled = true;
            }
        }

        /// <summary>
        /// Rebuilds the list for the current detail type, so the selection returns to the first
        /// real structure or to -1.
        /// </summary>
        public void RefreshAfterDelete()
        {
            PopulateStructures();
        }

        private void TriggerAddNew()
        {
            // Set before scheduling so that the selection changes while the popup is pending do
            // not queue it again.
            m_isPopupOpen = true;
            // Without an application there is no pending work to wait for.
            if (Application.Current == null)
            {
                AddNew();
                return;
            }
            // ContextIdle priority defers the popup until pending input and binding work has run.
            Application.Current.Dispatcher.BeginInvoke(new Action(AddNew), DispatcherPriority.ContextIdle, new object[] { });
        }
        
    }
}
