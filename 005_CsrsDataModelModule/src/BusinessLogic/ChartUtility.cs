using Csrs.Common;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModelModule.BusinessLogic
{
    public class ChartUtility
    {
        #region Public static methods

        public static List<CsrsChartModel> GetGraphPoints(BendingMomentModel bendingMoment, string legendString, Func<PermissibleBM, NDataAttribute<double>> permissibleFilter, Func<TotalBMItem, NDataAttribute<double>> totalBMFiler, Func<CsrsChartModel, bool> ignoreCondition, EnumDesignLoadScenario loadCase)
        {
            // Validation
            var chartData = new List<CsrsChartModel>();
            CsrsChartModel item = null;

            // The limit state is E33 for load case E1 and ULS for every other case. A null Totals
            // skips this check, but a missing entry for that limit state means there are no
            // results.
            if (bendingMoment.Totals != null && bendingMoment.Totals[loadCase == EnumDesignLoadScenario.E1 ? OutputLimitState.E33 : OutputLimitState.ULS] == null)
            {
                return chartData;
            }
            // A null Permissibles collection skips this check. Otherwise the series stays empty
            // when no allowable limit has a value, or when every limit is blank; both tests are
            // needed, since a limit can lack a value without being blank.
            if (bendingMoment.Permissibles != null && (bendingMoment.Permissibles[loadCase == EnumDesignLoadScenario.E1 ? OutputLimitState.E33 : OutputLimitState.ULS].Count(p => permissibleFilter(p).Value.HasValue) == 0 || bendingMoment.Permissibles[loadCase == EnumDesignLoadScenario.E1 ? OutputLimitState.E33 : OutputLimitState.ULS].Count(p => permissibleFilter(p).IsNull()) == bendingMoment.Permissibles[loadCase == EnumDesignLoadScenario.E1 ? OutputLimitState.E33 : OutputLimitState.ULS].Count))
                return chartData;

            if (bendingMoment.Totals != null)
            {
                // Items whose total has no value are skipped, yet the plotted value comes from the
                // caller's filter on the segment for this load case, not from the total.
                foreach (var totalBM in bendingMoment.Totals[loadCase == EnumDesignLoadScenario.E1 ? OutputLimitState.E33 : OutputLimitState.ULS].Where(p => p.Total.Value.HasValue))
                {
                    item = new CsrsChartModel(totalBM.GetLatDist(), totalBMFiler(totalBM.GetSegment(loadCase)).Value, legendString);

                    // The caller's condition can still drop a point after it is built.
                    if (!ignoreCondition(item))
                    {
                        chartData.Add(item);
                    }
                }
            }
            return chartData;
        }

        public static List<CsrsChartModel> GetGraphPoints(ShearForceModel shearForceModel, string legendString, Func<PermissibleSF, NDataAttribute<double>> permissibleFilter, Func<TotalSFItem, NDataAttribute<double>> totalSFFilter, Func<CsrsChartModel, bool> ignoreCondition, EnumDesignLoadScenario loadCase)
        {
            // Validation
            var chartData = new List<CsrsChartModel>();
            CsrsChartModel item = null;

            // Unlike the bending moment version, a null Totals returns at once, and Permissibles
            // is read without a null check.
            if (shearForceModel.Totals == null)
            {
                return chartData;
            }
            if (shearForceModel.Permissibles.Count(p => permissibleFilter(p).Value.HasValue) == 0 || shearForceModel.Permissibles.Count(p => permissibleFilter(p).IsNull()) == shearForceModel.Permissibles.Count)
                return chartData;

            foreach (var totalSF in shearForceModel.Totals.Where(p => p.Total.Value.HasValue))
            {
                // The x value is the item's top, where bending moments use the lateral distance.
                item = new CsrsChartModel(totalSF.GetTop(), totalSFFilter(totalSF.GetSegment(loadCase)).Value, legendString);

                if (!ignoreCondition(item))
                {
                    chartData.Add(item);
                }
            }

            return chartData;
        }
        #endregion
    }
}
