/*
 * Keeps a small list of recent project entries (name, database file path, modified time) as XML in
 * per-user, per-assembly isolated storage. Every public method reads the list through
 * DeSerializeObject, which yields null on an empty file or any error, and callers then start from
 * an empty list. Each method changes the list in memory and writes the whole list back through
 * SerializeObject, which overwrites the stored file. Nothing is cached between calls, so each call
 * works on whatever the file held when it began. Save keeps only the newest entry, while
 * SaveOverride replaces just the entries matching both name and path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataLayer.Model;
using System.Xml;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;

namespace Csrs.Common.Services
{
    public static class RecoveredProjectService
    {
        /// <summary>
        /// Store directory that both the reader and the writer create on demand when it is missing.
        /// </summary>
        public static readonly string recoverdProjectDirectory = "RecoverdProjectDir";
        /// <summary>
        /// Name under which the serialized list is opened in the store by both reader and writer,
        /// so changing it leaves any previously saved list unread.
        /// </summary>
        public static readonly string recoverdProjectDataFile = "RecoverdProjectDataFile";

        # region private method

        /// <summary>
        /// A null list writes nothing and leaves the stored file as it was; otherwise the list
        /// replaces the file's whole contents.
        /// </summary>
        private static void SerializeObject(List<RecentProjectItem> rPLst)
        {
            if (rPLst != null)
            {
                // User | Assembly scope gives each user a separate store for this assembly, so
                // different users see different lists.
                using (var store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
                {
                    if (!store.DirectoryExists(recoverdProjectDirectory))
                    {
                        store.CreateDirectory(recoverdProjectDirectory);
                    }
                    // FileMode.Create truncates an existing file, so the XML written is the
                    // complete list rather than an append; an empty list still writes an empty
                    // list element.
                    using (var iStream = store.OpenFile(recoverdProjectDataFile, FileMode.Create))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(List<RecentProjectItem>));
                        serializer.Serialize(iStream, rPLst);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the file is empty or newly created, or when opening or parsing fails;
        /// every caller turns null into an empty list.
        /// </summary>
        private static List<RecentProjectItem> DeSerializeObject()
        {
            List<RecentProjectItem> rPLst = null;
            try
            {
                using (var store = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
                {
                    if (!store.DirectoryExists(recoverdProjectDirectory))
                    {
                        store.CreateDirectory(recoverdProjectDirectory);
                    }
                    // OpenOrCreate makes an empty file on first use, which the length check then
                    // treats as no saved list.
                    using (var iStream = store.OpenFile(recoverdProjectDataFile, FileMode.OpenOrCreate))
                    {
                        if (iStream.Length > 0)
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(List<RecentProjectItem>));
                            // DTDs are refused and no resolver is set, so the reader fetches no
                            // external entities or documents; a file containing a DTD fails to
                            // parse and ends in the catch below, yielding null.
                            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                            using (var reader = XmlReader.Create(iStream, settings))
                            {
                                rPLst = (List<RecentProjectItem>)serializer.Deserialize(reader);
                            }
                        }
                    }
                }
            }
            catch (Exception _exp)
            {
                // Any failure, including malformed XML, is logged at low priority rather than
                // thrown, so a damaged file reads as an empty list and the next save overwrites
                // it.
                CsrsFrameworkHelper.Log(_exp.Message, EnumCategory.Exception, EnumPriority.Low);
            }
            return rPLst;
        }
        #endregion
        #region public method
        /// <summary>
        /// Save Project Data in Isolated storage
        /// </summary>
        /// <param name="projName"></param>
        /// <param name="projDBFileName"></param>
       
        public static void Save(string projName, string projDBFileName)
        {
            List<RecentProjectItem> rPLst = DeSerializeObject();
            if (rPLst == null)
            {
                rPLst = new List<RecentProjectItem>();
            }
            // Clear drops everything read, so after Save the store holds exactly one entry: this
            // project stamped with the current local time.
            rPLst.Clear();
            rPLst.Add(new RecentProjectItem() { Name = projName, ProjectDBFileName = projDBFileName, ModifiedDT = DateTime.Now });
            RecoveredProjectService.SerializeObject(rPLst);
        }
        /// <summary>
        /// Saves the override.
        /// </summary>
        /// <param name="projName">Name of the proj.</param>
        /// <param name="projDBFileName">Name of the proj database file.</param>
        public static void SaveOverride(string projName, string projDBFileName)
        {
            //1. Check if Combination of Project Name and DB File name count is greater than ONE 
            //2. Delete From List if found any
            //3. SaveRecovered Project is called
            List<RecentProjectItem> rPLst = DeSerializeObject();
            if (rPLst == null)
            {
                rPLst = new List<RecentProjectItem>();
            }

            // Entries match only when both name and database path are equal under string.Equals,
            // which is ordinal and case-sensitive; when two or more match, all of them are removed
            // here.
            List<RecentProjectItem> checkExistOneItem = rPLst.Where(p => p.Name.Equals(projName) && p.ProjectDBFileName.Equals(projDBFileName)).ToList();
            if (checkExistOneItem != null && checkExistOneItem.Count > 1)
            {
                //Remove all if Equals
                foreach (RecentProjectItem items in checkExistOneItem)
                {
                    rPLst.Remove(items);
                }
            }
            // After the step above at most one match can remain, which keeps SingleOrDefault from
            // throwing. Removing it makes the re-added entry appear once with a fresh timestamp
            // while other projects stay. Example: [A/x, A/x, B/y] becomes [B/y], then [B/y, A/x
            // now].
            RecentProjectItem checkExist = rPLst.SingleOrDefault(p => p.Name.Equals(projName) && p.ProjectDBFileName.Equals(projDBFileName));
            //Check whether it exist or not.Based on that remove and save
            if (checkExist != null)
            {
                //Rmove CheckExist
                rPLst.Remove(checkExist);
            }
            //Save Call
            rPLst.Add(new RecentProjectItem() { Name = projName, ProjectDBFileName = projDBFileName, ModifiedDT = DateTime.Now });
            SerializeObject(rPLst);
        }
        /// <summary>
        /// Gets the recovered projects.
        /// </summary>
        /// <returns></returns>
        public static List<RecentProjectItem> GetRecoveredProjects()
        {
            List<RecentProjectItem> rPLst = DeSerializeObject();
            if (rPLst == null)
            {
                rPLst = new List<RecentProjectItem>();
            }
            // Sorts entries newest first, skips those whose database file no longer exists on
            // disk, and returns at most the first survivor. Nothing is written back. Example: B
            // (10:00, file missing) and A (9:00, file present) give [A]; if no file exists the
            // result is empty.
            return rPLst.Cast<RecentProjectItem>()
                .OrderByDescending(_rpLst => { return _rpLst.ModifiedDT; })
                .Where(_rpLst => File.Exists(_rpLst.ProjectDBFileName))
                .Distinct().Take(1).ToList();
        }

        /// <summary>Remove the specified proj name.</summary>
        /// <param name="projName">Name of the proj.</param>
        public static void Remove(string projName)
        {
            List<RecentProjectItem> rPLst = DeSerializeObject();
            if (rPLst == null)
            {
                rPLst = new List<RecentProjectItem>();
            }
            //Remove dups Items from the list
            List<RecentProjectItem> checkExistOneItem = rPLst.Where(p => p.Name.Equals(projName)).ToList();
            // Matching is on name only, so every entry with this name goes, whatever its database
            // path, and each entry's database file is deleted from disk as well.
            if (checkExistOneItem != null && checkExistOneItem.Count >= 1)
            {
                //Remove all if Equals
                foreach (RecentProjectItem items in checkExistOneItem)
                {
                    rPLst.Remove(items);
                    // A failed delete (file in use, missing directory, no permission) is
                    // swallowed, so the remaining entries are still removed and the list is still
                    // saved.
                    try
                    {
                        //Need to Try, Catch as there might be delete fails
                        File.Delete(items.ProjectDBFileName);
                    }
                    catch (Exception)
                    {
                                               
                    }
                }
            }
            RecentProjectItem checkExist = rPLst.SingleOrDefault(p =>  p.Name.Equals(projName) );
            //Check whether it exist or not.Based on that remove
            if (checkExist != null)
            {
                rPLst.Remove(checkExist);
            }
            // The list is written back even when nothing matched, which rewrites the file with the
            // same entries.
            SerializeObject(rPLst);
        }
        #endregion
    }
}
