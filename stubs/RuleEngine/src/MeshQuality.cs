// Stand-in for the native rule engine's mesh quality check and relative displacement output: plain
// file work on the inputs the wrapper passes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TORNENO.RuleEngine.MeshQuality
{
    public static class MeshQualityCheck
    {
        /// <summary>
        /// Reads the GRID cards (small-field or comma free-field) and counts the element cards
        /// (names starting with C, e.g. CQUAD4, CTRIA3, CBAR) of a NASTRAN bulk data file, and reports
        /// node pairs closer than coinNodeDist. Returns the number of coincident pairs.
        /// </summary>
        public static int Run(string nasFile, double coinNodeDist, string reportFile)
        {
            var nodes = new List<KeyValuePair<int, double[]>>();
            int elements = 0;
            foreach (string line in File.ReadLines(nasFile))
            {
                string[] f = Fields(line);
                if (f.Length == 0) continue;
                if (f[0] == "GRID" && f.Length >= 6)
                    nodes.Add(new KeyValuePair<int, double[]>(int.Parse(f[1], CultureInfo.InvariantCulture),
                        new[] { Num(f[3]), Num(f[4]), Num(f[5]) }));
                else if (f[0].StartsWith("C", StringComparison.Ordinal) && f[0].Length > 1 && char.IsLetter(f[0][1]))
                    elements++;
            }

            var pairs = new List<string>();
            var sorted = nodes.OrderBy(n => n.Value[0]).ToList();
            for (int i = 0; i < sorted.Count; i++)
                for (int j = i + 1; j < sorted.Count && sorted[j].Value[0] - sorted[i].Value[0] <= coinNodeDist; j++)
                {
                    double[] a = sorted[i].Value, b = sorted[j].Value;
                    double d = Math.Sqrt((a[0] - b[0]) * (a[0] - b[0]) + (a[1] - b[1]) * (a[1] - b[1]) + (a[2] - b[2]) * (a[2] - b[2]));
                    if (d <= coinNodeDist)
                        pairs.Add(string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2:0.######}", sorted[i].Key, sorted[j].Key, d));
                }

            using (var w = new StreamWriter(reportFile))
            {
                w.WriteLine("Mesh Quality Results");
                w.WriteLine("Model file: " + nasFile);
                w.WriteLine("Nodes: " + nodes.Count);
                w.WriteLine("Elements: " + elements);
                w.WriteLine(string.Format(CultureInfo.InvariantCulture, "Coincident node distance: {0}", coinNodeDist));
                w.WriteLine("Coincident node pairs: " + pairs.Count);
                foreach (string p in pairs)
                    w.WriteLine(p);
            }
            return pairs.Count;
        }

        private static string[] Fields(string line)
        {
            if (line.StartsWith("$", StringComparison.Ordinal) || line.Trim().Length == 0)
                return new string[0];
            if (line.Contains(","))
                return line.Split(',').Select(s => s.Trim()).ToArray();
            var f = new List<string>();
            for (int i = 0; i < line.Length; i += 8)
                f.Add(line.Substring(i, Math.Min(8, line.Length - i)).Trim());
            return f.ToArray();
        }

        /// <summary>A NASTRAN real, also in the short exponent form 1.5-3.</summary>
        private static double Num(string s)
        {
            if (s.Length == 0) return 0;
            int e = s.LastIndexOfAny(new[] { '+', '-' });
            if (e > 0 && char.ToUpperInvariant(s[e - 1]) != 'E')
                s = s.Substring(0, e) + "E" + s.Substring(e);
            return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}

namespace TORNENO.RuleEngine.RDisp
{
    public static unsafe class RelDispWriter
    {
        /// <summary>
        /// Writes the relative displacement CSV: one row per bulkhead the engine holds. The stand-in
        /// receives no displacement data (it comes from Patran's shared memory), so it writes the
        /// header only.
        /// </summary>
        public static void Write(RelDisp* rd, string csvFile)
        {
            using (var w = new StreamWriter(csvFile))
                w.WriteLine("Bulkhead,Node,RelDispX,RelDispY,RelDispZ");
        }
    }
}
