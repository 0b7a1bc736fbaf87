/*
 * Wires the FE model screens into the Unity container and Prism regions: Initialize maps each
 * view, view model and service to the container, mostly under a string name, and hands three views
 * to regions for view discovery. A name is the lookup key, so code that resolves one of these
 * types must use the same string and the same requested type (object, Window, IViewModel or a
 * specific interface). Where several interfaces of one class share a name under a
 * container-controlled lifetime, they resolve to one shared instance. Registrations with no
 * lifetime manager give a new object on every resolve.
 */
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.FEModelModule.SharedServices;
using Csrs.FEModelModule.ViewModel;
using Csrs.FEModelModule.Views;
using Csrs.Stage2.Common.SelectionInterfaces;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System.Windows;
using Csrs.Common.Interfaces;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.FEModelModule
{
    /// <summary>
    /// Container and RegionManager, used throughout Initialize, are not declared here and are
    /// reached through BaseModule.
    /// </summary>
    internal class FEModelModule : BaseModule
    {
        public FEModelModule()
            : base()
        {
        }


        public override void Initialize()
        {

            // The base class is initialised before any registration below is made.
            base.Initialize();


            //FE Model and Import FE model register type

            Container.RegisterType<object, FEModelView>("FEModelView", new ContainerControlledLifetimeManager());

            // Unlike the singleton FEModelView above, the import dialog has no lifetime manager,
            // so each resolve builds a fresh dialog.
            Container.RegisterType<object, ImportFEModelDialog>("ImportFEModelView");

            Container.RegisterType<IViewModel, ImportFEModelDialogViewModel>("ImportFEModelDialogViewModel");

            //AddModel service and add model view register type

            Container.RegisterType<object, AddModelView>("AddModelView");

            Container.RegisterType<IViewModel, AddModelViewModel>("AddModelViewModel");

            // Unity 5 keeps a lifetime per registration: the concrete type's own registration carries
            // the one below, shared by every mapping of this name (here and for the tree and frame screens).
            Container.RegisterType<AddModelViewModel>("AddModelViewModel", new ContainerControlledLifetimeManager());

            // Because this mapping uses the same name as the IViewModel and concrete
            // registrations, asking for IGTDeleteModel or IViewModel by "AddModelViewModel" yields
            // the same AddModelViewModel object.
            Container.RegisterType<Stage2.Common.ViewInterfaces.IGTDeleteModel, AddModelViewModel>("AddModelViewModel",
                new ContainerControlledLifetimeManager());



            //Frame properties register type

            Container.RegisterType<object, FramePropertiesView>("FramePropertiesView");

            // FramePropertiesViewModel is mapped under one name to IViewModel, to the concrete
            // type and, further down, to IFrameGroupTreeInteractions, so all three requests share
            // one instance.
            Container.RegisterType<IViewModel, FramePropertiesViewModel>("FramePropertiesViewModel",
                new ContainerControlledLifetimeManager());
            Container.RegisterType<FramePropertiesViewModel>("FramePropertiesViewModel", new ContainerControlledLifetimeManager());

            //FE Model navigation view

            Container.RegisterType<object, FEModelNavigationView>("FEModelNavigationView", new ContainerControlledLifetimeManager());

            //FE local Model navigation view
            Container.RegisterType<object, FELocalModelNavigationView>("FELocalModelNavigationView", new ContainerControlledLifetimeManager());

            //Group Tree view

            Container.RegisterType<Stage2.Common.ViewInterfaces.IModelTreeView, ModelTreeView>("ModelTreeView", new ContainerControlledLifetimeManager());

            // IViewModel and IGroupTreeService both resolve by "ModelTreeViewModel" to one shared
            // ModelTreeViewModel, so the tree view's model and the group tree service are the same
            // object.
            Container.RegisterType<IViewModel, ModelTreeViewModel>("ModelTreeViewModel", new ContainerControlledLifetimeManager());
            Container.RegisterType<ModelTreeViewModel>("ModelTreeViewModel", new ContainerControlledLifetimeManager());

            Container.RegisterType<Stage2.Common.ViewInterfaces.IGroupTreeService, ModelTreeViewModel>("ModelTreeViewModel",
                new ContainerControlledLifetimeManager());

            //Import groups register type

            Container.RegisterType<IImportGroupsView, ImportGroupsView>("ImportGroupsView");

            Container.RegisterType<IViewModel, ImportGroupsViewModel>("ImportGroupsViewModel");

            //Mesh quality check view

            Container.RegisterType<Window, CheckMeshQualityView>("CheckMeshQualityView");

            Container.RegisterType<IViewModel, CheckMeshQualityViewModel>("CheckMeshQualityViewModel");

            //Task view FE Model
            Container.RegisterType<object, FEModelTaskView>("FEModelTaskView", new ContainerControlledLifetimeManager());

            // The task view model is reachable by one name as the concrete type, IViewModel and
            // INavigation. The INavigation mapping sets no lifetime of its own and relies on the
            // concrete registration here for its sharing.
            Container.RegisterType<FEModelTaskViewModel>("FEModelModuleTaskNavigation", new ContainerControlledLifetimeManager());

            Container.RegisterType<IViewModel, FEModelTaskViewModel>("FEModelModuleTaskNavigation", new ContainerControlledLifetimeManager());

            Container.RegisterType<INavigation, FEModelTaskViewModel>("FEModelModuleTaskNavigation");

            //FE local Task view FE Model
            Container.RegisterType<FELocalModelTaskViewModel>("FELocalModelModuleTaskNavigation", new ContainerControlledLifetimeManager());

            // Same three-way mapping as the FE model task view model, under its own name, so the
            // local task view model is a separate instance from the FE one.
            Container.RegisterType<IViewModel, FELocalModelTaskViewModel>("FELocalModelModuleTaskNavigation", new ContainerControlledLifetimeManager());

            Container.RegisterType<INavigation, FELocalModelTaskViewModel>("FELocalModelModuleTaskNavigation");

            //Navigation view FE Model
            RegionManager.RegisterViewWithRegion("OutlookBarTaskItems", typeof(FEModelNavigationView));

            // Prism view discovery adds an instance of each registered type to the named region
            // once that region exists. Both navigation views go into the same OutlookBarTaskItems
            // region.
            RegionManager.RegisterViewWithRegion("OutlookBarTaskItems", typeof(FELocalModelNavigationView));

            RegionManager.RegisterViewWithRegion("ModelTreeRegion", typeof(ModelTreeView));


            //TankDetectionShellView register type

            Container.RegisterType<object, TankDetectionShellView>("TankDetectionShellView");

            // Tank detection shell view and view model are transient, so each resolve starts from
            // a new object with no state carried over.
            Container.RegisterType<IViewModel, TankDetectionShellViewViewModel>("TankDetectionShellViewViewModel");

            //TankVolumeView
            Container.RegisterType<object, TankVolumeView>("TankVolumeView");

            Container.RegisterType<IViewModel, TankVolumeViewViewModel>("TankVolumeViewViewModel");

            //DefineTransSectionView

            Container.RegisterType<object, DefineTransSectionView>("DefineTransSectionView");

            Container.RegisterType<IViewModel, DefineTransSectionViewModel>("DefineTransSectionViewModel");

            // One class, FEModelNavigationViewModel, is registered under two names. Since the
            // lifetime is kept per registration, "FEModelModuleModuleNavigation" and
            // "FELocalModelModuleModuleNavigation" each resolve to their own separate instance.
            Container.RegisterType<FEModelNavigationViewModel>("FEModelModuleModuleNavigation", new ContainerControlledLifetimeManager());

            Container.RegisterType<INavigation, FEModelNavigationViewModel>("FEModelModuleModuleNavigation");

            Container.RegisterType<IViewModel, FEModelNavigationViewModel>("FEModelModuleModuleNavigation");

            Container.RegisterType<FEModelNavigationViewModel>("FELocalModelModuleModuleNavigation", new ContainerControlledLifetimeManager());

            Container.RegisterType<INavigation, FEModelNavigationViewModel>("FELocalModelModuleModuleNavigation");

            Container.RegisterType<IViewModel, FEModelNavigationViewModel>("FELocalModelModuleModuleNavigation");

            // This is the only unnamed registration here, so IAddModelSharedService is found by
            // type alone, and every consumer gets the one container-held instance.
            Container.RegisterType<IAddModelSharedService, AddModelSharedService>(new ContainerControlledLifetimeManager());

            //Empty grid
            Container.RegisterType<object, EmptyGridView>("EmptyGridView");

            //Element view
             Container.RegisterType<object, ElementAttributesView>("ElementAttributesView");

             Container.RegisterType<IViewModel, ElementAttributesViewModel>("ElementAttributesViewModel");


            //Boundary Conditions view

            Container.RegisterType<object, BoundaryConditionsView>("BoundaryConditionsView");

            // The boundary conditions view model is transient while its task validator below is a
            // container singleton, so successive view models all see the same validator.
            Container.RegisterType<IViewModel, BoundaryConditionsViewModel>("BoundaryConditionsViewModel");

            Container.RegisterType<ITaskValidator, BoundaryConditionsTaskValidator>("BoundaryConditionsTaskValidator",new ContainerControlledLifetimeManager());

            //Notification sync to update group tree and plots.
            Container.RegisterType<IGroupsTreeSync, SelectionSynchronizer>("GroupsTanksSync",
                new ContainerControlledLifetimeManager());

            // Transient, so each request for IAddGroupView builds a new AddGroupTreeNodeView.
            Container.RegisterType<IAddGroupView, AddGroupTreeNodeView>("AddGroupTreeNodeView");




            //Mediators for group tree actions
            Container.RegisterType<IGTFineMeshServices, GroupTreeFMServices>("GroupTreeFMServices");

            //Task mediator for elements find fine mesh
            Container.RegisterType<IGroupTreeOperationsMediator, GroupTreeFMServices>("FineMeshGTOperations");



            // The group tree services have no lifetime manager and use a different name per
            // interface. Resolving IGTFatigueScrnServices and IGroupTreeOperationsMediator
            // therefore gives two unrelated objects, not one shared instance.
            Container.RegisterType<IGTFatigueScrnServices, GroupTreeFatigueScrnServices>("GroupTreeFatigueScrnServices");

            Container.RegisterType<IGroupTreeOperationsMediator, GroupTreeFatigueScrnServices>("FatigueScrnGTOperations");

            Container.RegisterType<IGTFatigueAssessmentServices, GroupTreeFtAssessmentservices>("GroupTreeFtAssessmentservices");

            // IGroupTreeOperationsMediator now has four named registrations (fine mesh, fatigue
            // screening, fatigue assessment and frame group), and the caller picks one by its
            // name.
            Container.RegisterType<IGroupTreeOperationsMediator, GroupTreeFtAssessmentservices>("FatigueAssessmentGTOperations");
            Container.RegisterType<IGroupTreeOperationsMediator, FrameGroupOperationsMediator>("FrameGroupOperationsMediator");
            // Completes the shared FramePropertiesViewModel registrations: this mapping uses the
            // same name and lifetime as those above, so group tree frame interactions reach the
            // same view model instance.
            Container.RegisterType<IFrameGroupTreeInteractions, FramePropertiesViewModel>("FramePropertiesViewModel", new ContainerControlledLifetimeManager());


            //Fine mesh FE Model view

            Container.RegisterType<object, FineMeshFEModelView>("FineMeshFEModelView");

            Container.RegisterType<IViewModel, FineMeshFEModelViewModel>("FineMeshFEModelViewModel");

            //FE Local Model view
            //Import FE model register type

            Container.RegisterType<Window, ImportFELocalModelView>("ImportFELocalModelView");

            // The matching view is registered as Window rather than object, so it must be resolved
            // as Window under "ImportFELocalModelView".
            Container.RegisterType<IViewModel, ImportFELocalModelDialogViewModel>("ImportFELocalModelDialogViewModel");

            //FELocal Model Loads View
            Container.RegisterType<Window, FELocalModelLoadsView>("FELocalModelLoadsView");

            // Like the import dialog, the loads view is mapped to Window, and its view model is
            // transient.
            Container.RegisterType<IViewModel, FELocalModelLoadsViewModel>("FELocalModelLoadsViewModel");

            //TankDetectionLocalView

            Container.RegisterType<object, TankDetectionLocalView>("TankDetectionLocalView");

            // Local tank detection view and view model are both transient.
            Container.RegisterType<IViewModel, TankDetectionLocalViewModel>("TankDetectionLocalViewModel");

            //New WINDOW for Element Mapping
            Container.RegisterType<object, ElementsMappingView>("ElementsMappingView");

            // Transient pair for element mapping; each resolve produces a new view and view model.
            Container.RegisterType<IViewModel, ElementsMappingViewModel>("ElementsMappingViewModel");

        }
    }
}
