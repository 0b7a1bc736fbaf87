/*
 * Coordinate-system icon for a Modeler2DView that empties the built-in axis labels, turns the
 * arrows black and draws its own letters. The constructor renders "Z", "Y" and "X" into separate
 * 15x15 bitmaps, and the X bitmap is blank when the grid lies on the YZ plane. DrawPlain first
 * lets the base icon draw, then adds two short lines along Z and Y. It then copies each letter
 * bitmap to the screen with glDrawPixels, placed from the built-in labels' screen positions.
 */
using OpenGL;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Csrs.Modeler;
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Eyeshot.Labels;

namespace Csrs.Modeler
{
    class TornenoCoordinate : CoordinateSystemIcon
    {
        /// <summary>
        /// OpenGL pixel-format code for BGRA channel order, which matches the in-memory byte order
        /// of Format32bppArgb bitmaps.
        /// </summary>
        private const int BGRA = 0x80E1;
        /// <summary>
        /// OpenGL type code for one unsigned byte per channel.
        /// </summary>
        private const int UNSIGNED_BYTE = 0x1401;

        /// <summary>
        /// Scratch canvas: each letter is drawn on it, copied into its own bitmap, and the canvas
        /// is then cleared.
        /// </summary>
        System.Drawing.Image m_Imagetmp;

        System.Drawing.Bitmap m_BmpZ;
        System.Drawing.Bitmap m_BmpY;
        System.Drawing.Bitmap m_BmpX;

        Modeler2DView m_viewPort { get; set; }

        internal TornenoCoordinate(Modeler2DView _viewport)
       : base(_viewport)
        {
            m_Imagetmp = new System.Drawing.Bitmap(15, 15);

            System.Drawing.Graphics g;

            g = System.Drawing.Graphics.FromImage(m_Imagetmp);
            g.DrawString("Z", new Font("Arial", 8), new SolidBrush(Color.Black), new PointF(0, 0)); ;
            m_BmpZ = new System.Drawing.Bitmap(m_Imagetmp);
            // Clearing to transparent after the copy gives the next letter an empty canvas.
            g.Clear(Color.Transparent);

            g = System.Drawing.Graphics.FromImage(m_Imagetmp);
            g.DrawString("Y", new Font("Arial", 8), new SolidBrush(Color.Black), new PointF(0, 0)); ;
            m_BmpY = new System.Drawing.Bitmap(m_Imagetmp);
            g.Clear(Color.Transparent);

            g = System.Drawing.Graphics.FromImage(m_Imagetmp);
            // On a YZ grid the X axis is the plane's normal, so an empty string leaves the X
            // bitmap blank.
            if (_viewport.Grid.Plane != devDept.Geometry.Plane.YZ)
                g.DrawString("X", new Font("Arial", 8), new SolidBrush(Color.Black), new PointF(0, 0));
            else
                g.DrawString("", new Font("Arial", 8), new SolidBrush(Color.Black), new PointF(0, 0));
            m_BmpX = new System.Drawing.Bitmap(m_Imagetmp);
            // Built-in labels are emptied so only the bitmap letters appear.
            this.LabelAxisX = "";
            this.LabelAxisZ = "";
            this.LabelAxisY = "";

            this.ArrowColorX = Color.Black;
            this.ArrowColorY = Color.Black;
            this.ArrowColorZ = Color.Black;
        }

        protected override void DrawPlain()
        {
            // Label screen positions are read before base.DrawPlain runs and anchor each letter
            // below.
            Point exYZ = labelAxisZ.OnScreenPosition;
            Point exZY = labelAxisY.OnScreenPosition;
            Point exxX = labelAxisX.OnScreenPosition;
            base.DrawPlain();

            if (m_BmpZ != null)
            {
                gl.Begin(gl.LINES);
                gl.Vertex3d(0, 0, 0);
                gl.Vertex3d(0, 0, 8);
                gl.End();

                gl.Begin(gl.LINES);
                gl.Vertex3d(0, 0, 0);
                gl.Vertex3d(0, 8, 0);
                gl.End();

                gl.MatrixMode(gl.MODELVIEW);
                // Resetting the model-view matrix keeps the icon's rotation from moving the raster
                // positions below; depth testing is off so the letters are not hidden.
                gl.LoadIdentity();
                gl.Disable(gl.DEPTH_TEST);
                // The Z letter is placed at x 0, 40 units below the Z label's screen y.
                gl.RasterPos2f(0, exYZ.Y - 40);
                Rectangle rect = new Rectangle(0, 0, 10, 10);
                // LockBits exposes the pixels as 32-bit ARGB, which the BGRA and unsigned-byte
                // codes read byte for byte.
                BitmapData data = m_BmpZ.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                // A y zoom of -1 flips the rows, because the bitmap stores rows top-down while
                // glDrawPixels draws upward from the raster position.
                gl.PixelZoom(1.0f, -1.0f);
                // Blending is turned on only while the pixels are drawn, so the alpha channel
                // takes effect under the current blend function.
                gl.Enable(gl.BLEND);
                gl.DrawPixels(m_BmpZ.Width, m_BmpZ.Height, BGRA, UNSIGNED_BYTE, data.Scan0);
                gl.Disable(gl.BLEND);
                gl.PixelZoom(1, 1);
                // The bits are unlocked only after glDrawPixels has read from Scan0.
                m_BmpZ.UnlockBits(data);
                // The Y letter is offset by its label's x distance from the Z label, 50 units
                // below the Y label's screen y.
                gl.RasterPos2f(exZY.X - exYZ.X, exZY.Y - 50);
                rect = new Rectangle(0, 0, 10, 10);
                data = m_BmpY.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                gl.PixelZoom(1.0f, -1.0f);
                gl.Enable(gl.BLEND);
                gl.DrawPixels(m_BmpY.Width, m_BmpY.Height, BGRA, UNSIGNED_BYTE, data.Scan0);
                gl.Disable(gl.BLEND);
                gl.PixelZoom(1, 1);
                m_BmpY.UnlockBits(data);

                gl.RasterPos2f(exxX.X - exYZ.X, exxX.Y - 50);
                rect = new Rectangle(0, 0, 10, 10);
                data = m_BmpX.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                gl.PixelZoom(1.0f, -1.0f);
                gl.Enable(gl.BLEND);
                // Both bitmaps are copies of the same 15x15 canvas, so the Y bitmap's size also
                // fits the X bitmap.
                gl.DrawPixels(m_BmpY.Width, m_BmpY.Height, BGRA, UNSIGNED_BYTE, data.Scan0);
                gl.Disable(gl.BLEND);
                gl.PixelZoom(1, 1);
                m_BmpX.UnlockBits(data);

                // Depth testing is turned back on for whatever is drawn after the icon.
                gl.Enable(gl.DEPTH_TEST);
            }
        }

        /// <summary>
        /// Adds nothing to the base drawing; the custom letters come from DrawPlain.
        /// </summary>
        public override void Draw()
        {
            base.Draw();
        }
    }

 

}
