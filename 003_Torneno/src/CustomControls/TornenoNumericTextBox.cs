namespace Csrs.CustomControls
{
    #region Using Directives

    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.Interfaces;
    using Csrs.Common.Undo;
    using Csrs.Interfaces;
    using Infragistics.Windows.Controls.Events;
    using Infragistics.Windows.DataPresenter;
    using Infragistics.Windows.Editors;
    using Infragistics.Windows.Editors.Events;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    #endregion

    /// <summary>
    /// Class representing CsrsNumericTextBox.
    /// </summary>
    public partial class CsrsNumericTextBox : XamNumericEditor
    {
        #region Variables

        /// <summary>
        /// ValueBeforeEdit
        /// </summary>
        private object m_valueBeforeEdit;

        /// <summary>
        /// Text box previous value
        /// </summary>
        private Object m_txtBoxPrevValue;

        /// <summary>
        /// ValueAfterEdit
        /// </summary>
        private object m_valueAfterEdit;

        /// <summary>
        /// Parents
        /// </summary>
        private List<FrameworkElement> _parents = null;

        /// <summary>
        /// m_PropertyInfo
        /// </summary>
        private IDataAttribute m_bindingAttribute;
        #endregion Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the CsrsNumericTextBox class.
        /// </summary>
        public CsrsNumericTextBox()
        {
            this.GotFocus += this.CsrsNumericTextBox_GotFocus;
            this.LostFocus += this.CsrsNumericTextBox_LostFocus;
            this.ValueChanged += this.CsrsNumericTextBox_ValueChanged;
            TargetUpdated += CsrsNumericTextBox_TargetUpdated;
            this.SelectAllBehavior = MaskSelectAllBehavior.SelectAllCharacters;
            ExecutedCommand += CsrsNumericTextBox_ExecutedCommand;
            Loaded += CsrsNumericTextBox_Loaded;
        }

        #endregion

        #region DependencyProperties

        /// <summary>
        /// Identified the DependencyProperty DisplayName.
        /// </summary>
        public static  DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(CsrsNumericTextBox), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Identified the DependencyProperty IsUndoOverride.
        /// </summary>
        public static DependencyProperty IsUndoOverrideProperty = DependencyProperty.Register("IsUndoOverride", typeof(bool), typeof(CsrsNumericTextBox), new UIPropertyMetadata(false));

        /// <summary>
        /// CanUndo DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty CanUndoProperty =
            DependencyProperty.RegisterAttached("CanUndo", typeof(bool), typeof(CsrsNumericTextBox), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifies the IsGotFocused dependency property.
        /// </summary>
        public static readonly DependencyProperty IsGotFocusedProperty =
            DependencyProperty.Register("IsGotFocused", typeof(bool), typeof(CsrsNumericTextBox), new PropertyMetadata(false));

        /// <summary>
        /// Identifies HasError DependencyProperty.
        /// </summary>
        public static DependencyProperty HasErrorProperty = DependencyProperty.Register("HasError", typeof(bool), typeof(CsrsNumericTextBox), new UIPropertyMetadata(false), PropertyChangeCallback());

        /// <summary>
        /// Identifies IsDefaultZero DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsDefaultZeroProperty = DependencyProperty.Register("IsDefaultZero", typeof(bool), typeof(CsrsNumericTextBox), new UIPropertyMetadata(false));

        /// <summary>
        /// OnEditEndingCommand DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty OnEditEndingCommandProperty =
            DependencyProperty.Register("OnEditEndingCommand", typeof(ICommand), typeof(CsrsNumericTextBox), new UIPropertyMetadata(null));

        /// <summary>
        /// OnEditEndedCommand DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty OnEditEndedCommandProperty =
            DependencyProperty.Register("OnEditEndedCommand", typeof(ICommand), typeof(CsrsNumericTextBox), new UIPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the DisplayName.
        /// </summary>
        public string DisplayName
        {
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }

        /// <summary>
        /// Gets or Sets IsUndoOverride.
        /// </summary>
        public bool IsUndoOverride
        {
            get { return (bool)GetValue(IsUndoOverrideProperty); }
            set { SetValue(IsUndoOverrideProperty, value); }
        }

        /// <summary>
        /// GetCanUndo.
        /// </summary>
        /// <param name="Item">Item to check</param>
        /// <returns>true, if undo action, false otherwise</returns>
        public static bool GetCanUndo(CsrsNumericTextBox Item)
        {
            return (bool)Item.GetValue(CanUndoProperty);
        }

        /// <summary>
        /// SetCanUndo.
        /// </summary>
        /// <param name="Item">item to be handled</param>
        /// <param name="value">value to be check</param>
        public static void SetCanUndo(CsrsNumericTextBox Item, bool value)
        {
            Item.SetValue(CanUndoProperty, value);
        }

        /// <summary>
        /// Gets a value indicating whether value has got focus.
        /// </summary>
        public bool IsGotFocused
        {
            get { return (bool)GetValue(IsGotFocusedProperty); }
            set { SetValue(IsGotFocusedProperty, value); }
        }
        private void CsrsNumericTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            this.SetTemplateProperty(false);
        }      

        private void CsrsNumericTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            // This sets the Escape baseline for the first edit, before OnEditModeEnding has stored
            // one.
            m_txtBoxPrevValue = this.Text;
        }

        private void CsrsNumericTextBox_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            // After a grid Paste command the whole content is selected. Other commands leave the
            // selection alone.
            if(e.Command == DataPresenterCommands.Paste)
            {
                this.SelectAll();
            }
        }

        /// <summary>
        /// Event handler method invoked when TargetUpdated is thrown.
        /// </summary>
        /// <param name="sender">Sender for the event handler method.</param>
        /// <param name="e">Arguments for the event.</param>
        private void CsrsNumericTextBox_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            this.CsrsTextBox_TargetUpdated();
        }

        /// <summary>
        /// Override OnPreviewKeyDown
        /// </summary>
        /// <param name="e">Key event.</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Escape restores the text saved at load or at the last edit end. If nothing was
            // saved, the text stays as it is. Handled is never set, so the base editor still
            // processes Escape after the restore.
            if (e.Key == Key.Escape)
            {
                this.Text = m_txtBoxPrevValue != null ? m_txtBoxPrevValue.ToString() : this.Text;
                this.SelectAll();
            }

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Override OnExecutingCommand
        /// </summary>
        /// <param name="args">Command event.</param>
        protected override void OnExecutingCommand(ExecutingCommandEventArgs args)
        {
            // Cancelling SpinUp and SpinDown stops the Up and Down arrow keys from stepping the
            // value. The base still runs with Cancel already set.
            if (args.Command == MaskedEditorCommands.SpinDown || args.Command == MaskedEditorCommands.SpinUp)
            {
                // to handle up/down arrow key for spinwhile no mask in textbox
                args.Cancel = true;
            }

            base.OnExecutingCommand(args);
        }

        /// <summary>
        /// Set the binding attribute.
        /// </summary>
        private void SetBindingAttribute()
        {
            // The attribute is looked up once and cached. A null result is looked up again on the
            // next call.
            if (m_bindingAttribute == null)
            {
                // Lookup is keyed on the Value binding.
                m_bindingAttribute = this.GetAttribute(XamNumericEditor.ValueProperty);
            }

            if (m_bindingAttribute!= null)
            { 
                this.IsMaxLengthEnabled(m_bindingAttribute.InputType == EnumInputType.CalculatedNonOverridable);
            }
        }

        /// <summary>
        /// Sets the value to zero when it is cleared and IsDefaultZero is set.
        /// </summary>
        /// <param name="sender">Event Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void CsrsNumericTextBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A cleared value arrives as DBNull and becomes 0 here. Setting Value raises
            // ValueChanged again, but 0 is not DBNull, so this does not repeat.
            if (this.IsDefaultZero && e.NewValue is DBNull)
            {
                this.Value = 0;
            }
        }

        /// <summary>
        /// Gets focus for the control.
        /// </summary>
        /// <param name="sender">Sender for the event handler method.</param>
        /// <param name="e">Arguments for the event.</param>
        private void CsrsNumericTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // On Expandeder at the time of Got_focus for display control , select all is not working we have to explicitly check for Value for this , so added null check for value.
            if (this.Value != null && this.IsInEditMode)
            {
                this.SelectAll();
            }
             
            // Only focus that lands on this editor itself switches the template on. Focus from an
            // inner element does not.
            if (e.OriginalSource.GetType() == this.GetType())
            {
                this.SetTemplateProperty(true);
            }
        }

        /// <summary>
        /// Callback invoked when PropertyChanged.
        /// </summary>
        /// <returns>Validate value callback delegate.</returns>
        private static ValidateValueCallback PropertyChangeCallback()
        {
            // Null means HasError accepts any bool with no validation.
            return null;
        }

        /// <summary>
        /// Gets a value indicating whether status has error.
        /// </summary>
        public bool HasError
        {
            get { return (bool)GetValue(HasErrorProperty); }
            set { SetValue(HasErrorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether value is default zero.
        /// </summary>
        public bool IsDefaultZero
        {
            get { return (bool)GetValue(IsDefaultZeroProperty); }
            set { SetValue(IsDefaultZeroProperty, value); }
        }

        /// <summary>
        /// Override OnEditModeEnding for Value Change
        /// </summary>
        /// <param name="args">Edit mode ending event.</param>
        protected override void OnEditModeEnding(EditModeEndingEventArgs args)
        {
            string fieldName = string.Empty;
            // The base runs first, then the original and new values are captured as strings.
            base.OnEditModeEnding(args);

            // Null becomes an empty string. DBNull.ToString() is also empty, so null and DBNull
            // count as the same value.
            if (args.Editor.OriginalValue != null)
            {
                m_valueBeforeEdit = args.Editor.OriginalValue.ToString();
            }
            else
            {
                m_valueBeforeEdit = string.Empty;
            }

            if (args.Editor.Value != null)
            {
                m_valueAfterEdit = args.Editor.Value.ToString();
            }
            else
            {
                m_valueAfterEdit = string.Empty;
            }

            // The comparison is on text, not number. For example, decimal 5 and 5.0 give "5" and
            // "5.0", which counts as a change.
            if (string.CompareOrdinal(m_valueAfterEdit.ToString(), m_valueBeforeEdit.ToString()) != 0)
            {
                if (!string.IsNullOrEmpty(this.GetFieldName()))
                {
                    fieldName = this.GetFieldName();
                }
                else
                {
                    BindingExpression expr = this.GetBindingExpression(XamNumericEditor.ValueProperty);
                    if (expr != null)
                    {
                        fieldName = GetBoundedFieldName(expr, expr.DataItem);
                    }
                }

                // With CanUndo false, the log entry and the Escape baseline below
                // are all skipped. Escape then keeps reverting to the earlier value.
                if (!this.CanUndo)
                {
                    return;
                }

                // The log entry carries the new value; OnEditModeEnded records the change.
                CsrsFrameworkHelper.Log("Value Change '" + m_valueAfterEdit?.ToString() + "' in " + fieldName, EnumCategory.Info, EnumPriority.Low);
                if (this.IsReportTextBox() && this.OnEditEndingCommand != null)
                {
                    this.OnEditEndingCommand.Execute(this);
                }
            }

            // The committed value becomes the Escape baseline, even when it did not change. Both
            // fields are non-null here, since the branches above always assign them.
            m_txtBoxPrevValue = m_valueAfterEdit != null ? m_valueAfterEdit.ToString() : this.Text;
        }

        /// <summary>
        /// Handling add and removing undo commands along with value change.
        /// </summary>
        /// <param name="args">Edit mode ended event.</param>
        protected override void OnEditModeEnded(EditModeEndedEventArgs args)
        {

            base.OnEditModeEnded(args);
            m_txtBoxPrevValue = m_valueAfterEdit != null ? m_valueAfterEdit.ToString() : this.Text;
            // This needs m_valueBeforeEdit and m_valueAfterEdit to be non-null, as set by
            // OnEditModeEnding before this runs.
            if (string.CompareOrdinal(m_valueAfterEdit.ToString(), m_valueBeforeEdit.ToString()) != 0)
            {
                // The base has already run above for every edit end, changed or not.
                if (!this.CanUndo)
                {
                    return;
                }

                // No undo entry is recorded for filter input, a multi-clear, or while an undo or
                // redo is replayed.
                if (!IsFilter() && !IsMultiClear() && !UndoManager.InUndo && !UndoManager.InRedo)
                {
                    if (!this.IsReportTextBox())
                    {
                        this.RegisterNumericTextBoxUndo(m_valueBeforeEdit, m_valueAfterEdit);
                        RecordFieldDataChange();
                    }
                    else if (this.IsReportTextBox() && this.OnEditEndedCommand != null)
                    {
                        this.OnEditEndedCommand.Execute(this);
                        RecordFieldDataChange();
                    }
                }
            }
        }

        /// <summary>
        /// Resets the state of the editor's value on cancel of value changed or so on.
        /// </summary>
        private void ResetEditorValueInfo()
        {
            m_valueBeforeEdit = null;
            m_valueAfterEdit = null;
        }

        /// <summary>
        /// Register's undo.
        /// </summary>
        /// <param name="operation">Operation from resource Strings file.</param>
        /// <param name="value">Value to display with operation.</param>
        /// <param name="undoAction">Undo Action.</param>
        /// <param name="redoAction">Redo Action.</param>
        /// <param name="parent">parentObject(Sid)</param>
        private void RegisterUndo(string operation, string value, Action undoAction, Action redoAction, object parent = null)
        {
            // Every entry is tagged as a Data change on a Section screen.
            UndoManager.Register(new Change(operation, this.DisplayName, value, undoAction, redoAction, null, ChangeType.Data, ScreenType.Section));
        }

        /// <summary>
        /// Identify the parents of text box.
        /// </summary>
        /// <returns>List of parents.</returns>
        public List<FrameworkElement> GetParents()
        {
            // The logical parent chain is walked once and cached. It runs nearest first and stops
            // at the first parent that is not a FrameworkElement. If called before the control is
            // in a tree, the cached list is empty. A later reparent is not reflected.
            if (_parents == null)
            {
                _parents = _parents ?? new List<FrameworkElement>();

                FrameworkElement parent = this.Parent as FrameworkElement;
                while (parent != null)
                {
                    _parents.Add(parent);
                    parent = parent.Parent as FrameworkElement;
                }

                return _parents;
            }

            return _parents;
        }

        /// <summary>
        /// Select proper records in Nacro data tree.
        /// </summary>
        private void SelectParentItem()
        {
            INavigationMediator navigationMediator = CsrsFrameworkHelper.ResolveContainerObject<INavigationMediator>();
            string entityName = string.Empty;
            string parentName = string.Empty;

            // BaseView ancestors come nearest first, so the closest view whose entity resolves
            // wins.
            List<FrameworkElement> currentParents = this.GetParents().FindAll(E => E is BaseView);

            if (currentParents != null)
            {
                for (int parentCounter = 0; parentCounter < currentParents.Count; parentCounter++)
                {
                    parentName = currentParents[parentCounter].GetType().Name;
                    BaseItem entity = CsrsManageDependency.GetModelByView(parentName);
                    if (entity != null)
                    {
                        entityName = CsrsManageDependency.GetModelNameByView(parentName);
                        string currentViewName = GlobalParameters.Instance.CurrentView;
                        // The loop stops at the first resolved view whether it navigates or not.
                        // Outer views are never tried.
                        if (currentViewName == parentName)
                        {
                            // already on the View.
                            break;
                        }

                        navigationMediator.SelectTask(CsrsManageDependency.GetModuleKey(entityName), CsrsManageDependency.GetTaskNameKey(entityName));

                        // Once the navigation is done, break out of the loop.
                        break;
                    }
                }
            }

            // Every enclosing tab is selected after navigation, so the field ends up visible.
            currentParents = this.GetParents().FindAll(E => E is CsrsTabItem);

            if (currentParents != null && currentParents.Count > 0)
            {
                currentParents.ForEach(I => (I as CsrsTabItem).IsSelected = true);
            }
        }

        /// <summary>
        /// Register for numeric TextBox Undo.
        /// </summary>
        /// <param name="undovalue">Undo Value.</param>
        /// <param name="redovalue">Redo Value.</param>
        private void RegisterNumericTextBoxUndo(object undovalue, object redovalue)
        {
            // Both values are already strings from OnEditModeEnding. The list shows the before
            // value.
            this.RegisterUndo("ValueChange", undovalue.ToString(), () =>
            {
                // Navigation comes first so the owning view is shown before the value is written
                // back.
                this.SelectParentItem();
                this.Value = undovalue.ToString();
                BindingExpression be = this.GetBindingExpression(XamNumericEditor.ValueProperty);
                // When Value is bound, UpdateSource pushes the restored value to the
                // source right away.
                be?.UpdateSource();
            },
            () =>
            {
                this.SelectParentItem();
                // Redo mirrors undo with the after value.
                this.Value = redovalue.ToString();
                BindingExpression be = this.GetBindingExpression(XamNumericEditor.ValueProperty);
                be?.UpdateSource();
            });
        }

        /// <summary>
        /// Gets or sets OnEditEndingCommand.
        /// </summary>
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
        /// Gets or sets OnEditEndedCommand.
        /// </summary>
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
    }
}
