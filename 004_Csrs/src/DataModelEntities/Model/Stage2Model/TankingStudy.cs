using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model.Stage2Model
{
    /// <summary>
    /// The stage-2 data the entities check against: the tanking study of the project's Root.
    /// </summary>
    public static class Stage2DataCache
    {
        public static TankingStudy CurrentTankingStudy
        {
            get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CurrentTankingStudy; }
        }
    }

    /// <summary>
    /// The tanking study of a project: its tank detection, its input (step, study type), its version
    /// and the barge (the project's ship) it runs on.
    /// </summary>
    public class TankingStudy
    {
        private readonly Root m_root;

        public TankingStudy(Root root)
        {
            m_root = root;
            TBarges = new TBarges(root);
        }

        public TankDetectionModel TDetectionModel
        {
            get { return m_root.TankDetectionModel; }
        }

        public TankingStudyInput TankingStudyInput { get; } = new TankingStudyInput();

        public int Version { get; set; }

        public TBarges TBarges { get; private set; }
    }

    /// <summary>
    /// The input of a tanking study: the step it is at and the type of study.
    /// </summary>
    public class TankingStudyInput
    {
        public int StepNo { get; set; }

        public ModelType TStudyType { get; set; }
    }

    /// <summary>
    /// The barges of a tanking study; the current one is the project's ship.
    /// </summary>
    public class TBarges
    {
        public TBarges(Root root)
        {
            CurrentTBarge = new TBarge(root);
        }

        public TBarge CurrentTBarge { get; private set; }
    }

    /// <summary>
    /// A barge of a tanking study: its breadth B is the moulded breadth of the project's ship.
    /// </summary>
    public class TBarge
    {
        private readonly Root m_root;

        public TBarge(Root root)
        {
            m_root = root;
        }

        public double B
        {
            get { return m_root.PrincipleParticularsModel.MouldedBreadth.Value; }
        }
    }
}
