using System.Windows.Media;
using Csrs.DataModel.Entities;

namespace Torneno.UserInterfaceUtil
{
    /// <summary>
    /// The brushes of the load curve diagrams, by component and value type.
    /// </summary>
    public static class DiagramColors
    {
        /// <summary>The colour sets of the diagrams.</summary>
        public enum ColorsGroup { Enhanced }

        /// <summary>The brush of a series: black for targets, else a colour of the curve's kind, lighter before adjustment.</summary>
        public static Brush GetComponentColorBrush(ComponentNames name, ComponentValueType type, ColorsGroup group)
        {
            if (type == ComponentValueType.Target || type == ComponentValueType.Balance)
                return Brushes.Black;
            Color[] colours = { Colors.Blue, Colors.Red, Colors.Green, Colors.DarkOrange, Colors.Purple, Colors.Teal, Colors.Brown, Colors.Magenta };
            Color colour = colours[(int)name % colours.Length];
            if (type == ComponentValueType.Before || type == ComponentValueType.StillWater)
                colour = Color.FromArgb(160, colour.R, colour.G, colour.B);
            return new SolidColorBrush(colour);
        }
    }
}
