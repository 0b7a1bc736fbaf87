using System;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModelModule;

namespace Csrs.RuleEngine
{
    //Acceleration - ABS Steel Vessel Rules 1-1-4/7.5 (cl 7.5.2), April/2013 version
    public class Acceleration_April2013 : Acceleration
    {
        public Acceleration_April2013()
            : base()
        {
        }
        //Retrieves the Aroll value as per sct 1-4-3/1.1 (formula is given in sect 1-4-3/2.1)
        //This calculation is implemented as per sct 1-4-3/2.1
        public override void Fp_RollAcceleration(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario)
        {
            // Roll acceleration depends on Ft, so Ft must already be set for this assessment and
            // scenario before this runs.
            Aroll.Value = AccelerationFormula_Apr2013.Fp_RollAcceleration(assessmentType, Ft.Value, loadScenario, VesselInformation.LengthBetweenPerpendiculars.Value);
        }
        //Calculates the value of φ as per Sct 1-4-3/2.1.2
        public override void PhiCalc(AssessmentType assessment, EnumDesignLoadScenario loadscenario)
        {
            // The roll angle must be stored before Phi is computed because the next line reads it
            // back through FpPitchAngle.Value.
            FpPitchAngle.Value = AccelerationFormula_Apr2013.Fp_PitchMotion(assessment, loadscenario, VesselInformation.RuleLength.Value, Ft.Value);
            Phi.Value = AccelerationFormula_Apr2013.CalcPitchAngle_Phi(assessment, loadscenario, VesselInformation.RuleLength.Value, Ft.Value, FpPitchAngle.Value);

            // Calculation steps are attached only while the list is still null, so a repeated call
            // for another assessment or scenario updates Value but keeps the first set of steps
            // instead of duplicating them.
            if (Phi.Formula == null)
            {
                Phi.AddInput(FpPitchAngle, "1-4-3/2.1.2", String.Empty);
                Phi.AddInput(VesselInformation.RuleLength, "1-1-4/Table 2", String.Empty);
                // Gravity is recorded as a fixed 9.81 m/s2 for the calculation trace only; the
                // helper calls do not take it as an input.
                Phi.AddInput(new DataAttribute<double>(9.81, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", String.Empty);
            }
            // Each calculation is logged with its assessment type and scenario so results for
            // different scenarios can be told apart in the log.
            CsrsFrameworkHelper.Log(string.Format("\r\nPhi Calculation-> AssessmentType:{0}, DesignLoadScenario:{1}, Phi:{2}", assessment, loadscenario, Phi.Value), EnumCategory.Info, EnumPriority.Normal);
        }
        //The peak surge acceleration ASURGE (positive forward), in m/s2, is to be taken
        //as the greater of:
        //ASURGE = 0.77(2.4/VLBP + 0.25) - 0.8 + Ft
        //ASURGE = 1.23 - 1.54/VLBP - 0.8 + Ft
        public override void AccSurge_Asurge(AssessmentType assessment, EnumDesignLoadScenario loadscenario)
        {
            double surgeFactor = 0.0;
            // Surge uses RuleLength while roll and sway use ShipLength; keep each length as passed
            // since the helper formulas differ per component.
            Asurge.Value = AccelerationFormula_Apr2013.CalcAccSurge_Asurge(assessment, loadscenario, VesselInformation.RuleLength.Value, A0.Value, Ft.Value, out surgeFactor);
            if (Asurge.Formula == null)
            {
                Asurge.AddInput(FpSurgeAcceleration, "1-4-3/Symbols", String.Empty);
                Asurge.AddInput(new DataAttribute<double>(9.81, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", String.Empty);
                Asurge.AddInput(A0, "1-4-3/Symbols", String.Empty);
            }
            // The surge factor is written after the steps are attached, so on the first call the
            // step refers to the same parameter object that receives the new factor here.
            FpSurgeAcceleration.Value = surgeFactor;
            CsrsFrameworkHelper.Log(string.Format("\r\nSurge Acceleration-> AssessmentType:{0}, DesignLoadScenario:{1}, RuleLength:{2}, A0:{3}, Ft:{4}, Asurge:{5}", assessment, loadscenario, VesselInformation.RuleLength.Value, A0.Value, Ft.Value, Asurge.Value), EnumCategory.Info, EnumPriority.Normal);
        }
        //The peak sway acceleration Asway (positive to port), in m/s2, is to be taken as the
        //greater of:
        //ASWAY = 2.31 + 2.6 B/L - (1.96/BTC - 20) Kmt/ (Gt - Kmt) + Ft
        //ASWAY = 7.67 - 8.56 B/L + 5.38 B/BTC - 2.4 (3B/L + 2L/B - 2.72) KGt/B + Ft
        public override void AccSway_Asway(AssessmentType assessment, EnumDesignLoadScenario loadscenario)
        {
            double swayFactor = 0.0;
            // The log line below prints RuleLength although this call is given ShipLength, so the
            // logged length may not be the one used.
            Asway.Value = AccelerationFormula_Apr2013.CalcAccSway_Asway(assessment, loadscenario, VesselInformation.LengthBetweenPerpendiculars.Value, A0.Value, Ft.Value, out swayFactor);
            FpSwayAcceleration.Value = swayFactor;
            if (Asway.Formula == null)
            {
                Asway.AddInput(FpSwayAcceleration, "1-4-3/Symbols", String.Empty);
                Asway.AddInput(A0, "1-4-3/Symbols", String.Empty);
                Asway.AddInput(new DataAttribute<double>(9.81, "Gravity acceleration, g", "m/s2"), "1-4-6/Symbols", String.Empty);
            }
            CsrsFrameworkHelper.Log(string.Format("\r\nSway Acceleration-> AssessmentType:{0}, DesignLoadScenario:{1}, RuleLength:{2}, A0:{3}, Ft:{4}, Asway:{5}", assessment, loadscenario, VesselInformation.RuleLength.Value, A0.Value, Ft.Value, Asway.Value), EnumCategory.Info, EnumPriority.Normal);
        }
        //The peak heave acceleration AHEAVE (positive up), in m/s2, is to be taken as the
        //greater of:
        //AHEAVE = 0.65(2.4/L + 0.369) ± 1.0 + Ft
        //AHEAVE = 1.92 - 3.0/L ± 1.0 + Ft
        public override void Heave_Aheave(AssessmentType assessment, EnumDesignLoadScenario loadscenario)
        {
            double heaveFactor = 0.0;
            Aheave.Value = AccelerationFormula_Apr2013.CalcAccHeave_Aheave(assessment, loadscenario, VesselInformation.RuleLength.Value, A0.Value, Ft.Value, out heaveFactor);
            FpHeaveAcceleration.Value = heaveFactor;
            if (Aheave.Formula == null)
            {
                Aheave.AddInput(FpHeaveAcceleration, "1-4-3/Symbols", String.Empty);
                Aheave.AddInput(A0, "1-4-3/Symbols", String.Empty);
                Aheave.AddInput(new DataAttribute<double>(9.81, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", String.Empty);
            }
            CsrsFrameworkHelper.Log(string.Format("\r\nHeave Acceleration->AssessmentType:{0}, DesignLoadScenario:{1}, RuleLength:{2}, A0:{3}, Ft:{4}, Aheave:{5}", assessment, loadscenario, VesselInformation.RuleLength.Value, A0.Value, Ft.Value, Aheave.Value), EnumCategory.Info, EnumPriority.Normal);
        }

        //The peak pitch acceleration Apitch (clockwise positive), in rad/s2, is to be taken
        //as the greater of:
        //APITCH = 0.1355ψ(VLBP/LBP)2.5
        //APITCH = 0.93ψ(1.32 – 2.82VLBP/LBP)
        public override void CalcAccPitch_Apitch(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario)
        {
            double pitchFactor = 0.0;
            double Psi = 0.0;
            // Pitch reads the pitch period Tphi, not Phi; PhiCalc fills only Phi, so Tphi has to
            // be set (PitchPeriod_Tphi) before this call.
            Apitch.Value = AccelerationFormula_Apr2013.CalcAccPitch_Apitch(assessmentType, loadScenario, VesselInformation.RuleLength.Value, Tphi.Value, Ft.Value, out pitchFactor, out Psi);
            FpPitchAcceleration.Value = pitchFactor;
            // Psi is produced by the helper and stored here so the Psi calculation step reports
            // the value actually used.
            APhi.Value = Psi;
            if (Apitch.Formula == null)
            {
                // The Phi from PhiCalc is listed as a step even though the value passed to the
                // formula is Tphi.
                Apitch.AddInput(Phi, "1-4-3/2.1.2", String.Empty);
                Apitch.AddInput(APhi, "1-4-3/Symbols", String.Empty);
                Apitch.AddInput(new DataAttribute<double>(9.81, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", String.Empty);
                Apitch.AddInput(VesselInformation.RuleLength, "1-1-4/Table 2", String.Empty);
                Apitch.AddInput(Tphi, "1-4-3/2.1.2", String.Empty);
            }
            CsrsFrameworkHelper.Log(string.Format("\r\nPitch Acceleration-> AssessmentType:{0}, DesignLoadScenario:{1}, RuleLength:{2}, Phi:{3}, Ft:{4}, Apitch:{5}", assessmentType, loadScenario, VesselInformation.RuleLength.Value, Tphi.Value, Ft.Value, Apitch.Value), EnumCategory.Info, EnumPriority.Normal);
        }
    }
}
