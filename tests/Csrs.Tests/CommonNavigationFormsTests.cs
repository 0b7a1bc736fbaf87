/*
 * Tests how the navigation mediator resolves each module's navigations from the shared container.
 * Each module gets one module navigation and one task navigation, registered under the module name
 * followed by "ModuleNavigation" or "TaskNavigation". The mediator remembers the last module and
 * view it navigated to. Setting a selection drives the task navigations of both the old and the
 * new module.
 */
using Csrs.Common;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Xunit;

namespace Csrs.Tests.Common
{
    [Collection("Common")]
    public class CommonNavigationFormsTests
    {
        [Fact]
        public void NavigationFormsSelectTheTaskAndReadTheCurrentOne()
        {
            var container = CommonSetup.Container();
            var feTasks = new RecordingNavigation();
            var miscTasks = new RecordingNavigation();
            container.RegisterInstance<INavigation>("FEModelModuleModuleNavigation", new RecordingNavigation());
            container.RegisterInstance<INavigation>("FEModelModuleTaskNavigation", feTasks);
            container.RegisterInstance<INavigation>("MiscellaneousModuleModuleNavigation", new RecordingNavigation());
            container.RegisterInstance<INavigation>("MiscellaneousModuleTaskNavigation", miscTasks);
            var mediator = new NavigationMediator();

            // Before any selection every form reports "nothing selected", so the views navigate.
            Assert.True(string.IsNullOrEmpty(mediator.PreviousModuleName));
            Assert.Null(mediator.Selection);
            Assert.Null(mediator.ActiveView_EventId);
            Assert.Null(mediator.QueryParams);

            mediator.NavigateTo("FEModelModule", "FEMView");
            Assert.Equal("FEModelModule", mediator.PreviousModuleName);
            Assert.Equal("FEMView", mediator.ActiveView_EventId.Region);

            mediator.Selection = new Selection { ModuleName = "MiscellaneousModule", ViewName = "FEMView" };
            // The FE module's task navigation got the navigation to FEMView and then an unselect
            // once the selection moved to another module; the new module's task navigation only
            // navigates.
            Assert.Equal(new[] { "Navigate:FEMView", "UnSelect" }, feTasks.Calls);
            Assert.Equal(new[] { "Navigate:FEMView" }, miscTasks.Calls);
            // The selected module name is passed on as the menu binding query parameter and
            // becomes the reference element name.
            Assert.Equal("MiscellaneousModule", mediator.QueryParams[QueryNames.MenuBindingKey]);
            Assert.Equal("MiscellaneousModule", mediator.ReferenceElementName);
            Assert.Equal("FEMView", mediator.CurrentTask.TaskName);

            // A module nobody registered fails and leaves the current selection as it was.
            Assert.False(mediator.NavigateToView("UnknownModule", "FEMView"));
            Assert.Equal("MiscellaneousModule", mediator.Selection.ModuleName);
        }
    }
}
