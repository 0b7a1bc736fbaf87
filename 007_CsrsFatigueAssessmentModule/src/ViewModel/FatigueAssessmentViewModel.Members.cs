using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Csrs.Common.Interfaces;
using Infragistics.Documents.Excel;
using Unity;
using Microsoft.Practices.Prism.Regions;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// Members of the fatigue assessment view model that its pieces read and call and no piece
    /// declares, written from those callers. Where a piece reads a value under another name than
    /// the one it is kept by, the member hands on that value.
    /// </summary>
    public partial class FatigueAssessmentViewModel
    {
        #region Start

        /// <summary>
        /// The constructor's start: the commands, and with initialize the rest of the start
        /// (socket events, lists and defaults).
        /// </summary>
        private void InitializeCommands(bool initialize)
        {
            IntiCommands();
            if (initialize)
            {
                Initialize();
            }
        }

        private void InitializeCommands()
        {
            IntiCommands();
        }

        #endregion

        #region The selected hot spot under the names the pieces read it by

        /// <summary>The hot spot being edited, as the pieces name it.</summary>
        private FatigueHotSpotDefinition _fatigueAssessment { get { return SelectedHotSpot; } }
        private FatigueHotSpotDefinition FatigueInputData { get { return SelectedHotSpot; } }
        private FatigueHotSpotDefinition FatigueDataModel { get { return SelectedHotSpot; } }
        private FatigueHotSpotDefinition ManagedFTGSRP { get { return SelectedHotSpot; } }
        private FatigueHotSpotDefinition SelectedMap { get { return SelectedHotSpot; } }
        private FatigueHotSpotDefinition SelectedFatigueAssessmentDefinition { get { return SelectedHotSpot; } }
        private new FatigueHotSpotDefinition Model { get { return SelectedHotSpot; } }

        public FatigueHotSpotDefinition MaterialViewModel { get; set; }

        /// <summary>The hot spot chosen in the tree.</summary>
        public FatigueHotSpotDefinition SelectedSSR
        {
            get { return SelectedHotSpot; }
            set { SelectedHotSpot = value; }
        }

        public FatigueHotSpotDefinition SelectedHotspot
        {
            get { return SelectedHotSpot; }
            set { SelectedHotSpot = value; }
        }

        /// <summary>The detail type of the hot spot being edited.</summary>
        private string SpotLocation
        {
            get { return m_type; }
        }

        #endregion

        #region Lists and selections under the names the pieces read them by

        private List<KeyValuePair<PostWeldTreated, string>> m_lstPostWeldTreated { get { return PostWeldTreatedList; } }
        private List<KeyValuePair<BurrGrinding, string>> m_lstBurrGrind { get { return BurrGrindingList; } }

        private List<KeyValuePair<WeldJointCategory, string>> WJElem { get { return WeldJointCategoryList; } }
        private List<KeyValuePair<FatigueStructureDetails, string>> StrElem { get { return StructureDetailsList; } }
        private List<KeyValuePair<FatigueHotSpotLocation, string>> HSElem { get { return HotSpotComboListList; } }

        private List<KeyValuePair<WeldJointCategory, string>> WeldJointCategoryDict { get { return WeldJointCategoryList; } }
        private List<KeyValuePair<WeldJointCategory, string>> ListWeldJointCategory { get { return WeldJointCategoryList; } }
        private List<KeyValuePair<PostWeldTreated, string>> PostWeldTreatedDict { get { return PostWeldTreatedList; } }
        private List<KeyValuePair<PostWeldTreated, string>> ListWeldTreatment { get { return PostWeldTreatedList; } }
        private List<KeyValuePair<BurrGrinding, string>> BurrGrindingPropDict { get { return BurrGrindingList; } }
        private List<KeyValuePair<BurrGrinding, string>> ListBurrGrinding { get { return BurrGrindingList; } }
        private List<KeyValuePair<FatigueEnvironment, string>> EnvironmentParticipationDict { get { return EnvironmentList; } }
        private List<KeyValuePair<FatigueEnvironment, string>> ListNominalStress { get { return EnvironmentList; } }
        private List<KeyValuePair<FatigueStructureDetails, string>> StructureDetailDict { get { return StructureDetailsList; } }
        private List<KeyValuePair<FatigueStructureDetails, string>> ListStructDetails { get { return StructureDetailsList; } }
        private List<KeyValuePair<FatigueHotSpotLocation, string>> HotSpotLocationDict { get { return HotSpotComboListList; } }
        private List<KeyValuePair<FatigueHotSpotLocation, string>> ListHotSpotLoc { get { return HotSpotComboListList; } }

        /// <summary>The joint types and environments per detail and hot spot (FatigueAssessmentViewModel.JointTypeAndEnvironment fills them).</summary>
        private Dictionary<Tuple<FatigueStructureDetails, FatigueHotSpotLocation>, Tuple<FatigueJointType, FatigueEnvironment, string>> _jointTypesAndEnvironment
        {
            get { return JointAndEnvDetails; }
            set { JointAndEnvDetails = value; }
        }

        // The combo selections (indexes into the lists above) under the names the pieces set them by.
        private int SelectedWeldJointIndex { get { return WldJntIndex; } set { WldJntIndex = value; } }
        private int SelectedWeldJointCategoryIndex { get { return WldJntIndex; } set { WldJntIndex = value; } }
        private int SelectedWeldJointCategory { get { return WldJntIndex; } set { WldJntIndex = value; } }
        private int SelectedWeldJointCategoryLeg1Index { get { return WldJntIndex; } set { WldJntIndex = value; } }
        private int SelectedWeldJointLeg2Index { get { return WldJntIndexLeg2; } set { WldJntIndexLeg2 = value; } }
        private int SelectedWeldJointCategory2 { get { return WldJntIndexLeg2; } set { WldJntIndexLeg2 = value; } }
        private int SelectedWeldJointBktToeIndex { get { return WldJntIndexBktToe; } set { WldJntIndexBktToe = value; } }
        private int SelectedWeldJointCategory3 { get { return WldJntIndexBktToe; } set { WldJntIndexBktToe = value; } }
        private int SelectedStructuralDetailIndex { get { return StrIndex; } set { StrIndex = value; } }
        private int SelectedStructureDetailIndex { get { return StrIndex; } set { StrIndex = value; } }
        private int Detail { get { return StrIndex; } set { StrIndex = value; } }
        private int SelectedHotSpotLocationIndex { get { return HsIndex; } set { HsIndex = value; } }
        private int HotSpotLoc { get { return HsIndex; } set { HsIndex = value; } }
        private int SelectedEnvironmentIndex { get { return EnvDisp; } set { EnvDisp = value; } }
        private int SelectedNominalStress { get { return EnvDisp; } set { EnvDisp = value; } }
        private int SelectedPostWeldTreatedIndex { get { return PstTrt; } set { PstTrt = value; } }
        private int SelectedWeldTreatment { get { return PstTrt; } set { PstTrt = value; } }
        private int SelectedBurrGrindingPropIndex { get { return BurrGrind; } set { BurrGrind = value; } }
        private int SelectedBurrGrinding { get { return BurrGrind; } set { BurrGrind = value; } }

        /// <summary>The surface chosen for the hot spot (written to it while one is selected).</summary>
        public SurfaceType SelectedSurfaceType
        {
            get { return Surface; }
            set
            {
                m_surface = value;
                if (SelectedHotSpot != null && value != SurfaceType.Select)
                {
                    SelectedHotSpot.Surface.Value = value;
                }
                OnPropertyChanged("SelectedSurfaceType");
            }
        }

        public SurfaceType SelectedTensileSurface
        {
            get { return SelectedSurfaceType; }
        }

        public WeldJointCategory? CurrentWeldJointCategory { get; set; }

        public double DistOfToe
        {
            get { return HSToeDist ?? 0d; }
            set { HSToeDist = value; }
        }

        public List<KeyValuePair<StressLocation, string>> BeamLocations
        {
            get { return LstStrsLocation; }
            set { LstStrsLocation = value; }
        }

        private void PrepareSurfaceType(List<SurfaceType> surfaces)
        {
            SurfaceList = surfaces;
        }

        #endregion

        #region Screen state the pieces set

        private bool m_isPstTrtEnable;

        /// <summary>Whether the post-weld treatment can be chosen.</summary>
        public bool IsPstTrtEnable
        {
            get { return m_isPstTrtEnable; }
            set
            {
                m_isPstTrtEnable = value;
                OnPropertyChanged("IsPstTrtEnable");
            }
        }

        /// <summary>Set for the Bulk and Tankers environments, where post-weld choices drive the surface.</summary>
        public bool IsUpdateWeldCategory { get; set; }

        public bool EnableWeldJointCategory { get; set; }

        private bool m_isWeldJointCategoryVisible;

        public bool IsWeldJointCategoryVisible
        {
            get { return m_isWeldJointCategoryVisible; }
            set
            {
                m_isWeldJointCategoryVisible = value;
                OnPropertyChanged("IsWeldJointCategoryVisible");
            }
        }

        public bool IsAttributesEmptied { get; set; }
        public bool IsResultAvailable { get; set; }
        public bool IsReportEnabled { get; set; }

        /// <summary>Number of elements the hot spot's detail takes.</summary>
        public int ElementCount
        {
            get { return NoOfElements; }
        }

        #endregion

        #region Results of the selected hot spot

        private void ResetHotSpotProperty(string property)
        {
            ResetValue(property);
        }

        /// <summary>Clears the result fields of the screen.</summary>
        private void ResetResultDisplay()
        {
            TotalFatigueDamage = null;
            FatigueLife = null;
            DesignFatigueLife = null;
            CombinedDamageHomogenous = null;
            CombinedDamageAlternate = null;
            CombinedDamageNormalBallast = null;
            CombinedDamageHeavyBallast = null;
        }

        #endregion

        #region Start of the screen

        private bool m_IsInitialising;
        private bool m_loadModel;

        public string TitleSelectionSlideView { get; set; }
        public string TitleElementSelectionSlideView { get; set; }
        public bool IsNextEnabled { get; set; }
        public bool IsPreviousEnabled { get; set; }
        public bool IsSaveEnabled { get; set; }
        public int CurrentFlippingIndex { get; set; }
        public bool IsInputTypeWP { get; set; }
        public bool IsInpuTypeAsWeld { get; set; }

        // Selections of the detail's joint configuration (-1: none chosen).
        public int FesEquipmentjJointConfigType { get; set; } = -1;
        public int BothSideConnectedPlates { get; set; } = -1;
        public int MoldSurfaceClosed { get; set; } = -1;
        public int CleatBendingStress { get; set; } = -1;
        public int AreaOfStressConc { get; set; } = -1;
        public int WeldType { get; set; } = -1;
        public int Geometric { get; set; } = -1;
        public int Type { get; set; } = -1;

        /// <summary>The element selection grid starts unmarked.</summary>
        private void ElementSelectionDataGridFillcolour()
        {
            GrpElemSelBorder = 0;
            GrpElemSelText = null;
        }

        /// <summary>The lists of the results part of the screen.</summary>
        private void IntializeControlData()
        {
            PopulateLoadingCondition();
        }

        /// <summary>No hot spot folder is open at the start.</summary>
        private void ResetToInitialState()
        {
            m_IsInitialising = true;
            IsHotSpotFolder = false;
            m_IsInitialising = false;
        }

        /// <summary>The structural details, their hot spots, joint types and environments.</summary>
        private void InitializeStructureTypes()
        {
            PopulateJointTypeandEnvironment();
            PrepareHotSpotCombo();
            StructureDetailsList = HotSpotDetails.Keys.Select(k => new KeyValuePair<FatigueStructureDetails, string>(k, k.ToString())).ToList();
        }

        private void InitializeSurfaceConditions()
        {
            PrepareSurfaceType();
            PrepareBurrGrinding();
            PreparePostWeldTreated();
        }

        private void InitializeWeldTypes()
        {
            PrepareWeldJointCategory();
            PrepareJointType();
        }

        private void InitializeGeometricTypes()
        {
            PopulateBeamLocation();
        }

        private void InitializeStressConcentrationAreas()
        {
            PrepareEnvironmentList();
        }

        private void InitializeConnectedPlates()
        {
            BothSideConnectedPlates = -1;
        }

        private void InitializeMoldSurfaces()
        {
            MoldSurfaceClosed = -1;
        }

        private void InitializeCleatBendingStress()
        {
            CleatBendingStress = -1;
        }

        #endregion

        #region Strength inputs of the detail

        /// <summary>The strength inputs of the detail; none while no detail is loaded.</summary>
        private FatigueStrengthInputs ViewStrengthModel;

        /// <summary>The attribute whose InputType change the handlers pass over.</summary>
        private DataAttribute<double> cEntity;

        private string _cReH;
        private string _metreBeamDepth;
        private bool bWeldingProcessInfluence;
        private int SelectedSurface { get { return BurrGrind; } }
        private List<KeyValuePair<BurrGrinding, string>> _surfaceConditionsDataList { get { return BurrGrindingList; } }

        /// <summary>The yield strength the material gives, kept to tell an edited value from it.</summary>
        private void AutomaticCalculationRetH()
        {
            _cReH = ViewStrengthModel?.CReH.Value?.ToString();
        }

        private void AutomaticCalculationMetre()
        {
            _metreBeamDepth = ViewStrengthModel?.MetreBeamDepth.MetreValue?.ToString();
        }

        private void AutomaticCalculationFeet()
        {
            _metreBeamDepth = ViewStrengthModel?.MetreBeamDepth.MetreValue?.ToString();
        }

        private void AutomaticCalculatedCPlateThicknessOnCrackWeld()
        {
            CalcPalteThickOnCrack = ViewStrengthModel?.CPlateThicknessOnCrackWeld.Value;
            CalcPalteThicknessBrakcetToe = ViewStrengthModel?.CPlateThicknessBracketToe.Value;
        }

        #endregion

        #region Web and detail images

        private List<FatigueImageElement> FatigueWebImage { get; } = new List<FatigueImageElement>();
        private List<FatigueImageElement> FatigueElementCollection { get; } = new List<FatigueImageElement>();

        public string FatigueWebImageLink { get; set; }

        /// <summary>The main element of the detail being defined; none until one is picked.</summary>
        private FatigueMainElement SelectedMainElement;

        /// <summary>Whether the toe inputs of a cruciform or T-joint apply.</summary>
        private void InitializeForTypeBandType(bool isCruciformOrTJoint)
        {
            IsCrucOrTJoint = isCruciformOrTJoint;
        }

        #endregion

        #region Loading a hot spot

        /// <summary>The stored results of the hot spot on the screen.</summary>
        private void CalculateCriticalFatigue()
        {
            ResetResultDisplay();
            FillResultSummary();
        }

        /// <summary>The plate angle of the hot spot (over 135 degrees it is flagged).</summary>
        private void CalculateStressRangeAngel()
        {
            PlateAngleAlpha = SelectedHotSpot.PlateAngle.Value;
        }

        /// <summary>Whether the hot spot lies on a plate and whether its edge is left untreated.</summary>
        private void CheckEdgeDefectOrPlate()
        {
            IsPlate = SelectedHotSpot.PlateID.Nvalue.HasValue;
            IsNoEdge = SelectedHotSpot.IsEdgeTreament.Nvalue.HasValue ? !SelectedHotSpot.IsEdgeTreament.Value : (bool?)null;
        }

        /// <summary>The drawing inputs of the detail; none while no detail is drawn.</summary>
        private FatigueDrawingModel ModelObject;

        /// <summary>Takes the edited hot spot's attributes over into the other selected hot spots.</summary>
        private void UpdateSelectedHotSpotAttribute(string propertyName)
        {
            foreach (FatigueHotSpotDefinition hotSpot in ModelObject.SelectedHotSpot.Where(h => h != SelectedHotSpot))
            {
                hotSpot.LoadFromNode(SelectedHotSpot);
            }
        }

        #endregion

        #region Folder results

        private FatigueFolderViewModel FolderViewModel;
        private Dictionary<int, FatigueLifeInput> CalculateFatigueInput { get; } = new Dictionary<int, FatigueLifeInput>();

        /// <summary>The tenth-lowest life of the view's results, if known.</summary>
        private int? top10life_vw { get; set; }

        /// <summary>The chosen surface goes to the hot spot.</summary>
        private void UpdateSelfEvalMap()
        {
            if (SelectedHotSpot != null)
            {
                SelectedHotSpot.Surface.Value = Surface;
            }
        }

        public int SelectedTab { get; set; }
        public int tcSelectedTab { get; set; }
        public int CollTreeFoldrCurrentIndex { get; set; }
        public int CollTreeHotsptCurrentIndex { get; set; }
        public int AddHotspotCurIndx { get; set; }
        public int CollTreeFoldrCurrentIndex1 { get; set; }
        public int CollTreeFoldrToolTip { get; set; }
        public int ResTreeFoldrCurrentIndex { get; set; }
        public bool IsToLoadImage { get; set; }
        public bool IsToLoadImageRes { get; set; }

        /// <summary>The results part shows the group of the hot spot selected in the tree.</summary>
        private void SetSelectedGroupItem()
        {
            SelectedResGroup = SelectedHotSpot?.Name;
        }

        #endregion

        #region Picking replies of Patran

        /// <summary>The element detected by picking; none outside the free-edge picking.</summary>
        private FatigueDetectedElement DetectedElement;

        /// <summary>The first plate thickness of the hot spot.</summary>
        private double? Thickness1
        {
            get { return SelectedHotSpot?.Thickness1.Nvalue; }
        }

        private void SetDefaultThickness()
        {
            PopulateDefaultThickness();
        }

        /// <summary>Closes the element list Patran shares while picking.</summary>
        private void ClearPatranGroup()
        {
            SendCommandForSHMClose();
        }

        /// <summary>Ends the picking in Patran.</summary>
        private void DisconnectSocket()
        {
            m_socketService.Send("csrs_select.picking|FALSE|");
        }

        /// <summary>The picking is over: the screen shows the elements again.</summary>
        private void ShowGBWindow()
        {
            IsPickElemets = false;
        }

        /// <summary>The detected element's web thickness goes to the hot spot.</summary>
        private void QueryFatigueAssessmentElement(FatigueDetectedElement element)
        {
            if (SelectedHotSpot != null && element.SelectedBeamL.MinimumWT.HasValue)
            {
                SelectedHotSpot.Thickness1.Nvalue = element.SelectedBeamL.MinimumWT;
            }
        }

        private void LoadStageContent()
        {
            PopulateThicknessLabel();
        }

        // Patran's picking replies go to the handlers of the detail they are for.
        private void AddSegment(string message) { AssignFlangeElements(message); }
        private void AddSegmentData(string message) { AssignWebElements(message); }
        private void CreateFreeEdge(string message) { AssignBracketToeElements(message); }
        private void HandleNodeInDB(string message) { AssignNodeInput(message); }
        private void HandleBeamAndPlateInDB(string message) { AssignElementInput(message); }

        /// <summary>A Patran error as the log shows it: its code and Patran's message.</summary>
        private static string FormatPatranError(string code, string message)
        {
            return code + ": " + message;
        }

        #endregion

        #region Element picking of the details

        /// <summary>Number of elements in the list being picked.</summary>
        public int CurrentListElementsCount { get; set; }

        /// <summary>Number of elements the hot spot has.</summary>
        private int SelectedElementCount
        {
            get { return SelectedHotSpot == null ? 0 : SelectedHotSpot.ElementList.Count; }
        }

        /// <summary>The element rows the screen shows.</summary>
        private void UpdateRowCount(int count)
        {
            NoOfElements = count;
        }

        /// <summary>The picked elements as the screen lists them (comma-separated IDs).</summary>
        private void RefreshCSVElementIds()
        {
            GrpElemSelText = SelectedHotSpot == null ? null : string.Join(",", SelectedHotSpot.ElementList.Select(e => e.ElementID.Value));
        }

        private void RefreshGridData()
        {
            RefreshCSVElementIds();
            UpdateRowCount(SelectedElementCount);
        }

        /// <summary>The picked elements become the hot spot's elements.</summary>
        private void TakeSelectedElementDetails()
        {
            SelectedHotSpot.UpdateModelData(SelectedHotSpot.FlangeElementDetails);
            RefreshGridData();
        }

        /// <summary>The code of the hot spot's detail in Patran's picking commands.</summary>
        private string GetHotSpotTypeCode(FatigueHotSpotDefinition hotSpot)
        {
            switch (hotSpot.HotType.Value)
            {
                case "CruciformFlange":
                    return "Wb_Stf_CrfJnt_Flng";
                case "CruciformWeb":
                    return "Wb_Stf_CrfJnt_Web";
                case "TypeA":
                    return "Wb_Bkt_Toe";
                default:
                    return hotSpot.HotType.Value;
            }
        }

        /// <summary>The hot spot's stored results on the screen.</summary>
        private void DisplayFatigueResult(FatigueHotSpotDefinition hotSpot)
        {
            CalculateCriticalFatigue();
        }

        /// <summary>The mesh origin of a flange detail: the first picked element's mesh size.</summary>
        private void FlangeDefinition()
        {
            if (SelectedHotSpot.FlangeMeshSize.Count > 0)
            {
                SelectedHotSpot.FlangeDataModelEntity.OriginXCoordinate = SelectedHotSpot.FlangeMeshSize[0].X;
            }
        }

        /// <summary>The mesh origin of a detail: the largest mesh size of its elements.</summary>
        private void PipeDefinition()
        {
            if (SelectedHotSpot.FlangeMeshSize.Count > 0)
            {
                SelectedHotSpot.FlangeDataModelEntity.OriginXCoordinate = SelectedHotSpot.FlangeMeshSize.Max(m => Math.Max(m.X, m.Y));
            }
        }

        /// <summary>Number of elements picked in the stress interpolation grid.</summary>
        public int IsSIGElementSelected { get; set; }

        /// <summary>The four picked grid elements are the hot spot's stress read-out elements.</summary>
        private void SetResult(FatigueHotSpotDefinition hotSpot, ObservableCollection<FatigueElement> elements)
        {
            hotSpot.UpdateModelData(elements);
        }

        private void UpdateSelectedCoordinates(FatigueHotSpotDefinition hotSpot)
        {
            hotSpot.UpdateModelData(hotSpot.lstElementAndNodesInELG1AndELG2);
        }

        /// <summary>The elements of the two element groups are those of the grid.</summary>
        private void UpdateELGDatas()
        {
            foreach (FatigueElement element in SelectedHotSpot.lstSelectedElementsForIGU.Where(e => !SelectedHotSpot.lstElementAndNodesInELG1AndELG2.Contains(e)))
            {
                SelectedHotSpot.lstElementAndNodesInELG1AndELG2.Add(element);
            }
        }

        /// <summary>The stress concentration factor of the first element group, from the read-out stress range.</summary>
        private void CalculateELG1KCAndFTGELG2KCDatas()
        {
            double? stressRange = SelectedHotSpot.FatigueStressRange.Nvalue;
            double? localRange = SelectedHotSpot.LocalStressRange.Nvalue;
            SelectedHotSpot.ManagedELG1KC.FTGELG1KC = stressRange.HasValue && localRange.HasValue && localRange.Value != 0 ? stressRange / localRange : null;
        }

        /// <summary>Shows the stress read-out point in Patran.</summary>
        private void PlotSRPCoordinates()
        {
            m_socketService.Send(string.Format("csrs_fatassess.plot_srp|{0}|{1}|{2}|", SelectedHotSpot.StressReadoutPointX.Value, SelectedHotSpot.StressReadoutPointY.Value, SelectedHotSpot.StressReadoutPointZ.Value));
        }

        /// <summary>The SRP check decides whether the calculation may go on.</summary>
        private void UpdateProceedStatus()
        {
            IsCalc = SRPGUIErrorMessages();
        }

        /// <summary>Clears the picked elements and what was read out for them.</summary>
        private void ResetElementResults()
        {
            SelectedHotSpot.ElementList = new ObservableCollection<FatigueElement>();
            SelectedHotSpot.MeshSizeList.Clear();
            RefreshGridData();
        }

        /// <summary>The largest mesh height of the bracket toe elements.</summary>
        private void CalculateMeshSize()
        {
            if (SelectedHotSpot.B1IElements.Count > 0)
            {
                SelectedHotSpot.HotSpotDefinition.MaxHeight = SelectedHotSpot.B1IElements.Max(m => Math.Max(m.X, m.Y));
            }
        }

        private void ResetMeshSize()
        {
            SelectedHotSpot.HotSpotDefinition.MaxHeight = null;
        }

        /// <summary>The picked elements in Patran.</summary>
        private void LoadHotSpotPoints(FatigueHotSpotDefinition hotSpot)
        {
            m_socketService.Send("csrs_fatassess.hilight_elements|" + string.Join("|", hotSpot.ElementList.Select(e => e.ElementID.Value)) + "|");
        }

        /// <summary>The lowest element ID of the bracket toe elements.</summary>
        private void BTImin()
        {
            if (SelectedHotSpot.BTIelements.Count > 0)
            {
                SelectedHotSpot.LowestFatElemID.Value = SelectedHotSpot.BTIelements.Min(e => e.ElementID.Value);
            }
        }

        public string FlangeImageStr { get; set; }
        public string BracketToeImage { get; set; }

        private void RefreshFlangeImage()
        {
            BindFlangeImages(NoOfElements);
        }

        /// <summary>The project that is open.</summary>
        private ProjectModel CurrentProject()
        {
            return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel;
        }

        #endregion

        #region Input data of the details

        // Plate thicknesses of the detail's plate, as the data access gave them.
        public double? CruciformFlangePlateThickness { get; set; }
        public double? TypeAPlateThickness { get; set; }
        public double? CruciformWebPlateThickness { get; set; }

        public bool IsEnabled { get; set; }

        /// <summary>Marks the hot spot's inputs as edited.</summary>
        private void UpdateInputData(FatigueHotSpotDefinition hotSpot)
        {
            hotSpot.IsDirty = true;
        }

        /// <summary>The results of the hot spot no longer hold for its new input.</summary>
        private void CreateFatigueOutputData()
        {
            ClearResult();
        }

        /// <summary>The plate thickness of a type B detail: that of its plate.</summary>
        private void GetPlateDimensionForTypeB()
        {
            using (var dataAccess = new TORNENO.RuleEngineWrapper.DAC.DataAccess())
            {
                var thickness = new List<float>();
                if (SelectedHotSpot.PlateID.Nvalue.HasValue)
                {
                    dataAccess.GetPlateThickness(new List<int> { SelectedHotSpot.PlateID.Value }, thickness);
                }
                if (thickness.Count > 0)
                {
                    SelectedHotSpot.Thickness1.Value = thickness[0];
                }
            }
        }

        // The detail type lists under the names the joint type preparation sets them by.
        private List<KeyValuePair<FatigueJointType, string>> FatigueDetailTypeList { get { return JointTypeList; } set { JointTypeList = value; } }
        private List<KeyValuePair<FatigueJointType, string>> WeldTypeList { get { return JointTypeList1; } set { JointTypeList1 = value; } }
        public bool IsEnableBentFatigueDetailTypeList { get; set; } = true;
        public bool IsEnableNonWeldedFatigueDetailTypeList { get; set; } = true;

        /// <summary>The slice plotted in Patran; none while nothing is plotted.</summary>
        private FatiguePlotSlice CurrentPlotSliceModel;

        private Dictionary<FatigueStructureDetails, List<KeyValuePair<FatigueHotSpotLocation, string>>> HotSpotCombo
        {
            get { return HotSpotDetails; }
            set { HotSpotDetails = value; }
        }

        #endregion

        #region Detail screens' state

        // Flags and values the detail screens show, set by the defaults of each detail type.
        public bool AllowEditing { get; set; }
        public bool AddElementEnabled { get; set; }
        public bool RemoveElementEnabled { get; set; }
        public bool DefaultLoad { get; set; }
        public bool AllowElementEditing { get; set; }
        public bool PanelsVisibility { get; set; }
        public bool EnableCrucifromFlangeDefaults { get; set; }
        public bool TCorrectionEdit { get; set; }
        public bool StructuralDetailEnabled { get; set; }
        public bool EnableCrucifromFlangeDefaultsCheck { get; set; }
        public bool CruciformFlangeStructDetailsEnabled { get; set; }
        public bool SnCurveClassEnabled { get; set; }
        public bool HotSpotLocationEnabled { get; set; }
        public bool ElementTypeImageVisibility { get; set; }
        public bool ThicknessColumnsVisibility { get; set; }
        public bool StressTensorVisibility { get; set; }
        public bool ElementInputVisibility { get; set; }
        public bool WeldCategoryEnabled { get; set; }
        public bool InfoVisibility { get; set; }
        public bool EvalUsingStressTensorCheckBoxChecked { get; set; }
        public bool FatigueAssessmentDetailsEnabled { get; set; }
        public bool WeldProfileControlEnabled { get; set; }
        public bool LoadWeldJointConsequenceCategoryEnabled { get; set; }
        public bool IsInitialized { get; set; }
        public bool IsHeaderVisible { get; set; }
        public bool WebSpacingFrameEnabled { get; set; }
        public bool FlangeFrameEnabled { get; set; }
        public bool BracketFrameEnabled { get; set; }
        public bool CollarFrameEnabled { get; set; }
        public bool WebStiffenerFrameEnabled { get; set; }
        public bool WeldDetailsVisible { get; set; }
        public bool AxisDefinitionVisible { get; set; }
        public bool HotSpotDetailsVisible { get; set; }
        public bool StressDetailsVisible { get; set; }
        public bool ResultDetailsVisible { get; set; }
        public bool IsInfoVisible { get; set; }
        public bool IsCruciformInfoControl { get; set; }
        public bool IsCruciformChecked { get; set; }
        public bool IsPreapredMemberWeldvisible { get; set; }
        public bool IsSequenceHeatInputVisible { get; set; }
        public bool IsPWHTVisible { get; set; }
        public bool IsPreheatMemberNumberVisible { get; set; }
        public bool IsMembertemperatureVisible { get; set; }
        public bool IsProcessTemperatureVisible { get; set; }
        public bool IsWeldPreheatTemperatureVisible { get; set; }
        public bool IsPreheatToleranceTemprVisible { get; set; }
        public bool IserrorPreheatMemberNumtext { get; set; }
        public bool IserrorMembertemperaturetext { get; set; }
        public bool IserrorPreheatTemperaturetext { get; set; }
        public bool IserrorWeldPreheatTemperaturetext { get; set; }
        public bool IserrorPreheatTolerancetext { get; set; }
        public bool IsPreheatErrormessageVisible { get; set; }
        public bool IsLimitsExceedVisible { get; set; }
        public bool IsLimitsPWHTVisible { get; set; }
        public bool IsLimitsHeatInputVisible { get; set; }
        public bool IsVisibleMemberPreMachined { get; set; }
        public bool IsBreakAngle { get; set; }
        public bool IsPlotModel { get; set; }
        public bool IsAutoPopulationData { get; set; }
        public bool? IsFAXtypeSelected { get; set; }
        public bool IsStressNominalSelected { get; set; }
        public bool IsApplyEnabled { get; set; }
        public bool StressResultSummaryApplicable { get; set; }
        public bool IsMultiBeamClicked { get; set; }
        public bool IsWebStresClicked { get; set; }
        public bool IsMultiBeamToggleButtonVisible { get; set; }
        public bool IsWebStreTypeAvailable { get; set; }
        public bool IsDeleteButtonEnabled { get; set; }
        public bool IsDeleteGridButtonEnabled { get; set; }
        public bool IsMultiBeamPopUpsButtonEnabled { get; set; }
        public bool IsAddGridButtonEnabled { get; set; }
        public bool IsValidationSuccess { get; set; }
        public bool IsCurEnvRequired { get; set; }
        public bool ShowCurEnv { get; set; }
        public bool IsContainerBulkCarrierRecSelected { get; set; }
        public bool IsContainerBulkRecSelected { get; set; }
        public bool IsInnerRingSelected { get; set; }
        public bool isInitLoad { get; set; }
        public bool IsValidBeam { get; set; }
        public bool IsApply { get; set; }
        public bool IscComboEnable { get; set; }
        public bool IsSelPick { get; set; }
        public bool BlankElements { get; set; }
        public bool IsHotSpotComboBoxEditable { get; set; }
        public bool IsEnvironmentSelected { get; set; }
        public bool IsBusy { get; set; }
        public bool IsCalculateEnabled { get; set; }
        public bool IsHotSpotEditable { get; set; }
        public bool IsHotSpotDeleteEnabled { get; set; }
        public bool IsResultVisible { get; set; }
        public bool AreControlsVisible { get; set; }
        public bool IsFatiqueCalculationEnabled { get; set; }
        public bool IsFatigueAssessmentEnabled { get; set; }
        public bool ViolinPlotEnable { get; set; }
        public bool ViolinSplinePlotEnable { get; set; }
        public bool ToeDistEnable { get; set; }
        public bool IsModelledT2Enabled { get; set; }
        public bool IsMeasuredDatumVisible { get; set; }
        public bool IsFTGReportGenerationAllowed { get; set; }
        public bool IsResultStale { get; set; }
        public bool IsRerunRequired { get; set; }
        public int WeldTypeIndex { get; set; }
        public int WeldCategoryIndex { get; set; }
        public int SnCurveClassSelectedValue { get; set; }
        public int NumberOfElements { get; set; }
        public int LoadWeldJointConsequenceCategory { get; set; }
        public int SecondWeldJointCategory { get; set; }
        public int Noelementschanged { get; set; }
        public int NoOfStiffenerElements { get; set; }
        public int NavCurrentFatigueElement { get; set; }
        public int SelectedStressSequenceNumber { get; set; }
        public int JointTypeIndex { get; set; }
        public int SelectedNodeCount { get; set; }
        public int DataGridSelectedIndex { get; set; }
        public int SelectedStructureIndex { get; set; }
        public int SelectedDetailIndex { get; set; }
        public int SelectedLocationIndex { get; set; }
        public int SelectedLoadingIndex { get; set; }
        public int SelectedMaterialIndex { get; set; }
        public int SelectedWeldIndex { get; set; }
        public int SelectedScfIndex { get; set; }
        public int SelectedOutputRow { get; set; }
        public int SelectedOutputColumn { get; set; }
        public int SelectedParamRow { get; set; }
        public int SelectedParamCol { get; set; }
        public int SelectedConditionRow { get; set; }
        public int SelectedConditionCol { get; set; }
        public int SelectedMemberRow { get; set; }
        public int SelectedFolderIndex { get; set; }
        public string StructuralDetailSelectedValue { get; set; }
        public string ElementTypeDescmLinkText { get; set; }
        public string SelectedInfoPanel { get; set; }
        public string ElementInfoImagePath { get; set; }
        public string SelectedElementDescription { get; set; }
        public string SelectedAXorBMimagePath { get; set; }
        public string m_currentProp { get; set; }
        public string StructureImage { get; set; }
        public string SelectedLoadingMethod { get; set; }
        public bool IsPopupOpen { get; set; }

        public double GTMemberOuterD { get; set; }
        public string GTMemberOuterDUnit { get; set; }
        public string StrictDimValue { get; set; }
        public int AddElementCount { get; set; }
        public double? TCorrectionExpm { get; set; }
        public double WebStiffenerLength { get; set; }
        public double? WeldAngleValue { get; set; }
        public bool IsResetAllClicked { get; set; }
        public bool IsClearAllClicked { get; set; }
        public int MultiBeamElemEditStartIndex { get; set; }
        public int TempCurEnv { get; set; }
        public int mapEC { get; set; }
        public string DefaultBrittleCrackSize { get; set; }
        public string DefaultKmNotchedBar { get; set; }
        public string nodeToolTip { get; set; }
        public object SelectedElement { get; set; }
        public object SelectedResult { get; set; }
        public double? ResultFirstValue { get; set; }
        public double? ResultSecondValue { get; set; }
        public double? ResultThirdValue { get; set; }
        public double? ResultFourthValue { get; set; }
        public double? ResultFifthValue { get; set; }
        public double? ResultSixthValue { get; set; }
        public double? ResultSeventhValue { get; set; }
        public double? ResultEighthValue { get; set; }
        public double? ResultNinthValue { get; set; }
        public bool IsHomoGeneousLoadingEnabled { get; set; }
        public bool IsScantlingVisible { get; set; }
        public double? AJay_Temp { get; set; }
        public double? AJay_Temp_UnSelected { get; set; }
        public double? ModelT6 { get; set; }
        public object SelectedFEAttribute { get; set; }
        public NavigationContext NavigationContext { get; set; }
        public bool IsFeLoadFlagSet { get; set; }
        public bool IsNearSuperStructureChecked { get; set; }
        public bool IsFatigueBeamValid { get; set; }
        public string GroupName { get; set; }
        public string SelectedFolderName { get; set; }

        // Values the stress read-out and defaults remember, to tell edited values from them.
        private string thicknessSelectiontype;
        private string thicknessSelectiontype1;
        private string txt_mat1ts1;
        private string txt_mat1ts2;
        private string BeamDepthDefaultValue { get; set; }
        private string ReHDefaultValue { get; set; }
        private int OrigBeamID { get; set; }
        private int? OrigNodeID { get; set; }
        private int? OrigElementID { get; set; }
        private int? OrigCornerPointID { get; set; }

        // Picks of the joint's elements (to, from) as Patran lists them.
        public string ToIdPickValue { get; set; }
        public string ToTypePickValue { get; set; }
        public string FromTypePickValue { get; set; }
        public string FromIdPickValue { get; set; }

        // Results of the calculation.
        public double? RemainingLife { get; set; }
        public double? RequiredLife { get; set; }
        public double? InservicePenaltyFactor { get; set; }
        public double? InservicePenaltyFactorUnSelected { get; set; }
        public double? AdjustedDifferentialDisp { get; set; }
        public double? NominalStress { get; set; }

        public List<KeyValuePair<WeldJointCategory, string>> WeldJntCatgryForOthers { get; set; }

        #endregion

        #region Commands the screen binds

        public ICommand FolderChangedCommand { get; set; }
        public ICommand DetailChangedCommand { get; set; }
        public ICommand LocationChangedCommand { get; set; }
        public ICommand OkFolderAddedCommand { get; set; }
        public ICommand JoinTypeSelectedCommand { get; set; }
        public ICommand SelectedHotSpotLocationCommand { get; set; }
        public ICommand HotSpotAddedCommand { get; set; }
        public ICommand HotSpotCancelCommand { get; set; }
        public ICommand RenameHotspotCommand { get; set; }
        public ICommand NodeEditStartCommand { get; set; }
        public ICommand DisplayContextMenuCommand { get; set; }
        public ICommand DisplaymultiBeamContextMenuCommand { get; set; }
        public ICommand FltDtlElemPickEditStartCommand { get; set; }
        public ICommand PaintingFltDtlElemPickEditStartCommand { get; set; }
        public ICommand ResFldrChngCmd { get; set; }
        public ICommand PlateAngleEditCompletedCmd { get; set; }
        public ICommand PlateAngleEditStartCmd { get; set; }
        public ICommand PlateEditStartCmd { get; set; }
        public ICommand WebPlateEditStartCmd { get; set; }
        public ICommand WPlateEditEndCommand { get; set; }
        public ICommand NodeEditEndCommand { get; set; }
        public ICommand ElemPickEndCmd { get; set; }
        public ICommand ElemPickEndCommand { get; set; }
        public ICommand GetFatigueHotspotRuleCommand { get; set; }
        public ICommand WeldCategoryChangedCmd { get; set; }
        public ICommand WebWeldCategoryChangedCmd { get; set; }
        public ICommand WelderTypeChangedCmd { get; set; }
        public ICommand MultiBeamEditStartCmd { get; set; }
        public ICommand MultibeamEditEndedCmd { get; set; }
        public ICommand AutoCalThickEndCmd { get; set; }
        public ICommand ShowArrowChangedCommand { get; set; }
        public ICommand ShowCruciChangedCommand { get; set; }
        public ICommand ShowResultChangedCommand { get; set; }
        public ICommand PasteCommand { get; set; }

        #endregion

        #region Tree of folders and hot spots

        /// <summary>The group tree of the activated FE model.</summary>
        private ModelGroupData GroupTree
        {
            get { return FEModelRepository.Instance.GroupTree; }
        }

        /// <summary>The top level of the group tree (it holds the "Fatigue Assessment" folder).</summary>
        private GroupNodeModel FatigueAssessmentRootFolder
        {
            get { return GroupTree.RootNode; }
        }

        private ObservableCollection<GroupNodeModel> FatigueAssessmentsDefinitionP
        {
            get { return GroupTree.Nodes; }
        }

        /// <summary>The folder chosen in the screen's folder list.</summary>
        private FatigueAssessmentFolderDefinition selectedFolder
        {
            get { return SelectedFolder; }
            set { SelectedFolder = value; }
        }

        private FatigueHotSpotDefinition selectedHotSpot
        {
            get { return SelectedHotSpot; }
            set { SelectedHotSpot = value; }
        }

        private FatigueHotSpotDefinition SelectedFatigueHotSpot
        {
            get { return SelectedHotSpot; }
            set { SelectedHotSpot = value; }
        }

        private FatigueHotSpotDefinition CurrentHotspot
        {
            get { return SelectedHotSpot; }
        }

        private FatigueAssessmentFolderDefinition CurrentFolder
        {
            get { return SelectedFolder; }
        }

        /// <summary>The hot spots and folders the screen lists.</summary>
        private ObservableCollection<FatigueHotSpotDefinition> fatigueHotSpots { get { return HotSpotCollection; } }
        private ObservableCollection<FatigueHotSpotDefinition> FatigueHotspotLocations { get { return HotSpotCollection; } }
        private ObservableCollection<FatigueAssessmentFolderDefinition> FEGroupTreeNodes { get { return FolderCollection; } }
        private ObservableCollection<FatigueAssessmentFolderDefinition> FatigueFolders { get { return FolderCollection; } }

        /// <summary>The name typed for a new hot spot and for a new folder.</summary>
        public string NewName
        {
            get { return HotSpotName; }
            set { HotSpotName = value; }
        }

        private string hotspotNameText
        {
            get { return HotSpotName; }
            set { HotSpotName = value; }
        }

        private string Name
        {
            get { return FolderName; }
        }

        private string foldernameText
        {
            get { return FolderName; }
            set { FolderName = value; }
        }

        private bool IsExisting
        {
            get { return m_isExisting; }
        }

        private bool IsHotSpotPopupOpen
        {
            get { return IsAddNewHotSpotOpen; }
            set { IsAddNewHotSpotOpen = value; }
        }

        /// <summary>A name is valid when it is not taken by a folder or hot spot of the tree.</summary>
        private bool ValidHotSpotName(string name)
        {
            return m_IsHotSpotRenaming || m_IsFolderRenaming || CheckUniqueName(name);
        }

        /// <summary>Opens the dialog that takes a new name (of a hot spot or a folder, as m_isAddGroup says).</summary>
        private void PopupOpenTemplate()
        {
            TriggerAddNew();
        }

        private void OpenAddFolderPopup()
        {
            m_isAddGroup = false;
            PopupOpenTemplate();
        }

        private void OpenHotSpotPopup()
        {
            m_isAddGroup = true;
            PopupOpenTemplate();
        }

        /// <summary>The hot spots of the selected folder (or of the root) in the screen's list.</summary>
        private void PopulateFatigueAssmentTree()
        {
            InitModel();
            if (SelectedFolder != null)
            {
                PopulateHotSpots();
            }
        }

        /// <summary>The selected hot spot's inputs on the screen.</summary>
        private void PopulateSSRData()
        {
            LoadHotSpotDetails();
        }

        private void LoadHotSpotDetails()
        {
            SelectedHotSpot = SelectedHotSpot;
        }

        /// <summary>A hot spot whose inputs are not on record yet is taken into the tree first.</summary>
        private void SaveExistingHotSpot()
        {
            m_isExisting = true;
            SelectedHotSpot.IsDirty = true;
        }

        private void LoadFatigueCalculationView()
        {
            IsFatiqueCalculationEnabled = true;
            PopulateFatigueHotSpots();
        }

        private void LoadFatigueAssessmentView()
        {
            IsFatigueAssessmentEnabled = true;
            PopulateHotSpots();
        }

        /// <summary>Patran's group name of a node: its ID and name.</summary>
        private static string GetEncodedName(int id, string name)
        {
            return id + "-" + name;
        }

        private void CopyPatranSHMValues()
        {
            SelectedHotSpot.InputGroup.Angle = SelectedHotSpot.PlateAngle.Nvalue;
            SelectedHotSpot.SeeqFEGroup.Angle = SelectedHotSpot.PlateAngle.Nvalue;
        }

        private void UpdateCsrStatus()
        {
            SelectedHotSpot.GroupStatus = GroupTreeNodeStatus.InProgress;
        }

        private string selectedCalculationItem { get; set; }
        private string selectedSEEQFEItem { get; set; }

        #endregion

        #region Results browsing

        public ObservableCollection<FatigueHotSpotDefinition> FatigueHotSpots { get; } = new ObservableCollection<FatigueHotSpotDefinition>();
        public ObservableCollection<string> HotSpotNames { get; } = new ObservableCollection<string>();

        private string FASelectedFolder { get { return SelectedResFolder; } }
        private string AssessmentType { get { return SelectedResFolder; } }
        private string ResFolder { get; set; }
        private string SelectedHotSpotName { get { return SelectedResGroup; } }
        private ResultType FASelectedResultType { get { return SelectedResType; } }

        private LoadingCondition? SelectedLoadingCondition
        {
            get { return LoadingCndtn; }
        }

        private List<LoadingCondition> LoadingConditionSource
        {
            get { return LstLoadingCndtn; }
            set { LstLoadingCndtn = value; }
        }

        #endregion

        #region Hot spot inputs under the shapes the handlers read

        /// <summary>The selected hot spot's inputs with nullable values; none while no hot spot is selected.</summary>
        private FatigueHotSpotInputs FatigueAssessment
        {
            get { return SelectedHotSpot == null ? null : new FatigueHotSpotInputs(SelectedHotSpot); }
        }

        private FatigueHotSpotInputs TargetHotSpotGroup
        {
            get { return FatigueAssessment; }
        }

        /// <summary>The joint assessment of the selected beams; none while no joint is picked.</summary>
        private FatigueJointAssessment FatigueAssmntVM;

        private ObservableCollection<CsrsValidationError> ValidationErrors
        {
            get { return UIValidationErrorMessages; }
        }

        private ISocketServices socketService
        {
            get { return m_socketService; }
        }

        // Lists of the joint types, environments and location combinations under the handlers' names.
        private List<KeyValuePair<FatigueJointType, string>> m_dctFatigueHotSpotJointType { get { return JointTypeList; } }
        private List<KeyValuePair<FatigueJointType, string>> JointTypeCollection { get { return JointTypeList; } }
        private List<KeyValuePair<FatigueJointType, string>> FatigueHighStress { get { return JointTypeList; } }
        private List<KeyValuePair<FatigueEnvironment, string>> m_dctHotSpotCurEnv { get { return EnvironmentList; } }
        private Dictionary<Tuple<FatigueStructureDetails, FatigueHotSpotLocation>, Tuple<FatigueJointType, FatigueEnvironment, string>> m_dctCurrentLocationCombos { get { return JointAndEnvDetails; } }

        /// <summary>
        /// The hot spot locations the detail handler lists for the selected hot spot (its axis
        /// type as the key): those of the hot spot's structural detail.
        /// </summary>
        private FatigueLocationLists Dictionary
        {
            get { return new FatigueLocationLists(HotSpotDetails, SelectedHotSpot); }
        }

        private List<KeyValuePair<FatigueHotSpotLocation, string>> LocationData
        {
            get { return HotSpotComboListList; }
            set { HotSpotComboListList = value; }
        }

        /// <summary>The nodes the selected joint type takes (4 for welded, 8 for bent joints).</summary>
        private List<int> NodeToFill { get; } = new List<int>();

        /// <summary>The detail of the picked node; none outside the web detail picking.</summary>
        private FatigueNodeDetails NodeDetails;

        /// <summary>The image of the hot spot's detail type for the tooltip.</summary>
        private void TooltipImagePopup()
        {
            RefImage = m_currentProp;
        }

        private void RefreshHotSpotView()
        {
            OnPropertyChanged("SelectedHotSpot");
        }

        /// <summary>The burr grinding choice of the hot spot on the screen.</summary>
        private void AssignBurrGrdVal()
        {
            if (SelectedHotSpot != null && BurrGrindingList != null)
            {
                BurrGrind = BurrGrindingList.FindIndex(p => p.Key == SelectedHotSpot.BurrGrindingProp.Nvalue);
            }
        }

        /// <summary>The detail type the location gave is the hot spot's.</summary>
        private void AssessmentRegisterType()
        {
            if (SelectedHotSpot != null && !string.IsNullOrEmpty(m_type))
            {
                SelectedHotSpot.HotType.Value = m_type;
            }
        }

        private void SetControlToWelded(int index)
        {
            JointTypeIndex = index;
        }

        private void UpdateInnerRing()
        {
            IsInnerRingSelected = !IsInnerRingSelected;
        }

        /// <summary>Inputs shown for a hot spot type: those of a web (cruciform web) or not.</summary>
        private void AdjustHotspotVisibility(bool visible)
        {
            IsWeb = visible;
            IsFlange = !visible;
        }

        private void AdjustWebVisibilityFlag(bool visible)
        {
            IsWeb = visible;
        }

        /// <summary>The loading conditions of the calculation.</summary>
        private void FillLoadGroups()
        {
            PopulateLoadingCondition();
        }

        /// <summary>A bent joint reads its stresses at the bend: the element inputs of a flange.</summary>
        private void HandleBentJointTypeHotSpot()
        {
            AdjustHotspotVisibility(false);
        }

        /// <summary>The detail's hot spots for the newly chosen structure.</summary>
        private void HandleStructDropdownChange(object param)
        {
            OnDetailChanged(param);
        }

        /// <summary>Asks Patran for the nodes the joint type takes.</summary>
        private void ShowNodeSelectDialog()
        {
            NodeToFill.Clear();
            NodeEditStart("Node");
        }

        /// <summary>The data of the picked beam: its depth and yield strength.</summary>
        private void VerifyBeamData()
        {
            OrigBeamID = SelectedHotSpot.BeamID.Value;
            PopulateDefaultThickness();
        }

        /// <summary>Shows the hot spot node in Patran.</summary>
        private void ShowHotSpotNodeBlinking()
        {
            HighLightNode();
        }

        private bool CanSave()
        {
            return CanSave(null);
        }

        /// <summary>Keeps the hot spot's inputs.</summary>
        private void save()
        {
            Save(null);
        }

        /// <summary>The read-out values of the hot spot for the chart: its stress read-out point.</summary>
        private void LocationForChart()
        {
            HSToeDist = SelectedHotSpot.StressReadoutPointX.Nvalue;
        }

        /// <summary>The results of the hot spot no longer hold once its elements change.</summary>
        private void RemoveExistingData(FatigueHotSpotDefinition hotSpot)
        {
            hotSpot.ResultsSummary?.Clear();
            hotSpot.Results?.Clear();
        }

        private void UpdateFatigueResults()
        {
            FillResultSummary();
        }

        private void SetFatigueMapDamageItemInputStatus()
        {
            SelectedHotSpot.FatigueDamageItem.IsItemCalculated = false;
        }

        private void SetFatigueMapDamageItemSummaryCalcStatus()
        {
            SelectedHotSpot.Status = GroupTreeNodeStatus.InProgress;
        }

        #endregion

        #region Cross-check

        /// <summary>The hot spots of the tree that the cross-check inputs name.</summary>
        private List<FatigueHotSpotDefinition> HotSpotLocation
        {
            get { return FatigueAssessmentsDefinitionP.SelectMany(n => new[] { n }.Concat(n.RecurseCollection())).OfType<FatigueHotSpotDefinition>().ToList(); }
        }

        /// <summary>Writes a message to the cross-check log and the program's log.</summary>
        private void ShowLogMessage(EnumCategory category, string message)
        {
            CsrsFrameworkHelper.Log(message, category, EnumPriority.High);
            if (!string.IsNullOrEmpty(m_CCLogFileName))
            {
                System.IO.File.AppendAllText(m_CCLogFileName, DateTime.Now + ": " + message + Environment.NewLine);
            }
        }

        // The cross-check runs of the calculation under the names it calls them by.
        private void GetMatchingSpotLocation(ref ObservableCollection<FatigueHotSpotDefinition> hotSpots)
        {
            ProcessCrossCheckInputs(ref hotSpots);
        }

        private void GetMatchingSpotLocationResult(ref ObservableCollection<FatigueHotSpotDefinition> hotSpots)
        {
            ProcessCrossCheckOutputs(ref hotSpots);
        }

        /// <summary>The compartments of the activated model the hot spot's detail needs: all of them.</summary>
        private IEnumerable<TankDefinition> GetRequiredFatigueLocalCompartment(string detailType)
        {
            return TankDetectionModel.GetTankDefinitions() ?? Enumerable.Empty<TankDefinition>();
        }

        #endregion

        #region Calculation of the fatigue life

        /// <summary>
        /// Runs the fatigue life calculation of the selected hot spot (the Calculate command):
        /// the hot spot must have been chosen and given its elements; the calculation then runs
        /// behind the progress bar.
        /// </summary>
        private void OnCaluculateFatigue(object param)
        {
            if (SelectedHotSpot == null || SelectedHotSpot.HotSpotName == "Add New")
            {
                m_dialogService.ShowMessageBox("Fatigue Assessment", "Please select a hotspot in order to perform fatigue life calculation", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (SelectedHotSpot.ElementList.Count == 0 || SelectedHotSpot.ElementList.Select(e => e.ElementID.Value).Distinct().Count() != SelectedHotSpot.ElementList.Count)
            {
                m_dialogService.ShowMessageBox("Fatigue Assessment", "Elements cannot be blank and all the elements should be distinct.", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            IProgressbar progressbar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            progressbar.ShowProgressbar("Calculating Fatigue Life....");
            progressbar.ProessValue(CalculateFatigueLife, null, null, "");
        }

        /// <summary>
        /// Writes one parameter line of a hot spot's results into the cross-check output: the
        /// comma-separated values from the cell given on.
        /// </summary>
        private void SaveFatigueParameterRow(string line, ref Worksheet sheet, int row, int column)
        {
            if (string.IsNullOrEmpty(line))
            {
                return;
            }
            string[] values = line.Split(',');
            for (int i = 0; i < values.Length; i++)
            {
                sheet.Rows[row].Cells[column + i].Value = values[i];
            }
        }

        /// <summary>The folder of the project, under which the cross-check files lie (CC).</summary>
        private static class PathResource
        {
            public static readonly Folders Instance = new Folders();

            public class Folders
            {
                public string CSRFEAFolder
                {
                    get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ProjectFolder.Value; }
                }
            }
        }

        #endregion

        #region Navigation and the tree's sources

        /// <summary>The workflow of the screens by view name.</summary>
        private Dictionary<string, int?> m_workflows
        {
            get { return new Dictionary<string, int?> { { "FatigueAssessmentView", CsrsManageDependency.GetWorkflowByView("FatigueAssessmentView") ?? 0 } }; }
        }

        private IEnumerable<CsrsValidationError> GetValidationErrors()
        {
            return ValidationManager.ErrorList.ToList();
        }

        private void RemoveValidationErrors(IEnumerable<CsrsValidationError> errors)
        {
            ValidationManager.RemoveError(errors.ToList());
        }

        /// <summary>The hot spot the screen shows: none, or the given one (listed with its folder's).</summary>
        private void SetFTGHotspotSource(FatigueHotSpotDefinition hotSpot)
        {
            if (hotSpot == null)
            {
                HotSpotCollection.Clear();
                return;
            }
            if (!HotSpotCollection.Contains(hotSpot))
            {
                HotSpotCollection.Add(hotSpot);
            }
            SelectedHotSpot = hotSpot;
        }

        private void SetFTGFoldersSource(FatigueAssessmentFolderDefinition folder)
        {
            SelectedFolder = folder;
        }

        /// <summary>The folders of the tree again, after a deletion.</summary>
        private void SetExcelFTGFolders()
        {
            InitModel();
        }

        private void SetFatigueAssessmentMemberSource()
        {
            FillResultSummary();
        }

        private void SetResults(bool isCalculated)
        {
            IsCalculated = isCalculated;
        }

        /// <summary>The folders of the tree in the screen's folder list.</summary>
        private void InitializeFatigueAssessmentSection()
        {
            InitModel();
        }

        private void SetNavigationContext(NavigationContext navigationContext)
        {
            NavigationContext = navigationContext;
        }

        /// <summary>The folders and groups of the results part.</summary>
        private void setRegionFromSource()
        {
            PopulateFoldersandGroups();
        }

        // The add-name popup's outcome goes to the hot spot and folder handlers.
        private void OnPopupCreated(object param) { OnHotSpotAdded(param); }
        private void OnPopupCancelled(object param) { OnHotSpotCancel(param); }
        private void OnFolderPopupCreated(object param) { OnOkFolderAdded(param); }
        private void OnFolderPopupCancelled(object param) { OnCancel(param); }

        /// <summary>A name is valid when the group has no node of that name.</summary>
        private ValidationRule GetGroupNameValidationRule(GroupNodeModel group)
        {
            return new FatigueGroupNameValidator(group);
        }

        private IUnityContainer container
        {
            get { return Container; }
        }

        #endregion

        #region Element picking helpers

        /// <summary>The element grid being edited, and the source its edits end on.</summary>
        private object ElementsList { get; set; }
        private static object ElementDataGridSource { get; set; }

        /// <summary>The picked model and its elements; none outside the multi-beam picking.</summary>
        private FatiguePickedModel FEMObject;
        private FatiguePickedSource FatigueModel;

        private void ClearBeamDepthValidationError()
        {
            ValidationManager.RemoveError("BeamDepth" + SelectedHotSpot?.DisplayText);
        }

        private void ClearReHValidationError()
        {
            ValidationManager.RemoveError("ReH" + SelectedHotSpot?.DisplayText);
        }

        #endregion

        #region Defaults of the detail types

        /// <summary>The environment inputs of the detail; none while no detail is loaded.</summary>
        private FatigueEnvironmentViewModel m_EnvironmentViewModel;
        private FatigueKeyHandler m_DataEntitiesKeyhandler;

        /// <summary>The element grid of a general tubular detail; none outside that detail.</summary>
        private FatigueElementGrid ElementGrid;
        private FatigueAssessmentStructure assessment;
        private FatigueDetailModel DetailModel;
        private FatigueCurrentAssessment CurrentFatigueAssessment;
        private FatigueElementsViewModel _ViewModel;
        private List<TreeViewModel> _treeModelCollection { get; } = new List<TreeViewModel>();

        private List<KeyValuePair<WeldJointCategory, string>> WeldCategories { get { return WeldJointCategoryList; } }
        private List<KeyValuePair<WeldJointCategory, string>> WeldJointCategoryId { get { return WeldJointCategoryList; } }
        private List<KeyValuePair<WeldJointCategory, string>> WeldJointCategoryCollection { get { return WeldJointCategoryList; } }

        /// <summary>The tubular detail's inputs on the screen.</summary>
        private void GeneralTubularDetailViewModel()
        {
            GTMemberOuterDUnit = ElementGrid.GTMemberOuterD.Unit;
            AddElementCount = ElementGrid.ElementGrid.Count;
        }

        private void PopulateWeldJointCategories()
        {
            PrepareWeldJointCategory();
        }

        private void GetAllWeldJointCategoryId()
        {
            PrepareWeldJointCategory();
        }

        private void IsWeldJointDetailsVisible()
        {
            WeldDetailsVisible = CurrentFatigueAssessment?.FatigueAssessmentModel.InputData.WeldJointCategory != null;
        }

        /// <summary>A new element for the detail's element list.</summary>
        private FatigueElement InitializeFatigueElement()
        {
            return new FatigueElement();
        }

        /// <summary>The element list takes as many elements as the detail does.</summary>
        private void InitFatigueElementsListBasedOnElementCount()
        {
            DefaultElements();
        }

        private void ResetElementWeldSelectionValues(bool keepValues)
        {
            if (!keepValues)
            {
                WldJntIndex = -1;
                WldJntIndexLeg2 = -1;
                WldJntIndexBktToe = -1;
            }
        }

        private void processStage1MaterialsDetails()
        {
            PopulateMateriaReH();
        }

        private void processStage1Components()
        {
            PopulateDefaultThickness();
        }

        /// <summary>The weld category inputs of the hot spot as the weld category handler reads them.</summary>
        private FatigueAttributesView FEAttributesModel
        {
            get { return SelectedHotSpot == null ? null : new FatigueAttributesView(SelectedHotSpot); }
        }

        private readonly FatigueViewStates m_viewStateService = new FatigueViewStates();
        private List<FatigueViewError> ValidationErrorList { get; } = new List<FatigueViewError>();

        private void ClearValidationErrorList(IEnumerable<FatigueViewError> errors)
        {
            foreach (FatigueViewError error in errors.ToList())
            {
                ValidationErrorList.Remove(error);
            }
        }

        #endregion

        #region State the view reads

        /// <summary>Whether the crack runs through several bores (its elements are in ElemMulti) or one.</summary>
        public bool IsMultiBoreCrack { get; set; }
        public bool IsSingleBoreCrack { get; set; }

        /// <summary>The row of the element grid being edited.</summary>
        public int RecordIndex { get; set; }

        /// <summary>Whether a change of the edge treatment clears the entered data (true) or keeps it.</summary>
        public bool ClearOrRollback { get; set; }

        public bool IsEdited { get; set; }

        /// <summary>The stress rows of the form and the one selected.</summary>
        public ObservableCollection<ElementList> formDataList { get; } = new ObservableCollection<ElementList>();
        public int SelectedStressIndex { get; set; }

        /// <summary>
        /// The crack is of one bore or of several, and its edge treated or not: the grids and the
        /// hot spot's edge treatment follow.
        /// </summary>
        public void multiBoreCrackFocus(bool isMultiBore, bool isEdgeTreated)
        {
            IsMultiBoreCrack = isMultiBore;
            IsSingleBoreCrack = !isMultiBore;
            if (SelectedHotSpot != null)
            {
                SelectedHotSpot.IsEdgeTreament.Value = isEdgeTreated;
            }
        }

        #endregion

        #region Property change forms

        /// <summary>Sets a property of this view model and notifies it.</summary>
        private void SetProperty<T>(Expression<Func<T>> property, T value)
        {
            var member = (System.Reflection.PropertyInfo)((MemberExpression)property.Body).Member;
            member.SetValue(this, value);
            OnPropertyChanged(member.Name);
        }

        #endregion
    }
}
