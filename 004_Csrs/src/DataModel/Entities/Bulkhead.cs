using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.DataModelEntities.Model.BasicData.Validation;
using Csrs.Interfaces;
using Newtonsoft.Json;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class represents the Bulkhead.
    /// </summary>
    public class Bulkhead : BaseItem
    {
        #region Declarations
        /// <summary>
        /// This counter is static and shared by every Bulkhead, so IDs keep rising across all
        /// instances for the life of the process and never reset.
        /// </summary>
        private static int id = default(int);
        private DataAttribute<int> m_bulkHeadID;
        private DataAttribute<string> m_bulkHeadName;
        private NDataAttribute<int> m_frameNumber;
        private string m_uniqueID;
        #endregion

        #region Constructor

        public Bulkhead() : base()
        {
            m_bulkHeadID = base.RegisterNewProperty<int>("BulkheadID", ValidateData, "Bulk Head ID", false);
            m_bulkHeadName = base.RegisterNewProperty<string>("BulkheadName", ValidateData, "Bulk Head Name", false);
            m_frameNumber = base.RegisterNewNullProperty<int>("FrameNumber", ValidateData, "Frame Number", false);
            // Only FrameNumber gets rules at construction; OnParentSet loads the full set after
            // the parent is known.
            LoadValidationRules(new string[] { nameof(FrameNumber) });
        }
        #endregion

        #region Public Properties
        #region BulkHeadID

        /// <summary>
        /// Get/Set BulkHeadID
        /// </summary>
        [JsonIgnore]
        public DataAttribute<int> BulkheadID
        {
            get
            {
                return m_bulkHeadID;
            }
            set
            {
                m_bulkHeadID = value;
            }
        }
        #endregion

        #region BulkHeadName

        /// <summary>
        /// Get/Set BulkHeadName
        /// </summary>
        public DataAttribute<string> BulkheadName
        {
            get
            {
                return m_bulkHeadName;
            }
            set
            {
                m_bulkHeadName = value;
            }
        }
        #endregion

        #region FrameNumber

        /// <summary>
        /// Get/Set FrameNumber
        /// </summary>
        public NDataAttribute<int> FrameNumber
        {
            get
            {
                return m_frameNumber;
            }
            set
            {
                m_frameNumber = value;
                OnPropertyChanged("FrameNumber");
            }
        }
        #endregion


        #region IsSelected
        
        private bool m_isSelected;

        [JsonIgnore]
        public bool IsSelected
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                m_isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        #endregion


        /// <summary>
        /// The messages of the bulkhead's errors (the bulkhead frame checks look for their
        /// duplicate-frame messages in it), or null when it has none.
        /// </summary>
        [JsonIgnore]
        public string ForeAftMasterOrZ
        {
            get
            {
                var errors = GetValidationErrors();
                return errors.Count == 0 ? null : string.Join(System.Environment.NewLine, errors.Select(e => e.ErrorMessage));
            }
        }

        public override string UniqueID
        {
            get
            {
                Root _pRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                // Only for material type DS is the key split by tank; an item that is found in the
                // centre-tank bulkhead list gets "CentreTank" added, and any other item gets
                // "SideTank". Without this, one BulkheadID could map to both tanks.
                if (_pRoot.BHDFrameType == BHDFrameType.Framereference)
                {
                    if (_pRoot.DescendantBulkeads.Contains(this))
                    {
                        m_uniqueID = this.BulkheadID + "CentreTank";
                        return m_uniqueID;
                    }
                    else
                    {
                        m_uniqueID = this.BulkheadID + "SideTank";
                        return m_uniqueID;
                    }
                }
                else
                {
                    return base.UniqueID;
                }
            }

            
        }
        protected override void OnParentSet()
        {
            // A new ID is taken each time a parent is set, so a bulkhead attached twice gets two
            // IDs, for example 3 and then 4.
            m_bulkHeadID.Value = ++id;
            this.LoadValidationRules();
        }

        #endregion

        #region Validation

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            string sReturnValue = null;
            BHFrameTablevalidator _cBHDFrameTableValidator = null;
            Root _pRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // The validator is built once and reused; on later calls it is pointed again at this
            // bulkhead before it validates.
            if (this.Validator == null)
            {
                _cBHDFrameTableValidator = new BHFrameTablevalidator(this, _pRoot.BulkheadFrameTableModel);
                this.Validator = _cBHDFrameTableValidator;
            }
            else
            {
                _cBHDFrameTableValidator = this.Validator as BHFrameTablevalidator;
                _cBHDFrameTableValidator.SetCurrentObject(this);
            }
            
            sReturnValue = this.Validator.Validate(key);
            // The check ignores case, so null, an empty string or "N0000" in any case means no
            // error.
            if (!string.IsNullOrEmpty(sReturnValue) && string.Compare(sReturnValue, "N0000", true) != 0)
            {
                ErrorInfo = new CsrsValidationError(key, "", sReturnValue, this.GetType().Name, false,
                    EnumErrorType.Notification, EnumErrorCategory.General, _cBHDFrameTableValidator.MsgFormat, null);
            }

            return base.ValidateObject(key, ErrorInfo);
        }
        #endregion

        /// <summary>The bulkhead's longitudinal position and the next bulkhead's (basic-data import).</summary>
        public DataAttribute<double> Location { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> NextLocation { get; set; } = new DataAttribute<double>(0.0);
    
        /// <summary>The frame number of a bulkhead and its place in the bulkhead list (0: the aft peak bulkhead), as the frame viewport reads them.</summary>
        public static int? GetBhdFrameNumber(Bulkhead bulkhead) => bulkhead.FrameNumber.Nvalue;
        /// <summary>The frame the bulkhead stands on, as the web frame table names it.</summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<int> FrameNoToUse => FrameNumber;
        public static int GetBhdGreenBook(Bulkhead bulkhead) => bulkhead.RowIndex;
        /// <summary>The bulkhead's position along the ship, by its frame.</summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<int> Position => FrameNumber;
        /// <summary>The bulkhead's number in the table, as the minimum still water shear force orders and keys it: its frame.</summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<int> sequenceNo => FrameNumber;

        /// <summary>The row's edit state, as the bulkhead frame table asks it before generating the rows again.</summary>
        [Newtonsoft.Json.JsonIgnore] public BulkheadEditState EntityStatus => new BulkheadEditState(this);
        /// <summary>Whether the bulkhead is one of the centreline layout of a double hull oil tanker's table.</summary>
        [Newtonsoft.Json.JsonIgnore] public bool IsDHOTCL { get; set; }

        /// <summary>The bulkhead's distance from the aft perpendicular: that of its frame in the frame table (null while it
        /// has no frame, or the frame table no such frame).</summary>
        public double? GetDistFromAftPerp()
        {
            FrameLocation location = FrameNumber.Nvalue.HasValue ? FrameTableModel.Instance?.FLCollection?.FirstOrDefault(l => l.FrameNumber.Value == FrameNumber.Nvalue.Value) : null;
            return location?.DistanceFromAP.Value;
        }
}

    /// <summary>A bulkhead row is edited once its frame number was entered (the generated rows carry only their names) or
    /// once it is marked changed.</summary>
    public sealed class BulkheadEditState
    {
        private readonly Bulkhead m_row;

        public BulkheadEditState(Bulkhead row)
        {
            m_row = row;
        }

        public bool IsDirty() => m_row.IsDirty || m_row.FrameNumber.Nvalue.HasValue;
    }

}
