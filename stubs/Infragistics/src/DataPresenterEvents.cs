// Stand-in for Infragistics.Windows.DataPresenter.Events: the grid's event arguments.
using System.Windows;
using Infragistics.Windows.Editors;

namespace Infragistics.Windows.DataPresenter.Events
{
    /// <summary>Event arguments a handler can cancel.</summary>
    public class CancelableRoutedEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public class CellActivatedEventArgs : RoutedEventArgs
    {
        public CellActivatedEventArgs(Cell cell) { Cell = cell; }
        public Cell Cell { get; private set; }
    }

    public class CellDeactivatingEventArgs : CancelableRoutedEventArgs
    {
        public CellDeactivatingEventArgs(Cell cell) { Cell = cell; }
        public Cell Cell { get; private set; }
    }

    public class CellChangedEventArgs : RoutedEventArgs
    {
        public CellChangedEventArgs(Cell cell, ValueEditor editor) { Cell = cell; Editor = editor; }
        public Cell Cell { get; private set; }
        public ValueEditor Editor { get; private set; }
    }

    public class CellUpdatingEventArgs : CancelableRoutedEventArgs
    {
        public CellUpdatingEventArgs(Cell cell) { Cell = cell; }
        public Cell Cell { get; private set; }
        public Field Field { get { return Cell.Field; } }
        public DataRecord Record { get { return Cell.Record; } }
    }

    public class CellUpdatedEventArgs : RoutedEventArgs
    {
        public CellUpdatedEventArgs(Cell cell) { Cell = cell; }
        public Cell Cell { get; private set; }
        public Field Field { get { return Cell.Field; } }
        public DataRecord Record { get { return Cell.Record; } }
    }

    public class EditModeStartingEventArgs : Infragistics.Windows.Editors.Events.EditModeEventArgs
    {
        public EditModeStartingEventArgs(Cell cell, ValueEditor editor) : base(editor) { Cell = cell; }
        public Cell Cell { get; private set; }
        public bool Cancel { get; set; }
    }

    public class EditModeEndingEventArgs : Infragistics.Windows.Editors.Events.EditModeEventArgs
    {
        public EditModeEndingEventArgs(Cell cell, ValueEditor editor, bool acceptChanges) : base(editor) { Cell = cell; AcceptChanges = acceptChanges; }
        public Cell Cell { get; private set; }
        public bool AcceptChanges { get; set; }
        public bool Cancel { get; set; }
    }

    public class EditModeEndedEventArgs : Infragistics.Windows.Editors.Events.EditModeEventArgs
    {
        public EditModeEndedEventArgs(Cell cell, ValueEditor editor, bool changesAccepted) : base(editor) { Cell = cell; ChangesAccepted = changesAccepted; }
        public Cell Cell { get; private set; }
        public bool ChangesAccepted { get; private set; }
    }

    public class RecordActivatedEventArgs : RoutedEventArgs
    {
        public RecordActivatedEventArgs(Record record) { Record = record; }
        public Record Record { get; private set; }
    }

    public class RecordDeactivatingEventArgs : CancelableRoutedEventArgs
    {
        public RecordDeactivatingEventArgs(Record record) { Record = record; }
        public Record Record { get; private set; }
    }

    public class SelectedItemsChangedEventArgs : RoutedEventArgs
    {
    }

    public class SelectedItemsChangingEventArgs : CancelableRoutedEventArgs
    {
        public SelectedItemsChangingEventArgs(SelectedItemHolder newSelection) { NewSelection = newSelection; }
        public SelectedItemHolder NewSelection { get; private set; }
    }

    public class RecordAddedEventArgs : RoutedEventArgs
    {
        public RecordAddedEventArgs(Record record) { Record = record; }
        public Record Record { get; private set; }
    }

    public class RecordFilterDropDownPopulatingEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// DropDownItems starts empty and nothing in this stub fills it, so a handler finds no
        /// entries to remove. The Infragistics grid raises this event with the drop-down's built-in
        /// filter entries already in the list.
        /// </summary>
        public RecordFilterDropDownPopulatingEventArgs(Field field) { Field = field; }
        public Field Field { get; private set; }

        /// <summary>The entries of the field's filter drop-down, which a handler may remove.</summary>
        public System.Collections.Generic.List<object> DropDownItems { get; } = new System.Collections.Generic.List<object>();
    }

    public class RecordsInViewChangedEventArgs : RoutedEventArgs
    {
    }

    public class FieldLayoutInitializingEventArgs : RoutedEventArgs
    {
        public FieldLayoutInitializingEventArgs(FieldLayout fieldLayout) { FieldLayout = fieldLayout; }
        public FieldLayout FieldLayout { get; private set; }
    }

    public class FieldLayoutInitializedEventArgs : RoutedEventArgs
    {
        public FieldLayoutInitializedEventArgs(FieldLayout fieldLayout) { FieldLayout = fieldLayout; }
        public FieldLayout FieldLayout { get; private set; }
    }

    /// <summary>Raised before cells are copied: the fields copied, in order.</summary>
    public class ClipboardCopyingEventArgs : CancelableRoutedEventArgs
    {
        private readonly System.Collections.Generic.IList<Field> fields;

        public ClipboardCopyingEventArgs(System.Collections.Generic.IList<Field> fields) { this.fields = fields; }
        public int FieldCount { get { return fields.Count; } }
        public Field GetSourceField(int index) { return fields[index]; }
        public CellValueHolder GetLabelValueHolder(int index) { return new CellValueHolder(fields[index].Label, true); }
    }

    /// <summary>Raised before values are pasted: Values[record, field] and the field each column goes to.</summary>
    public class ClipboardPastingEventArgs : CancelableRoutedEventArgs
    {
        private readonly int firstFieldIndex;

        public ClipboardPastingEventArgs(CellValueHolderCollection values, int firstFieldIndex) { Values = values; this.firstFieldIndex = firstFieldIndex; }
        public CellValueHolderCollection Values { get; private set; }
        public int RecordCount { get { return Values.RecordCount; } }
        /// <summary>The column of Values that goes into the field.</summary>
        public int GetTargetFieldIndex(Field field) { return field.Index - firstFieldIndex; }
    }

    public class ClipboardOperationErrorEventArgs : RoutedEventArgs
    {
        public ClipboardOperationErrorEventArgs(ClipboardOperation operation, ClipboardError error, Cell cell, System.Exception exception)
        {
            Operation = operation;
            Error = error;
            Cell = cell;
            Exception = exception;
            Message = exception == null ? null : exception.Message;
            DisplayErrorMessage = true;
        }

        public ClipboardOperation Operation { get; private set; }
        public ClipboardError Error { get; private set; }
        public Cell Cell { get; private set; }
        public Field Field { get { return Cell == null ? null : Cell.Field; } }
        public System.Exception Exception { get; private set; }
        public string Message { get; set; }
        public bool DisplayErrorMessage { get; set; }
        public ClipboardErrorAction Action { get; set; }
    }
}
