using Csrs.Common.Interfaces;
using System;
using System.Windows;

namespace Csrs.UserInterface
{
    /// <summary>
    /// Interface for performing functions that are critical to the operation of the application
    /// </summary>
    public class CsrsApplicationService : ICsrsApplicationService
    {
        public CsrsApplicationService() { }

        /// <summary>
        /// Shutdown the application and pass a message to the user
        /// </summary>
        /// <param name="message">message for the user</param>
        public void ShutDownApplication(string message)
        {
            // If there is no current application, nothing is shown and nothing shuts down; the
            // call simply returns.
            if (Application.Current != null)
            {
                // Invoke marshals to the UI thread and blocks the caller until the message box is
                // dismissed and shutdown is requested.
                Application.Current.Dispatcher.Invoke(new Action<string>(ShutDown), message);
            }
        }

        /// <summary>
        /// This method accomplishes the work of shutting down the application.
        /// </summary>
        /// <remarks>
        /// This method displays a MessageBox with an error icon and message to the user
        /// and then shuts down the application.
        /// </remarks>
        /// <param name="message"></param>
        private void ShutDown(string message)
        {
            MessageBox.Show(message, "Application Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            // Runs only after the user closes the message box, because MessageBox.Show is modal.
            Application.Current.Shutdown();
        }
    }
}
