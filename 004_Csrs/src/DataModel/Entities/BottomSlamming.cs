using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Holds one frame's inputs and results for the bottom slamming check; every registered value
    /// shares the ValidateData rule.
    /// </summary>
    public class BottomSlamming : BaseItem
    {
        #region Private Variables

        // frame number at which air pressure is to be considered.
        private DataAttribute<int> m_frameNo;

        /// <summary>
        /// Offset holds an int but is registered as a double input in mm, so any fractional entry
        /// has to be converted to a whole number.
        /// </summary>
        private DataAttribute<int> m_offset;

        //offset station length wrt baseline
        private Point3D m_YZ;

        /// <summary>
        /// AdjCompId has no comment elsewhere; it holds the id of the compartment adjacent to the
        /// sea.
        /// </summary>
        private DataAttribute<int> m_adjCompId;

        //! top of hull in Z coordinate.
        private DataAttribute<double> m_zTop;

        //! Length to draft forward.
        private DataAttribute<double> m_tFe;

        //! Length to draft aft.
        private DataAttribute<double> m_tFf;

        //! Minimum global hull girder pressure.
        private DataAttribute<double> m_pSLet;

        //! Maximum global hull girder pressure.
        private DataAttribute<double> m_pSLft;

        //! Minimum cosin{psi_sl} where angle psi_sl is between panel (shell/deck) normal and vertical.
        private DataAttribute<double> m_cSLet;

        //! Maximum cosin{psi_sl} where angle psi_sl is between panel (shell/deck) normal and vertical.
        private DataAttribute<double> m_cSLft;

        //! local slamming factor
        private DataAttribute<double> m_fXL;

        //! Global slamming factor.
        private DataAttribute<double> m_fSL;

        #endregion Private Variables

        /// <summary>
        /// Each registration passes ValidateData, a display label and, where one is given, a unit.
        /// </summary>
        public BottomSlamming()
        {
            m_frameNo = RegisterNewProperty<int>("FrameNo", ValidateData, "Frame Number");
            m_offset = RegisterNewProperty<int>("Offset", ValidateData, "Offset", true, "mm", EnumInputType.Double);
            // YZ is a plain point, not a registered value, so it stays null until assigned and is
            // not validated.
            m_YZ = null;
            m_adjCompId = RegisterNewProperty<int>("AdjCompId", ValidateData, "Adjacent Compartment Id");
            // ZTop, TFe and TFf are entered in metres, and PSLet and PSLft in kN/m2.
            m_zTop = RegisterNewProperty<double>("ZTop", ValidateData, "ZTop", "m");
            m_tFe = RegisterNewProperty<double>("TFe", ValidateData, "TFe", "m");
            m_tFf = RegisterNewProperty<double>("TFf", ValidateData, "TFf", "m");
            m_pSLet = RegisterNewProperty<double>("PSLet", ValidateData, "PSLet", "kN/m2");
            m_pSLft = RegisterNewProperty<double>("PSLft", ValidateData, "PSLft", "kN/m2");
            // The cosine factors are read-only and registered with the flag set to false, so they
            // are shown but not typed in.
            m_cSLet = RegisterNewProperty<double>("CSLet", ValidateData, "CSLet", false, null, EnumInputType.ReadOnly);
            m_cSLft = RegisterNewProperty<double>("CSLft", ValidateData, "CSLft", false, null, EnumInputType.ReadOnly);
            // The slamming factors are registered with the flag set to false and no unit or input
            // type.
            m_fXL = RegisterNewProperty<double>("FXL", ValidateData, "FXL", false);
            m_fSL = RegisterNewProperty<double>("FSL", ValidateData, "FSL", false);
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
                // This may be null until set, so check it before reading its coordinates.
                return m_YZ;
            }

            set
            {
                m_YZ = value;
            }
        }

        /// <summary>
        /// Id of compartment adjacent to the sea.
        /// </summary>
        public DataAttribute<int> AdjCompId
        {
            get { return m_adjCompId; }
            set { m_adjCompId = value; }
        }

        #endregion Common Property

        /// <summary>
        /// TOP OF HULL IN Z COORDINATE.
        /// </summary>
        public DataAttribute<double> ZTop
        {
            get { return m_zTop; }
            set { m_zTop = value; }
        }

        /// <summary>
        /// Length to draft forward
        /// </summary>
        public DataAttribute<double> TFe
        {
            get { return m_tFe; }
            set { m_tFe = value; }
        }

        /// <summary>
        ///  Length to draft aft
        /// </summary>
        public DataAttribute<double> TFf
        {
            get { return m_tFf; }
            set { m_tFf = value; }
        }

        /// <summary>
        /// Minimum global hull girder pressure
        /// </summary>
        public DataAttribute<double> PSLet
        {
            get { return m_pSLet; }
            set { m_pSLet = value; }
        }

        /// <summary>
        /// Maximum global hull girder pressure
        /// </summary>
        public DataAttribute<double> PSLft
        {
            get { return m_pSLft; }
            set { m_pSLft = value; }
        }

        /// <summary>
        /// Minimum cosin{psi_sl} where angle psi_sl is between panel (shell/deck) normal and vertical
        /// </summary>
        public DataAttribute<double> CSLet
        {
            get { return m_cSLet; }
            set { m_cSLet = value; }
        }

        /// <summary>
        /// Maximum cosin{psi_sl} where angle psi_sl is between panel (shell/deck) normal and vertical
        /// </summary>
        public DataAttribute<double> CSLft
        {
            get { return m_cSLft; }
            set { m_cSLft = value; }
        }

        /// <summary>
        /// Local bow Slamming area factor
        /// </summary>
        public DataAttribute<double> FXL
        {
            get { return m_fXL; }
            set { m_fXL = value; }
        }

        /// <summary>
        /// Global bow Slamming area factor
        /// </summary>
        public DataAttribute<double> FSL
        {
            get { return m_fSL; }
            set { m_fSL = value; }
        }

        #endregion Public Property
    }
}
