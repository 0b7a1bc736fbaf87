using Microsoft.Practices.Prism.Events;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// Published by the evaluation range dialog once a new range is applied (true).
    /// </summary>
    public class ApplyExecutedEvent : CompositePresentationEvent<bool>
    {
    }
}
