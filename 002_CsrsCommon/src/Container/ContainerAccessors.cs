/*
 * Gives the application a single Unity container and many static ways to reach it. GetContainer
 * first asks the ServiceLocator for an IUnityContainer; if no provider is set, or the one set
 * resolves null, it creates a container once and makes a CsrsServiceLocator over it the provider.
 * Every accessor class below only forwards to GetContainer, so each returns whatever GetContainer
 * gives at that moment.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Container;

namespace Csrs.Common
{
    /// <summary>
    /// The application's one Unity container: the one the bootstrapper registered with the
    /// ServiceLocator. Without a bootstrapper (tools, tests) a container is created and made the
    /// ServiceLocator's, so every accessor below still returns the same container.
    /// </summary>
    public static partial class UnityInitializer
    {
        /// <summary>
        /// Held across the whole lookup-or-create, so two threads starting together cannot each
        /// create a container and install competing locator providers.
        /// </summary>
        private static readonly object m_lock = new object();
        /// <summary>
        /// Set once, on the first call that finds no located container; later calls reuse it.
        /// </summary>
        private static IUnityContainer m_container;

        public static IUnityContainer GetContainer()
        {
            lock (m_lock)
            {
                // A provider set by the bootstrapper wins. A provider that resolves null falls
                // through to the private container instead.
                if (ServiceLocator.IsLocationProviderSet)
                {
                    IUnityContainer located = ServiceLocator.Current.GetInstance<IUnityContainer>();
                    if (located != null)
                    {
                        return located;
                    }
                }
                if (m_container == null)
                {
                    m_container = new UnityContainer();
                    IUnityContainer container = m_container;
                    // Registering the container as its own IUnityContainer lets the new locator's
                    // GetInstance<IUnityContainer> return this same container on later calls.
                    container.RegisterInstance<IUnityContainer>(container);
                    // The lambda captures the local, not the field, so each locator it builds
                    // wraps exactly this container.
                    ServiceLocator.SetLocatorProvider(() => new CsrsServiceLocator(container));
                }
                return m_container;
            }
        }

        public static IUnityContainer Resolver
        {
            get { return GetContainer(); }
        }
    }

    public static class ContainerBootstrapper
    {
        public static IUnityContainer Container
        {
            get { return UnityInitializer.GetContainer(); }
        }
    }

    public static class ContainerConfiguration
    {
        public static IUnityContainer Container
        {
            get { return UnityInitializer.GetContainer(); }
        }
    }

    public static class Bootstrapper
    {
        public static IUnityContainer Container
        {
            get { return UnityInitializer.GetContainer(); }
        }
    }

    public static class CsrsApplicationContext
    {
        public static IUnityContainer CurrentContainer
        {
            get { return UnityInitializer.GetContainer(); }
        }
    }

    public static class FrameworkFactory
    {
        public static IUnityContainer CurrentContainer
        {
            get { return UnityInitializer.GetContainer(); }
        }

        /// <summary>
        /// The resource provider used when there is no container.
        /// </summary>
        public static Interfaces.IResourceProvider DefaultInterfaceImplContainer
        {
            // A new provider is built on every read; nothing is cached.
            get { return new CsrsResourceProvider(); }
        }
    }

    public static class CSRSServiceLocator
    {
        public static IUnityContainer Current
        {
            get { return UnityInitializer.GetContainer(); }
        }
    }

    /// <summary>
    /// Container and log shortcuts.
    /// </summary>
    public static class Global
    {
        public static IUnityContainer Container
        {
            get { return UnityInitializer.GetContainer(); }
        }

        /// <summary>
        /// Only forwards to CsrsFrameworkHelper.Log, with the category and priority unchanged.
        /// </summary>
        public static void Log(string message, EnumCategory category, EnumPriority priority)
        {
            CsrsFrameworkHelper.Log(message, category, priority);
        }
    }
}
