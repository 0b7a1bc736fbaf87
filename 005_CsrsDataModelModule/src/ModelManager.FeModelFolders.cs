/*
 * Keeps the finite-element model tree in the container-resolved Root object in step with the
 * project's model folders on disk. Recursive helpers walk nested FolderModel nodes to find or
 * remove group entries. Other helpers flatten FEDataModels and their Children, which feeds new-id
 * allocation and mass deactivation. Folder deletion builds an absolute path from the project
 * folder plus ModelFolder and removes the contents bottom-up. The remaining methods strip
 * user-defined groups, empty system folders and drop tank definitions tied to given model ids.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Depth-first search that only descends into FolderModel nodes, so a group lying directly
        /// in the top-level nodes list is never matched; returns false when no folder holds it.
        /// </summary>
        private static bool DeleteGroupFromFolders(ObservableCollection<GroupNodeModel> nodes, GroupModel group)
        {
            var folders = nodes.Where(x => x is FolderModel).Cast<FolderModel>();

            foreach(var folder in folders)
            {
                if (folder.Children != null)
                {
                    if(folder.Children.Contains(group))
                    {
                        // Returns at the first folder that directly contains the group, so one
                        // call removes at most one occurrence.
                        return folder.Children.Remove(group);
                    }
                    // A true result from a deeper folder stops the search at once; false moves on
                    // to the next sibling folder.
                    if (DeleteGroupFromFolders(folder.Children, group))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private static FEDataModel GetGlobalModel(FEDataModel localModel)
        {
            var model = Container.Resolve<Root>("Root");
            FEDataModel foundModel = null;
            do
            {
                // First throws InvalidOperationException when no top-level model has a direct
                // child with localModel's id.
                foundModel = model.FEModel.FEDataModels.First(x => x.Children.Where(y => y.ModelId.Value == localModel.ModelId.Value).Any());
            }
            while (!((foundModel.ParentId.Value ?? -1) < 0));
            return foundModel;
        }
        public static string GetAbsolutePath_ModelFolder(FEDataModel feDataModel)
        {
            var projectWorkingFolder = Container.Resolve<Root>("Root").ProjectModel.ProjectFolder.Value;
            StringBuilder sb = new StringBuilder(projectWorkingFolder);
            // No separator is inserted, so ModelFolder has to start with one, e.g. "C:\Proj" plus
            // "\Models\M1" gives "C:\Proj\Models\M1"; GetRelativePath undoes this by stripping the
            // project folder.
            sb.AppendFormat("{0}", feDataModel.ModelFolder);
            return sb.ToString();
        }
        private static void DeletePhysicalModelFolder(string path)
        {
            // The flag is cleared once the current model's folder is being removed.
            if (DeletingCurrentModel)
            {
                DeletingCurrentModel = false;
            }
            // A path that does not exist is a no-op, but the flag above has already been cleared.
            if (Directory.Exists(path))
            {
                var folder = new DirectoryInfo(path);
                DeleteFileSystemInfo(folder);
            }
        }
        private static void DeleteFileSystemInfo(FileSystemInfo fileSystemInfo)
        {
            var directoryInfo = fileSystemInfo as DirectoryInfo;
            if (directoryInfo != null)
            {
                // Children are deleted first so that the directory is empty by the time it is
                // removed below.
                foreach (var childInfo in directoryInfo.GetFileSystemInfos())
                {
                    DeleteFileSystemInfo(childInfo);
                }
            }
            // Exact equality: a directory carrying any extra attribute such as Hidden or ReadOnly
            // does not take this branch.
            if (fileSystemInfo.Attributes == FileAttributes.Directory)
            {
                // The directory is renamed with a "DELETED" suffix before deletion; if that name
                // is taken, a random non-negative int is appended, e.g. "M1DELETED" becomes
                // "M1DELETED12345".
                var newPath = fileSystemInfo.FullName + "DELETED";
                if (Directory.Exists(newPath))
                {
                    var rand = new Random();
                    newPath = newPath + rand.Next();
                }
                Directory.Move(fileSystemInfo.FullName, newPath);
                // Non-recursive Delete, which relies on the recursion above having emptied the
                // directory.
                Directory.Delete(newPath);
            }
            // After a directory has been moved its old path no longer exists, so this branch only
            // handles files.
            var path = fileSystemInfo.FullName;
            if (File.Exists(path))
            {
                // Attributes are reset to Normal first so that read-only files can be deleted.
                fileSystemInfo.Attributes = FileAttributes.Normal;
                fileSystemInfo.Delete();
            }
        }
        private static int GetNewModelId(Root _root)
        {
            List<FEDataModel> audModels = new List<FEDataModel>();
            ModelManager.GetAllFEDataModels(_root.FEModel, audModels);
            if (audModels.Count == 0) return 1;
            // The new id is one above the largest id anywhere in the tree, e.g. ids 1, 4 and 2
            // give 5; gaps are never reused.
            int maxId = audModels.Select(mod => mod.ModelId.Value).Max();
            return maxId + 1;
        }
        /// <summary>
        /// Entry point of a pre-order flattening: each top-level model is added, followed by its
        /// descendants.
        /// </summary>
        private static void GetAllFEDataModels(FEModel feModel, List<FEDataModel> allModels)
        {
            if (feModel.FEDataModels == null)
            {
                return;

            }
            foreach (var model in feModel.FEDataModels)
            {
                ModelManager.GetAllFEDataModels(model, allModels);
            }
        }
        private static void GetAllFEDataModels(FEDataModel feDataModel, List<FEDataModel> allModels)
        {
            allModels.Add(feDataModel);
            if (feDataModel.Children == null)
            {
                // As a side effect, a null Children collection is replaced with an empty one.
                feDataModel.Children = new ObservableCollection<FEDataModel>();
            }
            foreach (var model in feDataModel.Children)
            {
                ModelManager.GetAllFEDataModels(model, allModels);
            }
        }
        public static void DeleteFEDataModels(int iModelID)
        {
            var _root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // Returns silently when Root or the top-level model list is missing; nested child
            // models are not searched.
            if ((_root == null) || (_root.FEModel == null) || (_root.FEModel.FEDataModels == null)) return;

            for (int i = 0; i < _root.FEModel.FEDataModels.Count; i++)
            {
                var fem = _root.FEModel.FEDataModels[i];
                if (fem.ModelId.Value == iModelID)
                {
                    _root.FEModel.FEDataModels.Remove(fem);
                }
            }
        }
        /// <summary>
        /// Every model in the tree is marked inactive.
        /// </summary>
        public static void DeactivateAllModels(Root _root)
        {
            List<FEDataModel> audModels = new List<FEDataModel>();
            ModelManager.GetAllFEDataModels(_root.FEModel, audModels);
            // The flattened list covers nested child models as well as top-level ones.
            audModels.ForEach(model =>
            {
                model.IsActivated.Value = false;
            });
        }
        private static FEDataModel GetParentFEDataModel(FEDataModel child, Root _root)
        {
            // A null ParentId is treated like -1, meaning no parent.
            if ((child.ParentId.Value ?? -1) == -1)
            {
                return null;
            }
            var models = Container.Resolve<Root>("Root").FEModel.FEDataModels;
            // The parent is looked up only among the top-level models of the container's Root.
            return models.FirstOrDefault(x => x.ModelId.Value == child.ParentId.Value);
        }
        private static string GetRelativePath(string projectWorkingFolder, string modelFolder)
        {
            // Every occurrence of the project folder text is removed, not only a leading prefix.
            return modelFolder.Replace(projectWorkingFolder, "");
        }
        private static bool FindName(ObservableCollection<GroupNodeModel> nodes, string displayName)
        {
            if (nodes == null)
            {
                return false;
            }
            // Matches exact, case-sensitive display text at this level before descending into
            // folders.
            bool bFound = nodes.Any(x => x.DisplayText == displayName);
            if(bFound)
            {
                return true;
            }
            var folders = nodes.Where(x => x is FolderModel).Cast<FolderModel>();

            foreach (var folder in folders)
            {
                if (FindName(folder.Children, displayName))
                {
                    bFound = true;
                    break;
                }
            }
            return bFound;
        }
        private static void DeleteUserDefinedGroupsForModel(FEDataModel feDataModel)
        {
            if (feDataModel != null)
            {
                if (feDataModel.GroupDataInfo.GroupTreeItems != null)
                {
                    // Only top-level items are filtered; the ToList snapshot lets items be removed
                    // without changing the collection being enumerated.
                    List<GroupNodeModel> groupList = feDataModel.GroupDataInfo.GroupTreeItems.Where(x => x.IsSystemDefined.Value == false).ToList();
                    foreach(var group in groupList)
                    {
                        feDataModel.GroupDataInfo.GroupTreeItems.Remove(group);
                    }
                }
            }
        }
        private static void CleanupSystemGeneratedFoldersAndGroups(FEDataModel feDataModel, bool IsReImport = false)
        {
            // A re-import leaves the group tree untouched.
            if(IsReImport == true)
            {
                return;
            }
            if (feDataModel != null)
            {
                if (feDataModel.GroupDataInfo.GroupTreeItems != null)
                {
                    // Only system-defined folders at the top level are examined; nested folders
                    // are not visited.
                    List<FolderModel> folderList = feDataModel.GroupDataInfo.GroupTreeItems.Where(x => x.IsSystemDefined.Value == true && x is FolderModel).Cast<FolderModel>().ToList();
                    foreach(var folder in folderList)
                    {
                        // Only a folder named "Compartments" that has a children collection gets
                        // emptied.
                        if(folder.DisplayText.Equals("Compartments") && folder.Children != null)
                        {
                            if(folder.DisplayText != "Structure Sections")
                            {
                                folder.Children.Clear();
                            }
                        }
                    }
                }
            }
        }
        public static void DeleteTankDetectionModuleInformationForFEDataModel(List<int> modelIds, bool IsReImport = false)
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if(root.TankDetectionModel.TankDefinitions != null)
            {
                // The snapshot taken by ToList allows removal from TankDefinitions inside the
                // loop.
                List<TankDefinition> tankDefinitions = root.TankDetectionModel.TankDefinitions.Where(x => modelIds.Contains(x.ModelId)).ToList();
                foreach(var tank in tankDefinitions)
                {
                    // A re-import keeps the tank definition. Without a re-import, the tank is removed.
                    if(IsReImport == true)
                    {
                    }
                    else
                    {
                        bool bResult = root.TankDetectionModel.TankDefinitions.Remove(tank);
                    }
                }
            }
        }
        public static void DeleteLocalTankDetectionModuleInformationForFEDataModel(List<int> modelIds)
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.TankDetectionModel.TankDefinitions != null)
            {
                // Same as the method above but without the re-import option, so every matching
                // tank definition is removed.
                List<TankDefinition> tankDefinitions = root.TankDetectionModel.TankDefinitions.Where(x => modelIds.Contains(x.ModelId)).ToList();
                foreach (var tank in tankDefinitions)
                {
                    bool bResult = root.TankDetectionModel.TankDefinitions.Remove(tank);
                }
            }
        }
    }
}
