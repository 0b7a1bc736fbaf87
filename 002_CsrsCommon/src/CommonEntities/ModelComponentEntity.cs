namespace Csrs.Common.CommonEntities
{
    /// <summary>
    /// Kind of the model the user works on, as the task views read it (DK models offer buckling
    /// evaluation only).
    /// </summary>
    public enum ModelType
    {
        FE,
        DK,
        // Members the LDCS input derivation (009) uses.
        OneFourth, Half, ThreeFourth, Half_Symmetry, MultiModel, Full,
        // The tank loads (longitudinal block) models the loads screens tell apart: the whole
        // block, and its mid-forward, aft-mid and both-ends variants.
        LCF,
        LCFMF,
        LCFAM,
        LCFMFAM,
        // The kinds of ship model the hull girder loads screen checks the bulkheads of, and the
        // hull form model it shows no targets for.
        Bulkcarrier, DoublehullLNG, CrudeOil, Doublehull, HullForm,
        // The hull girder targets screen's kinds of FE model (midship section, cargo hold).
        Midship_Section, Cargo_Hold,
        // A model taken from a report (the load case control offers the emergency ballast
        // draught for it).
        Report,
        // A fine mesh model.
        FineMesh,
        // A model of the fatigue assessment by BS 7608 (its yielding export adds the fatigue factor),
        // a wind (local) model and a partial model.
        FatigueBS7608, Wind, PartialModel,
        // The model kind the project set-up shows its SDCD fields for.
        SDCD,
        // The kinds of model the framework works on: the project itself, a global FE model, a local one.
        Project, GlobalModel, LocalModel,
        // The OT local load case screen's model kinds: a fatigue (embedded ballast) model and a
        // cargo tank model of the CCP (its shear force targets add the machinery room and slop tank).
        LDSF, LDCC,
        // The batch re-run's name of a local model (a sub model of a global one).
        SubModel = LocalModel,
        // The batch's name of a midship section model.
        Midship = Midship_Section,
        // The batch's name of an FE model.
        FEModel = FE
    }

    /// <summary>
    /// The model component the application has selected; the task views show their tasks for its
    /// kind. Until another is selected it is an FE model.
    /// </summary>
    public class ModelComponentEntity
    {
        private static readonly ModelComponentEntity s_instance = new ModelComponentEntity();

        public static ModelComponentEntity GetInstance()
        {
            return s_instance;
        }

        public ModelComponent SelectedModel { get; set; } = new ModelComponent();
    }

    /// <summary>
    /// A selected model component: its kind.
    /// </summary>
    public class ModelComponent
    {
        public ModelType ModelType { get; set; } = ModelType.FE;

        /// <summary>The project set-up's forms: the component is its own model information and particulars.</summary>
        public ModelComponent ModelInfo => this;

        public ModelComponent Particulars => this;

        public double ChallEnderFactor { get; set; }
    }
}
