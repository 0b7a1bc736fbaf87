#undef DEBUG

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Undo;
using Csrs.Interfaces;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;

namespace Csrs.CustomControls
{
	/// <summary>Represents an ultimate tabular data representation control.</summary>
	public partial class CsrsXamDataGrid : Infragistics.Windows.DataPresenter.XamDataGrid
	{
		#region Fields
		private ValueEditor m_currentEditor;
		private CellValuePresenter m_currentPresenter;
		private Collection<Field> m_fields;
		private CsrsXamDataGridContextMenu m_gridContextMenu;
		Cell m_dragElement;
		const string CalcMask = @"C{char:20:0-9A-Za-z+--*./()=%}";
		/// <summary>
		/// The numeric masks share a leading minus sign and differ in how many n places they hold;
		/// the double mask alone adds three n places after a point.
		/// </summary>
		const string NumericMaskDouble = @"-nnnnnnnnnnnn.nnn";
		const string NumericMaskInt16 = @"-nnnnn";
		const string NumericMaskInt32 = @"-nnnnnnnnnnnn";
		const string NumericMaskInt64 = @"-nnnnnnnnnnnnnnnnnnnnn";
		
		private string m_valueBeforeEdit;
		private string m_valueAfterEdit;
		private int m_recordChangedindex = -1;
		private int m_PreviousRow;
		private int m_currentSelectedCell = -1;
		private Dictionary<string, Action> m_CommandTable;
		/// <summary>
		/// Per-key cache filled by SetFieldInformation: the tuple holds an editor type name and
		/// either a List&lt;ComboValues&gt; (for combo editors) or the cell value seen when the key
		/// was first recorded.
		/// </summary>
		private Dictionary<string, Tuple<string, object>> m_fieldInfo;
		private List<Field> _filteredFlds;
		/// <summary>
		/// Resolved once in the constructor; PasteErrorAction and OnCellUpdated use it to show
		/// paste errors before throwing.
		/// </summary>
		private IDialogService m_dialogService;
		private IList m_PastingNewRecs;
		/// <summary>
		/// Pasted value per cell, read by ValidatePasting through its Cell indexer, so it must hold
		/// an entry for every cell a paste updates.
		/// </summary>
		private CellValueHolderCollection m_PastingValue;
		/// <summary>
		/// Set by ValidatePasting for the cell being pasted and handed to PasteErrorAction from
		/// OnCellUpdated, which clears it unless it throws.
		/// </summary>
		private CsrsCellValuePastingArgs m_cellPastingArgs;
		private bool m_onEditingCell = false;
		List<FrameworkElement> _parents;
		CsrsXamDataGridPasteCommand m_pastcmd;
		/// <summary>
		/// Chosen in the constructor; because a CsrsXamDataGridDefaultCommand can be assigned here,
		/// that type derives from CsrsXamDataGridBaseCommand.
		/// </summary>
		CsrsXamDataGridBaseCommand m_baseCmd;
		#endregion
		#region Delegate Properties
		#region ShowContextMenu
		/// <summary>Identifies the <see cref="CsrsXamDataGrid.ShowContextMenu"/> dependency property.</summary>
		public static readonly DependencyProperty ShowContextMenuProperty = DependencyProperty.Register("ShowContextMenu", typeof(GridContextMenu), typeof(CsrsXamDataGrid), new UIPropertyMetadata(GridContextMenu.None, (PropertyChangedCallback)ShowContextMenuCallback));
		#endregion
		#region SupportCalculation
		/// <summary>Identifies the <see cref="CsrsXamDataGrid.SupportCalculation"/> dependency property.</summary>
		public static readonly DependencyProperty SupportCalculationProperty = DependencyProperty.Register("SupportCalculation", typeof(bool), typeof(CsrsXamDataGrid), new UIPropertyMetadata(false));
		#endregion
		#region AllowCellDrag
		/// <summary>Identifies the <see cref="CsrsXamDataGrid.AllowCellDrag"/> dependency property.</summary>
		public static readonly DependencyProperty AllowCellDragProperty = DependencyProperty.Register("AllowCellDrag", typeof(bool), typeof(CsrsXamDataGrid), new UIPropertyMetadata(false, (PropertyChangedCallback)AllowCellDragCallback));
		#endregion
		#region ExecutingCommandName
		/// <summary>
		/// Identifies the <see cref="CsrsXamDataGrid.ExecutingCommandName"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExecutingCommandNameProperty = DependencyProperty.Register("ExecutingCommandName", typeof(string), typeof(CsrsXamDataGrid), new UIPropertyMetadata(null));
		#endregion
		#region InsertingEvent
		/// <summary>Identifies the <see cref="CsrsXamDataGrid.InsertingEvent"/> routed event.</summary>
		public static readonly RoutedEvent InsertingEvent = EventManager.RegisterRoutedEvent("Insert", RoutingStrategy.Bubble, typeof(EventHandler<CsrsRowInsertingEventArgs>), typeof(CsrsXamDataGrid));
		#endregion
		#region DeletingEvent
		/// <summary>Identifies the <see cref="CsrsXamDataGrid.DeletingEvent"/> routed event.</summary>
		public static readonly RoutedEvent DeletingEvent = EventManager.RegisterRoutedEvent("Delete", RoutingStrategy.Bubble, typeof(EventHandler<CsrsRowDeletingEventArgs>), typeof(CsrsXamDataGrid));
		#endregion
		#region CanInsertCommand
		/// <summary>
		/// Identifies the CanInsertCommand dependency property.
		/// </summary>
		public static readonly DependencyProperty CanInsertCommandProperty = DependencyProperty.Register("CanInsertCommand", typeof(ICommand), typeof(CsrsXamDataGrid), new UIPropertyMetadata(null));
		#endregion
		#region InsertingCommand
		/// <summary>
		/// Identifies the InsertingCommand dependency property.
		/// </summary>
		public static readonly DependencyProperty InsertingCommandProperty = DependencyProperty.Register("InsertingCommand", typeof(ICommand), typeof(CsrsXamDataGrid), new UIPropertyMetadata(null));
		#endregion
		#region InsertedCommand
		/// <summary>
		/// Identifies the InsertedCommand dependency property.
		/// </summary>
		public static readonly DependencyProperty InsertedCommandProperty = DependencyProperty.Register("InsertedCommand", typeof(ICommand), typeof(CsrsXamDataGrid), new UIPropertyMetadata(null));
		#endregion
		#region CanDeleteCommand
		/// <summary>
		/// Identifies the CanDeleteCommand dependency property.
		/// </summary>
		public static readonly DependencyProperty CanDeleteCommandProperty = DependencyProperty.Register("CanDeleteCommand", typeof(ICommand), typeof(CsrsXamDataGrid), new UIPropertyMetadata(null));
		#endregion
		#region DeletingCommand
		/// <summary>
		/// Identifies the DeletingCommand dependency property.
		/// </summary>
		public static readonly DependencyProperty DeletingCommandProperty = DependencyProperty.Register("DeletingCommand", typeof(ICommand), typeof(CsrsXamDataGrid), new UIPropertyMetadata(null));
		#endregion
		#region DeletedCommand
		/// <summary>
		/// Identifies the DeletedCommand dependency property.
		/// </summary>
		public static readonly DependencyProperty DeletedCommandProperty = DependencyProperty.Register("DeletedCommand", typeof(ICommand), typeof(CsrsXamDataGrid), new UIPropertyMetadata(null));
		#endregion

		#region PastingCommand
		/// <summary>
		/// Identifies the PastingCommand dependency property.
		/// </summary>
		public static readonly DependencyProperty PastingCommandProperty = DependencyProperty.Register("PastingCommand", typeof(ICommand), typeof(CsrsXamDataGrid), new UIPropertyMetadata(null));
		#endregion
		#region CellValuePastingCommand
		/// <summary>
		/// Identifies the CellValuePastingCommand dependency property.
		/// </summary>
		public static readonly DependencyProperty CellValuePastingCommandProperty = DependencyProperty.Register("CellValuePastingCommand", typeof(ICommand), typeof(CsrsXamDataGrid), new UIPropertyMetadata(null));
		#endregion
		#region OnEditEndingCommand
		/// <summary>Identifies the OnEditEndingCommand dependency property.</summary>
		public static readonly DependencyProperty OnEditEndingCommandProperty = DependencyProperty.Register("OnEditEndingCommand", typeof(ICommand), typeof(CsrsXamDataGrid), new UIPropertyMetadata(null));
		#endregion
		#region OnEditEndedCommand
		/// <summary>Identifies the OnEditEndedCommand dependency property.</summary>
		public static readonly DependencyProperty OnEditEndedCommandProperty = DependencyProperty.Register("OnEditEndedCommand", typeof(ICommand), typeof(CsrsXamDataGrid), new UIPropertyMetadata(null));
		#endregion

		#region IsUndoOverrideProperty
		/// <summary>
		/// Identifies the IsUndoOverride dependency property.
		/// </summary>
		public static DependencyProperty IsUndoOverrideProperty = DependencyProperty.Register("IsUndoOverride", typeof(bool), typeof(CsrsXamDataGrid), new UIPropertyMetadata(false));
		#endregion
		#region CanUndoProperty
		/// <summary>
		/// Identifies the CanUndo dependency property.
		/// </summary>
		public static DependencyProperty CanUndoProperty = DependencyProperty.Register("CanUndo", typeof(bool), typeof(CsrsXamDataGrid), new UIPropertyMetadata(true));
		#endregion
		#region IsNumericCellDefaultZero
		/// <summary>
		/// Identifies the <see cref="CsrsXamDataGrid.IsNumericCellDefaultZero"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsNumericCellDefaultZeroProperty = DependencyProperty.Register("IsNumericCellDefaultZero", typeof(bool), typeof(CsrsXamDataGrid), new UIPropertyMetadata(false));
		#endregion
		#region InSelectionProperty
		/// <summary>
		/// Identifies the <see cref="CsrsXamDataGrid.InSelection"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty InSelectionProperty = DependencyProperty.Register("InSelection", typeof(bool), typeof(CsrsXamDataGrid), new PropertyMetadata(false));
		#endregion
		public static DependencyProperty RowIndexProperty = DependencyProperty.Register("RowIndex", typeof(int), typeof(CsrsXamDataGrid), new UIPropertyMetadata(0));

		#region KeyDownValueProperty
		/// <summary>
		/// Identifies the KeyDownValue dependency property.
		/// </summary>
		public static readonly DependencyProperty KeyDownValueProperty = DependencyProperty.Register("KeyDownValue", typeof(Key), typeof(CsrsXamDataGrid), null, null);
		#endregion

		#region SelectedIndexValueProperty
		/// <summary>
		/// Identifies the SelectedIndex dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedIndexValueProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(CsrsXamDataGrid), new UIPropertyMetadata(0));
		#endregion
		#region SelectedDataItemsProperty
		/// <summary>
		/// Identifies the SelectedDataItems dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedDataItemsProperty = DependencyProperty.Register("SelectedDataItems", typeof(Object), typeof(CsrsXamDataGrid), new PropertyMetadata(SelectedItemProperty_Changed));
		#endregion
		#region SelectedItemsProperty
		/// <summary>
		/// Identifies the SelectedItemsList dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItemsList", typeof(ObservableCollection<Object>), typeof(CsrsXamDataGrid));

		/// <summary>
		/// Identifies the ToSelectedItems dependency property.
		/// </summary>
		public static readonly DependencyProperty ToSelectedItemsProperty = DependencyProperty.Register("ToSelectedItems", typeof(ObservableCollection<Object>), typeof(CsrsXamDataGrid));
		#endregion
		#region SelectedDataObjectsProperty
		/// <summary>
		/// Identifies the SelectedDataObjects dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedDataObjectsProperty = DependencyProperty.Register("SelectedDataObjects", typeof(object), typeof(CsrsXamDataGrid), new PropertyMetadata(OnSelectedObjectPropertyChanged));
		#endregion

		#region CellPrevValue
		/// <summary>
		/// Identifies the CurentCellPrevValue dependency property.
		/// </summary>
		public static readonly DependencyProperty CellPrevValue = DependencyProperty.Register("CurentCellPrevValue", typeof(object), typeof(CsrsXamDataGrid), new PropertyMetadata((object)(-1)));
		#endregion

		#region UndoSettingsProperty
		/// <summary>
		/// Identifies the UndoSettings dependency property.
		/// </summary>
		public static readonly DependencyProperty UndoSettingsProperty = DependencyProperty.Register("UndoSettings", typeof(XamDataGridUndoSettings), typeof(CsrsXamDataGrid), new UIPropertyMetadata((XamDataGridUndoSettings)15,(PropertyChangedCallback)SettingsChanged));
		#endregion

		#region CellEditModeProperty
		/// <summary>
		/// Identifies the <see cref="CsrsXamDataGrid.AlwaysCellInEditMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellEditModeProperty = DependencyProperty.Register("AlwaysCellInEditMode", typeof(bool), typeof(CsrsXamDataGrid), new PropertyMetadata((object)false));
		#endregion

		#region IsGridReadOnlyProperty
		/// <summary>
		/// Identifies the <see cref="CsrsXamDataGrid.IsGridReadOnly"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsGridReadOnlyProperty = DependencyProperty.Register("IsGridReadOnly", typeof(bool), typeof(CsrsXamDataGrid), new PropertyMetadata(OnGridReadOnlyValueChanges));
		#endregion
		#endregion

		#region Ctors
		/// <summary>
		/// Initializes a new instance of the <see cref="CsrsXamDataGrid"/> class.
		/// </summary>
		public CsrsXamDataGrid()
			: base()
		{
			KeyDown += new KeyEventHandler(CsrsXamDataGrid_KeyDown);
			CellUpdated += new EventHandler<Infragistics.Windows.DataPresenter.Events.CellUpdatedEventArgs>(CsrsXamDataGrid_CellUpdated);
			LostFocus += new RoutedEventHandler(CsrsXamDataGrid_LostFocus);
			SelectedItemsChanged += new EventHandler<SelectedItemsChangedEventArgs>(CsrsXamDataGrid_SelectedItemsChanged);
			this.Loaded += new RoutedEventHandler(CsrsXamDataGrid_Loaded);
			this.Unloaded += new RoutedEventHandler(CsrsXamDataGrid_Unloaded);
			// Resolved with a null argument at construction, so paste messages depend on the
			// container already being able to supply an IDialogService.
			m_dialogService = CsrsFrameworkHelper.ResolveContainerObject<IDialogService>(null);

			// A class handler applies to every ValueEditor in the application, not only editors
			// inside this grid, and this line runs once per constructed grid, so OnValueChanged
			// receives value changes from all editors.
			EventManager.RegisterClassHandler(typeof(ValueEditor), ValueEditor.ValueChangedEvent, new RoutedPropertyChangedEventHandler<object>(OnValueChanged));

			// Both command types receive this grid; which one is used depends on
			// IsTornenoXamDataCommand at construction and does not change afterwards.
			if (IsTornenoXamDataCommand())
			{
				m_baseCmd = new CsrsXamDataGridBaseCommand(this);
			}
			else
			{
				m_baseCmd = new CsrsXamDataGridDefaultCommand(this);
			}
			// Immediate mode updates the visible rows while the scroll thumb is dragged instead of
			// waiting for it to be released.
			ScrollingMode = ScrollingMode.Immediate;
		}
		#endregion

		#region Static Ctors
		/// <summary>
		/// Runs once per type, so the context-menu handlers below are registered a single time
		/// however many grids exist.
		/// </summary>
		static CsrsXamDataGrid()
		{
			EventManager.RegisterClassHandler(typeof(ValueEditor), ValueEditor.ContextMenuOpeningEvent, new ContextMenuEventHandler(ValueEditor_ContextMenuOpening));
			// ValueEditor.ContextMenuOpeningEvent is the event inherited from FrameworkElement, so
			// this also catches context menus opening on any TextBox, including text boxes inside
			// editors.
			EventManager.RegisterClassHandler(typeof(TextBox), ValueEditor.ContextMenuOpeningEvent, new ContextMenuEventHandler(XamTextEditor_ContextMenuOpening));
		}
		#endregion

		#region Overriden Methods
		/// <summary>
		/// Pasting validation must run before the base call so that a Cancel set from
		/// CellValuePastingCommand stops the update before it is applied.
		/// </summary>
		protected override void OnCellUpdating(CellUpdatingEventArgs args)
		{
			ValidatePasting(args);
			base.OnCellUpdating(args);
			SetIndexToProperty(args.Cell.Value);
		}

		/// <summary>
		/// Runs after a cell value has been written; in paste mode it may throw, which stops the
		/// paste before the base handler raises the updated notification.
		/// </summary>
		protected override void OnCellUpdated(CellUpdatedEventArgs args)
		{
			var updatedargs = args;
			if (string.CompareOrdinal(ExecutingCommandName, "Paste") == 0)
			{
				//pastingCondition-start
				PasteErrorAction(m_cellPastingArgs);
				//pastingCondition-End

				//comboeditor cell validation
				var cellPresenter = CellValuePresenter.FromCell(updatedargs.Cell);
				XamComboEditor _editor = null;
				if (cellPresenter != null && cellPresenter.Editor is XamComboEditor)
				{
					_editor = cellPresenter.Editor as XamComboEditor;
					// Checked only when the grid reports a data error for the cell and the combo
					// can be edited, so valid or read-only cells pass without inspecting the item
					// list.
					if (updatedargs.Cell.HasDataError && !_editor.IsReadOnly && _editor.IsEnabled)
					{
						//if paste value is not match with Comboeditor item then show error message
						List<ComboValues> comboValues = GetComboSource(_editor);
						//Find matches one 
						if (!comboValues.Any(fr => fr.Value.Trim() == Convert.ToString(updatedargs.Cell.Value).Trim()))
						{
							// Trailing periods are trimmed from the error and anything in angle
							// brackets is stripped from the label, e.g. error "Invalid value." and
							// label "<b>Status</b>" give "Invalid value for the field 'Status'".
							string _errorMsg = string.Format("{0} for the field '{1}'", updatedargs.Cell.DataError.ToString().Trim('.'), Regex.Replace(updatedargs.Field.Label.ToString(), @"<.*?>", string.Empty));
							m_dialogService.ShowMessage(null, _errorMsg, MessageBoxButton.OK, MessageBoxImage.Hand);
							// The message is shown first and the exception then unwinds the paste,
							// so the base OnCellUpdated below is not reached for this cell.
							throw new Exception(_errorMsg);
						}
					}
				}
			}
			base.OnCellUpdated(updatedargs);
		}

		private void ValidatePasting(CellUpdatingEventArgs args)
		{
			if (string.CompareOrdinal(ExecutingCommandName, "Paste") == 0)
			{
				UnboundField unboundField = args.Field as UnboundField;
				string fieldName = null;
				string tempfield = null;
				// The field is treated as an UnboundField whose Binding is a Binding; tempfield
				// keeps the full path for the args.
				if (unboundField.Binding != null)
				{
					tempfield = (unboundField.Binding as System.Windows.Data.Binding).Path.Path;
					if (!string.IsNullOrEmpty(tempfield))
					{
						// Replace with null deletes every occurrence, so "Amount.Value" and
						// "Amount.Nvalue" both become "Amount" as the plain field name.
						fieldName = tempfield.Replace(".Value", null).Replace(".Nvalue", null);
					}
				}
				// Carries the row's data item, field and record indexes, both names, the cell's
				// current value and the pasted value, starting with the Continue action.
				CsrsCellValuePastingArgs pasteArgs = new CsrsCellValuePastingArgs(args.Record.DataItem, args.Field.Index, args.Record.DataItemIndex, fieldName, tempfield,
															args.Cell.Value, m_PastingValue[args.Cell].Value, CellValuePastingEnum.Continue);
				m_cellPastingArgs = pasteArgs;
				if (CellValuePastingCommand != null)
				{
					// The command may change PastingAction and PasteError on the args; any action
					// other than Continue cancels this cell's update.
					CellValuePastingCommand.Execute(pasteArgs);
					(args).Cancel = pasteArgs.PastingAction != CellValuePastingEnum.Continue;
					// Abort or Stop throws from here, ending the paste; CancelAndContinue only
					// shows its message, so the remaining cells are still pasted.
					PasteErrorAction(pasteArgs);
				}
				// A pasted value joins the paste's undo entry, so undo puts the old value back.
				if (!args.Cancel && this.ContainsUndoFlag(XamDataGridUndoSettings.Paste) && !(UndoManager.InUndo || UndoManager.InRedo))
				{
					// Skipped for cancelled cells, when paste undo is not enabled, and while
					// UndoManager is replaying, so replaying an entry never registers a new one;
					// the cell is captured so both lambdas target this cell.
					Cell pastedCell = args.Cell;
					object oldValue = pastedCell.Value, newValue = m_PastingValue[pastedCell].Value;
					// The first lambda restores the value the cell held before the paste, the
					// second writes the pasted value again.
					UndoManager.Register(new Change("Paste", args.Field.Name, oldValue, () => pastedCell.Value = oldValue, () => pastedCell.Value = newValue, newValue));
				}
			}
		}

		/// <summary>
		/// Turns the action chosen by CellValuePastingCommand into user feedback; null args are
		/// ignored apart from clearing m_cellPastingArgs.
		/// </summary>
		private void PasteErrorAction(CsrsCellValuePastingArgs _pasteEventArgs)
		{
			if (_pasteEventArgs != null)
			{
				// Without its own text an aborting paste throws with "Paste error" and shows no
				// dialog; with text the dialog is shown and that text becomes the exception
				// message.
				if (_pasteEventArgs.PastingAction == CellValuePastingEnum.Abort || _pasteEventArgs.PastingAction == CellValuePastingEnum.Stop)
				{
					if (!string.IsNullOrEmpty(_pasteEventArgs.PasteError))
					{
						m_dialogService.ShowMessage(null, _pasteEventArgs.PasteError, MessageBoxButton.OK, MessageBoxImage.Hand);
					}
					else
						_pasteEventArgs.PasteError = "Paste error";

					// The exception propagates out of OnCellUpdating or OnCellUpdated to whatever
					// is running the paste.
					throw new Exception(_pasteEventArgs.PasteError);
				}
				else if (_pasteEventArgs.PastingAction == CellValuePastingEnum.CancelAndContinue)
				{
					if (!string.IsNullOrEmpty(_pasteEventArgs.PasteError))
						m_dialogService.ShowMessage(null, _pasteEventArgs.PasteError, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
			}
			// Reached only when nothing was thrown, so after an Abort or Stop the args stay in
			// m_cellPastingArgs.
			m_cellPastingArgs = null;
		}
		#endregion

		#region Helper Methods

		/// <summary>
		/// Records editor details for a key at most once; an empty or null combo list is not
		/// stored, so a later call retries, and _resetSource refreshes a combo list even when the
		/// key already exists.
		/// </summary>
		private void SetFieldInformation(Cell cell, string _key, bool _resetSource = false)
		{
			if (!m_fieldInfo.ContainsKey(_key))
			{
				List<ComboValues> cmblist = null;
				// FromCell gives null when no presenter exists for the cell, and then nothing is
				// recorded for the key.
				var cellPresenter = CellValuePresenter.FromCell(cell);
				if (cellPresenter != null)
				{
					ValueEditor Editor = cellPresenter.Editor;
					if (Editor != null)
					{
						if (Editor is XamComboEditor)
						{
							cmblist = GetComboSource(Editor as XamComboEditor);
							if (cmblist != null && cmblist.Count > 0)
								m_fieldInfo.Add(_key, new Tuple<string, object>(typeof(XamComboEditor).Name, cmblist));
						}
						else
						{
							// For non-combo editors the cached value is the cell value at the
							// first call for this key and is not refreshed later, even with
							// _resetSource.
							m_fieldInfo.Add(_key, new Tuple<string, object>(Editor.GetType().Name, cell.Value));
						}
					}
				}
			}
			if (_resetSource)
			{
				var cellPresenter = CellValuePresenter.FromCell(cell);
				if (cellPresenter != null)
				{
					ValueEditor Editor = cellPresenter.Editor;
					if (Editor != null && Editor is XamComboEditor)
					{
						List<ComboValues> cmblist = GetComboSource(Editor as XamComboEditor);
						// Overwrites the entry unconditionally, so a refresh can store null when
						// the editor's ItemsSource is null.
						m_fieldInfo[_key] = new Tuple<string, object>(typeof(XamComboEditor).Name, cmblist);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the editor has no ItemsSource; otherwise one ComboValues per item,
		/// built as (value, display), with a null entry where a BaseItem lacks the display
		/// attribute.
		/// </summary>
		private List<ComboValues> GetComboSource(XamComboEditor _editor)
		{
			XamComboEditor _cboEditor = _editor;
			if (_cboEditor.ItemsSource == null)
				return null;

			IEnumerator ie = _cboEditor.ItemsSource.GetEnumerator();
			Type obj = null;
			ComboValues cmbValues = null;
			List<ComboValues> cmblist = new List<ComboValues>();
			while (ie.MoveNext())
			{
				if (obj == null)
					obj = ie.Current.GetType();
				if (ie.Current is ComboValues) { cmbValues = ie.Current as ComboValues; }
				if (ie.Current is BaseItem)
				{
					// For a BaseItem the path takes the form "Property.Value": the first part
					// names the data attribute, whose value is used. For example, "Name.Value"
					// reads the value of the item's Name attribute.
					var dataattr = _cboEditor.DisplayMemberPath == null ? null : (ie.Current as BaseItem).GetProperty(_cboEditor.DisplayMemberPath.Split('.')[0]);
					if (dataattr != null)
					{
						string dVal = Convert.ToString(dataattr.GetValue);
						// The value path is split the same way, e.g. "Code.Value" reads the item's
						// Code attribute.
						dataattr = (ie.Current as BaseItem).GetProperty(_cboEditor.ValuePath.Split('.')[0]);
						string vVal = Convert.ToString(dataattr.GetValue);
						cmbValues = new ComboValues(vVal, dVal);
					}
					else { cmbValues = null; }
				}
				else
				{
					// For non-BaseItem items each path is used whole as one property name, and a
					// null path yields a null string for that half of the pair.
					string dVal = (_cboEditor.DisplayMemberPath == null) ? null : (obj.GetProperty(_cboEditor.DisplayMemberPath).GetValue(ie.Current, null).ToString());
					string vVal = (_cboEditor.ValuePath == null) ? null : (obj.GetProperty(_cboEditor.ValuePath).GetValue(ie.Current, null).ToString());
					cmbValues = new ComboValues(vVal, dVal);
				}
				cmblist.Add(cmbValues);
			}
			return cmblist;
		}
		/// <summary>
		/// Returns the display text of the selected item, or null when nothing is selected or the
		/// text cannot be found by the rules below.
		/// </summary>
		private string GetComboSelectedValue(XamComboEditor _editor)
		{
			XamComboEditor _cboEditor = _editor;
			string _seldisplayVal = null;
			if (_cboEditor.SelectedItem != null)
			{
				Object obj = _cboEditor.SelectedItem;
				Type type = obj.GetType();
				if (_cboEditor.SelectedItem is BaseItem)
				{
					// The first segment of DisplayMemberPath names a property holding an
					// IDataAttribute whose GetValue is used, as in GetComboSource.
					_seldisplayVal = (type.GetProperty(_cboEditor.DisplayMemberPath.Split('.')[0]).GetValue(_cboEditor.SelectedItem, null) as IDataAttribute).GetValue.ToString();
				}
				else if (_cboEditor.SelectedItem is XmlElement)
				{
					// An XmlElement item yields its first attribute's value; an element without
					// attributes gives null.
					if ((_cboEditor.SelectedItem as XmlElement).Attributes.Count > 0)
						_seldisplayVal = (_cboEditor.SelectedItem as XmlElement).Attributes.Item(0).Value;
					else
						return _seldisplayVal;
				}
				else if (_cboEditor.DisplayMemberPath != null)
				{
					// Items of other types need a DisplayMemberPath naming a property directly;
					// without one the result stays null.
					_seldisplayVal = type.GetProperty(_cboEditor.DisplayMemberPath).GetValue(_cboEditor.SelectedItem, null).ToString();
				}
			}
			return _seldisplayVal;
		}
		#endregion
	}
}
