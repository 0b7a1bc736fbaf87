/*
 * Looks up data tied to the global finite-element model: the hatch cover load entry with a
 * matching model id, created and registered when none is found, and the load case control model.
 * That control model's strength or fatigue patterns and cases can also be returned as a dictionary
 * selected by analysis type name.
 */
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
        public static HatchCoverLoadsDataModel GetHatchCoverLoadModel()
        {
            var model = GetGlobalFEDataModel();
            HatchCoverLoadsDataModel hatchCoverLoadsModel = null;
            // The search runs only on a non-empty list; the next check covers both an empty list
            // and a list with no entry for this model.
            if (GetHatchCoverLoadsModel().Count > 0)
            {
                hatchCoverLoadsModel = GetHatchCoverLoadsModel().Where(x => x.FHCModelID == model.ModelId.Value).FirstOrDefault();
            }
            if (GetHatchCoverLoadsModel().Count <= 0 || hatchCoverLoadsModel == null)
            {
                if (model != null)
                {
                    // The new entry goes into the shared list returned by GetHatchCoverLoadsModel;
                    // with no global model nothing is created and null is returned.
                    hatchCoverLoadsModel = new HatchCoverLoadsDataModel();
                    GetHatchCoverLoadsModel().Add(hatchCoverLoadsModel);
                }
            }
            return hatchCoverLoadsModel;
        }

        public static LoadCaseControlModel GetGlobalLDCSModel()
        {
            return GetLDCSModel(GetGlobalFEDataModel());
        }

        /// <summary>
        /// Gets the load patterns and load cases of the global model for the given analysis type
        /// </summary>  
        /// <param name="analysisType">name of the analysis type</param>  
        /// <returns>the load patterns mapped to their load cases</returns> 
        public static Dictionary<ObservableCollectionExtention<LoadPattern>, ObservableCollectionExtention<LoadCase>> GetLoadCaseModelByAnalysisType(string analysisType)
        {
            var model = GetGlobalFEDataModel();
            Dictionary<ObservableCollectionExtention<LoadPattern>, ObservableCollectionExtention<LoadCase>> keyValuePairs =
                            new Dictionary<ObservableCollectionExtention<LoadPattern>,
                                ObservableCollectionExtention<LoadCase>>();
            var globalModel = GetLDCSModel(model);
            var item = globalModel;
            // analysisType is compared with enum member names, so "Fatigue" selects the fatigue
            // collections; any other string leaves the dictionary empty, giving callers zero or
            // one entry.
            if (analysisType == LDCSAnalysisType.Strength.ToString())
            {
                // Key and value are the control model's own collections, so edits through them
                // change that model.
                keyValuePairs.Add(item.LoadPatterns,
                                item.LoadCases);
            }
            else if (analysisType == LDCSAnalysisType.Fatigue.ToString())
            {
                keyValuePairs.Add(item.FatigueLoadPatterns,
                                item.FatigueLoadCases);
            }
            return keyValuePairs;
        }
    }
}
