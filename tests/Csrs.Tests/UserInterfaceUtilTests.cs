/*
 * Calls WPF value converters directly through Convert and ConvertBack with sample values, target
 * types and parameters, and asserts the exact object each one returns. Most converters keep no
 * state and are built fresh inside their test. The freeboard and tab-visibility converters instead
 * read shared static state: the case detail model on CommonService and the ship type on the
 * application context. Those tests save that state, set it, assert, and put the saved value back
 * in a finally block so later tests see it unchanged. Multi-value converters get their bound
 * values as an object array in binding order.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using Csrs.AutoLoadingWD.AutoLoadingJsonModels;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;
using Csrs.UserinterfaceUtil;
using Xunit;
using CommonAppContext = Csrs.Common.AppContext;

namespace Csrs.Tests
{
    /// <summary>
    /// 022 value converters, one test per group of what their bindings need: plain numbers and
    /// flags, list indexes, radio-button flags, visibilities, font colours from the settings,
    /// empty list entries and multi-value titles; each with the fallback a harmless wrong value
    /// gets.
    /// </summary>
    public class UserInterfaceUtilTests
    {
        [Fact]
        public void DoubleToIntegerRoundsByMode()
        {
            var converter = new DoubleToIntegerConverter();
            // "RoundOff" snaps up only from .95; other fractions are truncated.
            Assert.Equal(5.0, converter.Convert(4.97, typeof(int), "RoundOff", null));
            // 4.5 has a fraction of .5, below the .95 threshold, so it is cut down to 4.
            Assert.Equal(4, converter.Convert(4.5, typeof(int), "RoundOff", null));
            // "RoundOffValue" rounds to even; no parameter truncates toward zero.
            Assert.Equal(2.0, converter.Convert(2.5, typeof(int), "RoundOffValue", null));
            // Truncation gives -3 here, where rounding down would give -4.
            Assert.Equal(-3, converter.Convert(-3.9, typeof(int), null, null));
            // A null value comes back as null instead of throwing.
            Assert.Null(converter.Convert(null, typeof(int), null, null));
        }

        [Fact]
        public void OnlyOrientationVectorLabelGivesFalse()
        {
            var converter = new Torneno.UserinterfaceUtil.StringToBoolConverter();
            // Only the exact-case label gives false, because the lowercase spelling on the next
            // line and a null value both give true.
            Assert.Equal(false, converter.Convert("By Orientation Vector", typeof(bool), null, null));
            Assert.Equal(true, converter.Convert("by orientation vector", typeof(bool), null, null));
            Assert.Equal(true, converter.Convert(null, typeof(bool), null, null));
        }

        [Fact]
        public void FreeboardIndexesFollowTheShipTypeOfTheCurrentDraft()
        {
            IValueConverter converter = new FreeBoardTypeToIndex();
            // The converter reads this static model, so the test keeps the model it found and
            // restores it in the finally block.
            var saved = CommonService._caseDetailJsonModel;
            try
            {
                var caseDetail = new CaseDetailJsonModel();
                caseDetail.drafts.Add(new DraftJsonModel { shipStructure = new ShipStructureJsonModel { shipType = "Tanker" } });
                CommonService._caseDetailJsonModel = caseDetail;
                // In the tanker list T sits at index 2.
                Assert.Equal(2, converter.Convert(FreeboardType.T, typeof(int), null, null));
                // SDC is not in the tanker list and gives -1, and ConvertBack below turns -1 back
                // into SDC, so the round trip keeps the value.
                Assert.Equal(-1, converter.Convert(FreeboardType.SDC, typeof(int), null, null));
                Assert.Equal(FreeboardType.WNIA, converter.ConvertBack(1, typeof(FreeboardType), null, null));
                Assert.Equal(FreeboardType.SDC, converter.ConvertBack(-1, typeof(FreeboardType), null, null));

                // Changing the ship type on the same draft object switches the list the next
                // Convert uses, which shows the converter looks up the draft on every call.
                caseDetail.drafts[0].shipStructure.shipType = "BulkCarrier";
                Assert.Equal(3, converter.Convert(FreeboardType.SDCsR, typeof(int), null, null));
                // A freeboard type no list offers falls back to the first entry.
                Assert.Equal(0, converter.Convert(FreeboardType.TypeA, typeof(int), null, null));
            }
            finally
            {
                CommonService._caseDetailJsonModel = saved;
            }
        }

        [Fact]
        public void RadioButtonsShareOneInputType()
        {
            var converter = new BMInputTypeToBooleanConverter();
            // The parameter names the input type this button stands for, and Convert gives true
            // only when the bound value matches it.
            Assert.Equal(true, converter.Convert(BMInputType.EC, typeof(bool?), "EC", null));
            Assert.Equal(false, converter.Convert(BMInputType.MS, typeof(bool?), "EC", null));
            // Checking a button sends that button's parameter type back to the source.
            Assert.Equal(BMInputType.MS, converter.ConvertBack(true, typeof(BMInputType), "MS", null));
            // An unchecked button writes nothing the source can take; a null value leaves the
            // buttons as they are.
            Assert.Equal(false, converter.ConvertBack(false, typeof(BMInputType), "MS", null));
            // Binding.DoNothing makes WPF keep the target's current value.
            Assert.Same(Binding.DoNothing, converter.Convert(null, typeof(bool?), "MS", null));
        }

        [Fact]
        public void ListIndexOfAFlagGoesBackToThatFlag()
        {
            // Without a parameter true is index 0 and false index 1, both ways.
            var converter = new BoolToIndexConverter();
            // True maps to index 0 and false to index 1, so ConvertBack of 0 and 1 gives the flags
            // back in the same order.
            Assert.Equal(0, converter.Convert(true, typeof(int), null, null));
            Assert.Equal(true, converter.ConvertBack(0, typeof(bool), null, null));
            Assert.Equal(false, converter.ConvertBack(1, typeof(bool), null, null));
        }

        [Fact]
        public void TabsShowForTheirShipAndInputType()
        {
            // The ship type lives on a shared application context, so the test saves it here and
            // restores it in the finally block.
            var saved = CommonAppContext.Current.ShipType;
            try
            {
                var tab = new ShipTypetoTabVisibilityConverter();
                // A tanker project holds DHOTWithCorr (or DHOTWithoutCorr): the tab shows for it.
                CommonAppContext.Current.ShipType = ShipType.DHOTWithCorr;
                // The bound value is null in both calls, so the result depends only on the ship
                // type set just before each call.
                Assert.Equal(Visibility.Visible, tab.Convert(null, typeof(Visibility), null, null));
                CommonAppContext.Current.ShipType = ShipType.None;
                Assert.Equal(Visibility.Collapsed, tab.Convert(null, typeof(Visibility), null, null));
            }
            finally
            {
                CommonAppContext.Current.ShipType = saved;
            }

            var input = new BMInputTypeToVisibiltyConverter();
            // The tab shows only when the parameter names the bound input type, and "MS" against
            // EC collapses it.
            Assert.Equal(Visibility.Visible, input.Convert(BMInputType.EC, typeof(Visibility), "EC", null));
            Assert.Equal(Visibility.Collapsed, input.Convert(BMInputType.EC, typeof(Visibility), "MS", null));
            // A target that is no Visibility collapses the tab.
            Assert.Equal(Visibility.Collapsed, input.Convert(BMInputType.EC, typeof(string), "EC", null));
        }

        [Fact]
        public void FontColoursComeFromTheSettings()
        {
            IValueConverter byInput = new InputTypeToFontColor();
            // Colours come back as ARGB hex strings, here orange for IE and red for IS.
            Assert.Equal("#FFFFA500", byInput.Convert(EnumInputType.IE, typeof(string), null, null));
            Assert.Equal("#FFFF0000", byInput.Convert(EnumInputType.IS, typeof(string), null, null));
            // Input types without a colour of their own get the default white font.
            Assert.Equal("#FFFFFFFF", byInput.Convert(EnumInputType.UserInput, typeof(string), null, null));

            IValueConverter byNode = new InputTypeToFontColorGeometry();
            // The parameter picks the axis: YLcgNode is black for "Y" and blue for "Z", while
            // Freeform falls back to white.
            Assert.Equal("#FF000000", byNode.Convert(NodeType.YLcgNode, typeof(string), "Y", null));
            Assert.Equal("#FF0000FF", byNode.Convert(NodeType.YLcgNode, typeof(string), "Z", null));
            Assert.Equal("#FFFFFFFF", byNode.Convert(NodeType.Freeform, typeof(string), "Y", null));
        }

        [Fact]
        public void NotApplicableShowsAsAnEmptyEntry()
        {
            var position = new CompartmentPositionToIndexConverter();
            // NotApplicable becomes an empty string so the list shows a blank entry, and other
            // positions pass through unchanged.
            Assert.Equal("", position.Convert(CompartmentPosition.NotApplicable, typeof(object), null, null));
            Assert.Equal(CompartmentPosition.Port, position.Convert(CompartmentPosition.Port, typeof(object), null, null));
            // A cleared selection is kept as NotApplicable, any other value as it comes.
            Assert.Equal(CompartmentPosition.NotApplicable, position.ConvertBack(null, typeof(CompartmentPosition), null, null));
            Assert.Equal(CompartmentPosition.Port, position.ConvertBack(CompartmentPosition.Port, typeof(CompartmentPosition), null, null));
            // This converter gives null rather than an empty string for NotApplicable.
            Assert.Null(new ContentToIndexConverter().Convert(ContentType.NotApplicable, typeof(object), null, null));
        }

        [Fact]
        public void CorrugationFlangeAndRadiusInputsEnableEachOther()
        {
            // A flange width enables the flange input and a radius disables the radius input, so
            // a corrugation takes one or the other; an unset value enables neither.
            var flange = new LCBFlangeEnableConverter();
            var radius = new LCBRadiusEnableConverter();
            // A width of 120 enables the flange input and disables the radius input.
            Assert.Equal(true, flange.Convert(120.0, typeof(bool), null, null));
            Assert.Equal(false, radius.Convert(120.0, typeof(bool), null, null));
            Assert.Equal(false, flange.Convert(0.0, typeof(bool), null, null));
            // Zero counts as no flange width even when it comes as the string "0", so the radius
            // input stays enabled.
            Assert.Equal(true, radius.Convert("0", typeof(bool), null, null));
            // DependencyProperty.UnsetValue and null both give false.
            Assert.Equal(false, flange.Convert(DependencyProperty.UnsetValue, typeof(bool), null, null));
            Assert.Equal(false, radius.Convert(null, typeof(bool), null, null));
        }

        [Fact]
        public void LegendTitleIsTheFirstSeriesScenario()
        {
            var converter = new LegendTitleParameterConverter();
            var seagoing = new ObservableCollection<CsrsChartModel> { new CsrsChartModel(0, 1) { ScenarioName = "Seagoing" } };
            var harbour = new ObservableCollection<CsrsChartModel> { new CsrsChartModel(0, 1) { ScenarioName = "Harbour" } };
            var empty = new ObservableCollection<CsrsChartModel>();
            // The title is the ScenarioName of the first item in the first collection that has any
            // items.
            Assert.Equal("Seagoing", converter.Convert(new object[] { seagoing, harbour }, typeof(string), null, null));
            // The empty first collection is skipped, so the title comes from the second one.
            Assert.Equal("Harbour", converter.Convert(new object[] { empty, harbour }, typeof(string), null, null));
            // When every collection is empty the title is string.Empty.
            Assert.Equal(string.Empty, converter.Convert(new object[] { empty, empty }, typeof(string), null, null));

            var zero = new ZeroToNullMultiConverter();
            // The first value is the text and the second is the input type: "0" is blanked for LM
            // but kept as "0" for UserInput.
            Assert.Equal("", zero.Convert(new object[] { "0", EnumInputType.LM }, typeof(string), null, null));
            Assert.Equal("0", zero.Convert(new object[] { "0", EnumInputType.UserInput }, typeof(string), null, null));
            // An unset first value makes the converter return Binding.DoNothing, so the target
            // keeps what it shows.
            Assert.Same(Binding.DoNothing, zero.Convert(new[] { DependencyProperty.UnsetValue, EnumInputType.LM }, typeof(string), null, null));
        }
    }
}
