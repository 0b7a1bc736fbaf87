using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Modeler;
using Csrs.DataModelEntities.Model.Stage2Model.SolutionModel;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using Csrs.Common.Validation;
using System.IO;
using System.Linq;
using Csrs.Common.Base;
using System;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Runs the whole clear-and-import sequence synchronously on the UI dispatcher, so this
        /// call returns only after the import has run. It always returns true; failures inside are
        /// not reflected in the result.
        /// </summary>
        public static bool Re_ImportFEModel()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(() =>
            {
                FEDataModel fEDataModel = GetSelectedModel();

                // The selected model row itself is kept. Only data keyed to its id is cleared, and
                // the same id list is then handed to ImportModelData so the fresh import attaches
                // to it.
                List<int> modelIdsTodelete = new List<int>() { fEDataModel.FEDataModelRowId };

                ClearModelErrors(modelIdsTodelete);
                DeleteElementAttributes(modelIdsTodelete);
                DeletePanelBuckling(modelIdsTodelete);
                DeleteYielding(modelIdsTodelete);
                DeleteOpeningDefinitions(modelIdsTodelete);
                DeleteBoundaryConditions(modelIdsTodelete);
                DeleteHullgirderTargets(modelIdsTodelete);
                DeleteHullgirdeLoads(modelIdsTodelete);
                DeleteSolution(modelIdsTodelete);
                DeletePanels(modelIdsTodelete);
                DeleteNeutralFaxisDefinition(modelIdsTodelete);
                // Runs between the hull girder deletions above and the frame property deletion
                // below. Moving it changes which state the later steps see.
                SkipHullGirderTargetDependency();
                // Passing true sends frame properties through DeleteHullsuperstructureFp rather
                // than removing them directly from FramesCollection.
                DeleteFrameproperties(modelIdsTodelete, true);
                DeleteDensityDefinition(modelIdsTodelete);
                DeleteLoadCaseDefinition(modelIdsTodelete, true);
                DeleteDisplacementDefinition(modelIdsTodelete);
                DeleteQuestionareDefinition(modelIdsTodelete, true);
                DeleteGridItems(modelIdsTodelete, true);
                DeleteObjectsCreatedByUser();
                // The global re-import passes true here, while the local re-import and DeleteModel
                // pass false.
                ClearColumnBuckling(fEDataModel, true);
                ClearFineMesh(fEDataModel);
                ImportModelData(modelIdsTodelete);
            }));
            return true;
        }

        /// <summary>
        /// A local model clears a smaller set than the global re-import. It adds the main-mast,
        /// sample-mast and local-axes data, and leaves out element attributes, buckling, yielding,
        /// openings, boundary conditions, targets and the other definition sets.
        /// </summary>
        public static bool Re_ImportFELocalModel()
        {
            // Blocks the caller until the UI thread has finished the whole sequence. The return
            // value is always true.
            System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(() =>
            {
                FEDataModel fEDataModel = GetSelectedModel();

                List<int> modelIdsTodelete = new List<int>() { fEDataModel.FEDataModelRowId };

                ClearModelErrors(modelIdsTodelete);
                DeleteHullgirdeLoads(modelIdsTodelete);
                DeleteSolution(modelIdsTodelete);
                DeletePanels(modelIdsTodelete);
                DeleteHullsuperstructureFdAtMainMast(modelIdsTodelete);
                SkipHullGirderTargetDependency();
                DeleteFrameproperties(modelIdsTodelete, true);
                DeleteHullsuperstructureFdAtSampleMast(modelIdsTodelete);
                DeleteLocalAxesDefinition(modelIdsTodelete);
                DeleteObjectsCreatedByUser();
                ClearColumnBuckling(fEDataModel, false);
                ClearFineMesh(fEDataModel);
                ImportModelData(modelIdsTodelete);
            }));
            return true;
        }

        public static void ClearModelErrors(List<int> listOfModelIdsToDelete)
        {
            if (listOfModelIdsToDelete == null || listOfModelIdsToDelete.Count == 0)
            {
                return;
            }
            // Matching errors are copied into a new collection first, so removing them does not
            // change the sequence being enumerated.
            System.Collections.ObjectModel.ObservableCollection<CsrsValidationError> list = new System.Collections.ObjectModel.ObservableCollection<CsrsValidationError>(CsrsValidationManager.GetAllValidationErrors().Where(x => listOfModelIdsToDelete.Contains(x.ModelId)));
            if (list != null)
            {
                foreach (CsrsValidationError err in list)
                {
                    ValidationErrorManager.RemoveErrors(err.Id);
                }
            }
        }

        /// <summary>
        /// A failure to delete the folder is reported through the local exception handler and not
        /// rethrown, so callers continue either way.
        /// </summary>
        private static void DeleteSolutionFolder()
        {
            var solution_folder_path = string.Format(@"{0}\Solution", CsrsDirectoryManager.GetCsrsLibraryFileDirectory(GetSelectedModel()));

            try
            {
                if (Directory.Exists(solution_folder_path))
                {
                    // Recursive delete removes every file and subfolder under Solution.
                    Directory.Delete(solution_folder_path, true);
                }
            }
            catch (Exception)
            {
                CsrsException csrsException = CsrsExceptionHelper.GetCsrsExceptionWithMessageCode("GP0002", "Solution folder Could not be deleted.");
                CsrsExceptionHandler.LocalExceptionHandle(csrsException);
            }
        }
        /// <summary>
        /// Deletes the model.
        /// </summary>
        public static void DeleteModel(FEDataModel deleteModel)
        {
            var deleteModel1 = deleteModel;
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // A null result is treated as a top-level model held in root.FEDataModelCollection.
            // Otherwise the result is the owner whose ChildFEDataModelCollection holds the model
            // (see the removal below).
            FEDataModel fEDataModel = GetFEDataModel(deleteModel1, root);

            bool deleteStatus = false;
            var deleteChildModels = new List<FEDataModel>();
            GetAllChildModels(deleteModel1, deleteChildModels);
            var listOfModelIdsToDelete = deleteChildModels.Select(x => x.FEDataModelRowId).ToList();
            // This list starts with the model being deleted. Only child models with IsSpecialModel
            // == false are added to it, so data of special child models is left in place.
            var listOfModelIdsToDelete1 = new List<int>() { deleteModel1.FEDataModelRowId };
            if (deleteChildModels.Count > 0)
            {
                var deleteEditModels = deleteChildModels.Where(x => x.IsSpecialModel == false);
                if (deleteEditModels != null && deleteEditModels.Count() > 0)
                {
                    foreach (var item in deleteEditModels)
                    {
                        listOfModelIdsToDelete1.Add(item.FEDataModelRowId);
                    }
                }
            }
            // The joint-set mapping and validation errors are cleared before the entity
            // collections, while the model ids still resolve.
            DeleteJointSetMappingForSelectedModel(listOfModelIdsToDelete1);
            ClearModelErrors(listOfModelIdsToDelete1);
            DeleteOpeningDefinitions(listOfModelIdsToDelete1);
            DeleteBoundaryConditions(listOfModelIdsToDelete1);
            DeleteHullgirderTargets(listOfModelIdsToDelete1);
            DeleteHullgirdeLoads(listOfModelIdsToDelete1);
            DeleteSolution(listOfModelIdsToDelete1);
            DeletePanels(listOfModelIdsToDelete1);
            DeleteNeutralFaxisDefinition(listOfModelIdsToDelete1);
            // Main-mast and sample-mast data exist only for mast models. They are removed before
            // and after the frame properties respectively, matching the order used by the local
            // re-import.
            if (deleteModel1.AdvanceInfo.ModelType == ModelType.MastModel)
            {
                DeleteHullsuperstructureFdAtMainMast(listOfModelIdsToDelete1);
            }
            DeleteFrameproperties(listOfModelIdsToDelete1);
            if (deleteModel1.AdvanceInfo.ModelType == ModelType.MastModel)
            {
                DeleteHullsuperstructureFdAtSampleMast(listOfModelIdsToDelete1);
            }
            DeleteDensityDefinition(listOfModelIdsToDelete1);
            DeleteLoadCaseDefinition(listOfModelIdsToDelete1, false);
            DeleteDisplacementDefinition(listOfModelIdsToDelete1);
            DeleteQuestionareDefinition(listOfModelIdsToDelete1, false);

            // Mast models own local axes definitions, and other models own grid items. Only one of
            // the two is cleared.
            if (deleteModel1.AdvanceInfo.ModelType == ModelType.MastModel)
            {
                DeleteLocalAxesDefinition(listOfModelIdsToDelete1);
            }
            else
            {
                DeleteGridItems(listOfModelIdsToDelete1, false);
            }
            DeleteFineMesh(deleteModel1);
            ClearColumnBuckling(deleteModel1, false);
            ClearFineMesh(deleteModel1);
            // The folder name is built from the project name followed by the model name, both
            // passed through GetFolderName.
            DeleteModelFolder(GetFolderName(root.ProjectInfo.ProjectName) + GetFolderName(deleteModel1.ModelName));
            // Only the deleted model is detached here. Its non-special children go with it as part
            // of its child collection, and their attached data was already removed through the id
            // list.
            if (fEDataModel == null)
            {
                deleteStatus = root.FEDataModelCollection.Remove(deleteModel1);
            }
            else
            {
                deleteStatus = fEDataModel.ChildFEDataModelCollection.Remove(deleteModel1);
            }

            // General import info is removed last, for every id in the list, including the edit
            // child models.
            var deleteImportInfo = root.GeneralModelInfoCollection.Where(x => listOfModelIdsToDelete1.Contains(x.FEDataModelRowId)).ToList();
            foreach (var item in deleteImportInfo)
            {
                var status = root.GeneralModelInfoCollection.Remove(item);
            }
        }


        /// <summary>
        /// Deletes the Boundary Conditions.
        /// </summary>
        private static void DeleteBoundaryConditions(List<int> modelIds)
        {
            var deleteModelIds = modelIds;

            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.BoundaryConditionsCollection != null)
            {
                // Each item must have a non-null FEDataModel, or this filter throws. The ToList
                // snapshot lets the loop below remove items from the source collection.
                List<BoundaryConditionsDataModel> deleteBoundaryConditions = root.BoundaryConditionsCollection.Where(x => deleteModelIds.Contains(x.FEDataModel.FEDataModelRowId)).ToList();
                foreach (var item in deleteBoundaryConditions)
                {
                    var deleteStatus = root.BoundaryConditionsCollection.Remove(item);
                }
            }
        }

        private static void DeleteFrameproperties(List<int> modelIds, bool isRemport = false)
        {
            List<int> deleteModelIds = modelIds;

            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.FramesCollection != null)
            {
                // Same precondition: every frame needs a non-null FEDataModel. The matches are
                // materialised before any removal.
                List<FramePropertyDataModel> deleteframePropertyDataModels = root.FramesCollection.Where(x => deleteModelIds.Contains(x.FEDataModel.FEDataModelRowId)).ToList();
                if (isRemport)
                {
                    DeleteHullsuperstructureFp(deleteframePropertyDataModels, true, true);
                }
                else
                {
                    foreach (var item in deleteframePropertyDataModels)
                    {
                        root.FramesCollection.Remove(item);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the HullgirderTargets.
        /// </summary>
        private static void DeleteHullgirderTargets(List<int> modelIds)
        {
            var deleteModelIds = modelIds;

            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.HullGirderTargetCollection != null)
            {
                // Targets are snapshotted with ToList so that removing them does not break
                // enumeration.
                List<ActiveHullGirderTargets> deleteHullgirderTargets = root.HullGirderTargetCollection.Where(x => deleteModelIds.Contains(x.FEDataModel.FEDataModelRowId)).ToList();
                foreach (var item in deleteHullgirderTargets)
                {
                    var deleteStatus = root.HullGirderTargetCollection.Remove(item);
                }
            }
        }

        /// <summary>
        /// Deletes the HullgirdeLoads.
        /// </summary>
        private static void DeleteHullgirdeLoads(List<int> modelIds)
        {
            var deleteModelIds = modelIds;

            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.HullGirderLoading != null)
            {
                // HullGirderLoading items are filtered by the owning model's row id and copied out
                // before removal.
                List<HullGirderLoadItem> deleteHullgirderLoads = root.HullGirderLoading.Where(x => deleteModelIds.Contains(x.FEDataModel.FEDataModelRowId)).ToList();
                foreach (var item in deleteHullgirderLoads)
                {
                    var deleteStatus = root.HullGirderLoading.Remove(item);
                }
            }
        }

        /// <summary>
        /// Deletes the Solution.
        /// </summary>
        private static void DeleteSolution(List<int> modelIds)
        {
            var deleteModelIds = modelIds;
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.SolutionCollection != null)
            {
                // Solutions are copied out before removal. This clears only the in-memory
                // collection, not the Solution folder on disk.
                List<SolutionDataModel> deleteSolution = root.SolutionCollection.Where(x => deleteModelIds.Contains(x.FEDataModel.FEDataModelRowId)).ToList();

                foreach (var item in deleteSolution)
                {
                    var deleteStatus = root.SolutionCollection.Remove(item);
                }
            }
        }

        /// <summary>
        /// Deletes the Panels.
        /// </summary>
        private static void DeletePanels(List<int> modelIds)
        {
            var deleteModelIds = modelIds;

            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.PanelDefinitionCollection != null)
            {
                // Panel definitions are snapshotted so that removal does not invalidate the
                // enumeration. Each one needs a non-null FEDataModel.
                List<PanelDefinitionItem> deletePanel = root.PanelDefinitionCollection.Where(x => deleteModelIds.Contains(x.FEDataModel.FEDataModelRowId)).ToList();

                foreach (var item in deletePanel)
                {
                    var deleteStatus = root.PanelDefinitionCollection.Remove(item);
                }
            }
        }
    }
}
