/*
 * Holds the column definitions of one beam column group for one model, and keeps the base item's
 * ParentList on the same collection as Columns.
 */
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using System;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ColumnBucklingData : BaseItem
    {
        #region Private Members
        private ObservableCollectionExtention<ColumnDefinition> m_Columns;
        #endregion Private Members

        #region Constructor
        public ColumnBucklingData()
        {
            // Goes through the Columns setter rather than the field, so ParentList is set to the
            // new collection from the start.
            Columns = new ObservableCollectionExtention<ColumnDefinition>();
        }
        #endregion

        #region Public Members
        public int ModelID { get; set; }

        /// <summary>The data of the beam column group (by its group node), and whether it is of the activated model.</summary>
        public int GroupNodeID { get; set; }
        /// <summary>
        /// True when ModelID equals the active model's id; with no FEDataModel instance the
        /// fallback is ModelID itself, so the comparison is true and the data counts as current.
        /// </summary>
        public bool IsCurrent => ModelID == (FEDataModel.Instance?.ModelId.Value ?? ModelID);
        public static ColumnBucklingData CreateNew() => new ColumnBucklingData();
        public ObservableCollectionExtention<ColumnDefinition> Columns
        {
            get { return m_Columns; }
            set 
            { 
                m_Columns = value; 
                // ParentList follows every replacement of the collection; assigning m_Columns
                // directly would leave the two apart.
                ParentList = value;
            }
        }
        #endregion Public Members
    }
}
