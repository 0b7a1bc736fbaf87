/*
 * Saves, reads and imports project data for the ModelManager partial class through a SQLite
 * database manager and a Root object, both resolved from the service locator, and holds static
 * geometry, ship-type and decision-table state shared with the class's other parts. Saving walks
 * Root's model properties by reflection and writes each one, then writes error and header
 * information, then the project library lists, and finally sends a save command over the socket
 * service. Reading restores the error list and header, and the import methods point the database
 * manager at a chosen file and read back one typed collection. Every method except
 * ClosePatranModel catches and logs its exceptions instead of throwing them. Each method that
 * raises the JSON serializing flag lowers it again on both the success and the failure path. The
 * static constructor resolves the stiffener calculator and the logger and fills the strake
 * decision table before any static member is used.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Concurrent;
using Csrs.Common.Base;
using Csrs.Modeler;
using Csrs.DataModel.Entities;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Logging;
using Csrs.Common;
using Csrs.StiffenerLibrary;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.StructuralObjects;
using System.Windows;
using Csrs.Stage2.Common.ViewInterfaces;
using System.IO;
using Microsoft.Practices.Unity;
using Csrs.Stage2.Common;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Net.Sockets;
using System.Windows.Threading;
using System.Reflection;
using System.Windows.Shapes;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Resolved once in the static constructor under the "StiffenerCalculator" name, with its
        /// stiffener library file already loaded.
        /// </summary>
        private static IEyeshotCalculatorKernel m_eyeshot;
        /// <summary>
        /// These two-element arrays are static, so every instance and every part of this partial
        /// class reads and writes the same values.
        /// </summary>
        static double[] m_innerbottomAndHopper = new double[2];
        static double[] m_sideshellAndHopper = new double[2];
        static double[] m_sideshellAndTopside = new double[2];
        static double[] m_innerhullAndHopper = new double[2];
        static double[] m_innerhullAndTopSide = new double[2];
        public static double[] m_innerhullAndDeck = new double[2];
        public static double[] m_topSideAndDeck = new double[2];
        /// <summary>
        /// Unlike the surrounding fields, this dictionary is per instance, with an inner
        /// double-to-double map for each integer key.
        /// </summary>
        Dictionary<int, Dictionary<double, double>> m_compartmentFillinghights = new Dictionary<int, Dictionary<double, double>>();
        static ShipType? m_shiptype = ShipType.BulkCarrier;
        static bool IsducktKeel = false;
        static double m_minY = 0.0;
        private static Task _thread;
        private static ISqliteDbManager m_objDb;
        private static string m_filename;
        public static bool m_bFileLoadCompleted = true;
        private static ILoggerFacade m_loggerFacade;

        private static IKernel m_kernel;
        public static IKernel Kernel { get { return m_kernel; } set { m_kernel = value; } }

        #region EppDecision Table
        /// <summary>
        /// Maps a strake type to its handler; filled once by the static constructor, and strake
        /// types not listed there have no entry.
        /// </summary>
        static Dictionary<StrakeTypes?, EppAction> m_EppDecisionTable = new Dictionary<StrakeTypes?, EppAction>();
        #endregion
        public static object lockObj = new Object();



        static bool m_CreateMode = false;
        static string m_ProjectName = string.Empty;
        public static bool IsAssessmentFileSaving = false;
        public static bool IsAssessmentRunBtnEnabled = true;
        #region Deck Point 3d
        private static Point3D m_deckPoint3d = null;
        private static int m_deckPoint3dSectionId = -1;
        private static bool m_deckPoint3dIsForecastle = false;
        #endregion

        #region Breadth at TLC draft
        static Dictionary<double, double> m_BreadthAtTlcdraft = new Dictionary<double, double>();
        #endregion

        static string VERIFICATON_FOLDER_NAME = "VerificationResults";
        /// <summary>
        /// Looked up by a (from, to) connection-type pair, and only these six pairs are present, so
        /// a same-type pair such as Line to Line has no entry.
        /// </summary>
        static DecisionTable<Tuple<ConnectionType, ConnectionType>, ConversionDelegate>
            m_convertConenction = new DecisionTable<Tuple<ConnectionType, ConnectionType>, ConversionDelegate>()
            {
                { Tuple.Create(ConnectionType.Line, ConnectionType.Spline), LineToSpline},
                { Tuple.Create(ConnectionType.Line, ConnectionType.Arc), LineToArc},
                { Tuple.Create(ConnectionType.Arc,  ConnectionType.Line), ArcToLine},
                { Tuple.Create(ConnectionType.Arc,  ConnectionType.Spline), ArcToSpline},
                { Tuple.Create(ConnectionType.Spline,  ConnectionType.Arc), SplineToArc},
                { Tuple.Create(ConnectionType.Spline,  ConnectionType.Line), SplineToLine}
            };
        public ModelManager()
        {
        }

        public static bool DeletingCurrentModel = false;

        static List<MaterialModel> m_projectMaterial;
        static ObservableCollectionExtention<StiffenersModel> m_projectStiffeners;
        static ObservableCollectionExtention<StiffenersModel> m_projectstiffenersstub;
        static ObservableCollectionExtention<CutoutModel> m_cutOutStub;
        static ObservableCollectionExtention<BracketModel> m_bracketStub;

        /// <summary>
        /// Runs once before the first use of any static member; an exception thrown here leaves the
        /// type unusable for the rest of the process.
        /// </summary>
        static ModelManager()
        {
            m_eyeshot = ServiceLocator.Current.GetInstance<IEyeshotCalculatorKernel>("StiffenerCalculator");
            // The library file is loaded immediately after resolution, so later calls to the
            // calculator can rely on it.
            m_eyeshot.LoadStiffenerLibraryFile();
            if (m_loggerFacade == null)
            {
                m_loggerFacade = ServiceLocator.Current.GetInstance<ILoggerFacade>();

            }
            if (m_EppDecisionTable.Count == 0)
            {
                // Dictionary.Add throws on a duplicate key, so each strake type may appear only
                // once; several types share OnExposedDeck and OnDefault.
                m_EppDecisionTable.Add(StrakeTypes.SheerStrake, OnExposedDeck);
                m_EppDecisionTable.Add(StrakeTypes.Tankroof, OnHatchCoaming);
                m_EppDecisionTable.Add(StrakeTypes.ExposedDeck, OnExposedDeck);
                m_EppDecisionTable.Add(StrakeTypes.HatchCoamingTopFlange, OnExposedDeck);
                m_EppDecisionTable.Add(StrakeTypes.Keel, OnDefault);
                m_EppDecisionTable.Add(StrakeTypes.Topplating, OnDefault);
                m_EppDecisionTable.Add(StrakeTypes.HatchCoamingBottomFlange, OnDefault);
                m_EppDecisionTable.Add(StrakeTypes.InnerBottom, OnDefault);
                m_EppDecisionTable.Add(StrakeTypes.Stool, OnStool);
                m_EppDecisionTable.Add(StrakeTypes.IsolatedDeckArea, OnExposedDeck);
            }

            // Replaces the field's initial dictionary with a new, empty one.
            m_BreadthAtTlcdraft = new Dictionary<double, double>();
        }

        #region File related
        /// <summary>
        /// Save root information to Sqlite
        /// </summary>
        /// <param name="fileName"></param>
        public static void SaveRootToSqlite(string fileName)
        {
            try
            {
                Root _root = ServiceLocator.Current.GetInstance<Root>("Root");
                ISqliteDbManager objDb = ServiceLocator.Current.GetInstance<ISqliteDbManager>("SqliteDBManager");
                // The flag stays raised for the whole save and is lowered after the resource
                // writes or in the catch block, so a failure cannot leave it set.
                JsonHelper.IsSerializingOrDeserializing = true;
                // Reflection picks every public Root property whose name contains "Model", except
                // LongModelinglModel and AssessmentModel, and whose type has a DateTime
                // LastUpdateTS (a model): the item members named so (ModelType,
                // IsDataModelVersioned) are no models.
                var propBasics = _root.GetType().GetProperties().Where(p => p.Name.Contains("Model") && p.Name != "LongModelinglModel"  && p.Name != "AssessmentModel" && p.PropertyType.GetProperty("LastUpdateTS") != null).ToList();
                foreach (PropertyInfo property in propBasics)
                {
                    // A null model property is skipped and nothing is written under its name.
                    var model = property.GetValue(_root, null);

                    if (model != null)
                    {
                        // The cast assumes LastUpdateTS holds a DateTime; any other value throws,
                        // and the catch then skips the remaining models, the information and
                        // resource saves, and the socket command.
                        DateTime lastUpdateTs = (DateTime)model.GetType().GetProperty("LastUpdateTS").GetValue(model, null);
                        // Each model is stored under its property name, e.g. a property named
                        // "HullModel" is written under the key "HullModel".
                        objDb.AddResourceToSqliteDB(property.Name, model, fileName, lastUpdateTs);
                    }

                }

                // Both helper saves have their own try/catch, so a failure inside either one is
                // logged there and does not stop the steps after it.
                System.Diagnostics.Stopwatch stopWatch = new System.Diagnostics.Stopwatch();
                stopWatch.Start();
                SaveApplicationInformationToSqlite(fileName);
                stopWatch.Stop();
                CsrsFrameworkHelper.Log(string.Format("{0} loading time - {1}", "SaveApplicationInformationToSqlite function time", stopWatch.Elapsed), EnumCategory.Performance, EnumPriority.High);

                System.Diagnostics.Stopwatch stopWatchResources = new System.Diagnostics.Stopwatch();
                stopWatchResources.Start();
                SaveProjectResourcesToSqlite(fileName);
                stopWatchResources.Stop();
                CsrsFrameworkHelper.Log(string.Format("{0} loading time - {1}", "SaveProjectResourcesToSqlite function time", stopWatchResources.Elapsed), EnumCategory.Performance, EnumPriority.High);

                JsonHelper.IsSerializingOrDeserializing = false;
                // The save command is sent only once every earlier step has returned without
                // throwing into this method's catch.
                ISocketServices objISocket = ServiceLocator.Current.GetInstance<ISocketServices>();
                objISocket.Send("csrs_patran.save|");
            }
            catch (Exception ex)
            {
                JsonHelper.IsSerializingOrDeserializing = false;
                CsrsFrameworkHelper.Log(ex, EnumCategory.FileError, EnumPriority.High);
            }
        }
        /// <summary>
        /// save Application Information to Sqlite
        /// </summary>
        /// <param name="fileName"></param>
        public static void SaveApplicationInformationToSqlite(string fileName)
        {
            try
            {
                ISqliteDbManager objDb = ServiceLocator.Current.GetInstance<ISqliteDbManager>("SqliteDBManager");
                ApplicationHeaderInformation applicationHeaderInfo = null;
                // Entries with an empty class name are dropped, as are entries whose class name
                // contains any of the three listed substrings.
                var errors = ValidationManager.ErrorList.Where(p => !string.IsNullOrEmpty(p.ClassName) && !p.ClassName.Contains("StrakeIntermediate") && !p.ClassName.Contains("LSStrake") && !p.ClassName.Contains("LSStiffener"));
                   
                // Where returns a sequence rather than null, so this check always passes and
                // "ErrorInfo" is written even when no error matches.
                if (errors != null)
                    objDb.AddResourceToSqliteDB("ErrorInfo", errors, fileName);

                // The header comes from Root, and when it is null no "HeaderInfo" entry is
                // written.
                applicationHeaderInfo = ServiceLocator.Current.GetInstance<Root>("Root").AppHeaderInformation;
                if (applicationHeaderInfo != null)
                    objDb.AddResourceToSqliteDB("HeaderInfo",applicationHeaderInfo, fileName);

            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log(ex, EnumCategory.FileError, EnumPriority.High);
            }
        }
        /// <summary>
        /// Save ProjectResources(stiffeners, materials, endconnection, brackets) to Sqlite
        /// </summary>
        /// <param name="fileName"></param>
        public static void SaveProjectResourcesToSqlite(string fileName)
        {
            try
            {
                ISqliteDbManager objDb = ServiceLocator.Current.GetInstance<ISqliteDbManager>("SqliteDBManager");
                Root _root = ServiceLocator.Current.GetInstance<Root>("Root");
                var projectMaterial = _root.ProjectLibrary.MaterialList;
                var projectStiffeners = _root.ProjectLibrary.StiffenersList;
                var projectEndConnection = _root.ProjectLibrary.ECList;
                var projectBrackets = _root.ProjectLibrary.BracketsList;
                // All four lists are stamped with Root's LastUpdateTS rather than with a time of
                // their own.
                DateTime lastUpdateTs = _root.LastUpdateTS;
                
                // The keys used here must match the ones in SaveProjectResourcesToFile and the
                // ones passed to the import methods, or a later read will not find the data.
                if (projectMaterial != null)
                    objDb.AddResourceToSqliteDB("MaterialResource", projectMaterial, fileName, lastUpdateTs);

                if (projectStiffeners != null)
                    objDb.AddResourceToSqliteDB("StiffenerResource", projectStiffeners, fileName, lastUpdateTs);

                if (projectEndConnection != null)
                    objDb.AddResourceToSqliteDB("ECResource", projectEndConnection, fileName, lastUpdateTs);

                if (projectBrackets != null)
                    objDb.AddResourceToSqliteDB("BResource", projectBrackets, fileName, lastUpdateTs);
            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log(ex, EnumCategory.FileError, EnumPriority.High);
            }
        }

        /// <summary>
        /// creates project file and saves the project resources (stiffeners, materials etc.)
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="resourceType"></param>
        public static void SaveProjectResourcesToFile(string fileName, string resourceType)
        {
            try
            {
                ISqliteDbManager objDb = ServiceLocator.Current.GetInstance<ISqliteDbManager>("SqliteDBManager");
                // Points the database manager at fileName before the write; the write call also
                // receives fileName.
                objDb.SetDatabaseFileName(fileName);
                Root _root = ServiceLocator.Current.GetInstance<Root>("Root");
           
                DateTime lastUpdateTs = _root.LastUpdateTS;
                object resourceToSave = null;
                // An unrecognised resourceType leaves resourceToSave null, so nothing is written
                // and no error is raised.
                switch (resourceType)
                {
                    case "MaterialResource":
                        resourceToSave = _root.ProjectLibrary.MaterialList;
                        break;
                    case "StiffenerResource":
                        resourceToSave = _root.ProjectLibrary.StiffenersList;
                        break;
                    case "ECResource":
                        resourceToSave = _root.ProjectLibrary.ECList;
                        break;
                    case "BResource":
                        resourceToSave = _root.ProjectLibrary.BracketsList;
                        break;
                }

                if (resourceToSave != null)
                    objDb.AddResourceToSqliteDB(resourceType, resourceToSave, fileName, lastUpdateTs);
            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log(ex, EnumCategory.FileError, EnumPriority.High);
            }
        }

        /// <summary>
        /// Has no try/catch, so a failure to resolve the socket service or to send the command
        /// reaches the caller.
        /// </summary>
        public static void ClosePatranModel()
        {
            ISocketServices objISocket = ServiceLocator.Current.GetInstance<ISocketServices>();
            objISocket.Send("csrs_model.close_db_and_notify|");
        }

        /// <summary>
        /// Get Application information from Sqlite
        /// </summary>
        public static void GetApplicationInformationFromSqlite()
        {
            try
            {
                Root _root = ServiceLocator.Current.GetInstance<Root>("Root");
                ISqliteDbManager objDb = ServiceLocator.Current.GetInstance<ISqliteDbManager>("SqliteDBManager");
                // The as-cast yields null when the stored data is not that type, and the error
                // restore is then skipped.
                IEnumerable<CsrsValidationError> errors = objDb.ReadResourceFromSqliteDB("ErrorInfo", typeof(IEnumerable<CsrsValidationError>)) as IEnumerable<CsrsValidationError>;
                if (errors != null)
                {
                    foreach (var error in errors)
                    {
                        // Errors are added to ValidationManager's current list without clearing it
                        // first, so calling this twice adds each error twice.
                        ValidationManager.AddError(error);
                    }
                }
                // A direct cast: a null result replaces the existing header with null, and a value
                // of the wrong type throws into the catch below.
                _root.AppHeaderInformation = (ApplicationHeaderInformation)objDb.ReadResourceFromSqliteDB("HeaderInfo", typeof(ApplicationHeaderInformation));
            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log(ex, EnumCategory.FileError, EnumPriority.High);
            }
        }
        /// <summary>
        /// Imports the stiffeners from stiffener file.
        /// </summary>
        /// <param name="_resourceType">Type of the resource.</param>
        /// <param name="_fileName">Name of the file.</param>
        /// <returns></returns>
        public static ObservableCollectionExtention<StiffenersModel> ImportProjectResource(string _resourceType, string _fileName)
        {
            // Stays null when the read or the cast fails, so callers must handle a null result.
            ObservableCollectionExtention<StiffenersModel> importedStiffeners = null;
            try
            {
                ISqliteDbManager objDb = ServiceLocator.Current.GetInstance<ISqliteDbManager>("SqliteDBManager");
                // The file is set before the read, so the resource is read from the import file
                // rather than from whatever file was set earlier.
                objDb.SetDatabaseFileName(_fileName);
                JsonHelper.IsSerializingOrDeserializing = true;
                // A stored value of another type throws InvalidCastException, which is caught, and
                // the method then returns null.
                importedStiffeners = (ObservableCollectionExtention<StiffenersModel>)objDb.ReadResourceFromSqliteDB(_resourceType, typeof(ObservableCollectionExtention<StiffenersModel>));
                JsonHelper.IsSerializingOrDeserializing = false;
            }
            catch (Exception ex)
            {
                JsonHelper.IsSerializingOrDeserializing = false;
                CsrsFrameworkHelper.Log(ex, EnumCategory.FileError, EnumPriority.High);
            }
            return importedStiffeners;
        }

        /// <summary>
        /// Imports the end connections from selected end connections file.
        /// </summary>
        /// <param name="_resourceType">Type of the resource.</param>
        /// <param name="_fileName">Name of the file.</param>
        /// <returns></returns>
        public static ObservableCollectionExtention<EndConnectionModel> ImportEndConnections(string _resourceType, string _fileName)
        {
            // Follows the same pattern as ImportProjectResource with the end-connection type: null
            // is returned on any failure.
            ObservableCollectionExtention<EndConnectionModel> importedEndConnection = null;
         
            try
            {
                ISqliteDbManager objDb = ServiceLocator.Current.GetInstance<ISqliteDbManager>("SqliteDBManager");
                objDb.SetDatabaseFileName(_fileName);
                JsonHelper.IsSerializingOrDeserializing = true;

                // The resource key comes from the caller, e.g. "ECResource" to match what
                // SaveProjectResourcesToFile writes for end connections.
                importedEndConnection = (ObservableCollectionExtention<EndConnectionModel>)objDb.ReadResourceFromSqliteDB(_resourceType, typeof(ObservableCollectionExtention<EndConnectionModel>));

                JsonHelper.IsSerializingOrDeserializing = false;
            }
            catch (Exception ex)
            {
                JsonHelper.IsSerializingOrDeserializing = false;
                CsrsFrameworkHelper.Log(ex, EnumCategory.FileError, EnumPriority.High);
            }
            return importedEndConnection;
        }
        #endregion
    }
}
