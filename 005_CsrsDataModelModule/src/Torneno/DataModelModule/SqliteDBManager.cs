using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Logger;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;

namespace Csrs.DataModelModule
{
    public partial class SqliteDBManager : ISqliteDbManager, ISqliteDbResourceManager
    {
        #region Fields

        private string _createDatabaseSQL;

        private bool m_bDBCreated;
        public string m_connString;

        private readonly string m_createFileDBConnectionStringFormat = "Data Source={0};New=True;Version=3;";
        private readonly string m_createFileDBConnectionStringFormat1 = "Data Source={0};Version=3;PRAGMA synchronous=OFF;";

        public string m_fileName;
        public string m_modelContextConnectionStringFormat = "metadata=res://*/{0}.csdl|res://*/{0}.ssdl|res://*/{0}.msl;provider=System.Data.SQLite;provider connection string=\"data source={1}\"";

        private string m_resConnString;
        #endregion Fields

        #region Constructors
        public SqliteDBManager()
        {
        }

        public SqliteDBManager(string fileName)
        {
            CreateSqliteDatabase(fileName);
        }
        #endregion Constructors

        #region Properties

        public string DatabaseScript
        {
            get
            {
                // The script is read once and cached for the lifetime of this instance.
                if (_createDatabaseSQL == null)
                {
                    // The resource name must match the embedded script's namespace and file name
                    // exactly; if it is missing the stream is null and StreamReader throws on
                    // first access.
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
            string fileName = Path.GetFileName(filePath);
            string entityName = "TornenoDataModelEntities";
            int index = -1;
            if (!string.IsNullOrEmpty(fileName))
            {
                // Only a leading '~' selects the temp entity set; a '~' anywhere else in the name,
                // or an empty or null path, keeps the default registration name.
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
            try
            {
                // New=True makes the provider create the file; the whole script then runs as one
                // command inside a single transaction, so a failing statement leaves none of the
                // schema committed.
                m_connString = string.Format(m_createFileDBConnectionStringFormat, fileName);
                m_fileName = fileName;
                var connection = new System.Data.SQLite.SQLiteConnection(m_connString);
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    var command = new System.Data.SQLite.SQLiteCommand(DatabaseScript, connection);
                    command.ExecuteNonQuery();
                    transaction.Commit();
                    command.Dispose();
                }
                connection.Close();
                // Register type mappings with the Unity container.
                DataModelModuleProvider.Container.RegisterType<CsrsEntities>(GetInputModelEntity(fileName), new InjectionConstructor(new object[] { GetModelConnectionString("TornenoInputModel") }));
            }
            catch (Exception exc)
            {
                // Failures are logged and swallowed, so callers get no signal that the database or
                // the registration was not created.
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
                // Unlike CreateSqliteDatabase this opens no connection and runs no script; it
                // assumes the file already holds the schema.
                m_connString = string.Format(m_createFileDBConnectionStringFormat1, fileName);
                m_fileName = fileName;
                // Register type mappings with the Unity container.
                DataModelModuleProvider.Container.RegisterType<CsrsEntities>(GetInputModelEntity(fileName), new InjectionConstructor(new object[] { GetModelConnectionString("TornenoInputModel") }));
                // The flag is set only after registration succeeds.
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
            CsrsEntities entities = null;
            try
            {
                string id;
                entities = DataModelModuleProvider.Container.Resolve<CsrsEntities>(GetInputModelEntity(fileName));
                byte[] nBuffer = ObjectToByteArray(modelObject);

                id = modelName;

                // An existing row is only overwritten when its stored LastUpdatedTS is older than
                // dt; a row with an equal or newer timestamp keeps its old blob, yet SaveChanges
                // still runs.
                if (entities.InputShipEntities.Any(e => e.EntityId == id))
                {
                    InputShipEntity existingEntity = entities.InputShipEntities.FirstOrDefault(e => e.EntityId == id);

                    if (existingEntity.LastUpdatedTS < dt)
                    {
                        // Only EntityId and Blob are set on this detached copy, so
                        // ApplyCurrentValues copies its default LastUpdatedTS onto the tracked row
                        // as well.
                        InputShipEntity modelEntityToUpdate = new InputShipEntity();
                        modelEntityToUpdate.EntityId = existingEntity.EntityId;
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
                    entity.Entity_Blob = nBuffer;
                    entities.InputShipEntities.AddObject(entity);
                }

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
                if (entities != null)
                {
                    entities.Dispose();
                }
            }
        }

        /// <summary>
        /// Removes each strake from its own child list so a strake never appears as its own child;
        /// strakes nested deeper are not visited.
        /// </summary>
        private void RemoveParentStrakesFromSubStrakes(SectionModel m_sectionDataModel)
        {
            try
            {
                if (m_sectionDataModel.StrakeList != null)
                {
                    foreach (StrakeModel strake in m_sectionDataModel.StrakeList)
                    {
                        if (strake.ChildStrakeList != null && strake.ChildStrakeList.Contains(strake))
                        {
                            strake.ChildStrakeList.Remove(strake);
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
            object nBuffer = null;
            CsrsEntities entities = null;
            try
            {
                // Reads resolve by m_fileName, the file last passed to an Initialize or Create
                // method, while writes resolve by their fileName argument.
                entities = DataModelModuleProvider.Container.Resolve<CsrsEntities>(GetInputModelEntity(m_fileName));
                if (entities.Connection.State == ConnectionState.Closed)
                {
                    entities.Connection.Open();
                }

                // Any followed by FirstOrDefault issues two queries; the first guarantees the
                // second returns a row, so the Blob access cannot hit null unless the row is
                // removed in between.
                if (entities.InputShipEntities.Any(e => e.EntityId == modelName))
                {
                    // return model
                    nBuffer = ByteArrayToObject(entities.InputShipEntities.FirstOrDefault(p => p.EntityId == modelName).Entity_Blob, typeObject);
                }
                // On a missing id this returns null, the same value a caught failure returns, so
                // callers cannot tell the two apart.
                entities.Connection.Close();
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

            return nBuffer;
        }

        public string GetModelConnectionString(string modelName)
        {
            return string.Format(m_modelContextConnectionStringFormat, modelName, m_fileName);
        }
        #endregion ISqliteDbManager implementation

        #region Private methods

        /// <summary>
        /// Serialized bytes are always gzip-compressed before storage; ByteArrayToObject is the
        /// matching reverse path and both must change together.
        /// </summary>
        public byte[] ObjectToByteArray(object _Object)
        {
            return Compress(ObjectUtil.ObjectToByte(_Object));
        }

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
            CsrsEntities entities = null;
            try
            {
                string id;
                entities = DataModelModuleProvider.Container.Resolve<CsrsEntities>(GetInputModelEntity(fileName));
                byte[] nBuffer = ObjectToByteArray(modelObject);

                id = modelName;

                // Unlike InsertBlobEF, application info is overwritten unconditionally with no
                // timestamp comparison.
                if (entities.ApplicationInformations.Any(e => e.InfoId == id))
                {
                    ApplicationInformation existingEntity = entities.ApplicationInformations.FirstOrDefault(e => e.InfoId == id);
                    ApplicationInformation modelEntityToUpdate = new ApplicationInformation();
                    modelEntityToUpdate.InfoId = existingEntity.InfoId;
                    // Application info rows always take the current local time on both insert and
                    // update, which GetAppLastUpdatedTS then reads.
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
            return nBuffer;
        }

        /// <summary>
        /// Method to read last updated TimeStamp of the ApplicationInformation entity.
        /// </summary>
        /// <returns></returns>
        public DateTime GetAppLastUpdatedTS()
        {
            CsrsEntities entities = null;
            try
            {
                entities = DataModelModuleProvider.Container.Resolve<CsrsEntities>(
                    GetInputModelEntity(SqliteResourceHelper.GetAppDbPath()));
                // An empty table yields DateTime.MinValue, the same value returned on failure.
                if (entities.ApplicationInformations == null || entities.ApplicationInformations.Count() == 0)
                    return DateTime.MinValue;
                return entities.ApplicationInformations.Max(AI => AI.LastUpdatedTS);
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(exc.Message, EnumCategory.General, EnumPriority.Low);
                return DateTime.MinValue;
            }
            finally
            {
                if (entities != null)
                {
                    entities.Dispose();
                    // A forced collection runs after every call, including early returns.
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
                    ProjectResource existingEntity = entities.ProjectResources.FirstOrDefault(e => e.ResourceId == id);
                    // As with model blobs, the resource is replaced only when the stored timestamp
                    // is older than dt, and LastUpdatedTS is overwritten by the copy's default.
                    if (existingEntity.LastUpdatedTS < dt)
                    {
                        ProjectResource entityToUpdate = new ProjectResource();
                        entityToUpdate.ResourceId = existingEntity.ResourceId;
                        entityToUpdate.Resource_Blob = nBuffer;
                        entities.ProjectResources.Attach(existingEntity);

                        entities.ProjectResources.ApplyCurrentValues(entityToUpdate);
                    }
                }
                else
                {
                    ProjectResource resourceEntity = new ProjectResource();
                    resourceEntity.ResourceId = _resourceName;
                    resourceEntity.Resource_Blob = nBuffer;
                    entities.ProjectResources.AddObject(resourceEntity);
                }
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
            object nBuffer = null;
            CsrsEntities entities = null;
            try
            {
                entities = DataModelModuleProvider.Container.Resolve<CsrsEntities>(GetInputModelEntity(m_fileName));
                if (entities.Connection.State == ConnectionState.Closed)
                {
                    entities.Connection.Open();
                }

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
        /// Copies by a full serialize, compress and decompress round trip, so objectType must be
        /// accepted by ObjectUtil.ByteToObject.
        /// </summary>
        public object DeepCopy(ref object ObjectToCopy, Type objectType)
        {
            return ByteArrayToObject(ObjectToByteArray(ObjectToCopy), objectType);
        }

        public byte[] Compress(byte[] _ByteArray)
        {
            byte[] c_ByteArray = null;
            try
            {
                using (MemoryStream _CompressedMemoryStream = new MemoryStream())
                {
                    // leaveOpen is true so the memory stream is still usable after the gzip stream
                    // is closed; closing it flushes the gzip footer, which must happen before
                    // ToArray.
                    using (GZipStream _GZipStream = new GZipStream(_CompressedMemoryStream, CompressionMode.Compress, true))
                    {
                        _GZipStream.Write(_ByteArray, 0, _ByteArray.Length);
                        _GZipStream.Close();
                    }
                    c_ByteArray = _CompressedMemoryStream.ToArray();
                }
                return c_ByteArray;
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(exc.Message, EnumCategory.General, EnumPriority.Low);
                // On failure the uncompressed input is returned, and Decompress likewise returns
                // its input unchanged when the bytes are not valid gzip, so the two fallbacks pair
                // up.
                return _ByteArray;
            }
        }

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
            // This sets m_fileName too, so any later project read that resolves by m_fileName uses
            // the resource file's path until a project file is initialized again.
            m_resConnString = string.Format(m_createFileDBConnectionStringFormat1, fileName);
            m_fileName = fileName;
            // Register type mappings with the Unity container.
            DataModelModuleProvider.Container.RegisterType<HCSR_Master_ResourcesEntities>("TornenoResourceEntities", new InjectionConstructor(new object[] { GetModelConnectionString("TornenoResourcesModel") }));
        }

        /// <summary>
        /// Gets material data
        /// </summary>
        /// <param name="material"></param>
        public void GetMaterialData(List<MaterialModel> material)
        {
            HCSR_Master_ResourcesEntities resourceEntities = null;
            try
            {
                MaterialModel materialModel = null;
                resourceEntities = DataModelModuleProvider.Container.Resolve<HCSR_Master_ResourcesEntities>("TornenoResourceEntities");
                if (resourceEntities.Connection.State == ConnectionState.Closed)
                {
                    resourceEntities.Connection.Open();
                }
                foreach (var item in resourceEntities.Material)
                {
                    materialModel = new MaterialModel();
                    materialModel.Type.ApplyDataType(ResourceType.Material);
                    materialModel.Grade.ApplyDataType(item.Grade);
                    materialModel.YieldStrength.ApplyDataType(item.YieldStrength);
                    // YieldStress is filled from the YieldStrength column as well.
                    materialModel.YieldStress.ApplyDataType(item.YieldStrength);
                    materialModel.YoungsModulus.ApplyDataType(item.YoungsModulus);
                    materialModel.Tensilestrength.ApplyDataType(item.Tensilestrength);
                    materialModel.PoissonRatio.ApplyDataType(item.PoissonRatio);
                    materialModel.Mass.ApplyDataType(item.Mass);
                    materialModel.TsLS.ApplyDataType(item.TsLS);
                    // A null Location becomes 0; Approved has no null check and throws if the
                    // column is null and nullable.
                    materialModel.Location.ApplyDataType((int)(item.Location.HasValue ? item.Location : 0));
                    materialModel.Approved.ApplyDataType((int)item.Approved);
                    material.Add(materialModel);
                }

                resourceEntities.Connection.Close();
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(exc,
                    EnumCategory.General, EnumPriority.High);
            }
            finally
            {
                if (resourceEntities != null)
                {
                    resourceEntities.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets Stiffener Data
        /// </summary>
        /// <param name="stiffeners"></param>
        public void GetStiffenersData(ObservableCollectionExtention<StiffenersModel> stiffeners)
        {
            HCSR_Master_ResourcesEntities resourceEntities = null;
            try
            {
                StiffenersModel stiffeneersModel = null;
                resourceEntities = DataModelModuleProvider.Container.Resolve<HCSR_Master_ResourcesEntities>("TornenoResourceEntities");
                if (resourceEntities.Connection.State == ConnectionState.Closed)
                {
                    resourceEntities.Connection.Open();
                }
                foreach (var item in resourceEntities.Stiffeners)
                {
                    stiffeneersModel = new StiffenersModel();
                    stiffeneersModel.Type.ApplyDataType(ResourceType.Material);
                    stiffeneersModel.Country.ApplyDataType(item.Country);
                    // The literal text "NULL" is treated the same as a database null; any other
                    // value must parse as an EnumCountry name, ignoring case, or Enum.Parse throws
                    // and the remaining rows are skipped.
                    if (item.Rclass != null && item.Rclass != "NULL")
                    {
                        stiffeneersModel.rClass.ApplyDataType((EnumCountry)Enum.Parse(typeof(EnumCountry), item.Rclass, true));
                    }
                    stiffeneersModel.Description.ApplyDataType(item.Description);
                    stiffeneersModel.Source.ApplyDataType(item.Source);
                    // Height and Wsf go through int before double, so fractional values are
                    // truncated, e.g. 250.7 becomes 250.0.
                    stiffeneersModel.Height.ApplyDataType((double)(int)(item.Height.HasValue ? item.Height : 0));
                    stiffeneersModel.width.ApplyDataType((double)(item.FlangeWidth.HasValue ? item.FlangeWidth : 0));
                    stiffeneersModel.Wsf.ApplyDataType((double)(int)(item.Wsf.HasValue ? item.Wsf : 0));
                    stiffeneersModel.ws.ApplyDataType((double)(item.Ws.HasValue ? item.Ws : 0));
                    stiffeneersModel.wf.ApplyDataType((double)(item.Wf.HasValue ? item.Wf : 0));
                    // Areas and FInternal are rounded to one decimal, e.g. 12.34 becomes 12.3; the
                    // project stub reader does not round them.
                    stiffeneersModel.ASurrogate.ApplyDataType(Math.Round((double)(item.Asurrogate.HasValue ? item.Asurrogate : 0), 1));
                    stiffeneersModel.ProfileShearArea.ApplyDataType(Math.Round((double)(item.ProfileShearArea.HasValue ? item.ProfileShearArea : 0), 1));
                    stiffeneersModel.FInternal.ApplyDataType(Math.Round((double)(item.FInternal.HasValue ? item.FInternal : 0), 1));
                    stiffeneersModel.SectionModulus.ApplyDataType((int)(item.SectionModulus.HasValue ? item.SectionModulus : 0));
                    stiffeneersModel.Mass.ApplyDataType((double)(item.Mass.HasValue ? item.Mass : 0));
                    stiffeneersModel.POLarsen.ApplyDataType((int)(item.POLarsen.HasValue ? item.POLarsen : 0));
                    stiffeneersModel.ProofAllowed.ApplyDataType((int)(item.HCSROffreq.HasValue ? item.HCSROffreq : 0));
                    stiffeneersModel.SRS.ApplyDataType((int)(item.SRS.HasValue ? item.SRS : 0));
                    stiffeneersModel.ResourceModel.ApplyDataType((long)(item.RefDataN.HasValue ? item.RefDataN : 0));
                    if (item.Shape != null && item.Shape != "NULL")
                    {
                        stiffeneersModel.StiffenerShape.ApplyDataType((StiffenerProfileType)Enum.Parse(typeof(StiffenerProfileType), item.Shape, true));
                    }
                    stiffeneersModel.sweb.ApplyDataType((double)(item.SWeb.HasValue ? item.SWeb : 0));
                    stiffeneersModel.Wsf.ApplyDataType((double)(int)(item.Wsf.HasValue ? item.Wsf : 0));
                    stiffeneersModel.BucklingCoeff.ApplyDataType((double)(item.KStiffenerWeb.HasValue ? item.KStiffenerWeb : 0));
                    stiffeneersModel.ImperfectionCorrFactor.ApplyDataType((double)(item.ImperfectionCorrFactor.HasValue ? item.ImperfectionCorrFactor : 0));
                    // RoundnessMin is cast without a null check, so a null value throws and ends
                    // the loop.
                    stiffeneersModel.MaxRoundness.ApplyDataType((int)item.RoundnessMin);
                    stiffeners.Add(stiffeneersModel);
                }
                resourceEntities.Connection.Close();
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(exc,
                    EnumCategory.General, EnumPriority.High);
            }
            finally
            {
                if (resourceEntities != null)
                {
                    resourceEntities.Dispose();
                }
            }
        }

        /// <summary>
        /// Gets Project Stiffeners Data
        /// </summary>
        /// <param name="stiffeners"></param>
        public void GetProjectStiffenersData(ObservableCollectionExtention<StiffenersModel> stiffeners)
        {
            HCSR_Master_ResourcesEntities resourceEntities = null;
            try 
            {
                StiffenersModel stiffeneersModel = null;
                resourceEntities = DataModelModuleProvider.Container.Resolve<HCSR_Master_ResourcesEntities>("TornenoResourceEntities");
                if (resourceEntities.Connection.State == ConnectionState.Closed)
                {
                    resourceEntities.Connection.Open();
                }
                foreach (var item in resourceEntities.Stiffeners_Stub)
                {
                    stiffeneersModel = new StiffenersModel();
                    stiffeneersModel.Country.ApplyDataType(item.Country);
                    if (item.Rclass != null && item.Rclass != "NULL")
                    {
                        stiffeneersModel.rClass.ApplyDataType((EnumCountry)Enum.Parse(typeof(EnumCountry), item.Rclass, true));
                    }
                    stiffeneersModel.Description.ApplyDataType(item.Description);
                    stiffeneersModel.Source.ApplyDataType(item.Source);
                    stiffeneersModel.Height.ApplyDataType((double)(int)(item.Height.HasValue ? item.Height : 0));
                    stiffeneersModel.width.ApplyDataType((double)(item.FlangeWidth.HasValue ? item.FlangeWidth : 0));
                    stiffeneersModel.Wsf.ApplyDataType((double)(int)(item.Wsf.HasValue ? item.Wsf : 0));
                    stiffeneersModel.ws.ApplyDataType((double)(item.Ws.HasValue ? item.Ws : 0));
                    stiffeneersModel.wf.ApplyDataType((double)(item.Wf.HasValue ? item.Wf : 0));
                    stiffeneersModel.ASurrogate.ApplyDataType((double)(item.Asurrogate.HasValue ? item.Asurrogate : 0));
                    stiffeneersModel.ProfileShearArea.ApplyDataType((double)(item.ProfileShearArea.HasValue ? item.ProfileShearArea : 0));
                    stiffeneersModel.FInternal.ApplyDataType((double)(item.FInternal.HasValue ? item.FInternal : 0));
                    stiffeneersModel.SectionModulus.ApplyDataType((int)(item.SectionModulus.HasValue ? item.SectionModulus : 0));
                    stiffeneersModel.Mass.ApplyDataType((double)(item.Mass.HasValue ? item.Mass : 0));
                    stiffeneersModel.POLarsen.ApplyDataType((int)(item.POLarsen.HasValue ? item.POLarsen : 0));
                    // ProofAllowed here is taken from Height, while the library reader takes it
                    // from HCSROffreq.
                    stiffeneersModel.ProofAllowed.ApplyDataType((int)(item.Height.HasValue ? item.Height : 0));
                    stiffeneersModel.SRS.ApplyDataType((int)(item.SRS.HasValue ? item.SRS : 0));
                    stiffeneersModel.ResourceModel.ApplyDataType((long)(item.RefDataN.HasValue ? item.RefDataN : 0));
                    if (item.Shape != null && item.Shape != "NULL")
                    {
                        stiffeneersModel.StiffenerShape.ApplyDataType((StiffenerProfileType)Enum.Parse(typeof(StiffenerProfileType), item.Shape, true));
                    }
                    stiffeneersModel.sweb.ApplyDataType((double)(item.SWeb.HasValue ? item.SWeb : 0));
                    stiffeneersModel.Wsf.ApplyDataType((double)(int)(item.Wsf.HasValue ? item.Wsf : 0));
                    stiffeneersModel.BucklingCoeff.ApplyDataType((double)(item.KStiffenerWeb.HasValue ? item.KStiffenerWeb : 0));
                    stiffeneersModel.ImperfectionCorrFactor.ApplyDataType((double)(item.ImperfectionCorrFactor.HasValue ? item.ImperfectionCorrFactor : 0));
                    stiffeneersModel.MaxRoundness.ApplyDataType((int)item.RoundnessMin);
                    stiffeners.Add(stiffeneersModel);
                }
                resourceEntities.Connection.Close();
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine(exc,
                    EnumCategory.General, EnumPriority.High);
            }
            finally
            {
                if (resourceEntities != null)
                {
                    resourceEntities.Dispose();
                }
            }
        }

        /// <summary>
        /// Method to get cutOutlist
        /// </summary>
        /// <returns></returns>
        public void GetCutOutStub(ObservableCollectionExtention<CutoutModel> cutOutList)
        {
            HCSR_Master_ResourcesEntities resourceEntities = null;
            try
            {
                CutoutModel cutoutModel = null;
                resourceEntities = DataModelModuleProvider.Container.Resolve<HCSR_Master_ResourcesEntities>("TornenoResourceEntities");
                if (resourceEntities.Connection.State == ConnectionState.Closed)
                {
                    resourceEntities.Connection.Open();
                }
                foreach (var item in resourceEntities.CutOut_Stub)
                {
                    cutoutModel = new CutoutModel();
                    // RefDataN, Width, Height and HNT19EAId are cast without null checks; a null
                    // in any of them throws and the list keeps only the rows added so far.
                    cutoutModel.ResourceModel.ApplyDataType((int)item.RefDataN);
                    if (item.Shape != null && item.Shape != "NULL")
                    {
                        cutoutModel.PredefinedShape.ApplyDataType((CutoutProfileType)Enum.Parse(typeof(CutoutProfileType), item.Shape, true));
                    }
                    cutoutModel.Source.ApplyDataType(item.Source);
                    cutoutModel.Width.ApplyDataType((int)item.Width);
                    cutoutModel.Height.ApplyDataType((int)item.Height);
                    cutoutModel.HNT19EAId.ApplyDataType((int)item.HNT19EAId);
                    cutoutModel.ClassType.ApplyDataType((int)(item.ClassType.HasValue ? item.ClassType : 0));
                    cutoutModel.Location.ApplyDataType((int)(item.Location.HasValue ? item.Location : 0));
                    // The literal "NULL" is skipped; other text must name a ResourceType, ignoring
                    // case.
                    if (item.Type != null && item.Type != "NULL")
                    {
                        cutoutModel.Type.ApplyDataType((ResourceType)Enum.Parse(typeof(ResourceType), item.Type, true));
                    }
                    cutoutModel.COC.ApplyDataType((int)(item.Coc.HasValue ? item.Coc : 0));
                    cutOutList.Add(cutoutModel);
                }
                resourceEntities.Connection.Close();
            }
            catch (Exception exc)
            {
                // The message and stack trace are logged as four separate entries rather than
                // passing the exception object.
                DataModelModuleProvider.LogSystem.WriteLine("Exception Below:", EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine(exc.Message, EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine("Stack Trace Below:", EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine(exc.StackTrace, EnumCategory.General, EnumPriority.High);
            }
            finally
            {
                if (resourceEntities != null)
                {
                    resourceEntities.Dispose();
                }
            }
        }

        /// <summary>
        /// Method to get Brackets
        /// </summary>
        /// <returns></returns>
        public void GetBrackets(ObservableCollectionExtention<BracketModel> bracketModelList)
        {
            HCSR_Master_ResourcesEntities resourceEntities = null;
            try
            {
                BracketModel bracketModel = null;
                resourceEntities = DataModelModuleProvider.Container.Resolve<HCSR_Master_ResourcesEntities>("TornenoResourceEntities");
                if (resourceEntities.Connection.State == ConnectionState.Closed)
                {
                    resourceEntities.Connection.Open();
                }
                foreach (var item in resourceEntities.Bracket_Stub)
                {
                    bracketModel = new BracketModel();
                    // RefDataN is cast without a null check; all other numeric columns fall back
                    // to 0 when null.
                    bracketModel.ResourceModel.ApplyDataType((int)item.RefDataN);
                    if (item.Shape != null && item.Shape != "NULL")
                    {
                        bracketModel.PredefinedShape.ApplyDataType((BracketProfileType)Enum.Parse(typeof(BracketProfileType), item.Shape, true));
                    }
                    bracketModel.Source.ApplyDataType((int)(item.Source.HasValue ? item.Source : 0));
                    bracketModel.Type.ApplyDataType((int)(item.Type.HasValue ? item.Type : 0));
                    bracketModel.Class.ApplyDataType((int)(item.Class.HasValue ? item.Class : 0));
                    bracketModel.Material.ApplyDataType((int)(item.Material.HasValue ? item.Material : 0));
                    bracketModel.Located.ApplyDataType((int)(item.Located.HasValue ? item.Located : 0));
                    bracketModel.Active.ApplyDataType((int)(item.Active.HasValue ? item.Active : 0));
                    bracketModel.HalfSpan.ApplyDataType((int)(item.HalfSpan.HasValue ? item.HalfSpan : 0));
                    bracketModel.CutOut.ApplyDataType((int)(item.CutOut.HasValue ? item.CutOut : 0));
                    bracketModel.Draft.ApplyDataType((double)(item.Draft.HasValue ? item.Draft : 0));
                    bracketModel.Pressure.ApplyDataType((double)(item.Pressure.HasValue ? item.Pressure : 0));
                    bracketModel.Placement.ApplyDataType((double)(item.Placement.HasValue ? item.Placement : 0));
                    bracketModelList.Add(bracketModel);
                }
                resourceEntities.Connection.Close();
            }
            catch (Exception exc)
            {
                DataModelModuleProvider.LogSystem.WriteLine("Exception Below:", EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine(exc.Message, EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine("Stack Trace Below:", EnumCategory.General, EnumPriority.High);
                DataModelModuleProvider.LogSystem.WriteLine(exc.StackTrace, EnumCategory.General, EnumPriority.High);
            }
            finally
            {
                if (resourceEntities != null)
                {
                    resourceEntities.Dispose();
                }
            }
        }
        #endregion ISQliteResourceManager
    }
}
