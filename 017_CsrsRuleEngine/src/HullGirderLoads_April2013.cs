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
            PrincipleParticularsModel ppmodel = PpModel;
            // Only dry load sets get hold and deck cargo loads; other load types leave these
            // values unchanged.
            if (loadSet.LoadType == LoadType.Dry)
            {
                AppliedUniformHoldLoad(ppmodel.LightshipWeight.Value, loadSet.CargoDensity.Value, ppmodel.CTypeVessel.Value,
                    CalcDryHoldDensity(loadSet.VariableLoadFactor), CalcDActWbt(structure.HoldType), structure.HoldGeometry.Equation.Value);
                AppliedUniformDeckCargoLoad(m_bendingMomentInfo.UniformDeckCargoWeight);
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
            cwh = CalcCwh(tlc, m_ppmodel.LengthBetweenPerpendiculars.Value);
            // The sea wave moments must be set before the wave and still water combination and the
            // sum that follows, since each step reads the values left by the one before.
            CalculateSeaWaveBendingMoments(assessmentType, loadScenario, cwh, l);
            m_bendingMomentInfo.CalculateWaveStillWater(l);
            SumWaveStillWaterMoments(X, l);                 
            m_bendingMomentInfo.MlWaveHorizontal.Value = (CalcMwh(this).Value);

            // Add 7.51 - Path 175
            cwh = CalcCwh(tlc, m_ppmodel.LengthBetweenPerpendiculars.Value);
            // Cwh is computed again from the same inputs, so the stored index equals the factor
            // used for Mwh above.
            m_bendingMomentInfo.MlWhindex.Value = cwh;
            m_mlWhref.Value = m_bendingMomentInfo.CalcMlWhref(loadScenario, assessmentType, l, tlc, cb);
        }

        /// <summary>
        /// Calculation of longitudinal bending moments / shear forces at FP method
        /// Path 146 Formula 51.3
        /// </summary>
        public override void FpCalc(AssessmentType assessment, EnumDesignLoadScenario loadScenario, double ft, double l)
        {
            // A standard assessment takes fp from the load scenario alone; any other type derives
            // it from ft and l.
            m_fp.Value = (assessment == AssessmentType.Standard) ? CalcFp(loadScenario) : CalcFp(ft, l);
        }
    }
}
