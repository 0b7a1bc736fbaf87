using System;

namespace Csrs.Common.Command
{
    public partial class CSRSDelegateCommand<T>
    {
        /// <summary>
        /// A command whose parameter is passed as T to the actions.
        /// </summary>
        public CSRSDelegateCommand(Action<T> executeAction, Func<T, bool> canExecute = null)
            : base(parameter => executeAction((T)parameter), canExecute == null ? (Func<object, bool>)null : parameter => canExecute((T)parameter))
        {
        }
    }
}
