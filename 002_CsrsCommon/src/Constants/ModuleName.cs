/*
 * Holds module names as string constants; every value ends in Module, though most field names drop
 * that suffix.
 */
namespace Csrs.Common.Constants
    {
    /// <summary>
    /// Represents class for the Constants for names of various modules
    /// </summary>
    public class ModuleName
    {
        /// <summary>
        /// Each value here, with TaskNavigation or ModuleNavigation appended, equals a key in
        /// Navigation, so changing a value means changing the matching Navigation keys too;
        /// RuleEngine and DataModel have no such keys.
        /// </summary>
        public const string BasicData = "BasicDataModule";
        public const string Resources = "ResourcesModule";
        public const string Loads = "LoadsModule";
        public const string LongitudinalModeling = "LongitudinalModelingModule";
        public const string LongitudinalAssessment = "LongitudinalAssessmentModule";
        public const string TransverseModeling = "TransverseModelingModule";
        public const string RuleEngine = "RuleEngineModule";
        public const string DataModel = "DataModelModule";
        public const string Reports = "ReportsModule";
        /// <summary>
        /// The value HelpModule differs from the field name, and Navigation's help keys start with
        /// HelpModule.
        /// </summary>
        public const string HelpAndTutorial = "HelpModule";
        public const string TransverseAssessment = "TransverseAssessmentModule";
        public const string FEModelModule = "FEModelModule";
        public const string ReportUIModule = "ReportUIModule";
        public const string StrengthAssessmentModule = "StrengthAssessmentModule";
        public const string SolutionModule = "SolutionModule";
        public const string FatigueAssessmentModule = "FatigueAssessmentModule";
        public const string MiscellaneousModule = "MiscellaneousModule";
        public const string FELocalModelModule = "FELocalModelModule";
        public const string EnforceBoundaryConditionsModule = "EnforceBoundaryConditionsModule";
    }
}
