using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Infragistics.Windows.DataPresenter;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// What the loads views do to their grids and holds (written from its callers, the steel coil
    /// view): the pending edit committed, the loading conditions beyond a count deleted, and the
    /// special processings the graphics log names.
    /// </summary>
    public static class LDCSAccess
    {
        private static readonly List<string> s_graphicsLog = new List<string>();

        /// <summary>The special processings (steel coil ...) the graphics were given.</summary>
        public static IList<string> GraphicsLog
        {
            get { return s_graphicsLog; }
        }

        public static void AddSpecialProcessingToGraphicsLogList(string processing)
        {
            if (!s_graphicsLog.Contains(processing))
                s_graphicsLog.Add(processing);
        }

        /// <summary>Commits the edit in progress on the grid's active record.</summary>
        public static void UpdateGridRecord(BaseView view, CsrsXamDataGrid grid)
        {
            grid.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);
        }

        /// <summary>
        /// Deletes the loading conditions of each hold beyond the count, their errors first.
        /// </summary>
        public static void DeleteHoldsDataForLoadCount(BaseView view, int loadCount)
        {
            SteelCoilViewModel steelCoil = view.ViewModel as SteelCoilViewModel;
            if (steelCoil == null || steelCoil.SteelCoilModel.HoldColl == null)
                return;
            foreach (Hold hold in steelCoil.SteelCoilModel.HoldColl)
            {
                while (hold.LoadConditions != null && hold.LoadConditions.Count > loadCount)
                {
                    steelCoil.RemoveErrorsonLCChange(hold.LoadConditions.Count - 1, hold.HoldName.Value);
                    hold.LoadConditions.RemoveAt(hold.LoadConditions.Count - 1);
                }
            }
        }
    }
}
