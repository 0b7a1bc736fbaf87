/*
 * Property aliases that map LProfile's input and result names onto shared stiffener fields, plus a
 * corrosion refresh and the flange-breadth override. Several names share one backing field. Web
 * and Dw both write Web_Depth, and Corrosion_Allowance, WeldLegWeb and Web_Centre-style aliases
 * such as WeldLegWeb all write WebCorrosion. Setting any one of them therefore changes what the
 * others read. Likewise OutFillet_Radius and WeldLegFlange both write FlangeCorrosion.
 */
using System.Collections.Generic;
using devDept.Geometry;
using Csrs.StiffenerLibrary.Enumerations;

// The names under which the angle profiles (EANG, LANG) set and read the section inputs, and the
// results LProfile.Calculate stores.
namespace Csrs.StiffenerLibrary
{
    public partial class LProfile
    {
        private Point3D m_StartPoint_ArcR2;

        /// <summary>Section origin the points are laid out from.</summary>
        public Point3D Spans { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until set, unlike Plate_Points, which starts empty.
        /// </summary>
        public List<Point3D> DataPoints { get; set; }
        /// <summary>Plate points joined to the web feet; empty when there is no plate.</summary>
        public List<Point3D> Plate_Points { get; set; } = new List<Point3D>();

        /// <summary>
        /// A plain pass-through to GetSpecificProfileType in both directions.
        /// </summary>
        public StiffenerProfileType Profile { get => GetSpecificProfileType; set => GetSpecificProfileType = value; }
        public double Corrosion_Allowance { get => WebCorrosion; set => WebCorrosion = value; }
        public double OutFillet_Radius { get => FlangeCorrosion; set => FlangeCorrosion = value; }
        public double Cutout_Large_Height { get; set; }
        public double Radius { get; set; }
        /// <summary>
        /// Read-only view of FlangeDirection; that field is written through WeldFlangeD.
        /// </summary>
        public bool WillFlip => FlangeDirection;
        /// <summary>
        /// Read-only view of WebDirection; that field is written through WeldWebD.
        /// </summary>
        public bool WillRotateWeb => WebDirection;

        public double Web { get => Web_Depth; set => Web_Depth = value; }
        public double WebThickness { get => Web_Thickness; set => Web_Thickness = value; }
        public double FlangeThickness { get => Flange_Thickness; set => Flange_Thickness = value; }
        public double FlangeWidth { get => Flange_Breadth; set => Flange_Breadth = value; }
        public double FilletRadiusWeb { get => R1; set => R1 = value; }
        public double FilletRadiusFlange { get => R2; set => R2 = value; }
        /// <summary>
        /// The shear-plate pair maps onto the plate fields: the bottom value to Plate_Breadth and
        /// the top value to Plate_Thickness.
        /// </summary>
        public double SheerplateBotom { get => Plate_Breadth; set => Plate_Breadth = value; }
        public double SheerplateTop { get => Plate_Thickness; set => Plate_Thickness = value; }
        public double KnifeEdge { get => PlateCorrosion; set => PlateCorrosion = value; }
        public double WeldLegWeb { get => WebCorrosion; set => WebCorrosion = value; }
        public double WeldLegFlange { get => FlangeCorrosion; set => FlangeCorrosion = value; }
        public bool WeldWebD { get => WebDirection; set => WebDirection = value; }
        public bool WeldFlangeD { get => FlangeDirection; set => FlangeDirection = value; }
        public double Dw { get => Web_Depth; set => Web_Depth = value; }
        public double Tw { get => Web_Thickness; set => Web_Thickness = value; }
        public double Bf { get => Flange_Breadth; set => Flange_Breadth = value; }
        public double Tf { get => Flange_Thickness; set => Flange_Thickness = value; }

        // Results of Calculate, in mm units.
        public double Area_Of_LongiMember { get; set; }
        /// <summary>
        /// Stores into Stiffener_Area, so Overall_Depth and Stiffener_Area always read the same
        /// value.
        /// </summary>
        public double Overall_Depth { get => Stiffener_Area; set => Stiffener_Area = value; }
        /// <summary>
        /// The getter scales Web_Area by 100, but the setter stores the raw value. Setting 2.5
        /// therefore reads back as 250.
        /// </summary>
        public double Initial_CF_ToWeb { get => Web_Area * 100; set => Web_Area = value; }
        public double Design_Area { get; set; }
        public double Z_to_centroid { get; set; }
        public double Y_to_centroid { get; set; }
        public double Inertia1_x { get; set; }
        public double Inertia1_y { get; set; }
        public double Inertia_I { get; set; }
        public double Req_FlangeModulus_Top { get; set; }
        public double Req_FlangeModulus_Bot { get; set; }
        public double Req_Iwx_Value { get; set; }
        /// <summary>
        /// Pass-throughs to WebHeightValue and WebTopPoint, so these values are shared with any
        /// other alias of those fields.
        /// </summary>
        public double DistanceFromPlatetoCFWeb { get => WebHeightValue; set => WebHeightValue = value; }
        public double[] DataForBracket_OG { get => WebTopPoint; set => WebTopPoint = value; }

        /// <summary>
        /// Applies the corrosion to the inputs once they are all set.
        /// </summary>
        protected void ProfileRefresh()
        {
            // Uses the input values as they stand at the time of the call, so it should come after
            // the inputs are set.
            ApplyCorrosion();
        }

        /// <summary>
        /// The same refresh under a second name.
        /// </summary>
        protected void InitializedProfile() => ProfileRefresh();

        /// <summary>Web area of the T-shaped web, mm2.</summary>
        private double tProfileCalculateArea() => GetWebArea();

        /// <summary>
        /// Returns Flange_Breadth alone, whereas AOTEProfile's override adds Tf to its Bf.
        /// </summary>
        public override double GetFlangeBreadth() => Flange_Breadth;
    }
}
