/*
 * Holds navigation key strings. TaskNavigation and ModuleNavigation are the base suffixes, and
 * every other Navigation value is a ModuleName value followed by one of them, so BasicData gives
 * BasicDataModuleTaskNavigation and BasicDataModuleModuleNavigation. ModuleDisplayName holds
 * readable text, and QueryNames holds a key into query parameters.
 */
namespace Csrs.Common.Constants
{
    /// <summary>
	/// Represents class for the Constants realted to Navigation
    /// </summary>
	public class Navigation
	{
        /// <summary>
        /// These two strings are the suffixes that end every per-module key below.
        /// </summary>
        public const string TaskNavigation = "TaskNavigation";
        public const string ModuleNavigation = "ModuleNavigation";
        /// <summary>
        /// Field names drop Module but values keep it, which is why the module keys read
        /// ModuleModuleNavigation with the word doubled.
        /// </summary>
        public const string BasicDataTaskNavigation = "BasicDataModuleTaskNavigation";
        public const string BasicDataModuleNavigation = "BasicDataModuleModuleNavigation";
        public const string LongitudinalModelingTaskNavigation = "LongitudinalModelingModuleTaskNavigation";
        public const string LongitudinalModelingModuleNavigation = "LongitudinalModelingModuleModuleNavigation";
        public const string LoadsTaskNavigation = "LoadsModuleTaskNavigation";
        public const string LoadsModuleNavigation = "LoadsModuleModuleNavigation";
        public const string LongitudinalAssessmentTaskNavigation = "LongitudinalAssessmentModuleTaskNavigation";
        public const string LongitudinalAssessmentModuleNavigation = "LongitudinalAssessmentModuleModuleNavigation";
        public const string ResourcesTaskNavigation = "ResourcesModuleTaskNavigation";
        public const string ResourcesModuleNavigation = "ResourcesModuleModuleNavigation";
        public const string TransverseModelingModuleNavigation = "TransverseModelingModuleModuleNavigation";
        public const string TransverseModelingTaskNavigation = "TransverseModelingModuleTaskNavigation";
        public const string ReportsModuleNavigation = "ReportsModuleModuleNavigation";
        public const string ReportsTaskNavigation = "ReportsModuleTaskNavigation";
        /// <summary>
        /// Help keys use HelpModule, the value of ModuleName.HelpAndTutorial, not the field name.
        /// </summary>
        public const string HelpAndTutorialModuleNavigation = "HelpModuleModuleNavigation";
        public const string HelpAndTutorialTaskNavigation = "HelpModuleTaskNavigation";
        public const string TransverseAssessmentModuleNavigation = "TransverseAssessmentModuleModuleNavigation";
        public const string TransverseAssessmentTaskNavigation = "TransverseAssessmentModuleTaskNavigation";
        public const string FEModelModuleNavigation = "FEModelModuleModuleNavigation";
        public const string FEModelTaskNavigation = "FEModelModuleTaskNavigation";
        /// <summary>
        /// This pair is built on ReportUIModule, while ReportsModuleNavigation and
        /// ReportsTaskNavigation above are built on ReportsModule; the field names differ only by
        /// the letter s.
        /// </summary>
        public const string ReportTaskNavigation = "ReportUIModuleTaskNavigation";
        public const string ReportModuleNavigation = "ReportUIModuleModuleNavigation";
        public const string StrengthAssessmentModuleNavigation = "StrengthAssessmentModuleModuleNavigation";
        public const string StrengthAssessmentTaskNavigation = "StrengthAssessmentModuleTaskNavigation";
        public const string SolutionModuleNavigation = "SolutionModuleModuleNavigation";
        public const string SolutionTaskNavigation = "SolutionModuleTaskNavigation";
        public const string FatigueAssessmentModuleNavigation = "FatigueAssessmentModuleModuleNavigation";
        public const string FatigueAssessmentTaskNavigation = "FatigueAssessmentModuleTaskNavigation";
        public const string MiscellaneousModuleNavigation = "MiscellaneousModuleModuleNavigation";
        public const string MiscellaneousTaskNavigation = "MiscellaneousModuleTaskNavigation";
        public const string FELocalModelModuleNavigation = "FELocalModelModuleModuleNavigation";
        public const string FELocalModelTaskNavigation = "FELocalModelModuleTaskNavigation";
        /// <summary>
        /// The module part here reads Enforce, whereas the value of
        /// ModelName.EnforceBoundaryConditionsModel reads Enforced.
        /// </summary>
        public const string EnforceBoundaryConditionsModuleNavigation = "EnforceBoundaryConditionsModuleModuleNavigation";
        public const string EnforceBoundaryConditionsTaskNavigation = "EnforceBoundaryConditionsModuleTaskNavigation";
	}

    /// <summary>
    /// Represents module display name
    /// </summary>
    public class ModuleDisplayName
    {
        /// <summary>
        /// Holds spaced text, unlike the key ModuleName.StrengthAssessmentModule; the two strings
        /// are not interchangeable in a comparison.
        /// </summary>
        public const string StrengthAssessmentModule = "Strength Assessment";
    }

    /// <summary>
    /// Keys of INavigationMediator.QueryParams.
    /// </summary>
    public static class QueryNames
    {
        /// <summary>The module the current navigation is bound to.</summary>
        public const string MenuBindingKey = "MenuBindingKey";
    }
}
