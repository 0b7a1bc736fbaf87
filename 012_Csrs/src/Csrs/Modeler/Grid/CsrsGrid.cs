using devDept.Eyeshot;
using devDept.Geometry;
using OpenGL;
using Csrs.Modeler.Structures;
using System;
using System.Drawing;

namespace Csrs.Modeler.Grid
{
    internal partial class CsrsGrid : devDept.Eyeshot.Grid
    {
        /// <summary>
        /// 
        ///   BottomRight(1134,793)
        ///   |
        ///   |
        ///   |                     _______________________
        ///   |                    | Left (0,0)            |
        ///   |                    |                       |
        ///   |                    |                       |
        ///   |                    |                       |
        ///   |                    |                       |
        ///   |                    |                       |
        ///   |                    |                       |
        ///   |                    |_______________________|
        ///                               
        /// </summary>

        private Point3D m_left;
        /// <summary>
        /// Holds the world point under the viewport's bottom-right screen corner, found by
        /// ScreenToWorld.
        /// </summary>
        private Point3D m_bottom;
        private Point m_bottomRight;

        public CsrsGrid(Viewport _viewport)
        {
            // The viewport is assigned before Initialize here, and after it in the other
            // constructor; Initialize does not read it.
            m_viewPort = _viewport;
            Initialize();
        }

        public CsrsGrid(Plane plane, Viewport _viewport)
        {
            Initialize();
            m_viewPort = _viewport;
            // A null plane keeps the YZ plane set by Initialize.
            if (plane != null)
            {
                Plane = plane;
            }
        }

        /// <summary>
        /// View port
        /// </summary>
        private Viewport m_viewPort { get; set; }

        /// <summary>
        /// Helper property for the grid step
        /// </summary>
        public double GridStep { get; set; }

        /// <summary>
        /// Grid base plane
        /// </summary>
        public Plane GridPlane { get => base.Plane; set => base.Plane = value; }

        /// <summary>
        /// Main method for drawing athe grid
        /// </summary>
        /// <param name="useVertexArrays"></param>
        protected override void Draw(bool useVertexArrays)
        {
            CsrsRange horizontal;
            horizontal = new CsrsRange();

            CsrsRange vertical;
            vertical = new CsrsRange();

            m_left = new Point3D(0, 0);
            // The viewport size, taken as a point, is its bottom-right corner in client
            // coordinates.
            m_bottomRight = new Point(m_viewPort.Size);

            /// Getting world x and y coordinates equal to left and bottom
            /// corners of the viewport client area.
            ///

            /// Screen(0.0) point projected to world pln
            if (m_viewPort.ScreenToWorld(m_viewPort.Location, Plane, out m_left) &&
                m_viewPort.ScreenToWorld(m_bottomRight, Plane, out m_bottom))
            {
                // When either corner projection fails both ranges stay at zero length, so
                // DrawGridLines returns without drawing.
                CalculateRanges(ref m_left, ref m_bottom, ref horizontal, ref vertical);
            }

            /// The origin of the work base XY.
            Point2D origFlipped = m_viewPort.WorldToScreen(0, 0, 0);

            // The step is recomputed every frame from the visible range, so the spacing follows
            // the zoom level.
            UpdateGridStep(horizontal, vertical);

            /// Horizontal lines
            DrawGridLines(m_viewPort, horizontal, origFlipped.X);

            /// Vertical lines
            DrawGridLines(m_viewPort, vertical, origFlipped.Y, true);

            /// Call to the base class' implementation.
            base.Draw(useVertexArrays);
        }

        /// <summary>
        /// Any parameters that need to be setup.
        /// </summary>
        private void Initialize()
        {
            // This Step is the base grid's value; the lines drawn here are spaced by GridStep
            // instead.
            Step = 1000;
            Plane = devDept.Geometry.Plane.YZ;
        }

        /// <summary>
        /// Helper function for updating grid setp
        /// </summary>
        /// <param name="horizontal"></param>
        /// <param name="vertical"></param>
        private void UpdateGridStep(CsrsRange horizontal, CsrsRange vertical)
        {
            double xStep = 0;
            double yStep = 0;

            // The arguments 4, 5, 5 and 10 pass straight to GetStep, which chooses a step for the
            // visible range.
            xStep = horizontal.FindSuitableStep(4, 5, 5, 10);
            yStep = vertical.FindSuitableStep(4, 5, 5, 10);

            /// Overriding the step value preseted by the user in order to adjust
            /// grid spacing with zooming in and out functionality.
            GridStep = yStep > xStep ? xStep : yStep;
        }

        /// <summary>
        /// Calculates the horizontal and vertical range for the grid
        /// </summary>
        /// <param name="left"></param>
        /// <param name="bottom"></param>
        /// <param name="horizontal"></param>
        /// <param name="vertical"></param>
        private void CalculateRanges(ref Point3D left, ref Point3D bottom, ref CsrsRange horizontal, ref CsrsRange vertical)
        {
            // For each plane, vertical takes the first in-plane axis from the top-left to the
            // bottom-right corner, and horizontal takes the second axis with its ends reversed.
            if (Plane == devDept.Geometry.Plane.XY)
            {
                vertical.Start = left.X;
                vertical.End = bottom.X;

                horizontal.Start = bottom.Y;
                horizontal.End = left.Y;
            }
            else if (Plane == devDept.Geometry.Plane.YZ)
            {
                vertical.Start = left.Y;
                vertical.End = bottom.Y;

                horizontal.Start = bottom.Z;
                horizontal.End = left.Z;
            }
            else if (Plane == devDept.Geometry.Plane.ZX)
            {
                vertical.Start = left.Z;
                vertical.End = bottom.Z;

                horizontal.Start = bottom.X;
                horizontal.End = left.X;
            }
            else
            {
                // For any plane other than XY, YZ or ZX, both ranges are zero length and no grid
                // lines are drawn.
                vertical.Start = vertical.End = 0;

                horizontal.Start = horizontal.End = 0;
            }
        }

        /// <summary>
        /// Method for drawing grid lines.
        /// </summary>
        /// <param name="viewport"></param>
        /// <param name="range"></param>
        /// <param name="origCoord"></param>
        /// <param name="flipped"></param>
        private void DrawGridLines(Viewport viewport, CsrsRange range, double origCoord, bool flipped = false)
        {
            // The flipped lines use the viewport width and the others use the height as the screen
            // length that maps onto the range.
            double screenLength = flipped ? m_viewPort.Size.Width : viewport.Size.Height;

            /// inputList range in world units
            double rangeLength = range.GetLength();

            /// return if there is no inputList to render
            if (0 == (float)rangeLength)
            {
                return;
            }

            double worldToScreen = screenLength / rangeLength;
            Point screenStart;
            Point screenEnd;
            Point3D worldStart;
            Point3D worldEnd;
            double end = range.End;
            double start = range.Start;

            int ndivisions = 1;
            int lessDivisions = 5;
            int dif = end >= start ? 1 : -1;

            /// Recalculate given '_step' for zooming in/out purpose.
            if (GridStep <= 0)
            {
                GridStep = range.FindSuitableStep(4, 5, 5, 10);
            }

            /// Recalculate 'end and start' for zooming in/out purpose.
            double _startEnd = GridStep;
            // Both ends are snapped down to a multiple of the step and then moved one step
            // outward, so lines also cover the partly visible cells at the edges. For example,
            // start 130 and end 970 with step 100 become 0 and 1000.
            start = _startEnd * (float)Math.Floor(start / _startEnd);
            end = _startEnd * (float)Math.Floor(end / _startEnd);
            end += _startEnd * dif;
            start -= (_startEnd * dif);

            // For a range that runs backwards, the outward shift already follows dif, and this
            // swap makes the loop run upward.
            if (end < start)
            {
                // swap coordinates
                double tmp = end;
                end = start;
                start = tmp;
            }

            screenStart = new Point(0, 0);
            screenEnd = new Point(viewport.Size);

            m_viewPort.ScreenToWorld(screenStart, Plane, out worldStart);
            m_viewPort.ScreenToWorld(screenEnd, Plane, out worldEnd);

            gl.Disable(gl.LIGHTING);
            gl.LineStipple(1, 0xAAAA);
            gl.Enable(gl.LINE_STIPPLE);

            // The dotted pass splits each step into five minor lines, and the solid pass then
            // draws one line per step over them.
            DrawLines_Gl(start, end, _startEnd, worldToScreen, origCoord, Plane, worldStart, worldEnd, lessDivisions, flipped);
            gl.Disable(gl.LINE_STIPPLE);
            DrawLines_Gl(start, end, _startEnd, worldToScreen, origCoord, Plane, worldStart, worldEnd, ndivisions, flipped);
            gl.Enable(gl.LIGHTING);
        }

        /// <summary>
        /// Draws the actula lines.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="step"></param>
        /// <param name="worldToScreen"></param>
        /// <param name="origCoord"></param>
        /// <param name="plane"></param>
        /// <param name="worldStart"></param>
        /// <param name="worldEnd"></param>
        /// <param name="ndivisions"></param>
        /// <param name="flipped"></param>
        private void DrawLines_Gl(
            double start,
            double end,
            double step,
            double worldToScreen,
            double origCoord,
            Plane plane,
            Point3D worldStart,
            Point3D worldEnd,
            int ndivisions = 5,
            bool flipped = false)
        {
            // The position goes to screen units and back again, so mm_pos steps by about step /
            // ndivisions from start.
            double screenStep = step * worldToScreen;

            double pos = start;

            double screenMinorStep = screenStep / ndivisions;
            double mm_step = step / ndivisions;
            double worldPos = origCoord + (start * worldToScreen);

            if (ndivisions == 1)
            {
                gl.Color3ub(204, 204, 204);
            }
            else
            {
                gl.Color3ub(224, 224, 224);
            }

            gl.LineWidth(0.25f);
            gl.Begin(gl.LINES);

            // Because floating-point sums drift, the last line at exactly end may be left out.
            while (pos <= end)
            {
                double mm_pos = worldPos - origCoord;
                mm_pos /= worldToScreen;

                AddLine_GL(mm_pos, ref worldStart, ref worldEnd, plane, flipped);

                pos += mm_step;
                worldPos += screenMinorStep;
            }

            gl.End();
        }

        /// <summary>
        /// Add line in GL.
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="plane"></param>
        /// <param name="flipped"></param>
        private void AddLine_GL(double pos, ref Point3D start, ref Point3D end, Plane plane, bool flipped = false)
        {
            // Point3D is a reference type here, so a failed corner projection gives null and the
            // line is skipped.
            if (start == null || end == null)
            {
                return;
            }

            double x1, x2, y1, y2, z1, z2;
            x1 = x2 = y1 = y2 = z1 = z2 = 0;

            // The flipped flag swaps which axis carries pos, giving lines that run across the
            // other direction in each plane.
            if (plane == Plane.XY & flipped)
            {
                x1 = pos;
                x2 = pos;
                y1 = start.Y;
                y2 = end.Y;
            }
            else if (plane == Plane.XY)
            {
                x1 = start.X;
                x2 = end.X;
                y1 = pos;
                y2 = pos;
            }
            else if (plane == Plane.YZ & flipped)
            {
                y1 = pos;
                y2 = pos;
                z1 = start.Z;
                z2 = end.Z;
            }
            else if (plane == Plane.YZ)
            {
                y1 = start.Y;
                y2 = end.Y;
                z1 = pos;
                z2 = pos;
            }
            else if (plane == Plane.ZX & flipped)
            {
                x1 = start.X;
                x2 = end.X;
                z1 = pos;
                z2 = pos;
            }
            else if (plane == Plane.ZX)
            {
                x1 = pos;
                x2 = pos;
                z1 = start.Z;
                z2 = end.Z;
            }
            else
            {
                return;
            }

            gl.Vertex3d(x1, y1, z1);
            gl.Vertex3d(x2, y2, z2);
        }
    }
}
