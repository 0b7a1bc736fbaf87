/*
 * Names the resource sets of the resource assembly as string constants. Each value is the
 * Csrs.Resources prefix followed by a set name, which is the form IResourceProvider's ResourceName
 * takes in its own Errors example. Nothing here reads a resource; the class only fixes the
 * strings.
 */
namespace Csrs.Common
{
    public class Resources
    {
        /// <summary>
        /// These are const, so their values are copied into each calling assembly at build time;
        /// changing one here needs every caller rebuilt before it sees the new name.
        /// </summary>
        public const string Errors = "Csrs.Resources.Errors";
        public const string ExceptionMessages = "Csrs.Resources.ExceptionMessages";
        public const string Confirmations = "Csrs.Resources.Confirmations";
        /// <summary>
        /// The set name is spelled BulkHeadFrameTable, with a capital H unlike the constant's name;
        /// lookups go by this string, not by the constant's name.
        /// </summary>
        public const string BulkheadFrameTable = "Csrs.Resources.BulkHeadFrameTable";
        public const string Enumerations = "Csrs.Resources.Enumerations";
        /// <summary>
        /// DraughtLoads and Draught below hold the same string, so both select one resource set;
        /// changing either alone splits them into two sets.
        /// </summary>
        public const string DraughtLoads = "Csrs.Resources.Draught";
        public const string BendingMoment = "Csrs.Resources.BendingMoment";
        public const string HullGirderAssessments = "Csrs.Resources.HullGirderAssessment";
        /// <summary>
        /// Here the constant's name and its set name differ (AssessmentTaskPane), as they also do
        /// for TxSection, BasicDataReports, FeModelResources and others, so search by the string
        /// value to find the resource file.
        /// </summary>
        public const string AssessmentScreen = "Csrs.Resources.AssessmentTaskPane";
        public const string LocalScantlingAssessments = "Csrs.Resources.LocalScantlingAssessment";
        public const string UltimateAssessments = "Csrs.Resources.UltimateAssessment";
        public const string ResidualAssessments= "Csrs.Resources.ResidualAssessment";
        public const string ModulesName = "Csrs.Resources.ModulesName";
        public const string TaskPaneName = "Csrs.Resources.TaskPane";
        public const string ShearForce = "Csrs.Resources.ShearForce";
        public const string Materials = "Csrs.Resources.Materials";
        public const string Stiffeners = "Csrs.Resources.Stiffeners";
        public const string SteelCoil = "Csrs.Resources.SteelCoil";
        public const string BulkheadInformation = "Csrs.Resources.BulkheadInformation";
        public const string StructureInformation = "Csrs.Resources.StructureInformation";
        public const string TxSection = "Csrs.Resources.TxSectionInfo";
        public const string RuleSymbols = "Csrs.Resources.RuleSymbols";
        public const string CargoTankAndCargoHold = "Csrs.Resources.CargoTankAndCargoHold";
        public const string Draught = "Csrs.Resources.Draught";
        public const string ProjectSetup = "Csrs.Resources.ProjectSetup";
        public const string PrincipleParticulars = "Csrs.Resources.PrincipleParticulars";
        public const string FrameTable = "Csrs.Resources.FrameTable";
        public const string WebFrameTable = "Csrs.Resources.WebFrameTable"; 
        public const string CompartmentInformation = "Csrs.Resources.CompartmentInformation";
        public const string BasicDataReports = "Csrs.Resources.BasicDataReportConstants";
        public const string LoadsReports = "Csrs.Resources.LoadsReportConstants";
        public const string PdfReports = "Csrs.Resources.PdfReportConstants";
        public const string AssessmentReports = "Csrs.Resources.AssessmentReportConstants";
        public const string LongitudianlMemberReports = "Csrs.Resources.LongitudinalMemberConstants";
        public const string FeModelResources = "Csrs.Resources.FEModelLabels";
        public const string PanelOpeningResources = "Csrs.Resources.PanelOpeningLabels";
        public const string FineMeshScreeningResources = "Csrs.Resources.FineMeshScreeningLabels";
        public const string DisplayProperties = "Csrs.Resources.DisplayProperties";
        public const string LoadCaseControlResources = "Csrs.Resources.LoadCaseControl";
        public const string ColumnBucklingResources = "Csrs.Resources.ColumnBucklingLabels";
        public const string FatigueAssessment = "Csrs.Resources.FatigueAssessmentLabels";
        public const string RelativeDisplacement = "Csrs.Resources.RelativeDisplacementLabels";
        public const string TankVolume = "Csrs.Resources.TankVolume";
        /// <summary>
        /// The set name HullGirgerTarget is the literal lookup key and must match the resource
        /// file's name letter for letter, whatever the constant is called.
        /// </summary>
        public const string HullGirderTarget = "Csrs.Resources.HullGirgerTarget";
        public const string EnforcedBoundaryConditions = "Csrs.Resources.EnforcedBoundaryConditions";
    }
}
