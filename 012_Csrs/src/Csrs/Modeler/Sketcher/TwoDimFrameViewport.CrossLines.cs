/*
 * Draws the cross-line pattern between two neighbouring segments in the 2D frame view. From each
 * endpoint of the previous and current segments, a short line runs inward. A fifth line joins the
 * two start points. All five lines are placed on the given layer and cannot be selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for TwoDimFrameViewport.xaml
    /// </summary>
    public partial class TwoDimFrameViewport
    {
        /// <summary>
        /// The four inward lines share the same step sizes: horizontal step = (currentStart.X −
        /// prevStart.X) / k and vertical step = (prevEnd.Y − prevStart.Y) / k. Start-side lines
        /// step up from prevStart.Y and end-side lines step down from prevEnd.Y, while
        /// previous-side lines move right and current-side lines move left. The inner ends set only
        /// X and Y, leaving Z unset.
        /// </summary>
        void CreateCrossLines(Point3D currentStart, Point3D currentEnd,
            Point3D prevStart, Point3D prevEnd, int bhdID, Layer bhdLayer)
        {
            Line firstCrossLine, secondCrossLine, thirdCrossLine, fourthCrossLine;
            // k is 3 when bhdID is 2. For example, with prev (0,0)–(0,9) and current (6,0)–(6,9),
            // the lines are (0,0)→(2,3), (6,0)→(4,3), (0,9)→(2,6) and (6,9)→(4,6).
            if (bhdID == 2)
            {
                firstCrossLine = new Line(prevStart, new Point3D {
                    X = prevStart.X + (currentStart.X - prevStart.X) / 3,
                    Y = prevStart.Y + (prevEnd.Y - prevStart.Y) / 3
                });
                secondCrossLine = new Line(currentStart, new Point3D {
                    X = currentStart.X - (currentStart.X - prevStart.X) / 3,
                    Y = prevStart.Y + (prevEnd.Y - prevStart.Y) / 3
                });
                thirdCrossLine = new Line(prevEnd, new Point3D {
                    X = prevEnd.X + (currentStart.X - prevStart.X) / 3,
                    Y = prevEnd.Y - (prevEnd.Y - prevStart.Y) / 3
                });
                fourthCrossLine = new Line(currentEnd, new Point3D {
                    X = currentEnd.X - (currentStart.X - prevStart.X) / 3,
                    Y = prevEnd.Y - (prevEnd.Y - prevStart.Y) / 3
                });
            }
            else
            {
                // For any other bhdID, k is 2.5, so each line reaches 40% of the gap instead of a
                // third.
                firstCrossLine = new Line(prevStart, new Point3D {
                    X = prevStart.X + (currentStart.X - prevStart.X) / 2.5,
                    Y = prevStart.Y + (prevEnd.Y - prevStart.Y) / 2.5
                });
                secondCrossLine = new Line(currentStart, new Point3D {
                    X = currentStart.X - (currentStart.X - prevStart.X) / 2.5,
                    Y = prevStart.Y + (prevEnd.Y - prevStart.Y) / 2.5
                });
                thirdCrossLine = new Line(prevEnd, new Point3D {
                    X = prevEnd.X + (currentStart.X - prevStart.X) / 2.5,
                    Y = prevEnd.Y - (prevEnd.Y - prevStart.Y) / 2.5
                });
                fourthCrossLine = new Line(currentEnd, new Point3D {
                    X = currentEnd.X - (currentStart.X - prevStart.X) / 2.5,
                    Y = prevEnd.Y - (prevEnd.Y - prevStart.Y) / 2.5
                });
            }

            // This line joins the two start points, closing the pattern along the start side.
            var fifthCrossLine = new Line(currentStart, prevStart);
            // Each line is regenerated with a 0.01 tolerance before it is added to the view.
            firstCrossLine.Regen(0.01);
            secondCrossLine.Regen(0.01);
            thirdCrossLine.Regen(0.01);
            fourthCrossLine.Regen(0.01);
            fifthCrossLine.Regen(0.01);
            // Every line is added on the layer whose index matches bhdLayer in the view's layer
            // collection.
            m_frame2dView.Entities.Add(firstCrossLine, m_frame2dView.Layers.IndexOf(bhdLayer));
            m_frame2dView.Entities.Add(secondCrossLine, m_frame2dView.Layers.IndexOf(bhdLayer));
            m_frame2dView.Entities.Add(thirdCrossLine, m_frame2dView.Layers.IndexOf(bhdLayer));
            m_frame2dView.Entities.Add(fourthCrossLine, m_frame2dView.Layers.IndexOf(bhdLayer));
            m_frame2dView.Entities.Add(fifthCrossLine, m_frame2dView.Layers.IndexOf(bhdLayer));
            // Turning off selection keeps these lines from being picked in the view.
            firstCrossLine.Selectable = false;
            secondCrossLine.Selectable = false;
            thirdCrossLine.Selectable = false;
            fourthCrossLine.Selectable = false;
            fifthCrossLine.Selectable = false;
        }
    }
}
