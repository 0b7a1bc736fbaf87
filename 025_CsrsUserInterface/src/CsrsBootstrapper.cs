using System;
using Csrs.UserInterface.Utility;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.UnityExtensions;
using System.Windows;
using Microsoft.Windows.Controls.Ribbon;
using Stema.Controls;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Csrs.Common.Base;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.UserInterface
{
    /// <summary>
    /// Class is responsible for Initializing the PRISM framework
    /// </summary>
    internal class CsrsBootstrapper : UnityBootstrapper
    {
        #region Overrides

        /// <summary>
        /// Resolved from the container so the Shell constructor gets its view model, container and
        /// region manager injected.
        /// </summary>
        protected override DependencyObject CreateShell()
        {
            //Resolve the ShellWindow from the Continer
            return Container.Resolve<Shell>();
        }

        /// <summary>
        /// The container of UnityInitializer, which App already used to subscribe the reset
        /// handlers to ProjectEvent, so that those subscriptions and the services share one container.
        /// </summary>
        protected override IUnityContainer CreateContainer()
        {
            return UnityInitializer.GetContainer();
        }

        protected override ILoggerFacade CreateLogger()
        {
            //Create the Logger Facility
            return new Logger.LoggerFacade();
        }

        protected override void InitializeShell()
        {
            //Set the Shell Window as Main Window
            base.InitializeShell();
            // App sets ShutdownMode to OnMainWindowClose, so closing this window ends the
            // application.
            Application.Current.MainWindow = (Window)this.Shell;
            CsrsApplicationInterop.EnableOfficeAppMessageFilter();
            Application.Current.MainWindow.Show();
        }

        /// <summary>
        /// Registers the Custom Regionadapter with Container
        /// </summary>
        /// <returns>Mapping of the Adapter</returns>
        protected override RegionAdapterMappings ConfigureRegionAdapterMappings()
        {
            RegionAdapterMappings mappings = base.ConfigureRegionAdapterMappings();

            // Without base mappings there is nothing to extend, so the custom adapters are not
            // added.
            if (mappings == null)
                return null;


            // Resolved through ServiceLocator, which works only after the container has been
            // configured.
            RibbonRegionAdapter ribbonAdapter =
                ServiceLocator.Current.GetInstance<RibbonRegionAdapter>();
            mappings.RegisterMapping(typeof(Ribbon), ribbonAdapter);

            NavPaneRegionAdapter regionAdapter =
                ServiceLocator.Current.GetInstance<NavPaneRegionAdapter>();
            mappings.RegisterMapping(typeof(NavigationPane), regionAdapter);

            return mappings;
        }

        protected override void ConfigureContainer()
        {
            // Registering Custom Services
            RegisterTypeIfMissing(typeof(IResourceProvider), Type.GetType("Csrs.Common.CsrsResourceProvider,Csrs.Common"), false);
            // The last argument true registers these services as single instances.
            RegisterTypeIfMissing(typeof(IDialogService), Type.GetType("Csrs.Common.CsrsDialogService,Csrs.Common"), true);
            RegisterTypeIfMissing(typeof(INavigationMediator), Type.GetType("Csrs.Common.NavigationMediator,Csrs.Common"), true);
            // The link to the pre/post-processor and its launcher; App resolves the launcher by name.
            RegisterTypeIfMissing(typeof(ISocketServices), Type.GetType("TORNENO.SocketServices.PatranSocketServices,TORNENO.SocketServices"), true);
            Container.RegisterType(typeof(IPatranLauncher), Type.GetType("TORNENO.SocketServices.PatranLauncher,TORNENO.SocketServices"), "PatranLauncher", new ContainerControlledLifetimeManager());

              base.ConfigureContainer();
        }

        /// <summary>
        /// The module list is read from the modules section of the application configuration file.
        /// </summary>
        protected override IModuleCatalog CreateModuleCatalog()
        {
            // load from configuration file
            var catalog = new ConfigurationModuleCatalog();

            return catalog;
        }

        #endregion
    }
}
