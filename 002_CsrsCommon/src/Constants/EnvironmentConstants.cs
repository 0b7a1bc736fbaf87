using Unity;

namespace Csrs.Common.Constants
{
    /// <summary>
    /// The running program's environment as the compartment information screen reads it: its one container.
    /// </summary>
    public static class EnvironmentConstants
    {
        public static IUnityContainer UnityContainer => UnityInitializer.GetContainer();
    }
}
