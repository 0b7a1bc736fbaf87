namespace Csrs.Modeler
{
    /// <summary>
    /// The cross-section view of the assessment modules (written from its caller, the modeler
    /// view factory): one shared modeler view, apart from the sketcher's.
    /// </summary>
    internal class AssessmentCrossSectionView : Modeler2DView
    {
        private static AssessmentCrossSectionView m_instance;

        private AssessmentCrossSectionView() : base(false)
        {
        }

        internal static AssessmentCrossSectionView GetInstance() => m_instance ?? (m_instance = new AssessmentCrossSectionView());
    }
}
