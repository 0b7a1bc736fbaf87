using System.Collections.Generic;
using App.Singletons;

namespace Csrs.Common
{
    public partial class UnitLabels
    {
        /// <summary>
        /// Checks if unit parameter is in the dictionary, if it is, sets the label to the scripted value
        /// Does nothing if unit parameter is not in the dictionary and returns false
        /// </summary>
        /// <param name="unit">Unit parameter that you want to script</param>
        /// <param name="label">Label returned</param>
        /// <returns>True if unit was found in the dictionary Unit_Scripts and its label was built, otherwise False</returns>
        public static bool TryGetUnitLabel(string unit, out object label)
        {
            // The out parameter must be set on every path, so it starts as null and stays null
            // whenever false is returned.
            label = null;
            string units;
            // A null unit makes TryGetValue throw ArgumentNullException, so callers must pass a
            // non-null code.
            if (!Unit_Scripts.TryGetValue(unit, out units))
            {
                return false;
            }
            // Finding the unit is not enough, since the label building step can still fail and
            // that failure is also reported as false.
            if (!SingletonHolder0502.TryBuildScriptedLabel(units, out label))
            {
                return false;
            }
            return true;
        }
    }
}
