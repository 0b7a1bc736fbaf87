/*
 * Holds model names as string constants. A comparison sees only the string value, not the field
 * name, and several values below differ from their field names in case, wording or suffix. A
 * renamed field therefore keeps its old value unless the string is changed too, and a changed
 * string no longer matches text stored or compared under the old spelling.
 */
namespace Csrs.Common.Constants
{
    /// <summary>
    /// Represents class for the Constants for names of various models
    /// </summary>
    public class ModelName
    {
        public const string ProjectModel = "ProjectModel";
        public const string PrincipleParticularsModel = "PrincipleParticularsModel";
        public const string FrameTableModel = "FrameTableModel";
        public const string WebFrameTableModel = "WebFrameTableModel";
        /// <summary>
        /// The value writes Bulkhead with a lower-case h while the field writes BulkHead, so an
        /// ordinal comparison with the field name's spelling would not match.
        /// </summary>
        public const string BulkHeadFrameTableModel = "BulkheadFrameTableModel";
        public const string BulkheadInformationModel = "BulkheadInformationModel";
        public const string CompartmentInformationModel = "CompartmentInformationModel";
        public const string DraughtModel = "DraughtModel";
        public const string AnalysisModel = "AnalysisModel";
        public const string SectionItemModel = "SectionItemModel";
        /// <summary>
        /// Field and value share the spelling LongModelinglModel, so any code matching by value
        /// must use that exact text.
        /// </summary>
        public const string LongModelinglModel = "LongModelinglModel";
        public const string SectionModel = "SectionModel";
        public const string GeometryModel = "GeometryModel";
        public const string BendingMomentModel = "BendingMomentModel";
        public const string ShearForceModel = "ShearForceModel";
        public const string DeckLoadingModel = "DeckLoadingModel";
        public const string CargoTankModel = "CargoTankModel";
        public const string SteelCoilModel = "SteelCoilModel";
        public const string MaterialModel = "MaterialModel";
        /// <summary>
        /// The only value here without the Model suffix.
        /// </summary>
        public const string ProjectLibrary = "ProjectLibrary";
        public const string StiffenersModel = "StiffenersModel";
        public const string AssessmentModel = "AssessmentModel";
        /// <summary>
        /// The value is the short form TxModelingModel, not the field name.
        /// </summary>
        public const string TransverseModelingModel = "TxModelingModel";
        public const string AddModel = "AddModel";
        public const string FEModel = "FEModel";
        public const string ImportModel = "ImportModel";
        public const string TankDetectionModel = "TankDetectionModel";
        public const string TankVolumeModel = "TankVolumeModel";
        public const string ElementAttributesModel = "ElementAttributesModel";
        public const string LDCSModel = "LDCSModel";
        public const string LocalLoadsModel = "LocalLoadsModel";
        /// <summary>
        /// The value uses the singular FramePropertyModel.
        /// </summary>
        public const string FramePropertiesModel = "FramePropertyModel";
        public const string BoundaryConditionsModel = "BoundaryConditionsModel";
        public const string HullGirderTargetsModel = "HullGirderTargetsModel";
        public const string PanelOpeningModel = "PanelOpeningModel";
        public const string StrengthAssessmentModel = "StrengthAssessmentModel";
        public const string HullGirderLoadsModel = "HullGirderLoadsModel";
        public const string YieldingEvaluationModel = "YieldingEvaluationModel";
        public const string SolutionModel = "SolutionModel";
        public const string PanelBucklingModel = "PanelBucklingModel";
        public const string FineMeshScreeningModel = "FineMeshScreeningModel";
        public const string FatigueScreeningModel = "FatigueScreeningModel";
        public const string ColumnBucklingModel = "ColumnBucklingModel";
        public const string FatigueAssessmentModel = "FatigueAssessmentModel";
        public const string RelativeDisplacementModel = "RelativeDisplacementModel";
        /// <summary>
        /// FEModel is a substring of this value, so a Contains or EndsWith test for FEModel would
        /// match both entries.
        /// </summary>
        public const string FineMeshFEModel = "FineMeshFEModel";
        /// <summary>
        /// Distinct from TankDetectionModel above; the Local infix is part of the key.
        /// </summary>
        public const string TankDetectionLocalModel = "TankDetectionLocalModel";
        public const string ElementsMappingModel = "ElementsMappingModel";
        public const string BoundaryConditionLocalModel = "BoundaryConditionLocalModel";
        /// <summary>
        /// The value starts with Enforced, while the field and
        /// ModuleName.EnforceBoundaryConditionsModule use Enforce.
        /// </summary>
        public const string EnforceBoundaryConditionsModel = "EnforcedBoundaryConditionsModel";
        public const string HatchCoverLoadsModel = "HatchCoverLoadsModel";
        public const string QuickBucklingModel = "QuickBucklingModel";
    }
}
