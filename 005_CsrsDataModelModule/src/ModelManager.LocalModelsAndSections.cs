/*
 * Static helpers on the shared model, most of them reaching it by resolving the "Root" entity from
 * the Unity container, that do four jobs. They copy manual loading-condition lists for an analysis
 * type, and find or create the local-loads entry of the activated FE model. They pick frames lying
 * inside that model's X range, and add or remove section models on the longitudinal modeling
 * model. The last helper clears validation errors whose keys name a deleted section. Section
 * creation reads the highest existing section ID before assigning a new one, so sections must be
 * added through it to keep IDs distinct.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Enums;
using Csrs.DataModelEntities.Model;
using Csrs.Modeler;
using Csrs.Stage2.Common;
using Microsoft.Practices.Unity;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Easy way to Clone without Mistakes
        /// </summary>
        static ObservableCollectionExtention<TaskItem> GetOTManualLoadingCondtn(ObservableCollectionExtention<TaskItem> GlobalOTManualLoadingCondtns, string AnalysisType)
        {
            // Builds a new TaskItem per source item rather than reusing the source objects; an
            // empty source gives an empty collection.
            var OTManualLoadingCondtns = new ObservableCollectionExtention<TaskItem>();
            foreach (var item in GlobalOTManualLoadingCondtns)
            {
                var OTManualLoadCondition = new TaskItem();
                OTManualLoadCondition.SelectedCondition = item.SelectedCondition;
                OTManualLoadCondition.AbrevText = item.AbrevText;
                // The analysis type is compared as a string against the enum names, so restoring
                // force is kept only for Strength or Fatigue and forced to false for every other
                // type.
                if (AnalysisType == LDCSAnalysisType.Strength.ToString() || AnalysisType == LDCSAnalysisType.Fatigue.ToString())
                    OTManualLoadCondition.IncludeRestoringForce = item.IncludeRestoringForce;
                else
                    OTManualLoadCondition.IncludeRestoringForce = false;
                OTManualLoadingCondtns.Add(OTManualLoadCondition);
            }
            return OTManualLoadingCondtns;
        }

        /// <summary>
        /// Easy way to Clone without Mistakes
        /// </summary>
        static ObservableCollectionExtention<TaskItem> GetBCManualLoadingCondtn(ObservableCollectionExtention<TaskItem> GlobalBCManualLoadingCondtns, string AnalysisType)
        {
            var BCManualLoadingCondtns = new ObservableCollectionExtention<TaskItem>();
            foreach (var item in GlobalBCManualLoadingCondtns)
            {
                var BCManualLoadingCondtn = new TaskItem();
                BCManualLoadingCondtn.SelectedCondition = item.SelectedCondition;
                BCManualLoadingCondtn.AbrevText = item.AbrevText;
                if (AnalysisType == LDCSAnalysisType.Strength.ToString() || AnalysisType == LDCSAnalysisType.Fatigue.ToString())
                    BCManualLoadingCondtn.IncludeRestoringForce = item.IncludeRestoringForce;
                else
                    BCManualLoadingCondtn.IncludeRestoringForce = false;
                // Unlike the OT copy, BC items also carry ClassNotation across.
                BCManualLoadingCondtn.ClassNotation = item.ClassNotation;
                BCManualLoadingCondtns.Add(BCManualLoadingCondtn);
            }
            return BCManualLoadingCondtns;
        }

        /// <summary>
        /// Returns a newly constructed LoadCaseControlModel that is not added to the root's
        /// collections here.
        /// </summary>
        public static LoadCaseControlModel ResetLoadCaseDataModel(int ModelID)
        {
            var loadCondtn = UnityContainerExtensions.Resolve<DataModel.Entities.Root>(Container, "Root").LDCSModel.LoadCaseControlDataModels.Where(p => p.ModelId.Value == ModelID).FirstOrDefault();
            loadCondtn = new LoadCaseControlModel();
            return loadCondtn;
        }

        static ObservableCollection<LocalLoadsModel> GetLocalLoadsDataModel()
        {
            // Returns the live collection held by Root, so anything added to it becomes part of
            // the shared model.
            return UnityContainerExtensions.Resolve<DataModel.Entities.Root>(Container, "Root").LocalLoadsModel.LocalLoads;
        }

        public static LocalLoadsModel GetLocalLoadsModel()
        {
            FEDataModel model = GetActivatedFEModel();
            LocalLoadsModel locallLoad = null;
            // The lookup runs only on a non-empty collection; otherwise locallLoad stays null and
            // the creation branch below runs.
            if (GetLocalLoadsDataModel().Count > 0)
            {
                locallLoad = GetLocalLoadsDataModel().Where(p => p.ModelID == model.ModelId.Value).FirstOrDefault();
            }
            // When no entry matches the activated model, one is created with that model's ID and
            // stored in Root, so a second call finds it. With no activated model and an empty
            // collection, null is returned.
            if (GetLocalLoadsDataModel().Count <= 0 || locallLoad == null)
            {
                if (model != null)
                {
                    locallLoad = new LocalLoadsModel() { ModelID = model.ModelId.Value };
                    UnityContainerExtensions.Resolve<DataModel.Entities.Root>(Container, "Root").LocalLoadsModel.LocalLoads.Add(locallLoad);
                }
            }
            return locallLoad;
        }

        public static bool CheckLocalModelFrames()
        {
            bool isFramePresent = false;
            FEDataModel model = GetActivatedFEModel();
            // xMxRange holds XMin and xMnRange holds XMax, so the test below is XMin < distance <
            // XMax.
            float xMxRange = model.XMin.Value;
            float xMnRange = model.XMax.Value;
            List<FramePropertyDataModel> framList = GetFramePropertiesDataModelsForActive_FEModel();
            // Bounds are strict and distances are rounded to two decimals first; with XMin 10, a
            // frame at 10.004 rounds to 10.0 and is excluded.
            isFramePresent = framList.Any(p => Math.Round(p.FrameDistance, 2) > xMxRange && Math.Round(p.FrameDistance, 2) < xMnRange);
            return isFramePresent;
        }

        public static List<int> GetLocalModelFrames()
        {
            List<int> LocalFrameNo = new List<int>();
            FEDataModel model = GetActivatedFEModel();
            // XMin and XMax are divided by 1000 and rounded to two decimals before comparing; XMin
            // 12340 becomes 12.34.
            double xMxRange = Math.Round((double)(model.XMin.Value / 1000f), 2);
            double xMnRange = Math.Round((double)(model.XMax.Value / 1000f), 2);
            List<FramePropertyDataModel> framList = GetFramePropertiesDataModelsForActive_FEModel();
            foreach (var frm in framList)
            {
                // Null entries in the frame list are skipped.
                if (frm != null)
                {
                    double XRange = Math.Round(frm.FrameDistance, 2);
                    // Strictly between the bounds: with a lower bound of 12.34, a frame at 12.341
                    // rounds to 12.34 and is not added.
                    if (XRange > xMxRange && XRange < xMnRange)
                    { LocalFrameNo.Add(frm.FrameNumber); }
                }
            }
            return LocalFrameNo;
        }

        public static string CreateSectionModel(string secName, bool IsMidShipSection)
        {
            int counter = -1;
            LongModelinglModel lModel = GetLongModelingModel();

            // Seeds the static SectionModel.m_id with the highest existing SectionID before
            // SetSectionID assigns the new one. With no sections, m_id is left unchanged.
            if (lModel.SectionList.Count > 0)
            {
                SectionModel.m_id = lModel.SectionList.Max(p => p.SectionID.Value);
            }

            SectionModel sModel = new SectionModel();
            sModel.Parent = lModel;
            sModel.NodeIndex = 0;
            sModel.SetSectionID();
            sModel.IsMidShipSection.Value = IsMidShipSection;
            // Every child list starts empty so later code can add to them without null checks.
            sModel.GeometryList = new ObservableCollectionExtention<GeometryModel>();
            sModel.StiffenerGroupList = new List<StiffenerModel>();
            sModel.GlobalEdgeList = new List<Csrs.DataModel.Entities.Edge>();
            sModel.GlobalNodeList = new List<Node>();
            sModel.StiffenersList = new List<StiffenerProperty>();
            sModel.StrakeList = new List<StrakeModel>();
            sModel.EppList = new List<EPPModel>();
            sModel.CompartmentList = new List<CompartmentModel>();
            // Read after SetSectionID so it holds the newly assigned ID.
            counter = sModel.SectionID.Value;

            // The count is checked before the new section is added, so only the first section gets
            // the frame-based name. For later ones, secName "Sec" with ID 5 gives "Sec4".
            if (lModel.SectionList.Count >= 1)
                sModel.SectionName.Value = secName + (counter - 1).ToString();
            else
                sModel.SectionName.Value = "Fr<" + sModel.FrameNo.Value.ToString() + "+" + sModel.NodeIndex.ToString() + ">mm";

            lModel.SectionList.Add(sModel);
            // The caller receives "ID,Name", e.g. "5,Sec4".
            return counter.ToString() + "," + sModel.SectionName.Value;
        }

        public static string DeleteSectionModel(int _secID)
        {
            string sectionName = string.Empty;
            LongModelinglModel lModel = GetLongModelingModel();
            if (lModel.SectionList.Count > 0)
            {
                // SingleOrDefault throws if two sections share the ID.
                SectionModel sModel = lModel.SectionList.SingleOrDefault(p => p.SectionID.Value == _secID);
                sectionName = sModel.SectionName.Value;
                lModel.SectionList.Remove(sModel);
                AssessmentModel aModel = Container.Resolve<Root>("Root").AssessmentModel;
                if (aModel.SectionCollection.Count > 0)
                {
                    // The matching assessment section is removed only when it has no ViewResults;
                    // one holding results stays in the collection.
                    AssessmentSectionModel asModel = aModel.SectionCollection.SingleOrDefault(p => p.SectionID.Value == _secID && p.ViewResults.Count == 0);
                    if (asModel != null)
                    {
                        aModel.SectionCollection.Remove(asModel);
                    }
                }

            }
            // Empty when there were no sections to search.
            return sectionName;
        }

        public static bool DeleteAssessmentSectionalErrors(int _secID)
        {
            bool isDone = false;
            try
            {
                // Nothing is removed for a non-positive ID or an empty error list.
                if (_secID > 0 && ValidationManager.ErrorList.Count != 0)
                {
                    // If any error has an empty message, no errors are removed at all.
                    if (!ValidationManager.ErrorList.Any(a => string.IsNullOrEmpty(a.ErrorMessage)))
                    {
                        IEnumerable<CsrsValidationError> ErrorsToRemove = ValidationManager.ErrorList.Where(error => !string.IsNullOrEmpty(error.ErrorMessage));
                        if (ErrorsToRemove != null)
                        {
                            // Selects errors whose Key contains "Sec" followed by the ID, e.g.
                            // "Sec3" for ID 3.
                            IEnumerable<CsrsValidationError> Errors = ErrorsToRemove.Where(p => p.Key.Contains("Sec" + _secID.ToString()));
                            ValidationManager.RemoveError(Errors);
                            // Set once RemoveError returns, even when no key matched.
                            isDone = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged rather than rethrown, and the method then returns false.
                CsrsFrameworkHelper.Log(ex, EnumCategory.Error, EnumPriority.High);
            }

            return isDone;
        }
    }
}
