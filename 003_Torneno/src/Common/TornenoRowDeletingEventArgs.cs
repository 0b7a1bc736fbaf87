using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace Csrs.Common
{
  /// <summary>
  /// Carries a pending row deletion to handlers. CanDelete starts true, so the deletion goes ahead
  /// unless a handler sets it to false.
  /// </summary>
  public class CsrsRowDeletingEventArgs : RoutedEventArgs
  {
    #region Fields
    private object m_delObject;
    /// <summary>
    /// Stays -1 only if the caller passes -1; the constructor always overwrites it.
    /// </summary>
    private int m_index = -1;
    private bool m_canDelete = true;
    private IList m_dataSourceColl;
    private IList m_selectedRecords;
    #endregion

    #region Constructor
    public CsrsRowDeletingEventArgs(RoutedEvent routedEvent, object deletedObject, int index,
        IList dataSourceColl, IList selectedRecords)
      : base(routedEvent)
    {
      this.m_delObject = deletedObject;
      this.m_index = index;
      this.m_dataSourceColl = dataSourceColl;
      this.m_selectedRecords = selectedRecords;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Returns the single object passed to the constructor, despite the plural name.
    /// </summary>
    public object RemovingObjects { get { return this.m_delObject; } }
    /// <summary>The row being deleted (RemovingObjects), as the yielding screen reads it.</summary>
    public object Row { get { return this.m_delObject; } }
    public bool CanDelete { get { return this.m_canDelete; } set { this.m_canDelete = value; } }
    public int Index { get { return this.m_index; } }
    public IList DataSourceColl { get { return this.m_dataSourceColl; } }
    public IList SelectedRecords { get { return this.m_selectedRecords; } }
    /// <summary>The selected rows, as the load case control and transverse section screens name them.</summary>
    public IList Rows { get { return this.m_selectedRecords; } set { this.m_selectedRecords = value; } }
    /// <summary>The selected rows and the row this call is for, as the load case control names them.</summary>
    public IList DataItems { get { return this.m_selectedRecords; } }
    public object DataItem { get { return this.m_delObject; } }
    // The web frame table's names of the deleted row and its place.
    public object Record { get { return this.m_delObject; } }
    public object NewRow { get { return this.m_delObject; } }
    public int RowIndex { get { return this.m_index; } }
    public int ItemIndex { get { return this.m_index; } }
    public object RowData { get { return this.m_delObject; } }
    public int ModelIndex { get { return this.m_index; } }
    public object DataRow { get { return this.m_delObject; } }
    public int TargetRowIndex { get { return this.m_index; } }
    public int DataItemIndex { get { return this.m_index; } }
    public object EntityModelBase { get { return this.m_delObject; } }
    /// <summary>
    /// CanDelete as the load case control names it: left true the grid removes the row; set
    /// false where the screen removes the rows itself or refuses.
    /// </summary>
    public bool Cancel { get { return this.m_canDelete; } set { this.m_canDelete = value; } }
    // Whether the grid asks before it deletes.
    public bool DisplayPromptMessage { get; set; }
    #endregion
  }
}
