/*
 * Builds the loads and scantling results for one stiffener load set. It initializes the set and
 * registers a static pressure calculator, plus a girder load calculator when the set carries a
 * force, then branches on load type. A static set gets one hull girder load calculator, one
 * stiffener calculator, one intermediate load set update and one intermediate result. Any other
 * load type is set up as dynamic and repeats pressure, force, hull girder load and stiffener
 * calculation for each dynamic load case, adding one intermediate result per case. When
 * Composite.IntermediateCalc is on, BestScantling's required thickness and modulus are linked to
 * their inputs, each link tagged with a reference string, so the result can be traced.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Common;
using System;
using Csrs.Common.Base;


namespace Csrs.RuleEngine
{
    public partial class LoadSetStiffenerCalculator: ADataModelRuleCalculator, ILoadSetCalculator
    {
        /// <summary>
        /// Reads the inherited context properties (Vessel, Stiffener, UpperHullGirder,
        /// LocalScantling, StiffenerSection, BestScantling, SelectedScantling and others) and
        /// writes its results into those objects; nothing is returned.
        /// </summary>
        public override void Calculate(LoadSet loadSet)
        {
            // Runs before any calculator is created, so every factory below receives the load set
            // after initialization.
            InitializeLoadSet(Vessel, Stiffener, UpperHullGirder, CurrentLoadingCondition, loadSet, LocalScantling, StiffenerSection);
            loadSet.IntPressure1.Description = "Internal Static Pressure";
            loadSet.ExtPressure1.Description = "External Static Pressure";
            // This runs before the load type branch, so a static pressure calculator is registered
            // on the compartment for both static and dynamic load sets.
            m_staticPressureCalculator = StaticPressureCalculatorFactory.GetRuleCalculator(loadSet, UpperHullGirder, Compartment);
            Compartment.Pressures.AddCalculator(m_staticPressureCalculator);
            // With ForceType.None, no force calculator is stored and the StaticLoad and TotalForce
            // descriptions are left as they were.
            if (loadSet.ForceFlag != ForceType.None)
            {
                loadSet.StaticLoad.Description = "Static load";
                loadSet.TotalForce.Description = "Total load";
                // The static force calculator is selected by compartment location id, profile
                // type, orientation and plate type; unlike the dynamic variant in the loop, it
                // takes no acceleration or load case.
                m_staticForceCalculator = GirderLoadCalculatorFactory.GetRuleCalculator(Compartment.Pressures.Location.Id, Stiffener.Profile.ProfileType,
                Stiffener.Orientation, Stiffener.Plate.PlateType, UpperHullGirder, LocalScantling);
                loadSet.GirderLoad(m_staticForceCalculator);
            }
            // Read once and used by both the static and the dynamic path when yield strength is
            // linked as a dependency.
            MaterialModel material = Stiffener.GetCriteriaMaterial();
            // Static load sets finish inside this block and return, so the code after it runs only
            // for the other load types.
            if (loadSet.LoadType == LoadType.Static)
            {
                // Uses the framework variant of the hull girder load lookup, which takes no
                // acceleration, unlike the dynamic path.
                m_staticHGLoadCalculator = HGLoadCalculatorUtil.GetHGLoadCalculatorForLoadsetFramework(loadSet, LocalScantling);
                LocalScantling.HGLoad.AddCalculator(m_staticHGLoadCalculator);
                m_localScantlingStiffenerCalculator = GetStiffenerCalculator(LocalScantling, loadSet, Stiffener, UpperHullGirder, StiffenerSection, SelectedScantling);
                StiffenerSection.Calculators.AddCalculator(m_localScantlingStiffenerCalculator);
                // The calculators are added before SetId so that the HGLoad and Calculators
                // collections passed to it already hold this pass's entries. Where the dynamic
                // call passes a load case and an acceleration name, the static call passes the
                // loading condition name and null.
                UpdateIntermediateLoadSet(SetId(ref m_intermediateLoadSetId, LocalScantling.HGLoad, StiffenerSection.Calculators, loadSet, false, Stiffener, UpperHullGirder, CurrentLoadingCondition.Name, null));
                // Description and unit are set even when intermediate calculation is off, so the
                // required modulus always carries its load case label.
                BestScantling.DataContainer.RequiredNetModulus.Description = "Required net modulus in Load case " + BestScantling.Condition.LoadCase.ToString();
                BestScantling.DataContainer.RequiredNetModulus.Unit = "cm3";
                // All dependency linking below is skipped when IntermediateCalc is false; the
                // intermediate result is still recorded at the end of the block.
                if (Composite.IntermediateCalc)
                {
                    CheckTransverseFrameGirderEntry(BestScantling);
                    // Linking runs only while RequiredThickness has no dependency list, which
                    // keeps a repeated call for the same BestScantling from adding the links a
                    // second time.
                    if (BestScantling.LoadSet.RequiredThickness.Dependencies == null && Composite.IntermediateCalc)
                    {
                        // Runs when either pressure flag is set: required net thickness then
                        // depends on Chi times Ct and on total pressure, and required net modulus
                        // depends on Cs and total pressure.
                        if (loadSet.IntPressureFlag != InternalPressureType.None || loadSet.ExtPressureFlag != ExternalPressureType.None)
                        {
                            // The product is computed from the current values and stored in a new
                            // attribute; for example, Chi 0.9 and Ct 0.5 give 0.45, with Chi and
                            // Ct attached as its inputs.
                            var chi_Ct_Inertial_DA = new DataAttribute<double>(BestScantling.DataContainer.Chi.Value * BestScantling.DataContainer.Ct.Value, "Product of Chi and shear stress coefficient, CHI-Ct", "-");
                            if (chi_Ct_Inertial_DA.Dependencies == null)
                            {
                                chi_Ct_Inertial_DA.AddDependency(BestScantling.DataContainer.Chi, "1-6-5/Symbols", "");
                                chi_Ct_Inertial_DA.AddDependency(BestScantling.DataContainer.Ct, "1-6-5/ 1.1.1", "");
                            }
                            BestScantling.LoadSet.RequiredThickness.AddDependency(BestScantling.DataContainer.RequiredNetThickness, "", "");
                            BestScantling.DataContainer.RequiredNetThickness.AddDependency(chi_Ct_Inertial_DA, "1-6-5/ 1.1.1", "");
                            BestScantling.DataContainer.RequiredNetThickness.AddDependency(BestScantling.LoadSet.TotalPressure, "1-6-5/Symbols", "");
                            BestScantling.LoadSet.RequiredModulus.AddDependency(BestScantling.DataContainer.RequiredNetModulus, "", "");

                            // In the pressure case, Cs is built from m_currentLocalScantling.
                            // Alpha, Beta and CsMax are copied by value into new attributes, so
                            // later changes to the source values do not change the recorded
                            // inputs.
                            var c_s = new DataAttribute<double>(m_currentLocalScantling.Cs.Value, "Permissible bending stress coefficient, Cs", m_currentLocalScantling.Cs.Unit);
                            if (c_s.Dependencies == null)
                            {
                                c_s.AddDependency(new DataAttribute<double>(m_currentLocalScantling.Alpha.Value, m_currentLocalScantling.Alpha.Description, m_currentLocalScantling.Alpha.Unit), "1-6-5/ 1.1.2", "");
                                c_s.AddDependency(new DataAttribute<double>(m_currentLocalScantling.Beta.Value, m_currentLocalScantling.Beta.Description, m_currentLocalScantling.Beta.Unit), "1-6-5/ 1.1.2", "");
                                c_s.AddDependency(new DataAttribute<double>(m_currentLocalScantling.CsMax.Value, "Maximum permissible bending stress coefficient, Cs_max", m_currentLocalScantling.CsMax.Unit), "1-6-5/Table 2", "");
                                // The material yield strength and the yield stress factor are
                                // linked as existing objects, not copied.
                                c_s.AddDependency(material.YieldStrength, "1-1-4/Table 3", "");
                                c_s.AddDependency(BestScantling.MaterialProperties.YieldStressFactor, "1-6-2/1.1.1", "");
                            }
                            BestScantling.DataContainer.RequiredNetModulus.AddDependency(c_s, "1-6-5/Table 1", "");
                            BestScantling.DataContainer.RequiredNetModulus.AddDependency(BestScantling.LoadSet.TotalPressure, "", "");
                            // Called last in this branch, after thickness and modulus have their
                            // pressure dependencies.
                            UpdatePressureRuleInfo(BestScantling, loadSet);
                        }
                        // Runs independently of the pressure branch. When both a pressure flag and
                        // a force flag are set, both groups of links are added and
                        // RequiredNetModulus receives two separate Cs attributes.
                        if (loadSet.ForceFlag != ForceType.None)
                        {
                            BestScantling.LoadSet.RequiredThickness.AddDependency(BestScantling.DataContainer.RequiredNetThickness, "", "");
                            BestScantling.DataContainer.RequiredNetThickness.AddDependency(BestScantling.LoadSet.TotalLoad, "", "");
                            BestScantling.DataContainer.RequiredNetThickness.AddDependency(BestScantling.DataContainer.Ct, "2-1-3/2.3.2", "");
                            BestScantling.LoadSet.RequiredModulus.AddDependency(BestScantling.DataContainer.RequiredNetModulus, "", "");
                            BestScantling.DataContainer.RequiredNetModulus.AddDependency(BestScantling.LoadSet.TotalLoad, "", "");
                            // Here Cs comes from BestScantling's own data container rather than
                            // from m_currentLocalScantling, and its unit is fixed to "-".
                            var c_s = new DataAttribute<double>(BestScantling.DataContainer.Cs.Value, "Permissible bending stress coefficient, Cs", "-");
                            var k3 = new DataAttribute<double>(StiffenerSection.K3.Value, "Coefficient, K3", "-");
                            BestScantling.DataContainer.RequiredNetModulus.AddDependency(c_s, "1-6-5/1.1.2", "");
                            BestScantling.DataContainer.RequiredNetModulus.AddDependency(k3, "2-1-3/2.3.2", "");
                            // Defaults to 0 when LoadMagnitudes is null or has fewer than two
                            // entries; with [4, 2, 3], n2 becomes 2, the element at index 1.
                            var n2 = 0.0;
                            if (LocalScantling.LoadMagnitudes != null && LocalScantling.LoadMagnitudes.Count > 1)
                            {
                                n2 = LocalScantling.LoadMagnitudes[1];
                            }
                            var n2_Da = new DataAttribute<double>(n2, "Number of load points, n2", "-");
                            k3.AddDependency(n2_Da, "1-4-6/Symbols", "");
                            k3.AddDependency(new DataAttribute<double>(LocalScantling.FloorSpacing, "Distance between floors,l", "m"), "1-4-6/Symbols", "");
                            // Follows the same rule as n2: it takes index 1 of
                            // DistanceFromTopOfStructure, or 0 when the list is null or shorter
                            // than two.
                            var double_l_lp = 0.0;
                            if (LocalScantling.DistanceFromTopOfStructure != null && LocalScantling.DistanceFromTopOfStructure.Count > 1)
                            {
                                double_l_lp = LocalScantling.DistanceFromTopOfStructure[1];
                            }
                            k3.AddDependency(new DataAttribute<double>(double_l_lp, "Distance between outermost load point dunnages, llp", "m"), "1-4-6/Symbols", "");
                            // Clears any list Cs already holds, so that it ends up with only the
                            // moment factor, shear factor, CsMax, yield stress factor and, for
                            // some conditions, the plate yield stress added below.
                            if (c_s.Dependencies != null)
                            {
                                c_s.Dependencies.Clear();
                            }
                            c_s.AddDependency(BestScantling.DataContainer.BendingMomentFactor, "1-6-4/Table 1", "");
                            c_s.AddDependency(BestScantling.DataContainer.ShearForceFactor, "1-6-4/Table 1", "");
                            c_s.AddDependency(new DataAttribute<double>(BestScantling.DataContainer.CsMax.Value, "Maximum permissible bending stress coefficient, Cs_max", "-"), "1-6-4/Table 1", "");
                            // Runs before the yield stress factor is linked to Cs on the next
                            // line.
                            GetMaterialPropertyValue(BestScantling, loadSet, LocalScantling);
                            c_s.AddDependency(BestScantling.MaterialProperties.YieldStressFactor, "1-6-2/1.1.1", "");
                            // Only heavy ballast, part ballast, part cargo and no cargo conditions
                            // add the plate yield stress as an extra Cs input; every other
                            // condition leaves it out.
                            if (loadSet.LoadCondition.Type == EnumLoadingCondition.HeavyBallast || loadSet.LoadCondition.Type == EnumLoadingCondition.PartBallast
                                || loadSet.LoadCondition.Type == EnumLoadingCondition.PartCargo || loadSet.LoadCondition.Type == EnumLoadingCondition.NoCargo)
                            {
                                c_s.AddDependency(new DataAttribute<double>(material.YieldStrength.Value, "Specified minimum yield stress for plate, R_eH", "N/mm2"), "1-1-4/Table 3", "");
                            }
                            // The static call passes CurrentLoadingCondition where the dynamic
                            // call passes the acceleration.
                            SetSelectedBestScantlingInLoadSet(BestScantling, loadSet, LocalScantling, CurrentLoadingCondition, UpperHullGirder);
                        }
                    }
                }
                // Added once per static call, whether or not the dependency linking ran.
                SelectedScantling.IntermediateResults.Add(BestScantling);
                return;
            }
            // Dynamic setup uses HullArea and Compartment where static setup used UpperHullGirder,
            // LocalScantling and StiffenerSection, and it runs once before the load case loop.
            InitializeDynamicLoadSet(Vessel, Stiffener, HullArea, CurrentLoadingCondition, loadSet, Compartment);
            foreach (EnumLoadCase loadCase in DynamicLoadCases.All)
            {
                // None is the only value skipped; every dynamic load case produces a full
                // calculation and one intermediate result.
                if (loadCase != EnumLoadCase.None)
                {
                    // Each iteration rebuilds the dynamic calculators from the same loading
                    // condition acceleration; only the load case changes between passes. The
                    // calculator fields are overwritten on each pass, while the collections they
                    // are added to receive one entry per pass.
                    Acceleration acceleration = CurrentLoadingCondition.Acceleration;
                    m_dynamicPressureCalculator = DynamicPressureCalculatorFactory.GetRuleCalculator(UpperHullGirder, HullArea, acceleration, Compartment);
                    m_dynamicHGLoadCalculator = HGLoadCalculatorUtil.GetHGLoadCalculatorForLoadset(loadSet, acceleration, HullArea, LocalScantling);
                    loadSet.IntPressure2.Description = "Internal Dynamic Pressure";
                    loadSet.ExtPressure2.Description = "External Dynamic Pressure";
                    // Dynamic pressure is prepared for this load case, and then the CalcRule of
                    // both dynamic pressures is cleared before the calculator fills them.
                    PrepareDynamicPressure(Vessel, Stiffener, loadSet, loadCase, LocalScantling);
                    loadSet.IntPressure2.CalcRule = null;
                    loadSet.ExtPressure2.CalcRule = null;
                    // Calculated before it is registered on the compartment, so the registered
                    // calculator already holds this case's data.
                    m_dynamicPressureCalculator.CalculateData(loadSet, loadCase, LocalScantling);
                    Compartment.Pressures.AddCalculator(m_dynamicPressureCalculator);
                    if (loadSet.ForceFlag != ForceType.None)
                    {
                        loadSet.StaticLoad.Description = "Static load";
                        loadSet.DynamicLoad.Description = "Dynamic load";
                        loadSet.TotalForce.Description = "Total load";
                        // Unlike the static force calculator, the dynamic one also depends on
                        // acceleration, load case and hull area.
                        m_dynamicForceCalculator =
                            GirderLoadCalculatorFactory.GetRuleCalculator(Compartment.Pressures.Location.Id, Stiffener.Profile.ProfileType,
                                               Stiffener.Orientation, Stiffener.Plate.PlateType, acceleration, loadCase, HullArea,
                                               LocalScantling, UpperHullGirder);
                        loadSet.GirderLoad(m_dynamicForceCalculator);
                    }
                    // Follows the same order as for pressure: calculate for this load case first,
                    // then register on HGLoad.
                    m_dynamicHGLoadCalculator.Calculate(loadCase);
                    LocalScantling.HGLoad.AddCalculator(m_dynamicHGLoadCalculator);
                    m_localScantlingStiffenerCalculator = GetStiffenerCalculator(LocalScantling, loadSet, Stiffener, UpperHullGirder, StiffenerSection, SelectedScantling);
                    StiffenerSection.Calculators.AddCalculator(m_localScantlingStiffenerCalculator);
                    // Only the dynamic path copies the scantling spacing onto HGLoad, and it does
                    // so before SetId receives HGLoad.
                    LocalScantling.HGLoad.SpacingValue = LocalScantling.Spacing.Value;
                    // Passes the load case and the acceleration name to SetId, so each dynamic
                    // pass is identified by its own case.
                    UpdateIntermediateLoadSet(SetId(ref m_intermediateLoadSetId, LocalScantling.HGLoad, StiffenerSection.Calculators, loadSet, false, Stiffener, UpperHullGirder, loadCase, acceleration.Name));
                    // Unlike the static path, both checks sit in one condition, and
                    // CheckTransverseFrameGirderEntry runs only when linking happens; the required
                    // thickness description is also set only on this path.
                    if (BestScantling.LoadSet.RequiredThickness.Dependencies == null && Composite.IntermediateCalc)
                    {
                        CheckTransverseFrameGirderEntry(BestScantling);
                        BestScantling.DataContainer.RequiredNetThickness.Description = "Required net thickness in Load case " + BestScantling.Condition.LoadCase.ToString();
                        BestScantling.DataContainer.RequiredNetModulus.Description = "Required net modulus in Load case " + BestScantling.Condition.LoadCase.ToString();
                        BestScantling.DataContainer.RequiredNetModulus.Unit = "cm3";
                        // Links the same pressure dependencies as the static path, with Cs again
                        // built from m_currentLocalScantling.
                        if (loadSet.IntPressureFlag != InternalPressureType.None || loadSet.ExtPressureFlag != ExternalPressureType.None)
                        {
                            var chi_Ct_Inertial_DA = new DataAttribute<double>(BestScantling.DataContainer.Chi.Value * BestScantling.DataContainer.Ct.Value, "Product of Chi and shear stress coefficient, CHI-Ct", "-");
                            if (chi_Ct_Inertial_DA.Dependencies == null)
                            {
                                chi_Ct_Inertial_DA.AddDependency(BestScantling.DataContainer.Chi, "1-6-5/Symbols", "");
                                chi_Ct_Inertial_DA.AddDependency(BestScantling.DataContainer.Ct, "1-6-5/ 1.1.1", "");
                            }
                            BestScantling.LoadSet.RequiredThickness.AddDependency(BestScantling.DataContainer.RequiredNetThickness, "", "");
                            BestScantling.DataContainer.RequiredNetThickness.AddDependency(chi_Ct_Inertial_DA, "1-6-5/ 1.1.1", "");
                            BestScantling.DataContainer.RequiredNetThickness.AddDependency(BestScantling.LoadSet.TotalPressure, "1-6-5/Symbols", "");
                            BestScantling.LoadSet.RequiredModulus.AddDependency(BestScantling.DataContainer.RequiredNetModulus, "", "");

                            var c_s = new DataAttribute<double>(m_currentLocalScantling.Cs.Value, "Permissible bending stress coefficient, Cs", m_currentLocalScantling.Cs.Unit);
                            if (c_s.Dependencies == null)
                            {
                                c_s.AddDependency(new DataAttribute<double>(m_currentLocalScantling.Alpha.Value, m_currentLocalScantling.Alpha.Description, m_currentLocalScantling.Alpha.Unit), "1-6-5/ 1.1.2", "");
                                c_s.AddDependency(new DataAttribute<double>(m_currentLocalScantling.Beta.Value, m_currentLocalScantling.Beta.Description, m_currentLocalScantling.Beta.Unit), "1-6-5/ 1.1.2", "");
                                c_s.AddDependency(new DataAttribute<double>(m_currentLocalScantling.CsMax.Value, "Maximum permissible bending stress coefficient, Cs_max", m_currentLocalScantling.CsMax.Unit), "1-6-5/Table 2", "");
                                c_s.AddDependency(material.YieldStrength, "1-1-4/Table 3", "");
                                c_s.AddDependency(BestScantling.MaterialProperties.YieldStressFactor, "1-6-2/1.1.1", "");
                            }
                            BestScantling.DataContainer.RequiredNetModulus.AddDependency(c_s, "1-6-5/Table 1", "");
                            BestScantling.DataContainer.RequiredNetModulus.AddDependency(BestScantling.LoadSet.TotalPressure, "", "");
                            UpdatePressureRuleInfo(BestScantling, loadSet);
                        }
                        // Links the same force dependencies as the static path, with the same
                        // index 1 defaults for n2 and llp and the same four loading conditions
                        // adding R_eH.
                        if (loadSet.ForceFlag != ForceType.None)
                        {
                            BestScantling.LoadSet.RequiredThickness.AddDependency(BestScantling.DataContainer.RequiredNetThickness, "", "");
                            BestScantling.DataContainer.RequiredNetThickness.AddDependency(BestScantling.LoadSet.TotalLoad, "", "");
                            BestScantling.DataContainer.RequiredNetThickness.AddDependency(BestScantling.DataContainer.Ct, "2-1-3/2.3.2", "");
                            BestScantling.LoadSet.RequiredModulus.AddDependency(BestScantling.DataContainer.RequiredNetModulus, "", "");
                            BestScantling.DataContainer.RequiredNetModulus.AddDependency(BestScantling.LoadSet.TotalLoad, "", "");
                            var c_s = new DataAttribute<double>(BestScantling.DataContainer.Cs.Value, "Permissible bending stress coefficient, Cs", "-");
                            var k3 = new DataAttribute<double>(StiffenerSection.K3.Value, "Coefficient, K3", "-");
                            BestScantling.DataContainer.RequiredNetModulus.AddDependency(c_s, "1-6-5/1.1.2", "");
                            BestScantling.DataContainer.RequiredNetModulus.AddDependency(k3, "2-1-3/2.3.2", "");
                            var n2 = 0.0;
                            if (LocalScantling.LoadMagnitudes != null && LocalScantling.LoadMagnitudes.Count > 1)
                            {
                                n2 = LocalScantling.LoadMagnitudes[1];
                            }
                            var n2_Da = new DataAttribute<double>(n2, "Number of load points, n2", "-");
                            k3.AddDependency(n2_Da, "1-4-6/Symbols", "");
                            k3.AddDependency(new DataAttribute<double>(LocalScantling.FloorSpacing, "Distance between floors,l", "m"), "1-4-6/Symbols", "");
                            double double_l_lp = 0.0;
                            if (LocalScantling.DistanceFromTopOfStructure != null && LocalScantling.DistanceFromTopOfStructure.Count > 1)
                            {
                                double_l_lp = LocalScantling.DistanceFromTopOfStructure[1];
                            }
                            k3.AddDependency(new DataAttribute<double>(double_l_lp, "Distance between outermost load point dunnages, llp", "m"), "1-4-6/Symbols", "");
                            if (c_s.Dependencies != null)
                            {
                                c_s.Dependencies.Clear();
                            }
                            c_s.AddDependency(BestScantling.DataContainer.BendingMomentFactor, "1-6-4/Table 1", "");
                            c_s.AddDependency(BestScantling.DataContainer.ShearForceFactor, "1-6-4/Table 1", "");
                            c_s.AddDependency(new DataAttribute<double>(BestScantling.DataContainer.CsMax.Value, "Maximum permissible bending stress coefficient, Cs_max", "-"), "1-6-4/Table 1", "");
                            GetMaterialPropertyValue(BestScantling, loadSet, LocalScantling);
                            c_s.AddDependency(BestScantling.MaterialProperties.YieldStressFactor, "1-6-2/1.1.1", "");
                            if (loadSet.LoadCondition.Type == EnumLoadingCondition.HeavyBallast || loadSet.LoadCondition.Type == EnumLoadingCondition.PartBallast
                                || loadSet.LoadCondition.Type == EnumLoadingCondition.PartCargo || loadSet.LoadCondition.Type == EnumLoadingCondition.NoCargo)
                            {
                                c_s.AddDependency(new DataAttribute<double>(material.YieldStrength.Value, "Specified minimum yield stress for plate, R_eH", "N/mm2"), "1-1-4/Table 3", "");
                            }
                            // Dynamic passes hand over the acceleration where the static path
                            // hands over the loading condition.
                            SetSelectedBestScantlingInLoadSet(BestScantling, loadSet, LocalScantling, acceleration, UpperHullGirder);
                        }
                    }
                    // Added once per non-None load case, after the linking, whether or not it ran.
                    SelectedScantling.IntermediateResults.Add(BestScantling);
                }
            }
        }
    }
}
