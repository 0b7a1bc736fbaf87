using Csrs.Modeler.Transverse;

namespace Csrs.Common
{
    /// <summary>
    /// Strake steps of the transverse operations (written from their calls; it lives with the
    /// modeler because it reads the transverse model's seam lines).
    /// </summary>
    internal static class StrakeHelper
    {
        /// <summary>The seam's start then end point, x, y and z of each.</summary>
        internal static double[] GetCoordinateInformation(TxSeamLine seamLine) =>
            new[] { seamLine.StartPoint.X, seamLine.StartPoint.Y, seamLine.StartPoint.Z, seamLine.EndPoint.X, seamLine.EndPoint.Y, seamLine.EndPoint.Z };
    }
}
