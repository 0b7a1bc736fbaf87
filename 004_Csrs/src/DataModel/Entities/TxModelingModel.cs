/*
 * Holds the transverse section collection for a model. On validation it stamps the model's
 * LastModifiedDate with the newest date among its sections before the base check runs. The
 * collection starts null and is replaced as a whole through the property, which raises a change
 * notice under that name.
 */
using System;

using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    public class TxModelingModel : BaseItem
    {
        #region Ctors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public TxModelingModel()
            : base()
        {
            Initilize();
        }

        #endregion
        #region Fields

        private  ObservableCollectionExtention<TxSectionModel> m_txSectionList;

        #endregion


        #region Properties
        public ObservableCollectionExtention<TxSectionModel> TxSectionList
        {
            get
            {
                return m_txSectionList;
            }
            // Only replacing the collection notifies here; adding to or removing from the current
            // collection does not pass through this setter.
            set
            {
                m_txSectionList = value;
                OnPropertyChanged("TxSectionList");
            }
        }

        #endregion  
        #region Methods

        private void Initilize()
        {
            m_txSectionList = null;
        }

        #endregion

        /// <summary>
        /// IsValid rewrites LastModifiedDate as a side effect. For example, sections dated A and a
        /// later B give B, and a null or empty collection gives DateTime.MinValue.
        /// </summary>
        public override bool IsValid()
        {
            LastModifiedDate = (TxSectionList != null && TxSectionList.Count > 0 ) ? TxSectionList.Max(S => S.LastModifiedDate) : DateTime.MinValue;

            return base.IsValid();
        }
    }
}
