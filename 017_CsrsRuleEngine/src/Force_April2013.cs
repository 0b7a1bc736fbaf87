/*
 * Computes the forces that steel coil cargo and concentrated loads put on a stiffener's strake,
 * and writes them into a LoadSet as static Force1, dynamic Force2 and TotalForce, with their
 * descriptions, rule references and intermediate values. A static decision table, built once by
 * InitInternalForceDecTable, maps each ForceType to a delegate that resets formulas, tags
 * descriptions and calls the matching calculation on the Force passed in. Each CalculateForce
 * overload first stores the section, strake type, load calculation point, assessment type and
 * double-bottom height in the instance. It then picks one table entry from the strake type and the
 * load set's ForceFlag, and the dynamic overload also evaluates the load combination coefficients
 * beforehand. The hopper-side methods read that stored state, so their results depend on a
 * CalculateForce call having set it first, and their calculation errors are logged and not
 * rethrown.
 */
using System;
using System.Collections.Concurrent;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.NonRuleCalculationsModule;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Standard implementation of force calculations to support stiffener assessment - implements April 2013 rule amendments
    /// </summary>
    public class Force_April2013 : Force
    {
        #region Types & Delegates
        /// <summary>
        /// define delegate for common methods
        /// </summary>
        private delegate void ForceDelegate(
            Force force,
            LoadSet loadSet,
            Acceleration acceleration,
            EnumLoadCase loadCase,
            LoadCombinationFactor lcf,
            HullGirderLoads hullGirderLoads,
            CompartmentInformation compartment);
        #endregion

        #region Fields
        /// <summary>
        /// define decission table for FTable calculation in a concurrent way
        /// </summary>
        private static ConcurrentDecisionTable<ForceType, ForceDelegate> sm_ForceDecTable;
        #endregion

        #region Initializations

        /// <summary>
        /// Default constructor
        /// </summary>
        public Force_April2013()
            : base()
        {
        }

        /// <summary>
        /// Aggregate internal methods in decision table
        /// </summary>
        public override void InitInternalForceDecTable()
        {
            // The table is static and shared by every instance, so it is built only on the first
            // call; later calls find it non-null and leave the existing entries untouched.
            if (sm_ForceDecTable == null)
            {
                // Every entry shares the ForceDelegate signature so CalculateForce can invoke any
                // of them the same way; the static-only entries simply ignore the acceleration,
                // load case, coefficient and hull girder arguments.
                sm_ForceDecTable = new ConcurrentDecisionTable<ForceType, ForceDelegate>();

                //Static load only
                sm_ForceDecTable.TryAdd(ForceType.Static_S, (force, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment) =>
                {
                    //Reset intermediate values
                    loadSet.Force1.SetFormula(null);
                    // The label is appended only when absent, so evaluating the same load set
                    // again does not repeat it; CalculateForce usually appends it first, in which
                    // case this check finds it and does nothing.
                    if (!loadSet.TotalForce.Description.Contains(@"Fsc-ib"))
                    {
                        loadSet.TotalForce.Description = loadSet.TotalForce.Description + @" ,Fsc-ib";
                    }
                    // Force1 gets the inner-bottom wording only if it has none yet, which keeps
                    // the description stable across repeated calls.
                    if (!loadSet.Force1.Description.Contains(@"on the inner bottom"))
                    {
                        loadSet.Force1.Description = loadSet.Force1.Description + " on the inner bottom, Fsc-ib-s";
                    }
                    // Force1 has had its formula cleared above, so the static inner-bottom
                    // calculation starts from an empty formula rather than one left over from an
                    // earlier evaluation.
                    force.StaticCargoSteelForce_fscibs(loadSet);
                });

                //Static load only
                sm_ForceDecTable.TryAdd(ForceType.Static_H, (force, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment) =>
                {
                    //Reset intermediate values
                    loadSet.Force1.SetFormula(null);
                    // Hopper variant of the static entry: the same guard against duplicate labels,
                    // but with the Fsc-hs tag and the hopper static calculation.
                    if (!loadSet.TotalForce.Description.Contains(@"Fsc-hs"))
                    {
                        loadSet.TotalForce.Description = loadSet.TotalForce.Description + @" ,Fsc-hs";
                    }
                    force.StaticCargoSteelForce_fschss(loadSet);
                });

                //Combined static & Dynamic loads
                sm_ForceDecTable.TryAdd(ForceType.Static_D, (force, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment) =>
                {
                    //Reset intermediate values
                    loadSet.Force1.SetFormula(null);
                    // Both the static and the dynamic component are reset because the combined
                    // inner-bottom calculation fills both of them.
                    loadSet.Force2.SetFormula(null);
                    if (!loadSet.TotalForce.Description.Contains(@"Fsc-ib"))
                    {
                        loadSet.TotalForce.Description = loadSet.TotalForce.Description + @" ,Fsc-ib";
                    }
                    if (!loadSet.Force1.Description.Contains(@"on the inner bottom"))
                    {
                        loadSet.Force1.Description = loadSet.Force1.Description + " on the inner bottom, Fsc-ib-s";
                    }
                    // Force2 receives the dynamic inner-bottom tag, Fsc-ib-d, mirroring the static
                    // tag given to Force1.
                    if (!loadSet.Force2.Description.Contains(@"on the inner bottom"))
                    {
                        loadSet.Force2.Description = loadSet.Force2.Description + " on the inner bottom, Fsc-ib-d";
                    }
                    // Unlike the static entries, this one forwards the caller's acceleration, load
                    // case, coefficients and compartment, which the combined calculation needs for
                    // its dynamic part.
                    force.TotalCargoSteelForce_fscib(acceleration, loadSet, loadCase, lcf, compartment);
                });

                //Combined static & Dynamic loads
                sm_ForceDecTable.TryAdd(ForceType.Static_D_H, (force, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment) =>
                {
                    //Reset intermediate values
                    loadSet.Force1.SetFormula(null);
                    // Clears Force2 as well as Force1, since the combined hopper calculation sets
                    // Force1, Force2 and TotalForce.
                    loadSet.Force2.SetFormula(null);
                    if (!loadSet.TotalForce.Description.Contains(@"Fsc-hs"))
                    {
                        loadSet.TotalForce.Description = loadSet.TotalForce.Description + @" ,Fsc-hs";
                    }
                    // The hopper combined calculation uses only the acceleration and the load set;
                    // the load combination coefficients reach it through the instance coefficients
                    // set earlier by CalculateForce.
                    force.TotalCargoSteelForce_fschs(acceleration, loadSet);
                });

                //Concentrated force
                sm_ForceDecTable.TryAdd(ForceType.Concentrated, (force, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment) =>
                {
                    // A concentrated force is computed only for the ConcentratedForce assessment
                    // type; for any other assessment this entry changes nothing in the load set.
                    if (m_currentassessmentType == AssessmentType.ConcentratedForce)
                    {
                        //Reset intermediate values
                        loadSet.Force1.SetFormula(null);
                        // Here the total description is replaced outright rather than appended to,
                        // while the Force1 tag is appended on every call.
                        loadSet.TotalForce.Description = "Total force due to concentrated load";
                        loadSet.Force1.Description = loadSet.Force1.Description + " ,Fu-s";
                        // The current section ID comes from instance state set by CalculateForce,
                        // not from the delegate arguments.
                        force.ConcentratedLoads_fus(m_currentSectionID, loadSet);
                    }
                });

                //Combined static & Dynamic loads
                sm_ForceDecTable.TryAdd(ForceType.Static_Dynamic, (force, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment) =>
                {
                    // The only case skipped is a NormalStress assessment under the DomainPeak load
                    // scenario; for example, a NormalStress assessment under any other scenario
                    // still runs the calculation below.
                    if (!(AssessmentType.NormalStress == m_currentassessmentType && loadSet.LoadScenario.Value == EnumDesignLoadScenario.DomainPeak))
                    {
                        //Reset intermediate values
                        loadSet.Force1.SetFormula(null);
                        loadSet.Force2.SetFormula(null);
                        loadSet.TotalForce.Description = "Total force due to concentrated load";
                        loadSet.Force1.Description = loadSet.Force1.Description + " ,Fu-s";
                        loadSet.Force2.Description = loadSet.Force2.Description + " ,Fu-d";
                        // The section model is looked up from the stored section ID and passed to
                        // the dynamic concentrated formula together with the load calculation
                        // point's Z coordinate.
                        SectionModel sectionModel = LongModelinglModel.Instance.GetSection(m_currentSectionID);
                        force.ConcentratedLoads_fud
                            (acceleration, hullGirderLoads, loadSet, m_currentassessmentType, loadCase, loadSet.LoadScenario.Value, lcf, LoadCalculationPoint.Z.Value, sectionModel);
                    }
                });
            }
        }

        /// <summary>
        /// Calculate force implementation - read load connectivity data to link all loads together
        /// </summary>
        public override void CalculateForce(int sectionID, StrakeTypes strakeType, Point3D LCP, AssessmentType AssessmentType, LoadSet loadSet, CompartmentInformation compartment, HullGirderLoads hullGirderLoads)
        {
            // These fields must be set before any table entry runs, because the entries and the
            // calculation methods read them instead of taking them as arguments.
            m_memberType = strakeType;
            LoadCalculationPoint = LCP;
            m_currentassessmentType = AssessmentType;
            m_currentSectionID = sectionID;
            // The static overload receives no acceleration or coefficients from its caller, so it
            // resolves both from the Unity container and uses the Normal load case to satisfy the
            // delegate signature.
            var bindedAcceleration = UnityInitializer.Resolver.Resolve<Acceleration>();
            var bindedFlcLoadCase = EnumLoadCase.Normal;
            var bindedLcf = UnityInitializer.Resolver.Resolve<LoadCombinationFactor>();

            // The number of load points and the floor spacing are copied from the hull girder
            // loads into instance fields for later use by the calculation methods.
            m_noOfLoadPts_n2 = hullGirderLoads.NumberOfLoadPoints;
            m_distBetFloors = hullGirderLoads.DistanceBetFloors;

            // The double-bottom height of the current section is stored here; the hopper
            // calculation later uses it to place the coil centre of gravity.
            HeightOfDoubleBottom.Value = LongModelinglModel.Instance.GetSection(m_currentSectionID).Hdb.Value;

            // The branches are tested in order, so exactly one entry runs at most: an inner bottom
            // with Static_S wins, then a hopper or hopper sheer strake with Static_H, then any
            // strake with Concentrated; if none match, no force is calculated.
            if (m_memberType == StrakeTypes.InnerBottom && loadSet.ForceFlag.HasFlag(ForceType.Static_S) && sm_ForceDecTable.ContainsKey(ForceType.Static_S))
            {
                // ForceFlag1 records which force type produced Force1.
                loadSet.ForceFlag1.Value = ForceType.Static_S;
                if (!loadSet.Force1.Description.Contains(@"Fsc-ib-s"))
                {
                    loadSet.Force1.Description = loadSet.Force1.Description + " on the inner bottom, Fsc-ib-s ";
                }
                // If the total description does not yet say "due to steel coil cargo", the phrase
                // is added together with the label; otherwise only a missing label is added. For
                // example, "Total force" becomes "Total force due to steel coil cargo, Fsc-ib ".
                if (!loadSet.TotalForce.Description.Contains(@"due to steel coil cargo"))
                {
                    loadSet.TotalForce.Description = loadSet.TotalForce.Description + " due to steel coil cargo, Fsc-ib ";
                }
                else if (!loadSet.TotalForce.Description.Contains(@"Fsc-ib"))
                {
                    loadSet.TotalForce.Description = loadSet.TotalForce.Description + " , Fsc-ib ";
                }

                sm_ForceDecTable[ForceType.Static_S].Invoke(this, loadSet, bindedAcceleration, bindedFlcLoadCase, bindedLcf, hullGirderLoads, compartment);
            }
            else if ((m_memberType == StrakeTypes.Hopper || m_memberType == StrakeTypes.HopperSheerStrakePlating)
                            && loadSet.ForceFlag.HasFlag(ForceType.Static_H) && sm_ForceDecTable.ContainsKey(ForceType.Static_H))
            {
                // Hopper counterpart of the branch above, using the Fsc-hs labels and the Static_H
                // entry.
                loadSet.ForceFlag1.Value = ForceType.Static_H;
                if (!loadSet.Force1.Description.Contains(@"Fsc-hs-s"))
                {
                    loadSet.Force1.Description = loadSet.Force1.Description + " on the hopper, Fsc-hs-s ";
                }
                if (!loadSet.TotalForce.Description.Contains(@"due to steel coil cargo"))
                {
                    loadSet.TotalForce.Description = loadSet.TotalForce.Description + " due to steel coil cargo, Fsc-hs ";
                }
                else if (!loadSet.TotalForce.Description.Contains(@"Fsc-hs"))
                {
                    loadSet.TotalForce.Description = loadSet.TotalForce.Description + " , Fsc-hs ";
                }
                sm_ForceDecTable[ForceType.Static_H].Invoke(this, loadSet, bindedAcceleration, bindedFlcLoadCase, bindedLcf, hullGirderLoads, compartment);
            }
            //Concentrated force
            else if (loadSet.ForceFlag.HasFlag(ForceType.Concentrated) && sm_ForceDecTable.ContainsKey(ForceType.Concentrated))
            {
                // The concentrated entry is reached only when neither steel coil branch applied,
                // and inside it the assessment type decides whether anything is computed at all.
                sm_ForceDecTable[ForceType.Concentrated].Invoke(this, loadSet, bindedAcceleration, bindedFlcLoadCase, bindedLcf, hullGirderLoads, compartment);
            }

            // For a static-only load set the total equals the static component; for example,
            // Force1 = 120 gives TotalForce = 120, whichever branch ran, or none.
            if (loadSet.Id.Value == EnumLoadSetId.StaticOnly)
            {
                loadSet.TotalForce.Value = loadSet.Force1.Value;
            }

            //Show Static , Dynamic force
            CsrsFrameworkHelper.Log("\r\n *** Static-S scenario started****", EnumCategory.General, EnumPriority.Low);
            // These log lines run after every call, even when no branch matched, so they may
            // report values left over from an earlier calculation.
            CsrsFrameworkHelper.Log(string.Format("Static Force:{0}", loadSet.Force1.Value), EnumCategory.General, EnumPriority.Low);
            CsrsFrameworkHelper.Log(string.Format("Total Force:{0}", loadSet.TotalForce.Value), EnumCategory.General, EnumPriority.Low);
            CsrsFrameworkHelper.Log("\r\n*** Static-S scenario ended ****", EnumCategory.General, EnumPriority.Low);
        }

        /// <summary>
        /// Calculate force implementation - read load connectivity data to link all loads together
        /// </summary>
        public override void CalculateForce(int sectionID, StrakeTypes strakeType, Point3D LCP, AssessmentType currentAssessment, LoadSet loadSet, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads, CompartmentInformation compartment)
        {
            // XG is the longitudinal position of the load calculation point and L the rule length;
            // both are inputs to the load combination factor lookup below.
            double XG = LCP.X.Value;
            double L = PrincipleParticularsModel.Instance.RuleLength.Value;

            m_memberType = strakeType;
            LoadCalculationPoint = LCP;
            m_currentassessmentType = currentAssessment;
            m_currentSectionID = sectionID;
            m_noOfLoadPts_n2 = hullGirderLoads.NumberOfLoadPoints;
            m_distBetFloors = hullGirderLoads.DistanceBetFloors;
            HeightOfDoubleBottom.Value = LongModelinglModel.Instance.GetSection(m_currentSectionID).Hdb.Value;

            // The four coefficients are stored on the instance before dispatch, because
            // TotalCargoSteelForce_fschs reads CoefficientCyr, CoefficientCys, CoefficientCyg and
            // CoefficientCxg rather than taking them as parameters.
            CoefficientCyr = lcf.GetLCFValue(m_currentassessmentType, loadCase, EnumLCF.ACCYR, XG, acceleration.Ft.Value, L);
            CoefficientCys = lcf.GetLCFValue(m_currentassessmentType, loadCase, EnumLCF.ACCYS, XG, acceleration.Ft.Value, L);
            CoefficientCyg = lcf.GetLCFValue(m_currentassessmentType, loadCase, EnumLCF.ACCYG, XG, acceleration.Ft.Value, L);
            CoefficientCxg = lcf.GetLCFValue(m_currentassessmentType, loadCase, EnumLCF.ACCXG, XG, acceleration.Ft.Value, L);

            CsrsFrameworkHelper.Log(string.Format("\r\n*** For LoadCase:{0} Force calculation started ***\r\n", loadCase), EnumCategory.Info, EnumPriority.Low);

            // Same precedence as the static overload, but with the combined flags: an inner bottom
            // with Static_D first, then a hopper with Static_D_H, then Static_Dynamic for any
            // strake.
            if (m_memberType == StrakeTypes.InnerBottom && loadSet.ForceFlag.HasFlag(ForceType.Static_D) && sm_ForceDecTable.ContainsKey(ForceType.Static_D))
            {
                // The combined inner-bottom case labels Force1 as its static part, Static_S, and
                // Force2 as its dynamic part, Static_D.
                loadSet.ForceFlag1.Value = ForceType.Static_S;
                loadSet.ForceFlag2.Value = ForceType.Static_D;
                if (!loadSet.Force1.Description.Contains(@"Fsc-ib-s"))
                {
                    loadSet.Force1.Description = loadSet.Force1.Description + " on the inner bottom, Fsc-ib-s ";
                }
                if (!loadSet.Force2.Description.Contains(@"Fsc-ib-d"))
                {
                    loadSet.Force2.Description = loadSet.Force2.Description + " on the inner bottom, Fsc-ib-d ";
                }
                if (!loadSet.TotalForce.Description.Contains(@"due to steel coil cargo"))
                {
                    loadSet.TotalForce.Description = loadSet.TotalForce.Description + " due to steel coil cargo, Fsc-ib ";
                }
                else if (!loadSet.TotalForce.Description.Contains(@"Fsc-ib"))
                {
                    loadSet.TotalForce.Description = loadSet.TotalForce.Description + " , Fsc-ib ";
                }
                sm_ForceDecTable[ForceType.Static_D].Invoke(this, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment);
            }
            else if ((m_memberType == StrakeTypes.Hopper || m_memberType == StrakeTypes.HopperSheerStrakePlating) && loadSet.ForceFlag.HasFlag(ForceType.Static_D_H) && sm_ForceDecTable.ContainsKey(ForceType.Static_D_H))
            {
                // The hopper pair is Static_H for the static part in Force1 and Static_D_H for the
                // dynamic part in Force2.
                loadSet.ForceFlag1.Value = ForceType.Static_H;
                loadSet.ForceFlag2.Value = ForceType.Static_D_H;
                if (!loadSet.Force1.Description.Contains(@"Fsc-hs-s"))
                {
                    loadSet.Force1.Description = loadSet.Force1.Description + " on the hopper, Fsc-hs-s ";
                }
                if (!loadSet.Force2.Description.Contains(@"Fsc-hs-d"))
                {
                    loadSet.Force2.Description = loadSet.Force2.Description + " on the hopper, Fsc-hs-d ";
                }
                if (!loadSet.TotalForce.Description.Contains(@"due to steel coil cargo"))
                {
                    loadSet.TotalForce.Description = loadSet.TotalForce.Description + " due to steel coil cargo, Fsc-hs ";
                }
                else if (!loadSet.TotalForce.Description.Contains(@"Fsc-hs"))
                {
                    loadSet.TotalForce.Description = loadSet.TotalForce.Description + " , Fsc-hs ";
                }
                sm_ForceDecTable[ForceType.Static_D_H].Invoke(this, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment);
            }
            //Static & dynamic loads
            else if (loadSet.ForceFlag.HasFlag(ForceType.Static_Dynamic) && sm_ForceDecTable.ContainsKey(ForceType.Static_Dynamic))
            {
                // This route passes the caller's own acceleration, load case and coefficients,
                // unlike the static overload, which uses container-resolved ones.
                sm_ForceDecTable[ForceType.Static_Dynamic].Invoke(this, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment);
            }

            //Show Static , Dynamic force
            CsrsFrameworkHelper.Log(string.Format("\r\n Static Force:{0}", loadSet.Force1.Value), EnumCategory.Info, EnumPriority.Low);
            // Logged after dispatch whatever branch ran; when none ran, these show the load set's
            // existing values.
            CsrsFrameworkHelper.Log(string.Format("Dynamic Force:{0}", loadSet.Force2.Value), EnumCategory.Info, EnumPriority.Low);
            CsrsFrameworkHelper.Log(string.Format("Total Force:{0}", loadSet.TotalForce.Value), EnumCategory.Info, EnumPriority.Low);
            CsrsFrameworkHelper.Log(string.Format("\r\n*** For LoadCase:{0} Force calculation ended ***\r\n", loadCase), EnumCategory.Info, EnumPriority.Low);
        }

        /// <summary>
        /// Static load on the hopper side from steel coils. It uses the hold geometry of the
        /// current section and the load condition that matches the load set, and sets Force1 to
        /// zero when the strake is not a hopper type or the hold has no load conditions.
        /// </summary>
        public override void StaticCargoSteelForce_fschss(LoadSet loadSet)
        {
            double fschssFinalResult = 0.0;
            double bh_OmegaH = 0.0;
            double bh_Hhpl = 0.0;
            double bh_BIb = 0.0;
            try
            {
                // The same lookup serves two purposes: with false it returns the hold that carries
                // the load conditions, and with true it returns the rule definition that holds
                // B_H, h_HPL and B_IB.
                var bulkHeads = (Hold)m_nonRuleManaager.FrameSpaceInfo.GetHoldorCHBCRuleDefModel(m_currentSectionID, false);
                if (m_memberType == StrakeTypes.Hopper || m_memberType == StrakeTypes.HopperSheerStrakePlating)
                {
                    if (bulkHeads != null && bulkHeads.LoadConditions.Count > 0)
                    {
                        var bh_Set = (CHRuleDefine)m_nonRuleManaager.FrameSpaceInfo.GetHoldorCHBCRuleDefModel(m_currentSectionID, true);

                        if (bh_Set != null)
                        {
                            // If no rule definition is found, the three geometry values stay at
                            // 0.0 before being used for the angle.
                            bh_OmegaH = bh_Set.BH.Value;
                            bh_Hhpl = bh_Set.HHPL.Value;
                            bh_BIb = bh_Set.BIB.Value;
                            // Only mid-hold sections use the stored geometry directly; for any
                            // other section GetHoldInformation overwrites all three values through
                            // its out parameters.
                            if (!bh_Set.IsMidHold.Value)
                            {
                                //Re-calculate new value of new breadth of cargo hold and distance
                                GetHoldInformation(m_currentSectionID, out bh_OmegaH, out bh_BIb, out bh_Hhpl);
                            }
                        }

                        // The angle between the inner bottom and the hopper sloping plate is
                        // derived from h_HPL, B_H and B_IB and kept on the load set for the force
                        // formula and the report.
                        loadSet.SteelCoil.Thetah.Value = InternalLoadsFormula_July2012.CalcAngleBetweenInnerBottomPlateAndHopperSlopingPlate_thetah(bh_Hhpl, bh_OmegaH, bh_BIb);
                        // LoadSetIndex counts from 1, so the load set with index 2 reads the
                        // second load condition; the mass calculation stores its result in
                        // SteelCoil.Mass_HS_SC_mschs.
                        MassOfSteelCoilHopperSideOrInnerHull_Mschs(bulkHeads.LoadConditions[loadSet.LoadSetIndex - 1], loadSet);
                        fschssFinalResult = InternalLoadsFormula_April2013.CalcStaticLoadOnHopperSideDueToSteelCoils_fsc_hs_s(loadSet.SteelCoil.Thetah.Value, loadSet.SteelCoil.Mass_HS_SC_mschs.Value);
                    }
                }
                // Written outside the checks, so a non-hopper strake or a hold without conditions
                // yields a Force1 of 0.0.
                loadSet.Force1.Value = fschssFinalResult;
                CsrsFrameworkHelper.Log(string.Format("\r\n  fschss : {0}, mschs: {1}", fschssFinalResult, loadSet.SteelCoil.Mass_HS_SC_mschs.Value), EnumCategory.Info, EnumPriority.Low);
                if (Composite.IntermediateCalc)
                {
                    // The geometry behind the angle is attached only when intermediate
                    // calculations are enabled; these entries are appended and not cleared first.
                    loadSet.SteelCoil.Thetah.AddIntermediateCalc(new DataAttribute<double>(bh_OmegaH, "Breadth of considered cargo hold, B_H", "m"), "1-4-6/Symbols", "");
                    loadSet.SteelCoil.Thetah.AddIntermediateCalc(new DataAttribute<double>(bh_Hhpl, "Vertical distance, h_HPL", "m"), "1-4-6/Symbols", "");
                    loadSet.SteelCoil.Thetah.AddIntermediateCalc(new DataAttribute<double>(bh_BIb, "Breadth of inner bottom, B_IB", "m"), "1-4-6/Symbols", "");
                }

                if (Composite.IntermediateCalc)
                {
                    loadSet.TotalForce.Reference = "1-4-6/4.2.2";
                    loadSet.Force1.Reference = "1-4-6/4.3.2";

                    // The total's intermediate list is cleared before Force1 is added, so a
                    // repeated calculation does not stack a second copy of the static component.
                    if (loadSet.TotalForce.IntermediateCalculations != null)
                        loadSet.TotalForce.IntermediateCalculations.Clear();

                    loadSet.TotalForce.AddIntermediateCalc(loadSet.Force1, "1-4-6/4.3.1", "");
                    loadSet.Force1.AddIntermediateCalc(loadSet.SteelCoil.Mass_HS_SC_mschs, "1-4-6/4.3.2", "");
                    loadSet.Force1.AddIntermediateCalc(loadSet.SteelCoil.Thetah, "1-4-6/Symbols", "");
                    // Gravity is recorded as an intermediate value alongside the mass and angle
                    // that feed the static formula.
                    loadSet.Force1.AddIntermediateCalc(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                }
            }

            catch (Exception ex)
            {
                // Errors are logged and swallowed; if the failure happens before Force1 is
                // assigned, Force1 keeps whatever value it had before.
                CsrsFrameworkHelper.Log("Fschss force calculation error", ex, EnumCategory.Error, EnumPriority.High);
            }
        }

        /// <summary>
        /// Combined static and dynamic steel coil load on the hopper side. It writes Force1 as the
        /// static part, Force2 as the dynamic part and TotalForce as their combination, and relies
        /// on CalculateForce having set the load point, the double-bottom height and the four load
        /// combination coefficients.
        /// </summary>
        public override void TotalCargoSteelForce_fschs(Acceleration acceleration, LoadSet loadset)
        {
            double numberOfTiers = 0.0;
            double coilDiameter = 0.0;
            double fschsFinalResult = 0.0;
            double R = 0.0;
            double theta = 0.0;
            double fschsdFinalResult = 0.0;
            double bh_OmegaH = 0.0;
            double bh_BIb = 0.0;
            double bh_Hhpl = 0.0;

            R = acceleration.R.Value;
            theta = acceleration.Theta.Value;
            // Epsilon is +1 on the side where Y is zero or positive and -1 otherwise; for example,
            // Y = -3.2 gives -1 and Y = 0 gives +1.
            loadset.SteelCoil.Epcelon.Value = (LoadCalculationPoint.Y.Value >= 0.0) ? 1.0 : -1.0;

            try
            {
                if (m_memberType == StrakeTypes.Hopper || m_memberType == StrakeTypes.HopperSheerStrakePlating)
                {
                    // Geometry is read as in StaticCargoSteelForce_fschss: it defaults to 0.0 when
                    // there is no rule definition, and for non-mid-hold sections it is recomputed.
                    var bh_Set = (CHRuleDefine)m_nonRuleManaager.FrameSpaceInfo.GetHoldorCHBCRuleDefModel(m_currentSectionID, true);

                    if (bh_Set != null)
                    {
                        bh_OmegaH = bh_Set.BH.Value;
                        bh_Hhpl = bh_Set.HHPL.Value;
                        bh_BIb = bh_Set.BIB.Value;

                        if (!bh_Set.IsMidHold.Value)
                        {
                            GetHoldInformation(m_currentSectionID, out bh_OmegaH, out bh_BIb, out bh_Hhpl);
                        }
                    }
                    // The transverse centre of gravity of the coils depends on the side sign and
                    // the hold breadth B_H.
                    loadset.SteelCoil.Ygsc.Value = InternalLoadsFormula_July2012.CalcCOGinTransverPos_ygsc(loadset.SteelCoil.Epcelon.Value, bh_OmegaH);
                    loadset.SteelCoil.Thetah.Value = InternalLoadsFormula_July2012.CalcAngleBetweenInnerBottomPlateAndHopperSlopingPlate_thetah(bh_Hhpl, bh_OmegaH, bh_BIb);
                    if (Composite.IntermediateCalc)
                    {
                        loadset.SteelCoil.Thetah.AddIntermediateCalc(new DataAttribute<double>(bh_OmegaH, "Breadth of considered cargo hold, B_H", "m"), "1-4-6/Symbols", "");
                        loadset.SteelCoil.Thetah.AddIntermediateCalc(new DataAttribute<double>(bh_Hhpl, "Vertical distance, h_HPL", "m"), "1-4-6/Symbols", "");
                        loadset.SteelCoil.Thetah.AddIntermediateCalc(new DataAttribute<double>(bh_BIb, "Breadth of inner bottom, B_IB", "m"), "1-4-6/Symbols", "");
                    }

                    // The hold is fetched only after the geometry is set, and the force
                    // calculation below runs only when it has at least one load condition.
                    var bulkHeads = (Hold)m_nonRuleManaager.FrameSpaceInfo.GetHoldorCHBCRuleDefModel(m_currentSectionID, false);
                    if (bulkHeads != null && bulkHeads.LoadConditions.Count > 0)
                    {
                        var loadCaseForSteelCoil = bulkHeads.LoadConditions[loadset.LoadSetIndex - 1];
                        // The tier count is converted to double so that it can enter the vertical
                        // centre-of-gravity formula along with the double-bottom height and the
                        // coil diameter.
                        numberOfTiers = Convert.ToDouble(loadCaseForSteelCoil.SCTiers);
                        coilDiameter = loadCaseForSteelCoil.SCDiameter.Value;
                        loadset.SteelCoil.Zgsc.Value = InternalLoadsFormula_July2012.CalcCOGinVerticalPos_zgsc(HeightOfDoubleBottom.Value, numberOfTiers, coilDiameter);
                        // The tangential roll acceleration needs both coordinates of the centre of
                        // gravity, so it is computed only after ygsc and zgsc are available.
                        loadset.SteelCoil.AR.Value = InternalLoadsFormula_July2012.CalcTangentialRollAcceleration_ar(theta, acceleration.Ttheta.Value, loadset.SteelCoil.Ygsc.Value, R, loadset.SteelCoil.Zgsc.Value);
                        MassOfSteelCoilHopperSideOrInnerHull_Mschs(loadCaseForSteelCoil, loadset);
                        // The static part is computed first because the total formula takes Force1
                        // as one of its inputs.
                        loadset.Force1.Value = InternalLoadsFormula_April2013.CalcStaticLoadOnHopperSideDueToSteelCoils_fsc_hs_s(loadset.SteelCoil.Thetah.Value, loadset.SteelCoil.Mass_HS_SC_mschs.Value);
                        // The dynamic part combines the coil mass, roll terms and sway
                        // acceleration, weighted by the Cyr and Cys coefficients stored by
                        // CalculateForce.
                        fschsdFinalResult = InternalLoadsFormula_July2012.CalcDynamicLoadOnHopperSideDueToSteelCoils_fsc_hs_d(loadset.SteelCoil.Epcelon.Value, loadset.SteelCoil.Mass_HS_SC_mschs.Value, CoefficientCyr,
                                                loadset.SteelCoil.AR.Value, loadset.SteelCoil.Ygsc.Value, R,
                                                loadset.SteelCoil.Zgsc.Value, loadset.SteelCoil.Thetah.Value, CoefficientCys,
                                                acceleration.Asway.Value);
                        // The total combines the static and dynamic parts using the angle, the
                        // side sign, the Cyg and Cxg coefficients and the pitch and roll angles.
                        fschsFinalResult = InternalLoadsFormula_April2013.CalcTotalLoadDueToSteelCoilCargoesOnHopperSide_fsc_hs(loadset.SteelCoil.Thetah.Value, loadset.SteelCoil.Epcelon.Value, CoefficientCyg, theta,
                                                CoefficientCxg, acceleration.Phi.Value, loadset.Force1.Value, fschsdFinalResult);
                        if (Composite.IntermediateCalc)
                        {
                            loadset.SteelCoil.Zgsc.AddIntermediateCalc(HeightOfDoubleBottom, "1-4-6/Symbols", "");
                            loadset.SteelCoil.Zgsc.AddIntermediateCalc(loadCaseForSteelCoil.SCTiers, "1-4-6/Symbols", "");
                            loadset.SteelCoil.Zgsc.AddIntermediateCalc(loadCaseForSteelCoil.SCDiameter, "1-4-6/Symbols", "");
                        }
                    }
                }

                // Both are assigned outside the branches, so when the strake is not a hopper or
                // there are no load conditions, Force2 and TotalForce become 0.0 while Force1 is
                // left unchanged.
                loadset.Force2.Value = fschsdFinalResult;
                loadset.TotalForce.Value = fschsFinalResult;
                CsrsFrameworkHelper.Log(string.Format("\r\n  Bh : {0}, BIb : {1}, Hhpl : {2}, epcelon : {3}, ygsc : {4}, zgsc : {5}, phi : {6}, theta : {7}, Ttheta : {8}, asway : {9}, R : {10}, aR : {11}, thetah : {12}  " + "\r\n",
                   bh_OmegaH, bh_BIb, bh_Hhpl,
                   loadset.SteelCoil.Epcelon.Value, loadset.SteelCoil.Ygsc.Value, loadset.SteelCoil.Zgsc.Value,
                   acceleration.Phi.Value, acceleration.Theta.Value, acceleration.Ttheta.Value,
                   acceleration.Asway.Value, acceleration.R.Value,
                   loadset.SteelCoil.AR.Value, loadset.SteelCoil.Thetah.Value), EnumCategory.Info, EnumPriority.Low);
                CsrsFrameworkHelper.Log(string.Format("\r\n  fschsd : {0}, fschs : {1}", fschsdFinalResult, fschsFinalResult), EnumCategory.Info, EnumPriority.Low);
            }

            catch (Exception ex)
            {
                // Failures are logged without rethrowing, so the load set can be left with some
                // values updated and others not.
                CsrsFrameworkHelper.Log("Fschs force calculation error", ex, EnumCategory.Error, EnumPriority.High);
            }
        }
        #endregion
    }
}
