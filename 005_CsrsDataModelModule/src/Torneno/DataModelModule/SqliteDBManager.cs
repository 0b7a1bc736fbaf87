/*
 * Keeps project data in SQLite files and reads rows from a separate resource library.
 * CreateSqliteDatabase builds a new file from an embedded SQL script, and InitializeSqliteDatabase
 * points at an existing file. Both then register an Entity Framework context in the Unity
 * container, under a name chosen from the file name. The Insert/Get methods turn objects into
 * gzip-compressed blobs and store them by string id in three tables. Writes resolve the context
 * from the file name passed in, while reads use m_fileName, so one of the two setup calls must run
 * first. Library tables are read by reflection through the connection set by
 * InitializeResourceDatabase, and most failures are logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;

namespace Csrs.DataModelModule
{
    public partial class SqliteDBManager : ISqliteDbManager, ISqliteDbResourceManager
    {
        #region Fields

        /// <summary>
        /// Script text cached by DatabaseScript; it stays null until the first read of that
        /// property, then it is reused for the life of this instance.
        /// </summary>
        private string _createDatabaseSQL;

        /// <summary>
        /// Set to true only by InitializeSqliteDatabase, after the context registration succeeds;
        /// CreateSqliteDatabase leaves it unchanged.
        /// </summary>
        private bool m_bDBCreated;
        /// <summary>
        /// The connection string last built by CreateSqliteDatabase or InitializeSqliteDatabase, so
        /// it reflects whichever of the two ran last.
        /// </summary>
        public string m_connString;

        /// <summary>
        /// Used only when the file is created from the script; New=True asks the provider for a new
        /// database file.
        /// </summary>
        private readonly string m_createFileDBConnectionStringFormat = "Data Source={0};New=True;Version=3;";
        private readonly string m_createFileDBConnectionStringFormat1 = "Data Source={0};Version=3;PRAGMA synchronous=OFF;";

        /// <summary>
        /// The file that GetModelConnectionString and all three Get...BlobEF readers use; only the
        /// two setup methods write it.
        /// </summary>
        public string m_fileName;
        public string m_modelContextConnectionStringFormat = "metadata=res://*/{0}.csdl|res://*/{0}.ssdl|res://*/{0}.msl;provider=System.Data.SQLite;provider connection string=\"data source={1}\"";

        /// <summary>
        /// Connection string for the resource library, set only by InitializeResourceDatabase;
        /// every library read through ReadResourceTable depends on it being set first.
        /// </summary>
        private string m_resConnString;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Creates a manager with no file and no registration; Instance uses this form.
        /// </summary>
        public SqliteDBManager()
        {
        }

        /// <summary>
        /// Creates the file and registers its context during construction; failures are logged
        /// inside CreateSqliteDatabase, not thrown from here.
        /// </summary>
        public SqliteDBManager(string fileName)
        {
            CreateSqliteDatabase(fileName);
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Reads the embedded script "Csrs.DataModelModule.SqliteScript.sql" from this assembly on
        /// first use, then serves the cached copy.
        /// </summary>
        public string DatabaseScript
        {
            get
            {
                if (_createDatabaseSQL == null)
                {
                    using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Csrs.DataModelModule.SqliteScript.sql"))
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            _createDatabaseSQL = reader.ReadToEnd();
                        }
                    }
                }
                return _createDatabaseSQL;
            }
        }

        #endregion Properties

        #region ISqliteDbManager implementation

        /// <summary>
        /// Method returns entity depending based on the file path
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public string GetInputModelEntity(string filePath)
        {
            // Only the bare file name is checked, so directories in the path do not count.
            string fileName = Path.GetFileName(filePath);
            string entityName = "TornenoDataModelEntities";
            // Picks the Unity registration name. "~a.db" starts with '~' and maps to the temp
            // entities. "a~b.db" has '~' at index 2 and keeps the default, as do null and empty
            // paths.
            int index = -1;
            if (!string.IsNullOrEmpty(fileName))
            {
                index = fileName.IndexOf('~');
                if (index == 0)
                {
                    entityName = "TornenoTempDataModelEntities";
                }
            }
            return entityName;
        }

        /// <summary>
        /// Mehtod to create sqlite database.
        /// </summary>
        /// <param name="fileName"></param>
        public void CreateSqliteDatabase(string fileName)
        {
            // The order matters: m_fileName must be set before registration, because
            // GetModelConnectionString reads it to build the EF connection string.
            try
            {
                m_connString = string.Format(m_createFileDBConnectionStringFormat, fileName);
                m_fileName = fileName;
                // Opening with New=True creates the file, and the schema script then runs inside
                // it.
                var connection = new System.Data.SQLite.SQLiteConnection(m_connString);
                connection.Open();
                // The whole script runs as one command inside one transaction, so the schema is
                // committed together or not at all.
                using (var transaction = connection.BeginTransaction())
                {
                    var command = new System.Data.SQLite.SQLiteCommand(DatabaseScript, connection);
                    command.ExecuteNonQuery();
                    transaction.Commit();
                    command.Dispose();
                }
                // The raw connection closes before the named context is registered below.
                // Registering again under the same name replaces the earlier mapping, so the most
                // recent file wins for that name.
                connection.Close();
                // Register type mappings with the Unity container.
                DataModelModuleProvider.Container.RegisterType<CsrsEntities>(GetInputModelEntity(fileName), new InjectionConstructor(new object[] { GetModelConnectionString("TornenoInputModel") }));
            }
            catch (Exception exc)
            {
                // The error is logged and nothing is thrown; m_connString and m_fileName may
                // already hold the new file even though setup did not finish.
                DataModelModuleProvider.LogSystem.WriteLine(SqliteResourceHelper.GetStringResource("G00035"),
                    exc, EnumCategory.General, EnumPriority.High);
            }
        }

        /// <summary>
        /// Initializes the SQLite database for the given file.
        /// </summary>
        /// <param name="fileName"></param>
        public void InitializeSqliteDatabase(string fileName)
        {
            try
            {
                // No script runs and no connection opens here, so a missing or unreadable file
                // shows up only when a context is first used.
                m_connString = string.Format(m_createFileDBConnectionStringFormat1, fileName);
                m_fileName = fileName;
                // Register type mappings with the Unity container.
                DataModelModuleProvider.Container.RegisterType<CsrsEntities>(GetInputModelEntity(fileName), new InjectionConstructor(new object[] { GetModelConnectionString("TornenoInputModel") }));
                // Reached only if the registration above did not throw.
                m_bDBCreated = true;
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(SqliteResourceHelper.GetStringResource("G00036"),
                    exc, EnumCategory.General, EnumPriority.High);
            }
        }

        /// <summary>
        /// Method to Insert serialized Blob data to the output file.
        /// </summary>
        /// <param name="modelName"></param>
        /// <param name="modelObject"></param>
        /// <param name="fileName"></param>
        /// <param name="dt"> </param>
        public void InsertBlobEF(string modelName, object modelObject, string fileName, DateTime dt)
        {
            // Inserts or replaces a model blob keyed by modelName. Replacement happens only when
            // the stored LastUpdatedTS is older than dt. With a stored time of 10:00, dt 10:05
            // replaces the blob, while dt 10:00 or 09:55 leaves it unchanged.
            CsrsEntities entities = null;
            try
            {
                string id;
                // The context is resolved from the fileName argument, not m_fileName, so a
                // registration must already exist for the name that file maps to.
                entities = DataModelModuleProvider.Container.Resolve<CsrsEntities>(GetInputModelEntity(fileName));
                // Serializing happens before any query, so an object that cannot be converted
                // stops the write before the database is touched.
                byte[] nBuffer = ObjectToByteArray(modelObject);

                id = modelName;

                // The existence check and the fetch are two separate queries on the same key.
                if (entities.InputShipEntities.Any(e => e.EntityId == id))
                {
                    InputShipEntity existingEntity = entities.InputShipEntities.FirstOrDefault(e => e.EntityId == id);

                    // When the guard is false, no change is tracked, and SaveChanges below writes
                    // nothing.
                    if (existingEntity.LastUpdatedTS < dt)
                    {
                        // EntityId, LastUpdatedTS and Blob are set on this detached copy, and
                        // ApplyCurrentValues copies them onto the tracked row.
                        InputShipEntity modelEntityToUpdate = new InputShipEntity();
                        modelEntityToUpdate.EntityId = existingEntity.EntityId;
                        modelEntityToUpdate.LastUpdatedTS = dt;
                        modelEntityToUpdate.Entity_Blob = nBuffer;
                        entities.InputShipEntities.Attach(existingEntity);

                        // update model with entityToUpdate values
                        entities.InputShipEntities.ApplyCurrentValues(modelEntityToUpdate);
                    }
                }
                else
                {
                    InputShipEntity entity = new InputShipEntity();
                    entity.EntityId = modelName;
                    entity.LastUpdatedTS = dt;
                    entity.Entity_Blob = nBuffer;
                    // A new row takes dt as its timestamp, so later writes must carry a later dt
                    // to replace it.
                    entities.InputShipEntities.AddObject(entity);
                }

                // Both the update and the insert paths are saved here in one call.
                entities.SaveChanges();
                entities.Connection.Close();
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(SqliteResourceHelper.GetStringResource("G00037"),
                  exc, EnumCategory.General, EnumPriority.High);
            }
            finally
            {
                // The context is disposed whether the save succeeded or was logged as a failure.
                if (entities != null)
                {
                    entities.Dispose();
                }
            }
        }

        /// <summary>
        /// Removes each strake from its own SubStrake list wherever the list contains it. Only
        /// SubStrake lists change, so iterating StrakeList stays valid. Any exception is logged.
        /// </summary>
        private void RemoveParentStrakesFromSubStrakes(SectionModel m_sectionDataModel)
        {
            try
            {
                // A null StrakeList means there is nothing to do.
                if (m_sectionDataModel.StrakeList != null)
                {
                    foreach (StrakeModel strake in m_sectionDataModel.StrakeList)
                    {
                        if (strake.SubStrake != null && strake.SubStrake.Contains(strake))
                        {
                            strake.SubStrake.Remove(strake);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(exc,
                       EnumCategory.General, EnumPriority.High);
            }
        }

        /// <summary>
        /// Method to Read serialized Blob data from the file as per given id for the recent saved object and deserialize it.
        /// </summary>
        /// <param name="modelName"></param>
        /// <param name="typeObject"></param>
        /// <returns></returns>
        public object GetBlobEF(string modelName, Type typeObject)
        {
            // Returns the deserialized blob stored under modelName in the file named by
            // m_fileName. It returns null when no row has that id or when any step fails.
            object nBuffer = null;
            CsrsEntities entities = null;
            try
            {
                entities = DataModelModuleProvider.Container.Resolve<CsrsEntities>(GetInputModelEntity(m_fileName));
                // The connection is opened explicitly only when it is closed, so one that is
                // already open is used as it is.
                if (entities.Connection.State == ConnectionState.Closed)
                {
                    entities.Connection.Open();
                }

                if (entities.InputShipEntities.Any(e => e.EntityId == modelName))
                {
                    // return model
                    nBuffer = ByteArrayToObject(entities.InputShipEntities.FirstOrDefault(p => p.EntityId == modelName).Entity_Blob, typeObject);
                }
                entities.Connection.Close();
                // Returning inside try still runs the finally block, so the context is disposed on
                // this path too.
                return nBuffer;
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(SqliteResourceHelper.GetStringResource("G00045"),
                   exc, EnumCategory.General, EnumPriority.High);
            }
            finally
            {
                if (entities != null)
                {
                    entities.Dispose();
                }
            }

            // Reached only after an exception was logged, and nBuffer may still be null.
            return nBuffer;
        }

        public string GetModelConnectionString(string modelName)
        {
            // Combines the model name with m_fileName at call time, so the result changes whenever
            // a setup method switches files.
            return string.Format(m_modelContextConnectionStringFormat, modelName, m_fileName);
        }
        #endregion ISqliteDbManager implementation

        #region Private methods

        /// <summary>
        /// Serialized bytes are always gzip-compressed before storage; ByteArrayToObject is the
        /// matching reverse path and both must change together.
        /// </summary>
        // The stored form of an object and the object read back from it (a copy), as the stiffener library screen calls them.
        public static byte[] GetTableObject(SqliteDBManager manager, object value) => manager.ObjectToByteArray(value);
        public static object GetObjectFromTable(SqliteDBManager manager, byte[] table, Type objectType) => manager.ByteArrayToObject(table, objectType);
        /// <summary>
        /// These wrappers all forward to ObjectToByteArray or ByteArrayToObject, so every one of
        /// them produces or expects the same compressed form.
        /// </summary>
        public byte[] ConvertObjectToBytes(object value) => ObjectToByteArray(value);
        public object ConvertByteToObject(byte[] bytes, Type objectType) => ByteArrayToObject(bytes, objectType);
        public byte[] GetStiffenerData(object stiffener) => ObjectToByteArray(stiffener);
        public object DecodeStiffMSData(byte[] bytes, Type objectType) => ByteArrayToObject(bytes, objectType);
        public byte[] GetByteArray(object value) => ObjectToByteArray(value);
        public byte[] GetResourceObjectAsByte(object value) => ObjectToByteArray(value);
        public object CreateObjectFromResourceData(byte[] bytes, Type objectType) => ByteArrayToObject(bytes, objectType);
        public object GetObjectByTypeQuery(byte[] bytes, Type objectType) => ByteArrayToObject(bytes, objectType);
        /// <summary>Set while a copy is read back from its stored form.</summary>
        public static bool IsSeriliasingFromDBObject { get; set; }
        /// <summary>The resource (a PMA with its rows) read back from its stored form (CommonMethods.UnzipBinary).</summary>
        public Csrs.Common.Base.BaseItem LoadNestedPmaModels(byte[] bytes, Type objectType) => Csrs.Common.Services.CommonService.DeserializeToObject(bytes, objectType) as Csrs.Common.Base.BaseItem;
        /// <summary>The manager the stiffener library screen copies its profiles with (no database of its own).</summary>
        public static SqliteDBManager Instance => m_instance ?? (m_instance = new SqliteDBManager());
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read, and the same
        /// object is returned after that.
        /// </summary>
        private static SqliteDBManager m_instance;

        /// <summary>
        /// Converts the object through ObjectUtil.ObjectToByte, then gzips the result. If
        /// compression fails, Compress returns the uncompressed bytes instead.
        /// </summary>
        public byte[] ObjectToByteArray(object _Object)
        {
            return Compress(ObjectUtil.ObjectToByte(_Object));
        }

        /// <summary>
        /// Decompress returns its input when the bytes are not valid gzip, so plain uncompressed
        /// bytes still reach ObjectUtil.ByteToObject unchanged.
        /// </summary>
        public object ByteArrayToObject(byte[] _ByteArray, Type objectType)
        {
            return ObjectUtil.ByteToObject(Decompress(_ByteArray), objectType);
        }

        /// <summary>
        /// This method add information in ApplicationInformation.
        /// </summary>
        /// <param name="modelName"></param>
        /// <param name="modelObject"></param>
        public void InsertAppInfoBlobEF(string modelName, object modelObject, string fileName)
        {
            // Inserts or replaces an application information blob by modelName. Unlike the model
            // and resource writers there is no timestamp guard: an existing row is always
            // replaced, and LastUpdatedTS becomes the current local time.
            CsrsEntities entities = null;
            try
            {
                string id;
                entities = DataModelModuleProvider.Container.Resolve<CsrsEntities>(GetInputModelEntity(fileName));
                byte[] nBuffer = ObjectToByteArray(modelObject);

                id = modelName;

                // Checks for an existing row and then fetches it in a second query, the same
                // pattern as InsertBlobEF.
                if (entities.ApplicationInformations.Any(e => e.InfoId == id))
                {
                    ApplicationInformation existingEntity = entities.ApplicationInformations.FirstOrDefault(e => e.InfoId == id);
                    ApplicationInformation modelEntityToUpdate = new ApplicationInformation();
                    modelEntityToUpdate.InfoId = existingEntity.InfoId;
                    modelEntityToUpdate.LastUpdatedTS = DateTime.Now;
                    modelEntityToUpdate.Info_Blob = nBuffer;
                    entities.ApplicationInformations.Attach(existingEntity);

                    // update model with entityToUpdate values
                    entities.ApplicationInformations.ApplyCurrentValues(modelEntityToUpdate);
                }
                else
                {
                    ApplicationInformation entity = new ApplicationInformation();
                    entity.InfoId = modelName;
                    entity.LastUpdatedTS = DateTime.Now;
                    entity.Info_Blob = nBuffer;
                    entities.ApplicationInformations.AddObject(entity);
                }
                // The saved LastUpdatedTS values are what GetAppLastUpdatedTS later takes the
                // maximum of.
                entities.SaveChanges();
                entities.Connection.Close();
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(SqliteResourceHelper.GetStringResource("G00047"),
                  exc, EnumCategory.General, EnumPriority.High);
            }
            finally
            {
                if (entities != null)
                {
                    entities.Dispose();
                }
            }
        }

        /// <summary>
        /// Method to Read serialized application information from the file as per given id for the recent saved object
        /// and deserialize it.
        /// </summary>
        /// <param name="modelName"></param>
        /// <param name="typeObject"></param>
        /// <returns></returns>
        public object GetAppInfoBlobEF(string modelName, Type typeObject)
        {
            // Reads the application information blob for modelName from m_fileName. It returns
            // null when the id is absent or on any logged failure.
            CsrsEntities entities = null;
            object nBuffer = null;
            try
            {
                entities = DataModelModuleProvider.Container.Resolve<CsrsEntities>(GetInputModelEntity(m_fileName));
                if (entities.Connection.State == ConnectionState.Closed)
                {
                    entities.Connection.Open();
                }

                if (entities.ApplicationInformations.Any(e => e.InfoId == modelName))
                {
                    // return model
                    nBuffer = ByteArrayToObject(entities.ApplicationInformations.FirstOrDefault(p => p.InfoId == modelName).Info_Blob, typeObject);
                }
                // The connection is closed before returning; the context itself is disposed in the
                // finally block.
                entities.Connection.Close();
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(SqliteResourceHelper.GetStringResource("G00048"),
                   exc, EnumCategory.General, EnumPriority.High);
            }
            finally
            {
                if (entities != null)
                {
                    entities.Dispose();
                }
            }
            // One exit for all outcomes: the deserialized object, or null.
            return nBuffer;
        }

        /// <summary>
        /// Method to read last updated TimeStamp of the ApplicationInformation entity.
        /// </summary>
        /// <returns></returns>
        public DateTime GetAppLastUpdatedTS()
        {
            // Returns the newest LastUpdatedTS among application information rows in the
            // application database from SqliteResourceHelper.GetAppDbPath, not in m_fileName. An
            // empty table or any failure gives DateTime.MinValue.
            CsrsEntities entities = null;
            try
            {
                entities = DataModelModuleProvider.Container.Resolve<CsrsEntities>(
                    GetInputModelEntity(SqliteResourceHelper.GetAppDbPath()));
                // Max over no rows would fail, so an empty table returns DateTime.MinValue before
                // the query is run.
                if (entities.ApplicationInformations == null || entities.ApplicationInformations.Count() == 0)
                    return DateTime.MinValue;
                return entities.ApplicationInformations.Max(AI => AI.LastUpdatedTS);
            }
            catch (Exception exc)
            {
                // A failure here is logged at low priority and reported to the caller only as
                // DateTime.MinValue.
                DataModelModuleProvider.LogSystem.WriteLine(exc.Message, EnumCategory.General, EnumPriority.Low);
                return DateTime.MinValue;
            }
            finally
            {
                if (entities != null)
                {
                    entities.Dispose();
                    // A full garbage collection is forced after the context is disposed.
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// Method to Insert serialized Blob data to the given file.
        /// </summary>
        /// <param name="_resourceName"> </param>
        /// <param name="resourceObject"></param>
        /// <param name="fileName"></param>
        /// <param name="dt"> </param>
        public void InsertProjectResourceBlobEF(string _resourceName, object resourceObject, string fileName, DateTime dt)
        {
            // Stores a project resource blob under _resourceName in the file given by fileName.
            // GetProjectResourceBlobEF later reads from m_fileName, so both must name the same
            // file for the write to be seen.
            CsrsEntities entities = null;
            try
            {
                string id;
                entities = DataModelModuleProvider.Container.Resolve<CsrsEntities>(GetInputModelEntity(fileName));
                byte[] nBuffer = ObjectToByteArray(resourceObject);

                id = _resourceName;

                // find resource
                if (entities.ProjectResources.Any(e => e.ResourceId == id))
                {
                    // The existing row is only read here; its values are replaced through
                    // ApplyCurrentValues, and only when the timestamp guard passes.
                    ProjectResource existingEntity = entities.ProjectResources.FirstOrDefault(e => e.ResourceId == id);
                    // As with model blobs, the resource is replaced only when the stored timestamp
                    // is older than dt, and LastUpdatedTS is then set to dt.
                    if (existingEntity.LastUpdatedTS < dt)
                    {
                        ProjectResource entityToUpdate = new ProjectResource();
                        entityToUpdate.ResourceId = existingEntity.ResourceId;
                        entityToUpdate.LastUpdatedTS = dt;
                        entityToUpdate.Resource_Blob = nBuffer;
                        entities.ProjectResources.Attach(existingEntity);

                        entities.ProjectResources.ApplyCurrentValues(entityToUpdate);
                    }
                }
                else
                {
                    ProjectResource resourceEntity = new ProjectResource();
                    resourceEntity.ResourceId = _resourceName;
                    resourceEntity.LastUpdatedTS = dt;
                    resourceEntity.Resource_Blob = nBuffer;
                    entities.ProjectResources.AddObject(resourceEntity);
                }
                // Saves the insert or the guarded update; when the guard fails, nothing is
                // written.
                entities.SaveChanges();
                entities.Connection.Close();
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(SqliteResourceHelper.GetStringResource("G00054"),
                  exc, EnumCategory.General, EnumPriority.High);
            }
            finally
            {
                if (entities != null)
                {
                    entities.Dispose();
                }
            }
        }

        /// <summary>
        /// Method to Read serialized Blob data from project resource file as per given id for the recent saved object and deserialize it.
        /// </summary>
        /// <param name="_resourceName"></param>
        /// <param name="typeObject"></param>
        /// <returns></returns>
        public object GetProjectResourceBlobEF(string _resourceName, Type typeObject)
        {
            // Returns the deserialized resource stored under _resourceName in m_fileName, or null
            // when absent or on failure.
            object nBuffer = null;
            CsrsEntities entities = null;
            try
            {
                entities = DataModelModuleProvider.Container.Resolve<CsrsEntities>(GetInputModelEntity(m_fileName));
                if (entities.Connection.State == ConnectionState.Closed)
                {
                    entities.Connection.Open();
                }

                // Two queries run here, one to check that the id exists and one to fetch the blob.
                if (entities.ProjectResources.Any(e => e.ResourceId == _resourceName))
                {
                    // return model
                    nBuffer = ByteArrayToObject(entities.ProjectResources.FirstOrDefault(p => p.ResourceId == _resourceName).Resource_Blob, typeObject);
                }
                entities.Connection.Close();
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(SqliteResourceHelper.GetStringResource("G00055"),
                   exc, EnumCategory.General, EnumPriority.High);
            }
            finally
            {
                if (entities != null)
                {
                    entities.Dispose();
                }
            }

            return nBuffer;
        }


        /// <summary>
        /// Copies the object by round-tripping it through the compressed form and reading it back
        /// as objectType. The ref argument is not reassigned.
        /// </summary>
        public object DeepCopy(ref object ObjectToCopy, Type objectType)
        {
            return ByteArrayToObject(ObjectToByteArray(ObjectToCopy), objectType);
        }

        /// <summary>
        /// Gzips the given bytes. A null input throws on Length inside try and is returned as null,
        /// and any other failure returns the input uncompressed.
        /// </summary>
        public byte[] Compress(byte[] _ByteArray)
        {
            byte[] c_ByteArray = null;
            try
            {
                using (MemoryStream _CompressedMemoryStream = new MemoryStream())
                {
                    // leaveOpen is true so the memory stream stays readable after the gzip stream
                    // is closed.
                    using (GZipStream _GZipStream = new GZipStream(_CompressedMemoryStream, CompressionMode.Compress, true))
                    {
                        _GZipStream.Write(_ByteArray, 0, _ByteArray.Length);
                        // Closing flushes the remaining compressed data and the gzip footer;
                        // ToArray before this point would give incomplete output.
                        _GZipStream.Close();
                    }
                    c_ByteArray = _CompressedMemoryStream.ToArray();
                }
                return c_ByteArray;
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(exc.Message, EnumCategory.General, EnumPriority.Low);
                // Falls back to the original bytes, which Decompress later accepts unchanged,
                // because its own fallback returns any input that is not gzip.
                return _ByteArray;
            }
        }

        /// <summary>
        /// Inflates gzip bytes. Input that is not gzip, such as bytes stored without compression,
        /// throws inside try and is returned unchanged.
        /// </summary>
        public byte[] Decompress(byte[] bytesContext)
        {
            byte[] actualBytes = null;
            try
            {
                using (System.IO.MemoryStream _MemoryStreamBytes = new System.IO.MemoryStream(bytesContext))
                {
                    using (System.IO.Compression.GZipStream _GZipStream = new System.IO.Compression.GZipStream(_MemoryStreamBytes, System.IO.Compression.CompressionMode.Decompress, false))
                    {
                        using (MemoryStream _DecompressedStream = new MemoryStream())
                        {
                            // The whole inflated stream is copied, so the output length does not
                            // need to be known in advance.
                            _GZipStream.CopyTo(_DecompressedStream);
                            actualBytes = _DecompressedStream.ToArray();
                        }
                    }
                }

                return actualBytes;
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(exc.Message, EnumCategory.General, EnumPriority.Low);
                // A null input also lands here and is returned as null.
                return bytesContext;
            }

        }

        #endregion methods

        #region ISQliteResourceManager

        /// <summary>
        /// Initializes the SQLite resource database for the given file.
        /// </summary>
        /// <param name="fileName"></param>
        public void InitializeResourceDatabase(string fileName)
        {
            // The resource library has its own connection, so the current project file stays as
            // it is.
            m_resConnString = string.Format(m_createFileDBConnectionStringFormat1, fileName);
        }

        /// <summary>
        /// Gets material data
        /// </summary>
        /// <param name="material"></param>
        public void GetMaterialData(List<MaterialModel> material)
        {
            // Appends one rule-defined MaterialModel per Materials row to the caller's list,
            // without clearing it first. Rows are read in full before mapping starts, so a read
            // failure adds nothing, while a mapping failure keeps the rows already added.
            try
            {
                MaterialModel materialModel = null;
                foreach (var item in ReadResourceTable<Material>("Materials"))
                {
                    materialModel = new MaterialModel();
                    // Every material read from the library is marked RuleDefined, whatever the row
                    // says.
                    materialModel.MaterialType.Value = ResourceType.RuleDefined;
                    materialModel.MaterialID.Value = (int)item.MaterialId;
                    materialModel.MaterialName.Value = item.Material_Name;
                    materialModel.YieldStrength.Value = item.Yield_Strength;
                    materialModel.TensileStrength.Value = item.Tensile_Strength;
                    materialModel.MaterialFactor.Value = item.Material_Factor_K;
                    materialModel.YoungsModulus.Value = item.Youngs_Modulus;
                    materialModel.Density.Value = item.Density;
                    materialModel.PoisonRatio.Value = item.Poison_Ratio;
                    // A null Unit column becomes 0.
                    materialModel.Unit.Value = (double)(item.Unit.HasValue ? item.Unit : 0);
                    material.Add(materialModel);
                }
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(exc,
                    EnumCategory.General, EnumPriority.High);
            }
        }

        /// <summary>
        /// Gets Stiffener Data
        /// </summary>
        /// <param name="stiffeners"></param>
        public void GetStiffenersData(ObservableCollectionExtention<StiffenersModel> stiffeners)
        {
            // Appends one model per Stiffeners row, with the seventeen dimension columns passed in
            // the fixed order that ToStiffenersModel expects.
            try
            {
                foreach (var item in ReadResourceTable<Stiffener>("Stiffeners"))
                {
                    // Must stay in the same column order as the ToStiffenersModel summary;
                    // reordering the array shifts every value into the wrong field.
                    stiffeners.Add(ToStiffenersModel((int)item.StiffenerId, item.Description, item.Country, item.Country_ID, item.Type, item.StiffenerProfileType,
                        new[] { item.DW, item.BF, item.TW, item.TF, item.R1, item.R2, item.R3, item.H, item.C, item.S, item.Alpha, item.Beta, item.tlb, item.B1f, item.TUW, item.TLW, item.Unit }));
                }
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(exc,
                    EnumCategory.General, EnumPriority.High);
            }
        }

        /// <summary>
        /// Gets Project Stiffeners Data
        /// </summary>
        /// <param name="stiffeners"></param>
        public void GetProjectStiffenersData(ObservableCollectionExtention<StiffenersModel> stiffeners)
        {
            try
            {
                // Same mapping as GetStiffenersData but reads the Stiffeners_Stub table, so both
                // sources produce identical models.
                foreach (var item in ReadResourceTable<Stiffeners_Stub>("Stiffeners_Stub"))
                {
                    stiffeners.Add(ToStiffenersModel((int)item.StiffenerId, item.Description, item.Country, item.Country_ID, item.Type, item.StiffenerProfileType,
                        new[] { item.DW, item.BF, item.TW, item.TF, item.R1, item.R2, item.R3, item.H, item.C, item.S, item.Alpha, item.Beta, item.tlb, item.B1f, item.TUW, item.TLW, item.Unit }));
                }
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(exc,
                    EnumCategory.General, EnumPriority.High);
            }
        }

        /// <summary>
        /// One library row as a rule-defined stiffener; the values follow the column order DW, BF,
        /// TW, TF, R1, R2, R3, H, C, S, Alpha, Beta, tlb, B1f, TUW, TLW, Unit, a null reading 0.
        /// </summary>
        private static StiffenersModel ToStiffenersModel(int id, string description, string country, string countryId, string type, string profileType, double?[] v)
        {
            // Every stiffener from either table is marked RuleDefined.
            StiffenersModel stiffenersModel = new StiffenersModel();
            EnumCountry enumCountry;
            StiffenerProfileType stiffenerProfileType;
            stiffenersModel.ResourceType.Value = ResourceType.RuleDefined;
            stiffenersModel.StiffProfID.Value = id;
            stiffenersModel.Description.Value = description;
            // Text that names no country or profile leaves the default value.
            if (Enum.TryParse(country, true, out enumCountry))
                stiffenersModel.Country.Value = enumCountry;
            if (Enum.TryParse(profileType, true, out stiffenerProfileType))
                stiffenersModel.ProfileType.Value = stiffenerProfileType;
            stiffenersModel.CountryID.Value = countryId;
            stiffenersModel.Type.Value = type;
            // Index 0 is DW and index 16 is Unit, so an array of {120, 8, ...} sets DW to 120 and
            // BF to 8.
            stiffenersModel.DW.Value = v[0] ?? 0;
            stiffenersModel.BF.Value = v[1] ?? 0;
            stiffenersModel.TW.Value = v[2] ?? 0;
            stiffenersModel.TF.Value = v[3] ?? 0;
            stiffenersModel.R1.Value = v[4] ?? 0;
            stiffenersModel.R2.Value = v[5] ?? 0;
            stiffenersModel.R3.Value = v[6] ?? 0;
            stiffenersModel.H.Value = v[7] ?? 0;
            stiffenersModel.C.Value = v[8] ?? 0;
            stiffenersModel.S.Value = v[9] ?? 0;
            stiffenersModel.Alpha.Value = v[10] ?? 0;
            stiffenersModel.Beta.Value = v[11] ?? 0;
            stiffenersModel.TLB.Value = v[12] ?? 0;
            stiffenersModel.B1F.Value = v[13] ?? 0;
            stiffenersModel.TUW.Value = v[14] ?? 0;
            stiffenersModel.TLW.Value = v[15] ?? 0;
            stiffenersModel.Unit.Value = v[16] ?? 0;
            return stiffenersModel;
        }

        /// <summary>
        /// Method to get cutOutlist
        /// </summary>
        /// <returns></returns>
        public void GetCutOutStub(ObservableCollectionExtention<CutoutModel> cutOutList)
        {
            // Appends one CutoutModel per CutOut_Stub row. Text in CutOutType or ResourceType that
            // fails to parse leaves that field at its default value.
            try
            {
                CutoutModel cutoutModel = null;
                foreach (var item in ReadResourceTable<CutOut_Stub>("CutOut_Stub"))
                {
                    cutoutModel = new CutoutModel();
                    CutoutProfileType cutoutType;
                    ResourceType resourceType;
                    cutoutModel.CutoutID.Value = (int)item.CutOutId;
                    if (Enum.TryParse(item.CutOutType, true, out cutoutType))
                        cutoutModel.CutoutType.Value = cutoutType;
                    if (Enum.TryParse(item.ResourceType, true, out resourceType))
                        cutoutModel.ResourceType.Value = resourceType;
                    cutoutModel.Description.Value = item.Description;
                    // H1 to H3 are cast as they come, while H4, H5 and Width read 0 when null.
                    cutoutModel.Height1.Value = (int)item.H1;
                    cutoutModel.Height2.Value = (int)item.H2;
                    cutoutModel.Height3.Value = (int)item.H3;
                    cutoutModel.Height4.Value = (int)(item.H4 ?? 0);
                    cutoutModel.Height5.Value = (int)(item.H5 ?? 0);
                    cutoutModel.Width.Value = (int)(item.Width ?? 0);
                    // The model is added only after all its fields are set, so a failing row is
                    // never added part-filled.
                    cutOutList.Add(cutoutModel);
                }
            }
            catch (Exception exc)
            {
                // The message and the stack trace are written as four separate log lines.
                DataModelModuleProvider.LogSystem.WriteLine("Exception Below:", EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine(exc.Message, EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine("Stack Trace Below:", EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine(exc.StackTrace, EnumCategory.General, EnumPriority.High);
            }
        }

        /// <summary>
        /// Method to get Brackets
        /// </summary>
        /// <returns></returns>
        public void GetBrackets(ObservableCollectionExtention<BracketModel> bracketModelList)
        {
            // Appends one BracketModel per Bracket_Stub row. Each null dimension or radius reads
            // 0, and enum text that fails to parse keeps the default value.
            try
            {
                BracketModel bracketModel = null;
                foreach (var item in ReadResourceTable<Bracket_Stub>("Bracket_Stub"))
                {
                    bracketModel = new BracketModel();
                    BracketProfileType bracketType;
                    ResourceType resourceType;
                    bracketModel.BracketID.Value = (int)item.BracketId;
                    if (Enum.TryParse(item.BracketType, true, out bracketType))
                        bracketModel.BracketType.Value = bracketType;
                    if (Enum.TryParse(item.ResourceType, true, out resourceType))
                        bracketModel.ResourceType.Value = resourceType;
                    bracketModel.D1.Value = item.D1 ?? 0;
                    bracketModel.D2.Value = item.D2 ?? 0;
                    bracketModel.D3.Value = item.D3 ?? 0;
                    bracketModel.D4.Value = item.D4 ?? 0;
                    bracketModel.D5.Value = item.D5 ?? 0;
                    bracketModel.D6.Value = item.D6 ?? 0;
                    bracketModel.ToeHeightF1.Value = item.ToeHeightF1 ?? 0;
                    bracketModel.ToeHeightF2.Value = item.ToeHeightF2 ?? 0;
                    bracketModel.R.Value = item.R ?? 0;
                    bracketModel.R1.Value = item.R1 ?? 0;
                    bracketModel.R2.Value = item.R2 ?? 0;
                    // Rows added before a failure stay in the caller's list.
                    bracketModelList.Add(bracketModel);
                }
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine("Exception Below:", EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine(exc.Message, EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine("Stack Trace Below:", EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine(exc.StackTrace, EnumCategory.General, EnumPriority.High);
            }
        }

        /// <summary>
        /// Reads every row of a resource library table into its entity class; each column fills
        /// the property of the same name.
        /// </summary>
        private List<T> ReadResourceTable<T>(string table) where T : new()
        {
            // Each call opens its own connection from m_resConnString and closes it when done. The
            // project file and its Unity registrations are not involved.
            var rows = new List<T>();
            // A missing library fails here instead of being created empty.
            using (var connection = new System.Data.SQLite.SQLiteConnection(new System.Data.SQLite.SQLiteConnectionStringBuilder(m_resConnString) { FailIfMissing = true }.ToString()))
            {
                connection.Open();
                // Reads every column of every row, with no filter or ordering.
                using (var command = new System.Data.SQLite.SQLiteCommand("SELECT * FROM " + table, connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        T row = new T();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // Columns are matched to properties by exact name, so a column with no
                            // same-named public property is skipped.
                            PropertyInfo property = typeof(T).GetProperty(reader.GetName(i));
                            // A NULL column is skipped too, which leaves the property at its
                            // default, such as null for a nullable number.
                            if (property == null || reader.IsDBNull(i))
                                continue;
                            // For a nullable property the conversion targets its underlying type;
                            // a double? property, for example, converts the stored value to
                            // double.
                            Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                            // A value that cannot convert makes this throw out of the loop, and
                            // the calling Get method's catch logs the exception.
                            property.SetValue(row, Convert.ChangeType(reader.GetValue(i), target), null);
                        }
                        rows.Add(row);
                    }
                }
            }
            // No matching rows gives an empty list, not null.
            return rows;
        }
        #endregion ISQliteResourceManager
    }
}
