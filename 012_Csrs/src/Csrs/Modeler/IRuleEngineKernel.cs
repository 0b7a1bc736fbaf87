using Csrs.DataModel.Entities;
using System.Collections.Generic;

namespace Csrs.Modeler
{
    /// <summary>
    /// Contains the implementation of Algorithmn required for Rule Checker.
    /// </summary>
    public interface IRuleEngineKernel
    {
        /**************/
        /*Used by RCE*/
        /**************/
        #region Methods required to do Ultimate Shear Rule Calculations - RCE

        /// <summary>
        /// Calculate the Coordinates of Knuckle point.
        /// </summary>
        /// <param name="strake">Strake object</param>
        Point3D KnucklePointOnStrake(StrakeModel strake);

        /// <summary>
        /// Calculate the Coordinates of attachced Shear Node on previously calculated knuckle point.
        /// </summary>
        /// <param name="currentStrake">Current Strake Object</param>
        /// <param name="arcCenter">arc center if strake is composite.</param>
        /// <returns>Returns the dictionary with key as "true" for legit node i.e intersection with bilge or gunwale and
        /// "false" for its intersection with bilge or gunwale depeding on the curve based on knuckle point.</returns>
        Dictionary<bool, List<Point3D>> CalcShearNodeOnCompositeStrake(StrakeModel currentStrake, out Point3D arcCenter);

        /// <summary>
        /// Finds the spaces that are used in the shear flow calculation.
        /// </summary>
        void ShearFlowSpaceIdentification();

        /// <summary>
        /// Get the intersection point of the curves.
        /// </summary>
        /// <param name="strake">given strake for which intersection of curve has to be calculated.</param>
        /// <param name="neutralAxis">neutral axis distance from keel point.</param>
        /// <param name="b">panel width</param>
        /// <returns>returns the center of the neutral axis.</returns>
        Point3D IntersectionOfTwoCurves(StrakeModel strake, double neutralAxis, double b);

        /// <summary>
        /// Method to get the arc angle between the start and endpoint for given center
        /// </summary>
        /// <param name="center">center of the arc</param>
        /// <param name="point1">start point of the arc</param>
        /// <param name="point2">end point of the arc</param>
        /// <param name="angle">out the angle between start and end point of the arc.</param>
        /// <returns>returns the angle between the atart and end point</returns>
        double GetAngleOfArc(Point3D center, Point3D point1, Point3D point2, out double angle);

        /**************/
        /*Used by RCE and assessment*/
        /**************/

        #endregion Methods required to do Ultimate Shear Rule Calculations - RCE

        /// <summary>
        /// Calculate the cold form spring section modulus.
        /// </summary>
        double CalculateColdFormSM(double a1, double a2, double b, double d, double tw, double radius, double corrosion);

        /// <summary>
        /// Calculate the thickness of material based on the section modulus.
        /// </summary>
        double CalculateColdFormThicknessFromSM(double a1, double a2, double b, double d, double tw, double radius,
                                                      double corrosion, double sectionModulus);

        /// <summary>
        /// Points of the plate that a stiffener is attached to, found from both EPPs and the
        /// stiffener root point.
        /// </summary>
        double[] GetStifffenerAttachedPlatePoints(EPPModel epp, EPPModel attachedEpp, double[] stiffenerRoot, int longEPPAttachedtoCurrentEPPID);

        /// <summary>
        /// Angle between two strakes, given their geometry ids and strake ids.
        /// </summary>
        double AngleBetweenStrakes(int geomID1, int geomID2, int strake1, int strake2);

        /// <summary>
        /// Corner point of a hard corner shared by two EPPs, moved by the plate thickness.
        /// </summary>
        double[] GetHardCornerCoordinate(EPPModel epp, EPPModel eppOtherSide, double thickness, double[] hardCornerPoint);

        /// <summary>
        /// Method to calculate the angel between the two given EPP.
        /// </summary>
        double AngleBetweenEPP(int eppID1, int eppID2);

        /// <summary>
        /// Method to calculate the points of the Hard Corner which is on the Bilge or Gunwale.
        /// </summary>
        Point3D[] GetHardCornerForBilgeGunwale(EPPModel epp, double[] hardCornerStartPoint, double[] hardCornerEndPoint, bool isSubCurve);

        /// <summary>
        /// Method to get the length of Stiffened plate length for Ultimate Shear Calculations.
        /// </summary>
        double GetStiffenedPlateLength(int eppID);

        /// <summary>
        /// Returns the range limits of the EPP on the strake; the matching z points come back in
        /// zpointEpp.
        /// </summary>
        List<double> RangeIdentification(StrakeModel currentStrake, EPPModel epp, out List<double> zpointEpp);
    }
}
