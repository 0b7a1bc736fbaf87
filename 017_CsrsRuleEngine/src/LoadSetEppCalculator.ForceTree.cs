/*
 * Builds the result tree for an EPP load set. For bilge hopper, bilge inclined and bilge wing
 * strakes, it fills the primary, secondary and tertiary nodes of the intermediate set's tree with
 * the load set's descriptions and values, fixed rule references, items from the current
 * loading-condition entry, load combination factors and acceleration items. For any other strake
 * it only copies description, collection and reference onto the primary node, and only while that
 * node's collection is null. After either branch it rebuilds the EPP table's result node from an
 * emptied collection and, for four loading conditions, adds the plate yield stress. One try block
 * wraps all of it, so an exception ends the build at the failing step and is logged rather than
 * thrown.
 */
namespace Csrs.RuleEngine
{
    using System;
    using System.Collections.Generic;
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using Csrs.NonRuleCalculationsModule;
    using Csrs.Interfaces;
    using Microsoft.Practices.Unity;
    using Singletons;

    public partial class LoadSetEppCalculator : ADataModelRuleCalculator, ILoadSetCalculator
    {
        /// <summary>
        /// Form the result tree.
        /// </summary>
        /// <param name="_intermediateLoadset">the intermediate load set.</param>
        /// <param name="loadSet">The load set.</param>
        /// <param name="hgloads">Hull girder loads.</param>
        /// <param name="acceleration">Acceleration.</param>
        /// <param name="currentCompartment">Current compartment.</param>
        private void ForceTree(IntermediateLoadSet _intermediateLoadset, LoadSet loadSet, HullGirderLoads hgloads, Acceleration acceleration, CompartmentInformation currentCompartment)
        {
            // Everything below runs inside this try. An exception from any lookup, cast or index
            // stops the build at that step and leaves whatever was recorded before it. The catch
            // at the end only logs the exception, so the caller never sees the failure.
            try
            {
                // The material model, strake type, assessment type and section lookups are all
                // read from this context. The compartment values come from currentCompartment
                // instead.
                var context = Cedar.Format(this);
                MaterialModel rm = InstanceHolder0102.Format(StaticHolder0462.Get(InstanceHolder89.Get(context)));
                // The strake type decides the shape of the whole tree: only the three bilge types
                // get the detailed build below.
                StrakeTypes strakeType = InstanceHolder0425.Get(InstanceHolder1316.Get(context));
                // primaryResult is the top node of the intermediate set's tree. Its collection,
                // read through SingletonHolder083.Get, is what every branch below checks before
                // writing.
                var loadSetTree = SharedHolder143.Get(_intermediateLoadset);
                var primaryResult = SelfHolder120.Get(loadSetTree);
                // Hopper, inclined and wing bilge strakes share this branch. Inside it, hopper
                // strakes are split from the other two wherever their references or nodes differ.
                if (strakeType == StrakeTypes.BilgeHopper || strakeType == StrakeTypes.BilgeInclined || strakeType == StrakeTypes.BilgeWing)
                {
                    // acceleration1 is derived from the passed acceleration and supplies nearly
                    // all the acceleration items below. Only the two InstanceHolder0967 records in
                    // the inclined and wing part read from the passed acceleration itself.
                    Acceleration acceleration1 = SingletonHolder0175.Get(acceleration);
                    // The detailed build runs only while the primary node's collection is null. If
                    // it already holds entries, nothing in this branch runs and control goes
                    // straight to the EPP table part.
                    if (SingletonHolder083.Get(primaryResult) == null)
                    {
                        // A load set whose load type is None (a static set, with no load case or
                        // dynamic load) gets no detail: its primary node only takes the
                        // description, children and reference of the load set's, as for other
                        // strake types.
                        if (SingletonHolder1232.Get(loadSet) != LoadType.None)
                        {
                            // Without intermediate calculations the primary node is left as it is.
                            if (Composite.IntermediateCalc)
                            {
                                // The secondary and tertiary nodes are read from the tree with the
                                // same accessors that are used on loadSet below, so each tree node
                                // is paired with the matching part of the load set.
                                var secondaryResult = Sentinel071.Get(loadSetTree);
                                var tertiaryResult = SelfHolder021.Get(loadSetTree);

                                // The primary node first takes the description, collection and
                                // reference of the load set's primary part, then gets its fixed
                                // rule references.
                                InstanceHolder1186.SetDescription(primaryResult, Hazel.Get(SelfHolder120.Get(loadSet)));
                                StaticHolder66.Set(primaryResult, SingletonHolder083.Get(SelfHolder120.Get(loadSet)));
                                SingletonHolder0853.Set(primaryResult, Slot30.Get(SelfHolder120.Get(loadSet)));
                                SingletonHolder0853.Set(primaryResult, "1-4-6/4.2.1");
                                // The secondary and tertiary nodes get their own fixed references,
                                // 4.3.1 and 4.4.2, before their descriptions and values are copied
                                // from the load set.
                                SingletonHolder0853.Set(secondaryResult, "1-4-6/4.3.1");
                                SingletonHolder0853.Set(tertiaryResult, "1-4-6/4.4.2");
                                // Each node's number comes from InstanceHolder0205.ReadValue on
                                // the matching load set part, so the tree shows the same doubles
                                // the load set carries.
                                SingletonHolder1034.Assign(primaryResult, InstanceHolder0205.ReadValue(SelfHolder120.Get(loadSet)));
                                InstanceHolder1186.SetDescription(secondaryResult, Hazel.Get(Sentinel071.Get(loadSet)));
                                SingletonHolder1034.Assign(secondaryResult, InstanceHolder0205.ReadValue(Sentinel071.Get(loadSet)));
                                InstanceHolder1186.SetDescription(tertiaryResult, Hazel.Get(SelfHolder021.Get(loadSet)));
                                SingletonHolder1034.Assign(tertiaryResult, InstanceHolder0205.ReadValue(SelfHolder021.Get(loadSet)));

                                // Both lookups use the same manager collection and the same key
                                // read from the context, differing only in the final flag. Their
                                // results are cast to Hold and CHRuleDefine, and a result of
                                // another type makes the cast throw and ends the build in the
                                // catch.
                                NonRuleManager nonRuleManager = InstanceHolder1403.Format();
                                Hold strake = (Hold)RuleLookup.Get(InstanceHolder0592.Get(nonRuleManager), StaticHolder0462.Get(Slot12.Get(context)), false);
                                CHRuleDefine chRuleDefine = (CHRuleDefine)RuleLookup.Get(InstanceHolder0592.Get(nonRuleManager), StaticHolder0462.Get(Slot12.Get(context)), true);
                                var treeNodes = InstanceHolder1216.Get(loadSetTree);
                                var hopperResult = InstanceHolder0313.Get(treeNodes);
                                var slopedResult = InstanceHolder0653.Get(treeNodes);
                                // loadingCondition is used as a one-based position: every read of
                                // the strake's entries subtracts 1, so condition 1 reads entry 0
                                // and condition 3 reads entry 2. The same number, unshifted, is
                                // the key into the load-point dictionary further down.
                                int loadingCondition = SingletonHolder0652.Get(loadSet);

                                if (strakeType == StrakeTypes.BilgeHopper)
                                {
                                    // Every Record call in this method passes a node, an item and
                                    // a reference text, with an empty fourth argument. Hopper
                                    // strakes record on hopperResult with reference 4.3.1, whereas
                                    // inclined and wing strakes use slopedResult and 4.3.2.
                                    SingletonHolder1075.Record(primaryResult, secondaryResult, "1-4-6/4.3.1", "");
                                    SingletonHolder1075.Record(hopperResult, StaticHolder0332.Get(treeNodes), "1-4-6/4.3.1", "");
                                    SingletonHolder1075.Record(hopperResult, InstanceHolder1017.Get(StaticHolder042.Get(strake)[loadingCondition - 1]), "1-4-6/Symbols", "");
                                    SingletonHolder1075.Record(hopperResult, InstanceHolder0135.Get(StaticHolder042.Get(strake)[loadingCondition - 1]), "1-4-6/Symbols", "");
                                    // The third item of the loading-condition entry, recorded
                                    // here, is also the source of conditionValue for the
                                    // load-point tests below.
                                    SingletonHolder1075.Record(hopperResult, StaticHolder09.Get(StaticHolder042.Get(strake)[loadingCondition - 1]), "1-4-6/Symbols", "");
                                }
                                else if (strakeType == StrakeTypes.BilgeInclined || strakeType == StrakeTypes.BilgeWing)
                                {
                                    SingletonHolder1075.Record(primaryResult, secondaryResult, "1-4-6/4.3.2", "");
                                    SingletonHolder1075.Record(slopedResult, StaticHolder0332.Get(treeNodes), "1-4-6/4.3.2", "");
                                    SingletonHolder1075.Record(slopedResult, InstanceHolder1017.Get(StaticHolder042.Get(strake)[loadingCondition - 1]), "1-4-6/Symbols", "");
                                    SingletonHolder1075.Record(slopedResult, InstanceHolder0135.Get(StaticHolder042.Get(strake)[loadingCondition - 1]), "1-4-6/Symbols", "");
                                    SingletonHolder1075.Record(slopedResult, StaticHolder09.Get(StaticHolder042.Get(strake)[loadingCondition - 1]), "1-4-6/Symbols", "");
                                }

                                // floorDistance and the load-point dictionary come from the hull
                                // girder loads. conditionValue is the number read from the third
                                // item of the current loading-condition entry.
                                double floorDistance = SelfHolder131.Get(hgloads);
                                Dictionary<int, int> loadPointsByCondition = Sentinel063.Get(hgloads);
                                // loadPointCount stays 0 when the dictionary has no entry for this
                                // loading condition. Since 0 always passes the first test below,
                                // that case is decided by conditionValue alone.
                                double loadPointCount = 0d;
                                double conditionValue = StaticHolder0462.Get(StaticHolder09.Get(StaticHolder042.Get(strake)[loadingCondition - 1]));
                                if (loadPointsByCondition.Count > 0 && loadPointsByCondition.ContainsKey(loadingCondition))
                                {
                                    loadPointCount = loadPointsByCondition[loadingCondition];
                                }

                                // Both values are tested together. With a count of 8 and a value
                                // of 4, an n2 item is built holding the count, and the entry item
                                // and floor distance are recorded on it. With 12 and 6, those two
                                // items go straight onto the hopper or sloped node. With 12 and 4,
                                // or 8 and 6, neither test matches and nothing is added.
                                if (loadPointCount <= 10d && conditionValue <= 5d)
                                {
                                    // The n2 value item takes the count with unit "-". It is
                                    // recorded on the hopper or sloped node first, and then gets
                                    // the entry item and a new floor distance item in metres.
                                    DataAttribute<double> loadPoints = SharedHolder031.Format(loadPointCount, "Number of load points per EPP of the inner bottom, n2", "-");
                                    if (strakeType == StrakeTypes.BilgeHopper)
                                    {
                                        SingletonHolder1075.Record(hopperResult, loadPoints, "1-4-6/Symbols", "");
                                    }
                                    else if (strakeType == StrakeTypes.BilgeInclined || strakeType == StrakeTypes.BilgeWing)
                                    {
                                        SingletonHolder1075.Record(slopedResult, loadPoints, "1-4-6/Symbols", "");
                                    }
                                    SingletonHolder1075.Record(loadPoints, SingletonHolder1174.Get(StaticHolder042.Get(strake)[loadingCondition - 1]), "1-4-6/Symbols", "");
                                    SingletonHolder1075.Record(loadPoints, SharedHolder031.Format(floorDistance, "Distance between floors, l", "m"), "1-4-6/Symbols", "");
                                }
                                // Both limits must be exceeded here. No n2 item is made, and the
                                // floor distance is a fresh value item, separate from any built in
                                // the test above.
                                if (loadPointCount > 10d && conditionValue > 5d)
                                {
                                    if (strakeType == StrakeTypes.BilgeHopper)
                                    {
                                        SingletonHolder1075.Record(hopperResult, SingletonHolder1174.Get(StaticHolder042.Get(strake)[loadingCondition - 1]), "1-4-6/Symbols", "");
                                        SingletonHolder1075.Record(hopperResult, SharedHolder031.Format(floorDistance, "Distance between floors, l", "m"), "1-4-6/Symbols", "");
                                    }
                                    else if (strakeType == StrakeTypes.BilgeInclined || strakeType == StrakeTypes.BilgeWing)
                                    {
                                        SingletonHolder1075.Record(slopedResult, SingletonHolder1174.Get(StaticHolder042.Get(strake)[loadingCondition - 1]), "1-4-6/Symbols", "");
                                        SingletonHolder1075.Record(slopedResult, SharedHolder031.Format(floorDistance, "Distance between floors, l", "m"), "1-4-6/Symbols", "");
                                    }
                                }

                                // Without a CHRuleDefine this item is skipped, but the next record
                                // on the same Slot120 node still runs.
                                if (chRuleDefine != null)
                                {
                                    SingletonHolder1075.Record(Slot120.Get(treeNodes), SharedHolder093.Get(chRuleDefine), "1-4-6/Symbols", "");
                                }
                                SingletonHolder1075.Record(Slot120.Get(treeNodes), InstanceHolder0107.Get(treeNodes), "1-4-6/4.1.5", "");
                                // The tertiary node is recorded on the primary node with 4.4.2 for
                                // hopper strakes and 4.4.3 for inclined or wing strakes. Since
                                // only bilge types reach this point, exactly one of the two runs.
                                if (strakeType == StrakeTypes.BilgeHopper)
                                {
                                    SingletonHolder1075.Record(primaryResult, tertiaryResult, "1-4-6/4.4.2", "");
                                }
                                else if (strakeType == StrakeTypes.BilgeInclined || strakeType == StrakeTypes.BilgeWing)
                                {
                                    SingletonHolder1075.Record(primaryResult, tertiaryResult, "1-4-6/4.4.3", "");
                                }

                                // These are the inputs shared by the four load combination factors
                                // computed in this method: the calculator built from this, the
                                // assessment type, the intermediate set's load case table, and
                                // three numbers read from the context, acceleration1 and
                                // ContextProvider.
                                var calculator = SharedHolder128.Format(this);
                                AssessmentType assessmentType = InstanceHolder0157.Get(Sentinel009.Get(context));
                                var loadCaseTable = SingletonHolder1013.Get(SingletonHolder0543.Get(_intermediateLoadset));
                                double contextValue = InstanceHolder0205.ReadValue(InstanceHolder1296.Get(StaticHolder0592.Get(context)));
                                double accelerationValue = InstanceHolder0205.ReadValue(InstanceHolder1052.Get(acceleration1));
                                double shipValue = InstanceHolder0205.ReadValue(InstanceHolder0812.Get(ContextProvider.Format()));

                                // Cxg and Cyg come from the same call with only the EnumLCF
                                // selector changed. On the primary node, each is recorded as a "-"
                                // unit value item and followed by its acceleration node: Gull
                                // after Cxg and Slot86 after Cyg.
                                double cxg = StaticHolder1112.Get(calculator, assessmentType, loadCaseTable, EnumLCF.Cxg, contextValue, accelerationValue, shipValue);
                                double cyg = StaticHolder1112.Get(calculator, assessmentType, loadCaseTable, EnumLCF.Cyg, contextValue, accelerationValue, shipValue);
                                SingletonHolder1075.Record(primaryResult, SharedHolder031.Format(cxg, " Load combination factor, Cxg", "-"), "1-4-2/Symbols", "");
                                // Acceleration nodes are filled only while their own collection is
                                // null. Each nested check tests a node recorded inside the outer
                                // block, so a node already filled is left alone and its inner
                                // nodes are not checked at all.
                                if (SingletonHolder083.Get(Gull.Get(acceleration1)) == null)
                                {
                                    // Gravity is added as a new 9.81 m/s2 value item wherever it
                                    // is needed, rather than as one shared item.
                                    SingletonHolder1075.Record(Gull.Get(acceleration1), SelfHolder015.Get(acceleration1), "1-4-3/ 2.1.2", "");
                                    SingletonHolder1075.Record(Gull.Get(acceleration1), InstanceHolder0812.Get(ContextProvider.Format()), "1-1-4/Table 2", "");
                                    SingletonHolder1075.Record(Gull.Get(acceleration1), SharedHolder031.Format(9.81, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                                    if (SingletonHolder083.Get(InstanceHolder0713.Get(acceleration1)) == null)
                                    {
                                        SingletonHolder1075.Record(InstanceHolder0713.Get(acceleration1), SharedHolder031.Format(9.81, "Gravity acceleration, g", "m/s2"), "1-1-4/ Table 1", "");
                                        SingletonHolder1075.Record(InstanceHolder0713.Get(acceleration1), Birch.Get(acceleration1), "1-4-3/ 2.1.2", "");
                                        SingletonHolder1075.Record(Birch.Get(acceleration1), InstanceHolder1052.Get(acceleration1), "1-4-3/ Symbols", "");
                                        SingletonHolder1075.Record(Birch.Get(acceleration1), InstanceHolder0812.Get(ContextProvider.Format()), "1-1-4/Table 2", "");
                                    }
                                }
                                SingletonHolder1075.Record(primaryResult, Gull.Get(acceleration1), "1-4-3/2.1.2", "");
                                SingletonHolder1075.Record(primaryResult, SharedHolder031.Format(cyg, " Load combination factor, Cyg", "-"), "1-4-2/Symbols", "");
                                // The same guarded pattern goes three levels deep: Slot86, then
                                // InstanceHolder0366, then Marble and InstanceHolder0194. Those
                                // last two each get the moulded breadth B read from
                                // ContextProvider, and only while their collection is null.
                                if (SingletonHolder083.Get(Slot86.Get(acceleration1)) == null)
                                {
                                    SingletonHolder1075.Record(Slot86.Get(acceleration1), InstanceHolder0366.Get(acceleration1), "1-4-3/2.1.1", "");
                                    SingletonHolder1075.Record(Slot86.Get(acceleration1), SharedHolder031.Format(InstanceHolder0205.ReadValue(SingletonHolder0692.Get(acceleration1)), "Coefficient, fps", "-"), "1-4-3/ 2.1.1", "");
                                    SingletonHolder1075.Record(Slot86.Get(acceleration1), InstanceHolder0577.Get(acceleration1), "1-4-3/ 2.1.1", "");
                                    SingletonHolder1075.Record(Slot86.Get(acceleration1), SharedHolder031.Format(InstanceHolder0205.ReadValue(SharedHolder110.Get(ContextProvider.Format())), "Moulded breadth, B", "m"), "1-1-4/Table 2", "");
                                    if (SingletonHolder083.Get(InstanceHolder0366.Get(acceleration1)) == null)
                                    {
                                        SingletonHolder1075.Record(InstanceHolder0366.Get(acceleration1), Marble.Get(acceleration1), "1-4-3/ 2.1.1", "");
                                        SingletonHolder1075.Record(InstanceHolder0366.Get(acceleration1), SharedHolder031.Format(9.81, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                                        SingletonHolder1075.Record(InstanceHolder0366.Get(acceleration1), InstanceHolder0194.Get(acceleration1), "1-4-3/ 2.1.1", "");
                                        if (SingletonHolder083.Get(Marble.Get(acceleration1)) == null)
                                        {
                                            SingletonHolder1075.Record(Marble.Get(acceleration1), SharedHolder031.Format(InstanceHolder0205.ReadValue(SharedHolder110.Get(ContextProvider.Format())), "Moulded breadth, B", "m"), "1-1-4/Table 2", "");
                                        }
                                        if (SingletonHolder083.Get(InstanceHolder0194.Get(acceleration1)) == null)
                                        {
                                            SingletonHolder1075.Record(InstanceHolder0194.Get(acceleration1), SharedHolder031.Format(InstanceHolder0205.ReadValue(SharedHolder110.Get(ContextProvider.Format())), "Moulded breadth, B", "m"), "1-1-4/Table 2", "");
                                        }
                                    }
                                }
                                // The Slot86 node is recorded on the primary node whether or not
                                // the guarded block above filled it.
                                SingletonHolder1075.Record(primaryResult, Slot86.Get(acceleration1), "1-4-3/2.1.1", "");

                                // From here the two strake groups part ways. Hopper strakes only
                                // record hopperResult on the secondary and tertiary nodes and add
                                // one tree item, while inclined and wing strakes build the
                                // breadth, height and load factor items below.
                                if (strakeType == StrakeTypes.BilgeHopper)
                                {
                                    SingletonHolder1075.Record(secondaryResult, hopperResult, "1-4-6/4.3.1", "");
                                    SingletonHolder1075.Record(tertiaryResult, hopperResult, "1-4-6/4.3.1", "");
                                    SingletonHolder1075.Record(tertiaryResult, SharedValueHolder117.Get(treeNodes), "1-4-3/3.2.4", "");
                                }
                                else if (strakeType == StrakeTypes.BilgeInclined || strakeType == StrakeTypes.BilgeWing)
                                {
                                    // breadthHold, hpl and bib default to 0 and stay 0 when no
                                    // CHRuleDefine was found. In that case the recorded B_H, h_HPL
                                    // and B_IB items show 0.
                                    double breadthHold = 0d;
                                    double hpl = 0d;
                                    double bib = 0d;
                                    if (chRuleDefine != null)
                                    {
                                        breadthHold = InstanceHolder0205.ReadValue(SharedHolder093.Get(chRuleDefine));
                                        hpl = InstanceHolder0205.ReadValue(Rowan.Get(chRuleDefine));
                                        bib = InstanceHolder0205.ReadValue(Holder033.Get(chRuleDefine));
                                        // When the flag read from the rule definition is false,
                                        // each of the three values may be replaced by the section
                                        // model's value for the Alternate condition. Each is
                                        // replaced separately: a dictionary that is null, empty or
                                        // lacks Alternate leaves its value as read from the rule
                                        // definition.
                                        if (!SingletonHolder0485.Get(InstanceHolder1114.Get(chRuleDefine)))
                                        {
                                            SectionModel section = StaticHolder1022.Format(StaticHolder0462.Get(Slot12.Get(context)));
                                            if (Holder065.Get(section) != null && Holder065.Get(section).Count > 0 && Holder065.Get(section).ContainsKey(EnumLoadingCondition.Alternate))
                                            {
                                                breadthHold = Holder065.Get(section)[EnumLoadingCondition.Alternate];
                                            }
                                            if (SelfHolder048.Get(section) != null && SelfHolder048.Get(section).Count > 0 && SelfHolder048.Get(section).ContainsKey(EnumLoadingCondition.Alternate))
                                            {
                                                hpl = SelfHolder048.Get(section)[EnumLoadingCondition.Alternate];
                                            }
                                            if (SingletonHolder0763.Get(section) != null && SingletonHolder0763.Get(section).Count > 0 && SingletonHolder0763.Get(section).ContainsKey(EnumLoadingCondition.Alternate))
                                            {
                                                bib = SingletonHolder0763.Get(section)[EnumLoadingCondition.Alternate];
                                            }
                                        }
                                    }
                                    // Hcg starts as a value item of 0 m and is then assigned the
                                    // height read from the section model for the same context key.
                                    DataAttribute<double> Hcg = SharedHolder031.Format(0d, "Height of double bottom at centerline, hDB", "m");
                                    // chLCForSC is the same loading-condition entry as above, at
                                    // position loadingCondition - 1, and supplies two of the items
                                    // recorded on the SingletonHolder0905 node.
                                    CHLCForSC chLCForSC = StaticHolder042.Get(strake)[loadingCondition - 1];
                                    SingletonHolder1034.Assign(Hcg, InstanceHolder0205.ReadValue(Sentinel115.Get(StaticHolder1022.Format(StaticHolder0462.Get(Slot12.Get(context))))));
                                    // The secondary and tertiary nodes both get slopedResult under
                                    // 4.3.2 and the Willow node. The tertiary node also gets the
                                    // InstanceHolder0107 node under 4.1.5.
                                    SingletonHolder1075.Record(secondaryResult, slopedResult, "1-4-6/4.3.2", "");
                                    SingletonHolder1075.Record(secondaryResult, Willow.Get(treeNodes), "1-4-6/Symbols", "");
                                    SingletonHolder1075.Record(tertiaryResult, slopedResult, "1-4-6/4.3.2", "");
                                    SingletonHolder1075.Record(tertiaryResult, InstanceHolder0107.Get(treeNodes), "1-4-6/4.1.5", "");
                                    SingletonHolder1075.Record(tertiaryResult, Willow.Get(treeNodes), "1-4-6/Symbols", "");
                                    // The three breadth and height values, whether 0, from the
                                    // rule definition or from the section model, are recorded on
                                    // the Willow node as metre value items.
                                    SingletonHolder1075.Record(Willow.Get(treeNodes), SharedHolder031.Format(breadthHold, "Breadth of considered cargo hold, B_H", "m"), "1-4-6/Symbols", "");
                                    SingletonHolder1075.Record(Willow.Get(treeNodes), SharedHolder031.Format(hpl, "Vertical distance, h_HPL", "m"), "1-4-6/Symbols", "");
                                    SingletonHolder1075.Record(Willow.Get(treeNodes), SharedHolder031.Format(bib, "Breadth of inner bottom, B_IB", "m"), "1-4-6/Symbols", "");
                                    // Cyr and Cys use the same inputs as Cxg and Cyg and are
                                    // recorded on the tertiary node, Cys first.
                                    double cyr = StaticHolder1112.Get(calculator, assessmentType, loadCaseTable, EnumLCF.Cyr, contextValue, accelerationValue, shipValue);
                                    double cys = StaticHolder1112.Get(calculator, assessmentType, loadCaseTable, EnumLCF.Cys, contextValue, accelerationValue, shipValue);
                                    SingletonHolder1075.Record(tertiaryResult, SharedHolder031.Format(cys, " Load combination factor, Cys", "-"), "1-4-2/Symbols", "");
                                    SingletonHolder1075.Record(tertiaryResult, SharedHolder031.Format(cyr, " Load combination factor, Cyr", "-"), "1-4-2/Symbols", "");
                                    SingletonHolder1075.Record(tertiaryResult, InstanceHolder1147.Get(acceleration1), "1-4-2/Symbols", "");
                                    // The InstanceHolder1147 node was recorded on the tertiary
                                    // node just before this check, so it is recorded whether or
                                    // not it gets filled here.
                                    if (SingletonHolder083.Get(InstanceHolder1147.Get(acceleration1)) == null)
                                    {
                                        SingletonHolder1075.Record(InstanceHolder1147.Get(acceleration1), SingletonHolder1055.Get(acceleration1), "1-4-3/Symbols", "");
                                        SingletonHolder1075.Record(InstanceHolder1147.Get(acceleration1), SelfHolder018.Get(acceleration1), "1-4-3/Symbols", "");
                                        SingletonHolder1075.Record(InstanceHolder1147.Get(acceleration1), SharedHolder031.Format(9.81, "Gravity acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                                    }
                                    // The tertiary node and the SelfHolder078 node both get the
                                    // Slot120 and SingletonHolder0905 nodes under 4.4.1. The
                                    // SingletonHolder0905 node then gets Hcg and two items of the
                                    // loading-condition entry.
                                    SingletonHolder1075.Record(tertiaryResult, SelfHolder078.Get(treeNodes), "1-4-6/4.4.1", "");
                                    SingletonHolder1075.Record(tertiaryResult, Slot120.Get(treeNodes), "1-4-6/4.4.1", "");
                                    SingletonHolder1075.Record(tertiaryResult, SingletonHolder0905.Get(treeNodes), "1-4-6/4.4.1", "");
                                    SingletonHolder1075.Record(tertiaryResult, InstanceHolder0967.Get(acceleration), "1-4-3/Symbols", "");
                                    SingletonHolder1075.Record(SelfHolder078.Get(treeNodes), Slot86.Get(acceleration1), "1-4-2/Symbols", "");
                                    SingletonHolder1075.Record(SelfHolder078.Get(treeNodes), InstanceHolder0366.Get(acceleration1), "1-4-3/ Symbols", "");
                                    SingletonHolder1075.Record(SelfHolder078.Get(treeNodes), Slot120.Get(treeNodes), "1-4-6/4.4.1", "");
                                    SingletonHolder1075.Record(SelfHolder078.Get(treeNodes), SingletonHolder0905.Get(treeNodes), "1-4-6/4.4.1", "");
                                    SingletonHolder1075.Record(SingletonHolder0905.Get(treeNodes), Hcg, "1-4-6/Symbols", "");
                                    SingletonHolder1075.Record(SingletonHolder0905.Get(treeNodes), InstanceHolder0135.Get(chLCForSC), "1-4-6/Symbols", "");
                                    SingletonHolder1075.Record(SingletonHolder0905.Get(treeNodes), SingletonHolder1312.Get(chLCForSC), "1-4-6/Symbols", "");
                                    SingletonHolder1075.Record(SelfHolder078.Get(treeNodes), InstanceHolder0967.Get(acceleration), "1-4-3/Symbols", "");
                                }

                                // The part shared by all three bilge types resumes here. The
                                // secondary node gets g from CGD.sm_g, and the
                                // SharedValueHolder117 node collects acceleration, compartment and
                                // ship items, guarded as above.
                                SingletonHolder1075.Record(secondaryResult, SharedHolder031.Format(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                                SingletonHolder1075.Record(SharedValueHolder117.Get(treeNodes), SharedValueHolder142.Get(acceleration1), "1-4-2/Symbols", "");
                                SingletonHolder1075.Record(SharedValueHolder117.Get(treeNodes), InstanceHolder0787.Get(acceleration1), "1-4-3/2.2.3", "");
                                // SelfHolder018 and InstanceHolder0787 are filled only while their
                                // collections are null. SelfHolder018 gets two ship items from
                                // ContextProvider.
                                if (SingletonHolder083.Get(SelfHolder018.Get(acceleration1)) == null)
                                {
                                    SingletonHolder1075.Record(SelfHolder018.Get(acceleration1), InstanceHolder070.Get(ContextProvider.Format()), "1-1-4/Table 2", "");
                                    SingletonHolder1075.Record(SelfHolder018.Get(acceleration1), InstanceHolder0812.Get(ContextProvider.Format()), "1-1-4/Table 2", "");
                                }
                                if (SingletonHolder083.Get(InstanceHolder0787.Get(acceleration1)) == null)
                                {
                                    SingletonHolder1075.Record(InstanceHolder0787.Get(acceleration1), Holder140.Get(acceleration1), "1-4-3/Symbols", "");
                                    SingletonHolder1075.Record(InstanceHolder0787.Get(acceleration1), SelfHolder018.Get(acceleration1), "1-4-3/Symbols", "");
                                    SingletonHolder1075.Record(InstanceHolder0787.Get(acceleration1), SharedHolder031.Format(9.81, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                                }
                                SingletonHolder1075.Record(SharedValueHolder117.Get(treeNodes), InstanceHolder0716.Get(SingletonHolder0012.Get(acceleration1)), "1-4-2/Symbols", "");
                                SingletonHolder1075.Record(SharedValueHolder117.Get(treeNodes), InstanceHolder0217.Get(acceleration1), "1-4-3/2.2.4", "");
                                // The fps coefficient is added only for strength assessments,
                                // while the Slot86 item is recorded either way, still only while
                                // this node's collection is null.
                                if (SingletonHolder083.Get(InstanceHolder0217.Get(acceleration1)) == null)
                                {
                                    if (InstanceHolder0157.Get(Sentinel009.Get(context)) == AssessmentType.Strength)
                                    {
                                        SingletonHolder1075.Record(InstanceHolder0217.Get(acceleration1), SharedHolder031.Format(InstanceHolder0205.ReadValue(SingletonHolder0692.Get(acceleration1)), "Coefficient, fps", "-"), "1-4-3/Symbols", "");
                                    }
                                    SingletonHolder1075.Record(InstanceHolder0217.Get(acceleration1), Slot86.Get(acceleration1), "1-4-3/2.1.1", "");
                                }
                                // The Slot120 node gets its value from the current compartment
                                // here, after it was already recorded on other nodes earlier in
                                // this method. The Slot92 node gets its value from the same
                                // compartment source a few steps later.
                                SingletonHolder1034.Assign(Slot120.Get(treeNodes), InstanceHolder0205.ReadValue(SharedValueHolder014.Get(InstanceHolder012.Get(currentCompartment))));
                                SingletonHolder1075.Record(SharedValueHolder117.Get(treeNodes), Slot120.Get(treeNodes), "1-4-6/4.1.5", "");
                                SingletonHolder1075.Record(SharedValueHolder117.Get(treeNodes), Alder.Get(SingletonHolder0012.Get(acceleration1)), "1-4-2/Symbols", "");
                                SingletonHolder1075.Record(SharedValueHolder117.Get(treeNodes), Slot71.Get(acceleration1), "1-4-3/2.2.5", "");
                                // Slot71 reuses the Gull and InstanceHolder0713 nodes, which may
                                // already have been filled by the guarded blocks above.
                                if (SingletonHolder083.Get(Slot71.Get(acceleration1)) == null)
                                {
                                    SingletonHolder1075.Record(Slot71.Get(acceleration1), Gull.Get(acceleration1), "1-4-3/2.1.2", "");
                                    SingletonHolder1075.Record(Slot71.Get(acceleration1), StaticHolder096.Get(acceleration1), "1-4-3/Symbols", "");
                                    SingletonHolder1075.Record(Slot71.Get(acceleration1), SharedHolder031.Format(9.81, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                                    SingletonHolder1075.Record(Slot71.Get(acceleration1), InstanceHolder0812.Get(ContextProvider.Format()), "1-1-4/Table 2", "");
                                    SingletonHolder1075.Record(Slot71.Get(acceleration1), InstanceHolder0713.Get(acceleration1), "1-4-3/2.1.2", "");
                                }
                                SingletonHolder1075.Record(SharedValueHolder117.Get(treeNodes), InstanceHolder0812.Get(ContextProvider.Format()), "1-1-4/Table 2", "");
                                SingletonHolder1034.Assign(Slot92.Get(treeNodes), InstanceHolder0205.ReadValue(InstanceHolder1296.Get(InstanceHolder012.Get(currentCompartment))));
                                SingletonHolder1075.Record(SharedValueHolder117.Get(treeNodes), Slot92.Get(treeNodes), "1-4-6/4.1.5", "");
                                // For inclined and wing strakes, the primary node also gets the
                                // Willow node and the InstanceHolder0107 node, the latter with an
                                // empty reference text.
                                if (strakeType == StrakeTypes.BilgeInclined || strakeType == StrakeTypes.BilgeWing)
                                {
                                    SingletonHolder1075.Record(primaryResult, Willow.Get(treeNodes), "1-4-6/Symbols", "");
                                    SingletonHolder1075.Record(primaryResult, InstanceHolder0107.Get(treeNodes), "", "");
                                }
                            }
                        }
                        else
                        {
                            // For a static set, only these three copies are made and no further
                            // detail is added.
                            InstanceHolder1186.SetDescription(primaryResult, Hazel.Get(SelfHolder120.Get(loadSet)));
                            StaticHolder66.Set(primaryResult, SingletonHolder083.Get(SelfHolder120.Get(loadSet)));
                            SingletonHolder0853.Set(primaryResult, Slot30.Get(SelfHolder120.Get(loadSet)));
                        }
                    }
                }
                else
                if (SingletonHolder083.Get(primaryResult) == null)
                {
                    // For non-bilge strakes the copy happens only while the primary node's
                    // collection is null, so a node that is already filled keeps its description
                    // and reference.
                    InstanceHolder1186.SetDescription(primaryResult, Hazel.Get(SelfHolder120.Get(loadSet)));
                    StaticHolder66.Set(primaryResult, SingletonHolder083.Get(SelfHolder120.Get(loadSet)));
                    SingletonHolder0853.Set(primaryResult, Slot30.Get(SelfHolder120.Get(loadSet)));
                }

                // This EPP table part runs after either branch, for every strake type. The result
                // node's collection is cleared when it exists, so a repeated call starts from an
                // empty collection instead of adding to the old entries.
                var eppTable = StaticHolder006.Get(_intermediateLoadset);
                var eppResult = SelfHolder123.Get(eppTable);
                if (SingletonHolder083.Get(eppResult) != null)
                {
                    SingletonHolder083.Get(eppResult).Clear();
                }
                // Three table items are recorded with reference 1-6-4/Table 1, in this fixed
                // order.
                SingletonHolder1075.Record(eppResult, SingletonHolder0455.Get(eppTable), "1-6-4/Table 1", "");
                SingletonHolder1075.Record(eppResult, Maple.Get(eppTable), "1-6-4/Table 1", "");
                SingletonHolder1075.Record(eppResult, Spruce.Get(eppTable), "1-6-4/Table 1", "");
                // Larch.Format gets this calculator, the intermediate set, the load set and the
                // hull girder loads, and it runs before the next step reads a result collection
                // from the intermediate set.
                Larch.Format(this, _intermediateLoadset, loadSet, hgloads);
                SingletonHolder1075.Record(eppResult, ThirdResultCollectionSelector.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-6-2/1.1.1", "");
                EnumLoadingCondition condition = InstanceHolder0147.Get(InstanceHolder1022.Get(loadSet));
                // R_eH from the material model is recorded only for the Harbour, Homogeneous,
                // Alternate and HeavyBallast conditions. Any other loading condition ends the tree
                // without it.
                if (condition == EnumLoadingCondition.Harbour || condition == EnumLoadingCondition.Homogeneous || condition == EnumLoadingCondition.Alternate || condition == EnumLoadingCondition.HeavyBallast)
                {
                    SingletonHolder1075.Record(eppResult, SharedHolder031.Format(InstanceHolder0205.ReadValue(SingletonHolder0642.Get(rm)), "Specified minimum yield stress for plate, R_eH", "N/mm2"), "1-1-4/Table 3", "");
                }
            }
            catch (Exception ex)
            {
                // The error is logged with a fixed message, the Error category and High priority,
                // and is not rethrown. The method then returns normally with whatever was recorded
                // before the failure.
                SingletonHolder0675.Format("EPP - Force tree formation error", ex, EnumCategory.Error, EnumPriority.High);
            }
        }
    }
}
