/*
 * Carries one cell edit to event handlers: the row object, its field and row positions, the
 * property name and path, the old and new values, and the operation that raised it. All of these
 * are set once by the constructor and are read-only after that.
 */
using System;
using Csrs.Common.CommonEntities.Enumeration;
namespace Csrs.Common
{
  public class CsrsCellValueChangedArgs : EventArgs
  {
    private object m_dataItem;
    /// <summary>
    /// The -1 starting values are always replaced, because the only constructor assigns every
    /// field.
    /// </summary>
    private int m_fieldIndex = -1;
    private int m_rowIndex = -1;
    private string m_propertyName;
    private object m_newValue;
    private object m_oldValue;
    private string m_fullPath;
    private OperationinXamDataGrid m_modeOperation = OperationinXamDataGrid.Cell_Changing;

    public CsrsCellValueChangedArgs(object dataItem, int fieldIndex, int rowIndex,
      string propertyName, string fullPath, object oldvalue, object newValue,
      OperationinXamDataGrid modeOperation = OperationinXamDataGrid.Cell_Changing)
    {
      this.m_dataItem = dataItem;
      this.m_fieldIndex = fieldIndex;
      this.m_propertyName = propertyName;
      this.m_fullPath = fullPath;
      this.m_rowIndex = rowIndex;
      this.m_oldValue = oldvalue;
      this.m_newValue = newValue;
      this.m_modeOperation = modeOperation;
    }

    public object DataItem { get { return this.m_dataItem; } }
    public int FieldIndex { get { return this.m_fieldIndex; } }
    public int RowIndex { get { return this.m_rowIndex; } }
    public string PropertyName { get { return this.m_propertyName; } }
    /// <summary>
    /// Name and CellName return the same property name as PropertyName, and RowData returns
    /// DataItem's object.
    /// </summary>
    public string Name { get { return this.m_propertyName; } }
    public string CellName { get { return this.m_propertyName; } }
    public object RowData { get { return this.m_dataItem; } }
    public object OldValue { get { return this.m_oldValue; } }
    public object NewValue { get { return this.m_newValue; } }
    public string FullPath { get { return this.m_fullPath; } }
    public OperationinXamDataGrid OperationinXamDatGrid { get { return this.m_modeOperation; } }
  }
}
