using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The report nodes of a load set's hull girder stress (017 LoadSetEppCalculator.SigmaHgTree links them): the load case's
    /// vertical wave bending moment Mwv-LC, its factor Cwv (its sign picks the hogging or sagging moment), the heading
    /// factor, the hull girder stresses (hogging, sagging, governing) and the section's neutral axis and vertical moment
    /// of inertia are the load set's own hull girder values; the symbols, the intact bending moment, the material
    /// factor and the combined allowable stress are nodes of their own.
    /// </summary>
    public class IntermediateHullGirderStress
    {
        private readonly IntermediateLoadSet m_loadSet;

        public IntermediateHullGirderStress(IntermediateLoadSet loadSet)
        {
            m_loadSet = loadSet;
        }

        private IntermediateHullGirder HullGirder => m_loadSet.HGLoads;

        public DataAttribute<double> VerticalWaveBendingMoment_LC => HullGirder.MwvLC;
        public DataAttribute<double> MaxBMCommonSeaState_M1_LC => HullGirder.Cwv;
        public DataAttribute<double> BendingMomentFactor_LC => HullGirder.Fbeta;
        public DataAttribute<double> Basic_sigma_HG_AllowableBendingStress_MRad => HullGirder.SigmHg;
        public DataAttribute<double> Basic_sigma_HG_AllowableBendingStress_MRad_H_P => HullGirder.SigmHgHog;
        public DataAttribute<double> Basic_sigma_HG_AllowableBendingStress_MRad_WL_P => HullGirder.SigmHgSag;
        public DataAttribute<double> Vertical_MomentOfInertia => HullGirder.Iyy;
        public DataAttribute<double> NeutralAxis_Height => HullGirder.NAz;
        public DataAttribute<double> Symbols { get; } = new DataAttribute<double>(0.0, "Symbols", "-");
        public DataAttribute<double> MaximumBendingMoments_HSQLS { get; } = new DataAttribute<double>(0.0, "Intact vertical bending moment, Msw + Mwv-LC", "kNm");
        public DataAttribute<double> Material_Factor_kHG { get; } = new DataAttribute<double>(1.0, "Material factor, k", "-");
        public DataAttribute<double> Basic_sigma_HG_AllowableBendingStress_MRad_M_P { get; } = new DataAttribute<double>(0.0, "Hull girder bending stress, sigma-HG", "N/mm2");
    }
}
