using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class is to store the SectionModulus with the Edges and Others
    /// </summary>
    public class HGSectionModulus : BaseItem
    {
        #region Member Variables

        /// <summary>
        /// This member variable is to represent the m_ZR.
        /// </summary>
        private NDataAttribute<Double> m_ZR;

        /// <summary>
        /// This member variable is to represent the m_Zn50Off.
        /// </summary>
        private NDataAttribute<Double> m_Zn50Off;

        /// <summary>
        /// This member variable is to represent the m_ZgrsOff.
        /// </summary>
        private NDataAttribute<Double> m_ZgrsOff;

        /// <summary>
        /// This member variable is to represent the m_MatType.
        /// </summary>
        private DataAttribute<string> m_matType;

        /// <summary>
        /// This member variable is to represent the m_MatkFactor.
        /// </summary>
        private NDataAttribute<Double> m_matkFactor;

        #endregion

        #region Constructor

        /// <summary>
        ///     This function is Ctor to initialise member variables.
        /// </summary>
        public HGSectionModulus()
        {
            //This member variable is to represent the m_ZR.
            m_ZR = RegisterNewNullProperty<Double>(nameof(ZR), ValidateData, "Minimum Net, ZR ", "m3");
            // The labels and the unit "m3" given here are what the attribute carries for display,
            // alongside its value.
            m_Zn50Off = RegisterNewNullProperty<Double>(nameof(Zn50Off), ValidateData, "Net section modulus at deck  point of a hull transverse section, ZD – n50", "m3");
            m_ZgrsOff = RegisterNewNullProperty<Double>(nameof(ZgrsOff), ValidateData, "Gross section modulus at deck  point of a hull transverse section, ZD – grs", "m3");
            // The material type is a plain non-nullable string attribute, while the numeric moduli
            // and the factor k are nullable. A blank modulus therefore stays apart from zero.
            m_matType = RegisterNewProperty<string>(nameof(MatType), ValidateData, "Material Type");
            // The factor k has no unit argument because it is dimensionless.
            m_matkFactor = RegisterNewNullProperty<Double>(nameof(MatkFactor), ValidateData, "Material factor, k");

        }


        #endregion

        #region Methods

        #region Properties

        /// <summary>
        /// This property is to get or set the m_ZR.
        /// </summary>
        public NDataAttribute<Double> ZR
        {
            get { return m_ZR; }
            set { m_ZR = value; }
        }

        /// <summary>
        /// This property is to get or set the m_Zn50Off.
        /// </summary>
        public NDataAttribute<Double> Zn50Off
        {
            get { return m_Zn50Off; }
            set { m_Zn50Off = value; }
        }


        /// <summary>
        /// This property is to get or set the m_ZgrsOff.
        /// </summary>
        public NDataAttribute<Double> ZgrsOff
        {
            get { return m_ZgrsOff; }
            set { m_ZgrsOff = value; }
        }

        /// <summary>
        /// This property is to get or set the material type.
        /// </summary>
        public DataAttribute<string> MatType
        {
            get { return m_matType; }
            set { m_matType = value; }
        }

        /// <summary>
        /// This property is to get or set the factor 'k' of the material used in construction.
        /// </summary>
        public NDataAttribute<Double> MatkFactor
        {
            get { return m_matkFactor; }
            set { m_matkFactor = value; }
        }

        #region Accept
        /// <summary>
        /// This is the visitor hook. The calculator's Visit overload for this class does the
        /// computation, so this method holds no logic of its own and passes a null calculator
        /// straight through to the call.
        /// </summary>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.Visit(this);
        }

        #endregion
        #endregion
        #endregion
    }
}
