// Stand-in for Infragistics.Windows.DataPresenter (XamDataGrid): records, cells and fields over a data source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;

[assembly: System.Windows.Markup.XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter")]

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// Base of the data grid: shows the items of DataSource as DataRecords whose Cells follow the
    /// Fields of the FieldLayout (declared ones, or one per public property when none are).
    /// </summary>
    public abstract class DataPresenterBase : Control
    {
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(IEnumerable), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null, (d, e) => ((DataPresenterBase)d).OnDataSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue)));

        public static readonly DependencyProperty FieldLayoutSettingsProperty =
            DependencyProperty.Register("FieldLayoutSettings", typeof(FieldLayoutSettings), typeof(DataPresenterBase));

        public static readonly DependencyProperty FieldSettingsProperty =
            DependencyProperty.Register("FieldSettings", typeof(FieldSettings), typeof(DataPresenterBase));

        private ObservableCollection<FieldLayout> fieldLayouts = new ObservableCollection<FieldLayout>();
        private readonly RecordCollection records = new RecordCollection();
        private Record activeRecord;
        private Cell activeCell;

        protected DataPresenterBase()
        {
            SelectedItems = new SelectedItemHolder(this);
        }

        public event EventHandler<ExecutingCommandEventArgs> ExecutingCommand;
        public static readonly RoutedEvent ExecutedCommandEvent =
            EventManager.RegisterRoutedEvent("ExecutedCommand", RoutingStrategy.Bubble, typeof(EventHandler<ExecutedCommandEventArgs>), typeof(DataPresenterBase));

        public event EventHandler<ExecutedCommandEventArgs> ExecutedCommand
        {
            add { AddHandler(ExecutedCommandEvent, value); }
            remove { RemoveHandler(ExecutedCommandEvent, value); }
        }
        public event EventHandler<CellActivatedEventArgs> CellActivated;
        public event EventHandler<CellDeactivatingEventArgs> CellDeactivating;
        public event EventHandler<CellChangedEventArgs> CellChanged;
        public event EventHandler<CellUpdatingEventArgs> CellUpdating;
        public event EventHandler<CellUpdatedEventArgs> CellUpdated;
        public event EventHandler<EditModeStartingEventArgs> EditModeStarting;
        public event EventHandler<EditModeEndingEventArgs> EditModeEnding;
        public event EventHandler<EditModeEndedEventArgs> EditModeEnded;
        public event EventHandler<RecordActivatedEventArgs> RecordActivated;
        public event EventHandler<SelectedItemsChangedEventArgs> SelectedItemsChanged;
        public event EventHandler<SelectedItemsChangingEventArgs> SelectedItemsChanging;
        public event EventHandler<RecordFilterDropDownPopulatingEventArgs> RecordFilterDropDownPopulating;
        public event EventHandler<RecordsInViewChangedEventArgs> RecordsInViewChanged;
        public event EventHandler<FieldLayoutInitializingEventArgs> FieldLayoutInitializing;
        public event EventHandler<FieldLayoutInitializedEventArgs> FieldLayoutInitialized;
        public event EventHandler<ClipboardCopyingEventArgs> ClipboardCopying;
        public event EventHandler<ClipboardPastingEventArgs> ClipboardPasting;
        public event EventHandler<ClipboardOperationErrorEventArgs> ClipboardOperationError;

        public IEnumerable DataSource
        {
            get { return (IEnumerable)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public FieldLayoutSettings FieldLayoutSettings
        {
            get { return (FieldLayoutSettings)GetValue(FieldLayoutSettingsProperty); }
            set { SetValue(FieldLayoutSettingsProperty, value); }
        }

        public FieldSettings FieldSettings
        {
            get { return (FieldSettings)GetValue(FieldSettingsProperty); }
            set { SetValue(FieldSettingsProperty, value); }
        }

        public ObservableCollection<FieldLayout> FieldLayouts
        {
            get { return fieldLayouts; }
            set { fieldLayouts = value ?? new ObservableCollection<FieldLayout>(); }
        }

        public FieldLayout DefaultFieldLayout
        {
            get { return fieldLayouts.FirstOrDefault(); }
        }

        /// <summary>The records of the data source, in its order.</summary>
        public RecordCollection Records
        {
            get { return records; }
        }

        /// <summary>The grid's data records as shown (in the data source's order: the stand-in does not sort).</summary>
        public RecordManager RecordManager
        {
            // Each read builds a new RecordManager in this stub. XamDataGrid returns the grid's
            // one root record manager, so two reads compare equal by reference there but not here.
            get { return new RecordManager(this); }
        }

        public SelectedItemHolder SelectedItems { get; private set; }

        /// <summary>The data item of the active record; setting it activates the record showing that item.</summary>
        public object ActiveDataItem
        {
            get { return activeRecord == null ? null : activeRecord.DataItem; }
            set { ActiveRecord = records.FirstOrDefault(r => Equals(r.DataItem, value)); }
        }

        /// <summary>The record showing the given data item, or null.</summary>
        public DataRecord GetRecordFromDataItem(object dataItem, bool recursive)
        {
            // The recursive argument is ignored. In this stub only the grid's top-level records
            // are searched, while XamDataGrid with recursive set to true also looks through child
            // records.
            return records.OfType<DataRecord>().FirstOrDefault(r => Equals(r.DataItem, dataItem));
        }

        /// <summary>The cell being edited, if any.</summary>
        public Cell CellInEditMode { get; private set; }

        /// <summary>The stand-in lays out no scrolling panel, so there is no scroll information.</summary>
        public System.Windows.Controls.Primitives.IScrollInfo ScrollInfo
        {
            get { return null; }
        }

        public GridViewSettings ViewSettings { get; set; } = new GridViewSettings();

        public CellContainerGenerationMode CellContainerGenerationMode { get; set; }

        public Infragistics.Windows.Controls.ItemContainerGenerationMode RecordContainerGenerationMode { get; set; }

        /// <summary>Whether the grid keeps its own undo history (the stand-in keeps none).</summary>
        public bool IsUndoEnabled { get; set; }

        public ScrollingMode ScrollingMode { get; set; }

        /// <summary>Scrolls the record into view; the stand-in shows every record, so it only reports whether it is one of the grid's records.</summary>
        public bool BringRecordIntoView(Record record)
        {
            return record != null && Records.Contains(record);
        }

        public Record ActiveRecord
        {
            get { return activeRecord; }
            set
            {
                if (activeRecord == value) return;
                activeRecord = value;
                if (activeCell != null && activeCell.Record != value) ActiveCell = null;
                // Setting ActiveRecord here raises only RecordActivated. XamDataGrid first raises
                // RecordActivating, and its handlers can cancel the change.
                if (value != null) OnRecordActivated(new RecordActivatedEventArgs(value));
            }
        }

        public Cell ActiveCell
        {
            get { return activeCell; }
            set
            {
                if (activeCell == value) return;
                if (activeCell != null)
                {
                    var deactivating = new CellDeactivatingEventArgs(activeCell);
                    OnCellDeactivating(deactivating);
                    if (deactivating.Cancel) return;
                }
                activeCell = value;
                if (value != null)
                {
                    ActiveRecord = value.Record;
                    // Only CellActivated is raised for the new cell here. XamDataGrid also raises
                    // CellActivating beforehand, and a handler can cancel the activation.
                    OnCellActivated(new CellActivatedEventArgs(value));
                }
            }
        }

        /// <summary>Runs a DataPresenterCommands command unless an ExecutingCommand handler cancels it.</summary>
        public bool ExecuteCommand(RoutedCommand command)
        {
            var executing = new ExecutingCommandEventArgs(command);
            OnExecutingCommand(executing);
            if (executing.Cancel) return false;
            bool done = DataPresenterCommands.Execute(this, command);
            if (done) OnExecutedCommand(new ExecutedCommandEventArgs(command));
            return done;
        }

        /// <summary>Rebuilds the records from the data source.</summary>
        public void RefreshRecords()
        {
            var source = DataSource;
            var items = source == null ? new List<object>() : source.Cast<object>().ToList();
            if (items.Count > 0 && fieldLayouts.Count == 0)
                AddFieldLayout(new FieldLayout());
            var layout = DefaultFieldLayout;
            if (layout != null && items.Count > 0 && !layout.IsInitialized)
                InitializeFieldLayout(layout, items[0]);

            var previous = new Dictionary<object, DataRecord>();
            foreach (DataRecord old in records.OfType<DataRecord>())
                if (old.DataItem != null && !previous.ContainsKey(old.DataItem)) previous.Add(old.DataItem, old);
            records.Reset(items.Select((item, i) =>
            {
                DataRecord record;
                if (item == null || !previous.TryGetValue(item, out record))
                    record = new DataRecord(this, layout, item);
                else
                    previous.Remove(item);
                record.Index = i;
                return (Record)record;
            }));
            if (activeRecord != null && !records.Contains(activeRecord)) ActiveRecord = null;
            SelectedItems.Prune();
            OnRecordsInViewChanged(new RecordsInViewChangedEventArgs());
        }

        internal void AddFieldLayout(FieldLayout layout)
        {
            layout.Owner = this;
            fieldLayouts.Add(layout);
        }

        private void InitializeFieldLayout(FieldLayout layout, object sample)
        {
            layout.Owner = this;
            OnFieldLayoutInitializing(new FieldLayoutInitializingEventArgs(layout));
            bool autoGenerate = layout.Fields.Count == 0 && (FieldLayoutSettings == null || FieldLayoutSettings.AutoGenerateFields != false);
            if (autoGenerate && sample != null)
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(sample))
                    layout.Fields.Add(new Field { Name = property.Name, Label = property.Name });
            layout.IsInitialized = true;
            OnFieldLayoutInitialized(new FieldLayoutInitializedEventArgs(layout));
        }

        private void OnDataSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            var oldNotify = oldValue as INotifyCollectionChanged;
            if (oldNotify != null) oldNotify.CollectionChanged -= OnDataSourceCollectionChanged;
            var newNotify = newValue as INotifyCollectionChanged;
            if (newNotify != null) newNotify.CollectionChanged += OnDataSourceCollectionChanged;
            RefreshRecords();
        }

        private void OnDataSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshRecords();
        }

        internal bool StartEditMode()
        {
            var cell = activeCell;
            if (cell == null || CellInEditMode == cell || !cell.IsEditingAllowed) return false;
            var starting = new EditModeStartingEventArgs(cell, null);
            OnEditModeStarting(starting);
            if (starting.Cancel) return false;
            CellInEditMode = cell;
            return true;
        }

        internal bool EndEditMode(bool acceptChanges)
        {
            var cell = CellInEditMode;
            if (cell == null) return false;
            var ending = new EditModeEndingEventArgs(cell, null, acceptChanges);
            OnEditModeEnding(ending);
            if (ending.Cancel) return false;
            CellInEditMode = null;
            OnEditModeEnded(new EditModeEndedEventArgs(cell, null, ending.AcceptChanges));
            return true;
        }

        internal bool UpdateCellValue(Cell cell, object value)
        {
            var updating = new CellUpdatingEventArgs(cell);
            OnCellUpdating(updating);
            if (updating.Cancel) return false;
            cell.Field.SetValue(cell.Record.DataItem, value);
            OnCellUpdated(new CellUpdatedEventArgs(cell));
            return true;
        }

        internal void RaiseClipboardCopying(ClipboardCopyingEventArgs args) { OnClipboardCopying(args); }

        internal void RaiseClipboardPasting(ClipboardPastingEventArgs args) { OnClipboardPasting(args); }

        internal void RaiseClipboardOperationError(ClipboardOperationErrorEventArgs args) { OnClipboardOperationError(args); }

        /// <summary>Asks the handlers before the selection becomes newSelection; false when one cancels.</summary>
        internal bool RaiseSelectedItemsChanging(SelectedItemHolder newSelection)
        {
            var args = new SelectedItemsChangingEventArgs(newSelection);
            var h = SelectedItemsChanging;
            if (h != null) h(this, args);
            return !args.Cancel;
        }

        internal void RaiseSelectedItemsChanged()
        {
            OnSelectedItemsChanged(new SelectedItemsChangedEventArgs());
        }

        protected virtual void OnExecutingCommand(ExecutingCommandEventArgs args) { var h = ExecutingCommand; if (h != null) h(this, args); }
        protected virtual void OnExecutedCommand(ExecutedCommandEventArgs args) { args.RoutedEvent = ExecutedCommandEvent; RaiseEvent(args); }
        protected virtual void OnCellActivated(CellActivatedEventArgs args) { var h = CellActivated; if (h != null) h(this, args); }
        protected virtual void OnCellDeactivating(CellDeactivatingEventArgs args) { var h = CellDeactivating; if (h != null) h(this, args); }
        protected virtual void OnCellChanged(CellChangedEventArgs args) { var h = CellChanged; if (h != null) h(this, args); }
        protected virtual void OnCellUpdating(CellUpdatingEventArgs args) { var h = CellUpdating; if (h != null) h(this, args); }
        protected virtual void OnCellUpdated(CellUpdatedEventArgs args) { var h = CellUpdated; if (h != null) h(this, args); }
        protected virtual void OnEditModeStarting(EditModeStartingEventArgs args) { var h = EditModeStarting; if (h != null) h(this, args); }
        protected virtual void OnEditModeEnding(EditModeEndingEventArgs args) { var h = EditModeEnding; if (h != null) h(this, args); }
        protected virtual void OnEditModeEnded(EditModeEndedEventArgs args) { var h = EditModeEnded; if (h != null) h(this, args); }
        protected virtual void OnRecordActivated(RecordActivatedEventArgs args) { var h = RecordActivated; if (h != null) h(this, args); }
        protected virtual void OnSelectedItemsChanged(SelectedItemsChangedEventArgs args) { var h = SelectedItemsChanged; if (h != null) h(this, args); }
        protected virtual void OnRecordsInViewChanged(RecordsInViewChangedEventArgs args) { var h = RecordsInViewChanged; if (h != null) h(this, args); }
        protected virtual void OnFieldLayoutInitializing(FieldLayoutInitializingEventArgs args) { var h = FieldLayoutInitializing; if (h != null) h(this, args); }
        protected virtual void OnFieldLayoutInitialized(FieldLayoutInitializedEventArgs args) { var h = FieldLayoutInitialized; if (h != null) h(this, args); }
        protected virtual void OnClipboardCopying(ClipboardCopyingEventArgs args) { var h = ClipboardCopying; if (h != null) h(this, args); }
        protected virtual void OnClipboardPasting(ClipboardPastingEventArgs args) { var h = ClipboardPasting; if (h != null) h(this, args); }
        protected virtual void OnClipboardOperationError(ClipboardOperationErrorEventArgs args) { var h = ClipboardOperationError; if (h != null) h(this, args); }
    }

    /// <summary>The data grid.</summary>
    public class XamDataGrid : DataPresenterBase
    {
    }

    /// <summary>The records of a grid.</summary>
    public class RecordCollection : ReadOnlyObservableCollection<Record>
    {
        public RecordCollection()
            : base(new ObservableCollection<Record>())
        {
        }

        public new event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { ((INotifyCollectionChanged)this).CollectionChanged += value; }
            remove { ((INotifyCollectionChanged)this).CollectionChanged -= value; }
        }

        internal void Reset(IEnumerable<Record> records)
        {
            Items.Clear();
            foreach (var record in records) Items.Add(record);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    public abstract class Record : Infragistics.Windows.Selection.ISelectableItem
    {
        protected Record(DataPresenterBase dataPresenter, FieldLayout fieldLayout)
        {
            DataPresenter = dataPresenter;
            FieldLayout = fieldLayout;
        }

        public DataPresenterBase DataPresenter { get; private set; }

        public FieldLayout FieldLayout { get; private set; }

        public int Index { get; internal set; }

        public bool IsFixed { get; set; }

        public virtual RecordType RecordType
        {
            get { return RecordType.DataRecord; }
        }

        public virtual object DataItem
        {
            get { return null; }
        }

        public bool IsActive
        {
            get { return DataPresenter.ActiveRecord == this; }
            set
            {
                if (value) DataPresenter.ActiveRecord = this;
                else if (IsActive) DataPresenter.ActiveRecord = null;
            }
        }

        public bool IsSelected
        {
            get { return DataPresenter.SelectedItems.Records.Contains(this); }
            set { DataPresenter.SelectedItems.Records.SetSelected(this, value); }
        }
    }

    /// <summary>A record showing one item of the data source.</summary>
    public class DataRecord : Record
    {
        private readonly object dataItem;

        public DataRecord(DataPresenterBase dataPresenter, FieldLayout fieldLayout, object dataItem)
            : base(dataPresenter, fieldLayout)
        {
            this.dataItem = dataItem;
            Cells = new CellCollection(this);
        }

        public override object DataItem
        {
            get { return dataItem; }
        }

        public CellCollection Cells { get; private set; }

        /// <summary>Position of the data item in the data source.</summary>
        public int DataItemIndex
        {
            get { return Index; }
        }
    }

    /// <summary>The cells of a record, one per field; looked up by index, field name or field.</summary>
    public class CellCollection : IEnumerable<Cell>
    {
        private readonly DataRecord record;
        private readonly Dictionary<Field, Cell> cells = new Dictionary<Field, Cell>();

        internal CellCollection(DataRecord record)
        {
            this.record = record;
        }

        public int Count
        {
            get { return Fields.Count; }
        }

        public Cell this[int index]
        {
            get { return this[Fields[index]]; }
        }

        public Cell this[string fieldName]
        {
            get
            {
                var field = Fields.FirstOrDefault(f => f.Name == fieldName);
                if (field == null) throw new ArgumentException("No field named " + fieldName + ".", "fieldName");
                return this[field];
            }
        }

        public Cell this[Field field]
        {
            get
            {
                Cell cell;
                if (!cells.TryGetValue(field, out cell))
                {
                    cell = new Cell(record, field);
                    cells.Add(field, cell);
                }
                return cell;
            }
        }

        private IList<Field> Fields
        {
            get { return record.FieldLayout == null ? (IList<Field>)new Field[0] : record.FieldLayout.Fields; }
        }

        public IEnumerator<Cell> GetEnumerator()
        {
            return Fields.Select(f => this[f]).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The records a grid shows, sorted as shown.</summary>
    public class RecordManager
    {
        private readonly DataPresenterBase owner;

        public RecordManager(DataPresenterBase owner)
        {
            this.owner = owner;
        }

        public IList<DataRecord> Sorted
        {
            get { return owner.Records.OfType<DataRecord>().ToList(); }
        }

        /// <summary>The manager of the records shown now (this one) and the grid that shows them.</summary>
        public RecordManager Current
        {
            get { return this; }
        }

        public DataPresenterBase DataPresenter
        {
            get { return owner; }
        }
    }

    /// <summary>The value of one field in one record; setting Value writes it to the data item.</summary>
    public class Cell : Infragistics.Windows.Selection.ISelectableItem
    {
        /// <summary>Whether the cell's value was edited since the record was last committed (set by the editor).</summary>
        public bool? IsDataChanged { get; set; }

        internal Cell(DataRecord record, Field field)
        {
            Record = record;
            Field = field;
        }

        public DataRecord Record { get; private set; }

        public Field Field { get; private set; }

        public DataPresenterBase DataPresenter
        {
            get { return Record.DataPresenter; }
        }

        public object Value
        {
            get { return Field.GetValue(Record.DataItem); }
            set { DataPresenter.UpdateCellValue(this, value); }
        }

        public bool IsActive
        {
            get { return DataPresenter.ActiveCell == this; }
            set
            {
                if (value) DataPresenter.ActiveCell = this;
                else if (IsActive) DataPresenter.ActiveCell = null;
            }
        }

        /// <summary>Makes the cell the active one (the stand-in has no cell elements to focus).</summary>
        public bool Focus()
        {
            IsActive = true;
            return IsActive;
        }

        public bool IsSelected
        {
            get { return DataPresenter.SelectedItems.Cells.Contains(this); }
            set { DataPresenter.SelectedItems.Cells.SetSelected(this, value); }
        }

        public bool IsInEditMode
        {
            get { return DataPresenter.CellInEditMode == this; }
        }

        /// <summary>Editing is allowed unless the field, layout or grid settings say AllowEdit false.</summary>
        public bool IsEditingAllowed
        {
            get
            {
                foreach (var settings in new[] { Field.Settings, Field.Owner == null ? null : Field.Owner.FieldSettings, DataPresenter.FieldSettings })
                    if (settings != null && settings.AllowEdit.HasValue) return settings.AllowEdit.Value;
                return true;
            }
        }

        /// <summary>The error the data item reports for this field (IDataErrorInfo), or null.</summary>
        public object DataError
        {
            get
            {
                var info = Record.DataItem as IDataErrorInfo;
                var error = info == null || Field.Name == null ? null : info[Field.Name];
                return string.IsNullOrEmpty(error) ? null : error;
            }
        }

        public bool HasDataError
        {
            get { return DataError != null; }
        }
    }

    /// <summary>The selected records, cells and fields of a grid.</summary>
    public class SelectedItemHolder : IEnumerable, IEnumerable<Infragistics.Windows.Selection.ISelectableItem>
    {
        /// <summary>The selected records' data items, as a collection of the selection.</summary>
        public static implicit operator System.Collections.ObjectModel.ObservableCollection<object>(SelectedItemHolder holder)
        {
            return new System.Collections.ObjectModel.ObservableCollection<object>(holder.Records.Select(r => r.DataItem));
        }

        internal SelectedItemHolder(DataPresenterBase owner)
        {
            Records = new SelectedRecordCollection(owner);
            Cells = new SelectedCellCollection(owner);
            Fields = new SelectedFieldCollection(owner);
        }

        public SelectedRecordCollection Records { get; private set; }

        public SelectedCellCollection Cells { get; private set; }

        public SelectedFieldCollection Fields { get; private set; }

        /// <summary>The number of selected records and cells (the items the holder enumerates).</summary>
        public int Count
        {
            get { return Records.Count + Cells.Count; }
        }

        /// <summary>The selected records, then the selected cells.</summary>
        IEnumerator<Infragistics.Windows.Selection.ISelectableItem> IEnumerable<Infragistics.Windows.Selection.ISelectableItem>.GetEnumerator()
        {
            return Records.Cast<Infragistics.Windows.Selection.ISelectableItem>().Concat(Cells).GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            return Records.Cast<object>().Concat(Cells).GetEnumerator();
        }

        /// <summary>A copy of the selection that raises nothing.</summary>
        internal SelectedItemHolder Copy()
        {
            var copy = new SelectedItemHolder(Records.Owner);
            copy.Records.items.AddRange(Records.items);
            copy.Cells.items.AddRange(Cells.items);
            copy.Fields.items.AddRange(Fields.items);
            return copy;
        }

        internal void Prune()
        {
            var records = Records.Owner.Records;
            Records.RemoveWhere(r => !records.Contains(r));
            Cells.RemoveWhere(c => !records.Contains(c.Record));
        }
    }

    public class SelectedRecordCollection : SelectedCollection<Record>
    {
        internal SelectedRecordCollection(DataPresenterBase owner) : base(owner) { }
    }

    public class SelectedCellCollection : SelectedCollection<Cell>
    {
        internal SelectedCellCollection(DataPresenterBase owner) : base(owner) { }
    }

    public class SelectedFieldCollection : SelectedCollection<Field>
    {
        internal SelectedFieldCollection(DataPresenterBase owner) : base(owner) { }
    }

    public class SelectedCollection<T> : IEnumerable<T>
    {
        internal readonly List<T> items = new List<T>();

        internal SelectedCollection(DataPresenterBase owner)
        {
            Owner = owner;
        }

        internal DataPresenterBase Owner { get; private set; }

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int index]
        {
            get { return items[index]; }
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public void Add(T item)
        {
            SetSelected(item, true);
        }

        public void AddRange(IEnumerable<T> range)
        {
            var added = range.Where(i => !items.Contains(i)).Distinct().ToList();
            if (added.Count == 0 || !MayBecome(items.Concat(added))) return;
            items.AddRange(added);
            Owner.RaiseSelectedItemsChanged();
        }

        public void Clear()
        {
            if (items.Count == 0 || !MayBecome(new T[0])) return;
            items.Clear();
            Owner.RaiseSelectedItemsChanged();
        }

        internal void SetSelected(T item, bool selected)
        {
            if (selected == items.Contains(item)) return;
            if (!MayBecome(selected ? items.Concat(new[] { item }) : items.Where(i => !Equals(i, item)))) return;
            if (selected) items.Add(item);
            else items.Remove(item);
            Owner.RaiseSelectedItemsChanged();
        }

        /// <summary>Raises SelectedItemsChanging with the selection this collection would hold next.</summary>
        private bool MayBecome(IEnumerable<T> next)
        {
            var selection = Owner.SelectedItems.Copy();
            foreach (var collection in new object[] { selection.Records, selection.Cells, selection.Fields })
            {
                var same = collection as SelectedCollection<T>;
                if (same == null) continue;
                same.items.Clear();
                same.items.AddRange(next);
            }
            return Owner.RaiseSelectedItemsChanging(selection);
        }

        internal void RemoveWhere(Predicate<T> match)
        {
            if (items.RemoveAll(match) > 0) Owner.RaiseSelectedItemsChanged();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>How the records of one item type are laid out: its fields.</summary>
    public class FieldLayout : DependencyObject
    {
        public static readonly DependencyProperty SettingsProperty =
            DependencyProperty.Register("Settings", typeof(FieldLayoutSettings), typeof(FieldLayout));

        public static readonly DependencyProperty FieldSettingsProperty =
            DependencyProperty.Register("FieldSettings", typeof(FieldSettings), typeof(FieldLayout));

        public FieldLayout()
        {
            Fields = new FieldCollection(this);
        }

        public FieldCollection Fields { get; set; }

        /// <summary>The record filters set on the layout.</summary>
        public RecordFilterCollection RecordFilters { get; } = new RecordFilterCollection();

        public FieldLayoutSettings Settings
        {
            get { return (FieldLayoutSettings)GetValue(SettingsProperty); }
            set { SetValue(SettingsProperty, value); }
        }

        public FieldSettings FieldSettings
        {
            get { return (FieldSettings)GetValue(FieldSettingsProperty); }
            set { SetValue(FieldSettingsProperty, value); }
        }

        public object Key { get; set; }

        public DataPresenterBase DataPresenter
        {
            get { return Owner; }
        }

        internal DataPresenterBase Owner { get; set; }

        internal bool IsInitialized { get; set; }
    }

    public class FieldCollection : ObservableCollection<Field>
    {
        private readonly FieldLayout owner;

        internal FieldCollection(FieldLayout owner)
        {
            this.owner = owner;
        }

        public Field this[string name]
        {
            get { return this.FirstOrDefault(f => f.Name == name); }
        }

        protected override void InsertItem(int index, Field item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
        }
    }

    /// <summary>What a field layout lays out: whether it is shown.</summary>
    public abstract class FieldItem : DependencyObject
    {
        public string Name { get; set; }

        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.Register("Visibility", typeof(Visibility), typeof(FieldItem), new PropertyMetadata(Visibility.Visible));

        public Visibility Visibility
        {
            get { return (Visibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }

        /// <summary>The column the item takes in its layout.</summary>
        public int Column { get; set; }
    }

    /// <summary>A column: the property Name of the data item it shows, its Label and Settings.</summary>
    public class Field : FieldItem
    {
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(object), typeof(Field));

        public static readonly DependencyProperty SettingsProperty =
            DependencyProperty.Register("Settings", typeof(FieldSettings), typeof(Field));

        public object Label
        {
            get { return GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public FieldSettings Settings
        {
            get { return (FieldSettings)GetValue(SettingsProperty); }
            set { SetValue(SettingsProperty, value); }
        }

        public FieldLayout Owner { get; internal set; }

        /// <summary>Whether the field is the layout's primary field (the one that names a record).</summary>
        public bool IsPrimary { get; set; }

        /// <summary>The text whose length sets the field's width when it is laid out.</summary>
        public string FieldLengthDeterminationString { get; set; }

        /// <summary>
        /// Lays the field out for the label and values of the given type (the stand-in, which does
        /// no layout, keeps the type as the field's DataType).
        /// </summary>
        public void SetLabelWithValueString(Type valueType)
        {
            DataType = valueType;
        }

        public object Tag { get; set; }

        public FieldLength? Width { get; set; }

        public FieldLength? Height { get; set; }

        public object ToolTip { get; set; }

        public string Format { get; set; }

        public Type DataType { get; set; }

        public int Row { get; set; }

        public int RowSpan { get; set; } = 1;

        public int ColumnSpan { get; set; } = 1;

        public FixedFieldLocation FixedLocation { get; set; }

        public bool IsFixed
        {
            get { return FixedLocation != FixedFieldLocation.NotFixed; }
        }

        public CellContentAlignment CellContentAlignmentResolved
        {
            // This stub resolves the alignment from the owning layout's Settings only and ignores
            // the grid's FieldLayoutSettings. XamDataGrid also consults the grid-level settings
            // when the layout leaves the value at Default.
            get { return Owner != null && Owner.Settings != null ? Owner.Settings.CellContentAlignment : CellContentAlignment.Default; }
        }

        public bool IsSelected
        {
            get { return Owner != null && Owner.Owner != null && Owner.Owner.SelectedItems.Fields.Contains(this); }
            set { if (Owner != null && Owner.Owner != null) Owner.Owner.SelectedItems.Fields.SetSelected(this, value); }
        }

        public int Index
        {
            get { return Owner == null ? -1 : Owner.Fields.IndexOf(this); }
        }

        /// <summary>The value this field shows for a data item.</summary>
        internal virtual object GetValue(object dataItem)
        {
            var property = Property(dataItem, Name);
            return property == null ? null : property.GetValue(dataItem);
        }

        internal virtual void SetValue(object dataItem, object value)
        {
            var property = Property(dataItem, Name);
            if (property == null || property.IsReadOnly)
                throw new InvalidOperationException("Field " + Name + " cannot be set.");
            property.SetValue(dataItem, ConvertTo(property.PropertyType, value));
        }

        internal static PropertyDescriptor Property(object item, string name)
        {
            return item == null || name == null ? null : TypeDescriptor.GetProperties(item)[name];
        }

        internal static object ConvertTo(Type type, object value)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value is string && ((string)value).Length == 0 && target != type) return null;
            return TypeDescriptor.GetConverter(target).ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, value.ToString());
        }
    }

    /// <summary>A field whose value comes from BindingPath (a dotted property path) rather than Name.</summary>
    public class UnboundField : Field
    {
        public PropertyPath BindingPath { get; set; }

        public System.Windows.Data.BindingMode BindingMode { get; set; }

        /// <summary>Converts the bound value for the cell, and the cell's value back on a write.</summary>
        public System.Windows.Data.IValueConverter Converter { get; set; }

        /// <summary>A binding whose Path serves as the binding path.</summary>
        public System.Windows.Data.Binding Binding
        {
            get { return BindingPath == null ? null : new System.Windows.Data.Binding { Path = BindingPath }; }
            set { BindingPath = value == null ? null : value.Path; }
        }

        internal override object GetValue(object dataItem)
        {
            if (BindingPath == null) return null;
            object current = dataItem;
            foreach (var part in BindingPath.Path.Split('.'))
            {
                var property = Property(current, part);
                if (property == null) return null;
                current = property.GetValue(current);
            }
            return Converter == null ? current : Converter.Convert(current, typeof(object), null, System.Globalization.CultureInfo.CurrentCulture);
        }

        internal override void SetValue(object dataItem, object value)
        {
            if (BindingPath == null) throw new InvalidOperationException("Field " + Name + " has no binding path.");
            var parts = BindingPath.Path.Split('.');
            object current = dataItem;
            for (int i = 0; i < parts.Length - 1 && current != null; i++)
            {
                var step = Property(current, parts[i]);
                current = step == null ? null : step.GetValue(current);
            }
            var property = Property(current, parts[parts.Length - 1]);
            if (property == null || property.IsReadOnly)
                throw new InvalidOperationException("Field " + Name + " cannot be set.");
            if (Converter != null)
                value = Converter.ConvertBack(value, property.PropertyType, null, System.Globalization.CultureInfo.CurrentCulture);
            property.SetValue(current, ConvertTo(property.PropertyType, value));
        }
    }

    public class FieldSettings : DependencyObject
    {
        public static readonly DependencyProperty AllowEditProperty =
            DependencyProperty.Register("AllowEdit", typeof(bool?), typeof(FieldSettings));

        public static readonly DependencyProperty CellValuePresenterStyleProperty =
            DependencyProperty.Register("CellValuePresenterStyle", typeof(Style), typeof(FieldSettings));

        public static readonly DependencyProperty EditorStyleProperty =
            DependencyProperty.Register("EditorStyle", typeof(Style), typeof(FieldSettings));

        public static readonly DependencyProperty EditorTypeProperty =
            DependencyProperty.Register("EditorType", typeof(Type), typeof(FieldSettings));

        public bool? AllowEdit
        {
            get { return (bool?)GetValue(AllowEditProperty); }
            set { SetValue(AllowEditProperty, value); }
        }

        public Style CellValuePresenterStyle
        {
            get { return (Style)GetValue(CellValuePresenterStyleProperty); }
            set { SetValue(CellValuePresenterStyleProperty, value); }
        }

        public Style EditorStyle
        {
            get { return (Style)GetValue(EditorStyleProperty); }
            set { SetValue(EditorStyleProperty, value); }
        }

        public Type EditorType
        {
            get { return (Type)GetValue(EditorTypeProperty); }
            set { SetValue(EditorTypeProperty, value); }
        }

public AllowFieldFixing AllowFixing { get; set; }

                public CellClickAction CellClickAction { get; set; }

        public LabelClickAction LabelClickAction { get; set; }

        public bool? AllowLocking { get; set; }

        public Style LabelPresenterStyle { get; set; }

        public bool? AllowResize { get; set; }

        public bool? AllowGroupBy { get; set; }

        public double CellMinHeight { get; set; }

        public double CellMaxHeight { get; set; }

        public TextWrapping LabelTextWrapping { get; set; }

        /// <summary>Whether the cells show the errors the data item reports through IDataErrorInfo.</summary>
        public bool? SupportDataErrorInfo { get; set; }

        public Type EditAsType { get; set; }

        public double CellMinWidth { get; set; }

        public double CellMaxWidth { get; set; }

        public TextAlignment LabelTextAlignment { get; set; }
    }

    /// <summary>Width or height of a field: a fixed size in device independent units.</summary>
    public struct FieldLength
    {
        public FieldLength(double value) { Value = value; }
        public FieldLength(FieldLength length) { Value = length.Value; IsAuto = length.IsAuto; }
        public double Value { get; private set; }

        /// <summary>Sized to the content: no fixed size.</summary>
        public bool IsAuto { get; private set; }

        public static FieldLength Auto
        {
            get { return new FieldLength { IsAuto = true }; }
        }
    }

    public class FieldLayoutSettings : DependencyObject
    {
        public static readonly DependencyProperty AutoGenerateFieldsProperty =
            DependencyProperty.Register("AutoGenerateFields", typeof(bool?), typeof(FieldLayoutSettings));

        public bool? AutoGenerateFields
        {
            get { return (bool?)GetValue(AutoGenerateFieldsProperty); }
            set { SetValue(AutoGenerateFieldsProperty, value); }
        }

        public AllowClipboardOperations? AllowClipboardOperations { get; set; }

        public bool? CopyFieldLabelsToClipboard { get; set; }

        public SelectionType SelectionTypeCell { get; set; }

        public SelectionType SelectionTypeField { get; set; }

        public SelectionType SelectionTypeRecord { get; set; }

        public AllowFieldFixing AllowFieldFixing { get; set; }

        public CellContentAlignment CellContentAlignment { get; set; }

        public CellContainerGenerationMode CellContainerGenerationMode { get; set; }

        public LabelLocation LabelLocation { get; set; }
    }

    public enum LabelLocation { Default, Hidden, InCells, SeparateHeader }

    /// <summary>Whether the record filters look at all records or only the ones in view.</summary>
    public enum FilterEvaluationMode { Auto, AllRecords, UseCollectionView }

}

// The record filter conditions, in the controls namespace where callers name them.
namespace Infragistics.Windows.Controls
{
    public enum ComparisonOperator { Equals, NotEquals, LessThan, LessThanOrEqualTo, GreaterThan, GreaterThanOrEqualTo, Contains, DoesNotContain, StartsWith, EndsWith, Like }

    /// <summary>A condition a record filter holds.</summary>
    public interface ICondition
    {
    }

    /// <summary>One condition of a record filter: the cell value compared with a value.</summary>
    public class ComparisonCondition : ICondition
    {
        public ComparisonCondition(ComparisonOperator op, object value)
        {
            Operator = op;
            Value = value;
        }

        public ComparisonOperator Operator { get; private set; }

        public object Value { get; private set; }
    }

}

namespace Infragistics.Windows.DataPresenter
{
    using Infragistics.Windows.Controls;

    /// <summary>The conditions a field's values are filtered by.</summary>
    public class RecordFilter
    {
        public string FieldName { get; set; }

        public List<ICondition> Conditions { get; } = new List<ICondition>();
    }

    public class RecordFilterCollection : Collection<RecordFilter>
    {
    }

    public class GridViewSettings
    {
        public Orientation Orientation { get; set; }
    }

    public enum CellClickAction { Default, EnterEditModeIfAllowed, SelectCell, SelectRecord }

    public enum LabelClickAction { Default, Nothing, SelectField, Select, SortByOneFieldOnly, ToggleColumnHeight }

    [Flags]
    public enum AllowClipboardOperations { None = 0, Copy = 1, Cut = 2, Paste = 4, ClearContents = 8, All = 15 }

    public enum SelectionType { Default, None, Single, Extended, Range }

    public enum ClipboardOperation { Copy, Cut, Paste, ClearContents }

    public enum ClipboardError { ParseCell, UneditableCell, EditCancelled, EditingCalc, InaccessibleRows, InaccessibleColumns }

    public enum ClipboardErrorAction { Continue, Cancel, Stop }

    public enum ScrollingMode { Default, Immediate, Deferred, DeferredWithScrollTips }

    public enum FixedFieldLocation { NotFixed, FixedToNearEdge, FixedToFarEdge }

    public enum AllowFieldFixing { Default, No, Near, Far, NearOrFar }

    public enum CellContentAlignment { Default, LabelAboveValueAlignLeft, ValueOnly }

    public enum CellContainerGenerationMode { Recycle, PreLoad, LazyLoad, Virtualize }

    public enum RecordType { DataRecord, HeaderRecord }

    /// <summary>A value read from or written to the clipboard for one cell.</summary>
    public class CellValueHolder
    {
        public CellValueHolder(object value, bool isDisplayText)
        {
            Value = value;
            IsDisplayText = isDisplayText;
        }

        public object Value { get; set; }

        public bool IsDisplayText { get; set; }
    }

    /// <summary>The values of a pasted block: [record, column], or the value going into a cell.</summary>
    public class CellValueHolderCollection
    {
        private readonly CellValueHolder[,] values;
        private readonly int firstRecordIndex;
        private readonly int firstFieldIndex;

        public CellValueHolderCollection(CellValueHolder[,] values, int firstRecordIndex, int firstFieldIndex)
        {
            this.values = values;
            this.firstRecordIndex = firstRecordIndex;
            this.firstFieldIndex = firstFieldIndex;
        }

        public int RecordCount { get { return values.GetLength(0); } }

        public int FieldCount { get { return values.GetLength(1); } }

        public CellValueHolder this[int record, int field]
        {
            get { return record < 0 || field < 0 || record >= RecordCount || field >= FieldCount ? null : values[record, field]; }
        }

        /// <summary>The value pasted into the cell, or null when the block does not cover it.</summary>
        public CellValueHolder this[Cell cell]
        {
            get { return this[cell.Record.Index - firstRecordIndex, cell.Field.Index - firstFieldIndex]; }
        }

        /// <summary>The first pasted value of the grid field with this index, or null when the block does not cover it.</summary>
        public CellValueHolder GetFieldValueHolder(int fieldIndex)
        {
            return this[0, fieldIndex - firstFieldIndex];
        }
    }

    /// <summary>The element laying out the cells of a data record.</summary>
    public class DataRecordCellArea : Control
    {
    }

    /// <summary>An element showing (part of) one record: its Record.</summary>
    public class DataItemPresenter : ContentControl
    {
        public Record Record { get; set; }
    }

    /// <summary>An element showing a value through an editor.</summary>
    public abstract class ValuePresenter : ContentControl
    {
        public ValueEditor Editor { get; set; }
    }

    /// <summary>The element showing one cell.</summary>
    public class CellValuePresenter : ValuePresenter
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(CellValuePresenter));

        public static readonly DependencyProperty FieldProperty =
            DependencyProperty.Register("Field", typeof(Field), typeof(CellValuePresenter));

        public static readonly DependencyProperty RecordProperty =
            DependencyProperty.Register("Record", typeof(DataRecord), typeof(CellValuePresenter));

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public Field Field
        {
            get { return (Field)GetValue(FieldProperty); }
            set { SetValue(FieldProperty, value); }
        }

        public DataRecord Record
        {
            get { return (DataRecord)GetValue(RecordProperty); }
            set { SetValue(RecordProperty, value); }
        }

        public Cell Cell
        {
            get { return Record == null || Field == null ? null : Record.Cells[Field]; }
        }

        public bool IsActive { get { return Cell != null && Cell.IsActive; } }

        public bool IsSelected
        {
            get { return Cell != null && Cell.IsSelected; }
            set { if (Cell != null) Cell.IsSelected = value; }
        }

        public bool IsInEditMode { get { return Cell != null && Cell.IsInEditMode; } }

        public bool IsEditingAllowed { get { return Cell != null && Cell.IsEditingAllowed; } }

        public bool HasDataError { get { return Cell != null && Cell.HasDataError; } }

        /// <summary>The element showing the cell; the stand-in generates no cell elements, so there is none.</summary>
        public static CellValuePresenter FromCell(Cell cell)
        {
            return null;
        }
    }

    /// <summary>The element showing a data record.</summary>
    public class DataRecordPresenter : ContentControl
    {
        public DataRecord DataRecord { get; set; }

        public DataRecord Record => DataRecord;

        public bool IsSelected
        {
            get { return DataRecord != null && DataRecord.IsSelected; }
            set { if (DataRecord != null) DataRecord.IsSelected = value; }
        }

        public bool IsActive
        {
            get { return DataRecord != null && DataRecord.IsActive; }
            set { if (DataRecord != null) DataRecord.IsActive = value; }
        }
    }

    /// <summary>The element showing a field's label.</summary>
    public class LabelPresenter : ContentControl
    {
        public static readonly DependencyProperty FieldProperty =
            DependencyProperty.Register("Field", typeof(Field), typeof(LabelPresenter));

        public Field Field
        {
            get { return (Field)GetValue(FieldProperty); }
            set { SetValue(FieldProperty, value); }
        }
    }

    /// <summary>The commands a grid runs through ExecuteCommand: moving the active cell, edit mode, clearing and deleting, clipboard.</summary>
    public class DataPresenterCommands
    {
        public static readonly RoutedCommand Undo = Command("Undo");
        public static readonly RoutedCommand Redo = Command("Redo");
        public static readonly RoutedCommand ClearAllSelected = Command("ClearAllSelected");
        public static readonly RoutedCommand CellNextByTab = Command("CellNextByTab");
        public static readonly RoutedCommand NextCell = Command("NextCell");
        public static readonly RoutedCommand CellPreviousByTab = Command("CellPreviousByTab");
        public static readonly RoutedCommand CellAbove = Command("CellAbove");
        public static readonly RoutedCommand CellBelow = Command("CellBelow");
        public static readonly RoutedCommand FirstCell = Command("FirstCell");
        public static readonly RoutedCommand StartEditMode = Command("StartEditMode");
        public static readonly RoutedCommand EndEditModeAndAcceptChanges = Command("EndEditModeAndAcceptChanges");
        public static readonly RoutedCommand ExitEditModeAndMoveToNextCell = Command("ExitEditModeAndMoveToNextCell");
        public static readonly RoutedCommand ClearCellContents = Command("ClearCellContents");
        public static readonly RoutedCommand DeleteCells = Command("DeleteCells");
        public static readonly RoutedCommand DeleteRecord = Command("DeleteRecord");
        public static readonly RoutedCommand Copy = Command("Copy");
        public static readonly RoutedCommand Cut = Command("Cut");
        public static readonly RoutedCommand Paste = Command("Paste");

        private static RoutedCommand Command(string name)
        {
            return new RoutedCommand(name, typeof(DataPresenterCommands));
        }

        internal static bool Execute(DataPresenterBase grid, RoutedCommand command)
        {
            var cell = grid.ActiveCell;
            if (command == ClearAllSelected)
            {
                grid.SelectedItems.Records.Clear();
                grid.SelectedItems.Cells.Clear();
                grid.SelectedItems.Fields.Clear();
                return true;
            }
            if (command == StartEditMode) return grid.StartEditMode();
            if (command == EndEditModeAndAcceptChanges) return grid.EndEditMode(true);
            if (command == ExitEditModeAndMoveToNextCell) return grid.EndEditMode(true) && Move(grid, cell, 0, 1);
            if (command == CellNextByTab || command == NextCell) return Move(grid, cell, 0, 1);
            if (command == CellPreviousByTab) return Move(grid, cell, 0, -1);
            if (command == CellBelow) return Move(grid, cell, 1, 0);
            if (command == CellAbove) return Move(grid, cell, -1, 0);
            if (command == FirstCell)
            {
                var first = grid.Records.OfType<DataRecord>().FirstOrDefault();
                if (first == null || first.Cells.Count == 0) return false;
                grid.ActiveCell = first.Cells[0];
                return true;
            }
            if (command == ClearCellContents || command == DeleteCells)
            {
                foreach (var selected in Targets(grid).Where(c => c.IsEditingAllowed))
                    grid.UpdateCellValue(selected, null);
                return true;
            }
            // In this stub Copy and Cut run whatever FieldLayoutSettings.AllowClipboardOperations
            // holds and never write field labels. XamDataGrid performs only the clipboard
            // operations that setting allows and adds the labels when CopyFieldLabelsToClipboard
            // is true.
            if (command == Copy || command == Cut)
            {
                var targets = Targets(grid).ToList();
                if (targets.Count == 0) return false;
                var copying = new ClipboardCopyingEventArgs(targets.Select(c => c.Field).Distinct().OrderBy(f => f.Index).ToList());
                grid.RaiseClipboardCopying(copying);
                if (copying.Cancel) return false;
                Clipboard.SetText(string.Join("\r\n", targets.GroupBy(c => c.Record.Index).OrderBy(g => g.Key)
                    .Select(g => string.Join("\t", g.OrderBy(c => c.Field.Index).Select(c => Convert.ToString(c.Value, System.Globalization.CultureInfo.CurrentCulture))))));
                if (command == Cut)
                    foreach (var target in targets.Where(c => c.IsEditingAllowed)) grid.UpdateCellValue(target, null);
                return true;
            }
            // Paste likewise ignores AllowClipboardOperations in this stub, unlike XamDataGrid,
            // which pastes only when that setting allows it.
            if (command == Paste) return PasteText(grid, cell);
            if (command == DeleteRecord)
            {
                var list = grid.DataSource as System.Collections.IList;
                var record = grid.ActiveRecord;
                if (list == null || list.IsReadOnly || list.IsFixedSize || record == null) return false;
                list.Remove(record.DataItem);
                if (!(list is INotifyCollectionChanged)) grid.RefreshRecords();
                return true;
            }
            // Undo and Redo reach this line, so in this stub they do nothing and return false.
            // XamDataGrid undoes and redoes edits when IsUndoEnabled is true.
            return false;
        }

        private static IEnumerable<Cell> Targets(DataPresenterBase grid)
        {
            var selected = grid.SelectedItems.Cells.ToList();
            if (selected.Count == 0 && grid.ActiveCell != null) selected.Add(grid.ActiveCell);
            return selected;
        }

        private static bool Move(DataPresenterBase grid, Cell from, int rows, int columns)
        {
            if (from == null) return false;
            var records = grid.Records.OfType<DataRecord>().ToList();
            int row = records.IndexOf(from.Record), column = from.Field.Index + columns;
            int width = from.Record.Cells.Count;
            if (column >= width) { column = 0; row++; }
            if (column < 0) { column = width - 1; row--; }
            row += rows;
            if (row < 0 || row >= records.Count || column < 0) return false;
            grid.ActiveCell = records[row].Cells[column];
            return true;
        }

        private static bool PasteText(DataPresenterBase grid, Cell start)
        {
            if (start == null || !Clipboard.ContainsText()) return false;
            var lines = Clipboard.GetText().TrimEnd('\r', '\n').Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).Select(l => l.Split('\t')).ToList();
            var values = new CellValueHolder[lines.Count, lines.Max(l => l.Length)];
            for (int r = 0; r < lines.Count; r++)
                for (int c = 0; c < lines[r].Length; c++) values[r, c] = new CellValueHolder(lines[r][c], true);
            var records = grid.Records.OfType<DataRecord>().ToList();
            int firstRow = records.IndexOf(start.Record);
            var pasting = new ClipboardPastingEventArgs(new CellValueHolderCollection(values, start.Record.Index, start.Field.Index), start.Field.Index);
            grid.RaiseClipboardPasting(pasting);
            if (pasting.Cancel) return false;
            for (int r = 0; r < values.GetLength(0) && firstRow + r < records.Count; r++)
            {
                for (int c = 0; c < values.GetLength(1); c++)
                {
                    int fieldIndex = start.Field.Index + c;
                    if (values[r, c] == null || fieldIndex >= records[firstRow + r].Cells.Count) continue;
                    var target = records[firstRow + r].Cells[fieldIndex];
                    if (!target.IsEditingAllowed) continue;
                    try
                    {
                        grid.UpdateCellValue(target, values[r, c].Value);
                    }
                    catch (Exception e) when (e is FormatException || e is NotSupportedException || e is InvalidOperationException || e.InnerException is FormatException)
                    {
                        var error = new ClipboardOperationErrorEventArgs(ClipboardOperation.Paste, ClipboardError.ParseCell, target, e);
                        grid.RaiseClipboardOperationError(error);
                        if (error.Action != ClipboardErrorAction.Continue) return false;
                    }
                }
            }
            return true;
        }
    }
}

namespace Infragistics.Windows.DataPresenter.Cells
{
    /// <summary>The content of an unbound field's cell: its field.</summary>
    public class UnboundCellContent : System.Windows.Controls.ContentControl
    {
        public Infragistics.Windows.DataPresenter.Field Field { get; set; }
    }
}
