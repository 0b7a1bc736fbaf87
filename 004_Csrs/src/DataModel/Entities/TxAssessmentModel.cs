using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using System.Collections.ObjectModel;
using Csrs.Common;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Defines Tx Assessment Model
    /// </summary>
    public class TxAssessmentModel : BaseItem
    {
        #region DATA MEMBERS

        /// <summary>
        /// Defines the Tx Assessment Section Collection
        /// </summary>
        ObservableCollectionExtention<TxAssessmentSectionModel> m_sectionCollection;

        /// <summary>
        /// Defines the Run Section Details
        /// </summary>
        ObservableCollectionExtention<RunSection> m_runSections;
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Constructor
        /// </summary>
        public TxAssessmentModel()
        {
            // Both collections start null; the sections and run sections are filled in by whatever
            // code loads the model.
            m_sectionCollection = null;
            m_runSections = null;
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the TxAssessmentSectionCollection
        /// </summary>
        public ObservableCollectionExtention<TxAssessmentSectionModel> SectionCollection
        {
            get { return m_sectionCollection; }
            set { m_sectionCollection = value; }
        }

        /// <summary>
        /// Gets or sets the RunSection Collection
        /// </summary>
        public ObservableCollectionExtention<RunSection> RunSections
        {
            get { return m_runSections; }
            set { m_runSections = value; }
        }

        #endregion

        #region PUBLIC METHOD
        /// <summary>
        /// This method returns the dependent model.
        /// </summary>
        /// <returns></returns>
        public override BaseItem GetDependentModel()
        {
            // The dependent model comes from the shared container, not from this object, so every
            // assessment model returns the same root result.
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // The assessed sections come from the transverse modeling, so that is the model the
            // assessment depends on.
            return root.TxModelingModel;
        }
        #endregion
    }
}
