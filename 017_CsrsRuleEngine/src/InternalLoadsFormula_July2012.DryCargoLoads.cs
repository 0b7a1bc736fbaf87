/*
 * Static formulas for loads inside a cargo hold: the height and shape of a dry bulk cargo surface,
 * equivalent steel coil masses, and the static and dynamic pressures and forces these produce. The
 * methods keep no state of their own; callers pass one method's result into the next. One common
 * chain is h1 and h2 into hccl, then hc, then zc, and on to pbs or pbd together with kc. Angles
 * come in as degrees and are converted with DegToRad before trigonometry. The shared inputs are
 * the table sm_n2DecTable and the multiplier CGD.sm_g, and many results pass through
 * LogInQbFormat, whose return value is what gets returned.
 */
using System;
using System.Collections.Concurrent;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.NonRuleCalculationsModule;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class InternalLoadsFormula_July2012
    {
        /// <summary>
        /// Returns 0 when n3 has no entry in sm_n2DecTable, and also when the entry gives no
        /// values. Otherwise each stored function in the entry is applied to the ratio l/lst (for
        /// example l=12 and lst=4 give 3), and the first result is taken.
        /// </summary>
        public static int CalcNoOfLoadpts_n2(int n3, double l, double lst)
        {
            int n2 = 0;

            if (sm_n2DecTable.ContainsKey(n3))
            {
                var lbylst = (l / lst).LogInQbFormat("lbylst");
                var values =
                    sm_n2DecTable[n3].GetValuesByIndex(x => x(lbylst));
                n2 = values.FirstOrDefault();
            }

            return n2;
        }

        public static double CalcHeight1_h1(double m,       double cargodensity, 
                                            double bh,      double hhpl,
                                            double angleofrepose,
                                            double lh,      double blb, 
                                            double vts)
        {
            double h1 = 0;
            // Example: m=1000, cargodensity=1, bh=10, lh=10, hhpl=2, blb=6, angleofrepose=0, vts=0
            // gives 10 - 1.6 - 0 + 0 = 8.4. Nothing clamps the result, so a small mass can make h1
            // negative; the hccl variant built from h11 and h22 covers that case.
            h1 = m / (cargodensity * bh * lh)
                        - (bh + blb) / (2 * bh) * hhpl
                        - 0.1875 * bh * Math.Tan(angleofrepose.DegToRad() / 2.0)
                  + vts / (bh * lh);

            return h1.LogInQbFormat("height");
        }
            
        public static double CalcMaxCargoBreadth_b2(double lh, double m, 
                                                    double cargodensity, 
                                                    double vts, 
                                                    double hhpl, 
                                                    double bh, 
                                                    double blb, 
                                                    double angleofrepose)
        {
            double b2 = 0;
            // bh must exceed blb. If they are equal, both hhpl terms divide by zero, and a
            // negative value under the root gives NaN.
            b2 = Math.Sqrt((1.0 / lh
                               * ((m / cargodensity) + vts)
                               + 0.5 * (hhpl * Math.Pow(blb, 2)) / (bh - blb)                           
                               + (Math.Pow(bh, 2) / 16.0) 
                               * Math.Tan((angleofrepose.DegToRad() / 2.0)))
                           / (0.5 * ((hhpl / (bh - blb)) 
                                     + 0.5 * (Math.Tan(angleofrepose.DegToRad() / 2.0)))));

            return b2.LogInQbFormat("maximum breadth of the cargo");
        }

        public static double CalcHeight2_h2(double bh, double angleofrepose)
        {
            double h2 = 0;

            // Example: bh=20 and a repose angle of 90 degrees give tan(45°)=1, so h2 = 5.
            h2 = (bh / 4.0) * Math.Tan(angleofrepose.DegToRad() / 2.0);

            return h2;
        }

        public static double CalcCargoSurfaceHeightAtCentreline_hccl(double hhpl, double h1, double h2)
        {
            double hccl = 0;

            // Used when h1 is not negative, so the surface sits above the hopper top hhpl.
            hccl = hhpl + h1 + h2;

            return hccl;
        }

        public static double CalcCargoSurfaceHeightAtCenterlineForh1ltZero_hccl(double h11, double h22)
        {
            double hccl = 0;

            // Used instead of the hhpl + h1 + h2 sum when h1 is below zero and the cargo does not
            // reach the hopper top.
            hccl = h11 + h22;

            return hccl;
        }

        public static double CalcHeight_h11(double hhpl, double b2, double bib, double bh)
        {
            double h11 = 0;
            // Interpolates along the hopper slope: b2 equal to bib gives 0, and b2 equal to bh
            // gives hhpl. bh equal to bib divides by zero.
            h11 = hhpl * ((b2 - bib) / (bh - bib));

            return h11.LogInQbFormat("height");
        }

        public static double CalcHeight_h22(double b2, double bh, double angleofrepose)
        {
            double h22 = 0;

            // Negative when b2 is less than bh/2, which lowers hccl below h11.
            h22 = ((b2 / 2.0) - (bh / 4.0)) * Math.Tan(angleofrepose.DegToRad() / 2.0);

            return h22;
        }

        public static double CalcHeightOfCargoSurface_hc(double hccl, double y, double bh, double angleofrepose)
        {
            double hc = 0;
            // Symmetric about the centreline because Abs(y) is used. For |y| below bh/4 the
            // bracket is negative and hc rises above hccl. Example: hccl=10, bh=20, y=-8, repose
            // 90°: 10 - (8-5)*1 = 7.
            hc = hccl - ((Math.Abs(y) - (bh / 4.0)) * Math.Tan(angleofrepose.DegToRad() / 2.0));
            return hc;
        }

        

        public static double CalcHeightOfCargoUpperSurface_zc(double hdb, double hc)
        {
            double zc = 0;

            // Adds the double bottom height so hc is measured from the same base as the z values
            // passed to the pressure methods.
            zc = hdb + hc;

            return zc;
        }

        public static double CalcCoefficient_kc(double alpha, double angleofrepose)
        {
            double kc = 0;

            // Equals 1 at alpha=0 and falls to 1 - sin(angleofrepose) at alpha=90°, so for repose
            // angles from 0 to 90° kc stays between 0 and 1.
            kc = Math.Cos(alpha.DegToRad()) * Math.Cos(alpha.DegToRad())
                   + (1 - Math.Sin(angleofrepose.DegToRad()))
                     * (Math.Sin(alpha.DegToRad())
                        * Math.Sin(alpha.DegToRad()));

            return kc;
        }

        public static double CalcEquivalentMassOfSteelCoils_msc_ib(double ks, double w, 
                                                                   double n1, double n2, 
                                                                   double n3)
        {
            double msc_ib = 0;
            // n3 of zero divides by zero and gives infinity or NaN.
            msc_ib = ks * w * (n1 * n2 / n3);
            return msc_ib.LogInQbFormat("equivalent mass of steel coils");
        }

        public static double CalcEquivalentMassOfSteelCoilsForn2gt10_msc_ib(double ks, double w, 
                                                                            double n1, 
                                                                            double l, double lst)
        {
            double msc_ib = 0;
            // Same as the method above with n2/n3 replaced by l/lst.
            msc_ib = ks * w * n1 * (l / lst);
            return msc_ib.LogInQbFormat("equivalent mass of steel coils");
        }

        public static double CalcEquivalentMassOfSteelCoils_msc_hs(double ck, double w, 
                                                                   double n2, 
                                                                   double n3)
        {
            double msc_hs = 0;
            // Uses ck in place of ks and has no n1 factor, unlike the inner bottom mass.
            msc_hs = ck * w * (n2 / n3);
            return msc_hs.LogInQbFormat("equivalent mass of steel coils");
        }

        public static double CalcEquivalentMassOfSteelCoilsForn2gt10_msc_hs(double ck, double w, 
                                                                            double l, double lst)
        {
            double msc_hs = 0;
            // Same as the method above with n2/n3 replaced by l/lst.
            msc_hs = ck * w * (l / lst);
            return msc_hs.LogInQbFormat("equivalent mass of steel coils");
        }

        public static double CalcArea_sa(double s0, double vhc, double lh)
        {
            double sa = 0;
            // Spreads the extra volume vhc over the hold length lh and adds it to the section area
            // s0.
            sa = s0 + (vhc / lh);
            return sa.LogInQbFormat("area");
        }

        public static double CalcHeight_h0(double sa, double bh)
        {
            double h0 = 0;
            // Turns the area into an equivalent uniform depth over the full hold breadth.
            h0 = sa / bh;
            return h0.LogInQbFormat("vertical distance"); ;
        }

        public static double CalcHeightOfCargoSurfaceForFullCargoHolds_hc(double hhpu, double h0)
        {
            double hc = 0;
            hc = hhpu + h0;
            return hc;
        }

        public static double CalcDryBulkCargoStaticPressure_pbs(double bulkcargodensity, double kc, 
                                                                 double zc, double z)
        {
            double pbs = 0;
            // Points above the cargo surface (z > zc) would give a negative value, so Max clamps
            // the pressure to 0 there.
            pbs = Math.Max(bulkcargodensity * (CGD.sm_g) * kc * (zc - z), 0);
            return pbs;
        }

        public static double CalcCOGinTransverPos_ygsc(double epsilon, double bh)
        {
            double ygsc = 0;
            // The result scales linearly with epsilon, so the sign and size of epsilon set which
            // side and how far.
            ygsc = epsilon * (bh / 4.0);
            return ygsc;
        }

        /// <summary>
        /// Calculate COG of steel coil cargoes in vertical position.
        /// </summary>
        /// <param name="hdb">Height of double bottom</param>
        /// <param name="n1">n1 is number of steel coils for the breadth of hold</param>
        /// <param name="dsc">diameter of steel coil</param>
        /// <returns>COG of steel coil cargoes in vertical position</returns>
        public static double CalcCOGinVerticalPos_zgsc(double hdb, double n1, double dsc)
        {
            double zgsc = 0;
            // With n1=1 this is hdb + dsc/2. Each further coil adds a layer step of sqrt(3)/2
            // diameters, so n1=3 gives hdb + (1+sqrt(3))*dsc/2.
            zgsc = hdb + (1 + (n1 - 1) * (Math.Sqrt(3) / 2.0)) * (dsc / 2.0);
            return zgsc;
        }

        public static double CalcStaticLoadOnInnerBottomDueToSteelCoils_fsc_ib_s(double msc_ib)
        {
            double fsc_ib_s = 0;
            fsc_ib_s = msc_ib * CGD.sm_g;
            return fsc_ib_s;
        }

        public static double CalcStaticLoadOnHopperSideDueToSteelCoils_fsc_hs_s(double msc_hs)
        {
            double fsc_hs_s = 0;
            fsc_hs_s = msc_hs * CGD.sm_g;
            return fsc_hs_s;
        }

        public static double CalcDynamicLoadOnInnerBottomDueToSteelCoils_fsc_ib_d(double msc_ib, double az)
        {
            double fsc_ib_d = 0;
            // az is multiplied in directly with no CGD.sm_g factor, unlike the static loads above.
            fsc_ib_d = msc_ib * az;
            return fsc_ib_d;
        }

        public static double CalcDynamicLoadOnHopperSideDueToSteelCoils_fsc_hs_d
                                    (double epsilon,
                                     double msc_hs,
                                     double cyr, double ar, double ygsc,
                                     double r, double zgsc, double thetah,
                                     double cys, double asway)
        {
            double fsc_hs_d = 0;
            // Atan returns radians, so thetah is converted before the subtraction. If r equals
            // zgsc, the ratio becomes infinite and Atan gives π/2, or NaN when ygsc is also 0.
            fsc_hs_d = epsilon * msc_hs * (cyr * ar
                                             * Math.Sin(Math.Atan(Math.Abs(ygsc / (r - zgsc)))
                                                         - thetah.DegToRad())
                                           - cys * asway * Math.Sin(thetah.DegToRad()));
            return fsc_hs_d.LogInQbFormat("dynamic load");
        }


        public static double CalcTotalLoadDueToSteelCoilCargoesOnInnerBottom_fsc_ib(double cxg,
                                                                                    double phi, 
                                                                                    double cyg,
                                                                                    double theta,
                                                                                    double fsc_ib_s,
                                                                                    double fsc_ib_d)
        {
            double fsc_ib = 0;
            // Only the static part is scaled by the cosines of the scaled angles phi and theta;
            // the dynamic part is added unscaled.
            fsc_ib = Math.Cos(cxg * phi.DegToRad()) 
                        * Math.Cos(cyg * theta.DegToRad())
                            * fsc_ib_s + fsc_ib_d;
            return fsc_ib;
        }

        public static double CalcTangentialRollAcceleration_ar(double theta,  double ttheta,
                                                               double ygsc,   double r, 
                                                               double zgsc)
        {
            double ar = 0;
            // Converts theta from degrees inline with π/180, which matches DegToRad. The square
            // root is the distance from (ygsc, zgsc) to the point (0, r). A ttheta of zero divides
            // by zero.
            ar = theta *(Math.PI/180.0) 
                        * Math.Pow((2.0*Math.PI)/ttheta, 2)
                            * Math.Sqrt(Math.Pow(ygsc,2) + Math.Pow(r- zgsc, 2));
            return ar.LogInQbFormat("tangential roll acceleration");
        }

        public static double CalcTotalLoadDueToSteelCoilCargoesOnHopperSide_fsc_hs(double thetah,
                                                                                   double epsilon,
                                                                                   double cyg,
                                                                                   double theta,
                                                                                   double cxg,
                                                                                   double phi,
                                                                                   double fsc_hs_s,
                                                                                   double fsc_hs_d)
        {
            double fsc_hs = 0;
            // Here epsilon, cyg and theta shift the hopper angle before the cosine, rather than
            // multiplying the load.
            fsc_hs = Math.Cos(thetah.DegToRad() + epsilon * cyg * theta.DegToRad()) 
                       * Math.Cos(cxg * phi.DegToRad())
                           * fsc_hs_s
                               + fsc_hs_d;
            return fsc_hs;
        }

        public static double CalcAngleBetweenInnerBottomPlateAndHopperSlopingPlate_thetah(double hhpl, double bh, double blb)
        {
            double thetah = 0;
            // Example: hhpl=2, bh=10, blb=6 gives Atan(1) = 45 degrees. Unlike most of these
            // methods, the result is returned in degrees.
            thetah = Math.Atan((2.0 * hhpl) / (bh - blb)).ToDeg();
            return thetah;
        }

        public static double CalcAreaBasedOnMidShipCargoHold_s0(double y_p1, double y_p2, 
                                                                 double z_p1, double z_p2, double z_p3)
        {
            double s0 = 0;
            // Example: y_p1=10, y_p2=4, z_p1=0, z_p2=2, z_p3=5 gives 6*2 + 8*5 = 52.
            s0 = (y_p1 - y_p2) * (z_p2 - z_p1) 
                    + 2.0 * y_p2 * (z_p3-z_p1);
            return s0;
        }

        public static double CalcDryBulkCargoDynamicPressure_pbd(double fbeta, double bulkcargodensity, 
                                                                 double distAptoAE,
                                                                 double ax, double xg, double x,
                                                                 double ay, double yg, double y, 
                                                                 double kc, 
                                                                 double az, double zc, double z)
        {
            double pbd = 0;
            // The x lever arm is shifted by distAptoAE. Unlike pbs, there is no CGD.sm_g factor
            // and no clamp at zero, so the result can be negative.
            pbd = fbeta * bulkcargodensity 
                        * (0.25 *ax * (xg - distAptoAE - x) 
                                + 0.25 * ay * (yg - y) 
                                        + kc * az * (zc - z));
            return pbd;
        }

        public static double ConcentratedLoads_Fus(double loadValue)
        {
            double Fus = loadValue;
            return Fus;
        }

        public static double ConcentratedLoads_Fud(
                                  EnumDesignLoadScenario loadScenario,
                                  double az, double fus, double fBeta)
        {
            double n1 = 0;
            double Fud = 0;

            // This local n1 is the load divided by CGD.sm_g, giving a mass; it is not the coil
            // count used elsewhere.
            n1 = fus / CGD.sm_g;

            // For any scenario other than these three, Fud stays 0.
            if ((EnumDesignLoadScenario.CargoHoldStructure1_Homogeneous == loadScenario)
                || (EnumDesignLoadScenario.CargoHoldStructure2_Condition1 == loadScenario)
                || (EnumDesignLoadScenario.CargoHoldStructure3_Condition2 == loadScenario))
            {
                Fud = n1 * fBeta * az;
            }

            return Fud;
        }
    }
}
