using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using TORNENO.RuleEngine.RuleEngineCommand;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// What its callers (panel buckling, batch re-run) hand the buckling command, written from
    /// them: the panels and stiffeners to evaluate, the project's stiffener profiles, the load
    /// cases, and the cross-check inputs and rows.
    /// </summary>
    public partial class ManagedPanelBuckling
    {
        public unsafe void setPanelListData(List<int> panels)
        {
            RuleEngine.RuleEngineCommand.impl.BuckCmd.DSetPanelList(BuckCmd, panels.ToArray());
            GC.KeepAlive(this);
        }

        public unsafe void setStiffListData(List<int> stiffeners)
        {
            RuleEngine.RuleEngineCommand.impl.BuckCmd.DSetStiffenerList(BuckCmd, stiffeners.ToArray());
            GC.KeepAlive(this);
        }

        /// <summary>The project's stiffener profiles (their names).</summary>
        public unsafe void setProjStiffeners(IEnumerable<StiffenersModel> stiffeners)
        {
            string[] profiles = (stiffeners ?? Enumerable.Empty<StiffenersModel>()).Select(s => s.Description.Value).ToArray();
            RuleEngine.RuleEngineCommand.impl.BuckCmd.DSetProjectStiffeners(BuckCmd, profiles);
            GC.KeepAlive(this);
        }

        /// <summary>The load cases to evaluate (their ids).</summary>
        public unsafe void setloadcase(IEnumerable<LoadCase> loadCases)
        {
            int[] ids = loadCases.Select(l => l.LoadCaseID.Value).Distinct().ToArray();
            RuleEngine.RuleEngineCommand.impl.BuckCmd.DSetLoadCases(BuckCmd, ids);
            GC.KeepAlive(this);
        }

        /// <summary>The cross-check inputs: load cases and panels of the plate, stiffener, CBHD and VSS checks.</summary>
        public unsafe void SetCCInputs(List<int> lcIds, List<int> panelIds, List<int> stiffenerLcIds, List<int> stiffenerPanelIds,
            List<int> cbhdLcIds, List<int> cbhdPanelIds, List<int> vssLcIds, List<int> vssPanelIds)
        {
            int[][] lists = new[] { lcIds, panelIds, stiffenerLcIds, stiffenerPanelIds, cbhdLcIds, cbhdPanelIds, vssLcIds, vssPanelIds }
                .Select(l => l.ToArray()).ToArray();
            RuleEngine.RuleEngineCommand.impl.BuckCmd.DSetCrossCheckInputs(BuckCmd, lists);
            GC.KeepAlive(this);
        }

        /// <summary>The cross-check rows of the run: plate checks and stiffener checks.</summary>
        public unsafe void GetCCRows(List<string> rows, List<string> stiffenerRows)
        {
            RuleEngine.RuleEngineCommand.impl.BuckCmd.DGetCrossCheckRows(BuckCmd, rows, stiffenerRows);
            GC.KeepAlive(this);
        }
    }
}
