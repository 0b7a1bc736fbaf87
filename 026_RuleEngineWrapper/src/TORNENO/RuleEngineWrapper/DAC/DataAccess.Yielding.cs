using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using CSRS.DAC;

namespace TORNENO.RuleEngineWrapper.DAC
{
    // The yield evaluation results the engine holds (stand-in: stubs/RuleEngine YieldDb), read
    // back by load case or as each element's worst over the load cases.
    public partial class DataAccess
    {
        /// <summary>
        /// Adds the rows of the load cases whose normalised yield utilisation factor reaches the
        /// threshold (the component is the one the screen shows); error 1 when the engine holds none.
        /// </summary>
        public bool GetYieldingResults(List<int> loadCaseIds, int component, double threshold, List<YieldingEvaluationOutput> results)
        {
            fillErrMsg(0);
            List<YieldDb.Row> rows;
            lock (YieldDb.Results)
                rows = YieldDb.Results.Where(r => loadCaseIds.Contains(r.LoadCase) && r.LambdaYNor >= threshold).ToList();
            results.AddRange(rows.Select(r => new YieldingEvaluationOutput
            {
                ElementId = r.ElementId,
                LoadCaseId = r.LoadCase,
                MaterialType = r.Material,
                ShearStressCorrectionFactor = 1.0,
                StressX = r.SigmaX,
                StressY = r.SigmaY,
                ShearStress = r.Tau,
                VonMisesStress = r.VonMises,
                Permissible = r.LambdaPerm,
                YieldutilizationFactor = r.LambdaY,
                Ratio = r.LambdaYNor
            }));
            if (rows.Count == 0)
                fillErrMsg(1);
            return rows.Count > 0;
        }

        /// <summary>The x range the model's nodes span (the solver results' extent); both 0 when it has none.</summary>
        public void GetModelXRange(ref double xMin, ref double xMax)
        {
            List<double> xs = c2cs.bzwv().NodeCoordinates.Values.Select(c => c[0]).ToList();
            xMin = xs.Count == 0 ? 0 : xs.Min();
            xMax = xs.Count == 0 ? 0 : xs.Max();
        }

        /// <summary>
        /// Adds for each element (of the ids given, all when none) its worst value of each
        /// component over the load cases, with the load case it comes from.
        /// </summary>
        public bool GetYieldingResultsByWorstLC(List<int> elementIds, int component, double threshold, List<YieldingEvaluationOutputByWorstLC> results)
        {
            fillErrMsg(0);
            List<IGrouping<int, YieldDb.Row>> elements;
            lock (YieldDb.Results)
                elements = YieldDb.Results.Where(r => elementIds.Count == 0 || elementIds.Contains(r.ElementId)).GroupBy(r => r.ElementId).ToList();
            foreach (IGrouping<int, YieldDb.Row> rows in elements.Where(g => g.Max(r => r.LambdaYNor) >= threshold))
            {
                YieldDb.Row vm = rows.OrderByDescending(r => r.VonMises).First(), nor = rows.OrderByDescending(r => r.LambdaYNor).First(),
                    uf = rows.OrderByDescending(r => r.LambdaY).First(), sx = rows.OrderByDescending(r => System.Math.Abs(r.SigmaX)).First(),
                    sy = rows.OrderByDescending(r => System.Math.Abs(r.SigmaY)).First(), tau = rows.OrderByDescending(r => System.Math.Abs(r.Tau)).First();
                var worst = new YieldingEvaluationOutputByWorstLC
                {
                    ElementId = rows.Key,
                    VonMisesStress = vm.VonMises, VonMisesLoadCaseId = vm.LoadCase,
                    Ratio = nor.LambdaYNor, RatioLoadCaseId = nor.LoadCase,
                    YieldUF = uf.LambdaY, YieldUFLoadCaseId = uf.LoadCase,
                    SigX = sx.SigmaX, SigXLoadCaseId = sx.LoadCase,
                    SigY = sy.SigmaY, SigYLoadCaseId = sy.LoadCase,
                    Tau = tau.Tau, TauLoadCaseId = tau.LoadCase
                };
                results.Add(worst);
            }
            return elements.Count > 0;
        }
    }
}
