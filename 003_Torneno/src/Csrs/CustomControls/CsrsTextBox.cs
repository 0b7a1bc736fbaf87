/*
 * Extends the WPF text box with input filtering, edit tracking and undo registration. Typed and
 * pasted text is checked against the RegularExpression pattern, and text that fails is rejected or
 * the paste cancelled. Gaining focus stores the text and foreground in snapshot fields, and losing
 * focus compares them with the current values. When the text changed and no undo or redo is
 * replaying, a description goes to ApplyEditorValueChangeToWindow, and then either an undo entry
 * is registered here or OnEditEndedCommand runs, with UndoManager.CanRegister set around it. Enter
 * moves focus on, which ends the edit, and Escape puts the snapshot text back.
 */
using Csrs.Common;
using Csrs.Common.Interfaces;
using Csrs.Common.Undo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using Csrs.Common.Base;

namespace Csrs.CustomControls
{
    public partial class CsrsTextBox : TextBox
    {
        /// <summary>
        /// Cached result of GetBindingAttribute for the Text binding; once it is non-null it is not
        /// looked up again.
        /// </summary>
        Csrs.Interfaces.IDataAttribute m_bindingAttribute = null;

        /// <summary>
        /// Backs the bindable HasError flag, which defaults to false.
        /// </summary>
        public static DependencyProperty HasErrorProperty =
                              DependencyProperty.Register("HasError", typeof(bool),
                              typeof(TextBox), new UIPropertyMetadata(false));

        /// <summary>
        /// Wires per-instance handlers for Enter navigation, typed-input filtering, the error check
        /// after binding updates, the focus-time snapshot, the focus-loss commit and paste
        /// filtering.
        /// </summary>
        public CsrsTextBox()
        {
            KeyDown += new KeyEventHandler(CsrsTextBox_KeyDown);
            this.PreviewTextInput += new TextCompositionEventHandler(CsrsTextBox_PreviewTextInput);
            this.TargetUpdated += new EventHandler<DataTransferEventArgs>(CsrsTextBox_TargetUpdated);
            this.GotFocus += new RoutedEventHandler(CsrsTextBox_OnEditModeStarting);
            this.LostFocus += new RoutedEventHandler(CsrsTextBox_OnEditModeEnded);
            DataObject.AddPastingHandler(this, new DataObjectPastingEventHandler(TextBox_Pasting));
        }

        /// <summary>
        /// Snapshot taken on GotFocus and compared on LostFocus; null means no edit is pending,
        /// which is the state ResetEditorValueInfo returns to.
        /// </summary>
        object m_valueBeforeEdit = null;
        object m_valueAfterEdit = null;
        object m_foregroundBeforeEdit = null;
        object m_foregroundAfterEdit = null;

        #region DisplayName
        /// <summary>
        /// Used as the change name in every registered undo Change and in the window message; when
        /// it is empty, the message uses the Text binding path instead.
        /// </summary>
        public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.RegisterAttached("DisplayName", typeof(string), typeof(CsrsTextBox), new UIPropertyMetadata(string.Empty));

        public static string GetDisplayName(CsrsTextBox Item)
        {
            return (string)Item.GetValue(CsrsTextBox.DisplayNameProperty);
        }

        public static void SetDisplayName(CsrsTextBox Item, string value)
        {
            Item.SetValue(CsrsTextBox.DisplayNameProperty, value);
        }
        #endregion

        #region IsUndoOverride
        /// <summary>
        /// When false (the default), losing focus only clears the snapshot, so no message, command
        /// or undo entry follows; when true, changed text goes through the full commit path.
        /// </summary>
        public static readonly DependencyProperty IsUndoOverrideProperty = DependencyProperty.RegisterAttached("IsUndoOverride", typeof(bool), typeof(CsrsTextBox), new UIPropertyMetadata(false));

        public static bool GetIsUndoOverride(CsrsTextBox Item)
        {
            return (bool)Item.GetValue(CsrsTextBox.IsUndoOverrideProperty);
        }

        public static void SetIsUndoOverride(CsrsTextBox Item, bool value)
        {
            Item.SetValue(CsrsTextBox.IsUndoOverrideProperty, value);
        }
        #endregion

        #region CanUndo
        /// <summary>
        /// Defaults to true. When false, the text box registers its own undo entry on commit; when
        /// true, that step is left to OnEditEndedCommand if one is set.
        /// </summary>
        public static readonly DependencyProperty CanUndoProperty = DependencyProperty.RegisterAttached("CanUndo", typeof(bool), typeof(CsrsTextBox), new UIPropertyMetadata(true));

        public static bool GetCanUndo(CsrsTextBox Item)
        {
            return (bool)Item.GetValue(CsrsTextBox.CanUndoProperty);
        }

        public static void SetCanUndo(CsrsTextBox Item, bool value)
        {
            Item.SetValue(CsrsTextBox.CanUndoProperty, value);
        }
        #endregion




        /// <summary>
        /// TargetUpdated fires only for bindings with NotifyOnTargetUpdated set, so the error state
        /// is re-evaluated each time such a binding pushes a new source value in.
        /// </summary>
        private void CsrsTextBox_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            CheckForAndSetIsError(this);
        }

        /// <summary>
        /// Resolves the attribute only on the first call and applies behaviour from the cached
        /// attribute on every call; nothing is applied if no attribute is found.
        /// </summary>
        private void SetBindingAttribute()
        {
            if (m_bindingAttribute == null)
            {
                m_bindingAttribute = GetBindingAttribute(this, TextBox.TextProperty);
            }

            if (m_bindingAttribute != null)
            {
                SetBehaviourBasedOnRequirements(m_bindingAttribute, this);
            }
        }


        private void CsrsTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter becomes navigation to the next focusable element; the resulting focus loss
            // runs the edit-ended handler and so commits the edit.
            if (e.Key == Key.Return)
            {
                TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);

                UIElement element = Keyboard.FocusedElement as UIElement;

                if (element != null)
                {
                    element.MoveFocus(request);
                }

                // Marking the key handled stops it from bubbling on to parent handlers.
                e.Handled = true;
                
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Escape reverts to the text captured on focus; with no snapshot the text is left as
            // is. The key still reaches the base handler.
            if (e.Key == Key.Escape)
            {
                this.Text = m_valueBeforeEdit != null ? m_valueBeforeEdit.ToString() : this.Text;
            }
            base.OnPreviewKeyDown(e);
        }

        #region HasError
        [Bindable(true)]
        public bool HasError
        {
            get
            {
                return (bool)GetValue(HasErrorProperty);
            }
            set
            {
                SetValue(HasErrorProperty, value);
            }
        }

        /// <summary>
        /// Setting IsNumeric to true right-aligns the content through IsNumericCallback.
        /// </summary>
        public static readonly DependencyProperty IsNumericProperty = DependencyProperty.Register(
          "IsNumeric", typeof(bool), typeof(CsrsTextBox), new
                               UIPropertyMetadata(new PropertyChangedCallback(IsNumericCallback)));

        public bool IsNumeric
        {
            get
            {
                return (bool)GetValue(IsNumericProperty);
            }
            set
            {
                SetValue(IsNumericProperty, value);
            }
        }
        #endregion

        #region RegularExpression
        /// <summary>
        /// An empty pattern, the default, turns off typed-input filtering and lets any string paste
        /// through.
        /// </summary>
        public static DependencyProperty RegularExpressionProperty =
                                   DependencyProperty.Register("RegularExpression", typeof(string),
                                   typeof(CsrsTextBox), new UIPropertyMetadata(string.Empty));

        public string RegularExpression
        {
            get
            {
                return (string)GetValue(RegularExpressionProperty);
            }
            set
            {
                SetValue(RegularExpressionProperty, value);
            }
        }
        #endregion

        private static void IsNumericCallback(
         DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            CsrsTextBox tb = obj as CsrsTextBox;

            // Only the true case is handled, so the right alignment stays after IsNumeric becomes
            // false.
            if (tb.IsNumeric)
                tb.HorizontalContentAlignment = HorizontalAlignment.Right;
        }

        private void CsrsTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            CsrsTextBox tb = sender as CsrsTextBox;

            // Setting Handled to true stops the composed text from being inserted.
            if (!string.IsNullOrEmpty(tb.RegularExpression))
            {
                e.Handled = !IsTextAllowed(e.Text, tb.RegularExpression);
            }
        }

        /// <summary>
        /// Accepts the text only when the pattern yields as many matches as the text has
        /// characters. Example: pattern [0-9] on "42" gives 2 matches for 2 characters and passes;
        /// on "4a" it gives 1 match and fails. A pattern whose matches span several characters
        /// gives fewer matches and fails. Empty text gives 0 matches for 0 characters and passes.
        /// </summary>
        private bool IsTextAllowed(string text, string Expression)
        {            
            bool rslt = false;
            if (string.IsNullOrEmpty(Expression))
            {
                return true;
            }

            // An invalid pattern makes the Regex constructor throw here, during typing or pasting.
            Regex regex = new Regex(Expression);
            
            var respose = regex.Matches(text);
            if (respose.Count == text.Count())
            {
                rslt = true;
            }            
            return rslt;
        }

        #region Pasting
        /// <summary>
        /// The whole clipboard string is checked with the same rule as typed text. A paste with no
        /// string data is cancelled, even when no pattern is set.
        /// </summary>
        private void TextBox_Pasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                String text = (String)e.DataObject.GetData(typeof(String));

                if (!IsTextAllowed(text, (sender as CsrsTextBox).RegularExpression))
                    e.CancelCommand();
            }
            else e.CancelCommand();
        } 
        #endregion

        /// <summary>
        /// Captures the text and brush at focus time; these are what Escape restores and what undo
        /// returns to. OnEditEndingCommand runs here, on focus gain, with the text box as its
        /// parameter.
        /// </summary>
        public void CsrsTextBox_OnEditModeStarting(object sender, RoutedEventArgs args)
        {
            m_valueBeforeEdit = (sender as System.Windows.Controls.TextBox).Text;
            m_foregroundBeforeEdit = (sender as System.Windows.Controls.TextBox).Foreground;

            if (this.OnEditEndingCommand != null)
            {
                this.OnEditEndingCommand.Execute(sender);
            }
        }

        /// <summary>
        /// Commits an edit on focus loss. Both text snapshots must be present, so a focus loss
        /// after a reset and with no new focus capture does nothing. Text that is unchanged under
        /// ordinal comparison keeps its snapshot.
        /// </summary>
        public void CsrsTextBox_OnEditModeEnded(object sender, RoutedEventArgs args)
        {
            string NameOfTB = string.Empty;
            m_valueAfterEdit = (sender as System.Windows.Controls.TextBox).Text;
            m_foregroundAfterEdit = (sender as System.Windows.Controls.TextBox).Foreground;

            if (m_valueAfterEdit != null && m_valueBeforeEdit != null)
            {
                if (!GetIsUndoOverride(this))
                {
                    ResetEditorValueInfo();
                }
                else if (string.CompareOrdinal(m_valueAfterEdit.ToString(), m_valueBeforeEdit.ToString()) != 0)
                {
                    // The name prefers DisplayName, then the Text binding path evaluated against
                    // its data item, and stays empty if Text is unbound.
                    if (!string.IsNullOrEmpty(GetDisplayName(this)))
                    {
                        NameOfTB = GetDisplayName(this);
                    }
                    else
                    {
                        BindingExpression expressionOfTB = this.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);

                        if (expressionOfTB != null)
                        {
                            NameOfTB = expressionOfTB.GetPath(expressionOfTB.DataItem);
                        }
                    }
                    // While an undo or redo replays, the snapshot is not reset, so it stays until the next
                    // focus overwrites the before-value.
                    if (!UndoManager.InUndo && !UndoManager.InRedo)
                    {                                                
                        // Example: changing a box whose DisplayName is Rate to 5 sends the string
                        // Value Change '5' in Rate.
                        ApplyEditorValueChangeToWindow("Value Change '" + (m_valueAfterEdit?.ToString()) + "' in " + NameOfTB);
                        // CanRegister is set true before the undo entry is registered or the
                        // command runs, and false after either one.
                        UndoManager.CanRegister = true;
                        // If CanUndo is true and no OnEditEndedCommand is set, only the window
                        // message is applied and CanRegister stays true.
                        if (!GetCanUndo(this))
                        {
                            // The entry holds the snapshot values, so clearing the fields
                            // afterwards does not affect undo or redo.
                            RegisterTextBoxUndo(m_valueBeforeEdit, m_valueAfterEdit, m_foregroundBeforeEdit, m_foregroundAfterEdit);
                            UndoManager.CanRegister = false;
                        }
                        else if (this.OnEditEndedCommand != null)
                        {
                            this.OnEditEndedCommand.Execute(sender);
                            UndoManager.CanRegister = false;
                        }
                        ResetEditorValueInfo();                        
                    }
                }
            }
        }

        /// <summary>
        /// Undo restores the focus-time text and brush, and redo the focus-loss text and brush; a
        /// foreground that is not a Brush is skipped.
        /// </summary>
        private void RegisterTextBoxUndo(object undovalue, object redovalue, object undoForeground, object redoForeground)
        {
            RegisterUndo("ValueChange", undovalue.ToString(), delegate ()
            {
                // The snapshot is cleared afterwards so the replayed value is not taken as a
                // pending edit.
                this.Text = undovalue.ToString();
                if (undoForeground != null && undoForeground is Brush)
                    this.Foreground = (Brush)undoForeground;
                ResetEditorValueInfo();
            },
            delegate ()
            {
                this.Text = redovalue.ToString();
                if (redoForeground != null && redoForeground is Brush)
                    this.Foreground = (Brush)redoForeground;
                ResetEditorValueInfo();
            });
        }

        /// <summary>
        /// With all four fields cleared, no edit is pending: Escape leaves the text alone, and a
        /// focus loss with no new focus commits nothing.
        /// </summary>
        private void ResetEditorValueInfo()
        {
            this.m_valueBeforeEdit = null;
            this.m_valueAfterEdit = null;
            this.m_foregroundAfterEdit = null;
            this.m_foregroundBeforeEdit = null;
        }

        /// <summary>
        /// Each change carries this box's DisplayName, ChangeType.Data and ScreenType.GUI before it
        /// goes to UndoManager.Register.
        /// </summary>
        private void RegisterUndo(string operation, string value, Action undoAction, Action redoAction)
        {
            UndoManager.Register(new Change(operation, GetDisplayName(this), value, undoAction, redoAction, null, ChangeType.Data, ScreenType.GUI));
        }

        /// <summary>
        /// Ancestor list built once by GetParents.
        /// </summary>
        List<FrameworkElement> _parents;
        /// <summary>
        /// Collects all parent containers of this control
        /// </summary>
        /// <returns>Collection of parents</returns>
        public List<FrameworkElement> GetParents()
        {
            // Built on the first call by walking logical Parent links up to the first ancestor
            // that is not a FrameworkElement. It is never rebuilt, so a control moved into another
            // tree keeps its old list.
            if (_parents == null)
            {
                if (_parents == null)
                    _parents = new List<FrameworkElement>();

                FrameworkElement parent = Parent as FrameworkElement;
                while (parent != null)
                {
                    _parents.Add(parent);
                    parent = parent.Parent as FrameworkElement;
                }
            }
            return _parents;
        }

        /// <summary>
        /// Brings this control's screen into view. The nearest BaseView ancestor with a registered
        /// model has its task selected through the navigation mediator, unless it is already the
        /// current view. Then every CsrsTabItem ancestor is selected, so nested tabs all show.
        /// </summary>
        private void SelectParentItem()
        {
            INavigationMediator navigationMediator = CsrsFrameworkHelper.ResolveContainerObject<INavigationMediator>(null);
            string parentView = string.Empty;
            string screenName = string.Empty;
            var viewContainer = GetParents().FindAll(delegate (FrameworkElement E) { return E is BaseView; });
            if (viewContainer != null)
            {
                for(int i=0; i<viewContainer.Count; i++)
                {
                    screenName = viewContainer[i].GetType().Name;
                   var parentBaseItem = CsrsManageDependency.GetModelByView(screenName);
                    if (parentBaseItem != null)
                    {
                        parentView = CsrsManageDependency.GetModelNameByView(screenName);
                        string finalItemToSelect = GlobalParameters.Instance.CurrentView;

                        if (finalItemToSelect != screenName)
                        {
                            navigationMediator.SelectTask(CsrsManageDependency.GetModuleKey(parentView), CsrsManageDependency.GetTaskNameKey(parentView));
                        }
                        // Stops after the first view that has a model, so only the nearest one
                        // drives navigation; GetParents lists ancestors from nearest to farthest.
                        break;
                    }
                }
            }
            var tabViewContainer = GetParents().FindAll(delegate (FrameworkElement E) { return E is CsrsTabItem; });
            if (tabViewContainer != null && tabViewContainer.Count > 0)
            {
                tabViewContainer.ForEach(delegate (FrameworkElement I) { (I as CsrsTabItem).IsSelected = true; });
            }
        }

        #region OnEditMode



        /// <summary>
        /// Both commands default to null and are optional. OnEditEndingCommand runs on focus gain,
        /// and OnEditEndedCommand runs on commit only when CanUndo is true.
        /// </summary>
        public static readonly DependencyProperty OnEditEndingCommandProperty = DependencyProperty.Register("OnEditEndingCommand", typeof(ICommand), typeof(CsrsTextBox), new UIPropertyMetadata(null));
        public static readonly DependencyProperty OnEditEndedCommandProperty = DependencyProperty.Register("OnEditEndedCommand", typeof(ICommand), typeof(CsrsTextBox), new UIPropertyMetadata(null));

        /// <summary>
        /// Command run when edit mode starts
        /// </summary>
        public ICommand OnEditEndingCommand
        {
            get
            {
                return (ICommand)this.GetValue(OnEditEndingCommandProperty);
            }
            set
            {
                this.SetValue(OnEditEndingCommandProperty, value);
            }
        }
        /// <summary>
        /// Command run when edit mode ends
        /// </summary>
        public ICommand OnEditEndedCommand
        {
            get
            {
                return (ICommand)this.GetValue(OnEditEndedCommandProperty);
            }
            set
            {
                this.SetValue(OnEditEndedCommandProperty, value);
            }
        }
        #endregion
    }
}
