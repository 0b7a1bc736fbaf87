/*
 * Computes hull-girder loads for a ship: still-water, vertical, horizontal and torsional wave
 * bending moments, their load-case values and hog and sag totals, by feeding principal particulars
 * from the shared Root container into static formula classes. The constructor computes the wave
 * coefficient Cw, the fp coefficient per design load scenario and the fnl coefficients once.
 * Position-dependent factors Fsw and Fm live in instance fields that are overwritten per point, so
 * methods that read them rely on FswCalc and FmCalc having run for the same x first. Two static
 * decision tables, built once, map a scenario and hog or sag flag to a still-water combination
 * rule, and an x/L ratio to a share of a permissible moment. The two Calculate methods walk
 * stations or frames, call BendingMomentCalculation for each applicable scenario and store
 * TotalBMOutput rows in the BendingMomentModel, which SigmaHgSloshingCalc later reads back to find
 * the still-water moment at any x and build an explanation tree.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Holds the coefficient state and the calculation steps for hull-girder bending moments.
    /// Instance fields are scratch values rewritten by each calculation call, so one instance
    /// should not be driven from two calculations at once. FpCalc, TorsionalWaveBM_Mwt and
    /// HorizontalWaveBM_Mwh are virtual and m_fpCoefficient is protected, so a subclass can change
    /// how fp and those wave moments are produced.
    /// </summary>
    public class BendingMomentInfo
    {

        #region Fields
        /// <summary>
        /// Created as a NonRuleManager in the constructor and replaceable through the property; its
        /// FrameSpaceInfo converts between x distances and frame number plus offset in the midship,
        /// envelope and maximum still-water methods.
        /// </summary>
        private INonRuleManager m_nonRuleManager;

        /// <summary>
        /// _cw - Wave coefficient
        /// </summary>
        private DataAttribute<double> m_cw;
        /// <summary>
        /// _Fsw - Distribution factor along the ship length
        /// </summary>
        private DataAttribute<double> m_fsw;

        /// <summary>
        /// _fp - Coefficient(loading factor)
        /// </summary>
        protected Dictionary<EnumDesignLoadScenario, double> m_fpCoefficient;

        /// <summary>
        /// _Fm 
        /// </summary>
        private DataAttribute<double> m_fm;
        /// <summary>
        /// _Ft - Distribution factor along the ship width
        /// </summary>
        private DataAttribute<double> m_ft;
        /// <summary>
        /// _mswHogMin - Minimum still water wave bending moment in Hogging condition
        /// </summary>
        private DataAttribute<double> m_mswHogMin;
        /// <summary>
        /// _mswSagMin - Minimum still water wave bending moment in sagging conditions
        /// </summary>
        private DataAttribute<double> m_mswSagMin;
        /// <summary>
        /// _fnlhog - Coefficient for minimum wave vertical bending moment in hog condition
        /// </summary>
        private DataAttribute<double> m_fnlHog;
        /// <summary>
        /// _fnlSag - Coefficient for minimum wave vertical bending moment in sag condition
        /// </summary>
        private DataAttribute<double> m_fnlSag;

        /// <summary>
        /// _mwvHogMid - Minimum Vertical wave bending moment in hogging condition
        /// </summary>
        private DataAttribute<double> m_mwvHogMid;
        /// <summary>
        /// _mwvSagMid - Minimum Vertical wave bending moment in sagging conditions
        /// </summary>
        private DataAttribute<double> m_mwvSagMid;

        /// <summary>
        /// Keyed by design load scenario and a flag that is true for hog and false for sag; static,
        /// so every instance shares the table built by the first constructor.
        /// </summary>
        private static ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario, Boolean>, StillWaterBMDelegate> sm_stillWaterBMDecTable;
        /// <summary>
        /// Keyed by exact x/L ratios; lookups succeed only with the same double values that
        /// MidShipBMDecTable adds, which the percentageConsidered array in
        /// CalculateBendingMomentAtMidShip repeats literally.
        /// </summary>
        private static ConcurrentDecisionTable<Double, MidShipBMDelegate> sm_midShipBMDecTable;
        #endregion
        #region Field for mid ship still water bending moment tree calculation table
        /// <summary>
        /// Captured once in the constructor and used by the midship calculation; the other methods
        /// resolve the particulars from Root again on each call.
        /// </summary>
        protected PrincipleParticularsModel m_principleParticularsModel;
        #endregion

        #region Constructor
        /// <summary>
        /// Requires the Root container to hold principal particulars with RuleLength and BlockCoeff
        /// set, because Cw, fp and fnl are computed from them before the constructor returns.
        /// </summary>
        public BendingMomentInfo()
        {
            m_nonRuleManager = new NonRuleManager();
            m_cw = new DataAttribute<double>();
            m_fsw = new DataAttribute<double>();
            m_fm = new DataAttribute<double>();
            m_ft = new DataAttribute<double>();
            m_mswHogMin = new DataAttribute<double>();
            m_mswSagMin = new DataAttribute<double>();
            m_fnlHog = new DataAttribute<double>();
            m_fnlSag = new DataAttribute<double>();

            // The properties return the backing fields, so these assignments work only because the
            // attributes were created just above.
            Cw.Value = 0;
            Fsw.Value = 0;
            Ft.Value = 0;

            // Must exist before FpCalc runs below, since FpCalc adds entries into it rather than
            // creating it.
            m_fpCoefficient = new Dictionary<EnumDesignLoadScenario, double>();

            Fm.Value = 0;
            MswHogMin.Value = 0;
            MswSagMin.Value = 0;
            FnlHog.Value = 0;
            FnlSag.Value = 0;
            // Builds the two static tables if they are still null; later lookups in
            // StillWaterBM_MswHog, StillWaterBM_MswSag and BendingMomentCalculation index them
            // directly.
            InitDecTable();
            // These two are created here because MinStillWaterBM_MswMin writes their Value and
            // BendingMomentCalculation copies them out per scenario.
            MwvHogMid = new DataAttribute<double>(0);
            MwvSagMid = new DataAttribute<double>(0);
            m_principleParticularsModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;

            // Cw depends only on rule length, so it is computed once here;
            // SigmaHgSloshingTreeCreation recomputes it in place.
            CwCalc(m_principleParticularsModel.RuleLength.Value);
            // The strength branch takes fp per scenario from the acceleration formula alone, so
            // Ft, still 0 at this point, is not used.
            FpCalc(AssessmentType.Strength, m_principleParticularsModel.RuleLength.Value);
            // FnlHog and FnlSag must be set before MinStillWaterBM_MswMin, which passes them into
            // the midship vertical wave moment.
            Fnl(AssessmentType.Strength, m_principleParticularsModel.BlockCoeff.Value);
        }
        #endregion

        #region Property

        /// <summary>
        /// Midship vertical wave moment in hog, computed with fp and fm of 1; rewritten by every
        /// MinStillWaterBM_MswMin call and copied into each TotalBMItem.
        /// </summary>
        public DataAttribute<double> MwvHogMid
        {
            get { return m_mwvHogMid; }
            set { m_mwvHogMid = value; }
        }

        /// <summary>
        /// Sag counterpart of MwvHogMid, filled by the same MinStillWaterBM_MswMin call.
        /// </summary>
        public DataAttribute<double> MwvSagMid
        {
            get { return m_mwvSagMid; }
            set { m_mwvSagMid = value; }
        }

        /// <summary>
        /// Settable so the frame-space conversion can come from another manager than the one the
        /// constructor creates.
        /// </summary>
        public INonRuleManager NonRuleManager
        {
            get { return m_nonRuleManager; }
            set { m_nonRuleManager = value; }
        }

        /// <summary>
        /// Cw - Wave coefficient
        /// </summary>
        public DataAttribute<double> Cw
        {
            get { return m_cw; }
            set { m_cw = value; }
        }

        /// <summary>
        /// Fsw - Distribution factor along the ship length 
        /// </summary>
        public DataAttribute<double> Fsw
        {
            get { return m_fsw; }
            set { m_fsw = value; }
        }

        /// <summary>
        /// fp - Coefficient(loading factor)
        /// </summary>
        public Dictionary<EnumDesignLoadScenario, double> FpCoefficient
        {
            // The getter returns the live dictionary; the Calculate methods assign this same
            // reference to the bending moment model, so an entry added through either one is seen
            // by both.
            get { return m_fpCoefficient; }
            set { m_fpCoefficient = value; }
        }

        /// <summary>
        /// Fm
        /// </summary>
        public DataAttribute<double> Fm
        {
            get { return m_fm; }
            set { m_fm = value; }
        }

        /// <summary>
        /// Ft - Distribution factor along the ship width
        /// </summary>
        public DataAttribute<double> Ft
        {
            get { return m_ft; }
            set { m_ft = value; }
        }

        /// <summary>
        /// mswHogMin - Minimum still water wave bending moment in Hogging condition
        /// </summary>
        public DataAttribute<double> MswHogMin
        {
            get { return m_mswHogMin; }
            set { m_mswHogMin = value; }
        }

        /// <summary>
        /// mswSagMin - Minimum still water wave bending moment in Sagging conditions
        /// </summary>
        public DataAttribute<double> MswSagMin
        {
            get { return m_mswSagMin; }
            set { m_mswSagMin = value; }
        }

        /// <summary>
        /// fnlhog - Coefficient for minimum wave vertical bending moment in hog condition
        /// </summary>
        public DataAttribute<double> FnlHog
        {
            get { return m_fnlHog; }
            set { m_fnlHog = value; }
        }

        /// <summary>
        /// fnlSag - Coefficient for minimum wave vertical bending moment in sag condition
        /// </summary>
        public DataAttribute<double> FnlSag
        {
            get { return m_fnlSag; }
            set { m_fnlSag = value; }
        }

        #endregion

        /// <summary>
        /// Both tables are static and guarded by a null check, so each constructor call after the
        /// first reuses the existing tables.
        /// </summary>
        public void InitDecTable()
        {
            StillWaterBMDecTable();
            MidShipBMDecTable();
        }

        /// <summary>
        /// Maps an x/L station to the share of a permissible moment used there: 0 at both ends,
        /// 0.15 times the value at 0.1 and 0.9, and the full value from 0.3 to 0.7. For example, a
        /// permissible hog of 200000 at ratio 0.9 gives 30000, and at 0.4 gives 200000. Ratios
        /// between the keys, such as 0.2, have no entry.
        /// </summary>
        public static void MidShipBMDecTable()
        {
            if (sm_midShipBMDecTable == null)
            {
                sm_midShipBMDecTable = new ConcurrentDecisionTable<Double, MidShipBMDelegate>();
                sm_midShipBMDecTable.TryAdd(0, (mswUserPermissible) => 0);
                sm_midShipBMDecTable.TryAdd(0.1, (mswUserPermissible) => mswUserPermissible * 0.15);
                sm_midShipBMDecTable.TryAdd(0.3, (mswUserPermissible) => mswUserPermissible);
                sm_midShipBMDecTable.TryAdd(0.4, (mswUserPermissible) => mswUserPermissible);
                sm_midShipBMDecTable.TryAdd(0.65, (mswUserPermissible) => mswUserPermissible);
                sm_midShipBMDecTable.TryAdd(0.7, (mswUserPermissible) => mswUserPermissible);
                sm_midShipBMDecTable.TryAdd(0.9, (mswUserPermissible) => mswUserPermissible * 0.15);
                sm_midShipBMDecTable.TryAdd(1, (mswUserPermissible) => 0);
            }
        }

        #region Decision Table

        /// <summary>
        /// Each entry combines a permissible, a seagoing and a minimum still-water moment for one
        /// scenario. Hog rules take maxima and sag rules take minima, so a sag result is the more
        /// negative value. Example for Uls313Loaded hog with permissible 100, seagoing 80 and
        /// minimum 90: max(100, 1.1 × 90 = 99) = 100. For Uls313Flooding hog with the same inputs:
        /// max(100, max(90, 1.25 × 90 = 112.5)) = 112.5. Only the four scenarios added here have
        /// rules.
        /// </summary>
        public static void StillWaterBMDecTable()
        {
            if (sm_stillWaterBMDecTable == null)
            {
                sm_stillWaterBMDecTable = new ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario, Boolean>, StillWaterBMDelegate>();
                // The Lps rules ignore the permissible argument and compare only seagoing against
                // minimum; e.g. seagoing 30000 and minimum 50000 gives 50000 in hog.
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.LpsLoaded, true), (mswPermissible, mswSeagoing, mswMin) => Math.Max(mswSeagoing, mswMin));
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.LpsLoaded, false), (mswPermissible, mswSeagoing, mswMin) => Math.Min(mswSeagoing, mswMin));
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.LpsBallast, true), (mswPermissible, mswSeagoing, mswMin) => Math.Max(mswSeagoing, mswMin));
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.LpsBallast, false), (mswPermissible, mswSeagoing, mswMin) => Math.Min(mswSeagoing, mswMin));
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.Uls313Loaded, true), (mswPermissible, mswSeagoing, mswMin) => Math.Max(mswPermissible, 1.1 * Math.Max(mswSeagoing, mswMin)));
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.Uls313Loaded, false), (mswPermissible, mswSeagoing, mswMin) => Math.Min(mswPermissible, 1.1 * Math.Min(mswSeagoing, mswMin)));
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.Uls313Flooding, true), (mswPermissible, mswSeagoing, mswMin) => Math.Max(mswPermissible, Math.Max(Math.Max(mswSeagoing, mswMin), 1.25 * mswMin)));
                sm_stillWaterBMDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.Uls313Flooding, false), (mswPermissible, mswSeagoing, mswMin) => Math.Min(mswPermissible, Math.Min(Math.Min(mswSeagoing, mswMin), 1.25 * mswMin)));
            }
        }

        #endregion



        /// <summary>
        /// Wave Coefficient Calc.
        /// </summary>
        /// <param name="l"></param>
        public void CwCalc(double l)
        {
            // Writes into the existing Cw attribute rather than replacing it, so trees that
            // already hold Cw as a child show the new value.
            Cw.Value = HullGirderLoadsFormula_July2012.Cw(l);
        }

        /// <summary>
        /// Overwrites the shared Fsw for position x; MinStillWaterBM_MswMin reads Fsw.Value, so
        /// this must run for the same x before it.
        /// </summary>
        public void FswCalc(double x, double l)
        {
            Fsw.Value = HullGirderLoadsFormula_July2012.Fsw(x, l);
        }

        /// <summary>
        /// Overwrites the shared Fm for position x; it is read by the scenario overloads of the
        /// vertical wave moment, by HorizontalWaveBM_Mwh and by BendingMomentCalculation.
        /// </summary>
        public void FmCalc(double x, double l)
        {
            Fm.Value = HullGirderLoadsFormula_July2012.Fm(x, l);
        }


        /// <summary>
        /// First computes the midship vertical wave moments with fp and fm fixed at 1, then feeds
        /// each one into the minimum still-water formula together with Fsw. The order matters: the
        /// MswMin lines read MwvHogMid and MwvSagMid set just above. Cw, FnlHog, FnlSag and Fsw
        /// must already be current, and all four results replace the previous call's values.
        /// </summary>
        public void MinStillWaterBM_MswMin(AssessmentType assessment, double l, double b, double cb)
        {
            MwvHogMid.Value = HullGirderLoadsFormula_July2012.VerticalWaveBM_Mwv(assessment, true, l, b, cb, Cw.Value, 1, 1, FnlHog.Value);
            MwvSagMid.Value = HullGirderLoadsFormula_July2012.VerticalWaveBM_Mwv(assessment, false, l, b, cb, Cw.Value, 1, 1, FnlSag.Value);
            MswHogMin.Value = HullGirderLoadsFormula_July2012.MinStillWaterBM_MswMin(true, MwvHogMid.Value, l, b, cb, Cw.Value, Fsw.Value);
            MswSagMin.Value = HullGirderLoadsFormula_July2012.MinStillWaterBM_MswMin(false, MwvSagMid.Value, l, b, cb, Cw.Value, Fsw.Value);
        }

        /// <summary>
        /// Sets both fnl coefficients from the assessment type and block coefficient; the
        /// constructor calls it with Strength.
        /// </summary>
        public void Fnl(AssessmentType assessment, double cb)
        {
            FnlHog.Value = HullGirderLoadsFormula_July2012.Fnl(assessment, true, cb);
            FnlSag.Value = HullGirderLoadsFormula_July2012.Fnl(assessment, false, cb);
        }

        /// <summary>
        /// fp
        /// </summary>
        /// <param name="l"></param>
        public virtual void FpCalc(AssessmentType assessment, double l)
        {

            // Dictionary.Add rejects a key already present, so this must run on a dictionary that
            // holds none of these scenarios, as the constructor's freshly created one does.
            if (assessment == AssessmentType.Strength)
            {
                foreach (EnumDesignLoadScenario _item in Enum.GetValues(typeof(EnumDesignLoadScenario)))
                {
                    // UlsOperating gets no fp, so callers look up fp only after ContainsKey and
                    // log an error when the key is absent.
                    if (_item != EnumDesignLoadScenario.UlsOperating)
                    {
                        FpCoefficient.Add(_item, AccelerationFormula_Oct2011.CalcFps(_item));
                    }
                }

            }
            else
            {
                foreach (EnumDesignLoadScenario _item in Enum.GetValues(typeof(EnumDesignLoadScenario)))
                {
                    if (_item != EnumDesignLoadScenario.UlsOperating)
                    {
                        // Outside strength assessment every scenario receives the same pressure
                        // factor from Ft and length, so CalcFt must have set Ft first.
                        FpCoefficient.Add(_item, HullGirderLoadsFormula_July2012.PressureFactor(Ft.Value, l));
                    }
                }
            }
        }

        /// <summary>
        /// Vertical wave bending moment in hogging condition
        /// </summary>
        /// <param name="loadScenario"></param>
        /// <returns></returns>

        public double VerticalWaveBM_MwvHog(AssessmentType assessment, EnumDesignLoadScenario loadScenario, double l, double b, double cb)
        {
            // Only LpsLoaded, LpsBallast and Uls313Loaded get a value; every other scenario
            // returns 0. The result uses the instance Cw, Fm and FnlHog, so FmCalc must already
            // have run for the point of interest.
            double _mwvHog = 0;
            if (loadScenario == EnumDesignLoadScenario.LpsLoaded || loadScenario == EnumDesignLoadScenario.LpsBallast || loadScenario == EnumDesignLoadScenario.Uls313Loaded)
            {
                if (FpCoefficient.ContainsKey(loadScenario))
                {
                    _mwvHog = VerticalWaveBM_MwvHog(assessment, l, b, cb, Cw.Value, FpCoefficient[loadScenario], Fm.Value, FnlHog.Value);
                }
                else
                {
                    // A missing fp leaves the result at 0 and only logs, so callers receive 0
                    // rather than an exception.
                    CsrsFrameworkHelper.Log(string.Format("VerticalWaveBM_MwvHog FP missing for LoadScenario :{0}", loadScenario), EnumCategory.Error, EnumPriority.Normal);
                }
            }

            // Logged at debug level on every call, including the 0 returned for scenarios that do
            // not apply.
            CsrsFrameworkHelper.Log(string.Format("\r\nVerticalWaveBM_MwvHog\r\nAssessmentType:{0}\r\nLoadSceanrio:{1}\r\nLength:{2}\r\nMoulded BreadthX:{3}\r\nBlock Coefficient:{4}\r\nVetical Wave Bending Moment Hog:{5}",
                assessment, loadScenario, l, b, cb, _mwvHog), EnumCategory.Debug, EnumPriority.Normal);

            return _mwvHog;
        }

        /// <summary>
        /// Vertical wave bending moment in hogging condition midship
        /// </summary>
        /// <param name="loadScenario"></param>
        /// <returns></returns>
        public double VerticalWaveBM_MwvHog(AssessmentType assessment, double l, double b, double cb, double cw, double fp, double fm, double fnlHog)
        {
            // Passes true as the hog flag into the shared vertical wave formula; the caller
            // supplies every coefficient, so no instance state is read.
            return HullGirderLoadsFormula_July2012.VerticalWaveBM_Mwv(assessment, true, l, b, cb, cw, fp, fm, fnlHog);
        }

        /// <summary>
        /// Vertical wave bending moment in Sagginging condition
        /// </summary>
        /// <param name="loadScenario"></param>
        /// <returns></returns>

        public double VerticalWaveBM_MwvSag(AssessmentType assessment,EnumDesignLoadScenario loadScenario, double l, double b, double cb)
        {
            // Mirrors the hog overload: the same three scenarios, 0 otherwise, with FnlSag and the
            // instance Cw and Fm.
            double _mwvSag = 0;
            if (loadScenario == EnumDesignLoadScenario.LpsLoaded || loadScenario == EnumDesignLoadScenario.LpsBallast || loadScenario == EnumDesignLoadScenario.Uls313Loaded)
            {
                if (FpCoefficient.ContainsKey(loadScenario))
                {
                    _mwvSag = VerticalWaveBM_MwvSag(assessment, l, b, cb, Cw.Value, FpCoefficient[loadScenario], Fm.Value, FnlSag.Value);
                }
                else
                {
                    CsrsFrameworkHelper.Log(string.Format("VerticalWaveBM_MwvSag FP missing for LoadScenario :{0}", loadScenario), EnumCategory.Error, EnumPriority.Normal);
                }
            }

            CsrsFrameworkHelper.Log(string.Format("\r\nVerticalWaveBM_MwvSag\r\nAssessmentType:{0}\r\nLoadSceanrio:{1}\r\nLength:{2}\r\nMoulded BreadthX:{3}\r\nBlock Coefficient:{4}\r\nVetical Wave Bending Moment Sag:{5}",
                assessment, loadScenario, l, b, cb, _mwvSag), EnumCategory.Debug, EnumPriority.Normal);

            return _mwvSag;
        }

        /// <summary>
        /// Vertical wave bending moment in Sagging condition midship
        /// </summary>
        /// <param name="loadScenario"></param>
        /// <returns></returns>

        public double VerticalWaveBM_MwvSag(AssessmentType assessment, double l, double b, double cb, double cw, double fp, double fm, double fnlsag)
        {
            // Same formula as the hog wrapper with the hog flag false.
            return HullGirderLoadsFormula_July2012.VerticalWaveBM_Mwv(assessment, false, l, b, cb, cw, fp, fm, fnlsag);
        }
        /// <summary>
        /// Vertical Wave bending moment at load case
        /// </summary>
        /// <param name="loadScenario"></param>
        /// <param name="loadCase"></param>
        /// <param name="mwvHog"></param>
        /// <param name="mwvSag"></param>
        /// <returns></returns>
        public double VerticalWaveBM_MwvLC(EnumDesignLoadScenario loadScenario, AssessmentType assessmentType, EnumLoadCase loadCase, double xlRatio, double fxl, double mwvHog, double mwvSag)
        {
            double _mwvLC = 0;
            // Unlike the vertical wave moment methods, this one also accepts Uls313Flooding; any
            // other scenario returns 0.
            if (loadScenario == EnumDesignLoadScenario.LpsLoaded || loadScenario == EnumDesignLoadScenario.LpsBallast || loadScenario == EnumDesignLoadScenario.Uls313Loaded || loadScenario == EnumDesignLoadScenario.Uls313Flooding)
            {
                // The loading-condition factor depends on assessment, scenario and load case; the
                // load combination factor for Vw then uses Ft and a position factor derived from
                // x/L and fxl, so Ft must be set for the current condition.
                var loadingCondition = HullGirderLoadsFormula_July2012.Fbeta(assessmentType, loadScenario, loadCase);
                var factors = LoadCombinationFactorFormula_Oct2011.GetLCF(assessmentType, loadCase, EnumLCF.Vw, Ft.Value, LoadCombinationFactorFormula_Oct2011.ComputeLoadPositionFactor(loadCase, xlRatio, Ft.Value, fxl));

                // The formula combines the caller's hog and sag wave moments with both factors
                // into one load-case value.
                _mwvLC = HullGirderLoadsFormula_July2012.VeriticalWaveBM_MwvLC(loadingCondition, factors, mwvHog, mwvSag);
            }

            CsrsFrameworkHelper.Log(string.Format("\r\nVerticalWaveBM_MwvLC\r\nLoadSceanrio:{0}\r\nAssessmentType:{1}\r\nLoadcase:{2}\r\nxlRatio:{3}\r\nfxl:{4}\r\nmwvHog:{5}\r\nmwvSag:{6}\r\nVerticalWaveBM_MwvLC:{7}",
                loadScenario, assessmentType, loadCase, xlRatio, fxl, mwvHog, mwvSag, _mwvLC), EnumCategory.Debug, EnumPriority.Normal);

            return _mwvLC;
        }



        /// <summary>
        /// Still Water Bending Moment (_mswHog)
        /// HOG
        /// </summary>
        /// <param name="loadScenario"></param>
        /// <param name="mswHogPermissible"></param>
        /// <param name="mswHogSeagoing"></param>
        /// <returns></returns>
        public double StillWaterBM_MswHog(EnumDesignLoadScenario loadScenario, double mswHogPermissible, double mswHogSeagoing)
        {
            // Uses the minimum still-water hog from the last MinStillWaterBM_MswMin call, so that
            // call must have run for the same point.
            double _mswHog = 0;

            _mswHog = StillWaterBM_MswHog(loadScenario, mswHogPermissible, mswHogSeagoing, MswHogMin.Value);
            CsrsFrameworkHelper.Log(string.Format("\r\nStillWaterBM_MswHog\r\nLoadSceanrio:{0}\r\nmswHogPermissible:{1}\r\nmswHogSeagoing:{2}\r\n_mswHog:{3}",
                loadScenario, mswHogPermissible, mswHogSeagoing, _mswHog), EnumCategory.Debug, EnumPriority.Normal);
            return _mswHog;
        }

        public double StillWaterBM_MswHog(EnumDesignLoadScenario loadScenario, double mswHogPermissible, double mswHogSeagoing, double mswHogMin)
        {
            // The key is the scenario with the hog flag true; only the four scenarios held in the
            // still-water table have a rule.
            return sm_stillWaterBMDecTable[Tuple.Create(loadScenario, true)](mswHogPermissible, mswHogSeagoing, mswHogMin);
        }

        /// <summary>
        /// Still water Bending Moment (_mswSag)
        /// SAG
        /// </summary>
        /// <param name="loadScenario"></param>
        /// <param name="mswSagPermissible"></param>
        /// <param name="mswSagSeagoing"></param>
        /// <returns></returns>
        public double StillWaterBM_MswSag(EnumDesignLoadScenario loadScenario, double mswSagPermissible, double mswSagSeagoing)
        {
            // Sag counterpart of the hog overload: it reads MswSagMin from the last
            // MinStillWaterBM_MswMin call.
            double _mswSag = 0;

            _mswSag = StillWaterBM_MswSag(loadScenario, mswSagPermissible, mswSagSeagoing, MswSagMin.Value);
            CsrsFrameworkHelper.Log(string.Format("\r\nStillWaterBM_MswSag\r\nLoadSceanrio:{0}\r\nmswSagPermissible:{1}\r\nmswSagSeagoing:{2}\r\n_mswSag:{3}",
                loadScenario, mswSagPermissible, mswSagSeagoing, _mswSag), EnumCategory.Debug, EnumPriority.Normal);
            return _mswSag;
        }

        public double StillWaterBM_MswSag(EnumDesignLoadScenario loadScenario, double mswSagPermissible, double mswSagSeagoing, double mswSagMin)
        {
            // Looks up the sag rule with the flag false, so for Lps scenarios the result is the
            // smaller of seagoing and minimum.
            return sm_stillWaterBMDecTable[Tuple.Create(loadScenario, false)](mswSagPermissible, mswSagSeagoing, mswSagMin);
        }

        /// <summary>
        /// Bending moment total
        /// </summary>
        /// <param name="hog"></param>
        /// <param name="sag"></param>
        /// <returns></returns>
        public double MTotal(double hog, double sag)
        {
            // Plain sum of the two parts; e.g. hog 150000 and sag 90000 give 240000.
            // BendingMomentCalculation passes a still-water and a wave moment of the same sense
            // and casts the result to int.
            double _mtotal = 0;

            _mtotal = hog + sag;

            CsrsFrameworkHelper.Log(string.Format("\r\nBending Moment Total\r\nHog:{0}\r\nSag:{1}\r\nTotal BM:{2}", hog, sag, _mtotal), EnumCategory.Debug, EnumPriority.Normal);
            return _mtotal;

        }

        /// <summary>
        /// Picks the draught for the loading condition and load set from the scantling and ballast
        /// draughts, then derives Ft from that draught and tsc. Ft feeds the non-strength fp, the
        /// load combination factors and the horizontal and torsional wave moments.
        /// </summary>
        public void CalcFt(double tsc, EnumLoadingCondition loadingCondition, EnumLoadSetId loadSet, double tbal, double tbal_h, double tbal_n)
        {
            var cargoTankFillingHeight = AccelerationFormula_Oct2011.GetDraught(loadingCondition, loadSet, tsc, tbal, tbal_h, tbal_n);
            Ft.Value = AccelerationFormula_Oct2011.CalcFt(cargoTankFillingHeight, tsc);
        }

        /// <summary>
        /// Only LpsLoaded and LpsBallast get a torsional moment; fp comes straight from the
        /// acceleration formula instead of the FpCoefficient dictionary, and Ft must be current.
        /// </summary>
        public virtual double TorsionalWaveBM_Mwt(EnumDesignLoadScenario loadScenario, AssessmentType assessmentType, double cb,
                                          double l, double x, double b, double d, double tlc)
        {
            double _mwt = 0.0;
            if (loadScenario == EnumDesignLoadScenario.LpsLoaded || loadScenario == EnumDesignLoadScenario.LpsBallast)
            {
                _mwt = HullGirderLoadsFormula_July2012.TorsionalWaveBM_Mwt(assessmentType, AccelerationFormula_Oct2011.CalcFps(loadScenario), Ft.Value, cb, l, x, b, d, tlc);
            }

            return _mwt;

        }

        /// <summary>
        /// Applies the loading-condition factor and the Mwt load combination factor to the caller's
        /// torsional moment for the two Lps scenarios; other scenarios return 0.
        /// </summary>
        public double TorsionalWaveBM_MwtLC(EnumDesignLoadScenario loadScenario, AssessmentType assessmentType, EnumLoadCase loadCase,
                                   double xlRatio, double fxl, double mwt)
        {
            double _MwtLC = 0;
            if (loadScenario == EnumDesignLoadScenario.LpsLoaded || loadScenario == EnumDesignLoadScenario.LpsBallast)
            {
                var loadingCondition = HullGirderLoadsFormula_July2012.Fbeta(assessmentType, loadScenario, loadCase);
                var factors = LoadCombinationFactorFormula_Oct2011.GetLCF(assessmentType, loadCase, EnumLCF.Mwt, Ft.Value, LoadCombinationFactorFormula_Oct2011.ComputeLoadPositionFactor(loadCase, xlRatio, Ft.Value, fxl));
                _MwtLC = HullGirderLoadsFormula_July2012.TorsionalWaveBM_MwtLC(loadingCondition, factors, mwt);
            }

            return _MwtLC;
        }

        /// <summary>
        /// Uses the instance Cw, Fm and Ft with fp from the acceleration formula; scenarios other
        /// than the two Lps ones and Uls313Loaded return 0.
        /// </summary>
        public virtual double HorizontalWaveBM_Mwh(EnumDesignLoadScenario loadScenario, AssessmentType assessmentType, double l, double tlc, double cb)
        {
            double _mwh = 0.0;
            if (loadScenario == EnumDesignLoadScenario.LpsLoaded || loadScenario == EnumDesignLoadScenario.LpsBallast || loadScenario == EnumDesignLoadScenario.Uls313Loaded)
            {
                _mwh = HullGirderLoadsFormula_July2012.HorizontalWaveBM_Mwh(assessmentType, l, Cw.Value, tlc, cb, Fm.Value, AccelerationFormula_Oct2011.CalcFps(loadScenario), Ft.Value);
            }

            return _mwh;

        }

        /// <summary>
        /// Same pattern as the vertical load-case method with the Hw factor, limited to the three
        /// scenarios that HorizontalWaveBM_Mwh accepts.
        /// </summary>
        public double HorizontalWaveBM_MwhLC(EnumDesignLoadScenario loadScenario, AssessmentType assessmentType, EnumLoadCase loadCase, double xlRatio, double fxl, double mwh)
        {
            double _mwhLC = 0;
            if (loadScenario == EnumDesignLoadScenario.LpsLoaded || loadScenario == EnumDesignLoadScenario.LpsBallast || loadScenario == EnumDesignLoadScenario.Uls313Loaded)
            {
                var loadingCondition = HullGirderLoadsFormula_July2012.Fbeta(assessmentType, loadScenario, loadCase);
                var factors = LoadCombinationFactorFormula_Oct2011.GetLCF(assessmentType, loadCase, EnumLCF.Hw, Ft.Value, LoadCombinationFactorFormula_Oct2011.ComputeLoadPositionFactor(loadCase, xlRatio, Ft.Value, fxl));

                _mwhLC = HullGirderLoadsFormula_July2012.HorizontalWaveBM_MwhLC(loadingCondition, factors, mwh);
            }
            return _mwhLC;
        }


        /// <summary>
        /// Produces one TotalBMOutput per fixed x/L station from the first MIDSHIP permissible row,
        /// with one TotalBMItem per applicable scenario, and stores them under the MIDSHIP key of
        /// the model.
        /// </summary>
        public void CalculateBendingMomentAtMidShip()
        {
            BendingMomentModel _bendingMomentModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BendingMomentModel;

            // Only the first permissible row of the MIDSHIP input is used.
            PermissibleBM _permissibleBM = _bendingMomentModel.PSWBM[BMInputType.MIDSHIP][0];
            AssessmentType _assessmentType = AssessmentType.Strength;

            // The MIDSHIP list is replaced on each run so repeated calls do not append to earlier
            // rows; the whole dictionary is created first if the model has none.
            if (_bendingMomentModel.TotalBM != null)
            {
                _bendingMomentModel.TotalBM[BMInputType.MIDSHIP] = new ObservableCollectionExtention<TotalBMOutput>();
            }
            else
            {
                _bendingMomentModel.TotalBM = new ObservableDictionary<BMInputType, ObservableCollectionExtention<TotalBMOutput>>();
                _bendingMomentModel.TotalBM[BMInputType.MIDSHIP] = new ObservableCollectionExtention<TotalBMOutput>();
            }


            // These ratios must equal the midship table keys exactly, because they are used to
            // index that table below.
            double[] percentageConsidered = new double[] { 0, 0.1, 0.3, 0.4, 0.65, 0.7, 0.9, 1 };
            int _ordinationNumber = 0;
            double _ordinationPoint = 0;
            // Copies the coefficients into the model; FpCoefficient is handed over by reference,
            // not copied.
            _bendingMomentModel.Cw.Value = Cw.Value;
            _bendingMomentModel.FnlHog.Value = FnlHog.Value;
            _bendingMomentModel.FnlSag.Value = FnlSag.Value;
            _bendingMomentModel.FpCoefficient = FpCoefficient;

            foreach (var percentage in percentageConsidered)
            {
                double _midShipHogMwv = 0, _midShipSagMwv = 0;
                TotalBMOutput totalBMItem = new TotalBMOutput();
                totalBMItem.BMItem = new ObservableDictionary<EnumDesignLoadScenario, TotalBMItem>();
                // Station position as ratio times rule length; e.g. 0.4 with L = 250 gives x =
                // 100.
                totalBMItem.X.Value = percentage * m_principleParticularsModel.RuleLength.Value;
                // GetFrameNumber returns the frame number and position through the two ref
                // variables, which are reused from station to station.
                NonRuleManager.FrameSpaceInfo.GetFrameNumber(new DataAttribute<double>(((DataAttribute<double>)totalBMItem.X).Value), ref _ordinationNumber, ref _ordinationPoint);
                totalBMItem.FrameNumber.Value = _ordinationNumber;
                // The position is truncated to int, so a position of 0.7 is stored as offset 0.
                totalBMItem.Offset.Value = (int)_ordinationPoint;
                totalBMItem.XLRatio.Value = percentage;

                // The table-scaled permissible becomes the seagoing argument of the still-water
                // rule; e.g. at ratio 0.9 a permissible hog of 200000 gives 30000.
                _midShipHogMwv = sm_midShipBMDecTable[((DataAttribute<double>)totalBMItem.XLRatio).Value](((DataAttribute<double>)_permissibleBM.MswHog).Value);
                _midShipSagMwv = sm_midShipBMDecTable[((DataAttribute<double>)totalBMItem.XLRatio).Value](((DataAttribute<double>)_permissibleBM.MswSag).Value);

                // Fsw and Fm must be computed for this station before BendingMomentCalculation,
                // which reads them through MinStillWaterBM_MswMin and the vertical wave calls.
                FswCalc(((DataAttribute<double>)totalBMItem.X).Value, m_principleParticularsModel.RuleLength.Value);
                FmCalc(((DataAttribute<double>)totalBMItem.X).Value, m_principleParticularsModel.RuleLength.Value);
                totalBMItem.Fm.Value = Fm.Value;
                totalBMItem.Fsw.Value = Fsw.Value;

                foreach (EnumDesignLoadScenario loadScenario in GetApplicableDesignLoadScenarios())
                {
                    TotalBMItem bmItem = new TotalBMItem();
                    ((DataAttribute<double>)bmItem.MswHogCalculated).Value = 0;
                    ((DataAttribute<double>)bmItem.MswSagCalculated).Value = 0;
                    // Passing true sends every station, including ratio 0, through the midship
                    // table, so the calculated still-water values are scaled by station.
                    this.BendingMomentCalculation(true,
                                                 percentage,
                                                 loadScenario,
                                                  _permissibleBM,
                                                  _assessmentType,
                                                  _midShipHogMwv,
                                                  _midShipSagMwv,
                                                  out bmItem);
                    totalBMItem.BMItem[loadScenario] = bmItem;
                }

                // Each station row is added once all scenarios for it have been computed.
                _bendingMomentModel.TotalBM[BMInputType.MIDSHIP].Add(totalBMItem);
            }
        }

        /// <summary>
        /// Produces one TotalBMOutput per SlackTank permissible row that has a frame number,
        /// converting frame and offset to x and x/L, and stores them under the SlackTank key of the
        /// model.
        /// </summary>
        public void CalculateBendingMomentForEnvelopCurve()
        {
            PrincipleParticularsModel _principleParticularsModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
            BendingMomentModel _bendingMomentModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BendingMomentModel;
            AssessmentType _assessmentType = AssessmentType.Strength;

            if (_bendingMomentModel.TotalBM != null)
            {
                // The SlackTank list is replaced on each run, as in the midship method, and the
                // dictionary is created if the model has none.
                _bendingMomentModel.TotalBM[BMInputType.SlackTank] = new ObservableCollectionExtention<TotalBMOutput>();
            }
            else
            {
                _bendingMomentModel.TotalBM = new ObservableDictionary<BMInputType, ObservableCollectionExtention<TotalBMOutput>>();
                _bendingMomentModel.TotalBM[BMInputType.SlackTank] = new ObservableCollectionExtention<TotalBMOutput>();
            }

            _bendingMomentModel.Cw.Value = Cw.Value;
            _bendingMomentModel.FnlHog.Value = FnlHog.Value;
            _bendingMomentModel.FnlSag.Value = FnlSag.Value;
            _bendingMomentModel.FpCoefficient = FpCoefficient;
            // Rows without a frame number are skipped, so they produce no output row.
            foreach (var item in _bendingMomentModel.PSWBM[BMInputType.SlackTank].Where(p => p.FrameNo.Nvalue.HasValue))
            {
                TotalBMOutput totalBMItem = new TotalBMOutput();
                totalBMItem.BMItem = new ObservableDictionary<EnumDesignLoadScenario, TotalBMItem>();
                totalBMItem.FrameNumber.Value = item.FrameNo.Value;

                totalBMItem.Offset.Value = item.Offset.Value;

                // The int offset of the row is turned into a double attribute for the x lookup.
                DataAttribute<double> _xCoordinate = NonRuleManager.FrameSpaceInfo.GetXDistanceFromAE(totalBMItem.FrameNumber, new DataAttribute<double>(((DataAttribute<int>)item.Offset).Value));
                // When no x is found, X is left unset, and the guard below then leaves XLRatio
                // unset as well.
                if (_xCoordinate != null)
                {
                    ((DataAttribute<double>)totalBMItem.X).Value = _xCoordinate.Value;
                }

                if (totalBMItem.X.Nvalue.HasValue)
                {
                    // E.g. x = 125 with L = 250 gives an x/L of 0.5.
                    totalBMItem.XLRatio.Value = ((DataAttribute<double>)totalBMItem.X).Value / _principleParticularsModel.RuleLength.Value;
                }

                double _envelopeCurveHogMwv, _envelopeCurveSagMwv;
                // Each row's own hog and sag values serve as the seagoing inputs of the
                // still-water rules for that frame.
                _envelopeCurveHogMwv = ((DataAttribute<double>)item.MswHog).Value;
                _envelopeCurveSagMwv = ((DataAttribute<double>)item.MswSag).Value;

                FswCalc(((DataAttribute<double>)totalBMItem.X).Value, _principleParticularsModel.RuleLength.Value);
                FmCalc(((DataAttribute<double>)totalBMItem.X).Value, _principleParticularsModel.RuleLength.Value);
                totalBMItem.Fm.Value = Fm.Value;
                totalBMItem.Fsw.Value = Fsw.Value;

                foreach (EnumDesignLoadScenario loadScenario in GetApplicableDesignLoadScenarios())
                {
                    TotalBMItem bmItem = new TotalBMItem();
                    // Passing false with xl = 0 selects the branch that copies the row's
                    // permissible values unscaled.
                    BendingMomentCalculation(false, 0, loadScenario, item, _assessmentType,
                                                                      _envelopeCurveHogMwv,
                                                                      _envelopeCurveSagMwv,
                                                                      out bmItem);
                    totalBMItem.BMItem[loadScenario] = bmItem;
                }
                _bendingMomentModel.TotalBM[BMInputType.SlackTank].Add(totalBMItem);

            }

        }

        /// <summary>
        /// Fills one TotalBMItem for one scenario at one point. It picks the permissible pair for
        /// the scenario, either raw or scaled by the midship table at xl, then recomputes the
        /// minimum still-water and midship wave moments, combines calculated, seagoing and minimum
        /// values through the still-water table, adds vertical wave moments for the three scenarios
        /// that have them, and sums the totals. Fsw and Fm must already be set for the point by the
        /// caller.
        /// </summary>
        public void BendingMomentCalculation(bool isMidShip_LoadCalculation,
            double xl,
            EnumDesignLoadScenario _loadScenario,
            PermissibleBM _permissible,
            AssessmentType _assessmentType,
            double _permissibleHogSeagoing,
            double _permissibleSagSeagoing,
            out TotalBMItem _totalBMItem)
        {
            PrincipleParticularsModel _principleParticularsModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;

            // The out parameter is always given a fresh item, so whatever the caller passed in is
            // discarded.
            _totalBMItem = new TotalBMItem();
            ((DataAttribute<double>)_totalBMItem.MswHogCalculated).Value = 0;
            ((DataAttribute<double>)_totalBMItem.MswSagCalculated).Value = 0;


            // The Lps scenarios read the plain MswHog and MswSag permissibles; the two blocks
            // below read MswPHog/MswPSag for Uls313Loaded and MswFHog/MswFSag for Uls313Flooding.
            if (_loadScenario == EnumDesignLoadScenario.LpsLoaded || EnumDesignLoadScenario.LpsBallast == _loadScenario)
            {
                // Only the envelope path with xl at or below 0 copies the permissibles unscaled;
                // the midship path scales them even at xl = 0.
                if (!isMidShip_LoadCalculation && xl <= 0)
                {
                    // A permissible with no value carries its null into the calculated value;
                    // otherwise its value is copied.
                    _totalBMItem.MswHogCalculated.Nvalue = (!_permissible.MswHog.Nvalue.HasValue) ? _permissible.MswHog.Nvalue : ((DataAttribute<double>)_permissible.MswHog).Value;
                    _totalBMItem.MswSagCalculated.Nvalue = (!_permissible.MswSag.Nvalue.HasValue) ? _permissible.MswSag.Nvalue : ((DataAttribute<double>)_permissible.MswSag).Value;

                }
                else
                {
                    // xl must be one of the midship table keys here, such as 0.1 or 0.65.
                    _totalBMItem.MswHogCalculated.Nvalue = (!_permissible.MswHog.Nvalue.HasValue) ? _permissible.MswHog.Nvalue : sm_midShipBMDecTable[xl](((DataAttribute<double>)_permissible.MswHog).Value);
                    _totalBMItem.MswSagCalculated.Nvalue = (!_permissible.MswSag.Nvalue.HasValue) ? _permissible.MswSag.Nvalue : sm_midShipBMDecTable[xl](((DataAttribute<double>)_permissible.MswSag).Value);
                }
            }

            // Same selection as above, using the MswP permissible pair for Uls313Loaded.
            if (_loadScenario == EnumDesignLoadScenario.Uls313Loaded)
            {
                if (!isMidShip_LoadCalculation && xl <= 0)
                {
                    _totalBMItem.MswHogCalculated.Nvalue = (!_permissible.MswPHog.Nvalue.HasValue) ? _permissible.MswPHog.Nvalue : ((DataAttribute<double>)_permissible.MswPHog).Value;
                    _totalBMItem.MswSagCalculated.Nvalue = (!_permissible.MswPSag.Nvalue.HasValue) ? _permissible.MswPSag.Nvalue : ((DataAttribute<double>)_permissible.MswPSag).Value;
                }
                else
                {
                    _totalBMItem.MswHogCalculated.Nvalue = (!_permissible.MswPHog.Nvalue.HasValue) ? _permissible.MswPHog.Nvalue : sm_midShipBMDecTable[xl](((DataAttribute<double>)_permissible.MswPHog).Value);
                    _totalBMItem.MswSagCalculated.Nvalue = (!_permissible.MswPSag.Nvalue.HasValue) ? _permissible.MswPSag.Nvalue : sm_midShipBMDecTable[xl](((DataAttribute<double>)_permissible.MswPSag).Value);
                }
            }

            // Same selection again, using the MswF permissible pair for Uls313Flooding.
            if (_loadScenario == EnumDesignLoadScenario.Uls313Flooding)
            {
                if (!isMidShip_LoadCalculation && xl <= 0)
                {
                    _totalBMItem.MswHogCalculated.Nvalue = (!_permissible.MswFHog.Nvalue.HasValue) ? _permissible.MswFHog.Nvalue : ((DataAttribute<double>)_permissible.MswFHog).Value;
                    _totalBMItem.MswSagCalculated.Nvalue = (!_permissible.MswFSag.Nvalue.HasValue) ? _permissible.MswFSag.Nvalue : ((DataAttribute<double>)_permissible.MswFSag).Value;

                }
                else
                {
                    _totalBMItem.MswHogCalculated.Nvalue = (!_permissible.MswFHog.Nvalue.HasValue) ? _permissible.MswFHog.Nvalue : sm_midShipBMDecTable[xl](((DataAttribute<double>)_permissible.MswFHog).Value);
                    _totalBMItem.MswSagCalculated.Nvalue = (!_permissible.MswFSag.Nvalue.HasValue) ? _permissible.MswFSag.Nvalue : sm_midShipBMDecTable[xl](((DataAttribute<double>)_permissible.MswFSag).Value);
                }
            }


            // Recomputed for every scenario call, though the inputs depend only on the point; this
            // also refreshes MwvHogMid and MwvSagMid copied just below.
            MinStillWaterBM_MswMin(_assessmentType, _principleParticularsModel.RuleLength.Value, _principleParticularsModel.MouldedBreadth.Value, _principleParticularsModel.BlockCoeff.Value);
            _totalBMItem.MswHogMin.Value = MswHogMin.Value;
            _totalBMItem.MswSagMin.Value = MswSagMin.Value;
            _totalBMItem.MwvHogMid.Value = MwvHogMid.Value;
            _totalBMItem.MwvSagMid.Value = MwvSagMid.Value;

            // A null calculated value stays null; otherwise the still-water rule runs. Example for
            // LpsLoaded hog: calculated 30000, seagoing 30000 and minimum 50000 give 50000.
            _totalBMItem.MswHog.Nvalue = (!_totalBMItem.MswHogCalculated.Nvalue.HasValue) ? _totalBMItem.MswHogCalculated.Nvalue : StillWaterBM_MswHog(_loadScenario, ((DataAttribute<double>)_totalBMItem.MswHogCalculated).Value, _permissibleHogSeagoing);
            _totalBMItem.MswSag.Nvalue = (!_totalBMItem.MswSagCalculated.Nvalue.HasValue) ? _totalBMItem.MswSagCalculated.Nvalue : StillWaterBM_MswSag(_loadScenario, ((DataAttribute<double>)_totalBMItem.MswSagCalculated).Value, _permissibleSagSeagoing);

            // Uls313Flooding has no wave moment here, so its MwvHog and MwvSag keep the defaults
            // of a new item.
            if (_loadScenario == EnumDesignLoadScenario.LpsLoaded || EnumDesignLoadScenario.LpsBallast == _loadScenario || _loadScenario == EnumDesignLoadScenario.Uls313Loaded)
            {
                if (FpCoefficient.ContainsKey(_loadScenario))
                {
                    // The cast to int truncates the wave moment, e.g. 123456.9 becomes 123456.
                    _totalBMItem.MwvHog.Value = (int)VerticalWaveBM_MwvHog(_assessmentType, _principleParticularsModel.RuleLength.Value, _principleParticularsModel.MouldedBreadth.Value, _principleParticularsModel.BlockCoeff.Value, Cw.Value, FpCoefficient[_loadScenario], Fm.Value, FnlHog.Value);
                    _totalBMItem.MwvSag.Value = (int)VerticalWaveBM_MwvSag(_assessmentType, _principleParticularsModel.RuleLength.Value, _principleParticularsModel.MouldedBreadth.Value, _principleParticularsModel.BlockCoeff.Value, Cw.Value, FpCoefficient[_loadScenario], Fm.Value, FnlSag.Value);
                }
                else
                {
                    CsrsFrameworkHelper.Log(string.Format("BendingMomentCalculation FP missing for LoadScenario :{0}", _loadScenario), EnumCategory.Error, EnumPriority.Normal);
                }
            }

            // The hog total sums the calculated still-water value and the wave moment when either
            // has a value, e.g. 30000 and 120000 give 150000; when both are null it stays null.
            _totalBMItem.MTotalHog.Nvalue = (_totalBMItem.MswHogCalculated.Nvalue.HasValue || _totalBMItem.MwvHog.Nvalue.HasValue) ? (int)MTotal(((DataAttribute<double>)_totalBMItem.MswHogCalculated).Value, ((DataAttribute<double>)_totalBMItem.MwvHog).Value) : _totalBMItem.MswHogCalculated.Nvalue;
            _totalBMItem.MTotalSag.Nvalue = (_totalBMItem.MswSagCalculated.Nvalue.HasValue || _totalBMItem.MwvSag.Nvalue.HasValue) ? (int)MTotal(((DataAttribute<double>)_totalBMItem.MswSagCalculated).Value, ((DataAttribute<double>)_totalBMItem.MwvSag).Value) : _totalBMItem.MswSagCalculated.Nvalue;
        }

        /// <summary>
        /// Builds a display tree for the hog side only: the item's MswHog gets the shared MswHogMin
        /// as child, which in turn gets Fsw, Cw, rule length, moulded breadth and block
        /// coefficient. Because MswHogMin and Fsw are instance attributes, the tree shows their
        /// values from the last calculation.
        /// </summary>
        public void StillWaterTreeCreation(TotalBMItem _totalBMItem)
        {
            PrincipleParticularsModel _principleParticularsModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;

            _totalBMItem.MswHog.AddChild(MswHogMin, "", "");
            MswHogMin.AddChild(Fsw, "", "");
            MswHogMin.AddChild(Cw, "", "");
            MswHogMin.AddChild(_principleParticularsModel.RuleLength, "", "");
            MswHogMin.AddChild(_principleParticularsModel.MouldedBreadth, "", "");
            MswHogMin.AddChild(_principleParticularsModel.BlockCoeff, "", "");
        }

        private IEnumerable GetApplicableDesignLoadScenarios()
        {
            // UlsOperating and Accidental are left out because neither the fp table nor the
            // still-water decision table has entries for them; so are the scenarios of the other
            // assessments the enumeration also holds, which the table does not know either.
            return Enum.GetValues(typeof(EnumDesignLoadScenario)).Cast<EnumDesignLoadScenario>().Except(new EnumDesignLoadScenario[] { EnumDesignLoadScenario.UlsOperating, EnumDesignLoadScenario.Accidental })
                .Where(scenario => sm_stillWaterBMDecTable.ContainsKey(Tuple.Create(scenario, true)));
        }

        /// <summary>
        /// For each SWBMForUS row, sets X from frame and offset when a frame number is present,
        /// then x/L from X when X has a value; rows lacking either keep their earlier values. E.g.
        /// frame giving x = 100 with L = 250 yields 0.4.
        /// </summary>
        public void CalculateXLRatioForMaxStillWaterBendingMoment()
        {
            PrincipleParticularsModel _principleParticularsModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
            BendingMomentModel _bendingMomentModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BendingMomentModel;

            foreach (MaxSWBMForUS _maxSWBM in _bendingMomentModel.SWBMForUS)
            {
                _maxSWBM.X.Nvalue = !_maxSWBM.FrameNo.Nvalue.HasValue ? _maxSWBM.X.Nvalue : NonRuleManager.FrameSpaceInfo.GetXDistanceFromAE(_maxSWBM.FrameNo, new DataAttribute<double>(((DataAttribute<int>)_maxSWBM.Offset).Value)).Value;
                _maxSWBM.XLRatio.Nvalue = !_maxSWBM.X.Nvalue.HasValue ? _maxSWBM.XLRatio.Nvalue : ((DataAttribute<double>)_maxSWBM.X).Value / _principleParticularsModel.RuleLength.Value;
            }
        }

        /// <summary>
        /// Finds the LpsLoaded calculated still-water hog and sag at x from the stored rows of the
        /// model's current input type, taken directly on an exact x/L match or interpolated between
        /// the nearest rows on each side. Each is then compared with the minimum still-water
        /// moment, Msw is the larger of hog and the magnitude of sag, and the stress comes from the
        /// sloshing formula. An explanation tree is attached when intermediate calculation output
        /// is enabled.
        /// </summary>
        public DataAttribute<double> SigmaHgSloshingCalc(double z, double zNA, double iyn50, double x)
        {
            double _xl = x / CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.RuleLength.Value;
            DataAttribute<double> _sigmaHg = new DataAttribute<double>(0, "Normal Stress, sigma_hg", "N/mm2");
            DataAttribute<double> _msw = new DataAttribute<double>(0, "Still water bending moment,Msw", "kNm");
            DataAttribute<double> _mswHog = new DataAttribute<double>(0, "Permissible bending moment in hogging conditions, Msw-h", "kNm");
            DataAttribute<double> _mswSag = new DataAttribute<double>(0, "Permissible bending moment in sagging conditions, Msw-s", "kNm");
            DataAttribute<double> _mswHogMin = new DataAttribute<double>(0, "Minimum still water bending moment in Hogging conditions,Msw-h-min", "kNm");
            DataAttribute<double> _mswSagMin = new DataAttribute<double>(0, "Minimum still water bending moment in Sagging conditions,Msw-s-min", "kNm");
            DataAttribute<double> _userMswHog = new DataAttribute<double>(0, "User defined severe still water bending moment in hogging condition", "kNm");
            DataAttribute<double> _userMswSag = new DataAttribute<double>(0, "User defined severe still water bending moment in sagging condition", "kNm");
            BendingMomentModel _bendingMomentModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BendingMomentModel;
            // SingleOrDefault needs at most one row with exactly this x/L, otherwise LINQ throws;
            // the comparison is exact double equality.
            TotalBMOutput _bmAtX = _bendingMomentModel.TotalBM[_bendingMomentModel.InputType].SingleOrDefault(searchItem => ((DataAttribute<double>)searchItem.XLRatio).Value == _xl);
            // Fm and Fsw are set for x before MinStillWaterBM_MswMin, which reads Fsw.
            FmCalc(x, CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.RuleLength.Value);
            FswCalc(x, CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.RuleLength.Value);
            MinStillWaterBM_MswMin(AssessmentType.Strength, CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.RuleLength.Value, CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.MouldedBreadth.Value, CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.BlockCoeff.Value);
            TotalBMOutput _bmAfter = new TotalBMOutput();
            TotalBMOutput _bmBefore = new TotalBMOutput();
            if (_bmAtX == null)
            {
                // The nearest row above and the nearest row below x/L; when x lies outside the
                // stored range one of them is null and both user moments stay 0.
                _bmAfter = _bendingMomentModel.TotalBM[_bendingMomentModel.InputType].Where(_bmTotal => ((DataAttribute<double>)_bmTotal.XLRatio).Value > _xl).OrderBy(_bmTotal => ((DataAttribute<double>)_bmTotal.XLRatio).Value).FirstOrDefault();
                _bmBefore = _bendingMomentModel.TotalBM[_bendingMomentModel.InputType].Where(_bmTotal => ((DataAttribute<double>)_bmTotal.XLRatio).Value < _xl).OrderByDescending(_bmTotal => ((DataAttribute<double>)_bmTotal.XLRatio).Value).FirstOrDefault();
                if (_bmAfter != null && _bmBefore != null)
                {
                    // Reading the arguments as the two ratios, their two values and the target
                    // ratio: before at 0.1 with 15000 and after at 0.3 with 100000 give 57500 at
                    // x/L 0.2.
                    _userMswHog.Value = LinearInterpolation<double, double, double>.LinearInterPolation(((DataAttribute<double>)_bmBefore.XLRatio).Value, ((DataAttribute<double>)_bmAfter.XLRatio).Value, ((DataAttribute<double>)_bmBefore.BMItem[EnumDesignLoadScenario.LpsLoaded].MswHogCalculated).Value, ((DataAttribute<double>)_bmAfter.BMItem[EnumDesignLoadScenario.LpsLoaded].MswHogCalculated).Value, _xl);
                    _userMswSag.Value = LinearInterpolation<double, double, double>.LinearInterPolation(((DataAttribute<double>)_bmBefore.XLRatio).Value, ((DataAttribute<double>)_bmAfter.XLRatio).Value, ((DataAttribute<double>)_bmBefore.BMItem[EnumDesignLoadScenario.LpsLoaded].MswSagCalculated).Value, ((DataAttribute<double>)_bmAfter.BMItem[EnumDesignLoadScenario.LpsLoaded].MswSagCalculated).Value, _xl);
                }
            }
            else
            {
                _userMswHog.Value = ((DataAttribute<double>)_bmAtX.BMItem[EnumDesignLoadScenario.LpsLoaded].MswHogCalculated).Value;
                _userMswSag.Value = ((DataAttribute<double>)_bmAtX.BMItem[EnumDesignLoadScenario.LpsLoaded].MswSagCalculated).Value;
            }
            _mswHogMin.Value = MswHogMin.Value;
            _mswSagMin.Value = MswSagMin.Value;
            // Hog takes the larger of user value and minimum; e.g. user 57500 and minimum 80000
            // give 80000.
            _mswHog.Value = _userMswHog.Value > _mswHogMin.Value ? _userMswHog.Value : _mswHogMin.Value;
            // Sag is chosen by magnitude and keeps its sign; e.g. user -60000 and minimum -70000
            // give -70000.
            _mswSag.Value = Math.Abs(_userMswSag.Value) > Math.Abs(_mswSagMin.Value) ? _userMswSag.Value : _mswSagMin.Value;
            // With the example values the result is max(80000, 70000) = 80000.
            _msw.Value = Math.Max(_mswHog.Value, Math.Abs(_mswSag.Value));
            CsrsFrameworkHelper.Log(string.Format("\r\nz : {0}, zNA : {1}, iyn50 : {2}, Msw {3}", z, zNA, iyn50, _msw), EnumCategory.Debug, EnumPriority.Normal);
            _sigmaHg.Value = HullGirderLoadsFormula_July2012.SigmaHgSloshing(z, zNA, iyn50, _msw.Value);
            // The tree is built only when intermediate calculation output is switched on; the
            // returned stress is the same either way.
            if (Composite.IntermediateCalc)
            {
                // The tree is built from the exact-match row first, then the row above, then the
                // row below.
                if (_bmAtX != null)
                {
                    SigmaHgSloshingTreeCreation(_bmAtX, _sigmaHg, _mswHogMin, _mswSagMin, _msw, _mswHog, _mswSag);
                }
                else if (_bmAfter != null)
                {
                    SigmaHgSloshingTreeCreation(_bmAfter, _sigmaHg, _mswHogMin, _mswSagMin, _msw, _mswHog, _mswSag);
                }
                else if (_bmBefore != null)
                {
                    SigmaHgSloshingTreeCreation(_bmBefore, _sigmaHg, _mswHogMin, _mswSagMin, _msw, _mswHog, _mswSag);
                }
                // With two neighbours, both positions and both stored values are recorded under
                // the user moments so the interpolation can be followed.
                if (_bmAfter != null && _bmBefore != null)
                {
                    _userMswHog.AddChild(new DataAttribute<double>(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.RuleLength.Value, "Rule length, L", "m"), "1-1-4/Table2", "");
                    _userMswHog.AddChild(new DataAttribute<double>(((DataAttribute<double>)_bmBefore.X).Value, "x-coordinate of calculation point with respect to coordinate system, x1", "m"), "1-1-4/2.2.2", "");
                    _userMswHog.AddChild(new DataAttribute<double>(((DataAttribute<double>)_bmBefore.BMItem[EnumDesignLoadScenario.LpsLoaded].MswHogCalculated).Value, "User defined still water bending moment, Msw 1", "KNm"), "1-1-4/2.2.2", "");
                    _userMswHog.AddChild(new DataAttribute<double>(((DataAttribute<double>)_bmAfter.X).Value, "x-coordinate of calculation point with respect to coordinate system,x2", "m"), "1-1-4/2.2.2", "");
                    _userMswHog.AddChild(new DataAttribute<double>(((DataAttribute<double>)_bmAfter.BMItem[EnumDesignLoadScenario.LpsLoaded].MswHogCalculated).Value, "User defined still water bending moment, Msw 2", "KNm"), "1-1-4/2.2.2", "");
                    _userMswSag.AddChild(new DataAttribute<double>(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.RuleLength.Value, "Rule length, L", "m"), "1-1-4/Table2", "");
                    _userMswSag.AddChild(new DataAttribute<double>(((DataAttribute<double>)_bmBefore.X).Value, "x-coordinate of calculation point with respect to coordinate system, x1", "m"), "1-1-4/2.2.2", "");
                    _userMswSag.AddChild(new DataAttribute<double>(((DataAttribute<double>)_bmBefore.BMItem[EnumDesignLoadScenario.LpsLoaded].MswSagCalculated).Value, "User defined vertical still water Bending moment, Msw 1", "KNm"), "1-1-4/2.2.2", "");
                    _userMswSag.AddChild(new DataAttribute<double>(((DataAttribute<double>)_bmAfter.X).Value, "x-coordinate of calculation point with respect to coordinate system,x2", "m"), "1-1-4/2.2.2", "");
                    _userMswSag.AddChild(new DataAttribute<double>(((DataAttribute<double>)_bmAfter.BMItem[EnumDesignLoadScenario.LpsLoaded].MswSagCalculated).Value, "User defined vertical still water Bending moment, Msw 2", "KNm"), "1-1-4/2.2.2", "");
                }
                else if (_bmAtX != null)
                {
                    _userMswHog.AddChild(new DataAttribute<double>(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.RuleLength.Value, "Rule length, L", "m"), "1-1-4/Table2", "");
                    _userMswHog.AddChild(new DataAttribute<double>(((DataAttribute<double>)_bmAtX.X).Value, "x-coordinate of calculation point with respect to coordinate system,x1", "m"), "1-1-4/2.2.2", "");
                    _userMswHog.AddChild(new DataAttribute<double>(((DataAttribute<double>)_bmAtX.BMItem[EnumDesignLoadScenario.LpsLoaded].MswHogCalculated).Value, "User defined still water bending moment at location X1, Msw 1", "KNm"), "1-1-4/2.2.2", "");
                    _userMswSag.AddChild(new DataAttribute<double>(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.RuleLength.Value, "Rule length, L", "m"), "1-1-4/Table2", "");
                    _userMswSag.AddChild(new DataAttribute<double>(((DataAttribute<double>)_bmAtX.X).Value, "x-coordinate of calculation point with respect to coordinate system,x1", "m"), "1-1-4/2.2.2", "");
                    _userMswSag.AddChild(new DataAttribute<double>(((DataAttribute<double>)_bmAtX.BMItem[EnumDesignLoadScenario.LpsLoaded].MswSagCalculated).Value, "User defined still water bending moment at location X1, Msw 1", "KNm"), "1-1-4/2.2.2", "");
                }
                // Links the user moments under the chosen hog and sag so the tree reads from
                // stress down to inputs.
                _mswHog.AddChild(_userMswHog, "", "");
                _mswSag.AddChild(_userMswSag, "", "");
                _sigmaHg.AddChild(new DataAttribute<double>(zNA, "Vertical distance from BL to horizontal neutral axis,Zn", "m"), "1-6-2/1.1.1", "");
                _sigmaHg.AddChild(new DataAttribute<double>(iyn50, "Vertical moment of inertia of hull girder,Iyy_n50", "m4"), "1-6-2/1.1.1", "");
                _sigmaHg.AddChild(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-10-4/Symbols", "");
            }
            return _sigmaHg;
        }

        /// <summary>
        /// Attaches the minimum still-water and midship wave moment subtrees for one row and links
        /// them up to the stress. Judging by the caller, _MswHog and _MswSag receive the minimum
        /// moments, _Mswh and _Msws the chosen hog and sag, and _Msw the combined moment. Most
        /// links are guarded by a null Children check so repeated calls do not attach the same
        /// children twice. It returns the stress attribute it was given.
        /// </summary>
        private DataAttribute<double> SigmaHgSloshingTreeCreation(TotalBMOutput _totalBMitem, DataAttribute<double> _sigmaHg, DataAttribute<double> _MswHog, DataAttribute<double> _MswSag, DataAttribute<double> _Msw, DataAttribute<double> _Mswh, DataAttribute<double> _Msws)
        {
            PrincipleParticularsModel _principleParticularsModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;

            // Fsw, Cw and the fnl coefficients are shared instance attributes, so descriptions and
            // children set here persist on them across calls.
            Fsw.Description = "Distribution factor along the ship length, f_sw";
            Fsw.Unit = "m";

            _totalBMitem.X.Description = "x-coordinate of calculation point with respect to coordinate system,x";
            _totalBMitem.X.Unit = "m";


            // These two children are added without a guard, so each call appends them to Fsw
            // again.
            Fsw.AddChild(_totalBMitem.X, "", "");
            Fsw.AddChild(_principleParticularsModel.RuleLength, "", "");

            // Recomputes Cw in place from rule length so the value shown in the tree matches the
            // length below it.
            CwCalc(_principleParticularsModel.RuleLength.Value);

            Cw.Description = "Wave coefficient,Cw";
            Cw.Unit = "m";

            _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvHogMid.Description = "Vertical wave bending moment in hogging condition, Mwv_h-mid";
            _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvHogMid.Unit = "kNm";


            FnlHog.Description = "Coefficient, fnl_vh";
            FnlHog.Unit = "-";

            if (Cw.Children == null)
            {
                Cw.AddChild(_principleParticularsModel.RuleLength, "", "");
            }

            // Only the LpsLoaded item of the row is explained, matching the scenario used for the
            // user moments.
            if (_totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvHogMid.Children == null)
            {
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvHogMid.AddChild(FnlHog, "1-4-4/3.1.1", "");
                // f_m and f_p are shown as 1 because the midship wave moment in
                // MinStillWaterBM_MswMin is computed with both set to 1.
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvHogMid.AddChild(new DataAttribute<double>(1, "Coefficient, f_m", "-"), "1-4-4/3.1.1", "");
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvHogMid.AddChild(new DataAttribute<double>(1, "Coefficient, f_p", "-"), "1-4-4/3.1.1", "");
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvHogMid.AddChild(Cw, "1-4-4/3.1.1", "");
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvHogMid.AddChild(_principleParticularsModel.BlockCoeff, "1-1-4/Table 2", "");
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvHogMid.AddChild(_principleParticularsModel.RuleLength, "1-1-4/Table 4", "");
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvHogMid.AddChild(_principleParticularsModel.MouldedBreadth, "1-1-4/Table 2", "");
            }

            // The minimum hog subtree lists Fsw, Cw, the three particulars and the midship hog
            // wave moment that its formula takes.
            if (_MswHog.Children == null)
            {
                _MswHog.AddChild(Fsw, "1-4-4/2.2.1", "");
                _MswHog.AddChild(Cw, "1-4-4/Symbols", "");
                _MswHog.AddChild(_principleParticularsModel.RuleLength, "", "");
                _MswHog.AddChild(_principleParticularsModel.MouldedBreadth, "", "");
                _MswHog.AddChild(_principleParticularsModel.BlockCoeff, "", "");
                _MswHog.AddChild(_totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvHogMid, "1-4-4/3.1", "");
            }

            if (_totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvSagMid.Children == null)
            {

                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvSagMid.Description = "Vertical wave bending moment in sagging condition, Mwv_s-mid";
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvSagMid.Unit = "kNm";

                FnlSag.Description = "Coefficient, fnl_vs";
                FnlSag.Unit = "-";
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvSagMid.AddChild(FnlSag, "1-4-4/3.1.1", "");
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvSagMid.AddChild(new DataAttribute<double>(1, "Coefficient, f_m", "-"), "1-4-4/3.1.1", "");
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvSagMid.AddChild(new DataAttribute<double>(1, "Coefficient, f_p", "-"), "1-4-4/3.1.1", "");
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvSagMid.AddChild(Cw, "1-4-4/3.1.1", "");
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvSagMid.AddChild(_principleParticularsModel.BlockCoeff, "1-1-4/Table 2", "");
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvSagMid.AddChild(_principleParticularsModel.RuleLength, "1-1-4/Table 4", "");
                _totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvSagMid.AddChild(_principleParticularsModel.MouldedBreadth, "1-1-4/Table 2", "");
            }

            // The links from the minimum moments up to Msw sit inside this guard, so they are
            // added only when the sag minimum subtree is first built.
            if (_MswSag.Children == null)
            {
                _MswSag.AddChild(Fsw, "1-4-4/2.2.1", "");
                _MswSag.AddChild(Cw, "1-4-4/Symbols", "");
                _MswSag.AddChild(_principleParticularsModel.RuleLength, "", "");
                _MswSag.AddChild(_principleParticularsModel.MouldedBreadth, "", "");
                _MswSag.AddChild(_principleParticularsModel.BlockCoeff, "", "");
                _MswSag.AddChild(_totalBMitem.BMItem[EnumDesignLoadScenario.LpsLoaded].MwvSagMid, "1-4-4/3.1", "");



                _Mswh.AddChild(_MswHog, "1-4-7/Table 1", "");
                _Msws.AddChild(_MswSag, "1-4-7/Table 1", "");
                _Msw.AddChild(_Mswh, "1-4-7/Table 1", "");
                _Msw.AddChild(_Msws, "1-4-7/Table 1", "");
            }

            // The stress gets its Msw child once; later calls leave it as it is.
            if (_sigmaHg.Children == null)
            {
                _sigmaHg.AddChild(_Msw, "1-4-7/Table 1", "");
            }

            return _sigmaHg;
        }

        /// <summary>
        /// Takes one permissible moment and returns the share of it used at one x/L station.
        /// </summary>
        private delegate double MidShipBMDelegate(double mswUserPermissible);

        /// <summary>
        /// Takes permissible, seagoing and minimum still-water moments for one scenario and sense
        /// and returns the governing still-water moment.
        /// </summary>
        public delegate double StillWaterBMDelegate(double mswPermissible, double mswSeagoing, double mswMin);
    }
}
