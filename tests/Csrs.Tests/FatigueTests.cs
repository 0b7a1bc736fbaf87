using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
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
        /// A bulk carrier project with an activated FE model (id 4) in a folder of its own; the
        /// group tree services as the FE module registers them; the assessment screen resolved as
        /// the fatigue module registers it and opened.
        /// </summary>
        internal static FatigueAssessmentViewModel OpenAssessment(IUnityContainer screens, out Root root)
        {
            string folder = Path.Combine(Path.GetTempPath(), "fatigue-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            root = new Root();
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

            var vm = screens.Resolve<FatigueAssessmentViewModel>();
            app.RegisterInstance<IFatigueAsmentGTinteractions>("FatigueAssessmentViewModel", vm);
            vm.OnNavigatedTo(new NavigationContext(null, new Uri("FatigueAssessmentView", UriKind.Relative)));
            return vm;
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
    }
}
