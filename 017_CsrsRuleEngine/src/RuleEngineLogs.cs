using System;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    // The logging facades the rule engine's classes call under their own names; each writes
    // through CsrsFrameworkHelper.Log, the program's log.

    internal static class Logging
    {
        public static void Log(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
    }

    internal static class BConsoleLog
    {
        public static void Write(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
    }

    internal static class BaseMessagePackCreator
    {
        public static void WriteDebugMessage(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
    }

    internal static class Log
    {
        public static void Trace(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.Debug, EnumPriority.Low);
        public static void Message(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        public static void Write(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        public static void Information(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        /// <summary>Records input as an input of target's calculation (the rule reference and the symbol).</summary>
        public static void Info(Csrs.Common.Base.DataAttribute<double> target, Csrs.Interfaces.IDataAttribute input, string reference, string note) => target.AddIntermediateCalc(input, reference, note);
    }
}
