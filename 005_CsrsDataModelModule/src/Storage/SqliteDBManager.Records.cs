using System;
using System.Data;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// The record forms of ISqliteDbManager the callers use: each Root model, application
    /// information and project resource is one row (key, gzip-compressed blob, timestamp) of the
    /// tables SqliteScript.sql creates, read and written with parameterized SQL.
    /// </summary>
    public partial class SqliteDBManager
    {
        private DbContext m_dbContext;

        /// <summary>Switch the conversion reads set while old roots are filled.</summary>
        public static bool AddDescription { get; set; }

        /// <summary>Settings context of the project database (proxy creation while stub data loads).</summary>
        public DbContext DBContext
        {
            get { return m_dbContext ?? (m_dbContext = new DbContext(new SQLiteConnection(), true)); }
        }

        /// <summary>Creates a new project database (schema from SqliteScript.sql) and makes it current.</summary>
        public void CreateDBConnection(string fileName)
        {
            CreateSqliteDatabase(fileName);
        }

        /// <summary>Makes an existing project database current.</summary>
        public void CreateConnection(string fileName)
        {
            InitializeSqliteDatabase(fileName);
        }

        /// <summary>Makes the file current, creating the database when the file is new (a resource file saved anew).</summary>
        public void SetDatabaseFileName(string fileName)
        {
            if (File.Exists(fileName))
                InitializeSqliteDatabase(fileName);
            else
                CreateSqliteDatabase(fileName);
        }

        public void SetDataBase(string fileName)
        {
            InitializeSqliteDatabase(fileName);
        }

        public void Load(string fileName)
        {
            InitializeSqliteDatabase(fileName);
            // Reading the project's tables once makes a file that is no project database fail
            // here, before any model is filled from it.
            GetTableLastUpdateTime();
        }

        /// <summary>
        /// Writes the object under the key into fileName, replacing an older row. Without a
        /// timestamp the row takes the current time, as application information does.
        /// </summary>
        public void AddResourceToSqliteDB(string key, object value, string fileName, DateTime? lastUpdatedTS = null)
        {
            string table = TableOf(key);
            using (var connection = OpenConnection(fileName))
            using (var command = new SQLiteCommand("INSERT OR REPLACE INTO " + table + " VALUES (@key, @blob, @ts)", connection))
            {
                command.Parameters.AddWithValue("@key", key);
                command.Parameters.Add("@blob", DbType.Binary).Value = ObjectToByteArray(value);
                command.Parameters.Add("@ts", DbType.DateTime).Value = lastUpdatedTS ?? DateTime.Now;
                command.ExecuteNonQuery();
            }
        }

        public void UpdateRecordValue(string key, object value, string fileName, DateTime lastUpdatedTS)
        {
            AddResourceToSqliteDB(key, value, fileName, lastUpdatedTS);
        }

        /// <summary>
        /// Reads the object stored under the key in the current database; null when the file, the
        /// table or the row is missing.
        /// </summary>
        public object GetRecord(string key, Type type)
        {
            if (string.IsNullOrEmpty(m_fileName) || !File.Exists(m_fileName))
                return null;
            using (var connection = OpenConnection(m_fileName))
            using (var command = new SQLiteCommand("SELECT * FROM " + TableOf(key) + " WHERE " + KeyColumnOf(key) + " = @key", connection))
            {
                command.Parameters.AddWithValue("@key", key);
                using (var reader = command.ExecuteReader())
                {
                    return reader.Read() ? ByteArrayToObject((byte[])reader[1], type) : null;
                }
            }
        }

        public object ReadResourceFromSqliteDB(string key, Type type) { return GetRecord(key, type); }
        public object GetModel(string key, Type type) { return GetRecord(key, type); }
        public object GetModelValue(string key, Type type) { return GetRecord(key, type); }
        public object GetEntity(string key, Type type) { return GetRecord(key, type); }
        public object Read(string key, Type type) { return GetRecord(key, type); }
        public object Select(string key, Type type) { return GetRecord(key, type); }
        public object ExecuteSqlString(string key, Type type) { return GetRecord(key, type); }

        public T ReadEntity<T>(string key = null, Type type = null)
        {
            return (T)GetRecord(key ?? typeof(T).Name, type ?? typeof(T));
        }

        /// <summary>The newest timestamp stored in the current database (MinValue when empty).</summary>
        public DateTime GetTableLastUpdateTime()
        {
            DateTime latest = DateTime.MinValue;
            if (string.IsNullOrEmpty(m_fileName) || !File.Exists(m_fileName))
                return latest;
            using (var connection = OpenConnection(m_fileName))
            {
                foreach (string table in new[] { "ApplicationInformations", "InputShipEntities", "ProjectResources" })
                {
                    using (var command = new SQLiteCommand("SELECT LastUpdatedTS FROM " + table, connection))
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            DateTime ts = reader.GetDateTime(0);
                            if (ts > latest) latest = ts;
                        }
                    }
                }
            }
            return latest;
        }

        /// <summary>Writes the current project database to a new file (save as) and makes that file current.</summary>
        public void SaveToCsrheFile(string fileName)
        {
            File.Copy(m_fileName, fileName, true);
            InitializeSqliteDatabase(fileName);
        }

        public void SaveMaterialsOrStiffenerMaterialsToSqlite(string key, object value, string fileName, DateTime lastUpdatedTS)
        {
            AddResourceToSqliteDB(key, value, fileName, lastUpdatedTS);
        }

        private SQLiteConnection OpenConnection(string fileName)
        {
            var connection = new SQLiteConnection(string.Format(m_createFileDBConnectionStringFormat1, fileName));
            connection.Open();
            return connection;
        }

        /// <summary>Error and header information are application rows, the four libraries project resources, the rest Root models.</summary>
        private static string TableOf(string key)
        {
            if (key == "ErrorInfo" || key == "HeaderInfo")
                return "ApplicationInformations";
            return key.EndsWith("Resource") ? "ProjectResources" : "InputShipEntities";
        }

        private static string KeyColumnOf(string key)
        {
            switch (TableOf(key))
            {
                case "ApplicationInformations": return "InfoId";
                case "ProjectResources": return "ResourceId";
                default: return "EntityId";
            }
        }
    }
}
