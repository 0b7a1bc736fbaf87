using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// Reads of the project root that the project load and the unsaved-changes check rest on: the
    /// project model and its file path, the stored models, the file version upgrade and the
    /// results file.
    /// </summary>
    public static class XMLModelManager
    {
        public static ProjectModel GetProjectModel(Root root)
        {
            return root == null ? null : root.ProjectModel;
        }

        /// <summary>The project file: folder, name and the configured extension (for example C:\P\Ship.csrh2).</summary>
        public static string GetProjectPath(ProjectModel project)
        {
            if (project == null || string.IsNullOrEmpty(project.ProjectName.Value))
                return string.Empty;
            return Path.Combine(project.ProjectFolder.Value ?? string.Empty, project.ProjectName.Value + ConfigurationManager.AppSettings["FileExtenstion"]);
        }

        /// <summary>The folder of an FE model, as the results file lists it.</summary>
        public static string GetProjectPath(FEDataModel model)
        {
            return model.ModelFolder.Value;
        }

        public static TankDetectionModel GetTankDetectionData(Root root)
        {
            return root.TankDetectionModel;
        }

        public static TankDetectionLocalModel GetTankDetectionLocalData(Root root)
        {
            return root.TankDetectionLocalModel;
        }

        /// <summary>The models of the current root that are stored in the project file.</summary>
        public static IEnumerable<BaseItem> GetBaseItems()
        {
            Root root = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");
            return root.GetType().GetProperties()
                .Where(p => p.Name.Contains("Model") && p.Name != "LongModelinglModel" && p.Name != "AssessmentModel")
                .Select(p => p.GetValue(root, null) as BaseItem)
                .Where(item => item != null)
                .ToList();
        }

        /// <summary>
        /// Upgrades a root read from a file saved under an older version: the conversion runs only
        /// when the file version is below the version of the running program's root.
        /// </summary>
        public static void GenerateConversationDetails(IConversionManager conversionManager, string projectPath, Root root)
        {
            if (root.VersionNumber < root.RootVersion)
            {
                conversionManager.RunConversion(root.VersionNumber, root);
            }
        }

        /// <summary>
        /// Creates the results file of the project (name.csrh1r next to its folder) listing the
        /// FE model paths, unless it exists already.
        /// </summary>
        public static void CreateIndividualFEResultsFile(string resultsName, string projectFileName, List<string> modelPaths)
        {
            string resultsFile = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetFullPath(projectFileName))) ?? string.Empty, resultsName + ".csrh1r");
            if (!File.Exists(resultsFile))
            {
                File.WriteAllLines(resultsFile, modelPaths);
            }
        }

        public static void WriteToLogFile(Exception exception, EnumCategory category, EnumPriority priority)
        {
            DataModelModuleProvider.LogSystem.WriteLine(exception, category, priority);
        }
    }
}
