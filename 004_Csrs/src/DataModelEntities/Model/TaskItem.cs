using Csrs.Common.Base;
using Csrs.Common.Validation;
using System.Windows;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// Selectable task entry. The flags notify only on a real change, but Name, Value and
    /// enumTTLValue are auto-properties that never notify.
    /// </summary>
    public class TaskItem : BaseItem
    {
        /// <summary>The item's other names on the OT manual loading options (Name, Value, IsSet, IsEnabled, IsVisible).</summary>
        public string TaskDescription
        {
            get { return Name; }
            set { Name = value; }
        }

        public int TaskId
        {
            get { return Value; }
            set { Value = value; }
        }

        public bool IsSelected
        {
            get { return IsSet; }
            set { IsSet = value; }
        }

        public bool IsCheckEnabled
        {
            get { return IsEnabled; }
            set { IsEnabled = value; }
        }

        public bool DynamicVisible
        {
            get { return IsVisible; }
            set { IsVisible = value; }
        }

        /// <summary>The option's title and number, as the loading manual options are copied (Name, Value).</summary>
        public string TaskTitle { get { return Name; } set { Name = value; } }

        public int TaskNumber { get { return Value; } set { Value = value; } }

        public bool IsRuleYear { get; set; }

        public int ParentTaskNumber { get; set; }

        public int Seq { get; set; }

        public event System.ComponentModel.PropertyChangedEventHandler OptionChanged
        {
            add { PropertyChanged += value; }
            remove { PropertyChanged -= value; }
        }

        public bool IsHidden
        {
            get { return !IsVisible; }
            set { IsVisible = !value; }
        }

        /// <summary>Ticked, as the BC local load case screen names it (IsSet).</summary>
        public bool IsChecked
        {
            get { return IsSet; }
            set { IsSet = value; }
        }

        #region TaskItem Properties

        private bool m_isset;
        private bool m_IsEnabled;
        /// <summary>
        /// Visible by default; IsSet and IsEnabled start false.
        /// </summary>
        private bool m_IsVisible = true;
        public TaskItem()
        {

        }
        public string Name { get; set; }

        public int Value { get; set; }

        /// <summary>The item's value, as the load case control screens sum the ticked items.</summary>
        public int SortID { get { return Value; } set { Value = value; } }

        /// <summary>Raised when a field of the item changes (the item's PropertyChanged).</summary>
        public event System.ComponentModel.PropertyChangedEventHandler FieldChanged
        {
            add { PropertyChanged += value; }
            remove { PropertyChanged -= value; }
        }

        public double enumTTLValue { get; set; }

        public bool IsSet
        {
            get
            {
                return m_isset;
            }
            set
            {
                // Assigning the same value raises no event, so listeners never see repeated
                // notifications.
                if (m_isset != value)
                {
                    m_isset = value;
                    NotifyPropertyChanged("IsSet");
                }
            }
        }
        public bool IsEnabled
        {
            get
            {
                return m_IsEnabled;
            }
            set
            {
                if (m_IsEnabled != value)
                {
                    m_IsEnabled = value;
                    NotifyPropertyChanged("IsEnabled");
                }
            }
        }

        public bool IsVisible
        {
            get
            {
                return m_IsVisible;
            }
            set
            {
                if (m_IsVisible != value)
                {
                    m_IsVisible = value;
                    NotifyPropertyChanged("IsVisible");
                }

            }
        }
        #endregion

        // What ModelManager copies of a manual loading condition.
        public string SelectedCondition { get; set; }
        public string AbrevText { get; set; }
        public bool IncludeRestoringForce { get; set; }
        public string ClassNotation { get; set; }
    
        // The OT local load case screen's names: the option's label, its tick and its enum value.
        public string DisplayName { get { return Name; } set { Name = value; } }
        public bool Selected { get { return IsSet; } set { IsSet = value; } }
        public int LDCSEnumValue { get { return Value; } set { Value = value; } }
        public bool IsEnable { get { return IsEnabled; } set { IsEnabled = value; } }
}
}
