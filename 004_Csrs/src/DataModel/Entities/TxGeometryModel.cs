/*
 * Groups the parts of one structure's geometry: a registered structure ID, one horizontal
 * stringer, and lists of brackets, transverse webs, openings, face plates and tripping brackets.
 * The constructor calls Initilize, which creates only the ID attribute. Every list and the
 * stringer start null, so a caller must assign a list before adding to it, and readers must treat
 * null as no parts of that kind. Setters replace whole references and raise no change notice.
 */
using System.Collections.Generic;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    public class TxGeometryModel : BaseItem
    {
        #region Fields
        private NDataAttribute<int> m_structureID;
        private List<Bracket> m_bracketList;
        private List<TransWeb> m_transWebList;
        private List<Opening> m_openingList;
        private List<FacePlate> m_faceplatesList;
        /// <summary>
        /// A single object, not a list, so a geometry holds at most one stringer, and null means
        /// none is set.
        /// </summary>
        private HorizontalStringer m_horizontalStringer;
        private List<TrippingBracket> m_trippingBracketList;
        #endregion  
        #region Ctor
        public TxGeometryModel()
            : base()
        {
            Initilize();
        }
        #endregion

        #region Properties

        public NDataAttribute<int> StructureID
        {
            get
            {
                return m_structureID;
            }
            set
            {
                m_structureID = value;
            }
        }

        public List<Bracket> BracketList
        {
            get
            {
                return m_bracketList;
            }
            set
            {
                m_bracketList = value;
            }
        }
        public List<Opening> OpeningList
        {
            get
            {
                return m_openingList;
            }
            set
            {
                m_openingList = value;
            }
        }

        public List<TransWeb> TransWebList
        {
            get
            {
                return m_transWebList;
            }
            set
            {
                m_transWebList = value;
            }
        }

        public List<FacePlate> FaceplateList
        {
            get
            {
                return m_faceplatesList;
            }
            set
            {
                m_faceplatesList = value;
            }
        }
        public HorizontalStringer HorizontalStringer
        {
            get
            {
                return m_horizontalStringer;
            }
            set
            {
                m_horizontalStringer = value;
            }
        }

        public List<TrippingBracket> TrippingBracketList
        {
            get
            {
                return m_trippingBracketList;
            }
            set
            {
                m_trippingBracketList = value;
            }
        }

        #endregion



        #region Methods

        private void Initilize()
        {
            // Only the ID is registered, with a trailing 0; the part lists stay outside the
            // attribute registration and are plain references.
            m_structureID = RegisterNewNullProperty<int>("StructureID", null, true, null, Csrs.Common.CommonEntities.Enumeration.EnumInputType.Numeric, 0);

            m_faceplatesList = null;
            m_bracketList = null;
            m_transWebList = null;
            m_openingList = null;
            m_horizontalStringer = null;
            m_trippingBracketList = null;
        }

        #endregion

     

    }
}
