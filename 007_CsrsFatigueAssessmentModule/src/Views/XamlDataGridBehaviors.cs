using System.Windows;

namespace Csrs.FatigueAssessmentModule.Views
{
    /// <summary>
    /// This class is used to set XamlDataGridBehaviors properties to specify grid behaviors.
    /// These are "attached dependency properties" which are described in MS documentation:
    /// http://msdn.microsoft.com/en-us/library/ms754251.aspx
    /// </summary>
    public partial class XamlDataGridBehaviors
    {
        public XamlDataGridBehaviors()
        {
        }

        /// <summary>
        /// Attached property typed as object with a default of null. OnIsEditableChanged runs
        /// whenever a target's value changes.
        /// </summary>
        public static readonly DependencyProperty IsEditableProperty = DependencyProperty.RegisterAttached("IsEditable",
            typeof(object), typeof(XamlDataGridBehaviors), new UIPropertyMetadata(null, OnIsEditableChanged));

        /// <summary>
        /// Getter and Setter methods for this DependencyProperty named "IsEditable".
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static object GetIsEditable(DependencyObject target)
        {
            return (target.GetValue(IsEditableProperty));
        }

        /// <summary>
        /// XAML finds this accessor and GetIsEditable by the Get/Set prefix plus the registered
        /// name, so renaming either breaks attached use.
        /// </summary>
        public static void SetIsEditable(DependencyObject target, object value)
        {
            target.SetValue(IsEditableProperty, value);
        }

    }
}
