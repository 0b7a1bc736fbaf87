using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The shear force results of a section that the hull girder shear assessment fills: those of
    /// the longitudinal bulkheads (LBD).
    /// </summary>
    public class ShearForceResultsModel
    {
        public LbdShearForceResultModel LbdResults { get; set; } = new LbdShearForceResultModel();
    }

    /// <summary>
    /// The shear force correction inputs of the longitudinal bulkheads at a section, as the LBD
    /// shear force calculator reports them: the tank (ltk, n, xblk, hblk), the shear areas A1-A3,
    /// the centre tank's values and the averaged cargo density.
    /// </summary>
    public class LbdShearForceResultModel
    {
        public DataAttribute<double> Ltk { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> N { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> XBlk { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> HBlk { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Sa1 { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Sa2 { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Sa3 { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Aq { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> At { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> B2 { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> B80 { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> March { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Fp { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Bctap { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Wct { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Wcwbt { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Betha_x { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Hbtm { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Hctm { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> ACn { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> X_m { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Vl { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> V_db { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double?> L_m { get; } = new DataAttribute<double?>(null);
        public DataAttribute<double> Hbd_m { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> SectionArea { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> Vct { get; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> AverageDensity { get; } = new DataAttribute<double>(0.0);
    }
}
