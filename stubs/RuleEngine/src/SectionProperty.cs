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
    /// <summary>
    /// The hull girder section of the FE data at a frame: the plane x = const cuts each shell element along a line
    /// (its plate: thickness x cut length) and each beam at a point (its area); coordinates in m, thickness in mm,
    /// beam areas in cm2.
    /// </summary>
    public static class FrameSectionCalc
    {
        /// <summary>The mean x of the element's nodes (NaN when the FE data has none of them).</summary>
        public static double CentreX(FeData fe, int elementId)
        {
            List<double> xs = fe.ElementNodes.TryGetValue(elementId, out int[] nodes)
                ? nodes.Where(fe.NodeCoordinates.ContainsKey).Select(n => fe.NodeCoordinates[n][0]).ToList() : new List<double>();
            return xs.Count == 0 ? double.NaN : xs.Average();
        }

        /// <summary>
        /// Section modulus at deck and at bottom (m3), moments of inertia about the horizontal and vertical neutral
        /// axes (m4), the vertical axis' y and the horizontal axis' z (m), stiffener, plate and total area (m2); the deck
        /// at the given depth (else the section's top). Null when the plane cuts nothing.
        /// </summary>
        public static double[] Section(FeData fe, double x, double depth)
        {
            // Parts of the section as (area, y, z, local inertia about horizontal, local inertia about vertical).
            var parts = new List<double[]>();
            double plateArea = 0, stiffenerArea = 0, zMin = double.MaxValue, zMax = double.MinValue;
            foreach (KeyValuePair<int, int[]> element in fe.ElementNodes)
            {
                double[][] p = element.Value.Where(fe.NodeCoordinates.ContainsKey).Select(n => fe.NodeCoordinates[n]).ToArray();
                if (p.Length < 2)
                    continue;
                var cuts = new List<double[]>();
                int edges = p.Length == 2 ? 1 : p.Length;
                for (int i = 0; i < edges; i++)
                {
                    double[] a = p[i], b = p[(i + 1) % p.Length];
                    if ((a[0] - x) * (b[0] - x) > 0 || a[0] == b[0])
                        continue;
                    double f = (x - a[0]) / (b[0] - a[0]);
                    double[] c = { a[1] + f * (b[1] - a[1]), a[2] + f * (b[2] - a[2]) };
                    if (!cuts.Any(q => Math.Abs(q[0] - c[0]) < 1e-9 && Math.Abs(q[1] - c[1]) < 1e-9))
                        cuts.Add(c);
                }
                if (cuts.Count == 0)
                    continue;
                if (fe.ElementTypes.TryGetValue(element.Key, out int type) && type == 1)
                {
                    double area = fe.BeamAreas.TryGetValue(element.Key, out float cm2) ? cm2 / 1e4 : 0;
                    stiffenerArea += area;
                    parts.Add(new[] { area, cuts[0][0], cuts[0][1], 0, 0 });
                }
                else if (cuts.Count >= 2 && fe.Thickness.TryGetValue(element.Key, out float t))
                {
                    double dy = cuts[1][0] - cuts[0][0], dz = cuts[1][1] - cuts[0][1];
                    double area = Math.Sqrt(dy * dy + dz * dz) * t / 1000;
                    plateArea += area;
                    parts.Add(new[] { area, (cuts[0][0] + cuts[1][0]) / 2, (cuts[0][1] + cuts[1][1]) / 2, area * dz * dz / 12, area * dy * dy / 12 });
                }
                else
                    continue;
                zMin = Math.Min(zMin, cuts.Min(c => c[1]));
                zMax = Math.Max(zMax, cuts.Max(c => c[1]));
            }
            double total = plateArea + stiffenerArea;
            if (total <= 0)
                return null;
            double naY = parts.Sum(q => q[0] * q[1]) / total, naZ = parts.Sum(q => q[0] * q[2]) / total;
            double iy = parts.Sum(q => q[3] + q[0] * (q[2] - naZ) * (q[2] - naZ));
            double iz = parts.Sum(q => q[4] + q[0] * (q[1] - naY) * (q[1] - naY));
            double deck = depth > 0 ? depth : zMax;
            return new[] { iy / (deck - naZ), iy / (naZ - zMin), iy, iz, naY, naZ, stiffenerArea, plateArea, total };
        }
    }
}
