using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    public class AverageSet : BaseItem
    {
        #region Private members
        private DataAttribute<int> m_SetId;
        private DataAttribute<string> m_SetName;
        private DataAttribute<bool> m_UseAverageStress;
        private bool m_isSavedInHDF5;
        #endregion
        /// <summary>
        /// All three properties are registered with ValidateData. The final true argument is passed
        /// for each of them.
        /// </summary>
        public AverageSet()
        {
            m_SetId = RegisterNewProperty<int>("SetId", ValidateData, "Set Id", true);
            m_SetName = RegisterNewProperty<string>("SetName", ValidateData, "Set Name", true);
            m_UseAverageStress = RegisterNewProperty<bool>("UseAverageStress", ValidateData, "Use Average Stress", true);
        }
        #region public properties
        public DataAttribute<int> SetId
        {
            get { return m_SetId; }
            set { m_SetId = value; }
        }
        public DataAttribute<string> SetName
        {
            get { return m_SetName; }
            set { m_SetName = value; }
        }
        public DataAttribute<bool> UseAverageStress
        {
            get { return m_UseAverageStress; }
            set { m_UseAverageStress = value; }
        }
        /// <summary>
        /// This plain bool is outside the registered properties, so it gets no validation.
        /// </summary>
        public bool IsSavedInHDF5
        {
            get { return m_isSavedInHDF5; }
            // Unlike the attribute setters above, this one raises a change notice.
            set { m_isSavedInHDF5 = value; OnPropertyChanged("IsSavedInHDF5"); }
        }
        #endregion
    }
}
