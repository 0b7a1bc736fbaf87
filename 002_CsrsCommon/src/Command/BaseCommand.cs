using System;
using System.Windows.Input;

namespace Csrs.Common.Command
{
    /// <summary>
    /// A command that hands its parameter to one action; the view models bind the grid events
    /// (inserting, inserted, deleting …) to it. It can always execute.
    /// </summary>
    public class BaseCommand : ICommand
    {
        private readonly Action<object> m_execute;

        public BaseCommand(Action<object> execute)
        {
            m_execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>The command can always run, so there is nothing for its sources to ask again.</summary>
        public void RaiseCanExecuteChanged()
        {
        }

        public void Execute(object parameter)
        {
            m_execute?.Invoke(parameter);
        }

        /// <summary>A delegate command where a base command is asked for (it runs the command's action).</summary>
        public static implicit operator BaseCommand(Microsoft.Practices.Prism.Commands.DelegateCommand<object> command)
        {
            return command == null ? null : new BaseCommand(command.Execute);
        }
    }
}
