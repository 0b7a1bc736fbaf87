using System;
using System.Linq;
using Csrs.BasicDataModule.ViewModels;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Tests.Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 001's basic data screens through their view models, as the module registers them, on a new
    /// project ("Root") of the given ship type: principal particulars, frame table, web frame
    /// table, bulkhead frame table and bulkhead information, compartments and their Patran plot.
    /// </summary>
    [Collection("Common")]
    public class BasicDataScreenTests
    {
        /// <summary>The stiffener calculators the shell registers, which ModelManager and the rule manager take.</summary>
        internal static void RegisterStiffenerCalculators()
        {
            if (!CommonSetup.Container().IsRegistered<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel>("StiffenerCalculator"))
            {
                CommonSetup.Container().RegisterType<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculator");
            }
            if (!CommonSetup.Container().IsRegistered<Csrs.StiffenerLibrary.IInternalApplicationInterface>("StiffenerCalculatorAPI"))
            {
                CommonSetup.Container().RegisterType<Csrs.StiffenerLibrary.IInternalApplicationInterface, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculatorAPI", new ContainerControlledLifetimeManager());
            }
        }

        private static IUnityContainer Screens(ShipType shipType, ISocketServices socket, out AnsweringDialogs dialogs, out Root root)
        {
            RegisterStiffenerCalculators();
            IUnityContainer container = FEScreens.Register(CommonSetup.Container(), socket, out dialogs);
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            // The view models resolve the rule manager from the application's container, where the
            // rule engine module registers it; the data model module's queries are its source.
            if (!CommonSetup.Container().IsRegistered<Csrs.DataModelModule.IDataQueryAPI>("DataQueryAPI"))
            {
                CommonSetup.Container().RegisterType<Csrs.DataModelModule.IDataQueryAPI, Csrs.DataModelModule.ModelManager>("DataQueryAPI");
            }
            RuleManagerTests.RuleManagerOfTheModule();
            root = new Root();
            root.ProjectModel.ShipType.Value = shipType;
            CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            Csrs.Common.AppContext.Current.ShipType = shipType;
            ValidationManager.ClearError();
            return container;
        }

        [Fact]
        public void ModuleRegistersTheFrameTableScreenItsTaskNavigationOpens()
        {
            IUnityContainer container = Start.StartTests.StartModule("BasicDataModule");
            var tasks = Assert.IsType<BasicDataTaskViewModel>(container.Resolve<Csrs.Common.Interfaces.INavigation>("BasicDataModuleTaskNavigation"));
            Assert.Same(tasks, container.Resolve<BasicDataTaskViewModel>("BasicDataModuleTaskNavigation"));

            // The frame table task opens the view registered under the name its arguments give.
            string view = tasks.FrameTableCmdParam.ViewUri.OriginalString;
            Assert.Equal(typeof(Csrs.BasicDataModule.Views.FrameTableView), container.Registrations.Single(r => r.RegisteredType == typeof(object) && r.Name == view).MappedToType);
            // Mended: the task's graphics refresh resolves the region view and its view model by their own
            // types; under Unity 5 only their own shared registrations make those the ones shown.
            Assert.Single(container.Registrations, r => r.RegisteredType == typeof(Csrs.BasicDataModule.Views.GraphicsRegionView) && r.Name == "GraphicsRegionView" && r.LifetimeManager is ContainerControlledLifetimeManager);
            Assert.Same(container.Resolve<GraphicsRegionViewModel>("GraphicsRegionViewModel"), container.Resolve<Csrs.Common.Interfaces.IViewModel>("GraphicsRegionViewModel"));
        }

        /// <summary>
        /// The module as the program starts it: the screens the task list loads or refreshes by their
        /// own types (principal particulars, frame tables, bending moment, shear force) are the ones the views take; the web frame
        /// table view (WPF) and the bulkhead information (it wants a whole project) checked on their registrations.
        /// </summary>
        [Fact]
        public void Module_TheScreensTheTaskLoadsAreTheOnesTheViewsTake()
        {
            RegisterStiffenerCalculators();
            if (!CommonSetup.Container().IsRegistered<Csrs.DataModelModule.IDataQueryAPI>("DataQueryAPI"))
                CommonSetup.Container().RegisterType<Csrs.DataModelModule.IDataQueryAPI, Csrs.DataModelModule.ModelManager>("DataQueryAPI");
            RuleManagerTests.RuleManagerOfTheModule();
            CommonSetup.Container().RegisterInstance(typeof(Root), "Root", new Root());
            IUnityContainer container = Start.StartTests.StartModule("BasicDataModule");
            Assert.Same(container.Resolve<PrincipleParticularsViewModel>("PrincipleParticularsViewModel"), container.Resolve<Csrs.Common.Interfaces.IViewModel>("PrincipleParticularsViewModel"));
            Assert.Same(container.Resolve<FrameTableViewModel>("FrameTableViewModel"), container.Resolve<Csrs.Common.Interfaces.IViewModel>("FrameTableViewModel"));
            Assert.Same(container.Resolve<BulkHeadFrameTableViewModel>("BulkHeadFrameTableViewModel"), container.Resolve<Csrs.Common.Interfaces.IViewModel>("BulkHeadFrameTableViewModel"));
            Assert.Same(container.Resolve<WebFrameTableViewModel>("WebFrameTableViewModel"), container.Resolve<Csrs.Common.Interfaces.IViewModel>("WebFrameTableViewModel"));
            // Mended: the bending moment and shear force screens too, which the task refreshes as it opens them.
            Assert.Same(container.Resolve<Csrs.LoadsModule.ViewModels.BendingMomentViewModel>("BendingMomentViewModel"), container.Resolve<Csrs.Common.Interfaces.IViewModel>("BendingMomentViewModel"));
            Assert.Same(container.Resolve<ShearForceViewModel>("ShearForceViewModel"), container.Resolve<Csrs.Common.Interfaces.IViewModel>("ShearForceViewModel"));
            // By name: after other tests Mono may refuse to load the WPF view's type.
            foreach (string shown in new[] { "Csrs.BasicDataModule.Views.WebFrameTableView", typeof(BulkheadInformationViewModel).FullName })
                Assert.Single(container.Registrations, r => r.RegisteredType.FullName == shown && r.Name == r.RegisteredType.Name && r.LifetimeManager is ContainerControlledLifetimeManager);
        }

        /// <summary>
        /// The frame table's weight and buoyancy check as the task runs it on opening the table (its OnNavigateToView
        /// goes on through the shell's regions and WPF views): a table left unchanged marks nothing; once its model
        /// changed, the shear force and bending moment screens its weight and buoyancy feed are marked in the task.
        /// </summary>
        [Fact]
        public void FrameTableTask_AChangedTableMarksTheShearForceAndBendingMomentScreens()
        {
            RegisterStiffenerCalculators();
            Root root = new Root();
            CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            CsrsManageDependency.Reset(ShipModeTypes.None);
            IUnityContainer container = Start.StartTests.StartModule("BasicDataModule");
            var tasks = container.Resolve<BasicDataTaskViewModel>("BasicDataModuleTaskNavigation");
            var table = container.Resolve<FrameTableViewModel>("FrameTableViewModel");
            Csrs.Common.Services.BaseItemService.SetTimer(root.BendingMomentModel, DateTime.Now);
            Csrs.Common.Services.BaseItemService.SetTimer(root.ShearForceModel, DateTime.Now);

            table.CheckIfWeightBuoyancySaveIsRequired(false);
            Assert.False(tasks.IsSFDirty || tasks.IsBMDirty);

            root.FrameTableModel.IsDirty = true;
            table.CheckIfWeightBuoyancySaveIsRequired(false);
            Assert.True(tasks.IsSFDirty && tasks.IsBMDirty && root.ShearForceModel.IsDirty);
        }

        [Fact]
        public void ProjectSetup_AContractDateOutsideTheChosenRuleVersionIsFlagged_AndNextSavesTheProjectInItsFolder()
        {
            ModelManagerTests.StartDataModelModule();
            IUnityContainer container = Start.StartTests.StartModule("BasicDataModule");
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "csrs-setup-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            try
            {
                // A new project entered: its name, folder and contract date (1 March 2019).
                Root root = ModelManagerTests.NewProject(folder, "Ship");
                root.ProjectModel.ContractDate.Value = new DateTime(2019, 3, 1);
                ValidationManager.ClearError();
                var vm = (ProjectViewModel)container.Resolve<Csrs.Common.Interfaces.IViewModel>("ProjectViewModel");

                // The 2018 version runs from 1 July 2018 to 30 June 2019: the date fits.
                vm.SelectedRuleVersion = EnumRuleVersions.July_2018;
                Assert.Equal(EnumRuleVersions.July_2018, root.ProjectModel.RuleVersionApplied.Value);
                Assert.DoesNotContain(ValidationManager.ErrorList, e => e.ErrorCategory == EnumErrorCategory.Discrepancy);
                // The 2019 version starts after it: flagged.
                vm.SelectedRuleVersion = EnumRuleVersions.July_2019;
                Assert.Contains(ValidationManager.ErrorList, e => e.ErrorCategory == EnumErrorCategory.Discrepancy);
                // A contract date moved into the 2019 version's year clears the warning.
                root.ProjectModel.ContractDate.Value = new DateTime(2019, 8, 1);
                Assert.DoesNotContain(ValidationManager.ErrorList, e => e.ErrorCategory == EnumErrorCategory.Discrepancy);

                // Next: the project is saved in its folder and the move goes on.
                bool? moved = null;
                vm.ConfirmNavigationRequest(new NavigationContext(null, new Uri("PrincipleParticularsView", UriKind.Relative)), ok => moved = ok);
                Assert.True(moved);
                Assert.True(System.IO.File.Exists(System.IO.Path.Combine(folder, "Ship.csrh2")));
                Assert.Equal(EnumRuleVersions.July_2019, root.ProjectModel.RuleVersionApplied.Value);

                // Mended: a view of no task was let through, then saved for and let through again.
                var answers = new System.Collections.Generic.List<bool>();
                vm.ConfirmNavigationRequest(new NavigationContext(null, new Uri("HullGirderLoadsView", UriKind.Relative)), answers.Add);
                Assert.Equal(new[] { true }, answers);
            }
            finally
            {
                ValidationManager.ClearError();
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ProjectEvents_ASecondProjectKeepsTheCachedScreens()
        {
            // Mended: every project event registered the screens again with the lifetime managers
            // of the first, which the container refuses, so the second project event threw.
            foreach (var manager in typeof(Csrs.Common.AppContext).GetProperties().Where(p => p.PropertyType == typeof(ContainerControlledLifetimeManager)))
                manager.SetValue(Csrs.Common.AppContext.Current, null);
            IUnityContainer container = Start.StartTests.StartModule("BasicDataModule");
            container.Resolve<Csrs.Common.Interfaces.INavigation>("BasicDataModuleTaskNavigation");
            var projectEvent = container.Resolve<IEventAggregator>().GetEvent<Csrs.Common.EventAggregator.ProjectEvent>();
            projectEvent.Publish(ShipModeTypes.Existing);
            var frameTable = container.Resolve<Csrs.Common.Interfaces.IViewModel>("FrameTableViewModel");
            projectEvent.Publish(ShipModeTypes.Existing);
            Assert.Same(frameTable, container.Resolve<Csrs.Common.Interfaces.IViewModel>("FrameTableViewModel"));
        }

        private static IUnityContainer Screens(ShipType shipType, out Root root)
        {
            AnsweringDialogs dialogs;
            return Screens(shipType, new TORNENO.SocketServices.PatranSocketServices(), out dialogs, out root);
        }

        private static FrameSpacing Range(int start, int end, double spacing)
        {
            return FrameTableTests.Range(start, end, spacing);
        }

        [Fact]
        public void FrameTable_RangesEnteredGiveTheFrameLocations_AndAWrongRangeLeavesThemAsTheyWere()
        {
            Root root;
            var vm = Screens(ShipType.BulkCarrier, out root).Resolve<FrameTableViewModel>();
            vm.LoadView();
            vm.APToFR0Dist.Value = 0;
            vm.FrameSpacingCollection.Add(Range(0, 10, 800));
            vm.FrameSpacingCollection.Add(Range(10, 20, 700));

            Assert.Equal(21, vm.FrameLocationCollection.Count);
            Assert.Equal(8.0, vm.FrameLocationCollection.Single(f => f.FrameNumber.Value == 10).DistanceFromAP.Value, 9);
            Assert.Equal(15.0, vm.FrameLocationCollection.Single(f => f.FrameNumber.Value == 20).DistanceFromAP.Value, 9);
            // The output tab's three tables share the locations.
            Assert.Equal(21, vm.FrameLocations1.Count() + vm.FrameLocations2.Count() + vm.FrameLocations3.Count());

            // A range ending before it starts: the table is not valid, the locations stay.
            vm.FrameSpacingCollection[1].EndFrame.Nvalue = 5;
            Assert.Equal("G00013", Assert.Single(vm.FrameSpacingCollection[1].GetValidationErrors()).ErrorMessage);
            Assert.Equal(21, vm.FrameLocationCollection.Count);
            vm.FrameSpacingCollection[1].EndFrame.Nvalue = 30;
            Assert.Equal(31, vm.FrameLocationCollection.Count);
            Assert.False(vm.IsFrameSpacingRowEmpty());
        }

        [Fact]
        public void FrameTable_TheDistanceFromAPToFrame0MovesTheFrames_TheRowsAddedOnTheGridAreChecked()
        {
            // Mended: changing the distance looped (checking the table notified the distance again),
            // and rows added on the grid had no table and so went unchecked.
            Root root;
            var vm = Screens(ShipType.BulkCarrier, out root).Resolve<FrameTableViewModel>();
            vm.LoadView();
            vm.FrameSpacingCollection.Add(Range(0, 10, 800));
            Assert.Same(root.FrameTableModel, vm.FrameSpacingCollection[0].Parent);
            vm.APToFR0Dist.Value = 2000;
            Assert.Equal(10.0, vm.FrameLocationCollection.Single(f => f.FrameNumber.Value == 10).DistanceFromAP.Value, 9);
        }

        /// <summary>
        /// The frame table of the project worked out by its screen: frames 0 to 40, 800 mm apart.
        /// </summary>
        private static void EnterFrameTable(IUnityContainer container)
        {
            var frames = container.Resolve<FrameTableViewModel>();
            frames.LoadView();
            frames.FrameSpacingCollection.Add(Range(0, 40, 800));
            Assert.Equal(41, frames.FrameLocationCollection.Count);
        }

        [Fact]
        public void GraphicsRegion_DrawsTheShipWithTheFramesOfTheFrameTableOnItsRuler_AndShowsTheWebFramesOfEveryZone()
        {
            Csrs.Tests.Modeler.ModelerSectionTests.PlaceCursors();
            Root root;
            IUnityContainer container = Screens(ShipType.BulkCarrier, out root);
            EnterFrameTable(container);
            root.PrincipleParticularsModel.LengthBetweenPerpendiculars.Value = 200;
            root.PrincipleParticularsModel.MouldedDepth.Value = 20;
            root.PrincipleParticularsModel.MouldedBreadth.Value = 32;
            // Web frames every 4 frames from 0 to 20 on the side shell, every 5 from 10 to 30 on the floor, every 10
            // from 0 to 20 in the hopper.
            container.Resolve<WebFrameTableViewModel>();
            foreach (var zone in new[] { Tuple.Create(FrameType.SideShell, 0, 20, 4), Tuple.Create(FrameType.Floor, 10, 30, 5), Tuple.Create(FrameType.Hopper, 0, 20, 10) })
            {
                var row = new WebFrameSpacing();
                root.WebFrameTableModel.WebFSCollection[zone.Item1].Add(row);
                row.StartFrame.Nvalue = zone.Item2;
                row.EndFrame.Nvalue = zone.Item3;
                row.NoOfFSBtwnWF.Nvalue = zone.Item4;
            }

            // The frame viewport as its constructor leaves it (Mono has no WPF): its Eyeshot view,
            // layers, label lists, font and the web frame zones of a bulk carrier; the constructor
            // registers it as the rough design sketcher.
            var type = typeof(Csrs.Modeler.Sketcher.TwoDimFrameViewport);
            var fields = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            var viewport = (Csrs.Modeler.Sketcher.TwoDimFrameViewport)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
            // The property store of its WPF base, for the web frame tables it binds.
            for (var baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
                foreach (var field in baseType.GetFields(fields).Where(f => f.DeclaringType == baseType && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.Dictionary<,>)))
                    field.SetValue(viewport, Activator.CreateInstance(field.FieldType));
            var view = new Csrs.Modeler.LongFrame2DView();
            foreach (var field in type.GetFields(fields))
            {
                if (field.FieldType == typeof(devDept.Eyeshot.Layer)) field.SetValue(viewport, new devDept.Eyeshot.Layer(field.Name));
                else if (field.FieldType == typeof(devDept.Eyeshot.Labels.LabelList)) field.SetValue(viewport, new devDept.Eyeshot.Labels.LabelList());
                else if (field.FieldType == typeof(System.Drawing.Font)) field.SetValue(viewport, new System.Drawing.Font("Tahoma", 8));
                else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.Dictionary<,>)) field.SetValue(viewport, Activator.CreateInstance(field.FieldType));
            }
            type.GetField("m_frame2dView", fields).SetValue(viewport, view);
            ((System.Collections.IDictionary)type.GetField("m_ShipTypeChangedDecisions", fields).GetValue(viewport))
                .Add(ShipType.BulkCarrier, Delegate.CreateDelegate(type.GetNestedType("PropChngDelagte", System.Reflection.BindingFlags.NonPublic), viewport, type.GetMethod("PopulateBCDict", fields)));
            Csrs.Modeler.Sketcher.RoughDesignSketcher.InitializeSketcher(viewport);
            try
            {
                // The web frame screen asks the graphics region to draw the ship, then to show all zones.
                GraphicsRegionViewModel graphics = container.Resolve<GraphicsRegionViewModel>();
                graphics.ScreenSelected = "WebFrameTableView";
                graphics.DrawShip();
                Assert.Same(viewport, GraphicsRegionViewModel.FrameSketcher);
                Func<string, System.Collections.Generic.List<devDept.Eyeshot.Entities.Line>> onLayer = name =>
                    view.Entities.Where(e => e.LayerIndex >= 0 && view.Layers[e.LayerIndex].Name == name).OfType<devDept.Eyeshot.Entities.Line>().ToList();
                // The hull profile is drawn, and the ruler under it has one tick for each frame of the table.
                Assert.NotEmpty(view.Entities.Where(e => e.LayerIndex >= 0 && view.Layers[e.LayerIndex].Name == "profileviewLayer"));
                var ticks = onLayer("rulerLayer").Where(e => e.EntityData is Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)
                    .ToDictionary(e => e.StartPoint.X, e => (int)((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)e.EntityData).FrameNumber);
                Assert.Equal(Enumerable.Range(0, 41), ticks.Values.OrderBy(f => f));

                graphics.ShowAllChecked = true;
                // Each zone's web frames stand at their frames of the ruler, both zones together.
                Assert.Equal(new[] { 0, 4, 8, 12, 16, 20 }, onLayer("sideShellLayer").Select(l => ticks[l.StartPoint.X]).OrderBy(f => f));
                // (Mended: the lines of one range shared one entity data, so each named the range's last frame.)
                Assert.Equal(new int?[] { 0, 4, 8, 12, 16, 20 }, onLayer("sideShellLayer").Select(l => ((Csrs.Modeler.Sketcher.TwoDimFrameViewport.EntityData)l.EntityData).FrameNo).OrderBy(f => f));
                Assert.Equal(new[] { 10, 15, 20, 25, 30 }, onLayer("floorLayer").Select(l => ticks[l.StartPoint.X]).OrderBy(f => f));
                // (Mended: the hopper zone of a bulk carrier was drawn only for the rule engine ship type BulkCarrier, which
                // AppContext never gives: a bulk carrier's is None.)
                Assert.Equal(new[] { 0, 10, 20 }, onLayer("hopperLayer").Select(l => ticks[l.StartPoint.X]).OrderBy(f => f));
            }
            finally
            {
                Csrs.Modeler.Sketcher.RoughDesignSketcher.InitializeSketcher(null);
            }
        }

        [Fact]
        public void WebFrameTable_ARowEnteredGivesItsZoneTheWebFrameLocations()
        {
            Root root;
            IUnityContainer container = Screens(ShipType.BulkCarrier, out root);
            EnterFrameTable(container);
            var vm = container.Resolve<WebFrameTableViewModel>();
            var rows = root.WebFrameTableModel.WebFSCollection[FrameType.SideShell];

            // A web frame every 4 frames from frame 0 to 20; the screen adds the next row, starting
            // at frame 20, for the user to fill.
            var row = new WebFrameSpacing();
            rows.Add(row);
            row.StartFrame.Nvalue = 0;
            row.EndFrame.Nvalue = 20;
            row.NoOfFSBtwnWF.Nvalue = 4;
            Assert.Equal(2, rows.Count);
            Assert.Equal(20, rows[1].StartFrame.Nvalue);
            Assert.Same(root.WebFrameTableModel, rows[1].Parent);

            var locations = root.WebFrameTableModel.WebFLCollection[FrameType.SideShell];
            Assert.Equal(new[] { 0, 4, 8, 12, 16, 20 }, locations.Select(l => l.FrameNumber.Value).ToArray());
            Assert.Equal(16 * 0.8, locations.Single(l => l.FrameNumber.Value == 16).XDistanceFromAE.Value, 9);
        }

        [Fact]
        public void WebFrameTable_DeletingAnAftForeSideRowCountsOnlyTheLocationsInItsFrames()
        {
            Root root;
            IUnityContainer container = Screens(ShipType.BulkCarrier, out root);
            var vm = container.Resolve<WebFrameTableViewModel>();
            var row = new WebFrameSpacing();
            row.StartFrame.Nvalue = 0;
            row.EndFrame.Nvalue = 20;
            var rows = new ObservableCollectionExtention<WebFrameSpacing> { row, new WebFrameSpacing() };
            root.WebFrameTableModel.WebFSCollection[FrameType.AftForeSide] = rows;
            var inside = new WebFrameLocation { FrameNumber = { Value = 8 } };
            var outside = new WebFrameLocation { FrameNumber = { Value = 30 } };
            root.WebFrameTableModel.WebFLCollection = new ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameLocation>>();
            root.WebFrameTableModel.WebFLCollection.Add(FrameType.AftForeSide, new ObservableCollectionExtention<WebFrameLocation> { inside, outside });

            // The delete of the aft and fore side zone's row, as the grid hands it over.
            vm.GetType().GetMethod("ExecuteDeleteAftForeSide", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(vm, new object[] { new CsrsRowDeletingEventArgs(null, row, 0, rows, new System.Collections.Generic.List<object> { row }) });
            Assert.Equal(1, inside.DeleteCount);
            Assert.Equal(0, outside.DeleteCount);
        }

        [Fact]
        public void BulkheadFrames_TheHoldCountGivesTheBulkheads_TheirFramesBoundTheHolds_AndTheBulkheadInformationFollows()
        {
            Root root;
            IUnityContainer container = Screens(ShipType.BulkCarrier, out root);
            EnterFrameTable(container);
            var vm = container.Resolve<BulkHeadFrameTableViewModel>();
            vm.LoadView();
            vm.CargoHoldCount = 3;
            Assert.Equal(5, vm.BulkheadCollection.Count);
            Assert.Equal(3, vm.CargoHoldCollection.Count);
            Assert.Equal(new[] { "1", "2", "3" }, vm.CargoHoldCollection.Select(h => h.HoldId.Value).ToArray());

            // Mended: the holds took no frames from the generated bulkheads (the aft peak one besides).
            int[] frames = { 2, 8, 16, 24, 36 };
            for (int i = 0; i < frames.Length; i++)
            {
                vm.BulkheadCollection[i].FrameNumber.Nvalue = frames[i];
            }
            Assert.Equal(new int?[] { 8, 16, 24 }, vm.CargoHoldCollection.Select(h => h.StartFrame.Value).ToArray());
            Assert.Equal(new int?[] { 16, 24, 36 }, vm.CargoHoldCollection.Select(h => h.EndFrame.Value).ToArray());

            // The bulkhead information lists the bulkheads: the aft peak and collision ones design
            // frames, the engine room's, and corrugated cargo bulkheads between.
            root.BulkheadFrameTableModel.BHDFrameType.Value = BHDFrameType.Frames;
            var information = container.Resolve<BulkheadInformationViewModel>();
            var rows = root.BulkheadInformationModel.BHDInfoColl;
            Assert.Equal(frames, rows.Select(r => r.FrameNumber.Value).ToArray());
            Assert.Equal(new[] { BulkHeadType.AfterPeak_Tank, BulkHeadType.EngineRoom, BulkHeadType.Cargo_Tank, BulkHeadType.Cargo_Tank, BulkHeadType.Collision },
                rows.Select(r => r.TypeOfBulkHead.Value).ToArray());
            Assert.True(rows[0].IsDesignFrame && rows[4].IsDesignFrame);
            Assert.True(rows[2].IsCorrugatedBHD.Value);
            Assert.Equal(new[] { "Cargo", "Engine Room Fwd" }, information.BulkHeadTypes.Select(t => t.Value).ToArray());
        }

        [Fact]
        public void BulkheadFrames_LeavingForALaterScreenGivesEachCompartmentTheChangedFramesOfItsHold()
        {
            Root root;
            IUnityContainer container = Screens(ShipType.BulkCarrier, out root);
            EnterFrameTable(container);
            var vm = container.Resolve<BulkHeadFrameTableViewModel>();
            vm.LoadView();
            vm.CargoHoldCount = 2;
            var compartment = new CompartmentInformation();
            compartment.BulkHeadId.Nvalue = 2;
            root.CompartmentInformationModel.CompInfoColl = new ObservableCollectionExtention<CompartmentInformation> { compartment };
            Func<string, bool> leaveFor = view =>
            {
                bool moved = false;
                vm.ConfirmNavigationRequest(new NavigationContext(new RegionNavigationService(), new Uri(view, UriKind.Relative)), ok => moved = ok);
                return moved;
            };
            Assert.True(leaveFor("WebFrameTableView"));

            int[] frames = { 2, 8, 16, 24 };
            for (int i = 0; i < frames.Length; i++)
            {
                vm.BulkheadCollection[i].FrameNumber.Nvalue = frames[i];
            }
            Assert.True(leaveFor("PrincipleParticularsView"));
            Assert.Null(compartment.StartFrame.Nvalue);
            Assert.True(leaveFor("WebFrameTableView"));
            Assert.Equal(new int?[] { 16, 24 }, new[] { compartment.StartFrame.Nvalue, compartment.EndFrame.Nvalue });
        }

        [Fact]
        public void BulkheadInformation_ALowerStoolFrameOnTheWrongSideOfItsBulkheadIsRefusedWithItsMessage()
        {
            AnsweringDialogs dialogs;
            Root root;
            IUnityContainer container = Screens(ShipType.BulkCarrier, new TORNENO.SocketServices.PatranSocketServices(), out dialogs, out root);
            // The view model shows its messages through the application's dialog service.
            IUnityContainer application = CommonSetup.Container();
            var appDialogs = application.IsRegistered<IDialogService>() ? application.Resolve<IDialogService>() : null;
            application.RegisterInstance<IDialogService>(dialogs);
            try
            {
                EnterFrameTable(container);
                var holds = container.Resolve<BulkHeadFrameTableViewModel>();
                holds.LoadView();
                holds.CargoHoldCount = 3;
                int[] frames = { 2, 8, 16, 24, 36 };
                for (int i = 0; i < frames.Length; i++)
                {
                    holds.BulkheadCollection[i].FrameNumber.Nvalue = frames[i];
                }
                root.BulkheadFrameTableModel.BHDFrameType.Value = BHDFrameType.Frames;
                container.Resolve<BulkheadInformationViewModel>();
                BulkheadInformation cargo = root.BulkheadInformationModel.BHDInfoColl[2];

                // The stool of the bulkhead at frame 16 from frame 14 to 18: kept.
                cargo.AfterFN.Value = 14;
                cargo.ForwardFN.Value = 18;
                cargo.IsLowerStool.Value = true;
                Assert.Equal(14, cargo.AfterFN.Value);
                Assert.Equal(18, cargo.ForwardFN.Value);
                Assert.Null(dialogs.LastMessage);

                // A stool set with its aft frame forward of the bulkhead: refused, with the
                // message, and cleared.
                cargo.IsLowerStool.Value = false;
                cargo.AfterFN.Value = 17;
                cargo.IsLowerStool.Value = true;
                Assert.Contains("G0023", dialogs.LastMessage);
                Assert.False(cargo.AfterFN.HasValue);
            }
            finally
            {
                // The application's dialog service comes back, as the start registers it where none was.
                if (appDialogs != null)
                    application.RegisterInstance(appDialogs);
                else
                    application.RegisterType(typeof(IDialogService), Type.GetType("Csrs.Common.CsrsDialogService,Csrs.Common"), new ContainerControlledLifetimeManager());
            }
        }

        [Fact]
        public void Compartments_TheHoldsOfTheSectionListed_AndEachInsertSendsTheCargoCompartmentsToPatran()
        {
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                AnsweringDialogs dialogs;
                Root root;
                IUnityContainer container = Screens(ShipType.BulkCarrier, socket, out dialogs, out root);
                EnterFrameTable(container);
                var holds = container.Resolve<BulkHeadFrameTableViewModel>();
                holds.LoadView();
                holds.CargoHoldCount = 2;
                int[] frames = { 2, 8, 16, 24 };
                for (int i = 0; i < frames.Length; i++)
                {
                    holds.BulkheadCollection[i].FrameNumber.Nvalue = frames[i];
                }

                var vm = container.Resolve<CompartmentViewModel>();
                Assert.Equal(new[] { "1", "2" }, vm.IDList.Select(c => c.PatranID).ToArray());

                vm.InsertingCargo.Execute(null);
                CompartmentInformation hold = Assert.Single(vm.CompartmentCollection);
                Assert.Equal(CompartmentTankType.Cargo, hold.CompartmentTankType.Value);
                Assert.Equal(new[] { "csrs_comp_cargo.construct||", "csrs_graphics_utils.tile|" },
                    FEScreens.PatranReceived("csrs_comp_cargo.construct||", 2));

                // The first hold filled in: the next insert sends it, from frame 8 to 16, as hold 1.
                hold.CompartmentName.Value = "1";
                hold.StartFrame.Value = 8;
                hold.EndFrame.Value = 16;
                hold.CompartmentType.Value = CompartmentType.Tank;
                hold.ContentType.Value = ContentType.Cargo;
                hold.Density.Value = 1.0;
                hold.HomogenousDensity.Value = 1.0;
                vm.InsertingCargo.Execute(null);
                Assert.Equal(new[] { "csrs_comp_cargo.construct|1,6.4,12.8,1|", "csrs_graphics_utils.tile|" },
                    FEScreens.PatranReceived("csrs_comp_cargo.construct|1,6.4,12.8,1|", 2));
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
            }
        }

        [Fact]
        public void Compartments_OpeningTheScreenShowsTheShipItsFramesAndBulkheadsInPatran_AndTellsItHasLoaded()
        {
            var (socket, patran) = SocketTests.StartPatran();
            try
            {
                AnsweringDialogs dialogs;
                Root root;
                IUnityContainer container = Screens(ShipType.BulkCarrier, socket, out dialogs, out root);
                EnterFrameTable(container);
                var holds = container.Resolve<BulkHeadFrameTableViewModel>();
                holds.LoadView();
                holds.CargoHoldCount = 1;
                int[] bulkheads = { 2, 8, 16 };
                for (int i = 0; i < bulkheads.Length; i++)
                {
                    holds.BulkheadCollection[i].FrameNumber.Nvalue = bulkheads[i];
                }
                root.BulkheadFrameTableModel.BHDFrameType.Value = BHDFrameType.Frames;
                container.Resolve<BulkheadInformationViewModel>();
                var vm = container.Resolve<CompartmentViewModel>();
                string loaded = null;
                container.Resolve<IEventAggregator>().GetEvent<Csrs.Common.EventAggregator.ReportNavigationCompleteEvent>().Subscribe(a => loaded = a.ViewName);
                int mark = FatigueTests.PatranLogLength();

                vm.OnNavigatedTo(new NavigationContext(null, new Uri("CompartmentView", UriKind.Relative)));
                Assert.Equal("CompartmentView", loaded);
                string[] sent = FatigueTests.PatranReceivedSince(mark, 5);
                Assert.StartsWith("csrs_comp_utils.construct|", sent[0]);
                Assert.StartsWith("csrs_comp_utils.load_frames|0,0|1,0.8|", sent[3]);
                Assert.Equal("csrs_comp_utils.load_bulkheads|1.6,0,0|6.4,0,0|12.8,0,0|", sent[4]);
            }
            finally
            {
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
            }
        }

        [Fact]
        public void Compartments_BallastTanksWithoutAPidTakeTheHoldsInTurn()
        {
            Root root;
            IUnityContainer container = Screens(ShipType.BulkCarrier, out root);
            EnterFrameTable(container);
            root.BulkheadFrameTableModel.BHDInfo = new BHDFrameTable { CHCollection = new ObservableCollectionExtention<CargoHold>() };
            root.BulkheadInformationModel.BHDInfoColl = new ObservableCollectionExtention<BulkheadInformation>();
            root.CompartmentInformationModel.CompInfoColl = new ObservableCollectionExtention<CompartmentInformation>();
            foreach (int frame in new[] { 10, 20, 30 })
            {
                root.BulkheadFrameTableModel.BHDInfo.CHCollection.Add(new CargoHold { HoldId = { Value = "H" + frame } });
                root.BulkheadInformationModel.BHDInfoColl.Add(new BulkheadInformation { FrameNumber = { Value = frame }, TypeOfBulkHead = { Value = BulkHeadType.DoubleBulkhead } });
                var ballast = new CompartmentInformation();
                ballast.CompartmentTankType.Value = CompartmentTankType.Ballast;
                ballast.StartFrame.Nvalue = frame;
                root.CompartmentInformationModel.CompInfoColl.Add(ballast);
            }
            var vm = container.Resolve<CompartmentViewModel>();

            vm.OnNavigatedTo(new NavigationContext(null, new Uri("CompartmentView", UriKind.Relative)));
            Assert.Equal(new[] { "H10", "H20", "H30" }, root.CompartmentInformationModel.CompInfoColl.Select(c => c.CompartmentName.Value).ToArray());
        }

        [Fact]
        public void CompartmentInformation_TheSelectedRowTitlesItsTables_AndACellChangeNamesEachRowsHold()
        {
            Root root;
            var vm = Screens(ShipType.BulkCarrier, out root).Resolve<CompartmentInformationViewModel>();
            var hold = new CompartmentInformation();
            hold.CompartmentName.Value = "1";
            hold.BulkHeadId.Nvalue = 2;
            vm.CompartmentInformationModel = new CompartmentInformationModel { CompInfoColl = new ObservableCollectionExtention<CompartmentInformation> { hold } };
            vm.IDList = new ObservableCollectionExtention<Cargos> { new Cargos { Id = 1, CargoTank = "Hold 1" }, new Cargos { Id = 2, CargoTank = "Hold 2" } };

            vm.SelectedInd = 0;
            Assert.Equal("Tank top table for 1", vm.TankTopText);
            Assert.Equal("Sloshing Data for 1", vm.AuxilaryTitle);

            vm.CellValueCmpCommand.Execute(null);
            Assert.Equal("Hold 2", hold.BulkHeadName);
        }

        /// <summary>
        /// Opening the compartment information screen of a BC-A bulk carrier: it takes the project's compartments and lists
        /// the holds of the bulkhead frame table but the aftmost (by their aft frames), and a cargo row's cargo hold height
        /// becomes 3 m and editable. Its delete refuses a compartment a section was modelled from, with its message.
        /// </summary>
        [Fact]
        public void CompartmentInformation_OpeningTheScreenListsTheHoldsButTheAftmost_AndGivesBcACargoRowsTheirHoldHeight()
        {
            Root root;
            AnsweringDialogs dialogs;
            var vm = Screens(ShipType.BulkCarrier, new TORNENO.SocketServices.PatranSocketServices(), out dialogs, out root).Resolve<CompartmentInformationViewModel>();
            root.PrincipleParticularsModel.BCNotation.Value = EnumClassNotation.BC_A;
            root.BulkheadFrameTableModel.BHDInfo = new BHDFrameTable { CHCollection = new ObservableCollectionExtention<CargoHold>() };
            foreach (var (name, aft) in new[] { ("No.2", 60), ("No.1", 90), ("No.3", 30) })
                root.BulkheadFrameTableModel.BHDInfo.CHCollection.Add(new CargoHold { CargoName = { Value = name }, StartFrame = { Value = aft } });
            var cargo = new CompartmentInformation();
            cargo.ContentType.Value = ContentType.Cargo;
            cargo.CompartmentID.Value = 5;
            var section = new SectionModel { CompartmentList = new System.Collections.Generic.List<CompartmentModel> { new CompartmentModel { CompartmentId = { Value = 5 } } } };
            root.LongModelinglModel.SectionList = new ObservableCollectionExtention<SectionModel> { section };
            var ballast = new CompartmentInformation();
            ballast.ContentType.Value = ContentType.Ballast;
            root.CompartmentInformationModel.CompInfoColl = new ObservableCollectionExtention<CompartmentInformation> { cargo, ballast };

            vm.OnNavigatedTo(new NavigationContext(null, new Uri("CompartmentInformationView", UriKind.Relative)));

            Assert.Same(root.CompartmentInformationModel, vm.CompartmentInformationModel);
            Assert.Equal(new[] { "No.2", "No.1" }, vm.IDList.Select(c => c.CargoTank));
            // The content choices are the screen's eleven, Cargo to ExposedToAtmosphere; the rule engine's own names are not offered.
            Assert.Equal(11, vm.ContentTypeList.Count);
            Assert.Equal(3.0, cargo.TCHC_3D.Value);
            Assert.Equal(EnumInputType.Editable, cargo.TCHC_3D.ReadOnly);
            Assert.Equal(0.0, ballast.TCHC_3D.Value);

            var delete = new CsrsRowDeletingEventArgs(null, cargo, 0, root.CompartmentInformationModel.CompInfoColl, new System.Collections.Generic.List<object> { cargo });
            vm.DeletingFS.Execute(delete);
            Assert.False(delete.CanDelete);
            Assert.Equal("Compartment(s) used in Modeling cannot be deleted", dialogs.LastMessage);
        }

        [Fact]
        public void CompartmentInformation_APasteTurnsTheTextIntoTheRowsTypes_AndRefusesACalculatedOrExcludedCell()
        {
            Root root;
            var vm = Screens(ShipType.BulkCarrier, out root).Resolve<CompartmentInformationViewModel>();
            var model = new CompartmentInformationModel { CompInfoColl = new ObservableCollectionExtention<CompartmentInformation>() };
            model.CompInfoColl.Add(new CompartmentInformation { Parent = model });
            var row = new CompartmentInformation { Parent = model };
            model.CompInfoColl.Add(row);
            vm.CompartmentInformationModel = model;
            row.CompartmentType.Value = CompartmentType.CargoHold;

            Func<string, string, CellValuePastingEnum> paste = (cell, text) =>
            {
                var args = new CsrsCellValuePastingArgs(row, 0, 1, cell, cell, null, text, CellValuePastingEnum.Continue);
                vm.CellValuePasteCommand.Execute(args);
                return args.PastingAction;
            };
            Assert.Equal(CellValuePastingEnum.Continue, paste("CompartmentType", "Cargo tank"));
            Assert.Equal(CompartmentType.CargoTank, row.CompartmentType.Value);
            paste("ContentType", "Fresh water");
            Assert.Equal(ContentType.FreshWater, row.ContentType.Value);

            row.CargoHeat.InputType = EnumInputType.CALCULATED;
            Assert.Equal(CellValuePastingEnum.CancelAndContinue, paste("CargoHeat", "40"));
            row.Capacity.Value = 1200;
            Assert.Equal(CellValuePastingEnum.CancelAndContinue, paste("Volume", "1000"));
            row.CompartmentType.Value = CompartmentType.Void;
            Assert.Equal(CellValuePastingEnum.CancelAndContinue, paste("CompartmentType", "Cargo hold"));
            // Mended: the refused type was written into the row all the same.
            Assert.Equal(CompartmentType.Void, row.CompartmentType.Value);
        }

        [Fact]
        public void CompartmentInformation_TheFirstRowInsertedIntoAnEmptyTableIsNumbered10()
        {
            Root root;
            var vm = Screens(ShipType.BulkCarrier, out root).Resolve<CompartmentInformationViewModel>();
            root.CompartmentInformationModel.CompInfoColl = new ObservableCollectionExtention<CompartmentInformation>();
            vm.OnNavigatedTo(new NavigationContext(null, new Uri("CompartmentInformationView", UriKind.Relative)));
            var row = new CompartmentInformation { COG = new Point3D() };
            vm.InsertingFS.Execute(new CsrsRowInsertingEventArgs(null, row, 0, root.CompartmentInformationModel.CompInfoColl, EnumInsert.InsertOnEmptyGrid));
            Assert.Equal(10, row.CompartmentRefnumber.Value);
        }

        [Fact]
        public void PrincipalParticulars_TheEnteredOnesGiveRuleLengthAndBlockCoefficient_AndAWrongBreadthItsMessage()
        {
            Root root;
            var vm = Screens(ShipType.BulkCarrier, out root).Resolve<PrincipleParticularsViewModel>();
            PrincipleParticularsModel ship = vm.PrincipleParticularModel;
            Assert.Same(root.PrincipleParticularsModel, ship);

            ship.LengthBetweenPerpendiculars.Value = 150;
            ship.FPToFEDist.Value = 2;
            ship.RudderStock.Value = true;
            ship.ExtremeLWL.Value = 152;
            // With a rudder stock: the smaller of 0.97 LWL and LPP + the distance from FP.
            Assert.Equal(0.97 * 152, ship.RuleLength.Value, 9);

            ship.MouldedBreadth.Value = 24;
            ship.ScantlingDraught.Value = 10;
            ship.MouldedDisp.Value = 30000;
            Assert.Equal(30000 / (1.025 * 0.97 * 152 * 24 * 10), ship.BlockCoeff.Value, 9);

            // A breadth too great for the length: its message, the block coefficient kept.
            double cb = ship.BlockCoeff.Value;
            ship.MouldedBreadth.Value = 40;
            Assert.StartsWith("L/B (rule length to breadth ratio) is less than 5", ship.MouldedBreadth.Error);
            Assert.Equal(cb, ship.BlockCoeff.Value, 12);
        }

        /// <summary>
        /// The shear force screen of a project whose frame table is entered.
        /// </summary>
        private static ShearForceViewModel ShearForceScreen(out Root root)
        {
            IUnityContainer container = Screens(ShipType.BulkCarrier, out root);
            EnterFrameTable(container);
            return container.Resolve<ShearForceViewModel>();
        }

        [Fact]
        public void ShearForce_AFilledPermissibleRowGivesTheNextOne_AndLeavingTheScreenDropsTheEmptyRows()
        {
            // Mended: checking the rows notified the values that got an error again, which the
            // screen took for a new edit and checked again, without end.
            Root root;
            ShearForceViewModel vm = ShearForceScreen(out root);
            Assert.Same(root.ShearForceModel, vm.SFModel);
            PermissibleSF row = Assert.Single(root.ShearForceModel.Permissible);

            row.FrameNo.Nvalue = 10;
            row.Offset.Nvalue = 0;
            row.QswPos.Nvalue = 50;
            row.QswNeg.Nvalue = -50;
            row.QswPPos.Nvalue = 60;
            row.QswPNeg.Nvalue = -60;
            row.QswFPos.Nvalue = 70;
            Assert.Single(root.ShearForceModel.Permissible);
            row.QswFNeg.Nvalue = -70;
            Assert.Equal(2, root.ShearForceModel.Permissible.Count);

            vm.OnNavigatedFrom(new NavigationContext(null, new Uri("ShearForceView", UriKind.Relative)));
            Assert.Same(row, Assert.Single(root.ShearForceModel.Permissible));
        }

        [Fact]
        public void ShearForce_LeavingTheScreenAgainKeepsOneRowForInput()
        {
            // Mended: the empty rows found on leaving were kept from one time to the next, so the
            // second time the rows no longer all counted as empty and every one was removed.
            Root root;
            ShearForceViewModel vm = ShearForceScreen(out root);
            root.ShearForceModel.Permissible.Add(new PermissibleSF());
            vm.OnNavigatedFrom(new NavigationContext(null, new Uri("ShearForceView", UriKind.Relative)));
            Assert.Single(root.ShearForceModel.Permissible);

            root.ShearForceModel.Permissible.Add(new PermissibleSF());
            vm.OnNavigatedFrom(new NavigationContext(null, new Uri("ShearForceView", UriKind.Relative)));
            Assert.Single(root.ShearForceModel.Permissible);
        }

        [Fact]
        public void ShearForce_TheOpenedScreenTotalsThePermissibleForcesThroughTheRuleManager()
        {
            Root root = RuleManagerTests.NewProject();
            root.FrameTableModel.FSCollection = new ObservableCollectionExtention<FrameSpacing> { Range(0, 220, 1000) };
            var row = new PermissibleSF();
            row.FrameNo.Value = 100;
            row.Offset.Nvalue = 0;
            row.QswPos.Value = 20000;
            row.QswNeg.Value = -18000;
            root.ShearForceModel.PSWSF = new ObservableCollectionExtention<PermissibleSF> { row };
            RuleManagerTests.RuleManagerOfTheModule();

            // The screen the basic data module registers works the totals out as it opens; its grid shows the seagoing ones.
            var vm = (ShearForceViewModel)Start.StartTests.StartModule("BasicDataModule").Resolve<Csrs.Common.Interfaces.IViewModel>("ShearForceViewModel");
            Csrs.LoadsModule.ViewModels.TotalSFWrapper total = Assert.Single(vm.TSFItems);
            Assert.Equal(100, total.FrameNumber);
            Assert.Equal(20000, total.QswPos);
        }

        /// <summary>
        /// The bending moment screen, as its view loads it, of a project whose frame table is entered.
        /// </summary>
        private static Csrs.LoadsModule.ViewModels.BendingMomentViewModel BendingMomentScreen(out Root root)
        {
            IUnityContainer container = Screens(ShipType.BulkCarrier, out root);
            EnterFrameTable(container);
            var vm = container.Resolve<Csrs.LoadsModule.ViewModels.BendingMomentViewModel>();
            vm.SetDefaultLocation();
            return vm;
        }

        [Fact]
        public void BendingMoment_EachInputsRowsAreCheckedByItsRules()
        {
            // Mended: the bending moment checks name the envelope curve and midship inputs Excel
            // and Single, other members than the SlackTank and MIDSHIP the screen sets: no row was
            // checked; and checking a whole row stopped at its ToFrameNo, whose change the screen
            // takes for a moment column's.
            Root root;
            var vm = BendingMomentScreen(out root);
            vm.InputType = BMInputType.SlackTank;

            // The frame table runs from frame 0 to 40.
            PermissibleBM row = Assert.Single(vm.Permissible);
            row.FrameNo.Nvalue = 60;
            Assert.Contains(row.GetValidationErrors(), e => e.ErrorMessage.Contains("G00024"));
            row.FrameNo.Nvalue = 30;
            Assert.Empty(row.GetValidationErrors());

            // Midship, whose rows the screen checks as it shows them: a hogging moment below zero.
            vm.InputType = BMInputType.MIDSHIP;
            PermissibleBM midship = Assert.Single(vm.Permissible);
            midship.MswHog.Nvalue = -1000;
            vm.InputType = BMInputType.SlackTank;
            vm.InputType = BMInputType.MIDSHIP;
            Assert.Contains(midship.GetValidationErrors(), e => e.ErrorMessage.Contains("G00022"));
        }

        [Fact]
        public void BendingMoment_AMidshipRowsEndFrameIsEnteredLikeItsMoments()
        {
            // Mended: the screen looked the edited column up among the moment charts, which have
            // no end frame column: entering one threw.
            Root root;
            var vm = BendingMomentScreen(out root);
            PermissibleBM row = Assert.Single(vm.Permissible);
            row.ToFrameNo.Nvalue = 30;
            Assert.Equal(30, root.BendingMomentModel.PSWBM[BMInputType.MIDSHIP].Single().ToFrameNo.Nvalue);
        }

        [Fact]
        public void BendingMoment_TheLoadedScreenShowsMidship_AndTheEnvelopeCurvesLastRowDeletedGivesABlankOne()
        {
            // As the view loads: the project's permissible moments at midship, one row to fill.
            Root root;
            var vm = BendingMomentScreen(out root);
            Assert.Same(root.BendingMomentModel, vm.BendingMomentEntity);
            Assert.Equal(BMInputType.MIDSHIP, root.BendingMomentModel.InputType);
            Assert.Single(root.BendingMomentModel.PSWBM[BMInputType.MIDSHIP]);

            // The envelope curve chosen: deleting its only row through the grid's commands leaves a blank one.
            vm.InputType = BMInputType.SlackTank;
            PermissibleBM row = Assert.Single(vm.Permissible);
            vm.DeletingCommand.Execute(new CsrsRowDeletingEventArgs(null, row, 0, vm.Permissible, null));
            vm.Permissible.Remove(row);
            vm.DeletedCommand.Execute(null);
            Assert.NotSame(row, Assert.Single(root.BendingMomentModel.PSWBM[BMInputType.SlackTank]));
        }

        [Fact]
        public void BendingMoment_TheEnvelopeCurvesRowsAreTotalledAtTheirFrames()
        {
            // Mended: the envelope curve ran the midship totals (the screen took the envelope for
            // UnderWater, an input it never sets), and the rule engine read and wrote the envelope
            // under ARRIVAL, not SlackTank where the screen keeps its rows: no total was shown.
            Root root;
            var vm = BendingMomentScreen(out root);
            root.PrincipleParticularsModel.RuleLength.Value = 200;
            vm.InputType = BMInputType.SlackTank;
            PermissibleBM row = Assert.Single(vm.Permissible);
            row.FrameNo.Nvalue = 20;
            row.Offset.Nvalue = 0;
            row.MswHog.Nvalue = 1000000;

            TotalBMOutput station = Assert.Single(root.BendingMomentModel.TotalBM[BMInputType.SlackTank]);
            Assert.Equal(20, station.FrameNumber.Value);
            Assert.Equal(20, Assert.Single(vm.TBMItems).FrameNumber);
            // The seagoing curve at that frame shows the moment entered.
            Assert.Equal(1000000, Assert.Single(vm.MswHTBMPoints).YValue.Value, 6);
        }

        [Fact]
        public void StiffenerLibrary_MovesAChosenMasterStiffenerIntoTheProjectLibrary()
        {
            Root root;
            var vm = Screens(ShipType.BulkCarrier, out root).Resolve<StiffenersViewModel>();
            var flat = new StiffenersModel();
            flat.ProfileType.Value = StiffenerProfileType.FLAT;
            flat.Description.Value = "FB-200x10";
            var bulb = new StiffenersModel();
            bulb.ProfileType.Value = StiffenerProfileType.HOLB;
            bulb.Description.Value = "HP-200x10";
            var bulb2 = new StiffenersModel();
            bulb2.ProfileType.Value = StiffenerProfileType.HOLB;
            bulb2.Description.Value = "HP-220x10";
            vm.MasterStiffenerCollection = new ObservableCollectionExtention<StiffenersModel> { flat, bulb, bulb2 };
            // The project library the screen starts on (Initialize) is the project's own, here empty.
            Assert.Same(root.ProjectLibrary.StiffenersList, vm.ProjectStiffenerCollection);
            Assert.Empty(vm.ProjectStiffenerCollection);

            // Selecting the bulb in the master grid shows its type; moving it right takes it out of
            // the master list into the project with the next number, and selects the row after it.
            vm.SelectedMasterStiffeners = new System.Collections.ObjectModel.ObservableCollection<object> { bulb };
            Assert.Equal(StiffenerProfileType.HOLB, vm.SelectedStiffType);
            vm.ItemsMoveCommand.Execute("RIGHT");
            Assert.Same(bulb, Assert.Single(root.ProjectLibrary.StiffenersList));
            Assert.Equal(1, bulb.PID.Value);
            Assert.Equal(new[] { flat, bulb2 }, vm.MasterStiffenerCollection);
            Assert.Same(bulb2, Assert.Single(vm.SelectedMasterStiffeners));

            // Another HP stiffener follows it; the flat bar, of another family, stays in the master list.
            vm.ItemsMoveCommand.Execute("RIGHT");
            Assert.Equal(new[] { bulb, bulb2 }, root.ProjectLibrary.StiffenersList);
            Assert.Equal(2, bulb2.PID.Value);
            Assert.Same(flat, Assert.Single(vm.SelectedMasterStiffeners));
            vm.ItemsMoveCommand.Execute("RIGHT");
            Assert.Equal(2, root.ProjectLibrary.StiffenersList.Count);
            Assert.Same(flat, Assert.Single(vm.MasterStiffenerCollection));
        }

        [Fact]
        public void StiffenerLibrary_CalculatesTheSectionOfAUserDefinedStiffener()
        {
            Root root;
            var vm = Screens(ShipType.BulkCarrier, out root).Resolve<StiffenersViewModel>();
            // The user-defined button opens the entry of a new profile; Calc keeps that view.
            vm.ButtonSelectedCommand.Execute("UsrDefined");
            Assert.Equal(StiffenerProfileType.UserDefined, vm.SelectedStiffType);
            vm.SelectedStiffType = StiffenerProfileType.FLAT;
            vm.BitmapValues.DW.Value = 200;
            vm.BitmapValues.TW.Value = 10;
            vm.ButtonSelectedCommand.Execute("Calc");
            // A 200 x 10 mm flat bar: 20 cm2, 1 x 20^3 / 12 cm4 about its neutral axis, 100 mm up.
            Assert.Equal(20, vm.BitmapValues.Area.Value, 6);
            Assert.Equal(20.0 * 20 * 20 / 12, vm.BitmapValues.MomentOfInertia.Value, 3);
            Assert.Equal(100, vm.BitmapValues.NeutralAxis.Value, 3);
            Assert.Equal("UsrDefined", vm.SelectedButton);
        }

        [Fact]
        public void StiffenerLibrary_AUserDefinedRowTakesItsDescriptionAndFlagsADimensionLeftAtZero()
        {
            Root root;
            var vm = Screens(ShipType.BulkCarrier, out root).Resolve<StiffenersViewModel>();
            vm.SelectedStiffType = StiffenerProfileType.FLAT;
            vm.AddUserDefinedEmptyRow();
            var row = Assert.Single(vm.StiffenersModelEntites);
            Assert.Equal(StiffenerProfileType.FLAT, row.ProfileType.Value);

            // Once both sizes are in, the flat bar is named from them.
            row.DW.Value = 200;
            row.TW.Value = 10;
            Assert.Equal("200x10 FB", row.Description.Value);
            Assert.Null(vm.TWErrorMsg);

            // A thickness set back to zero is flagged under its cell.
            row.TW.Value = 0;
            Assert.Equal(CsrsFrameworkHelper.GetErrorMessage("GE00241"), vm.TWErrorMsg);
            Assert.NotNull(vm.TWErrorMsg);
        }

        [Fact]
        public void StiffenerLibrary_AMasterStiffenerLeftBehindByMoveAllIsReportedAsADuplicate()
        {
            Root root;
            var vm = Screens(ShipType.BulkCarrier, out root).Resolve<StiffenersViewModel>();
            var bulb = new StiffenersModel();
            bulb.Description.Value = "HP-200x10";
            var flat = new StiffenersModel();
            flat.Description.Value = "FB-200x10";
            vm.MasterStiffenerCollection = new ObservableCollectionExtention<StiffenersModel> { bulb, flat };
            vm.WarningMessage = null;

            // The flat bar, of another family than the bulb moved before it, stays behind and is named.
            vm.ItemsMoveCommand.Execute("RIGHTALL");
            Assert.Same(bulb, Assert.Single(root.ProjectLibrary.StiffenersList));
            Assert.Same(flat, Assert.Single(vm.MasterStiffenerCollection));
            Assert.Equal("DuplicateStiffener", vm.WarningMessage);
        }

        [Fact]
        public void StiffenerLibrary_AMultiStiffenerOfFlatBarsAloneIsAddedToTheProjectLibrary()
        {
            Root root;
            var vm = Screens(ShipType.BulkCarrier, out root).Resolve<StiffenersViewModel>();
            var fields = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var ms = (Csrs.DataModelEntities.Model.Resources.MultiStiffenerModel)vm.GetType().GetField("m_MultiStiffenerModel", fields).GetValue(vm);
            var bar = new StiffenersModel();
            bar.TW.Value = 10;
            bar.TF.Value = 10;
            ms.CountryStiffenerModels = new System.Collections.ObjectModel.ObservableCollection<StiffenersModel> { bar };
            ms.StiffenerModelMSCollection = new System.Collections.ObjectModel.ObservableCollection<Csrs.DataModelEntities.Model.Resources.StiffenerModelMS>();
            var entry = new StiffenersModel();
            entry.Filename.Value = "MS-1";
            vm.SelectedStiffenerList.Add(entry);

            // Mended: an entry of flat bars with no web stiffener row stopped on First().
            vm.GetType().GetMethod("AddMultistiffener", fields).Invoke(vm, null);
            Assert.Equal("MS-1", Assert.Single(root.ProjectLibrary.StiffenersList).Filename.Value);
        }
    }
}
