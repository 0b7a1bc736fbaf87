/*
 * Code-behind constructor for the notification window. InitializeComponent loads the layout
 * defined in XAML, and the template property comes from the other partial declaration of this
 * class.
 */
using System.Windows;
using Microsoft.Practices.Prism.Interactivity;
using Torneno.UserInterface.Views;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace Torneno.UserInterface.Views
{
    /// <summary>
    /// CommonNotificationWindow - System.Window.Window.
    /// </summary>
    public partial class CommonNotificationWindow
    {
        /// <summary>
        /// CommonNotificationWindow
        /// </summary>
        public CommonNotificationWindow()
        {
            InitializeComponent();
        }
    }
}
