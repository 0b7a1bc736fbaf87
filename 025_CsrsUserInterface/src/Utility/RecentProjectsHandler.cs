using System.Collections.Generic;
using System.IO;
using System.Linq;
using Csrs.Common.Services;
using Csrs.DataLayer.Model;

namespace Csrs.UserInterface
{
    /// <summary>
    /// The welcome page's lists: the recent projects (kept by RecentProjectService) and those of
    /// them with an autosave copy, the "~" file the autosave writes next to the project file.
    /// </summary>
    public class RecentProjectsHandler
    {
        private static readonly RecentProjectsHandler m_instance = new RecentProjectsHandler();

        public static RecentProjectsHandler Instance
        {
            get { return m_instance; }
        }

        public List<RecentProjectItem> RetrieveRecentProjects()
        {
            return RecentProjectService.GetRecentProjects();
        }

        /// <summary>
        /// The recent projects whose autosave copy exists.
        /// </summary>
        public List<RecentProjectItem> RetrieveAutoSaveProject()
        {
            return RetrieveRecentProjects().Where(p => File.Exists(RetrieveAutoSaveProject(p.ProjectFile))).ToList();
        }

        /// <summary>
        /// The autosave copy of a project file: "~" before its name, in the same folder.
        /// </summary>
        public string RetrieveAutoSaveProject(string projectFile)
        {
            return Path.Combine(Path.GetDirectoryName(projectFile) ?? string.Empty, "~" + Path.GetFileName(projectFile));
        }

        /// <summary>
        /// Drops the project from the recent list; the file stays.
        /// </summary>
        public void RemoveRecentProject(string projectFile)
        {
            RecentProjectService.RemoveOnlyBookMark(projectFile);
        }
    }
}
