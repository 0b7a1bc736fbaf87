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

        // The yielding screen's names of the set (its id, number, name and whether it is used),
        // and what the screen keeps of it: its order in the grid, its slave node and whether it
        // is the set being picked.
        public DataAttribute<int> AverageSetId => SetId;
        public int AverageSetNumber => SetId.Value;
        public int AverageSetNo { get => SetId.Value; set => SetId.Value = value; }
        public string Name => SetName.Value;
        public DataAttribute<bool> IsSelected => UseAverageStress;
        /// <summary>The set's number as the batch re-run's yielding names it.</summary>
        public int AverageType { get => SetId.Value; set => SetId.Value = value; }
        public AverageSetType SetType => new AverageSetType(this);
        public int Order { get; set; }
        public int SlaveNode { get; set; }
        public bool IsActiveAverageSet { get; set; }
        #endregion
    }

    /// <summary>The type of an average set as the yielding screen reads it: the set's name.</summary>
    public class AverageSetType
    {
        private readonly AverageSet m_set;
        public AverageSetType(AverageSet set) { m_set = set; }
        public string SetTypeName => m_set.SetName.Value;
    }
}
