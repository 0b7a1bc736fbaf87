using Csrs.Common.Base;
using Csrs.Common.ValidationRules;

using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Stcutural Members for Bow Pressure.
    /// </summary>
    public class BowImpact : BaseItem
    {
        #region Private Variables

        // frame number at which air pressure is to be considered.
        private DataAttribute<int> m_frameNo;

        /// <summary>
        /// Offset holds an int but is registered as a double input in mm, so fractional entries are
        /// lost.
        /// </summary>
        private DataAttribute<int> m_offset;

        //offset station length wrt baseline
        private Point3D m_YZ;

        //! Highest deck at side.
        private DataAttribute<double> m_deckHeight;

        //! Bow impact pressure.
        private DataAttribute<double> m_pFB;

        //! Bow impact area factor.
        private DataAttribute<double> m_fFB;

        //! 0 at max draft,l/2 in Expression: cFB*c0,2/((a1+b1).*(a2+b2)).
        private DataAttribute<double> m_cFB;

        //! forward speed.
        private DataAttribute<double> m_vim;

        //! Variable,Represent Local bow impact angle,wrt water level.
        private DataAttribute<double> m_gammaWL;

        //! Variable,Represent Local waterline angle,wrt water level.
        private DataAttribute<double> m_alphaWL;

        //! Variable,Represent Local body plan angle.
        private DataAttribute<double> m_betaPL;

        #endregion Private Variables

        /// <summary>
        /// Every value is checked by ValidateData; units are metres for deck height, kN/m2 for
        /// pressure, knot for speed and deg for the angles.
        /// </summary>
        public BowImpact()
        {
            m_frameNo = RegisterNewProperty<int>("FrameNo", ValidateData, "Frame Number");
            m_offset = RegisterNewProperty<int>("Offset", ValidateData, "Offset", true, "mm", EnumInputType.Double);
            // YZ is a plain point that stays null until assigned and is not validated.
            m_YZ = null;
            // Deck height is the only value here passed with the named isFromUI argument, so it is
            // marked as entered from the UI.
            m_deckHeight = RegisterNewProperty<double>("DeckHeight", ValidateData, "Highest deck at side from BL", isMandatory: true, "m");
            m_pFB = RegisterNewProperty<double>("PFB", ValidateData, "PFB", "kN/m2");
            // FFB and CFB are read-only and registered with the flag set to false, so they are
            // shown but not typed in.
            m_fFB = RegisterNewProperty<double>("FFB", ValidateData, "FFB", false, null, EnumInputType.ReadOnly);
            m_cFB = RegisterNewProperty<double>("CFB", ValidateData, "CFB", false, null, EnumInputType.ReadOnly);
            m_vim = RegisterNewProperty<double>("Vim", ValidateData, "Vim", "knot");
            // The Greek symbols in these labels are display text; keep them when changing a label.
            m_gammaWL = RegisterNewProperty<double>("GammaWL", ValidateData, "Local bow impact angle,γwl", "deg");
            m_alphaWL = RegisterNewProperty<double>("AlphaWL", ValidateData, "Local waterline angle,αwl", "deg");
            m_betaPL = RegisterNewProperty<double>("BetaPL", ValidateData, "Local body plan angle,βpl", "deg");
        }

        #region Public Property

        #region Common Property

        public DataAttribute<int> FrameNo
        {
            get { return m_frameNo; }
            set { m_frameNo = value; }
        }

        public DataAttribute<int> Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        /// <summary>
        /// Co-ordinate point in YZ surface.
        /// </summary>
        public Point3D YZ
        {
            get
            {
                // This may be null until set, so check it before use.
                return m_YZ;
            }

            set
            {
                m_YZ = value;
            }
        }

        #endregion Common Property

        /// <summary>
        /// Highest deck at side from BL.
        /// </summary>
        public DataAttribute<double> DeckHeight
        {
            get { return m_deckHeight; }
            set { m_deckHeight = value; }
        }

        /// <summary>
        /// Bow impact pressure.
        /// </summary>
        public DataAttribute<double> PFB
        {
            get { return m_pFB; }
            set { m_pFB = value; }
        }

        /// <summary>
        /// Bow impact area factor.
        /// </summary>
        public DataAttribute<double> FFB
        {
            get { return m_fFB; }
            set { m_fFB = value; }
        }

        /// <summary>
        /// 0 at max draft,l/2 in Expression: cFB*c0,2/((a1+b1).*(a2+b2))
        /// </summary>
        public DataAttribute<double> CFB
        {
            get { return m_cFB; }
            set { m_cFB = value; }
        }

        /// <summary>
        /// Forward speed.
        /// </summary>
        public DataAttribute<double> Vim
        {
            get { return m_vim; }
            set { m_vim = value; }
        }

        /// <summary>
        /// Represent the Variable “Local bow impact angle, wrt the water level”
        /// </summary>
        public DataAttribute<double> GammaWL
        {
            get { return m_gammaWL; }
            set { m_gammaWL = value; }
        }

        /// <summary>
        /// Represent the Variable “Local waterline angle, wrt the water level”
        /// </summary>
        public DataAttribute<double> AlphaWL
        {
            get { return m_alphaWL; }
            set { m_alphaWL = value; }
        }

        /// <summary>
        /// Represent the Variable “Local body plan angle”
        /// </summary>
        public DataAttribute<double> BetaPL
        {
            get { return m_betaPL; }
            set { m_betaPL = value; }
        }

        #endregion Public Property
    }
}
