using System;

namespace Csrs.DataModelModule
{
    public interface ISqliteDbManager
    {
        void CreateSqliteDatabase(string fileName);
        void InitializeSqliteDatabase(string fileName);
        /// <summary>
        /// The timestamp is passed in by the caller rather than taken at insert time, so it records
        /// whatever time the caller chooses.
        /// </summary>
        void InsertBlobEF(string modelName, object modelObject, string fileName, DateTime dt);
        object GetBlobEF(string modelName, Type typeObject);
        void InsertAppInfoBlobEF(string modelName, object modelObject, string fileName);
        object GetAppInfoBlobEF(string modelName, Type typeObject);
        DateTime GetAppLastUpdatedTS();
        void InsertProjectResourceBlobEF(string _resourceName, object resourceObject, string fileName, DateTime dt);
        object GetProjectResourceBlobEF(string _resourceName, Type typeObject);
        /// <summary>
        /// The object is passed by ref and the type to copy as is given separately, so the caller
        /// states the type explicitly.
        /// </summary>
        object DeepCopy(ref object ObjectToCopy, Type objectType);
    }
}
