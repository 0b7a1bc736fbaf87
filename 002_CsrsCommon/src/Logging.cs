using System;
using System.Configuration;
using System.Linq;
using System.Windows;
using Csrs.Common.CommonEntities.Enumeration;
using Microsoft.Practices.Prism.Logging;

namespace Csrs.Common
{
    /// <summary>
    /// The log4net logger behind every logging facade of the program.
    /// </summary>
    public partial class CsrsLogger
    {
        /// <summary>
        /// The facade's category for a program category: Error is logged as an exception, the
        /// other program categories (General, Performance ...) as information.
        /// </summary>
        public static Category ToCategory(EnumCategory category)
        {
            if (category <= EnumCategory.Warn)
            {
                return (Category)category;
            }
            return category == EnumCategory.Error ? Category.Exception : Category.Info;
        }

        public static void Debug(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.Debug, EnumPriority.Low);
        public static void WriteLog(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);

        public void WritetoFile(string message)
        {
            m_log.Info(message);
        }

        public void LogError(string message, Category category, Priority priority)
        {
            Log(message, category, priority);
        }
        public static void SaveResultsInformation(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.Results, EnumPriority.Low);
        public static void SaveResultsInformation(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        public static void SaveLogInformation(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
    }

    /// <summary>
    /// Logging entry points used across the program; all write through the registered
    /// ILoggerFacade (a CsrsLogger).
    /// </summary>
    public class Logger
    {
        private static readonly Logger m_instance = new Logger();

        public static Logger Instance
        {
            get { return m_instance; }
        }

        public static Logger GetInstance()
        {
            return m_instance;
        }

        public void WriteLog(string message, EnumCategory category, EnumPriority priority)
        {
            CsrsFrameworkHelper.Log(message, category, priority);
        }

        public void Log(string message, EnumCategory category, EnumPriority priority)
        {
            CsrsFrameworkHelper.Log(message, category, priority);
        }

        public static void Log(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);

        public static void LogMessage(string message, EnumCategory category = EnumCategory.Info, EnumPriority priority = EnumPriority.Low)
        {
            CsrsFrameworkHelper.Log(message, category, priority);
        }

        // The forms the modeler calls.
        public void LogEntry(string message, EnumCategory category, EnumPriority priority = EnumPriority.Low) => CsrsFrameworkHelper.Log(message, category, priority);
        public void LogEntry(string message, string detail, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message + detail, exception, category, priority);
        public void LogInfo(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        public void LogException(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
        public static void Error(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.Error, EnumPriority.High);
        public static void Log(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.Error, EnumPriority.High);
        public static void Write(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        public static void logDebugData(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        public static void log(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        public static void LogError(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        // The forms the internal pressure rules call (017 InternalPressure.PressureTable).
        public static void Information(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.General, EnumPriority.Normal);
        public static void Trace(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.Debug, EnumPriority.Low);

        /// <summary>
        /// Suffix of the log file name: the day the session started, e.g. "20240131".
        /// </summary>
        public static string GetFileName(AppContext context)
        {
            return m_started.ToString("yyyyMMdd");
        }

        private static readonly DateTime m_started = DateTime.Now;

        /// <summary>
        /// The logger the bootstrapper creates.
        /// </summary>
        public class LoggerFacade : CsrsLogger
        {
        }

        /// <summary>
        /// Sets the level of the log4net root logger ("DEBUG", "INFO", "ERROR" ...).
        /// </summary>
        public static class LogConfigurator
        {
            public static void SetLogLevel(string level)
            {
                CsrsLogger.SetLogingLevel(level);
            }
        }

        public static class LogManager
        {
            public static void LogException(Exception exception, EnumCategory category, EnumPriority priority)
            {
                CsrsFrameworkHelper.Log(exception, category, priority);
            }

            public static void Log(string message, EnumCategory category, EnumPriority priority)
            {
                CsrsFrameworkHelper.Log(message, category, priority);
            }
        }
        public static void Log(Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(exception, category, priority);
    }

    /// <summary>
    /// The log the shell writes its timings to; Clear empties the log file for the next project.
    /// </summary>
    public static class LogService
    {
        /// <summary>The tank detection's names: a message logged, a notice shown in the error list (and taken off), Patran's busy state ended.</summary>
        public static void LogMessage(string message)
        {
            Log(message, EnumCategory.Info, EnumPriority.Low);
        }

        public static void OpenCloseNotificationWindow(Csrs.Common.Validation.CsrsValidationError notice)
        {
            Csrs.Common.Validation.ValidationManager.AddError(notice);
        }

        public static void ShowPatranErrorNotification(Csrs.Common.Validation.CsrsValidationError notice)
        {
            Csrs.Common.Validation.ValidationManager.AddError(notice);
        }

        public static void CloseBusyIndicator()
        {
            CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IProgressbar>("Progressbar")?.CloseProgressForPatran();
        }

        public static void Log(string message, EnumCategory category, EnumPriority priority)
        {
            CsrsFrameworkHelper.Log(message, category, priority);
        }

        public static void Trace(string message, EnumCategory category, EnumPriority pri) => Log(message, category, pri);

        public static void Clear()
        {
            foreach (log4net.Appender.FileAppender appender in log4net.LogManager.GetRepository().GetAppenders().OfType<log4net.Appender.FileAppender>())
            {
                appender.AppendToFile = false;
                appender.ActivateOptions();
            }
        }
    }

    /// <summary>
    /// Logs an exception and shows its message to the user.
    /// </summary>
    public static class ExceptionHandling
    {
        public static void LogAndShowException(Exception exception, EnumCategory category, EnumPriority priority)
        {
            CsrsFrameworkHelper.Log(exception, category, priority);
            UnityInitializer.GetContainer().Resolve<IDialogService>().ShowMessageBox(ConfigurationManager.AppSettings["ApplicationName"], exception.Message,
                MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    public static class CommonMethods
    {
        /// <summary>
        /// Name of the method that calls this one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetMethodName()
        {
            return new System.Diagnostics.StackFrame(1).GetMethod().Name;
        }

        /// <summary>
        /// Records a user activity (such as a view's load time) in the log.
        /// </summary>
        public static void ActivityLog(string message, EnumCategory category, EnumPriority priority)
        {
            CsrsFrameworkHelper.Log(message, category, priority);
        }

        /// <summary>The file's name without its folder.</summary>
        public static string GetFileNameFromPath(string path) => System.IO.Path.GetFileName(path);

        /// <summary>Shows the value beside the item (its tag).</summary>
        public static void SetControlTag(control item, double value) => item.Tag = value;

        /// <summary>The attribute's value as a number, 0 when it has none.</summary>
        public static double GetConvertedValue(Csrs.Common.Base.NDataAttribute<double> value) => value?.NullableValue ?? 0;

        /// <summary>The text of a message key (the error messages' resource).</summary>
        public static string ResourceString(string key) => CsrsFrameworkHelper.GetErrorMessage(key);

        /// <summary>Shows the message as a warning with an OK button.</summary>
        public static void DisplayMessageOnMessageBox(string caption, string message, IDialogService dialogService)
        {
            dialogService.ShowMessage(caption, message, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>The stored (binary) form of the resource, which the data manager reads back as a copy (LoadNestedPmaModels).</summary>
        public static byte[] UnzipBinary(object dataManager, object resource) => Csrs.Common.Services.CommonService.SerializeToBinary(resource);

        /// <summary>A copy of the stiffener (through its stored form), none for none.</summary>
        public static T ClonePMAStiffeners<T>(T stiffener) where T : class
        {
            return stiffener == null ? null : Csrs.Common.Services.CommonService.DeserializeToObject(Csrs.Common.Services.CommonService.SerializeToBinary(stiffener), stiffener.GetType()) as T;
        }

        /// <summary>Set when a library change leaves the tab pages and the model to be built again.</summary>
        public static bool RefreshStage2TabPage { get; set; }
        public static bool heyToolModelFlag { get; set; }
        /// <summary>Whether the note that a similar stiffener is already in the library shows.</summary>
        public static bool IsSimilarStiffenerMessageShown { get; private set; }

        public static void ShowHideSimilarStiffenerMessage(bool show)
        {
            IsSimilarStiffenerMessageShown = show;
        }
    }

    /// <summary>An item shown with a tag: a value beside it (the group tree's nodes).</summary>
    public interface control
    {
        object Tag { get; set; }
    }

    public static class CsrsMessageBox
    {
        /// <summary>
        /// Logs the exception and shows its message.
        /// </summary>
        public static void Show(CsrsException exception)
        {
            exception.LogAndDisplay();
        }
    }

    public static class LoggerUtil
    {
        /// <summary>Logs through a Prism logger under the program's category and priority.</summary>
        public static void Log(this ILoggerFacade logger, string message, EnumCategory category, EnumPriority priority) =>
            logger.Log(message, CsrsLogger.ToCategory(category), (Priority)priority);

        public static void WriteToLog(string message, EnumCategory category, EnumPriority priority)
        {
            CsrsFrameworkHelper.Log(message, category, priority);
        }
    }

    /// <summary>The logger under the stiffener library's name.</summary>
    public static class LoggingService
    {
        public static class Logger
        {
            public static void Log(Exception exception, EnumCategory category, EnumPriority priority) => Csrs.Common.Logger.Log(exception, category, priority);
        }
    }

    public static class ExceptionHandlerService
    {
        public static void LogException(CsrsException exception)
        {
            exception.Log();
        }
    }

    public static class ExceptionHandler
    {
        /// <summary>
        /// Logs an exception raised while logging or looking up texts.
        /// </summary>
        public static void ProcessExceptions(CsrsException exception)
        {
            System.Diagnostics.Trace.TraceError(exception.Message);
        }
    }

    /// <summary>
    /// Message texts for error codes.
    /// </summary>
    public static class ErrorMessageKeys
    {
        public static string GetErrorName(string errorCode)
        {
            string message = null;
            try
            {
                message = CsrsFrameworkHelper.GetErrorMessage(errorCode);
            }
            catch (Exception)
            {
                // No resource provider yet: the code itself is the text.
            }
            return string.IsNullOrEmpty(message) ? errorCode : message;
        }
    }

    /// <summary>The logging forms the loads screens call: the logger for a class, and the entry into a method.</summary>
    public static class LogHelper
    {
        public static Logger GetLogger(Type type) => Logger.Instance;

        public static void LogMethodEntry(Logger logger, [System.Runtime.CompilerServices.CallerMemberName] string method = null) =>
            logger.Log("Entering " + method, EnumCategory.Info, EnumPriority.Low);
        public static void Log(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);

        /// <summary>Logs an error met in a rule step (017 InternalPressure.HatchwayArea).</summary>
        public static void SaveErrorLog(string message, Exception exception, EnumCategory category, EnumPriority priority) =>
            CsrsFrameworkHelper.Log(message, exception, category, priority);
    }
}

namespace Csrs.Common.ErrorHandler
{
    public class ErrorHandler
    {
        private static readonly ErrorHandler m_instance = new ErrorHandler();

        public static ErrorHandler Instance
        {
            get { return m_instance; }
        }

        /// <summary>
        /// Logs an error met while validating.
        /// </summary>
        public void AddError(string message, EnumCategory category, EnumPriority priority)
        {
            CsrsFrameworkHelper.Log(message, category, priority);
        }

        public static void LogExceptions(string message, Exception exception, EnumCategory category, EnumPriority priority)
        {
            CsrsFrameworkHelper.Log(message, exception, category, priority);
        }
    }
}
