using System.Collections.Generic;
using devDept.Geometry;

// The names NANGProfile uses for its inputs, points and results.
namespace Csrs.StiffenerLibrary
{
    public partial class NANGProfile
    {
        public double Web_Height { get => Web_Depth; set => Web_Depth = value; }
        public double Flange_Width { get => Flange_Breadth; set => Flange_Breadth = value; }
        public double Pu { get => Plate_Thickness; set => Plate_Thickness = value; }
        public double Corrosion { get => WebCorrosion; set => WebCorrosion = value; }
        public bool IsRotated => FlangeDirection;
        public bool IsWebRotated => WebDirection;
        /// <summary>Plate points joined to the web feet; empty when there is no plate.</summary>
        public List<Point3D> ExtraPointList => Plate_Points;

        // The sizes as given, before the corrosion is taken off.
        public double Core_Web_Thickness { get; private set; }
        public double Core_Web_Height { get; private set; }
        public double Core_UpperWeb_Thickness { get; private set; }
        public double Core_UpperWeb_Height { get; private set; }
        public double Core_Flange_Width { get; private set; }
        public double Core_Flange_Thickness { get; private set; }

        // Results of Calculate, in mm units.
        public new double Area { get => Area_Of_LongiMember; set => Area_Of_LongiMember = value; }
        public double Volume { get; set; }
        public double VolumeCentroid { get; set; }
        public double Height { get => Design_Area; set => Design_Area = value; }
        public double Centroid_Width { get => Z_to_centroid; set => Z_to_centroid = value; }
        public double Centroid_Height { get => Y_to_centroid; set => Y_to_centroid = value; }
        public double Ixx { get => Inertia1_x; set => Inertia1_x = value; }
        public double Iyy { get => Inertia1_y; set => Inertia1_y = value; }
        public new double Iyz { get => Inertia_I; set => Inertia_I = value; }
        public double SM_Side1 { get => Req_FlangeModulus_Top; set => Req_FlangeModulus_Top = value; }
        public double SM_Side2 { get => Req_FlangeModulus_Bot; set => Req_FlangeModulus_Bot = value; }
        public double SM_WebSide { get => Req_Iwx_Value; set => Req_Iwx_Value = value; }

        /// <summary>
        /// Keeps the sizes as given, then takes the corrosion off.
        /// </summary>
        private void CalculatePoints()
        {
            Core_Web_Thickness = Web_Thickness;
            Core_Web_Height = Web_Height;
            Core_UpperWeb_Thickness = Upper_Web_Thickness;
            Core_UpperWeb_Height = Upper_Web_Height;
            Core_Flange_Width = Flange_Width;
            Core_Flange_Thickness = Flange_Thickness;
            ApplyCorrosion();
        }

        /// <summary>
        /// Brings the base points back down onto the plate, as the other angle profiles end their points.
        /// </summary>
        private void BackToFirstPoint() => CheckPlate();

        /// <summary>
        /// The R1 centre: appended first of the arc centres, so counted back past R2 and R3 when they are set.
        /// </summary>
        private Point3D GetArc1PointFacingDown()
        {
            return PointList[PointList.Count - 1 - (R2 != 0 ? 1 : 0) - (R3 != 0 ? 1 : 0)];
        }
    }
}
