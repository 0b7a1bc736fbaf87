/*
 * Checks and holds one end constraint, aft or forward, of a boundary-condition model: its frame,
 * node, neutral axis height, shear area and moment of inertia. Each such value lives in an
 * attribute registered with ValidateData, and ValidateObject routes each validation through
 * ValidateProperty. ValidateProperty reads the shared Root on every call: the conditions entry for
 * this model type, the watertight frame list, the bulkhead frames and the frame properties. From
 * these it works out the frame range allowed for this end and records at most one error per
 * property key. Alias properties hand out the same attribute objects under a second set of names,
 * and CurrentState builds a snapshot of the values on each read.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModel.Entities
{

    public class BoundaryConstraints : BaseItem
    {
        DataAttribute<Int32?> m_NodeId;
        DataAttribute<Boolean> m_IsEndBeam;
        DataAttribute<Boolean> m_IsLongitudinalConstraint;
        /// <summary>
        /// NDataAttribute fields come from RegisterNewNullProperty, and validation uses their
        /// Nvalue.HasValue to tell a value that was never entered.
        /// </summary>
        NDataAttribute<Double> m_NeutralAxisHeight;
        NDataAttribute<Int32> m_FrameNumber;
        DataAttribute<ModelType> m_ModelType;
        NDataAttribute<Double> m_ShearArea;
        NDataAttribute<Double> m_MomentOfInertia;
        DataAttribute<Double> m_DistanceFromAP;

        /// <summary>
        /// Not created here, so LstDOF stays null until a list is assigned.
        /// </summary>
        List<Int32> m_LstDOF;
        /// <summary>
        /// Not a registered attribute: it raises no change notice. It still decides UniqueID, the
        /// aft or forward branch of validation and the error keys.
        /// </summary>
        ConstraintType m_ConstraintType;

        #region Properties
        /// <summary>
        /// Resolved from the container on each read; nothing is cached.
        /// </summary>
        Root m_Root
        {
            get
            {
                return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            }
        }

        /// <summary>
        /// Two constraints of the same type get the same ID, for example both AFT ones. Without
        /// JsonIgnore, Newtonsoft would serialize this public property.
        /// </summary>
        [JsonIgnore]
        public override string UniqueID
        {
            get
            {
                return this.ConstraintType.ToString();
            }
        }

        /// <summary>
        /// Unlike most setters here, IsEnd and IsLongitudinalConstraint raise no
        /// NotifyPropertyChanged when replaced.
        /// </summary>
        public DataAttribute<Boolean> IsEnd
        {
            get
            {
                return this.m_IsEndBeam;
            }
            set
            {
                this.m_IsEndBeam = value;
            }
        }

        public DataAttribute<Boolean> IsLongitudinalConstraint
        {
            get
            {
                return this.m_IsLongitudinalConstraint;
            }
            set
            {
                this.m_IsLongitudinalConstraint = value;
            }
        }

        public DataAttribute<Int32?> NodeId
        {
            get
            {
                return this.m_NodeId;
            }
            set
            {
                this.m_NodeId = value;
                NotifyPropertyChanged(nameof(NodeId));
            }
        }

        public NDataAttribute<Double> NeutralAxisHeight
        {
            get
            {
                return this.m_NeutralAxisHeight;
            }
            set
            {
                this.m_NeutralAxisHeight = value;
                NotifyPropertyChanged(nameof(this.NeutralAxisHeight));
            }
        }

        public List<int> LstDOF
        {
            get
            {
                return this.m_LstDOF;
            }
            set
            {
                this.m_LstDOF = value;
            }
        }

        public NDataAttribute<Int32> FrameNumber
        {
            get
            {
                return this.m_FrameNumber;
            }
            set
            {
                this.m_FrameNumber = value;
                NotifyPropertyChanged(nameof(this.FrameNumber));
            }
        }

        public DataAttribute<ModelType> ModelTypeEnum
        {
            get
            {
                return this.m_ModelType;
            }
            set
            {
                this.m_ModelType = value;
                this.NotifyPropertyChanged("ModelTypeEnum");
            }
        }

        public NDataAttribute<Double> ShearArea
        {
            get
            {
                return this.m_ShearArea;
            }
            set
            {
                this.m_ShearArea = value;
                this.NotifyPropertyChanged(nameof(this.ShearArea));
            }
        }

        public NDataAttribute<Double> MomentOfInertia
        {
            get
            {
                return this.m_MomentOfInertia;
            }
            set
            {
                this.m_MomentOfInertia = value;
                this.NotifyPropertyChanged(nameof(this.MomentOfInertia));
            }
        }
        public DataAttribute<Double> DistanceFromAP
        {
            get
            {
                return this.m_DistanceFromAP;
            }
            set
            {
                this.m_DistanceFromAP = value;
                NotifyPropertyChanged(nameof(this.DistanceFromAP));
            }
        }

        public Boolean IsForeMost()
        {
            return this.ModelTypeEnum.Value == Csrs.Common.CommonEntities.Enumeration.ModelType.FOREMOST;
        }

        public ConstraintType ConstraintType
        {
            get
            {
                return this.m_ConstraintType;
            }
            set
            {
                this.m_ConstraintType = value;
            }
        }

        /// <summary>
        /// Set by SetCalculatedState and left as taken while the attributes change afterwards.
        /// </summary>
        public BoundaryConditionsState CalculatedState { set; get; }

        /// <summary>The frame of the model's other end, and whether the end was edited on the screen.</summary>
        [JsonIgnore]
        public NDataAttribute<Int32> PairedFrameNumber { get; } = new NDataAttribute<Int32>();

        [JsonIgnore]
        public bool IsBCTabModified { get; set; }

        /// <summary>The batch re-run's names: whether the end's neutral axis lies forward of the centreline, and whether its computation is saved.</summary>
        [JsonIgnore]
        public bool IsForwardOfCenterline { get; set; }
        [JsonIgnore]
        public bool IsComputationSaved { get; set; }
        /// <summary>The batch re-run's names of the end (an aft end): its frame and the other end's, its neutral axis height
        /// (the horizontal shear value), shear area (torsion), moment of inertia (vertical force), and its vertical shear.</summary>
        [JsonIgnore]
        public NDataAttribute<Int32> AftFrameNo => FrameNumber;
        /// <summary>
        /// Each alias returns the very attribute object of its source property, so a write through
        /// FwdFrameNo changes PairedFrameNumber. JsonIgnore stops the alias from being serialized a
        /// second time.
        /// </summary>
        [JsonIgnore]
        public NDataAttribute<Int32> FwdFrameNo => PairedFrameNumber;
        [JsonIgnore]
        public NDataAttribute<Double> HShearVals => NeutralAxisHeight;
        [JsonIgnore]
        public NDataAttribute<Double> MytN => ShearArea;
        [JsonIgnore]
        public NDataAttribute<Double> VerticalWTForce => MomentOfInertia;
        /// <summary>
        /// Unlike the other aliases, VShear has storage of its own; it is neither registered for
        /// validation nor part of CurrentState.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<Double> VShear { get; } = new DataAttribute<Double>();
        /// <summary>The batch re-run's names of a forward end's loads: as the aft end's (HShearVals, MytN, VerticalWTForce), and a second load.</summary>
        [JsonIgnore]
        public NDataAttribute<Double> LoadValue => NeutralAxisHeight;
        /// <summary>
        /// Separate nullable storage, not registered for validation and not in CurrentState.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<Double?> OneThanLoadValue { get; } = new DataAttribute<Double?>();
        /// <summary>
        /// TwoThanLoadNegValue and ThreeThanLoad share objects with MytN and VerticalWTForce,
        /// through ShearArea and MomentOfInertia.
        /// </summary>
        [JsonIgnore]
        public NDataAttribute<Double> TwoThanLoadNegValue => ShearArea;
        [JsonIgnore]
        public NDataAttribute<Double> ThreeThanLoad => MomentOfInertia;

        [JsonIgnore]
        public BoundaryConditionsState CurrentState
        {
            get
            {
                // A missing node is stored in the snapshot as 0, so a null NodeId and a node 0
                // give equal node values.
                int id = this.NodeId.Value ?? 0;

                return new BoundaryConditionsState(this.FrameNumber.Value,
                    id,
                    this.NeutralAxisHeight.Value, this.ShearArea.Value,
                    this.MomentOfInertia.Value);
            }
        }

        #endregion Properties

        /// <summary>
        /// Only these registered properties go through ValidateData; IsEnd is never registered
        /// here and stays null until assigned, and ModelTypeEnum is registered first because it
        /// is read during validation.
        /// </summary>
        public BoundaryConstraints()
        {
            // ModelTypeEnum is registered first because ValidateProperty reads it for every key.
            this.m_ModelType = this.RegisterNewProperty<ModelType>(nameof(this.ModelTypeEnum), ValidateData, "Model Type");
            this.m_FrameNumber = this.RegisterNewNullProperty<Int32>("FrameNumber", ValidateData, "Frame Number");
            this.m_DistanceFromAP = this.RegisterNewProperty<Double>(nameof(this.DistanceFromAP), ValidateData, "Distance from AP");
            this.m_NeutralAxisHeight = this.RegisterNewNullProperty<Double>(nameof(this.NeutralAxisHeight), ValidateData, "Neutral Axis Height");
            this.m_NodeId = this.RegisterNewProperty<Int32?>(nameof(this.NodeId), ValidateData, "Node Id");
            this.m_IsLongitudinalConstraint = this.RegisterNewProperty<Boolean>(nameof(this.IsLongitudinalConstraint), ValidateData, "IsLongitudinalConstraintd");
            this.m_MomentOfInertia = this.RegisterNewNullProperty<Double>(nameof(this.MomentOfInertia), ValidateData, "Moment Of Inertia");
            this.m_ShearArea = this.RegisterNewNullProperty<Double>(nameof(this.ShearArea), ValidateData, "Shear Area");

            this.AddValidationRules();
        }

        /// <summary>
        /// This is used while other expressions depend on this expression.
        /// When this is updated, notify expressions that depend on it to update.
        /// Also when removing validation rules make sure you account for them here so they stay in sync.
        /// </summary>
        void AddValidationRules()
        {
            // Groups the names of the three attributes that ValidateProperty checks by key.
            AddGroupOfDependents(new string[]
           {
                m_FrameNumber.Name,
                m_NeutralAxisHeight.Name,
                m_NodeId.Name
           });
        }

        /// <summary>
        /// Override the base Validate Error Info.
        /// </summary>
        /// <param name="key">Property Name</param>
        /// <param name="ErrorInfo" >Validation Error</param>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The key must name a public property of this type. If it names none, GetProperty
            // returns null and GetValue throws. ErrorInfo goes by ref, so an error built below
            // replaces the one that base validation receives.
            ValidateProperty(ref key, GetType().GetProperty(key).GetValue(this) as IDataAttribute, ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }

        void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            Boolean isCheckForeModel = false;
            // A FOREMOST model swaps which end needs a node and narrows the forward range.
            if (this.ModelTypeEnum.Value == Csrs.Common.CommonEntities.Enumeration.ModelType.FOREMOST)
                isCheckForeModel = true;
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

            var conditionsModel = root.BoundaryConditionsModel.BoundaryConditionsDataModel;
            string sourceType;

            sourceType = this.ModelTypeEnum.Value.ToString() + this.ConstraintType.ToString();

            // With no conditions model, or no entry whose MODEL_TYPE matches the enum's name, no
            // check runs and ErrorInfo keeps its incoming value.
            if (conditionsModel != null)
            {
                var conditionsDataModel = conditionsModel.Where(x => x.MODEL_TYPE == this.ModelTypeEnum.Value.ToString()).FirstOrDefault();

                if (conditionsDataModel != null)
                {
                    FrameRange validValues = new FrameRange();

                    // Runs on every validation, before the aft and fore constraint entries are
                    // read from the same conditions entry.
                    conditionsDataModel.ConstraintsChanged(false);

                    // The aft and fore entries come from the shared conditions entry, not from
                    // this instance. The ordering check compares those two entries, whichever end
                    // is being validated.
                    var constraints = conditionsDataModel.AftConstraints;

                    var foreConstraints = conditionsDataModel.ForeConstraints;

                    // The first and last watertight frames bound the aft and forward ranges. An
                    // empty list makes First throw.
                    var frameNumbers = ValidationSupportAPI.GetActivatedFEModel().FEFrameNumbersWatertight;
                    var minApFrm = frameNumbers.First();
                    var maxApFrm = frameNumbers.Last();

                    // Bulkhead frames are worked out again before being read, so Max and Min see
                    // the current set. An empty set makes them throw.
                    root.FramePropertyModel.DetermineBHDFrames();

                    validValues.MaxBHDFrame = root.FramePropertyModel.BHDFrames.ToList().Max();
                    var minBDFrm = root.FramePropertyModel.BHDFrames.ToList().Min();

                    // The web frame numbers are used only for the foremost forward lower bound.
                    var allWebFrames = new List<int>(root.FramePropertyModel.FramePropertyDataModels.
                        ToList().Where(fl => fl.IsWebFrame).
                        ToList().Select(fl => fl.FrameNumber));

                    var allFractionFrames = root.FramePropertyModel.FramePropertyDataModels.Where(x => x.IsFractional).OrderBy(frm => frm.FrameNumber).ToList();

                    string verifyStatementFrm = "";
                    string verifyStatement = "";
                    Boolean isCheckNode = false;
                    Boolean isShowRange = false;

                    /* gett min and max frame based on fore or aft */

                    if (this.ConstraintType == ConstraintType.AFT)
                    {
                        verifyStatementFrm = "A";
                        // Inserted into the error messages as "aft" or "forward".
                        verifyStatement = "aft";

                        // Aft range example: watertight frames 5..180 and bulkhead frames 20 and
                        // 150 give an aft range of 5 to 20 inclusive.
                        validValues.minFrm = minApFrm;
                        validValues.maxFrm = minBDFrm;

                        // An aft end needs a node only in a foremost model. A forward end needs
                        // one only in any other model.
                        if (isCheckForeModel)
                        {
                            isCheckNode = true;
                        }

                    }
                    else
                    {
                        verifyStatementFrm = "F";
                        verifyStatement = "forward";

                        // Forward range example: with the same frames it is 150 (the highest
                        // bulkhead) to 180.
                        validValues.minFrm = validValues.MaxBHDFrame;
                        validValues.maxFrm = maxApFrm;

                        if (!isCheckForeModel)
                        {
                            isCheckNode = true;
                        }
                        else
                        {
                            // Takes the second-smallest web frame after the highest bulkhead. With
                            // web frames 152, 156 and 160 after bulkhead 150 the range becomes 156
                            // to 180, and the message gives these numbers. ElementAt throws if
                            // fewer than two such frames exist.
                            validValues.minFrm = allWebFrames.Where(validValues.IsAfterBulkhead).OrderBy(x => x).ElementAt(1);
                            isShowRange = true;
                        }
                    }

                    /* To decide whether current frame lies within the valid range or not */
                    Func<int, bool> IsFractionalFrame = validValues.IsWithinRange;

                    // IsFractionalFrame, despite its name, is the inclusive range test of
                    // validValues, chosen by the branch above.
                    if (String.Compare(key, m_FrameNumber.Name) == 0)
                    {
                        if (!this.m_FrameNumber.Nvalue.HasValue)
                        {
                            // The message names the end as "aft" or "forward". The HasValue checks
                            // below are then skipped, so a missing frame gets only this error.
                            string errorCode = string.Format(CsrsFrameworkHelper.GetErrorMessage("GBC0010"), verifyStatement);
                            ErrorInfo = new CsrsValidationError(m_FrameNumber.Name, "", errorCode, "BoundaryConditionsModel", true, EnumErrorType.Error, EnumErrorCategory.BHDerrors, "", "", Csrs.Common.AppContext.Current.ModelID);
                        }

                        if (this.m_FrameNumber.Nvalue.HasValue)
                        {
                            // May be null when the frame has no frame-property entry; the
                            // fractional check below handles that case.
                            var fractionalFrame = root.FramePropertyModel.FramePropertyDataModels.FirstOrDefault(x => x.FrameNumber == this.m_FrameNumber.Nvalue.Value);

                            // The checks run in order and only the first failing one records an
                            // error. Only the range failure is Critical; the rest are Error.
                            if (!IsFractionalFrame(this.m_FrameNumber.Nvalue.Value))
                            {
                                var validationMessage = "value must be between " + verifyStatement + " end frame and bulkhead frame.";

                                if (isShowRange)
                                {
                                    validationMessage = "value must be between " + validValues.minFrm.ToString() + " and " + validValues.maxFrm.ToString();
                                }

                                // The second argument joins type and frame, for example "AFT12".
                                ErrorInfo = new CsrsValidationError(m_FrameNumber.Name, this.ConstraintType.ToString() + this.m_FrameNumber.Value.ToString(), validationMessage, "BoundaryConditionsModel", true, EnumErrorType.Critical, EnumErrorCategory.BHDerrors, "", "", Csrs.Common.AppContext.Current.ModelID);
                            }
                            else if (!frameNumbers.Contains(this.m_FrameNumber.Nvalue.Value))
                            {
                                // Reached when the frame lies in range but is not one of the
                                // watertight frame numbers.
                                string message = string.Format(CsrsFrameworkHelper.GetErrorMessage("GBC0005"), this.m_FrameNumber.Nvalue.Value.ToString());
                                ErrorInfo = new CsrsValidationError(m_FrameNumber.Name, "", message, "BoundaryConditionsModel", true, EnumErrorType.Error, EnumErrorCategory.BHDerrors, "", "", Csrs.Common.AppContext.Current.ModelID);
                            }
                            else if (fractionalFrame == null || fractionalFrame.IsFractional)
                            {
                                // A frame with no frame-property entry gets the same error as a
                                // fractional one.
                                string message = string.Format(CsrsFrameworkHelper.GetErrorMessage("GBC0012"), this.m_FrameNumber.Nvalue.Value.ToString());
                                ErrorInfo = new CsrsValidationError(m_FrameNumber.Name, "", message, "BoundaryConditionsModel", true, EnumErrorType.Error, EnumErrorCategory.BHDerrors, "", "", Csrs.Common.AppContext.Current.ModelID);
                            }
                            else if (!root.FramePropertyModel.FramePropertyDataModels.Where(x => x.FrameNumber == this.m_FrameNumber.Nvalue.Value).FirstOrDefault().IsWebFrame)
                            {

                                // The lookup above is safe here, since the fractional check
                                // already ruled out a missing entry.
                                string errorCode = CsrsFrameworkHelper.GetErrorMessage("GBC0006");
                                ErrorInfo = new CsrsValidationError(m_FrameNumber.Name, this.ConstraintType.ToString() + this.m_FrameNumber.Value.ToString(), errorCode, "BoundaryConditionsModel", true, EnumErrorType.Error, EnumErrorCategory.BHDerrors, "", "", Csrs.Common.AppContext.Current.ModelID);
                            }
                            /* Aft constraint frame must lie before the fore constraint frame */
                            else if (foreConstraints.FrameNumber.Nvalue.HasValue && constraints.FrameNumber.Nvalue.HasValue)
                            {
                                // Equal frames also fail: aft 20 with fore 20 gives this error,
                                // aft 19 with fore 20 passes.
                                if (constraints.FrameNumber.Value >= foreConstraints.FrameNumber.Value)
                                {
                                    string condition = CsrsFrameworkHelper.GetErrorMessage("GBC0001");
                                    ErrorInfo = new CsrsValidationError(m_FrameNumber.Name, verifyStatement + constraints.FrameNumber.Value.ToString(), String.Format(condition), "BoundaryConditionsModel", true, EnumErrorType.Error, EnumErrorCategory.BHDerrors, "", "", Csrs.Common.AppContext.Current.ModelID);
                                }
                            }

                        }
                    }

                    /* if node is missing then show error */
                    if (String.Compare(key, m_NodeId.Name) == 0 && isCheckNode)
                    {
                        // Null, 0 and negative ids all count as missing. The return ends
                        // validation for this key.
                        if (m_NodeId.Value == null || m_NodeId.Value <= 0)
                        {
                            string errorCode = string.Format(CsrsFrameworkHelper.GetErrorMessage("GBC0009"), verifyStatement);
                            ErrorInfo = new CsrsValidationError(m_NodeId.Name, "", errorCode, "BoundaryConditionsModel", true, EnumErrorType.Error, EnumErrorCategory.BHDerrors, "", "", Csrs.Common.AppContext.Current.ModelID);
                            return;
                        }
                    }

                    /* if neutral axis height is missing then show error */
                    if (String.Compare(key, m_NeutralAxisHeight.Name) == 0)
                    {
                        // A missing height is an Error for either end; this check does not depend
                        // on the model type.
                        if (!this.m_NeutralAxisHeight.Nvalue.HasValue)
                        {
                            string errorCode = string.Format(CsrsFrameworkHelper.GetErrorMessage("GBC0008"), verifyStatement);
                            ErrorInfo = new CsrsValidationError(m_NeutralAxisHeight.Name, "", errorCode, "BoundaryConditionsModel", true, EnumErrorType.Error, EnumErrorCategory.BHDerrors, "", "", Csrs.Common.AppContext.Current.ModelID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the type from the given object, not from this one.
        /// </summary>
        ConstraintType GetIsAftOrFwdConstraints(BoundaryConstraints boundaryConstraints)
        {
            return boundaryConstraints.ConstraintType;
        }

        public void SetCalculatedState()
        {
            // Stores a new snapshot. Later edits to the attributes do not change it until this
            // method is called again.
            this.CalculatedState = this.CurrentState;
        }

        /// <summary>
        /// Holds the bounds worked out per validation call. Its methods serve as the predicates
        /// used above.
        /// </summary>
        internal sealed class FrameRange
        {
            public int MaxBHDFrame;
            public int minFrm;
            public int maxFrm;

            internal bool IsAfterBulkhead(int x)
            {
                // Strict: the highest bulkhead frame itself is not after the bulkhead.
                return x > MaxBHDFrame;
            }

            internal bool IsWithinRange(int frmNo)
            {
                // Inclusive at both ends: with 5..20, both 5 and 20 are within range.
                return frmNo >= minFrm && frmNo <= maxFrm;
            }
        }
    
        /// <summary>The transverse (Y) and vertical (Z) positions of the constraint, in mm, where set.</summary>
        public double? BoundaryConditionData_Y_Mm { get; set; }
        public double? BoundaryConditionData_Z_Mm { get; set; }
}
}
