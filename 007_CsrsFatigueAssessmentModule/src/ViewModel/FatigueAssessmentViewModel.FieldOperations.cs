/*
 * Reapplies view state according to the string m_type held by the view model. Two calls on values
 * reached through Holder143 run first, then a switch on m_type picks a per-type sequence, and a
 * final count comparison may reset element results.
 */
namespace Csrs.FatigueAssessmentModule.ViewModel
{
    using Csrs.Common.Base;
    using Csrs.Stage2.Common.ViewInterfaces;
    using Singletons;
    using System;

    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        private void FieldOperations()
        {
            // Both calls run before the m_type check, so they happen even when m_type is null or
            // empty.
            SingletonHolder065.InvokeOn(Holder114.InvokeOn(Holder143.Invoke(this)), false);
            SingletonHolder065.InvokeOn(Holder128.InvokeOn(Holder143.Invoke(this)), false);

            // With null or empty m_type the method returns here, skipping the switch and the count
            // check.
            if (string.IsNullOrEmpty(m_type))
            {
                return;
            }

            // Matching is exact and case-sensitive; an unmatched value runs no branch, but the
            // count check still runs.
            switch (m_type)
            {
                case "CruciformFlange":
                    // CruciformFlange, CruciformWeb and TypeA share this start; InternalHolder078
                    // gets true except for CruciformWeb.
                    ResetViewState.Invoke(this, false);
                    InternalHolder078.Invoke(this, true);
                    SingletonHolder094.Invoke(this);
                    break;
                case "CruciformWeb":
                    ResetViewState.Invoke(this, false);
                    InternalHolder078.Invoke(this, false);
                    CruciformWebLayout.Invoke(this);
                    break;
                case "TypeA":
                    ResetViewState.Invoke(this, false);
                    InternalHolder078.Invoke(this, true);
                    InternalHolder056.Invoke(this);
                    break;
                case "TypeB":
                    InternalHolder124.Invoke(this);
                    break;
                case "FreeEdge":
                    Holder118.Invoke(this);
                    break;
            }

            // Example: a count of 3 against a list of 4 calls ElementResultReset, while equal
            // counts leave results untouched.
            if (ElementCountProvider.Invoke(this) != ArrowListAccessor.InvokeOn(Holder143.Invoke(this)).Count)
            {
                ElementResultReset.Invoke(this);
            }
        }
    }
}
