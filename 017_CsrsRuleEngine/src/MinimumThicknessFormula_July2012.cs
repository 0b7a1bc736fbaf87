/*
 * Computes minimum net thicknesses for hull plating, stiffeners, tripping brackets and side frame
 * webs from the rule length L and a few structural inputs. Two static lookup tables, filled once
 * by the static constructor, map a strake type or a structure type to a formula. The public
 * plating methods run that formula once for each region in a caller's list and keep the largest
 * value. Most formulas use L2, the rule length capped at 300 m. The strake-keyed path returns a
 * DataAttribute that records its L2 and L inputs with a rule reference, while every other method
 * returns a bare double.
 */
namespace Csrs.RuleEngine
{
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.StructuralObjects;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Holds only static tables plus static and instance helpers; instances carry no state of their
    /// own, so the instance methods give the same answer on any instance as long as the shared
    /// tables are filled.
    /// </summary>
    public class MinimumThicknessFormula_July2012
    {
        /// <summary>
        /// Strake-keyed formulas that return a DataAttribute; filled by
        /// initPlateMinNetThicknessDecTable and read only by the static MinimumNetThicknessPlating,
        /// which returns zero for a strake type that has no entry here.
        /// </summary>
        private static ConcurrentDecisionTable<StrakeTypes?, PlateMinNetThicknessDelegate> sm_plateMinThicknessDecTable;
        /// <summary>
        /// Structure-keyed formulas that return a bare double with no dependency record; filled by
        /// initTransversePlateMinNetThicknessDecTable and read by the instance
        /// MinimumNetThicknessPlating.
        /// </summary>
        private static ConcurrentDecisionTable<StructureTypesEnum?, PlateMinNetThicknessTransverseDelegate> sm_plateMinThicknessDecTableTransverse;
        /// <summary>
        /// Signature shared by every strake formula: l is the raw rule length, used only so the
        /// result can record it as the source of l2, while l2 arrives already capped by L2. Only
        /// the upper deck collision deck entry reads s, and only the two lower stool entries read
        /// startY and endY; many entries ignore shipType, compTypeList and contentTypeList.
        /// </summary>
        private delegate DataAttribute<double> PlateMinNetThicknessDelegate(ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY);


        /// <summary>
        /// Smaller signature for the structure-keyed table; it receives the capped length directly,
        /// so the caller has to apply the 300 m cap before invoking an entry.
        /// </summary>
        private delegate double PlateMinNetThicknessTransverseDelegate(EnumCompartmentRegion region,
            List<ContentType> contentTypeList, double l2);

        /// <summary>
        /// Builds both tables before any static member is used, as the other formula classes do.
        /// </summary>
        static MinimumThicknessFormula_July2012()
        {
            // Both tables must exist before either MinimumNetThicknessPlating runs, because those
            // methods index the static fields directly with no null check of their own.
            initPlateMinNetThicknessDecTable();
            // The two calls are independent; each fills only its own field, so their order does
            // not change the result.
            initTransversePlateMinNetThicknessDecTable();
        }

        /// <summary>
        /// Public, but the null check turns every call after the first into a no-op, so calling it
        /// again neither rebuilds nor refills the table.
        /// </summary>
        public static void initPlateMinNetThicknessDecTable()
        {
            if (sm_plateMinThicknessDecTable is null)
            {
                //initialise the decision table
                sm_plateMinThicknessDecTable = new ConcurrentDecisionTable<StrakeTypes?, PlateMinNetThicknessDelegate>();

                //IF Structure Type is Bottom Transverse
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.BottomTransverse, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // The starting zero is always overwritten by setVal below, so it never reaches
                    // the caller from this entry.
                    DataAttribute<double> result = new DataAttribute<double>(0d);

                    // One formula for every region, ship type and content; for L = 200 m, L2 = 200
                    // and the value is 7.5 + 6.0 = 13.5.
                    result.setVal(7.5 + 0.03 * l2);

                    // The capped length becomes its own attribute with a description and unit, so
                    // a reader of the result can see which input produced it.
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    // Links L2 back to the raw length, giving the chain result → L2 → L with a
                    // rule reference at each step; most entries below end with the same four
                    // lines.
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });



                //IF Structure Type is Bottom Longitudinal
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.BottomLongitudinal, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // Bottom longitudinal plating branches on the single region it is given; the
                    // caller invokes it once per listed region and keeps the largest value.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    // Table 2 - Plates 
                    if (EnumCompartmentRegion.Amidships == region)
                    {
                        // For L2 = 250, Amidships gives 6.5 + 7.5 = 14.0.
                        result.setVal(6.5 + 0.03 * l2);
                    }
                    else if (region == EnumCompartmentRegion.FullLength || EnumCompartmentRegion.EndRegion == region)
                    {
                        // FullLength and EndRegion share the highest base: 7.0 + 7.5 = 14.5 at L2
                        // = 250, so a region list holding both Amidships and EndRegion ends up
                        // with 14.5.
                        result.setVal(7.0 + 0.03 * l2);
                    }
                    else
                    {
                        // Every other region, such as DoubleSide or Other, falls here: 5.5 + 7.5 =
                        // 13.0 at L2 = 250.
                        result.setVal(5.5 + 0.03 * l2);
                    }

                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });

                //IF Structure Type is Inner Bottom Longitudinal
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.InnerBottomLongitudinal, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // Same three-way region split and constants as the bottom longitudinal entry,
                    // so both give identical values for any region and length.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    if (EnumCompartmentRegion.Amidships == region)
                    {
                        result.setVal(6.5 + 0.03 * l2);
                    }
                    else if (region == EnumCompartmentRegion.FullLength || EnumCompartmentRegion.EndRegion == region)
                    {
                        result.setVal(7.0 + 0.03 * l2);
                    }
                    else
                    {
                        result.setVal(5.5 + 0.03 * l2);
                    }
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });

                //IF Structure Type is Inner Bottom Transverse
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.InnerBottomTransverse, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // Repeats the same region split and constants; the only difference is the
                    // spacing in the L2 description text.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    if (EnumCompartmentRegion.Amidships == region)
                    {
                        result.setVal(6.5 + 0.03 * l2);
                    }
                    else if (region == EnumCompartmentRegion.FullLength || EnumCompartmentRegion.EndRegion == region)
                    {
                        result.setVal(7.0 + 0.03 * l2);
                    }
                    else
                    {
                        result.setVal(5.5 + 0.03 * l2);
                    }
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L, but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });

                //IF Structure Type is Side Longitudinal
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideLongitudinal, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // Side longitudinal plating uses the same region split and constants as the
                    // bottom and inner bottom entries.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    if (EnumCompartmentRegion.Amidships == region)
                    {
                        result.setVal(6.5 + 0.03 * l2);
                    }
                    else if (region == EnumCompartmentRegion.FullLength || EnumCompartmentRegion.EndRegion == region)
                    {
                        result.setVal(7.0 + 0.03 * l2);
                    }
                    else
                    {
                        result.setVal(5.5 + 0.03 * l2);
                    }
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });
                //IF Structure Type is Side Longitudinal Bulkhead
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideLongitudinalBulkhead, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // This bulkhead formula depends only on what the compartment holds; region and
                    // ship type play no part.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    // Enumerable.All is true when every content is EmptyDryCargo or Ballast, and
                    // also when the list is empty, so an empty list takes the lower 0.01 slope:
                    // 6.5 at L2 = 200, against 4.5 + 4.0 = 8.5 when any other content is present.
                    // A null list makes All throw ArgumentNullException.
                    result.setVal(contentTypeList.All(p => p == ContentType.EmptyDryCargo || p == ContentType.Ballast) ? 4.5 + 0.01 * l2 : 4.5 + 0.02 * l2);
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });

                //IF Structure Type is Side Transverse Bulkhead 
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideTransverseBulkhead, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // Same content rule as the side longitudinal bulkhead. This is also the entry
                    // MinimumNetThicknessPlating uses for non-tight members, where the content
                    // list is forced to Ballast and the 0.01 slope always applies.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    result.setVal(contentTypeList.All(p => p == ContentType.EmptyDryCargo || p == ContentType.Ballast) ? 4.5 + 0.01 * l2 : 4.5 + 0.02 * l2);
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });
                //IF Structure Type is Centerline Bulkhead
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.CenterlineBulkhead, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // The centerline bulkhead follows the bottom and inner bottom region split
                    // rather than the content rule of the other two bulkhead entries.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    if (EnumCompartmentRegion.Amidships == region)
                    {
                        result.setVal(6.5 + 0.03 * l2);
                    }
                    else if (region == EnumCompartmentRegion.FullLength || EnumCompartmentRegion.EndRegion == region)
                    {
                        result.setVal(7.0 + 0.03 * l2);
                    }
                    else
                    {
                        result.setVal(5.5 + 0.03 * l2);
                    }
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });

                //IF Structure Type is Side Shell
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideShell, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // Side shell ignores region and content: 4.5 + 0.02 × L2, which is 8.5 at L2 =
                    // 200.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    result.setVal(4.5 + 0.02 * l2);
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });
                //IF Structure Type is  Side Frame
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideFrames, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // Side frames use the same single formula as the side shell.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    result.setVal(4.5 + 0.02 * l2);
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });

                //table 5
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideLongitudinalUpperDeckCollisionDeck, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // This entry is driven by stiffener spacing s rather than rule length and
                    // records no L or L2 dependency.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    // Every region other than EndRegion keeps this fixed value, which carries no
                    // dependency at all.
                    result.setVal(6.5);
                    if (EnumCompartmentRegion.EndRegion == region)
                    {
                        // In the end region the value is 3.3 + 0.0067 × s with s in mm: s = 600
                        // gives 3.3 + 4.02 = 7.32. It replaces the fixed value without being
                        // compared with it, so s = 400 gives 5.98.
                        result.setVal(3.3 + 0.0067 * s);
                        // Spacing is recorded in mm, whereas the length attributes elsewhere are
                        // in m.
                        var sData = new DataAttribute<double>(s, "Stiffener spacing, s", "mm");
                        result.setDependencies(sData, "1-1-4/Table5");
                    }
                    return result;
                });
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideLongitudinalCollisionDeck, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    // EndRegion gives 6.6 + 0.024 × L2 and every other region 5.5 + 0.03 × L2. At
                    // L2 = 200 these are 11.4 and 11.5; the two lines cross at L2 ≈ 183.3, and
                    // below that length the end region value is the larger.
                    result.setVal(EnumCompartmentRegion.EndRegion == region ? 6.6 + 0.024 * l2 : 5.5 + 0.03 * l2);
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });
                //IF Structure Type is Side Trasnverse Weather Deck
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideTransverseWeatherDeck, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    // Ore plus oil carriers take a separate path that ignores the content list.
                    if (shipType == ShipType.OrePlusOilCarrier)
                    {
                        // Only AmidshipsButnotEmpty gives a value, 0.7 × √L2 (10.5 at L2 = 225);
                        // every other region gives 0. For these carriers the region list must
                        // include AmidshipsButnotEmpty for MinimumNetThicknessPlating to return
                        // anything above zero.
                        result.setVal(EnumCompartmentRegion.AmidshipsButnotEmpty == region ? 0.7 * Math.Sqrt(l2) : 0);
                    }
                    else
                    {
                        // Every other ship type uses the content rule of the bulkhead entries.
                        result.setVal(contentTypeList.All(p => p == ContentType.EmptyDryCargo || p == ContentType.Ballast) ? 4.5 + 0.01 * l2 : 4.5 + 0.02 * l2);
                    }
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });
                //IF Structure Type is Side Longitudinal Weather Deck
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideLongitudinalWeatherDeck, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // The longitudinal weather deck entry matches the transverse weather deck
                    // entry above line for line.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    if (shipType == ShipType.OrePlusOilCarrier)
                    {
                        result.setVal(EnumCompartmentRegion.AmidshipsButnotEmpty == region ? 0.7 * Math.Sqrt(l2) : 0);
                    }
                    else
                    {
                        result.setVal(contentTypeList.All(p => p == ContentType.EmptyDryCargo || p == ContentType.Ballast) ? 4.5 + 0.01 * l2 : 4.5 + 0.02 * l2);
                    }
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });
                //IF Structure Type is Side Transverse Lower Deck
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideTransverseLowerDeck, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // The transverse lower deck entry keeps the same ore plus oil carrier split as
                    // the weather deck entries.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    if (shipType == ShipType.OrePlusOilCarrier)
                    {
                        result.setVal(EnumCompartmentRegion.AmidshipsButnotEmpty == region ? 0.7 * Math.Sqrt(l2) : 0);
                    }
                    else
                    {
                        result.setVal(contentTypeList.All(p => p == ContentType.EmptyDryCargo || p == ContentType.Ballast) ? 4.5 + 0.01 * l2 : 4.5 + 0.02 * l2);
                    }
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });
                //IF Structure Type is Side Longitudinal Lower Deck
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideLongitudinalLowerDeck, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    // Unlike the transverse lower deck entry, this one has no ship type split and
                    // always applies the content rule.
                    result.setVal(contentTypeList.All(p => p == ContentType.EmptyDryCargo || p == ContentType.Ballast) ? 4.5 + 0.01 * l2 : 4.5 + 0.02 * l2);
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });
                //IF Structure Type is Side Longitudinal Lower Stool
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideLongitudinalLowerStool, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // Lower stool plating picks one of six formulas from the vertical bounds, the
                    // compartment types and the region.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    // A start or end coordinate of exactly zero selects this branch; the
                    // comparison is exact, so a value such as 0.001 goes to the other branch.
                    if ((startY == 0) || (endY == 0))
                    {
                        // For L2 = 216 (cube root 6): EndRegion gives 1.55 × 6 + 3.5 = 12.8, and
                        // any other region gives 5.5 + 5.4 = 10.9.
                        result.setVal(EnumCompartmentRegion.EndRegion == region ? 1.55 * Math.Pow(l2, 1d / 3d) + 3.5 : 5.5 + 0.025 * l2);
                    }
                    else
                    {
                        // compTypeList must not be null here, since Contains is called on it. With
                        // a side tank and L2 = 225 (root 15): EndRegion gives 0.8 × 15 + 2.5 =
                        // 14.5, Amidships 0.7 × 15 = 10.5, and other regions 5.5 + 4.5 = 10.0.
                        // Without a side tank only the end region formula changes, to 1.7 × ∛L2 +
                        // 1.
                        if (compTypeList.Contains(CompartmentType.SideTank))
                            result.setVal(EnumCompartmentRegion.EndRegion == region ? 0.8 * Math.Sqrt(l2) + 2.5 : region == EnumCompartmentRegion.Amidships ? 0.7 * Math.Sqrt(l2) : 5.5 + 0.02 * l2);
                        else
                            result.setVal(EnumCompartmentRegion.EndRegion == region ? 1.7 * Math.Pow(l2, 1d / 3d) + 1 : region == EnumCompartmentRegion.Amidships ? 0.7 * Math.Sqrt(l2) : 5.5 + 0.02 * l2);
                    }
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });
                //IF Structure Type is Side Transverse Lower Stool
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideTransverseLowerStool, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    // The transverse lower stool repeats the longitudinal lower stool logic
                    // exactly, including the exact-zero test on the bounds.
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    if ((startY == 0) || (endY == 0))
                    {
                        result.setVal(EnumCompartmentRegion.EndRegion == region ? 1.55 * Math.Pow(l2, 1d / 3d) + 3.5 : 5.5 + 0.025 * l2);
                    }
                    else
                    {
                        if (compTypeList.Contains(CompartmentType.SideTank))
                            result.setVal(EnumCompartmentRegion.EndRegion == region ? 0.8 * Math.Sqrt(l2) + 2.5 : region == EnumCompartmentRegion.Amidships ? 0.7 * Math.Sqrt(l2) : 5.5 + 0.02 * l2);
                        else
                            result.setVal(EnumCompartmentRegion.EndRegion == region ? 1.7 * Math.Pow(l2, 1d / 3d) + 1 : region == EnumCompartmentRegion.Amidships ? 0.7 * Math.Sqrt(l2) : 5.5 + 0.02 * l2);
                    }
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });
                //IF Structure Type is Side Longitudinal Sloping Plate
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideLongitudinalSlopingPlate, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    // FullLength and Amidships get 0.7 × √L2, and every other region, EndRegion
                    // included, gets 0.6 × √L2; at L2 = 256 that is 11.2 against 9.6. Math.Pow
                    // with 0.5 serves as the square root.
                    result.setVal(region == EnumCompartmentRegion.FullLength || EnumCompartmentRegion.Amidships == region ? 0.7 * Math.Pow(l2, 0.5) : 0.6 * Math.Pow(l2, 0.5));
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });

                //IF Structure Type is Side Transverse Sloping Plate
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideTransverseSlopingPlate, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    // Same region rule and square-root form as the longitudinal sloping plate.
                    result.setVal(region == EnumCompartmentRegion.FullLength || EnumCompartmentRegion.Amidships == region ? 0.7 * Math.Pow(l2, 0.5) : 0.6 * Math.Pow(l2, 0.5));
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });
                //IF Structure Type is Side Stringer Sloping Plate
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideStringerSlopingPlate, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    // The stringer sloping plate ignores region and content, like the side shell.
                    result.setVal(4.5 + 0.02 * l2);
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });
                //IF Structure Type is Side Longitudinal Topside Tank
                sm_plateMinThicknessDecTable.TryAdd(StrakeTypes.SideLongitudinalTopsideTank, delegate (ShipType shipType, List<CompartmentType> compTypeList, EnumCompartmentRegion region, List<ContentType> contentTypeList, double l, double l2, double s, double startY, double endY)
                {
                    DataAttribute<double> result = new DataAttribute<double>(0d);
                    // Topside tank plating uses the lowest slope in the table, with no branch at
                    // all: 6.5 at L2 = 200.
                    result.setVal(4.5 + 0.01 * l2);
                    var l2Data = new DataAttribute<double>(l2, "Rule length, L,but not to taken greater than 300m, L2", "m");
                    var lData = new DataAttribute<double>(l, "Rule length, L", "m");
                    l2Data.setDependencies(lData, "1-1-4/Table 2");
                    result.setDependencies(l2Data, "1-1-4/Table 2");
                    return result;
                });
            }
        }

        public static EnumCompartmentRegion GetRegion()
        {
            // Always returns Other, which lands in the last branch of the region-based formulas,
            // for example 5.5 + 0.03 × L2 for bottom longitudinal plating.
            return EnumCompartmentRegion.Other;
        }

        /// <summary>
        /// Caps the rule length at 300: 250 stays 250 and 350 becomes 300. There is no lower bound,
        /// so a negative length passes through, and Math.Min returns NaN for a NaN input.
        /// </summary>
        public static double L2(double l)
        {
            double res = 0;
            res = Math.Min(300, l);
            return res;
        }

        /// <summary>
        /// Returns the strake formula result for whichever listed region gives the largest value,
        /// carrying that result's own dependency chain. Non-tight members skip the strake type, the
        /// region list and the real contents entirely.
        /// </summary>
        public static DataAttribute<double> MinimumNetThicknessPlating(ShipType shipType, List<CompartmentType> compTypeList, StrakeTypes? strakeType, List<EnumCompartmentRegion> region, List<ContentType> contentTypeList, double l, double s, double startY, double endY, bool isNonTightMember)
        {
            // This zero comes back, with no dependencies, when the strake type has no entry or the
            // region list is empty.
            DataAttribute<double> result = new DataAttribute<double>(0);
            double l2 = 0;

            // The cap is applied once here; no formula in the table caps l2 itself.
            l2 = L2(l);

            // The only guard besides the flag is ContainsKey, and the table holds
            // SideTransverseBulkhead once initialised, so every non-tight member takes this
            // branch.
            if (isNonTightMember && sm_plateMinThicknessDecTable.ContainsKey(StrakeTypes.SideTransverseBulkhead))
            {
                // Forcing the content to Ballast makes the bulkhead formula take its lower slope:
                // L = 250 gives 4.5 + 2.5 = 7.0 whatever the real contents are.
                List<ContentType> listContent = new List<ContentType>() { ContentType.Ballast };
                // The DoubleSide region passed here has no effect, because this entry has no
                // region branch.
                result = sm_plateMinThicknessDecTable[StrakeTypes.SideTransverseBulkhead](shipType, compTypeList, EnumCompartmentRegion.DoubleSide, listContent, l, l2, s, startY, endY);
                return result;
            }
            // With a known strake type, a null region list throws NullReferenceException at
            // region.Count; with an unknown type the check short-circuits before region is
            // touched.
            if (sm_plateMinThicknessDecTable.ContainsKey(strakeType) && region.Count > 0)
            {
                foreach (EnumCompartmentRegion regionType in region)
                {
                    // The comparison uses <=, so a later region whose value ties the kept one
                    // still replaces it, and its dependency chain is the one returned. Because the
                    // running value starts at 0, the first region wins whenever its value is zero
                    // or more.
                    if (result.getVal() <= sm_plateMinThicknessDecTable[strakeType](shipType, compTypeList, regionType, contentTypeList, l, l2, s, startY, endY).getVal())
                    {
                        // The winning formula runs a second time to keep its full DataAttribute.
                        // The entries only build new attributes from their arguments, so this
                        // gives the same value as the comparison; for example, [Amidships,
                        // EndRegion] with bottom longitudinal plating at L = 250 returns 14.5.
                        result = sm_plateMinThicknessDecTable[strakeType](shipType, compTypeList, regionType, contentTypeList, l, l2, s, startY, endY);
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// Static stiffener minimum keyed by boundary condition: Clamped gets 3.5 + 0.015 × L2 and
        /// every other condition 3.0 + 0.015 × L2, giving 6.5 and 6.0 at L = 200.
        /// </summary>
        public static double MinimumNetThicknessStiffener(BoundaryConditionType boundaryCondition, double l)
        {
            double result = 0;
            double l2 = 0;

            l2 = L2(l);

            result = boundaryCondition == BoundaryConditionType.Clamped ? 3.5 + 0.015 * l2 : 3.0 + 0.015 * l2;

            return result;

        }
        public static void initTransversePlateMinNetThicknessDecTable()
        {
            // Same once-only null guard as the strake table; later calls leave the existing
            // entries untouched.
            if (sm_plateMinThicknessDecTableTransverse is null)
            {
                //initialise the decision table
                sm_plateMinThicknessDecTableTransverse = new ConcurrentDecisionTable<StructureTypesEnum?, PlateMinNetThicknessTransverseDelegate>();

                //IF Structure Type is Weather Deck Transverse strength deck

                sm_plateMinThicknessDecTableTransverse.TryAdd(StructureTypesEnum.WeatherDeckTransverseStrengthDeck,
                    delegate (EnumCompartmentRegion region, List<ContentType> contentTypeList, double l2)
                    {
                        // Transverse deck entries apply the bulkhead content rule: at L2 = 200,
                        // 6.5 when every content is empty dry cargo or ballast (or the list is
                        // empty), and 8.5 otherwise.
                        return contentTypeList.All(p => p == ContentType.EmptyDryCargo || p == ContentType.Ballast) ? 4.5 + 0.01 * l2 : 4.5 + 0.02 * l2;
                    });

                //IF Structure Type is 4'th DeckTransverse
                sm_plateMinThicknessDecTableTransverse.TryAdd(StructureTypesEnum.FourthDeckTransverse,
                    delegate (EnumCompartmentRegion region, List<ContentType> contentTypeList, double l2)
                    {
                        return contentTypeList.All(p => p == ContentType.EmptyDryCargo || p == ContentType.Ballast) ? 4.5 + 0.01 * l2 : 4.5 + 0.02 * l2;
                    });

                //IF Structure Type is Lower Deck Transverse

                sm_plateMinThicknessDecTableTransverse.TryAdd(StructureTypesEnum.LowerDeckTransverse,
                    delegate (EnumCompartmentRegion region, List<ContentType> contentTypeList, double l2)
                    {
                        return contentTypeList.All(p => p == ContentType.EmptyDryCargo || p == ContentType.Ballast) ? 4.5 + 0.01 * l2 : 4.5 + 0.02 * l2;
                    });

                //IF Structure Type is Bulkhead TransverseStrength

                sm_plateMinThicknessDecTableTransverse.TryAdd(StructureTypesEnum.BulkheadTransverseStrengthDeck,
                    delegate (EnumCompartmentRegion region, List<ContentType> contentTypeList, double l2)
                    {
                        return contentTypeList.All(p => p == ContentType.EmptyDryCargo || p == ContentType.Ballast) ? 4.5 + 0.01 * l2 : 4.5 + 0.02 * l2;
                    });

                //IF Structure Type is Bulkhead Transverse Wall Stringer 
                sm_plateMinThicknessDecTableTransverse.TryAdd(StructureTypesEnum.BulkheadTransverseWallStringer,
                    delegate (EnumCompartmentRegion region, List<ContentType> contentTypeList, double l2)
                    {
                        // The seven content-based structure entries have identical bodies and
                        // differ only by key.
                        return contentTypeList.All(p => p == ContentType.EmptyDryCargo || p == ContentType.Ballast) ? 4.5 + 0.01 * l2 : 4.5 + 0.02 * l2;
                    });

                //IF Structure Type is Second Deck Transverse
                sm_plateMinThicknessDecTableTransverse.TryAdd(StructureTypesEnum.SecondDeckTransverse,
                    delegate (EnumCompartmentRegion region, List<ContentType> contentTypeList, double l2)
                    {
                        return contentTypeList.All(p => p == ContentType.EmptyDryCargo || p == ContentType.Ballast) ? 4.5 + 0.01 * l2 : 4.5 + 0.02 * l2;
                    });

                //IF Structure Type is Third Deck Transverse
                sm_plateMinThicknessDecTableTransverse.TryAdd(StructureTypesEnum.ThirdDeckTransverse,
                    delegate (EnumCompartmentRegion region, List<ContentType> contentTypeList, double l2)
                    {
                        return contentTypeList.All(p => p == ContentType.EmptyDryCargo || p == ContentType.Ballast) ? 4.5 + 0.01 * l2 : 4.5 + 0.02 * l2;
                    });

                //IF Structure Type is Inner Bottom Transverse

                sm_plateMinThicknessDecTableTransverse.TryAdd(StructureTypesEnum.InnerBottomTransverse,
                    delegate (EnumCompartmentRegion region, List<ContentType> contentTypeList, double l2)
                    {
                        // This and the four entries after it share one region formula set and
                        // ignore the content list.
                        double resultvalue = 0;
                        if (EnumCompartmentRegion.EndRegion == region)
                        {
                            // Math.Pow(l2, 0.3333) is slightly below a true cube root, so this
                            // value is a little lower than the 1d/3d form used by the lower stool
                            // strakes; at L2 = 216 it is about 11.2.
                            resultvalue = 1.7 * Math.Pow(l2, 0.3333) + 1;
                        }

                        else if (region == EnumCompartmentRegion.FullLength || EnumCompartmentRegion.Amidships == region)
                        {
                            // FullLength and Amidships give 0.7 × √L2 (10.5 at L2 = 225); any
                            // other region gives 0.6 × √L2 (9.0).
                            resultvalue = 0.7 * Math.Sqrt(l2);
                        }
                        else
                            resultvalue = 0.6 * Math.Sqrt(l2);

                        return resultvalue;
                    });

                //IF Structure Type is Transverse Bulkhead
                sm_plateMinThicknessDecTableTransverse.TryAdd(StructureTypesEnum.TransverseBulkhead,
                    delegate (EnumCompartmentRegion region, List<ContentType> contentTypeList, double l2)
                    {
                        // Same region formulas as the inner bottom transverse entry.
                        double resultvalue = 0;
                        if (EnumCompartmentRegion.EndRegion == region)
                        {
                            resultvalue = 1.7 * Math.Pow(l2, 0.3333) + 1;
                        }

                        else if (region == EnumCompartmentRegion.FullLength || EnumCompartmentRegion.Amidships == region)
                        {
                            resultvalue = 0.7 * Math.Sqrt(l2);
                        }
                        else
                            resultvalue = 0.6 * Math.Sqrt(l2);

                        return resultvalue;
                    });

                //IF Structure Type is Lower Stool Transverse  
                sm_plateMinThicknessDecTableTransverse.TryAdd(StructureTypesEnum.LowerStoolTransverse,
                    delegate (EnumCompartmentRegion region, List<ContentType> contentTypeList, double l2)
                    {
                        // Same region formulas as the inner bottom transverse entry.
                        double resultvalue = 0;
                        if (EnumCompartmentRegion.EndRegion == region)
                        {
                            resultvalue = 1.7 * Math.Pow(l2, 0.3333) + 1;
                        }

                        else if (region == EnumCompartmentRegion.FullLength || EnumCompartmentRegion.Amidships == region)
                        {
                            resultvalue = 0.7 * Math.Sqrt(l2);
                        }
                        else
                            resultvalue = 0.6 * Math.Sqrt(l2);

                        return resultvalue;
                    });

                //IF Structure Type is Sloping Plate Transverse
                sm_plateMinThicknessDecTableTransverse.TryAdd(StructureTypesEnum.SlopingPlateTransverse,
                    delegate (EnumCompartmentRegion region, List<ContentType> contentTypeList, double l2)
                    {
                        double resultvalue = 0;

                        // Same region formulas, including the 0.3333 exponent in the end region.
                        if (EnumCompartmentRegion.EndRegion == region)
                        {
                            resultvalue = 1.7 * Math.Pow(l2, 0.3333) + 1;
                        }

                        else if (region == EnumCompartmentRegion.FullLength || EnumCompartmentRegion.Amidships == region)
                        {
                            resultvalue = 0.7 * Math.Sqrt(l2);
                        }
                        else
                            resultvalue = 0.6 * Math.Sqrt(l2);

                        return resultvalue;
                    });

                //IF Structure Type is Topside Tank Transverse
                sm_plateMinThicknessDecTableTransverse.TryAdd(StructureTypesEnum.TopsideTankTransverse,
                    delegate (EnumCompartmentRegion region, List<ContentType> contentTypeList, double l2)
                    {
                        double resultvalue = 0;

                        // Same region formulas as the other transverse structure entries.
                        if (EnumCompartmentRegion.EndRegion == region)
                        {
                            resultvalue = 1.7 * Math.Pow(l2, 0.3333) + 1;
                        }

                        else if (region == EnumCompartmentRegion.FullLength || EnumCompartmentRegion.Amidships == region)
                        {
                            resultvalue = 0.7 * Math.Sqrt(l2);
                        }
                        else
                            resultvalue = 0.6 * Math.Sqrt(l2);

                        return resultvalue;
                    });
            }
        }

        public double MinimumNetThicknessTrippingBrackets(double l)
        {
            double resultvalue = 0;
            double l2 = 0;
            l2 = L2(l);
            // Grows with L2 and stops at 5.0 + 4.5 = 9.5 once L reaches 300.
            resultvalue = 5.0 + 0.015 * l2;
            return resultvalue;
        }

        public double MinimumNetThicknessSideFramesWebs(double l, int cargoID)
        {
            double resultvalue = 0;
            // cargoID is compared with CargoType values cast to int, so any integer that matches
            // neither None nor Container, including values outside the enum, takes the default
            // formula.
            switch (cargoID)
            {
                // None returns zero.
                case (int)CargoType.None:
                    break;
                case (int)CargoType.Container:
                    // The length cap here is 200 rather than the 300 applied by L2: at L = 250,
                    // 6.0 + 0.026 × 200 = 11.2.
                    resultvalue = 6.0 + 0.026 * Math.Min(l, 200);
                    break;
                default:
                    // Default: 5.2 + 0.023 × 200 = 9.8 for any L of 200 or more.
                    resultvalue = 5.2 + 0.023 * Math.Min(l, 200);
                    break;
            }
            return resultvalue;

        }

        /// <summary>
        /// Instance overload keyed by compartment identity instead of boundary condition: equal ids
        /// on both sides give 3.0 + 0.015 × L2 and different ids give 3.5 + 0.015 × L2, which is
        /// 6.0 and 6.5 at L = 200.
        /// </summary>
        public double MinimumNetThicknessStiffener(int compartmentID1, int compartmentID2, double l)
        {
            double result = 0;
            double l2 = 0;

            // Applies the same 300 cap as L2, written inline.
            l2 = Math.Min(300, l);

            //tmin for stiff flan,stiff_other flangeShall be taken as equal to that required for webs
            result = compartmentID1 == compartmentID2 ? 3.0 + 0.015 * l2 : 3.5 + 0.015 * l2;

            return result;
        }

        /// <summary>
        /// Returns the largest value over the listed regions as a plain double with no dependency
        /// record; an unknown structure type or an empty region list gives 0.
        /// </summary>
        public double MinimumNetThicknessPlating(List<EnumCompartmentRegion> region, StructureTypesEnum structureTypeEnum, List<ContentType> contentTypeList, double l)
        {
            double result = 0;
            double l2 = 0;
            l2 = Math.Min(300, l);

            // A null region list throws at region.Count only when the structure type is in the
            // table.
            if (sm_plateMinThicknessDecTableTransverse.ContainsKey(structureTypeEnum) && region.Count > 0)
            {
                foreach (EnumCompartmentRegion regionType in region)
                {
                    // Math.Max against a running value that starts at 0 makes the order of regions
                    // irrelevant. For example, TransverseBulkhead with [Other, EndRegion] at L =
                    // 216 returns about 11.2 rather than 0.6 × √216 ≈ 8.82.
                    result = Math.Max(result, sm_plateMinThicknessDecTableTransverse[structureTypeEnum](regionType, contentTypeList, l2));

                }
            }

            return result;
        }
    }
}
