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
using System;
using System.Collections.Generic;
using System.Linq;
using CSRS.DAC;
using Csrs.DataModel.Entities.Enums;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.FatigueAssessmentModule.ViewModel;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.StrengthAssessmentModule.ViewModel;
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

        /// <summary>
        /// The checked relative displacement runs the batch's relative displacement over the
        /// relative displacement folders of the activated model's tree, in one Patran session
        /// (construct, the folders' groups, destruct). The step ran nothing before.
        /// </summary>
        [Fact]
        public void BatchReRun_RelativeDisplacementRunsOverTheTreesFoldersInOnePatranSession()
        {
            Root root = StrengthAssessmentTests.RegisterModelWithLoadCases(new int[0]);
            var folder = new RelDispFolderDefinition { GroupName = "Cargo hold 3", ChildGroups = new System.Collections.ObjectModel.ObservableCollection<GroupNodeModel>() };
            var relDisp = new RelDispRootFolderDefinition { GroupName = "Relative Displacement", ChildGroups = new System.Collections.ObjectModel.ObservableCollection<GroupNodeModel> { folder } };
            root.FEModel.FEDataModels[0].GroupDataInfo.Nodes.Add(relDisp);
            IUnityContainer container = CommonSetup.Container();
            container.RegisterInstance<IProgressbar>("Progressbar", new ReportedProgress());
            string log = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patran-commands.log");
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                container.RegisterInstance<ISocketServices>(socket);
                var batch = new BatchReRunViewModel(new RegionManager(), new EventAggregator());
                batch.Reports.First().ReportTasks.Single(t => t.TaskId == "RelativeDisplacement").IsChecked = true;

                batch.BatchReRunRptClicked.Execute();

                string[] session = { "csrs_rel_disp.construct|", "csrs_rel_disp.destruct|" };
                Assert.True(System.Threading.SpinWait.SpinUntil(() => System.IO.File.Exists(log) && System.IO.File.ReadAllLines(log).Where(session.Contains).SequenceEqual(session), 5000), "no relative displacement session");
            }
            finally
            {
                container.RegisterType<ISocketServices, TORNENO.SocketServices.PatranSocketServices>(new ContainerControlledLifetimeManager());
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
                root.FEModel.FEDataModels[0].GroupDataInfo.Nodes.Remove(relDisp);
            }
        }

        /// <summary>The progress as the batch run reports it, step by step.</summary>
        private sealed class ReportedProgress : WorkOnlyProgress, IProgressbar
        {
            public readonly List<string> Steps = new List<string>();
            void IProgressbar.SetProgressForPatran_Batchrerun(string message) { Steps.Add(message); }
            public string Completed;
            void IProgressbar.SetProgressMessage(string message) { Completed = message; }
        }

        /// <summary>
        /// The checked fine mesh screening hands the screening folder of the group tree to the
        /// screen: the engine screens each structure below it and the structure takes its result.
        /// </summary>
        [Fact]
        public void BatchReRun_FineMeshScreeningScreensTheStructuresOfTheFolderOnTheScreen()
        {
            Root root = StrengthAssessmentTests.RegisterModelWithLoadCases(new[] { 101 });
            CommonSetup.Container().RegisterType<IGroupTreeOperationsMediator, FatigueTests.FolderOperations>("FineMeshGTOperations");
            var folder = new ScreeningFolderModel { GroupName = "Fine Mesh Screening" };
            StrengthFMSubStructure opening = StrengthAssessmentTests.AddFineMeshOpening(root, folder);
            opening.Tag = opening;
            var dialogs = new AnsweringDialogs();
            CommonSetup.Container().RegisterInstance<IProgressbar>("Progressbar", new ReportedProgress());
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                var screen = new FineMeshScreeningViewModel(new RegionManager(), new EventAggregator(), socket, dialogs);
                screen.OnNavigatedTo(new NavigationContext(null, new Uri("FineMeshScreeningView", UriKind.Relative)));
                CommonSetup.Container().RegisterInstance<IViewModel>("FineMeshScreeningViewModel", screen);
                var batch = new BatchReRunViewModel(new RegionManager(), new EventAggregator());
                batch.Reports.First().ReportTasks.Single(t => t.TaskId == "FineMeshScreening").IsChecked = true;

                batch.BatchReRunRptClicked.Execute();

                Assert.Contains(opening.Geometry.StructureId, FineMeshScreenDb.Screened);
                Assert.Equal(0.84, opening.SrUL);
                Assert.Equal(4, opening.SrWorstLDCS);
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
                FineMeshScreenDb.Results.Clear();
            }
        }

        /// <summary>
        /// The checked column buckling hands the beam column folder to the screen: each column of
        /// the folder is evaluated, its section's properties computed first (the area the
        /// evaluation is given), and takes its result.
        /// </summary>
        [Fact]
        public void BatchReRun_ColumnBucklingEvaluatesTheColumnsOfTheFolderOnTheScreen()
        {
            ColumnSectionDefinition section;
            IUnityContainer container;
            ColumnDefinition column = StrengthAssessmentTests.AddDefinedColumn(out section, out container);
            var evaluation = (StrengthAssessmentTests.FlangeEvaluation)container.Resolve<Csrs.Stage2.Common.IColumnBucklingEvaluation>();
            var dialogs = new AnsweringDialogs();
            container.RegisterInstance<IProgressbar>("Progressbar", dialogs);
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                var screen = new ColumnBucklingViewModel(container, null, new EventAggregator(), socket, dialogs);
                screen.CurrentColumn = column;
                container.RegisterInstance<IViewModel>("ColumnBucklingViewModel", screen);
                var batch = new BatchReRunViewModel(new RegionManager(), new EventAggregator());
                batch.Reports.First().ReportTasks.Single(t => t.TaskId == "ColumnBuckling").IsChecked = true;

                batch.BatchReRunRptClicked.Execute();
                Assert.True(section.IsCalculated);
                Assert.Equal(new[] { "Pillar 1:3,4:66" }, evaluation.Evaluated);
                Assert.True(column.ColumnBucklingResult);
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
            }
        }

        /// <summary>
        /// The checked fatigue screening screens every structure of the screening folder that has
        /// its elements (the engine, stand-in, gives its damages and lives): the model has fatigue
        /// load cases and Patran holds the structures' groups.
        /// </summary>
        [Fact]
        public void BatchReRun_FatigueScreeningScreensTheStructuresOfTheFolder()
        {
            FatigueTests.WithPatran((screens, dialogs) =>
            {
                BasicDataScreenTests.RegisterStiffenerCalculators();
                FatigueFMScreeningViewModel screening = FatigueTests.OpenScreening(screens);
                CommonSetup.Container().RegisterInstance<IAddGroupView>("AddGroupTreeNodeView", new FatigueTests.TypingAddGroupView("K-3"));
                screening.SubStructure = screening.FatScreeningStructures.First(s => s.Name == "Add New");
                FatigueFMSubStructure structure = screening.SubStructure;
                var element = new FatigueScrnElement();
                element.ElementID.Value = 3302;
                structure.Elements = new System.Collections.ObjectModel.ObservableCollection<FatigueScrnElement> { element };
                Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                var cases = new Csrs.DataModelEntities.Model.LoadCaseControlModel();
                cases.ModelId.Value = 4;
                cases.FatigueLoadCases = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModelEntities.Model.LoadCase> { new Csrs.DataModelEntities.Model.LoadCase() };
                root.LDCSModel.LoadCaseControlDataModels.Add(cases);
                root.SolutionModel.SolutionDataModels.Add(new Csrs.DataModelEntities.Model.Stage2Model.SolutionModel.SolutionDataModel { ModelID = 4 });
                root.CompartmentInformationModel.CompInfoColl = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<CompartmentInformation>();
                SharedMemory.Groups["screening"] = new List<GroupData> { new GroupData { Name = "K-3" } };
                FatigueDb.Screening["K-3"] = new[] { 0.1, 0.2, 0.1, 0.05, 0.45, 55.0, 25.0 };
                try
                {
                    var batch = new BatchReRunViewModel(new RegionManager(), new EventAggregator());
                    batch.Reports.First().ReportTasks.Single(t => t.TaskId == "FatigueScreening").IsChecked = true;

                    batch.BatchReRunRptClicked.Execute();

                    Assert.Contains("K-3", FatigueDb.Screened);
                    Assert.True(structure.IsScreeningExecuted.Value);
                    Assert.Equal(55.0, structure.TF.Value);
                }
                finally
                {
                    SharedMemory.Groups.Remove("screening");
                }
            });
        }

        /// <summary>
        /// A step that fails is logged and the run goes on: without the column buckling and fine
        /// mesh screening folders in the group tree both checked steps fail, and the run completes.
        /// </summary>
        [Fact]
        public void BatchReRun_AFailingStepIsLoggedAndTheRunGoesOnAndCompletes()
        {
            CommonSetup.RegisterRoot();
            var progress = new ReportedProgress();
            CommonSetup.Container().RegisterInstance<IProgressbar>("Progressbar", progress);
            var batch = new BatchReRunViewModel(new RegionManager(), new EventAggregator());
            foreach (ReportTaskNodeModel task in batch.Reports.First().ReportTasks.Where(t => t.TaskId == "FineMeshScreening" || t.TaskId == "ColumnBuckling"))
            {
                task.IsChecked = true;
            }

            batch.BatchReRunRptClicked.Execute();

            Assert.Equal(new[] { "Re-Run Inprogress : Column Buckling", "Re-Run Inprogress : FineMesh Screening" }, progress.Steps);
            Assert.Equal("Re-Run Completed", progress.Completed);
        }

        /// <summary>An open project whose activated model has a load case control (the process master reads the project once, when first used).</summary>
        private static Csrs.DataModelEntities.Model.LoadCaseControlModel LdcsProject()
        {
            Root root = LoadsTests.ProjectWithLoadCases(new[] { 11 }, new int[0]);
            if (root.FrameTableModel.FLCollection == null)
                root.FrameTableModel.FLCollection = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<FrameLocation>();
            root.FEModel.FEDataModels[0].ModelFileName = new DataAttribute<string>("Hold.bdf");
            return root.LDCSModel.LoadCaseControlDataModels[0];
        }

        /// <summary>
        /// The batch's regeneration of the LDCS patterns and cases: the engine's patterns and cases
        /// become the activated model's, with the load case screen's tank input types; a modified
        /// analysis keeps them beside the original ones.
        /// </summary>
        [Fact]
        public void BatchReRun_LdcsPatternRegenerationGivesTheActivatedModelTheEnginesPatternsAndCases()
        {
            Csrs.DataModelEntities.Model.LoadCaseControlModel cases = LdcsProject();
            AnsweringDialogs dialogs;
            IUnityContainer screens = FEScreens.Register(CommonSetup.Container(), new TORNENO.SocketServices.PatranSocketServices(), out dialogs);
            screens.RegisterInstance<IUnityContainer>(screens);
            CommonSetup.Container().RegisterInstance<IViewModel>("LoadCaseViewModel", screens.Resolve<Csrs.LoadsModule.ViewModels.LoadCaseViewModel>());
            var batch = new BatchReRunViewModel(new RegionManager(), new EventAggregator());
            var master = Csrs.LoadsModule.ViewModels.DACWrapperInstance.Instance.processMaster;
            var pattern = new Csrs.DataModelEntities.Model.GUILoadPattern { patternName = "A1", condition = "Harbour", isLMP = 1, draughtDefault = 10f, draughtActual = 9f, draughtEditable = 3, gmEditable = 1, gmDefault = 2f, gmActual = 3f, gmFormula = "G", krEditable = 1, krDefault = 4f, krActual = 4f, krFormula = "LMD otherwise K", draughtFormula = "T" };
            pattern.lstTankInfo.Add(new Csrs.DataModelEntities.Model.TankInfo { tankId = 5, tankName = "COT2", tankDesign = "Cargo", tankContent = "1" });
            // (The engine's lists hold what an earlier run left.)
            master.LstGuiLoadPatterns.Clear();
            master.LstGuiLoadCases.Clear();
            master.LstGuiLoadPatterns.Add(pattern);
            master.LstGuiLoadCases.Add(new Csrs.DataModelEntities.Model.GUILoadCase { load_case_id = 7, pattern_name = "A1", condition = "Harbour", edw_name = "HSM-1", swbm_adj = "N", swbm_sign = "NULL", swsf_adj = "N", swsf_location = "NA" });
            try
            {
                batch.GenerateOT_LoadPatterns(LDCSAnalysisType.Modified.ToString());
                Assert.Equal(new[] { "A1" }, cases.AdditionalLoadPatterns.Select(p => p.LoadPatternID.Value));
                Assert.Empty(cases.LoadPatterns);

                batch.GenerateOT_LoadPatterns(LDCSAnalysisType.Strength.ToString());
                batch.GenerateOT_LoadCases(LDCSAnalysisType.Strength.ToString());
            }
            finally
            {
                master.LstGuiLoadPatterns.Clear();
                master.LstGuiLoadCases.Clear();
            }
            var a1 = cases.LoadPatterns.Single();
            // A maximum draught shows as such; a harbour pattern's GM and kr are not editable: no result (-1), formula kept whole.
            Assert.Equal(new[] { 10f, 9f, 9f }, new[] { a1.Draught.Default.Value, a1.Draught.FEM.Value, a1.Draught.LM.Value });
            Assert.Equal("Max", a1.Draught.FormulaArg2.Value);
            Assert.False(a1.GM.IsEditable.Value);
            Assert.Equal(-1f, a1.GM.LM.Value);
            Assert.Equal("LMD otherwise K", a1.Kr.Formula.Value);
            Assert.True(a1.IsPatternSaved);
            // The full cargo tank is ticked, as the design context gives it (the engine's pattern is a system one).
            Assert.True(a1.LstCargoTanks.Single().IsFilled.Value);
            Assert.Equal(EnumInputType.DesignContext, a1.LstCargoTanks[0].IsFilled.InputType);
            Assert.Equal(new[] { 7 }, cases.LoadCases.Select(c => c.LoadCaseID.Value));
        }

        /// <summary>
        /// The batch's regeneration of a bulk carrier's LDCS patterns: outside block loading a pattern
        /// with a hold of the block loading formula is hidden; the others get the engine's draught, GM
        /// (editable unless in harbour, its formula shown without the loading manual prefix), kr and
        /// holds (a part loaded hold's mass marked p).
        /// </summary>
        [Fact]
        public void BatchReRun_BcPatternRegenerationHidesBlockLoadingPatternsAndTakesTheEnginesValues()
        {
            Csrs.DataModelEntities.Model.LoadCaseControlModel cases = LdcsProject();
            CommonSetup.Container().RegisterInstance<IProgressbar>("Progressbar", new ReportedProgress());
            var batch = new BatchReRunViewModel(new RegionManager(), new EventAggregator());
            var master = Csrs.LoadsModule.ViewModels.DACWrapperInstance.Instance.processMaster;
            master.LstGuiLoadPatterns.Clear();
            var loaded = new Csrs.DataModelEntities.Model.GUILoadPattern { patternName = "S1", condition = "Seagoing", draughtDefault = 12f, draughtActual = 11f, draughtEditable = 2, gmEditable = 1, gmDefault = 2f, gmActual = 2f, gmFormula = "LMD otherwise GM0", krEditable = 1, krFormula = "K" };
            loaded.lstTankInfo.Add(new Csrs.DataModelEntities.Model.TankInfo { tankId = 3, tankName = "H3", tankDesign = "Cargo", tankContent = "MHD+0.1*MH", loadStatus = Csrs.DataModelEntities.Model.ModelEnum.LOADSTATUS.CARGOPARTIAL });
            loaded.lstTankInfo.Add(new Csrs.DataModelEntities.Model.TankInfo { tankId = 9, tankName = "WB1", tankDesign = "Ballast", tankContent = "1" });
            var block = new Csrs.DataModelEntities.Model.GUILoadPattern { patternName = "B1", condition = "Harbour", gmFormula = "G", krFormula = "K", draughtFormula = "T" };
            block.lstTankInfo.Add(new Csrs.DataModelEntities.Model.TankInfo { tankId = 4, tankName = "H4", tankDesign = "Cargo", tankContent = Csrs.DataModelEntities.Model.CargoMassHoldDD.BC_FORMULA1 });
            master.LstGuiLoadPatterns.Add(loaded);
            master.LstGuiLoadPatterns.Add(block);
            try
            {
                batch.GenerateBC_LoadPatterns(LDCSAnalysisType.Strength.ToString());
            }
            finally
            {
                master.LstGuiLoadPatterns.Clear();
            }
            Assert.Equal(new[] { "S1" }, cases.LoadPatterns.Select(p => p.LoadPatternID.Value));
            Assert.Contains("B1", cases.LstHidePattern);
            var s1 = cases.LoadPatterns[0];
            Assert.Equal(new[] { 12f, 11f, 11f }, new[] { s1.Draught.Default.Value, s1.Draught.FEM.Value, s1.Draught.LM.Value });
            Assert.Equal("2", s1.Draught.LDMState.Value);
            Assert.True(s1.GM.IsEditable.Value);
            Assert.Equal(-1f, s1.GM.LM.Value);
            Assert.Equal("GM0", s1.GM.Formula.Value);
            Assert.Equal("(MHD+0.1*MH)p", s1.LstCargoHolds.Single().MassContent.Value);
            Assert.True(s1.LstBallastTanks.Single().IsFilled.Value);
        }

        /// <summary>
        /// The batch's regeneration of a bulk carrier's LDCS cases: a case of a hidden pattern is left out; a harbour case
        /// has no design wave; an unadjusted user-defined case's bending moment percentage is not applicable (-1), a shear
        /// force ratio becomes its percentage without sign; a preliminary analysis' cases are kept beside the others.
        /// </summary>
        [Fact]
        public void BatchReRun_BcCaseRegenerationTakesTheEnginesCasesOfTheShownPatterns()
        {
            Csrs.DataModelEntities.Model.LoadCaseControlModel cases = LdcsProject();
            cases.LstHidePattern.Add("B1");
            CommonSetup.Container().RegisterInstance<IProgressbar>("Progressbar", new ReportedProgress());
            var batch = new BatchReRunViewModel(new RegionManager(), new EventAggregator());
            var master = Csrs.LoadsModule.ViewModels.DACWrapperInstance.Instance.processMaster;
            master.LstGuiLoadCases.Clear();
            master.LstGuiLoadCases.Add(new Csrs.DataModelEntities.Model.GUILoadCase { load_case_id = 7, pattern_name = "S1", condition = "Harbour", edw_name = "HSM-1", is_user_defined = 1, swbm_adj = "N", swbm_sign = "NULL", swbm_cbmlc = 0.5f, swsf_adj = "A", swsf_csflc = -0.4f, swsf_location = "NA", max_cflc = "F" });
            master.LstGuiLoadCases.Add(new Csrs.DataModelEntities.Model.GUILoadCase { load_case_id = 8, pattern_name = "B1", condition = "Seagoing", swbm_adj = "N", swsf_adj = "N" });
            try
            {
                batch.GenerateBC_LoadCases(LDCSAnalysisType.Strength.ToString());
                batch.GenerateBC_LoadCases(LDCSAnalysisType.PRELIMINARY.ToString());
            }
            finally
            {
                master.LstGuiLoadCases.Clear();
            }
            Csrs.DataModelEntities.Model.LoadCase c7 = cases.LoadCases.Single();
            Assert.Equal(new[] { 7 }, cases.AdditionalLoadCases.Select(c => c.LoadCaseID.Value));
            Assert.Equal("S1", c7.LoadPatternID.Value);
            Assert.Equal(string.Empty, c7.EDW.Value);
            Assert.Equal(-1, c7.SWBMAdjustment.TargetValueForSWBM, 6);
            Assert.Equal(string.Empty, c7.SWBMAdjustment.ShearForceOrBendingMoment);
            Assert.Equal(40, c7.SWSFAdjustment.ShearForce, 4);
            Assert.Equal(string.Empty, c7.SWSFAdjustment.SWSFAdjLocation);
            Assert.Equal("F", c7.SWSFAdjustment.MaxLocationForSWSF);
        }

        /// <summary>
        /// The checked hull girder targets and loads and fatigue assessment run, in the tree's order,
        /// through their screens' own commands, each step reported; an unchecked task does not run.
        /// The targets screen refuses to calculate without an analysis chosen, the loads screen to
        /// adjust without hull girder targets, and the fatigue step still runs. A hot spot without its
        /// elements can't be assessed: the assessment gives its message; with its elements the engine
        /// (stand-in) assesses it.
        /// </summary>
        [Fact]
        public void BatchReRun_RunsTheCheckedTasksThroughTheirScreensAndReportsEach()
        {
            FatigueTests.WithPatran((screens, dialogs) =>
            {
                IUnityContainer app = CommonSetup.Container();
                var progress = new ReportedProgress();
                app.RegisterInstance<IProgressbar>("Progressbar", progress);
                Root root;
                FatigueAssessmentViewModel assessment = FatigueTests.OpenAssessment(screens, out root);
                FatigueHotSpotDefinition hotSpot = FatigueTests.AddHotSpot(assessment, "Deck", "HS-9");
                hotSpot.StructureDetail.Nvalue = FatigueStructureDetails.WeldedLowerHopperKnuckle;
                assessment.DetailChangedCommand.Execute(null);
                hotSpot.JointType.Nvalue = FatigueJointType.Flange;
                FatigueDb.Lives["HS-9"] = new List<FatigueLifeResult> { new FatigueLifeResult { LoadingCondition = (int)LoadingCondition.FullLoad, Surface = (int)SurfaceType.Top, FatigueLife = 30, DesignLife = 25 } };
                FatigueDb.Assessed.RemoveAll(n => n == "HS-9");
                app.RegisterInstance<IViewModel>("FatigueAssessmentViewModel", assessment);
                app.RegisterType<ICardmod, Cardmod>("Cardmod");
                app.RegisterInstance(new ActiveHullGirderTargets { ActiveTargets = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<HullGirderTarget>() });
                IUnityContainer loadsScreens = screens.CreateChildContainer();
                var loadsDialogs = new AnsweringDialogs();
                loadsScreens.RegisterInstance<IDialogService>(loadsDialogs);
                loadsScreens.RegisterInstance<IUnityContainer>(loadsScreens);
                app.RegisterInstance<IViewModel>("HullGirderLoadsViewModel", loadsScreens.Resolve<Csrs.LoadsModule.ViewModels.HullGirderLoadsViewModel>());
                // The project's load case control has no analysis chosen: the targets screen refuses to calculate.
                var loadCaseControl = new Csrs.DataModelEntities.Model.LoadCaseControlModel();
                loadCaseControl.ModelId.Value = Csrs.Common.AppContext.Current.ModelID;
                CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").LDCSModel.LoadCaseControlDataModels.Add(loadCaseControl);
                // (The targets screen takes its dialogs from the application's container.)
                var appDialogs = app.IsRegistered<IDialogService>() ? app.Resolve<IDialogService>() : null;
                var targetsDialogs = new AnsweringDialogs();
                app.RegisterInstance<IDialogService>(targetsDialogs);
                app.RegisterInstance<IViewModel>("HullGirderTargetsViewModel", loadsScreens.Resolve<Csrs.LoadsModule.ViewModels.HullGirderTargetsViewModel>());
                if (appDialogs != null)
                    app.RegisterInstance(appDialogs);
                else
                    app.RegisterType(typeof(IDialogService), Type.GetType("Csrs.Common.CsrsDialogService,Csrs.Common"), new ContainerControlledLifetimeManager());

                var batch = new BatchReRunViewModel(new RegionManager(), new EventAggregator());
                Action run = () =>
                {
                    foreach (ReportTaskNodeModel task in batch.Reports.First().ReportTasks.Where(t => t.TaskId == "FatigueAssessment" || t.TaskId == "HullGirderLoads" || t.TaskId == "HullGirderTargets"))
                    {
                        task.IsChecked = true;
                    }
                    batch.BatchReRunRptClicked.Execute();
                };
                run();

                Assert.Equal(new[] { "Re-Run Inprogress : HullGirder Targets", "Re-Run Inprogress : HullGirder Loads", "Re-Run Inprogress : Fatigue Assessment" }, progress.Steps);
                Assert.Equal("No hull girder targets are defined for the active model.", loadsDialogs.LastMessage);
                Assert.Equal(CsrsFrameworkHelper.GetErrorMessage("GHT0001") ?? "GHT0001", targetsDialogs.LastMessage);
                Assert.Equal("Elements cannot be blank and all the elements should be distinct.", dialogs.LastMessage);
                Assert.DoesNotContain("HS-9", FatigueDb.Assessed);

                FatigueTests.PickElementRows(assessment, hotSpot, 101);
                run();
                Assert.Contains("HS-9", FatigueDb.Assessed);
                Assert.Equal(30.0, hotSpot.ResultsSummary.Single().FatigueLife.Value);
            });
        }
            /// <summary>
        /// The batch's element attributes and frame properties over the FE model (a closed box of 10 mm plates, 2 m wide
        /// and high, with a 20 cm2 deck stiffener, from x 0 to 10): the engine lists each element of the model's range, and
        /// the frame at x 5 gets its section's areas, neutral axis and moduli, kept as its initial values too.
        /// </summary>
        [Fact]
        public void BatchReRun_ElementAttributesAndFramePropertiesWorkOnTheFEModel()
        {
            Root root = LoadsTests.ProjectWithLoadCases(new[] { 11 }, new int[0]);
            root.FrameTableModel.FLCollection = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<FrameLocation>();
            var frame = new FramePropertyDataModel { FrameNumber = 10, FrameDistance = 5 };
            root.FramePropertyModel.FramePropertyDataModels = new System.Collections.ObjectModel.ObservableCollection<FramePropertyDataModel> { frame };
            root.PrincipleParticularsModel.MouldedDepth.Value = 2;
            FeData fe = FeData.Current;
            fe.Clear();
            double[][] corners = { new double[] { -1, 0 }, new double[] { 1, 0 }, new double[] { 1, 2 }, new double[] { -1, 2 } };
            for (int n = 0; n < 4; n++)
            {
                fe.NodeCoordinates[n + 1] = new[] { 0, corners[n][0], corners[n][1] };
                fe.NodeCoordinates[n + 11] = new[] { 10, corners[n][0], corners[n][1] };
                fe.ElementNodes[n + 101] = new[] { n + 1, (n + 1) % 4 + 1, (n + 1) % 4 + 11, n + 11 };
                fe.ElementTypes[n + 101] = 4;
                fe.Thickness[n + 101] = 10;
            }
            fe.NodeCoordinates[21] = new double[] { 0, 0, 2 };
            fe.NodeCoordinates[22] = new double[] { 10, 0, 2 };
            fe.ElementNodes[201] = new[] { 21, 22 };
            fe.ElementTypes[201] = 1;
            fe.BeamAreas[201] = 20;
            try
            {
                var batch = new BatchReRunViewModel(new RegionManager(), new EventAggregator());
                foreach (ReportTaskNodeModel task in batch.Reports.First().ReportTasks.Where(t => t.TaskId == "ElementAttributes" || t.TaskId == "FrameProperties"))
                    task.IsChecked = true;
                batch.BatchReRunRptClicked.Execute();

                Assert.Equal(new[] { 101, 102, 103, 104 }, ElemAttrInterface.Tables["PlateGross"].Rows.Select(r => (int)r[0]));
                Assert.Equal(201, (int)ElemAttrInterface.Tables["StiffenerNet"].Rows.Single()[0]);
                Assert.Equal(0.002, frame.TotalStiffenerSectionArea.Value, 9);
                Assert.Equal(0.08, frame.TotalPlateSectionArea.Value, 9);
                Assert.Equal(0.082, frame.InitialTotalSectionArea.Value, 9);
                double naZ = 0.084 / 0.082, iy = 0.02 * naZ * naZ + 0.022 * (2 - naZ) * (2 - naZ) + 2 * (0.02 * 4 / 12 + 0.02 * (1 - naZ) * (1 - naZ));
                Assert.Equal(naZ, frame.NeutralAxisZ.Value, 9);
                Assert.Equal(0, frame.NeutralAxisY.Value, 9);
                Assert.Equal(iy / (2 - naZ), frame.SectionModulusAtDeck.Value, 9);
                Assert.Equal(iy / naZ, frame.InitialSectionModulusAtBottom.Value, 9);
            }
            finally
            {
                fe.Clear();
            }
        }
    }
}
