using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Feature to create Tripping Bracket.
    /// </summary>
    public class TrippingBracket : BaseItem
    {
        #region Private Variables

        //! Added to store Tripping Bracket id.
        private DataAttribute<int> m_trippingBrackID;

        //! Added to store TrippingBracket Name.
        private DataAttribute<string> m_trippingBracketName;

        //! Added to store distance method.
        private DataAttribute<OffsetMethodsEnum> m_Offset;

        //! Added to store distance.
        private NDataAttribute<double> m_offsetdistance;

        //! Added to store Tripping bracket Depth.
        private NDataAttribute<double> m_depth;

        //! Added to store Tripping bracket Start Limit.
        private DataAttribute<string> m_startLimit;

        //! Added to store Tripping bracket End Limit.
        private DataAttribute<string> m_endLimit;

        //! Added to store Tripping bracket Angle.
        private NDataAttribute<double> m_angle;

        //! Added to store Tripping bracket SThrip.
        private NDataAttribute<double> m_sTrip;

        //! Added to store WebThickness of the Tripping Bracket.
        private NDataAttribute<double> m_webThickness;

        //! Added to store FlangeThickness of the Tripping Bracket.
        private NDataAttribute<double> m_flangeThickness;

        //! Added to store attached FacePlate ID.
        private DataAttribute<int> m_attachedFacePlateID;

        //! Added to store attached Stiffner ID.
        private DataAttribute<int> m_attachedStiffID;

        //! Added to store attached StiffnerTransverse value.
        private DataAttribute<bool> m_isAttachedStiffTransverse;

        //! Added to store Material id.
        private DataAttribute<int> m_materialID;

        #endregion Private Variables

        /// <summary>
        /// Default Constructor of Tripping Bracket.
        /// </summary>
        public TrippingBracket()
        {
            // The id, offset distance, limits and angle are registered as read-only inputs, so
            // they are shown but not typed in by the user.
            m_trippingBrackID = RegisterNewProperty<int>("TrippingBracketID", null, "", true, "", EnumInputType.ReadOnly);
            m_trippingBracketName = RegisterNewProperty<string>("TrippingBracketName", null, "", true, null, EnumInputType.String);
            // OffsetDistance is nullable, so it may stay unset until a value is derived for it.
            m_offsetdistance = RegisterNewNullProperty<double>("OffsetDistance", null, "", true, "", EnumInputType.ReadOnly);
            // Depth is registered with defaults only, unlike the thicknesses, which are double
            // inputs.
            m_depth = RegisterNewNullProperty<double>("Depth");
            m_startLimit = RegisterNewProperty<string>("StartLimit", null, "", true, "", EnumInputType.ReadOnly);
            m_endLimit = RegisterNewProperty<string>("EndLimit", null, "", true, "", EnumInputType.ReadOnly);
            m_angle = RegisterNewNullProperty<double>("Angle", null, "", true, "", EnumInputType.ReadOnly);
            // STrip holds a nullable double but is registered with a string input type, so any
            // change to its input type affects how it is edited.
            m_sTrip = RegisterNewNullProperty<double>("STrip", null, "", true, "", EnumInputType.String);
            // The thickness registrations use a shorter overload than the lines above it, with the
            // flag passed in place of the text argument.
            m_webThickness = RegisterNewNullProperty<double>("WebThickness", null, true, "", EnumInputType.Double);
            m_flangeThickness = RegisterNewNullProperty<double>("FlangeThickness", null, true, "", EnumInputType.Double);
            m_attachedFacePlateID = RegisterNewProperty<int>("AttachedFacePlateID");
            // The offset method is registered after the distance it governs; both are needed to
            // place the bracket.
            m_Offset = RegisterNewProperty<OffsetMethodsEnum>("Offset");
            // AttachedStiffenerID and IsAttachedStiffenerTransverse are read together to pick
            // which stiffener the bracket is attached to.
            m_attachedStiffID = RegisterNewProperty<int>("AttachedStiffenerID");
            m_isAttachedStiffTransverse = RegisterNewProperty<bool>("IsAttachedStiffenerTransverse");
            // MaterialID is the only member here registered with the flag set to false.
            m_materialID = RegisterNewProperty<int>("MaterialID", null, false);
        }

        #region Public Properties

        /// <summary>
        /// To update and access Tripping Bracket id.
        /// </summary>
        public DataAttribute<int> TrippingBracketID
        {
            get
            {
                return m_trippingBrackID;
            }
            set
            {
                m_trippingBrackID = value;
            }
        }

        /// <summary>
        /// To update and access Tripping Bracket Name.
        /// </summary>
        public DataAttribute<string> TrippingBracketName
        {
            get
            {
                return m_trippingBracketName;
            }
            set
            {
                m_trippingBracketName = value;
            }
        }

        /// <summary>
        /// To update and access Offset Method.
        /// </summary>
        public DataAttribute<OffsetMethodsEnum> Offset
        {
            get
            {
                // Offset selects the method and OffsetDistance holds the amount, so change them
                // together.
                return m_Offset;
            }
            set
            {
                m_Offset = value;
            }
        }

        /// <summary>
        /// To update and access Offset distance.
        /// </summary>
        public NDataAttribute<double> OffsetDistance
        {
            get
            {
                return m_offsetdistance;
            }
            set
            {
                m_offsetdistance = value;
            }
        }

        /// <summary>
        /// To update and access Tripping Bracket Depth.
        /// </summary>
        public NDataAttribute<double> Depth
        {
            get
            {
                return m_depth;
            }
            set
            {
                m_depth = value;
            }
        }

        /// <summary>
        /// To update and access Tripping Bracket StartLimit.
        /// </summary>
        public DataAttribute<string> StartLimit
        {
            get
            {
                // StartLimit and EndLimit hold names as strings, not numbers, and are read-only in
                // the UI.
                return m_startLimit;
            }
            set
            {
                m_startLimit = value;
            }
        }

        /// <summary>
        /// To update and access Tripping Bracket EndLimit.
        /// </summary>
        public DataAttribute<string> EndLimit
        {
            get
            {
                return m_endLimit;
            }
            set
            {
                m_endLimit = value;
            }
        }

        /// <summary>
        /// To update and access Tripping Bracket Rotation angle.
        /// </summary>
        public NDataAttribute<double> Angle
        {
            get
            {
                return m_angle;
            }
            set
            {
                m_angle = value;
            }
        }

        /// <summary>
        /// To update and access Tripping Bracket STrip value.
        /// </summary>
        public NDataAttribute<double> STrip
        {
            get
            {
                return m_sTrip;
            }
            set
            {
                m_sTrip = value;
            }
        }

        /// <summary>
        /// To update and access Web Thickness.
        /// </summary>
        public NDataAttribute<double> WebThickness
        {
            get
            {
                return m_webThickness;
            }
            set
            {
                m_webThickness = value;
            }
        }

        /// <summary>
        /// To update and access Flange Thickness.
        /// </summary>
        public NDataAttribute<double> FlangeThickness
        {
            get
            {
                return m_flangeThickness;
            }
            set
            {
                m_flangeThickness = value;
            }
        }

        /// <summary>
        /// To update and access attached FacePlateID.
        /// </summary>
        public DataAttribute<int> AttachedFacePlateID
        {
            get
            {
                return m_attachedFacePlateID;
            }
            set
            {
                m_attachedFacePlateID = value;
            }
        }

        /// <summary>
        /// To update and access attached StiffenerID.
        /// </summary>
        public DataAttribute<int> AttachedStiffenerID
        {
            get
            {
                return m_attachedStiffID;
            }
            set
            {
                m_attachedStiffID = value;
            }
        }

        /// <summary>
        /// To update and access IsAttachedStiffenerTransverse.
        /// </summary>
        public DataAttribute<bool> IsAttachedStiffenerTransverse
        {
            get
            {
                return m_isAttachedStiffTransverse;
            }
            set
            {
                m_isAttachedStiffTransverse = value;
            }
        }

        /// <summary>
        /// To update and access Tripping Bracket Material ID.
        /// </summary>
        public DataAttribute<int> MaterialID
        {
            get
            {
                return m_materialID;
            }
            set
            {
                m_materialID = value;
            }
        }

        #endregion Public Properties
    }
}
