using Csrs.StiffenerLibrary.Enumerations;

namespace Csrs.StiffenerLibrary
{
    public interface IInternalApplicationInterface : IExternalApplicationInterface
    {

        void SetPlatePoint(double[] platePoints);

        /// <summary>
        /// This method is used to get the Profile object for rendering
        /// </summary>
        object GetStiffenerProfileForRendering();

        /// <summary>The profile drawn for the screen's work area (the stiffener screen's name for GetStiffenerProfileForRendering).</summary>
        object Work_Area_Canvas { get; }

        /// <summary>The plate a multi-stiffener stands on: its length and width, then its thickness with the surface.</summary>
        void CreatePlateGeometry(double plateLength, double plateWidth);
        void CreateSurfaceGeometry(double plateThickness, bool reversed, bool centerline);

        /// <summary>
        /// stiffnrAngle is nullable, so callers may pass null instead of an angle. stiffenerRoot
        /// defaults to null.
        /// </summary>
        void GetPlateProfilePropertiesByCurveGross(double[] platePoints, double thickness, bool centerlineFlag, double? stiffnrAngle, out double[] properties, double[] stiffenerRoot = null);

        /// <summary>
        /// This matches the gross variant, with an added corrosion argument before centerlineFlag.
        /// </summary>
        void GetPlateProfilePropertiesByCurveNet(double[] platePoints, double thickness, double corrosion, bool centerlineFlag, double? stiffnrAngle, out double[] properties, double[] stiffenerRoot = null);


        /// <summary>
        /// Typed as object so this interface exposes no Eyeshot type. CalcNetSectionalProperties
        /// accepts such an object.
        /// </summary>
        void GetNetSectionalPropertiesEyeshotObject(double[] platePoints, double thickness, double corrosion, bool centerlineFlag, double? stiffnrAngle, out object eyeshotObject);

        void SetStiffenerRootPoint(double[] stiffRootPoint);

        void CalcNetSectionalProperties(object eyeshotObject, out double[] properties, double[] vertices, double[] curveVertices);

        double[] GetwebFlangeArea(double netThickness = 0.0);

        // The forms the net property calculation (005 StiffenerNetPropertyCalculator) calls.
        void SetStiffenerProfileData(StiffenerProfileType type, double webThickness, double webDepth, double flangeBreadth, double flangeThickness, double flangeOverhangFilletRadius, double webFlangeIntersectFilletRadius, double webTopCornerFilletRadius, double angle, double flangeBreadthRight, double flangeAngle);
        void SetCorrosion(double webCorrosion, double flangeCorrosion, double plateCorrosion);
        void SetLinerReduction(double[] reductions);
        void SetBeff(double plateWidth, double plateThickness);
        void Calculate();
        void GetStiffenerResults(ref double[] results, System.Collections.Generic.List<double> LPE_SE);
    }
}
