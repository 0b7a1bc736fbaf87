namespace Csrs.DataModelModule
{
    #region Using directives.

    using Csrs.Common;
    using Csrs.Common.Base; 
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.StructuralObjects;
    using Csrs.DataModel;
    using Csrs.DataModel.Entities;
    using Csrs.DataModelEntities;
    using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Unity;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Xml.Linq;
    #endregion
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        #region  Private Delegate Event

        /// <summary>
        /// Clears calculated results but keeps the ColumnBucklingData entries.
        /// DeleteColumnBucklingModel removes the entries themselves.
        /// </summary>
        private static void ClearColumnBucklingResults(List<int> modelIds)
        {
            // Clear the Column buckling Results
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // A null collection means nothing was ever stored, so the method does nothing. An
            // empty modelIds also matches nothing.
            if (root.dataModelManager.ColumnBucklingData != null)
            {
                // The matches are copied with ToList, so the source collection may change while
                // they are processed.
                List<ColumnBucklingData> colBkLst = root.dataModelManager.ColumnBucklingData.Where(x => modelIds.Contains(x.FeModelID)).ToList();

                // The folder is looked up by its display text in the activated model, not in the
                // models being cleared. It may be null if absent.
                GroupNodeModel colBkFolder = DataModelUtils.GetActivatedModelfe().ProjectModel.DesignChecksModel.FirstOrDefault((p) =>
                           p.Text.Equals("Beam Column Group"));

                foreach (ColumnBucklingData temp in colBkLst)
                {
                    // Each column definition is copied before iteration so that
                    // RemoveColumnBucklingCalcData can alter the definitions without breaking the
                    // loop.
                    temp.ColumnDefinition.ToList().ForEach(x => RemoveColumnBucklingCalcData(colBkFolder, x));
                }
            }
        }
        private static void DeleteColumnBucklingModel(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.dataModelManager.ColumnBucklingData != null)
            {
                // The matches are materialised first, because removing from ColumnBucklingData
                // while enumerating the Where query would invalidate the enumerator. The delete
                // methods below follow the same pattern.
                var lstColBuckwithModelid = root.dataModelManager.ColumnBucklingData.Where(x => modelIds.Contains(x.FeModelID)).ToList();
                foreach (ColumnBucklingData temp in lstColBuckwithModelid)
                {
                    root.dataModelManager.ColumnBucklingData.Remove(temp);
                }
            }
        }
        /// <summary>
        /// Resets the screening values of every fatigue sub-structure in the activated model's
        /// "Fatigue Screening" folder. modelIds is not used, so other models' entries are not
        /// singled out.
        /// </summary>
        private static void ClearFatigueScreeningModel(List<int> modelIds)
        {
            // Throws if no model is activated. A missing folder is tolerated and makes this a
            // no-op.
            GroupNodeModel fatigueScreeningFolder = DataModelUtils.GetActivatedModelfe().ProjectModel.DesignChecksModel.FirstOrDefault((p) => p.Text.Equals("Fatigue Screening"));
           
            if (fatigueScreeningFolder != null)
            {
                if (fatigueScreeningFolder.Children != null)
                {
                    List<FatigueFMSubStructure> fatigueSubStructures = new List<FatigueFMSubStructure>();
                    // This flattens grandchildren only: the folder's children are groups, and
                    // their children may be FatigueFMSubStructure. Deeper nodes are not reached. A
                    // null Children on any group would throw here.
                    fatigueSubStructures = fatigueScreeningFolder.Children.SelectMany(tmpParentItem => tmpParentItem.Children, (tmpParentItem, tmpItem) => new { tmpParentItem, tmpItem })
                    .Where(a => a.tmpItem is FatigueFMSubStructure).Select(a => a.tmpItem as FatigueFMSubStructure).ToList();
                    foreach (FatigueFMSubStructure fatigueSubStructure in fatigueSubStructures)
                    {
                        if (fatigueSubStructure != null)
                        {
                            fatigueSubStructure.ScreeningLSF.Value = null;
                            fatigueSubStructure.ScreeningPI.Value = null;
                            fatigueSubStructure.ScreeningLightStress.Value = null;
                            fatigueSubStructure.ScreeningReferenceStress.Value = null;
                            fatigueSubStructure.ScreeningMaximumStress.Value = null;
                            fatigueSubStructure.ScreeningMinimumStress.Value = null;
                            fatigueSubStructure.ScreeningS_dynamic.Value = null;
                           
                            // Cleared screening is marked EXCEED rather than a neutral state, so
                            // every sub-structure shows as failing until it is rescreened.
                            fatigueSubStructure.ScreeningNodeStatus = GroupTreeNodeStatus.EXCEED;
                        }
                    }
                }
            }
            
        }

        private static void ClearFineMeshScreeningResults(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.dataModelManager.StrengthFineMeshScreening != null)
            {
                List<StrengthFineMeshScreening> lstFineStrickMeshScreening = root.dataModelManager.StrengthFineMeshScreening.Where(x => modelIds.Contains(x.FeModelID)).ToList();

                // First throws when the "Fine Mesh Screening" folder is absent. The FirstOrDefault
                // used for the beam-column folder would instead pass null to
                // RemoveFineMeshScreeningCalcData.
                GroupNodeModel lstFineMeshFolder =
                    DataModelUtils.GetActivatedModelfe().ProjectModel.DesignChecksModel.First((node) => node.Text == "Fine Mesh Screening");

                foreach (StrengthFineMeshScreening temp in lstFineStrickMeshScreening)
                {
                    temp.FMSubstructures.ToList().ForEach(x => RemoveFineMeshScreeningCalcData(lstFineMeshFolder, x));
                }
            }
        }

        private static void DeleteFineMeshScreeningModel(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.dataModelManager.StrengthFineMeshScreening != null)
            {
                List<StrengthFineMeshScreening> lstFineStrickMeshScreening = root.dataModelManager.StrengthFineMeshScreening.Where(x => modelIds.Contains(x.FeModelID)).ToList();

                foreach (StrengthFineMeshScreening temp in lstFineStrickMeshScreening)
                {
                    root.dataModelManager.StrengthFineMeshScreening.Remove(temp);
                }
            }
        }

        private static void DeleteElementAttributesModel(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.dataModelManager.ElementAttributes != null)
            {
                List<ElementAttributesDataModel> lstelementattributes = root.dataModelManager.ElementAttributes.Where(x => modelIds.Contains(x.FeModelID)).ToList();

                foreach (ElementAttributesDataModel temp in lstelementattributes)
                {
                    root.dataModelManager.ElementAttributes.Remove(temp);
                }
            }
        }

        private static void DeletePanelsBuckling(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.dataModelManager.PanelBucklingData != null)
            {
                List<PanelBucklingDataItem> lstPanelBucklingdata = root.dataModelManager.PanelBucklingData.Where(x => modelIds.Contains(x.FeModelID)).ToList();

                foreach (PanelBucklingDataItem temp in lstPanelBucklingdata)
                {
                    root.dataModelManager.PanelBucklingData.Remove(temp);
                }
            }
        }

        private static void DeletePanelsOpenings(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.dataModelManager.OpeningDefinitionData != null)
            {
                List<OpeningDefinitionDataItem> lstPanelBucklingdata = root.dataModelManager.OpeningDefinitionData.Where(x => modelIds.Contains(x.FeModelID)).ToList();

                foreach (OpeningDefinitionDataItem temp in lstPanelBucklingdata)
                {
                    root.dataModelManager.OpeningDefinitionData.Remove(temp);
                }
            }
        }
        private static void DeleteYielding(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.dataModelManager.YieldingResults != null)
            {
                List<YieldingEvaluation> lstYieldingResults = root.dataModelManager.YieldingResults.Where(x => modelIds.Contains(x.FeModelID)).ToList();

                foreach (YieldingEvaluation temp in lstYieldingResults)
                {
                    root.dataModelManager.YieldingResults.Remove(temp);
                }
            }
        }

        /// <summary>
        /// True when the activated model is feDataModel itself or any model nested under it, as
        /// collected by FlattenFeDataModel. False when no model is activated.
        /// </summary>
        public static bool IsAnyModelActivated(FEDataModel feDataModel)
        {

            List<FEDataModel> feDataModelList = new List<FEDataModel>();
            FlattenFeDataModel(feDataModel, feDataModelList);
            bool isLock = false;
            var activatedmodel = DataModelUtils.GetActivatedModelfe();
            if (activatedmodel != null)
            {
                // Models are matched by Id, not by reference, so a different instance with the
                // same Id counts as activated.
                isLock = feDataModelList.Any(x => x.ModelId.Value == activatedmodel.Id);
            }

            return isLock;
        }

        #endregion

        #region  Public Functions        
        public static string GetAbsolutePathFor_ModelFolder(FEDataModel feDataModel)
        {
            return DataModelUtils.GetAbsolutePathFor_ModelFolder(feDataModel);
        }
        /// <summary>
        /// Builds the verification folder path under the activated model's folder, suffixed with
        /// the project's target rule version.
        /// </summary>
        public static string GetVerificationFolderPath()
        {
            string projectPath = ModelManager.GetAbsolutePathFor_ModelFolder(DataModelUtils.GetActivatedModelfe());
            ProjectModel projectObjModel = DataModelUtils.loadprojectInfo();
            string result = string.Empty;

            string targetRuleVersion = "";
            // Only V2017 to V2024 map to a year string. A new enum member falls through with an
            // empty string and silently drops the suffix.
            switch (projectObjModel.ProjectInfo.TargetRuleVersion)
            {
                case EnumRuleVersions.July_2017: targetRuleVersion = "2017"; break;
                case EnumRuleVersions.July_2018: targetRuleVersion = "2018"; break;
                case EnumRuleVersions.July_2019: targetRuleVersion = "2019"; break;
                case EnumRuleVersions.July_2020: targetRuleVersion = "2020"; break;
                case EnumRuleVersions.July_2021: targetRuleVersion = "2021"; break;
                case EnumRuleVersions.July_2022: targetRuleVersion = "2022"; break;
                case EnumRuleVersions.July_2023: targetRuleVersion = "2023"; break;
                case EnumRuleVersions.July_2024: targetRuleVersion = "2024"; break;
            }

            // Without a recognised rule version the folder is the bare VERIFICATON_FOLDER_NAME
            // under the model folder. Example: path "C:\P\M\" trims to "C:\P\M", then becomes
            // "C:\P\M\" plus the folder name.
            result = projectPath.Trim(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + VERIFICATON_FOLDER_NAME;
            // A known version adds an underscore suffix, so V2021 gives the folder name followed
            // by "_2021". Any other enum value keeps the unsuffixed path from the line above.
            if (targetRuleVersion != "") result = projectPath.Trim(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + VERIFICATON_FOLDER_NAME + "_" + targetRuleVersion;
            return result;
        }
        public static ObservableCollection<StiffenersModel> GetProjectStiffeners()
        {
            var root = EntityContainer.Instance.Resolve<Root>("Root");
            return root.StiffenersDefCollec.ToStiffenerModelsObservableCollection();
        }

        public static void SetProjectStiffeners(ObservableCollection<StiffenersModel> StiffList)
        {
            var root = EntityContainer.Instance.Resolve<Root>("Root");
            // This cast succeeds only if the caller passes an ObservableCollectionExtention
            // instance. A plain ObservableCollection throws InvalidCastException. The items are
            // appended, not substituted, so existing stiffeners stay.
            root.StiffenersDefCollec.AddRange((ObservableCollectionExtention<StiffenersModel>)(object)StiffList);
        }

        public static FramePropertyModel GetFramePropertiesModel()
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // FrameProperties is created lazily so that callers can always add to it without a
            // null check.
            if (root.FramePropertyModel.FrameProperties == null)
                root.FramePropertyModel.FrameProperties = new ObservableCollection<FramePropertyDataModel>();

            return root.FramePropertyModel;
        }
        #endregion
    }
}
