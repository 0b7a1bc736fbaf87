/*
 * Computes special plate width, thickness and radius for a strake by looking up its nullable
 * StrakeTypes value in one of three static decision tables and invoking the delegate stored there.
 * The static constructor fills all three tables before any Calculate method can run. Each
 * Calculate method returns 0 when its table has no entry for the type, and the NONE entries also
 * yield 0. All inputs are passed positionally through the delegates, so each lambda's parameter
 * position, not its name, decides which caller value it receives.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.RuleEngine
{
    public class SpecialRequirementsFormula_July2012
    {
        /// <summary>
        /// Both arguments are passed to every width lambda, but each one uses only the first (the
        /// length); the second is ignored.
        /// </summary>
        private delegate double PlateSpecialWidthDelegate(double RuleLength, double Width);
        /// <summary>
        /// Every thickness lambda receives all fifteen values in this order and renames them
        /// locally, so a lambda's name for a slot may differ from the name here, for example slot
        /// 10 arrives from CalculateThickness as sb and slot 11 as b.
        /// </summary>
        private delegate double PlateSpecialThicknessDelegate(double xlRatio, double AdjacentStrake_1_NetThicknessOffered, double AdjacentStrake_2_NetThicknessOffered, double AdjacentStrake_1_ThicknessRequired, double AdjacentStrake_2_Required, double s1, double s2, double Pex_SEA1, double radius, double eppBreadth, double s, double Tsc, double Reh, double B, bool isTranverseFrame);
        private delegate double PlateSpecialRadiusDelegate(double? tnet_off, double radius);

        /// <summary>
        /// Filled once by initPlateSpecialWidthDecTable; read-only lookups afterwards.
        /// </summary>
        private static ConcurrentDecisionTable<StrakeTypes?, PlateSpecialWidthDelegate> sm_plateSpecialWidthDecTable;
        private static ConcurrentDecisionTable<StrakeTypes?, PlateSpecialThicknessDelegate> sm_plateSpecialThicknessDecTable;
        private static ConcurrentDecisionTable<StrakeTypes?, PlateSpecialRadiusDelegate> sm_plateSpecialRadiusTable;

        #region Public Methods

        // Static Constructor
        static SpecialRequirementsFormula_July2012()
        {
            initPlateSpecialWidthDecTable();
            initPlateSpecialThicknessDecTable();
            initPlateSpecialRadiusDecTable();
        }

        /// <summary>
        /// Initialises the decission table for special width calculations.
        /// Key is the Strake Type (StrakeTypes).
        /// Outputs are the decission Functions that calulate the width.
        /// </summary>
        public static void initPlateSpecialWidthDecTable()
        {
            // The null guard makes repeated calls do nothing, so the table is built only once.
            if (sm_plateSpecialWidthDecTable == null)
            {
                sm_plateSpecialWidthDecTable = new ConcurrentDecisionTable<StrakeTypes?, PlateSpecialWidthDelegate>();

                sm_plateSpecialWidthDecTable.TryAdd(StrakeTypes.SheerStrake, (L2, A) =>
                {
                        // Length is capped at 300, so L=200 gives 800+1000=1800 and any L of 300
                        // or more gives 2300.
                        return 800.0 + 5 * Math.Min(L2, 300);
                });


                sm_plateSpecialWidthDecTable.TryAdd(StrakeTypes.Bilge, (L, Bstk) =>
                {
                        // Grows with length and is capped at 1800, e.g. L=100 gives
                        // (0.8+0.5)*1000=1300 and L≥200 gives 1800.
                        return Math.Min(1.8, 0.8 + L / 200) * 1000;
                });

                sm_plateSpecialWidthDecTable.TryAdd(StrakeTypes.Doublebottom, (L, Bdk) =>
                {
                        return Math.Min(1.8, 0.8 + L / 200) * 1000;
                });
                sm_plateSpecialWidthDecTable.TryAdd(StrakeTypes.NONE, (L2, Bdk) =>
                {
                        return 0;
                });


            }
        }

        /// <summary>
        /// Initialises the decission table for plate special thickness calculations.
        /// Key is the Strake Type (StrakeTypes).
        /// Outputs are the decission Functions that calulate the thickness.
        /// </summary>
        public static void initPlateSpecialThicknessDecTable()
        {
            if (sm_plateSpecialThicknessDecTable == null)
            {
                sm_plateSpecialThicknessDecTable = new ConcurrentDecisionTable<StrakeTypes?, PlateSpecialThicknessDelegate>();

                sm_plateSpecialThicknessDecTable.TryAdd(StrakeTypes.SheerStrake, (dummy1, AdjacentStrake_1_NetThicknessOffered, AdjacentStrake_2_NetThicknessOffered, dummy2, dummy3, dummy4, dummy5, dummy6, dummy7, dummy8, dummy9, dummy10, dummy11, dummy12, dummy13) =>
                {
                        // Only the first adjacent strake's offered net thickness is returned; the
                        // second is ignored.
                        return AdjacentStrake_1_NetThicknessOffered;
                });

                sm_plateSpecialThicknessDecTable.TryAdd(StrakeTypes.Bilge, (dummy1, AdjacentStrake_1_NetThicknessOffered, AdjacentStrake_2_NetThicknessOffered, dummy2, dummy3, dummy4, dummy5, dummy6, dummy7, dummy8, dummy9, dummy10, dummy11, dummy12, dummy13) =>
                {
                        return AdjacentStrake_1_NetThicknessOffered;
                });

                sm_plateSpecialThicknessDecTable.TryAdd(StrakeTypes.Bottomshellplating, (dummy1, AdjacentStrake_1_NetThicknessOffered, AdjacentStrake_2_NetThicknessOffered, dummy2, dummy3, dummy4, dummy5, dummy6, dummy7, dummy8, dummy9, dummy10, dummy11, dummy12, dummy13) =>
                {
                        // Takes the thicker of the two adjacent strakes' offered net thicknesses.
                        return Math.Max(AdjacentStrake_1_NetThicknessOffered, AdjacentStrake_2_NetThicknessOffered);
                });

                sm_plateSpecialThicknessDecTable.TryAdd(StrakeTypes.Doublebottom, (XLRatio, AdjacentStrake_1_NetThicknessOffered, AdjacentStrake_2_NetThicknessOffered, dummy2, dummy3, dummy4, dummy5, dummy6, dummy7, dummy8, dummy9, dummy10, dummy11, dummy12, dummy13) =>
                {
                        // Applies only within the 0.2–0.8 band of xlRatio (bounds inclusive), e.g.
                        // 0.5 returns the larger offered thickness and 0.9 returns 0.
                        return (XLRatio >= 0.2 && XLRatio <= 0.8) ? Math.Max(AdjacentStrake_1_NetThicknessOffered, AdjacentStrake_2_NetThicknessOffered) : 0;
                });

                // Slots 4 and 5 are named in swapped order relative to the delegate, which has no
                // effect because both are only used together in Math.Max.
                sm_plateSpecialThicknessDecTable.TryAdd(StrakeTypes.SpecialStrengthendBottom, (XLRatio, AdjacentStrake_1_NetThicknessOffered, AdjacentStrake_2_NetThicknessOffered, AdjacentStrake_2_Required, AdjacentStrake_1_ThicknessRequired, s1, s2, Pex_SEA1, radius, sb, dummy9, dummy10, dummy11, tReq, bIsTransverselyframed) =>
                {
                    double Thkreq;

                    // Outside the inclusive 0.3–0.7 band the formula is skipped and the larger of
                    // the two required thicknesses is returned.
                    if (!(XLRatio >= 0.3 && XLRatio <= 0.7))
                    {
                        Thkreq = Math.Max(AdjacentStrake_1_ThicknessRequired, AdjacentStrake_2_Required);
                        return Thkreq;
                    }

                    // The radius is widened by half the sum of the two values in slots 6 and 7
                    // before it enters the formula.
                    radius = radius + 0.5 * (s1 + s2);

                    // Example: with Pex_SEA1*sb = 1e5 and adjusted radius = 1e5, this gives 645e-6
                    // * 100 * 1000 = 64.5, which the next line scales to 0.0645.
                    Thkreq = 645.0e-6 * Math.Pow(Pex_SEA1 * sb, 0.4) * Math.Pow(radius, 0.6);
                    // The result is never less than the larger offered thickness of the adjacent
                    // strakes.
                    Thkreq = Math.Max(Thkreq / 1000, Math.Max(AdjacentStrake_1_NetThicknessOffered, AdjacentStrake_2_NetThicknessOffered));

                    // For transverse framing the computed value stands; otherwise it is capped by
                    // the slot 14 value, which CalculateThickness fills with B.
                    if (bIsTransverselyframed)
                        return Thkreq;
                    else
                        return Math.Min(tReq, Thkreq);
                });

                sm_plateSpecialThicknessDecTable.TryAdd(StrakeTypes.Sidekeel, (dummy1, dummy2, dummy3, dummy4, dummy5, dummy6, dummy7, dummy8, dummy9, dummy10, s, Tsc, Reh, B, dummy13) =>
                {
                        // Example: s=300 gives a factor of 1.0, and B*Tsc/Reh² = 1/16 gives a
                        // fourth root of 0.5, so the result is 26*1.0*0.5 = 13.
                        return 26.0 * (s / 1000 + 0.7) * Math.Pow(B * Tsc / Math.Pow(Reh, 2), 0.25);
                });

                sm_plateSpecialThicknessDecTable.TryAdd(StrakeTypes.Keelplatewithstringers, (dummy1, dummy2, dummy3, dummy4, dummy5, dummy6, dummy7, dummy8, dummy9, dummy10, b, dummy12, Reh, dummy, dummy13) =>
                {
                        // There is a floor of 9.5. With 0.95*Reh = 220 the root is 1, so b=1000
                        // gives 16 and b=500 gives 8, which is raised to 9.5.
                        return Math.Max(9.5, 0.016 * b * Math.Sqrt(220 / (0.95 * Reh)));
                });

                sm_plateSpecialThicknessDecTable.TryAdd(StrakeTypes.NONE, (dummy1, dummy2, dummy3, dummy4, dummy5, dummy6, dummy7, dummy8, dummy9, dummy10, dummy11, dummy12, dummy13, dummy14, dummy15) =>
                {
                        return 0;
                });
            }
        }

        /// <summary>
        /// Initialises the decission table for special radius calculations.
        /// Key is the Strake Type (StrakeTypes).
        /// Outputs are the decission Functions that calulate special radius.
        /// </summary>
        public static void initPlateSpecialRadiusDecTable()
        {
            if (sm_plateSpecialRadiusTable == null)
            {
                sm_plateSpecialRadiusTable = new ConcurrentDecisionTable<StrakeTypes?, PlateSpecialRadiusDelegate>();

                //CSR - Attachment 1 - Section 1.11.2.4 - Longitudinal Strength Members - Corrgated Bulkheads
                sm_plateSpecialRadiusTable.TryAdd(StrakeTypes.Bottomshellplating, (tnet_off, radius) =>
                {
                        // The radius argument is ignored. A thickness of 10 gives 170, and a null
                        // tnet_off yields 0 through GetValueOrDefault.
                        const double C_Corrugation = 17;
                        return (tnet_off * C_Corrugation).GetValueOrDefault();
                });

                sm_plateSpecialRadiusTable.TryAdd(StrakeTypes.NONE, (tnet_off, radius) =>
                {
                        return 0;
                });
            }
        }

        /// <summary>
        /// Calculates special width
        /// </summary>
        /// <param name="strakeType">Strake Type  </param>
        /// <param name="L">Strake Length</param>
        /// <param name="A">Area Ratio</param>
        /// <returns></returns>
        public static double CalculateWidth(StrakeTypes? strakeType, double L, double A)
        {
            double rslt = 0;

            // Types without an entry fall through and return 0, which cannot be told apart from
            // the explicit 0 of the NONE entry.
            if (sm_plateSpecialWidthDecTable.ContainsKey(strakeType))
            {
                rslt = sm_plateSpecialWidthDecTable[strakeType](L, A);
            }
            return rslt;
        }

        /// <summary>
        /// Calculates special thickness
        /// </summary>
        /// <param name="membertype">Strake Type  </param>
        /// <param name="xlRatio"></param>
        /// <param name="Tnet_off_strake1"></param>
        /// <param name="Tnet_off_strake2"></param>
        /// <param name="Tnet_req_strake1"></param>
        /// <param name="Tnet_req_strake2"></param>
        /// <param name="deltas1"></param>
        /// <param name="deltas2"></param>
        /// <param name="Pex_SEA1"></param>
        /// <param name="radius"></param>
        /// <param name="sb"></param>
        /// <param name="b"></param>
        /// <param name="Tsc"></param>
        /// <param name="Reh"></param>
        /// <param name="B"></param>
        /// <returns></returns>
        public static double CalculateThickness(StrakeTypes? membertype, double xlRatio, double Tnet_off_strake1, double Tnet_off_strake2, double Tnet_req_strake1, double Tnet_req_strake2, double deltas1, double deltas2, double Pex_SEA1, double radius, double sb, double b, double Tsc, double Reh, double B, bool bTransverseFraming)
        {
            double rslt = 0;

            if (sm_plateSpecialThicknessDecTable.ContainsKey(membertype))
            {
                // Arguments are forwarded positionally into the delegate's fifteen slots, with
                // bTransverseFraming last.
                rslt = sm_plateSpecialThicknessDecTable[membertype](xlRatio, Tnet_off_strake1, Tnet_off_strake2, Tnet_req_strake1, Tnet_req_strake2, deltas1, deltas2, Pex_SEA1, radius, sb, b, Tsc, Reh, B, bTransverseFraming);
            }
            return rslt;
        }


            /// <summary>
            /// Calculates special radius
            /// </summary>
            /// <param name="membertype">Strake Type  </param>
            /// <param name="tnet_off"></param>
            /// <param name="radius"></param>
            /// <returns></returns>
            public static double CalculateRadius(StrakeTypes? membertype, double? tnet_off, double radius)
        {
            double rslt = 0;

            // Only Bottomshellplating and NONE have entries, so every other strake type returns 0.
            if (sm_plateSpecialRadiusTable.ContainsKey(membertype))
            {
                // The nullable thickness is passed through unchanged; the delegate decides how to
                // treat null.
                rslt = sm_plateSpecialRadiusTable[membertype](tnet_off, radius);
            }
            return rslt;
        }

        #endregion
    }
}
