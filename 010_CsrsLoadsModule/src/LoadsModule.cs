/*
 * Sets up the loads module at startup. After the base module initializes, Initialize places the
 * navigation view in the "OutlookBarTaskItems" region. It then fills the Unity container with
 * named registrations for the module's navigation and task view models, ribbon tab, views and view
 * models, so other code can resolve each one by its name string. Registrations given a
 * ContainerControlledLifetimeManager yield one shared instance per container, and the rest build a
 * new instance on each resolve. The inputs for the hull girder loads screen also come from the
 * container: a ship card under three names, and factories that read the frame properties, boundary
 * conditions and the activated model's grid file name from the "Root" entity when resolved, giving
 * null for the file name when no model is activated.
 */
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.LoadsModule.ViewModels;
using Csrs.LoadsModule.Views;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.LoadsModule
{
    /// <summary>
    /// Holds no state of its own; everything it sets up goes into the region manager and container
    /// that come from BaseModule.
    /// </summary>
    public class LoadsModule : BaseModule
    {
        /// <summary>
        /// Does no work; all setup waits for Initialize.
        /// </summary>
        public LoadsModule()
        {
        }

        /// <summary>
        /// Calls base.Initialize() before registering anything, then only adds registrations;
        /// nothing here is resolved yet, so the factories below run later, when something asks for
        /// their types.
        /// </summary>
        public override void Initialize()
        {
            //Unity container registeration For Loads Module

            base.Initialize();

            #region Navigation
            // Prism view discovery: LoadsNavigationView is built and added when a region with this
            // name is created, not at this call.
            RegionManager.RegisterViewWithRegion("OutlookBarTaskItems", typeof(LoadsNavigationView));
            // One shared LoadsNavigationViewModel per container under this name; the INavigation
            // and IViewModel mappings use the same name so either interface can ask for it by that
            // string.
            Container.RegisterType<LoadsNavigationViewModel>("LoadsModuleModuleNavigation", new ContainerControlledLifetimeManager());

            //INavigation
            Container.RegisterType<INavigation, LoadsNavigationViewModel>("LoadsModuleModuleNavigation");
            Container.RegisterType<IViewModel, LoadsNavigationViewModel>("LoadsModuleModuleNavigation");

            //INavigation
            Container.RegisterType<LoadsTaskViewModel>("LoadsModuleTaskNavigation", new ContainerControlledLifetimeManager());
            // Same pattern as the navigation view model: a singleton concrete registration, then
            // interface mappings under the identical name.
            Container.RegisterType<INavigation, LoadsTaskViewModel>("LoadsModuleTaskNavigation");
            Container.RegisterType<IViewModel, LoadsTaskViewModel>("LoadsModuleTaskNavigation");

            #endregion

            #region RegisterRibbonTabs

            // Registered as object under its own name, so it can be found by the string alone;
            // with no lifetime manager, each resolve builds a new tab.
            Container.RegisterType<object, LoadsRibbonTabView>("LoadsRibbonTabView");
            #endregion

            #region Views

            // View models registered with ContainerControlledLifetimeManager return the same
            // instance on every resolve of their name, while views with no lifetime manager, such
            // as the load-case control and local views, get a new instance each time.
            Container.RegisterType<IViewModel, BCLocalLoadCaseViewModel>("BCLocalLoadCaseViewModel", new ContainerControlledLifetimeManager());
            Container.RegisterType<IViewModel, LoadCaseViewModel>("LoadCaseViewModel", new ContainerControlledLifetimeManager());
            Container.RegisterType<IViewModel, BCLoadCaseViewModel>("BCLoadCaseViewModel", new ContainerControlledLifetimeManager());
            Container.RegisterType<object, BCLoadCaseLocalView>("BCLoadCaseLocalView");
            Container.RegisterType<object, OTLoadCaseControlView>("OTLoadCaseControlView");
            Container.RegisterType<IViewModel, LocalLoadCaseViewModel>("LocalLoadCaseViewModel", new ContainerControlledLifetimeManager());
            Container.RegisterType<object, OTLoadCaseLocalView>("OTLoadCaseLocalView");
            Container.RegisterType<IViewModel, CargoTankViewModel>("CargoTankViewModel", new ContainerControlledLifetimeManager());
            // CargoTankView and CargoHoldView are kept as singletons, unlike the load-case views
            // above.
            Container.RegisterType<object, CargoTankView>("CargoTankView", new ContainerControlledLifetimeManager());
            Container.RegisterType<object, CargoHoldView>("CargoHoldView", new ContainerControlledLifetimeManager());
            Container.RegisterType<object, BCLoadCaseControlView>("BCLoadCaseControlView");

            Container.RegisterType<IViewModel, LocalLoadsViewModel>("LocalLoadsViewModel", new ContainerControlledLifetimeManager());
            Container.RegisterType<object, LocalLoadsView>("LocalLoadsView", new ContainerControlledLifetimeManager());
            // The hull girder targets and loads views and view models carry no lifetime manager,
            // so each resolve makes a fresh instance.
            Container.RegisterType<object, HullGirderTargetsView>("HullGirderTargetsView");
            Container.RegisterType<IViewModel, HullGirderTargetsViewModel>("HullGirderTargetsViewModel");
            Container.RegisterType<object, HullGirderLoadsView>("HullGirderLoadsView");
            Container.RegisterType<IViewModel, HullGirderLoadsViewModel>("HullGirderLoadsViewModel");
            // The ship's card the hull girder loads screen reads under its three names.
            foreach (string card in new[] { "Cardmod", "Stage1ShipParticulars", "BulkHeadPistionRelativeToAftPerpendicular" })
                Container.RegisterType<Csrs.DataModel.Entities.ICardmod, Csrs.DataModel.Entities.Cardmod>(card);
            // The project's frame properties and boundary conditions, as the hull girder loads screen takes them from the container.
            Container.RegisterFactory<System.Collections.ObjectModel.ObservableCollection<Csrs.DataModel.Entities.FramePropertyDataModel>>(c =>
                c.Resolve<Csrs.DataModel.Entities.Root>("Root").FramePropertyModel.FramePropertyDataModels);
            // Unnamed, so any constructor parameter of this collection type receives it; the
            // delegate resolves the "Root" entity when called and returns the collection it holds
            // at that moment.
            Container.RegisterFactory<System.Collections.ObjectModel.ObservableCollection<Csrs.DataModel.Entities.BoundaryConditionsDataModel>>(c =>
                c.Resolve<Csrs.DataModel.Entities.Root>("Root").BoundaryConditionsModel.BoundaryConditionsDataModel);
            // The grid file of the activated model (the result summary is written beside it).
            Container.RegisterFactory<string>(Csrs.DataModel.Entities.FEDataModel.De_Grid_File_Name, c =>
                c.Resolve<Csrs.DataModel.Entities.Root>("Root").FEModel.FEDataModels.FirstOrDefault(m => m.IsActivated.Value)?.ModelFileName.Value);
            // Draught, deck loading, steel coil and bow impact each get a singleton view and a
            // singleton view model.
            Container.RegisterType<object, DraughtView>("DraughtView", new ContainerControlledLifetimeManager());
            Container.RegisterType<IViewModel, DraughtViewModel>("DraughtViewModel", new ContainerControlledLifetimeManager());
            Container.RegisterType<object, DeckLoadingView>("DeckLoadingView", new ContainerControlledLifetimeManager());
            Container.RegisterType<IViewModel, DeckLoadingViewModel>("DeckLoadingViewModel", new ContainerControlledLifetimeManager());
            Container.RegisterType<object, SteelCoilView>("SteelCoilView", new ContainerControlledLifetimeManager());
            Container.RegisterType<IViewModel, SteelCoilViewModel>("SteelCoilViewModel", new ContainerControlledLifetimeManager());
            Container.RegisterType<object, BowImpactView>("BowImpactView", new ContainerControlledLifetimeManager());
            Container.RegisterType<IViewModel, BowImpactViewModel>("BowImpactViewModel", new ContainerControlledLifetimeManager());

            // The graphics and Eyeshot views and their view models are singletons as well.
            Container.RegisterType<object, LoadsGraphicsView>("LoadsGraphicsView", new ContainerControlledLifetimeManager());
            Container.RegisterType<IViewModel, LoadsGraphicsViewModel>("LoadsGraphicsViewModel", new ContainerControlledLifetimeManager());
            Container.RegisterType<object, LoadsEyeshotView>("LoadsEyeshotView", new ContainerControlledLifetimeManager());
            Container.RegisterType<IViewModel, LoadsEyeshotViewModel>("LoadsEyeshotViewModel", new ContainerControlledLifetimeManager());
            // Registered against ILoadCaseView rather than object, so it is found only when that
            // interface is requested with this name; this and the registrations after it are
            // transient.
            Container.RegisterType<ILoadCaseView, LoadCaseDetailsView>("LoadCaseDetailsView");
            Container.RegisterType<IViewModel, LoadCaseDetailsViewModel>("LoadCaseDetailsViewModel");
            Container.RegisterType<object, HatchCoverLoadsView>("HatchCoverLoadsView");
            Container.RegisterType<IViewModel, HatchCoverLoadsViewModel>("HatchCoverLoadsViewModel");
            Container.RegisterType<object, HullGirderLocalLoadsView>("HullGirderLocalLoadsView");
            Container.RegisterType<IViewModel, HullGirderLocalLoadsViewModel>("HullGirderLocalLoadsViewModel");

            #endregion

        }
    }
}
