using System;

namespace Csrs.Modeler
{
    /// <summary>The input checks of the sketcher's entry points (written from their callers).</summary>
    internal static class CsrsSketcherCustomAttributes
    {
        /// <summary>Refuses a dimension that is zero or negative (moulded breadth, depth ...).</summary>
        internal static void CheckNonNegativeOrZeroInput(double value)
        {
            if (value <= 0)
                throw new ArgumentOutOfRangeException(nameof(value), value, "The value must be greater than zero.");
        }
    }
}
