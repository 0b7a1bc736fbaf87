using System;
using Singletons;

namespace Csrs.RuleEngine
{
    public partial class PlaneBulkheadFormula_feb2013
    {

        /// <summary>
        /// This FUNCTION calculates height of the opening
        /// </summary>
        /// <param name="hstf"></param>
        /// <param name="tp"></param>
        /// <param name="phiw"></param>
        /// <returns></returns>
        public double Dshr(double hstf, double tp, double phiw)
        {
            double d = 0;
            // Angles above 90 are clamped to 90, so the sine reaches at most 1 and d at most
            // hstf+tp; the angle is in degrees before conversion to radians.
            phiw = Math.Min(phiw, 90);
            d = (hstf + tp) * Math.Sin(StaticHolder0512.toRadian(phiw));
            return d;

        }
    }

}
