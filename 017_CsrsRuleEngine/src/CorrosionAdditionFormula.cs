/*
 * Works out the corrosion addition 'Tc' for a structural member from the ship type, the
 * compartment content, the strake type, the strake region and two flags. The static constructor
 * fills three lookup tables once. One lists the strake types that are handled individually. One is
 * keyed by content and region, for non-cargo contents. One is keyed by ship type, cargo content
 * and strake type. CorrosionAdditionCalculation first reduces the member to one strake key, then
 * picks a table by content type, calls the lambda stored under the built tuple key, and returns 0
 * when no entry matches. RoundUp is a separate helper that rounds a value to the next half unit.
 */
namespace Csrs.RuleEngine {

    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.StructuralObjects;
    using System;
    using System.Collections.Concurrent;


    /// <summary>
    /// This class calculates the 'Tc' which is corrosion addition factor
    /// </summary>
    public class CorrosionAdditionFormula {

        #region Private Fields
        /// <summary>
        /// Table for every non-cargo content. The key is (content, region), and the lambda receives
        /// the reduced strake type, because a few contents change their value by strake.
        /// </summary>
        private static ConcurrentDecisionTable<Tuple<ContentType, StrakeRegions>, CorrosionAdditionDelegate> sm_applicableCommonCorrosion;
        /// <summary>
        /// Table for cargo contents only. The key is (ship type, content, reduced strake type), and
        /// the lambda receives the region plus the two flags, because some ship types change their
        /// value by region or by flag.
        /// </summary>
        private static ConcurrentDecisionTable<Tuple<ShipType, ContentType, StrakeTypes>, CorrosionAdditionRegionDelegate> sm_applicableSpecificToShipCorrosion;
        /// <summary>
        /// concurret decision table, who fills only once for all threading applications.
        /// </summary>
        private static ConcurrentDecisionTable<StrakeTypes, bool> sm_applicableStrakes;

        /// <summary>
        /// Signature of the lambdas in the content/region table. The strake type is the only input
        /// that can still vary once the key is chosen.
        /// </summary>
        private delegate double CorrosionAdditionDelegate(StrakeTypes straketype);
        /// <summary>
        /// Signature of the lambdas in the ship-specific table. In CorrosionAdditionCalculation,
        /// classNotation receives the rule-length flag and woodenCeling receives the
        /// continuous-wooden flag.
        /// </summary>
        private delegate double CorrosionAdditionRegionDelegate(StrakeRegions region, bool classNotation, bool woodenCeling);
        private const double m_reserveThickness = 0.5; //const value as 0.5
        #endregion

        /// <summary>
        /// it assigns decision tables with its delegets, which are defined as lambda expressions
        /// </summary>
        static CorrosionAdditionFormula() {
            // The static constructor runs before the first access to any static member, so all
            // three tables are filled before CorrosionAdditionCalculation reads them. The three
            // Init methods do not depend on each other, so their order here does not change the
            // result.
            InitAllShipTypesCorrosion();
            InitSpecificShipTypeCorrosion();
            InitApplicableStrakes();
        }
        /// <summary>
        /// this method calculates inital corrosion addition factor for all ship types
        /// </summary>
        public static void InitAllShipTypesCorrosion() {
            // Each call assigns a new, empty table to the field and refills it. Calling this
            // method again therefore rebuilds the table rather than adding to it.
            sm_applicableCommonCorrosion = new ConcurrentDecisionTable<Tuple<ContentType, StrakeRegions>, CorrosionAdditionDelegate>();

            // For Daily_Storage the value is the same in all five regions: 1.7 for the three stern
            // bracket strake types and 1.0 for any other strake type.
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Daily_Storage, StrakeRegions.WingTank)), strake => {
                if (strake == StrakeTypes.SternBracketLarge || strake == StrakeTypes.SternBracketSmall || strake == StrakeTypes.SternBracketWelded)
                    return 1.7;
                return 1.0;
            });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Daily_Storage, StrakeRegions.CenterTank)), strake => {
                if (strake == StrakeTypes.SternBracketLarge || strake == StrakeTypes.SternBracketSmall || strake == StrakeTypes.SternBracketWelded)
                    return 1.7;
                return 1.0;
            });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Daily_Storage, StrakeRegions.Ballast)), strake => {
                if (strake == StrakeTypes.SternBracketLarge || strake == StrakeTypes.SternBracketSmall || strake == StrakeTypes.SternBracketWelded)
                    return 1.7;
                return 1.0;
            });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Daily_Storage, StrakeRegions.AfterPeak)), strake => {
                if (strake == StrakeTypes.SternBracketLarge || strake == StrakeTypes.SternBracketSmall || strake == StrakeTypes.SternBracketWelded)
                    return 1.7;
                return 1.0;
            });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Daily_Storage, StrakeRegions.ForePeak)), strake => {
                if (strake == StrakeTypes.SternBracketLarge || strake == StrakeTypes.SternBracketSmall || strake == StrakeTypes.SternBracketWelded)
                    return 1.7;
                return 1.0;
            });
            // Ballast content gives 1.0 in every region except AfterPeak, and the strake type is
            // ignored.
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Ballast, StrakeRegions.WingTank)), strake => { return 1.0; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Ballast, StrakeRegions.CenterTank)), strake => { return 1.0; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Ballast, StrakeRegions.Ballast)), strake => { return 1.0; });
            // The only region-specific Ballast value. For example, (Ballast, AfterPeak) returns
            // 1.5 for any strake, while (Ballast, ForePeak) returns 1.0.
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Ballast, StrakeRegions.AfterPeak)), strake => { return 1.5; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Ballast, StrakeRegions.ForePeak)), strake => { return 1.0; });

            // HeatedCargo, Severe_Corrosion_Cargo and CHTWallSpaces all return a flat 0.7 in every
            // region, whatever the strake type.
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.HeatedCargo, StrakeRegions.WingTank)), strake => { return 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.HeatedCargo, StrakeRegions.CenterTank)), strake => { return 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.HeatedCargo, StrakeRegions.Ballast)), strake => { return 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.HeatedCargo, StrakeRegions.AfterPeak)), strake => { return 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.HeatedCargo, StrakeRegions.ForePeak)), strake => { return 0.7; });

            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Severe_Corrosion_Cargo, StrakeRegions.WingTank)), strake => { return 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Severe_Corrosion_Cargo, StrakeRegions.CenterTank)), strake => { return 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Severe_Corrosion_Cargo, StrakeRegions.Ballast)), strake => { return 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Severe_Corrosion_Cargo, StrakeRegions.AfterPeak)), strake => { return 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Severe_Corrosion_Cargo, StrakeRegions.ForePeak)), strake => { return 0.7; });

            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.CHTWallSpaces, StrakeRegions.WingTank)), strake => { return 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.CHTWallSpaces, StrakeRegions.CenterTank)), strake => { return 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.CHTWallSpaces, StrakeRegions.Ballast)), strake => { return 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.CHTWallSpaces, StrakeRegions.AfterPeak)), strake => { return 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.CHTWallSpaces, StrakeRegions.ForePeak)), strake => { return 0.7; });

            // Used only when the compartment itself is a Slop_Tank, because
            // CorrosionAdditionCalculation returns 0.7 before this lookup otherwise. The lambda
            // receives the reduced strake: a member left as Non or given as SidePlate17 yields
            // 1.2, while BottomPlate, which is reduced to IDB, yields 0.7.
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Slop_Tank, StrakeRegions.WingTank)), strake => { return (strake == StrakeTypes.Non || strake == StrakeTypes.SidePlate17) ? 1.2 : 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Slop_Tank, StrakeRegions.CenterTank)), strake => { return (strake == StrakeTypes.Non || strake == StrakeTypes.SidePlate17) ? 1.2 : 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Slop_Tank, StrakeRegions.Ballast)), strake => { return (strake == StrakeTypes.Non || strake == StrakeTypes.SidePlate17) ? 1.2 : 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Slop_Tank, StrakeRegions.AfterPeak)), strake => { return (strake == StrakeTypes.Non || strake == StrakeTypes.SidePlate17) ? 1.2 : 0.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Slop_Tank, StrakeRegions.ForePeak)), strake => { return (strake == StrakeTypes.Non || strake == StrakeTypes.SidePlate17) ? 1.2 : 0.7; });

            // Void content returns the lowest value in this table, 0.5, in every region.
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Void, StrakeRegions.WingTank)), strake => { return 0.5; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Void, StrakeRegions.CenterTank)), strake => { return 0.5; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Void, StrakeRegions.Ballast)), strake => { return 0.5; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Void, StrakeRegions.AfterPeak)), strake => { return 0.5; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Void, StrakeRegions.ForePeak)), strake => { return 0.5; });

            // Boundary depends only on the region: WingTank and Ballast give 1.7, and CenterTank,
            // AfterPeak and ForePeak give 1.2.
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Boundary, StrakeRegions.WingTank)), strake => { return 1.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Boundary, StrakeRegions.CenterTank)), strake => { return 1.2; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Boundary, StrakeRegions.Ballast)), strake => { return 1.7; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Boundary, StrakeRegions.AfterPeak)), strake => { return 1.2; });
            sm_applicableCommonCorrosion.TryAdd((Tuple.Create(ContentType.Boundary, StrakeRegions.ForePeak)), strake => { return 1.2; });
        }

        /// <summary>
        /// this method calculates initial corrosion addition factor for specific ship type
        /// </summary>
        public static void InitSpecificShipTypeCorrosion() {
            // Like InitAllShipTypesCorrosion, this replaces the whole table on every call. The
            // strake part of each key must be one of the values that CorrosionAdditionCalculation
            // can produce: the seven kept strake types, IDB, or Non.
            sm_applicableSpecificToShipCorrosion = new ConcurrentDecisionTable<Tuple<ShipType, ContentType, StrakeTypes>, CorrosionAdditionRegionDelegate>();

            // Here the lambda parameter is named StrakeRegions, the same as its type. C# resolves
            // StrakeRegions.WingTank to the enum member, so the test compares the region argument
            // against WingTank and Ballast. For example, a WingTank region gives 1.7 and a
            // CenterTank region gives 1.
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Cargo_Hold, StrakeTypes.SidePlate17)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7;
                return 1;
            });
            // SideLongitide1m2 gives a fixed 2.1 for this ship type and content, whatever the
            // region or flags.
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Cargo_Hold, StrakeTypes.SideLongitide1m2)), (region, classNotation, woodenCeling) => { return 2.1; });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Cargo_Hold, StrakeTypes.Non)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;

            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Cargo_Hold, StrakeTypes.SternBracketLarge)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;

            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Cargo_Hold, StrakeTypes.SternBracketSmall)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Cargo_Hold, StrakeTypes.SideLongitide8m)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Cargo_Hold, StrakeTypes.IDB)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;
            });

            // Liquid_Cargo on a Bulk_Carrier repeats the Cargo_Hold rows: 2.1 for
            // SideLongitide1m2, and for the other listed strakes 1.7 in WingTank or Ballast and 1
            // elsewhere.
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Liquid_Cargo, StrakeTypes.SidePlate17)), (region, classNotation, woodenCeling) => {
                if (region == StrakeRegions.WingTank || region == StrakeRegions.Ballast) return 1.7; return 1;
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Liquid_Cargo, StrakeTypes.SideLongitide1m2)), (region, classNotation, woodenCeling) => { return 2.1; });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Liquid_Cargo, StrakeTypes.Non)), (region, classNotation, woodenCeling) => {
                if (region == StrakeRegions.WingTank || region == StrakeRegions.Ballast) return 1.7; return 1;
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Liquid_Cargo, StrakeTypes.SternBracketLarge)), (region, classNotation, woodenCeling) => {
                if (region == StrakeRegions.WingTank || region == StrakeRegions.Ballast) return 1.7; return 1;
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Liquid_Cargo, StrakeTypes.SternBracketSmall)), (region, classNotation, woodenCeling) => {
                if (region == StrakeRegions.WingTank || region == StrakeRegions.Ballast) return 1.7; return 1;
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Liquid_Cargo, StrakeTypes.SideLongitide8m)), (region, classNotation, woodenCeling) => {
                if (region == StrakeRegions.WingTank || region == StrakeRegions.Ballast) return 1.7; return 1;
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Bulk_Carrier, ContentType.Liquid_Cargo, StrakeTypes.IDB)), (region, classNotation, woodenCeling) => {
                if (region == StrakeRegions.WingTank || region == StrakeRegions.Ballast) return 1.7; return 1;
            });

            // Oil_Carrier uses the same values as Bulk_Carrier, for both Cargo_Hold and
            // Liquid_Cargo. Its keys cover the same seven strake types.
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Cargo_Hold, StrakeTypes.SidePlate17)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Cargo_Hold, StrakeTypes.SideLongitide1m2)), (region, classNotation, woodenCeling) => { return 2.1; });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Cargo_Hold, StrakeTypes.Non)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;

            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Cargo_Hold, StrakeTypes.SternBracketLarge)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;

            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Cargo_Hold, StrakeTypes.SternBracketSmall)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Cargo_Hold, StrakeTypes.SideLongitide8m)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Cargo_Hold, StrakeTypes.IDB)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;
            });

            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Liquid_Cargo, StrakeTypes.SidePlate17)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Liquid_Cargo, StrakeTypes.SideLongitide1m2)), (region, classNotation, woodenCeling) => { return 2.1; });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Liquid_Cargo, StrakeTypes.Non)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;

            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Liquid_Cargo, StrakeTypes.SternBracketLarge)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;

            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Liquid_Cargo, StrakeTypes.SternBracketSmall)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Liquid_Cargo, StrakeTypes.SideLongitide8m)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Oil_Carrier, ContentType.Liquid_Cargo, StrakeTypes.IDB)), (StrakeRegions, classNotation, woodenCeling) => {
                if (StrakeRegions == StrakeRegions.WingTank || StrakeRegions == StrakeRegions.Ballast) return 1.7; return 1;
            });

            // For Wooden_Ship side longitudinals, the region is ignored and both flags select the
            // value. Without wooden ceiling: 3.7 if the rule-length flag is set, otherwise 2.4.
            // With wooden ceiling: 2 if the flag is set, otherwise 1.2. For example, an NK ship
            // with rule length 160 and no ceiling gives 3.7.
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Wooden_Ship, ContentType.Cargo_Hold, StrakeTypes.SideLongitide8m)), (StrakeRegions, classNotation, woodenCeling) => {
                return (woodenCeling == false ? (classNotation ? 3.7 : 2.4) : (classNotation ? 2d : 1.2));
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Wooden_Ship, ContentType.Cargo_Hold, StrakeTypes.SideLongitide1m2)), (StrakeRegions, classNotation, woodenCeling) => {
                return (woodenCeling == false ? (classNotation ? 3.7 : 2.4) : (classNotation ? 2d : 1.2));
            });

            // Here the woodenCeling flag is ignored. Regions other than CenterTank and Ballast
            // give 2 or 1.2, and CenterTank or Ballast give 1.8 or 1, in each case depending on
            // the rule-length flag.
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Wooden_Ship, ContentType.Cargo_Hold, StrakeTypes.Non)), (region, classNotation, woodenCeling) => {
                if (region != StrakeRegions.CenterTank && region != StrakeRegions.Ballast) return (classNotation ? 2 : 1.2);

                return (classNotation ? 1.8 : 1);
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Wooden_Ship, ContentType.Cargo_Hold, StrakeTypes.SternBracketLarge)), (region, classNotation, woodenCeling) => {
                if (region != StrakeRegions.CenterTank && region != StrakeRegions.Ballast) return (classNotation ? 2 : 1.2);

                return (classNotation ? 1.8 : 1);
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Wooden_Ship, ContentType.Cargo_Hold, StrakeTypes.SternBracketSmall)), (region, classNotation, woodenCeling) => {
                if (region != StrakeRegions.CenterTank && region != StrakeRegions.Ballast) return (classNotation ? 2 : 1.2);

                return (classNotation ? 1.8 : 1);
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Wooden_Ship, ContentType.Cargo_Hold, StrakeTypes.IDB)), (region, classNotation, woodenCeling) => {
                if (region != StrakeRegions.CenterTank && region != StrakeRegions.Ballast) return (classNotation ? 2 : 1.2);

                return (classNotation ? 1.8 : 1);
            });

            // Dry_Cargo on a Wooden_Ship repeats the Cargo_Hold rows with the same formulas.
            // Wooden_Ship keys list only six strake types, so a reduced strake of SidePlate17 or
            // SternBracketWelded finds no entry and the calculation returns 0.
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Wooden_Ship, ContentType.Dry_Cargo, StrakeTypes.SideLongitide8m)), (StrakeRegions, classNotation, woodenCeling) => {
                return (woodenCeling == false ? (classNotation ? 3.7 : 2.4) : (classNotation ? 2d : 1.2));
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Wooden_Ship, ContentType.Dry_Cargo, StrakeTypes.SideLongitide1m2)), (StrakeRegions, classNotation, woodenCeling) => {
                return (woodenCeling == false ? (classNotation ? 3.7 : 2.4) : (classNotation ? 2d : 1.2));
            });

            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Wooden_Ship, ContentType.Dry_Cargo, StrakeTypes.Non)), (region, classNotation, woodenCeling) => {
                if (region != StrakeRegions.CenterTank && region != StrakeRegions.Ballast) return (classNotation ? 2 : 1.2);

                return (classNotation ? 1.8 : 1);
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Wooden_Ship, ContentType.Dry_Cargo, StrakeTypes.SternBracketLarge)), (region, classNotation, woodenCeling) => {
                if (region != StrakeRegions.CenterTank && region != StrakeRegions.Ballast) return (classNotation ? 2 : 1.2);

                return (classNotation ? 1.8 : 1);
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Wooden_Ship, ContentType.Dry_Cargo, StrakeTypes.SternBracketSmall)), (region, classNotation, woodenCeling) => {
                if (region != StrakeRegions.CenterTank && region != StrakeRegions.Ballast) return (classNotation ? 2 : 1.2);

                return (classNotation ? 1.8 : 1);
            });
            sm_applicableSpecificToShipCorrosion.TryAdd((Tuple.Create(ShipType.Wooden_Ship, ContentType.Dry_Cargo, StrakeTypes.IDB)), (region, classNotation, woodenCeling) => {
                if (region != StrakeRegions.CenterTank && region != StrakeRegions.Ballast) return (classNotation ? 2 : 1.2);

                return (classNotation ? 1.8 : 1);
            });
        }

        /// <summary>
        /// this method fills the table of strake types for which corrosion addition applies
        /// </summary>
        public static void InitApplicableStrakes() {
            // The null check makes this fill happen only once. A later call leaves the existing
            // table as it is, unlike the other two Init methods.
            if (sm_applicableStrakes == null) {
                sm_applicableStrakes = new ConcurrentDecisionTable<StrakeTypes, bool>();

                // Every stored value is true. The calculation only calls ContainsKey, so being
                // listed is what decides whether a member is kept or reduced to IDB.
                sm_applicableStrakes.TryAdd(StrakeTypes.Bilge, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.BottomPlate, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.InnerBottomPlate, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.VerticalKeelPlate, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.RudderPost, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.CenterLineVertical, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.HorizontalKeelPlate, true);

                sm_applicableStrakes.TryAdd(StrakeTypes.SternBracketLarge, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.CenterLineHorizontal, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.SternBracketWelded, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.SternBracketSmall, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.SideLongitide8m, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.SideLongitide1m2, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.SidePlate17, true);

                sm_applicableStrakes.TryAdd(StrakeTypes.HoppperSideShort, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.VerticalLongitudinalBHD8m, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.HorizontalLongitudinalBHD2m, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.VerticalBHD17, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.HopperSloping17, true);
                sm_applicableStrakes.TryAdd(StrakeTypes.TransverseBHD17, true);

                // Non is listed so that an unset member reaches the lookups as Non.
                sm_applicableStrakes.TryAdd(StrakeTypes.Non, true);
            }
        }

        /// <summary>
        /// this method rounds a reserve thickness value up to the next half unit
        /// </summary>
        /// <param name="value">Reserve Thickness value</param>
        /// <returns></returns>
        public static double RoundUp(double value) {
            // C# % on doubles keeps the fractional part with the sign of value. For example, 2.3 %
            // 1 is about 0.3, and a whole number gives 0, which leaves the value unchanged.
            double remainder = 0;
            remainder = value % 1;
            if (remainder != 0) {
                // A fraction above one half rounds up to the next whole number, and any other
                // nonzero fraction rounds to the half unit. For example, 2.7 becomes 3, 2.3
                // becomes 2.5, and 2.5 stays 2.5 because 0.5 is not greater than 0.5.
                value = remainder > 0.5 ? Math.Ceiling(value) : Math.Floor(value) + 0.5;
            }
            return value;
        }

        /// <summary>
        /// this method is for corrosion addition calculations of required thickness, and decides its value
        /// </summary>
        /// <param name="shipType">type of ship</param>
        /// <param name="cntType">type of content of the selected compartment</param>
        /// <param name="structMember">type of structural element on selected ship</param>
        /// <param name="strRegion">sub region of ship i.e. center, wing or buffer tank</param>
        /// <param name="classType">type of class selected for this ship</param>
        /// <param name="ruleLength">ship rule length</param>
        /// <param name="continousWooden">(true/false) that reserve thickness is continuous wooden sheathing or not</param>
        /// <param name="compType">type of selected compartment</param>
        /// <returns></returns>
        public static double CorrosionAdditionCalculation(ShipType shipType, ContentType cntType, StrakeTypes structMember, StrakeRegions strRegion, EnumClassNotation classType, double ruleLength, bool continousWooden, CompartmentType compType) {
            // This flag is passed as the classNotation argument of the ship-specific lambdas. It
            // is true only when the class is Baltic or NK and the rule length is at least 150. For
            // example, Baltic with 149.9 gives false, and NK with 150 gives true.
            bool isRuleLength = false;
            if (classType == EnumClassNotation.Baltic || classType == EnumClassNotation.NK) if (ruleLength >= 150) isRuleLength = true;

            // strakes is local to this call and starts as Non. It is only reassigned inside this
            // block, so if structMember is not in sm_applicableStrakes, Non is used below.
            StrakeTypes strakes = StrakeTypes.Non;
            double tc = 0;
            // Reduces the member to one of the keys used in the tables. Among listed members, the
            // three stern bracket types, Non, SideLongitide8m, SideLongitide1m2 and SidePlate17
            // keep their own value, and every other listed member becomes IDB.
            if (sm_applicableStrakes.ContainsKey(structMember)) {
                if (structMember == StrakeTypes.SternBracketSmall || structMember == StrakeTypes.SternBracketLarge ||
                    structMember == StrakeTypes.SternBracketWelded || structMember == StrakeTypes.Non || structMember == StrakeTypes.SideLongitide8m ||
                    structMember == StrakeTypes.SideLongitide1m2 || structMember == StrakeTypes.SidePlate17) {

                    strakes = structMember;
                }
                else {
                    // For example, BottomPlate, Bilge or TransverseBHD17 all become IDB. On a
                    // Bulk_Carrier Cargo_Hold in a WingTank region, IDB gives 1.7.
                    strakes = StrakeTypes.IDB;
                }
            }

            // Cargo contents use only the ship-specific table, and they never read the
            // content/region table.
            if (cntType == ContentType.Cargo_Hold ||
                cntType == ContentType.Liquid_Cargo ||
                cntType == ContentType.Dry_Cargo) {

                // Tuple.Create produces a new tuple, and tuples compare by their element values,
                // so the lookup matches the key stored during initialisation. Combinations with no
                // entry give 0: for example, a Bulk_Carrier carrying Dry_Cargo, or an Oil_Carrier
                // with a reduced strake of SternBracketWelded.
                if (sm_applicableSpecificToShipCorrosion.ContainsKey(Tuple.Create(shipType, cntType, strakes)))
                    tc = sm_applicableSpecificToShipCorrosion[Tuple.Create(shipType, cntType, strakes)](strRegion, isRuleLength, continousWooden);
                else
                    tc = 0;
            }
            else {
                // A Slop_Tank content in a compartment that is not a Slop_Tank is fixed at 0.7
                // before any table lookup. Any other content is looked up by (content, region),
                // and the reduced strake is passed to the lambda. Any content without a row, such
                // as Cargo_Hold, would give 0.
                if (cntType == ContentType.Slop_Tank && compType != CompartmentType.Slop_Tank)
                    tc = 0.7;
                else if (sm_applicableCommonCorrosion.ContainsKey(Tuple.Create(cntType, strRegion)))
                    tc = sm_applicableCommonCorrosion[Tuple.Create(cntType, strRegion)](strakes);
                else
                    tc = 0;
            }

            // The result is kept in the local tc, so each call returns its own value.
            return tc;
        }

    }
}
