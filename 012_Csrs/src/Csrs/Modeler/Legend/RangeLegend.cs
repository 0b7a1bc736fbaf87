using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Csrs.Modeler.Legend
{
    /// <summary>
    /// Range color legend
    /// </summary>
    public class RangeLegend : CustomColorLegend
    {
        /// <summary>
        /// Each key is the lower bound and each value the upper bound of a percentage band, both
        /// inclusive; the order in which the bands are added sets their colour index.
        /// </summary>
        private readonly Dictionary<double, double> Ranges;
        /// <summary>
        /// constructor for the range legend
        /// </summary>
        /// <param name="Start"></param>
        /// <param name="End"></param>
        /// <param name="Values"></param>
        /// <param name="width"></param>
        /// <param name="EnumSelectedValue"></param>
        public RangeLegend(int Start, int End, List<object> Values, int width, EnumInputValidation EnumSelectedValue) : base(Start, End, EnumSelectedValue)
        {
            // The bands must be filled before the legend and rendering passes run, since both read
            // them by position.
            Ranges = new Dictionary<double, double>();
            SetRanges();
            CalculateLegendInformation(Values);
            CalculateRenderingInformation();
            CalculateAndSetFontSize(width);
        }
        /// <summary>
        /// Dictionary will be used to get the legend Range
        /// </summary>
        private void SetRanges()
        {
            Ranges.Add(0d, 0d);
            // The bands leave gaps between whole numbers, so 49.5 would match no band and fall
            // back to index 0.
            Ranges.Add(1d, 49d);
            Ranges.Add(50d, 50d);
            Ranges.Add(51d, 99d);
            Ranges.Add(100d, 100d);
        }

        /// <summary>
        /// Get the respective index of value
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private int GetIndex(string text)
        {
            // Values must be whole-number text; "49.5" or empty text makes this conversion throw.
            int value = Convert.ToInt32(text);
            // A value outside every band, such as 120 or -5, keeps index 0 and gets the colour of
            // the 0 % band.
            int index = 0;
            for (int i = 0; i < Ranges.Count; i++)
            {
                // The index relies on dictionary enumeration order matching insertion order, so
                // the keys and values line up by position.
                if (Ranges.Keys.ElementAt(i) <= value && Ranges.Values.ElementAt(i) >= value)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Draw the legend
        /// </summary>
        protected override void CalculateRenderingInformation()
        {
            // Assumes the provider has at least as many colours as there are bands, otherwise
            // GetRange throws.
            List<Color> colours = ColorProvider.GetColors().GetRange(0, Ranges.Count);
            for (int i = 0; i < Ranges.Count; i++)
            {
                // A band whose bounds are equal is labelled with one number, for example "50 % ",
                // and the others as a span, for example "1 - 49 % ".
                if (Ranges.Keys.ElementAt(i) == Ranges.Values.ElementAt(i))
                {
                    m_RenderingInfo.Add(Ranges.Keys.ElementAt(i).ToString() + " % ", colours.ElementAt(i));
                }
                else
                {
                    m_RenderingInfo.Add(Ranges.Keys.ElementAt(i).ToString() + " - " + Ranges.Values.ElementAt(i).ToString() + " % ", colours.ElementAt(i));
                }
            }
        }

        /// <summary>
        /// Calculate legend to be rendered
        /// </summary>
        /// <param name="Values"></param>
        protected override void CalculateLegendInformation(List<object> Values)
        {
            List<Color> colours = ColorProvider.GetColors().GetRange(0, Ranges.Count);
            for (int i = 0; i < Values.Count; i++)
            {
                /// Get respective index 
                int index = GetIndex(Values.ElementAt(i).ToString()); ;
                /// Set respective color
                LegendInformation.Add(Values.ElementAt(i), colours.ElementAt(index));
            }
        }
    }
}
