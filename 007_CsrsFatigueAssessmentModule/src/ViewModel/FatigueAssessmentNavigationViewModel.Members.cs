using Csrs.Common.Interfaces;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// The mediator under the name the navigation entry reads it by.
    /// </summary>
    public partial class FatigueAssessmentNavigationViewModel
    {
        private INavigationMediator mediator
        {
            get { return m_mediator; }
        }
    }
}
