using System;
using System.Linq;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// Fixed-value version of the table. Range points are checked before the ordinary points, so a
    /// matching cut-off always takes precedence over interpolation.
    /// </summary>
    public class LinearInterpolation
    {
        public LinearInterpolation()
        {
            m_InterpolationList = new System.Collections.ArrayList();
            m_InterpolationListRange = new System.Collections.ArrayList();
        }
        private System.Collections.ArrayList m_InterpolationList;
        private System.Collections.ArrayList m_InterpolationListRange;

        private struct XYPairDelegate
        {
            public double X;
            public double Y;
        }

        private struct XYPairRangeDelegate
        {
            public double X;
            public double Y;
            /// <summary>
            /// True means the point applies to any X at or below its own X, and false means it
            /// applies to any X at or above it.
            /// </summary>
            public bool isBelowRange;
        }

        /// <summary>
        /// Add another point to our list of points.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="isBelowRange"></param>
        public void SetXYValue(double x, double y, bool isBelowRange)
        {
            XYPairRangeDelegate xyPair;
            xyPair.X = x;
            xyPair.Y = y;
            xyPair.isBelowRange = isBelowRange;
            m_InterpolationListRange.Add(xyPair);
        }

        /// <summary>
        /// Add another point to our list of points.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void SetXYValue(double x, double y)
        {
            XYPairDelegate xyPair;
            xyPair.X = x;
            xyPair.Y = y;
            m_InterpolationList.Add(xyPair);
        }
        // Other form the rule formulas call for SetXYValue.
        public void AddPointsFxY(double x, double y) => SetXYValue(x, y);
        /// <summary>
        /// An end point of the table: the value beyond it (below it, or above it), and a point the
        /// interpolation next to it runs to.
        /// </summary>
        public void AddPointsFxY(double x, double y, bool isBelowRange)
        {
            SetXYValue(x, y, isBelowRange);
            SetXYValue(x, y);
        }
        /// <summary>
        /// Lookup a Y value given an X value. If the X value is not in the list of points, linear interpolation is
        /// used, using the nearest X values above and below to lookup the corresponding Y values used in the interpolation.
        /// </summary>
        /// <param name="xInterpolateValue"></param>
        /// <returns></returns>
        public double LookUp(double xInterpolateValue)
        {
            double result = 0;
            //temp value this needs to be a double for if we want to compare reals.
            double xValueBelow = 0;
            double yValueBelow = 0;

            //new variables for the current point
            double xValueCurrent = 0;
            double yValueCurrent = 0;
            //check the values that have been outside of the range.
            foreach (XYPairRangeDelegate xyValue in m_InterpolationListRange)
            {
                xValueCurrent = xyValue.X;
                yValueCurrent = xyValue.Y;

                // The first range point in insertion order that matches wins, so overlapping
                // cut-offs depend on the order they were added.
                if (xValueCurrent >= xInterpolateValue && xyValue.isBelowRange)
                {
                    return yValueCurrent;
                }
                else if (xValueCurrent <= xInterpolateValue && !xyValue.isBelowRange)
                {
                    return yValueCurrent;
                }
            }
            foreach (XYPairDelegate xyValue in m_InterpolationList)
            {
                xValueCurrent = xyValue.X;
                yValueCurrent = xyValue.Y;

                // Ordinary points must be added in ascending X order, because the nearest lower
                // point is simply the last one seen below the target.
                if (xValueCurrent < xInterpolateValue)
                {
                    xValueBelow = xValueCurrent;
                    yValueBelow = yValueCurrent;
                }
                else
                {
                    // Below the first point, interpolation runs from (0, 0). Above the last point,
                    // or with no points, the result is 0. Range points are the way to cover those
                    // regions.
                    result = (xValueCurrent == xInterpolateValue) ? yValueCurrent :
                    LinearInterPolation(xValueBelow, xValueCurrent, yValueBelow, yValueCurrent, xInterpolateValue);
                    break;
                }
            }
            return result;
        }
        private double LinearInterPolation(double x1, double x3, double y1, double y3, double x2)
        {
            return (x2 - x1) * (y3 - y1) / (x3 - x1) + y1;
        }


        /// <summary>Adds a point (x, y) to the table, as the ultimate strength's minimum still water moment table is built.</summary>
        public void AddMinMaxXY(double x, double y) => SetXYValue(x, y);
        public double Calculate(double x) => LookUp(x);
    }
}
