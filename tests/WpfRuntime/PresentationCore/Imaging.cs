// Test-only stand-in for PresentationCore's bitmap types the report charts save their images with
// (a bitmap of pixels, its frame, the JPEG encoder); loaded under Mono in place of PresentationCore.
// The encoder writes the pixels as a JPEG file through System.Drawing.
using System.Collections.Generic;
using System.IO;

namespace System.Windows.Media
{
    public struct PixelFormat
    {
        internal PixelFormat(int bitsPerPixel) { BitsPerPixel = bitsPerPixel; }

        public int BitsPerPixel { get; }
    }

    public static class PixelFormats
    {
        public static PixelFormat Bgr32 => new PixelFormat(32);

        public static PixelFormat Pbgra32 => new PixelFormat(32);
    }
}

namespace System.Windows.Media.Imaging
{
    public sealed class BitmapPalette
    {
    }

    /// <summary>A bitmap of 32-bit BGR pixels.</summary>
    public abstract class BitmapSource
    {
        public int PixelWidth { get; protected set; }

        public int PixelHeight { get; protected set; }

        /// <summary>
        /// One int per pixel, row by row: pixel (x, y) sits at y * PixelWidth + x, so in a 4-wide
        /// bitmap (1, 2) is index 9.
        /// </summary>
        internal int[] Pixels { get; set; }

        public static BitmapSource Create(int pixelWidth, int pixelHeight, double dpiX, double dpiY, PixelFormat pixelFormat, BitmapPalette palette, Array pixels, int stride)
        {
            // Bytes are copied into a width*height int buffer, capped at the smaller size: for 2x3
            // pixels the buffer holds 6 ints (24 bytes), so a 40-byte source copies only 24 and a
            // shorter one leaves the remaining pixels zero.
            var data = new int[pixelWidth * pixelHeight];
            Buffer.BlockCopy(pixels, 0, data, 0, Math.Min(Buffer.ByteLength(pixels), data.Length * 4));
            return new Frame { PixelWidth = pixelWidth, PixelHeight = pixelHeight, Pixels = data };
        }

        /// <summary>
        /// Concrete subclass both Create methods return, since BitmapFrame is abstract.
        /// </summary>
        internal sealed class Frame : BitmapFrame
        {
        }
    }

    public abstract class BitmapFrame : BitmapSource
    {
        public static BitmapFrame Create(BitmapSource source)
        {
            // The frame shares the source's pixel array rather than copying it.
            return new BitmapSource.Frame { PixelWidth = source.PixelWidth, PixelHeight = source.PixelHeight, Pixels = source.Pixels };
        }
    }

    public abstract class BitmapEncoder
    {
        public virtual IList<BitmapFrame> Frames { get; set; } = new List<BitmapFrame>();

        /// <summary>Writes the first frame.</summary>
        public virtual void Save(Stream stream)
        {
            // At least one frame must be added before saving; only the first is written.
            BitmapFrame frame = Frames[0];
            using (var bitmap = new System.Drawing.Bitmap(frame.PixelWidth, frame.PixelHeight))
            {
                for (int y = 0; y < frame.PixelHeight; y++)
                    for (int x = 0; x < frame.PixelWidth; x++)
                        bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(255, System.Drawing.Color.FromArgb(frame.Pixels[y * frame.PixelWidth + x])));
                bitmap.Save(stream, Format);
            }
        }

        /// <summary>
        /// Subclasses choose the System.Drawing format the bitmap is saved in.
        /// </summary>
        internal abstract System.Drawing.Imaging.ImageFormat Format { get; }
    }

    public sealed class JpegBitmapEncoder : BitmapEncoder
    {
        public int QualityLevel { get; set; }

        internal override System.Drawing.Imaging.ImageFormat Format => System.Drawing.Imaging.ImageFormat.Jpeg;
    }
}
