/*
 * Lets StiffenerCalculator drive a PMA stiffener under its own step and result names. Each member
 * forwards to exactly one member of the class and adds no logic. The results come back as the
 * stored values, with no unit scaling or axis swap.
 */
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

// The forms under which StiffenerCalculator calls the PMA and multi stiffener steps and results.
namespace Csrs.StiffenerLibrary
{
    public partial class PMAStiffener
    {
        public List<Stiffener> Childs => StiffenersList;

        public void PMAProperties() => CreatePMAMultiStiffener();

        public void StiffenerOrientation() => StiffenerRotation();

        public Entity CreateObject() => MergeStiffener();

        public Dictionary<string, object> DefaultPoint() => DimensionExtractionPoints();

        /// <summary>
        /// Unlike Stiffener.CreateGroup, which builds the outline from points, this passes the
        /// given entity to Calculate.
        /// </summary>
        public void CreateGroup(Entity entity) => Calculate(entity);

        public List<Line> BaseLine() => PlateExtractionPoints();

        /// <summary>Area in cm2.</summary>
        public double Area() => Total_Area;

        public double X() => Web_Area;

        public double Y() => Stiffener_Depth;

        public double Z() => Stiffener_Area;

        public double YBar() => Y_Centroid;

        public double ZBar() => Z_Centroid;

        /// <summary>
        /// Iy and Iz return Iyy and Izz under the same letters, without the swap and the factor of
        /// 10000 that MultiStiffener's Iy and Iz properties apply.
        /// </summary>
        public double Iy() => MomentOfInertia_Iyy;

        public double Iz() => MomentOfInertia_Izz;

        public double Iyz() => MomentOfInertia_Iyz;

        public double Ksy() => SectionModulus_Top;

        public double Ksz() => SectionModulus_Bottom;

        public double PropertyY() => SectionModulus_SMzz;
    }
}
