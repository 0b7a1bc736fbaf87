using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Features to calculate a Bottom Slamming Pressure.
    /// </summary>
    public class BottomSlammingPressure : BaseItem
    {
        #region Private Variables

        /// <summary>
        /// Holds the per-frame bottom slamming rows; it stays null until a collection is assigned.
        /// </summary>
        private ObservableCollectionExtention<BottomSlamming> m_bottomSlammingColl;

        #endregion Private Variables

        /// <summary>
        /// Constructor of BottomSlammingPressure.
        /// </summary>
        public BottomSlammingPressure()
        {
            // Callers must assign a collection before adding rows, since no empty one is created
            // here.
            m_bottomSlammingColl = null;
        }

        #region Public Property

        /// <summary>
        /// Collection of stiffeners for which the bottom pressure is to be calculated.
        /// </summary>
        public ObservableCollectionExtention<BottomSlamming> BottomSlammingColl
        {
            get
            {
                // This may be null, so check before looping over it.
                return m_bottomSlammingColl;
            }

            set
            {
                m_bottomSlammingColl = value;
            }
        }

        #endregion Public Property
    }
}
