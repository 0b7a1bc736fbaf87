using Csrs.Common.Interfaces;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    /// <summary>The yielding evaluation's page, which the yielding view model hands its view actions to.</summary>
    public interface IYieldingPage : IView
    {
    }
}
