using System;
using System.Windows.Input;
using System.Collections.Generic;

namespace Csrs.Common.Command
{
    /// <summary>
    /// CSRSDelegateCommand is a class derived from the ICommand interface.
    /// It defines the methods to be called when the command is invoked.
    /// </summary>
    public class CSRSDelegateCommand : ICommand, IDisposable
    {

        private Func<object, bool> canExecute;
        private Action<object> executeAction;
        private bool canExecuteCache;
        /// <summary>
        /// This list keeps a strong reference to each handler, because RequerySuggested holds only
        /// weak ones. Dispose uses it to detach them all.
        /// </summary>
        private List<EventHandler> mCanExecuteHandlers = new List<EventHandler>();


        /// <summary>
        /// Initialise a new instance of CSRSDelegateCommand
        /// this constructor avoid the use of canExecute is always true
        /// </summary>
        /// <param name="executeAction"></param>
        public CSRSDelegateCommand(Action<object> executeAction)
        {
            this.executeAction = executeAction;
        }

        /// <summary>
        /// Initialises a new instance of CSRSDelegateCommand
        /// </summary>
        /// <param name="executeAction"></param>
        /// <param name="canExecute"></param>
        public CSRSDelegateCommand(Action<object> executeAction, Func<object, bool> canExecute)
        {
            this.executeAction = executeAction;
            this.canExecute = canExecute;
        }


        /// <summary>
        /// Determine whether the command can be executed
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public virtual bool CanExecute(object parameter)
        {
            if (canExecute != null)
            {
                bool result = canExecute(parameter);
                // The cache always ends equal to result, so the delegate's answer is what gets
                // returned.
                if (canExecuteCache != result)
                {
                    canExecuteCache = result;
                }
                return canExecuteCache;
            }
            return true;
        }

        /// <summary>
        /// will be raised when the target of this command changes in a way that could affect
        /// CanExecute status
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
                mCanExecuteHandlers.Add(value);
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
                mCanExecuteHandlers.Remove(value);
            }
        }


        /// <summary>
        /// Executes the command with the current parameters if CanExecute returns true
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter)
        {
            // This does not consult CanExecute. After Dispose, executeAction is null and this call
            // throws.
            executeAction(parameter);
        }
        public void Dispose()
        {
            canExecute = null;
            executeAction = null;

            foreach (EventHandler handler in mCanExecuteHandlers)
                CommandManager.RequerySuggested -= handler;

            mCanExecuteHandlers.Clear();
        }
    }


    /// <summary>
    /// Generic CSRSDelegateCommand with specific executeAction parameter method
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public partial class CSRSDelegateCommand<T> : CSRSDelegateCommand
    {
        /// <summary>
        /// Determine whether the command can be executed
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override bool CanExecute(object parameter)
        {
            // A null parameter is refused before the predicate runs, so the predicate never sees
            // null.
            if (parameter == null) return false;
            return base.CanExecute(parameter);
        }

        /// <summary>
        /// Executes the command with the specified parameter
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(T parameter)
        {
            // WPF calls ICommand.Execute(object) on the base class; this typed overload serves
            // direct callers only.
            base.Execute(parameter);
        }
    }
}
