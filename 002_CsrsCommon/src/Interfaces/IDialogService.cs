using System.Windows;

namespace Csrs.Common
{
    /// <summary>
    /// Message boxes of the application. ShowMessageBox shows the box; ShowMessage, Show and
    /// ShowDialog are the same call under the names callers use.
    /// </summary>
    public interface IDialogService
    {
        MessageBoxResult ShowMessageBox(string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon, Window owner = null);

        MessageBoxResult ShowMessage(string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon = MessageBoxImage.None, Window owner = null);

        MessageBoxResult Show(string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon = MessageBoxImage.None, Window owner = null);

        MessageBoxResult ShowDialog(string caption, string message, MessageBoxButton msgButton = MessageBoxButton.OK, MessageBoxImage msgIcon = MessageBoxImage.None, Window owner = null);

        /// <summary>
        /// Asks a question: true for Yes/OK, false for No, null for Cancel of YesNoCancel.
        /// </summary>
        bool? IsConfirmed(string caption, string message, MessageBoxButton msgButton = MessageBoxButton.YesNo);
    }
}
