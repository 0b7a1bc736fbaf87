using System.Globalization;
using System.Threading;
using Csrs.FEModelModule.Converters;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 008 FE model: the grid and group-tree display rules that run without WPF.
    /// </summary>
    public class FEModelTests
    {
        public FEModelTests()
        {
            // The converters read the numbers in the current culture.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void TankVolumeCellsShowThreeDecimals()
        {
            var converter = new NonZeroWithDecimalConverter();
            Assert.Equal("12.500", converter.Convert(12.5, typeof(string), null, null));
            Assert.Equal("7.000", converter.Convert("7", typeof(string), null, null));
            Assert.Equal("0.124", converter.Convert(0.12449, typeof(string), null, null));
            Assert.Equal("n/a", converter.Convert("n/a", typeof(string), null, null));
            // A missing value is blank rather than an error in the binding.
            Assert.Equal("", converter.Convert(null, typeof(string), null, null));
        }

        [Fact]
        public void ThreeDecimalCellsKeepTheirPointUnderACommaCulture()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // The number was printed with the comma and ".000" appended to it ("12,5.000").
                Assert.Equal("12.500", new NonZeroWithDecimalConverter().Convert(12.5, typeof(string), null, null));
                Assert.Equal("3.140", new ZeroToBlankConverter().Convert(3.14, typeof(string), null, null));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
            }
        }

        [Fact]
        public void ZeroToBlankFormatsNumbersAndKeepsText()
        {
            var converter = new ZeroToBlankConverter();
            Assert.Equal("3.140", converter.Convert(3.14, typeof(string), null, null));
            Assert.Equal("", converter.Convert(null, typeof(string), null, null));
            // Text that is no number comes back as it is (it used to throw).
            Assert.Equal("-", converter.Convert("-", typeof(string), null, null));
        }

        [Fact]
        public void CompartmentTypesShowInSingular()
        {
            var converter = new PluralToSingularConverter();
            Assert.Equal("Double Bottom Tank", converter.Convert(Csrs.Common.CommonEntities.Enumeration.Compartmenttype.DoubleBottomTanks, typeof(string), null, null));
            Assert.Equal("Fore and Aft Peak Tank", converter.Convert("ForeAftPeakTank", typeof(string), null, null));
            Assert.Equal("None", converter.Convert(Csrs.Common.CommonEntities.Enumeration.Compartmenttype.None, typeof(string), null, null));
        }

        [Fact]
        public void GroupTreeShowsNameBeforeFirstUnderscore()
        {
            var converter = new GroupNameConverter();
            Assert.Equal("Beam", converter.Convert("Beam_01_A", typeof(string), null, null));
            Assert.Equal("_abc", converter.Convert("_abc", typeof(string), null, null));
            Assert.Equal("Deck", converter.Convert("Deck", typeof(string), null, null));
        }
    }
}

namespace Csrs.Tests
{
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.EventAggregator;
    using Csrs.Common.Interfaces;
    using Csrs.DataModel.Entities;
    using Csrs.DataModelEntities.Model;
    using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
    using Csrs.FEModelModule.ViewModel;
    using Csrs.Tests.Common;
    using Microsoft.Practices.Prism.Regions;

    /// <summary>
    /// 008 FE model screens through their view models' commands (registered as the module
    /// registers them) over the Patran stand-in.
    /// </summary>
    [Collection("Common")]
    public class FEModelScreenTests
    {
        /// <summary>An activated FE model under a fresh Root.</summary>
        internal static FEDataModel ActivatedModel(IUnityContainer container, string name)
        {
            var root = new Root();
            var model = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            model.ModelName.Value = name;
            model.IsActivated.Value = true;
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { model };
            container.RegisterInstance(typeof(Root), "Root", root);
            return model;
        }

        /// <summary>
        /// The module as the program starts it: the tree its view takes is the group tree service
        /// the other screens ask for the selected groups and compartments, and the add model screen
        /// and frame properties screen the views take are the ones the tree hands its deletes and
        /// frame group actions to.
        /// </summary>
        [Fact]
        public void Module_TheScreensTheViewsTakeAreTheOnesTheTreeAndOtherScreensReach()
        {
            IUnityContainer application = CommonSetup.Container();
            application.RegisterInstance(typeof(Root), "Root", new Root());
            if (!application.IsRegistered<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel>("StiffenerCalculator"))
                application.RegisterType<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculator", new ContainerControlledLifetimeManager());
            IUnityContainer container = Start.StartTests.StartModule("FEModelModule");
            Assert.Same(container.Resolve<IViewModel>("ModelTreeViewModel"), container.Resolve<Csrs.Stage2.Common.ViewInterfaces.IGroupTreeService>("ModelTreeViewModel"));
            Assert.Same(container.Resolve<IViewModel>("AddModelViewModel"), container.Resolve<Csrs.Stage2.Common.ViewInterfaces.IGTDeleteModel>("AddModelViewModel"));
            Assert.Same(container.Resolve<IViewModel>("FramePropertiesViewModel"), container.Resolve<Csrs.Stage2.Common.ViewInterfaces.IFrameGroupTreeInteractions>("FramePropertiesViewModel"));
        }

        [Fact]
        public void ElementMapping_SendsFindParentsWithTheElementLengthAndMarksTheModelMapped()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var container = CommonSetup.Container();
            FEDataModel model = ActivatedModel(container, "Hatch");
            model.MinimumMeshSize.Value = 10f;
            var (socket, patran) = SocketTests.StartPatran();
            AnsweringDialogs dialogs;
            container = FEScreens.Register(container, socket, out dialogs);
            try
            {
                container.RegisterType<IViewModel, ElementsMappingViewModel>("ElementsMappingViewModel");
                var vm = (ElementsMappingViewModel)container.Resolve<IViewModel>("ElementsMappingViewModel");
                // The element length starts at 80 % of the mesh size.
                Assert.Equal("8", vm.MinMeshsize);
                vm.OnNavigatedTo(new NavigationContext(null, new Uri("ElementsMappingView", UriKind.Relative)));
                vm.MinMeshsize = "6.5";
                vm.MapElementsCommand.Execute(null);

                Assert.True(model.IsElementMappingDone);
                Assert.True(vm.IsMappingDone);
                Assert.Equal("Elements mapped successfully!", dialogs.LastMessage);
                Assert.Equal(new[] { "csrs_fm_map.construct|10|", "csrs_FM_map.find_parents|6.5|15|130|" },
                    FEScreens.PatranReceived("csrs_fm_map.construct|10|", 2));
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
            }
        }

        [Fact]
        public void ElementMapping_OpensOnAFreshModelWhenNoModelIsActivated()
        {
            var container = CommonSetup.Container();
            container.RegisterInstance(typeof(Root), "Root", new Root());
            AnsweringDialogs dialogs;
            container = FEScreens.Register(container, new TORNENO.SocketServices.PatranSocketServices(), out dialogs);
            container.RegisterType<IViewModel, ElementsMappingViewModel>("ElementsMappingViewModel");
            var vm = (ElementsMappingViewModel)container.Resolve<IViewModel>("ElementsMappingViewModel");

            Assert.Equal("0", vm.MinMeshsize);
        }

        [Fact]
        public void ImportFEModel_SendsTheModelFileAndMarksTheModelImportedOnPatransReply()
        {
            var container = CommonSetup.Container();
            FEDataModel model = ActivatedModel(container, "Hold");
            string file = Path.Combine(Path.GetTempPath(), "hold-" + Guid.NewGuid().ToString("N") + ".nas");
            File.WriteAllText(file, "");
            var (socket, patran) = SocketTests.StartPatran();
            AnsweringDialogs dialogs;
            container = FEScreens.Register(container, socket, out dialogs);
            try
            {
                container.RegisterType<IViewModel, ImportFEModelDialogViewModel>("ImportFEModelDialogViewModel");
                var vm = (ImportFEModelDialogViewModel)container.Resolve<IViewModel>("ImportFEModelDialogViewModel");
                var imported = new ManualResetEventSlim();
                vm.EventAggregator.GetEvent<ModelImportedEvent>().Subscribe(a => imported.Set());

                // A file of another format is refused before Patran hears of it.
                vm.ModelFilePath = Path.ChangeExtension(file, ".txt");
                File.WriteAllText(vm.ModelFilePath, "");
                vm.ImportCommand.Execute();
                Assert.Equal("The model file must be a .nas, .bdf or .dat file.", dialogs.LastMessage);

                vm.ModelFilePath = file;
                vm.LongitudinalTranslationDistance = 2.5;
                vm.ImportCommand.Execute();
                Assert.True(imported.Wait(15000), "no FileImported");
                Assert.Equal(FEDataModelState.Imported, model.ModelState.Value);
                Assert.Equal(file, model.ModelFileName.Value);
                Assert.Equal(new[] { "csrs_import_model|" + file + "|CSR|2.5|" }, FEScreens.PatranReceived("csrs_import_model|" + file + "|CSR|2.5|", 1));
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
                File.Delete(file);
                File.Delete(Path.ChangeExtension(file, ".txt"));
            }
        }

        [Fact]
        public void ImportGroups_SendsTheGroupFilesThenCreatesAndReplacesTheChosenGroupsUnderTheProject()
        {
            var container = CommonSetup.Container();
            string file = Path.Combine(Path.GetTempPath(), "groups-" + Guid.NewGuid().ToString("N") + ".ses");
            File.WriteAllText(file, "");
            var (socket, patran) = SocketTests.StartPatran();
            AnsweringDialogs dialogs;
            container = FEScreens.Register(container, socket, out dialogs);
            try
            {
                container.RegisterType<IViewModel, ImportGroupsViewModel>("ImportGroupsViewModel");
                var vm = (ImportGroupsViewModel)container.Resolve<IViewModel>("ImportGroupsViewModel");
                var project = new Csrs.FEModelModule.ViewModel.ProjectModel();
                var deck = new GroupModel { DisplayText = "Deck" };
                project.ChildNodes = new ObservableCollection<GroupNodeModel> { deck };
                vm.Context = ImportContext.ImportGroups;
                vm.CurrentGroup = project;
                GroupsImportedEventArgs imported = null;
                vm.EventAggregator.GetEvent<GroupsImportedEvent>().Subscribe(a => imported = a);

                vm.FilePaths.Add(file);
                vm.OkCommand.Execute(null);
                // The user keeps a new group and replaces the existing one (the rows of Patran's
                // summary).
                vm.ImportGroupOptions.Add(new ImportGroupOption { GroupName = "Hull", UniqueGroup = true });
                vm.ImportGroupOptions.Add(new ImportGroupOption { GroupName = "Deck", UniqueGroup = true, Replace = true, ExistingGroup = deck });
                vm.ApplyCommand.Execute();

                GroupNodeModel hull = project.ChildNodes.Single(g => g.DisplayText == "Hull");
                Assert.Same(project, imported.ContainerGroup);
                Assert.Equal(new object[] { hull, deck }, imported.ImportedGroups);
                Assert.True(vm.MyDialogResult);
                Assert.Equal(new[] { "csrs_file.import_patran|" + file, "csrs_file.import_process|False|Hull,CREATE," + hull.ID + "|Deck,REPLACE," + deck.ID },
                    FEScreens.PatranReceived("csrs_file.import_patran|" + file, 2));
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
                File.Delete(file);
            }
        }

        [Fact]
        public void LocalFEModel_LocksTheOriginalModelOfAnImportedModelAndDrivesPatran()
        {
            var container = CommonSetup.Container();
            FEDataModel model = ActivatedModel(container, "Hatch");
            var original = new GroupModel { DisplayText = "Original Model" };
            model.GroupDataInfo = new ModelGroupData { GroupTreeItems = new ObservableCollection<GroupNodeModel> { original } };
            model.ModelState.Value = Csrs.Common.CommonEntities.Enumeration.FEDataModelState.Imported;
            var (socket, patran) = SocketTests.StartPatran();
            AnsweringDialogs dialogs;
            container = FEScreens.Register(container, socket, out dialogs);
            try
            {
                container.RegisterType<IViewModel, FineMeshFEModelViewModel>("FineMeshFEModelViewModel");
                var vm = (FineMeshFEModelViewModel)container.Resolve<IViewModel>("FineMeshFEModelViewModel");

                Assert.True(vm.IsModelImported);
                Assert.True(original.IsSelected);
                Assert.Equal(GroupTreeNodeStatus.Lock, original.NodeStatus);
                Assert.Equal(Csrs.Common.CommonEntities.Enumeration.EnumInputType.ExperimentallyMeasured, model.XFExt.Type);
                vm.OnNavigatedTo(new NavigationContext(null, new Uri("FineMeshFEModelView", UriKind.Relative)));
                vm.ShowMarkCuttingEdge.Execute(true);
                vm.OnNavigatedFrom(null);
                Assert.Equal(new[] { "torneno_lm.construct|", "torneno_lm.CuttingEdgeOn|True|", "torneno_lm.destruct|" },
                    FEScreens.PatranReceived("torneno_lm.construct|", 3));
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
            }
        }
    
        /// <summary>
        /// An activated model "Hold" in a fresh project folder over frames 10-40, whose first and last
        /// whole web frames (10, 40) lie at the ends of the model.
        /// </summary>
        private static FEDataModel HoldWithFrames(IUnityContainer container, string folder)
        {
            FEDataModel model = ActivatedModel(container, "Hold");
            Root root = container.Resolve<Root>("Root");
            root.ProjectModel.ProjectFolder.Value = folder;
            model.ModelId.Value = 1;
            model.ModelFolder = new Csrs.Common.Base.DataAttribute<string>(Path.DirectorySeparatorChar + "hold");  // as 005 ModelManager keeps it
            Directory.CreateDirectory(Path.Combine(folder, "hold"));
            model.FrameIds.AddRange(new[] { 10, 20, 30, 40 });
            model.MaxNodeId = 500;
            root.FramePropertyModel.FramePropertyDataModels = new ObservableCollection<FramePropertyDataModel>();
            foreach (int frame in model.FrameIds)
                root.FramePropertyModel.FramePropertyDataModels.Add(new FramePropertyDataModel
                { FrameNumber = frame, FrameDistance = frame * 0.8, IsWebFrame = true, FWEBTHICK = 2.5, FWEBHT = 50, FFLANGEWIDTH = 80 });
            return model;
        }

        [Fact]
        public void GlobalBoundaryConditions_ApplyWritesTheFixFileTheTaskCheckAccepts()
        {
            InProject("bc", (container, socket, dialogs, folder) =>
            {
                FEDataModel model = HoldWithFrames(CommonSetup.Container(), folder);
                container.RegisterType<IViewModel, BoundaryConditionsViewModel>("BoundaryConditionsViewModel");
                var vm = (BoundaryConditionsViewModel)container.Resolve<IViewModel>("BoundaryConditionsViewModel");
                vm.OnNavigatedTo(new NavigationContext(null, new Uri("BoundaryConditionsView", UriKind.Relative)));

                // The ends start at the model's first and last web frames, with their sections.
                BoundaryConstraints aft = vm.BoundaryConditionsDataModel.AftConstraints;
                BoundaryConstraints fore = vm.BoundaryConditionsDataModel.ForeConstraints;
                Assert.Equal(10, aft.FrameNumber.Value);
                Assert.Equal(40, fore.FrameNumber.Value);
                Assert.Equal(2.0, aft.ShearArea.Value, 6);
                Assert.Equal(1.0, aft.MomentOfInertia.Value, 6);
                Assert.False(vm.ApplyConstraintsCommand.CanExecute(null));

                // Patran's pick gives the fore end its node.
                fore.NodeId.Value = 101;
                aft.NodeId.Value = 33;
                Assert.True(vm.ApplyConstraintsCommand.CanExecute(null));
                vm.ApplyConstraintsCommand.Execute(null);

                string fixFile = Path.Combine(folder, "hold", "Hold_FIX.nas");
                Assert.Contains("SPC1    1       234     101     ", File.ReadAllLines(fixFile));
                Assert.Equal(Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("GBC0007"), dialogs.LastMessage);
                Assert.True(new Csrs.FEModelModule.BoundaryConditionsTaskValidator(null, null, null, null).IsValid());
                // A file that matches the ends is not reported invalid (the check read 0, the
                // success code, as a failure).
                vm.RefreshFixFile();
                Assert.DoesNotContain(Csrs.Common.Validation.ValidationManager.ErrorList, e => e.Key == "BoundaryConditionsModel_InvalidFixFile");
                Assert.Equal(new[] { "csrs_global_constraints.write_section|10|40|" },
                    FEScreens.PatranReceived("csrs_global_constraints.write_section|10|40|", 1));
            });
        }

        /// <summary>
        /// Patran's answer on the picked node has three parts: it is taken (it threw, the second
        /// name and value it lacks being read).
        /// </summary>
        [Fact]
        public void GlobalBoundaryConditions_PatransThreePartReplyOnThePickedNodeIsTaken()
        {
            InProject("bcreply", (container, socket, dialogs, folder) =>
            {
                HoldWithFrames(CommonSetup.Container(), folder);
                container.RegisterType<IViewModel, BoundaryConditionsViewModel>("BoundaryConditionsViewModel");
                var vm = (BoundaryConditionsViewModel)container.Resolve<IViewModel>("BoundaryConditionsViewModel");
                vm.OnNavigatedTo(new NavigationContext(null, new Uri("BoundaryConditionsView", UriKind.Relative)));
                vm.BoundaryConditionsDataModel.ForeConstraints.NodeId.Value = 101;
                Assert.False(vm.IsNodeExist);

                PatranReplies(vm, "HandleMessageFromPatron", "GlobalConstraints|IsNodeExist|TRUE");
                Assert.True(vm.IsNodeExist);
            });
        }
    
        /// <summary>
        /// Runs test over the Patran stand-in with the screens' services registered, in a fresh
        /// project folder (named from name) that is removed afterwards.
        /// </summary>
        private static void InProject(string name, Action<IUnityContainer, TORNENO.SocketServices.PatranSocketServices, AnsweringDialogs, string> test)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            string folder = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            var (socket, patran) = SocketTests.StartPatran();
            AnsweringDialogs dialogs;
            IUnityContainer container = FEScreens.Register(CommonSetup.Container(), socket, out dialogs);
            try
            {
                test(container, socket, dialogs, folder);
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The group tree as the module registers it (with the add model screen, the shared add
        /// model service and the group selection sync), over a project in folder holding model
        /// "Hold" (id 1).
        /// </summary>
        private static ModelTreeViewModel ModelTree(IUnityContainer container, string folder, out FEDataModel hold)
        {
            IUnityContainer application = CommonSetup.Container();
            if (!application.IsRegistered<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel>("StiffenerCalculator"))
                application.RegisterType<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculator", new ContainerControlledLifetimeManager());
            hold = HoldWithFrames(application, folder);
            hold.IsActivated.Value = false;
            hold.ParentId.Value = -1;
            container.RegisterType<Csrs.Stage2.Common.ViewInterfaces.IAddModelSharedService, Csrs.FEModelModule.SharedServices.AddModelSharedService>(new ContainerControlledLifetimeManager());
            container.RegisterType<IViewModel, AddModelViewModel>("AddModelViewModel", new ContainerControlledLifetimeManager());
            // The module registers the add model screen as the tree's IGTDeleteModel in the application container.
            application.RegisterInstance<Csrs.Stage2.Common.ViewInterfaces.IGTDeleteModel>("AddModelViewModel", (AddModelViewModel)container.Resolve<IViewModel>("AddModelViewModel"));
            CommonSetup.Container().RegisterInstance<Csrs.Stage2.Common.SelectionInterfaces.IGroupsTreeSync>("GroupsTanksSync",
                new Csrs.FEModelModule.SharedServices.SelectionSynchronizer(container.Resolve<Csrs.Stage2.Common.ViewInterfaces.ISocketServices>()));
            container.RegisterType<IViewModel, ModelTreeViewModel>("ModelTreeViewModel", new ContainerControlledLifetimeManager());
            return (ModelTreeViewModel)container.Resolve<IViewModel>("ModelTreeViewModel");
        }

        [Fact]
        public void Models_AddActivateRenameAndDeleteWithTheTakenNameRefused()
        {
            InProject("models", (container, socket, dialogs, folder) =>
            {
                FEDataModel hold;
                ModelTreeViewModel tree = ModelTree(container, folder, out hold);
                var add = (AddModelViewModel)container.Resolve<IViewModel>("AddModelViewModel");
                Root root = container.Resolve<Root>("Root");

                // A name another model carries is refused (GMT0002), whatever its case.
                add.ModelName = "hold";
                add.AddCommand.Execute();
                Assert.Equal(Csrs.Common.CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0002"), dialogs.LastMessage);
                Assert.Single(root.FEModel.FEDataModels);

                add.ModelName = "Deck";
                add.AddCommand.Execute();
                FEDataModel deck = root.FEModel.FEDataModels.Single(m => m.ModelName.Value == "Deck");
                Assert.True(Directory.Exists(Path.Combine(folder, "deck")));
                Assert.Equal(Path.Combine(folder, "deck"), deck.GetDataModelFolder());

                tree.ActivateModel(deck);
                Assert.True(deck.IsActivated.Value);
                Assert.False(hold.IsActivated.Value);
                Assert.Equal(new[] { "csrs_model.activate|" + deck.GetDataModelFolder() + "|Deck|" },
                    FEScreens.PatranReceived("csrs_model.activate|" + deck.GetDataModelFolder() + "|Deck|", 1));

                // A model renamed to a taken name is refused (GMT0016, its message box); its own name is no clash.
                tree.RenameModelCommand.Execute(deck);
                deck.ModelName.Value = "Hold";
                var refused = Assert.Throws<NotSupportedException>(() => tree.RenameModelCommand.Execute(deck));
                Assert.Contains(Csrs.Common.CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0016"), refused.Message);
                deck.ModelName.Value = "Deck";

                // The model that is not active is deleted at once, with its folder.
                dialogs.Answer = System.Windows.MessageBoxResult.Yes;
                tree.DeleteModelCommand.Execute(hold);
                Assert.DoesNotContain(hold, root.FEModel.FEDataModels);
                Assert.False(Directory.Exists(Path.Combine(folder, "hold")));
            });
        }

        /// <summary>
        /// A model renamed in the tree (the name edited in place on its node) takes the new name,
        /// and its folder, database and fix file take it too.
        /// </summary>
        [Fact]
        public void Models_RenamingInTheTreeRenamesTheModelsFolderAndFiles()
        {
            InProject("rename", (container, socket, dialogs, folder) =>
            {
                FEDataModel hold;
                ModelTreeViewModel tree = ModelTree(container, folder, out hold);
                File.WriteAllText(Path.Combine(folder, "hold", "hold.db"), "");
                File.WriteAllText(Path.Combine(folder, "hold", "hold_FIX.nas"), "");
                // The tree control's node of the model (the control itself needs WPF).
                var node = (Infragistics.Controls.Menus.XamDataTreeNode)Activator.CreateInstance(typeof(Infragistics.Controls.Menus.XamDataTreeNode),
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new object[] { null, hold, null }, null);

                tree.ModelEnteringEditModeCommand.Execute(new Infragistics.Controls.Menus.BeginEditingNodeEventArgs { Node = node });
                tree.ModelExitingEditModeCommand.Execute(new Infragistics.Controls.Menus.TreeExitEditingEventArgs { Node = node, NewValue = "Aft" });

                Assert.Equal("Aft", hold.ModelName.Value);
                Assert.Equal(Path.Combine(folder, "Aft"), hold.GetDataModelFolder());
                Assert.Equal(new[] { "Aft.db", "Aft_FIX.nas" }, Directory.GetFiles(Path.Combine(folder, "Aft")).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
                Assert.False(Directory.Exists(Path.Combine(folder, "hold")));
            });
        }

        [Fact]
        public void RelativeDisplacement_EachBulkheadPatranNamesIsWrittenAsCsvInTheModelFolder()
        {
            InProject("reldisp", (container, socket, dialogs, folder) =>
            {
                FEDataModel hold;
                ModelTreeViewModel tree = ModelTree(container, folder, out hold);
                hold.IsActivated.Value = true;
                var group = new RelDispGroup { DisplayText = "Hold BHD" };
                tree.SelectedItem = group;

                // Patran names the bulkheads (3 and 4) of the group; each is calculated and exported.
                tree.TreeOperationsCommand.Execute("labelCalcRelDisp");
                string[] files = { Path.Combine(folder, "hold", "Hold_RelDisp_BH 3.csv"), Path.Combine(folder, "hold", "Hold_RelDisp_BH 4.csv") };
                for (int i = 0; i < 300 && !files.All(File.Exists); i++)
                    Thread.Sleep(50);
                Assert.All(files, f => Assert.Equal("Bulkhead,Node,RelDispX,RelDispY,RelDispZ", File.ReadAllLines(f).First()));
                Assert.Equal(new[] { "csrs_rel_disp.set_current_group|" + group.ItemIDName + "|", "csrs_rel_disp.get_calc_bheads|" },
                    FEScreens.PatranReceived("csrs_rel_disp.set_current_group|" + group.ItemIDName + "|", 2).Take(2));
            });
        }

        [Fact]
        public void TankVolume_TheModelsInternalTanksAreListedAndAnEditedVolumeIsTheTanksUserInput()
        {
            InProject("tankvol", (container, socket, dialogs, folder) =>
            {
                IUnityContainer application = CommonSetup.Container();
                FEDataModel hold = HoldWithFrames(application, folder);
                CommonSetup.Container().RegisterInstance<Csrs.Stage2.Common.SelectionInterfaces.IGroupsTreeSync>("GroupsTanksSync",
                    new Csrs.FEModelModule.SharedServices.SelectionSynchronizer(socket));
                // Tank 1 is an internal tank of the model, tank 2 one outside it, tank 3 one of another model;
                // a volume row of each of the model's tanks stands from an earlier calculation.
                var tanks = new[]
                {
                    new TankDefinition { TankID = 1, ModelId = 1, TankName = "WBT1", CompartmentTankType = CompartmentTankType.InternalTank },
                    new TankDefinition { TankID = 2, ModelId = 1, TankName = "Sea", CompartmentTankType = CompartmentTankType.Ballast },
                    new TankDefinition { TankID = 3, ModelId = 2, TankName = "WBT3", CompartmentTankType = CompartmentTankType.InternalTank },
                };
                tanks[0].VFull.Value = 1200.5;
                foreach (TankDefinition tank in tanks)
                {
                    TankDetectionModel.Instance.TankDefinitions.Add(tank);
                    TankVolumeModel.CreateTankVolume(tank.ModelId, tank.TankID).VFull.Value = tank.VFull.Value;
                }

                container.RegisterType<IViewModel, TankVolumeViewViewModel>("TankVolumeViewViewModel");
                var screen = (TankVolumeViewViewModel)container.Resolve<IViewModel>("TankVolumeViewViewModel");

                Assert.Equal(new[] { "WBT1" }, screen.FinalGridData.Select(t => t.TankName));
                TankVolumeData row = screen.FinalTVGridData.Single();
                Assert.Equal(1, row.TankID);

                // A volume typed in the grid is the tank's, as the user's input; the calculated one typed again is the default.
                row.VFull.Value = 1300;
                Assert.Equal(1300, tanks[0].VFull.Value);
                Assert.Equal(EnumInputType.UserInput, row.VFull.InputType);
                row.VFull.Value = 1200.5;
                Assert.Equal(EnumInputType.Default, row.VFull.InputType);
            });
        }

        [Fact]
        public void TransverseSection_ANamedShapeWithItsPointsAndReferenceFrameIsKeptAndPatranSetAtTheFrame()
        {
            InProject("dts", (container, socket, dialogs, folder) =>
            {
                IUnityContainer application = CommonSetup.Container();
                ActivatedModel(application, "Hold").ModelId.Value = 1;
                Root root = application.Resolve<Root>("Root");
                root.FrameTableModel.FLCollection = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<FrameLocation>();
                foreach (int number in new[] { 10, 20, 30 })
                {
                    var frame = new FrameLocation();
                    frame.FrameNumber.Value = number;
                    frame.DistanceFromAP.Value = number * 0.8;
                    root.FrameTableModel.FLCollection.Add(frame);
                }
                container.RegisterType<IViewModel, DefineTransSectionViewModel>("DefineTransSectionViewModel");
                var screen = (DefineTransSectionViewModel)container.Resolve<IViewModel>("DefineTransSectionViewModel");

                // The screen opens on the project's shapes with an entry row; the row is chosen and named.
                screen.SelectedShapeIndex = 0;
                ShapeDefinition shape = screen.SelectedShape;
                shape.ShapeName.Value = "Web frame 20";
                // Reset clears the entry row; three points added, the last one edited in the grid.
                screen.ResetCommand_object.Execute();
                for (int i = 0; i < 3; i++)
                    screen.AddShellCommand.Execute();
                shape.YZPoints[2].Z.Value = 0;
                screen.SelectedYZPointIndex = 2;
                screen.ShapePointValueChanges.Execute(new Csrs.Common.CsrsCellValueChangedArgs(shape.YZPoints[2], 2, 2, "Z", "Z", 40.0, 0.0));
                // A frame outside the model is refused with its message; frame 20 entered, then the screen closed.
                shape.RefFrameNumber.Value = 40;
                screen.RFNChangedOnKeyPressCommand.Execute(null);
                Assert.Equal("The Reference Frame Number is out of FE Model bounds. It can be between 10 and 30", dialogs.LastMessage);
                shape.RefFrameNumber.Value = 20;
                screen.RFNChangedOnKeyPressCommand.Execute(null);
                screen.ClosingCommand.Execute();

                ShapeDefinition kept = root.ShapeDefinitionModel.ShapeDefinitions.Single();
                Assert.Equal("Web frame 20", kept.ShapeName.Value);
                Assert.Equal(new double?[] { 0, 0, 10, 20, 20, 0 }, kept.YZPoints.SelectMany(p => new[] { p.Y.Value, p.Z.Value }));
                Assert.Equal(200, kept.Area, 6);
                Assert.Equal(1, kept.ID);
                Assert.Equal(20, kept.RefFrameNumber.Value);
                Assert.Equal(new[] { "csrs_shape.set_xloc|16", "csrs_shape.close|" }, FEScreens.PatranReceived("csrs_shape.set_xloc|16", 2));
            });
        }

        /// <summary>
        /// A point picked in Patran with no row selected and no empty row left is added to the
        /// shape (it threw).
        /// </summary>
        [Fact]
        public void TransverseSection_APointPickedInPatranWithNoEmptyRowIsAdded()
        {
            InProject("dtspoint", (container, socket, dialogs, folder) =>
            {
                ActivatedModel(CommonSetup.Container(), "Hold").ModelId.Value = 1;
                container.RegisterType<IViewModel, DefineTransSectionViewModel>("DefineTransSectionViewModel");
                var screen = (DefineTransSectionViewModel)container.Resolve<IViewModel>("DefineTransSectionViewModel");
                screen.SelectedShapeIndex = 0;
                ShapeDefinition shape = screen.SelectedShape;
                shape.YZPoints.Single().WireY = 1;
                shape.YZPoints.Single().WireZ = 2;
                screen.SelectedYZPointIndex = -1;

                PatranReplies(screen, "processYZResult", "2D_Shape_Point|0|5|6");
                Assert.Equal(new double?[] { 1, 2, 5, 6 }, shape.YZPoints.SelectMany(p => new[] { p.WireY, p.WireZ }));
            });
        }

        /// <summary>
        /// The tank detection screen over model "Hold" with frames at x 4, 8 and 12: its tree (the
        /// two search groups, the compartment folders of its tanks), its shell tank and ballast
        /// tank WBT1 (compartment 5, x 4 to 12, reference point (refX, 14, 2)), a tank of another
        /// model.
        /// </summary>
        private static TankDetectionShellViewViewModel TankDetectionScreen(IUnityContainer container, string folder, double refX, out TankDefinition ballast, out GroupModel waterTight)
        {
            FEDataModel hold;
            ModelTreeViewModel tree = ModelTree(container, folder, out hold);
            hold.IsActivated.Value = true;
            CommonSetup.Container().RegisterInstance<Csrs.Stage2.Common.ViewInterfaces.IGroupTreeService>("ModelTreeViewModel", tree);
            Root root = container.Resolve<Root>("Root");
            root.FrameTableModel.FLCollection = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<FrameLocation>();
            foreach (double x in new[] { 4.0, 8.0, 12.0 })
            {
                var frame = new FrameLocation();
                frame.DistanceFromAP.Value = x;
                root.FrameTableModel.FLCollection.Add(frame);
            }
            var compartments = new FolderModel { Name = "Compartments" };
            compartments.Items.Add(new GroupModel { Name = "Shell", FolderId = 1 });
            compartments.Items.Add(new GroupModel { Name = "WBT1", FolderId = 5 });
            waterTight = new GroupModel { Name = "Water Tight Elements" };
            hold.GroupDataInfo.GroupTreeItems = new ObservableCollection<GroupNodeModel> { new GroupModel { Name = "External Shell" }, waterTight, compartments };
            var shell = new TankDefinition { CompId = 1, TankName = "ExternalShell", CompartmentType = Compartmenttype.ExternalShell, ModelId = 1 };
            ballast = new TankDefinition { CompId = 5, TankName = "WBT1", CompartmentType = Compartmenttype.DoubleBottomTanks, ModelId = 1 };
            ballast.Compartment.XStart.Value = 4;
            ballast.Compartment.XEnd.Value = 12;
            var point = new Csrs.DataModelEntities.Model.Stage2Model.FEModel.TDReferenceGridEntity();
            point.RefX.Value = refX;
            point.RefY.Value = 14;
            point.RefZ.Value = 2;
            ballast.RefPoints.Add(point);
            var other = new TankDefinition { CompId = 6, TankName = "WBT2", ModelId = 2 };
            foreach (TankDefinition tank in new[] { shell, ballast, other })
                TankDetectionModel.Instance.TankDefinitions.Add(tank);
            container.RegisterType<IViewModel, TankDetectionShellViewViewModel>("TankDetectionShellViewViewModel");
            return (TankDetectionShellViewViewModel)container.Resolve<IViewModel>("TankDetectionShellViewViewModel");
        }

        /// <summary>
        /// Patran's reply reaches the screen through WPF's dispatcher, whose Invoke(Delegate,
        /// object[]) Mono's WindowsBase leaves unimplemented: the test hands it to the step the
        /// dispatcher runs.
        /// </summary>
        private static void PatranReplies<T>(T screen, string step, string reply)
        {
            typeof(T).GetMethod(step, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(screen, new object[] { reply });
        }

        /// <summary>The ballast tank ticked and searched; Patran finds its search group valid.</summary>
        private static void SearchBallast(TankDetectionShellViewViewModel screen, TankDefinition ballast)
        {
            ballast.IsSelect = true;
            screen.TankSearchCommand.Execute();
            PatranReplies(screen, "ProcessAreGroupsValid", "GroupCheck|IsValid|5,1|");
        }

        [Fact]
        public void TankDetection_TheSelectedTankIsSearchedByPatranAndDetectedWithItsBoundaryElements()
        {
            InProject("td", (container, socket, dialogs, folder) =>
            {
                TankDefinition ballast;
                GroupModel waterTight;
                TankDetectionShellViewViewModel screen = TankDetectionScreen(container, folder, 8, out ballast, out waterTight);

                Assert.Equal(new[] { "ExternalShell", "WBT1" }, screen.FinalGridData.Select(t => t.TankName));
                Assert.Equal(waterTight.ID, ballast.SearchGroupID.Value);
                // Patran checks the search group over the tank's x range and is asked to search
                // from its reference point.
                SearchBallast(screen, ballast);
                Assert.Equal(new[] { "csrs_tank_detection.check_groups|5,Water Tight Elements,4,12|", "csrs_tank_detection.search|2|WBT1,5,Water Tight Elements,1,8,14,2,|" },
                    FEScreens.PatranReceived("csrs_tank_detection.check_groups|5,Water Tight Elements,4,12|", 2));

                // Patran found the tank and left its boundary elements in shared memory.
                CSRS.DAC.SharedMemory.ElementLists["2.5"] = new System.Collections.Generic.List<int> { 101, 102, 103 };
                PatranReplies(screen, "processTDResult", "TankExtents|WBT1,0,4,12,-5,5,3|");

                Assert.True(ballast.IsTankDetected);
                Assert.Equal(new double?[] { 4, 12, -5, 5 }, new[] { ballast.XMin.Value, ballast.XMax.Value, ballast.YMin.Value, ballast.YMax.Value });
                Assert.Equal(3, ballast.NoOfElements.Value);
                // The elements themselves are kept: the local model's tank search maps them onto its model.
                Assert.Equal(new[] { 101, 102, 103 }, ballast.BoundaryElementsList.Select(b => b.IntactExtent.Value));
                Assert.Equal(new[] { "csrs_tank_detection.free_shared_memory|2|" },
                    FEScreens.PatranReceived("csrs_tank_detection.free_shared_memory|2|", 1));
            });
        }

        [Fact]
        public void TankDetection_AReferencePointOutsideTheFramesIsRefusedWithItsMessage()
        {
            InProject("tdref", (container, socket, dialogs, folder) =>
            {
                TankDefinition ballast;
                GroupModel waterTight;
                TankDetectionShellViewViewModel screen = TankDetectionScreen(container, folder, 20, out ballast, out waterTight);
                SearchBallast(screen, ballast);

                Assert.Equal("The following tanks have invalid Reference points:\n\n-WBT1 \n\n Please assign valid Reference points for tanks before proceeding.", dialogs.LastMessage);
            });
        }

        /// <summary>
        /// The local model tank detection screen over "Aft" (id 2), cut from "Hold" (id 1) and
        /// activated, whose FE data (the block named by its file) holds elements 101 to 103, with
        /// the tanks detected in Hold: centre tank P1 (compartment 7, bounded by elements 101, 102
        /// and 900) and DB1 (compartment 8, the double bottom below it, bounded by 102 and 103);
        /// opened, as the module registers it.
        /// </summary>
        private static TankDetectionLocalViewModel LocalTankDetectionScreen(IUnityContainer container, string folder, out FEDataModel aft)
        {
            FEDataModel hold;
            ModelTreeViewModel tree = ModelTree(container, folder, out hold);
            CommonSetup.Container().RegisterInstance<Csrs.Stage2.Common.ViewInterfaces.IGroupTreeService>("ModelTreeViewModel", tree);
            aft = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            aft.ModelName.Value = "Aft";
            aft.ModelId.Value = 2;
            aft.ParentId.Value = 1;
            aft.ModelFolder = new Csrs.Common.Base.DataAttribute<string>("/hold/Aft");
            aft.IsActivated.Value = true;
            hold.Children.Add(aft);
            var compartments = new FolderModel { Name = "Compartments", Children = new ObservableCollection<GroupNodeModel>() };
            Root root = container.Resolve<Root>("Root");
            root.CompartmentInformationModel.CompInfoColl = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<CompartmentInformation>();
            foreach (var (id, name, type, elements) in new[] { (7, "P1", Compartmenttype.CENTER_TANK, new[] { 101, 102, 900 }), (8, "DB1", Compartmenttype.DoubleBottomTanks, new[] { 102, 103 }) })
            {
                var compartment = new CompartmentInformation();
                compartment.CompartmentID.Value = id;
                compartment.CompartmentName.Value = name;
                root.CompartmentInformationModel.CompInfoColl.Add(compartment);
                compartments.Children.Add(new GroupModel { Name = name, ID = id });
                TankDetectionModel.Instance.TankDefinitions.Add(new TankDefinition { CompId = id, TankName = name, CompartmentType = type, ModelId = 1, IsDetected = true,
                    BoundaryElementsList = elements.Select(e => new BoundaryElements { IntactExtent = new Csrs.Common.Base.DataAttribute<int>(e) }).ToList() });
            }
            aft.GroupDataInfo.GroupTreeItems = new ObservableCollection<GroupNodeModel> { compartments };
            var fe = new CSRS.DAC.FeData();
            foreach (int element in new[] { 101, 102, 103 })
                fe.ElementTypes.Add(element, 2);
            CSRS.DAC.SharedMemory.FeBlocks[LocalModelFile(aft)] = fe;
            container.RegisterType<IViewModel, TankDetectionLocalViewModel>("TankDetectionLocalViewModel");
            var screen = (TankDetectionLocalViewModel)container.Resolve<IViewModel>("TankDetectionLocalViewModel");
            screen.OnNavigatedTo(null);
            return screen;
        }

        /// <summary>The local model's file as the screen names it to the rule engine.</summary>
        private static string LocalModelFile(FEDataModel model) => model.ModelLoadPath + model.FieName + @"\" + model.ModelName;

        [Fact]
        public void LocalTankDetection_TheGlobalTanksAreSearchedInTheLocalModelWithTheModesOfTheirElements()
        {
            InProject("tdlocal", (container, socket, dialogs, folder) =>
            {
                FEDataModel aft;
                TankDetectionLocalViewModel screen = LocalTankDetectionScreen(container, folder, out aft);
                try
                {
                    // Opening the screen takes the global model's tanks found in the local model into it.
                    Assert.Equal(new[] { "P1", "DB1" }, screen.FinalGridData.Select(t => t.CompartmentInformation.Description));
                    Assert.All(screen.FinalGridData, t => Assert.Equal(2, t.ModelId));
                    Assert.Equal(new[] { 7, 8 }, aft.DetectedTankIds);
                    // Patran makes their groups, by the names it knows them by (ID-name, as the search sends them).
                    Assert.Equal(new[] { "csrs_group.creategroups|0007-P1|0008-DB1|" }, FEScreens.PatranReceived("csrs_group.creategroups|0007-P1|0008-DB1|", 1));

                    // The search (TankDetection, which TankSearchCommand runs in the progress bar)
                    // refreshes the tree through Dispatcher.Invoke(Action), which Mono's WindowsBase
                    // lacks, so the method can't run here: its step below, the mapping of the ticked
                    // tanks' boundary elements (the global tanks') onto the local model, is run as it
                    // runs it.
                    var found = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, int>>();
                    new TORNENO.RuleEngineWrapper.RuleEngineCommand.TankElementsMapping().searchTank(LocalModelFile(aft), found,
                        screen.FinalGridData.ToDictionary(t => t.CompId, t => TankDetectionModel.Instance.TankDefinitions.First(g => g.CompId == t.CompId).BoundaryElementsList));
                    // Element 102 bounds both tanks (the centre tank's tank top): a double panel (2);
                    // the others bound one (1); 900 is not in the local model.
                    Assert.Equal(new[] { "7:101:1", "7:102:2", "8:102:2", "8:103:1" }, found.SelectMany(t => t.Value.Select(e => t.Key + ":" + e.Key + ":" + e.Value)));
                }
                finally
                {
                    CSRS.DAC.SharedMemory.FeBlocks.Remove(LocalModelFile(aft));
                }
            });
        }

        /// <summary>
        /// Patran's reply to a search has the screen ask it to check the ticked tanks' search
        /// groups, from the model's search groups (the screen kept none: the reply threw).
        /// </summary>
        [Fact]
        public void LocalTankDetection_PatransReplyToASearchHasTheTickedTanksGroupsChecked()
        {
            InProject("tdlocalreply", (container, socket, dialogs, folder) =>
            {
                FEDataModel aft;
                TankDetectionLocalViewModel screen = LocalTankDetectionScreen(container, folder, out aft);
                try
                {
                    screen.FinalGridData[0].IsTDChecked = true;
                    // Patran's reply reaches the screen through WPF's dispatcher (see PatranReplies);
                    // the handler ends deferring its tree sync to the dispatcher, which Mono leaves
                    // unimplemented.
                    var reply = new Csrs.Stage2.Common.MessageEventArgs("TankSearch|ModelExtents|");
                    Record.Exception(() => typeof(TankDetectionLocalViewModel).GetMethod("HandleMessageFromPatron", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(screen, new object[] { reply }));
                    Assert.Equal(new[] { "csrs_tank_detection.destruct|", "csrs_tank_detection.check_groups|7,|" },
                        FEScreens.PatranReceived("csrs_tank_detection.destruct|", 2));
                }
                finally
                {
                    CSRS.DAC.SharedMemory.FeBlocks.Remove(LocalModelFile(aft));
                }
            });
        }

        [Fact]
        public void LocalModelLoads_ListTheActivatedModelsCasesOfItsAnalysis()
        {
            var container = CommonSetup.Container();
            FEDataModel model = ActivatedModel(container, "Hatch");
            model.ModelId.Value = 2;
            var other = new LoadCaseControlModel();
            other.ModelId.Value = 1;
            other.LoadCases.Add(new LoadCase());
            var control = new LoadCaseControlModel();
            control.ModelId.Value = 2;
            control.AnalysisType.Value = LDCSAnalysisType.Fatigue;
            LoadCase strength = new LoadCase(), fatigue = new LoadCase();
            control.LoadCases.Add(strength);
            control.FatigueLoadCases.Add(fatigue);
            container.Resolve<Root>("Root").LDCSModel.LoadCaseControlDataModels = new ObservableCollection<LoadCaseControlModel> { other, control };
            AnsweringDialogs dialogs;
            container = FEScreens.Register(container, new TORNENO.SocketServices.PatranSocketServices(), out dialogs);
            container.RegisterType<IViewModel, FELocalModelLoadsViewModel>("FELocalModelLoadsViewModel");

            // A fatigue analysis lists its fatigue cases alone; one of both, the strength cases first.
            Assert.Equal(new[] { fatigue }, ((FELocalModelLoadsViewModel)container.Resolve<IViewModel>("FELocalModelLoadsViewModel")).LoadCaseList);
            control.AnalysisType.Value = LDCSAnalysisType.Both;
            Assert.Equal(new[] { strength, fatigue }, ((FELocalModelLoadsViewModel)container.Resolve<IViewModel>("FELocalModelLoadsViewModel")).LoadCaseList);
        }

        [Fact]
        public void FatigueScreening_TheTreeScreensTheSubStructureThroughTheRuleEngine()
        {
            InProject("fatigue", (container, socket, dialogs, folder) =>
            {
                CommonSetup.Container().RegisterType<IGroupTreeOperationsMediator, Csrs.FEModelModule.SharedServices.GroupTreeFatigueScrnServices>("FatigueScrnGTOperations");
                FEDataModel hold;
                ModelTreeViewModel tree = ModelTree(container, folder, out hold);
                var structure = new FatigueFMSubStructure { Name = "Toe 1", DisplayText = "Toe 1" };
                structure.SubStrName.Value = "Toe 1";
                CSRS.DAC.FatigueDb.Screening["Toe 1"] = new[] { 0.1, 0.2, 0.1, 0.05, 0.45, 55.0, 25.0 };
                tree.SelectedItem = structure;

                // The tree's menu asks the structure's mediator to evaluate it (RunEvaluation).
                tree.TreeOperationsCommand.Execute("labelCalculateFatigueLife");

                Assert.True(structure.IsScreeningExecuted.Value);
                Assert.Equal(GroupTreeNodeStatus.Complete, structure.NodeStatus);
                Assert.Equal(55.0, structure.TF.Nvalue);
                Assert.Equal(new[] { "Toe 1" }, CSRS.DAC.FatigueDb.Screened);
            });
        }
    }
}
