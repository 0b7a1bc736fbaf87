using System.Linq;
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
    }
}
