using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Regions;
using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// The global boundary conditions screen as its pieces name it: the two ends of the activated
    /// model (aft and fore constraints of its boundary conditions), their frames, nodes and section
    /// values, Patran's picks, and applying the constraints (the model's _FIX.nas).
    /// </summary>
    public partial class BoundaryConditionsViewModel
    {
        private bool m_isFieldModified;

        #region The model and its frames

        private static Root Root
        {
            get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root"); }
        }

        private static FEDataModel ActiveModel
        {
            get { return CaseData.GetCaseData.FEDataModel; }
        }

        private static int ActiveModelId
        {
            get { return ActiveModel.ModelId.Value; }
        }

        private static ModelType ActiveModelType
        {
            get { return ActiveModel.FEModelType.Value; }
        }

        /// <summary>The frames of the activated model, aft to fore.</summary>
        private static List<int> ModelFrameNumbers
        {
            get { return (ActiveModel.FrameIds ?? new List<int>()).OrderBy(f => f).ToList(); }
        }

        /// <summary>The frame properties of the project's frames (distance from AP, web, section).</summary>
        private static IEnumerable<FramePropertyDataModel> FrameProperties
        {
            get { return Root.FramePropertyModel.FramePropertyDataModels ?? new ObservableCollection<FramePropertyDataModel>(); }
        }

        /// <summary>The web frames (whole frames) among the frame properties.</summary>
        private static IEnumerable<int> ModelWebFrames
        {
            get { return FrameProperties.Where(f => f.IsWebFrame && !f.IsFractional).Select(f => f.FrameNumber); }
        }

        private static IEnumerable<int> AllWebFrames
        {
            get { return ModelWebFrames; }
        }

        /// <summary>The bulkhead frames of the frame properties.</summary>
        private static IEnumerable<int> BulkheadWebFrames
        {
            get
            {
                Root.FramePropertyModel.DetermineBHDFrames();
                return Root.FramePropertyModel.BHDFrames ?? Enumerable.Empty<int>();
            }
        }

        /// <summary>The activated model's folder (the fix file lies there).</summary>
        private string ModelFolderPath
        {
            get { return ActiveModel.GetDataModelFolder(); }
        }

        /// <summary>The fix file of the activated model.</summary>
        private string FileName
        {
            get { return GetNastranFileNameWithPath(); }
        }

        private string UserId
        {
            get { return ActiveModel.ModelName.Value; }
        }

        private string SharedMemoryName
        {
            get { return GetSharedFileName(); }
        }

        private string RuleEngineDataPath
        {
            get { return ModelFolderPath; }
        }

        /// <summary>The model's largest node id (no nodes: nothing to constrain) and element id.</summary>
        private int DeckItemList
        {
            get { return MaxNodeId; }
        }

        private int DeckWeb
        {
            get { return MaxElementId; }
        }

        #endregion

        #region Screen state

        /// <summary>Which pick Patran is asked for: the node of an end or its frame.</summary>
        public bool IsNodeID { get; set; }
        public bool IsFrameNumber { get; set; }
        private bool IsPatranResponseAwaited { get; set; }
        private bool IsNodeCoOrdsRequested { get; set; }
        public bool IsShowConstraintsSelected { get; set; } = true;
        public bool IsPatranConstraintVisible { get; set; } = true;
        private int ConstructOption { get; set; }
        private int? NodeID { get; set; }
        private bool isViewOnly { get; set; }
        private int? BcAFT { get { return AftFrameNumber; } }
        private int? BcAFD { get { return FwdFrameNumber; } }

        /// <summary>Which end the Patran replies are for: the aft (boundary) or the fore end, and the query.</summary>
        public bool IsBoundaryConditions { get; set; } = true;
        public bool IsLCS { get { return !IsBoundaryConditions; } }
        public bool IsLoadsCases { get; set; }
        public bool IsLoadCombination { get; set; }
        public bool IsFullAcceleration { get; set; }
        public bool IsGlobalConstraints { get; set; } = true;
        public bool IsResultLoadsCombination { get; set; }
        private int? MaxFeNodeCount { get; set; }
        private int? LCSMaxFeNodeCount { get; set; }
        private int MaximumCsysCount { get; set; }
        private int MaximumLoadSetCount { get; set; }
        private int MaximumNodesCount { get; set; }
        private int FrameID { get; set; }
        private int CoordSysIdFrameId { get; set; }
        private int? ValueAttribute { get { return FrameID; } }
        private bool IsPaused { get; set; }
        private bool InvokeOnApplyPatran { get; set; }
        public bool IsApplyInProgress
        {
            get { return m_IsApplyInProgress; }
            set { m_IsApplyInProgress = value; OnPropertyChanged("IsApplyInProgress"); }
        }

        public ObservableCollection<BoundaryConstraints> LstConstraints { get; set; }
        public ObservableCollection<BoundaryConstraints> LstBoundaryConditionResults { get; set; }
        public ObservableCollection<BoundaryConstraints> LstResultLoadsAndRestraints { get; set; }
        private BoundaryConditionsDataModel BoundaryConditionsResultModel { get; set; }

        /// <summary>The default states of the ends (their frames and section values when the screen opened).</summary>
        private BoundaryConditionsState DefaultAftWebConstraints { get; set; }
        private BoundaryConditionsState DefaultFrontWebConstraints { get; set; }

        /// <summary>The reset values of the bulkheads at the ends.</summary>
        private readonly ResetConditionsHolder ResetConditions = new ResetConditionsHolder();

        /// <summary>Whether the screen may change the constraints (taken while an end's frame is read).</summary>
        public bool HasPermission { get; private set; } = true;

        public void LockPermission()
        {
            HasPermission = !HasPermission;
        }

        /// <summary>Set by the view while a frame box loses focus.</summary>
        public bool ProcessingLostFocus { get; set; }

        #endregion

        #region The ends' values as the view shows them

        public double? AftMomentOfInertia
        {
            get { return BoundaryConditionsDataModel?.AftConstraints?.MomentOfInertia.Nvalue; }
            set { BoundaryConditionsDataModel.AftConstraints.MomentOfInertia.Nvalue = value; OnPropertyChanged("AftMomentOfInertia"); }
        }

        public double? AftShearArea
        {
            get { return BoundaryConditionsDataModel?.AftConstraints?.ShearArea.Nvalue; }
            set { BoundaryConditionsDataModel.AftConstraints.ShearArea.Nvalue = value; OnPropertyChanged("AftShearArea"); }
        }

        public double? AftNeutralAxis
        {
            get { return BoundaryConditionsDataModel?.AftConstraints?.NeutralAxisHeight.Nvalue; }
            set { BoundaryConditionsDataModel.AftConstraints.NeutralAxisHeight.Nvalue = value; OnPropertyChanged("AftNeutralAxis"); }
        }

        public double? FwdMomentOfInertia
        {
            get { return BoundaryConditionsDataModel?.ForeConstraints?.MomentOfInertia.Nvalue; }
            set { BoundaryConditionsDataModel.ForeConstraints.MomentOfInertia.Nvalue = value; OnPropertyChanged("FwdMomentOfInertia"); }
        }

        public double? FwdShearArea
        {
            get { return BoundaryConditionsDataModel?.ForeConstraints?.ShearArea.Nvalue; }
            set { BoundaryConditionsDataModel.ForeConstraints.ShearArea.Nvalue = value; OnPropertyChanged("FwdShearArea"); }
        }

        public double? FwdNeutralAxis
        {
            get { return BoundaryConditionsDataModel?.ForeConstraints?.NeutralAxisHeight.Nvalue; }
            set { BoundaryConditionsDataModel.ForeConstraints.NeutralAxisHeight.Nvalue = value; OnPropertyChanged("FwdNeutralAxis"); }
        }

        /// <summary>An unbound field of the screen was edited: the constraints must be applied again.</summary>
        public void SetFieldModified()
        {
            m_isFieldModified = true;
            ApplyConstraintsCommand.RaiseCanExecuteChanged();
        }

        /// <summary>The frame boxes' values go to the ends and the fix file is checked against them.</summary>
        public void RefreshFixFile()
        {
            BoundaryConditionsDataModel.AftConstraints.FrameNumber.Nvalue = AftFrameNumber;
            BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Nvalue = FwdFrameNumber;
            ProcessingLostFocus = false;
            ValidateFixFile();
        }

        /// <summary>An end's section value was edited: the ends are checked again.</summary>
        public void UpdateModelNeutralAxis()
        {
            BoundaryConditionsDataModel.ConstraintsChanged(true);
            SetFieldModified();
        }

        #endregion

        #region Setting up the screen

        /// <summary>The boundary conditions of the activated model, made with its defaults the first time.</summary>
        private void InitializeDataContext()
        {
            PopulateGUI();
        }

        /// <summary>The activated model's kind and largest ids.</summary>
        private void InitializeFEModel()
        {
            IsForeMost = ActiveModelType == ModelType.FOREMOST;
            MaxNodeId = ActiveModel.MaxNodeId;
            MaxPropertyId = ActiveModel.MaxPropertyId;
        }

        private void GetViewData()
        {
            UpdateGUI();
        }

        /// <summary>Follows the ends' changes and shows the frames in Patran.</summary>
        private void InitializeBoundaryConditions()
        {
            UnSubscribeEvents();
            SubScribeEvents();
            DefaultAftWebConstraints = BoundaryConditionsDataModel.AftConstraints.CurrentState;
            DefaultFrontWebConstraints = BoundaryConditionsDataModel.ForeConstraints.CurrentState;
            CallPatranConstruct();
        }

        private void UpdateViewState(bool isActive)
        {
            IsFirstTime = isActive;
            ViewLastUpdatedTS = DateTime.Now;
        }

        private void DefineBoundaryConstraintsCommand()
        {
            ResetCommand.RaiseCanExecuteChanged();
            ApplyConstraintsCommand.RaiseCanExecuteChanged();
            ShowConstraintsCommand.RaiseCanExecuteChanged();
        }

        private void SetRegionToBeDeconginatedInProgressWindowText(NavigationContext navigationContext)
        {
            Header = "Boundary Conditions";
        }

        /// <summary>New boundary conditions of the activated model: its aft and fore ends.</summary>
        private BoundaryConditionsDataModel NewBoundaryCondition()
        {
            var model = new BoundaryConditionsDataModel
            {
                ModelId = ActiveModelId,
                MODEL_TYPE = ActiveModelType.ToString(),
                AftConstraints = new BoundaryConstraints { ConstraintType = ConstraintType.AFT },
                ForeConstraints = new BoundaryConstraints { ConstraintType = ConstraintType.SingleConstraint },
            };
            foreach (BoundaryConstraints end in new[] { model.AftConstraints, model.ForeConstraints })
            {
                end.ModelTypeEnum = new DataAttribute<ModelType>(ActiveModelType);
                end.IsEnd = new DataAttribute<bool>(false);
            }
            return model;
        }

        /// <summary>The ends' defaults: the model's first and last web frames with their sections.</summary>
        private void SetDefaultValues(BoundaryConditionsDataModel model)
        {
            if (ModelFrameNumbers.Any(f => ModelWebFrames.Contains(f)))
                GetDefaultBoundaryConditionValues(model);
        }

        /// <summary>The screen's frame, node and neutral axis boxes show the ends' values.</summary>
        private void UpdateGUI()
        {
            AftFrameNumber = BoundaryConditionsDataModel.AftConstraints.FrameNumber.Nvalue ?? 0;
            FwdFrameNumber = BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Nvalue ?? 0;
            DefaultAftNodeId = BoundaryConditionsDataModel.AftConstraints.NodeId.Value;
            DefaultFwdNodeId = BoundaryConditionsDataModel.ForeConstraints.NodeId.Value;
            AftNeutralAxisHeight = BoundaryConditionsDataModel.AftConstraints.NeutralAxisHeight.Nvalue ?? 0;
            FwdNeutralAxisHeight = BoundaryConditionsDataModel.ForeConstraints.NeutralAxisHeight.Nvalue ?? 0;
            AftDistanceFromAp = BoundaryConditionsDataModel.AftConstraints.DistanceFromAP.Value;
            FwdDistanceFromAp = BoundaryConditionsDataModel.ForeConstraints.DistanceFromAP.Value;
        }

        /// <summary>An end with the model's frame and its section values (0.04 and 0.0125 of the web height and flange width).</summary>
        private BoundaryConstraints CreateBoundaryCondition(int frameNumber, int nodeId, double neutralAxis, double shearArea, double momentOfInertia)
        {
            var constraint = new BoundaryConstraints { ConstraintType = frameNumber == ModelFrameNumbers.FirstOrDefault() ? ConstraintType.AFT : ConstraintType.SingleConstraint };
            constraint.ModelTypeEnum = new DataAttribute<ModelType>(ActiveModelType);
            constraint.IsEnd = new DataAttribute<bool>(false);
            constraint.FrameNumber.Value = frameNumber;
            constraint.NodeId.Value = nodeId == 0 ? (int?)null : nodeId;
            constraint.NeutralAxisHeight.Value = neutralAxis;
            constraint.ShearArea.Value = shearArea;
            constraint.MomentOfInertia.Value = momentOfInertia;
            constraint.DistanceFromAP.Value = FrameProperties.Where(f => f.FrameNumber == frameNumber).Select(f => f.FrameDistance).FirstOrDefault();
            return constraint;
        }

        private void ApplyForwardReset(ResetCondition condition)
        {
            condition.Save();
            FwdResetState = BoundaryConditionsDataModel.ForeConstraints?.CurrentState;
        }

        private void ApplyAftReset(ResetCondition condition)
        {
            condition.Save();
            AftResetState = BoundaryConditionsDataModel.AftConstraints?.CurrentState;
        }

        /// <summary>The reset value of a bulkhead: its plate thickness and the thickness and overlap kept for a reset.</summary>
        private class ResetCondition
        {
            public double PlateThickness;
            public double PlateThicknessForReset;
            public double StiffenerOverlapForReset;

            public void Save()
            {
                PlateThicknessForReset = PlateThickness;
            }
        }

        private class ResetConditionsHolder
        {
            public readonly ResetCondition AftBulkHead = new ResetCondition();
            public readonly ResetCondition ForwardBulkHead = new ResetCondition();
        }

        #endregion

        #region Patran picks and replies

        private void SetUserDefInputEntry()
        {
            BoundaryConditionsDataModel.ConstraintsChanged(true);
        }

        /// <summary>The picked frame of an end (its skew frame) goes to the screen's frame box.</summary>
        private void UpdateSkew(BoundaryConstraints constraint, bool isFore)
        {
            if (isFore)
                FwdFrameNumber = constraint.FrameNumber.Nvalue ?? 0;
            else
                AftFrameNumber = constraint.FrameNumber.Nvalue ?? 0;
        }

        private bool IsResultNodes(BoundaryConditionsDataModel model)
        {
            return model.AftConstraints != null && model.AftConstraints.NodeId.Value.HasValue;
        }

        private void ReviseModel()
        {
            BoundaryConditionsResultModel = BoundaryConditionsDataModel;
        }

        private void UnblockUserAction()
        {
            IsApplyInProgress = false;
            StopProgress();
        }

        private void UnblockUserActionOnNavigation()
        {
            UnSubscribeEvents();
        }

        private void UnblockUserActionfromControl()
        {
            ResetAllControlsFocus();
        }

        /// <summary>The picked node was refused: the ends are to be applied again.</summary>
        private void ResetFETaskStatus()
        {
            ValidationManager.RemoveError(BoundaryConditionsModel.Err_Key_InvalidFixFile);
            m_isFieldModified = true;
        }

        /// <summary>Patran is asked for the frame or node the user focuses.</summary>
        private void PatranNodeIdFrameNumberVisibilityHandling()
        {
            if (IsNodeID)
                CallPatranForNodeId();
            else if (IsFrameNumber)
                CallPatranForFrameId();
        }

        private void OnNodeIdCombofocused()
        {
            CallPatranForNodeCoOrds();
        }

        private void AftFrameChanged()
        {
            GetAftFrameNumberData();
        }

        private void FwdFrameChanged()
        {
            GetFwdFrameNumberData();
        }

        /// <summary>The fix file was found invalid: it is listed under key in the error list.</summary>
        private void NotificationException(string key)
        {
            CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(key, "", "Model Constraints are not generated as per specified input. Please apply constraints.", "BoundaryConditionsModel", true,
                Csrs.Common.CommonEntities.Enumeration.EnumErrorType.Error, Csrs.Common.CommonEntities.Enumeration.EnumErrorCategory.BHDerrors, "", "", ActiveModelId));
        }

        private void LoadDataGrid()
        {
            LstConstraints = new ObservableCollection<BoundaryConstraints> { BoundaryConditionsDataModel.AftConstraints, BoundaryConditionsDataModel.ForeConstraints };
            OnPropertyChanged("LstConstraints");
        }

        private void NotifyAftFrameChanged(FrameBoundaryChange change)
        {
            AftFrameNumber = change.FrameNumber;
        }

        private void NotifyFwdFrameChanged(FrameBoundaryChange change)
        {
            FwdFrameNumber = change.FrameNumber;
        }

        /// <summary>A changed end frame: the frame, the other end's frame and the section values read for it.</summary>
        private class FrameBoundaryChange
        {
            public FrameBoundaryChange(int frameNumber, int pairedFrameNumber, double neutralAxis, double shearArea, double momentOfInertia)
            {
                FrameNumber = frameNumber;
            }

            public int FrameNumber { get; private set; }
        }

        #endregion

        #region Applying and resetting

        /// <summary>Whether the aft end carries the node (a model other than the foremost: the fore end does).</summary>
        private bool CheckIsNonTankerNonBarge()
        {
            return !IsForeMost;
        }

        /// <summary>Whether an end still has no frame (its default).</summary>
        private bool CheckDefaultValueForWeb(BoundaryConstraints constraint)
        {
            return !constraint.FrameNumber.Nvalue.HasValue || constraint.FrameNumber.Value <= 0;
        }

        /// <summary>Writes the constraints through the rule engine and tells Patran the constrained sections.</summary>
        private void BeginApplyConstraints()
        {
            CallRuleEngineBoundatryCondition(new ObservableCollection<BoundaryConstraints> { BoundaryConditionsDataModel.AftConstraints, BoundaryConditionsDataModel.ForeConstraints });
            CallPatranOnApplyConstraints();
            StopProgress();
            m_IsApplyInProgress = false;
        }

        /// <summary>The applied values become the ends' calculated state.</summary>
        private void UpdateProxyBoundaryConstraints()
        {
            BoundaryConditionsDataModel.AftConstraints.SetCalculatedState();
            BoundaryConditionsDataModel.ForeConstraints.SetCalculatedState();
            m_isFieldModified = false;
        }

        /// <summary>Shows the applied constraints in Patran.</summary>
        private void UpdateStatusOnLeavingUUT()
        {
            ShowPatranGraphics();
        }

        private void UpdateSelectedWebNFrame()
        {
            GetDefaultBoundaryConditionValues(BoundaryConditionsDataModel);
        }

        private void UpdateWebNFrameCollection()
        {
            LoadDataGrid();
        }

        private void ResetWebId(BoundaryConditionsModel model)
        {
            BoundaryConditionsDataModel.AftConstraints.NodeId.Value = null;
            BoundaryConditionsDataModel.ForeConstraints.NodeId.Value = null;
        }

        private void WebFrameChange()
        {
            UpdateGUI();
        }

        /// <summary>The previous fix file is invalid after a reset: it is deleted and Patran's graphics reset.</summary>
        private void ResetBoundaryConstrainstsModelFixFile()
        {
            if (File.Exists(FileName))
                File.Delete(FileName);
            ResetPatranGraphics();
        }

        private void ReEvaluateVWNColumnContent(BoundaryConstraints constraint)
        {
            constraint.ValidateData();
        }

        private void ReEvaluateAFHColumnContent(BoundaryConstraints constraint)
        {
            constraint.ValidateData();
        }

        private void ResetVWNWarningIconFocus(bool focus)
        {
            IsFwdNodeIdFocused = focus;
        }

        private void ResetAFHWarningIconFocus(bool focus)
        {
            IsAftNodeIdFocused = focus;
        }

        private void SetFocusOnVWNFramegrid(bool focus)
        {
            IsFwdFrameNumberFocused = focus;
        }

        private void SetFocusOnAFHFramegrid(bool focus)
        {
            IsAftFrameNumberFocused = focus;
        }

        private void SetIsFwdmost(bool isForeMost)
        {
            IsForeMost = isForeMost;
        }

        private void SetDoubleBottomHeightInUI(double height)
        {
            DoubleBottomHeight = height;
        }

        #endregion
    }
}
