using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Defines the TransWeb Model
    /// </summary>
    public class TransWebModel : BaseItem
    {
        #region DATA MEMBERS

        /// <summary>
        /// Defines the TransWeb Strake Members
        /// </summary>
        ObservableCollectionExtention<TxAssStrakeModel> m_strakeList;

        /// <summary>
        /// Defines the TransWeb Stiffener List
        /// </summary>
        ObservableCollectionExtention<TxAssStiffenerModel> m_stiffenerList;

        /// <summary>
        /// Defines the TransWeb Supportive Members
        /// </summary>
        ObservableCollectionExtention<TxAssSuppMemModel> m_supportiveMemberList;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Constructor
        /// </summary>
        public TransWebModel()
        {
            // The lists start null rather than empty, so code that reads them must check for null
            // first.
            m_strakeList = null;
            m_stiffenerList = null;
            m_supportiveMemberList = null;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the StrakeList
        /// </summary>
        public ObservableCollectionExtention<TxAssStrakeModel> TxAssStrakeList
        {
            // Replacing the list raises no change notice; only changes inside the collection
            // itself can reach a view.
            get { return m_strakeList; }
            set { m_strakeList = value; }
        }

        /// <summary>
        /// Gets or sets the StiffenerList
        /// </summary>
        public ObservableCollectionExtention<TxAssStiffenerModel> TxAssStiffenerList
        {
            get { return m_stiffenerList; }
            set { m_stiffenerList = value; }
        }

        /// <summary>
        /// Gets or sets the SupportiveMemberList
        /// </summary>
        public ObservableCollectionExtention<TxAssSuppMemModel> SupportiveMemberList
        {
            get { return m_supportiveMemberList; }
            set { m_supportiveMemberList = value; }
        }

        #endregion

    }
}
