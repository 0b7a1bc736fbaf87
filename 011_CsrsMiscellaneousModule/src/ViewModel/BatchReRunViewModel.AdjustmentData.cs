/*
 * Fills a BalancingDTO with pre-adjustment data from one database and after-adjustment data from
 * another, and adds a target location taken from the cached load cases. Each read opens its
 * connection, fetches only if the open succeeded, then closes it either way.
 */
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using TORNENO.RuleEngineWrapper.DAC;
using System.Linq;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {
        private void GetAfterAdjustmentData(BalancingDTO dto)
        {
            DataAccess obj = new DataAccess();
            // If the open fails, the DTO is left untouched and the close below still runs.
            if (obj.openBalDB())
                obj.getBalData(dto);
            obj.closeBalDB();
        }

        private void AddTargetLocationToDTO(BalancingDTO dto, bool isFatigue = false)
        {
            if (!isFatigue)
            {
                // Picks the first cached serviceability load case at the tenth point; if there is
                // none, nothing is added.
                var objMetaPro = StaticCache.Instance.cacheDataModel.LoadCases.FirstOrDefault(c => c.Section == Sections.FS_SERVICEABILITY
                                                                                                && c.Demand == NodePoints.TenthPoint);
                if (objMetaPro != null)
                    dto.TargetLocation.Add(float.Parse(GetPeriodMideFromEndPrevAndEnd(objMetaPro.Length, objMetaPro.Code)));
            }
            else // Fatigue == true
            {
                // Same lookup, but in the fatigue section.
                var objFatiguePro = StaticCache.Instance.cacheDataModel.LoadCases.FirstOrDefault(c => c.Section == Sections.FATIGUE
                                                                                                && c.Demand == NodePoints.TenthPoint);
                if (objFatiguePro != null)
                {
                    dto.TargetLocation.Add(float.Parse(GetPeriodMideFromEndPrevAndEnd(objFatiguePro.Length, objFatiguePro.Code)));
                }
            }
        }

        private void GetPreAdjustmentData(BalancingDTO dto)
        {
            DataAccess obj = new DataAccess();
            // Mirrors GetAfterAdjustmentData, using the Ltg database instead of the Bal one.
            if (obj.openLtgDB())
                obj.getLtgData(dto);
            obj.closeLtgDB();
        }
    }
}
