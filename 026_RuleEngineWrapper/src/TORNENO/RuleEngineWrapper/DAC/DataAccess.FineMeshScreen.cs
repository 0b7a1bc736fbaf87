using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using CSRS.DAC;

namespace TORNENO.RuleEngineWrapper.DAC
{
    // The strength fine-mesh screening results the engine holds (stand-in: stubs/RuleEngine
    // FineMeshScreenDb), read back by structure and load case.
    public partial class DataAccess
    {
        /// <summary>Adds the structure's result rows of the load cases (all when none is given); error 1 when the engine holds none.</summary>
        public bool GetFMSResults(int structureId, List<int> loadCaseIds, List<StrFMStructureOutput> results)
        {
            fillErrMsg(0);
            List<FineMeshScreenResult> rows = ScreenRows(structureId, loadCaseIds);
            if (rows == null)
            {
                fillErrMsg(1);
                return false;
            }
            results.AddRange(rows.Select(r => new StrFMStructureOutput
            {
                SubStructureName = r.ElementId.ToString(),
                UsedLoadCaseId = r.LoadCase,
                FactorForMaterial = r.MaterialFactor,
                Stress1 = r.StressX,
                Stress2 = r.StressY,
                ShearStress = r.ShearStress,
                VonMisesStress = r.VonMises,
                GammaSC = r.Lambda,
                GammaSCperm = r.LambdaPerm
            }));
            return true;
        }

        /// <summary>The load case of the structure's highest screening factor and that factor; error 1 when the engine holds no result.</summary>
        public bool GetFMSWorstLDCSResults(int structureId, List<int> loadCaseIds, ref int worstLoadCaseId, ref double maxFactor)
        {
            fillErrMsg(0);
            List<FineMeshScreenResult> rows = ScreenRows(structureId, loadCaseIds);
            if (rows == null || rows.Count == 0)
            {
                fillErrMsg(1);
                return false;
            }
            FineMeshScreenResult worst = rows.OrderByDescending(r => r.Lambda).First();
            worstLoadCaseId = worst.LoadCase;
            maxFactor = worst.Lambda;
            return true;
        }

        /// <summary>The highest screening factor and its permissible value over the openings in the load cases named.</summary>
        public bool GetFMSResults(IEnumerable<int?> openings, IEnumerable<string> loadCases, ref double maxFactor, ref double permissible)
        {
            return WorstOfOpenings(openings, loadCases.Where(lc => lc.All(char.IsDigit)).Select(int.Parse).ToList(), ref maxFactor, ref permissible) != null;
        }

        public bool GetFMSResults(IEnumerable<int?> openings, int loadCaseId, ref double maxFactor, ref double permissible)
        {
            return WorstOfOpenings(openings, new List<int> { loadCaseId }, ref maxFactor, ref permissible) != null;
        }

        /// <summary>The load case of the highest screening factor over the openings, and that factor.</summary>
        public bool GetFMSWorstLDCSResults(IEnumerable<int?> openings, IEnumerable<string> loadCases, ref int worstLoadCaseId, ref double maxFactor)
        {
            double permissible = 0;
            FineMeshScreenResult worst = WorstOfOpenings(openings, loadCases.Where(lc => lc.All(char.IsDigit)).Select(int.Parse).ToList(), ref maxFactor, ref permissible);
            if (worst != null)
                worstLoadCaseId = worst.LoadCase;
            return worst != null;
        }

        /// <summary>Drops what the engine holds of the group (its screening results).</summary>
        public bool DeleteGroup(int groupId)
        {
            fillErrMsg(0);
            FineMeshScreenDb.Results.Remove(groupId);
            FineMeshScreenDb.Screened.Remove(groupId);
            return true;
        }

        private static List<FineMeshScreenResult> ScreenRows(int structureId, List<int> loadCaseIds)
        {
            List<FineMeshScreenResult> rows;
            if (!FineMeshScreenDb.Results.TryGetValue(structureId, out rows))
                return null;
            return rows.Where(r => loadCaseIds == null || loadCaseIds.Count == 0 || loadCaseIds.Contains(r.LoadCase)).ToList();
        }

        private FineMeshScreenResult WorstOfOpenings(IEnumerable<int?> openings, List<int> loadCaseIds, ref double maxFactor, ref double permissible)
        {
            fillErrMsg(0);
            FineMeshScreenResult worst = openings.Where(o => o.HasValue)
                .SelectMany(o => ScreenRows(o.Value, loadCaseIds) ?? new List<FineMeshScreenResult>())
                .OrderByDescending(r => r.Lambda).FirstOrDefault();
            if (worst == null)
            {
                fillErrMsg(1);
                return null;
            }
            maxFactor = worst.Lambda;
            permissible = worst.LambdaPerm;
            return worst;
        }
    }
}
