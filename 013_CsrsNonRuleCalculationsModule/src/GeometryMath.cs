/*
 * Holds shared physical and tolerance constants and small numeric helpers: rounding to a fixed
 * number of decimals, converting between degrees and radians, and snapping a value to the nearest
 * half.
 */
namespace Csrs.NonRuleCalculationsModule
{
    using System;

    public static class GeometryMath
    {
        public static readonly double Gravity = 9.81; //Acceleration due to gravity, (g) 9.81 m/s2 
        public static readonly double Pi = Math.PI;
        public static readonly int sm_decimals = 6;
        public static readonly double sm_testTolerance = 0.000099;
        public static readonly double sm_rangeExpTableEpsilon = 0.000001;
        public static readonly double sm_Epsilon = Double.Epsilon;
        public static readonly double sm_seaDensity = 1.025; //Density of sea water, (pse) 1.025 t/m3

        static public double Round(double value, int decimals)
        {
            return Math.Round(value, decimals);
        }

        static public double Round(double value)
        {
            return Math.Round(value, sm_decimals);
        }
        public static double ToRadian(double angleDegree)
        {
            // For example, 180 degrees gives Pi and 90 degrees gives Pi/2.
            return Pi * angleDegree / 180;
        }
        public static double ToDrgree(double angleRadian)
        {
            return angleRadian * (180 / Pi);
        }

        public static double RoundOff(double value)
        {
            // The fractional part is measured from Math.Floor, so for -1.2 it is 0.8 and the
            // result is Math.Round(-1.2) = -1.
            double decimal_part = value - Math.Floor(value);
            //value >= 0.75 => round_value = 1
            // 0.25 <= value < 0.75 = > round_value = 0.5
            // value < 0.25 => round_value = 0.
            if (decimal_part >= 0.75 || decimal_part < 0.25)
            {
                return Math.Round(value);
            }
            else
            {
                // Examples: 2.3 gives 2.5, 2.8 gives 3 and 2.1 gives 2; Math.Round never sees a .5
                // tie inside these bands.
                return (value - decimal_part + 0.5);
            }
        }
    }
}
