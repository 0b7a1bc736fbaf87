using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.MiscellaneousModule.ViewModel;
using Csrs.Tests.Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System.Linq;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 011 miscellaneous module: the module and task navigation as the
    /// modules register them, through the navigation mediator.
    /// </summary>
    [Collection("Common")]
    public class MiscellaneousTests
    {
        /// <summary>
        /// The module's navigation item and task list under the names the module registers them
        /// by (the task list needs the navigation mediator).
        /// </summary>
        private static void RegisterModule(string module, INavigation navigation, TaskNavigationViewModel tasks)
        {
            CommonSetup.RegisterRoot();
            IUnityContainer container = CommonSetup.Container();
            container.RegisterInstance<INavigation>(module + "ModuleNavigation", navigation);
            container.RegisterInstance<INavigation>(module + "TaskNavigation", tasks);
        }

        /// <summary>
        /// Choosing a task of the module makes the module current and shows the task's screen
        /// (the dependency table's view of the task); a task the module has not is refused and
        /// shows nothing.
        /// </summary>
        [Fact]
        public void TaskSelection_SelectsTheModuleAndShowsTheTasksScreen()
        {
            var mediator = new NavigationMediator();
            var tasks = new MiscellaneousTaskViewModel(new RegionManager(), new EventAggregator(), mediator);
            RegisterModule("MiscellaneousModule", new MiscellaneousNavigationViewModel(new RegionManager(), new EventAggregator()), tasks);

            tasks.ViewCommand.Execute("MiscellaneousModule,RelativeDisplacement");
            Assert.Equal("MiscellaneousModule", Csrs.Common.AppContext.Current.CurrentModule);
            Assert.Equal("RelativeDisplacementView", GlobalParameters.Instance.CurrentView);
            tasks.ViewCommand.Execute("MiscellaneousModule,BatchReRun");
            Assert.Equal("BatchReRunView", GlobalParameters.Instance.CurrentView);

            GlobalParameters.Instance.CurrentView = null;
            Assert.False(mediator.SelectTask("MiscellaneousModule", "NoSuchTask"));
            Assert.Null(GlobalParameters.Instance.CurrentView);
        }

        /// <summary>
        /// New group from the group tree: the name dialog's name becomes a relative displacement
        /// group of the folder, where the batch calculation reads the folder's groups.
        /// </summary>
        [Fact]
        public void RelativeDisplacement_LaunchAddNewPutsTheNamedGroupInTheFolder()
        {
            CommonSetup.RegisterRoot();
            CommonSetup.Container().RegisterInstance<IAddGroupView>("AddGroupTreeNodeView", new FatigueTests.TypingAddGroupView("BH-12"));
            var folder = new RelDispFolderDefinition { GroupName = "Cargo hold 3" };
            IRelDispGTInteractions vm = new RelativeDisplacementViewModel(new RegionManager(), new EventAggregator());

            vm.LaunchAddNew(folder);

            RelDispGroup group = Assert.IsType<RelDispGroup>(folder.ChildGroups.Single());
            Assert.Equal("BH-12", group.GroupName);
            Assert.Same(folder, group.Parent);
        }
    }
}
