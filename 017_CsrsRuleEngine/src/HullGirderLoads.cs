/*
 * Computes hull girder bending moments for one structural calculation point under each design load
 * scenario, and combines them into hog, sag and governing sigma values. Calculate sets the wave
 * coefficients first. It then builds a per-scenario table of still-water and vertical wave moments
 * at the point's x/L, copied from a tabulated row with exactly that ratio or interpolated between
 * the nearest rows on each side. Optionally it attaches explanation trees, and last it collects
 * steel-coil load point data for the section's hold. Per load set and load case, the horizontal
 * wave moment and the heading factor are added, and SigmaHg then reads the table to produce the
 * sigma values. Most properties forward to a replaceable intermediate object, and a static
 * decision table maps each scenario and hog/sag side to a still-water moment envelope.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System;
using System.Linq;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Common.StructuralObjects;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Unity;
namespace Csrs.RuleEngine
{
    public partial class HullGirderLoads
    {
        /// <summary>
        /// Signature shared by every envelope in the still-water decision table. Each entry uses
        /// only some of the five moments, and which ones depends on the scenario and on the hog or
        /// sag side.
        /// </summary>
        public delegate double StillWaterBMDelegate(double mswFP, double mswP, double mswSeagoing, double mswMin, double mswF);

        #region Class Fields
        /// <summary>
        /// Backing store for most public properties: each forwarded property reads and writes
        /// through this object. Replacing it through HullGirderIntermediate swaps all of them at
        /// once, while Fbeta, Fsw, MswHogMin and MswSagMin stay on this instance.
        /// </summary>
        private IntermediateHullGirder m_hullGirderIntermediate;
        /// <summary>
        /// Resolved from the Unity container at construction, keyed by the current rule version
        /// string. Used only on the horizontal wave moment path and for the Cw taken over in
        /// CalculateLoadSetDependents; it is a different object from m_bendingMoment.
        /// </summary>
        protected BendingMomentInfo m_bendingMomentInfo = UnityInitializer.Resolver.Resolve<BendingMomentInfo>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
        /// <summary>
        /// Resolved from the registered Root object when the instance is constructed, so Root must
        /// be registered before any HullGirderLoads is created. Read here only for the scantling
        /// draught.
        /// </summary>
        protected PrincipleParticularsModel m_ppmodel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
        /// <summary>
        /// Heading factor written by FbetaCalc per load case and read by SigmaHgHogSag for design
        /// load sets.
        /// </summary>
        private Common.Base.DataAttribute<double> m_fbeta;
        /// <summary>
        /// Only FswCalc writes this after construction, and Calculate does not call it, so it stays
        /// 0 unless a caller does; MinStillWaterBM_MswMin reads it.
        /// </summary>
        private Common.Base.DataAttribute<double> m_fsw;

        /// <summary>
        /// Minimum still-water moments, written only by MinStillWaterBM_MswMin.
        /// </summary>
        private Common.Base.DataAttribute<double> m_mswHogMin;
        private Common.Base.DataAttribute<double> m_mswSagMin;

        /// <summary>
        /// Per-scenario moments, rebuilt from scratch by each Calculate call and read by SigmaHg.
        /// The field is null until the first Calculate, so SigmaHg must not run before it.
        /// </summary>
        private Dictionary<EnumDesignLoadScenario, TotalBMItem> m_designBM;
        /// <summary>
        /// Static and shared by all instances; the key is the scenario plus true for hogging or
        /// false for sagging. It stays null until StillWaterBMDecTable runs, and
        /// StillWaterBM_MswHog and StillWaterBM_MswSag depend on it.
        /// </summary>
        private static ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario, bool>, StillWaterBMDelegate> sm_stillWaterBMDecTable;
        #endregion
        #region Class Properties
        public Csrs.Common.Base.DataAttribute<double> MwvLC { get { return m_hullGirderIntermediate.MwvLC; } set { m_hullGirderIntermediate.MwvLC = value; } }
        public Csrs.Common.Base.DataAttribute<double> MwhLC { get { return m_hullGirderIntermediate.MwhLC; } set { m_hullGirderIntermediate.MwhLC = value; } }
        public Csrs.Common.Base.DataAttribute<double> Cw { get { return m_hullGirderIntermediate.Cw; } set { m_hullGirderIntermediate.Cw = value; } }
        public Csrs.Common.Base.DataAttribute<double> Fbeta { get { return m_fbeta; } set { m_fbeta = value; } }
        public Csrs.Common.Base.DataAttribute<double> Fsw { get { return m_fsw; } set { m_fsw = value; } }
        public Csrs.Common.Base.DataAttribute<double> Fp { get { return m_hullGirderIntermediate.Fp; } set { m_hullGirderIntermediate.Fp = value; } }
        public Csrs.Common.Base.DataAttribute<double> Fm { get { return m_hullGirderIntermediate.Fm; } set { m_hullGirderIntermediate.Fm = value; } }
        public Csrs.Common.Base.DataAttribute<double> Mwh { get { return m_hullGirderIntermediate.Mwh; } set { m_hullGirderIntermediate.Mwh = value; } }

        public Csrs.Common.Base.DataAttribute<double> MswHogMin { get { return m_mswHogMin; } set { m_mswHogMin = value; } }
        public Csrs.Common.Base.DataAttribute<double> MswSagMin { get { return m_mswSagMin; } set { m_mswSagMin = value; } }
        public Csrs.Common.Base.DataAttribute<double> MswHog { get { return m_hullGirderIntermediate.MswHog; } set { m_hullGirderIntermediate.MswHog = value; } }
        public Csrs.Common.Base.DataAttribute<double> MswSag { get { return m_hullGirderIntermediate.MswSag; } set { m_hullGirderIntermediate.MswSag = value; } }

        public Csrs.Common.Base.DataAttribute<double> MwvHog { get { return m_hullGirderIntermediate.MwvHog; } set { m_hullGirderIntermediate.MwvHog = value; } }
        public Csrs.Common.Base.DataAttribute<double> MwvSag { get { return m_hullGirderIntermediate.MwvSag; } set { m_hullGirderIntermediate.MwvSag = value; } }
        public Csrs.Common.Base.DataAttribute<double> FnlHog { get { return m_hullGirderIntermediate.FnlHog; } set { m_hullGirderIntermediate.FnlHog = value; } }
        public Csrs.Common.Base.DataAttribute<double> FnlSag { get { return m_hullGirderIntermediate.FnlSag; } set { m_hullGirderIntermediate.FnlSag = value; } }

        public Csrs.Common.Base.DataAttribute<double> SigmHgHog { get { return m_hullGirderIntermediate.SigmHgHog; } set { m_hullGirderIntermediate.SigmHgHog = value; } }
        public Csrs.Common.Base.DataAttribute<double> SigmHgSag { get { return m_hullGirderIntermediate.SigmHgSag; } set { m_hullGirderIntermediate.SigmHgSag = value; } }
        public Csrs.Common.Base.DataAttribute<double> SigmHg { get { return m_hullGirderIntermediate.SigmHg; } set { m_hullGirderIntermediate.SigmHg = value; } }
        public Csrs.Common.Base.DataAttribute<double> Cwv { get { return m_hullGirderIntermediate.Cwv; } set { m_hullGirderIntermediate.Cwv = value; } }
        public Csrs.Common.Base.DataAttribute<double> Cwh { get { return m_hullGirderIntermediate.Cwh; } set { m_hullGirderIntermediate.Cwh = value; } }
        /// <summary>
        /// Setting this rebinds every forwarded property to the new object's attributes, so getters
        /// return the new object's values from then on.
        /// </summary>
        public IntermediateHullGirder HullGirderIntermediate { get { return m_hullGirderIntermediate; } set { m_hullGirderIntermediate = value; } }

        public Dictionary<EnumDesignLoadScenario, TotalBMItem> DesignBM { get { return m_designBM; } set { m_designBM = value; } }
        /// <summary>
        /// Locally created BendingMomentInfo used by CalculateDesignBendingMoment for points
        /// between tabulated rows, and as the source of the Fm and Fsw shown in the trees.
        /// </summary>
        private BendingMomentInfo m_bendingMoment;
        /// <summary>
        /// Keyed by the 1-based position of each load condition in the hold;
        /// CalculateLoadDependents replaces it on every call.
        /// </summary>
        private Dictionary<int, int> m_numberOfLoadPoints;
        private Dictionary<int, double> m_llp;
        /// <summary>
        /// Input to the load point formula for load conditions without N2EqualsN3 set. It defaults
        /// to 0, so set it before Calculate.
        /// </summary>
        private double m_distanceBetFloors;
        public double DistanceBetFloors { get { return m_distanceBetFloors; } set { m_distanceBetFloors = value; } }
        public Dictionary<int,int> NumberOfLoadPoints { get { return m_numberOfLoadPoints; } set { m_numberOfLoadPoints = value; } }
        public Dictionary<int,double> Llp { get { return m_llp; } set { m_llp = value; } }

        #endregion
        #region  Constructor
        /// <summary>
        /// Field initializers, including both container lookups, run before this body. Every
        /// forwarded attribute is zeroed through the new intermediate object, and Cwv and Cwh are
        /// replaced with fresh zero attributes. The load point dictionaries stay null until
        /// CalculateLoadDependents runs.
        /// </summary>
        public HullGirderLoads()
        {
            this.m_hullGirderIntermediate = new IntermediateHullGirder();
            this.m_bendingMoment = new BendingMomentInfo();
            this.m_fbeta = new Common.Base.DataAttribute<double>(0, "Heading correction factor, f_beta", "-");
            this.m_fsw = new Common.Base.DataAttribute<double>(0, "-");
            this.m_mswHogMin = new Common.Base.DataAttribute<double>();
            this.m_mswSagMin = new Common.Base.DataAttribute<double>();
            this.Cw.Value = 0;
            this.Fbeta.Value = 0;
            this.Fsw.Value = 0;
            this.Fp.Value = 0;
            this.Fm.Value = 0;
            this.Mwh.Value = 0;
            this.MswHogMin.Value = 0;
            this.MswSagMin.Value = 0;
            this.MswHog.Value = 0;
            this.MswSag.Value = 0;
            this.MwvHog.Value = 0;
            this.MwvSag.Value = 0;
            this.FnlHog.Value = 0;
            this.FnlSag.Value = 0;
            this.SigmHgHog.Value = 0;
            this.SigmHgSag.Value = 0;
            this.SigmHg.Value = 0;
            this.Cwv = new Common.Base.DataAttribute<double>(0);
            this.Cwh = new Common.Base.DataAttribute<double>(0);
            this.m_numberOfLoadPoints = null;
            this.m_llp = null;
            this.m_distanceBetFloors = 0;
        }
        #endregion
        #region Class Methods
        /// <summary>
        /// Instance entry point to the static table setup; further calls have no effect because of
        /// the null check.
        /// </summary>
        public void InitDecTable()
        {
            StillWaterBMDecTable();
        }
        /// <summary>
        /// Builds the table once per process, and later calls see a non-null table and return.
        /// MassDistribution gets no entry, so no still-water lookup exists for it.
        /// </summary>
        public static void StillWaterBMDecTable()
        {
            if (sm_stillWaterBMDecTable == null)
            {
                sm_stillWaterBMDecTable = new ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario, bool>, StillWaterBMDelegate>();
                // Harbour-testing and seagoing share one envelope: hogging takes the larger of the
                // seagoing and minimum moments, sagging the smaller. Example for hog: seagoing 800
                // and minimum 1000 give 1000.
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, bool>(EnumDesignLoadScenario.DesignHarbourTesting, true), (mswFP, mswP, mswSeagoing, mswMin, mswF) => Math.Max(mswSeagoing, mswMin));
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, bool>(EnumDesignLoadScenario.DesignHarbourTesting, false), (mswFP, mswP, mswSeagoing, mswMin, mswF) => Math.Min(mswSeagoing, mswMin));

                sm_stillWaterBMDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, bool>(EnumDesignLoadScenario.DesignSeagoing, true), (mswFP, mswP, mswSeagoing, mswMin, mswF) => Math.Max(mswSeagoing, mswMin));
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, bool>(EnumDesignLoadScenario.DesignSeagoing, false), (mswFP, mswP, mswSeagoing, mswMin, mswF) => Math.Min(mswSeagoing, mswMin));

                // For flooding at sea, mswF competes with 1.1 times the seagoing envelope. Example
                // for hog: mswF 1200, seagoing 800 and minimum 1000 give max(1200, 1100) = 1200.
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, bool>(EnumDesignLoadScenario.DesignFloodSeagoing, true), (mswFP, mswP, mswSeagoing, mswMin, mswF) => Math.Max(mswF, 1.1 * Math.Max(mswSeagoing, mswMin)));
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, bool>(EnumDesignLoadScenario.DesignFloodSeagoing, false), (mswFP, mswP, mswSeagoing, mswMin, mswF) => Math.Min(mswF, 1.1 * Math.Min(mswSeagoing, mswMin)));

                // For damage control, mswP competes with the seagoing envelope and with 1.25 times
                // the minimum. Hog example: mswP 900, seagoing 800, minimum 1000 give max(900,
                // max(1000, 1250)) = 1250. Sag example: mswP -1000, seagoing -700, minimum -900
                // give min(-1000, min(-900, -1125)) = -1125.
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, bool>(EnumDesignLoadScenario.SurveyDamageControlCondition, true), (mswFP, mswP, mswSeagoing, mswMin, mswF) => Math.Max(mswP, Math.Max(Math.Max(mswSeagoing, mswMin), 1.25 * mswMin)));
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, bool>(EnumDesignLoadScenario.SurveyDamageControlCondition, false), (mswFP, mswP, mswSeagoing, mswMin, mswF) => Math.Min(mswP, Math.Min(Math.Min(mswSeagoing, mswMin), 1.25 * mswMin)));

                // Survey flooding applies the 1.1 factor on top of the damage-control envelope.
                // The sagging side nests Min throughout, as the flooding-at-sea sagging entry
                // does.
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, bool>(EnumDesignLoadScenario.SurveyFloodingConditionSeagoing, true), (mswFP, mswP, mswSeagoing, mswMin, mswF) => Math.Max(mswFP, 1.1 * Math.Max(mswP, Math.Max(Math.Max(mswSeagoing, mswMin), 1.25 * mswMin))));
                // Sag example: mswFP -1300, mswP -1000, seagoing -700 and minimum -900 give
                // min(-1300, 1.1 × -1125 = -1237.5) = -1300.
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, bool>(EnumDesignLoadScenario.SurveyFloodingConditionSeagoing, false), (mswFP, mswP, mswSeagoing, mswMin, mswF) => Math.Min(mswFP, 1.1 * Math.Min(mswP, Math.Min(Math.Min(mswSeagoing, mswMin), 1.25 * mswMin))));
            }
        }
        /// <summary>
        /// Order matters here. Cw, Fnl and Fm are set before the design moments are built,
        /// m_designBM is replaced so entries from an earlier call do not survive, and the load
        /// point data comes last. Fsw, Fp, Mwv and Mwh are not computed here; Mwh comes from
        /// CalculateLoadSetDependents.
        /// </summary>
        public void Calculate(IStructureType structure)
        {
            PrincipleParticularsModel ppModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
            CwCalc(ppModel.LengthBetweenPerpendiculars.Value);
            Fnl(structure.CurrentAssessment.Value, ppModel.BlockCoeff.Value);
            FmCalc(structure.Lcp.X.Value, ppModel.LengthBetweenPerpendiculars.Value);
            // Without a fresh dictionary, a second Calculate would hit duplicate keys at the Add
            // inside CalculateDesignBendingMoment.
            m_designBM = new Dictionary<EnumDesignLoadScenario, TotalBMItem>();
            CalculateDesignBendingMoment(structure);
            // Runs after the design moments, so a failure in the load point lookup cannot affect
            // m_designBM; exceptions from it are not caught in this method.
            CalculateLoadDependents(structure.SectionID.Value);
        }
        /// <summary>
        /// Only design load sets get a horizontal wave moment. For other load types, Mwh and Cw
        /// keep whatever values they held before.
        /// </summary>
        public virtual void CalculateLoadSetDependents(IStructureType structure, LoadSet loadSet)
        {
            PrincipleParticularsModel ppModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
            if (loadSet.LoadType == LoadType.Design)
            {
                HorizontalWaveBM_Mwh(ppModel.LengthBetweenPerpendiculars.Value, loadSet.Draught.Value, ppModel.BlockCoeff.Value, loadSet.LoadScenario.Value, structure.CurrentAssessment.Value, structure.Lcp.X.Value);
                // Takes over the Cw attribute that HorizontalWaveBM_Mwh just had
                // m_bendingMomentInfo compute from the same length.
                Cw = m_bendingMomentInfo.Cw;
            }
        }
        /// <summary>
        /// Must run before SigmaHg for design load sets, because SigmaHgHogSag reads Fbeta. The
        /// factor depends on the assessment type, the scenario and the load case.
        /// </summary>
        public void CalculateLoadCaseDependents(IStructureType structure, LoadSet loadSet, EnumLoadCase loadCase)
        {
            FbetaCalc(structure.CurrentAssessment.Value, loadSet.LoadScenario.Value, loadCase);
        }
        public void CwCalc(double l)
        {
            this.Cw.Value = HullGirderLoadsFormula_July2012.Cw(l);
        }
        public void FswCalc(double x, double l)
        {
            this.Fsw.Value = HullGirderLoadsFormula_July2012.Fsw(x, l);
        }
        public void FmCalc(double x, double l)
        {
            this.Fm.Value = HullGirderLoadsFormula_July2012.Fm(x, l);
        }
        /// <summary>
        /// Computes the hog and sag wave moments with fp and fm fixed at 1 and the stored
        /// FnlHog/FnlSag, then turns each into a minimum still-water moment. Fnl, CwCalc and
        /// FswCalc must have run first, since the final formula reads this instance's Cw and Fsw.
        /// </summary>
        public void MinStillWaterBM_MswMin(AssessmentType assessment, double l, double b, double cb, double cw, double fsw)
        {
            double heaviestHold;
            double lighterHold;
            heaviestHold = HullGirderLoadsFormula_July2012.VerticalWaveBM_Mwv(assessment, true, l, b, cb, cw, 1, 1, this.FnlHog.Value);
            lighterHold = HullGirderLoadsFormula_July2012.VerticalWaveBM_Mwv(assessment, false, l, b, cb, cw, 1, 1, this.FnlSag.Value);
            this.MswHogMin.Value = HullGirderLoadsFormula_July2012.MinStillWaterBM_MswMin(true, heaviestHold, l, b, cb, this.Cw.Value, this.Fsw.Value);
            this.MswSagMin.Value = HullGirderLoadsFormula_July2012.MinStillWaterBM_MswMin(false, lighterHold, l, b, cb, this.Cw.Value, this.Fsw.Value);
        }
        /// <summary>
        /// Both sides depend only on the assessment type and the block coefficient.
        /// MinStillWaterBM_MswMin and VerticalWaveBM_Mwv read the results.
        /// </summary>
        public void Fnl(AssessmentType assessment, double cb)
        {
            this.FnlHog.Value = HullGirderLoadsFormula_July2012.Fnl(assessment, true, cb);
            this.FnlSag.Value = HullGirderLoadsFormula_July2012.Fnl(assessment, false, cb);
        }
        /// <summary>
        /// Global assessments take the factor from the load scenario alone; every other assessment
        /// type derives it from ft and the length.
        /// </summary>
        public virtual void FpCalc(AssessmentType assessment, EnumDesignLoadScenario loadScenario, double ft, double l)
        {
            this.Fp.Value = assessment == AssessmentType.Global ? AccelerationFormula_Oct2011.CalcFps(loadScenario) : HullGirderLoadsFormula_July2012.PressureFactor(ft, l);
        }

        /// <summary>
        /// Reads the stored Cw, Fp, Fm and FnlHog/FnlSag, so CwCalc, FpCalc, FmCalc and Fnl must
        /// have run. Hog and sag differ only in the side flag and the nonlinear factor.
        /// </summary>
        public void VerticalWaveBM_Mwv(AssessmentType assessment, double l, double b, double cb)
        {
            MwvHog.Value = VerticalWaveBM_MwvHog(assessment, l, b, cb, Cw.Value, Fp.Value, Fm.Value, FnlHog.Value);
            MwvSag.Value = VerticalWaveBM_MwvSag(assessment, l, b, cb, Cw.Value, Fp.Value, Fm.Value, FnlSag.Value);
        }

        /// <summary>
        /// Returns the formula result without touching any field; VerticalWaveBM_Mwv is what stores
        /// it.
        /// </summary>
        public double VerticalWaveBM_MwvHog(AssessmentType assessment, double l, double b, double cb, double cw, double fp, double fm, double fnlHog)
        {
            double vertWaveBMCalc=0;
            vertWaveBMCalc = HullGirderLoadsFormula_July2012.VerticalWaveBM_Mwv(assessment, true, l, b, cb, cw, fp, fm, fnlHog);
            return vertWaveBMCalc;
        }
        public double VerticalWaveBM_MwvSag(AssessmentType assessment, double l, double b, double cb, double cw, double fp, double fm, double fnlsag)
        {
            double vertWaveBMCalc=0;
            vertWaveBMCalc = HullGirderLoadsFormula_July2012.VerticalWaveBM_Mwv(assessment, false, l, b, cb, cw, fp, fm, fnlsag);
            return vertWaveBMCalc;
        }
        /// <summary>
        /// Derives ft from the load-set draught and the scantling draught, then sets Fp from ft. It
        /// primes m_bendingMomentInfo with Cw, Fm and ft before that object computes Mwh. FmCalc
        /// must come before the Fm copy, or m_bendingMomentInfo would receive the previous point's
        /// value.
        /// </summary>
        public virtual void HorizontalWaveBM_Mwh(double l, double tlc, double cb, EnumDesignLoadScenario loadScenario, AssessmentType assessmentType, double X)
        {
            double fwh = 0;
            fwh = AccelerationFormula_Oct2011.CalcFt(tlc, m_ppmodel.ScantlingDraught.Value);
            FpCalc(assessmentType, loadScenario, fwh, l);
            m_bendingMomentInfo.CwCalc(l);
            FmCalc(X, l);
            m_bendingMomentInfo.Fm.Value = this.Fm.Value;
            fwh = AccelerationFormula_Oct2011.CalcFt(tlc, m_ppmodel.ScantlingDraught.Value);
            m_bendingMomentInfo.Ft.Value = fwh;
            this.Mwh.Value = m_bendingMomentInfo.HorizontalWaveBM_Mwh(loadScenario, assessmentType, l, tlc, cb);
        }
        /// <summary>
        /// Looks up the hogging envelope for the scenario and applies it. This throws a
        /// NullReferenceException if StillWaterBMDecTable has not run, because the table is still
        /// null.
        /// </summary>
        public double StillWaterBM_MswHog(EnumDesignLoadScenario loadScenario, double mswFPHog, double mswPHog, double mswHogSeagoing, double mswHogMin, double mswFHog)
        {
            double bMswHog = 0;
             bMswHog = sm_stillWaterBMDecTable[Tuple.Create<EnumDesignLoadScenario, bool>(loadScenario, true)](mswFPHog, mswPHog, mswHogSeagoing, mswHogMin, mswFHog);
            return bMswHog;
        }
        /// <summary>
        /// Takes the same positional arguments as the hog version but routes them to the sagging
        /// entry; the fourth argument is the sagging minimum.
        /// </summary>
        public double StillWaterBM_MswSag(EnumDesignLoadScenario loadScenario, double mswFPHog, double mswPHog, double mswHogSeagoing, double mswSagMin, double mswFHog)
        {
            double bMswSag = 0;
            bMswSag = sm_stillWaterBMDecTable[Tuple.Create<EnumDesignLoadScenario, bool>(loadScenario, false)](mswFPHog, mswPHog, mswHogSeagoing, mswSagMin, mswFHog);
            return bMswSag;
        }
        public void FbetaCalc(AssessmentType assessment, EnumDesignLoadScenario loadScenario, EnumLoadCase loadCase)
        {
            this.Fbeta.Value = HullGirderLoadsFormula_July2012.Fbeta(assessment, loadScenario, loadCase);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Combines the still-water moment with load-case wave moments into one sigma value, and
        /// stores those wave moments in MwvLC and MwhLC. isHog only selects the log prefix, so hog
        /// and sag results differ only through Msw.
        /// </summary>
        private double SigmaHgHogSag(double Msw, double mwvhog, double mwvSag, AssessmentType assessment, EnumDesignLoadScenario loadScenario, LoadType loadType, bool isHog, double l, double b, double cb, double x, double y, double z, double zNA, double iyn50, double izn50, double cwv, double cwh)
        {
            double sigmaHg = 0;
            double mwvLC = 0;
            double mwhLC = 0;
            // For non-design load types both wave components stay 0, so the result comes from Msw
            // alone. The vertical component needs both wave moments plus the Fbeta, Fm, Fp and Cw
            // set earlier.
            if (Common.CommonEntities.Enumeration.LoadType.Design == loadType)
            {
                mwhLC = HullGirderLoadsFormula_July2012.HorizontalWaveBM_MwhLC(this.Fbeta.Value, cwh, this.Mwh.Value);
                mwvLC = HullGirderLoadsFormula_July2012.VerticalWaveBM_MwvLC(cwv, assessment, loadScenario, l, b, cb, this.Cw.Value, x, this.Fbeta.Value, this.Fm.Value, this.Fp.Value, mwvhog, mwvSag);
            }
            sigmaHg = HullGirderLoadsFormula_July2012.SigmaHg(Msw, mwvLC, mwhLC, z, y, zNA, iyn50, izn50);
            // Diagnostic log at development priority; it does not change the result.
            if (isHog)
                CsrsFrameworkHelper.Log(string.Format("\n Hog-> Msw:{0},Mwv-Lc:{1},Iy-n50:{2},Z:{3},Zn:{4},Mwh-LC:{5},Izn-50:{6},Y:{7},SigmaHg:{8},LCP X:{9}", Msw, mwvLC, iyn50, z, zNA, mwhLC, izn50, y, sigmaHg, x)
                    , EnumCategory.General, EnumPriority.ErrorRaisedInDevelopment);
            else
                CsrsFrameworkHelper.Log(string.Format("\n Sag-> Msw:{0},Mwv-Lc:{1},Iy-n50:{2},Z:{3},Zn:{4},Mwh-LC:{5},Izn-50:{6},Y:{7},SigmaHg:{8},LCP X:{9}", Msw, mwvLC, iyn50, z, zNA, mwhLC, izn50, y, sigmaHg, x)
                    , EnumCategory.General, EnumPriority.ErrorRaisedInDevelopment);
            // Each call overwrites these. SigmaHg's hog and sag calls pass the same wave inputs,
            // so both calls store identical values.
            this.MwvLC.Value = mwvLC;
            this.MwhLC.Value = mwhLC;
            return sigmaHg;
        }
        /// <summary>
        /// Fills m_designBM with one entry per applicable scenario at the point's x/L. With an
        /// exact row, the moments are copied; otherwise the nearest rows above and below bracket
        /// the point, and interpolated moments go through m_bendingMoment. A failure for one
        /// scenario yields NaN moments, while a failure outside the loop is logged.
        /// </summary>
        public void CalculateDesignBendingMoment(IStructureType structure)
        {
            double _xlRatio;
            TotalBMOutput preferDesignBM = null;
            TotalBMOutput otherDesingBM = null;
            BendingMomentModel bMModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BendingMomentModel;
            PrincipleParticularsModel ppModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
            // Example: Lcp.X of 120 m with L of 200 m gives 0.6.
            _xlRatio = structure.Lcp.X.Value / ppModel.LengthBetweenPerpendiculars.Value;
            try
            {
                if (bMModel.TotalBM[bMModel.InputType] != null)
                {
                    // Uses exact double equality, so a row matches only if its stored ratio equals
                    // the computed one exactly. SingleOrDefault throws when two rows match, and
                    // the outer catch logs that.
                    TotalBMOutput _prefDesignBM = bMModel.TotalBM[bMModel.InputType].SingleOrDefault(_p => _p.XLRatio.Value == _xlRatio);
                    if (_prefDesignBM == null)
                    {
                        // Smallest ratio above the point. With rows at 0.25, 0.5 and 0.75 and the
                        // point at 0.6, this is the 0.75 row.
                        preferDesignBM = (from _bmTotal in bMModel.TotalBM[bMModel.InputType]
                                          where _bmTotal.XLRatio.Value > _xlRatio
                                          orderby _bmTotal.XLRatio.Value
                                          select _bmTotal).FirstOrDefault();

                        // Largest ratio below the point; in the same example, the 0.5 row. Either
                        // bracket is null when the point lies beyond the outermost row.
                        otherDesingBM = (from _bmTotal in bMModel.TotalBM[bMModel.InputType]
                                         where _bmTotal.XLRatio.Value < _xlRatio
                                         orderby _bmTotal.XLRatio.Value descending
                                         select _bmTotal).FirstOrDefault();

                        // Only the interpolation path prepares m_bendingMoment and copies its
                        // coefficients into the bending moment model, where the tree builders read
                        // them.
                        m_bendingMoment.FswCalc(structure.Lcp.X.Value, ppModel.LengthBetweenPerpendiculars.Value);
                        m_bendingMoment.FmCalc(structure.Lcp.X.Value, ppModel.LengthBetweenPerpendiculars.Value);
                        bMModel.Cw.Value = m_bendingMoment.Cw.Value;
                        bMModel.FnlHog.Value = m_bendingMoment.FnlHog.Value;
                        bMModel.FnlSag.Value = m_bendingMoment.FnlSag.Value;
                        bMModel.FpCoefficient = m_bendingMoment.FpCoefficient;
                    }
                    // Declared outside the loop, so scenarios handled after a harbour-testing or
                    // seagoing one pass that scenario's interpolated hog and sag into
                    // BendingMomentCalculation. Before any such scenario they are 0. The loop
                    // follows enum value order.
                    double msw1 = 0;
                    double msw2 = 0;

                    foreach (EnumDesignLoadScenario _scenario in GetApplicableDesignLoadScenarioswithBWE())
                    {
                        // A new item per scenario; on the interpolation path, the out argument of
                        // BendingMomentCalculation replaces it.
                        TotalBMItem _designBM = new TotalBMItem();
                        try
                        {
                            // Exact row: the moments and the minimum and midship values are copied
                            // from that row's entry for the scenario.
                            if (_prefDesignBM != null)
                            {
                                _designBM.MswHogCalculated.Value = _prefDesignBM.BMItem[_scenario].MswHog.Value;
                                _designBM.MswSagCalculated.Value = _prefDesignBM.BMItem[_scenario].MswSag.Value;
                                _designBM.MwvHog.Value = _prefDesignBM.BMItem[_scenario].MwvHog.Value;
                                _designBM.MwvSag.Value = _prefDesignBM.BMItem[_scenario].MwvSag.Value;
                                _designBM.MswHogMin.Value = _prefDesignBM.BMItem[_scenario].MswHogMin.Value;
                                _designBM.MswSagMin.Value = _prefDesignBM.BMItem[_scenario].MswSagMin.Value;
                                _designBM.MwvHogMid.Value = _prefDesignBM.BMItem[_scenario].MwvHogMid.Value;
                                _designBM.MwvSagMid.Value = _prefDesignBM.BMItem[_scenario].MwvSagMid.Value;
                            }
                            else if (preferDesignBM.BMItem != null && otherDesingBM.BMItem != null)
                            {
                                // Reached only without an exact row. If either bracket is null,
                                // the condition just above throws, and the inner catch fills NaN
                                // moments for the scenario.
                                PermissibleBM bMModelTemp = new PermissibleBM();
                                // Seagoing-type scenarios interpolate into MswHog/MswSag, flooding
                                // at sea into MswFHog/MswFSag, and damage control into
                                // MswPHog/MswPSag. Any other scenario passes the holder with none
                                // of these set.
                                if (_scenario == EnumDesignLoadScenario.DesignHarbourTesting || _scenario == EnumDesignLoadScenario.DesignSeagoing)
                                {
                                    double _msw;
                                    // Interpolates on x/L with the lower bracket first; msw1 and
                                    // msw2 also keep the results for later scenarios.
                                    bMModelTemp.MswHog.Value = _msw = LinearInterpolation<double, double, double>.LinearInterPolation(otherDesingBM.XLRatio.Value, preferDesignBM.XLRatio.Value,
                                        otherDesingBM.BMItem[_scenario].MswHogCalculated.Value, preferDesignBM.BMItem[_scenario].MswHogCalculated.Value, _xlRatio);
                                    msw1 = _msw;
                                    bMModelTemp.MswSag.Value = _msw = LinearInterpolation<double, double, double>.LinearInterPolation(otherDesingBM.XLRatio.Value, preferDesignBM.XLRatio.Value,
                                        otherDesingBM.BMItem[_scenario].MswSagCalculated.Value, preferDesignBM.BMItem[_scenario].MswSagCalculated.Value, _xlRatio);
                                    msw2 = _msw;
                                }
                                if (_scenario == EnumDesignLoadScenario.DesignFloodSeagoing)
                                {
                                    bMModelTemp.MswFHog.Value = LinearInterpolation<double, double, double>.LinearInterPolation(otherDesingBM.XLRatio.Value, preferDesignBM.XLRatio.Value,
                                        otherDesingBM.BMItem[_scenario].MswHogCalculated.Value, preferDesignBM.BMItem[_scenario].MswHogCalculated.Value, _xlRatio);
                                    bMModelTemp.MswFSag.Value = LinearInterpolation<double, double, double>.LinearInterPolation(otherDesingBM.XLRatio.Value, preferDesignBM.XLRatio.Value,
                                        otherDesingBM.BMItem[_scenario].MswSagCalculated.Value, preferDesignBM.BMItem[_scenario].MswSagCalculated.Value, _xlRatio);
                                }
                                if (_scenario == EnumDesignLoadScenario.SurveyDamageControlCondition)
                                {
                                    bMModelTemp.MswPHog.Value = LinearInterpolation<double, double, double>.LinearInterPolation(otherDesingBM.XLRatio.Value, preferDesignBM.XLRatio.Value,
                                        otherDesingBM.BMItem[_scenario].MswHogCalculated.Value, preferDesignBM.BMItem[_scenario].MswHogCalculated.Value, _xlRatio);
                                    bMModelTemp.MswPSag.Value = LinearInterpolation<double, double, double>.LinearInterPolation(otherDesingBM.XLRatio.Value, preferDesignBM.XLRatio.Value,
                                        otherDesingBM.BMItem[_scenario].MswSagCalculated.Value, preferDesignBM.BMItem[_scenario].MswSagCalculated.Value, _xlRatio);
                                }
                                // Recomputes the scenario's moments from the interpolated inputs
                                // under a global assessment. The Min and Mid values are then read
                                // back from m_bendingMoment, not from the output item.
                                m_bendingMoment.BendingMomentCalculation(false, 0, _scenario, bMModelTemp, AssessmentType.Global, msw1, msw2, out _designBM);
                                _designBM.MswHogCalculated.Value = _designBM.MswHog.Value;
                                _designBM.MswSagCalculated.Value = _designBM.MswSag.Value;
                                _designBM.MwvHog.Value = _designBM.MwvHog.Value;
                                _designBM.MwvSag.Value = _designBM.MwvSag.Value;
                                _designBM.MswHogMin.Value = m_bendingMoment.MswHogMin.Value;
                                _designBM.MswSagMin.Value = m_bendingMoment.MswSagMin.Value;
                                _designBM.MwvHogMid.Value = m_bendingMoment.MwvHogMid.Value;
                                _designBM.MwvSagMid.Value = m_bendingMoment.MwvSagMid.Value;
                            }
                        }
                        catch
                        {
                            // Only the four headline moments are set to NaN; Min and Mid keep
                            // whatever the item held, and the entry is still added below.
                            _designBM.MswHogCalculated.Value = double.NaN;
                            _designBM.MswSagCalculated.Value = double.NaN;
                            _designBM.MwvHog.Value = double.NaN;
                            _designBM.MwvSag.Value = double.NaN;
                        }

                        // Add throws on a duplicate key. The scenario list holds distinct values
                        // and the dictionary is new, so each scenario is added once.
                        m_designBM.Add(_scenario, _designBM);
                        // Trees are built only when the global intermediate-calculation flag is
                        // set. They attach to the entry just added, so this step must follow Add.
                        if (Csrs.Common.Base.Composite.IntermediateCalc)
                        {
                            this.StillWaterTreeCreation(_scenario, bMModel, _prefDesignBM, preferDesignBM, otherDesingBM, structure, m_bendingMoment.Fm.Value, m_bendingMoment.Fsw.Value);
                            this.VerticalWaveTreeCreation(_scenario, bMModel, _prefDesignBM, structure, m_bendingMoment.Fm.Value);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logged at production priority; m_designBM keeps the entries added before the
                // failure.
                CsrsFrameworkHelper.Log("Hull Girder Bending Assessment Calculation Failed", e, EnumCategory.CalculationError, EnumPriority.ErrorRaisedInProduction);

            }
        }
        /// <summary>
        /// Attaches explanation trees, each child tagged with a rule-reference tooltip, to the
        /// scenario's still-water and minimum moments. With brackets it shows the moments at both x
        /// positions and the interpolated value. For flooding at sea and damage control,
        /// interpolated seagoing values are added too. Errors are logged and leave the tree
        /// partial; computed values are not changed.
        /// </summary>
        private void StillWaterTreeCreation(EnumDesignLoadScenario loadScenario, BendingMomentModel currentBendingMomentModel, TotalBMOutput designBendingMoment, TotalBMOutput bmHigh, TotalBMOutput bmLow, IStructureType structure,double Fm,double Fsw)
        {
            try
            {
                PrincipleParticularsModel ppModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
                const string tooltipSymbols = "1-4-4/Symbols";
                const string tooltipsw31 = "1-4-4/3.1.1";
                const string tooltip311 = "1-1-4/Table 2";
                const string tooltip222 = "1-4-4/2.2.2";
                const string tooltip221 = "1-4-4/2.2.1";
                // Shown with a fixed value of 1 in the minimum-moment and midship trees.
                DataAttribute<double> fm = new DataAttribute<double>(1, "Coefficient, f_m", "-");
                // Starts from the Fsw passed in, and the exact row's Fsw overrides it when such a
                // row exists.
                DataAttribute<double> fs = new DataAttribute<double>(Fsw, "Distribution factor along the ship length, f_sw", "-");
                double _xlRatio = structure.Lcp.X.Value / ppModel.LengthBetweenPerpendiculars.Value;

                if (designBendingMoment != null)
                {
                    fs.Value = designBendingMoment.Fsw.Value;
                }
                fs.AddTreeChild(new DataAttribute<double>(structure.Lcp.X.Value, "x-coordinate of calculation point with respect to coordinate system", "m"), tooltip222);
                fs.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                m_designBM[loadScenario].MswHogCalculated.Description = "Permissible bending moment in Hogging conditions, " + (CsrsFrameworkHelper.GetLocalizedDescription(loadScenario.ToString() + "MswHog", Csrs.Common.Resources.RuleSymbols));
                m_designBM[loadScenario].MswSagCalculated.Description = "Permissible bending moment in Sagging conditions, " + (CsrsFrameworkHelper.GetLocalizedDescription(loadScenario.ToString() + "MswSag", Csrs.Common.Resources.RuleSymbols));
                m_designBM[loadScenario].MswHogMin.Description = m_designBM[loadScenario].MswHogMin.Description + ", " + (CsrsFrameworkHelper.GetLocalizedDescription(loadScenario.ToString() + "MswHogMin", Csrs.Common.Resources.RuleSymbols));
                m_designBM[loadScenario].MswSagMin.Description = m_designBM[loadScenario].MswSagMin.Description + ", " + (CsrsFrameworkHelper.GetLocalizedDescription(loadScenario.ToString() + "MswSagMin", Csrs.Common.Resources.RuleSymbols));

                m_designBM[loadScenario].MswHogCalculated.AddTreeChild(m_designBM[loadScenario].MswHogMin, tooltip222);
                m_designBM[loadScenario].MswSagCalculated.AddTreeChild(m_designBM[loadScenario].MswSagMin, tooltip222);
                if (m_designBM[loadScenario].MswSagCalculated.TreeChild == null)
                {
                    m_designBM[loadScenario].MswSagCalculated.AddTreeChild(fs, tooltip221);
                    m_designBM[loadScenario].MswSagCalculated.AddTreeChild(currentBendingMomentModel.Cw, tooltipSymbols);
                    m_designBM[loadScenario].MswSagCalculated.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                    m_designBM[loadScenario].MswSagCalculated.AddTreeChild(ppModel.MouldedBreadth, tooltip311);
                    m_designBM[loadScenario].MswSagCalculated.AddTreeChild(ppModel.BlockCoeff, tooltip311);
                }
                if (m_designBM[loadScenario].MswHogCalculated.TreeChild == null)
                {
                    m_designBM[loadScenario].MswHogCalculated.AddTreeChild(fs, tooltip221);
                    m_designBM[loadScenario].MswHogCalculated.AddTreeChild(currentBendingMomentModel.Cw, tooltipSymbols);
                    m_designBM[loadScenario].MswHogCalculated.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                    m_designBM[loadScenario].MswHogCalculated.AddTreeChild(ppModel.MouldedBreadth, tooltip311);
                    m_designBM[loadScenario].MswHogCalculated.AddTreeChild(ppModel.BlockCoeff, tooltip311);
                }

                // Interpolation detail is shown only when there is no exact row and both brackets
                // are present.
                if (designBendingMoment == null && bmHigh != null && bmLow != null)
                {
                    DataAttribute<double> mswHogUser = new DataAttribute<double>(0, "User defined still water bending moment", "kNm");
                    DataAttribute<double> mswSagUser = new DataAttribute<double>(0, "User defined still water bending moment", "kNm");
                    DataAttribute<double> mswHogSeagoing = new DataAttribute<double>(0, "User defined still water bending moment in seagoing condition", "kNm");
                    DataAttribute<double> mswSagSeagoing = new DataAttribute<double>(0, "User defined still water bending moment in seagoing condition", "kNm");
                    // The suffix names the condition. Harbour-testing and seagoing read as
                    // seagoing, flooding at sea as flooding at sea, and every remaining scenario,
                    // damage control included, as harbour and testing.
                    if (loadScenario == EnumDesignLoadScenario.DesignHarbourTesting || loadScenario == EnumDesignLoadScenario.DesignSeagoing)
                    {
                        mswHogUser.Description = mswHogUser.Description + " in seagoing condition";
                        mswSagUser.Description = mswSagUser.Description + " in seagoing condition";
                    }
                    else if (loadScenario == EnumDesignLoadScenario.DesignFloodSeagoing)
                    {
                        mswHogUser.Description = mswHogUser.Description + " for flooding at sea condition";
                        mswSagUser.Description = mswSagUser.Description + " for flooding at sea condition";
                    }
                    else
                    {
                        mswHogUser.Description = mswHogUser.Description + " in harbour & testing condition";
                        mswSagUser.Description = mswSagUser.Description + " in harbour & testing condition";
                    }
                    // The x children show the bracket rows' X coordinates, while the interpolation
                    // itself runs on their x/L ratios.
                    DataAttribute<double> x2 = new DataAttribute<double>(bmHigh.X.Value, "x-coordinate of calculation point with respect to coordinate system, X2", "m");
                    DataAttribute<double> x1 = new DataAttribute<double>(bmLow.X.Value, "x-coordinate of calculation point with respect to coordinate system, X1", "m");
                    DataAttribute<double> mswHog2 = new DataAttribute<double>(bmHigh.BMItem[loadScenario].MswHogCalculated.Value, "User defined still water bending moment at location X2, Msw 2", "kNm");
                    DataAttribute<double> mswHog1 = new DataAttribute<double>(bmLow.BMItem[loadScenario].MswHogCalculated.Value, "User defined still water bending moment at location X1, Msw 1", "kNm");
                    DataAttribute<double> mswSag2 = new DataAttribute<double>(bmHigh.BMItem[loadScenario].MswSagCalculated.Value, "User defined still water bending moment at location X2, Msw 2", "kNm");
                    DataAttribute<double> mswSag1 = new DataAttribute<double>(bmLow.BMItem[loadScenario].MswSagCalculated.Value, "User defined still water bending moment at location X1, Msw 1", "kNm");
                    // Interpolated between the lower and upper brackets at the point's x/L, in the
                    // same argument order as CalculateDesignBendingMoment.
                    mswHogUser.Value = LinearInterpolation<double, double, double>.LinearInterPolation(bmLow.XLRatio.Value, bmHigh.XLRatio.Value, bmLow.BMItem[loadScenario].MswHogCalculated.Value, bmHigh.BMItem[loadScenario].MswHogCalculated.Value, _xlRatio);
                    mswSagUser.Value = LinearInterpolation<double, double, double>.LinearInterPolation(bmLow.XLRatio.Value, bmHigh.XLRatio.Value, bmLow.BMItem[loadScenario].MswSagCalculated.Value, bmHigh.BMItem[loadScenario].MswSagCalculated.Value, _xlRatio);
                    mswHogUser.AddTreeChild(x1, tooltip222);
                    mswHogUser.AddTreeChild(mswHog1, tooltip222);
                    mswHogUser.AddTreeChild(x2, tooltip222);
                    mswHogUser.AddTreeChild(mswHog2, tooltip222);
                    mswHogUser.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                    mswSagUser.AddTreeChild(x1, tooltip222);
                    mswSagUser.AddTreeChild(mswSag1, tooltip222);
                    mswSagUser.AddTreeChild(x2, tooltip222);
                    mswSagUser.AddTreeChild(mswSag2, tooltip222);
                    mswSagUser.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                    m_designBM[loadScenario].MswHogCalculated.AddTreeChild(mswHogUser, tooltip311);
                    m_designBM[loadScenario].MswSagCalculated.AddTreeChild(mswSagUser, tooltip311);
                    // These two scenarios also show seagoing moments, interpolated the same way
                    // from the brackets' DesignHarbourTesting entries.
                    if (loadScenario == EnumDesignLoadScenario.SurveyDamageControlCondition || loadScenario == EnumDesignLoadScenario.DesignFloodSeagoing)
                    {
                        DataAttribute<double> seagoingX2 = new DataAttribute<double>(bmHigh.X.Value, "x-coordinate of calculation point with respect to coordinate system, X2", "m");
                        DataAttribute<double> seagoingX1 = new DataAttribute<double>(bmLow.X.Value, "x-coordinate of calculation point with respect to coordinate system, X1", "m");
                        DataAttribute<double> seagoingHog2 = new DataAttribute<double>(bmHigh.BMItem[EnumDesignLoadScenario.DesignHarbourTesting].MswHogCalculated.Value, "User defined still water bending moment at location X2, Msw 2", "kNm");
                        DataAttribute<double> seagoingHog1 = new DataAttribute<double>(bmLow.BMItem[EnumDesignLoadScenario.DesignHarbourTesting].MswHogCalculated.Value, "User defined still water bending moment at location X1, Msw 1", "kNm");
                        DataAttribute<double> seagoingSag2 = new DataAttribute<double>(bmHigh.BMItem[EnumDesignLoadScenario.DesignHarbourTesting].MswSagCalculated.Value, "User defined still water bending moment at location X2, Msw 2", "kNm");
                        DataAttribute<double> seagoingSag1 = new DataAttribute<double>(bmLow.BMItem[EnumDesignLoadScenario.DesignHarbourTesting].MswSagCalculated.Value, "User defined still water bending moment at location X1, Msw 1", "kNm");
                        mswHogSeagoing.Value = LinearInterpolation<double, double, double>.LinearInterPolation(bmLow.XLRatio.Value, bmHigh.XLRatio.Value, bmLow.BMItem[EnumDesignLoadScenario.DesignHarbourTesting].MswHogCalculated.Value, bmHigh.BMItem[EnumDesignLoadScenario.DesignHarbourTesting].MswHogCalculated.Value, _xlRatio);
                        mswSagSeagoing.Value = LinearInterpolation<double, double, double>.LinearInterPolation(bmLow.XLRatio.Value, bmHigh.XLRatio.Value, bmLow.BMItem[EnumDesignLoadScenario.DesignHarbourTesting].MswSagCalculated.Value, bmHigh.BMItem[EnumDesignLoadScenario.DesignHarbourTesting].MswSagCalculated.Value, _xlRatio);
                        mswHogSeagoing.AddTreeChild(seagoingX1, tooltip222);
                        mswHogSeagoing.AddTreeChild(seagoingHog1, tooltip222);
                        mswHogSeagoing.AddTreeChild(seagoingX2, tooltip222);
                        mswHogSeagoing.AddTreeChild(seagoingHog2, tooltip222);
                        mswHogSeagoing.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                        mswSagSeagoing.AddTreeChild(seagoingX1, tooltip222);
                        mswSagSeagoing.AddTreeChild(seagoingSag1, tooltip222);
                        mswSagSeagoing.AddTreeChild(seagoingX2, tooltip222);
                        mswSagSeagoing.AddTreeChild(seagoingSag2, tooltip222);
                        mswSagSeagoing.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                        m_designBM[loadScenario].MswHogCalculated.AddTreeChild(mswHogSeagoing, tooltip311);
                        m_designBM[loadScenario].MswSagCalculated.AddTreeChild(mswSagSeagoing, tooltip311);
                    }
                }
                // Minimum-moment trees are filled only while empty, so children added earlier are
                // not duplicated. Each also includes the midship wave moment.
                if (m_designBM[loadScenario].MswHogMin.TreeChild == null)
                {
                    m_designBM[loadScenario].MswHogMin.AddTreeChild(fs, tooltip221);
                    m_designBM[loadScenario].MswHogMin.AddTreeChild(currentBendingMomentModel.Cw, tooltipSymbols);
                    m_designBM[loadScenario].MswHogMin.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                    m_designBM[loadScenario].MswHogMin.AddTreeChild(ppModel.MouldedBreadth, tooltip311);
                    m_designBM[loadScenario].MswHogMin.AddTreeChild(ppModel.BlockCoeff, tooltip311);
                    m_designBM[loadScenario].MswHogMin.AddTreeChild(m_designBM[loadScenario].MwvHogMid, "1-4-4/3.1");
                }
                if (m_designBM[loadScenario].MswSagMin.TreeChild == null)
                {
                    m_designBM[loadScenario].MswSagMin.AddTreeChild(fs, tooltip221);
                    m_designBM[loadScenario].MswSagMin.AddTreeChild(currentBendingMomentModel.Cw, tooltipSymbols);
                    m_designBM[loadScenario].MswSagMin.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                    m_designBM[loadScenario].MswSagMin.AddTreeChild(ppModel.MouldedBreadth, tooltip311);
                    m_designBM[loadScenario].MswSagMin.AddTreeChild(ppModel.BlockCoeff, tooltip311);
                    m_designBM[loadScenario].MswSagMin.AddTreeChild(m_designBM[loadScenario].MwvSagMid, "1-4-4/3.1");
                }

                // The exact row's Fsw gets its explanation, the point's x and the length, only
                // once.
                if (designBendingMoment != null && designBendingMoment.Fsw.TreeChild == null)
                {
                    designBendingMoment.Fsw.AddTreeChild(new DataAttribute<double>(structure.Lcp.X.Value, "x-coordinate of calculation point with respect to coordinate system", "m"), tooltip222);
                    designBendingMoment.Fsw.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                }
                if (currentBendingMomentModel.Cw.TreeChild == null)
                {
                    currentBendingMomentModel.Cw.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                }
                // Fixed at 1, as in the midship wave moment trees.
                DataAttribute<double> fp = new DataAttribute<double>(1, "Coefficient, f_p", "-");
                if (m_designBM[loadScenario].MwvHogMid.TreeChild == null)
                {
                    m_designBM[loadScenario].MwvHogMid.AddTreeChild(currentBendingMomentModel.FnlHog, tooltipsw31);
                    m_designBM[loadScenario].MwvHogMid.AddTreeChild(fm, tooltipsw31);
                    m_designBM[loadScenario].MwvHogMid.AddTreeChild(fp, tooltipsw31);
                    m_designBM[loadScenario].MwvHogMid.AddTreeChild(currentBendingMomentModel.Cw, tooltipSymbols);
                    m_designBM[loadScenario].MwvHogMid.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                    m_designBM[loadScenario].MwvHogMid.AddTreeChild(ppModel.MouldedBreadth, tooltip311);
                    m_designBM[loadScenario].MwvHogMid.AddTreeChild(ppModel.BlockCoeff, tooltip311);
                }
                if (m_designBM[loadScenario].MwvSagMid.TreeChild == null)
                {
                    m_designBM[loadScenario].MwvSagMid.AddTreeChild(currentBendingMomentModel.FnlSag, tooltipsw31);
                    m_designBM[loadScenario].MwvSagMid.AddTreeChild(fm, tooltipsw31);
                    m_designBM[loadScenario].MwvSagMid.AddTreeChild(fp, tooltipsw31);
                    m_designBM[loadScenario].MwvSagMid.AddTreeChild(currentBendingMomentModel.Cw, tooltipSymbols);
                    m_designBM[loadScenario].MwvSagMid.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                    m_designBM[loadScenario].MwvSagMid.AddTreeChild(ppModel.MouldedBreadth, tooltip311);
                    m_designBM[loadScenario].MwvSagMid.AddTreeChild(ppModel.BlockCoeff, tooltip311);
                }
            }

            catch (Exception e)
            {
                // Tree errors are only logged; the scenario's moments were already stored before
                // this method ran.
                CsrsFrameworkHelper.Log("Hull girder - Still Water Bending Moment - Detail tree formation error", e, EnumCategory.CalculationError, EnumPriority.ErrorRaisedInProduction);

            }
        }
        /// <summary>
        /// Attaches explanation trees to the scenario's vertical wave moments: nonlinear factor,
        /// fm, fp, Cw and the principal dimensions. fm comes from the exact row when one exists;
        /// otherwise the Fm passed in is used, explained by x and length. Errors are logged and
        /// leave the tree partial.
        /// </summary>
        private void VerticalWaveTreeCreation(EnumDesignLoadScenario loadScenario, BendingMomentModel currentBendingMomentModel, TotalBMOutput designBendingMoment, IStructureType structure,double Fm )
        {

            try
            {
                PrincipleParticularsModel ppModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
                const string tooltipSymbols = "1-4-4/Symbols";
                const string tooltipsw31 = "1-4-4/3.1.1";
                const string tooltip311 = "1-1-4/Table 2";
                const string tooltip222 = "1-4-4/2.2.2";
                DataAttribute<double> fm = new DataAttribute<double>(Fm, "Coefficient, f_m", "-");
                fm.AddTreeChild(new DataAttribute<double>(structure.Lcp.X.Value, "x-coordinate of calculation point with respect to coordinate system", "m"), tooltip222);
                fm.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);

                // fp falls back to 0 when the bending moment model holds no coefficient for the
                // scenario.
                DataAttribute<double> fp = new DataAttribute<double>(0, "Coefficient, f_p", "-");
                if (currentBendingMomentModel.FpCoefficient.ContainsKey(loadScenario))
                {
                    fp.Value = currentBendingMomentModel.FpCoefficient[loadScenario];
                }
                if (m_designBM[loadScenario].MwvHog.TreeChild == null)
                {
                    m_designBM[loadScenario].MwvHog.AddTreeChild(currentBendingMomentModel.FnlHog, tooltipsw31);

                    if (designBendingMoment != null)
                    {
                        m_designBM[loadScenario].MwvHog.AddTreeChild(designBendingMoment.Fm, tooltipsw31);
                    }
                    else
                    {
                        m_designBM[loadScenario].MwvHog.AddTreeChild(fm, tooltipsw31);
                    }

                    m_designBM[loadScenario].MwvHog.AddTreeChild(fp, tooltipsw31);
                    m_designBM[loadScenario].MwvHog.AddTreeChild(currentBendingMomentModel.Cw, tooltipSymbols);
                    m_designBM[loadScenario].MwvHog.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                    m_designBM[loadScenario].MwvHog.AddTreeChild(ppModel.MouldedBreadth, tooltip311);
                    m_designBM[loadScenario].MwvHog.AddTreeChild(ppModel.BlockCoeff, tooltip311);

                }
                if (m_designBM[loadScenario].MwvSag.TreeChild == null)
                {
                    m_designBM[loadScenario].MwvSag.AddTreeChild(currentBendingMomentModel.FnlSag, tooltipsw31);
                    // Done only while the sag factor's tree is empty, so later scenarios do not
                    // add the block coefficient or reset the description again.
                    if (currentBendingMomentModel.FnlSag.TreeChild == null)
                    {
                        currentBendingMomentModel.FnlSag.Description = "Coefficient,fnl-vs";
                        currentBendingMomentModel.FnlSag.AddTreeChild(ppModel.BlockCoeff, tooltip311);
                    }
                    if (designBendingMoment != null)
                    {
                        m_designBM[loadScenario].MwvSag.AddTreeChild(designBendingMoment.Fm, tooltipsw31);
                    }
                    else
                    {
                        m_designBM[loadScenario].MwvSag.AddTreeChild(fm, tooltipsw31);
                    }
                    m_designBM[loadScenario].MwvSag.AddTreeChild(fp, tooltipsw31);
                    m_designBM[loadScenario].MwvSag.AddTreeChild(currentBendingMomentModel.Cw, tooltipSymbols);
                    m_designBM[loadScenario].MwvSag.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                    m_designBM[loadScenario].MwvSag.AddTreeChild(ppModel.MouldedBreadth, tooltip311);
                    m_designBM[loadScenario].MwvSag.AddTreeChild(ppModel.BlockCoeff, tooltip311);
                }

                if (designBendingMoment != null && designBendingMoment.Fm.TreeChild == null)
                {
                    designBendingMoment.Fm.AddTreeChild(new DataAttribute<double>(structure.Lcp.X.Value, "x-coordinate of calculation point with respect to coordinate system", "m"), tooltip222);
                    designBendingMoment.Fm.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                }

                if (currentBendingMomentModel.Cw.TreeChild == null)
                {
                    currentBendingMomentModel.Cw.AddTreeChild(ppModel.LengthBetweenPerpendiculars, tooltip311);
                }
            }
            catch (Exception e)
            {
                CsrsFrameworkHelper.Log("Hull girder - vertical wave Bending Moment - Detail tree formation error", e, EnumCategory.CalculationError, EnumPriority.ErrorRaisedInProduction);
            }
        }

        /// <summary>
        /// Every enum value except MassDistribution and SurveyFloodingConditionSeagoing, in enum
        /// value order; Except also drops duplicates. Because SurveyFloodingConditionSeagoing is
        /// left out, m_designBM never holds it, and SigmaHg uses zero moments for it.
        /// </summary>
        public IEnumerable GetApplicableDesignLoadScenarioswithBWE()
        {
            return Enum.GetValues(typeof(EnumDesignLoadScenario)).Cast<EnumDesignLoadScenario>().Except(
                                    new EnumDesignLoadScenario[]{ EnumDesignLoadScenario.MassDistribution, EnumDesignLoadScenario.SurveyFloodingConditionSeagoing }
                                    );
        }
        /// <summary>
        /// Needs Calculate for m_designBM. For design load sets it also needs
        /// CalculateLoadSetDependents and CalculateLoadCaseDependents, whose Mwh and Fbeta feed the
        /// wave components. A missing scenario or an unset moment counts as 0.
        /// </summary>
        public void SigmaHg(IntermediateHullGirder hullGirderInterm, LoadSet loadSet, double cwv, double cwh)
        {
            MwvLC.Value = 0;
            MwhLC.Value = 0;

            CsrsFrameworkHelper.Log(string.Format("LoadSet:{0},LoadScenario:{1}", loadSet.Id.Value, loadSet.LoadScenario.Value), EnumCategory.General, EnumPriority.ErrorRaisedInDevelopment);

            PrincipleParticularsModel ppModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
            double mswHog = 0;
            double mswSag = 0;
            double mwvHog = 0;
            double mwvSag = 0;

            if (m_designBM.ContainsKey(loadSet.LoadScenario.Value))
            {
                // A Nvalue without a value means the moment was never set, and the 0 default is
                // kept.
                mwvHog = m_designBM[loadSet.LoadScenario.Value].MwvHog.Nvalue.HasValue ? m_designBM[loadSet.LoadScenario.Value].MwvHog.Value : mwvHog;
                mwvSag = m_designBM[loadSet.LoadScenario.Value].MwvSag.Nvalue.HasValue ? m_designBM[loadSet.LoadScenario.Value].MwvSag.Value : mwvSag;

                // The flooded part of damage-control load case 3 takes its still-water moments
                // from the flooding-at-sea entry. Its wave moments remain those of damage control.
                if (loadSet.LoadScenario.Value == EnumDesignLoadScenario.SurveyDamageControlCondition && loadSet.Id.Value == EnumLoadSetId.FloodedPartInPlayLC3)
                {
                    mswHog = m_designBM[EnumDesignLoadScenario.DesignFloodSeagoing].MswHog.Nvalue.HasValue ? m_designBM[EnumDesignLoadScenario.DesignFloodSeagoing].MswHog.Value : mswHog;
                    mswSag = m_designBM[EnumDesignLoadScenario.DesignFloodSeagoing].MswSag.Nvalue.HasValue ? m_designBM[EnumDesignLoadScenario.DesignFloodSeagoing].MswSag.Value : mswSag;
                }
                else
                {
                    mswHog = m_designBM[loadSet.LoadScenario.Value].MswHog.Nvalue.HasValue ? m_designBM[loadSet.LoadScenario.Value].MswHog.Value : mswHog;
                    mswSag = m_designBM[loadSet.LoadScenario.Value].MswSag.Nvalue.HasValue ? m_designBM[loadSet.LoadScenario.Value].MswSag.Value : mswSag;
                }
            }
            // The hog and sag calls share every input except Msw and the side flag.
            SigmHgHog.Value = SigmaHgHogSag(mswHog, mwvHog, mwvSag, hullGirderInterm.Assessement.Value, loadSet.LoadScenario.Value, loadSet.LoadType, true, ppModel.LengthBetweenPerpendiculars.Value, ppModel.MouldedBreadth.Value, ppModel.BlockCoeff.Value, hullGirderInterm.Lcp.X.Value, hullGirderInterm.Lcp.Y.Value, hullGirderInterm.Lcp.Z.Value, hullGirderInterm.NAz.Value, hullGirderInterm.Iyy.Value, hullGirderInterm.Izz.Value, cwv, cwh);
            SigmHgSag.Value = SigmaHgHogSag(mswSag, mwvHog, mwvSag, hullGirderInterm.Assessement.Value, loadSet.LoadScenario.Value, loadSet.LoadType, false, ppModel.LengthBetweenPerpendiculars.Value, ppModel.MouldedBreadth.Value, ppModel.BlockCoeff.Value, hullGirderInterm.Lcp.X.Value, hullGirderInterm.Lcp.Y.Value, hullGirderInterm.Lcp.Z.Value, hullGirderInterm.NAz.Value, hullGirderInterm.Iyy.Value, hullGirderInterm.Izz.Value, cwv, cwh);


            // Keeps the sign of whichever value has the larger magnitude, and a tie goes to sag.
            // Example: hog 120 and sag -150 give -150.
            SigmHg.Value = Math.Abs(SigmHgHog.Value) > Math.Abs(SigmHgSag.Value) ? SigmHgHog.Value : SigmHgSag.Value;

            CsrsFrameworkHelper.Log(string.Format("SigmHg:{0}", SigmHg.Value), EnumCategory.General, EnumPriority.ErrorRaisedInDevelopment);

        }

        /// <summary>
        /// With this overload, the cwv and cwh passed to the formulas are 0.
        /// </summary>
        public void SigmaHg(IntermediateHullGirder hullGirderInterm, LoadSet loadSet)
        {
            SigmaHg(hullGirderInterm, loadSet, 0, 0);
        }
        /// <summary>
        /// Collects, for the hold at this section, one load point count and one coil mass per load
        /// condition. Both dictionaries are replaced on every call and stay empty when no hold or
        /// no load conditions are found.
        /// </summary>
        public void CalculateLoadDependents(int sectionId)
        {
            int nFactor = 0;
            int n = 0;
            double coilLength = 0;
            double coilMass = 0;
            double NvdCoef = 0;
NonRuleManager objNRM = new NonRuleManager();
            Hold hold = null;
            // A direct cast, which throws if the returned model is another type; a null result
            // passes through and is handled below.
            hold = (Hold)(objNRM.FrameSpaceInfo.GetHoldorCHBCRuleDefModel(sectionId, false));
            this.NumberOfLoadPoints = new Dictionary<int, int>();
            this.Llp = new Dictionary<int, double>();
            if (hold != null)
            {
                if (hold.LoadConditions != null)
                {
                    int indxLP = 0;
                    foreach (CHLCForSC _lp in hold.LoadConditions)
                    {
                        // Incremented before use, so keys start at 1 and follow the load condition
                        // order.
                        indxLP++;
                        n = _lp.Dunnages.Value;
                        coilLength = _lp.SCLength.Value;
                        coilMass = _lp.SCMass.Value;
                        // With the larger distribution flag set, the load point number is used as
                        // is. Otherwise the factor depends on DistanceBetFloors, which must be set
                        // beforehand.
                        // The load point coefficient of the steel coil rule is defined nowhere:
                        // it is taken as given.
                        nFactor = _lp.N2EqualsN3.Value ? n : InternalLoadsFormula_July2012.CalcNoOfLoadpts_n2(n, this.DistanceBetFloors, coilLength);
                        // The value stored in Llp is the coil mass itself.
                        NvdCoef = coilMass;
                        this.NumberOfLoadPoints.Add(indxLP, nFactor);
                        this.Llp.Add(indxLP, NvdCoef);
                    }
                }
            }
        }
        #endregion

        /// <summary>The load set the bulkhead heights (Zbhp) of the local dynamic pressures go with.</summary>
        public LoadSet ZbhpLoadSet { get; private set; }

        /// <summary>
        /// The private setter makes this the only way to set ZbhpLoadSet from outside; the given
        /// load set is stored as it is, null included.
        /// </summary>
        public void SetZbhp(LoadSet loadSet)
        {
            ZbhpLoadSet = loadSet;
        }
    }
}
