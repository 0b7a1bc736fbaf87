/*
 * Calculates static and dynamic pressures for an LCB member at five intermediate load points and
 * gathers them into intermediate load-set records. Calculate first clones the incoming load set
 * once per point, each clone paired with a static pressure calculator. A Design load set then
 * yields one intact load case. Any other load type repeats the work for every dynamic load case
 * except intact, cloning the static results again and pairing each clone with a dynamic pressure
 * calculator. When Composite.IntermediateCalc is on, PressureTree builds pressure trees, and each
 * Calculate call appends one result to the shared LongCorrBHDIntermediate object.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Microsoft.Practices.Unity;
using System;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.ErrorHandler;
using System.Collections.Generic;

namespace Csrs.RuleEngine
{
    public partial class LoadSetLCBCalculator : ADataModelRuleCalculator, ILoadSetCalculator
    {
        private Pressure m_currentPressure;
        private LoadSetApplicability m_currentLoadSetApplicability;


        private LoadCombinationFactor m_lcf;
        private HullGirderLoads m_hGLoads;
        private Acceleration m_currentAcceleration;
        private LocalScantling m_currentLocalScantling;
        private StrakeMemberTypeModel m_currentLCB;
        private CompartmentInformation m_currentCompartment;
        private StaticPressureCalculator m_staticPressureCalculator;
        private DynamicPressureCalculator m_dynamicPressureCalculator;
        /// <summary>
        /// Shared intermediate object. Calculate indexes LcbInterPiont from 0 to 4, so it must hold
        /// at least five points, and it collects every result in LCBInterLoadSet.
        /// </summary>
        LongCorrBHDIntermediate m_LcbIntermediate;
        /// <summary>
        /// Scantling helper that fills its parameters first from the raw load set, then from each
        /// built load case, and finally from the finished intermediate record.
        /// </summary>
        LCBLocalScantling m_lcbScantling;
        public Csrs.DataModel.Entities.IntermediateLoadSet m_intermediateLoadsetInfo { get; set; }
        /// <summary>
        /// Stores the inputs and resolves the rule-version-specific hull girder loads and load
        /// combination factor, so the application's rule version must already be set when this
        /// instance is built.
        /// </summary>
        public LoadSetLCBCalculator(Acceleration acceleration, LocalScantling localScantling, StrakeMemberTypeModel lcb, Pressure pressure, CompartmentInformation compartment, LoadSetApplicability loadsetApplicability, LongCorrBHDIntermediate lcbIntermediate, LCBLocalScantling lcbLocalScantling)
        {
            // Both resolutions use the rule version's string form as the registration name, so
            // each rule version can map to its own implementation.
            HGLoads = UnityInitializer.Resolver.Resolve<HullGirderLoads>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            Lcf = UnityInitializer.Resolver.Resolve<LoadCombinationFactor>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            this.CurrentAcceleration = acceleration;
            this.CurrentLocalScantling = localScantling;
            this.CurrentLCB = lcb;
            this.CurrentCompartment = compartment;
            this.CurrentPressure = pressure;
            this.CurrentLoadSetApplicability = loadsetApplicability;

            m_LcbIntermediate = lcbIntermediate;
            // Replaces any existing list, so results collected earlier on the same intermediate
            // object are dropped when a new calculator is built over it.
            m_LcbIntermediate.LCBInterLoadSet = new List<LCBIntermLoadSet>();
            this.m_lcbScantling = lcbLocalScantling;
        }
        #region Properties
        public Pressure CurrentPressure
        {
            get { return m_currentPressure; }
            set { m_currentPressure = value; }
        }
        public LoadSetApplicability CurrentLoadSetApplicability
        {
            get { return m_currentLoadSetApplicability; }
            set { m_currentLoadSetApplicability = value; }
        }
        public LoadCombinationFactor Lcf
        {
            get { return m_lcf; }
            set { m_lcf = value; }
        }
        public HullGirderLoads HGLoads
        {
            get { return m_hGLoads; }
            set { m_hGLoads = value; }
        }
        public Acceleration CurrentAcceleration
        {
            get { return m_currentAcceleration; }
            set { m_currentAcceleration = value; }
        }
        public LocalScantling CurrentLocalScantling
        {
            get { return m_currentLocalScantling; }
            set { m_currentLocalScantling = value; }
        }
        public StrakeMemberTypeModel CurrentLCB
        {
            get { return m_currentLCB; }
            set { m_currentLCB = value; }
        }
        public CompartmentInformation CurrentCompartment
        {
            get { return m_currentCompartment; }
            set { m_currentCompartment = value; }
        }


        #endregion

        /// <summary>
        /// Builds one LCBIntermLoadSet for the given load set and appends it to
        /// m_LcbIntermediate.LCBInterLoadSet. It holds either one intact load case (Design) or one
        /// load case per non-intact dynamic load case, and each load case carries five per-point
        /// load sets.
        /// </summary>
        public override void Calculate(LoadSet loadSet)
        {
            LCBIntermLoadSet intermediateLoadSet = new LCBIntermLoadSet();
            // Supplies the compartment, load set and member to the inherited acceleration
            // calculator before any pressure is computed.
            this.AccelerationCalculator.LCBInputValues(this.CurrentCompartment, loadSet, this.CurrentLCB, this.Acceleration);
            this.m_lcbScantling.LcbFillScantlingParameter(loadSet, intermediateLoadSet);

            loadSet.IntPressure1.Description = "Internal static pressure";
            loadSet.ExtPressure1.Description = "External static pressure";

            List<LoadSet> lstLoadSet = new List<LoadSet>(5);
            LoadSet m_intermediateLoadsetInfo = null;
            // The count of five is fixed here and in every later loop, so lstLoadSet[i] and
            // LcbInterPiont[i] stay paired by index.
            for (int i = 0; i < 5; i++)
            {
                m_intermediateLoadsetInfo = loadSet.CloneNewObject();
                // The current load point must be set before AddCalculator, because the local
                // scantling calculation evaluates the new calculator at whatever point is current.
                this.CurrentLocalScantling.Calculation.CurrentLoadPoint = m_LcbIntermediate.LcbInterPiont[i];
                BConsoleLog.Write("\r\nPressure Calculation for LCP Point X : " + m_LcbIntermediate.LcbInterPiont[i].X.Value + ", Y : " + m_LcbIntermediate.LcbInterPiont[i].Y.Value + ", Z : " + m_LcbIntermediate.LcbInterPiont[i].Z.Value + " " + "\r\n", EnumCategory.General, EnumPriority.Medium);
                // Each point gets its own clone and its own calculator, so the five points never
                // share pressure values.
                this.m_staticPressureCalculator = new StaticPressureCalculator(m_intermediateLoadsetInfo, this.CurrentCompartment, this.CurrentPressure);
                this.CurrentLocalScantling.Calculation.AddCalculator(m_staticPressureCalculator);
                lstLoadSet.Add(m_intermediateLoadsetInfo);
            }

            // Design load sets get only the intact case. Every other load type goes through the
            // dynamic load case loop instead.
            if (loadSet.LoadType == LoadType.Design)
            {
                LCBIntermLoadCase intLoadCase = new LCBIntermLoadCase();
                intLoadCase.LoadCase.Add(EnumLoadCase.Intact);
                intLoadCase.MemberName = CurrentLCB.Name;
                for (int i = 0; i < 5; i++)
                {
                    // Keys each clone by its load point, so a single load case carries all five
                    // point results.
                    intLoadCase.LoadSetList.Add(m_LcbIntermediate.LcbInterPiont[i], lstLoadSet[i]);
                    // Trees are built only for load sets whose LoadSetInfo is still empty, and
                    // only when the original load set has an internal or external pressure flag.
                    // With both flags None, no tree is made.
                    if (Composite.IntermediateCalc && lstLoadSet[i].LoadSetInfo.Value == null && Composite.IntermediateCalc)
                    {
                        if (loadSet.IntPressureFlag != InternalPressureType.None || loadSet.ExtPressureFlag != ExternalPressureType.None)
                        {
                            this.PressureTree(lstLoadSet[i]);
                        }
                    }
                }
                // Fills the scantling parameters from the finished intact load case and the five
                // points.
                m_lcbScantling.LcbFillScantlingParameter(intLoadCase, m_LcbIntermediate.LcbInterPiont);
                // Copies the load case's three load sets onto the intermediate record and labels
                // its three pressure trees.
                if (Composite.IntermediateCalc)
                {
                    intermediateLoadSet.InternalLoadSet = intLoadCase.InternalLoadSet;
                    intermediateLoadSet.ExternalLoadSet = intLoadCase.ExternalLoadSet;
                    intermediateLoadSet.DynamicLoadSet = intLoadCase.DynamicLoadSet;
                    intermediateLoadSet.PressureTree1.Description = "Internal Pressure ";
                    intermediateLoadSet.PressureTree2.Description = "Maximum pressure ";
                    intermediateLoadSet.PressureTree3.Description = "Average internal pressure ";
                }
                intermediateLoadSet.LCBIntLoadCase.Add(intLoadCase);
            }
            else
            {
                PrincipleParticularsModel PPModel = PrincipleParticularsModel.Instance;
                foreach (EnumLoadCase loadCase in DynamicLoadCases.All)
                {
                    // The intact case is skipped here because only Design load sets use it, in the
                    // branch above.
                    if (loadCase != EnumLoadCase.Intact)
                    {
                        // Accelerations are recomputed for each load case before its five points
                        // are processed, and they are read back through HGLoads.Acceleration just
                        // below.
                        this.AccelerationCalculator.Calculate(this.CurrentCompartment, loadSet, loadCase, this.HGLoads);
                        List<LoadSet> Lstloadset1 = new List<LoadSet>(5);
                        LoadSet _loadset = null;
                        for (int i = 0; i < 5; i++)
                        {
                            // Cloning from the static per-point clone carries that point's static
                            // result into the dynamic load set for this load case.
                            _loadset = lstLoadSet[i].CloneNewObject();
                            Acceleration acceleration = this.HGLoads.Acceleration;
                            this.m_dynamicPressureCalculator = new DynamicPressureCalculator(this.CurrentCompartment, this.Lcf, acceleration, this.CurrentPressure);
                            _loadset.IntPressure2.Description = "Internal dynamic pressure";
                            _loadset.ExtPressure2.Description = "External dynamic pressure";
                            // Dynamic pressures start at zero so a value is not taken from an
                            // earlier load case through the clone.
                            _loadset.IntPressure2.Value = 0;
                            _loadset.ExtPressure2.Value = 0;
                            this.CurrentLocalScantling.Calculation.CurrentLoadPoint = m_LcbIntermediate.LcbInterPiont[i];
                            BConsoleLog.Write("\r\nPressure Calculation for LCP Point X : " + m_LcbIntermediate.LcbInterPiont[i].X.Value + ", Y : " + m_LcbIntermediate.LcbInterPiont[i].Y.Value + ", Z : " + m_LcbIntermediate.LcbInterPiont[i].Z.Value + " " + "\r\n", EnumCategory.General, EnumPriority.Medium);
                            BConsoleLog.Write("\r\nPressure Calculation for LCP Point X : " + m_LcbIntermediate.LcbInterPiont[i].X.Value + ", Y : " + m_LcbIntermediate.LcbInterPiont[i].Y.Value + ", Z : " + m_LcbIntermediate.LcbInterPiont[i].Z.Value + " " + "\r\n", EnumCategory.General, EnumPriority.Medium);

                            // Refreshes the accelerations at the current point's X coordinate for
                            // the vessel type before the dynamic calculator fills the load set.
                            this.CurrentAcceleration.FillLoadPointValues(this.CurrentLocalScantling.Calculation.CurrentLoadPoint.X, PPModel.TypeOfVessel);

                            // Fill runs before AddCalculator, while the current load point is
                            // still this point.
                            this.m_dynamicPressureCalculator.Fill(_loadset, loadCase, this.HGLoads);
                            this.CurrentLocalScantling.Calculation.AddCalculator(m_dynamicPressureCalculator);
                            Lstloadset1.Add(_loadset);
                        }
                        // Tags the acceleration record with the load case currently held by the
                        // hull girder loads.
                        this.HGLoads.Acceleration.Loadcase.Value = this.HGLoads.LoadCase.Value;
                        LCBIntermLoadCase intLoadCase = new LCBIntermLoadCase();
                        intLoadCase.LoadCase.Add(loadCase);
                        intLoadCase.MemberName = CurrentLCB.Name;
                        for (int i = 0; i < 5; i++)
                        {
                            intLoadCase.LoadSetList.Add(m_LcbIntermediate.LcbInterPiont[i], Lstloadset1[i]);
                            // Same tree condition as the Design branch: the clone's LoadSetInfo
                            // must still be empty, and the original load set must have a pressure
                            // flag.
                            if (Composite.IntermediateCalc && Lstloadset1[i].LoadSetInfo.Value == null && Composite.IntermediateCalc)
                            {
                                if (loadSet.IntPressureFlag != InternalPressureType.None || loadSet.ExtPressureFlag != ExternalPressureType.None)
                                {
                                    this.PressureTree(Lstloadset1[i]);
                                }
                            }

                        }
                        this.m_lcbScantling.LcbFillScantlingParameter(intLoadCase, m_LcbIntermediate.LcbInterPiont);
                        intermediateLoadSet.LCBIntLoadCase.Add(intLoadCase);
                        if (Composite.IntermediateCalc)
                        {
                            // Each non-intact load case appends its internal, external and dynamic
                            // load sets as new nodes, so the trees grow by one node per load case.
                            intermediateLoadSet.PressureTree1.Add(intLoadCase.InternalLoadSet, "1-6-4/1.2.1", "");
                            intermediateLoadSet.PressureTree2.Add(intLoadCase.ExternalLoadSet, "2-2-3/2.2.2", "" );
                            intermediateLoadSet.PressureTree3.Add(intLoadCase.DynamicLoadSet, "2-2-3/2.2.4", "" );
                        }

                    }

                }
            }
            // The original load set is attached last, after all per-point clones have been made
            // from it.
            intermediateLoadSet.LoadSetLCB = loadSet;
            // Computed values are filled only after every load case has been added to the record.
            this.m_lcbScantling.FillComputedValue(intermediateLoadSet);
            if (Composite.IntermediateCalc)
            {
                // The record's load sets are copied into the bulkhead's length, moment and shear
                // entries, each under a rule reference string.
                m_LcbIntermediate.CorrugationLength.Add(intermediateLoadSet.InternalLoadSet, "2-2-3/2.2.2", "");
                m_LcbIntermediate.LowerMoment.Add(intermediateLoadSet.ExternalLoadSet, "2-2-3/2.2.4", "");
                m_LcbIntermediate.MidMoment.Add(intermediateLoadSet.DynamicLoadSet, "2-2-3/2.2.4", "");
                m_LcbIntermediate.UpperMoment.Add(intermediateLoadSet.IntactInternalLoadSet, "1-6-4/1.2.1", "");
                m_LcbIntermediate.ShearForce.Add(intermediateLoadSet.IntactDynamicLoadSet, "2-2-3/2.2.4", "");
            }
            // One entry is appended per Calculate call, so calling it for several load sets builds
            // up the list that the constructor emptied.
            this.m_LcbIntermediate.LCBInterLoadSet.Add(intermediateLoadSet);

        }


        #region CPL
        /// <summary>
        /// Builds the overall maximum pressure and design pressure nodes for one per-point load
        /// set. The emptiness checks mean a second call on the same load set adds nothing.
        /// </summary>
        private void PressureTree(LoadSet _intermediateLoadset)
        {
            // Any exception is logged at low priority and swallowed, so a tree may be left partly
            // built and Calculate carries on.
            try
            {
                //Internal - Static
                if (_intermediateLoadset.IntPressureFlag != InternalPressureType.None && _intermediateLoadset.OverallMaxPressurePoint.Value == null)
                {
                    // The overall maximum pressure node is built only when the internal pressure
                    // flag is set and the node is still empty. The static internal pressure is
                    // added only if it has a value.
                    if (_intermediateLoadset.IntPressure1.Value != null)
                    {
                        _intermediateLoadset.OverallMaxPressurePoint.Add(_intermediateLoadset.IntPressure1, "", "");
                    }

                    //Internal - Dynamic
                    if (_intermediateLoadset.LoadType != LoadType.Design || _intermediateLoadset.LoadSetInfo.LoadSetID == EnumLoadSetId.LCB_FPSO_IntactStn || _intermediateLoadset.LoadSetInfo.LoadSetID == EnumLoadSetId.LCB_ESS_IntactStn)
                    {
                        // The dynamic internal pressure joins the node for non-Design load sets,
                        // or for a Design load set only when its ID is one of the two intact IDs
                        // checked above.
                        if (_intermediateLoadset.IntPressure2.Value != null)
                        {
                            _intermediateLoadset.OverallMaxPressurePoint.Add(_intermediateLoadset.IntPressure2, "", "");

                        }
                    }
                }

                // Design pressure is built only once. It takes the internal maximum when the
                // internal flag is set, the external maximum when the external flag is set, or
                // both.
                if (_intermediateLoadset.DesignPressure.Value == null)
                {
                    if (_intermediateLoadset.IntPressureFlag != InternalPressureType.None)
                    {
                        _intermediateLoadset.DesignPressure.Add(_intermediateLoadset.OverallMaxPressurePoint, "1-4-6/2.4.1", "");
                    }
                    if (_intermediateLoadset.ExtPressureFlag != ExternalPressureType.None)
                    {
                        _intermediateLoadset.DesignPressure.Add(_intermediateLoadset.MaxExternalPressurePoint, "1-4-7/Table 1", "");
                    }

                }
            }
            catch (Exception ex)
            {
                // The message names the LCB pressure tree step, so a failure here can be told
                // apart from other rule errors in the log.
                ErrorHandler.LogExceptions("LCB - Pressure tree nodes formation error", ex, EnumCategory.Rule, EnumPriority.Low);
            }
        }

        #endregion

    }



}
