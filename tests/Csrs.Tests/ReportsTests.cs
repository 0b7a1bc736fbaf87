using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.ReportUIModule.ViewModel;
using Csrs.Tests.Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Xunit;
using CommonAppContext = Csrs.Common.AppContext;

namespace Csrs.Tests
{
    /// <summary>
    /// 015 reports: the report task tree of a project and the report option screens, through
    /// the navigation mediator and the view models as the report module registers them.
    /// </summary>
    [Collection("Common")]
    public class ReportsTests
    {
        private static IUnityContainer RegisterReportModule(Root root)
        {
            IUnityContainer container = CommonSetup.Container();
            container.RegisterInstance(typeof(Root), "Root", root);
            container.RegisterInstance<IRegionManager>(new RegionManager());
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterType<ReportNavigationViewModel>("ReportUIModuleModuleNavigation", new ContainerControlledLifetimeManager());
            container.RegisterType<INavigation, ReportNavigationViewModel>("ReportUIModuleModuleNavigation");
            container.RegisterType<ReportTaskViewModel>("ReportUIModuleTaskNavigation", new ContainerControlledLifetimeManager());
            container.RegisterType<INavigation, ReportTaskViewModel>("ReportUIModuleTaskNavigation");
            return container;
        }

        [Fact]
        public void ReportTaskTreeListsTheProjectsReportTasksAndSelectsTheFirst()
        {
            var root = new Root();
            root.ProjectModel.ProjectName.Value = "Bulker 82k";
            IUnityContainer container = RegisterReportModule(root);
            CommonAppContext.Current.ShipType = ShipType.BulkCarrier;

            // The report navigation item opens the module on its basic data task.
            Assert.True(new NavigationMediator().NavigateToTask(CsrsModule.ReportUIModule, CsrsTask.ReportBasicData, null));

            var tasks = container.Resolve<ReportTaskViewModel>("ReportUIModuleTaskNavigation");
            ReportTreeModel tree = tasks.GetNavigationModels().Single();
            Assert.Equal("Bulker 82k", tree.ProjectName);
            Assert.Equal(new[] { "Basic Data", "FE Model", "Loads", "Strength Assessment", "Fatigue Assessment" }, tree.ReportNodeModel.Select(n => n.DisplayText));
            Assert.Equal(new[] { "ReportFEModel", "ReportElemAttributes", "ReportFrameProperties", "ReportBoundaryConditions" }, tree.ReportNodeModel[1].GroupTreeItems.Select(t => t.TaskId));
            Assert.Equal(18, tree.ReportNodeModel.Sum(n => n.GroupTreeItems.Count));
            Assert.Equal("ReportBasicData", tasks.TaskID);
            Assert.Equal(new[] { "ReportBasicData" }, tree.ReportNodeModel.SelectMany(n => n.GroupTreeItems).Where(t => t.Selected).Select(t => t.TaskId));
            Assert.True(container.Resolve<ReportNavigationViewModel>("ReportUIModuleModuleNavigation").IsSelected);
        }
    }
}
