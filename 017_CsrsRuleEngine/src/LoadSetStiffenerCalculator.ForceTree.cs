/*
 * Builds, for one intermediate load set, a tree of labelled dependencies that records which
 * quantities and rule references feed its total, static and dynamic pressures. The tree is built
 * only once: if TotalPressure already has dependencies, nothing is touched. Strakes near the
 * centreline bulkhead (forward of it, aft of it, or plain) get a detailed tree, hung off
 * PressureFwd for the forward case and off PressureAft plus the hold geometry for the other two.
 * Every other strake only links total pressure to static pressure and, for LadenStandardSeaTrial,
 * to dynamic pressure. Shared acceleration quantities such as roll and pitch angle receive their
 * own children only while their dependency list is still null, and the method also copies values,
 * descriptions and table references from the given LoadSet and sets the X and Y coordinate values
 * from the compartment's centre of gravity.
 */
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public partial class LoadSetStiffenerCalculator : ADataModelRuleCalculator, ILoadSetCalculator
    {
        #region Private Methods
        /// <summary>
        /// This method produce the dependency tree of the IntermediateLoadset members according to the conditons specified
        /// in 1-4-6/4.2.2
        /// </summary>
        /// <param name="_intermediateLoadset"></param>
        /// <param name="loadSet"></param>
        /// <param name="hgloads"></param>
        /// <param name="acceleration"></param>
        /// <param name="currentCompartment"></param>
        private void ForceTree(IntermediateLoadSet _intermediateLoadset, LoadSet loadSet, HullGirderLoads hgloads, Acceleration acceleration, CompartmentInformation currentCompartment)
        {
            // keyOut and tableNo hold the rule references that are passed as the table label to
            // AddDependency. Inside the bulkhead branch both are always assigned, because the
            // strake type there is always one of the three values tested.
            string keyOut = null;
            string tableNo = null;
            // Only these three strake types near the centreline bulkhead get the detailed tree.
            // Every other strake type falls to the else-if at the end, which builds only the
            // top-level static and dynamic links.
            if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhd ||
                ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdFwdOfBlkhd ||
                ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdAftOfBlkhd)
            {
                // A non-null dependency list on TotalPressure marks the tree as already built.
                // Calling the method again for the same intermediate load set therefore leaves it
                // unchanged, for this branch and for the final else-if alike.
                if (_intermediateLoadset.LoadSet.TotalPressure.Dependencies == null)
                {
                    // TotalPressure's description and table reference are set before any child is
                    // attached, so the top node carries its label even for load types that never
                    // reach the sea-trial block.
                    _intermediateLoadset.LoadSet.TotalPressure.Description = loadSet.TotalPressure.Description;
                    _intermediateLoadset.LoadSet.TotalPressure.TableNo = "1-4-6/4.2.2";

                    // Forward-of-bulkhead strakes cite 4.3.1 and the plain and aft-of-bulkhead
                    // strakes cite 4.3.2. For example, an aft strake attaches static pressure
                    // under the label "1-4-6/4.3.2".
                    if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdFwdOfBlkhd)
                    {
                        keyOut = "1-4-6/4.3.1";
                    }
                    else if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhd ||
                             ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdAftOfBlkhd)
                    {
                        keyOut = "1-4-6/4.3.2";
                    }

                    // Static pressure becomes a child of total pressure, then adopts the
                    // dependency list and description of the load set's IntPressure1. Its own
                    // children therefore come from the calculated load set and are not rebuilt
                    // here.
                    _intermediateLoadset.LoadSet.TotalPressure.AddDependency(_intermediateLoadset.LoadSet.StaticPressure, keyOut, string.Empty);
                    _intermediateLoadset.LoadSet.StaticPressure.Dependencies = loadSet.IntPressure1.Dependencies;
                    _intermediateLoadset.LoadSet.StaticPressure.Description = loadSet.IntPressure1.Description;

                    // Only LadenStandardSeaTrial adds the dynamic part and the detailed cargo,
                    // geometry and acceleration sub-trees. Any other load type stops with total
                    // pressure linked to static pressure alone.
                    if (loadSet.LoadType == LoadType.LadenStandardSeaTrial)
                    {
                        // The acceleration sub-trees in the rest of this branch are attached to
                        // accel, the object returned by Acceleration.Copy. TransverseAcceleration
                        // further down is instead taken from the acceleration argument.
                        Acceleration accel = Acceleration.Copy(acceleration);

                        // This is the same selection as for keyOut, applied to the dynamic part:
                        // 4.4.2 forward of the bulkhead and 4.4.3 for the plain and aft strakes.
                        if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdFwdOfBlkhd)
                        {
                            tableNo = "1-4-6/4.4.2";
                        }
                        else if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhd ||
                                 ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdAftOfBlkhd)
                        {
                            tableNo = "1-4-6/4.4.3";
                        }

                        _intermediateLoadset.LoadSet.TotalPressure.AddDependency(_intermediateLoadset.LoadSet.DynamicPressure, tableNo, string.Empty);
                        // Dynamic pressure takes over IntPressure2's dependency list and
                        // description, mirroring what was done for static pressure with
                        // IntPressure1.
                        _intermediateLoadset.LoadSet.DynamicPressure.Dependencies = loadSet.IntPressure2.Dependencies;
                        _intermediateLoadset.LoadSet.DynamicPressure.Description = loadSet.IntPressure2.Description;
                        // From here on, the total pressure's description, dependency list and
                        // table reference are replaced with those of loadSet.TotalPressure. After
                        // that assignment its children are whatever that list holds, and static
                        // and dynamic pressure are added to it again further down.
                        _intermediateLoadset.LoadSet.TotalPressure.Description = loadSet.TotalPressure.Description;
                        _intermediateLoadset.LoadSet.TotalPressure.Dependencies = loadSet.TotalPressure.Dependencies;
                        _intermediateLoadset.LoadSet.TotalPressure.TableNo = loadSet.TotalPressure.TableNo;
                        _intermediateLoadset.LoadSet.TotalPressure.TableNo = "1-4-6/4.2.2";
                        _intermediateLoadset.LoadSet.StaticPressure.TableNo = "1-4-6/4.3.1";
                        _intermediateLoadset.LoadSet.DynamicPressure.TableNo = "1-4-6/4.4.2";
                        // Values are copied from the calculated load set: total pressure from
                        // TotalPressure, static from IntPressure1 and dynamic from IntPressure2.
                        // No pressure is computed in this method; it only records where each value
                        // comes from.
                        _intermediateLoadset.LoadSet.TotalPressure.Value = loadSet.TotalPressure.Value;
                        _intermediateLoadset.LoadSet.StaticPressure.Description = loadSet.IntPressure1.Description;
                        _intermediateLoadset.LoadSet.StaticPressure.Value = loadSet.IntPressure1.Value;
                        _intermediateLoadset.LoadSet.DynamicPressure.Description = loadSet.IntPressure2.Description;
                        _intermediateLoadset.LoadSet.DynamicPressure.Value = loadSet.IntPressure2.Value;

                        // The cargo hold is looked up twice by hold number, and the boolean
                        // argument decides which object is returned, cast here to Hold and to
                        // CHRuleDefine. Either result may be null, and each is tested before its
                        // members are read.
                        NonRuleManager nonRuleManager = NonRuleManager.Instance;
                        Hold hold = (Hold)nonRuleManager.CargoHolds.GetItem(ClassHull.HoldNumber.Value, false);
                        CHRuleDefine ruleDefine = (CHRuleDefine)nonRuleManager.CargoHolds.GetItem(ClassHull.HoldNumber.Value, true);

                        // This is the same keyOut choice as at the top of the branch. Static
                        // pressure is now attached to the total pressure's replaced dependency
                        // list.
                        if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdFwdOfBlkhd)
                        {
                            keyOut = "1-4-6/4.3.1";
                        }
                        else if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhd ||
                                 ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdAftOfBlkhd)
                        {
                            keyOut = "1-4-6/4.3.2";
                        }

                        _intermediateLoadset.LoadSet.TotalPressure.AddDependency(_intermediateLoadset.LoadSet.StaticPressure, keyOut, string.Empty);

                        // cxg and cyg are load combination factors that are computed further down
                        // and attached to total pressure as leaf values.
                        double cxg, cyg;
                        // LoadingConditionNumber is one-based: number 3 reads
                        // LoadingConditions[2]. The block runs only when the hold exists and holds
                        // at least that many conditions. Otherwise no cargo density, mass or
                        // load-point dependencies are added.
                        if (hold != null && hold.LoadingConditions.Count >= loadSet.LoadingConditionNumber)
                        {
                            // Forward strakes hang the cargo data on PressureFwd and the other two
                            // types on PressureAft. The children are the cargo density component
                            // plus the selected loading condition's density, mass and load point
                            // count.
                            if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdFwdOfBlkhd)
                            {
                                _intermediateLoadset.LoadSet.Components.PressureFwd.AddDependency(_intermediateLoadset.LoadSet.Components.CargoDensity, "1-4-6/4.3.1", string.Empty);
                                _intermediateLoadset.LoadSet.Components.PressureFwd.AddDependency(hold.LoadingConditions[loadSet.LoadingConditionNumber - 1].Density, "1-4-6/Symbols", string.Empty);
                                _intermediateLoadset.LoadSet.Components.PressureFwd.AddDependency(hold.LoadingConditions[loadSet.LoadingConditionNumber - 1].Mass, "1-4-6/Symbols", string.Empty);
                                _intermediateLoadset.LoadSet.Components.PressureFwd.AddDependency(hold.LoadingConditions[loadSet.LoadingConditionNumber - 1].LoadPointCount, "1-4-6/Symbols", string.Empty);
                            }
                            else if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhd ||
                                     ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdAftOfBlkhd)
                            {
                                _intermediateLoadset.LoadSet.Components.PressureAft.AddDependency(_intermediateLoadset.LoadSet.Components.CargoDensity, "1-4-6/4.3.2", string.Empty);
                                _intermediateLoadset.LoadSet.Components.PressureAft.AddDependency(hold.LoadingConditions[loadSet.LoadingConditionNumber - 1].Density, "1-4-6/Symbols", string.Empty);
                                _intermediateLoadset.LoadSet.Components.PressureAft.AddDependency(hold.LoadingConditions[loadSet.LoadingConditionNumber - 1].Mass, "1-4-6/Symbols", string.Empty);
                                _intermediateLoadset.LoadSet.Components.PressureAft.AddDependency(hold.LoadingConditions[loadSet.LoadingConditionNumber - 1].LoadPointCount, "1-4-6/Symbols", string.Empty);
                            }

                            // floorSpacing and the inner-bottom load point table come from the
                            // hull girder loads. The table is keyed by loading condition number,
                            // not by a zero-based index.
                            double floorSpacing = hgloads.FloorSpacing;
                            Dictionary<int, int> innerBottomLoadPoints = hgloads.InnerBottomLoadPoints;
                            double n2 = 0d;
                            double n1 = 0d;
                            // n1 is the loading condition's load point count. n2 is the
                            // inner-bottom count for this loading condition and stays 0 when the
                            // table is empty or lacks that key.
                            n1 = hold.LoadingConditions[loadSet.LoadingConditionNumber - 1].LoadPointCount.Value;
                            if (innerBottomLoadPoints.Count > 0 && innerBottomLoadPoints.ContainsKey(loadSet.LoadingConditionNumber))
                            {
                                n2 = innerBottomLoadPoints[loadSet.LoadingConditionNumber];
                            }

                            // The two tests are not complements. n1 = 4, n2 = 8 takes this branch;
                            // n1 = 6, n2 = 12 takes the next; n1 = 6, n2 = 8 or n1 = 4, n2 = 12
                            // takes neither, so no load-point detail is added. A missing n2 of 0
                            // with n1 up to 5 lands here.
                            if (n2 <= 10d && n1 <= 5d)
                            {
                                // In this case n2 becomes a node of its own under the forward or
                                // aft pressure, holding its current number as value.
                                DataAttribute<double> n2Attribute = new DataAttribute<double>(n2, "Number of load points per EPP of the inner bottom, n2", "-");
                                if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdFwdOfBlkhd)
                                {
                                    _intermediateLoadset.LoadSet.Components.PressureFwd.AddDependency(n2Attribute, "1-4-6/Symbols", string.Empty);
                                }
                                else if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhd ||
                                         ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdAftOfBlkhd)
                                {
                                    _intermediateLoadset.LoadSet.Components.PressureAft.AddDependency(n2Attribute, "1-4-6/Symbols", string.Empty);
                                }
                                // The hopper load points and floor spacing are children of the n2
                                // node here, one level below the pressure component.
                                n2Attribute.AddDependency(hold.LoadingConditions[loadSet.LoadingConditionNumber - 1].HopperLoadPoints, "1-4-6/Symbols", string.Empty);
                                n2Attribute.AddDependency(new DataAttribute<double>(floorSpacing, "Distance between floors, l", "m"), "1-4-6/Symbols", string.Empty);
                            }

                            // In this case the hopper load points and floor spacing are attached
                            // directly to the pressure component, with no n2 node between them.
                            if (n2 > 10d && n1 > 5d)
                            {
                                if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdFwdOfBlkhd)
                                {
                                    _intermediateLoadset.LoadSet.Components.PressureFwd.AddDependency(hold.LoadingConditions[loadSet.LoadingConditionNumber - 1].HopperLoadPoints, "1-4-6/Symbols", string.Empty);
                                    _intermediateLoadset.LoadSet.Components.PressureFwd.AddDependency(new DataAttribute<double>(floorSpacing, "Distance between floors, l", "m"), "1-4-6/Symbols", string.Empty);
                                }
                                else if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhd ||
                                         ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdAftOfBlkhd)
                                {
                                    _intermediateLoadset.LoadSet.Components.PressureAft.AddDependency(hold.LoadingConditions[loadSet.LoadingConditionNumber - 1].HopperLoadPoints, "1-4-6/Symbols", string.Empty);
                                    _intermediateLoadset.LoadSet.Components.PressureAft.AddDependency(new DataAttribute<double>(floorSpacing, "Distance between floors, l", "m"), "1-4-6/Symbols", string.Empty);
                                }
                            }
                        }

                        // YCoordinate gets the hold breadth only when a rule definition was found.
                        // Cargo height is attached to it in every case.
                        if (ruleDefine != null)
                        {
                            _intermediateLoadset.LoadSet.Components.YCoordinate.AddDependency(ruleDefine.HoldBreadth, "1-4-6/Symbols", string.Empty);
                        }
                        _intermediateLoadset.LoadSet.Components.YCoordinate.AddDependency(_intermediateLoadset.LoadSet.Components.CargoHeight, "1-4-6/4.1.5", string.Empty);

                        // tableNo is picked again with the same mapping: 4.4.2 forward of the
                        // bulkhead, 4.4.3 otherwise.
                        if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdFwdOfBlkhd)
                        {
                            tableNo = "1-4-6/4.4.2";
                        }
                        else if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhd ||
                                 ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdAftOfBlkhd)
                        {
                            tableNo = "1-4-6/4.4.3";
                        }

                        _intermediateLoadset.LoadSet.TotalPressure.AddDependency(_intermediateLoadset.LoadSet.DynamicPressure, tableNo, string.Empty);

                        // Both factors take the assessment type, the dynamic load case type, the
                        // hull position X, the copied draught ratio and the rule length. Only the
                        // EnumLCF selector differs, CXG against CYG.
                        cxg = LoadCombinationFactorCalculator.GetLoadCombinationFactor(ClassHull.AssessmentSettings.AssessmentType, _intermediateLoadset.DynamicLoadCase.LoadCaseType, EnumLCF.CXG, ClassHull.Position.X.Value, accel.DraughtRatio.Value, ProjectContext.Current.RuleLength.Value);
                        cyg = LoadCombinationFactorCalculator.GetLoadCombinationFactor(ClassHull.AssessmentSettings.AssessmentType, _intermediateLoadset.DynamicLoadCase.LoadCaseType, EnumLCF.CYG, ClassHull.Position.X.Value, accel.DraughtRatio.Value, ProjectContext.Current.RuleLength.Value);

                        // The factor enters the tree as a new leaf holding the number computed
                        // above, not as a link to a stored attribute.
                        _intermediateLoadset.LoadSet.TotalPressure.AddDependency(new DataAttribute<double>(cxg, " Load combination factor, Cxg", "-"), "1-4-2/Symbols", string.Empty);

                        // The pitch angle's children are added only while it has no dependency
                        // list, and pitch period and wave length are expanded only inside that
                        // case. An already populated pitch angle is attached as it stands.
                        if (accel.PitchAngle.Dependencies == null)
                        {
                            accel.PitchAngle.AddDependency(accel.PitchAngleFps, "1-4-3/ 2.1.2", string.Empty);
                            accel.PitchAngle.AddDependency(ProjectContext.Current.RuleLength, "1-1-4/Table 2", string.Empty);
                            accel.PitchAngle.AddDependency(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", string.Empty);
                            if (accel.PitchPeriod.Dependencies == null)
                            {
                                accel.PitchPeriod.AddDependency(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/ Table 1", string.Empty);
                                accel.PitchPeriod.AddDependency(accel.PitchWaveLength, "1-4-3/ 2.1.2", string.Empty);
                                accel.PitchWaveLength.AddDependency(accel.DraughtRatio, "1-4-3/ Symbols", string.Empty);
                                accel.PitchWaveLength.AddDependency(ProjectContext.Current.RuleLength, "1-1-4/Table 2", string.Empty);
                            }
                        }

                        _intermediateLoadset.LoadSet.TotalPressure.AddDependency(accel.PitchAngle, "1-4-3/2.1.2", string.Empty);
                        _intermediateLoadset.LoadSet.TotalPressure.AddDependency(new DataAttribute<double>(cyg, " Load combination factor, Cyg", "-"), "1-4-2/Symbols", string.Empty);

                        // Roll angle depends on roll period, fps, bilge keel coefficient and
                        // breadth. Roll period in turn depends on radius of gyration, g and
                        // metacentric height, and each level is expanded only when its list is
                        // null. The identical block under pitch acceleration below acts only if
                        // roll angle still has no list.
                        if (accel.RollAngle.Dependencies == null)
                        {
                            accel.RollAngle.AddDependency(accel.RollPeriod, "1-4-3/2.1.1", string.Empty);
                            // fps and moulded breadth are wrapped in new leaves holding their
                            // current double values. A later change to accel.Fps or the project
                            // breadth is therefore not reflected in these leaves.
                            accel.RollAngle.AddDependency(new DataAttribute<double>(accel.Fps.Value, "Coefficient, fps", "-"), "1-4-3/ 2.1.1", string.Empty);
                            accel.RollAngle.AddDependency(accel.BilgeKeelCoefficient, "1-4-3/ 2.1.1", string.Empty);
                            accel.RollAngle.AddDependency(new DataAttribute<double>(ProjectContext.Current.MouldedBreadth.Value, "Moulded breadth, B", "m"), "1-1-4/Table 2", string.Empty);
                            if (accel.RollPeriod.Dependencies == null)
                            {
                                accel.RollPeriod.AddDependency(accel.RollRadiusOfGyration, "1-4-3/ 2.1.1", string.Empty);
                                accel.RollPeriod.AddDependency(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", string.Empty);
                                accel.RollPeriod.AddDependency(accel.MetacentricHeight, "1-4-3/ 2.1.1", string.Empty);
                                if (accel.RollRadiusOfGyration.Dependencies == null)
                                {
                                    accel.RollRadiusOfGyration.AddDependency(new DataAttribute<double>(ProjectContext.Current.MouldedBreadth.Value, "Moulded breadth, B", "m"), "1-1-4/Table 2", string.Empty);
                                }
                                if (accel.MetacentricHeight.Dependencies == null)
                                {
                                    accel.MetacentricHeight.AddDependency(new DataAttribute<double>(ProjectContext.Current.MouldedBreadth.Value, "Moulded breadth, B", "m"), "1-1-4/Table 2", string.Empty);
                                }
                            }
                        }

                        // Roll angle is attached to total pressure whether or not its children
                        // were added just above, so a roll angle populated elsewhere is reused.
                        _intermediateLoadset.LoadSet.TotalPressure.AddDependency(accel.RollAngle, "1-4-3/2.1.1", string.Empty);

                        // For forward strakes, static and dynamic pressure both rest on
                        // PressureFwd, and dynamic pressure also rests on vertical acceleration.
                        // The hold geometry, sway, inertia and filling-height sub-trees in the
                        // next branch are built only for the plain and aft strakes.
                        if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdFwdOfBlkhd)
                        {
                            _intermediateLoadset.LoadSet.StaticPressure.AddDependency(_intermediateLoadset.LoadSet.Components.PressureFwd, "1-4-6/4.3.1", string.Empty);
                            _intermediateLoadset.LoadSet.DynamicPressure.AddDependency(_intermediateLoadset.LoadSet.Components.PressureFwd, "1-4-6/4.3.1", string.Empty);
                            _intermediateLoadset.LoadSet.DynamicPressure.AddDependency(_intermediateLoadset.LoadSet.Components.VerticalAcceleration, "1-4-3/3.2.4", string.Empty);
                        }
                        else if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhd ||
                                 ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdAftOfBlkhd)
                        {
                            // These locals start at 0 and keep that value when no rule definition
                            // is found, so the hold geometry then shows zero breadths and hopper
                            // height.
                            double holdBreadth = 0d;
                            double hopperHeight = 0d;
                            double innerBottomBreadth = 0d;
                            DataAttribute<double> doubleBottomHeight;
                            CHLCForSC loadingCondition;
                            double cyr, cys;
                            // The rule definition's values are used as given when IsUserDefined is
                            // true. Otherwise each is replaced by the section model's value for
                            // EnumLoadingCondition.Full where that dictionary has an entry, and
                            // kept where it has none.
                            if (ruleDefine != null)
                            {
                                holdBreadth = ruleDefine.HoldBreadth.Value;
                                hopperHeight = ruleDefine.HopperHeight.Value;
                                innerBottomBreadth = ruleDefine.InnerBottomBreadth.Value;
                                if (!ruleDefine.IsUserDefined.Value)
                                {
                                    SectionModel sectionModel = null;
                                    sectionModel = SectionModel.GetByHoldNumber(ClassHull.HoldNumber.Value);
                                    if (sectionModel.HoldBreadths != null && sectionModel.HoldBreadths.Count > 0 && sectionModel.HoldBreadths.ContainsKey(EnumLoadingCondition.Full))
                                    {
                                        holdBreadth = sectionModel.HoldBreadths[EnumLoadingCondition.Full];
                                    }
                                    if (sectionModel.HopperHeights != null && sectionModel.HopperHeights.Count > 0 && sectionModel.HopperHeights.ContainsKey(EnumLoadingCondition.Full))
                                    {
                                        hopperHeight = sectionModel.HopperHeights[EnumLoadingCondition.Full];
                                    }
                                    if (sectionModel.InnerBottomBreadths != null && sectionModel.InnerBottomBreadths.Count > 0 && sectionModel.InnerBottomBreadths.ContainsKey(EnumLoadingCondition.Full))
                                    {
                                        innerBottomBreadth = sectionModel.InnerBottomBreadths[EnumLoadingCondition.Full];
                                    }
                                }
                            }

                            doubleBottomHeight = new DataAttribute<double>(0d, "Height of double bottom at centerline, hDB", "m");
                            // A new CHLCForSC is used when the hold is null or has fewer
                            // conditions than LoadingConditionNumber. Otherwise the matching
                            // one-based entry replaces it, and its Mass and FillingLevel feed
                            // filling height.
                            loadingCondition = new CHLCForSC();
                            if (hold != null && hold.LoadingConditions.Count >= loadSet.LoadingConditionNumber)
                            {
                                loadingCondition = hold.LoadingConditions[loadSet.LoadingConditionNumber - 1];
                            }
                            // The double-bottom height leaf starts at 0 and takes its value from
                            // the section model for the hold. This is read whatever the rule
                            // definition holds.
                            doubleBottomHeight.Value = SectionModel.GetByHoldNumber(ClassHull.HoldNumber.Value).DoubleBottomHeight.Value;

                            // For plain and aft strakes, static pressure rests on PressureAft and
                            // HoldGeometry, and dynamic pressure additionally on cargo height.
                            // HoldGeometry's three children are new leaves holding the breadth,
                            // hopper height and inner-bottom breadth chosen above.
                            _intermediateLoadset.LoadSet.StaticPressure.AddDependency(_intermediateLoadset.LoadSet.Components.PressureAft, "1-4-6/4.3.2", string.Empty);
                            _intermediateLoadset.LoadSet.StaticPressure.AddDependency(_intermediateLoadset.LoadSet.Components.HoldGeometry, "1-4-6/Symbols", string.Empty);
                            _intermediateLoadset.LoadSet.DynamicPressure.AddDependency(_intermediateLoadset.LoadSet.Components.PressureAft, "1-4-6/4.3.2", string.Empty);
                            _intermediateLoadset.LoadSet.DynamicPressure.AddDependency(_intermediateLoadset.LoadSet.Components.CargoHeight, "1-4-6/4.1.5", string.Empty);
                            _intermediateLoadset.LoadSet.DynamicPressure.AddDependency(_intermediateLoadset.LoadSet.Components.HoldGeometry, "1-4-6/Symbols", string.Empty);
                            _intermediateLoadset.LoadSet.Components.HoldGeometry.AddDependency(new DataAttribute<double>(holdBreadth, "Breadth of considered cargo hold, B_H", "m"), "1-4-6/Symbols", string.Empty);
                            _intermediateLoadset.LoadSet.Components.HoldGeometry.AddDependency(new DataAttribute<double>(hopperHeight, "Vertical distance, h_HPL", "m"), "1-4-6/Symbols", string.Empty);
                            _intermediateLoadset.LoadSet.Components.HoldGeometry.AddDependency(new DataAttribute<double>(innerBottomBreadth, "Breadth of inner bottom, B_IB", "m"), "1-4-6/Symbols", string.Empty);

                            // cyr and cys take the same inputs as cxg and cyg, with the CYR and
                            // CYS selectors. They are attached to dynamic pressure rather than
                            // total pressure.
                            cyr = LoadCombinationFactorCalculator.GetLoadCombinationFactor(ClassHull.AssessmentSettings.AssessmentType, _intermediateLoadset.DynamicLoadCase.LoadCaseType, EnumLCF.CYR, ClassHull.Position.X.Value, accel.DraughtRatio.Value, ProjectContext.Current.RuleLength.Value);
                            cys = LoadCombinationFactorCalculator.GetLoadCombinationFactor(ClassHull.AssessmentSettings.AssessmentType, _intermediateLoadset.DynamicLoadCase.LoadCaseType, EnumLCF.CYS, ClassHull.Position.X.Value, accel.DraughtRatio.Value, ProjectContext.Current.RuleLength.Value);

                            _intermediateLoadset.LoadSet.DynamicPressure.AddDependency(new DataAttribute<double>(cys, " Load combination factor, Cys", "-"), "1-4-2/Symbols", string.Empty);
                            _intermediateLoadset.LoadSet.DynamicPressure.AddDependency(new DataAttribute<double>(cyr, " Load combination factor, Cyr", "-"), "1-4-2/Symbols", string.Empty);
                            // Sway acceleration is attached first and gets its sway fps, A0 and g
                            // children only if it has no dependency list yet.
                            _intermediateLoadset.LoadSet.DynamicPressure.AddDependency(accel.SwayAcceleration, "1-4-2/Symbols", string.Empty);
                            if (accel.SwayAcceleration.Dependencies == null)
                            {
                                accel.SwayAcceleration.AddDependency(accel.SwayFps, "1-4-3/Symbols", string.Empty);
                                accel.SwayAcceleration.AddDependency(accel.A0, "1-4-3/Symbols", string.Empty);
                                accel.SwayAcceleration.AddDependency(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-4-6/Symbols", string.Empty);
                            }

                            // Inertia pressure and dynamic pressure share YCoordinate,
                            // FillingHeight and transverse acceleration as children. Filling
                            // height rests on the double-bottom height and the loading condition's
                            // mass and filling level.
                            _intermediateLoadset.LoadSet.DynamicPressure.AddDependency(_intermediateLoadset.LoadSet.Components.InertiaPressure, "1-4-6/4.4.1", string.Empty);
                            _intermediateLoadset.LoadSet.DynamicPressure.AddDependency(_intermediateLoadset.LoadSet.Components.YCoordinate, "1-4-6/4.4.1", string.Empty);
                            _intermediateLoadset.LoadSet.DynamicPressure.AddDependency(_intermediateLoadset.LoadSet.Components.FillingHeight, "1-4-6/4.4.1", string.Empty);
                            _intermediateLoadset.LoadSet.DynamicPressure.AddDependency(acceleration.TransverseAcceleration, "1-4-3/Symbols", string.Empty);
                            _intermediateLoadset.LoadSet.Components.InertiaPressure.AddDependency(accel.RollAngle, "1-4-2/Symbols", string.Empty);
                            _intermediateLoadset.LoadSet.Components.InertiaPressure.AddDependency(accel.RollPeriod, "1-4-3/ Symbols", string.Empty);
                            _intermediateLoadset.LoadSet.Components.InertiaPressure.AddDependency(_intermediateLoadset.LoadSet.Components.YCoordinate, "1-4-6/4.4.1", string.Empty);
                            _intermediateLoadset.LoadSet.Components.InertiaPressure.AddDependency(_intermediateLoadset.LoadSet.Components.FillingHeight, "1-4-6/4.4.1", string.Empty);
                            _intermediateLoadset.LoadSet.Components.FillingHeight.AddDependency(doubleBottomHeight, "1-4-6/Symbols", string.Empty);
                            _intermediateLoadset.LoadSet.Components.FillingHeight.AddDependency(loadingCondition.Mass, "1-4-6/Symbols", string.Empty);
                            _intermediateLoadset.LoadSet.Components.FillingHeight.AddDependency(loadingCondition.FillingLevel, "1-4-6/Symbols", string.Empty);
                            _intermediateLoadset.LoadSet.Components.InertiaPressure.AddDependency(acceleration.TransverseAcceleration, "1-4-3/Symbols", string.Empty);
                        }

                        // For all three bulkhead strake types, static pressure gets g. Vertical
                        // acceleration is built from heave, roll and pitch terms with their Czh,
                        // Czr and Czp factors, the two coordinates and the rule length.
                        _intermediateLoadset.LoadSet.StaticPressure.AddDependency(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", string.Empty);
                        _intermediateLoadset.LoadSet.Components.VerticalAcceleration.AddDependency(accel.Czh, "1-4-2/Symbols", string.Empty);
                        _intermediateLoadset.LoadSet.Components.VerticalAcceleration.AddDependency(accel.HeaveAcceleration, "1-4-3/2.2.3", string.Empty);

                        // A0 receives block coefficient and rule length only when its list is
                        // null, so a second visit does not duplicate them.
                        if (accel.A0.Dependencies == null)
                        {
                            accel.A0.AddDependency(ProjectContext.Current.BlockCoefficient, "1-1-4/Table 2", string.Empty);
                            accel.A0.AddDependency(ProjectContext.Current.RuleLength, "1-1-4/Table 2", string.Empty);
                        }

                        // Heave acceleration rests on its fps, A0 and g, and is expanded only when
                        // it has no dependency list yet.
                        if (accel.HeaveAcceleration.Dependencies == null)
                        {
                            accel.HeaveAcceleration.AddDependency(accel.HeaveFps, "1-4-3/Symbols", string.Empty);
                            accel.HeaveAcceleration.AddDependency(accel.A0, "1-4-3/Symbols", string.Empty);
                            accel.HeaveAcceleration.AddDependency(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", string.Empty);
                        }

                        _intermediateLoadset.LoadSet.Components.VerticalAcceleration.AddDependency(accel.LoadCombinationFactors.Czr, "1-4-2/Symbols", string.Empty);
                        _intermediateLoadset.LoadSet.Components.VerticalAcceleration.AddDependency(accel.RollAcceleration, "1-4-3/2.2.4", string.Empty);

                        // Roll acceleration includes fps only for Strength assessments. Roll angle
                        // and roll period are attached for every assessment type.
                        if (accel.RollAcceleration.Dependencies == null)
                        {
                            if (ClassHull.AssessmentSettings.AssessmentType == AssessmentType.Strength)
                            {
                                accel.RollAcceleration.AddDependency(new DataAttribute<double>(accel.Fps.Value, "Coefficient, fps", "-"), "1-4-3/Symbols", string.Empty);
                            }
                            accel.RollAcceleration.AddDependency(accel.RollAngle, "1-4-3/2.1.1", string.Empty);
                            accel.RollAcceleration.AddDependency(accel.RollPeriod, "1-4-3/2.1.1", string.Empty);
                        }

                        // The Y coordinate value comes from the compartment's centre of gravity,
                        // so currentCompartment is read, and must be non-null, only on this
                        // sea-trial path.
                        _intermediateLoadset.LoadSet.Components.YCoordinate.Value = currentCompartment.CentreOfGravity.Y.Value;
                        _intermediateLoadset.LoadSet.Components.VerticalAcceleration.AddDependency(_intermediateLoadset.LoadSet.Components.YCoordinate, "1-4-6/4.1.5", string.Empty);
                        _intermediateLoadset.LoadSet.Components.VerticalAcceleration.AddDependency(accel.LoadCombinationFactors.Czp, "1-4-2/Symbols", string.Empty);
                        _intermediateLoadset.LoadSet.Components.VerticalAcceleration.AddDependency(accel.PitchAcceleration, "1-4-3/2.2.5", string.Empty);

                        // Pitch acceleration depends on pitch angle, its fps, g, rule length and
                        // pitch period. The nested roll-angle block repeats the one above and acts
                        // only if roll angle still has no dependency list.
                        if (accel.PitchAcceleration.Dependencies == null)
                        {
                            accel.PitchAcceleration.AddDependency(accel.PitchAngle, "1-4-3/2.1.2", string.Empty);
                            accel.PitchAcceleration.AddDependency(accel.PitchAccelerationFps, "1-4-3/Symbols", string.Empty);
                            accel.PitchAcceleration.AddDependency(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", string.Empty);
                            accel.PitchAcceleration.AddDependency(ProjectContext.Current.RuleLength, "1-1-4/Table 2", string.Empty);
                            accel.PitchAcceleration.AddDependency(accel.PitchPeriod, "1-4-3/2.1.2", string.Empty);
                            if (accel.RollAngle.Dependencies == null)
                            {
                                accel.RollAngle.AddDependency(accel.RollPeriod, "1-4-3/2.1.1", string.Empty);
                                accel.RollAngle.AddDependency(new DataAttribute<double>(accel.Fps.Value, "Coefficient, fps", "-"), "1-4-3/ 2.1.1", string.Empty);
                                accel.RollAngle.AddDependency(accel.BilgeKeelCoefficient, "1-4-3/ 2.1.1", string.Empty);
                                accel.RollAngle.AddDependency(new DataAttribute<double>(ProjectContext.Current.MouldedBreadth.Value, "Moulded breadth, B", "m"), "1-1-4/Table 2", string.Empty);
                                if (accel.RollPeriod.Dependencies == null)
                                {
                                    accel.RollPeriod.AddDependency(accel.RollRadiusOfGyration, "1-4-3/ 2.1.1", string.Empty);
                                    accel.RollPeriod.AddDependency(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", string.Empty);
                                    accel.RollPeriod.AddDependency(accel.MetacentricHeight, "1-4-3/ 2.1.1", string.Empty);
                                    if (accel.RollRadiusOfGyration.Dependencies == null)
                                    {
                                        accel.RollRadiusOfGyration.AddDependency(new DataAttribute<double>(ProjectContext.Current.MouldedBreadth.Value, "Moulded breadth, B", "m"), "1-1-4/Table 2", string.Empty);
                                    }
                                    if (accel.MetacentricHeight.Dependencies == null)
                                    {
                                        accel.MetacentricHeight.AddDependency(new DataAttribute<double>(ProjectContext.Current.MouldedBreadth.Value, "Moulded breadth, B", "m"), "1-1-4/Table 2", string.Empty);
                                    }
                                }
                            }
                        }

                        _intermediateLoadset.LoadSet.Components.VerticalAcceleration.AddDependency(ProjectContext.Current.RuleLength, "1-1-4/Table 2", string.Empty);
                        // The X coordinate value is set from the compartment's centre of gravity
                        // in the same way as Y, before it is linked under vertical acceleration.
                        _intermediateLoadset.LoadSet.Components.XCoordinate.Value = currentCompartment.CentreOfGravity.X.Value;
                        _intermediateLoadset.LoadSet.Components.VerticalAcceleration.AddDependency(_intermediateLoadset.LoadSet.Components.XCoordinate, "1-4-6/4.1.5", string.Empty);

                        // Plain and aft strakes additionally link total pressure to hold geometry
                        // and cargo height. Cargo height is added with an empty table reference.
                        if (ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhd ||
                            ClassHull.StrakeCalculators.StrakeType == StrakeTypes.NearCentreLineBhdAftOfBlkhd)
                        {
                            _intermediateLoadset.LoadSet.TotalPressure.AddDependency(_intermediateLoadset.LoadSet.Components.HoldGeometry, "1-4-6/Symbols", string.Empty);
                            _intermediateLoadset.LoadSet.TotalPressure.AddDependency(_intermediateLoadset.LoadSet.Components.CargoHeight, string.Empty, string.Empty);
                        }
                    }
                }
            }
            else if (_intermediateLoadset.LoadSet.TotalPressure.Dependencies == null)
            {
                _intermediateLoadset.LoadSet.TotalPressure.Description = loadSet.TotalPressure.Description;
                _intermediateLoadset.LoadSet.TotalPressure.AddDependency(_intermediateLoadset.LoadSet.StaticPressure, string.Empty, string.Empty);
                _intermediateLoadset.LoadSet.StaticPressure.Dependencies = loadSet.IntPressure1.Dependencies;
                _intermediateLoadset.LoadSet.StaticPressure.Description = loadSet.IntPressure1.Description;

                if (loadSet.LoadType == LoadType.LadenStandardSeaTrial)
                {
                    _intermediateLoadset.LoadSet.TotalPressure.AddDependency(_intermediateLoadset.LoadSet.DynamicPressure, string.Empty, string.Empty);
                    _intermediateLoadset.LoadSet.DynamicPressure.Dependencies = loadSet.IntPressure2.Dependencies;
                    _intermediateLoadset.LoadSet.DynamicPressure.Description = loadSet.IntPressure2.Description;
                }
            }
        }
        #endregion
    }
}
