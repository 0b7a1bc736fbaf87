/*
 * Registers the module's views and view models in the Unity container under string names, and puts
 * the navigation view in the OutlookBarTaskItems region. Views get their view models through
 * [Dependency] attributes that use these same strings, so a name and its matching attribute must
 * change together. The navigation and task views and their view models are registered as single
 * instances, while the relative-displacement and batch re-run views get a new object each time
 * they are resolved.
 */
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.MiscellaneousModule.ViewModel;
using Csrs.MiscellaneousModule.Views;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.MiscellaneousModule
{
    public class MiscellaneousModule : BaseModule
    {
        public MiscellaneousModule()
        {
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            // Sets Container and RegionManager, which the registrations below use.
            base.Initialize();
            // Prism view discovery adds this view once the named region exists, so the region does
            // not need to exist at this point.
            RegionManager.RegisterViewWithRegion("OutlookBarTaskItems", typeof(MiscellaneousNavigationView));
            Container.RegisterType<object, MiscellaneousNavigationView>("MiscellaneousNavigationView", new ContainerControlledLifetimeManager());
            Container.RegisterType<MiscellaneousNavigationViewModel>("MiscellaneousModuleModuleNavigation", new ContainerControlledLifetimeManager());
            Container.RegisterType<INavigation, MiscellaneousNavigationViewModel>("MiscellaneousModuleModuleNavigation");
            Container.RegisterType<IViewModel, MiscellaneousNavigationViewModel>("MiscellaneousModuleModuleNavigation");
            Container.RegisterType<object, MiscellaneousTaskView>("MiscellaneousTaskView", new ContainerControlledLifetimeManager());
            Container.RegisterType<MiscellaneousTaskViewModel>("MiscellaneousModuleTaskNavigation", new ContainerControlledLifetimeManager());
            Container.RegisterType<IViewModel, MiscellaneousTaskViewModel>("MiscellaneousModuleTaskNavigation", new ContainerControlledLifetimeManager());
            Container.RegisterType<INavigation, MiscellaneousTaskViewModel>("MiscellaneousModuleTaskNavigation");
            Container.RegisterType<object, RelativeDisplacementView>("RelativeDisplacementView");
            Container.RegisterType<IViewModel, RelativeDisplacementViewModel>("RelativeDisplacementViewModel");
            // Unlike the IViewModel mapping above, this interface mapping under the same name is
            // held as a single instance.
            Container.RegisterType<Stage2.Common.ViewInterfaces.IRelDispGTInteractions, RelativeDisplacementViewModel>(
                "RelativeDisplacementViewModel", new ContainerControlledLifetimeManager());
            Container.RegisterType<object, BatchReRunView>("BatchReRunView");
            Container.RegisterType<IViewModel, BatchReRunViewModel>("BatchReRunViewModel");

            // ReRunMainView has no view model of its own, because its ViewModel property asks for
            // the RelativeDisplacementViewModel name.
            Container.RegisterType<object, ReRunMainView>("ReRunMainView");
        }
    }
}
