using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Undo;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Excel;
using Infragistics.Windows.Editors;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Schema;

namespace Csrs.CustomControls
{
    /// <summary>
    /// Class has added functionality to XamDataGrid like Undo and Redo, Addition and deletion commands 
    /// Copy, cut, paste of cells etc.
    /// </summary>
    /// <seealso cref="Infragistics.Windows.DataPresenter.XamDataGrid" />
    public partial class CsrsXamDataGrid : XamDataGrid
        
    {
        /// <summary>
        /// Initializes the commands.
        /// </summary>
        private static void InitializeCommands()
        {
            #region Contextmenu command bindings
            //Add Command Bindings
            var insert = new CommandBinding(CsrsDataPresenterCommands.Insert,
                new ExecutedRoutedEventHandler(OnExecuteCommand), CanExecuteInsert);
            // Class-level bindings are shared by every instance; the handlers recover the grid
            // from the sender.
            CommandManager.RegisterClassCommandBinding(typeof(CsrsXamDataGrid), insert);
            //Above and Below contextmenu will have same class level command as Insert


           var delete = new CommandBinding(CsrsDataPresenterCommands.Delete,
               new ExecutedRoutedEventHandler(OnExecuteCommand), CanExecuteDelete);
            CommandManager.RegisterClassCommandBinding(typeof(CsrsXamDataGrid), delete);

            var selectAll = new CommandBinding(CsrsDataPresenterCommands.SelectAll,
    new ExecutedRoutedEventHandler(OnExecuteCommand), CanExecuteSelectAll);
            CommandManager.RegisterClassCommandBinding(typeof(CsrsXamDataGrid), selectAll);

            var fixColumn = new CommandBinding(CsrsDataPresenterCommands.FixColumn,
   new ExecutedRoutedEventHandler(OnExecuteCommand), CanExecuteFixColumn);
            CommandManager.RegisterClassCommandBinding(typeof(CsrsXamDataGrid), fixColumn);

            var fixRow = new CommandBinding(CsrsDataPresenterCommands.FixRow,
 new ExecutedRoutedEventHandler(OnExecuteCommand), CanExecuteFixRow);
            CommandManager.RegisterClassCommandBinding(typeof(CsrsXamDataGrid), fixRow);


            #endregion
        }

        /// <summary>
        /// Makes ContextMenu of XamTextEditor null
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ContextMenuEventArgs"/> instance containing the event data.</param>
        internal static void ValueEditor_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            (sender as ValueEditor).ContextMenu = null;
        }

        /// <summary>
        /// Makes ContextMenu of TextBox null
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ContextMenuEventArgs"/> instance containing the event data.</param>
        internal static void XamTextEditor_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            (sender as TextBox).ContextMenu = null;
        }
        /// <summary>
        /// Call ExecuteCommands passing  the Command
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private static void OnExecuteCommand(object sender, ExecutedRoutedEventArgs e)
        {
            CsrsXamDataGrid datagrid = sender as CsrsXamDataGrid;

            // The executed command is looked up by name; a command not in the table is not handled
            // here.
            datagrid.ExecuteCommand(e.Command as RoutedCommand);
        }


        /// <summary>
        /// Initialize Commands Methods
        /// </summary>
        private void InitializeCommandMethods()
        {
            // Built only once per instance, since Add would throw on the duplicate command names.
            if (m_CommandTable == null)
                {
                #region Contextmenu command Action bindings

                // Keys are routed command names, so they must match the names OnExecuteCommand
                // passes to ExecuteCommand.
                m_CommandTable = new Dictionary<string, Action>();
                
                // Insert Command
                m_CommandTable.Add(CsrsDataPresenterCommands.Insert.Name, ExecuteInsert);

                //Delete Command
                m_CommandTable.Add(CsrsDataPresenterCommands.Delete.Name, ExecuteDelete);
                //FixColumn Command
                m_CommandTable.Add(CsrsDataPresenterCommands.FixColumn.Name, ExecuteFixColumn);
                //FixRow Command
                m_CommandTable.Add(CsrsDataPresenterCommands.FixRow.Name, ExecuteFixRow);
                //SelectAll Command
                m_CommandTable.Add(CsrsDataPresenterCommands.SelectAll.Name, ExecuteSelectAll);

                #endregion
            }
        }

        /// <summary>
        /// Shows the context menu property
        /// </summary>
        /// <value>
        /// The show context menu.
        /// </value>
        public GridContextMenu ShowContextMenu
        {
            get
            {
                return (GridContextMenu)GetValue(ShowContextMenuProperty);
            }
            set
            {
                SetValue(ShowContextMenuProperty, value);
            }
        }

        /// <summary>Sets the entries the grid's context menu shows (ShowContextMenu).</summary>
        public void SetContextMenuDisplayOption(GridContextMenu options)
        {
            ShowContextMenu = options;
        }

        /// <summary>
        /// Shows the context menu callback.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void ShowContextMenuCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            CsrsXamDataGrid datagrid = obj as CsrsXamDataGrid;

            // the below statement is added to take care of orientaion first time to be vertical.
            // if _dataPresenter is not set then datagrid.ViewSettings.Orientation is not considered before the datagrid is loaded
            if (datagrid != null)
            {
                datagrid.m_gridContextMenu = CreateContextMenu(datagrid.ShowContextMenu, datagrid);

                datagrid.ContextMenu = datagrid.m_gridContextMenu;
                // The command table is built once per grid; later menu changes keep the existing
                // table.
                datagrid.InitializeCommandMethods();

                // making Undo and Redo functionality to enable when undo enabled.
                if (datagrid.IsUndoOverride == false)
                {
                    datagrid.IsUndoEnabled = true;
                }
                else
                {
                    datagrid.IsUndoEnabled = false;
                }

            }
        }

        /// <summary>
        /// Makes the Selection modes based on the Flags
        /// </summary>
        private void SetSelection()
        {
            // Selection behaviour changes only when the host left CellClickAction at its default,
            // so an explicit setting is never overridden.
            if (FieldSettings.CellClickAction == CellClickAction.Default)
            {
                if ((ShowContextMenu.HasFlag(GridContextMenu.Copy)) || (ShowContextMenu.HasFlag(GridContextMenu.Undo)) || (ShowContextMenu.HasFlag(GridContextMenu.Paste))
                    || (ShowContextMenu.HasFlag(GridContextMenu.Indent)) || (ShowContextMenu.HasFlag(GridContextMenu.CsrsDefaultContextMenu)))
                {
                    FieldSettings.CellClickAction = CellClickAction.EnterEditModeIfAllowed;

                    // Paste switches cell and record containers to lazy loading.
                    if (ShowContextMenu.HasFlag(GridContextMenu.Paste))
                    {
                        this.CellContainerGenerationMode = CellContainerGenerationMode.LazyLoad;
                        RecordContainerGenerationMode = ItemContainerGenerationMode.LazyLoad;
                    }
                }
            }

            // Field selection by label click is applied only in vertical orientation and only when
            // LabelClickAction is still at its default.
            if (ViewSettings.Orientation == Orientation.Vertical)
            {
                if (FieldSettings.LabelClickAction == LabelClickAction.Default)
                {
                    if (ShowContextMenu.HasFlag(GridContextMenu.Freeze) || ShowContextMenu.HasFlag(GridContextMenu.CsrsDefaultContextMenu)
                        || ShowContextMenu.HasFlag(GridContextMenu.Copy))
                    {
                        this.FieldSettings.LabelClickAction = LabelClickAction.SelectField;
                    }
                }
            }
        }
        #region other properties
        #region SupportCalculation

        /// <summary>
        /// Is Calculation Custamisable
        /// </summary>
        public bool SupportCalculation
        {
            get
            {
                return (bool)GetValue(SupportCalculationProperty);
            }
            set
            {
                SetValue(SupportCalculationProperty, value);
            }
        }
        #endregion



        #region AllowCellDrag property

        /// <summary>
        /// Gets or sets a value indicating whether [allow cell drag].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [allow cell drag]; otherwise, <c>false</c>.
        /// </value>
        public bool AllowCellDrag
        {
            get
            {
                return (bool)GetValue(AllowCellDragProperty);
            }
            set
            {
                SetValue(AllowCellDragProperty, value);
            }
        }
        /// <summary>
        /// Handles the PropertyChangedCallback of the AllowCellDrag property.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="e">A dependency property's unique identifier and DependencyPropertyChangedEventArgs.NewValue AllowCellDrag.</param>
        private static void AllowCellDragCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion

        #region ExecutingCommandName property

        /// <summary>
        /// Gets or sets Name of the executing command.
        /// </summary>
        /// <value>
        /// Name of the executing command.
        /// </value>
        public string ExecutingCommandName
        {
            get
            {
                return (string)GetValue(ExecutingCommandNameProperty);
            }
            set
            {
                SetValue(ExecutingCommandNameProperty, value);
            }
        }
        #endregion
        #endregion

        #region Region for DataGrid commands


        #region Insert command properties


        /// <summary>
        /// RowInserting: Occurs before the row is inserted when the insert command is executed by the grid..
        /// </summary>
        public event EventHandler<CsrsRowInsertingEventArgs> RowInserting
        {
            add
            {
                AddHandler(InsertingEvent, value);
            }
            remove
            {
                RemoveHandler(InsertingEvent, value);
            }
        }

        /// <summary>
        /// RowDeleting: Occurs before the row is removed when the delete command is executed by the grid..
        /// </summary>
        public event EventHandler<CsrsRowDeletingEventArgs> RowDeleting
        {
            add
            {
                AddHandler(DeletingEvent, value);
            }
            remove
            {
                RemoveHandler(DeletingEvent, value);
            }
        }

        /// <summary>
        /// Gets or sets the can insert command.
        /// </summary>
        /// <value>
        /// The can insert command.
        /// </value>
        public ICommand CanInsertCommand
        {
            get
            {
                return (ICommand)GetValue(CanInsertCommandProperty);
            }
            set
            {
                SetValue(CanInsertCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the inserting command.
        /// </summary>
        /// <value>
        /// The inserting command.
        /// </value>
        public ICommand InsertingCommand
        {
            get
            {
                return (ICommand)GetValue(InsertingCommandProperty);
            }
            set
            {
                SetValue(InsertingCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the inserted command.
        /// </summary>
        /// <value>
        /// The inserted command.
        /// </value>
        public ICommand InsertedCommand
        {
            get
            {
                return (ICommand)GetValue(InsertedCommandProperty);
            }
            set
            {
                SetValue(InsertedCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the can delete command.
        /// </summary>
        /// <value>
        /// The can delete command.
        /// </value>
        public ICommand CanDeleteCommand
        {
            get
            {
                return (ICommand)GetValue(CanDeleteCommandProperty);

            }
            set
            {
                SetValue(CanDeleteCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the deleting command.
        /// </summary>
        /// <value>
        /// The deleting command.
        /// </value>
        public ICommand DeletingCommand
        {
            get
            {
                return (ICommand)GetValue(DeletingCommandProperty);
            }
            set
            {
                SetValue(DeletingCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the deleted command.
        /// </summary>
        /// <value>
        /// The deleted command.
        /// </value>
        public ICommand DeletedCommand
        {
            get
            {
                return (ICommand)GetValue(DeletedCommandProperty);
            }
            set
            {
                SetValue(DeletedCommandProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the pasting command.
        /// </summary>
        /// <value>
        /// The pasting command.
        /// </value>
        public ICommand PastingCommand
        {
            get
            {
                return (ICommand)GetValue(PastingCommandProperty);
            }
            set
            {
                SetValue(PastingCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the cell value pasting command.
        /// </summary>
        /// <value>
        /// The cell value pasting command.
        /// </value>
        public ICommand CellValuePastingCommand
        {
            get
            {
                return (ICommand)GetValue(CellValuePastingCommandProperty);
            }
            set
            {
                SetValue(CellValuePastingCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the on edit ending command.
        /// </summary>
        /// <value>
        /// The on edit ending command.
        /// </value>
        public ICommand OnEditEndingCommand
        {
            get
            {
                return (ICommand)GetValue(OnEditEndingCommandProperty);
            }
            set
            {
                SetValue(OnEditEndingCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the on edit ended command.
        /// </summary>
        /// <value>
        /// The on edit ended command.
        /// </value>
        public ICommand OnEditEndedCommand
        {
            get
            {
                return (ICommand)GetValue(OnEditEndedCommandProperty);
            }
            set
            {
                SetValue(OnEditEndedCommandProperty, value);
            }
        }


        #endregion

        #region Undo override

        /// <summary>
        /// Gets or sets a value indicating whether this instance is undo override.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is undo override; otherwise, <c>false</c>.
        /// </value>
        public bool IsUndoOverride
        {
            get
            {
                return (bool)GetValue(IsUndoOverrideProperty);
            }
            set
            {
                SetValue(IsUndoOverrideProperty, value);
            }
        }

        #endregion


        #region CanUndo

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CsrsXamDataGrid"/> can undo.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can undo; otherwise, <c>false</c>.
        /// </value>
        public bool CanUndo
        {
            get
            {
                return (bool)GetValue(CanUndoProperty);
            }
            set
            {
                SetValue(CanUndoProperty, value);
            }
        }
        #endregion

        #region Insert command functions

        /// <summary>
        /// Executes the insert.
        /// </summary>
        private void ExecuteInsert()
        {
           
            try
            {

                List<string> insertedKeys = new List<string>();
                //get the undo/redo info from the CollectionChanged event on this data grids 'Records'        
                Records.CollectionChanged += Records_CollectionChanged;


                var eb = Csrs.Common.EnumInsert.InsertBelowSelectedRow;

                var collection = DataSource as IList;

                // IndexOf returns -1 when there is no active record, as on an empty grid;
                // CommandBuilder receives that value as it is.
                var index = Records.IndexOf(ActiveRecord);            
                // DataSource must be a generic collection whose first type argument has a public
                // parameterless constructor; otherwise this throws and the insert is reported
                // through the catch block.
                var type = DataSource.GetType().GetGenericArguments()[0];
                var newItem = Activator.CreateInstance(type);
                MenuItem currentMenuItem = m_gridContextMenu.GetSelectedMenuItem();
                // The direction comes from the name of the context menu's insert item, not from
                // the command parameter; any name other than "Insert_Below" inserts above.
                eb = (currentMenuItem != null && currentMenuItem.Name == "Insert_Below" ? Csrs.Common.EnumInsert.InsertBelowSelectedRow : Csrs.Common.EnumInsert.InsertAboveSelectedRow);
                // The undo key joins PersistId and the new object's hash code, e.g. "7-12345678";
                // the same scheme is used for deleted rows.
                insertedKeys.Add(PersistId.ToString() + "-" + newItem.GetHashCode().ToString());

                // Without the Data undo flag the whole undo and redo history is cleared, since the
                // insert cannot be undone and older steps would no longer line up.
                if (this.ContainsUndoFlag(XamDataGridUndoSettings.Insert))
                {
                    // With IsUndoOverride set, the grid records nothing itself and leaves undo to
                    // the host.
                    if (!IsUndoOverride)
                    {
                        UndoManager.BeginChangeSet("Insert", insertedKeys, ChangeType.Data, ScreenType.GUI);
                    }
                }
                else
                {
                    this.ClearUndoRedoList();
                }

                var command = new CsrsXamDataGridInsertCommand(this,
                                                            collection,
                                                            newItem,
                                                            eb,
                                                            index
                                                            );

                command.Execute();
                UndoManager.EndChangeSet();
            }
            catch (Exception ex)
            {
                ShowAndLogMessage(ex);
            }

            // Runs after both success and a handled exception, keeping the handler from piling up
            // across repeated inserts.
            Records.CollectionChanged -= Records_CollectionChanged;

        }



        /// <summary>
        /// Method to check whether the insert command can be executed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CanExecuteInsert(object sender, CanExecuteRoutedEventArgs e)
        {
            CsrsXamDataGrid datagrid = sender as CsrsXamDataGrid;

        
            var collection = datagrid.DataSource as IList;
            // The command parameter must be non-null; a missing parameter throws here.
            string commandParameter = e.Parameter.ToString();

            //if Insert flag is enabled in ContextMenu
            if (!datagrid.ShowContextMenu.HasFlag(GridContextMenu.Insert))
            {
                e.CanExecute = false;
                return;
            }

            //Empty grid
            if (collection != null && collection.Count == 0)
            {
                e.CanExecute = true;
            }
            else
            {
                var index = datagrid.Records.IndexOf(datagrid.ActiveRecord);

                //Execute command only if there is a selected record
                if (collection == null || index < 0 || !datagrid.ActiveRecord.IsSelected)
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }

            if (e.CanExecute && datagrid.CanInsertCommand != null)
            {
                Csrs.Common.EnumInsert ins = Csrs.Common.EnumInsert.InsertOnEmptyGrid;
                //converting InsertCommand CommandParamter to Enum

                if (string.CompareOrdinal(commandParameter, "Insert") == 0)
                {
                    ins = Csrs.Common.EnumInsert.InsertOnEmptyGrid;
                }
                else
                {
                    ins = string.CompareOrdinal(commandParameter, "Insert_Above") == 0 ? Csrs.Common.EnumInsert.InsertAboveSelectedRow : Csrs.Common.EnumInsert.InsertBelowSelectedRow;
                }

                // No new item exists yet while checking, so the event args carry null for it.
                CsrsRowInsertingEventArgs args = new CsrsRowInsertingEventArgs(InsertingEvent,
                                               null, datagrid.Records.IndexOf(datagrid.ActiveRecord), collection, ins);



                datagrid.CanInsertCommand.Execute(args);
                // The host's verdict is taken from args.CanInsert: a handler that sets it to false
                // disables the command.
                e.CanExecute = args.CanInsert;
            }
        }
        #endregion
        #region Delete Command Functions
        /// <summary>
        /// Executes the delete.
        /// </summary>
        private void ExecuteDelete()
        {
            try
            {
                // Subscribed only while the delete runs so that collection changes caused by it
                // feed undo/redo.
                Records.CollectionChanged += Records_CollectionChanged;



                // When selected cells include undo-enabled ones, the command clears those cells
                // instead of deleting rows, even if the Delete menu flag is set.
                if (ActiveCell != null && SelectedItems.Cells.Count > 0 && SelectedItems.Cells.Cast<Cell>().Any(C => this.IsCellUndoEnabled(C)))
                {
                    UndoManager.BeginChangeSet("Cell Delete", null, ChangeType.Data, ScreenType.GUI);
                    // Only undo-enabled cells are cleared; the rest of the selection is left
                    // untouched.
                    List<Cell> selectedCells = SelectedItems.Cells.Cast<Cell>().Where(cell => this.IsCellUndoEnabled(cell)).ToList<Cell>();

                    foreach (var cell in selectedCells)
                    {
                        CellValuePresenter cell1 = CellValuePresenter.FromCell(cell);

                        // The old value is read from the editor before the cell is cleared so both
                        // change callbacks can report old and new values.
                        string oldvalue = Convert.ToString(cell1 != null ? cell1.Editor.Value : cell.Value);
                        int index = cell.Field.Index;
                        UndoManager.Register(new Change("Cell Delete", cell.Field.Name, oldvalue, () => { m_baseCmd.Undo(); cell.Value = oldvalue; }, () => { m_baseCmd.Redo(); cell.Value = null; }));
                        // N3GridDataChanged fires before the value is cleared and
                        // HistoryListChanged after it, so the two listeners see the cell in
                        // different states.
                        if (N3GridDataChanged != null)
                        {
                            N3GridDataChanged(this, cell1, oldvalue, cell.Value, OperationinXamDataGrid.UndoCommand);
                        }
                        cell.Value = null;
                        if (HistoryListChanged != null)
                        {
                            HistoryListChanged(this, cell1, oldvalue, cell.Value, OperationinXamDataGrid.UndoCommand);
                        }
                    }

                    // One EndChangeSet call after the loop groups all cleared cells into a single
                    // undo step.
                    UndoManager.EndChangeSet();
                }
                else if (this.ShowContextMenu.HasFlag(GridContextMenu.Delete))
                {
                    var insertedKeys = new List<string>();
                    var records = SelectedItems.Records.OfType<Record>().ToList<Record>();

                    // A copy of the visible data items taken before anything is removed, so each
                    // deleting handler sees the same pre-delete list.
                    var selectedItems = new List<object>(this.GetVisibleDataItems());
                    var deletedItems = new List<object>();
                    var collection = DataSource as IList;
                    CsrsRowDeletingEventArgs tornenoRowDeletingEventArgs = null;
                    Dictionary<int, object> deletedItemsWithIndex = new Dictionary<int, object>();
                   
                    for (int i = 0; i < records.Count; i++)
                    {
                        // The key is taken from the presenter's ActiveDataItem rather than the
                        // record's own item, so every iteration produces the same key.
                        var key = ((object)records[i].DataPresenter.ActiveDataItem).GetHashCode().ToString();
                        insertedKeys.Add(PersistId.ToString() + "-" + key.ToString());
                    }

                    // Row deletion is only undoable with the DataAndRow flag; without it the whole
                    // undo and redo history is cleared, so earlier steps cannot be undone across
                    // this delete.
                    if (this.ContainsUndoFlag(XamDataGridUndoSettings.Delete))
                    {
                        if (!IsUndoOverride)
                        {
                            UndoManager.BeginChangeSet("Delete", insertedKeys, ChangeType.Data, ScreenType.GUI);
                            
                        }
                    }
                    else
                    {
                        this.ClearUndoRedoList();
                    }

                    for (int i = 0; i < records.Count; i++)
                    {
                        // The index is the data item's position in DataSource, so it stays valid
                        // whatever sorting or filtering the grid shows.
                        var index = collection.IndexOf(((DataRecord)records[i]).DataItem);
                        tornenoRowDeletingEventArgs = new CsrsRowDeletingEventArgs(DeletingEvent, collection[index], index, collection, selectedItems);
                        

                        if (DeletingCommand != null)
                        {
                            DeletingCommand.Execute( tornenoRowDeletingEventArgs);
                        }
                        // CanDelete left true by DeletingCommand marks the record for deletion;
                        // rows whose CanDelete is set false are kept and left out of both lists passed
                        // to DeleteCommand.
                        if (tornenoRowDeletingEventArgs.CanDelete)
                        {
                            BaseItem item = null;
                            if (collection[index] is BaseItem)
                            {
                                item = collection[index] as BaseItem;
                                item.IsDirty = true;
                            }
                            // Keyed by the item's position in DataSource, so each record is added
                            // once; the command receives both this map and the plain list.
                            deletedItemsWithIndex.Add(index, collection[index]);
                            deletedItems.Add(collection[index]);
                        }
                    }

                    var command = new CsrsXamDataGridDeleteCommand(this, collection, deletedItems, deletedItemsWithIndex);
                    command.Execute();
                    // The undo entry opened before the loop is completed only when at least one
                    // row was actually deleted; otherwise it is withdrawn so an empty step never
                    // reaches the undo list.
                    if(this.ContainsUndoFlag(XamDataGridUndoSettings.Delete) && !IsUndoOverride)
                    {
                        if (deletedItems.Count > 0)
                        {
                            UndoManager.Register(new Change("Delete", "Delete", null, command.Undo, command.Execute));
                            UndoManager.EndChangeSet();
                        }
                        else
                        {
                            UndoManager.RemoveChangeSet();
                        }
                }
            }
        }
            catch (Exception ex)
            {
                ShowAndLogMessage(ex);
            }

            // Runs after both success and a handled exception, so each delete leaves exactly the
            // subscriptions it found.
            Records.CollectionChanged -= Records_CollectionChanged;
        }

        /// <summary>
        /// Clears the undo redo list.
        /// </summary>
        private void ClearUndoRedoList()
        {
            // Both logs are cleared together so redo never outlives the undo history it depends
            // on.
            UndoManager.ClearUndoList();
            UndoManager.ClearRedoList();
        }

        /// <summary>
        /// Method to check whether the delete command can be executed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CanExecuteDelete(object sender, CanExecuteRoutedEventArgs e)
        {
            CsrsXamDataGrid datagrid = sender as CsrsXamDataGrid;

            var collection = datagrid.DataSource as IList;
            var index = datagrid.Records.IndexOf(datagrid.ActiveRecord);

            //if Delete flag is disabled in ContextMenu or 
            //if No record is selected or 
            //if there are selected records but active record is -1 (this condition will occur when all rows are deleted but
            // still some old records are listed in selected items)
            if (!datagrid.ShowContextMenu.HasFlag(GridContextMenu.Delete) ||
                datagrid.SelectedItems.Records.Count == 0 ||
                (datagrid.SelectedItems.Records.Count > 0 && index < 0))
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }

            if (e.CanExecute && datagrid.CanDeleteCommand != null)
            {
                // collection[index] assumes DataSource is an IList whose order matches Records;
                // index is known to be non-negative here.
                CsrsRowDeletingEventArgs args = new CsrsRowDeletingEventArgs(DeletingEvent, collection[index], index, collection, datagrid.GetVisibleDataItems());

                datagrid.CanDeleteCommand.Execute(args);
                // As with insert, the host's CanDelete value becomes CanExecute, so CanDelete set
                // to false vetoes the delete.
                e.CanExecute = args.CanDelete;
            }
        }
        #endregion
        #region Validation for N3 rows

        /// <summary>
        /// Executes when row changes in grid
        /// </summary>
        /// <param name="index">index of the record.</param>
        public void OnRowChanged(int index)
        {
            // Rows from index to the end are rechecked, since a change at index can shift error
            // state on the rows below it.
            for (int i = index; i < this.Records.Count; i++)
            {
                var dataRecords = (Records[i] as DataRecord).Cells.Where(C => C.HasDataError).ToList();

                foreach (var item in dataRecords)
                {
                    CellValuePresenter cellPresenter;

                    cellPresenter = CellValuePresenter.FromCell(item);
                    // Cells that are scrolled out of view have no presenter and are skipped.
                    if (cellPresenter != null)
                    {
                        this.SetErrorsFromValuePresenter(cellPresenter);
                    }
                }
            }

        }
        #endregion

        #region SelectAll Command
        /// <summary>
        /// Executes the select all.
        /// </summary>
        private void ExecuteSelectAll()
        {
            try
            {
                // Field selection is cleared first so that select-all selects records rather than
                // a mix of fields and records.
                SelectedItems.Fields.Clear();
                SelectedItems.Records.AddRange(Records.ToArray());
            }
            catch (Exception ex)
            {
                ShowAndLogMessage(ex);
            }
        }

        /// <summary>
        /// Method to check whether the SelectAll functionality can be executed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CanExecuteSelectAll(object sender, CanExecuteRoutedEventArgs e)
        {
            CsrsXamDataGrid datagrid = sender as CsrsXamDataGrid;

            //check for selection grid context menu flag and no of records
            if (datagrid.Records.Count == 0 || !datagrid.ShowContextMenu.HasFlag(GridContextMenu.SelectAll))
            {
                e.CanExecute = false;
                return;
            }

            e.CanExecute = true;
        }
        #endregion

        #endregion
    }
}
