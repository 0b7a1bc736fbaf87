using System;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// Part 019: group names exchanged with Patran, and the group tree / grid selection sync.
    /// </summary>
    public class Stage2Tests
    {
        [Fact]
        public void GroupNamesGoToPatranAndBack()
        {
            Assert.Equal("0007-Deck", GroupNameHelper.GetGroupNameForPatran(7, "Deck"));
            Assert.Equal("0123-Tank 1", GroupNameHelper.GetGroupNameForPatran(123, "Tank 1"));
            Assert.Equal(Tuple.Create(7, "Deck"), GroupNameHelper.GetGroupNameForGUI("0007-Deck"));
            // Only the first dash splits; the name keeps its own dashes.
            Assert.Equal(Tuple.Create(3, "A-B"), GroupNameHelper.GetGroupNameForGUI("0003-A-B"));
        }

        [Fact]
        public void TreeGroupsGetTheirPatranNames()
        {
            var group = new GroupModel { ID = 12, DisplayText = "Deck" };
            var child = new GroupModel { ID = 13, DisplayText = "Plate", Parent = group };

            Assert.Equal("0012-Deck", GroupNameHelper.GetGroupNameForPatran(group));
            // A group inside another group goes to Patran under its plain name.
            Assert.Equal("Plate", GroupNameHelper.GetGroupNameForPatran(child));
        }

        [Fact]
        public void GroupNamesWithoutIdAndIdsPastFourDigits()
        {
            Assert.Equal(Tuple.Create(-1, "Deck"), GroupNameHelper.GetGroupNameForGUI("Deck"));
            Assert.Equal(Tuple.Create(-1, "-Deck"), GroupNameHelper.GetGroupNameForGUI("-Deck"));
            Assert.Equal("9999", GroupNameHelper.GetFixedLengthID(9999));
            Assert.Throws<InvalidOperationException>(() => GroupNameHelper.GetFixedLengthID(10000));
        }
    }
}
