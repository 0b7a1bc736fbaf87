/*
 * Computes internal tank pressures and reference head heights for tank contents, and builds
 * density or zero-valued attributes. Each pressure method multiplies density, CGD.sm_g (labelled
 * in the code as gravity acceleration) and a height term, then may add pdrop or ppv. When
 * Composite.IntermediateCalc is on, it also records each input with a label, unit and the
 * "1-4-6/Symbols" reference. The head-height methods share one parameter list and return a z
 * level, or 0 for unhandled cases. The density methods share another parameter list and return
 * either rhocu or zero. Apart from their parameters, the members read only CGD.sm_g and
 * Composite.IntermediateCalc.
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
            /// <param name="contentType">单元格的有效载荷的类型</param>
            internal DataAttribute<double> ComputeTankPressureByContent(
                ContentType contentType, double fcd, double density, double ztop, double z, double ppv, double hair, double pdrop)
            {
                // Each of the three branches below overwrites Value, so this starting 0 is never
                // returned.
                var result = new DataAttribute<double>(0);

                // For DRY_BULK the caller's density is discarded and 1.025 is used instead;
                // DRY_BULK then takes the first branch.
                if (contentType == ContentType.DRY_BULK)
                {
                    density = 1.025;
                }

                // Cargo_Hold and DRY_BULK add the full air-pipe height to the head and then add
                // pdrop; ppv plays no part here.
                if (ContentType.Cargo_Hold == contentType || ContentType.DRY_BULK == contentType)
                {
                    result.Value = density * CGD.sm_g * (ztop - z + hair) + pdrop;
                    // Inputs are recorded only in intermediate-calculation mode, and only while
                    // the attribute has no intermediate values, so they are not added twice.
                    if (Composite.IntermediateCalc && result.IntermediateValues == null)
                    {
                        // Inputs are listed in the order their terms appear in the formula:
                        // density, g, ztop, z, hair, pdrop.
                        result.AddInputs(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                        result.AddInputs(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                        result.AddInputs(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                        result.AddInputs(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        result.AddInputs(new DataAttribute<double>(hair, "Height of air pipe above top of tank, h_air", "m"), "1-4-6/Symbols", "");
                        result.AddInputs(new DataAttribute<double>(pdrop, "Overpressure, Pdrop", "kN/m2"), "1-4-6/Symbols", "");
                    }
                }
                else if (contentType == ContentType.FuelOil || ContentType.VEG_OIL == contentType)
                {
                    // Fuel and vegetable oil use no air-pipe height and add ppv instead. For
                    // example, density 0.9, ztop 10, z 4 and ppv 25 give 5.4 × sm_g + 25.
                    result.Value = density * CGD.sm_g * (ztop - z) + ppv;
                    if (Composite.IntermediateCalc && result.IntermediateValues == null)
                    {
                        result.AddInputs(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                        result.AddInputs(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                        result.AddInputs(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                        result.AddInputs(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        result.AddInputs(new DataAttribute<double>(ppv, "Setting of pressure relief valve, PPV", "kN/m2"), "1-4-6/Symbols", "");
                    }
                }
                else
                {
                    // Every other content type adds half the air-pipe height and no overpressure.
                    // For example, hair 2 adds 1 m of head; ppv and pdrop are ignored.
                    result.Value = density * CGD.sm_g * (ztop - z + 0.5 * hair);
                    if (Composite.IntermediateCalc && result.IntermediateValues == null)
                    {
                        result.AddInputs(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                        result.AddInputs(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                        result.AddInputs(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                        result.AddInputs(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        result.AddInputs(new DataAttribute<double>(hair, "Height of air pipe above top of tank, h_air", "m"), "1-4-6/Symbols", "");
                    }
                }

                return result;
            }

            /// <summary>
            /// Always uses the half-air-pipe formula from the final branch above, whatever the
            /// content type. Only density, ztop, z and hair affect the result, although it keeps
            /// the same parameter list as ComputeTankPressureByContent.
            /// </summary>
            internal DataAttribute<double> LiquidHeadPressureHalfHair(
                ContentType contentType, double fcd, double density, double ztop, double z, double ppv, double hair, double pdrop)
            {
                var result = new DataAttribute<double>(0);
                result.Value = density * CGD.sm_g * (ztop - z + 0.5 * hair);
                if (Composite.IntermediateCalc && result.IntermediateValues == null)
                {
                    result.AddInputs(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                    result.AddInputs(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                    result.AddInputs(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                    result.AddInputs(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                    result.AddInputs(new DataAttribute<double>(hair, "Height of air pipe above top of tank, h_air", "m"), "1-4-6/Symbols", "");
                }

                return result;
            }

            /// <summary>
            /// Same formula as the Cargo_Hold branch, but applied to any content type. Unlike
            /// ComputeTankPressureByContent, it keeps the caller's density even for DRY_BULK.
            /// </summary>
            internal DataAttribute<double> LiquidHeadPressureWithPdrop(
                ContentType contentType, double fcd, double density, double ztop, double z, double ppv, double hair, double pdrop)
            {
                var result = new DataAttribute<double>(0);
                result.Value = density * CGD.sm_g * (ztop - z + hair) + pdrop;
                if (Composite.IntermediateCalc && result.IntermediateValues == null)
                {
                    result.AddInputs(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                    result.AddInputs(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                    result.AddInputs(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                    result.AddInputs(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                    result.AddInputs(new DataAttribute<double>(hair, "Height of air pipe above top of tank, h_air", "m"), "1-4-6/Symbols", "");
                    result.AddInputs(new DataAttribute<double>(pdrop, "Overpressure, Pdrop", "kN/m2"), "1-4-6/Symbols", "");
                }

                return result;
            }

            /// <summary>
            /// Returns exactly what LiquidHeadPressureHalfHair returns; no content-type test is
            /// applied here.
            /// </summary>
            internal DataAttribute<double> LiquidHeadPressureHalfHairChecked(
                ContentType contentType, double fcd, double density, double ztop, double z, double ppv, double hair, double pdrop)
            {
                var result = new DataAttribute<double>(0);
                result.Value = density * CGD.sm_g * (ztop - z + 0.5 * hair);
                if (Composite.IntermediateCalc && result.IntermediateValues == null)
                {
                    result.AddInputs(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                    result.AddInputs(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                    result.AddInputs(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                    result.AddInputs(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                    result.AddInputs(new DataAttribute<double>(hair, "Height of air pipe above top of tank, h_air", "m"), "1-4-6/Symbols", "");
                }

                return result;
            }

            /// <summary>
            /// Returns a reference z level. For DRY_BULK it is zh + 0.9. For oils it is the highest
            /// of ztop + hair, ztop + 2.4 and ztop + 0.1 × ppv; for example, ztop 15, hair 1 and
            /// ppv 30 give max(16, 17.4, 18) = 18. Every other type returns 0.
            /// </summary>
            internal double EffectiveHeadHeight(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
            {
                if (contentType == ContentType.DRY_BULK)
                {
                    return zh + 0.9;
                }
                else if (contentType == ContentType.FuelOil || contentType == ContentType.VEG_OIL)
                {
                    return Math.Max(ztop + hair, Math.Max(ztop + 2.4, ztop + 0.1 * ppv));
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Gives the same result as EffectiveHeadHeight for each content type; here the oil
            /// case is stored in a local before it is returned.
            /// </summary>
            internal double EffectiveHeadHeightFallback(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
            {
                if (contentType == ContentType.DRY_BULK)
                {
                    return zh + 0.9;
                }
                else if (contentType == ContentType.FuelOil || contentType == ContentType.VEG_OIL)
                {
                    var value = Math.Max(ztop + hair, Math.Max(ztop + 2.4, ztop + 0.1 * ppv));
                    return value;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Ignores content type and returns the higher of the air-pipe top and zbd. For
            /// example, ztop 12, hair 0.8 and zbd 14 give 14.
            /// </summary>
            internal double MaxTopHairOrBottomDistance(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
            {
                return Math.Max(ztop + hair, zbd);
            }

            /// <summary>
            /// Equals ztop plus the larger of hair and 2.4. For example, ztop 10 and hair 1 give
            /// 12.4, while hair 3 would give 13.
            /// </summary>
            internal double MaxTopHairOrTopPlus24(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
            {
                return Math.Max(ztop + hair, ztop + 2.4);
            }

            /// <summary>
            /// Identical in result to MaxTopHairOrTopPlus24; the next three methods compute the
            /// same value too.
            /// </summary>
            internal double HeadClearanceStandard(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
            {
                return Math.Max(ztop + hair, ztop + 2.4);
            }

            /// <summary>
            /// Same ztop + max(hair, 2.4) result; content type and ppv are not consulted.
            /// </summary>
            internal double HeadClearanceLowRisk(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
            {
                return Math.Max(ztop + hair, ztop + 2.4);
            }

            internal double HeadClearanceHighRisk(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
            {
                // Same value as HeadClearanceStandard despite the different name.
                return Math.Max(ztop + hair, ztop + 2.4);
            }

            internal double HeadClearanceExtended(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
            {
                // Same value again; zbd and connectedCount are not used.
                return Math.Max(ztop + hair, ztop + 2.4);
            }

            internal double HeadClearanceBottomLimited(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
            {
                // Same result as MaxTopHairOrBottomDistance: the air-pipe top, or zbd when zbd is
                // higher.
                return Math.Max(ztop + hair, zbd);
            }

            internal double HeadClearanceWithMinimumNine(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
            {
                // Equals ztop plus the larger of hair and 0.9. For example, ztop 8 with hair 0.5
                // gives 8.9.
                return Math.Max(ztop + 0.9, ztop + hair);
            }

            internal double TankTopHeight(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
            {
                // Returns the tank top unchanged, ignoring every other argument.
                return ztop;
            }

            internal double ConnectedTankHeadHeight(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
            {
                // Only a Cargo_Hold with more than one connected tank gets a nonzero level. For
                // example, connectedCount 2, ztop 20 and hair 3 give 23. A count of 1 or less, or
                // any other content type, returns 0.
                if (ContentType.Cargo_Hold == contentType && connectedCount > 1)
                {
                    return Math.Max(ztop + hair, ztop + 2.4);
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// Wraps rhocu as a new attribute with no inputs recorded; mh, vfull, mfull and mhd are
            /// not used by this or any density method below.
            /// </summary>
            internal DataAttribute<double> DensityPassThrough(double rhocu, double mh, double vfull, double mfull, double mhd) { return new DataAttribute<double>(rhocu); }

            /// <summary>
            /// Returns a zero attribute regardless of the arguments, as do all the ZeroLoad methods
            /// that follow.
            /// </summary>
            internal DataAttribute<double> ZeroLoadAttribute(double rhocu, double mh, double vfull, double mfull, double mhd) { return new DataAttribute<double>(0); }

            /// <summary>
            /// Same pass-through of rhocu as DensityPassThrough.
            /// </summary>
            internal DataAttribute<double> DensityPassThroughHomogeneous(double rhocu, double mh, double vfull, double mfull, double mhd) { return new DataAttribute<double>(rhocu); }

            internal DataAttribute<double> DensityPassThroughBulk(double rhocu, double mh, double vfull, double mfull, double mhd) { return new DataAttribute<double>(rhocu); }

            /// <summary>
            /// Zero result; rhocu is ignored.
            /// </summary>
            internal DataAttribute<double> ZeroLoadNoCargo(double rhocu, double mh, double vfull, double mfull, double mhd) { return new DataAttribute<double>(0); }

            internal DataAttribute<double> ZeroLoadEmpty(double rhocu, double mh, double vfull, double mfull, double mhd) { return new DataAttribute<double>(0); }

            internal DataAttribute<double> ZeroLoadDeckCargo(double rhocu, double mh, double vfull, double mfull, double mhd) { return new DataAttribute<double>(0); }

            internal DataAttribute<double> ZeroLoadSpecial(double rhocu, double mh, double vfull, double mfull, double mhd) { return new DataAttribute<double>(0); }

            internal DataAttribute<double> ZeroLoadReserved(double rhocu, double mh, double vfull, double mfull, double mhd) { return new DataAttribute<double>(0); }

            /// <summary>
            /// Same pass-through of rhocu as the other DensityPassThrough variants.
            /// </summary>
            internal DataAttribute<double> DensityPassThroughLiquid(double rhocu, double mh, double vfull, double mfull, double mhd) { return new DataAttribute<double>(rhocu); }

            internal DataAttribute<double> ZeroLoadTrim(double rhocu, double mh, double vfull, double mfull, double mhd) { return new DataAttribute<double>(0); }

            /// <summary>
            /// Zero attribute whatever the inputs.
            /// </summary>
            internal DataAttribute<double> ZeroLoadBallast(double rhocu, double mh, double vfull, double mfull, double mhd) { return new DataAttribute<double>(0); }

            /// <summary>
            /// Returns rhocu unchanged, wrapped as a new attribute, like the other pass-through
            /// methods.
            /// </summary>
            internal DataAttribute<double> DensityPassThroughSolid(double rhocu, double mh, double vfull, double mfull, double mhd) { return new DataAttribute<double>(rhocu); }
        }
    }
}
