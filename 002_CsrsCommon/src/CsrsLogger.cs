/*
 * Wraps a log4net logger behind Prism's ILoggerFacade, mapping Prism categories onto log4net
 * levels. Initialize must run first: it loads the log4net XML configuration, then appends a
 * per-application name to each configured appender's file path. The static members act on the
 * shared log4net repository, so they affect every logger in the process.
 */
using System;

using log4net;

using Microsoft.Practices.Prism.Logging;

using Csrs.Common.CommonEntities.Enumeration;
using log4net.Appender;
using System.IO;
using log4net.Repository;
using log4net.Repository.Hierarchy;

namespace Csrs.Common
{
    public partial class CsrsLogger : ILoggerFacade
    {
        private readonly ILog m_log;

        public CsrsLogger()
        {
            m_log = LogManager.GetLogger(typeof(CsrsLogger));
        }

        public void Initialize()
        {
            // Order matters: SetFileName rewrites appenders that exist only once Configure has
            // read the configuration.
            log4net.Config.XmlConfigurator.Configure();
            SetFileName();
        }

        public void Log(String message, Category category, Priority priority)
        {
            try
            {
                // Debug, Warn and Info go to the log4net levels of the same name, and Exception
                // goes to Error. Any other category is dropped without logging, and priority is
                // never used.
                switch (category)
                {
                    case Category.Debug:
                        m_log.Debug(message);
                        break;

                    case Category.Warn:
                        m_log.Warn(message);
                        break;

                    case Category.Exception:
                        m_log.Error(message);
                        break;

                    case Category.Info:
                        m_log.Info(message);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The rethrown CsrsException carries the failure's message and that failure's
                // inner exception, not the caught exception itself.
                throw new CsrsException(ex.InnerException, ex.Message);
            }
        }

        public static void SetFileName()
        {
            ILoggerRepository rep = LogManager.GetRepository();

            foreach (IAppender appender in rep.GetAppenders())
            {
                FileAppender fileAppender = (FileAppender)appender;
                // Each call appends to the current path. A configured path "logs/app" becomes
                // "logs/app" plus the name plus ".log", and a second call would add the suffix
                // again. ActivateOptions makes the appender reopen at the new path.
                fileAppender.File = fileAppender.File + Logger.GetFileName(AppContext.Current) + ".log";
                fileAppender.ActivateOptions();
            }
        }

        public static void SetLogingLevel(string strLogLevel)
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
            log4net.Repository.Hierarchy.Logger rootLogger = hierarchy.Root;
            // The name is looked up in the repository's level map, for example "DEBUG" or "ERROR".
            // Changing the root level changes the threshold for every logger that inherits it.
            rootLogger.Level = hierarchy.LevelMap[strLogLevel];
        }
    
        /// <summary>The report charts' forms: an error with its exception, and an error message.</summary>
        public static void Error(string message, Exception exception, EnumCategory category, EnumPriority priority)
        {
            // A null exception still logs, as the message followed by ": " and nothing else.
            CsrsFrameworkHelper.Log(message + ": " + exception?.Message, category, priority);
        }

        public void Error(string message, Category category, Priority priority)
        {
            Log(message, category, priority);
        }
}
}
