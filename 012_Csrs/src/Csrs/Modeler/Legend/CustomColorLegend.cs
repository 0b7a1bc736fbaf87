using System;
using System.Collections.Generic;
using System.Drawing;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Modeler.Legend
{
    /// <summary>
    /// Base of the colour legends of the input validation view (written from its subclasses and
    /// LegendColorDisplay): each value shown gets a colour (LegendInformation), and the legend
    /// lists its entries with their colours (m_RenderingInfo) in a font sized to its width.
    /// </summary>
    public abstract class CustomColorLegend : devDept.Eyeshot.Entities.Entity
    {
        protected CustomColorLegend(int start, int end, EnumInputValidation selectedValue)
        {
            Start = start;
            End = end;
            SelectedValue = selectedValue;
        }

        public int Start { get; }
        public int End { get; }
        public EnumInputValidation SelectedValue { get; }

        /// <summary>True for the numeric inputs (thicknesses, dimensions ...), false for the text ones (materials, names).</summary>
        protected bool EnumSelectedValue => SelectedValue != EnumInputValidation.Material;

        /// <summary>The colour of each value shown.</summary>
        public Dictionary<object, Color> LegendInformation { get; } = new Dictionary<object, Color>();

        /// <summary>The entries the legend lists, with their colours.</summary>
        protected Dictionary<object, Color> m_RenderingInfo = new Dictionary<object, Color>();
        public Dictionary<object, Color> RenderingInfo => m_RenderingInfo;

        /// <summary>Set when there are more values than colours (the rest are drawn black).</summary>
        protected bool m_IsColorRangeExceeded;
        public bool IsColorRangeExceeded => m_IsColorRangeExceeded;

        public float FontSize { get; private set; } = 8;

        protected abstract void CalculateLegendInformation(List<object> Values);
        protected abstract void CalculateRenderingInformation();

        /// <summary>A font that fits the longest entry in the legend's width (8 pt at most, 5 at least).</summary>
        protected void CalculateAndSetFontSize(int width)
        {
            int longest = 1;
            foreach (var entry in m_RenderingInfo.Keys)
                longest = Math.Max(longest, Convert.ToString(entry).Length);
            FontSize = Math.Max(5, Math.Min(8, width / (longest * 0.9f)));
        }

        /// <summary>A legend is drawn from its values; its copy is the legend itself.</summary>
        public override object Clone() => MemberwiseClone();

        /// <summary>A legend is shown in the viewport (set when the first one is added).</summary>
        public static bool SwithchedOn { get; set; }

        /// <summary>The colours the legend gives its values.</summary>
        public List<Color> BlendedColors => new List<Color>(LegendInformation.Values);

        private LegendColorDisplay m_legendDisplay;
        /// <summary>Colours the section's entities with this legend.</summary>
        internal LegendColorDisplay LegendDisplay => m_legendDisplay ?? (m_legendDisplay = new LegendColorDisplay(this));

        /// <summary>Where the legend's colour strip stands in the view (its right edge and height, after a resize).</summary>
        public int StripX { get; private set; }
        public int StripHeight { get; private set; }
        public void RePositionDiagramStripY(int x, int height)
        {
            StripX = x;
            StripHeight = height;
        }
    }

    /// <summary>The legend colours, in the order values take them.</summary>
    public static class ColorProvider
    {
        private static readonly List<Color> m_colors = new List<Color>
        {
            Color.Lime, Color.Blue, Color.Yellow, Color.Cyan, Color.Magenta, Color.DarkOrange, Color.Green, Color.Maroon,
            Color.DarkKhaki, Color.Silver, Color.PaleVioletRed, Color.GreenYellow, Color.Purple, Color.CornflowerBlue,
            Color.Olive, Color.MediumAquamarine, Color.Gray, Color.Goldenrod, Color.SandyBrown, Color.Teal
        };

        public static List<Color> GetColors() => new List<Color>(m_colors);
    }
}
