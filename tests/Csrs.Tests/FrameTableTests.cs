using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 004's frame tables and bulkheads as the basic-data screens fill them: the frame spacing
    /// ranges, the web frame ranges, the bulkhead frame table and the bulkhead information, each
    /// checked by its own validation against the "Root" of the container. The error texts of
    /// Csrs.Resources.Errors are the codes themselves.
    /// </summary>
    [Collection("Common")]
    public class FrameTableTests
    {
        internal static FrameSpacing Range(int start, int end, double spacing)
        {
            var range = new FrameSpacing();
            range.StartFrame.Nvalue = start;
            range.EndFrame.Nvalue = end;
            range.Spacing.Nvalue = spacing;
            return range;
        }

        /// <summary>
        /// A Root registered as "Root" with the given frame spacing ranges and a frame location for
        /// each frame 0 to 100.
        /// </summary>
        private static Root RegisterRoot(params FrameSpacing[] ranges)
        {
            var root = new Root();
            root.FrameTableModel.FSCollection = new ObservableCollectionExtention<FrameSpacing>(ranges);
            root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            for (int number = 0; number <= 100; number++)
            {
                var location = new FrameLocation();
                location.FrameNumber.Value = number;
                root.FrameTableModel.FLCollection.Add(location);
            }
            Common.CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            return root;
        }

        [Fact]
        public void FrameTable_RangeMustEndAfterItsStart_AndTableNeedsEveryRangeComplete()
        {
            var second = Range(60, 50, 750);
            var root = RegisterRoot(Range(10, 60, 800), second);
            Assert.Same(root.FrameTableModel, second.Parent);

            // A range ending before it starts: G00013 on the end frame, gone once mended.
            Assert.False(second.ValidateData("EndFrame", null));
            Assert.Equal("G00013", Assert.Single(second.GetValidationErrors()).ErrorMessage);
            second.EndFrame.Nvalue = 100;
            Assert.True(second.ValidateData("EndFrame", null));
            Assert.Empty(second.GetValidationErrors());
            Assert.True(root.FrameTableModel.IsValid());

            // A middle range with a spacing but no end frame makes the table incomplete.
            root.FrameTableModel.FSCollection.Insert(1, Range(60, 70, 700));
            root.FrameTableModel.FSCollection[1].EndFrame.Nvalue = null;
            Assert.False(root.FrameTableModel.IsValid());
            Assert.Contains(root.FrameTableModel.GetValidationErrors(), e => e.FieldName == "End Frame No.");
        }

        [Fact]
        public void FrameTable_WithoutRangesAsksForItsData()
        {
            var root = RegisterRoot();
            Assert.False(root.FrameTableModel.IsValid());
        }

        [Fact]
        public void FrameTable_NeighbouringRangesWithTheSameSpacingAreFlagged()
        {
            var second = Range(60, 100, 800);
            RegisterRoot(Range(10, 60, 800), second);

            Assert.False(second.ValidateData("StartFrame", null));
            Assert.Equal("G00014", Assert.Single(second.GetValidationErrors()).ErrorMessage);
            second.Spacing.Nvalue = 750;
            Assert.True(second.ValidateData("StartFrame", null));
        }

        [Fact]
        public void WebFrameTable_RowsOfTheSelectedRegionNeedStartEndAndSpacings()
        {
            var root = RegisterRoot(Range(0, 100, 800));
            var row = new WebFrameSpacing();
            row.StartFrame.Nvalue = 20;
            row.NoOfFSBtwnWF.Nvalue = 4;
            var table = root.WebFrameTableModel;
            table.WebFSCollection = new ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>>
            {
                { FrameType.FLOOR, new ObservableCollectionExtention<WebFrameSpacing> { row } }
            };
            table.SelectedRegion = "Floor";

            Assert.False(table.IsValid());
            row.EndFrame.Nvalue = 40;
            Assert.True(table.IsValid());

            // The aft/fore part checks its deck and side rows among the zones the model gives an
            // empty table.
            table.WebFSCollection = new ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>>();
            Assert.NotEmpty(table.WebFSCollection);
            table.SelectedRegion = "Aft/Fore Part";
            Assert.True(table.IsValid());
        }

        [Fact]
        public void BulkheadFrameTable_NeedsBulkheads_WhoseFramesLieInTheFrameTable()
        {
            var root = RegisterRoot(Range(0, 100, 800));
            var table = root.BulkheadFrameTableModel;
            table.BHDFrameType.Value = BHDFrameType.FrameBasis;
            table.BHDInfo = new BHDFrameTable { BHCollection = new ObservableCollectionExtention<Bulkhead>() };
            Assert.False(table.IsValid());

            var bulkhead = new Bulkhead();
            table.BHDInfo.BHCollection.Add(bulkhead);
            bulkhead.FrameNumber.Nvalue = 120;
            Assert.False(bulkhead.ValidateData("FrameNumber", null));
            Assert.Equal("G00049", Assert.Single(bulkhead.GetValidationErrors()).ErrorMessage);
            bulkhead.FrameNumber.Nvalue = 45;
            Assert.True(bulkhead.ValidateData("FrameNumber", null));
            Assert.True(table.IsValid());
        }

        [Fact]
        public void BulkheadInformation_LowerStoolFramesMustBeFramesOfTheTable()
        {
            var root = RegisterRoot(Range(0, 100, 800));
            var info = new BulkheadInformation();
            info.FrameNumber.Value = 40;
            info.IsLowerStool.Value = true;
            root.BulkheadInformationModel.BHDInfoColl = new ObservableCollectionExtention<BulkheadInformation> { info };

            info.ForwardFN.Nvalue = 140;
            Assert.False(info.ValidateData("ForwardFN", null));
            Assert.Equal("G00018", Assert.Single(info.GetValidationErrors()).ErrorMessage);
            info.ForwardFN.Nvalue = 42;
            Assert.True(info.ValidateData("ForwardFN", null));

            // Without a lower stool, the stool frames and heights left over are cleared.
            info.IsLowerStool.Value = false;
            info.ValidateData("IsLowerStool", null);
            Assert.Null(info.ForwardFN.Nvalue);
        }

        [Fact]
        public void BulkheadInformation_StoolFramesLieBetweenTheNeighbouringBulkheads()
        {
            var root = RegisterRoot(Range(0, 100, 800));
            var infos = new[] { 20, 40, 60 }.Select(frame =>
            {
                var info = new BulkheadInformation();
                info.FrameNumber.Value = frame;
                return info;
            }).ToArray();
            root.BulkheadInformationModel.BHDInfoColl = new ObservableCollectionExtention<BulkheadInformation>(infos);

            // The last bulkhead has only the one aft of it as a bound.
            infos[2].IsLowerStool.Value = true;
            infos[2].ForwardFN.Nvalue = 62;
            Assert.True(infos[2].ValidateData("ForwardFN", null));
            infos[2].AfterFN.Nvalue = 30;
            Assert.False(infos[2].ValidateData("AfterFN", null));
            Assert.Equal("GBI0001", Assert.Single(infos[2].GetValidationErrors()).ErrorMessage);

            // A bulkhead without a lower stool has no stool frames to check.
            Assert.True(infos[1].ValidateData("ForwardFN", null));
            Assert.True(infos[1].ValidateData("AfterFN", null));
        }
    }
}
