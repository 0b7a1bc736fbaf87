using Csrs.CustomControls;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 003 Frames: a range of frame numbers with a frame spacing, and the lengths along it.
    /// </summary>
    public class CustomControlsTests
    {
        [Fact]
        public void FramesMapNumbersToLengthsAndBack()
        {
            var frames = Frames.CreateFrames(4, 10, 0.5);
            Assert.True(frames.IsValid());
            Assert.Equal(3.0, frames.GetLength());
            Assert.Equal(1.0, frames.GetLengthOfFrame(6));
            Assert.Equal(-1, frames.GetLengthOfFrame(10));   // the end frame is outside the range

            Assert.Equal(6, frames.GetFrameNumberOfLength(1.25, out double offset));
            Assert.Equal(0.25, offset, 10);

            // Negative start frames count back from the end frame.
            var aft = Frames.CreateFrames(-6, 0, 0.5);
            Assert.Equal(-3, aft.GetFrameNumberOfLength(1.25, out offset));
            Assert.Equal(0.25, offset, 10);
        }

        [Fact]
        public void InvalidFramesGiveNoLengths()
        {
            Assert.False(Frames.CreateFrames(5, 5, 1).IsValid());
            Assert.False(Frames.CreateFrames(6, 5, 1).IsValid());
            Assert.False(Frames.CreateFrames(1, 5, 0).IsValid());
            Assert.Equal(0, Frames.CreateFrames(6, 5, 1).GetLength());
            Assert.Equal(0, Frames.CreateFrames(1, 5, 1).GetFrameNumberOfLength(4.5, out double offset));
            Assert.Equal(0, offset);
        }
    }
}
