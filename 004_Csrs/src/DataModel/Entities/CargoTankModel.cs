/*
 * Holds a ship's cargo tank rows (CTDHOTColl) and bulk carrier hold rows (CTBCColl) and checks
 * them for completeness. IsValid picks a rule set by the ship type it reads from the Root
 * container. For DHOT and Standard ships, each tank row passes when it is wholly empty, partially
 * filled in an allowed way, or fully valid; otherwise each required field left empty gets an
 * error. Standard ships on a metric basis also tie each row to the tanks of neighbouring and
 * nested holds from the bulkhead table and check their LocalAbuting values. Bulk carrier rows and
 * their per-loading-condition rows are checked by reflecting over their numeric data attributes,
 * with CheckNullForDataAttribute as the shared step that records and raises each error.
 */
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    ///  This Class holds the cargo tank and cargo hold collections and validates their data
    /// </summary>
    [Serializable]
    public class CargoTankModel : BaseItem
    {
        /// <summary>
        /// The CargoTankModel of the open project's Root.
        /// </summary>
        /// <summary>The cargo tank model the pump room's tanks are tabled in (the shear flow calculator's name).</summary>
        public static CargoTankModel PumpRoom() => Instance;
        /// <summary>
        /// Alias for CTDHOTColl, kept out of JSON so that only CTDHOTColl carries the collection
        /// when serialized.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public CargoTankDHOT TankInformation => CTDHOTColl;
        /// <summary>
        /// Resolves Root from the framework container on every access and returns its
        /// CargoTankModel, so it follows whichever Root is registered at call time, not this
        /// instance.
        /// </summary>
        public static CargoTankModel Instance => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CargoTankModel;

        #region Field(s)

        /// <summary>
        /// Backing store for CTDHOTColl: the tank information rows (TankInfoColl) and cargo tanks
        /// (CargoTankColl) read by the DHOT and Standard branches of IsValid.
        /// </summary>
        private CargoTankDHOT m_cTDHOTColl;

        /// <summary>
        /// Backing store for CTBCColl: the bulk carrier rule rows and the additional
        /// per-loading-condition holds read by the BulkCarrier branch of IsValid.
        /// </summary>
        private CargoHoldBC m_cTBCColl;
        /// <summary>
        /// Backing value for LastUpdateTS; its setter may replace the assigned value.
        /// </summary>
        private DateTime _lastUpdateTS;
        private bool m_checknavigation;

        #endregion

        #region Constructor

        public CargoTankModel()
            : base()
        {
            // Navigation checking starts off until it is set through CheckNavigation.
            m_checknavigation = false;
        }

        #endregion

        #region Properites(s)
        /// <summary>
        /// This will be the storage for CTDHOTColl object of CargoTankModel
        /// </summary>
        public CargoTankDHOT CTDHOTColl
        {
            get
            {
                return m_cTDHOTColl;
            }

            set
            {
                m_cTDHOTColl = value;
                // The field is assigned before the notification, so handlers that read CTDHOTColl
                // already see the new collection.
                this.OnCollectionChanged(this, value);
            }
        }

        /// <summary>The hold tables (CTBCColl), as the cargo hold view names them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public CargoHoldBC CargoHold => CTBCColl;

        /// <summary>
        /// This will be the storage for CTBCColl object of CargoTankModel 
        /// </summary>
        public CargoHoldBC CTBCColl
        {
            get
            {
                return m_cTBCColl;
            }

            set
            {
                m_cTBCColl = value;
                // As with CTDHOTColl, store first and then notify, so handlers read the new hold
                // collection.
                this.OnCollectionChanged(this, value);
            }
        }
        public override DateTime LastUpdateTS
        {
            get { return _lastUpdateTS; }
            set
            {

                _lastUpdateTS = value;
                // A timestamp earlier than now is replaced by DateTime.Now, unless an undo is in
                // progress (IsUndoProgress), in which case the given value is kept. A future value
                // is always kept. Example: assigning 10:00 at 10:05 stores 10:05.
                if (DateTime.Compare(_lastUpdateTS, DateTime.Now) < 0 && !Csrs.Common.AppContext.Current.IsUndoProgress)
                {
                    _lastUpdateTS = DateTime.Now;
                }

            }
        }
        public bool CheckNavigation
        {
            get
            {
                return m_checknavigation;
            }

            set
            {
                m_checknavigation = value;
            }
        }
        #endregion

        #region Method(s)

        /// <summary>
        /// The validator the cargo hold rows (CHRuleDefine, CHAdditional) check their input with.
        /// </summary>
        public CargoTankValidator CreateCargoTankValidator()
        {
            // Each call builds a new validator bound to this model; none is cached here.
            return new CargoTankValidator(this);
        }

        protected override void AddDependentValidations()
        {
            // Registers that this model's Hold ID depends on the bulkhead table's BHDFrameType,
            // then attaches DependentPropertyValidator to that key. The key prefix comes from the
            // runtime type name, so a subclass would register under its own name.
            AddDependentValidation(this.GetType().Name + "-Hold ID", typeof(BulkheadFrameTableModel).Name + "-BHDFrameType");
            this.AddRule(this.GetType().Name + "-Hold ID", DependentPropertyValidator.Validate, true);
        }

        /// <summary>
        /// To Validate the Complete CargoTankModel.
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            // Only isMandatoryDataAttAreOk, isEmptyDependentDataAttAreOk, isHoldDataValid and
            // isLoadingConditionDataValid decide the return value. The other flags classify the
            // current row and are overwritten for each row.
            bool isCompleteFilledHoldDataAttributesAreOk = true; // bool to check all hold data attributes are valid
            bool isTotalWeightAreOk = true; // bool to check the weights are valid
            bool isCompleteEmptyHoldDataAttributesAreOk = true; // bool to check all hold data attributes are empty
            bool isPartialHoldDataAttributesAreOk = true;
            bool isMandatoryDataAttAreOk = true;
            bool isEmptyDependentDataAttAreOk = true; //bool to check Empty Validation Data Attributes
            bool isHoldDataValid = true;
            bool isLoadingConditionDataValid = true;
            bool isLocalAbuttingValid = false;
            // One-based loading condition number, used only in error messages.
            int LoadingConditionNumber = 0; // holds the LC number presently we are iterating.
            // Resolved once and used for the ship type and, in the Standard branch, for the
            // bulkhead table.
            Root _rootobj = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

            // A ship type other than DHOT, Standard or BulkCarrier runs no branch, so the method
            // returns true.
            if (_rootobj.PrincipleParticularsModel.ShipType() == ShipType.DHOT)
            {
                foreach (TankInformation _item in CTDHOTColl.TankInfoColl)
                {
                    // A row counts as empty when both weights and Breadth are null and it is not
                    // non-prismatic.
                    isCompleteEmptyHoldDataAttributesAreOk = _item.BallastWeight.Value == null && _item.Breadth.Value == null &&
                        _item.CargoWeight.Value == null && !_item.NonPrismatic.Value;

                    // In this branch the filled case checks only the two weights (plus BLocal
                    // below), not Breadth.
                    isTotalWeightAreOk = _item.BallastWeight.IsValid && _item.CargoWeight.IsValid;

                    // Partial means only Breadth has been entered, or nothing at all; Breadth must
                    // then be valid.
                    isPartialHoldDataAttributesAreOk = _item.BallastWeight.Value == null &&
                        (_item.Breadth.IsValid || _item.Breadth.Value == null) &&
                        _item.CargoWeight.Value == null && !_item.NonPrismatic.Value;

                    // A non-prismatic row must also have a valid BLocal to count as filled.
                    if (_item.NonPrismatic.Value & isTotalWeightAreOk)
                    {
                        isTotalWeightAreOk = _item.BLocal.IsValid;
                    }

                    // If any of the three cases fits, the row's earlier broken rules are cleared
                    // and no error is added. Example: Breadth set to a valid value with both
                    // weights empty passes as partial.
                    if (isCompleteEmptyHoldDataAttributesAreOk | isTotalWeightAreOk | isPartialHoldDataAttributesAreOk)
                    {
                        _item.ClearAllBrokenRules();
                    }
                    else
                    {


                        // Errors are added only for empty fields; a field holding an invalid value
                        // adds no error here and does not change the result.
                        if (_item.BallastWeight.Value == null)
                        {
                            string _strErrMessage = "Ballast Weight " + CsrsFrameworkHelper.GetErrorMessage("G00074") + " at " + _item.HoldId.Value;
                            CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(_item.BallastWeight.ItemName(), null, _strErrMessage, "CargoTankModel"));
                            _item.BallastWeight.RaiseError();
                            isMandatoryDataAttAreOk = false;
                        }


                        if (_item.CargoWeight.Value == null)
                        {
                            string _strErrMessage = "Cargo Weight " + CsrsFrameworkHelper.GetErrorMessage("G00074") + " at " + _item.HoldId.Value;
                            CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(_item.CargoWeight.ItemName(), null, _strErrMessage, "CargoTankModel"));
                            _item.CargoWeight.RaiseError();
                            isMandatoryDataAttAreOk = false;

                        }

                        if (_item.Breadth.Value == null)
                        {
                            string _strErrMessage = "Breadth " + CsrsFrameworkHelper.GetErrorMessage("G00074") + " at " + _item.HoldId.Value;
                            CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(_item.Breadth.ItemName(), null, _strErrMessage, "CargoTankModel"));
                            _item.Breadth.RaiseError();
                            isMandatoryDataAttAreOk = false;
                        }

                        // BLocal is required only for non-prismatic rows.
                        if (_item.NonPrismatic.Value)
                        {
                            if (_item.BLocal.Value == null)
                            {
                                string _strErrMessage = "BLocal " + CsrsFrameworkHelper.GetErrorMessage("G00074") + " at " + _item.HoldId.Value;
                                CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(_item.BLocal.ItemName(), null, _strErrMessage, "CargoTankModel"));
                                _item.BLocal.RaiseError();
                                isMandatoryDataAttAreOk = false;
                            }
                        }

                    }
                }
            }
            else if (_rootobj.PrincipleParticularsModel.ShipType() == ShipType.Standard)
            {

                // Declared outside the row loop, so the NonPrismatic value read by reflection
                // carries over to later properties and later rows; it starts true.
                bool isNonPrismatic = true;

                foreach (TankInformation _item in CTDHOTColl.TankInfoColl)
                {

                    // The bulkhead table's frame type is read for each row and selects frame basis
                    // or metric basis rules.
                    if (_rootobj.BulkheadFrameTableModel.BHDFrameType.Value == BHDFrameType.FrameBasis)// Frame Basis
                    {

                        // Empty: no weights, no Breadth and not non-prismatic.
                        isCompleteEmptyHoldDataAttributesAreOk = _item.CargoWeight.Value == null &&
                            (_item.BallastWeight.Value == null && !_item.NonPrismatic.Value) && _item.Breadth.Value == null;

                        // Unlike the DHOT branch, the filled case here also requires Breadth to be
                        // valid.
                        isCompleteFilledHoldDataAttributesAreOk = _item.CargoWeight.IsValid && _item.BallastWeight.IsValid && _item.Breadth.IsValid;

                        isPartialHoldDataAttributesAreOk = _item.CargoWeight.Value == null && _item.BallastWeight.Value == null &&
                            !_item.NonPrismatic.Value && (_item.Breadth.IsValid || _item.Breadth.Value == null);

                        if (_item.NonPrismatic.Value & isCompleteFilledHoldDataAttributesAreOk)
                        {
                            isCompleteFilledHoldDataAttributesAreOk = _item.BLocal.IsValid;
                        }

                        // The continue skips the HasModelError check after the basis branches, so
                        // a passing row is only cleared.
                        if (isCompleteFilledHoldDataAttributesAreOk | isCompleteEmptyHoldDataAttributesAreOk | isPartialHoldDataAttributesAreOk)
                        {
                            _item.ClearAllBrokenRules();
                            continue;
                        }

                        // Only empty fields raise errors; the row then falls through to the common
                        // HasModelError check below.
                        if (_item.BallastWeight.Value == null)
                        {
                            string _strErrMessage = "Ballast Weight " + CsrsFrameworkHelper.GetErrorMessage("G00074") + " at " + _item.HoldId.Value;
                            CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(_item.BallastWeight.ItemName(), null, _strErrMessage, "CargoTankModel"));
                            _item.BallastWeight.RaiseError();
                            isMandatoryDataAttAreOk = false;
                        }

                        if (_item.CargoWeight.Value == null)
                        {
                            string _strErrMessage = "Cargo Weight " + CsrsFrameworkHelper.GetErrorMessage("G00074") + " at " + _item.HoldId.Value;
                            CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(_item.CargoWeight.ItemName(), null, _strErrMessage, "CargoTankModel"));
                            _item.CargoWeight.RaiseError();
                            isMandatoryDataAttAreOk = false;
                        }

                        if (_item.Breadth.Value == null)
                        {
                            string _strErrMessage = "Breadth " + CsrsFrameworkHelper.GetErrorMessage("G00074") + " at " + _item.HoldId.Value;
                            CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(_item.Breadth.ItemName(), null, _strErrMessage, "CargoTankModel"));
                            _item.Breadth.RaiseError();
                            isMandatoryDataAttAreOk = false;
                        }

                        if (_item.NonPrismatic.Value)
                        {
                            if (_item.BLocal.Value == null)
                            {
                                string _strErrMessage = "BLocal " + CsrsFrameworkHelper.GetErrorMessage("G00074") + " at " + _item.HoldId.Value;
                                CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(_item.BLocal.ItemName(), null, _strErrMessage, "CargoTankModel"));
                                _item.BLocal.RaiseError();
                                isMandatoryDataAttAreOk = false;
                            }
                        }
                    }
                    else // Metric Basis
                    {
                        // Reset for each row; it is only set true by the tank loop below.
                        isLocalAbuttingValid = false;
                        List<string> holdIds = new List<string>();
                        // The frame comparisons below dereference this hold, so each tank row's
                        // HoldId must exist in CHCollection.
                        CargoHold _currentHold = _rootobj.BulkheadFrameTableModel.BHDInfo.CHCollection.FirstOrDefault(x => x.HoldId.Value == _item.HoldId.Value);

                        // Collects the current hold plus any hold sharing its start or end frame
                        // or lying strictly inside it. Example: current hold 100–150; a hold at
                        // 100–120 shares the start and a hold at 110–140 is nested, so both are
                        // added; a hold at 150–200 is not.
                        foreach (CargoHold _cargoHold in _rootobj.BulkheadFrameTableModel.BHDInfo.CHCollection)
                        {
                            if (_cargoHold.StartFrame.Value == _currentHold.StartFrame.Value
                                || _cargoHold.EndFrame.Value == _currentHold.EndFrame.Value)
                            {
                                holdIds.Add(_cargoHold.HoldId.Value);
                                continue;
                            }

                            if (_cargoHold.StartFrame.Value > _currentHold.StartFrame.Value
                                && _cargoHold.EndFrame.Value < _currentHold.EndFrame.Value)
                            {
                                holdIds.Add(_cargoHold.HoldId.Value);
                            }
                        }

                        // Empty: every listed field is null and the row is not non-prismatic.
                        isCompleteEmptyHoldDataAttributesAreOk = _item.LC.Value == null && _item.PartialLC.Value == null && _item.Breadth.Value == null
                            && _item.BallastWeight.Value == null && _item.Lfs.Value == null && _item.Btop.Value == null && !_item.NonPrismatic.Value
                            && _item.CargoWeight.Value == null && _item.Density.Value == null && _item.VST.Value == null && _item.LO.Value == null
                            && _item.FrameCount.Value == null && _item.PartialLO.Value == null;

                        // Filled: these ten fields must be valid; Density and PartialLO are not
                        // required.
                        isCompleteFilledHoldDataAttributesAreOk = _item.LC.IsValid && _item.PartialLC.IsValid && _item.BallastWeight.IsValid
                            && _item.Btop.IsValid && _item.CargoWeight.IsValid && _item.VST.IsValid && _item.LO.IsValid
                            && _item.FrameCount.IsValid && _item.Breadth.IsValid && _item.Lfs.IsValid;

                        // Partial: the listed fields must be null, and the final OR passes when
                        // any one of Lfs, Breadth, PartialLO or VST is empty or valid. Example: an
                        // invalid Lfs with an empty Breadth still passes.
                        isPartialHoldDataAttributesAreOk = _item.LC.Value == null && _item.PartialLC.Value == null && _item.BallastWeight.Value == null
                            && _item.Btop.Value == null && !_item.NonPrismatic.Value && _item.CargoWeight.Value == null && _item.Density.Value == null
                            && _item.LO.Value == null && _item.FrameCount.Value == null
                            && ((_item.Lfs.IsValid || _item.Lfs.Value == null) || (_item.Breadth.Value == null || _item.Breadth.IsValid)
                            || (_item.PartialLO.IsValid || _item.PartialLO.Value == null) || (_item.VST.IsValid || _item.VST.Value == null));

                        if (_item.NonPrismatic.Value & isCompleteFilledHoldDataAttributesAreOk)
                        {
                            isCompleteFilledHoldDataAttributesAreOk = _item.BLocal.IsValid;
                        }

                        // Related tanks are checked only when the row itself is fully filled.
                        if (isCompleteFilledHoldDataAttributesAreOk)
                        {
                            foreach (CargoTank _cargoTank in CTDHOTColl.CargoTankColl)
                            {
                                if (holdIds.Contains(_cargoTank.HoldId.Value))
                                {
                                    if (_cargoTank.LocalAbuting.IsValid)
                                    {
                                        // Ends true only if at least one tank of the related holds
                                        // is found and none seen is invalid. The break stops at
                                        // the first invalid one; with no related tank the value
                                        // stays false.
                                        isLocalAbuttingValid = true;
                                    }
                                    else
                                    {
                                        isLocalAbuttingValid = false;
                                        break;
                                    }
                                }
                            }
                        }

                        // A filled row therefore passes only when its related tanks' LocalAbuting
                        // values pass too.
                        isCompleteFilledHoldDataAttributesAreOk = isLocalAbuttingValid;

                        // & binds tighter than |, so this reads (filled & abutting) | empty |
                        // partial. Since filled was just set to isLocalAbuttingValid, it equals
                        // abutting | empty | partial.
                        if (isCompleteFilledHoldDataAttributesAreOk & isLocalAbuttingValid | isCompleteEmptyHoldDataAttributesAreOk | isPartialHoldDataAttributesAreOk)
                        {
                            _item.ClearAllBrokenRules();
                            foreach (CargoTank _cargoTank in CTDHOTColl.CargoTankColl)
                            {
                                if (holdIds.Contains(_cargoTank.HoldId.Value))
                                {
                                    // Stale LocalAbuting errors on the related tanks are cleared
                                    // along with the row's own.
                                    _cargoTank.LocalAbuting.ClearValidationError();
                                }
                            }
                            // Skips the common HasModelError check for a passing row.
                            continue;
                        }

                        // Reflects over the public properties of the row's runtime type, so the
                        // checks below depend on property names.
                        List<System.Reflection.PropertyInfo> _propColl = ((TankInformation)_item).GetType().GetProperties().ToList();
                        foreach (PropertyInfo _prop in _propColl)
                        {
                            if (_prop.Name.Contains("NonPrismatic"))
                            {
                                IDataAttribute _holdColl = _prop.GetValue(_item, null) as IDataAttribute;
                                // A bool formats as "True", so this ordinal comparison tests
                                // whether NonPrismatic is set.
                                if (String.CompareOrdinal(_holdColl.Value.ToString(), "True") == 0)
                                    isNonPrismatic = true;
                                else
                                    isNonPrismatic = false;
                            }
                            else if (_prop.PropertyType.Name.Contains("NDataAttribute"))
                            {
                                // BLocal is required only while isNonPrismatic is true; Density,
                                // Lfs and Btop are never required by this loop, and every other
                                // numeric attribute is.
                                if (String.CompareOrdinal(_prop.Name.ToString(), "BLocal") == 0)
                                {
                                    if (isNonPrismatic)
                                    {
                                        INDataAttribute _holdColl = _prop.GetValue(_item, null) as INDataAttribute;
                                        if (CheckNullForDataAttribute(_holdColl, _item.HoldId.Value.ToString()) == false)
                                            isEmptyDependentDataAttAreOk = false;
                                    }

                                }
                                else if (String.CompareOrdinal(_prop.Name.ToString(), "Density") != 0
                                  && String.CompareOrdinal(_prop.Name.ToString(), "Lfs") != 0
                                  && String.CompareOrdinal(_prop.Name.ToString(), "Btop") != 0)
                                {
                                    INDataAttribute _holdColl = _prop.GetValue(_item, null) as INDataAttribute;
                                    if (CheckNullForDataAttribute(_holdColl, _item.HoldId.Value.ToString()) == false)
                                        isEmptyDependentDataAttAreOk = false;
                                }

                            }
                        }
                        // Each related tank with an empty LocalAbuting gets an error labelled
                        // "VST" at that tank's own hold ID.
                        foreach (CargoTank _cargoTank in CTDHOTColl.CargoTankColl)
                        {
                            if (holdIds.Contains(_cargoTank.HoldId.Value))
                            {
                                if (_cargoTank.LocalAbuting.Value == null)
                                {
                                    string _strErrMessage = "VST " + CsrsFrameworkHelper.GetErrorMessage("G00074") + " at " + _cargoTank.HoldId.Value;
                                    CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(_cargoTank.LocalAbuting.ItemName(), null, _strErrMessage, "CargoTankModel"));
                                    _cargoTank.LocalAbuting.RaiseError();
                                    isEmptyDependentDataAttAreOk = false;
                                }
                            }
                        }
                    }

                    // This check is common to frame and metric basis rows that reach it.
                    if ((_item.HasModelError()) == true)
                        isEmptyDependentDataAttAreOk = false;
                    // Once this flag turns false it stays false for the remaining rows, so later
                    // rows are not cleared here.
                    if (isEmptyDependentDataAttAreOk == true)
                    {
                        _item.ClearAllBrokenRules();
                    }
                }
            }
            else if (_rootobj.PrincipleParticularsModel.ShipType() == ShipType.BulkCarrier)
            {
                //CH Tank Data Attribute validation
                bool isBHNonPrismatic = true;

                // Each hold rule row is either left alone as empty or has every required numeric
                // attribute checked for null.
                foreach (CHRuleDefine _item in CTBCColl.CTBCColl)
                {

                    // Empty: not non-prismatic and all eight length and breadth fields, full and
                    // partial, null.
                    isCompleteEmptyHoldDataAttributesAreOk = !_item.NonPrismatic.Value && _item.LC.Value == null && _item.LO.Value == null
                        && _item.Lfs.Value == null && _item.Btop.Value == null && _item.PartialLC.Value == null && _item.PartialLO.Value == null
                        && _item.PartialLfs.Value == null && _item.PartialBtop.Value == null;

                    if (isCompleteEmptyHoldDataAttributesAreOk)
                    {
                        // An empty row's old errors are cleared only when it has any.
                        if (_item.HasModelError())
                        {
                            _item.ClearAllBrokenRules();
                        }
                    }
                    else
                    {
                        // Like isNonPrismatic above, isBHNonPrismatic persists across properties
                        // and rows and starts true.
                        List<System.Reflection.PropertyInfo> _propColl = ((CHRuleDefine)_item).GetType().GetProperties().ToList();
                        foreach (PropertyInfo _prop in _propColl)
                        {
                            if (_prop.Name.Contains("NonPrismatic"))
                            {
                                IDataAttribute _holdColl = _prop.GetValue(_item, null) as IDataAttribute;
                                if (String.CompareOrdinal(_holdColl.Value.ToString(), "True") == 0)
                                    isBHNonPrismatic = true;
                                else
                                    isBHNonPrismatic = false;
                            }
                            else if (_prop.PropertyType.Name.Contains("NDataAttribute"))
                            {
                                // BH, BIB and HHPL are required only for non-prismatic holds.
                                if (String.CompareOrdinal(_prop.Name.ToString(), "BH") == 0 || String.CompareOrdinal(_prop.Name.ToString(), "BIB") == 0 || String.CompareOrdinal(_prop.Name.ToString(), "HHPL") == 0)
                                {
                                    if (isBHNonPrismatic)
                                    {
                                        INDataAttribute _holdColl = _prop.GetValue(_item, null) as INDataAttribute;
                                        // The text carries its own " at Hold " prefix, because
                                        // CheckNullForDataAttribute inserts no " at " for bulk
                                        // carriers.
                                        string HoldText = " at Hold " + _item.HoldId.Value.ToString();
                                        if (CheckNullForDataAttribute(_holdColl, HoldText) == false)
                                            isHoldDataValid = false;
                                    }
                                }
                                else if (String.CompareOrdinal(_prop.Name.ToString(), "VTS") != 0)
                                {
                                    char[] CheckEbene = _item.HoldId.Value.ToString().ToCharArray();
                                    // MHD is required only when the last character of HoldId has
                                    // an odd character code. For a digit this means an odd digit:
                                    // hold "3" ('3' is 51) requires MHD, while hold "4" (52) skips
                                    // it. VTS is never required.
                                    if (String.CompareOrdinal(_prop.Name.ToString(), "MHD") != 0 || (CheckEbene.Last<char>() % 2 != 0))
                                    {
                                        INDataAttribute _holdColl = _prop.GetValue(_item, null) as INDataAttribute;
                                        string HoldText = " at Hold " + _item.HoldId.Value.ToString();
                                        if (CheckNullForDataAttribute(_holdColl, HoldText) == false)
                                            isHoldDataValid = false;
                                    }
                                }

                            }
                        }
                        // Any model error left on the row marks hold data invalid; otherwise its
                        // broken rules are cleared.
                        if (_item.HasModelError())
                        {
                            isHoldDataValid = false;
                        }
                        else
                        {
                            _item.ClearAllBrokenRules();
                        }
                    }
                }

                //Ddh Tank Data Attribute Check
                var _frameColl = CTBCColl.CHAdditional;
                // The additional per-loading-condition check runs only when additional holds
                // exist.
                if ((_frameColl.CHColl).Count > 0)
                {
                    // Loading conditions form the outer loop, so errors are reported condition by
                    // condition. Each hold's LoadCondition must hold at least LoadCaseCount
                    // entries.
                    for (int iRowIndex = 0; iRowIndex < _frameColl.LoadCaseCount.Value; iRowIndex++)
                    {
                        foreach (AdditionalHold _item in _frameColl.CHColl)
                        {
                            // Index 0 is reported as "Loading Condition 1".
                            LoadingConditionNumber = iRowIndex + 1;
                            List<System.Reflection.PropertyInfo> _propColl = ((CHLoadCondition)_item.LoadCondition[iRowIndex]).GetType().GetProperties().ToList();
                            foreach (PropertyInfo _prop in _propColl)
                            {
                                // Every numeric attribute of a loading condition is required, with
                                // no exceptions by name.
                                if (_prop.PropertyType.Name.Contains("NDataAttribute"))
                                {
                                    INDataAttribute _holdColl = _prop.GetValue(_item.LoadCondition[iRowIndex], null) as INDataAttribute;
                                    string HoldText = " at Loading Condition" + " " + LoadingConditionNumber.ToString() + " at Hold " + _item.HoldId.Value.ToString();
                                    if (CheckNullForDataAttribute(_holdColl, HoldText) == false)
                                        isLoadingConditionDataValid = false;
                                }
                            }
                        }
                    }
                }

            }


            // Any of the four failure flags makes the whole model invalid.
            if (isMandatoryDataAttAreOk == false || isEmptyDependentDataAttAreOk == false || isHoldDataValid == false || isLoadingConditionDataValid == false)
                return false;
            else
                return true;
        }


        /// <summary>
        /// Returns true when the attribute has a value. When it is null, builds a message from its
        /// DisplayName, adds it to the framework's validation errors, raises the error on the
        /// attribute and returns false. Bulk carrier callers pass _holdId with its own " at Hold "
        /// prefix; DHOT and Standard callers pass the bare ID and get " at " inserted.
        /// </summary>
        private bool CheckNullForDataAttribute(INDataAttribute _obj, string _holdId)
        {
            if (_obj.Value == null)
            {
                Root _rootobj = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                string _strErrMessage = null;
                // Example: DisplayName "LC" for hold 2 yields "LC <message> at Hold 2" for a bulk
                // carrier and "LC <message> at 2" for a Standard ship. For any other ship type the
                // message stays null.
                if (_rootobj.PrincipleParticularsModel.ShipType() == ShipType.BulkCarrier)
                {
                    _strErrMessage = _obj.DisplayName + " " + CsrsFrameworkHelper.GetErrorMessage("G00074") + _holdId;
                }
                else if (_rootobj.PrincipleParticularsModel.ShipType() == ShipType.DHOT || _rootobj.PrincipleParticularsModel.ShipType() == ShipType.Standard)
                {
                    _strErrMessage = _obj.DisplayName + " " + CsrsFrameworkHelper.GetErrorMessage("G00074") + " at " + _holdId;
                }
                // The error is recorded and raised on the attribute before false is returned, so
                // callers only need to track the result flag.
                CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(_obj.ItemName(), null, _strErrMessage, "CargoTankModel"));
                _obj.RaiseError();
                return false;

            }
            return true;
        }
        #endregion
    }
}
