using Microsoft.Practices.Prism.Events;

namespace Csrs.Common
{
    public static partial class UnityInitializer
    {
        /// <summary>
        /// When this class creates the container (no bootstrapper has set the ServiceLocator yet),
        /// the container holds the application's one event aggregator from the start: the
        /// application subscribes its reset handlers through it before the bootstrapper, which
        /// builds on this same container, runs.
        /// </summary>
        static UnityInitializer()
        {
            if (!ServiceLocator.IsLocationProviderSet)
            {
                GetContainer().RegisterType<IEventAggregator, Microsoft.Practices.Prism.Events.EventAggregator>(new ContainerControlledLifetimeManager());
            }
        }
    }
}
