using System;

namespace Csrs.RuleEngine
{
    public partial class PlaneBulkheadFormula_feb2013
    {

        public PlaneBulkheadFormula_feb2013()
        { }

        /// <summary>
        /// This FUNCTION calculates minimum thickness for the PLANE BULKHEAD PLATING (PBP) $
        /// </summary>
        #region Main Plane Bulkhead

        public double ThicknessLateralPressure(double alphaP, double s, double p, double si, double ca, double reh)
        {
            double Thick = 0;
            // The pressure sign is dropped so suction and pressure size the plate alike. Any zero
            // in si, ca or reh gives infinity. Example: alphaP=1, s=800, p=100, si*ca*reh=235
            // gives 0.0158*800*0.652 = 8.24.
            Thick = 0.0158 * alphaP * s * Math.Sqrt(Math.Abs(p) / (si * ca * reh));
            return Thick;
        }

        /// <summary>
        /// This FUNCTION calculates minimum thickness, T_slh
        /// </summary>
        /// <param name="alphaP"></param>
        /// <param name="s"></param>
        /// <param name="pSlh">minimum sloshing pressure</param>
        /// <param name="ca"></param>
        /// <param name="reh"></param>
        /// <returns name="double"></returns>
        public double ThicknessSloshingPressure(double alphaP, double s, double pSlh, double ca, double reh)
        {
            double Thick = 0;
            // The same as the lateral formula but with no si factor in the denominator.
            Thick = 0.0158 * alphaP * s * Math.Sqrt(Math.Abs(pSlh) / (ca * reh));
            return Thick;
        }

        /// <summary>
        /// This FUNCTION calculates the minimum thickness of the wing tank outboard / longitudinal
        /// plane bhd tight/ non-tight bhd plating for grab load (GRL)
        /// </summary>
        #region WingTank Bulkhead

        public double ThicknessGrabLoad(double massUnladenGrab, double s, double k)
        {

            double thick = 0;
            // 42 is added to the unladen grab mass before scaling; s*k is divided by 1000 so s is
            // taken in millimetres. Example: mass 20, s=800, k=1 gives 0.28*62*0.894 = 15.5.
            thick = 0.28 * (massUnladenGrab + 42) * Math.Sqrt(s * k / 1000.0);

            return thick;
        }

        #endregion

        /// <summary>
        /// This FUNCTION calculates correction factors, alphaP
        /// </summary>
        /// <param name="s"></param>
        /// <param name="lepp">Length in accoradance to IACS rules and Shall not be taken less than 85% of the distance measured between perpendiculars </param>
        /// <returns></returns>
        public double AlphaP(double s, double lepp)
        {
            double alp = 0;
            if (lepp != 0)
            {
                // Capped at 1, so alphaP never increases the thickness beyond the base formula. A
                // lepp of zero skips the formula and returns 0, which then zeroes every thickness
                // that uses alphaP.
                alp = Math.Min(1, 1.2 - (s / (2100 * lepp)));
            }

            return alp;
        }

        /// <summary>
        /// This FUNCTION calculates correction factors, Ca
        /// </summary>
        /// <param name="beta"></param>
        /// <param name="caMax"></param>
        /// <returns></returns>
        public double Ca(double beta, double caMax)
        {
            double ca = 0;
            // Ca is beta, capped at caMax.
            ca = Math.Min(beta, caMax);
            return ca;

        }

        /// <summary>
        /// This FUNCTION calculates minimum of the section modulus of a stiffener based on Zl_max and Zl_avg
        /// </summary>
        public double CalcSectModStiffener(double zl_max, double zl_avg)
        {
            double zl = 0;
            // The required modulus is at least the average and at least 90% of the maximum.
            // Example: max 500, avg 420 gives 450.
            zl = Math.Max(0.9 * zl_max, zl_avg);
            return zl;
        }

        /// <summary>
        /// Calculates net web thickness of horizontal stringer
        /// </summary>
        /// <param name="fshr"></param>
        /// <param name="p"></param>
        /// <param name="s"></param>
        /// <param name="lshr"></param>
        /// <param name="dshr"></param>
        /// <param name="si"></param>
        /// <param name="ct"></param>
        /// <param name="taueH"></param>
        /// <returns></returns>
        public double NetWebThicknesstw(double fshr, double p, double s, double lshr, double dshr, double si, double ct, double taueH)
        {
            double tw = 0;
            // dshr comes from Dshr; an angle of 0 there gives dshr=0 and an infinite thickness
            // here.
            tw = fshr * Math.Abs(p) * s * lshr / (dshr * si * ct * taueH);
            return tw;

        }

        /// <summary>
        /// Calculates net section modulus, z
        /// </summary>
        /// <param name="p"></param>
        /// <param name="s"></param>
        /// <param name="lbdg"></param>
        /// <param name="fbdg"></param>
        /// <param name="si"></param>
        /// <param name="cs"></param>
        /// <param name="reh"></param>
        /// <returns></returns>
        public double SectionModulusZ(double p, double s, double lbdg, double fbdg, double si, double cs, double reh)
        {
            double z = 0;
            // Scales with the square of the bending span, so doubling lbdg needs four times the
            // modulus.
            z = Math.Abs(p) * s * Math.Pow(lbdg, 2) / (fbdg * si * cs * reh);
            return z;
        }


        /// <summary>
        /// This FUNCTION calculate the design bending moment for sloshing
        /// 'M = Bending moment
        /// </summary>
        public double DesignBendingMoment(double c, double p, double shs, double lbdg_hs)
        {
            double m = 0;
            m = c * Math.Abs(p) * shs * (Math.Pow(lbdg_hs, 2));

            return m;

        }

        /// <summary>
        /// This FUNCTION calculates firmly supported section modulus for the stiffener against sloshing pressure only from
        /// strength Calcuations of bulkhead (BLK)
        /// </summary>
        /// <param name="M"></param>
        /// <param name="c_spr"></param>
        /// <param name="reh"></param>
        /// <returns></returns>
        public double SectionModulusZSloshPress(double M, double c_spr, double reh)
        {
            double zb = 0;
            // M from DesignBendingMoment is scaled by 850 over c_spr*reh.
            zb = 850 * M / (c_spr * reh);
            return zb;

        }

        /// <summary>
        /// This FUNCTION calculates Shear Force to design the Horizontal Stringer
        /// </summary>
        /// <param name="p"></param>
        /// <param name="shs"></param>
        /// <param name="lshr"></param>
        /// <returns></returns>
        public double DesignShearForceHorzStringer(double p, double shs, double lshr)
        {
            double q = 0;
            q = 0.5 * Math.Abs(p) * shs * lshr;
            return q;
        }

        /// <summary>
        /// This FUNCTION caculated net shear area acc to sec 6.2.2
        /// </summary>
        /// <param name="Q"></param>
        /// <param name="touheh"></param>
        /// <param name="ctpr"></param>
        /// <returns></returns>
        public double CalcNetShearAreaAshrn50(double Q, double touheh, double ctpr)
        {
            // Q is the force from DesignShearForceHorzStringer; touheh is typically TauhEH(reh).
            return 8.5 * Q / (touheh * ctpr);
        }


        /// <summary>
        /// This FUNCTION calculated Net Section Modulus for Horizontal Strigener Middle - EFfictive Span
        /// </summary>
        /// <param name="zn50_ex"></param>
        /// <returns></returns>
        public double NetSectModHorzStringMidEffectiveSpan(double zn50_ex)
        {
            double zmid_exB = 0;
            // The mid-span part of the effective span needs 70% of the end section modulus.
            zmid_exB = 0.7 * zn50_ex;
            return zmid_exB;
        }
        /// <summary>
        /// This FUNCTION calculated Net Shear Area for Horizontal Strigener Middle - EFfictive Span
        /// </summary>
        /// <param name="Ashrn50_ex"></param>
        /// <returns></returns>
        public double NetShearAreaHorzStringMidEffecSpan(double Ashrn50_ex)
        {
            double Ashr_exB = 0;
            // The mid-span part needs 50% of the end shear area.
            Ashr_exB = 0.5 * Ashrn50_ex;
            return Ashr_exB;
        }

        /// <summary>
        /// This FUNCTION calculated Minimum web depth for Horizontal Strigener For WingTanks
        /// </summary>
        /// <param name="lbdg_hs"></param>
        /// <returns></returns>
        public double ReqWebDepthHorzStringerWingTank(double lbdg_hs)
        {
            double h_shrm = 0;
            h_shrm = 0.28 * lbdg_hs;
            return h_shrm;

        }
        /// <summary>
        /// This FUNCTION calculated Minimum web depth for Horizontal Strigener
        /// </summary>
        /// <param name="lbdg_hs"></param>
        /// <returns></returns>
        public double ReqWebDepthHorzStringer(double lbdg_hs)
        {
            double hshrm = 0;
            hshrm = 0.2 * lbdg_hs;
            return hshrm;
        }

        /// <summary>
        /// This FUNCTION calculates the shear stress (Tau EH )
        /// </summary>
        /// <param name="reh"></param>
        /// <returns></returns>
        public double TauhEH(double reh)
        {
            double tau = 0;
            // The von Mises shear yield: reh=235 gives 135.7.
            tau = reh / Math.Sqrt(3);

            return tau;
        }

        /// <summary>
        /// This FUNCTION calculates section modulus,W_SLH_REQ - Hold Formulas
        /// </summary>
        /// <param name="pSlh"></param>
        /// <param name="sTrip"></param>
        /// <param name="h"></param>
        /// <param name="cs"></param>
        /// <param name="reh"></param>
        /// <returns></returns>
        public double RequiredSectionModulus(double pSlh, double sTrip, double h, double cs, double reh)
        {
            double w = 0;
            // Example: pSlh=1, sTrip=2, h=3, cs=1, reh=235 gives 1000*1*2*9/470 = 38.3.
            w = (1000 * pSlh * sTrip * Math.Pow(h, 2)) / (2 * cs * reh);
            return w;
        }

        /// <summary>
        /// This FUNCTION calculates Shear Area, A_SLH_REQ , Hold Formulas
        /// </summary>
        /// <param name="pSlh"></param>
        /// <param name="sTrip"></param>
        /// <param name="h"></param>
        /// <param name="ct"></param>
        /// <param name="tauhEh"></param>
        /// <returns></returns>
        public double RequiredShearArea(double pSlh, double sTrip, double h, double ct, double tauhEh)
        {
            double aw = 0;
            aw = (10 * pSlh * sTrip * h) / (ct * tauhEh);
            return aw;

        }

        /// <summary>
        /// This FUNCTION greatest distance between tripping brackets
        /// </summary>
        /// <param name="bf"></param>
        /// <param name="c"></param>
        /// <param name="afn50"></param>
        /// <param name="awn50"></param>
        /// <param name="reh"></param>
        /// <returns></returns>
        public double DistanceBtwnTrippingBracket(double bf, double c, double afn50, double awn50, double reh)
        {
            double ltripping = 0;
            // The result is never below 3, whatever the section. 235/reh scales to a base yield
            // strength of 235; reh = 235 leaves the root at afn50/(afn50+awn50/3), so afn50=10,
            // awn50=30 gives 0.5.
            ltripping = Math.Max(bf * c * Math.Sqrt(afn50 / (afn50 + awn50 / 3) * (235 / reh)), 3);
            return ltripping;
        }

        /// <summary>
        /// This FUNCTION calculates arm length
        /// </summary>
        public double ArmLength(double b, double St, double t)
        {
            double l = 0;
            // The arm is never less than 0.38*b; St/t above 0.2 makes the root term govern.
            l = Math.Max(0.38 * b, 0.85 * b * Math.Sqrt(St / t))  ;
            return l;
        }

        /// <summary>
        /// This FUNCTION calculates Horizontal Spacing between Stiffeners
        /// </summary>
        public double HorzStiffenerSpacing(double S1, double S2)
        {
            double s = 0;
            // The mean of the spacings on either side of the stiffener.
            s = (S1 + S2) / 2.0;
            return s;
        }

        /// <summary>
        /// This FUNCTION calculates direct stress of Minimum bracket with the longitudinal Girder
        /// </summary>
        public double DirectStressPSMMinBrack(double W2, double Aw)
        {
            double Sigma_desn = 0;
            Sigma_desn = 10 * W2 / Aw;
            return Sigma_desn;
        }

        /// <summary>
        /// This FUNCTION calculates shear stress of Shear connection PSM
        /// </summary>
        public double ShearStressShearConnPSM(double W1, double A1)
        {
            double Tau_desn = 0;
            Tau_desn = 10 * W1 / A1;
            return Tau_desn;
        }

        /// <summary>
        /// Function to calculate leg length(LL1)
        /// </summary>
        /// <param name="f1"></param>
        /// <param name="f2"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public double LegLength1(double f1, double f2, double t)
        {
            double l = 0;
            l = f1 * f2 * t;

            return l;
        }

        /// <summary>
        /// Function to calculate leg length(LL2)
        /// </summary>
        /// <param name="fyd"></param>
        /// <param name="fWeld"></param>
        /// <param name="f2"></param>
        /// <param name="f3"></param>
        /// <param name="t"></param>
        /// <param name="tgap"></param>
        /// <returns></returns>
        public double LegLength2(double fyd, double fWeld, double f2, double f3, double t, double tgap)
        {
            double l = 0;
            l = fyd * fWeld * f2 * f3 * t + tgap;
            return l;
        }

        /// <summary>
        /// Function to calculate FYD
        /// </summary>
        /// <param name="k"></param>
        /// <param name="ReH_Weld"></param>
        /// <returns></returns>
        public double CalcFYd(double k, double ReH_Weld)
        {
            double fyd = 0;
            // The result is never below 0.71. k and ReH_Weld of zero give infinity, which Math.Max
            // passes through. Example: k=1, ReH_Weld=235 gives 1.
            fyd = Math.Max(Math.Pow(1 / k, 0.5) * Math.Pow(235 / ReH_Weld, 0.75), 0.71);
            return fyd;
        }

        /// <summary>
        /// Function to calculate to total load when direct stress check is done CRITERIA-1
        /// </summary>
        /// <param name="P1"></param>
        /// <param name="P2"></param>
        /// <param name="S1"></param>
        /// <param name="S2"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns></returns>
        public double TotalLoad_PSM(double P1, double P2, double S1, double S2, double s1, double s2)
        {
            double w = 0;
            // s1 and s2 are divided by 2000 while S1 and S2 are not, so s1 and s2 are in
            // millimetres and S1 and S2 in metres; the sum is scaled by 10^-3 and halved. Example:
            // P1=P2=100, s1=s2=800, S1=S2=3 gives (100*800*2.6*2)/1000/2 = 208.
            w = ((P1 * s1 * (S1 - (s1 / 2000)) + P2 * s2 * (S2 - (s2 / 2000))) * Math.Pow(10, -3)) / 2;
            return w;
        }

        /// <summary>
        /// Function to calculate total load when check for impact strength is done CRITERIA-2
        /// </summary>
        /// <param name="A1"></param>
        /// <param name="Aw"></param>
        /// <param name="ReH"></param>
        /// <returns></returns>
        public double TotalLoad_PSM_Impact(double A1, double Aw, double ReH)
        {
            double w = 0;
            double ReHd = 0;
            double Peff = 0;
            Peff = ReH;
            // ReHd is the shear yield, ReH/sqrt(3), for the shear area A1, while the web area Aw
            // takes the full ReH.
            ReHd = ReH / Math.Sqrt(3);
            w = (A1 * ReHd + Peff * Aw) / 9;
            return w;
        }

        /// <summary>
        /// Function to calculate CL for both Symmetric and Asymmetric cross sections.
        /// </summary>
        /// <param name="Aw"></param>
        /// <param name="ls"></param>
        /// <returns></returns>
        public double CollarLoadFactorAsymmetricCrossSection(double Aw, double ls)
        {
            double cl_values = 0;
            // Aw of zero gives infinity; the factor grows without limit as Aw shrinks, unlike the
            // symmetric version, which is clamped to between 0.75 and 1.85.
            cl_values = 0.68 + 0.0172 * ls / Aw;
            return cl_values;
        }

        public double CollarLoadFactorSymmetricCrossSection(double Aw)
        {
            double cl_values = 0;
            // The bands join without a jump: at Aw=31 the middle branch gives 1.85-0.0441*17 =
            // 1.1003, near the 1.1 where the next band starts, and 1.1-0.013*27 = 0.749 at Aw=58
            // meets the 0.75 floor. A NaN Aw fails every comparison and gets 0.75.
            if (Aw <= 14)
            {
                cl_values = 1.85;
            }
            else if ((Aw > 14) && (Aw <= 31))
            {
                cl_values = (1.85) - 0.0441 * (Aw - 14);
            }
            else if ((Aw > 31) && (Aw <= 58))
            {
                cl_values = 1.1 - 0.013 * (Aw - 31);
            }
            else
            {
                cl_values = 0.75;
            }
            return cl_values;
        }

        /// <summary>
        /// This FUNCTION calculates Stiffness Coefficient. 
        /// (iACS 7.4.4.2)
        /// (Asymmetric profile is considered)
        /// </summary>
        /// <param name="w"></param>
        public double ShearStiffnessCoeffAsymm(double w)
        {
            double kf = 0;

            kf = 140 / w;

            return kf;
        }

        /// <summary>
        /// funciton to calculate NET SHEAR Connection Area DUE TO FORCES FROM LUG/COLLAR (A1d)
        /// </summary>
        /// <param name="f1"></param>
        /// <param name="lc"></param>
        /// <param name="tc"></param>
        /// <returns></returns>
        public double calculateNetShearConnectionAreaLugCollar(double f1, double lc, double tc)
        {
            double a = 0;
            // 10^-2 turns mm*mm into cm^2, so the lug/collar and web areas add directly in
            // EffectiveNetShearArea.
            a = f1 * lc * tc * Math.Pow(10, -2);
            return a;
        }

         ///<summary>
         ///Function to calculate NET SHEAR Connection Area DUE TO FORCES FROM Web (A1c)
        /// </summary>
         /// <param name="ld"></param>
         /// <param name="tw"></param>
         /// <returns></returns>
        public double calculateNetShearConnectionArea(double ld, double tw)
        {
            double a_1C = 0;
            a_1C = ld * tw * Math.Pow(10, -2);
            return a_1C;
        }

       ///<summary>
       ///Function to calculate Effective Net Shear Area
       /// </summary>
       /// <param name="A1d"></param>
       /// <param name="A1c"></param>
       /// <returns></returns>
        public double EffectiveNetShearArea(double A1d, double A1c)
        {
            double a_1 = 0;
            a_1 = A1d + A1c;
            return a_1;
        }

        /// <summary>
        /// This FUNCTION calculates Panel Aspect Ratio =S'/S2
        /// </summary>
        /// <param name="s"></param>
        /// <param name="S"></param>
        /// <returns></returns>
        public double CalculatePanelAspectRatio(double s, double S)
        {
            double s_by_S2 = 0;
            // s is multiplied by 1000 because S is taken in metres and s in millimetres. Example:
            // s=800, S=2.4 gives 0.333.
            s_by_S2 = s / (1000 * S);
            return s_by_S2;

        }

        /// <summary>
        /// This FUNCTION calculates load of the Minimum Bracket.
        /// (ANNEX-D point 1.1.6.)
        /// </summary>

        public double PSMWebstiffenerLoadCalc(double alphaA, double A1, double Fc, double W, double Aw)
        {
            double W2 = 0;
            // W2 and W1 from ShearWebstiffenerLoadCalc always sum to W for the same inputs, since
            // the two bracketed factors add to 1; change one share only together with the other.
            W2 = W * (1 - alphaA - (A1 / (4 * Fc * Aw + A1)));
            return W2;
        }

        /// <summary>
        /// This FUNCTION calculates load of the Shear Connections
        /// (ANNEX-D point 1.1.8.)
        /// </summary>

        public double ShearWebstiffenerLoadCalc(double alphaA, double A1, double Fc, double W, double Aw)
        {
            double W1 = 0;
            // The ratio A1/(4*Fc*Aw + A1) lies between 0 and 1 for positive areas; with A1 = 0 and
            // Aw = 0 the division gives NaN.
            W1 = W * (alphaA + A1 / (4 * Fc * Aw + A1));
            return W1;
        }

        /// <summary>
        /// This FUNCTION calculates weld factor
        /// </summary>
        /// <param name="siga_wc"></param>
        /// <param name="siga_perm"></param>
        /// <returns></returns>
        public double CalculateWeldFactorPSM(double siga_wc, double siga_perm)
        {
            double fw = 0;
            // The weld factor never drops below 0.38 for direct stress, while CalculateWeldFactor
            // uses a floor of 0.44 for shear; keep both floors in step with the criterion each
            // serves.
            fw = Math.Max(0.6 * siga_wc / siga_perm, 0.38);

            return fw;
        }

        //Criteria-1

        public double CalculateWeldFactor(double tau_wc, double tau_perm)
        {
            double fw = 0;
            // Criterion 1, shear: 0.6 times the ratio of weld to permissible stress, floored at
            // 0.44.
            fw = Math.Max(0.6 * tau_wc / tau_perm, 0.44);

            return fw;
        }

        /// <summary>
        /// This FUNCTION calculates weld factor for Impact strength
        /// </summary>
        /// <param name="W">Total Load</param>
        /// <param name="tau_perm"></param>
        /// <param name="siga_perm"></param>
        /// <param name="A1">Net Shear Area</param>
        /// <param name="Aw">Net Web Area</param>
        /// <returns></returns>
        public double CalcWeldFactor_Impact(double W, double tau_perm, double siga_perm, double A1, double Aw)
        {
            double fw = 0;
            // The constant is the floating-point result of a product near 5.4, kept as written so
            // results match to the last bit; W, A1 and Aw must be in the units the other PSM
            // methods use, and a zero denominator gives infinity or NaN.
            fw = 5.3999999999999995 * W / ((A1 * tau_perm) + (Aw * siga_perm)); //impact strength check Total 
            return fw;
        }
        /// <summary>
        /// This FUNCTION calculates bslh Long
        /// </summary>
        /// <param name="Y1"></param>
        /// <param name="Y2"></param>
        /// <param name="bslh"></param>
        /// <returns></returns>
        public double CalcYL1(double Y1, double Y2, double bslh)
        {
            double Y_L1 = 0;
            // The point moves inboard from Y1 by the smaller of the gap to Y2 and a quarter of
            // bslh, so it never passes Y2.
            Y_L1 = Y1 + Math.Min(Y2 - Y1, 0.25 * bslh);
            return Y_L1;
        }

        /// <summary>
        /// This FUNCTION calculates bslh Trans
        /// </summary>
        /// <param name="Y0"></param>
        /// <param name="Y3"></param>
        /// <param name="bslh"></param>
        /// <returns></returns>
        public double CalcYL2(double Y0, double Y3, double bslh)
        {
            double y_L2 = 0;
            // The mirror of CalcYL1: it moves down from Y0 but never past Y3.
            y_L2 = Y0 - Math.Min(Y0 - Y3, 0.25 * bslh);
            return y_L2;
        }

        /// <summary>
        /// This FUNCTION calculates sloshing pressure for Long BHD Wing Tanks
        /// </summary>
        /// <param name="Pslhmin"></param>
        /// <param name="PslhLng"></param>
        /// <returns></returns>
        public double CalcSlshPrsLong(double Pslhmin, double PslhLng)
        {
            double psm_slh = 0;
            psm_slh = Math.Max(Pslhmin, PslhLng);
            return psm_slh;
        }


        /// <summary>
        /// This FUNCTION calculates sloshing pressure for Transverse OTB
        /// </summary>
        /// <param name="Pslhmin"></param>
        /// <param name="Pslht"></param>
        /// <param name="PslhLng"></param>
        /// <returns></returns>
        public double CalcSlshPrsTransvBHD(double Pslhmin, double Pslht, double PslhLng)
        {
            double psm = 0;
            double psm_press = 0;
            psm_press = Math.Max(Pslhmin, Pslht);
            // The largest of the three pressures; the order of the two Max calls does not change
            // the result.
            psm = Math.Max(psm_press, PslhLng);
            return psm;
        }


        /// <summary>
        /// This FUNCTION calculates y of Longitudinal BHD Outboard
        /// </summary>
        /// <param name="Yout"></param>
        /// <param name="Red_Shear_X1"></param>
        /// <returns></returns>
        public double CalcYOutboard(double Yout, double Red_Shear_X1)
        {
            double YY = 0;
            YY = Yout - Red_Shear_X1;
            return YY;
        }

        /// <summary>
        /// This FUNCTION calculates y of 1 Longitudinal BHD Outboard
        /// </summary>
        /// <param name="Yout"></param>
        /// <param name="Red_Bend_X1"></param>
        /// <returns></returns>
        public double CalcY1Outboard(double Yout, double Red_Bend_X1)
        {
            double YY1 = 0;
            YY1 = Yout - Red_Bend_X1;
            return YY1;
        }
        #endregion
    }

}
