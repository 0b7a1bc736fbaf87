/*
 * Holds one bulkhead frame table: a cargo hold count kept as a registered, validated data
 * attribute, and cargo hold and bulkhead collections whose setters wire events on each new
 * collection. On DHOT ships both the unique ID and the count check test whether this instance is
 * the side tank or centre tank table held by the root's BHDDHOTInfo, so one class serves several
 * tables and tells them apart by reference. JSON-ignored aliases forward to the same backing
 * members, so other code reads them under its own names without their being serialized twice.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Interfaces;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// contains section of two tables : for midship and endship as seen on BHD Table for variable master count
    /// corresponds to MidTable and EndTable results in LBA
    /// </summary>
    public class BHDFrameTable : BaseItem
    {
        /// <summary>
        /// Registered in the constructor under the key "CargoHoldCount"; ValidateObject compares
        /// against that exact string, so renaming one side alone means the hold count limits are no
        /// longer applied.
        /// </summary>
        private DataAttribute<int> m_cargoHoldCount;

        /// <summary>
        /// Both collections stay null until assigned through BHCollection or CHCollection, so
        /// readers must allow for null.
        /// </summary>
        private ObservableCollectionExtention<Bulkhead> m_bulkheadColl;
        private ObservableCollectionExtention<CargoHold> m_cargoHoldColl;

        private string m_uniqueID;


        /// <summary>
        /// Default Constructor
        /// </summary>
        public BHDFrameTable()
        {
            // ValidateData is given as the validation callback; the name string is the same key
            // that ValidateObject and SetInputAvailability use.
            m_cargoHoldCount = RegisterNewProperty<int>("CargoHoldCount"
                                                        , ValidateData
                                                        , "CargoHold Count"
                                                        , true
                                                        , null
                                                        , EnumInputType.Ignore);
            m_cargoHoldColl = null;
            m_bulkheadColl = null;
        }

        #region Public properties

        public DataAttribute<int> CargoHoldCount
        {
            get { return m_cargoHoldCount; }
            set
            {
                m_cargoHoldCount = value;
                // Called after the attribute object is swapped, with the same key the constructor
                // registered.
                this.SetInputAvailability("CargoHoldCount");
            }
        }

        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<CargoHold> CargoHolds => CHCollection;
        public ObservableCollectionExtention<CargoHold> CHCollection
        {
            get { return m_cargoHoldColl; }
            set
            {
                m_cargoHoldColl = value;
                // WireEvents receives each newly assigned collection, which may be null.
                WireEvents(value);
            }
        }


        /// <summary>The bulkheads, as the web frame table names them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<Bulkhead> Bulkheads => BHCollection;

        public ObservableCollectionExtention<Bulkhead> BHCollection
        {
            get { return m_bulkheadColl; }
            set
            {
                m_bulkheadColl = value;
                WireEvents(value);
            }
        }

        /// <summary>
        /// Example: on a DHOT ship, if BHDDHOTInfo.SideTank refers to this object the ID is the
        /// base ID plus "SideTank", and the centre tank table gets "CentreTank"; any other table,
        /// or any ship type other than DHOT, gets the plain base ID. The root is looked up on every
        /// read, so the ID follows the current ship type.
        /// </summary>
        public override string UniqueID
        {
            get
            {
                Root pRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

                if (pRoot.PrincipleParticularsModel.ShipType() == ShipType.DHOT)
                {
                    if ((pRoot.BulkheadFrameTableModel.BHDDHOTInfo != null)
                        && (pRoot.BulkheadFrameTableModel.BHDDHOTInfo.SideTank == this))
                    {
                        m_uniqueID = (base.UniqueID + "SideTank");
                        return m_uniqueID;
                    }
                    if ((pRoot.BulkheadFrameTableModel.BHDDHOTInfo != null)
                        && (pRoot.BulkheadFrameTableModel.BHDDHOTInfo.CentreTank == this))
                    {
                        m_uniqueID = (base.UniqueID + "CentreTank");
                        return m_uniqueID;
                    }
                }
                return base.UniqueID;
            }
        }

        #endregion

        /// <summary>
        /// Defines Internal rules for object attributes
        /// </summary>
        private void AddValidationRules()
        {
            RangeValidation m_cargoHoldCountValidationRule = new RangeValidation(0, 11);
        }


        /// <summary>
        /// Only the "CargoHoldCount" key gets the hold count limits here; every key, this one
        /// included, then goes on to base.ValidateObject with ErrorInfo.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            IDataAttribute eAtt = GetItem(key);

            if (string.CompareOrdinal(key, "CargoHoldCount") == 0)
            {
                Root pRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                // "N0000" marks that no limit was exceeded; any other code leads to an error being
                // built.
                string sErrCode = "N0000";

                // DHOT and DoubleSkinOilTank allow up to 15 holds and SingleSkin up to 11. For
                // DHOT the code depends on which table this is; a DHOT table that is neither tank
                // nor BHDInfo keeps "N0000" and gets no error even above 15. Example: DHOT, count
                // 16, this is the side tank, so the "G00051" lookup is used.
                if ((pRoot.PrincipleParticularsModel.ShipType() == ShipType.DHOT)
                    && this.CargoHoldCount.Value > 15)
                {
                    if ((pRoot.BulkheadFrameTableModel.BHDDHOTInfo.SideTank != null)
                        && (pRoot.BulkheadFrameTableModel.BHDDHOTInfo.SideTank == this))
                    {
                        sErrCode = CsrsFrameworkHelper.
                            GetErrCodeNumber("G00051");
                    }
                    else if ((pRoot.BulkheadFrameTableModel.BHDDHOTInfo.CentreTank != null)
                        && (pRoot.BulkheadFrameTableModel.BHDDHOTInfo.CentreTank == this))
                    {
                        sErrCode = CsrsFrameworkHelper.
                            GetErrCodeNumber("G00052");
                    }
                    else if ((pRoot.BulkheadFrameTableModel.BHDInfo != null)
                        && (pRoot.BulkheadFrameTableModel.BHDInfo == this))
                    {
                        sErrCode = CsrsFrameworkHelper.
                            GetErrCodeNumber("G00053");
                    }
                }
                else if ((pRoot.PrincipleParticularsModel.ShipType() == ShipType.SingleSkin)
                    && this.CargoHoldCount.Value > 11)
                {
                    sErrCode = CsrsFrameworkHelper.
                        GetErrCodeNumber("G00034");
                }
                else if ((pRoot.PrincipleParticularsModel.ShipType() == ShipType.DoubleSkinOilTank)
                    && this.CargoHoldCount.Value > 15)
                {
                    sErrCode = CsrsFrameworkHelper.
                        GetErrCodeNumber("G00050");
                }

                if (sErrCode != "N0000")
                {
                    // The error is built as a system-defined Error for this key and class name,
                    // and it is the value passed to base.ValidateObject below.
                    ErrorInfo = CsrsFrameworkHelper.
                    CreateValidationError(key
                                        , null
                                        , sErrCode
                                        , this.GetType().Name
                                        , false
                                        , EnumErrorType.Error
                                        , EnumErrorCategory.SystemDefined

                                        , null
                                        , null
                                        , 0
                                        , 0);
                }
            }
            return(base.ValidateObject(key, ErrorInfo));
        }

        /// <summary>The cargo holds of the table (stiffener local scantling).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<CargoHold> CargoHold => CHCollection;
        /// <summary>
        /// CargoHold, Items, Rows and CargoHoldTanks all return the same CHCollection instance, so
        /// a change made through any of them is seen through all.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<CargoHold> Items => CHCollection;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<CargoHold> Rows => CHCollection;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<CargoHold> CargoHoldTanks => CHCollection;

        /// <summary>The table as the bulkhead frame table's count warnings read it: its bulkheads (and CargoHolds), and its
        /// hold count now and before its last change.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<Bulkhead> BulkHeads => BHCollection;
        [Newtonsoft.Json.JsonIgnore]
        public BHDFrameTable Dimensions => this;
        /// <summary>
        /// Reads and writes the Value inside CargoHoldCount, so the attribute object is kept,
        /// unlike the CargoHoldCount setter, which replaces it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int CompartmentCount { get => CargoHoldCount.Value; set => CargoHoldCount.Value = value; }
        [Newtonsoft.Json.JsonIgnore]
        public int PreviousCompartmentCount => CargoHoldCount.PrevValue;
    }
}
