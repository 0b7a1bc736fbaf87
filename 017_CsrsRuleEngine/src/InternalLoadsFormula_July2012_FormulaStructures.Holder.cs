/*
 * Computes bulk cargo density figures for a cargo hold and returns each as a DataAttribute that
 * records the mass and volume inputs under the 1-4-6/Symbols reference for tracing. Four of the
 * methods share the same body: the full-hold mass divided by the full-hold volume, passed through
 * StaticHolder70.Format and floored at 1. HomogeneousCargoDensity instead adds a tenth of the
 * homogeneous mass to the maximum allowable mass and has no floor. The methods keep no state
 * between calls.
 */
using System;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public partial class InternalLoadsFormula_July2012
    {
        private sealed partial class CargoLoadFormulas
        {
            internal DataAttribute<double> BulkCargoDensityFull(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                // The result starts at 0 and is filled in only after its inputs are attached.
                var result = new DataAttribute<double>(0);
                var mfull1 = new DataAttribute<double>(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                var vfull1 = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");

                // Both inputs go into the result's trace, so a reported density can be followed
                // back to Mfull and VFull.
                result.AddInputs(mfull1, "1-4-6/Symbols", "");
                result.AddInputs(vfull1, "1-4-6/Symbols", "");
                // Example: 15000 t in 12000 m3 gives 1.25. With 9000 t, 0.75 is raised to 1.
                // Callers must pass a non-zero vfull, because the division has no guard here.
                result.Value = Math.Max(Singletons.StaticHolder70.Format(mfull / vfull, "Density of bulk cargo"), 1);
                return result;
            }

            internal DataAttribute<double> BulkCargoDensityFullHold(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                var result = new DataAttribute<double>(0);
                var mfull1 = new DataAttribute<double>(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                var vfull1 = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");

                result.AddInputs(mfull1, "1-4-6/Symbols", "");
                result.AddInputs(vfull1, "1-4-6/Symbols", "");
                result.Value = Math.Max(Singletons.StaticHolder70.Format(mfull / vfull, "Density of bulk cargo"), 1);
                return result;
            }

            internal DataAttribute<double> BulkCargoDensityFullHatch(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                var result = new DataAttribute<double>(0);
                var mfull1 = new DataAttribute<double>(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                var vfull1 = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");

                result.AddInputs(mfull1, "1-4-6/Symbols", "");
                result.AddInputs(vfull1, "1-4-6/Symbols", "");
                result.Value = Math.Max(Singletons.StaticHolder70.Format(mfull / vfull, "Density of bulk cargo"), 1);
                return result;
            }

            internal DataAttribute<double> HomogeneousCargoDensity(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                var result = new DataAttribute<double>(0);
                var mhd1 = new DataAttribute<double>(mhd, "Maximum allowable cargo mass, MHD", "t");
                var mh1 = new DataAttribute<double>(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                var vfull1 = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");

                result.AddInputs(mhd1, "1-4-6/Symbols", "");
                result.AddInputs(mh1, "1-4-6/Symbols", "");
                result.AddInputs(vfull1, "1-4-6/Symbols", "");
                // Example: MHD 10000 t, MH 8000 t and VFull 12000 m3 give (10000 + 800) / 12000 =
                // 0.9. This value is kept as it is, since there is no floor of 1 here.
                result.Value = Singletons.StaticHolder70.Format((mhd + 0.1 * mh) / vfull, "Density of bulk cargo");
                return result;
            }

            internal DataAttribute<double> BulkCargoDensityFullCoaming(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                var result = new DataAttribute<double>(0);
                var mfull1 = new DataAttribute<double>(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                var vfull1 = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");

                result.AddInputs(mfull1, "1-4-6/Symbols", "");
                result.AddInputs(vfull1, "1-4-6/Symbols", "");
                result.Value = Math.Max(Singletons.StaticHolder70.Format(mfull / vfull, "Density of bulk cargo"), 1);
                return result;
            }
        }
    }
}
