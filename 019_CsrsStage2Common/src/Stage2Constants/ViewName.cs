/*
 * Supplies const string keys, each value spelled exactly like its field name, so nameof on a field
 * would yield the same text. Because the fields are const, callers receive copies at compile time
 * and see a changed value only after rebuilding. Two fields with equal text could not be told
 * apart by value.
 */
namespace Csrs.Stage2.Common.Stage2Constants
{
    /// <summary>
    /// Only const fields, so the type is used for its values and never needs an instance.
    /// </summary>
    public class ViewName
    {
        public const string AddModelView = "AddModelView";
        public const string ImportFEModelView = "ImportFEModelView";
        public const string ModelTreeView = "ModelTreeView";
        public const string TankDetectionShellView = "TankDetectionShellView";
        public const string TankVolumeView = "TankVolumeView";
        public const string FEModelView = "FEModelView";
        public const string FEModelNavigationView = "FEModelNavigationView";
        public const string FEModelTaskView = "FEModelTaskView";
        public const string ImportGroupsView = "ImportGroupsView";
        public const string DefineTransSectionView = "DefineTransSectionView";
        public const string CheckMeshQualityView = "CheckMeshQualityView";
        public const string HullGirderTargetsView = "HullGirderTargetsView";
        public const string HullGirderLoadsView = "HullGirderLoadsView";
        public const string StrengthAssessmentTaskView = "StrengthAssessmentTaskView";
        public const string StrengthAssessmentNavigationView = "StrengthAssessmentNavigationView";
        public const string PanelOpeningView = "PanelOpeningView";
        public const string SolutionView = "SolutionView";
        /// <summary>
        /// The one value here without a View suffix; its text still equals its field name.
        /// </summary>
        public const string CopyDefinition = "CopyDefinition";
        public const string FELocalModelNavigationView = "FELocalModelNavigationView";
        public const string FineMeshFEModelView = "FineMeshFEModelView";
        public const string ImportFELocalModelView = "ImportFELocalModelView";
        public const string FELocalModelLoadsView = "FELocalModelLoadsView";
        public const string EnforceBoundaryConditionsNavigationView = "EnforceBoundaryConditionsNavigationView";
        public const string TankDetectionLocalView = "TankDetectionLocalView";
        public const string ElementsMappingView = "ElementsMappingView";
        public const string HatchCoverLoadsView = "HatchCoverLoadsView";
        public const string HullGirderLocalLoadsView = "HullGirderLocalLoadsView";


    }
}
