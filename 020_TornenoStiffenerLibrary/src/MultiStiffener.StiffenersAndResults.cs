using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

// The names MultiStiffener uses for its stiffeners, dimension points and results.
namespace Csrs.StiffenerLibrary
{
    public partial class MultiStiffener
    {
        private List<Stiffener> Entities => StiffenersList;
        private Dictionary<string, object> dextractionpoints => DimensionPoints;

        // Results of Calculate: the profile lies along Y, so its vertical axis is Y.
        public new double Area { get => Total_Area * 100; set => Total_Area = value; }
        public double Cop { get => Y_Centroid; set => Y_Centroid = value; }
        public double Comp { get => Z_Centroid; set => Z_Centroid = value; }
        public new double Iy { get => MomentOfInertia_Izz * 10000; set => MomentOfInertia_Izz = value; }
        public new double Iz { get => MomentOfInertia_Iyy * 10000; set => MomentOfInertia_Iyy = value; }
        public new double Iyz { get => MomentOfInertia_Iyz * 10000; set => MomentOfInertia_Iyz = value; }
        public double WebZpp { get => SectionModulus_Top * 1000; set => SectionModulus_Top = value; }
        public double WebZpn { get => SectionModulus_Bottom * 1000; set => SectionModulus_Bottom = value; }
        public double WebYp { get => SectionModulus_SMzz * 1000; set => SectionModulus_SMzz = value; }
        /// <summary>Height of the section.</summary>
        public double pdist { get => Stiffener_Depth; set => Stiffener_Depth = value; }
        public double ci { get; set; }
        public double minZP { get; set; }
        public double xp { get; set; }

        /// <summary>
        /// The plane surface bounded by the merged outline of the stiffeners.
        /// </summary>
        private Entity ProfileGeometry(Entity outline) => new Surface((ICurve)outline);
    }
}
