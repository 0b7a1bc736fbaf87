using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.LoadsModule.ViewModels;
using Csrs.ReportUIModule.View;
using Csrs.ReportUIModule.ViewModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule
{
    /// <summary>
    /// ReportUIModule
    /// </summary>
    public class ReportUIModule : BaseModule
    {
        /// <summary>
        /// Takes no arguments, so it can be built without any constructor injection.
        /// </summary>
        public ReportUIModule()
        { }

        private IUnityContainer container => Container;

        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialize()
        {
            // Runs before anything else because RegionManager and container are inherited from
            // BaseModule and are used right after this call.
            base.Initialize();

            //Register views with regions
            this.RegionManager.RegisterViewWithRegion("OutlookBarTaskItems", typeof(ReportNavigationView));

            #region Data Options View Models
            //View Models
            container.RegisterType<ReportNavigationViewModel>("ReportUIModuleModuleNavigation", new ContainerControlledLifetimeManager());
            // The interface mappings reuse the exact name of the singleton registration above.
            // Unity then resolves INavigation and IViewModel under this name to that same named
            // ReportNavigationViewModel instance. If the names drifted apart, each interface would
            // build its own separate instance.
            container.RegisterType<INavigation, ReportNavigationViewModel>("ReportUIModuleModuleNavigation");
            container.RegisterType<IViewModel, ReportNavigationViewModel>("ReportUIModuleModuleNavigation");

            // Same pattern as the navigation view model: one shared ReportTaskViewModel behind
            // both INavigation and IViewModel, keyed by "ReportUIModuleTaskNavigation".
            container.RegisterType<ReportTaskViewModel>("ReportUIModuleTaskNavigation", new ContainerControlledLifetimeManager());
            container.RegisterType<INavigation, ReportTaskViewModel>("ReportUIModuleTaskNavigation");
            container.RegisterType<IViewModel, ReportTaskViewModel>("ReportUIModuleTaskNavigation");

            //Data Options 
            container.RegisterType<object, ReportBasicDataSelectionView>("ReportBasicDataSelectionView");
            // Views are registered as object under their own type name so that Prism region
            // navigation can resolve them by that string. Renaming a view key breaks any
            // navigation request that still uses the old name. The view models are singletons, so
            // option choices made on a screen persist when the user navigates away and back.
            container.RegisterType<ReportBasicDataSelectionViewModel>("ReportBasicDataSelectionViewModel", new ContainerControlledLifetimeManager());
            // This mapping has no lifetime manager of its own. It relies on the name matching the
            // singleton registration on the line above, and that pairing is repeated for every
            // options screen below.
            container.RegisterType<IViewModel, ReportBasicDataSelectionViewModel>("ReportBasicDataSelectionViewModel");

            //FE Model Options 
            // The eight option views on obfuscated holders are out of the build (see the csproj); they wait behind REPORT_OPTION_VIEWS.
#if REPORT_OPTION_VIEWS
            container.RegisterType<object, ReportFEModelOptionsView>("ReportFEModelOptionsView");
#endif
            container.RegisterType<ReportFEModelViewModel>("ReportFEModelViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportFEModelViewModel>("ReportFEModelViewModel");

            //Elem and Attributes Options 
#if REPORT_OPTION_VIEWS
            container.RegisterType<object, ReportElemAttributesOptionsView>("ReportElemAttributesOptionsView");
#endif
            container.RegisterType<ReportElemAttributesOptionsViewModel>("ReportElemAttributesOptionsViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportElemAttributesOptionsViewModel>("ReportElemAttributesOptionsViewModel");

            //Tank Info Options 
            container.RegisterType<object, ReportTankInfoOptionsView>("ReportTankInfoOptionsView");
            container.RegisterType<ReportTankInfoOptionsViewModel>("ReportTankInfoOptionsViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportTankInfoOptionsViewModel>("ReportTankInfoOptionsViewModel");

            //Frame info Options
            container.RegisterType<object, ReportFrameInfoOptionsView>("ReportFrameInfoOptionsView");
            // The view key says FrameInfo while the view model key says FrameProperties. The two
            // are looked up independently, so each name must stay as it is.
            container.RegisterType<ReportFramePropertiesOptionsViewModel>("ReportFramePropertiesOptionsViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportFramePropertiesOptionsViewModel>("ReportFramePropertiesOptionsViewModel");

            //Boundary Conditions Options
#if REPORT_OPTION_VIEWS
            container.RegisterType<object, ReportBoundaryConditionsOptionsView>("ReportBoundaryConditionsOptionsView");
#endif
            container.RegisterType<ReportBoundaryConditionsOptionsViewModel>("ReportBoundaryConditionsOptionsViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportBoundaryConditionsOptionsViewModel>("ReportBoundaryConditionsOptionsViewModel");

            //Loads Summary Table Options
            container.RegisterType<object, ReportLoadsView>("ReportLoadsView");
            container.RegisterType<ReportLoadsOptionsViewModel>("ReportLoadsOptionsViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportLoadsOptionsViewModel>("ReportLoadsOptionsViewModel");

            //LDCs Tables Options
            container.RegisterType<object, ReportLDCsOptionsView>("ReportLDCsOptionsView");
            container.RegisterType<ReportLDCsOptionsViewModel>("ReportLDCsOptionsViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportLDCsOptionsViewModel>("ReportLDCsOptionsViewModel");

            //Local Loads Options
            container.RegisterType<object, ReportLocalLoadsOptionsView>("ReportLocalLoadsOptionsView");
            container.RegisterType<ReportLocalLoadsOptionsViewModel>("ReportLocalLoadsOptionsViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportLocalLoadsOptionsViewModel>("ReportLocalLoadsOptionsViewModel");

            //Hull Girder Targets
            container.RegisterType<object, ReportHullGirderTargetsView>("ReportHullGirderTargetsView");
            // Same name-matched singleton pattern as the screens above: the IViewModel mapping
            // below shares the one ReportHullGirderTargetsViewModel instance.
            container.RegisterType<ReportHullGirderTargetsViewModel>("ReportHullGirderTargetsViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportHullGirderTargetsViewModel>("ReportHullGirderTargetsViewModel");

            //Hull Girder Loads
            container.RegisterType<object, ReportHullGirderLoadsView>("ReportHullGirderLoadsView");
            container.RegisterType<ReportHullGirderLoadsViewModel>("ReportHullGirderLoadsViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportHullGirderLoadsViewModel>("ReportHullGirderLoadsViewModel");

            //Hull Girder Loads for Reports
            container.RegisterType<IViewModel, HullGirderLoadsViewModel>("HullGirderLoadsViewModelForReports");

            //Strength Assessment
            container.RegisterType<object, ReportStrengthAssessView>("ReportStrengthAssessView");
            // The strength assessment screen follows the same pairing. Its IViewModel mapping
            // resolves to this single named instance.
            container.RegisterType<ReportStrengthAssessViewModel>("ReportStrengthAssessViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportStrengthAssessViewModel>("ReportStrengthAssessViewModel");

            //Report Group Tree Helper
            container.RegisterType<ReportGroupTreeHelper>(new ContainerControlledLifetimeManager());

            //Panel Attributes
            container.RegisterType<object, ReportPanelAttributesView>("ReportPanelAttributesView");
            container.RegisterType<ReportPanelAttributesViewModel>("ReportPanelAttributesViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportPanelAttributesViewModel>("ReportPanelAttributesViewModel");

            //Yielding
            container.RegisterType<object, ReportYieldingOptionsView>("ReportYieldingOptionsView");
            container.RegisterType<ReportYieldingViewModel>("ReportYieldingViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportYieldingViewModel>("ReportYieldingViewModel");

            //PanelBuckling
            container.RegisterType<object, ReportPanelBucklingView>("ReportPanelBucklingView");
            container.RegisterType<ReportPanelBucklingViewModel>("ReportPanelBucklingViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportPanelBucklingViewModel>("ReportPanelBucklingViewModel");

            //ColumnBuckling
#if REPORT_OPTION_VIEWS
            container.RegisterType<object, ReportColumnBucklingView>("ReportColumnBucklingView");
#endif
            container.RegisterType<ReportColumnBucklingViewModel>("ReportColumnBucklingViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportColumnBucklingViewModel>("ReportColumnBucklingViewModel");

            //Report FM Screening Options
#if REPORT_OPTION_VIEWS
            container.RegisterType<object, ReportFMScreeningOptionsView>("ReportFMScreeningOptionsView");
#endif
            container.RegisterType<ReportFMScreeningViewModel>("ReportFMScreeningViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportFMScreeningViewModel>("ReportFMScreeningViewModel");

            //Report Fatigue Assess Options
#if REPORT_OPTION_VIEWS
            container.RegisterType<object, ReportFatigueAssessView>("ReportFatigueAssessView");
#endif
            container.RegisterType<ReportFatigueAssessViewModel>("ReportFatigueAssessViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportFatigueAssessViewModel>("ReportFatigueAssessViewModel");

            //Report Fatigue Screening Options
#if REPORT_OPTION_VIEWS
            container.RegisterType<object, ReportFatigueScreeningOptionsView>("ReportFatigueScreeningOptionsView");
#endif
            // The view model key uses the shortened "FatScreening" while the view key spells out
            // "FatigueScreeningOptions". Callers must use each name exactly.
            container.RegisterType<ReportFatScreeningViewModel>("ReportFatScreeningViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportFatScreeningViewModel>("ReportFatScreeningViewModel");

            //Report Fatigue Assess Evaluation
#if REPORT_OPTION_VIEWS
            container.RegisterType<object, ReportFatigueAssessEvaluationView>("ReportFatigueAssessEvaluationView");
#endif
            container.RegisterType<ReportFatigueAssessEvaluationViewModel>("ReportFatigueAssessEvaluationViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportFatigueAssessEvaluationViewModel>("ReportFatigueAssessEvaluationViewModel");

            //Report Outputs
            container.RegisterType<object, ReportMainView>("ReportMainView");
            // Unlike ReportMainView, the progress screen has a singleton view model and a
            // singleton ReportProgressModel. Everything that resolves "ReportProgressModel"
            // therefore shares one progress state.
            container.RegisterType<object, ReportProgressView>("ReportProgressView");
            container.RegisterType<ReportProgressViewModel>("ReportProgressViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, ReportProgressViewModel>("ReportProgressViewModel");
            container.RegisterType<ReportProgressModel>("ReportProgressModel", new ContainerControlledLifetimeManager());

            //Graphics
            container.RegisterType<object, Graphics>("Graphics");
            container.RegisterType<GraphicsViewModel>("GraphicsViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, GraphicsViewModel>("GraphicsViewModel");
            // The three chart views are keyed by name, and several of those keys differ from the
            // type names (for example ChartSF is registered as "ChartSFView").
            container.RegisterType<object, ChartSF>("ChartSFView");
            container.RegisterType<object, Chart>("ChartView");
            container.RegisterType<object, ChartHGL>("ChartHGLView");
            // Transient on purpose: every resolution of "ChartViewModel" creates a new instance.
            // This applies both directly and through the IViewModel mapping below, so separate
            // charts do not share state. Switching this to the container-controlled lifetime would
            // make all charts share one view model.
            container.RegisterType<ChartViewModel>("ChartViewModel", new TransientLifetimeManager());
            // Resolves through the transient registration above because the name is the same, so
            // this mapping also yields a new ChartViewModel each time.
            container.RegisterType<IViewModel, ChartViewModel>("ChartViewModel");

            #endregion
        }
    }
}
