/*
 * Pairs a view with its settable IViewModel and adds an untyped-argument callback.
 */
namespace Csrs.Common.Interfaces
{
    public interface IView
    {
        IViewModel ViewModel { get; set; }

        void CalledFromViewModel(object args);
    }
}
