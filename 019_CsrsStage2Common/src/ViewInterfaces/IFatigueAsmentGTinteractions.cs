using Csrs.DataModel.Entities;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    /// <summary>
    /// Group-tree callbacks for the fatigue assessment grid; the Refresh overload used depends on
    /// whether a folder or a hot spot changed.
    /// </summary>
    public interface IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// Refreshes the grid for a whole assessment folder.
        /// </summary>
        void Refresh(FatigueAssessmentFolderDefinition folder);
        void Refresh(FatigueHotSpotDefinition group);
        void SetCurrentHotspot(FatigueHotSpotDefinition group);
        /// <summary>
        /// Has no argument, so after a delete the whole grid is rebuilt rather than one item.
        /// </summary>
        void RefreshAfterDelete();
        void UpdateResults();
    }
}
