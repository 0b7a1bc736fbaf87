using System;

namespace Csrs.BasicDataModule.Helpers
{
    /// <summary>
    /// The order of the basic data task views, as the task view model's navigation table lists them.
    /// </summary>
    public static class NavigationViewHelper
    {
        private static readonly string[] s_views = { "ProjectView", "PrincipleParticularsView", "FrameTableView", "BulkHeadFrameTableView", "WebFrameTableView", "BulkheadInformation", "CompartmentsView", "BendingMomentView", "ShearForceView", "StiffenersView" };

        /// <summary>The place of a view, named by itself or by its model (ProjectModel for ProjectView); null for a view of no task.</summary>
        public static int? GetViewOrderNumber(string viewOrModel)
        {
            int index = Array.FindIndex(s_views, v => v == viewOrModel || v.Replace("View", "") + "Model" == viewOrModel);
            return index < 0 ? (int?)null : index;
        }
    }
}
