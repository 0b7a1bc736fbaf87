/*
 * Disposable view model exposing dirty and error flags and an untyped-argument callback.
 */
using System;

namespace Csrs.Common.Interfaces
{
    public interface IViewModel : IDisposable
    {
        bool IsDirty { get; }

        bool HasError { get; }

        void CallFromView(object args);
    }
}
