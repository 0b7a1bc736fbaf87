using System.Collections.ObjectModel;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Defines the StrakeStiff Model
    /// </summary>
    public class StrakeStiffModel : BaseItem
    {

        #region DATA MEMBERS

        /// <summary>
        /// Defines the Aft strake collection
        /// </summary>
        ObservableCollectionExtention<TxAssStrakeModel> m_strakeAft;

        /// <summary>
        /// Defines the Aft stiffener collection
        /// </summary>
        ObservableCollectionExtention<TxAssStiffenerModel> m_stiffenerAft;

        /// <summary>
        /// Defines the Forward Strake collection
        /// </summary>
        ObservableCollectionExtention<TxAssStrakeModel> m_strakeFwd;

        /// <summary>
        /// Defines the Forward Stiffener Collection
        /// </summary>
        ObservableCollectionExtention<TxAssStiffenerModel> m_stiffenerFwd;

        /// <summary>
        /// Defines the BottomTop strake collection
        /// </summary>
        ObservableCollectionExtention<TxAssStrakeModel> m_strakeBottomTop;


        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Constructor
        /// </summary>
        public StrakeStiffModel()
        {
            // Every collection starts null rather than empty, so callers must create a list before
            // adding to it.
            m_strakeAft = null;
            m_stiffenerAft = null;
            m_strakeFwd = null;
            m_stiffenerFwd = null;
            m_strakeBottomTop = null;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the TxStrakeAftList
        /// </summary>
        public ObservableCollectionExtention<TxAssStrakeModel> TxStrakeAftList
        {
            // Setters raise no change notice; a view bound to this list keeps the old instance
            // after it is replaced.
            get { return m_strakeAft; }
            set { m_strakeAft = value; }
        }

        /// <summary>
        /// Gets or sets the TxStiffenerAftList
        /// </summary>
        public ObservableCollectionExtention<TxAssStiffenerModel> TxStiffenerAftList
        {
            get { return m_stiffenerAft; }
            set { m_stiffenerAft = value; }
        }

        /// <summary>
        /// Gets or sets the TxStrakeFwdList
        /// </summary>
        public ObservableCollectionExtention<TxAssStrakeModel> TxStrakeFwdList
        {
            get { return m_strakeFwd; }
            set { m_strakeFwd = value; }
        }

        /// <summary>
        /// Gets or sets the TxStiffenerFwdList
        /// </summary>
        public ObservableCollectionExtention<TxAssStiffenerModel> TxStiffenerFwdList
        {
            get { return m_stiffenerFwd; }
            set { m_stiffenerFwd = value; }
        }

        /// <summary>
        /// Gets or sets the TxStrakeBottomTopList
        /// </summary>
        public ObservableCollectionExtention<TxAssStrakeModel> TxStrakeBottomTopList
        {
            // Bottom/top strakes have no matching stiffener list in this model.
            get { return m_strakeBottomTop; }
            set { m_strakeBottomTop = value; }
        }

        #endregion

    }
}
