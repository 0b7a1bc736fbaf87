using System.Linq;
using Csrs.Common;
using Csrs.DataModel.Entities;

namespace Csrs.ReportUIModule
{
    /// <summary>
    /// The project's models as the report charts read them (written from their calls): the report
    /// options of the activated model, its moments, forces, frames and particulars, the project and
    /// the hull girder loads.
    /// </summary>
    internal static class ReportHelper
    {
        private static Root Project => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

        public static ReportOptionsModel GetReportOptions() =>
            Project?.GlobalReportOptionsModel?.ReportOptions?.FirstOrDefault(o => o.ModelID == AppContext.Current.ModelID);

        public static BendingMomentModel GetBendingMomentModel() => Project?.BendingMomentModel;

        public static ShearForceModel GetShearForceModel() => Project?.ShearForceModel;

        public static FrameTableModel GetFrameTableModel() => Project?.FrameTableModel;

        public static LongModelinglModel GetLongModelingModel() => Project?.LongModelinglModel;

        public static PrincipleParticularsModel GetPrincipleParticularsModel() => Project?.PrincipleParticularsModel;

        public static ProjectModel GetCurrentActiveProject() => Project?.ProjectModel;

        public static HullGirderLoadsModel GetAllHullGirderLoadData() => Project?.HullGirderLoadsModel;

        /// <summary>The kind of loads (0 strength, 1 fatigue) of the activated model's hull girder load item, if it has one.</summary>
        public static int? GetCurrentHullGirderLoadType() =>
            GetAllHullGirderLoadData()?.HullGirderLoadItems?.FirstOrDefault(i => i.ModelId.Value == AppContext.Current.ModelID)?.LoadType;
    }

    /// <summary>The unit conversions of the report graphics (written from their call).</summary>
    internal static class ReportConversionFunctions
    {
        /// <summary>The attribute's value in the given length unit (mm); false when it has no unit it converts from.</summary>
        public static bool ConvertToMM(Csrs.Common.Base.DataAttribute<double> value, string unit, out double result)
        {
            result = 0;
            return value != null && value.TryGetValueAs(unit, out result);
        }
    }
}
