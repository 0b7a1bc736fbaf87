// Stand-in for the native rule engine's panel store: the panels the panel automation makes from
// the FE data it holds (one plate panel per shell element, the beam elements as stiffeners),
// their attribute rows ('|'-separated, panel type first, then the panel id) and the openings
// built on them.
using System.Collections.Generic;

namespace CSRS.DAC
{
    public static class PanelDb
    {
        /// <summary>Attribute row of each panel by panel id.</summary>
        public static readonly SortedDictionary<int, string> Panels = new SortedDictionary<int, string>();

        /// <summary>Stiffener rows: id and element.</summary>
        public static readonly List<string> Stiffeners = new List<string>();

        /// <summary>Openings by opening id: the panels they lie on.</summary>
        public static readonly SortedDictionary<int, List<int>> Openings = new SortedDictionary<int, List<int>>();

        /// <summary>The tolerance the panels were generated with.</summary>
        public static double Tolerance;

        /// <summary>Makes the panels of the FE data: an EPP panel of each shell element (with its thickness), a stiffener of each beam; 0 (done).</summary>
        public static int Generate(FeData data, double tolerance)
        {
            Panels.Clear();
            Stiffeners.Clear();
            Openings.Clear();
            Tolerance = tolerance;
            foreach (KeyValuePair<int, int> element in data.ElementTypes)
            {
                if (element.Value == 1)
                    Stiffeners.Add(Stiffeners.Count + 1 + "|" + element.Key);
                else if (element.Value > 1)
                    Panels[element.Key] = "EPP|" + element.Key + "||" + element.Key + "|" + (data.Thickness.TryGetValue(element.Key, out float t) ? t.ToString(System.Globalization.CultureInfo.InvariantCulture) : "");
            }
            return 0;
        }
    }
}
