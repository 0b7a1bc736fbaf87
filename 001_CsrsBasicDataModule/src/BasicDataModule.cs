/*
 * Registers this module's screens with the Unity container and the Prism region manager when the
 * module initializes. Views are registered under object and view models under IViewModel, each
 * keyed by a string name, so other code resolves them by name rather than by type. Registrations
 * given a ContainerControlledLifetimeManager return one shared instance per registration, and the
 * rest build a new instance on each resolve. A second block registers several of the same classes
 * again under their concrete types, so code that resolves them by type also gets a single
 * instance.
 */
using Csrs.BasicDataModule.ViewModels;
using BendingMomentViewModel = Csrs.LoadsModule.ViewModels.BendingMomentViewModel;
using Csrs.BasicDataModule.Views;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using InvertedEqualAngle;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.BasicDataModule
{
    /// <summary>
    /// Holds no state of its own; all the work is in Initialize, which uses the _container and
    /// _regionManager fields.
    /// </summary>
    public class BasicDataModule : BaseModule
    {
        /// <summary>
        /// Empty, so nothing is registered until Initialize is called.
        /// </summary>
        public BasicDataModule()
        {
        }

        public override void Initialize()
        {
            // Runs first so that the base initialization is done before any registration below
            // uses _container or _regionManager.
            base.Initialize();

            // The name string is the lookup key. Resolving object with "PrincipleParticularsView"
            // yields this view, and the lifetime manager returns that same instance on every
            // resolve after the first.
            _container.RegisterType<object, PrincipleParticularsView>("PrincipleParticularsView", new ContainerControlledLifetimeManager());
            _container.RegisterType<IViewModel, PrincipleParticularsViewModel>("PrincipleParticularsViewModel", new ContainerControlledLifetimeManager());


            // Registers a second view under its own name. The IViewModel line after it repeats the
            // earlier mapping with the same name and class, so PrincipleParticularsViewModel stays
            // the view model behind that key.
            _container.RegisterType<object, PrincipleParticularsDHOTBHDView>("PrincipleParticularsDHOTBHDView", new ContainerControlledLifetimeManager());
            _container.RegisterType<IViewModel, PrincipleParticularsViewModel>("PrincipleParticularsViewModel", new ContainerControlledLifetimeManager());


            _container.RegisterType<object, FrameTableView>("FrameTableView", new ContainerControlledLifetimeManager());
            _container.RegisterType<IViewModel, FrameTableViewModel>("FrameTableViewModel", new ContainerControlledLifetimeManager());
            // There is no lifetime manager here, so each resolve of this name creates a new
            // BasicDataGraphicsViewModel, unlike the view registered under "BasicDataGraphicsView"
            // further down.
            _container.RegisterType<IViewModel, BasicDataGraphicsViewModel>("BasicDataGraphicsViewModel");




            _container.RegisterType<object, BulkHeadFrameTableView>("BulkHeadFrameTableView", new ContainerControlledLifetimeManager());
            _container.RegisterType<IViewModel, BulkHeadFrameTableViewModel>("BulkHeadFrameTableViewModel", new ContainerControlledLifetimeManager());

            // The project view and its view model are transient: each resolve by these names
            // builds a fresh instance.
            _container.RegisterType<object, ProjectView>("ProjectView");
            _container.RegisterType<IViewModel, ProjectViewModel>("ProjectViewModel");

            // Only this concrete registration is a singleton. The INavigation and IViewModel
            // mappings below use the same name but carry no lifetime manager of their own.
            _container.RegisterType<BasicDataTaskViewModel>("BasicDataModuleTaskNavigation", new ContainerControlledLifetimeManager());

            _container.RegisterType<INavigation, BasicDataTaskViewModel>("BasicDataModuleTaskNavigation");
            _container.RegisterType<IViewModel, BasicDataTaskViewModel>("BasicDataModuleTaskNavigation");

            _container.RegisterType<object, BasicDataRibbonTabView>("BasicDataRibbonTabView");


            _container.RegisterType<object, WebFrameTableView>("WebFrameTableView", new ContainerControlledLifetimeManager());
            _container.RegisterType<IViewModel, WebFrameTableViewModel>("WebFrameTableViewModel", new ContainerControlledLifetimeManager());

            // BendingMomentViewModel here is the class from the loads module, picked through the
            // alias at the top of the file, not one from this module's view models namespace.
            _container.RegisterType<object, BendingMomentView>("BendingMomentView", new ContainerControlledLifetimeManager());
            _container.RegisterType<IViewModel, BendingMomentViewModel>("BendingMomentViewModel", new ContainerControlledLifetimeManager());

            _container.RegisterType<object, ShearForceView>("ShearForceView", new ContainerControlledLifetimeManager());
            _container.RegisterType<IViewModel, ShearForceViewModel>("ShearForceViewModel", new ContainerControlledLifetimeManager());

            _container.RegisterType<object, BulkheadInformation>("BulkheadInformation", new ContainerControlledLifetimeManager());
            _container.RegisterType<IViewModel, BulkheadInformationViewModel>("BulkheadInformationViewModel",
            new ContainerControlledLifetimeManager());


            _container.RegisterType<object, BasicDataGraphicsView>("BasicDataGraphicsView", new ContainerControlledLifetimeManager());
            _container.RegisterType<object, GraphicsRegionView>("GraphicsRegionView", new ContainerControlledLifetimeManager());
            _container.RegisterType<IViewModel, GraphicsRegionViewModel>("GraphicsRegionViewModel", new ContainerControlledLifetimeManager());
            // Unity 5 keeps a lifetime per registration: the task view model and the basic data graphics
            // view resolve these two by their own types, so those registrations carry the one instance.
            _container.RegisterType<GraphicsRegionView>("GraphicsRegionView", new ContainerControlledLifetimeManager());
            _container.RegisterType<GraphicsRegionViewModel>("GraphicsRegionViewModel", new ContainerControlledLifetimeManager());
            // The same for the screens the task view model loads or refreshes by their own types.
            _container.RegisterType<PrincipleParticularsViewModel>("PrincipleParticularsViewModel", new ContainerControlledLifetimeManager());
            _container.RegisterType<FrameTableViewModel>("FrameTableViewModel", new ContainerControlledLifetimeManager());
            _container.RegisterType<BulkHeadFrameTableViewModel>("BulkHeadFrameTableViewModel", new ContainerControlledLifetimeManager());
            _container.RegisterType<WebFrameTableView>("WebFrameTableView", new ContainerControlledLifetimeManager());
            _container.RegisterType<WebFrameTableViewModel>("WebFrameTableViewModel", new ContainerControlledLifetimeManager());
            _container.RegisterType<BulkheadInformationViewModel>("BulkheadInformationViewModel", new ContainerControlledLifetimeManager());
            _container.RegisterType<BendingMomentViewModel>("BendingMomentViewModel", new ContainerControlledLifetimeManager());
            _container.RegisterType<ShearForceViewModel>("ShearForceViewModel", new ContainerControlledLifetimeManager());

            // This uses Prism view discovery: BasicDataNavigationView is added to the
            // OutlookBarTaskItems region when that region is created, instead of being resolved by
            // name like the views above.
            _regionManager.RegisterViewWithRegion("OutlookBarTaskItems", typeof(BasicDataNavigationView));
            // Follows the same pattern as the task navigation: a singleton under the concrete
            // type, plus interface mappings under the same name without a lifetime manager.
            _container.RegisterType<BasicDataNavigationViewModel>("BasicDataModuleModuleNavigation", new ContainerControlledLifetimeManager());
            _container.RegisterType<INavigation, BasicDataNavigationViewModel>("BasicDataModuleModuleNavigation");
            _container.RegisterType<IViewModel, BasicDataNavigationViewModel>("BasicDataModuleModuleNavigation");

            // From here on every registration is transient, so each resolve builds a new view or
            // view model.
            _container.RegisterType<object, StiffenersView>("StiffenersView");
            _container.RegisterType<IViewModel, StiffenersViewModel>("StiffenersViewModel");
            _container.RegisterType<object, ProjectLibrary>("ProjectLibrary");
            _container.RegisterType<object, MasterLibraryView>("MasterLibraryView");


            _container.RegisterType<object, StiffenerSelectedView>("StiffenerSelectedView");


            _container.RegisterType<object, PropertiesView>("PropertiesView");
            _container.RegisterType<object, UserDefinedView>("UserDefinedView");

            _container.RegisterType<object, UserControl1>("UserControl1");
            _container.RegisterType<object, StiffenerGraphicsView>("StiffenerGraphicsView");

            #region Compartment

            // The key is "CompartmentsView", plural, while the class is CompartmentView, so
            // callers must use the key string as written.
            _container.RegisterType<object, CompartmentView>("CompartmentsView");
            _container.RegisterType<IViewModel, CompartmentViewModel>("CompartmentViewModel");

            #endregion


        }
    }
}
