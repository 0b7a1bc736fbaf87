/*
 * Holds a dominant loading choice (loading condition, design load set and load case) together with
 * a pressure in kN/m2, each as an attribute registered and checked through ValidateData. The
 * constructor starts every instance at the Homogenous condition with load set HomLC02. The
 * property setters replace whole attribute objects, so a caller that kept the previous attribute
 * keeps seeing the old one.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public class DominantParameters : BaseItem
    {
        #region Private Variables

        private NDataAttribute<EnumLoadingCondition> m_loadCondition; 
        private NDataAttribute<EnumLoadSetId> m_loadSetId;
        private NDataAttribute<EnumLoadCase> m_loadCase;
        private NDataAttribute<double> m_p;
        
        #endregion

        #region Constructors
        public DominantParameters()
        {
            // Each attribute is registered under a key, checked by the shared ValidateData and
            // given a display caption; only P also gets a unit.
            m_loadCondition = RegisterNewNullProperty<EnumLoadingCondition>("LoadCondition", ValidateData, "Loading Condition");
            m_loadSetId = RegisterNewNullProperty<EnumLoadSetId>("LoadSetId", ValidateData, "Design Load Set");
            m_loadCase = RegisterNewNullProperty<EnumLoadCase>("LoadCase", ValidateData, "Dominant Load Case");
            m_p = RegisterNewNullProperty<double>("P", ValidateData, "Pressure", "kN/m2");

            // These defaults are set after registration, so a new instance shows a complete
            // condition and load set instead of empty values.
            m_loadCondition.Value = EnumLoadingCondition.Homogenous;
            m_loadSetId.Value = EnumLoadSetId.HomLC02;
            m_loadCase.Value = m_loadCondition == EnumLoadingCondition.Homogenous ? EnumLoadCase.LC2 : EnumLoadCase.LC3;
        }
        #endregion

        #region Public Properties
        public NDataAttribute<EnumLoadingCondition> LoadCondition
        {
            get { return m_loadCondition; }
            set { m_loadCondition = value; }
        }
        public NDataAttribute<EnumLoadSetId> LoadSetId
        {
            get { return m_loadSetId; }
            set { m_loadSetId = value; }
        }
        public NDataAttribute<EnumLoadCase> LoadCase
        {
            get { return m_loadCase; }
            set { m_loadCase = value; }
        }
        public NDataAttribute<double> P
        {
            get { return m_p; }
            set { m_p = value; }
        }
        #endregion
    }
}
