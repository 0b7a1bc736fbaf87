/*
 * Static helpers that resolve the Root object from the framework container and read the parts that
 * validation needs. GetActivatedFEModel flattens the FE model tree depth first on every call and
 * returns the first activated node. The per-model queries filter frame properties and tanks by
 * that node's ModelId. Some helpers also fill in missing collections, so reading can change the
 * Root's data.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    public static class ValidationSupportAPI
    {
        public static FEDataModel GetActivatedFEModel()
        {
            var csrsRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            List<FEDataModel> allModels = new List<FEDataModel>();
            GetAllFEDataModels(csrsRoot.FEModel, allModels);
            // Returns null when no node is activated; if several are, the one met first in
            // parent-before-children order wins.
            return allModels.FirstOrDefault(fe => fe.IsActivated.Value);
        }

        public static FramePropertyModel GetFramePropertiesModel()
        {
            var csrsRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // A null list is replaced with an empty one, so callers can filter without a null
            // check.
            if (csrsRoot.FramePropertyModel.FramePropertyDataModels == null)
            {
                csrsRoot.FramePropertyModel.FramePropertyDataModels = new ObservableCollection<FramePropertyDataModel>();
            }
            return csrsRoot.FramePropertyModel;
        }

        public static List<FramePropertyDataModel> GetFramePropertiesDataModelsForActive_FEModel()
        {
            var frameProModel = GetFramePropertiesModel();
            // Needs an activated FE model; the predicate calls GetActivatedFEModel for each item,
            // walking the whole tree again each time.
            return frameProModel.FramePropertyDataModels.Where(x => x.ProjectID == GetActivatedFEModel().ModelId.Value).ToList();
        }

        public static ObservableCollectionExtention<TankDefinition> GetActiveTankDefinitions()
        {
            var activeModelID = GetActivatedFEModel().ModelId.Value;
            var csrsRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // Keeps only tanks that belong to the active model and are also flagged active.
            var activeTanks = csrsRoot.TankDetectionModel.TankDefinitions.Where(item => item.ProjectID == activeModelID && item.IsTankActive);

            var tankDefinitions = ConvertToObservableCollection<TankDefinition>(activeTanks);
            
            return tankDefinitions;
        }

        /// <summary>
        /// The constraint requires INotifyPropertyChanged so the items can be observed by the
        /// extension collection.
        /// </summary>
        /// <summary>
        /// The hull girder targets of the project.
        /// </summary>
        public static HullGirderTargetsModel GetHullGirderTargetsModel()
        {
            return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").HullGirderTargetsModel;
        }

        /// <summary>
        /// The panel (task) an error of the model modelName is shown under: the model's display name.
        /// </summary>
        public static string GetPanelId(string modelName)
        {
            return CsrsFrameworkHelper.GetLocalizedDisplayNameForModel(modelName);
        }

        /// <summary>
        /// Used by GetActiveTankDefinitions to turn its filtered query into the collection type
        /// callers bind to.
        /// </summary>
        public static ObservableCollectionExtention<T> ConvertToObservableCollection<T> (IEnumerable<T> original) where T : class, INotifyPropertyChanged
        {
            return new ObservableCollectionExtention<T>(original);
        }

        private static void GetAllFEDataModels(FEModel feModel, List<FEDataModel> allModels)
        {
            // A null FEModel or a null list adds nothing; each top-level data model starts its own
            // subtree walk.
            if (feModel != null && feModel.FEDataModels != null)
            {
                foreach (var fe in feModel.FEDataModels)
                {
                    GetAllFEDataModels(fe, allModels);
                }
            }
        }

        private static void GetAllFEDataModels(FEDataModel feDataModel, List<FEDataModel> allModels)
        {
            // The node is added before its children, giving pre-order, which decides which
            // activated node GetActivatedFEModel finds first.
            allModels.Add(feDataModel);
            // Missing Children are replaced with an empty collection, so the walk writes to the
            // tree it reads.
            if (feDataModel.Children == null)
            {
                feDataModel.Children = new ObservableCollection<FEDataModel>();
            }
            foreach (var child in feDataModel.Children)
            {
                GetAllFEDataModels(child, allModels);
            }
        }
    }
}
