// Stand-in for the native rule engine's yield evaluation: the element stresses it reads from the
// model's results (.xdb), the average sets, and the yield utilisation it computes from them for
// the load cases and the x range it is given (an element's x is the mean x of its nodes in the
// FE data) (von Mises stress, yield utilisation factor over the
// element's minimum yield stress, normalised by the permissible factor of the load case).
using System;
using System.Collections.Generic;
using System.Linq;

namespace CSRS.DAC
{
    public static class YieldDb
    {
        /// <summary>An element's result input: material (name, minimum yield stress ReH) and stresses (x, y, shear) by load case.</summary>
        public class Element
        {
            public string Material = "MildSteel";
            public double ReH = 235;
            public readonly Dictionary<int, double[]> Stresses = new Dictionary<int, double[]>();
        }

        /// <summary>One row of the results: an element in a load case.</summary>
        public class Row
        {
            public int ElementId, LoadCase;
            public string Material;
            public double SigmaX, SigmaY, Tau, VonMises, LambdaPerm, LambdaY, LambdaYNor;
        }

        public static readonly Dictionary<int, Element> Elements = new Dictionary<int, Element>();
        /// <summary>The permissible yield utilisation factor of a load case (1.0 where none is given).</summary>
        public static readonly Dictionary<int, double> Permissible = new Dictionary<int, double>();
        /// <summary>The elements of each average set: where a set is used, its elements take the set's mean stresses.</summary>
        public static readonly Dictionary<int, List<int>> AverageSets = new Dictionary<int, List<int>>();
        public static readonly List<Row> Results = new List<Row>();
        public static List<int> LoadCases = new List<int>(), UsedAverageSets = new List<int>();

        /// <summary>Evaluates the elements whose centre lies in [xMin, xMax] in each load case; the rows replace those held.</summary>
        public static void Evaluate(double xMin, double xMax)
        {
            lock (Results)
            {
                Results.Clear();
                foreach (int loadCase in LoadCases)
                {
                    foreach (KeyValuePair<int, Element> e in Elements.Where(e => CentreX(e.Key) >= xMin && CentreX(e.Key) <= xMax))
                    {
                        double[] s = Averaged(e.Key, loadCase);
                        if (s == null)
                            continue;
                        double vm = Math.Sqrt(s[0] * s[0] - s[0] * s[1] + s[1] * s[1] + 3 * s[2] * s[2]);
                        double perm = Permissible.TryGetValue(loadCase, out double p) ? p : 1.0;
                        double lambda = vm / e.Value.ReH;
                        Results.Add(new Row { ElementId = e.Key, LoadCase = loadCase, Material = e.Value.Material, SigmaX = s[0], SigmaY = s[1], Tau = s[2], VonMises = vm, LambdaPerm = perm, LambdaY = lambda, LambdaYNor = lambda / perm });
                    }
                }
            }
        }

        /// <summary>The mean x of the element's nodes (NaN when the FE data has none of them).</summary>
        private static double CentreX(int elementId)
        {
            FeData fe = FeData.Current;
            List<double> xs = fe.ElementNodes.TryGetValue(elementId, out int[] nodes)
                ? nodes.Where(fe.NodeCoordinates.ContainsKey).Select(n => fe.NodeCoordinates[n][0]).ToList() : new List<double>();
            return xs.Count == 0 ? double.NaN : xs.Average();
        }

        private static double[] Averaged(int elementId, int loadCase)
        {
            List<int> set = UsedAverageSets.Where(AverageSets.ContainsKey).Select(id => AverageSets[id]).FirstOrDefault(m => m.Contains(elementId));
            List<double[]> stresses = (set ?? new List<int> { elementId })
                .Select(id => Elements.TryGetValue(id, out Element el) && el.Stresses.TryGetValue(loadCase, out double[] st) ? st : null)
                .Where(st => st != null).ToList();
            return stresses.Count == 0 ? null : Enumerable.Range(0, 3).Select(i => stresses.Average(st => st[i])).ToArray();
        }
    }
}
