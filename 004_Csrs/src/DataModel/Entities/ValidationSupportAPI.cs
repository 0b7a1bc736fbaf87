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
            // Every lookup resolves the shared Root from the container, so each call reflects the
            // current project state rather than a cached copy.
            var csrsRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            List<FEDataModel> allModels = new List<FEDataModel>();
            GetAllFEDataModels(csrsRoot.FEModelBag, allModels);
            // Only the first activated model in depth-first order is returned; models without a
            // Record are skipped, and null comes back when none is activated.
            var activatedFEModelData = allModels.FirstOrDefault(fe => fe.Record != null && fe.Record.IsActivated);
            return activatedFEModelData;
        }

        public static FramePropertyModel GetFramePropertiesModel()
        {
            var csrsRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // A null collection is replaced with an empty one here so callers can filter it
            // without a null check; this mutates the shared Root.
            if (csrsRoot.FramePropertyModel.FramePropertyModels == null)
            {
                csrsRoot.FramePropertyModel.FramePropertyModels = new ObservableCollection<FramePropertyDataModel>();
            }
            return csrsRoot.FramePropertyModel;
        }

        public static List<FramePropertyDataModel> GetFramePropertiesDataModelsForActive_FEModel()
        {
            var frameProModel = GetFramePropertiesModel();
            // GetActivatedFEModel is called once per element, and throws if no model is activated,
            // even when the collection is empty it is not called.
            return frameProModel.FramePropertyModels.Where(x => x.ProjectID == GetActivatedFEModel().RecordRoot.ProjectID).ToList();
        }

        public static ObservableCollectionExtention<TankDefinition> GetActiveTankDefinitions()
        {
            // Throws if no FE model is activated, because RecordRoot is read from a null result.
            var activeModelID = GetActivatedFEModel().RecordRoot.ProjectID;
            var csrsRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // Tanks must both belong to the active model's project and be flagged active to be
            // included.
            var activeTanks = csrsRoot.TankDefinitionsBag.Where(item => item.RecordRoot.ProjectID == activeModelID && item.IsTankActive);

            var tankDefinitions = ConvertToObservableCollection<TankDefinition>(activeTanks);
            
            return tankDefinitions;
        }

        /// <summary>
        /// The constraint requires INotifyPropertyChanged so the items can be observed by the
        /// extension collection.
        /// </summary>
        public static ObservableCollectionExtention<T> ConvertToObservableCollection<T> (IEnumerable<T> original) where T : class, INotifyPropertyChanged
        {
            return new ObservableCollectionExtention<T>(original);
        }

        /// <summary>
        /// A null bag or null FEModel yields no entries rather than an error.
        /// </summary>
        private static void GetAllFEDataModels(FEModel feModel, List<FEDataModel> allModels)
        {
            if (feModel != null && feModel.FEDataModelBag != null)
            {
                foreach (var fe in feModel.FEDataModelBag)
                {
                    GetAllFEDataModels(fe, allModels);
                }
            }
        }

        /// <summary>
        /// Adds the node before its children, giving a pre-order walk; a null Children list is
        /// replaced with an empty one as a side effect.
        /// </summary>
        private static void GetAllFEDataModels(FEDataModel feDataModel, List<FEDataModel> allModels)
        {
            allModels.Add(feDataModel);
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
