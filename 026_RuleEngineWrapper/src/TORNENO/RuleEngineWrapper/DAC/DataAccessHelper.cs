using System.Collections.Generic;
using System.Linq;
using CSRS.DAC;

namespace TORNENO.RuleEngineWrapper.DAC
{
    /// <summary>
    /// Queries of the engine's result store, written from their callers.
    /// </summary>
    public class DataAccessHelper
    {
        /// <summary>Whether tank pressures (local loads) were calculated for the load case.</summary>
        public bool existLocalLoad(int loadCaseId)
        {
            Dictionary<int, Dictionary<string, List<double>>> results;
            return ResultDb.Series.TryGetValue("pressure", out results) && results.ContainsKey(loadCaseId);
        }

        /// <summary>Whether the nodes (of the FE data read) lie in one plane; fewer than four always do.</summary>
        public bool isSamePlane(List<int> nodeIds)
        {
            double[] normal = PlaneNormal(nodeIds);
            if (normal == null)
                return true;
            double[] origin = c2cs.bzwv().NodeCoordinates[nodeIds[0]];
            return nodeIds.All(n => System.Math.Abs(Dot(normal, Minus(c2cs.bzwv().NodeCoordinates[n], origin))) <= PlaneTolerance);
        }

        /// <summary>Whether the nodes' plane holds the axis (1 x, 2 y, 3 z); any other direction is not checked.</summary>
        public bool isInPlane(int direction, List<int> nodeIds)
        {
            double[] normal = PlaneNormal(nodeIds);
            if (normal == null || direction < 1 || direction > 3)
                return true;
            return System.Math.Abs(normal[direction - 1]) <= PlaneTolerance;
        }

        private const double PlaneTolerance = 1e-3;

        /// <summary>The unit normal of the first three nodes that are not in a line, or null when there are none.</summary>
        private static double[] PlaneNormal(List<int> nodeIds)
        {
            List<double[]> points = nodeIds.Select(n => c2cs.bzwv().NodeCoordinates[n]).ToList();
            for (int i = 1; i < points.Count; i++)
            {
                for (int j = i + 1; j < points.Count; j++)
                {
                    double[] a = Minus(points[i], points[0]), b = Minus(points[j], points[0]);
                    double[] n = { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };
                    double length = System.Math.Sqrt(Dot(n, n));
                    if (length > PlaneTolerance)
                        return n.Select(c => c / length).ToArray();
                }
            }
            return null;
        }

        private static double[] Minus(double[] a, double[] b)
        {
            return new[] { a[0] - b[0], a[1] - b[1], a[2] - b[2] };
        }

        private static double Dot(double[] a, double[] b)
        {
            return a[0] * b[0] + a[1] * b[1] + a[2] * b[2];
        }
    }
}
