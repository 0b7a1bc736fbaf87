/*
 * Stateless formulas for shear flow in a thin-walled section built from straight elements between
 * nodes i and k. Callers chain them: element length and area feed first and second moments, the
 * section moment is shifted to the centroid height zg, and the result iy divides the shear-flow,
 * stiffener and Phi terms.
 */
using System;

namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowFormula
    {
        public ShearFlowFormula() { }


        /// <summary>
        /// Straight-line distance between the two nodes, so (0,0) to (3,4) gives 5.
        /// </summary>
        public double CalcLengthofElement(double yi, double zi, double yk, double zk)
        {
            double L = 0;
            L = System.Math.Sqrt(System.Math.Pow((zk - zi), 2) + System.Math.Pow((yk - yi), 2));
            return L;
        }

        /// <summary>
        /// Length times thickness, scaled by 10^-6: l=100, t=10 gives 0.001.
        /// </summary>
        public double CalcAreaofElement(double l, double t)
        {
            double a = 0.0;
            a = System.Math.Pow(10, -6) * l * t;
            return a;
        }

        /// <summary>
        /// First moment about z=0 is the area times the mean height: a=2, zi=1, zk=3 gives 4.
        /// </summary>
        public double CalcSMOfElement(double a, double zk, double zi)
        {
            double Qx = 0.0;
            Qx = a / 2 * (zk + zi);
            return Qx;
        }

        /// <summary>
        /// Second moment about z=0 for a height that varies linearly along the element: a=3, zi=0,
        /// zk=3 gives 9.
        /// </summary>
        public double CalcMOIOfElement(double a, double zk, double zi)
        {
            double MOIx = 0.0;
            MOIx = a / 3 * (((zk) * (zk)) + ((zi) * (zk)) + ((zi) * (zi)));
            return MOIx;
        }

        /// <summary>
        /// Parallel-axis shift from z=0 to the centroid: i=10, zg=1, A=4 gives 6.
        /// </summary>
        public double CalcMOIOfSection(double i, double zg, double A)
        {
            double Ixbar = 0;
            Ixbar = i - (zg * zg) * (A);
            return Ixbar;
        }

        /// <summary>
        /// Subtracts the element's term t*l*(mean z - zg)/iy from the incoming flow qdi, then
        /// subtracts the stiffener term.
        /// </summary>
        public double CalcDeterminateShearFlow(double qdi, double t, double l, double zk, double zi, double zg, double iy, double _qdkStiff)
        {
            double finalqdk = 0;
            double qdk = (t * l * (zk + zi - 2 * zg)) / (2 * (iy));
            finalqdk = qdi - (qdk);
            finalqdk = finalqdk - _qdkStiff;
            return finalqdk;
        }

        /// <summary>
        /// Stiffener area times its offset from the centroid, divided by iy.
        /// </summary>
        public double CalcDeterminateSFForStiffeners(double asj, double zj, double zg, double iy)
        {
            double QdStifnr = 0;
            QdStifnr = 1 / (iy) * (asj * (zj - zg));
            return QdStifnr;
        }

        public double CalcMSFStiffener(double qvi, double iy, double t, double sj, double zi, double zg, double zk, double l, double _qvStiff)
        {
            double MSF = 0;
            // The plate term uses the mean height over the first sj of the element and is scaled
            // by 10^-6; the stiffener term is scaled by 10^-3.
            MSF = qvi - ((1 / iy) * ((t * sj) * ((1 / (System.Math.Pow(10, 6)))) * (zi - zg + ((zk - zi) * sj) / (2 * l)) + (1 / (System.Math.Pow(10, 3))) * _qvStiff));
            return MSF;
        }

        public double CalcMSFEpp(double qvi, double t, double iy, double zi, double zg, double sj, double zk, double l, double _qvStiff)
        {
            double MST = 0;
            MST = qvi - (t / (System.Math.Pow(10, 6) * iy) * ((((zi - zg) * ((sj + sj - 1))) / 2) + (((zk - zi) * ((sj * sj) + (sj * sj - 1) + (sj - 1) * (sj - 1)))) / (6 * l) - (1 / (System.Math.Pow(10, 3) * l)) * _qvStiff));
            return MST;
        }

        public double CalcStiffPhi(double asj, double zj, double zg, double sj, double l)
        {
            double Phi = 0;
            // The weight (1 - sj/l) is 1 at node i and 0 at node k.
            Phi = asj * (zj - zg) * (1 - (sj / l));
            return Phi;
        }

        public double CalcPhi(double l, double zk, double zi, double zg, double iy, double qdi, double t, double _phiStiff)
        {
            double Phi = 0;
            Phi = -(((l * l) * (zk + 2 * zi - 3 * zg)) / (6 * iy));
            Phi = Phi + qdi * (l / t);
            Phi = Phi - ((l / (iy * t)) * _phiStiff);
            return Phi;
        }

        /// <summary>
        /// Linear interpolation: sj=0 gives zi and sj=l gives zk.
        /// </summary>
        public double ZCoordOfStiffenr(double zi, double zk, double sj, double l)
        {
            double zj = 0;
            zj = zi * (1 - (sj / l)) + zk * (sj / l);
            return zj;
        }

        public double CalcTotalShearFlow(double zi, double zk, double l, double zg, double iy, double t, double s, double qvi, double qdStifnr)
        {
            double qv = 0;
            // Same shape as CalcMSFStiffener, but without the power-of-ten scaling.
            qv = qvi - ((t * s * ((zi - zg) + ((zk - zi) * s) / (2 * l)) + qdStifnr) / (iy));
            return qv;
        }

        public double CalcEquivalenceThickness(double d, double r, double theta, double t)
        {
            return r * t * theta / d;
        }

        public double CalcEppMeanShearFlow(double qvi, double t, double iy, double zi, double zk, double zg, double sj, double sj_1, double l, double stiffnrQd)
        {
            // Mean flow over the span from sj_1 to sj, using the average height of that span.
            double qvi_1 = qvi - t * ((zi - zg) * (sj + sj_1) / 2 + (zk - zi) * (sj * sj + sj * sj_1 + sj_1 * sj_1) / (6 * l)) / iy - stiffnrQd / iy;
            return qvi_1;

        }

        public double CalcSc(double b, double a1, double a2)
        {
            // b plus the mean of a1 and a2.
            return b + (a1 + a2) / 2;

        }

        public double CalcC(double b, double d)
        {
            // Hypotenuse of b and d.
            return System.Math.Sqrt(b * b + d * d);

        }
    }
}
