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
            var OTManualLoadingCondtns = new ObservableCollectionExtention<TaskItem>();
            foreach (var item in GlobalOTManualLoadingCondtns)
            {
                // A new TaskItem is built for each entry, so editing the returned list does not
                // change the entries of the global list.
                var OTManualLoadCondition = new TaskItem();
                OTManualLoadCondition.SelectedCondition = item.SelectedCondition;
                OTManualLoadCondition.AbrevText = item.AbrevText;
                // Restoring force is copied only for the LCGL and LCCS analysis types; for any
                // other type the copy gets false, whatever the source entry holds.
                if (AnalysisType == LDCSAnalysisType.LCGL.ToString() || AnalysisType == LDCSAnalysisType.LCCS.ToString())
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
                // Same rule as the OT copy: restoring force is kept only for LCGL and LCCS,
                // otherwise false. ClassNotation is copied as well for BC conditions.
                if (AnalysisType == LDCSAnalysisType.LCGL.ToString() || AnalysisType == LDCSAnalysisType.LCCS.ToString())
                    BCManualLoadingCondtn.IncludeRestoringForce = item.IncludeRestoringForce;
                else
                    BCManualLoadingCondtn.IncludeRestoringForce = false;
                BCManualLoadingCondtn.ClassNotation = item.ClassNotation;
                BCManualLoadingCondtns.Add(BCManualLoadingCondtn);
            }
            return BCManualLoadingCondtns;
        }

        public static LoadCaseControlModel ResetLoadCaseDataModel(int ModelID)
        {
            var loadCondtn = UnityContainerExtensions.Resolve<DataModel.Entities.Root>(Container, "Root").LoadCases.Where(p => p.ModelID == ModelID).FirstOrDefault();
            // The returned model is a fresh instance. It is not stored in Root, and the entry
            // found above is not changed.
            loadCondtn = new LoadCaseControlModel();
            return loadCondtn;
        }

        static ObservableCollection<LocalLoadsModel> GetLocalLoadsDataModel()
        {
            ObservableCollection<LocalLoadsModel> llList = UnityContainerExtensions.Resolve<DataModel.Entities.Root>(Container, "Root").LocalLoads;
            return llList;
        }

        public static LocalLoadsModel GetLocalLoadsModel()
        {
            FEDataModel model = ModelerApplicationHelper.GetModel();
            LocalLoadsModel locallLoad = null;
            if (GetLocalLoadsDataModel().Count > 0)
            {
                locallLoad = GetLocalLoadsDataModel().Where(p => p.ModelID == model.stiffenedModelID).FirstOrDefault();
            }
            // When no set is found, a new one is added to Root's LocalLoads. If there is no
            // current model, null is returned.
            if (GetLocalLoadsDataModel().Count <= 0 || locallLoad == null)
            {
                if (model != null)
                {
                    locallLoad = new LocalLoadsModel() { ModelID = model.ModelID };
                    UnityContainerExtensions.Resolve<DataModel.Entities.Root>(Container, "Root").LocalLoads.Add(locallLoad);
                }
            }
            return locallLoad;
        }

        public static bool CheckLocalModelFrames()
        {
            bool isFramePresent = false;
            FEDataModel model = ModelerApplicationHelper.GetModel();
            float xMxRange = model.xmin;
            float xMnRange = model.xmax;
            List<FramePropertyDataModel> framList = ModelerWindowHelper.GetFramesList();
            // Only frames strictly between the model's xmin and xmax count. A frame lying exactly
            // on either end is not treated as inside.
            isFramePresent = framList.Any(p => Math.Round(p.XRange, 2) > xMxRange && Math.Round(p.XRange, 2) < xMnRange);
            return isFramePresent;
        }

        public static List<int> GetLocalModelFrames()
        {
            List<int> LocalFrameNo = new List<int>();
            FEDataModel model = ModelerApplicationHelper.GetModel();
            // The model bounds are divided by 1000 and rounded to two decimals before comparing
            // with the rounded frame positions. For example, xmin 12340 becomes 12.34.
            double xMxRange = Math.Round((double)(model.xmin / 1000f), 2);
            double xMnRange = Math.Round((double)(model.xmax / 1000f), 2);
            List<FramePropertyDataModel> framList = ModelerWindowHelper.GetFramesList();
            foreach (var frm in framList)
            {
                if (frm != null)
                {
                    double XRange = Math.Round(frm.XRange, 2);
                    // The bounds are exclusive, and null frames are skipped.
                    if (XRange > xMxRange && XRange < xMnRange)
                    { LocalFrameNo.Add(frm.Frame_No); }
                }
            }
            return LocalFrameNo;
        }

        public static string CreateSectionModel(string secName, bool IsMidShipSection)
        {
            int counter = -1;
            LongModelinglModel lModel = WorkSpaceManager.GetLondModels();

            if (lModel.Sections.Count > 0)
            {
                // The static id counter is seeded with the highest existing section Id before the
                // new section is built and initialized. The new Id is read back only after
                // Initialize.
                SectionModel.m_id = lModel.Sections.Max(p => p.Id);
            }

            SectionModel sModel = new SectionModel();
            sModel.Parent = lModel;
            sModel.NodeIndex = 0;
            sModel.Initialize();
            sModel.IsMidShip = IsMidShipSection;
            sModel.StanderedSecDimensions = new BindingList<KeyValuePair<string, double>>();
            sModel.stiffenerLibCol = new List<StiffenerModel>();
            sModel.EdgeModelCol = new List<Csrs.DataModel.Entities.Edge>();
            sModel.Nodes = new List<Node>();
            sModel.errKeys = new ObservableCollection<string>();
            sModel.stiffenerPropertyCol = new List<StiffenerProperty>();
            sModel.StrackCol = new List<StrakeModel>();
            sModel.EppCol = new List<EPPModel>();
            sModel.CompartmentCol = new List<CompartmentModel>();
            sModel.TrackStiffnerStraks = new Dictionary<string, int>();
            counter = sModel.Id;

            // The name suffix is Id minus one. With secName "Sec" and Id 5, the name is "Sec4".
            // The first section gets a frame-based name instead.
            if (lModel.Sections.Count >= 1)
                sModel.SectionName = secName + (counter - 1).ToString();
            else
                sModel.SectionName = "Fr<" + sModel.Frames.Count.ToString() + "+" + sModel.NodeIndex.ToString() + ">mm";

            lModel.Sections.Add(sModel);
            // The result is "Id,Name", for example "5,Sec4", so a section name containing a comma
            // makes it ambiguous to split.
            return counter.ToString() + "," + sModel.SectionName;
        }

        public static string DeleteSectionModel(int _secID)
        {
            string sectionName = string.Empty;
            LongModelinglModel lModel = WorkSpaceManager.GetLondModels();
            if (lModel.Sections.Count > 0)
            {
                SectionModel sModel = lModel.Sections.SingleOrDefault(p => p.Id == _secID);
                sectionName = sModel.SectionName;
                lModel.Sections.Remove(sModel);
                AssessmentModel aModel = ModelerWindowHelper.GetAssessmentModel();
                if (aModel.AssessmentSec.Count > 0)
                {
                    // Only an assessment entry whose run is not done is removed. Entries with any
                    // other status stay in the list.
                    AssessmentSectionModel asModel = aModel.AssessmentSec.SingleOrDefault(p => p.secmID == _secID && p.analysisStatus == AssessmentSectionalRunStatus.AssessmentSectionaNotDone);
                    if (asModel != null)
                    {
                        aModel.AssessmentSec.Remove(asModel);
                    }
                }

                // Sectional results are deleted whether or not an assessment entry was removed.
                DeleteSectionalResults(_secID);
            }
            return sectionName;
        }

        public static bool DeleteAssessmentSectionalErrors(int _secID)
        {
            bool isDone = false;
            try
            {
                // Section ids of zero or below, or an empty error list, leave everything unchanged
                // and return false.
                if (_secID > 0 && ModelerApplication.SharedInstance.Resolve<IAssessmentSectionRuleService>().AssessmentSectionValidationErrors.Count != 0)
                {
                    // Nothing is removed if any error has an empty ErrorString.
                    if (!ModelerApplication.SharedInstance.Resolve<IAssessmentSectionRuleService>().AssessmentSectionValidationErrors.Any(a => string.IsNullOrEmpty(a.ErrorString)))
                    {
                        IEnumerable<CsrsValidationError> ErrorsToRemove = ModelerApplication.SharedInstance.Resolve<IAssessmentSectionRuleService>().AssessmentSectionValidationErrors.Where(error => !string.IsNullOrEmpty(error.ErrorString));
                        if (ErrorsToRemove != null)
                        {
                            // This is a substring match, so section 1 also matches keys containing
                            // "Sec10" or "Sec12".
                            IEnumerable<CsrsValidationError> Errors = ErrorsToRemove.Where(p => p.ErrorKey.Contains("Sec" + _secID.ToString()));
                            ModelerApplication.SharedInstance.Resolve<IAssessmentSectionRuleService>().AssessmentSectionValidationErrors.RemoveRange(Errors);
                            isDone = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged rather than thrown, and the method then returns false.
                Log(ex, EnumCategory.Error, EnumPriority.High);
            }

            return isDone;
        }
    }
}
