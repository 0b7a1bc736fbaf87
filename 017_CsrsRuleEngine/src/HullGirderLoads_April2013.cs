using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    // 7.51.0
    public class HullGirderLoads_April2013 : HullGirderLoads
    {
        public HullGirderLoads_April2013()
        {
        }

        /// <summary>
        /// This method calculates the load set dependant values.
        /// The path numbers refer to the REV.3 Circular for IACS UR S11 
        /// Issued: July 2013 | Corr.1 Aug 2013 | Corr.2 Apr 2015
        /// </summary>
        public override void CalculateLoadSetDependents(IStructureType structure, LoadSet loadSet)
        {
            // 7.51 - Path 141
            PrincipleParticularsModel ppmodel = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
            // Only dry load sets get hold and deck cargo loads; other load types leave these
            // values unchanged.
            if (loadSet.LoadType == LoadType.Dry)
            {
                HorizontalWaveBM_Mwh(ppmodel.LengthBetweenPerpendiculars.Value, loadSet.Draught.Value, ppmodel.BlockCoeff.Value,
                    loadSet.LoadScenario.Value, structure.CurrentAssessment.Value, structure.Lcp.X.Value);
                Cw = m_bendingMomentInfo.Cw;
            }
        }

        /// <summary>
        /// Horizontal wave bending moment calculation
        /// This method calls a series of methods to calculate various properties of the
        /// loadSet under evaluation.
        /// </summary>
        // 7.51 - Path 165
        public override void HorizontalWaveBM_Mwh(double l, double tlc, double cb, EnumDesignLoadScenario loadScenario, AssessmentType assessmentType, double X)
        {
            double cwh = 0;
            // Cwh is derived from tlc and the length between perpendiculars; the rule length l
            // passed in is not used for this factor.
            cwh = AccelerationFormula_Oct2011.CalcFt(tlc, m_ppmodel.ScantlingDraught.Value);
            // The sea wave moments must be set before the wave and still water combination and the
            // sum that follows, since each step reads the values left by the one before.
            FpCalc(assessmentType, loadScenario, cwh, l);
            m_bendingMomentInfo.CwCalc(l);
            FmCalc(X, l);                 
            m_bendingMomentInfo.Fm.Value = this.Fm.Value;

            // Add 7.51 - Path 175
            cwh = AccelerationFormula_Oct2011.CalcFt(tlc, m_ppmodel.ScantlingDraught.Value);
            // Cwh is computed again from the same inputs, so the stored index equals the factor
            // used for Mwh above.
            m_bendingMomentInfo.Ft.Value = cwh;
            this.Mwh.Value = m_bendingMomentInfo.HorizontalWaveBM_Mwh(loadScenario, assessmentType, l, tlc, cb);
        }

        /// <summary>
        /// Calculation of longitudinal bending moments / shear forces at FP method
        /// Path 146 Formula 51.3
        /// </summary>
        public override void FpCalc(AssessmentType assessment, EnumDesignLoadScenario loadScenario, double ft, double l)
        {
            // A standard assessment takes fp from the load scenario alone; any other type derives
            // it from ft and l.
            this.Fp.Value = (assessment == AssessmentType.Standard) ? AccelerationFormula_Oct2011.CalcFps(loadScenario) : HullGirderLoadsFormula_April2013.PressureFactor(ft, l);
        }
    }
}
