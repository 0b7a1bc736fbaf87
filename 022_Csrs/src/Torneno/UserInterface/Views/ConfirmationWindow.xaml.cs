/*
 * Adds a DataTemplate dependency property to CommonNotificationWindow, which ShowMessage fills
 * with its ContentTemplate. The CLR property ConfirmationTemplate reads and writes the value
 * registered as "NotificationTemplate", so XAML must use that registered name.
 */
using System.Windows;
using Microsoft.Practices.Prism.Interactivity;

namespace Torneno.UserInterface.Views
{
    /// <summary>
    /// CommonNotificationWindow - System.Window.Window
    /// </summary>
    public partial class CommonNotificationWindow : Window
    {
        /// <summary>
        /// NotificationTemplateProperty
        /// </summary>
        public static readonly DependencyProperty NotificationTemplateProperty =
            DependencyProperty.Register("NotificationTemplate", typeof(DataTemplate), typeof(CommonNotificationWindow));

        /// <summary>
        /// ConfirmationTemplate
        /// </summary>
        public DataTemplate ConfirmationTemplate
        {
            // Unset, this returns null, because the registration gives no default value.
            get { return (DataTemplate)GetValue(NotificationTemplateProperty); }
            set { SetValue(NotificationTemplateProperty, value); }
        }
    }
}
