using Microsoft.Practices.Prism.Commands;

namespace Csrs.BasicDataModule.Helpers
{
    /// <summary>
    /// Steps the basic data screens share, as the web frame table calls them (Common.Common.EnableButtons; its piece
    /// names this namespace Common).
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// The buttons bound to the commands ask again whether they can run, so a button that a change of its table
        /// makes usable becomes enabled.
        /// </summary>
        public static void EnableButtons(params DelegateCommandBase[] commands)
        {
            foreach (DelegateCommandBase command in commands)
            {
                command?.RaiseCanExecuteChanged();
            }
        }
    }
}
