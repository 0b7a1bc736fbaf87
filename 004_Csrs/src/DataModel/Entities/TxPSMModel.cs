/*
 * Holds the values for one member as BaseItem attributes, all created in the constructor. There is
 * an integer PsmID and twelve NDataAttribute<double> fields forming six Req/Off pairs (SMnet,
 * Twnet, Tfnet, MI, ShearAreanet, WebDepth). There are also three string attributes and two
 * corrosion additions. Each double is registered with a unit label, and both halves of a pair
 * share the same label. No logic lives here, and every setter swaps the whole attribute object.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Class to represent Primary Support Member Model
    /// </summary>
    [Serializable]
    public class TxPSMModel : BaseItem
    {
        #region Variable Declaration

        /// <summary>
        /// PsmID is registered through the overload that takes false and no unit label, unlike the
        /// doubles below.
        /// </summary>
        private NDataAttribute<int> m_psmID;

        private NDataAttribute<double> m_sMnetReq;

        private NDataAttribute<double> m_sMnetOff;

        /// <summary>
        /// The four thickness attributes, TwnetReq/Off and TfnetReq/Off, are all labelled "mm".
        /// </summary>
        private NDataAttribute<double> m_twnetReq;

        private NDataAttribute<double> m_twnetOff;

        private NDataAttribute<double> m_tfnetReq;

        private NDataAttribute<double> m_tfnetOff;

        /// <summary>
        /// MIReq and MIOff are labelled "m4", the shear areas "cm2" and SMnet "cm3"; give any new
        /// field the same label as its partner.
        /// </summary>
        private NDataAttribute<double> m_mIReq;

        private NDataAttribute<double> m_mIOff;

        private NDataAttribute<double> m_shearAreanetReq;

        private NDataAttribute<double> m_shearAreanetOff;

        /// <summary>
        /// The web depth pair is labelled "m", unlike the "mm" of the thickness and corrosion
        /// attributes.
        /// </summary>
        private NDataAttribute<double> m_webDepthReq;

        /// <summary>
        /// The field is spelled m_webDepthoff, but it is registered and exposed as WebDepthOff.
        /// </summary>
        private NDataAttribute<double> m_webDepthoff;

        /// <summary>
        /// The three string attributes use RegisterNewProperty rather than RegisterNewNullProperty
        /// and carry no unit label.
        /// </summary>
        private DataAttribute<string> m_materialoffWeb;

        private DataAttribute<string> m_materialoffFlange;

        private DataAttribute<string> m_slenderness;

        private NDataAttribute<double> m_corrosionAdditionWeb;

        private NDataAttribute<double> m_corrosionAdditionFlange;

        #endregion Variable Declaration

        #region Constructor

        /// <summary>
        /// Registration order differs from declaration order: ShearAreanetOff comes before
        /// ShearAreanetReq, and WebDepthOff before WebDepthReq. Each field is still assigned
        /// exactly once.
        /// </summary>
        public TxPSMModel()
        {
            m_psmID = base.RegisterNewNullProperty<int>("PsmID", null, null, false, null, EnumInputType.Input);
            m_sMnetReq = base.RegisterNewNullProperty<double>("SMnetReq", null, null, "cm3", EnumInputType.Input);
            m_sMnetOff = base.RegisterNewNullProperty<double>("SMnetOff", null, null, "cm3", EnumInputType.Input);
            m_twnetReq = base.RegisterNewNullProperty<double>("TwnetReq", null, null, "mm", EnumInputType.Input);
            m_twnetOff = base.RegisterNewNullProperty<double>("TwnetOff", null, null, "mm", EnumInputType.Input);
            m_tfnetReq = base.RegisterNewNullProperty<double>("TfnetReq", null, null, "mm", EnumInputType.Input);
            m_tfnetOff = base.RegisterNewNullProperty<double>("TfnetOff", null, null, "mm", EnumInputType.Input);
            m_mIReq = base.RegisterNewNullProperty<double>("MIReq", null, null, "m4", EnumInputType.Input);
            m_mIOff = base.RegisterNewNullProperty<double>("MIOff", null, null, "m4", EnumInputType.Input);
            m_shearAreanetOff = base.RegisterNewNullProperty<double>("ShearAreanetOff", null, null, "cm2", EnumInputType.Input);
            m_shearAreanetReq = base.RegisterNewNullProperty<double>("ShearAreanetReq", null, null, "cm2", EnumInputType.Input);
            m_webDepthoff = base.RegisterNewNullProperty<double>("WebDepthOff", null, null, "m", EnumInputType.Input);
            m_webDepthReq = base.RegisterNewNullProperty<double>("WebDepthReq", null, null, "m", EnumInputType.Input);
            // This passes false in the fourth position, the same shape as the PsmID registration,
            // while the doubles put their unit label there.
            m_materialoffWeb = base.RegisterNewProperty<string>("MaterialoffWeb", null, null, false, null, EnumInputType.Input);
            m_materialoffFlange = base.RegisterNewProperty<string>("MaterialoffFlange", null, null, false, null, EnumInputType.Input);
            m_slenderness = base.RegisterNewProperty<string>("Slenderness", null, null, false, null, EnumInputType.Input);
            m_corrosionAdditionWeb = base.RegisterNewNullProperty<double>("CorrosionAdditionWeb", null, null, "mm", EnumInputType.Input);
            m_corrosionAdditionFlange = base.RegisterNewNullProperty<double>("CorrosionAdditionFlange", null, null, "mm", EnumInputType.Input);
        }

        #endregion Constructor

        #region Properties
        /// <summary>
        /// As with every property here, the setter replaces the attribute object created in the
        /// constructor rather than setting its value. References obtained earlier keep pointing at
        /// the old object.
        /// </summary>
        public NDataAttribute<int> PsmID
        {
            get
            {
                return m_psmID;
            }
            set
            {
                m_psmID = value;
            }
        }
        /// <summary>
        /// The getter returns the live attribute, so a caller can set its Value in place without
        /// touching the setter.
        /// </summary>
        public NDataAttribute<double> SMnetReq
        {
            get
            {
                return m_sMnetReq;
            }
            set
            {
                m_sMnetReq = value;
            }
        }
        public NDataAttribute<double> SMnetOff
        {
            get
            {
                return m_sMnetOff;
            }
            set
            {
                m_sMnetOff = value;
            }
        }
        public NDataAttribute<double> TwnetReq
        {
            get
            {
                return m_twnetReq;
            }
            set
            {
                m_twnetReq = value;
            }
        }
        public NDataAttribute<double> TwnetOff
        {
            get
            {
                return m_twnetOff;
            }
            set
            {
                m_twnetOff = value;
            }
        }
        public NDataAttribute<double> TfnetReq
        {
            get
            {
                return m_tfnetReq;
            }
            set
            {
                m_tfnetReq = value;
            }
        }
        public NDataAttribute<double> TfnetOff
        {
            get
            {
                return m_tfnetOff;
            }
            set
            {
                m_tfnetOff = value;
            }
        }
        public NDataAttribute<double> MIReq
        {
            get
            {
                return m_mIReq;
            }
            set
            {
                m_mIReq = value;
            }
        }
        public NDataAttribute<double> MIOff
        {
            get
            {
                return m_mIOff;
            }
            set
            {
                m_mIOff = value;
            }
        }
        public NDataAttribute<double> ShearAreanetReq
        {
            get
            {
                return m_shearAreanetReq;
            }
            set
            {
                m_shearAreanetReq = value;
            }
        }
        public NDataAttribute<double> ShearAreanetOff
        {
            get
            {
                return m_shearAreanetOff;
            }
            set
            {
                m_shearAreanetOff = value;
            }
        }
        public NDataAttribute<double> WebDepthReq
        {
            get
            {
                return m_webDepthReq;
            }
            set
            {
                m_webDepthReq = value;
            }
        }
        public NDataAttribute<double> WebDepthOff
        {
            get
            {
                return m_webDepthoff;
            }
            set
            {
                m_webDepthoff = value;
            }
        }
        /// <summary>
        /// This string attribute comes from RegisterNewProperty and is a DataAttribute, not an
        /// NDataAttribute like the numeric fields.
        /// </summary>
        public DataAttribute<string> MaterialoffWeb
        {
            get
            {
                return m_materialoffWeb;
            }
            set
            {
                m_materialoffWeb = value;
            }
        }
        public DataAttribute<string> MaterialoffFlange
        {
            get
            {
                return m_materialoffFlange;
            }
            set
            {
                m_materialoffFlange = value;
            }
        }
        public DataAttribute<string> Slenderness
        {
            get
            {
                return m_slenderness;
            }
            set
            {
                m_slenderness = value;
            }
        }
        /// <summary>
        /// CorrosionAdditionWeb and CorrosionAdditionFlange are separate "mm" attributes, one per
        /// part, with no Req/Off split.
        /// </summary>
        public NDataAttribute<double> CorrosionAdditionWeb
        {
            get
            {
                return m_corrosionAdditionWeb;
            }
            set
            {
                m_corrosionAdditionWeb = value;
            }
        }
        public NDataAttribute<double> CorrosionAdditionFlange
        {
            get
            {
                return m_corrosionAdditionFlange;
            }
            set
            {
                m_corrosionAdditionFlange = value;
            }
        }

        #endregion Properties
    }
}
