// The other names the solver's pieces call the shear-flow formulas by; each runs the formula
// ShearFlowFormula.cs holds with the same arguments.
namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowFormula
    {
        /// <summary>
        /// Each member below forwards its arguments unchanged and in the same order to a method in
        /// ShearFlowFormula.cs and returns that result, so callers must follow the target's
        /// parameter order and any change to a target reaches every alias over it.
        /// </summary>
        public double Shear(double l, double t) => CalcAreaofElement(l, t);

        public double Axial(double a, double zk, double zi) => CalcSMOfElement(a, zk, zi);

        public double Moment(double a, double zk, double zi) => CalcMOIOfElement(a, zk, zi);

        public double EIz(double i, double zg, double a) => CalcMOIOfSection(i, zg, a);

        /// <summary>
        /// CalcQs and DetermineMidPoint both reach CalcLengthofElement, so they return the same
        /// value for the same four coordinates.
        /// </summary>
        public double CalcQs(double yi, double zi, double yk, double zk) => CalcLengthofElement(yi, zi, yk, zk);

        public double DetermineMidPoint(double yi, double zi, double yk, double zk) => CalcLengthofElement(yi, zi, yk, zk);

        /// <summary>
        /// The three CalcTorsionalShear overloads differ only in argument count: eight go to
        /// CalcDeterminateShearFlow, four to CalcDeterminateSFForStiffeners and five to
        /// CalcStiffPhi.
        /// </summary>
        public double CalcTorsionalShear(double qdi, double t, double l, double zk, double zi, double zg, double iy, double qdkStiff)
            => CalcDeterminateShearFlow(qdi, t, l, zk, zi, zg, iy, qdkStiff);

        public double CalcTorsionalShear(double asj, double zj, double zg, double iy) => CalcDeterminateSFForStiffeners(asj, zj, zg, iy);

        public double CalcTorsionalShear(double asj, double zj, double zg, double sj, double l) => CalcStiffPhi(asj, zj, zg, sj, l);

        public double ClosedCellQIandPhiValues(double pnty, double nody, double masterNodey, double up, double Az, double qi, double t, double tneg)
            => CalcPhi(pnty, nody, masterNodey, up, Az, qi, t, tneg);
    }
}
