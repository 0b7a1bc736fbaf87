using Csrs.LoadsModule.Converters;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 010 loads module pieces that run without WPF.
    /// </summary>
    public class LoadsTests
    {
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
    }
}
