/*
 * Declares the calls an outside program makes to describe a stiffener profile, its plate and its
 * corrosion, and to read computed properties back. Every setter and the calculation return void,
 * so results come back only through out arrays, a returned array or a dictionary.
 */
using Csrs.StiffenerLibrary.Enumerations;
using System.Collections.Generic;

namespace Csrs.StiffenerLibrary
{
    public interface IExternalApplicationInterface
    {
        /// <summary>
        /// flangeBreadthRight and flangeAngle default to 0.0, so callers may leave them out.
        /// </summary>
        void SetProfileInput(StiffenerProfileType type, double webThickness, double webDepth, double flangeBreadth, double flangeThickness, double flangeOverhangFilletRadius, double webFlangeIntersectFilletRadius, double webTopCornerFilletRadius, double angle, double flangeBreadthRight = 0.0, double flangeAngle = 0.0);
        void SetPlateInput(double plateWidth, double plateThickness);
        void SetCorrosionValues(double webCorrosion, double flangeCorrosion, double plateCorrosion);
        void StiffenerOrientation(double angle, bool flangeDirection, bool stiffenerDirection);
        void CalculateStiffenerProperties();
        /// <summary>
        /// outParameters must be assigned by the implementation before it returns, and LPE_SE
        /// defaults to null.
        /// </summary>
        void GetStiffenerProperties(out double[] outParameters, List<double> LPE_SE = null);
        void ClearInputs();
        void GetStiffenerShearCenterProperties(out double[] outShearCenterParameters);
        void InitializePMAStiffener(double webThickness, double webDepth, double flangeBreadth, double flangeThickness, double flangeBreadthRight, double angle = 0.0);
        double[] GetStiffenerPropertiesByDescription(string stiffenerDescription);
        void InitializeMultiStiffener();
        /// <summary>
        /// Unlike SetProfileInput, angle is optional here and defaults to 90.0, and stiffenerRoot
        /// defaults to null.
        /// </summary>
        void AddProfileInputPMAMultiStiffener(StiffenerProfileType type, double webThickness, double webDepth, double flangeBreadth, double flangeThickness, double flangeOverhangFilletRadius, double webFlangeIntersectFilletRadius, double webTopCornerFilletRadius, double FlangeBreadthRight = 0.0, double FlangeAngle = 0.0, double angle = 90.0, bool flangeDirection = false, bool stiffenerDirection = false, double[] stiffenerRoot = null);
        /// <summary>
        /// The values are typed object, so callers must cast each entry they read.
        /// </summary>
        Dictionary<string, object> DimensionPoints();
        void StiffenerWebTopPoint(out double[] webpoints);
    }
}
