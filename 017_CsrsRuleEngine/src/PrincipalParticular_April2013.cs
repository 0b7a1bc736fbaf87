/*
 * Overrides UnladenGrabMass with the same formula as the base class, using only L and ignoring the
 * class notation.
 */
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public class PrincipalParticular_April2013 : PrincipalParticular
    {
        public override double UnladenGrabMass(double l, EnumClassNotation BCNotation)
        {
         
          return  0.4 + (l / 1000) + (0.000002 * System.Math.Pow(l, 2));
          
        }

    }
}
