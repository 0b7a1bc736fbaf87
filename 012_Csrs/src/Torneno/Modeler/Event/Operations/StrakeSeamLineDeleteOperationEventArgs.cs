/*
 * Declares a DeleteOperationEventArgs subtype that adds no members of its own.
 */
namespace Csrs.Modeler.Event.Operations
{
    public class StrakeSeamLineDeleteOperationEventArgs : DeleteOperationEventArgs
    {
        /// <summary>
        /// Passes both arguments unchanged to the base constructor.
        /// </summary>
        public StrakeSeamLineDeleteOperationEventArgs(string commandName, int filterId) : base(commandName, filterId)
        {
        }
    }
}
