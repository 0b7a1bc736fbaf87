using System;
using System.Linq;
using System.Reflection;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using Xunit;

namespace Csrs.Tests.Start
{
    /// <summary>
    /// The start's own code without WPF: the bootstrapper of Csrs.UserInterface, created by
    /// reflection, builds its logger, its module catalog from App.config and its container
    /// registrations through its own overrides.
    /// </summary>
    public class StartTests
    {
        private static object CreateBootstrapper(out Type type)
        {
            type = Assembly.Load("Csrs.UserInterface").GetType("Csrs.UserInterface.CsrsBootstrapper", true);
            return Activator.CreateInstance(type, true);
        }

        private static object Call(object target, string method)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target, null);
        }

        private static void Set(object target, string property, object value)
        {
            target.GetType().GetProperty(property).GetSetMethod(true).Invoke(target, new[] { value });
        }

        [Fact]
        public void ConfigureContainer_RegistersTheProjectServices()
        {
            Type type;
            object bootstrapper = CreateBootstrapper(out type);
            Set(bootstrapper, "Logger", Call(bootstrapper, "CreateLogger"));
            Set(bootstrapper, "ModuleCatalog", Call(bootstrapper, "CreateModuleCatalog"));
            var container = (IUnityContainer)Call(bootstrapper, "CreateContainer");
            Set(bootstrapper, "Container", container);
            Call(bootstrapper, "ConfigureContainer");

            Assert.IsType<Logger.LoggerFacade>(container.Resolve<ILoggerFacade>());
            Assert.Equal("Csrs.Common.CsrsResourceProvider", container.Resolve<IResourceProvider>().GetType().FullName);
            Assert.Equal("Csrs.Common.CsrsDialogService", container.Resolve<IDialogService>().GetType().FullName);
            Assert.Equal("Csrs.Common.NavigationMediator", container.Resolve<INavigationMediator>().GetType().FullName);
            ISocketServices socket = container.Resolve<ISocketServices>();
            Assert.Equal("TORNENO.SocketServices.PatranSocketServices", socket.GetType().FullName);
            Assert.Same(socket, container.Resolve<ISocketServices>());
            IPatranLauncher launcher = container.Resolve<IPatranLauncher>("PatranLauncher");
            Assert.Equal("TORNENO.SocketServices.PatranLauncher", launcher.GetType().FullName);
            Assert.Same(launcher, container.Resolve<IPatranLauncher>("PatranLauncher"));
            // The bootstrapper builds on the container the reset handlers were subscribed through.
            Assert.Same(UnityInitializer.GetContainer(), container);
        }

        [Fact]
        public void ModuleCatalog_FromAppConfig_NamesEveryPartsModule()
        {
            Type type;
            object bootstrapper = CreateBootstrapper(out type);
            var catalog = (IModuleCatalog)Call(bootstrapper, "CreateModuleCatalog");
            Assert.IsType<ConfigurationModuleCatalog>(catalog);
            catalog.Initialize();

            var modules = catalog.Modules.ToDictionary(m => m.ModuleName, m => m.ModuleType);
            Assert.Equal(new[]
            {
                "BasicDataModule", "DataModelModule", "EnforceBoundaryConditionsModule", "FEModelModule",
                "FatigueAssessmentModule", "LoadsModule", "MiscellaneousModule", "ReportUIModule",
                "RuleEngineModule", "StrengthAssessmentModule",
            }, modules.Keys.OrderBy(k => k, StringComparer.Ordinal));
            Assert.Equal("Csrs.DataModelModule.DataModelModule, Csrs.DataModelModule", modules["DataModelModule"]);
            Assert.Equal("Csrs.EnforceBoundaryConditions.EnforceBoundaryConditionsModule, Csrs.EnforceBoundaryConditionsModule", modules["EnforceBoundaryConditionsModule"]);
            Assert.All(catalog.Modules, m => Assert.Equal(InitializationMode.WhenAvailable, m.InitializationMode));

            // A module whose part is built here resolves to that part's IModule class.
            Type dataModelModule = Type.GetType(modules["DataModelModule"], true);
            Assert.True(typeof(IModule).IsAssignableFrom(dataModelModule));
        }
    }
}
