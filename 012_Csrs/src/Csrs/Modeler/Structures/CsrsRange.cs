using System;

namespace Csrs.Modeler.Structures
{
    /// <summary>
    /// A span of model coordinates shown along a ruler or grid axis; Start may lie above End.
    /// </summary>
    public class CsrsRange
    {
        public double Start { get; set; }

        public double End { get; set; }

        public double Minimum => Start;

        public double Maximum => End;

        public double Magnitude => Math.Abs(End - Start);

        public double GetLength() => Magnitude;

        /// <summary>
        /// The largest round step (1, 2 or 5 times a power of ten) that splits the range into at
        /// least minDivisions parts (at most maxDivisions when the range allows); the minor counts
        /// are the ticks the callers draw between two steps and do not change the step.
        /// </summary>
        public double FindSuitableStep(int minDivisions, int minorDivisions, int minorDivisionsAtFive, int maxDivisions)
        {
            double length = Magnitude;
            if (length <= 0 || minDivisions <= 0)
            {
                return 0;
            }
            double power = Math.Pow(10, Math.Floor(Math.Log10(length / minDivisions)));
            foreach (double factor in new[] { 5.0, 2.0, 1.0 })
            {
                double step = factor * power;
                if (length / step >= minDivisions && length / step <= Math.Max(maxDivisions, minDivisions))
                {
                    return step;
                }
            }
            return power;
        }
    }
}
