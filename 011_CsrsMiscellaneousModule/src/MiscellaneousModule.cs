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
            // The view is created when the region is populated, not at this point.
            regionManager.RegisterViewWithRegion("OutlookBarTaskItems", typeof(MiscellaneousNavigationView));
            container.RegisterType<object, MiscellaneousNavigationView>("MiscellaneousNavigationView", new ContainerControlledLifetimeManager());
            // One navigation view model is shared by everything that resolves this name.
            container.RegisterType<MiscellaneousNavigationViewModel>("MiscellaneousModuleModuleNavigation", new ContainerControlledLifetimeManager());
            // These mappings use the same name as the registration above, so INavigation and
            // IViewModel lookups resolve through that named registration.
            container.RegisterType<INavigation, MiscellaneousNavigationViewModel>("MiscellaneousModuleModuleNavigation");
            container.RegisterType<IViewModel, MiscellaneousNavigationViewModel>("MiscellaneousModuleModuleNavigation");
            container.RegisterType<object, MiscellaneousTaskView>("MiscellaneousTaskView", new ContainerControlledLifetimeManager());
            container.RegisterType<MiscellaneousTaskViewModel>("MiscellaneousModuleTaskNavigation", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, MiscellaneousTaskViewModel>("MiscellaneousModuleTaskNavigation", new ContainerControlledLifetimeManager());
            container.RegisterType<INavigation, MiscellaneousTaskViewModel>("MiscellaneousModuleTaskNavigation");
            // The view has no lifetime manager, so each resolve builds a new instance.
            container.RegisterType<object, RelativeDisplacementView>("RelativeDisplacementView");
            container.RegisterType<IViewModel, RelativeDisplacementViewModel>("RelativeDisplacementViewModel");
            // A container lifetime gives every IRelDispGTInteractions lookup under this name the
            // same instance.
            container.RegisterType<Stage2.Common.ViewInterfaces.IRelDispGTInteractions, RelativeDisplacementViewModel>(
                "RelativeDisplacementViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<object, BatchReRunView>("BatchReRunView");
            container.RegisterType<IViewModel, BatchReRunViewModel>("BatchReRunViewModel");

            // Its ViewModel is injected from the "RelativeDisplacementViewModel" registration.
            container.RegisterType<object, ReRunMainView>("ReRunMainView");
        }
    }
}
