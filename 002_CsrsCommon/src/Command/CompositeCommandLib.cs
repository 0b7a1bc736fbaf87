using Microsoft.Practices.Prism.Commands;

/// <summary>
/// This singleton class creates a global command that can be
/// consumed anywhere in the user interface.
/// To fire off the command, call CompositeCommandLib.SaveAllCommand.Execute();
/// To register a subscriber, use CompositeCommandLib.SaveAllCommand.RegisterCommand();
/// CompositeCommand also allows you to monitor all events being fired on this global command.
/// </summary>
namespace Csrs.Common.Command
{
    public static class CompositeCommandLib
    {
        /// <summary>
        /// One process-wide instance; executing it runs every child command registered on it, and
        /// children stay registered until unregistered.
        /// </summary>
        public static CompositeCommand SaveAllCommand = new CompositeCommand();
    }
}
