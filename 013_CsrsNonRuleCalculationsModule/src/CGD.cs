using System;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// Constants and angle helpers the rule formulas share (the values of GeometryMath).
    /// </summary>
    public static class CGD
    {
        /// <summary>Acceleration due to gravity, g, in m/s2.</summary>
        public static readonly double sm_g = 9.81;

        public static readonly double sm_pi = Math.PI;

        /// <summary>Density of sea water, in t/m3.</summary>
        public static readonly double sm_seaDensity = 1.025;

        /// <summary>Offset that makes a range expression table bound exclusive.</summary>
        public static readonly double sm_rangeExpTableEpsilon = 0.000001;

        public static double ToRadians(double angleDegree)
        {
            return Math.PI * angleDegree / 180.0;
        }

        public static double Degree2Radian(double angleDegree)
        {
            return ToRadians(angleDegree);
        }

        public static double ToDegree(double angleRadian)
        {
            return angleRadian * 180.0 / Math.PI;
        }
    }
}
