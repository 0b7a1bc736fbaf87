/*
 * Runs the data model module against real project files in temporary folders. DataModelModuleTests
 * drives SqliteDBManager directly: saving under a new name, missing files and records, a missing
 * master library, and the conversion of an older file through a chain of versioned roots.
 * ModelManagerTests starts the data model module in the shared container for each test, creates a
 * project with a folder and name, and saves it as that name with ".csrh2" in that folder. The
 * other ModelManagerTests work on the project's FE model tree, tanks, load cases, chart series,
 * section geometry and imports. xUnit builds a new instance per test, so each test gets its own
 * folder, which Dispose deletes with everything in it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 005 project file (SQLite) below ModelManager: save as (the shell's Save As reaches it
    /// through a file dialog), a missing file or record, a missing master library, and the
    /// upgrade of an older file, each on a project file in a temporary folder.
    /// </summary>
    public class DataModelModuleTests : IDisposable
    {
        /// <summary>
        /// A new name per instance, so no two tests share files.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "dmm-" + Guid.NewGuid().ToString("N"));

        public DataModelModuleTests()
        {
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            // Recursive, so the project files, model folders and copies a test leaves are removed
            // with it.
            Directory.Delete(m_folder, true);
        }

        /// <summary>
        /// CreateDBConnection creates the file. This manager is dropped once it has made the file,
        /// and the tests open the file with another manager.
        /// </summary>
        private string NewProjectFile(string name)
        {
            var manager = new SqliteDBManager();
            string file = Path.Combine(m_folder, name + ".csrh2");
            manager.CreateDBConnection(file);
            return file;
        }

        /// <summary>
        /// A cutout record whose width is the value the tests compare; id and type only fill the
        /// record.
        /// </summary>
        private static CutoutModel Cutout(int id, int width)
        {
            var cutout = new CutoutModel();
            cutout.CutoutID.Value = id;
            cutout.Width.Value = width;
            cutout.CutoutType.Value = CutoutProfileType.Type3;
            return cutout;
        }

        [Fact]
        public void ProjectFile_SaveAs_CopiesAndSwitchesToNewFile()
        {
            string file = NewProjectFile("Ship");
            var manager = new SqliteDBManager();
            manager.CreateConnection(file);
            // The record is stored under the key "CutoutModel" with width 80.
            manager.AddResourceToSqliteDB("CutoutModel", Cutout(1, 80), file, DateTime.Now);

            string copy = Path.Combine(m_folder, "ShipCopy.csrh2");
            // The manager copies its file to the new path and works on the copy from then on: the
            // next add and read both act on the copy.
            manager.SaveToCsrheFile(copy);
            manager.AddResourceToSqliteDB("CutoutModel", Cutout(1, 99), copy, DateTime.Now);

            // The copy holds width 99. Connecting to the first file again reads 80 there, so the
            // later save changed only the copy.
            Assert.Equal(99, ((CutoutModel)manager.GetRecord("CutoutModel", typeof(CutoutModel))).Width.Value);
            manager.CreateConnection(file);
            Assert.Equal(80, ((CutoutModel)manager.GetRecord("CutoutModel", typeof(CutoutModel))).Width.Value);
        }

        [Fact]
        public void MissingFileOrRecord_ReadsNull()
        {
            var manager = new SqliteDBManager();
            // Loading a path that does not exist leaves the manager with no data rather than
            // failing.
            manager.Load(Path.Combine(m_folder, "absent.csrh2"));
            Assert.Null(manager.GetRecord("CutoutModel", typeof(CutoutModel)));
            // With no file, the last update time is DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, manager.GetTableLastUpdateTime());
        }

        [Fact]
        public void MasterResourcesLibrary_MissingFileReadsNothingAndIsNotCreated()
        {
            var library = new SqliteDBManager();
            string missing = Path.Combine(m_folder, "HCSR_Master_Resources.lib");
            // The library path lies inside the temporary folder and no file is made at it
            // beforehand.
            library.InitializeResourceDatabase(missing);

            var materials = new List<MaterialModel>();
            // Nothing is read into the list, and the missing library file is not created by the
            // attempt.
            library.GetMaterialData(materials);
            Assert.Empty(materials);
            Assert.False(File.Exists(missing));
        }

        /// <summary>An earlier saved state of the root, in the chain newest to oldest.</summary>
        private class VersionedRoot : IVersionedRoot
        {
            /// <summary>
            /// Each state holds its next older state, so the newest root leads the whole chain.
            /// Every state starts with a cutout of width 10 marked as versioned, so a state the
            /// conversion fills shows width 150 instead.
            /// </summary>
            public VersionedRoot(int version, VersionedRoot child)
            {
                RootVersion = version;
                Child = child;
                CutoutModel = Cutout(1, 10);
                CutoutModel.IsDataModelVersioned = true;
            }

            public CutoutModel CutoutModel { get; set; }

            public VersionedRoot Child { get; }

            /// <summary>
            /// -1 until Convert is called, then the file version it was given.
            /// </summary>
            public int ConvertedFrom { get; private set; } = -1;

            public int RootVersion { get; }

            public bool Convert(int fileVersion, IVersionedRoot _currentRoot)
            {
                // Records which file version the conversion started from and reports success.
                ConvertedFrom = fileVersion;
                return true;
            }

            public IVersionedRoot GetChildRoot()
            {
                // The next older state, or null at the oldest.
                return Child;
            }

            public bool AccumulateData(IVersionedRoot _parentRoot, IVersionedRoot _root)
            {
                // Reports success without moving any data between states.
                return true;
            }
        }

        [Fact]
        public void Upgrade_FillsTheSavedStatesDownToTheFileVersionThenConverts()
        {
            string file = NewProjectFile("Old");
            var manager = new SqliteDBManager();
            manager.CreateConnection(file);
            // Width 150 is stored in the file; states filled from it show 150 instead of their own
            // 10.
            manager.AddResourceToSqliteDB("CutoutModel", Cutout(1, 150), file, DateTime.Now);
            var opened = new SqliteDBManager();
            opened.Load(file);
            // The opened manager is registered by the name "SqliteDBManager" before the conversion
            // runs; the widths of 150 below come from this file.
            Csrs.Common.UnityInitializer.GetContainer().RegisterInstance<ISqliteDbManager>("SqliteDBManager", opened);

            var v2 = new VersionedRoot(2, null);
            var v3 = new VersionedRoot(3, v2);
            var v4 = new VersionedRoot(4, v3);
            // A chain 5 → 4 → 3 → 2, newest first.
            var latest = new VersionedRoot(5, v4);
            // Converts a file of version 3 up to the newest root.
            new ConversionManager().RunConversion(3, latest);

            // A file of version 3: the states 4 and 3 are read back from the file, 2 is older.
            Assert.Equal(150, v4.CutoutModel.Width.Value);
            Assert.Equal(150, v3.CutoutModel.Width.Value);
            // State 2 is older than the file and keeps its own width of 10.
            Assert.Equal(10, v2.CutoutModel.Width.Value);
            Assert.True(v3.CutoutModel.IsDataModelVersioned);
            // The newest root's Convert was called with the file's version.
            Assert.Equal(3, latest.ConvertedFrom);
        }
    }
}

namespace Csrs.Tests
{
    using Csrs.Common;
    using Csrs.Common.Container;
    using Csrs.DataModelEntities.Model;
    using Microsoft.Practices.Unity;
    using Csrs.StiffenerLibrary;

    /// <summary>
    /// ModelManager as the shell reaches it: the data model module registered, a project created,
    /// saved into a temporary folder and opened again; the FE model tree, tank records, load-case
    /// selection, chart series and section queries on that project.
    /// </summary>
    public class ModelManagerTests : IDisposable
    {
        /// <summary>
        /// A new folder per test instance; projects are saved into it.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "mm-" + Guid.NewGuid().ToString("N"));

        public ModelManagerTests()
        {
            Directory.CreateDirectory(m_folder);
            // Runs for every test, so StartDataModelModule only registers what is not there yet.
            StartDataModelModule();
        }

        /// <summary>The data model module started in the test container, after what the start registers before it.</summary>
        internal static void StartDataModelModule()
        {
            // The same container the common tests use. The checks below only add what is missing,
            // so the repeated starts, one per test, do not register anything twice.
            IUnityContainer container = Csrs.Tests.Common.CommonSetup.Container();
            if (!container.IsRegistered<IEyeshotCalculatorKernel>("StiffenerCalculator"))
            {
                // ContainerControlledLifetimeManager makes the calculator a single instance for
                // the whole container.
                container.RegisterType<IEyeshotCalculatorKernel, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculator", new ContainerControlledLifetimeManager());
            }
            // What the bootstrapper registers before it initialises the modules.
            if (!container.IsRegistered<Microsoft.Practices.Prism.Regions.IRegionManager>())
            {
                container.RegisterType<Microsoft.Practices.Prism.Regions.IRegionManager, Microsoft.Practices.Prism.Regions.RegionManager>(new ContainerControlledLifetimeManager());
            }
            if (!container.IsRegistered<Microsoft.Practices.Prism.Modularity.IModuleManager>())
            {
                // A module manager built with null arguments, registered as an instance so the
                // module finds one in the container.
                container.RegisterInstance<Microsoft.Practices.Prism.Modularity.IModuleManager>(new Microsoft.Practices.Prism.Modularity.ModuleManager(null, null, null));
            }
            if (!container.IsRegistered<Csrs.Common.IDialogService>())
            {
                container.RegisterType(typeof(Csrs.Common.IDialogService), Type.GetType("Csrs.Common.CsrsDialogService,Csrs.Common"), new ContainerControlledLifetimeManager());
            }
            // Initialised only after the registrations above are in place.
            new DataModelModule.DataModelModule().Initialize();
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        /// <summary>A new project named Ship in the temporary folder.</summary>
        private Root NewProject() => NewProject(m_folder, "Ship");

        /// <summary>
        /// Creates the project and sets its folder and name, which together give the path
        /// SaveProject writes to.
        /// </summary>
        internal static Root NewProject(string folder, string name)
        {
            Root root = ModelManager.CreateProject();
            root.ProjectModel.ProjectFolder.Value = folder;
            root.ProjectModel.ProjectName.Value = name;
            return root;
        }

        /// <summary>
        /// The file SaveProject writes for the project made by NewProject().
        /// </summary>
        private string ProjectFile => Path.Combine(m_folder, "Ship.csrh2");

        [Fact]
        public void CreateProject_RegistersAnEmptyRootForTheApplication()
        {
            Root root = ModelManager.CreateProject();
            // The new root is registered in the container under the name "Root", which is where
            // the application finds it.
            Assert.Same(root, CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root"));
            // A created project puts the application in the New mode.
            Assert.Equal(ShipModeTypes.New, Csrs.Common.AppContext.Current.ApplicationMode);
            // A new project has no FE models.
            Assert.Empty(ModelManager.GetFEModel().FEDataModels);
        }

        [Fact]
        public void SaveProjectThenOpen_KeepsTheModels()
        {
            Root root = NewProject();
            // Particulars, tank definitions and the material library each go through the save, so
            // each is checked after opening.
            root.PrincipleParticularsModel.RuleLength.Value = 245.5;
            // A model stored after the strength assessment (no frame table yet) and the project's
            // material library (stored after all the models).
            root.TankDetectionModel.TankDefinitions.Add(new TankDefinition { CompId = 5, ModelId = 1 });
            var material = new MaterialModel();
            material.MaterialName.Value = "HT32";
            root.ProjectLibrary.MaterialList = new ObservableCollectionExtention<MaterialModel> { material };
            Assert.True(ModelManager.SaveProject());
            Assert.True(File.Exists(ProjectFile));

            // A fresh project replaces the one in memory before loading, so the values below can
            // only come from the file.
            ModelManager.CreateProject();
            Root opened = ModelManager.LoadExistingProject(ProjectFile);
            Assert.Equal(245.5, opened.PrincipleParticularsModel.RuleLength.Value);
            Assert.Equal(new[] { 5 }, opened.TankDetectionModel.TankDefinitions.Select(t => t.CompId));
            Assert.Equal(new[] { "HT32" }, opened.ProjectLibrary.MaterialList.Select(m => m.MaterialName.Value));
            Assert.Equal("Ship", opened.ProjectModel.ProjectName.Value);
            // Opening a file puts the application in the Existing mode.
            Assert.Equal(ShipModeTypes.Existing, Csrs.Common.AppContext.Current.ApplicationMode);
        }

        [Fact]
        public void SaveProjectThenOpen_LoadCasesAndGroupTreeComeBackOnce()
        {
            Root root = NewProject();
            // A load case control with a user pattern as the OT screen adds it (no draught yet)
            // and one pressure result.
            var loadCases = new LoadCaseControlModel();
            loadCases.ModelId.Value = 1;
            var pattern = new LoadPattern();
            pattern.LoadPatternID.Value = "UA1";
            loadCases.LoadPatterns.Add(pattern);
            loadCases.LstPressureLoadCase.Add(new LoadCaseData { LoadCaseID = 5 });
            root.LDCSModel.LoadCaseControlDataModels.Add(loadCases);
            // An FE model whose group tree holds a folder with one group.
            var baseNode = new FEDataModel();
            baseNode.ModelId.Value = -1;
            // AddFEDataModel returns the new model's id, which GetFEDataModel turns back into the
            // model.
            FEDataModel fe = ModelManager.GetFEDataModel(ModelManager.AddFEDataModel("Hold", ModelType.FullShipModel, baseNode));
            var folder = new Csrs.DataModelEntities.Model.Stage2Model.FEModel.FolderModel();
            folder.GroupTreeItems = new System.Collections.ObjectModel.ObservableCollection<Csrs.DataModelEntities.Model.Stage2Model.FEModel.GroupNodeModel> { new Csrs.DataModelEntities.Model.Stage2Model.FEModel.GroupModel() };
            fe.GroupDataInfo.Nodes.Add(folder);
            Assert.True(ModelManager.SaveProject());

            ModelManager.CreateProject();
            Root opened = ModelManager.LoadExistingProject(ProjectFile);
            // Single fails if the load case control came back more than once.
            LoadCaseControlModel openedCases = opened.LDCSModel.LoadCaseControlDataModels.Single();
            Assert.Equal(new[] { "UA1" }, openedCases.LoadPatterns.Select(p => p.LoadPatternID.Value));
            Assert.Equal(new[] { 5 }, openedCases.LstPressureLoadCase.Select(c => c.LoadCaseID));
            // The folder's one group comes back once, in the one FE model.
            Assert.Single(opened.FEModel.FEDataModels.Single().GroupDataInfo.Nodes.Single().GroupTreeItems);
        }

        [Fact]
        public void HasChanges_FalseAfterTheSaveTrueAfterAnEdit()
        {
            Root root = NewProject();
            Assert.True(ModelManager.SaveProject());
            // Straight after a save there are no changes.
            Assert.False(ModelManager.HasChanges());

            // A model whose update time is one minute after now counts as changed, without any
            // value being edited.
            root.PrincipleParticularsModel.LastUpdateTS = DateTime.Now.AddMinutes(1);
            Assert.True(ModelManager.HasChanges());
        }

        [Fact]
        public void SaveTempProject_WritesTheRecoveryCopyBesideTheProject()
        {
            NewProject();
            Assert.True(ModelManager.SaveTempProject());
            // The recovery copy is written next to the project file under its name with "~" in
            // front.
            Assert.True(File.Exists(Path.Combine(m_folder, "~Ship.csrh2")));
        }

        [Fact]
        public void ProjectBrackets_SavedWithTheProjectAndImportedFromItsFile()
        {
            Root root = NewProject();
            var bracket = new BracketModel();
            bracket.BracketID.Value = 3;
            root.ProjectLibrary.BracketsList = new ObservableCollectionExtention<BracketModel> { bracket };
            Assert.True(ModelManager.SaveProject());

            // Brackets are read from the project file under the resource key "BResource".
            ObservableCollectionExtention<BracketModel> imported = ModelManager.ImportBrackets("BResource", ProjectFile);
            Assert.Equal(new[] { 3 }, imported.Select(b => b.BracketID.Value));
        }

        [Fact]
        public void LoadExistingProject_FileOfTheWrongKindOpensNothing()
        {
            string text = Path.Combine(m_folder, "notes.csrh2");
            // A text file with the project extension opens nothing, and neither does a path with
            // no file; both give null.
            File.WriteAllText(text, "not a project");
            Assert.Null(ModelManager.LoadExistingProject(text));
            Assert.Null(ModelManager.LoadExistingProject(Path.Combine(m_folder, "missing.csrh2")));
        }

        /// <summary>The base node of the FE model tree, which new top-level models are added under.</summary>
        private static FEDataModel BaseNode()
        {
            var baseNode = new FEDataModel();
            // -1 marks the tree's base node; models added under it are top-level.
            baseNode.ModelId.Value = -1;
            return baseNode;
        }

        [Fact]
        public void FEModelTree_AddActivateRenameDelete()
        {
            NewProject();
            // The global model is added under the base node and the local model under the global
            // one.
            int globalId = ModelManager.AddFEDataModel("Hull", ModelType.FullShipModel, BaseNode());
            FEDataModel global = ModelManager.GetFEDataModel(globalId);
            int localId = ModelManager.AddFEDataModel("Hold", ModelType.LOCAL_MODEL, global);
            FEDataModel local = global.Children.Single();
            // The first two models in a new project get the ids 1 and 2, and the local model's
            // parent id is the global model's id.
            Assert.Equal(new[] { 1, 2 }, new[] { globalId, localId });
            Assert.Equal(globalId, local.ParentId.Value);
            // Adding a model creates its folder.
            Assert.True(Directory.Exists(ModelManager.GetAbsolutePath_ModelFolder(local)));

            // The activated model is the one GetActivatedFEModel returns.
            ModelManager.ActivateModel(global);
            Assert.Same(global, ModelManager.GetActivatedFEModel());

            Assert.True(ModelManager.RenameFeModel(local, "Aft"));
            Assert.Equal("Aft", local.ModelName.Value);
            // After the rename, the local model's folder is found under the project folder, the
            // global model's folder name and the new name "Aft".
            Assert.True(Directory.Exists(Path.Combine(m_folder, "hull", "Aft")));

            // Deleting the local model takes it out of its parent's children.
            ModelManager.DeleteModel(local);
            Assert.Empty(global.Children);
        }

        [Fact]
        public void TankRecords_AddedWithTheirIdsOrderedAndRemoved()
        {
            NewProject();
            // Both tanks share this parent definition; only its tank type is set.
            var parent = new TankDefinition { CompartmentTankType = CompartmentTankType.ONEROW };
            ModelManager.AddLocalTankDetection(3, 11, parent, null);
            // Tanks are numbered in the order added: the tanks for 11 and 12 get the ids 1 and 2.
            ModelManager.AddLocalTankDetection(3, 12, parent, null);
            List<TankDefinition> tanks = TankDetectionModel.Instance.TankDefinitions.ToList();
            Assert.Equal(new[] { 1, 2 }, tanks.Select(t => t.TankID));

            // The dictionary's two entries give two elements; the second element takes its extent
            // from the second key, 5.
            ModelManager.UpdateLocalTankDetection(3, 11, tanks[0], new Dictionary<int, int> { { 3, 1 }, { 5, 2 } });
            Assert.Equal(2, tanks[0].NoOfElements.Value);
            Assert.Equal(5, tanks[0].BoundaryElementsList[1].IntactExtent.Value);

            // Removing tank 2 leaves only the tank for 11.
            ModelManager.RemoveTank(3, 2);
            Assert.Equal(new[] { 11 }, TankDetectionModel.Instance.TankDefinitions.Select(t => t.CompId));
        }

        [Fact]
        public void LoadCaseSelection_PatternsAndCasesOfTheGlobalModelAndItsPatranCall()
        {
            Root root = NewProject();
            int globalId = ModelManager.AddFEDataModel("Hull", ModelType.FullShipModel, BaseNode());
            // Load cases are read for the activated global model, and the control below carries
            // its id.
            ModelManager.ActivateModel(ModelManager.GetFEDataModel(globalId));
            var ldcs = new LoadCaseControlModel();
            ldcs.ModelId.Value = globalId;
            var pattern = new LoadPattern();
            pattern.LoadPatternID.Value = "P1";
            pattern.Description.Value = "Full load";
            var hold = new LDCSCargoHolds();
            hold.MassContent.Value = CargoMassHoldDD.MH;
            pattern.LstCargoHolds = new ObservableCollectionExtention<LDCSCargoHolds> { hold };
            var loadCase = new LoadCase();
            loadCase.LoadCaseID.Value = 4;
            loadCase.LoadPatternID.Value = "P1";
            loadCase.name = "LC4";
            loadCase.condition = 2;
            ldcs.LoadPatterns.Add(pattern);
            ldcs.LoadCases.Add(loadCase);
            root.LDCSModel.LoadCaseControlDataModels.Add(ldcs);

            // Each entry pairs the load patterns (Key) with the load cases (Value); strength gets
            // the pattern and load case set up here.
            var strength = ModelManager.GetLoadCaseModelByAnalysisType("Strength").Single();
            Assert.Same(pattern, strength.Key.Single());
            Assert.Same(loadCase, strength.Value.Single());
            // Fatigue still gives one pair, with no patterns in it.
            Assert.Empty(ModelManager.GetLoadCaseModelByAnalysisType("Fatigue").Single().Key);

            // A heavy hold gives row flag 1 and the hold count.
            Assert.Equal("csrs_hull_girder.show_pattern|4|LC4|2|Full load|1|1|", ModelManager.CreatePatranCallForLoadPatternByLoadCaseId(4));
            // A load case id that is not there gives an empty string, not a call.
            Assert.Equal(string.Empty, ModelManager.CreatePatranCallForLoadPatternByLoadCaseId(9));
        }

        [Fact]
        public void ChartSeries_SeagoingSaggingPointsFromTheTotalBendingMoments()
        {
            Root root = NewProject();
            var bendingMoment = root.BendingMomentModel;
            var permissible = new PermissibleBM();
            // The permissible sagging moment of the FnS input is -250000.
            permissible.MswSag.Nvalue = -250000;
            bendingMoment.PSWBM = new ObservableDictionary<BMInputType, ObservableCollectionExtention<PermissibleBM>>
            {
                { BMInputType.FnS, new ObservableCollectionExtention<PermissibleBM> { permissible } }
            };
            var rows = new ObservableCollectionExtention<TotalBMOutput>();
            // Two rows: x 10 with a sagging moment of -250000, and x 20 with +1000.
            foreach (var (x, sag) in new[] { (10.0, -250000.0), (20.0, 1000.0) })
            {
                var row = new TotalBMOutput();
                row.X.Nvalue = x;
                row.BMItem = new ObservableDictionary<EnumDesignLoadScenario, TotalBMItem> { { EnumDesignLoadScenario.ExtremeSeaLoad, new TotalBMItem() } };
                row.BMItem[EnumDesignLoadScenario.ExtremeSeaLoad].MswSag.Nvalue = sag;
                rows.Add(row);
            }
            bendingMoment.TotalBM = new ObservableDictionary<BMInputType, ObservableCollectionExtention<TotalBMOutput>> { { BMInputType.FnS, rows } };

            // Only FnS has data; the Excel input has none and gives no points.
            var points = ModelManager.MswSeagoingSagPoints(BMInputType.FnS);
            // Sagging keeps only the points at or below zero, in MNm.
            Assert.Equal(new[] { (10.0, (double?)-250.0) }, points.Select(p => (p.XValue, p.YValue)));
            Assert.Empty(ModelManager.MswSeagoingSagPoints(BMInputType.Excel));
        }

        /// <summary>
        /// Strake ends are given as Y, Z pairs in millimetres.
        /// </summary>
        private static StrakeModel Strake(int id, StrakeTypes type, double y1, double z1, double y2, double z2)
        {
            var strake = new StrakeModel();
            strake.StrakeID.Value = id;
            strake.MemberType.Value = type;
            strake.StartY.Value = y1;
            strake.StartZ.Value = z1;
            strake.EndY.Value = y2;
            strake.EndZ.Value = z2;
            return strake;
        }

        [Fact]
        public void SectionQueries_StrakesSpacesAndTheirMeetingPointAsTheRulesReadThem()
        {
            NewProject();
            // CreateSectionModel returns text with the new section's id before the first comma.
            int sectionId = int.Parse(ModelManager.CreateSectionModel("Sec", true).Split(',')[0]);
            SectionModel section = ModelManager.GetSectionModel(sectionId);
            // An inner tank top meeting the open deck at Y 8000, Z 20000.
            section.StrakeList.Add(Strake(1, StrakeTypes.INNER_CON_TANK, 2000, 20000, 8000, 20000));
            section.StrakeList.Add(Strake(2, StrakeTypes.OPEN_DECK, 8000, 20000, 16000, 20000));
            var space = new CompartmentModel();
            space.CompartmentId.Value = 5;
            space.BoundedPointList = new List<Point3D> { Point(0, 0), Point(4000, 0), Point(4000, 3000), Point(0, 3000) };
            section.CompartmentList.Add(space);
            section.CompartmentIDForSpaceID[5] = 9;

            IDataQueryAPI query = new ModelManager();
            // Strake ids come back in the order the strakes were added.
            Assert.Equal(new[] { 1, 2 }, query.GetStrakeIdBySectionId(sectionId));
            // Expected 8000, where the two strakes meet, and not the open deck's outer end at
            // 16000.
            Assert.Equal(8000, query.GetExtremePositiveYCoordinateBySectionId(sectionId));
            // Space 9 maps to compartment 5, a 4000 × 3000 rectangle: 12,000,000 mm².
            Assert.Equal(12e6, query.GetCompartment2DSpaceArea(sectionId, 9));
            // Space 8 maps to no compartment, so its area is 0.
            Assert.Equal(0, query.GetCompartment2DSpaceArea(sectionId, 8));

            // A panel of the section at x 120 m: its geometry point is in mm throughout (the rule
            // manager divides all three by 1000), its moulded line in m.
            section.X.Value = 120;
            var epp = new EPPModel();
            epp.EPPId.Value = 4;
            epp.StartY.Value = 2000;
            epp.StartZ.Value = 20000;
            section.EppList.Add(epp);
            Point3D point = query.GetEppGeometryPoint(sectionId, 4);
            // X comes from the section position: 120 m × 1000 = 120000 mm; Y and Z are the panel's
            // start point as entered.
            Assert.Equal(new[] { 120000.0, 2000, 20000 }, new[] { point.X.Value, point.Y.Value, point.Z.Value });
            // The same point in metres: 120, 2000 / 1000 = 2 and 20000 / 1000 = 20.
            Assert.Equal(new[] { 120.0, 2, 20 }, query.GetEppPMLAtXsInM(section, epp)[0]);
        }

        [Fact]
        public void DeckAtSide_EachSectionGetsItsOwn()
        {
            NewProject();
            ModelManager.InitializeUniqueValuesForASection();   // nothing cached from an earlier project
            IDataQueryAPI query = new ModelManager();
            var heights = new List<double>();
            // Two sections with decks at 20000 and 22000; each query must return its own section's
            // deck and not a value kept from the first.
            foreach (double deckZ in new[] { 20000.0, 22000.0 })
            {
                int sectionId = int.Parse(ModelManager.CreateSectionModel("Sec" + deckZ, true).Split(',')[0]);
                ModelManager.GetSectionModel(sectionId).StrakeList.Add(Strake(1, StrakeTypes.Deck, 0, deckZ, 16000, deckZ));
                heights.Add(query.GetZFreeboardDeckAtSideBySectionId(sectionId, false).Z.Value);
            }
            Assert.Equal(new[] { 20000.0, 22000.0 }, heights);
        }

        [Fact]
        public void SideShellAndBilgeHopper_MeetingHeightFoundWithTheBilgeHopperStrakes()
        {
            NewProject();
            IDataQueryAPI query = new ModelManager();
            int sectionId = int.Parse(ModelManager.CreateSectionModel("Sec", true).Split(',')[0]);
            // A bilge hopper up to a hard corner at Z 6000, which meets the side shell at Z 8000.
            SectionModel section = ModelManager.GetSectionModel(sectionId);
            // Hopper, hard corner and side shell follow one another end to start: 6000 joins the
            // first two and 8000 the last two.
            section.StrakeList.Add(Strake(1, StrakeTypes.BilgeHoppers, 12000, 2000, 16000, 6000));
            section.StrakeList.Add(Strake(2, StrakeTypes.HardCornerForm, 16000, 6000, 16000, 8000));
            section.StrakeList.Add(Strake(3, StrakeTypes.SideShell, 16000, 8000, 16000, 14000));

            // Expected 8000, the Z where the hard corner meets the side shell, and not 6000, where
            // the hopper plating ends.
            Assert.Equal(8000, query.GetZIntersectSideShellAndBilgeHopperPlating(sectionId, 3));
        }

        [Fact]
        public void HatchCoamingTop_TheUpperEndOfTheHighestCoaming()
        {
            NewProject();
            IDataQueryAPI query = new ModelManager();
            int sectionId = int.Parse(ModelManager.CreateSectionModel("Sec", true).Split(',')[0]);
            SectionModel section = ModelManager.GetSectionModel(sectionId);
            section.StrakeList.Add(Strake(1, StrakeTypes.HatchCoaming, 8000, 20000, 8000, 22000));

            Point3D top = query.GetHatchCoamingTop(sectionId);
            // The coaming runs from Z 20000 up to 22000; its upper end is returned.
            Assert.Equal(new[] { 8000.0, 22000 }, new[] { top.Y.Value, top.Z.Value });
        }

        private static Point3D Point(double y, double z)
        {
            var point = new Point3D();
            // Sets Nvalue on Y and Z only; X is left as constructed.
            point.Y.Nvalue = y;
            point.Z.Nvalue = z;
            return point;
        }

        [Fact]
        public void LoadCalculationPoints_PlacedOnTheirPanel()
        {
            NewProject();
            int sectionId = int.Parse(ModelManager.CreateSectionModel("Sec", true).Split(',')[0]);
            SectionModel section = ModelManager.GetSectionModel(sectionId);
            var epp = new EPPModel();
            epp.EPPId.Value = 1;
            epp.EPPLabel.Value = "1";
            epp.StartY.Value = 0;
            epp.EndY.Value = 2000;
            epp.StartZ.Value = 20000;
            epp.EndZ.Value = 20000;
            section.EppList.Add(epp);
            // The frame type is keyed by EPP id, like the strake-to-EPP map below.
            section.EPPFrameType[1] = FrameType.StringerWT;
            // The panel lies on deck strake 3.
            section.StrakeList.Add(Strake(3, StrakeTypes.Deck, 0, 20000, 8000, 20000));
            // Ties EPP 1 to deck strake 3, so the load point is placed on that strake.
            section.EppIDlistForStrakeID[3] = new List<int> { 1 };

            ModelManager.CreateLCPForEPP(sectionId);

            // The load point is stored by EPP id as Y at index 1 and Z at index 2: on the deck at
            // 20000, and within the panel's 0 to 2000.
            double[] lcp = section.LCPForEPPID[1];
            Assert.Equal(20000, lcp[2]);
            Assert.InRange(lcp[1], 0, 2000);
        }

        [Fact]
        public void SectionModelling_AGeometryTakesItsNodesOncePerPointAndAStrake()
        {
            NewProject();
            int sectionId = int.Parse(ModelManager.CreateSectionModel("Sec", true).Split(',')[0]);
            int geometryId = ModelManager.CreateGeometry(sectionId).GeometryID.Value;
            // Builds a node display at Z 20000 and the given Y and returns what CreateNode
            // reports.
            Func<int, double, bool> node = (id, y) =>
            {
                var display = new NodeDisplay();
                display.NodeID.Value = id;
                display.Y.Value = y;
                display.Z.Value = 20000;
                return ModelManager.CreateNode(sectionId, geometryId, display);
            };

            // A second display at a point already taken shares its node.
            Assert.Equal(new[] { true, true, false }, new[] { node(1, 0), node(2, 8000), node(3, 8000) });
            // The geometry holds only nodes 1 and 2.
            Assert.Equal(new[] { 1, 2 }, ModelManager.GetGeometryModel(sectionId, geometryId).GeomNodeList);
            // The first strake of the section gets id 1.
            Assert.Equal(1, ModelManager.CreateStrake(sectionId, geometryId).StrakeID.Value);
        }

        [Fact]
        public void IsExistingNode_TrueForAPointAnotherGeometryAlreadyHolds()
        {
            NewProject();
            int sectionId = int.Parse(ModelManager.CreateSectionModel("Sec", true).Split(',')[0]);
            int first = ModelManager.CreateGeometry(sectionId).GeometryID.Value;
            int second = ModelManager.CreateGeometry(sectionId).GeometryID.Value;
            var display = new NodeDisplay();
            display.NodeID.Value = 1;
            display.Y.Value = 8000;
            display.Z.Value = 20000;
            ModelManager.CreateNode(sectionId, first, display);

            // No node id here; only the coordinates match the node the first geometry holds.
            var same = new NodeDisplay();
            same.Y.Value = 8000;
            same.Z.Value = 20000;
            Assert.True(ModelManager.IsExistingNode(sectionId, second, same));
        }

        [Fact]
        public void SplineToArc_AtAnInnerNode_KeepsTheHeadAndSplitsOffTheTail()
        {
            NewProject();
            int sectionId = int.Parse(ModelManager.CreateSectionModel("Sec", true).Split(',')[0]);
            SectionModel section = ModelManager.GetSectionModel(sectionId);
            GeometryModel geometry = ModelManager.CreateGeometry(sectionId);
            int geometryId = geometry.GeometryID.Value;
            // Nodes 1 to 5 joined by one spline, edge 1.
            var displays = new List<NodeDisplay>();
            // Node 1 starts the geometry on edge 0; nodes 2 to 5 lie on the spline, edge 1.
            for (int id = 1; id <= 5; id++)
            {
                var display = new NodeDisplay();
                display.NodeID.Value = id;
                display.ConnectionType.Value = id == 1 ? ConnectionType.Start : ConnectionType.Spline;
                display.EdgeId.Value = id == 1 ? 0 : 1;
                geometry.GeometryDisplayList.Add(display);
                displays.Add(display);
            }
            var spline = new Spline { NodeList = new List<int> { 1, 2, 3, 4, 5 } };
            spline.EdgeID.Value = 1;
            spline.GeomID.Value = geometryId;
            spline.ConnectionType.Value = ConnectionType.Spline;
            section.GlobalEdgeList.Add(spline);
            // The spline is added to the section's edges and its id to the geometry's edge list.
            geometry.EdgeList.Add(1);

            // Node 3, the middle of the spline, is changed to an arc connection.
            displays[2].ConnectionType.Value = ConnectionType.Arc;
            Assert.True(ModelManager.UpdateNodeDisplay(sectionId, geometryId, displays[2]));

            // Finds the edge each display is on after the update; ?. gives null when no edge has
            // that id.
            Func<int, List<int>> nodesOfEdgeAt = i => ModelManager.GetEdge(sectionId, geometryId, displays[i].EdgeId.Value)?.NodeList;
            Assert.Equal(new[] { 1, 2 }, nodesOfEdgeAt(1));
            Assert.Equal(new[] { 2, 3 }, nodesOfEdgeAt(2));
            // Nodes 2 and 3 are on one edge of their own, and nodes 3, 4 and 5 on another.
            Assert.Equal(new[] { 3, 4, 5 }, nodesOfEdgeAt(3));
        }

        [Fact]
        public void CreateEPPs_TheSubEntriesOfAnIndividualEntryGetTheirLoadPoint()
        {
            NewProject();
            int sectionId = int.Parse(ModelManager.CreateSectionModel("Sec", true).Split(',')[0]);
            // The dictionary holds one entry, 1 → true; the section is expected to end up with
            // three EPPs, each with a load point.
            ModelManager.CreateEPPs(sectionId, 0, new Dictionary<int, bool> { { 1, true } });
            List<EPPModel> epps = ModelManager.GetSectionModel(sectionId).EppList.ToList();
            Assert.Equal(3, epps.Count);
            Assert.All(epps, e => Assert.NotNull(e.Lcp));
        }

        [Fact]
        public void AddNewBasicDataCompartment_FillsTheEmptyCargoRowNotTheLastRow()
        {
            Root root = NewProject();
            // A cargo row without frames: the row the new compartment fills.
            var empty = new CompartmentInformation();
            empty.ContentType.Value = ContentType.Cargo_Fluid;
            var ballast = new CompartmentInformation();
            ballast.ContentType.Value = ContentType.Ballast;
            ballast.StartFrame.Value = 10;
            ballast.EndFrame.Value = 20;
            root.CompartmentInformationModel.CompInfoColl = new ObservableCollectionExtention<CompartmentInformation> { empty, ballast };
            var division = new CompartmentInformation();
            division.StartFrame.Value = 30;
            division.EndFrame.Value = 40;

            // The new compartment's frames, 30 to 40, go into the empty cargo row; no row is
            // appended, and the ballast row keeps its own frames and content.
            ModelManager.AddNewBasicDataCompartment(new CompartmentModel { CompartmentInfo = division });

            Assert.Equal(2, root.CompartmentInformationModel.CompInfoColl.Count);
            Assert.Equal(new[] { 10, 20 }, new[] { ballast.StartFrame.Value, ballast.EndFrame.Value });
            Assert.Equal(ContentType.Ballast, ballast.ContentType.Value);
            Assert.Equal(new[] { 30, 40 }, new[] { empty.StartFrame.Value, empty.EndFrame.Value });
        }

        [Fact]
        public void ContentList_OfAMissingStrakeIsEmpty()
        {
            NewProject();
            int sectionId = int.Parse(ModelManager.CreateSectionModel("Sec", true).Split(',')[0]);
            IDataQueryAPI query = new ModelManager();
            // A null strake id gives an empty list rather than null.
            Assert.Empty(query.GetContentListByStrakeId(sectionId, null));
        }

        [Fact]
        public void DeckAtSide_TheForecastleDeckAfterTheMainDeckOfOneSection()
        {
            NewProject();
            ModelManager.InitializeUniqueValuesForASection();   // nothing cached from an earlier project
            IDataQueryAPI query = new ModelManager();
            int sectionId = int.Parse(ModelManager.CreateSectionModel("Sec", true).Split(',')[0]);
            // A gunwale from the forecastle deck down to the side shell; the section has no main deck.
            SectionModel section = ModelManager.GetSectionModel(sectionId);
            section.StrakeList.Add(Strake(1, StrakeTypes.ForecastleDeck, 0, 22000, 14000, 22000));
            section.StrakeList.Add(Strake(2, StrakeTypes.Gunwale, 14000, 22000, 16000, 20000));
            section.StrakeList.Add(Strake(3, StrakeTypes.SideShell, 16000, 20000, 16000, 10000));

            // With no main deck in the section, the ordinary query gives a Z of 0.
            Assert.Equal(0, query.GetZFreeboardDeckAtSideBySectionId(sectionId, false).Z.Value);
            Point3D forecastle = query.GetZFreeboardDeckAtSideBySectionId(sectionId, true);
            // With the forecastle flag set, the point is where the gunwale meets the side shell: Y
            // 16000, Z 20000.
            Assert.Equal(new[] { 16000.0, 20000 }, new[] { forecastle.Y.Value, forecastle.Z.Value });
        }

        /// <summary>
        /// A saved bulk carrier project "Donor" with a permissible bending moment (hogging 1200),
        /// filled further by the test, imported into a saved single skin bulk carrier project,
        /// which is returned.
        /// </summary>
        private Root ImportFromABulkCarrierDonor(Action<Root> fillDonor)
        {
            // The donor is created by NewProject like the target, so it is renamed "Donor" to be
            // saved as Donor.csrh2 and not overwritten by the target's Ship.csrh2.
            Root donor = NewProject();
            donor.ProjectModel.ProjectName.Value = "Donor";
            donor.ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            // The caller's filling runs before the bending moment is set and the donor saved, so
            // whatever it adds is in the file.
            fillDonor(donor);
            var permissible = new PermissibleBM();
            permissible.MswHog.Nvalue = 1200;
            donor.BendingMomentModel.PSWBM = new ObservableDictionary<BMInputType, ObservableCollectionExtention<PermissibleBM>>
            {
                { BMInputType.CalculatedMode, new ObservableCollectionExtention<PermissibleBM> { permissible } }
            };
            Assert.True(ModelManager.SaveProject());

            // The saved bulk carrier project that takes the import.
            Root target = NewProject();
            target.ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            target.ProjectModel.HullType.Value = HullType.SingleSkin;
            // The target is saved before the import runs.
            Assert.True(ModelManager.SaveProject());

            ModelManager.ImportBasicData(Path.Combine(m_folder, "Donor.csrh2"));
            return target;
        }

        [Fact]
        public void ImportBasicData_TakesTheOtherProjectsParticularsBulkheadsAndBendingMoments()
        {
            Root target = ImportFromABulkCarrierDonor(donor =>
            {
                donor.PrincipleParticularsModel.LengthBetweenPerpendiculars.Value = 250;
                // The donor's frame table has bulkheads at frames 10, 40 and 70.
                donor.BulkheadFrameTableModel.BHDInfo = new BHDFrameTable { BHCollection = new ObservableCollectionExtention<Bulkhead>() };
                foreach (int frame in new[] { 10, 40, 70 })
                {
                    var bulkhead = new Bulkhead();
                    bulkhead.FrameNumber.Value = frame;
                    donor.BulkheadFrameTableModel.BHDInfo.BHCollection.Add(bulkhead);
                }
            });

            Assert.Equal(250, target.PrincipleParticularsModel.LengthBetweenPerpendiculars.Value);
            Assert.Equal(new[] { 10, 40, 70 }, target.BulkheadFrameTableModel.BHDInfo.BHCollection.Select(b => b.FrameNumber.Value));
            // The bulkhead information is rebuilt from the imported frame table: bow first, stern last.
            Assert.Equal("Bow TransitionToShell Stern", string.Join(" ", target.BulkheadInformationModel.BHDInfoColl.Select(b => b.TypeOfBulkHead.Value)));
            // The donor's permissible hogging moment of 1200 arrives in the target.
            Assert.Equal(1200, target.BendingMomentModel.PSWBM[BMInputType.CalculatedMode].Single().MswHog.Nvalue);
        }

        [Fact]
        public void ImportBasicData_FromAProjectWithoutABulkheadFrameTable_StillTakesItsBendingMoments()
        {
            // The donor's bulkhead frame table was never filled in: its table part is null.
            Root target = ImportFromABulkCarrierDonor(donor => { });

            // A donor with a null table part still leaves the target with an empty collection, not
            // null, and the moments are imported.
            Assert.Empty(target.BulkheadFrameTableModel.BHDInfo.BHCollection);
            Assert.Equal(1200, target.BendingMomentModel.PSWBM[BMInputType.CalculatedMode].Single().MswHog.Nvalue);
        }

        [Fact]
        public void ImportBasicData_FromAnOlderFile_NumbersTheImportedSpacesFromTwo()
        {
            Root older = NewProject(m_folder, "Old");
            // An older ship type, with cargo holds but no bulkheads in its frame table.
            older.ProjectModel.ShipType.Value = ShipType.BulkCarrierVersion1;
            older.BulkheadFrameTableModel.BHDInfo = new BHDFrameTable { CHCollection = new ObservableCollectionExtention<CargoHold>() };
            var space = new CompartmentInformation();
            space.ContentType.Value = ContentType.Void;
            older.CompartmentInformationModel.CompInfoColl = new ObservableCollectionExtention<CompartmentInformation> { space };
            Assert.True(ModelManager.SaveProject());
            // The file is renamed to the .csrh1 extension before the import.
            File.Move(Path.Combine(m_folder, "Old.csrh2"), Path.Combine(m_folder, "Old.csrh1"));
            Root target = NewProject();
            target.ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            target.ProjectModel.HullType.Value = HullType.SingleSkin;
            Assert.True(ModelManager.SaveProject());

            // An older file's compartments are rebuilt into the emptied list, numbered from 2.
            ModelManager.ImportBasicData(Path.Combine(m_folder, "Old.csrh1"));

            // The one imported space is numbered 2.
            Assert.Equal(2, target.CompartmentInformationModel.CompInfoColl.Single().CompartmentID.Value);
        }

        [Fact]
        public void StiffenerNetProperties_OfALibraryProfileByTheStiffenerCalculator()
        {
            Root root = NewProject();
            var flat = new StiffenersModel();
            flat.Description.Value = "FB 200x10";
            flat.ProfileType.Value = StiffenerProfileType.FLAT;
            flat.TW.Value = 10;
            flat.DW.Value = 200;
            root.ProjectLibrary.StiffenersList = new ObservableCollectionExtention<StiffenersModel> { flat };
            var container = CsrsFrameworkHelper.UnityContainer;
            // The calculator is registered under "StiffenerCalculatorAPI" only if it is not yet
            // there.
            if (!container.IsRegistered<IInternalApplicationInterface>("StiffenerCalculatorAPI"))
            {
                container.RegisterType<IInternalApplicationInterface, StiffenerCalculator>("StiffenerCalculatorAPI", new ContainerControlledLifetimeManager());
            }

            var net = new StiffenerNetProperties { ProfileName = "FB 200x10" };
            // The profile is found by its description in the project's stiffener library.
            Assert.True(StiffenerNetPropertyCalculator.GetStiffenerNetProperties(net));
            // 200 x 10 mm flat bar: 20 cm2, Iy 10 * 200^3 / 12 mm4, moduli 10 * 200^2 / 6 mm3.
            Assert.Equal(20, net.Area, 6);
            // 10 × 200³ / 12 = 6,666,667 mm⁴ = 666.6667 cm⁴; 10 × 200² / 6 = 66,667 mm³ = 66.6667
            // cm³.
            Assert.Equal(666.6667, net.I1, 3);
            Assert.Equal(66.6667, net.ZTop, 3);
            // Adds 200 × 10³ / 12 = 16,667 mm⁴ = 1.6667 cm⁴ to I1.
            Assert.Equal(666.6667 + 1.6667, net.Ipn, 3);
            Assert.Equal((int)StiffenerProfileType.FLAT, net.Stiffener_prop_type);
            // A profile the library does not hold gives false.
            Assert.False(StiffenerNetPropertyCalculator.GetStiffenerNetProperties(new StiffenerNetProperties { ProfileName = "HP 180x8" }));

            // With 500 mm of 12 mm plate for buckling, and then without: the shared calculator
            // keeps no plate of the earlier call.
            Assert.Equal(80, StiffenerNetPropertyCalculator.GetStiffenerNetPropertiesForBuckling(200, 10, 0, 0, 10, 0, 500, 12, 0, "FB 200x10").Area, 6);
            net = new StiffenerNetProperties { ProfileName = "FB 200x10" };
            StiffenerNetPropertyCalculator.GetStiffenerNetProperties(net);
            // The later call without plate gives 20 cm² again.
            Assert.Equal(20, net.Area, 6);
        }

        [Fact]
        public void ProjectResources_TheStiffenersSavedToAFileAndImportedFromIt()
        {
            Root root = NewProject();
            var flat = new StiffenersModel();
            flat.Description.Value = "FB 200x10";
            root.ProjectLibrary.StiffenersList = new ObservableCollectionExtention<StiffenersModel> { flat };
            string file = Path.Combine(m_folder, "Tanker.csrh1");

            // The stiffeners are written to the file under the resource key "StiffenerResource"
            // and read back under the same key.
            ModelManager.SaveProjectResourcesToFile(file, "StiffenerResource");

            Assert.Equal("FB 200x10", ModelManager.ImportProjectResource("StiffenerResource", file).Single().Description.Value);
        }

        [Fact]
        public void MasterLibrary_MaterialsAndProfilesReadFromTheLibraryFile()
        {
            // Fills the project lists from the master library file.
            ModelManager.InitStubData();
            Assert.Equal(new[] { "MS", "HT32", "HT36", "HT40" }, ModelManager.ProjectMaterial.Select(m => m.MaterialName.Value));
            // The third material, HT36, has a yield strength of 355.
            Assert.Equal(355, ModelManager.ProjectMaterial[2].YieldStrength.Value);
            // Four stiffeners; the second has a DW of 220 and is an HOLB profile.
            Assert.Equal(new[] { 4, 220 }, new[] { ModelManager.ProjectStiffeners.Count, (int)ModelManager.ProjectStiffeners[1].DW.Value });
            Assert.Equal(StiffenerProfileType.HOLB, ModelManager.ProjectStiffeners[1].ProfileType.Value);
        }

        [Fact]
        public void ClosePatranModel_AsksPatranToCloseTheModelDatabase()
        {
            // Starts the Patran side from SocketTests and returns the socket attached to it and
            // its process.
            var (socket, patran) = SocketTests.StartPatran();
            IUnityContainer container = Csrs.Tests.Common.CommonSetup.Container();
            // The commands received end up in this log in the application folder.
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patran-commands.log");
            try
            {
                // The socket the bootstrapper registers, attached to Patran as at the start.
                container.RegisterInstance<Csrs.Stage2.Common.ViewInterfaces.ISocketServices>(socket);
                ModelManager.ClosePatranModel();
                // Polls up to 100 × 50 ms = 5 s for the close command to appear in the log.
                for (int i = 0; i < 100 && !(File.Exists(log) && File.ReadAllText(log).Contains("csrs_model.close_db_and_notify|")); i++)
                {
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Contains("csrs_model.close_db_and_notify|", File.ReadAllText(log));
            }
            finally
            {
                // Puts back the type registration, so later resolutions get a PatranSocketServices
                // again and not this socket. The socket is then shut down and the process given 15
                // s to exit.
                container.RegisterType<Csrs.Stage2.Common.ViewInterfaces.ISocketServices, TORNENO.SocketServices.PatranSocketServices>(new ContainerControlledLifetimeManager());
                socket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
                patran.WaitForExit(15000);
            }
        }

        [Fact]
        public void RuleList_ReadFromTheModuleAndMarkedApplied()
        {
            // The list read from the file is checked at both ends: its first rule id and its last
            // submission date.
            IList<Csrs.DataLayer.Model.RuleInfo> rules = ModuleUtil.GetRuleListFromFile();
            Assert.Equal("July_2012", rules.First().RuleID);
            Assert.Equal(new DateTime(2024, 7, 1), rules.Last().SubmitDt);
            // Every rule in the module's list is marked as applied.
            Assert.All(ModuleUtil.GetRuleList(), rule => Assert.Equal("Yes", rule.Applied));
        }
    }
}
