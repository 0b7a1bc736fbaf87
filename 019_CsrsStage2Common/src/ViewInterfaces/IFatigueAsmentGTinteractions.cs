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

    /// <summary>The batch re-run's names of the assessment screen's members.</summary>
    public static class FatigueAsmentGTinteractionsForms
    {
        /// <summary>The hot spot becomes the screen's current one, for Patran to construct its frame.</summary>
        public static void GetFrame(this IFatigueAsmentGTinteractions screen, FatigueHotSpotDefinition hotSpot) => screen.SetCurrentHotspot(hotSpot);

        /// <summary>The screen drops the results it shows and takes the new ones.</summary>
        public static void ClearFatigueAssessment(this IFatigueAsmentGTinteractions screen) => screen.UpdateResults();
    }
}
