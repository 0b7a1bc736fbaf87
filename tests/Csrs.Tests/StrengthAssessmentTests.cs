using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using CSRS.DAC;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.StrengthAssessmentModule.ViewModel;
using Csrs.Tests.Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 021 strength assessment: each job through its view model's commands, over the rule engine
    /// and Patran stand-ins.
    /// </summary>
    /// <summary>
    /// The progress bar as a test drives it: the work runs at once; the step that follows it on
    /// the UI thread does not (no application, so no UI thread, runs under the tests).
    /// </summary>
    internal class WorkOnlyProgress : IProgressbar
    {
        public void SetIndeterminateProgress(Action doWork, Action doCancel = null, Action continueWith = null, string progressMsg = "") { doWork(); }
        public TResult SetIndeterminateProgress<TResult>(Func<TResult> doWork, Action doCancel = null, Action continueWith = null) { return doWork(); }
        public void SetProgress(Action doWork, Action doCancel = null, Action continueWith = null) { doWork(); }
        public void SetProgressPercentage(double progressValue) { }
        public void SetProgressMessage(string message) { }
        public void SetMaxLoop(int loop) { }
        public void SetProgressForPatran(string message) { }
        public void SetProgressForPatran_Batchrerun(string message) { }
        public void SetProgressForPatranAtIdle(string message) { }
        public void CloseProgressForPatran() { }
        public void SetProgressForPatran(string message, bool NoProgress) { }
    }

    [Collection("Common")]
    public class StrengthAssessmentTests
    {
        /// <summary>
        /// A bulk carrier project under the July 2021 rules with an activated net FE model (id 1)
        /// and the frames 10 to 14; the FE data the rule engine (stand-in) holds: the shell
        /// elements (plates of the strakes) and beam elements (stiffeners) given.
        /// </summary>
        private static Root RegisterModel(IEnumerable<int> plates, IEnumerable<int> stiffeners)
        {
            IUnityContainer container = CommonSetup.Container();
            if (!container.IsRegistered<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel>("StiffenerCalculator"))
                container.RegisterType<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculator");
            Root root = RegisterRoot(10, 11, 12, 13, 14);
            root.ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            root.ProjectModel.RuleVersionApplied.Value = EnumRuleVersions.July_2021;
            root.ProjectLibrary.StiffenersList = new ObservableCollectionExtention<StiffenersModel>();
            Csrs.DataModelModule.ModelManager.ProjectStiffeners = root.ProjectLibrary.StiffenersList;
            var model = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            model.ModelId.Value = 1;
            model.IsActivated.Value = true;
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { model };
            root.FEModel.FEModel_ImportModelInfoCollectionItems.Add(new FEModel_ImportInfoModel { ModelId = 1 });
            var fe = new FeData();
            foreach (int plate in plates)
                fe.ElementTypes.Add(plate, 2);
            foreach (int stiffener in stiffeners)
                fe.ElementTypes.Add(stiffener, 1);
            int node = 1;
            foreach (int plate in plates)
            {
                fe.ElementNodes.Add(plate, new[] { node, node + 1, node + 2, node + 3 });
                for (int corner = 0; corner < 4; corner++, node++)
                    fe.NodeCoordinates.Add(node, new[] { 1000.0 * plate, corner % 2 * 1000.0, corner / 2 * 800.0 });
            }
            SharedMemory.FeBlocks["strength-fe"] = fe;
            Assert.True(new TORNENO.RuleEngineWrapper.DAC.DataAccess().ReadFeData("strength-fe"));
            return root;
        }

        /// <summary>The model of plates 201 and 202 (named M1) with load cases 3 and 4.</summary>
        internal static Root RegisterModelWithLoadCases(IEnumerable<int> stiffeners)
        {
            Root root = RegisterModel(new[] { 201, 202 }, stiffeners);
            root.FEModel.FEDataModels[0].ModelName.Value = "M1";
            var cases = new LoadCaseControlModel();
            cases.ModelId.Value = 1;
            foreach (int id in new[] { 3, 4 })
            {
                var loadCase = new Csrs.DataModelEntities.Model.LoadCase();
                loadCase.LoadCaseID.Value = id;
                cases.LoadCases.Add(loadCase);
            }
            root.LDCSModel.LoadCaseControlDataModels.Add(cases);
            return root;
        }

        private static PanelOpeningViewModel PanelDefinition(AnsweringDialogs dialogs)
        {
            IUnityContainer container = CommonSetup.Container();
            container.RegisterInstance<IProgressbar>("Progressbar", new WorkOnlyProgress());
            return new PanelOpeningViewModel(new RegionManager(), new EventAggregator(), container, container.Resolve<ILoggerFacade>(), dialogs, null);
        }

        /// <summary>
        /// The module as the program starts it: the panel opening screen the opening definition
        /// screen resolves by its own type (to hear it navigate) is the one its view takes.
        /// </summary>
        [Fact]
        public void Module_TheOpeningDefinitionHearsThePanelOpeningScreenTheViewTakes()
        {
            RegisterModel(new[] { 201 }, new int[0]);
            IUnityContainer container = Start.StartTests.StartModule("StrengthAssessmentModule");
            container.RegisterInstance<IProgressbar>("Progressbar", new WorkOnlyProgress());
            Assert.Same(container.Resolve<IViewModel>("PanelOpeningViewModel"), container.Resolve<PanelOpeningViewModel>("PanelOpeningViewModel"));
        }

        /// <summary>
        /// Generate Panels makes a panel of each plate of the model (the engine's panels), marks
        /// the model's panel definition generated with the tolerance used; a tolerance outside 0
        /// to 90 degrees is refused.
        /// </summary>
        [Fact]
        public void PanelDefinition_GeneratesAPanelOfEachPlateWithinTheTolerance()
        {
            RegisterModel(new[] { 201, 202 }, new[] { 101 });
            PanelOpeningViewModel vm = PanelDefinition(new AnsweringDialogs());

            vm.ActivePanelDefinition.Tolerance.Value = 95;
            Assert.False(vm.GeneratePanelsCommand.CanExecute());
            vm.ActivePanelDefinition.Tolerance.Value = 10;
            vm.GeneratePanelsCommand.Execute();

            Assert.True(vm.ActivePanelDefinition.ArePanelsGenerated.Value);
            Assert.Equal(10f, vm.ActivePanelDefinition.ToleranceUsedForGeneration.Value);
            Assert.Equal(new[] { 201, 202 }, PanelDb.Panels.Keys);
            Assert.Single(PanelDb.Stiffeners);
            Assert.True(vm.ImportAttributesCommand.CanExecute());
        }

        private static Root RegisterRoot(params int[] frames)
        {
            var root = new Root();
            root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            foreach (int number in frames)
            {
                var location = new FrameLocation();
                location.FrameNumber.Value = number;
                root.FrameTableModel.FLCollection.Add(location);
            }
            CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            return root;
        }

        [Fact]
        public void EvaluationRange_AppliesOnlyARangeThatEndsAfterItStarts()
        {
            Root root = RegisterRoot(10, 11, 12);
            var events = new EventAggregator();
            bool applied = false;
            events.GetEvent<ApplyExecutedEvent>().Subscribe(a => applied = a);
            var vm = new EvaluationRangeDialogViewModel(new RegionManager(), events, null, CommonSetup.Container());

            Assert.Equal(new[] { 10, 11, 12 }, vm.FramesCollection);
            vm.StartFrame = 12;
            vm.EndFrame = 10;
            Assert.False(vm.ApplyCommand.CanExecute());
            vm.StartFrame = 10;
            vm.EndFrame = 12;
            vm.ApplyCommand.Execute();

            Assert.True(applied);
            Assert.Equal(10, root.StrengthAssessmentModel.PanelBucklingItem.StartFrame);
            Assert.Equal(12, root.StrengthAssessmentModel.PanelBucklingItem.EndFrame);
        }

        [Fact]
        public void ColumnSectionName_MustBeGivenAndNotTakenInAnyCase()
        {
            Root root = RegisterRoot();
            var section = new ColumnSectionDefinition();
            section.Name.Value = "Pillar-1";
            root.ColumnBucklingModel.ColumnSections.Add(section);
            var rule = new ColumnSectionNameValidator();

            Assert.False(rule.Validate("", CultureInfo.InvariantCulture).IsValid);
            Assert.False(rule.Validate("PILLAR-1", CultureInfo.InvariantCulture).IsValid);
            Assert.True(rule.Validate("Pillar-2", CultureInfo.InvariantCulture).IsValid);
        }

        /// <summary>
        /// A column's element rows check themselves against their list and against the FE data
        /// the rule engine read (stand-in): a repeated id, an id the model lacks.
        /// </summary>
        [Fact]
        public void ColumnElementRows_FlagRepeatedAndUnknownElements()
        {
            var fe = new FeData();
            fe.ElementTypes.Add(101, 1);
            fe.ElementTypes.Add(102, 2);
            SharedMemory.FeBlocks["columns-fe"] = fe;
            Assert.True(new TORNENO.RuleEngineWrapper.DAC.DataAccess().ReadFeData("columns-fe"));

            var rows = new Csrs.Common.HelperUtil.HasParentObservableCollection<ColumnElementViewModel>
            {
                new ColumnElementViewModel(101), new ColumnElementViewModel(102), new ColumnElementViewModel(101), new ColumnElementViewModel(999)
            };

            Assert.Equal("Duplicate Element Id.", rows[0]["ElementId"]);
            Assert.Equal(string.Empty, rows[1]["ElementId"]);
            Assert.Equal("Element Id does not exist", rows[3]["ElementId"]);
            rows.RemoveAt(2);
            Assert.Equal(string.Empty, rows[0]["ElementId"]);
        }

        /// <summary>
        /// The FE validator answers from the FE data the rule engine (stand-in) read: nodes and
        /// elements it holds, plates (shells) apart from stiffeners (beams), and whether three
        /// nodes lie on a straight line.
        /// </summary>
        [Fact]
        public void FEValidator_ChecksNodesAndElementsOfTheModel()
        {
            var fe = new FeData();
            fe.ElementTypes.Add(201, 2);
            fe.ElementTypes.Add(101, 1);
            fe.Nodes.UnionWith(new[] { 1, 2, 3, 4 });
            fe.NodeCoordinates.Add(1, new[] { 0.0, 0, 0 });
            fe.NodeCoordinates.Add(2, new[] { 1.0, 2, 3 });
            fe.NodeCoordinates.Add(3, new[] { 3.0, 6, 9 });
            fe.NodeCoordinates.Add(4, new[] { 3.0, 6, 8 });
            SharedMemory.FeBlocks["validator-fe"] = fe;
            Assert.True(new TORNENO.RuleEngineWrapper.DAC.DataAccess().ReadFeData("validator-fe"));
            IFEValidator validator = new Csrs.StrengthAssessmentModule.Utilities.FEValidator();

            Assert.True(validator.IsValidNode(4));
            Assert.False(validator.IsValidNode(5));
            Assert.True(validator.IsValidElement(101));
            Assert.False(validator.IsValidElement(999));
            Assert.True(validator.IsValidPlate(201) && !validator.IsValidPlate(101));
            Assert.True(validator.IsValidStiffener(101) && !validator.IsValidStiffener(201));
            Assert.True(validator.AreNodesInStLine(1, 2, 3));
            Assert.False(validator.AreNodesInStLine(1, 2, 4));
        }

        /// <summary>
        /// An opening defined on a panel through Define and Apply is built by the engine; an
        /// opening height of 0 is refused with its message first. Its copy to a node of another
        /// panel (copy dialog, Apply) makes the next opening there.
        /// </summary>
        [Fact]
        public void OpeningDefinition_DefinesAnOpeningAndCopiesItToAnotherPanel()
        {
            RegisterModel(new[] { 201, 202 }, new int[0]);
            var (socket, patran) = SocketTests.StartPatran();
            var dialogs = new AnsweringDialogs();
            try
            {
                PanelOpeningViewModel panels = PanelDefinition(dialogs);
                panels.ActivePanelDefinition.Tolerance.Value = 10;
                panels.GeneratePanelsCommand.Execute();
                IUnityContainer container = CommonSetup.Container();
                container.RegisterInstance("PanelOpeningViewModel", panels);
                var vm = new OpeningDefinitionViewModel(new RegionManager(), new EventAggregator(), socket, container, dialogs);

                vm.ExecuteDefineCommand();
                OpeningDefinitionDataItem opening = vm.CurrentOpeningDefinitionDataItem;
                opening.OpeningIdString.Value = "5";
                opening.PanelIdString.Value = "201";
                for (int corner = 0; corner < 4; corner++)
                    opening.NodeCollection[corner].ID = corner + 1;
                opening.OpeningConfiguration.Value = OpeningConfiguration.Type1;
                opening.WebHeight.Value = 800;
                opening.OpeningLength.Value = 600;
                opening.D1.Value = opening.D2.Value = 250;
                opening.SequentialOpening.Value = 1;
                opening.DistanceBWO.Value = 900;
                opening.OpeningHeight.Value = 0;
                vm.ApplyCommand.Execute(null);
                Assert.Contains("must be greater than 0", dialogs.LastMessage);
                Assert.False(PanelDb.Openings.ContainsKey(5));

                opening.OpeningHeight.Value = 300;
                vm.ApplyCommand.Execute(null);
                Assert.Equal(new[] { 201 }, PanelDb.Openings[5]);

                var copy = new CopyDefinitionDialogViewModel(new RegionManager(), new EventAggregator(), socket, container);
                copy.CurrentOpeningDefinitionDataItem.NextId.Value = 7;
                copy.CurrentOpeningDefinitionDataItem.CopyCollection.Add(new CopyItem { NodeId = 6 });
                copy.ApplyCopyCommand.Execute();
                Assert.Equal(new[] { 202 }, PanelDb.Openings[7]);
                Assert.Empty(copy.CurrentOpeningDefinitionDataItem.CopyCollection);
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
            }
        }

        /// <summary>
        /// Two panels' buckling results for the load cases 3 and 4 as the rule engine (stand-in)
        /// holds them: panel 201 governed by load case 4, panel 202 by load case 3.
        /// </summary>
        private static unsafe void HoldBucklingResults()
        {
            BucklingDb.Clear();
            foreach (int loadCase in new[] { 3, 4 })
            {
                var rows = new List<CSRS.HDF.PnlBuckResult>();
                foreach (int panel in new[] { 201, 202 })
                {
                    var r = new CSRS.HDF.PnlBuckResult { PanelId = panel, OverallEff = 0.5f };
                    r.PanelEff = panel == 201 ? (loadCase == 4 ? 0.9f : 0.6f) : (loadCase == 3 ? 0.8f : 0.7f);
                    r.SigmaX[0] = 100f * loadCase + panel;
                    r.PiEff[0] = 0.4f;
                    rows.Add(r);
                }
                BucklingDb.Results[loadCase] = rows;
            }
        }

        /// <summary>
        /// The model of RegisterModel in a project folder, with the strength load cases 3 and 4,
        /// an evaluation range over frames 10 to 14, and the panels Patran writes for the panel
        /// buckling (block 16, a group of each panel).
        /// </summary>
        private static PanelBucklingViewModel PanelBuckling(Root root, string folder, Csrs.Stage2.Common.ViewInterfaces.ISocketServices socket, AnsweringDialogs dialogs, PanelBucklingDataItem item = null)
        {
            root.ProjectModel.ProjectFolder.Value = folder + System.IO.Path.DirectorySeparatorChar;
            root.FEModel.FEDataModels[0].ModelFolder = new Csrs.Common.Base.DataAttribute<string>("M1");
            var cases = new LoadCaseControlModel();
            cases.ModelId.Value = 1;
            foreach (int id in new[] { 3, 4 })
            {
                var loadCase = new Csrs.DataModelEntities.Model.LoadCase();
                loadCase.LoadCaseID.Value = id;
                cases.LoadCases.Add(loadCase);
            }
            root.LDCSModel.LoadCaseControlDataModels.Add(cases);
            root.StrengthAssessmentModel.PanelBucklingItem = item ?? new PanelBucklingDataItem { StartFrame = 10, EndFrame = 14 };
            SharedMemory.Groups["16"] = new List<GroupData>
            {
                new GroupData { Name = "P201", Ids = { 201 }, Types = { 101 } },
                new GroupData { Name = "P202", Ids = { 202 }, Types = { 101 } }
            };
            IUnityContainer container = CommonSetup.Container();
            container.RegisterInstance<IProgressbar>("Progressbar", dialogs);
            var vm = new PanelBucklingViewModel(new RegionManager(), new EventAggregator(), socket, container, dialogs);
            vm.OnNavigatedTo(new NavigationContext(null, new Uri("PanelBucklingView", UriKind.Relative)));
            return vm;
        }

        /// <summary>
        /// The evaluation hands the engine the panels Patran wrote and the model's load cases,
        /// reads their rows back into the grid and plots them (the worst load case shown: all load
        /// cases) over the evaluation range. The
        /// commands exist once the screen is made (its constructor made none before).
        /// </summary>
        [Fact]
        public void PanelBuckling_EvaluatesThePanelsPatranWroteAndReadsTheirRowsBack()
        {
            Root root = RegisterModel(new[] { 201, 202 }, new[] { 101 });
            HoldBucklingResults();
            // Relative: the verification folder's path is built with the project folder's separators trimmed.
            string folder = "w021-buckling-" + Guid.NewGuid().ToString("N");
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                PanelBucklingViewModel vm = PanelBuckling(root, folder, socket, new AnsweringDialogs());
                Assert.NotNull(vm.ExcelExportCommand);
                Assert.False(vm.ExcelExportCommand.CanExecute());
                Assert.Equal(new[] { 3, 4 }, vm.TotalLoadCases);

                vm.SelectedLoadCaseId = vm.LoadCaseIds.Last();
                int logged = PatranLogLength();
                vm.BucklingEvaluationCommand.Execute();
                Assert.True(System.Threading.SpinWait.SpinUntil(() => vm.PrimeDataItem.DataGridResults?.Count > 0, 15000), "no results read back");
                Assert.Equal(new[] { 201, 202 }, BucklingDb.Panels);
                Assert.Equal(new[] { 3, 4 }, BucklingDb.LoadCases);
                Assert.Equal(new[] { "3:201", "3:202", "4:201", "4:202" }, vm.PrimeDataItem.DataGridResults.Select(r => r.LCID + ":" + r.PanelID));
                Assert.Equal(601.0, vm.PrimeDataItem.DataGridResults[2].SigmaX);
                Assert.Equal(new[] { 201, 202 }, vm.PrimeDataItem.EvaluatedPanels);
                Assert.Equal("ALL", vm.PrimeDataItem.ComputedLoadCases);
                Assert.True(PatranReceived("csrs_pbuck.plot|0|0|2|3|4|2|10|14|14|", logged), "no plot of the results");
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
                if (System.IO.Directory.Exists(folder))
                    System.IO.Directory.Delete(folder, true);
            }
        }

        private static readonly string PatranLog = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patran-commands.log");

        private static int PatranLogLength()
        {
            return System.IO.File.Exists(PatranLog) ? System.IO.File.ReadAllLines(PatranLog).Length : 0;
        }

        /// <summary>Whether the Patran stand-in logged the command after the first lines of its log.</summary>
        private static bool PatranReceived(string command, int after)
        {
            return System.Threading.SpinWait.SpinUntil(() => System.IO.File.Exists(PatranLog) && System.IO.File.ReadAllLines(PatranLog).Skip(after).Contains(command), 15000);
        }

        /// <summary>
        /// Panels evaluated before: the screen reads their rows back from the engine; the export
        /// with the worst load case shown writes a row of each panel, that of its governing load
        /// case, to a workbook in the verification folder.
        /// </summary>
        [Fact]
        public void PanelBuckling_ExportsTheRowsOfTheWorstLoadCaseToAWorkbook()
        {
            Root root = RegisterModel(new[] { 201, 202 }, new[] { 101 });
            HoldBucklingResults();
            // Relative: the verification folder's path is built with the project folder's separators trimmed.
            string folder = "w021-buckling-" + Guid.NewGuid().ToString("N");
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                var evaluated = new PanelBucklingDataItem { StartFrame = 10, EndFrame = 14, HasResults = true, EvaluatedPanels = { 201, 202 }, ComputedLoadCases = "3, 4, " };
                PanelBucklingViewModel vm = PanelBuckling(root, folder, socket, new AnsweringDialogs(), evaluated);
                Assert.Equal(4, vm.PrimeDataItem.DataGridResults.Count);

                vm.SelectedLoadCaseId = vm.LoadCaseIds.Last();
                Assert.True(vm.ExcelExportCommand.CanExecute());
                string book = System.IO.Path.Combine(Csrs.DataModelModule.ModelManager.GetVerificationFolderPath(), "PanelBuckling.xlsm");
                int logged = PatranLogLength();
                vm.ExcelExportCommand.Execute();
                // Patran shows the panels again once the workbook is written.
                Assert.True(PatranReceived("csrs_panels.plot_panels|103.1|132|31|True|True|False|False|False|False|0|Default|", logged), "no export");
                Infragistics.Documents.Excel.Worksheet sheet = Infragistics.Documents.Excel.Workbook.Load(book).Worksheets["Panel Buckling"];
                Assert.Equal("Panel ID", sheet.Rows[0].Cells[0].Value?.ToString());
                Assert.Equal(3, sheet.Rows.Count);
                Assert.Equal(new[] { "201:4", "202:3" }, new[] { 1, 2 }.Select(i => sheet.Rows[i].Cells[0].Value + ":" + sheet.Rows[i].Cells[1].Value));
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
                if (System.IO.Directory.Exists(folder))
                    System.IO.Directory.Delete(folder, true);
            }
        }

        /// <summary>An EPP attribute row of a panel as the engine holds it (45 fields; tnet in field 15).</summary>
        private static string EppRow(int panel, string thickness)
        {
            var fields = Enumerable.Repeat("", 45).ToArray();
            fields[0] = "EPP";
            fields[1] = panel.ToString();
            fields[3] = panel.ToString();
            fields[4] = "2400";
            fields[5] = "800";
            fields[12] = "SP-A";
            fields[15] = thickness;
            fields[17] = "MILD";
            return string.Join("|", fields);
        }

        /// <summary>
        /// Quick buckling: Evaluate asks Patran for the selected panels; the attributes of the
        /// panels it wrote go to the EPP workbook of the project's TB log folder; an edited value
        /// saved (as a log copy, the folder existing) goes back into the engine's panels. Saving
        /// wrote nothing before when the log folder existed (the copy got a new name first and
        /// was then required to exist).
        /// </summary>
        [Fact]
        public void QuickBuckling_EditsTheSelectedPanelsAttributesInAWorkbookAndSavesThemBack()
        {
            Root root = RegisterModel(new[] { 201, 202 }, new[] { 101 });
            string folder = "w021-quick-" + Guid.NewGuid().ToString("N");
            root.ProjectModel.ProjectFolder.Value = folder;
            root.ProjectModel.ProjectName.Value = "Bulk";
            PanelDb.Panels.Clear();
            PanelDb.Panels[201] = EppRow(201, "12");
            PanelDb.Panels[202] = EppRow(202, "14");
            SharedMemory.Groups["16"] = new List<GroupData> { new GroupData { Name = "P201", Ids = { 201 } } };
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                IUnityContainer container = CommonSetup.Container();
                var dialogs = new AnsweringDialogs();
                var vm = new QuickBucklingViewModel(new RegionManager(), new EventAggregator(), container, container.Resolve<ILoggerFacade>(), dialogs, socket);
                vm.OnNavigatedTo(new NavigationContext(null, new Uri("QuickBucklingView", UriKind.Relative)));
                // Patran's answer binds the workbook on the socket's thread: the name first, then the
                // workbook loaded from it, then its short name, the step's last change.
                var bound = new System.Threading.ManualResetEventSlim();
                vm.PropertyChanged += (s, e) => { if (e.PropertyName == "FileNameWithoutExtension" && vm.FileName != null) bound.Set(); };

                vm.EvaluateCommand.Execute();
                string book = System.IO.Path.Combine(folder, "TB_LogFiles", "TB_Bulk_EPP.xlsx");
                Assert.True(bound.Wait(15000), "no workbook");
                Assert.Equal(System.IO.Path.GetFullPath(book), System.IO.Path.GetFullPath(vm.FileName));
                Infragistics.Documents.Excel.Worksheet sheet = vm.Workbook.Worksheets["EPP"];
                Assert.Equal("201", sheet.Rows[3].Cells[1].Value?.ToString());
                Assert.Equal("12", sheet.Rows[3].Cells[15].Value?.ToString());
                Assert.Null(sheet.Rows[4].Cells[0].Value);

                sheet.Rows[3].Cells[15].Value = "11.5";
                vm.SaveCommand.Execute(null);

                Assert.True(dialogs.LastMessage == null || dialogs.LastMessage.StartsWith("Are you sure"), dialogs.LastMessage);
                Assert.Equal("11.5", PanelDb.Panels[201].Split('|')[15]);
                Assert.Equal("14", PanelDb.Panels[202].Split('|')[15]);
                Assert.Equal(2, System.IO.Directory.GetFiles(System.IO.Path.Combine(folder, "TB_LogFiles"), "TB_*_EPP.xlsx").Length);
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
                if (System.IO.Directory.Exists(folder))
                    System.IO.Directory.Delete(folder, true);
            }
        }
            /// <summary>
        /// The model's fine mesh screening folder holding a small opening of two elements (their
        /// engine results: load case 3 and 4, utilisation 0.6 and 0.84), in the model's screening set.
        /// </summary>
        internal static StrengthFMSubStructure AddFineMeshOpening(Root root, GroupNodeModel screeningFolder)
        {
            FEDataModel model = root.FEModel.FEDataModels[0];
            var typeFolder = new GroupNodeModel { DisplayText = "Small Opening", GroupTreeItems = new ObservableCollection<GroupNodeModel>() };
            screeningFolder.GroupTreeItems.Add(typeFolder);
            model.GroupDataInfo.Nodes.Add(screeningFolder);
            var opening = new StrengthFMSubStructure { DisplayText = "Opening 1", StructureRootID = screeningFolder.ID };
            opening.StructureType.Value = (short)ScreeningStructureType.SmallOpening;
            opening.Geometry.LocalDirType = ScreeningStructureType.Quad;
            opening.Geometry.LocalXdirType = LocalDirType.Ydir;
            foreach (int element in new[] { 201, 202 })
            {
                var fineMeshElement = new FineMeshElement { NodeId = element == 201 ? 1 : 5 };
                fineMeshElement.ElementID.Value = element;
                fineMeshElement.FmSegments.Add(1);
                opening.FineMeshElements.Add(fineMeshElement);
            }
            typeFolder.GroupTreeItems.Add(opening);
            var set = new StrengthFineMeshScreening { Name = "M1" };
            set.StrengthFMStructures.Add(opening);
            root.FineMeshScreeningModel.StrFMScreening.Add(set);
            FineMeshScreenDb.Results[opening.Geometry.StructureId] = new List<FineMeshScreenResult>
            {
                new FineMeshScreenResult { ElementId = 201, LoadCase = 3, VonMises = 150, Lambda = 0.6, LambdaPerm = 1 },
                new FineMeshScreenResult { ElementId = 202, LoadCase = 4, VonMises = 210, Lambda = 0.84, LambdaPerm = 1 }
            };
            return opening;
        }

        /// <summary>
        /// Evaluating the selected structure hands the engine the structure and the model's load
        /// cases, takes the engine's worst result as the structure's utilisation (passed below 1),
        /// lists the rows of its worst load case and marks its group tree node.
        /// </summary>
        [Fact]
        public void FineMeshScreening_ScreensTheSelectedStructureAndListsItsWorstLoadCase()
        {
            Root root = RegisterModelWithLoadCases(new[] { 101 });
            var screeningFolder = new GroupNodeModel { DisplayText = "Fine Mesh Screening", GroupTreeItems = new ObservableCollection<GroupNodeModel>() };
            StrengthFMSubStructure opening = AddFineMeshOpening(root, screeningFolder);
            var dialogs = new AnsweringDialogs();
            CommonSetup.Container().RegisterInstance<IProgressbar>("Progressbar", dialogs);
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                var vm = new FineMeshScreeningViewModel(new RegionManager(), new EventAggregator(), socket, dialogs);
                vm.OnNavigatedTo(new NavigationContext(null, new Uri("FineMeshScreeningView", UriKind.Relative)));
                Assert.Same(opening, vm.SelectedSubStructure);

                vm.CalculateCommand.Execute(null);

                Assert.Equal(new[] { 3, 4 }, FineMeshScreenDb.LoadCases);
                Assert.Contains(opening.Geometry.StructureId, FineMeshScreenDb.Screened);
                Assert.True(opening.SrValidated, opening.SrErrMsg);
                Assert.Equal(0.84, opening.SrUL);
                Assert.Equal(4, opening.SrWorstLDCS);
                Assert.Equal(0.84, vm.SrUL);
                Assert.Equal(new[] { "202:4" }, vm.StrFMOuput.Select(r => r.SubStructureName + ":" + r.UsedLoadCaseId));
                Assert.Equal(GroupTreeNodeStatus.EvaluationPassed, opening.NodeStatus);
                Assert.Contains("Opening 1 - Passed", dialogs.LastMessage);
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
                FineMeshScreenDb.Results.Clear();
            }
        }

        /// <summary>
        /// The yielding check evaluates the model's x range in the load cases of the model (the
        /// engine takes von Mises stress and yield utilisation from the element stresses), and the
        /// export writes the rows of the chosen load case: each element's stresses and factors.
        /// </summary>
        [Fact]
        public void YieldingEvaluation_ChecksTheModelAndExportsTheUtilisationRowsOfTheLoadCase()
        {
            Root root = RegisterModelWithLoadCases(new int[0]);
            string folder = Path.Combine(Path.GetTempPath(), "yielding-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            root.ProjectModel.ProjectFolder.Value = folder;
            root.SolutionModel.SolutionDataModels.Add(new Csrs.DataModelEntities.Model.Stage2Model.SolutionModel.SolutionDataModel { ModelID = 1, NastranSolutionFolderPath = folder });
            File.WriteAllText(folder + "\\lM1.xdb", string.Empty);
            YieldDb.Elements[201] = new YieldDb.Element();
            YieldDb.Elements[201].Stresses[3] = new[] { 200.0, 0, 0 };
            YieldDb.Elements[201].Stresses[4] = new[] { 100.0, 0, 0 };
            YieldDb.Elements[202] = new YieldDb.Element { Material = "HT36", ReH = 355 };
            YieldDb.Elements[202].Stresses[3] = new[] { 0, 0, 100.0 };
            var dialogs = new AnsweringDialogs();
            CommonSetup.Container().RegisterInstance<IProgressbar>("Progressbar", new WorkOnlyProgress());
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                var vm = new YieldingEvaluationViewModel(null, new EventAggregator(), socket, dialogs);
                vm.OnNavigatedTo(new NavigationContext(null, new Uri("YieldingEvaluationView", UriKind.Relative)));

                // The check's run (CalculateYielding) calls Dispatcher.Invoke(Action), which Mono's
                // WindowsBase lacks: the test runs the engine command as it does.
                double xMin = 0, xMax = 0;
                new TORNENO.RuleEngineWrapper.DAC.DataAccess().GetModelXRange(ref xMin, ref xMax);
                using (var check = new TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedYieldEval())
                {
                    check.setModelXMinXMax(xMin, xMax);
                    check.setAverageSet(new List<int>());
                    check.setloadcase(Csrs.DataModel.Accessor.LoadCaseXDBAccessor.GetControllingLoads().YieldingLoadCases);
                    Assert.Equal(0, check.Execute());
                }

                Assert.Equal(new[] { 3, 4 }, YieldDb.LoadCases);
                Assert.Equal(3, YieldDb.Results.Count);
                vm.SelectedExportOption = ExportOption.Excel;
                vm.ExportToExcelCommand.Execute(null);

                Infragistics.Documents.Excel.Worksheet sheet = Infragistics.Documents.Excel.Workbook.Load(Path.Combine(folder, "Untitled.xlsx")).Worksheets[0];
                var rows = sheet.Rows.Skip(1).Select(r => string.Join(" ", Enumerable.Range(0, 11).Select(c => Convert.ToString(r.Cells[c].Value, CultureInfo.InvariantCulture)))).ToList();
                Assert.Equal(new[] { "201 3 MildSteel 1 200 0 0 200 1 " + (200 / 235.0).ToString(CultureInfo.InvariantCulture) + " " + (200 / 235.0).ToString(CultureInfo.InvariantCulture), "202 3 HT36 1 0 0 100 " + (100 * Math.Sqrt(3)).ToString(CultureInfo.InvariantCulture) + " 1 " + (100 * Math.Sqrt(3) / 355).ToString(CultureInfo.InvariantCulture) + " " + (100 * Math.Sqrt(3) / 355).ToString(CultureInfo.InvariantCulture) }, rows);
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
                YieldDb.Elements.Clear();
                YieldDb.Results.Clear();
                Directory.Delete(folder, true);
            }
        }

        /// <summary>The column buckling run of the test: each flange of the column utilised as given per load case.</summary>
        internal sealed class FlangeEvaluation : Csrs.Stage2.Common.IColumnBucklingEvaluation
        {
            public readonly List<string> Evaluated = new List<string>();

            public void RemoveRDataFromOS(ColumnDefinition column)
            {
                column.Evaluation.EvalResults.Clear();
            }

            public void Start(ColumnDefinition column, out string resultString)
            {
                Evaluated.Add(column.Name.Value + ":" + string.Join(",", column.Evaluation.SelectedLoadCases) + ":" + column.Section.SectionProp.Apill.Value.ToString(CultureInfo.InvariantCulture));
                foreach (var (loadCase, utilisation) in new[] { (3, 0.45), (4, 0.72) })
                {
                    var result = new ColumnBucklingEvaluationResult { Flange = column.Flange };
                    result.LoadCase.Value = loadCase;
                    result.UtilFactor.Value = utilisation;
                    result.AllowUtilFactor.Value = 0.9;
                    column.Evaluation.EvalResults.Add(result);
                }
                resultString = string.Empty;
            }
        }

        /// <summary>
        /// The model's beam column folder with one I300 column of two elements (load cases 3 and
        /// 4), and the flange evaluation the engine's column buckling hands it to.
        /// </summary>
        internal static ColumnDefinition AddDefinedColumn(out ColumnSectionDefinition section, out IUnityContainer container)
        {
            Root root = RegisterModelWithLoadCases(new int[0]);
            container = CommonSetup.Container();
            container.RegisterType<IGroupTreeOperationsMediator, ColumnBucklingFolderOperationsMediator>("ColumnBucklingFolderOperationsMediator");
            container.RegisterType<IGroupTreeOperationsMediator, ColumnBucklingGroupOperationsMediator>("ColumnBucklingGroupOperationsMediator");
            var folder = new ColumnBucklingFolderModel { Name = "Beam Column Group" };
            root.FEModel.FEDataModels[0].GroupDataInfo.Nodes.Add(folder);
            section = new ColumnSectionDefinition();
            section.Name.Value = "I300";
            section.SectionType.Nvalue = Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType.Section4;
            section.Dwt.Nvalue = 300;
            section.Tw.Nvalue = 10;
            section.Bf.Nvalue = 150;
            section.Tf.Nvalue = 12;
            section.SectionProp = new ColumnSectionProperties();
            root.ColumnBucklingModel = new ColumnBucklingModel();
            root.ColumnBucklingModel.ColumnSections.Add(section);
            var column = new ColumnDefinition { Section = section };
            column.Name.Value = "Pillar 1";
            column.ElementIds.Add(201);
            column.ElementIds.Add(202);
            column.Evaluation.SelectedLoadCases = new List<int> { 3, 4 };
            var data = new ColumnBucklingData { GroupNodeID = folder.ID };
            data.Columns.Add(column);
            root.ColumnBucklingModel.ColumnBucklingData.Add(data);
            container.RegisterInstance<Csrs.Stage2.Common.IColumnBucklingEvaluation>(new FlangeEvaluation());
            return column;
        }

        /// <summary>
        /// Evaluating a defined column computes its I section's properties in the engine (area,
        /// second moment), hands the column to the buckling evaluation, and takes its worst
        /// demand over capacity (0.72 / 0.9) as the column's result: passed, as the summary says.
        /// A column cleared and chosen again is current again (it stayed empty before).
        /// </summary>
        [Fact]
        public void ColumnBuckling_EvaluatesADefinedColumnAgainstItsCapacity()
        {
            ColumnSectionDefinition section;
            IUnityContainer container;
            ColumnDefinition column = AddDefinedColumn(out section, out container);
            var evaluation = (FlangeEvaluation)container.Resolve<Csrs.Stage2.Common.IColumnBucklingEvaluation>();
            var dialogs = new AnsweringDialogs();
            container.RegisterInstance<IProgressbar>("Progressbar", dialogs);
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                var vm = new ColumnBucklingViewModel(container, null, new EventAggregator(), socket, dialogs);
                vm.CurrentColumn = column;
                // Cleared (a click on the grid's blank area) and chosen again: the column is current again.
                vm.CurrentColumn = null;
                vm.CurrentColumn = column;
                Assert.Same(column, vm.CurrentColumn);

                vm.EvaluateCmd.Execute(null);

                Assert.True(section.IsCalculated);
                Assert.Equal(66.0, section.Area.Value, 6);
                Assert.Equal(11015.28, section.MomentOfInertiaY.Value, 6);
                Assert.Equal(new[] { "Pillar 1:3,4:66" }, evaluation.Evaluated);
                Assert.Equal(0.8, column.EvaluationResult.MaxDemandCapacityRatio.Value, 6);
                Assert.True(column.ColumnBucklingResult);
                Assert.Contains("Pillar 1 : Passed", dialogs.LastMessage);
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
            }
        }
    }
}
