/*
 * Bundles one model's report options, one options object per report section, tied to the model
 * through ModelID. The constructor gives every section a fresh default object, so a new instance
 * has no null sections. FeModel, LoadsModel, FatigueAssessModel and StrengthAssessModel use the
 * plain ReportBaseModel; the other sections have their own option types. ID and HGLReportOptions
 * repeat ModelID and HGLOptions under the report charts' names and are kept out of the JSON.
 */
using Csrs.Common.Base;
using System;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportOptionsModel : BaseItem
    {
        /// <summary>
        /// There is no parameterless constructor, so every instance is created with a model id.
        /// </summary>
        public ReportOptionsModel(int modelID)
        {
            ModelID = modelID;
            BasicDataOptions = new ReportBasicDataOptions();
            FrameInfoOptions = new ReportFrameInfoOptions();
            TankInfoOptions = new ReportTankInfoOptions();
            ElemAttrOptions = new ReportElemAttributeOptions();
            LoadCaseOptions = new ReportLoadCaseModel();
            LocalLoadsOptions = new ReportLocalLoadsModel();
            BCOptions = new ReportBCModel();
            HGTOptions = new ReportHGTModel();
            HGLOptions = new ReportHGLModel();
            // Each section gets its own instance, so changing one ReportBaseModel section leaves
            // the others of the same type untouched.
            FeModel = new ReportBaseModel();
            LoadsModel = new ReportBaseModel();
            PnlAttributesModel = new ReportPanelAttributeOptions();
            YieldingModel = new ReportYieldingModel();
            PnlBucklingModel = new ReportPanelBucklingModel();
            ClmnBucklingModel = new ReportColumnBucklingModel();
            FMScrnModel = new ReportFMScreeningModel();
            FatigueAssessModel = new ReportBaseModel();
            StrengthAssessModel = new ReportBaseModel();
            FtScrnModel = new ReportFtScreeningModel();
            FatigueAssessEvaluationModel = new ReportFatigueAssessmentOptions();
        }

        /// <summary>
        /// ModelID can be changed after construction; the sections keep their content when it is.
        /// </summary>
        public int ModelID { get; set; }

        public ReportBasicDataOptions BasicDataOptions { get; set; }

        public ReportBaseModel FeModel { get; set; }

        public ReportFrameInfoOptions FrameInfoOptions { get; set; }

        public ReportTankInfoOptions TankInfoOptions { get; set; }

        public ReportElemAttributeOptions ElemAttrOptions { get; set; }

        public ReportBaseModel LoadsModel { get; set; }

        public ReportLoadCaseModel LoadCaseOptions { get; set; }

        public ReportLocalLoadsModel LocalLoadsOptions { get; set; }

        public ReportBCModel BCOptions { get; set; }

        public ReportHGTModel HGTOptions { get; set; }

        public ReportHGLModel HGLOptions { get; set; }

        public ReportBaseModel StrengthAssessModel { get; set; }

        public ReportPanelAttributeOptions PnlAttributesModel { get; set; }

        public ReportYieldingModel YieldingModel { get; set; }

        public ReportPanelBucklingModel PnlBucklingModel { get; set; }

        public ReportColumnBucklingModel ClmnBucklingModel { get; set; }

        public ReportFMScreeningModel FMScrnModel { get; set; }

        public ReportBaseModel FatigueAssessModel { get; set; }

        public ReportFtScreeningModel FtScrnModel { get; set; }

        public ReportFatigueAssessmentOptions FatigueAssessEvaluationModel { get; set; }
    
        /// <summary>The report charts' names: the model's id and the hull girder loads options.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ID => ModelID;
        /// <summary>
        /// Reads HGLOptions at the time of access, so it follows any later replacement of that
        /// section; it is skipped by Json.NET so the section is written once.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ReportHGLModel HGLReportOptions => HGLOptions;
}
}
