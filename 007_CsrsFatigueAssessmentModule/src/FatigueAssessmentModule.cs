/*
 * Registers the fatigue assessment module's navigation pane item in the "OutlookBarTaskItems"
 * region and records its views and view models in the Unity container under string names, after
 * base.Initialize() has run. These names are what link the module together: the navigation view's
 * ViewModel property asks for "FatigueAssessmentModuleModuleNavigation" and the task view's asks
 * for "FatigueAssessmentModuleTaskNavigation", so each injected view model is one registered here.
 * Views are registered as object under their own names. View models are registered again under
 * IViewModel, INavigation or the GT interaction interfaces with the same name, so each of those
 * interfaces resolves to the same concrete registration.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.FatigueAssessmentModule.ViewModel;
using Csrs.FatigueAssessmentModule.Views;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.FatigueAssessmentModule
{
    public class FatigueAssessmentModule : BaseModule
    {
        public FatigueAssessmentModule()
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // Passing a type rather than an instance lets Prism create the pane item when the
            // region needs it, instead of this method building it now.
            this.RegionManager.RegisterViewWithRegion("OutlookBarTaskItems", typeof(FatigueAssessmentNavigationView));
            // The container-controlled lifetime means every lookup of object by the name
            // "FatigueAssessmentNavigationView" returns the same pane item instance for the
            // container's life.
            this.Container.RegisterType(typeof(object), 
                                        typeof(FatigueAssessmentNavigationView), 
                                        "FatigueAssessmentNavigationView", 
                                        new ContainerControlledLifetimeManager(), new InjectionMember[0]);

            // Registered as one shared instance under the name that the navigation view's
            // [Dependency] ViewModel property requests.
            this.Container.RegisterType(typeof(FatigueAssessmentNavigationViewModel), 
                                        typeof(FatigueAssessmentNavigationViewModel), 
                                        "FatigueAssessmentModuleModuleNavigation", 
                                        new ContainerControlledLifetimeManager(), new InjectionMember[0]);

            // The INavigation and IViewModel mappings reuse the concrete type and name from the
            // registration above and add no lifetime manager of their own.
            this.Container.RegisterType(typeof(Common.Interfaces.INavigation), 
                                        typeof(FatigueAssessmentNavigationViewModel), 
                                        "FatigueAssessmentModuleModuleNavigation", new InjectionMember[0]);

            this.Container.RegisterType(typeof(Common.Interfaces.IViewModel), 
                                        typeof(FatigueAssessmentNavigationViewModel), 
                                        "FatigueAssessmentModuleModuleNavigation", new InjectionMember[0]);

            // A lookup of object by the name "FatigueAssessmentTaskView" returns one shared task
            // view instance.
            this.Container.RegisterType(typeof(object), 
                                        typeof(FatigueAssessmentTaskView), 
                                        "FatigueAssessmentTaskView", 
                                        new ContainerControlledLifetimeManager(), new InjectionMember[0]);

            // This is the name the task view's [Dependency] ViewModel property requests, and the
            // IViewModel and INavigation mappings that follow point to this same concrete type and
            // name.
            this.Container.RegisterType(typeof(FatigueAssessmentTaskViewModel), 
                                        typeof(FatigueAssessmentTaskViewModel), 
                                        "FatigueAssessmentModuleTaskNavigation", 
                                        new ContainerControlledLifetimeManager(), new InjectionMember[0]);

            this.Container.RegisterType(typeof(Common.Interfaces.IViewModel), 
                                        typeof(FatigueAssessmentTaskViewModel), 
                                        "FatigueAssessmentModuleTaskNavigation", 
                                        new ContainerControlledLifetimeManager(), new InjectionMember[0]);

            this.Container.RegisterType(typeof(Common.Interfaces.INavigation), 
                                        typeof(FatigueAssessmentTaskViewModel), 
                                        "FatigueAssessmentModuleTaskNavigation", new InjectionMember[0]);

            // There is no lifetime manager here, so each lookup of object by this name constructs
            // a new view.
            this.Container.RegisterType(typeof(object), typeof(FatigueFMScreeningView), "FatigueFMScreeningView", new InjectionMember[0]);
            this.Container.RegisterType(typeof(Common.Interfaces.IViewModel), typeof(FatigueFMScreeningViewModel), "FatigueFMScreeningViewModel", new InjectionMember[0]);

            this.Container.RegisterType(typeof(object), typeof(FatigueAssessmentView), "FatigueAssessmentView", new InjectionMember[0]);
            this.Container.RegisterType(typeof(Common.Interfaces.IViewModel), typeof(FatigueAssessmentViewModel), "FatigueAssessmentViewModel", new InjectionMember[0]);

            // Unity attaches the lifetime to the concrete type and name, so the IViewModel lookup
            // of the same name above also returns this one shared instance.
            // (Unity 5 keeps a lifetime per registration: the concrete types' own registrations carry it.)
            this.Container.RegisterType<FatigueFMScreeningViewModel>("FatigueFMScreeningViewModel", new ContainerControlledLifetimeManager());
            this.Container.RegisterType<FatigueAssessmentViewModel>("FatigueAssessmentViewModel", new ContainerControlledLifetimeManager());
            // The GT interaction interfaces map to the same concrete types and names as the
            // IViewModel registrations, so a lookup through either interface goes to the view
            // model registered under that name.
            this.Container.RegisterType(typeof(Stage2.Common.ViewInterfaces.IFatigueScrnGTInteractions),
                                        typeof(FatigueFMScreeningViewModel),
                                        "FatigueFMScreeningViewModel",
                                        new ContainerControlledLifetimeManager(), new InjectionMember[0]);

            this.Container.RegisterType(typeof(Stage2.Common.ViewInterfaces.IFatigueAsmentGTinteractions),
                                        typeof(FatigueAssessmentViewModel),
                                        "FatigueAssessmentViewModel",
                                        new ContainerControlledLifetimeManager(), new InjectionMember[0]);
        }
    }
}
