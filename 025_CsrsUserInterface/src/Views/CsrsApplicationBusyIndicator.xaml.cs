using System;
using System.Windows;
using System.Windows.Input;
using Csrs.Common.Interfaces;

namespace Csrs.UserInterface.Views
{
    /// <summary>
    /// A small window over the shell telling the user the application is busy.
    /// </summary>
    public partial class CsrsApplicationBusyIndicator : Window, ICsrsApplicationBusyService
    {
        public CsrsApplicationBusyIndicator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the message with a wait cursor while busy; hides both when not. Callable from any thread.
        /// </summary>
        public void SetApplicationState(string message, bool isBusy)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.MessageText.Text = message;
                Mouse.OverrideCursor = isBusy ? Cursors.Wait : null;
                if (isBusy)
                {
                    if (this.Owner == null && Application.Current.MainWindow != this)
                        this.Owner = Application.Current.MainWindow;
                    this.Show();
                }
                else
                {
                    this.Hide();
                }
            }));
        }
    }
}
