using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.Resources;
using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model.TxModeling.Validations;
namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Entity for one stiffener group on a transverse section. It holds where the group is placed
    /// (offset and orientation), its start and end limits, its angle, count and spacing, and the
    /// coordinates and reference segments of its ends. Every field is a registered data attribute
    /// created in Initilize, so the getters return null until the constructor has run.
    /// </summary>
    public class TxStiffener : BaseItem
    {
        #region Private Members

        /// <summary>
        /// Holds Stiffener Group ID value
        /// </summary>
        private NDataAttribute<int> m_stiffGroupID;
        /// <summary>
        /// Holds Stiffener Group Name value
        /// </summary>
        private DataAttribute<string> m_stiffenerGroupName;
        /// <summary>
        /// Holds Stiffener Offset value
        /// </summary>
        private NDataAttribute<double> m_stiffOffsetValue;
        /// <summary>
        /// Holds Stiffener Offset From value
        /// </summary>
        private DataAttribute<OffsetMethodsEnum> m_stiffOffsetfrom;
        /// <summary>
        /// Holds Stiffener Orientation value
        /// </summary>
        private DataAttribute<OrientationType> m_stiffOrientation;
        /// <summary>
        /// Holds Stiffener Start Limit value
        /// </summary>
        private DataAttribute<string> m_stiffStartLimit;
        /// <summary>
        /// Holds Stiffener End Limit value
        /// </summary>
        private DataAttribute<string> m_stiffEndLimit;
        /// <summary>
        /// Holds Stiffener Angle value
        /// </summary>
        private NDataAttribute<int> m_stiffAngle;
        /// <summary>
        /// Holds Stiffener Count value
        /// </summary>
        private NDataAttribute<int> m_stiffCount;
        /// <summary>
        /// Holds Stiffener Spacing value
        /// </summary>
        private NDataAttribute<double> m_stiffSpacing;
        /// <summary>
        /// Holds Ref CAD Segment ID value
        /// </summary>
        private DataAttribute<int> m_refCADSegmentID;
        /// <summary>
        /// Holds Start X value
        /// </summary>
        private NDataAttribute<double> m_startX;
        /// <summary>
        /// Holds Start Y value
        /// </summary>
        private NDataAttribute<double> m_startY;
        /// <summary>
        /// Holds Start Z value
        /// </summary>
        private NDataAttribute<double> m_startZ;
        /// <summary>
        /// Holds End X value
        /// </summary>
        private NDataAttribute<double> m_endX;
        /// <summary>
        /// Holds End Y value
        /// </summary>
        private NDataAttribute<double> m_endY;
        /// <summary>
        /// Holds End Z value
        /// </summary>
        private NDataAttribute<double> m_endZ;
        /// <summary>
        /// Holds Ref. Segment start ID value
        /// </summary>
        private DataAttribute<int> m_startSegmentId;
        /// <summary>
        /// Holds Ref. Segment end ID value
        /// </summary>
        private DataAttribute<int> m_endSegmentId;
        /// <summary>
        /// Holds Start Type value
        /// </summary>
        private DataAttribute<TxLimitEnum> m_startType;
        /// <summary>
        /// Holds End Type value
        /// </summary>
        private DataAttribute<TxLimitEnum> m_endType;
        #endregion
        #region Public Properties
        /// <summary>
        /// Nullable group ID. When it has no value, ValidateObject falls back to RefCADSegmentID to
        /// look up the reference length, so a new group that has not been saved yet can still be
        /// checked.
        /// </summary>
        public NDataAttribute<int> StiffenerGroupID
        {
            get
            {
                return m_stiffGroupID;
            }

            set
            {
                m_stiffGroupID = value;
            }
        }

        /// <summary>
        /// Holds Stiffener Group Name value
        /// </summary>
        public DataAttribute<string> StiffenerGroupName
        {
            get
            {
                return m_stiffenerGroupName;
            }

            set
            {
                m_stiffenerGroupName = value;
            }
        }

        /// <summary>
        /// Holds Stiffener Offset value
        /// </summary>
        public NDataAttribute<double> StiffenerOffsetValue
        {
            get
            {
                return m_stiffOffsetValue;
            }

            set
            {
                m_stiffOffsetValue = value;
            }
        }

        /// <summary>
        /// Holds Stiffener Offset From value
        /// </summary>
        public DataAttribute<OffsetMethodsEnum> OffsetFrom
        {
            get
            {
                return m_stiffOffsetfrom;
            }

            set
            {
                m_stiffOffsetfrom = value;
            }
        }

        /// <summary>
        /// Holds Stiffener Orientation value
        /// </summary>
        public DataAttribute<OrientationType> StiffenerOrientation
        {
            get
            {
                return m_stiffOrientation;
            }

            set
            {
                m_stiffOrientation = value;
            }
        }

        /// <summary>
        /// Holds Stiffener Start Limit value
        /// </summary>
        public DataAttribute<string> StiffStartLimit
        {
            get
            {
                return m_stiffStartLimit;
            }

            set
            {
                m_stiffStartLimit = value;
            }
        }

        /// <summary>
        /// Holds Stiffener End Limit value
        /// </summary>
        public DataAttribute<string> StiffEndLimit
        {
            get
            {
                return m_stiffEndLimit;
            }

            set
            {
                m_stiffEndLimit = value;
            }
        }

        /// <summary>
        /// Holds Stiffener Angle value
        /// </summary>
        public NDataAttribute<int> StiffAngle
        {
            get
            {
                return m_stiffAngle;
            }

            set
            {
                m_stiffAngle = value;
            }
        }

        /// <summary>
        /// Holds Stiffener Count value
        /// </summary>
        public NDataAttribute<int> StiffenerCount
        {
            get
            {
                return m_stiffCount;
            }

            set
            {
                m_stiffCount = value;
            }
        }

        /// <summary>
        /// Holds Stiffener Spacing value
        /// </summary>
        public NDataAttribute<double> StiffenerSpacing
        {
            get
            {
                return m_stiffSpacing;
            }

            set
            {
                m_stiffSpacing = value;
            }
        }

        /// <summary>
        /// Holds Ref CAD Segment ID value
        /// </summary>
        public DataAttribute<int> RefCADSegmentID
        {
            get
            {
                return m_refCADSegmentID;
            }

            set
            {
                m_refCADSegmentID = value;
            }
        }

        /// <summary>
        /// Holds Start X value
        /// </summary>
        public NDataAttribute<double> StartX
        {
            get
            {
                return m_startX;
            }

            set
            {
                m_startX = value;
            }
        }

        /// <summary>
        /// Holds Start Y value
        /// </summary>
        public NDataAttribute<double> StartY
        {
            get
            {
                return m_startY;
            }

            set
            {
                m_startY = value;
            }
        }

        /// <summary>
        /// Holds Start Z value
        /// </summary>
        public NDataAttribute<double> StartZ
        {
            get
            {
                return m_startZ;
            }

            set
            {
                m_startZ = value;
            }
        }

        /// <summary>
        /// Holds End X value
        /// </summary>
        public NDataAttribute<double> EndX
        {
            get
            {
                return m_endX;
            }

            set
            {
                m_endX = value;
            }
        }

        /// <summary>
        /// Holds End Y value
        /// </summary>
        public NDataAttribute<double> EndY
        {
            get
            {
                return m_endY;
            }

            set
            {
                m_endY = value;
            }
        }

        /// <summary>
        /// Holds end Z value
        /// </summary>
        public NDataAttribute<double> EndZ
        {
            get
            {
                return m_endZ;
            }

            set
            {
                m_endZ = value;
            }
        }

        /// <summary>
        /// Holds Ref. Segment start ID value
        /// </summary>
        public DataAttribute<int> StartSegmentID
        {
            get
            {
                return m_startSegmentId;
            }

            set
            {
                m_startSegmentId = value;
            }
        }

        /// <summary>
        /// Holds Ref. Segment end ID value
        /// </summary>
        public DataAttribute<int> EndSegmentID
        {
            get
            {
                return m_endSegmentId;
            }

            set
            {
                m_endSegmentId = value;
            }
        }

        /// <summary>
        /// Holds Start Type value
        /// </summary>
        public DataAttribute<TxLimitEnum> StartType
        {
            get
            {
                return m_startType;
            }

            set
            {
                m_startType = value;
            }
        }

        /// <summary>
        /// Holds End Type value
        /// </summary>
        public DataAttribute<TxLimitEnum> EndType
        {
            get
            {
                return m_endType;
            }

            set
            {
                m_endType = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public TxStiffener()
        {
            // Registration must happen here, before any caller reads a property. Every getter
            // returns the attribute created in Initilize, and reading a field before that would
            // give null.
            Initilize();
        }
        #endregion

        #region Initilization
        /// <summary>
        ///  Initilize Stiffener table properties.
        /// </summary>
        private void Initilize()
        {
            #region Initilize Properties
            //Initialize  Properties
            m_stiffGroupID = RegisterNewNullProperty<int>("StiffenerGroupID", null, Resources.Resources.NA_Text.Trim(), true, "");
            // The name is a free text entry shown with the NA label. It is registered as
            // non-nullable because a string can already hold null.
            m_stiffenerGroupName = RegisterNewProperty<string>("StiffenerGroupName", null, Resources.Resources.NA_Text.Trim(), true, null, EnumInputType.TEXT);
            // The offset is nullable so that "not entered" differs from an offset of 0 mm. It is
            // entered as a length in millimetres.
            m_stiffOffsetValue = RegisterNewNullProperty<double>("StiffenerOffsetValue", null, "Offset Value", true, "mm", EnumInputType.LEN);
            // The start and end limits are stored as plain strings, with no unit and no input
            // type.
            m_stiffStartLimit = RegisterNewProperty<string>("StiffStartLimit", null, Resources.Resources.NA_Text.Trim());
            m_stiffEndLimit = RegisterNewProperty<string>("StiffEndLimit", null, Resources.Resources.NA_Text.Trim());
            // The offset-from method starts at the first member of OffsetMethodsEnum, so a new
            // group always has a method even before the user picks one.
            m_stiffOffsetfrom = RegisterNewProperty<OffsetMethodsEnum>("OffsetFrom", defaultvalue: default(OffsetMethodsEnum));
            // Orientation is registered as non-nullable, so it always holds an OrientationType
            // member.
            m_stiffOrientation = RegisterNewProperty<OrientationType>("StiffenerOrientation", null, Resources.Resources.NA_Text.Trim(), true, "", EnumInputType.TEXT);
            // Angle and count are nullable integers. An empty entry stays null rather than turning
            // into 0, which would be a valid count or angle.
            m_stiffAngle = RegisterNewNullProperty<int>("StiffAngle", null, Resources.Resources.NA_Text.Trim(), true, "", EnumInputType.TEXT);
            m_stiffCount = RegisterNewNullProperty<int>("StiffenerCount", null, Resources.Resources.NA_Text.Trim(), true, "", EnumInputType.TEXT);
            // Spacing is the only entry here registered with a false flag and the LIST input type,
            // so it is chosen from a list rather than typed. Its unit is millimetres.
            m_stiffSpacing = RegisterNewNullProperty<double>("StiffenerSpacing", null, Resources.Resources.NA_Text.Trim(), false, "mm", EnumInputType.LIST);
            // The CAD segment reference defaults to 0. Validation uses it as the fallback key when
            // the group ID is null.
            m_refCADSegmentID = RegisterNewProperty<int>("RefCADSegmentID", defaultvalue: 0);
            // The end coordinates are nullable but start at 0.0. A group with no geometry
            // therefore reads as a zero-length line at the origin, not as missing values.
            m_startX = RegisterNewNullProperty<double>("StartX", defaultvalue: 0.0);
            m_startY = RegisterNewNullProperty<double>("StartY", defaultvalue: 0.0);
            m_startZ = RegisterNewNullProperty<double>("StartZ", defaultvalue: 0.0);
            m_endX = RegisterNewNullProperty<double>("EndX", defaultvalue: 0.0);
            m_endY = RegisterNewNullProperty<double>("EndY", defaultvalue: 0.0);
            m_endZ = RegisterNewNullProperty<double>("EndZ", defaultvalue: 0.0);
            // The reference segment IDs at the start and end default to 0 and cannot be null.
            m_startSegmentId = RegisterNewProperty<int>("StartSegmentID", defaultvalue: 0);
            m_endSegmentId = RegisterNewProperty<int>("EndSegmentID", defaultvalue: 0);
            // The start and end limit types default to the first TxLimitEnum member.
            m_startType = RegisterNewProperty<TxLimitEnum>("StartType", defaultvalue: default(TxLimitEnum));
            m_endType = RegisterNewProperty<TxLimitEnum>("EndType", defaultvalue: default(TxLimitEnum));
            #endregion
        }
        #endregion

        #region Validation
        /// <summary>
        /// Checks the group entries for the given key and then always hands over to the base
        /// validation. An error message is built here only when the group check returns a non-empty
        /// message.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            var ErrorMsg = "";
            // The group check runs on the nullable group ID. A null or empty result means the
            // group entries passed.
            ErrorMsg = new TxStiffenerValidator(this).Validate(key);

            #region Error Validation for the Properties
            if (!string.IsNullOrEmpty(ErrorMsg))
            {
                // The error is labelled with this entity's type name and with the modelling
                // section and stiffener group captions, so the user can see where the entry came
                // from.
                ErrorInfo = new CsrsValidationError(key, "", ErrorMsg, this.GetType().Name,
                            TxSectionInfo.TransverseModeling + " - " + Resources.Resources.TxStiffenerGroup_Name,
                            true, default(EnumErrorType), default(EnumErrorCategory));
            }
            #endregion

            // Base validation runs in every case, including when a group error was found above.
            return base.ValidateObject(key, ErrorInfo);
        }
        #endregion
    }
}
