using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// What the group tree's menus ask of a node.
    /// </summary>
    public static class ModelTreeViewHelper
    {
        /// <summary>
        /// Whether node stands for an analysis result (an exported result file): a plain node, no
        /// group or folder, under a fatigue assessment or relative displacement folder.
        /// </summary>
        public static bool IsAnalysisResultNode(GroupNodeModel node)
        {
            return node != null && node.GetType() == typeof(GroupNodeModel)
                && (node.Parent is FatigueAssessmentFolderDefinition || node.Parent is RelDispFolderDefinition);
        }
    }
}
