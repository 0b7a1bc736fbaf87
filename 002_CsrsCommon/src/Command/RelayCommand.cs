using System;
using Csrs.Common.Command;

namespace Csrs.Common
{
    /// <summary>
    /// The view models' name for CSRSDelegateCommand: an action on the command parameter, with an
    /// optional check of whether it can run.
    /// </summary>
    public class RelayCommand : CSRSDelegateCommand
    {
        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }

    /// <summary>
    /// The view models' name for BaseCommand: hands its parameter to one action.
    /// </summary>
    public class CommandHandler : BaseCommand
    {
        public CommandHandler(Action<object> execute)
            : base(execute)
        {
        }
    }
}
