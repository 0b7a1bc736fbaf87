/*
 * Computes ship motion accelerations for one loading condition and one compartment. Every input,
 * intermediate value and result is kept as a DataAttribute inside a shared
 * IntermediateAcceleration object, and all properties read and write through that object.
 * CalculateLoadSetDependents runs the per-load-set chain in dependency order: the bilge keel
 * factor and a0, then Ft from the draught, then pitch angle, surge, sway and heave, then the pitch
 * and roll chains, each step reading values earlier steps stored. AccAtCOGCalc then combines these
 * motion components with load combination factors for one load case into the three accelerations
 * at the compartment's centre of gravity. The Env methods build envelope values from the same
 * stored components. Vessel particulars come from the Root object resolved from the framework
 * container, and Clone builds a container-resolved copy that carries only values.
 */
using Csrs.NonRuleCalculationsModule;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;


    /// <summary>
    /// Calculates acceleration independently for Compartment seies of data.
    /// </summary>
    public partial class Acceleration
    {
        #region Fields
        /// <summary>
        /// Backing store for every DataAttribute this class exposes; each public property below is
        /// a pass-through to this object, so replacing it changes all values at once.
        /// </summary>
        IntermediateAcceleration m_currentAcceleration;
        /// <summary>
        /// Per-factor sets of load cases for which Ft is attached as an extra input on the matching
        /// load combination factor in Ax, Ay and Az; filled by InitalizeEnumLoadCaseList.
        /// </summary>
        private List<EnumLoadCase> lstCxg;
        private List<EnumLoadCase> lstCxs;
        private List<EnumLoadCase> lstCxp;
        private List<EnumLoadCase> lstCyg;
        private List<EnumLoadCase> lstCys;
        private List<EnumLoadCase> lstCyr;
        private List<EnumLoadCase> lstCzh;
        private List<EnumLoadCase> lstCzr;
        private List<EnumLoadCase> lstCzp;
        #endregion

        #region Constructors
        /// <summary>
        /// Builds a fresh intermediate store and gives every attribute its label, unit and a zero
        /// value, so a new instance holds zeros until CalculateLoadSetDependents runs.
        /// </summary>
        public Acceleration()
        {
            // Must come first: each assignment below goes through a property setter that writes
            // into this object, and with a null store those setters would throw.
            this.m_currentAcceleration = new IntermediateAcceleration();
            this.Fbk = new DataAttribute<double>(0, "Coefficient, fbk", "-");
            this.A0 = new DataAttribute<double>(0, "Acceleration parameter, a0", "-");
            this.Fps = new DataAttribute<double>(0, "Strength assessment Coefficient, Fps", "-");
            this.Phi = new DataAttribute<double>(0, "Pitch angle, phi", "deg");
            this.Asurge = new DataAttribute<double>(0, "Acceleration due to surge, a_surge", "m/s2");
            this.Asway = new DataAttribute<double>(0, "Acceleration due to sway, a_sway", "m/s2");
            this.Aheave = new DataAttribute<double>(0, "Acceleration due to heave, a_heave", "m/s2");
            this.Ft = new DataAttribute<double>(0, "Ratio between draught at loading condition and scantling draught, ft", "-");
            this.FpRollAcc = new DataAttribute<double>(0, "Coefficient, fp", "-");
            this.R = new DataAttribute<double>(0, "Vertical coordinate of the ship rotation centre, R", "m");
            this.Tphi = new DataAttribute<double>(0, "Pitch period, Tphi", "s");
            this.Apitch = new DataAttribute<double>(0, "Acceleration due to pitch, a_pitch", "rad/s2");
            // The point components and envelopes are created without label or unit, so they carry
            // only a value.
            this.ApitchX = new DataAttribute<double>();
            this.ApitchZ = new DataAttribute<double>();
            this.Ttheta = new DataAttribute<double>(0, "Roll Period, T_theta", "s");
            this.Theta = new DataAttribute<double>(0, "Roll Angle, theta", "deg");
            this.Aroll = new DataAttribute<double>(0, "Acceleration due to roll, a_roll", "rad/s2");
            this.ArollY = new DataAttribute<double>();
            this.ArollZ = new DataAttribute<double>();
            this.AxEnv = new DataAttribute<double>();
            this.AyEnv = new DataAttribute<double>();
            this.AzEnv = new DataAttribute<double>();
            this.LamdaPhi = new DataAttribute<double>(0, "Wave length, L_PHI", "m");
            this.APhi = new DataAttribute<double>();
            this.Kr = new DataAttribute<double>(0, "Roll radius of gyration, kr", "m");
            this.Gm = new DataAttribute<double>(0, "Metacentric height, GM", "m");

            // Each motion attribute is also set to 0.0 through Update; the load combination
            // factors created further down get no such call and keep the zero passed to their
            // constructor.
            this.Fbk.Update(0.0);
            this.A0.Update(0.0);
            this.Fps.Update(0.0);
            this.Phi.Update(0.0);
            this.Asurge.Update(0.0);
            this.Asway.Update(0.0);
            this.Aheave.Update(0.0);
            this.Ft.Update(0.0);
            this.FpRollAcc.Update(0.0);
            this.R.Update(0.0);
            this.Tphi.Update(0.0);
            this.Apitch.Update(0.0);
            this.ApitchX.Update(0.0);
            this.ApitchZ.Update(0.0);
            this.Ttheta.Update(0.0);
            this.Theta.Update(0.0);
            this.Aroll.Update(0.0);
            this.ArollY.Update(0.0);
            this.ArollZ.Update(0.0);
            this.AxEnv.Update(0.0);
            this.AyEnv.Update(0.0);
            this.AzEnv.Update(0.0);


            // These factors are overwritten per load case in Ax, Ay and Az, so the zero here only
            // matters before the first AccAtCOGCalc.
            this.Cxg = new DataAttribute<double>(0, "Load combination factor, Cxg", "-");
            this.Cxs = new DataAttribute<double>(0, "Load combination factor, Cxs", "-");
            this.Cxp = new DataAttribute<double>(0, "Load combination factor, Cxp", "-");
            this.Cyg = new DataAttribute<double>(0, "Load combination factor, Cyg", "-");
            this.Cyr = new DataAttribute<double>(0, "Load combination factor, Cyr", "-");
            this.Cys = new DataAttribute<double>(0, "Load combination factor, Cys", "-");
            this.Czh = new DataAttribute<double>(0, "Load combination factor, Czh", "-");
            this.Czp = new DataAttribute<double>(0, "Load combination factor, Czp", "-");
            this.Czr = new DataAttribute<double>(0, "Load combination factor, Czr", "-");

            this.LamdaPhi.Update(0.0);
            this.APhi.Update(0.0);
            // FpPitchAngle is filled by PhiCalc; the pitch, surge, sway and heave coefficients
            // come back as out values from the matching formula calls.
            this.FpPitchAngle = new DataAttribute<double>(0, "Coefficient, fp", "-");
            this.FpPitchAcceleration = new DataAttribute<double>(0, "Coefficient, fps", "-");
            this.FpSurgeAcceleration = new DataAttribute<double>(0, "Coefficient, fps", "-");
            this.FpSwayAcceleration = new DataAttribute<double>(0, "Coefficient, fps", "-");
            this.FpHeaveAcceleration = new DataAttribute<double>(0, "Coefficient, fps", "-");
            this.Kr.Update(0.0);
            this.Gm.Update(0.0);

            // AccCOG starts as an empty point and is later replaced, not edited, by AccAtCOGCalc.
            this.AccCOG = new Point3D();
            // The load case lists must exist before Ax, Ay or Az run their membership tests;
            // AccAtCOGCalc rebuilds them again anyway.
            this.InitalizeEnumLoadCaseList();

        }
        #endregion
        #region properties

        /// <summary>
        /// Swapping this object swaps the whole set of attributes behind every other property;
        /// Clone relies on this by installing a cloned store before writing values into it.
        /// </summary>
        public IntermediateAcceleration CurrentAcceleration
        {
            get { return this.m_currentAcceleration; }
            set { this.m_currentAcceleration = value; }
        }
        /// <summary>
        /// Coefficient, fbk
        /// </summary>
        public DataAttribute<double> Fbk
        {
            // Like every property below, this returns the very attribute held in
            // CurrentAcceleration, so an Update call on the returned object changes the stored
            // value.
            get { return this.CurrentAcceleration.Fbk; }
            set { this.CurrentAcceleration.Fbk = value; }
        }

        /// <summary>
        /// Acceleration parameter, a0
        /// </summary>
        public DataAttribute<double> A0
        {
            get { return this.CurrentAcceleration.A0; }
            set { this.CurrentAcceleration.A0 = value; }
        }

        /// <summary>
        /// Strength assessment Coefficient, Fps
        /// </summary>
        public DataAttribute<double> Fps
        {
            get { return this.CurrentAcceleration.Fps; }
            set { this.CurrentAcceleration.Fps = value; }
        }

        /// <summary>
        /// Pitch angle, phi
        /// </summary>
        public DataAttribute<double> Phi
        {
            get { return this.CurrentAcceleration.Phi; }
            set { this.CurrentAcceleration.Phi = value; }
        }

        /// <summary>
        /// Acceleration due to surge, a_surge
        /// </summary>
        public DataAttribute<double> Asurge
        {
            get { return this.CurrentAcceleration.Asurge; }
            set { this.CurrentAcceleration.Asurge = value; }
        }

        /// <summary>
        /// Acceleration due to sway, a_sway
        /// </summary>
        public DataAttribute<double> Asway
        {
            get { return this.CurrentAcceleration.Asway; }
            set { this.CurrentAcceleration.Asway = value; }
        }

        /// <summary>
        /// Acceleration due to heave, a_heave
        /// </summary>
        public DataAttribute<double> Aheave
        {
            get { return this.CurrentAcceleration.Aheave; }
            set { this.CurrentAcceleration.Aheave = value; }
        }

        /// <summary>
        /// Ratio between draught at loading condition and scantling draught, ft
        /// </summary>
        public DataAttribute<double> Ft
        {
            get { return this.CurrentAcceleration.Ft; }
            set { this.CurrentAcceleration.Ft = value; }
        }

        /// <summary>
        /// Coefficient, fp
        /// </summary>
        public DataAttribute<double> FpRollAcc
        {
            get { return this.CurrentAcceleration.FpRollAcc; }
            set { this.CurrentAcceleration.FpRollAcc = value; }
        }

        /// <summary>
        /// Vertical coordinate of the ship rotation centre, R
        /// </summary>
        public DataAttribute<double> R
        {
            get { return this.CurrentAcceleration.R; }
            set { this.CurrentAcceleration.R = value; }
        }

        /// <summary>
        /// Pitch period, Tphi
        /// </summary>
        public DataAttribute<double> Tphi
        {
            get { return this.CurrentAcceleration.Tphi; }
            set { this.CurrentAcceleration.Tphi = value; }
        }

        /// <summary>
        /// Acceleration due to pitch, a_pitch
        /// </summary>
        public DataAttribute<double> Apitch
        {
            get { return this.CurrentAcceleration.Apitch; }
            set { this.CurrentAcceleration.Apitch = value; }
        }

        /// <summary>
        /// Longitudinal part of the pitch acceleration at the compartment centre, set by
        /// LongAccPitch_Apitchx from Apitch, the COG height and R; read by Ax and EnvLongAcc_Axenv.
        /// </summary>
        public DataAttribute<double> ApitchX
        {
            get { return this.CurrentAcceleration.ApitchX; }
            set { this.CurrentAcceleration.ApitchX = value; }
        }

        /// <summary>
        /// Vertical part of the pitch acceleration, set by VertAccPitch_Apitchz from Apitch, the
        /// COG X_AE coordinate and rule length; read by Az and EnvVertAcc_Azenv.
        /// </summary>
        public DataAttribute<double> ApitchZ
        {
            get { return this.CurrentAcceleration.ApitchZ; }
            set { this.CurrentAcceleration.ApitchZ = value; }
        }

        /// <summary>
        /// Roll Period, T_theta
        /// </summary>
        public DataAttribute<double> Ttheta
        {
            get { return this.CurrentAcceleration.Ttheta; }
            set { this.CurrentAcceleration.Ttheta = value; }
        }

        /// <summary>
        /// Roll Angle, theta
        /// </summary>
        public DataAttribute<double> Theta
        {
            get { return this.CurrentAcceleration.Theta; }
            set { this.CurrentAcceleration.Theta = value; }
        }

        /// <summary>
        /// Acceleration due to roll, a_roll
        /// </summary>
        public DataAttribute<double> Aroll
        {
            get { return this.CurrentAcceleration.Aroll; }
            set { this.CurrentAcceleration.Aroll = value; }
        }


        /// <summary>
        /// Transverse part of the roll acceleration, set from Aroll, COG Z and R; read by Ay and
        /// EnvTransAcc_Ayenv.
        /// </summary>
        public DataAttribute<double> ArollY
        {
            get { return this.CurrentAcceleration.ArollY; }
            set { this.CurrentAcceleration.ArollY = value; }
        }

        /// <summary>
        /// Vertical part of the roll acceleration, set from Aroll and COG Y; read by Az and
        /// EnvVertAcc_Azenv.
        /// </summary>
        public DataAttribute<double> ArollZ
        {
            get { return this.CurrentAcceleration.ArollZ; }
            set { this.CurrentAcceleration.ArollZ = value; }
        }

        /// <summary>
        /// Accelerations at the compartment COG for the last load case passed to AccAtCOGCalc: X
        /// holds Ax, Y holds Ay and Z holds Az.
        /// </summary>
        public Point3D AccCOG
        {
            get { return this.CurrentAcceleration.AccCOG; }
            set { this.CurrentAcceleration.AccCOG = value; }
        }

        /// <summary>
        /// Envelope longitudinal acceleration, written only by EnvLongAcc_Axenv;
        /// CalculateLoadSetDependents does not refresh it.
        /// </summary>
        public DataAttribute<double> AxEnv
        {
            get { return this.CurrentAcceleration.AxEnv; }
            set { this.CurrentAcceleration.AxEnv = value; }
        }

        public DataAttribute<double> AyEnv
        {
            get { return this.CurrentAcceleration.AyEnv; }
            set { this.CurrentAcceleration.AyEnv = value; }
        }

        public DataAttribute<double> AzEnv
        {
            get { return this.CurrentAcceleration.AzEnv; }
            set { this.CurrentAcceleration.AzEnv = value; }
        }

        /// <summary>
        /// Cxg through Czp hold the factor values of the last load case that Ax, Ay or Az
        /// evaluated, so reading them between load cases gives the previous case's numbers.
        /// </summary>
        public DataAttribute<double> Cxg
        {
            get { return this.CurrentAcceleration.Cxg; }
            set { this.CurrentAcceleration.Cxg = value; }
        }

        public DataAttribute<double> Cxs
        {
            get { return this.CurrentAcceleration.Cxs; }
            set { this.CurrentAcceleration.Cxs = value; }
        }

        public DataAttribute<double> Cxp
        {
            get { return this.CurrentAcceleration.Cxp; }
            set { this.CurrentAcceleration.Cxp = value; }
        }

        public DataAttribute<double> Cyg
        {
            get { return this.CurrentAcceleration.Cyg; }
            set { this.CurrentAcceleration.Cyg = value; }
        }

        public DataAttribute<double> Cys
        {
            get { return this.CurrentAcceleration.Cys; }
            set { this.CurrentAcceleration.Cys = value; }
        }

        public DataAttribute<double> Cyr
        {
            get { return this.CurrentAcceleration.Cyr; }
            set { this.CurrentAcceleration.Cyr = value; }
        }

        public DataAttribute<double> Czh
        {
            get { return this.CurrentAcceleration.Czh; }
            set { this.CurrentAcceleration.Czh = value; }
        }

        public DataAttribute<double> Czr
        {
            get { return this.CurrentAcceleration.Czr; }
            set { this.CurrentAcceleration.Czr = value; }
        }

        public DataAttribute<double> Czp
        {
            get { return this.CurrentAcceleration.Czp; }
            set { this.CurrentAcceleration.Czp = value; }
        }

        /// <summary>
        /// Coefficient stored by PhiCalc and passed back into the pitch angle formula as its last
        /// argument.
        /// </summary>
        public DataAttribute<double> FpPitchAngle
        {
            get { return this.CurrentAcceleration.FpPitchAngle; }
            set { this.CurrentAcceleration.FpPitchAngle = value; }
        }
        /// <summary>
        /// Coefficient the surge formula returns through its out argument in AccSurge_Asurge.
        /// </summary>
        public DataAttribute<double> FpSurgeAcceleration
        {
            get { return this.CurrentAcceleration.FpSurgeAcceleration; }
            set { this.CurrentAcceleration.FpSurgeAcceleration = value; }
        }

        /// <summary>
        /// Value the pitch acceleration formula returns through an out argument in
        /// CalcAccPitch_Apitch.
        /// </summary>
        public DataAttribute<double> APhi
        {
            get { return this.CurrentAcceleration.APhi; }
            set { this.CurrentAcceleration.APhi = value; }
        }
        public DataAttribute<double> FpPitchAcceleration
        {
            get { return this.CurrentAcceleration.FpPitchAcceleration; }
            set { this.CurrentAcceleration.FpPitchAcceleration = value; }
        }
        /// <summary>
        /// Wavelength returned by the pitch period formula in PitchPeriod_Tphi and recorded as an
        /// input of Tphi.
        /// </summary>
        public DataAttribute<double> LamdaPhi
        {
            get { return this.CurrentAcceleration.LamdaPhi; }
            set { this.CurrentAcceleration.LamdaPhi = value; }
        }
        public DataAttribute<double> FpSwayAcceleration
        {
            get { return this.CurrentAcceleration.FpSwayAcceleration; }
            set { this.CurrentAcceleration.FpSwayAcceleration = value; }
        }
        public DataAttribute<double> FpHeaveAcceleration
        {
            get { return this.CurrentAcceleration.FpHeaveAcceleration; }
            set { this.CurrentAcceleration.FpHeaveAcceleration = value; }
        }
        /// <summary>
        /// Roll radius of gyration returned through an out argument by the roll period formula in
        /// RollPeroid_Ttheta.
        /// </summary>
        public DataAttribute<double> Kr
        {
            get { return this.CurrentAcceleration.Kr; }
            set { this.CurrentAcceleration.Kr = value; }
        }
        /// <summary>
        /// Metacentric height returned alongside Kr by the roll period formula.
        /// </summary>
        public DataAttribute<double> Gm
        {
            get { return this.CurrentAcceleration.Gm; }
            set { this.CurrentAcceleration.Gm = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The principal particulars of the project the program holds (its Root).
        /// </summary>
        protected static PrincipleParticularsModel VesselInformation
        {
            // Resolves Root from the framework container on every access, so methods that read
            // several particulars resolve it repeatedly unless they keep it in a local, as A0Calc
            // does.
            get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel; }
        }

        /// <summary>
        /// The bulkhead frame table of the project the program holds (its Root).
        /// </summary>
        private static BulkheadFrameTableModel BulkheadFrameTable
        {
            // Also resolved on each access; DraughtCalc reads it once into a local.
            get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadFrameTableModel; }
        }

        /// <summary>
        /// Clones the specified acceleration.
        /// </summary>
        /// <returns>instance of this object</returns>
        public Acceleration Clone()
        {
            // The copy is resolved from the container under the current rule version name, so it
            // may be a type derived from Acceleration that is registered for that version.
            Acceleration currentAcceleration = UnityInitializer.Resolver.Resolve<Acceleration>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());

            // Gives the copy a store of its own before the writes below. The store cloned here is
            // the resolved instance's own, and values from this instance arrive only through the
            // assignments that follow.
            currentAcceleration.CurrentAcceleration = currentAcceleration.CurrentAcceleration.Clone();

            // Each attribute is rebuilt from this instance's value with its label and unit, so the
            // copy shares no DataAttribute with this one and receives none of the inputs attached
            // during calculation.
            currentAcceleration.Fbk = new DataAttribute<double>(this.Fbk.Value, "Coefficient, fbk", "-");
            currentAcceleration.A0 = new DataAttribute<double>(this.A0.Value, "Acceleration parameter, a0", "-");
            currentAcceleration.Fps = new DataAttribute<double>(this.Fps.Value, "Strength assessment Coefficient, Fps", "-");
            currentAcceleration.Phi = new DataAttribute<double>(this.Phi.Value, "Pitch angle, phi", "deg");
            currentAcceleration.Asurge = new DataAttribute<double>(this.Asurge.Value, "Acceleration due to surge, a_surge", "m/s2");
            currentAcceleration.Asway = new DataAttribute<double>(this.Asway.Value, "Acceleration due to sway, a_sway", "m/s2");
            currentAcceleration.Aheave = new DataAttribute<double>(this.Aheave.Value, "Acceleration due to heave, a_heave", "m/s2");
            currentAcceleration.Ft = new DataAttribute<double>(this.Ft.Value, "Ratio between draught at loading condition and scantling draught, ft", "-");
            currentAcceleration.FpRollAcc = new DataAttribute<double>(this.FpRollAcc.Value, "Coefficient, fp", "-");
            currentAcceleration.R = new DataAttribute<double>(this.R.Value, "Vertical coordinate of the ship rotation centre, R", "m");
            currentAcceleration.Tphi = new DataAttribute<double>(this.Tphi.Value, "Pitch period, Tphi", "s");
            currentAcceleration.Apitch = new DataAttribute<double>(this.Apitch.Value, "Acceleration due to pitch, a_pitch", "rad/s2");
            // Component and envelope attributes are rebuilt from the value alone, matching how the
            // constructor creates them without a label.
            currentAcceleration.ApitchX = new DataAttribute<double>(this.ApitchX.Value);
            currentAcceleration.ApitchZ = new DataAttribute<double>(this.ApitchZ.Value);
            currentAcceleration.Ttheta = new DataAttribute<double>(this.Ttheta.Value, "Roll Period, T_theta", "s");
            currentAcceleration.Theta = new DataAttribute<double>(this.Theta.Value, "Roll Angle, theta", "deg");
            currentAcceleration.Aroll = new DataAttribute<double>(this.Aroll.Value, "Acceleration due to roll, a_roll", "rad/s2");
            currentAcceleration.ArollY = new DataAttribute<double>(this.ArollY.Value);
            currentAcceleration.ArollZ = new DataAttribute<double>(this.ArollZ.Value);
            currentAcceleration.AxEnv = new DataAttribute<double>(this.AxEnv.Value);
            currentAcceleration.AyEnv = new DataAttribute<double>(this.AyEnv.Value);
            currentAcceleration.AzEnv = new DataAttribute<double>(this.AzEnv.Value);
            currentAcceleration.LamdaPhi = new DataAttribute<double>(this.LamdaPhi.Value, "Wave length, L_PHI", "m");
            currentAcceleration.APhi = new DataAttribute<double>(this.APhi.Value);
            currentAcceleration.Kr = new DataAttribute<double>(this.Kr.Value, "Roll radius of gyration, kr", "m");
            currentAcceleration.Gm = new DataAttribute<double>(this.Gm.Value, "Metacentric height, GM", "m");
            // The load combination factors are copied too, so a clone keeps the factors of the
            // last load case this instance evaluated.
            currentAcceleration.Cxg = new DataAttribute<double>(this.Cxg.Value, "Load combination factor, Cxg", "-");
            currentAcceleration.Cxs = new DataAttribute<double>(this.Cxs.Value, "Load combination factor, Cxs", "-");
            currentAcceleration.Cxp = new DataAttribute<double>(this.Cxp.Value, "Load combination factor, Cxp", "-");
            currentAcceleration.Cyg = new DataAttribute<double>(this.Cyg.Value, "Load combination factor, Cyg", "-");
            currentAcceleration.Cyr = new DataAttribute<double>(this.Cyr.Value, "Load combination factor, Cyr", "-");
            currentAcceleration.Cys = new DataAttribute<double>(this.Cys.Value, "Load combination factor, Cys", "-");
            currentAcceleration.Czh = new DataAttribute<double>(this.Czh.Value, "Load combination factor, Czh", "-");
            currentAcceleration.Czp = new DataAttribute<double>(this.Czp.Value, "Load combination factor, Czp", "-");
            currentAcceleration.Czr = new DataAttribute<double>(this.Czr.Value, "Load combination factor, Czr", "-");
            currentAcceleration.FpPitchAngle = new DataAttribute<double>(this.FpPitchAngle.Value, "Coefficient, fp", "-");
            currentAcceleration.FpPitchAcceleration = new DataAttribute<double>(this.FpPitchAcceleration.Value, "Coefficient, fps", "-");
            currentAcceleration.FpSurgeAcceleration = new DataAttribute<double>(this.FpSurgeAcceleration.Value, "Coefficient, fps", "-");

            currentAcceleration.FpSwayAcceleration = new DataAttribute<double>(this.FpSwayAcceleration.Value, "Coefficient, fps", "-");
            currentAcceleration.FpHeaveAcceleration = new DataAttribute<double>(this.FpHeaveAcceleration.Value, "Coefficient, fps", "-");

            // A new point is built and its coordinate attributes are replaced by value-only
            // copies, so the clone's point shares no attribute object with this one.
            currentAcceleration.AccCOG = new Point3D();
            currentAcceleration.AccCOG.X = new NDataAttribute<double>(this.AccCOG.X.Value);
            currentAcceleration.AccCOG.X_AE = new NDataAttribute<double>(this.AccCOG.X_AE.Value);
            currentAcceleration.AccCOG.Y = new NDataAttribute<double>(this.AccCOG.Y.Value);
            currentAcceleration.AccCOG.Z = new NDataAttribute<double>(this.AccCOG.Z.Value);

            return currentAcceleration;
        }

        /// <summary>
        /// Do calculation according to the load set to derive intermediate attribute for load combination.
        /// </summary>
        /// <param name="structureType">Structure Type</param>
        /// <param name="loadSet">Evaluated loadset</param>
        /// <param name="compartment">Evaluated compartment</param>
        public void CalculateLoadSetDependents(IStructureType structureType, LoadSet loadSet, CompartmentInformation compartment)
        {
            // Fbk and a0 depend only on vessel particulars, so they run first; a0 feeds the surge,
            // sway and heave formulas below.
            this.FbkCalc();
            this.A0Calc();

            this.FpsCalc(loadSet.LoadScenario.Value);
            // Ft must be set before every later call that reads this.Ft.Value: pitch angle, surge,
            // sway, heave, the roll coefficient, pitch period, and pitch and roll acceleration.
            this.FtCalc(loadSet.Draught.Value);

            this.PhiCalc(structureType.CurrentAssessment.Value, loadSet.LoadScenario.Value);
            // Surge, sway and heave each read only a0, Ft and particulars, not one another, so
            // their order among themselves does not affect the results.
            this.AccSurge_Asurge(structureType.CurrentAssessment.Value, loadSet.LoadScenario.Value);
            this.AccSway_Asway(structureType.CurrentAssessment.Value, loadSet.LoadScenario.Value);
            this.Heave_Aheave(structureType.CurrentAssessment.Value, loadSet.LoadScenario.Value);

            // FpRollAcc must exist before RollAngle_ThetaCalc and AccRoll_Aroll read it.
            this.Fp_RollAcceleration(structureType.CurrentAssessment.Value, loadSet.LoadScenario.Value);

            // R depends only on the draught and is needed by both the pitch and the roll
            // components at the COG.
            this.RCalc(loadSet.Draught.Value);
            // Pitch chain: Tphi first, then Apitch, which reads Tphi, then its COG components,
            // which read Apitch and R.
            this.PitchPeriod_Tphi();
            this.CalcAccPitch_Apitch(structureType.CurrentAssessment.Value, loadSet.LoadScenario.Value);
            this.LongAccPitch_Apitchx(compartment.COG);
            this.VertAccPitch_Apitchz(compartment.COG);
            // Roll chain: Ttheta from the loading condition, then Theta from Ttheta, FpRollAcc and
            // Fbk, then Aroll and its COG components.
            this.RollPeroid_Ttheta(loadSet.LoadCondition.Value);
            this.RollAngle_ThetaCalc();
            this.AccRoll_Aroll(structureType.CurrentAssessment.Value, loadSet.LoadScenario.Value);
            this.TransAccRoll_Arolly(compartment.COG);
            this.VertAccRoll_Arollz(compartment.COG);

        }

        /// <summary>
        /// Draught used for the given strake, load set and loading condition.
        /// </summary>
        public double DraughtCalc(EnumLoadingCondition loadCondition, EnumLoadSetId loadSet, StrakeTypes strakeType, double tsc, double tbal, double tbal_h, double tbal_n)
        {
            // The frame table is resolved on entry for every call, including calls that end in the
            // general draught formula.
            BulkheadFrameTableModel bulkheadFrameTable = BulkheadFrameTable;
            // Bulkhead strakes take fixed fractions of the scantling draught tsc for load sets 1
            // and 13; any other strake or load set falls through to the general formula, which
            // also receives tbal, tbal_h and tbal_n.
            if (strakeType == StrakeTypes.TransverseBulkhead || strakeType == StrakeTypes.LongitudinalBulkhead)
            {
                if (loadSet == EnumLoadSetId.LoadSet1)
                {
                    // Example: tsc = 20 m gives 18 m.
                    return 0.9 * tsc;
                }
            }

            if (strakeType == StrakeTypes.TransverseBulkhead || strakeType == StrakeTypes.LongitudinalBulkhead)
            {
                if (loadSet == EnumLoadSetId.LoadSet13)
                {
                    // Horizontal or combined bulkhead framing: tsc = 20 m gives 5 m.
                    if (bulkheadFrameTable.BHDFrameType.Value == BHDFrameType.Horizontal || bulkheadFrameTable.BHDFrameType.Value == BHDFrameType.Combined)
                    {
                        return 0.25 * tsc;
                    }

                    // Vertical framing: tsc = 20 m gives 6.6 m. A frame type that is none of the
                    // three leaves load set 13 to the general formula below.
                    if (bulkheadFrameTable.BHDFrameType.Value == BHDFrameType.Vertical)
                    {
                        return 0.33 * tsc;
                    }
                }
            }

            return AccelerationFormula_Oct2011.GetDraught(loadCondition, loadSet, tsc, tbal, tbal_h, tbal_n);
        }

        /// <summary>
        /// Rebuilds all nine lists from scratch, so repeated calls never duplicate entries. The
        /// lists overlap: LSFLBB to LSFLBE appear in all nine, and LSHLGA to LSHLGD appear in every
        /// list except those for Cxg, Cxp and Czp. Cxg, Cxp and Czp hold identical cases, as do
        /// Cyg, Cyr and Czr.
        /// </summary>
        private void InitalizeEnumLoadCaseList()
        {
            lstCxs = new List<EnumLoadCase>();
            lstCxg = new List<EnumLoadCase>();
            lstCxp = new List<EnumLoadCase>();
            lstCys = new List<EnumLoadCase>();
            lstCyg = new List<EnumLoadCase>();
            lstCyr = new List<EnumLoadCase>();
            lstCzh = new List<EnumLoadCase>();
            lstCzr = new List<EnumLoadCase>();
            lstCzp = new List<EnumLoadCase>();

            // Cxs and Cys each get twelve cases; Cxg, Cxp and Czp get ten; Cyg, Cyr and Czr get
            // eight.
            lstCxs.Add(EnumLoadCase.LSEXAA);
            lstCxs.Add(EnumLoadCase.LSEXAB);
            lstCxs.Add(EnumLoadCase.LSEXAE);
            lstCxs.Add(EnumLoadCase.LSEXAF);
            lstCxs.Add(EnumLoadCase.LSFLBB);
            lstCxs.Add(EnumLoadCase.LSFLBC);
            lstCxs.Add(EnumLoadCase.LSFLBD);
            lstCxs.Add(EnumLoadCase.LSFLBE);
            lstCxs.Add(EnumLoadCase.LSHLGA);
            lstCxs.Add(EnumLoadCase.LSHLGB);
            lstCxs.Add(EnumLoadCase.LSHLGC);
            lstCxs.Add(EnumLoadCase.LSHLGD);

            lstCxg.Add(EnumLoadCase.LSEXAC);
            lstCxg.Add(EnumLoadCase.LSEXAD);
            lstCxg.Add(EnumLoadCase.LSFLAA);
            lstCxg.Add(EnumLoadCase.LSFLAB);
            lstCxg.Add(EnumLoadCase.LSFLAC);
            lstCxg.Add(EnumLoadCase.LSFLAD);
            lstCxg.Add(EnumLoadCase.LSFLBB);
            lstCxg.Add(EnumLoadCase.LSFLBC);
            lstCxg.Add(EnumLoadCase.LSFLBD);
            lstCxg.Add(EnumLoadCase.LSFLBE);

            lstCxp.Add(EnumLoadCase.LSEXAC);
            lstCxp.Add(EnumLoadCase.LSEXAD);
            lstCxp.Add(EnumLoadCase.LSFLAA);
            lstCxp.Add(EnumLoadCase.LSFLAB);
            lstCxp.Add(EnumLoadCase.LSFLAC);
            lstCxp.Add(EnumLoadCase.LSFLAD);
            lstCxp.Add(EnumLoadCase.LSFLBB);
            lstCxp.Add(EnumLoadCase.LSFLBC);
            lstCxp.Add(EnumLoadCase.LSFLBD);
            lstCxp.Add(EnumLoadCase.LSFLBE);

            lstCys.Add(EnumLoadCase.LSEXBA);
            lstCys.Add(EnumLoadCase.LSEXBB);
            lstCys.Add(EnumLoadCase.LSEXBC);
            lstCys.Add(EnumLoadCase.LSEXBD);
            lstCys.Add(EnumLoadCase.LSFLBB);
            lstCys.Add(EnumLoadCase.LSFLBC);
            lstCys.Add(EnumLoadCase.LSFLBD);
            lstCys.Add(EnumLoadCase.LSFLBE);
            lstCys.Add(EnumLoadCase.LSHLGA);
            lstCys.Add(EnumLoadCase.LSHLGB);
            lstCys.Add(EnumLoadCase.LSHLGC);
            lstCys.Add(EnumLoadCase.LSHLGD);

            lstCyg.Add(EnumLoadCase.LSFLBB);
            lstCyg.Add(EnumLoadCase.LSFLBC);
            lstCyg.Add(EnumLoadCase.LSFLBD);
            lstCyg.Add(EnumLoadCase.LSFLBE);
            lstCyg.Add(EnumLoadCase.LSHLGA);
            lstCyg.Add(EnumLoadCase.LSHLGB);
            lstCyg.Add(EnumLoadCase.LSHLGC);
            lstCyg.Add(EnumLoadCase.LSHLGD);

            lstCyr.Add(EnumLoadCase.LSFLBB);
            lstCyr.Add(EnumLoadCase.LSFLBC);
            lstCyr.Add(EnumLoadCase.LSFLBD);
            lstCyr.Add(EnumLoadCase.LSFLBE);
            lstCyr.Add(EnumLoadCase.LSHLGA);
            lstCyr.Add(EnumLoadCase.LSHLGB);
            lstCyr.Add(EnumLoadCase.LSHLGC);
            lstCyr.Add(EnumLoadCase.LSHLGD);


            // Czh is the largest list at sixteen cases: LSEXAA to LSEXAD, LSEXBA to LSEXBD, and
            // the LSFLB and LSHLG groups.
            lstCzh.Add(EnumLoadCase.LSEXAA);
            lstCzh.Add(EnumLoadCase.LSEXAB);
            lstCzh.Add(EnumLoadCase.LSEXAC);
            lstCzh.Add(EnumLoadCase.LSEXAD);

            lstCzh.Add(EnumLoadCase.LSEXBA);
            lstCzh.Add(EnumLoadCase.LSEXBB);
            lstCzh.Add(EnumLoadCase.LSEXBC);
            lstCzh.Add(EnumLoadCase.LSEXBD);

            lstCzh.Add(EnumLoadCase.LSFLBB);
            lstCzh.Add(EnumLoadCase.LSFLBC);
            lstCzh.Add(EnumLoadCase.LSFLBD);
            lstCzh.Add(EnumLoadCase.LSFLBE);

            lstCzh.Add(EnumLoadCase.LSHLGA);
            lstCzh.Add(EnumLoadCase.LSHLGB);
            lstCzh.Add(EnumLoadCase.LSHLGC);
            lstCzh.Add(EnumLoadCase.LSHLGD);

            lstCzr.Add(EnumLoadCase.LSFLBB);
            lstCzr.Add(EnumLoadCase.LSFLBC);
            lstCzr.Add(EnumLoadCase.LSFLBD);
            lstCzr.Add(EnumLoadCase.LSFLBE);
            lstCzr.Add(EnumLoadCase.LSHLGA);
            lstCzr.Add(EnumLoadCase.LSHLGB);
            lstCzr.Add(EnumLoadCase.LSHLGC);
            lstCzr.Add(EnumLoadCase.LSHLGD);

            lstCzp.Add(EnumLoadCase.LSEXAC);
            lstCzp.Add(EnumLoadCase.LSEXAD);
            lstCzp.Add(EnumLoadCase.LSFLAA);
            lstCzp.Add(EnumLoadCase.LSFLAB);
            lstCzp.Add(EnumLoadCase.LSFLAC);
            lstCzp.Add(EnumLoadCase.LSFLAD);
            lstCzp.Add(EnumLoadCase.LSFLBB);
            lstCzp.Add(EnumLoadCase.LSFLBC);
            lstCzp.Add(EnumLoadCase.LSFLBD);
            lstCzp.Add(EnumLoadCase.LSFLBE);
        }

        /// <summary>
        /// Longitudinal acceleration at a point for one load case. Each of the three factors is
        /// first replaced by the value the LoadCombinationFactor table gives for this assessment,
        /// case, position and current Ft. Ft is then attached as an input if the case is in that
        /// factor's list. Requires CalculateLoadSetDependents to have set Ft, Phi, Asurge and
        /// ApitchX.
        /// </summary>
        public double Ax(AssessmentType assessment, EnumLoadCase loadCase, LoadCombinationFactor lcf, double frameDistaceX, double l)
        {

            double result = 0;
            // Update with a plain number overwrites the value on each call, whatever load case was
            // evaluated before.
            this.Cxg.Update(lcf.GetLCFValue(assessment, loadCase, EnumLCF.Cxg, frameDistaceX, this.Ft.Value, l));
            this.Cxs.Update(lcf.GetLCFValue(assessment, loadCase, EnumLCF.Cxs, frameDistaceX, this.Ft.Value, l));
            this.Cxp.Update(lcf.GetLCFValue(assessment, loadCase, EnumLCF.Cxp, frameDistaceX, this.Ft.Value, l));

            // Example: LSEXAC is in lstCxg and lstCxp but not lstCxs, so for that case Ft is
            // attached to Cxg and Cxp only.
            if (lstCxg.Contains(loadCase))
            {
                this.Cxg.Update(this.Ft, "1-4-3/Symbols", "");
            }

            if (lstCxs.Contains(loadCase))
            {
                this.Cxs.Update(this.Ft, "1-4-3/Symbols", "");
            }

            if (lstCxp.Contains(loadCase))
            {
                this.Cxp.Update(this.Ft, "1-4-3/Symbols", "");
            }
            // The factors go to the formula in pairs: Cxg with the pitch angle, Cxs with surge and
            // Cxp with the pitch component. Phi is stored in degrees and converted here, so 4 deg
            // becomes about 0.0698 rad.
            result = AccelerationFormula_Oct2011.CalcLongAccAtPoint_Ax(this.Cxg.Value, CGD.ToRadians(this.Phi.Value), this.Cxs.Value, this.Asurge.Value, this.Cxp.Value, this.ApitchX.Value);
            CsrsFrameworkHelper.Log("AX:" + result, EnumCategory.Logic, EnumPriority.Low);
            return result;
        }

        /// <summary>
        /// Transverse counterpart of Ax. Cyg, Cys and Cyr come from the factor table, Ft is
        /// attached for cases in their lists, and the formula receives them with the roll angle,
        /// Asway and ArollY.
        /// </summary>
        public double Ay(AssessmentType assessment, EnumLoadCase loadCase, LoadCombinationFactor lcf, double frameDistaceX, double l)
        {


            double result = 0;
            this.Cyg.Update(lcf.GetLCFValue(assessment, loadCase, EnumLCF.Cyg, frameDistaceX, this.Ft.Value, l));
            this.Cys.Update(lcf.GetLCFValue(assessment, loadCase, EnumLCF.Cys, frameDistaceX, this.Ft.Value, l));
            this.Cyr.Update(lcf.GetLCFValue(assessment, loadCase, EnumLCF.Cyr, frameDistaceX, this.Ft.Value, l));

            // LSEXBA to LSEXBD are in lstCys but not lstCyg or lstCyr, so for those cases Ft is
            // attached to Cys alone.
            if (lstCyg.Contains(loadCase))
            {
                this.Cyg.Update(this.Ft, "1-4-3/Symbols", "");
            }

            if (lstCys.Contains(loadCase))
            {
                this.Cys.Update(this.Ft, "1-4-3/Symbols", "");
            }

            if (lstCyr.Contains(loadCase))
            {
                this.Cyr.Update(this.Ft, "1-4-3/Symbols", "");
            }

            // Theta is stored in degrees like Phi and is converted to radians only for this call.
            result = AccelerationFormula_Oct2011.CalcTransAccAtPoint_Ay(this.Cyg.Value, CGD.ToRadians(this.Theta.Value), this.Cys.Value, this.Asway.Value, this.Cyr.Value, this.ArollY.Value);


            CsrsFrameworkHelper.Log("AY:" + result, EnumCategory.Logic, EnumPriority.Low);
            return result;
        }

        /// <summary>
        /// Vertical counterpart: Czh pairs with heave, Czr with the roll component ArollZ and Czp
        /// with the pitch component ApitchZ; no angle enters this formula.
        /// </summary>
        public double Az(AssessmentType assessment, EnumLoadCase loadCase, LoadCombinationFactor lcf, double frameDistaceX, double l)
        {
            double result = 0;

            this.Czh.Update(lcf.GetLCFValue(assessment, loadCase, EnumLCF.Czh, frameDistaceX, this.Ft.Value, l));
            this.Czr.Update(lcf.GetLCFValue(assessment, loadCase, EnumLCF.Czr, frameDistaceX, this.Ft.Value, l));
            this.Czp.Update(lcf.GetLCFValue(assessment, loadCase, EnumLCF.Czp, frameDistaceX, this.Ft.Value, l));

            // LSEXAA is in lstCzh but not lstCzr or lstCzp, so for that case Ft is attached to Czh
            // alone.
            if (lstCzh.Contains(loadCase))
            {
                this.Czh.Update(this.Ft, "1-4-3/Symbols", "");
            }

            if (lstCzr.Contains(loadCase))
            {
                this.Czr.Update(this.Ft, "1-4-3/Symbols", "");
            }

            if (lstCzp.Contains(loadCase))
            {
                this.Czp.Update(this.Ft, "1-4-3/Symbols", "");
            }



            result = AccelerationFormula_Oct2011.CalcVertAccAtPoint_Az(this.Czh.Value, this.Aheave.Value, this.Czr.Value, this.ArollZ.Value, this.Czp.Value, this.ApitchZ.Value);
            CsrsFrameworkHelper.Log("AZ:" + result, EnumCategory.Logic, EnumPriority.Low);
            return result;
        }

        /// <summary>
        /// Reads only motion values that CalculateLoadSetDependents stored, plus rule length; it
        /// needs no load case or combination factors, so it does not depend on AccAtCOGCalc.
        /// </summary>
        public void EnvLongAcc_Axenv()
        {
            this.AxEnv.Update(AccelerationFormula_Oct2011.CalcEnvLongAcc_Axenv(this.Asurge.Value, VesselInformation.RuleLength.Value, this.Phi.Value, this.ApitchX.Value));
            CsrsFrameworkHelper.Log("AxEnvelope:" + this.AxEnv.Value, EnumCategory.Logic, EnumPriority.Low);
        }

        /// <summary>
        /// Transverse envelope from sway, roll angle and the transverse roll component; no
        /// particulars are read.
        /// </summary>
        public void EnvTransAcc_Ayenv()
        {
            this.AyEnv.Update(AccelerationFormula_Oct2011.CalcEnvTransAcc_Ayenv(this.Asway.Value, this.Theta.Value, this.ArollY.Value));
            CsrsFrameworkHelper.Log("AyEnvelope:" + this.AyEnv.Value, EnumCategory.Logic, EnumPriority.Low);
        }

        /// <summary>
        /// Vertical envelope from heave, rule length and the vertical pitch and roll components.
        /// </summary>
        public void EnvVertAcc_Azenv()
        {
            this.AzEnv.Update(AccelerationFormula_Oct2011.CalcEnvVertAcc_Azenv(this.Aheave.Value, VesselInformation.RuleLength.Value, this.ApitchZ.Value, this.ArollZ.Value));
            CsrsFrameworkHelper.Log("AzEnvelope:" + this.AzEnv.Value, EnumCategory.Logic, EnumPriority.Low);
        }
        #region Load set dependent calculation method

        #region Acceleration Parameters
        /// <summary>
        /// Equation to Calculate a0 for different strakes and loading conditions.
        /// </summary>
        public void A0Calc()
        {
            // Kept in a local so the container is resolved once for both the calculation and the
            // log line.
            PrincipleParticularsModel vesselInformation = VesselInformation;

            this.A0.Update(AccelerationFormula_Oct2011.CalcAccparameter_A0(vesselInformation.RuleLength.Value, vesselInformation.BlockCoeff.Value));
            // Inputs are attached only while RuleReferenceSection is still null; once they are
            // recorded, later calls refresh the value and leave the recorded inputs in place.
            if (this.A0.RuleReferenceSection == null)
            {
                this.A0.Update(vesselInformation.BlockCoeff, "1-1-4/Table 2", "");
                this.A0.Update(vesselInformation.RuleLength, "1-1-4/Table 2", "");
            }

            CsrsFrameworkHelper.Log(String.Format("A0 Calculation-> RuleLength:{0}, BlockCoefficient:{1}, A0:{2}",
               vesselInformation.RuleLength.Value, vesselInformation.BlockCoeff.Value, this.A0.Value), EnumCategory.Logic, EnumPriority.Low);

        }

        /// <summary>
        /// Compute Fbk
        /// </summary>
        public void FbkCalc()
        {
            // Fbk depends only on the vessel's bilge keel setting, so it comes out the same for
            // every load set.
            this.CurrentAcceleration.Fbk.Update(AccelerationFormula_Oct2011.CalcFbk(VesselInformation.BilgeKeel.Value));
        }

        /// <summary>
        ///  to calculate strength co-efficient Fps
        /// </summary>
        /// <param name="loadScenario"></param>
        public void FpsCalc(EnumDesignLoadScenario loadScenario)
        {
            // Fps depends only on the design load scenario.
            this.CurrentAcceleration.Fps.Update(AccelerationFormula_Oct2011.CalcFps(loadScenario));
            CsrsFrameworkHelper.Log(String.Format("\r\nFps Calculation-> LoadScenario:{0}, Fps:{1}", loadScenario, this.CurrentAcceleration.Fps.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        /// <summary>
        /// Calculation of pitch angle
        /// </summary>
        /// <param name="assessment">AssessmentType</param>
        /// <param name="loadscenario">DesignLoadScenario</param>
        public virtual void PhiCalc(AssessmentType assessment, EnumDesignLoadScenario loadscenario)
        {
            // fp is computed first because the pitch angle formula takes it as its last argument.
            this.FpPitchAngle.Update(AccelerationFormula_Oct2011.Fp_PitchMotion(assessment, loadscenario,
                    VesselInformation.RuleLength.Value, this.Ft.Value));
            this.Phi.Update(AccelerationFormula_Oct2011.CalcPitchAngle_Phi(assessment, loadscenario, VesselInformation.RuleLength.Value, this.Ft.Value, this.FpPitchAngle.Value));

            if (this.Phi.RuleReferenceSection == null)
            {
                this.Phi.Update(this.FpPitchAngle, "1-4-3/ 2.1.2", "");
                this.Phi.Update(VesselInformation.RuleLength, "1-1-4/Table 2", "");
                this.Phi.Update(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
            }
            CsrsFrameworkHelper.Log(String.Format("\r\nPhi Calculation-> AssessmentType:{0}, DesignLoadScenario:{1}, Phi:{2}", assessment, loadscenario, this.Phi.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        /// <summary>
        /// Calculation of surge acceleration
        /// </summary>
        /// <param name="assessment">AssessmentType</param>
        /// <param name="loadscenario">DesignLoadScenario</param>
        public virtual void AccSurge_Asurge(AssessmentType assessment, EnumDesignLoadScenario loadscenario)
        {
            double Acc = 0;
            // The formula also returns the fps coefficient through its out argument, which is
            // stored below in FpSurgeAcceleration.
            this.Asurge.Update(AccelerationFormula_Oct2011.CalcAccSurge_Asurge(assessment, loadscenario, VesselInformation.RuleLength.Value,
                this.A0.Value, this.Ft.Value, out Acc));

            if (this.Asurge.RuleReferenceSection == null)
            {
                this.Asurge.Update(this.FpSurgeAcceleration, "1-4-3/Symbols", "");
                this.Asurge.Update(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                this.Asurge.Update(this.A0, "1-4-3/Symbols", "");
            }

            this.FpSurgeAcceleration.Update(Acc);
            CsrsFrameworkHelper.Log(string.Format("\r\nSurge Acceleration-> AssessmentType:{0}, DesignLoadScenario:{1}, RuleLength:{2}, A0:{3}, Ft:{4}, Asurge:{5}",
                assessment, loadscenario, VesselInformation.RuleLength.Value, this.A0.Value, this.Ft.Value, this.Asurge.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        /// <summary>
        /// Calculation of sway acceleration
        /// </summary>
        /// <param name="assessment">AssessmentType</param>
        /// <param name="loadscenario">DesignLoadScenario</param>
        public virtual void AccSway_Asway(AssessmentType assessment, EnumDesignLoadScenario loadscenario)
        {
            double Acc = 0;
            // Sway passes moulded breadth to its formula, where surge and heave pass rule length.
            this.Asway.Update(AccelerationFormula_Oct2011.CalcAccSway_Asway(assessment, loadscenario, VesselInformation.MouldedBreadth.Value,
                this.A0.Value, this.Ft.Value, out Acc));
            this.FpSwayAcceleration.Update(Acc);
            if (this.Asway.RuleReferenceSection == null)
            {
                this.Asway.Update(this.FpSwayAcceleration, "1-4-3/Symbols", "");
                this.Asway.Update(this.A0, "1-4-3/Symbols", "");
                this.Asway.Update(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-4-6/Symbols", "");
            }
            CsrsFrameworkHelper.Log(string.Format("\r\nSway Acceleration-> AssessmentType:{0}, DesignLoadScenario:{1}, RuleLength:{2}, A0:{3}, Ft:{4}, Asway:{5}",
                assessment, loadscenario, VesselInformation.RuleLength.Value, this.A0.Value, this.Ft.Value, this.Asway.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        /// <summary>
        /// Calculation of heave acceleration
        /// </summary>
        /// <param name="assessment">AssessmentType</param>
        /// <param name="loadscenario">DesignLoadScenario</param>
        public virtual void Heave_Aheave(AssessmentType assessment, EnumDesignLoadScenario loadscenario)
        {
            double Acc = 0;
            // Same pattern as surge and sway: a0 and Ft in, fps coefficient out, stored before the
            // references are attached.
            this.Aheave.Update(AccelerationFormula_Oct2011.CalcAccHeave_Aheave(assessment, loadscenario, VesselInformation.RuleLength.Value,
                this.A0.Value, this.Ft.Value, out Acc));
            this.FpHeaveAcceleration.Update(Acc);
            if (this.Aheave.RuleReferenceSection == null)
            {
                this.Aheave.Update(this.FpHeaveAcceleration, "1-4-3/Symbols", "");
                this.Aheave.Update(this.A0, "1-4-3/Symbols", "");
                this.Aheave.Update(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
            }
            CsrsFrameworkHelper.Log(string.Format("\r\nHeave Acceleration->AssessmentType:{0}, DesignLoadScenario:{1}, RuleLength:{2}, A0:{3}, Ft:{4}, Aheave:{5}",
                      assessment, loadscenario, VesselInformation.RuleLength.Value, this.A0.Value, this.Ft.Value, this.Aheave.Value), EnumCategory.Logic, EnumPriority.Low);

        }

        /// <summary>
        /// Calculation of Ft
        /// </summary>
        /// <param name="tlc">current Tlc</param>
        public void FtCalc(double tlc)
        {
            // Ft's inputs are cleared and re-added on every call, unlike the guarded attributes,
            // so they always show this load set's tlc rather than the first one's.
            this.Ft.Update(AccelerationFormula_Oct2011.CalcFt(tlc, VesselInformation.ScantlingDraught.Value));
            if (this.Ft.RuleReferenceSection != null)
            {

                this.Ft.RuleReferenceSection.Clear();

            }

            // tlc is wrapped in a new labelled attribute so the recorded input shows the draught
            // used for this call.
            this.Ft.Update(new DataAttribute<double>(tlc, "Midship draught for loading condition, TLC", "m"), "1-1-4/Table 2", "");
            this.Ft.Update(VesselInformation.ScantlingDraught, "1-1-4/Table 2", "");
            CsrsFrameworkHelper.Log(string.Format("\r\nFt Calculation-> Tlc:{0}, Scantling Draught:{1}, Ft:{2}",
                tlc, VesselInformation.ScantlingDraught.Value, this.Ft.Value), EnumCategory.Logic, EnumPriority.Low);

        }

        /// <summary>
        /// Calculation of FpRollAcceleration
        /// </summary>
        /// <param name="assessmentType">AssessmentType</param>
        /// <param name="loadScenario">DesignLoadScenario</param>
        public virtual void Fp_RollAcceleration(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario)
        {
            // Reads Ft, so FtCalc must run first.
            this.FpRollAcc.Update(AccelerationFormula_Oct2011.Fp_RollAcceleration(assessmentType, this.Ft.Value,
                loadScenario, VesselInformation.MouldedBreadth.Value));
        }

        /// <summary>
        /// Calculation of R
        /// </summary>
        /// <param name="tlc">current Tlc</param>
        public virtual void RCalc(double tlc)
        {
            // R gets the same clear-and-rebuild treatment as Ft because one of its recorded inputs
            // is the current tlc.
            this.R.Update(AccelerationFormula_Oct2011.CalcR(VesselInformation.MouldedDepth.Value, tlc));
            if (this.R.RuleReferenceSection != null)
            {

                this.R.RuleReferenceSection.Clear();

            }

            this.R.Update(new DataAttribute<double>(tlc, "Midship draught at considered loading condition,Tlc", "m"), "1-4-3/Symbols", "");
            this.R.Update(new DataAttribute<double>(VesselInformation.MouldedDepth.Value, "Moulded depth of ship", "m"), "1-4-3/Symbols", "");
            CsrsFrameworkHelper.Log(string.Format("\r\nVertical coordinate of the ship rotation centre-> Moulded Depth:{0}, tlc:{1}, R:{2}",
                VesselInformation.MouldedDepth.Value, tlc, this.R.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        /// <summary>
        /// Calculation of Tphi
        /// </summary>
        public void PitchPeriod_Tphi()
        {
            double Lamdaphi = 0;
            // The pitch period formula also returns the wavelength through its out argument.
            this.Tphi.Update(AccelerationFormula_Oct2011.CalcPitchPeriod_Tphi(this.Ft.Value, VesselInformation.RuleLength.Value, out Lamdaphi));
            this.LamdaPhi.Update(Lamdaphi);
            if (this.Tphi.RuleReferenceSection == null)
            {
                this.Tphi.Update(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                this.Tphi.Update(this.LamdaPhi, "1-4-3/2.1.2", "");
                // LamdaPhi's inputs are attached inside Tphi's guard, so they are added only while
                // Tphi has no references.
                this.LamdaPhi.Update(this.Ft, "1-4-3/Symbols", "");
                this.LamdaPhi.Update(VesselInformation.RuleLength, "1-1-4/Table 2", "");
            }
            CsrsFrameworkHelper.Log(string.Format("\r\nPitch Period-> RuleLength:{0}, Ft:{1}, Tphi:{2}",
                VesselInformation.RuleLength.Value, this.Ft.Value, this.Tphi.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        /// <summary>
        /// Calculation of Pitch acceleration
        /// </summary>
        /// <param name="assessmentType">AssessmentType</param>
        /// <param name="loadScenario">DesignLoadScenario</param>
        public virtual void CalcAccPitch_Apitch(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario)
        {
            double aPhi = 0;
            double fpPitchAcceleration = 0;
            // Needs Tphi and Ft from earlier steps; aPhi and the fps coefficient come back through
            // out arguments and are stored just below.
            this.Apitch.Update(AccelerationFormula_Oct2011.CalcAccPitch_Apitch(assessmentType, loadScenario, VesselInformation.RuleLength.Value,
                this.Tphi.Value, this.Ft.Value, out aPhi, out fpPitchAcceleration));

            this.APhi.Update(aPhi);
            this.FpPitchAcceleration.Update(fpPitchAcceleration);

            if (this.Apitch.RuleReferenceSection == null)
            {
                this.Apitch.Update(this.FpPitchAcceleration, "1-4-3/Symbols", "");
                this.Apitch.Update(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                this.Apitch.Update(VesselInformation.RuleLength, "1-1-4/Table 2", "");
                this.Apitch.Update(this.Phi, "1-4-3/2.1.2", "");
                this.Apitch.Update(this.Tphi, "1-4-3/2.1.2", "");
            }

            CsrsFrameworkHelper.Log(string.Format("\r\nPitch Acceleration-> AssessmentType:{0}, DesignLoadScenario:{1}, RuleLength:{2}, Phi:{3}, Ft:{4}, Apitch:{5}",
                assessmentType, loadScenario, VesselInformation.RuleLength.Value, this.Tphi.Value, this.Ft.Value, this.Apitch.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        public void LongAccPitch_Apitchx(Point3D cog)
        {
            // Needs Apitch and R from earlier in the sequence, and uses only the COG's Z
            // coordinate.
            this.ApitchX.Update(AccelerationFormula_Oct2011.CalcLongAccPitch_Apitchx(this.Apitch.Value, cog.Z.Value, this.R.Value));
            CsrsFrameworkHelper.Log(string.Format("\r\nLongitudinal Pitch Acceleration-> cogz:{0}, R:{1}, Apitch:{2}, ApitchX:{3}",
                cog.Z.Value, this.R.Value, this.Apitch.Value, this.ApitchX.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        public void VertAccPitch_Apitchz(Point3D cog)
        {
            // Uses the COG's X_AE coordinate, not X, together with rule length and Apitch.
            this.ApitchZ.Update(AccelerationFormula_Oct2011.CalcVertAccPitch_Apitchz(this.Apitch.Value, cog.X_AE.Value, VesselInformation.RuleLength.Value));
            CsrsFrameworkHelper.Log(string.Format("\r\nVertical Acceleration Pitch-> cogx:{0}, R:{1}, Apitch:{2}, ApitchZ:{3}", cog.X_AE.Value,
                VesselInformation.RuleLength.Value, this.Apitch.Value, this.ApitchZ.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        /// <summary>
        /// Calculation of Roll period Ttheta
        /// </summary>
        /// <param name="loadCondition">Load Condition</param>
        public void RollPeroid_Ttheta(EnumLoadingCondition loadCondition)
        {
            double rollRadius = 0;
            double metacentricHeight = 0;
            // The ship type comes from the application context, not from the vessel particulars;
            // kr and GM come back through out arguments.
            this.Ttheta.Update(AccelerationFormula_Oct2011.CalcRollPeroid_Ttheta(loadCondition, Csrs.Common.AppContext.Instance.RuleEngineShipType,
                VesselInformation.MouldedBreadth.Value, out rollRadius, out metacentricHeight));

            this.Kr.Update(rollRadius);
            this.Gm.Update(metacentricHeight);

            if (this.Ttheta.RuleReferenceSection == null)
            {

                // Kr and Gm get their breadth input only when they have none, and only inside
                // Ttheta's own guard.
                if (this.Kr.RuleReferenceSection == null)
                {
                    this.Kr.Update(new DataAttribute<double>(VesselInformation.MouldedBreadth.Value, "Moulded breadth, B", "m"), "1-1-4/Table 2", "");
                }
                if (this.Gm.RuleReferenceSection == null)
                {
                    this.Gm.Update(new DataAttribute<double>(VesselInformation.MouldedBreadth.Value, "Moulded breadth, B", "m"), "1-1-4/Table 2", "");
                }
                this.Ttheta.Update(this.Kr, "1-4-3/2.1.1", "");
                this.Ttheta.Update(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                this.Ttheta.Update(this.Gm, "1-4-3/2.1.1", "");
            }
            CsrsFrameworkHelper.Log(string.Format("\r\nRoll Period Ttheta Acc-> Loading Condition:{0}, Moulded Breadth:{1}, Ttheta:{2}",
                loadCondition, VesselInformation.MouldedBreadth.Value, this.Ttheta.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        /// <summary>
        /// Calculation of Roll Angle
        /// </summary>
        public void RollAngle_ThetaCalc()
        {
            // Needs Ttheta, FpRollAcc and Fbk, so RollPeroid_Ttheta, Fp_RollAcceleration and
            // FbkCalc must run before it.
            this.Theta.Update(AccelerationFormula_Oct2011.CalcRollAngle_Theta(this.Ttheta.Value, this.FpRollAcc.Value,
                this.Fbk.Value, VesselInformation.MouldedBreadth.Value));

            if (this.Theta.RuleReferenceSection == null)
            {
                this.Theta.Update(this.Ttheta, "1-4-3/2.1.1", "");
                // FpRollAcc is recorded as a new value-only copy labelled fps, not as the
                // attribute itself.
                this.Theta.Update(new DataAttribute<double>(this.FpRollAcc.Value, "Coefficient, fps", "-"), "1-4-3/ 2.1.1", "");
                this.Theta.Update(this.Fbk, "1-4-3/2.1.1", "");
                this.Theta.Update(new DataAttribute<double>(VesselInformation.MouldedBreadth.Value, "Moulded breadth, B", "m"), "1-1-4/Table 2", "");
            }
            CsrsFrameworkHelper.Log(string.Format("\r\nRoll Angle theta Acc-> tTheta:{0}, fp:{1}, fbk:{2}, b:{3}", this.Ttheta.Value,
                this.FpRollAcc.Value, this.Fbk.Value, VesselInformation.MouldedBreadth.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        /// <summary>
        /// Calculation of AccRoll
        /// </summary>
        /// <param name="assessmentType">AssessmentType</param>
        /// <param name="loadScenario">DesignLoadScenario</param>
        public void AccRoll_Aroll(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario)
        {
            // The roll angle is recomputed here with a coefficient of 1 in place of FpRollAcc,
            // unlike Theta, and this angle is what the roll acceleration formula receives;
            // FpRollAcc is passed to it separately.
            double fg = 1;
            double AccRoll = AccelerationFormula_Oct2011.CalcRollAngle_Theta(this.Ttheta.Value, fg, this.Fbk.Value, VesselInformation.MouldedBreadth.Value);
            this.Aroll.Update(AccelerationFormula_Oct2011.CalcAccRoll_Aroll(assessmentType, loadScenario, this.Ttheta.Value, AccRoll,
                this.Fbk.Value, this.FpRollAcc.Value, VesselInformation.MouldedBreadth.Value, this.Ft.Value));

            if (this.Aroll.RuleReferenceSection == null)
            {
                // The fps input is recorded only for Global assessments.
                if (assessmentType == AssessmentType.Global)
                {
                    this.Aroll.Update(new DataAttribute<double>(this.FpRollAcc.Value, "Coefficient, fps", "-"), "1-4-3/Symbols", "");
                }
                this.Aroll.Update(this.Theta, "1-4-3/2.1.1", "");

                this.Aroll.Update(this.Ttheta, "1-4-3/2.1.1", "");
            }

            CsrsFrameworkHelper.Log(string.Format("\r\nRoll Acceleration-> AssessmentType:{0}, LoadScenario:{1}, Ttheta:{2}, Fbk:{3}, MouldedBreadth:{4}," +
                " Ft:{5}, AccRoll:{6}, Theta:{7}, FpRollAcc:{8}", assessmentType, loadScenario, this.Ttheta.Value, this.Fbk.Value,
                VesselInformation.MouldedBreadth.Value, this.Ft.Value, this.Aroll.Value,
                this.Theta.Value, this.FpRollAcc.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        public void TransAccRoll_Arolly(Point3D cog)
        {
            // Uses Aroll, R and the COG's Z coordinate.
            this.ArollY.Update(AccelerationFormula_Oct2011.CalcTransAccRoll_Arolly(this.Aroll.Value, cog.Z.Value, this.R.Value));

            CsrsFrameworkHelper.Log(string.Format("\r\nTransverse acceleration Roll-> Aroll:{0}, Cogz:{1}, R:{2}, ArollY:{3}", this.Aroll.Value,
                cog.Z.Value, this.R.Value, this.ArollY.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        public void VertAccRoll_Arollz(Point3D cog)
        {
            // Uses Aroll and only the COG's Y coordinate.
            this.ArollZ.Update(AccelerationFormula_Oct2011.CalcVertAccRoll_Arollz(this.Aroll.Value, cog.Y.Value));

            CsrsFrameworkHelper.Log(string.Format("\r\nVertical acceleration Roll-> Aroll:{0}, Cogy:{1}, ArollZ:{2}", this.Aroll.Value,
                cog.Y.Value, this.ArollZ.Value), EnumCategory.Logic, EnumPriority.Low);
        }

        /// <summary>
        /// Builds the acceleration at the COG for one load case: the lists are rebuilt, then Ax, Ay
        /// and Az run in turn, each overwriting its three combination factors. Their results land
        /// in a fresh point that replaces AccCOG, whose X_AE is not set here. frameDistaceX and l
        /// go unchanged to the factor lookups.
        /// </summary>
        public void AccAtCOGCalc(AssessmentType assessment, EnumLoadCase loadCase, LoadCombinationFactor lcf, double frameDistaceX, double l)
        {
            Point3D cogTmp = new Point3D();
            // Rebuilt on each call, so the membership tests always see the cases defined in
            // InitalizeEnumLoadCaseList.
            this.InitalizeEnumLoadCaseList();
            cogTmp.X.Update(this.Ax(assessment, loadCase, lcf, frameDistaceX, l));
            cogTmp.Y.Update(this.Ay(assessment, loadCase, lcf, frameDistaceX, l));
            cogTmp.Z.Update(this.Az(assessment, loadCase, lcf, frameDistaceX, l));
            // Replaced in one assignment, so a reader of AccCOG sees the previous point until all
            // three components are computed.
            this.AccCOG = cogTmp;
        }
        #endregion


        #endregion
        #endregion

        /// <summary>The full (scantling) draught T_SC the pressure rules take, m.</summary>
        public double GetFullDraft()
        {
            // Reads the scantling draught through PrincipleParticularsModel.Instance, not through
            // the container Root that VesselInformation uses.
            return PrincipleParticularsModel.Instance.ScantlingDraught.Value;
        }
    }

}
