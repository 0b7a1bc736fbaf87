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
    /// 005 project file (SQLite): create, save and open again, save as, the unsaved-changes
    /// timestamp, project resources in and out, and the master resources library, each on a
    /// project file in a temporary folder.
    /// </summary>
    public class DataModelModuleTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "dmm-" + Guid.NewGuid().ToString("N"));

        public DataModelModuleTests()
        {
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        private string NewProjectFile(string name)
        {
            var manager = new SqliteDBManager();
            string file = Path.Combine(m_folder, name + ".csrh2");
            manager.CreateDBConnection(file);
            return file;
        }

        private static CutoutModel Cutout(int id, int width)
        {
            var cutout = new CutoutModel();
            cutout.CutoutID.Value = id;
            cutout.Width.Value = width;
            cutout.CutoutType.Value = CutoutProfileType.Type3;
            return cutout;
        }

        [Fact]
        public void ProjectFile_CreateSaveAndOpenAgain_KeepsModels()
        {
            string file = NewProjectFile("Ship");
            Assert.True(File.Exists(file));

            var saving = new SqliteDBManager();
            saving.CreateConnection(file);
            saving.AddResourceToSqliteDB("CutoutModel", Cutout(7, 120), file, new DateTime(2024, 5, 1));
            // A second save of the same key replaces the row.
            saving.AddResourceToSqliteDB("CutoutModel", Cutout(7, 150), file, new DateTime(2024, 5, 2));

            var opening = new SqliteDBManager();
            opening.Load(file);
            var cutout = (CutoutModel)opening.GetRecord("CutoutModel", typeof(CutoutModel));
            Assert.Equal(7, cutout.CutoutID.Value);
            Assert.Equal(150, cutout.Width.Value);
            Assert.Equal(CutoutProfileType.Type3, cutout.CutoutType.Value);
            Assert.Equal(new DateTime(2024, 5, 2), opening.GetTableLastUpdateTime());
        }

        [Fact]
        public void ProjectFile_SaveAs_CopiesAndSwitchesToNewFile()
        {
            string file = NewProjectFile("Ship");
            var manager = new SqliteDBManager();
            manager.CreateConnection(file);
            manager.AddResourceToSqliteDB("CutoutModel", Cutout(1, 80), file, DateTime.Now);

            string copy = Path.Combine(m_folder, "ShipCopy.csrh2");
            manager.SaveToCsrheFile(copy);
            manager.AddResourceToSqliteDB("CutoutModel", Cutout(1, 99), copy, DateTime.Now);

            Assert.Equal(99, ((CutoutModel)manager.GetRecord("CutoutModel", typeof(CutoutModel))).Width.Value);
            manager.CreateConnection(file);
            Assert.Equal(80, ((CutoutModel)manager.GetRecord("CutoutModel", typeof(CutoutModel))).Width.Value);
        }

        [Fact]
        public void UnsavedChangesTimestamp_IsNewestRowAndMinValueWithoutData()
        {
            string file = NewProjectFile("Ship");
            var manager = new SqliteDBManager();
            manager.CreateConnection(file);
            Assert.Equal(DateTime.MinValue, manager.GetTableLastUpdateTime());

            manager.AddResourceToSqliteDB("CutoutModel", Cutout(1, 80), file, new DateTime(2020, 1, 1));
            manager.AddResourceToSqliteDB("StiffenerResource", new List<int>(), file, new DateTime(2021, 1, 1));
            Assert.Equal(new DateTime(2021, 1, 1), manager.GetTableLastUpdateTime());
            // Application information takes the time it is written.
            manager.AddResourceToSqliteDB("HeaderInfo", "header", file);
            Assert.True(manager.GetTableLastUpdateTime() > new DateTime(2021, 1, 1));
        }

        [Fact]
        public void ProjectResources_SavedInOneProjectAndImportedInAnother()
        {
            string source = NewProjectFile("Source");
            var manager = new SqliteDBManager();
            var cutouts = new ObservableCollectionExtention<CutoutModel> { Cutout(1, 60), Cutout(2, 80) };
            manager.SaveMaterialsOrStiffenerMaterialsToSqlite("CutoutResource", cutouts, source, DateTime.Now);

            string target = NewProjectFile("Target");
            manager.SetDatabaseFileName(source);
            var imported = (ObservableCollectionExtention<CutoutModel>)manager.ReadResourceFromSqliteDB("CutoutResource", typeof(ObservableCollectionExtention<CutoutModel>));
            Assert.Equal(new[] { 60, 80 }, imported.Select(c => c.Width.Value));

            manager.SetDatabaseFileName(target);
            Assert.Null(manager.GetRecord("CutoutResource", typeof(ObservableCollectionExtention<CutoutModel>)));
        }

        [Fact]
        public void MissingFileOrRecord_ReadsNull()
        {
            var manager = new SqliteDBManager();
            manager.Load(Path.Combine(m_folder, "absent.csrh2"));
            Assert.Null(manager.GetRecord("CutoutModel", typeof(CutoutModel)));
            Assert.Equal(DateTime.MinValue, manager.GetTableLastUpdateTime());
        }

        [Fact]
        public void MasterResourcesLibrary_ReadsMaterialsProfilesCutoutsAndBrackets()
        {
            var library = new SqliteDBManager();
            library.InitializeResourceDatabase(Path.Combine(Path.GetDirectoryName(typeof(SqliteDBManager).Assembly.Location), "HCSR_Master_Resources.lib"));

            var materials = new List<MaterialModel>();
            library.GetMaterialData(materials);
            Assert.Equal(new[] { "MS", "HT32", "HT36", "HT40" }, materials.Select(m => m.MaterialName.Value));
            Assert.Equal(355, materials[2].YieldStrength.Value);

            var profiles = new ObservableCollectionExtention<StiffenersModel>();
            library.GetStiffenersData(profiles);
            Assert.Equal(4, profiles.Count);
            Assert.Equal(StiffenerProfileType.HOLB, profiles[1].ProfileType.Value);
            Assert.Equal(220, profiles[1].DW.Value);

            var cutouts = new ObservableCollectionExtention<CutoutModel>();
            library.GetCutOutStub(cutouts);
            Assert.Equal(new[] { 60, 80 }, cutouts.Select(c => c.Width.Value));

            var brackets = new ObservableCollectionExtention<BracketModel>();
            library.GetBrackets(brackets);
            Assert.Equal(new[] { "SymmetricalFace", "AsymmetricalFlange" }, brackets.Select(b => b.BracketType.Value.ToString()));
            Assert.Equal(50, brackets[1].R.Value);
        }

        [Fact]
        public void MasterResourcesLibrary_MissingFileReadsNothingAndIsNotCreated()
        {
            var library = new SqliteDBManager();
            string missing = Path.Combine(m_folder, "HCSR_Master_Resources.lib");
            library.InitializeResourceDatabase(missing);

            var materials = new List<MaterialModel>();
            library.GetMaterialData(materials);
            Assert.Empty(materials);
            Assert.False(File.Exists(missing));
        }

        /// <summary>An earlier saved state of the root, in the chain newest to oldest.</summary>
        private class VersionedRoot : IVersionedRoot
        {
            public VersionedRoot(int version, VersionedRoot child)
            {
                RootVersion = version;
                Child = child;
                CutoutModel = Cutout(1, 10);
                CutoutModel.IsDataModelVersioned = true;
            }

            public CutoutModel CutoutModel { get; set; }

            public VersionedRoot Child { get; }

            public int ConvertedFrom { get; private set; } = -1;

            public int RootVersion { get; }

            public bool Convert(int fileVersion, IVersionedRoot _currentRoot)
            {
                ConvertedFrom = fileVersion;
                return true;
            }

            public IVersionedRoot GetChildRoot()
            {
                return Child;
            }

            public bool AccumulateData(IVersionedRoot _parentRoot, IVersionedRoot _root)
            {
                return true;
            }
        }

        [Fact]
        public void Upgrade_FillsTheSavedStatesDownToTheFileVersionThenConverts()
        {
            string file = NewProjectFile("Old");
            var manager = new SqliteDBManager();
            manager.CreateConnection(file);
            manager.AddResourceToSqliteDB("CutoutModel", Cutout(1, 150), file, DateTime.Now);
            var opened = new SqliteDBManager();
            opened.Load(file);
            Csrs.Common.UnityInitializer.GetContainer().RegisterInstance<ISqliteDbManager>("SqliteDBManager", opened);

            var v2 = new VersionedRoot(2, null);
            var v3 = new VersionedRoot(3, v2);
            var v4 = new VersionedRoot(4, v3);
            var latest = new VersionedRoot(5, v4);
            new ConversionManager().RunConversion(3, latest);

            // A file of version 3: the states 4 and 3 are read back from the file, 2 is older.
            Assert.Equal(150, v4.CutoutModel.Width.Value);
            Assert.Equal(150, v3.CutoutModel.Width.Value);
            Assert.Equal(10, v2.CutoutModel.Width.Value);
            Assert.True(v3.CutoutModel.IsDataModelVersioned);
            Assert.Equal(3, latest.ConvertedFrom);
        }
    }
}
