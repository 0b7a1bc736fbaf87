using System;
using System.Linq;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// Table of points whose X and Y values are computed by delegates at lookup time, so one table
    /// can serve different arguments. Points must be added in ascending X order, because the lookup
    /// scans them in insertion order.
    /// </summary>
    public class LinearInterpolation<Tvalue, Texpression1, Texpression2>
    {
        public LinearInterpolation()
        {
            m_InterpolationList = new System.Collections.ArrayList();
        }

        private System.Collections.ArrayList m_InterpolationList;


        /// <summary>
        /// Store the XY point
        /// </summary>
        public struct XYPairDelegate : IEquatable<XYPairDelegate>
        {
            public XAxisFormula XFormula;
            public YAxisFormula YFormula;

            /// <summary>
            /// Can be used, e.g., to determine if a specified point is already in list.
            /// </summary>
            /// <param name="other"></param>
            /// <returns></returns>
            public bool Equals(XYPairDelegate other)
            {
                // Delegates compare equal when they have the same target and method, so two pairs
                // match only if both formulas are the same.
                if (this.XFormula != other.XFormula)
                    return false;

                return this.YFormula == other.YFormula;
            }

            /// <summary>
            /// Can be used as an hash key into a hash based collection type
            /// </summary>
            /// <returns></returns>
            public override int GetHashCode()
            {
                // XOR of the two hashes gives the same value when the formulas are swapped, which
                // only costs extra collisions because Equals still compares X with X and Y with Y.
                return this.XFormula.GetHashCode() ^ this.YFormula.GetHashCode();
            }

            /// <summary>
            /// Equality operator
            /// </summary>
            /// <param name="point1"></param>
            /// <param name="point2"></param>
            /// <returns></returns>
            public static
            bool operator ==(XYPairDelegate point1, XYPairDelegate point2)
            {
                return point1.Equals(point2);
            }

            /// <summary>
            /// Inequality operator
            /// </summary>
            /// <param name="point1"></param>
            /// <param name="point2"></param>
            /// <returns></returns>
            public static
            bool operator !=(XYPairDelegate point1, XYPairDelegate point2)
            {
                return !point1.Equals(point2);
            }

            /// <summary>
            /// Is passed object equal
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override bool Equals(object obj)
            {
                if (!(obj is XYPairDelegate))
                    return false;

                return Equals((XYPairDelegate)obj);
            }

        }

        public delegate double XAxisFormula(Tvalue xAxisArg1);
        public delegate double YAxisFormula(Tvalue yAxisArg1, Tvalue yAxisArg2, Tvalue yAxisArg3); //this will return the value we use in the interpolation

        /// <summary>
        /// Add another point to our list of points.
        /// </summary>
        /// <param name="xFormula"></param>
        /// <param name="yFormula"></param>
        public void SetXYValue(XAxisFormula xFormula, YAxisFormula yFormula)
        {
            XYPairDelegate xyPair;
            xyPair.XFormula = xFormula;
            xyPair.YFormula = yFormula;
            m_InterpolationList.Add(xyPair);
        }
        /// <summary>
        /// Lookup a Y value given an X value. If the X value is not in the list of points, linear interpolation is
        /// used, using the nearest X values above and below to lookup the corresponding Y values used in the interpolation.
        /// </summary>
        /// <param name="xInterpolateValue"></param>
        public double LookUp(double xInterpolateValue, Tvalue xAxisArg1, Tvalue yAxisArg1, Tvalue yAxisArg2, Tvalue yAxisArg3)
        {
            Double result = 0;
            //temp value this needs to be a double so we can store our independent values.
            double xValueBelow = 0;
            double yValueBelow = 0;

            //new variables for the current point
            double xValueCurrent = 0;
            double yValueCurrent = 0;
            // Every formula is evaluated for each point up to the first X at or above the target,
            // so each lookup costs one X call and one Y call per point scanned.
            foreach (XYPairDelegate xyValue in m_InterpolationList)
            {
                xValueCurrent = xyValue.XFormula(xAxisArg1);
                yValueCurrent = xyValue.YFormula(yAxisArg1, yAxisArg2, yAxisArg3);

                // Points below the target are remembered, so after the loop the last one kept is
                // the nearest point below, provided X rises through the list.
                if (xValueCurrent < xInterpolateValue)
                {
                    xValueBelow = xValueCurrent;
                    yValueBelow = yValueCurrent;
                }
                else
                {
                    // If the first point is already at or above the target, the "below" point is
                    // still (0, 0), so the result is interpolated from the origin, not clamped.
                    // For example, with a first point (2, 10) and a target of 1, the result is 5.
                    result = (xValueCurrent == xInterpolateValue) ? yValueCurrent :
                    LinearInterPolation(xValueBelow, xValueCurrent, yValueBelow, yValueCurrent, xInterpolateValue);
                    break;
                }
            }
            // If every X is below the target, or the list is empty, no branch sets the result and
            // 0 is returned.
            return result;
        }
        // Other forms the rule formulas call for SetXYValue and LookUp.
        public void AddSeries(XAxisFormula xFormula, YAxisFormula yFormula) => SetXYValue(xFormula, yFormula);
        public void AddPointsFxY(XAxisFormula xFormula, YAxisFormula yFormula) => SetXYValue(xFormula, yFormula);
        public void Add(XAxisFormula xFormula, YAxisFormula yFormula) => SetXYValue(xFormula, yFormula);
        public double CalculateYValue(double xInterpolateValue, Tvalue xAxisArg1, Tvalue yAxisArg1, Tvalue yAxisArg2, Tvalue yAxisArg3) => LookUp(xInterpolateValue, xAxisArg1, yAxisArg1, yAxisArg2, yAxisArg3);
        public static double LinearInterPolation(double x1, double x3, double y1, double y3, double x2)
        {
            // Straight line through (x1, y1) and (x3, y3), evaluated at x2. For example, with (1,
            // 10) and (3, 30) and x2 = 2, the result is 20. If x3 equals x1, the division gives
            // infinity or NaN.
            return (x2 - x1) * (y3 - y1) / (x3 - x1) + y1;
        }

    }
}
