/*
 * Gives the rule engine's classes many named entry points into one log, CsrsFrameworkHelper.Log,
 * and into the program's error list. Each member is a one-line forward. Most pass message,
 * category and priority through unchanged, and some fix the category or priority themselves. The
 * exception forms log exception.Message as the text, along with the exception. The
 * CalculationFailedErrorItem and ErrorDetail forms skip the log and go to
 * ValidationManager.AddError, while Log.Info only records an intermediate calculation on its
 * target. The only held objects are one Tracker and one DataLogger, and no call order is needed.
 */
using System;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    // The logging facades the rule engine's classes call under their own names; each writes
    // through CsrsFrameworkHelper.Log, the program's log.

    internal static class Logging
    {
        /// <summary>
        /// Log and Info have the same body, so the name a caller picks does not change what is
        /// written.
        /// </summary>
        public static void Log(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        public static void Info(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        /// <summary>
        /// Passes the exception object along with the caller's message, so the log gets both the
        /// caller's text and the exception.
        /// </summary>
        public static void Error(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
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
        /// <summary>
        /// Trace takes only text and always logs under Debug at Low priority, whichever class calls
        /// it.
        /// </summary>
        public static void Trace(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.Debug, EnumPriority.Low);
        public static void Message(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        public static void Write(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        public static void Information(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        /// <summary>Records input as an input of target's calculation (the rule reference and the symbol).</summary>
        public static void Info(Csrs.Common.Base.DataAttribute<double> target, Csrs.Interfaces.IDataAttribute input, string reference, string note) => target.AddIntermediateCalc(input, reference, note);
        /// <summary>
        /// The two-argument Write fills in Low priority, while the three-argument Write above keeps
        /// the caller's priority.
        /// </summary>
        public static void Write(string message, EnumCategory category) => CsrsFrameworkHelper.Log(message, category, EnumPriority.Low);
        /// <summary>
        /// Uses exception.Message as the logged text, so a null exception throws a
        /// NullReferenceException here and nothing is logged.
        /// </summary>
        public static void Message(Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(exception.Message, exception, category, priority);
        public static void Save(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        public static void Save(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
        public static void AddUserLog(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
        public static void AddDebug(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        public static void AddError(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
        /// <summary>
        /// The static initializer builds one Tracker that every caller shares, including
        /// LogManager.Instance. Tracker has no fields, so sharing it carries no state.
        /// </summary>
        public static Tracker Instance { get; } = new Tracker();

        /// <summary>The log's tracker (the ultimate strength's summary and plate details write through it).</summary>
        internal class Tracker
        {
            public void Track(string message, EnumCategory category) => CsrsFrameworkHelper.Log(message, category, EnumPriority.Low);
            /// <summary>
            /// With an exception, Track raises the priority to High, while the message-only Track
            /// above logs at Low.
            /// </summary>
            public void Track(string message, Exception exception, EnumCategory category) => CsrsFrameworkHelper.Log(message, exception, category, EnumPriority.High);
            public void LogError(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
        }
    }

    internal static class LogManager
    {
        /// <summary>
        /// Returns the same object as Log.Instance, so both names reach one tracker.
        /// </summary>
        public static Log.Tracker Instance => Log.Instance;
    }

    internal static class ExceptionData
    {
        public static void WriteErrorLog(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
    }

    internal static class ErrorLogging
    {
        public static void Log(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
    }

    internal static class ErrorLogger
    {
        public static void SaveLog(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        // StrakeCalculator's forms: a trace line, a failure with its exception, a failed strake for the error list.
        public static void Log(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.Other, EnumPriority.Normal);
        /// <summary>
        /// The one-argument Log above always uses Other at Normal priority, so Log("x") is logged
        /// as Other/Normal. This overload takes all four values from the caller.
        /// </summary>
        public static void Log(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
        /// <summary>
        /// Writes nothing to the log: the failed item goes to the program's error list through
        /// ValidationManager.AddError.
        /// </summary>
        public static void Log(CalculationFailedErrorItem error) => Csrs.Common.Validation.ValidationManager.AddError(error);
    }

    internal static class SCNTLogger_API
    {
        /// <summary>
        /// This nested LogManager is a different type from Csrs.RuleEngine.LogManager. Callers
        /// reach it as SCNTLogger_API.LogManager.AddLog.
        /// </summary>
        internal static class LogManager
        {
            public static void AddLog(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }
    }

    internal static class Project
    {
        public static void LogNotification(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        /// <summary>
        /// As in the other exception-only forms, the logged text is exception.Message, so the
        /// exception must not be null.
        /// </summary>
        public static void LogException(Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(exception.Message, exception, category, priority);
    }

    internal static class ProcessingStatusEvent
    {
        public static void DispatchMessage(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        /// <summary>
        /// Shares its name with the message overload, and C# picks between them by the type of the
        /// first argument.
        /// </summary>
        public static void DispatchMessage(Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(exception.Message, exception, category, priority);
    }
}

namespace Csrs.RuleEngine.CSRS
{
    internal static class LogService
    {
        /// <summary>
        /// Code in the Csrs.RuleEngine.CSRS namespace can call it without a using directive. It
        /// forwards the same way as Project.LogException.
        /// </summary>
        public static void WriteLog(Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(exception.Message, exception, category, priority);
    }
}

namespace Csrs.DataModel
{
    /// <summary>The data-model log the ultimate strength's hard corner identification writes to: the program's log.</summary>
    internal class DataLogger
    {
        /// <summary>
        /// One shared instance is created here, but the implicit public constructor still allows
        /// more. Since the class has no fields, every instance writes to the same program log.
        /// </summary>
        public static DataLogger Instance { get; } = new DataLogger();
        public void LogEvent(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        /// <summary>
        /// Logs exception.Message together with the exception, so a null exception throws before
        /// anything is written.
        /// </summary>
        public void LogError(Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(exception.Message, exception, category, priority);
    }
}

namespace Csrs.RuleEngine
{
    /// <summary>The log facade LongCorrBHDCalculator writes through.</summary>
    internal static class LogUtil
    {
        public static void WriteLog(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
    }

    /// <summary>A calculation error shown in the program's error list (a validation error of the section's rule task).</summary>
    internal class ErrorDetail : Csrs.Common.Validation.CsrsValidationError
    {
        /// <summary>
        /// Passes all thirteen arguments to CsrsValidationError in the same order and adds nothing,
        /// so each argument means what the base class makes of it.
        /// </summary>
        public ErrorDetail(string key, string displayName, string errorMessage, string model, string section, bool allowNavigation, EnumErrorType errTyp,
            EnumErrorCategory errCategory, string msgFormat, string taskID, string className, int modelId, int iWorkFlowID)
            : base(key, displayName, errorMessage, model, section, allowNavigation, errTyp, errCategory, msgFormat, taskID, className, modelId, iWorkFlowID)
        {
        }
    }

    /// <summary>Adds calculation errors to the program's error list.</summary>
    internal static class ErrorLogManager
    {
        /// <summary>
        /// Sends the error to ValidationManager.AddError, the same list that
        /// ErrorLogger.Log(CalculationFailedErrorItem) feeds. Nothing goes to the log.
        /// </summary>
        public static void AddError(ErrorDetail error) => Csrs.Common.Validation.ValidationManager.AddError(error);
    }
}
