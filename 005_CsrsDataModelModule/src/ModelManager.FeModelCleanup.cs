using System;
using System.IO;
using System.Linq;
using System.Text;
using Csrs.Common;
using System.Windows;
using Csrs.DataModel;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using System.CodeDom.Compiler;
using Csrs.Common.CommonEntities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Common.Helpers;
using Csrs.Common.StructuralObjects;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
 
namespace Csrs.DataModelModule
{
    /// <summary>
    ///     <c>ModelManager</c> is a class that extends the <see cref="BaseDataModelManager"/> class and provides queries that
    ///     get the various CSR structural element objects from the DataModel which are already filtered for a specific finite
    ///     element model.
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        ///     Deletes tank volume model by model ids.
        /// </summary>
        /// <param name="modelIds">The model ids.</param>
        public static void DeleteTankVolumeModel(List<int> modelIds, bool IsReImport = false)
        {
            var idsToDelete = modelIds;
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

            if (root?.TankVolumeModel?.TankVolumeCollection == null)
            {
                return;
            }

            // ToList takes a snapshot so that items can be removed from TankVolumes inside the
            // loop without invalidating the enumeration; the null check below can never be true.
            var tankVolumeModelsToDelete = root.TankVolumeModel.TankVolumeCollection.Where(tv => idsToDelete.Contains(tv.ModelID)).ToList();

            if (tankVolumeModelsToDelete == null)
            {
                return;
            }

            foreach (var tankVolumeModel in tankVolumeModelsToDelete)
            {
                // On reimport, the entry is kept so the same object can be refilled.
                if (!IsReImport)
                {
                    root.TankVolumeModel.TankVolumeCollection.Remove(tankVolumeModel);
                }
            }
        }

        /// <summary>
        ///     Deletes load cases for fe model.
        /// </summary>
        /// <param name="modelIds">The CSR model ids.</param>
        private static void DeleteLoadCaseEntitiesForFEDataModel(List<int> modelIds, bool isReimport)
        {
            var idsToDelete = modelIds;

            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

            var localLoadCaseControlModel = root.LDCSModel.LoadCaseControlDataModels;

            if (localLoadCaseControlModel != null)
            {
                // A snapshot is taken before removal, since removing while enumerating the same
                // collection would throw.
                var loadCaseControlModelEntitiesToDelete = localLoadCaseControlModel.Where(lcm => idsToDelete.Contains(lcm.ModelId.Value)).ToList();

                foreach (var loadCaseControlModelEntity in loadCaseControlModelEntitiesToDelete)
                {
                    var currentCond = localLoadCaseControlModel.Remove(loadCaseControlModelEntity);
                }

                // Local loads are removed only when the load case control model is not null.
                var localLoadModelEntitiesToDelete = root.LocalLoadsModel.LocalLoads.Where(llm => idsToDelete.Contains(llm.ModelId)).ToList();

                foreach (var localLoadModelEntity in localLoadModelEntitiesToDelete)
                {
                    var currentCond = root.LocalLoadsModel.LocalLoads.Remove(localLoadModelEntity);
                }
            }
        }

        private static void DeleteEnforcedBoundaryConditions(List<int> listOfModelIdsToDelete)
        {
            var enforcedBoundaryConditions = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").EnforcedBoundaryConditionsModel;
            foreach (var modelId in listOfModelIdsToDelete)
            {
                (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root") as Root).EnforcedBoundaryConditionsModel.EBCDataModels.Remove(d => d.ModelId == modelId);
            }
        }

        private static void DeleteHatchCoverLoads(List<int> listOfModelIdsToDelete)
        {
            var enforcedBoundaryConditions = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").HatchCoverLoadsModel;
            // Only entries whose model id is in the list are removed, and an empty list removes
            // nothing.
            foreach (var modelId in listOfModelIdsToDelete)
            {
                enforcedBoundaryConditions.HatchCoverLoadsModels.Remove(d => d.FHCModelID == modelId);
            }
        }

        /// <summary>
        /// Deletes the folder from folders.
        /// </summary>
        /// <param name="groupTreeNodes">The group tree nodes.</param>
        /// <param name="folder">The folder.</param>
        /// <returns></returns>
        private static bool DeleteFolderFromFolders(ObservableCollection<GroupNodeModel> groupTreeNodes, FolderModel folder)
        {
            var directories = groupTreeNodes.Where(x => x is FolderModel).Cast<FolderModel>();
            foreach (var directory in directories)
            {
                if (directory.Children != null)
                {
                    // Reference equality is used; the first folder found holding it is removed
                    // from, and the result of Remove is returned.
                    if (directory.Children.Any(x => x == folder))
                    {
                        return directory.Children.Remove(folder);
                    }
                    // The search goes depth-first through the nested folders and stops at the
                    // first successful removal.
                    if (DeleteFolderFromFolders(directory.Children, folder))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Cleans up fe data model objects.
        /// </summary>
        /// <param name="feDataModeToClean">The fe data mode to clean.</param>
        private static void CleanUpFeDataModel(FEDataModel feDataModeToClean)
        {
            if (feDataModeToClean != null)
            {
                // The tank volume cleanup runs only for wing tank models.
                if (feDataModeToClean.FEModelType.Value == Csrs.Common.CommonEntities.Enumeration.ModelType.WingTankModel)
                {
                    var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                    if (root.TankVolumeModel != null)
                    {
                        DeleteTankVolumeModel(new List<int> { feDataModeToClean.ModelId.Value });
                    }
                }
            }
        }

        /// <summary>
        /// Renames the directory.
        /// </summary>
        /// <param name="femodel">The femodel.</param>
        /// <param name="newModelName">The new model name.</param>
        private static void RenameDirectory(FEDataModel femodel, string newModelName)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            var currentDirectory = GetAbsolutePath_ModelFolder(femodel);
            var parentFeModel = GetParentFEDataModel(femodel, root);
            var newDirectory = Directory.GetParent(currentDirectory).FullName + Path.DirectorySeparatorChar + newModelName;
            try
            {
                var CanMove = false;
                if (parentFeModel != null && root.FEModel.FEDataModels.Any(x => x.Children.Count > 0))
                {
                    // A model with a parent must not take the name of any sibling under that
                    // parent, compared trimmed and case-insensitively; an empty sibling list
                    // leaves the move allowed.
                    CanMove = parentFeModel.Children.Count > 0 ? !parentFeModel.Children.Any(d => String.Equals(d.ModelName.Value, newModelName.Trim(), StringComparison.OrdinalIgnoreCase)) : true;
                    if (CanMove)
                    {
                        // It also must not take the parent's own name, since this check looks only
                        // at siblings and the parent.
                        CanMove = !String.Equals(parentFeModel.ModelName.Value, newModelName.Trim(), StringComparison.OrdinalIgnoreCase);
                    }
                }
                else
                {
                    // Without a parent, or when no model in the collection has children, the new
                    // name is compared against every model in the collection instead.
                    CanMove = !root.FEModel.FEDataModels.Any(d => String.Equals(d.ModelName.Value, newModelName.Trim(), StringComparison.OrdinalIgnoreCase));
                }
                // When the target path equals the current path ignoring case, nothing is moved, so
                // a rename that only changes letter case keeps the old folder and leaves
                // OutputFolder untouched.
                if (CanMove && !String.Equals(currentDirectory.ToString(), newDirectory.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    // The folder is moved before OutputFolder is changed, so if the move throws,
                    // the stored path still points at the folder that exists.
                    Directory.Move(currentDirectory, newDirectory);
                    string strFileFullPath = FolderPath(femodel.ModelFolder.Value);

                    // Every occurrence of the last path segment is replaced, not just the end. For
                    // example, "C:\Jobs\A\A" with the new name "B" becomes "C:\Jobs\B\B".
                    femodel.ModelFolder.Value = femodel.ModelFolder.Value.Replace(strFileFullPath, newModelName);

                    // Update the Folder Path in ChildModel property
                    if (femodel.Children.Any())
                    {
                        // Child paths are rebuilt only after the parent's OutputFolder is updated,
                        // because each child path is derived from its parent's current folder.
                        UpdateChildrenModelFolder(femodel.Children, newModelName);
                    }
                }

                string FolderPath(string path)
                {
                    // Only a backslash is searched for, so a path with no backslash gives
                    // LastIndexOf -1 and the whole string is returned.
                    return path.Substring(path.LastIndexOf("\\") + 1);
                }
            }
            catch (Exception ex)
            {
                CsrsException csrsException = new CsrsException(ex);
                csrsException.Log();
                StringBuilder strMessage = new StringBuilder();
                // The message is matched on English text, so a localized "access denied" message
                // falls through to showing the raw exception text.
                if (ex.Message.Contains("Access to the path") && (ex.Message.Contains("is denied.")))
                {
                    strMessage.AppendFormat("There was an error while renaming directory {0}.", currentDirectory);
                    strMessage.AppendLine();
                    strMessage.AppendLine("Please check the error log. Also make sure any files or folders in this directory are not open on the system.");
                }
                else
                {
                    strMessage.Append(ex.Message);
                }
                IDialogService _dialogService = CsrsFrameworkHelper.ResolveContainerObject<IDialogService>();
                _dialogService.ShowMessageBox("CSR FEA", strMessage.ToString(), MessageBoxButton.OK, MessageBoxImage.Error);
                // On any failure the job name goes back to its previous value, keeping the name
                // consistent with the folder, which was not moved.
                femodel.ModelName.Value = (string)femodel.ModelName.GetOldValue;
            }
        }
        /// <summary>
        /// Update the Folder path in ChildModel property
        /// </summary>
        /// <param name="femodeldata"></param>
        /// <param name="newModelName"></param>
        private static void UpdateChildrenModelFolder(ObservableCollection<FEDataModel> femodeldata, string newModelName)
        {
            var root = Container.Resolve<Root>("Root");
            foreach (var item in femodeldata)
            {
                var currentModel = GetParentFEDataModel(item, root);
                string currentDirectory = currentModel.ModelFolder.Value;
                // This keeps the child's own last folder segment; newModelName is not used to
                // build the path here and is only passed on in the recursion.
                string newName = item.ModelFolder.Value.Substring(item.ModelFolder.Value.LastIndexOf('\\') + 1);
                // The child's folder becomes its parent's folder plus the child's segment. For
                // example, parent "C:\Jobs\B" and child "...\A\C1" give "C:\Jobs\B\C1".
                item.ModelFolder.Value = currentDirectory + "\\" + newName;

                // further update the all ChildModel property
                if (item.Children.Any())
                {
                    // Recursion goes depth-first, so every descendant is re-based after its own
                    // parent has been updated.
                    UpdateChildrenModelFolder(item.Children, newModelName);
                }
            }
        }

        /// <summary>
        /// checks model name already exists.
        /// </summary>
        /// <param name="newModelName">the new load case patch name.</param>
        /// <param name="feDataModelToRename">the fe model to rename.</param>
        /// <returns>true if already exist.</returns>
        public static bool CheckModelNameAlreadyExists(string newModelName, FEDataModel feDataModelToRename)
        {
            var root = Container.Resolve<Root>("Root");
            var femodel = root.FEModel;

            if (feDataModelToRename.FEModelType.Value != Csrs.Common.CommonEntities.Enumeration.ModelType.WingTankModel)
            {
                // For non-wing-tank models, only top-level models are compared, and null entries
                // are skipped; children may repeat a top-level name.
                var matchingFEModels = femodel.FEDataModels.Where(x => x != null && !(x.ParentId.Value > 0) && string.Equals(x.ModelName.Value, newModelName.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
                return matchingFEModels.Count > 0;
            }
            else
            {
                // For wing tank models, the check is scoped to the tree under the root parent, so
                // the same name can exist in another tree.
                var allFeCont = GetGlobalModel(feDataModelToRename);
                List<FEDataModel> lstChildModels = new List<FEDataModel>();
                GetAllFEDataModels(allFeCont, lstChildModels);
                var matchingFEModels = lstChildModels.Where(x => string.Equals(x.ModelName.Value, newModelName.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
                return matchingFEModels.Count > 0;
            }
        }

        /// <summary>
        /// Renames the fe model.
        /// </summary>
        /// <param name="feModelToRename">The fe model to rename.</param>
        /// <param name="newModelName">New name of the model.</param>
        /// <returns>true if the model was renamed successfully.</returns>
        public static bool RenameFeModel(FEDataModel feModelToRename, string newModelName)
        {
            // If the parent is blocked, the method still returns true after the message, so
            // callers cannot tell from the return value that nothing was renamed.
            if (ChildModelActiveCheck(feModelToRename))
            {
                // Parent model rename is blocked while any child model is active.
                IDialogService _dialogService = CsrsFrameworkHelper.ResolveContainerObject<IDialogService>();
                _dialogService.ShowMessageBox("Model Rename", "Parent model cannot be renamed when child model is active.", MessageBoxButton.OK, MessageBoxImage.Information);
                return true;
            }

            // First rename the model's files.
            RenameModelName(feModelToRename, newModelName);

            // Second rename folders and directories.
            RenameDirectory(feModelToRename, newModelName);

            // Lastly update the model name.
            feModelToRename.ModelName.Value = newModelName;

            return true;
        }
    }
}
