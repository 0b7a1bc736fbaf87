/*
 * Supplies tick positions for an Infragistics chart axis: Initialize stores the visible minimum
 * and maximum, and MajorValues and MinorValues build their lists from those two fields, so they
 * rely on Initialize running first.
 */
using Infragistics.Controls.Charts;
using System.Collections.Generic;

namespace Csrs.LoadsModule.Converters
{
    public class HGLCustomTicker : TickmarkValues
    {
        protected double First;
        protected double Last;

        public HGLCustomTicker() { }

        public override void Initialize(TickmarkValuesInitializationParameters initializationParameters)
        {
            base.Initialize(initializationParameters);
            this.First = initializationParameters.VisibleMinimum;
            this.Last = initializationParameters.VisibleMaximum;
        }

        public override IEnumerable<double> MajorValues()
        {
            List<double> values = new List<double>();

            // Get the coordinate of the first division
            double w = (int)(First * 100);
            // Rounds the hundredths count up to a multiple of 5; First 0.123 gives 12, stepped to
            // 15, so the first tick is 0.15. The cast truncates, so 0.151 gives 15 and a first
            // tick of 0.15.
            while ((w % 5) != 0)
            {
                w++;
                if ((w % 5) == 0)
                    break;
            }
            w = w / 100;

            // Calculate all the other divisions and add them to the ticker result
            for (double d = w; d <= Last; d += 0.05)
            {
                values.Add(d);
            }

            // Return all the calculated divisions
            return values;
        }

        public override IEnumerable<double> MinorValues()
        {
            // Minor ticks are just the two edges of the visible range.
            return new List<double> { First, Last };
        }
    }
}
