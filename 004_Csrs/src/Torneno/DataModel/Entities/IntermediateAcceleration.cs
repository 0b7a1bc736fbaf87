using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The runtime's binary serialization needs every field type (DataAttribute&lt;double&gt; and
    /// Point3D) to be serializable as well, or serializing this record fails.
    /// </summary>
    [Serializable]
    public class IntermediateAcceleration
    {
        #region fields

        private DataAttribute<double> m_fbk;
        private DataAttribute<double> m_a0;
        private DataAttribute<double> m_fps;
        private DataAttribute<double> m_phi;
        private DataAttribute<double> m_asurge;
        private DataAttribute<double> m_asway;
        private DataAttribute<double> m_aheave;
        private DataAttribute<double> m_ft;
        private DataAttribute<double> m_fpRollAcc;
        private DataAttribute<double> m_r;
        private DataAttribute<double> m_tphi;
        private DataAttribute<double> m_apitch;
        private DataAttribute<double> m_apitchX;
        private DataAttribute<double> m_apitchZ;
        private DataAttribute<double> m_ttheta;
        private DataAttribute<double> m_theta;
        private DataAttribute<double> m_aroll;
        private DataAttribute<double> m_arollY;
        private DataAttribute<double> m_arollZ;
        private Point3D m_accCOG;
        private DataAttribute<double> m_aXEnv;
        private DataAttribute<double> m_aYEnv;
        private DataAttribute<double> m_aZEnv;
        private DataAttribute<double> m_cxg;
        private DataAttribute<double> m_cxs;
        private DataAttribute<double> m_cxp;
        private DataAttribute<double> m_cyg;
        private DataAttribute<double> m_cys;
        private DataAttribute<double> m_cyr;
        private DataAttribute<double> m_czh;
        private DataAttribute<double> m_czr;
        private DataAttribute<double> m_czp;
        private DataAttribute<double> m_fpPitchAngle;
        private DataAttribute<double> m__fpSurgeAcceleration;
        private DataAttribute<double> m__aPhi;
        private DataAttribute<double> m__fpPitchAcceleration;
        private DataAttribute<double> m_lamdaPhi;
        private DataAttribute<double> m_fpSwayAcceleration;
        private DataAttribute<double> m_fpHeaveAcceleration;
        private DataAttribute<double> m_kr;
        private DataAttribute<double> m_gm;

        #endregion
        
        #region constructor

        /// <summary>
        /// Every attribute starts at 0.0 with a fixed unit string, and some also get a description.
        /// Clone repeats these same unit and description strings, so a change to one here must be
        /// copied into Clone or the copies will carry different metadata.
        /// </summary>
        public IntermediateAcceleration()
        {
            // initialize the data attributes. These defaults will be used for logging the results for debugging purposes
            // when the defaults have no meaning.

            m_fbk       = new DataAttribute<double>();
            // These attributes are created before the assignments further down because those
            // assignments only set .Value on them. If they were created later or not at all,
            // ApitchX.Value = 0 and the lines like it would throw a NullReferenceException.
            m_apitchX   = new DataAttribute<double>();
            m_apitchZ  = new DataAttribute<double>();
            m_arollY   = new DataAttribute<double>();
            m_arollZ   = new DataAttribute<double>();
            m_aXEnv    = new DataAttribute<double>();
            m_aYEnv   = new DataAttribute<double>();
            m_aZEnv   = new DataAttribute<double>();

            // From here on, attributes are replaced through the property setters with unit-bearing
            // instances. The order does not matter for these, since each one gets a fresh object.
            Kr      = new DataAttribute<double>(0.0, "-");
            Aroll   = new DataAttribute<double>(0.0, "m/s2");
            FpRollAcc = new DataAttribute<double>(0.0, "-");
            Theta   = new DataAttribute<double>(0.0, "deg");
            Phi     = new DataAttribute<double>(0.0, "deg");
            FpPitchAngle = new DataAttribute<double>(0.0, "Coefficient, fp", "-");
            FpSurgeAcceleration = new DataAttribute<double>(0.0, "-");
            FpSwayAcceleration = new DataAttribute<double>(0.0, "-");
            FpHeaveAcceleration = new DataAttribute<double>(0.0, "-");
            FpPitchAcceleration = new DataAttribute<double>(0.0, "-");
            Apitch  = new DataAttribute<double>(0.0, "m/s2");
            Asway = new DataAttribute<double>(0.0, "m/s2");
            Fps = new DataAttribute<double>(0.0, "m/s2");
            Aheave = new DataAttribute<double>(0.0, "m");
            LamdaPhi = new DataAttribute<double>(0.0, "-");
            Ft = new DataAttribute<double>(0.0, "-");
            Gm      = new DataAttribute<double>(0.0, "m");
            Tphi = new DataAttribute<double>(0.0, "s");
            Asurge = new DataAttribute<double>(0.0, "m/s2");
            // This only sets the value, so the instance made above is kept, with no unit and no
            // description.
            ApitchX.Value = 0;
            ApitchZ.Value = 0;
            Ttheta = new DataAttribute<double>(0.0, "s");
            R       = new DataAttribute<double>(0.0, "deg");
            APhi = new DataAttribute<double>(0.0, "m/s2");
            ArollY.Value = 0;
            ArollZ.Value = 0;
            AxEnv.Value = 0;
            AyEnv.Value = 0;
            AzEnv.Value = 0;
            Cxg     = new DataAttribute<double>(0.0, "Load combination factor, Cxg", "m");
            Cxs     = new DataAttribute<double>(0.0, "Load combination factor, Cxs", "m");
            Cxp     = new DataAttribute<double>(0.0, "Load combination factor, Cxp", "m");
            Fbk     = new DataAttribute<double>(0.0, "m");
            A0      = new DataAttribute<double>(0.0, "m");
            Cyg     = new DataAttribute<double>(0.0, "Load combination factor, Cyg", "m");
            Cys     = new DataAttribute<double>(0.0, "Load combination factor, Cys", "m");
            Cyr     = new DataAttribute<double>(0.0, "Load combination factor, Cyr", "m");
            Czh     = new DataAttribute<double>(0.0, "Load combination factor, Czh", "m");
            Czp     = new DataAttribute<double>(0.0, "Load combination factor, Czp", "m");
            Czr     = new DataAttribute<double>(0.0, "Load combination factor, Czr", "m");
            // AccCOG is made with Point3D's own defaults. Clone reads X, Y, Z and W from it, so
            // all four must be non-null when Clone runs.
            AccCOG  = new Point3D();
        }
        #endregion


        #region properties

    /// <summary>
    /// fbk: Fixed point behind bridge plotstation
    /// </summary>
    public DataAttribute<double> Fbk
    {
      // Every setter takes any reference, including null. Clone dereferences every attribute
      // through .Value and throws if one was set to null.
      get { return m_fbk; }
      set { m_fbk = value; }
    }
    /// <summary>
    /// a0: Low frequency acceleration in surge due to gravity 0.259738*roll/(DEG:360/2/pi) + 0.965926*pitch/(DEG:360/2/pi) or 0.259738*(0.9*Rmax)+0.965926*(0.5*Pitchmax)
    /// </summary>
    public DataAttribute<double> A0
    {
      // The formula in the summary is taken as given. This class only stores the result and never
      // computes it.
      get { return m_a0; }
      set { m_a0 = value; }
    }
    /// <summary>
    /// l_fps.l_fp; [m/s/s] Low frequency acceleration in surge
    /// </summary>
    public DataAttribute<double> Fps
    {
      get { return m_fps; }
      set { m_fps = value; }
    }
    /// <summary>
    /// l_phi.l_fp; [deg] Phi angle
    /// </summary>
    public DataAttribute<double> Phi
    {
      get { return m_phi; }
      set { m_phi = value; }
    }
    /// <summary>
    /// l_Asurge.l_fp; [m/s/s] Intermediate acceleration for surge
    /// </summary>
    public DataAttribute<double> Asurge
    {
      get { return m_asurge; }
      set { m_asurge = value; }
    }
    /// <summary>
    /// l_Asway.l_fp; [m/s/s] Intermediate acceleration for sway
    /// </summary>
    public DataAttribute<double> Asway
    {
      get { return m_asway; }
      set { m_asway = value; }
    }
    /// <summary>
    /// l_Aheave.l_fp; Intermediate acceleration for heave
    /// </summary>
    public DataAttribute<double> Aheave
    {
      get { return m_aheave; }
      set { m_aheave = value; }
    }
    /// <summary>
    /// l_Ft.l_fp; Period T of vessel roll motion
    /// </summary>
    public DataAttribute<double> Ft
    {
      get { return m_ft; }
      set { m_ft = value; }
    }
    /// <summary>
    /// l_FpRollAcc.l_fp; Linear response factor for roll-acceleration induced sway motion
    /// </summary>
    public DataAttribute<double> FpRollAcc
    {
      get { return m_fpRollAcc; }
      set { m_fpRollAcc = value; }
    }
    /// <summary>
    /// l_r.l_fp; angular velocity in roll direction
    /// </summary>
    public DataAttribute<double> R
    {
      get { return m_r; }
      set { m_r = value; }
    }
    /// <summary>
    /// l_Tphi.l_fp; [s] vessel roll period in seconds
    /// </summary>
    public DataAttribute<double> Tphi
    {
      get { return m_tphi; }
      set { m_tphi = value; }
    }
    /// <summary>
    /// l_Apitch.l_fp; Pitch-induced Surge Acceleration
    /// </summary>
    public DataAttribute<double> Apitch
    {
      get { return m_apitch; }
      set { m_apitch = value; }
    }
    /// <summary>
    /// l_APitchX.l_fp; Alias used for logging raw pitch acceleration at X.
    /// </summary>
    public DataAttribute<double> ApitchX
    {
      get { return m_apitchX; }
      set { m_apitchX = value; }
    }
    /// <summary>
    /// l_APitchZ.l_fp; Alias used for logging raw pitch acceleration at Z.
    /// </summary>
    public DataAttribute<double> ApitchZ
    {
      get { return m_apitchZ; }
      set { m_apitchZ = value; }
    }
    /// <summary>
    /// l_Ttheta.l_fp
    /// Gravity-induced Acceleration in Surge
    /// Period of pitch determined by the environmental condition
    /// [s] vessel pitch period in seconds
    /// </summary>
    public DataAttribute<double> Ttheta
    {
      get { return m_ttheta; }
      set { m_ttheta = value; }
    }
    /// <summary>
    /// l_theta.l_fp; [deg] Theta angle
    /// </summary>
    public DataAttribute<double> Theta
    {
      get { return m_theta; }
      set { m_theta = value; }
    }
    /// <summary>
    /// l_Aroll.l_fp; Roll acceleration which induce sway
    /// </summary>
    public DataAttribute<double> Aroll
    {
      get { return m_aroll; }
      set { m_aroll = value; }
    }
    /// <summary>
    /// l_ArollY.l_fp; Roll Acceleration, acceleration due to roll at Y position, sway direction.
    /// </summary>   
    public DataAttribute<double> ArollY
    {
      get { return m_arollY; }
      set { m_arollY = value; }
    }
    /// <summary>
    /// l_ArollZ.l_fp; Alias used for logging raw roll-induced acceleration at Z.
    /// </summary>
    public DataAttribute<double> ArollZ
    {
      get { return m_arollZ; }
      set { m_arollZ = value; }
    }

    /// <summary>
    /// X, Y, Z position of centre of gravity
    /// </summary>
    public Point3D AccCOG
    {
      // The instance is returned by reference, so a caller changing its coordinates changes this
      // record. Clone is the way to get an independent copy.
      get { return m_accCOG; }
      set { m_accCOG = value; }
    }
    /// <summary>
    /// [m/s/s] Low frequency acceleration
    /// </summary>
    public DataAttribute<double> AxEnv
    {
      get { return m_aXEnv; }
      set { m_aXEnv = value; }
    }
    /// <summary>
    /// [m/s/s] Low frequency acceleration
    /// </summary>
    public DataAttribute<double> AyEnv
    {
      get { return m_aYEnv; }
      set { m_aYEnv = value; }
    }
    /// <summary>
    /// [m/s/s]= 1.56026*surge/8.184+8.78874*heave/0.3048+1.392262
    /// </summary>
    public DataAttribute<double> AzEnv
    {
      // The summary formula is stored for reference only. The value comes from whoever sets it.
      get { return m_aZEnv; }
      set { m_aZEnv = value; }
    }
    /// <summary>
    /// [m] Combination factor in surge direction in gross position aft
    /// </summary>
    public DataAttribute<double> Cxg
    {
      get { return m_cxg; }
      set { m_cxg = value; }
    }
    /// <summary>
    /// [m] Combination factor in surge direction in Span aft
    /// </summary>
    public DataAttribute<double> Cxs
    {
      get { return m_cxs; }
      set { m_cxs = value; }
    }
    /// <summary>
    /// [m] Combination factor in surge direction in Span Fwd
    /// </summary>
    public DataAttribute<double> Cxp
    {
      get { return m_cxp; }
      set { m_cxp = value; }
    }
    /// <summary>
    /// [m] Combination factor in Sway direction in Gross position FWD
    /// </summary>
    public DataAttribute<double> Cyg
    {
      get { return m_cyg; }
      set { m_cyg = value; }
    }
    /// <summary>
    /// [m] Combination factor in Sway direction in Span FWD
    /// </summary>
    public DataAttribute<double> Cys
    {
      get { return m_cys; }
      set { m_cys = value; }
    }
    /// <summary>
    /// [m] Combination factor in Sway direction in Span AFT
    /// </summary>
    public DataAttribute<double> Cyr
    {
      get { return m_cyr; }
      set { m_cyr = value; }
    }
    /// <summary>
    /// [m] Combination factor in Heave direction in OA pos/Span position
    /// </summary>
    public DataAttribute<double> Czh
    {
      get { return m_czh; }
      set { m_czh = value; }
    }
    /// <summary>
    /// [m] Combination factor in Heave direction in Span aft
    /// </summary>
    public DataAttribute<double> Czr
    {
      get { return m_czr; }
      set { m_czr = value; }
    }
    /// <summary>
    /// [m] Combination factor in Heave direction in Span Fwd
    /// </summary>
    public DataAttribute<double> Czp
    {
      get { return m_czp; }
      set { m_czp = value; }
    }
    /// <summary>
    /// l_FpPitchAngle.l_fp; [-] Pitch angle response factor
    /// </summary>
    public DataAttribute<double> FpPitchAngle
    {
      get { return m_fpPitchAngle; }
      set { m_fpPitchAngle = value; }
    }
    /// <summary>
    /// l_FpSurgeAcceleration.l_fp; [-] Pitch Angle response factor 
    /// </summary>
    public DataAttribute<double> FpSurgeAcceleration
    {
      get { return m__fpSurgeAcceleration; }
      set { m__fpSurgeAcceleration = value; }
    }

    
    /// <summary>
    /// l_APhi.l_fp; Surge Acceleration
    /// </summary>
    public DataAttribute<double> APhi
    {
      get { return m__aPhi; }
      set { m__aPhi = value; }
    }
    /// <summary>
    /// l_FpPitchAcceleration.l_fp; [-] Pitch Acceleration Response Factor
    /// </summary>
    public DataAttribute<double> FpPitchAcceleration
    {
      get { return m__fpPitchAcceleration; }
      set { m__fpPitchAcceleration = value; }
    }
    /// <summary>
    /// l_lamdaPhi.l_fp;	[-] Angle of Attack factor
    /// </summary>
    public DataAttribute<double> LamdaPhi
    {
      get { return m_lamdaPhi; }
      set { m_lamdaPhi = value; }
    }
    /// <summary>
    /// l_FpSwayAcceleration.l_fp; [-] Pitch Angle Response Factor for Sway
    /// </summary>
    public DataAttribute<double> FpSwayAcceleration
    {
      get { return m_fpSwayAcceleration; }
      set { m_fpSwayAcceleration = value; }
    }
    /// <summary>
    /// fp_fp; Heave Response Factor.
    /// </summary>
    public DataAttribute<double> FpHeaveAcceleration
    {
      get { return m_fpHeaveAcceleration; }
      set { m_fpHeaveAcceleration = value; }
    }
    /// <summary>
    /// l_Kr.l_fp; [-] Ship stability factor, r = stability factor
    /// </summary>
    public DataAttribute<double> Kr
    {
      get { return m_kr; }
      set { m_kr = value; }
    }
    /// <summary>
    /// l_GM.l_fp; [m] GM value of vessel or unit (meta center - cog)
    /// </summary>
    public DataAttribute<double> Gm
    {
      get { return m_gm; }
      set { m_gm = value; }
    }

    #endregion

        /// <summary>
        /// This makes a deep copy: every attribute and the centre-of-gravity point are new objects
        /// holding the same numeric values. Later edits to either record therefore never reach the
        /// other. Only .Value is carried over, and units and descriptions are rebuilt from the
        /// literals below.
        /// </summary>
        public IntermediateAcceleration Clone()
        {
            // The constructor runs in full here, so every attribute already exists before it is
            // overwritten. This is why the .Value assignments further down have a target.
            var r = new IntermediateAcceleration();
            // These are created without units, the same as in the constructor, so the clone's
            // unlabelled attributes stay unlabelled.
            r.m_fbk         = new DataAttribute<double>(m_fbk.Value);
            r.m_apitchX    = new DataAttribute<double>(m_apitchX.Value);
            r.m_apitchZ   = new DataAttribute<double>(m_apitchZ.Value);
            r.m_arollY    = new DataAttribute<double>(m_arollY.Value);
            r.m_arollZ   = new DataAttribute<double>(m_arollZ.Value);
            r.m_aXEnv      = new DataAttribute<double>(m_aXEnv.Value);
            r.m_aYEnv      = new DataAttribute<double>(m_aYEnv.Value);
            r.m_aZEnv      = new DataAttribute<double>(m_aZEnv.Value);

            // Each unit string here has to match the one the constructor gives the same property.
            // For example, Aheave is "m" in both places and Fps is "m/s2" in both places.
            r.Kr = new DataAttribute<double>(Kr.Value, "-");
            r.Aroll = new DataAttribute<double>(Aroll.Value, "m/s2");
            r.FpRollAcc = new DataAttribute<double>(FpRollAcc.Value, "-");
            r.Theta = new DataAttribute<double>(Theta.Value, "deg");
            r.Phi = new DataAttribute<double>(Phi.Value, "deg");
            r.FpPitchAngle = new DataAttribute<double>(FpPitchAngle.Value, "Coefficient, fp", "-");
            r.FpSurgeAcceleration = new DataAttribute<double>(FpSurgeAcceleration.Value, "-");
            r.FpSwayAcceleration = new DataAttribute<double>(FpSwayAcceleration.Value, "-");
            r.FpHeaveAcceleration = new DataAttribute<double>(FpHeaveAcceleration.Value, "-");
            r.FpPitchAcceleration = new DataAttribute<double>(FpPitchAcceleration.Value, "-");
            r.Apitch = new DataAttribute<double>(Apitch.Value, "m/s2");
            r.Asway = new DataAttribute<double>(Asway.Value, "m/s2");
            r.Fps = new DataAttribute<double>(Fps.Value, "m/s2");
            r.Aheave = new DataAttribute<double>(Aheave.Value, "m");
            r.LamdaPhi = new DataAttribute<double>(LamdaPhi.Value, "-");
            r.Ft = new DataAttribute<double>(Ft.Value, "-");
            r.Gm = new DataAttribute<double>(Gm.Value, "m");
            r.Tphi = new DataAttribute<double>(Tphi.Value, "s");
            r.Asurge = new DataAttribute<double>(Asurge.Value, "m/s2");
            // This writes into the instance created at the top of this method, so the clone never
            // shares an attribute object with the source.
            r.ApitchX.Value = ApitchX.Value;
            r.ApitchZ.Value = ApitchZ.Value;
            r.Ttheta = new DataAttribute<double>(Ttheta.Value, "s");
            r.R = new DataAttribute<double>(R.Value, "deg");
            r.APhi = new DataAttribute<double>(APhi.Value, "m/s2");
            r.ArollY.Value = ArollY.Value;
            r.ArollZ.Value = ArollZ.Value;
            r.AxEnv.Value = AxEnv.Value;
            r.AyEnv.Value = AyEnv.Value;
            r.AzEnv.Value = AzEnv.Value;
            r.Cxg = new DataAttribute<double>(Cxg.Value, "Load combination factor, Cxg", "m");
            r.Cxs = new DataAttribute<double>(Cxs.Value, "Load combination factor, Cxs", "m");
            r.Cxp = new DataAttribute<double>(Cxp.Value, "Load combination factor, Cxp", "m");
            // This replaces the unit-less Fbk made above with one carrying "m", the same way the
            // constructor ends up for this property.
            r.Fbk = new DataAttribute<double>(Fbk.Value, "m");
            r.A0 = new DataAttribute<double>(A0.Value, "m");
            r.Cyg = new DataAttribute<double>(Cyg.Value, "Load combination factor, Cyg", "m");
            r.Cys = new DataAttribute<double>(Cys.Value, "Load combination factor, Cys", "m");
            r.Cyr = new DataAttribute<double>(Cyr.Value, "Load combination factor, Cyr", "m");
            r.Czh = new DataAttribute<double>(Czh.Value, "Load combination factor, Czh", "m");
            r.Czp = new DataAttribute<double>(Czp.Value, "Load combination factor, Czp", "m");
            r.Czr = new DataAttribute<double>(Czr.Value, "Load combination factor, Czr", "m");
            // A fresh Point3D is used instead of the source's point, so the two records do not
            // share coordinates. Each coordinate is rebuilt from its value only, and any unit or
            // description on the source coordinates is not carried over.
            r.AccCOG = new Point3D();
            r.AccCOG.X = new NDataAttribute<double>(AccCOG.X.Value);
            r.AccCOG.Y = new NDataAttribute<double>(AccCOG.Y.Value);
            r.AccCOG.Z = new NDataAttribute<double>(AccCOG.Z.Value);
            // W is copied along with X, Y and Z. A null W on the source point makes this line
            // throw.
            r.AccCOG.W = new DataAttribute<double>(AccCOG.W.Value);

            // The returned record has no references in common with this one, but it is equal to it
            // in every numeric value.
            return r;
        }

    }
}
