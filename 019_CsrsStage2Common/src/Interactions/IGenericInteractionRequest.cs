/*
 * Declares the event a request raises, carrying its typed arguments.
 */
using System;
using System.Windows;


namespace Csrs.Stage2.Common.Interactions
{
    public interface IGenericInteractionRequest<T>
    {
        event EventHandler<GenericInteractionRequestEventArgs<T>> Raised;
    }
}
