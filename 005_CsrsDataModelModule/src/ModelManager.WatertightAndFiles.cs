/*
 * This part of ModelManager chooses frame types for watertight bottom girders and stringers, and
 * runs the project lifecycle: loading a project file, creating a new project, detecting unsaved
 * changes and building the results file name. Frame types are chosen by comparing a point's
 * coordinates with the shared hull-boundary arrays (m_minY, m_innerbottomAndHopper and the
 * others), then picking the nearer of two candidate types by web-frame spacing. Loading and
 * creating both register Root in the Unity container as a singleton under "Root". Both also set
 * the undo loading flag around their work and publish a ProjectEvent with the ship mode. The
 * remaining helpers resolve that same Root to reach project, tank-detection and base-item data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Prism.Logging;
using Newtonsoft.Json;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.StiffenerLibrary;
using Csrs.DataModel.Entities;
using Csrs.Common.Base;
using System.IO;
using System.Windows;
using Microsoft.Practices.Unity;
using Csrs.Common.CommonEntities;
using System.Data.Entity;
using System.Xml.Serialization;
using System.Security.Cryptography;
using Csrs.Common.EventAggregator;
using Csrs.Common;
using Csrs.Common.Undo;
using Microsoft.Practices.Prism.Events;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        #region Private Data
        /// <summary>
        /// Classifies an EPP by its Y coordinates using exact double equality, so a point matches
        /// only if both ends lie exactly on a boundary value. With a duct keel, a point on m_minY
        /// picks the nearer of FrameWT and Frame, and a point below m_minY is FrameWT. On both
        /// paths, a point on the inner-bottom/hopper Y picks FrameBooster1 on twin-skin ships and
        /// StringerWT otherwise, each against Frame.
        /// </summary>
        private static Enumeration.FrameType OnWatertightBottomGirder(SectionModel secid, EPPModel _epp)
        {
            if (IsducktKeel)
            {
                if (_epp.StartY.Value == m_minY && _epp.EndY.Value == m_minY)
                    return ModelManager.GetNearestFrameType(secid.FrameNo.Value, Enumeration.FrameType.FrameWT, Enumeration.FrameType.Frame);
                // Both ends must be strictly below m_minY; a point with one end on m_minY and one
                // below falls through to the inner-bottom checks.
                if (_epp.StartY.Value < m_minY && _epp.EndY.Value < m_minY)
                    return Enumeration.FrameType.FrameWT;
                else if (Csrs.Common.AppContext.Current.ShipType == Enumeration.ShipType.TwinSkin && _epp.StartY.Value == m_innerbottomAndHopper[0] && _epp.EndY.Value == m_innerbottomAndHopper[0])
                    return ModelManager.GetNearestFrameType(secid.FrameNo.Value, Enumeration.FrameType.FrameBooster1, Enumeration.FrameType.Frame);
                else if (_epp.StartY.Value == m_innerbottomAndHopper[0] && _epp.EndY.Value == m_innerbottomAndHopper[0])
                    return ModelManager.GetNearestFrameType(secid.FrameNo.Value, Enumeration.FrameType.StringerWT, Enumeration.FrameType.Frame);
                else return Enumeration.FrameType.Frame;
            }

            else
            {
                // The twin-skin test comes first, so on twin-skin ships a point on the
                // inner-bottom Y never reaches the StringerWT branch.
                if (Csrs.Common.AppContext.Current.ShipType == Enumeration.ShipType.TwinSkin && _epp.StartY.Value == m_innerbottomAndHopper[0] && _epp.EndY.Value == m_innerbottomAndHopper[0])
                    return ModelManager.GetNearestFrameType(secid.FrameNo.Value, Enumeration.FrameType.FrameBooster1, Enumeration.FrameType.Frame);
                else if (_epp.StartY.Value == m_innerbottomAndHopper[0] && _epp.EndY.Value == m_innerbottomAndHopper[0])
                    return ModelManager.GetNearestFrameType(secid.FrameNo.Value, Enumeration.FrameType.StringerWT, Enumeration.FrameType.Frame);
                else return Enumeration.FrameType.Frame;
            }
        }
        /// <summary>
        /// GetWebFrameSpacing writes one value for each candidate type at this frame, and the type
        /// with the smaller value wins. For example, pos1 = 3 and pos2 = 5 returns f1; a tie
        /// returns f2.
        /// </summary>
        private static Enumeration.FrameType GetNearestFrameType(int frameno, Enumeration.FrameType f1, Enumeration.FrameType f2)
        {
            double pos1;
            double pos2;
            GetWebFrameSpacing(frameno, out pos1, f1);
            GetWebFrameSpacing(frameno, out pos2, f2);

            if (pos1 < pos2)
                return f1;
            else
                return f2;
        }
        /// <summary>
        /// Only twin-skin ships get anything but StringerWT. Index [1] of each junction array is
        /// compared with the EPP's Z at both ends. Hopper junctions (inner hull or side shell)
        /// compete FrameBooster1 against StringerWT, and topside junctions compete FrameBooster4
        /// against StringerWT.
        /// </summary>
        private static Enumeration.FrameType OnWatertightStringer(SectionModel secid, EPPModel _epp)
        {
            if (Csrs.Common.AppContext.Current.ShipType == Enumeration.ShipType.TwinSkin)
            {
                if ((_epp.StartZ.Value == m_innerhullAndHopper[1]
                && _epp.EndZ.Value == m_innerhullAndHopper[1])
                || (_epp.StartZ.Value == m_sideshellAndHopper[1]
                && _epp.EndZ.Value == m_sideshellAndHopper[1]))
                    return ModelManager.GetNearestFrameType(secid.FrameNo.Value, Enumeration.FrameType.FrameBooster1, Enumeration.FrameType.StringerWT);
                else if ((_epp.StartZ.Value == m_sideshellAndTopside[1]
                && _epp.EndZ.Value == m_sideshellAndTopside[1])
                    || (_epp.StartZ.Value == m_innerhullAndTopSide[1]
                && _epp.EndZ.Value == m_innerhullAndTopSide[1]))
                    return ModelManager.GetNearestFrameType(secid.FrameNo.Value, Enumeration.FrameType.FrameBooster4, Enumeration.FrameType.StringerWT);
                else return Enumeration.FrameType.StringerWT;
            }
            else return Enumeration.FrameType.StringerWT;
        }
        #endregion

        #region Project Related Functions
        /// <summary>
        /// Loads the database under lockObj, fills a fresh Root, and writes the FE results file. A
        /// missing file returns null. If an exception is thrown, it is logged and whatever root had
        /// been resolved by then is returned, which may be non-null but only partly filled.
        /// </summary>
        static public Root LoadExistingProject(string projectFileName)
        {
            Root root = null;
            try
            {
                lock (lockObj)
                {


                    ISqliteDbManager SqliteDBManager = CsrsFrameworkHelper.UnityContainer.Resolve<ISqliteDbManager>("SqliteDBManager");
                    IConversionManager iconvObj = CsrsFrameworkHelper.UnityContainer.Resolve<IConversionManager>("ConversionManager");

                    // The loading flag is cleared on the missing-file return, after filling, and
                    // in the catch, so no exit leaves it set.
                    UndoManager.setLoading(true);
                    string ext = Path.GetExtension(projectFileName);
                    if (!File.Exists(projectFileName))
                    {
                        UndoManager.setLoading(false);
                        return null;
                    }

                    SqliteDBManager.Load(projectFileName);
                    Csrs.Common.AppContext.Current.ApplicationMode = Enumeration.ShipModeTypes.Existing;
                    // Registering again with a new ContainerControlledLifetimeManager replaces the
                    // earlier registration, so the next Resolve builds a new Root, and later
                    // Resolve calls anywhere return that same instance.
                    CsrsFrameworkHelper.UnityContainer.RegisterType<Root>("Root", new ContainerControlledLifetimeManager());
                    root = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");
                    // FillRoot must run after SqliteDBManager.Load, and conversion details are
                    // generated from the filled Root's project path.
                    FillRoot(root, projectFileName);
                    XMLModelManager.GenerateConversationDetails(iconvObj, XMLModelManager.GetProjectPath(XMLModelManager.GetProjectModel(root)), root);

                    UndoManager.setLoading(false);


                    // Published after the loading flag is cleared and after ApplicationMode is set
                    // to Existing, so subscribers see a filled Root in existing mode.
                    ProjectEvent projectEvent = CsrsFrameworkHelper.UnityContainer.Resolve<IEventAggregator>().GetEvent<ProjectEvent>();
                    projectEvent.Publish(Enumeration.ShipModeTypes.Existing);



                    // The results file takes the project path's file name without extension. The
                    // path of each FE data model is passed along with the project file.
                    string sResultsPath = Path.GetFileNameWithoutExtension(XMLModelManager.GetProjectPath(XMLModelManager.GetProjectModel(root)));
                    var strpaths = new List<string>(GetFEModel().FEDataModels.Select<FEDataModel, string>((FEDataModel p) =>
                    {
                        return XMLModelManager.GetProjectPath(p);
                    }));
                    XMLModelManager.CreateIndividualFEResultsFile(sResultsPath, projectFileName, strpaths);
                }

                return root;
            }

            catch (Exception ex)
            {
                UndoManager.setLoading(false);
                XMLModelManager.WriteToLogFile(ex, Enumeration.EnumCategory.UI, Enumeration.EnumPriority.High);
            }
            return root;

        }

        /// <summary>
        /// Walks up Parent links until the parent is an FEModel and returns the FEDataModel
        /// directly below it. A parent that is neither type becomes null through "as", and the next
        /// call then throws a NullReferenceException.
        /// </summary>
        private static FEDataModel CheckParent(FEDataModel child)
        {
            if (child.Parent is FEModel)
                return child;
            return CheckParent(child.Parent as FEDataModel);

        }

        /// <summary>
        /// Builds a deep copy of the registered Root by serializing it to JSON and deserializing it
        /// into a new object. The JsonHelper flag is cleared in the catch as well. On failure the
        /// error is logged, and _rootCopy keeps its previous value.
        /// </summary>
        private static void GetRootDetails(ref Root _root, ref Root _rootCopy)
        {
            try
            {
                JsonHelper.IsSerializingOrDeserializing = true;
                _root = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");
                string json = JsonConvert.SerializeObject(_root);
                _rootCopy = JsonConvert.DeserializeObject<Root>(json);
                JsonHelper.IsSerializingOrDeserializing = false;

            }
            catch (Exception ex)
            {
                JsonHelper.IsSerializingOrDeserializing = false;
                XMLModelManager.WriteToLogFile(ex, Enumeration.EnumCategory.UI, Enumeration.EnumPriority.High);
            }
        }

        /// <summary>
        /// The results folder is two levels above the project file. For example, X\Y\Z\Ship.ext
        /// gives the name "Ship" and the folder X\Y, so the result is X\Y\Ship.csrh1r. If either
        /// part is empty, an empty string is returned and no folder is created.
        /// </summary>
        public static string GetResultsFileName()
        {
            Root root = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");

            string projectName = Path.GetFileNameWithoutExtension(XMLModelManager.GetProjectPath(XMLModelManager.GetProjectModel(root)));
            string resultsFolder = Path.GetDirectoryName(Path.GetDirectoryName(XMLModelManager.GetProjectPath(XMLModelManager.GetProjectModel(root))));

            if (string.IsNullOrEmpty(resultsFolder) || string.IsNullOrEmpty(projectName))
            {
                return string.Empty;
            }
            ValidateFolderAvailable(resultsFolder);
            return resultsFolder + "\\" + projectName + ".csrh1r";
        }

        private static void ValidateFolderAvailable(string _sFolderPath)
        {
            // Directory.CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(_sFolderPath)) Directory.CreateDirectory(_sFolderPath);

        }

        /// <summary>
        /// Starts a new project by registering and resolving a fresh singleton Root. The New event
        /// is published before ApplicationMode is set, so handlers still see the previous mode.
        /// Errors are logged, the loading flag is cleared, and root is returned as far as it got.
        /// </summary>
        static public Root CreateProject()
        {
            Root root = null;

            try
            {


                m_CreateMode = false;
                UndoManager.setLoading(true);
                CsrsFrameworkHelper.UnityContainer.RegisterType<Root>("Root", new ContainerControlledLifetimeManager());
                root = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");
                ProjectEvent projectEvent = CsrsFrameworkHelper.UnityContainer.Resolve<IEventAggregator>().GetEvent<ProjectEvent>();
                projectEvent.Publish(Enumeration.ShipModeTypes.New);
                Csrs.Common.AppContext.Current.ApplicationMode = Enumeration.ShipModeTypes.New;
                UndoManager.setLoading(false);
            }
            catch (Exception ex)
            {
                UndoManager.setLoading(false);
                XMLModelManager.WriteToLogFile(ex, Enumeration.EnumCategory.UI, Enumeration.EnumPriority.High);
            }
            return root;
        }

        /// <summary>
        /// Reports changes when the newest LastUpdateTS among base items is strictly later than the
        /// database's last table update; equal times count as no change. Max throws
        /// InvalidOperationException if GetBaseItems returns no items.
        /// </summary>
        public static bool HasChanges()
        {
            ISqliteDbManager SqliteDBManager = CsrsFrameworkHelper.UnityContainer.Resolve<ISqliteDbManager>("SqliteDBManager");
            DateTime maxDataInDb = SqliteDBManager.GetTableLastUpdateTime();
            DateTime latestData = XMLModelManager.GetBaseItems().Max(BI => BI.LastUpdateTS);

            if (latestData > maxDataInDb)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Collects every non-null public property of Root whose type derives from BaseItem.
        /// IsSubclassOf excludes a property declared exactly as BaseItem.
        /// </summary>
        static List<BaseItem> GetRootPropeties()
        {
            Root root = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");
            List<BaseItem> returnBaseItemlList = new List<BaseItem>();

            PropertyInfo[] properties = (root).GetType().GetProperties().Where(P => P.PropertyType.IsSubclassOf(typeof(BaseItem))).ToArray();
            foreach (PropertyInfo p in properties)
            {
                BaseItem baseItem = p.GetValue(root, null) as BaseItem;
                if (baseItem != null)
                {
                    returnBaseItemlList.Add(baseItem);
                }
            }
            return returnBaseItemlList;
        }

        public static bool IsFileExist(string _fileName)
        {
            try
            {
                // Null and empty names return false before File.Exists is called. Any exception is
                // logged at medium priority, and false is returned.
                if (_fileName == null || _fileName == string.Empty) return false;

                if (File.Exists(_fileName)) return true;

                return false;

            }
            catch (Exception exception)
            {
                CsrsFrameworkHelper.Log(exception.Message, Enumeration.EnumCategory.UI, Enumeration.EnumPriority.Medium);
            }
            return false;
        }

        /// <summary>
        /// These accessors and the two below resolve the current singleton Root on each call, so
        /// they reflect whichever project was last created or loaded.
        /// </summary>
        public static Csrs.DataModel.Entities.ProjectModel GetProjectModel()
        {
            Root root = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");
            return XMLModelManager.GetProjectModel(root);
        }

        public static Csrs.DataModel.Entities.TankDetectionModel GetTankDetectionModel()
        {
            Root root = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");
            return XMLModelManager.GetTankDetectionData(root);
        }

        public static Csrs.DataModel.Entities.TankDetectionLocalModel GetTankDetectionLocalModel()
        {
            Root root = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");
            return XMLModelManager.GetTankDetectionLocalData(root);
        }
    }
}
