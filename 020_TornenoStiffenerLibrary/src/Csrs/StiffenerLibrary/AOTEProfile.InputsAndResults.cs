using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;

// The names AOTEProfile uses for its inputs, points and results.
namespace Csrs.StiffenerLibrary
{
    public partial class AOTEProfile
    {
        public bool WorkDirection { get => WebDirection; set => WebDirection = value; }
        public bool FangleDirection { get => FlangeDirection; set => FlangeDirection = value; }
        /// <summary>Plate points joined to the web feet; empty when there is no plate.</summary>
        public List<Point3D> PlateVertices { get; set; } = new List<Point3D>();
        public Point3D TopPoint { get; set; }

        public double d1 { get; set; }
        public Point3D distance_to_Top { get; set; }
        public double Distance { get; set; }
        public double Izy { get; set; }
        public double Py1 { get; set; }
        public double Py2 { get; set; }
        public double Pz { get; set; }
        public double Web_Ose { get; set; }
        public double Fplate { get => WebHeightValue; set => WebHeightValue = value; }
        /// <summary>Flange area, mm2.</summary>
        public double Act_Gc { get; set; }
        /// <summary>Profile area without the plate, mm2.</summary>
        public double Zc { get; set; }

        private void setMaterialRadius()
        {
            ApplyCorrosion();
        }

        /// <summary>
        /// The plate points given to the stiffener become the plate side of the outline.
        /// </summary>
        private void ExtractPlateDataPoint()
        {
            PlateVertices = PlatePointList?.ToList() ?? new List<Point3D>();
        }

        private void CheckPlatePoints()
        {
            if (PlateVertices.Count == 0)
            {
                ExtractPlateDataPoint();
            }
        }

        /// <summary>
        /// Splits the profile area into the web (from the base up to the web top point) and the
        /// flange (the rest).
        /// </summary>
        private void GetFlangeWebArea(double[] webTopPoint)
        {
            Zc = Area;
            Act_Gc = Zc - Tw * (webTopPoint[2] - RootPoint.Z);
        }

        public override double GetFlangeBreadth() => Bf + Tf;
    }
}
