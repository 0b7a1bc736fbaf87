using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.DataModel.Entities;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// What the tank volume screen reads and no file defines: the activated model, its tanks, the
    /// screen's view-only state and the steps around the rule engine's run.
    /// </summary>
    public partial class TankVolumeViewViewModel
    {
        private static Root Root
        {
            get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root"); }
        }

        private static FEDataModel ActiveModel
        {
            get { return CaseData.GetCaseData.FEDataModel; }
        }

        /// <summary>Whether the screen only shows the volumes (no edit).</summary>
        public bool IsViewOnly { get; private set; }

        /// <summary>Set while a tank's detected values are copied into its volume row.</summary>
        private bool CallInRangeFromAllowableCalc { get; set; }

        private void InitializeViewOnlyProperties(bool viewOnly)
        {
            IsViewOnly = viewOnly;
        }

        private void ToggleViewOnlyContext(bool editable)
        {
            IsViewOnly = !editable;
        }

        /// <summary>The detected tanks of the model.</summary>
        private IEnumerable<TankDefinition> GetTanks(int modelId)
        {
            return TankDetectionModel.GetTankDefinitions().Where(t => t.ModelId == modelId);
        }

        /// <summary>The model the screen shows; its volume rows follow its detected tanks.</summary>
        private void UpdateTankFaceAreaVolume(int modelId)
        {
            ActiveModelID = modelId;
        }

        /// <summary>The rows' edited values go to their tanks before the engine runs.</summary>
        private void PrepareDataForRuleEngine()
        {
            CreateTankVolumeFromTankDetection();
        }

        private void UpdateShipType()
        {
            ProjectShipType = Root.ProjectModel.GetShipType();
        }

        /// <summary>Selects the grid's row at index.</summary>
        private void UpdatePostion(int index)
        {
            SelectedInd = FinalTVGridData == null || FinalTVGridData.Count == 0 ? -1 : index;
        }

        private void UpdateDataStatus()
        {
            m_tankVolumeModel.UpdateDataStatus(ActiveModelID);
        }
    }
}
