using System.IO;
using Csrs.Common;
using Csrs.DataModel.Entities;

namespace Csrs.FEModelModule
{
    /// <summary>
    /// Project folder and job name of the open project, used to place the FE job files and
    /// reports (for example "&lt;working directory&gt;\&lt;job&gt;-Mesh Quality Results").
    /// </summary>
    internal static class Utility
    {
        /// <summary>The folder that holds the open project (empty when no project is open).</summary>
        public static string GetWorkingDirectory()
        {
            ProjectModel project = GetProject();
            return project == null ? string.Empty : project.ProjectFolder.Value ?? string.Empty;
        }

        /// <summary>The job name: the project name without folder or extension.</summary>
        public static string GetJobNumber()
        {
            ProjectModel project = GetProject();
            return project == null ? string.Empty : Path.GetFileNameWithoutExtension(project.ProjectName.Value ?? string.Empty);
        }

        private static ProjectModel GetProject()
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return root == null ? null : root.ProjectModel;
        }
    }
}
