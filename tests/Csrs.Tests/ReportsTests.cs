/*
 * Exercises the report module's task tree and option screens against a Root that each fact builds
 * for itself. RegisterReportModule puts that root, a fresh region manager and event aggregator,
 * and the two navigation view models as named singletons into the common container. Most facts
 * then add an activated FE model, kept ReportOptionsModel entries and sometimes engine results,
 * resolve one screen and publish ModelActivatedEvent with the model's id. They drive the screen
 * through SelectedGroups, CurrentClickedGroups, a Checked property and its command, then Save, and
 * read the outcome back from the option objects the root holds. The common container,
 * CommonAppContext.Current, CSRS.DAC.ResultDb and ChartViewModel.ImageCounter are static and
 * shared, and xUnit runs the tests of the "Common" collection one at a time.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.Common.EventAggregator;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.ReportUIModule.ViewModel;
using Csrs.Stage2.Common.ViewInterfaces;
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
        /// <summary>
        /// Prepares the container the report screens resolve from and returns it, so a fact can add
        /// its own screen registrations before resolving anything.
        /// </summary>
        private static IUnityContainer RegisterReportModule(Root root)
        {
            // The container comes from the common setup; every registration below is made on it,
            // so callers must resolve their screens after this call.
            IUnityContainer container = CommonSetup.Container();
            // Registered under the type Root and the name "Root". The facts later read results
            // back from this same root object and from option objects added to it, so the screens
            // must write into these instances.
            container.RegisterInstance(typeof(Root), "Root", root);
            // A new region manager and event aggregator replace any earlier ones, so the facts
            // that resolve IEventAggregator from this container publish to the same aggregator as
            // the screens they resolve afterwards.
            container.RegisterInstance<IRegionManager>(new RegionManager());
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            // Each view model is registered as a container-controlled singleton under its name,
            // and the INavigation mapping uses the same name. Resolving either the interface or
            // the concrete type therefore gives one shared instance.
            container.RegisterType<ReportNavigationViewModel>("ReportUIModuleModuleNavigation", new ContainerControlledLifetimeManager());
            container.RegisterType<INavigation, ReportNavigationViewModel>("ReportUIModuleModuleNavigation");
            container.RegisterType<ReportTaskViewModel>("ReportUIModuleTaskNavigation", new ContainerControlledLifetimeManager());
            container.RegisterType<INavigation, ReportTaskViewModel>("ReportUIModuleTaskNavigation");
            return container;
        }

        [Fact]
        public void ModuleRegistersTheScreenItsTaskNavigationOpensAndTheViewModelThatScreenTakes()
        {
            CommonSetup.Container().RegisterInstance(typeof(Root), "Root", new Root());
            // Starts the real module by name and returns the container it registered into, so the
            // checks below see the module's own registrations rather than those of
            // RegisterReportModule.
            IUnityContainer container = Start.StartTests.StartModule("ReportUIModule");
            // Same-instance check: the module registers the task navigation as a singleton
            // reachable both as INavigation and as ReportTaskViewModel.
            Assert.Same(container.Resolve<ReportTaskViewModel>("ReportUIModuleTaskNavigation"), container.Resolve<INavigation>("ReportUIModuleTaskNavigation"));

            // The frame task opens the view under the name the dependency table gives; the view
            // takes its view model by another name, one screen for both registrations.
            string view = CsrsManageDependency.GetViewByTask(ModuleName.ReportUIModule, TaskName.ReportFrameProperties);
            // Views are registered against object under their view name, which is how region
            // navigation by name builds them. Single also requires that exactly one such
            // registration exists for the name the dependency table returns.
            Assert.Equal(typeof(ReportUIModule.View.ReportFrameInfoOptionsView), container.Registrations.Single(r => r.RegisteredType == typeof(object) && r.Name == view).MappedToType);
            // Both resolutions must return one object, so the view model is a singleton under its
            // name whether asked for as the concrete type or as IViewModel.
            Assert.Same(container.Resolve<ReportFramePropertiesOptionsViewModel>("ReportFramePropertiesOptionsViewModel"), container.Resolve<IViewModel>("ReportFramePropertiesOptionsViewModel"));
        }

        [Fact]
        public void ReportTaskTreeListsTheProjectsReportTasksAndSelectsTheFirst()
        {
            var root = new Root();
            // This name must come back unchanged as the ProjectName of the tree's single root
            // node.
            root.ProjectModel.ProjectName.Value = "Bulker 82k";
            IUnityContainer container = RegisterReportModule(root);
            // The ship type is set on the global context before navigating. The task lists checked
            // below are the ones expected with a bulk carrier set.
            CommonAppContext.Current.ShipType = ShipType.BulkCarrier;

            // The report navigation item opens the module on its basic data task.
            Assert.True(new NavigationMediator().NavigateToTask(CsrsModule.ReportUIModule, CsrsTask.ReportBasicData, null));

            // Because it is registered as a singleton, this is the same instance the navigation
            // call above worked on, so it already holds the tree and the selection.
            var tasks = container.Resolve<ReportTaskViewModel>("ReportUIModuleTaskNavigation");
            // Single: a project yields exactly one tree root, which holds the group nodes.
            ReportTreeModel tree = tasks.GetNavigationModels().Single();
            Assert.Equal("Bulker 82k", tree.ProjectName);
            // Five group nodes, in this order. The display texts are compared exactly.
            Assert.Equal(new[] { "Basic Data", "FE Model", "Loads", "Strength Assessment", "Fatigue Assessment" }, tree.ReportNodeModel.Select(n => n.DisplayText));
            // The second group, FE Model, holds four tasks, and each TaskId is the task's enum
            // name as a string.
            Assert.Equal(new[] { "ReportFEModel", "ReportElemAttributes", "ReportFrameProperties", "ReportBoundaryConditions" }, tree.ReportNodeModel[1].GroupTreeItems.Select(t => t.TaskId));
            // 18 tasks in total across the five groups, so a task added or removed anywhere
            // changes this count.
            Assert.Equal(18, tree.ReportNodeModel.Sum(n => n.GroupTreeItems.Count));
            // The task navigation records the navigated task, ReportBasicData, as its current
            // TaskID.
            Assert.Equal("ReportBasicData", tasks.TaskID);
            // Across all groups exactly one task is selected, and it is the one navigated to.
            Assert.Equal(new[] { "ReportBasicData" }, tree.ReportNodeModel.SelectMany(n => n.GroupTreeItems).Where(t => t.Selected).Select(t => t.TaskId));
            // The module-level navigation item is marked selected as well, so navigating to a task
            // also selects its module.
            Assert.True(container.Resolve<ReportNavigationViewModel>("ReportUIModuleModuleNavigation").IsSelected);
        }

        [Fact]
        public void FrameReportOptionsAreKeptPerModelAndShownAgain()
        {
            // Called only for its effect on the common setup; the container it returns is not used
            // here.
            CommonSetup.Container();
            // Children gets an empty collection, so the model has no sub-models.
            var model = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            model.ModelName.Value = "Cargo hold";
            // Id 3 ties the model to the activation event published below and to the report
            // options looked up after saving.
            model.ModelId.Value = 3;
            model.IsActivated.Value = true;
            // The frame sections folder holds two frames, and a sibling Compartments folder sits
            // beside it; the screen's tree must keep the first and leave out the second.
            var frameSections = new GroupNodeModel { DisplayText = "2D Frame Sections", GroupTreeItems = new ObservableCollection<GroupNodeModel> { new GroupNodeModel { DisplayText = "Frame 12" }, new GroupNodeModel { DisplayText = "Frame 20" } } };
            model.GroupDataInfo = new ModelGroupData { GroupTreeItems = new ObservableCollection<GroupNodeModel> { frameSections, new GroupNodeModel { DisplayText = "Compartments" } } };
            var root = new Root();
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { model };
            IUnityContainer container = RegisterReportModule(root);
            // The option screen is registered as a named singleton after RegisterReportModule, so
            // it is built with this fact's root and aggregator.
            container.RegisterType<ReportFramePropertiesOptionsViewModel>("ReportFramePropertiesOptionsViewModel", new ContainerControlledLifetimeManager());
            var screen = container.Resolve<ReportFramePropertiesOptionsViewModel>("ReportFramePropertiesOptionsViewModel");
            var events = container.Resolve<IEventAggregator>();
            // Publishing the model id makes the screen build its GroupTreeData for the activated
            // model with that id.
            events.GetEvent<ModelActivatedEvent>().Publish(3);

            // The activated model's tree, with only the frame sections this report takes.
            GroupNodeModel modelNode = screen.GroupTreeData.Single();
            // The screen's nodes are read through Name and SubGroups, while the input tree was
            // built through DisplayText and GroupTreeItems.
            Assert.Equal("Cargo hold", modelNode.Name);
            GroupNodeModel sections = modelNode.SubGroups.Single();
            Assert.Equal("2D Frame Sections", sections.Name);

            // Frame 12 picked with its section folder, and its frame properties asked for.
            GroupNodeModel frame12 = sections.SubGroups[0];
            // Both the folder and Frame 12 are selected, but only Frame 12 is clicked, so the tick
            // applies to Frame 12 alone.
            screen.SelectedGroups.Add(sections);
            screen.SelectedGroups.Add(frame12);
            screen.CurrentClickedGroups.Add(frame12);
            // A clicked group that has no kept options starts unticked.
            Assert.False(screen.IncludeFramePropertiesChecked);
            // The tick is set first and then applied through the command.
            screen.IncludeFramePropertiesChecked = true;
            screen.IncludeFramePropertiesCmd.Execute(null);
            screen.Save(null);

            // Kept in the project's report options of model 3: the deepest picked group only.
            ReportOptionsModel options = root.GlobalReportOptionsModel.ReportOptions.Single(o => o.ModelID == 3);
            Assert.Equal(new[] { "Frame 12" }, options.FrameInfoOptions.SelectedGroups);
            // Frame options are keyed by the group's display name, not by its ID as the panel and
            // element attribute options are.
            Assert.True(options.FrameInfoOptions.Options["Frame 12"].IncludeFrameProperties);
            // Saving marks the kept options dirty.
            Assert.True(options.IsDirty);

            // Shown again when the model is activated again.
            events.GetEvent<ModelActivatedEvent>().Publish(3);
            // The restored selection holds the model node, the folder and the frame. It is sorted
            // before comparing because the order of SelectedGroups is not part of the check.
            Assert.Equal(new[] { "2D Frame Sections", "Cargo hold", "Frame 12" }, screen.SelectedGroups.Select(g => g.Name).OrderBy(n => n));
            // The click is redone with the restored Frame 12 node, so the box shows the kept tick
            // for that node.
            screen.CurrentClickedGroups.Clear();
            screen.CurrentClickedGroups.Add(screen.SelectedGroups.Single(g => g.Name == "Frame 12"));
            Assert.True(screen.IncludeFramePropertiesChecked);
            // Re-activating reuses the options of model 3 and adds no second entry.
            Assert.Single(root.GlobalReportOptionsModel.ReportOptions);
        }

        [Fact]
        public void ReloadedPanelAttributeScreenShowsTheKeptTicksOfClickedGroupsAndTicksThemAlone()
        {
            CommonSetup.Container();
            var model = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            model.ModelName.Value = "Cargo hold";
            model.ModelId.Value = 4;
            model.IsActivated.Value = true;
            // IDs are never set here; the lookups after activation rely on the screen's nodes
            // carrying the same ID as these input nodes.
            var deck = new GroupNodeModel { DisplayText = "Deck" };
            var side = new GroupNodeModel { DisplayText = "Side" };
            model.GroupDataInfo = new ModelGroupData { GroupTreeItems = new ObservableCollection<GroupNodeModel> { new GroupNodeModel { DisplayText = "Panels", GroupTreeItems = new ObservableCollection<GroupNodeModel> { deck, side } } } };
            var root = new Root();
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { model };
            // Options kept for model 4. Deck is stored with PnlA ticked and Side with default
            // options, both keyed by group ID.
            var kept = new ReportOptionsModel(4);
            kept.PnlAttributesModel.Groups.Add(deck.ID);
            kept.PnlAttributesModel.GroupVsOptions.Add(deck.ID, new ReportPanelAttrOptionsPerGroup { PnlA = true });
            kept.PnlAttributesModel.Groups.Add(side.ID);
            kept.PnlAttributesModel.GroupVsOptions.Add(side.ID, new ReportPanelAttrOptionsPerGroup());
            // The fact then reads kept directly, so the root must hold this very object, not a
            // copy.
            root.GlobalReportOptionsModel.AddOptionsForGivenModel(kept);
            IUnityContainer container = RegisterReportModule(root);
            container.RegisterType<ReportPanelAttributesViewModel>("ReportPanelAttributesViewModel", new ContainerControlledLifetimeManager());
            var screen = container.Resolve<ReportPanelAttributesViewModel>("ReportPanelAttributesViewModel");

            // The reload clicks the kept group again, with a collection of its own.
            container.Resolve<IEventAggregator>().GetEvent<ModelActivatedEvent>().Publish(4);
            Assert.Contains(screen.CurrentClickedGroups, g => g.ID == deck.ID);
            // Right after the reload the box still reads false, even though Deck's kept PnlA is
            // true.
            Assert.False(screen.PnlAChecked);

            // Clicking in that collection shows the kept tick.
            GroupNodeModel deckNode = screen.CurrentClickedGroups.Single(g => g.ID == deck.ID);
            // Clearing and re-adding changes the clicked collection, and that change makes the box
            // show Deck's kept tick.
            screen.CurrentClickedGroups.Clear();
            screen.CurrentClickedGroups.Add(deckNode);
            Assert.True(screen.PnlAChecked);

            // A tick goes to the clicked group; the other kept group keeps its own.
            screen.PnlBChecked = true;
            screen.PnlBCmd.Execute(null);
            // PnlB lands on Deck, the only clicked group, while Side's kept options keep false.
            Assert.True(kept.PnlAttributesModel.GroupVsOptions[deck.ID].PnlB);
            Assert.False(kept.PnlAttributesModel.GroupVsOptions[side.ID].PnlB);
        }

        [Fact]
        public void TicksOfTheOptionScreensGoToTheClickedGroupsNewlyPickedOnesToo()
        {
            CommonSetup.Container();
            var root = new Root();
            // Model 9 replaces the root's models. Its group tree is replaced in turn on the next
            // lines.
            FEDataModel model = ActivatedModel(root, 9);
            var deck = new GroupNodeModel { DisplayText = "Deck" };
            var side = new GroupNodeModel { DisplayText = "Side" };
            model.GroupDataInfo = new ModelGroupData { GroupTreeItems = new ObservableCollection<GroupNodeModel>
            {
                new GroupNodeModel { DisplayText = "Plates", GroupTreeItems = new ObservableCollection<GroupNodeModel> { deck, side } },
                new GroupNodeModel { DisplayText = "2D Frame Sections", GroupTreeItems = new ObservableCollection<GroupNodeModel> { new GroupNodeModel { DisplayText = "Frame 12" }, new GroupNodeModel { DisplayText = "Frame 20" } } },
            } };
            // Deck is kept in the element attribute options by ID, and Frame 12 in the frame
            // options by name, each with default ticks.
            var kept = new ReportOptionsModel(9);
            kept.ElemAttrOptions.ReportExsists.Add(deck.ID);
            kept.ElemAttrOptions.GroupAttributeOptions.Add(deck.ID, new ReportEleAttrOptionsPerGroup());
            kept.FrameInfoOptions.SelectedGroups.Add("Frame 12");
            kept.FrameInfoOptions.Options.Add("Frame 12", new ReportFrameOptionsPerGroup());
            root.GlobalReportOptionsModel.AddOptionsForGivenModel(kept);
            IUnityContainer container = RegisterReportModule(root);
            container.RegisterType<ReportElemAttributesOptionsViewModel>("ReportElemAttributesOptionsViewModel", new ContainerControlledLifetimeManager());
            container.RegisterType<ReportFramePropertiesOptionsViewModel>("ReportFramePropertiesOptionsViewModel", new ContainerControlledLifetimeManager());
            // Both screens are resolved before the single activation below, so both load model 9.
            var elements = container.Resolve<ReportElemAttributesOptionsViewModel>("ReportElemAttributesOptionsViewModel");
            var frames = container.Resolve<ReportFramePropertiesOptionsViewModel>("ReportFramePropertiesOptionsViewModel");
            container.Resolve<IEventAggregator>().GetEvent<ModelActivatedEvent>().Publish(9);

            // Side, picked beside the kept Deck, is clicked and its boxes ticked, then saved.
            GroupNodeModel sideNode = elements.GroupTreeData.Single().SubGroups.Single(g => g.Name == "Plates").SubGroups.Single(g => g.ID == side.ID);
            // Side is selected beside the kept Deck. Clearing the clicked collection and adding
            // Side makes Side the only clicked group.
            elements.SelectedGroups.Add(sideNode);
            elements.CurrentClickedGroups.Clear();
            elements.CurrentClickedGroups.Add(sideNode);
            elements.GrossThicknessChecked = true;
            elements.GrossThicknessCmd.Execute(null);
            elements.MaterialTypeChecked = true;
            // MatTypeCmd sets PltMaterialType, as the check below shows.
            elements.MatTypeCmd.Execute(null);
            elements.Save(null);
            // Side had no entry in the kept options before. After the save it has one with both
            // ticks.
            Assert.Equal(new[] { true, true }, new[] { kept.ElemAttrOptions.GroupAttributeOptions[side.ID].GrossThickness, kept.ElemAttrOptions.GroupAttributeOptions[side.ID].PltMaterialType });
            // Deck's kept entry is left with false for both, so the ticks went to the clicked
            // group alone.
            Assert.Equal(new[] { false, false }, new[] { kept.ElemAttrOptions.GroupAttributeOptions[deck.ID].GrossThickness, kept.ElemAttrOptions.GroupAttributeOptions[deck.ID].PltMaterialType });

            // The same for shear flow of Frame 20, picked beside the kept Frame 12.
            GroupNodeModel frame20 = frames.GroupTreeData.Single().SubGroups.Single().SubGroups.Single(g => g.Name == "Frame 20");
            frames.SelectedGroups.Add(frame20);
            frames.CurrentClickedGroups.Clear();
            frames.CurrentClickedGroups.Add(frame20);
            frames.ShearFlowChecked = true;
            frames.ShearFlowCmd.Execute(null);
            frames.Save(null);
            // Frame 20 gains an entry with ShearFlow ticked, and the kept Frame 12 keeps false.
            Assert.True(kept.FrameInfoOptions.Options["Frame 20"].ShearFlow);
            Assert.False(kept.FrameInfoOptions.Options["Frame 12"].ShearFlow);
        }

        /// <summary>
        /// Builds an activated model with the given id, the name "Cargo hold" and an empty group
        /// tree, and makes it the root's only FE model, replacing any earlier list. Callers add
        /// groups to its tree afterwards.
        /// </summary>
        private static FEDataModel ActivatedModel(Root root, int id)
        {
            var model = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            model.ModelName.Value = "Cargo hold";
            model.ModelId.Value = id;
            model.IsActivated.Value = true;
            model.GroupDataInfo = new ModelGroupData { GroupTreeItems = new ObservableCollection<GroupNodeModel>() };
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { model };
            return model;
        }

        /// <summary>
        /// A load case with only its id set; other fields keep their defaults.
        /// </summary>
        private static LoadCase Case(int id)
        {
            var lc = new LoadCase();
            lc.LoadCaseID.Value = id;
            return lc;
        }

        [Fact]
        public void LoadCaseReportCollectsTheEnginesResultsOfTheModelsCasesOrSaysWhatIsMissing()
        {
            CommonSetup.Container();
            var root = new Root();
            ActivatedModel(root, 5);
            // The load case control is linked to model 5 by ModelId and holds case 11.
            var control = new LoadCaseControlModel();
            control.ModelId.Value = 5;
            control.LoadCases.Add(Case(11));
            root.LDCSModel.LoadCaseControlDataModels = new ObservableCollection<LoadCaseControlModel> { control };
            // Engine results in the static result store, keyed by "ltg", then by load case id 11,
            // then by series name.
            CSRS.DAC.ResultDb.Series["ltg"] = new Dictionary<int, Dictionary<string, List<double>>> { { 11, new Dictionary<string, List<double>> { { "VBM", new List<double> { 1.5, 2.5 } } } } };
            IUnityContainer container = RegisterReportModule(root);
            container.RegisterType<ReportLDCsOptionsViewModel>("ReportLDCsOptionsViewModel", new ContainerControlledLifetimeManager());
            var screen = container.Resolve<ReportLDCsOptionsViewModel>("ReportLDCsOptionsViewModel");
            // Publishing model 5 makes the screen load this model's cases.
            container.Resolve<IEventAggregator>().GetEvent<ModelActivatedEvent>().Publish(5);

            // Neither analysis asked for; then fatigue, which the model has no cases of.
            screen.Validate();
            Assert.Equal("GRP0009", screen.ValidationMessage);
            screen.FatigueAnalysisChecked = true;
            screen.Validate();
            // The expected text starts with a newline, so the comparison includes it exactly.
            Assert.Equal(System.Environment.NewLine + "GRP0011", screen.ValidationMessage);

            // Strength: the model's strength case with the series the engine holds for it.
            screen.FatigueAnalysisChecked = false;
            screen.StrengthAnalysisChecked = true;
            // Validation with strength ticked gives an empty message and also fills in the load
            // case results checked below.
            screen.Validate();
            Assert.Equal(string.Empty, screen.ValidationMessage);
            // The results sit in the options of model 5 and hold exactly one case.
            ReportLoadCaseResults result = root.GlobalReportOptionsModel.ReportOptions.Single(o => o.ModelID == 5).LoadCaseOptions.ReportLoadCases.Single();
            Assert.Equal(11, result.LoadCaseId);
            // The series values are taken from the result store for case 11, unchanged.
            Assert.Equal(new[] { 1.5, 2.5 }, result.Series["VBM"]);
            screen.Dispose();
        }

        /// <summary>
        /// Builds compartment data. The name must match a group's display text for the screen to
        /// pair that tank with this id; for example WBT1 is paired with id 7 in the results below.
        /// </summary>
        private static CompartmentInformation Compartment(int id, string name, CompartmentTankType type)
        {
            var comp = new CompartmentInformation();
            comp.CompartmentID.Value = id;
            comp.CompartmentName.Value = name;
            comp.CompartmentTankType.Value = type;
            return comp;
        }

        [Fact]
        public void LocalLoadsReportDropsUpperLowerTanksAndSavesThePickedTanksWithTheirTicksAndResults()
        {
            CommonSetup.Container();
            var root = new Root();
            // The ship type is set on the project model, not on the global context.
            root.ProjectModel.ShipType.Value = ShipType.DHOTWithCorr;
            FEDataModel model = ActivatedModel(root, 6);
            // WBT2 appears in the tree but has no compartment data and no kept options; it is
            // picked later.
            var tanks = new GroupNodeModel { DisplayText = "Compartments", GroupTreeItems = new ObservableCollection<GroupNodeModel> { new GroupNodeModel { DisplayText = "WBT1" }, new GroupNodeModel { DisplayText = "UL3" }, new GroupNodeModel { DisplayText = "WBT2" } } };
            model.GroupDataInfo.GroupTreeItems.Add(tanks);
            // WBT1 is a ballast tank and UL3 an upper/lower tank.
            root.CompartmentInformationModel.CompInfoColl = new ObservableCollectionExtention<CompartmentInformation> { Compartment(7, "WBT1", CompartmentTankType.Ballast), Compartment(8, "UL3", CompartmentTankType.UpperLower) };
            var control = new LoadCaseControlModel();
            control.ModelId.Value = 6;
            LoadCase full = Case(11);
            full.LoadCondition.Value = "Full load";
            control.LoadCases.Add(full);
            root.LDCSModel.LoadCaseControlDataModels = new ObservableCollection<LoadCaseControlModel> { control };
            // Options kept for model 6 list both WBT1 and UL3, load case 11, and a static pressure
            // tick for WBT1 keyed by name.
            var kept = new ReportOptionsModel(6);
            kept.LocalLoadsOptions.Compartments.AddRange(new[] { "WBT1", "UL3" });
            kept.LocalLoadsOptions.LoadCases.Add(11);
            kept.LocalLoadsOptions.GroupVsOptions.Add("WBT1", new ReportLocalLoadsOptionsPerGroup { TankPressure_Static = true });
            root.GlobalReportOptionsModel.AddOptionsForGivenModel(kept);
            // Local loads in the static store, keyed by (load case 11, compartment 7), so they
            // belong to WBT1.
            CSRS.DAC.ResultDb.LocalLoads[(11, 7)] = new Dictionary<string, double> { { "Xg", 12.5 }, { "Az", 0.3 } };
            IUnityContainer container = RegisterReportModule(root);
            container.RegisterType<ReportLocalLoadsOptionsViewModel>("ReportLocalLoadsOptionsViewModel", new ContainerControlledLifetimeManager());
            // No activation event is published here: the checks that follow show the screen has
            // already loaded the kept options of the activated model when it is resolved.
            var screen = container.Resolve<ReportLocalLoadsOptionsViewModel>("ReportLocalLoadsOptionsViewModel");

            // The upper/lower tank is named and dropped from the picked groups.
            Assert.Equal(System.Environment.NewLine + "GRP0016", screen.ValidationMessage);
            Assert.DoesNotContain(screen.CurrentClickedGroups, g => g.Name == "UL3");
            Assert.Contains(screen.CurrentClickedGroups, g => g.Name == "WBT1");

            // The engine's local loads of the kept tank in the kept case, with the case's loading condition.
            ReportLocalLoadsResults result = kept.LocalLoadsOptions.Results.Single();
            // Xg and Az come from the result store, and the loading condition comes from the load
            // case's LoadCondition.
            Assert.Equal(new object[] { 7, 11, 12.5, 0.3, "Full load" }, new object[] { result.CompartmentId, result.LoadCaseId, result.Xg, result.Az, result.loadingcondition });
            // Load cases are also recorded per tank name.
            Assert.Equal(new[] { 11 }, kept.LocalLoadsOptions.GroupVsLoadCases["WBT1"]);

            // Saved: the picked tank, not the folders above it.
            screen.Save(null);
            // After the save only WBT1 is kept, since UL3 was dropped and the folder nodes are not
            // stored.
            Assert.Equal(new[] { "WBT1" }, kept.LocalLoadsOptions.Compartments);

            // A tank picked beside the kept one takes the pressure ticked for the picked tanks.
            screen.CurrentClickedGroups.Add(screen.GroupTreeData.Single().SubGroups.Single().SubGroups.Single(g => g.Name == "WBT2"));
            screen.DynamicPressChecked = true;
            // These screens' commands run without a parameter.
            screen.DynamicPressCmd.Execute();
            screen.Save(null);
            // WBT2 gets an options entry with dynamic pressure ticked.
            Assert.True(kept.LocalLoadsOptions.GroupVsOptions["WBT2"].TankPressure_Dynamic);
            // The result store is static, so its local loads are cleared before other tests run.
            CSRS.DAC.ResultDb.LocalLoads.Clear();
            screen.Dispose();
        }

        [Fact]
        public void TicksOfTheResultScreensGoToTheClickedGroupAlone()
        {
            CommonSetup.Container();
            var root = new Root();
            FEDataModel model = ActivatedModel(root, 12);
            var deck = new GroupNodeModel { DisplayText = "Deck" };
            var side = new GroupNodeModel { DisplayText = "Side" };
            // The input tree puts Deck and Side under a Fine Mesh Screening folder.
            model.GroupDataInfo.GroupTreeItems.Add(new GroupNodeModel { DisplayText = "Fine Mesh Screening", GroupTreeItems = new ObservableCollection<GroupNodeModel> { deck, side } });
            var kept = new ReportOptionsModel(12);
            // Yield options are kept per group ID with default ticks, and fine mesh screening
            // keeps one bool per group ID, both false here.
            kept.YieldingModel.Groups.AddRange(new[] { deck.ID, side.ID });
            kept.YieldingModel.GroupVsOptions.Add(deck.ID, new ReportYieldOptionsPerGroup());
            kept.YieldingModel.GroupVsOptions.Add(side.ID, new ReportYieldOptionsPerGroup());
            kept.FMScrnModel.Groups.AddRange(new[] { deck.ID, side.ID });
            kept.FMScrnModel.GroupVsOptions.Add(deck.ID, false);
            kept.FMScrnModel.GroupVsOptions.Add(side.ID, false);
            root.GlobalReportOptionsModel.AddOptionsForGivenModel(kept);
            IUnityContainer container = RegisterReportModule(root);
            container.RegisterType<ReportYieldingViewModel>("ReportYieldingViewModel", new ContainerControlledLifetimeManager());
            var yielding = container.Resolve<ReportYieldingViewModel>("ReportYieldingViewModel");
            container.RegisterType<ReportFMScreeningViewModel>("ReportFMScreeningViewModel", new ContainerControlledLifetimeManager());
            var screening = container.Resolve<ReportFMScreeningViewModel>("ReportFMScreeningViewModel");
            container.Resolve<IEventAggregator>().GetEvent<ModelActivatedEvent>().Publish(12);

            // Deck, one of the two kept groups, is clicked and its yield factor ticked.
            GroupNodeModel deckNode = yielding.GroupTreeData.Single().SubGroups.Single(g => g.ID == deck.ID);
            yielding.CurrentClickedGroups.Clear();
            yielding.CurrentClickedGroups.Add(deckNode);
            yielding.YieldFactorChecked = true;
            yielding.YieldFactorCmd.Execute();
            Assert.True(kept.YieldingModel.GroupVsOptions[deck.ID].YieldFactor);
            // Only the clicked Deck gets the yield factor, and the kept Side stays false.
            Assert.False(kept.YieldingModel.GroupVsOptions[side.ID].YieldFactor);

            // The same for the fine mesh screening's show-elements box.
            screening.CurrentClickedGroups.Add(screening.GroupTreeData.Single().SubGroups.Single(g => g.ID == deck.ID));
            screening.ShowElementsChecked = true;
            screening.ShowElementsCmd.Execute();
            // The bool of Deck becomes true, and Side's stays false.
            Assert.Equal(new[] { true, false }, new[] { kept.FMScrnModel.GroupVsOptions[deck.ID], kept.FMScrnModel.GroupVsOptions[side.ID] });
        }

        [Fact]
        public void ColumnBucklingReportTicksTheClickedGroupAloneAndRechecksTheWorstCaseOnAPick()
        {
            CommonSetup.Container();
            var root = new Root();
            FEDataModel model = ActivatedModel(root, 13);
            model.GroupDataInfo.GroupTreeItems.Add(new GroupNodeModel { DisplayText = "Beam Column Group", GroupTreeItems = new ObservableCollection<GroupNodeModel> { new GroupNodeModel { DisplayText = "Pillar 1" }, new GroupNodeModel { DisplayText = "Pillar 2" } } });
            var kept = new ReportOptionsModel(13);
            // Column buckling options are keyed by group name, with one bool per pillar.
            kept.ClmnBucklingModel.Groups.AddRange(new[] { "Pillar 1", "Pillar 2" });
            kept.ClmnBucklingModel.GroupVsOptions.Add("Pillar 1", false);
            kept.ClmnBucklingModel.GroupVsOptions.Add("Pillar 2", false);
            root.GlobalReportOptionsModel.AddOptionsForGivenModel(kept);
            var control = new LoadCaseControlModel();
            control.ModelId.Value = 13;
            // Model 13 has two load cases, 11 and 12.
            control.LoadCases.AddRange(new[] { Case(11), Case(12) });
            root.LDCSModel.LoadCaseControlDataModels = new ObservableCollection<LoadCaseControlModel> { control };
            IUnityContainer container = RegisterReportModule(root);
            // The load case window is replaced by one that answers at once with case 11 as the
            // pick.
            container.RegisterInstance<ILoadCaseView>("LoadCaseDetailsView", new PickingLoadCaseView { Picked = new List<int> { 11 } });
            container.RegisterType<ReportColumnBucklingViewModel>("ReportColumnBucklingViewModel", new ContainerControlledLifetimeManager());
            var screen = container.Resolve<ReportColumnBucklingViewModel>("ReportColumnBucklingViewModel");
            container.Resolve<IEventAggregator>().GetEvent<ModelActivatedEvent>().Publish(13);

            // Pillar 1, one of the two kept groups, is clicked and its column model ticked.
            screen.CurrentClickedGroups.Add(screen.GroupTreeData.Single().SubGroups.Single().SubGroups.Single(g => g.Name == "Pillar 1"));
            screen.ColumnModelChecked = true;
            screen.ColumnModelCmd.Execute();
            Assert.Equal(new[] { true, false }, new[] { kept.ClmnBucklingModel.GroupVsOptions["Pillar 1"], kept.ClmnBucklingModel.GroupVsOptions["Pillar 2"] });

            // Picking one load case of the two leaves no worst case, and the command says so.
            var worstCaseAllowed = new List<bool>();
            screen.WorstLoadCaseCmd.CanExecuteChanged += (s, e) => worstCaseAllowed.Add(screen.WorstLoadCaseCmd.CanExecute());
            // Opening the selection goes through the window registered above, which calls back
            // synchronously with case 11.
            screen.OpenLDCSelectionCmd.Execute();
            // Exactly one change is raised, and it disallows the worst case, since only one of the
            // model's two cases is picked.
            Assert.Equal(new[] { false }, worstCaseAllowed);
        }

        /// <summary>The load case window, closed at once on the load cases the user picks.</summary>
        private class PickingLoadCaseView : ILoadCaseView
        {
            /// <summary>
            /// Handed to the callback as an object, unchanged.
            /// </summary>
            public List<int> Picked;
            /// <summary>
            /// Ignores the given ids and flags and invokes the callback synchronously with Picked.
            /// </summary>
            public void ShowLoadCaseDetails(List<int> selectedLoadCaseIds, bool showStrengthLC, bool showFatigueLC, System.Action<object> callBack, bool bNotifyScreenEvents = false, bool isModuleDialog = true) => callBack(Picked);
            /// <summary>
            /// The other members do nothing, or give fixed results, so that only the picking path
            /// does any work.
            /// </summary>
            public void ShowLoadCaseDetailsWithoutSelection(bool showStrengthLC, bool showFatigueLC, System.Action<object> callBack = null, bool bNotifyScreenEvents = false, bool isModuleDialog = true) { }
            public void ShowLoadCaseDetails(LoadCaseDetailsViewSettings args) { }
            public bool? ShowDialog() => true;
            public void SelectRow(int iLoadCaseID) { }
            public void CloseLoadCaseDetails() { }
            public void FreezeWindow() { }
            public void UnFreezeWindow() { }
            public void Hide() { }
            public bool IsWindowClosing { get; set; }
            public bool IsOpenedForLoadCaseCombinations { get; set; }
            public bool IsOpenedFromFatigueAssessmentReportWindow { get; set; }
            public object ViewOpenedFor { get; set; }
            public bool refreshFatigueAssessmentGroupList { get; set; }
        }

        [Fact]
        public void PermissibleMomentChartIsSavedAsAJpegBesideTheProject()
        {
            var root = new Root();
            // A folder name unique to this run ("N" gives 32 hex digits without hyphens), so
            // earlier runs cannot interfere and cleanup targets only this run.
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "charts" + System.Guid.NewGuid().ToString("N"));
            root.ProjectModel.ProjectFolder.Value = folder;
            root.ProjectModel.ProjectName.Value = "Ship";
            // Options for model 8, added directly to the list, match the current model id set
            // below.
            root.GlobalReportOptionsModel.ReportOptions.Add(new ReportOptionsModel(8));
            IUnityContainer container = RegisterReportModule(root);
            CommonAppContext.Current.ModelID = 8;
            // The image counter is static, so its value is saved here and restored in the finally
            // block.
            int counter = ChartViewModel.ImageCounter;
            // Counter value 1 selects the permissible bending moment chart, saved as
            // PermissibleSWBM.
            ChartViewModel.ImageCounter = 1;
            try
            {
                // The first chart of the report is the permissible bending moment one.
                var vm = container.Resolve<ChartViewModel>();
                // 4 × 3 = 12 pixels of one colour, one int each.
                int[] pixels = Enumerable.Repeat(0x3366CC, 4 * 3).ToArray();
                // Width 4, height 3, 96 dpi, Bgr32 and no palette; the stride is 4 pixels × 4
                // bytes = 16 bytes per row.
                vm.UpdateImageforReport(System.Windows.Media.Imaging.BitmapSource.Create(4, 3, 96, 96, System.Windows.Media.PixelFormats.Bgr32, null, pixels, 16));

                // The expected path uses backslash separators:
                // folder\Reports\Charts\PermissibleSWBM.jpeg.
                string file = folder + @"\Reports\Charts" + '\\' + "PermissibleSWBM.jpeg";
                byte[] jpeg = System.IO.File.ReadAllBytes(file);
                // The file must begin with FF D8, the two bytes every JPEG file starts with.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2).ToArray());
            }
            finally
            {
                ChartViewModel.ImageCounter = counter;
                // Deletes every temp directory whose name starts with this run's unique folder
                // name, including the folder itself, after the counter has been restored.
                foreach (string dir in System.IO.Directory.GetDirectories(System.IO.Path.GetTempPath(), System.IO.Path.GetFileName(folder) + "*"))
                    System.IO.Directory.Delete(dir, true);
            }
        }
    
        [Fact]
        public void ReportGraphicsDrawTheMidshipSectionWithTheShipsOutlineAndTheFramesAndSaveBothBesideTheProject()
        {
            // The viewports as their views set them up (this registers a root of its own, so first).
            var viewport = Csrs.Tests.Modeler.ModelerTests.Viewport();
            // The L section from the modeler tests, flagged as the midship section.
            SectionModel midship = Csrs.Tests.Modeler.ModelerSectionTests.LSection();
            midship.IsMidShipSection.Value = true;
            var frameViewport = Csrs.Tests.Modeler.ModelerTests.FrameViewport(out Csrs.Modeler.LongFrame2DView frameView, out devDept.Eyeshot.Layer ruler);

            var root = new Root();
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "graphics" + System.Guid.NewGuid().ToString("N"));
            root.ProjectModel.ProjectFolder.Value = folder;
            root.ProjectModel.ProjectName.Value = "Ship";
            // Moulded breadth 32 and depth 20. The dimensions checked below come out at 32000 and
            // 20000 mm.
            root.PrincipleParticularsModel.MouldedBreadth.Value = 32;
            root.PrincipleParticularsModel.MouldedDepth.Value = 20;
            // A second, empty section with id 2 is listed before the midship one, so the midship
            // section is found by its flag rather than by position.
            var aft = new SectionModel { StrakeList = new List<StrakeModel>(), GeometryList = new ObservableCollectionExtention<GeometryModel>() };
            aft.SectionID.Value = 2;
            root.LongModelinglModel.SectionList.Add(aft);
            root.LongModelinglModel.SectionList.Add(midship);
            // Frames 0 to 10 inclusive at a spacing of 800 make 11 frames.
            var spacing = new FrameSpacing();
            spacing.StartFrame.Value = 0;
            spacing.EndFrame.Value = 10;
            spacing.Spacing.Value = 800;
            root.FrameTableModel.FSCollection = new ObservableCollectionExtention<FrameSpacing> { spacing };
            IUnityContainer container = RegisterReportModule(root);
            container.RegisterType<GraphicsViewModel>("GraphicsViewModel", new ContainerControlledLifetimeManager());
            var graphics = container.Resolve<GraphicsViewModel>("GraphicsViewModel");
            try
            {
                // The section viewport's steps as the view takes them: the midship section, then the
                // contact diagram's unit drawing of the ship (breadth x depth in mm) on its sketcher.
                graphics.Render3D(viewport);
                // Rendering selects the flagged midship section on the viewport.
                Assert.Same(midship, viewport.SelectedSection);
                Assert.Equal(2, Csrs.Modeler.SectionGeometry.CurrentLayout.m_geomList[1].CurveList.Count);
                // Both conversions succeed and give the values in mm that the drawing takes.
                Assert.True(ReportUIModule.ReportConversionFunctions.ConvertToMM(root.PrincipleParticularsModel.Breadth, "mm", out double breadth));
                Assert.True(ReportUIModule.ReportConversionFunctions.ConvertToMM(root.PrincipleParticularsModel.Depth, "mm", out double depth));
                Csrs.Modeler.ISketcher sketcher = ReportUIModule.View.Graphics.Sketcher;
                // After Render3D the report's static sketcher is the section viewport itself.
                Assert.Same(viewport, sketcher);
                // Depth is passed before breadth.
                sketcher.CreateContactUnitDrawing(depth, breadth);
                sketcher.BuildUnitDrawing(true);
                var view = Csrs.Modeler.SectionGeometry.CurrentLayout.m_viewPort;
                // Only entities on the UnitDrawing layer are checked.
                var drawing = view.Entities.Where(e => e.LayerName == "UnitDrawing").ToList();
                // Two dimensions, breadth then depth, rounded to 6 decimals before comparing.
                Assert.Equal(new[] { 32000.0, 20000 }, drawing.OfType<devDept.Eyeshot.Entities.LinearDim>().Select(d => System.Math.Round(d.Distance, 6)));
                var outline = drawing.OfType<devDept.Eyeshot.Entities.Line>().ToList();
                // Four lines form the ship's outline.
                Assert.Equal(4, outline.Count);
                // The lowest Y is −16000, half of 32000, so the outline is centred on Y = 0 across
                // the breadth.
                Assert.Equal(-16000, outline.Min(l => l.StartPoint.Y), 6);
                // The highest Z equals the depth of 20000.
                Assert.Equal(20000, outline.Max(l => l.StartPoint.Z), 6);

                // The frame viewport gets the frame table's frames on its ruler.
                graphics.Render2D(frameViewport);
                // 11 entities on the ruler layer, the same count as frames 0 to 10 in the frame
                // table.
                Assert.Equal(11, frameView.Entities.Count(e => e.LayerIndex == frameView.Layers.IndexOf(ruler)));

                // Once shown, both drawings are saved for the report beside the project.
                graphics.ContentRendered();
                string saved = System.IO.Path.Combine(folder, "Reports", "Graphics");
                foreach (string image in new[] { "Section.jpeg", "Frames.jpeg" })
                    Assert.Equal(new byte[] { 0xFF, 0xD8 }, System.IO.File.ReadAllBytes(System.IO.Path.Combine(saved, image)).Take(2).ToArray());
            }
            finally
            {
                // The folder may not have been created if an earlier step failed, so it is checked
                // before deleting.
                if (System.IO.Directory.Exists(folder))
                    System.IO.Directory.Delete(folder, true);
            }
        }
    }
}
