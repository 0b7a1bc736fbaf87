using System;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The logging facades and the principal particulars the shear-flow steps call under their own
    /// names; each log writes through CsrsFrameworkHelper.Log, the program's log.
    /// </summary>
    public partial class ShearFlowProcedure
    {
        private static class Logger
        {
            public static void Logs(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
            public static void Log(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
            public static void HandleError(Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(exception, category, priority);
        }

        private static class Csrs_Logger
        {
            public static void Log(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }

        private static class LogManager
        {
            public static void Log(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }

        private static class Trace
        {
            public static void Log(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }

        private static class RepositoryHelper
        {
            public static void Write(string message, EnumCategory category) => CsrsFrameworkHelper.Log(message, category, EnumPriority.Low);
        }

        private void RuleOutput(string message, EnumPriority priority)
        {
            CsrsFrameworkHelper.Log(message, EnumCategory.Information, priority);
        }

        /// <summary>
        /// The principal particulars of the project the program holds (its Root).
        /// </summary>
        private static class FrameManager
        {
            public static PrincipleParticularsModel GetCurrentLoadingCondition()
            {
                return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
            }
        }
    }
}

namespace Csrs.RuleEngine.Debugger
{
    /// <summary>
    /// The modeler log the stiffener shear-flow step writes to: the program's log.
    /// </summary>
    internal sealed class Debugger
    {
        public void ModelerLog(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
    }
}
