/*
 * Reads the fatigue and fine mesh screening models from the container object registered as "Root",
 * and imports basic data from another project's database into the open project. ImportBasicData
 * first checks that the open project has been saved with its mandatory setup. It then opens the
 * source file with InitSqlDB and checks the ship types with CompareShipType. If fine mesh
 * screening data already exists, it asks before overwriting, and then calls InitiateImport.
 * CompareShipType reads the static m_objDb and m_filename, so InitSqlDB must run first, and the
 * finally block resets both after every attempt.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows;
using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Modeler;
using Csrs.Common.Base;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// ModelManager has Fatigue and fine mesh Screening data models
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI 
    {
        /// <summary>
        /// Method to Fine Mesh Screening Model
        /// </summary>
        public static StrengthFineMeshScreening GetStrengthFineMeshScreeningModel()
        {
            // The container object "Root" is resolved by name on each call, so the current
            // project's models are always the ones read.
            var fineModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FineMeshScreeningModel;
            StrengthFineMeshScreening objFineMesh = null;

            // With an empty list the method returns null without searching.
            if (fineModel.StrFMScreening.Count > 0)
            {
                // Returns the first screening entry whose id matches the activated FE model. When
                // no model is activated, the null-conditional makes the right side null rather
                // than throwing.
                objFineMesh = fineModel.StrFMScreening.FirstOrDefault<StrengthFineMeshScreening>(p => p.ModelId == GetActivatedFEModel()?.ModelId.Value);
            }
            return objFineMesh;
        }

        /// <summary>
        /// Method to get FatigueScreeningModel 
        /// </summary>
        public static FatigueScreeningModel GetFatigueScreeningModel()
        {
            return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FatigueScreeningModel;
        }

        /// <summary>
        /// Method to get FatigueScreening
        /// </summary>
        public static FatigueScreening GetFatigueScreening()
        {
            var fatigueModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FatigueScreeningModel;
            FatigueScreening obFatigueScreening = null;

            if (fatigueModel.FatScreening.Count > 0)
            {
                // Unlike the fine mesh lookup, this compares the entry's ModelId.Value, so the
                // list entries are expected to carry a non-null ModelId.
                obFatigueScreening = fatigueModel.FatScreening.FirstOrDefault<FatigueScreening>(p => p.ModelId.Value == GetActivatedFEModel()?.ModelId.Value);
            }
            return obFatigueScreening;
        }

        /// <summary>
        /// Method to write Rule log info
        /// </summary>
        public static void WriteRuleLog(string strErrorMsg, int iCategory, int iPriority)
        {
            // Errors and Low are the fallbacks kept when the supplied integers fall outside the
            // accepted ranges.
            Common.CommonEntities.Enumeration.EnumCategory enmCategory = Common.CommonEntities.Enumeration.EnumCategory.Errors;

            Common.CommonEntities.Enumeration.EnumPriority enmPriority = Common.CommonEntities.Enumeration.EnumPriority.Low;

            try
            {
                // The bounds are the numeric values of Info and Results. For example, an iCategory
                // above Results skips the cast and logs under Errors.
                if (iCategory >= Convert.ToInt16(Common.CommonEntities.Enumeration.EnumCategory.Info) 
                    && iCategory <= Convert.ToInt16(Common.CommonEntities.Enumeration.EnumCategory.Results))
                {
                    enmCategory = (Common.CommonEntities.Enumeration.EnumCategory)iCategory;
                }

                if (iPriority >= Convert.ToInt16(Common.CommonEntities.Enumeration.EnumPriority.Low) 
                    && iPriority <= Convert.ToInt16(Common.CommonEntities.Enumeration.EnumPriority.Critical))
                {
                    enmPriority = (Common.CommonEntities.Enumeration.EnumPriority)iPriority;
                }
            }
            finally
            {
                // Logging sits in finally so the message is still written if the range checks
                // throw.
                CsrsFrameworkHelper.Log(strErrorMsg, enmCategory, enmPriority);
            }
            
        }

        /// <summary>
        /// Method to Import Basic Data
        /// </summary>
        public static void ImportBasicData(string filename)
        {
            try
            {
                var dialogService = CsrsFrameworkHelper.ResolveContainerObject<IDialogService>();

                // The import only proceeds if the project file exists on disk and the ship and
                // hull setup is complete.
                if (ValidateProjectSetUp())
                {
                    // InitSqlDB also stores the file name in m_filename, which CompareShipType
                    // needs to detect a ".csrh1" source.
                    m_objDb = InitSqlDB(filename);

                    if (CompareShipType())
                    {
                        // Existing basic data is detected only by whether any fine mesh screening
                        // entries exist.
                        if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FineMeshScreeningModel.StrFMScreening.Count > 0)
                        {
                            MessageBoxResult objDialogResult = dialogService.Show("Import Basic Data", "Basic Data already exists, by clicking Yes all the existing data will be overridden. Do you want to continue?", MessageBoxButton.YesNo, MessageBoxImage.Warning);

                            if (objDialogResult == MessageBoxResult.Yes)
                            {
                                InitiateImport();
                                // True is passed here because existing data is being overridden;
                                // every other path passes false.
                                NotifyProjectImport(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root"), true);
                            }
                            else
                            {
                                // Declining skips NotifyProjectImport, but the finally block still
                                // clears the database state and calls NotifyBasicDataImport.
                                return;
                            }
                        }
                        else
                        {
                            InitiateImport();
                            NotifyProjectImport(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root"), false);
                        }
                    }
                    else
                    {
                        dialogService.Show("Import Basic Data", "Cannot import basic data as the source and target ship types are different.", MessageBoxButton.OK, MessageBoxImage.Error);
                        NotifyProjectImport(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root"), false);
                    }
                }
                else
                {
                    dialogService.Show("Import Basic Data", "Save the CSR FEA project file after providing all the mandatory fields for project setup before importing basic data.", MessageBoxButton.OK, MessageBoxImage.Error);
                    NotifyProjectImport(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root"), false);
                }
            }
            catch (Exception exe)
            {
                NotifyProjectImport(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root"), false);
                // The original exception's stack trace is handed to CsrsException, which both logs
                // and shows the error.
                var csrex = new CsrsException("An error occured during Basic Data Import", exe.StackTrace);
                csrex.LogAndDisplay();
            }
            finally
            {
                // Clearing the shared static state keeps a later import from reusing this source
                // database or file name.
                m_objDb = null;
                m_filename = null;
                NotifyBasicDataImport();
            }
        }

        #region local Functions
        private static bool ValidateProjectSetUp()
        {
            bool canGo = false;
            var project = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel;

            // The expected file is the project folder's full path plus the project name without
            // its extension plus ".csrh2". For example, folder C:\Proj and name Ship.csrh2 give
            // C:\Proj\Ship.csrh2. A null project gives false.
            if ((project != null && System.IO.File.Exists(Path.GetFullPath(project.ProjectFolder.Value) + "\\" + Path.GetFileNameWithoutExtension(project.ProjectName.Value) + ".csrh2")))
            {
                // DHOT and CombinationCarrier pass on type alone, and BulkCarrier also needs a
                // hull type. Any other ship type leaves canGo false.
                if (project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.DHOT || project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.CombinationCarrier
                    || (project.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.BulkCarrier && project.HullType.Value != null))
                {
                    canGo = true;
                }
            }
            return canGo;
        }
        private static bool CompareShipType()
        {
            bool canGo = false;
            ProjectModel sourceProjectModel = null;
            if (m_objDb != null)
            {
                // The source ProjectModel is read as a stored model, outside the open project.
                JsonHelper.IsSerializingOrDeserializing = true;

                // The source project's setup is read from the opened database under the key
                // "ProjectModel".
                sourceProjectModel = (ProjectModel)m_objDb.GetModel("ProjectModel", typeof(ProjectModel));

                JsonHelper.IsSerializingOrDeserializing = false;

                // A missing source ProjectModel leaves canGo false, so the import is refused with
                // the ship type message.
                if (sourceProjectModel != null)
                {
                    var targetProjectModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel;

                    // Files containing ".csrh1" store Version1 ship types, which are mapped to
                    // their current equivalents. For example, a TankerVersion1 source is accepted
                    // only into a DHOT target.
                    if (m_filename.Contains(".csrh1"))
                    {
                        switch (sourceProjectModel.ShipType.Value)
                        {
                            case Common.CommonEntities.Enumeration.ShipType.TankerVersion1:
                                canGo = targetProjectModel.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.DHOT;
                                break;

                            case Common.CommonEntities.Enumeration.ShipType.BulkCarrierVersion1:
                                canGo = targetProjectModel.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.BulkCarrier;
                                break;

                            case Common.CommonEntities.Enumeration.ShipType.CombinationCarrierVersion1:
                                canGo = targetProjectModel.ShipType.Value == Common.CommonEntities.Enumeration.ShipType.CombinationCarrier;
                                break;

                            // Any other ship type stored in a ".csrh1" file is rejected.
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // For other files, the source and target ship types must be exactly equal.
                        canGo = sourceProjectModel.ShipType.Value == targetProjectModel.ShipType.Value;
                    }
                }
            }
            return canGo;
        }
        private static ISqliteDbManager InitSqlDB(string filename)
        {
            m_filename = filename;
            // A new database manager is created for each import, and ImportBasicData discards it
            // in its finally block.
            ISqliteDbManager objDB = new SqliteDBManager();
            objDB.SetDataBase(filename);
            return objDB;
        }
        private static void InitiateImport()
        {
            // Performs the actual data load from the database set in m_objDb, so it must run after
            // InitSqlDB.
            InitialiseFromSqlDB();
        }
        #endregion
    }
}
