/*
 * Derives dry bulk cargo density in t/m3 from hold masses and volume, using five methods that
 * share one parameter list (rhocu, mh, vfull, mfull, mhd). That is the same argument list
 * CalcBulkCargoDensity passes to entries of sm_rhocDecTable. Each method starts from a zero
 * attribute and wraps the inputs its formula reads with SharedHolder031.Format. It records those
 * inputs against the result with SingletonHolder1075.Record, then stores the computed ratio with
 * SingletonHolder1034.Assign. Three formulas occur: Mfull/VFull floored at 1.0, (MHD +
 * 0.1·MH)/VFull, and plain MH/VFull.
 */
using System;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;
using Singletons;

namespace Csrs.RuleEngine
{
    public partial class InternalLoadsFormula_July2012
    {
        private sealed partial class CargoLoadFormulas
        {
            /// <summary>
            /// Density from the full-hold mass, Mfull / VFull, never below 1.0. Example: mfull =
            /// 12000 t and vfull = 15000 m3 give 0.8, which is raised to 1.0; mfull = 18000 t gives
            /// 1.2, which is kept.
            /// </summary>
            internal DataAttribute<double> FullHoldDensityChecked(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                // Created first so the input attributes built next can be recorded against this
                // same object before its value is assigned.
                DataAttribute<double> result = DataAttributeFactory.Create(0d);
                DataAttribute<double> massAttribute = SharedHolder031.Format(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                DataAttribute<double> volumeAttribute = SharedHolder031.Format(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                // Both inputs are recorded under the "1-4-6/Symbols" reference with an empty last
                // argument, the pattern every formula in this class follows.
                SingletonHolder1075.Record(result, massAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, volumeAttribute, "1-4-6/Symbols", "");
                // Describe labels the raw ratio before Math.Max applies the 1.0 floor. With vfull
                // = 0 the double division gives infinity, or NaN when mfull is also 0, and
                // Math.Max returns NaN unchanged rather than 1.0.
                SingletonHolder1034.Assign(result, Math.Max(StaticHolder70.Describe(mfull / vfull, "Density of bulk cargo"), 1d));
                return result;
            }

            /// <summary>
            /// Same inputs, recorded symbols and floored Mfull / VFull ratio as
            /// FullHoldDensityChecked; editing one formula does not change the other.
            /// </summary>
            internal DataAttribute<double> FullHoldDensityLimited(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                DataAttribute<double> result = DataAttributeFactory.Create(0d);
                DataAttribute<double> massAttribute = SharedHolder031.Format(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                DataAttribute<double> volumeAttribute = SharedHolder031.Format(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                SingletonHolder1075.Record(result, massAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, volumeAttribute, "1-4-6/Symbols", "");
                SingletonHolder1034.Assign(result, Math.Max(StaticHolder70.Describe(mfull / vfull, "Density of bulk cargo"), 1d));
                return result;
            }

            /// <summary>
            /// Adds a tenth of the homogeneous mass to the maximum allowable mass before dividing
            /// by volume; unlike the full-hold variants, no 1.0 floor is applied.
            /// </summary>
            internal DataAttribute<double> MhdAdjustedDensity(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                DataAttribute<double> result = DataAttributeFactory.Create(0d);
                DataAttribute<double> allowableMassAttribute = SharedHolder031.Format(mhd, "Maximum allowable cargo mass, MHD", "t");
                DataAttribute<double> homogeneousMassAttribute = SharedHolder031.Format(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                DataAttribute<double> volumeAttribute = SharedHolder031.Format(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                // Records all three inputs the formula reads: MHD, MH and VFull.
                SingletonHolder1075.Record(result, allowableMassAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, homogeneousMassAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, volumeAttribute, "1-4-6/Symbols", "");
                // Example: mhd = 20000 t, mh = 15000 t and vfull = 16000 m3 give (20000 + 1500) /
                // 16000 = 1.34375 t/m3.
                SingletonHolder1034.Assign(result, StaticHolder70.Describe((mhd + 0.1 * mh) / vfull, "Density of bulk cargo"));
                return result;
            }

            /// <summary>
            /// Homogeneous-load density MH / VFull with no floor. For example, mh = 14000 t and
            /// vfull = 16000 m3 give 0.875 t/m3, where a floored variant would return 1.0.
            /// </summary>
            internal DataAttribute<double> MhDensityA(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                DataAttribute<double> result = DataAttributeFactory.Create(0d);
                DataAttribute<double> homogeneousMassAttribute = SharedHolder031.Format(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                DataAttribute<double> volumeAttribute = SharedHolder031.Format(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                SingletonHolder1075.Record(result, homogeneousMassAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, volumeAttribute, "1-4-6/Symbols", "");
                SingletonHolder1034.Assign(result, StaticHolder70.Describe(mh / vfull, "Density of bulk cargo"));
                return result;
            }

            /// <summary>
            /// Same computation on the same inputs as MhDensityA.
            /// </summary>
            internal DataAttribute<double> MhDensityB(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                DataAttribute<double> result = DataAttributeFactory.Create(0d);
                DataAttribute<double> homogeneousMassAttribute = SharedHolder031.Format(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                DataAttribute<double> volumeAttribute = SharedHolder031.Format(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                SingletonHolder1075.Record(result, homogeneousMassAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, volumeAttribute, "1-4-6/Symbols", "");
                SingletonHolder1034.Assign(result, StaticHolder70.Describe(mh / vfull, "Density of bulk cargo"));
                return result;
            }

            /// <summary>
            /// Same computation as MhDensityA and MhDensityB: MH / VFull, with MH and VFull
            /// recorded.
            /// </summary>
            internal DataAttribute<double> MhDensityC(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                DataAttribute<double> result = DataAttributeFactory.Create(0d);
                DataAttribute<double> homogeneousMassAttribute = SharedHolder031.Format(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                DataAttribute<double> volumeAttribute = SharedHolder031.Format(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                SingletonHolder1075.Record(result, homogeneousMassAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, volumeAttribute, "1-4-6/Symbols", "");
                SingletonHolder1034.Assign(result, StaticHolder70.Describe(mh / vfull, "Density of bulk cargo"));
                return result;
            }
        }
    }
}
