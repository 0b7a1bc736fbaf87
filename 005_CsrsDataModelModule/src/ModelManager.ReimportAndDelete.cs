/*
 * Removes data tied to finite-element models from the Root object resolved from the container
 * under the name "Root". The two re-import methods run on the application dispatcher, take the
 * activated model's id, and pass it as a one-element list to a chain of Delete and Clear helpers.
 * Each helper filters one Root collection by model id and removes the matches. DeleteModel gathers
 * the model and all its child models and runs its own chain, which removes frame properties for
 * good. It then deletes the model folder on disk, unlinks the model from its parent or from the
 * top-level list, and drops its import info entries.
 */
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
        /// Clears the activated model's analysis data so the model can be imported again.
        /// Dispatcher.Invoke runs the work synchronously on the UI thread, so the method returns
        /// only after all helpers finish, and an exception from them reaches the caller. The return
        /// value is always true. Unlike the local re-import, it also removes element attributes,
        /// panel buckling, yielding, openings, boundary conditions and hull-girder targets.
        /// </summary>
        public static bool Re_ImportFEModel()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(() =>
            {
                FEDataModel fEDataModel = GetActivatedFEModel();

                // Every helper takes a list of ids; here it holds only the activated model's id,
                // so a model with id 7 gives [7].
                List<int> modelIdsTodelete = new List<int>() { fEDataModel.ModelId.Value };

                ClearModelErrors(modelIdsTodelete);
                DeleteElementAttributesModel(modelIdsTodelete);
                DeletePanelsBuckling(modelIdsTodelete);
                DeleteYielding(modelIdsTodelete);
                DeletePanelsOpenings(modelIdsTodelete);
                DeleteBoundaryConditions(modelIdsTodelete);
                DeleteHullgirderTargets(modelIdsTodelete);
                DeleteHullgirdeLoads(modelIdsTodelete);
                DeleteSolution(modelIdsTodelete);
                DeletePanels(modelIdsTodelete);
                // Passing true keeps the frame properties for the re-import.
                DeleteFrameproperties(modelIdsTodelete, true);
                // This passes the same re-import flag as the frame property call above, while
                // DeleteModel passes false.
                DeleteLoadCaseEntitiesForFEDataModel(modelIdsTodelete, true);
                // The global re-import only clears the column buckling results, while the local
                // re-import and DeleteModel delete the column buckling data.
                ClearColumnBucklingResults(modelIdsTodelete);
                ClearFineMeshScreeningResults(modelIdsTodelete);
            }));
            return true;
        }

        /// <summary>
        /// The local re-import clears a narrower set: errors, hull-girder loads, solutions, panels
        /// and the column buckling model, while keeping frame properties. It also runs
        /// synchronously on the dispatcher and always returns true.
        /// </summary>
        public static bool Re_ImportFELocalModel()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(() =>
            {
                FEDataModel fEDataModel = GetActivatedFEModel();

                List<int> modelIdsTodelete = new List<int>() { fEDataModel.ModelId.Value };

                ClearModelErrors(modelIdsTodelete);
                DeleteHullgirdeLoads(modelIdsTodelete);
                DeleteSolution(modelIdsTodelete);
                DeletePanels(modelIdsTodelete);
                DeleteFrameproperties(modelIdsTodelete, true);
                DeleteColumnBucklingModel(modelIdsTodelete);
                ClearFineMeshScreeningResults(modelIdsTodelete);
            }));
            return true;
        }

        /// <summary>
        /// Removes every validation error whose ModelId is in the list from ValidationManager. A
        /// null or empty list returns at once and changes nothing.
        /// </summary>
        public static void ClearModelErrors(List<int> listOfModelIdsToDelete)
        {
            if (listOfModelIdsToDelete == null || listOfModelIdsToDelete.Count == 0)
            {
                return;
            }
            // The matches are copied into a new collection first, so RemoveError does not change
            // ErrorList while the query over it is still being enumerated.
            System.Collections.ObjectModel.ObservableCollection<CsrsValidationError> list = new System.Collections.ObjectModel.ObservableCollection<CsrsValidationError>(ValidationManager.ErrorList.Where(x => listOfModelIdsToDelete.Contains(x.ModelId)));
            if (list != null)
            {
                foreach (CsrsValidationError err in list)
                {
                    ValidationManager.RemoveError(err);
                }
            }
        }

        /// <summary>
        /// Deletes the Solution subfolder of the activated model's folder, with all its contents,
        /// if that folder exists.
        /// </summary>
        private static void DeleteSolutionFolder()
        {
            var solution_folder_path = string.Format(@"{0}\Solution", GetAbsolutePath_ModelFolder(GetActivatedFEModel()));

            try
            {
                if (Directory.Exists(solution_folder_path))
                {
                    Directory.Delete(solution_folder_path, true);
                }
            }
            catch (Exception)
            {
                // Any exception from the existence check or the recursive delete is logged under
                // code GP0002 and not rethrown, so the caller carries on.
                CsrsException csrsException = new CsrsException("GP0002", "Solution folder Could not be deleted.");
                csrsException.Log();
            }
        }
        /// <summary>
        /// Deletes the model.
        /// </summary>
        public static void DeleteModel(FEDataModel deleteModel)
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // A null result is treated as a top-level model held in root.FEModel.FEDataModels.
            // Otherwise the result is the owner whose Children hold the model (see the removal
            // below).
            FEDataModel fEDataModel = GetParentFEDataModel(deleteModel, root);

            bool deleteStatus = false;
            var deleteChildModels = new List<FEDataModel>();
            // GetAllChildModels fills deleteChildModels with the child models of deleteModel,
            // which the code below appends after the model's own id.
            GetAllChildModels(deleteModel, deleteChildModels);
            var listOfModelIdsToDelete = deleteChildModels.Select(x => x.ModelId.Value).ToList();
            // This list starts with the model being deleted, followed by its child models.
            var modelIdsToDelete = new List<int>() { deleteModel.ModelId.Value };
            // For model 3 with children 4 and 5, the ids become [3, 4, 5], so every helper below
            // also clears the children's data.
            if (deleteChildModels.Count > 0)
            {
                var deleteEditModels = deleteChildModels;
                if (deleteEditModels != null && deleteEditModels.Count() > 0)
                {
                    foreach (var item in deleteEditModels)
                    {
                        modelIdsToDelete.Add(item.ModelId.Value);
                    }
                }
            }
            // The validation errors are cleared before the entity collections, while the model ids
            // still resolve.
            ClearModelErrors(modelIdsToDelete);
            DeletePanelsOpenings(modelIdsToDelete);
            DeleteBoundaryConditions(modelIdsToDelete);
            DeleteHullgirderTargets(modelIdsToDelete);
            DeleteHullgirdeLoads(modelIdsToDelete);
            DeleteSolution(modelIdsToDelete);
            DeletePanels(modelIdsToDelete);
            // No flag is passed, so the default false applies and frame properties are removed
            // here, unlike in both re-imports.
            DeleteFrameproperties(modelIdsToDelete);
            DeleteLoadCaseEntitiesForFEDataModel(modelIdsToDelete, false);
            DeleteFineMeshScreeningModel(modelIdsToDelete);
            DeleteColumnBucklingModel(modelIdsToDelete);
            // The model's folder (the project folder followed by the model's own folder).
            DeletePhysicalModelFolder(GetAbsolutePath_ModelFolder(deleteModel));
            // deleteStatus records whether Remove found the model in the collection it was looked
            // up in.
            if (fEDataModel == null)
            {
                deleteStatus = root.FEModel.FEDataModels.Remove(deleteModel);
            }
            else
            {
                deleteStatus = fEDataModel.Children.Remove(deleteModel);
            }

            // Import info entries of the model and of all its children are removed. ToList
            // materialises them first, so the collection is not changed while it is being
            // enumerated.
            var deleteImportInfo = root.FEModel.FEModel_ImportModelInfoCollectionItems.Where(x => modelIdsToDelete.Contains(x.ModelId)).ToList();
            foreach (var item in deleteImportInfo)
            {
                var status = root.FEModel.FEModel_ImportModelInfoCollectionItems.Remove(item);
            }
        }


        /// <summary>
        /// Deletes the Boundary Conditions.
        /// </summary>
        private static void DeleteBoundaryConditions(List<int> modelIds)
        {
            var deleteModelIds = modelIds;

            // Each helper resolves Root itself, so it can be called alone with any id list.
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // If the collection is null, nothing is removed and no error is raised.
            if (root.BoundaryConditionsModel.BoundaryConditionsDataModel != null)
            {
                // ToList materialises the matching entries before removal, so Remove does not
                // alter the sequence the query is still reading. For ids [3, 4], every boundary
                // condition with ModelId 3 or 4 is removed.
                List<BoundaryConditionsDataModel> deleteBoundaryConditions = root.BoundaryConditionsModel.BoundaryConditionsDataModel.Where(x => deleteModelIds.Contains(x.ModelId)).ToList();
                foreach (var item in deleteBoundaryConditions)
                {
                    var deleteStatus = root.BoundaryConditionsModel.BoundaryConditionsDataModel.Remove(item);
                }
            }
        }

        /// <summary>
        /// Removes frame property entries whose ProjectID is in the id list. When isRemport is
        /// true, the matches are still collected but nothing is removed, which is how both
        /// re-imports keep them.
        /// </summary>
        private static void DeleteFrameproperties(List<int> modelIds, bool isRemport = false)
        {
            List<int> deleteModelIds = modelIds;

            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.FramePropertyModel.FramePropertyDataModels != null)
            {
                // The matches are materialised before any removal; a re-import keeps them.
                List<FramePropertyDataModel> deleteframePropertyDataModels = root.FramePropertyModel.FramePropertyDataModels.Where(x => deleteModelIds.Contains(x.ProjectID)).ToList();
                if (!isRemport)
                {
                    foreach (var item in deleteframePropertyDataModels)
                    {
                        root.FramePropertyModel.FramePropertyDataModels.Remove(item);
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
            if (root.HullGirderTargetsModel.ProjectHullGirderTargets != null)
            {
                // Targets are matched on the value of their ModelId against the id list, then
                // removed one by one from the same collection.
                List<ActiveHullGirderTargets> deleteHullgirderTargets = root.HullGirderTargetsModel.ProjectHullGirderTargets.Where(x => deleteModelIds.Contains(x.ModelId.Value)).ToList();
                foreach (var item in deleteHullgirderTargets)
                {
                    var deleteStatus = root.HullGirderTargetsModel.ProjectHullGirderTargets.Remove(item);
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
            if (root.HullGirderLoadsModel.HullGirderLoads != null)
            {
                // Hull-girder loads follow the same pattern: match on the ModelId value,
                // materialise, then remove each match.
                List<HullGirderLoadItem> deleteHullgirderLoads = root.HullGirderLoadsModel.HullGirderLoads.Where(x => deleteModelIds.Contains(x.ModelId.Value)).ToList();
                foreach (var item in deleteHullgirderLoads)
                {
                    var deleteStatus = root.HullGirderLoadsModel.HullGirderLoads.Remove(item);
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
            if (root.SolutionModel.SolutionDataModels != null)
            {
                // Solutions match on ModelID. With ids [3, 4], the solutions of both models are
                // removed in one pass.
                List<SolutionDataModel> deleteSolution = root.SolutionModel.SolutionDataModels.Where(x => deleteModelIds.Contains(x.ModelID)).ToList();

                foreach (var item in deleteSolution)
                {
                    var deleteStatus = root.SolutionModel.SolutionDataModels.Remove(item);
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
            if (root.PanelOpeningModel.PanelDefinitionItems != null)
            {
                // Panel definitions are matched on their ModelId value. Both re-imports and
                // DeleteModel call this right after DeleteSolution.
                List<PanelDefinitionItem> deletePanel = root.PanelOpeningModel.PanelDefinitionItems.Where(x => deleteModelIds.Contains(x.ModelId.Value)).ToList();

                foreach (var item in deletePanel)
                {
                    var deleteStatus = root.PanelOpeningModel.PanelDefinitionItems.Remove(item);
                }
            }
        }
    }
}
