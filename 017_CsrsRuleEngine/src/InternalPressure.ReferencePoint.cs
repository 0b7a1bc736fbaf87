/*
 * Finds, among a set of 3D points, the one with the largest value from
 * MathHelper.CalculateDistance3D, which is given the accumulated centre of gravity, the point and
 * the centre of gravity. Every point it measures is also recorded with its value. A separate
 * method recalculates a compartment's density in place.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {
        //Calculate refernece point.
        public Point3D ReferencePoint(ObservableCollectionExtention<Point3D> threeDPoints, Point3D accCOG, Point3D COG, out double vJ, out List<VjPoint> vjPointList)
        {
            double distance = 0;
            double refDiff_i = 0;
            List<VjPoint> vjPlist = new List<VjPoint>();
           
            vJ = 0;

            var refPoint = new Point3D();
            foreach (var point in threeDPoints)
            {
                // Points at the origin are skipped. They get no VjPoint entry and can never be
                // chosen.
                if (point.X.Value != 0 || point.Y.Value != 0 || point.Z.Value != 0)
                {
                    refDiff_i = MathHelper.CalculateDistance3D(accCOG.X.Value, accCOG.Y.Value, accCOG.Z.Value, point.X.Value, point.Y.Value, point.Z.Value, COG.X.Value, COG.Y.Value, COG.Z.Value);

                    var vJPoint = new VjPoint();

                    vJPoint.vDist.Value = refDiff_i;

                    vJPoint.X.Value = point.X.Value;
                    vJPoint.Y.Value = point.Y.Value;
                    vJPoint.Z.Value = point.Z.Value;

                    vjPlist.Add(vJPoint);

                    // The strict comparison keeps the first point when values tie. If no value
                    // exceeds zero, the default Point3D is returned and vJ stays 0.
                    if (refDiff_i > distance)
                    {
                        distance = refDiff_i;
                        refPoint.X = point.X;
                        refPoint.Y = point.Y;
                        refPoint.Z = point.Z;
                        vJ = distance;
                    }
                }
            }
            vjPointList=vjPlist;
            return refPoint;
        }

        /// <summary>
        /// Density calculation for Cargo Holds
        /// </summary>
        public void DensityCalc(AssessmentType assessement, CompartmentInformation compartment)
        {
            // The current density is passed in, and the helper's result overwrites it.
            compartment.Density.Value = UbeNaHelper.CalculateDensity(assessement, compartment.ContentType.Value, compartment.Density.Value);
        }


    }
}
