/*
 * Computes static, dynamic and total forces from steel coil cargo on inner bottom and hopper side
 * or inner hull members, and from locally distributed deck loads, storing them in a LoadSet's
 * Force1, Force2 and TotalForce. A static decision table, shared by all instances, maps ForceType
 * keys to delegates; InitDecTable must run before either CalculateForce overload. Each overload
 * stores the section, member type, load point and assessment type in instance fields, then runs
 * the one table entry chosen by member type and the load set's ForceFlag. The delegates call
 * calculation methods that read those fields and model singletons, and record formula inputs when
 * Composite.IntermediateCalc is set.
 */
namespace Csrs.RuleEngine
{
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.StructuralObjects;
    using Csrs.DataModel;
    using Csrs.DataModel.Entities;
    using Csrs.NonRuleCalculationsModule;
    using Microsoft.Practices.Unity;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Csrs.DataModelModule;

    /// <summary>
    /// This is the force class.
    /// </summary>
    public class Force
    {
        /// <summary>
        /// Delegate, to define the type of approach for force calculation.
        /// </summary>
        /// <param name="force">The force</param>
        /// <param name="loadSet">The load set</param>
        /// <param name="acceleration">The acceleration</param>
        /// <param name="loadCase">The load case</param>
        /// <param name="lcf">Load combination factor</param>
        /// <param name="hullGirderLoads">The hull girder loads</param>
        /// <param name="compartment">The section compartment</param>
        private delegate void ForceDelegate(Force force, LoadSet loadSet, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads, CompartmentInformation compartment);

        /// <summary>
        /// The current section id
        /// </summary>
        protected int m_currentSectionID;

        /// <summary>
        /// The load combination factor C_YR
        /// </summary>        
        protected double CoefficientCyr;
        /// <summary>
        /// The load combination factor C_YS
        /// </summary>        
        protected double CoefficientCys;
        /// <summary>
        /// The load combination factor C_YG
        /// </summary>        
        protected double CoefficientCyg;
        /// <summary>
        /// The load combination factor C_XG
        /// </summary>
        protected double CoefficientCxg;

        /// <summary>
        /// The height of the double bottom
        /// </summary>        
        protected DataAttribute<double> HeightOfDoubleBottom;

        /// <summary>
        /// The member type
        /// </summary>        
        protected StrakeTypes m_memberType = StrakeTypes.DefaultStrakeType;

        /// <summary>
        /// The load calculation point.
        /// </summary>        
        protected Point3D LoadCalculationPoint = new Point3D();

        /// <summary>
        /// Defining Nonrule manager
        /// </summary>
        protected INonRuleManager m_nonRuleManaager = new NonRuleManager();

        /// <summary>
        /// Defining assessment type
        /// </summary>
        protected AssessmentType m_currentassessmentType = AssessmentType.None;

        /// <summary>
        /// A decision table to select appropriate forcesset on EnumForceType via delegate.
        /// </summary>
        private static ConcurrentDecisionTable<ForceType, ForceDelegate> sm_ForceDecTable;

        /// <summary>
        /// The distance between the floors
        /// </summary>        
        protected double m_distBetFloors;

        /// <summary>
        /// The dictionary containing number of loading points per EPP
        /// </summary>        
        protected Dictionary<int, int> m_noOfLoadPts_n2 = new Dictionary<int, int>();

        /// <summary>
        /// Initializes a new instance of the <see cref="Force"/> class.
        /// </summary>
        public Force()
        {
            // The four load combination coefficients start at zero, and only the dynamic
            // CalculateForce overload assigns them. The steel coil total-force methods read them,
            // so they depend on that overload having run for the current case.
            this.CoefficientCxg = 0.0;
            this.CoefficientCyg = 0.0;
            this.CoefficientCyr = 0.0;
            this.CoefficientCys = 0.0;
            // Placeholder for the double bottom height. Both CalculateForce overloads overwrite it
            // from the current section's Hdb before dispatch, and the steel coil methods use it
            // for the vertical centre of gravity.
            HeightOfDoubleBottom = new DataAttribute<double>(0, "Height of double bottom at centerline, hDB", "m");
        }

        /// <summary>
        /// Decision table to calculate forces
        /// </summary>        
        public void InitDecTable()
        {
            // Calls the virtual filler, so an overriding type's version is the one that runs.
            this.InitInternalForceDecTable();
        }

        /// <summary>
        /// Fills the decision table of force calculations once.
        /// </summary>
        public virtual void InitInternalForceDecTable()
        {
            // The table is static, so it is filled once and later calls do nothing. Every delegate
            // receives the Force instance explicitly, which lets one shared table act on whichever
            // instance's fields are current.
            if (Force.sm_ForceDecTable == null)
            {
                // Each key below is added once to this new table.
                Force.sm_ForceDecTable = new ConcurrentDecisionTable<ForceType, ForceDelegate>();

                // Inner bottom static case: only the static force Fsc-ib-s is computed.
                Force.sm_ForceDecTable.TryAdd(ForceType.SteelCoilforceonInnerBottom, delegate(Force force, LoadSet loadSet, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads, CompartmentInformation compartment)
                {
                    // Force1 is zeroed first. If the calculation below skips its work, or logs and
                    // swallows an exception, the load set then shows 0 rather than a value left
                    // from an earlier call.
                    loadSet.Force1.SetValue(0);
                    ((DataAttribute<double>)loadSet.TotalForce).SetDescription(((DataAttribute<double>)loadSet.TotalForce).Description + " ,Fsc-ib");
                    ((DataAttribute<double>)loadSet.Force1).SetDescription(((DataAttribute<double>)loadSet.Force1).Description + " on the inner bottom, Fsc-ib-s");
                    // A fresh intermediate holder is attached because the mass and force methods
                    // read and write their working terms (sign, coefficients, mass) through
                    // loadSet.SteelCoil, and terms from earlier cases must not mix in.
                    loadSet.SteelCoil = new SteelCoilIntermediate();
                    force.StaticCargoSteelForce_fscibs(loadSet);
                });

                // Hopper side static case, which uses the hopper side mass and formulas. The
                // calculation sets only Force1; the static CalculateForce copies it into
                // TotalForce for CargoSteelCoil load sets.
                Force.sm_ForceDecTable.TryAdd(ForceType.SteelCoilforceonHopperSide, delegate(Force force, LoadSet loadSet, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads, CompartmentInformation compartment)
                {
                    loadSet.Force1.SetValue(0);
                    ((DataAttribute<double>)loadSet.TotalForce).SetDescription(((DataAttribute<double>)loadSet.TotalForce).Description + " ,Fsc-hs");
                    ((DataAttribute<double>)loadSet.Force1).SetDescription(((DataAttribute<double>)loadSet.Force1).Description + " on hopper side due to steel coil cargo, Fsc-hs-s");
                    loadSet.SteelCoil = new SteelCoilIntermediate();
                    force.StaticCargoSteelForce_fschss(loadSet);
                });

                // Inner bottom dynamic case. Both Force1 and Force2 are zeroed so that a skipped
                // or failed step leaves zeros instead of stale values.
                Force.sm_ForceDecTable.TryAdd(ForceType.TotalSteelCoilForceInnerBottom, delegate(Force force, LoadSet loadSet, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads, CompartmentInformation compartment)
                {
                    loadSet.Force1.SetValue(0);
                    loadSet.Force2.SetValue(0);
                    ((DataAttribute<double>)loadSet.TotalForce).SetDescription(((DataAttribute<double>)loadSet.TotalForce).Description + " ,Fsc-ib");
                    ((DataAttribute<double>)loadSet.Force1).SetDescription(((DataAttribute<double>)loadSet.Force1).Description + " on the inner bottom, Fsc-ib-s");
                    ((DataAttribute<double>)loadSet.Force2).SetDescription(((DataAttribute<double>)loadSet.Force2).Description + " on the inner bottom, Fsc-ib-d");
                    loadSet.SteelCoil = new SteelCoilIntermediate();

                    // The load case, load combination factor and compartment are passed because
                    // the total adds a dynamic part, evaluated from accelerations at the coil
                    // centre of gravity, whose X comes from the compartment.
                    force.TotalCargoSteelForce_fscib(acceleration, loadSet, loadCase, lcf, compartment);
                });

                // Hopper side dynamic case; Force1 and Force2 are zeroed for the same reason as
                // the inner bottom entry.
                Force.sm_ForceDecTable.TryAdd(ForceType.TotalSteelCoilForceHopperSide, delegate(Force force, LoadSet loadSet, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads, CompartmentInformation compartment)
                {
                    loadSet.Force1.SetValue(0);
                    loadSet.Force2.SetValue(0);
                    ((DataAttribute<double>)loadSet.TotalForce).SetDescription(((DataAttribute<double>)loadSet.TotalForce).Description + " ,Fsc-hs");
                    ((DataAttribute<double>)loadSet.Force1).SetDescription(((DataAttribute<double>)loadSet.Force1).Description + " on hopper side due to steel coil cargo, Fsc-hs-s");
                    ((DataAttribute<double>)loadSet.Force2).SetDescription(((DataAttribute<double>)loadSet.Force2).Description + " on hopper side due to steel coil cargo, Fsc-hs-d");
                    loadSet.SteelCoil = new SteelCoilIntermediate();

                    // Only the acceleration is passed. The load combination coefficients come from
                    // the fields set by the dynamic CalculateForce.
                    force.TotalCargoSteelForce_fschs(acceleration, loadSet);
                });

                // Static concentrated load case. The body runs only under the AllFilled
                // assessment; under any other assessment the load set is left unchanged.
                Force.sm_ForceDecTable.TryAdd(ForceType.ConcentratedLoadStatic, delegate(Force force, LoadSet loadSet, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads, CompartmentInformation compartment)
                {
                    // Static assessment
                    if (force.m_currentassessmentType == AssessmentType.AllFilled)
                    {
                        loadSet.Force1.SetValue(0);
                        ((DataAttribute<double>)loadSet.TotalForce).SetDescription("Total force due to concentrated load");
                        ((DataAttribute<double>)loadSet.Force1).SetDescription(((DataAttribute<double>)loadSet.Force1).Description + " ,Fu-s");

                        // The section id stored by CalculateForce selects which deck loads are
                        // read.
                        force.ConcentratedLoads_fus(force.m_currentSectionID, loadSet);
                    }
                });

                // Dynamic concentrated load case. It is skipped only when the assessment is
                // PartialFilled and the scenario is S together; PartialFilled with another
                // scenario, or AllFilled with S, still computes.
                Force.sm_ForceDecTable.TryAdd(ForceType.ConcentratedLoadDynamic, delegate(Force force, LoadSet loadSet, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads, CompartmentInformation compartment)
                {
                    // Dynamic assessment
                    if ((force.m_currentassessmentType != AssessmentType.PartialFilled) || (loadSet.LoadScenario.Value != EnumDesignLoadScenario.Scenario_S))
                    {
                        // The TotalForce description is replaced, not appended to, while the two
                        // component descriptions get suffixes.
                        loadSet.Force1.SetValue(0);
                        loadSet.Force2.SetValue(0);
                        ((DataAttribute<double>)loadSet.TotalForce).SetDescription("Total force due to concentrated load");
                        ((DataAttribute<double>)loadSet.Force1).SetDescription(((DataAttribute<double>)loadSet.Force1).Description + " ,Fu-s");
                        ((DataAttribute<double>)loadSet.Force2).SetDescription(((DataAttribute<double>)loadSet.Force2).Description + " ,Fu-d");

                        // The section model is fetched here because ConcentratedLoads_fud takes
                        // the section rather than its id. The load point's X is passed as the
                        // longitudinal position for the acceleration factor.
                        SectionModel section = LongModelinglModel.Instance.GetSection(force.m_currentSectionID);
                        force.ConcentratedLoads_fud(acceleration, hullGirderLoads, loadSet, force.m_currentassessmentType, loadCase, loadSet.LoadScenario.Value, lcf, force.LoadCalculationPoint.X.Value, section);
                    }
                });
            }
        }

        /// <summary>
        /// Static force calculation
        /// </summary>
        /// <param name="sectionID">section id</param>
        /// <param name="strakeType">Cargo hold side member type</param>
        /// <param name="LCP">load calculation point</param>
        /// <param name="AssessmentType">AssessmentType</param>
        /// <param name="loadSet">load Condition for Steel coil</param>       
        /// <param name="compartment">The section compartment</param>
        /// <param name="hullGirderLoads">The hull girder loads</param>
        public virtual void CalculateForce(int sectionID, StrakeTypes strakeType, Point3D LCP, AssessmentType AssessmentType, LoadSet loadSet, CompartmentInformation compartment, HullGirderLoads hullGirderLoads)
        {
            // These fields are the state read by the delegates and calculation methods. They must
            // be set before dispatch, and they stay on the instance after the call.
            this.m_memberType = strakeType;
            this.LoadCalculationPoint = LCP;
            this.m_currentassessmentType = AssessmentType;
            this.m_currentSectionID = sectionID;

            // This overload has no acceleration or load combination factor parameters, so it
            // resolves them from the Unity container and fixes the load case to Laden. The static
            // delegates pass them along but do not use them.
            Acceleration acceleration = ContainerBootstrapper.Container.Resolve<Acceleration>();
            EnumLoadCase loadCase = EnumLoadCase.Laden;
            LoadCombinationFactor lcf = ContainerBootstrapper.Container.Resolve<LoadCombinationFactor>();

            // The number of load points per EPP, keyed by load set index, and the floor spacing
            // are copied from the hull girder loads. The mass methods use them to choose between
            // two equivalent mass formulas.
            m_noOfLoadPts_n2 = hullGirderLoads.NumberOfLoadPoints;
            m_distBetFloors = hullGirderLoads.DistanceBetFloors;

            // Refreshes the double bottom height from the current section before any calculation
            // reads it.
            HeightOfDoubleBottom.SetValue(LongModelinglModel.Instance.GetSection(m_currentSectionID).Hdb.Value);

            // Only the first matching branch runs: inner bottom members with the inner bottom
            // flag, then hopper or inner hull members with the hopper flag, then the static
            // concentrated load if flagged. Once a flag test passes, ContainsKey reads the static
            // table, which throws a NullReferenceException if InitDecTable was never called.
            if (StrakeTypes.InnerBottom == m_memberType && loadSet.ForceFlag.HasFlag(ForceType.SteelCoilforceonInnerBottom) && sm_ForceDecTable.ContainsKey(ForceType.SteelCoilforceonInnerBottom))
            {
                // ForceFlag1 records which force type Force1 now holds.
                loadSet.ForceFlag1.SetValue(ForceType.SteelCoilforceonInnerBottom);
                // SetDescription receives the existing text plus a suffix, so the wording builds
                // up; the delegate then appends its own suffix as well.
                loadSet.Force1.SetDescription(loadSet.Force1.Description + " on the inner bottom, Fsc-ib-s ");
                loadSet.TotalForce.SetDescription(loadSet.TotalForce.Description + " due to steel coil cargo, Fsc-ib ");
                sm_ForceDecTable[ForceType.SteelCoilforceonInnerBottom](this, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment);
            }
            else if ((m_memberType == StrakeTypes.Hopper || m_memberType == StrakeTypes.InnerHull) && loadSet.ForceFlag.HasFlag(ForceType.SteelCoilforceonHopperSide) && sm_ForceDecTable.ContainsKey(ForceType.SteelCoilforceonHopperSide))
            {
                loadSet.ForceFlag1.SetValue(ForceType.SteelCoilforceonHopperSide);
                loadSet.Force1.SetDescription(loadSet.Force1.Description + " on the hopper, Fsc-hs-s ");
                loadSet.TotalForce.SetDescription(loadSet.TotalForce.Description + " due to steel coil cargo, Fsc-hs ");
                // The hopper total gets its rule reference here; the intermediate branch of
                // StaticCargoSteelForce_fschss sets the same reference again.
                loadSet.TotalForce.SetReference("1-4-6/4.2.2");
                sm_ForceDecTable[ForceType.SteelCoilforceonHopperSide](this, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment);
            }
            else if (loadSet.ForceFlag.HasFlag(ForceType.ConcentratedLoadStatic) && sm_ForceDecTable.ContainsKey(ForceType.ConcentratedLoadStatic))
            {
                sm_ForceDecTable[ForceType.ConcentratedLoadStatic](this, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment);
            }

            // For steel coil load sets, TotalForce is overwritten with Force1. This supplies the
            // total in the hopper static case, where the calculation sets only Force1; in the
            // inner bottom case the two are already equal.
            if (loadSet.Id.Value == EnumLoadSetId.CargoSteelCoil)
            {
                loadSet.TotalForce.SetValue(loadSet.Force1.Value);
            }

            // Logging only; the values logged are whatever dispatch left, including zeros when no
            // branch ran.
            CsrsFrameworkHelper.Log(Environment.NewLine + " *** Static-S scenario started****", EnumCategory.Info, EnumPriority.Low);
            CsrsFrameworkHelper.Log(string.Format("Static Force:{0}", ((DataAttribute<double>)loadSet.Force1).Value), EnumCategory.Info, EnumPriority.Low);
            CsrsFrameworkHelper.Log(string.Format("Total Force:{0}", ((DataAttribute<double>)loadSet.TotalForce).Value), EnumCategory.Info, EnumPriority.Low);
            CsrsFrameworkHelper.Log(Environment.NewLine + "*** Static-S scenario ended ****", EnumCategory.Info, EnumPriority.Low);
        }

        /// <summary>
        /// Dynamic and static force calculation.
        /// </summary>
        /// <param name="sectionID">section id</param>
        /// <param name="strakeType">Cargo hold side member type</param>
        /// <param name="LCP">load calculation point</param>
        /// <param name="currentAssessment">AssessmentType</param>
        /// <param name="loadSet">load Condition for Steel coil</param>
        /// <param name="acceleration">The Acceleration</param>
        /// <param name="loadCase">loading condition of the section</param>
        /// <param name="lcf">load combination factor </param>
        /// <param name="hullGirderLoads">The hull girder loads</param>
        /// <param name="compartment">The section compartment</param>
        public virtual void CalculateForce(int sectionID, StrakeTypes strakeType, Point3D LCP, AssessmentType currentAssessment, LoadSet loadSet, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads, CompartmentInformation compartment)
        {
            // XG and L are the longitudinal position and rule length passed to each load
            // combination factor lookup.
            double XG = LCP.X.Value;
            double L = PrincipleParticularsModel.Instance.RuleLength.Value;
            this.m_memberType = strakeType;
            this.LoadCalculationPoint = LCP;
            this.m_currentassessmentType = currentAssessment;
            this.m_currentSectionID = sectionID;

            m_noOfLoadPts_n2 = hullGirderLoads.NumberOfLoadPoints;
            m_distBetFloors = hullGirderLoads.DistanceBetFloors;

            this.HeightOfDoubleBottom.SetValue(LongModelinglModel.Instance.GetSection(m_currentSectionID).Hdb.Value);

            // The coefficients C_YR, C_YS, C_YG and C_XG depend on the assessment type, load case,
            // position, acceleration Ft and rule length. They are kept in fields because
            // TotalCargoSteelForce_fscib reads C_XG and C_YG and TotalCargoSteelForce_fschs reads
            // all four, so they must be computed before dispatch.
            this.CoefficientCyr = lcf.GetLCFValue(this.m_currentassessmentType, loadCase, EnumLCF.ACCYR, XG, acceleration.Ft.Value, L);
            this.CoefficientCys = lcf.GetLCFValue(this.m_currentassessmentType, loadCase, EnumLCF.ACCYS, XG, acceleration.Ft.Value, L);
            this.CoefficientCyg = lcf.GetLCFValue(this.m_currentassessmentType, loadCase, EnumLCF.ACCYG, XG, acceleration.Ft.Value, L);
            this.CoefficientCxg = lcf.GetLCFValue(this.m_currentassessmentType, loadCase, EnumLCF.ACCXG, XG, acceleration.Ft.Value, L);
            // Logging only.
            CsrsFrameworkHelper.Log(string.Format("\r\n*** For LoadCase:{0} Force calculation started ***\r\n", loadCase), EnumCategory.Info, EnumPriority.Low);

            // Uses the same first-match dispatch as the static overload, but on the total-force
            // flags; the concentrated load fallback is the dynamic one.
            if (StrakeTypes.InnerBottom == m_memberType && loadSet.ForceFlag.HasFlag(ForceType.TotalSteelCoilForceInnerBottom) && sm_ForceDecTable.ContainsKey(ForceType.TotalSteelCoilForceInnerBottom))
            {
                // Force1 will hold the static part and Force2 the dynamic part, so both force
                // types are recorded.
                loadSet.ForceFlag1.SetValue(ForceType.SteelCoilforceonInnerBottom);
                loadSet.ForceFlag2.SetValue(ForceType.TotalSteelCoilForceInnerBottom);
                loadSet.Force1.SetDescription(loadSet.Force1.Description + " on the inner bottom, Fsc-ib-s ");
                loadSet.Force2.SetDescription(loadSet.Force2.Description + " on the inner bottom, Fsc-ib-d ");
                loadSet.TotalForce.SetDescription(loadSet.TotalForce.Description + " due to steel coil cargo, Fsc-ib ");
                sm_ForceDecTable[ForceType.TotalSteelCoilForceInnerBottom](this, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment);
            }
            else if ((m_memberType == StrakeTypes.Hopper || m_memberType == StrakeTypes.InnerHull) && loadSet.ForceFlag.HasFlag(ForceType.TotalSteelCoilForceHopperSide) && sm_ForceDecTable.ContainsKey(ForceType.TotalSteelCoilForceHopperSide))
            {
                loadSet.ForceFlag1.SetValue(ForceType.SteelCoilforceonHopperSide);
                loadSet.ForceFlag2.SetValue(ForceType.TotalSteelCoilForceHopperSide);
                loadSet.Force1.SetDescription(loadSet.Force1.Description + " on the hopper, Fsc-hs-s ");
                loadSet.Force2.SetDescription(loadSet.Force2.Description + " on the hopper, Fsc-hs-d ");
                loadSet.TotalForce.SetDescription(loadSet.TotalForce.Description + " due to steel coil cargo, Fsc-hs ");
                loadSet.TotalForce.SetReference("1-4-6/4.2.2");
                sm_ForceDecTable[ForceType.TotalSteelCoilForceHopperSide](this, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment);
            }
            else if (loadSet.ForceFlag.HasFlag(ForceType.ConcentratedLoadDynamic) && sm_ForceDecTable.ContainsKey(ForceType.ConcentratedLoadDynamic))
            {
                sm_ForceDecTable[ForceType.ConcentratedLoadDynamic](this, loadSet, acceleration, loadCase, lcf, hullGirderLoads, compartment);
            }

            // Unlike the static overload, no copy into TotalForce follows, so the total is
            // whatever the delegate set.
            CsrsFrameworkHelper.Log(String.Format("\r\n Static Force:{0}", ((DataAttribute<double>)loadSet.Force1).Value), EnumCategory.Info, EnumPriority.Low);
            CsrsFrameworkHelper.Log(String.Format("Dynamic Force:{0}", ((DataAttribute<double>)loadSet.Force2).Value), EnumCategory.Info, EnumPriority.Low);
            CsrsFrameworkHelper.Log(String.Format("Total Force:{0}", ((DataAttribute<double>)loadSet.TotalForce).Value), EnumCategory.Info, EnumPriority.Low);
            CsrsFrameworkHelper.Log(string.Format("\r\n*** For LoadCase:{0} Force calculation ended ***\r\n", loadCase), EnumCategory.Info, EnumPriority.Low);
        }

        #region STEEL COIL - COMMON

        /// <summary>
        /// Calculates the mass of the steel coil cargo on the inner bottom and its centre of gravity
        /// </summary>
        /// <param name="loadconditionSC">LoadConditionSC</param>
        /// <param name="loadSet">Loadset</param>
        /// <param name="cOG">Center of gravity</param>
        private void MassOfSteelCoilInnerBottom_Mscib(CHLCForSC loadconditionSC, LoadSet loadSet, out Point3D cOG)
        {
            // epsilon receives the tier count, distanceToCOG the dunnage value, ks the coil length
            // and hDB the coil diameter, and the formulas below are called with those values.
            double epsilon = 0, distanceToCOG = 0, ks = 0.0, qsc = 0.0, numberOfLoadingPoints = 0, ksPrecise = 0.0, ksLinear = 0.0, hDB = 0;
            // cOG is created up front, so the caller always gets a point even if an exception is
            // logged part way. Only its Y and Z are set here.
            cOG = new Point3D();
            try
            {
                SteelCoilIntermediate terms = loadSet.SteelCoil;
                // Epcelon is +1 for a load point at Y >= 0 and -1 for Y < 0. For example, Y = -3.2
                // gives -1 and Y = 0 gives +1.
                terms.Epcelon.SetValue(LoadCalculationPoint.Y.Value >= 0 ? 1 : -1);
                // The rule definition for the section (second argument true) supplies the hold
                // breadth BH. If none is found, the centre of gravity's Y stays at its default.
                CHRuleDefine hull = (CHRuleDefine)m_nonRuleManaager.FrameSpaceInfo.GetHoldorCHBCRuleDefModel(m_currentSectionID, true);
                if (hull != null)
                {
                    cOG.Y.SetValue(InternalLoadsFormula_July2012.CalcCOGinTransverPos_ygsc(terms.Epcelon.Value, hull.BH.Value));
                }

                epsilon = loadconditionSC.SCTiers.Value;
                distanceToCOG = loadconditionSC.Dunnages.Value;
                ks = ((DataAttribute<double>)loadconditionSC.SCLength).Value;
                qsc = ((DataAttribute<double>)loadconditionSC.SCMass).Value;
                hDB = ((DataAttribute<double>)loadconditionSC.SCDiameter).Value;

                // n2 for this load set is looked up by load set index. A missing entry leaves it
                // at 0, which falls in the n2 <= 10 branch below.
                if(m_noOfLoadPts_n2.Count > 0 && m_noOfLoadPts_n2.ContainsKey(loadSet.LoadSetIndex))
                {
                    numberOfLoadingPoints = m_noOfLoadPts_n2[loadSet.LoadSetIndex];
                }

                // Coefficient_ks is 1.4 only for a tier count of exactly 1 with a continuous
                // wooden ceiling; every other case gives 1.0. For example, 2 tiers with a ceiling
                // give 1.0.
                terms.Coefficient_ks.SetValue(epsilon == 1 ? (((DataAttribute<bool>)loadconditionSC.ContWoodCeiling).Value ? 1.4 : 1.0) : 1.0);
                // The vertical centre of gravity takes the double bottom height from the
                // HeightOfDoubleBottom field; the local hDB passed alongside holds the coil
                // diameter.
                cOG.Z.SetValue(InternalLoadsFormula_July2012.CalcCOGinVerticalPos_zgsc(HeightOfDoubleBottom.Value, epsilon, hDB));

                // Both candidate masses are always computed; the choice below depends only on n2
                // and the dunnage value.
                ksPrecise = InternalLoadsFormula_July2012.CalcEquivalentMassOfSteelCoils_msc_ib(terms.Coefficient_ks.Value, qsc, epsilon, numberOfLoadingPoints, distanceToCOG);
                ksLinear = InternalLoadsFormula_July2012.CalcEquivalentMassOfSteelCoilsForn2gt10_msc_ib(terms.Coefficient_ks.Value, qsc, epsilon, m_distBetFloors, ks);
                // The first formula is used only when n2 <= 10 and the dunnage value <= 5;
                // otherwise the second is used. For example, n2 = 8 with dunnage 3 uses the first,
                // while n2 = 8 with dunnage 6, or n2 = 12 with dunnage 3, uses the second.
                terms.Mass_IB_SC_mscib.SetValue(numberOfLoadingPoints <= 10 ? (distanceToCOG <= 5 ? ksPrecise : ksLinear) : ksLinear);

                CsrsFrameworkHelper.Log(string.Format("\r\n  n2 : {0}, ks : {1}, mscib : {2} \r\n", numberOfLoadingPoints, terms.Coefficient_ks.Value, terms.Mass_IB_SC_mscib.Value), EnumCategory.Info, EnumPriority.Low);
                CsrsFrameworkHelper.Log(string.Format("\r\n Epsilon: {0}, COG Y: {1}, COG Z: {2}", terms.Epcelon.Value, cOG.Y.Value, cOG.Z.Value), EnumCategory.Info, EnumPriority.Low);

                // With intermediate reporting on, the mass records its inputs as children for the
                // report.
                if (Composite.IntermediateCalc)
                {
                    terms.Mass_IB_SC_mscib.AddX1(terms.Coefficient_ks, "1-4-6/4.3.1", "");
                    terms.Mass_IB_SC_mscib.AddX1(loadconditionSC.SCMass, "1-4-6/Symbols", "");
                    terms.Mass_IB_SC_mscib.AddX1(loadconditionSC.SCTiers, "1-4-6/Symbols", "");
                    terms.Mass_IB_SC_mscib.AddX1(loadconditionSC.Dunnages, "1-4-6/Symbols", "");
                    // n2, with the coil length and floor spacing nested under it, is listed only
                    // in the first-formula case. The coil length and floor spacing are listed
                    // directly only when n2 > 10 and the dunnage value > 5.
                    if (numberOfLoadingPoints <= 10 && distanceToCOG <= 5)
                    {
                        DataAttribute<double> data = new DataAttribute<double>(numberOfLoadingPoints, "Number of load points per EPP of the inner bottom, n2", "-");
                        terms.Mass_IB_SC_mscib.AddX1(data, "1-4-6/Symbols", "");
                        data.AddX1(loadconditionSC.SCLength, "1-4-6/Symbols", "");
                        data.AddX1(new DataAttribute<double>(m_distBetFloors, "Distance between floors, l", "m"), "1-4-6/Symbols", "");
                    }
                    if (numberOfLoadingPoints > 10 && distanceToCOG > 5)
                    {
                        terms.Mass_IB_SC_mscib.AddX1(loadconditionSC.SCLength, "1-4-6/Symbols", "");
                        terms.Mass_IB_SC_mscib.AddX1(new DataAttribute<double>(m_distBetFloors, "Distance between floors, l", "m"), "1-4-6/Symbols", "");
                    }

                    // Ygsc records the hold breadth and sign as its inputs, while the transverse
                    // position itself was placed in cOG.Y above.
                    if(hull != null)
                        terms.Ygsc.AddX1(hull.BH, "1-4-6/Symbols", "");
                    
                    terms.Ygsc.AddX1(terms.Epcelon, "1-4-6/4.1.5", "");
                }
            }
            catch (Exception exp)
            {
                // A failure is logged and swallowed, so the caller continues with whatever mass
                // and centre of gravity were set before the exception.
                CsrsFrameworkHelper.Log("steel coil force - mass of inner bottom calculation error", exp, EnumCategory.Error, EnumPriority.High);
            }
        }

        /// <summary>
        /// Result is fscibs
        /// </summary>
        /// <param name="loadSet">load condition</param>
        public void StaticCargoSteelForce_fscibs(LoadSet loadSet)
        {
            // cOG only receives the out parameter; the static force needs just the mass.
            double fscibs = 0;
            Point3D cOG = new Point3D();

            try
            {
                // The hold model (second argument false) provides the per-load-set load
                // conditions. Nothing is computed unless the member is inner bottom, the hold is
                // found and it has at least one load condition; otherwise Force1 keeps the
                // delegate's 0.
                Hold section = (Hold)m_nonRuleManaager.FrameSpaceInfo.GetHoldorCHBCRuleDefModel(m_currentSectionID, false);
                if (m_memberType == StrakeTypes.InnerBottom && null != section && section.LoadConditions.Count > 0)
                {                          
                    // LoadSetIndex is one-based: index 1 reads LoadConditions[0]. An index of 0 or
                    // beyond the count throws, and the catch below logs it.
                    MassOfSteelCoilInnerBottom_Mscib(section.LoadConditions[loadSet.LoadSetIndex - 1], loadSet, out cOG);
                    fscibs = InternalLoadsFormula_July2012.CalcStaticLoadOnInnerBottomDueToSteelCoils_fsc_ib_s(loadSet.SteelCoil.Mass_IB_SC_mscib.Value);
                    // Force1 and TotalForce both get the static value, since this case has no
                    // dynamic part.
                    loadSet.Force1.SetValue(fscibs);
                    loadSet.TotalForce.SetValue(fscibs);

                    CsrsFrameworkHelper.Log(string.Format("\r\n fscibs: {0}", fscibs), EnumCategory.Info, EnumPriority.Low);
                    if (Composite.IntermediateCalc)
                    {
                        loadSet.TotalForce.SetReference("1-4-6/4.2.1");
                        loadSet.Force1.SetReference("1-4-6/4.3.1");
                        // Existing TotalForce inputs are cleared so the report shows Force1 as its
                        // only contributor, not entries from earlier calls.
                        if (loadSet.TotalForce.X1 != null)
                        {
                            loadSet.TotalForce.X1.Clear();
                        }
                        loadSet.TotalForce.AddX1(loadSet.Force1, "1-4-6/4.3.1", "");
                        loadSet.Force1.AddX1(loadSet.SteelCoil.Mass_IB_SC_mscib, "1-4-6/4.3.1", "");
                        loadSet.Force1.AddX1(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                    }
                }
            }
            catch (Exception exp)
            {
                CsrsFrameworkHelper.Log("Fscibs force calculation error", exp, EnumCategory.Error, EnumPriority.High);
            }
        }

        /// <summary>
        /// Result is Fscibs, Fscibd and Fscib.
        /// </summary>
        /// <param name="acceleration">Acceleration</param>        
        /// <param name="loadset">Load condition for steel coil</param>
        /// <param name="loadCase">loading condition of the section</param>
        /// <param name="lcf">load combination factor </param>
        /// <param name="compartment">The section compartment</param>
        public void TotalCargoSteelForce_fscib(Acceleration acceleration, LoadSet loadset, EnumLoadCase loadCase, LoadCombinationFactor lcf, CompartmentInformation compartment)
        {
            // The hold is fetched outside the try, so an exception from that lookup or cast
            // reaches the caller instead of being logged.
            double fscib = 0, fscibD = 0;
            Point3D cOG = new Point3D();
            Hold section = (Hold)m_nonRuleManaager.FrameSpaceInfo.GetHoldorCHBCRuleDefModel(m_currentSectionID, false);
            try
            {
                if (m_memberType == StrakeTypes.InnerBottom && null != section && section.LoadConditions.Count > 0)
                {                    
                    // The mass method fills the mass on loadset.SteelCoil and the centre of
                    // gravity's Y and Z. Force1 then gets the static force from that mass.
                    MassOfSteelCoilInnerBottom_Mscib(section.LoadConditions[loadset.LoadSetIndex - 1], loadset, out cOG);
                    loadset.Force1.SetValue(InternalLoadsFormula_July2012.CalcStaticLoadOnInnerBottomDueToSteelCoils_fsc_ib_s(loadset.SteelCoil.Mass_IB_SC_mscib.Value));
                    // X comes from the compartment's centre of gravity, which completes the point
                    // where accelerations are evaluated.
                    cOG.X.SetValue(compartment.COG.X.Value);
                    // This must run before acceleration.AccCOG.Z is read on the next line as the
                    // vertical acceleration at the coils.
                    AccCOGAtPartialFilled(acceleration, loadCase, lcf, cOG);
                    loadset.SteelCoil.VertAccelerationAtSC_az.SetValue(acceleration.AccCOG.Z.Value);

                    fscibD = InternalLoadsFormula_July2012.CalcDynamicLoadOnInnerBottomDueToSteelCoils_fsc_ib_d(loadset.SteelCoil.Mass_IB_SC_mscib.Value, loadset.SteelCoil.VertAccelerationAtSC_az.Value);
                    // The total combines the static and dynamic forces with C_XG, phi, C_YG and
                    // theta, using the coefficients stored by the dynamic CalculateForce.
                    fscib = InternalLoadsFormula_July2012.CalcTotalLoadDueToSteelCoilCargoesOnInnerBottom_fsc_ib(CoefficientCxg, acceleration.Phi.Value, CoefficientCyg, acceleration.Theta.Value, loadset.Force1.Value, fscibD);

                    loadset.Force2.SetValue(fscibD);
                    // A negative total is stored as 0. For example, a formula result of -15 gives
                    // TotalForce 0, while Force2 keeps its signed value.
                    loadset.TotalForce.SetValue(Math.Max(fscib, 0.0));

                    CsrsFrameworkHelper.Log(string.Format("\r\n  phi : {0}, theta : {1}, aZ : {2}  \r\n", acceleration.Phi.Value, acceleration.Theta.Value, loadset.SteelCoil.VertAccelerationAtSC_az.Value), EnumCategory.Info, EnumPriority.Low);
                    CsrsFrameworkHelper.Log(string.Format("\r\n fscibd: {0}, fscib: {1}, COG X", fscibD, fscib, cOG.X.Value), EnumCategory.Info, EnumPriority.Low);
                }
            }
            catch (Exception exp)
            {
                // Logged and swallowed; any forces already set stay as they were.
                CsrsFrameworkHelper.Log("Fscib force calculation error", exp, EnumCategory.Error, EnumPriority.High);
            }
        }

        #endregion

        #region STEEL COIL - HOPPER SIDE AND INNER SIDE STIFFENER

        /// <summary>
        /// Result is mschs
        /// </summary>
        /// <param name="loadconditionCH">load condition</param>
        /// <param name="loadSet">loadset</param>
        protected void MassOfSteelCoilHopperSideOrInnerHull_Mschs(CHLCForSC loadconditionCH, LoadSet loadSet)
        {
            double epsilon = 0, distanceToCOG = 0, ks = 0.0, qsc = 0.0, numberOfLoadingPoints = 0;
            // ck defaults to 2.0 before the try, so this line needs loadSet.SteelCoil to be set,
            // which each steel coil delegate does.
            loadSet.SteelCoil.Coefficient_ck.SetValue(2.0);
            try
            {
                SteelCoilIntermediate terms = loadSet.SteelCoil;
                epsilon = loadconditionCH.SCTiers.Value;
                distanceToCOG = loadconditionCH.Dunnages.Value;
                ks = ((DataAttribute<double>)loadconditionCH.SCLength).Value;
                qsc = ((DataAttribute<double>)loadconditionCH.SCMass).Value;

                if (m_noOfLoadPts_n2.Count > 0 && m_noOfLoadPts_n2.ContainsKey(loadSet.LoadSetIndex))
                {
                    numberOfLoadingPoints = m_noOfLoadPts_n2[loadSet.LoadSetIndex];
                }

                // ck is 3.2 for two or more tiers. Below that, it is 3.2 only with a continuous
                // wooden ceiling and key coil location AA1. For example, one tier with a ceiling
                // at another location gives 2.0, and one tier without a ceiling keeps 2.0.
                if (epsilon >= 2.0)
                {
                    terms.Coefficient_ck.SetValue(3.2);
                }
                else if (((DataAttribute<bool>)loadconditionCH.ContWoodCeiling).Value)
                {
                    terms.Coefficient_ck.SetValue(((DataAttribute<EnumKeyCoilLocation>)loadconditionCH.KeyCoilLoc).Value == EnumKeyCoilLocation.AA1 ? 3.2 : 2.0);
                }
                // Neither hopper side mass formula takes the tier count; tiers act only through
                // ck.
                double ckPrecise = InternalLoadsFormula_July2012.CalcEquivalentMassOfSteelCoils_msc_hs(terms.Coefficient_ck.Value, qsc, numberOfLoadingPoints, distanceToCOG);
                double ckLinear = InternalLoadsFormula_July2012.CalcEquivalentMassOfSteelCoilsForn2gt10_msc_hs(terms.Coefficient_ck.Value, qsc, m_distBetFloors, ks);
                // Uses the same selection as the inner bottom mass: the first formula only when n2
                // <= 10 and the dunnage value <= 5, else the second.
                terms.Mass_HS_SC_mschs.SetValue(numberOfLoadingPoints <= 10 ? (distanceToCOG <= 5 ? ckPrecise : ckLinear) : ckLinear);

                CsrsFrameworkHelper.Log(string.Format("\r\n  n2 : {0}, ck : {1}, mschs : {2} \r\n", numberOfLoadingPoints, terms.Coefficient_ck.Value, terms.Mass_HS_SC_mschs.Value), EnumCategory.Info, EnumPriority.Low);

                if (Composite.IntermediateCalc)
                {
                    terms.Mass_HS_SC_mschs.AddX1(terms.Coefficient_ck, "1-4-6/4.3.2", "");
                    terms.Mass_HS_SC_mschs.AddX1(loadconditionCH.SCMass, "1-4-6/Symbols", "");
                    terms.Mass_HS_SC_mschs.AddX1(loadconditionCH.Dunnages, "1-4-6/Symbols", "");
                    // The extra inputs are listed under the same two conditions as in the inner
                    // bottom mass.
                    if (numberOfLoadingPoints <= 10 && distanceToCOG <= 5)
                    {
                        DataAttribute<double> data = new DataAttribute<double>(numberOfLoadingPoints, "Number of load points per EPP of the inner bottom, n2", "-");
                        terms.Mass_HS_SC_mschs.AddX1(data, "1-4-6/Symbols", "");
                        data.AddX1(loadconditionCH.SCLength, "1-4-6/Symbols", "");
                        data.AddX1(new DataAttribute<double>(m_distBetFloors, "Distance between floors, l", "m"), "1-4-6/Symbols", "");
                    }
                    if (numberOfLoadingPoints > 10 && distanceToCOG > 5)
                    {
                        terms.Mass_HS_SC_mschs.AddX1(loadconditionCH.SCLength, "1-4-6/Symbols", "");
                        terms.Mass_HS_SC_mschs.AddX1(new DataAttribute<double>(m_distBetFloors, "Distance between floors, l", "m"), "1-4-6/Symbols", "");
                    }
                }
            }
            catch (Exception exp)
            {
                // Logged and swallowed; ck and the mass keep whatever values they reached.
                CsrsFrameworkHelper.Log("steel coil force - mass of hopper calculation error", exp, EnumCategory.Error, EnumPriority.High);
            }
        }

        /// <summary>
        /// Result is fschss
        /// </summary>
        /// <param name="loadSet">loadconditions</param>
        public virtual void StaticCargoSteelForce_fschss(LoadSet loadSet)
        {
            double fschss = 0.0;
            try
            {
                Hold section = (Hold)m_nonRuleManaager.FrameSpaceInfo.GetHoldorCHBCRuleDefModel(m_currentSectionID, false);
                // Only hopper and inner hull members are calculated. For any other member type,
                // Force1 stays at the delegate's 0.
                if (StrakeTypes.Hopper == m_memberType || StrakeTypes.InnerHull == m_memberType)
                {
                    if (null != section && section.LoadConditions.Count > 0)
                    {
                        // The load condition is read with the same one-based LoadSetIndex as on
                        // the inner bottom.
                        MassOfSteelCoilHopperSideOrInnerHull_Mschs(section.LoadConditions[loadSet.LoadSetIndex - 1], loadSet);
                        fschss = InternalLoadsFormula_July2012.CalcStaticLoadOnHopperSideDueToSteelCoils_fsc_hs_s(loadSet.SteelCoil.Mass_HS_SC_mschs.Value);
                        // Only Force1 is set. TotalForce comes from the copy in the static
                        // CalculateForce when the load set is CargoSteelCoil.
                        loadSet.Force1.SetValue(fschss);

                        CsrsFrameworkHelper.Log(string.Format("\r\n  fschss : {0}, mschs: {1}", fschss, loadSet.SteelCoil.Mass_HS_SC_mschs.Value), EnumCategory.Info, EnumPriority.Low);

                        if (Composite.IntermediateCalc)
                        {
                            loadSet.TotalForce.SetReference("1-4-6/4.2.2");
                            loadSet.Force1.SetReference("1-4-6/4.3.2");
                            // Clears earlier TotalForce inputs so that Force1 is its only listed
                            // contributor.
                            if (loadSet.TotalForce.X1 != null)
                            {
                                loadSet.TotalForce.X1.Clear();
                            }

                            loadSet.TotalForce.AddX1(loadSet.Force1, "1-4-6/4.3.1", "");
                            loadSet.Force1.AddX1(loadSet.SteelCoil.Mass_HS_SC_mschs, "1-4-6/4.3.2", "");
                            loadSet.Force1.AddX1(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                CsrsFrameworkHelper.Log("Fschss force calculation error", exp, EnumCategory.Error, EnumPriority.High);
            }
        }

        /// <summary>
        /// Result is Fschsd, Fschs.
        /// </summary>
        /// <param name="acceleration">Acceleration details</param>        
        /// <param name="loadset">Load condition for steel coil</param>
        public virtual void TotalCargoSteelForce_fschs(Acceleration acceleration, LoadSet loadset)
        {
            // All geometry starts at 0, so a missing rule definition leaves the breadths and
            // height at 0 going into the formulas.
            double yTicksE = 0, hDB = 0, fschs = 0.0, R = 0, theta = 0, fschsd = 0.0, bh = 0, bIB = 0, hHPL = 0;

            // R and theta are read before the try, so a null acceleration throws to the caller.
            // The sign is +1 for Y >= 0 and -1 otherwise, as on the inner bottom.
            R = acceleration.R.Value;
            theta = acceleration.Theta.Value;
            loadset.SteelCoil.Epcelon.SetValue(LoadCalculationPoint.Y.Value >= 0 ? 1 : -1);
            try
            {
                if (m_memberType == StrakeTypes.Hopper || m_memberType == StrakeTypes.InnerHull)
                {
                    SteelCoilIntermediate terms = loadset.SteelCoil;
                    CHRuleDefine hull = (CHRuleDefine)m_nonRuleManaager.FrameSpaceInfo.GetHoldorCHBCRuleDefModel(m_currentSectionID, true);
                    if (hull != null)
                    {
                        // Geometry defaults to the rule definition. For a section that is not the
                        // mid hold, GetHoldInformation replaces all three values with the Full
                        // loading condition values from the section model.
                        bh = hull.BH.Value;
                        hHPL = hull.HHPL.Value;
                        bIB = hull.BIB.Value;

                        if (!hull.IsMidHold.Value)
                            GetHoldInformation(m_currentSectionID, out bh, out bIB, out hHPL);
                    }

                    // ygsc comes from the sign and hold breadth, and thetah from hHPL, bh and bIB.
                    terms.Ygsc.SetValue(InternalLoadsFormula_July2012.CalcCOGinTransverPos_ygsc(terms.Epcelon.Value, bh));
                    terms.Thetah.SetValue(InternalLoadsFormula_July2012.CalcAngleBetweenInnerBottomPlateAndHopperSlopingPlate_thetah(hHPL, bh, bIB));

                    if (Composite.IntermediateCalc)
                    {
                        terms.Thetah.AddX1(new DataAttribute<double>(bh, "Breadth of considered cargo hold, B_H", "m"), "1-4-6/Symbols", "");
                        terms.Thetah.AddX1(new DataAttribute<double>(hHPL, "Vertical distance, h_HPL", "m"), "1-4-6/Symbols", "");
                        terms.Thetah.AddX1(new DataAttribute<double>(bIB, "Breadth of inner bottom, B_IB", "m"), "1-4-6/Symbols", "");
                    }

                    Hold section = (Hold)m_nonRuleManaager.FrameSpaceInfo.GetHoldorCHBCRuleDefModel(m_currentSectionID, false);
                    if (null != section && section.LoadConditions.Count > 0)
                    {
                        // The load condition, read with the one-based index, supplies the tier
                        // count held in yTicksE and the coil diameter held in hDB.
                        CHLCForSC loadcondition = section.LoadConditions[loadset.LoadSetIndex - 1];
                        yTicksE = loadcondition.SCTiers.Value;
                        hDB = ((DataAttribute<double>)loadcondition.SCDiameter).Value;
                        // Zgsc must be set before AR, because the tangential roll acceleration
                        // uses both ygsc and zgsc together with theta, Ttheta and R.
                        terms.Zgsc.SetValue(InternalLoadsFormula_July2012.CalcCOGinVerticalPos_zgsc(HeightOfDoubleBottom.Value, yTicksE, hDB));
                        terms.AR.SetValue(InternalLoadsFormula_July2012.CalcTangentialRollAcceleration_ar(theta, acceleration.Ttheta.Value, terms.Ygsc.Value, R, terms.Zgsc.Value));
                        // The mass method sets ck and the mass, which feed the static force below
                        // and the dynamic formula after it.
                        MassOfSteelCoilHopperSideOrInnerHull_Mschs(loadcondition, loadset);
                        loadset.Force1.SetValue(InternalLoadsFormula_July2012.CalcStaticLoadOnHopperSideDueToSteelCoils_fsc_hs_s(terms.Mass_HS_SC_mschs.Value));

                        // The dynamic force uses the sign, the mass, C_YR with aR and the centre
                        // of gravity geometry, thetah, and C_YS with the sway acceleration. C_YR
                        // and C_YS come from the dynamic CalculateForce.
                        fschsd = InternalLoadsFormula_July2012.CalcDynamicLoadOnHopperSideDueToSteelCoils_fsc_hs_d(terms.Epcelon.Value, terms.Mass_HS_SC_mschs.Value, CoefficientCyr, terms.AR.Value, terms.Ygsc.Value, R, terms.Zgsc.Value, terms.Thetah.Value, CoefficientCys, acceleration.Asway.Value);
                        // The total uses thetah, the sign, C_YG with theta, C_XG with phi, and the
                        // static and dynamic forces.
                        fschs = InternalLoadsFormula_July2012.CalcTotalLoadDueToSteelCoilCargoesOnHopperSide_fsc_hs(terms.Thetah.Value, terms.Epcelon.Value, CoefficientCyg, theta, CoefficientCxg, acceleration.Phi.Value, loadset.Force1.Value, fschsd);

                        if (Composite.IntermediateCalc)
                        {
                            terms.Zgsc.AddX1(HeightOfDoubleBottom, "1-4-6/Symbols", "");
                            terms.Zgsc.AddX1(loadcondition.SCTiers, "1-4-6/Symbols", "");
                            terms.Zgsc.AddX1(loadcondition.SCDiameter, "1-4-6/Symbols", "");
                        }
                    }

                    // These lines sit outside the load condition block. Without a hold or load
                    // condition, Force2 and TotalForce become 0. The total is stored as computed,
                    // with no zero floor.
                    loadset.Force2.SetValue(fschsd);
                    loadset.TotalForce.SetValue(fschs);

                    CsrsFrameworkHelper.Log(String.Format("\r\n  Bh : {0}, BIb : {1}, Hhpl : {2}, epcelon : {3}, ygsc : {4}, zgsc : {5}, phi : {6}, theta : {7}, Ttheta : {8}, asway : {9}, R : {10}, aR : {11}, thetah : {12}  \r\n",
                        bh, bIB, hHPL, terms.Epcelon.Value, terms.Ygsc.Value, terms.Zgsc.Value, acceleration.Phi.Value, acceleration.Theta.Value, acceleration.Ttheta.Value, acceleration.Asway.Value, acceleration.R.Value, terms.AR.Value, terms.Thetah.Value)
                        , EnumCategory.Info, EnumPriority.Low);
                    // Logging only.
                    CsrsFrameworkHelper.Log(string.Format("\r\n  fschsd : {0}, fschs : {1}", fschsd, fschs), EnumCategory.Info, EnumPriority.Low);
                }
            }
            catch (Exception exp)
            {
                // Logged and swallowed; forces set before the failure stay as they were.
                CsrsFrameworkHelper.Log("Fschs force calculation error", exp, EnumCategory.Error, EnumPriority.High);
            }
        }

        /// <summary>
        /// Gets hold information from the section model based on secion id
        /// </summary>
        /// <param name="sectionId">section Id</param>
        /// <param name="bh">breadth of hold</param>
        /// <param name="bIB">breadth of inner bottom</param>
        /// <param name="hHPL">height of hold</param>
        protected void GetHoldInformation(int sectionId, out double bh, out double bIB, out double hHPL)
        {
            // Each output starts at 0 and is replaced only when its dictionary has an entry for
            // EnumLoadingCondition.Full. For example, a section with BH and BIB entries but no
            // HHPL entry yields hHPL = 0.
            bh = 0; bIB = 0; hHPL = 0;
            try
            {
                SectionModel holds = null;
                // If no section model is returned, the member access below throws, and the catch
                // logs it with all three outputs left at 0.
                holds = LongModelinglModel.Instance.GetSection(sectionId);
                if (holds.BH != null && holds.BH.Count > 0 &&
                    holds.BH.ContainsKey(EnumLoadingCondition.Full))
                {
                    bh = holds.BH[EnumLoadingCondition.Full];
                }

                if (holds.HHPL != null && holds.HHPL.Count > 0 &&
                    holds.HHPL.ContainsKey(EnumLoadingCondition.Full))
                {
                    hHPL = holds.HHPL[EnumLoadingCondition.Full];
                }

                if (holds.BIB != null && holds.BIB.Count > 0 &&
                    holds.BIB.ContainsKey(EnumLoadingCondition.Full))
                {
                    bIB = holds.BIB[EnumLoadingCondition.Full];
                }
            }
            catch (Exception exp)
            {
                CsrsFrameworkHelper.Log("mid hold information calculation error", exp, EnumCategory.Error, EnumPriority.High);
            }
        }

        #endregion

        #region COMMON BETWEEN STEEL COIL AND CONCENTRATED LOADS       

        /// <summary>
        /// Calculate Accelerations
        /// </summary>
        /// <param name="acceleration">Acceleration</param>       
        /// <param name="loadCase">Load case</param>
        /// <param name="lcf">Load combination factor</param>
        /// <param name="COG">Center of gravity point</param>
        private void AccCOGAtPartialFilled(Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, Point3D COG)
        {
            try
            {
                // XG and L are the position and rule length passed to Ay.
                double XG = this.LoadCalculationPoint.X.Value;
                double L = PrincipleParticularsModel.Instance.RuleLength.Value;

                // W is set to the point's X minus the moulded depth before the acceleration
                // components are evaluated at the point.
                COG.W.SetValue(COG.X.Value - PrincipleParticularsModel.Instance.MouldedDepth.Value);
                // The roll and pitch components are evaluated at the point before Ay and Ax are
                // called.
                acceleration.TransAccRoll_Arolly(COG);
                acceleration.VertAccPitch_Apitchz(COG);
                acceleration.VertAccRoll_Arollz(COG);
                acceleration.LongAccPitch_Apitchx(COG);

                acceleration.Ay(this.m_currentassessmentType, loadCase, lcf, XG, L);
                acceleration.Ay(this.m_currentassessmentType, loadCase, lcf, XG, L);
                acceleration.Ay(this.m_currentassessmentType, loadCase, lcf, XG, L);
                // Ax receives the same load point X and rule length as XG and L above.
                acceleration.Ax(this.m_currentassessmentType, loadCase, lcf, this.LoadCalculationPoint.X.Value, PrincipleParticularsModel.Instance.RuleLength.Value);
            }
            catch (Exception exp)
            {
                // Logged and swallowed; the acceleration object keeps whatever state it reached.
                CsrsFrameworkHelper.Log("steel coil - acceleration for steel coil COG calculation error", exp, EnumCategory.Error, EnumPriority.High);
            }
        }

        #endregion

        #region CONCENTRATED LOAD

        /// <summary>
        /// Result is Fus, Total force of concentrated loads.
        /// </summary>
        /// <param name="sectionId">section details</param>
        /// <param name="loadSet">Loadcondition</param>
        public double ConcentratedLoads_fus(int sectionId, LoadSet loadSet)
        {
            double fus = 0;
            // Deck loads come from the Root object resolved from the container. With no deck
            // loading model, no entry for the section, or no locally distributed load, the method
            // returns 0 and leaves the load set untouched.
            DeckLoadingModel deckLoadingModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").DeckLoadingModel;

            if (null != deckLoadingModel)
            {
                ObservableCollectionExtention<DeckLoad> deckLoadList = deckLoadingModel.DeckLoadColl.ContainsKey(sectionId) ? deckLoadingModel.DeckLoadColl[sectionId] : null;
                if (null != deckLoadList)
                {
                    // Only the first locally distributed load for the section is used; any other
                    // loads are ignored.
                    DeckLoad deckLoad = deckLoadList.FirstOrDefault<DeckLoad>(p => p.LoadType.Value == DeckLoadType.LocallyDistributed);
                    if (null != deckLoad)
                    {
                        // Math.Round with its default midpoint rule rounds halves to even: 12.5
                        // gives 12, 13.5 gives 14, and 12.6 gives 13.
                        fus = Math.Round(((DataAttribute<double>)deckLoad.LoadValue).Value);
                        loadSet.Force1.SetValue(fus);
                        loadSet.TotalForce.SetValue(fus);
                        loadSet.Force1.SetReference("1-4-5/2.3.2");
                        loadSet.TotalForce.SetReference("1-4-5/2.3.2");
                        // These inputs are added whether or not Composite.IntermediateCalc is set.
                        loadSet.Force1.AddX1(deckLoad.LoadValue, "1-4-5/2.3.2", "");
                        loadSet.Force1.AddX1(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                    }
                }
            }
            return fus;
        }

        /// <summary>
        /// Result is Fud, dynamic force of concentrated load.
        /// </summary>
        /// <param name="acceleration">Acceleration</param>
        /// <param name="hullGirderLoads">The hull girder loads</param>
        /// <param name="loadSet">Loadcondition</param>
        /// <param name="assessmentType">The assessment type</param>
        /// <param name="loadCase">The load case</param>
        /// <param name="loadScenario">The design load scenario</param>
        /// <param name="lcf">Load combination factor</param>
        /// <param name="frameDistancex">The x coordinate of the load calculation point</param>
        /// <param name="section">section details</param>
        public double ConcentratedLoads_fud(Acceleration acceleration, HullGirderLoads hullGirderLoads, LoadSet loadSet, AssessmentType assessmentType, EnumLoadCase loadCase, EnumDesignLoadScenario loadScenario, LoadCombinationFactor lcf, double frameDistancex, SectionModel section)
        {
            // The rule length is passed to Ay as the ship length.
            double fud = 0, dynamicCompFactor = 0, shipLength = PrincipleParticularsModel.Instance.RuleLength.Value;
            DeckLoadingModel deckLoadingModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").DeckLoadingModel;
            if (deckLoadingModel != null)
            {
                // Deck loads are keyed by the passed section's own id; the delegate passes the
                // model fetched for m_currentSectionID.
                var deckloadListControlModel = deckLoadingModel.DeckLoadColl.ContainsKey(section.SectionID.Value) ? deckLoadingModel.DeckLoadColl[section.SectionID.Value] : null; 

                if (deckloadListControlModel != null)
                {
                    DeckLoad deckLoad = deckloadListControlModel.FirstOrDefault(p => p.LoadType.Value == DeckLoadType.LocallyDistributed);

                    if (deckLoad != null)
                    {
                        Point3D cog = new Point3D();
                        
                        // The point's W is the exposed deck height for the section, queried
                        // through IDataQueryAPI on the ModelManager resolved from the container.
                        cog.W.SetValue(((IDataQueryAPI)CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager")).GetExposedDeckHeightBySectionId(section.SectionID.Value));
                        // YCOG is divided by 1000 while ZCOG is used as stored. For example, a
                        // YCOG of 4500 gives Y = 4.5.
                        cog.Y.SetValue(((DataAttribute<double>)deckLoad.YCOG).Value / 1000);
                        cog.Z.SetValue(((DataAttribute<double>)deckLoad.ZCOG).Value);
                        acceleration.LongAccPitch_Apitchx(cog);
                        acceleration.TransAccRoll_Arolly(cog);
                        // Ay's return value is the dynamic factor. It is called after the pitch
                        // and roll components at the point.
                        dynamicCompFactor = acceleration.Ay(assessmentType, loadCase, lcf, frameDistancex, shipLength);
                        // The static force is the deck load rounded as in ConcentratedLoads_fus, and
                        // the dynamic force is scaled from it.
                        loadSet.Force1.SetValue(Math.Round(((DataAttribute<double>)deckLoad.LoadValue).Value));
                        // fud depends on the scenario, the dynamic factor, the rounded static
                        // force and f_beta from the hull girder loads.
                        fud = InternalLoadsFormula_July2012.ConcentratedLoads_Fud(loadScenario, dynamicCompFactor, ((DataAttribute<double>)loadSet.Force1).Value, ((DataAttribute<double>)hullGirderLoads.Fbeta).Value);
                        
                        loadSet.Force2.SetValue(fud);
                        // The total is static plus dynamic, floored at 0. With a static force of
                        // 100, fud = -30 gives 70, and fud = -130 gives 0 while Force2 keeps -130.
                        loadSet.TotalForce.SetValue(Math.Max(((DataAttribute<double>)loadSet.Force1).Value + fud, 0.0));

                        loadSet.Force1.SetReference("1-4-5/2.3.2");
                        loadSet.Force2.SetReference("1-4-5/2.3.2");
                        loadSet.TotalForce.SetReference("1-4-5/2.3.2");

                        // The dynamic force lists the deck load, f_beta and g as its inputs.
                        loadSet.Force2.AddX1(deckLoad.LoadValue, "1-4-5/2.3.2", "");
                        loadSet.Force2.AddX1(new DataAttribute<double>(((DataAttribute<double>)hullGirderLoads.Fbeta).Value, "Heading correction factor, f_beta", "-"), "1-4-4/Symbols", "");
                        loadSet.Force2.AddX1(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");

                        loadSet.Force1.AddX1(deckLoad.LoadValue, "1-4-5/2.3.2", "");
                        loadSet.Force1.AddX1(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                    }
                }
            }
            // Returns the dynamic force, or 0 when no locally distributed deck load was found.
            return fud;
        }

        #endregion
    }
}
