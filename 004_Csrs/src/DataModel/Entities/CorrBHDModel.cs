using System;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;


namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Defines The Corrugated BHD Model
    /// </summary>
    public class CorrBHDModel : BaseItem
    {

        #region DATA MEMBERS

        /// <summary>
        /// Defines the Upper Stool Object
        /// </summary>
        StrakeStiffModel m_upperStool;

        /// <summary>
        /// Defines the corrugation strake collection
        /// </summary>
        ObservableCollectionExtention<TxAssStrakeModel> m_corrugationStrakeList;

        /// <summary>
        /// Defines the shedder strake collection
        /// </summary>
        ObservableCollectionExtention<TxAssStrakeModel> m_shedderStrakeList;

        /// <summary>
        /// Defines the shedder stiffener collection
        /// </summary>
        ObservableCollectionExtention<TxAssStiffenerModel> m_shedderStiffenerList;

        /// <summary>
        /// Defines the lower stool object
        /// </summary>
        StrakeStiffModel m_lowerStool;


        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Constructor
        /// </summary>
        public CorrBHDModel()
        {
            // All parts start null, so readers must check for null before walking any list; the
            // lower stool is left at its default null too.
            m_upperStool = null;
            m_corrugationStrakeList = null;
            m_shedderStrakeList = null;
            m_shedderStiffenerList = null;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the UpperStool
        /// </summary>
        public StrakeStiffModel UpperStool
        {
            get { return m_upperStool; }
            // Setters here raise no change notice, so bound views do not see a replaced stool or
            // list until they rebind.
            set { m_upperStool = value; }
        }

        /// <summary>
        /// Gets or sets the CorrugationStrakeList
        /// </summary>
        public ObservableCollectionExtention<TxAssStrakeModel> CorrugationStrakeList
        {
            // The list is held by reference; changes made through the returned collection change
            // this model's contents.
            get { return m_corrugationStrakeList; }
            set { m_corrugationStrakeList = value; }
        }

        /// <summary>
        /// Gets or sets the ShedderStrakeList
        /// </summary>
        public ObservableCollectionExtention<TxAssStrakeModel> ShedderStrakeList
        {
            get { return m_shedderStrakeList; }
            set { m_shedderStrakeList = value; }
        }

        /// <summary>
        /// Gets or sets the ShedderStiffenerList
        /// </summary>
        public ObservableCollectionExtention<TxAssStiffenerModel> ShedderStiffenerList
        {
            get { return m_shedderStiffenerList; }
            set { m_shedderStiffenerList = value; }
        }

        /// <summary>
        /// Gets or sets the LowerStool
        /// </summary>
        public StrakeStiffModel LowerStool
        {
            get { return m_lowerStool; }
            set { m_lowerStool = value; }
        }

        #endregion

    }
}
