using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.CustomControls
{
    /// <summary>
    /// What the grid passes to its OnEditEnding/OnEditEndedCommand for an edited cell: the data
    /// item, the cell's field and row, the bound property (and its full binding path), the old and
    /// new value and the operation that changed it.
    /// </summary>
    public class MessageMetaData
    {
        public MessageMetaData(object dataItem, int fieldIndex, int rowIndex, string propertyName, string fullPath, object oldValue, object newValue, OperationinXamDataGrid operation)
        {
            DataItem = dataItem;
            FieldIndex = fieldIndex;
            RowIndex = rowIndex;
            PropertyName = propertyName;
            FullPath = fullPath;
            OldValue = oldValue;
            NewValue = newValue;
            Operation = operation;
        }

        public object DataItem { get; private set; }

        public int FieldIndex { get; private set; }

        public int RowIndex { get; private set; }

        public string PropertyName { get; private set; }

        public string FullPath { get; private set; }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }

        public OperationinXamDataGrid Operation { get; private set; }
    }
}
