/*
 * Declares two classes of string constants: TaskName, whose values mostly spell the constant's own
 * name, and TaskDisplayName, which holds a spaced, readable form of one of those names. Being
 * const, each value is copied into any assembly that references it when that assembly is compiled,
 * so a changed value takes effect elsewhere only after those assemblies are rebuilt. A few values
 * differ from their constant names, and two constants share one value, so code that matches on
 * these strings must go by the value, not the member name.
 */
namespace Csrs.Common.Constants
{
    /// <summary>
    /// Most members here have a value equal to their own name, e.g. Section holds "Section"; the
    /// exceptions are marked where they occur.
    /// </summary>
    public class TaskName
    {
        public const string BasicData = "BasicData";
        public const string ProjectSetup = "ProjectSetup";
        public const string PrincipleParticulars = "PrincipleParticulars";
        public const string FrameTable = "FrameTable";       
        public const string WebFrameTable = "WebFrameTable";     
        public const string BulkheadFrameTable = "BulkheadFrameTable";

        public const string BulkheadInformation = "BulkheadInformation";
        public const string CompartmentInformation = "CompartmentInformation";
        public const string BendingMoment = "BendingMoment";
        public const string ShearForce = "ShearForce";
        public const string Draught = "Draught";
        public const string CargoTank = "CargoTank";
        public const string CargoHold = "CargoHold";
        public const string DeckLoading = "DeckLoading";
        /// <summary>
        /// BowImpact holds "BowImpactView", so a comparison against the text "BowImpact" will not
        /// match it.
        /// </summary>
        public const string BowImpact = "BowImpactView";
        public const string SteelCoil = "SteelCoil";
        /// <summary>
        /// LoadsRelativeDisplacement holds "RelativeDisplacement", the same value as
        /// RelativeDisplacement further down; an equality check against either constant accepts
        /// both, so the two cannot be told apart by value.
        /// </summary>
        public const string LoadsRelativeDisplacement = "RelativeDisplacement";
        public const string Materials = "Materials";
        public const string LongitudinalModeling = "LongitudinalModeling";
        public const string Section = "Section";
        public const string Geometry = "Geometry";
        public const string Strake = "Strake";
        public const string Stiffener = "Stiffener";
        public const string EPP = "EPP";
        public const string Compartment = "Compartment";
        public const string InputValidation = "InputValidation";
        public const string LongitudinalAssessment = "LongitudinalAssessment";
        public const string ImportModel = "ImportModel";
        public const string AddModel = "AddModel";
        public const string TankDetection = "TankDetection";
        public const string TankVolume = "TankVolume";
        public const string ElementAttributes = "ElementAttributes";
        public const string LDCS = "LDCS";
        public const string LocalLoads = "LocalLoads";
		/// <summary>
		/// Plural value: LoadCase holds "LoadCases".
		/// </summary>
		public const string LoadCase = "LoadCases";
        public const string FrameProperties = "FrameProperties";
        public const string BoundaryConditions = "BoundaryConditions";
        public const string HullGirderTargets = "HullGirderTargets";
        public const string HullGirderLoads = "HullGirderLoads";
        public const string PanelOpening = "PanelOpening";
        public const string YieldingEvaluation = "YieldingEvaluation";
        public const string PanelBuckling = "PanelBuckling";
        public const string Solution = "Solution";
        public const string ReportBasicData = "ReportBasicData";
        public const string ReportFEModel = "ReportFEModel";
        public const string ReportElemAttributes = "ReportElemAttributes";
        public const string ReportFrameProperties = "ReportFrameProperties";
        /// <summary>
        /// These Repor-prefixed members keep the Repor spelling in their values too, so they equal
        /// "ReporTankInfo" and the like exactly as written.
        /// </summary>
        public const string ReporTankInfo = "ReporTankInfo";
        public const string ReporLoads = "ReporLoads";
        public const string ReporLDCs = "ReporLDCs";
        public const string ReporLocalLoads = "ReporLocalLoads";
        public const string ReportBoundaryConditions = "ReportBoundaryConditions";
        public const string ReportHullGirderTargets = "ReportHullGirderTargets";
        public const string ReportHullGirderLoads = "ReportHullGirderLoads";
        public const string ReporStrengthAssessment = "ReporStrengthAssessment";
        public const string ReportFatigueAssessment = "ReportFatigueAssessment";
        public const string ReportPnlAttributes = "ReportPnlAttributes";
        public const string ReportYielding = "ReportYielding";
        public const string FineMeshScreening = "FineMeshScreening";
        public const string FatigueFMScreening = "FatigueFMScreening";
        public const string FatigueScreening = "FatigueScreening";
        public const string ColumnBuckling = "ColumnBuckling";
        public const string ReportPanelBuckling = "ReportPanelBuckling";
        public const string ReportColumnBuckling = "ReportColumnBuckling";
        public const string FatigueAssessment = "FatigueAssessment";
        public const string ReportFineMeshScreening = "ReportFineMeshScreening";
        public const string ReportFatigueScreening = "ReportFatigueScreening";
        public const string ReportFatigueAssessEvaluation = "ReportFatigueAssessEvaluation";
        /// <summary>
        /// AddNew is the only value in TaskName containing a space, "Add New", so it does not
        /// follow the name-equals-value pattern.
        /// </summary>
        public const string AddNew = "Add New";
        /// <summary>
        /// Same value as LoadsRelativeDisplacement above.
        /// </summary>
        public const string RelativeDisplacement = "RelativeDisplacement";
        /// <summary>
        /// FineMeshFELocal holds "FineMeshFELocalModel", longer than its name.
        /// </summary>
        public const string FineMeshFELocal = "FineMeshFELocalModel";

        /// <summary>
        /// The Local-suffixed members, such as TankDetectionLocal, have their own values, distinct
        /// from TankDetection and BoundaryConditions.
        /// </summary>
        public const string FrameDetectionLocal = "FrameDetectionLocal";
        public const string BoundaryConditionLocal = "BoundaryConditionLocal";
        public const string FELocalModelLoads = "FELocalModelLoads";
        public const string EnforceBoundaryConditions = "EnforceBoundaryConditions";
        public const string ElementsMapping = "ElementsMapping";
        public const string TankDetectionLocal = "TankDetectionLocal"; 
        public const string HatchCoverLoads = "HatchCoverLoads";

        public const string QuickBuckling = "QuickBuckling";
        public const string BatchReRun = "BatchReRun";
        public const string Miscellaneous = "Miscellaneous";
        public const string Reports = "Reports";
    }

    /// <summary>
    /// Holds readable labels apart from the TaskName values; FineMeshScreening here is "Fine Mesh
    /// Screening", while TaskName.FineMeshScreening is "FineMeshScreening", so the two do not
    /// compare equal.
    /// </summary>
    public class TaskDisplayName
    {
        public const string FineMeshScreening = "Fine Mesh Screening";
    }
}
