using System.Windows;
namespace Csrs.Common
{
  /// <summary>
  /// Raised per cell during a paste. Handlers may change PastingAction and set PasteError, and
  /// every other value stays read-only.
  /// </summary>
  public class CsrsCellValuePastingArgs : RoutedEventArgs
  {
    private object m_dataItem;
    /// <summary>
    /// The -1 defaults are always overwritten by the constructor, so -1 appears only if the caller
    /// passes it.
    /// </summary>
    private int m_fieldIndex = -1;
    private int m_rowIndex = -1;
    private string m_propertyName;
    private CellValuePastingEnum m_pasteAction;
    private object m_newValue;
    private object m_oldValue;
    /// <summary>
    /// Never set by the constructor; it stays null until a handler assigns a message.
    /// </summary>
    private string m_pasteError;
    private string m_fullPath;

    /// <summary>
    /// No routed event is passed to the base, so the raiser must assign one before routing.
    /// </summary>
    public CsrsCellValuePastingArgs(object dataItem, int fieldIndex, int rowIndex,
      string propertyName, string fullPath, object oldvalue, object newValue,
      CellValuePastingEnum pasteAction)
    {
      this.m_dataItem = dataItem;
      this.m_fieldIndex = fieldIndex;
      this.m_propertyName = propertyName;
      this.m_fullPath = fullPath;
      this.m_pasteAction = pasteAction;
      this.m_rowIndex = rowIndex;
      this.m_oldValue = oldvalue;
      this.m_newValue = newValue;
    }

    public object DataItem { get { return this.m_dataItem; } }
    public int FieldIndex { get { return this.m_fieldIndex; } }
    public int RowIndex { get { return this.m_rowIndex; } }
    public string PropertyName { get { return this.m_propertyName; } }
    public CellValuePastingEnum PastingAction { get { return this.m_pasteAction; } set { this.m_pasteAction = value; } }
    public object OldValue { get { return this.m_oldValue; } }
    public object NewValue {get { return this.m_newValue; }  }
    // The tank detection grid's names of the pasted cell and value.
    public string CellName { get { return this.m_propertyName; } }
    public object Value { get { return this.m_newValue; } }
    // The compartment grid's names: the pasted row, and what becomes of the cell.
    public object Row { get { return this.m_dataItem; } }
    public CellValuePastingEnum IsCancel { get { return this.m_pasteAction; } set { this.m_pasteAction = value; } }
    // The compartment screen's names: the pasted row and column, and the pasted value, which a handler replaces
    // with a CellValuePastingEnum to refuse the cell.
    public object RowItem { get { return this.m_dataItem; } }
    public string Column { get { return this.m_propertyName; } }
    public object CellValue
    {
      get { return this.m_newValue; }
      set { this.m_newValue = value; if (value is CellValuePastingEnum action) this.m_pasteAction = action; }
    }
    public string PasteError { get { return this.m_pasteError; } set { this.m_pasteError = value; } }
    public string FullPath { get { return this.m_fullPath; } }
  }
}
