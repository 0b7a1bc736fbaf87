using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Defines Transverse Web for Cargo Tank
    /// </summary>
    public class TransWebCargoTkModel : BaseItem
    {

        #region DATA MEMBERS

        /// <summary>
        /// Defines Deck Transverse Members
        /// </summary>
        TxAssSuppMemModel m_deckTranverse;

        /// <summary>
        /// Defines Vertical Web
        /// </summary>
        TxAssSuppMemModel m_verticalWeb;

        /// <summary>
        /// Defines Cross Ties
        /// </summary>
        TxAssSuppMemModel m_crossTies;


        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Constructor
        /// </summary>
        public TransWebCargoTkModel()
        {
            // The three members start null and are set one by one; any of them may stay null if it
            // is never assigned.
            m_deckTranverse = null;
            m_verticalWeb = null;
            m_crossTies = null;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the DeckTransverse
        /// </summary>
        public TxAssSuppMemModel DeckTransverse
        {
            // The setter raises no change notice to bound views.
            get { return m_deckTranverse; }
            set { m_deckTranverse = value; }
        }

        /// <summary>
        /// Gets or sets the VerticalWeb
        /// </summary>
        public TxAssSuppMemModel VerticalWeb
        {
            get { return m_verticalWeb; }
            set { m_verticalWeb = value; }
        }

        /// <summary>
        /// Gets or sets the CrossTies
        /// </summary>
        public TxAssSuppMemModel CrossTies
        {
            get { return m_crossTies; }
            set { m_crossTies = value; }
        }

        #endregion
    }
}
