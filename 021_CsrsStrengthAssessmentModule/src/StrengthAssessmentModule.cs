/*
 * Registers the strength assessment module's views, view models, tree mediators, validator and
 * solver with the Unity container, mostly under string names that other code uses to resolve them.
 * Views are mapped to object and view models to IViewModel, so callers resolve them by name rather
 * than by their concrete type. Registrations without a lifetime manager give a new instance on
 * each resolve, while those with ContainerControlledLifetimeManager keep one instance for the
 * container. The navigation view is also attached to the OutlookBarTaskItems region.
 */
using Csrs.Common.Base;
using Csrs.StrengthAssessmentModule.Utilities;
using Csrs.StrengthAssessmentModule.ViewModel;
using Csrs.StrengthAssessmentModule.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.StrengthAssessmentModule
{
    /// <summary>
    /// Prism module whose whole job is the registrations made in Initialize.
    /// </summary>
    public class StrengthAssessmentModule : BaseModule
    {
        public StrengthAssessmentModule()
        {

        }

        public override void Initialize()
        {
            // Runs the base module's setup before any registration below, which all use the
            // inherited Container and _regionManager.
            base.Initialize();
            // No lifetime manager is given, so each resolve of object with the name
            // "PanelOpeningView" builds a new view.
            Container.RegisterType<object, PanelOpeningView>("PanelOpeningView");
            Container.RegisterType<object, OpeningDefinition>("OpeningDefinition");
            Container.RegisterType<object, ShowDetail>("ShowDetail");
            // Resolving IViewModel with the name "PanelOpeningViewModel" returns one instance for
            // the container, not a new one each time.
            Container.RegisterType<Common.Interfaces.IViewModel, PanelOpeningViewModel>("PanelOpeningViewModel", new ContainerControlledLifetimeManager());
            // Unity 5 keeps a lifetime per registration: the opening definition screen resolves it by its
            // own type to hear the shown panel opening screen, so that registration carries the one instance.
            Container.RegisterType<PanelOpeningViewModel>("PanelOpeningViewModel", new ContainerControlledLifetimeManager());
            // Transient, so each opening definition screen gets its own view model.
            Container.RegisterType<Common.Interfaces.IViewModel, OpeningDefinitionViewModel>("OpeningDefinitionViewModel");

            // Register Copy Definition
            Container.RegisterType<object, Views.CopyDefinitionDialog>("CopyDefinition");
            Container.RegisterType<Common.Interfaces.IViewModel, CopyDefinitionDialogViewModel>("CopyDefinitionDialogViewModel");

            // Register Panel Buckling
            Container.RegisterType<object, PanelBucklingView>("PanelBucklingView");
            Container.RegisterType<Common.Interfaces.IViewModel, PanelBucklingViewModel>("PanelBucklingViewModel");

            // Register Quick Buckling
            Container.RegisterType<object, QuickBucklingView>("QuickBucklingView");
            Container.RegisterType<Common.Interfaces.IViewModel, QuickBucklingViewModel>("QuickBucklingViewModel");

            // Register Evaluation Range Dialog
            Container.RegisterType<object, EvaluationRangeDialog>("EvaluationRangeDialog");
            Container.RegisterType<Common.Interfaces.IViewModel, EvaluationRangeDialogViewModel>("EvaluationRangeDialogViewModel");

            // Register Strength Assessment Navigation
            Container.RegisterType<object, StrengthAssessmentNavigationView>("StrengthAssessmentNavigationView",new ContainerControlledLifetimeManager());
            // The region manager creates this view by its type when the OutlookBarTaskItems region
            // is shown.
            this._regionManager.RegisterViewWithRegion("OutlookBarTaskItems", typeof(StrengthAssessmentNavigationView));
            // Only this concrete-type registration has a container-controlled lifetime; the
            // INavigation and IViewModel mappings below under the same name have no lifetime
            // manager of their own.
            Container.RegisterType<StrengthAssessmentNavigationViewModel>("StrengthAssessmentModuleModuleNavigation", new ContainerControlledLifetimeManager());
            Container.RegisterType<Common.Interfaces.INavigation, StrengthAssessmentNavigationViewModel>("StrengthAssessmentModuleModuleNavigation");
            Container.RegisterType<Common.Interfaces.IViewModel, StrengthAssessmentNavigationViewModel>("StrengthAssessmentModuleModuleNavigation");

            // Register Strength Assessment Task Navigation
            Container.RegisterType<object, StrengthAssessmentTaskView>("StrengthAssessmentTaskView",new ContainerControlledLifetimeManager());
            // Unlike the module navigation, both the concrete type and the IViewModel mapping keep
            // one instance here, while the INavigation mapping has no lifetime manager.
            Container.RegisterType<StrengthAssessmentTaskViewModel>("StrengthAssessmentModuleTaskNavigation", new ContainerControlledLifetimeManager());
            Container.RegisterType<Common.Interfaces.IViewModel, StrengthAssessmentTaskViewModel>("StrengthAssessmentModuleTaskNavigation", new ContainerControlledLifetimeManager());
            Container.RegisterType<Common.Interfaces.INavigation, StrengthAssessmentTaskViewModel>("StrengthAssessmentModuleTaskNavigation");
            
            // Register Yielding Evaluation
            Container.RegisterType<object, YieldingEvaluationView>("YieldingEvaluationView");
            Container.RegisterType<Common.Interfaces.IViewModel, YieldingEvaluationViewModel>("YieldingEvaluationViewModel");

            // Screening for FineMeshScreening.
            Container.RegisterType<object, FineMeshScreeningView>("FineMeshScreeningView");
            Container.RegisterType<Common.Interfaces.IViewModel, FineMeshScreeningViewModel>("FineMeshScreeningViewModel");

            // Register Column Buckling
            Container.RegisterType<object, ColumnBucklingView>("ColumnBucklingView");
            // Kept as one instance, so every ColumnBucklingView resolved from this container
            // receives this same view model through its Dependency-attributed ViewModel property.
            Container.RegisterType<Common.Interfaces.IViewModel, ColumnBucklingViewModel>("ColumnBucklingViewModel",new ContainerControlledLifetimeManager());
            // Two mediators share one interface and are told apart only by their names, for folder
            // and group operations.
            Container.RegisterType<DataModel.Entities.IGroupTreeOperationsMediator, ColumnBucklingFolderOperationsMediator>("ColumnBucklingFolderOperationsMediator");
            Container.RegisterType<DataModel.Entities.IGroupTreeOperationsMediator, ColumnBucklingGroupOperationsMediator>("ColumnBucklingGroupOperationsMediator");
            // The solver the column buckling evaluation runs (a stand-in: stubs/OptiStruct).
            Container.RegisterType<Stage2.Common.IColumnBucklingEvaluation, OptiStructStandIn.ColumnBucklingSolver>();
            // Unlike the transient IViewModel mapping of the same class, this mapping keeps one
            // instance for the container.
            Container.RegisterType<Stage2.Common.ViewInterfaces.IFineMeshGroupTreeInteractions, ViewModel.FineMeshScreeningViewModel>("FineMeshScreeningViewModel", new ContainerControlledLifetimeManager());

            // Register FE Validator
            Container.RegisterType<Common.Interfaces.IFEValidator, FEValidator>("FEValidator", new ContainerControlledLifetimeManager());

            // Register Yielding Evaluation Local

            Container.RegisterType<object, Views.Yielding.YieldingEvaluationLocal>("YieldingEvaluationLocalView");

            // Register TextBucklingView.
            Container.RegisterType<System.Windows.Window, TextBucklingView>("TextBucklingView");

        }
    }
}
