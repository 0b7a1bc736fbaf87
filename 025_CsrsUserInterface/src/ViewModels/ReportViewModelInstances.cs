/*
 * Gives each report view model type its own static slot for an open instance through a
 * self-referencing generic base. A static member of a generic class exists once per closed type,
 * so FEAModelBuilderViewModel.Instance and BucklingReportViewModel.Instance are separate values.
 * The derived classes add nothing, so all they do is this slot and Dispose.
 */
using System;

namespace Csrs.UserInterface.ViewModels
{
    /// <summary>
    /// A report view model the shell disposes when the loads objects are torn down
    /// (ApplicationViewModel.DisposeLoadsObject): the open one is its Instance, and disposing it
    /// closes it. No report of this program opens one, so Instance stays null.
    /// </summary>
    public abstract class ReportViewModelInstance<T> : IDisposable where T : ReportViewModelInstance<T>
    {
        /// <summary>
        /// The setter is protected, so only this class or a derived one can store a value here;
        /// outside code can only read it.
        /// </summary>
        public static T Instance { get; protected set; }

        public void Dispose()
        {
            // This clears the slot for the whole type T, not just for this object, so disposing
            // any object of T leaves Instance null whatever object was stored there. Calling it
            // again changes nothing.
            Instance = null;
        }
    }

    /// <summary>
    /// Each declaration passes its own type as T, and that is what gives it a separate Instance.
    /// Passing another class's type would share that class's slot.
    /// </summary>
    public class FEAModelBuilderViewModel : ReportViewModelInstance<FEAModelBuilderViewModel> { }
    public class AdjustedThicknessReportViewModel : ReportViewModelInstance<AdjustedThicknessReportViewModel> { }
    public class BucklingReportViewModel : ReportViewModelInstance<BucklingReportViewModel> { }
    public class AllExpandableReportViewModel : ReportViewModelInstance<AllExpandableReportViewModel> { }
    public class LRCDesignReportViewModel : ReportViewModelInstance<LRCDesignReportViewModel> { }
    public class TabularListReportViewModel : ReportViewModelInstance<TabularListReportViewModel> { }
    public class TransverseFramingDesignReportViewModel : ReportViewModelInstance<TransverseFramingDesignReportViewModel> { }
    public class UnstiffenedEnvelopeViewModel : ReportViewModelInstance<UnstiffenedEnvelopeViewModel> { }
    public class InputsReportViewModel : ReportViewModelInstance<InputsReportViewModel> { }
    public class UnstiffenedThicknessReportViewModel : ReportViewModelInstance<UnstiffenedThicknessReportViewModel> { }
    public class TransverseFramingSpacingReportViewModel : ReportViewModelInstance<TransverseFramingSpacingReportViewModel> { }
    public class FlexureDeliverabilityThicknessReportViewModel : ReportViewModelInstance<FlexureDeliverabilityThicknessReportViewModel> { }
    public class SXConvergenceReportViewModel : ReportViewModelInstance<SXConvergenceReportViewModel> { }
    public class ShearDeliverabilityThicknessReportViewModel : ReportViewModelInstance<ShearDeliverabilityThicknessReportViewModel> { }
    public class ThicknessSuitabilityReportViewModel : ReportViewModelInstance<ThicknessSuitabilityReportViewModel> { }
    public class OptimumSpacingReportViewModel : ReportViewModelInstance<OptimumSpacingReportViewModel> { }
    public class FEAInputReportViewModel : ReportViewModelInstance<FEAInputReportViewModel> { }
    public class CompartmentFramingDesignReportViewModel : ReportViewModelInstance<CompartmentFramingDesignReportViewModel> { }
    public class TransverseFramingDesignTableViewModel : ReportViewModelInstance<TransverseFramingDesignTableViewModel> { }
    public class TransverseFramingInputReportViewModel : ReportViewModelInstance<TransverseFramingInputReportViewModel> { }
    public class LongitudinalFramingSpacingReportViewModel : ReportViewModelInstance<LongitudinalFramingSpacingReportViewModel> { }
}
