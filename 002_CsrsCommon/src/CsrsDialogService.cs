using System;
using System.Configuration;
using System.Windows;

namespace Csrs.Common
{
    /// <summary>
    /// Provides Dialog Box based services to application.
    /// </summary>
    internal class CsrsDialogService : IDialogService
    {
        /// <summary>
        /// Stays null when the ApplicationName setting is absent, which the caption checks below
        /// rely on.
        /// </summary>
        public static readonly string m_caption;

        static CsrsDialogService()
        {
            if (ConfigurationManager.AppSettings != null && ConfigurationManager.AppSettings["ApplicationName"] != null)
            {
                m_caption = ConfigurationManager.AppSettings["ApplicationName"].ToString();
            }
        }

        /// <summary>
        /// Shows the Message Box.
        /// </summary>
        /// <param name="message">Message to be shown.</param>
        /// <param name="caption">Title of the message.</param>
        /// <param name="msgButton">MessageBoxButton of the message.</param>
        /// <param name="msgIcon">MessageBoxImage of the message.</param>
        /// <param name="owner">Window owner to show message.Default is the application's main window.</param>
        /// <returns>MessageBoxResult</returns>
        public MessageBoxResult ShowMessageBox(string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon, Window owner = null)
        {
            MessageBoxResult _result = MessageBoxResult.None;
            Window owner_ = owner;
            string message_ = message;
            string caption_ = caption;
            MessageBoxButton msgButton_ = msgButton;
            MessageBoxImage msgIcon_ = msgIcon;

            // A caption equal to the application name alone is replaced by the unique region name
            // of the current view, so the title says which screen raised the box.
            if (m_caption != null && m_caption.Equals(caption_))
            {
                caption_ = GlobalParameters.Instance.CurrentView;
            }

            // An empty caption yields just the application name; otherwise "App - Caption". A null
            // caption skips both checks and gives "App - ".
            caption_ = (caption_ == string.Empty) ? m_caption : m_caption + " - " + caption_;

            // Without an explicit owner the box is parented to the main window so it stays in
            // front of the application.
            owner_ = (owner_ == null) ? Application.Current.MainWindow : owner_;
            // Invoke runs the box on the interface thread and blocks until it closes, so the
            // result is set before it is returned and this can be called from worker threads.
            Application.Current.Dispatcher.Invoke(() => _result = MessageBox.Show(owner_, message_, caption_, msgButton_, msgIcon_));

            return _result;
        }

        /// <summary>
        /// Shows the Message Box.
        /// </summary>
        /// <param name="message">Message to be shown.</param>
        /// <param name="caption">Title of the message.</param>
        /// <param name="msgButton">MessageBoxButton of the message.</param>
        /// <returns>True if user clicked option Yes,ok or any other positive result, false-if user clicks No, or Cancel.</returns>
        public MessageBoxResult ShowMessage(string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon = MessageBoxImage.None, Window owner = null)
        {
            return ShowMessageBox(caption, message, msgButton, msgIcon, owner);
        }

        public MessageBoxResult Show(string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon = MessageBoxImage.None, Window owner = null)
        {
            return ShowMessageBox(caption, message, msgButton, msgIcon, owner);
        }

        public MessageBoxResult ShowDialog(string caption, string message, MessageBoxButton msgButton = MessageBoxButton.OK, MessageBoxImage msgIcon = MessageBoxImage.None, Window owner = null)
        {
            return ShowMessageBox(caption, message, msgButton, msgIcon, owner);
        }

        public Boolean? IsConfirmed(string caption, string message, MessageBoxButton msgButton = MessageBoxButton.YesNo)
        {
            string message_ = message;
            string caption_ = caption;
            MessageBoxButton msgButton_ = msgButton;

            MessageBoxResult _result = MessageBoxResult.None;

            if (m_caption != null && m_caption.Equals(caption_))
            {
                caption_ = GlobalParameters.Instance.CurrentView;
            }

            caption_ = (caption_ == string.Empty) ? m_caption : m_caption + " - " + caption_;

            Application.Current.Dispatcher.Invoke(() => _result = MessageBox.Show(Application.Current.MainWindow, message_, caption_, msgButton_, MessageBoxImage.Exclamation));

            // Only YesNoCancel yields null, when Cancel is pressed; with other button sets Cancel
            // or No both give false, and Yes or OK give true.
            return (msgButton_ == MessageBoxButton.YesNoCancel) ? ((_result == MessageBoxResult.Cancel) ? default(bool?) : (_result == MessageBoxResult.Yes || _result == MessageBoxResult.OK) ? true : false) : ((_result == MessageBoxResult.Yes || _result == MessageBoxResult.OK) ? true : false);
        }
    }
}
