using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.Converters;
using Csrs.LoadsModule.ViewModels;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Common;
using Csrs.Tests.Common;
using Microsoft.Practices.Prism.Regions;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 010 loads module pieces that run without WPF.
    /// </summary>
    [Collection("Common")]
    public class LoadsTests
    {
        /// <summary>
        /// A project whose activated FE model (id 1) has the given strength and fatigue load cases.
        /// </summary>
        internal static Root ProjectWithLoadCases(int[] strength, int[] fatigue)
        {
            IUnityContainer container = CommonSetup.Container();
            if (!container.IsRegistered<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel>("StiffenerCalculator"))
            {
                container.RegisterType<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculator", new ContainerControlledLifetimeManager());
            }
            var root = new Root();
            var model = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            model.ModelId.Value = 1;
            model.IsActivated.Value = true;
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { model };
            var cases = new LoadCaseControlModel();
            cases.ModelId.Value = 1;
            foreach (int id in strength)
                cases.LoadCases.Add(new LoadCase { LoadCaseID = { Value = id } });
            foreach (int id in fatigue)
                cases.FatigueLoadCases.Add(new LoadCase { LoadCaseID = { Value = id } });
            root.LDCSModel.LoadCaseControlDataModels.Add(cases);
            container.RegisterInstance(typeof(Root), "Root", root);
            return root;
        }

        /// <summary>
        /// The screen resolved as the module registers it, over the test's dialogs and an
        /// unattached Patran link.
        /// </summary>
        private static T Resolve<T>(string name, out AnsweringDialogs dialogs) where T : class
        {
            IUnityContainer container = FEScreens.Register(CommonSetup.Container(), new TORNENO.SocketServices.PatranSocketServices(), out dialogs);
            container.RegisterInstance<IUnityContainer>(container);
            container.RegisterType(typeof(IViewModel), typeof(T), name);
            return (T)container.Resolve<IViewModel>(name);
        }

        /// <summary>The FE model tree as the plots read it: the groups the user selected.</summary>
        private class SelectedGroups : IGroupTreeService
        {
            public List<string> Groups = new List<string>();
            public ObservableCollection<Csrs.DataModelEntities.Model.Stage2Model.FEModel.GroupNodeModel> Compartments = new ObservableCollection<Csrs.DataModelEntities.Model.Stage2Model.FEModel.GroupNodeModel>();
            public bool CreateNewSection(string sectionName) { return false; }
            public List<string> GetSelectedGroups() { return Groups; }
            public void PostSelectedGroups() { }
            public ObservableCollection<Csrs.DataModelEntities.Model.Stage2Model.FEModel.GroupNodeModel> GetSelectedCompartments() { return Compartments; }
            public bool ResolveFramesandCompartments(double xMin, double xMax, int iModelID, bool isCalledForDirty = false) { return false; }
        }

        /// <summary>The group tree's selection sync as the hatch cover screen drives it: the groups it highlights.</summary>
        private class HighlightedGroups : Csrs.Stage2.Common.SelectionInterfaces.IGroupsTreeSync
        {
            public List<int> Groups;
            public void InitializeGrid(Csrs.Stage2.Common.SelectionInterfaces.IGridSync _tdVm, GroupTreeContext _context) { }
            public void SelectGroups(List<int> _tanksGroups) { Groups = _tanksGroups; }
            public void SelectTanks(List<int> _tanksGroups) { }
            public void InitializeGroupTree(Csrs.Stage2.Common.SelectionInterfaces.IGroupTreeSync _modelTreeVM) { }
            public void SelectGridBasedonGroupTree() { }
        }

        [Fact]
        public void TankPressures_ListedByAnalysisAndPlottedInPatranOnceCalculated()
        {
            ProjectWithLoadCases(new[] { 31, 32 }, new[] { 41 });
            Csrs.Common.AppContext.Current.ShipType = ShipType.DHOTWithCorr;
            var tree = new SelectedGroups();
            CommonSetup.Container().RegisterInstance<IGroupTreeService>("ModelTreeViewModel", tree);
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                AnsweringDialogs dialogs;
                IUnityContainer container = FEScreens.Register(CommonSetup.Container(), socket, out dialogs);
                container.RegisterInstance<IUnityContainer>(container);
                container.RegisterType<IViewModel, LocalLoadsViewModel>("LocalLoadsViewModel");
                var vm = (LocalLoadsViewModel)container.Resolve<IViewModel>("LocalLoadsViewModel");
                Assert.Equal(new[] { 31, 32 }, vm.LstLoadCases.Select(c => c.Key.LoadCaseID.Value));
                vm.AnalysisType = PressureAnalysisType.Fatigue;
                Assert.Equal(new[] { 41 }, vm.LstLoadCases.Select(c => c.Key.LoadCaseID.Value));
                vm.AnalysisType = PressureAnalysisType.Strength;
                vm.SelectedLoadCase = 32;

                // Nothing is plotted for a load case without pressures.
                vm.ViewPressure.Execute();
                Assert.Equal("The presussue for the selected load case doesn't exist!", dialogs.LastMessage);

                // The calculation (the engine's pressure command over the model's load cases)
                // runs behind WPF's dispatcher, out of Mono's reach: its command is driven here.
                using (var pressure = new ManagedPressure())
                {
                    pressure.setloadcase(1, 200f, -5f, vm.LoadCaseControlModel.LoadCases);
                    Assert.Equal(0, pressure.Execute());
                }
                tree.Groups.Add("Deck");
                vm.LocalLoadsModel.SelectedComponent = (int)PressureComponent.Total;
                vm.ViewPressure.Execute();
                Assert.Equal(new[] { "csrs_tankloads.plot|3|32|2|3|1|FALSE|FALSE|FALSE" }, FEScreens.PatranReceived("csrs_tankloads.plot|3|32|2|3|1|FALSE|FALSE|FALSE", 1));
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
            }
        }

        [Fact]
        public void HatchCoverLoads_ListTheModelsLoadCasesAndSendTheChosenOneToPatranForTheSelectedGroups()
        {
            Root root = ProjectWithLoadCases(new[] { 51, 52 }, new int[0]);
            root.FEModel.FEDataModels[0].ModelName.Value = "Hatch";
            Csrs.Common.AppContext.Current.ShipType = ShipType.BulkCarrier;
            var tree = new SelectedGroups();
            CommonSetup.Container().RegisterInstance<IGroupTreeService>("ModelTreeViewModel", tree);
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                AnsweringDialogs dialogs;
                IUnityContainer container = FEScreens.Register(CommonSetup.Container(), socket, out dialogs);
                container.RegisterType<IViewModel, HatchCoverLoadsViewModel>("HatchCoverLoadsViewModel");
                var vm = (HatchCoverLoadsViewModel)container.Resolve<IViewModel>("HatchCoverLoadsViewModel");
                Assert.True(vm.IsHatchCoveredEnabled);
                Assert.Equal(new[] { 51, 52 }, vm.LstLoadCases.Select(c => c.Key.LoadCaseID.Value));

                // Without a compartment chosen in the model tree nothing is sent.
                vm.CalculatePressure.Execute();
                Assert.Equal("GLL0001", dialogs.LastMessage);

                tree.Compartments.Add(new Csrs.DataModelEntities.Model.Stage2Model.FEModel.GroupNodeModel { ID = 7 });
                var sync = new HighlightedGroups();
                CommonSetup.Container().RegisterInstance<Csrs.Stage2.Common.SelectionInterfaces.IGroupsTreeSync>("GroupsTanksSync", sync);
                vm.HatchCoverLoadsModel.LoadCase = 52;
                vm.CalculatePressure.Execute();
                Assert.Equal(new[] { 7 }, sync.Groups);
                Assert.Equal(new[] { "csrs_LM_HatchC.set_loadcase|52|" }, FEScreens.PatranReceived("csrs_LM_HatchC.set_loadcase|52|", 1));
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
            }

            // The hatch cover load calculation of the load model (run by the view command behind
            // WPF's dispatcher): done, done with a warning when no tank has a hatch cover, refused
            // without its analysis folder.
            using (var hcl = new ManagedLocalModelHCL())
            {
                Assert.Equal(2, hcl.Execute());
                hcl.setLMAFolderPath(@"C:\Ship\Hold\Hatch");
                Assert.Equal(ManagedLocalModelHCL.WARNING, hcl.Execute());
                hcl.setLMHCLTankList(new List<int> { 11, 12 });
                Assert.Equal(ManagedLocalModelHCL.PASSED, hcl.Execute());
            }
        }

        [Fact]
        public void HullGirderLocalLoads_AreMappedOntoTheLocalModelAndViewedInPatran()
        {
            Root root = ProjectWithLoadCases(new[] { 61 }, new int[0]);
            // The local model lies under the global one, whose pressures it takes.
            var global = new FEDataModel { Children = root.FEModel.FEDataModels };
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { global };
            root.LocalLoadsModel.LocalLoads.Add(new LocalLoadsModel { ModelID = 1, LmLoadCases = new List<LoadCase> { new LoadCase { LoadCaseID = { Value = 61 } } } });
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                AnsweringDialogs dialogs;
                IUnityContainer container = FEScreens.Register(CommonSetup.Container(), socket, out dialogs);
                container.RegisterInstance<IUnityContainer>(container);
                container.RegisterType<IViewModel, HullGirderLocalLoadsViewModel>("HullGirderLocalLoadsViewModel");
                var vm = (HullGirderLocalLoadsViewModel)container.Resolve<IViewModel>("HullGirderLocalLoadsViewModel");
                Assert.Equal(new[] { 61 }, vm.LstLoadCases.Select(c => c.Key.LoadCaseID.Value));
                Assert.False(vm.IsEnabledHGL);

                vm.CalculatePressure.Execute();
                Assert.True(vm.ActiveHullGirderLoadItem.IsLMLoadsMapped);
                Assert.True(vm.IsEnabledHGL);
                Assert.Equal("Hull Girder Loads calculated successfully!", dialogs.LastMessage);
                Assert.Same(vm.ActiveHullGirderLoadItem, root.HullGirderLoadsModel.HullGirderLoads.Single(i => i.ModelId.Value == 1));

                vm.ViewResultsCmd.Execute();
                Assert.Equal(new[] { "csrs_LM_HGL.view_HGL|BallastExchange|61|" }, FEScreens.PatranReceived("csrs_LM_HGL.view_HGL|BallastExchange|61|", 1));
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
            }
        }

        /// <summary>The progress bar as the application runs it: the work runs after the command has returned, then the step that follows it.</summary>
        internal sealed class LaterProgress : WorkOnlyProgress, IProgressbar
        {
            public Action Work;
            void IProgressbar.SetIndeterminateProgress(Action doWork, Action doCancel, Action continueWith, string progressMsg) { Work = () => { doWork(); continueWith?.Invoke(); }; }
        }

        [Fact]
        public void HullGirderLocalLoads_SuccessIsToldOnceTheMappingHasRun()
        {
            // Mended: the command read the mapping's outcome as soon as it had started it, so it
            // told that of the run before (here none).
            Root root = ProjectWithLoadCases(new[] { 61 }, new int[0]);
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { new FEDataModel { Children = root.FEModel.FEDataModels } };
            root.LocalLoadsModel.LocalLoads.Add(new LocalLoadsModel { ModelID = 1, LmLoadCases = new List<LoadCase> { new LoadCase { LoadCaseID = { Value = 61 } } } });
            AnsweringDialogs dialogs;
            var vm = Resolve<HullGirderLocalLoadsViewModel>("HullGirderLocalLoadsViewModel", out dialogs);
            var progress = new LaterProgress();
            CommonSetup.Container().RegisterInstance<IProgressbar>("Progressbar", progress);

            vm.CalculatePressure.Execute();
            CommonSetup.Container().RegisterInstance<IProgressbar>("Progressbar", dialogs);
            progress.Work();
            Assert.Equal("Hull Girder Loads calculated successfully!", dialogs.LastMessage);
        }

        [Fact]
        public void HullGirderLoads_TheLoadsBeforeAndAfterBalancingAreSummarisedInAWorkbook()
        {
            const int loadCase = 9101;
            ProjectWithLoadCases(new[] { loadCase }, new int[0]);
            Csrs.Common.AppContext.Current.ModelID = 1;
            IUnityContainer container = CommonSetup.Container();
            foreach (string card in new[] { "Cardmod", "Stage1ShipParticulars", "BulkHeadPistionRelativeToAftPerpendicular" })
                container.RegisterType<ICardmod, Cardmod>(card);
            var target = new HullGirderTarget { ID = loadCase, LoadingCase = "Full load" };
            target.ActualMBMidVBM = 150;
            container.RegisterInstance(new ActiveHullGirderTargets { ActiveTargets = new ObservableCollectionExtention<HullGirderTarget> { target } });
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "hgl" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            container.RegisterInstance<string>(FEDataModel.De_Grid_File_Name, System.IO.Path.Combine(folder, "model.bdf"));
            // The engine's loading (before) and balancing (after) databases hold the case's series.
            var x = new List<double> { 0, 10, 20 };
            CSRS.DAC.ResultDb.Series["ltg"] = new Dictionary<int, Dictionary<string, List<double>>> { { loadCase, new Dictionary<string, List<double>> { { "FrameDist", x }, { "VBM", new List<double> { 0, 100, 0 } }, { "VSF1", new List<double> { 10, 0, -10 } } } } };
            CSRS.DAC.ResultDb.Series["bal"] = new Dictionary<int, Dictionary<string, List<double>>> { { loadCase, new Dictionary<string, List<double>> { { "FrameDist", x }, { "VBM", new List<double> { 0, 150, 0 } }, { "VSF1", new List<double> { 15, 0, -15 } } } } };
            try
            {
                AnsweringDialogs dialogs;
                var vm = Resolve<HullGirderLoadsViewModel>("HullGirderLoadsViewModel", out dialogs);
                vm.OnNavigatedTo(new NavigationContext(null, new Uri("HullGirderLoadsView", UriKind.Relative)));
                Assert.Equal(150, vm.BalancingDTOsAfterAdj.Single().MaximumBendingMoment);

                vm.OpenResultSummaryCommand.Execute();
                var book = Infragistics.Documents.Excel.Workbook.Load(System.IO.Path.Combine(folder, "model_ResultSummary.xlsx"));
                var sheet = book.Worksheets["LC " + loadCase];
                Assert.Equal(100.0, Convert.ToDouble(sheet.Rows[2].Cells[1].Value));
                Assert.Equal(150.0, Convert.ToDouble(sheet.Rows[2].Cells[2].Value));
                Assert.Equal(150.0, Convert.ToDouble(book.Worksheets["Targets"].Rows[3].Cells[2].Value));
            }
            finally
            {
                CSRS.DAC.ResultDb.Series.Remove("ltg");
                CSRS.DAC.ResultDb.Series.Remove("bal");
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void HullGirderTargets_TheProjectsTargetsAreListedAndAnEditedOneIsKeptInTheEnginesTargetDatabase()
        {
            // (The calculation itself hands its messages to the UI dispatcher, which Mono lacks.)
            Root root = ProjectWithLoadCases(new[] { 9201, 9202 }, new int[0]);
            Csrs.Common.AppContext.Current.ModelID = 1;
            root.LDCSModel.LoadCaseControlDataModels.Single().AnalysisType.Value = LDCSAnalysisType.LocalLoads;
            var active = new ActiveHullGirderTargets { ActiveTargets = new ObservableCollectionExtention<HullGirderTarget>() };
            active.ModelId.Value = 1;
            var db = new TORNENO.RuleEngineWrapper.DAC.DataAccess();
            db.openTgtDB();
            foreach (int id in new[] { 9201, 9202 })
            {
                active.ActiveTargets.Add(new HullGirderTarget { ID = id, ModelId = 1, VSFTargetAft = 5000 });
                db.updateTgt(new RuleEngineHGT { LC_ID = id, vsfTargetAft = 5000 });
            }
            root.HullGirderTargetsModel.ProjectHullGirderTargets.Add(active);
            IUnityContainer application = CommonSetup.Container();
            var appDialogs = application.IsRegistered<IDialogService>() ? application.Resolve<IDialogService>() : null;
            application.RegisterInstance<IDialogService>(new AnsweringDialogs());
            try
            {
                AnsweringDialogs dialogs;
                var vm = Resolve<HullGirderTargetsViewModel>("HullGirderTargetsViewModel", out dialogs);
                vm.OnNavigatedTo(new NavigationContext(null, new Uri("HullGirderTargetsView", UriKind.Relative)));
                Assert.Equal(new[] { 9201, 9202 }, vm.TargetsList.Select(t => t.ID));

                vm.TargetsList[1].VSFTargetAft = 7000;
                vm.SaveToDB(9202);
                var saved = new RuleEngineHGT { LC_ID = 9202 };
                db.openTgtDB();
                Assert.Equal(0, db.getTgtDef(saved));
                Assert.Equal(7000, saved.vsfTargetAft);
            }
            finally
            {
                db.closeTgtDB();
                if (appDialogs != null)
                    application.RegisterInstance(appDialogs);
                else
                    application.RegisterType(typeof(IDialogService), Type.GetType("Csrs.Common.CsrsDialogService,Csrs.Common"), new ContainerControlledLifetimeManager());
                CSRS.DAC.ResultDb.Series.Remove("tgt");
            }
        }

        [Fact]
        public void Draught_TheScreenEditsTheProjectsDraughtsAndRefusesANegativeOne()
        {
            Root root = ProjectWithLoadCases(new int[0], new int[0]);
            root.PrincipleParticularsModel.LengthBetweenPerpendiculars.Value = 200;
            AnsweringDialogs dialogs;
            var vm = Resolve<DraughtViewModel>("DraughtViewModel", out dialogs);
            Assert.Same(root.DraughtModel, vm.DraughtModel);
            vm.DraughtModel.TBFPe.Value = 6.5;
            Assert.True(vm.DraughtModel.ValidateData("TBFPe", null));
            vm.DraughtModel.TBFPe.Value = -1;
            Assert.False(vm.DraughtModel.ValidateData("TBFPe", null));
        }

        /// <summary>The cargo tank screen over a project whose bulkhead frame table has an engine room and two holds.</summary>
        private static CargoTankViewModel CargoTankScreen(ShipType shipType, out Root root)
        {
            root = ProjectWithLoadCases(new int[0], new int[0]);
            root.BulkheadFrameTableModel.BHDInfo = new BHDFrameTable { CHCollection = new ObservableCollectionExtention<CargoHold>() };
            root.BulkheadFrameTableModel.BHDFrameType.Value = BHDFrameType.Transverse;
            root.CargoTankModel.CTDHOTColl = new CargoTankDHOT();
            root.CargoTankModel.CTBCColl = new CargoHoldBC();
            root.CargoTankModel.CTBCColl.CHAdditional = new CHAdditional();
            // The frame table's holds as the bulkhead frame screen makes them: cargo holds only.
            foreach (var (id, start, end) in new[] { ("1", 20, 60), ("2", 60, 100) })
                root.BulkheadFrameTableModel.BHDInfo.CHCollection.Add(new CargoHold { CargoName = { Value = "Hold " + id }, TankID = { Value = id }, StartFrameNumber = { Value = start }, EndFrameNumber = { Value = end } });
            Csrs.Common.AppContext.Current.ShipType = shipType;
            IUnityContainer container = CommonSetup.Container();
            if (!container.IsRegistered<Csrs.StiffenerLibrary.IInternalApplicationInterface>("StiffenerCalculatorAPI"))
                container.RegisterType<Csrs.StiffenerLibrary.IInternalApplicationInterface, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculatorAPI", new ContainerControlledLifetimeManager());
            RuleManagerTests.RuleManagerOfTheModule();
            AnsweringDialogs dialogs;
            var vm = Resolve<CargoTankViewModel>("CargoTankViewModel", out dialogs);
            vm.OnNavigatedTo(null);
            return vm;
        }

        [Fact]
        public void CargoTanks_RowsPerHoldFromTheBulkheadFramesAClearedBreadthIsMarkedAndRowsKeptOnReturn()
        {
            Root root;
            var vm = CargoTankScreen(ShipType.DHOTWithCorr, out root);
            try
            {
                // One centre and one side tank per hold; the engine room has none.
                Assert.Equal(new[] { "1", "2" }, root.CargoTankModel.CTDHOTColl.TankInfoColl.Select(t => t.HoldId.Value));
                Assert.Equal(new[] { "1", "2" }, root.CargoTankModel.CTDHOTColl.CTPortSideColl.Select(t => t.HoldId.Value));
                Assert.Equal("20", root.CargoTankModel.CTDHOTColl.TankInfoColl[0].BHD);

                // An entered breadth is the user's; clearing it marks the cell copied.
                var tank = root.CargoTankModel.CTDHOTColl.TankInfoColl[1];
                var highlighted = new List<object>();
                vm.PropertyChanged += (s, e) => { if (e.PropertyName == "HighLightTankInEditMode" && vm.HighLightTankInEditMode != null) highlighted.AddRange(vm.HighLightTankInEditMode); };
                tank.Breadth.Value = 12.5;
                Assert.Equal(EnumInputType.UserInput, tank.Breadth.InputType);
                tank.Breadth.Nvalue = null;
                Assert.Equal(EnumInputType.Copied, tank.Breadth.InputType);
                tank.Breadth.Value = 14;
                tank.IsSelected = true;
                Assert.Equal(new object[] { 1 }, highlighted);

                // Back on the screen the rows stay as they were.
                vm.OnNavigatedTo(null);
                Assert.Same(tank, root.CargoTankModel.CTDHOTColl.TankInfoColl[1]);
                Assert.Equal(14, tank.Breadth.Value);
            }
            finally { Csrs.Common.AppContext.Current.ShipType = ShipType.BulkCarrier; }
        }

        [Fact]
        public void CargoHolds_RuleDefinedAndAdditionalRowsPerHoldAndANonPrismaticHoldShowsTheMidHoldValues()
        {
            Root root;
            var vm = CargoTankScreen(ShipType.BulkCarrier, out root);
            var rules = root.CargoTankModel.CTBCColl.CHRuleDefineColl;
            Assert.Equal(new[] { "1", "2" }, rules.Select(r => r.HoldID.Value));
            Assert.Equal(new[] { "1", "2" }, root.CargoTankModel.CTBCColl.CHAdditional.CHColl.Select(h => h.HoldID.Value));
            Assert.False(vm.IsCHAvailable);
            rules[1].NonPrismatic.Value = true;
            Assert.True(vm.IsCHAvailable);
            Assert.True(vm.MidInfoVisibiliy);

            // Back on the screen the hold rows stay as they were.
            vm.OnNavigatedTo(null);
            Assert.True(rules[1].NonPrismatic.Value);
        }

        [Fact]
        public void DeckLoading_ChoosingASectionShowsItsLoadsAndASecondLoadAtTheSameHeightIsRefused()
        {
            var viewport = Csrs.Tests.Modeler.ModelerTests.Viewport();
            Root root = ProjectWithLoadCases(new int[0], new int[0]);
            root.PrincipleParticularsModel.LengthBetweenPerpendiculars.Value = 200;
            root.PrincipleParticularsModel.MouldedBreadth.Value = 32;
            var section = new SectionModel { StrakeList = new List<StrakeModel>(), GeometryList = new ObservableCollectionExtention<GeometryModel>() };
            section.SectionID.Value = 3;
            section.SectionName.Value = "Midship";
            root.LongModelinglModel.SectionList.Add(section);
            DeckLoad first = DeckLoadAtHeight(4), second = DeckLoadAtHeight(2);
            root.DeckLoadingModel.DeckLoads = new DeckLoadListCollection { { 3, new ObservableCollectionExtention<DeckLoad> { first, second } } };

            // The screen lists the model's sections; choosing one shows its loads on the section drawn in the viewport.
            AnsweringDialogs dialogs;
            var vm = Resolve<DeckLoadingViewModel>("DeckLoadingViewModel", out dialogs);
            vm.Initialize(viewport);
            vm.SectionItem = vm.SectionNames.Single();
            Assert.Equal("Midship", vm.SectionNames.Single().DisplayName);
            Assert.Same(section, viewport.SelectedSection);
            Assert.Equal(new[] { first, second }, vm.DeckLoadLocalCollection);

            // A second load at the first one's height gives its message; at its own height it is taken.
            second.ZCOG.Value = 4;
            Assert.False(second.ValidateData("ZCOG", null));
            second.ZCOG.Value = 6;
            Assert.True(second.ValidateData("ZCOG", null));
        }

        [Fact]
        public void DeckLoading_LeavingTheScreenDropsEachSectionsEmptyRowsButKeepsOneRowPerSection()
        {
            var viewport = Csrs.Tests.Modeler.ModelerTests.Viewport();
            Root root = ProjectWithLoadCases(new int[0], new int[0]);
            foreach (int id in new[] { 3, 4 })
            {
                var section = new SectionModel { StrakeList = new List<StrakeModel>(), GeometryList = new ObservableCollectionExtention<GeometryModel>() };
                section.SectionID.Value = id;
                section.SectionName.Value = "Section " + id;
                root.LongModelinglModel.SectionList.Add(section);
            }
            DeckLoad loaded = DeckLoadAtHeight(4), blank = BlankDeckLoad(), firstBlank = BlankDeckLoad(), secondBlank = BlankDeckLoad();
            root.DeckLoadingModel.DeckLoads = new DeckLoadListCollection
            {
                { 3, new ObservableCollectionExtention<DeckLoad> { loaded, blank } },
                { 4, new ObservableCollectionExtention<DeckLoad> { firstBlank, secondBlank } }
            };
            AnsweringDialogs dialogs;
            var vm = Resolve<DeckLoadingViewModel>("DeckLoadingViewModel", out dialogs);
            vm.Initialize(viewport);

            vm.OnNavigatedFrom(new NavigationContext(null, new Uri("DeckLoadingView", UriKind.Relative)));
            Assert.Equal(new[] { loaded }, root.DeckLoadingModel.DeckLoads[3]);
            // A section of blank rows keeps one of them; the first section's blank row does not count against it.
            Assert.Equal(new[] { secondBlank }, root.DeckLoadingModel.DeckLoads[4]);
        }

        /// <summary>The row the screen adds for a new load: a uniform load of 0 with no position.</summary>
        private static DeckLoad BlankDeckLoad()
        {
            var load = new DeckLoad();
            load.LoadType.Value = DeckLoadType.HOMOGENEOUS;
            load.LoadValue.Value = 0;
            return load;
        }

        private static DeckLoad DeckLoadAtHeight(double zcog)
        {
            var load = new DeckLoad();
            load.LoadType.Value = DeckLoadType.FOUR_WEIGHTS;
            load.LoadValue.Value = 10;
            load.YLoc1.Value = 1000;
            load.YLoc2.Value = 3000;
            load.XCOG.Value = 50;
            load.YCOG.Value = 2;
            load.ZCOG.Value = zcog;
            return load;
        }

        [Fact]
        public void SteelCoil_HoldsComeFromTheCargoHoldsAndTheKeyCoilColumnsFollowTheTiers()
        {
            Root root = ProjectWithLoadCases(new int[0], new int[0]);
            root.BulkheadFrameTableModel.BHDInfo = new BHDFrameTable { CHCollection = new ObservableCollectionExtention<CargoHold>() };
            foreach (var (id, name) in new[] { (1, "No.1 Hold"), (2, "No.2 Hold"), (3, "Engine Room") })
                root.BulkheadFrameTableModel.BHDInfo.CHCollection.Add(new CargoHold { CargoID = { Value = id }, CargoName = { Value = name } });
            root.CompartmentInformationModel.CompInfoColl = new ObservableCollectionExtention<CompartmentInformation> { new CompartmentInformation { CompartmentID = { Value = 2 }, CompartmentName = { Value = "CH2" } } };
            AnsweringDialogs dialogs;
            var vm = Resolve<SteelCoilViewModel>("SteelCoilViewModel", out dialogs);

            // The engine room is no hold; each hold names its compartment.
            Assert.Equal(new[] { "No.1 Hold", "No.2 Hold" }, vm.SteelCoilModel.HoldColl.Select(h => h.HoldName.Value));
            Assert.Equal("CH2", vm.SteelCoilModel.HoldColl[1].CompartmentName.Value);
            vm.SteelCoilModel.LCCount.Value = 2;
            vm.OnNavigatedTo(null);
            Assert.All(vm.SteelCoilModel.HoldColl, h => Assert.Equal(2, h.LoadConditions.Count));

            // One tier in a hold shows the key coil column; a key coil shows its location column.
            var lc = vm.SteelCoilModel.HoldColl[0].LoadConditions[1];
            lc.SCTiers.Value = 1;
            Assert.True(lc.IsKeyCoilVisible);
            lc.KeyCoil.Value = true;
            Assert.True(lc.IsKeyCoilLocVisible);
            // A key coil location pasted where the hold has more tiers is refused.
            vm.SteelCoilModel.HoldColl[1].LoadConditions[1].SCTiers.Value = 3;
            var paste = new CsrsCellValuePastingArgs(vm.SteelCoilModel.HoldColl[1], 0, 1, "LoadConditions[1].KeyCoilLoc", "LoadConditions[1].KeyCoilLoc.Nvalue", null, null, CellValuePastingEnum.Continue);
            vm.CellValuePastig.Execute(paste);
            Assert.Equal(CellValuePastingEnum.CancelAndContinue, paste.PastingAction);

            // Leaving the screen numbers the holds chosen for steel coils.
            vm.SteelCoilModel.HoldColl[1].SteelCoil.Value = true;
            vm.ConfirmNavigationRequest(new NavigationContext(new RegionNavigationService(), new Uri("SteelCoilView", UriKind.Relative)), ok => { });
            Assert.Equal(new int?[] { null, 1 }, vm.SteelCoilModel.HoldColl.Select(h => h.Index));
        }

        [Fact]
        public void LoadCasePicker_ListsTheModelsCasesTogglesRowsAndHandsTheTickedIdsBackOnClose()
        {
            ProjectWithLoadCases(new[] { 7, 8 }, new[] { 9 });
            AnsweringDialogs dialogs;
            IUnityContainer container = FEScreens.Register(CommonSetup.Container(), new TORNENO.SocketServices.PatranSocketServices(), out dialogs);
            container.RegisterInstance<IUnityContainer>(container);
            container.RegisterType<IViewModel, LoadCaseDetailsViewModel>("LoadCaseDetailsViewModel");
            var vm = (LoadCaseDetailsViewModel)container.Resolve<IViewModel>("LoadCaseDetailsViewModel");
            List<int> picked = null;
            vm.ShowLoadCaseDetails(new LoadCaseDetailsViewSettings
            {
                SelectedLoadCaseIds = new List<int> { 8 },
                ShowFatigueLC = true,
                CallBack = ids => picked = (List<int>)ids,
                IsLDCSelectionValidationReqd = true
            });

            // Strength cases first, then fatigue; only the given id is ticked.
            Assert.Equal(new[] { 7, 8, 9 }, vm.LoadCaseList.Select(c => c.LoadCaseID.Value));
            Assert.Equal(new[] { false, true, false }, vm.LoadCaseList.Select(c => c.IsSelected));
            Assert.False(vm.AllMembersAreChecked);
            // Choosing a row toggles its tick.
            vm.SelectedIndex = 0;
            var close = new CancelEventArgs();
            vm.ClosingCommand.Execute(close);
            Assert.Equal(new List<int> { 7, 8 }, picked);
            Assert.False(close.Cancel);

            // Closing with nothing ticked, where a tick is required, is refused with its message.
            vm.ShowLoadCaseDetails(new LoadCaseDetailsViewSettings { SelectOptions = LCDSelection.SelectAll, CallBack = ids => picked = (List<int>)ids, IsLDCSelectionValidationReqd = true });
            Assert.True(vm.AllMembersAreChecked);
            vm.AllMembersAreChecked = false;
            close = new CancelEventArgs();
            vm.ClosingCommand.Execute(close);
            Assert.Empty(picked);
            Assert.True(close.Cancel);
            Assert.Equal("LC_D_ER_01", dialogs.LastMessage);
        }

        [Fact]
        public void UnsetLoadCaseCellShowsBlankAndWritesBackMinusOne()
        {
            var converter = new NegativeToBlankConverter();
            // -1 marks an unset value in the load case grids: shown blank, other values as they are.
            Assert.Equal("", converter.Convert(-1, typeof(string), null, null));
            Assert.Equal(12, converter.Convert(12, typeof(string), null, null));
            // A null value cannot be read: blank as well.
            Assert.Equal("", converter.Convert(null, typeof(string), null, null));
            // A cleared cell goes back as -1.
            Assert.Equal(-1, converter.ConvertBack(null, typeof(int), null, null));
            Assert.Equal("7", converter.ConvertBack("7", typeof(int), null, null));
        }

        [Fact]
        public void BCLocalLoadCases_StrengthPatternsGeneratedWithTheHoldMassesOfTheNotation()
        {
            Root root = ProjectWithLoadCases(new[] { 61 }, new int[0]);
            root.PrincipleParticularsModel.BCNotation.Value = EnumClassNotation.BC_B;
            AnsweringDialogs dialogs;
            var vm = Resolve<BCLocalLoadCaseViewModel>("BCLocalLoadCaseViewModel", out dialogs);
            vm.LoadCaseControlModel.LoadPatterns.Add(new LoadPattern { Draught = new LDCSDraught(), GM = new GmLoadModel(), Kr = new LoadControlKr() });

            vm.GeneratePatterns(ModelEnum.AnalysisType.STRENGTH);
            Assert.Empty(vm.LoadCaseControlModel.LoadPatterns);
            Assert.True(vm.IsStrengthEnabled);
            Assert.Equal("Strength", vm.SelectedAnalysisType);
            // A BC-B ship carries full, MH and half MH holds or ballast; no heavy-cargo or block loading.
            Assert.Equal(new[] { "0", "MFull", "MH", "0.5*MH", "Ballast" }, vm.BCCargoHoldMassCondtnMap.Select(m => m.Key));

            // The analysis types to tick are Strength and Fatigue; ticking both gives Both.
            vm.OnModelActivated(1);
            Assert.Equal(new[] { "Strength", "Fatigue" }, vm.LstAnalysisType.Select(t => t.Name));
            foreach (TaskItem analysis in vm.LstAnalysisType)
                analysis.IsEnabled = true;
            Assert.Equal(LDCSAnalysisType.Both, vm.LoadCaseControlModel.LdcsInputs.LDCSAnalysisType);

            // BC-A adds the heavy-cargo masses; block loading only once the ship is built for it.
            root.PrincipleParticularsModel.BCNotation.Value = EnumClassNotation.BC_A;
            vm.UpdateBCMassContentMap();
            Assert.DoesNotContain(CargoMassHoldDD.BC_FORMULA1, vm.BCCargoHoldMassCondtnMap.Select(m => m.Key));
            Assert.Contains(CargoMassHoldDD.BC_FORMULA2p, vm.BCCargoHoldMassCondtnMap.Select(m => m.Key));
        }

        [Fact]
        public void BCLocalLoadCases_TheConstructCallOfTheHoldModelSentToPatran()
        {
            Root root = ProjectWithLoadCases(new[] { 71 }, new int[0]);
            // (The process master reads the open project once, when first used.)
            if (root.FrameTableModel.FLCollection == null)
                root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            root.FEModel.FEDataModels[0].ModelFileName = new Csrs.Common.Base.DataAttribute<string>("Hold.bdf");
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                AnsweringDialogs dialogs;
                IUnityContainer container = FEScreens.Register(CommonSetup.Container(), socket, out dialogs);
                container.RegisterType<IViewModel, BCLocalLoadCaseViewModel>("BCLocalLoadCaseViewModel");
                var vm = (BCLocalLoadCaseViewModel)container.Resolve<IViewModel>("BCLocalLoadCaseViewModel");
                vm.ConstructPatranCall();
                // A hold model without tanks: every bounding tank slot is NULL.
                string expected = "csrs_lc_control.construct|1|1|" + string.Concat(Enumerable.Repeat("NULL|", 12));
                Assert.Equal(new[] { expected }, FEScreens.PatranReceived(expected, 1));
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
            }
        }

        [Fact]
        public void OTLocalLoadCases_ArrivalOffersStrengthAndFatigueAndCopiedCasesKeepTheirOwnAdjustments()
        {
            Root root = ProjectWithLoadCases(new[] { 21 }, new int[0]);
            root.ProjectModel.ShipType.Value = ShipType.DHOTWithCorr;
            root.ProjectModel.RuleVersionApplied.Value = EnumRuleVersions.July_2020;
            if (root.FrameTableModel.FLCollection == null)
                root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            LoadCaseControlModel cases = root.LDCSModel.LoadCaseControlDataModels[0];
            // The OT load case control lists the tanker's manual loading options before its local screen opens.
            cases.lstOTManualLoadingCondtn = new ObservableCollectionExtention<TaskItem>(
                new[] { OTLoadingManual.EOTLMD, OTLoadingManual.COTLMD, OTLoadingManual.AOTLMD, OTLoadingManual.AOTLMD2020 }.Select(o => new TaskItem { Value = (int)o }));
            AnsweringDialogs dialogs;
            var vm = Resolve<LocalLoadCaseViewModel>("LocalLoadCaseViewModel", out dialogs);

            vm.OnNavigatedTo(new NavigationContext(null, new Uri("OTLoadCaseLocalView", UriKind.Relative)));
            Assert.Same(cases, vm.LoadCaseControlModel);
            // Strength and Fatigue to tick (mended: the loop ran to the enum's last member, offering
            // every analysis appended after Both); ticking both gives Both.
            Assert.Equal(new[] { "Strength", "Fatigue" }, vm.lstAnalysisType.Select(t => t.DisplayName));
            foreach (TaskItem analysis in vm.lstAnalysisType)
                analysis.Selected = true;
            Assert.Equal(LDCSAnalysisType.Both, cases.AnalysisType.Value);
            // A double hull tanker under the 2020 rules shows the 2020 uneven loading option alone.
            Assert.True(vm.IsFatigueButtonVisible);
            Assert.Equal(new[] { false, false, false, true }, cases.lstOTManualLoadingCondtn.Select(o => o.IsVisible));
            Assert.Equal(System.Windows.Visibility.Visible, vm.IsRuleYearVer2020);

            // The global model's cases are copied with their bending moment and shear force settings,
            // which the copies then hold apart from the originals.
            LoadCase engineCase = cases.LoadCases[0];
            engineCase.SWBM = new ClsSWBM();
            engineCase.SWSF = new ClsSWSF();
            engineCase.SWBM.Sign.Value = "SAG";
            engineCase.SWSF.TargetLoaction.Value = "AFT";
            vm.GenerateOT_LoadCases(LDCSAnalysisType.Strength.ToString());
            LoadCase copy = cases.LoadCases.Single();
            Assert.NotSame(engineCase, copy);
            Assert.Equal("SAG", copy.SWBM.Sign.Value);
            Assert.Equal("AFT", copy.SWSF.TargetLoaction.Value);
            copy.Swbm.Sign.Value = "HOG";
            Assert.Equal("SAG", engineCase.SWBM.Sign.Value);

            // The view's Fatigue check box sets the analysis: the fatigue section opens for it.
            vm.IsFatigueEnabled = false;
            vm.AnalysisType = ModelEnum.AnalysisType.FATIGUE;
            Assert.True(vm.IsFatigueEnabled);
            Assert.Equal("Fatigue", vm.ActionType);
        }

        [Fact]
        public void OTLoadCaseControl_TickedManualLoadingOptionsGiveTheLoadingManual()
        {
            Root root = ProjectWithLoadCases(new[] { 11 }, new int[0]);
            root.ProjectModel.ShipType.Value = ShipType.DHOTWithCorr;
            root.ProjectModel.RuleVersionApplied.Value = EnumRuleVersions.July_2020;
            if (root.FrameTableModel.FLCollection == null)
                root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            AnsweringDialogs dialogs;
            var vm = Resolve<LoadCaseViewModel>("LoadCaseViewModel", out dialogs);

            // A double hull tanker under the July 2020 rules lists the four loading manual options
            // (A8 ballast, cross tie, A7 uneven, A7 uneven 2020); the 2020 panel shows.
            vm.OnModelActivated(1);
            LoadCaseControlModel cases = vm.LoadCaseControlModel;
            Assert.Same(root.LDCSModel.LoadCaseControlDataModels[0], cases);
            Assert.Equal(new[] { 2, 3, 4, 5 }, cases.lstOTManualLoadingCondtn.Select(o => o.Value));
            Assert.True(vm.IsOTManualLoading);
            Assert.Equal(System.Windows.Visibility.Visible, vm.IsRuleYearVer2020);

            // The ticked options add up to the loading manual: A8 alone, then with the 2020 uneven loading, then that alone.
            cases.lstOTManualLoadingCondtn[0].IsSet = true;
            Assert.Equal(OTLoadingManual.EOTLMD, cases.OTManualLoading.Value);
            cases.lstOTManualLoadingCondtn[3].IsSet = true;
            Assert.Equal(OTLoadingManual.AEOTLMD, cases.OTManualLoading.Value);
            cases.lstOTManualLoadingCondtn[0].IsSet = false;
            Assert.Equal(OTLoadingManual.AOTLMD, cases.OTManualLoading.Value);
            cases.lstOTManualLoadingCondtn[3].IsSet = false;
            Assert.Equal(OTLoadingManual.NAOTLMD, cases.OTManualLoading.Value);

            // Leaving the screen: the input is checked, the model's load case data registered with
            // LDCS and the loads module's task navigation (as the module registers it) unselected.
            var tasks = new LoadsTaskViewModel(new RegionManager(), vm.EventAggregator, null);
            CommonSetup.Container().RegisterInstance<INavigation>("LoadsModuleTaskNavigation", tasks);
            vm.OnNavigatedFrom(new NavigationContext(null, new Uri("LoadsView", UriKind.Relative)));
            Assert.Null(dialogs.LastMessage);
            Assert.True(DACWrapperInstance.Instance.processMaster.ldcsDataIntegration.Datasets.ContainsKey(1));
        }

        [Fact]
        public void OTLoadCaseControl_NavigatedToLoadsTheActiveModelAndShowsTheOpenHullMenu()
        {
            Root root = ProjectWithLoadCases(new int[0], new int[0]);
            root.ProjectModel.ShipType.Value = ShipType.DHOTWithCorr;
            root.ProjectModel.RuleVersionApplied.Value = EnumRuleVersions.July_2020;
            if (root.FrameTableModel.FLCollection == null)
                root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            LoadCaseControlModel cases = root.LDCSModel.LoadCaseControlDataModels[0];
            cases.PrevLdcsInput.Value = ModelEnum.AnalysisType.STRENGTH;
            AnsweringDialogs dialogs;
            var vm = Resolve<LoadCaseViewModel>("LoadCaseViewModel", out dialogs);

            // Entering the screen: it becomes the frame's main view model over the active model's
            // control model; with no load cases the previous input is reset; the 2020 tanker options
            // are listed and the ribbon shows the open-hull menu in place of the loading manual one.
            vm.OnNavigatedTo(new NavigationContext(null, new Uri("OTLoadCaseControlView", UriKind.Relative)));
            Assert.Same(vm, vm.MainViewModel);
            Assert.Same(cases, vm.LoadCaseControlModel);
            Assert.Equal(ModelEnum.AnalysisType.ANULL, cases.PrevLdcsInput.Value);
            Assert.Equal(new[] { 2, 3, 4, 5 }, cases.lstOTManualLoadingCondtn.Select(o => o.Value));
            Assert.Equal(System.Windows.Visibility.Visible, vm.LibMainRibbonMenu_OpenHullMenu);
            Assert.Equal(System.Windows.Visibility.Hidden, vm.LibMainRibbonMenu_OMILMMenu);
            Assert.False(DACWrapperInstance.Current.isFirstTymToLoads);

            // The LDCS model's change handler marks the control model changed when a pattern is added.
            cases.IsDirty = false;
            cases.LoadPatterns.Add(new LoadPattern());
            Assert.True(cases.IsDirty);
        }

        [Fact]
        public void OTLoadCaseControl_EngineCasesOfAPatternListedPastesCheckedAndAUserCaseDeleted()
        {
            Root root = ProjectWithLoadCases(new[] { 11 }, new int[0]);
            LoadCaseControlModel cases = root.LDCSModel.LoadCaseControlDataModels[0];
            var user = new LoadPattern { Draught = new LDCSDraught(), GM = new GmLoadModel(), Kr = new LoadControlKr() };
            user.LoadPatternID.Value = "U1";
            user.SelLoadCondition.Value = "Seagoing";
            user.Draught.IsEditable.Value = true;
            cases.LoadPatterns.Add(user);
            cases.LoadCases[0].IsSysDefinedPattern.Value = true;
            AnsweringDialogs dialogs;
            var vm = Resolve<LoadCaseViewModel>("LoadCaseViewModel", out dialogs);
            vm.LoadCaseControlModel = cases;

            // Pasting into a pattern: the draught column takes the value while it is editable; other columns refuse.
            var paste = new CsrsCellValuePastingArgs(user, 0, 0, "Draught", "Draught.LM.Value", null, 12f, CellValuePastingEnum.Continue);
            vm.CellValueCopyCmd.Execute(paste);
            Assert.Equal(CellValuePastingEnum.Continue, paste.PastingAction);
            paste = new CsrsCellValuePastingArgs(user, 1, 0, "GM", "GM.LM.Value", null, 2f, CellValuePastingEnum.Continue);
            vm.CellValueCopyCmd.Execute(paste);
            Assert.Equal(CellValuePastingEnum.CancelAndContinue, paste.PastingAction);

            // The engine's load cases of the pattern join the list after the case with the next lower id.
            // (The process master reads the open project once, when first used.)
            if (root.FrameTableModel.FLCollection == null)
                root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            root.FEModel.FEDataModels[0].ModelFileName = new Csrs.Common.Base.DataAttribute<string>("Hold.bdf");
            var master = DACWrapperInstance.Instance.processMaster;
            master.LstGuiLoadCases.Add(new GUILoadCase { load_case_id = 1001, pattern_name = "U1", condition = "Harbour", edw_name = "HSM-1", is_user_defined = 1, swbm_adj = "N", swbm_sign = "NULL", swsf_adj = "A", swsf_csflc = -2.5f, max_cflc = "AFT", swsf_location = "NA" });
            try
            {
                vm.GenerateOT_ExtraLoadCases(user);
            }
            finally
            {
                master.LstGuiLoadCases.Clear();
            }
            LoadCase added = cases.LoadCases.Last();
            Assert.Equal(new[] { 11, 1001 }, cases.LoadCases.Select(c => c.LoadCaseID.Value));
            Assert.True(added.IsUserDefined);
            Assert.Equal("", added.EDW.Value);
            // No bending moment adjustment for a user case: its target is unset (-1); the shear force target is kept positive.
            Assert.Equal(-1.0, added.SWBM.Calculated.Value);
            Assert.Equal(250.0, added.SWSF.Calculated.Value, 3);
            Assert.Equal("", added.SWSF.TargetLoaction.Value);

            // A user case deleted in the grid: the screen removes it once asked, the grid does not remove it again.
            var rows = new List<object> { added };
            var delete = new CsrsRowDeletingEventArgs(null, added, 1, cases.LoadCases, rows);
            vm.CanDeleteLoadCaseCommand.Execute(delete);
            Assert.True(delete.CanDelete);
            vm.DeletingLoadCaseCmd.Execute(delete);
            Assert.Equal("Are you sure you want to delete the selected load cases?", dialogs.LastMessage);
            Assert.False(delete.CanDelete);
            Assert.Equal(new[] { 11 }, cases.LoadCases.Select(c => c.LoadCaseID.Value));
            // A system case is not offered for deletion.
            delete = new CsrsRowDeletingEventArgs(null, cases.LoadCases[0], 0, cases.LoadCases, new List<object> { cases.LoadCases[0] });
            vm.CanDeleteLoadCaseCommand.Execute(delete);
            Assert.False(delete.CanDelete);

            // Saving hands the changed pattern to the LDCS store; it then counts as unchanged.
            user.IsDirty = true;
            vm.EventAggregator.GetEvent<Csrs.Common.EventAggregator.OnSave>().Publish(new Csrs.Common.EventAggregator.SaveEventArgs());
            Assert.Contains(user, vm.SavedLoadPatterns);
            Assert.True(user.IsUpdated && user.IsPatternSaved);
            Assert.False(user.IsModified);

            // A kr entered by hand goes to the engine and on to the pattern's load cases.
            var ownCase = new LoadCase();
            ownCase.LoadPatternID.Value = "U1";
            cases.LoadCases.Add(ownCase);
            user.Kr.LM.Value = 0.35f;
            vm.UpdateKrGm(user, true);
            Assert.Equal(0, master.LDCSErrorCode);
            Assert.Equal(0.35f, user.Kr.FEM.Value);
            Assert.Equal(0.35f, ownCase.KR.Value);
            Assert.Equal(0f, cases.LoadCases[0].KR.Value);
        }

        [Fact]
        public void OTLoadCaseControl_TheEnginesPatternsBecomeTheScreensWithTheirDraughtGmKrAndTanks()
        {
            Root root = ProjectWithLoadCases(new[] { 11 }, new int[0]);
            if (root.FrameTableModel.FLCollection == null)
                root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            root.FEModel.FEDataModels[0].ModelFileName = new Csrs.Common.Base.DataAttribute<string>("Hold.bdf");
            LoadCaseControlModel cases = root.LDCSModel.LoadCaseControlDataModels[0];
            AnsweringDialogs dialogs;
            var vm = Resolve<LoadCaseViewModel>("LoadCaseViewModel", out dialogs);
            vm.LoadCaseControlModel = cases;
            var master = DACWrapperInstance.Instance.processMaster;
            var rule = new GUILoadPattern { patternName = "A1", condition = "Seagoing", isLMP = 1, draughtDefault = 10f, draughtActual = 9f, draughtEditable = 2, draughtFormula = "TSC",
                gmDefault = 3f, gmActual = 3f, gmEditable = 1, gmFormula = "LMD otherwise GM1", krDefault = 4f, krActual = 5f, krEditable = 1, krFormula = "LMD otherwise KR1" };
            rule.lstTankInfo.Add(new TankInfo { tankId = 7, tankName = "COT1", tankDesign = "Cargo", tankContent = "1", loadStatus = ModelEnum.LOADSTATUS.CARGOFULL });
            rule.lstTankInfo.Add(new TankInfo { tankId = 8, tankName = "WBT1", tankDesign = "Ballast", tankContent = "0", loadStatus = ModelEnum.LOADSTATUS.CARGOBALLAST });
            var user = new GUILoadPattern { patternName = "U1", condition = "Harbour", isUserDefined = 1, draughtDefault = 8f, draughtActual = 8f, gmEditable = 1, gmFormula = "G", krFormula = "K", draughtFormula = "T" };
            // (The engine's lists hold what an earlier run left.)
            master.LstGuiLoadPatterns.Clear();
            master.LstGuiLoadCases.Clear();
            master.LstGuiLoadPatterns.Add(rule);
            master.LstGuiLoadPatterns.Add(user);
            master.LstGuiLoadCases.Add(new GUILoadCase { load_case_id = 1001, pattern_name = "U1", condition = "Harbour", edw_name = "HSM-1", is_user_defined = 1, swbm_adj = "N", swbm_sign = "NULL", swsf_adj = "N", swsf_location = "NA" });
            try
            {
                // An extended analysis keeps the rule patterns apart and leaves the screen's patterns alone.
                vm.GenerateOT_LoadPatterns(LDCSAnalysisType.ExtendedAnalysis.ToString());
                vm.GenerateOT_LoadCases(LDCSAnalysisType.ExtendedAnalysis.ToString());
                Assert.Equal(new[] { "A1" }, cases.AdditionalLoadPatterns.Select(p => p.LoadPatternID.Value));
                Assert.Empty(cases.AdditionalLoadCases);
                Assert.Empty(cases.LoadPatterns);

                // The strength run: both patterns become the screen's, in order, with the engine's values.
                vm.GenerateOT_LoadPatterns(LDCSAnalysisType.Strength.ToString());
                vm.GenerateOT_LoadCases(LDCSAnalysisType.Strength.ToString());
            }
            finally
            {
                master.LstGuiLoadPatterns.Clear();
                master.LstGuiLoadCases.Clear();
            }
            Assert.Equal(new[] { "A1", "U1" }, cases.LoadPatterns.Select(p => p.LoadPatternID.Value));
            Assert.Equal(new[] { 1, 2 }, cases.LoadPatterns.Select(p => p.ID.Value));
            LoadPattern a1 = cases.LoadPatterns[0], u1 = cases.LoadPatterns[1];
            Assert.True(a1.IsRuleDefined.Value && a1.IsLMP.Value && a1.IsPatternSaved && !a1.IsUserDefined);
            // A rule pattern shows the rule's draught and the loading manual's where it differs; a minimum draught is shown as such.
            Assert.Equal(new[] { 10f, 9f, 9f }, new[] { a1.Draught.Default.Value, a1.Draught.FEM.Value, a1.Draught.LM.Value });
            Assert.Equal("Min", a1.Draught.ExpressionDisplay.Value);
            // GM equal to the rule's: no acceptable limit; the loading manual's prefix leaves the formula shown.
            Assert.Equal(-1f, a1.GM.LM.Value);
            Assert.Equal("GM1", a1.GM.Formula.Value);
            Assert.Equal("LMD otherwise GM1", a1.GM.OriginalFormula.Value);
            Assert.Equal(5f, a1.Kr.LM.Value);
            Assert.Equal("KR1", a1.Kr.Formula.Value);
            // The tanks by their design: a full cargo tank ticked, an empty ballast tank not, both editable on an LMP pattern.
            Assert.Equal("COT1", a1.LstCargoTanks.Single().TankName.Value);
            Assert.True(a1.LstCargoTanks[0].IsFilled.Value && a1.LstCargoTanks[0].IsEditable.Value);
            Assert.Equal(ModelEnum.LOADSTATUS.CARGOFULL, a1.LstCargoTanks[0].LoadStatus);
            Assert.Equal("Empty", a1.LstBallastTanks.Single().TankContent);
            Assert.False(a1.LstBallastTanks[0].IsFilled.Value);
            // A user pattern has no rule default, and a harbour condition makes GM not editable.
            Assert.Equal(-1f, u1.Draught.Default.Value);
            Assert.False(u1.GM.IsEditable.Value);
            Assert.Equal(new[] { 1001 }, cases.LoadCases.Select(c => c.LoadCaseID.Value));
        }

        [Fact]
        public void BCLoadCaseControl_TheEnginesCasesListedAUserPatternSavedToTheStoreAndDeletedASystemOneRefused()
        {
            Root root = ProjectWithLoadCases(new int[0], new int[0]);
            LoadCaseControlModel cases = root.LDCSModel.LoadCaseControlDataModels[0];
            // (The process master reads the open project once, when first used.)
            if (root.FrameTableModel.FLCollection == null)
                root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            root.FEModel.FEDataModels[0].ModelFileName = new Csrs.Common.Base.DataAttribute<string>("Hold.bdf");
            AnsweringDialogs dialogs;
            var vm = Resolve<BCLoadCaseViewModel>("BCLoadCaseViewModel", out dialogs);
            vm.LoadCaseControlModel = cases;

            // The engine's patterns and load cases of the bulk carrier are listed; a part loaded hold's mass reads (...)p.
            var master = DACWrapperInstance.Instance.processMaster;
            var hold = new TankInfo { tankDesign = "Cargo", tankName = "H3", tankContent = "MHD+0.1*MH", loadStatus = ModelEnum.LOADSTATUS.CARGOPARTIAL, tankId = 3 };
            master.LstGuiLoadPatterns.Add(new GUILoadPattern { patternName = "S1", condition = "Seagoing", lstTankInfo = { hold } });
            master.LstGuiLoadCases.Add(new GUILoadCase { load_case_id = 1, pattern_name = "S1", condition = "Seagoing", edw_name = "HSM-1", swbm_adj = "N", swsf_adj = "N" });
            try
            {
                vm.GenerateOT_LoadPatterns("Strength");
                vm.GenerateOT_LoadCases("Strength");
            }
            finally
            {
                master.LstGuiLoadPatterns.Clear();
                master.LstGuiLoadCases.Clear();
            }
            Assert.Equal(new[] { "S1" }, cases.LoadPatterns.Select(p => p.LoadPatternID.Value));
            Assert.Equal("(MHD+0.1*MH)p", cases.LoadPatterns[0].LstCargoHolds.Single().MassContent.Value);
            Assert.Equal(new[] { 1 }, cases.LoadCases.Select(c => c.LoadCaseID.Value));

            // Saving hands a new user pattern to the LDCS store and lists it with the user's patterns.
            var user = new LoadPattern { Draught = new LDCSDraught(), GM = new GmLoadModel(), Kr = new LoadControlKr(), IsUserDefined = true };
            user.LoadPatternID.Value = "U2";
            user.SelLoadCondition.Value = "Seagoing";
            cases.LoadPatterns.Add(user);
            // (Only balanced patterns are saved: side pressures above zero, a draught within the scantling draught.)
            root.PrincipleParticularsModel.ScantlingDraught.Value = 18;
            foreach (LoadPattern pattern in cases.LoadPatterns)
            {
                pattern.AFSVOuter.Value = pattern.AFSVInner.Value = 1;
                pattern.CalculatedDraft.Value = 12f;
            }
            vm.EventAggregator.GetEvent<Csrs.Common.EventAggregator.OnSave>().Publish(new Csrs.Common.EventAggregator.SaveEventArgs());
            Assert.Equal(0, master.LDCSErrorCode);
            Assert.True(user.IsPatternSaved);
            Assert.Contains(user, vm.LstUserDefinedLoadPatterns);

            // The system pattern is refused for deletion; the user one goes from the screen and the store once asked.
            LoadPattern system = cases.LoadPatterns[0];
            var delete = new CsrsRowDeletingEventArgs(null, system, 0, cases.LoadPatterns, new List<object> { system });
            vm.CanDeleteLoadPatternCommand.Execute(delete);
            Assert.False(delete.CanDelete);
            delete = new CsrsRowDeletingEventArgs(null, user, 1, cases.LoadPatterns, new List<object> { user });
            vm.CanDeleteLoadPatternCommand.Execute(delete);
            Assert.True(delete.CanDelete);
            vm.DeletingCmd.Execute(delete);
            Assert.Equal("Are you sure you want to delete selected load patterns?", dialogs.LastMessage);
            Assert.Equal(0, master.LDCSErrorCode);
            Assert.Equal(new[] { "S1" }, cases.LoadPatterns.Select(p => p.LoadPatternID.Value));
            Assert.Empty(vm.LstUserDefinedLoadPatterns);
        }

        [Fact]
        public void BCLoadCaseControl_ABulkCarrierProjectEntersWithTheBulkCarrierFilter()
        {
            Root root = ProjectWithLoadCases(new int[0], new int[0]);
            root.ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            LoadCaseControlModel cases = root.LDCSModel.LoadCaseControlDataModels[0];
            // (A model with the strength analysis ticked.)
            cases.LstAnalysisType.Add(new TaskItem { Name = "Strength", SortID = (int)LDCSAnalysisType.Strength, IsSet = true });
            if (root.FrameTableModel.FLCollection == null)
                root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            root.FEModel.FEDataModels[0].ModelFileName = new Csrs.Common.Base.DataAttribute<string>("Hold.bdf");
            Csrs.Common.AppContext.Current.ModelID = 1;
            AnsweringDialogs dialogs;
            var vm = Resolve<BCLoadCaseViewModel>("BCLoadCaseViewModel", out dialogs);

            // Entering the screen takes the active model and the project's compartments, with a
            // process master over the open project, and derives the LDCS filter from the project: a
            // bulk carrier is BC, a change from the new model's filter, which the model takes with
            // the project's symbols (mended: the filter kept no ship type, so the new model's empty
            // symbols were compared and the entry threw; and no compartments were taken, so the
            // entry threw at them).
            vm.OnNavigatedTo(new NavigationContext(null, new Uri("BCLoadCaseControlView", UriKind.Relative)));
            Assert.Same(cases, vm.LoadCaseControlModel);
            Assert.Equal(ModelEnum.ShipType.BC, DACWrapperInstance.Instance.processMaster.PFilter.rFilter.shipType);
            Assert.Equal(ModelEnum.ShipType.BC, cases.PFilter.rFilter.shipType);
            Assert.Contains(LDCSConstants.CONST_TBALE, cases.SymbolMap.Keys);
        }

        [Fact]
        public void BendingMomentScreenKeepsTheMidshipMomentAndTotalsItAlongTheShip()
        {
            var root = RuleManagerTests.NewProject();
            // The stiffener calculator the shell registers, which ModelManager takes.
            if (!CommonSetup.Container().IsRegistered<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel>("StiffenerCalculator"))
            {
                CommonSetup.Container().RegisterType<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculator", new ContainerControlledLifetimeManager());
            }
            RuleManagerTests.RuleManagerOfTheModule();
            var vm = CommonSetup.Container().Resolve<BendingMomentViewModel>();
            vm.Initialize();

            // Midship input: the screen gives the project a row to fill, and each moment entered
            // is kept there and totalled through the rule manager at the stations along the ship.
            vm.InputType = BMInputType.MIDSHIP;
            vm.Permissible[0].MswHog.Value = 1000000;
            Assert.Equal(1000000, root.BendingMomentModel.PSWBM[BMInputType.MIDSHIP].Single().MswHog.Value);
            Assert.Equal(BMInputType.MIDSHIP, root.BendingMomentModel.InputType);
            Assert.Equal(8, vm.TBMItems.Count);
            // The seagoing curve shows the still water moment of each station (at least the moment entered).
            var midship = root.BendingMomentModel.TotalBM[BMInputType.MIDSHIP].Single(s => s.XLRatio.Value == 0.4).BMItem[EnumDesignLoadScenario.LpsLoaded];
            Assert.True(midship.MswHog.Value >= 1000000);
            Assert.Equal(midship.MswHog.Value, vm.MswHTBMPoints.Single(p => p.XValue == 0.4 * 200).YValue.Value, 6);
        }
    }
}
