using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.FEModelModule.SharedServices;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.SocketServices;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// Part 019: group names exchanged with Patran, and the group tree / grid selection sync.
    /// In the Common collection: the sync reads the "Root" the common tests register too.
    /// </summary>
    [Collection("Common")]
    public class Stage2Tests
    {
        [Fact]
        public void GroupNamesGoToPatranAndBack()
        {
            // The id is padded to four digits and joined to the name with one dash, so 123 and
            // "Tank 1" give "0123-Tank 1".
            Assert.Equal("0007-Deck", GroupNameHelper.GetGroupNameForPatran(7, "Deck"));
            Assert.Equal("0123-Tank 1", GroupNameHelper.GetGroupNameForPatran(123, "Tank 1"));
            // Parsing reverses the join: the digits before the first dash become the int id and
            // the rest becomes the name.
            Assert.Equal(Tuple.Create(7, "Deck"), GroupNameHelper.GetGroupNameForGUI("0007-Deck"));
            // Only the first dash splits; the name keeps its own dashes.
            Assert.Equal(Tuple.Create(3, "A-B"), GroupNameHelper.GetGroupNameForGUI("0003-A-B"));

            // A group with no Parent is top level and gets the padded id; the child below gets its
            // Parent set to this group.
            var group = new GroupModel { ID = 12, DisplayText = "Deck" };
            var child = new GroupModel { ID = 13, DisplayText = "Plate", Parent = group };
            Assert.Equal("0012-Deck", GroupNameHelper.GetGroupNameForPatran(group));
            // A group inside another group goes to Patran under its plain name.
            Assert.Equal("Plate", GroupNameHelper.GetGroupNameForPatran(child));

            // Names without an id, and ids past four digits.
            Assert.Equal(Tuple.Create(-1, "Deck"), GroupNameHelper.GetGroupNameForGUI("Deck"));
            // A dash at the very start leaves no id before it, so the whole string, dash included,
            // is kept as the name and the id is -1.
            Assert.Equal(Tuple.Create(-1, "-Deck"), GroupNameHelper.GetGroupNameForGUI("-Deck"));
            // 9999 is the largest id that fits the four-digit field, and 10000 must throw rather
            // than widen the field.
            Assert.Equal("9999", GroupNameHelper.GetFixedLengthID(9999));
            Assert.Throws<InvalidOperationException>(() => GroupNameHelper.GetFixedLengthID(10000));
        }

        /// <summary>
        /// The group tree of the tests: the tree's selection and folders.
        /// </summary>
        private class GroupTree : IGroupTreeSync
        {
            /// <summary>
            /// The synchronizer writes the tree groups it selects into this collection, and the
            /// selection test compares against it.
            /// </summary>
            public ObservableCollection<object> SelectedItems { get; set; } = new ObservableCollection<object>();
            public object SelectedItem { get; set; }
            public ObservableCollection<FolderModel> RawDataList { get; } = new ObservableCollection<FolderModel>();
            public object ToTreeSelectedNodes { get; set; }
            public ObservableCollection<GroupNodeModel> GroupTreeData { get; set; }
            public ObservableCollection<GroupNodeModel> SelectedGroupTreeData { get; }
            public bool SelectGroupTree { get; set; }
            public void UnsubcribeGroupSelection() { }
            public void SubcribeGroupSelection() { }
        }

        private class Grid : IGridSync
        {
            public object SelectedDataItems { get; set; }
            public object SelectedDataObjects { get; set; }
            public bool IsFromGroupTree { get; set; }
            public bool IsSelectionComplete { get; set; }
        }

        [Fact]
        public void GridSelectionSelectsTreeGroupsAndPostsThemToPatran()
        {
            // IDs and BusinessObjectIDs are both 1 to 3 with names Tank1 to Tank3, so group 1 goes
            // to Patran as "0001-Tank1".
            var compartments = new FolderModel { DisplayText = "Compartments", Children = new ObservableCollection<GroupNodeModel>() };
            for (int id = 1; id <= 3; id++)
            {
                compartments.Children.Add(new GroupModel { ID = id, BusinessObjectID = id, DisplayText = "Tank" + id });
            }
            var tree = new GroupTree();
            // The groups sit two folder levels down, FE Model then Compartments, and the test
            // expects them to be found there.
            tree.RawDataList.Add(new FolderModel { DisplayText = "FE Model", Children = new ObservableCollection<GroupNodeModel> { compartments } });
            var (socket, patran) = SocketTests.StartPatran();
            var sync = new SelectionSynchronizer(socket);
            sync.InitializeGroupTree(tree);
            sync.InitializeGrid(new Grid(), GroupTreeContext.TankVolume);

            sync.SelectGroups(new List<int> { 1, 3 });

            // Ids 1 and 3 select children 0 and 2, in the order they were asked for.
            Assert.Equal(new object[] { compartments.Children[0], compartments.Children[2] }, tree.SelectedItems);
            socket.SendDataToPatran("csrs_patran.exit|");
            Assert.True(patran.WaitForExit(15000));
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patran-commands.log");
            // ReadAllLines makes the match exact on one whole line: both groups, joined by '|',
            // after "csrs_group.post".
            Assert.Contains("csrs_group.post|0001-Tank1|0003-Tank3", File.ReadAllLines(log));
        }

        [Fact]
        public void TreeSelectionSelectsTheGridRows()
        {
            // Three frame property rows with BusinessObjectID 1 to 3, which the synchronizer reads
            // through the "Root" registered below.
            var root = new Root();
            var frames = root.ProjectPrimaryKey.FramePropertyDefinitions;
            for (int id = 1; id <= 3; id++)
            {
                frames.Add(new FramePropertyDefinition { BusinessObjectID = id });
            }
            Csrs.Tests.Common.CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            var grid = new Grid();
            // These socket services are never attached, so no Patran is needed.
            var sync = new SelectionSynchronizer(new PatranSocketServices());
            sync.InitializeGrid(grid, GroupTreeContext.FrameProperties);

            // Tree groups with no grid row (9) are skipped; the grid gets the rows in tree order.
            sync.SelectTanks(new List<int> { 3, 9, 2 });

            // Ids 3 and 2 map to frames[2] and frames[1] in that order, and id 9 adds nothing.
            Assert.Equal(new object[] { frames[2], frames[1] }, (List<object>)grid.SelectedDataItems);
            Assert.False(grid.IsFromGroupTree);
        }

        [Fact]
        public void TanksAreOrderedFrameItemsFirstThenByTheCompartmentListEachOnce()
        {
            var root = new Root();
            // Compartment 3 is a cabin, and compartments 2 and 1 are villages, listed in the order
            // 3, 2, 1.
            foreach (var (id, type) in new[] { (3, CompartmentTankType.Cabin), (2, CompartmentTankType.Village), (1, CompartmentTankType.Village) })
            {
                var info = new CompartmentInformation { BusinessObjectID = id };
                info.CompartmentTankType.Value = type;
                root.ProjectPrimaryKey.CompartmentInformations.Add(info);
            }
            Csrs.Tests.Common.CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            var tanks = new List<TankDefinition>
            {
                new TankDefinition { BusinessObjectID = 1, CompartmentTankType = CompartmentTankType.Village, CompartmentType = Compartmenttype.Light },
                new TankDefinition { BusinessObjectID = 2, CompartmentTankType = CompartmentTankType.Village, CompartmentType = Compartmenttype.Frame },
                new TankDefinition { BusinessObjectID = 3, CompartmentTankType = CompartmentTankType.Cabin, CompartmentType = Compartmenttype.Light },
            };

            // The frame item of a non-cabin compartment comes first and is not listed again.
            var ordered = new SelectionSynchronizer(new PatranSocketServices()).GetOrderedTanks(tanks);
            // Tank 2 is the Frame item of a village, so it leads. The rest follow the compartment
            // list order, 3 then 1, with 2 not repeated.
            Assert.Equal(new[] { 2, 3, 1 }, ordered.Select(t => t.BusinessObjectID));
        }
    }
}
