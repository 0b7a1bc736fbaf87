/*
 * Builds a self-contained snapshot of one load set's results for intermediate reporting. Each full
 * constructor reads the values out of the passed hull girder, local scantling and load set objects
 * and wraps them in fresh DataAttribute instances that carry a display label and unit, so later
 * changes to the source attributes do not reach the snapshot. The acceleration and buckling parts
 * are kept as the instances passed in. A caller-owned counter passed by ref numbers the snapshots
 * in creation order. The finished object is handed to a rule calculator or tree creator through
 * the two Accept methods, and its hull girder stress report node is made from it on first access.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Serializable lets binary formatting copy every instance field except m_hullGirderStress,
    /// which is marked NonSerialized. After such a round trip that field is null, and the
    /// HullGirderStress property builds it again on the next read.
    /// </summary>
    [Serializable]
    public class IntermediateLoadSet 
    {
        #region Fields
        /// <summary>
        /// Hull girder values copied attribute by attribute in either full constructor. It stays
        /// null after the parameterless constructor until HGLoads is assigned.
        /// </summary>
        private IntermediateHullGirder m_hgLoads;

        /// <summary>
        /// Local scantling copy. Only the attributes set in the constructors are filled; any other
        /// members keep whatever the IntermediateLocalScantling constructor gives them.
        /// </summary>
        private IntermediateLocalScantling m_localScantling;
        /// <summary>
        /// A new LoadSet rather than the passed one, so values edited on it do not change the
        /// source load set's attributes. Both CurrentLoadSet and the LoadCondition property read
        /// through this field.
        /// </summary>
        private LoadSet m_loadSet;
        /// <summary>
        /// Both full constructors assign the passed acceleration object as it is, without
        /// rebuilding its members the way the hull girder and scantling parts are rebuilt.
        /// </summary>
        private IntermediateAcceleration m_acceleration;
        /// <summary>
        /// Only the first full constructor can set this. The second full constructor and the
        /// parameterless one leave it null until CurrentBuckling is assigned.
        /// </summary>
        private IntermediateBuckling m_Buckling;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public IntermediateLoadSet()
        {
            // -1 marks an instance that was not numbered from the caller's counter. Every other
            // member, including HGLoads, CurrentLoadSet, CompartmentID and LoadCase, stays null
            // here, so code reading them after this constructor must set them first or check for
            // null.
            IntermediateLoadSetID = new DataAttribute<int>(-1);
        }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public IntermediateLoadSet(ref int id,IntermediateHullGirder hullGirderLoads, IntermediateLocalScantling localScantling, 
            LoadSet loadSet, bool isEpp, IStructureType structureType, CompartmentInformation compartment, IntermediateAcceleration intermediateAcceleration, IntermediateBuckling bucklingIntermediate)
        {
            // Every copy below reads a source attribute's Value, so hullGirderLoads and each
            // attribute read from it must be non-null. A NullReferenceException ends construction
            // before the counter step further down, which leaves the caller's id unchanged.
            m_hgLoads = new IntermediateHullGirder();
            // Only the number reaches the copy; the label and unit given here are what reports
            // show. The source attribute's formula cannot travel through this constructor call,
            // since only its value is passed.
            m_hgLoads.SigmHg = new DataAttribute<double>(hullGirderLoads.SigmHg.Value, "Normal stress, sigma_hg", "N/mm2");
            m_hgLoads.Fbeta = new DataAttribute<double>(hullGirderLoads.Fbeta.Value, "Heading correction factor, f_beta", "-");
            m_hgLoads.Fp = new DataAttribute<double>(hullGirderLoads.Fp.Value, "Coefficient, f_p", "-");
            m_hgLoads.Cwv = new DataAttribute<double>(hullGirderLoads.Cwv.Value, "Load combination factor for vertical wave bending moment, Cwv", "-");
            m_hgLoads.Cwh = new DataAttribute<double>(hullGirderLoads.Cwh.Value, "Load combination factor for horizontal wave bending moment, Cwh", "-");
            m_hgLoads.MwvLC = new DataAttribute<double>(hullGirderLoads.MwvLC.Value, "Vertical wave bending moment, Mwv-LC", "kNm");
            m_hgLoads.MwhLC = new DataAttribute<double>(hullGirderLoads.MwhLC.Value, "Horizontal wave bending moment, Mwh-LC", "kNm");
            m_hgLoads.Cw = new DataAttribute<double>(hullGirderLoads.Cw.Value, "Wave coefficient, Cw", "m");
            m_hgLoads.Mwh = new DataAttribute<double>(hullGirderLoads.Mwh.Value, "Horizontal wave bending moment, Mwh", "kNm");
            m_hgLoads.MswHog = new DataAttribute<double>(hullGirderLoads.MswHog.Value, "Permissible bending moment in hogging conditions", "kNm");
            m_hgLoads.MswSag = new DataAttribute<double>(hullGirderLoads.MswSag.Value, "Permissible bending moment in sagging conditions", "kNm");
            m_hgLoads.MwvHog = new DataAttribute<double>(hullGirderLoads.MwvHog.Value, "Vertical wave bending moment in hogging condition, Mwv_h", "kNm");
            m_hgLoads.MwvSag = new DataAttribute<double>(hullGirderLoads.MwvSag.Value, "Vertical wave bending moment in sagging condition, Mwv_s", "kNm");
            m_hgLoads.SigmHgHog = new DataAttribute<double>(hullGirderLoads.SigmHgHog.Value, "Sigma_hg with sagging still water bending moment", "N/mm2");
            m_hgLoads.SigmHgSag = new DataAttribute<double>(hullGirderLoads.SigmHgSag.Value, "Sigma_hg with hogging still water bending moment", "N/mm2");
            // Fm, the neutral axis height and both net moments of inertia are copied the same way.
            // Nothing here recomputes them from the moments above, so they must already agree in
            // the source object.
            m_hgLoads.Fm = new DataAttribute<double>(hullGirderLoads.Fm.Value, "Coefficient, f_m", "-");
            m_hgLoads.NAz= new DataAttribute<double>(hullGirderLoads.NAz.Value, "Distance from baseline to horizontal neutral axis, z_n", "m");
            m_hgLoads.Iyy = new DataAttribute<double>(hullGirderLoads.Iyy.Value, "Net vertical hull girder moment of inertia, Iy-n50", "m4");
            m_hgLoads.Izz = new DataAttribute<double>(hullGirderLoads.Izz.Value, "Net horizontal hull girder moment of inertia, Iz-n50", "m4");
            // When the static Composite.IntermediateCalc switch is on, the formulas of the four
            // still water and wave bending moments are copied as well, so reports can show how
            // those four were derived. The other attributes get no SetFormula call in either mode.
            if (Composite.IntermediateCalc==true)
            {
                // SetFormula is called on the new copies just created above, so these lines must
                // stay after those assignments. The source attributes are only read.
                m_hgLoads.MswHog.SetFormula(hullGirderLoads.MswHog.Formula);
                m_hgLoads.MswSag.SetFormula(hullGirderLoads.MswSag.Formula);
                m_hgLoads.MwvHog.SetFormula(hullGirderLoads.MwvHog.Formula);
                m_hgLoads.MwvSag.SetFormula(hullGirderLoads.MwvSag.Formula);
            }
            // Same value-only copying for the local scantling results. localScantling and each
            // attribute read from it must be non-null.
            m_localScantling = new IntermediateLocalScantling();
            // The label says load set here and load case in the other full constructor. The value
            // copied comes from the same source attribute in both.
            m_localScantling.NetThickness = new DataAttribute<double>(localScantling.NetThickness.Value, "Required net thickness of the load set", "mm");
            m_localScantling.NetShearThickness_Tshrn50 = new DataAttribute<double>(localScantling.NetShearThickness_Tshrn50.Value, " Maximum required net thickness, t-shear", "mm");
            m_localScantling.PerBendingStressCoeff = new DataAttribute<double>(localScantling.PerBendingStressCoeff.Value, "Permisible bending stress coefficient, Ca", "-");
            // MaterialFactor, and LoadScenario further down, use the value-only DataAttribute
            // constructor, so they get no label or unit, unlike the other copies.
            m_localScantling.MaterialFactor = new DataAttribute<double>(localScantling.MaterialFactor.Value);
            m_localScantling.PerBendingStressCoeffMax = new DataAttribute<double>(localScantling.PerBendingStressCoeffMax.Value, "Maximum permissible bending stress coefficient, Ca_max", "-");
            m_localScantling.Alpha = new DataAttribute<double>(localScantling.Alpha.Value," Coefficient, alpha", "-");
            m_localScantling.Beta = new DataAttribute<double>(localScantling.Beta.Value," Coefficient, beta", "-");
            m_localScantling.Si = new DataAttribute<double>(localScantling.Si.Value, "Coefficient, Chi", "-");
            m_localScantling.PerShearStressCoeff = new DataAttribute<double>(localScantling.PerShearStressCoeff.Value, "Permissible shear stress coefficient,Ct", "-");
            m_localScantling.SigmaHgSloshing = new DataAttribute<double>(localScantling.SigmaHgSloshing.Value, "Normal Stress, sigma_hg", "kNm");
           
            // A fresh LoadSet filled from the source's values. Members not set below keep the
            // defaults of the LoadSet constructor.
            m_loadSet = new LoadSet();
            // Total, static and dynamic pressures and forces are copied as separate attributes,
            // and none is recomputed. TotalPressure is therefore whatever the source held, not a
            // sum formed by this class.
            m_loadSet.TotalPressure =new DataAttribute<double>(loadSet.TotalPressure.Value, "Pressure, P", "kN/m2");
             m_loadSet.IntPressure1 = new DataAttribute<double>(loadSet.IntPressure1.Value, "Internal static pressure", "kN/m2");
            m_loadSet.IntPressure2 =new DataAttribute<double>(loadSet.IntPressure2.Value, "Internal dynamic pressure", "kN/m2");
            m_loadSet.ExtPressure1 =new DataAttribute<double>(loadSet.ExtPressure1.Value, "External static pressure value", "kN/m2");
            m_loadSet.ExtPressure2 =new DataAttribute<double>(loadSet.ExtPressure2.Value, "External dynamic pressure value", "kN/m2");
            m_loadSet.TotalForce = new DataAttribute<double>(loadSet.TotalForce.Value, " Total load due to steel coil cargo", "kN");
            m_loadSet.Force1 = new DataAttribute<double>(loadSet.Force1.Value, "Static load", "kN");
            m_loadSet.Force2 =new DataAttribute<double>(loadSet.Force2.Value, "Dynamic load", "kN");
         
            // The enum values are copied into new attribute objects, so the snapshot's loading
            // condition and scenario no longer follow the source after this point.
            m_loadSet.LoadCondition = new DataAttribute<EnumLoadingCondition>(loadSet.LoadCondition.Value, "LoadingCondition", "-");
            m_loadSet.LoadScenario = new DataAttribute<EnumDesignLoadScenario>(loadSet.LoadScenario.Value);
            m_loadSet.LoadCondition1 =new DataAttribute<EnumLoadingCondition>(loadSet.LoadCondition.Value, "LoadingCondition", "-");
            // Id and LoadSetIdRecord both take the source's Id value but as two distinct attribute
            // objects, so changing one later leaves the other as it was.
            m_loadSet.Id =new DataAttribute<EnumLoadSetId>(loadSet.Id.Value, "LoadSetID", "-");
            m_loadSet.LoadSetIdRecord= new DataAttribute<EnumLoadSetId>(loadSet.Id.Value, "LoadSetID", "-");
            // The pressure and force flags are copied alongside their values, so each component
            // keeps the type that was recorded for it in the source.
            m_loadSet.IntPressureFlag1 = new DataAttribute<InternalStaticPressureType>(loadSet.IntPressureFlag1.Value, "Internal static pressure component", "-");
            m_loadSet.IntPressureFlag2  = new DataAttribute<InternalDynamicPressureType>(loadSet.IntPressureFlag2.Value, "Internal dynamic pressure component", "-");
            m_loadSet.ExtPressureFlag1  = new DataAttribute<ExternalPressureType>(loadSet.ExtPressureFlag1.Value, "External static pressure component", "-");
            m_loadSet.ExtPressureFlag2 = new DataAttribute<ExternalPressureType>(loadSet.ExtPressureFlag2.Value, "External dynamic pressure component", "-");
            m_loadSet.ForceFlag1 = new DataAttribute<ForceType>(loadSet.ForceFlag1.Value, "Static load", "-");
            m_loadSet.ForceFlag2 = new DataAttribute<ForceType>(loadSet.ForceFlag2.Value, "Dynamic load", "-");
            // LoadSetIndex is set to 0 on every copy, whatever index the source held.
            m_loadSet.LoadSetIndex = 0;
            // The Full-l and Full-t factors and fcd are copied as plain values, with no formula.
            m_loadSet.Fulll =new DataAttribute<double>(loadSet.Fulll.Value, "Full-l", "-");
            m_loadSet.Fullt =new DataAttribute<double>(loadSet.Fullt.Value,"Full-t", "-");
            m_loadSet.Fcd= new DataAttribute<double>(loadSet.Fcd.Value, "Factor for joint probability of occurrence of liquid cargo density, fcd", "-");
            // TankIndex, CompartmentId and Structureline are assigned directly instead of being
            // wrapped in a new DataAttribute. If they are reference types, the copy and the source
            // share those objects.
            m_loadSet.TankIndex = loadSet.TankIndex;
            m_loadSet.CompartmentId = loadSet.CompartmentId;
            m_loadSet.Structureline = loadSet.Structureline;
            // The combined internal and external pressures are copied as stored; they are not
            // derived from the component pressures above.
            m_loadSet.InternalPressure = new DataAttribute<double>(loadSet.InternalPressure.Value, "Internal pressure, P_in", "kN/m2");
            m_loadSet.ExternalPressure = new DataAttribute<double>(loadSet.ExternalPressure.Value, "External pressure, P_ex", "kN/m2");
            // IsEpp comes from the argument, not from any source object, and has no label or unit.
            IsEpp = new DataAttribute<bool>(isEpp);
            // Only the compartment's ID value is kept, not the CompartmentInformation object
            // itself. compartment must be non-null.
            CompartmentID = new DataAttribute<int>(compartment.CompartmentID.Value);
            // This constructor takes no load case, so LoadCase is always EnumLoadCase.Unknown
            // here. The other full constructor stores the value it is given.
            LoadCase = new DataAttribute<EnumLoadCase>(EnumLoadCase.Unknown, "Load Case", "unit");
            // Post-increment: the instance takes the counter's current value and the caller's
            // variable advances by one. For example, id 5 gives IntermediateLoadSetID 5 and leaves
            // the caller with 6, so consecutive constructions draw consecutive numbers from one
            // counter.
            IntermediateLoadSetID = new DataAttribute<int>(id++);
            // Stored without a null check, so a null argument makes CurrentAcceleration return
            // null.
            m_acceleration = intermediateAcceleration; 
            // With a null buckling argument, m_Buckling keeps its default null and CurrentBuckling
            // returns null.
            if (bucklingIntermediate != null)
            {
                m_Buckling = bucklingIntermediate;
            }
            // The dry bulk cargo block is copied only when the source has one. Otherwise the
            // copy's DryBulkCargo is left as the new LoadSet constructor provides it.
            if (loadSet.DryBulkCargo != null)
            {
                // A new intermediate object, so edits to it do not touch the source's dry bulk
                // cargo attributes. Each source attribute read below must be non-null.
                m_loadSet.DryBulkCargo = new DryBulkCargoPressureIntermediate();
                // Density, coefficient, angle of repose and cargo heights are copied as stored
                // values. None is recomputed from the hold geometry here.
                m_loadSet.DryBulkCargo.CargoDensity_rhoc = new DataAttribute<double>(loadSet.DryBulkCargo.CargoDensity_rhoc.Value, "Density of dry bulk cargo, rho_c", "t/m3");
                m_loadSet.DryBulkCargo.Coefficient_kc = new DataAttribute<double>(loadSet.DryBulkCargo.Coefficient_kc.Value, "Coefficient, Kc", "-");
                m_loadSet.DryBulkCargo.AngleOfRepose_psi = new DataAttribute<double>(loadSet.DryBulkCargo.AngleOfRepose_psi.Value, "Angle of repose, Psi", "deg");
                m_loadSet.DryBulkCargo.CargoHeightAboveBaseLine_zc = new DataAttribute<double>(loadSet.DryBulkCargo.CargoHeightAboveBaseLine_zc.Value, "Height of the upper surface of the cargo above the baseline, Zc", "m");
                m_loadSet.DryBulkCargo.BulkCargoHeight_hc = new DataAttribute<double>(loadSet.DryBulkCargo.BulkCargoHeight_hc.Value, "Height of bulk cargo from inner bottom, hc", "m");
                m_loadSet.DryBulkCargo.CargoHeightAtCenterLine_hccl = new DataAttribute<double>(loadSet.DryBulkCargo.CargoHeightAtCenterLine_hccl.Value, " hc-CL", "m");
                m_loadSet.DryBulkCargo.Height_h1 = new DataAttribute<double>(loadSet.DryBulkCargo.Height_h1.Value, "Height, h1", "m");
                m_loadSet.DryBulkCargo.LengthCH_lh = new DataAttribute<double>(loadSet.DryBulkCargo.LengthCH_lh.Value, "Length of considered cargo hold, L_H", "m");
                m_loadSet.DryBulkCargo.HHPU = new DataAttribute<double>(loadSet.DryBulkCargo.HHPU.Value, "Distance from inner bottom lower intersection of topside and side shell/ inner side, h_HPU", "m");
                m_loadSet.DryBulkCargo.Height_h2 = new DataAttribute<double>(loadSet.DryBulkCargo.Height_h2.Value, "Height, h2", "m");
                m_loadSet.DryBulkCargo.Height_h11 = new DataAttribute<double>(loadSet.DryBulkCargo.Height_h11.Value, "Height, h11", "m");
                m_loadSet.DryBulkCargo.Height_h22 = new DataAttribute<double>(loadSet.DryBulkCargo.Height_h22.Value, "Height, h22", "m");
                m_loadSet.DryBulkCargo.MaxCargoBreadth_b2 = new DataAttribute<double>(loadSet.DryBulkCargo.MaxCargoBreadth_b2.Value, "Maximum breadth of cargo, B_2", "m");
                m_loadSet.DryBulkCargo.ShadedArea_So = new DataAttribute<double>(loadSet.DryBulkCargo.ShadedArea_So.Value, "Shaded area, S0", "m2");
                m_loadSet.DryBulkCargo.Area_SA = new DataAttribute<double>(loadSet.DryBulkCargo.Area_SA.Value, "S_A", "m2");
                m_loadSet.DryBulkCargo.Ho = new DataAttribute<double>(loadSet.DryBulkCargo.Ho.Value, "h0", "m");
                // The intersection point coordinates are copied individually. Intersection point 3
                // carries only a Z coordinate in this copy.
                m_loadSet.DryBulkCargo.IntersectPt1Y = new DataAttribute<double>(loadSet.DryBulkCargo.IntersectPt1Y.Value, "Intersection point 1, Y-coordinate", "m");
                m_loadSet.DryBulkCargo.IntersectPt1Z = new DataAttribute<double>(loadSet.DryBulkCargo.IntersectPt1Z.Value, "Intersection point 1, Z-coordinate", "m");
                m_loadSet.DryBulkCargo.IntersectPt2Y = new DataAttribute<double>(loadSet.DryBulkCargo.IntersectPt2Y.Value, "Intersection point 2, Y-coordinate", "m");
                m_loadSet.DryBulkCargo.IntersectPt2Z = new DataAttribute<double>(loadSet.DryBulkCargo.IntersectPt2Z.Value, "Intersection point 2, Z-coordinate", "m");
                m_loadSet.DryBulkCargo.IntersectPt3Z = new DataAttribute<double>(loadSet.DryBulkCargo.IntersectPt3Z.Value, "Intersection point 3, Z-coordinate", "m");
            }
            // Same optional copy for steel coil loads. A load set may carry both blocks, one, or
            // neither, and each is handled independently of the other.
            if (loadSet.SteelCoil != null)
            {
                // Built new from values only, like the dry bulk block, so the snapshot keeps the
                // steel coil masses, positions and accelerations as they were at construction.
                m_loadSet.SteelCoil = new SteelCoilIntermediate();
                m_loadSet.SteelCoil.Mass_IB_SC_mscib = new DataAttribute<double>(loadSet.SteelCoil.Mass_IB_SC_mscib.Value, "Equivalent mass of steel coils acting on the inner bottom, Msc-ib", "t");
                m_loadSet.SteelCoil.Coefficient_ks = new DataAttribute<double>(loadSet.SteelCoil.Coefficient_ks.Value, "Coefficient, Ks", "-");
                m_loadSet.SteelCoil.Coefficient_ck = new DataAttribute<double>(loadSet.SteelCoil.Coefficient_ck.Value, "Coefficient, Ck", "-");
                m_loadSet.SteelCoil.Mass_HS_SC_mschs = new DataAttribute<double>(loadSet.SteelCoil.Mass_HS_SC_mschs.Value, "Equivalent mass of steel coils acting on the hopper side, Msc-hs", "t");
                m_loadSet.SteelCoil.Xgsc = new DataAttribute<double>(loadSet.SteelCoil.Xgsc.Value, "Longitudinal position of center of gravity of steel coil, x_GSC", "m");
                m_loadSet.SteelCoil.Ygsc = new DataAttribute<double>(loadSet.SteelCoil.Ygsc.Value, "Transverse position of center of gravity of steel coil, y_GSC", "m");
                m_loadSet.SteelCoil.Zgsc = new DataAttribute<double>(loadSet.SteelCoil.Zgsc.Value, "Vertical position of center of gravity of steel coil, z_GSC", "m");
                m_loadSet.SteelCoil.Thetah = new DataAttribute<double>(loadSet.SteelCoil.Thetah.Value, "Angle inbetween inner bottom plate and hopper sloping plate , thetah", "deg");
                m_loadSet.SteelCoil.AR = new DataAttribute<double>(loadSet.SteelCoil.AR.Value, "Tangential acceleration,ar", "m/s2");
                m_loadSet.SteelCoil.Epcelon = new DataAttribute<double>(loadSet.SteelCoil.Epcelon.Value, "Coefficient, epsilon", "-");
                m_loadSet.SteelCoil.VertAccelerationAtSC_az = new DataAttribute<double>(loadSet.SteelCoil.VertAccelerationAtSC_az.Value, "Vertical acceleration calculated at center of gravity of steel coil cargo, az", "m/s2");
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
            // Same copies as the first full constructor, but LoadCase comes from the loadCase
            // argument and no buckling object is taken, so CurrentBuckling stays null. Every
            // source Value is read before the counter step, so null inputs throw without advancing
            // id.
            m_hgLoads = new IntermediateHullGirder();
            m_hgLoads.SigmHg = new DataAttribute<double>(hullGirderLoads.SigmHg.Value, "Normal stress, sigma_hg", "N/mm2");
            m_hgLoads.Fbeta = new DataAttribute<double>(hullGirderLoads.Fbeta.Value, "Heading correction factor, f_beta", "-");
            m_hgLoads.Fp = new DataAttribute<double>(hullGirderLoads.Fp.Value, "Coefficient, f_p", "-");
            m_hgLoads.Cwv = new DataAttribute<double>(hullGirderLoads.Cwv.Value, "Load combination factor for vertical wave bending moment, Cwv", "-");
            m_hgLoads.Cwh = new DataAttribute<double>(hullGirderLoads.Cwh.Value, "Load combination factor for horizontal wave bending moment, Cwh", "-");
            m_hgLoads.MwvLC = new DataAttribute<double>(hullGirderLoads.MwvLC.Value, "Vertical wave bending moment, Mwv-LC", "kNm");
            m_hgLoads.MwhLC = new DataAttribute<double>(hullGirderLoads.MwhLC.Value, "Horizontal wave bending moment, Mwh-LC", "kNm");
            m_hgLoads.Cw = new DataAttribute<double>(hullGirderLoads.Cw.Value, "Wave coefficient, Cw", "m");
            m_hgLoads.Mwh = new DataAttribute<double>(hullGirderLoads.Mwh.Value, "Horizontal wave bending moment, Mwh", "kNm");
            m_hgLoads.MswHog = new DataAttribute<double>(hullGirderLoads.MswHog.Value, "Permissible bending moment in hogging conditions", "kNm");
            m_hgLoads.MswSag = new DataAttribute<double>(hullGirderLoads.MswSag.Value, "Permissible bending moment in sagging conditions", "kNm");
            m_hgLoads.MwvHog = new DataAttribute<double>(hullGirderLoads.MwvHog.Value, "Vertical wave bending moment in hogging condition, Mwv_h", "kNm");
            m_hgLoads.MwvSag = new DataAttribute<double>(hullGirderLoads.MwvSag.Value, "Vertical wave bending moment in sagging condition, Mwv_s", "kNm");
            m_hgLoads.SigmHgHog = new DataAttribute<double>(hullGirderLoads.SigmHgHog.Value, "Sigma_hg with sagging still water bending moment", "N/mm2");
            m_hgLoads.SigmHgSag = new DataAttribute<double>(hullGirderLoads.SigmHgSag.Value, "Sigma_hg with hogging still water bending moment", "N/mm2");
            m_hgLoads.Fm = new DataAttribute<double>(hullGirderLoads.Fm.Value, "Coefficient, f_m", "-");
            m_hgLoads.NAz = new DataAttribute<double>(hullGirderLoads.NAz.Value, "Distance from baseline to horizontal neutral axis, z_n", "m");
            m_hgLoads.Iyy = new DataAttribute<double>(hullGirderLoads.Iyy.Value, "Net vertical hull girder moment of inertia, Iy-n50", "m4");
            m_hgLoads.Izz = new DataAttribute<double>(hullGirderLoads.Izz.Value, "Net horizontal hull girder moment of inertia, Iz-n50", "m4");
            // The same static switch as in the first constructor decides whether the four moment
            // formulas are copied. Changing the set of copied formulas in one constructor does not
            // affect the other.
            if (Composite.IntermediateCalc == true)
            {
                m_hgLoads.MswHog.SetFormula(hullGirderLoads.MswHog.Formula);
                m_hgLoads.MswSag.SetFormula(hullGirderLoads.MswSag.Formula);
                m_hgLoads.MwvHog.SetFormula(hullGirderLoads.MwvHog.Formula);
                m_hgLoads.MwvSag.SetFormula(hullGirderLoads.MwvSag.Formula);
            }
            m_localScantling = new IntermediateLocalScantling();
            m_localScantling.NetThickness = new DataAttribute<double>(localScantling.NetThickness.Value, "Required net thickness of the load case", "mm");
            m_localScantling.NetShearThickness_Tshrn50 = new DataAttribute<double>(localScantling.NetShearThickness_Tshrn50.Value, " Maximum required net thickness, t-shear", "mm");
            m_localScantling.PerBendingStressCoeff = new DataAttribute<double>(localScantling.PerBendingStressCoeff.Value, "Permisible bending stress coefficient, Ca", "-");
            m_localScantling.MaterialFactor = new DataAttribute<double>(localScantling.MaterialFactor.Value);
            m_localScantling.PerBendingStressCoeffMax = new DataAttribute<double>(localScantling.PerBendingStressCoeffMax.Value, "Maximum permissible bending stress coefficient, Ca_max", "-");
            m_localScantling.Alpha = new DataAttribute<double>(localScantling.Alpha.Value, " Coefficient, alpha", "-");
            m_localScantling.Beta = new DataAttribute<double>(localScantling.Beta.Value, " Coefficient, beta", "-");
            m_localScantling.Si = new DataAttribute<double>(localScantling.Si.Value, "Coefficient, Chi", "-");
            m_localScantling.PerShearStressCoeff = new DataAttribute<double>(localScantling.PerShearStressCoeff.Value, "Permissible shear stress coefficient,Ct", "-");
            m_localScantling.SigmaHgSloshing = new DataAttribute<double>(localScantling.SigmaHgSloshing.Value, "Normal Stress, sigma_hg", "kNm");

            // The load set copy is built in the same order and with the same labels as in the
            // first full constructor.
            m_loadSet = new LoadSet();
            m_loadSet.TotalPressure = new DataAttribute<double>(loadSet.TotalPressure.Value, "Pressure, P", "kN/m2");
            m_loadSet.IntPressure1 = new DataAttribute<double>(loadSet.IntPressure1.Value, "Internal static pressure", "kN/m2");
            m_loadSet.IntPressure2 = new DataAttribute<double>(loadSet.IntPressure2.Value, "Internal dynamic pressure", "kN/m2");
            m_loadSet.ExtPressure1 = new DataAttribute<double>(loadSet.ExtPressure1.Value, "External static pressure value", "kN/m2");
            m_loadSet.ExtPressure2 = new DataAttribute<double>(loadSet.ExtPressure2.Value, "External dynamic pressure value", "kN/m2");
            m_loadSet.TotalForce = new DataAttribute<double>(loadSet.TotalForce.Value, " Total load due to steel coil cargo", "kN");
            m_loadSet.Force1 = new DataAttribute<double>(loadSet.Force1.Value, "Static load", "kN");
            m_loadSet.Force2 = new DataAttribute<double>(loadSet.Force2.Value, "Dynamic load", "kN");
            m_loadSet.LoadCondition = new DataAttribute<EnumLoadingCondition>(loadSet.LoadCondition.Value, "LoadingCondition", "-");
            m_loadSet.LoadScenario = new DataAttribute<EnumDesignLoadScenario>(loadSet.LoadScenario.Value);
            m_loadSet.LoadCondition1 = new DataAttribute<EnumLoadingCondition>(loadSet.LoadCondition.Value, "LoadingCondition", "-");
            // As in the other constructor, Id and LoadSetIdRecord are separate attribute objects
            // holding the same source Id value.
            m_loadSet.Id = new DataAttribute<EnumLoadSetId>(loadSet.Id.Value, "LoadSetID", "-");
            m_loadSet.LoadSetIdRecord = new DataAttribute<EnumLoadSetId>(loadSet.Id.Value, "LoadSetID", "-");
            m_loadSet.IntPressureFlag1 = new DataAttribute<InternalStaticPressureType>(loadSet.IntPressureFlag1.Value, "Internal static pressure component", "-");
            m_loadSet.IntPressureFlag2 = new DataAttribute<InternalDynamicPressureType>(loadSet.IntPressureFlag2.Value, "Internal dynamic pressure component", "-");
            m_loadSet.ExtPressureFlag1 = new DataAttribute<ExternalPressureType>(loadSet.ExtPressureFlag1.Value, "External static pressure component", "-");
            m_loadSet.ExtPressureFlag2 = new DataAttribute<ExternalPressureType>(loadSet.ExtPressureFlag2.Value, "External dynamic pressure component", "-");
            m_loadSet.ForceFlag1 = new DataAttribute<ForceType>(loadSet.ForceFlag1.Value, "Static load", "-");
            m_loadSet.ForceFlag2 = new DataAttribute<ForceType>(loadSet.ForceFlag2.Value, "Dynamic load", "-");
            // The index is reset to 0 here as well, independent of the source's LoadSetIndex.
            m_loadSet.LoadSetIndex = 0;
            m_loadSet.Fulll = new DataAttribute<double>(loadSet.Fulll.Value, "Full-l", "-");
            m_loadSet.Fullt = new DataAttribute<double>(loadSet.Fullt.Value, "Full-t", "-");
            m_loadSet.Fcd = new DataAttribute<double>(loadSet.Fcd.Value, "Factor for joint probability of occurrence of liquid cargo density, fcd", "-");
            m_loadSet.TankIndex = loadSet.TankIndex;
            m_loadSet.CompartmentId = loadSet.CompartmentId;
            m_loadSet.Structureline = loadSet.Structureline;
            m_loadSet.InternalPressure = new DataAttribute<double>(loadSet.InternalPressure.Value, "Internal pressure, P_in", "kN/m2");
            m_loadSet.ExternalPressure = new DataAttribute<double>(loadSet.ExternalPressure.Value, "External pressure, P_ex", "kN/m2");
            // IsEpp and the compartment ID are taken the same way as in the first constructor;
            // compartment must be non-null.
            IsEpp = new DataAttribute<bool>(isEpp);
            CompartmentID = new DataAttribute<int>(compartment.CompartmentID.Value);
            // The passed loadCase is stored under the label Load Case, so unlike the first
            // constructor, LoadCase here can hold a value other than Unknown.
            LoadCase = new DataAttribute<EnumLoadCase>(loadCase, "Load Case", "unit");
       
            // Numbered from the same kind of ref counter: id 0 gives ID 0 and leaves 1 for the
            // next instance built by either constructor with that counter.
            IntermediateLoadSetID = new DataAttribute<int>(id++);
            // No buckling parameter exists in this constructor, so m_Buckling is never assigned
            // here and remains null.
            m_acceleration = intermediateAcceleration;
            // The dry bulk cargo block is copied only when present, exactly as in the first
            // constructor.
            if (loadSet.DryBulkCargo != null)
            {
                m_loadSet.DryBulkCargo = new DryBulkCargoPressureIntermediate();
                m_loadSet.DryBulkCargo.CargoDensity_rhoc = new DataAttribute<double>(loadSet.DryBulkCargo.CargoDensity_rhoc.Value, "Density of dry bulk cargo, rho_c", "t/m3");
                m_loadSet.DryBulkCargo.Coefficient_kc = new DataAttribute<double>(loadSet.DryBulkCargo.Coefficient_kc.Value, "Coefficient, Kc", "-");
                m_loadSet.DryBulkCargo.AngleOfRepose_psi = new DataAttribute<double>(loadSet.DryBulkCargo.AngleOfRepose_psi.Value, "Angle of repose, Psi", "deg");
                m_loadSet.DryBulkCargo.CargoHeightAboveBaseLine_zc = new DataAttribute<double>(loadSet.DryBulkCargo.CargoHeightAboveBaseLine_zc.Value, "Height of the upper surface of the cargo above the baseline, Zc", "m");
                m_loadSet.DryBulkCargo.BulkCargoHeight_hc = new DataAttribute<double>(loadSet.DryBulkCargo.BulkCargoHeight_hc.Value, "Height of bulk cargo from inner bottom, hc", "m");
                m_loadSet.DryBulkCargo.CargoHeightAtCenterLine_hccl = new DataAttribute<double>(loadSet.DryBulkCargo.CargoHeightAtCenterLine_hccl.Value, " hc-CL", "m");
                m_loadSet.DryBulkCargo.Height_h1 = new DataAttribute<double>(loadSet.DryBulkCargo.Height_h1.Value, "Height, h1", "m");
                m_loadSet.DryBulkCargo.LengthCH_lh = new DataAttribute<double>(loadSet.DryBulkCargo.LengthCH_lh.Value, "Length of considered cargo hold, L_H", "m");
                m_loadSet.DryBulkCargo.HHPU = new DataAttribute<double>(loadSet.DryBulkCargo.HHPU.Value, "Distance from inner bottom lower intersection of topside and side shell/ inner side, h_HPU", "m");
                m_loadSet.DryBulkCargo.Height_h2 = new DataAttribute<double>(loadSet.DryBulkCargo.Height_h2.Value, "Height, h2", "m");
                m_loadSet.DryBulkCargo.Height_h11 = new DataAttribute<double>(loadSet.DryBulkCargo.Height_h11.Value, "Height, h11", "m");
                m_loadSet.DryBulkCargo.Height_h22 = new DataAttribute<double>(loadSet.DryBulkCargo.Height_h22.Value, "Height, h22", "m");
                m_loadSet.DryBulkCargo.MaxCargoBreadth_b2 = new DataAttribute<double>(loadSet.DryBulkCargo.MaxCargoBreadth_b2.Value, "Maximum breadth of cargo, B_2", "m");
                m_loadSet.DryBulkCargo.ShadedArea_So = new DataAttribute<double>(loadSet.DryBulkCargo.ShadedArea_So.Value, "Shaded area, S0", "m2");
                m_loadSet.DryBulkCargo.Area_SA = new DataAttribute<double>(loadSet.DryBulkCargo.Area_SA.Value, "S_A", "m2");
                m_loadSet.DryBulkCargo.Ho = new DataAttribute<double>(loadSet.DryBulkCargo.Ho.Value, "h0", "m");
                m_loadSet.DryBulkCargo.IntersectPt1Y = new DataAttribute<double>(loadSet.DryBulkCargo.IntersectPt1Y.Value, "Intersection point 1, Y-coordinate", "m");
                m_loadSet.DryBulkCargo.IntersectPt1Z = new DataAttribute<double>(loadSet.DryBulkCargo.IntersectPt1Z.Value, "Intersection point 1, Z-coordinate", "m");
                m_loadSet.DryBulkCargo.IntersectPt2Y = new DataAttribute<double>(loadSet.DryBulkCargo.IntersectPt2Y.Value, "Intersection point 2, Y-coordinate", "m");
                m_loadSet.DryBulkCargo.IntersectPt2Z = new DataAttribute<double>(loadSet.DryBulkCargo.IntersectPt2Z.Value, "Intersection point 2, Z-coordinate", "m");
                m_loadSet.DryBulkCargo.IntersectPt3Z = new DataAttribute<double>(loadSet.DryBulkCargo.IntersectPt3Z.Value, "Intersection point 3, Z-coordinate", "m");
            }
            // The steel coil block is copied only when present, independently of the dry bulk
            // block.
            if (loadSet.SteelCoil != null)
            {
                m_loadSet.SteelCoil = new SteelCoilIntermediate();
                m_loadSet.SteelCoil.Mass_IB_SC_mscib = new DataAttribute<double>(loadSet.SteelCoil.Mass_IB_SC_mscib.Value, "Equivalent mass of steel coils acting on the inner bottom, Msc-ib", "t");
                m_loadSet.SteelCoil.Coefficient_ks = new DataAttribute<double>(loadSet.SteelCoil.Coefficient_ks.Value, "Coefficient, Ks", "-");
                m_loadSet.SteelCoil.Coefficient_ck = new DataAttribute<double>(loadSet.SteelCoil.Coefficient_ck.Value, "Coefficient, Ck", "-");
                m_loadSet.SteelCoil.Mass_HS_SC_mschs = new DataAttribute<double>(loadSet.SteelCoil.Mass_HS_SC_mschs.Value, "Equivalent mass of steel coils acting on the hopper side, Msc-hs", "t");
                m_loadSet.SteelCoil.Xgsc = new DataAttribute<double>(loadSet.SteelCoil.Xgsc.Value, "Longitudinal position of center of gravity of steel coil, x_GSC", "m");
                m_loadSet.SteelCoil.Ygsc = new DataAttribute<double>(loadSet.SteelCoil.Ygsc.Value, "Transverse position of center of gravity of steel coil, y_GSC", "m");
                m_loadSet.SteelCoil.Zgsc = new DataAttribute<double>(loadSet.SteelCoil.Zgsc.Value, "Vertical position of center of gravity of steel coil, z_GSC", "m");
                m_loadSet.SteelCoil.Thetah = new DataAttribute<double>(loadSet.SteelCoil.Thetah.Value, "Angle inbetween inner bottom plate and hopper sloping plate , thetah", "deg");
                m_loadSet.SteelCoil.AR = new DataAttribute<double>(loadSet.SteelCoil.AR.Value, "Tangential acceleration,ar", "m/s2");
                m_loadSet.SteelCoil.Epcelon = new DataAttribute<double>(loadSet.SteelCoil.Epcelon.Value, "Coefficient, epsilon", "-");
                m_loadSet.SteelCoil.VertAccelerationAtSC_az = new DataAttribute<double>(loadSet.SteelCoil.VertAccelerationAtSC_az.Value, "Vertical acceleration calculated at center of gravity of steel coil cargo, az", "m/s2");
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
            // Returns the copy built in the constructor, or null after the parameterless one.
            get { return m_hgLoads; }
            // The setter replaces the whole hull girder object rather than single values, and no
            // copy is made of the assigned instance.
            set { m_hgLoads = value; }
        }

        /// <summary>The report nodes of the load set's hull girder stress (made on first use).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public IntermediateHullGirderStress HullGirderStress => m_hullGirderStress ?? (m_hullGirderStress = new IntermediateHullGirderStress(this));
        /// <summary>
        /// Excluded from binary serialization here and from JSON through JsonIgnore on the
        /// property, so it is never persisted. It is rebuilt from this instance the first time
        /// HullGirderStress is read, and the ?? assignment makes later reads return that same
        /// object.
        /// </summary>
        [NonSerialized]
        private IntermediateHullGirderStress m_hullGirderStress;

        /// <summary>
        /// Gets or sets the local scantling.
        /// </summary>
        /// <value>The local scantling.</value>
        public IntermediateLocalScantling CurrentLocalScantling
        {
            // Returns the snapshot built in the constructor, or null after the parameterless one;
            // the setter stores the given object without copying it.
            get { return m_localScantling; }
            set { m_localScantling = value; }
        }

        /// <summary>
        /// Gets or sets the acceleration.
        /// </summary>
        /// <value>The acceleration.</value>
        public IntermediateAcceleration CurrentAcceleration
        {
            // Returns the instance passed to the constructor, so it reflects any change made to
            // that object elsewhere.
            get { return m_acceleration; }
            set { m_acceleration = value; }
        }
        /// <summary>
        /// Gets or sets the load set.
        /// </summary>
        /// <value>The load set.</value>
        public LoadSet CurrentLoadSet
        {
            // The LoadCondition property reads through this field, so assigning a different load
            // set here also changes what LoadCondition returns. It yields null when this field is
            // null.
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
        /// <summary>The loading condition of the load set.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<EnumLoadingCondition> LoadCondition => m_loadSet?.LoadCondition;
        /// <summary>
        /// Set to Unknown by the first full constructor, to the argument by the second, and left
        /// null by the parameterless one.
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
            // Plain auto-property. Only the full constructors fill it, so after the parameterless
            // constructor it is null, not false.
            get; set;
        }

        /// <summary>
        /// Gets or sets the buckling.
        /// </summary>
        public IntermediateBuckling CurrentBuckling
        {
            // Null unless the first full constructor received a buckling object or a caller
            // assigns one here.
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
            // Double dispatch: the calculator receives this instance through its
            // IntermediateLoadSet overload and does its work on the copied values. A null
            // calculator throws NullReferenceException here.
            calculator.CalculateRule(this);
        }

        /// <summary>
        /// Accepts the specified tree creator.
        /// </summary>
        /// <param name="treeCreator">The tree creator.</param>
        public void Accept(AIntermediateTreeCreator treeCreator)
        {
            // Same pattern for building report nodes: the tree creator is called with this
            // instance and reads whatever parts have been set on it.
            treeCreator.CreateIntermediate(this);
        }
        #endregion
    }
}
