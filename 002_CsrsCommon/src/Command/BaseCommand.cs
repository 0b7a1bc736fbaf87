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

        public void Execute(object parameter)
        {
            m_execute?.Invoke(parameter);
        }
    }
}
