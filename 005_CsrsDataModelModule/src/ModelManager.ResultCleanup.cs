/*
 * Holds static ModelManager helpers that remove per-model analysis data from the shared Root
 * object resolved from the container, plus accessors for project paths, stiffeners and frame
 * properties. Each Delete helper filters one Root collection by model id into a ToList snapshot,
 * then removes every match from that collection. The Clear helpers instead pass the matched
 * entries, with a named top-level folder of the activated FE model's group tree, to removal
 * helpers, so an activated model must exist when they run. The fatigue helper only changes node
 * status in that tree.
 */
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
        /// Matches column buckling data on ModelID and hands each of its columns, with the "Beam
        /// Column Group" folder, to RemoveColumnBucklingCalcData; the matched data objects stay in
        /// the collection until DeleteColumnBucklingModel runs. If no folder has that text,
        /// FirstOrDefault yields null and null is passed on.
        /// </summary>
        private static void ClearColumnBucklingResults(List<int> modelIds)
        {
            // Clear the Column buckling Results
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.ColumnBucklingModel.ColumnBucklingData != null)
            {
                // List.Contains is used for matching, so duplicate ids in modelIds add nothing and
                // an empty list matches no entry.
                List<ColumnBucklingData> colBkLst = root.ColumnBucklingModel.ColumnBucklingData.Where(x => modelIds.Contains(x.ModelID)).ToList();

                GroupNodeModel colBkFolder = GetActivatedFEModel().GroupDataInfo.GroupTreeItems.FirstOrDefault((p) =>
                           p.DisplayText.Equals("Beam Column Group"));

                foreach (ColumnBucklingData temp in colBkLst)
                {
                    // Iterating a ToList copy of Columns keeps the loop valid even if the removal
                    // helper alters Columns.
                    temp.Columns.ToList().ForEach(x => RemoveColumnBucklingCalcData(colBkFolder, x));
                }
            }
        }
        private static void DeleteColumnBucklingModel(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.ColumnBucklingModel.ColumnBucklingData != null)
            {
                // The ToList snapshot is needed because removing from the collection while
                // enumerating the live Where query would throw a collection-modified
                // InvalidOperationException.
                var lstColBuckwithModelid = root.ColumnBucklingModel.ColumnBucklingData.Where(x => modelIds.Contains(x.ModelID)).ToList();
                foreach (ColumnBucklingData temp in lstColBuckwithModelid)
                {
                    root.ColumnBucklingModel.ColumnBucklingData.Remove(temp);
                }
            }
        }
        /// <summary>
        /// Looks only at the "Fatigue Screening" folder of the activated FE model and sets EXCEED
        /// status on each FatigueFMSubStructure found two levels below it, whatever the ids passed
        /// in.
        /// </summary>
        private static void ClearFatigueScreeningModel(List<int> modelIds)
        {
            GroupNodeModel fatigueScreeningFolder = GetActivatedFEModel().GroupDataInfo.GroupTreeItems.FirstOrDefault((p) => p.DisplayText.Equals("Fatigue Screening"));
           
            if (fatigueScreeningFolder != null)
            {
                if (fatigueScreeningFolder.GroupTreeItems != null)
                {
                    List<FatigueFMSubStructure> fatigueSubStructures = new List<FatigueFMSubStructure>();
                    // SelectMany flattens the grandchildren; for example, a folder with two
                    // children holding three items each yields six items, of which only the
                    // FatigueFMSubStructure ones are kept.
                    fatigueSubStructures = fatigueScreeningFolder.GroupTreeItems.SelectMany(tmpParentItem => tmpParentItem.GroupTreeItems, (tmpParentItem, tmpItem) => new { tmpParentItem, tmpItem })
                    .Where(a => a.tmpItem is FatigueFMSubStructure).Select(a => a.tmpItem as FatigueFMSubStructure).ToList();
                    foreach (FatigueFMSubStructure fatigueSubStructure in fatigueSubStructures)
                    {
                        if (fatigueSubStructure != null)
                        {
                            fatigueSubStructure.NodeStatus = GroupTreeNodeStatus.EXCEED;
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Same pattern as the column buckling clear, but the folder lookup uses First, so it
        /// throws InvalidOperationException when screening data exists and no top-level "Fine Mesh
        /// Screening" folder does.
        /// </summary>
        private static void ClearFineMeshScreeningResults(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.FineMeshScreeningModel.StrFMScreening != null)
            {
                List<StrengthFineMeshScreening> lstFineStrickMeshScreening = root.FineMeshScreeningModel.StrFMScreening.Where(x => modelIds.Contains(x.ModelId)).ToList();

                GroupNodeModel lstFineMeshFolder =
                    GetActivatedFEModel().GroupDataInfo.GroupTreeItems.First((node) => node.DisplayText == "Fine Mesh Screening");

                foreach (StrengthFineMeshScreening temp in lstFineStrickMeshScreening)
                {
                    // Each structure of a matched screening entry goes to
                    // RemoveFineMeshScreeningCalcData; the entry itself is removed separately by
                    // DeleteFineMeshScreeningModel.
                    temp.StrengthFMStructures.ToList().ForEach(x => RemoveFineMeshScreeningCalcData(lstFineMeshFolder, x));
                }
            }
        }

        private static void DeleteFineMeshScreeningModel(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.FineMeshScreeningModel.StrFMScreening != null)
            {
                // Snapshot first so that the removal loop below does not modify the collection
                // being enumerated.
                List<StrengthFineMeshScreening> lstFineStrickMeshScreening = root.FineMeshScreeningModel.StrFMScreening.Where(x => modelIds.Contains(x.ModelId)).ToList();

                foreach (StrengthFineMeshScreening temp in lstFineStrickMeshScreening)
                {
                    root.FineMeshScreeningModel.StrFMScreening.Remove(temp);
                }
            }
        }

        private static void DeleteElementAttributesModel(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.ElementAttributesModel.ElemAttrDataModels != null)
            {
                // Element attribute entries are matched on ModelId and removed one by one from the
                // snapshot.
                List<ElementAttributesDataModel> lstelementattributes = root.ElementAttributesModel.ElemAttrDataModels.Where(x => modelIds.Contains(x.ModelId)).ToList();

                foreach (ElementAttributesDataModel temp in lstelementattributes)
                {
                    root.ElementAttributesModel.ElemAttrDataModels.Remove(temp);
                }
            }
        }

        private static void DeletePanelsBuckling(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.PanelBucklingModel.PanelBucklingDataRepo != null)
            {
                // Panel buckling items are matched on ModelId and removed one by one from the
                // snapshot.
                List<PanelBucklingDataItem> lstPanelBucklingdata = root.PanelBucklingModel.PanelBucklingDataRepo.Where(x => modelIds.Contains(x.ModelId)).ToList();

                foreach (PanelBucklingDataItem temp in lstPanelBucklingdata)
                {
                    root.PanelBucklingModel.PanelBucklingDataRepo.Remove(temp);
                }
            }
        }

        private static void DeletePanelsOpenings(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.OpeningDefinitionModel.OpeningDefinitionDataRepo != null)
            {
                // ModelId is nullable here and read with .Value, so every opening item must carry
                // a ModelId or the filter throws InvalidOperationException.
                List<OpeningDefinitionDataItem> lstPanelBucklingdata = root.OpeningDefinitionModel.OpeningDefinitionDataRepo.Where(x => modelIds.Contains(x.ModelId.Value)).ToList();

                foreach (OpeningDefinitionDataItem temp in lstPanelBucklingdata)
                {
                    root.OpeningDefinitionModel.OpeningDefinitionDataRepo.Remove(temp);
                }
            }
        }
        private static void DeleteYielding(List<int> modelIds)
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.YieldingEvaluationModel.YieldingInputs != null)
            {
                // As with openings, each yielding input needs a non-null ModelId for this filter
                // to run.
                List<YieldingEvaluation> lstYieldingResults = root.YieldingEvaluationModel.YieldingInputs.Where(x => modelIds.Contains(x.ModelId.Value)).ToList();

                foreach (YieldingEvaluation temp in lstYieldingResults)
                {
                    root.YieldingEvaluationModel.YieldingInputs.Remove(temp);
                }
            }
        }

        /// <summary>
        /// Fills a list via GetAllFEDataModels starting from feDataModel and returns true when any
        /// entry has the activated model's ModelId; it returns false when no model is activated.
        /// </summary>
        public static bool IsAnyModelActivated(FEDataModel feDataModel)
        {

            List<FEDataModel> feDataModelList = new List<FEDataModel>();
            GetAllFEDataModels(feDataModel, feDataModelList);
            bool isLock = false;
            var activatedmodel = GetActivatedFEModel();
            if (activatedmodel != null)
            {
                // Comparison is by ModelId value, not by reference, so a different object with the
                // same id also counts as activated.
                isLock = feDataModelList.Any(x => x.ModelId.Value == activatedmodel.ModelId.Value);
            }

            return isLock;
        }

        #endregion

        #region  Public Functions        
        public static string GetAbsolutePathFor_ModelFolder(FEDataModel feDataModel)
        {
            return GetAbsolutePath_ModelFolder(feDataModel);
        }
        /// <summary>
        /// Builds the verification folder path under the activated model's folder, suffixed with
        /// the year of the applied rule version.
        /// </summary>
        public static string GetVerificationFolderPath()
        {
            string projectPath = ModelManager.GetAbsolutePathFor_ModelFolder(GetActivatedFEModel());
            ProjectModel projectObjModel = Container.Resolve<Root>("Root").ProjectModel;
            string result = string.Empty;

            string targetRuleVersion = "";
            // Rule versions not listed leave targetRuleVersion empty, which keeps the folder name
            // without a suffix.
            switch (projectObjModel.RuleVersionApplied.Value)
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

            // Trim strips separators from both ends of the path. Example: a project path of
            // "C:\Proj\Model\" becomes "C:\Proj\Model\" plus VERIFICATON_FOLDER_NAME, and with
            // July_2020 applied the next line appends "_2020".
            result = projectPath.Trim(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + VERIFICATON_FOLDER_NAME;
            if (targetRuleVersion != "") result = projectPath.Trim(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + VERIFICATON_FOLDER_NAME + "_" + targetRuleVersion;
            return result;
        }
        /// <summary>
        /// Returns a new collection built from ProjectStiffeners, so adding to or removing from the
        /// result does not change ProjectStiffeners itself.
        /// </summary>
        public static ObservableCollection<StiffenersModel> GetProjectStiffeners()
        {
            var root = Container.Resolve<Root>("Root");
            return new ObservableCollection<StiffenersModel>(ProjectStiffeners);
        }

        /// <summary>
        /// Appends rather than replaces. The cast through object succeeds only when StiffList is
        /// actually an ObservableCollectionExtention&lt;StiffenersModel&gt;; any other
        /// ObservableCollection throws InvalidCastException.
        /// </summary>
        public static void SetProjectStiffeners(ObservableCollection<StiffenersModel> StiffList)
        {
            var root = Container.Resolve<Root>("Root");
            ProjectStiffeners.AddRange((ObservableCollectionExtention<StiffenersModel>)(object)StiffList);
        }

        /// <summary>
        /// Creates an empty FramePropertyDataModels collection on first access, so callers can add
        /// to it without checking for null.
        /// </summary>
        public static FramePropertyModel GetFramePropertiesModel()
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (root.FramePropertyModel.FramePropertyDataModels == null)
                root.FramePropertyModel.FramePropertyDataModels = new ObservableCollection<FramePropertyDataModel>();

            return root.FramePropertyModel;
        }
        #endregion
    }
}
