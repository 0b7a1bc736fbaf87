using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Members 001's bending moment view calls: the project's models its frame ruler is drawn
    /// from, and the screen set up as the view loads.
    /// </summary>
    public partial class BendingMomentViewModel
    {
        public FrameTableModel FrameTableEntity => FMModel;

        public PrincipleParticularsModel PrincipleParticularsEntity => PPModel;

        public BendingMomentModel BendingMomentEntity => BMModel;

        /// <summary>
        /// Sets the screen up once, then shows the permissible moments of the place the project
        /// holds (the envelope curve, else midship); a place already shown is not set up again.
        /// </summary>
        /// <summary>The task opens the screen already loaded: the moments are worked out again from what the earlier screens changed.</summary>
        public void RefreshData()
        {
            if (BMModel == null)
            {
                return;
            }
            LoadTotalBendingMoment();
            CreateTBMItems();
        }

        /// <summary>
        /// The task opens the screen not yet loaded. The still water moments rest on the ship's weight and buoyancy along the
        /// frame table: for a load screen (true) set up with no totals yet while the frame table has frames, they are worked out,
        /// and the screen is left unsaved so that the project saves them.
        /// </summary>
        public void CheckIfWeightBuoyancySaveIsRequired(bool isLoadScreen)
        {
            if (isLoadScreen && BMModel != null && TBMItems.Count == 0 && FMModel?.FrameLocation?.Count > 0)
            {
                RefreshData();
                IsDirty = true;
            }
        }

        public void SetDefaultLocation()
        {
            if (BMModel == null)
            {
                Initialize();
            }
            BMInputType place = ProjectModel.InputType == BMInputType.SlackTank ? BMInputType.SlackTank : BMInputType.MIDSHIP;
            if (InputType != place)
            {
                InputType = place;
            }
        }
    }
}
