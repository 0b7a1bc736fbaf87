/*
 * Gives AOFBProfile the names its inputs, points and results go by. The corrosion, direction, web
 * height and web top names read and write the profile's shared members, so either name changes the
 * same value.
 */
using System.Collections.Generic;
using devDept.Geometry;

// The names AOFBProfile uses for its inputs, points and results.
namespace Csrs.StiffenerLibrary
{
    public partial class AOFBProfile
    {
        public double Flange_Width { get; set; }
        public double Flange_Depth { get; set; }
        public double Plate_Corrosion { get => PlateCorrosion; set => PlateCorrosion = value; }
        public double Corrosion_DF { get => WebCorrosion; set => WebCorrosion = value; }
        public double Corrosion_TF { get => FlangeCorrosion; set => FlangeCorrosion = value; }
        /// <summary>
        /// J_OnWeb sets the web direction flag and JointFace the flange direction flag; the names
        /// do not follow the web/flange order of the members.
        /// </summary>
        public bool J_OnWeb { get => WebDirection; set => WebDirection = value; }
        public bool JointFace { get => FlangeDirection; set => FlangeDirection = value; }
        /// <summary>Plate points joined to the web feet; empty when there is no plate.</summary>
        public List<Point3D> secondpoint { get; set; } = new List<Point3D>();
        public Point3D origin { get; set; }

        public double Depth { get; set; }
        public double Width { get; set; }
        public double Shear_Area { get; set; }
        public double Ep_Cy { get; set; }
        public double Ep_Cz { get; set; }
        public double web { get; set; }
        public double Wx_flange { get; set; }
        public double Wx_web { get; set; }
        public double Wy { get; set; }
        public double WxyAtFlange { get; set; }
        /// <summary>
        /// Ystar holds no value of its own: it is the stored web height value.
        /// </summary>
        public double Ystar { get => WebHeightValue; set => WebHeightValue = value; }
        public double[] Web_Top_Point { get => WebTopPoint; set => WebTopPoint = value; }
        public double edgebearingarea { get; set; }
        public double web_flange_area { get; set; }

        private void personalSetup()
        {
            ApplyCorrosion();
        }

        /// <summary>
        /// The web top on the centreline (point 7) is the web end point.
        /// </summary>
        private void ExtractCenterLine()
        {
            // DataPoint must already hold at least eight points when this runs.
            WebPoint = DataPoint[7];
        }

        /// <summary>
        /// The base class's flange breadth is the Flange_Width input, not the Width result.
        /// </summary>
        public override double GetFlangeBreadth() => Flange_Width;
    }
}
