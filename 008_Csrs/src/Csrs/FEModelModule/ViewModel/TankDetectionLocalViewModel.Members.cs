using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// The members of the local model's tank detection screen that its file uses and does not
    /// write, written from their calls and from the shell screen (its sibling on the global model).
    /// </summary>
    public partial class TankDetectionLocalViewModel
    {
        /// <summary>The screen's title (the shell screen names itself the same way).</summary>
        public string ScreenName { get; private set; }

        private void HasViewFEPermission(string name)
        {
            ScreenName = name;
        }

        /// <summary>
        /// The id of the model the screen works on (ActiveModelID), of its set and project: set in
        /// Initialize from the activated model, as the shell screen sets its three.
        /// </summary>
        public int NumberOfRolesCreated { get => ActiveModelID; set => ActiveModelID = value; }

        public int NumberOfRolesSelected { get; set; }

        public int NumberOfRolesSelectedElements { get; set; }

        /// <summary>The tanks detected in the global model the local model is cut from.</summary>
        private IEnumerable<TankDefinition> tankDefinition_Patran =>
            m_tankDetection.CreatedTanks.Where(t => t.ModelId == (Globals.CurrentModel.ParentId.Value ?? -1));

        /// <summary>The tree nodes of the grid's detected tanks are marked (and enabled).</summary>
        private void AssignChecker(string strParentNode, IEnumerable<TankDefinition> lstTanks, bool isNodeEnable)
        {
            SetGroupTreeEnableDisable(strParentNode, lstTanks, isNodeEnable);
        }

        /// <summary>
        /// The tank top plates of the searched centre tanks are double panels: the boundary
        /// elements a centre tank shares with a double bottom tank of the model take that mode.
        /// </summary>
        private void SelectCentreTank(List<int> tankIds)
        {
            List<TankDefinition> modelTanks = m_tankDetection.CreatedTanks.Where(t => t.ModelId == ActiveModelID).ToList();
            HashSet<int> bottom = new HashSet<int>(modelTanks.Where(t => t.CompartmentType == Compartmenttype.DoubleBottomTanks)
                .SelectMany(t => t.BoundaryElementsList).Select(b => b.IntactExtent.Value));
            foreach (TankDefinition tank in modelTanks.Where(t => tankIds.Contains(t.CompId) && t.CompartmentType == Compartmenttype.CENTER_TANK))
            {
                foreach (BoundaryElements element in tank.BoundaryElementsList.Where(b => bottom.Contains(b.IntactExtent.Value)))
                {
                    element.DamageExtent.Value = TankElementsMapping.DoublePanel;
                }
            }
        }

        /// <summary>Leaving the screen checks its tanks (as the shell screen does).</summary>
        private void CalloutScreenLeave()
        {
            TDCommon.CalloutScreenLeave();
        }
    }
}
