/*
 * Builds a legend that pairs each input value with a palette colour in list order, then uses that
 * value-to-colour map as the rendering information. The constructor's order matters:
 * CalculateRenderingInformation reads LegendInformation, so it must follow
 * CalculateLegendInformation, and font sizing runs last.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Csrs.Modeler.Legend
{
    internal class TextLegend : CustomColorLegend
    {
        /// <summary>
        /// constructor for text legends 
        /// </summary>
        /// <param name="Start"></param>
        /// <param name="End"></param>
        /// <param name="Values"></param>
        /// <param name="width"></param>
        public TextLegend(int Start, int End, List<object> Values, int width, EnumInputValidation EnumSelectedValue) : base(Start, End, EnumSelectedValue)
        {
            CalculateLegendInformation(Values);
            CalculateRenderingInformation();
            CalculateAndSetFontSize(width);
        }
        /// <summary>
        /// calculate legend to be rendered
        /// </summary>
        /// <param name="Values"></param>
        protected override void CalculateLegendInformation(List<object> Values)
        {
            List<Color> colours = null;
            // The palette is trimmed to Values.Count only when it is strictly larger. Otherwise
            // m_IsColorRangeExceeded is set and the whole palette is kept, so 8 colours with 8
            // values still sets the flag although every value gets a colour.
            if (ColorProvider.GetColors().Count > Values.Count)
            {
                colours = ColorProvider.GetColors().GetRange(0, Values.Count);
            }
            else
            {
                m_IsColorRangeExceeded = true;
                colours = ColorProvider.GetColors().GetRange(0, ColorProvider.GetColors().Count);
            }

            for (int i = 0; i < Values.Count; i++)
            {
                if (EnumSelectedValue)
                {
                    // Values whose index lies past the palette get black; within it, a zero or
                    // empty value gets red in place of its slot colour.
                    if (i < colours.Count)
                    {
                        // Equals on the boxed value matches only a double equal to zero, so an int
                        // 0 or the string "0" takes its palette colour instead.
                        if (Values.ElementAt(i).Equals(double.Parse("0.000")))
                        {
                            LegendInformation.Add(Values.ElementAt(i), Color.Red);
                        }
                        else
                        {
                            LegendInformation.Add(Values.ElementAt(i), colours.ElementAt(i));
                        }
                    }
                    else
                    {
                        LegendInformation.Add(Values.ElementAt(i), Color.Black);
                    }
                }
                else
                {
                    if (i < colours.Count)
                    {
                        // In this branch the value that gets red is the empty string.
                        if (Values.ElementAt(i).Equals(string.Empty))
                        {
                            LegendInformation.Add(Values.ElementAt(i), Color.Red);
                        }
                        else
                        {
                            LegendInformation.Add(Values.ElementAt(i), colours.ElementAt(i));
                        }
                    }
                    else
                    {
                        LegendInformation.Add(Values.ElementAt(i), Color.Black);
                    }
                }
            }
        }
        /// <summary>
        /// Draw the legend
        /// </summary>
        protected override void CalculateRenderingInformation()
        {
            // Rendering uses the map built above directly, with no separate text labels.
            m_RenderingInfo = LegendInformation;
        }
    }
}
