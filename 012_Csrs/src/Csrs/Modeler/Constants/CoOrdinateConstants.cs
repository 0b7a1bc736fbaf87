/*
 * Holds a composite format string for a Y and Z pair, so string.Format(YZCoOrdinate, 5, 3) gives
 * "Y:5, Z:3".
 */
namespace Csrs.Modeler.Constants
{
    internal class CoOrdinateConstants
    {
        public const string YZCoOrdinate = "Y:{0}, Z:{1}";
    }
}
