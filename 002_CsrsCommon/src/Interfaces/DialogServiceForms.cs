/*
 * Gives IDialogService extra extension names so each screen can call it in its own wording, and
 * each forwards its arguments unchanged to one of two interface calls. The names returning
 * MessageBoxResult forward to ShowMessageBox, and the names returning bool? forward to
 * IsConfirmed, so the return type shows which dialog runs.
 */
using System.Windows;

namespace Csrs.Common
{
    /// <summary>
    /// Further names under which the screens show a message box: each is ShowMessageBox.
    /// </summary>
    public static class DialogServiceForms
    {
        /// <summary>
        /// No owner is passed, so the interface's default null owner applies; DisplayMessage below
        /// does the same.
        /// </summary>
        public static MessageBoxResult MessageAlertBox(this IDialogService dialogService, string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon)
            => dialogService.ShowMessageBox(caption, message, msgButton, msgIcon);

        public static MessageBoxResult DisplayMessage(this IDialogService dialogService, string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon)
            => dialogService.ShowMessageBox(caption, message, msgButton, msgIcon);

        /// <summary>
        /// Passes the owner window through, unlike MessageAlertBox and DisplayMessage;
        /// DisplayMessageBox below is the same call.
        /// </summary>
        public static MessageBoxResult Information(this IDialogService dialogService, string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon, Window owner)
            => dialogService.ShowMessageBox(caption, message, msgButton, msgIcon, owner);

        /// <summary>
        /// The button set is forwarded as given, replacing IsConfirmed's YesNo default; with
        /// YesNoCancel the result is true, false or null by the interface's rule.
        /// </summary>
        public static bool? Question(this IDialogService dialogService, string caption, string message, MessageBoxButton msgButton)
            => dialogService.IsConfirmed(caption, message, msgButton);

        public static MessageBoxResult DisplayMessageBox(this IDialogService dialogService, string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon, Window owner)
            => dialogService.ShowMessageBox(caption, message, msgButton, msgIcon, owner);

        /// <summary>
        /// Shares its name with the interface's ShowMessageBox but takes no icon. The instance
        /// method requires msgIcon, so a three-argument call binds here and returns IsConfirmed's
        /// bool? rather than a MessageBoxResult.
        /// </summary>
        public static bool? ShowMessageBox(this IDialogService dialogService, string caption, string message, MessageBoxButton msgButton)
            => dialogService.IsConfirmed(caption, message, msgButton);

        public static bool? ShowConfirmMessageBox(this IDialogService dialogService, string caption, string message, MessageBoxButton msgButton)
            => dialogService.IsConfirmed(caption, message, msgButton);

        public static bool? ConfirmationRibbon(this IDialogService dialogService, string caption, string message, MessageBoxButton msgButton)
            => dialogService.IsConfirmed(caption, message, msgButton);
    }
}
