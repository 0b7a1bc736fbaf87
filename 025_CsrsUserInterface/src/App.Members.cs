using System;
using System.Configuration;
using System.Windows;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.UserInterface
{
    public partial class App
    {
        /// <summary>
        /// Logs an error that reached one of the application-level handlers and shows its message.
        /// Handlers on worker threads call this too, so the message box is queued on the UI thread.
        /// </summary>
        private void OnException(object sender, Exception exception)
        {
            if (exception == null)
                return;
            Logger.LogManager.LogException(exception, EnumCategory.Error, EnumPriority.High);
            string caption = ConfigurationManager.AppSettings["ApplicationName"];
            this.Dispatcher.BeginInvoke(new Action(() =>
                MessageBox.Show(exception.Message, caption, MessageBoxButton.OK, MessageBoxImage.Error)));
        }

        /// <summary>
        /// Registers the licence key of the third-party control library. This build ships no such
        /// library and no key, so nothing is registered.
        /// </summary>
        private void SetLicenseKey()
        {
        }
    }
}
