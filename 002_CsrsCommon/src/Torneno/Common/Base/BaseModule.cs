using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;

namespace Csrs.Common.Base
{
	/// <summary>
	///     Represents a base dynamically loaded module. Implements <see cref="IModule" />.
	/// </summary>
	public class BaseModule : IModule
	{
        /// <summary>
        /// These stay null until Initialize runs, so the properties below return null before then.
        /// </summary>
        protected IUnityContainer _container;
        protected IRegionManager _regionManager;
        private IModuleManager _moduleManager;

        /// <summary>
        ///     Initialises a new instance of the <see cref="BaseModule" /> class.
        /// </summary>
        public BaseModule()
		{
		}

        /// <summary>
		///     Initialises the module and performs processing associated with dymanic loading of a module.
		/// </summary>
		public virtual void Initialize()
		{
            // Resolved through the global service locator, so ServiceLocator.Current must be set
            // before the module is initialised.
            _container = ServiceLocator.Current.GetInstance<IUnityContainer>();
            _regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            _moduleManager = ServiceLocator.Current.GetInstance<IModuleManager>();
        }

        /// <summary>
        ///     Gets module manager associated with this module.
        /// </summary>
        /// <value>The module manager.</value>
        public IModuleManager ModuleManager
        {
            get
            {
                return _moduleManager;
            }
        }

        /// <summary>
        ///     Gets container associated with this module.
        /// </summary>
        /// <value>The container.</value>
        public IUnityContainer Container
        {
            get
            {
                return _container;
            }
        }

        /// <summary>
        ///     Gets region manager associated with this module.
        /// </summary>
        /// <value>The region manager.</value>
        public IRegionManager RegionManager
        {
            get
            {
                return _regionManager;
            }
        }

    }
}
