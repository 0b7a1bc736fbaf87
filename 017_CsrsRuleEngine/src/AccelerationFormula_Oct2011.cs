/*
 * Computes ship motion values from main dimensions, loading condition and design scenario: roll
 * and pitch periods and angles, accelerations at the centre of gravity, their share at a given
 * point, and combined and envelope accelerations. Static decision tables map enum keys to
 * coefficients or small formula delegates, and the static constructor builds them before any
 * static method runs. Each lookup method checks that its key is present and otherwise returns 0.0,
 * which then flows on into later results. Results chain through parameters: ft and fp factors feed
 * the centre-of-gravity accelerations, and those feed the point, combined and envelope formulas.
 */
using System;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.NonRuleCalculationsModule;


namespace Csrs.RuleEngine
{
    /// <summary>
    /// All members are static, so the public constructor gives no per-instance state; every caller
    /// shares the same tables.
    /// </summary>
    public class AccelerationFormula_Oct2011
    {
        /// <summary>
        /// The meaning of the four arguments differs per table entry; fp always comes first, and
        /// slots an entry does not use are passed as 0.0 by the callers here.
        /// </summary>
        public delegate double AccAtCOGDelegate(double fp, double arg1, double arg2, double arg3);

        /// <summary>
        /// Radius-of-gyration style formula of breadth b; shipType only matters for the
        /// DisplacementCraft entry.
        /// </summary>
        delegate double KrDelegate(double b, ShipType shipType);

        /// <summary>
        /// Same shape as KrDelegate but for the metacentric-height style value; again shipType is
        /// only read by the DisplacementCraft entry.
        /// </summary>
        delegate double GMDelegate(double b, ShipType shipType);

        /// <summary>
        /// Point-acceleration formula; the first argument is a pitch or roll acceleration and the
        /// other two depend on the entry, for example z and r, or x and l.
        /// </summary>
        delegate double AccAtPointDelegate(double arg1, double arg2, double arg3);

        /// <summary>
        /// Draught selector taking the four candidate draughts; each table entry returns one of
        /// them, a fraction of tsc, or 0.0.
        /// </summary>
        delegate double TLCDraught(double tsc, double tbal, double tbal_h, double tbal_n);


        #region NSESDecTables

        /// <summary>
        /// Keyed by loading condition; holds the same 13 keys as sm_gmDecTable, so one membership
        /// check covers both tables.
        /// </summary>
        private static ConcurrentDecisionTable<EnumLoadingCondition, KrDelegate> sm_krDecTable;

        private static ConcurrentDecisionTable<EnumLoadingCondition, GMDelegate> sm_gmDecTable;

        /// <summary>
        /// Plain coefficients rather than delegates; scenarios with no entry make CalcFps return
        /// 0.0.
        /// </summary>
        private static ConcurrentDecisionTable<EnumDesignLoadScenario, double> sm_fpsDecTable;

        /// <summary>
        /// Protected so derived classes can read or add entries; CalcAccSurge_Asurge and the other
        /// centre-of-gravity methods read it by EnumAccAtCOG key.
        /// </summary>
        protected static ConcurrentDecisionTable<EnumAccAtCOG, AccAtCOGDelegate> sm_accAtCogDecTable;

        private static ConcurrentDecisionTable<EnumAccAtPoint, AccAtPointDelegate> sm_accAtPointDecTable;

        /// <summary>
        /// Keyed by a (loading condition, load set) tuple; GetDraught builds a new tuple per
        /// lookup, so matching relies on Tuple's component-wise equality.
        /// </summary>
        static ConcurrentDecisionTable<Tuple<EnumLoadingCondition, EnumLoadSetId>, TLCDraught> sm_tlcDraughtDecTable;

        public AccelerationFormula_Oct2011()
        {
        }

        /// <summary>
        /// Runs once per type before first use, so the Calc methods can index the tables without
        /// null checks.
        /// </summary>
        static AccelerationFormula_Oct2011()
        {
            // Each Init method is guarded by a null check, so calling it again later leaves an
            // existing table untouched rather than rebuilding it.
            InitKrDecTable();
            InitGMDecTable();
            InitFpsDecTable();
            InitAccAtCogDecTable();
            InitAccAtPointDecTable();
            InitTLCDraughtDecTable();
        }


        /// <summary>
        /// Fills the kr table with multiples of breadth; for example LightShip with b = 20 gives
        /// 0.35 × 20 = 7.
        /// </summary>
        public static void InitKrDecTable()
        {
            if (sm_krDecTable == null)

            {
                sm_krDecTable = new ConcurrentDecisionTable<EnumLoadingCondition, KrDelegate>();


                sm_krDecTable.TryAdd(EnumLoadingCondition.LightShip, (double b, ShipType shipType) => { return 0.35 * b; });
                sm_krDecTable.TryAdd(EnumLoadingCondition.SeagoingConditionAt90ConsumablesFullManning,
                    (double b, ShipType shipType) => { return 0.40 * b; });
                sm_krDecTable.TryAdd(EnumLoadingCondition.DepartureConditionConsumables100, (double b, ShipType shipType) => { return 0.45 * b; });

                sm_krDecTable.TryAdd(EnumLoadingCondition.LightShipHeeledAngleAScenario1,
                    (double b, ShipType shipType) => { return 0.35 * b; });
                sm_krDecTable.TryAdd(EnumLoadingCondition.LightShipHeeledAngleAScenario2,
                    (double b, ShipType shipType) => { return 0.42 * b; });
                sm_krDecTable.TryAdd(EnumLoadingCondition.DepartureConditionHeeledAngleAScenario1,
                    (double b, ShipType shipType) => { return 0.40 * b; });
                sm_krDecTable.TryAdd(EnumLoadingCondition.DepartureConditionHeeledAngleAScenario2,
                    (double b, ShipType shipType) => { return 0.35 * b; });
                sm_krDecTable.TryAdd(EnumLoadingCondition.SeagoingConditionHeeledAngleAScenario1,
                    (double b, ShipType shipType) => { return 0.42 * b; });
                sm_krDecTable.TryAdd(EnumLoadingCondition.SeagoingConditionHeeledAngleAScenario2,
                    (double b, ShipType shipType) => { return 0.40 * b; });
                sm_krDecTable.TryAdd(EnumLoadingCondition.ArrivalConditionHeeledAngleAScenario1,
                    (double b, ShipType shipType) => { return 0.45 * b; });

                // These two conditions yield 0.0; together with a 0.0 GM they make the roll period
                // 0/0, which is NaN.
                sm_krDecTable.TryAdd(EnumLoadingCondition.HeavyDisplacementCraft, (double b, ShipType shipType) => { return 0.0; });
                sm_krDecTable.TryAdd(EnumLoadingCondition.Dummy, (double b, ShipType shipType) => { return 0.0; });
                // Only entry that uses shipType: a monohull gets 0.42 b, any other type 0.35 b.
                sm_krDecTable.TryAdd(EnumLoadingCondition.DisplacementCraft,
                    (double b, ShipType shipType) => { return (shipType == ShipType.Monohull) ? 0.42 * b : 0.35 * b; });


            }
        }


        /// <summary>
        /// Mirrors the kr table key for key; for LightShip with b = 20 the value is 0.12 × 20 =
        /// 2.4.
        /// </summary>
        public static void InitGMDecTable()
        {
            if (sm_gmDecTable == null)

            {
                sm_gmDecTable = new ConcurrentDecisionTable<EnumLoadingCondition, GMDelegate>();
                sm_gmDecTable.TryAdd(EnumLoadingCondition.LightShip, (double b, ShipType shipType) => { return 0.12 * b; });
                sm_gmDecTable.TryAdd(EnumLoadingCondition.SeagoingConditionAt90ConsumablesFullManning,
                    (double b, ShipType shipType) => { return 0.24 * b; });
                sm_gmDecTable.TryAdd(EnumLoadingCondition.DepartureConditionConsumables100, (double b, ShipType shipType) => { return 0.33 * b; });

                sm_gmDecTable.TryAdd(EnumLoadingCondition.LightShipHeeledAngleAScenario1,
                    (double b, ShipType shipType) => { return 0.12 * b; });
                sm_gmDecTable.TryAdd(EnumLoadingCondition.LightShipHeeledAngleAScenario2,
                    (double b, ShipType shipType) => { return 0.25 * b; });
                sm_gmDecTable.TryAdd(EnumLoadingCondition.DepartureConditionHeeledAngleAScenario1,
                    (double b, ShipType shipType) => { return 0.20 * b; });
                sm_gmDecTable.TryAdd(EnumLoadingCondition.DepartureConditionHeeledAngleAScenario2,
                    (double b, ShipType shipType) => { return 0.12 * b; });
                sm_gmDecTable.TryAdd(EnumLoadingCondition.SeagoingConditionHeeledAngleAScenario1,
                    (double b, ShipType shipType) => { return 0.25 * b; });
                sm_gmDecTable.TryAdd(EnumLoadingCondition.SeagoingConditionHeeledAngleAScenario2,
                    (double b, ShipType shipType) => { return 0.25 * b; });
                sm_gmDecTable.TryAdd(EnumLoadingCondition.ArrivalConditionHeeledAngleAScenario1,
                    (double b, ShipType shipType) => { return 0.33 * b; });

                sm_gmDecTable.TryAdd(EnumLoadingCondition.HeavyDisplacementCraft, (double b, ShipType shipType) => { return 0.0; });
                sm_gmDecTable.TryAdd(EnumLoadingCondition.Dummy, (double b, ShipType shipType) => { return 0.0; });
                // Monohull gets 0.25 b, any other ship type 0.12 b.
                sm_gmDecTable.TryAdd(EnumLoadingCondition.DisplacementCraft,
                    (double b, ShipType shipType) => { return (shipType == ShipType.Monohull) ? 0.25 * b : 0.12 * b; });


            }
        }


        /// <summary>
        /// Probability factor per design scenario; for example ArrivalConsumables10 gives 0.4, so
        /// every Design-type acceleration in that scenario is scaled by 0.4.
        /// </summary>
        public static void InitFpsDecTable()
        {
            if (sm_fpsDecTable == null)

            {
                sm_fpsDecTable = new ConcurrentDecisionTable<EnumDesignLoadScenario, double>();
                sm_fpsDecTable.TryAdd(EnumDesignLoadScenario.HarborCondition, 1.0);
                sm_fpsDecTable.TryAdd(EnumDesignLoadScenario.SeagoingConditionAt90ConsumablesFullManning, 0.8);
                sm_fpsDecTable.TryAdd(EnumDesignLoadScenario.DepartureConsumables100, 0.8);
                sm_fpsDecTable.TryAdd(EnumDesignLoadScenario.ArrivalConsumables10, 0.4);
                sm_fpsDecTable.TryAdd(EnumDesignLoadScenario.HeeledAngle_MINUSA, 0.4);
            }
        }


        /// <summary>
        /// Surge, sway and heave scale a0 by fp and CGD.sm_g with fixed factors of 0.2, 0.3 and 1;
        /// roll and pitch turn an angle in degrees into an angular acceleration.
        /// </summary>
        public static void InitAccAtCogDecTable()
        {
            if (sm_accAtCogDecTable == null)

            {
                sm_accAtCogDecTable = new ConcurrentDecisionTable<EnumAccAtCOG, AccAtCOGDelegate>();
                // Only fp and a0 are read; the last two slots are ignored, so callers pass 0.0.
                sm_accAtCogDecTable.TryAdd(EnumAccAtCOG.SurgeMotion, (fp, a0, dummy1, dummy2) => { return 0.2 * fp * a0 * CGD.sm_g; });
                sm_accAtCogDecTable.TryAdd(EnumAccAtCOG.SwayMotion, (fp, a0, dummy1, dummy2) => { return 0.3 * fp * a0 * CGD.sm_g; });
                sm_accAtCogDecTable.TryAdd(EnumAccAtCOG.HeaveMotion, (fp, a0, dummy1, dummy2) => { return fp * a0 * CGD.sm_g; });
                // Angle theta in degrees is turned into radians by sm_pi / 180 and multiplied by
                // the square of the circular frequency 2·sm_pi / tTheta; a tTheta of 0 divides by
                // zero.
                sm_accAtCogDecTable.TryAdd(EnumAccAtCOG.RollMotion,
                    (fp, theta, tTheta, dummy1) =>
                    {
                        return fp * theta * (CGD.sm_pi / 180.0) *
                        Math.Pow((2 * CGD.sm_pi) / tTheta, 2);
                    });


                // Arguments here are fp, ship length l, pitch angle phi in degrees and pitch
                // period tPhi; the factor 3.1 / sqrt(g·l) + 1 grows as l shrinks.
                sm_accAtCogDecTable.TryAdd(EnumAccAtCOG.PitchMotion,
                    (fp, l, phi, tPhi) => {
                        return fp * (3.1 / Math.Sqrt(CGD.sm_g * l) + 1) * phi *
                        (CGD.sm_pi / 180.0) * Math.Pow((2 * CGD.sm_pi) / tPhi, 2);
                    });
            }
        }


        /// <summary>
        /// Formulas scale a centre-of-gravity angular acceleration by a lever arm; for
        /// VertAccInPitch with x = 100 and l = 200 the arm is 100 − 90 = 10.
        /// </summary>
        public static void InitAccAtPointDecTable()
        {
            if (sm_accAtPointDecTable == null)

            {
                sm_accAtPointDecTable = new ConcurrentDecisionTable<EnumAccAtPoint, AccAtPointDelegate>();
                sm_accAtPointDecTable.TryAdd(EnumAccAtPoint.LongAccInPitch,
                    (aPitch, z, r) => { return (aPitch * (z - r)); });
                sm_accAtPointDecTable.TryAdd(EnumAccAtPoint.VertAccInPitch,
                    (aPitch, x, l) => { return (aPitch * (x - 0.45 * l)); });
                sm_accAtPointDecTable.TryAdd(EnumAccAtPoint.TransAccInRoll,
                    (aRoll, z, r) => { return (aRoll * (z - r)); });
                // Only aRoll and y are used, so the third slot receives 0.0 from
                // CalcVertAccRoll_Arollz.
                sm_accAtPointDecTable.TryAdd(EnumAccAtPoint.VertAccInRoll, (aRoll, y, dummy) => { return (aRoll * y); });
            }
        }


        /// <summary>
        /// Each entry picks which draught applies for one condition and load-set pair; pairs not
        /// listed make GetDraught return 0.0.
        /// </summary>
        public static void InitTLCDraughtDecTable()
        {
            if (sm_tlcDraughtDecTable == null)

            {
                sm_tlcDraughtDecTable =
                    new ConcurrentDecisionTable<Tuple<EnumLoadingCondition, EnumLoadSetId>, TLCDraught>();

                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.LightShip, EnumLoadSetId.TSC),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.DepartureConditionConsumables100, EnumLoadSetId.TBAL),
                    (tsc, tbal, tbal_h, tbal_n) => { return tbal; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.DepartureConditionConsumables100, EnumLoadSetId.BAL1_H),
                    (tsc, tbal, tbal_h, tbal_n) => { return tbal; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.LightShip, EnumLoadSetId.LoadSet8),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });
                // For this pair the draught is 0.6 × tsc, for example 6.0 when tsc = 10.
                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.SeagoingConditionAt90ConsumablesFullManning, EnumLoadSetId.TSC_B),
                    (tsc, tbal, tbal_h, tbal_n) => { return 0.6 * tsc; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.Dummy, EnumLoadSetId.CENTER), (tsc, tbal, tbal_h, tbal_n) => { return 0.0; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.DepartureConditionConsumables100, EnumLoadSetId.BAL5_NP), (tsc, tbal, tbal_h, tbal_n) => { return tbal; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.DepartureConditionConsumables100, EnumLoadSetId.LoadSet23), (tsc, tbal, tbal_h, tbal_n) => { return tbal; });

                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.LightShip, EnumLoadSetId.LoadSet1),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });
                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.SeagoingConditionAt90ConsumablesFullManning, EnumLoadSetId.LoadSet11),
                    (tsc, tbal, tbal_h, tbal_n) => { return 0.6 * tsc; });

                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.LightShipHeeledAngleAScenario2, EnumLoadSetId.TSC),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.LightShipHeeledAngleAScenario1, EnumLoadSetId.TSC),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });

                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.ArrivalConditionHeeledAngleAScenario1, EnumLoadSetId.TBAL),
                    (tsc, tbal, tbal_h, tbal_n) => { return tbal_n; });
                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.ArrivalConditionHeeledAngleAScenario1, EnumLoadSetId.BAL1_H),
                    (tsc, tbal, tbal_h, tbal_n) => { return tbal_n; });
                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.SeagoingConditionHeeledAngleAScenario2, EnumLoadSetId.BAL2_H),
                    (tsc, tbal, tbal_h, tbal_n) => { return tbal_h; });
                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.SeagoingConditionHeeledAngleAScenario2, EnumLoadSetId.BAL3_N),
                    (tsc, tbal, tbal_h, tbal_n) => { return tbal_h; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.Dummy, EnumLoadSetId.BAL4_N),
                    (tsc, tbal, tbal_h, tbal_n) => { return 0.0; });

                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.LightShipHeeledAngleAScenario1, EnumLoadSetId.LoadSet13),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.LightShipHeeledAngleAScenario1, EnumLoadSetId.LoadSet14),
                    (tsc, tbal, tbal_h, tbal_n) => { return 0.0; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.LightShipHeeledAngleAScenario2, EnumLoadSetId.LoadSet15),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.LightShipHeeledAngleAScenario2, EnumLoadSetId.LoadSet16),
                    (tsc, tbal, tbal_h, tbal_n) => { return 0.0; });
                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.DepartureConditionHeeledAngleAScenario2, EnumLoadSetId.LoadSet17),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });
                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.DepartureConditionHeeledAngleAScenario2, EnumLoadSetId.LoadSet18),
                    (tsc, tbal, tbal_h, tbal_n) => { return 0.0; });
                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.DepartureConditionHeeledAngleAScenario1, EnumLoadSetId.LoadSet19),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });
                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.DepartureConditionHeeledAngleAScenario1, EnumLoadSetId.LoadSet20),
                    (tsc, tbal, tbal_h, tbal_n) => { return 0.0; });
                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.SeagoingConditionHeeledAngleAScenario1, EnumLoadSetId.LoadSet21),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });
                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.SeagoingConditionHeeledAngleAScenario1, EnumLoadSetId.LoadSet22),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });
                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.ArrivalConditionHeeledAngleAScenario1, EnumLoadSetId.BAL5_NP),
                    (tsc, tbal, tbal_h, tbal_n) => { return tbal_n; });
                sm_tlcDraughtDecTable.TryAdd(
                    Tuple.Create(EnumLoadingCondition.ArrivalConditionHeeledAngleAScenario1, EnumLoadSetId.LoadSet23),
                    (tsc, tbal, tbal_h, tbal_n) => { return tbal_n; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.LightShipHeeledAngleAScenario1, EnumLoadSetId.LoadSet21),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.LightShipHeeledAngleAScenario1, EnumLoadSetId.LoadSet22),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });

                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.HeavyDisplacementCraft, EnumLoadSetId.LoadSet1),
                    (tsc, tbal, tbal_h, tbal_n) => { return tsc; });
                // Two Dummy pairs return a quarter of the scantling draught, for example 2.5 when
                // tsc = 10.
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.Dummy, EnumLoadSetId.LoadSet4),
                    (tsc, tbal, tbal_h, tbal_n) => { return 0.25 * tsc; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.Dummy, EnumLoadSetId.LoadSet24),
                    (tsc, tbal, tbal_h, tbal_n) => { return 0.25 * tsc; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.DisplacementCraft, EnumLoadSetId.LoadSet25), (tsc, tbal, tbal_h, tbal_n) => { return tsc; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.DisplacementCraft, EnumLoadSetId.LoadSet26), (tsc, tbal, tbal_h, tbal_n) => { return 0.0; });
                sm_tlcDraughtDecTable.TryAdd(Tuple.Create(EnumLoadingCondition.HeavyDisplacementCraft, EnumLoadSetId.LoadSet28), (tsc, tbal, tbal_h, tbal_n) => { return 0.0; });
            }
        }

        /// <summary>
        /// Returns 0.0 when the condition has no table entry; otherwise applies that condition's
        /// breadth formula.
        /// </summary>
        public static double CalcKr(EnumLoadingCondition loadCondition, ShipType shipType, double b)
        {
            double result = 0.0;




            if(sm_krDecTable.ContainsKey(loadCondition))
            {
                result = sm_krDecTable[loadCondition](b, shipType);
            }

            return result;
        }

        /// <summary>
        /// Conditions missing from the tables give 0.0, which makes a later roll period NaN or
        /// infinite.
        /// </summary>
        public static double CalcGM(EnumLoadingCondition loadCondition, ShipType shipType, double b)
        {
            double result = 0.0;

            if (sm_krDecTable.ContainsKey(loadCondition))
            {
                result = sm_gmDecTable[loadCondition](b, shipType);
            }

            return result;
        }
        
        /// <summary>
        /// Looks up the fixed probability factor for a design scenario; unknown scenarios yield
        /// 0.0, which zeroes every Design-type acceleration that uses it.
        /// </summary>
        public static double CalcFps(EnumDesignLoadScenario loadScenario)
        {
            double result = 0.0;

            if (sm_fpsDecTable.ContainsKey(loadScenario))
            {
                result = sm_fpsDecTable[loadScenario];
            }

            return result;
        }
        
        /// <summary>
        /// Bilge-keel factor is 1.0 with bilge keels and 1.2 without, so a ship without them gets a
        /// 20 % larger roll angle.
        /// </summary>
        public static double CalcFbk(bool bilgeKeel)
        {
            double result = 0.0;

            result = bilgeKeel ? 1.0 : 1.2;

            return result;
        }

        /// <summary>
        /// Ratio of loading draught to scantling draught, floored at 0.5; tlc = 6 and tsc = 12 give
        /// 0.5, and tlc = 4 also gives 0.5 because 0.33 is raised to the floor. A tsc of 0 gives
        /// infinity or NaN instead.
        /// </summary>
        public static double CalcFt(double tlc, double tsc)
        {
            double result = 0.0;

            result = Math.Max(tlc / tsc, 0.5);

            return result;
        }

        public static double CalcAccparameter_A0(double l, double cb)
        {
            double result = 0.0;

            // Worked example for l = 100 and cb = 0.5: (1.58 − 0.235) × (0.24 + 0.34 − 0.06) =
            // 1.345 × 0.52 ≈ 0.699.
            result = (1.58 - 0.47 * cb) * (2.4 / Math.Sqrt(l) + 34 / l - (600 / (Math.Pow(l, 2))));

            return result;
        }


        /// <summary>
        /// Picks the smaller of d/4 + tlc/2 and d/2; with d = 20, tlc = 8 gives 9, while tlc = 12
        /// gives 10. Once tlc reaches d/2 the result is always d/2.
        /// </summary>
        public static double CalcR(double d, double tlc)
        {
            return Math.Min(d / 4.0 + tlc / 2.0, d / 2.0);
        }

        /// <summary>
        /// Period grows with kr and falls with the square root of g·gm; a gm of 0 divides by zero.
        /// </summary>
        public static double CalcRollPeroid_Ttheta(double kr, double gm)
        {
            double result = 0.0;

            result = (2.3 * CGD.sm_pi * kr) / Math.Sqrt(CGD.sm_g * gm);

            return result;
        }

        /// <summary>
        /// Convenience overload that looks up kr and gm from the loading condition, returns them
        /// through the out parameters, and computes the period with the two-argument overload.
        /// </summary>
        public static double CalcRollPeroid_Ttheta(EnumLoadingCondition loadCondition, ShipType shipType, double b, out double kr, out double gm)
        {
            double result = 0.0;
            kr = 0.0;
            gm = 0.0;

            kr = CalcKr(loadCondition, shipType, b);
            gm = CalcGM(loadCondition, shipType, b);

            result = CalcRollPeroid_Ttheta(kr, gm);

            return result;
        }

        /// <summary>
        /// Worked example: tTheta = 10, fp = 1, fbk = 1, b = 25 gives 9000 × 1.0 / (100 × sm_pi) =
        /// 90 / sm_pi. The factor 1.25 − 0.025·tTheta turns negative once tTheta exceeds 50.
        /// </summary>
        public static double CalcRollAngle_Theta(double tTheta, double fp, double fbk, double b)
        {
            double result = 0.0;

            result = (9000 * (1.25 - 0.025 * tTheta) * fp * fbk) / ((b + 75) * CGD.sm_pi);

            return result;
        }

        /// <summary>
        /// Chains the table-driven roll period, the roll fp factor and the bilge-keel factor, then
        /// applies the closed-form angle formula; kr and gm are computed only as by-products here.
        /// </summary>
        public static double CalcRollAngle_Theta(AssessmentType assessment, EnumDesignLoadScenario loadScenario,
            EnumLoadingCondition loadCondition, ShipType shipType, double b, bool bilgeKeel, double ft)
        {
            double result = 0.0;

            double tTheta = 0;
            double kr = 0;
            double gm = 0;

            tTheta = CalcRollPeroid_Ttheta(loadCondition, shipType, b, out kr, out gm);
            // The fp factor comes from the scenario table for Design assessments and from the
            // breadth formula otherwise.
            double fp = Fp_RollMotion(assessment, ft, b, loadScenario);

            double fbk = CalcFbk(bilgeKeel);

            result = CalcRollAngle_Theta(tTheta, fp, fbk, b);

            return result;
        }

        /// <summary>
        /// Wave length used for pitch; ft = 0.5 and l = 200 give 0.6 × 1.5 × 200 = 180.
        /// </summary>
        public static double CalcLamdaPhi(double ft, double l)
        {
            double result = 0.0;

            result = 0.6 * (1 + ft) * l;

            return result;
        }

        /// <summary>
        /// Computes lamdaPhi first, returns it through the out parameter, then takes the square
        /// root of 2·sm_pi·lamdaPhi / g.
        /// </summary>
        public static double CalcPitchPeriod_Tphi(double ft, double l, out double lamdaPhi)
        {
            double result = 0.0;
            lamdaPhi = 0.0;
            lamdaPhi = CalcLamdaPhi(ft, l);
            result = Math.Sqrt((2 * CGD.sm_pi * lamdaPhi) / (CGD.sm_g));

            return result;
        }

        /// <summary>
        /// The result depends only on fp and l; the angle falls roughly with l^−0.94, and the
        /// bracket adds a length-dependent correction.
        /// </summary>
        public static double CalcPitchAngle_Phi(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario, double l,
            double ft, double fp)
        {
            double result = 0.0;

            result = 1350.0 * fp * Math.Pow(l, -0.94) *
                     (1.0 + Math.Pow(2.570 / Math.Sqrt(CGD.sm_g * l), 1.2));
            return result;
        }

        /// <summary>
        /// fp is computed first and returned through the out parameter even when the table has no
        /// surge entry, in which case the acceleration stays 0.0.
        /// </summary>
        public static double CalcAccSurge_Asurge(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario, double l,
            double a0, double ft, out double fpSurgeAcceleration)
        {
            fpSurgeAcceleration = 0.0;
            double result = 0.0;
            fpSurgeAcceleration = Fp_SurgeAcceleration(assessmentType, ft, loadScenario, l);
                
            if(sm_accAtCogDecTable.ContainsKey(EnumAccAtCOG.SurgeMotion))
            {
               result = sm_accAtCogDecTable[EnumAccAtCOG.SurgeMotion](fpSurgeAcceleration, a0, 0.0, 0.0);
            }

            return result;
        }


        /// <summary>
        /// Same pattern as surge, but the fp factor depends on breadth b rather than length.
        /// </summary>
        public static double CalcAccSway_Asway(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario, double b,
            double a0, double ft, out double fpSwayAcceleration)
        {
            double result = 0.0;

            fpSwayAcceleration = Fp_SwayAcceleration(assessmentType, ft, loadScenario, b);

            if (sm_accAtCogDecTable.ContainsKey(EnumAccAtCOG.SwayMotion))
            {
                result = sm_accAtCogDecTable[EnumAccAtCOG.SwayMotion](fpSwayAcceleration, a0, 0.0, 0.0);
            }


            return result;
        }

        /// <summary>
        /// Heave uses the table entry fp × a0 × g with no extra factor, so it is 5 times the surge
        /// value for equal fp.
        /// </summary>
        public static double CalcAccHeave_Aheave(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario, double l, double a0,
            double ft, out double fpHeaveAcceleration)
        {
            double result = 0.0;

            fpHeaveAcceleration = 0.0;
          
            fpHeaveAcceleration = Fp_HeaveAcceleration(assessmentType, ft, loadScenario, l);

            if (sm_accAtCogDecTable.ContainsKey(EnumAccAtCOG.HeaveMotion))
            {
                result = sm_accAtCogDecTable[EnumAccAtCOG.HeaveMotion](fpHeaveAcceleration, a0, 0.0, 0.0);
            }

            return result;
        }

        /// <summary>
        /// The roll entry takes fp, theta and tTheta; the last slot is padded with 0.0.
        /// </summary>
        public static double CalcAccRoll_Aroll(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario, double tTheta, double theta, double fbk,
            double fp, double b, double ft)
        {
            double result = 0.0;
            
            if (sm_accAtCogDecTable.ContainsKey(EnumAccAtCOG.RollMotion))
            {
                result = sm_accAtCogDecTable[EnumAccAtCOG.RollMotion](fp, theta, tTheta, 0.0);
            }

            return result;
        }

        /// <summary>
        /// The pitch fp factor goes into the acceleration formula, while the pitch angle is
        /// computed with tBK = 1.0 in its fp slot. If the table lacks a pitch entry, both phi and
        /// the result stay 0.0.
        /// </summary>
        public static double CalcAccPitch_Apitch(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario, double l, double tPhi, double ft, out double phi, out double fpPitchAcceleration)
        {
            double result = 0.0;
            // Passed as the fp argument of CalcPitchAngle_Phi, so phi here does not depend on the
            // load scenario.
            double tBK = 1.0;
            fpPitchAcceleration = 0.0;
            phi = 0.0;

            fpPitchAcceleration = Fp_PitchAcceleration(assessmentType, ft, loadScenario, l);

            if(sm_accAtCogDecTable.ContainsKey(EnumAccAtCOG.PitchMotion))
            {
                phi = CalcPitchAngle_Phi(assessmentType, loadScenario, l, ft, tBK);
                result =
                sm_accAtCogDecTable[EnumAccAtCOG.PitchMotion](fpPitchAcceleration, l, phi, tPhi);
            }

            return result;
        }

        /// <summary>
        /// Longitudinal share of pitch acceleration at height z, measured from the reference height
        /// r as CalcR produces it; a point at z = r gets 0.
        /// </summary>
        public static double CalcLongAccPitch_Apitchx(double aPitch, double z, double r)
        {
            double result = 0.0;

            if (sm_accAtPointDecTable.ContainsKey(EnumAccAtPoint.LongAccInPitch))
            {
                result = sm_accAtPointDecTable[EnumAccAtPoint.LongAccInPitch](aPitch, z, r);
            }

            return result;
        }

        public static double CalcVertAccPitch_Apitchz(double aPitch, double x, double l)
        {
            double result = 0.0;

            if (sm_accAtPointDecTable.ContainsKey(EnumAccAtPoint.VertAccInPitch))
            {
                result = sm_accAtPointDecTable[EnumAccAtPoint.VertAccInPitch](aPitch, x, l);
            }

            return result;
        }

        /// <summary>
        /// Transverse roll share uses the same z − r lever as pitch, so points above r and below r
        /// get opposite signs.
        /// </summary>
        public static double CalcTransAccRoll_Arolly(double aRoll, double z, double r)
        {
            double result = 0.0;

            if (sm_accAtPointDecTable.ContainsKey(EnumAccAtPoint.TransAccInRoll))
            {
                result = sm_accAtPointDecTable[EnumAccAtPoint.TransAccInRoll](aRoll, z, r);
            }

            return result;
        }

        /// <summary>
        /// Vertical roll share is linear in the transverse offset y, so it is 0 on the centreline
        /// and changes sign across it.
        /// </summary>
        public static double CalcVertAccRoll_Arollz(double aRoll, double y)
        {
            double result = 0.0;

            if (sm_accAtPointDecTable.ContainsKey(EnumAccAtPoint.VertAccInRoll))
            {
                result = sm_accAtPointDecTable[EnumAccAtPoint.VertAccInRoll](aRoll, y, 0.0);
            }

            return result;
        }

        /// <summary>
        /// Combines a gravity component, surge and longitudinal pitch share, each weighted by its
        /// coefficient; phi goes straight into Math.Sin, which takes radians.
        /// </summary>
        public static double CalcLongAccAtPoint_Ax(double Cxg, double phi, double Cxs, double Asurge, double Cxp, double Apitch_x)
        {
            return (-Cxg) * CGD.sm_g * Math.Sin(phi) + Cxs * Asurge + Cxp * Apitch_x;
        }

        /// <summary>
        /// Gravity and sway terms add while the roll term is subtracted, so a positive Cyr reduces
        /// Ay.
        /// </summary>
        public static double CalcTransAccAtPoint_Ay(double Cyg, double theta, double Cys, double Asway, double Cyr, double Aroll_y)
        {
            return Cyg * CGD.sm_g * Math.Sin(theta) + (Cys * Asway) - (Cyr * Aroll_y);
        }

        /// <summary>
        /// Heave and roll add and the pitch share is subtracted; all three coefficients are
        /// supplied by the caller.
        /// </summary>
        public static double CalcVertAccAtPoint_Az(double Czh, double Aheave, double Czr, double Aroll_z, double Czp,
            double Apitch_z)
        {
            return (Czh * Aheave) + (Czr * Aroll_z) - (Czp * Apitch_z);
        }

        /// <summary>
        /// Takes the root of the sum of squares of surge and a length-scaled pitch term, then
        /// scales by 0.7; phi here is in degrees and is converted before Math.Sin.
        /// </summary>
        public static double CalcEnvLongAcc_Axenv(double aSurge, double l, double phi, double aPitchX)
        {
            return 0.7 * Math.Sqrt(Math.Pow(aSurge, 2) + Math.Pow(l *
                (CGD.sm_g * Math.Sin(CGD.Degree2Radian(phi)) + aPitchX) / 325, 2));
        }

        /// <summary>
        /// Root of the sum of squares of sway and the gravity-plus-roll term; theta is in degrees
        /// and converted with CGD.Degree2Radian.
        /// </summary>
        public static double CalcEnvTransAcc_Ayenv(double aSway, double theta, double aRollY)
        {
            return Math.Sqrt(Math.Pow(aSway, 2) + Math.Pow(CGD.sm_g * 
                Math.Sin(CGD.Degree2Radian(theta)) + aRollY, 2));
        }

        /// <summary>
        /// Pitch is weighted by 0.30 + l/325, for example 1.3 when l = 325, and roll by 1.2, before
        /// the root of the sum of squares is taken.
        /// </summary>
        public static double CalcEnvVertAcc_Azenv(double aHeave, double l, double aPitchZ, double aRollZ)
        {
            return Math.Sqrt(Math.Pow(aHeave, 2) + Math.Pow((0.30 + l / 325) * aPitchZ, 2) + Math.Pow(1.2 * aRollZ, 2));
        }

        /// <summary>
        /// Returns the draught chosen for the pair, or 0.0 if the pair is absent; for example
        /// (LightShip, TSC) returns tsc unchanged.
        /// </summary>
        public static double GetDraught(EnumLoadingCondition loadCondition, EnumLoadSetId loadSet, double tsc,
            double tbal, double tbal_h, double tbal_n)
        {
            double result = 0.0;

            if(sm_tlcDraughtDecTable.ContainsKey(Tuple.Create(loadCondition, loadSet)))
            {
                result = sm_tlcDraughtDecTable[Tuple.Create(loadCondition, loadSet)](tsc, tbal, tbal_h, tbal_n);
            }

            return result;
        }

        /// <summary>
        /// Design assessments use the scenario table; other types use 0.23 − 4·ft·b·10^−4, for
        /// example ft = 1 and b = 40 give 0.214.
        /// </summary>
        public static double Fp_RollMotion(AssessmentType assessmentType, double ft, double b, EnumDesignLoadScenario loadScenario)
        {
            double result =
                (assessmentType == AssessmentType.Design) ?
                CalcFps(loadScenario) : (0.23 - 4 * ft * b * Math.Pow(10.0, -4));
            return result;
        }

        /// <summary>
        /// Non-design example: ft = 1 and l = 200 give 0.27 − 0.02 − 8 × 200 × 10^−5 = 0.234.
        /// </summary>
        public static double Fp_PitchMotion(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario, double l,
            double ft)
        {
            double result =
                (assessmentType == AssessmentType.Design) ? 
                CalcFps(loadScenario) : (0.27 - 0.02 * ft - (13 - 5 * ft) * l * Math.Pow(10.0, -5));
            return result;

        }

        /// <summary>
        /// Non-design example: ft = 1 and l = 200 give 0.27 − 19 × 200 × 10^−5 = 0.232; larger
        /// ships get smaller factors.
        /// </summary>
        public static double Fp_SurgeAcceleration(AssessmentType assessmentType, double ft,
            EnumDesignLoadScenario loadScenario, double l)
        {
            double result =
                (assessmentType == AssessmentType.Design) ?
                CalcFps(loadScenario) : (0.27 - (15 + 4 * ft) * l * Math.Pow(10.0, -5));
            return result;
        }

        /// <summary>
        /// Non-design example: ft = 1 and b = 40 give 0.24 − 4 × 40 × 10^−4 = 0.224.
        /// </summary>
        public static double Fp_SwayAcceleration(AssessmentType assessmentType, double ft,
            EnumDesignLoadScenario loadScenario, double b)
        {
            double result =
                (assessmentType == AssessmentType.Design) ?
                CalcFps(loadScenario) : 0.24 - (6 - 2 * ft) * b * Math.Pow(10.0, -4);
            return result;
        }

        /// <summary>
        /// Here ft raises the factor: ft = 1 and l = 200 give 0.27 + 0.02 − 0.034 = 0.256.
        /// </summary>
        public static double Fp_HeaveAcceleration(AssessmentType assessmentType, double ft,
        EnumDesignLoadScenario loadScenario, double l)
        {
            double result =
                (assessmentType == AssessmentType.Design) ?
                CalcFps(loadScenario) : 0.27 + 0.02 * ft - 17 * l * Math.Pow(10.0, -5);
            return result;
        }

        /// <summary>
        /// Same expression as Fp_RollMotion, so both give identical factors for the same inputs.
        /// </summary>
        public static double Fp_RollAcceleration(AssessmentType assessmentType, double ft,
            EnumDesignLoadScenario loadScenario, double b)
        {
            double result =
                (assessmentType == AssessmentType.Design) ?
                CalcFps(loadScenario) : 0.23 - 4 * ft * b * Math.Pow(10.0, -4);
            return result;
        }

        /// <summary>
        /// Non-design example: ft = 1 and l = 200 give 0.28 − 11 × 200 × 10^−5 = 0.258.
        /// </summary>
        public static double Fp_PitchAcceleration(AssessmentType assessmentType, double ft,
            EnumDesignLoadScenario loadScenario, double l)
        {
            double result =
                (assessmentType == AssessmentType.Design) ?
                CalcFps(loadScenario) : 0.28 - (5 + 6 * ft) * l * Math.Pow(10.0, -5);
            return result;
        }
        #endregion NSESDecTables
    }
}
