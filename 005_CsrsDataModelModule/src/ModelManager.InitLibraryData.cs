/*
 * Loads library data into static state that the rest of the model manager reads.
 * ImportPermissibleSWSF reads a stored shear force model through m_objDb and replaces the
 * permissible still water shear force rows and total shear force output held by the container's
 * "Root" object. InitStubData opens a resource library file that sits beside the executing
 * assembly, then fills the static material and stiffener collections from it. Both paths turn
 * proxy creation on before reading and set it back to false once the read succeeds.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Csrs.Modeler;
using Csrs.Stage2.Common;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.IO;
using System.Windows;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Imports the permissible still water shear force data into the shear force model.
        /// </summary>
        private static void ImportPermissibleSWSF()
        {
            ShearForceModel sfModel = null;
            PermissibleSF permissibleSF = null;

            m_objDb.DBContext.Configuration.ProxyCreationEnabled = true;
            // The stored model is looked up by the name "ShearForceModel". If the result is null,
            // the live model is left exactly as it was.
            sfModel = (ShearForceModel)m_objDb.GetModelValue("ShearForceModel", typeof(ShearForceModel));
            m_objDb.DBContext.Configuration.ProxyCreationEnabled = false;

            if (sfModel != null)
            {
                // Each of the live model's collections is either created or cleared before it is
                // filled. This makes the import replace the old contents rather than add to them.
                // Clearing keeps the same collection instance, so anything holding a reference to
                // it sees the new rows.
                ShearForceModel shearForceModel = Container.Resolve<Root>("Root").ShearForceModel;

                if (shearForceModel.PSWSF == null)
                {
                    shearForceModel.PSWSF = new ObservableCollectionExtention<PermissibleSF>();
                }
                else
                {
                    shearForceModel.PSWSF.Clear();
                }

                if (sfModel.PSWSF != null)
                {
                    foreach (PermissibleSF item in sfModel.PSWSF)
                    {
                        // Each stored row is copied field by field into a new PermissibleSF, so
                        // the live model does not share row objects with the stored model.
                        permissibleSF = new PermissibleSF();

                        // The frame position and the seagoing, harbour and flooded limits are
                        // copied from each stored row.
                        permissibleSF.FrameNo = item.FrameNo;
                        permissibleSF.Offset = item.Offset;

                        permissibleSF.QswPos = item.QswPos;
                        permissibleSF.QswNeg = item.QswNeg;

                        permissibleSF.QswPPos = item.QswPPos;
                        permissibleSF.QswPNeg = item.QswPNeg;
                        permissibleSF.QswFPos = item.QswFPos;
                        permissibleSF.QswFNeg = item.QswFNeg;

                        shearForceModel.PSWSF.Add(permissibleSF);
                    }
                }

                if (shearForceModel.TotalSF == null)
                {
                    shearForceModel.TotalSF = new ObservableCollectionExtention<TotalSFOutput>();
                }
                else
                {
                    shearForceModel.TotalSF.Clear();
                }

                if (sfModel.TotalSF != null)
                {
                    // Unlike the permissible rows, the stored total shear force entries are added
                    // as they are, without being copied. A null source leaves the collection
                    // empty.
                    shearForceModel.TotalSF.AddRange(sfModel.TotalSF);
                }
            }
        }

        #region ProjectMaterial
        /// <summary>
        /// Gets or sets the project material.
        /// </summary>
        /// <value>
        /// The project material.
        /// </value>
        public static List<MaterialModel> ProjectMaterial
        {
            // This is null until InitMaterialModelData runs, and each run replaces it with a newly
            // filled list.
            get { return m_projectMaterial; }
            set { m_projectMaterial = value; }
        }
        #endregion

        /// <summary>The model the user works on (the project set-up reads its kind).</summary>
        public static Csrs.Common.CommonEntities.ModelComponent Model => Csrs.Common.CommonEntities.ModelComponentEntity.GetInstance().SelectedModel;

        /// <summary>The project library's plate materials and stiffeners: the project set-up generates the panels while neither holds any.</summary>
        public static ObservableCollectionExtention<MaterialModel> HullPlatingModel => GetProjectLibrary().MaterialList;

        /// <summary>
        /// GetProjectLibrary is called again on every read, so the value follows the project
        /// library's current stiffener list.
        /// </summary>
        public static ObservableCollectionExtention<StiffenersModel> StiffenerModel => GetProjectLibrary().StiffenersList;

        #region ProjectStiffeners
        /// <summary>
        /// InitStiffenerModelData replaces this collection and fills it from the resource database.
        /// </summary>
        public static ObservableCollectionExtention<StiffenersModel> ProjectStiffeners
        {
            get { return m_projectStiffeners; }
            set { m_projectStiffeners = value; }
        }

        public static ObservableCollectionExtention<StiffenersModel> ProjectStiffenersStub
        {
            get { return m_projectstiffenersstub; }
            set { m_projectstiffenersstub = value; }
        }

        /// <summary>
        /// InitCutOutModelData replaces this collection and fills it from the resource database.
        /// </summary>
        public static ObservableCollectionExtention<CutoutModel> CutOutStub
        {
            get { return m_cutOutStub; }
            set { m_cutOutStub = value; }
        }

        /// <summary>
        /// InitBrackets replaces this collection and fills it from the resource database.
        /// </summary>
        public static ObservableCollectionExtention<BracketModel> BracketStub
        {
            get { return m_bracketStub; }
            set { m_bracketStub = value; }
        }

        #endregion

        #region Init Stub Data

        /// <summary>
        /// Inits the stub data for testing.
        /// </summary>
        public static void InitStubData()
        {
            // The proxy setting is the project database manager's (m_objDb is only the source
            // project of a basic data import).
            ISqliteDbManager objDb = Container.Resolve<ISqliteDbManager>("SqliteDBManager");
            try
            {
                // The serializing flag and proxy creation stay on for the whole load. Both are
                // switched off again on the success path and in the catch block.
                JsonHelper.IsSerializingOrDeserializing = true;
                objDb.DBContext.Configuration.ProxyCreationEnabled = true;
                // The library file is expected in the same folder as the executing assembly. The
                // resource manager must be initialised with it before any Get call below reads
                // data.
                string fileName = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "HCSR_Master_Resources.lib");
                ISqliteDbResourceManager resourceManager = Container.Resolve<ISqliteDbResourceManager>("SqliteDBResourceManager");
                resourceManager.InitializeResourceDatabase(fileName);

                //Init Material Property list
                InitMaterialModelData();

                //Init Stiffener definatations
                InitStiffenerModelData();

                objDb.DBContext.Configuration.ProxyCreationEnabled = false;
                JsonHelper.IsSerializingOrDeserializing = false;
            }
            catch (Exception ex)
            {
                // A failure is logged and then swallowed, so the caller never sees an exception.
                // If the stiffener load throws, ProjectMaterial may already hold the newly loaded
                // materials while ProjectStiffeners is not filled.
                objDb.DBContext.Configuration.ProxyCreationEnabled = false;
                JsonHelper.IsSerializingOrDeserializing = false;
                CsrsFrameworkHelper.Log(ex, EnumCategory.Error, EnumPriority.High);
            }
        }

        private static void InitMaterialModelData()
        {
            ISqliteDbResourceManager resourceManager = Container.Resolve<ISqliteDbResourceManager>("SqliteDBResourceManager");
            // A new empty list is assigned first, and GetMaterialData fills that same list. Any
            // earlier list held by ProjectMaterial is therefore dropped rather than merged.
            ModelManager.ProjectMaterial = new List<MaterialModel>();
            resourceManager.GetMaterialData(ModelManager.ProjectMaterial);
        }

        private static void InitStiffenerModelData()
        {
            //Stiffeners
            ISqliteDbResourceManager resourceManager = Container.Resolve<ISqliteDbResourceManager>("SqliteDBResourceManager");
            // The previous collection is dropped in the same way before GetStiffenersData fills
            // the new one.
            ModelManager.ProjectStiffeners = new ObservableCollectionExtention<StiffenersModel>();
            resourceManager.GetStiffenersData(ModelManager.ProjectStiffeners);
        }

        private static void InitCutOutModelData()
        {
            ISqliteDbResourceManager resourceManager = Container.Resolve<ISqliteDbResourceManager>("SqliteDBResourceManager");
            // The earlier cut-out collection is dropped, and the new one is filled by the resource
            // manager.
            ModelManager.CutOutStub = new ObservableCollectionExtention<CutoutModel>();
            resourceManager.GetCutOutStub(ModelManager.CutOutStub);
        }

        private static void InitBrackets()
        {
            ISqliteDbResourceManager resourceManager = Container.Resolve<ISqliteDbResourceManager>("SqliteDBResourceManager");
            // The earlier bracket collection is dropped, and the new one is filled by the resource
            // manager.
            ModelManager.BracketStub = new ObservableCollectionExtention<BracketModel>();
            resourceManager.GetBrackets(ModelManager.BracketStub);
        }

        #endregion
    }
}
