/*
 * Computes hull girder shear quantities for the shear force correction of longitudinal bulkheads
 * and the stringer load steps, and looks up the permissible shear stress for a design load
 * scenario. That stress comes from a static table of delegates keyed by scenario.
 * InitTauhPermDecTable builds the table lazily and CalcTauhPerm reads it;
 * Calc_PermissibleShearStress runs the init before it parses its strings and does the lookup. The
 * expression-bodied wrappers only forward to the Calc methods, some with reordered arguments.
 * Apart from the table, the methods keep no state and return plain doubles.
 */
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    using Common.CommonEntities.Enumeration;
    using Common.StructuralObjects;
    using NonRuleCalculationsModule;
    using System;

    public class HullGirderShearAssessmentFormula_July2012
    {
        /// <summary>
        /// Every entry divides a constant by k; with k = 0.78, 120 / k gives about 153.8, and k = 0
        /// gives infinity.
        /// </summary>
        public delegate double TauhPermDelegate(ShipType ship, EnumClassNotation classNotation, double k);
        
        /// <summary>
        /// Provides a container for storage of the formula-dependent shear stress value,
        /// which is used to calculated the equivEvThickn value
        /// </summary>
        static ConcurrentDecisionTable<EnumDesignLoadScenario, TauhPermDelegate> sm_tauhPermissible = null;
        
        #region Methods

        /// <summary>
        /// The constructor sets nothing; the instance methods depend only on their arguments,
        /// except CalcTauhPerm, which reads the static table.
        /// </summary>
        public HullGirderShearAssessmentFormula_July2012()
        {
            
            
        }
        /// <summary>
        /// This must run before CalcTauhPerm, which calls ContainsKey on the field directly and
        /// would dereference null otherwise; the null test turns repeat calls into no-ops.
        /// </summary>
        public static void InitTauhPermDecTable()
        {
            if (sm_tauhPermissible == null)
            {
                sm_tauhPermissible = new ConcurrentDecisionTable<EnumDesignLoadScenario, TauhPermDelegate>();
                sm_tauhPermissible.TryAdd(EnumDesignLoadScenario.HSA_FD1_PEAK, delegate(ShipType ship, EnumClassNotation classNotation, double k)
                {
                    return (120.0 / k);
                });

                sm_tauhPermissible.TryAdd(EnumDesignLoadScenario.HSA_FD2_SQUARE, delegate(ShipType ship, EnumClassNotation classNotation, double k)
                {
                    return (120.0 / k);
                });

                // The seagoing scenarios the shear flow calculator assesses: tau-perm = 120 / k (CSR Pt 1 Ch 5 Sec 1).
                sm_tauhPermissible.TryAdd(EnumDesignLoadScenario.HSID, (ship, classNotation, k) => 120.0 / k);
                sm_tauhPermissible.TryAdd(EnumDesignLoadScenario.HSIDSW, (ship, classNotation, k) => 120.0 / k);

                //This condition is only applicable for BC. For DH/GO/GI, we do not perfom this check. WHY? BECAUSE NO HSA_HUNGING_QD3 has been DEFINED for DH/GO/GI 
                sm_tauhPermissible.TryAdd(EnumDesignLoadScenario.HSA_HUNGING_QD3, delegate(ShipType ship, EnumClassNotation classNotation, double k)
                {
                    // tauhperm stays 0.0 unless both tests pass: a bulk carrier with DSIL and k =
                    // 1 gives 120, while any other ship or notation gives 0.0.
                    double tauhperm = 0.0;

                    if (ship == ShipType.BULK_CARRIER)
                    {
                        if (classNotation == EnumClassNotation.DSIL_C || classNotation == EnumClassNotation.DSIL)
                        {
                            tauhperm = 120.0 / k;
                        }

                    }

                    return tauhperm;
                });

                sm_tauhPermissible.TryAdd(EnumDesignLoadScenario.HSA_HOGGING_QD4, delegate(ShipType ship, EnumClassNotation classNotation, double k)
                {
                    // This scenario uses 105 rather than 120; for k = 1 it gives 105.
                    return (105.0 / k);
                });
            }

        }

        public double Area(double width, double netthickness)
        {
            // The result is in whatever units the two inputs carry; the wrappers below pass height
            // and thickness here.
            double area = width * netthickness;
            return area;
        }

        /// <summary>The shear area of a side shell strake: its height by its thickness (the form the assessment calls).</summary>
        public double AreaOfSideShellFormula(double height, double thickness) => Area(height, thickness);
        /// <summary>The shear area of a web plate: its height by its net thickness (the form the inner hull and centre line areas call).</summary>
        public double GetAreaofWebPlates(double height, double thickness) => Area(height, thickness);

        // The shear force correction and the stringer steps under the names the assessment calls
        // them by (CSR Pt 1 Ch 5 Sec 1, shear force correction of longitudinal bulkheads).
        public double CalculateF3(bool centerLineBhd, double a1, double a2, double a3, EnumCompartmentRegion region) => CalcDistributionFactor(centerLineBhd, a1, a2, a3, region);
        /// <summary>
        /// Arguments pass straight through in the same order.
        /// </summary>
        public double Calculate_Fdhp(double wct, double wcwbt, double psw, double b2, double ltk, double tmean, double tsc) => CalcFdbPositive(wct, wcwbt, psw, b2, ltk, tmean, tsc);
        /// <summary>The caller hands the cargo density third and the sea water density last: each goes to its own term.</summary>
        public double Calculate_Fdhn(double wct, double wcwbt, double rhoL, double b2, double ltk, double tmean, double tsc, double vct, double psw) => CalcFdbNegative(wct, wcwbt, psw, b2, ltk, tmean, tsc, vct, rhoL);
        public double CalculateK3(bool centerLineBhd, double n, double f3, double r) => CalcK3(centerLineBhd, n, f3, r);
        public double Calculate_Shear_Force_Correction(double k3, double fdb) => CalcShearForceCorrection(k3, fdb);
        /// <summary>
        /// The three Calculate_Fstk overloads are told apart only by their parameter lists: four
        /// numbers and a bool give CalcHk, five numbers and a bool give CalcHk_1, and four numbers
        /// alone give CalcFstk.
        /// </summary>
        public double Calculate_Fstk(double zstk, double zstk_1, double hdb, bool first) => CalcHk(zstk, zstk_1, hdb, first);
        public double Calculate_Fstk(double zstk, double zstk_1, double hdb, double hblk, bool last) => CalcHk_1(zstk, zstk_1, hdb, hblk, last);
        public double Calculate_Fstk(double pstk, double bstk, double hk, double hk1) => CalcFstk(pstk, bstk, hk, hk1);
        public double Calculate_Hhtk(double zstk, double hdb, double hblk, double hk, double hk1) => CalcHttk(zstk, hdb, hblk, hk, hk1);
        /// <summary>
        /// Calculate_Qstk returns the pressure from CalcPstk, and Calculate_Psk returns the load
        /// from CalcQstk.
        /// </summary>
        public double Calculate_Qstk(double density, double httk) => CalcPstk(density, httk);
        public double Calculate_Psk(double fstk, double zstk, double hdb, double hblk) => CalcQstk(fstk, zstk, hdb, hblk);
        public double Calc_ThicknessDeduction(double deltaq3, double hblk, double tauiper, double xblk, double ltk, double zp, double hdb) => CalcThicknessReduction(deltaq3, hblk, tauiper, xblk, ltk, zp, hdb);
        public double Calc_tsiFstk(double qstk, double lstk, double tsfin50) => CalcTauSti(qstk, lstk, tsfin50);
        public double Calc_TsiN50(double tsfin50, double taustik, double tauiperm) => CalcLBDEqNetThicknessPlate(tsfin50, taustik, tauiperm);
        public double Calc_ShearCapacityOfHull(double tauiperm, double tin50, double qvi) => CalcHullGirderShearCapacity(tauiperm, tin50, qvi);
        /// <summary>The permissible shear stress for the ship type and class notation the caller names.</summary>
        public double Calc_PermissibleShearStress(EnumDesignLoadScenario designLoad, string ship, string classNotation, double k)
        {
            InitTauhPermDecTable();
            // Enum.Parse throws ArgumentException when a string matches no member name and is not
            // numeric.
            return CalcTauhPerm(designLoad, (ShipType)Enum.Parse(typeof(ShipType), ship), (EnumClassNotation)Enum.Parse(typeof(EnumClassNotation), classNotation), k);
        }

        public double CalcPstk(double density, double httk)
        {
            double pstk = 0;
            // Pressure is g times density times head; for example density 1.025 and httk 10 give
            // 10.25 times CGD.sm_g.
            pstk = CGD.sm_g * density * httk;
            return pstk;
        }

        public double CalcFstk(double pstk, double bstk, double hk, double hk1)
        {
            double fstk = 0;

            // Load is pressure times breadth times the mean of the two heights: pstk 50, bstk 2,
            // hk 3 and hk1 5 give 50 * 2 * 4 = 400.
            fstk = pstk * bstk * (hk + hk1) / 2;

            return fstk;
        }

        public double CalcQstk(double fstk, double zstk, double hdb, double hblk)
        {
            double qstk = 0;

            // hdb is scaled by 1000 to match zstk and hblk; the factor runs from 0.8 * fstk when
            // zstk equals hdb * 1000 down to 0 when zstk is at hdb * 1000 + hblk.
            qstk = 0.8 * fstk * (1 - ((zstk - hdb * 1000) / hblk));

            return qstk;
        }

        public double CalcTauSti(double qStk, double lStk, double tsfin50)
        {
            //Added the new condition to make it parallel to Worksheet code.
            double taustk = 0;
            // The first term is 1000 times the second, so a positive quotient takes the first (q
            // 2, l 1, t 10 gives 200) and a negative one takes the second (q -2 gives -0.2); lStk
            // or tsfin50 of zero divides by zero.
            taustk = Math.Max((qStk * 1000 / (lStk * tsfin50)), (qStk / (lStk * tsfin50)));
            return taustk;
        }

        public double CalcLBDEqNetThicknessPlate(double tsfin50, double taustik, double tauiperm)
        {
            double equiEvNetThickness = 0;

            // tsfin50 10, taustik 30 and tauiperm 120 give 10 * 0.75 = 7.5; taustik above tauiperm
            // makes the result negative.
            equiEvNetThickness = tsfin50 * (1 - (taustik / tauiperm));
            return equiEvNetThickness;
        }

        public double CalcHk(double zstk, double zstk_1, double hdb, bool first)
        {
            // The first stringer spans 0.8 of its height above the double bottom: zstk 5000 and
            // hdb 2 give 0.8 * 3000 = 2400; other stringers take the gap to the one below.
            if (first)
            {
                return (0.8 * (zstk - (hdb * 1000)));
            }
            return (zstk - zstk_1);
        }

        public double CalcHk_1(double zstk, double zstk_1, double hdb, double hbhd, bool last)
        {
            if (last)
            {
                // The last stringer spans 0.8 of the distance from zstk_1 to the bulkhead top: hdb
                // 2, hbhd 10000 and zstk_1 9000 give 0.8 * 3000 = 2400.
                return (0.8 * ((hdb * 1000) + hbhd - zstk_1));
            }
            return (zstk - zstk_1);
        }

        public double CalcHttk(double zstk, double hdb, double hblk, double hk, double hk_1)
        {
            // This simplifies to hdb * 1000 + hblk - zstk + 0.25 * (hk - hk_1), so with equal
            // spans it is just the distance from zstk to the bulkhead top.
            return ((hdb * 1000) + hblk - (0.5 * (zstk - (0.5 * hk) + (zstk + (0.5 * hk_1)))));
        }

        public double CalcGamma(double b80, double aqn50, double ipsmn50)
        {
            double gamma = 0;
            // b80 2, aqn50 1 and ipsmn50 1200 give 1 + 300 * 4 / 1200 = 2; positive inputs keep
            // gamma above 1.
            gamma = 1 + 300 * b80 * b80 * aqn50 / ipsmn50;
            return gamma;
        }

        public double CalcTotalEfficiency(double n, double ns, double aqn50, double gamma)
        {
            double totalEff = 0;
            // n 10 and ns 2 give ((10 - 2) / 2 - 1) = 3, so the result is 3 * aqn50 / gamma.
            totalEff = ((n - ns) / 2 - 1) * aqn50 / gamma;
            return totalEff;
        }

        public double CalcRatioOfLoadBtWshdAndLbd(double a1n50, double a2n50, double a3n50, double atn50, double b80, double ns, double R, double ltk)
        {
            double ratio = 0;

            // The constant 2.0 * 10^4 * 0.000001 equals 0.02, so the second denominator term is
            // 0.02 * b80 * (ns + 1) * a3n50 / (ltk * (ns * atn50 + R)).
            ratio = 1 / ((a3n50 / (a1n50 + a2n50)) + (2.0 * Math.Pow(10.0, 4.0) * b80 * (ns + 1) * a3n50 * 0.000001 / (ltk * (ns * atn50 + R))));
            return ratio;
        }

        public double CalcShearForceCorrection(double k3, double fdb)
        {
            double corrFactor = 0;

            // Half of k3 times the double bottom force; a negative k3 gives a negative correction.
            corrFactor = 0.5 * k3 * fdb;
            return corrFactor;
        }

        public double CalcK3(bool centrLineLBhd, double n, double f3, double r)
        {
            double k3 = 0;
            if (centrLineLBhd)
            {
                // Centre line bulkhead: n 1 and f3 0.1 give 0.4 * 0.5 - 0.1 = 0.1.
                k3 = 0.4 * (n / (1 + n)) - f3;
            }
            else
            {
                // Other bulkheads also divide by r + 1: n 1, r 1 and f3 0.1 give 0.5 * 0.5 * 0.5 -
                // 0.1 = 0.025.
                k3 = 0.5 * (n / (1 + n) * (1 / (r + 1))) - f3;
            }
            return k3;
        }

        public double CalcFdbPositive(double wct, double wcwbt, double psw, double b2, double ltk, double tmean, double tsc)
        {
            double fdb = 0;
            // The larger of the absolute imbalance at tmean and the sea water term at 0.9 * tsc is
            // scaled by g; only the first term is made absolute.
            fdb = CGD.sm_g * Math.Max(Math.Abs(wct + wcwbt - psw * b2 * ltk * tmean), psw * b2 * ltk * 0.9 * tsc);
            return fdb;
        }

        public double CalcFdbNegative(double wct, double wcwbt, double psw, double b2, double ltk, double tmean, double tsc, double vs_ct, double rhoL)
        {
            double fdb = 0;
            // Math.Max floors the cargo density at 1.025, so rhoL 0.9 is used as 1.025 and rhoL
            // 1.5 stays 1.5.
            fdb = CGD.sm_g * Math.Max(Math.Abs(wct + wcwbt - psw * b2 * ltk * tmean), Math.Abs(vs_ct * Math.Max(rhoL, 1.025) - psw * b2 * ltk * 0.6 * tsc));
            return fdb;
        }

        public double CalcThicknessReduction(double deltaq3, double hblk, double tauiper, double xblk, double ltk, double zp, double hdb)
        {
            double thkRed = 0;
            // The length factor falls from 1 at xblk 0 to 0 at xblk = 0.5 * ltk, and the height
            // factor falls from 2 at zp = hdb * 1000 to 0 at zp = hdb * 1000 + hblk.
            thkRed = deltaq3 * 1000 / (hblk * tauiper) * (1 - xblk / (0.5 * ltk)) * (2 - 2 * (zp - hdb * 1000) / (hblk));
            return thkRed;
        }

        public double CalcDistributionFactor(bool centerLineBhd, double a1n_50, double a2n_50, double a3n_50, EnumCompartmentRegion compartmentRegion)
        {
            double dactorFactor = 0;

            if (centerLineBhd)
            {
                // Only centre line bulkheads look at the region; off-centre ones use the same
                // formula in every region.
                if (compartmentRegion == EnumCompartmentRegion.CARGO)
                {
                    dactorFactor = 0.504 - 0.076 * (a1n_50 / a2n_50) - 0.156 * (a2n_50 / a3n_50);
                }
                else
                {
                    // Outside the cargo region a2n_50 drops out, leaving only the ratio a1n_50 /
                    // a3n_50.
                    dactorFactor = 0.538 - 0.152 * (a1n_50 / a3n_50);
                }

            }
            else
            {
                dactorFactor = 0.353 - 0.049 * (a1n_50 / a2n_50) - 0.095 * (a2n_50 / a3n_50);
            }
            return dactorFactor;
        }

        public double CalcHullGirderShearCapacity(double tauiperm, double tin50, double qvi)
        {
            double  V = 0;
            // The stress is scaled by 10^-3; a qvi of zero divides by zero.
            V = tauiperm * (Math.Pow(10, -3)) * tin50 / qvi;
            return V;
        }
        public  bool AceptanceCrieteriaForPrmVSF(double qsw, double qwvPos, double qwvNeg, double qswP, double qswF)
        {
            
            return false;
        }

        /// <summary>
        /// Permissible hull girder shear stress of longitudinal strength members (LBD) for the given design load scenario
        /// </summary>
        public double CalcTauhPerm(EnumDesignLoadScenario designLoad, ShipType ship, EnumClassNotation classNotation, double k)
        {
            // A scenario missing from the table returns 0.0, the same value the QD3 entry gives
            // for a ship or notation it does not cover, so callers cannot tell these two cases
            // apart.
            if (sm_tauhPermissible.ContainsKey(designLoad))
            {
                return sm_tauhPermissible[designLoad](ship, classNotation, k);
            }

            return 0.0;
        }
        #endregion
    }
}
