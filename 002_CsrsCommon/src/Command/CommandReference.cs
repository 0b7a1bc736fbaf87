using System;
using System.Windows;
using System.Windows.Input;

namespace Csrs.Common.Command
{
    /// <summary>
    /// Handling Property CommandProperty
    /// </summary>
    public class CommandReference : Freezable, ICommand
    {
        public static readonly DependencyProperty CommandProperty
            = DependencyProperty.Register("Command", typeof(ICommand),
            typeof(CommandReference), new PropertyMetadata(OnCommandChanged));

        /// <summary>
        /// Defines a reference property that will point to a given command
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        /// <summary>
        /// Determine if the Command can be executed
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // With no Command set, this reports false instead of throwing.
            return Command != null && Command.CanExecute(parameter);
        }
        /// <summary>
        /// Execute the Reference Command with a given parameter
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter)
        {
            // This throws if Command is null; bindings should gate on CanExecute first.
            Command.Execute(parameter);
        }

        /// <summary>
        /// Raises when the Command Property is changed
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// The forwarding handler, held here because commands may keep their handlers weakly.
        /// </summary>
        private EventHandler m_innerCanExecuteChanged;

        /// <summary>
        /// This method is called when the property Command is set. This will clear and rewire the events,
        /// causing the commands to be reevaluated when the referenced command is evaluated
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var commandReference = d as CommandReference;
            var oldCommand = e.OldValue as ICommand;
            var newCommand = e.NewValue as ICommand;
            if (oldCommand != null)
            {
                // Changes are forwarded through a handler that reads the event when raised, so handlers
                // added to this reference after Command is set are also notified.
                oldCommand.CanExecuteChanged -= commandReference.m_innerCanExecuteChanged;
            }
            if (newCommand != null)
            {
                commandReference.m_innerCanExecuteChanged = commandReference.m_innerCanExecuteChanged ?? commandReference.OnInnerCanExecuteChanged;
                newCommand.CanExecuteChanged += commandReference.m_innerCanExecuteChanged;
            }
        }

        private void OnInnerCanExecuteChanged(object sender, EventArgs e)
        {
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// When implemented in a derived class, creates a new instance of the
        /// System.Windows.Freezable derived class.
        /// </summary>
        /// <returns></returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable needs this factory to clone or freeze copies.
            return new CommandReference();
        }
    }
}
