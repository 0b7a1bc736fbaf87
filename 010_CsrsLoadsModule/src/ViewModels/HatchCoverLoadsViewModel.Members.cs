using System;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelModule;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Members of the hatch cover loads view model that its constructor and commands call,
    /// written from those callers.
    /// </summary>
    public partial class HatchCoverLoadsViewModel
    {
        /// <summary>
        /// Takes the activated model's local loads, load case control and hatch cover loads, the
        /// ship type and the load cases of the strength analysis.
        /// </summary>
        private void InitializeData()
        {
            LocalLoadsModel = ModelManager.GetLocalLoadsModel();
            LoadCaseControlModel = ModelManager.GetLDCSModel(ModelManager.GetActivatedFEModel());
            HatchCoverLoadsModel = ModelManager.GetHatchCoverLoadModel();
            m_IsBulkCarrier = Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier;
            m_loadCaseDetailsCallBack = GetSelectedInformation;
            LocalLoadsModel.pressureCalcType = PressureAnalysisType.Strength;
            GetLoadCasesForComboBox();
        }

        /// <summary>Logs the time and the managed heap in use.</summary>
        private void LogTimeAndHeapUsage()
        {
            CommonMethods.ActivityLog(string.Format("Hatch Cover Loads {0:HH:mm:ss.fff}, heap {1} bytes", DateTime.Now, GC.GetTotalMemory(false)), EnumCategory.Performance, EnumPriority.Low);
        }
    }
}
