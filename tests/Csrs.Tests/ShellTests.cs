/*
 * Drives the shell's view model through its commands, properties and events. xUnit builds a new
 * instance for each test, so each test gets its own temporary folder and a new shell. The
 * constructor starts the data model module and creates that shell with the container's event
 * aggregator, the dialog stub, a new region manager and a navigation mediator. Tests save projects
 * into the folder through ModelManager, open them through the shell, and check the loaded flag,
 * the window title and the Root the container holds. Static state the tests touch, such as
 * IsProjectLoaded, the log level, the local model flag, validation errors and undo lists, is reset
 * or restored, often in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Services;
using Csrs.Common.Undo;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.UserInterface.ViewModels;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Xunit;
using CommonAppContext = Csrs.Common.AppContext;

namespace Csrs.Tests.Shell
{
    /// <summary>
    /// The shell's jobs through ApplicationViewModel as the start builds it (event aggregator of the
    /// application's container, the navigation mediator, a dialog service that answers Yes), on
    /// projects of the data model module in a temporary folder.
    /// </summary>
    public class ShellTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder under the temp path keeps runs from sharing project files; Dispose
        /// deletes it with everything saved in it.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "shell-" + Guid.NewGuid().ToString("N"));
        private readonly IEventAggregator m_events;
        /// <summary>
        /// Tests set its Answer to steer confirmations and read LastMessage to see which message
        /// key the shell showed.
        /// </summary>
        private readonly AnsweringDialogs m_dialogs = new AnsweringDialogs();
        private readonly ApplicationViewModel m_shell;

        public ShellTests()
        {
            Directory.CreateDirectory(m_folder);
            ModelManagerTests.StartDataModelModule();
            // The shell must get the same aggregator that the tests publish on and subscribe to,
            // or it would never see their events.
            m_events = Csrs.Tests.Common.CommonSetup.Container().Resolve<IEventAggregator>();
            // IsProjectLoaded is static, so a value left by an earlier test would otherwise carry
            // into this one.
            ApplicationViewModel.IsProjectLoaded = false;
            m_shell = new ApplicationViewModel(new RegionManager(), m_events, m_dialogs, new NavigationMediator());
        }

        public void Dispose()
        {
            ApplicationViewModel.IsProjectLoaded = false;
            Directory.Delete(m_folder, true);
        }

        /// <summary>
        /// The window title with no project open; with one it becomes this name, " - " and the
        /// project name.
        /// </summary>
        private static string ApplicationName => ConfigurationManager.AppSettings["ApplicationName"];

        /// <summary>A project Ship saved in the folder, with the given rule length.</summary>
        private string SavedProject(double ruleLength)
        {
            Root root = ModelManagerTests.NewProject(m_folder, "Ship");
            root.PrincipleParticularsModel.RuleLength.Value = ruleLength;
            Assert.True(ModelManager.SaveProject());
            // The path uses the configured extension, while other tests name the ".csrh2" files
            // directly.
            return Path.Combine(m_folder, "Ship" + ConfigurationManager.AppSettings["FileExtenstion"]);
        }

        /// <summary>
        /// Resolved on every access, so after a new or opened project it returns whichever Root the
        /// container holds at that moment; the NotSame check depends on this.
        /// </summary>
        private static Root OpenRoot => CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");

        [Fact]
        public void NewProject_OpensAnEmptyProject()
        {
            Root before = ModelManager.CreateProject();
            m_shell.NewProjectCommand.Execute(null);
            Assert.True(ApplicationViewModel.IsProjectLoaded);
            Assert.NotSame(before, OpenRoot);
            Assert.Empty(ModelManager.GetFEModel().FEDataModels);
            Assert.Equal(ApplicationName, m_shell.AppWindowTitle);
        }

        [Fact]
        public void OpenProjectFile_OpensItAndAFileOfTheWrongKindGivesItsMessage()
        {
            // The file has the project extension but plain text content: opening it must leave no
            // project loaded and show the "RecentPjtError" message.
            string notes = Path.Combine(m_folder, "notes.csrh2");
            File.WriteAllText(notes, "not a project");
            m_shell.RecentProjectCommand.Execute(notes);
            Assert.False(ApplicationViewModel.IsProjectLoaded);
            Assert.Equal("RecentPjtError", m_dialogs.LastMessage);

            string project = SavedProject(245.5);
            // Replacing the in-memory project first means the 245.5 read afterwards can only come
            // from the opened file.
            ModelManager.CreateProject();
            m_shell.RecentProjectCommand.Execute(project);
            Assert.True(ApplicationViewModel.IsProjectLoaded);
            Assert.Equal(245.5, OpenRoot.PrincipleParticularsModel.RuleLength.Value);
            Assert.Equal(ApplicationName + " - Ship", m_shell.AppWindowTitle);
            Assert.Contains(m_shell.RecentProjects, p => p.ProjectFile == project);
            // Removing the entry keeps the recent list from holding a path that Dispose deletes.
            m_shell.RemoveRecentProjectCommand.Execute(project);
        }

        [Fact]
        public void RecentAndRecoveredProjects_OpenTheProjectAndItsAutosaveCopy()
        {
            string project = SavedProject(100);
            // The saved file keeps 100 while the recovery copy written next holds 200, so the two
            // lists below can be told apart by rule length.
            OpenRoot.PrincipleParticularsModel.RuleLength.Value = 200;
            Assert.True(ModelManager.SaveTempProject());
            RecentProjectService.Save("Ship", project);

            // Selecting an index opens that project at once and puts the selection back to -1.
            m_shell.RecentProjectSelectedItem = m_shell.RecentProjects.FindIndex(p => p.ProjectFile == project);
            Assert.Equal(100, OpenRoot.PrincipleParticularsModel.RuleLength.Value);
            Assert.Equal(-1, m_shell.RecentProjectSelectedItem);

            m_shell.RecoveredProjectSelectedItem = m_shell.RecoveredProjects.FindIndex(p => p.ProjectFile == project);
            Assert.Equal(200, OpenRoot.PrincipleParticularsModel.RuleLength.Value);
            Assert.Equal(ApplicationName + " - Ship", m_shell.AppWindowTitle);
            File.Delete(Path.Combine(m_folder, "~Ship.csrh2"));
            m_shell.RemoveRecentProjectCommand.Execute(project);
            Assert.DoesNotContain(m_shell.RecentProjects, p => p.ProjectFile == project);
        }

        [Fact]
        public void AutoSaveTick_WritesTheRecoveryCopy()
        {
            SavedProject(100);
            ApplicationViewModel.IsProjectLoaded = true;
            // Calls the private autosave handler directly, with a null sender and empty arguments
            // as a timer tick would pass.
            typeof(ApplicationViewModel).GetMethod("AutoSave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_shell, new object[] { null, EventArgs.Empty });
            string copy = Path.Combine(m_folder, "~Ship.csrh2");
            // Waits at most 200 x 50 ms = 10 s for the recovery copy and stops as soon as it
            // exists.
            for (int i = 0; i < 200 && !File.Exists(copy); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(File.Exists(copy));
        }

        [Fact]
        public void Save_WritesTheOpenProjectAfterTellingTheViews()
        {
            m_shell.CreateNewProject();
            // Save writes folder plus name plus ".csrh2", so both must be set first.
            OpenRoot.ProjectModel.ProjectFolder.Value = m_folder;
            OpenRoot.ProjectModel.ProjectName.Value = "Ship";
            int told = 0;
            // Counts OnSave publications; the finally unsubscribes so the counter does not stay on
            // the shared aggregator.
            SubscriptionToken token = m_events.GetEvent<OnSave>().Subscribe(a => told++);
            try
            {
                m_shell.Save(null);
            }
            finally
            {
                m_events.GetEvent<OnSave>().Unsubscribe(token);
            }
            Assert.Equal(1, told);
            Assert.True(File.Exists(Path.Combine(m_folder, "Ship.csrh2")));
            Assert.False(m_shell.IsModify);
            // The save item follows the views' SaveEnableEvent.
            m_events.GetEvent<SaveEnableEvent>().Publish(true);
            Assert.True(m_shell.IsSaveEnabled);
        }

        [Fact]
        public void Exit_UnsavedChangesSavedOnYes_CancelKeepsTheShellOpen()
        {
            SavedProject(100);
            ApplicationViewModel.IsProjectLoaded = true;
            // A LastUpdateTS one minute ahead makes the project count as changed since its save,
            // so closing needs confirmation.
            OpenRoot.PrincipleParticularsModel.LastUpdateTS = DateTime.Now.AddMinutes(1);
            Assert.False(m_shell.CanCloseApplication());

            // Cancel keeps the shell open; Yes closes it, and afterwards CanCloseApplication
            // reports true.
            m_dialogs.Answer = System.Windows.MessageBoxResult.Cancel;
            Assert.False(m_shell.CloseApplication(true));
            m_dialogs.Answer = System.Windows.MessageBoxResult.Yes;
            Assert.True(m_shell.CloseApplication(true));
            Assert.True(m_shell.CanCloseApplication());
        }

        [Fact]
        public void Navigate_EachKeyOpensItsModule_ReportsAndBoundaryConditionsNeedTheirFEModel()
        {
            m_shell.CreateNewProject();
            // "x" maps to no module of its own and lands on BasicDataModule.
            var expected = new Dictionary<string, string>
            {
                { "1", "BasicDataModule" }, { "2", "FEModelModule" }, { "3", "LoadsModule" }, { "4", "SolutionModule" },
                { "5", "StrengthAssessmentModule" }, { "6", "FatigueAssessmentModule" }, { "9", "HelpModule" }, { "x", "BasicDataModule" },
            };
            foreach (var key in expected)
            {
                // Cleared before each command so the assertion sees only what this navigation set.
                CommonAppContext.Current.CurrentModule = null;
                m_shell.NavCommand.Execute(key.Key);
                Assert.Equal(key.Value, CommonAppContext.Current.CurrentModule);
            }
            Func<string, string> navigate = key =>
            {
                CommonAppContext.Current.CurrentModule = null;
                m_shell.NavCommand.Execute(key);
                return CommonAppContext.Current.CurrentModule;
            };
            // No FE model yet: neither reports, miscellaneous nor boundary conditions.
            Assert.Equal(new string[3], new[] { navigate("7"), navigate("8"), navigate("0") });

            OpenRoot.ProjectModel.ProjectFolder.Value = m_folder;
            OpenRoot.ProjectModel.ProjectName.Value = "Ship";
            var baseNode = new FEDataModel();
            baseNode.ModelId.Value = -1;
            // A full ship FE model is added, after which keys 7 and 8 navigate and key 0 still
            // does not.
            ModelManager.AddFEDataModel("Hull", ModelType.FullShipModel, baseNode);
            Assert.Equal(new[] { "ReportUIModule", "MiscellaneousModule", null }, new[] { navigate("7"), navigate("8"), navigate("0") });
            // With the static local model flag, key 2 opens the local module, key 7 nothing and
            // key 0 the boundary conditions; the flag is reset in finally.
            CommonAppContext.Current.IsLocalModel = true;
            try
            {
                Assert.Equal(new[] { "FELocalModelModule", null, "EnforceBoundaryConditionsModule" }, new[] { navigate("2"), navigate("7"), navigate("0") });
            }
            finally
            {
                CommonAppContext.Current.IsLocalModel = false;
            }
        }

        [Fact]
        public void ViewportToggle_PublishesItsActionWithEveryDisplayFlag()
        {
            var published = new List<ViewportActionEventArgs>();
            SubscriptionToken token = m_events.GetEvent<ViewPortActionEvent>().Subscribe(published.Add);
            try
            {
                m_shell.ShowNodeIDs = true;
                m_shell.HideSeams = true;
                // Only the two known names publish an event; "Unknown" adds nothing to the list.
                m_shell.OnViewportCommandSelect("NodeID");
                m_shell.OnViewportCommandSelect("EppID");
                m_shell.OnViewportCommandSelect("Unknown");
            }
            finally
            {
                m_events.GetEvent<ViewPortActionEvent>().Unsubscribe(token);
            }
            Assert.Equal(new[] { "ShowNodeID", " HideShowEppIDs" }, published.Select(p => p.ViewPortAction));
            // Each event carries the same display mode built from the two flags set before the
            // selections.
            Assert.All(published, p => Assert.Equal(DisplayModes.GeometryIDs | DisplayModes.HideSeams, p.ViewPortMode));
        }

        [Fact]
        public void PrintAndImportMenus_FollowTheViewsEvents()
        {
            m_events.GetEvent<PrintOptionsEnableEvent>().Publish(new PrintEventArgs { EnablePrintOptions = true, EnableReportMenu = true });
            m_events.GetEvent<ImportEnableEvent>().Publish(new ImportEventArgs { EnableImportMenu = true });
            Assert.True(m_shell.IsPrintOptionsEnabled && m_shell.IsPrintEnabled && m_shell.IsImportEnabled);
            // The sketcher's pane event names no view: nothing is navigated.
            m_events.GetEvent<NavPaneEvent>().Publish(new NavEventArg { IsNavMinimized = true });
            // Default arguments have both flags false and switch both menus off again.
            m_events.GetEvent<PrintOptionsEnableEvent>().Publish(new PrintEventArgs());
            Assert.False(m_shell.IsPrintOptionsEnabled || m_shell.IsPrintEnabled);
        }

        [Fact]
        public void LogLevel_SetsTheLoggerAndTheMenuText()
        {
            var hierarchy = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository();
            // The root level is global to log4net, so it is saved here and restored in finally.
            log4net.Core.Level before = hierarchy.Root.Level;
            try
            {
                m_shell.LogCommand.Execute("Warn");
                Assert.Equal(log4net.Core.Level.Warn, hierarchy.Root.Level);
                m_shell.LogCommand.Execute("Error");
                Assert.Equal(log4net.Core.Level.Error, hierarchy.Root.Level);
                Assert.Equal("Log only Error", m_shell.LogProperty);
                // "Verbose" is not taken up: the level stays at Error.
                m_shell.LogCommand.Execute("Verbose");
                Assert.Equal(log4net.Core.Level.Error, hierarchy.Root.Level);
            }
            finally
            {
                hierarchy.Root.Level = before;
            }
        }

        [Fact]
        public void UndoAndRedo_ReverseTheLastChangeOfTheModel()
        {
            CommonAppContext.Current.CurrentModule = "BasicDataModule";
            // The undo and redo lists are static; clearing them leaves the change registered below
            // as the only entry.
            UndoManager.ClearUndoList();
            UndoManager.ClearRedoList();
            int length = 2;
            // length starts at 2; the undo action sets it to 1 and the redo action back to 2.
            UndoManager.Register(new Change("length", "Set length", 1, () => length = 1, () => length = 2));
            m_shell.UndoCommand.Execute(null);
            Assert.Equal(1, length);
            Assert.False(ModelManager.IsUndoInProcess);
            m_shell.RedoCommand.Execute(null);
            Assert.Equal(2, length);
        }

        [Fact]
        public void ErrorPanel_ListsTheModelErrorsAndShowsWhileThereAreAny()
        {
            // Validation errors are static, so the list is cleared before the test and again in
            // finally.
            ValidationManager.ClearError();
            var panel = new ErrorWindowViewModel(new RegionManager(), m_events);
            try
            {
                // The panel shows while the error list holds any entry; removing the error by its
                // key hides it and empties the list.
                ValidationManager.AddError(new CsrsValidationError("Hull-Length", "Length", "too short"));
                Assert.True(panel.ErrorWindowVisible);
                Assert.Equal("too short", panel.UIModelSpecificErrors.Single().ErrorMessage);
                ValidationManager.RemoveError("Hull-Length");
                Assert.False(panel.ErrorWindowVisible);
                Assert.Empty(panel.UIModelSpecificErrors);
            }
            finally
            {
                ValidationManager.ClearError();
            }
        }

        [Fact]
        public void ProgressBar_ShowsStepsAsAPercentageOfTheLoop()
        {
            var bar = new StatusBarViewModel(new RegionManager(), m_events);
            bar.SetMaxLoop(40);
            // 10 steps of a 40-step loop give 10 / 40 = 25 %.
            bar.SetProgressPercentage(10);
            Assert.Equal("25", bar.Percentage);
            // A step of 0 resets the bar's value but leaves the percentage text at "25".
            bar.SetProgressPercentage(0);
            Assert.Equal(0, bar.ProgressValue);
            Assert.Equal("25", bar.Percentage);
        }
    }
}
