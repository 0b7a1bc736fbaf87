namespace Csrs.RuleEngine
{
    using System;
    using System.Collections.Generic;

    using Csrs.Common.CommonEntities.Enumeration;

    /// <summary>
    /// Implements the BendingMoment Information class
    /// </summary>
    public class BendingMomentInfo_April2013 : BendingMomentInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BendingMomentInfo_April2013"/> class.
        /// </summary>
        public BendingMomentInfo_April2013()
        {
            if (this.m_fpCoefficient == null)
            {
                this.m_fpCoefficient = new Dictionary<EnumDesignLoadScenario, double>();
            }
            else
            {
                // Cleared so the FpCalc call below can Add every scenario without hitting a
                // duplicate key.
                this.m_fpCoefficient.Clear();
            }

            // The constructor always fills the coefficients for the open-hatch case, whatever
            // assessment type is used later.
            this.FpCalc(AssessmentType.OpenHatch, this.m_principleParticularsModel.RuleLength.Value);
        }

        public Dictionary<EnumDesignLoadScenario, double> FpCoefficient
        {
            get
            {
                return this.m_fpCoefficient;

            }
            set
            {
                // FpCalc adds into whatever dictionary is assigned here, so a null value makes it
                // throw.
                this.m_fpCoefficient = value;
            }
        }

        /// <summary>
        /// This function is responsible for Calculating the Horizontal Bending Moment.
        /// </summary>
        /// <param name="loadScenario">Load Scenario</param>
        /// <param name="assessmentType">Assessment type</param>
        /// <param name="l">Parameter 'L'</param>
        /// <param name="tlc">Parameter 'tlc'</param>
        /// <param name="cb">Parameter 'cb'</param>
        /// <returns>Horizontal Bending Moment</returns>
        public override double HorizontalWaveBM_Mwh(
            EnumDesignLoadScenario loadScenario, AssessmentType assessmentType, double l, double tlc, double cb)
        {
            double mwh = 0.0;

            // Any other scenario returns 0.0, so a zero result can mean "not applicable" as well
            // as a computed zero.
            if (loadScenario == EnumDesignLoadScenario.Hogging ||
                loadScenario == EnumDesignLoadScenario.Sagging ||
                loadScenario == EnumDesignLoadScenario.Max)
            {
                // The coefficient is computed here from the scenario rather than read from
                // FpCoefficient, so replacing that dictionary does not change this result.
                mwh = HullGirderLoadsFormula_April2013.HorizontalWaveBM_Mwh(
                    assessmentType, 
                    l, 
                    this.Cw.Value,
                    tlc, 
                    cb, 
                    this.Fm.Value, 
                    AccelerationFormula_Oct2011.CalcFps(loadScenario), 
                    this.Ft.Value);
            }

            return mwh;
        }

        public override void FpCalc(AssessmentType assessment, double l)
        {
            // The length argument is used only by the non-open-hatch branch.
            if (assessment == AssessmentType.OpenHatch)
            {
                foreach (EnumDesignLoadScenario e in Enum.GetValues(typeof(EnumDesignLoadScenario)))
                {
                    // DesignLoadScenarioNotSet never gets a coefficient, so looking it up in
                    // FpCoefficient throws KeyNotFoundException.
                    if (e != EnumDesignLoadScenario.DesignLoadScenarioNotSet)
                    {
                        // Dictionary.Add throws on a key that is already present, so FpCalc must
                        // run on an empty dictionary; calling it twice without clearing fails.
                        this.m_fpCoefficient.Add(e, AccelerationFormula_Oct2011.CalcFps(e));
                    }
                }
            }
            else
            {
                foreach (EnumDesignLoadScenario e in Enum.GetValues(typeof(EnumDesignLoadScenario)))
                {
                    if (e != EnumDesignLoadScenario.DesignLoadScenarioNotSet)
                    {
                        // Every scenario gets the same value here, because the coefficient depends
                        // only on span and length, not on the scenario.
                        this.m_fpCoefficient.Add(e, HullGirderLoadsFormula_April2013.PressureFactor(this.Ft.Value, l));
                    }
                }
            }
        }

        /// <summary>
        /// This function is responsible for Calculating the Torsional Bending Moment.
        /// </summary>
        /// <param name="loadScenario">Load Scenario</param>
        /// <param name="assessmentType">Assessment type</param>
        /// <param name="cb">Parameter 'cb'</param>
        /// <param name="l">Parameter 'L'</param>
        /// <param name="x">Parameter 'x'</param>
        /// <param name="b">Parameter 'b'</param>
        /// <param name="d"> Parameter 'd'</param>
        /// <param name="tlc">Parameter 'tlc'</param>
        /// <returns >Torsional Wave Bending Moment.</returns>
        public override double TorsionalWaveBM_Mwt(
            EnumDesignLoadScenario loadScenario, 
            AssessmentType assessmentType, 
            double cb, 
            double l, 
            double x, 
            double b,
            double d, 
            double tlc)
        {
            double mwt = 0.0;

            // Unlike the horizontal moment, Max is not included, so it yields 0.0 here.
            if ((loadScenario == EnumDesignLoadScenario.Hogging) || (loadScenario == EnumDesignLoadScenario.Sagging))
            {
                mwt = HullGirderLoadsFormula_April2013.TorsionalWaveBM_Mwt(
                    assessmentType,
                    AccelerationFormula_Oct2011.CalcFps(loadScenario),
                    this.Ft.Value, 
                    cb, 
                    l, 
                    x, 
                    b, 
                    d,
                    tlc);
            }

            return mwt;
        }
    }
}
