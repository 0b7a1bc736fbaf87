using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.Converters;
using Csrs.LoadsModule.ViewModels;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Tests.Common;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 010 loads module pieces that run without WPF.
    /// </summary>
    [Collection("Common")]
    public class LoadsTests
    {
        /// <summary>
        /// A project whose activated FE model (id 1) has the given strength and fatigue load cases.
        /// </summary>
        internal static Root ProjectWithLoadCases(int[] strength, int[] fatigue)
        {
            IUnityContainer container = CommonSetup.Container();
            var root = new Root();
            var model = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            model.ModelId.Value = 1;
            model.IsActivated.Value = true;
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { model };
            var cases = new LoadCaseControlModel();
            cases.ModelId.Value = 1;
            foreach (int id in strength)
                cases.LoadCases.Add(new LoadCase { LoadCaseID = { Value = id } });
            foreach (int id in fatigue)
                cases.FatigueLoadCases.Add(new LoadCase { LoadCaseID = { Value = id } });
            root.LDCSModel.LoadCaseControlDataModels.Add(cases);
            container.RegisterInstance(typeof(Root), "Root", root);
            return root;
        }

        [Fact]
        public void LoadCasePicker_ListsTheModelsCasesTogglesRowsAndHandsTheTickedIdsBackOnClose()
        {
            ProjectWithLoadCases(new[] { 7, 8 }, new[] { 9 });
            AnsweringDialogs dialogs;
            IUnityContainer container = FEScreens.Register(CommonSetup.Container(), new TORNENO.SocketServices.PatranSocketServices(), out dialogs);
            container.RegisterInstance<IUnityContainer>(container);
            container.RegisterType<IViewModel, LoadCaseDetailsViewModel>("LoadCaseDetailsViewModel");
            var vm = (LoadCaseDetailsViewModel)container.Resolve<IViewModel>("LoadCaseDetailsViewModel");
            List<int> picked = null;
            vm.ShowLoadCaseDetails(new LoadCaseDetailsViewSettings
            {
                SelectedLoadCaseIds = new List<int> { 8 },
                ShowFatigueLC = true,
                CallBack = ids => picked = (List<int>)ids,
                IsLDCSelectionValidationReqd = true
            });

            // Strength cases first, then fatigue; only the given id is ticked.
            Assert.Equal(new[] { 7, 8, 9 }, vm.LoadCaseList.Select(c => c.LoadCaseID.Value));
            Assert.Equal(new[] { false, true, false }, vm.LoadCaseList.Select(c => c.IsSelected));
            Assert.False(vm.AllMembersAreChecked);
            // Choosing a row toggles its tick.
            vm.SelectedIndex = 0;
            var close = new CancelEventArgs();
            vm.ClosingCommand.Execute(close);
            Assert.Equal(new List<int> { 7, 8 }, picked);
            Assert.False(close.Cancel);

            // Closing with nothing ticked, where a tick is required, is refused with its message.
            vm.ShowLoadCaseDetails(new LoadCaseDetailsViewSettings { SelectOptions = LCDSelection.SelectAll, CallBack = ids => picked = (List<int>)ids, IsLDCSelectionValidationReqd = true });
            Assert.True(vm.AllMembersAreChecked);
            vm.AllMembersAreChecked = false;
            close = new CancelEventArgs();
            vm.ClosingCommand.Execute(close);
            Assert.Empty(picked);
            Assert.True(close.Cancel);
            Assert.Equal("LC_D_ER_01", dialogs.LastMessage);
        }

        [Fact]
        public void UnsetLoadCaseCellShowsBlankAndWritesBackMinusOne()
        {
            var converter = new NegativeToBlankConverter();
            // -1 marks an unset value in the load case grids: shown blank, other values as they are.
            Assert.Equal("", converter.Convert(-1, typeof(string), null, null));
            Assert.Equal(12, converter.Convert(12, typeof(string), null, null));
            // A null value cannot be read: blank as well.
            Assert.Equal("", converter.Convert(null, typeof(string), null, null));
            // A cleared cell goes back as -1.
            Assert.Equal(-1, converter.ConvertBack(null, typeof(int), null, null));
            Assert.Equal("7", converter.ConvertBack("7", typeof(int), null, null));
        }

        [Fact]
        public void HullGirderBendingMomentRowTakesTheScenarioAndLeavesGapsBlank()
        {
            var output = new TotalBMOutput();
            output.FrameNumber.Nvalue = 42;
            output.X.Nvalue = 120.5;
            var item = new TotalBMItem();
            item.MswHog.Nvalue = 1500;
            item.MTotalHog.Nvalue = 4200;
            item.MTotalSag.Nvalue = -3900;
            output.BMItem = new ObservableDictionary<EnumDesignLoadScenario, TotalBMItem> { { EnumDesignLoadScenario.ExtremeSeaLoad, item } };

            var row = new TotalBMWrapper(output, EnumDesignLoadScenario.ExtremeSeaLoad);
            Assert.Equal(42, row.FrameNumber);
            Assert.Equal(120.5, row.X);
            // An unset position stays blank; an unset moment of a present scenario reads 0.
            Assert.Null(row.Offset);
            Assert.Null(row.XLRatio);
            Assert.Equal(1500, row.MswHog);
            Assert.Equal(4200, row.MTotalHog);
            Assert.Equal(-3900, row.MTotalSag);
            Assert.Equal(0, row.MwvSag);

            // A scenario the frame has no result for leaves all moments blank.
            var harbour = new TotalBMWrapper(output, EnumDesignLoadScenario.HarbourAndTesting);
            Assert.Null(harbour.MswHog);
            Assert.Null(harbour.MTotalSag);
            // No result dictionary at all: blanks, and the entity gets an empty one.
            var bare = new TotalBMWrapper(new TotalBMOutput(), EnumDesignLoadScenario.ExtremeSeaLoad);
            Assert.Null(bare.FrameNumber);
            Assert.Null(bare.MTotalHog);
        }

        [Fact]
        public void HullGirderShearForceRowTakesPositiveAndNegativeForcesOfTheScenario()
        {
            var output = new TotalSFOutput();
            output.FrameNumber.Nvalue = 7;
            output.XLRatio.Nvalue = 0.25;
            var item = new TotalSFItem();
            item.QswFPos.Nvalue = 800;
            item.QswFNeg.Nvalue = -750;
            item.QTotalPos.Nvalue = 2100;
            output.SFItem = new ObservableDictionary<EnumDesignLoadScenario, TotalSFItem> { { EnumDesignLoadScenario.BWE, item } };

            var row = new TotalSFWrapper(output, EnumDesignLoadScenario.BWE);
            Assert.Equal(7, row.FrameNumber);
            Assert.Equal(0.25, row.XLRatio);
            Assert.Null(row.X);
            Assert.Equal(800, row.QswPos);
            Assert.Equal(-750, row.QswNeg);
            Assert.Equal(2100, row.QTotalPos);
            // Unlike the bending moment row, an unset force stays blank.
            Assert.Null(row.QwvPos);
            Assert.Null(row.QTotalNeg);

            // Another scenario, or no results at all: the frame data stays, the forces are blank.
            Assert.Null(new TotalSFWrapper(output, EnumDesignLoadScenario.ExtremeSeaLoad).QswPos);
            var bare = new TotalSFWrapper(new TotalSFOutput(), EnumDesignLoadScenario.BWE);
            Assert.Null(bare.FrameNumber);
            Assert.Null(bare.QTotalPos);
        }
    }
}
