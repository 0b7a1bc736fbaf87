using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The intermediate results of one load set, copied with labels and units so they can be
    /// serialized, traced, shown in a results tree and passed to rule calculators. Members assigned
    /// by reference, such as acceleration and buckling, must also be serializable for this
    /// attribute to work.
    /// </summary>
    [Serializable]
    public class IntermediateLoadSet 
    {
        #region Fields
        /// <summary>
        /// Hull girder values, either copied in a constructor or replaced through HGLoads.
        /// </summary>
        private IntermediateHullGirder m_hgLoads;

        private IntermediateLocalScantling m_localScantling;
        private LoadSet m_loadSet;
        private IntermediateAcceleration m_acceleration;
        private IntermediateBuckling m_Buckling;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public IntermediateLoadSet()
        {
            // Only the id is set here, to -1, so it can be told apart from the ids given out by
            // the other constructors. All other members stay null until they are assigned.
            IntermediateLoadSetID = new DataAttribute<int>(-1);
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public IntermediateLoadSet(ref int id,IntermediateHullGirder hullGirderLoads, IntermediateLocalScantling localScantling, 
            LoadSet loadSet, bool isEpp, IStructureType structureType, CompartmentInformation compartment, IntermediateAcceleration intermediateAcceleration, IntermediateBuckling bucklingIntermediate)
        {
            // Each value below is read through .Value from the source, so every listed attribute
            // on hullGirderLoads must be non-null, or the constructor throws. The copy gets fresh
            // labels and units used by the results tree.
            m_hgLoads = new IntermediateHullGirder();
            m_hgLoads.NormalStress = new DataAttribute<double>(hullGirderLoads.NormalStress.Value, "Normal stress, sigma_hg", "N/mm2");
            m_hgLoads.HeadingCorrectionFactor = new DataAttribute<double>(hullGirderLoads.HeadingCorrectionFactor.Value, "Heading correction factor, f_beta", "-");
            m_hgLoads.CoefficientFp = new DataAttribute<double>(hullGirderLoads.CoefficientFp.Value, "Coefficient, f_p", "-");
            m_hgLoads.LoadCombinationFactorCVW = new DataAttribute<double>(hullGirderLoads.LoadCombinationFactorCVW.Value, "Load combination factor for vertical wave bending moment, Cwv", "-");
            m_hgLoads.LoadCombinationFactorCHW = new DataAttribute<double>(hullGirderLoads.LoadCombinationFactorCHW.Value, "Load combination factor for horizontal wave bending moment, Cwh", "-");
            m_hgLoads.WaveBendingmomentVLC = new DataAttribute<double>(hullGirderLoads.WaveBendingmomentVLC.Value, "Vertical wave bending moment, Mwv-LC", "kNm");
            m_hgLoads.WaveBendingmomentHLC = new DataAttribute<double>(hullGirderLoads.WaveBendingmomentHLC.Value, "Horizontal wave bending moment, Mwh-LC", "kNm");
            m_hgLoads.WaveCoefficientForce = new DataAttribute<double>(hullGirderLoads.WaveCoefficientForce.Value, "Wave coefficient, Cw", "m");
            m_hgLoads.WaveBendingMomentHorizontal = new DataAttribute<double>(hullGirderLoads.WaveBendingMomentHorizontal.Value, "Horizontal wave bending moment, Mwh", "kNm");
            m_hgLoads.PermissibleBendingMomentHogging = new DataAttribute<double>(hullGirderLoads.PermissibleBendingMomentHogging.Value, "Permissible bending moment in hogging conditions", "kNm");
            m_hgLoads.PermissibleBendingMomentSagging = new DataAttribute<double>(hullGirderLoads.PermissibleBendingMomentSagging.Value, "Permissible bending moment in sagging conditions", "kNm");
            m_hgLoads.WaveBendingMomentHogging = new DataAttribute<double>(hullGirderLoads.WaveBendingMomentHogging.Value, "Vertical wave bending moment in hogging condition, Mwv_h", "kNm");
            m_hgLoads.WaveBendingMomentSagging = new DataAttribute<double>(hullGirderLoads.WaveBendingMomentSagging.Value, "Vertical wave bending moment in sagging condition, Mwv_s", "kNm");
            m_hgLoads.NormalStressvsSaggingBM = new DataAttribute<double>(hullGirderLoads.NormalStressvsSaggingBM.Value, "Sigma_hg with sagging still water bending moment", "N/mm2");
            m_hgLoads.NormalStressvsHoggingBM = new DataAttribute<double>(hullGirderLoads.NormalStressvsHoggingBM.Value, "Sigma_hg with hogging still water bending moment", "N/mm2");
            m_hgLoads.CoefficientFm = new DataAttribute<double>(hullGirderLoads.CoefficientFm.Value, "Coefficient, f_m", "-");
            m_hgLoads.HoriZposkeelzn50= new DataAttribute<double>(hullGirderLoads.HoriZposkeelzn50.Value, "Distance from baseline to horizontal neutral axis, z_n", "m");
            m_hgLoads.NetVHGMomentofIntertia = new DataAttribute<double>(hullGirderLoads.NetVHGMomentofIntertia.Value, "Net vertical hull girder moment of inertia, Iy-n50", "m4");
            m_hgLoads.NetHHGMomentofInertia = new DataAttribute<double>(hullGirderLoads.NetHHGMomentofInertia.Value, "Net horizontal hull girder moment of inertia, Iz-n50", "m4");
            // Traceability is carried over only when Composite.IntermediateCalc is set, and only
            // for the permissible and wave bending moments in hogging and sagging. Every other
            // hull girder value keeps only its number, label and unit.
            if (Composite.IntermediateCalc==true)
            {
                // This assigns the source's traceability object to the copy rather than building a
                // new one, so both attributes refer to the same traceability data.
                m_hgLoads.PermissibleBendingMomentHogging.Tracebility = hullGirderLoads.PermissibleBendingMomentHogging.Tracebility;
                m_hgLoads.PermissibleBendingMomentSagging.Tracebility = hullGirderLoads.PermissibleBendingMomentSagging.Tracebility;
                m_hgLoads.WaveBendingMomentHogging.Tracebility = hullGirderLoads.WaveBendingMomentHogging.Tracebility;
                m_hgLoads.WaveBendingMomentSagging.Tracebility = hullGirderLoads.WaveBendingMomentSagging.Tracebility;
            }
            // Every listed attribute on localScantling must be non-null. The material factor is
            // copied without a label or unit, so it shows without either wherever labels are
            // displayed.
            m_localScantling = new IntermediateLocalScantling();
            m_localScantling.Thickness = new DataAttribute<double>(localScantling.Thickness.Value, "Required net thickness of the load set", "mm");
            m_localScantling.ThickShear = new DataAttribute<double>(localScantling.ThickShear.Value, " Maximum required net thickness, t-shear", "mm");
            m_localScantling.CoefficientCA = new DataAttribute<double>(localScantling.CoefficientCA.Value, "Permisible bending stress coefficient, Ca", "-");
            m_localScantling.MaterialFactor = new DataAttribute<double>(localScantling.MaterialFactor.Value);
            m_localScantling.CoefficientCAmax = new DataAttribute<double>(localScantling.CoefficientCAmax.Value, "Maximum permissible bending stress coefficient, Ca_max", "-");
            m_localScantling.CoefficientAlpha = new DataAttribute<double>(localScantling.CoefficientAlpha.Value," Coefficient, alpha", "-");
            m_localScantling.CoefficientBeta = new DataAttribute<double>(localScantling.CoefficientBeta.Value," Coefficient, beta", "-");
            m_localScantling.CoefficientChi = new DataAttribute<double>(localScantling.CoefficientChi.Value, "Coefficient, Chi", "-");
            m_localScantling.CoefficientCt = new DataAttribute<double>(localScantling.CoefficientCt.Value, "Permissible shear stress coefficient,Ct", "-");
            m_localScantling.NormalStress = new DataAttribute<double>(localScantling.NormalStress.Value, "Normal Stress, sigma_hg", "kNm");
           
            // A new LoadSet is built and filled field by field, so the source load set is never
            // changed by this class.
            m_loadSet = new LoadSet();
            m_loadSet.Pressure =new DataAttribute<double>(loadSet.Pressure.Value, "Pressure, P", "kN/m2");
             m_loadSet.InternalStaticPress = new DataAttribute<double>(loadSet.InternalStaticPress.Value, "Internal static pressure", "kN/m2");
            m_loadSet.InternalDynamicPress =new DataAttribute<double>(loadSet.InternalDynamicPress.Value, "Internal dynamic pressure", "kN/m2");
            m_loadSet.ExternalStaticPressValue =new DataAttribute<double>(loadSet.ExternalStaticPressValue.Value, "External static pressure value", "kN/m2");
            m_loadSet.ExternalDynamicPressValue =new DataAttribute<double>(loadSet.ExternalDynamicPressValue.Value, "External dynamic pressure value", "kN/m2");
            m_loadSet.SteelCoilTotalMass = new DataAttribute<double>(loadSet.SteelCoilTotalMass.Value, " Total load due to steel coil cargo", "kN");
            m_loadSet.StaticLoad = new DataAttribute<double>(loadSet.StaticLoad.Value, "Static load", "kN");
            m_loadSet.DynamicLoad =new DataAttribute<double>(loadSet.DynamicLoad.Value, "Dynamic load", "kN");
         
            m_loadSet.LoadingCondition = new DataAttribute<EnumLoadingCondition>(loadSet.LoadingCondition.Value, "LoadingCondition", "-");
            // The design loading condition is copied without a label or unit, so it shows without
            // either wherever labels are displayed.
            m_loadSet.DesignLoadingCondition = new DataAttribute<EnumDesignLoadScenario>(loadSet.DesignLoadingCondition.Value);
            m_loadSet.LoadingConditionLoadSetName =new DataAttribute<EnumLoadingCondition>(loadSet.LoadingCondition.Value, "LoadingCondition", "-");
            m_loadSet.LoadSetID =new DataAttribute<EnumLoadSetId>(loadSet.LoadSetID.Value, "LoadSetID", "-");
            m_loadSet.LoadSetName= new DataAttribute<EnumLoadSetId>(loadSet.LoadSetID.Value, "LoadSetID", "-");
            m_loadSet.InternalStaticPressName = new DataAttribute<InternalStaticPressureType>(loadSet.InternalStaticPressureName.Value, "Internal static pressure component", "-");
            m_loadSet.InternalDynamicPressName  = new DataAttribute<InternalDynamicPressureType>(loadSet.InternalDynamicPressureName.Value, "Internal dynamic pressure component", "-");
            m_loadSet.ExternalPressureName  = new DataAttribute<ExternalPressureType>(loadSet.ExternalPressureName.Value, "External static pressure component", "-");
            m_loadSet.ExternalPressNamelName = new DataAttribute<ExternalPressureType>(loadSet.ExternalPressNamelName.Value, "External dynamic pressure component", "-");
            m_loadSet.StaticLoadName = new DataAttribute<ForceType>(loadSet.StaticLoadName.Value, "Static load", "-");
            m_loadSet.DynamicLoadName = new DataAttribute<ForceType>(loadSet.DynamicLoadName.Value, "Dynamic load", "-");
            // The index is reset to zero on the copy whatever the source held, so any position the
            // caller needs has to be set after construction.
            m_loadSet.LoadSetIndex = 0;
            m_loadSet.FullL =new DataAttribute<double>(loadSet.FullL.Value, "Full-l", "-");
            m_loadSet.FullT =new DataAttribute<double>(loadSet.FullT.Value,"Full-t", "-");
            m_loadSet.FactorForJointProb= new DataAttribute<double>(loadSet.FactorForJointProb.Value, "Factor for joint probability of occurrence of liquid cargo density, fcd", "-");
            // Tank index, compartment id and structure line are assigned directly instead of
            // wrapped in new attributes, so any reference types among them are shared with the
            // source load set.
            m_loadSet.TankIndex = loadSet.TankIndex;
            m_loadSet.CompartmentId = loadSet.CompartmentId;
            m_loadSet.Structureline = loadSet.Structureline;
            m_loadSet.IntPress = new DataAttribute<double>(loadSet.IntPress.Value, "Internal pressure, P_in", "kN/m2");
            m_loadSet.ExtPress = new DataAttribute<double>(loadSet.ExtPress.Value, "External pressure, P_ex", "kN/m2");
            // The flag is stored without a label or unit, so it shows without either wherever
            // labels are displayed.
            IsEpp = new DataAttribute<bool>(isEpp);
            // This dereferences compartment.ID without a null check, so the compartment argument
            // and its ID are required.
            CompartmentID = new DataAttribute<int>(compartment.ID.Value);
            // This constructor takes no load case, so the load case is always set to Unknown here.
            // Code that groups or filters by load case has to allow for that value.
            LoadCase = new DataAttribute<EnumLoadCase>(EnumLoadCase.Unknown, "Load Case", "unit");
            // The running id is post-incremented through the ref parameter, so this instance takes
            // the caller's current value and the caller's counter moves on by one. With id at 7
            // the instance gets 7 and the caller sees 8 afterwards. Sharing one counter across a
            // batch keeps the ids distinct and in creation order.
            IntermediateLoadSetID = new DataAttribute<int>(id++);
            // The acceleration is held by reference, unlike the hull girder, scantling and load
            // set values, which are copied into new attributes. It may be null if the caller
            // passes null.
            m_acceleration = intermediateAcceleration; 
            // The buckling result is stored only when one is passed. Otherwise the field keeps its
            // default of null and CurrentBuckling returns null.
            if (bucklingIntermediate != null)
            {
                // The buckling result is held by reference and not copied, so later changes to
                // that object show through this instance.
                m_Buckling = bucklingIntermediate;
            }
            // The dry bulk cargo block is built only when the source load set has one. Otherwise
            // the copy's DryBulkCargoPressure keeps whatever the new LoadSet starts with, and
            // readers must allow for a missing block.
            if (loadSet.DryBulkCargoPressure != null)
            {
                m_loadSet.DryBulkCargoPressure = new DryBulkCargoPressureIntermediate();
                m_loadSet.DryBulkCargoPressure.DensityDryBulk = new DataAttribute<double>(loadSet.DryBulkCargoPressure.DensityDryBulk.Value, "Density of dry bulk cargo, rho_c", "t/m3");
                m_loadSet.DryBulkCargoPressure.Kc = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Kc.Value, "Coefficient, Kc", "-");
                m_loadSet.DryBulkCargoPressure.AngleOfRepose = new DataAttribute<double>(loadSet.DryBulkCargoPressure.AngleOfRepose.Value, "Angle of repose, Psi", "deg");
                m_loadSet.DryBulkCargoPressure.ZcCargo = new DataAttribute<double>(loadSet.DryBulkCargoPressure.ZcCargo.Value, "Height of the upper surface of the cargo above the baseline, Zc", "m");
                m_loadSet.DryBulkCargoPressure.HcCargo = new DataAttribute<double>(loadSet.DryBulkCargoPressure.HcCargo.Value, "Height of bulk cargo from inner bottom, hc", "m");
                m_loadSet.DryBulkCargoPressure.HcluCL = new DataAttribute<double>(loadSet.DryBulkCargoPressure.HcluCL.Value, " hc-CL", "m");
                m_loadSet.DryBulkCargoPressure.Height1 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Height1.Value, "Height, h1", "m");
                m_loadSet.DryBulkCargoPressure.LengthOfHold = new DataAttribute<double>(loadSet.DryBulkCargoPressure.LengthOfHold.Value, "Length of considered cargo hold, L_H", "m");
                m_loadSet.DryBulkCargoPressure.Hhpus = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Hhpus.Value, "Distance from inner bottom lower intersection of topside and side shell/ inner side, h_HPU", "m");
                m_loadSet.DryBulkCargoPressure.Height2 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Height2.Value, "Height, h2", "m");
                m_loadSet.DryBulkCargoPressure.Height11 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Height11.Value, "Height, h11", "m");
                m_loadSet.DryBulkCargoPressure.Height22 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Height22.Value, "Height, h22", "m");
                m_loadSet.DryBulkCargoPressure.B2 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.B2.Value, "Maximum breadth of cargo, B_2", "m");
                m_loadSet.DryBulkCargoPressure.S0 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.S0.Value, "Shaded area, S0", "m2");
                m_loadSet.DryBulkCargoPressure.SA = new DataAttribute<double>(loadSet.DryBulkCargoPressure.SA.Value, "S_A", "m2");
                m_loadSet.DryBulkCargoPressure.H0 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.H0.Value, "h0", "m");
                m_loadSet.DryBulkCargoPressure.Xp11 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Xp11.Value, "Intersection point 1, Y-coordinate", "m");
                m_loadSet.DryBulkCargoPressure.Yp11 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Yp11.Value, "Intersection point 1, Z-coordinate", "m");
                m_loadSet.DryBulkCargoPressure.Xp22 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Xp22.Value, "Intersection point 2, Y-coordinate", "m");
                m_loadSet.DryBulkCargoPressure.Yp22 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Yp22.Value, "Intersection point 2, Z-coordinate", "m");
                m_loadSet.DryBulkCargoPressure.YpC = new DataAttribute<double>(loadSet.DryBulkCargoPressure.YpC.Value, "Intersection point 3, Z-coordinate", "m");
            }
            // The steel coil block is copied only when the source has one. Cargo holds without
            // steel coils leave it out of the copy.
            if (loadSet.SteelCoilPressure != null)
            {
                m_loadSet.SteelCoilPressure = new SteelCoilIntermediate();
                m_loadSet.SteelCoilPressure.MSCIB = new DataAttribute<double>(loadSet.SteelCoilPressure.MSCIB.Value, "Equivalent mass of steel coils acting on the inner bottom, Msc-ib", "t");
                m_loadSet.SteelCoilPressure.CoefficientKs = new DataAttribute<double>(loadSet.SteelCoilPressure.CoefficientKs.Value, "Coefficient, Ks", "-");
                m_loadSet.SteelCoilPressure.CoefficientKc = new DataAttribute<double>(loadSet.SteelCoilPressure.CoefficientKc.Value, "Coefficient, Ck", "-");
                m_loadSet.SteelCoilPressure.MSCHS = new DataAttribute<double>(loadSet.SteelCoilPressure.MSCHS.Value, "Equivalent mass of steel coils acting on the hopper side, Msc-hs", "t");
                m_loadSet.SteelCoilPressure.XGSC = new DataAttribute<double>(loadSet.SteelCoilPressure.XGSC.Value, "Longitudinal position of center of gravity of steel coil, x_GSC", "m");
                m_loadSet.SteelCoilPressure.YGSC = new DataAttribute<double>(loadSet.SteelCoilPressure.YGSC.Value, "Transverse position of center of gravity of steel coil, y_GSC", "m");
                m_loadSet.SteelCoilPressure.ZGSC = new DataAttribute<double>(loadSet.SteelCoilPressure.ZGSC.Value, "Vertical position of center of gravity of steel coil, z_GSC", "m");
                m_loadSet.SteelCoilPressure.Thetah = new DataAttribute<double>(loadSet.SteelCoilPressure.Thetah.Value, "Angle inbetween inner bottom plate and hopper sloping plate , thetah", "deg");
                m_loadSet.SteelCoilPressure.TA = new DataAttribute<double>(loadSet.SteelCoilPressure.TA.Value, "Tangential acceleration,ar", "m/s2");
                m_loadSet.SteelCoilPressure.Epsilon = new DataAttribute<double>(loadSet.SteelCoilPressure.Epsilon.Value, "Coefficient, epsilon", "-");
                m_loadSet.SteelCoilPressure.VA = new DataAttribute<double>(loadSet.SteelCoilPressure.VA.Value, "Vertical acceleration calculated at center of gravity of steel coil cargo, az", "m/s2");
            }
        }
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="id">The running id, incremented for this instance.</param>
        /// <param name="hullGirderLoads">IntermediateHullGirder</param>
        /// <param name="localScantling">IntermediateLocalScantling</param> 
        /// <param name="loadSet">The load set to copy.</param>
        /// <param name="isEpp">Whether this instance is epp.</param>
        /// <param name="structureType">The structure type.</param>
        /// <param name="compartment">The compartment.</param>
        /// <param name="loadCase">The load case.</param>
        /// <param name="intermediateAcceleration">The acceleration.</param>
        public IntermediateLoadSet(ref int id, IntermediateHullGirder hullGirderLoads, IntermediateLocalScantling localScantling,
            LoadSet loadSet, bool isEpp, IStructureType structureType, CompartmentInformation compartment, EnumLoadCase loadCase, IntermediateAcceleration intermediateAcceleration)
        {
            // Every listed attribute on hullGirderLoads must be non-null, because each one is read
            // through .Value.
            m_hgLoads = new IntermediateHullGirder();
            m_hgLoads.NormalStress = new DataAttribute<double>(hullGirderLoads.NormalStress.Value, "Normal stress, sigma_hg", "N/mm2");
            m_hgLoads.HeadingCorrectionFactor = new DataAttribute<double>(hullGirderLoads.HeadingCorrectionFactor.Value, "Heading correction factor, f_beta", "-");
            m_hgLoads.CoefficientFp = new DataAttribute<double>(hullGirderLoads.CoefficientFp.Value, "Coefficient, f_p", "-");
            m_hgLoads.LoadCombinationFactorCVW = new DataAttribute<double>(hullGirderLoads.LoadCombinationFactorCVW.Value, "Load combination factor for vertical wave bending moment, Cwv", "-");
            m_hgLoads.LoadCombinationFactorCHW = new DataAttribute<double>(hullGirderLoads.LoadCombinationFactorCHW.Value, "Load combination factor for horizontal wave bending moment, Cwh", "-");
            m_hgLoads.WaveBendingmomentVLC = new DataAttribute<double>(hullGirderLoads.WaveBendingmomentVLC.Value, "Vertical wave bending moment, Mwv-LC", "kNm");
            m_hgLoads.WaveBendingmomentHLC = new DataAttribute<double>(hullGirderLoads.WaveBendingmomentHLC.Value, "Horizontal wave bending moment, Mwh-LC", "kNm");
            m_hgLoads.WaveCoefficientForce = new DataAttribute<double>(hullGirderLoads.WaveCoefficientForce.Value, "Wave coefficient, Cw", "m");
            m_hgLoads.WaveBendingMomentHorizontal = new DataAttribute<double>(hullGirderLoads.WaveBendingMomentHorizontal.Value, "Horizontal wave bending moment, Mwh", "kNm");
            m_hgLoads.PermissibleBendingMomentHogging = new DataAttribute<double>(hullGirderLoads.PermissibleBendingMomentHogging.Value, "Permissible bending moment in hogging conditions", "kNm");
            m_hgLoads.PermissibleBendingMomentSagging = new DataAttribute<double>(hullGirderLoads.PermissibleBendingMomentSagging.Value, "Permissible bending moment in sagging conditions", "kNm");
            m_hgLoads.WaveBendingMomentHogging = new DataAttribute<double>(hullGirderLoads.WaveBendingMomentHogging.Value, "Vertical wave bending moment in hogging condition, Mwv_h", "kNm");
            m_hgLoads.WaveBendingMomentSagging = new DataAttribute<double>(hullGirderLoads.WaveBendingMomentSagging.Value, "Vertical wave bending moment in sagging condition, Mwv_s", "kNm");
            m_hgLoads.NormalStressvsSaggingBM = new DataAttribute<double>(hullGirderLoads.NormalStressvsSaggingBM.Value, "Sigma_hg with sagging still water bending moment", "N/mm2");
            m_hgLoads.NormalStressvsHoggingBM = new DataAttribute<double>(hullGirderLoads.NormalStressvsHoggingBM.Value, "Sigma_hg with hogging still water bending moment", "N/mm2");
            m_hgLoads.CoefficientFm = new DataAttribute<double>(hullGirderLoads.CoefficientFm.Value, "Coefficient, f_m", "-");
            m_hgLoads.HoriZposkeelzn50 = new DataAttribute<double>(hullGirderLoads.HoriZposkeelzn50.Value, "Distance from baseline to horizontal neutral axis, z_n", "m");
            m_hgLoads.NetVHGMomentofIntertia = new DataAttribute<double>(hullGirderLoads.NetVHGMomentofIntertia.Value, "Net vertical hull girder moment of inertia, Iy-n50", "m4");
            m_hgLoads.NetHHGMomentofInertia = new DataAttribute<double>(hullGirderLoads.NetHHGMomentofInertia.Value, "Net horizontal hull girder moment of inertia, Iz-n50", "m4");
            // Traceability is carried over only when Composite.IntermediateCalc is set, and only
            // for the four hogging and sagging bending moments. These assignments must come after
            // the new attributes are created, or they would land on the source objects'
            // replacements.
            if (Composite.IntermediateCalc == true)
            {
                m_hgLoads.PermissibleBendingMomentHogging.Tracebility = hullGirderLoads.PermissibleBendingMomentHogging.Tracebility;
                m_hgLoads.PermissibleBendingMomentSagging.Tracebility = hullGirderLoads.PermissibleBendingMomentSagging.Tracebility;
                m_hgLoads.WaveBendingMomentHogging.Tracebility = hullGirderLoads.WaveBendingMomentHogging.Tracebility;
                m_hgLoads.WaveBendingMomentSagging.Tracebility = hullGirderLoads.WaveBendingMomentSagging.Tracebility;
            }
            // The thickness label here says load case, where the other constructor says load set.
            // The material factor is copied without a label or unit.
            m_localScantling = new IntermediateLocalScantling();
            m_localScantling.Thickness = new DataAttribute<double>(localScantling.Thickness.Value, "Required net thickness of the load case", "mm");
            m_localScantling.ThickShear = new DataAttribute<double>(localScantling.ThickShear.Value, " Maximum required net thickness, t-shear", "mm");
            m_localScantling.CoefficientCA = new DataAttribute<double>(localScantling.CoefficientCA.Value, "Permisible bending stress coefficient, Ca", "-");
            m_localScantling.MaterialFactor = new DataAttribute<double>(localScantling.MaterialFactor.Value);
            m_localScantling.CoefficientCAmax = new DataAttribute<double>(localScantling.CoefficientCAmax.Value, "Maximum permissible bending stress coefficient, Ca_max", "-");
            m_localScantling.CoefficientAlpha = new DataAttribute<double>(localScantling.CoefficientAlpha.Value, " Coefficient, alpha", "-");
            m_localScantling.CoefficientBeta = new DataAttribute<double>(localScantling.CoefficientBeta.Value, " Coefficient, beta", "-");
            m_localScantling.CoefficientChi = new DataAttribute<double>(localScantling.CoefficientChi.Value, "Coefficient, Chi", "-");
            m_localScantling.CoefficientCt = new DataAttribute<double>(localScantling.CoefficientCt.Value, "Permissible shear stress coefficient,Ct", "-");
            m_localScantling.NormalStress = new DataAttribute<double>(localScantling.NormalStress.Value, "Normal Stress, sigma_hg", "kNm");

            // A new LoadSet is built and filled field by field, so the source load set is never
            // changed by this class.
            m_loadSet = new LoadSet();
            m_loadSet.Pressure = new DataAttribute<double>(loadSet.Pressure.Value, "Pressure, P", "kN/m2");
            m_loadSet.InternalStaticPress = new DataAttribute<double>(loadSet.InternalStaticPress.Value, "Internal static pressure", "kN/m2");
            m_loadSet.InternalDynamicPress = new DataAttribute<double>(loadSet.InternalDynamicPress.Value, "Internal dynamic pressure", "kN/m2");
            m_loadSet.ExternalStaticPressValue = new DataAttribute<double>(loadSet.ExternalStaticPressValue.Value, "External static pressure value", "kN/m2");
            m_loadSet.ExternalDynamicPressValue = new DataAttribute<double>(loadSet.ExternalDynamicPressValue.Value, "External dynamic pressure value", "kN/m2");
            m_loadSet.SteelCoilTotalMass = new DataAttribute<double>(loadSet.SteelCoilTotalMass.Value, " Total load due to steel coil cargo", "kN");
            m_loadSet.StaticLoad = new DataAttribute<double>(loadSet.StaticLoad.Value, "Static load", "kN");
            m_loadSet.DynamicLoad = new DataAttribute<double>(loadSet.DynamicLoad.Value, "Dynamic load", "kN");
            m_loadSet.LoadingCondition = new DataAttribute<EnumLoadingCondition>(loadSet.LoadingCondition.Value, "LoadingCondition", "-");
            m_loadSet.DesignLoadingCondition = new DataAttribute<EnumDesignLoadScenario>(loadSet.DesignLoadingCondition.Value);
            m_loadSet.LoadingConditionLoadSetName = new DataAttribute<EnumLoadingCondition>(loadSet.LoadingCondition.Value, "LoadingCondition", "-");
            m_loadSet.LoadSetID = new DataAttribute<EnumLoadSetId>(loadSet.LoadSetID.Value, "LoadSetID", "-");
            m_loadSet.LoadSetName = new DataAttribute<EnumLoadSetId>(loadSet.LoadSetID.Value, "LoadSetID", "-");
            m_loadSet.InternalStaticPressName = new DataAttribute<InternalStaticPressureType>(loadSet.InternalStaticPressureName.Value, "Internal static pressure component", "-");
            m_loadSet.InternalDynamicPressName = new DataAttribute<InternalDynamicPressureType>(loadSet.InternalDynamicPressureName.Value, "Internal dynamic pressure component", "-");
            m_loadSet.ExternalPressureName = new DataAttribute<ExternalPressureType>(loadSet.ExternalPressureName.Value, "External static pressure component", "-");
            m_loadSet.ExternalPressNamelName = new DataAttribute<ExternalPressureType>(loadSet.ExternalPressNamelName.Value, "External dynamic pressure component", "-");
            m_loadSet.StaticLoadName = new DataAttribute<ForceType>(loadSet.StaticLoadName.Value, "Static load", "-");
            m_loadSet.DynamicLoadName = new DataAttribute<ForceType>(loadSet.DynamicLoadName.Value, "Dynamic load", "-");
            // The index is reset to zero on the copy whatever the source held.
            m_loadSet.LoadSetIndex = 0;
            m_loadSet.FullL = new DataAttribute<double>(loadSet.FullL.Value, "Full-l", "-");
            m_loadSet.FullT = new DataAttribute<double>(loadSet.FullT.Value, "Full-t", "-");
            m_loadSet.FactorForJointProb = new DataAttribute<double>(loadSet.FactorForJointProb.Value, "Factor for joint probability of occurrence of liquid cargo density, fcd", "-");
            // These three members are assigned directly, so any reference types among them are
            // shared with the source load set.
            m_loadSet.TankIndex = loadSet.TankIndex;
            m_loadSet.CompartmentId = loadSet.CompartmentId;
            m_loadSet.Structureline = loadSet.Structureline;
            m_loadSet.IntPress = new DataAttribute<double>(loadSet.IntPress.Value, "Internal pressure, P_in", "kN/m2");
            m_loadSet.ExtPress = new DataAttribute<double>(loadSet.ExtPress.Value, "External pressure, P_ex", "kN/m2");
            IsEpp = new DataAttribute<bool>(isEpp);
            // This dereferences compartment.ID without a null check, so the compartment argument
            // and its ID are required.
            CompartmentID = new DataAttribute<int>(compartment.ID.Value);
            // Unlike the other constructor, this one records the caller's load case and does not
            // set a buckling result, so CurrentBuckling stays null until it is assigned through
            // the property.
            LoadCase = new DataAttribute<EnumLoadCase>(loadCase, "Load Case", "unit");
       
            // The running id is post-incremented through the ref parameter, so this instance takes
            // the caller's current value and the caller's counter moves on by one. With id at 7
            // the instance gets 7 and the caller sees 8 afterwards.
            IntermediateLoadSetID = new DataAttribute<int>(id++);
            // The acceleration is held by reference and not copied, so changes made to it
            // elsewhere show through CurrentAcceleration.
            m_acceleration = intermediateAcceleration;
            // The dry bulk cargo block is built only when the source load set has one, so readers
            // must allow for it to be absent.
            if (loadSet.DryBulkCargoPressure != null)
            {
                m_loadSet.DryBulkCargoPressure = new DryBulkCargoPressureIntermediate();
                m_loadSet.DryBulkCargoPressure.DensityDryBulk = new DataAttribute<double>(loadSet.DryBulkCargoPressure.DensityDryBulk.Value, "Density of dry bulk cargo, rho_c", "t/m3");
                m_loadSet.DryBulkCargoPressure.Kc = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Kc.Value, "Coefficient, Kc", "-");
                m_loadSet.DryBulkCargoPressure.AngleOfRepose = new DataAttribute<double>(loadSet.DryBulkCargoPressure.AngleOfRepose.Value, "Angle of repose, Psi", "deg");
                m_loadSet.DryBulkCargoPressure.ZcCargo = new DataAttribute<double>(loadSet.DryBulkCargoPressure.ZcCargo.Value, "Height of the upper surface of the cargo above the baseline, Zc", "m");
                m_loadSet.DryBulkCargoPressure.HcCargo = new DataAttribute<double>(loadSet.DryBulkCargoPressure.HcCargo.Value, "Height of bulk cargo from inner bottom, hc", "m");
                m_loadSet.DryBulkCargoPressure.HcluCL = new DataAttribute<double>(loadSet.DryBulkCargoPressure.HcluCL.Value, " hc-CL", "m");
                m_loadSet.DryBulkCargoPressure.Height1 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Height1.Value, "Height, h1", "m");
                m_loadSet.DryBulkCargoPressure.LengthOfHold = new DataAttribute<double>(loadSet.DryBulkCargoPressure.LengthOfHold.Value, "Length of considered cargo hold, L_H", "m");
                m_loadSet.DryBulkCargoPressure.Hhpus = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Hhpus.Value, "Distance from inner bottom lower intersection of topside and side shell/ inner side, h_HPU", "m");
                m_loadSet.DryBulkCargoPressure.Height2 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Height2.Value, "Height, h2", "m");
                m_loadSet.DryBulkCargoPressure.Height11 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Height11.Value, "Height, h11", "m");
                m_loadSet.DryBulkCargoPressure.Height22 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Height22.Value, "Height, h22", "m");
                m_loadSet.DryBulkCargoPressure.B2 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.B2.Value, "Maximum breadth of cargo, B_2", "m");
                m_loadSet.DryBulkCargoPressure.S0 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.S0.Value, "Shaded area, S0", "m2");
                m_loadSet.DryBulkCargoPressure.SA = new DataAttribute<double>(loadSet.DryBulkCargoPressure.SA.Value, "S_A", "m2");
                m_loadSet.DryBulkCargoPressure.H0 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.H0.Value, "h0", "m");
                m_loadSet.DryBulkCargoPressure.Xp11 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Xp11.Value, "Intersection point 1, Y-coordinate", "m");
                m_loadSet.DryBulkCargoPressure.Yp11 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Yp11.Value, "Intersection point 1, Z-coordinate", "m");
                m_loadSet.DryBulkCargoPressure.Xp22 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Xp22.Value, "Intersection point 2, Y-coordinate", "m");
                m_loadSet.DryBulkCargoPressure.Yp22 = new DataAttribute<double>(loadSet.DryBulkCargoPressure.Yp22.Value, "Intersection point 2, Z-coordinate", "m");
                m_loadSet.DryBulkCargoPressure.YpC = new DataAttribute<double>(loadSet.DryBulkCargoPressure.YpC.Value, "Intersection point 3, Z-coordinate", "m");
            }
            // The steel coil block is copied only when the source has one, so readers must allow
            // for it to be absent.
            if (loadSet.SteelCoilPressure != null)
            {
                m_loadSet.SteelCoilPressure = new SteelCoilIntermediate();
                m_loadSet.SteelCoilPressure.MSCIB = new DataAttribute<double>(loadSet.SteelCoilPressure.MSCIB.Value, "Equivalent mass of steel coils acting on the inner bottom, Msc-ib", "t");
                m_loadSet.SteelCoilPressure.CoefficientKs = new DataAttribute<double>(loadSet.SteelCoilPressure.CoefficientKs.Value, "Coefficient, Ks", "-");
                m_loadSet.SteelCoilPressure.CoefficientKc = new DataAttribute<double>(loadSet.SteelCoilPressure.CoefficientKc.Value, "Coefficient, Ck", "-");
                m_loadSet.SteelCoilPressure.MSCHS = new DataAttribute<double>(loadSet.SteelCoilPressure.MSCHS.Value, "Equivalent mass of steel coils acting on the hopper side, Msc-hs", "t");
                m_loadSet.SteelCoilPressure.XGSC = new DataAttribute<double>(loadSet.SteelCoilPressure.XGSC.Value, "Longitudinal position of center of gravity of steel coil, x_GSC", "m");
                m_loadSet.SteelCoilPressure.YGSC = new DataAttribute<double>(loadSet.SteelCoilPressure.YGSC.Value, "Transverse position of center of gravity of steel coil, y_GSC", "m");
                m_loadSet.SteelCoilPressure.ZGSC = new DataAttribute<double>(loadSet.SteelCoilPressure.ZGSC.Value, "Vertical position of center of gravity of steel coil, z_GSC", "m");
                m_loadSet.SteelCoilPressure.Thetah = new DataAttribute<double>(loadSet.SteelCoilPressure.Thetah.Value, "Angle inbetween inner bottom plate and hopper sloping plate , thetah", "deg");
                m_loadSet.SteelCoilPressure.TA = new DataAttribute<double>(loadSet.SteelCoilPressure.TA.Value, "Tangential acceleration,ar", "m/s2");
                m_loadSet.SteelCoilPressure.Epsilon = new DataAttribute<double>(loadSet.SteelCoilPressure.Epsilon.Value, "Coefficient, epsilon", "-");
                m_loadSet.SteelCoilPressure.VA = new DataAttribute<double>(loadSet.SteelCoilPressure.VA.Value, "Vertical acceleration calculated at center of gravity of steel coil cargo, az", "m/s2");
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the HG loads.
        /// </summary>
        /// <value>The HG loads.</value>
        public IntermediateHullGirder HGLoads
        {
            get { return m_hgLoads; }
            set { m_hgLoads = value; }
        }

        /// <summary>
        /// Gets or sets the local scantling.
        /// </summary>
        /// <value>The local scantling.</value>
        public IntermediateLocalScantling CurrentLocalScantling
        {
            get { return m_localScantling; }
            set { m_localScantling = value; }
        }

        /// <summary>
        /// Gets or sets the acceleration.
        /// </summary>
        /// <value>The acceleration.</value>
        public IntermediateAcceleration CurrentAcceleration
        {
            get { return m_acceleration; }
            set { m_acceleration = value; }
        }
        /// <summary>
        /// Gets or sets the load set.
        /// </summary>
        /// <value>The load set.</value>
        public LoadSet CurrentLoadSet
        {
            get { return m_loadSet; }
            set { m_loadSet = value; }
        }

        /// <summary>
        /// Gets or sets structure id. 
        /// </summary>
        /// <value>The structure id.</value>
        public DataAttribute<int> StructureId { get; set; }

        /// <summary>
        /// Gets or sets Compartment id.
        /// </summary>
        /// <value>The compartment id.</value>
        public DataAttribute<int> CompartmentID { get; set; }

        /// <summary>
        /// Gets or sets SectionId
        /// </summary>
        /// <value>SectionId</value>
        public DataAttribute<int> SectionId { get; set; }

        /// <summary>
        /// Gets or sets the load case.
        /// </summary>
        public DataAttribute<EnumLoadCase> LoadCase { get; set; }

        /// <summary>
        /// Gets or sets the Load set  id
        /// </summary>
        public DataAttribute<int> IntermediateLoadSetID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is epp.
        /// </summary>
        /// <value><c>true</c> if this instance is epp; otherwise, <c>false</c>.</value>
        public DataAttribute<bool> IsEpp
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the buckling.
        /// </summary>
        public IntermediateBuckling CurrentBuckling
        {
            get { return m_Buckling; }
            set { m_Buckling = value; }
        }
        #endregion
        #region Public Method

        /// <summary>
        /// Accepts the specified calculator.
        /// </summary>
        /// <param name="calculator">The calculator.</param>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            // This is the visitor pattern. The calculator gets the whole instance and reads
            // whichever parts its rule needs.
            calculator.CalculateRule(this);
        }

        /// <summary>
        /// Accepts the specified tree creator.
        /// </summary>
        /// <param name="treeCreator">The tree creator.</param>
        public void Accept(AIntermediateTreeCreator treeCreator)
        {
            // The tree creator builds the display node from this instance. Labels and units come
            // from the attributes set in the constructors.
            treeCreator.CreateNode(this);
        }
        #endregion
    }
}
