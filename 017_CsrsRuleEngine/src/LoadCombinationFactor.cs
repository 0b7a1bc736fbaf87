/*
 * Computes a load combination factor in two stages: Calculate derives Fxl from a position and a
 * length, and GetLCFValue later combines Fxl with a load case to get the final factor. Calculate
 * must run first, since GetLCFValue reads Fxl.Value.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
   public class LoadCombinationFactor
    {
        #region Variables
        DataAttribute<double> m_fxl;
      
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the LoadCombinationFactor class.
        /// </summary>
        public LoadCombinationFactor()
        {
            m_fxl = new DataAttribute<double>();
        }
        #endregion

        #region Public Properties
        public DataAttribute<double> Fxl { get => m_fxl; set => m_fxl = value; }
        #endregion

        #region Methods
        /// <summary>
        /// Calculates the Fxl factor
        /// </summary>
        /// <param name="lcpX">'lcpX'Datattribute of type double</param>
        /// <param name="l">'l' Datattribute of type double</param>
        public void Calculate(DataAttribute<double> lcpX, DataAttribute<double> l)
        {
            // Overwrites Fxl.Value on each call, so GetLCFValue uses the most recent inputs.
            Fxl.Value = LoadCombinationFactorFormula_Oct2011.ClampedPositionRatio(lcpX.Value, l.Value);

        }

        public double GetLCFValue(AssessmentType assessment, EnumLoadCase loadCase, EnumLCF lcf, double frameDistaceX, double ft, double l)
        {
            double flcValue = 0;
            double flcfFinalValue = 0;
            // The frame distance is passed as a fraction of l, so both must use the same length
            // unit.
            flcValue = LoadCombinationFactorFormula_Oct2011.ComputeLoadPositionFactor(loadCase,  frameDistaceX/l, ft, Fxl.Value);
            // The position factor from the previous step feeds the final factor.
            flcfFinalValue = LoadCombinationFactorFormula_Oct2011.GetLCF(assessment,loadCase, lcf, ft, flcValue);

            return flcfFinalValue;
        }

        #endregion //methods
    }
}
