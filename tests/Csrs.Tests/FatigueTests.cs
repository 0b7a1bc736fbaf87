using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using CSRS.DAC;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.FatigueAssessmentModule.ViewModel;
using Csrs.FEModelModule.SharedServices;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Tests.Common;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 007 fatigue assessment and fatigue screening: each job through the view models' commands,
    /// over the Patran and rule engine stand-ins.
    /// </summary>
    [Collection("Common")]
    public class FatigueTests
    {
        /// <summary>
        /// The project (OpenProject); the assessment screen resolved as the fatigue module
        /// registers it and opened.
        /// </summary>
        internal static FatigueAssessmentViewModel OpenAssessment(IUnityContainer screens, out Root root)
        {
            root = OpenProject();
            var vm = screens.Resolve<FatigueAssessmentViewModel>();
            CommonSetup.Container().RegisterInstance<IFatigueAsmentGTinteractions>("FatigueAssessmentViewModel", vm);
            vm.OnNavigatedTo(new NavigationContext(null, new Uri("FatigueAssessmentView", UriKind.Relative)));
            return vm;
        }

        /// <summary>
        /// A bulk carrier project in a folder of its own, with an activated FE model (id 4), and
        /// the group tree services as the FE module registers them.
        /// </summary>
        internal static Root OpenProject()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fatigue-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var root = new Root();
            root.ProjectModel.ProjectFolder.Value = folder;
            var model = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            model.ModelName.Value = "Hold";
            model.ModelId.Value = 4;
            model.IsActivated.Value = true;
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { model };
            IUnityContainer app = CommonSetup.Container();
            app.RegisterInstance(typeof(Root), "Root", root);
            Csrs.Common.AppContext.Current.ShipType = ShipType.BulkCarrier;
            app.RegisterType<IGTFatigueAssessmentServices, GroupTreeFtAssessmentservices>("GroupTreeFtAssessmentservices");
            app.RegisterType<IGroupTreeOperationsMediator, GroupTreeFtAssessmentservices>("FatigueAssessmentGTOperations");
            app.RegisterType<IGTFatigueScrnServices, GroupTreeFatigueScrnServices>("GroupTreeFatigueScrnServices");
            app.RegisterType<IGroupTreeOperationsMediator, GroupTreeFatigueScrnServices>("FatigueScrnGTOperations");
            return root;
        }

        /// <summary>
        /// The fatigue module's screens with the Patran stand-in attached: runs the test, then
        /// quits Patran.
        /// </summary>
        internal static void WithPatran(Action<IUnityContainer, AnsweringDialogs> test)
        {
            var (socket, patran) = SocketTests.StartPatran();
            AnsweringDialogs dialogs;
            IUnityContainer screens = FEScreens.Register(CommonSetup.Container(), socket, out dialogs);
            try
            {
                test(screens, dialogs);
            }
            finally
            {
                socket.SendDataToPatran("csrs_patran.exit|");
                patran.WaitForExit(10000);
            }
        }

        /// <summary>
        /// The add-name dialog as a user fills it: the names typed one after the other; a name
        /// the dialog's pattern or rule refuses shows the rule's message and the next one is
        /// typed; the first accepted one is the dialog's result.
        /// </summary>
        internal sealed class TypingAddGroupView : IAddGroupView
        {
            private readonly Queue<string> m_typed;
            public readonly List<string> Messages = new List<string>();
            public readonly List<string> Headers = new List<string>();

            public TypingAddGroupView(params string[] typed)
            {
                m_typed = new Queue<string>(typed);
            }

            public string AddNewName { get; private set; }

            public void ShowAddGroupDialog(string addNewName, string addNewHeader, string addNewLabel, string regEx, ValidationRule validationRule)
            {
                Headers.Add(addNewHeader);
                AddNewName = string.Empty;
                while (m_typed.Count > 0)
                {
                    string name = m_typed.Dequeue();
                    if (!name.All(c => Regex.IsMatch(c.ToString(), regEx)))
                    {
                        Messages.Add("Invalid character");
                        continue;
                    }
                    ValidationResult result = validationRule == null ? ValidationResult.ValidResult : validationRule.Validate(name, CultureInfo.InvariantCulture);
                    if (!result.IsValid)
                    {
                        Messages.Add((string)result.ErrorContent);
                        continue;
                    }
                    AddNewName = name;
                    return;
                }
            }
        }

        /// <summary>
        /// The module's task list, which the navigation mediator resolves by the module's name:
        /// the fatigue assessment task shows the assessment screen in the main region.
        /// </summary>
        [Fact]
        public void TaskList_TheAssessmentTaskShowsTheAssessmentScreen()
        {
            IUnityContainer container = Start.StartTests.StartModule("FatigueAssessmentModule");
            INavigation tasks = container.Resolve<INavigation>("FatigueAssessmentModuleTaskNavigation");
            Csrs.Common.GlobalParameters.Instance.CurrentView = null;

            Assert.True(tasks.Navigate("FatigueAssessment"));
            Assert.Equal("FatigueAssessmentView", Csrs.Common.GlobalParameters.Instance.CurrentView);
        }

        /// <summary>
        /// The module's navigation item is not selected while no FE model is activated.
        /// </summary>
        [Fact]
        public void Navigation_IsNotSelectedWithoutAnActivatedModel()
        {
            CommonSetup.RegisterRoot();
            CommonSetup.Container().RegisterInstance(typeof(Root), "Root", new Root());
            INavigation navigation = new FatigueAssessmentNavigationViewModel(new RegionManager(), new Microsoft.Practices.Prism.Events.EventAggregator(), new NavigationMediator());

            Assert.False(navigation.Navigate("FatigueAssessment"));
        }

        /// <summary>
        /// Adding picks "Add New" in the folder list, then the hot spot list: the name dialog
        /// takes the name, the group tree gets the folder under "Fatigue Assessment" and the hot
        /// spot under the folder, and the screen lists and selects them. A name the tree already
        /// has (in any case) is refused with its message and the next name typed is taken.
        /// </summary>
        [Fact]
        public void Tree_CreatesAFolderAndAHotSpotAndRefusesATakenName()
        {
            WithPatran((screens, dialogs) =>
            {
                Root root;
                FatigueAssessmentViewModel vm = OpenAssessment(screens, out root);
                var names = new TypingAddGroupView("Deck", "DECK", "Bottom", "HS-1");
                CommonSetup.Container().RegisterInstance<IAddGroupView>("AddGroupTreeNodeView", names);

                vm.SelectedFolder = vm.FolderCollection.First(f => f.GroupName == "Add New");
                vm.FolderChangedCommand.Execute(null);
                vm.SelectedFolder = vm.FolderCollection.First(f => f.GroupName == "Add New");
                vm.FolderChangedCommand.Execute(null);

                GroupNodeModel assessment = FEDataModel.Instance.EntityTree.Single(n => n.GroupName == "Fatigue Assessment");
                Assert.Equal(new[] { "Deck", "Bottom" }, assessment.Children.Select(n => n.GroupName));
                Assert.Equal(new[] { "This name is already in use. Please give different name." }, names.Messages);
                Assert.Equal(new[] { "Add New", "Fatigue Assessment", "Deck", "Bottom" }, vm.FolderCollection.Select(f => f.GroupName));
                Assert.Equal("Bottom", vm.SelectedFolder.GroupName);

                vm.SelectedFolder = vm.FolderCollection.First(f => f.GroupName == "Deck");
                vm.FolderChangedCommand.Execute(null);
                vm.SelectedHotSpot = vm.HotSpotCollection.First(h => h.Text == "Add New");
                vm.SelectedHotSpotLocationCommand.Execute(null);

                FatigueHotSpotDefinition hotSpot = Assert.IsType<FatigueHotSpotDefinition>(assessment.Children[0].Children.Single());
                Assert.Equal("HS-1", hotSpot.Text);
                Assert.Same(hotSpot, vm.SelectedHotSpot);
                Assert.Equal(new[] { "Add New Folder", "Add New Folder", "Add New Hot Spot" }, names.Headers);
            });
        }

        /// <summary>
        /// The module as the program starts it: the screen its view takes (IViewModel
        /// "FatigueAssessmentViewModel") is the one the group tree hands its new folders and hot
        /// spots to (IFatigueAsmentGTinteractions of that name), so a folder made through the
        /// screen shows in it; the same for the screening screen.
        /// </summary>
        [Fact]
        public void Module_TheTreeHandsItsNewNodesToTheScreenTheViewTakes()
        {
            WithPatran((screens, dialogs) =>
            {
                OpenProject();
                IUnityContainer container = Start.StartTests.StartModule("FatigueAssessmentModule");
                var vm = (FatigueAssessmentViewModel)container.Resolve<IViewModel>("FatigueAssessmentViewModel");
                vm.OnNavigatedTo(new NavigationContext(null, new Uri("FatigueAssessmentView", UriKind.Relative)));
                CommonSetup.Container().RegisterInstance<IAddGroupView>("AddGroupTreeNodeView", new TypingAddGroupView("Deck"));

                vm.SelectedFolder = vm.FolderCollection.First(f => f.GroupName == "Add New");
                vm.FolderChangedCommand.Execute(null);

                Assert.Equal("Deck", vm.SelectedFolder.GroupName);
                Assert.Same(container.Resolve<IViewModel>("FatigueFMScreeningViewModel"), container.Resolve<IFatigueScrnGTInteractions>("FatigueFMScreeningViewModel"));
            });
        }

        /// <summary>A folder and a hot spot in it, made through the screen as a user makes them; the hot spot selected.</summary>
        internal static FatigueHotSpotDefinition AddHotSpot(FatigueAssessmentViewModel vm, string folder, string hotSpot)
        {
            CommonSetup.Container().RegisterInstance<IAddGroupView>("AddGroupTreeNodeView", new TypingAddGroupView(folder, hotSpot));
            vm.SelectedFolder = vm.FolderCollection.First(f => f.GroupName == "Add New");
            vm.FolderChangedCommand.Execute(null);
            vm.FolderChangedCommand.Execute(null);
            vm.SelectedHotSpot = vm.HotSpotCollection.First(h => h.Text == "Add New");
            vm.SelectedHotSpotLocationCommand.Execute(null);
            return vm.SelectedHotSpot;
        }

        private static string PatranLog
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patran-commands.log"); }
        }

        /// <summary>The number of commands Patran has logged so far (the log is kept across runs).</summary>
        internal static int PatranLogLength()
        {
            return File.Exists(PatranLog) ? File.ReadAllLines(PatranLog).Length : 0;
        }

        /// <summary>
        /// The first count commands Patran logs after the first mark ones, other than the
        /// fatigue screen's own construct/clear calls, once they have arrived (Patran logs them
        /// as they come).
        /// </summary>
        internal static string[] PatranReceivedSince(int mark, int count)
        {
            string[] received = new string[0];
            for (int i = 0; i < 300 && received.Length < count; i++)
            {
                System.Threading.Thread.Sleep(50);
                received = File.ReadAllLines(PatranLog).Skip(mark).Where(c => !c.StartsWith("csrs_fatassess")).ToArray();
            }
            return received.Take(count).ToArray();
        }

        /// <summary>
        /// What Patran sends when the user picks in its window. Patran's messages reach the view
        /// model on the socket's thread and go on through WPF's dispatcher, which the tests do
        /// not have: the test hands the message to the screen's message handler as the
        /// dispatcher does.
        /// </summary>
        internal static void PatranSends(object vm, string message)
        {
            vm.GetType().GetMethod("ProcessMessageFromPatran", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, new object[] { message });
        }

        /// <summary>
        /// The hot spot's detail and location (as the two lists set them) give its joint type,
        /// environment and detail type from the rule table; picking its node, plate and
        /// stiffener asks Patran for each pick and takes the IDs Patran sends back, each pick
        /// closing Patran's shared memory.
        /// </summary>
        [Fact]
        public void HotSpotInput_TakesTheTablesValuesAndThePickedNodeAndElements()
        {
            WithPatran((screens, dialogs) =>
            {
                Root root;
                FatigueAssessmentViewModel vm = OpenAssessment(screens, out root);
                FatigueHotSpotDefinition hotSpot = AddHotSpot(vm, "Deck", "HS-1");

                hotSpot.StructureDetail.Nvalue = FatigueStructureDetails.WeldedLowerHopperKnuckle;
                vm.DetailChangedCommand.Execute(null);

                Assert.Equal(Enumerable.Range(1, 6).Select(i => (FatigueHotSpotLocation)i), vm.HotSpotComboListList.Select(l => l.Key));
                Assert.Equal(FatigueHotSpotLocation.HotSpot1, hotSpot.HotSpotLocation.Nvalue);
                hotSpot.HotSpotLocation.Nvalue = FatigueHotSpotLocation.HotSpot2;
                vm.LocationChangedCommand.Execute(null);
                Assert.Equal(FatigueHotSpotLocation.HotSpot2, hotSpot.HotSpotLocation.Nvalue);

                int mark = PatranLogLength();
                vm.NodeEditStartCommand.Execute("Node");
                PatranSends(vm, "FatAssess|Selected_NodeID|42|");
                vm.FltDtlElemPickEditStartCommand.Execute("Plate");
                PatranSends(vm, "FatAssess|Selected_PlateID|101|");
                vm.FltDtlElemPickEditStartCommand.Execute("Beam");
                PatranSends(vm, "FatAssess|Selected_StiffID|7|");

                Assert.Equal(42, hotSpot.NodeId.Nvalue);
                Assert.Equal(101, hotSpot.PlateId.Nvalue);
                Assert.Equal(new[] { "7" }, hotSpot.BeamIds);
                Assert.Equal(new[] { "csrs_select.picking|true|NODE|", "csrs_group.close_shm|20", "csrs_select.picking|true|PLATE|", "csrs_group.close_shm|20",
                    "csrs_select.picking|true|STIFF|", "csrs_group.close_shm|20" }, PatranReceivedSince(mark, 6));
            });
        }

        /// <summary>
        /// Picking an element row drops the hot spot's results, not its inputs: the weld length
        /// and thickness entered stay.
        /// </summary>
        [Fact]
        public void HotSpotInput_PickingAnElementKeepsTheEnteredWeldLengthAndThickness()
        {
            WithPatran((screens, dialogs) =>
            {
                Root root;
                FatigueAssessmentViewModel vm = OpenAssessment(screens, out root);
                FatigueHotSpotDefinition hotSpot = AddHotSpot(vm, "Deck", "HS-1");
                hotSpot.WeldLength2.Nvalue = 12.0;
                hotSpot.Thickness1.Nvalue = 14.0;

                PickElementRows(vm, hotSpot, 101);

                Assert.Equal(12.0, hotSpot.WeldLength2.Nvalue);
                Assert.Equal(14.0, hotSpot.Thickness1.Nvalue);
            });
        }

        /// <summary>
        /// Selecting a hot spot shows the weld joint categories it holds: its second leg keeps
        /// its own category, and one without a bracket toe category is selected as well.
        /// </summary>
        [Fact]
        public void HotSpotInput_SelectingAHotSpotKeepsItsOwnWeldJointCategories()
        {
            WithPatran((screens, dialogs) =>
            {
                Root root;
                FatigueAssessmentViewModel vm = OpenAssessment(screens, out root);
                FatigueHotSpotDefinition first = AddHotSpot(vm, "Deck", "HS-1");
                FatigueHotSpotDefinition second = AddHotSpot(vm, "Bottom", "HS-2");
                first.WeldJointCategory.Nvalue = WeldJointCategory.Cruciform;
                first.WeldJointCategoryLeg2.Nvalue = WeldJointCategory.TJoint;
                first.WeldJointCategoryBKTToe.Nvalue = WeldJointCategory.Cruciform;
                second.WeldJointCategory.Nvalue = WeldJointCategory.Cruciform;
                second.WeldJointCategoryLeg2.Nvalue = WeldJointCategory.LogitudinalWelds;

                vm.SelectedHotSpot = first;
                vm.SelectedHotSpot = second;

                Assert.Equal(WeldJointCategory.LogitudinalWelds, second.WeldJointCategoryLeg2.Nvalue);
                Assert.Equal(WeldJointCategory.TJoint, first.WeldJointCategoryLeg2.Nvalue);
            });
        }

        /// <summary>
        /// A plate angle above 135 degrees is flagged; set back to 90 or cleared, the flag goes.
        /// </summary>
        [Fact]
        public void HotSpotInput_APlateAngleAbove135IsFlaggedUntilItIsSetBack()
        {
            WithPatran((screens, dialogs) =>
            {
                Root root;
                FatigueAssessmentViewModel vm = OpenAssessment(screens, out root);
                FatigueHotSpotDefinition hotSpot = AddHotSpot(vm, "Deck", "HS-1");
                Func<bool> flagged = () => Csrs.Common.Validation.ValidationManager.ErrorList.Any(e => e.ErrorMessage.StartsWith("Plate angle, a, is more than 135"));

                hotSpot.PlateAngle.Nvalue = 140.0;
                Assert.True(flagged());
                hotSpot.PlateAngle.Nvalue = 90.0;
                Assert.False(flagged());
                hotSpot.PlateAngle.Nvalue = 140.0;
                hotSpot.PlateAngle.Nvalue = null;
                Assert.False(flagged());
            });
        }

        /// <summary>
        /// The element rows of the hot spot's grid, each filled by picking its plate in Patran
        /// (the view's grid hook, which the tests do not have, does nothing).
        /// </summary>
        internal static void PickElementRows(FatigueAssessmentViewModel vm, FatigueHotSpotDefinition hotSpot, params int[] plates)
        {
            vm.ViewCall = row => { };
            for (int i = 0; i < plates.Length; i++)
            {
                hotSpot.ElementList.Add(new FatigueElement());
                vm.FltDtlElemPickEditStartCommand.Execute(i.ToString());
                PatranSends(vm, "FatAssess|Selected_PlateID|" + plates[i] + "|");
            }
        }

        private static FatigueLifeResult Life(LoadingCondition condition, SurfaceType surface, double life, double damage)
        {
            return new FatigueLifeResult { LoadingCondition = (int)condition, Surface = (int)surface, FatigueLife = life, DamageRatio = damage, DesignLife = 25, RemainingLife = life - 5 };
        }

        /// <summary>
        /// Calculate refuses a hot spot without its elements (with its message); with them the
        /// engine (stand-in) gets the hot spot and gives back its lives: the lowest life per
        /// surface is the hot spot's summary and is shown; browsing the results by folder, hot
        /// spot, joint type and loading condition lists the rows of that condition.
        /// </summary>
        [Fact]
        public void FatigueLife_IsCalculatedByTheEngineAndBrowsedByLoadingCondition()
        {
            WithPatran((screens, dialogs) =>
            {
                Root root;
                FatigueAssessmentViewModel vm = OpenAssessment(screens, out root);
                FatigueHotSpotDefinition hotSpot = AddHotSpot(vm, "Deck", "HS-7");
                hotSpot.StructureDetail.Nvalue = FatigueStructureDetails.WeldedLowerHopperKnuckle;
                vm.DetailChangedCommand.Execute(null);
                hotSpot.JointType.Nvalue = FatigueJointType.Flange;
                FatigueDb.Lives["HS-7"] = new List<FatigueLifeResult>
                {
                    Life(LoadingCondition.FullLoad, SurfaceType.Top, 31.5, 0.79),
                    Life(LoadingCondition.NormalBallast, SurfaceType.Top, 28.0, 0.89),
                    Life(LoadingCondition.FullLoad, SurfaceType.Bottom, 40.0, 0.62),
                };

                vm.CalculateFatigueCommand.Execute(null);
                Assert.Equal("Elements cannot be blank and all the elements should be distinct.", dialogs.LastMessage);
                Assert.Empty(hotSpot.ResultsSummary ?? new ObservableCollection<FatigueResultSummary>());

                vm.SelectedSurfaceType = SurfaceType.Top;
                PickElementRows(vm, hotSpot, 101, 102);
                Assert.Equal(new[] { 101, 102 }, hotSpot.ElementList.Select(e => e.ElementID.Value));
                vm.CalculateFatigueCommand.Execute(null);

                Assert.Equal(new[] { "HS-7" }, FatigueDb.Assessed);
                Assert.Equal(new[] { 28.0, 40.0 }, hotSpot.ResultsSummary.Select(r => r.FatigueLife.Value));
                Assert.Equal(3, hotSpot.Results.Count);
                Assert.Equal(28.0, vm.FatigueLife);
                Assert.Equal(23.0, hotSpot.RemainingLife.Value);

                vm.SelectedResType = ResultType.Both;
                vm.SelectedResFolder = "Deck";
                vm.SelectedResGroup = "HS-7";
                vm.SelectedJointType = new KeyValuePair<FatigueJointType, string>(FatigueJointType.Flange, "Flange");
                vm.LoadingCndtn = LoadingCondition.FullLoad;
                vm.GetFatigueHotspotRuleCommand.Execute(null);

                Assert.Equal(new[] { 31.5, 40.0 }, vm.FatigueHotSpots.Select(r => r.FatigueLife.Value));
                Assert.All(vm.FatigueHotSpots, r => Assert.Equal(LoadingCondition.FullLoad, r.LoadingCondition.Value));
            });
        }

        /// <summary>
        /// With cross-checking on (the CrossCheck setting), the engine gets the selected hot spot
        /// and then each hot spot the project's CC\CCInput.xlsx names (row 0 a header, column 0
        /// the hot spot, column 1 its workbook in CC); a name the tree lacks is written to CC.log.
        /// </summary>
        [Fact]
        public void CrossCheck_TheHotSpotsTheInputSheetNamesAreAssessedWithTheSelectedOne()
        {
            // The setting switched where Mono keeps the application's configuration, which the
            // program reads it from.
            object system = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var configuration = (System.Configuration.Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            System.Configuration.KeyValueConfigurationElement crossCheck = configuration.AppSettings.Settings["CrossCheck"];
            string original = crossCheck.Value;
            crossCheck.Value = "1";
            try
            {
                WithPatran((screens, dialogs) =>
                {
                    Root root;
                    FatigueAssessmentViewModel vm = OpenAssessment(screens, out root);
                    AddHotSpot(vm, "Deck", "HS-7");
                    FatigueHotSpotDefinition hotSpot = AddHotSpot(vm, "Bottom", "HS-8");
                    hotSpot.StructureDetail.Nvalue = FatigueStructureDetails.WeldedLowerHopperKnuckle;
                    vm.DetailChangedCommand.Execute(null);
                    hotSpot.JointType.Nvalue = FatigueJointType.Flange;
                    vm.SelectedSurfaceType = SurfaceType.Top;
                    PickElementRows(vm, hotSpot, 101, 102);
                    foreach (string name in new[] { "HS-7", "HS-8" })
                        FatigueDb.Lives[name] = new List<FatigueLifeResult> { Life(LoadingCondition.FullLoad, SurfaceType.Top, 30.0, 0.8) };

                    string cc = Path.Combine(root.ProjectModel.ProjectFolder.Value, "CC");
                    Directory.CreateDirectory(cc);
                    var input = new Infragistics.Documents.Excel.Workbook();
                    var sheet = input.Worksheets.Add("FatigueCCInput");
                    string[,] rows = { { "Hot spot", "Workbook" }, { "HS-7", "HS7.xlsx" }, { "HS-9", "HS9.xlsx" } };
                    for (int r = 0; r < rows.GetLength(0); r++)
                    {
                        sheet.Rows[r].Cells[0].Value = rows[r, 0];
                        sheet.Rows[r].Cells[1].Value = rows[r, 1];
                        if (r > 0)
                            File.WriteAllText(Path.Combine(cc, rows[r, 1]), "");
                    }
                    input.Save(Path.Combine(cc, "CCInput.xlsx"));

                    vm.CalculateFatigueCommand.Execute(null);

                    Assert.Equal(new[] { "HS-8", "HS-7" }, FatigueDb.Assessed);
                    Assert.Contains("Hotspot HS-9 not found", File.ReadAllText(Path.Combine(cc, "CC.log")));
                });
            }
            finally
            {
                crossCheck.Value = original;
            }
        }

        /// <summary>
        /// The mediator the screening folders take (they resolve the fine mesh screening's, which
        /// the fatigue screening never calls).
        /// </summary>
        internal sealed class FolderOperations : IGroupTreeOperationsMediator
        {
            public FolderOperations(GroupNodeModel groupNode)
            {
                GroupNode = groupNode;
            }

            public GroupNodeModel GroupNode { get; private set; }
            public void ExecuteOperation(GroupTreeCommand command) { }
            public bool CanExecuteOperation(GroupTreeCommand command) { return false; }
            public string GetEvalResultDescription() { return string.Empty; }
        }

        /// <summary>
        /// The screening folders of the group tree as the FE model tree makes them for a bulk
        /// carrier; the screening screen resolved as the fatigue module registers it and opened.
        /// </summary>
        internal static FatigueFMScreeningViewModel OpenScreening(IUnityContainer screens)
        {
            OpenProject();
            CommonSetup.Container().RegisterType<IGroupTreeOperationsMediator, FolderOperations>("FineMeshGTOperations");
            var screening = new ScreeningFolderModel { GroupName = "Fatigue Screening" };
            screening.Children.Add(new ScreeningFolderModel { GroupName = "Lower Hopper Welded Knuckle" });
            screening.Children.Add(new ScreeningFolderModel { GroupName = "Lower Stool-Inner Bottom" });
            FEModelRepository.Instance.GroupTree.Nodes.Add(screening);
            var vm = screens.Resolve<FatigueFMScreeningViewModel>();
            CommonSetup.Container().RegisterInstance<IFatigueScrnGTInteractions>("FatigueFMScreeningViewModel", vm);
            vm.OnNavigatedTo(new NavigationContext(null, new Uri("FatigueFMScreeningView", UriKind.Relative)));
            return vm;
        }

        /// <summary>
        /// Picking "Add New" takes the structure's name in the dialog and the tree gets the
        /// structure under the detail's folder; its hot spot node is picked in Patran.
        /// Calculate screens it through the engine (stand-in): while the engine has no result
        /// for it the node fails and nothing is screened; with one, its damages and lives are
        /// the engine's and it is screened.
        /// </summary>
        [Fact]
        public void Screening_AddsAStructureAndScreensItThroughTheEngine()
        {
            WithPatran((screens, dialogs) =>
            {
                FatigueFMScreeningViewModel vm = OpenScreening(screens);
                CommonSetup.Container().RegisterInstance<IAddGroupView>("AddGroupTreeNodeView", new TypingAddGroupView("K-1"));

                vm.SubStructure = vm.FatScreeningStructures.First(s => s.Name == "Add New");

                FatigueFMSubStructure structure = vm.SubStructure;
                Assert.Equal("K-1", structure.Name);
                GroupNodeModel knuckle = FEModelRepository.Instance.GroupTree.Nodes.Single(n => n.GroupName == "Fatigue Screening").Children[0];
                Assert.Same(structure, knuckle.Children.Single());
                Assert.Equal(StructureDetailType.LowerHopperWeldedKnuckle, structure.StrDetailType.Value);

                vm.NodeEditStartingCommand.Execute("Node");
                PatranSends(vm, "FatScreen|Selected_NodeID|3301|");
                Assert.Equal(3301, structure.HotSpotNodeID.Value);

                FatigueDb.Screening.Remove("K-1");
                vm.CalculateCommand.Execute(null);
                Assert.Equal(GroupTreeNodeStatus.GroupFailed, structure.NodeStatus);
                Assert.False(vm.IsScreeningExecuted);

                FatigueDb.Screening["K-1"] = new[] { 0.11, 0.22, 0.13, 0.04, 0.5, 50.0, 25.0 };
                vm.CalculateCommand.Execute(null);
                Assert.True(vm.IsScreeningExecuted);
                Assert.Equal(GroupTreeNodeStatus.Complete, structure.NodeStatus);
                Assert.Equal(new double?[] { 0.11, 0.22, 0.13, 0.04, 0.5, 50.0, 25.0 },
                    new[] { structure.CFDLC1.Nvalue, structure.CFDLC2.Nvalue, structure.CFDLC3.Nvalue, structure.CFDLC4.Nvalue, structure.TFD.Nvalue, structure.TF.Nvalue, structure.DTF.Nvalue });
                Assert.Equal(new[] { "K-1" }, FatigueDb.Screened);
            });
        }

        /// <summary>
        /// Renaming a structure through the name dialog renames its Patran group from the old
        /// name to the one typed.
        /// </summary>
        [Fact]
        public void Screening_RenameGivesThePatranGroupTheTypedName()
        {
            WithPatran((screens, dialogs) =>
            {
                FatigueFMScreeningViewModel vm = OpenScreening(screens);
                CommonSetup.Container().RegisterInstance<IAddGroupView>("AddGroupTreeNodeView", new TypingAddGroupView("K-1", "K-2"));
                vm.SubStructure = vm.FatScreeningStructures.First(s => s.Name == "Add New");
                FatigueFMSubStructure structure = vm.SubStructure;
                int mark = PatranLogLength();

                vm.RenameCommand.Execute(null);

                Assert.Equal("K-2", structure.Name);
                string[] renames = new string[0];
                System.Threading.SpinWait.SpinUntil(() => (renames = File.ReadAllLines(PatranLog).Skip(mark).Where(c => c.StartsWith("csrs_group.rename")).ToArray()).Length > 0, 15000);
                Assert.Equal(new[] { "csrs_group.rename|Lower Hopper Welded KnuckleK-1|Lower Hopper Welded KnuckleK-2" }, renames);
            });
        }
    }
}
