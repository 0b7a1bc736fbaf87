using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        public static HatchCoverLoadsModel GetHatchCoverLoadModel()
        {
            // Lookup key is the first hatch's referenced object id, so only Hatches[0] decides
            // which stored model is returned; a vessel with no hatches throws here.
            var model = Modeler.globalFEDataModel;
            HatchCoverLoadsModel hatchCoverLoadsModel = null;
            if (Modeler.FHCLModels.Count > 0)
            {
                hatchCoverLoadsModel = Modeler.FHCLModels.Where(x => x.FHCModelID == model.VesselStructure.Hatches[0].OriginalObjectRef?.Id).FirstOrDefault();
            }
            // Falls back to creating defaults both when the list is empty and when no stored model
            // matches the first hatch.
            if (Modeler.FHCLModels.Count <= 0 || hatchCoverLoadsModel == null)
            {
                // With no active model, null is returned and nothing is registered.
                if (model != null)
                {
                    hatchCoverLoadsModel = new HatchCoverLoadsModel();
                    UpdateLoadTypChecklist(hatchCoverLoadsModel, Convert.ToInt32(GetRefPoints(model.VesselStructure.Hatches[0])));
                    UpdateIsprojectCheck(hatchCoverLoadsModel, false);
                    // The new model is added to the root's collection so later calls find it
                    // instead of rebuilding defaults.
                    Modeler.resolver.Resolve<Root>("Root").FHCLModels.Add(hatchCoverLoadsModel);
                }
            }
            return hatchCoverLoadsModel;
        }

        public static LDCSModel GetGlobalLDCSModel()
        {
            return GetLDCSModel(Modeler.resolver.Resolve<Root>("Root"));
        }

        /// <summary>
        /// Gets the load patterns and load cases of the global model for the given analysis type
        /// </summary>  
        /// <param name="analysisType">name of the analysis type</param>  
        /// <returns>the load patterns mapped to their load cases</returns> 
        public static Dictionary<ObservableCollectionExtention<LoadPattern>, ObservableCollectionExtention<LoadCase>> GetLoadCaseModelByAnalysisType(string analysisType)
        {
            var model = Modeler.globalFEDataModel;
            Dictionary<ObservableCollectionExtention<LoadPattern>, ObservableCollectionExtention<LoadCase>> keyValuePairs =
                            new Dictionary<ObservableCollectionExtention<LoadPattern>,
                                ObservableCollectionExtention<LoadCase>>();
            var globalModel = GetLDCSModel(model);
            // Picks the LDCS data model whose vessel matches the global model's owner; if none
            // matches, item is null and either branch below throws.
            var item = Modeler.LDCSDataModels.Where(x => x.vesselID == globalModel.OwnerID).FirstOrDefault();
            // Any other analysis type returns an empty dictionary rather than failing.
            if (analysisType == LDCSAnalysisType.GenLocAnalysis.ToString())
            {
                keyValuePairs.Add(item.genLocSTLoadpatternList,
                                item.genLocSTLoadcaseList);
            }
            else if (analysisType == LDCSAnalysisType.StLocAnalysis.ToString())
            {
                keyValuePairs.Add(item.stLocSTLoadpatternList,
                                item.stLocSTLoadcaseList);
            }
            return keyValuePairs;
        }
    }
}
