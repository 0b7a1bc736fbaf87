using System;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One hull girder target (bending moment and shear force) of a load case: the values the
    /// rule engine gives (the defaults) and the values the user keeps, with a marker per value
    /// that shows it differs from its default (not raised while ApplyDefaultValues is set).
    /// Members written from the hull girder target screen, its callers.
    /// </summary>
    [Serializable]
    public class HullGirderTarget : BaseItem
    {
        private double m_ActualMBMidVBM, m_ActualMBMidHBM, m_VSFTargetAft, m_VSFTargetFwd, m_TMTarget, m_TL;
        private string m_VSFAdjustment, m_VSFAdjustMethod, m_VSFAdjustmentPosition, m_TMAdjust;
        private bool m_IsVertical = true;
        private ObservableCollectionExtention<BendingMoment> m_BendingMoments = new ObservableCollectionExtention<BendingMoment>();

        /// <summary>Set while the values are filled from their defaults: no marker is raised then.</summary>
        public bool ApplyDefaultValues { get; set; }

        /// <summary>Chosen in the targets grid's drop-down (the batch re-run chooses every default target).</summary>
        public bool IsSelectedDropDown { get; set; }

        /// <summary>The load case of the target.</summary>
        public int ID { get; set; }
        public int ModelId { get; set; }
        public string LoadingCase { get; set; }
        public bool IsLoadAdjusted { get; set; }

        public bool IsVertical
        {
            get { return m_IsVertical; }
            set
            {
                m_IsVertical = value;
                OnPropertyChanged("IsVertical");
                OnPropertyChanged("ActualMBMid");
                OnPropertyChanged("IsAdjustmentMidVisible");
            }
        }

        /// <summary>A midship model has one moment per orientation and no frame-wise moments.</summary>
        public bool IsMidshipModel
        {
            get { return BMs_V_Aft == null; }
        }

        public double ActualMBMidVBMDefault { get; set; }
        public double ActualMBMidHBMDefault { get; set; }

        public double ActualMBMidVBM
        {
            get { return m_ActualMBMidVBM; }
            set { m_ActualMBMidVBM = value; IsAdjustmentMidVBMVisible = Edited(value, ActualMBMidVBMDefault); OnPropertyChanged("ActualMBMidVBM"); OnPropertyChanged("ActualMBMid"); }
        }

        public double ActualMBMidHBM
        {
            get { return m_ActualMBMidHBM; }
            set { m_ActualMBMidHBM = value; IsAdjustmentMidHBMVisible = Edited(value, ActualMBMidHBMDefault); OnPropertyChanged("ActualMBMidHBM"); OnPropertyChanged("ActualMBMid"); }
        }

        /// <summary>The midship moment of the orientation shown.</summary>
        public double ActualMBMid
        {
            get { return IsVertical ? ActualMBMidVBM : ActualMBMidHBM; }
            set
            {
                if (IsVertical) ActualMBMidVBM = value; else ActualMBMidHBM = value;
            }
        }

        public bool IsAdjustmentMidVBMVisible { get; set; }
        public bool IsAdjustmentMidHBMVisible { get; set; }

        public bool IsAdjustmentMidVisible
        {
            get { return IsVertical ? IsAdjustmentMidVBMVisible : IsAdjustmentMidHBMVisible; }
            set
            {
                if (IsVertical) IsAdjustmentMidVBMVisible = value; else IsAdjustmentMidHBMVisible = value;
                OnPropertyChanged("IsAdjustmentMidVisible");
            }
        }

        /// <summary>Frame-wise vertical moments aft and forward of the mid hold; null for a midship model.</summary>
        public ObservableCollectionExtention<BendingMoment> BMs_V_Aft { get; set; }
        public ObservableCollectionExtention<BendingMoment> BMs_V_Fwd { get; set; }

        /// <summary>The frame-wise moments shown.</summary>
        public ObservableCollectionExtention<BendingMoment> BendingMoments
        {
            get { return m_BendingMoments; }
        }

        public void SetBendingMoments(ObservableCollectionExtention<BendingMoment> bendingMoments)
        {
            m_BendingMoments = bendingMoments;
            OnPropertyChanged("BendingMoments");
        }

        public string AdjustmentVBM { get; set; }
        public string AdjustmentVBMDefault { get; set; }
        public string AdjustmentHBM { get; set; }
        public string AdjustmentHBMDefault { get; set; }

        public double VSFTargetAftDefault { get; set; }
        public double VSFTargetFwdDefault { get; set; }
        public double TMTargetDefault { get; set; }
        public double TLDefault { get; set; }
        public string VSFAdjustmentDefault { get; set; }
        public string VSFAdjustMethodDefault { get; set; }
        public string VSFAdjustmentPositionDefault { get; set; }
        public string TMAdjustDefault { get; set; }

        public double VSFTargetAft
        {
            get { return m_VSFTargetAft; }
            set { m_VSFTargetAft = value; IsTargetAftVisible = Edited(value, VSFTargetAftDefault); OnPropertyChanged("VSFTargetAft"); }
        }

        public double VSFTargetFwd
        {
            get { return m_VSFTargetFwd; }
            set { m_VSFTargetFwd = value; IsTargetFwdVisible = Edited(value, VSFTargetFwdDefault); OnPropertyChanged("VSFTargetFwd"); }
        }

        public double TMTarget
        {
            get { return m_TMTarget; }
            set { m_TMTarget = value; IsTMTargetVisible = Edited(value, TMTargetDefault); OnPropertyChanged("TMTarget"); }
        }

        public double TL
        {
            get { return m_TL; }
            set { m_TL = value; IsTLVisible = Edited(value, TLDefault); OnPropertyChanged("TL"); }
        }

        /// <summary>A (adjust), N (no adjustment) or C (conditional).</summary>
        public string VSFAdjustment
        {
            get { return m_VSFAdjustment; }
            set { m_VSFAdjustment = value; IsAdjustmentVisible = Edited(value, VSFAdjustmentDefault); OnPropertyChanged("VSFAdjustment"); }
        }

        /// <summary>Method 1, Method 2 or Not Required.</summary>
        public string VSFAdjustMethod
        {
            get { return m_VSFAdjustMethod; }
            set { m_VSFAdjustMethod = value; IsAdjustmentMethodVisible = Edited(value, VSFAdjustMethodDefault); OnPropertyChanged("VSFAdjustMethod"); }
        }

        /// <summary>AFT, FWD, MRFWD, SLP, BOTH or NA.</summary>
        public string VSFAdjustmentPosition
        {
            get { return m_VSFAdjustmentPosition; }
            set { m_VSFAdjustmentPosition = value; IsAdjustmentPositionVisible = Edited(value, VSFAdjustmentPositionDefault); OnPropertyChanged("VSFAdjustmentPosition"); }
        }

        public string TMAdjust
        {
            get { return m_TMAdjust; }
            set { m_TMAdjust = value; IsTMAdjustVisible = Edited(value, TMAdjustDefault); OnPropertyChanged("TMAdjust"); }
        }

        public bool IsTargetAftVisible { get; set; }
        public bool IsTargetFwdVisible { get; set; }
        public bool IsTMTargetVisible { get; set; }
        public bool IsTLVisible { get; set; }
        public bool IsAdjustmentVisible { get; set; }
        public bool IsAdjustmentMethodVisible { get; set; }
        public bool IsAdjustmentPositionVisible { get; set; }
        public bool IsTMAdjustVisible { get; set; }
        public bool IsAdjustmentEditable { get; set; } = true;
        public bool IsAdjustmentPositionEditable { get; set; } = true;

        /// <summary>
        /// The shear force adjustment differs from the plan (the defaults the rule engine gave).
        /// </summary>
        public bool VSFAdjustmentMethodPlanLevel
        {
            get { return VSFAdjustment != VSFAdjustmentDefault || VSFAdjustMethod != VSFAdjustMethodDefault; }
        }

        /// <summary>
        /// Recomputes what follows from the method, adjustment and position together: a position
        /// can be chosen only when a method is required.
        /// </summary>
        public void UpdatePlanLevelValues()
        {
            IsAdjustmentPositionEditable = VSFAdjustMethod != "Not Required";
            OnPropertyChanged("IsAdjustmentPositionEditable");
            OnPropertyChanged("VSFAdjustmentMethodPlanLevel");
        }

        /// <summary>The adjustment position back to its default, to be chosen again.</summary>
        public void ResetAdjustmentPosition()
        {
            VSFAdjustmentPosition = VSFAdjustmentPositionDefault;
            IsAdjustmentPositionEditable = true;
            OnPropertyChanged("IsAdjustmentPositionEditable");
        }

        public RuleEngineHGT ToRuleEngineHGT()
        {
            return new RuleEngineHGT(this);
        }

        private bool Edited<T>(T value, T defaultValue)
        {
            return !ApplyDefaultValues && !Equals(value, defaultValue);
        }
    
        /// <summary>Drops the target's validation errors (its values are reset).</summary>
        public void ClearAllValidationErrors() => ClearValidationErrors();

        /// <summary>The batch re-run's names of the target's adjustment: the midship target moment (and the
        /// aft shear target) with their rule values, the adjustment method and point, limits and sensitivities, each
        /// with its value before the user changed it and a flag that it was changed.</summary>
        [Newtonsoft.Json.JsonIgnore] public bool IsCSRSModel => IsMidshipModel;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> TargetBM => new LinkedAttribute<double>(ActualMBMidVBM, v => ActualMBMidVBM = v);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> OriginalTargetBM => new LinkedAttribute<double>(ActualMBMidVBMDefault, v => ActualMBMidVBMDefault = v);
        [Newtonsoft.Json.JsonIgnore] public bool IsTargetBMModified { get => IsAdjustmentMidVBMVisible; set => IsAdjustmentMidVBMVisible = value; }
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> TargetShear => new LinkedAttribute<double>(VSFTargetAft, v => VSFTargetAft = v);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> OriginalTargetShear => new LinkedAttribute<double>(VSFTargetAftDefault, v => VSFTargetAftDefault = v);
        [Newtonsoft.Json.JsonIgnore] public TargetSelection AdjustmentMethod => new TargetSelection(VSFAdjustMethod, v => VSFAdjustMethod = v);
        [Newtonsoft.Json.JsonIgnore] public TargetSelection OriginalAdjustmentMethod => new TargetSelection(VSFAdjustMethodDefault, v => VSFAdjustMethodDefault = v);
        [Newtonsoft.Json.JsonIgnore] public TargetSelection AdjPoint => new TargetSelection(VSFAdjustmentPosition, v => VSFAdjustmentPosition = v);
        [Newtonsoft.Json.JsonIgnore] public TargetSelection OriginalAdjPoint => new TargetSelection(VSFAdjustmentPositionDefault, v => VSFAdjustmentPositionDefault = v);
        [Newtonsoft.Json.JsonIgnore] public TargetSelection AdjSensitivity { get; } = new TargetSelection(null, null);
        [Newtonsoft.Json.JsonIgnore] public TargetSelection OriginalAdjSensitivity { get; } = new TargetSelection(null, null);
        [Newtonsoft.Json.JsonIgnore] public TargetSelection ShearAdjSensitivity { get; } = new TargetSelection(null, null);
        [Newtonsoft.Json.JsonIgnore] public TargetSelection OriginalShearAdjSensitivity { get; } = new TargetSelection(null, null);
        [Newtonsoft.Json.JsonIgnore] public TargetSelection TargetLocation => new TargetSelection(VSFAdjustmentPosition, v => VSFAdjustmentPosition = v);
        [Newtonsoft.Json.JsonIgnore] public TargetSelection OriginalTargetLocation => new TargetSelection(VSFAdjustmentPositionDefault, v => VSFAdjustmentPositionDefault = v);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> MinLimitBM { get; } = new DataAttribute<double>();
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> OriginalMinLimitBM { get; } = new DataAttribute<double>();
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> MaxLimitBM { get; } = new DataAttribute<double>();
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> OriginalMaxLimitBM { get; } = new DataAttribute<double>();
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> MinLimitShear { get; } = new DataAttribute<double>();
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> OriginalMinLimitShear { get; } = new DataAttribute<double>();
        [Newtonsoft.Json.JsonIgnore] public bool IsTargetShearModified { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool IsResetting { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool IsMinLimitBMModified { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool IsMaxLimitBMModified { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool IsAdjSensitivityModified { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool IsAdjustmentMethodModified { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool IsAdjPointModified { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool IsTargetLocationModified { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool IsShearAdjSensitivityModified { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool IsMinLimitShearModified { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool IsDefaultSettings { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool IsDirtyNoSave { get; set; }

        /// <summary>The target is the rule's again (no longer the adjusted one).</summary>
        public void ResetTargetSource() => IsLoadAdjusted = false;

        /// <summary>The limits follow the adjustment method (the plan level values).</summary>
        public void RefreshLimits() => UpdatePlanLevelValues();

        public RuleEngineHGT CreateRuleEngineHGT() => ToRuleEngineHGT();
    }

    /// <summary>A choice of a target (method, point, sensitivity, location) whose item is the target's own value where it has one.</summary>
    public sealed class TargetSelection
    {
        private object m_item;
        private readonly System.Action<string> m_set;

        public TargetSelection(object item, System.Action<string> set) { m_item = item; m_set = set; }

        public object SelectedItem { get => m_item; set { m_item = value; m_set?.Invoke(value?.ToString()); } }

        public object Location { get => SelectedItem; set => SelectedItem = value; }
}
}
