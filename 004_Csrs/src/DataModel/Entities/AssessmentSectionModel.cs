using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.ValidationRules;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using static Csrs.DataModelEntities.Model.ModelEnum;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class is to store the section wise analysis.
    /// </summary>
    public class AssessmentSectionModel : BaseItem
    {
        #region Member Variables

        /// <summary>
        /// This member variable is to store the section ID.
        /// </summary>
        private DataAttribute<Int32> m_sectionID;

        /// <summary>
        /// This member variable is to store analysis information
        /// </summary>
        private ObservableCollectionExtention<AnalysisInfo> m_analysisInfo;

       /// <summary>
        /// Used to Store the View all Results Display
        /// </summary>
        private Dictionary<AnalysisType, BaseItem> m_viewResults;

        #endregion

        #region Constructor

        /// <summary>
        /// This function is the Ctor of the class.
        /// </summary>
        public AssessmentSectionModel()
        {
            // Only the section ID is a registered attribute. The collections below are plain
            // fields, so they take no part in attribute validation.
            m_sectionID = RegisterNewProperty<Int32>(nameof(SectionID),
                ValidateData);

            // The analysis info starts as null rather than empty. Whoever builds the section must
            // assign a collection before adding analyses.
            m_analysisInfo = null;

            m_viewResults = null;
        }

        #endregion

        #region Methods

        #region Properties

        /// <summary>
        /// This property is to get or set the Section ID.
        /// </summary>
        public DataAttribute<Int32> SectionID
        {
            get { return m_sectionID; }
            set { m_sectionID = value; }
        }

        /// <summary>
        /// This property is to get or set Analysis Info
        /// </summary>
        public ObservableCollectionExtention<AnalysisInfo> AnalysisInfo
        {
            get { return m_analysisInfo; }
            set { m_analysisInfo = value; }
        }

        /// <summary>
        /// The results of the section's assessments by kind; the permissible shear stress assessment's are the
        /// section's hull girder results (SectionModel.HGmodel, made when the section has none).
        /// </summary>
        [JsonIgnore]
        public Dictionary<AnalysisType, BaseItem> Options
        {
            get
            {
                var results = m_viewResults ?? (m_viewResults = new Dictionary<AnalysisType, BaseItem>());
                SectionModel section = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").LongModelinglModel?.GetSection(SectionID.Value);
                if (section != null)
                    results[AnalysisType.PermissibleShearStress] = section.HGmodel ?? (section.HGmodel = new HullGirderResultsModel());
                return results;
            }
        }

        /// <summary>The assessment of the section of the given id (a new one when the assessment holds none).</summary>
        public static AssessmentSectionModel GetAssessmentSection(int sectionId)
        {
            var model = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").AssessmentModel?.SectionCollection?.FirstOrDefault(p => p.SectionID.Value == sectionId);
            if (model == null)
            {
                model = new AssessmentSectionModel();
                model.SectionID.Value = sectionId;
            }
            return model;
        }

        /// <summary>
        /// This property is to Store the View all Results Display.
        /// </summary>
        [JsonIgnore]
        public Dictionary<AnalysisType, BaseItem> ViewResults
        {
            // This dictionary is marked JsonIgnore, so it is rebuilt at run time and never saved.
            // After loading it is null until something fills it.
            get => m_viewResults;
            set => m_viewResults = value;
        }
        #endregion

        #endregion
    }
}
