using System;
using System.Linq;
using System.Runtime.ExceptionServices;

using System.Windows;

using TORNENO.RuleEngineWrapper.Exception;
using TORNENO.RuleEngine.RuleEngineCommand;

namespace TORNENO.RuleEngineWrapper.Utils
{
    public class Utilities : RuleEngineWrapper.RuleEngineCommand.ManagedRuleCommand
    {
        /// <summary>
        /// Same signature as WriteLog, so WriteLog can be assigned to callback.
        /// </summary>
        public delegate void LogDelegate(string message, int logtype, int priority);
        public static LogDelegate callback = null;

        private int errCode_;
        private string errPrefix_;
        private string addErrMsg_;
        public Utilities()
        {
            errCode_ = 0;
            errPrefix_ = null;
            addErrMsg_ = null;
        }

        /// <summary>
        /// Runs nothing and always reports 0.
        /// </summary>
        public override int Execute()
        {
            return 0;
        }

        /// <summary>
        /// Passes rule log messages unchanged to the log. It is static, so no Utilities instance
        /// is needed. (The first commit passed them to 005 ModelManager.WriteRuleLog, whose piece
        /// ModelManager.BasicDataImport.cs 005 does not build yet; that one also maps out-of-range values to
        /// Errors/Low.)
        /// </summary>
        public static void WriteLog(string message, int logtype, int priority)
        {
            Csrs.Common.CsrsFrameworkHelper.Log(message, (Csrs.Common.CommonEntities.Enumeration.EnumCategory)logtype, (Csrs.Common.CommonEntities.Enumeration.EnumPriority)priority);
        }

        /// <summary>
        /// Makes WriteLog the rule engine's log callback, so the engine's messages reach the log.
        /// </summary>
        public static void SetLogCallBack()
        {
            callback = new LogDelegate(WriteLog);
        }

        /// <summary>
        /// Adds the thickness the FE data holds for each given stiffener property (the model is
        /// the one the FE data is of).
        /// </summary>
        public static void GetStiffenerThickness(System.Collections.Generic.List<int> propertyIds, int modelId, System.Collections.Generic.List<float> thickness)
        {
            new DAC.DataAccess().GetPlateThickness(propertyIds, thickness);
        }

        /// <summary>
        /// Whether the three nodes of the FE data lie on one straight line (the angle at the first
        /// between the other two is 0 or 180 degrees); false when a node has no coordinates.
        /// </summary>
        public bool IsStraightLine(int hsnode, int xnode, int ynode)
        {
            var nodes = c2cs.bzwv().NodeCoordinates;
            if (!nodes.TryGetValue(hsnode, out double[] a) || !nodes.TryGetValue(xnode, out double[] b) || !nodes.TryGetValue(ynode, out double[] c))
                return false;
            double[] u = { b[0] - a[0], b[1] - a[1], b[2] - a[2] };
            double[] v = { c[0] - a[0], c[1] - a[1], c[2] - a[2] };
            double cx = u[1] * v[2] - u[2] * v[1], cy = u[2] * v[0] - u[0] * v[2], cz = u[0] * v[1] - u[1] * v[0];
            double scale = Math.Sqrt(u[0] * u[0] + u[1] * u[1] + u[2] * u[2]) * Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
            return Math.Sqrt(cx * cx + cy * cy + cz * cz) <= 1e-6 * scale;
        }

        protected override int getErrCode()
        {
            return errCode_;
        }

        protected override string getAddErrMsg()
        {
            return addErrMsg_;
        }
        protected override string getErrPrefix()
        {
            return errPrefix_;
        }

        /// <summary>
        /// True when the elements form one piece of the FE model: each reaches the others through
        /// nodes they share (the structure's picked elements, as the batch screening checks them).
        /// </summary>
        public bool AreElementsConnected(System.Collections.Generic.List<int> elementIds, Csrs.DataModel.Entities.FatigueFMSubStructure structure)
        {
            var elementNodes = c2cs.bzwv().ElementNodes;
            var ids = elementIds.Distinct().ToList();
            var reached = new System.Collections.Generic.HashSet<int>(ids.Take(1));
            var next = new System.Collections.Generic.Queue<int>(reached);
            while (next.Count > 0)
            {
                int[] nodes;
                if (!elementNodes.TryGetValue(next.Dequeue(), out nodes))
                    continue;
                foreach (int other in ids.Where(id => !reached.Contains(id) && elementNodes.ContainsKey(id) && elementNodes[id].Intersect(nodes).Any()).ToList())
                {
                    reached.Add(other);
                    next.Enqueue(other);
                }
            }
            return ids.Count > 0 && reached.Count == ids.Count;
        }

        /// <summary>True when Patran has written groups (the screening's substructure groups) to the engine's shared memory.</summary>
        public static bool AreSubStrGroupExistinPatran(object caller, Csrs.DataModelEntities.Model.Stage2Model.SolutionModel.SolutionDataModel solution)
        {
            return CSRS.DAC.SharedMemory.Groups.Values.Any(groups => groups.Count > 0);
        }

        /// <summary>The folder of the solution's FE model.</summary>
        public static string GetModelFolder(Csrs.DataModelEntities.Model.Stage2Model.SolutionModel.SolutionDataModel solution)
        {
            return solution.DataModel.GetDataModelFolder();
        }

        //----------------------- IDisposable Codes -----------------------
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Both paths pass the same flag to the base, which does all the cleanup.
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
