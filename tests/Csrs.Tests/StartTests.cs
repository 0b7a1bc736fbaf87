/*
 * Drives the CsrsBootstrapper of Csrs.UserInterface without WPF, using reflection to call its
 * overrides one at a time. StartModule calls them in the order the start uses: logger, module
 * catalog, container, then ConfigureContainer, before initialising one module. The tests check the
 * Unity registrations, the module list read from App.config, and, for four modules, that the
 * module's task list navigates to a task whose screen and view model the module has registered by
 * name. Registrations are checked on their mapped type and lifetime, because resolving the
 * services themselves would need WPF.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Csrs.Common.Services;
using Csrs.DataLayer.Model;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Events;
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
            // Passing true to GetType makes a missing bootstrapper type throw and fail the test
            // instead of returning null; CreateInstance with true also accepts a non-public
            // constructor.
            type = Assembly.Load("Csrs.UserInterface").GetType("Csrs.UserInterface.CsrsBootstrapper", true);
            return Activator.CreateInstance(type, true);
        }

        private static object Call(object target, string method)
        {
            // Finds an instance method by name, public or not, and invokes it with no arguments. A
            // void method returns null, and a name that is not found leaves GetMethod returning
            // null, so Invoke throws.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target, null);
        }

        private static void Set(object target, string property, object value)
        {
            // GetSetMethod(true) also returns a non-public setter, so bootstrapper properties with
            // a protected set can be written.
            target.GetType().GetProperty(property).GetSetMethod(true).Invoke(target, new[] { value });
        }

        private static void AssertMapped(IUnityContainer container, Type from, string name, string to, bool singleton)
        {
            // Single requires exactly one registration for this type and name, where a null name
            // means the default registration; none, or two, throws.
            var registration = container.Registrations.Single(r => r.RegisteredType == from && r.Name == name);
            Assert.Equal(to, registration.MappedToType.FullName);
            // Only a ContainerControlledLifetimeManager counts as a singleton, and any other
            // lifetime manager compares as false.
            Assert.Equal(singleton, registration.LifetimeManager is ContainerControlledLifetimeManager);
        }

        /// <summary>
        /// What the start does for one module of App.config: the bootstrapper configures the
        /// program's container, and the module initializer builds the module and initialises it.
        /// </summary>
        internal static IUnityContainer StartModule(string moduleName)
        {
            Type type;
            object bootstrapper = CreateBootstrapper(out type);
            // Each step stores its result on the bootstrapper before the next override runs,
            // because ConfigureContainer works from those properties.
            Set(bootstrapper, "Logger", Call(bootstrapper, "CreateLogger"));
            var catalog = (IModuleCatalog)Call(bootstrapper, "CreateModuleCatalog");
            // Initialize fills Modules from App.config, and the module lookup at the end depends
            // on it.
            catalog.Initialize();
            Set(bootstrapper, "ModuleCatalog", catalog);
            var container = (IUnityContainer)Call(bootstrapper, "CreateContainer");
            Set(bootstrapper, "Container", container);
            Call(bootstrapper, "ConfigureContainer");
            // The module initializer comes from the container just configured, and Single fails
            // unless exactly one module has the given name.
            container.Resolve<IModuleInitializer>().Initialize(catalog.Modules.Single(m => m.ModuleName == moduleName));
            return container;
        }

        [Fact]
        public void ConfigureContainer_RegistersTheProjectServices()
        {
            Type type;
            object bootstrapper = CreateBootstrapper(out type);
            Set(bootstrapper, "Logger", Call(bootstrapper, "CreateLogger"));
            Set(bootstrapper, "ModuleCatalog", Call(bootstrapper, "CreateModuleCatalog"));
            // CreateModuleCatalog is called but not initialised here, since this test only looks
            // at the container.
            var container = (IUnityContainer)Call(bootstrapper, "CreateContainer");
            // App subscribes its reset handlers through this container before the bootstrapper
            // configures it: the event aggregator is already there, one for the application.
            Assert.Same(container.Resolve<IEventAggregator>(), UnityInitializer.GetContainer().Resolve<IEventAggregator>());
            Set(bootstrapper, "Container", container);
            Call(bootstrapper, "ConfigureContainer");

            // Checked on the registrations: the services themselves need WPF, which Mono lacks.
            Assert.IsType<Logger.LoggerFacade>(container.Resolve<ILoggerFacade>());
            // Mapped to the concrete class with a non-container-controlled lifetime, while the
            // next three are container-controlled singletons.
            AssertMapped(container, typeof(IResourceProvider), null, "Csrs.Common.CsrsResourceProvider", false);
            AssertMapped(container, typeof(IDialogService), null, "Csrs.Common.CsrsDialogService", true);
            AssertMapped(container, typeof(INavigationMediator), null, "Csrs.Common.NavigationMediator", true);
            AssertMapped(container, typeof(ISocketServices), null, "TORNENO.SocketServices.PatranSocketServices", true);
            // The Patran launcher is registered under the name "PatranLauncher", not as the
            // default registration for its interface.
            AssertMapped(container, typeof(IPatranLauncher), "PatranLauncher", "TORNENO.SocketServices.PatranLauncher", true);
            // The bootstrapper builds on the container the reset handlers were subscribed through.
            Assert.Same(UnityInitializer.GetContainer(), container);
        }

        [Fact]
        public void ModuleCatalog_FromAppConfig_NamesEveryPartsModule()
        {
            Type type;
            object bootstrapper = CreateBootstrapper(out type);
            var catalog = (IModuleCatalog)Call(bootstrapper, "CreateModuleCatalog");
            // The catalog comes from the configuration file rather than being built in code.
            Assert.IsType<ConfigurationModuleCatalog>(catalog);
            catalog.Initialize();

            // ToDictionary throws on a repeated module name, so the dictionary also checks that
            // names are unique.
            var modules = catalog.Modules.ToDictionary(m => m.ModuleName, m => m.ModuleType);
            // Ordinal sorting makes the expected order independent of culture; ten modules are
            // expected, no more and no fewer.
            Assert.Equal(new[]
            {
                "BasicDataModule", "DataModelModule", "EnforceBoundaryConditionsModule", "FEModelModule",
                "FatigueAssessmentModule", "LoadsModule", "MiscellaneousModule", "ReportUIModule",
                "RuleEngineModule", "StrengthAssessmentModule",
            }, modules.Keys.OrderBy(k => k, StringComparer.Ordinal));
            // ModuleType is an assembly-qualified "type, assembly" string. For
            // EnforceBoundaryConditions the namespace, Csrs.EnforceBoundaryConditions, differs
            // from the assembly name.
            Assert.Equal("Csrs.DataModelModule.DataModelModule, Csrs.DataModelModule", modules["DataModelModule"]);
            Assert.Equal("Csrs.EnforceBoundaryConditions.EnforceBoundaryConditionsModule, Csrs.EnforceBoundaryConditionsModule", modules["EnforceBoundaryConditionsModule"]);
            Assert.All(catalog.Modules, m => Assert.Equal(InitializationMode.WhenAvailable, m.InitializationMode));
        }

        /// <summary>
        /// The module started; the task list that the navigation mediator resolves by the module's
        /// name selects the task, and the module registers the task's screen and its view model
        /// under their names, by which the region navigation resolves them.
        /// </summary>
        private static INavigation SelectTaskOfStartedModule(string module, string taskID, Type taskList, Type view, Type viewModel)
        {
            // Each call builds a new bootstrapper and container and starts only the named module.
            IUnityContainer container = StartModule(module);
            // The task list is registered as module name plus "TaskNavigation", for example
            // "LoadsModuleTaskNavigation".
            INavigation tasks = container.Resolve<INavigation>(module + "TaskNavigation");
            Assert.IsType(taskList, tasks);
            // CurrentView is cleared so that the later checks on it see only what Navigate sets.
            GlobalParameters.Instance.CurrentView = null;
            Assert.True(tasks.Navigate(taskID));
            // The view is registered as object under its short class name, mapped to its full
            // name, with a lifetime that is not container-controlled.
            AssertMapped(container, typeof(object), view.Name, view.FullName, false);
            AssertMapped(container, typeof(IViewModel), viewModel.Name, viewModel.FullName, false);
            return tasks;
        }

        [Fact]
        public void LoadsModule_RegistersTheScreenItsTaskListSelects()
        {
            INavigation tasks = SelectTaskOfStartedModule("LoadsModule", "HatchCoverLoadsView", typeof(Csrs.LoadsModule.ViewModels.LoadsTaskViewModel),
                typeof(Csrs.LoadsModule.Views.HatchCoverLoadsView), typeof(Csrs.LoadsModule.ViewModels.HatchCoverLoadsViewModel));
            // Navigate records the task id both as the list's TaskID and as the global
            // CurrentView.
            Assert.Equal("HatchCoverLoadsView", tasks.TaskID);
            Assert.Equal("HatchCoverLoadsView", GlobalParameters.Instance.CurrentView);
        }

        [Fact]
        public void StrengthAssessmentModule_RegistersTheScreenItsTaskListSelects()
        {
            INavigation tasks = SelectTaskOfStartedModule("StrengthAssessmentModule", "PanelBucklingView", typeof(Csrs.StrengthAssessmentModule.ViewModel.StrengthAssessmentTaskViewModel),
                typeof(Csrs.StrengthAssessmentModule.Views.PanelBucklingView), typeof(Csrs.StrengthAssessmentModule.ViewModel.PanelBucklingViewModel));
            Assert.Equal("PanelBucklingView", tasks.TaskID);
            Assert.Equal("PanelBucklingView", GlobalParameters.Instance.CurrentView);
        }

        [Fact]
        public void EnforceBoundaryConditionsModule_ItsTaskListShowsTheScreenTheModuleRegisters()
        {
            SelectTaskOfStartedModule("EnforceBoundaryConditionsModule", "EnforceBoundaryConditionsView", typeof(Csrs.EnforceBoundaryConditionsModule.ViewModel.EnforceBoundaryConditionsTaskViewModel),
                typeof(Csrs.EnforceBoundaryConditions.Views.EnforceBoundaryConditionsView), typeof(Csrs.EnforceBoundaryConditionsModule.ViewModel.EnforceBoundaryConditionsViewModel));
            Assert.Equal("EnforceBoundaryConditionsView", GlobalParameters.Instance.CurrentView);
        }

        [Fact]
        public void MiscellaneousModule_ItsTaskListShowsTheScreenTheModuleRegisters()
        {
            // The task id here is "RelativeDisplacement" while CurrentView becomes
            // "RelativeDisplacementView", so the task id and the view name set by Navigate need
            // not match.
            SelectTaskOfStartedModule("MiscellaneousModule", "RelativeDisplacement", typeof(Csrs.MiscellaneousModule.ViewModel.MiscellaneousTaskViewModel),
                typeof(Csrs.MiscellaneousModule.Views.RelativeDisplacementView), typeof(Csrs.MiscellaneousModule.ViewModel.RelativeDisplacementViewModel));
            Assert.Equal("RelativeDisplacementView", GlobalParameters.Instance.CurrentView);
        }
    }
}
