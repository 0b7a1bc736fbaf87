using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using System;
using System.Linq;
using System.Collections.Generic;


namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Model for Bulkhead Frame Table List
    /// </summary>
    public class BulkheadFrameTableModel : BaseItem
    {
        /// <summary>The tanker's transverse bulkheads (the centre tanks' table) and the bulker's frame table, as the hull girder shear assessment reads them.</summary>
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable TankerFrameTable => BHDDHOTInfo?.CentreTank;
        [Newtonsoft.Json.JsonIgnore] public BulkheadFrameTableModel BulkerFrameModel => this;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable FrameTable => BHDInfo;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<BHDFrameType> BulkheadFrameType => m_bhdFrametype;
        /// <summary>
        /// The BulkheadFrameTableModel of the open project's Root.
        /// </summary>
        public static BulkheadFrameTableModel Instance => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadFrameTableModel;

        private DataAttribute<BHDFrameType> m_bhdFrametype;
        private BHDFrameTable m_bhdInfo;
        private BHDFrameTableDHOT m_bhdDHOTInfo;

        private DateTime _lastUpdateTS;

        /// <summary>
        /// Constructor of Bulkhead Frame Table
        /// </summary>
        public BulkheadFrameTableModel()
        {
            // The frame type is validated through ValidateData and shown to the user as "BHD Frame
            // Type".
            m_bhdFrametype = RegisterNewProperty<BHDFrameType>("BHDFrameType", ValidateData, "BHD Frame Type");
        }

        /// <summary>
        /// Gets or sets the Bulkhead Frame Type
        /// </summary>
        public DataAttribute<BHDFrameType> BHDFrameType
        {
            get { return m_bhdFrametype; }
            set
            {
                // Replacing the attribute does not register the new instance, so the new value
                // carries whatever registration it was built with.
                m_bhdFrametype = value;
            }
        }

        /// <summary>
        /// Gets or sets the Bulkhead Value
        /// </summary>
        public BHDFrameTable BHDInfo
        {
            get { return m_bhdInfo; }
            // A state change is raised on every assignment, including null or an unchanged value.
            set { m_bhdInfo = value; OnCollectionChanged(this, value); }
        }


        /// <summary>
        /// Gets or sets the Bulkhead DHOT Value
        /// </summary>
        public BHDFrameTableDHOT BHDDHOTInfo
        {
            get { return m_bhdDHOTInfo; }
            set { m_bhdDHOTInfo = value; OnCollectionChanged(this, value); }
        }

        /// <summary>
        /// Gets or sets value for last updated time stamp
        /// </summary>
        public override DateTime LastUpdateTS
        {
            get { return _lastUpdateTS; }
            set
            {
                _lastUpdateTS = value;
                // Any timestamp earlier than the current time is replaced with DateTime.Now unless
                // automation is enabled. Future timestamps are kept as given. For example, setting
                // yesterday's date stores the moment of the call, but with automation on it stays
                // as yesterday.
                if (DateTime.Compare(_lastUpdateTS, DateTime.Now) < 0)
                {
                    if (!CsrsFrameworkHelper.DisableTSDateCheck())
                    {
                        _lastUpdateTS = DateTime.Now;
                    }                    
                }
            }
        }

        /// <summary>
        /// Do validations for dependent attributes by calling
        /// writing code in this method
        /// </summary>
        protected override void AddDependentValidations()
        {
            // Providing the display name of class member - FrameNumber in the current Entity and in the dependent entity FrameTableModel
            AddDependentValidation(base.GetType().Name + "-FrameNumber", typeof(FrameTableModel).Name + "-StartFrame");
            // The same validator is registered under the FrameNumber key once for each serial
            // dependency, first for StartFrame and then for EndFrame of FrameTableModel. Changes
            // to either frame bound therefore revalidate this model.
            AddRule(base.GetType().Name + "-FrameNumber", DependentPropertyValidator.Validate, true);
            AddDependentValidation(base.GetType().Name + "-FrameNumber", typeof(FrameTableModel).Name + "-EndFrame");
            AddRule(base.GetType().Name + "-FrameNumber", DependentPropertyValidator.Validate, true);
            // BHDInfo is tied to the rule length in PrincipleParticularsModel, so a changed rule
            // length revalidates the bulkhead table.
            AddDependentValidation(base.GetType().Name + "-BHDInfo", typeof(PrincipleParticularsModel).Name + "-RuleLength");
            AddRule(base.GetType().Name + "-BHDInfo", DependentPropertyValidator.Validate, true);
            
        }

        /// <summary>
        /// Get dependant object instance for model
        /// Use this method in only model of properties having dependant validations
        /// </summary>
        /// <returns>
        /// dependant model resolved from dependency
        /// </returns>

        public override BaseItem GetDependentModel()
        {
            // Get and return the dependant model resolved from dependency
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // The dependent model is the frame table held by the Root resolved from the container,
            // matching the FrameTableModel keys registered above.
            return root.FrameTableModel;
        }

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            //Validating the model instance, resetting and repopulating the validation result  list
            // if model is valid invoking IsValid method for every attribute of class,model and item
            if (ValidateData())
            {
                // This branch runs only when the frame type is applicable and both BHDInfo and its
                // Bulkhead list exist. An applicable type with a null BHDInfo or Bulkhead falls
                // through to the final else branch and is not rejected here.
                if (this.BHDFrameType.Value != Csrs.Common.CommonEntities.Enumeration.BHDFrameType.NotApplicable && this.BHDInfo != null && this.BHDInfo.BHCollection != null)
                {
                    if (this.BHDInfo.BHCollection.Count == 0)
                    {
                        //CSRS-15134 - Method to fetch display name of model to handle language translation 
                        string msg = "Please provide " + CsrsFrameworkHelper.GetLocalizedDisplayNameForModel(this.GetType().Name) + " details in " + CsrsFrameworkHelper.GetLocalisedDisplayNameForProperty(this.GetType().Name) + " before proceeding further";
                        // The error names the parent item's type, so CsrsParentItem must be set
                        // before validation. If it is null, this line throws
                        // NullReferenceException instead of recording a violation.
                        CsrsValidationError error = new CsrsValidationError(this.GetType().Name, null, msg, this.CsrsParentItem.GetType().Name);
                        LogError(error);
                        return false;
                    }

                    if (this.BHDInfo.BHCollection.Count > 0)
                    {
                        // Validation stops at the first bulkhead without a start frame, so at most
                        // one error is added per call.
                        foreach (var Bl in this.BHDInfo.BHCollection.Take(this.BHDInfo.BHCollection.Count))
                        {
                            // StartFrame.Value is nullable. An entered row whose start frame is
                            // left empty fails the whole model.
                            if (!Bl.FrameNumber.Nvalue.HasValue)
                            {
                                //CSRS-15134 - Method to fetch display name of model to handle language translation 
                                string msg = "Please provide " + CsrsFrameworkHelper.GetLocalizedDisplayNameForModel(this.GetType().Name) + " details in " + CsrsFrameworkHelper.GetLocalisedDisplayNameForProperty(this.GetType().Name) + " before proceeding further";
                                CsrsValidationError error = new CsrsValidationError(this.GetType().Name, null, msg, this.CsrsParentItem.GetType().Name);
                                LogError(error);
                                return false;
                            }

                        }
                    }
                }
                else if (this.BHDFrameType.Value == Csrs.Common.CommonEntities.Enumeration.BHDFrameType.NotApplicable)
                {
                    //If No bulkheads
                    if (this.BHDInfo != null && this.BHDDHOTInfo != null && this.BHDDHOTInfo.SideTank != null && this.BHDDHOTInfo.SideTank.BHCollection != null && this.BHDDHOTInfo.SideTank.BHCollection.Count == 0 && this.BHDDHOTInfo.CentreTank != null && this.BHDDHOTInfo.CentreTank.BHCollection != null && this.BHDDHOTInfo.CentreTank.BHCollection.Count == 0)
                    {
                        //CSRS-15134 - Method to fetch display name of model to handle language translation 
                        string msg = "Please provide " + CsrsFrameworkHelper.GetLocalizedDisplayNameForModel(this.GetType().Name) + " details in " + CsrsFrameworkHelper.GetLocalisedDisplayNameForProperty(this.GetType().Name) + " before proceeding further";
                        CsrsValidationError error = new CsrsValidationError(this.GetType().Name, null, msg, this.CsrsParentItem.GetType().Name);
                        LogError(error);
                        return false;
                    }
                  
                    //Check start frames of bulkheads
                    if (this.BHDInfo != null && this.BHDDHOTInfo != null && this.BHDDHOTInfo.SideTank != null && this.BHDDHOTInfo.SideTank.BHCollection != null && this.BHDDHOTInfo.SideTank.BHCollection.Count > 0)
                    {
                        // With the NotApplicable frame type, both the bulkhead and DHOT lists are
                        // checked. Only the case where both are empty was rejected above, so one
                        // empty list is accepted as long as the other is filled.
                        foreach (var Bl in this.BHDDHOTInfo.SideTank.BHCollection.Take(this.BHDDHOTInfo.SideTank.BHCollection.Count))
                        {
                            if (!Bl.FrameNumber.Nvalue.HasValue)
                            {
                                //CSRS-15134 - Method to fetch display name of model to handle language translation 
                                string msg = "Please provide " + CsrsFrameworkHelper.GetLocalizedDisplayNameForModel(this.GetType().Name) + " details in " + CsrsFrameworkHelper.GetLocalisedDisplayNameForProperty(this.GetType().Name) + " before proceeding further";
                                CsrsValidationError error = new CsrsValidationError(this.GetType().Name, null, msg, this.CsrsParentItem.GetType().Name);
                                LogError(error);
                                return false;
                            }

                        }
                    }

                    //Check start frames of DHOT bulkheads
                    if (this.BHDInfo != null && this.BHDDHOTInfo != null && this.BHDDHOTInfo.CentreTank != null && this.BHDDHOTInfo.CentreTank.BHCollection != null && this.BHDDHOTInfo.CentreTank.BHCollection.Count >0)
                    {
                        // DHOT bulkheads follow the same rule as the plain bulkheads: each needs a
                        // start frame, and the first missing one ends validation.
                        foreach (var Bl in this.BHDDHOTInfo.CentreTank.BHCollection.Take(this.BHDDHOTInfo.CentreTank.BHCollection.Count))
                        {
                            if (!Bl.FrameNumber.Nvalue.HasValue)
                            {
                                //CSRS-15134 - Method to fetch display name of model to handle language translation 
                                string msg = "Please provide " + CsrsFrameworkHelper.GetLocalizedDisplayNameForModel(this.GetType().Name) + " details in " + CsrsFrameworkHelper.GetLocalisedDisplayNameForProperty(this.GetType().Name) + " before proceeding further";
                                CsrsValidationError error = new CsrsValidationError(this.GetType().Name, null, msg, this.CsrsParentItem.GetType().Name);
                                LogError(error);
                                return false;
                            }

                        }
                    }
                }
                else
                {
                    // This is reached when the frame type is applicable but BHDInfo or its
                    // Bulkhead list is null. The instance is only tracked, and the result then
                    // depends on the tracker's existing failures.
                    CsrsFrameworkHelper.TrackBulkheadNonBulkheadInstance(this.GetType().Name);
                }

                //Inform the caller that entity in-memory is valid
                return !HaveErrors();
            }
            // If ValidateData fails, no bulkhead checks run and no bulkhead error is added here.
            return false;
        }

        #region Names the stiffener local scantling reads
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<BHDFrameType> BulkHeadFrameType => BHDFrameType;
        /// <summary>The bulkhead frame table of one bulkhead row (its cargo holds).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public BHDFrameTable BHDFrameOneBHD => BHDInfo;
        /// <summary>The table of the two rows: centre tanks (CargoHold) and side tanks (PartialCargoHold).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public BHDFrameTableDHOT BHDFrameTwoBHD => BHDDHOTInfo;
        // The names the shear flow calculator reads: the frame type, the holds of the one-bulkhead table and those of
        // the centre tanks.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<BHDFrameType> AftBulkHeadFrame => BHDFrameType;
        [Newtonsoft.Json.JsonIgnore] public BulkheadFrameTableModel MidFrame => this;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable CargoHold615PAPS => BHDInfo;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable CargoHold615AftPAPS => BHDDHOTInfo?.CentreTank;
        #endregion
        // The forms the internal pressure rules (017 InternalPressure.PressureTable) read: the frame type, and
        // the cargo holds foremost first or aftmost first.
        public BHDFrameType GetBHDFrameDesignation() => BHDFrameType.Value;
        /// <summary>The bulkhead frame table screen's names: the holds of the main table, of the centre tank and of the
        /// side (double hull) tank tables of a double hull oil tanker, the table type, and whether the project is being read.</summary>
        [Newtonsoft.Json.JsonIgnore] public Csrs.Common.StructuralObjects.ObservableCollectionExtention<CargoHold> BulkheaderFrameTableList => BHDInfo?.CHCollection;
        [Newtonsoft.Json.JsonIgnore] public Csrs.Common.StructuralObjects.ObservableCollectionExtention<CargoHold> BulkheaderFrameTableDHOTList => BHDDHOTInfo?.CentreTank?.CHCollection;
        [Newtonsoft.Json.JsonIgnore] public Csrs.Common.StructuralObjects.ObservableCollectionExtention<CargoHold> BulkheaderDHFrameTableList => BHDDHOTInfo?.SideTank?.CHCollection;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameType EnumBulkType => BHDFrameType.Value;
        [Newtonsoft.Json.JsonIgnore] public bool IsLoadingData => _onSerializingorDeserializing;
        /// <summary>The web frame table's names: the cargo bulkheads (the main table's), the girder ones (the centre tank
        /// table's of a double hull oil tanker), and the table's frame type.</summary>
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable AftBulkHead => BHDInfo;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTableDHOT GirderData => BHDDHOTInfo;
        [Newtonsoft.Json.JsonIgnore] public BulkheadFrameTableModel FrameData => this;
        [Newtonsoft.Json.JsonIgnore] public BulkheadFrameKind FrameType => new BulkheadFrameKind(this);
        /// <summary>The minimum still water shear force's names (017 HullGirderShearAssessment.MinStillWaterShear): the table of the transverse
        /// bulkheads and their holds (the centre tanks' of a tanker, else the main table, as HullGirderShearAssessment.PermissibleShearForces picks them) and the double hull
        /// tables (centre and side tanks).</summary>
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable FrameInPuts => BHDFrameType.Value == Csrs.Common.CommonEntities.Enumeration.BHDFrameType.TANKER_TRANSVERSE || BHDFrameType.Value == Csrs.Common.CommonEntities.Enumeration.BHDFrameType.TANKER_OBLIQUE ? TankerFrameTable : BHDInfo;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTableDHOT CrossSection => BHDDHOTInfo;
        /// <summary>The compartment screen's names: the holds' table (its midship holds), the double hull tables (centre
        /// tanks as the lightship holds, side tanks as the dynamic ones) and the frame setting holding the table's kind.</summary>
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable Midship => BHDInfo;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTableDHOT LightshipMidship => BHDDHOTInfo;
        [Newtonsoft.Json.JsonIgnore] public BulkheadFrameTableModel FrameSetting => this;
        /// <summary>The table and its holds as the compartment information screen's content step names them (the bulkheads' holds both).</summary>
        [Newtonsoft.Json.JsonIgnore] public BulkheadFrameTableModel BHDFT => this;
        [Newtonsoft.Json.JsonIgnore] public BulkheadFrameTableModel BulkheadData => this;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable CargoHolds => BHDInfo;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable BulkheadPtCollection => BHDInfo;
        /// <summary>The tables as the compartment information screen's start step names them: the holds' table, the double hull
        /// tables (main: centre tanks, additional: side tanks) and the settings holding the table's kind.</summary>
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable BHD_FRM_DATA_TABLE => BHDInfo;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTableDHOT BHD_FRM_SUB_TABLES => BHDDHOTInfo;
        [Newtonsoft.Json.JsonIgnore] public BulkheadFrameTableModel BHD_FRM_SETTINGS => this;
        /// <summary>The count warnings' names: the hold table and the double hull tank tables.</summary>
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable CargoHoldFrame => BHDInfo;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTableDHOT TankFrames => BHDDHOTInfo;
        public IEnumerable<CargoHold> GetForwardCargoHoldComp() => (BHDInfo?.CHCollection ?? Enumerable.Empty<CargoHold>()).OrderByDescending(h => h.StartFrame.Value);
        public IEnumerable<CargoHold> GetAftCargoHoldComp() => (BHDInfo?.CHCollection ?? Enumerable.Empty<CargoHold>()).OrderBy(h => h.StartFrame.Value);
    }

    /// <summary>
    /// The table's frame type, compared as the type itself, and (BulkheadType) the tanks abreast it tables for the
    /// minimum still water shear force: LBT_LBT where centre and side tanks are both tabled (three abreast), else
    /// LBD_NA (two abreast).
    /// </summary>
    public struct BulkheadFrameKind
    {
        private readonly BulkheadFrameTableModel m_table;
        public BulkheadFrameKind(BulkheadFrameTableModel table) { m_table = table; }
        public BHDFrameType Type => m_table.BHDFrameType.Value;
        public BHDFrameType Value => Type;
        public BHDFrameType BulkheadType => m_table.BHDDHOTInfo?.SideTank?.CHCollection?.Count > 0 && m_table.BHDDHOTInfo.CentreTank?.CHCollection?.Count > 0 ? BHDFrameType.LBT_LBT : BHDFrameType.LBD_NA;
        public static implicit operator BHDFrameType(BulkheadFrameKind kind) => kind.Type;
        public static bool operator ==(BulkheadFrameKind kind, BHDFrameType type) => kind.Type == type;
        public static bool operator !=(BulkheadFrameKind kind, BHDFrameType type) => kind.Type != type;
        public override bool Equals(object obj) => obj is BHDFrameType type && Type == type;
        public override int GetHashCode() => Type.GetHashCode();
    }
}
