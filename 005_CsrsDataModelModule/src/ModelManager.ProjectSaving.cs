/*
 * Saves the shared Root project object to an SQLite file and loads it back, through an
 * ISqliteDbManager and a Root resolved by name from the Unity container. Every save path is built
 * as ProjectFolder + "\" + ProjectName + the FileExtenstion app setting. SaveProject chooses
 * between writing a new file and SaveOverrideProject, which backs up and deletes the existing file
 * before writing it again. Both then call SaveRootToSqlite, RecentProjectService.SaveOverride and
 * CloudService.Save, while SaveTempProject writes only a "~"-prefixed copy. Loading goes through
 * FillRoot and then GetProjectResourcesFromSqlite, which both read from whatever connection the
 * manager already has open. SaveProject and SaveTempProject serialize on lockObj, and the static
 * flags m_CreateMode and m_bFileLoadCompleted carry state between calls.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Points the resolved manager at _fileName with CreateConnection and reads the record
        /// keyed by _resourceType as a bracket collection. On any exception it logs the error and
        /// returns null, so callers must handle a null result.
        /// </summary>
        public static ObservableCollectionExtention<BracketModel> ImportBrackets(string _resourceType, string _fileName)
        {
            ObservableCollectionExtention<BracketModel> loadBrackets = null;
            try
            {
                ISqliteDbManager dbManager = CsrsFrameworkHelper.UnityContainer.Resolve<ISqliteDbManager>("SqliteDBManager");
                dbManager.CreateConnection(_fileName);
                // Frame preloading is switched on only for the duration of the read; the catch
                // block switches it off too, so a failed read does not leave it enabled.
                ApplicationStateService.CanPreloadFrames(true);
                loadBrackets = (ObservableCollectionExtention<BracketModel>)dbManager.GetRecord(_resourceType, typeof(ObservableCollectionExtention<BracketModel>));
                ApplicationStateService.CanPreloadFrames(false);
            }
            catch (Exception ex)
            {
                ApplicationStateService.CanPreloadFrames(false);
                CsrsFrameworkHelper.Log(ex, EnumCategory.Core, EnumPriority.High);
            }
            return loadBrackets;
        }

        /// <summary>
        /// Opens no connection itself, so it reads from whatever file the manager is currently
        /// connected to. A library list is replaced only when its record is non-null; a missing
        /// record keeps the list already in Root.ProjectLibrary.
        /// </summary>
        public static void GetProjectResourcesFromSqlite()
        {
            try
            {
                ISqliteDbManager dbManager = CsrsFrameworkHelper.UnityContainer.Resolve<ISqliteDbManager>("SqliteDBManager");
                var root = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");
                // Materials are read as a plain IEnumerable and converted, while the other three
                // records are cast directly to the collection type. A record of a different type
                // throws InvalidCastException, which lands in the catch, and the lists after it
                // are then not loaded.
                object objMaterial = dbManager.GetRecord("MaterialResource", typeof(IEnumerable<MaterialModel>));
                if (objMaterial != null)
                {
                    var materialResource = ConvertToObservableCollection<MaterialModel>(objMaterial as IEnumerable<MaterialModel>);
                    if (materialResource != null)
                        root.ProjectLibrary.MaterialList = materialResource;
                }
                var sectionResource = (ObservableCollectionExtention<StiffenersModel>)dbManager.GetRecord("StiffenerResource", typeof(ObservableCollectionExtention<StiffenersModel>));
                if (sectionResource != null)
                {
                    root.ProjectLibrary.StiffenersList = sectionResource;
                }
                var endconnResource = (ObservableCollectionExtention<EndConnectionModel>)dbManager.GetRecord("ECResource", typeof(ObservableCollectionExtention<EndConnectionModel>));
                if (endconnResource != null)
                {
                    root.ProjectLibrary.ECList = endconnResource;
                }
                var bracketResource = (ObservableCollectionExtention<BracketModel>)dbManager.GetRecord("BResource", typeof(ObservableCollectionExtention<BracketModel>));
                if (bracketResource != null)
                {
                    root.ProjectLibrary.BracketsList = bracketResource;
                }
            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log(ex, EnumCategory.Core, EnumPriority.High);
            }
        }

        /// <summary>
        /// Returns true when a save was performed and false when it was refused or failed. With no
        /// folder or name it returns true without writing anything.
        /// </summary>
        public static bool SaveProject()
        {
            var fileSaved = false;
            try
            {
                var sw = new System.Diagnostics.Stopwatch();
                sw.Start();
                lock (lockObj)
                {
                    bool flagSaveConfirmation = false;
                    ISqliteDbManager dbManager = CsrsFrameworkHelper.UnityContainer.Resolve<ISqliteDbManager>("SqliteDBManager");
                    var root = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");

                    var lastModifiedDate = root.LastModifiedDate;
                    string newFileName = root.ProjectModel.ProjectName.Value;
                    string newFilePath = root.ProjectModel.ProjectFolder.Value;
                    // Names of the FE data models, passed on to the recent-projects list.
                    List<string> completedModules = new List<string>(GetFEModel().FEDataModels.Select(p => p.ModelName.Value));

                    if (string.IsNullOrEmpty(newFilePath) || string.IsNullOrEmpty(newFileName))
                    {
                        return true;
                    }
                    Directory.CreateDirectory(newFilePath);
                    // For folder D:\Work and name Hull, the path is D:\Work\Hull followed by the
                    // FileExtenstion setting. If that setting is absent, ToString throws, and the
                    // catch turns the call into a false result.
                    string fileName = newFilePath + @"\" + newFileName + ConfigurationManager.AppSettings["FileExtenstion"].ToString();

                    // Four cases. A missing file in Create mode is a first save. An existing file
                    // in Create mode before any save in this session (m_CreateMode false) is
                    // refused. A missing file in Open mode is written fresh. Anything else
                    // overwrites through SaveOverrideProject.
                    if (File.Exists(fileName) == false && ApplicationStateService.ShipState == ShipModeTypes.Create)
                    {
                        DateTime lastModifieDate = root.LastModifiedDate;
                        // Abandons the save with false if the Root's LastModifiedDate differs from
                        // the value read at the top of the method.
                        if (DateTime.Compare(lastModifieDate, lastModifiedDate) != 0) return fileSaved;
                        flagSaveConfirmation = true;
                    }
                    else if (File.Exists(fileName) == true && ApplicationStateService.ShipState == ShipModeTypes.Create && !m_CreateMode)
                    {
                        return false;
                    }
                    else if (File.Exists(fileName) == false && ApplicationStateService.ShipState == ShipModeTypes.Open)
                    {
                        flagSaveConfirmation = true;
                    }
                    else
                    {
                        var sw1 = new System.Diagnostics.Stopwatch();
                        sw1.Start();
                        // The bool SaveOverrideProject returns is not consulted; fileSaved becomes
                        // true once it returns.
                        SaveOverrideProject();
                        sw1.Stop();
                        CsrsFrameworkHelper.Log(string.Format("{0} loading time - {1}", "SaveOverrideProject function time", sw1.Elapsed), EnumCategory.Performance, EnumPriority.High);
                        fileSaved = true;
                        System.GC.Collect();
                    }

                    if (flagSaveConfirmation)
                    {
                        // The new file is opened with CreateDBConnection, the same call
                        // SaveTempProject uses when its file does not exist yet.
                        dbManager.CreateDBConnection(fileName);

                        var sw2 = new System.Diagnostics.Stopwatch();
                        sw2.Start();
                        SaveRootToSqlite(fileName);
                        sw2.Stop();
                        CsrsFrameworkHelper.Log(string.Format("{0} loading time - {1}", "SaveRootToSqlite function time", sw2.Elapsed), EnumCategory.Performance, EnumPriority.High);

                        var sw3 = new System.Diagnostics.Stopwatch();
                        sw3.Start();
                        RecentProjectService.SaveOverride(newFileName, fileName, completedModules);
                        sw3.Stop();
                        CsrsFrameworkHelper.Log(string.Format("{0} loading time - {1}", "RecentProjectService.SaveOverride function time", sw3.Elapsed), EnumCategory.Performance, EnumPriority.High);
                        // The recent-projects list and the cloud copy are updated only after the
                        // database write has completed.
                        CloudService.Save(newFileName);

                        System.GC.Collect();
                        // After the first successful write, later Create-mode saves of the
                        // now-existing file take the override branch instead of being refused.
                        m_CreateMode = true;
                        fileSaved = true;
                    }
                    sw.Stop();
                    CsrsFrameworkHelper.Log(string.Format("{0} loading time - {1}", "Save Project function time", sw.Elapsed), EnumCategory.Performance, EnumPriority.High);
                }
            }
            catch (Exception ex)
            {
                fileSaved = false;
                CsrsFrameworkHelper.Log(ex, EnumCategory.Core, EnumPriority.High);
            }
            return fileSaved;
        }

        /// <summary>
        /// Rewrites an existing project file from scratch. It first copies it to a "_bkp" sibling,
        /// replacing any earlier backup, and then deletes it. Returns false on an empty folder or
        /// name, on a date mismatch, or on any exception.
        /// </summary>
        public static bool SaveOverrideProject()
        {
            try
            {
                ISqliteDbManager dbManager = CsrsFrameworkHelper.UnityContainer.Resolve<ISqliteDbManager>("SqliteDBManager");
                var root = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");
                var lastModifiedDate = root.LastModifiedDate;
                string newFileName = root.ProjectModel.ProjectName.Value;
                string newFilePath = root.ProjectModel.ProjectFolder.Value;
                List<string> completedModules = new List<string>(GetFEModel().FEDataModels.Select(p => p.ModelName.Value));

                if (string.IsNullOrEmpty(newFilePath) || string.IsNullOrEmpty(newFileName))
                {
                    return false;
                }
                string fileName = newFilePath + @"\" + newFileName + ConfigurationManager.AppSettings["FileExtenstion"].ToString();
                string backupFilename = newFilePath + @"\" + newFileName + "_bkp" + ConfigurationManager.AppSettings["FileExtenstion"].ToString();
                // If the project file does not exist, File.Copy throws before anything is deleted,
                // and the method returns false.
                File.Copy(fileName, backupFilename, true);
                File.Delete(fileName);
                DateTime fileLastModifiedDate = root.LastModifiedDate;
                // Returning here happens after the delete, so only the backup remains on disk.
                if (DateTime.Compare(fileLastModifiedDate, lastModifiedDate) != 0) return false;
                dbManager.CreateDBConnection(fileName);

                var sw = new System.Diagnostics.Stopwatch();
                sw.Start();
                SaveRootToSqlite(fileName);
                sw.Stop();
                CsrsFrameworkHelper.Log(string.Format("{0} loading time - {1}", "SaveRootToSqlite function time", sw.Elapsed), EnumCategory.Performance, EnumPriority.High);
                // Marks the session as having saved, which affects how SaveProject treats an
                // existing file in Create mode.
                m_CreateMode = true;

                var sw1 = new System.Diagnostics.Stopwatch();
                sw1.Start();
                RecentProjectService.SaveOverride(newFileName, fileName, completedModules);
                sw1.Stop();
                CsrsFrameworkHelper.Log(string.Format("{0} loading time - {1}", "RecentProjectService.SaveOverride function time", sw1.Elapsed), EnumCategory.Performance, EnumPriority.High);
                CloudService.Save(newFileName);
            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log(ex, EnumCategory.Core, EnumPriority.High);
                return false;
            }
            return true;
        }

        /// <summary>
        /// For each frame, clears the eight F14L* results and F14Field1, either to null or to 0
        /// depending on setAsNull. It then always clears the two 2D-section flags, and clears the
        /// calculations-done flag only when reset2DSectionDone is true. An empty sequence does
        /// nothing; a null sequence throws when enumerated.
        /// </summary>
        public static void ResetFramesCalculations(IEnumerable<FramePropertyDataModel> frames, bool setAsNull, bool reset2DSectionDone)
        {
            foreach (var cFrame in frames)
            {
                Reset(cFrame.F14LF, setAsNull);
                Reset(cFrame.F14LFG, setAsNull);
                Reset(cFrame.F14LD, setAsNull);
                Reset(cFrame.F14LDG, setAsNull);
                Reset(cFrame.F14LE, setAsNull);
                Reset(cFrame.F14LEG, setAsNull);
                Reset(cFrame.F14LS, setAsNull);
                Reset(cFrame.F14LSG, setAsNull);
                Reset(cFrame.F14Field1, setAsNull);
                // F14Field1 is set to 0 after Reset even when setAsNull asked for null.
                cFrame.F14Field1.Value = 0;

                cFrame.Is2DDSectionMin = false;
                cFrame.Is2DDSectionCalculated = false;
                if (reset2DSectionDone)
                {
                    cFrame.Is2DDSectionCalculationsDone = false;
                }
            }
        }

        /// <summary>
        /// setAsNull chooses between clearing the nullable Nvalue and writing 0 to Value.
        /// </summary>
        private static void Reset(NDataAttribute<double> prop, bool setAsNull)
        {
            if (setAsNull)
            {
                prop.Nvalue = null;
            }
            else
            {
                prop.Value = 0;
            }
        }

        /// <summary>
        /// Writes the Root into a temporary file next to the project, named with a "~" prefix, so
        /// Hull becomes ~Hull plus the extension. It does not touch the recent-projects list, the
        /// cloud copy or m_CreateMode.
        /// </summary>
        public static bool SaveTempProject()
        {
            var fileSaved = false;
            try
            {
                lock (lockObj)
                {
                    ISqliteDbManager dbManager = CsrsFrameworkHelper.UnityContainer.Resolve<ISqliteDbManager>("SqliteDBManager");
                    var root = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");
                    string newFileName = root.ProjectModel.ProjectName.Value;
                    string newTempFileName = "~" + newFileName; //for temparory file saving;
                    string newFilePath = root.ProjectModel.ProjectFolder.Value;

                    // Because of the "~" prefix the temp name is never empty, so only an empty
                    // folder stops the save; an empty project name yields a file named "~" plus
                    // the extension.
                    if (string.IsNullOrEmpty(newFilePath) || string.IsNullOrEmpty(newTempFileName))
                    {
                        return fileSaved;
                    }
                    Directory.CreateDirectory(newFilePath);
                    string fileName = newFilePath + @"\" + newTempFileName + ConfigurationManager.AppSettings["FileExtenstion"].ToString();
                    // An existing temp file is reopened with CreateConnection and written again; a
                    // missing one is created with CreateDBConnection.
                    if (!File.Exists(fileName))
                        dbManager.CreateDBConnection(fileName);
                    else
                        dbManager.CreateConnection(fileName);

                    SaveRootToSqlite(fileName);
                    fileSaved = true;

                }
            }
            catch (Exception ex)
            {
                fileSaved = false;
                CsrsFrameworkHelper.Log(ex, EnumCategory.Core, EnumPriority.High);
            }
            return fileSaved;
        }

        /// <summary>
        /// Fill the Root with Project attributes
        /// </summary>
        private static void FillRoot(Root _root, string _inputFileName)
        {
            // Cleared here and set again only by LoadSectionResourcesAsynchronously, so an
            // exception before that call leaves it false.
            m_bFileLoadCompleted = false;
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            try
            {
                // Loads every Root property whose name contains "Model", except LongModelinglModel
                // and AssessmentModel. Each one is read from the open database using the property
                // name as the record key and the property type as the target type.
                var propertyCollection = ((Root)_root).GetType().GetProperties().Where(p => p.Name.Contains("Model") && p.Name != "LongModelinglModel" && p.Name != "AssessmentModel").ToList();
                ISqliteDbManager dbManager = CsrsFrameworkHelper.UnityContainer.Resolve<ISqliteDbManager>("SqliteDBManager");

                ApplicationStateService.CanPreloadFrames(true);
                sw.Restart();
                foreach (var property in propertyCollection)
                {
                    var propValue = dbManager.GetRecord(property.Name, property.PropertyType);
                    // A missing record leaves the property unchanged.
                    if (propValue != null)
                    {
                        try
                        {
                            property.SetValue(_root, propValue, null);
                            // The stored folder and name are replaced by the path actually opened.
                            // If Hull was saved in D:\Old and the file is now opened as
                            // D:\New\Hull2, they become D:\New and Hull2, and that record is
                            // written back so later saves go to the opened location.
                            if (property.Name.Equals("ProjectModel"))
                            {
                                var fileName = Path.GetFileNameWithoutExtension(_inputFileName);
                                var filePath = Path.GetDirectoryName(_inputFileName);
                                if (_root.ProjectModel.ProjectFolder.Value != filePath || _root.ProjectModel.ProjectName.Value != fileName)
                                {
                                    _root.ProjectModel.ProjectFolder.Value = filePath;
                                    _root.ProjectModel.ProjectName.Value = fileName;
                                    dbManager.UpdateRecordValue(property.Name, _root.ProjectModel, _inputFileName, _root.ProjectModel.LastModifiedDate);
                                }
                            }

                        }
                        catch
                        {
                            // A failure on one property is logged and skipped; the remaining
                            // properties still load.
                            string message = string.Format("Unable to SetValue for {0} in the ROOT", property.Name);
                            CsrsFrameworkHelper.Log(message, EnumCategory.Performance, EnumPriority.Low);
                            continue;
                        }
                    }
                }
                sw.Stop();
                CsrsFrameworkHelper.Log(string.Format("{0} time - {1}", "Loading Longitudinal modeling Data_Parallel", sw.Elapsed), EnumCategory.Performance, EnumPriority.High);

                // Despite its name, this call runs on the current thread and returns only after
                // the library lists are loaded.
                ModelManager.LoadSectionResourcesAsynchronously(_root);


                ApplicationStateService.CanPreloadFrames(false);
                Action<object> disableInValidModelFolder = ApplicationStateService.DisableInValidModelFolder;
                // Invoked with null as its argument, after preloading has been switched off.
                disableInValidModelFolder(null);
            }
            catch (Exception ex)
            {
                ApplicationStateService.CanPreloadFrames(false);
                CsrsFrameworkHelper.Log(ex, EnumCategory.Core, EnumPriority.High);
            }
        }


        /// <summary>
        /// Loads the project library lists and then marks file loading as complete. The flag is set
        /// whether or not an exception occurs.
        /// </summary>
        private static void LoadSectionResourcesAsynchronously(Root _root)
        {
            try
            {
                GetProjectResourcesFromSqlite();
                m_bFileLoadCompleted = true;
            }
            catch (Exception ex)
            {
                m_bFileLoadCompleted = true;
                CsrsFrameworkHelper.Log(ex, EnumCategory.Core, EnumPriority.High);
            }
        }

        /// <summary>
        /// Blocks until _thread's Wait returns and then clears the reference, so later calls return
        /// at once until _thread is assigned again.
        /// </summary>
        public static void CheckLoading()
        {
            if (_thread != null)
            {
                _thread.Wait();
            }
            _thread = null;
        }
    }
}
