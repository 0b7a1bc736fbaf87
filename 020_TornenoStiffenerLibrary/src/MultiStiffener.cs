/*
 * Gives a multi-part stiffener two operations: listing named points used to place dimensions, and
 * computing section properties from its profile surface. The first entity is the main profile and
 * is turned upright for a moment to read its tagged web lines. The other entities add only their
 * root points.
 */
namespace Csrs.StiffenerLibrary {
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class MultiStiffener : PMAStiffener {

        public MultiStiffener() : base() {
        }

        public override Dictionary<string, object> DimensionExtractionPoints() {
            Entities[0].Rotate(-(Entities[0].Angle - 90) * Math.PI / 180, Vector3D.AxisX, Entities[0].Rootpoint);

            CompositeCurve compositeCurve = (CompositeCurve) Entities[0].Clone();
            // Exactly one curve must carry each tag. SingleOrDefault throws on two matches and
            // gives null on none.
            Line dw1 = compositeCurve.CurveList.SingleOrDefault(tmp => tmp.EntityData!=null && tmp.EntityData.ToString().ToString() == "dw1")
                as Line;
            dextractionpoints.Add("B_DW_S", dw1.StartPoint);
            dextractionpoints.Add("B_DW_E", dw1.EndPoint);

            Line tw1 = compositeCurve.CurveList.SingleOrDefault(tmp => tmp.EntityData != null && tmp.EntityData.ToString().ToString() == "dw2")
                as Line;
            dextractionpoints.Add("B_TW_S", tw1.StartPoint);

            // The angle is kept in the X coordinate so it fits the point dictionary.
            var angle = new Point3D(Entities[0].Angle, 0, 0);
            dextractionpoints.Add("Angle", angle);
            dextractionpoints.Add("RootPoint", Entities[0].Rootpoint);
            Entities[0].Rotate((Entities[0].Angle - 90) * Math.PI / 180, Vector3D.AxisX, Entities[0].Rootpoint);

            for (int i = 1; i < Entities.Count(); i++) {
                dextractionpoints.Add("D_R" + i, Entities[i].Rootpoint);
            }

            return dextractionpoints;
        }

        public override void Calculate(Entity _entity) {
            var surface = (Surface)ProfileGeometry(_entity);
            surface.RegenMode = regenType.RegenOnly;
            surface.Regen(0.01);
            double x1 = 0, x2 = 0, x11 = 0, x22 = 0, x12 = 0, om1 = 0, om2 = 0, om11 = 0, om22 = 0, om12 = 0;
            MomentOfInertia iyy_izz = new MomentOfInertia();
            MomentOfInertia iyy_izz2 = new MomentOfInertia();

            if (surface.Vertices != null) {
                AreaProperties g = new AreaProperties(Plane.YZ, surface.Vertices);
                Area = g.Area;

                // `pdist` is the profile height along Z.
                ci = ci - minZP;
                xp = 0;
                pdist = surface.BoxMax.Z - surface.BoxMin.Z;
                g.GetResults(g.Area, g.Centroid,
                    out x1,
                    out x2,
                    out x11,
                    out x22,
                    out x12,
                    out om1,
                    out om2,
                    out om11,
                    out om22,
                    out iyy_izz,
                    out iyy_izz2
                    );

                Cop = g.Centroid.Y;
                Comp = g.Centroid.Z;
                Iy = iyy_izz.Iy;
                Iz = iyy_izz.Iz;
                // Moves the product moment x12 to the centroid by the parallel-axis term A·Cy·Cz.
                Iyz = x12 - g.Area * g.Centroid.Y * g.Centroid.Z;
                // Divides Iy by the distance from the centroid to each Z edge. With Iy 1000,
                // centroid Z 4 and a box from 0 to 10, this gives 250 and about 166.7.
                WebZpp = Math.Abs(iyy_izz.Iy) / (g.Centroid.Z - surface.BoxMin.Z);
                WebZpn = Math.Abs(iyy_izz.Iy) / (surface.BoxMax.Z - g.Centroid.Z);

                // Uses the farther Y edge, which gives the smaller modulus.
                WebYp = Math.Abs(iyy_izz.Iz) / Math.Max(surface.BoxMax.Y - g.Centroid.Y, g.Centroid.Y - surface.BoxMin.Y);
            }

        }
    }
}
