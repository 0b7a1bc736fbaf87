using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.Common
{
  /// <summary>
  /// Carries a pending row insertion. CanInsert starts true, so handlers must set it to false to
  /// block the insert.
  /// </summary>
  public class CsrsRowInsertingEventArgs : RoutedEventArgs
  {
    #region Fields
    private object m_addedObject;
    private int m_index = -1;
    private bool m_canInsert = true;
    private IList m_dataSourceColl;
    private EnumInsert m_insertType;
    #endregion

    #region Constructor
    /// <summary>
    /// InsertType tells handlers which kind of insert raised the event, since the same args serve
    /// every kind.
    /// </summary>
    public CsrsRowInsertingEventArgs(RoutedEvent routedEvent, object addedObject, int index,
        IList dataSourceColl, EnumInsert insertType)
      : base(routedEvent)
    {
      this.m_addedObject = addedObject;
      this.m_index = index;
      this.m_dataSourceColl = dataSourceColl;
      this.m_insertType = insertType;
    }
    #endregion

    #region Properties
    public object AddedObject { get { return this.m_addedObject; } }
    public bool CanInsert { get { return this.m_canInsert; } set { this.m_canInsert = value; } }
    /// <summary>
    /// Only code in this assembly can move the target index, so handlers may read the position but
    /// not change it.
    /// </summary>
    public int Index { get { return this.m_index; } internal set { this.m_index = value; } }
    public IList DataSourceColl { get { return this.m_dataSourceColl; } }
    public EnumInsert InsertType { get { return this.m_insertType; } }
    // Other names: Cancel refuses the insert, InsertIndex and GridInsertMode the row and kind.
    public bool Cancel { get { return !this.m_canInsert; } set { this.m_canInsert = !value; } }
    public int InsertIndex { get { return this.m_index; } }
    public EnumInsert GridInsertMode { get { return this.m_insertType; } }
    // The compartment points' names: AllowInsert = CanInsert; Row.CoordinatesWrapper.CoordinateValues = the points of
    // the row the grid inserts into (its data source).
    public bool AllowInsert { get { return this.m_canInsert; } set { this.m_canInsert = value; } }
    public CsrsRowInsertingEventArgs Row { get { return this; } }
    public CsrsRowInsertingEventArgs CoordinatesWrapper { get { return this; } }
    public IList CoordinateValues { get { return this.m_dataSourceColl; } }
    // The compartment grid's names of the new row's place and the row itself.
    public int RowIndex { get { return this.m_index; } }
    public int ItemIndex { get { return this.m_index; } }
    public object Value { get { return this.m_addedObject; } }
    // The web frame table's names: the row inserted beside, above or below it, and the new row.
    public int TargetRowIndex { get { return this.m_index; } }
    public EnumInsert Position { get { return this.m_insertType; } }
    public object NewRow { get { return this.m_addedObject; } }
    public int AssociatedIndex { get { return this.m_index; } }
    public EnumInsert EnumInsert { get { return this.m_insertType; } }
    public object DataItem { get { return this.m_addedObject; } }
    public int DataItemIndex { get { return this.m_index; } }
    public object EntityModelBase { get { return this.m_addedObject; } }
    #endregion
  }
}
