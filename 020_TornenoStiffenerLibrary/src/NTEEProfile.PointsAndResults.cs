using System.Collections.Generic;
using devDept.Geometry;

// The names NTEEProfile uses for its points and results.
namespace Csrs.StiffenerLibrary
{
    public partial class NTEEProfile
    {
        /// <summary>Plate points joined to the web feet; empty when there is no plate.</summary>
        public List<Point3D> holePoints { get; set; } = new List<Point3D>();
        public Point3D FoPoint { get; set; }
        public bool isCorrectFlangeRotation => FlangeDirection;
        public bool isCorrectWebRotation => WebDirection;

        public double Webtotalheight { get => Stiffener_Area; set => Stiffener_Area = value; }
        public double massperUnit { get => Web_Area * 100; set => Web_Area = value; }
        public double MassperUnitLength { get; set; }
        public double CG_Y { get; set; }
        public double CG_Z { get; set; }
        public new double Iyz { get; set; }
        public double Ss_Y { get; set; }
        public double Sb_Y { get; set; }
        public double Sz { get; set; }
        public double J { get; set; }
        public double Dp_Iy { get => WebHeightValue; set => WebHeightValue = value; }
        public double AreaWebTopFlange { get; set; }

        private void ComputeOutline()
        {
            ApplyCorrosion();
        }

        /// <summary>
        /// Keeps the web top on the centreline (point 7) as the web end point.
        /// </summary>
        private void OptimizeExtremePoints()
        {
            WebPoint = DataPoints[7];
        }

        /// <summary>
        /// Reverses the order of the outline points after the root, so that the outline runs the
        /// other way round.
        /// </summary>
        private void InvertOrder()
        {
            DataPoints.Reverse(1, DataPoints.Count - 1);
        }

        public override double GetFlangeBreadth() => Bf;
    }
}
