using System;
using System.Collections.Concurrent;
using Csrs.Common;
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
            // The table is static and shared by every instance, so it is built once. Two threads
            // can both see null here and each create a table, and the later assignment wins; the
            // entries are the same either way.
            if (sm_ForceDecTable == null)
            {
                sm_ForceDecTable = ConcurrentDecisionTable<ForceType, ForceDelegate>.Create();

                //Static load only
                sm_ForceDecTable.TryAdd(ForceType.Static_S, (force, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment) =>
                {
                    //Reset intermediate values
                    loadSet.Force1.IntermediateValues = null;
                    // Each Contains check stops the suffix being added twice when the same load
                    // set passes through this entry more than once.
                    if (!loadSet.TotalForce.Description.Contains(@"Fsc-ib"))
                    {
                        loadSet.TotalForce.Description = loadSet.TotalForce.Description + @" ,Fsc-ib";
                    }
                    if (!loadSet.Force1.Description.Contains(@"on the inner bottom"))
                    {
                        loadSet.Force1.Description = loadSet.Force1.Description + " on the inner bottom, Fsc-ib-s";
                    }
                    loadSet.AssignCalcSteps4(new FschsLogManager());
                    force.CalculateStatic_Fs(loadSet);
                });

                //Static load only
                sm_ForceDecTable.TryAdd(ForceType.Static_H, (force, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment) =>
                {
                    //Reset intermediate values
                    loadSet.Force1.IntermediateValues = null;
                    if (!loadSet.TotalForce.Description.Contains(@"Fsc-hs"))
                    {
                        loadSet.TotalForce.Description = loadSet.TotalForce.Description + @" ,Fsc-hs";
                    }
                    loadSet.AssignCalcSteps4(new FschsLogManager());
                    force.CalculateStatic_Fsc(loadSet);
                });

                //Combined static & Dynamic loads
                sm_ForceDecTable.TryAdd(ForceType.Static_D, (force, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment) =>
                {
                    //Reset intermediate values
                    loadSet.Force1.IntermediateValues = null;
                    loadSet.Force2.IntermediateValues = null;
                    if (!loadSet.TotalForce.Description.Contains(@"Fsc-ib"))
                    {
                        loadSet.TotalForce.Description = loadSet.TotalForce.Description + @" ,Fsc-ib";
                    }
                    if (!loadSet.Force1.Description.Contains(@"on the inner bottom"))
                    {
                        loadSet.Force1.Description = loadSet.Force1.Description + " on the inner bottom, Fsc-ib-s";
                    }
                    if (!loadSet.Force2.Description.Contains(@"on the inner bottom"))
                    {
                        loadSet.Force2.Description = loadSet.Force2.Description + " on the inner bottom, Fsc-ib-d";
                    }
                    loadSet.AssignCalcSteps4(new FschsLogManager());
                    force.CalculateStaticDynamic_1(acceleration, loadSet, loadCase, lcf, compartment);
                });

                //Combined static & Dynamic loads
                sm_ForceDecTable.TryAdd(ForceType.Static_D_H, (force, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment) =>
                {
                    //Reset intermediate values
                    loadSet.Force1.IntermediateValues = null;
                    loadSet.Force2.IntermediateValues = null;
                    if (!loadSet.TotalForce.Description.Contains(@"Fsc-hs"))
                    {
                        loadSet.TotalForce.Description = loadSet.TotalForce.Description + @" ,Fsc-hs";
                    }
                    loadSet.AssignCalcSteps4(new FschsLogManager());
                    force.CalculateStaticDynamic_2(acceleration, loadSet);
                });

                //Concentrated force
                sm_ForceDecTable.TryAdd(ForceType.Concentrated, (force, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment) =>
                {
                    // This entry only calculates when the current assessment is ConcentratedForce.
                    // For any other assessment it does nothing, and Fsc, Fsc_s and Fsc_d keep
                    // their earlier values.
                    if (m_currentassessmentType == AssessmentType.ConcentratedForce)
                    {
                        //Reset intermediate values
                        loadSet.Force1.IntermediateValues = null;
                        loadSet.TotalForce.Description = "Total force due to concentrated load";
                        // Unlike the other entries, this suffix is appended without a Contains
                        // check, so every call adds another " ,Fu-s".
                        loadSet.Force1.Description = loadSet.Force1.Description + " ,Fu-s";
                        force.CalculateConcentrated(m_currentSectionID, loadSet);
                    }
                });

                //Combined static & Dynamic loads
                sm_ForceDecTable.TryAdd(ForceType.Static_Dynamic, (force, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment) =>
                {
                    // This is skipped only for a NormalStress assessment in the DomainPeak
                    // scenario; every other combination of assessment and scenario goes on to
                    // calculate.
                    if (!(AssessmentType.NormalStress == m_currentassessmentType && loadSet.LoadSetInfo.DesignLoadScenario == EnumDesignLoadScenario.DomainPeak))
                    {
                        //Reset intermediate values
                        loadSet.Force1.IntermediateValues = null;
                        loadSet.Force2.IntermediateValues = null;
                        loadSet.TotalForce.Description = "Total force due to concentrated load";
                        // The Fu-s and Fu-d suffixes are appended on every call with no Contains
                        // check, so repeated calls on the same load set lengthen the text each
                        // time.
                        loadSet.Force1.Description = loadSet.Force1.Description + " ,Fu-s";
                        loadSet.Force2.Description = loadSet.Force2.Description + " ,Fu-d";
                        SectionModel sectionModel = m_SectionService.ReadSection(m_currentSectionID);
                        force.CalculateStaticDynamic_3
                            (acceleration, hullGirderLoads, loadSet, m_currentassessmentType, loadCase, loadSet.LoadSetInfo.DesignLoadScenario, lcf, Core.CastTo<double>(LoadCalculationPoint.Z), sectionModel);
                    }
                });
            }
        }

        /// <summary>
        /// Calculate force implementation - read load connectivity data to link all loads together
        /// </summary>
        public override void CalculateForce(int sectionID, StrakeTypes strakeType, Point3D LCP, AssessmentType AssessmentType, LoadSet loadSet, CompartmentInformation compartment, HullGirderLoads hullGirderLoads)
        {
            m_memberType = strakeType;
            LoadCalculationPoint = LCP;
            m_currentassessmentType = AssessmentType;
            m_currentSectionID = sectionID;
            // This overload has no acceleration, load case or combination factor passed in, so the
            // acceleration and factor are resolved from the Unity container and the load case is
            // fixed at Normal.
            var bindedAcceleration = m_ModelerServices.GetUnityContainer().Resolve<Acceleration>();
            var bindedFlcLoadCase = EnumLoadCase.Normal;
            var bindedLcf = m_ModelerServices.GetUnityContainer().Resolve<LoadCombinationFactor>();

            m_noOfLoadPts_n2 = hullGirderLoads.NumberOfLoadPts;
            m_distBetFloors = hullGirderLoads.DistanceBetweenLoadPts;

            // Tdb is read for each call from the current section, so the double bottom height
            // always matches the section being assessed.
            HeightOfDoubleBottom.Value = Core.CastTo<double>(m_SectionService.ReadSection(m_currentSectionID).Tdb);

            // Branch order sets the priority. Inner bottom plating with a Static_S flag comes
            // first, hopper plating with Static_H comes next, and any other strake falls to the
            // concentrated check. Only one entry runs per call even if LoadSetID carries several
            // flags.
            if (m_memberType == StrakeTypes.InnerBottomPlating && loadSet.ForceFlag.HasFlag(ForceType.Static_S) && sm_ForceDecTable.ContainsKey(ForceType.Static_S))
            {
                loadSet.StaticLoad.SetForceType(ForceType.Static_S);
                if (!loadSet.Force1.Description.Contains(@"Fsc-ib-s"))
                {
                    loadSet.Force1.Description = loadSet.Force1.Description + " on the inner bottom, Fsc-ib-s ";
                }
                // If the text already says "due to steel coil cargo", only the short " , Fsc-ib"
                // tag is added, and only when it is missing. Otherwise the full phrase is appended
                // once.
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
            else if ((m_memberType == StrakeTypes.HopperPlating || m_memberType == StrakeTypes.HopperSheerStrakePlating)
                            && loadSet.ForceFlag.HasFlag(ForceType.Static_H) && sm_ForceDecTable.ContainsKey(ForceType.Static_H))
            {
                loadSet.StaticLoad.SetForceType(ForceType.Static_H);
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
                sm_ForceDecTable[ForceType.Concentrated].Invoke(this, loadSet, bindedAcceleration, bindedFlcLoadCase, bindedLcf, hullGirderLoads, compartment);
            }

            // For static-only load sets, the total force is set equal to the static part after the
            // table entry has run, whatever the entry left in Fsc.
            if (loadSet.LoadSetDefinition.LoadSetId == EnumLoadSetId.StaticOnly)
            {
                loadSet.TotalForce.Value = Core.CastTo<double>(loadSet.Force1);
            }

            //Show Static , Dynamic force
            LogEngine.Log("\r\n *** Static-S scenario started****", EnumCategory.General);
            LogEngine.Log(string.Format("Static Force:{0}", Core.CastTo<double>(loadSet.Force1)), EnumCategory.General);
            LogEngine.Log(string.Format("Total Force:{0}", Core.CastTo<double>(loadSet.TotalForce)), EnumCategory.General);
            LogEngine.Log("\r\n*** Static-S scenario ended ****", EnumCategory.General);
        }

        /// <summary>
        /// Calculate force implementation - read load connectivity data to link all loads together
        /// </summary>
        public override void CalculateForce(int sectionID, StrakeTypes strakeType, Point3D LCP, AssessmentType currentAssessment, LoadSet loadSet, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads, CompartmentInformation compartment)
        {
            // The second-order coefficients are worked out before the dispatch, because the steel
            // coil dynamic terms read them from the Coefficient properties instead of taking them
            // as arguments.
            double z = Core.CastTo<double>(LCP.Z);
            double z_zcf = Core.CastTo<double>(ShipContext.Current.Zcf);

            m_memberType = strakeType;
            LoadCalculationPoint = LCP;
            m_currentassessmentType = currentAssessment;
            m_currentSectionID = sectionID;
            m_noOfLoadPts_n2 = hullGirderLoads.NumberOfLoadPts;
            m_distBetFloors = hullGirderLoads.DistanceBetweenLoadPts;
            HeightOfDoubleBottom.Value = Core.CastTo<double>(m_SectionService.ReadSection(m_currentSectionID).Tdb);

            CoefficientCyr = SmLfH.GetSecondOrderAcceleration(lcf, m_currentassessmentType, loadCase, EnumLCF.CYR, z, Core.CastTo<double>(acceleration.Vertical), z_zcf);
            CoefficientCys = SmLfH.GetSecondOrderAcceleration(lcf, m_currentassessmentType, loadCase, EnumLCF.CYS, z, Core.CastTo<double>(acceleration.Vertical), z_zcf);
            CoefficientCyg = SmLfH.GetSecondOrderAcceleration(lcf, m_currentassessmentType, loadCase, EnumLCF.CYG, z, Core.CastTo<double>(acceleration.Vertical), z_zcf);
            CoefficientCxg = SmLfH.GetSecondOrderAcceleration(lcf, m_currentassessmentType, loadCase, EnumLCF.CXG, z, Core.CastTo<double>(acceleration.Vertical), z_zcf);

            LogEngine.Log(string.Format("\r\n*** For LoadCase:{0} Force calculation started ***\r\n", loadCase));

            // The inner bottom branch flags the static part as Static_S and the dynamic part as
            // Static_D. The hopper branch below does the same with Static_H and Static_D_H.
            if (m_memberType == StrakeTypes.InnerBottomPlating && loadSet.ForceFlag.HasFlag(ForceType.Static_D) && sm_ForceDecTable.ContainsKey(ForceType.Static_D))
            {
                loadSet.StaticLoad.SetForceType(ForceType.Static_S);
                loadSet.DynamicLoad.SetForceType(ForceType.Static_D);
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
            else if ((m_memberType == StrakeTypes.HopperPlating || m_memberType == StrakeTypes.HopperSheerStrakePlating) && loadSet.ForceFlag.HasFlag(ForceType.Static_D_H) && sm_ForceDecTable.ContainsKey(ForceType.Static_D_H))
            {
                loadSet.StaticLoad.SetForceType(ForceType.Static_H);
                loadSet.DynamicLoad.SetForceType(ForceType.Static_D_H);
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
                sm_ForceDecTable[ForceType.Static_Dynamic].Invoke(this, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment);
            }

            //Show Static , Dynamic force
            LogEngine.Log(string.Format("\r\n Static Force:{0}", Core.CastTo<double>(loadSet.Force1)));
            LogEngine.Log(string.Format("Dynamic Force:{0}", Core.CastTo<double>(loadSet.Force2)));
            LogEngine.Log(string.Format("Total Force:{0}", Core.CastTo<double>(loadSet.TotalForce)));
            LogEngine.Log(string.Format("\r\n*** For LoadCase:{0} Force calculation ended ***\r\n", loadCase));
        }

        public override void StaticCargoSteelForce_fschss(LoadSet loadSet)
        {
            // The result starts at zero, so when the strake is not hopper plating, or there is no
            // longitudinal bulkhead at the section, Fsc_s is set to 0.
            double fschssFinalResult = 0.0;
            double bh_OmegaH = 0.0;
            double bh_Hhpl = 0.0;
            double bh_BIb = 0.0;
            try
            {
                var bulkHeads = (Hold)m_nonRuleManaager.HoldRules.GetBulkHeadOnCalculationPoint(m_currentSectionID, false);
                if (m_memberType == StrakeTypes.HopperPlating || m_memberType == StrakeTypes.HopperSheerStrakePlating)
                {
                    if (bulkHeads != null && bulkHeads.Longi_BulkHead.Count > 0)
                    {
                        var bh_Set = (CHRuleDefine)m_nonRuleManaager.HoldRules.GetBulkHeadOnCalculationPoint(m_currentSectionID, true);

                        if (bh_Set != null)
                        {
                            bh_OmegaH = Core.CastTo<double>(bh_Set.OmegaH);
                            bh_Hhpl = Core.CastTo<double>(bh_Set.Hhpl);
                            bh_BIb = Core.CastTo<double>(bh_Set.BIb);
                            // When the stored breadths and distance are not flagged as equal, the
                            // out parameters overwrite the three values just read from bh_Set.
                            if (!Core.CastTo<bool>(bh_Set.IsBh_bh_BIb_bh_HhplEqual))
                            {
                                //Re-calculate new value of new breadth of cargo hold and distance
                                GetLongitudinalBulkHeadDecidedValue(m_currentSectionID, out bh_OmegaH, out bh_BIb, out bh_Hhpl);
                            }
                        }

                        loadSet.SteelCoil.ThetaH.Value = CoefFsc.GetThetaH(bh_Hhpl, bh_OmegaH, bh_BIb);
                        // Longi_BulkHead is indexed by LoadSetIndex - 1, so LoadSetIndex must be
                        // 1-based and within the list; an out-of-range index throws, is caught
                        // below, and Fsc_s is not assigned.
                        SetSteelCoilLoadCase(bulkHeads.Longi_BulkHead[loadSet.LoadSetIndex - 1], loadSet);
                        fschssFinalResult = CoefFsc.GetFschss(Core.CastTo<double>(loadSet.SteelCoil.ThetaH), Core.CastTo<double>(loadSet.SteelCoil.Mschs));
                    }
                }
                loadSet.Force1.Value = fschssFinalResult;
                LogEngine.Log(string.Format("\r\n  fschss : {0}, mschs: {1}", fschssFinalResult, Core.CastTo<double>(loadSet.SteelCoil.Mschs)));
                // The intermediate values only record inputs for the report. They run after the
                // value is assigned, so they never change the result.
                if (Composite.IntermediateCalc)
                {
                    loadSet.SteelCoil.ThetaH.AddIntermediateValue(new IntermediateValue(bh_OmegaH, "Breadth of considered cargo hold, B_H", "m"), "1-4-6/Symbols", "");
                    loadSet.SteelCoil.ThetaH.AddIntermediateValue(new IntermediateValue(bh_Hhpl, "Vertical distance, h_HPL", "m"), "1-4-6/Symbols", "");
                    loadSet.SteelCoil.ThetaH.AddIntermediateValue(new IntermediateValue(bh_BIb, "Breadth of inner bottom, B_IB", "m"), "1-4-6/Symbols", "");
                }

                if (Composite.IntermediateCalc)
                {
                    loadSet.TotalForce.Reference = "1-4-6/4.2.2";
                    loadSet.Force1.Reference = "1-4-6/4.3.2";

                    // Fsc's intermediate list is cleared before it is filled again, so repeated
                    // calls do not pile up duplicate entries. Fsc_s is not cleared here; the table
                    // entries clear it before calling.
                    if (loadSet.TotalForce.IntermediateValues != null)
                        loadSet.TotalForce.IntermediateValues.Clear();

                    loadSet.TotalForce.AddIntermediateValue(loadSet.Force1, "1-4-6/4.3.1", "");
                    loadSet.Force1.AddIntermediateValue(loadSet.SteelCoil.Mschs, "1-4-6/4.3.2", "");
                    loadSet.Force1.AddIntermediateValue(loadSet.SteelCoil.ThetaH, "1-4-6/Symbols", "");
                    loadSet.Force1.AddIntermediateValue(new IntermediateValue(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                }
            }

            catch (Exception ex)
            {
                LogEngine.Log("Fschss force calculation error", ex, EnumCategory.Error);
            }
        }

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

            R = Core.CastTo<double>(acceleration.R);
            theta = Core.CastTo<double>(acceleration.Theta);
            // Epsilon is +1 when the load calculation point has Y >= 0, including Y = 0, and -1
            // when Y is negative. For example, Y = -3.2 gives -1. The sign follows into Ygsc,
            // Fschsd and Fschs.
            loadset.SteelCoil.Epsilon.Value = (Core.CastTo<double>(LoadCalculationPoint.Y) >= 0.0) ? 1.0 : -1.0;

            try
            {
                if (m_memberType == StrakeTypes.HopperPlating || m_memberType == StrakeTypes.HopperSheerStrakePlating)
                {
                    // When bh_Set is null, B_H, h_HPL and B_IB stay at 0.0 and are still passed
                    // into Ygsc and ThetaH.
                    var bh_Set = (CHRuleDefine)m_nonRuleManaager.HoldRules.GetBulkHeadOnCalculationPoint(m_currentSectionID, true);

                    if (bh_Set != null)
                    {
                        bh_OmegaH = Core.CastTo<double>(bh_Set.OmegaH);
                        bh_Hhpl = Core.CastTo<double>(bh_Set.Hhpl);
                        bh_BIb = Core.CastTo<double>(bh_Set.BIb);

                        if (!Core.CastTo<bool>(bh_Set.IsBh_bh_BIb_bh_HhplEqual))
                        {
                            GetLongitudinalBulkHeadDecidedValue(m_currentSectionID, out bh_OmegaH, out bh_BIb, out bh_Hhpl);
                        }
                    }
                    loadset.SteelCoil.Ygsc.Value = CoefFsc.GetYgsc(Core.CastTo<double>(loadset.SteelCoil.Epsilon), bh_OmegaH);
                    loadset.SteelCoil.ThetaH.Value = CoefFsc.GetThetaH(bh_Hhpl, bh_OmegaH, bh_BIb);
                    if (Composite.IntermediateCalc)
                    {
                        loadset.SteelCoil.ThetaH.AddIntermediateValue(new IntermediateValue(bh_OmegaH, "Breadth of considered cargo hold, B_H", "m"), "1-4-6/Symbols", "");
                        loadset.SteelCoil.ThetaH.AddIntermediateValue(new IntermediateValue(bh_Hhpl, "Vertical distance, h_HPL", "m"), "1-4-6/Symbols", "");
                        loadset.SteelCoil.ThetaH.AddIntermediateValue(new IntermediateValue(bh_BIb, "Breadth of inner bottom, B_IB", "m"), "1-4-6/Symbols", "");
                    }

                    var bulkHeads = (Hold)m_nonRuleManaager.HoldRules.GetBulkHeadOnCalculationPoint(m_currentSectionID, false);
                    if (bulkHeads != null && bulkHeads.Longi_BulkHead.Count > 0)
                    {
                        var loadCaseForSteelCoil = bulkHeads.Longi_BulkHead[loadset.LoadSetIndex - 1];
                        // Longi_BulkHead is indexed by LoadSetIndex - 1, so LoadSetIndex is taken
                        // as 1-based; an index of 0 or one past the list count throws, the catch
                        // below logs it, and Fsc_s, Fsc_d and Fsc keep whatever values they held
                        // before this call.
                        numberOfTiers = Convert.ToDouble(loadCaseForSteelCoil.NumberOfTiers);
                        coilDiameter = Core.CastTo<double>(loadCaseForSteelCoil.CoilDiameter);
                        loadset.SteelCoil.Zgsc.Value = CoefFsc.GetZgsc(Core.CastTo<double>(HeightOfDoubleBottom), numberOfTiers, coilDiameter);
                        loadset.SteelCoil.RollAcceleration.Value = CoefFsc.GetRollAcceleration(theta, Core.CastTo<double>(acceleration.Ttheta), Core.CastTo<double>(loadset.SteelCoil.Ygsc), R, Core.CastTo<double>(loadset.SteelCoil.Zgsc));
                        SetSteelCoilLoadCase(loadCaseForSteelCoil, loadset);
                        // The static part is stored before Fschs is computed, because GetFschs
                        // reads it back from loadset.Fsc_s.
                        loadset.Force1.Value = CoefFsc.GetFschss(Core.CastTo<double>(loadset.SteelCoil.ThetaH), Core.CastTo<double>(loadset.SteelCoil.Mschs));
                        // The dynamic result has to be ready before the total, since it is passed
                        // into GetFschs.
                        fschsdFinalResult = CoefFsc.GetFschsd(Core.CastTo<double>(loadset.SteelCoil.Epsilon), Core.CastTo<double>(loadset.SteelCoil.Mschs), CoefficientCyr,
                                                Core.CastTo<double>(loadset.SteelCoil.RollAcceleration), Core.CastTo<double>(loadset.SteelCoil.Ygsc), R,
                                                Core.CastTo<double>(loadset.SteelCoil.Zgsc), Core.CastTo<double>(loadset.SteelCoil.ThetaH), CoefficientCys,
                                                Core.CastTo<double>(acceleration.Asway));
                        fschsFinalResult = CoefFsc.GetFschs(Core.CastTo<double>(loadset.SteelCoil.ThetaH), Core.CastTo<double>(loadset.SteelCoil.Epsilon), CoefficientCyg, theta,
                                                CoefficientCxg, Core.CastTo<double>(acceleration.Phi), Core.CastTo<double>(loadset.Force1), fschsdFinalResult);
                        if (Composite.IntermediateCalc)
                        {
                            loadset.SteelCoil.Zgsc.AddIntermediateValue(HeightOfDoubleBottom, "1-4-6/Symbols", "");
                            loadset.SteelCoil.Zgsc.AddIntermediateValue(loadCaseForSteelCoil.NumberOfTiers, "1-4-6/Symbols", "");
                            loadset.SteelCoil.Zgsc.AddIntermediateValue(loadCaseForSteelCoil.CoilDiameter, "1-4-6/Symbols", "");
                        }
                    }
                }

                // Both values default to 0.0, so strakes that are not hopper plating, or sections
                // with no longitudinal bulkhead, end with zero dynamic and total force. Fsc_s then
                // keeps whatever it held before this call.
                loadset.Force2.Value = fschsdFinalResult;
                loadset.TotalForce.Value = fschsFinalResult;
                LogEngine.Log(string.Format("\r\n  Bh : {0}, BIb : {1}, Hhpl : {2}, epcelon : {3}, ygsc : {4}, zgsc : {5}, phi : {6}, theta : {7}, Ttheta : {8}, asway : {9}, R : {10}, aR : {11}, thetah : {12}  " + "\r\n",
                   bh_OmegaH, bh_BIb, bh_Hhpl,
                   Core.CastTo<double>(loadset.SteelCoil.Epsilon), Core.CastTo<double>(loadset.SteelCoil.Ygsc), Core.CastTo<double>(loadset.SteelCoil.Zgsc),
                   Core.CastTo<double>(acceleration.Phi), Core.CastTo<double>(acceleration.Theta), Core.CastTo<double>(acceleration.Ttheta),
                   Core.CastTo<double>(acceleration.Asway), Core.CastTo<double>(acceleration.R),
                   Core.CastTo<double>(loadset.SteelCoil.RollAcceleration), Core.CastTo<double>(loadset.SteelCoil.ThetaH)));
                LogEngine.Log(string.Format("\r\n  fschsd : {0}, fschs : {1}", fschsdFinalResult, fschsFinalResult));
            }

            catch (Exception ex)
            {
                LogEngine.Log("Fschs force calculation error", ex, EnumCategory.Error);
            }
        }
        #endregion
    }
}
