/*
 * Declares the shared instance and the static delegate slots of CargoLoadFormulas, and computes
 * static liquid pressure at a tank load point. ComputeLiquidPressure takes the argument list
 * (contentType, fcd, density, ztop, z, ppv, hair, pdrop) that LiquidStaticPressure_Pls passes to
 * entries of sm_plsDecTable. It uses a relief-valve formula for liquid cargo and oil and an
 * air-pipe formula for every other content type; ballast is first forced to seawater density. When
 * intermediate calculation output is enabled, the inputs of the chosen formula are recorded
 * against the returned pressure.
 */
using System;
using System.Collections.Concurrent;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.NonRuleCalculationsModule;
using System.Linq;
using Singletons;

namespace Csrs.RuleEngine
{
    public partial class InternalLoadsFormula_July2012
    {

        [Serializable]
        private sealed partial class CargoLoadFormulas
        {
            /// <summary>
            /// Created eagerly during type initialisation and shared process-wide; because the
            /// class is private, only code inside InternalLoadsFormula_July2012 can reach it.
            /// </summary>
            public static readonly CargoLoadFormulas Instance = new CargoLoadFormulas();

            /// <summary>
            /// Five Pls handler slots; as static fields they are shared by every caller and hold
            /// null until assigned, and this class assigns none of them.
            /// </summary>
            public static PlsDelegate PlsHandlerOne;
            public static PlsDelegate PlsHandlerTwo;
            public static PlsDelegate PlsHandlerThree;
            public static PlsDelegate PlsHandlerFour;
            public static PlsDelegate PlsHandlerFive;

            /// <summary>
            /// Twelve Zst handler slots, static and null until assigned, like the Pls slots.
            /// </summary>
            public static ZstDelegate ZstHandlerOne;
            public static ZstDelegate ZstHandlerTwo;
            public static ZstDelegate ZstHandlerThree;
            public static ZstDelegate ZstHandlerFour;
            public static ZstDelegate ZstHandlerFive;
            public static ZstDelegate ZstHandlerSix;
            public static ZstDelegate ZstHandlerSeven;
            public static ZstDelegate ZstHandlerEight;
            public static ZstDelegate ZstHandlerNine;
            public static ZstDelegate ZstHandlerTen;
            public static ZstDelegate ZstHandlerEleven;
            public static ZstDelegate ZstHandlerTwelve;

            /// <summary>
            /// Forty RhoC handler slots with the same static, null-until-assigned behaviour.
            /// </summary>
            public static RhoCDelegate RhoCHandler1;
            public static RhoCDelegate RhoCHandler2;
            public static RhoCDelegate RhoCHandler3;
            public static RhoCDelegate RhoCHandler4;
            public static RhoCDelegate RhoCHandler5;
            public static RhoCDelegate RhoCHandler6;
            public static RhoCDelegate RhoCHandler7;
            public static RhoCDelegate RhoCHandler8;
            public static RhoCDelegate RhoCHandler9;
            public static RhoCDelegate RhoCHandler10;
            public static RhoCDelegate RhoCHandler11;
            public static RhoCDelegate RhoCHandler12;
            public static RhoCDelegate RhoCHandler13;
            public static RhoCDelegate RhoCHandler14;
            public static RhoCDelegate RhoCHandler15;
            public static RhoCDelegate RhoCHandler16;
            public static RhoCDelegate RhoCHandler17;
            public static RhoCDelegate RhoCHandler18;
            public static RhoCDelegate RhoCHandler19;
            public static RhoCDelegate RhoCHandler20;
            public static RhoCDelegate RhoCHandler21;
            public static RhoCDelegate RhoCHandler22;
            public static RhoCDelegate RhoCHandler23;
            public static RhoCDelegate RhoCHandler24;
            public static RhoCDelegate RhoCHandler25;
            public static RhoCDelegate RhoCHandler26;
            public static RhoCDelegate RhoCHandler27;
            public static RhoCDelegate RhoCHandler28;
            public static RhoCDelegate RhoCHandler29;
            public static RhoCDelegate RhoCHandler30;
            public static RhoCDelegate RhoCHandler31;
            public static RhoCDelegate RhoCHandler32;
            public static RhoCDelegate RhoCHandler33;
            public static RhoCDelegate RhoCHandler34;
            public static RhoCDelegate RhoCHandler35;
            public static RhoCDelegate RhoCHandler36;
            public static RhoCDelegate RhoCHandler37;
            public static RhoCDelegate RhoCHandler38;
            public static RhoCDelegate RhoCHandler39;
            public static RhoCDelegate RhoCHandler40;

            /// <summary>
            /// Twenty-four M handler slots, also static and null by default.
            /// </summary>
            public static MDelegate MHandler1;
            public static MDelegate MHandler2;
            public static MDelegate MHandler3;
            public static MDelegate MHandler4;
            public static MDelegate MHandler5;
            public static MDelegate MHandler6;
            public static MDelegate MHandler7;
            public static MDelegate MHandler8;
            public static MDelegate MHandler9;
            public static MDelegate MHandler10;
            public static MDelegate MHandler11;
            public static MDelegate MHandler12;
            public static MDelegate MHandler13;
            public static MDelegate MHandler14;
            public static MDelegate MHandler15;
            public static MDelegate MHandler16;
            public static MDelegate MHandler17;
            public static MDelegate MHandler18;
            public static MDelegate MHandler19;
            public static MDelegate MHandler20;
            public static MDelegate MHandler21;
            public static MDelegate MHandler22;
            public static MDelegate MHandler23;
            public static MDelegate MHandler24;

            /// <summary>
            /// Returns static liquid pressure at height z for a tank whose highest point is ztop,
            /// in the same units as the PPV term it adds (kN/m2).
            /// </summary>
            internal DataAttribute<double> ComputeLiquidPressure(ContentType contentType,
                                                                 double fcd, double density,
                                                                 double ztop, double z,
                                                                 double ppv, double hair,
                                                                 double pdrop)
            {
                DataAttribute<double> pressure = new DataAttribute<double>(0d);

                // Ballast ignores the caller's density and uses 1.025 t/m3. This runs before the
                // branch below, so the fixed value reaches the air-pipe formula.
                if (contentType == ContentType.WaterBallast)
                {
                    density = 1.025;
                }

                // Only LiquidCargo and Oil take the relief-valve formula; WaterBallast and every
                // other content type fall to the else branch.
                if (contentType == ContentType.LiquidCargo || ContentType.Oil == contentType)
                {
                    // fcd·ρ·g·(Ztop − z) + PPV. Example: fcd = 1.0, density = 0.9, Ztop − z = 10 m
                    // and ppv = 25 give 9·g + 25, about 113.3 if g is 9.81.
                    SingletonHolder1034.Assign(pressure, fcd * density * CGD.sm_g * (ztop - z) + ppv);

                    // Inputs are recorded only when intermediate output is enabled and
                    // SingletonHolder083.Get returns null for this attribute; otherwise only the
                    // value is set.
                    if (Composite.IntermediateCalc && SingletonHolder083.Get(pressure) == null)
                    {
                        // These are the six symbols the liquid formula reads, g included; hair is
                        // not recorded in this branch.
                        SingletonHolder1075.Record(pressure, SharedHolder031.Format(fcd, "Factor for joint probability of occurrence of liquid cargo density,fcd", "-"), "1-4-6/Symbols", "");
                        SingletonHolder1075.Record(pressure, SharedHolder031.Format(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                        SingletonHolder1075.Record(pressure, SharedHolder031.Format(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                        SingletonHolder1075.Record(pressure, SharedHolder031.Format(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                        SingletonHolder1075.Record(pressure, SharedHolder031.Format(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        SingletonHolder1075.Record(pressure, SharedHolder031.Format(ppv, "Setting of pressure relief valve, PPV", "kN/m2"), "1-4-6/Symbols", "");
                    }
                }
                else
                {
                    // ρ·g·(Ztop − z + 0.5·h_air): half the air-pipe height is added to the head,
                    // and fcd and ppv play no part. Example: ballast with Ztop − z = 8 m and hair
                    // = 0.76 m gives 1.025·g·8.38.
                    SingletonHolder1034.Assign(pressure, density * CGD.sm_g * (ztop - z + 0.5 * hair));

                    if (Composite.IntermediateCalc && SingletonHolder083.Get(pressure) == null)
                    {
                        // Five symbols for the air-pipe formula; fcd and ppv are left out because
                        // this branch does not use them.
                        SingletonHolder1075.Record(pressure, SharedHolder031.Format(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                        SingletonHolder1075.Record(pressure, SharedHolder031.Format(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                        SingletonHolder1075.Record(pressure, SharedHolder031.Format(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                        SingletonHolder1075.Record(pressure, SharedHolder031.Format(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        SingletonHolder1075.Record(pressure, SharedHolder031.Format(hair, "Height of air pipe above top of tank, h_air", "m"), "1-4-6/Symbols", "");
                    }
                }

                // The value, plus the recorded symbols when recording is enabled, travel together
                // in this one attribute.
                return pressure;
            }
        }
    }
}
