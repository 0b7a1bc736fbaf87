using System.Collections.Generic;

namespace Csrs.Common
{
    /// <summary>
    /// Set script to the unit so that subscript and superscript can be displaying in the application
    /// Example:
    /// Unit_Scripts => { "m2" , "<S>m</S><P>2</P>" }
    /// </summary>
    public partial class UnitLabels
    {
        /// <summary>
        /// The static constructor assigns a fresh dictionary, so this initializer's instance is
        /// always replaced before first use.
        /// </summary>
        public static Dictionary<string, string> Unit_Scripts = new Dictionary<string, string>();
        static UnitLabels()
        {
            // Keys match by exact string under the default comparer, so "CM2" or " cm2" finds no
            // entry.
            Unit_Scripts = new Dictionary<string, string>()
            {
                { "cm", "<S>cm</S>" },
                { "cm2", "<S>cm</S><P>2</P>" },
                { "cm4", "<S>cm</S><P>4</P>" },
                { "cm6", "<S>cm</S><P>6</P>" }

            };
        }
    }
}
