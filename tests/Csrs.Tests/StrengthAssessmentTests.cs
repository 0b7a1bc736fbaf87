using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CSRS.DAC;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.StrengthAssessmentModule.ViewModel;
using Csrs.Tests.Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 021 strength assessment: each job through its view model's commands, over the rule engine
    /// and Patran stand-ins.
    /// </summary>
    [Collection("Common")]
    public class StrengthAssessmentTests
    {
        private static Root RegisterRoot(params int[] frames)
        {
            var root = new Root();
            root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            foreach (int number in frames)
            {
                var location = new FrameLocation();
                location.FrameNumber.Value = number;
                root.FrameTableModel.FLCollection.Add(location);
            }
            CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            return root;
        }

        [Fact]
        public void EvaluationRange_AppliesOnlyARangeThatEndsAfterItStarts()
        {
            Root root = RegisterRoot(10, 11, 12);
            var events = new EventAggregator();
            bool applied = false;
            events.GetEvent<ApplyExecutedEvent>().Subscribe(a => applied = a);
            var vm = new EvaluationRangeDialogViewModel(new RegionManager(), events, null, CommonSetup.Container());

            Assert.Equal(new[] { 10, 11, 12 }, vm.FramesCollection);
            vm.StartFrame = 12;
            vm.EndFrame = 10;
            Assert.False(vm.ApplyCommand.CanExecute());
            vm.StartFrame = 10;
            vm.EndFrame = 12;
            vm.ApplyCommand.Execute();

            Assert.True(applied);
            Assert.Equal(10, root.StrengthAssessmentModel.PanelBucklingItem.StartFrame);
            Assert.Equal(12, root.StrengthAssessmentModel.PanelBucklingItem.EndFrame);
        }

        [Fact]
        public void ColumnSectionName_MustBeGivenAndNotTakenInAnyCase()
        {
            Root root = RegisterRoot();
            var section = new ColumnSectionDefinition();
            section.Name.Value = "Pillar-1";
            root.ColumnBucklingModel.ColumnSections.Add(section);
            var rule = new ColumnSectionNameValidator();

            Assert.False(rule.Validate("", CultureInfo.InvariantCulture).IsValid);
            Assert.False(rule.Validate("PILLAR-1", CultureInfo.InvariantCulture).IsValid);
            Assert.True(rule.Validate("Pillar-2", CultureInfo.InvariantCulture).IsValid);
        }

        /// <summary>
        /// A column's element rows check themselves against their list and against the FE data
        /// the rule engine read (stand-in): a repeated id, an id the model lacks.
        /// </summary>
        [Fact]
        public void ColumnElementRows_FlagRepeatedAndUnknownElements()
        {
            var fe = new FeData();
            fe.ElementTypes.Add(101, 1);
            fe.ElementTypes.Add(102, 2);
            SharedMemory.FeBlocks["columns-fe"] = fe;
            Assert.True(new TORNENO.RuleEngineWrapper.DAC.DataAccess().ReadFeData("columns-fe"));

            var rows = new Csrs.Common.HelperUtil.HasParentObservableCollection<ColumnElementViewModel>
            {
                new ColumnElementViewModel(101), new ColumnElementViewModel(102), new ColumnElementViewModel(101), new ColumnElementViewModel(999)
            };

            Assert.Equal("Duplicate Element Id.", rows[0]["ElementId"]);
            Assert.Equal(string.Empty, rows[1]["ElementId"]);
            Assert.Equal("Element Id does not exist", rows[3]["ElementId"]);
            rows.RemoveAt(2);
            Assert.Equal(string.Empty, rows[0]["ElementId"]);
        }
    }
}
