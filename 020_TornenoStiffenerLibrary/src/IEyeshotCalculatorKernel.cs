/*
 * Declares geometry helpers for the stiffener calculator. Points go in as flat double arrays or
 * lists of arrays, and heights, breadths, angles and section moduli come back through out
 * parameters.
 */
using System.Collections.Generic;


namespace Csrs.StiffenerLibrary
{
    public interface IEyeshotCalculatorKernel
    {

        void ClearKernelInputs();

        /// <summary>
        /// Makes the calculator's geometry kernel ready before its first use (ModelManager calls it once).
        /// </summary>
        void LoadStiffenerLibraryFile();

        /// <summary>
        /// The out parameters sit among the inputs: height comes before scaleFactor, and bredth
        /// comes last.
        /// </summary>
        void GetFreeBoardHeight(double[] _dckstrkPts, double[] _SSstrkPts, out double height, double scaleFactor, out double bredth);

        void GetBreadthAtTlcdraft(double[] strakepts, out double breadth, double shipbrdth, double tlc);

        void GetAttachedStrakeHorizontalAngle(double[] rootPoint, List<double[]> strakePoints, out double angle);

        bool SetVDCalculationPoint(double[] platePoints);
        bool IsPointInsidePolygon(double y, double z);
        /// <summary>
        /// Both flange section moduli come back together through the two out parameters.
        /// </summary>
        void CalculateLCBSectionModulusBasedOnThickness(double a1, double a2, double b, double d, double e1, double e2, double tw, double tf1, double tf2, double radius, double corrosion, out double Zcg_flange1, out double Zcg_flange2);
        void ClearDictionary();
    }
}
