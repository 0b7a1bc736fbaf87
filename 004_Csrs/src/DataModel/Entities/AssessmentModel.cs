using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    ///     This class is to store the details to perform assessment.
    /// </summary>
    public class AssessmentModel : BaseItem
    {
        #region Member Variables

        /// <summary>
        /// This member variable is to store section wise analysis collection
        /// </summary>
        private ObservableCollectionExtention<AssessmentSectionModel> m_sectionCollection;

        /// <summary>
        /// This member variable is to store run section collection.
        /// </summary>
        private ObservableCollectionExtention<RunSection> m_runSections;

        #endregion

        #region Constructor

        /// <summary>
        ///     This function is Ctor to initialise member variables.
        /// </summary>
        public AssessmentModel()
        {
            // Both collections start as null, not empty. Callers must create them before adding
            // sections or run sections, and must check for null when reading.
            m_sectionCollection = null;
            m_runSections = null;
        }

        #endregion

        #region Methods

        #region Properties

        /// <summary>
        ///     This property is to get or set the section collection.
        /// </summary>
        public ObservableCollectionExtention<AssessmentSectionModel> SectionCollection
        {
            get { return m_sectionCollection; }
            set { m_sectionCollection = value; }
        }

        /// <summary>
        ///     This property is to get or set the run section collection.
        /// </summary>
        public ObservableCollectionExtention<RunSection> RunSections
        {
            get { return m_runSections; }
            set { m_runSections = value; }
        }

        #endregion

        /// <summary>
        ///     This function is to get the dependent model object
        /// </summary>
        /// <returns>BaseItem</returns>
        public override BaseItem GetDependentModel()
        {
            // The root is resolved from the container by the key "Root". This call depends on that
            // registration having been made before any dependent model is requested.
            var rootItem = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return rootItem.AssessmentModel;
        }
        #endregion
    }
}
