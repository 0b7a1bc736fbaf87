using System;
using System.Diagnostics;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// What the database manager reaches: the program's container and a log of its failures.
    /// </summary>
    public static class DataModelModuleProvider
    {
        public static IUnityContainer Container
        {
            get { return ServiceLocator.Current.GetInstance<IUnityContainer>(); }
        }

        public static readonly DataModelLog LogSystem = new DataModelLog();
    }

    /// <summary>Writes log lines with their category and priority to the trace listeners.</summary>
    public class DataModelLog
    {
        public void WriteLine(string message, Exception exc, EnumCategory category, EnumPriority priority)
        {
            WriteLine(message + " " + exc, category, priority);
        }

        public void WriteLine(Exception exc, EnumCategory category, EnumPriority priority)
        {
            WriteLine(exc.ToString(), category, priority);
        }

        public void WriteLine(string message, EnumCategory category, EnumPriority priority)
        {
            Trace.WriteLine(string.Format("{0} {1}: {2}", category, priority, message));
        }
    }

    /// <summary>Message texts of the database manager (the G000nn codes) and the current database path.</summary>
    public static class SqliteResourceHelper
    {
        public static string GetStringResource(string code)
        {
            try
            {
                return Csrs.Resources.Errors.ResourceManager.GetString(code) ?? code;
            }
            catch (System.Resources.MissingManifestResourceException)
            {
                return code;
            }
        }

        public static string GetAppDbPath()
        {
            return ServiceLocator.Current.GetInstance<ISqliteDbManager>("SqliteDBManager") is SqliteDBManager manager ? manager.m_fileName : null;
        }
    }
}
