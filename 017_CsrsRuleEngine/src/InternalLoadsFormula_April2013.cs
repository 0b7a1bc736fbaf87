/*
 * Computes internal tank-testing and cargo load values for a structural rule engine, extending the
 * July 2012 internal-load formulas. The static constructor fills a shared decision table that maps
 * each compartment type to a delegate returning the test-pressure height zst.
 * TankTestingPressure_Pst looks up that delegate and turns the height into a pressure. The
 * remaining static methods are standalone formulas: one for dry bulk cargo dynamic pressure, and
 * two chained ones where the static hopper-side steel coil load feeds the total hopper-side load.
 */
using System;

using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;

using Csrs.DataModelEntities;
using Csrs.DataModelModule;

using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public class InternalLoadsFormula_April2013 : InternalLoadsFormula_July2012
    {
        /// <summary>
        /// All zst delegates share this signature, so the decision table can call any entry with
        /// the same arguments whatever the compartment type.
        /// </summary>
        private delegate double ZstDelegate_April2013(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount);
        /// <summary>
        /// Shared by every instance and by the static methods, and filled once by InitZstDecTable
        /// before first use.
        /// </summary>
        private static ConcurrentDecisionTable<CompartmentType, ZstDelegate_April2013> sm_zstDecTable_April2013;

        /// <summary>
        /// The runtime runs a static constructor before any static member is touched, so the table
        /// is populated before TankTestingPressure_Pst reads it.
        /// </summary>
        static InternalLoadsFormula_April2013()
        {
            InitZstDecTable();
        }

        public InternalLoadsFormula_April2013() 
        {
        }

        #region "Lodas"
        private static void InitZstDecTable()
        {
            // The null guard makes a second call a no-op, so existing entries are never replaced.
            if (sm_zstDecTable_April2013 == null)
            {
                sm_zstDecTable_April2013 = new ConcurrentDecisionTable<CompartmentType, ZstDelegate_April2013>();
                // OIL uses zh + 0.9, while DBC and Ballast take the largest of three heights. For
                // example, ztop=20, hair=1.5 and ppv=25 give max(21.5, 22.4, 22.5) = 22.5. Any
                // other content returns 0.
                sm_zstDecTable_April2013.TryAdd(CompartmentType.BallastWaterTank, delegate(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
                {
                    if (contentType == ContentType.OIL)
                    {
                        //from Schedule 16
                        return zh + 0.9;
                    }
                    else if (contentType == ContentType.DBC)
                    {
                        return Math.Max(ztop + hair, Math.Max(ztop + 2.4d, ztop + 0.1 * ppv));
                    }
                    else if (contentType == ContentType.Ballast)
                    {
                        return Math.Max(ztop + hair, Math.Max(ztop + 2.4d, ztop + 0.1 * ppv));
                    }
                    else
                        return 0;
                });
                // Same branches and results as the ballast water tank entry above.
                sm_zstDecTable_April2013.TryAdd(CompartmentType.CargoOilTank, delegate(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
                {
                    if (contentType == ContentType.OIL)
                    {
                        //from Schedule 16
                        return zh + 0.9;
                    }
                    else if (contentType == ContentType.DBC)
                    {
                        return Math.Max(ztop + hair, Math.Max(ztop + 2.4d, ztop + 0.1 * ppv));
                    }
                    else if (contentType == ContentType.Ballast)
                    {
                        return Math.Max(ztop + hair, Math.Max(ztop + 2.4d, ztop + 0.1 * ppv));
                    }
                    else
                        return 0;
                });
                // The result is whichever is higher, the top plus hair or zbd: ztop=18, hair=1 and
                // zbd=20 give 20.
                sm_zstDecTable_April2013.TryAdd(CompartmentType.Cargo_HoldCompartment, delegate(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
                {
                    return Math.Max(ztop + hair, zbd);
                });
                // This equals ztop + max(hair, 2.4), so hair only matters when it exceeds 2.4.
                sm_zstDecTable_April2013.TryAdd(CompartmentType.DoubleHullVoidSpace, delegate(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
                {
                    return Math.Max(ztop + hair, ztop + 2.4d);
                });
                sm_zstDecTable_April2013.TryAdd(CompartmentType.DoubleSide, delegate(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
                {
                    return Math.Max(ztop + hair, ztop + 2.4d);
                });
                sm_zstDecTable_April2013.TryAdd(CompartmentType.FreeFloodingWatertightSpace, delegate(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
                {
                    return Math.Max(ztop + hair, ztop + 2.4d);
                });
                sm_zstDecTable_April2013.TryAdd(CompartmentType.HullVoidSpace, delegate(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
                {
                    // Both Stegbarm content types give a zst of 0, so pst becomes -10 * z.
                    if (contentType == ContentType.Stegbarm || contentType == ContentType.Stegbarm_Cofferdam)
                        return 0;
                    else
                        return Math.Max(ztop + hair, ztop + 2.4d);
                });
                sm_zstDecTable_April2013.TryAdd(CompartmentType.OilTankSlopWing, delegate(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
                {
                    return Math.Max(ztop + hair, ztop + 2.4d);
                });
                sm_zstDecTable_April2013.TryAdd(CompartmentType.Cargo_HoldDoubleSideCompartment, delegate(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
                {
                    return Math.Max(ztop + hair, zbd);
                });
                // This equals ztop + max(0.9, hair).
                sm_zstDecTable_April2013.TryAdd(CompartmentType.BallastTankWing, delegate(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
                {
                    return Math.Max(ztop + 0.9, ztop + hair);
                });
                // Ignores every argument except ztop, so zst is the tank top itself.
                sm_zstDecTable_April2013.TryAdd(CompartmentType.Ext_Bilge_Tank, delegate(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
                {
                    return ztop;
                });
                sm_zstDecTable_April2013.TryAdd(CompartmentType.Sideshell, delegate(ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount)
                {
                    // Only DBRC content gets a nonzero height; all other content returns 0.
                    if (contentType == ContentType.DBRC)
                    {
                        return Math.Max(ztop + hair, ztop + 2.4d);
                    }
                    else
                        return 0;
                });
            }
        }

        /// <summary>
        /// FORMULA: Refer to CSR Appendix 3
        /// </summary>
        /// <returns></returns>
        public static double TankTestingPressure_Pst(CompartmentType compartmentType, ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, double z, int connectedCount, out double zst)
        {
            // zst starts at 0 so the out parameter is always assigned. A compartment type with no
            // table entry therefore yields pst = -10 * z.
            double pst = 0; zst = 0;
            if (sm_zstDecTable_April2013.ContainsKey(compartmentType))
            {
                zst = sm_zstDecTable_April2013[compartmentType](contentType, ztop, zbd, hair, ppv, zh, connectedCount);
            }
            // With zst=22.5 and z=10, pst = 125. The result is negative when z lies above zst,
            // because no clamp is applied.
            pst = 10 * (zst - z);
            return pst;
        }

        /// <summary>
        /// FORMULA: Refer to CSR Appendix 3
        /// </summary>
        /// <returns></returns>
        public static double CalcDryBulkCargoDynamicPressure_pbd(double fbeta, double bulkcargodensity, double distAptoAE, double ax, double xg, double x, double ay, double yg, double y, double fdc, double kc, double az, double zc, double z)
        {
            double pbd = 0;
            // Points at or below zc get the formula; points above zc keep pbd = 0.
            if (z <= zc)
            {
                // The x and y terms are scaled by 0.25 and the vertical term by fdc * kc. The x
                // offset is measured from xg minus distAptoAE minus x.
                pbd = fbeta * bulkcargodensity * (0.25 * ax * (xg - distAptoAE - x) + 0.25 * ay * (yg - y) + fdc * kc * az * (zc - z));
            }
            return pbd;
        }

        /// <summary>
        /// FORMULA: Refer to resolution MSC.278(85) - Appendix 1
        /// </summary>
        /// <returns></returns>
        public static double CalcStaticLoadOnHopperSideDueToSteelCoils_fsc_hs_s(double thetah, double msc_hs)
        {
            double fsc_hs_s = 0;
            // thetah is in degrees and is converted before the cosine. With thetah=60, the load is
            // 0.5 * msc_hs * g.
            fsc_hs_s = Math.Cos(CGD.ToRadians(thetah)) * msc_hs * CGD.sm_g;
            return fsc_hs_s;
        }

        /// <summary>
        /// FORMULA: Refer to resolution MSC.278(85) - Appendix 1
        /// </summary>
        /// <returns></returns>
        public static double CalcTotalLoadDueToSteelCoilCargoesOnHopperSide_fsc_hs(double thetah, double epsilon, double cyg, double theta, double cxg, double phi, double fsc_hs_s, double fsc_hs_d)
        {
            double fsc_hs = 0;
            // The static load is rescaled by the ratio of the cosine of the tilted angle (thetah
            // plus epsilon * cyg * theta) to the cosine of thetah, times the cosine of cxg * phi.
            // The dynamic part is then added. With theta=0 and phi=0 the ratio is 1, so fsc_hs =
            // fsc_hs_s + fsc_hs_d.
            fsc_hs = Math.Cos(CGD.ToRadians(thetah) + epsilon * cyg * CGD.ToRadians(theta)) * Math.Cos(cxg * CGD.ToRadians(phi)) / Math.Cos(CGD.ToRadians(thetah)) * fsc_hs_s + fsc_hs_d;
            // Negative totals are clamped to 0, so the result is never below zero.
            return Math.Max(fsc_hs, 0);
        }
    }
    #endregion
}
