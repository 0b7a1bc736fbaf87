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
