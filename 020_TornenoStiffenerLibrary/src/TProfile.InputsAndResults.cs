/*
 * Lets the T-shaped profiles set and read their inputs and results under several names that share
 * the same stored fields, so setting DW, Dw or Web_Depth writes one value. The unsymmetric
 * constructor fills every input, derives the left flange part from the whole breadth and applies
 * the corrosion only after all inputs are set. Some result names are plain stored values. Others
 * map onto shared Stiffener fields, and OffsetFlange scales its value when read.
 */
using System;
using System.Collections.Generic;
using devDept.Geometry;
using Csrs.StiffenerLibrary.Enumerations;

// The names under which the T-shaped profiles (FLAT, BTEE, UTEE, NTEE, AOTE) set and read the
// section inputs, and the results their Calculate stores.
namespace Csrs.StiffenerLibrary
{
    public partial class TProfile
    {
        /// <summary>
        /// Unsymmetric T: flangeBreadth is the whole flange, flangeBreadthRight the part on the
        /// right of the web.
        /// </summary>
        public TProfile(double tw, double dw, double bf, double tf, double bfr, double wc = 0, double fc = 0,
            double pt = 0, double pb = 0, double pc = 0, bool fd = false, bool wd = false, Point3D rootpoint = null,
            double angle = 90, StiffenerProfileType profileType = StiffenerProfileType.UTEE) : this()
        {
            Web_Thickness = tw;
            Web_Depth = dw;
            Flange_Thickness = tf;
            Flange_Breadth_Right = bfr;
            // The left part is what remains of the whole flange once the right part and the web
            // are taken off. For bf 100, bfr 40 and tw 10 this gives 50. A right part wider than
            // bf minus tw gives 0, not a negative breadth.
            Flange_Breadth_Left = Math.Max(0, bf - bfr - tw);
            WC = wc;
            FC = fc;
            PT = pt;
            PB = pb;
            PC = pc;
            FD = fd;
            WD = wd;
            RootPoint = rootpoint;
            Angle = angle;
            ProfileType = profileType;
            // Runs last so that ApplyCorrosion sees every input, including the corrosion and plate
            // values set just above.
            OnChanged();
        }

        public List<Point3D> CurveVertices { get; set; }
        public List<Point3D> DataPoint { get; set; } = new List<Point3D>();
        public Point3D CenterPoint { get => RootPoint; set => RootPoint = value; }

        public StiffenerProfileType M_ProfileType { get => ProfileType; set => ProfileType = value; }

        public double CorrosionAdditionWeb { get => WebCorrosion; set => WebCorrosion = value; }
        public double CorrosionAdditionFlange { get => FlangeCorrosion; set => FlangeCorrosion = value; }
        public double PlateThickness { get => Plate_Thickness; set => Plate_Thickness = value; }
        public Point3D WebEndPoint { get => WebPoint; set => WebPoint = value; }
        public bool FlipFlangeRotation => FlangeDirection;
        public bool FlipWebRotation => WebDirection;

        public double DW { get => Web_Depth; set => Web_Depth = value; }
        public double TW { get => Web_Thickness; set => Web_Thickness = value; }
        public double TF { get => Flange_Thickness; set => Flange_Thickness = value; }
        public double DF1 { get => Flange_Breadth_Left; set => Flange_Breadth_Left = value; }
        public double DF2 { get => Flange_Breadth_Right; set => Flange_Breadth_Right = value; }
        /// <summary>
        /// CS is a third name for the web corrosion, the same stored value as WC and
        /// CorrosionAdditionWeb.
        /// </summary>
        public double CS { get => WebCorrosion; set => WebCorrosion = value; }

        public double Dw { get => Web_Depth; set => Web_Depth = value; }
        public double Tw { get => Web_Thickness; set => Web_Thickness = value; }
        public double Tf { get => Flange_Thickness; set => Flange_Thickness = value; }
        /// <summary>
        /// Bf is only the left flange part, not the whole breadth that GetFlangeBreadth returns.
        /// </summary>
        public double Bf { get => Flange_Breadth_Left; set => Flange_Breadth_Left = value; }
        /// <summary>Depth of the flange below the web top.</summary>
        public double Df { get; set; }

        // Results of Calculate, in mm units.
        public new double Area { get; set; }
        public double UnSupportedLengthWeb { get => Stiffener_Area; set => Stiffener_Area = value; }
        /// <summary>
        /// The getter multiplies by 100 but the setter stores the value as given, so setting 2
        /// reads back 200.
        /// </summary>
        public double OffsetFlange { get => Web_Area * 100; set => Web_Area = value; }
        public double DistanceBetweenSupport { get; set; }
        public double CentroidY { get; set; }
        public double CentroidZ { get; set; }
        public double Ixx { get; set; }
        public double Ixy { get; set; }
        public double Ixz { get; set; }
        public double Ix { get; set; }
        public new double Iy { get; set; }
        public new double Iz { get; set; }
        /// <summary>
        /// Shares the web height kept for the shear centre, so WebHeight() returns the same number.
        /// </summary>
        public double CorrosionOffsetFlange { get => WebHeightValue; set => WebHeightValue = value; }
        public double CorrosionOffsetFlangeLeft { get; set; }
        /// <summary>
        /// The same array that BufferPoint reads, but this can be null where BufferPoint gives
        /// three zeros.
        /// </summary>
        public double[] CenterOfFlangeOverHang { get => WebTopPoint; set => WebTopPoint = value; }

        /// <summary>
        /// Applies the corrosion to the inputs once they are all set.
        /// </summary>
        protected void OnChanged()
        {
            ApplyCorrosion();
        }

        /// <summary>
        /// Adds the web thickness between the two parts only when the flange has thickness. Left
        /// 50, right 40, web 10 and tf 12 give 100. With tf 0 (a flat bar) only the two parts
        /// count.
        /// </summary>
        public override double GetFlangeBreadth() => Flange_Breadth_Left + Flange_Breadth_Right + (Flange_Thickness > 0 ? Web_Thickness : 0);
    }
}
