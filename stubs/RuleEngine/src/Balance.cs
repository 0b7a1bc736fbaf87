// Stand-in for the native rule engine's hull girder load balancing and distribution (the commands
// the wrapper's ManagedBalancing and ManagedDistrib run). It works on the series the result store
// holds: the loading database ("ltg") before adjustment, the balancing database ("bal") after it.
using System;
using System.Collections.Generic;
using System.Linq;
using CSRS.DAC;

namespace TORNENO.RuleEngine.Balance
{
    /// <summary>
    /// Balancing: for each target, the still water bending moment of its load case is corrected
    /// so that it meets the target at the middle of the case's length while both ends keep their
    /// moment. The correction is the moment of a uniform load over the length (a parabola, 1 at the
    /// middle and 0 at the ends); its slope is added to the shear force. 3: a target whose load
    /// case the loading database does not hold.
    /// </summary>
    public static class BalanceCommand
    {
        public static int Run(IEnumerable<KeyValuePair<int, double>> vbmTargets)
        {
            Dictionary<int, Dictionary<string, List<double>>> loading;
            if (!ResultDb.Series.TryGetValue("ltg", out loading))
                return 3;
            Dictionary<int, Dictionary<string, List<double>>> balanced;
            if (!ResultDb.Series.TryGetValue("bal", out balanced))
                ResultDb.Series["bal"] = balanced = new Dictionary<int, Dictionary<string, List<double>>>();
            foreach (KeyValuePair<int, double> target in vbmTargets)
            {
                Dictionary<string, List<double>> series;
                List<double> x, moment, shear;
                if (!loading.TryGetValue(target.Key, out series) || !series.TryGetValue("FrameDist", out x) || !series.TryGetValue("VBM", out moment) || x.Count < 2 || moment.Count != x.Count)
                    return 3;
                series.TryGetValue("VSF1", out shear);
                double start = x[0], length = x[x.Count - 1] - x[0];
                double middle = start + length / 2;
                double deltaMoment = target.Value - Interpolate(x, moment, middle);
                var result = new Dictionary<string, List<double>>(series.ToDictionary(s => s.Key, s => new List<double>(s.Value)));
                result["VBM"] = x.Select((xi, i) => moment[i] + deltaMoment * Shape(xi, start, length)).ToList();
                if (shear != null && shear.Count == x.Count)
                    result["VSF1"] = x.Select((xi, i) => shear[i] + deltaMoment * 4 * (1 - 2 * (xi - start) / length) / length).ToList();
                result["Adjustments"] = x.Select(xi => deltaMoment * Shape(xi, start, length)).ToList();
                balanced[target.Key] = result;
            }
            return 0;
        }

        /// <summary>The correction's shape at x: 4 s (1 - s), s the share of the length from the start.</summary>
        private static double Shape(double x, double start, double length)
        {
            double s = (x - start) / length;
            return 4 * s * (1 - s);
        }

        /// <summary>The value of the series at x, by straight lines between its points.</summary>
        internal static double Interpolate(List<double> x, List<double> y, double at)
        {
            for (int i = 1; i < x.Count; i++)
                if (at <= x[i])
                    return x[i] == x[i - 1] ? y[i] : y[i - 1] + (y[i] - y[i - 1]) * (at - x[i - 1]) / (x[i] - x[i - 1]);
            return y[y.Count - 1];
        }
    }

    /// <summary>
    /// Distribution: the vertical load along each balanced case, the rate of change of its
    /// balanced shear force between points (VL). 1: no balanced case to distribute.
    /// </summary>
    public static class DistribCommand
    {
        public static int Run()
        {
            Dictionary<int, Dictionary<string, List<double>>> balanced;
            if (!ResultDb.Series.TryGetValue("bal", out balanced) || balanced.Count == 0)
                return 1;
            foreach (Dictionary<string, List<double>> series in balanced.Values)
            {
                List<double> x, shear;
                if (!series.TryGetValue("FrameDist", out x) || !series.TryGetValue("VSF1", out shear) || shear.Count != x.Count)
                    continue;
                series["VL"] = x.Select((xi, i) =>
                {
                    int a = Math.Max(0, i - 1), b = Math.Min(x.Count - 1, i + 1);
                    return x[b] == x[a] ? 0 : (shear[b] - shear[a]) / (x[b] - x[a]);
                }).ToList();
            }
            return 0;
        }
    }
}
