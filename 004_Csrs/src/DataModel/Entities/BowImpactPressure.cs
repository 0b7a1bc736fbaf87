using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Represents the Bow Pressure calculation.
    /// </summary>
    public class BowImpactPressure : BaseItem
    {
        #region Private Variables

        //!< Storage of Bow Impact Collection.
        private ObservableCollectionExtention<BowImpact> m_bowImpactColl;

        #endregion Private Variables

        /// <summary>
        /// The collection starts null; callers assign one before adding rows.
        /// </summary>
        public BowImpactPressure()
        {
            m_bowImpactColl = null;
        }

        #region Public Property

        /// <summary>
        /// Collection of stiffeners for which the bow pressure is to be calculated.
        /// </summary>
        public ObservableCollectionExtention<BowImpact> BowImpactColl
        {
            get
            {
                // This may be null, so check before looping over it.
                return m_bowImpactColl;
            }

            set
            {
                m_bowImpactColl = value;
            }
        }

        #endregion Public Property
    }
}
