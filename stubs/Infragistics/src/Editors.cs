// Stand-in for Infragistics.Windows.Editors (XamNumericEditor, XamComboEditor...): value editors as plain WPF controls.
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.Editors.Events;

[assembly: System.Windows.Markup.XmlnsDefinition("http://infragistics.com/Editors", "Infragistics.Windows.Editors")]

namespace Infragistics.Windows.Editors
{
    /// <summary>
    /// Base of the editors: a Value of ValueType shown as Text; edit mode starts and ends with
    /// cancellable events, and ending it with changes accepted converts Text back into Value.
    /// </summary>
    public abstract class ValueEditor : Control
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(ValueEditor),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ValueEditor)d).OnValueChanged(e.OldValue, e.NewValue)));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(ValueEditor),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ValueEditor)d).OnTextChanged((string)e.OldValue, (string)e.NewValue)));

        public static readonly DependencyProperty ValueTypeProperty =
            DependencyProperty.Register("ValueType", typeof(Type), typeof(ValueEditor), new FrameworkPropertyMetadata(typeof(object)));

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(ValueEditor), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty FormatProperty =
            DependencyProperty.Register("Format", typeof(string), typeof(ValueEditor));

        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(ValueEditor));

        public static readonly RoutedEvent TextChangedEvent =
            EventManager.RegisterRoutedEvent("TextChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(ValueEditor));

        private bool syncing;

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        public event RoutedPropertyChangedEventHandler<string> TextChanged
        {
            add { AddHandler(TextChangedEvent, value); }
            remove { RemoveHandler(TextChangedEvent, value); }
        }

        public event EventHandler<ExecutingCommandEventArgs> ExecutingCommand;
        public event EventHandler<ExecutedCommandEventArgs> ExecutedCommand;
        public event EventHandler<EditModeStartingEventArgs> EditModeStarting;
        public event EventHandler<EditModeEndingEventArgs> EditModeEnding;
        public event EventHandler<EditModeEndedEventArgs> EditModeEnded;

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Type ValueType
        {
            get { return (Type)GetValue(ValueTypeProperty); }
            set { SetValue(ValueTypeProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public string Format
        {
            get { return (string)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }

        public bool IsInEditMode { get; private set; }

        /// <summary>The text the editor shows (the stand-in shows its Text as it is).</summary>
        public string DisplayText
        {
            get { return Text; }
        }

        /// <summary>The element hosting the editor (a grid cell's CellValuePresenter), or null.</summary>
        public object Host { get; set; }

        /// <summary>The value as it was when edit mode started.</summary>
        public object OriginalValue { get; private set; }

        public bool StartEditMode()
        {
            if (IsInEditMode) return true;
            if (IsReadOnly) return false;
            var starting = new EditModeStartingEventArgs(this);
            OnEditModeStarting(starting);
            if (starting.Cancel) return false;
            OriginalValue = Value;
            IsInEditMode = true;
            return true;
        }

        public void EndEditMode(bool acceptChanges, bool force)
        {
            if (!IsInEditMode) return;
            var ending = new EditModeEndingEventArgs(this, acceptChanges);
            OnEditModeEnding(ending);
            if (ending.Cancel && !force) return;
            if (ending.AcceptChanges)
                Value = ConvertText(Text);
            else
                Value = OriginalValue;
            IsInEditMode = false;
            OnEditModeEnded(new EditModeEndedEventArgs(this, ending.AcceptChanges));
        }

        /// <summary>Runs an editor command (EditorCommands) unless an ExecutingCommand handler cancels it.</summary>
        public bool ExecuteCommand(RoutedCommand command)
        {
            var executing = new ExecutingCommandEventArgs(command);
            OnExecutingCommand(executing);
            if (executing.Cancel) return false;
            bool done = RunCommand(command);
            if (done) { var h = ExecutedCommand; if (h != null) h(this, new ExecutedCommandEventArgs(command)); }
            return done;
        }

        private bool RunCommand(RoutedCommand command)
        {
            if (command == EditorCommands.Undo && IsInEditMode)
            {
                Value = OriginalValue;
                return true;
            }
            // The stub parses the whole Text as a double (0 when it does not parse) and steps it
            // by one, ignoring Mask and the caret. The Infragistics masked editor spins within its
            // mask instead. For example, Text "4.5" with SpinDown becomes ConvertValue(3.5).
            if ((command == MaskedEditorCommands.SpinUp || command == MaskedEditorCommands.SpinDown) && !IsReadOnly)
            {
                double current;
                if (!double.TryParse(Text, NumberStyles.Any, CultureInfo.CurrentCulture, out current)) current = 0;
                Text = ConvertValue(current + (command == MaskedEditorCommands.SpinUp ? 1 : -1));
                return true;
            }
            // Paste replaces all of Text with the clipboard text, without regard to the mask or
            // the caret. The Infragistics masked editor inserts pasted text into the mask at the
            // selection.
            if (command == MaskedEditorCommands.Paste && !IsReadOnly && Clipboard.ContainsText())
            {
                Text = Clipboard.GetText();
                return true;
            }
            return false;
        }

        /// <summary>Text shown for a value: formatted with Format when it is formattable.</summary>
        protected virtual string ConvertValue(object value)
        {
            if (value == null) return string.Empty;
            var formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(Format, CultureInfo.CurrentCulture) : value.ToString();
        }

        /// <summary>Value for a text, converted to ValueType; text that does not convert keeps the current value.</summary>
        protected virtual object ConvertText(string text)
        {
            var type = ValueType == null || ValueType == typeof(object) ? typeof(string) : ValueType;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (string.IsNullOrEmpty(text)) return target != type || !target.IsValueType ? null : Activator.CreateInstance(target);
            try
            {
                return System.ComponentModel.TypeDescriptor.GetConverter(target).ConvertFrom(null, CultureInfo.CurrentCulture, text);
            }
            catch (Exception e) when (e is FormatException || e is NotSupportedException || e.InnerException is FormatException || e.InnerException is OverflowException)
            {
                // Text that fails to convert leaves Value as it was, and the stub records nothing
                // about it. The Infragistics editors report such input through IsValueValid.
                return Value;
            }
        }

        protected virtual void OnValueChanged(object oldValue, object newValue)
        {
            if (!syncing)
            {
                syncing = true;
                Text = ConvertValue(newValue);
                syncing = false;
            }
            RaiseEvent(new RoutedPropertyChangedEventArgs<object>(oldValue, newValue, ValueChangedEvent));
        }

        protected virtual void OnTextChanged(string oldValue, string newValue)
        {
            if (!syncing && !IsInEditMode)
            {
                syncing = true;
                Value = ConvertText(newValue);
                syncing = false;
            }
            RaiseEvent(new RoutedPropertyChangedEventArgs<string>(oldValue, newValue, TextChangedEvent));
        }

        protected virtual void OnExecutingCommand(ExecutingCommandEventArgs args) { var h = ExecutingCommand; if (h != null) h(this, args); }
        protected virtual void OnEditModeStarting(EditModeStartingEventArgs args) { var h = EditModeStarting; if (h != null) h(this, args); }
        protected virtual void OnEditModeEnding(EditModeEndingEventArgs args) { var h = EditModeEnding; if (h != null) h(this, args); }
        protected virtual void OnEditModeEnded(EditModeEndedEventArgs args) { var h = EditModeEnded; if (h != null) h(this, args); }
    }

    public abstract class TextEditorBase : ValueEditor
    {
    }

    public class XamTextEditor : TextEditorBase
    {
    }

    /// <summary>Editor whose text follows a Mask.</summary>
    public class XamMaskedEditor : TextEditorBase
    {
        /// <summary>
        /// Mask is only stored: nothing in this stub checks Text against it or formats Text by it.
        /// The Infragistics masked editor keeps its text to the mask's sections.
        /// </summary>
        public static readonly DependencyProperty MaskProperty =
            DependencyProperty.Register("Mask", typeof(string), typeof(XamMaskedEditor));

        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        /// <summary>
        /// This stub never reads PromptChar. The Infragistics masked editor shows it in the mask
        /// positions not yet filled.
        /// </summary>
        public char PromptChar { get; set; } = '_';

        /// <summary>What SelectAll selects; the plain stand-in text has no literals, so both select all of it.</summary>
        public MaskSelectAllBehavior SelectAllBehavior { get; set; }

        /// <summary>The whole text becomes the selection (the stand-in keeps no caret, so it is the text itself).</summary>
        public void SelectAll() { SelectedText = Text; }

        public string SelectedText { get; private set; }
    }

    public enum MaskSelectAllBehavior
    {
        SelectAllCharacters,
        SelectEnteredCharacters
    }

    /// <summary>The commands of the masked editors: spinning the value up or down by one, pasting the clipboard text.</summary>
    public class MaskedEditorCommands
    {
        public static readonly RoutedCommand SpinUp = new RoutedCommand("SpinUp", typeof(MaskedEditorCommands));
        public static readonly RoutedCommand SpinDown = new RoutedCommand("SpinDown", typeof(MaskedEditorCommands));
        public static readonly RoutedCommand Paste = new RoutedCommand("Paste", typeof(MaskedEditorCommands));
    }

    /// <summary>Editor of numbers (double unless ValueType says otherwise).</summary>
    public class XamNumericEditor : XamMaskedEditor
    {
        static XamNumericEditor()
        {
            ValueTypeProperty.OverrideMetadata(typeof(XamNumericEditor), new FrameworkPropertyMetadata(typeof(double)));
        }
    }

    public class XamCheckEditor : ValueEditor
    {
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool?), typeof(XamCheckEditor), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((XamCheckEditor)d).Value = e.NewValue));

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
    }

    /// <summary>Drop-down editor: Value is the ValuePath of the SelectedItem among ItemsSource.</summary>
    public class XamComboEditor : TextEditorBase
    {
        /// <summary>The text shown for the selected item.</summary>
        public object DisplayValue
        {
            // DisplayValue here ignores DisplayMemberPath and gives SelectedItem.ToString(), or
            // Text when nothing is selected. The Infragistics combo editor shows the selected
            // item's DisplayMemberPath member.
            get { return SelectedItem == null ? Text : SelectedItem.ToString(); }
        }

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(XamComboEditor));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(XamComboEditor),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((XamComboEditor)d).OnSelectedItemChanged(e.NewValue)));

        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(XamComboEditor),
                new FrameworkPropertyMetadata(false, (d, e) => ((XamComboEditor)d).RaiseEvent(new RoutedEventArgs((bool)e.NewValue ? DropDownOpenedEvent : DropDownClosedEvent))));

        public static readonly RoutedEvent DropDownOpenedEvent =
            EventManager.RegisterRoutedEvent("DropDownOpened", RoutingStrategy.Bubble, typeof(EventHandler<RoutedEventArgs>), typeof(XamComboEditor));

        public static readonly RoutedEvent DropDownClosedEvent =
            EventManager.RegisterRoutedEvent("DropDownClosed", RoutingStrategy.Bubble, typeof(EventHandler<RoutedEventArgs>), typeof(XamComboEditor));

        public event EventHandler<RoutedEventArgs> DropDownOpened
        {
            add { AddHandler(DropDownOpenedEvent, value); }
            remove { RemoveHandler(DropDownOpenedEvent, value); }
        }

        public event EventHandler<RoutedEventArgs> DropDownClosed
        {
            add { AddHandler(DropDownClosedEvent, value); }
            remove { RemoveHandler(DropDownClosedEvent, value); }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        public string DisplayMemberPath { get; set; }

        public string ValuePath { get; set; }

        public int SelectedIndex
        {
            get { return IndexOf(SelectedItem); }
            set { SelectedItem = value < 0 ? null : ItemAt(value); }
        }

        protected override string ConvertValue(object value)
        {
            var item = FindItem(value);
            return item != null ? Convert.ToString(Member(item, DisplayMemberPath), CultureInfo.CurrentCulture) : base.ConvertValue(value);
        }

        private void OnSelectedItemChanged(object item)
        {
            Value = item == null ? null : Member(item, ValuePath);
        }

        private object FindItem(object value)
        {
            if (ItemsSource == null || value == null) return null;
            foreach (var item in ItemsSource)
                if (Equals(Member(item, ValuePath), value)) return item;
            return null;
        }

        private int IndexOf(object item)
        {
            int i = 0;
            if (ItemsSource != null)
                foreach (var candidate in ItemsSource)
                {
                    if (Equals(candidate, item)) return i;
                    i++;
                }
            return -1;
        }

        private object ItemAt(int index)
        {
            int i = 0;
            if (ItemsSource != null)
                foreach (var candidate in ItemsSource)
                    if (i++ == index) return candidate;
            return null;
        }

        private static object Member(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path)) return item;
            var property = System.ComponentModel.TypeDescriptor.GetProperties(item)[path];
            return property == null ? null : property.GetValue(item);
        }
    }

    /// <summary>The commands an editor runs through ExecuteCommand.</summary>
    public static class EditorCommands
    {
        public static readonly RoutedCommand Undo = new RoutedCommand("Undo", typeof(EditorCommands));
    }
}

namespace Infragistics.Windows.Editors.Events
{
    /// <summary>Base of the edit-mode event arguments: the editor concerned.</summary>
    public class EditModeEventArgs : RoutedEventArgs
    {
        public EditModeEventArgs(ValueEditor editor) { Editor = editor; }
        public ValueEditor Editor { get; private set; }
    }

    public class EditModeStartingEventArgs : EditModeEventArgs
    {
        public EditModeStartingEventArgs(ValueEditor editor) : base(editor) { }
        public bool Cancel { get; set; }
    }

    public class EditModeEndingEventArgs : EditModeEventArgs
    {
        public EditModeEndingEventArgs(ValueEditor editor, bool acceptChanges) : base(editor) { AcceptChanges = acceptChanges; }
        public bool AcceptChanges { get; set; }
        public bool Cancel { get; set; }
    }

    public class EditModeEndedEventArgs : EditModeEventArgs
    {
        public EditModeEndedEventArgs(ValueEditor editor, bool changesAccepted) : base(editor) { ChangesAccepted = changesAccepted; }
        public bool ChangesAccepted { get; private set; }
    }
}

namespace Infragistics.Windows.Editors
{
    /// <summary>Items for combo editors kept in a resource dictionary: the items source seen as a view with a current item.</summary>
    public class ComboBoxItemsProvider : FrameworkElement
    {
        public IEnumerable ItemsSource { get; set; }

        /// <summary>The item's member taken as the value, and the one shown.</summary>
        public string ValuePath { get; set; }

        public string DisplayMemberPath { get; set; }

        /// <summary>The items with the current one (the default view of ItemsSource).</summary>
        public System.ComponentModel.ICollectionView Items
        {
            get { return System.Windows.Data.CollectionViewSource.GetDefaultView(ItemsSource); }
        }
    }
}
