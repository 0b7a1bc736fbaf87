/*
 * Drives the enforced boundary conditions screen's view model from tests. A child Unity container
 * supplies the services, AnsweringDialogs answers every message box and runs progress work inline,
 * and a Patran process started by SocketTests receives the commands over a socket.
 * FEScreens.Register must be called before a test opens the screen, because it records how long
 * the Patran command log already is; PatranReceived then reads only lines added after that and
 * polls until the expected commands appear. OpenScreen registers a new Root in the shared
 * application container, and the tests sit in the "Common" collection, which xUnit runs one test
 * at a time. Each test deletes its temporary project folder in a finally block.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.EnforceBoundaryConditions;
using Csrs.EnforceBoundaryConditionsModule.ViewModel;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Tests.Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// The dialog service and progress bar of the FE screens as a test drives them: every question
    /// is answered with the given result, and background work runs at once.
    /// </summary>
    internal class AnsweringDialogs : IDialogService, IProgressbar, ICsrsApplicationBusyService
    {
        /// <summary>
        /// The result every question returns. It defaults to Yes, so IsConfirmed returns true
        /// unless a test changes this.
        /// </summary>
        public MessageBoxResult Answer = MessageBoxResult.Yes;
        /// <summary>
        /// Overwritten by each message or confirmation, so tests see only the text the view model
        /// showed last.
        /// </summary>
        public string LastMessage;

        /// <summary>
        /// The other message variants all call this one and drop the owner window, so each of them
        /// records its text the same way.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon, Window owner = null) { LastMessage = message; return Answer; }
        public MessageBoxResult ShowMessage(string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon = MessageBoxImage.None, Window owner = null) { return ShowMessageBox(caption, message, msgButton, msgIcon); }
        public MessageBoxResult Show(string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon = MessageBoxImage.None, Window owner = null) { return ShowMessageBox(caption, message, msgButton, msgIcon); }
        public MessageBoxResult ShowDialog(string caption, string message, MessageBoxButton msgButton, MessageBoxImage msgIcon = MessageBoxImage.None, Window owner = null) { return ShowMessageBox(caption, message, msgButton, msgIcon); }
        /// <summary>
        /// Records the message like the others, but returns true only for a Yes answer; No, Cancel
        /// or any other result counts as not confirmed.
        /// </summary>
        public bool? IsConfirmed(string caption, string message, MessageBoxButton msgButton = MessageBoxButton.YesNo) { LastMessage = message; return Answer == MessageBoxResult.Yes; }

        /// <summary>
        /// Runs the work and then the continuation synchronously on the calling thread. doCancel is
        /// never called and the progress message is ignored.
        /// </summary>
        public void SetIndeterminateProgress(Action doWork, Action doCancel = null, Action continueWith = null, string progressMsg = "") { doWork(); continueWith?.Invoke(); }
        /// <summary>
        /// Returns doWork's result directly; continueWith is not invoked in this overload.
        /// </summary>
        public TResult SetIndeterminateProgress<TResult>(Func<TResult> doWork, Action doCancel = null, Action continueWith = null) { return doWork(); }
        /// <summary>
        /// Runs only doWork; continueWith is not invoked here.
        /// </summary>
        public void SetProgress(Action doWork, Action doCancel = null, Action continueWith = null) { doWork(); }
        /// <summary>
        /// The remaining progress and busy-state members do nothing, since no progress is ever
        /// shown.
        /// </summary>
        public void SetProgressPercentage(double progressValue) { }
        public void SetProgressMessage(string message) { }
        public void SetMaxLoop(int loop) { }
        public void SetProgressForPatran(string message) { }
        public void SetProgressForPatran_Batchrerun(string message) { }
        public void SetProgressForPatranAtIdle(string message) { }
        public void CloseProgressForPatran() { }
        public void SetProgressForPatran(string message, bool NoProgress) { }
        public void SetApplicationState(string message, bool isBusy) { }
    }

    /// <summary>
    /// What the bootstrapper gives the modules, in a child of the application's container (the
    /// start's own registrations stay as they are): region manager, navigation mediator, the
    /// test's dialogs as dialog service and busy service, and the Patran stand-in's socket; the
    /// dialogs are also the "Progressbar" the view models resolve from the application's container.
    /// </summary>
    internal static class FEScreens
    {
        public static IUnityContainer Register(IUnityContainer container, ISocketServices socket, out AnsweringDialogs dialogs)
        {
            dialogs = new AnsweringDialogs();
            // The number of lines already in the log goes into the static field logged, so
            // PatranReceived skips commands left by earlier tests. With no log yet, nothing is
            // skipped.
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patran-commands.log");
            logged = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
            // Registered on the parent container, not the child, because the view models resolve
            // "Progressbar" from there. A later registration under the same name replaces this
            // one, which is how Apply_SuccessIsToldOnceTheMappingHasRun swaps it.
            container.RegisterInstance<IProgressbar>("Progressbar", dialogs);
            // The other services go into a child container so the parent's registrations stay as
            // they are. Anything not registered here still resolves from the parent.
            IUnityContainer screens = container.CreateChildContainer();
            screens.RegisterInstance<IRegionManager>(new RegionManager());
            // ContainerControlledLifetimeManager makes the mediator a single instance within this
            // child container, so every view model resolved through it shares one.
            screens.RegisterType<INavigationMediator, NavigationMediator>(new ContainerControlledLifetimeManager());
            screens.RegisterInstance<IDialogService>(dialogs);
            screens.RegisterInstance<ICsrsApplicationBusyService>(dialogs);
            screens.RegisterInstance<ISocketServices>(socket);
            return screens;
        }

        /// <summary>The length of the Patran stand-in's log when the last test registered.</summary>
        private static int logged;

        /// <summary>
        /// The commands the Patran stand-in logged since the test registered, from the last one
        /// equal to first, once count of them have arrived (it logs them as they come).
        /// </summary>
        public static string[] PatranReceived(string first, int count)
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patran-commands.log");
            string[] received = new string[0];
            // Polls at most 300 times, 50 ms apart (about 15 seconds), and stops as soon as count
            // commands are present. If time runs out, fewer than count lines may be returned, or
            // none at all.
            for (int i = 0; i < 300 && received.Length < count; i++)
            {
                Thread.Sleep(50);
                string[] lines = File.Exists(log) ? File.ReadAllLines(log).Skip(logged).ToArray() : new string[0];
                // Picks the last occurrence of first, so an earlier run of the same command is
                // ignored. Example: lines a, x, a, b with first a give at = 2 and return a, b.
                int at = Array.LastIndexOf(lines, first);
                received = at < 0 ? new string[0] : lines.Skip(at).ToArray();
            }
            return received;
        }
    }

    /// <summary>
    /// 006 enforced boundary conditions of a local FE model, through the module's registration
    /// and the view model's commands, over the Patran and rule engine stand-ins.
    /// </summary>
    [Collection("Common")]
    public class EnforceBoundaryConditionsTests
    {
        /// <summary>
        /// An activated local model "Hatch" (id 2) under "Hold" in a project folder, with one
        /// load case (7) of a CSRS analysis; the screen resolved as the module registers it (its
        /// Initialize also names its views, which need WPF) and opened.
        /// </summary>
        private static EnforceBoundaryConditionsViewModel OpenScreen(IUnityContainer container, string folder)
        {
            // The folder matches the ModelFolder given to hatch below, relative to the project
            // folder, so files written there are the model's files.
            Directory.CreateDirectory(Path.Combine(folder, "Hold", "Hatch"));
            var root = new Root();
            root.ProjectModel.ProjectFolder.Value = folder;
            var hatch = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            hatch.ModelName.Value = "Hatch";
            hatch.ModelId.Value = 2;
            hatch.IsActivated.Value = true;
            hatch.ModelFolder = new Csrs.Common.Base.DataAttribute<string>(Path.Combine("Hold", "Hatch"));
            var hold = new FEDataModel { Children = new ObservableCollection<FEDataModel> { hatch } };
            hold.ModelName.Value = "Hold";
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { hold };
            var cases = new LoadCaseControlModel();
            cases.ModelId.Value = 2;
            cases.AnalysisType.Value = LDCSAnalysisType.CSRS;
            var loadCase = new LoadCase();
            loadCase.LoadCaseID.Value = 7;
            cases.LoadCases.Add(loadCase);
            root.LDCSModel.LoadCaseControlDataModels.Add(cases);
            // Registered under the name "Root" in the application container, replacing the Root of
            // any earlier test.
            CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);

            // Registered under the name the module uses and resolved through the test's child
            // container, so the test's dialogs and socket are injected.
            container.RegisterType<IViewModel, EnforceBoundaryConditionsViewModel>("EnforceBoundaryConditionsViewModel");
            var vm = (EnforceBoundaryConditionsViewModel)container.Resolve<IViewModel>("EnforceBoundaryConditionsViewModel");
            // Navigating to the view opens the screen. Only the URI is given; the navigation
            // service is null.
            vm.OnNavigatedTo(new NavigationContext(null, new Uri("EnforceBoundaryConditionsView", UriKind.Relative)));
            return vm;
        }

        [Fact]
        public void ApplyAndReset_SendTheirPatranCommandsAndResetDeletesTheModelFiles()
        {
            // A folder name built from a new Guid keeps each test's project folder apart from the
            // others.
            string folder = Path.Combine(Path.GetTempPath(), "ebc-" + Guid.NewGuid().ToString("N"));
            var (socket, patran) = SocketTests.StartPatran();
            AnsweringDialogs dialogs;
            IUnityContainer container = FEScreens.Register(CommonSetup.Container(), socket, out dialogs);
            try
            {
                EnforceBoundaryConditionsViewModel vm = OpenScreen(container, folder);
                // Five rows, and only load case 7, from the LoadCaseControlModel that OpenScreen
                // gives model id 2.
                Assert.Equal(5, vm.BCItems.Count);
                Assert.Equal(7, vm.LstLoadCases.Single().Value);

                vm.BCItems[0].OrigModelNodeID.Value = 1001;
                vm.BCItems[0].LocalModelNodeID.Value = 5;
                // Dialogs answer Yes and progress runs inline, so the success flag and message are
                // set before Execute returns.
                vm.ApplyCommand.Execute(null);
                Assert.True(vm.EBCModel.IsEBCAppliedSuccessfully);
                Assert.Equal("Nodal displacements applied successfully!", dialogs.LastMessage);

                vm.ViewConstraintsCmd.Execute();
                string model = Path.Combine(folder, "Hold", "Hatch");
                // Empty files stand for the assessment results and the model's FIX file, which
                // Reset is expected to delete.
                File.WriteAllText(Path.Combine(model, "Assessment.h5"), "");
                File.WriteAllText(Path.Combine(model, "Hatch_FIX.dat"), "");
                vm.ResetCommand.Execute(null);

                Assert.False(File.Exists(Path.Combine(model, "Assessment.h5")));
                Assert.False(File.Exists(Path.Combine(model, "Hatch_FIX.dat")));
                Assert.False(vm.EBCModel.IsEBCAppliedSuccessfully);
                Assert.False(vm.BCItems[0].OrigModelNodeID.Nvalue.HasValue);
                // The expected commands follow the steps in order: construct on opening,
                // apply_constraints from Apply, set_loadcase with case 7 from viewing constraints,
                // and reset from Reset.
                Assert.Equal(new[] { "csrs_lm_ebc.construct|", "csrs_lm_ebc.apply_constraints|", "csrs_lm_ebc.set_loadcase|7|", "csrs_lm_ebc.reset|" },
                    FEScreens.PatranReceived("csrs_lm_ebc.construct|", 4));
            }
            finally
            {
                // Shutting the socket ends the Patran session. The test waits up to 15 seconds for
                // the process to exit before removing the folder.
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void NodeMapping_AnEditedRowSendsItsRowNumberAndNodesWithAnEmptyFieldForAMissingNode()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ebc-" + Guid.NewGuid().ToString("N"));
            var (socket, patran) = SocketTests.StartPatran();
            AnsweringDialogs dialogs;
            IUnityContainer container = FEScreens.Register(CommonSetup.Container(), socket, out dialogs);
            try
            {
                EnforceBoundaryConditionsViewModel vm = OpenScreen(container, folder);
                // Editing ends on row index 2 with no local node. It is sent as row number 3,
                // since rows are numbered from 1, and the missing local node leaves an empty field
                // between the last two bars.
                vm.BCItems[2].OrigModelNodeID.Value = 1001;
                vm.ElemSelectedIndex = 2;
                vm.OrigNodeEditEndCommand.Execute(null);
                // Row index 0 is sent as row 1 with both nodes, giving manual_map|1|1002|5|.
                vm.BCItems[0].OrigModelNodeID.Value = 1002;
                vm.BCItems[0].LocalModelNodeID.Value = 5;
                vm.ElemSelectedIndex = 0;
                vm.OrigNodeEditEndCommand.Execute(null);

                Assert.Equal(new[] { "csrs_lm_ebc.manual_map|3|1001||", "csrs_lm_ebc.manual_map|1|1002|5|" },
                    FEScreens.PatranReceived("csrs_lm_ebc.manual_map|3|1001||", 2));
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The screen opened without Patran (commands to an unattached link are dropped), its first
        /// row mapping original node 1001 to local node 5, handed to a test; the project folder is
        /// removed afterwards.
        /// </summary>
        private static void WithOneMappedRow(Action<EnforceBoundaryConditionsViewModel, AnsweringDialogs> test)
        {
            string folder = Path.Combine(Path.GetTempPath(), "ebc-" + Guid.NewGuid().ToString("N"));
            AnsweringDialogs dialogs;
            // A PatranSocketServices that is never connected, so the screen's commands go nowhere.
            IUnityContainer container = FEScreens.Register(CommonSetup.Container(), new TORNENO.SocketServices.PatranSocketServices(), out dialogs);
            try
            {
                EnforceBoundaryConditionsViewModel vm = OpenScreen(container, folder);
                vm.BCItems[0].OrigModelNodeID.Value = 1001;
                vm.BCItems[0].LocalModelNodeID.Value = 5;
                test(vm, dialogs);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void Apply_RefusesDuplicateLocalNodesHalfRowsAndNoBoundWithTheirMessages()
        {
            // The refused applies send nothing.
            WithOneMappedRow((vm, dialogs) =>
            {
                // Row 1 reuses local node 5 from row 0, which gives the duplicate-node refusal.
                vm.BCItems[1].OrigModelNodeID.Value = 1002;
                vm.BCItems[1].LocalModelNodeID.Value = 5;
                vm.ApplyCommand.Execute(null);
                Assert.Equal("Local Model NodeIds should be distinct.", dialogs.LastMessage);

                // With only the original node left in row 1, the row is half filled.
                vm.BCItems[1].LocalModelNodeID.Nvalue = null;
                vm.ApplyCommand.Execute(null);
                Assert.Equal("Corresponding Original Model NodeIds or Local Model NodeIds cannot be blank.", dialogs.LastMessage);

                // Clearing row 1 and all six cutting-plane bounds leaves the rows valid but no
                // bound checked.
                vm.BCItems[1].OrigModelNodeID.Nvalue = null;
                vm.EBCModel.CheckForBottomRow = vm.EBCModel.CheckForTopRow = vm.EBCModel.CheckForLeftRow = false;
                vm.EBCModel.CheckForRightRow = vm.EBCModel.CheckForPlusRow = vm.EBCModel.CheckForMinusRow = false;
                vm.ApplyCommand.Execute(null);
                Assert.Equal("Please check atleast one model bound in the Constrain Cutting Plane table to proceed further.", dialogs.LastMessage);
                // None of the three refusals marks the conditions as applied.
                Assert.False(vm.EBCModel.IsEBCAppliedSuccessfully);
            });
        }

        [Fact]
        public void Apply_RefusesAnOriginalNodePatranFoundInvalidBesideAValidLocalNode()
        {
            WithOneMappedRow((vm, dialogs) =>
            {
                // Patran's reply reaches the screen through the dispatcher, which the test has not.
                typeof(EnforceBoundaryConditionsViewModel).GetMethod("HandleMessageFromPatron", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(vm, new object[] { "csrs_lm_ebc|manual_map_row_valid|1|false|true|" });
                vm.ApplyCommand.Execute(null);

                Assert.Equal("Please select proper nodes to proceed further.", dialogs.LastMessage);
                Assert.False(vm.EBCModel.IsEBCAppliedSuccessfully);
            });
        }

        [Fact]
        public void Apply_SuccessIsToldOnceTheMappingHasRun()
        {
            WithOneMappedRow((vm, dialogs) =>
            {
                // While Apply runs, LaterProgress is the Progressbar; dialogs are put back before
                // progress.Work() runs the held work, and the assertion checks the success message
                // that follows it.
                var progress = new LoadsTests.LaterProgress();
                CommonSetup.Container().RegisterInstance<IProgressbar>("Progressbar", progress);
                vm.ApplyCommand.Execute(null);
                CommonSetup.Container().RegisterInstance<IProgressbar>("Progressbar", dialogs);
                progress.Work();

                Assert.Equal("Nodal displacements applied successfully!", dialogs.LastMessage);
            });
        }

        [Fact]
        public void Apply_ThatTheEngineRefusesIsNotReportedAsApplied()
        {
            WithOneMappedRow((vm, dialogs) =>
            {
                // The engine refuses a mapping without a model name.
                vm.FEDataModel.ModelName.Value = "";
                vm.ApplyCommand.Execute(null);

                // Neither the applied flag nor the success message appears when the engine
                // refuses.
                Assert.False(vm.EBCModel.IsEBCAppliedSuccessfully);
                Assert.NotEqual("Nodal displacements applied successfully!", dialogs.LastMessage);
            });
        }
    }
}
