using Csrs.UserinterfaceUtil;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 022 value converters whose Convert returns plain values.
    /// </summary>
    public class UserInterfaceUtilTests
    {
        [Fact]
        public void DoubleToIntegerRoundsByMode()
        {
            var converter = new DoubleToIntegerConverter();
            // "RoundOff" snaps up only from .95; other fractions are truncated.
            Assert.Equal(5.0, converter.Convert(4.97, typeof(int), "RoundOff", null));
            Assert.Equal(4, converter.Convert(4.5, typeof(int), "RoundOff", null));
            // "RoundOffValue" rounds to even; no parameter truncates toward zero.
            Assert.Equal(2.0, converter.Convert(2.5, typeof(int), "RoundOffValue", null));
            Assert.Equal(-3, converter.Convert(-3.9, typeof(int), null, null));
            Assert.Null(converter.Convert(null, typeof(int), null, null));
        }

        [Fact]
        public void OnlyOrientationVectorLabelGivesFalse()
        {
            var converter = new Torneno.UserinterfaceUtil.StringToBoolConverter();
            Assert.Equal(false, converter.Convert("By Orientation Vector", typeof(bool), null, null));
            Assert.Equal(true, converter.Convert("by orientation vector", typeof(bool), null, null));
            Assert.Equal(true, converter.Convert(null, typeof(bool), null, null));
        }
    }
}
