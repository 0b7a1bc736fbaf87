/*
 * Turns a Prism interaction request into a modal window. Invoke takes the request's event args,
 * GetWindow builds a notification or confirmation window bound to the request's Notification, and
 * the window is shown as a dialog owned by the main window. When the window closes, a one-shot
 * handler detaches itself, clears the window content and runs the request's callback.
 * IsConfirmation picks the window type, and ContentTemplate is passed to that window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Torneno.UserInterface.Views;
using Microsoft.Xaml.Behaviors;
using Microsoft.Practices.Prism.Interactivity;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace Torneno.UserInterface.Utility
{
    /// <summary>
    /// ShowMessage
    /// </summary>
    public class ShowMessage : Microsoft.Xaml.Behaviors.TriggerAction<FrameworkElement>
    {
        /// <summary>
        /// ShowMessage
        /// </summary>
        public ShowMessage()
        {
        }

        /// <summary>
        /// ContentTemplateProperty
        /// </summary>
        public static readonly DependencyProperty ContentTemplateProperty =
            DependencyProperty.Register("ContentTemplate", typeof(System.Windows.DataTemplate), typeof(ShowMessage));

        /// <summary>
        /// IsModalProperty
        /// </summary>
        public static readonly DependencyProperty IsModalProperty =
            DependencyProperty.Register("IsConfirmation", typeof(bool), typeof(ShowMessage));

        /// <summary>
        /// IsConfirmation
        /// </summary>
        public bool IsConfirmation
        {
            // The value lives in IsModalProperty, which is registered under the name
            // "IsConfirmation", so XAML sets and binds it by that name.
            get { return (bool)GetValue(IsModalProperty); }
            set { SetValue(IsModalProperty, value); }
        }

        /// <summary>
        /// ContentTemplate
        /// </summary>
        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }

        /// <summary>
        /// Invoke
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Invoke(object parameter)
        {
            
            // Any parameter that is not an InteractionRequestedEventArgs, including null, is
            // ignored and no window is shown.
            var args = parameter as InteractionRequestedEventArgs;
            if (args == null)
            {
                return;
            }
            var wrapperWindow = GetWindow(args.Context);

            // The handler starts as null so the delegate can refer to its own variable and
            // unsubscribe itself.
            EventHandler handler = null;
            handler = 
                new EventHandler(delegate(object o, EventArgs e1) 
                                 {
                                    // Removing the handler and clearing the content leaves the
                                    // closed window with no link back to this action or the
                                    // notification.
                                    wrapperWindow.Closed -= handler;
                                    wrapperWindow.Content = null;
                                    // The callback runs only after the window has closed, so the
                                    // requester goes on only after the user dismisses the dialog.
                                    args.Callback();
                                 }
                                );
            wrapperWindow.Closed += handler;
            
            // The owner is set before ShowDialog so the dialog stays above the main window, and
            // ShowDialog blocks until it closes.
            wrapperWindow.Owner = Application.Current.MainWindow;
            wrapperWindow.ShowDialog();
        }

        /// <summary>
        /// GetWindow
        /// </summary>
        /// <param name="notification"></param>
        /// <returns></returns>
        protected Window GetWindow(Notification notification)
        {
            Window window = CreateDefaultWindow(notification);
            
            // Bindings in the window's template then resolve against the Notification, for example
            // its Title and Content.
            window.DataContext = notification;

            return window;
        }

        /// <summary>
        /// CreateDefaultWindow
        /// </summary>
        /// <param name="notification"></param>
        /// <returns></returns>
        private Window CreateDefaultWindow(Notification notification)
        {
            // When false, this builds a CommonNotificationWindow, and when true a
            // ConfirmationWindow. Both get this action's ContentTemplate.
            if (!IsConfirmation)
            {
                CommonNotificationWindow window = new CommonNotificationWindow();
                window.ConfirmationTemplate = this.ContentTemplate;
                return window;
            }

            ConfirmationWindow confirmationWindow = new ConfirmationWindow();
            confirmationWindow.ConfirmationTemplate = this.ContentTemplate;
            return confirmationWindow;
        }
    }

}
