/*
 * Holds one bulkhead row of a double hull oil tanker's bulkhead information: id, name, frame
 * number, direction, stringer count, bulkhead type and stringers. The first five and the type are
 * DataAttributes registered with the base item, so their checks go through ValidateData into
 * ValidateObject; selection, stringer visibility and enable flags and the type lock are plain
 * fields. For the bulkhead type, validation looks through the Root container's BhdDHOTInfoColl and
 * reports a notification when a centre tank, double, starboard or port type is already used there.
 * Static accessors and JSON-ignored aliases expose the same values under the names other screens
 * read.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class represents the BHD information.
    /// </summary>
    public class BHDInformationDHOT : BaseItem
    {
        #region Declarations
        private DataAttribute<int> m_bulkHeadID;
        private DataAttribute<string> m_bulkHeadName;
        private DataAttribute<int> m_frameNumber;
        private DataAttribute<CorrDirectionTypes?> m_direction;
        private DataAttribute<EnumNoOfStringers?> m_stringerCount;
        private ObservableCollectionExtention<Stringer> m_stringer;
        private string m_stringerVisibilty;
        private string m_IsEnableStringer;
        private bool m_isSelected;

        /// <summary>
        /// Set when the rows are generated from the bulkhead frame table: the aft peak and
        /// collision bulkheads stand on design frames.
        /// </summary>
        public bool IsDesignFrame { get; set; }
        private DataAttribute<BulkHeadType> m_bulkHeadType;
        private bool m_isTypeReadOnly;
        #endregion

        #region Constructor

        public BHDInformationDHOT() : base()
        {
            // Each registered name is the key ValidateObject later receives; the type's key is
            // "BulkHeadType", not the public name TypeOfBulkHead.
            m_bulkHeadID = base.RegisterNewProperty<int>("BulkHeadID", ValidateData, "Bulk Head ID", false);
            m_bulkHeadName = base.RegisterNewProperty<string>("BulkHeadName", ValidateData, "Bulk Head Information", false);
            m_frameNumber = base.RegisterNewProperty<int>("FrameNumber", ValidateData, "Frame Number", false);
            m_direction = base.RegisterNewProperty<CorrDirectionTypes?>("Direction", ValidateData, "Direction", true);
            m_stringerCount = base.RegisterNewProperty<EnumNoOfStringers?>("StringerCount", ValidateData, "Stringer Count", false);
            m_bulkHeadType = base.RegisterNewProperty<BulkHeadType>("BulkHeadType", ValidateData, "Type Of Bulkhead", true);
            // The stringer collection starts null, so NoOfStringer is null until a collection is
            // assigned.
            m_stringer = null;
        }

        #endregion

        #region Public Properties
        #region BulkHeadID

        /// <summary>
        /// Get/Set BulkHeadID
        /// </summary>
        [CompareIgnore]
        public DataAttribute<int> BulkHeadID
        {
            get
            {
                return m_bulkHeadID;
            }
            set
            {
                // The id, name and frame number setters replace the attribute without raising
                // PropertyChanged, unlike Direction and StringerCount.
                m_bulkHeadID = value;
            }
        }
        #endregion

        #region BulkHeadName

        /// <summary>
        /// Get/Set BulkHeadName
        /// </summary>
        public DataAttribute<string> BulkHeadName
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

        #region IsSelected
         /// <summary>
         /// Selection is not serialized; IncludeInAnalysis reads it.
         /// </summary>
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

        #region FrameNumber

        /// <summary>
        /// Get/Set FrameNumber
        /// </summary>
        public DataAttribute<int> FrameNumber
        {
            get
            {
                return m_frameNumber;
            }
            set
            {
                m_frameNumber = value;
            }
        }
        #endregion

        #region Direction

        /// <summary>
        /// Get/Set Direction
        /// </summary>
        public DataAttribute<CorrDirectionTypes?> Direction
        {
            get
            {
                return m_direction;
            }
            set
            {
                m_direction = value;
                OnPropertyChanged("Direction");
            }
        }
        #endregion

        #region StringerCount

        /// <summary>
        /// Get/Set StringerCount
        /// </summary>
        public DataAttribute<EnumNoOfStringers?> StringerCount
        {
            get
            {
                return m_stringerCount;
            }
            set
            {
                m_stringerCount = value;
                OnPropertyChanged("StringerCount");
            }
        }
        #endregion

        #region stringer

        /// <summary>
        /// Get/Set stringer
        /// </summary>
        public ObservableCollectionExtention<Stringer> Stringer
        {
            get
            {
                return m_stringer;
            }
            set
            {
                m_stringer = value;
            }
        }

        [JsonIgnore]
        public string IsStringerVisible
        {
            get
            {
                return m_stringerVisibilty;
            }
            set
            {
                 // Visibility is held as a string and raises IsStringerVisible so a bound view
                 // refreshes.
                 m_stringerVisibilty = value;
                 OnPropertyChanged("IsStringerVisible");
            }
        }
        [JsonIgnore]
        public string IsEnableStringer
        {
            get
            {
                return m_IsEnableStringer;
            }
            set
            {
                // Unlike the visibility flag, this setter raises no change notification.
                m_IsEnableStringer = value;
            }
        }


        public DataAttribute<BulkHeadType> TypeOfBulkHead
        {
            get { return m_bulkHeadType; }
            set
            {
                m_bulkHeadType = value;
                // Notifies under the public name TypeOfBulkHead, while validation is keyed on the
                // registered name "BulkHeadType".
                OnPropertyChanged("TypeOfBulkHead");
            }
        }

        public bool IsTypeReadOnly
        {
            get { return m_isTypeReadOnly; }
            set
            {
                m_isTypeReadOnly = value;
                OnPropertyChanged("IsTypeReadOnly");
            }
        }
        #endregion
        #endregion

        #region Validation

        /// <summary>
        /// ErrorInfo arrives by value; ValidateProperty may replace this local copy, and that copy,
        /// not the caller's object, is what base.ValidateObject receives.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            IDataAttribute _attribute;
            // GetItem looks the key up among the registered attributes; an unknown key yields null
            // and ValidateProperty then does nothing.
            ValidateProperty(ref key, _attribute = GetItem(key), ref ErrorInfo);
            _attribute = null;
            return base.ValidateObject(key, ErrorInfo);
        }

        private void ValidateProperty(ref string key, IDataAttribute _attribute, ref CsrsValidationError ErrorInfo)
        {
            // "N0000" means no error; it stays unless a rule below replaces it with a message.
            string sReturnValue = "N0000";
            if (_attribute != null)
            {
                // The error's label joins the row's name with the attribute's string form.
                string _strKey = "Bulkhead Information :" + this.m_bulkHeadName.Value + "-" + _attribute;
                // Root is resolved on every call with a known key, even when the key is not the
                // bulkhead type.
                Root _pRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
               
                if (string.Compare(key, m_bulkHeadType.PropertyName) == 0)
                {
                    // Only these four types must be unique; any other type skips the lookup.
                    // Example: this row is CentreTank and some row of the collection is
                    // CentreTank, so the message becomes "cannot define more than one " plus the
                    // type's description plus " bulkhead".
                    if (m_bulkHeadType.Value == BulkHeadType.CentreTank || m_bulkHeadType.Value == BulkHeadType.DoubleBulkhead || m_bulkHeadType.Value == BulkHeadType.StarBoardSide ||  m_bulkHeadType.Value == BulkHeadType.PortSide)
                    {
                        // Any matches every row of the collection with the same type value.
                        if (_pRoot.BulkheadInformationModel.BhdDHOTInfoColl.Any(p => p.TypeOfBulkHead.Value == this.m_bulkHeadType.Value))
                        {
                            sReturnValue = "cannot define more than one " + Csrs.Common.Helpers.DescriptionExtensions.ToDescription(m_bulkHeadType.Value) + " bulkhead";
                        }
                    }
                }
              

                // Any text other than the sentinel becomes a notification error of the general
                // category, keyed by the property name.
                if (string.CompareOrdinal(sReturnValue, "N0000") != 0)
                {
                    ErrorInfo = new CsrsValidationError(key, _strKey, sReturnValue, this.GetType().Name,
                        true, EnumErrorType.Notification, EnumErrorCategory.General, null, null);
                }
            }
        }

        #endregion
    
        /// <summary>The frame number, name and id of a bulkhead row (as the frame viewport reads them).</summary>
        public static int GetIdFrameNumber(BHDInformationDHOT info) => info.FrameNumber.Value;
        public static string GetBhdIdentifier(BHDInformationDHOT info) => info.BulkHeadName.Value;
        /// <summary>
        /// Returns the int id widened to int?, so this accessor never yields null.
        /// </summary>
        public static int? GetIdBhdID(BHDInformationDHOT info) => info.BulkHeadID.Value;
        /// <summary>The bulkhead's number as the compartment screen matches it with a hold's.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> ShipTypeId => BulkHeadID;

        /// <summary>
        /// The bulkhead's stringers, their number, whether the bulkhead takes part in the analysis
        /// (selected), and the y (mm) of the longitudinal bulkhead its stringers end on (0: the
        /// centre line), as the hull girder shear assessment reads them.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<Stringer> Stringers => Stringer;
        /// <summary>
        /// Counts the collection itself, so it can differ from the value chosen in StringerCount.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public int? NoOfStringer => Stringer?.Count;
        [Newtonsoft.Json.JsonIgnore] public bool IncludeInAnalysis => IsSelected;
        /// <summary>
        /// Breadth is a plain settable value: not registered, so not validated, and not serialized.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double Breadth { get; set; }
}
}
