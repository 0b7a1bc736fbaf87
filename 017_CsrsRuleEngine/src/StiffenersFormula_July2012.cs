/*
 * Computes stiffener check values: scenario and load-type coefficients, the buckling factor Cs,
 * the section modulus Z, net web thickness, web and flange slenderness ratios, and a yield-stress
 * criterion. Fixed per-key values and small formulas are held in static decision tables keyed by
 * integer, bool, load type, profile type or strake type. The static constructor fills each table
 * once. The lookup methods return 0 when a key is missing. The other methods are plain arithmetic,
 * and SectionModulus_Z and NetWebThickness_tw take as parameters the kinds of values returned by
 * Cs, StiffenerSi, Ct, CalcK3 and Dshr.
 */
using Csrs.NonRuleCalculationsModule;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public class StiffenersFormula_July2012
    {
        /// <summary>
        /// Signature of the keyed coefficient formulas. The result depends on the design load
        /// scenario and on whether the bending efficiency is positive.
        /// </summary>
        delegate double Coefficient(EnumDesignLoadScenario designloadScenario, double bendingEfficiency);
        /// <summary>
        /// Signature of the Ct formulas; each formula picks its value only by comparing the load
        /// set id.
        /// </summary>
        delegate double CtDelegate(EnumLoadSetId loadset);
        /// <summary>
        /// Signature of the Cs formulas. All of them cap the result at csmax and reduce it by
        /// alphas times the stress ratio |sigmaHg|/reh.
        /// </summary>
        delegate double CsDelegate(double sigmaHg, double betas, double alphas, double reh, double csmax);

        /// <summary>
        /// Signature of the K3 formulas, which take the span l and the length lp.
        /// </summary>
        delegate double K3Delegate(double l, double lp);
        
        /// <summary>
        /// Signature of the per-profile outstanding flange breadth formulas. b1f is only used by
        /// the L profile.
        /// </summary>
        delegate double CalcbfoutDelegate(double flangeBreadth, double b1f, double webThickness);

        /// <summary>
        /// Signature of the Si formulas. The ship type can change the value for some strake types.
        /// </summary>
        delegate double SiDelegate(ShipType shipType);

        /// <summary>
        /// Keyed by isStiffenerSide. The key decides which sign of sigmaHg leaves Cs at csmax.
        /// </summary>
        static ConcurrentDecisionTable<bool, CsDelegate> sm_csDecTable;

        /// <summary>
        /// Holds entries only for ACTION and DYNAMIC, so Ct returns 0 for any other load type.
        /// </summary>
        static ConcurrentDecisionTable<LoadType, CtDelegate> sm_stiffenerCtDecTable;

        /// <summary>
        /// Keys 1 to 10 only. CalcK3 handles keys above 10 on its own, and keys below 1 fall
        /// through to 0.
        /// </summary>
        static ConcurrentDecisionTable<int, K3Delegate> sm_StiffenerK3DecTable;

        /// <summary>
        /// Constant web slenderness coefficient per profile type, read by Cw.
        /// </summary>
        static ConcurrentDecisionTable<StiffenerProfileType, double> sm_CwDecTable;

        /// <summary>
        /// Holds flange coefficients only for flanged profiles. BULB, BULB_ASYMMETRIC and FB have
        /// no entry, so Cf returns 0 for them.
        /// </summary>
        static ConcurrentDecisionTable<StiffenerProfileType, double> sm_CfDecTable;

        /// <summary>
        /// Keyed 1 to 3 and read through GetLocalScantlingStiffenerCoefficients.
        /// </summary>
        static ConcurrentDecisionTable<int, Coefficient> sm_CoefficientDecTable;

        /// <summary>
        /// Holds no entry for T_SYMMETRIC, HB, BULB or FB, so CalcBfout returns 0 for those
        /// profiles.
        /// </summary>
        static ConcurrentDecisionTable<StiffenerProfileType, CalcbfoutDelegate> sm_CalcBfoutDecTable;

        /// <summary>
        /// Si per strake type, read through GetSi and StiffenerSi.
        /// </summary>
        static ConcurrentDecisionTable<StrakeTypes, SiDelegate> sm_siDecTable;
		
		/// <summary>
		/// Runs each initialiser once before any static member is used, so the lookup methods can
		/// index the tables without a null check.
		/// </summary>
		static StiffenersFormula_July2012()
        {
            // Each init method checks its table for null first, so calling it again from outside
            // keeps the entries already built.
            initCoefficientDecTable();
            initCtDecTable();
            initCsDecTable();
            initStiffenerK3DecTable();
            initCwDecTable();
            initCfDecTable();
            initCalcBfoutDecTable();
            initSiDecTable();
        }

        public static void initCoefficientDecTable()
        {
            if (null == sm_CoefficientDecTable)
            {
                sm_CoefficientDecTable = new ConcurrentDecisionTable<int, Coefficient>();

                // Key 1 returns 1 only for a positive bending efficiency. Zero or a negative value
                // gives 0, whatever the scenario.
                sm_CoefficientDecTable.TryAdd(1, delegate(EnumDesignLoadScenario designloadScenario, double bendingEfficiency)
                {
                    return (bendingEfficiency > 0) ? 1 : 0;
                });

                // Key 2 checks the scenario first and then the sign. For the three listed
                // scenarios it gives 1 or 0.9; for any other scenario it gives 0.85 or 0.75. For
                // example, a different scenario with bendingEfficiency 0 gives 0.75.
                sm_CoefficientDecTable.TryAdd(2, delegate(EnumDesignLoadScenario designloadScenario, double bendingEfficiency)
                {
                    return (designloadScenario == EnumDesignLoadScenario.OperationalConditionForStiffeners ||
                            designloadScenario == EnumDesignLoadScenario.ExtremeTradingConditionForStiffeners ||
                            designloadScenario == EnumDesignLoadScenario.ExtremeTradingConditionForResultantBendingStress) ?
                           ((bendingEfficiency > 0) ? 1 : 0.9) : ((bendingEfficiency > 0) ? 0.85 : 0.75);
                });

                // Key 3 ignores bendingEfficiency. It gives 0.9 for the three listed scenarios and
                // 0.75 otherwise.
                sm_CoefficientDecTable.TryAdd(3, delegate(EnumDesignLoadScenario designloadScenario, double bendingEfficiency)
                {
                    return (designloadScenario == EnumDesignLoadScenario.OperationalConditionForStiffeners ||
                        designloadScenario == EnumDesignLoadScenario.ExtremeTradingConditionForStiffeners ||
                        designloadScenario == EnumDesignLoadScenario.ExtremeTradingConditionForResultantBendingStress) ?
                        0.9 : 0.75;
                });
            }
        }

        public static void initCtDecTable()
        {
            if (null == sm_stiffenerCtDecTable)
            {
                sm_stiffenerCtDecTable = new ConcurrentDecisionTable<LoadType, CtDelegate>();

                // ACTION gives 1 only for LoadSet15_25 and 0.9 for every other load set.
                sm_stiffenerCtDecTable.TryAdd(LoadType.ACTION, delegate(EnumLoadSetId loadsetId)
                {
                    return loadsetId == EnumLoadSetId.LoadSet15_25 ? 1 : 0.9;
                });

                // DYNAMIC gives 0.85 only for LoadSet15_75p and 0.75 for every other load set.
                sm_stiffenerCtDecTable.TryAdd(LoadType.DYNAMIC, delegate(EnumLoadSetId loadsetId)
                {
                    return loadsetId == EnumLoadSetId.LoadSet15_75p ? 0.85 : 0.75;
                });
            }
        }
        /// <summary>
        /// Init the stiffener check internal cs's calculation delegate
        /// </summary>
        public static void initCsDecTable()
        {
            if (null == sm_csDecTable)
            {
                sm_csDecTable = new ConcurrentDecisionTable<bool, CsDelegate>();

                // When isStiffenerSide is true, a negative sigmaHg returns csmax directly.
                // Otherwise the result is min(csmax, betas - alphas*|sigmaHg|/reh). Example: betas
                // 1, alphas 0.5, sigmaHg 100, reh 235 gives 1 - 0.5*0.4255 = 0.787, below a csmax
                // of 0.9.
                sm_csDecTable.TryAdd(true, delegate(double sigmaHg, double betas, double alphas, double reh, double csmax)
                {
                    return (sigmaHg < 0) ? csmax : Math.Min(csmax, (betas - alphas * (Math.Abs(sigmaHg) / reh)));
                });

                // When isStiffenerSide is false the sign test is reversed: sigmaHg of zero or more
                // returns csmax, and only a negative stress reduces it.
                sm_csDecTable.TryAdd(false, delegate(double sigmaHg, double betas, double alphas, double reh, double csmax)
                {
                    return (sigmaHg >= 0) ? csmax : Math.Min(csmax, (betas - alphas * (Math.Abs(sigmaHg) / reh)));
                });

            }
        }

        public static void initStiffenerK3DecTable()
        {
            if (null == sm_StiffenerK3DecTable)
            {
                sm_StiffenerK3DecTable = new ConcurrentDecisionTable<int, K3Delegate>();

                // The loop with a switch gives each key 1 to 10 its own lambda. Each one subtracts
                // c*lp²/l from l, and the coefficient c shrinks as the key grows.
                for (int i = 1; i <= 10; i++)
                {
                    switch (i)
                    {
                        case 1:
                            // Key 1 returns l unchanged and ignores lp.
                            sm_StiffenerK3DecTable.TryAdd(i, (l, lp) => { return l; });
                            break;
                        case 2:
                            // Key 2 gives l - lp²/l; for example l 3 and lp 1 gives 3 - 1/3 =
                            // 2.667. Every formula from here on divides by l, so l must be
                            // non-zero.
                            sm_StiffenerK3DecTable.TryAdd(i, (l, lp) => { return l - lp * lp / l; });
                            break;
                        case 3:
                            sm_StiffenerK3DecTable.TryAdd(i, (l, lp) => { return l - 2 * lp * lp / (3 * l); });
                            break;
                        case 4:
                            sm_StiffenerK3DecTable.TryAdd(i, (l, lp) => { return l - 5 * lp * lp / (9 * l); });
                            break;
                        case 5:
                            sm_StiffenerK3DecTable.TryAdd(i, (l, lp) => { return l - lp * lp / (2 * l); });
                            break;
                        case 6:
                            sm_StiffenerK3DecTable.TryAdd(i, (l, lp) => { return l - 7 * lp * lp / (15 * l); });
                            break;
                        case 7:
                            sm_StiffenerK3DecTable.TryAdd(i, (l, lp) => { return l - 4 * lp * lp / (9 * l); });
                            break;
                        case 8:
                            sm_StiffenerK3DecTable.TryAdd(i, (l, lp) => { return l - 3 * lp * lp / (7 * l); });
                            break;
                        case 9:
                            sm_StiffenerK3DecTable.TryAdd(i, (l, lp) => { return l - 5 * lp * lp / (12 * l); });
                            break;
                        case 10:
                            sm_StiffenerK3DecTable.TryAdd(i, (l, lp) => { return l - 11 * lp * lp / (27 * l); });
                            break;
                    }
                }
            }
        }

        public static void initCwDecTable()
        {
            if (null == sm_CwDecTable)
            {
                sm_CwDecTable = new ConcurrentDecisionTable<StiffenerProfileType, double>();
                // HB, T and L profiles, including their sniped, internal, symmetric and asymmetric
                // variants, share the value 75.
                sm_CwDecTable.TryAdd(StiffenerProfileType.HB_INTERNAL, 75);
                sm_CwDecTable.TryAdd(StiffenerProfileType.HB_SNIPED, 75);
                sm_CwDecTable.TryAdd(StiffenerProfileType.HB_SNIPED_INTERNAL, 75);
                sm_CwDecTable.TryAdd(StiffenerProfileType.HB_SNIPED_SYMMETRIC, 75);
                sm_CwDecTable.TryAdd(StiffenerProfileType.T, 75);
                sm_CwDecTable.TryAdd(StiffenerProfileType.T_SYMMETRIC, 75);
                sm_CwDecTable.TryAdd(StiffenerProfileType.HB, 75);
                // Bulb profiles use 45 and the flat bar uses 22. Any profile not listed returns 0
                // from Cw.
                sm_CwDecTable.TryAdd(StiffenerProfileType.BULB, 45);
                sm_CwDecTable.TryAdd(StiffenerProfileType.BULB_ASYMMETRIC, 45);
                sm_CwDecTable.TryAdd(StiffenerProfileType.FB, 22);
                sm_CwDecTable.TryAdd(StiffenerProfileType.L_ASYMMETRIC, 75);
                sm_CwDecTable.TryAdd(StiffenerProfileType.L, 75);
            }
        }

        public static void initCfDecTable()
        {
            if (null == sm_CfDecTable)
            {
                sm_CfDecTable = new ConcurrentDecisionTable<StiffenerProfileType, double>();
                // Every entry is 12. Profiles without a flange are left out rather than given a
                // value.
                sm_CfDecTable.TryAdd(StiffenerProfileType.HB_INTERNAL, 12);
                sm_CfDecTable.TryAdd(StiffenerProfileType.HB_SNIPED, 12);
                sm_CfDecTable.TryAdd(StiffenerProfileType.HB_SNIPED_INTERNAL, 12);
                sm_CfDecTable.TryAdd(StiffenerProfileType.HB_SNIPED_SYMMETRIC, 12);
                sm_CfDecTable.TryAdd(StiffenerProfileType.T, 12);
                sm_CfDecTable.TryAdd(StiffenerProfileType.T_SYMMETRIC, 12);
                sm_CfDecTable.TryAdd(StiffenerProfileType.L_ASYMMETRIC, 12);
                sm_CfDecTable.TryAdd(StiffenerProfileType.L, 12);
                sm_CfDecTable.TryAdd(StiffenerProfileType.HB, 12);
            }
        }

        public static void initCalcBfoutDecTable()
        {
            if (null == sm_CalcBfoutDecTable)
            {
                sm_CalcBfoutDecTable = new ConcurrentDecisionTable<StiffenerProfileType, CalcbfoutDelegate>();
                // The HB variants all use flangeBreadth - webThickness/2; for example breadth 100
                // and web 10 give 95.
                sm_CalcBfoutDecTable.TryAdd(StiffenerProfileType.HB_INTERNAL, delegate(double flangeBreadth, double b1f, double webThickness)
                {
                    return flangeBreadth - webThickness / 2;
                });
                sm_CalcBfoutDecTable.TryAdd(StiffenerProfileType.HB_SNIPED, delegate(double flangeBreadth, double b1f, double webThickness)
                {
                    return flangeBreadth - webThickness / 2;
                });
                sm_CalcBfoutDecTable.TryAdd(StiffenerProfileType.HB_SNIPED_INTERNAL, delegate(double flangeBreadth, double b1f, double webThickness)
                {
                    return flangeBreadth - webThickness / 2;
                });
                sm_CalcBfoutDecTable.TryAdd(StiffenerProfileType.HB_SNIPED_SYMMETRIC, delegate(double flangeBreadth, double b1f, double webThickness)
                {
                    return flangeBreadth - webThickness / 2;
                });
                // T takes half the flange breadth, because the flange stands out equally on both
                // sides of the web.
                sm_CalcBfoutDecTable.TryAdd(StiffenerProfileType.T, delegate(double flangeBreadth, double b1f, double webThickness)
                {
                    return flangeBreadth / 2;
                });
                // L subtracts b1f and half the web thickness from the breadth. For example,
                // breadth 100, b1f 20 and web 10 give 75.
                sm_CalcBfoutDecTable.TryAdd(StiffenerProfileType.L, delegate(double flangeBreadth, double b1f, double webThickness)
                {
                    return flangeBreadth - b1f - webThickness / 2;
                });
                // L_ASYMMETRIC adds half the web thickness instead of subtracting it, so the same
                // inputs give 105.
                sm_CalcBfoutDecTable.TryAdd(StiffenerProfileType.L_ASYMMETRIC, delegate(double flangeBreadth, double b1f, double webThickness)
                {
                    return flangeBreadth + webThickness / 2;
                });
            }
        }

        public static void initSiDecTable()
        {
            if (null == sm_siDecTable)
            {
                sm_siDecTable = new ConcurrentDecisionTable<StrakeTypes, SiDelegate>();

                #region SI_VALUES = 1
                // Every strake type in this region returns 1 for any ship type.
                sm_siDecTable.TryAdd(StrakeTypes.Bottom, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.BOTTOM_SHELL_PLATING_STIFFENER, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.BOTTOM_SHELL_PLATING_STIFFENER_BULK_CARRIER, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.BOTTOM_SHELL_LONGL, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.SideShell, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.SIDE_SHELL_PLATING_STIFFENER, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.InnerBottom, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.Deck, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.STRENGTH_DECK_PLATING_STIFFENER, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.BOTTOM_SHELL_STIFFERNER_PANEL, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.BOTTOM_SHELL_PLATING_STIFFENER_SINGLE_SIDE, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.SIDE_SHELL_STIFFENER_PANEL, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.BOTTOM_SHELL_PLATING_STIFFENER_CON, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.SIDE_SHELL_PLATING_STIFFENER_CON, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.BOTTOM_SHELL_PLATING_SINGLE, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.BOTTOM_SHELL_PLATING_STIFFENER_SINGLE_SIDE_BULK_CARRIER, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.SIDE_TANK_CENTER_TANK_VERTICAL, delegate(ShipType shipType) { return 1; });
                #endregion

                #region SI_VALUES = 0.9
                // These two strake types drop to 0.9 only for BULK ships and stay at 1 for all
                // other ship types.
                sm_siDecTable.TryAdd(StrakeTypes.BOTTOM_SHELL_STIFFENER_PANEL, delegate(ShipType shipType) { return shipType == ShipType.BULK ? 0.9 : 1; });

                sm_siDecTable.TryAdd(StrakeTypes.SIDE_SHELL_PLATING_SINGLE, delegate(ShipType shipType) { return shipType == ShipType.BULK ? 0.9 : 1; });
                #endregion

                // These types also return 1 for every ship type. A strake type missing from the
                // table makes GetSi return 0.
                sm_siDecTable.TryAdd(StrakeTypes.SIDE_TANK_CENTER_TANK_STIFFENER_SINGLE_SIDE_PANEL, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.BOTTOM_SHELL_PLATING_SLOSHING, delegate(ShipType shipType) { return 1; });
                sm_siDecTable.TryAdd(StrakeTypes.HULL_PLATE, delegate(ShipType shipType) { return 1; });
            }
        }

        /// <summary>
        /// For Buckling Factor
        /// </summary>
        /// <param name="designloadScenario">Design load scenarios</param>
        /// <param name="bendingEfficiency">bendingEfficiency</param>
        public static double GetLocalScantlingStiffenerCoefficients(int coefficientKey, EnumDesignLoadScenario designloadScenario, double bendingEfficiency)
        {

            // A null table or an unknown key returns 0 instead of throwing. A caller cannot tell
            // this apart from key 1 with a non-positive bending efficiency.
            if (sm_CoefficientDecTable != null && sm_CoefficientDecTable.ContainsKey(coefficientKey))
            {
                return sm_CoefficientDecTable[coefficientKey](designloadScenario, bendingEfficiency);
            }
            return 0;
        }

        /// <summary>
        /// Determine the Si value for Stiffener check
        /// </summary>
        /// <param name="loadScenario">Design load scenario</param>
        /// <param name="strakeType">Strake type</param>
        /// <param name="shipType">Ship type</param>
        public static double StiffenerSi(EnumDesignLoadScenario loadScenario, StrakeTypes strakeType, ShipType shipType)
        {
            double si = 0.0;
            // ExtremeTradeC and ExtremeTradingConditionForResultantBendingStress fix Si at 1.15
            // without looking up the table. Any other scenario defers to GetSi with the strake and
            // ship type.
            si = EnumDesignLoadScenario.ExtremeTradeC == loadScenario || EnumDesignLoadScenario.ExtremeTradingConditionForResultantBendingStress == loadScenario ? 1.15 : GetSi(strakeType, shipType);
            return si;
        }

        /// <summary>
        /// To get value for si.
        /// </summary>
        /// <param name="strakeType">EnumStrakeTypes.</param>
        /// <param name="shipType">SHIP_TYPE.</param>
        public static double GetSi(StrakeTypes strakeType, ShipType shipType)
        {
            double si = 0.0;
            // An unknown strake type leaves si at 0. A 0 Si in the denominator of SectionModulus_Z
            // makes the division by zero give an infinite or NaN double, not an exception.
            if (sm_siDecTable.ContainsKey(strakeType))
            {
                si = sm_siDecTable[strakeType](shipType);
            }
            return si;
        }

        /// <summary>
        /// Calulate the Stiffener/girder "Fbdg" value.
        /// </summary>
        /// <param name="stiffenerOrientation">STIFFENER_ORIENTATION.</param>
        public static double Fbdg(StiffenerOrientationType stiffenerOrientation)
        {
            double fbdg = 0.0;
            // Only Vertical selects 10; every other orientation gets 12.
            fbdg = StiffenerOrientationType.Vertical == stiffenerOrientation ? 10 : 12;
            return fbdg;
        }

        /// <summary>
        /// To calulate the Stiffener "Fbdg" value for sloshing stiffeners.
        /// </summary>
        /// <param name="isSniped">Boolean variable.</param>
        public static double FbdgSloshing(Boolean isSniped)
        {
            // A sniped sloshing stiffener uses 8; otherwise it uses 12.
            if (isSniped)
            {
                return 8;
            }
            return 12;
        }
        /// <summary>
        /// To determine the Cs value for stiffener check.
        /// </summary>
        /// <param name="isStiffenerSide">Boolean value.</param>
        /// <param name="sigmaHg">Primary hull girder Stress SigmaHg.</param>
        /// <param name="betas">The betas value.</param>
        /// <param name="alphas">The alphas value.</param>
        /// <param name="reh">YIELD_STRENGTH.</param>
        /// <param name="csmax">The Csmax value.</param>
        public static double Cs(Boolean isStiffenerSide, double sigmaHg, double betas, double alphas, double reh, double csmax)
        {
            double cs = 0.0;
            // Both bool keys are always in the table, so this branch is always taken once the
            // table has been initialised.
            if (sm_csDecTable.ContainsKey(isStiffenerSide))
            {
                cs = sm_csDecTable[isStiffenerSide](sigmaHg, betas, alphas, reh, csmax);
            }
            return cs;
        }

        /// <summary>
        /// To Calculate the Beta value for Girder and Stiffener check.
        /// </summary>
        /// <param name="loadType">Provide the load type.</param>
        public static double StiffenerBeta(LoadType loadType)
        {
            // DYNAMIC gives 0.85 and every other load type gives 1.
            return (loadType == LoadType.DYNAMIC) ? 0.85 : 1;
        }

        /// <summary>
        /// To Calculate the Cs, max value for Girder and Stiffener check.
        /// </summary>
        /// <param name="loadType">Provide the load type.</param>
        public static double StiffenerCsMax(LoadType loadType)
        {
            // DYNAMIC gives 0.75 and every other load type gives 0.9.
            return (loadType == LoadType.DYNAMIC) ? 0.75 : 0.9;
        }

        /// <summary>
        /// To Calculate the Sectional modulus Z.
        /// </summary>
        /// <param name="p">P value.</param>
        /// <param name="s">S value.</param>
        /// <param name="lbdg">Length of stiffeners.</param>
        /// <param name="fbdg">Fbdg value.</param>
        /// <param name="si">Si value.</param>
        /// <param name="cs">Stiffener beam buckling value.</param>
        /// <param name="reh">YIELD_STRENGTH.</param>
        /// <param name="k3">K3 value.</param>
        /// <param name="loadsetId">EnumLoadSetId.</param>
        /// <param name="force">Force value.</param>
        public static double SectionModulus_Z(double p, double s, double lbdg, double fbdg, double si, double cs, double reh, double k3, EnumLoadSetId loadsetId, double force)
        {
            double z = 0.0;
            // LoadSet15_25 and LoadSet15_75p use the force-based formula, which ignores p, s,
            // lbdg, fbdg and si. Every other load set uses the pressure formula, which ignores k3
            // and force.
            if (EnumLoadSetId.LoadSet15_25 == loadsetId || EnumLoadSetId.LoadSet15_75p == loadsetId)
            {
                // Example: k3 2.667, force 100, cs 0.9, reh 235 gives 266.7 / 1692 = 0.158.
                z = k3 * force / (8 * cs * reh);
            }
            else
            {
                // The absolute value makes the pressure sign irrelevant. Example: p 100, s 0.8,
                // lbdg 3, fbdg 12, si 1, cs 0.9, reh 235 gives 720 / 2538 = 0.284.
                z = Math.Abs(p) * s * Math.Pow(lbdg, 2) / (fbdg * si * cs * reh);
            }
            return z;
        }

        /// <summary>
        /// Calculating profile section modulus.
        /// </summary>
        /// <param name="s">S Value</param>
        /// <param name="l">Length of the greater span of deck arm plate</param>
        /// <param name="reh">YIELD_STRENGTH</param>
        public static double SectionModulus_HatchCoaming_Z(double s, double l, double reh)
        {
            double z = 0.0;
            // A closed-form expression in s, l squared and reh with fixed multipliers. It takes no
            // pressure or buckling input, unlike SectionModulus_Z.
            z = 1.21 * (220 * s * Math.Pow(l, 2) / (18.56 * reh));
            return z;
        }

        /// <summary>
        /// Calculate the Sloshing stiffeners alphasS value.
        /// </summary>
        /// <param name="memberType">STRAKE_TYPES.</param>
        /// <param name="region">List of ENUM_COMPARTMENT_REGION.</param>
        public static double SloshingAlphaS(StrakeTypes memberType, List<EnumCompartmentRegion> region)
        {
            double alphas = 0.0;
            // BOTTOM_SHELL_PLATING_SLOSHING returns 0 without reading region. Any other member
            // type needs a non-null region list.
            if (StrakeTypes.BOTTOM_SHELL_PLATING_SLOSHING != memberType)
            {
                // Alpha is 1 when CSRM is among the regions and 0 otherwise. A 0 alpha removes the
                // stress term from CsSloshing.
                alphas = region.Contains(EnumCompartmentRegion.CSRM) ? 1 : 0;
            }
            return alphas;
        }

        /// <summary>
        /// Calculate the Sloshing stiffeners betasS value.
        /// </summary>
        /// <param name="memberType">STRAKE_TYPES.</param>
        /// <param name="region">List of ENUM_COMPARTMENT_REGION.</param>
        public static double SloshingBetaS(StrakeTypes memberType, List<EnumCompartmentRegion> region)
        {
            // The default of 0.75 is both the BOTTOM_SHELL_PLATING_SLOSHING result and the
            // non-CSRM result. Only CSRM raises it to 0.85.
            double betas = 0.75;
            if (StrakeTypes.BOTTOM_SHELL_PLATING_SLOSHING != memberType)
            {
                betas = region.Contains(EnumCompartmentRegion.CSRM) ? 0.85 : 0.75;
            }
            return betas;
        }

        /// <summary>
        /// Calculate the Sloshing stiffeners Cs value.
        /// </summary>
        /// <param name="sigmaHg">Primary hull girder Stress SigmaHg.</param>
        /// <param name="reh">YIELD_STRENGTH.</param>
        /// <param name="alpha">Alpha s value.</param>
        /// <param name="beta">beta s value.</param>
        /// <param name="csMax">CS_MAX.</param>
        public static double CsSloshing(double sigmaHg, double reh, double alpha, double beta, double csMax)
        {
            double cs = 0.0;
            // Unlike Cs, this applies no sign test, so any non-zero stress reduces the factor.
            // Example: beta 0.85, alpha 1, sigmaHg 50, reh 235 gives 0.85 - 0.213 = 0.637, which
            // is below a csMax of 0.75.
            cs = Math.Min(beta - alpha * Math.Abs(sigmaHg) / reh, csMax);
            return cs;
        }

        /// <summary>
        /// Calculate the Sloshing stiffeners section modulus Z.
        /// </summary>
        /// <param name="pslh">PSLH.</param>
        /// <param name="s">S value.</param>
        /// <param name="lbdg">lbdg value.</param>
        /// <param name="fbdg">Fbdg value.</param>
        /// <param name="cs">Cs value.</param>
        /// <param name="reh">YIELD_STRENGTH.</param>
        public static double SloshingSectionModulus_Z(double pslh, double s, double lbdg, double fbdg, double cs, double reh)
        {
            double z = 0.0;
            // Same form as the pressure branch of SectionModulus_Z, but it has no Si factor and no
            // absolute value. A negative pslh gives a negative modulus.
            z = pslh * s * Math.Pow(lbdg, 2) / (fbdg * cs * reh);
            return z;
        }

        /// <summary>
        /// Calculate the Stiffener "Ct" Value.
        /// </summary>
        /// <param name="loadType">Laod type.</param>
        /// <param name="loadSetId">EnumLoadSetId.</param>
        public static double Ct(LoadType loadType, EnumLoadSetId loadSetId)
        {
            // Load types without a table entry give 0. That 0 then zeroes the denominators of both
            // web thickness formulas.
            double ct = 0.0;

            if (sm_stiffenerCtDecTable.ContainsKey(loadType))
            {
                ct = sm_stiffenerCtDecTable[loadType](loadSetId);
            }

            return ct;
        }

        public static double Fshr()
        {
            // A constant. NetWebThickness_tw takes fshr as a parameter and does not call this
            // method.
            double fshr = 0.5;
            return fshr;
        }

        public static double NetWebThickness_tw(double fshr, double p, double s, double lshr, double dshr, double si, double ct, double taueH, EnumLoadSetId loadset, double force)
        {
            double tw = 0.0;
            double val = 0.0;
            // The two special load sets switch to the force-based formula, matching the branch
            // test in SectionModulus_Z.
            if (EnumLoadSetId.LoadSet15_25 == loadset || EnumLoadSetId.LoadSet15_75p == loadset)
            {
                // The force is scaled by 5*10^-3. Example: force 100, dshr 315, ct 1, taueH 135
                // gives 0.5 / 42525, about 1.18e-5.
                tw = 5 * force * Math.Pow(10, -3) / (dshr * ct * taueH);
            }
            else
            {
                // The product si*ct is capped at 1. Example: si 1.15 and ct 0.9 give 1.035, so 1
                // is used, while si 1 and ct 0.9 give 0.9 unchanged.
                val = Math.Min(1, si * ct);
                tw = fshr * Math.Abs(p) * s * lshr / (dshr * val * taueH);
            }
            return tw;
        }

        public static double Dshr(double hstf, double tp, double phiw)
        {
            double dshr = 0.0;
            // The angle is clamped to at most 90, so larger angles give the same depth as 90.
            // Smaller angles reduce the depth through the sine.
            phiw = Math.Min(phiw, 90);
            // Example: hstf 300, tp 15, phiw 90 gives 315 * 1 = 315.
            dshr = (hstf + tp) * Math.Sin(CGD.ToRadians(phiw));
            return dshr;
        }

        public static double NetWebThickness_ImpactPressure_tw(double p, double s, double lshr, double dshr, double ct, double taueh)
        {
            double tw = 0.0;
            // The factor 2 in the denominator plays the same role as fshr 0.5 in
            // NetWebThickness_tw. Here there is no absolute value on p and no Si factor.
            tw = p * s * lshr / (2 * dshr * ct * taueh);
            return tw;
        }

        public static double CalcK3(int n2, double l, double lp)
        {
            double k3 = 0.0;
            // Any n2 above 10 returns 2l/3 and ignores lp. For example, l 3 gives 2.
            if (n2 > 10)
            {
                k3 = (2 * l) / 3;
            }
            else if (sm_StiffenerK3DecTable.ContainsKey(n2))
            {
                k3 = sm_StiffenerK3DecTable[n2](l, lp);
            }
            return k3;
        }

        public static double TwSlen(double cw, double hw, double reH)
        {
            double hwtw = 0.0;
            // Divides hw by cw after scaling by sqrt(reH/235). Example: hw 300, reH 355, cw 75
            // gives 300 * 1.229 / 75 = 4.92. It returns a ratio, not a thickness.
            hwtw = hw * Math.Sqrt(reH / 235) / cw;
            return hwtw;
        }

        public static double Cw(StiffenerProfileType stiffType)
        {
            double cw = 0.0;
            // Unlisted profile types leave cw at 0.
            if (sm_CwDecTable.ContainsKey(stiffType))
            {
                cw = sm_CwDecTable[stiffType];
            }
            return cw;
        }

        public static double CalcBfout(StiffenerProfileType stiffType, double flangeBreadth, double b1f, double webThickness)
        {
            double bfout = 0.0;
            // Profile types without a formula return 0 instead of throwing.
            if (sm_CalcBfoutDecTable.ContainsKey(stiffType))
            {
                bfout = sm_CalcBfoutDecTable[stiffType](flangeBreadth, b1f, webThickness);
            }
            return bfout;
        }

        public static double Cf(StiffenerProfileType stiffType)
        {
            double cf = 0.0;
            // Unlisted profiles, such as bulbs and flat bars, return 0.
            if (sm_CfDecTable.ContainsKey(stiffType))
            {
                cf = sm_CfDecTable[stiffType];
            } 
            return cf;
        }

        public static double TfSlen(double cf, double bfout, double reH)
        {
            double bfouttf = 0.0;
            // Same scaling as TwSlen, applied to the outstanding flange breadth. Example: bfout
            // 95, reH 355, cf 12 gives 95 * 1.229 / 12 = 9.73.
            bfouttf = bfout * Math.Sqrt(reH / 235) / cf;
            return bfouttf;
        }

        public static double CalcSeff(double s)
        {
            // The effective spacing is 80 percent of s; for example, s 0.8 gives 0.64.
            return 0.8 * s;
        }

        public static double CalcRequiredMI(double l, double aeff, double reh, double c)
        {
            double requiredMI = 0.0;
            // Grows with the square of the span and linearly with reh/235. Example: c 1.43, l 3,
            // aeff 10, reh 235 gives 1.43 * 9 * 10 * 1 = 128.7.
            requiredMI = c * (l * l) * aeff * (reh / 235);
            return requiredMI;
        }

        public static double CalcCSlendeness()
        {
            // A fixed value that takes no input.
            return 1.43;
        }

        public static double HeightOfStiffener_hstf(StiffenerProfileType profileType, double dw, double tf)
        {
            double hstf = 0.0;
            // Only the exact T and L profiles add the flange thickness. T_SYMMETRIC, L_ASYMMETRIC
            // and every other type use the web depth alone.
            if (StiffenerProfileType.T == profileType || StiffenerProfileType.L == profileType)
            {
                hstf = dw + tf;
            }
            else
            {
                hstf = dw;
            }
            return hstf;
        }

        public static double MinYieldStressCriteria(double reh_p, double alphas, double betas, double sigmaHg, double zp, double z)
        {
            double minYieldStress = 0.0;
            // sigmaHg is raised to at least 0.4*reh_p before use, so a small or negative stress
            // never drops the criterion below that floor.
            sigmaHg = Math.Max(sigmaHg, 0.4 * reh_p);
            // Example: reh_p 235, alphas 0.5, betas 1, sigmaHg 50 raised to 94, zp/z 1.2 gives
            // (235 - 47) * 1.2 + 47 = 272.6. A z of 0 makes the division give an infinite result.
            minYieldStress = ((reh_p - alphas * Math.Abs(sigmaHg) / betas) * zp / z) + (alphas * Math.Abs(sigmaHg) / betas);
            return minYieldStress;
        }

    }
}
