/*
 * Holds the state behind the fatigue assessment screen: an observable list of folders and one of
 * hot spots, the current folder and hot spot selection, and many flags and combo-box indices that
 * the view binds to. The constructor stores the injected socket and dialog services and then
 * builds the commands, so the command properties are set before any binding reads them. The
 * EnvDisp and PstTrt index setters write the chosen list entry into SelectedHotSpot and then
 * cascade into the IsUpdateWeldCategory, IsSurfaceEnabled, IsPstTrtEnable and BurrGrind members,
 * so the order in which the view sets them changes the final enable state. Disposables hands a
 * subset of the commands to the base class for disposal.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;

using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;


using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.CustomControls;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Documents.Excel;
using Excel = Infragistics.Documents.Excel;
using Infragistics.Windows.Controls.Events;

#endregion


namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// ViewModel for Fatigue Assessment View.
    /// </summary>
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region Fields

        #region Private Members
        /// <summary>
        /// Socket service passed in through the constructor; kept for the lifetime of the view
        /// model.
        /// </summary>
        private ISocketServices m_socketService;
        private bool m_IsFolderRenaming = false;
        private bool m_IsHotSpotRenaming = false;
        private IDialogService m_dialogService;
        private ObservableCollection<FatigueAssessmentFolderDefinition> m_FolderCollection = new ObservableCollection<FatigueAssessmentFolderDefinition>();
        private string m_prevFolderName = string.Empty;
        private string m_prevHotSpotName = string.Empty;
        /// <summary>
        /// Index into m_envlst for the environment combo box; -1 means nothing is chosen, and the
        /// EnvDisp setter skips all hot spot updates in that case.
        /// </summary>
        private int m_envdsp = -1;
        /// <summary>
        /// Index into m_lstPostWeldTreated for the post-weld treatment combo box; -1 means nothing
        /// is chosen, and the PstTrt setter then leaves the hot spot untouched.
        /// </summary>
        private int m_psttrt = -1;
        private string m_CCLogFileName;
        /// <summary>
        /// Validation error for the case where the post-weld treatment and burr grinding settings
        /// disagree, reported under the Fatigue Assessment category against FatigueAssessmentModel.
        /// </summary>
        private CsrsValidationError ErrorInfoBurrGrind = new CsrsValidationError("Fatigue Assessment", null, "Post Weld Treated and Burr Grinding is not same", "FatigueAssessmentModel");
        private bool m_IsInPickMode = false;
        private bool m_IsAutoPick = false;
        private ObservableCollection<FatigueHotSpotDefinition> m_HotSpotCollection = new ObservableCollection<FatigueHotSpotDefinition>();
        bool m_IsPickElemets = false;
        private FatigueAssessmentFolderDefinition m_SelectedFolder;
        private bool m_IsCargoHold = false;
        bool hotSpotChanged = false;
        bool Jtype = false;
        bool m_IsWeldJtCruciTjoint = false;
        double? m_HSToeDist = null;
        /// <summary>
        /// Weld joint category indices for the first leg, the second leg and the bracket toe; each
        /// starts at -1, meaning no category is chosen.
        /// </summary>
        private int m_wldjntIndex = -1;
        private int m_wldjntIndexLeg2 = -1;
        private int m_wldjntIndexBktToe = -1;
        /// <summary>
        /// Also starts at -1, using the same no-selection convention as the other combo indices.
        /// </summary>
        private int m_strdtl = -1;
        private int m_elemselected = 0;
        private int m_hsloc = -1;
        private FatigueHotSpotDefinition m_SelectedHotSpot;
        private bool BatchRerun = false;
        private bool m_IsAddNewOpen = false;
        private bool m_IsAddNewHotSpotOpen = false;
        private bool m_isExisting = false;
        private bool m_isAddGroup = false;
        private bool m_isPopupOpen = false;
        private string m_FolderName;
        private string m_HotSpotName;
        private string m_popupFldrName;
        private string m_popupHsName;
        private FatigueJointType? m_jointType = null;
        private KeyValuePair<FatigueJointType, string> m_SelectedJointType;
        ObservableCollection<FatigueHotSpotDefinition> m_Results = new ObservableCollection<FatigueHotSpotDefinition>();
        List<KeyValuePair<FatigueHotSpotLocation, string>> m_hotspotcombo = new List<KeyValuePair<FatigueHotSpotLocation, string>>();
        private bool m_isEnvReadOnly = true;
        private List<KeyValuePair<FatigueEnvironment, string>> m_envlst;
        private bool m_isEnvReadOnly1 = true;
        private bool m_isEnvReadOnly2 = true;
        private List<KeyValuePair<WeldJointCategory, string>> m_wldJntCatList;
        private bool m_isCalculated;
        private bool m_isJntCatReadOnly;
        /// <summary>
        /// Validation error warning that a plate angle above 135 degrees is capped at 135 degrees
        /// for the calculation.
        /// </summary>
        private CsrsValidationError ErrorPlateAngle = new CsrsValidationError("Fatigue Assessment", null, "Plate angle, a, is more than 135 degree. Angle 135 degrees will be considered for the calculations", "FatigueAssessmentModel");
        private int m_noOfElements = 0;
        private bool m_isaxisDef = false;
        private bool m_isToeDistExisting = false;
        private bool m_isBeamDepthChanged = false;
        private bool m_isReHChanged = false;
        private bool m_isPlateThicknessChanged = false;
        private bool m_IsvalidReHCalc = true;
        private bool m_IsvalidBDCalc = true;
        private ObservableCollection<string> m_folders = new ObservableCollection<string>();
        private ObservableCollection<string> m_groups = new ObservableCollection<string>();
        private string m_refImage;
        private bool m_isLgLnth1Def = false;
        private string m_nodeSource = string.Empty;
        private string m_elemSource = string.Empty;
        /// <summary>
        /// Backing index for BurrGrind; -1 means no choice, and the EnvDisp and PstTrt setters
        /// force it to 1 in several branches.
        /// </summary>
        private int m_BurrGrind = -1;
        private bool m_IsCrucOrTJoint = false;
        private bool m_IsValidBeamID = false;
        private bool? m_IsNoEdge = null;
        private string m_GrpElemSelText;
        private int m_GrpElemSelBorder = 0;
        private bool m_isLgLnth2Def = false;
        private bool m_ispltAngDef = false;
        private bool m_pltAngRdOnly = false;
        private double m_PlateAngleAlpha;
        private bool m_isJntTypeDef = false;
        private bool m_isNodePick = true;
        private bool m_isElemPick = true;
        private List<SurfaceType> m_surfaceType;
        private SurfaceType m_surface;
        private string pickText;
        private string m_type;
        private bool m_isPlate;
        private bool m_isBeamandPlate = false;
        private bool m_isMultiBeam = false;


        /// <summary>
        /// Starts true, so the origin is treated as changed until the flag is first cleared.
        /// </summary>
        private bool bOriginXYChanged = true;

        private bool m_TotFatDamage = false;
        private bool m_isMultiBeamAPlate = false;
        private double? m_TotalFatigueDamage;
        private double? m_FatigueLife;
        private double? m_DesignFatigueLife;
        private double? m_CombinedDamageHomogenous;
        private double? m_CombinedDamageAlternate;
        private double? m_CombinedDamageNormalBallast;
        private double? m_CombinedDamageHeavyBallast;
        private bool m_isBulkCarrier;
        private bool m_isBcA;
        private string m_selectedResFolder;
        private string m_selectedResGroup;
        private List<LoadingCondition> m_lstLoadingCndtn;
        private LoadingCondition? m_ldcndtn;
        private ResultType m_selectedrestype;
        private List<KeyValuePair<StressLocation, string>> m_lstStrsLocation;
        private string m_lblCondition;
        private int m_selectedHeader = 0;
        private bool m_isHotSpot;
        private bool m_isHotSpotFolder;
        private bool m_isCalc;
        private string patranmessage = "";
        bool m_IsSurfaceEnabled;
        bool m_IsPostWeldTreated;

        private double? m_BurrGrindFatigueLife;
        bool m_IsBurrGrindFatgiueLife;
        double? m_FatLifeWitOutBurrGrind;
        /// <summary>
        /// Public delegate the view can assign; the view model invokes it with an arbitrary object
        /// argument to call back into the view.
        /// </summary>
        public Action<object> ViewCall;
        private bool m_isStressReadOutWeb = true;
        private double? m_FatigueLifeWBurrGrind;
        private double? m_MinimumFatigueLifeWithoutBurr;
        private bool m_IsEditAcceptElement;
        private bool m_IsFlange;
        private bool m_IsWeb;
        private bool m_IsWebFlangPostWeld;
        private bool m_FlangBracketToe;
        private bool m_IsBracketToe;
        private bool m_IsBracketToeRadiusLowHopKnuck;
        private bool m_IsRadiusLowerH1H2;
        IResourceProvider m_ResourceProvider;
        int iCountBeamID = 0;
        bool IsElementPresent;
        int iCounterMultiBeam = 15;
        int iCounterWebStressRead = 16;

        string hotsptlc;
        string Jointtype;
        bool typebase = false;
        bool typeweb = false;
        bool typeweb2;
        bool isBracketToeType;
        bool typerhopperknuckle;
        bool typeflange;
        List<string> typeBppts = new List<string>();

        int[] iArray = new int[16] {11, 12, 13, 14, 21, 22, 23, 24, 31, 32, 33, 34, 41, 42,43, 44 };

        List<int> lst_BeamIds = new List<int>();

        /// <summary>
        /// Content for the joint type control; starts null and is assigned later.
        /// </summary>
        object _jointTypeControlContent = null; 
        #endregion

        #endregion Fields

        #region Constructors
        /// <summary>
        /// Fatigue Assessment View Model constructor
        /// </summary>
        ///  <param name="regionManager">regionManager</param>
        /// <param name="eventAggregator">eventAggregator</param>
        public FatigueAssessmentViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketService, IDialogService dialog, NavigationMediator mediator)
            : base(regionManager, eventAggregator)
        {
            // The services are stored before InitializeCommands runs, so command setup can already
            // use them.
            m_socketService = socketService;
            m_dialogService = dialog;
            // Creates the command objects, so the ICommand properties are populated before the
            // view binds to them.
            InitializeCommands(true);
        }
        #endregion Constructors

        #region Public Properties 

        /// <summary>
        /// CalcReH, PlateAngleTemp and CalcBeamDepth are plain auto-properties that raise no change
        /// notification, so a binding does not refresh when the view model writes them.
        /// </summary>
        public string CalcReH
        {
            get;
            set;
        }

        public string PlateAngleTemp
        {
            get;
            set;
        }

        public string CalcBeamDepth
        {
            get;
            set;
        }

        /// <summary>
        /// Property names in this list act as a default set of nine hot spot fields; the getter
        /// fills it on first read when it is empty.
        /// </summary>
        public List<string> TypeBppts
        {
            get
            {
                // The emptiness test runs on every read, so a list assigned through the setter
                // that is empty gets the nine defaults appended into that same list instance. A
                // null assignment makes the next read throw NullReferenceException on Count.
                if (typeBppts.Count == 0)
                {
                    string[] array = { "Environment", "BeamID", "WeldJointCategory", "BeamDepth", "HotSpotNodeID", "ReH", "PostWeldTreated", "ToeDistance", "SimpleCFormOrTJoint" };
                    typeBppts.AddRange(array);
                    return typeBppts;
                }
                else
                {
                    return typeBppts;
                }
            }
            set
            {
                typeBppts = value;
            }
        }
        #region ICommand Members

        /// <summary>
        /// Gets or sets the CalculateFatigueCommand
        /// </summary>
        public ICommand CalculateFatigueCommand { get; set; }

        /// <summary>
        /// Gets or sets the SelectedFolderChangedCommand
        /// </summary>
        public ICommand SelectedFolderChangedCommand { get; set; }

        /// <summary>
        /// gets or sets the SelectedDetailChangedCommand
        /// </summary>
        public ICommand SelectedDetailChangedCommand { get; set; }

        /// <summary>
        /// gets or sets the SelectedLocationChangedCommand
        /// </summary>
        public ICommand SelectedLocationChangedCommand { get; set; }

        /// <summary>
        /// Gets or sets the SelectedHotSpotChangedCommand
        /// </summary>
        public ICommand SelectedHotSpotChangedCommand { get; set; }

        /// <summary>
        /// gets or sets the OkFolderCommand
        /// </summary>
        public ICommand OkFolderCommand { get; set; }

        /// <summary>
        /// gets or sets the OkHotSpotCommand
        /// </summary>
        public ICommand OkHotSpotCommand { get; set; }

        /// <summary>
        /// gets or sets the Cancel command
        /// </summary>
        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// gets or sets the JointTypeSelectionChangedCommand command
        /// </summary>
        public ICommand JointTypeSelectionChangedCommand { get; set; }

        /// <summary>
        /// gets or sets  the CancelHotSpotCommand command
        /// </summary>
        public ICommand CancelHotSpotCommand { get; set; }

        /// <summary>
        /// gets or sets  the DeleteFolderCommand command
        /// </summary>
        public ICommand DeleteFolderCommand { get; set; }

        /// <summary>
        /// gets or sets  the BeamDepthLostFocusCommand command
        /// </summary>
        public ICommand BeamDepthLostFocusCommand { get; set; }

        /// <summary>
        /// gets or sets  the ReHLostFocusCommand command
        /// </summary>
        public ICommand ReHLostFocusCommand { get; set; }

        /// <summary>
        /// gets or sets the DeleteHotSpotCommand
        /// </summary>
        public ICommand DeleteHotSpotCommand { get; set; }

        /// <summary>
        /// gets or sets the RenameHotSpotCommand
        /// </summary>
        public ICommand RenameHotSpotCommand { get; set; }

        /// <summary>
        /// gets or sets the RenameFolderCommand
        /// </summary>
        public ICommand RenameFolderCommand { get; set; }

        /// <summary>
        /// gets or sets the NodeEditStartingCommand
        /// </summary>
        public ICommand NodeEditStartingCommand { get; set; }

        /// <summary>
        /// gets or sets the ContextMenuCommand
        /// </summary>
        public ICommand ContextMenuCommand { get; set; }

        /// <summary>
        /// gets or sets the MultiBeamContextMenuCommand
        /// </summary>
        public ICommand MultiBeamContextMenuCommand { get; set; }

        /// <summary>
        /// gets or sets the ElemEditStartingCommand
        /// </summary>
        public ICommand ElemEditStartingCommand { get; set; }

        /// <summary>
        /// gets or sets the ElemEditStartingCommandTest
        /// </summary>
        public ICommand ElemEditStartingCommandTest { get; set; }

        /// <summary>
        /// gets or sets the SelectedResFldrChangedCommand
        /// </summary>
        public ICommand SelectedResFldrChangedCommand { get; set; }

        /// <summary>
        /// gets or sets the DisplayResultsCommand
        /// </summary>
        public ICommand DisplayResultsCommand { get; set; }

        /// <summary>
        /// gets or sets the PlateAngleEditCommand
        /// </summary>
        public ICommand PlateAngleEditCommand { get; set; }

        /// <summary>
        /// gets or sets the PlateAngleEditCommandStart
        /// </summary>
        public ICommand PlateAngleEditCommandStart { get; set; }

        /// <summary>
        /// gets or sets the PlateEditStartCommand
        /// </summary>
        public ICommand PlateEditStartCommand { get; set; }

        /// <summary>
        /// gets or sets the WebPlateEditStartCommand
        /// </summary>
        public ICommand WebPlateEditStartCommand { get; set; }

        /// <summary>
        /// gets or sets the PlateEditEndCommand
        /// </summary>
        public ICommand PlateEditEndCommand { get; set; }

        /// <summary>
        /// gets or sets  the WebPlateEditEndCommand
        /// </summary>
        public ICommand WebPlateEditEndCommand { get; set; }


        /// <summary>
        /// gets or sets  the NodeEditEndedCommand
        /// </summary>
        public ICommand NodeEditEndedCommand { get; set; }

        /// <summary>
        /// gets or sets  the ElemEditEndedCommand
        /// </summary>
        public ICommand ElemEditEndedCommand { get; set; }

        /// <summary>
        /// gets or sets  the ElemEditEndedCommandTest
        /// </summary>
        public ICommand ElemEditEndedCommandTest { get; set; }

        /// <summary>
        /// gets or sets the SelectedWldCatChangedCommand
        /// </summary>
        public ICommand SelectedWldCatChangedCommand { get; set; }

        /// <summary>
        /// gets or sets the SelectedWldCatChangedCommandLeg2
        /// </summary>
        public ICommand SelectedWldCatChangedCommandLeg2 { get; set; }

        /// <summary>
        /// gets or sets the SelectedWldCatChangedCommandBktToe
        /// </summary>
        public ICommand SelectedWldCatChangedCommandBktToe { get; set; }

        /// <summary>
        /// gets or sets the MultiBeamEditEndCommand
        /// </summary>
        public ICommand MultiBeamEditEndCommand { get; set; }

        /// <summary>
        /// gets or sets the MultiBeamEditStartCommand
        /// </summary>
        public ICommand MultiBeamEditStartCommand { get; set; }


        /// <summary>
        /// gets or sets the AutoCalculateElementCommand
        /// </summary>
        public ICommand AutoCalculateElementCommand { get; set; }
        /// <summary>
        /// gets or sets the ShowArrowOnTop
        /// </summary>
        public ICommand ShowArrowOnTop { get; set; }

        /// <summary>
        /// gets or sets the ShowCruciTJoint
        /// </summary>
        public ICommand ShowCruciTJoint { get; set; }

        /// <summary>
        /// gets or sets the ShowResultSummary
        /// </summary>
        public ICommand ShowResultSummary { get; set; }

        /// <summary>
        /// gets or sets the CellValuePasting
        /// </summary>
        public BaseCommand CellValuePasting { get; set; }

        #endregion ICommand Members
        #region Disposable

        /// <summary>
        /// A new list is built on each read, so it reflects whatever command instances the
        /// properties hold at disposal time. Commands not named here, such as
        /// SelectedFolderChangedCommand, are not handed to the base class through this list.
        /// </summary>
        protected override List<object> Disposables
        {
            get
            {
                return new List<object>()
                { 
                   PickElementsCommand,
                   CancelCommand,
                   ContextMenuCommand,
                   MultiBeamContextMenuCommand,
                   AutoCalculateElementCommand,
                   CalculateFatigueCommand,
                   CancelHotSpotCommand,
                   ElemEditEndedCommand,
                   ElemEditEndedCommandTest,
                   ElemEditStartingCommand,
                   ElemEditStartingCommandTest,
                   DeleteFolderCommand,
                   DeleteHotSpotCommand,
                   DisplayResultsCommand,
                   JointTypeSelectionChangedCommand,
                   MultiBeamEditStartCommand,
                   MultiBeamEditEndCommand,
                   CellValuePasting,
                   NodeEditStartingCommand,
                   NodeEditEndedCommand,
                   OkFolderCommand,
                   OkHotSpotCommand
               };
            }
        }
        #endregion  Disposable
        /// <summary>
        /// Replacing the collection through the setter raises no PropertyChanged, so bound views
        /// keep showing the old instance. Adding and removing items notifies through
        /// ObservableCollection itself.
        /// </summary>
        public ObservableCollection<FatigueAssessmentFolderDefinition> FolderCollection
        {
            get
            {
                return m_FolderCollection;
            }
            set
            {
                m_FolderCollection = value;
            }
        }

        /// <summary>
        /// Same pattern as FolderCollection: in-place changes notify, but assigning a new instance
        /// does not.
        /// </summary>
        public ObservableCollection<FatigueHotSpotDefinition> HotSpotCollection
        {
            get
            {
                return m_HotSpotCollection;
            }
            set
            {
                m_HotSpotCollection = value;
            }
        }


        /// <summary>
        /// Toggles pick mode and switches the caption of the pick button with it: true shows
        /// "Accept Elements", false shows "Edit / Pick Elements". PickText is updated before
        /// IsPickElemets is announced.
        /// </summary>
        public bool IsPickElemets
        {
            get
            {
                return m_IsPickElemets;
            }
            set
            {
                m_IsPickElemets = value;

                if (m_IsPickElemets)
                {
                    PickText = "Accept Elements";
                }
                else
                {
                    PickText = "Edit / Pick Elements";
                }

                RaisePropertyChanged("IsPickElemets");
            }
        }

        public ICommand PickElementsCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Notifies on every assignment, including when the same folder is set again.
        /// </summary>
        public FatigueAssessmentFolderDefinition SelectedFolder
        {
            get
            {
                return m_SelectedFolder;
            }
            set
            {
                m_SelectedFolder = value;
                RaisePropertyChanged("SelectedFolder");
            }
        }

        /// <summary>
        /// Index of the chosen environment in m_envlst. The change is announced first, and only
        /// afterwards is the hot spot updated and the enable flags recomputed, so listeners on
        /// EnvDisp see the old hot spot environment.
        /// </summary>
        public int EnvDisp
        {
            get
            {
                return m_envdsp;
            }

            set
            {
                m_envdsp = value;
                RaisePropertyChanged("EnvDisp");

                // With no hot spot selected, or with -1, only the index and its notification
                // change. An index outside m_envlst throws from the list indexer.
                if (SelectedHotSpot != null && EnvDisp != -1)
                {
                    // Copies the enum key of the chosen entry into the hot spot, so the later
                    // branches test the newly chosen environment and not the previous one.
                    SelectedHotSpot.Environment.Value = m_envlst[EnvDisp].Key;

                    if (EnvDisp != -1)
                    {
                        // Bulk and Tankers share one path that turns on IsUpdateWeldCategory,
                        // which the PstTrt setter relies on for its own cascade.
                        if (SelectedHotSpot.Environment.Value == FatigueEnvironment.Bulk || SelectedHotSpot.Environment.Value == FatigueEnvironment.Tankers)
                        {
                            IsUpdateWeldCategory = true;
                            IsSurfaceEnabled = false;
                            // Post-weld treatment stays editable only while the first entry of the
                            // post-weld list is chosen. For example, EnvDisp pointing at Tankers
                            // with PstTrt 0 gives IsPstTrtEnable true, and with PstTrt 1 it gives
                            // false.
                            if (PstTrt == 0)
                            {
                                IsPstTrtEnable = true;
                            }
                            else
                            {
                                IsPstTrtEnable = false;
                            }
                            // On bulk carriers, a Bulk or Tankers environment always forces the
                            // burr grinding index to 1, whatever the hot spot held before.
                            if (Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
                            {
                                BurrGrind = 1;
                            }
                            // Returns early so the non-Bulk/Tankers handling below never runs for
                            // these two environments.
                            return;
                        }
                        else
                        {
                            // Any other environment turns off the PstTrt cascade, so later
                            // post-weld changes no longer recompute BurrGrind or the surface flag.
                            IsUpdateWeldCategory = false;
                            // With no post-weld choice yet, the surface and post-weld enable flags
                            // keep their previous values.
                            if (PstTrt != -1)
                            {
                                // A Yes treatment enables the surface selection; if burr grinding
                                // is already at index 1, post-weld treatment is locked against
                                // further edits.
                                if (m_lstPostWeldTreated[PstTrt].Key == PostWeldTreated.Yes)
                                {
                                    IsSurfaceEnabled = true;
                                    if (BurrGrind == 1)
                                    {
                                        IsPstTrtEnable = false;
                                        return;
                                    }
                                }
                                else
                                {
                                    // Any treatment other than Yes disables the surface selection;
                                    // IsPstTrtEnable is left as it was.
                                    IsSurfaceEnabled = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Notifies on every assignment; no other members are affected here.
        /// </summary>
        public bool IsCargoHold
        {
            get
            {
                return m_IsCargoHold;
            }
            set
            {
                m_IsCargoHold = value;
                RaisePropertyChanged("IsCargoHold");
            }
        }


        /// <summary>
        /// Index of the chosen post-weld treatment in m_lstPostWeldTreated. It is announced first
        /// and then written into the selected hot spot.
        /// </summary>
        public int PstTrt
        {
            get
            {
                return m_psttrt;
            }

            set
            {
                m_psttrt = value;
                RaisePropertyChanged("PstTrt");
                // As in EnvDisp, the hot spot is updated only when one is selected and the index
                // is not -1.
                if (SelectedHotSpot != null && PstTrt != -1)
                {
                    SelectedHotSpot.PostWeldTreated.Value = m_lstPostWeldTreated[PstTrt].Key;
                }

                // The recalculation runs only while IsUpdateWeldCategory is true, which the
                // EnvDisp setter sets for Bulk and Tankers. From here on SelectedHotSpot is used
                // without a null check, so a true flag with no hot spot throws
                // NullReferenceException.
                if (IsUpdateWeldCategory && PstTrt != -1)
                {
                    // A Yes treatment enables the surface choice only outside Bulk and Tankers.
                    // Other treatments disable it and force BurrGrind to 1.
                    if (m_lstPostWeldTreated[PstTrt].Key == PostWeldTreated.Yes)
                    {
                        if (SelectedHotSpot.Environment.Value == FatigueEnvironment.Bulk || SelectedHotSpot.Environment.Value == FatigueEnvironment.Tankers)
                        {
                            IsSurfaceEnabled = false;
                        }
                        else
                        {
                            IsSurfaceEnabled = true;
                        }


                        // Burr grinding is resolved only when the hot spot already carries a
                        // value; otherwise the index is cleared to -1.
                        if (SelectedHotSpot.BurrGrindingProp.Nvalue.HasValue)
                        {
                            // Bulk carriers in a Bulk or Tankers environment always take index 1
                            // and return early, ignoring the stored burr grinding value.
                            if (Common.AppContext.Current.ShipType == ShipType.BulkCarrier && (SelectedHotSpot.Environment.Value == FatigueEnvironment.Bulk || SelectedHotSpot.Environment.Value == FatigueEnvironment.Tankers))
                            {
                                BurrGrind = 1;

                                return;
                            }

                            // Finds the list position of the entry whose key matches the stored
                            // value. When no key matches, FirstOrDefault yields a default pair, so
                            // the result is -1 unless m_lstBurrGrind holds such a pair.
                            BurrGrind = m_lstBurrGrind.IndexOf(m_lstBurrGrind.FirstOrDefault(p => p.Key == SelectedHotSpot.BurrGrindingProp.Value));
                        }
                        else
                        {
                            BurrGrind = -1;
                        }

                    }
                    else
                    {
                        // Any treatment other than Yes turns off the surface choice and pins burr
                        // grinding to index 1. For example, choosing No after Yes moves BurrGrind
                        // from the hot spot's stored index back to 1.
                        IsSurfaceEnabled = false;
                        BurrGrind = 1;
                    }
                }
            }
        }
        #endregion
    }
}
