// Stand-in for the native rule engine's section property calculation of a column section: the
// section is built of plates (the web and the flanges of its type) and its properties computed
// from them (area, second moments about the centroid, torsion and polar constants, warping
// constant, shear centre offset, radii of gyration).
using System;
using System.Collections.Generic;
using System.Linq;

namespace CSRS.DAC
{
    public static class SectionPropertyCalc
    {
        /// <summary>
        /// The properties of a section of the given type (0 inverted T of three stacked flange
        /// plates, 1 T, 2 double angle, 3 and 5 I) from its dimensions in mm: A cm2, Iy, Iz, J,
        /// Ipol cm4, Cwarp cm6, Y0, Z0 cm, ry, rz cm; null when a dimension is missing or not positive.
        /// </summary>
        public static double[] Compute(int type, IDictionary<string, double?> dims)
        {
            Func<string, double> d = name => dims.TryGetValue(name, out double? v) && v > 0 ? v.Value : double.NaN;
            double dwt = d("Dwt"), tw = d("Tw");
            // Plates as (y centre, z centre, width along y, height along z); z up from the web's foot.
            var plates = new List<double[]>();
            double shearZ;
            bool symmetricI = false;
            switch (type)
            {
                case 0:
                    plates.Add(new[] { 0, dwt / 2, tw, dwt });
                    double z = 0;
                    foreach (string i in new[] { "1", "2", "3" })
                    {
                        double bf = d("Bf" + i), tf = d("Tf" + i);
                        plates.Add(new[] { 0, z - tf / 2, bf, tf });
                        z -= tf;
                    }
                    shearZ = 0;
                    break;
                case 1:
                    plates.Add(new[] { 0, dwt / 2, tw, dwt });
                    plates.Add(new[] { 0, dwt + d("Tf") / 2, d("Bf"), d("Tf") });
                    shearZ = dwt + d("Tf") / 2;
                    break;
                case 2:
                    plates.Add(new[] { 0, dwt / 2, 2 * tw, dwt });
                    plates.Add(new[] { 0, -d("Tf") / 2, 2 * d("Bfu"), d("Tf") });
                    shearZ = -d("Tf") / 2;
                    break;
                case 3:
                case 5:
                    plates.Add(new[] { 0, dwt / 2, tw, dwt });
                    plates.Add(new[] { 0, -d("Tf") / 2, d("Bf"), d("Tf") });
                    plates.Add(new[] { 0, dwt + d("Tf") / 2, d("Bf"), d("Tf") });
                    shearZ = dwt / 2;
                    symmetricI = true;
                    break;
                default:
                    return null;
            }
            if (plates.Any(p => p.Any(double.IsNaN)))
                return null;
            double area = plates.Sum(p => p[2] * p[3]);
            double zc = plates.Sum(p => p[2] * p[3] * p[1]) / area;
            double iy = plates.Sum(p => p[2] * Math.Pow(p[3], 3) / 12 + p[2] * p[3] * Math.Pow(p[1] - zc, 2));
            double iz = plates.Sum(p => p[3] * Math.Pow(p[2], 3) / 12);
            double j = plates.Sum(p => Math.Max(p[2], p[3]) * Math.Pow(Math.Min(p[2], p[3]), 3) / 3);
            double flangeDistance = symmetricI ? dwt + d("Tf") : 0;
            double cwarp = symmetricI ? d("Tf") * Math.Pow(d("Bf"), 3) / 12 * flangeDistance * flangeDistance / 2 : 0;
            return new[]
            {
                area / 100, iy / 1e4, iz / 1e4, j / 1e4, (iy + iz) / 1e4, cwarp / 1e6, 0, (shearZ - zc) / 10,
                Math.Sqrt(iy / area) / 10, Math.Sqrt(iz / area) / 10
            };
        }
    }
}
