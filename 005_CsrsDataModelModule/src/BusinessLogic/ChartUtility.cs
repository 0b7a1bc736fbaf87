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

            // The rows are those of the model's current input type. A null TotalBM skips this
            // check, but a missing entry for that input type means there are no results.
            if (bendingMoment.TotalBM != null && (!bendingMoment.TotalBM.ContainsKey(bendingMoment.InputType) || bendingMoment.TotalBM[bendingMoment.InputType] == null))
            {
                return chartData;
            }
            // A null Permissibles collection skips this check. Otherwise the series stays empty
            // when no allowable limit has a value, or when every limit is blank; both tests are
            // needed, since a limit can lack a value without being blank.
            if (bendingMoment.PSWBM != null && bendingMoment.PSWBM.ContainsKey(bendingMoment.InputType) && (bendingMoment.PSWBM[bendingMoment.InputType].Count(p => permissibleFilter(p).Nvalue.HasValue) == 0 || bendingMoment.PSWBM[bendingMoment.InputType].Count(p => !permissibleFilter(p).Nvalue.HasValue) == bendingMoment.PSWBM[bendingMoment.InputType].Count))
                return chartData;

            if (bendingMoment.TotalBM != null)
            {
                // Rows without a position are skipped; the plotted value comes from the caller's
                // filter on the row's item for this load case.
                foreach (var totalBM in bendingMoment.TotalBM[bendingMoment.InputType].Where(p => p.X.Nvalue.HasValue))
                {
                    item = new CsrsChartModel(totalBM.X.Value, totalBMFiler(totalBM.BMItem[loadCase]).Nvalue, legendString);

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

            // Unlike the bending moment version, a null TotalSF returns at once, and PSWSF is read
            // without a null check.
            if (shearForceModel.TotalSF == null)
            {
                return chartData;
            }
            if (shearForceModel.PSWSF.Count(p => permissibleFilter(p).Nvalue.HasValue) == 0 || shearForceModel.PSWSF.Count(p => !permissibleFilter(p).Nvalue.HasValue) == shearForceModel.PSWSF.Count)
                return chartData;

            foreach (var totalSF in shearForceModel.TotalSF.Where(p => p.X.Nvalue.HasValue))
            {
                // The x value is the row's position along the ship.
                item = new CsrsChartModel(totalSF.X.Value, totalSFFilter(totalSF.SFItem[loadCase]).Nvalue, legendString);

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
