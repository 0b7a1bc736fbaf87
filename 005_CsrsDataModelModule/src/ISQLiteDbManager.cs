/*
 * Declares paired store and fetch calls for model, app-info and project-resource objects in a
 * SQLite database file. Each fetch is keyed by a name and returns an object after being given a
 * Type. Inserts take the file name, and model and resource inserts also take a DateTime.
 */
using System;

namespace Csrs.DataModelModule
{
    public interface ISqliteDbManager
    {
        void CreateSqliteDatabase(string fileName);
        void InitializeSqliteDatabase(string fileName);
        void InsertBlobEF(string modelName, object modelObject, string fileName, DateTime dt);
        object GetBlobEF(string modelName, Type typeObject);
        void InsertAppInfoBlobEF(string modelName, object modelObject, string fileName);
        object GetAppInfoBlobEF(string modelName, Type typeObject);
        DateTime GetAppLastUpdatedTS();
        void InsertProjectResourceBlobEF(string _resourceName, object resourceObject, string fileName, DateTime dt);
        object GetProjectResourceBlobEF(string _resourceName, Type typeObject);
        /// <summary>
        /// Takes the object by ref together with its Type and returns an object.
        /// </summary>
        object DeepCopy(ref object ObjectToCopy, Type objectType);

        // The record forms the callers use (SqliteDBManager.Records.cs).
        System.Data.Entity.DbContext DBContext { get; }
        void CreateDBConnection(string fileName);
        void CreateConnection(string fileName);
        void SetDatabaseFileName(string fileName);
        void SetDataBase(string fileName);
        void Load(string fileName);
        /// <summary>
        /// lastUpdatedTS is an optional nullable DateTime here, while UpdateRecordValue requires a
        /// non-null one.
        /// </summary>
        void AddResourceToSqliteDB(string key, object value, string fileName, DateTime? lastUpdatedTS = null);
        void UpdateRecordValue(string key, object value, string fileName, DateTime lastUpdatedTS);
        object GetRecord(string key, Type type);
        object ReadResourceFromSqliteDB(string key, Type type);
        object GetModel(string key, Type type);
        object GetModelValue(string key, Type type);
        object GetEntity(string key, Type type);
        object Read(string key, Type type);
        object Select(string key, Type type);
        object ExecuteSqlString(string key, Type type);
        /// <summary>
        /// Both key and type default to null, so it can be called with neither argument, and the
        /// result is typed by T.
        /// </summary>
        T ReadEntity<T>(string key = null, Type type = null);
        DateTime GetTableLastUpdateTime();
        void SaveToCsrheFile(string fileName);
        void SaveMaterialsOrStiffenerMaterialsToSqlite(string key, object value, string fileName, DateTime lastUpdatedTS);
    }
}
