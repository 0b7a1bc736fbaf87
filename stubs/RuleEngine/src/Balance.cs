// Stand-in for the native rule engine's hull girder load balancing and distribution (the commands
// the wrapper's ManagedBalancing and ManagedDistrib run) and its hull girder design targets
// (ManagedHGDTarget). It works on the series the result store holds: the loading database ("ltg")
// before adjustment, the balancing database ("bal") after it, the target database ("tgt").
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

namespace TORNENO.RuleEngine.Target
{
    /// <summary>
    /// The hull girder design targets of the load cases (the command ManagedHGDTarget runs): the
    /// mid hold lies between the two middle transverse bulkheads; the vertical bending moment
    /// target at each of its frames is the permissible hogging moment there (frame ranges from
    /// ... to), the midship target the one at its middle frame, and the vertical shear force
    /// targets the permissible positive shear at its aft bulkhead and negative shear at its
    /// forward one. Written to the target database ("tgt") by load case; with no load case there
    /// is nothing to do. 2: fewer than two bulkheads; 3: no permissible moments.
    /// </summary>
    public static class TargetCommand
    {
        public static int Run(IList<int> loadCases, IList<int> bulkheadFrames, IList<int> frames,
            IList<(int From, int To, double Hog)> permissibleMoments, IList<(int Frame, double Positive, double Negative)> permissibleShear)
        {
            if (loadCases.Count == 0)
                return 0;
            List<int> bulkheads = bulkheadFrames.Distinct().OrderBy(f => f).ToList();
            if (bulkheads.Count < 2)
                return 2;
            if (permissibleMoments.Count == 0)
                return 3;
            int aft = bulkheads[(bulkheads.Count - 1) / 2], fwd = bulkheads[(bulkheads.Count - 1) / 2 + 1];
            int middle = (aft + fwd) / 2;
            Func<int, double> hog = f => permissibleMoments.Where(m => m.From <= f && f <= m.To).Select(m => m.Hog).DefaultIfEmpty(permissibleMoments.OrderBy(m => Math.Abs(m.From - f)).First().Hog).First();
            Func<int, bool, double> shear = (f, positive) => permissibleShear.Where(s => s.Frame <= f).OrderByDescending(s => s.Frame)
                .Select(s => positive ? s.Positive : s.Negative).DefaultIfEmpty(0).First();
            List<double> aftFrames = frames.Where(f => aft <= f && f <= middle).OrderBy(f => f).Select(f => (double)f).ToList();
            List<double> fwdFrames = frames.Where(f => middle <= f && f <= fwd).OrderBy(f => f).Select(f => (double)f).ToList();
            Dictionary<int, Dictionary<string, List<double>>> targets;
            if (!ResultDb.Series.TryGetValue("tgt", out targets))
                ResultDb.Series["tgt"] = targets = new Dictionary<int, Dictionary<string, List<double>>>();
            foreach (int loadCase in loadCases)
                targets[loadCase] = new Dictionary<string, List<double>>
                {
                    { "targetVBM", new List<double> { hog(middle) } },
                    { "targetHBM", new List<double> { 0 } },
                    { "vsfTargetAft", new List<double> { shear(aft, true) } },
                    { "vsfTargetFwd", new List<double> { shear(fwd, false) } },
                    { "tmTarget", new List<double> { 0 } },
                    { "tlTarget", new List<double> { 0 } },
                    { "VBMAftFrames", aftFrames },
                    { "VBMAft", aftFrames.Select(f => hog((int)f)).ToList() },
                    { "VBMFwdFrames", fwdFrames },
                    { "VBMFwd", fwdFrames.Select(f => hog((int)f)).ToList() },
                };
            return 0;
        }
    }
}
