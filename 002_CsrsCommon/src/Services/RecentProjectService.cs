/*
 * Keeps the user's list of recently used projects as one BinaryFormatter file in per-user,
 * per-assembly isolated storage. Each public method reads the whole list with DeSerializeObject,
 * changes it in memory and writes it all back with SerializeObject, so every call is a
 * read-modify-write with no locking between calls. Reading goes through
 * RestrictedSerializationBinder, and any read error is logged and treated as an empty list. Remove
 * and DeleteProject also delete files on disk, while RemoveOnlyBookMark changes only the list.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataLayer.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace Csrs.Common.Services
{
    public static class RecentProjectService
    {
        /// <summary>
        /// Both names are relative to the isolated store; the data file is opened at the store
        /// root, not inside this directory.
        /// </summary>
        public static readonly string recentProjectDirectory = "RecentProjectDirStage2";
        public static readonly string recentProjectDataFile = "RecentProjectDataFileStage2";

        private static void SerializeObject(List<RecentProjectItem> rPLst)
        {
            // A null list writes nothing, leaving the stored file as it was.
            if (rPLst == null) return;
            using (var f = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
            {
                if (!f.DirectoryExists(recentProjectDirectory))
                {
                    f.CreateDirectory(recentProjectDirectory);
                }

                using (var stream = f.OpenFile(recentProjectDataFile, FileMode.OpenOrCreate))
                {
                    BinaryFormatter writer = new BinaryFormatter();
                    writer.Serialize(stream, rPLst);
                }
            }
        }

        private static List<RecentProjectItem> DeSerializeObject()
        {
            // Stays null when the file is empty, as on first use, or when reading fails; callers
            // turn null into a new list.
            List<RecentProjectItem> rpLst = null;

            try
            {
                using (var f = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
                {
                    if (!f.DirectoryExists(recentProjectDirectory))
                    {
                        f.CreateDirectory(recentProjectDirectory);
                    }

                    using (var stream = f.OpenFile(recentProjectDataFile, FileMode.OpenOrCreate))
                    {
                        if (stream.Length > 0)
                        {
                            // The binder allows only types from the core library and from
                            // RecentProjectItem's assembly.
                            var reader = new BinaryFormatter { Binder = new RestrictedSerializationBinder(typeof(RecentProjectItem)) };
                            rpLst = (List<RecentProjectItem>)reader.Deserialize(stream);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure, including a type the binder rejects, is logged at low priority and
                // the method returns null.
                LoggerUtil.WriteToLog(exc.Message, EnumCategory.Exception, EnumPriority.Low);
            }

            return rpLst;
        }

        public static void Save(string projName, string projDBFileName)
        {
            List<RecentProjectItem> rpLst = DeSerializeObject();
            if (rpLst == null)
                rpLst = new List<RecentProjectItem>();

            var curRPItem = new RecentProjectItem();
            curRPItem.projName = projName;
            curRPItem.projDBFileName = projDBFileName;
            curRPItem.dateAndTime = DateTime.Now;

            // Appends without checking for an entry with the same name and file, so repeated calls
            // store repeated entries.
            rpLst.Add(curRPItem);

            SerializeObject(rpLst);

        }

        public static void SaveOverride(string projName, string projDBFileName, List<string> modelnames)
        {
            var projectName = projName;
            var projectDBFileName = projDBFileName;
            List<RecentProjectItem> rpLst = DeSerializeObject();
            if (rpLst == null)
                rpLst = new List<RecentProjectItem>();

            // Check for Duplicate 
            var duplist = rpLst.Where(p => p.projName != null && p.projName.Equals(projectName) && p.projDBFileName != null && p.projDBFileName.Equals(projectDBFileName)).ToList();
            // Entries match when both name and file equal the arguments; when two or more match,
            // they are all removed.
            if (duplist != null && duplist.Count > 1)
            {
                foreach (var item in duplist)
                {
                    rpLst.Remove(item);
                }
            }
            // At most one match can remain here, so SingleOrDefault finds it and it is removed;
            // the project then appears once, with the new time and model names.
            var exsestingItem = rpLst.SingleOrDefault(p => p.projName != null && p.projName.Equals(projectName) && p.projDBFileName != null && p.projDBFileName.Equals(projectDBFileName));
            if (exsestingItem != null)
                rpLst.Remove(exsestingItem);
            var curRPItem = new RecentProjectItem
            {
                projName = projectName,
                projDBFileName = projectDBFileName,
                dateAndTime = DateTime.Now,
                ModelNames=modelnames
            };

            rpLst.Add(curRPItem);

            SerializeObject(rpLst);

        }


        /// <summary>
        /// Gets 5 most recents projects.
        /// </summary>
        /// <returns></returns>
        public static List<RecentProjectItem> GetRecentProjects()
        {
            List<RecentProjectItem> rpLst = DeSerializeObject();
            if (rpLst == null)
                rpLst = new List<RecentProjectItem>();

            // Keeps entries that have a file name, newest first, at most five of them; for
            // example, seven stored entries become the five latest. Distinct then drops items that
            // RecentProjectItem's equality treats as the same.
            rpLst = rpLst.Cast<RecentProjectItem>()?.Where(_rpLst => !string.IsNullOrEmpty(_rpLst.projDBFileName))?.OrderByDescending(_rpLst => _rpLst.dateAndTime).Take(5)?.Distinct()?.ToList();
            // The trimmed list is written back, so entries beyond the newest five are dropped from
            // storage for good.
            SerializeObject(rpLst);
            return rpLst;
        }

        /// <summary>
        /// Removes the project from Recent Projects list.
        /// </summary>
        /// <param name="projDbName">Name of the proj database.</param>
        public static void Remove(string projDbName)
        {
            List<RecentProjectItem> rpLst = DeSerializeObject();
            if (rpLst == null)
                rpLst = new List<RecentProjectItem>();

            // Every entry for this file is removed and the file itself is deleted; a failed delete
            // is ignored and the entry still leaves the list.
            var removeList = rpLst.Where(p => p.projDBFileName != null && p.projDBFileName.Equals(projDbName)).ToList();
            if (removeList != null && removeList.Count >= 1)
            {
                foreach (var item in removeList)
                {
                    rpLst.Remove(item);
                    try
                    {
                        File.Delete(item.projDBFileName);
                    }
                    catch (Exception ) { }
                }
            }

            var deleteItem = rpLst.SingleOrDefault(p => p.projDBFileName.Equals(projDbName));

            if (deleteItem != null)
            {
                rpLst.Remove(deleteItem);
            }
            SerializeObject(rpLst);
        }

        /// <summary>
        /// Removes the project from Recent Projects list.
        /// </summary>
        /// <param name="projDbName">Name of the proj database.</param>
        public static void RemoveOnlyBookMark(string projDbName)
        {
            List<RecentProjectItem> rpLst = DeSerializeObject();
            if (rpLst == null)
                rpLst = new List<RecentProjectItem>();

            // Same matching as Remove, but files on disk are left alone.
            var removeList = rpLst.Where(p => p.projDBFileName != null && p.projDBFileName.Equals(projDbName)).ToList();
            if (removeList != null && removeList.Count >= 1)
            {
                foreach (var item in removeList)
                {
                    rpLst.Remove(item);
                }
            }

            var deleteItem = rpLst.SingleOrDefault(p => p.projDBFileName.Equals(projDbName));

            if (deleteItem != null)
            {
                rpLst.Remove(deleteItem);
            }
            SerializeObject(rpLst);
        }
        /// <summary>
        /// Methods removes and deletes project and its folder from local driver
        /// </summary>
        /// <param name="projDbName">Name of the proj database.</param>
        public static void DeleteProject(string projDbName)
        {
            List<RecentProjectItem> rpLst = DeSerializeObject();
            int index=0;
            string projDBLoc = null;
            string testStatusFilePath = null;
            if (rpLst == null) { rpLst = new List<RecentProjectItem>(); }
            var removeList = rpLst.Where(p => p.projDBFileName != null && p.projDBFileName.Equals(projDbName)).ToList();
            if (removeList != null && removeList.Count >= 1)
            {
                foreach (var item in removeList)
                {
                    try
                    {
                        if (File.Exists(item.projDBFileName))
                        {
                            File.Delete(item.projDBFileName);
                        }
                        // The project folder is the path up to and including the last backslash;
                        // for example, D:\work\p1.db gives D:\work\ and, for a project named p1,
                        // the backup D:\work\p1_bkp.csrh2. With no backslash, index is -1 and the
                        // folder is the empty string.
                        index = item.projDBFileName.LastIndexOf('\\');
                        projDBLoc = item.projDBFileName.Substring(0, index+1);
                        testStatusFilePath = projDBLoc + item.projName+"_bkp.csrh2";
                        if (File.Exists(testStatusFilePath))
                        {
                            File.Delete(testStatusFilePath);
                        }
                        if (item.ModelNames!=null)
                        {
                            // Each model name is taken as a subfolder of the project folder and
                            // removed with all its contents.
                            foreach (string modelName in item.ModelNames)
                            {
                                string path = projDBLoc + modelName;
                                if (Directory.Exists(path))
                                {
                                    DeleteFileSystemInfo(new DirectoryInfo(path));
                                }
                            }
                        }

                        // The entry is removed only after every deletion in this try succeeds; if
                        // any step throws, the error is logged and the entry stays in the list.
                        rpLst.Remove(item);
                    }
                    catch (Exception exc1)
                    {
                        CsrsException _exception = new CsrsException("Unable to Delete the project", exc1.StackTrace);
                        ExceptionHandlerService.LogException(_exception);
                    }
                }
            }
            // Written back even when nothing matched.
            SerializeObject(rpLst);
        }

        /// <summary>
        /// Recurisevly deletes the FileSysInfo
        /// </summary>
        /// <param name="fileSystemInfo"></param>
        private static void DeleteFileSystemInfo(FileSystemInfo fileSystemInfo)
        {
            try
            {
                var directoryInfo = fileSystemInfo as DirectoryInfo;
                if (directoryInfo != null)
                {
                    // Children are deleted first, depth first, because a directory must be empty
                    // before Delete succeeds.
                    foreach (FileSystemInfo childInfo in directoryInfo.GetFileSystemInfos())
                    {
                        DeleteFileSystemInfo(childInfo);
                    }
                }

                // Resetting attributes to Normal clears read-only, so the delete is not refused
                // for that reason.
                fileSystemInfo.Attributes = FileAttributes.Normal;
                fileSystemInfo.Delete();
            }
            catch (Exception exc)
            {
                // Errors are logged and swallowed per item, so siblings are still tried; a child
                // that remains makes its parent's delete fail and be logged as well.
                CsrsException _exception = new CsrsException("Unable to Delete the model folder", exc.StackTrace);
                ExceptionHandlerService.LogException(_exception);
            }
        }
    }
}
