using System;
using Microsoft.Practices.Unity;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using System.Diagnostics;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;
using Csrs.Common;


namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// Class to calculate Stiffener Moduli 
    /// SectionModulus - section Modulus of attached plate flange of stiffener
    /// PlasticSectionModulus - section modulus of stiffener alone
    /// </summary>
    public class StiffenerSectionModulus
    {
        /// <summary>
        /// Each calculation overwrites this field, so all calls on one instance share it.
        /// </summary>
        private StiffenerSectionModulusInfo m_StiffenerSectionModulusInfo;
        /// <summary>
        /// The named Unity registration "StiffenerCalculatorAPI" is the default calculator;
        /// SetStiffCalcReference swaps it and ReSetStiffCalcReference restores it.
        /// </summary>
        private IInternalApplicationInterface m_calculateProperties;

        /// <summary>
        /// Constructor
        /// </summary>
        public StiffenerSectionModulus()
        {
            m_calculateProperties = Composite.GetUnityContainer().Resolve<IInternalApplicationInterface>("StiffenerCalculatorAPI");
        }

        /// <summary>
        /// Section Modulus of attached plate flange
        /// </summary>
        public double SectionModulus
        {
            get; set;
        }

        /// <summary>
        /// Section modulus of stiffener alone
        /// </summary>
        public double PlasticSectionModulus
        {
            get; set;
        }

        /// <summary>
        /// Sets reference of calculator
        /// </summary>
        /// <param name="StiffCalculatorReference">Stiffener calculator reference name</param>
        public void SetStiffCalcReference(string StiffCalculatorReference)
        {
            // A null name leaves the current calculator in place.
            if (StiffCalculatorReference != null)
            {
                m_calculateProperties = Composite.GetUnityContainer().Resolve<IInternalApplicationInterface>(StiffCalculatorReference);
            }
        }

        /// <summary>
        /// Resets Stiffener calculator reference
        /// </summary>
        public void ReSetStiffCalcReference()
        {
            m_calculateProperties = Composite.GetUnityContainer().Resolve<IInternalApplicationInterface>("StiffenerCalculatorAPI");
        }

        /// <summary>
        /// calculate stiffener sectional properties when motion and load application analysis are done
        /// </summary>
        public void CalculateSectionalProperties(int sectionID)
        {

            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            // Passes true here, while the LCB and local scantling methods pass false.
            m_StiffenerSectionModulusInfo = StiffenerUtility.GetStiffenerSectionModulusInfo(sectionID, true, m_calculateProperties);

            double MMrequired = 0.0;

            StiffenerUtility.CalcStiffenerLcbModulus(m_StiffenerSectionModulusInfo, MMrequired);
            stopwatch.Stop();
            CsrsFrameworkHelper.Log(string.Format("Sectional properties calculation execution time - {0}", stopwatch.Elapsed),
                                      EnumCategory.Performance, EnumPriority.Lowest);
        }

        /// <summary>
        /// Calculate Local Scantling Special Properties for LCB - at Midspan and Lower end
        /// </summary>
        /// <param name="currentstiffnr">Stiffener in section</param>
        /// <param name="lsStifnr">Stiffener in LS</param>
        /// <param name="attachedstrake">LS Strake Attached to Stiffener at Lower end</param>
        /// <param name="reh">Resulting reh value</param>
        public void CalcLocalScantlingSP(StiffenerProperty currentstiffnr, LSStiffener lsStifnr,
                                                         StrakeModel attachedstrake, out DataAttribute<double> reh)
        {
            // Assigned first so the out parameter holds a value even when an exception is caught
            // below.
            reh = null;
            // Exceptions are logged and swallowed. Fields of lsStifnr set before the failure keep
            // their new values.
            try
            {
                double sma = lsStifnr.Sma.Value;

                // Resolves the default only when no calculator is set, so a reference chosen with
                // SetStiffCalcReference is kept.
                m_calculateProperties = m_calculateProperties ?? Composite.GetUnityContainer().Resolve<IInternalApplicationInterface>("StiffenerCalculatorAPI");

                // Special case - for Midhold section intermediate calculation will be executed and the calculationmodule API will not be set.
                // This condition ensures API is pulled.
                if (!Composite.IntermediateCalc && m_calculateProperties == null)
                {
                    m_calculateProperties = Composite.GetUnityContainer().Resolve<IInternalApplicationInterface>("StiffenerCalculatorAPI");
                }

                m_StiffenerSectionModulusInfo = StiffenerUtility.GetStiffenerSectionModulusInfo(currentstiffnr.SectionID.Value, false, m_calculateProperties);

                // The first pass uses 80% of the attached plate thickness, e.g. 15 mm becomes 12
                // mm; Tpt_mill stores the same value.
                double[] scantlings = StiffenerUtility.GetStiffenerLocalScantlingProperties(m_StiffenerSectionModulusInfo, currentstiffnr, 0.8 * currentstiffnr.LcbPlateAttached.Thickness.Value, attachedstrake, sma, out reh);

                // Assigning scantling values to LS stiffener Scantling properties
                lsStifnr.Zpt.Value = scantlings[0];
                // Tpt is element 0 minus element 3 of this first pass.
                lsStifnr.Tpt.Value = Convert.ToDouble(scantlings[0] - scantlings[3]);
                lsStifnr.Tpt_mill.Value = 0.8 * currentstiffnr.LcbPlateAttached.Thickness.Value;
                lsStifnr.ZptZpp.Value = scantlings[6];

                //At mid-span
                scantlings = StiffenerUtility.GetStiffenerLocalScantlingProperties(m_StiffenerSectionModulusInfo, currentstiffnr, currentstiffnr.LcbPlateAttached.Thickness.Value, attachedstrake, sma, out reh);
                // The second pass uses the full thickness and replaces reh from the first pass, so
                // reh comes from the mid-span call.
                lsStifnr.Zpm.Value = scantlings[9];
            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log("Stiffener sectional properties calculation failed", ex, EnumCategory.Calculation, EnumPriority.Lowest);
            }
        }

        /// <summary>
        /// Calculate Local Scantling Special Properties for LCB - at Midspan and Lower end
        /// </summary>
        /// <param name="currentstiffnr">Stiffener in section</param>
        /// <param name="lsStifnr">Stiffener in LS</param>
        public double[] CalcLocalScantlingSP(StiffenerProperty currentstiffnr, LSStiffener lsStifnr)
        {
            m_calculateProperties = m_calculateProperties ?? Composite.GetUnityContainer().Resolve<IInternalApplicationInterface>("StiffenerCalculatorAPI");

            // Special case - for Midhold section intermediate calculation will be executed and the calculationmodule API will not be set.
            // This condition ensures API is pulled.
            if (!Composite.IntermediateCalc && m_calculateProperties == null)
            {
                m_calculateProperties = Composite.GetUnityContainer().Resolve<IInternalApplicationInterface>("StiffenerCalculatorAPI");
            }

            m_StiffenerSectionModulusInfo = StiffenerUtility.GetStiffenerSectionModulusInfo(currentstiffnr.SectionID.Value, false, m_calculateProperties);

            // Unlike the other overload, this method does not catch exceptions. The returned array
            // must hold at least 11 entries for indexes 9 and 10.
            double[] scantlings = StiffenerUtility.GetStiffenerLocalScantlingProperties(m_StiffenerSectionModulusInfo, currentstiffnr);

            lsStifnr.Zpm.Value = scantlings[9]; //At mid-span
            lsStifnr.Zpl.Value = scantlings[10]; //At lower end

            return scantlings;
        }

        /// <summary>
        /// Calculates LCB sectional properties at midspan and lower end of stiffener
        /// </summary>
        /// <param name="sectionId">Section ID</param>
        public void CalcLCBSectionalModulusAtMidAndLower(int sectionId)
        {
            try
            {
                // Uses the current calculator as set, without the fallback resolve done in
                // CalcLocalScantlingSP.
                m_StiffenerSectionModulusInfo = StiffenerUtility.GetStiffenerSectionModulusInfo(sectionId, false, m_calculateProperties);

                StiffenerUtility.GetLCBSectionalModulus(m_StiffenerSectionModulusInfo);
            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log("LCB sectional properties calculation failed", ex, EnumCategory.Calculation, EnumPriority.Lowest);
            }
        }

        /// <summary>
        /// Calculates LCB sectional properties at midspan and lower end of stiffener
        /// </summary>
        /// <param name="sectionId">Section ID</param>
        /// <param name="lcb">LCB plte memebr type</param>
        /// <param name="corrosion">corrosion to be used for LCB calculation</param>
        public double CalcLCBSectionalModulus(int sectionId, StrakeMemberTypeModel lcb, double corrosion)
        {
            // Stays 0 when the calculation throws, so a 0 result can also mean failure.
            double lcbSecModulus = 0;
            try
            {
                m_StiffenerSectionModulusInfo = StiffenerUtility.GetStiffenerSectionModulusInfo(sectionId, false, m_calculateProperties);

                lcbSecModulus = StiffenerUtility.CalcStiffenerLcbModulus(m_StiffenerSectionModulusInfo, lcb, corrosion);
            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log("LCB sectional properties calculation failed", ex, EnumCategory.Calculation, EnumPriority.Lowest);
            }

            return lcbSecModulus;
        }
    }
}
