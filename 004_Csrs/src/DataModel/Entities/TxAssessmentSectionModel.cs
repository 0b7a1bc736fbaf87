using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Defines TXAssessment Section Model
    /// </summary>
    public class TxAssessmentSectionModel : BaseItem
    {

        #region DATA MEMBERS

        /// <summary>
        /// Defines the Section ID
        /// </summary>
        NDataAttribute<int> m_sectionID;

        /// <summary>
        /// Defines the Analysis Info
        /// </summary>
        ObservableCollectionExtention<TxAnalysisInfo> m_analysisInfo;

        /// <summary>
        /// Defines the view results
        /// </summary>
        Dictionary<StructureTypesEnum, BaseItem> m_viewResults;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Constructor
        /// </summary>
        public TxAssessmentSectionModel()
        {
            // The section id is nullable, so a new section has no id until one is assigned.
            m_sectionID = RegisterNewNullProperty<int>("SectionID");
            m_analysisInfo = null;
            // The view results start null and are not written to JSON, so they must be rebuilt
            // after loading.
            m_viewResults = null;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the SectionID
        /// </summary>
        public NDataAttribute<int> SectionID
        {
            get { return m_sectionID; }
            set { m_sectionID = value; }
        }

        /// <summary>
        /// Gets or sets the AnalysisInfo
        /// </summary>
        public ObservableCollectionExtention<TxAnalysisInfo> AnalysisInfo
        {
            get { return m_analysisInfo; }
            set { m_analysisInfo = value; }
        }

        /// <summary>
        /// Gets or sets the view results
        /// </summary>
        [JsonIgnore]
        public Dictionary<StructureTypesEnum, BaseItem> ViewResults
        {
            // There is at most one result per structure type, and assigning a type again replaces
            // the entry.
            get { return m_viewResults; }
            set { m_viewResults = value; }
        }

        #endregion
    }
}
