/*
 * Returns the unladen grab mass for GRAB or GRAB_X notations, stepping with rule length l; any
 * other notation returns 0.
 */
using System.CodeDom.Compiler;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelModule;

namespace Csrs.RuleEngine
{
    public class SymbolsAndDefinitionsFormula_April2013
    {
       

        public SymbolsAndDefinitionsFormula_April2013()
        {

        }

        public static double UnladenGrabMass(double l, EnumClassNotation BCNotation)
        {
            double UnladenGrabMass = 0;

            if ((BCNotation) == EnumClassNotation.GRAB || (BCNotation) == EnumClassNotation.GRAB_X)
            {

                // A length of 250 or more gives 35 and 200 up to 250 gives 30; anything below 200
                // gives 20, while l=220 gives 30.
                if (l >= 250)
                {
                    UnladenGrabMass = 35.0;
                }

                else if (l >= 200 && l < 250)
                {
                    UnladenGrabMass = 30.0;
                }
                else
                {
                    UnladenGrabMass = 20.0;
                }

            }
            return UnladenGrabMass;

        }









    }
}
